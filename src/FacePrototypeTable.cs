/*
 * Builds a lookup of FaceData by integer id from XML, held by a lazily created shared instance
 * that only i can construct. Assigning xml adds one entry per child node. GetPrototype returns
 * that entry, or null for an unknown id.
 */
using System.Collections.Generic;
using System.Xml;

using UnityEngine;
using Com.Zalsafen.Common.Factory;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Common.Tool;

public class FacePrototypeTable
{
    private static FacePrototypeTable ins;
    public static FacePrototypeTable i {
        get {
            if (ins == null) {
                ins = new FacePrototypeTable();
            }
            return ins;
        }
    }

    private FacePrototypeTable() {
    }

    private Dictionary<int, FaceData> faceDict = new Dictionary<int, FaceData>();
    public string xml {
        set {
            var item = XMLFactory.GetChildNodes(value);
            foreach (XmlNode i in item) {
                FaceData data = new FaceData();
                foreach (XmlAttribute att in i.Attributes) {
                    string val = att.Value;
                    switch (att.Name) {
                        case "id":
                            // An id that does not parse becomes 0, because TryParse writes 0 on
                            // failure.
                            int.TryParse(att.Value, out data.id);
                            break;
                        case "name":
                            data.name = att.Value;
                            break;
                        case "iconName":
                            data.iconName = att.Value;
                            break;
                    }
                }

                // The dictionary is never cleared, so a second assignment merges into the first
                // and a repeated id keeps the later row.
                faceDict[data.id] = data;
            }
        }
    }
    public FaceData GetPrototype(int id) {
        if (faceDict == null) {
            return null;
        }
        if (!faceDict.ContainsKey(id)) {
            return null;
        }
        return faceDict[id];
    }
}
