/*
 * Tab button variant that fills empty sprite names with tab_normal and tab_sel. Pressing moves the
 * button sprite in front (depth 1) and releasing moves it behind (depth -1). Its overrides skip
 * the base class's click-down and click-up callbacks.
 */
using Com.Zalsafen.Common.Tool;

using Com.Zalsafen.Game.Manager;
using UnityEngine;
using Com.Zalsafen.Game.Tool;

namespace Com.Zalsafen.Game.UI
{
	/// <summary>
	/// 自定义按钮
	/// </summary>
	public class YxCustomTabButton:YxTabButton
	{
	
		void Awake ()
		{
			UIToggle toggle = GetComponent<UIToggle>();
			// This class declares its own Awake, so it subscribes to the toggle itself.
			EventDelegate.Add (toggle.onChange, CallBackOnChange);
			
			if (CommonUtils.IsEmpty(defSprName)) {
				defSprName = "tab_normal";
			}
			if (CommonUtils.IsEmpty(pressSprName)) {
				pressSprName = "tab_sel";
			}
		}
		/// <summary>
		/// 按钮弹出
		/// </summary>
		public override void ClickUp ()
		{
			GameTool.InitBtnSprName (gameObject, defSprName);

			UISprite sprite = GameTool.GetBtnSprite(gameObject);
			if (sprite != null) {
				sprite.depth = -1;
			}

		}
		/// <summary>
		/// 按钮按压。
		/// </summary>
		public override void ClickDown ()
		{
			GameTool.InitBtnSprName (gameObject, pressSprName);
			UISprite sprite = GameTool.GetBtnSprite(gameObject);
			if (sprite != null) {
				sprite.depth = 1;
			}
		}
	}
}
