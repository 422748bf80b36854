/*
 * Builds payment requests for several channels, stamps each with a fixed cmd string and sends it
 * through SendHTTPRequest. It also keeps a per-user list of iOS payment content strings in a local
 * file. AddContentIPhone and RemoveContentIPhone read that list through FileMgr, change it and
 * write it back at once. InitContentIPhone loads the list into memory once, and
 * CheckPayContentIPhone resends its first entry through PayIPhone.
 */
using System;
using System.Collections;
using Com.Zalsafen.Common.Data;
using Com.Zalsafen.Common.Dto;
using Com.Zalsafen.Common.Dto.Impl;
using Com.Zalsafen.Common.Manager;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.Plat;
using UnityEngine;
using Com.Zalsafen.Game.Manager;

namespace Com.Zalsafen.Common.Logic {
	public class PayLogic : ABaseLogic {
		/// <summary>
		/// Filled by InitContentIPhone, and CheckPayContentIPhone takes entries from its front. It
		/// stays null when the file holds no list.
		/// </summary>
		private ArrayList iphonePayContentList;

		public PayLogic () {
		}

		/// <summary>
		/// param is not read; a fresh PayDto with cmd "1" is sent each time.
		/// </summary>
		public void PayOK (object param) {
			PayDto dto = dtoMgr.GetDto<PayDto>();
			dto.cmd = "1";
			SendHTTPRequest(dto);
		}

		/// <summary>
		/// Sends the same cmd "7" as PayPingan, and nothing here tells the two requests apart.
		/// </summary>
		public void PayPinganCheckOrder (BaseDto dto) {
			dto.cmd = "7";
			SendHTTPRequest(dto);
		}

		public void PayPingan (BaseDto dto) {
			dto.cmd = "7";
			SendHTTPRequest(dto);
		}

		public void PayYL (BaseDto dto) {
			dto.cmd = "5";
			SendHTTPRequest(dto);
		}

		public void PayIPhone (BaseDto dto) {
			dto.cmd = "2";
			SendHTTPRequest(dto);
		}

		public void PayWebQQ (BaseDto dto) {
			dto.cmd = "8";
			SendHTTPRequest(dto);
		}

		public void PayWebQQPayOk (BaseDto dto) {
			dto.cmd = "8";
			SendHTTPRequest(dto);
		}

		/// <summary>
		/// Uses the same cmd as PayWebQQ and also sets reqType to "6".
		/// </summary>
		public void PayWebQQAddBone (PayDto dto) {
			dto.cmd = "8";
			dto.reqType = "6";
			SendHTTPRequest(dto);
		}

		public void PayGG (PayDto dto) {
			dto.cmd = "4";
			SendHTTPRequest(dto);
		}

		public void PayFacebook (PayDto dto) {
			dto.cmd = "6";
			SendHTTPRequest(dto);
		}

		/// <summary>
		/// Duplicates are kept. The file value "pay_data" is a hashtable whose own "pay_data" entry
		/// holds the list, and the whole hashtable is written back.
		/// </summary>
		public void AddContentIPhone (string content) {
			this.AddFileIOSPay();
			ArrayList payContentList = null;
			Hashtable payHash = FileMgr.i.GetVal<Hashtable>("pay_ios", "pay_data");
			if (payHash == null) {
				payHash = new Hashtable();
			}
			if (payHash.ContainsKey("pay_data")) {
				payContentList = (payHash["pay_data"] as ArrayList);
			}
			if (payContentList == null) {
				payContentList = new ArrayList();
			}
			payContentList.Add(content);
			payHash["pay_data"] = payContentList;
			FileMgr.i.AddVal("pay_ios", "pay_data", payHash);
		}

		private bool initedIPhone;

		/// <summary>
		/// Only the first call on an instance reads the file; later calls return at once.
		/// </summary>
		public void InitContentIPhone () {
			if (initedIPhone) {
				return;
			}
			this.initedIPhone = true;
			this.AddFileIOSPay();
			Hashtable payHash = FileMgr.i.GetVal<Hashtable>("pay_ios", "pay_data");
			if (payHash == null) {
				payHash = new Hashtable();
			}
			if (payHash.ContainsKey("pay_data")) {
				this.iphonePayContentList = payHash["pay_data"] as ArrayList;
			}
		}

		/// <summary>
		/// Each call resends at most one entry, the first. It is dropped from the in-memory list
		/// even when it is empty and nothing is sent.
		/// </summary>
		public void CheckPayContentIPhone () {
			DebugTool.LogError("[PayLogic.CheckPayContentIPhone] CheckPayContentIPhone start...");
			this.InitContentIPhone();
			if (this.iphonePayContentList == null || this.iphonePayContentList.Count <= 0) {
				return;
			}
			string content = this.iphonePayContentList[0] as string;
			this.iphonePayContentList.RemoveAt(0);
			if (CommonUtils.IsEmpty(content)) {
				return;
			}
			PayDto paydto = PrisaLin.yxClient.dtoMgr.GetDto<PayDto>();
			paydto.content = content;
			PrisaLin.yxClient.logicMgr.GetLogic<PayLogic>().PayIPhone(paydto);
		}

		/// <summary>
		/// FileMgr appends "_" plus fileVer, so user 42 on native version 3 gives
		/// .../42/ios_pay_3_1. A file already opened for "pay_ios" stays in use even if this path
		/// changes.
		/// </summary>
		private void AddFileIOSPay () {
			FileMgr.i.AddFile("pay_ios", PrisaLin.rwPath + UserMgr.i.strMyUserId + "/ios_pay_" + BaseData.clientNativeVer);
		}

		/// <summary>
		/// ArrayList.Remove drops only the first matching entry.
		/// </summary>
		public void RemoveContentIPhone (string content) {
			this.AddFileIOSPay();
			ArrayList payContentList = null;
			Hashtable payHash = FileMgr.i.GetVal<Hashtable>("pay_ios", "pay_data");
			if (payHash == null) {
				payHash = new Hashtable();
			}
			if (payHash.ContainsKey("pay_data")) {
				payContentList = (payHash["pay_data"] as ArrayList);
			}
			if (payContentList == null) {
				payContentList = new ArrayList();
			}
			if (payContentList.Contains(content)) {
				payContentList.Remove(content);
			}
			payHash["pay_data"] = payContentList;
			FileMgr.i.AddVal("pay_ios", "pay_data", payHash);
		}
	}
}
