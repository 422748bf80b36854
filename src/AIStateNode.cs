/*
 * Holds one AI state's id, its state data and a list of random-action ids, and formats the id and
 * action ids as a debug string, leaving out the state data.
 */
using UnityEngine;
using System.Collections.Generic;

#region AI 状态相关数据
/// <summary>
/// AI 状态节点
/// </summary>
public class AIStateNode
{
    #region 数据字段
    /// <summary>
    /// 状态 Id
    /// </summary>
    public int mId { get; set; }
    /// <summary>
    /// 行为状态
    /// </summary>
    public AIStateProp mProp { get; set; }
    /// <summary>
    /// 随机行为
    /// </summary>
    public List<int> mRandomActs = new List<int>();
    #endregion

    #region 方法
    public string Log()
    {
        var rSb = new System.Text.StringBuilder();

        rSb.AppendFormat("[State Node] {0}, ", mId);

        rSb.Append("\n");

        // Each id gets a trailing ", ", so an empty list leaves only the header and newline.
        for (var i = 0; i < mRandomActs.Count; i++)
        {
            rSb.AppendFormat("{0}, ", mRandomActs[i]);
        }

        return rSb.ToString();
    }
    #endregion
}
#endregion
