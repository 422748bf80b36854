/*
 * Turns relationship actions into InterDto requests under msg "inter", choosing the command code
 * from the dto's interData or giftData when the action depends on state. Reads are served from
 * InterMgr's record while it is valid. Value changes that keep toIndex at 2 are applied and saved
 * locally instead of sent.
 */
using Com.Zalsafen.Common.Logic;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Game.Manager;

namespace Com.Zalsafen.Game.Logic
{
    public class InterLogic : ABaseLogic
    {
        public void GetInterData(InterDto dto)
        {
            dto.msg = "inter";
            dto.cmd = "1";

            var record = InterMgr.i.GetRecord();
            // A missing or invalid record triggers a server request; otherwise the stored record
            // stands and the UI callback fires at once as a success.
            if (record == null || record.IsInvalid())
            {
                SendHTTPRequest(dto);
            }
            else
            {
                dto.IsSuccess = true;
                dto.ExecuteUICallback();
            }
        }

        public void SendUpdInterData(InterDto dto)
        {
            DebugTool.Log("SendUpdInterData: Val" + dto.interData.val + ", AddVal: " + dto.addVal);
            dto.msg = "inter";
            dto.cmd = "2";
            // The index is computed for the value after adding addVal, before either field is
            // modified.
            var toIndex = InterMgr.i.GetRelationIndexByVal(dto.interData.val + dto.addVal);
            DebugTool.Log("SendUpdInterData: toIndex" + toIndex);
            // 亲密度等级不变, 只处理本地逻辑:
            if (toIndex == 2 && dto.interData.fromLocal == "false")
            {
                // Local-only path: val is changed in place and InterMgr saves it; no request is
                // sent and no UI callback fires here.
                dto.interData.val += dto.addVal;
                InterMgr.i.Save();
            }
            else
            {
                if (dto.interData.fromLocal == "false")
                {
                // 亲密度等级变化, 请求服务端做相应处理后 客户端 再 作处理:
                    DebugTool.LogError("---------------------------------------------------------------------------------------第一次增加" + (dto.interData.val + dto.addVal));
                    // addVal is overwritten with the new total, so the server receives an absolute
                    // value: val 40 and addVal 5 send addVal 45. Dtos whose fromLocal is not
                    // "false" keep addVal unchanged.
                    dto.addVal = dto.interData.val + dto.addVal;
                }
                SendHTTPRequest(dto);
            }
        }

        /// <summary>
        ///     接受
        /// </summary>
        /// <param name="interDto"></param>
        public void SendAgree(InterDto interDto)
        {
            interDto.msg = "inter";

            // Without giftData no request is made.
            if (interDto.giftData == null)
                return;

            var cmd = string.Empty;
            // 101定情, 110闺蜜/兄弟
            if (interDto.giftData.state == 101)
            {
                cmd = "5";
            }
            else if (interDto.giftData.state == 110)
            {
                cmd = "8";
            }

            // Any state other than 101 or 110 leaves cmd empty, and the method returns without
            // sending.
            if (CommonUtils.IsEmpty(cmd))
                return;

            interDto.cmd = cmd;
            SendHTTPRequest(interDto);
        }

        /// <summary>
        ///     拒绝
        /// </summary>
        /// <param name="interDto"></param>
        public void SendRefuse(InterDto interDto)
        {
            interDto.msg = "inter";

            if (interDto.giftData == null)
                return;

            var cmd = string.Empty;
            // 101定情, 110闺蜜/兄弟
            if (interDto.giftData.state == 101)
            {
                cmd = "6";
            }
            else if (interDto.giftData.state == 110)
            {
                cmd = "9";
            }

            // Same state mapping as SendAgree, with "6" and "9" as the refusal codes.
            if (CommonUtils.IsEmpty(cmd))
                return;

            interDto.cmd = cmd;
            SendHTTPRequest(interDto);
        }

        /// <summary>
        ///     解除关系
        /// </summary>
        /// <param name="interDto"></param>
        public void DelInterData(InterDto interDto)
        {
            interDto.msg = "inter";

            // Uses "16" when state is 6, or when state is 3 in an opposite-sex relation; a
            // same-sex relation at state 3 gets "3".
            if (interDto.interData.state == 6 || (!interDto.interData.IsSameSex && interDto.interData.state == 3))
            {
                interDto.cmd = "16";
            }
            else
            {
                interDto.cmd = "3";
            }

            SendHTTPRequest(interDto);
        }

        /// <summary>
        ///     发送告白奖励
        /// </summary>
        /// <param name="interDto"></param>
        public void SendGiftForAdvance(InterDto interDto)
        {
            interDto.msg = "inter";
            // Same-sex relations always send "7"; opposite-sex ones send "4" for states 0 to 2 and
            // "7" for states 3 to 5.
            if (interDto.interData.IsSameSex)
            {
                interDto.cmd = "7";
            }
            else
            {
                if (interDto.interData.state == 0 || interDto.interData.state == 1 || interDto.interData.state == 2)
                {
                    interDto.cmd = "4";
                }
                else if (interDto.interData.state == 3 || interDto.interData.state == 4 || interDto.interData.state == 5)
                {
                    interDto.cmd = "7";
                }
            }
            SendHTTPRequest(interDto);
        }

        public void SenBabyReq(InterDto interDto)
        {
            // The baby-related requests ("10" to "15") add only msg and cmd; all other request
            // fields come from the caller's dto.
            interDto.msg = "inter";
            interDto.cmd = "10";
            SendHTTPRequest(interDto);
        }

        public void SendRefuseBirth(InterDto interDto)
        {
            interDto.msg = "inter";
            interDto.cmd = "12";
            SendHTTPRequest(interDto);
        }

        //接受小孩邀请
        public void SendAgreeBirth(InterDto interDto)
        {
            interDto.msg = "inter";
            interDto.cmd = "11";
            SendHTTPRequest(interDto);
        }

        //抢宝宝
        public void SendAddBayRate(InterDto interDto)
        {
            interDto.msg = "inter";
            interDto.cmd = "13";
            SendHTTPRequest(interDto);
        }

        //XXOO结果协议
        public void SendXXOOResult(InterDto dto)
        {
            // cmd is not set here and must already be on the dto.
            dto.msg = "inter";
            SendHTTPRequest(dto);
        }

        //生宝宝
        public void BirthBaby(InterDto dto)
        {
            dto.msg = "inter";
            dto.cmd = "15";
            SendHTTPRequest(dto);
        }
    }
}
