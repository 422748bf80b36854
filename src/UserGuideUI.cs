/*
 * Drives a tutorial overlay that dims the screen with four strips around a clickable rectangle,
 * points at that rectangle with an animated arrow or finger sprite, and shows notice text. OpenUI
 * loads the prefab onto the top UI layer, records the instance in the static field and stores the
 * requested mode, which Start then reads to show either the guide panel or the first-visit welcome
 * panel. For each guide step, SetColliderSize first stops the finger's tween, then sizes and
 * places the strips from an attach mode and offsets, then passes the rectangle's centre to the
 * private SetFingerPosition. SetFingerPosition rotates and places the finger and starts a
 * ping-pong TweenPosition through AddTweenMoveVer or AddTweenMoveHor. SetNoticeLabel can then show
 * text, either in the fixed notice panel or in a small panel placed next to the finger.
 */
using UnityEngine;

using Com.Zalsafen.Common.Logic;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Const;
using Com.Zalsafen.Common.Const;
using Com.Zalsafen.Common.Tool;


public class UserGuideUI : YxBaseUI
{


    /// <summary>
    /// Design resolution of the layout. ScreenHeight is the full height given to the left and right
    /// strips, and the divisor that turns device pixels into layout units. The literals 1024 and
    /// 768 in the public SetFingerPosition have the same values.
    /// </summary>
    private const int ScreenWidth = 1024;
    private const int ScreenHeight = 768;

    /// <summary>
    /// Timing for every finger tween set up by AddTweenMoveVer and AddTweenMoveHor: a 0.2 s wait,
    /// then 1 s for each leg of the ping-pong.
    /// </summary>
    private float fDelay = 0.2f;
    private float fDuration = 1f;

    private const float offSet = 0.2f;

    /// <summary>
    /// Read only in Awake. No shown code changes it, so the strips start fully opaque; false would
    /// set alpha 0.01, which leaves them nearly invisible but still present.
    /// </summary>
    private bool IsNeedDisplayBg = true;


    #region UI元素

    /// <summary>
    /// The four dimming strips that frame the highlighted rectangle. SetColliderSize gives each one
    /// a width, a height and a local position on every step.
    /// </summary>
    public UISprite topSprite;
    public UISprite leftSprite;
    public UISprite rightSprite;
    public UISprite bottomSprite;

    /// <summary>
    /// spriteFinger only has its sprite name switched between "arrow" and "finger". fingerTrans is
    /// the transform that is rotated and moved, and it carries the TweenPosition that animates it.
    /// </summary>
    public UISprite spriteFinger;
    public UISprite areaMaskSprite;
    public Transform fingerTrans;
    public UILabel skipBtnName;

    /// <summary>
    /// notciLabel sits in noticePanel, the fixed notice area. smallNoticeLabel sits in smallPanel,
    /// which is moved to 100 units right of and 50 below the finger's position.
    /// </summary>
    public UILabel notciLabel;
    public GameObject noticePanel;
    public UILabel smallNoticeLabel;
    public Transform smallPanel;
    public Transform enterNoticePanel;

    /// <summary>
    /// guidePanel (strips and finger) and enterNoticePanel (welcome text) are shown one at a time;
    /// Start, InitNoticeUI and SetColliderSize switch between them.
    /// </summary>
    public Transform guidePanel;
    public UILabel enterNoticeTitle;
    public UILabel enterNoticeContent;

    #endregion


    /// <summary>
    /// Set by OpenUI to the panel added to the UI layer, and cleared in OnDestroy. Start reads
    /// mType through this field rather than through this, so it must hold the live panel by the
    /// time Start runs.
    /// </summary>
    static UserGuideUI ins = null;
    public static UserGuideUI i
    {
        get
        {
            // With no live panel, either because OpenUI has not run or because OnDestroy cleared
            // the field, this builds an instance with new rather than loading it from the prefab.
            if (null == ins)
            {
                ins = new UserGuideUI();
            }
            return ins;
        }
    }


