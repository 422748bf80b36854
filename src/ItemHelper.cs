/*
 * Builds resource paths for item assets. A folder is picked from the item type carried in the id,
 * then the model id or a Textures entry is added to it; icons use a separate folder.
 */
using UnityEngine;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Data;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Common.Const;

public class ItemHelper
{
    static string GetPrefixPathById( string itemId )
	{
		int id =  CommonUtils.ParseInt16(itemId);
		// The type is read from bits of the parsed id by mask and shift, and its enum name becomes
		// the folder name.
		ItemTypes type = (ItemTypes)((id & 0x70000000) >> 28);
		string path = "ItemRes/" + type.ToString() + "/";
		return path;
	}

    static string GetFbxPathById( BagItem item )
    {
        return GetPrefixPathById( item.sId ) + item.std.fbxId;
    }

    static string GetFbxPathById( StdItem item )
    {
        return GetPrefixPathById( item.sId ) + item.fbxId;
    }

    static string GetPngPathById( string itemId )
	{
		return GetPrefixPathById( itemId ) + "Textures/" + itemId;
	}

    /// <summary>
    /// 返回一个 小图标 资源路径
    /// 路径不含Resources
    /// </summary>
    static string GetIconPathById( string itemId )
    {
        return "icon/" + itemId;
    }
}
