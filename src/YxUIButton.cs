/*
 * NGUI button that adds CallBackOnClick to its onClick list at Awake. On a click it sends
 * onClickCallBack's method this game object through SendMessage, but only when a method name and a
 * target are set.
 */
using UnityEngine;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Tool;

/// <summary>
/// NGUI的Button。增加回调处理
/// </summary>
public class YxUIButton : UIButton
{
	/// <summary>
	/// 点击回调函数
	/// </summary>
	public EventDelegate onClickCallBack;

	void Awake ()
	{
		EventDelegate.Add (onClick, CallBackOnClick);
	}

	private void CallBackOnClick(){
		if (onClickCallBack != null && !CommonUtils.IsEmpty (onClickCallBack.methodName) && onClickCallBack.target != null) {
			onClickCallBack.target.SendMessage (onClickCallBack.methodName, this.gameObject, SendMessageOptions.DontRequireReceiver);
		}
	}

}
