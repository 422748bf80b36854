/*
 * Shows an editor for moving the player's pets between family storage and the carried list, and
 * for setting the contribution needed to use storage. Show fetches the pets, splits them by
 * IsInStorage into two lists and resets each pet's tempStore to its store value. Clicks move pets
 * between the lists and change only tempStore. OnClickSave checks the staged result, then sends
 * the changed pets. A successful response with cmd "30" copies tempStore into store and respawns
 * the room's pets. The limit setting goes permission check, input dialog, confirm, request, and
 * then the cmd "28" response.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;
using System;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.UI;
using Com.Zalsafen.Common.Data;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Manager;

public class FamilyStorageUI : YxBaseUI {

    /// <summary>
    /// Set by Show. Its storage config cellNum and contribution limit are read by the checks below.
    /// The limit is overwritten when a cmd "28" response succeeds.
    /// </summary>
    private FamilyInfoData infoData;    //家族完整数据

    public UILabel lbStorageNum;
    public UILabel lbCarryNum;

    public UILabel lbStorage;
    public UILabel lbCarry;

    public UILabel lbStorageUseLimit;   //使用仓库所需贡献度
    public UILabel lbCostMoney;         //使用仓库花费数额
    public UILabel lbLeaveTime;         //仓库剩余时间


    public GameObject btnSave;          //保存按钮

    public YxUIWrapContent storageWrapContent;  //仓库item列表
    public YxUIWrapContent carryWrapContent;    //在身上列表

    /// <summary>
    /// Both lists are rebuilt on every Show, so moves that were staged but not saved are dropped
    /// when the panel is reopened.
    /// </summary>
    private List<PetData> storageDatas;     //仓库内的数据
    private List<PetData> carryDatas;       //在身上的数据

    public void Show( FamilyInfoData infoData ) {
        this.infoData = infoData;

        GameTool.SetActive( true, gameObject );

        var petDatas = UserMgr.i.MyUserData.GetAllMyVisiblePetDatasForStorage(200);
        storageDatas = GetPetDatas( petDatas, true );
        carryDatas = GetPetDatas( petDatas, false );

        // The literal 20 shown here is also the amount checked and charged in OnClickSave and
        // CallBackOpenStorage, and the amount quoted in OnClickQuest, so these places must change
        // together.
        lbCostMoney.text = 20.ToString();

        FreshLeaveTime();
        FreshLimit();
        FreshItems();
    }

    void FreshLeaveTime() {
        // Once the due time has passed, the span is negative and every part shows as zero or
        // negative. Example: 1 day 3 h 30 min left gives 1, 3, 30.
        TimeSpan timeSpan = FamilyMgr.i.GetMyFamilyMem().StorageDueTime.Subtract( BaseData.nowServerDateTime );
        lbLeaveTime.text = String.Format( LocalLang.REMAIN_TIME, Mathf.RoundToInt( timeSpan.Days ), Mathf.RoundToInt( timeSpan.Hours ), Mathf.RoundToInt( timeSpan.Minutes ) );
    }

    void FreshLimit() {
        lbStorageUseLimit.text = infoData.storageMoneyContributionLimit.ToString();
    }

    void FreshItems() {

        storageWrapContent.ItemList = ConvertToPetDatas( storageDatas );
        carryWrapContent.ItemList = ConvertToPetDatas( carryDatas );

        // The storage count can go above cellNum while moves are staged, because OnClickItem adds
        // no capacity limit. OnClickSave rejects that state.
        lbStorageNum.text = storageDatas.Count + "/" + infoData.familyStorageCfg.cellNum;
        lbCarryNum.text = carryDatas.Count + "/" + UserMgr.i.MyUserData.maxAdoptNumber;
    }

    /// <summary>
    /// Builds a new list on each call, so each wrap content gets its own list rather than the pet
    /// list itself.
    /// </summary>
    private List<YxWrapItemData> ConvertToPetDatas( List<PetData> petDatas ) {

        List<YxWrapItemData> dataList = new List<YxWrapItemData>();
        foreach ( PetData data in petDatas ) {
            dataList.Add( data );
        }

        return dataList;
    }

    /// <summary>
    /// Called twice on the same source list, once per side, so each pet lands in exactly one
    /// result. A pet's tempStore is reset only by the call that keeps it.
    /// </summary>
    List<PetData> GetPetDatas( List<PetData> petDatas, bool isInStore ) {
        List<PetData> petDataList = new List<PetData>();

        foreach ( PetData data in petDatas ) {

            if ( data.IsInStorage() ) {
                //在仓库
                if ( isInStore ) {
                    data.tempStore = data.store;
                    petDataList.Add( data );
                }
            } else {
                //不在仓库
                if ( !isInStore ) {
                    data.tempStore = data.store;
                    petDataList.Add( data );
                }
            }
        }

        return petDataList;
    }

    void Start() {

        FreshLanguage();

        lbStorage.text = LocalLang.STORAGE;
        lbCarry.text = LocalLang.CARRY;

        GameTool.SetBtnLabelTxt( btnSave, LocalLang.SAVE );
    }

    public override void FreshLanguage() {
        base.FreshLanguage();
        GameTool.SetUILabelFont( new UILabel[] { 
            lbCarry, lbCarryNum, 
            lbStorage, lbStorageNum, 
            lbStorageUseLimit, lbCostMoney, lbLeaveTime } );

        GameTool.SetBtnFont( new GameObject[] { btnSave } );
    }

    /// <summary>
    /// The direction comes from tempStore, not from which list the pet is in. Moving a pet out
    /// restores its original store, or 1 if the original was 200. Example: a pet with store 3 moved
    /// in (tempStore 200) and back out gets 3 again, so it no longer counts as changed.
    /// </summary>
    public void OnClickItem( FamilyPetItem petItem ) {
        if ( petItem == null ) return;

        if ( petItem.GetData().tempStore == 200 ) {
            //在仓库里的宠物,移出仓库
            petItem.GetData().tempStore = petItem.GetData().store == 200 ? 1 : petItem.GetData().store;
            storageDatas.Remove( petItem.GetData() );
            carryDatas.Add( petItem.GetData() );
        } else {
            //剩余时间是否足够存入家族
            if ( FamilyMgr.i.GetMyFamilyMem().StorageDueTime < BaseData.nowServerDateTime ) {
                TipMgr.i.Alert( LocalLang.FAMILY_STORAGE_OVERDUA );
                return;
            }

            //存入家族
            storageDatas.Add( petItem.GetData() );
            carryDatas.Remove( petItem.GetData() );
            petItem.GetData().tempStore = 200;
        }

        FreshItems();
    }

    /// <summary>
    /// 设置家族容量的限制
    /// </summary>
    public void OnClickSetting() {

        // The permission is checked before the dialog opens, so a member without it never reaches
        // the request.
        if ( !FamilyMgr.i.MeetMyPower( FamilyPowerEnum.SET_STORAGE_LIMIT ) ) {
            TipMgr.i.Alert( LocalLang.POWER_LACK );
            return;
        }

        // The dialog is prefilled with the current limit and accepts integers only.
        InputDialogUI.OpenUI( CallBackSetting, LocalLang.INPUT_USE_FAMILY_STORAGE_LIMIT, infoData.storageMoneyContributionLimit.ToString(), UIInput.Validation.Integer );
    }

    void CallBackSetting( object param ) {
        int setLimit = CommonUtils.ParseInt( param.ToString() );
        // The parsed value is passed through Confirm as its parameter and cast back to int in
        // CallBackConfirmSet.
        TipMgr.i.Confirm( String.Format( LocalLang.CONFIRM_SET_FAMILY_STORAGE_LIMIT, setLimit ), CallBackConfirmSet, setLimit );
    }

    void CallBackConfirmSet( object param ) {
        FamilyDto dto = GameTool.GetDto<FamilyDto>();
        dto.familyId = FamilyMgr.i.GetMyFamilyInfoData().id;
        // The new limit travels in the donateMoney field of the request.
        dto.donateMoney = (int)param;

        dto.uiCallback = FreshUI;
        GetLogic<FamilyLogic>().SetUseStorageLimit( dto );
    }

    /// <summary>
    /// Failed responses change nothing. Any cmd other than "28" or "30" falls through with no
    /// effect.
    /// </summary>
    public override void FreshUI( BaseDto dto ) {
        base.FreshUI( dto );

        if ( !dto.IsSuccess ) {
            return;
        }

        switch(dto.cmd){
            case "28":
                TipMgr.i.Alert( LocalLang.SET_SUCCESS );
                // The stored limit comes from the server's response dto, not from the value the
                // user typed.
                infoData.storageMoneyContributionLimit = dto.ParseDto<FamilyDto>().donateMoney;
                FreshLimit();
                FamilyProfileUI.i.FreshFamilyInfo( infoData );
                break;
            case "30":
                TipMgr.i.Alert( LocalLang.SAVE_SUCC );
                // SaveChange runs before FreshItems so the counts are redrawn after the staged
                // values are committed.
                SaveChange();
                FreshItems();
                break;
        }
    }

    /// <summary>
    /// 保存修改
    /// </summary>
    private void SaveChange() {
        // Commits every staged tempStore in both lists, which leaves GetChangePetDatas empty until
        // the next move. The pets are then destroyed and regenerated so the room matches the saved
        // layout.
        foreach ( PetData data in storageDatas ) {
            if ( data.tempStore != data.store ) {
                data.store = data.tempStore;
            }
        }

        foreach ( PetData data in carryDatas ) {
            if ( data.tempStore != data.store ) {
                data.store = data.tempStore;
            }
        }

        //刷新布局
        PetAICtrl.i.DestroyAllMyPets();
        PetAICtrl.i.GenPetAtMySittingRoom(UserMgr.i.MyUserData);
    }

    public void OnClickQuest() {
        TipMgr.i.Alert( String.Format( LocalLang.FAMILY_STORAGE_INTRODUCE, infoData.storageMoneyContributionLimit, 20 ) );
    }

    /// <summary>
    /// 进行保存修改
    /// </summary>
    public void OnClickSave() {
        // The checks run in a fixed order: no change, nothing carried, over capacity, low
        // contribution, expired storage. The first one that fails shows its alert and stops the
        // save.
        List<PetData> changeDatas = GetChangePetDatas();

        //无修改弹出提示
        if ( changeDatas.Count == 0 ) {
            TipMgr.i.Alert( LocalLang.NO_MODIFY );
            return;
        }

        //将全部宠物进行存仓操作，提示
        if ( carryDatas.Count == 0 ) {
            TipMgr.i.Alert( LocalLang.SAVE_SET_HINT );
            return;
        }

        //仓库容量不够，提示
        if ( storageDatas.Count > infoData.familyStorageCfg.cellNum ) {
            TipMgr.i.Alert( String.Format( LocalLang.OVER_STORAGE_CAPACITY, infoData.familyStorageCfg.cellNum, storageDatas.Count ) );
            return;
        }

        //进行贡献度检测
        if ( FamilyMgr.i.GetMyFamilyMem() != null &&
            FamilyMgr.i.GetMyFamilyMem().donateMoney < infoData.storageMoneyContributionLimit ) {
            TipMgr.i.Alert( String.Format( LocalLang.FAMILY_STORAGE_LACK_CONTRIBUTION, infoData.storageMoneyContributionLimit ) );
            return;
        }

        //进行仓库费用支付检测
        if ( FamilyMgr.i.GetMyFamilyMem().StorageDueTime < BaseData.nowServerDateTime ) {
            //权限检测
            if ( FamilyMgr.i.MeetMyPower( FamilyPowerEnum.OPEN_STORAGE ) ) {
                //钱币检测
                if ( !GameTool.CheckMyOptionLimit( 0, 20, true ) ) {
                    TipMgr.i.Alert( LocalLang.POOR_BONE_TO_BUY );
                    return;
                }

                //开启仓库确认
                TipMgr.i.Confirm( String.Format( LocalLang.CONFIRM_OPEN_FAMILY_STORAGE, 20 ), CallBackOpenStorage );
                return;
            } else {
                TipMgr.i.Alert( LocalLang.LACK_OPEN_STORAGE_POWER );
                return;
            }
        }

        //确认保存
        TipMgr.i.Confirm( LocalLang.SAVE_INFO_CONFIRM, CallBackSave, changeDatas );
        
    }

    /// <summary>
    /// 获取保存后修改了变化的petData
    /// </summary>
    /// <returns></returns>
    List<PetData> GetChangePetDatas() {
        // Collects the pets whose tempStore differs from store, storage pets first and then
        // carried pets.
        List<PetData> changeDataList = new List<PetData>();

        foreach ( PetData data in storageDatas ) {
            if ( data.tempStore != data.store ) {
                changeDataList.Add( data );
            }
        }

        foreach ( PetData data in carryDatas ) {
            if ( data.tempStore != data.store ) {
                changeDataList.Add( data );
            }
        }

        return changeDataList;
    }

    void CallBackSave( object param ) {
        // The parameter is the change list that OnClickSave passed to Confirm.
        List<PetData> changeDatas = (List<PetData>)param;

        FamilyDto dto = GameTool.GetDto<FamilyDto>();
        dto.familyId = FamilyMgr.i.GetMyFamilyInfoData().id;
        dto.changePetIds = GetChangePetIds( changeDatas );

        dto.uiCallback = FreshUI;
        GetLogic<FamilyLogic>().SaveStoragePets( dto );
    }

    /// <summary>
    /// Builds "id_tempStore" pairs joined by commas, then drops the trailing comma. Example: pet 5
    /// moved in and pet 7 moved out to 1 give "5_200,7_1". An empty list gives an empty string.
    /// </summary>
    string GetChangePetIds( List<PetData> changeDatas ) {
        StringBuilder sb = new StringBuilder();
        foreach ( PetData data in changeDatas ) {
            sb.Append( data.m_PetId );
            sb.Append( "_" );
            sb.Append( data.tempStore );
            sb.Append( ',' );
        }

        if ( sb.Length > 0 )
            sb.Remove( sb.Length - 1, 1 );

        return sb.ToString();
    }

    void CallBackOpenStorage( object param ) {
        // The money is deducted locally before the open request is sent. No uiCallback is assigned
        // to this request.
        GameTool.SubMyMoney( 0, 20, true );

        FamilyDto dto = GameTool.GetDto<FamilyDto>();
        dto.familyId = FamilyMgr.i.GetMyFamilyInfoData().id;
        GetLogic<FamilyLogic>().OpenStorage( dto );
    }
}
