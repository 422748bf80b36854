/*
 * Shows a rules introduction panel in the middle UI layer. Start sets label fonts, and the first
 * LateUpdate fills the labels and text list. The checkbox only toggles a mark sprite, and on OK a
 * visible mark stores a PlayerPrefs flag before the panel is removed.
 */
using UnityEngine;
using System;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Common.Tool;

public class TravelIntroduceUI : YxBaseUI
{
	public UITextList textList;
	public UILabel label_Title;
	public UILabel label_content;
	public UILabel label_checkBoxDes;
	public UILabel label_btnName;
	public UIScrollBar scrollBar;
	public UISprite m_markSp;

	/// <summary>
	/// Set in Awake and never cleared, so i returns the last panel that woke, even after it closes.
	/// </summary>
	private static TravelIntroduceUI _ins;
	public static TravelIntroduceUI i
	{
		get{ return _ins; }
	}

	private bool isFirst = true;

	public static void OpenUI()
	{
		UIParent.AddUIToLayer<TravelIntroduceUI>(UILayerDef.MiddleLayer);
	}

	void Awake()
	{
		_ins = this;

		// The mark starts hidden, so the skip flag is saved only if the player turns it on.
		m_markSp.gameObject.SetActive(false);
	}

	// Use this for initialization
	void Start()
	{
		isFirst = true;
		FreshLanguage();
	}

	// Update is called once per frame
	void LateUpdate()
	{
		// The isFirst flag makes InitUI run once, on the first frame after Start.
		if(isFirst)
		{
			InitUI();

			isFirst = false;
		}
	}

	public void OnClickOk()
	{
		if (m_markSp.gameObject.activeSelf) 
		{
			UnityTools.SetPlayerPrefsInt("is_skip_introduce",1);
		}

		CloseUI();
	}

	public void OnClickCheckBox()
	{
		m_markSp.gameObject.SetActive(!m_markSp.gameObject.activeSelf);
	}

	public override void FreshLanguage()
	{
		GameTool.SetUILabelFont(label_Title);
		GameTool.SetUILabelFont(label_content);
		GameTool.SetUILabelFont(label_checkBoxDes);
		GameTool.SetUILabelFont(label_btnName);
	}

	private void CloseUI()
	{
		UIParent.RemoveUI<TravelIntroduceUI>();
		AudioFactory.i.PlaySound("Audio/Sound/btn_xx");
	}

	private void InitUI()
	{
		if(null != label_Title)
		{
			label_Title.text = CommonUtils.BuildString(LocalLang.RULE_INTRODUCE,":");
		}
		
		label_checkBoxDes.text = LocalLang.NEVER_NOTICE;
		label_btnName.text = LocalLang.KNOWN;

		string content = LocalLang.TRAVEL_PLAY_DES;
		// Each newline-separated line of the description becomes its own text list entry.
		string[] strArray = CommonUtils.Split(content,'\n');
		for(int i = 0; i < strArray.Length; i ++)
		{
			textList.Add(strArray[i]);
		}

		scrollBar.value = 0f;
	}
}
