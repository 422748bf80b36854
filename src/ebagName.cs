/// <summary>
/// The bag page for a place. It is made from a Location by a cast, keeps its value, and is taken
/// wherever a Location is asked for, so that BagUI.FreshUI shows the page of that place.
/// </summary>
public struct ebagName
{
    private readonly Location mLoc;

    private ebagName(Location loc)
    {
        mLoc = loc;
    }

    public static explicit operator ebagName(Location loc)
    {
        return new ebagName(loc);
    }

    public static implicit operator Location(ebagName name)
    {
        return name.mLoc;
    }

    public override string ToString()
    {
        return mLoc.ToString();
    }
}
