/*
 * Scrolls the street as two units of four house slots each. The units sit 2500 apart and leapfrog
 * each other. FixedUpdate turns StreetFG's velocity into a shift. MoveUnit moves both units, and
 * when one passes ±2500 it jumps that unit to the far side and renumbers its plates from the
 * neighbouring unit. Background layers scroll at fractions of the same shift and wrap the same
 * way, while the cloud layer drifts on its own. SetStart must run first (Start calls it) to place
 * the units and fill arrZone1/arrZone2. ChkDay swaps the day and night look when GameTool.IsDay
 * changes.
 */
using Com.Zalsafen.Common.Tool;
using UnityEngine;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Common.Const;

///**************
//【街景单元】
//***************
public class ZoneUnit : MonoBehaviour
{
    public const int UNIT_ZONE_CNT = 4;

    //***************【街景场景平移系统】***************************
    public Transform Unit1;							//1单元绝对位置
    /// <summary>
    /// Unit1 and Unit2 are moved in tfMove's local space. Their x positions always differ by
    /// m_unitX after SetStartPostion or a wrap.
    /// </summary>
    public Transform Unit2;							//2单元绝对位置
    public Transform tfMove;						//两单元均以此为原点平移

    public Transform tfSky1;						//普通天空的左边
    public Transform tfSky2;						//普通天空的右边
    public Transform cloud;
    public Transform tfCloud1;						//普通天空中云朵的左边
    public Transform tfCloud2;						//普通天空中云朵的右边
    public Transform tfRainbow;						//彩虹
    public Transform mount1;
    public Transform mount2;
    public WindMill[] windMills;
    public Transform tree1;							//远树左边
    public Transform tree2;							//远树右边
    public Texture dayBG;
    public Texture nightBG;
    public Texture dayForward;
    public Texture nightForward;
    public Texture dayShanpo;
    public Texture nightShanpo;

    //太阳
    public GameObject sun;
    public Texture sunDay;
    public Texture sunNight;

    //#流星
    public Meteor[] meteors;
    /// <summary>
    /// Entries 0 to 3 sit at 750, 250, -250 and -750 inside the unit, so that SetStartPostion's
    /// m_posX[pos] brings entry pos to the centre.
    /// </summary>
    public ZoneItem[] house1 = new ZoneItem[4];		//第一单元房子数据
    public ZoneItem[] house2 = new ZoneItem[4];		//第二单元房子数据
    /// <summary>
    /// These hold the plate numbers shown by house1 and house2, entry for entry. Higher indices
    /// hold higher plates and sit further left, so plates grow toward negative x.
    /// </summary>
    int[] arrZone1 = new int[4];
    int[] arrZone2 = new int[4];
    /// <summary>
    /// These are parallax divisors for the shift passed to DoMoveOnlyBg: sky 1/40, cloud 1/20,
    /// mountains 1/10 (PARAM3), trees 1/2. PARAM3 also scales velocity in FixedUpdate and pads the
    /// street ends in the boundary checks.
    /// </summary>
    const int PARAM_SKY = 40;
    const int PARAM_CLOUD = 20;
    const int PARAM3 = 10;
    const int PARAM4 = 2;
    const int PARAM2 = 2;

    //unit的宽度
    const float m_unitX = 2500, m_unitY = 0, m_unitZ = 0;
    /// <summary>
    /// Each background pair wraps once a piece passes ±2500.
    /// </summary>
    const float mBgSky = 2500, mBgCloud = 2500, m_bg3 = 2500, m_bg4 = 2500;
    /// <summary>
    /// The single cloud object wraps between +1000 and -1000.
    /// </summary>
    const int m_bg2a = 1000, m_bg2b = -1000;
    /// <summary>
    /// These are the Unit1 x offsets that centre house1 entry 0 to 3, indexed by the pos computed
    /// in SetStart.
    /// </summary>
    float[] m_posX = { -750, -250, 250, 750 };//默认位置

    public ZoneItem myZoneItem;
    //获取邮编号
    public int GetPostCode(int houseId)
    {
        // houseId runs 1 to 8. Ids 1–4 map to arrZone1[0..3] and 5–8 to arrZone2[0..3]. For
        // example, 6 gives arrZone2[1].
        if (houseId > 4)
            return arrZone2[houseId - 1 - 4];
        else
            return arrZone1[houseId - 1];
    }
    /// <summary>
    /// 房子批量处理脚本
    /// </summary>
    public GameObject[] allGameObjects;

