/*
 * Runs a single bag window that lists the player's items by bag type and sub-category and acts on
 * clicked items. Awake subscribes to BagMgr refreshes, location changes, grid-count changes and
 * sale toggles, and loads an XML config into a two-level table of sub-category entries. OpenUI
 * sets the static type and sub, then either creates the window or calls SetAwake. Showing
 * refreshes the left sub list and then SelectSub, which fetches, reorders and hands items to the
 * wrap content. OnClickGoodsItem handles sale, trade and special cases before SltBagItem
 * dispatches by bag type. Closing commits pending changes and reverses the tweens, and
 * OnTweenFinish then deactivates the object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Com.Zalsafen.Common.UI;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.Net;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Common.Factory;
using System;
using Com.Zalsafen.Common.Def;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Game.Logic;
using System.Xml;

/// <summary>
/// Awake stores the live instance in the static _i. The static gNowType and gNowSub keep the chosen
/// bag type and sub even while no instance exists.
/// </summary>
public class BagUI : YxBaseUI
{
	public const string SPRITE_NAME_BONES = "bones";
	public const string SPRITE_NAME_COIN = "coin";

	public Transform gGoodsItemsParent;
	public Transform gItemTypesParent;
	public UIGrid goodsGrid;
	
	public TweenPosition[] tweenPoss;
	public TweenPosition bagUITweenPos;
	public UIScrollView scrollView;
	public UILabel bagCapacity;
	/// <summary>
	/// Set by SwitchItemCallback once a paint item has been placed and marked used.
	/// </summary>
	public static BagItem lastSelectBagItem;
	public static GameObject lastSelectItemObject;
	public static int gNowSub = 0;
	/// <summary>
	/// OpenUI sets this before a new window exists, so Start can read it. Closing the window sets
	/// it back to FEED with sub 0.
	/// </summary>
	public static BagUITypeDef gNowType = BagUITypeDef.NONE;
	
	public GameObject btnClose;
	public YxUIWrapContent wrapContent;
	// 子菜单项目集合
	private Dictionary<BagUITypeDef, Dictionary<int, BagUISubInfo>> bagUISubItemsDic;
	
	public UIButton recycleBtn;
	
	// 是否是第一页
	bool _gIsFirstPage = false;
	private bool gIsFirstPage
	{
		get
		{
			return _gIsFirstPage;
		}
		set
		{
			_gIsFirstPage = value;
		}
	}
	// 是否末页
	bool _gIsLastPage = false;
	private bool gIsLastPage
	{
		get
		{
			return _gIsLastPage;
		}
		set
		{
		}
	}
	
	// 每页最大数量
    public int MAX_ITEM_NUM_PER_PAGE = 20;
    int gIndex = 0;
	int gCurPage = 0;
	
	private GameObject gTypeSelectedObj;
	private GameObject gItemSelectedObj;
	
	public GameObject btnRecycle;
	public GameObject btnShop;	
	
	//背包UI整个Panel位置存储
	public Transform bagUIPanel;
	public Transform bagUIAnchor;//实时更新Anchor的位置
	/// <summary>
	/// Captured in Awake. ResetBagUIPosition restores it after JudgePositionToTradeUI has shifted
	/// the panel.
	/// </summary>
	private Vector3 bagUIPanelInitPos = Vector3.zero;
	
	
	
	//======================================
	static BagUI _i = null;
	
	
	public static BagUI i
	{
		get
		{
			return _i;
		}
	}
	
	/// <summary>
	/// True while the tweens play forward and false while they play in reverse. OnTweenFinish hides
	/// the window only when it is false.
	/// </summary>
	bool playMode = false;
	
	
	
	private void Awake()
	{
		_i = this;
		
		// Zeroes only the local Y, keeping the prefab's X and Z.
		Vector3 vect = transform.localPosition;
		vect.y = 0;
		transform.localPosition = vect;
		
		// These two subscriptions use += and are removed in OnDestroy. The two callbacks below are
		// assigned with =, so each replaces whatever handler was there before.
		BagMgr.i.FreshItem += FreshBagUI;
		GlobalParameters.ChangeLocationEvent += OnLocationChanged;
		
		bagUISubItemsDic = new Dictionary<BagUITypeDef, Dictionary<int, BagUISubInfo>>();
		// OnXmlLoaded fills bagUISubItemsDic from this resource. FreshSubListView needs it filled
		// for the type being shown.
		UnityTools.GetRes<string>("xml/bagUICfg", "bagUICfg", OnXmlLoaded, "bagUICfg", true);
		
		bagUITweenPos.eventReceiver = this.gameObject;
		// The tween calls back by method name through eventReceiver, so renaming OnTweenFinish
		// breaks the close path.
		bagUITweenPos.callWhenFinished = "OnTweenFinish";
		BagMgr.BagGridNumberChanged = OnBagGridNumberChanged;
		
		BagItemAttr.onSaleChanged = OnSaleChanged;
		
		bagUIPanelInitPos = bagUIPanel.localPosition;
	}
	
	private void Start()
	{
		// Only these five types open the window on creation. Any other type runs SetAwake(false),
		// which plays the tweens in reverse and closes the window that was just added.
		SetAwake(gNowType == BagUITypeDef.PAINT_HOUSE
		         || gNowType == BagUITypeDef.PAINT
		         || gNowType == BagUITypeDef.DRESS
		         || gNowType == BagUITypeDef.FEED
		         || gNowType == BagUITypeDef.PAINT_YARD);
		// The coroutine runs on GameBridge.yxClient rather than on this component, so it does not
		// depend on this GameObject being active.
		GameBridge.yxClient.StartCoroutine(WaitFreshItems());
		FreshLanguage();
		
	}
	
	private IEnumerator WaitFreshItems()
	{
		// Waiting until the end of the frame lets the wrap content lay out its new data before the
		// scroll view is reset and nudged by 0.01.
		yield return new WaitForEndOfFrame();
		ResetScrollViewPos();
		scrollView.Scroll(0.01f);
	}

	/// <summary>
	/// Each top-level node carries a typeIndex, and typeIndex falls back to FEED when the attribute
	/// is absent. Each grandchild of a type node becomes one BagUISubInfo. For example, a sub node
	/// with subIndex="0" under a type node with typeIndex="2" is stored at
	/// bagUISubItemsDic[(BagUITypeDef)2][0]. A repeated subIndex overwrites the earlier entry, and
	/// a non-numeric index makes int.Parse throw.
	/// </summary>
	private void OnXmlLoaded(string path, string name, object obj, object param)
	{
		string xmlText = obj as string;
		XmlNodeList xmlNodeList = XMLFactory.GetChildNodes(xmlText);
		foreach(XmlNode node in xmlNodeList)
		{
			BagUITypeDef typeIndex = BagUITypeDef.FEED;
			string des = string.Empty;
			
			foreach (XmlAttribute xmlAttribute in node.Attributes)
			{
				switch (xmlAttribute.Name)
				{
				case "typeIndex":
					typeIndex = (BagUITypeDef)int.Parse(xmlAttribute.Value);
					break;
				case "des":
					des = xmlAttribute.Value;
					break;
				}
			}
			
			XmlNodeList nodeList = node.ChildNodes;
			foreach(XmlNode subNode in nodeList)
			{
				XmlNodeList subSubNodeList = subNode.ChildNodes;
				foreach(XmlNode subSubNode in subSubNodeList)
				{
					BagUISubInfo info = new BagUISubInfo();
					info.typeIndex = typeIndex;
					foreach (XmlAttribute xmlAttribute in subSubNode.Attributes)
					{
						switch (xmlAttribute.Name)
						{
						case "subIndex":
							info.subIndex = int.Parse(xmlAttribute.Value);
							break;
						case "des":
							info.des = xmlAttribute.Value;
							break;
						case "spriteName":
							info.spriteName = xmlAttribute.Value;
							break;
						}
					}
					
					// Creates the inner table on the first sub entry of each type.
					if (!bagUISubItemsDic.ContainsKey(typeIndex))
					{
						bagUISubItemsDic[typeIndex] = new Dictionary<int, BagUISubInfo>();
					}
					
					bagUISubItemsDic[typeIndex][info.subIndex] = info;
					
				}

			}
		}
	}
	
    private void OnDestroy()
    {
        GlobalParameters.ChangeLocationEvent -= OnLocationChanged;

        BagMgr.i.FreshItem -= FreshBagUI;
    }
	
	public override void FreshLanguage()
	{
		base.FreshLanguage();
		
		GameTool.SetUILabelFont(new UILabel[] {bagCapacity});
	}
	
	
	/// <summary>
	/// Reports true only for a live instance whose GameObject is activeSelf. During the closing
	/// tween it stays true until OnTweenFinish deactivates the object.
	/// </summary>
	public static bool IsOpen
	{
		get
		{
			return i != null && i.IsAct;
		}
	}
	
	public static void Unact()
	{
		if (i == null)
			return;
		
		// Closes through OnClickClose, so the clothing, sale and placement commits run as they do
		// for the close button.
		i.OnClickClose(null);
	}
	
	public bool IsAct
	{
		get
		{
			return this.gameObject.activeSelf;
		}
	}
	
	public static void OpenUI(BagUITypeDef type, int idx = 0)
	{	
		// 不进入衣柜 关闭镜头拖拽
		if(gNowType == BagUITypeDef.DRESS && type != gNowType) 
		{
			PetAICtrl.i.ExitDressMode();
			if (House.i != null) {
				House.i.EnableCameraDrag(true);
			}
		}
		
		gNowType = type;
		gNowSub = idx;
		if (gNowType == BagUITypeDef.PAINT_HOUSE
		    || gNowType == BagUITypeDef.PAINT 
		    || gNowType == BagUITypeDef.PAINT_YARD)
		{
            // Paint types prepare a paint item for placing before the window shows.
            GameHelper.GetPaintMgr().PrePlacePaintItem();
		}
		
		if (i == null)
		{
			// The new instance's Awake and Start read gNowType and gNowSub, so the statics must be
			// set before this call.
			UIParent.AddUIToLayer<BagUI>(UILayerDef.FullScreenLayer, false, null, null);
		}
		else
		{
			i.SetAwake(true);
			GameBridge.yxClient.StartCoroutine(i.WaitFreshItems());
		}
	}
	
	private static void GetBagUICallBack(string path, string name, object obj, object param)
	{
	}
	
	private void OnEnable()
	{
	}
	
	private void OnDisable()
	{
	}

	// ==========================================================
	void SetAwake(bool isShow)
	{
		DebugTool.Log("SetAwake(bool isShow):", isShow.ToString());
		
		// Every open or close goes back to the first page.
		gCurPage = 0;
		
		if (isShow)
		{
			
			// The yard paint type always refreshes against Location.Yard. Every other type uses
			// the current location.
			if(gNowType == BagUITypeDef.PAINT_YARD)
			{
				FreshBagUI(Location.Yard);
			}
			else
			{
				FreshBagUI();
			}
			
			{
				// Both branches activate the object and replay the tweens from the start. An
				// already active window also resets its scroll view first.
				if (!IsAct)
				{
					scrollView.panel.depth = scrollView.panel.depth;
					UnityTools.SetActive(true, this.gameObject.transform);
					
					for (int i = 0; i < tweenPoss.Length; i++)
					{
						TweenPosition tweenPos = tweenPoss[i];
						// Set before the tweens play so the finish callback leaves the window
						// visible.
						playMode = true;
						tweenPos.ResetToBeginning();
						tweenPos.PlayForward();
						
						DebugTool.Log("PlayForward");
					}

				}
				else
				{					
					scrollView.ResetPosition();
					UnityTools.SetActive(true, this.gameObject.transform);
					for (int i = 0; i < tweenPoss.Length; i++)
					{
						TweenPosition tweenPos = tweenPoss[i];
						playMode = true;
						tweenPos.ResetToBeginning();
						tweenPos.PlayForward();
						
						DebugTool.Log("PlayForward");
					}
				}
			}
		}
		else
		{
			// With the window inactive, no reverse tween plays and OnTweenFinish does not run, so
			// the object stays hidden.
			if (IsAct)
			{
				for (int i = 0; i < tweenPoss.Length; i++)
				{
					TweenPosition tweenPos = tweenPoss[i];
					playMode = false;
					tweenPos.PlayReverse();
					DebugTool.Log("PlayReverse");
				}
			}	
			
			// Resets the type before OnClickBG so the next open starts at FEED with sub 0 and out
			// of sale mode.
			gNowType = BagUITypeDef.FEED;
			gNowSub = 0;
			OnClickBG();
		}
	}
	
	void OnTweenFinish()
	{

		if (!playMode)
		{
			//关闭背包UI窗口
			UnityTools.SetActive(false, this.gameObject);
		}
		
		// After either direction finishes, an open trade window makes the bag panel move beside
		// it.
		if (TradeUI.i != null)
		{
			JudgePositionToTradeUI();
		}
	}

	
	private void OnLocationChanged(Location loc)
	{
		FreshUI(loc);
	}
	
	/// <summary>
	/// 刷新当前选中的菜单按钮
	/// </summary>
	/// <param name="loc"></param>
	private void ReviseNowSelectTypeByHouseLocation(Location loc)
	{
		if(gNowType == BagUITypeDef.PAINT_HOUSE || gNowType == BagUITypeDef.PAINT || gNowType == BagUITypeDef.PAINT_YARD)
		{
			switch (loc)
			{
			case Location.Lobby:
			case Location.BedRoom:
			case Location.BathRoom:
			case Location.Lobby2:
				gNowType = BagUITypeDef.PAINT;
				break;
			case Location.Yard:
				gNowType = BagUITypeDef.PAINT_YARD;
				break;
			case Location.Street:
				gNowType = BagUITypeDef.PAINT_HOUSE;
				break;
			}
		}
	}
	
	/// <summary>
	/// All three refresh entry points do the same steps and differ only in where the location comes
	/// from. Each one does nothing when no instance exists.
	/// </summary>
	public static void FreshUI(Location loc)
	{
		if (i != null)
		{
			i.ReviseNowSelectTypeByHouseLocation(loc);
			i.FreshSubListView(gNowType);
			i.SelectSub(gNowType, gNowSub);
		}
	}

	public static void FreshBagUI()
	{
		if (i != null)
		{	
			i.ReviseNowSelectTypeByHouseLocation(GlobalParameters.CurLocation);
			i.FreshSubListView(gNowType);
			i.SelectSub(gNowType, gNowSub);
		}	
	}
	
	public static void FreshBagUI(Location location)
	{
		if (i != null)
		{
			i.ReviseNowSelectTypeByHouseLocation(location);
			i.FreshSubListView(gNowType);
			i.SelectSub(gNowType, gNowSub);
		}
	}
	
    // 刷新左边小类列表
	void FreshSubListView(BagUITypeDef type)
	{
		DebugTool.Log("FreshSubListView : ",type.ToString());
		int cnt = bagUISubItemsDic[type].Count;
		if (cnt <= 0)
		{
			DebugTool.LogWarning("[ ShopUI ] : cnt is less than zero");
			return;
		}
		
		// 重用，减少Instantiate和Destory
		int itemIdx = 0;
		for (itemIdx = 0; itemIdx < gItemTypesParent.childCount; itemIdx++)
		{
			Transform typeItem = gItemTypesParent.GetChild(itemIdx);
			if (itemIdx > cnt - 1)
			{
				UnityTools.SetActive(false, typeItem.gameObject);
				
				SubItemAttr attr = typeItem.GetComponent<SubItemAttr>();
				attr.SetData(null);
				continue;
			}
			
			UnityTools.SetActive(true, typeItem.gameObject);
			SubItemAttr tempAttr = typeItem.GetComponent<SubItemAttr>();
			tempAttr.SetData(bagUISubItemsDic[type][itemIdx]);
		}
	}
	
	/// <summary>
	/// Stores the selection in the statics, then builds the list from the player's items of that
	/// type and sub.
	/// </summary>
	public void SelectSub(BagUITypeDef type, int sub)
	{
		gNowType = type;
		gNowSub = sub;
		
		bagList = BagMgr.i.GetItemsByBagTypeSub(UserMgr.i.strMyUserId, (int)gNowType, gNowSub);
		// Shows the item count against the grid count, for example "12/20". The count is taken
		// before reordering.
		bagCapacity.text = bagList.Count.ToString() + "/" + BagMgr.i.GetBagGrid((int)gNowType, gNowSub).ToString();
		int nGridCount = BagMgr.i.GetBagGrid((int)gNowType, gNowSub);
		CompareAndRepostion(ref bagList, nGridCount);
		FreshItems(bagList, true);
	}
	
    /// <summary>
    /// 根据创建时间 和 物品ID 进行从新排序
    /// </summary>
    /// <param name="baglist"> 需要排序的物品 </param>
	public void CompareAndRepostion(ref List<BagItem> baglist, int nGridCount)
	{
		if (null == baglist || baglist.Count <= 0)
			return;
		
		List<BagItem> list = new List<BagItem>();
		if (baglist.Count > nGridCount)
		{
			baglist.Sort(CompareByCreateTime);
			for (int i = baglist.Count - 1; i >= nGridCount; i--)
			{
				BagItem item = baglist[i] as BagItem;
				if (item == null)
					continue;
				
				list.Add(item);
				baglist.Remove(item);
			}
			
			baglist.Sort(ComPareByItemId);
			list.Sort(CompareByCreateTime);
			baglist.AddRange(list);
		}
		else
		{
			baglist.Sort(ComPareByItemId);
		}
	}
	
	// 点击空白处，解选中所选物品
	public void OnClickBG()
	{
		OnSaleChanged(false);
	}
	
	// 打开/关闭所有物品的销售状态
	void OnSaleChanged(bool sale)
	{
		if (isSaleState == sale)
			return;
		
		isSaleState = sale;
		
		SetRecycleBtnSprite(sale ? "recycle_Open" : "recycle_Close");
		for (int idx = 0; idx < gGoodsItemsParent.childCount; idx++)
		{
			Transform goodsItem = gGoodsItemsParent.GetChild(idx);
			UnityTools.SetActive(true, goodsItem.gameObject);
			BagItemAttr attr = goodsItem.GetComponent<BagItemAttr>();
			attr.IsSale = sale;
			// Items of the house sub-type never show the sale state.
			if (attr.wrapData != null && attr.wrapData.item != null)
			{
				if (attr.wrapData.item.Sub == (int)BagItemSubType.ItemSubHouseType)
					attr.IsSale = false;
			}
		}
	}
	
	// 点击回收按钮，打开/关闭所有物品的回收图标
	public void OnClickRecycle()
	{
		if (isSaleState == true)
		{
			OnSaleChanged(false);
		}
		else
		{
			OnSaleChanged(true);
		}
	}
	
	/// <summary>
	/// All four button states get the same sprite, so hovering or pressing does not change the
	/// recycle icon.
	/// </summary>
	void SetRecycleBtnSprite(string spriteName)
	{
		recycleBtn.normalSprite 	= spriteName;
		recycleBtn.hoverSprite		= spriteName;
		recycleBtn.pressedSprite	= spriteName;
		recycleBtn.disabledSprite	= spriteName;
	}
	
    /// <summary>
    ///  刷新背包物品  重新布局
    /// </summary>
    /// <param name="itemList">  包含需要刷新的物品列表 </param>
    /// <param name="resetPosition"> 是否重新设置物品布局位置  </param>
	void FreshItems(List<BagItem> itemList, bool resetPosition)
	{
        gItemSelectedObj = null;
        
		int nGridCount = BagMgr.i.GetBagGrid((int)gNowType, gNowSub);
		
		List<YxWrapItemData> bagItemList = new List<YxWrapItemData>();
		
		int i = 0;
		for (i = 0; i < nGridCount; i++)
		{
			BagWrapItemData bagWrapItemData = new BagWrapItemData();
			if (i < itemList.Count)
			{
				bagWrapItemData.item = itemList[i];
			}
			bagItemList.Add(bagWrapItemData);
		}
		
		BagWrapItemData lastBagWrapItemData = new BagWrapItemData();
		
		if (itemList.Count > nGridCount)
		{
			for (int j = nGridCount; j < itemList.Count; j++)
			{
                BagWrapItemData bagWrapItemData = new BagWrapItemData();
				bagWrapItemData.item = itemList[j];
				bagItemList.Add(bagWrapItemData);
			}
			
			bagItemList.Insert(nGridCount, lastBagWrapItemData);
		}
		else
		{
			bagItemList.Add(lastBagWrapItemData);
		}
		
		lastBagWrapItemData.isLast = true;
		// Child states are cleared before the new list is assigned to ItemListLast.
		wrapContent.ResetALLChildrenStatus();
		//wrap赋值
		wrapContent.ItemListLast = bagItemList;
		
		GameBridge.yxClient.StartCoroutine(WaitFreshItems());
	}
	
	/// <summary>
	/// FEED, DRESS, PAINT and PAINT_YARD map to themselves. Every other value, PAINT_HOUSE
	/// included, maps to PAINT, so SltBagItem treats house painting like room painting.
	/// </summary>
	private BagUITypeDef GetBagType(BagUITypeDef source)
	{
		BagUITypeDef type = BagUITypeDef.DRESS;
		if (source == BagUITypeDef.FEED)
		{
			type = BagUITypeDef.FEED;
		}
		else if (source == BagUITypeDef.DRESS)
		{
			type = BagUITypeDef.DRESS;
		}
		else if (source == BagUITypeDef.PAINT)
		{
			type = BagUITypeDef.PAINT;
		}
		else if (source == BagUITypeDef.PAINT_YARD)
		{
			type = BagUITypeDef.PAINT_YARD;
		}
		else
		{
			type = BagUITypeDef.PAINT;
		}
		
		
		return type;
	}
	
	/// <summary>
	/// Checks run in a fixed order. An empty slot returns first, then the type 6, sub 19 item is
	/// refused with a travel-only note. A used food item is recovered, a used non-house paint item
	/// is unplaced, and an expired item goes to BagLogic. Only then does the bag type pick the
	/// action.
	/// </summary>
	private void SltBagItem(BagItemAttr itemAttr, GameObject itemObj)
	{
		
		BagItem item = itemAttr.mData;
		if (item == null)
			return;
		
		if (item.Type == 6 && item.Sub == 19)
		{
			NoticeUI.INote(LocalLang.ONLY_USE_IN_TRAVEL);
			return;
        }
		
		if (item.IsUsed)
		{
			if (item.Type == (int)BagItemTypes.ItemTypeFood)
			{
				ItemManager.RecoverItem(item, true);
				AudioFactory.i.PlaySound("Audio/Sound/back", false);
				return;
			}
			else if (item.Type == (int)BagItemTypes.ItemTypePaint)
			{
				if (!item.IsHousePaintItem)
				{
					DebugTool.Log("if(item.Type == (int)ItemTypes.Paint) :::   UnPlace");
					GameHelper.GetPaintMgr().UnPlace(item);
					AudioFactory.i.PlaySound("Audio/Sound/back", false);
				}
				return;
			}
		}
		
        if (item.isExpire)
		{
            GameBridge.logicMgr.GetLogic<BagLogic>().ItemExpire(item, itemAttr);
			
			return;
		}
		
		switch (GetBagType(gNowType))
		{
		case BagUITypeDef.FEED:
			if (item.Type == (int)BagItemTypes.ItemTypeFood && item.Sub == (int)ItemFoodTypes.FoodTypeBathRelated ||
			    item.Type == (int)BagItemTypes.ItemTypeFood && item.Sub == (int)ItemFoodTypes.FoodTypeDryingChannel)
			{
				// Bath and drying items are refused in the park. Inside a room they need a
				// selected pet. Outside the bathroom they ask to enter bath mode, and in the
				// bathroom without the bath window they open it directly. Only with the bath
				// window already open is the item applied.
				if (GlobalParameters.CurLocation == Location.Park)
				{
					NoticeUI.INote(LocalLang.CANT_OPT);
					return;
				}
				else if (House.i != null && House.i.IsInRoom)
				{
					if (PetAICtrl.i.CurrPetAI == null)
					{
                        TipMgr.i.Alert(LocalLang.NO_CHOOSE_PET);
						return;
					}
					else
					{
						if (GlobalParameters.CurLocation != Location.BathRoom && BatheUI.i == null)
						{
							TipMgr.i.Confirm(LocalLang.IF_ENTER_BATH_MODE, BathItemCallBack, null);
							UIParent.GetUI<MenuUI>().MenuClose();
							return;
						}
						else if (GlobalParameters.CurLocation == Location.BathRoom && BatheUI.i == null)
						{
							BathItemCallBack(null);
							UIParent.GetUI<MenuUI>().MenuClose();
							return;
						}
						
						if (BatheUI.i != null)
						{
							// NOTE:在洗澡界面可以使用的物品
							BagMgr.i.SwitchItem(item, Vector3.zero, null, null);
						}
					}
				}
                else
				{
                    // Outside a room, confirming runs OkCallBack, which moves the player to the
                    // lobby.
                    TipMgr.i.Confirm(LocalLang.GAME_TIPS, LocalLang.CANT_CLEAN_OUT_ROOM,
                                    LocalLang.CONFIRM, OkCallBack,
                                    Location.Lobby,
                                    LocalLang.CANCEL, null, null, TipLevel.TIP);
				}
			}
			else if (item.Type == (int)BagItemTypes.ItemTypeFood && item.Sub == (int)ItemFoodTypes.FoodTypeTrain)
			{
				TipMgr.i.Alert(LocalLang.CANT_USE_TRAIN_COOKIES_OUT_TRAIN);
				return;
			}
			else if (item.Type == (int)BagItemTypes.ItemTypeFood && item.Sub == (int)ItemFoodTypes.FoodTypeMagnify) //放大镜
			{
				// The magnifier can only be used while power is below its maximum, and it is
				// confirmed without a target pet.
				if (UserMgr.i.MyUserData.Power >= UserMgr.i.MyUserData.MaxPower)
				{
					NoticeUI.INote(LocalLang.POWER_IS_FULL_CANT_USE);
					return;
				}
				else
				{
					// 直接使用 不需要拖到宠物身上
					TipMgr.i.Confirm(LocalLang.GAME_TIPS, string.Format(LocalLang.SURE_TO_USE_ITEM_NO_TARGET
					                                                    ,item.std.name),
						                 LocalLang.CONFIRM, SureToUseItem, item,
						                 LocalLang.CANCEL, null, null, TipLevel.TIP);
				}
			}
			else if (item.Type == (int)BagItemTypes.ItemTypeFood &&
			         (item.Sub == (int)ItemFoodTypes.FoodTypeRestore ||
			    	 item.Sub == (int)ItemFoodTypes.FoodTypeDerage))
			{
				if (PetAICtrl.i.CurrPetAI == null)
				{
					TipMgr.i.Alert(LocalLang.NO_CHOOSE_PET);
					return;
				}
				if (item.Sub == (int)ItemFoodTypes.FoodTypeDerage)
				{
					// This reads CurrPetAI, which is checked for null above, as in the bath branch.
					if (PetAICtrl.i.CurrPetAI.mPetData.m_Spirit == PetSpriteState.Happy)
					{
						TipMgr.i.ConfirmWithNoTitle(LocalLang.TIP_STATE_IS_FULL_CANT_USE_CHUNCHUN, null, null);
						// A Happy spirit ends the whole switch here, so no use confirmation
						// follows.
						break;
					}
				}
				TipMgr.i.Confirm(LocalLang.GAME_TIPS, string.Format(LocalLang.SURE_TO_USE_ITEM
				                                                    , PetAICtrl.i.CurrPetAI.mPetData.m_NickName
				                                                    , item.std.name)
						                 , LocalLang.CONFIRM, SureToUseItem, item
						                 , LocalLang.CANCEL, null, null, TipLevel.TIP);
			}
			else if (item.Type == (int)BagItemTypes.ItemTypeFood && 
			         (item.Sub == (int)ItemFoodTypes.FoodTypeRacket ||
			         	item.Sub == (int)ItemFoodTypes.FoodTypeBall))
			{
				// The ball can only be used in the yard. The racket can be used in the lobby, the
				// second lobby, the yard or the bedroom.
				if (item.Sub == (int)ItemFoodTypes.FoodTypeBall &&
				    GlobalParameters.CurLocation != Location.Yard)
				{
					NoticeUI.INote(LocalLang.ENTER_YARD_PLAY_FRISBEE);
				}
				else if (item.Sub == (int)ItemFoodTypes.FoodTypeRacket &&
				         GlobalParameters.CurLocation != Location.Lobby &&
				         GlobalParameters.CurLocation != Location.Lobby2 &&
				         GlobalParameters.CurLocation != Location.Yard &&
				         GlobalParameters.CurLocation != Location.BedRoom)
				{
					NoticeUI.INote(LocalLang.ENTER_LOBBY_PLAY_BALL);
				}
				else
				{
					// Both items start at height 100 in front of the camera's X. The ball is
					// placed much deeper, at Z -1050 instead of -45.
					Vector3 pos = new Vector3(0,100,-45);
					if (item.Sub == (int)ItemFoodTypes.FoodTypeBall)
					{
						pos.z = -1050;
					}
					pos.x = House.i.ActCamera.position.x;
					BagMgr.i.SwitchItem(item, pos, null, null);
				}
			}
			else if (item.Type == (int)BagItemTypes.ItemTypeFood && 
			         item.Sub == (int)ItemFoodTypes.FoodTypeShapooofree)
			{
				TipMgr.i.Confirm(LocalLang.GAME_TIPS, string.Format(LocalLang.SPECIAL_SHAMPOO_TIPS,
				                                                     PetAICtrl.i.CurrPetAI.mPetData.m_NickName),
				                 LocalLang.CONFIRM, SureToUseItem, item,
				                 LocalLang.CANCEL, null, null, TipLevel.TIP);
			}
			else if (item.Type == (int)BagItemTypes.ItemTypeFood && 
			         (item.Sub == (int)ItemFoodTypes.FoodTypeIncrease ||
			 			item.Sub == (int)ItemFoodTypes.FoodTypeRejuvenate ||
			         		item.Sub == (int)ItemFoodTypes.FoodTypeBeauty))
			{
				string tipStr = string.Empty;
				if (item.Sub == (int)ItemFoodTypes.FoodTypeIncrease)
				{
					tipStr = LocalLang.CHENGZHANGKUAILE_TIPS;
				}
				else if (item.Sub == (int)ItemFoodTypes.FoodTypeRejuvenate)
				{
					tipStr = LocalLang.FANLAOHUANTONG_TIPS;
				}
				else if (item.Sub == (int)ItemFoodTypes.FoodTypeBeauty)
				{
					tipStr = LocalLang.QINGCHUNYONGZHU_TIPS;
				}
				TipMgr.i.Confirm(LocalLang.GAME_TIPS, string.Format(tipStr, PetAICtrl.i.CurrPetAI.mPetData.m_NickName), 
					                 LocalLang.CONFIRM, SureToUseItem, item, 
					                 LocalLang.CANCEL, null, null, TipLevel.TIP);
			}
			else
			{
				BagMgr.i.DropItemToScene(item);
			}
			break;
		case BagUITypeDef.DRESS:
			Vector3 huser_center_screen = new Vector3(Screen.width / 2, Screen.height / 2, -1000);
			
			// Random.Range with ints excludes the maximum, so the X offset is one of -250, -200, …
			// up to 200 in steps of 50 pixels.
			huser_center_screen.x += UnityEngine.Random.Range(-5, 5) * 50;
			BagMgr.i.SwitchItem(item, huser_center_screen, null, null);
			break;
		case BagUITypeDef.PAINT:
		case BagUITypeDef.PAINT_YARD:
			Vector3 worldPos = GameUtils.GetWorldPosNearScreenCenter();
            DebugTool.Log("SwitchItem:", item.key);
			// 使用道具
			BagMgr.i.SwitchItem(item, worldPos, new CallFunc(SwitchItemCallback), new object[] {item, itemObj});
			
            //通知任务系统有关布置家具的任务，累计一次
            TaskMgr.i.UpdateTaskProgress(ETaskActionType.E_LAYOUT_FURNITURE, 1, true);

            //通知任务系统，使用大草丛给房子美化，累计一次
            TaskMgr.i.UpdateTaskProgress(ETaskActionType.E_PAINT_HOUSE_WITH_GRASS, 1, true, item.sId);
			
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Unpacks the item and the UI object. Items with an empty fbxId return without being marked
	/// used. Other items are flagged used on both the data and the slot and remembered as the last
	/// selection. The paint UI then opens unless the item is a mutex paint item.
	/// </summary>
	private void SwitchItemCallback(object param)
	{
		object[] paramArr = param as object[];
		BagItem item = paramArr[0] as BagItem;
		
		if (CommonUtils.IsEmpty(item.std.fbxId))
			return;
		
		GameObject itemObj = paramArr[1] as GameObject;
		
		{
			//使用物品
			item.isUse = true;
			
			BagItemAttr attr = itemObj.GetComponent<BagItemAttr>();
			attr.Used = true;
			
			lastSelectBagItem = item;
			lastSelectItemObject = itemObj;
		}
		
		if (item.IsMutexPaintItem)
		{
            return;
		}
		
		GameHelper.GetPaintMgr().OpenPaintUI();
	}
	
	/// <summary>
	/// Called when a confirm dialog is accepted; the item passed to Confirm arrives here as param.
	/// </summary>
	void SureToUseItem(object param)
	{
        BagMgr.i.SwitchItem((BagItem)param, Vector3.zero, null, null);
	}
	
	void OkCallBack(object obj)
	{
		House.i.EnterFloor1Lobby();
	}
	
	void BathItemCallBack(object obj)
	{
		BatheUI.OpenUI();
	}
	
	private void DelItem(BagItem data)
	{
		if (i == null || !i.IsAct)
			return;
	}

    public void FreshItemAttr(BagItem item)
    {
    }
	
	/// <summary>
	/// The previous slot is deselected and the clicked one selected even when it is empty. Then, in
	/// order: sale mode sells the item, an open trade window takes it unless it is used or not
	/// tradeable, and birth items go to the blessing or compound windows. Robot-only,
	/// adoption-limit and bath-mode checks can still return before SltBagItem.
	/// </summary>
	public void OnClickGoodsItem(GameObject itemObj)
	{
		//选中某一物品 显示不同的状态
		BagItemAttr item = null;
		if (gItemSelectedObj != null)
		{
			item = gItemSelectedObj.GetComponent<BagItemAttr>();
			item.Selected = false;
            gItemSelectedObj = null;
		}
		gItemSelectedObj = itemObj;		//记录当前选中的ui
		item = itemObj.GetComponent<BagItemAttr>();
		item.Selected = true;
		
		
		if (item.mData == null)
			return;
		//删除物品 出售状态
		if (item.IsSale)
		{
			BagItem data = item.mData;
			
			// SaleCall gets the item back as its parameter once the sale is handled.
			BagMgr.i.SaleItem(data.key, SaleCall, data);
			return;
		}
		else if (TradeUI.i != null && item.mData != null)
		{
			
			if (item.mData.IsUsed)
			{
				NoticeUI.INote(LocalLang.TRADE.TRADE_CANNOT_ADD_USED_ITEM);	
				return;
			}
			if (!item.mData.isTradeable)
			{
				NoticeUI.INote(LocalLang.TRADE.TRADE_CANNOT_ADD_BIND_ITEM);	
				return;
			}
			TradeData tdData = new TradeData();
			tdData.item = item.mData;
			tdData.userData = UserMgr.i.MyUserData;
			this.GetLogic<TradeLogic>().AddSoldItem(tdData);
			return;
		}
        else if (item.mData.Type == 2 && item.mData.Sub == (int)ItemFoodTypes.FoodBirth)
        {
			if (PetBirthUI.i != null)
			{
				PetBirthUI.i.OnSelectBlessing(item.mData);
				return;
			}
			else if (PetDonateUI.i == null)
			{
				PetDonateUI.OpenPreCompound(item.mData);
				return;
			}
		}
		
		// With the robot window open, this returns for an item only when both its type is not 2
		// and its sub is not FoodType17.
		if (item.mData.Type != 2 && item.mData.Sub != (int)ItemFoodTypes.FoodType17 && null != RobotUI.i)
			return;
		
		if (item.mData.Type == 2 && item.mData.Sub == (int)ItemFoodTypes.FoodType17 && null == RobotUI.i)
		{
			TipMgr.i.ConfirmWithNoTitle(LocalLang.JUST_CAN_USE_IN_ROBOT_UI, null, null);
			return;
		}
		
		if (item.mData.Type == (int)BagItemTypes.ItemTypeCard &&
		         item.mData.Sub == (int)ItemCardTypes.CardTypeAdoption &&
		         UserMgr.i.MyUserData.maxAdoptNumberForever >= GlobalParameters.ADOPT_CARD_MAX)
		{
			TipMgr.i.Alert(LocalLang.ADOPT_CARD_GET_MAX);
			return;
		}
		
        // While the pet is in the bath, only bath and drying items pass this check.
        if (House.i != null && House.i.IsInRoom && PetAICtrl.i.mIsInBath)
        {
                // 检查是否是洗澡相关物品
                BagItem tItem = item.mData;
                if (tItem == null)
                    return;
                //~ 洗澡相关物品.
                if ((tItem.Type == (int)BagItemTypes.ItemTypeFood &&
                    tItem.Sub == (int)ItemFoodTypes.FoodTypeBathRelated)
                    || (tItem.Type == (int)BagItemTypes.ItemTypeFood &&
                    tItem.Sub == (int)ItemFoodTypes.FoodTypeDryingChannel))
                {
                }
                else
                {
                    DebugTool.Log("不是洗澡相关物品!");
                    NoticeUI.INote(LocalLang.BATH.CANNOT_USE_OTHER_ITEM);
                    return;
                }
        }
		
		// By this point IsSale is false and mData is set, since both cases returned earlier.
		if (!item.IsSale)
		{
			// 选中某一物品
			if (item.mData != null)
			{
				DebugTool.Log("BagUI.OnClickGoodsItem::", item.mData.key);
			}
			else
			{
				OnSaleChanged(false);
			}
			SltBagItem(item, itemObj);
		}
	}
	
	void SaleCall(object obj)
	{
		// A sold item is also taken out of any placement.
		if (obj is BagItem)
		{
			DelItem(obj as BagItem);
			GameHelper.GetPaintMgr().UnPlace(obj as BagItem);
		}
	}

    private void OnClickPrePage()
    {
    }
	
	// 下一页
	void OnClickNextPage()
	{
	}
	
	// 背包扩大，刷新背包显示
	void OnBagGridNumberChanged(int value)
	{
		// Assigned to BagMgr.BagGridNumberChanged in Awake, so a larger bag redraws both the
		// counts and the slots.
		FreshBagUI();
	}
	
	void OnClickBag()
	{
		gCurPage = 0;
		
		FreshSubListView(gNowType);
		SelectSub(BagUI.gNowType, gNowSub);
	}
	
	void OnClickShop(GameObject obj)
	{
		// Each bag type opens the shop with a different second argument. Any other type opens the
		// plain shop on the middle layer.
		switch (gNowType)
		{
		case BagUITypeDef.DRESS:
			ShopUI.OpenUI(new object[] { 0, 1, 1 });
			break;
		case BagUITypeDef.FEED:
			ShopUI.OpenUI(new object[] { 0, 0, 1 });
			break;
		case BagUITypeDef.PAINT:
			ShopUI.OpenUI(new object[] { 0, 2, 1 });
			break;
		case BagUITypeDef.PAINT_HOUSE:		//商店类型为家居，没有人用所以没作处理
			ShopUI.OpenUI(new object[] { 0, 4, 1 });
			break;
		case BagUITypeDef.PAINT_YARD:		//庭院家具
			ShopUI.OpenUI(new object[] { 0, 3, 1 });
			break;
		default:
			UIParent.AddUIToLayer<ShopUI>(UILayerDef.MiddleLayer, false, null, null);
			break;
		}
	}
	
	public void OnClickClose(GameObject go)
	{
        // Dress mode is left only outside the charm show and the magic mirror.
        if (gNowType == BagUITypeDef.DRESS
            && GlobalParameters.CurLocation != Location.CharmShowTime
            && !GlobalParameters.IsInMagicalMirror)
        {
            PetAICtrl.i.ExitDressMode();
            
            if (House.i != null)
            {
                House.i.EnableCameraDrag(true);
            }
        }
        
        // The commits run before SetAwake(false) because that call resets gNowType to FEED, and
        // the branch below depends on the current type.
        BagMgr.i.SubmitChangeCloth();
		
		BagMgr.i.CommitSale();
        
		if (gNowType == BagUITypeDef.PAINT_HOUSE)
		{
			// Street decoration is committed and saved to file; every other type submits its
			// placement data.
			GameHelper.GetPaintMgr().CommitStreetItem();
			StreetMgr.i.SaveStreetToFile(true);
		}
		else
		{
			GameHelper.GetPaintMgr().SubmitPlaceData();
		}
		
		SetAwake(false);
	}

	void OnClickReset( GameObject go )
	{
		
	}
	
	void OnClickChg( GameObject go )
	{
		
	}

	// Compare by create time
    int CompareByCreateTime(BagItem item1, BagItem item2)
    {
		if (item1 == null || item2 == null)
			return -1;
		
        if (item1.createDateTime > item2.createDateTime)
        {
            return 1;
        }
        else if (item1.createDateTime == item2.createDateTime)
        {
            return 0;
        }
        else if (item1.createDateTime < item2.createDateTime)
        {
            return -1;
        }

        return 0;
    }

    // Compare by Item Id
    int ComPareByItemId(BagItem item1, BagItem item2)
    {
		if (item1 == null || item2 == null)
			return -1;
		
        return item1.std.sId.CompareTo(item2.std.sId);
    }

    /// <summary>
    /// Clears only the horizontal part of the panel's clip offset and position, leaving the
    /// vertical scroll where it was.
    /// </summary>
    private void ResetScrollViewPos()
    {
		scrollView.panel.clipOffset = new Vector2(0, scrollView.panel.clipOffset.y);
        scrollView.panel.transform.localPosition = new Vector3(0, scrollView.panel.transform.localPosition.y, 0);
    }

    /// <summary>
    /// 背包隐藏与显示回收按钮
    /// </summary>
    /// <param name="isHide"></param>
    public void HideBtnRecycle(bool isHide)
    {
        btnRecycle.SetActive(!isHide);
    }

    /// <summary>
    /// 背包隐藏与显示商店按钮
    /// </summary>
    /// <param name="isHide"></param>
    public void HideBtnShop(bool isHide)
    {
        btnShop.SetActive(!isHide);
    }
	
	public void HideBtnClose(bool isHide)
    {
        btnClose.SetActive(!isHide);
    }
	
	//道具至于交易界面
	private void JudgePositionToTradeUI()
	{
		// Sets the panel's X to the negative of the anchor's X and leaves Y and Z unchanged. For
		// example, an anchor at X 300 puts the panel at X -300.
		Vector3 pos = bagUIAnchor.localPosition;
		Vector3 panelPos = bagUIPanel.localPosition;
		panelPos.x = -pos.x;
		bagUIPanel.localPosition = panelPos;
	}
	
	//返回 使背包界面再次回到默认位置
	public void ResetBagUIPosition()
	{
		// Undoes the trade shift by restoring the position saved in Awake.
		bagUIPanel.localPosition = bagUIPanelInitPos;
	}
	//=======================================
	private List<BagItem> bagList;
	/// <summary>
	/// Holds the current sale mode, which OnSaleChanged compares against before switching every
	/// item.
	/// </summary>
	public bool isSaleState = false;
	public BagItem buyBagItem;
	
	private BaseItem preDressItem;
	
	private static Dictionary<string, int> nameCountMap;
	private static Dictionary<string, int> nameIndexMap;
}
