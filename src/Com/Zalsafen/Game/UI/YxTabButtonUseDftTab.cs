/*
 * Tab button that hooks its toggle the same way as the base class and fills empty sprite names
 * with tab2_normal and tab2_sel, keeping the base press and release behaviour.
 */
using Com.Zalsafen.Common.Tool;

using Com.Zalsafen.Game.Manager;
using UnityEngine;
using Com.Zalsafen.Game.Tool;

namespace Com.Zalsafen.Game.UI
{
	/// <summary>
	/// 自定义tab按鈕
	/// </summary>
	public class YxTabButtonUseDftTab:YxTabButton
	{
		void Awake ()
		{
			UIToggle toggle = GetComponent<UIToggle>();
			EventDelegate.Add (toggle.onChange, CallBackOnChange);
			
			if (CommonUtils.IsEmpty(defSprName)) {
				defSprName = "tab2_normal";
			}
			if (CommonUtils.IsEmpty(pressSprName)) {
				pressSprName = "tab2_sel";
			}
		}
	}
}