    /// <summary>
    /// Holds the last applied state, so ChkDay only restyles when GameTool.IsDay flips.
    /// </summary>
    bool bIsDay = true;
    void Awake()
    {
        // Forces the initial day or night look even though bIsDay starts as true.
        ChkDay(true);
        enabled = true;
    }

    void Start()
    {
        SetStart(StreetMgr.i.m_StartPlate);
    }
    void FixedUpdate()
    {
        // Movement applies only while the facing direction is still allowed. The boundary checks
        // in SetInfoHouse1Move and SetInfoHouse2Move switch those flags off at the street ends.
        bool hasEffect = (StreetFG.i.IsHeadingRight && StreetFG.i.CanHeadRight) || (!StreetFG.i.IsHeadingRight && StreetFG.i.CanHeadLeft);
        if (hasEffect)
        {
            if (StreetFG.i.IsMoving)
            {
                // The scene moves opposite to the walker at ten times its velocity. For example, a
                // velocity of 2 gives a shift of -20 per fixed step.
                DoMoveScene(-StreetFG.i.FVelocity * PARAM3);

            }
            else
            {
                if (StreetScene.i.m_curPet != null)
                    StreetScene.i.m_curPet.Stop();
            }
        }

        if (StreetScene.i.m_curPet != null)
            StreetScene.i.m_curPet.RunOther();

        //云朵
        float fDMoveCloud;
        // Clouds always drift at -1 per step and gain -velocity while walking. After halving, that
        // is -0.5 when idle and -1.5 at velocity 2.
        if (hasEffect && StreetFG.i.IsMoving)
            fDMoveCloud = -1 - StreetFG.i.FVelocity;
        else
            fDMoveCloud = -1;
        MoveCloud(fDMoveCloud / 2, cloud, m_bg2a, m_bg2b);
    }
    /// <summary>
    /// After moving, ChkDay runs every step, but it returns early unless day and night have
    /// changed.
    /// </summary>
    void DoMoveScene(float fDeltaMoveX)
    {
        MoveUnit(fDeltaMoveX);
        DoMoveOnlyBg(fDeltaMoveX);

        ChkDay();
    }

    public void DoMoveOnlyBg(float fDeltaMoveX)
    {
        // A shift of -20 moves the sky by -0.5, the clouds by -1, the mountains by -2 and the
        // trees by -10.
        MoveBg(fDeltaMoveX / PARAM_SKY, tfSky1, tfSky2, mBgSky);
        MoveBg(fDeltaMoveX / PARAM_CLOUD, tfCloud1, tfCloud2, mBgCloud);
        MoveBg(fDeltaMoveX / PARAM3, mount1, mount2, m_bg3);
        MoveBg(fDeltaMoveX / PARAM2, tree1, tree2, m_bg4);
    }