    /// <summary>
    /// Call this function in UI Logic Script
    /// </summary>
    public static void OpenUI(E_GUIDE_UI_TYPE eType = E_GUIDE_UI_TYPE.E_GUIDE)
    {

        // Loads the panel prefab from the path UIConst builds for "GuideUI". If the load returns
        // null, OpenUI returns without adding anything, and ins and mType stay as they were.
        GameObject prefab = UnityTools.GetResources<GameObject>(UIConst.GetUIPath("GuideUI"), true);
        if (null == prefab)
        {
            return;
        }

        prefab.transform.localPosition = Vector3.zero;
        prefab.name = "GuideUI";


        // The returned component becomes the shared instance. mType is assigned only after the
        // panel is added, which works because Unity calls Start later than Awake.
        ins = UIParent.AddUIToLayer<UserGuideUI>(UILayerDef.TopLayer, prefab.transform);

        ins.mType = eType;


    }


    /// <summary>
    /// The mode chosen in OpenUI (E_GUIDE by default). It is hidden in the Inspector because it is
    /// set from code, and Start reads it once.
    /// </summary>
    [HideInInspector]
    public E_GUIDE_UI_TYPE mType;

    /// <summary>
    /// Calls the base refresh, then applies the current language font to all five text labels.
    /// Start calls it before any text is assigned.
    /// </summary>
    public override void FreshLanguage()
    {
        base.FreshLanguage();
        GameTool.SetUILabelFont(new UILabel[] { notciLabel, smallNoticeLabel, enterNoticeTitle, enterNoticeContent,skipBtnName });
    }

    void Awake()
    {
        // Applies the same alpha to all four strips before Start runs.
        float footAlpha = IsNeedDisplayBg ? 1f : 0.01f;// 可配置
        topSprite.alpha = footAlpha;
        leftSprite.alpha = footAlpha;
        rightSprite.alpha = footAlpha;
        bottomSprite.alpha = footAlpha;
    }

    // Use this for initialization
    void Start()
    {

        FreshLanguage();
        // E_GUIDE shows the strips and finger. E_GUIDE_FIRST_NOTICE shows the welcome panel
        // instead, which waits for OnClickBtnInEnterNotice. Both modes set the skip button's text
        // to the same string.
        switch (ins.mType)
        {
            case E_GUIDE_UI_TYPE.E_GUIDE:

                guidePanel.gameObject.SetActive(true);
                enterNoticePanel.gameObject.SetActive(false);
                skipBtnName.text = LocalLang.SKIP_GUIDE;
                break;
            case E_GUIDE_UI_TYPE.E_GUIDE_FIRST_NOTICE:
                InitNoticeUI();
                skipBtnName.text = LocalLang.SKIP_GUIDE;
                break;
            // For any other mode, neither panel is switched and the skip label keeps its prefab
            // text.
            default:
                break;
        }

    }

    public void CloseUI()
    {
        // Removes the panel through UIParent; the removal leads to OnDestroy, which clears the
        // shared instance.
        UIParent.RemoveUI<UserGuideUI>();
    }

    public void SkipGuide()
    {
        // Sets the manager's skip flag before TaskLogic is told to skip, so any code TaskLogic
        // runs can already see it. The gift queue is advanced only after the panel has been
        // removed.
        UserGuideMgr.i.bIsSkip = true;
        GetLogic<TaskLogic>().SkipGuide();
        CloseUI();
		GiftMgr.i.DealNextGift();	
    }


    /// <summary>
    /// 初始化用户第一次进来时欢迎界面
    /// </summary>
    public void InitNoticeUI()
    {
        guidePanel.gameObject.SetActive(false);
        enterNoticePanel.gameObject.SetActive(true);
        enterNoticeTitle.text = LocalLang.WELCOME_GO_HOME;

        // The welcome text is filled with the main pet's nickname, so the user data and its main
        // pet must already be loaded when this runs.
        enterNoticeContent.text = string.Format(LocalLang.UR_PET_LIVE_IN_UR_HOUSE, UserMgr.i.MyUserData.m_MainPetData.m_NickName);

    }

    /// <summary>
    /// 用户第一次接受消息按钮回调函数
    /// </summary>
    public void OnClickBtnInEnterNotice()
    {

        // Hides both panels and advances the guide manager by one step. The strips and finger come
        // back when the next step calls SetColliderSize, which reactivates guidePanel.
        enterNoticePanel.gameObject.SetActive(false);
        guidePanel.gameObject.SetActive(false);
        UserGuideMgr.i.DoNextStep();
    }

