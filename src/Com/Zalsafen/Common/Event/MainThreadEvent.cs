using Com.Zalsafen.Common.Dto.Impl;

namespace Com.Zalsafen.Common.Event
{
	/// <summary>
	/// 主线程事件
	/// </summary>
	public class MainThreadEvent
	{
		//int参数
		public int intParam;

		//参数
		public object param;

		//dto
		public BaseDto dto;

		/// <summary>
		/// 回调函数
		/// </summary>
		public event CallFunc callFuncEvents;

		/// <summary>
		/// 传递dto到onMainThread中
		/// </summary>
		public event ParamDtoDelegate dtoCallFuncEvents;

		/// <summary>
		/// 调用
		/// </summary>
		public event VoidIntDelegate callVoidIntFuncEvents;
		
		/// <summary>
		/// 执行
		/// </summary>
		public void Execute()
		{
			// Handlers run in fixed order: param, then dto, then intParam; an exception in one
			// stops the later ones.
			if (callFuncEvents != null)
			{
				callFuncEvents(this.param);
			}
			//传递dto到事件中
			if(dtoCallFuncEvents != null)
			{
				dtoCallFuncEvents(this.dto);
			}
			//调用
			if(callVoidIntFuncEvents != null)
			{
				callVoidIntFuncEvents(this.intParam);
			}
		}
	}
}