    void ChkDay(bool isFirst = false)
    {
        bool isDay = GameTool.IsDay();

        // Returning here keeps the material and texture swaps off the per-step path.
        if (!isFirst && isDay == bIsDay)
            return;

        bIsDay = isDay;

        if (isDay)
        {
            //天空背景、远景等设定为白天贴图，云朵显示
            tfSky1.gameObject.renderer.material.mainTexture = dayBG;
            tfSky2.gameObject.renderer.material.mainTexture = dayBG;


            mount1.gameObject.renderer.material.mainTexture = dayShanpo;
            mount2.gameObject.renderer.material.mainTexture = dayShanpo;

            // sharedMaterial is changed here, so every renderer using that material is tinted, not
            // only these trees.
            tree1.gameObject.renderer.sharedMaterial.SetColor("_MainColor", new Color(1f, 1f, 1f));
            tree2.gameObject.renderer.sharedMaterial.SetColor("_MainColor", new Color(1f, 1f, 1f));

            for (int i = 0; i < windMills.Length; i++)
            {
                WindMill windMill = windMills[i];
                windMill.gameObject.SetActive(true);
            }

            tfCloud1.gameObject.SetActive(true);
            tfCloud2.gameObject.SetActive(true);

            tfRainbow.gameObject.SetActive(true);

            for (int i = 0; i < meteors.Length; i++)
            {
                Meteor met = meteors[i];
                met.gameObject.SetActive(false);
            }

            //批处理
            for (int i = 0; i < allGameObjects.Length; i++)
            {
                // Each listed object's shared material is tinted white by day and 120/255 (about
                // 0.47 grey) by night, which dims whole batches at once.
                allGameObjects[i].renderer.sharedMaterial.SetColor("_MainColor", new Color(1f, 1f, 1f));
            }

            //太阳
            sun.renderer.material.mainTexture = sunDay;
            sun.transform.localScale = Vector3.one * 1.6f;
        }
        else
        {
            //天空背景、远景等设定为黑夜贴图，云朵隐藏
            tfSky1.gameObject.renderer.material.mainTexture = nightBG;
            tfSky2.gameObject.renderer.material.mainTexture = nightBG;

            mount1.gameObject.renderer.material.mainTexture = nightShanpo;
            mount2.gameObject.renderer.material.mainTexture = nightShanpo;

            tree1.gameObject.renderer.sharedMaterial.SetColor("_MainColor", new Color(120f / 255f, 120f / 255f, 120f / 255f));
            tree2.gameObject.renderer.sharedMaterial.SetColor("_MainColor", new Color(120f / 255f, 120f / 255f, 120f / 255f));

            for (int i = 0; i < windMills.Length; i++)
            {
                WindMill windMill = windMills[i];
                windMill.gameObject.SetActive(false);
            }

            tfCloud1.gameObject.SetActive(false);
            tfCloud2.gameObject.SetActive(false);

            tfRainbow.gameObject.SetActive(false);

            for (int i = 0; i < meteors.Length; i++)
            {
                Meteor met = meteors[i];
                met.gameObject.SetActive(true);
                // Each meteor gets a random x offset rd. It then travels from (rd - 1733.1, 1000)
                // down to (rd, 0) at z -850, looping every 15 seconds.
                int rd = CommonUtils.GetRandomInt(0, 500);
                met.randomMinX = 0;
                met.randomMaxX = 500;
                met.from = new Vector3(-1733.1022f + rd, 1000f, -850);
                met.to = new Vector3(rd, 0f, -850);
                met.ResetPosition();
                met.PlayLoop(15f);
            }

            //批处理
            for (int i = 0; i < allGameObjects.Length; i++)
            {
                allGameObjects[i].renderer.sharedMaterial.SetColor("_MainColor", new Color(120f / 255f, 120f / 255f, 120f / 255f));
            }

            //太阳
            sun.renderer.material.mainTexture = sunNight;
            sun.transform.localScale = Vector3.one * 2.5f;
        }

        // The houses check day and night themselves, and are skipped while a slot or its model is
        // not loaded yet.
        for (int i = 0; i < house1.Length; i++)
        {
            if (house1[i] == null || house1[i].zoneHouse == null)
                continue;
            house1[i].zoneHouse.ChkDay();
        }

        for (int i = 0; i < house2.Length; i++)
        {
            if (house2[i] == null || house2[i].zoneHouse == null)
                continue;
            house2[i].zoneHouse.ChkDay();
        }
        //#各种特效
        WeatherMgr.i.SetWeatherEffect();
    }

