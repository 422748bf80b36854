/*
 * Bottom-layer panel that shows the current and maximum ball play counts. Opening it hides the
 * main UI's top-left anchor and closing it shows that anchor again, so OpenUI and CloseUI are
 * meant to be used as a pair.
 */
using UnityEngine;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;

public class PlayBallUI : YxBaseUI {

    private static PlayBallUI _i;
    public UILabel lblMax;
    public UILabel lblCurr;


    public static PlayBallUI i
    {
        get 
        {
            return _i;
        }
    }

    public static void OpenUI()
    {
        UIParent.AddUIToLayer<PlayBallUI>(UILayerDef.BottomLayer);
        if (UIParent.GetUI<MainUI>() != null)
        {
            UIParent.GetUI<MainUI>().LeftTopAnchor.SetActive(false);
        }
    }

    public void CloseUI()
    {
        UIParent.RemoveUI<PlayBallUI>();
        if (UIParent.GetUI<MainUI>() != null)
        {
            UIParent.GetUI<MainUI>().LeftTopAnchor.SetActive(true);
        }
    }


	void Awake () {
        // Stores this instance in the static accessor so other code can reach it through
        // PlayBallUI.i and push counts with UpdateBallCount.
        _i = this;
        InitUI();
	}

    public override void FreshLanguage()
    {
        base.FreshLanguage();
        GameTool.SetUILabelFont(new UILabel[] { lblMax, lblCurr });
    }

    void InitUI()
    {
        lblMax.text = UserMgr.i.MyUserData.MaxBallPlayCount.ToString();
        lblCurr.text = "0";
    }

    public void UpdateBallCount(int curr,int max)
    {
        lblMax.text = max.ToString();
        lblCurr.text = curr.ToString();
    }
}
