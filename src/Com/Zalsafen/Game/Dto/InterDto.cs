/*
 * Builds the outgoing JSON for social interactions between two pets: gifts, replies, requests,
 * hatching and relationships. When interData is set, GetSendJSONObject first copies its petId and
 * tPetId into this object's fields, which overwrites any values set directly. Each command group
 * then reads either those fields or interData and giftData directly. Callers must fill the source
 * that their command reads.
 */
using System.Collections.Generic;
using UnityEngine;
using Com.Zalsafen.Game.Data;
using Com.Zalsafen.Common.Tool;

namespace Com.Zalsafen.Game.Dto
{
    public class InterDto : BaseDto
    {
        public int petId;
        public GiftData giftData;
        public InterData interData;
        public int addVal;
        public string sendWord;
        public string itemId;
        public string itemIdx;
        static Dictionary<string, int> msgBagSet = new Dictionary<string, int>() {
		{"1",1},//花费宝石
		{"2",1},//请求增加的数值
		{"3",1},//赠送礼物
		{"4",1},//赠送附带文字的礼物
		{"5",1},//领取礼物
		{"6",1},//拒收礼物
		{"7",1},//选择好友生日回复
		{"8",1},//快捷回复好友请求
		{"9",1},//拒绝好友请求
		{"10",1},//孵蛋
		{"11",1},//决定是否孵小孩
		{"12",1},//决定是否送小孩
		{"13",1},//解除婚约或教父母关系
		{"14",1},//发送结婚或义结请求
		{"15",1},//请求义结金兰数
		{"16",1},//对方同意婚约请求或教父母关系
		{"17",1},//发送聘请教母或教父请求
	};
        public int babyState = 0;//领养，遗弃，1表示领养，0表示遗弃
        public int tPetId = 0;

        public InterDto()
        {

        }

        public override Com.Zalsafen.Common.JSON.JSONObject GetSendJSONObject()
        {
            Com.Zalsafen.Common.JSON.JSONObject jo = Com.Zalsafen.Common.Tool.CommonTool.GenJSONObject(msg, cmd);

            // The copy runs for every cmd and writes this object's fields permanently. After the
            // call, petId and tPetId show interData's values.
            if (interData != null)
            {
                petId = interData.petId;
                tPetId = interData.tPetId;
            }

            switch (cmd)
            {
                // cmd "1" reads petId, which may have come from interData.
                case "1":
                    jo.Add("pets_id", petId);
                    break;
                case "2":
                    // This group reads the target pet from interData.tPetData.m_PetId, not from
                    // tPetId, so interData and its tPetData must be set. The same holds for cmd
                    // "3", "4", "7", "10" and "16".
                    jo.Add("pets_id", interData.petId);
                    jo.Add("t_pets_id", interData.tPetData.m_PetId);
                    jo.Add("val", addVal);
                    break;

                case "5":
                case "8":
                case "6":
                case "9":
                    // The gift commands "5", "6", "8" and "9" send only the gift record's id, so
                    // giftData must be set.
                    jo.Add("id", giftData.id);
                    break;
                case "16":
                case "3":
                    jo.Add("pets_id", interData.petId);
                    jo.Add("t_pets_id", interData.tPetData.m_PetId);
                    break;
                case "4":
                case "7":
                    jo.Add("pets_id", interData.petId);
                    jo.Add("t_pets_id", interData.tPetData.m_PetId);
                    jo.Add("item_id", itemId);
                    // The message text is Base64-encoded. itemId goes as plain text.
                    jo.Add("content", CommonUtils.Base64Encode(sendWord));
                    break;
                case "10":
                    jo.Add("pets_id", interData.petId);
                    jo.Add("t_pets_id", interData.tPetData.m_PetId);
                    jo.Add("baby", babyState);
                    break;
                case "11":
                case "12":
                    // cmd "11" and cmd "12" read petId and tPetId, which can be set without
                    // interData, and send the choice in babyState.
                    jo.Add("pets_id", petId);
                    jo.Add("t_pets_id", tPetId);
                    jo.Add("baby", babyState);
                    break;
                case "13":
                case "17":
                case "14":
                    jo.Add("pets_id", petId);
                    jo.Add("t_pets_id", tPetId);
                    // addVal is reused here as baby_rate, and the item is sent as an id and idx
                    // pair.
                    jo.Add("baby_rate", addVal);
                    jo.Add("item_id", itemId);
                    jo.Add("idx", itemIdx);
                    break;
                case "15":
                    jo.Add("pets_id", petId);
                    break;
            }
            return jo;
        }

    }
}
