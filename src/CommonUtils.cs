/*
 * Masks listed words in chat text and holds a small clip-and-duration pair. The word list is
 * static and shared by every CharactersFilter. The first constructor that finds it empty requests
 * the XML config. ParseXml then replaces the list with the comma-separated, non-empty entries of
 * each node's str attribute. Until that has run, filtering returns text unchanged.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml;
using Com.Zalsafen.Common.Factory;
using System.Security.Cryptography;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Common.Tool;

public class CharactersFilter
{
	private static List<string> FilterTable = new List<string>() ;

	public CharactersFilter()
	{
		if (FilterTable.Count == 0)
			UnityTools.GetRes<string>("xml/charactersFilterCfg", "charactersFilterCfg", ParseXml);
	}

	private void ParseXml(string path, string name, object obj, object param)
	{
		FilterTable = new List<string>();
		var strData = obj as string;
		string xmlData = strData;

		var nodes = XMLFactory.GetChildNodes(xmlData);
		foreach (XmlNode node in nodes)
		{
			var data = string.Empty;

			foreach (XmlAttribute subNode in  node.Attributes)
			{
				var tmp = subNode.Value;
				switch (subNode.Name)
				{
					case "str":
						data = subNode.Value;
						var arr = data.Split(',');
                        DebugTool.LogError("=========================================================加载数据：           " + data + ", len:" + arr.Length);
						foreach (var item in arr)
						{
							if (!CommonUtils.IsEmpty(item))
							{
								FilterTable.Add(item);
							}
						}
						break;
				}
			}
		}
	}

	public string FilterCharacters(string txt)
	{
		// Entries are applied in table order, and each match is replaced by as many asterisks as
		// it has characters, so abc becomes ***. Later entries therefore see text already masked
		// by earlier ones.
		for (int i = 0; i < FilterTable.Count; i++)
		{
			var tar = FilterTable[i];
			var tarStr = string.Empty;
			for (int j = 0; j < tar.Length; j++)
			{
				tarStr += "*";
			}
			if (txt.Contains(tar))
			{
				txt = txt.Replace(tar, tarStr);
			}
		}

		return txt;
	}
}

public class AudioClipInfo
{
	public AudioClip clip;
	public float duration;
	public AudioClipInfo(AudioClip clip, float duration)
	{
		this.clip = clip;
		this.duration = duration;
	}
}
