/*
 * Shows a single travel waiting screen in which two upper clouds and two tiled lower clouds scroll
 * left while a plane bobs up and down. OpenUI adds it to the top layer unless an instance already
 * exists, and Awake stores that instance in _ins and places the clouds. CloseUI removes the screen
 * only after more than m_fWaitTime seconds have passed since Start; an earlier call sets
 * m_bAutoClose so that Update closes it later. Update recomputes the elapsed seconds every frame
 * and closes the screen by itself after 25 seconds.
 */
using UnityEngine;
using System;

public class TravelWaitUI : YxBaseUI
{
    const float m_fBottomSpeed = 7f;
    const float m_fTopSpeed = 4f;
    /// <summary>
    /// Minimum seconds the screen stays visible; a CloseUI call before this point is deferred.
    /// </summary>
    const float m_fWaitTime = 5f;

    public Transform m_leftCloudSp;
    public Transform m_rightCloudSp;
    public Transform m_bottomCloudSp1;
    public Transform m_bottomCloudSp2;
    public Transform m_plane;

    private int m_nHalfScreenWidth;
    private DateTime visibleTime;
    private bool m_bAutoClose;

    private static TravelWaitUI _ins;
    public static TravelWaitUI i
    {
        get
        {
            return _ins;
        }
    }

    private Vector3 m_leftCloudInitPos = new Vector3(-306, 123, 0);
    private Vector3 m_rightCloudInitPos = new Vector3(351, 180, 0);
    private Vector3 m_bottomCloud1InitPos = new Vector3(0, -340, 0);
    private Vector3 m_bottomCloud2InitPos = new Vector3(1480, -340, 0);

    private bool bFlyUp = true;


    public static void OpenUI()
    {
        if (null != _ins)
        {
            return;
        }

        UIParent.AddUIToLayer<TravelWaitUI>(UILayerDef.TopLayer);
    }

    public static void CloseUI()
    {
        if (null != _ins)
        {
            // timeSpan is refreshed only in Update, so this checks the last frame's elapsed time.
            // At 3 seconds the close is deferred; at 6 seconds the UI is removed and the start
            // particle plays.
            if (m_fWaitTime >= _ins.timeSpan)
            {
                _ins.m_bAutoClose = true;
            }
            else
            {
                UIParent.RemoveUI<TravelWaitUI>();
                TravelMapScene.PlayStartParticleAfterWaitUI();
                // Clearing _ins lets OpenUI add a new instance later.
                _ins = null;
            }
        }
    }

    private void Awake()
    {
        m_leftCloudSp.transform.localPosition = m_leftCloudInitPos;
        m_rightCloudSp.transform.localPosition = m_rightCloudInitPos;
        m_bottomCloudSp1.transform.localPosition = m_bottomCloud1InitPos;
        m_bottomCloudSp2.transform.localPosition = m_bottomCloud2InitPos;
        _ins = this;
    }

    void Start()
    {
        // Uses a fixed 1024-unit layout width rather than the real screen width, giving 512.
        m_nHalfScreenWidth = 1024 / 2;
        visibleTime = DateTime.Now;
    }


    private double timeSpan;
    void Update()
    {
        timeSpan = DateTime.Now.Subtract(visibleTime).TotalSeconds;
        
        // A deferred close fires on the first frame after m_fWaitTime, and clearing the flag makes
        // it run only once.
        if (m_bAutoClose && m_fWaitTime < _ins.timeSpan)
        {
            CloseUI();
            m_bAutoClose = false;
            return;
        }

        // Upper time limit, so the screen closes after 25 seconds even if nothing calls CloseUI.
        if (timeSpan >= 25)
        {
            CloseUI();
            return;
        }

        Vector3 pos = m_leftCloudSp.localPosition;
        pos.x -= m_fTopSpeed;
        // The upper clouds move 4 units per frame and wrap from -912 back to 912, which is 400
        // beyond the half-width of 512 on each side.
        if (pos.x <= -m_nHalfScreenWidth - 400)
        {
            pos.x = m_nHalfScreenWidth + 400;
        }
        m_leftCloudSp.localPosition = pos;

        Vector3 posR = m_rightCloudSp.localPosition;
        posR.x -= m_fTopSpeed;
        if (posR.x <= -m_nHalfScreenWidth - 400)
        {
            posR.x = m_nHalfScreenWidth + 400;
        }
        m_rightCloudSp.localPosition = posR;

        Vector3 cloudPos1 = m_bottomCloudSp1.localPosition;
        cloudPos1.x -= m_fBottomSpeed;
        m_bottomCloudSp1.localPosition = cloudPos1;

        // The two lower tiles stay 1480 apart. When one reaches x <= 0, the other is placed 1480
        // to its right; for example, cloud 1 stepping from 7 to 0 puts cloud 2 at 1480.
        if (cloudPos1.x <= 0)
        {
            cloudPos1.x += 1024 + 456;
            m_bottomCloudSp2.localPosition = cloudPos1;
        }

        Vector3 cloudPos2 = m_bottomCloudSp2.localPosition;
        cloudPos2.x -= m_fBottomSpeed;
        m_bottomCloudSp2.localPosition = cloudPos2;

        if (cloudPos2.x <= 0)
        {
            cloudPos2.x += 1024 + 456;
            m_bottomCloudSp1.localPosition = cloudPos2;
        }

        Vector3 planePos = m_plane.localPosition;
        // The plane moves 1 unit per frame, turning back at y -25 on the way up and at y -90 on
        // the way down.
        if (bFlyUp)
        {
            ++planePos.y;
            if (planePos.y >= -25)
            {
                bFlyUp = false;
            }
        }
        else
        {
            --planePos.y;
            if (planePos.y <= -90)
            {
                bFlyUp = true;
            }
        }

        m_plane.localPosition = planePos;
    }

    /// <summary>
    /// Puts the clouds back at their Awake positions and leaves the plane, the timer and the close
    /// flag unchanged.
    /// </summary>
    void Reset()
    {
        m_leftCloudSp.transform.localPosition = m_leftCloudInitPos;
        m_rightCloudSp.transform.localPosition = m_rightCloudInitPos;
        m_bottomCloudSp1.transform.localPosition = m_bottomCloud1InitPos;
        m_bottomCloudSp2.transform.localPosition = m_bottomCloud2InitPos;
    }
}
