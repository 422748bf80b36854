/// <summary>
/// The family lists that FamilyMgr caches, numbered by the family command that fetches each
/// (FamilyLogic: notice 8, message board 11, news 12, members 13, join requests 17).
/// </summary>
public enum FamilyEventType
{
    Notice = 8,
    MsgBorad = 11,
    FamilyDynamic = 12,
    Mem = 13,
    Request = 17,
}