    /// <summary>
    /// 设置小黑框大小以及点击区域
    /// </summary>
    /// <param name="height"></param>
    /// <param name="width"></param>
    public void SetColliderSize(float height, float width,int direction, int attach, int offsetX,int offsetY, int arrowOffset, int arrowType)
    {

        // Does nothing unless all four strips and the finger transform are assigned. Because of
        // this check, ClearTweenMove below can use fingerTrans safely.
        if (null == topSprite || null == bottomSprite || null == leftSprite || null == rightSprite || null == fingerTrans)
        {
            return;
        }

        // Covers a step that arrives while the welcome panel is up or after
        // OnClickBtnInEnterNotice hid both panels: the guide panel is shown and the welcome panel
        // is hidden.
        if (!guidePanel.gameObject.activeSelf)
        {
            guidePanel.gameObject.SetActive(true);
            enterNoticePanel.gameObject.SetActive(false);
        }
        
        // Stops the finger's current tween before anything moves. Otherwise the old ping-pong
        // would keep driving the finger while a new position is set, and the new tween would start
        // from a position the old one had moved.
        ClearTweenMove();
		
        //这个系数调整，屏幕与UI的比例
        float vRateH = Constants.screenHeight / (float)ScreenHeight;

        // Sizes are in layout units: screen size divided by vRateH. For example, a 2048×1536
        // screen gives vRateH 2, so the layout is 1024 wide and 768 high. In every case, left
        // starts at x=0 and spans the full height, top starts at x=left.width, right starts at
        // left.width+width, and the hole is width wide between them. Only the rules for left.width
        // and top.height differ. The int casts truncate fractional sizes.
        switch (attach)
        {
            // The hole's left edge is offsetX from the horizontal centre. offsetY is measured up
            // from the bottom: top.height = layout height − offsetY, and the bottom strip is
            // offsetY − height tall.
            case 6://左下角
            {
                leftSprite.width = (int)(Constants.screenWidth / 2f / vRateH + offsetX);
                leftSprite.height = ScreenHeight;
                leftSprite.transform.localPosition = new Vector3(0, 0, 0);
                
                topSprite.width = (int)width;
                topSprite.height = (int)(Constants.screenHeight / vRateH - offsetY);
                topSprite.transform.localPosition = new Vector3(leftSprite.width, 0, 0);
                
                rightSprite.width = (int)(Constants.screenWidth / vRateH - leftSprite.width - width);
                rightSprite.height = ScreenHeight;
                rightSprite.transform.localPosition = new Vector3(leftSprite.width + width, 0, 0);
                
                bottomSprite.width = (int)width;
                bottomSprite.height = (int)(Constants.screenHeight / vRateH - topSprite.height - height);
                bottomSprite.transform.localPosition = new Vector3(leftSprite.width, -(Constants.screenHeight / vRateH - offsetY + height), 0);
            }
                break;
            // Same vertical rule as case 6, but offsetX is the plain distance from the left edge.
            case 7://右下
            {
                leftSprite.width = offsetX;
                leftSprite.height = ScreenHeight;
                leftSprite.transform.localPosition = new Vector3(0, 0, 0);
                
                topSprite.width = (int)width;
                topSprite.height = (int)(Constants.screenHeight / vRateH - offsetY);
                topSprite.transform.localPosition = new Vector3(leftSprite.width, 0, 0);
                
                rightSprite.width = (int)(Constants.screenWidth / vRateH - leftSprite.width - width);
                rightSprite.height = ScreenHeight;
                rightSprite.transform.localPosition = new Vector3(leftSprite.width + width, 0, 0);
                
                bottomSprite.width = (int)width;
                bottomSprite.height = (int)(Constants.screenHeight / vRateH - topSprite.height - height);
                bottomSprite.transform.localPosition = new Vector3(leftSprite.width, -(Constants.screenHeight / vRateH - offsetY + height), 0);
            }
                break;
                
            // offsetX is taken from the right edge and is expected to be negative. Example: layout
            // width 1024, offsetX −300, width 200 gives left 724 and right 100. Vertically it is
            // the same as case 6.
            case 8://左上
            {
                leftSprite.width = (int)(Constants.screenWidth / vRateH + offsetX);
                leftSprite.height = ScreenHeight;
                leftSprite.transform.localPosition = new Vector3(0, 0, 0);
                
                topSprite.width = (int)width;
                topSprite.height = (int)(Constants.screenHeight / vRateH - offsetY);
                topSprite.transform.localPosition = new Vector3(leftSprite.width, 0, 0);
                
                rightSprite.width = (int)(-offsetX - width);
                rightSprite.height = ScreenHeight;
                rightSprite.transform.localPosition = new Vector3(leftSprite.width + width, 0, 0);
                
                bottomSprite.width = (int)width;
                bottomSprite.height = (int)(Constants.screenHeight / vRateH - topSprite.height - height);
                bottomSprite.transform.localPosition = new Vector3(leftSprite.width, -(Constants.screenHeight / vRateH - offsetY + height), 0);
            }
                break;
            // offsetX comes from the left edge, and offsetY shifts the hole's top from the
            // vertical centre. Example: height 768, offsetY 100 gives top.height |384 − 100| =
            // 284, and the bottom strip sits at y = −(284 + height).
            case 4://左
            {
                leftSprite.width = offsetX;
                leftSprite.height = ScreenHeight;
                leftSprite.transform.localPosition = new Vector3(0, 0, 0);
                
                topSprite.width = (int)width;
                topSprite.height = (int)Mathf.Abs(Constants.screenHeight / vRateH / 2f - offsetY);
                topSprite.transform.localPosition = new Vector3(leftSprite.width, 0, 0);
                
                rightSprite.width = (int)(Constants.screenWidth / vRateH - leftSprite.width - width);
                rightSprite.height = ScreenHeight;
                rightSprite.transform.localPosition = new Vector3(leftSprite.width + width, 0, 0);
                
                bottomSprite.width = (int)width;
                bottomSprite.height = (int)(Constants.screenHeight / vRateH - topSprite.height - height);
                bottomSprite.transform.localPosition = new Vector3(leftSprite.width, -(topSprite.height + height), 0);
            }
                break;
            // Right-edge horizontal rule as in case 8 (negative offsetX), and the same centred
            // vertical rule as case 4.
            case 5://右
            {
                leftSprite.width = (int)(Constants.screenWidth / vRateH + offsetX);
                leftSprite.height = ScreenHeight;
                leftSprite.transform.localPosition = new Vector3(0, 0, 0);
                
                topSprite.width = (int)width;
                topSprite.height = (int)Mathf.Abs(Constants.screenHeight / vRateH / 2f - offsetY);
                topSprite.transform.localPosition = new Vector3(leftSprite.width, 0, 0);
                
                rightSprite.width = (int)(-offsetX - width);
                rightSprite.height = ScreenHeight;
                rightSprite.transform.localPosition = new Vector3(leftSprite.width + width, 0, 0);
                
                bottomSprite.width = (int)width;
                bottomSprite.height = (int)(Constants.screenHeight / vRateH - topSprite.height - height);
                bottomSprite.transform.localPosition = new Vector3(leftSprite.width, -(topSprite.height + height), 0);
            }
                break;
            
            // The hole's left edge is offsetX from the horizontal centre. top.height is −offsetY,
            // so offsetY is a negative distance measured down from the top.
            case 1://上
            {
                leftSprite.width = (int)(Constants.screenWidth / vRateH / 2f + offsetX);
                leftSprite.height = ScreenHeight;
                leftSprite.transform.localPosition = new Vector3(0, 0, 0);
                
                topSprite.width = (int)width;
                topSprite.height = -offsetY;
                topSprite.transform.localPosition = new Vector3(leftSprite.width, 0, 0);
                
                rightSprite.width = (int)(Constants.screenWidth / vRateH - leftSprite.width - width);
                rightSprite.height = ScreenHeight;
                rightSprite.transform.localPosition = new Vector3(leftSprite.width + width, 0, 0);
                
                bottomSprite.width = (int)width;
                bottomSprite.height = (int)(Constants.screenHeight / vRateH - topSprite.height - height);
                bottomSprite.transform.localPosition = new Vector3(leftSprite.width, -(Constants.screenHeight / vRateH + offsetY + height), 0);
                
            }
                break;
            // offsetX is the distance from the left edge. The vertical rule is the same as case 1,
            // with top.height = −offsetY.
            case 3://下
            {
                leftSprite.width = offsetX;
                leftSprite.height = ScreenHeight;
                leftSprite.transform.localPosition = new Vector3(0, 0, 0);
                
                topSprite.width = (int)width;
                topSprite.height = -offsetY;
                topSprite.transform.localPosition = new Vector3(leftSprite.width, 0, 0);
                
                rightSprite.width = (int)(Constants.screenWidth / vRateH - leftSprite.width - width);
                rightSprite.height = ScreenHeight;
                rightSprite.transform.localPosition = new Vector3(leftSprite.width + width, 0, 0);

                bottomSprite.width = (int)width;
                bottomSprite.height = (int)(Constants.screenHeight / vRateH - topSprite.height - height);
                bottomSprite.transform.localPosition = new Vector3(leftSprite.width, -(Constants.screenHeight / vRateH + offsetY + height), 0);

            }
                break;
             // The horizontal rule is the same as case 8 (negative offsetX from the right edge).
             // The vertical rule is the same as case 1.
             case 2://居中带偏移
            {
                leftSprite.width = (int)(Constants.screenWidth / vRateH + offsetX);
                leftSprite.height = ScreenHeight;
                leftSprite.transform.localPosition = new Vector3(0, 0, 0);
                
                topSprite.width = (int)width;
                topSprite.height = -offsetY;
                topSprite.transform.localPosition = new Vector3(leftSprite.width, 0, 0);
                
                rightSprite.width = (int)(Constants.screenWidth / vRateH - leftSprite.width - width);
                rightSprite.height = ScreenHeight;
                rightSprite.transform.localPosition = new Vector3(leftSprite.width + width, 0, 0);
                
                bottomSprite.width = (int)width;
                bottomSprite.height = (int)(Constants.screenHeight / vRateH - topSprite.height - height);
                bottomSprite.transform.localPosition = new Vector3(leftSprite.width, -(Constants.screenHeight / vRateH + offsetY + height), 0);
                
            }
                break;
            // The hole's left edge is offsetX from the horizontal centre, and the vertical rule is
            // the same as case 4.
            case 9://左上满屏 但是 往下移动之后居中
            {
                leftSprite.width = (int)(Constants.screenWidth / vRateH / 2f + offsetX);
                leftSprite.height = ScreenHeight;
                leftSprite.transform.localPosition = new Vector3(0, 0, 0);
                
                topSprite.width = (int)width;
                topSprite.height = (int)Mathf.Abs(Constants.screenHeight / vRateH / 2f - offsetY);
                topSprite.transform.localPosition = new Vector3(leftSprite.width, 0, 0);
                
                rightSprite.width = (int)(Constants.screenWidth / vRateH - leftSprite.width - width);
                rightSprite.height = ScreenHeight;
                rightSprite.transform.localPosition = new Vector3(leftSprite.width + width, 0, 0);
                
                bottomSprite.width = (int)width;
                bottomSprite.height = (int)(Constants.screenHeight / vRateH - topSprite.height - height);
                bottomSprite.transform.localPosition = new Vector3(leftSprite.width, -(topSprite.height + height), 0);
            }
                break;
            // Unknown attach values leave the strips as the previous step placed them, so the
            // finger is placed from those old positions.
            default:
                break;
        }

        // right.x equals left.width + width, so FingerX is the hole's horizontal centre. For
        // example, left 100 and width 200 give 300 − 100 = 200. When the bottom strip sits
        // directly under the hole, FingerY is likewise the hole's vertical centre.
        float FingerX =rightSprite.transform.localPosition.x - width / 2 ;
        float FingerY = bottomSprite.transform.localPosition.y + height / 2 ;


        // The private overload below turns the centre, the hole size and the direction into a
        // finger pose and a tween.
        SetFingerPosition(FingerX, FingerY, height, width, direction, arrowOffset,arrowType);


    }