    //主调和被调同样是四段
    void MoveUnit(float fDeltaMove)
    {
        // The wrap tests use these positions from before this step's shift, and the jumped units
        // get y and z reset to 0.
        Vector3 vPos1 = Unit1.localPosition;
        Vector3 vPos2 = Unit2.localPosition;

        Unit1.localPosition = new Vector3(vPos1.x + fDeltaMove, vPos1.y, vPos1.z);
        Unit2.localPosition = new Vector3(vPos2.x + fDeltaMove, vPos2.y, vPos2.z);

        //判断两个unit靠近左右边界的距离
        if (vPos1.x > m_unitX)
        {
            // If Unit1 passes +2500 to the right, it jumps 5000 left and Unit2 is set 2500 to its
            // right. For example, 2510 becomes -2490 with Unit2 at 10. Unit1 then takes the four
            // plates beyond Unit2's highest.
            Unit1.localPosition = new Vector3(vPos1.x - m_unitX * 2, 0, 0);
            Unit2.localPosition = new Vector3(vPos1.x - m_unitX, 0, 0);

            SetInfoHouse1Move(true);
        }
        else if (vPos2.x > m_unitX)
        {
            Unit2.localPosition = new Vector3(vPos2.x - m_unitX * 2, 0, 0);
            Unit1.localPosition = new Vector3(vPos2.x - m_unitX, 0, 0);
            SetInfoHouse2Move(true);
        }
        else if (vPos1.x < -m_unitX)
        {
            // The leftward case mirrors this. For example, -2510 becomes 2490 and Unit2 goes to
            // -10. Unit1 then takes the four plates just below Unit2's lowest.
            Unit1.localPosition = new Vector3(m_unitX * 2 + vPos1.x, 0, 0);
            Unit2.localPosition = new Vector3(vPos1.x + m_unitX, 0, 0);
            SetInfoHouse1Move(false);
        }
        else if (vPos2.x < -m_unitX)
        {
            Unit2.localPosition = new Vector3(m_unitX * 2 + vPos2.x, 0, 0);
            Unit1.localPosition = new Vector3(vPos2.x + m_unitX, 0, 0);
            SetInfoHouse2Move(false);
        }

        if (StreetScene.i.m_curPet != null)
            StreetScene.i.m_curPet.Run(StreetFG.i.FVelocity);

        // The info display is re-evaluated after every shift, so it follows whichever house is
        // currently on screen.
        CheckShowHomeInfo();
    }

    void CheckShowHomeInfo()
    {
        bool flag = false;

        ZoneItem zone = null;
        Vector3 pos = Vector3.zero;
        // The loop alternates house1[i] and house2[i] and stops at the first one whose viewport x
        // lies within 0.04–0.96. That house becomes the highlighted one.
        for (int i = 0; i < 4; ++i)
        {
            zone = house1[i];
            pos = StreetScene.i.mainCamera.camera.WorldToViewportPoint(zone.transform.position);
            if (pos.x >= 0.04f && pos.x <= 0.96f)
            {
                flag = true;
                break;
            }
            zone = house2[i];
            pos = StreetScene.i.mainCamera.camera.WorldToViewportPoint(zone.transform.position);
            if (pos.x >= 0.04f && pos.x <= 0.96f)
            {
                flag = true;
                break;
            }
        }

        if (flag)
        {
            // The viewport x is converted to a screen x. For example, 0.5 gives half of
            // Constants.screenWidth for the info panel offset.
            zone.OnPoint(pos.x * Constants.screenWidth);
            GameBridge.logicMgr.GetLogic<StreetLogic>().SetEffectParent(zone.transform);
        }
        else
        {
            StreetUI.i.HideHomeInfo();
        }
    }


    /// <summary>
    /// Wrapping adds or subtracts 2*fBoard, and the partner piece is placed fBoard from the wrapped
    /// one's pre-shift position. For example, with fBoard 2500, tf1 at -2510 goes to 2490 and tf2
    /// to -10.
    /// </summary>
    void MoveBg(float fDeltaMove, Transform tf1, Transform tf2, float fBoard)
    {
        Vector3 vPos1 = tf1.localPosition;
        Vector3 vPos2 = tf2.localPosition;
        tf1.localPosition = new Vector3(vPos1.x + fDeltaMove, vPos1.y, vPos1.z);
        tf2.localPosition = new Vector3(vPos2.x + fDeltaMove, vPos2.y, vPos2.z);

        //判断两个unit靠近左右边界的距离
        if (vPos1.x < -fBoard)
        {
            tf1.localPosition = new Vector3(fBoard + vPos1.x + fBoard, vPos1.y, vPos1.z);
            tf2.localPosition = new Vector3(vPos1.x + fBoard, vPos1.y, vPos1.z);
        }
        else if (vPos2.x < -fBoard)
        {
            tf2.localPosition = new Vector3(fBoard + vPos2.x + fBoard, vPos1.y, vPos1.z);
            tf1.localPosition = new Vector3(vPos2.x + fBoard, vPos1.y, vPos1.z);
        }
        else if (vPos1.x > fBoard)
        {
            tf1.localPosition = new Vector3(-fBoard + vPos1.x - fBoard, vPos1.y, vPos1.z);
            tf2.localPosition = new Vector3(vPos1.x - fBoard, vPos1.y, vPos1.z);
        }
        else if (vPos2.x > fBoard)
        {
            tf2.localPosition = new Vector3(-fBoard + vPos2.x - fBoard, vPos1.y, vPos1.z);
            tf1.localPosition = new Vector3(vPos2.x - fBoard, vPos1.y, vPos1.z);
        }
    }
    //天空背景移动
    void MoveCloud(float fDeltaMove, Transform tf1, float fBoarda, float fBoardb)
    {
        Vector3 vPos1 = tf1.localPosition;
        tf1.localPosition = new Vector3(vPos1.x + fDeltaMove, vPos1.y, vPos1.z);
        // Leaving one side re-enters at the other. For example, x -1001 becomes 1000 - 1001 + 1000
        // = 999.
        if (vPos1.x < fBoardb)
        {
            tf1.localPosition = new Vector3(fBoarda + vPos1.x - fBoardb, vPos1.y, vPos1.z);
        }
        else if (vPos1.x > fBoarda)
        {
            tf1.localPosition = new Vector3(fBoardb + vPos1.x - fBoarda, vPos1.y, vPos1.z);
        }
    }

