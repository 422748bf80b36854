/*
 * Shows a top-layer popup announcing a finished achievement. PopDoneNotice queues achievement ids
 * in a static queue and creates the popup only when no instance exists. On Start the popup takes
 * the next id into the static nID and fills its title and text from AchievementMgr. CloseUI either
 * shows the next queued id in the same popup or removes the popup and resets nID. The queue is
 * emptied when the popup is destroyed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Common;
using Com.Zalsafen.Game.Manager;


public class AchievementNoticeUI : YxBaseUI 
{
	public UILabel label_Title;
	public UILabel label_Content;
	public Transform[] arrRewardTrans;
	public UITexture[] arrRewardIcon;
	public UILabel[] arrRewardNum;

	[HideInInspector]
	public static int nID = 0;

	private static Queue<int> noticeIdQueue = new Queue<int>();

	private static AchievementNoticeUI ins;
	public static AchievementNoticeUI i
	{
		get
		{
			return ins;
		}
	}

	public static void PopDoneNotice(int nId)
	{
		// Id 0 is never queued, since nID uses 0 to mean no notice.
		if(nId == 0)
			return;

		// While a LoadUI is open, reported ids are dropped, not queued.
		LoadUI loadUI = UIParent.GetUI<LoadUI> ();
		if (null != loadUI)
			return;

		if (null != ins)
		{
			if(noticeIdQueue.Contains(nId))
				return;

			// An open popup picks this id up later in CloseUI.
			noticeIdQueue.Enqueue (nId);
		}
		else
		{
			if(noticeIdQueue.Contains(nId))
				return;

			noticeIdQueue.Enqueue (nId);

			GenerateUI ();
		}
	}

	void OnDestroy()
	{
		// Clearing here drops any ids still waiting when the popup goes away.
		noticeIdQueue.Clear ();
	}

	public static void GenerateUI ()
	{
		UIParent.AddUIToLayer<AchievementNoticeUI> (UILayerDef.TopLayer);
		
	}

	public override void FreshLanguage ()
	{
		base.FreshLanguage ();
		
		GameTool.SetUILabelFont (new UILabel[]{ label_Content });
		GameTool.SetUILabelFont (new UILabel[]{ label_Title });
		
	}
	void Awake()
	{
		ins = this;

	}
	void Start () 
	{
		FreshLanguage ();
		InitUI ();
	}

	private AchievementItem achieveItem;

	public void InitUI()
	{
		if(0 < noticeIdQueue.Count)
		{
			// With an empty queue nID keeps its last value, so that notice is shown again.
			nID = noticeIdQueue.Dequeue();
		}

		achieveItem = AchievementMgr.i.GetAchieveItem (nID);
		if (achieveItem == null)
		{
			return;
		}

		for(int i = 0; i < arrRewardTrans.Length; ++i)
		{
			if(null == arrRewardTrans[i])
				continue;

			arrRewardTrans[i].gameObject.SetActive(false);
		}

		label_Title.text = achieveItem.strName;
		label_Content.text = string.Format(LocalLang.ACHIEVE_DONE_NOTICE, achieveItem.strName);
	}

	public void CloseUI()
	{
		// Reuses this popup for the next queued id instead of opening a new one.
		if(0 < noticeIdQueue.Count)
		{
			InitUI();
			AudioFactory.i.PlaySound ("Audio/Sound/btn_xx", false);
			return;
		}

		nID = 0;
		UIParent.RemoveUI<AchievementNoticeUI>();
		AudioFactory.i.PlaySound ("Audio/Sound/btn_xx", false);
	}
}
