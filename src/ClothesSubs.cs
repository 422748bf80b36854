/// <summary>
/// Clothes subs that stay on when the other pieces are taken off.
/// </summary>
public enum ClothesSubs
{
    EYE = 30,
    NECK = 31,
    FLOWER = 32,
}
