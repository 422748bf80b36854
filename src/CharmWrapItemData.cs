/*
 * One charm ranking entry: rank id, points, user, pet and clothes.
 */
using Com.Zalsafen.Common.UI;

public class CharmWrapItemData : YxWrapItemData
{
	public int id;
	public string updateTime;
	public int points;
	public UserData userData;
	public PetData petData;
	public string[] clothes;
}
