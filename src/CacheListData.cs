/*
 * Pairs a list of wrap-item data with the time it was received; SetToNull empties the list and
 * resets that time to now.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CacheListData
{
    /// <summary>
    /// 接收到协议信息的时间
    /// </summary>
    public DateTime receiveTime;
    /// <summary>
    /// 信息数据
    /// </summary>
    public List<Com.Zalsafen.Common.UI.YxWrapItemData> datas = new List<Com.Zalsafen.Common.UI.YxWrapItemData>();

    public CacheListData() { }
    /// <summary>
    /// 设置数据为空
    /// </summary>
    public void SetToNull()
    {
        receiveTime = DateTime.Now;
        datas.Clear();
    }
}
