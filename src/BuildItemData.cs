/// <summary>
/// Three callback delegate types: two take an untyped param, one of them also a Transform, and the
/// third takes put-on and take-off item lists.
/// </summary>
public delegate void BuildItemCallDelgate( object param );

public delegate void CreateItemCallDelegate( UnityEngine.Transform tf, object param );

/// <summary>
/// 穿装置UI按钮状态更新回调定义(穿装情况, 脱装情况)
/// </summary>
public delegate void DressCallBackDelegate( System.Collections.Generic.List<BagItem> putOn,
	System.Collections.Generic.List<BagItem> takeOff );
