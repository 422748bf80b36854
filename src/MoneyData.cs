/*
 * Holds three balances and announces their changes. Each setter stores the value and, if the
 * matching static event has subscribers, dispatches it to the main thread with the new value,
 * logging a failure instead of throwing. Setting Gold also reports the amount to achievement
 * progress. ParseData assigns all three balances, so every parse raises the subscribed events.
 */
using System;
using System.Collections;
using Com.Zalsafen.Common.Data;
using Com.Zalsafen.Common.JSON;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.Event;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;

	public class MoneyData : Com.Zalsafen.Common.Data.BaseData {
		private int _bone;
		private int _gold;
		private int _bindBone;

		private MainThreadEvent moneyEvt = new MainThreadEvent();
		
		/// <summary>
		/// Static events, so subscribers hear changes from every MoneyData instance.
		/// </summary>
		public static event VoidIntDelegate BoneChanged;
		public static event VoidIntDelegate GoldChanged;
		public static event VoidIntDelegate BindBoneChanged;
		
		public MoneyData () {
			moneyEvt.param = this;
		}
		
		public int Bone {
			get {
				return _bone;
			}
			set {
				_bone = value;
				if (BoneChanged != null) {
					try {	
						GameBridge.yxClient.DispatchToMainThread(BoneChanged, value);
					} catch (Exception e) {
						DebugTool.LogError(e.ToString());
					}				
				}
			}
		}

		public int Gold {
			get {
				return _gold;
			}
			set {
				_gold = value;
				/* 成就相关 */
				AchievementMgr.i.UpdateAchievementProgress(ETaskActionType.E_HAVE_GOLD_NUM, _gold, false);
				if (GoldChanged != null) {
					try {	
						GameBridge.yxClient.DispatchToMainThread(GoldChanged, value);
					} catch (Exception e) {
						DebugTool.LogError(e.ToString());
					}				
				}		
			}
		}
		/// <summary>
		/// 银币
		/// </summary>
		public int BindBone {
			get {
				return _bindBone;
			}
			set {
				_bindBone = value;
				if (BindBoneChanged != null) {
					try {	
						GameBridge.yxClient.DispatchToMainThread(BindBoneChanged, value);
					} catch (Exception e) {
						DebugTool.LogError(e.ToString());
					}				
				}
			}
		}
		
		public bool HasEnoughBone (int  bone) {
			// Bone and BindBone are pooled; with 5 and 10, a cost of 12 is affordable.
			return Bone + BindBone >= bone;
		}
		
		public int TotalBone {
			get {
				return Bone + BindBone;
			}
		}
		
		public void ParseData (JSONObject json) {
			Hashtable data = json.GetRecd<Hashtable>("money_data");
			// A missing money_data block leaves every balance unchanged and raises no events.
			if (data == null) {
				return;
			}

			Bone = CommonUtils.GetVal<int>(data, "rmb_money");
			Gold = CommonUtils.GetVal<int>(data, "game_money");
			BindBone = CommonUtils.GetVal<int>(data, "bind_money");
		}
	}
