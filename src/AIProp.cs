using UnityEngine;
using System.Collections.Generic;

#region AI 实体类相关数据
/// <summary>
/// AI属性数据
/// </summary>
public class AIProp
{
    #region 数据字段
    /// <summary>
    /// AI Id
    /// </summary>
    public int mId { get; set; }
    /// <summary>
    /// AI 名
    /// </summary>
    public string mName { get; set; }
    /// <summary>
    /// AI 描述
    /// </summary>
    public string mDes { get; set; }
    /// <summary>
    /// AI 默认
    /// </summary>
    public int mDftStateId = -1;
    /// <summary>
    /// AI 状态列表
    /// </summary>
    public List<int> mStates = new List<int>();
    /// <summary>
    /// AI 状态节点列表
    /// </summary>
    public Dictionary<int, AIStateNode> mStateNodes = new Dictionary<int, AIStateNode>();
    #endregion

    #region 方法
    /// <summary>
    /// Builds a one-line debug summary of id, name, description and state ids. The default state id
    /// and the state node dictionary are not included.
    /// </summary>
    public string Log()
    {
        var rSb = new System.Text.StringBuilder();

        rSb.AppendFormat("[New AI] {0}, {1}, {2}, ", mId, mName, mDes);

        rSb.Append(" [States]: ");

        // Every id gets a trailing ", ", so the text ends with a separator; an empty list leaves
        // only " [States]: " after the header. Example: states 3 and 5 give " [States]: 3, 5, ".
        for (var i = 0; i < mStates.Count; i++)
        {
            rSb.AppendFormat("{0}, ", mStates[i]);
        }

        return rSb.ToString();
    }
    #endregion
}
#endregion
