/*
 * Sends chat traffic. Text and face messages go out directly as socket requests with msg "chat". A
 * voice recording is joined and compressed on a worker thread, written to a local file, and
 * uploaded; only after the upload reply is it sent on as a chat message. The ChatDto rides through
 * the upload in the FileDto's paramObj and comes back to UploadRecodeEnd, and work that touches
 * Unity or the upload is pushed to the main thread.
 */
using System.Runtime;
using System;
using System.Net.Sockets;
using UnityEngine;

using Com.Zalsafen.Common.Logic;
using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.Manager;
using Com.Zalsafen.Common.Plat;
namespace Com.Zalsafen.Game.Logic
{
    /// <summary>
    /// 聊天Logic
    /// </summary>
    public class ChatLogic : ABaseLogic
    {
        /// <summary>
        /// 录音id生成，无需管理数字大小，只要不重复即可
        /// </summary>
        private int gIdx = 0;
        public ChatLogic()
        {

        }
        /// <summary>
        /// 表情消息
        /// </summary>
        /// <param name="dto"></param>
        public void UseFace(BaseDto dto)
        {
            dto.msg = "chat";
            dto.cmd = "2";
            SendSocketRequest(dto);
        }

        /// <summary>
        /// 聊天消息
        /// </summary>
        /// <param name="dto"></param>
        public void Chat(BaseDto dto)
        {
            dto.msg = "chat";
            dto.cmd = "1";
            SendSocketRequest(dto);
        }
        /// <summary>
        /// 录音消息
        /// </summary>
        /// <param name="baseDto"></param>
        public void Record(BaseDto baseDto)
        {
            // Compression and file writing run on a new thread so the caller is not blocked; the
            // dto is passed as the thread argument.
            System.Threading.Thread th = new System.Threading.Thread(SendRecordCor);
            th.Start(baseDto);
        }

        private void SendRecordCor(object baseDto)
        {
            ChatDto chatDto = (baseDto as BaseDto).ParseDto<ChatDto>();
            chatDto.msg = "file";
            chatDto.cmd = "1";
            //record的管理
            chatDto.recordId = gIdx++;
            chatDto.totalSendCount = 1;
            // Chunk lengths are summed and the chunks copied back to back into one float buffer.
            // The offset i × chunk length is correct only when all chunks are the same size; for
            // example, three 320-sample chunks land at 0, 320 and 640.
            for (int i = 0; i < chatDto.recordList.Count; i++)
            {
                chatDto.dataTotalLen += chatDto.recordList[i].Length;
            }
            chatDto.data = new float[chatDto.dataTotalLen];
            for (int i = 0; i < chatDto.recordList.Count; i++)
            {
                Array.Copy(chatDto.recordList[i], 0, chatDto.data, i * chatDto.recordList[i].Length, chatDto.recordList[i].Length);
            }

            client.DispatchToMainThread((param) => {
                DebugTool.Log("[ChatLogic.SendRecordCor] dto.recodeList.Count : " + chatDto.recordList.Count);
            }, null);
            //压缩
            int speexCompressedLength = 0; 
            // Speex compresses the joined buffer, is given the chunk count, and reports the
            // compressed length through the out parameter.
            byte[] fileData = GameUtils.SpeexCompress(chatDto.data, chatDto.recordList.Count, out speexCompressedLength);
            chatDto.speexCompressedLength = speexCompressedLength;
            chatDto.cnt = chatDto.recordList.Count;

            //发送file请求
            FileDto fileDto = dtoMgr.GetDto<FileDto>();
            fileDto.msg = "file";
            fileDto.cmd = "1";
            fileDto.userId = UserMgr.i.MyUserId;
            // The upload path and the local file key are both built from the user id and recordId,
            // so each recording id maps to its own file.
            fileDto.file = "record/" + UserMgr.i.MyUserId + "/record_" + chatDto.recordId;
            fileDto.paramObj = chatDto;
            fileDto.netResponseCallback = UploadRecodeEnd;

            string fullFilePath = PrisaLin.rwPath + fileDto.file;
            string fileKey = "record_" + chatDto.recordId;
            SimpleFileMgr.i.AddFile(fileKey, fullFilePath);
            SimpleFileMgr.i.SetVal(fileKey, fileData);
            SimpleFileMgr.i.Close(fileKey);
            client.DispatchToMainThread((param) =>
            {
                GameTool.UploadFile("file_key", SimpleFileMgr.i.GetFile(fileKey), fileDto);
            }, null);




            chatDto.file = fileDto.file;


        }
        private void UploadRecodeEnd(BaseDto dto)
        {
            DebugTool.Log("[ChatLogic.UploadRecodeEnd]");
            // The ChatDto carried in paramObj is re-tagged as chat command 3 and sent over the
            // socket.
            ChatDto chatDto = (dto.ParseDto<FileDto>().paramObj as ChatDto);
            chatDto.msg = "chat";
            chatDto.cmd = "3";
            SendSocketRequest(chatDto);
        }
    }
}
