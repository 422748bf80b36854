using UnityEngine;
using Com.Zalsafen.Common.UI;
using Com.Zalsafen.Game.DataStruct;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Common.GameLog;
/// <summary>
/// Empty notice screen that only inherits YxBaseUI behaviour.
/// </summary>
public class VipNoticeUI : YxBaseUI
{
     
}