    public void SetAreaMaskPos(float posX, float posY, float width, float height)
    {

    }

    /// <summary>
    /// Places the finger by world position. It then rewrites the from/to of a TweenPosition that is
    /// already on the finger, but it neither adds nor enables one. If no TweenPosition exists, only
    /// the position changes. The local position is logged before and after through the error log.
    /// </summary>
    public void SetFingerPosition(Vector3 vPos,E_FINGER_DIRECTION eType)
    {
        
        if (null == fingerTrans)
        {
            return;
        }
        fingerTrans.position = vPos;
        TweenPosition tweenPos = fingerTrans.gameObject.GetComponent<TweenPosition>();

        DebugTool.LogError(new object[] { "first= =================", fingerTrans.localPosition });
        // The endpoints are computed from the local position that results from the world position,
        // using fixed 1024 and 768 shifts.
        switch (eType)
        {
            case E_FINGER_DIRECTION.E_LEFT://重新设置对话框位置
                if (tweenPos != null)
                {
                    // Example: local x 300 gives |300 − 70| = 230, so the tween moves from x 250
                    // to x 230. The y value is local y − 768 + 80 at both ends.
                    tweenPos.from = new Vector3(Mathf.Abs(fingerTrans.localPosition.x - 50 - 20) + 20 , fingerTrans.localPosition.y - 768 + 80, 0);
                    tweenPos.to = new Vector3(Mathf.Abs(fingerTrans.localPosition.x - 50 - 20) , fingerTrans.localPosition.y - 768 + 80, 0);
                }
                break;
            case E_FINGER_DIRECTION.E_DOWN:
                if (tweenPos != null)
                {
                    // x is mirrored as |x − 1024|, and y is negated. The tween goes from 25 units
                    // past −y back to −y, and the small notice panel is placed from the start
                    // point.
                    tweenPos.from = new Vector3(Mathf.Abs(fingerTrans.localPosition.x-1024), -fingerTrans.localPosition.y +5 + 20, 0);
                    tweenPos.to = new Vector3(Mathf.Abs(fingerTrans.localPosition.x-1024), -fingerTrans.localPosition.y, 0);
                    ResetNoticeLabelPos(tweenPos.from);
                }
                break;
            case E_FINGER_DIRECTION.E_UP:
                if (tweenPos != null)
                {
                    // Keeps x and y but forces z to 0. The tween then rises 10 units from local y
                    // − 768, and the small notice panel follows the start point.
                    fingerTrans.localPosition = new Vector3(fingerTrans.localPosition.x,fingerTrans.localPosition.y,0);
                    tweenPos.from = new Vector3(fingerTrans.localPosition.x, fingerTrans.localPosition.y - 768, 0);
                    tweenPos.to = new Vector3(fingerTrans.localPosition.x, fingerTrans.localPosition.y - 768 + 10, 0);
                    ResetNoticeLabelPos(tweenPos.from);
                }
                break;
                
            default:
                break;
        }
        DebugTool.LogError(new object[] { "lastLocalPos= =================", fingerTrans.localPosition });

    }

