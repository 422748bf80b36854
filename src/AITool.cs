/// <summary>
/// What the pet may do under each AI (its key, NAIConst.KEY_*): walk about, and play with other
/// pets, the player, room objects and fixed things.
/// </summary>
public static class AITool
{
    public static AIActionPosition GetActionPosBySubType(AIActionSubType subType)
    {
        switch (subType)
        {
            case AIActionSubType.sFace:
                return AIActionPosition.Face;
            case AIActionSubType.sEar:
                return AIActionPosition.Ear;
            case AIActionSubType.sTail:
                return AIActionPosition.Tail;
            default:
                return AIActionPosition.FullBody;
        }
    }

    /// <summary>
    /// Walking about in the AI's idle state, in the house rooms, the yard, the street and the park.
    /// </summary>
    public static bool PetCanMove(string aiKey, string stateName)
    {
        if (stateName != NAIStateConst.STATE_AI)
        {
            return false;
        }
        switch (aiKey)
        {
            case NAIConst.KEY_BASE:
            case NAIConst.KEY_ROOM:
            case NAIConst.KEY_BED:
            case NAIConst.KEY_YARD:
            case NAIConst.KEY_STREET:
            case NAIConst.KEY_PARK:
                return true;
            default:
                return false;
        }
    }

    public static bool PetCanIAp2p(string aiKey)
    {
        return aiKey == NAIConst.KEY_BASE || aiKey == NAIConst.KEY_ROOM || aiKey == NAIConst.KEY_YARD || aiKey == NAIConst.KEY_PARK;
    }

    public static bool PetCanIAp2h(string aiKey)
    {
        return aiKey == NAIConst.KEY_BASE || aiKey == NAIConst.KEY_ROOM || aiKey == NAIConst.KEY_BED || aiKey == NAIConst.KEY_YARD || aiKey == NAIConst.KEY_PARK;
    }

    public static bool PetCanIAp2o(string aiKey)
    {
        return aiKey == NAIConst.KEY_BASE || aiKey == NAIConst.KEY_ROOM || aiKey == NAIConst.KEY_BED || aiKey == NAIConst.KEY_BATH || aiKey == NAIConst.KEY_YARD;
    }

    public static bool PetCanIAp2StaticO(string aiKey)
    {
        return aiKey == NAIConst.KEY_BASE || aiKey == NAIConst.KEY_ROOM || aiKey == NAIConst.KEY_BED || aiKey == NAIConst.KEY_BATH || aiKey == NAIConst.KEY_YARD;
    }
}
