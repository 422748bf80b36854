/*
 * Drives the bag menu. The main button toggles it open or closed. Opening plays the background
 * scale tween and every button's position tween forward, and closing plays them in reverse. The
 * fourth button slot holds either the yard paint button or the indoor paint button, chosen from
 * the location. Awake publishes the instance as MenuUI.i and subscribes FreshUI to location
 * changes, and OnDestroy removes that subscription. MainUI is hidden when the menu opens and shown
 * again only after the reverse tweens finish. The main button's sprite follows the menu state.
 */
using Com.Zalsafen.Game.Const;
using UnityEngine;

public class MenuUI : YxBaseUI {
    private const string SPRITE_NAME_MAIN = "bag";
    private const string SPRITE_NAME_MAIN_ON = "BagOn";
    private const string SPRITE_NAME_DUST = "dust";
    private const string SPRITE_NAME_DUST_ON = "dustOn";
    private const string SPRITE_NAME_HOUSE_PAINT = "PaintIn";
    private const string SPRITE_NAME_OUT_PAINT = "PaintOut";

    public TweenScale mainBgTween;
    public TweenPosition[] btnsTweenPos;
    public TweenPosition paintSprite;
    public TweenPosition yardPaintSprite;
    public Transform mainBtnTf;

    /// <summary>
    /// None means closed. OnClickMainButton toggles on this value, and ReverseEnd reads it to tell
    /// whether the menu was reopened before the closing tweens ended.
    /// </summary>
    private MenuState menuState;
    private static MenuUI _i;
    public MenuUI() { }

    /// <summary>
    /// Raised with true or false only from OnClickMainButton. MenuOpen and MenuClose called from
    /// elsewhere, such as FreshUI, do not raise it.
    /// </summary>
    public static event VoidBoolDelegate menuStateEvent;
    void Awake() {
        _i = this;
        GlobalParameters.ChangeLocationEvent += FreshUI;
    }

    public static MenuUI i {
        get {
            return _i;
        }
    }

    public void OnClickMainButton() {
        if (menuState == MenuState.None) {
            MenuOpen();
            if (menuStateEvent != null)
                menuStateEvent(true);
            // Guide steps 3, 4 and 5 advance when the bag opens. OnClickFeed checks the same three
            // ids, so opening the bag and then feeding can each advance one step.
            if (Com.Zalsafen.Game.Manager.UserGuideMgr.i.guideRecord.nCurrentGuideID == 5 || Com.Zalsafen.Game.Manager.UserGuideMgr.i.guideRecord.nCurrentGuideID == 3 || Com.Zalsafen.Game.Manager.UserGuideMgr.i.guideRecord.nCurrentGuideID == 4) {
                Com.Zalsafen.Game.Manager.UserGuideMgr.i.DoNextStep();
            }
            AudioFactory.i.PlaySound("Audio/Sound/open_bag");
        } else {
            MenuClose();
            if (menuStateEvent != null)
                menuStateEvent(false);
            AudioFactory.i.PlaySound("Audio/Sound/close_bag");
        }
    }

    public void OnReleaseMainButton() {
    }

    public void MenuOpen() {

        if (GlobalParameters.CurLocation == Location.Yard) {
            yardPaintSprite.gameObject.SetActive(true);
            paintSprite.gameObject.SetActive(false);
            // Slot 3 is overwritten on every open, so btnsTweenPos needs at least four entries.
            // MenuClose then reverses whichever paint button was chosen at the last open.
            btnsTweenPos[3] = yardPaintSprite;
        } else {
            yardPaintSprite.gameObject.SetActive(false);
            paintSprite.gameObject.SetActive(true);
            btnsTweenPos[3] = paintSprite;
        }
        menuState = MenuState.Open;
        mainBgTween.PlayForward();
        for (int i = 0; i < btnsTweenPos.Length; ++i) {
            TweenPosition positon = btnsTweenPos[i];
            positon.PlayForward();
        }
        // MainUI is told the menu is up. The matching OnMenuUI(true) comes only from ReverseEnd.
        UIParent.GetUI<MainUI>().OnMenuUI(false);
        ChangeMainSpriteToMainOn();
    }

    public void MenuClose() {
        menuState = MenuState.None;
        mainBgTween.PlayReverse();
        for (int i = 0; i < btnsTweenPos.Length; ++i) {
            TweenPosition positon = btnsTweenPos[i];
            positon.PlayReverse();
        }
        // The bag is deactivated as soon as closing starts, not when the tweens end.
        BagUI.Unact();
    }

    /// <summary>
    /// 五个按钮收回结束
    /// </summary>
    public void ReverseEnd() {
        // If the user reopened the menu while it was still closing, the finished reverse must not
        // restore MainUI or the plain sprite.
        if (menuState == MenuState.Open) {
            return;
        }
        MainUI mainUi = UIParent.GetUI<MainUI>();
        if (mainUi != null) {
            mainUi.OnMenuUI(true);
        }
        ChangeMainSpriteToMain();
    }