    /// <summary>
    /// 设置小手位置
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <param name="direction">小手方向</param>
    void SetFingerPosition(float x, float y, float height, float width, int direction, int arrowOffset, int arrowType)
    {


        // Without the finger transform there is nothing to place or animate.
        if (null == fingerTrans)
        {
            return;
        }

        // Picks the sprite: "arrow" for 0 and 1, "finger" for 2. Any other value keeps the current
        // sprite name.
        switch (arrowType)
        {

            case 0:
                spriteFinger.spriteName = "arrow";
                fingerTrans.localRotation = Quaternion.Euler(Vector3.zero);
                break;
            case 1:
                spriteFinger.spriteName = "arrow";
                fingerTrans.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
                break;
            case 2:
                spriteFinger.spriteName = "finger";
                fingerTrans.localRotation = Quaternion.Euler(new Vector3(0, 0, 180));
                break;
        }

        //先重置为0
        fingerTrans.localRotation = Quaternion.Euler(Vector3.zero);

        switch (direction)
        {
            // Puts the finger at the hole's bottom edge (centre y − height/2), moved by
            // arrowOffset. Example: y −334, height 100, arrowOffset −10 gives y −394. The arrow is
            // turned 180°, while the finger sprite (arrowType 2) keeps the zero rotation set
            // above. The finger then ping-pongs between −394 and −344.
            case 1:

                Vector3 fingerDown = new Vector3(x,(y - height/2) + arrowOffset);
               
               
                if (arrowType != 2)
                {
                    fingerTrans.localRotation = Quaternion.Euler(0, 0, 180);
                }
                else
                {
                    Quaternion.Euler(Vector3.zero);
                }
               
                fingerTrans.localPosition = fingerDown;

                AddTweenMoveVer(E_FINGER_DIRECTION.E_UP);
                break;
            // Puts the finger at the hole's top edge plus arrowOffset. The arrow keeps 0° and the
            // finger sprite is turned 180°. The tween moves down 50 and back.
            case 2:

	                Vector3 fingerPos = new Vector3(x, y + height / 2 + arrowOffset, 0);
                if (arrowType != 2)
                {
                    fingerTrans.localRotation = Quaternion.Euler(Vector3.zero);
                }
                else
                {
                    fingerTrans.localRotation = Quaternion.Euler(0, 0, 180);
                }
	
                fingerTrans.localPosition = fingerPos;

                AddTweenMoveVer(E_FINGER_DIRECTION.E_DOWN);
                break;
            // Puts the finger at the hole's right edge plus arrowOffset. The arrow is turned −90°
            // and the finger sprite 50°. E_LEFT makes the tween go to x + 50.
            case 3:
                Vector3 fingerGo = new Vector3(x + width / 2 + arrowOffset, y, 0);

                if (arrowType != 2)
                {
                    fingerTrans.localRotation = Quaternion.Euler(new Vector3(0, 0, -90));
                }
                else
                {
                    fingerTrans.localRotation = Quaternion.Euler(new Vector3(0, 0, 50));
                }
	
                fingerTrans.localPosition = fingerGo;

                AddTweenMoveHor(E_FINGER_DIRECTION.E_LEFT);
                break;
            // Puts the finger at the hole's left edge plus arrowOffset. The arrow is turned 90°
            // and the finger sprite −140°. E_RIGHT makes the tween go to x − 50.
            case 4:
                Vector3 fingerLeft = new Vector3(x-width / 2 + arrowOffset, y, 0);


                if (arrowType != 2)
                {
                    fingerTrans.localRotation = Quaternion.Euler(new Vector3(0, 0, 90));
                }
                else
                {
                    fingerTrans.localRotation = Quaternion.Euler(new Vector3(0, 0, -140));
                }
	
                fingerTrans.localPosition = fingerLeft;

                AddTweenMoveHor(E_FINGER_DIRECTION.E_RIGHT);
                break;
            // Any other direction, including 0, behaves like direction 1: bottom edge, same
            // rotation and an upward tween.
            default:

                Vector3 defaultPos = new Vector3(x, (y - height / 2) + arrowOffset);


                if (arrowType != 2) {
                    fingerTrans.localRotation = Quaternion.Euler(0, 0, 180);
                } else {
                    Quaternion.Euler(Vector3.zero);
                }


                fingerTrans.localPosition = defaultPos;
                AddTweenMoveVer(E_FINGER_DIRECTION.E_UP);

                break;
        }

        DebugTool.LogError(new object[] { "fristLocalPos= =================", fingerTrans.localPosition });

    }

