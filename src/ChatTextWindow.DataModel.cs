/*
 * Holds one chat entry and draws it in list items that write the sender's name into an NGUI label.
 * The name color depends on whether the entry's user id equals the local user's id. The text item
 * accepts only entries without audio, and the sound item only entries without text.
 */
using Com.Zalsafen.Common.Tool;
using UnityEngine;


/// <summary>
/// 数据层
/// </summary>
public class UIChatData
{
    /// <summary>
    /// Hex color strings placed into the first format slot; with "0000ff" and name "Tom",
    /// USER_NAME_DFT_STR gives "[0000ff][Tom][-]：".
    /// </summary>
    public const string MY_NAME_COLOR = "0000ff";
    public const string OTHER_NAME_COLOR = "ffff00";
    public const string USER_NAME_DFT_STR = "[{0}][{1}][-]：";
    /// <summary>
    /// Same as USER_NAME_DFT_STR plus the chat text after the colon.
    /// </summary>
    public const string USER_CHAT_DFT_STR = "[{0}][{1}][-]：{2}";

    public string userId;
    public string userName;
    public string chatText;
    public AudioClip audioClip;

}

public class ChatWindowSoundItem : MonoBehaviour
{

    public UILabel nameLable;

    UIChatData mData;

    public void SetData(UIChatData data)
    {
        mData = data;
        // Only entries whose chatText is null get past this check, so the {2} slot in the format
        // below is formatted from null and comes out empty.
        if (mData.chatText != null)
        {
            UnityEngine.Debug.LogError("ChatWindowSoundItem does not support set text!");
            return;
        }
        nameLable.text = string.Format(UIChatData.USER_CHAT_DFT_STR,
                                        (data.userId == Com.Zalsafen.Game.Manager.UserMgr.i.strMyUserId ? UIChatData.MY_NAME_COLOR : UIChatData.OTHER_NAME_COLOR),
                                        data.userName,
                                        data.chatText);
    }

}

public class ChatWindowTextItem : MonoBehaviour
{
    public UILabel nameLable;

    UIChatData mData;

    public void SetData(UIChatData data)
    {
        mData = data;
        // Entries with a clip are rejected; text entries show only the colored name and colon
        // here.
        if (mData.audioClip != null)
        {
            DebugTool.LogError("ChatWindowTextItem does not support set audio clip!");
            return;
        }
        nameLable.text = string.Format(UIChatData.USER_NAME_DFT_STR,
                                       (data.userId == Com.Zalsafen.Game.Manager.UserMgr.i.strMyUserId ? UIChatData.MY_NAME_COLOR : UIChatData.OTHER_NAME_COLOR),
                                       data.userName);
    }

    /// <summary>
    /// Relies on SetData having stored mData first; a missing clip is logged rather than played.
    /// </summary>
    void OnClickSoundSprite()
    {
        if (mData.audioClip != null)
        {
            AudioFactory.i.StartPlayVoice(mData.audioClip);
        }
        else
        {
            DebugTool.LogError("try to play a null audio clip!");
        }
    }
}
