/*
 * Builds rich-text markup for chat lines: voice entries, plain text entries and system hints. Each
 * builder cuts the message to at most 100 characters and masks blocked words through a
 * CharactersFilter. It then formats the result into a paragraph template with the font size, the
 * sender's VIP icon tag and the name and text colors.
 */
using System.Collections.Generic;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Manager;

public class ChatTextBuilder
{
	/// <summary>
	/// Maps VIP levels 0 to 7 to their icon tags. The builders look up the user's level directly,
	/// so a level outside that range has no entry and the lookup throws.
	/// </summary>
	private Dictionary<int, string> vipTextDic;
	public static readonly string VIP0_TEXT = "<img src='ParkUIAtlas/VIP" + 0 + "'>";
	public static readonly string VIP1_TEXT = "<img src='ParkUIAtlas/VIP" + 1 + "'>";
	public static readonly string VIP2_TEXT = "<img src='ParkUIAtlas/VIP" + 2 + "'>";
    public static readonly string VIP3_TEXT = "<img src='ParkUIAtlas/VIP" + 3 + "'>";
    public static readonly string VIP4_TEXT = "<img src='ParkUIAtlas/VIP" + 4 + "'>";
    public static readonly string VIP5_TEXT = "<img src='ParkUIAtlas/VIP" + 5 + "'>";
    public static readonly string VIP6_TEXT = "<img src='ParkUIAtlas/VIP" + 6 + "'>";
    public static readonly string VIP7_TEXT = "<img src='ParkUIAtlas/VIP" + 7 + "'>";
	public const string VIP_TEXT = "<img src='ParkUIAtlas/VIP";
	public const string VIP_TEXT_END = "'>";
	public const string CHAT_TEXT_TEMPLATE = "{0} [{1}][{2}]：[-] [{3}]{4}[-]    ";
	public const string VOICE_TEXT_TEMPLATE = "{0} [{1}][{2}]：[-] [{3}]{4}[-]    ";
	public const string MY_NAME_COLOE = "#EC7D18";
	public const string OTHER_NAME_COLOE = "#EC7D18";

	public const string CHAT_TEXT_COLOR = "#976639";
	public const string HINT_TEXT_COLOR = "#976639";
	public const int MAX_CHAT_TEXT_NUM = 100;
    private const int FONT_SIZE = 32;
    CharactersFilter m_filter;
	string m_myUserName;

	/// <summary>
	/// The word table lives in a static list inside CharactersFilter, so a new builder starts
	/// loading it only when that list is still empty.
	/// </summary>
	public ChatTextBuilder(string myUserName)
	{
		if (m_filter == null)
		{
			m_filter = new CharactersFilter();
		}
		this.m_myUserName = myUserName;
		vipTextDic = new Dictionary<int, string>();
		vipTextDic[0] = VIP0_TEXT;
		vipTextDic[1] = VIP1_TEXT;
		vipTextDic[2] = VIP2_TEXT;
		vipTextDic[3] = VIP3_TEXT;
		vipTextDic[4] = VIP4_TEXT;
		vipTextDic[5] = VIP5_TEXT;
		vipTextDic[6] = VIP6_TEXT;
		vipTextDic[7] = VIP7_TEXT;
	}


	/// <summary>
	/// 语音
	/// </summary>
	public string GetChatVoice(UserData user, string text, string voiceIndex, string dual)
	{
		string userName = user.m_NickName;
		int vipLevel = user.VipLevel;
		// Messages of 100 characters or more are cut to exactly the first 100, and shorter ones
		// pass unchanged. For example, 150 characters keep 100.
		string chatText = text.Length < MAX_CHAT_TEXT_NUM ? text : text.Substring(0, MAX_CHAT_TEXT_NUM);
		chatText = m_filter.FilterCharacters(chatText);
        // Left-pads the voice index to six digits for the link target: index 42 gives 00000042,
        // whose last six characters are 000042. An index longer than six digits keeps only its
        // last six.
        string time = "000000";
        time += voiceIndex.ToString();
        time = time.Substring(time.Length - 6, 6);
		// Template slots are 0 font size, 1 VIP icon, 2 name color, 3 name, 4 text color, 5
		// message, 6 link target and 7 duration. The whole entry is wrapped in a link carrying the
		// padded index.
		string result = "<p align=left><a href='{6}'>{1}<font size= {0} align=center  color={2}>{3}:</font><font size= {0}  align=center color={4}>{5}&nbsp;&nbsp;{7}</font></a></p>";
        result = string.Format(result, FONT_SIZE, vipTextDic[user.VipLevel],
            userName == m_myUserName ? MY_NAME_COLOE : OTHER_NAME_COLOE, userName,
            CHAT_TEXT_COLOR, chatText, time, dual);
		return result;
	}

	/// <summary>
	/// 文本
	/// </summary>
	public string GetChatText(UserData user, string text)
	{
		string userName = user.m_NickName;
		int vipLevel = user.VipLevel;
		string chatText = text.Length < MAX_CHAT_TEXT_NUM ? text : text.Substring(0, MAX_CHAT_TEXT_NUM);
		chatText = m_filter.FilterCharacters(chatText);
        chatText += " ";
        // Same layout as the voice entry but without the link and duration; here slot 4 is the
        // message and slot 5 its color.
        var str = "<p align=left>{1}<font size= {0}  align=center color={2}>{3}:</font><font size= {0} align=center color={5}>{4}</font></p>";
        string result = string.Format(str, FONT_SIZE, vipTextDic[user.VipLevel],
            userName == m_myUserName ? MY_NAME_COLOE : OTHER_NAME_COLOE, userName,
            chatText, CHAT_TEXT_COLOR);
		return result;
	}



	public string GetHintText(string text)
	{

		string chatText = text.Length < MAX_CHAT_TEXT_NUM ? text : text.Substring(0, MAX_CHAT_TEXT_NUM);
		chatText = m_filter.FilterCharacters(chatText);
        var tempStr = "<p align=left><font size= {0}  align=center color=white>{1}:</font><font size= {0}  align=center color={2}>{3}</font></p>";
        // Hints have no sender, so a localized prefix in white takes the place of the name and no
        // VIP icon is shown.
        var result = string.Format(tempStr, FONT_SIZE, LocalLang.HINT_TEXT_TEMPLATE, CHAT_TEXT_COLOR, chatText);
        DebugTool.LogError("=========================================GetHintText" + result);
		return result;
	}


	/// <summary>
	/// Unlike the builders, this guards against empty input and returns an empty string instead of
	/// filtering.
	/// </summary>
	public string FilterCharacters(string txt)
	{
		if (CommonUtils.IsEmpty(txt))
		{
			return string.Empty;
		}
		return m_filter.FilterCharacters(txt);
	}
}
