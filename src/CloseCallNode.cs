/// <summary>
/// 关闭时的回调及其参数
/// </summary>
public class CloseCallNode
{
	/// <summary>
	/// Pairs a close callback with the argument it is later invoked with.
	/// </summary>
	public CloseCallBack call;
	
	public object param;
	
	public CloseCallNode(CloseCallBack call, object param)
	{
		this.call = call;
		this.param = param;
	}
}
