/*
 * Lets the player pick a gift from a list and send it, either to a user or as part of an
 * invitation. The static Open overloads store the target (tUserData or tInterData) and giftType,
 * then add the panel. Start runs Init, which fills the grid for that giftType, shows the gender
 * buttons only for weddings and subscribes the money labels to MoneyData events. OnSelect records
 * the chosen item; OnSend checks the balance and asks for confirmation; CallBackSend sends through
 * InterLogic or GiftLogic; and FreshUI deducts the price locally on success.
 */
using Com.Zalsafen.Common.Data;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Data;
using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class GiftUI : YxBaseUI
{
    private static GiftUI _i;
    public static GiftUI i { get { return _i; } }

    private const int COUNT_ONE_PAGE = 10;
    public GameObject giftItem;
    public UIGrid uiGrid;

    /// <summary>
    /// curPageIndex runs from 0 to totalPage - 1, and the arrow handlers clamp it to that range.
    /// </summary>
    private int curPageIndex;

    private GameObject arrowLeft;
    private GameObject arrowRight;

    private static GiftType giftType;
    public UITexture selectTex;
    public UIInput inputWord;

    public GameObject btnFemale, btnMale;

    public UILabel labGold, labBone, labSend, labBindBone;

    public UIScrollView uiScrollView;

    public GameObject bagItemInstance;

    private BagItem selBagItem;

    /// <summary>
    /// 发起赠送，防重复点击
    /// </summary>
    private bool isSending;

    /// <summary>
    /// 用户数据，空则为邀请由interData得来
    /// </summary>
    private static UserData tUserData;
    /// <summary>
    /// 邀请数据
    /// </summary>
    public static InterData tInterData;

    private int totalPage;

    public UILabel lbItemName;

    public static void Open(GiftType giftType, UserData userData)
    {
        // A gift to nobody, or to the player's own id, is dropped before any UI is loaded.
        if (userData == null || userData.userId == UserMgr.i.MyUserId)
        {
            DebugTool.Log("Open userData is Empty");
            return;
        }
        tUserData = userData;
        LoadUI(giftType);
    }

    public static void Open(GiftType giftType, InterData interData)
    {
        if (interData == null)
        {
            DebugTool.Log("Open interData is Empty");
            return;
        }

        tInterData = interData;
        // Clearing tUserData marks the invitation path, so OnSend names tInterData.tNickName in
        // its prompt.
        tUserData = null;

        LoadUI(giftType);
    }

    private static void LoadUI(GiftType giftType)
    {
        UIParent.AddUIToLayer<GiftUI>(UILayerDef.MiddleLayer);
        // giftType is static and is read only later, in Init from Start, which Unity runs after
        // instantiation, so setting it after adding the panel still reaches the new instance.
        GiftUI.giftType = giftType;
    }



    public void Awake()
    {
        _i = this;
    }

    private void Init()
    {
        InitItems();

        if (giftType == GiftType.WEDDING)
        {
            GameTool.SetActive(btnFemale, true);
            GameTool.SetActive(btnMale, true);
        }
        else
        {
            GameTool.SetActive(btnFemale, false);
            GameTool.SetActive(btnMale, false);
        }

        FreshLanguage();
        FreshMoney();

        labSend.text = LocalLang.SEND;

        // These static event subscriptions keep calling into this instance until OnClose removes
        // them, so each Init needs a matching OnClose.
        MoneyData.BindBoneChanged += UpdateBindBone;
        MoneyData.BoneChanged += UpdateBone;
        MoneyData.GoldChanged += UpdateGold;
    }

    private void FreshMoney()
    {
        labBone.text = UserMgr.i.MyUserData.moneyData.Bone.ToString();
        labBindBone.text = UserMgr.i.MyUserData.moneyData.BindBone.ToString();
        labGold.text = UserMgr.i.MyUserData.moneyData.Gold.ToString();
    }

    private void UpdateBone(int value)
    {
        labBone.text = value.ToString();
    }

    private void UpdateBindBone(int val)
    {
        labBindBone.text = val.ToString();
    }

    private void UpdateGold(int val)
    {
        labGold.text = val.ToString();
    }

    /// <summary>
    /// 刷新语言
    /// </summary>
    public override void FreshLanguage()
    {
        base.FreshLanguage();
        GameTool.SetUILabelFont(labBone, labBindBone, labGold, labSend, lbItemName);
    }

    private void InitItems()
    {
        List<BagItem> bags = GiftMgr.i.GetItems(giftType);
        DebugTool.LogError("------------------------------------------------InitItems count:" + (bags != null ? bags.Count : 0));
        if (bags != null)
        {
            foreach (BagItem bagItem in bags)
            {
                // Each bag item gets its own clone of bagItemInstance under the grid, reset to the
                // grid's local origin with scale one and no rotation.
                GameObject copyItem = Instantiate(bagItemInstance) as GameObject;
                copyItem.transform.parent = uiGrid.transform;
                copyItem.transform.localScale = Vector3.one;
                copyItem.transform.localEulerAngles = Vector3.zero;
                copyItem.transform.localPosition = Vector3.zero;
                // Routing drags to uiScrollView lets the list scroll when a drag starts on an
                // item.
                copyItem.GetComponent<UIDragScrollView>().scrollView = uiScrollView;
                NGUITools.SetLayer(copyItem, uiGrid.gameObject.layer);
                copyItem.GetComponent<GiftItem>().Init(bagItem);
            }
        }
    }

    /// <summary>
    /// 统一刷新界面
    /// </summary>
    private void FreshItems()
    {
    }

    private void FreshArrow()
    {
        // The left arrow is hidden on the first page and the right arrow on the last. For example,
        // with totalPage 3, page index 2 shows only the left arrow.
        if (curPageIndex == 0)
        {
            GameTool.SetActive(arrowLeft, false);
        }
        else
        {
            GameTool.SetActive(arrowLeft, true);
        }

        if (curPageIndex + 1 == totalPage)
        {
            GameTool.SetActive(arrowRight, false);
        }
        else
        {
            GameTool.SetActive(arrowRight, true);
        }
    }

    public void ClickLeftArrow()
    {
        curPageIndex--;

        if (curPageIndex < 0)
            curPageIndex = 0;
        FreshItems();
    }

    public void ClickRightArrow()
    {
        curPageIndex++;

        // With totalPage 3 and index 2, a click gives 3, which is clamped back to 2. With
        // totalPage 0, the clamp gives -1, which then becomes 0.
        if (curPageIndex >= totalPage)
        {
            curPageIndex = totalPage - 1;
            if (curPageIndex < 0)
                curPageIndex = 0;
        }


        FreshItems();
    }

    private void InitItem(BagItem bagItem, int index)
    {
    }

    void Start()
    {
        Init();
    }

    public void OnClose()
    {
        _i = null;
        MoneyData.BindBoneChanged -= UpdateBindBone;
        MoneyData.BoneChanged -= UpdateBone;
        MoneyData.GoldChanged -= UpdateGold;
        GameTool.SetActive(this.gameObject, false);
        UIParent.RemoveUI<GiftUI>();
    }

    void Update()
    {

    }

    public void OnSend()
    {
        // Checks run in this order: a selected item, no request in flight, then enough money. Each
        // failure shows an alert and stops.
        if (null == selBagItem)
        {
            TipMgr.i.Alert(LocalLang.NOT_SELECT_GIFT);
            return;
        }

        if (isSending)
        {
            TipMgr.i.Alert(LocalLang.IS_SENDING);
            return;
        }
        if (selBagItem.giftIsCash)
        {
            // Cash gifts are paid in bone. HasEnoughBone decides, and the alert quotes TotalBone
            // against the price.
            if (!UserMgr.i.MyUserData.moneyData.HasEnoughBone(selBagItem.giftPrice))
            {
                TipMgr.i.Alert(string.Format(LocalLang.BUY_USE_BONE_LACK, UserMgr.i.MyUserData.moneyData.TotalBone, selBagItem.giftPrice));
                return;
            }
        }
        else
        {
            // Other gifts are paid in gold; for example, gold 80 against a price of 100 shows an
            // alert and stops.
            if (UserMgr.i.MyUserData.moneyData.Gold < selBagItem.giftPrice)
            {
                TipMgr.i.Alert(string.Format(LocalLang.BUY_USE_GLOD_LACK, UserMgr.i.MyUserData.moneyData.Gold, selBagItem.giftPrice));
                return;
            }
        }

        
        // tUserData is null only on the invitation path, and in that case the prompt names the
        // invitee from tInterData.
        TipMgr.i.Confirm(string.Format(LocalLang.SEND_GIFT_CONFIRM, selBagItem.std.name, tUserData == null ? tInterData.tNickName : tUserData.m_NickName), CallBackSend);
    }

    private void CallBackSend(object param)
    {
        isSending = true;
        if (giftType == GiftType.FROM_INTER)
        {
            InterDto dto = GameTool.GetDto<InterDto>();
            dto.uiCallback = FreshUI;
            dto.sendWord = CommonUtils.IsEmpty(inputWord.value) ? LocalLang.NOTHING : inputWord.value;
            dto.itemId = selBagItem.sId;
            dto.interData = tInterData;
            GetLogic<InterLogic>().SendGiftForAdvance(dto);
        }
        else
        {
            GiftDto dto = GameTool.GetDto<GiftDto>();
            dto.uiCallback = FreshUI;
            dto.sendWord = CommonUtils.IsEmpty(inputWord.value) ? LocalLang.NOTHING : inputWord.value;
            dto.itemId = selBagItem.sId;
            // This path reads tUserData.userId, so non-FROM_INTER gift types must be opened
            // through the UserData overload.
            dto.tUserId = tUserData.userId;
            GiftLogic logic = GetLogic<GiftLogic>();
            logic.SendGift(dto);
        }
    }
    public void FreshUI(BaseDto dto)
    {
        // Cleared on every reply, so a failed send can be retried.
        isSending = false;
        if (dto.IsSuccess)
        {
            NoticeUI.INote(LocalLang.SEND_SUCCESS);
            // The price is taken off once the reply tells that the gift went.
            if (selBagItem.giftIsCash)
            {
                GameTool.SubMyBone(selBagItem.giftPrice);
            }
            else
            {
                // Gold is lowered locally; for example, 500 less a price of 100 leaves 400.
                // FreshMoney below then redraws all three labels.
                UserMgr.i.MyUserData.moneyData.Gold -= selBagItem.giftPrice;
            }
            FreshMoney();
        }
    }

    public void OnSelect(BagItem bagItem)
    {
        isSending = false;
        selBagItem = bagItem;
        lbItemName.text = bagItem.std.name;
        UnityTools.GetRes<Texture>(GameTool.GetIcon(bagItem.sId), LoadCallback, bagItem, true);
    }

    private void LoadCallback(DownLoadData data)
    {

        selectTex.mainTexture = data.obj as Texture;
    }
}
