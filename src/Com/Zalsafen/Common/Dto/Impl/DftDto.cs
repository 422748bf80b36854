namespace Com.Zalsafen.Common.Dto.Impl
{
	/// <summary>
	/// 默认的dto
	/// </summary>
	public class DftDto : BaseDto
	{
	}
}
