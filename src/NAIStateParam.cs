/// <summary>
/// One state of the state table as it plays under an AI.
/// </summary>
public class NAIStateParam
{
    public NAIParam ai;
    public NAIStateProp state;

    public string name
    {
        get { return state == null ? null : state.name; }
    }
}
