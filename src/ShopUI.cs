/*
 * Runs a shop window with three linked scrolling lists: category tabs, sub-tabs for the chosen
 * category, and item rows that hold two goods each. Awake builds the tab and sub-tab entries from
 * the shopUICfg XML through OnXmlLoaded, and Start then fills the tab list and selects category 0.
 * Tab and sub-tab clicks go through the static SelectType and SelectSub, which read the single
 * live instance in ins. SelectSub fetches goods from ShopMgr and splits them into rows. Tab and
 * sub-tab rows add themselves to two static dictionaries so that OpenTo can click them by key, and
 * OnDestroy empties those dictionaries.
 */
using UnityEngine;
using System.Xml;
using System.Collections.Generic;
using Com.Zalsafen.Common;
using Com.Zalsafen.Common.Data;
using Com.Zalsafen.Common.Factory;
using Com.Zalsafen.Common.Manager;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.UI;
using Com.Zalsafen.Game.Data;
using Com.Zalsafen.Game.Manager;

using Com.Zalsafen.Game.Tool;

public class ShopUI : YxBaseUI
{
    /// <summary>
    /// Filled by ShopUIWrapTypeAttr.SetData and ShopUIWrapSubAttr.SetData as rows are bound, keyed
    /// by typeIndex and subIndex. The first row bound for a key keeps it, and OnDestroy clears
    /// both.
    /// </summary>
    public static Dictionary<int, ShopUIWrapTypeAttr> shopTypeAttrDict = new Dictionary<int, ShopUIWrapTypeAttr>();
    public static Dictionary<int, ShopUIWrapSubAttr> shopSubAttrDict = new Dictionary<int, ShopUIWrapSubAttr>();

    [SerializeField]
    private YxUIWrapContent typeWrap, subWrap, itemWrap;
    /// <summary>
    /// Number of goods per item row. SelectSub groups goods by this count, and ShopUIWrapItemAttr
    /// shows at most goodsItems.Length of them.
    /// </summary>
    private const int MAX_SHOP_ITEM_PER_ROW = 2;//每行两个

    [SerializeField]
    private UILabel gold;
    [SerializeField]
    private UILabel bone;
    [SerializeField]
    private UILabel bindBone;
    [SerializeField]
    private UISprite vipLevel;

    /// <summary>
    /// The banner is shown only for category 4, sub-tab 0, as decided in SelectSub. ShowBanner
    /// calls SetActive on it without a null check.
    /// </summary>
    public GameObject m_objBanner = null;

    /// <summary>
    /// Tab entries parsed from the TYPES node and sorted with ShopUITypeInfo.Compare.
    /// </summary>
    private List<ShopUITypeInfo> shopUITypeInfos;
    /// <summary>
    /// Sub-tab lists keyed by the number after the underscore in each SUBS child element name, for
    /// example 3 for an element named SUB_3.
    /// </summary>
    private Dictionary<int, List<ShopUISubInfo>> shopUICfgInfos;

    /// <summary>
    /// Set in Awake and cleared in OnDestroy. Every static entry point checks it before use,
    /// because the shop may not be open.
    /// </summary>
    private static ShopUI ins = null;
    public static ShopUI i
    {
        get
        {
            return ins;
        }
    }

    /// <summary>
    /// Current category and sub-tab values. The sub-tab value is reset to 0 each time the category
    /// changes.
    /// </summary>
    private int gCurSelectTypeIndex = 0;
    private int gCurSelectSubIndex = 0;

    /// <summary>
    /// Gives 1 when no shop is open, so tab rows bound without an instance compare against 1.
    /// </summary>
    public static int CurSelectTypeIndex
    {
        get
        {
            if (ins == null)
            {
                return 1;
            }
            return ins.gCurSelectTypeIndex;
        }
    }

    public static int CurSelectSubIndex
    {
        get
        {
            if (ins == null)
            {
                return 1;
            }
            return ins.gCurSelectSubIndex;
        }
    }

