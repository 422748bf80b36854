namespace Com.Zalsafen.Game.Const
{
    /// <summary>
    /// Relation bands by index into InterMgr.InterLevels (4 good friend, 7 lover).
    /// </summary>
    public enum InterRelationEnum
    {
        GOOD_FRIEND = 4,
        LOVER = 7,
    }
}
