using System.Collections.Generic;

/// <summary>
/// One step of a mini story: its text, the option ids offered and the award ids.
/// </summary>
public class MiniStoryProcessItem
{
    public int id;
    public string content;
    public bool isEnd;
    public List<int> optionList = new List<int>();
    public List<int> awardList = new List<int>();
}