    /// <summary>
    /// 重置smpanel位置
    /// </summary>
    /// <param name="vPos"></param>
    private void ResetNoticeLabelPos(Vector3 vPos)
    {
        if (null == fingerTrans)
        {
            return;
        }

        // Uses the same offset as the E_FOLLOW_FINGER branch of SetNoticeLabel: 100 units right of
        // and 50 below the given point.
        smallPanel.localPosition = new Vector3(vPos.x + 100, vPos.y - 50, 0);
    }


    public void SetNoticeLabel(string strText = "", E_GUIDE_NOTICE_TYPE eType = E_GUIDE_NOTICE_TYPE.NONE)
    {
        // NONE hides both text areas. E_BOTTOM and E_FINGER behave the same, showing only the
        // fixed notice panel. Any unmatched type changes nothing.
        switch (eType)
        {
            case E_GUIDE_NOTICE_TYPE.NONE:
                noticePanel.SetActive(false);
                smallPanel.gameObject.SetActive(false);
                break;
            case E_GUIDE_NOTICE_TYPE.E_BOTTOM:
                smallPanel.gameObject.SetActive(false);
                noticePanel.SetActive(true);
                notciLabel.text = strText;
                break;
            case E_GUIDE_NOTICE_TYPE.E_FOLLOW_FINGER:
                smallPanel.gameObject.SetActive(true);
                noticePanel.SetActive(false);
                smallNoticeLabel.text = strText;
                // The small panel is placed from the finger's current local position, so call this
                // after the finger has been placed for the step. The finger's z value is kept.
                smallPanel.localPosition = new Vector3(fingerTrans.localPosition.x + 100, fingerTrans.localPosition.y - 50, fingerTrans.localPosition.z);

                break;
            case E_GUIDE_NOTICE_TYPE.E_FINGER:
                smallPanel.gameObject.SetActive(false);
                noticePanel.SetActive(true);
                notciLabel.text = strText;
                break;
        }
    }

