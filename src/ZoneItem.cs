/*
 * Manages one house slot on the street. SetZoneInfo gives the slot a plate number, rebuilds its
 * question-mark and treasure-case markers, fetches the home data and chooses a house model id. The
 * model is loaded asynchronously through UnityTools.GetRes, and each request carries the current
 * m_nLoadSeq. LoadResCallback keeps a result only if that number still matches, and swaps it in as
 * the new ZoneHouse child. FreshHouse then dresses the house with the owner's items and refreshes
 * its day/night state and post-code label. OnPoint shows the slot in StreetUI, and retries once a
 * second until that UI exists.
 */
using Com.Zalsafen.Common.Const;
using Com.Zalsafen.Common.Data;
using Com.Zalsafen.Common.Manager;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Data;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;

//**************
//【街景房子】
//**************
public class ZoneItem : MonoBehaviour
{
    //***************房子***************************
    //房子数据
    HomeInfoData m_data;
    public HomeInfoData mData
    {
        get { return m_data; }
    }
    //头顶显示
    public void OnPoint(float offsetX)
    {
        // StreetUI may not exist yet while the scene is loading. In that case the call is deferred
        // and repeated through WaitAndOnPoint until StreetUI.i is set.
        if (StreetUI.i != null)
        {
            StreetUI.i.ShowHomeInfo(m_nPlate, m_data, offsetX, 0f);
        }
        else
        {
            StartCoroutine(WaitAndOnPoint(1f, offsetX));
        }
    }

    private IEnumerator WaitAndOnPoint(float fWaitTime, float offsetX)
    {
        yield return new WaitForSeconds(fWaitTime);
        OnPoint(offsetX);
    }

    /// <summary>
    /// The default 999 is below 10000, so a slot that has not been assigned yet is treated as an
    /// empty lot.
    /// </summary>
    public int m_nPlate = 999;		//当前mapID 邮编地区代码
    //显示房子内的问号 点击问号
    QuestionMark tfWenhao;
    /// <summary>
    /// These hold the marker instances spawned for the current plate. They are destroyed on every
    /// reassignment so that a reused slot never carries the previous plate's markers.
    /// </summary>
    TreasureCase tfTreasureCase;
    public void SetZoneInfo(int nPlate, bool move)
    {
        m_nPlate = nPlate;
        // Bumping the sequence here makes LoadResCallback discard any model load still pending for
        // the previous plate, even on the branches below that start no new load.
        m_nLoadSeq++;
        if (tfWenhao != null)
        {
            GameObject.Destroy(tfWenhao.gameObject);
            tfWenhao = null;
        }
        if (null != tfTreasureCase)
        {
            GameObject.Destroy(tfTreasureCase.gameObject);
            tfTreasureCase = null;
        }

        //判断是否有问号
        if (StreetMgr.i.IsQuestionMarkPlate(m_nPlate) && StreetMgr.i.IsQuestionMarkPlateValid(m_nPlate) && StreetScene.i.prefabWenhao != null)
        {
            GameObject scaleGo = (GameObject)Instantiate(StreetScene.i.prefabWenhao);
            scaleGo.transform.parent = transform;
            scaleGo.transform.localPosition = new Vector3(0, 0, 220);
            scaleGo.transform.localEulerAngles = Vector3.zero;
            // 1/100*15 gives a uniform scale of 0.15.
            scaleGo.transform.localScale = Vector3.one * (1.0f / 100 * 15);

            QuestionMark wen = scaleGo.GetComponent<QuestionMark>();
            if (wen != null)
            {
                tfWenhao = wen;
            }

            StreetMgr.i.AddQuestionMarkPlateTime(m_nPlate);
        }

        //判断是否有宝箱
        if (StreetMgr.i.IsTreasureCasesPlate(m_nPlate) && StreetScene.i.prefabCases != null)
        {
            GameObject scaleGo = (GameObject)Instantiate(StreetScene.i.prefabCases);
            scaleGo.transform.parent = transform;
            scaleGo.transform.localPosition = new Vector3(0, 7, 185);
            scaleGo.transform.localEulerAngles = new Vector3(0, 180, 0);
            // The treasure case is turned 180 degrees and scaled to 0.07, a little in front of the
            // question mark's spot (z 185 against 220).
            scaleGo.transform.localScale = Vector3.one * (1.0f / 100 * 7);

            TreasureCase tc = scaleGo.GetComponent<TreasureCase>();
            if (tc != null)
            {
                tfTreasureCase = tc;
            }

            StreetMgr.i.AddQuestionMarkPlateTime(m_nPlate);
        }

        // The slot showing the player's own plate registers itself on the unit so that other code
        // can reach it.
        if (m_nPlate == UserMgr.i.MyUserData.nPlate)
        {
            StreetScene.i.m_ZoneUnit.myZoneItem = this;
        }
        // Plates below 10000 are empty lots: they have no home data or post-code label and always
        // get the default house model.
        if (m_nPlate < 10000)	//空地
        {
            m_data = null;

            if (zoneHouse != null)
            {
                zoneHouse.m_txtPostCode.text = string.Empty;
            }
            ResetHouse("41700101");
        }
        else
        {
            if (zoneHouse != null)
            {
                zoneHouse.m_txtPostCode.text = m_nPlate.ToString();
            }
            m_data = StreetMgr.i.GetHomeInfoData(m_nPlate, !move);
            string houseItemId = "41700101";
            // The owner's house model is used only when it is set and ItemMgr knows it. Otherwise
            // the slot keeps the default id.
            if (m_data != null && m_data.m_userdata != null && CommonUtils.IsEmpty(m_data.m_userdata.houseItemId) == false)
            {
                houseItemId = m_data.m_userdata.houseItemId;
                StdItem houseItem = ItemMgr.i.GetStdItem(houseItemId);
                if (houseItem == null)
                {
                    houseItemId = "41700101";

                }
            }
            // There are three cases. With no house yet, the load starts directly with the sequence
            // bumped above. A different model goes through ResetHouse. The same model is only
            // redressed, with no reload.
            if (zoneHouse == null)
            {
                UnityTools.GetRes<GameObject>(houseItemId.GetFbxPathByItemId(), LoadResCallback, new object[] { houseItemId, false, m_nLoadSeq }, true);
            }
            else if (zoneHouse.transform.name != houseItemId)
            {
                ResetHouse(houseItemId);
            }
            else
            {
                FreshHouse(false);
            }
        }
    }

