/*
 * Fills one row of a pet list from BeautyData. SetData sets the gender sprite, blood label, name
 * and icon from m_petdata, and clicking objFlag hands the row to BeautyUI.ChoosePet. Start hides
 * the flag, and SetFlagState toggles it.
 */
using UnityEngine;

public class BeautyPetWrapItem : Com.Zalsafen.Common.UI.YxWrapItemAttr
{
	public BeautyData mData;					// 管理数据
	
	public UISprite petHead;					// 宠物头像
	public UILabel lblHunxue;					// 魂血
	public UILabel lblPetName;					// 宠物名
	
	public GameObject objFlag;					// 标志
	public GameObject flag;
	public UISprite sexFlag;					// 性别标志
	
	// Use this for initialization
	void Start ()
	{
		FreshLanguage();
		SetFlagState( false );
	}
	
	public void SetFlagState ( bool isShow )
	{
		flag.SetActive( isShow );
	}
	
	// 按钮响应
	public void OnBtnClick ( GameObject obj )
	{
		AudioFactory.i.PlayBtnClickOk ();
		if( obj == objFlag )
		{
			BeautyUI.i.ChoosePet ( this );
		}
	}
		
	public override void FreshLanguage ()
	{
		base.FreshLanguage ();
		
		Com.Zalsafen.Game.Tool.GameTool.SetUILabelFont( new UILabel[]{lblHunxue, lblPetName} );
	}

	public override void SetData (Com.Zalsafen.Common.UI.YxWrapItemData data, int realIdx, int nIndex = 0)
	{
		FreshLanguage();
		
		mData = (BeautyData) data;
		
		// 设置性别
		sexFlag.spriteName = mData.m_petdata.Sex == SexDef.Male ? "gender_b" : "gender_g";
		
		// 设置魂血，chunZhong
		int nHunxue = mData.m_petdata.hunXue;
		int nChunzhong = mData.m_petdata.chunZhong;
		
		// Ties count as pure. For example, a chunZhong of 5 and a hunXue of 5 show the pure label
		// with 5, while 3 and 5 show the hunXue label with 5.
		if( nChunzhong >= nHunxue )
		{
			// 纯种
			lblHunxue.text = LocalLang.PURE_BLOOD + "" + nChunzhong;
		}
		else
		{
			lblHunxue.text = LocalLang.Beauty.BEAUTY_PET_HUNXUE + "" + nHunxue;
		}
		
		// 设置名字
		lblPetName.text = mData.m_petdata.m_NickName;
		
		// 设置头像
		petHead.spriteName = Com.Zalsafen.Game.Tool.GameTool.GetPetIconSpriteName( mData.m_petdata );
	}
}