    /// <summary>
    /// 添加上下移动
    /// </summary>
    /// <param name="eDirect"></param>
    void AddTweenMoveVer(E_FINGER_DIRECTION eDirect)
    {

        if (null == fingerTrans)
        {
            return;
        }

        // Only E_DOWN and E_UP are handled. Any other direction leaves the target at the origin,
        // so the finger would swing toward (0,0,0).
        Vector3 toPos = Vector3.zero;

        switch (eDirect)
        {
            case E_FINGER_DIRECTION.E_DOWN:

                toPos = new Vector3(fingerTrans.localPosition.x, fingerTrans.localPosition.y - 50, 0);

                break;
            case E_FINGER_DIRECTION.E_UP:
                toPos = new Vector3(fingerTrans.localPosition.x, fingerTrans.localPosition.y + 50, 0);
                break;
        }


        // Reuses the finger's TweenPosition if it has one and adds one otherwise. Both this method
        // and AddTweenMoveHor share this single component.
        TweenPosition tweenPos = fingerTrans.gameObject.GetComponent<TweenPosition>();
        if (tweenPos == null)
        {
            tweenPos = fingerTrans.gameObject.AddComponent<TweenPosition>();
        }

        //添加动画
        tweenPos.delay = fDelay;
        tweenPos.duration = fDuration;
        tweenPos.from = fingerTrans.localPosition;
        tweenPos.to = toPos;
        // The finger swings between its new position and the point 50 units away. Setting enabled
        // re-arms the tween that ClearTweenMove turned off.
        tweenPos.style = UITweener.Style.PingPong;
        tweenPos.enabled = true;
    }

