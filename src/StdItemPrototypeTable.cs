/*
 * Loads standard item records keyed by item_id from an XML resource into a lazily created shared
 * instance. ParseXml replaces the table with an empty one and asks UnityTools.GetRes to load the
 * path. The callback then parses each child node into a StdItem carrying id, name, description and
 * fbx, icon and png ids.
 */
using System.Collections.Generic;
using System.Xml;

using UnityEngine;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.Factory;

public class StdItemPrototypeTable {
    private Dictionary<string, StdItem> stdItemPrototypeTable;

    private static StdItemPrototypeTable ins;
    public static StdItemPrototypeTable i {
        get {
            if (ins == null) {
                ins = new StdItemPrototypeTable();
            }
            return ins;
        }
    }

    public void ParseXml(string path) {
        LoadXml(path);
    }

    private void LoadXml(string path) {
        stdItemPrototypeTable = new Dictionary<string, StdItem>();

        UnityTools.GetRes<string>(path, "cfg_std_item", new ResCallback(OnXmlLoaded), "cfg_std_item", true);
    }

    private void OnDestroy() {
        
    }

    private void OnXmlLoaded(string path, string name, object obj, object param) {
        string xml = obj as string;
        var item = XMLFactory.GetChildNodes(xml);
        foreach (XmlNode i in item) {
            StdItem data = new StdItem();
            foreach (XmlAttribute att in i.Attributes) {
                string val = att.Value;
                switch (att.Name) {
                    case "item_id":
                        data.sId = att.Value;
                        break;
                    case "name":
                        // These setters write the backing fields directly, so the lazy ItemMgr
                        // lookup in StdItem only runs when the value is empty.
                        data.name = att.Value;
                        break;
                    case "des":
                        data.des = att.Value;
                        break;
                    case "fbxId":
                        data.fbxId = att.Value;
                        break;
                    case "iconId":
                        data.iconId = att.Value;
                        break;
                    case "pngId":
                        data.pngId = att.Value;
                        break;
                }
            }

            // Dictionary.Add throws when two rows share an item_id. A row without item_id has a
            // null key, which also throws.
            stdItemPrototypeTable.Add(data.sId, data);
        } 
    }
}
