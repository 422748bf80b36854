/// <summary>
/// One row of the listing fee table, looked up by id.
/// </summary>
public class TradeFeeData
{

	public int id= 0;
	
	/// <summary>
	/// 交易持续时间
	/// </summary>
	public int time = 0;
	
	/// <summary>
	/// 交易费用类型
	/// </summary>
	public int feeType = 0;
	
	/// <summary>
	/// 交易费用
	/// </summary>
	public int feeCount = 0;
	

	
}