    /// <summary>
    /// 添加水平移动
    /// </summary>
    /// <param name="eDirect"></param>
    void AddTweenMoveHor(E_FINGER_DIRECTION eDirect)
    {

        if (null == fingerTrans)
        {
            return;
        }

        // Only E_RIGHT (50 units left) and E_LEFT (50 units right) are handled. Any other
        // direction targets the origin.
        Vector3 toPos = Vector3.zero;

        switch (eDirect)
        {
            case E_FINGER_DIRECTION.E_RIGHT:
                toPos = new Vector3(fingerTrans.localPosition.x - 50, fingerTrans.localPosition.y, 0);
                break;
            case E_FINGER_DIRECTION.E_LEFT:
                toPos = new Vector3(fingerTrans.localPosition.x + 50, fingerTrans.localPosition.y, 0);
                break;
        }

        TweenPosition tweenPos = fingerTrans.gameObject.GetComponent<TweenPosition>();
        if (tweenPos == null)
        {
            tweenPos = fingerTrans.gameObject.AddComponent<TweenPosition>();
        }

        //添加动画
        tweenPos.delay = fDelay;
        tweenPos.duration = fDuration;
        tweenPos.from = fingerTrans.localPosition;
        tweenPos.to = toPos;
        tweenPos.style = UITweener.Style.PingPong;
        tweenPos.enabled = true;
    }

    /// <summary>
    /// 清除上下移动状态
    /// </summary>
    void ClearTweenMove()
    {
        // Disables the finger's tween but keeps it as a component, so the next AddTweenMove call
        // can reuse it. The check is on noticePanel, while the tween is read from fingerTrans.
        if (null != noticePanel)
        {
            TweenPosition tweenPos = fingerTrans.gameObject.GetComponent<TweenPosition>();
            if (tweenPos != null)
            {
                tweenPos.enabled = false;
            }
        }
    }

    void OnDestroy()
    {
        // Clears the shared instance so the static accessor no longer returns a destroyed panel.
        // OpenUI sets it again.
        ins = null;
    }
}
