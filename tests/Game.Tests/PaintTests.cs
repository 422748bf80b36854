using System.Linq;
using System.Text.Json.Nodes;
using Com.Zalsafen.Common.Plat;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;
using UnityEngine;
using Xunit;

// Painting the house from the menu's furniture bag: a sofa is placed, moved into place and committed
// in PaintUI, and closing the bag saves it (bag cmd 6), which the server keeps with its place; a
// yard gnome is refused in the lobby; a photo album keeps the photo put in it; a paint's find
// that the gold does not cover takes no power.
public class PaintTests
{
    [Fact]
    public void SofaPlacedCommittedAndSaved()
    {
        Home.AtHome();
        BagItem sofa = BagMgr.i.GetDataByItemId("40b00101") ?? Home.Buy("40b00101");
        BagItem gnome = BagMgr.i.GetDataByItemId("40300102") ?? Home.Buy("40300102");
        int mark = GameRun.Log.Length;

        MenuUI.i.OnClickMainButton();
        MenuUI.i.OnClickPaint();
        Assert.True(GameRun.Until(() => BagUI.i != null && BagUI.IsOpen));

        // The gnome belongs to the yard: refused here, left in the bag.
        Home.ClickCell(gnome);
        GameRun.Frames(5);
        Assert.Equal(Location.None, gnome.location);
        Assert.Null(UIParent.GetUI<PaintUI>());

        Home.ClickCell(sofa);
        Assert.True(GameRun.Until(() => UIParent.GetUI<PaintUI>() != null));
        GameRun.Frames(5);
        UIParent.GetUI<PaintUI>().SendMessage("OnClickCommit");
        GameRun.Frames(5);
        Assert.Equal(Location.Lobby, sofa.location);
        Assert.Null(UIParent.GetUI<PaintUI>());

        BagUI.i.OnClickClose(null);
        Assert.True(GameRun.Until(() => Home.Sent(mark, "bag", "6") == 1));
        Assert.True(GameRun.Until(() => ServerItem(sofa.key)?["location"]?.ToString() == ((int)Location.Lobby).ToString()));
        Assert.Equal("0", ServerItem(gnome.key)?["location"]?.ToString() ?? "0");

        // Tapped in the furniture bag, it is taken back (its editor's back button), which leaves the
        // room's middle clear for what the later tests set down: in the bag again, here and on the server.
        MenuUI.i.OnClickPaint();
        Assert.True(GameRun.Until(() => BagUI.i != null && BagUI.IsOpen));
        mark = GameRun.Log.Length;
        Home.Tap(GameHelper.GetPaintMgr().GetPaintItemTransform(sofa).gameObject);
        Assert.True(GameRun.Until(() => UIParent.GetUI<PaintUI>() != null));
        UIParent.GetUI<PaintUI>().SendMessage("OnClickBack");
        GameRun.Frames(5);
        Assert.Equal(Location.None, sofa.location);
        BagUI.i.OnClickClose(null);
        Assert.True(GameRun.Until(() => Home.Sent(mark, "bag", "6") == 1 && ServerItem(sofa.key)?["location"]?.ToString() == "0"));
        MenuUI.i.MenuClose();
        GameRun.Frames(10);
    }

    // A photo album placed as the sofa is and tapped by its owner: the phone's picker gives a
    // photo, uploaded (file cmd 3) and kept on the album's bag entry (album_img_path, _ver), so the
    // album holds it again after switching account and signing in again, and a tap shows it.
    [Fact]
    public void AlbumPhotoKeptAfterSigningInAgain()
    {
        Home.AtHome();
        BagItem album = BagMgr.i.GetDataByItemId("41000101") ?? Home.Buy("41000101");
        MenuUI.i.OnClickMainButton();
        MenuUI.i.OnClickPaint();
        Assert.True(GameRun.Until(() => BagUI.i != null && BagUI.IsOpen));
        Home.ClickCell(album);
        Assert.True(GameRun.Until(() => UIParent.GetUI<PaintUI>() != null));
        GameRun.Frames(5);
        UIParent.GetUI<PaintUI>().SendMessage("OnClickCommit");
        GameRun.Frames(5);
        int mark = GameRun.Log.Length;
        BagUI.i.OnClickClose(null);
        Assert.True(GameRun.Until(() => Home.Sent(mark, "bag", "6") == 1));
        MenuUI.i.MenuClose();
        GameRun.Frames(10);

        FamilyTests.PickPhoto(() => GameHelper.GetPaintMgr().GetPaintItemTransform(album).GetComponent<PaintItemSrc>().CallOnTap());
        Assert.True(GameRun.Until(() => album.photoVer == 1));
        string photo = album.photoAlbumImgPath;

        AccountTests.SignInAgain();
        Home.AtHome();
        album = BagMgr.i.GetDataByItemId("41000101");
        Assert.Equal(photo, album.photoAlbumImgPath);
        Assert.Equal(1, album.photoVer);

        // Tapped again, the album shows the kept photo in the viewer.
        GameHelper.GetPaintMgr().GetPaintItemTransform(album).GetComponent<PaintItemSrc>().CallOnTap();
        Assert.True(GameRun.Until(() => UIParent.GetUI<PictureViewUI>() != null));
        PictureViewUI view = UIParent.GetUI<PictureViewUI>();
        Assert.Equal(System.IO.Path.GetFileName(photo), view.mTexture.mainTexture.name);
        view.OnClickClose();
        GameRun.Frames(2);
    }

    // A find that the gold does not cover (the test's own call leaves it short) is refused before
    // any request, and takes no power.
    [Fact]
    public void FindShortOfGoldTakesNoPower()
    {
        Home.AtHome();
        BagItem paint = BagMgr.i.GetDataByItemId("40300170") ?? Home.Buy("40300170");
        int gold = ShopTests.Gold;
        ShopTests.GoldSetTo(paint.std.paintFindLevel[0].cost - 1);
        int power = UserMgr.i.MyUserData.Power;
        Assert.True(power >= 1);
        FindCoinCtrl coin = new GameObject("find_coin").AddComponent<FindCoinCtrl>();
        coin.SetData(paint.key);
        coin.CallOnTap();
        Assert.True(GameRun.Until(() => UIParent.GetUI<FindPaintUI>() != null));
        FindPaintUI ui = UIParent.GetUI<FindPaintUI>();
        int mark = GameRun.Log.Length;
        ShopTests.Part<UIGrid>(ui, "attrGrid").transform.GetChild(0).GetComponent<FindAttr>().OnClick();
        Assert.Equal(LocalLang.POOR_GOLD, PlayerSteps.ClickTipOK());
        Assert.Equal(power, UserMgr.i.MyUserData.Power);
        Assert.Equal(0, Home.Sent(mark, "bag", "7"));
        ui.OnClickClose();
        Object.Destroy(coin.gameObject);
        ShopTests.GoldSetTo(gold);
    }

    private static JsonNode ServerItem(string key)
    {
        return GameRun.Send("{\"msg\":\"bag\",\"cmd\":\"1\",\"t_user_id\":" + UserMgr.i.MyUserId + "}")?["bag_data"]?["bag_data_json"]?[key];
    }
}
