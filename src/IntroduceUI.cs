/*
 * Shows an introduction panel: OpenUI adds it to the middle UI layer and stores the requested type
 * statically, and the first LateUpdate after Start fills the title and text for that type from
 * IntroduceMgr. Awake keeps a static reference to the live instance, which OnDestroy clears.
 */
using System;
using UnityEngine;
using Com.Zalsafen.Common;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;


/// <summary>
/// 游戏介绍
/// </summary>
public class IntroduceUI : YxBaseUI {

	public UITextList textList;
	public UILabel label_Title;
	public UILabel label_content;
	public UIScrollBar scrollBar;
	private bool isFirst = true;
	private static E_INTRODUCE_TYPE eType;
	private static IntroduceUI ins;
	public static IntroduceUI i {
		get{return ins;}
	}

	public static void OpenUI(E_INTRODUCE_TYPE type) {
		UIParent.AddUIToLayer<IntroduceUI>(UILayerDef.MiddleLayer);
		// The type is stored after the panel is added, but InitUI reads it only in LateUpdate, so
		// the value set here is the one shown.
		eType = type;
	}

	private void Awake(){
		ins = this;
		this.FreshLanguage ();
	}

	private void Start (){
		isFirst = true;
	}
	private void LateUpdate ()
	{
		if (isFirst) {
			InitUI ();
			isFirst = false;
		}
	}

	public override void FreshLanguage ()
	{
        GameTool.SetUILabelFont(new UILabel[] { label_Title });
        GameTool.SetUILabelFont(new UILabel[] { label_content });
	}

	public void InitUI(){
		if (null != label_Title) {
			label_Title.text = IntroduceMgr.i.GetIntroduceTitle(eType);
		}
		// Each newline-separated line becomes a separate entry in textList.
		string[] contents = CommonUtils.Split(IntroduceMgr.i.GetIntroduceText(eType), '\n');
		for (int i = 0; i < contents.Length; i++) {
			textList.Add(contents[i]);
		}
		scrollBar.barSize = 0.2f;
	}

	void OnDestroy (){
		ins = null;
	}

	public void CloseUI(){
		UIParent.RemoveUI<IntroduceUI>(); 
		AudioFactory.i.PlaySound("Audio/Sound/btn_xx");
	}



}
