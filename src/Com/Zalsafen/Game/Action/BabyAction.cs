/*
 * Handles pet-adoption replies: command 1 hands the whole reply to BabyMgr, and command 2 parses
 * the adopted pet.
 */
using System;
using System.Collections;
using Com.Zalsafen.Common.Action;
using Com.Zalsafen.Common.JSON;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Manager;

namespace Com.Zalsafen.Game.Action
{
	public class BabyAction : AbstractBaseAction
	{
		public BabyAction ()
		{
		}

		public override void DoSuccess (BaseDto dto)
		{
			base.DoSuccess (dto);
			switch (dto.cmd) {
				case "1":
					Get (dto);
					break;
				case "2":
					ParseAdopt (dto);
					break;
			}
		}

		void Get (BaseDto dto)
		{
			BabyMgr.i.Parse (dto);
		}

		//领养宠物
		void ParseAdopt (BaseDto dto)
		{
			// The adopted pet is attached to the reply's BabyDto only when pets_data exists and
			// PetDataMgr returns a pet. Otherwise adoptPetData is left unchanged.
			Hashtable h = dto.resposeJSON.GetRecd<Hashtable> ("pets_data");
			if (h != null) {
				PetData p = PetDataMgr.i.ParsePetData (h, true);
				if (p != null) {
					BabyDto bDto = dto as BabyDto;
					bDto.adoptPetData = p;
				}
			}
		}
	}
}
