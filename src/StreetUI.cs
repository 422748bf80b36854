/*
 * Drives the street screen's home-plate popup. A caller passes a plate number, its home data and a
 * screen offset. The screen then either places and fills the home info panel or, for plates under
 * 10000 or without data, shows an empty-home placeholder instead. The static accessor i lazily
 * opens the screen only while the location is Street or Race, and Awake records the instance.
 * InitUI sets up the main street widgets, adds the friend list panel (removed again in OnDestroy)
 * and initialises the home info panel. ShowHomeInfo writes StreetMgr.i.m_nCurrPlate and
 * UpdateHomeInfo reads it, so a refresh redraws the plate last shown.
 */
using UnityEngine;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Common.Const;
using Com.Zalsafen.Common.Manager;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Common.UI;

/// <summary>
/// 马路界面UI
/// </summary>
public class StreetUI : YxBaseUI
{
    #region 公共字段
    /// <summary>
    /// 空家园
    /// </summary>
    public GameObject m_gEmptyHome;
    /// <summary>
    /// 家园信息
    /// </summary>
    public GameObject m_gHomeInfo;
    public StreetMainUI mStreetMainUI;
    public UILabel labEmpty;
    #endregion

    #region 私有字段
    /// <summary>
    /// Component on m_gHomeInfo, fetched in Awake; every show, hide and data call for the home
    /// panel goes through it.
    /// </summary>
    private HomeInfoAttr mHomeInfoAttr;
    /// <summary>
    /// Local position of the home panel captured in Awake; UpdateHomeInfo moves either panel back
    /// to it.
    /// </summary>
    private Vector3 initHomeUIPos = Vector3.zero;
    /// <summary>
    /// Far off-screen local position (4000 on each axis), used to hide the empty-home placeholder
    /// without deactivating it.
    /// </summary>
    private Vector3 hidePos = Vector3.one * 4000.0f;
    #endregion

    #region 实例
    private static StreetUI _i;
    /// <summary>
    /// Reading i can create the screen as a side effect; outside the Street and Race locations,
    /// with no instance open, it returns null.
    /// </summary>
    public static StreetUI i
    {
        get
        {
            OpenUI();
            return _i;
        }
    }
    #endregion

    #region 类方法
    public static void OpenUI()
    {
        if (_i == null)
        {
            //1.当前为马路或准备状态，App运行时
            if (GlobalParameters.CurLocation == Location.Street
                || GlobalParameters.CurLocation == Location.Race)
            {
                _i = UIParent.GetUI<StreetUI>();
                // When no instance exists yet, one is added to the full-screen layer; _i is then
                // assigned by this screen's Awake rather than here.
                if (_i == null)
                {
                    UIParent.AddUIToLayer<StreetUI>(UILayerDef.FullScreenLayer);
                }
            }
        }
    }
    #endregion

