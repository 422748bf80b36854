/// <summary>
/// Things on a race track: barriers (banana, hurdle) and pick-ups.
/// </summary>
public enum RaceItem
{
    XIANGJIAO = 0,
    KUALAN,
    JIASUBIAO,
    JIASUDIAN,
    HUDUN,
    NENGLIANG,
    JINBI,
    YINBI,
    TONGBI,
    GUTOU,
    BAOXIANG,
}
