using System.Collections.Generic;

/// <summary>
/// One option of a mini story step: its text, the steps it leads to, what it costs and gives.
/// </summary>
public class MiniStoryOptionItem
{
    public int id;
    public string content;
    public bool isEnd;
    public List<string> next = new List<string>();
    public List<int> consumeList = new List<int>();
    public List<string> awardList = new List<string>();
}
