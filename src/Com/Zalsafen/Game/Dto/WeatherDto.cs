/*
 * Builds weather requests. Commands "10" and "11" add url and an http_method of "2". Other
 * commands send only msg and cmd.
 */
using Com.Zalsafen.Common.JSON;
using Com.Zalsafen.Common.Tool;

namespace Com.Zalsafen.Game.Dto
{
	public class WeatherDto : BaseDto
	{
		public string url;

		public WeatherDto()
		{
		}

		public override JSONObject GetSendJSONObject()
		{
			JSONObject jSONObject = CommonTool.GenJSONObject(msg, cmd);
			switch (cmd)
			{
			case "10":
			case "11":
				jSONObject.Add("url", url);
				// The http_method value is a fixed string, not a field.
				jSONObject.Add("http_method", "2");
				break;
			}
			return jSONObject;
		}
	}
}
