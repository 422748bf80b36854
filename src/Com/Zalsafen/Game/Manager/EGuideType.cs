namespace Com.Zalsafen.Game.Manager
{
    /// <summary>
    /// Guide ids (UserGuideMgr.guideRecord.nCurrentGuideID) that the code names. Guide 5 leads
    /// through the menu into the bag.
    /// </summary>
    public enum EGuideType
    {
        OpenBag = 5,
    }
}
