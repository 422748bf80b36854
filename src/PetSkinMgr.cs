/*
 * Holds the current pet skin choice as a lazily created singleton. InitSkin records the pet type
 * and falls back to a built-in skin string when none is given. It then logs the pair and parses
 * the JSON into a Hashtable for ParseSkinData. The built-in skins are JSON objects with keys s and
 * e, chosen by index through GetStdSkin.
 */
using UnityEngine;
using System.Collections;
using Com.Zalsafen.Common;
using Com.Zalsafen.Common.JSON;
using Com.Zalsafen.Common.Plat;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.Manager;

public class PetSkinMgr
{
    private const string STD_SKIN_1 = "{\"s\":\"11300001\",\"e\":\"11100001\"}";
    private const string STD_SKIN_2 = "{\"s\":\"11300006\",\"e\":\"11100001\"}";
    private const string STD_SKIN_3 = "{\"s\":\"11300004\",\"e\":\"11100002\"}";
    private const string STD_SKIN_4 = "{\"s\":\"11300002\",\"e\":\"11100001\"}";
    private const string STD_SKIN_5 = "{\"s\":\"11300007\",\"e\":\"11100001\"}";
    private const string STD_SKIN_6 = "{\"s\":\"11300003\",\"e\":\"11100001\"}";
    private const string STD_SKIN_7 = "{\"s\":\"11300005\",\"e\":\"11100003\"}";
    private const string STD_SKIN_8 = "{\"s\":\"11300008\",\"e\":\"11100001\"}";

    /// <summary>
    /// Indexed by pet type. Index 0 and index 1 both hold STD_SKIN_1, so STD_SKIN_n sits at index
    /// n.
    /// </summary>
    public static string[] STD_SKINS = new string[]
    {
        PetSkinMgr.STD_SKIN_1,
        PetSkinMgr.STD_SKIN_1,
        PetSkinMgr.STD_SKIN_2,
        PetSkinMgr.STD_SKIN_3,
        PetSkinMgr.STD_SKIN_4,
        PetSkinMgr.STD_SKIN_5,
        PetSkinMgr.STD_SKIN_6,
        PetSkinMgr.STD_SKIN_7,
        PetSkinMgr.STD_SKIN_8,
    };
    private static PetSkinMgr _i;

    public static PetSkinMgr i
    {
        get
        {
            if (_i == null)
            {
                _i = new PetSkinMgr();
            }
            return _i;
        }
    }

    public string mainTexId;
    public string maskTexId;
    public string[] alphaIds;
    public Material skinMat;
    public Material eyeMat;

    public int petType = 0;

    public string GetStdSkin(int type)
    {
        // Any type at or past the table length falls back to index 1; with 9 entries, type 12
        // returns STD_SKIN_1.
        if (type >= STD_SKINS.Length)
        {
            type = 1;
        }
        return STD_SKINS[type];
    }

	public void InitSkin(string skin, int type)
	{
        // petType keeps the caller's value even when the fallback skin comes from a different
        // index.
        petType = type;
        if (string.IsNullOrEmpty(skin))
        {
            // This goes through GetStdSkin, so an empty skin with a type past the table
            // falls back to type 1.
            skin = GetStdSkin(petType);
        }
        // The outer braces are literal text inside a format string, so they are doubled
        // to escape them.
        string logInfo = "{{[PetSkinMgr.InitSkin] skin : {0}  petType : {1}}}";
        logInfo = string.Format(logInfo, skin, petType);
        Com.Zalsafen.Common.Tool.DebugTool.Log(new object[]
        {
            logInfo,
        });
		// The skin text, whether given or the fallback, is parsed as JSON and its RecdData table
		// is passed on.
		Hashtable ht = JSONObject.Parse(skin).RecdData;
		this.ParseSkinData(ht);
	}

	private void ParseSkinData(Hashtable table )
	{
	}

    private void InitMaterial()
    {
    }

    public void TestInit()
    {
    }
}
