using System.Linq;
using System.Text.Json.Nodes;
using Com.Zalsafen.Game.Manager;
using UnityEngine;
using Xunit;

// Dress-up from the menu's dress bag: the pet is dressed in the room's dress mode, and closing the
// bag saves what it wears (bag cmd 4), which the server keeps on the clothes and the pet.
public class DressTests
{
    [Fact]
    public void HatAndCoatPutOnAndSaved()
    {
        Home.AtHome();
        NNPetAI pet = Home.Pet;
        BagItem hat = BagMgr.i.GetDataByItemId("10100101") ?? Home.Buy("10100101");
        BagItem coat = BagMgr.i.GetDataByItemId("10400101") ?? Home.Buy("10400101");
        int mark = GameRun.Log.Length;

        // The magic mirror scores the pet's outfit; with nothing on it refuses, sending nothing.
        MagicalMirrorUI.OpenUI();
        Assert.True(GameRun.Until(() => UIParent.GetUI<MagicalMirrorUI>() != null));
        GameRun.Frames(30);
        MagicalMirrorUI mirror = UIParent.GetUI<MagicalMirrorUI>();
        mirror.OnBtnClick(mirror.btnGetScore);
        Assert.Equal(0, Home.Sent(mark, "user", "18"));
        mirror.OnBtnClick(mirror.btnReturn);
        GameRun.Frames(30);

        MenuUI.i.OnClickMainButton();
        MenuUI.i.OnClickDress();
        Assert.True(GameRun.Until(() => BagUI.i != null && BagUI.IsOpen && UIParent.GetUI<DressModeUI>() != null));
        Assert.True(GlobalParameters.IsDressMode);
        Home.ClickCell(hat);
        Home.ClickCell(coat);
        GameRun.Frames(5);
        Assert.Equal(pet.mPetData.m_PetId, hat.petsId);
        Assert.Equal(pet.mPetData.m_PetId, coat.petsId);

        BagUI.i.OnClickClose(null);
        Assert.True(GameRun.Until(() => Home.Sent(mark, "bag", "4") == 1));
        Assert.False(GlobalParameters.IsDressMode);
        // The server keeps each on the pet, which others see as the pet's clothes.
        Assert.True(GameRun.Until(() => ("" + Home.ServerPet()["pets_data_json"]["clothes"]).Split('_').OrderBy(c => c).SequenceEqual(new[] { "10100101", "10400101" })));
        MenuUI.i.MenuClose();
        GameRun.Frames(10);
    }
}
