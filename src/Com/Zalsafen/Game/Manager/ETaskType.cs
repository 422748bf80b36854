namespace Com.Zalsafen.Game.Manager
{
    /// <summary>
    /// Task kinds, as the task table's type number.
    /// </summary>
    public enum ETaskType
    {
        TASK_MAIN = 1,
        TASK_BRANCH = 2,
        TASK_DAILY = 3,
        TASK_GIFTBAG = 4,
    }
}
