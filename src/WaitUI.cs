/*
 * Top-layer waiting indicator that cycles four sprites. The static i property creates it lazily
 * from the prefab on first use, and Awake also records the instance. SetShow toggles the object;
 * on showing, it resets the frame counter, stamps the time and calls ChangeSprite. ChangeSprite
 * advances the frame and schedules itself again after 0.2 seconds through a coroutine, so the
 * animation runs while isShow stays true. Frames go loading1 to loading4: m_nCurr %= 4 then ++
 * maps 4 back to 1. After more than 30 seconds visible, ChangeSprite hides it.
 */
using UnityEngine;
using System;
using System.Collections;
using Com.Zalsafen.Common.Tool;

public class WaitUI : YxBaseUI
{//等待窗口
    private const int N_COUNT = 4;
    private const float F_INTERVAL = 0.2f;

    private int m_nCurr = 0;

    public UISprite m_spWait;
    public UISprite bg;
    private static string m_strPrefabPath = "Prefab/UI/WaitUI";

    private static string m_strPrefix = "loading";

    private static WaitUI _i;
    public static WaitUI i
    {
        get
        {
            if (_i == null)
            {
                GameObject prefab = UnityTools.GetResources<GameObject>(m_strPrefabPath, true);
                prefab.transform.localPosition = Vector3.zero;
                prefab.name = "_WaitUI";
                _i = UIParent.AddUIToLayer<WaitUI>(UILayerDef.TopLayer, prefab.transform);
            }

            return _i;
        }
    }
    void Awake()
    {
        _i = this;
    }

    void OnEnable()
    {
        isShow = true;
    }
    void OnDisable()
    {
        isShow = false;
    }
    private bool isShow;
    public bool m_isShow
    {
        get
        {
            return isShow;
        }
    }
    public void SetShow(bool bShow)
    {
        DebugTool.LogError(new object[] { "[WaitUI.SetShow] bShow : " + bShow });
        if (isShow == bShow) { return; }
        isShow = bShow;
        UnityTools.SetActive(bShow, gameObject);
        if (bShow)
        {
            m_nCurr = 0;
            visibleTime = DateTime.Now;
            ChangeSprite();
        }
    }

    System.Collections.IEnumerator WaitAndChange(float fWaitTime)
    {
        yield return new WaitForSeconds(fWaitTime);
        ChangeSprite();
    }

    private void ChangeSprite()
    {
        if (!m_isShow) { return; }

        m_nCurr %= N_COUNT;
        m_nCurr++;
        m_spWait.spriteName = m_strPrefix + m_nCurr.ToString();
        m_spWait.MakePixelPerfect();
        StartCoroutine(WaitAndChange(F_INTERVAL));

        if ((DateTime.Now - visibleTime).TotalSeconds > 30)
        {
            SetShow(false);
        }
    }

    private System.DateTime visibleTime = System.DateTime.Now;
}
