/*
 * Reads a server address and port out of configuration XML into a single HostInfo held by a lazily
 * created shared instance. Assigning the xml property parses the text. GetSmartFoxHostInfo then
 * returns what was parsed, or null before any assignment or when no Server element was found.
 */
using System;
using System.Xml;

using UnityEngine;
using Com.Zalsafen.Common.Factory;
using Com.Zalsafen.Common.Tool;

public class AdressCfg
{
    private HostInfo smartFoxServerInfo;

    private static AdressCfg ins;
    public static AdressCfg Instance {
        get {
            if (ins == null) {
                ins = new AdressCfg();
            }
            return ins;
        }
    }

    public string xml {
        set {
            var itemList = XMLFactory.GetChildNodes(value);
            foreach (XmlNode item in itemList) {
                XmlNodeList list2 = item.ChildNodes;
                foreach (XmlNode child in list2) {
                    // Each Server element replaces the held HostInfo, so only the last one in the
                    // document survives.
                    if (child.Name == "Server") {
                        smartFoxServerInfo = new HostInfo();
                        foreach (XmlAttribute att in child.Attributes) {
                            String val = att.Value;
                            switch (att.Name) {
                                case "Address":
                                    smartFoxServerInfo.ip = att.Value;
                                    break;
                                case "Port":
                                    smartFoxServerInfo.port = CommonUtils.ParseInt(att.Value);
                                    break;
                            }
                        }
                    }
                }
            }
        }
    }

    public HostInfo GetSmartFoxHostInfo() {
        return smartFoxServerInfo;
    }
}
