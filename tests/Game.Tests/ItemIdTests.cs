/*
 * Checks how an item id, the hex text of a 32-bit value, yields its type, sub type, blessing type
 * and stage, and how the resource path follows from these.
 */
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;
using Xunit;

// The parts of a hex item id (ItemConstants) as the item paths and the blessing beads use them.
public class ItemIdTests
{
    [Fact]
    public void TypeAndSubComeFromTheIdBits()
    {
        Assert.Equal(ItemTypes.Consumables, GameTool.GetItemTypeById("20301001"));
        Assert.Equal(ItemTypes.Other, GameTool.GetItemTypeById("60a00101"));
        // 0x41700101 gives the sub 0x17, its second and third hex digits.
        Assert.Equal(0x17, ItemConstants.GetItemSubById(0x41700101));
    }

    [Fact]
    public void ResourcePathFollowsTypeAndClothSub()
    {
        // Clothes subs 07 and 09 get their own folder plus the id; other clothes, and Paint items,
        // stop at the type folder with no id.
        Assert.Equal("ItemRes/Clothes/Mask/10700101", GameTool.GetResPathByItemId("10700101"));
        Assert.Equal("ItemRes/Clothes/Skin/10900101", GameTool.GetResPathByItemId("10900101"));
        Assert.Equal("ItemRes/Clothes/", GameTool.GetResPathByItemId("10100101"));
        Assert.Equal("ItemRes/Paint/", GameTool.GetResPathByItemId("41700101"));
    }

    [Fact]
    public void BlessingBeadKeepsTypeAndStage()
    {
        // Blessing type 3 and stage 2 build 21202003; the next stage up raises the stage digit,
        // giving 21203003.
        string id = PetDonateMgr.GetBlessingItemId(3, 2);
        string upper = PetDonateMgr.GetUpperStageBlessingItemId(0x21202003);

        Assert.Equal("21202003", id);
        Assert.Equal(3, ItemConstants.GetBlessingTypeById(id));
        Assert.Equal(2, ItemConstants.GetBlessingStageById(id));
        Assert.Equal("21203003", upper);
    }
}
