/*
 * Holds a list of UserData for park sync and adds no request-building code of its own.
 */
using System.Collections.Generic;

namespace Com.Zalsafen.Game.Dto
{
	public class ParkSyncDto : BaseDto
	{
		public List<UserData> userList;

		public ParkSyncDto()
		{
		}
	}
}
