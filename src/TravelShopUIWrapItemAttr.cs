/*
 * One purchasable slot in the travel shop. SetData stores the item and shop id, then InitUI shows
 * price, discount badge and currency icon, hiding the slot when the item definition is unknown. A
 * click asks for confirmation, checks the balance in the item's currency and sends a buy request
 * through TravelLogic. On success BuyCallBack announces the item, shows the sold-out marker,
 * blocks further clicks and repositions the parent grid through TravelShopUI.i.
 */
using Com.Zalsafen.Common.Dto.Impl;
using Com.Zalsafen.Common.Plat;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.UI;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Game.UI;
using UnityEngine;

public class TravelShopUIWrapItemAttr : YxWrapItemAttr
{
	public UITexture m_icon;
	public UISprite m_spDiscount;
	public UISprite m_spMoneyType;
	public UISprite m_spRedLine;
	
	public UILabel m_lblPrice;
	public UILabel m_lblDiscountPrice;
	public UILabel m_lblSoldOut;
	
	public GameObject m_objSoldOut;
	
	private int m_shopId;
	
	/// <summary>
	/// Null until SetData receives a TravelShopItem; InitUI draws nothing while it is null.
	/// </summary>
	private  TravelShopItem m_data;

	/// <summary>
	/// CallFunc variables in Zalsafen Common take the object parameter the dialog passes back.
	/// </summary>
	private static CallFunc aft = null;
	
	
	/// <summary>
	/// Turned false by a successful purchase; SetData does not turn it back on.
	/// </summary>
	private bool bCanBuy = true;

	void Start()
	{
		FreshLanguage();
	}
	
	void Update()
	{
		
	}
	
	public override void FreshLanguage()
	{
		base.FreshLanguage();
		GameTool.SetUILabelFont(new UILabel[]{
			m_lblPrice,
			m_lblDiscountPrice,
			m_lblSoldOut
		});
	}
	
	public override void SetData(YxWrapItemData data, int realIdx, int nIndex = 0)
	{
		// Data of another type leaves the previously stored item in place.
		if (data is TravelShopItem)
		{
			m_data = data as TravelShopItem;
		}
		
		m_shopId = nIndex;
		
		InitUI();
	}
	
	public void OnClickItem()
	{
		if (!bCanBuy)
		{
			return;
		}
		StdItem std = ItemMgr.i.GetStdItem(m_data.strItemId);
		if (null == std)
		{
			return;
		}
		
		
		TipMgr.i.Confirm(
			string.Format(LocalLang.SURE_TO_BUY_ITEM, std.name), 
			new CallFunc((obj)=>{
			
			// Computed at confirmation time; a zero or negative discount means full price. nPrice
			// 99 with fDiscount 0.5 gives floor(49.5) = 49.
			int price = Mathf.FloorToInt(m_data.nPrice * (m_data.fDiscount <= 0f ? 1f : m_data.fDiscount));
			
			// Type 1 is paid in bones and offers a dialog leading to the pay page; type 0 checks
			// gold. Any other type skips both checks.
			if (m_data.currencyType == 1)
			{
				if (!UserMgr.i.MyUserData.HasEnoughBone(price))
			{
				TipMgr.i.Confirm(LocalLang.POOR_BONE_TO_BUY, LocalLang.SHOP, new CallFunc(o => ShopUI.OpenPayPage()), null);
				return;
			}
			}
			else
			if (m_data.currencyType == 0)
			{
				if (UserMgr.i.MyUserData.moneyData.Gold < price)
				{
					TravelNoticeUI.Note(LocalLang.POOR_GOLD);
					return;
				}
			}
				
			// The request names the shop and the item's itemIdx within it; the reply arrives in
			// BuyCallBack.
			TravelDto dto = GameBridge.dtoMgr.GetDto<TravelDto>();
			dto.nId = m_shopId;
			dto.uiCallback = BuyCallBack;
			dto.nIndex = m_data.itemIdx;
			GameBridge.logicMgr.GetLogic<TravelLogic>().SendBuyShopItem(dto);
		}), null);
	}
	
	private void BuyCallBack(BaseDto dto)
	{
		if (dto.IsSuccess)
		{
			// The bought item id is read from the server reply, not from m_data.
			string strItemId = dto.GetRecd<string>("item_id");
			StdItem item = ItemMgr.i.GetStdItem(strItemId);
			
			DebugTool.LogError(new object[]{"travel buy callback itemid ============== ",strItemId});
			
			if (null != item)
			{
				string strIcon = string.Empty;
				// Items with Sub 5 and Type 2 use a fixed travel icon path instead of their iconId
				// icon.
				if (item.Sub == 5 && item.Type == 2)
				{
					strIcon = "Texture/TravelSceneTt/TravelIcon/nengliang";
				}
				else
				{
					strIcon = GameTool.GetIcon(item.iconId);
				}
				TravelNoticeUI.Note(CommonUtils.BuildString(LocalLang.MiniGames.FANFANLE_TIPS_SUCC, item.name), strIcon);
			}
			
			// Marks this slot sold out and disables further buying; failed replies change nothing.
			m_objSoldOut.SetActive(true);
			
			bCanBuy = false;
			
			AudioFactory.i.PlaySound("Audio/Sound/pay");
		
			TravelShopUI.i.grid.Reposition();
		}
	}
	
	private void InitUI()
	{
		if (null == m_data)
		{
			return;
		}
		
		float fDiscount = m_data.fDiscount;
		// A discount is shown only when strictly between 0 and 1; 0 and 1 both display as no
		// discount.
		if (fDiscount <= 0f || fDiscount >= 1f)
		{
			m_spDiscount.gameObject.SetActive(false);
			m_spRedLine.gameObject.SetActive(false);
			m_lblDiscountPrice.gameObject.SetActive(false);
		}
		else
		{
			m_spDiscount.gameObject.SetActive(true);
			m_spRedLine.gameObject.SetActive(true);
			m_lblDiscountPrice.gameObject.SetActive(true);
			// The sprite name appends fDiscount times ten: 0.5 gives "discount5".
			m_spDiscount.spriteName = "discount"+(fDiscount*10);
			
			// The discounted price is floored like the buy price: 99 at 0.5 shows 49.
			m_lblDiscountPrice.text = Mathf.FloorToInt(m_data.nPrice * fDiscount).ToString();
		}
		
		StdItem item = ItemMgr.i.GetStdItem(m_data.strItemId);
		if (null == item)
		{
			// An unknown item id hides the whole slot and skips the icon, price and sold-out reset
			// below.
			gameObject.SetActive(false);
			return;
		}
		UnityTools.GetRes<Texture>(GameTool.GetIcon(item.iconId), m_data.strItemId, new ResCallback(UnityTools.TextureCallBack), m_icon);
		// Currency type 0 shows the gold sprite; every other type shows "gutou".
		m_spMoneyType.spriteName = m_data.currencyType == 0 ? "gold" : "gutou"; 
		
		
		// Always the undiscounted price; the discounted one goes to m_lblDiscountPrice.
		m_lblPrice.text = m_data.nPrice.ToString();
		
		
		m_lblSoldOut.text = LocalLang.SALED_OUT;
		// Each refresh clears the sold-out marker.
		m_objSoldOut.SetActive(false);
	}
}
