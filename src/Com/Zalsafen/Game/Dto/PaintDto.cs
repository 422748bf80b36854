/*
 * Builds the outgoing JSON for paint changes. It adds msg and cmd by hand. For cmd "1" it flattens
 * the changedPaints list into one comma-separated string under "changed_paints". Any other cmd
 * sends only msg and cmd.
 */
using Com.Zalsafen.Common.JSON;
using System.Collections.Generic;

namespace Com.Zalsafen.Game.Dto
{
	public class PaintDto : BaseDto
	{
		/// <summary>
		/// Starts empty rather than null, so the loop below runs zero times if nothing was added.
		/// </summary>
		public List<BagItem> changedPaints = new List<BagItem>();

		public PaintDto()
		{
		}

		public override JSONObject GetSendJSONObject()
		{
			JSONObject jSONObject = new JSONObject(false);
			jSONObject.Add("msg", msg);
			jSONObject.Add("cmd", cmd);
			if (cmd == "1")
            {
				string text = string.Empty;
				for (int i = 0; i < changedPaints.Count; i++)
                {
					// Each entry is the position text, "_", the euler-angle text, then the
					// location enum cast to int with no separator, followed by a comma.
					text = text + changedPaints[i].paintItemLocalPosition.ToString() + "_" + changedPaints[i].paintItemLocalEulerAngles.ToString() + ((int)changedPaints[i].location).ToString() + ",";
				}
				if (text.Length > 0)
				{
					// Drops the trailing comma. With an empty list the string stays empty and is
					// still sent under changed_paints.
					text = text.Remove(text.Length - 1);
				}
				jSONObject.Add("changed_paints", text);
			}
			return jSONObject;
		}
	}
}
