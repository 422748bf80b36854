/*
 * Holds one park room's server address and occupancy. IsFull compares the current head count with
 * the VIP or non-VIP cap. Compare orders rooms by id and places nulls first.
 */
using UnityEngine;
using Com.Zalsafen.Common.UI;
public class ParkHouseData : YxWrapItemData
{
	public int id;
	public string zone;
	public int serverId;
	public string serverIP;
	public int port;
	public string name;
	public int curNumber;
	public int maxNumberNoneVip;
	public int maxNumberVip;

	public bool isDefOpen;

	public bool IsFull (bool isVip) {
		if (isVip) {
			return curNumber >= maxNumberVip;
		} else {
			return curNumber >= maxNumberNoneVip;
		}
	}

	public static int Compare(ParkHouseData x, ParkHouseData y) {
		if(x == null && y != null) {
			return -1;
		}
		if(x == null && y == null) {
			return  0;
		}
		if(x != null && y == null) {
			return 1;
		}
		if(x.id > y.id) {
			return 1;
		}else if(x.id == y.id) {
			return 0;
		}else {
			return -1;
		}
	}
}
