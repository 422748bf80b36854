namespace Com.Zalsafen.Game.Const
{
    /// <summary>
    /// Base of the action type key tables (ActTypeConst).
    /// </summary>
    public class ActType
    {
    }
}
