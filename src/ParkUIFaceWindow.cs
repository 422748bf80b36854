/*
 * Loads the faceCfg XML resource and builds one FaceData per child node from its id, name and
 * iconName attributes. It then passes the entries, in order, to the FaceItemAttr on each child of
 * faceTable.
 */
using System.Collections.Generic;
using System.Xml;
using System.Timers;

using UnityEngine;

using Com.Zalsafen.Common.Factory;
using Com.Zalsafen.Common.Net;
using Com.Zalsafen.Common.Tool;

/// <summary>
/// One face entry as read from the config; unknown attributes are ignored.
/// </summary>
public class FaceData
{
    public int id;
    public string name;
    public string iconName;
}

public class ParkUIFaceWindow : MonoBehaviour
{
    [SerializeField]
    private UITable faceTable;

    private List<FaceData> facesDatas;

    static Dictionary<string, int> acs = null;

    void Awake()
    {
        UnityTools.GetRes<string>("xml/faceCfg", "faceCfg", ParseXml, null, true);
    }

    #region Xml Parser

    private void ParseXml(string path, string name, object obj, object param)
    {
        facesDatas = new List<FaceData>();
        string xmlText = obj as string;
        string realXmlPath = xmlText;

        foreach (XmlNode node in XMLFactory.GetChildNodes(realXmlPath))
        {
            FaceData data = new FaceData();

            foreach (XmlAttribute attr in node.Attributes)
            {
                string attrValue = attr.Value;
                switch (attr.Name)
                {
                    case "id":
                        // A missing or non-numeric id leaves data.id at 0.
                        int.TryParse(attr.Value,out data.id);
                        break;
                    case "name":
                        data.name = attr.Value;
                        break;
                    case "iconName":
                        data.iconName = attr.Value;
                        break;
                }
            }
            facesDatas.Add(data);
        }

        // Child i gets entry i, so the config needs at least as many nodes as the table has
        // children; extra nodes are unused.
        for (int i = 0; i < faceTable.GetChildList().Count; i++)
        {
            Transform tf = faceTable.GetChildList()[i];
            FaceItemAttr attr =  tf.GetComponent<FaceItemAttr>();
            attr.SetData(facesDatas[i]);
        }
    }
    #endregion
}
