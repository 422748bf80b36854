using Com.Zalsafen.Common.Const;
using Com.Zalsafen.Common.JSON;
using Com.Zalsafen.Common.Tool;

namespace Com.Zalsafen.Common.Platform.Impl
{
    /// <summary>
    /// The voice plug-in's native replies (plat "android_iflytek"): the volume while it listens goes
    /// to the speak bars, and the word it heard (or its failure status) to the practice screen,
    /// stamped with the listen request's req_time.
    /// </summary>
    public class AndroidIFlyTekPlatform : AbsClientPlatform
    {
        public override void DoNativeCallback(BaseDto dto)
        {
            JSONObject json = dto.resposeJSON;
            switch (dto.msg)
            {
                case NativeConst.CMD_IFLY_VOLUME_CHANGE:
                    if (SoundSpeakUI.i != null)
                    {
                        SoundSpeakUI.i.OnVolumeChange(json.GetRecd<int>(NativeConst.IFLY_VOLUME));
                    }
                    break;
                case NativeConst.CMD_IFLY_SPEEK:
                    string status = json.GetRecd<string>(NativeConst.IFLY_STATUS);
                    SoundResult result = "0" == status
                        ? new SoundResult(SoundResultType.SPEEK, json.GetRecd<string>(NativeConst.IFLY_TEXT), status, json.GetRecd<int>(NativeConst.IFLY_ARG_VOLUME))
                        : new SoundResult(SoundResultType.SPEEK, status);
                    result.requestStamp = json.GetRecd<string>(NativeConst.REQ_TIME);
                    DebugTool.Log("[AndroidIFlyTekPlatform.DoNativeCallback] " + result);
                    // The house opens the practice screen (its panels hidden), so it hears the pet's call too.
                    if (PracticeUI.i != null)
                    {
                        PracticeUI.i.OnSoundResult(result);
                    }
                    break;
                default:
                    base.DoNativeCallback(dto);
                    break;
            }
        }
    }
}
