/*
 * Shows the goods of one travel shop on the middle UI layer and retires that shop when closed.
 * Start sets fonts, then InitUI takes the first non-null shop in TravelMgr's shop dictionary,
 * records its id and fills the fixed item slots. It then loads textures for the current map's
 * country. The static instance set in Awake lets the item slots reach the grid to reposition it
 * after a purchase. Closing deletes the shown shop from the dictionary and clears TravelMapScene's
 * event flag before removing the UI.
 */
using System.Collections.Generic;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.UI;
using Com.Zalsafen.Game.UI;
using UnityEngine;

public class TravelShopUI : YxBaseUI
{
	public UILabel m_lblTitle;

	public UITexture m_topLeftTt;
	public UITexture m_centerLeftTt;
	public UITexture m_centerRightTt;
	public UITexture m_bottomBgTt;
	public UITexture m_pointTt;

	public UIGrid grid;
	public TravelShopUIWrapItemAttr[] m_arrShopWrapItem;
	
	/// <summary>
	/// Key of the shop shown in TravelMgr.m_travelShopDataDict; set in InitUI and passed to each
	/// slot as its shop id.
	/// </summary>
	private int m_shopId;
	
	private static TravelShopUI _ins;
	/// <summary>
	/// Set in Awake; TravelShopUIWrapItemAttr reads grid through it after a successful purchase.
	/// </summary>
	public static TravelShopUI i 
	{
		get 
		{
			return _ins;
		}
	}
	
	public static void OpenUI()
	{
		UIParent.AddUIToLayer<TravelShopUI>(UILayerDef.MiddleLayer);
	}
	
	void Awake()
	{
		_ins = this;
	}
	
	void Start()
	{
		FreshLanguage();
		InitUI();
	}
	
	public override void FreshLanguage()
	{
		base.FreshLanguage();
		
		Com.Zalsafen.Game.Tool.GameTool.SetUILabelFont(new UILabel[]{
			m_lblTitle
		});
	}
	
	public void OnCloseBtn()
	{
		Dictionary<int, TravelShopData> shopDict = TravelMgr.i.m_travelShopDataDict;
		// Removing the entry means the next opening of this UI picks a different shop, or shows
		// nothing if none remain.
		if (shopDict.ContainsKey(m_shopId))
		{
			shopDict.Remove(m_shopId);
		}
		
		// Returns the map scene from event mode so it accepts the next event.
		TravelMapScene.i.bIsInEvent = false;
		
		UIParent.RemoveUI<TravelShopUI>();
	}
	
	private void InitUI()
	{
		Dictionary<int, TravelShopData> shopDict = TravelMgr.i.m_travelShopDataDict;
		
		List<TravelShopItem> shopItemLt = null;
		
		// Takes the first key, in enumeration order, whose value is non-null; null entries are
		// skipped rather than removed.
		foreach (int shopId in shopDict.Keys)
		{
			if (null == shopDict[shopId])
			{
				continue;
			}
			shopItemLt = shopDict[shopId].itemLt;
			m_shopId = shopId;
			break;
		}
		
		// With no usable shop, the slots, textures and title are all left untouched.
		if (null == shopItemLt)
		{
			return;
		}
		
		for (int i=0; i<m_arrShopWrapItem.Length; i++)
		{
			// Surplus slots are hidden: with 6 slots and 4 items, slots 4 and 5 are deactivated.
			if (i >= shopItemLt.Count)
			{
				m_arrShopWrapItem[i].gameObject.SetActive(false);
				continue;
			}
			
			// A null item leaves its slot as it was, neither filled nor hidden.
			if (null == shopItemLt[i])
			{
				continue;
			}
			
			// The third argument carries the shop id, which the slot sends back with its buy
			// request.
			m_arrShopWrapItem[i].SetData(shopItemLt[i], i, m_shopId);
		}
		
		TravelCountryData countryData = TravelMgr.i.GetCountryDataByMapId(TravelMgr.i.m_nCurrentMapId);
		if (null != countryData)
		{
			// All five textures come from a folder named by the country's strSpriteName; both
			// centre textures load the same shop_decorate image.
			UnityTools.GetRes<Texture>("Texture/TravelSceneTt/" + countryData.strSpriteName + "/travel_shop", "travel_shop", new ResCallback(UnityTools.TextureCallBack), m_topLeftTt);
			UnityTools.GetRes<Texture>("Texture/TravelSceneTt/" + countryData.strSpriteName + "/shop_bg", "travel_shop", new ResCallback(UnityTools.TextureCallBack), m_bottomBgTt);
			UnityTools.GetRes<Texture>("Texture/TravelSceneTt/" + countryData.strSpriteName + "/shop_decorate", "travel_shop", new ResCallback(UnityTools.TextureCallBack), m_centerLeftTt);
			UnityTools.GetRes<Texture>("Texture/TravelSceneTt/" + countryData.strSpriteName + "/shop_decorate", "travel_shop", new ResCallback(UnityTools.TextureCallBack), m_centerRightTt);
			UnityTools.GetRes<Texture>("Texture/TravelSceneTt/" + countryData.strSpriteName + "/shop_point", "travel_shop", new ResCallback(UnityTools.TextureCallBack), m_pointTt);
		}
		
		m_lblTitle.text = LocalLang.TRAVEL_SHOP;
	}
}
