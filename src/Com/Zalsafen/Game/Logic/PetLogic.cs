/*
 * Builds pet-related server requests and reads pet data sent back by the server. Most methods take
 * a PetDto, or convert a BaseDto into one with ParseDto, set msg "pets" and a command code, and
 * pass it to SendHTTPRequest from ABaseLogic. ParsePetsData handles data coming in: it fills a
 * UserData from a JSON record and, for the local player, updates task triggers and achievement
 * progress. AgreeAdopt works with FreshAgreeAdopt, which runs as the response callback and removes
 * the adopted pet locally on success. The donation getters and OnSelectJob only forward to
 * PetDonateMgr.i.
 */
using UnityEngine;
using System.Collections;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Common.Dto;
using Com.Zalsafen.Common.Logic;
using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Common.JSON;
using System.Collections.Generic;
using Com.Zalsafen.Common.Tool;

namespace Com.Zalsafen.Game.Logic
{
	public class PetLogic : ABaseLogic
	{
		public PetLogic()
		{
			
		}
		
		public void Fresh(PetData petData)
		{
			// The dto is taken from dtoMgr, not from the caller, and petData must be non-null
			// because its id is read directly.
			PetDto petDto=dtoMgr.GetDto<PetDto>();
			petDto.petId=petData.m_PetId;
			petDto.cmd="9";
			SendHTTPRequest(petDto);
		}

		public void GetPets(PetDto petDto)
		{
			petDto.cmd="15";
			petDto.msg="pets";
			SendHTTPRequest(petDto);
		}
		
		//添加玩家生病、睡着信息
		public void SendSickSleep(BaseDto dto)
		{
			// Takes any BaseDto as given and only sets cmd to 8, so msg stays whatever the caller
			// set.
			dto.cmd="8";
			SendHTTPRequest(dto);
		}
		
		
		public void GetPetsByUserId(PetDto petDto)
		{
			petDto.cmd="16";
			petDto.msg="pets";
			SendHTTPRequest(petDto);
		}
		
		//分析玩家宠物数据
		public void ParsePetsData(JSONObject json,UserData userData)
		{
			// Each entry of pets_data has a string key and holds one pet's Hashtable. If the
			// record is missing, userData is left untouched and the task and achievement updates
			// below are skipped.
			Hashtable obj=json.GetRecd<Hashtable>("pets_data");
			if(obj!=null)
			{
				IDictionaryEnumerator enumerator=obj.GetEnumerator();
				while(enumerator.MoveNext())
				{
					string key=enumerator.Key as string;
					// The true flag is passed straight to ParsePetData. Entries that come back
					// null are skipped, not added.
					PetData tPetData=PetDataMgr.i.ParsePetData(CommonUtils.GetVal<Hashtable>(obj,key),true);
					if(tPetData!=null)
						userData.AddPetData(tPetData);
				}
				
				// Only the local player's data drives tasks and achievements; other users' pets
				// are just added. The counts below come from UserMgr.i.MyUserData, not from the
				// userData argument.
				if(userData.userId==UserMgr.i.MyUserId)
				{
				    List<PetData> allPetDataList=UserMgr.i.MyUserData.GetAllMyPetVisibleDatas();
				    int activePetCount = 0;
				
					if(allPetDataList!=null)
					{
						//个人宠物数目
						activePetCount = allPetDataList.Count;
						int level30PetNaum=0;
						// Example: visible pets at levels 35, 12 and 30, with the level-12 pet
						// sick, give level30PetNaum 2, activePetCount 3 and one
						// E_CARE_ILL_PET_HEALTH trigger with value 2.
						for(int i=0;i<allPetDataList.Count;i++)
						{
							PetData temp=allPetDataList[i];
							if(temp == null)
								continue;
								
							if(temp.level>=30)
								level30PetNaum++;
							if(temp.m_IsSick)
							{
								TaskMgr.i.AddTriggerTaskToCurrent(ETaskActionType.E_CARE_ILL_PET_HEALTH,2); //照顾生病的看做增加健康状况
							}
						}
						
						// Both achievement updates run only when the visible list is non-null. An
						// empty list reports 0 for each.
						AchievementMgr.i.UpdateAchievementProgress(ETaskActionType.E_HAVE_THIRTY_LEVEL_PETS_NUM, level30PetNaum);
						AchievementMgr.i.UpdateAchievementProgress(ETaskActionType.E_I_HAVE_PETS, activePetCount);
					}
				}
			}		
		}
		
		//保持宠物的信息
		public void SavePetInfo(BaseDto dto)
		{
			// ParseDto converts the incoming BaseDto to a PetDto before the routing fields are
			// set. The other methods here that take a BaseDto follow the same pattern.
			PetDto petDto=dto.ParseDto<PetDto>();
			petDto.cmd="4";
			petDto.msg="pets";
			SendHTTPRequest(petDto);
		}
		
		public void AdoptUserPets(BaseDto dto)
		{
			PetDto petDto=dto.ParseDto<PetDto>();
			petDto.msg="pets";
			petDto.cmd="6";
			SendHTTPRequest(petDto);
		}
		