    #region 实例方法
    public void OpenFrdUI()
    {
        //关闭马路图标
        UnityTools.SetActive(false, mStreetMainUI.gameObject);
        //只允许显示好友Tab
        UnityTools.SetActive(false, FrdListUI.i.mBtnTab[1], FrdListUI.i.mBtnTab[2], FrdListUI.i.m_BtnCloseList);
        //加载好友数据
        FrdMgr.i.LoadFrdData(false);
    }
    public void CloseFrdUI()
    {
        FrdMgr.i.SaveFrdToFile();
        i.GC();
    }
    /// <summary>
    /// Removes this screen and, when one is open, the sport choice screen along with it.
    /// </summary>
    public override void GC()
    {
        base.GC();
        UIParent.RemoveUI<StreetUI>();
        if (SportChooseUI.i != null)
        {
            UIParent.RemoveUI<SportChooseUI>();
        }
    }
    void Awake()
    {
        _i = this;

        mHomeInfoAttr = m_gHomeInfo.GetComponent<HomeInfoAttr>();
        initHomeUIPos = mHomeInfoAttr.transform.localPosition;
    }
    void OnDestroy()
    {
        UIParent.RemoveUI<FrdListUI>();
    }
    void Start()
    {
        StreetMgr.i.AddLoadProcess();
        InitUI();
        
        FreshLanguage();
        labEmpty.text = LocalLang.Street.STREET_TIP6;
    }
    public override void FreshLanguage()
    {
        base.FreshLanguage();
        GameTool.SetUILabelFont(labEmpty);
    }
    void InitUI()
    {
        mStreetMainUI.InitUI();
        // The friend list is the street screen's side panel (OpenFrdUI, HomeInfoAttr and
        // FrdMgr.FrdCallBack use FrdListUI.i while on the street).
        UIParent.AddUIToLayer<FrdListUI>(UILayerDef.FullScreenLayer);

        mHomeInfoAttr.InitUI();
    }
    float GetScreenPosX(float offsetX)
    {
        // Turns an offset from the left screen edge into a centred local X; with screenWidth 1280,
        // hPer 1 and offsetX 100 the result is (-640 + 100) / 1 = -540.
        return (-Constants.screenWidth / 2.0f + offsetX) / Constants.hPer;
    }
    void SetScreenPos(Transform tf, float offsetX, float offsetY = 0)
    {
        var v = new Vector3(GetScreenPosX(offsetX), offsetY * Constants.vPer, 0);
        tf.localPosition = v;
    }
    public void SetShowHomeInfoPos(Vector3 vPos, float posY)
    {
        // Setting the world position first lets the next line read the matching local X, which is
        // then moved 200 units left while Y is replaced by posY and Z by 0.
        m_gHomeInfo.transform.position = vPos;

        float posX = m_gHomeInfo.transform.localPosition.x;
        posX -= 200;
        m_gHomeInfo.transform.localPosition = new Vector3(posX, posY, 0);
    }
    public void ShowHomeInfo(int nPlate, HomeInfoData data, float offsetX, float offsetY = 0)
    {
        // Recorded before any early return, so UpdateHomeInfo later refreshes this plate even when
        // the placeholder is shown.
        StreetMgr.i.m_nCurrPlate = nPlate;

        // Plates below 10000 always get the empty-home placeholder, whatever data was passed.
        if (nPlate < 10000)
        {
            ShowEmptyHome(offsetX);
            return;
        }

        if (data == null)
        {
            ShowEmptyHome(offsetX);
            return;
        }
        HideEmptyHome();
        if (!mHomeInfoAttr.m_isShow)
        {
            mHomeInfoAttr.SetShow(true);
        }
        //设置UI
        SetScreenPos(m_gHomeInfo.transform, offsetX, offsetY);
        //数据不一致
        if (mHomeInfoAttr.GetCurrPlate() != nPlate)
        {
            //主角
            UserData user = UserMgr.i.MyUserData;
            // Data is rebound only when the panel holds another plate; for the player's own plate
            // it is built from MyUserData and the passed data is ignored.
            if (nPlate == user.nPlate)
            {
                mHomeInfoAttr.SetData(new HomeInfoData(user));
            }
            else
            {
                mHomeInfoAttr.SetData(data);
            }
        }
    }
    public void HideHomeInfo()
    {
        mHomeInfoAttr.SetShow(false);
        HideEmptyHome();
    }
    public void UpdateHomeInfo()
    {
        DebugTool.Log("更新门牌 ", StreetMgr.i.m_nCurrPlate, "的UI");

        bool isHome = true;
        bool isResp = true;
        // Fetches fresh data for the plate recorded by ShowHomeInfo. Without data the home panel
        // is hidden and the placeholder put back at the home panel's initial spot; otherwise the
        // placeholder is hidden and the panel refilled at that spot.
        HomeInfoData data = StreetMgr.i.GetHomeInfoData(StreetMgr.i.m_nCurrPlate);
        if (data == null)
        {
            //原UI是家园UI
            if (isHome)
            {
                mHomeInfoAttr.SetShow(false);
                m_gEmptyHome.transform.localPosition = initHomeUIPos;
            }
        }
        else
        {
            //原UI是空UI
            if (isResp)
            {
                //回收空UI
                HideEmptyHome();
            }
            if (isHome)
            {
                //生成家园UI
                mHomeInfoAttr.SetShow(true);
                //更新家园UI数据
                mHomeInfoAttr.SetData(data);
                m_gHomeInfo.transform.localPosition = initHomeUIPos;
            }
        }
    }

    //生成空家园
    void ShowEmptyHome(float offsetX)
    {
        //主界面隐藏
        mHomeInfoAttr.SetShow(false);

        SetScreenPos(m_gEmptyHome.transform, offsetX, 0);
    }

    //回收空家园
    void HideEmptyHome()
    {
        m_gEmptyHome.transform.localPosition = hidePos;
    }

    //返回家园
    public void OnBackHome()
    {
        // The screen destroys itself before the home scene opens; OnDestroy then removes the
        // friend list panel.
        DebugTool.Log("Back Home");
        //销毁自己
        Destroy(gameObject);
        //进入家园
        House.OpenScene();
    }

    void OnBtnClick(GameObject obj)
    {
        // Tapping the empty-home placeholder just moves it off-screen.
        if (obj == m_gEmptyHome)
        {
            HideEmptyHome();
        }
    }
    #endregion
}
