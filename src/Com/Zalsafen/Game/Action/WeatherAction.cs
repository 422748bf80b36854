/*
 * Declares WeatherAction with no members of its own. All its reply handling is inherited unchanged
 * from AbstractBaseAction.
 */
using Com.Zalsafen.Common.Action;
using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Common.JSON;

namespace Com.Zalsafen.Game.Action
{
    public class WeatherAction : AbstractBaseAction
    {

    }
}
