/*
 * Receives clicks on chat links and hands the link text, a voice clip key, to the ChatUI found
 * among this object's parents.
 */
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Tool;

using UnityEngine;

public class LableCharacterSelecter : MonoBehaviour
{
    private ChatUI parkui;

    void Awake()
    {
        parkui = NGUITools.FindInParents<ChatUI>(transform);
    }

    /// <summary>
    /// Must keep the name set as HtEngine.LinkFunctionName in ChatUI.Awake.
    /// </summary>
    internal void onLinkClicked(GameObject senderGo)
    {
        NGUILinkText linkTxt = senderGo.GetComponent<NGUILinkText>();
        if (linkTxt == null)
        {
            DebugTool.LogError("=====================================其他的点击事件用了同样的方法 或者点击的object 没有这个脚本");
            return;
        }
        DebugTool.LogError("=====================================点击语音" + linkTxt.linkText);
        // Empty link text is ignored.
        if (!GameTool.isEmpty(linkTxt.linkText))
        {
            parkui.OnClickVoiceSymble(linkTxt.linkText);
        }
    }
}
