/*
 * Handles magical chest replies by logging success; it reads nothing from the response and changes
 * no state.
 */
using Com.Zalsafen.Common.Action;
using Com.Zalsafen.Common.JSON;
using Com.Zalsafen.Common.Tool;
using System;

namespace Com.Zalsafen.Game.Action
{
    public class MagicalChestAction : AbstractBaseAction
    {
        public MagicalChestAction()
            : base()
        {
        }

        public override void DoSuccess(BaseDto dto)
        {
            DebugTool.Log("[MagicalChestAction].DoSuccess");
        }
    }
}
