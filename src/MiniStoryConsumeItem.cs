/// <summary>
/// A cost of a mini story option; msgContent holds the "price".
/// </summary>
public class MiniStoryConsumeItem
{
    public int id;
    public string content;
    public string msgContent;
}
