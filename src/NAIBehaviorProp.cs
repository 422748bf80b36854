using UnityEngine;

/// <summary>
/// N action behavior property.
/// 一个Behavior中可以播放多个动画
/// </summary>
public class NAIBehaviorProp
{
	public int id;
	/// <summary>
	/// 名字
	/// </summary>
	public string name;
	/// <summary>
	/// 待机动作
	/// </summary>
	public NAIActionProp idleAction;
	public NAIActionProp[] actions;
	public NEAIPlayMode playMode;
	public string next;
	public string end;
}
