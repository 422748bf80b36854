/*
 * Lists one tab's practices for a pet. Show opens the panel and rebuilds the list, and FreshUI
 * switches the tab and rebuilds. Each rebuild clears the grid, then instantiates one PracticeItem
 * per practice before asking the grid to reposition.
 */
using UnityEngine;
using System.Collections.Generic;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Game.UI;
using Com.Zalsafen.Common.Tool;

public class SelectUI : YxBaseUI{
	public static SelectUI i;

	public GameObject tabButtons;
	public UIScrollView scrollView;
	public GameObject practiceItem;
	public UIGrid list;

	private  string selectedVal;

	public PetData petData;

	void Awake(){
		i = this;
	}

	public void Show(PetData petData, bool show){
		if(show){
			NGUITools.SetActive(gameObject, true);
			this.petData = petData;

			Fresh();
		}else{
			// Hiding the panel also clears the shared PracticeItem.isPlaying flag.
			PracticeItem.isPlaying = false;
			NGUITools.SetActive(gameObject, false);
		}
	}
	public void FreshUI(object param){
		// A parameter of another type keeps the previous tab, while null or an empty value falls
		// back to tab "1".
		if(param != null && param.GetType() == typeof(TabParam)){
			TabParam tabParam = param as TabParam;
			this.selectedVal = tabParam.tabParam;
		}
		if(param == null){
			this.selectedVal = "1";
		}
		
		if(CommonUtils.IsEmpty(this.selectedVal)){//可能是点半透明背景关闭 也可能是第一次打开页面
			this.selectedVal = "1";
		}
		
		Fresh ();
	}

	private void Fresh(){
		ResetList();
		List<PracticeData> practiceDatas = petData.GetPracticeData(selectedVal);
		foreach(PracticeData data in practiceDatas){
			InitItem(data, petData);
		}

		list.repositionNow = true;
	}
	
	public override void FreshLanguage ()
	{
		base.FreshLanguage ();
	}

	private void ResetList(){
		GameTool.DestroyAllChild (list.transform);
		// Detaching the old children keeps them out of the grid's repositioning of the new items.
		// The scroll view and its clip offset are then reset to the start.
		list.transform.DetachChildren ();

		scrollView.transform.localPosition = new Vector3 (0f, 0f, 0f);
		scrollView.gameObject.GetComponent<UIPanel> ().clipOffset = Vector2.zero;
	}

	private void InitItem(PracticeData data, PetData petData){
		this.petData = petData;
		
		GameObject item = Instantiate (practiceItem) as GameObject;
		item.transform.parent = list.transform;
		item.transform.localScale = Vector3.one;
		item.transform.localEulerAngles = Vector3.zero;
		item.transform.localPosition = Vector3.zero;

		// Items take the grid's layer so they are drawn with the list.
		NGUITools.SetLayer (item, list.gameObject.layer);

		item.GetComponent<PracticeItem>().InitData(data, petData, scrollView);
		item.GetComponent<UIDragScrollView>().scrollView = scrollView;
	}

}