    /// <summary>
    /// 根据自己的mapId 设置街景
    /// </summary>
    /// <param name="nStartPlate"></param>
    public void SetStart(int nStartPlate)
    {
        // pos picks which house1 entry shows the start plate. For 10005, (5 % 4 + 2) % 4 = 3, and
        // for 10002 it is 0. Plates of 10000 or more always give 0 to 3.
        int pos = (((nStartPlate - 10000) % 4) + PARAM2) % 4;
        DebugTool.Log("_____________________邮编", nStartPlate, "位于Unit1的绝对位置为", pos);
        //设置house位置
        SetStartPostion(pos);
        //设置house数据 
        SetStartData(nStartPlate, pos);

    }

    void SetStartPostion(int pos)
    {
        // Only pos values 0 to 3 can index m_posX.
        if (pos < 0 || pos > 3)
            return;
        Unit1.localPosition = new Vector3(m_posX[pos], 0, 0);
        // For pos 0–2, Unit2 sits to the right and holds lower plates. For pos 3, it sits to the
        // left and holds higher ones. SetStartData must use the same split.
        if (pos <= 2)
        {
            Unit2.localPosition = new Vector3(m_unitX + m_posX[pos], 0, 0);
        }
        else
        {
            Unit2.localPosition = new Vector3(-m_unitX + m_posX[pos], 0, 0);
        }
    }

    void SetStartData(int nStartPostCode, int pos)
    {
        if (pos <= 2)
        {
            for (int i = 0; i < 4; i++)
            {
                // For a start plate of 10002 at pos 0, Unit1 shows 10002–10005 and Unit2 shows
                // 9998–10001.
                arrZone1[i] = nStartPostCode - (pos - i);
                arrZone2[i] = nStartPostCode - (pos - i) - 4;
            }
        }
        else
        {
            for (int i = 0; i < 4; i++)
            {
                // For a start plate of 10005 at pos 3, Unit1 shows 10002–10005 and Unit2, on the
                // left, shows 10006–10009.
                arrZone1[i] = nStartPostCode - (pos - i);		//增加/减少了pos-i的量
                arrZone2[i] = nStartPostCode - (pos - i) + 4;	//增加/减少了pos-i的量
            }
        }
        SetInfoHouse1(false);
        SetInfoHouse2(false);
        // The start house is highlighted at the screen centre and becomes the effect parent before
        // any movement happens.
        house1[pos].OnPoint(Constants.screenWidth / 2f);
        GameBridge.logicMgr.GetLogic<StreetLogic>().SetEffectParent(house1[pos].transform);
    }

