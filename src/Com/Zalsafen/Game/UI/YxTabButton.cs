/*
 * Tab button driven by a UIToggle. When the toggle turns on, it switches to the pressed sprite and
 * sends onChange's method a TabParam holding this object and tabValue through SendMessage. When
 * the toggle turns off, it restores the default sprite. Press and release also notify optional
 * targets, passing the game object.
 */
using Com.Zalsafen.Common.Tool;

using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;
using UnityEngine;

namespace Com.Zalsafen.Game.UI
{
	public class TabParam{
		public string tabParam;//  改变的参数
		public GameObject tabObj;//去改变的物体
		public TabParam(GameObject tabObj, string tabParam){
			this.tabObj = tabObj;
			this.tabParam = tabParam;
		}
	}
	/// <summary>
	/// tab按钮
	/// </summary>
	public class YxTabButton:MonoBehaviour
	{
		/// <summary>
		/// tab对应值
		/// </summary>
		public string tabValue;
		public string defSprName; //背景sprite
		public string pressSprName; //按压sprite

		public EventDelegate onChange;
		public EventDelegate onClickDown;
		public EventDelegate onClickUp;

		void Awake ()
		{
			UIToggle toggle = GetComponent<UIToggle>();
			EventDelegate.Add (toggle.onChange, CallBackOnChange);
		}
		
		protected void CallBackOnChange(){
			// UIToggle.current is the toggle that fired, so this read is only valid inside the
			// callback.
			if (UIToggle.current.value) {
				ClickDown ();
				//回调
				if (onChange != null && !CommonUtils.IsEmpty (onChange.methodName) && onChange.target != null) {
					onChange.target.SendMessage (onChange.methodName, new TabParam(gameObject,tabValue), SendMessageOptions.DontRequireReceiver);
				} 
			} else {
				ClickUp ();
			}

		}
		/// <summary>
		/// 按钮弹出
		/// </summary>
		public virtual void ClickUp(){
			GameTool.InitBtnSprName (gameObject, defSprName);
			//回调
			if (onClickUp != null && onClickUp.target != null) {
				onClickUp.target.SendMessage (onClickUp.methodName, gameObject, SendMessageOptions.DontRequireReceiver);
			} 
		}
		/// <summary>
		/// 按钮按压。
		/// </summary>
		public virtual void ClickDown(){
			GameTool.InitBtnSprName (gameObject, pressSprName);
			//回调
			if (onClickDown != null && onClickDown.target != null) {
				onClickDown.target.SendMessage (onClickDown.methodName, gameObject, SendMessageOptions.DontRequireReceiver);
			} 
		}



	}
}
