/// <summary>
/// One AI (a row of the AI table) as it plays on a pet.
/// </summary>
public class NAIParam
{
    public NAIProp ai;

    public string name
    {
        get { return ai == null ? null : ai.name; }
    }
}