		//之前领养的宠物收回
		public void AdoptBackMyPets(BaseDto dto)
		{
			PetDto petDto=dto.ParseDto<PetDto>();
			petDto.msg="pets";
			petDto.cmd="7";
			SendHTTPRequest(petDto);
		}
		
		//领养宠物
		public void AdoptPets(BaseDto dto)
		{
		}
		
		//照顾宠物
		public void CarePets(BaseDto dto)
		{
			PetDto petDto=dto.ParseDto<PetDto>();
			petDto.msg="pets";
			petDto.cmd="3";
			SendHTTPRequest(petDto);
		}
		
		//清洗宠物
		public void BathPets(BaseDto dto)
		{
            PetDto petDto = dto.ParseDto<PetDto>();
            petDto.msg = "pets";
            petDto.cmd = "17";
            SendHTTPRequest(petDto);
		}
		
		//一键清理
		public void OneKeyClean(BaseDto dto)
		{
            PetDto petDto = dto.ParseDto<PetDto>();
            petDto.msg = "pets";
            petDto.cmd = "20";
            SendHTTPRequest(petDto);
		}
		
		//玩弄宠物
		public void TouchPets(BaseDto dto)
		{
			PetDto petDto=dto.ParseDto<PetDto>();
			petDto.msg="pets";
			petDto.cmd="18";
			SendHTTPRequest(petDto);
		}
		
		//存放、收回宠物
		public void SaveStorage(PetDto petDto)
		{
			// This method and the ones after it change and send the PetDto they are given
			// directly, without ParseDto.
			petDto.msg="pets";
			petDto.cmd="13";
			SendHTTPRequest(petDto);
		}
		
		//改变宠物照顾类型
		public void ChangeCareType(PetDto petDto)
		{
			petDto.msg="pets";
			petDto.cmd="14";
			SendHTTPRequest(petDto);
		}
		
		//请求领养
		public void ReqAdopt(PetDto petDto)
		{
			petDto.msg="pets";
			petDto.cmd="10";
			SendHTTPRequest(petDto);
		}
		
		//同意领养
		public void AgreeAdopt(PetDto petDto)
		{
			petDto.msg="pets";
			petDto.cmd="11";
			// Setting uiCallback replaces any callback the caller set, so the response is handled
			// by FreshAgreeAdopt.
			petDto.uiCallback = new ParamDtoDelegate(FreshAgreeAdopt);
			SendHTTPRequest(petDto);
		}
		
		public void FreshAgreeAdopt(BaseDto dto)
		{
			// Nothing changes locally if the response failed or if PetDataMgr.i no longer knows
			// the pet id.
			if(dto.IsSuccess)
			{
				PetDto petDto = dto as PetDto;
				PetData petData = PetDataMgr.i.GetPetData(petDto.petId);
				if(petData != null)
				{
					// The pet is removed from PetAICtrl.i by its PetKey before its data is removed
					// from the player's list.
					PetAICtrl.i.DelPet(petData.PetKey);
					UserMgr.i.MyUserData.RemovePetData(petData);
				}
			}
		}
		
		//拒绝领养
		public void ReuseAdopt(PetDto petDto)
		{
			petDto.msg="pets";
			petDto.cmd="12";
			SendHTTPRequest(petDto);
		}
		
		//从自选宠物中领取对应的宠物
		public void ChoosePets(PetDto petDto)
		{
			petDto.msg="pets";
			petDto.cmd="2";
			SendHTTPRequest(petDto);
		}
		
		//领取朋友赠送的宠物
		public void ReceiveGiftPet(PetDto petDto)
		{
			petDto.msg="pets";
			petDto.cmd="19";
			SendHTTPRequest(petDto);
		}
		
		//回收宠物
		public void RecyclePet(PetDto petdto)
		{
			petdto.msg="pets";
			petdto.cmd="21";
			SendHTTPRequest(petdto);
		}
		
		//宠物休息
		public void RespitePet(PetDto petdto)
		{
			petdto.msg="pets";
			petdto.cmd="22";
			SendHTTPRequest(petdto);
		}
		
		/// <summary>
		/// These accessors and OnSelectJob forward to PetDonateMgr.i and add no logic of their own.
		/// </summary>
		public BlessingType GetBlessingType(int id)
		{
			return PetDonateMgr.i.GetBlessingType(id);
		}
		
		public DonateJob GetDonateJob(int id)
		{
			return PetDonateMgr.i.GetDonateJob(id);
		}
		
		public DonateJobBlessing GetJobBlessing(int id)
		{
			return PetDonateMgr.i.GetJobBlessing(id);
		}
		
		public void OnSelectJob(DonateJobItem item)
		{
			PetDonateMgr.i.OnSelectJob(item);
		}
		
		public BlessingItem GetBlessingItem(int type, int stage)
		{
			return PetDonateMgr.i.GetBlessingItem(type, stage);
		}
		
		public void DonatePet(PetDto petdto)
		{
			Debug.LogError("DonatePet petId :"+petdto.petId);
			Debug.LogError("DonatePet jobId :"+petdto.jobId);
			petdto.msg="pets";
			petdto.cmd="23";
			SendHTTPRequest(petdto);
		}
	}
}
