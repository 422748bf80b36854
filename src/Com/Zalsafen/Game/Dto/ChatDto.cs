/*
 * Builds the outgoing JSON for chat: plain text, a quick phrase (face id), or one chunk of a voice
 * recording. GetSendJSONObject writes the msg and cmd keys itself rather than calling
 * GenJSONObject. The float sample arrays are never serialized. Only their lengths, indexes,
 * duration, count and file reference are sent.
 */
using System.Collections.Generic;
using Com.Zalsafen.Common.JSON;
using UnityEngine;

namespace Com.Zalsafen.Game.Dto
{
    public class ChatDto : BaseDto
    {
        public int faceId;
        public string txt;
        public float[] data;//speex数据
        public float[] curSendData;
        public int dataTotalLen;
        public int totalSendCount;
        public int dataIndex;
        public int recordId;
        public List<float[]> recordList;
        public float recordClipLen;
        public int speexCompressedLength;
        public int cnt;
        public string file;

        /// <summary>
        /// 子码命令合集 //--chat
        /// </summary>
        static Dictionary<string, int> msgChatSet = new Dictionary<string, int>() {
		{"1",1},//说话
		{"2",1},//说话（快捷短语）
		{"3",1},//发送语音
	};

        public ChatDto()
        {
        }

        /// <summary>
        /// Joins the samples with "_", for example {1.5, 2, 3} gives "1.5_2_3". A null array gives
        /// an empty string. Each float is formatted with its default ToString.
        /// </summary>
        string GetClipDataString(float[] data)
        {
            string txt = string.Empty;
            if (data == null)
            {
                return txt;
            }
            // The first value is written without a separator, so that "_" only goes between
            // values.
            txt += data[0].ToString();
            for (int i = 1; i < data.Length; i++)
            {
                txt += "_" + data[i].ToString();
            }

            return txt;
        }

        public override JSONObject GetSendJSONObject()
        {
            JSONObject jsonObject = new JSONObject();
            jsonObject.Add("msg", msg);
            jsonObject.Add("cmd", cmd);
            switch (cmd)
            {
                // A quick phrase is sent as faceId and a typed message as txt. Both also carry
                // userId.
                case "2":
                    jsonObject.Add("face_id", faceId);
                    jsonObject.Add("user_id", userId);
                    break;
                case "1":
                    jsonObject.Add("chat_content", txt);
                    jsonObject.Add("user_id", userId);
                    break;
                // A voice message is sent chunk by chunk. Each request carries recordId, the total
                // data length, the number of sends, this chunk's index, the clip duration, cnt,
                // the compressed length and the file name.
                case "3":
                    jsonObject.Add("user_id", userId);
                    jsonObject.Add("record_id", recordId);
                    jsonObject.Add("record_data_len", dataTotalLen);
                    jsonObject.Add("record_send_count", totalSendCount);
                    jsonObject.Add("record_data_idx", dataIndex);
                    jsonObject.Add("record_clip_duration", recordClipLen);
                    jsonObject.Add("record_cnt", cnt);
                    jsonObject.Add("record_data_length", speexCompressedLength);
                    jsonObject.Add("record_file", file);
                    break;
                default: break;
            }
            return jsonObject;
        }
    }
}