    /// <summary>
    /// Requires zoneHouse to be loaded. With place false, the owner's window and door are applied
    /// if set. With place true, the house item's default street items are applied instead. Both
    /// paths then apply the plate, floor, lamp, plant and fence items.
    /// </summary>
    private void FreshHouse(bool place = false)
    {
        if (m_data != null && m_data.m_userdata != null)
        {
            if (!place)
            {
                if(!CommonUtils.IsEmpty(m_data.m_userdata.windowItemId))
                {
                    zoneHouse.SetItem(m_data.m_userdata.windowItemId);
                }
                if(!CommonUtils.IsEmpty(m_data.m_userdata.doorItemId))
                {
                    zoneHouse.SetItem(m_data.m_userdata.doorItemId);
                }
            }
            else
            {
                StdItem sdi = ItemMgr.i.GetStdItem(m_data.m_userdata.houseItemId);
                for (int i = 0; i < sdi.dftStreetItemIds.Length; i++)
                {
                    zoneHouse.SetItem(sdi.dftStreetItemIds[i]);
                }
            }
            zoneHouse.SetItem(m_data.m_userdata.plateItemId);
            zoneHouse.SetItem(m_data.m_userdata.floorItemId);
            zoneHouse.SetItem(m_data.m_userdata.lampItemId);
            zoneHouse.SetItem(m_data.m_userdata.plantItemId);
            zoneHouse.SetItem(m_data.m_userdata.fenceItemId);
        }
        zoneHouse.ChkDay();
        zoneHouse.m_txtPostCode.text = m_nPlate < 10000 ? string.Empty : m_nPlate.ToString();
    }

    /// <summary>
    /// The request parameters are the house id, the place flag and the new sequence number, in that
    /// order. LoadResCallback reads them back by index.
    /// </summary>
    public void ResetHouse(string houseId, bool place = false)
    {
        m_nLoadSeq++;
        UnityTools.GetRes<GameObject>(houseId.GetFbxPathByItemId(), LoadResCallback, new object[] { houseId, place, m_nLoadSeq }, true);
    }
    /// <summary>
    /// If several loads finish out of order, only the one from the newest request is kept.
    /// </summary>
    private void LoadResCallback(DownLoadData data)
    {
        DebugTool.Log("[ZoneItem.LoadResCallback] this plate : ", m_nPlate);
        GameObject source = data.obj as GameObject;
        if (source == null)
        {
            DebugTool.LogError("[ZoneItem.LoadResCallback] game object is null.");
            return;
        }
        // A stale result, where a newer request has bumped m_nLoadSeq since, is destroyed instead
        // of attached.
        if ((int)((object[])data.param)[2] != m_nLoadSeq)
        {
            GameTool.Destroy(source);
            return;
        }
        if (zoneHouse != null)
        {
            GameTool.Destroy(zoneHouse.gameObject);
        }
        _zoneHouse = null;
        object[] reqData = data.param as object[];
        string houseItemId = reqData[0] as string;
        bool place = (bool)reqData[1];
        // Naming the instance after its item id lets SetZoneInfo compare zoneHouse.transform.name
        // to decide whether a reload is needed.
        source.name = houseItemId;
        LayerTool.SetLayer(source, "Street");
        _zoneHouse = source.GetComponent<ZoneHouse>();
        _zoneHouse.zoneItem = this;
        zoneHouse.transform.parent = transform;
        zoneHouse.transform.localPosition = Vector3.zero;
        zoneHouse.transform.localEulerAngles = Vector3.zero;
        // The place flag travels through the request so that a model loaded via ResetHouse(id,
        // true) gets the house item's default street items.
        FreshHouse(place);
    }

    private ZoneHouse _zoneHouse;
    public ZoneHouse zoneHouse { get { return _zoneHouse; } }
    /// <summary>
    /// Incremented on every assignment and every load request. Only the load whose parameter
    /// matches the latest value is kept.
    /// </summary>
    private int m_nLoadSeq = 0;
}
