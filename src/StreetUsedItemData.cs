/*
 * Holds a street item id and its expiry string, read from a Hashtable or written back to one.
 * Parse falls back to a default id when no data comes in, when the id is empty or when the expiry
 * has passed.
 */
using UnityEngine;
using System;
using System.Collections;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.JSON;

public class StreetUsedItemData
{
	private string itemId = string.Empty; 
	private string _expire = string.Empty; 
	
	
	public StreetUsedItemData ()
	{
	}
	
	public void Parse(Hashtable table, string dftItemId = "")
	{
		// With a null table, only itemId is set. Any _expire from before is kept.
		if (table == null) {
			itemId = dftItemId;
			return;
		}
		
		itemId = CommonUtils.GetVal<string>(table, "item_id");
		_expire = CommonUtils.GetVal<string>(table, "expire");
		
		// A positive difference means the expiry has already passed. For example, an expiry one
		// hour ago gives 3600 seconds, so the default id is used. The parsed expiry string is
		// stored either way.
		if (CommonUtils.IsEmpty (itemId) || DateTime.Now.Subtract (CommonUtils.DateParse (_expire)).TotalSeconds > 0) {
			itemId = dftItemId;
		}
	}
	
	
	/// <summary>
	/// The expiry can be written but not read from outside. It is only exposed through ToTable.
	/// </summary>
	public string expire {
		set {
			_expire = value;
		}
	}
	
	public string ItemId {
		get {
			return itemId;
		}
		set {
			itemId = value;
		}
	}
	
	
	/// <summary>
	/// Writes the same two keys that Parse reads. After a fallback, item_id holds the default id
	/// while expire keeps the parsed string.
	/// </summary>
	public Hashtable ToTable ()
	{
		Hashtable data = new Hashtable ();
		data["item_id"] = itemId;
		data["expire"] = _expire;
		return data;
	}
	
}
