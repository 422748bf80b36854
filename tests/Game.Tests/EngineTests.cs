using UnityEngine;
using Xunit;

// The engine stand-in's data kept with the resources: the views' field places and array sizes, and
// the scenes' own components, as the game's own code meets them from MainUI.
public class EngineTests
{
    [Fact]
    public void MainUIWakesWithItsBadgesInTheirPanel()
    {
        GameRun.Player();
        Assert.True(MainUI.i.gameObject.activeInHierarchy);
        Assert.True(MainUI.i.userUI.gameObject.activeInHierarchy);
        Assert.True(UIParent.GetUI<MenuUI>().gameObject.activeInHierarchy);

        // The double-exp badge hides with its own container in the buff panel, not the view.
        MainUI.i.DoubleExp(false);
        Assert.False(MainUI.i.mBtnDoubleExp.transform.parent.gameObject.activeSelf);
        Assert.True(MainUI.i.buffGrid.gameObject.activeInHierarchy);
        Assert.True(MainUI.i.gameObject.activeInHierarchy);
    }
}
