using System.Collections.Generic;

// Change events and callbacks shared by the data classes and the screens that watch them.

/// <summary>
/// A change with no value, e.g. BagMgr.FreshItem when the bag's items change.
/// </summary>
public delegate void VoidVoidDelegate();

/// <summary>
/// A changed whole number, e.g. the user's power, level or money.
/// </summary>
public delegate void VoidIntDelegate(int val);

/// <summary>
/// A changed flag, e.g. the menu opened (true) or closed.
/// </summary>
public delegate void VoidBoolDelegate(bool val);

/// <summary>
/// A changed fraction, e.g. the part of an item's lifetime that is left.
/// </summary>
public delegate void VoidFloatDelegate(float val);

/// <summary>
/// A callback with the caller's parameter.
/// </summary>
public delegate void VoidObjectDelegate(object param);

/// <summary>
/// The clothes put on and taken off in one change, as item ids.
/// </summary>
public delegate void VoidDessClothDelegate(List<string> putOn, List<string> putOff);

/// <summary>
/// Called with its parameter once a screen has been opened.
/// </summary>
public delegate void OpenCallBack(object param);

/// <summary>
/// Gets the broad-jump ranking read from the server.
/// </summary>
public delegate void GetJumpDataCallBack(List<BroadJumpInfoData> lst, object param);

/// <summary>
/// Tells the bag that an item was marked for sale (true) or unmarked.
/// </summary>
public delegate void OnSaleChangedDelegate(bool sale);

/// <summary>
/// Gets a gesture that began on the interface instead of the scene.
/// </summary>
public delegate void UIStopGestureDelegate(Gesture gesture);

/// <summary>
/// Gets a finger event that began on the interface instead of the scene.
/// </summary>
public delegate void UIStopFingerEventDelegate(FingerEvent e);
