/*
 * Records drawn gesture paths for each skill gesture name and replays them from a new start point.
 * Init loads the saved paths from a writable local file when IsRecord is true, or from a bundled
 * text resource otherwise; InitCallBack then turns the "x,y" string lists into Vector2 lists.
 * While recording, StartRecordGesture resets and adds the first point, RecordGesture appends
 * points, and EndRecordGesture stores both forms under the skill's gesture name and writes the
 * whole table back through FileMgr. GetGesturePosition shifts a stored path so that its first
 * point lands on a given head position.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Com.Zalsafen.Common.JSON;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Data;
using Com.Zalsafen.Common.Manager;
using Com.Zalsafen.Common.Plat;
using Com.Zalsafen.Common.Data;

/// <summary>
/// 记录并读取技能手势点位置
/// </summary>
public class GestureRecordMgr
{
    /// <summary>
    /// Set both by the constructor and by the i getter, so the instance exists only after the first
    /// access of i.
    /// </summary>
    public static GestureRecordMgr _i;
    //技能名称 与 手势点位置
    private Dictionary<String, List<Vector2>> position2GestureName;

    //当前手势点集合
    private ArrayList points;
    //当前手势点集合
    private List<Vector2> pointsVec2;
    //当前绘制手势点位置
    private int curIndex;
    //所有手势点位置
    private Hashtable record;

    private GestureRecordMgr()
    {
        _i = this;
    }

    /// <summary>
    /// Static switch that must be set before Init: true reads and writes the local file, false
    /// reads the bundled resource.
    /// </summary>
    public static bool IsRecord = false;

    public static GestureRecordMgr i
    {
        get
        {
            if (_i == null)
            {
                _i = new GestureRecordMgr();
            }
            return _i;
        }
    }

    public void Init()
    {
        if (IsRecord)
        {
            FileMgr.i.AddFile(GetFileKey(), PrisaLin.rwPath + GetFileName());
            record = FileMgr.i.GetVal<Hashtable>(GetFileKey(), "gesture_record");
        }
        else
        {
            String record = UnityTools.GetResources<String>("txt/gestureRecord", true);
            JSONObject data = JSONObject.ParseSend(record, false);
            this.record = data.SendData;
            this.record = CommonUtils.GetVal<Hashtable>(this.record, "gesture_record");
        }
        InitCallBack();
    }

    private void InitCallBack()
    {
        position2GestureName = new Dictionary<String, List<Vector2>>();

        // A missing record becomes an empty table, so later recordings have a table to write into.
        if (record == null)
        {
            DebugTool.LogError("=================================没有记录");
            record = new Hashtable();
        }

        Reset();
        ParseAllPosition(record);
    }

    private void ParseAllPosition(Hashtable record)
    {
        IDictionaryEnumerator iter = record.GetEnumerator();
        while (iter.MoveNext())
        {
            String key = iter.Key as String;
            if (CommonUtils.IsEmpty(key))
            {
                continue;
            }
            // Each entry is a list of "x,y" strings, the format that RecordGesture writes.
            ArrayList gestureList = CommonUtils.GetVal<ArrayList>(record, key);
            List<Vector2> gesture = new List<Vector2>();
            for (int i = 0; i < gestureList.Count; i++)
            {
                String position = gestureList[i] as String;
                gesture.Add(CommonUtils.ParseVector2(position));
            }
            position2GestureName[key] = gesture;
        }
    }

    private void Reset()
    {
        points = new ArrayList();
        pointsVec2 = new List<Vector2>();
        curIndex = 0;
    }

    private String GetFileKey()
    {
        return "gestureRecord";
    }

    private String GetFileName()
    {
        return String.Concat("gesture_record_", BaseData.clientNativeVer);
    }

    public void EndRecordGesture(PracticeData practiceData)
    {
        if (practiceData == null || !practiceData.cfgData.HasGesture)
        {
            return;
        }
        // The stored lists are the ones used while recording; Reset then makes new lists, so later
        // recording does not change the saved path.
        this.record[practiceData.cfgData.gesture_name] = points;
        position2GestureName[practiceData.cfgData.gesture_name] = pointsVec2;

        FileMgr.i.AddVal(GetFileKey(), "gesture_record", record);
        Reset();
    }

    public void StartRecordGesture(Vector2 position)
    {
        Reset();
        RecordGesture(position);
    }

    public void RecordGesture(Vector2 position)
    {
        //记位置
        points.Add(position.x + "," + position.y);
        pointsVec2.Add(position);
        curIndex++;
    }

    /// <summary>
    /// 获得技能手势的移动位置
    /// </summary>
    public List<Vector2> GetGesturePosition(PracticeData practiceData, Vector2 headPosition)
    {
        // Returns an empty list when there is no practice data, the skill has no gesture, or no
        // path was recorded for it.
        List<Vector2> list = new List<Vector2>();
        if (practiceData == null || !practiceData.cfgData.HasGesture
            || !position2GestureName.ContainsKey(practiceData.cfgData.gesture_name))
        {
            return list;
        }
        List<Vector2> gesture = position2GestureName[practiceData.cfgData.gesture_name];

        //相对位置
        Vector2 dif = headPosition - gesture[0];

        // The first point is skipped because the offset places it exactly on headPosition.
        // Example: stored (10,10),(20,15),(30,30) with head (100,50) gives an offset of (90,40)
        // and the result (110,55),(120,70).
        for (int i = 1; i < gesture.Count; i++)
        {
            list.Add(gesture[i] + dif);
        }
        return list;
    }
}
