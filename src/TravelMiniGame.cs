/// <summary>
/// One prize of a travel mini game: the item, how many, and its weight (prop).
/// </summary>
public class TravelMiniGame
{
    public int id;
    public string itemId;
    public int num;
    public int prop;
}
