/*
 * Builds, from facility xml text, a lookup of ParkFacilityData rows keyed by their name attribute,
 * and resolves a row's ai text to a class in this assembly. Setting xml replaces the whole table,
 * so it must be set before GetFacilityData can find anything; GetType then works on a row already
 * looked up.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Com.Zalsafen.Common.Factory;
using Com.Zalsafen.Common.Tool;

namespace Com.Zalsafen.Game.Manager
{
    /// <summary>
    /// The park facility table (xml/facilityCfg), by facility name, which is the name of the
    /// facility's object in the park.
    /// </summary>
    public class ParkFacilityCfg
    {
        public static ParkFacilityCfg i = new ParkFacilityCfg();

        private Dictionary<string, ParkFacilityData> nameDict = new Dictionary<string, ParkFacilityData>();

        public string xml
        {
            set
            {
                // Empty text keeps the table from the previous set.
                if (CommonUtils.IsEmpty(value))
                {
                    return;
                }
                nameDict.Clear();
                XmlNode root = XMLFactory.ParseXML(value);
                foreach (XmlNode node in root.ChildNodes)
                {
                    // Non-element children such as comments or text have null Attributes and are
                    // skipped.
                    if (node.Attributes == null)
                    {
                        continue;
                    }
                    ParkFacilityData data = new ParkFacilityData();
                    foreach (XmlAttribute attr in node.Attributes)
                    {
                        // Unknown attributes are ignored; an id or emotion that does not parse
                        // becomes 0 through ParseInt.
                        switch (attr.Name)
                        {
                            case "id": data.id = CommonUtils.ParseInt(attr.Value); break;
                            case "name": data.name = attr.Value; break;
                            case "emotion": data.emotion = CommonUtils.ParseInt(attr.Value); break;
                            case "ai": data.ai = attr.Value; break;
                        }
                    }
                    // Rows without a name can't be looked up and are dropped; a repeated name
                    // keeps the later row.
                    if (!CommonUtils.IsEmpty(data.name))
                    {
                        nameDict[data.name] = data;
                    }
                }
                DebugTool.Log("[ParkFacilityCfg.xml] facilities: ", nameDict.Count);
            }
        }

        public ParkFacilityData GetFacilityData(string name)
        {
            ParkFacilityData data;
            return name != null && nameDict.TryGetValue(name, out data) ? data : null;
        }

        /// <summary>
        /// The AI class named by the facility's "ai" (a ParkFacilityBaseAI), or null.
        /// </summary>
        public Type GetType(ParkFacilityData data)
        {
            if (data == null || CommonUtils.IsEmpty(data.ai))
            {
                return null;
            }
            // Assembly.GetType needs the namespace-qualified name and searches only this class's
            // assembly; a miss is logged and null is still returned.
            Type type = typeof(ParkFacilityCfg).Assembly.GetType(data.ai);
            if (type == null)
            {
                DebugTool.LogError("[ParkFacilityCfg.GetType] no AI class ", data.ai);
            }
            return type;
        }
    }
}
