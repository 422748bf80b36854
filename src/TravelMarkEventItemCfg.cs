/// <summary>
/// Plain config record for one map event, holding public fields only.
/// </summary>
public class TravelMarkEventItemCfg
{
	public int map_id;
	public int eventId;
	public int rareType;
	public int noticeType;
	public int resultType;
	public int payNum;
	public string strNotice;
}
