/*
 * Shows the family storage's current level next to the next one and handles its upgrade button.
 * FreshInfo looks up storage level configs by storageLv. At the top level it points toLevel at
 * curLevel, and OnClickBtn treats that as the top level. A click checks for the top level,
 * permission, family funds and the family level the next storage level requires, then asks for
 * confirmation. CallBackUpgrade deducts the funds locally and sends the request. A successful cmd
 * "27" response redraws the panel.
 */
using UnityEngine;
using System;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Tool;

public class FamilyUpgradeStorageItem : YxBaseUI {
    public GameObject btnUpgrade;

    public UISprite sprBg;
    public UILabel lbIntroduce;
    public UILabel lbLv;
    public UILabel lbToLv;
    public UILabel lbCellNum;
    public UILabel lbCurCellNum;
    public UILabel lbToCellNum;
    public UILabel lbCost;
    public UILabel lbMoney;
    public UILabel lbFamilyLv;
    public UILabel lbNeedFamilyLv;

    private FamilyInfoData infoData;        //家族完整数据
    private FamilyStorageLevel curLevel;    //当前仓库等级
    private FamilyStorageLevel toLevel;     //下一级仓库等级

    public void Show( FamilyInfoData infoData ) {
        this.infoData = infoData;

        GameTool.SetActive( true, gameObject );
        FreshInfo( infoData );        
    }

    public void FreshInfo( FamilyInfoData infoData ) {
        // If the storage level has no config, the panel is hidden and toLevel keeps its previous
        // value.
        curLevel = FamilyMgr.i.GetFamilyStorageLevel( infoData.storageLv );
        if ( curLevel == null ) {
            DebugTool.LogError( "=======================不存在的等级" + infoData.storageLv );
            GameTool.SetActive( false, gameObject );
            return;
        }

        // Using the same object at the top lets the click handler compare curLevel and toLevel by
        // reference.
        if ( curLevel.isTop ) {
            toLevel = curLevel;
        } else {
            toLevel = FamilyMgr.i.GetFamilyStorageLevel( infoData.storageLv + 1 );
        }

        lbLv.text = curLevel.id.ToString();
        lbToLv.text = toLevel.id.ToString();
        lbCurCellNum.text = curLevel.cellNum.ToString();
        lbToCellNum.text = toLevel.cellNum.ToString();
        lbMoney.text = toLevel.money.ToString();
        // Shows the family level that the next storage level requires.
        lbFamilyLv.text = toLevel.familyLv.ToString();
    }

    void Start() {

        FreshLanguage();

        lbCost.text = LocalLang.COST;
        lbNeedFamilyLv.text = LocalLang.NEEED_FAMILY;
        lbCellNum.text = LocalLang.CELLL_NUM;
        lbIntroduce.text = LocalLang.UPGRADE_STORAGE;

        GameTool.SetBtnLabelTxt( btnUpgrade, LocalLang.VIP.VIP_UPD );
    }

    public override void FreshLanguage() {
        base.FreshLanguage();
        GameTool.SetUILabelFont( new UILabel[] { 
            lbCost, lbIntroduce, lbFamilyLv, 
            lbNeedFamilyLv, lbLv, lbCellNum, 
            lbCurCellNum, lbMoney, 
            lbToLv, lbToCellNum } );
        GameTool.SetBtnFont( new GameObject[] { btnUpgrade } );
    }

    public void OnClickBtn( GameObject btn ) {

        AudioFactory.i.PlaySound( "Audio/Sound/msg_btn_click" );

        if ( btn == btnUpgrade ) {
            //等级检测
            if ( curLevel == toLevel ) {
                TipMgr.i.Alert( LocalLang.IS_TOP_LEVEL );
                return;
            }

            //权限检测
            if ( !FamilyMgr.i.MeetMyPower( FamilyPowerEnum.Upgrade ) ) {
                TipMgr.i.Alert( LocalLang.POWER_LACK );
                return;
            }

            //贡献度，家族等级检测
            if ( infoData.donateMoney < toLevel.money ||
                infoData.familyLv < toLevel.familyLv ) {
                // The condition text is joined before formatting, so both parts share the same two
                // arguments.
                TipMgr.i.Alert( string.Format( LocalLang.LACK_CONDITION + "\n" + LocalLang.FAMILY_UPGRADE_STORAGE_CONDITION, toLevel.money, toLevel.familyLv ) );
                return;
            }

            TipMgr.i.Confirm( String.Format( LocalLang.CONFIRM_UPGRADE_STORAGE, toLevel.money ), CallBackUpgrade );
        }
    }

    public override void FreshUI( BaseDto dto ) {
        base.FreshUI( dto );

        if ( !dto.IsSuccess ) {
            return;
        }

        switch ( dto.cmd ) {
            case "27":
                TipMgr.i.Alert( LocalLang.VIP.VIP_UPD_SUCCESS );
                // Redraws from infoData.storageLv, which this class never changes itself.
                FreshInfo( infoData );
                break;
        }
    }

    void CallBackUpgrade( object param ) {
        // Only family funds are deducted here. No liveness is involved, unlike the family upgrade.
        infoData.donateMoney -= toLevel.money;

        FamilyDto dto = GameTool.GetDto<FamilyDto>();
        dto.familyId = FamilyMgr.i.GetMyFamilyInfoData().id;
        // Sends the current storage level, not the target level.
        dto.familyStorageLv = infoData.storageLv;

        dto.uiCallback = FreshUI;
        GetLogic<FamilyLogic>().UpgrateFamilyStorage( dto );
    }
}
