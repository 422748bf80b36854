/*
 * Shows one slot of the compound panel. SetData loads the item icon from icon/<sId> and fills the
 * intro text from the item description. An empty slot gets the dark shader, the dark background
 * and the text 0/1. A filled slot gets the normal shader and 1/1.
 */
using UnityEngine;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Common.Tool;

using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Game.Logic;

public class CompoundItem : YxBaseUI {
	public GameObject bgDark;
	public Shader shaderDark;
	/// <summary>
	/// Looked up by name in Awake, so SetData has to run after Awake.
	/// </summary>
	Shader shaderNormal;

	public UILabel lblNum;
	public UITexture icon;
	public GameObject tipsIntro;
	public UILabel lblIntro;

	private BagItem data;

	private bool isEmpty =true;

	public override void FreshLanguage ()
	{
		base.FreshLanguage ();
		GameTool.SetUILabelFont (lblNum,lblIntro);
	}

	// Use this for initialization
	void Awake () {	
		FreshLanguage ();
		shaderNormal = Shader.Find("Unlit/Transparent Colored");
	}

	public bool GetIfEmpty(){
		return isEmpty;
	}

	public void SetData(BagItem item,bool isEmpty){
		this.isEmpty = isEmpty;

		data  = item;
		icon.mainTexture = UnityTools.GetResources<Texture>("icon/"+data.sId,true);

		bgDark.SetActive (this.isEmpty);

		if (this.isEmpty) {
			icon.shader = shaderDark;
			lblNum.text = "0/1";
		} else {			
			icon.shader = shaderNormal;
			lblNum.text = "1/1";
		}
		lblIntro.text = ItemMgr.i.GetItemDes(data.sId).des;
	}
}
