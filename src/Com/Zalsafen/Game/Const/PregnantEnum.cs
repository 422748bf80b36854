namespace Com.Zalsafen.Game.Const
{
    /// <summary>
    /// Baby state of a pairing (InterData.baby, "baby" of the server). A new pairing is 1 (NONE);
    /// a request for the baby to go to the first or the second pet is 2 or 3 (RequestBabyUI).
    /// </summary>
    public enum PregnantEnum
    {
        PREGNANCY_BARREN = 0,
        PREGNANCY_NONE = 1,
        PREGNANCY_BOY_REQ = 2,
        PREGNANCY_GIRL_REQ = 3,
        PREGNANCY_BOY_PREG = 4,
        PREGNANCY_GIRL_PREG = 5,
        PREGNANCY_BOY_BIRTH = 6,
        PREGNANCY_GIRL_BIRTH = 7,
        PREGNANCY_BOY = 8,
        PREGNANCY_GIRL = 9,
    }
}
