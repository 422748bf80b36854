/*
 * Storage list row for one pet. It shows icon, gender, name and level, and toggles a button panel.
 * The visible buttons depend on the pet's curStoreType, and each button sets a new curStoreType
 * before StorageUI.FreshUI redraws the list.
 */
using Com.Zalsafen.Common;
using Com.Zalsafen.Common.Manager;
using Com.Zalsafen.Common.UI;
using Com.Zalsafen.Game.Data;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;
using UnityEngine;

public class StorageItem : YxWrapItemAttr
{
    public UISprite sprIcon;
    public UISprite sprSex;
    public UILabel labName;
    public UILabel labLv;
    private StorageData storageData;
    public GameObject btns;
    public GameObject btnGetOut;
    public GameObject btnPutIn;
    public GameObject btnUpStair;
    public GameObject btnDownStair;
    public override void SetData(YxWrapItemData data, int realIdx, int nIndex = 0)
    {
        // A null entry leaves the row showing whatever it held before.
        if (data == null) return;
        storageData = data as StorageData;

        FreshLanguage();

        sprIcon.spriteName = GameTool.GetPetIconSpriteName(storageData.petData);
        // Gender "1" selects the "nan" sprite, and any other value selects "nv".
        sprSex.spriteName = storageData.petData.m_Gender == "1" ? "nan" : "nv";
        labName.text = storageData.petData.m_NickName;
        labLv.text = "LV." + storageData.petData.level;

        GameTool.SetBtnText(btnDownStair, LocalLang.DOWN_STAIR);
        GameTool.SetBtnText(btnGetOut, LocalLang.GET_OUT);
        GameTool.SetBtnText(btnPutIn, LocalLang.PUT_IN);
        GameTool.SetBtnText(btnUpStair, LocalLang.UP_STAIR);

        // The button panel is hidden on every bind, so a reused row does not carry over an open
        // panel.
        GameTool.SetActive(btns, false);
    }

    public void OnClickItem()
    {
        // Clicking a row that is already open only closes it.
        if (GameTool.IsActive(btns))
        {
            HideBtns();
            return;
        }

        // Asks StorageUI to hide button panels before this one opens.
        StorageUI.i.HideBtns();

        GameTool.SetActive(btns, true);

        // For the first floor: put-in, plus up-stair when the second floor is open. For the second
        // floor: down-stair and put-in. Outside storage: get-out only. Any other value shows the
        // panel with the children as they were.
        if (storageData.curStoreType == (int)StorageUI.MOVE_STORAGE_TYPE.DOWN_1_STAIR)
        {
            GameTool.SetActive(false, btnDownStair, btnGetOut);
            //2层是否开启 顶层2级判断是否解锁
            GameTool.SetActive(GlobalParameters.OPEN_SECOND_FLOOR, btnUpStair);
            GameTool.SetActive(true, btnPutIn);
        }
        else if (storageData.curStoreType == (int)StorageUI.MOVE_STORAGE_TYPE.DOWN_2_STAIR)
        {
            GameTool.SetActive(false, btnUpStair, btnGetOut);
            GameTool.SetActive(true, btnDownStair, btnPutIn);
        }
        else if (storageData.curStoreType == (int)StorageUI.MOVE_STORAGE_TYPE.NOT_IN_STORAGE)
        {
            GameTool.SetActive(false, btnDownStair, btnUpStair, btnPutIn);
            GameTool.SetActive(true, btnGetOut);
        }
    }

    public void HideBtns()
    {
        GameTool.SetActive(btns, false);
    }

    public override void FreshLanguage()
    {
        base.FreshLanguage();

        GameTool.SetUILabelFont(labName, labLv);
        GameTool.SetBtnFont(btnGetOut, btnPutIn, btnUpStair, btnDownStair);
    }

    public void OnClickUpStair()
    {
        storageData.curStoreType = (int)StorageUI.MOVE_STORAGE_TYPE.DOWN_2_STAIR;

        StorageUI.i.FreshUI();
    }

    public void OnClickDownStair()
    {
        storageData.curStoreType = (int)StorageUI.MOVE_STORAGE_TYPE.DOWN_1_STAIR;

        StorageUI.i.FreshUI();
    }

    //取出精灵
    public void OnClickGetOut()
    {
        // Gives the pet the store type StorageUI reports as currently selected.
        storageData.curStoreType = StorageUI.i.GetCurSelStoreType();

        StorageUI.i.FreshUI();
    }

    //放入精灵仓库
    public void OnClickPutIn()
    {
        // Marks the pet as outside storage, and FreshUI then redraws the list with the new value.
        storageData.curStoreType = (int)StorageUI.MOVE_STORAGE_TYPE.NOT_IN_STORAGE;

        StorageUI.i.FreshUI();
    }

    void Start()
    {
    }

    void Update()
    {

    }
}
