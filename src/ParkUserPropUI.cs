/*
 * Small popup shown when another player's avatar is tapped in the park, with their name and head
 * image; it hides itself after five seconds. One instance is tracked in _i. The first OpenUI loads
 * the UI asynchronously and ResCallback initialises it with the given user; later calls reuse the
 * instance and just refresh it. Requests for null or for the local user are ignored.
 */
using UnityEngine;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Common.Data;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Logic;

/// <summary>
/// 公园里点击玩家头像使用的Prop
/// </summary>
public class ParkUserPropUI : YxBaseUI
{
    /// <summary>
    /// Display time in milliseconds, compared against Environment.TickCount differences in Update.
    /// </summary>
    const int SHOW_DUAL = 5000;
    public UILabel lbName;
    public UITexture icon;

    private UserData userData;

    public GameObject goChild;

    static ParkUserPropUI _i;

    long startTickCount;
    bool show;

    public static void OpenUI(UserData userData)
    {
        if (userData == null || userData.userId == UserMgr.i.MyUserId) 
        {
            DebugTool.LogError("=================================要打开的面板数据是自己的或者为空："+userData);
            return;
        }
        if (_i == null)
        {
            // The user data travels as the load parameter and reaches ResCallback as param.
            UIParent.AddUIToLayer<ParkUserPropUI>(UILayerDef.BottomLayer, false, ResCallback, userData);
        }
        else
        {
            _i.InitData(userData);
        }
        
    }

    static public void ResCallback(string path, string name, System.Object obj, System.Object param)
    {
        ParkUserPropUI sc = (obj as GameObject).GetComponent<ParkUserPropUI>();
        sc.userData = param as UserData;
        sc.InitData(sc.userData);
    }
    
    void Awake()
    {
        _i = this;

        GameTool.SetActive(goChild, false);
    }

    public override void FreshLanguage()
    {
        base.FreshLanguage();
        GameTool.SetUILabelFont(new UILabel[] { lbName });
    }

    void InitData(UserData userData)
    {
        this.userData = userData;
        // If the pets UI exists, it is put into its non-awake state while the popup shows.
        if (UIParent.GetUI<PetsUI>()!=null)
        {
            UIParent.GetUI<PetsUI>().SetAwake(false);
        }
        Show(true);
        startTickCount = System.Environment.TickCount;
        
        // A default head is shown first; GetHeadImg replaces it only if the download returns a
        // Texture2D.
        GameTool.InitDefaultUserHeadImg(userData, icon);
        GameTool.GetHeadImg(userData, GetHeadImg, null);
        lbName.text = userData.m_NickName;
    }

    void Start()
    {

    }

    public void GetHeadImg(DownLoadData data)
    {
        if (data.obj != null && data.obj is Texture2D)
        {
            icon.mainTexture = (data.obj as Texture2D);
        }
    }

    void Update()
    {
        // For example, shown at tick 10000, it hides on the first frame after tick 15000.
        if (show && System.Environment.TickCount - startTickCount > SHOW_DUAL)
        {
            Show(false);
        }

    }

    public void Show(bool show)
    {
        this.show = show;
        // Every Show call restarts the timer, so showing it again gives a fresh five seconds.
        startTickCount = System.Environment.TickCount;
        GameTool.SetActive(goChild, show);
    }


    void OnDestroy()
    {
        // Clearing _i makes the next OpenUI load a new instance.
        _i = null;

    }

    public void OnClickIcon()
    {
        SelfInfoUI.Open(userData);
    }

}
