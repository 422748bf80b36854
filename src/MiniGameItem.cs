/// <summary>
/// One round of a mini game with its gold and bone cost.
/// </summary>
public class MiniGameItem
{
    public int id;
    public int costGold;
    public int costBone;
}
