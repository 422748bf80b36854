namespace Com.Zalsafen.Game.Const
{
    /// <summary>
    /// Courtship state of a pairing (InterData.state). State 3 opens the lover band and 6 the
    /// top band (InterMgr.GetRealRelationIndex).
    /// </summary>
    public enum StateEnum
    {
        NONE = 0,
        ASK_FOR_LOVER = 1,
        ANSWER_FOR_LOVER = 2,
        DEF_ASK = 3,
        QH_ASK_FOR_YOUR = 4,
        TQH_YOU_ASK_QH = 5,
    }
}
