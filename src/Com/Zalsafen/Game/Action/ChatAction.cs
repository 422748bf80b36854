/*
 * Turns chat replies into ChatDto objects and shows them through Park UI callbacks: face emotes
 * (2), text (1) and voice recordings (3). A recording arrives as numbered chunks. Each chunk is
 * checked, its file is downloaded on the main thread and Speex-decoded. It is then stored in a
 * per-user, per-record combiner until the combiner reports completion. At that point the full
 * sample data goes to the UI, and the record entry is dropped.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Com.Zalsafen.Common.Action;
using Com.Zalsafen.Common.JSON;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;

namespace Com.Zalsafen.Game.Action
{
	public class ChatAction : AbstractBaseAction
	{
		public ChatAction ()
		{
		}

		public override void DoSuccess (BaseDto dto)
		{
			DebugTool.Log ("ChatAction action DoSuccess :", dto.cmd);
			switch (dto.cmd) {
			case "2":
				ParseUseFace (dto);
				break;
			case "1":
				ParseChat (dto);
				break;
			case "3":
				ParseRecordData (dto);
				break;
			}
		}

		public override void DoFail (BaseDto dto)
		{
			DebugTool.LogWarning ("ChatAction action DoFail :", dto.cmd);
		}
		#region 解析数据

		void ParseUseFace (BaseDto dto)
		{
			JSONObject json = dto.resposeJSON;
			Hashtable h = json.GetRecd<Hashtable> ("chat_data");
			DebugTool.Log ("[ChatAction.ParseUseFace]");
			ChatDto chatDto = GameBridge.dtoMgr.GetDto<ChatDto> ();
			chatDto.userId = h.GetVal<int> ("user_id");
			chatDto.faceId = h.GetVal<int> ("face_id");
			// The face's prototype rides along as the callback parameter, so the UI receives the
			// face definition, not just its id.
			chatDto.uiCallback = Park.OnUseFaceMsgArrive;
			chatDto.uiCallbackParam = FacePrototypeTable.i.GetPrototype (chatDto.faceId);
			chatDto.ExecuteUICallback ();
		}

		void ParseChat (BaseDto dto)
		{
			JSONObject json = dto.resposeJSON;
			Hashtable h = json.GetRecd<Hashtable> ("chat_data");

			DebugTool.Log ("[ChatAction.ParseChat]");
			ChatDto chatDto = GameBridge.dtoMgr.GetDto<ChatDto> ();
			chatDto.userId = h.GetVal<int> ("user_id");
			chatDto.txt = h.GetVal<string> ("chat_content");
			chatDto.uiCallback = Park.OnChatMsgArrive;
			chatDto.ExecuteUICallback ();
		}

		/// <summary>
		/// Keyed by sender user id, then by record id, it holds partly received recordings. A
		/// record's entry is removed when it completes, but the user's inner dictionary stays even
		/// when emptied.
		/// </summary>
		private Dictionary<int,Dictionary<int,ArrayDataCombiner>> gUserClipDataDic = new Dictionary<int, Dictionary<int, ArrayDataCombiner>> ();

		void ParseRecordData (BaseDto dto)
		{
			JSONObject json = dto.resposeJSON;
			Hashtable h = json.GetRecd<Hashtable> ("chat_data");

			DebugTool.Log ("[ChatAction.ParseRecordData]");

			ChatDto chatDto = GameBridge.dtoMgr.GetDto<ChatDto> ();
			chatDto.userId = h.GetVal<int> ("user_id");
			chatDto.dataTotalLen = h.GetVal<int> ("record_data_len");
			chatDto.totalSendCount = h.GetVal<int> ("record_send_count");
			chatDto.recordId = h.GetVal<int> ("record_id");
			chatDto.dataIndex = h.GetVal<int> ("record_data_idx");
			chatDto.speexCompressedLength = h.GetVal<int> ("record_data_length");
			chatDto.cnt = h.GetVal<int> ("record_cnt");
			chatDto.recordClipLen = h.GetVal<float> ("record_clip_duration");

			// Rejects chunks with a negative length or count, no chunks, or an index outside the
			// send count. For example, with record_send_count 3 only indices 0, 1 and 2 pass, and
			// index 3 is dropped with a warning.
			if (chatDto.dataTotalLen < 0 || chatDto.totalSendCount <= 0
				|| chatDto.dataIndex < 0 || chatDto.dataIndex >= chatDto.totalSendCount
				|| chatDto.cnt < 0 || chatDto.speexCompressedLength < 0) {
				DebugTool.LogWarning ("[ChatAction.ParseRecordData] invalid record data from user:", chatDto.userId);
				return;
			}

			if (!gUserClipDataDic.ContainsKey (chatDto.userId)) {
				gUserClipDataDic [chatDto.userId] = new Dictionary<int, ArrayDataCombiner> ();
			}

			// The first chunk of a record creates its combiner, sized from that chunk's total
			// length and send count. Later chunks reuse it, even if they report different totals.
			if (!gUserClipDataDic [chatDto.userId].ContainsKey (chatDto.recordId)) {
				gUserClipDataDic [chatDto.userId] [chatDto.recordId] = new ArrayDataCombiner (chatDto.dataTotalLen, chatDto.totalSendCount);
			}

			// The chunk table and dto are packed in this order, and DownLoadRecord unpacks them by
			// the same positions.
			GameBridge.yxClient.DispatchToMainThread (DownLoadRecord, new object[]{ h, chatDto });

		}

		void DownLoadRecord (object param)
		{
			object[] arr = param as object[];
			Hashtable h = arr [0] as Hashtable;
			ChatDto chatDto = arr [1] as ChatDto;

			// record_file serves as both the network and the local relative path, so a downloaded
			// chunk is addressed the same way in both places.
			string fileUrl = h.GetVal<string> ("record_file");

			UnityTools.GetNetWWW (new Com.Zalsafen.Common.Data.DownLoadData () {
				netRelativeURL = fileUrl,
				nativeRelativeURL = fileUrl,
				ver = 2,
				callback = DownRecordCallBack,
				param = chatDto
			});
		}

		void DownRecordCallBack (Com.Zalsafen.Common.Data.DownLoadData data)
		{
			DebugTool.Log ("[ChatAction.DownRecordCallBack] data.GetNetPath : " + data.GetNetPath ());
			DebugTool.Log ("[ChatAction.DownRecordCallBack] data.GetNetPath : " + data.obj);
			DebugTool.Log ("[ChatAction.DownRecordCallBack] data.GetNetPath : " + data.param);

			ChatDto chatDto = data.param as ChatDto;
			Dictionary<int, ArrayDataCombiner> userClips;
			ArrayDataCombiner combiner;
			// Chunks whose record has no combiner are dropped, for instance chunks arriving after
			// the record was completed and removed.
			if (chatDto == null || !gUserClipDataDic.TryGetValue (chatDto.userId, out userClips)
				|| !userClips.TryGetValue (chatDto.recordId, out combiner)) {
				return;
			}
			byte[] bytes = data.www.bytes;
			// Decoding uses the chunk's own cnt and compressed length from the reply, not the
			// downloaded byte count.
			float[] floatDatas = GameUtils.SpeexDecompress (bytes, chatDto.cnt, chatDto.speexCompressedLength);

			bool isFinish = combiner.SetDataPart (chatDto.dataIndex, floatDatas);
			if (isFinish) {
				chatDto.data = combiner.Data;
				chatDto.uiCallback = Park.OnRecordMsgArrive;
				chatDto.ExecuteUICallback ();

				gUserClipDataDic [chatDto.userId].Remove (chatDto.recordId);
			} 
		}
		#endregion
	}
}
