/*
 * Declares a VIP notice UI with no members beyond its base class.
 */
using UnityEngine;
using Com.Zalsafen.Common.UI;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;
public class VipNoticeUI : YxBaseUI
{
     
}
