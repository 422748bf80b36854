/// <summary>
/// One behavior of the behavior table as it plays in a state.
/// </summary>
public class NAIBehaviorParam
{
    public NAIStateParam state;
    public NAIBehaviorProp behavior;

    private NAIActionParam _idleAction;

    public string name
    {
        get { return behavior == null ? null : behavior.name; }
    }

    public NEAIPlayMode playMode
    {
        get { return behavior == null ? NEAIPlayMode.NONE : behavior.playMode; }
    }

    /// <summary>
    /// The behavior's idle action under this behavior, or null when it has none. Made once, so the
    /// players can tell by reference whether the idle action is the one playing.
    /// </summary>
    public NAIActionParam idleAction
    {
        get
        {
            if (_idleAction == null && behavior != null && behavior.idleAction != null)
            {
                _idleAction = new NAIActionParam();
                _idleAction.behavior = this;
                _idleAction.action = behavior.idleAction;
            }
            return _idleAction;
        }
    }
}
