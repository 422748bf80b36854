/// <summary>
/// Callback of the NAI players: every state, behavior, action and anim step reports through one
/// shared NAICallbackDelegateParam.
/// </summary>
public delegate void NAICallbackDelegate(NAICallbackDelegateParam param);
