/*
 * Builds race requests. user_id from the base class is always added after msg and cmd. The switch
 * then adds pet, race type and place for "2", run results for "5", a bet for "4", or a rank type
 * for "3". Unlisted commands send only those three base fields.
 */
using Com.Zalsafen.Common.JSON;
using Com.Zalsafen.Common.Tool;

namespace Com.Zalsafen.Game.Dto
{
	public class RaceDto : BaseDto
	{
		public int petId;

		public int raceType;

		public int place;

		public int rankType;

		public float hurdleDistance;

		public int collectedCoin;

		public int collectedBone;

		public int collectedEnergy;

		public int hurdleRandomFactor;

		public int hurdleCollectCount;

		public int betType;

		public int betAmount;

		public int betTrackIdx;

		public RaceDto()
		{
		}

		public override JSONObject GetSendJSONObject()
		{
			JSONObject jSONObject = CommonTool.GenJSONObject(msg, cmd);
			// Added before the switch, so every cmd carries the sender's id.
			jSONObject.Add("user_id", userId);
			switch (cmd)
			{
			case "2":
				jSONObject.Add("pets_id", petId);
				jSONObject.Add("race_type", raceType);
				jSONObject.Add("race_place", place);
				break;
			case "5":
				jSONObject.Add("pets_id", petId);
				jSONObject.Add("race_type", raceType);
				// hurdleDistance is the only float sent. The collected counts and hurdle values
				// that follow are ints set by the caller after a run.
				jSONObject.Add("race_hurdle_best_distance", hurdleDistance);
				jSONObject.Add("collected_coin_num", collectedCoin);
				jSONObject.Add("collected_bone_num", collectedBone);
				jSONObject.Add("collected_energy_num", collectedEnergy);
				jSONObject.Add("hurdle_random_factor", hurdleRandomFactor);
				jSONObject.Add("hurdle_collect_count", hurdleCollectCount);
				break;
			case "4":
				jSONObject.Add("race_type", raceType);
				// Bet command "4" sends no pets_id. The chosen track index goes in
				// race_bet_pet_idx, and the currency type and amount go separately.
				jSONObject.Add("race_bet_pet_idx", betTrackIdx);
				jSONObject.Add("race_bet_money_type", betType);
				jSONObject.Add("race_bet_money_amount", betAmount);
				break;
			case "3":
				// Command "3" sends only the rank type, beside the user id.
				jSONObject.Add("race_rank_type", rankType);
				break;
			}
			return jSONObject;
		}
	}
}
