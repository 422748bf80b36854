/*
 * Shows one pet's info panel and handles its care button. Setting data shows the panel, and the
 * care click checks ownership and care rules before asking PetLogic to adopt the pet.
 */
using UnityEngine;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Game.Logic;

public class DogInfoUI: MonoBehaviour
{
    PetData mData;
    #region 对外接口
    /// <summary>
    /// 设置小狗信息
    /// </summary>
    public void SetDogData(PetData data)
    {
        if (data == null)
        {
            return;
        }

        // The same pet key set again only shows the panel again.
        if (mData != null && mData.PetKey == data.PetKey)
        {
            FreshUI();
            return;
        }

        mData = data;
        FreshUI();
    }
    #endregion
    #region 方法

    /// <summary>
    /// 设置是否打开
    /// </summary>
    void SetAwake(bool show)
    {
        NGUITools.SetActive(gameObject, show);
    }

    #region Event
    void FreshUI()
    {
        SetAwake(true);
    }

    /// <summary>
    /// careType 1 refuses care, and careType 2 allows it only for friends of the owner. Any other
    /// value falls through to adoption, built from the viewer's id and the target owner and pet
    /// ids.
    /// </summary>
    void OnClickCare()
    {
        if (mData.userId == UserMgr.i.MyUserId)
        {
            Debug.Log("自己的小狗");
            return;
        }

        //关爱爱宠，看下是不是相信于需要领养
        if (mData.careType == 1)
        {
            TipMgr.i.Alert(LocalLang.FORBID_CARE);
            return;
        }

        if (mData.careType == 2 && !FrdMgr.i.ContainsFrd(mData.userId))
        {
            TipMgr.i.Alert(LocalLang.LIMIT_FRD);
            return;
        }

        //领养
        PetDto dto = new PetDto();
        dto.userId = UserMgr.i.MyUserId;
        dto.tUserId = mData.userId;
        dto.tPetId = mData.m_PetId;
        GameBridge.logicMgr.GetLogic<PetLogic>().AdoptUserPets(dto);
    }
    void OnClickClose()
    {
        SetAwake(false);
    }
    #endregion
    #endregion
}
