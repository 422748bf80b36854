/*
 * Shows the family's current level next to the next one and handles the upgrade button. FreshInfo
 * looks up the level configs. At the top level it points toLevel at curLevel, and OnClickBtn reads
 * that as "no further level". A click checks for the top level, permission, and the family's funds
 * and liveness, then asks for confirmation. CallBackUpgrade deducts the cost locally and sends the
 * request. A successful cmd "22" response redraws the panel.
 */
using UnityEngine;
using System;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Tool;

public class FamilyUpgradeItem : YxBaseUI {

    public GameObject btnUpgrade;

    public UISprite sprBg;
    public UILabel lbIntroduce;
    public UILabel lbLv;
    public UILabel lbToLv;
    public UILabel lbMem;
    public UILabel lbToMem;
    public UILabel lbCost;
    public UILabel lbMoney;
    public UILabel lbLiveness;

    private FamilyInfoData infoData;    //家族完整数据
    /// <summary>
    /// Null after an unknown level is looked up. The panel is hidden in that case.
    /// </summary>
    private FamilyLevel curLevel;       //当前家族等级
    private FamilyLevel toLevel;        //下一级家族等级

    public void Show( FamilyInfoData infoData ) {
        this.infoData = infoData;

        GameTool.SetActive( true, gameObject );
        lbIntroduce.text = LocalLang.UPGRADE_FAMILY;
        FreshInfo( infoData );        
    }

    public void FreshInfo( FamilyInfoData infoData ) {
        // If the current level has no config, the panel is hidden and toLevel keeps its previous
        // value.
        curLevel = FamilyMgr.i.GetFamilyLevel( infoData.familyLv );
        if ( curLevel == null ) {
            DebugTool.LogError( "=======================不存在的等级" + infoData.familyLv );
            GameTool.SetActive( false, gameObject );
            return;
        }

        // Using the same object at the top lets OnClickBtn detect the top level by reference
        // equality.
        if ( curLevel.IsTop ) {
            toLevel = curLevel;
        } else {
            toLevel = FamilyMgr.i.GetFamilyLevel( infoData.familyLv + 1 );
        }

        lbLv.text = curLevel.id.ToString();
        // The liveness and money labels show what the next level requires, and lbMem shows the
        // member capacity of the current level.
        lbLiveness.text = toLevel.liveness.ToString();
        lbMem.text = curLevel.total_num.ToString();
        lbMoney.text = toLevel.money.ToString();
        lbToLv.text = toLevel.id.ToString();
        lbToMem.text = toLevel.total_num.ToString();
    }

    void Start() {

        FreshLanguage();

        lbCost.text = LocalLang.COST;

        GameTool.SetBtnLabelTxt( btnUpgrade, LocalLang.VIP.VIP_UPD );
    }

    public override void FreshLanguage() {
        base.FreshLanguage();
        GameTool.SetUILabelFont( new UILabel[] { 
            lbCost, lbIntroduce, lbLiveness, 
            lbLv, lbMem, lbMoney, lbToLv, 
            lbToMem } );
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

            //贡献度，活跃度检测
            if ( infoData.donateMoney < toLevel.money ||
                infoData.liveness < toLevel.liveness ) {
                TipMgr.i.Alert( LocalLang.LACK_CONDITION + "\n" + String.Format( LocalLang.FAMILY_UPGRADE_CONDITION, toLevel.money, toLevel.liveness ) );
                return;
            }

            TipMgr.i.Confirm( String.Format( LocalLang.CONFIRM_UPGRADE, toLevel.money, toLevel.liveness ), CallBackUpgrade );
        }
    }

    public override void FreshUI( BaseDto dto ) {
        base.FreshUI( dto );

        if ( !dto.IsSuccess ) {
            return;
        }

        switch ( dto.cmd ) {
            case "22":
                TipMgr.i.Alert( LocalLang.VIP.VIP_UPD_SUCCESS );
                // FreshInfo reads infoData.familyLv again, and this class never changes that field
                // itself.
                FreshInfo( infoData );
                break;
        }
    }

    void CallBackUpgrade( object param ) {
        // The cost is subtracted from the shared infoData before the request is sent, so other
        // panels holding the same object see the lower values.
        infoData.donateMoney -= toLevel.money;
        infoData.liveness -= toLevel.liveness;

        FamilyDto dto = GameTool.GetDto<FamilyDto>();
        dto.familyId = FamilyMgr.i.GetMyFamilyInfoData().id;
        // Sends the current level, not the target level.
        dto.familyLv = infoData.familyLv;

        dto.uiCallback = FreshUI;
        GetLogic<FamilyLogic>().UpgrateFamily( dto );
    }
}