    /// <summary>
    /// Adds the window to the middle layer and passes OpenTo and the caller's arguments on to
    /// UIParent.AddUIToLayer.
    /// </summary>
    public static void OpenUI(params object[] param)
    {
        UIParent.AddUIToLayer<ShopUI>(UILayerDef.MiddleLayer, OpenTo, param);
    }

    /// <summary>
    /// The page, type and sub keys given one by one.
    /// </summary>
    public static void OpenTo(params object[] param)
    {
        // Casting to object selects the single-argument overload, so the whole array goes on as
        // one value and does not recurse into this method.
        OpenTo((object)param);
    }

    /// <summary>
    /// x号装备，y号选项卡(可选)
    /// </summary>
    /// <param name="param"></param>
    public static void OpenTo(object param)
    {
        // Reads three boxed ints: the page to scroll the tab list to, the key of a tab in
        // shopTypeAttrDict, and the key of a sub-tab in shopSubAttrDict.
        object[] lParams = param as object[];
        if (lParams.Length <= 0)
        {
            return;
        }
        int lPage = (int)lParams[0];
        int lType = (int)lParams[1];
        int lSub = (int)lParams[2];
        
        // Scrolls the tabs and highlights one first. The tab and sub-tab clicks below then change
        // the lists.
        MoveToIndex(lPage);
        
        // Clicks happen only when both keys are registered, so a row that has not been bound yet
        // is skipped entirely.
        if (shopTypeAttrDict.ContainsKey(lType) && shopSubAttrDict.ContainsKey(lSub))
        {
            if (null != shopTypeAttrDict[lType])
            {
                shopTypeAttrDict[lType].OnClick();
            }
            if (null != shopSubAttrDict[lSub])
            {
                shopSubAttrDict[lSub].OnClick();
            }
        }
        // In pay-only mode every tab is hidden, along with every sub-tab except subIndex 0, which
        // leaves only the selected page visible.
        if (bOnlyPayPage)
        {
            foreach (KeyValuePair<int, ShopUIWrapTypeAttr> lPair in shopTypeAttrDict)
            {
                if (null == lPair.Value)
                {
                    continue;
                }
                lPair.Value.gameObject.SetActive(false);
            }
            foreach (KeyValuePair<int, ShopUIWrapSubAttr> lPair in shopSubAttrDict)
            {
                if (null == lPair.Value)
                {
                    continue;
                }
                if (lPair.Value.mData.subIndex != 0)
                {
                    lPair.Value.gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Set by OpenPayPage and reset only by OnClickClose.
    /// </summary>
    static bool bOnlyPayPage = false;
    public static void OpenPayPage()
    {
        bOnlyPayPage = true;

        // Page 0, type key 4, sub key 0. With bOnlyPayPage set, OpenTo clicks these and hides
        // everything else.
        object[] lParams = new object[3] { 0, 4, 0 };

        OpenUI(lParams);
    }


    private void Awake()
    {
        // When no Global instance exists, the language, item, item description and shop XML are
        // loaded straight from Resources, so the managers have data.
        if (Global.i == null)
        {
            LangMgr.xml = UnityTools.GetResources<string>("xml/lan/cn/txt");
            ItemMgr.i.xml = UnityTools.GetResources<string>("xml/cfg_item");
            ItemMgr.i.itemDesXml = UnityTools.GetResources<string>("xml/lan/cn/cfg_item_des");
            ShopMgr.i.xml = UnityTools.GetResources<string>("xml/cfg_shop");
        }

        // The containers must exist before GetRes, because its callback OnXmlLoaded adds to them.
        ins = this;
        shopUITypeInfos = new List<ShopUITypeInfo>();
        shopUICfgInfos = new Dictionary<int, List<ShopUISubInfo>>();
        // OnXmlLoaded fills shopUITypeInfos and shopUICfgInfos. InitUI in Start reads both and
        // expects them to be loaded by then.
        UnityTools.GetRes<string>("xml/shopUICfg", "shopUICfg", OnXmlLoaded, "shopUICfg");

        // Logs the current user id through DebugTool.LogError.
        DebugTool.LogError("userid", UserMgr.i.MyUserId);

        IsAwaked = true;

        ShowBanner(false);
    }

    void Start()
    {
        InitUI();

        IsStarted = true;
    }

    void InitUI()
    {
        List<YxWrapItemData> typeAttrList = new List<YxWrapItemData>();
        for (int i = 0; i < shopUITypeInfos.Count; ++i)
        {
            ShopUITypeInfo shopUIData = shopUITypeInfos[i];
            typeAttrList.Add(shopUIData);
        }

        List<YxWrapItemData> subAttrList = new List<YxWrapItemData>();
        // Indexing with key 1 throws KeyNotFoundException if the config had no SUBS child numbered
        // 1.
        List<ShopUISubInfo> attrDataList = shopUICfgInfos[1];
        for (int i = 0; i < attrDataList.Count; ++i)
        {
            ShopUISubInfo shopUIData = attrDataList[i];
            subAttrList.Add(shopUIData);
        }

        // Turns the window's GameObject on through NGUITools before the lists are filled.
        SetAwake(true);

        typeWrap.ItemList = typeAttrList;

        // Selects category 0, which also selects its sub-tab 0 and loads its goods.
        SelectType(0);

        // Without user money data the labels stay unset and no change events are subscribed.
        if (UserMgr.i == null || UserMgr.i.MyUserData == null || UserMgr.i.MyUserData.moneyData == null)
            return;

        FreshLanguage();

        gold.text = UserMgr.i.MyUserData.moneyData.Gold + "";
        bone.text = UserMgr.i.MyUserData.moneyData.Bone + "";
        bindBone.text = UserMgr.i.MyUserData.moneyData.BindBone + "";
        vipLevel.spriteName = "vip" + UserMgr.i.MyUserData.VipLevel;

        // These events are static, so each subscription keeps this object referenced until
        // OnDestroy removes it.
        UserData.VipLevelChanged += OnUserVipLevelChanged;
        MoneyData.BoneChanged += OnUserBoneChanged;
        MoneyData.GoldChanged += OnUserGoldChanged;
        MoneyData.BindBoneChanged += OnUserBindBoneChanged;
    }

    public override void FreshLanguage()
    {
        GameTool.SetUILabelFont(gold);
        GameTool.SetUILabelFont(bone);
        GameTool.SetUILabelFont(bindBone);
    }

    public void OnClickOpenVip()
    {
        // Hides the shop while the super-VIP window is open. The callback shows it again only if a
        // shop instance still exists.
        VipUI.OpenUI(E_VIP_TYPE.E_SUPER_VIP, true, false, (param) =>
        {
            if (null != ShopUI.i)
            {
                ShopUI.i.gameObject.SetActive(true);
            }
        });

        gameObject.SetActive(false);
    }

    void OnDestroy()
    {
        // Unsubscribes every handler added in InitUI, so the static events do not call into a
        // destroyed window.
        UserData.VipLevelChanged -= OnUserVipLevelChanged;
        MoneyData.BoneChanged -= OnUserBoneChanged;
        MoneyData.GoldChanged -= OnUserGoldChanged;
        MoneyData.BindBoneChanged -= OnUserBindBoneChanged;

        ins = null;

        // 存在ShopUIWrapTypeAttr ShopUIWrapSubAttr静态Dict链接  关闭释放引用
        shopSubAttrDict.Clear();
        shopTypeAttrDict.Clear();
    }

    private void OnUserVipLevelChanged(int val)
    {
        if (vipLevel != null)
        {
            // Reads the level from UserMgr rather than from val.
            vipLevel.spriteName = "vip" + UserMgr.i.MyUserData.VipLevel;
        }
    }

    private void OnUserGoldChanged(int val)
    {
        if (gold != null)
        {
            gold.text = val.ToString();
        }
    }

    private void OnUserBoneChanged(int val)
    {
        if (bone != null)
        {
            bone.text = val.ToString();
        }
    }

    private void OnUserBindBoneChanged(int val)
    {
        if (bindBone != null)
        {
            bindBone.text = val.ToString();
        }
    }
    void SetAwake(bool show)
    {
        // Turns the window on or off through NGUITools rather than GameObject.SetActive.
        NGUITools.SetActive(base.gameObject, show);
    }

    void OnXmlLoaded(string path, string name, object obj, object param)
    {
        string res = obj as string;

        // Only top-level TYPES and SUBS nodes are used, and other names are ignored.
        XmlNode[] nodeArray = XMLFactory.GetChildNodes(res);//父级
        foreach (XmlNode node in nodeArray)
        {
            if (node.Name == "TYPES")
            {
                XmlNodeList typeArray = node.ChildNodes;
                foreach (XmlNode type in typeArray)
                {
                    ShopUITypeInfo info = new ShopUITypeInfo();
                    foreach (XmlAttribute attribute in type.Attributes)
                    {
                        switch (attribute.Name)
                        {
                            case "typeIndex":
                                // Attributes not listed are ignored. A non-integer index makes
                                // int.Parse throw and stops parsing.
                                info.typeIndex = int.Parse(attribute.Value);
                                break;
                            case "shopType":
                                info.shopType = int.Parse(attribute.Value);
                                break;
                            case "des":
                                info.des = attribute.Value;
                                break;
                            case "spriteName":
                                info.spriteName = attribute.Value;
                                break;
                        }
                    }
                    shopUITypeInfos.Add(info);
                }
                // Sorted only after all TYPES children are added, so the order does not depend on
                // the file.
                shopUITypeInfos.Sort(ShopUITypeInfo.Compare);
            }
            else if (node.Name == "SUBS")
            {
                XmlNodeList typesArray = node.ChildNodes;
                foreach (XmlNode subs in typesArray)
                {
                    // The name must split into exactly two parts. SUB_3 gives type 3, while SUB or
                    // A_B_C are skipped.
                    string[] strArr = subs.Name.Split('_');
                    if (strArr.Length != 2)
                    {
                        continue;
                    }
                    int typeIndex = int.Parse(strArr[1]);
                    // A repeated number is skipped, so the first block with that number wins.
                    if (shopUICfgInfos.ContainsKey(typeIndex))
                    {
                        continue;
                    }
                    shopUICfgInfos[typeIndex] = new List<ShopUISubInfo>();

                    foreach (XmlNode type in subs.ChildNodes)
                    {
                        ShopUISubInfo info = new ShopUISubInfo();
                        foreach (XmlAttribute attribute in type.Attributes)
                        {
                            switch (attribute.Name)
                            {
                                case "subIndex":
                                    info.subIndex = int.Parse(attribute.Value);
                                    break;
                                case "des":
                                    info.des = attribute.Value;
                                    break;
                                case "spriteName":
                                    info.spriteName = attribute.Value;
                                    break;
                            }
                        }
                        shopUICfgInfos[typeIndex].Add(info);
                    }
                    // Each list is sorted with ShopUISubInfo.Compare once it is complete.
                    shopUICfgInfos[typeIndex].Sort(ShopUISubInfo.Compare);
                }
            }
        }
    }

    public void OnClickClose()
    {
        // Clears pay-only mode, so the next normal open shows all tabs again.
        bOnlyPayPage = false;
        UIParent.RemoveUI<ShopUI>();
        // Turns off ShopMgr's auto-use flag whenever the shop is closed.
        ShopMgr.i.isAutoUse = false;
        AudioFactory.i.PlaySound("Audio/Sound/btn_xx");

    }

    public static void MoveToIndex(int type)
    {
        if (ins == null)
        {
            DebugTool.Log("ShopUI is not loaded!");
            return;
        }

        // Resets the tab scroll and moves it by type. The value serves both as the scroll step and
        // as the typeIndex to highlight.
        ins.typeWrap.ResetPostion();
        ins.typeWrap.MoveRelative(type);

        // Only the highlight changes here. The sub-tab and item lists stay the same until a tab is
        // clicked or SelectType runs.
        ShopUIWrapTypeAttr.SelectType(type);
    }

    //在选择类型时，必须指定子类型
    public static void SelectType(int type)
    {
        if (ins == null)
        {
            DebugTool.Log("ShopUI is not loaded!");
            return;
        }

        // Any category change resets the sub-tab to 0, which matches the comment above the method.
        ins.gCurSelectTypeIndex = type;
        ins.gCurSelectSubIndex = 0;

        List<YxWrapItemData> configList = new List<YxWrapItemData>();
        // Throws KeyNotFoundException if type has no parsed SUBS block.
        List<ShopUISubInfo> subArray = ins.shopUICfgInfos[ins.gCurSelectTypeIndex];
        for (int i = 0; i < subArray.Count; ++i)
        {
            ShopUISubInfo config = subArray[i];
            configList.Add(config);
        }
        ins.subWrap.ItemList = configList;

        // A category without sub-tabs gets an empty item list instead of keeping the previous
        // category's goods.
        if (configList.Count > 0)
        {
            SelectSub(ins.gCurSelectSubIndex);
        }
        else
        {
            ins.itemWrap.ItemList = new List<YxWrapItemData>(); ;
        }
    }

    public static void SelectSub(int sub)
    {
        if (ins == null)
        {
            DebugTool.Log("ShopUI is not loaded!");
            return;
        }

        ins.gCurSelectSubIndex = sub;

        // The banner shows only on category 4, sub-tab 0, for users whose VIPBoneNum is 0 or less,
        // and only when BaseData.isFirstPayDouble is true.
        if (ins.gCurSelectTypeIndex == 4
            && ins.gCurSelectSubIndex == 0)
        {
            if (UserMgr.i.MyUserData.VIPBoneNum <= 0)
            {
                ins.ShowBanner(BaseData.isFirstPayDouble);
            }
            else
            {
                ins.ShowBanner(false);
            }
        }
        else
        {
            ins.ShowBanner(false);
        }

        DebugTool.Log("Select type:[", ins.gCurSelectTypeIndex, "]", "sub:[", ins.gCurSelectSubIndex, "]");

        //热门
        List<ShopItem> attrDataList = null;
        // Sub-tab 0 lists the hot goods for the category, except in category 4, where sub-tab 0
        // uses the normal shop list.
        if (sub == 0
        && ins.gCurSelectTypeIndex != 4)
        {
            attrDataList = ShopMgr.i.GetHotItemList(ins.gCurSelectTypeIndex);
        }
        else
        {
            attrDataList = ShopMgr.i.GetShopList(ins.gCurSelectTypeIndex, ins.gCurSelectSubIndex);
        }
        if (attrDataList != null)
        {
            DebugTool.Log("当前也签中有", attrDataList.Count, "个物品");
        }
        else
        {
            DebugTool.Log("当前也签中有", 0, "个物品");
            attrDataList = new List<ShopItem>();
        }
        // Rounds up, so 5 goods make 5 / 2 = 2 with remainder 1, giving 3 rows: goods 0–1, goods
        // 2–3, and good 4.
        int row = attrDataList.Count / MAX_SHOP_ITEM_PER_ROW;
        if (attrDataList.Count % MAX_SHOP_ITEM_PER_ROW != 0)
        {
            row ++;
        }

        List<YxWrapItemData> itemList = new List<YxWrapItemData>();
        for (int i = 0; i < row; ++i)
        {
            List<ShopItem> tItems = new List<ShopItem>();

            for (var j = 0; j < MAX_SHOP_ITEM_PER_ROW; j++)
            {

                int index = i * MAX_SHOP_ITEM_PER_ROW + j;
                if (index >= attrDataList.Count)
                {
                    break;
                }

                // Null goods are left out, so a row can hold fewer than two items while later
                // goods keep their rows.
                if (attrDataList[index] != null)
                {
                    tItems.Add(attrDataList[index]);
                }
            }

            itemList.Add(new ShopUIItemWrapData(tItems));
        }

        // Each ShopUIItemWrapData is shown by a ShopUIWrapItemAttr.
        ins.itemWrap.ItemList = itemList;
    }

    public void OnClickLeftArrow()
    {
        // Page direction is given by the bool: true for the left arrow and false for the right.
        this.itemWrap.MoveOnePageRelative(true);
    }

    public void OnClickRightArrow()
    {
        this.itemWrap.MoveOnePageRelative(false);
    }

    public void OnClickCloseBanner()
    {
        ShowBanner(false);
    }

    private void ShowBanner(bool bIsVisible)
    {
        m_objBanner.SetActive(bIsVisible);
    }
    

    public void OpenChargeAwards()
    {
    }

    public static void OpenVipCallBack(object param)
    {
    }
}

/// <summary>
/// Draws one item row by passing each good of a ShopUIItemWrapData to a GoodsItemAttr slot.
/// </summary>
public class ShopUIWrapItemAttr : YxWrapItemAttr
{
    public GoodsItemAttr[] goodsItems;

    public ShopUIItemWrapData mData;

    List<UIGrid> grid;

    void Awake()
    {

    }
    //只是列表数据扩展
    public override void SetData(YxWrapItemData data, int realIdx, int nIndex = 0)
    {
        if (data is ShopUIItemWrapData)
        {
            mData = data as ShopUIItemWrapData;

            int i = 0;
            // Goods beyond the number of slots are skipped.
            for (; i < mData.mShopItems.Count; ++i)
            {

                if (i >= goodsItems.Length)
                {
                    continue;
                }

                goodsItems[i].SetData(mData.mShopItems[i]);

            }
            // Slots left over get SetData(null), so a short row clears what a reused row showed
            // before.
            if (i < goodsItems.Length)
            {
                for (; i < goodsItems.Length; ++i)
                {
                    goodsItems[i].SetData(null);
                }
            }
        }

        // The UIGrid children are found once and cached. They are repositioned on every bind
        // because slot contents may have changed.
        if (grid == null)
        {
            grid = UnityTools.FindCompentInChildren<UIGrid>(this.transform);
        }
        for (int i = 0; i < grid.Count; ++i)
        {
            UIGrid ui = grid[i];
            ui.Reposition();
        }
    }
}

/// <summary>
/// Sub-tab button. It shows a ShopUISubInfo, registers itself in ShopUI.shopSubAttrDict, and its
/// click goes to ShopUI.SelectSub.
/// </summary>
public class ShopUIWrapSubAttr : YxWrapItemAttr
{
    [SerializeField]
    private UISprite icon;
    [SerializeField]
    private UILabel lable;
    [SerializeField]
    private UISprite bg;

    public ShopUISubInfo mData;

    public override void SetData(YxWrapItemData data, int realIdx, int nIndex = 0)
    {
        if (data is ShopUISubInfo)
        {
            mData = data as ShopUISubInfo;
            icon.spriteName = mData.spriteName;
            lable.text = mData.des;
            // The description label is always hidden, and only the icon shows.
            lable.gameObject.SetActive(false);

            // A reused row gets its highlight from the shop's current sub-tab instead of from the
            // row's previous state.
            if (ShopUI.CurSelectSubIndex == mData.subIndex)
            {
                Select(mData);
            }
            else
            {
                UnSelect(mData);
            }

            // A row is registered only if no row holds its subIndex yet. The entry stays in place
            // until ShopUI.OnDestroy clears the dictionary.
            if (mData != null && !ShopUI.shopSubAttrDict.ContainsKey(mData.subIndex))
            {
                ShopUI.shopSubAttrDict[mData.subIndex] = this;
            }

            // In this branch data is non-null, so the row is always activated here.
            NGUITools.SetActive(base.gameObject, !(data == null));
        }
    }

    public void OnClick()
    {
        // The lists are updated first. The broadcast then reaches Select on this row and its
        // siblings, which highlights only the row matching mData.
        ShopUI.SelectSub(mData.subIndex);
        base.transform.parent.BroadcastMessage("Select", mData, SendMessageOptions.DontRequireReceiver);
        AudioFactory.i.PlaySound("Audio/Sound/shop_bag_sub_chg");
    }

    private void Select(ShopUISubInfo type)
    {
        if (mData == null)
        {
            return;
        }

        // Compares the clicked entry with this row's own data and sets sub_sel or sub_normal.
        if (type.subIndex == mData.subIndex)
        {
            bg.spriteName = "sub_sel";
        }
        else
        {
            bg.spriteName = "sub_normal";
        }
    }

    private void UnSelect(ShopUISubInfo type)
    {
        bg.spriteName = "sub_normal";
    }
}

/// <summary>
/// Category tab button. Its click calls ShopUI.SelectType with shopType, while highlighting
/// compares against typeIndex.
/// </summary>
public class ShopUIWrapTypeAttr : YxWrapItemAttr
{
    [SerializeField]
    private UISprite bg;
    [SerializeField]
    private UISprite icon;
    [SerializeField]
    private UILabel lable;
    public ShopUITypeInfo mData;

    static ShopUIWrapTypeAttr Ins;

    /// <summary>
    /// Holds whichever type row woke last; SelectType walks that row's siblings, none while no row
    /// has woken yet.
    /// </summary>
    void Awake()
    {
        Ins = this;
    }
    public override void SetData(YxWrapItemData data, int realIdx, int nIndex = 0)
    {
        if (data is ShopUITypeInfo)
        {
            mData = data as ShopUITypeInfo;

            // After a rebuild, the highlighted tab is the one whose typeIndex equals ShopUI's
            // stored current value.
            icon.spriteName = mData.spriteName;
            if (ShopUI.CurSelectTypeIndex == mData.typeIndex)
            {
                Select(mData);
            }
            else
            {
                UnSelect(mData);
            }
        }
        // Runs even when data is not a ShopUITypeInfo, in which case the previously set mData
        // decides the key. The first row with a given typeIndex keeps the entry.
        if (mData != null && !ShopUI.shopTypeAttrDict.ContainsKey(mData.typeIndex))
        {
            ShopUI.shopTypeAttrDict[mData.typeIndex] = this;
        }
    }

    public void OnClick()
    {
        // Passes shopType as the category, so shopUICfgInfos and ShopMgr are queried with shopType
        // and not typeIndex.
        ShopUI.SelectType(mData.shopType);
        base.transform.parent.BroadcastMessage("Select", mData, SendMessageOptions.DontRequireReceiver);
        AudioFactory.i.PlaySound("Audio/Sound/shop_bag_sub_chg");
    }

    /// <summary>
    /// Receives the "Select" broadcast from OnClick. It highlights the matching tab (bg depth 2,
    /// icon at 1.4 times scale) and resets the others.
    /// </summary>
    public void Select(ShopUITypeInfo type)
    {
        if (type.typeIndex == mData.typeIndex)
        {
            bg.spriteName = "tab_sel";
            bg.depth = 2;
            icon.transform.localScale = Vector3.one * 1.4f;
        }
        else
        {
            bg.spriteName = "tab_normal";
            bg.depth = -1;
            icon.transform.localScale = Vector3.one;
        }
    }

    public void Select()
    {
        bg.spriteName = "tab_sel";
        bg.depth = 2;
        icon.transform.localScale = Vector3.one * 1.4f;
    }

    public void UnSelect()
    {
        bg.spriteName = "tab_normal";
        bg.depth = -1;
        icon.transform.localScale = Vector3.one;
    }

    /// <summary>
    /// Walks the siblings of the last woken tab and highlights the one whose typeIndex equals type.
    /// </summary>
    public static void SelectType(int type)
    {
        if (null == Ins)
        {
            return;
        }
        for (int i = 0; i < Ins.transform.parent.childCount; ++i)
        {
            GameObject go = Ins.transform.parent.GetChild(i).gameObject;
            ShopUIWrapTypeAttr attr = go.GetComponent<ShopUIWrapTypeAttr>();
            // The loop stops at the first child without the component or data, so tabs after it
            // keep their old highlight.
            if (null == attr || attr.mData == null)
            {
                return;
            }
            if (type == attr.mData.typeIndex)
            {
                attr.Select();
            }
            else
            {
                attr.UnSelect();
            }
        }
    }

    /// <summary>
    /// Only a row whose own type is passed in is reset. SetData passes the row's own data, so the
    /// reset always applies there.
    /// </summary>
    public void UnSelect(ShopUITypeInfo type)
    {
        if (type.typeIndex == mData.typeIndex)
        {
            bg.spriteName = "tab_normal";
            bg.depth = -1;
            icon.transform.localScale = Vector3.one;
        }
    }
}
