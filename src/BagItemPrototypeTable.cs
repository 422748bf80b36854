/*
 * Keeps a string-keyed table of BagItem prototypes behind a lazily created shared instance. The
 * first access to i creates the empty table and asks UnityTools.GetRes to load the
 * bagItemPrototypeTable resource. That resource's callback stores the text and the passed
 * parameter before ParseXml runs.
 */
using System.Collections.Generic;
using System.Xml;

using UnityEngine;
using Com.Zalsafen.Common.Factory;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Common.Tool;

public class BagItemPrototypeTable {
    private Dictionary<string, BagItem> bagItemPrototypeTable;

    private static BagItemPrototypeTable ins;
    public static BagItemPrototypeTable i {
        get {
            if (ins == null) {
                ins = new BagItemPrototypeTable();
                ins.Awake();
            }
            return ins;
        }
    }

    private string xml;

    public string Xml {
        get;
        set;
    }

    private object param;


    private void Awake() {
        bagItemPrototypeTable = new Dictionary<string, BagItem>();
        UnityTools.GetRes<string>("xml/bagItemPrototypeTable", "bagItemPrototypeTable", new ResCallback(OnXmlLoaded), "bagItemPrototypeTable", true);
    }

    private void OnXmlLoaded(string path, string name, object obj, object param) {
        xml = obj as string;
        this.param = param;
        ParseXml();
    }
    private void ParseXml()
    {
        string XmlString = xml;
    }

    /// <summary>
    /// Reads through the shared instance rather than this, and returns null when that instance, its
    /// table or the sid key is absent.
    /// </summary>
    public BagItem GetBagItemPrototype(string sid) {
        if (ins == null) {
            return null;
        }
        if (ins.bagItemPrototypeTable == null) {
            return null;
        }
        if (!ins.bagItemPrototypeTable.ContainsKey(sid)) {
            return null;
        }
        return ins.bagItemPrototypeTable[sid];
    }

}
