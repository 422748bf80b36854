/*
 * Routes server replies for the password-recovery requests by command code: code 2 goes to the
 * find step and code 3 to the change step, on success and on failure alike, while code 1 and any
 * other code are accepted with no effect.
 */
namespace Com.Zalsafen.Game.Action
{
public class FindPwdAction : Com.Zalsafen.Common.Action.AbstractBaseAction
{
	public FindPwdAction ()
	{
	}

	public override void DoSuccess (BaseDto dto)
	{
		switch (dto.cmd) {
		case "1":
			break;
		case "2":
			DoFind (dto);
			break;
		case "3":
			DoChg (dto);
			break;
		
		}
	}
	
	private void DoFind (BaseDto dto)
	{
		
	}
	
	private void DoChg (BaseDto dto)
	{
		
	}

	
	
	
	public override void DoFail (BaseDto dto)
	{
		switch (dto.cmd) {
		case "1":
			break;	
		case "2":
			DoFindFail (dto);
			break;
		case "3":
			DoChgFail (dto);
			break;
		}
	}
	
	private void DoChgFail (BaseDto dto)
	{
		Com.Zalsafen.Common.JSON.JSONObject json = dto.resposeJSON;
		// ret_type is read from the received JSON as text, so the cases below match strings, not
		// numbers.
		string retType = json.GetRecd<string> ("ret_type");
		switch (retType) {
		case "2":
			break;
		case "3":
			break;
		}
	}
	
	private void DoFindFail (BaseDto dto)
	{
		Com.Zalsafen.Common.JSON.JSONObject json = dto.resposeJSON;
		string retType = json.GetRecd<string> ("ret_type");
		switch (retType) {
		case "10006":
			break;//邮箱不对,不能找回
		case "1":
			break;//用户名为空
		}
	}
}
}
