/// <summary>
/// Something that can be picked at random, in proportion to its Weight (RandomHelper).
/// </summary>
public class RandomObject
{
    public int Weight { get; set; }
}