    public void SetInfoHouse1Move(bool bInc)
    {
        if (bInc)
        {
            //街上向前走了两个单元的位置

            for (int i = 0; i < 4; i++)
            {
                // For example, if Unit2 holds 10006–10009, Unit1 becomes 10010–10013.
                arrZone1[i] = arrZone2[3] + i + 1;//因为这个方法是两个单元相遇了，所以单元2的末尾就加能挨着单元一了
            }
        }
        else
        {

            for (int i = 0; i < 4; i++)
            {
                // For example, if Unit2 starts at 10006, Unit1 becomes 10002–10005.
                arrZone1[i] = arrZone2[0] - (4 - i);//反方向走回去的时候就是反方向计算（从0减少）！！！！！！！！
            }
        }

        //判断边界
        for (int i = 0; i < 4; i++)
        {
            //初始化状态默认改为true
            StreetScene.i.m_StreetFG.CanHeadRight = true;
            // Both flags are re-enabled on each pass. They end up false only when the loop breaks
            // on a plate that lies at least PARAM3 (10) past m_nMaxPlate or m_nMinPlate in the
            // current heading.
            StreetScene.i.m_StreetFG.CanHeadLeft = true;

            if (StreetScene.i.m_StreetFG.IsHeadingRight && arrZone1[i] >= StreetMgr.i.m_nMaxPlate + PARAM3)
            {
                DebugTool.Log("---------------------1走到最右", StreetMgr.i.m_nMaxPlate + 1);
                NoticeUI.INote(LocalLang.Street.REACH_END);
                StreetScene.i.m_StreetFG.CanHeadRight = false;
                break;
            }
            else if (!StreetScene.i.m_StreetFG.IsHeadingRight && arrZone1[i] <= StreetMgr.i.m_nMinPlate - PARAM3)
            {
                DebugTool.Log("---------------------1走到最左", StreetMgr.i.m_nMinPlate - 1);
                NoticeUI.INote(LocalLang.Street.REACH_START);
                StreetScene.i.m_StreetFG.CanHeadLeft = false;
                break;
            }
        }
        SetInfoHouse1(true);
    }

    public void SetInfoHouse2Move(bool bInc)
    {
        if (bInc)
        {
            for (int i = 0; i < 4; i++)
            {
                // This mirrors SetInfoHouse1Move with the units swapped. For example, if Unit1
                // holds 10002–10005, Unit2 becomes 10006–10009.
                arrZone2[i] = arrZone1[3] + i + 1;//因为这个方法是两个单元相遇了，所以单元1的末尾就加能挨着单元二了
            }
        }
        else
        {
            for (int i = 0; i < 4; i++)
            {
                arrZone2[i] = arrZone1[0] - (4 - i);
            }
        }

        //判断边界
        for (int i = 0; i < 4; i++)
        {
            //初始化状态默认改为true
            StreetScene.i.m_StreetFG.CanHeadRight = true;
            // This boundary check works the same way as the one in SetInfoHouse1Move, but on
            // arrZone2.
            StreetScene.i.m_StreetFG.CanHeadLeft = true;

            if (StreetScene.i.m_StreetFG.IsHeadingRight && arrZone2[i] >= StreetMgr.i.m_nMaxPlate + PARAM3)
            {
                DebugTool.Log("---------------------2走到最右", StreetMgr.i.m_nMaxPlate + 1);
                NoticeUI.INote(LocalLang.Street.REACH_END);
                StreetScene.i.m_StreetFG.CanHeadRight = false;
                break;
            }
            else if (!StreetScene.i.m_StreetFG.IsHeadingRight && arrZone2[i] <= StreetMgr.i.m_nMinPlate - PARAM3)
            {
                DebugTool.Log("---------------------2走到最左", StreetMgr.i.m_nMinPlate - 1);
                NoticeUI.INote(LocalLang.Street.REACH_START);
                StreetScene.i.m_StreetFG.CanHeadLeft = false;
                break;
            }
        }
        SetInfoHouse2(true);
    }

    /// <summary>
    /// The move flag is passed to SetZoneInfo, which hands its negation to
    /// StreetMgr.GetHomeInfoData. Start-up therefore requests data differently from scrolling.
    /// </summary>
    public void SetInfoHouse1(bool move = false)
    {
        for (int i = 0; i < 4; i++)
        {
            house1[i].SetZoneInfo(arrZone1[i], move);
        }
    }
    public void SetInfoHouse2(bool move = false)
    {
        for (int i = 0; i < 4; i++)
        {
            house2[i].SetZoneInfo(arrZone2[i], move);
        }
    }
}
