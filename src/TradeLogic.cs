using System.Collections;
using Com.Zalsafen.Common.Logic;
using Com.Zalsafen.Common.UI;

/// <summary>
/// 贸易行逻辑类
/// </summary>
public class TradeLogic: ABaseLogic
{
	/// <summary>
	/// Apart from the Send methods, which post "trade" requests, every member passes straight
	/// through to TradeMgr.i and keeps no state of its own.
	/// </summary>
	public TradeLogic()
    {

    }

    /// <summary>
    /// 显示该订单详细信息
    /// </summary>
    public void ShowTradeDes( TradeData data )
    {
        TradeMgr.i.ShowTradeDes( data );
    }

    /// <summary>
    /// 点击分页按钮
    /// </summary>
    /// <param name="type"></param>
    public void OnTab( TradeType type )
    {
        TradeMgr.i.OnTab( type );
    }
    /// <summary>
    /// 跳转到上一页
    /// </summary>
    public void GoToForwardPage()
    {
        TradeMgr.i.GoToForwardPage();
    }

    /// <summary>
    /// 梯转到下一页
    /// </summary>
    public void GoToNextPage()
    {
        TradeMgr.i.GoToNextPage();
    }

    /// <summary>
    /// 直接跳到某一页 0开始计数
    /// </summary>
    /// <param name="page"></param>
    public void JumpToPage( int page )
    {
        // Page numbers start at 0.
        TradeMgr.i.JumpToPage( page );
    }

    /// <summary>
    /// 待出售列表加东西
    /// </summary>
    /// <param name="data"></param>
    public void AddSoldItem( TradeData data )
    {
        TradeMgr.i.AddSoldItem( data );
    }

    /// <summary>
    /// 刷新当前界面
    /// </summary>
    public void FreshCurrentPage()
    {
        TradeMgr.i.FreshCurrentPage();
    }

    /// <summary>
    /// 清空缓存
    /// </summary>
    public void ClearData()
    {
        TradeMgr.i.ClearData();
    }

    /// <summary>
    /// 打开选择面板
    /// </summary>
    public void ShowChoicePanel( TradeData mData )
    {
        TradeMgr.i.ShowChoicePanel( mData );
    }
    
    /// <summary>
    /// 打开物品选择面板
    /// </summary>
    public void OpenAddItemPanel()
    {
        TradeMgr.i.OpenAddItemPanel();
    }

    /// <summary>
    /// 购买物品
    /// </summary>
    public void BuyItem( TradeData mData )
    {
        TradeMgr.i.BuyItem( mData );
    }

    /// <summary>
    /// 刷新物品
    /// </summary>
    public void DoRefresh()
    {
        TradeMgr.i.DoRefresh();
    }

    /// <summary>
    /// 返回当前贸易行类型
    /// </summary>
    /// <returns></returns>
    public TradeType GetCurrentTradeType()
    {
        return TradeMgr.i.GetCurrentTradeType();
    }

    /// <summary>
    /// 返回当前页码
    /// </summary>
    /// <returns></returns>
    public int GetCurrentPage()
    {
        return TradeMgr.i.GetCurrentPage();
    }
	
	/// <summary>
	/// The page limits, max/min ids and refresh checks all come from TradeMgr; this class adds no
	/// rules of its own.
	/// </summary>
	public int GetCurrentTradeMaxPage()
    {
		return TradeMgr.i.GetCurrentTradeMaxPage();
    }
	
	/// <summary>
	/// The max and min ids are looked up per trade type, so each tab keeps its own range.
	/// </summary>
	public long GetTradeMaxId( TradeType type )
	{
		return TradeMgr.i.GetTradeMaxId( type );
	}
	
	public long GetTradeMinId( TradeType type )
	{
		return TradeMgr.i.GetTradeMinId( type );
	}
    /// <summary>
    /// 返回缓存的贸易行费用数据
    /// </summary>
    /// <returns></returns>
    public TradeFeeData GetFeeData( int id )
    {
        return TradeMgr.i.GetFeeData( id );
    }