    public void ChangeMainSpriteToMain() {
        ChangeMainSprite(SPRITE_NAME_MAIN);
    }

    public void ChangeMainSpriteToDust() {
        ChangeMainSprite(SPRITE_NAME_DUST);
    }
    /// <summary>
    /// 扫地状态下的背包按钮
    /// </summary>
    public void ChangeMainSpriteToDustOn() {
        ChangeMainSprite(SPRITE_NAME_DUST_ON);
    }
    public void ChangeMainSpriteToMainOn() {
        ChangeMainSprite(SPRITE_NAME_MAIN_ON);
    }

    /// <summary>
    /// Writes one name into the sprite and into all four button-state sprites, so hover or press
    /// does not swap the look back. A missing component is skipped.
    /// </summary>
    private void ChangeMainSprite(string spriteName) {
        UISprite sprite = mainBtnTf.GetComponent<UISprite>();
        if (null != sprite) {
            sprite.spriteName = spriteName;
        }

        UIButton btn = mainBtnTf.GetComponent<UIButton>();
        if (null != btn) {
            btn.normalSprite = spriteName;
            btn.hoverSprite = spriteName;
            btn.pressedSprite = spriteName;
            btn.disabledSprite = spriteName;
        }
    }

    /// <summary>
    /// 刷新按钮显示
    /// </summary>
    public void FreshUI(Location loc) {
        // 到达访问位置
        if (null != House.i && House.i.bIsNeedCloseBag) {
            // When House asks for the bag to close on a location change, the menu closes.
            // Otherwise an open bag is refreshed for the new location.
            MenuClose();
        } else if (null != BagUI.i && BagUI.IsOpen) {
            BagUI.FreshBagUI();
        }
    }

    public void OnClickDress() {
        if (PetAICtrl.i.MyPetAI == null) {
            TipMgr.i.Alert(LocalLang.NO_CHOOSE_PET);
            return;
        }
        PetAICtrl.i.EnterDressMode();
        BagUI.OpenUI(BagUITypeDef.DRESS, 0);
        AudioFactory.i.PlaySound("Audio/Sound/msg_btn_click",false);
    }

    public void OnClickFeed() {
        BagUI.OpenUI(BagUITypeDef.FEED, 0);
        if (Com.Zalsafen.Game.Manager.UserGuideMgr.i.guideRecord.nCurrentGuideID == 3 || Com.Zalsafen.Game.Manager.UserGuideMgr.i.guideRecord.nCurrentGuideID == 4 || Com.Zalsafen.Game.Manager.UserGuideMgr.i.guideRecord.nCurrentGuideID == 5) {
            Com.Zalsafen.Game.Manager.UserGuideMgr.i.DoNextStep();
        }
        AudioFactory.i.PlaySound("Audio/Sound/msg_btn_click", false);
    }


    public void OnClickShop() {
        Com.Zalsafen.Common.Tool.DebugTool.Log("点击商城");
        // A pending sale in the bag is resolved through OnClickRecycle before the shop opens.
        if (BagUI.i != null && BagUI.i.isSaleState) {
            BagUI.i.OnClickRecycle();
        }
        //如果此时背包中的物品 在出售状态中，代表玩家没有确认出售就出商店了，这时候我们将之前的物品加入商店购物车中
        Com.Zalsafen.Game.Manager.BagMgr.i.CommitSale();
        UIParent.AddUIToLayer<ShopUI>(UILayerDef.MiddleLayer, false, null);
        AudioFactory.i.PlaySound("Audio/Sound/msg_btn_click");
    }

    public void OnClickPaint() {
        //判断该场景是否为自己的房间
        //出室内扬区域不能查看室内绘图
        if (!Com.Zalsafen.Game.Manager.UserMgr.i.IsMyRoom || GlobalParameters.CurLocation == Location.Park) {
            TipMgr.i.Alert(LocalLang.CANT_OPT);
            return;
        }
        BagUI.OpenUI(BagUITypeDef.PAINT, 0);
        AudioFactory.i.PlaySound("Audio/Sound/msg_btn_click", false);
    }

    public void OnClickYardPaint() {
        if (!Com.Zalsafen.Game.Manager.UserMgr.i.IsMyRoom || GlobalParameters.CurLocation == Location.Park) {
            TipMgr.i.Alert(LocalLang.CANT_OPT);
            return;
        }
        BagUI.OpenUI(BagUITypeDef.PAINT_YARD, 0);
        AudioFactory.i.PlaySound("Audio/Sound/msg_btn_click", false);
    }

    public void OnClickMarket() {
    }
    /// <summary>
    /// Hide and Show toggle the whole menu object.
    /// </summary>
    public void Hide() {
        NGUITools.SetActive(gameObject, false);
    }

    public void Show() {
        NGUITools.SetActive(gameObject, true);
    }
    void OnDestroy() {
        GlobalParameters.ChangeLocationEvent -= FreshUI;
    }
}
