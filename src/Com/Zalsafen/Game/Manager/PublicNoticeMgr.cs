/*
 * Caches notice lists by type and keeps them in step with local files and server pushes. GetRecord
 * builds one record per type on first use through InitLocalData. InitLocalData reads the saved
 * table and discards it, clearing the file, when it was not written today. Server data from
 * ParseData or ParseRecord is handed to the main thread. There ParseDatas merges it into a list
 * kept in descending id order and capped at COUNT_LIMIT, and the record is stamped with the
 * current time and saved. InitFiles registers a path for each PublicNoticeType under the same key
 * that reads and saves use, and DelMsg removes single entries by id.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Com.Zalsafen.Common.Data;
using Com.Zalsafen.Common.Manager;
using Com.Zalsafen.Common.Plat;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Data;
using UnityEngine;


namespace Com.Zalsafen.Game.Manager
{
	public class PublicNoticeRecord
	{
		/// <summary>
		/// Measured in minutes by NeedUpdateUI against lastFreshTime.
		/// </summary>
		const int REQUEST_MAX_INTERVAL = 5; //5分钟内请求一次
		public int type; //1=系统消息2=游戏公告
		public DateTime lastFreshTime;
		public int maxId;
		public List<PublicNoticeData> datas;
		public PublicNoticeRecord ()
		{
			lastFreshTime = DateTime.MinValue;
			maxId = 0;
			datas = new List<PublicNoticeData> ();
			type = 0;
		}

		/// <summary>
		/// Writes the same keys InitLocalData reads back (max_id, gmt_create, type, gg_data_json),
		/// with each notice stored under its id so a reload goes through ParseDatas again.
		/// </summary>
		private Hashtable ToTable(){
			Hashtable data = new Hashtable ();
			data ["max_id"] = maxId;
			data ["gmt_create"] = CommonUtils.GetFormatDate (lastFreshTime, "yyyy-MM-dd HH:mm:ss");
			data ["type"] = type;
			
			Hashtable adata = new Hashtable ();
			foreach (PublicNoticeData d in datas) {
				adata [d.id] = d.ToLocalTable ();
			}
			data ["gg_data_json"] = adata;
			return data;
		}

		//数据是否失效
		public bool IsInValid {
			get{
				// Any time from an earlier day makes the record stale, and so does
				// DateTime.MinValue on a never-saved record.
				return !CommonUtils.IsSameDay(DateTime.Now, lastFreshTime);
			}
		}
		public bool NeedUpdateUI {
			get {
				// True when nothing was ever loaded or the last refresh is more than 5 minutes
				// old; a refresh 6 minutes ago gives 6 > 5, so true. A record rebuilt from a stale
				// file keeps that old stored time, so it also reports true.
				bool re = (lastFreshTime==DateTime.MinValue || (DateTime.Now - lastFreshTime).TotalMinutes>REQUEST_MAX_INTERVAL);
				DebugTool.LogError ("===========================================================NeedUpdateUI:" + re + ", lastFreshTime:" + lastFreshTime.ToString ());
				return re;
			}
		}
		public void Save(){
			FileMgr.i.AddVal (PublicNoticeMgr.i.GetFileKey (type), "gg_data", ToTable ());
		}
	}
	public class PublicNoticeMgr
	{
		public enum PublicNoticeType{
			PublicNotice=2,//游戏公告
			SystemNotice=1,//系统消息
		}
		const string FILE_NAME = "public_notice";
		const int COUNT_LIMIT = 200;
		static PublicNoticeMgr _i;
		public Dictionary<int, PublicNoticeRecord> records2Type;
		public SortedList<int, PublicNoticeData> lanternList = new SortedList<int, PublicNoticeData>();

	
		PublicNoticeMgr ()
		{
			records2Type = new Dictionary<int, PublicNoticeRecord> ();
		}
		public static PublicNoticeMgr i {
			get {
				if (_i == null) {
					_i = new PublicNoticeMgr ();
				}
				return _i;
			}
		}
		/// <summary>
		/// The first call for a type reads disk, and later calls return the same cached instance,
		/// so edits by ParseRecordMainThread and DelMsg act on one shared record.
		/// </summary>
		public PublicNoticeRecord GetRecord(int type){
			if (records2Type.ContainsKey (type)) {
				return records2Type [type];
			} else {
				records2Type[type] = InitLocalData (type);
			}
			return records2Type [type];
		}

		public int GetMaxId(int type){
			PublicNoticeRecord record = GetRecord (type);
			return record.maxId;
		}
		public bool NeedUpdateUI(int type){
			PublicNoticeRecord record = GetRecord (type);
			return record.NeedUpdateUI;
		}
		
		public PublicNoticeRecord InitLocalData(int type){
			PublicNoticeRecord record = new PublicNoticeRecord ();
			record.type = type;
			
			#region 本地数据获取
			Hashtable data = FileMgr.i.GetVal<Hashtable> (GetFileKey(record.type), "gg_data");
			if (data == null) {
				return record;
			}
			
			String strDate = CommonUtils.GetVal<String> (data, "gmt_create");
			// The stored time is set before the check because IsInValid reads it.
			record.lastFreshTime = CommonUtils.DateParse (strDate);
			
			//先判断是否有效
			if(record.IsInValid){
				DebugTool.LogError("=======================================数据失效了：" + record.lastFreshTime.ToString());
				// A stale file is wiped, and the record returns with maxId 0 and no notices.
				FileMgr.i.Clear(GetFileKey (record.type));
				return record; 
			}
			
			record.maxId = CommonUtils.GetVal<int>(data, "max_id");
			Hashtable ggData = CommonUtils.GetVal<Hashtable>(data, "gg_data_json");
			//数据解析
			if (ggData != null) {
				ParseDatas(ggData, record.datas);
			}
			#endregion
			return record;
		}

		/// <summary>
		/// Keeps listData sorted by id, highest first. With ids [9,5,2], a new id 7 goes in at
		/// index 1, giving [9,7,5,2]; a repeated id replaces the old entry in place; an id lower
		/// than all is appended.
		/// </summary>
		void ParseDatas(Hashtable datas, List<PublicNoticeData> listData){
			foreach (object recordKey in datas.Keys) {
				PublicNoticeData noticeData = new PublicNoticeData();
				noticeData.Parse(datas[recordKey] as Hashtable);
				
				bool hasInserted = false;
				for(int j=0; j<listData.Count; j++){
					if(noticeData.id>listData[j].id){
						hasInserted = true;
						listData.Insert(j, noticeData);
						break;
					}else if(listData[j].id==noticeData.id){
						hasInserted = true;
						listData[j] = noticeData;
						break;
					}
				}
				if(!hasInserted){
					listData.Add(noticeData);
				}
				// Because the list is sorted descending, trimming from COUNT_LIMIT onward drops
				// the lowest ids.
				if(listData.Count>COUNT_LIMIT){
					int removeCount = listData.Count-COUNT_LIMIT;
					listData.RemoveRange(COUNT_LIMIT, removeCount);
				}
				//跑马灯数据
				if(noticeData.IsLantern)
				{lanternList[noticeData.id] = noticeData;}
			}
		}

		private string GetFileName (int type)
		{
			// The native client and notice versions are part of the path, so a different version
			// reads a different file.
			return "public_notice/public_notice_"+type+"_"+BaseData.clientNativeVer+"_"+BaseData.clientNativeGGVer;
		}

		internal string GetFileKey(int type){
			// For example, type 2 gives public_notice2; Save and InitLocalData both look up the
			// file by this key.
			return FILE_NAME+type;
		}
		public void InitFiles ()
		{
			foreach (PublicNoticeType type in Enum.GetValues(typeof(PublicNoticeType))) {
				FileMgr.i.AddFile(GetFileKey((int)type), PrisaLin.rwPath + GetFileName ((int)type));
			}
		}
		//服务器数据
		public void ParseData (PublicNoticeDto publicNoticeDto)
		{
			if (publicNoticeDto == null) { return; }
			
			Hashtable table = publicNoticeDto.resposeJSON.GetRecd<Hashtable> ("gg_data");
			if (table == null) { return; }
			
			//跳到主线程中
			ParseRecord(table);
		}

		//解析记录
		public void ParseRecord (Hashtable table)
		{
			// Parsing runs through DispatchToMainThread, so the record updates and the save happen
			// on the main thread.
			PrisaLin.yxClient.DispatchToMainThread (new CallFunc(ParseRecordMainThread), table);
		}

		//主线程中解析
		private void ParseRecordMainThread(System.Object param){
			
			Hashtable data = param as Hashtable;
			if (data == null) {
				return;
			}
			
			int type = CommonUtils.GetVal<int>(data, "type");
			PublicNoticeRecord record = GetRecord (type);
			record.maxId = CommonUtils.GetVal<int>(data, "max_id");
			Hashtable ggData = CommonUtils.GetVal<Hashtable>(data, "gg_data_json");
			//数据解析
			if (ggData != null) {
				ParseDatas(ggData, record.datas);
			}
			// Stamping after the merge resets both the 5-minute NeedUpdateUI window and the
			// same-day validity.
			record.lastFreshTime = DateTime.Now;
			record.Save ();
		}
		
		//删除数据
		public void DelMsg (PublicNoticeDto publicNoticeDto)
		{
			if (publicNoticeDto == null)
				return;

			PublicNoticeRecord record = GetRecord (publicNoticeDto.type);
			if(record!=null){
				bool isDel = false;
				// The removal is followed at once by break, so the foreach never continues over
				// the changed list.
				foreach(PublicNoticeData data in record.datas){
					if(data.id==publicNoticeDto.id){
						record.datas.Remove(data);
						isDel = true;
						break;
					}
				}
				if(!isDel){
					DebugTool.LogError("=========================================没有找到这调数据：" + publicNoticeDto.id + ", type:" + publicNoticeDto.type);
				}else{
					record.Save();
				}
			}
		}
	
		
		public void GC ()
		{
			// Drops the singleton; the next access to i builds a fresh manager whose caches are
			// empty and reloads from disk.
			_i = null;
		}
	}
}
