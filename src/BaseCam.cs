/*
 * Picks and starts a location's background music, and gives subclasses empty camera-movement hooks
 * to override. SwitchMusic() reads GlobalParameters.CurLocation. SwitchMusic(Location) stores that
 * location in thisLoc and asks CommonUtils.IsDay whether it is day. SwitchMusic(bool, Location)
 * then chooses dayClip or nightClip, stops AudioFactory's music, puts the clip on its looping
 * source and plays it. Both clip getters read thisLoc rather than any argument, so the stored
 * location decides which track plays. Init runs InitAudio and then InitPosi.
 */
using UnityEngine;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Common.Tool;

public class BaseCam : MonoBehaviour
{
    /// <summary>
    /// 当前镜头所在的场景
    /// </summary>
    Location thisLoc;

    public BaseCam()
    {
    }

    #region 播放不同场景的背景音乐信息
    /// <summary>
    /// Overwritten on every dayClip read. The getter calls UnityTools.GetResources on each access,
    /// so this field only keeps the most recent result.
    /// </summary>
    AudioClip m_dayClip;
    ///白天
    public AudioClip dayClip
    {
        get
        {
            // Maps thisLoc to a resource path. Race loads a clip from the Sound folder rather than
            // the Music folder.
            switch (thisLoc)
            {
                case Location.Yard:
                    m_dayClip = UnityTools.GetResources<AudioClip>("Audio/Music/yard_day");
                    break;
                case Location.Street:
                    m_dayClip = UnityTools.GetResources<AudioClip>("Audio/Music/street_day");
                    break;
                case Location.Park:
                    m_dayClip = UnityTools.GetResources<AudioClip>("Audio/Music/park_day");
                    break;
                case Location.Race:
                    m_dayClip = UnityTools.GetResources<AudioClip>("Audio/Sound/race_choose");
                    break;
                case Location.BroadJump:
                    m_dayClip = UnityTools.GetResources<AudioClip>("Audio/Music/race_day");
                    break;
                case Location.CharmShowTime:
                    m_dayClip = UnityTools.GetResources<AudioClip>("Audio/Music/mlxc_day");
                    break;
                case Location.Beauty:
                    m_dayClip = UnityTools.GetResources<AudioClip>("Audio/Music/bty");
                    break;
                case Location.BathRoom:
                    m_dayClip = UnityTools.GetResources<AudioClip>("Audio/Music/bathing");
                    break;
                case Location.Travel:
                    m_dayClip = UnityTools.GetResources<AudioClip>("Audio/Music/travel_day");
                    break;
                // Locations without their own case land here. UserMgr.i.IsMyRoom then picks
                // between the room_day and room_day_visit tracks.
                default:
                    if (UserMgr.i.IsMyRoom)
                    {
                        m_dayClip = UnityTools.GetResources<AudioClip>("Audio/Music/room_day");
                    }
                    else
                    {
                        m_dayClip = UnityTools.GetResources<AudioClip>("Audio/Music/room_day_visit");
                    }
                    break;
            }
            return m_dayClip;
        }
    }


    AudioClip m_nightClip;
    ///黑夜
    public AudioClip nightClip
    {
        get
        {
            // Same mapping as dayClip, except Yard and Street, which load their night tracks.
            // Every other case loads the same path as the day getter.
            switch (thisLoc)
            {
                case Location.Yard:
                    m_nightClip = UnityTools.GetResources<AudioClip>("Audio/Music/yard_night");
                    break;
                case Location.Street:
                    m_nightClip = UnityTools.GetResources<AudioClip>("Audio/Music/street_night");
                    break;
                case Location.Park:
                    m_nightClip = UnityTools.GetResources<AudioClip>("Audio/Music/park_day");
                    break;
                case Location.Race:
                    m_nightClip = UnityTools.GetResources<AudioClip>("Audio/Sound/race_choose");
                    break;
                case Location.BroadJump:
                    m_nightClip = UnityTools.GetResources<AudioClip>("Audio/Music/race_day");
                    break;
                case Location.CharmShowTime:
                    m_nightClip = UnityTools.GetResources<AudioClip>("Audio/Music/mlxc_day");
                    break;
                case Location.Beauty:
                    m_nightClip = UnityTools.GetResources<AudioClip>("Audio/Music/bty");
                    break;
                case Location.BathRoom:
                    m_nightClip = UnityTools.GetResources<AudioClip>("Audio/Music/bathing");
                    break;
                case Location.Travel:
                    m_nightClip = UnityTools.GetResources<AudioClip>("Audio/Music/travel_day");
                    break;
                default:
                    if (UserMgr.i.IsMyRoom)
                    {
                        m_nightClip = UnityTools.GetResources<AudioClip>("Audio/Music/room_day");
                    }
                    else
                    {
                        m_nightClip = UnityTools.GetResources<AudioClip>("Audio/Music/room_day_visit");
                    }
                    break;
            }
            return m_nightClip;
        }
    }
    #endregion

    /// <summary>
    /// Runs InitAudio before the virtual InitPosi, so a subclass's position setup always comes
    /// after audio setup.
    /// </summary>
    public void Init()
    {
        InitAudio();
        InitPosi();
    }

    void InitAudio()
    {

    }

    /// <summary>
    /// 根据场景改变切换场景的音乐
    /// </summary>
    public void SwitchMusic()
    {
        // The current location is read at call time, so call this only after
        // GlobalParameters.CurLocation has been updated.
        SwitchMusic(GlobalParameters.CurLocation);
    }

    public void SwitchMusic(Location loc)
    {
        DebugTool.Log("[BaseCam.SwitchMusic] loc : " + loc);
        // Must be stored before the two-argument overload runs, because dayClip and nightClip look
        // at thisLoc, not at the loc parameter.
        thisLoc = loc;
        bool day = CommonUtils.IsDay();
        SwitchMusic(day, loc);
    }

    /// <summary>
    /// Here loc is only logged; the clip comes from thisLoc. Calling this overload directly with a
    /// new loc, without going through SwitchMusic(Location), plays the music of the last stored
    /// location.
    /// </summary>
    public void SwitchMusic(bool isDay, Location loc)
    {
        DebugTool.Log("[BaseCam.SwitchMusic] loc : " + loc);
        AudioClip ac = isDay ? dayClip : nightClip;
        DebugTool.Log("[BaseCam.SwitchMusic] stop music . ");
        // The music is stopped before loopSrc.clip is replaced, and PlayMusic then starts the new
        // clip.
        AudioFactory.i.StopMusic();
        AudioFactory.i.loopSrc.clip = ac;
        AudioFactory.i.PlayMusic();
        DebugTool.Log("[BaseCam.SwitchMusic] play music . ");
    }

    #region 移动镜头

    /// <summary>
    /// Empty virtual hooks. The base class moves nothing, so calling any of these on a plain
    /// BaseCam has no effect.
    /// </summary>
    public virtual void InitPosi()
    {

    }

    public virtual void MoveX(float delta)
    {

    }

    public virtual void MoveX2(float tar)
    {

    }

    public virtual void MoveY(float delta)
    {

    }

    public virtual void MoveY2(float tar)
    {

    }

    public virtual void MoveZ(float delta)
    {

    }

    public virtual void MoveZ2(float tar)
    {

    }

    public virtual void RevertX()
    {

    }

    public virtual void RevertY()
    {

    }

    public virtual void RevertZ()
    {

    }
    #endregion
}
