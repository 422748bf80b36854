/*
 * Runs the trade market screen: three tabs of listings (items, pets and the player's own
 * listings), a paged list, a 3D preview panel, and a panel for putting a bag item or pet up for
 * sale. Button handlers switch panels and call TradeLogic, which holds the page state. Requests go
 * out as TradeDto objects whose uiCallback is TradeUICallBack, which acts on the reply's cmd: it
 * refreshes tabs, adds returned goods to the bag or pet list, or undoes a failed listing. A listed
 * item or pet is removed locally before the reply and kept in mPendingSoldItem so a failure can
 * put it back.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using Com.Zalsafen.Common.UI;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;

public class TradeUI : YxBaseUI
{
    /// <summary>
    /// Set in Awake, so it points at the most recently awakened TradeUI; nothing here clears it.
    /// </summary>
    private static TradeUI _i;
    public static TradeUI i
    {
        get
        {
            return _i;
        }
    }
    public GameObject btnClose;

    

    public GameObject tabItems;
    public GameObject tabPets;
    public GameObject tabMyItems;

    public UILabel lblItems;
    public UILabel lblPets;
    public UILabel lblMyItems;

    public GameObject panelDes;
    public GameObject btnCloseDes;
    public GameObject petDes;
    public GameObject leftRot;
    public GameObject rightRot;    
    public UILabel lblPetDes;
    public UILabel lblItemDes;

    /// <summary>
    /// The model shown in the description panel. It is rotated by Update while a rotate button is
    /// held and destroyed when the panel closes.
    /// </summary>
    GameObject showedObj = null;


    public GameObject tradeItemList;
    public YxUIWrapContent wrapContent;

    public GameObject myTradeItemList;
    public YxUIWrapContent myWrapContent;
    public Transform itemObjParent;

    public GameObject btnAddItem;
    public GameObject btnJumpPage;
    public GameObject btnLeftPage;
    public GameObject btnRightPage;
    public GameObject btnRefresh;

    public UILabel lblBtnRefresh;
    public UILabel lblBtnAddItem;
    public UILabel lblJump;
    public UILabel lblBtnJump;
    public UILabel lblCurrentPage;
    public UIInput jumpInput;
    public UILabel lblInputJump;

    public UILabel lblCoin;
    public UILabel lblBone;
    public UILabel lblBindBone;

    public GameObject chooseTypePanel;
    public GameObject btnChooseItem;
    public GameObject btnChoosePet;
    public UILabel lblChooseItem;
    public UILabel lblChoosePet;

    public GameObject shadowDepth1;
    public GameObject shadowDepth2;
    public GameObject shadowDepth3;
    public GameObject shadowDepth4;

    public GameObject panelAddItem;
    public GameObject btnAddFood;
    public GameObject btnAddDress;
    public GameObject btnAddPaint;
    public GameObject btnAddYardPaint;
    public GameObject btnAddStreetPaint;
    public GameObject btnAddPets;
    public GameObject btnCloseAddPanel;
    public GameObject btnConfirmAddItem;
    public GameObject btnLeftTime;
    public GameObject btnRightTime;

    public GameObject btnChooseCoin;
    public GameObject btnChooseBone;
    public GameObject objFlagCoin;
    public GameObject objFlagBone;

    public UIInput priceInput;
    public UIInput itemDesInput;
    public UILabel lblInputPrice;
    public UILabel lblInputDes;
    public UILabel lblItemName;
    public UILabel textTime;
    public UILabel textPrice;
    public UILabel textFee;
    public UILabel lblPriceType;
    public UILabel lblFee;
    public UILabel lblTime;
    public UILabel lblBtnConfirmAddItem;
    public UITexture texAddedItem;

    public GameObject myPetsList;
    public YxUIWrapContent myPetsWrapContent;

    /// <summary>
    /// The trade being built in the add-item panel. It stays null until ResetAddItemPanel creates
    /// it, and OpenAddItemPanel always runs that reset before showing the panel.
    /// </summary>
    TradeData mSoldItem;
    /// <summary>
    /// The trade whose item or pet was already taken out locally by SendAddItemMsg, held so
    /// RestorePendingSoldItem can undo that if the add reply fails.
    /// </summary>
    TradeData mPendingSoldItem;
    /// <summary>
    /// True when SendAddItemMsg deleted the whole bag item, and false when it only took one off a
    /// stack; this decides how the item is restored.
    /// </summary>
    bool mPendingItemDeleted;
    /// <summary>
    /// Index into TradeLogic's fee table for the chosen listing time. Indexes 0 and 1 are the two
    /// starting options, chosen by IfCanUseCoin, and the time arrows move from 2 upward.
    /// </summary>
    int mFeeIdx;
    TradeLogic tradeLogic;

    bool isCanRotate;

    /// <summary>
    /// Currency of the asking price: 1 matches the gold flag set by reset and 2 is bone; see
    /// SetPriceType.
    /// </summary>
    int priceType = 1;
    /// <summary>
    /// Set by SendGetMyDataMsg. When it is false, a successful cmd "6" reply does not switch to the
    /// My Items tab.
    /// </summary>
    bool needFresh = true;

    /// <summary>
    /// Spin direction for the preview model: -1 while the left button is held, 1 for the right.
    /// </summary>
    int rotateFlag = 1;


    /// <summary>
    /// Subscribes to the static MoneyData events. Only CloseUI unsubscribes, so the screen must be
    /// closed through CloseUI or the handlers stay attached to this instance.
    /// </summary>
    void Awake()
    {
        _i = this;
        tradeLogic = GetLogic<TradeLogic>();
        FreshLanguage();
        MoneyData.BindBoneChanged += MoneyData_BindBoneChanged;
        MoneyData.BoneChanged += MoneyData_BoneChanged;
        MoneyData.GoldChanged += MoneyData_GoldChanged;
        
    }

    

    // Use this for initialization
    void Start()
    {
        // InitText reads tradeLogic, so Awake must have run first; Unity calls Awake before Start.
        InitText();
        // The list calls these when scrolled near its end or head; 250 is the distance at which
        // the callbacks fire.
        wrapContent.gotoEndFreshDelegate = ToEndUpdateCallBack;
        wrapContent.gotoHeadFreshDelegate = ToHeadUpdateCallBack;
        wrapContent.CallBackOffset = 250;
        panelDes.SetActive(false);
        chooseTypePanel.SetActive(false);
        panelAddItem.SetActive(false);
        tradeItemList.SetActive(false);
        myTradeItemList.SetActive(false);
        // Depth 1 is the base shadow shown while no sub-panel is open.
        SetShadow(1);

        OnTab(tabItems);

        // Fetches the player's own listings in the background. needFresh is false so the reply
        // does not pull the view off the Items tab that was just opened.
        TradeData myTradeData = new TradeData();
        myTradeData.userData = UserMgr.i.MyUserData;
        myTradeData.type = (int)TradeType.MYITEM;
        SendGetMyDataMsg(myTradeData, false);
    }

    // Update is called once per frame
    void Update()
    {
        // Unity's overloaded == makes a destroyed showedObj compare equal to null, so a closed
        // preview stops rotating even though the field is not cleared.
        if (isCanRotate && showedObj != null)
        {
            // Spins about world up at 100 degrees per second times rotateFlag; at 60 fps that is
            // about 1.67 degrees per frame.
            showedObj.transform.Rotate(Vector3.up * Time.deltaTime * rotateFlag * 100f, Space.World);
        }
    }

    /// <summary>
    /// Called from Awake and presumably on language changes; it applies the current font to every
    /// label listed below.
    /// </summary>
    public override void FreshLanguage()
    {
        base.FreshLanguage();
        GameTool.SetUILabelFont(new UILabel[]{ lblItems,lblPets,lblMyItems,lblPetDes,lblItemDes,lblBtnAddItem,lblJump,lblBtnJump,lblCurrentPage
        ,lblCoin,lblBone,lblBindBone,lblChooseItem,lblChoosePet,
        lblInputPrice,lblInputDes,lblItemName,textTime,textPrice,textFee,lblFee,lblTime,lblBtnConfirmAddItem,lblBtnRefresh,lblPriceType});
    }

    /// <summary>
    /// Handlers for the MoneyData events, each copying the new amount into its currency label.
    /// </summary>
    public void MoneyData_BindBoneChanged(int val)
    {
        lblBindBone.text = val.ToString();
    }
    public void MoneyData_BoneChanged(int val)
    {
        lblBone.text = val.ToString();
    }
    public void MoneyData_GoldChanged(int val)
    {
        lblCoin.text = val.ToString();
    }

    private void InitText()
    {
        lblItems.text = LocalLang.TRADE.TRADE_ITEMS;
        lblPets.text = LocalLang.TRADE.TRADE_PETS;
        lblMyItems.text = LocalLang.TRADE.TRADE_MY_ITEMS;
        lblBtnAddItem.text = LocalLang.TRADE.TRADE_ADD_ITEM;
        lblJump.text = LocalLang.TRADE.TRADE_JUMP_TO;
        lblBtnJump.text = LocalLang.OKBTN;
        lblBtnRefresh.text = LocalLang.TRADE.TRADE_REFRESH;        
        // The page label uses NGUI colour tags: each [hex] colour runs until the next [-]. Before
        // any data arrives it reads "0 / 0".
        lblCurrentPage.text = "[87C09A]0[-]  [E36F47]/  0[-]";
        jumpInput.value = "1";

        // Starting amounts come from the user data; later changes arrive through the MoneyData
        // events.
        lblCoin.text = UserMgr.i.MyUserData.moneyData.Gold.ToString();
        lblBone.text = UserMgr.i.MyUserData.moneyData.Bone.ToString();
        lblBindBone.text = UserMgr.i.MyUserData.moneyData.BindBone.ToString();
        

        lblChooseItem.text = LocalLang.TRADE.TRADE_GOON_ADD_ITEM;
        lblChoosePet.text = LocalLang.TRADE.TRADE_REMOVE_ITEM;
        lblPriceType.text = LocalLang.GOLD;
        textTime.text = LocalLang.TRADE.TRADE_TIME;
        textPrice.text = LocalLang.TRADE.TRADE_PRICE;
        textFee.text = LocalLang.TRADE.TRADE_FEE;
        lblItemName.text = string.Empty;
        // The fee shown here always starts at index 0. ResetAddItemPanel later picks 0 or 1
        // depending on IfCanUseCoin.
        mFeeIdx = 0;
        TradeFeeData feeData = tradeLogic.GetFeeData(mFeeIdx);
        lblTime.text = string.Format(LocalLang.TRADE.TRADE_TIME_LIMIT, feeData.time);
        lblFee.text = feeData.feeCount + LocalLang.TRADE.TRADE_FEE_COIN;
        lblBtnConfirmAddItem.text = LocalLang.OKBTN;
        objFlagCoin.SetActive(true);
        objFlagBone.SetActive(false);
        texAddedItem.mainTexture = null;
        priceInput.value = "1";
        myPetsList.SetActive(false);
        itemDesInput.value = LocalLang.TRADE.TRADE_DES;
        // Counts one market-open action toward task progress each time this screen starts.
        TaskMgr.i.UpdateTaskProgress(ETaskActionType.E_MARKET_OPEN_MARKET,1);
    }

    /// <summary>
    /// Opening goes through MarketUI, which presumably hosts this screen; closing likewise ends in
    /// MarketUI.i.CloseUI.
    /// </summary>
    public static void OpenUI()
    {
        MarketUI.OpenUI();
        
    }

    /// <summary>
    /// Clears the logic's cached trade data and detaches the money handlers before handing off to
    /// MarketUI.
    /// </summary>
    public void CloseUI()
    {
        tradeLogic.ClearData();
        MoneyData.BindBoneChanged -= MoneyData_BindBoneChanged;
        MoneyData.BoneChanged -= MoneyData_BoneChanged;
        MoneyData.GoldChanged -= MoneyData_GoldChanged;
        MarketUI.i.CloseUI();
    }

    /// <summary>
    /// Hides all four shadows, then shows the one matching depth. Depth 1 is the base, 2 the
    /// description panel, 3 the choose panel and 4 the add-item panel; any other value leaves all
    /// four hidden.
    /// </summary>
    void SetShadow(int depth)
    {
        shadowDepth1.SetActive(false);
        shadowDepth2.SetActive(false);
        shadowDepth3.SetActive(false);
        shadowDepth4.SetActive(false);
        if (depth == 1)
            shadowDepth1.SetActive(true);
        if (depth == 2)
            shadowDepth2.SetActive(true);
        if (depth == 3)
            shadowDepth3.SetActive(true);
        if (depth == 4)
            shadowDepth4.SetActive(true);
    }

    /// <summary>
    /// Shared click handler for the screen's buttons, dispatched by comparing obj with each button
    /// reference.
    /// </summary>
    public void OnBtnClick(GameObject obj)
    {
        AudioFactory.i. PlayBtnClickOk();
        if (obj == btnClose)
        {
            CloseUI();
        }
        else if (obj == tabItems)
        {
            OnTab(tabItems);
        }
        else if (obj == tabPets)
        {
            OnTab(tabPets);
        }
        else if (obj == tabMyItems)
        {
            OnTab(tabMyItems);
        }
        else if (obj == btnCloseDes)
        {
            // Closing the description panel stops rotation, drops the shadow back to depth 1 and
            // destroys the preview model.
            panelDes.SetActive(false);
            isCanRotate = false;
            SetShadow(1);
            if (showedObj != null)
            {
                Destroy(showedObj);
            }
            
        }
        else if (obj == btnAddItem)
        {
            DebugTool.Log("btnAddItem!");
            OpenAddItemPanel();
        }
        else if (obj == btnJumpPage)
        {
            DebugTool.Log("btnJumpPage!");
            JumpPage();
        }
        else if (obj == btnLeftPage)
        {
            DebugTool.Log("btnLeftPage!");
            // Paging is done inside TradeLogic, which presumably calls SetTradePages back with the
            // new page.
            tradeLogic.GoToForwardPage();
        }
        else if (obj == btnRightPage)
        {
            DebugTool.Log("btnRightPage!");
            tradeLogic.GoToNextPage();
        }
        else if (obj == chooseTypePanel)
        {
            chooseTypePanel.SetActive(false);
            SetShadow(1);
        }
        else if (obj == btnChooseItem)
        {
            DebugTool.Log("btnAddItem!");
            chooseTypePanel.SetActive(false);
            SetShadow(1);
            TradeData tradeData = tradeLogic.GetSelectesTradeData();
            tradeData.userData = UserMgr.i.MyUserData;
            OpenAddItemPanel(true);

            // Puts the bag window back on its normal layer with its recycle and shop buttons shown
            // and closes it, undoing what OnBagUI did. SetBagBtnSprite(null) then turns every
            // category highlight off.
            LayerTool.SetLayer(UIParent.GetUI<BagUI>().gameObject, "FullScreenLayer");
            UIParent.GetUI<BagUI>().HideBtnRecycle(false);
            UIParent.GetUI<BagUI>().HideBtnShop(false);
            UIParent.GetUI<BagUI>().OnClickClose(null);
            SetBagBtnSprite(null);
            // Must run after OpenAddItemPanel, because the reset inside that call replaces
            // mSoldItem and would otherwise wipe this selection.
            SetSoldItem(tradeData);

        }
        else if (obj == btnChoosePet)
        {
            DebugTool.Log("btnRemovePet!");
            chooseTypePanel.SetActive(false);
            SetShadow(1);
            // Sends a take-down request for the selected listing; the goods come back in the cmd
            // "5" reply.
            TradeData tradeData = tradeLogic.GetSelectesTradeData();
            tradeData.userData = UserMgr.i.MyUserData;
            SendRemoveItemMsg(tradeData);
        }
        else if (obj == btnRefresh)
        {
            tradeLogic.DoRefresh();
        }
    }

    /// <summary>
    /// Hides both lists first; SetPageData shows the right one once data is set. sendMsg is false
    /// when called from a reply, so a reply does not trigger another request, and CanDoTabRefresh
    /// can also skip a request.
    /// </summary>
    void OnTab(GameObject obj, bool sendMsg = true)
    {
        AudioFactory.i.PlayBtnClickOk();
        
        tradeItemList.SetActive(false);
        myTradeItemList.SetActive(false);

        if (obj == tabItems)
        {
            tradeLogic.OnTab(TradeType.ITEMS);
            SetTabsState(TradeType.ITEMS);
            if (sendMsg&&tradeLogic.CanDoTabRefresh(TradeType.ITEMS))
                SendGetNewDataMsg(TradeType.ITEMS);
        }
        else if (obj == tabPets)
        {
            tradeLogic.OnTab(TradeType.PETS);
            SetTabsState(TradeType.PETS);
            if (sendMsg && tradeLogic.CanDoTabRefresh(TradeType.PETS))
                SendGetNewDataMsg(TradeType.PETS);
        }
        else if (obj == tabMyItems)
        {
            tradeLogic.OnTab(TradeType.MYITEM);
            SetTabsState(TradeType.MYITEM);
            if (sendMsg && tradeLogic.CanDoTabRefresh(TradeType.MYITEM))
            {
                TradeData tradeData = new TradeData();
                tradeData.userData = UserMgr.i.MyUserData;
                tradeData.type = (int)TradeType.MYITEM;
                SendGetMyDataMsg(tradeData,true);
            }
        }
    }

    /// <summary>
    /// An empty input is ignored, but int.Parse throws on any other text that is not a whole
    /// number. The input is then reset to the page TradeLogic actually moved to, which may differ
    /// from the one typed.
    /// </summary>
    void JumpPage()
    {
        if (jumpInput.value == string.Empty)
            return;
        int toPage = int.Parse(jumpInput.value);
        tradeLogic.JumpToPage(toPage);
        jumpInput.value = tradeLogic.GetCurrentPage().ToString();
    }

    

    /// <summary>
    /// Scroll-to-end callback for the market lists; the player's own list is never loaded this way.
    /// On the last page it asks the server for older listings.
    /// </summary>
    public void ToEndUpdateCallBack()
    {
        if (tradeLogic.GetCurrentTradeType() != TradeType.MYITEM)
        {
            DebugTool.Log("ToEndUpdateCallBack");
            if (tradeLogic.GetCurrentPage() < tradeLogic.GetCurrentTradeMaxPage())
            {
                DebugTool.Log("GoToNextPage");
            }
            else if (tradeLogic.GetCurrentPage() == tradeLogic.GetCurrentTradeMaxPage())
            {
                DebugTool.Log("请求以前的数据");
                SendGetPastDataMsg(tradeLogic.GetCurrentTradeType());
            }
        }
        
    }

    /// <summary>
    /// Scroll-to-head callback; like the end callback, it does nothing for the player's own list.
    /// </summary>
    public void ToHeadUpdateCallBack()
    {
        if (tradeLogic.GetCurrentTradeType() != TradeType.MYITEM)
        {
            DebugTool.Log("ToHeadUpdateCallBack");
            if (tradeLogic.GetCurrentPage() > 1)
            {
                DebugTool.Log("GoToForwardPage");
            }
            else if (tradeLogic.GetCurrentPage() == 1)
            {
                DebugTool.Log("请求最新的数据");
            }
        }
    }

    /// <summary>
    /// Builds a preview for a listing. A pet is spawned from its own data; a dress item is shown on
    /// the player's currently selected pet; food with Sub 1 or 2 is loaded as a model. Any other
    /// item opens no panel.
    /// </summary>
    public void ShowTradeDes(TradeData data)
    {
        if(data.petData != null)
        {
            leftRot.SetActive(true);
            rightRot.SetActive(true);
            petDes.SetActive(true);
            lblPetDes.text = data.petData.chunZhong.ToString();
            lblItemDes.text = data.itemDes;
            // Spawned under this transform, then reparented to itemObjParent and reset to face the
            // camera by a 180 degree yaw.
            showedObj = PetFactory.GeneratePetByData(data.petData, transform, 1f, true, false);
            showedObj.transform.parent = itemObjParent;
            showedObj.transform.localPosition = Vector3.zero;
            showedObj.transform.localScale = Vector3.one;
            showedObj.transform.localEulerAngles = new Vector3(0f, 180f, 0f);
            LayerTool.SetLayer(showedObj, "Water");
            NNPetAI ai = showedObj.GetComponent<NNPetAI>();
            // Puts the AI into its display state and turns off the base pet script so the model
            // stays put while previewed.
            ai.SetAI("beauty", true);
            NAIUtils.SetState(ai, "bty", "show_in_trade");
            ai.basePetScript.enabled = false;

            panelDes.SetActive(true);
            SetShadow(2);
        }

        if(data.item !=null)
        {
            leftRot.SetActive(false);
            rightRot.SetActive(false);
            petDes.SetActive(false);
            lblItemDes.text = data.itemDes;
            if (data.item.Type == (int)ItemTypes.Dress)
            {
                // Dress items have no model of their own, so the player's selected pet is spawned
                // and dressed with just this one item.
                showedObj = PetFactory.GeneratePetByData(GlobalParameters.CurSelectedMyPetData, transform, 1f, true, false);
                showedObj.name = "TradeShowPet";
                showedObj.transform.parent = itemObjParent;
                showedObj.transform.localPosition = Vector3.zero;
                showedObj.transform.localScale = Vector3.one;
                showedObj.transform.localEulerAngles = new Vector3(0f, 180f, 0f);
                LayerTool.SetLayer(showedObj, "Water");
                NNPetAI ai = showedObj.GetComponent<NNPetAI>();
                ai.SetAI("beauty", true);
                ai.basePetScript.enabled = false;
                List<string> petdress = new List<string>();
                petdress.Add(data.item.sId);
                PetDressMgr.i.HandleDressEvent(showedObj, GlobalParameters.CurSelectedMyPetData.m_PetType, petdress.ToArray());
                leftRot.SetActive(true);
                rightRot.SetActive(true);

                panelDes.SetActive(true);
                SetShadow(2);
            }
            else if(data.item.Type == (int)ItemTypes.Food)
            {
                if (data.item.Sub == 1 || data.item.Sub == 2)
                {
                    string path = GameTool.GetFbxPathByItemId(data.item.sId);
                    showedObj = UnityTools.GetResources<GameObject>(path, true);
                    String spName = GameTool.GetTexturePathByItemId(data.item.sId);
                    // Applies the same texture to the renderer of every direct child of the loaded
                    // model.
                    for (int i = 0; i < showedObj.transform.childCount; i++)
                    {
                        showedObj.transform.GetChild(i).gameObject.renderer.material.mainTexture = UnityTools.GetResources<Texture>(spName, true);
                    }
                    LayerTool.SetLayer(showedObj, "Water");
                    showedObj.transform.parent = itemObjParent;
                    // Food models need their own offset, tilt and double scale inside the preview
                    // slot, unlike the pet models at the origin.
                    showedObj.transform.localPosition = new Vector3(0,0,64);
                    showedObj.transform.localEulerAngles = new Vector3(-13,0,0);
                    showedObj.transform.localScale = Vector3.one * 2.0f;

                    panelDes.SetActive(true);
                    SetShadow(2);
                }
            }
        }
    }

    /// <summary>
    /// The press starts rotation and picks the direction, and OnReleaseRot stops it. A press on any
    /// other object still turns rotation on with the last direction.
    /// </summary>
    public void OnPressRot(GameObject obj)
    {
        AudioFactory.i.PlayBtnClickOk();
        isCanRotate = true;
        if (obj == leftRot)
        {
            rotateFlag = -1;
        }
        else if (obj == rightRot)
        {
            rotateFlag = 1;
        }
    }

    public void OnReleaseRot()
    {
        isCanRotate = false;

    }

    /// <summary>
    /// Enables every tab, then disables the collider of the active tab so it cannot be clicked
    /// again and shows it as selected.
    /// </summary>
    void SetTabsState(TradeType type)
    {
        tabItems.GetComponent<BoxCollider>().enabled = true;
        tabPets.GetComponent<BoxCollider>().enabled = true;
        tabMyItems.GetComponent<BoxCollider>().enabled = true;
        tabItems.GetComponent<UISprite>().spriteName = "tab_off";
        tabPets.GetComponent<UISprite>().spriteName = "tab_off";
        tabMyItems.GetComponent<UISprite>().spriteName = "tab_off";

        

        if (type == TradeType.ITEMS)
        {
            tabItems.GetComponent<BoxCollider>().enabled = false;
            tabItems.GetComponent<UISprite>().spriteName = "tab_on";
        }
        else if (type == TradeType.PETS)
        {
            tabPets.GetComponent<BoxCollider>().enabled = false;
            tabPets.GetComponent<UISprite>().spriteName = "tab_on";
        }
        else if (type == TradeType.MYITEM)
        {
            tabMyItems.GetComponent<BoxCollider>().enabled = false;
            tabMyItems.GetComponent<UISprite>().spriteName = "tab_on";
        }
    }

    /// <summary>
    /// A page past the known count raises the count to match: page 3 with maxPage 2 shows "3 / 3".
    /// The left button is disabled on page 1 and the right on the last page, so "1 / 1" disables
    /// both.
    /// </summary>
    void SetPageNumber(int page, int maxPage)
    {
        if (maxPage < page)
            maxPage = page;
        lblCurrentPage.text = "[87C09A]" + page + "[-][E36F47]  /  " + maxPage + "[-]";

        btnLeftPage.GetComponent<BoxCollider>().enabled = true;
        btnRightPage.GetComponent<BoxCollider>().enabled = true;
        if (page == 1)
            btnLeftPage.GetComponent<BoxCollider>().enabled = false;
        if (page == maxPage)
            btnRightPage.GetComponent<BoxCollider>().enabled = false;
    }

    /// <summary>
    /// Own listings and market listings have separate wrap lists. Only the one for this type is
    /// filled and shown, and its scroll is reset to the start.
    /// </summary>
    void SetPageData(TradeType type, List<YxWrapItemData> itemList)
    {
        if (type == TradeType.MYITEM)
        {
            myWrapContent.ItemList = itemList;
            tradeItemList.SetActive(false);
            myTradeItemList.SetActive(true);
            myWrapContent.ResetPostion();
        }
        else
        {
            wrapContent.ItemList = itemList;
            tradeItemList.SetActive(true);
            myTradeItemList.SetActive(false);
            wrapContent.ResetPostion();
        }
    }

    /// <summary>
    /// Called with the pages TradeLogic holds for a type; the number of dictionary entries is used
    /// as the page count. A page with no entry shows an empty list rather than old rows.
    /// </summary>
    public void SetTradePages(TradeType type, int page, Dictionary<int, List<YxWrapItemData>> mDic)
    {
        SetTabsState(type);
        SetPageNumber(page, mDic.Count);
        if (mDic.ContainsKey(page))
            SetPageData(type, mDic[page]);
        else
            SetPageData(type, new List<YxWrapItemData>());
           
    }

    //增加物品页面

    public void OnAddPanelBtnClick(GameObject obj)
    {
        // Click handler for the add-item panel's buttons.
        AudioFactory.i.PlayBtnClickOk();
        if (obj == btnCloseAddPanel)
        {
            panelAddItem.SetActive(false);
            SetShadow(1);

            // Puts the bag window back on its normal layer, shows its recycle and shop buttons
            // again and closes it, undoing OnBagUI.
            LayerTool.SetLayer(UIParent.GetUI<BagUI>().gameObject, "FullScreenLayer");
            UIParent.GetUI<BagUI>().HideBtnRecycle(false);
            UIParent.GetUI<BagUI>().HideBtnShop(false);
            UIParent.GetUI<BagUI>().OnClickClose(null);
        }
        else if (obj == btnConfirmAddItem)
        {
            // Copies price, currency, description and time choice into mSoldItem. Nothing is sent
            // unless an item or pet has been picked.
            SetSoldTradeData();
            if (mSoldItem.item != null || mSoldItem.petData != null)
            {
                TradeFeeData feeData = tradeLogic.GetFeeData(mFeeIdx);
                // Fee type 1 is checked against gold and 2 against bone; with any other fee type
                // there is no balance check.
                if (feeData.feeType == 1)
                {
                    int feeCount = feeData.feeCount;
                    if (UserMgr.i.MyUserData.moneyData.Gold < feeCount)
                    {
                        NoticeUI.INote(LocalLang.TRADE.TRADE_NO_ENOUGH_GOLD);
                        return;
                    }
                }
                else if (feeData.feeType == 2)
                {
                    int feeCount = feeData.feeCount;
                    if (UserMgr.i.MyUserData.moneyData.Bone < feeCount)
                    {
                        NoticeUI.INote(LocalLang.TRADE.TRADE_NO_ENOUGH_BONE);
                        return;
                    }
                }
                if (mSoldItem.petData != null)
                {
                    // Runs the pet's clothes through the dress handler on its bound AI before the
                    // pet is removed by SendAddItemMsg.
                    PetDressMgr.i.HandleDressEvent(PetAICtrl.i.GetBind(mSoldItem.petData.PetKey).gameObject, mSoldItem.petData.cloths, BagMgr.i.DressCallBack);
                }
                SendAddItemMsg(mSoldItem);
                tradeLogic.SetAddedDataId(mSoldItem.id);
                // Disabling the confirm button stops a second tap from listing again;
                // ResetAddItemPanel re-enables it.
                btnConfirmAddItem.GetComponent<BoxCollider>().enabled = false;
                // Reuses the close branch to hide the panel and put the bag window back.
                OnAddPanelBtnClick(btnCloseAddPanel);
                
            }
        }
        else if (obj == btnLeftTime)
        {
            // Walks the time choice down: from 3 or more by one, and from 2 back to the starting
            // index (0 if coin can be used, otherwise 1). At 0 or 1 the button does nothing. For
            // example 3 goes to 2, then to 0.
            if (mFeeIdx > 1)
            {
                if(mFeeIdx > 2)
                {
                    mFeeIdx--;
                }
                else if(mFeeIdx == 2)
                {
                    if (tradeLogic.IfCanUseCoin() == false)
                        mFeeIdx = 1;
                    else
                        mFeeIdx = 0;
                }
                TradeFeeData feeData = tradeLogic.GetFeeData(mFeeIdx);
                lblTime.text = String.Format(LocalLang.TRADE.TRADE_TIME_LIMIT, feeData.time);
                lblFee.text = feeData.feeCount + ((feeData.feeType == 1) ? LocalLang.TRADE.TRADE_FEE_COIN : LocalLang.TRADE.TRADE_FEE_BONE);
            }
        }
        else if (obj == btnRightTime)
        {
            // Walks up to GetFeeDataMaxIdx. From 0 or 1 it jumps straight to 2, so those two
            // starting options are never stepped between: 0 goes to 2, then 3.
            if (mFeeIdx < tradeLogic.GetFeeDataMaxIdx())
            {
                if(mFeeIdx < 2)
                {
                    mFeeIdx = 2;
                }
                else
                {
                    mFeeIdx++;
                }
                TradeFeeData feeData = tradeLogic.GetFeeData(mFeeIdx);
                lblTime.text = String.Format(LocalLang.TRADE.TRADE_TIME_LIMIT, feeData.time);
                lblFee.text = feeData.feeCount + ((feeData.feeType == 1) ? LocalLang.TRADE.TRADE_FEE_COIN : LocalLang.TRADE.TRADE_FEE_BONE);
            }
        }
        else if (obj == btnChooseBone || obj == btnChooseCoin)
        {
            SetPriceType(obj);
        }
        else if (obj == btnAddFood || obj == btnAddDress || obj == btnAddPaint || obj == btnAddStreetPaint || obj == btnAddPets||obj == btnAddYardPaint)
        {
            // Every category button, pets included, is routed to OnBagUI.
            OnBagUI(obj);
        }
        


    }

    /// <summary>
    /// Returns the add-item panel to its defaults, with coin price, price 1 and the default
    /// description, and starts a new empty mSoldItem. The starting fee index is 1 when IfCanUseCoin
    /// is false and 0 otherwise.
    /// </summary>
    void ResetAddItemPanel()
    {
        priceType = 1;
        textTime.text = LocalLang.TRADE.TRADE_TIME;
        textPrice.text = LocalLang.TRADE.TRADE_PRICE;
        textFee.text = LocalLang.TRADE.TRADE_FEE;
        lblItemName.text = string.Empty;
        DebugTool.LogError("ResetAddItemPanel : " + UserMgr.i.MyUserData.LastTradeDateTime);
        if (tradeLogic.IfCanUseCoin() == false)
            mFeeIdx = 1;
        else
            mFeeIdx = 0;
        TradeFeeData feeData = tradeLogic.GetFeeData(mFeeIdx);
        lblTime.text = String.Format(LocalLang.TRADE.TRADE_TIME_LIMIT, feeData.time);
        lblFee.text = feeData.feeCount + ((feeData.feeType == 1) ? LocalLang.TRADE.TRADE_FEE_COIN : LocalLang.TRADE.TRADE_FEE_BONE);
        priceInput.value = "1";
        texAddedItem.mainTexture = null;
        itemDesInput.value = LocalLang.TRADE.TRADE_DES;
        myPetsList.SetActive(false);
        objFlagCoin.SetActive(true);
        objFlagBone.SetActive(false);
        mSoldItem = new TradeData();
        btnConfirmAddItem.GetComponent<BoxCollider>().enabled = true;
    }
    //设置价格标志显示
    void SetPriceType(GameObject obj)
    {
        // Both flags are hidden first, so exactly one shows after a coin or bone click.
        objFlagBone.SetActive(false);
        objFlagCoin.SetActive(false);
        if(obj == btnChooseBone)
        {
            priceType = 2;
            objFlagBone.SetActive(true);
            lblPriceType.text = LocalLang.BONE;
        }
        else if(obj == btnChooseCoin)
        {
            priceType = (int)CurrencyType.GOLD;
            objFlagCoin.SetActive(true);
            lblPriceType.text = LocalLang.GOLD;
        }
    }

    /// <summary>
    /// Fills the panel from the chosen bag item or pet. When both are set, the item branch runs
    /// last, so its icon and name win.
    /// </summary>
    public void SetSoldItem(TradeData data)
    {
        if (data.petData != null)//需要售卖的物品为宠物时
        {
            mSoldItem = data;
            texAddedItem.mainTexture = UnityTools.GetResources<Texture>("icon/" + GameTool.GetPetIconSpriteName(data.petData.m_PetType), true);
            lblItemName.text = data.petData.m_NickName;

        }
        if (data.item != null)//需要售卖的物品为道具时
        {
            mSoldItem = data;
            texAddedItem.mainTexture = UnityTools.GetResources<Texture>("icon/" + data.item.sId, true);

            ItemDescription itemDes = ItemMgr.i.GetItemDes(data.item.sId);
            if (lblItemName != null)
            {
                lblItemName.text = itemDes.name;
            }
            // Replaces the description text with the item's own description from ItemMgr.
            itemDesInput.value = itemDes.des;
        }
    }

    /// <summary>
    /// When both item and pet are set, type ends up as PETS. The price comes from int.Parse on the
    /// price input, so it must hold a whole number. timeLimit stores the fee entry's id, not its
    /// time value.
    /// </summary>
    void SetSoldTradeData()
    {
        if (mSoldItem.item != null)
        {
            mSoldItem.type = (int)TradeType.ITEMS;
        }
        if (mSoldItem.petData != null)
        {
            mSoldItem.type = (int)TradeType.PETS;
        }
        mSoldItem.userData = UserMgr.i.MyUserData;
        mSoldItem.price = int.Parse(priceInput.value);
        mSoldItem.priceType = priceType;
        mSoldItem.itemDes = itemDesInput.value;
        mSoldItem.timeLimit = tradeLogic.GetFeeData(mFeeIdx).id;
    }

    /// <summary>
    /// Any bag window already open is hidden and closed first. For a bag category the bag then
    /// opens on that category, is moved to MiddleLayer with its recycle and shop buttons hidden,
    /// and the pet list is hidden.
    /// </summary>
    void OnBagUI(GameObject obj)
    {
        if (UIParent.GetUI<BagUI>() != null)
        {
            UIParent.GetUI<BagUI>().gameObject.SetActive(false);
            UIParent.GetUI<BagUI>().OnClickClose(null);
        }

        if (obj != btnAddPets)
        {
            if (obj == btnAddFood)
            {
                BagUI.OpenUI(BagUITypeDef.FEED);
            }
            else if (obj == btnAddDress)
            {
                BagUI.OpenUI(BagUITypeDef.DRESS);
            }
            else if (obj == btnAddPaint)
            {
                BagUI.OpenUI(BagUITypeDef.PAINT);
            }

            else if (obj == btnAddStreetPaint)
            {
                BagUI.OpenUI(BagUITypeDef.PAINT_HOUSE);
                // Street paint also refreshes the bag for the Street location after opening.
                BagUI.FreshUI(Location.Street);
            }

            else if(obj == btnAddYardPaint)
            {
                BagUI.OpenUI(BagUITypeDef.PAINT_YARD);
            }

            LayerTool.SetLayer(UIParent.GetUI<BagUI>().gameObject, "MiddleLayer");
            UIParent.GetUI<BagUI>().HideBtnRecycle(true);
            UIParent.GetUI<BagUI>().HideBtnShop(true);
            myPetsList.SetActive(false);
        }
        else
        {
            List<YxWrapItemData> itemList = new List<YxWrapItemData>();
            // Pets are offered only when the player has more than one visible pet; with one pet
            // the list shown is empty.
            List<PetData> datas = UserMgr.i.MyUserData.GetAllVisablePetDatas(false);
            if (datas.Count >1)
            {
                for (var i = 0; i < datas.Count; i++)
                {
                    TradeData tradeData = new TradeData();
                    tradeData.petData = datas[i];
                    itemList.Add(tradeData);
                }
            }
            myPetsWrapContent.ItemList = itemList;

            myPetsList.SetActive(true);
        }
        SetBagBtnSprite(obj);
    }

    /// <summary>
    /// Resets every listed category button to its off sprite, then lights the one passed in. Null,
    /// as from btnChooseItem, leaves all off. Each is then resized with MakePixelPerfect to fit the
    /// new sprite.
    /// </summary>
    void SetBagBtnSprite(GameObject obj)
    {
        btnAddFood.GetComponent<UISprite>().spriteName = "bagui_food_bg_off";
        btnAddDress.GetComponent<UISprite>().spriteName = "bagui_dress_bg_off";
        btnAddPaint.GetComponent<UISprite>().spriteName = "bagui_paint_bg_off";
        btnAddStreetPaint.GetComponent<UISprite>().spriteName = "bagui_street_paint_bg_off";
        btnAddPets.GetComponent<UISprite>().spriteName = "bagui_pet_bg_off";
        if (obj == btnAddFood)
        {
            btnAddFood.GetComponent<UISprite>().spriteName = "bagui_food_bg_on";
        }
        else if (obj == btnAddDress)
        {
            btnAddDress.GetComponent<UISprite>().spriteName = "bagui_dress_bg_on";
        }
        else if (obj == btnAddPaint)
        {
            btnAddPaint.GetComponent<UISprite>().spriteName = "bagui_paint_bg_on";
        }
        else if (obj == btnAddStreetPaint)
        {
            btnAddStreetPaint.GetComponent<UISprite>().spriteName = "bagui_street_paint_bg_on";
        }
        else if (obj == btnAddPets)
        {
            btnAddPets.GetComponent<UISprite>().spriteName = "bagui_pet_bg_on";
        }
        btnAddFood.GetComponent<UISprite>().MakePixelPerfect();
        btnAddDress.GetComponent<UISprite>().MakePixelPerfect();
        btnAddPaint.GetComponent<UISprite>().MakePixelPerfect();
        btnAddStreetPaint.GetComponent<UISprite>().MakePixelPerfect();
        btnAddPets.GetComponent<UISprite>().MakePixelPerfect();
    }

    //显示选择物品与宠物子界面
    public void ShowChoicePanel()
    {
        chooseTypePanel.SetActive(true);
        SetShadow(3);
    }

    //显示添加物品界面
    public void OpenAddItemPanel(bool igNore = false)
    {
        // Blocks opening when the player already has as many listings as allowed, for example 5 of
        // 5. igNore skips this, as when editing an existing listing.
        if (!igNore && tradeLogic.GetMyCurrentItemNum() >= tradeLogic.GetMyMaxItemNum())
        {
            NoticeUI.INote(LocalLang.TRADE.TRADE_ARRIVE_MAX_ITEM_NUM);
            return;
        }
        // The reset comes before the panel is shown so leftover values from a previous listing
        // never appear, and food is the default bag category.
        ResetAddItemPanel();
        OnBagUI(btnAddFood);
        panelAddItem.SetActive(true);
        SetShadow(4);
    }

    

    /// <summary>
    /// Stamps the buyer's own user data onto the trade before sending; the goods come back in the
    /// cmd "4" reply.
    /// </summary>
    public void BuyItem(TradeData data)
    {
        data.userData = UserMgr.i.MyUserData;
        SendBuyItemMsg(data);

    }

    public void DoRefresh(TradeType type)
    {
        SendGetNewDataMsg(type);
    }

    /// <summary>
    /// Asks for listings newer than the highest id held for this type. The type is put in
    /// uiCallbackParam so the reply can pick the tab.
    /// </summary>
    public void SendGetNewDataMsg(TradeType type)
    {
        DebugTool.Log("发送请求新数据消息");
        TradeDto dto = GameTool.GetDto<TradeDto>();
        dto.id = tradeLogic.GetTradeMaxId(type);
        dto.tradeType = (int)type;
        dto.uiCallback = TradeUICallBack;
        dto.uiCallbackParam = (int)type;
        tradeLogic.SendGetNewDataMsg(dto);
    }


    /// <summary>
    /// Asks for listings older than the lowest id held for this type. No uiCallbackParam is set
    /// here.
    /// </summary>
    public void SendGetPastDataMsg(TradeType type)
    {
        DebugTool.Log("发送请求旧数据消息");
        TradeDto dto = GameTool.GetDto<TradeDto>();
        dto.id = tradeLogic.GetTradeMinId(type);
        dto.tradeType = (int)type;
        dto.uiCallback = TradeUICallBack;
        tradeLogic.SendGetPastDataMsg(dto);
    }

    /// <summary>
    /// Takes the goods out of the player's bag or pet list before the server replies. What was
    /// removed is recorded in mPendingSoldItem and mPendingItemDeleted so a failed reply can undo
    /// it.
    /// </summary>
    public void SendAddItemMsg(TradeData tradeData)
    {
        DebugTool.Log("发送上架消息");
        TradeDto dto = GameTool.GetDto<TradeDto>();
        dto.timeLimit = tradeData.timeLimit;
        dto.id = tradeData.id;
        mPendingSoldItem = tradeData;
        if(tradeData.item != null && tradeData.petData == null)//需要售卖的物品为道具时
        {
            dto.tradeType = 1;
            dto.itemId = tradeData.item.sId;
            dto.itemIdx = tradeData.item.idx.ToString();
            // A stack of 5 additive items becomes 4 and the flag is false; a single or
            // non-additive item is deleted from the bag and the flag is true.
            mPendingItemDeleted = !(tradeData.item.IsAdditive && tradeData.item.num > 1);
            if (tradeData.item.IsAdditive && tradeData.item.num > 1)
            {
                tradeData.item.num--;
            }
            else
            {
                BagMgr.i.DeleteItem(tradeData.item);
            }
        }
        else if(tradeData.item == null && tradeData.petData != null)//需要售卖的物品为宠物时
        {
            // The numbers 1 and 2 also go into uiCallbackParam, where the cmd "3" reply reads them
            // back as a TradeType, so they have to match those enum values.
            dto.tradeType = 2;
            dto.petId = tradeData.petData.m_PetId;

            // The pet is removed from the user data and the pet manager, and its scene object is
            // destroyed with its AI binding released.
            UserMgr.i.MyUserData.RemovePetData(tradeData.petData);
            PetDataMgr.i.RemovePetData(tradeData.petData);
            NNPetAI ai = PetAICtrl.i.GetBind(tradeData.petData.PetKey);
            if (ai != null)
            {
                PetAICtrl.i.ReleaseBind(tradeData.petData.PetKey);
                Destroy(ai.gameObject);

            }
            // When the sold pet was the selected one, the first remaining visible pet that has a
            // bound AI becomes the current pet. If none has one, the selection is left as it was.
            if (GlobalParameters.CurSelectedMyPetData.m_PetId == tradeData.petData.m_PetId)
            {
                List<PetData> datas = UserMgr.i.MyUserData.GetAllVisablePetDatas(false);
                if (datas.Count >= 1)
                {
                    for (var i = 0; i < datas.Count; i++)
                    {
                        if (datas[i].m_PetId != tradeData.petData.m_PetId)
                        {
                            NNPetAI mAI = PetAICtrl.i.GetBind(datas[i].PetKey);
                            if (mAI != null)
                            {
                                UserMgr.i.MyUserData.CurSelPetData = mAI.mPetData;
                                PetAICtrl.i. CurrPetAI = mAI;
                                break;
                            }
                        }
                    }
                }
            }
        }
        // The free-text description is Base64 encoded before sending.
        dto.des = CommonUtils.Base64Encode(tradeData.itemDes);
        dto.moneyType = tradeData.priceType;
        dto.price = tradeData.price;
        dto.userId = tradeData.userData.userId;
        dto.uiCallback = TradeUICallBack;
        dto.uiCallbackParam = dto.tradeType;
        tradeLogic.SendAddItemMsg(dto);
    }

    public void SendBuyItemMsg(TradeData tradeData)
    {
        DebugTool.Log("发送购买消息");
        TradeDto dto = GameTool.GetDto<TradeDto>();
        dto.userId = tradeData.userData.userId;
        dto.id = tradeData.id;
        dto.uiCallback = TradeUICallBack;
        tradeLogic.SendBuyItemMsg(dto);
    }

    public void SendRemoveItemMsg(TradeData tradeData)
    {
        DebugTool.Log("发送下架消息");
        TradeDto dto = GameTool.GetDto<TradeDto>();
        dto.userId = tradeData.userData.userId;
        dto.id = tradeData.id;
        dto.uiCallback = TradeUICallBack;
        tradeLogic.SendRemoveItemMsg(dto);
    }

    /// <summary>
    /// needFresh is stored for the cmd "6" reply, which reads it to decide whether to redraw the My
    /// Items tab.
    /// </summary>
    public void SendGetMyDataMsg(TradeData tradeData,bool needFresh)
    {
        DebugTool.Log("发送获取我的交易数据消息");
        TradeDto dto = GameTool.GetDto<TradeDto>();
        dto.userId = tradeData.userData.userId;
        dto.tradeType = tradeData.type;
        dto.uiCallback = TradeUICallBack;
        this.needFresh = needFresh;
        tradeLogic.SendGetMyDataMsg(dto);
    }

    /// <summary>
    /// Clears the pending field before restoring, so a second call does nothing. A deleted bag item
    /// is added back; a reduced stack gets its one item back; a pet is added back and respawned in
    /// the sitting room.
    /// </summary>
    private void RestorePendingSoldItem()
    {
        TradeData data = mPendingSoldItem;
        mPendingSoldItem = null;
        if (data == null)
            return;
        if (data.item != null && data.petData == null)
        {
            if (mPendingItemDeleted)
                BagMgr.i.AddItem(data.item);
            else
                data.item.num++;
        }
        else if (data.item == null && data.petData != null)
        {
            UserMgr.i.MyUserData.AddPetData(data.petData);
            PetDataMgr.i.AddPetData(data.petData);
            PetAICtrl.i.GenPetAtMySittingRoom(data.petData);
        }
    }

    /// <summary>
    /// Shared reply handler for every request above, dispatched on the reply's cmd string.
    /// </summary>
    public void TradeUICallBack(BaseDto dto)
    { 
        TradeDto tradeDto = dto.ParseDto<TradeDto>();
        switch (dto.cmd)
        {
            case "3":
                // On success the tab for the listed type is shown without sending a request, and a
                // single request for newer data follows. On failure the locally removed goods are
                // put back.
                if (tradeDto.IsSuccess)
                {
                    NoticeUI.INote(LocalLang.TRADE.TRADE_SUCC_ADD_ITEM);
                    TradeType type = (TradeType)(int)dto.uiCallbackParam;
                    if (type == TradeType.ITEMS)
                    {
                        OnTab(tabItems, false);
                    }
                    else if (type == TradeType.PETS)
                    {
                        OnTab(tabPets, false);
                    }
                    SendGetNewDataMsg(type);
                }
                else
                {
                    RestorePendingSoldItem();
                }
                break;
            case "1":
                // Shows the tab whose type was sent in uiCallbackParam, without sending a new
                // request.
                if (dto.IsSuccess)
                {
                    TradeType type = (TradeType)(int)dto.uiCallbackParam;
                    if (type == TradeType.ITEMS)
                    {
                        OnTab(tabItems, false);
                    }
                    else if (type == TradeType.PETS)
                    {
                        OnTab(tabPets, false);
                    }
                }
                break;
            case "6":
                // Redraws the My Items tab only when the request asked for it through needFresh.
                if (dto.IsSuccess&&needFresh)
                {
                    OnTab(tabMyItems, false);
                }
                break;
            case "5":
                if (dto.IsSuccess)
                {
                    NoticeUI.INote(LocalLang.TRADE.TRADE_SUCC_OFF_ITEM);
                    // The reply may return a bag item or a pet. Each one present is parsed and
                    // added locally, a pet is also spawned in the sitting room, and then the
                    // current page is refreshed.
                    if (dto.resposeJSON.RecdHasKey("bag_data"))
                    {
                        Hashtable ht = dto.resposeJSON.GetRecd<Hashtable>("bag_data");
                        BagItem item = BagMgr.i.ParseBagItem(ht, UserMgr.i.strMyUserId);
                        BagMgr.i.AddItem(item);
                    }

                    if (dto.resposeJSON.RecdHasKey("pets_data"))
                    {
                        Hashtable ht = dto.resposeJSON.GetRecd<Hashtable>("pets_data");
                        PetData petData = PetDataMgr.i.ParsePetData(ht, false);
                        UserMgr.i.MyUserData.AddPetData(petData);
                        PetDataMgr.i.AddPetData(petData);
                        PetAICtrl.i.GenPetAtMySittingRoom(petData);
                    }
                    tradeLogic.FreshCurrentPage();
                }
                break;
            case "4":
                if (dto.IsSuccess)
                {
                    NoticeUI.INote(LocalLang.TRADE.TRADE_SUCC_BUY_ITEM);
                    // The bought goods arrive the same way as a take-down: a bag item, a pet or
                    // both, each added locally before the page is refreshed.
                    if (dto.resposeJSON.RecdHasKey("bag_data"))
                    {
                        Hashtable ht = dto.resposeJSON.GetRecd<Hashtable>("bag_data");
                        BagItem item = BagMgr.i.ParseBagItem(ht, UserMgr.i.strMyUserId);
                        BagMgr.i.AddItem(item);
                    }

                    if (dto.resposeJSON.RecdHasKey("pets_data"))
                    {
                        Hashtable ht = dto.resposeJSON.GetRecd<Hashtable>("pets_data");
                        PetData petData = PetDataMgr.i.ParsePetData(ht, false);
                        UserMgr.i.MyUserData.AddPetData(petData);
                        PetDataMgr.i.AddPetData(petData);
                        DebugTool.LogError("pet user id ", petData.m_UserId);
                        DebugTool.LogError("my user id ", UserMgr.i.MyUserData.strUserId);
                        PetAICtrl.i.GenPetAtMySittingRoom(petData);
                    }
                    tradeLogic.FreshCurrentPage();
                }
                break;
            default:
                break;
        }
        
    }


   

    

}
