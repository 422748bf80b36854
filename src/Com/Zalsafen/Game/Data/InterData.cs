/*
 * Holds one interaction record between a local pet (petId) and another user's pet (tPetId), with
 * val, xxoo count and time, baby fields, gift id and baby request time. Parse fills the record
 * from a server table. ToTable writes the same keys back, starting from the target pet's base
 * info. Both pets are looked up in PetDataMgr on each read, and the target's last found PetData is
 * kept as a fallback.
 */
using System;
using System.Collections;
using UnityEngine;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.JSON;
using Com.Zalsafen.Common.Data;
using Com.Zalsafen.Common.UI;

namespace Com.Zalsafen.Game.Data {
	public class InterData : YxWrapItemData {
		public const int MAX_XO_CONT_PER_DAY = 5;
		public const int XXOO_WAIT_MIN = 45;
		
		public int petId;
		private int _tPetId;
		private PetData _tPetData;
		public int baby = 1;
		
		public string tNickName;
		public int tUserId;
		public int val;
		public int xoCnt;
		public string fromLocal = "true";
		public int state;
		
		public int babyRate;
		public DateTime xoTime;
		public int giftId;
		public DateTime reqBabyTime;
		
		public PetData petData {
			get {
				return PetDataMgr.i.GetPetData (petId);
			}
		}

		public int tPetId {
			get {
				return _tPetId;
			}
			set {
				_tPetId = value;
			}
		}
		
		/// <summary>
		/// Returns the manager's PetData for tPetId when it has one and remembers it. Otherwise it
		/// returns the remembered one, which Parse seeds from the table.
		/// </summary>
		public PetData tPetData {
			get {
				PetData tPetData = PetDataMgr.i.GetPetData (tPetId);
				if (tPetData != null) {
					this._tPetData = tPetData;
				}
				return this._tPetData;
			}
		}
		
		/// <summary>
		/// Missing data on either side counts as same sex, so only two known, differing genders
		/// give false.
		/// </summary>
		public bool IsSameSex {
			get {	
				return petData == null || tPetData == null || petData.m_Gender == tPetData.m_Gender;
			}
		}
		
		public void Parse (Hashtable interTab) {
			// The target pet must be parsed first, because tPetId is taken from the parsed
			// PetData.
			_tPetData = PetDataMgr.i.ParsePetData(interTab, false);
			tPetId = _tPetData.m_PetId;
			string _nickName = CommonUtils.GetVal<string>(interTab, "nick_name");
			tNickName = CommonUtils.Base64Decode(_nickName);
			tUserId = CommonUtils.GetVal<int>(interTab, "user_id");
			val = CommonUtils.GetVal<int>(interTab, "val");
			xoCnt = CommonUtils.GetVal<int>(interTab, "xxoo_cnt");
			baby = CommonUtils.GetVal<int>(interTab, "baby");
			state = CommonUtils.GetVal<int>(interTab, "state");
			babyRate = CommonUtils.GetVal<int>(interTab, "baby_rate");

			string xoTimeStr = CommonUtils.GetVal<string>(interTab, "xxoo_time");
			giftId = CommonUtils.GetVal<int>(interTab, "gift_id");		
			// A missing xxoo_time becomes four hours before local now, and the parsed count is
			// kept.
			if (CommonUtils.IsEmpty (xoTimeStr)) {
				xoTime = DateTime.Now.AddHours(-4);
			} else {
				xoTime = CommonUtils.DateParse(xoTimeStr);
				
				/* 是否是今天 */
				if (!CommonUtils.IsSameDay(BaseData.nowServerDateTime, xoTime)) {
					xoCnt = 0;
				}
			}
			
			string reqBabyTimeStr = CommonUtils.GetVal<string> (interTab, "baby_req_time");
			if (CommonUtils.IsEmpty (reqBabyTimeStr)) {
				// A missing baby_req_time defaults to four hours before server now.
				reqBabyTime = BaseData.nowServerDateTime.AddHours(-4);
			} else {
				reqBabyTime = CommonUtils.DateParse (reqBabyTimeStr);
			}
			fromLocal = CommonUtils.GetVal<string>(interTab, "inter_state", "true");
		}

		public Hashtable ToTable () {
			// Needs tPetData to be available, which Parse ensures. Both dates are written as
			// "yyyy-MM-dd HH:mm:ss" so Parse can read them back.
			Hashtable table = tPetData.ToBaseInfo ();
			table ["nick_name"] = CommonUtils.Base64Encode(this.tNickName);
			table ["user_id"] = this.tUserId;
			table ["val"] = this.val;
			table ["xxoo_cnt"] = this.xoCnt;
			table ["baby"] = this.baby;
			table ["state"] = this.state;
			table ["baby_rate"] = this.babyRate;
			table ["xxoo_time"] = CommonUtils.GetFormatDate (this.xoTime, "yyyy-MM-dd HH:mm:ss");
			table ["gift_id"] = this.giftId;
			table ["inter_state"] = this.fromLocal;
			table ["baby_req_time"] = CommonUtils.GetFormatDate (reqBabyTime, "yyyy-MM-dd HH:mm:ss");
			return table;
		}
		
		public override string ToString () {
			return "petId:" + petId + ", tPetId:" + tPetId + ", val" + val;
		}
	}
}
