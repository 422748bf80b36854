using System.Linq;
using Com.Zalsafen.Game.Manager;
using UnityEngine;
using Xunit;

// The pet storage from MainUI: StorageUI lists the player's pets in its rows, a row moves its pet
// to the storage or a floor as a draft, Save sends the layout (pets cmd 13) and the house shows the
// pets where they now are; the second floor opens at user level 45.
public class StorageTests
{
    private static StorageItem Row(Com.Zalsafen.Common.UI.YxUIWrapContent wrap)
    {
        return wrap.GetComponentsInChildren<StorageItem>().FirstOrDefault(r => r.gameObject.activeSelf);
    }

    private static int PetsShown()
    {
        return PetAICtrl.i.transform.Cast<Transform>().Count(t => t.GetComponent<NNPetAI>() != null);
    }

    private static void Save(int store)
    {
        StorageUI.i.OnClickSave();
        Assert.True(GameRun.Until(() => UserMgr.i.MyUserData.m_MainPetData.store == store));
        GameRun.Frames(5);
    }

    [Fact]
    public void PetMovesToStorageAndToTheSecondFloor()
    {
        GameRun.Player();
        PlayerSteps.Click(MainUI.i, "OnClickStorage");
        Assert.True(GameRun.Until(() => StorageUI.i != null));
        GameRun.Frames(3);
        PetData pet = UserMgr.i.MyUserData.m_MainPetData;
        StorageItem row = Row(StorageUI.i.carryWrapContent);
        Assert.Equal(pet.m_NickName, row.labName.text);
        Assert.Equal("LV." + pet.level, row.labLv.text);
        Assert.Equal(1, PetsShown());

        // Nothing changed: no request, a tip.
        StorageUI.i.OnClickSave();
        PlayerSteps.ClickTipOK();

        // Below level 45 the row offers no way up and the second floor can't be chosen.
        row.OnClickItem();
        Assert.False(row.btnUpStair.activeSelf);
        StorageUI.i.OnClickFloor2();
        Assert.Equal(1, StorageUI.i.GetCurSelStoreType());

        // Into the storage: the pet leaves the lobby.
        row.OnClickPutIn();
        row = Row(StorageUI.i.storageWrapContent);
        Assert.Equal(pet.m_NickName, row.labName.text);
        Save(100);
        PlayerSteps.ClickTipOK();
        Assert.Equal(0, PetsShown());

        // At level 45, out of the storage to the second floor, where the pet shows.
        PlayerSteps.SetLevel(45);
        StorageUI.i.OnClickFloor2();
        row.OnClickItem();
        row.OnClickGetOut();
        Save(2);
        PlayerSteps.ClickTipOK();
        Assert.Equal(0, PetsShown());
        House.i.UpStairs();
        Assert.True(GameRun.Until(() => PetsShown() == 1));

        // Back as the test found it: the pet on the first floor at level 1.
        House.i.DownStairs();
        GameRun.Frames(2);
        row = Row(StorageUI.i.carryWrapContent);
        row.OnClickItem();
        row.OnClickDownStair();
        Save(1);
        PlayerSteps.ClickTipOK();
        StorageUI.i.OnClickClose();
        PlayerSteps.SetLevel(1);
        Assert.True(GameRun.Until(() => PetsShown() == 1));
    }
}
