/*
 * Keeps one shared table of chat bubble settings, keyed by id and filled from XML text. Assigning
 * the Xml property parses the text, turns each child node of the parsed root into a CfgBubbleItem
 * by matching attribute names, and stores it under its id. BubbleUI reads this table by id, so Xml
 * must be set before the panel opens.
 */
using System.Collections.Generic;
using Com.Zalsafen.Common.Tool;
using System.Xml;
using Com.Zalsafen.Common.Factory;
using UnityEngine;

public class BubbleMgr
{
    private static BubbleMgr _i;

    BubbleMgr() { }
    /// <summary>
    /// Created on first access and reused afterwards.
    /// </summary>
    public static BubbleMgr i
    {
        get
        {
            if (_i == null)
            {
                _i = new BubbleMgr();
            }
            return _i;
        }
    }
    public Dictionary<int, CfgBubbleItem> bubbleCfg2Id = new Dictionary<int, CfgBubbleItem>();

    public string Xml
    {
        set
        {
            // Empty input leaves the table as it was.
            if(CommonUtils.IsEmpty(value))
            {
                return;
            }
            XmlNode resultNodes = XMLFactory.ParseXML(value);
            foreach (XmlNode node in resultNodes.ChildNodes)
            {
                //实例化对象
                CfgBubbleItem cfgBubbleItem = new CfgBubbleItem();
                //解析属性
                foreach (XmlAttribute attribute in node.Attributes)
                {
                    string value2 = attribute.Value;
                    // Unknown attribute names are ignored, and missing attributes keep the
                    // CfgBubbleItem defaults; the "follow" attribute fills followOff.
                    switch (attribute.Name)
                    {
                        case "id":
                            cfgBubbleItem.id = CommonUtils.ParseInt(value2);
                            break;
                        case "name":
                            cfgBubbleItem.name = value2;
                            break;
                        case "iconName":
                            cfgBubbleItem.iconName = value2;
                            break;
                        case "vip":
                            cfgBubbleItem.vip = CommonUtils.ParseInt(value2);
                            break;
                        case "off":
                            cfgBubbleItem.off = CommonUtils.ParseVector3(value2);
                            break;
                        case "vipOff":
                            cfgBubbleItem.vipOff = CommonUtils.ParseVector3(value2);
                            break;
                        case "size":
                            cfgBubbleItem.size = CommonUtils.ParseVector2(value2);
                            break;
                        case "itemSize":
                            cfgBubbleItem.itemSize = CommonUtils.ParseVector2(value2);
                            break;
                        case "chatOff":
                            cfgBubbleItem.chatOff = CommonUtils.ParseVector3(value2);
                            break;
                        case "follow":
                            cfgBubbleItem.followOff = CommonUtils.ParseVector2(value2);
                            break;
                    }
                }
                // A later node with the same id replaces the earlier one. Assigning Xml again adds
                // or overwrites entries without clearing the table, and a node with no id
                // attribute is stored under 0.
                bubbleCfg2Id[cfgBubbleItem.id] = cfgBubbleItem;
            }
        }
    }
}
