using System.Collections.Generic;
using System.Text;
using UnityEngine;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.UI;
using Com.Zalsafen.Game.Const;
using Com.Zalsafen.Game.Data;
using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;

/// <summary>
/// The player's pet storage: moves pets between the first floor, the second floor and the storage
/// as a local draft (StorageItem sets StorageData.curStoreType), and Save sends the whole layout
/// (pets cmd 13); the pets' store values change only when the server accepts it.
/// </summary>
public class StorageUI : YxBaseUI
{
    /// <summary>
    /// Where a pet is put, as PetData.store holds it: 1 the first floor, 2 the second floor, 100
    /// the storage (NOT_IN_STORAGE: not in the house).
    /// </summary>
    public enum MOVE_STORAGE_TYPE
    {
        DOWN_1_STAIR = 1,
        DOWN_2_STAIR = 2,
        NOT_IN_STORAGE = 100,
    }

    public UILabel lbStorage;
    public UILabel lbCarry;
    public UILabel lbStorageNum;
    public UILabel lbCarryNum;

    public GameObject btnSave;
    public GameObject btnFloor1;
    public GameObject btnFloor2;

    public YxUIWrapContent storageWrapContent;  //仓库里的宠物
    public YxUIWrapContent carryWrapContent;    //房子里的宠物

    private List<StorageData> storageDatas = new List<StorageData>();

    /// <summary>
    /// Rows that a list lays out and reuses while it scrolls: one view of pets.
    /// </summary>
    private const int ROW_COUNT = 5;

    /// <summary>
    /// The floor that a pet taken out of the storage goes to.
    /// </summary>
    private int curSelStoreType = (int)MOVE_STORAGE_TYPE.DOWN_1_STAIR;

    /// <summary>
    /// Opened from the player's info screen, which is shown again on close.
    /// </summary>
    private static bool sFromSelfInfo;

    private static StorageUI _i;
    public static StorageUI i
    {
        get { return _i; }
    }

    public static void OpenUI(bool fromSelfInfo)
    {
        sFromSelfInfo = fromSelfInfo;
        UIParent.AddUIToLayer<StorageUI>(UILayerDef.MiddleLayer);
    }

    void Awake()
    {
        _i = this;
    }

    void Start()
    {
        FreshLanguage();
        GameTool.SetBtnLabelTxt(btnSave, LocalLang.SAVE);
        AddRows(storageWrapContent);
        AddRows(carryWrapContent);
        LoadDatas();
        FreshUI();
    }

    void OnDestroy()
    {
        if (_i == this)
        {
            _i = null;
        }
    }

    public override void FreshLanguage()
    {
        base.FreshLanguage();
        GameTool.SetUILabelFont(new UILabel[] { lbStorage, lbCarry, lbStorageNum, lbCarryNum });
        if (lbStorage != null)
        {
            lbStorage.text = LocalLang.STORAGE;
        }
        if (lbCarry != null)
        {
            lbCarry.text = LocalLang.CARRY;
        }
    }

    /// <summary>
    /// A list without rows gets its StorageItem rows from the row prefab, as the wrap content
    /// keeps them: its children, in order.
    /// </summary>
    void AddRows(YxUIWrapContent wrap)
    {
        if (wrap == null || wrap.mChildren == null || wrap.mChildren.Count > 0)
        {
            return;
        }
        GameObject prefab = UnityTools.GetResources<GameObject>(UIConst.GetUIPath("StorageItem"));
        for (int j = 0; j < ROW_COUNT && prefab != null; j++)
        {
            GameObject row = Instantiate(prefab) as GameObject;
            row.transform.parent = wrap.transform;
            row.transform.localScale = Vector3.one;
            wrap.mChildren.Add(row.GetComponent<StorageItem>());
        }
    }

    /// <summary>
    /// One entry for each of the player's pets that can be moved, holding where it is now.
    /// </summary>
    void LoadDatas()
    {
        storageDatas.Clear();
        UserData user = UserMgr.i.MyUserData;
        if (user == null)
        {
            return;
        }
        List<PetData> pets = user.GetAllMyVisiblePetDatasForStorage((int)MOVE_STORAGE_TYPE.NOT_IN_STORAGE);
        for (int j = 0; j < pets.Count; j++)
        {
            StorageData data = new StorageData();
            data.petData = pets[j];
            data.curStoreType = GetStoreType(pets[j].store);
            storageDatas.Add(data);
        }
    }

