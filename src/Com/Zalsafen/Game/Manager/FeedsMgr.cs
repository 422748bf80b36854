/*
 * Parses a feed configuration XML into a shared dictionary of FeedItem objects keyed by id,
 * keeping only the entries for the current platform. All the work happens when the xml property is
 * assigned. It reads the platform string, finds the first top-level node whose id attribute
 * contains that string, and turns each child of that node into a FeedItem from its attributes. The
 * dictionary is not cleared before loading, so a later assignment adds to or overwrites the
 * entries from earlier ones.
 */
using UnityEngine;
using System;
using System.Xml;
using System.Collections.Generic;
using Com.Zalsafen.Common.Plat;
using Com.Zalsafen.Common.Data;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.Factory;

namespace Com.Zalsafen.Game.Manager
{
	/// <summary>
	/// Plain holder filled one attribute at a time; a property whose attribute is absent from the
	/// XML stays null, or false for IsOpenDialog.
	/// </summary>
	public class FeedItem
	{
		private string id;
		
		private bool isOpenDialog;
		
		private string message;
		
		private string name;
		
		private string caption;
		
		private string image;
		
		private string action_name;
		
		private string description;
		
		public string Id
		{
			get
			{
				return this.id;
			}
			set
			{
				this.id = value;
			}
		}
		
		public bool IsOpenDialog
		{
			get
			{
				return this.isOpenDialog;
			}
			set
			{
				this.isOpenDialog = value;
			}
		}
		
		public string Message
		{
			get
			{
				return this.message;
			}
			set
			{
				this.message = value;
			}
		}
		
		public string Name
		{
			get
			{
				return this.name;
			}
			set
			{
				this.name = value;
			}
		}
		
		public string Caption
		{
			get
			{
				return this.caption;
			}
			set
			{
				this.caption = value;
			}
		}
		
		public string Image
		{
			get
			{
				return this.image;
			}
			set
			{
				this.image = value;
			}
		}
		
		public string Action_name
		{
			get
			{
				return this.action_name;
			}
			set
			{
				this.action_name = value;
			}
		}
		
		public string Description
		{
			get
			{
				return this.description;
			}
			set
			{
				this.description = value;
			}
		}
	}

	public class FeedsMgr
	{
		
        /// <summary>
        /// Shared by every caller and keyed by each child's id attribute; only the xml setter
        /// writes to it.
        /// </summary>
        public static Dictionary<String, FeedItem> feedDict = new Dictionary<String, FeedItem>();
		
		public FeedsMgr()
		{
		}
		
		/// <summary>
		/// Write-only: assigning the XML text parses it straight into feedDict, and there is no
		/// getter.
		/// </summary>
		public static string xml
		{
			set
			{
				String plats = String.Empty;
				if(! CommonUtils.IsEmpty(PrisaLin.GetPlat())){
					plats = PrisaLin.GetPlat();
				}
				
				// With no platform string nothing is parsed, and feedDict keeps whatever it held.
				if(plats == String.Empty){
					return;
				}
				
				XmlNode childNodes = XMLFactory.ParseXML(value) as XmlNode;
				foreach (XmlNode node in childNodes.ChildNodes)
				{
					// This is a substring test, not an equality test, so one node id can list
					// several platforms and still match.
					if (node.Attributes["id"].Value.IndexOf(plats) != -1)
					{
						XmlNodeList xmlNodeList = node.ChildNodes;
						
						for (int i = 0; i < xmlNodeList.Count; i++)
						{
							XmlNode childNode = xmlNodeList[i];
							FeedItem item = new FeedItem();
							
							// Attribute names outside these cases fall through the switch and are
							// ignored.
							foreach(XmlAttribute attr in childNode.Attributes){
								switch(attr.Name)
								{
								
									case "id":
										item.Id = attr.Value;
										break;
										
									case "isOpenDialog":
										item.IsOpenDialog = CommonUtils.ParseBool(attr.Value);
										break;
									
									case "message":
										item.Message = attr.Value;
										break;
									
									case "name":
										item.Name = attr.Value;
										break;
									
									case "caption":
										item.Caption = attr.Value;
										break;
									
									case "action_name":
										item.Action_name = attr.Value;
										break;
									
									case "description":
										item.Description = attr.Value;
										break;
										
									case "image":
										item.Image = attr.Value;
										break;
								}	
							}
							
							// If two entries share an id, the later one wins. An entry without an
							// id attribute is skipped.
							if (item.Id != null)
							{
								feedDict[item.Id] = item;
							}
						}
						// Stops after the first matching platform node, so later nodes that also
						// match are never read.
						break;
					}
				}
			}
		}
	}
}
