using System.Collections.Generic;

/// <summary>
/// One mini story of the story table: its process ids, and the process ids a story needs played
/// first, one list per condition.
/// </summary>
public class MiniStoryItem
{
    public int id;
    public List<int> processList = new List<int>();
    public Dictionary<int, List<int>> conditionDic = new Dictionary<int, List<int>>();
    public bool canReplay;
}