    /// <summary>
    /// 返回贸易行费用数据配表的最大下标
    /// </summary>
    /// <returns></returns>
    public int GetFeeDataMaxIdx()
    {
        return TradeMgr.i.GetFeeDataMaxIdx();
    }

    /// <summary>
    /// 返回当前n已上架的东西的数量
    /// </summary>
    /// <returns></returns>
    public int GetMyCurrentItemNum()
    {
        return TradeMgr.i.GetMyCurrentItemNum();
    }

    /// <summary>
    /// 返回当前玩家最大的个人可出售数量
    /// </summary>
    /// <returns></returns>
    public int GetMyMaxItemNum()
    {
        return TradeMgr.i.GetMyMaxItemNum();
    }

    /// <summary>
    /// 获取当前选择的贸易数据
    /// </summary>
    /// <returns></returns>
    public TradeData GetSelectesTradeData()
    {
        return TradeMgr.i.GetSelectesTradeData();
    }

    /// <summary>
    /// 贸易行是否能使用金币购买
    /// </summary>
    /// <returns></returns>
    public bool IfCanUseCoin()
    {
        return TradeMgr.i.CanUseCoin;
    }

    /// <summary>
    /// 获取上架的东西的列表
    /// </summary>
    /// <returns></returns>
    public Hashtable GetAddedItemTable()
    {
        return TradeMgr.i.GetAddedItemTable();
    }

    /// <summary>
    /// Tab switching and the refresh button are checked separately, so one can be allowed while the
    /// other is not.
    /// </summary>
    public bool CanDoTabRefresh( TradeType type )
    {
        return TradeMgr.i.CanDoTabRefresh( type );
    }

    public bool CanDoBtnRefresh( TradeType type )
    {
        return TradeMgr.i.CanDoBtnRefresh( type );
    }

	public void SetAddedDataId( long dataId )
	{
		TradeMgr.i.SetAddedDataId( dataId );
	}

    /// <summary>
    /// 发送获取最新数据请求
    /// </summary>
    public void SendGetNewDataMsg(TradeDto dto)
    {
        // "trade" commands: 1 newest data, 2 older data, 3 list an item, 4 buy, 5 withdraw a
        // listing, 6 my own listings.
        dto.msg = "trade";
        dto.cmd = "1";
        SendHTTPRequest( dto );
    }

    /// <summary>
    /// Fetches the older page of trade data, as opposed to cmd 1, which fetches the newest.
    /// </summary>
    public void SendGetPastDataMsg(TradeDto dto)
    {
        dto.msg = "trade";
        dto.cmd = "2";
        SendHTTPRequest( dto );
    }

    /// <summary>
    /// 发送添加出售物品的请求
    /// </summary>
    /// <param name="dto"></param>
    public void SendAddItemMsg(TradeDto dto)
    {
        dto.msg = "trade";
        dto.cmd = "3";
        SendHTTPRequest( dto );
    }

    /// <summary>
    /// 发送购买物品请求
    /// </summary>
    /// <param name="dto"></param>
    public void SendBuyItemMsg(TradeDto dto)
    {
        dto.msg = "trade";
        dto.cmd = "4";
        SendHTTPRequest( dto );
    }

    /// <summary>
    /// 发送撤销已出售的物品的请求
    /// </summary>
    /// <param name="dto"></param>
    public void SendRemoveItemMsg(TradeDto dto)
    {
        dto.msg = "trade";
        dto.cmd = "5";
        SendHTTPRequest( dto );
    }

    /// <summary>
    /// 发送获取个人交易列表数据的请求
    /// </summary>
    /// <param name="dto"></param>
    public void SendGetMyDataMsg( TradeDto dto )
    {
        dto.msg = "trade";
        dto.cmd = "6";
        SendHTTPRequest( dto );
    }
}
