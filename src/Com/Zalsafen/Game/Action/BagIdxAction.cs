/*
 * Handles bag-index replies. Command 1 passes the bag_idx_data table to BagIdxMgr.ParseALL, other
 * commands are ignored, and the base success handler is not called.
 */
using System;
using System.Collections;
using Com.Zalsafen.Common.Action;
using Com.Zalsafen.Common.JSON;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Manager;

namespace Com.Zalsafen.Game.Action
{
	public class BagIdxAction : AbstractBaseAction
	{
		public BagIdxAction ()
		{
		}

		public override void DoSuccess(BaseDto dto)
		{
			switch (dto.cmd)
			{
				case "1":
					DoGet(dto);
					break;
			}
		}

		void DoGet(BaseDto dto)
		{
			Hashtable h = dto.resposeJSON.GetRecd<Hashtable> ("bag_idx_data");
			BagIdxMgr.i.ParseALL (h);
		}
	}
}