    /// <summary>
    /// A pet outside the storage that stands on no floor yet counts as on the first floor.
    /// </summary>
    static int GetStoreType(int store)
    {
        if (store == (int)MOVE_STORAGE_TYPE.NOT_IN_STORAGE || store == (int)MOVE_STORAGE_TYPE.DOWN_2_STAIR)
        {
            return store;
        }
        return (int)MOVE_STORAGE_TYPE.DOWN_1_STAIR;
    }

    /// <summary>
    /// Lays the draft out again: stored pets in one list, pets in the house in the other.
    /// </summary>
    public void FreshUI()
    {
        List<YxWrapItemData> stored = new List<YxWrapItemData>();
        List<YxWrapItemData> carried = new List<YxWrapItemData>();
        for (int j = 0; j < storageDatas.Count; j++)
        {
            if (storageDatas[j].curStoreType == (int)MOVE_STORAGE_TYPE.NOT_IN_STORAGE)
            {
                stored.Add(storageDatas[j]);
            }
            else
            {
                carried.Add(storageDatas[j]);
            }
        }
        if (storageWrapContent != null)
        {
            storageWrapContent.ItemList = stored;
        }
        if (carryWrapContent != null)
        {
            carryWrapContent.ItemList = carried;
        }
        if (lbStorageNum != null)
        {
            lbStorageNum.text = stored.Count.ToString();
        }
        if (lbCarryNum != null && UserMgr.i.MyUserData != null)
        {
            lbCarryNum.text = carried.Count + "/" + UserMgr.i.MyUserData.maxAdoptNumber;
        }
    }

    /// <summary>
    /// Closes the action buttons of every row.
    /// </summary>
    public void HideBtns()
    {
        StorageItem[] items = GetComponentsInChildren<StorageItem>();
        for (int j = 0; j < items.Length; j++)
        {
            items[j].HideBtns();
        }
    }

    public int GetCurSelStoreType()
    {
        return curSelStoreType;
    }

    public void OnClickFloor1()
    {
        curSelStoreType = (int)MOVE_STORAGE_TYPE.DOWN_1_STAIR;
    }

    public void OnClickFloor2()
    {
        // The second floor can be chosen only once it is open.
        if (GlobalParameters.OPEN_SECOND_FLOOR)
        {
            curSelStoreType = (int)MOVE_STORAGE_TYPE.DOWN_2_STAIR;
        }
    }

    public void OnClickSave()
    {
        bool changed = false;
        for (int j = 0; j < storageDatas.Count; j++)
        {
            if (storageDatas[j].curStoreType != GetStoreType(storageDatas[j].petData.store))
            {
                changed = true;
                break;
            }
        }
        if (!changed)
        {
            TipMgr.i.Alert(LocalLang.NO_MODIFY);
            return;
        }
        PetDto dto = GameTool.GetDto<PetDto>();
        dto.store = JoinPetIds((int)MOVE_STORAGE_TYPE.NOT_IN_STORAGE);
        dto.floor1 = JoinPetIds((int)MOVE_STORAGE_TYPE.DOWN_1_STAIR);
        dto.floor2 = JoinPetIds((int)MOVE_STORAGE_TYPE.DOWN_2_STAIR);
        dto.uiCallback = FreshUI;
        GetLogic<PetLogic>().SaveStorage(dto);
    }

    /// <summary>
    /// The ids of the pets drafted to a place, joined by commas; empty when there are none.
    /// </summary>
    string JoinPetIds(int storeType)
    {
        StringBuilder sb = new StringBuilder();
        for (int j = 0; j < storageDatas.Count; j++)
        {
            if (storageDatas[j].curStoreType != storeType)
            {
                continue;
            }
            if (sb.Length > 0)
            {
                sb.Append(',');
            }
            sb.Append(storageDatas[j].petData.m_PetId);
        }
        return sb.ToString();
    }

    public override void FreshUI(BaseDto dto)
    {
        base.FreshUI(dto);
        if (dto == null || !dto.IsSuccess || dto.cmd != "13")
        {
            return;
        }
        // The draft becomes the pets' places, and the house is laid out again.
        for (int j = 0; j < storageDatas.Count; j++)
        {
            storageDatas[j].petData.store = storageDatas[j].curStoreType;
        }
        TipMgr.i.Alert(LocalLang.SAVE_SUCC);
        PetAICtrl.i.DestroyAllMyPets();
        PetAICtrl.i.GenPetAtMySittingRoom(UserMgr.i.MyUserData);
        FreshUI();
    }

    public void OnClickClose()
    {
        UIParent.RemoveUI<StorageUI>();
        if (sFromSelfInfo)
        {
            SelfInfoUI.Open(UserMgr.i.MyUserData);
        }
    }
}
