using UnityEngine;

/// <summary>
/// 此处记录AI内部用的行为跟具体动作信息的对应关系，
/// 而动作跟动画的对应关系仍在封装在NAIAnims类中
/// </summary>
public class NAIActionProp
{
	/// <summary>
	/// 对应内部行为ID
	/// </summary>
	public int id;
	
	/// <summary>
	/// 动作的具体名称
	/// </summary>
	public string name;

	/// <summary>
	/// 动作的类型
	/// 1）视线停留在跟随的那个人身上的动作（如摇尾巴）
	/// 2）环顾四周的动作（如到处嗅）
	/// </summary>
	public NEActionType actionType;
	
	/// <summary>
	/// 动作的具体动画（可以有好几个动画）
	/// </summary>
	public NAIAnimProp[] anims;
	
	/// <summary>
	/// 对应的idle动作
	/// idle动作设为null的结果是，进入这个动作后宠物不停顿，
	/// 继续进行AI中的下一个动作
	/// </summary>
	public NAIAnimProp idle;

	/// <summary>
	/// 动作的播放模式：
	/// 1）待机动作---被选中后，1秒后进入
	/// 2）跟随动作---当玩家移动的时候进入
	/// </summary>
	public NEActionPlayMode actionMode;
	
	/// <summary>
	/// 对应idle动作的时间
	/// </summary>
	public float idleTime = 4f;

	/// <summary>
	/// AI动作的播放方式
	/// </summary>
	public NEAIPlayMode playMode;

	/// <summary>
	/// 关联动作名
	/// </summary>
	public string next;

	/// <summary>
	/// 结束动作
	/// </summary>
	public string end;

	/// <summary>
	/// 是否反转
	/// </summary>
	public bool reverse;

	/// <summary>
	/// 播放速度，默认是1.0
	/// </summary>
	private float _speed = 1f;
	/// <summary>
	/// The getter and setter do not check the value. Zero or negative values are stored unchanged.
	/// </summary>
	public float speed
	{
		get{return this._speed;}
		set{this._speed = value;}
	}

    /// <summary>
    /// 动作层
    /// </summary>
    public AnimLayer animLayer = AnimLayer.RootLayer;	

	/// <summary>
	/// 动作关联的固定场景点，必须是字符串形式
	/// 格式：word(,word)*[0-9]
	/// 关联单个点：点名称加编号
	/// 关联一组点：所有点名称加：CommonData.SCREEN_DOG_ENUM
	/// </summary>
	public string[]	postion;
}
