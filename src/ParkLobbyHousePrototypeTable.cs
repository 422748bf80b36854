/*
 * Builds the park lobby room table from XML, held by a lazily created shared instance that only i
 * can construct. Assigning xml empties and refills three collections. These are a dictionary keyed
 * by room id for GetPrototype, a list of every room in document order, and a list of the rooms
 * marked open by default for GetDefTenPrototype. Each row maps attributes to room id, zone, server
 * id, address and port, name and the two player caps.
 */
using System.Collections.Generic;
using System.Xml;

using UnityEngine;
using Com.Zalsafen.Common.Factory;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Common.Tool;

public class ParkLobbyHousePrototypeTable
{
    private static ParkLobbyHousePrototypeTable ins;
    public static ParkLobbyHousePrototypeTable i
    {
        get
        {
            if (ins == null)
            {
                ins = new ParkLobbyHousePrototypeTable();
            }
            return ins;
        }
    }

    private ParkLobbyHousePrototypeTable()
    {
    }

    private Dictionary<int, ParkHouseData> dict = new Dictionary<int, ParkHouseData>();
    private List<ParkHouseData> parkHouseList = new List<ParkHouseData>();
    private List<ParkHouseData> parkDftOpenList = new List<ParkHouseData>();
    public string xml
    {
        set
        {
            // Clearing first makes each assignment a full replacement rather than a merge.
            parkHouseList.Clear();
            dict.Clear();
            parkDftOpenList.Clear();
            var item = XMLFactory.GetChildNodes(value);
            foreach (XmlNode i in item)
            {
                ParkHouseData data = new ParkHouseData();
                foreach (XmlAttribute att in i.Attributes)
                {
                    string val = att.Value;
                    switch (att.Name)
                    {
                        case "room_id":
                            data.id = CommonUtils.ParseInt(att.Value);
                            break;
                        case "zone":
                            data.zone = att.Value;
                            break;
                        case "server_id":
                            data.serverId = CommonUtils.ParseInt(att.Value);
                            break;
                        case "server_ip":
                            data.serverIP = att.Value;
                            break;
                        case "port":
                            data.port = CommonUtils.ParseInt(att.Value);
                            break;
                        case "room_name":
                            data.name = att.Value;
                            break;
                        case "max_players":
                            data.maxNumberNoneVip = CommonUtils.ParseInt(att.Value);
                            break;
                        case "max_players_vip":
                            data.maxNumberVip = CommonUtils.ParseInt(att.Value);
                            break;
                        case "is_def_open":
                            // Only a value that parses to exactly 1 marks the room open by
                            // default; 0, 2 or any other value leaves it closed.
                            data.isDefOpen = CommonUtils.ParseInt(att.Value) == 1;
                            break;
                    }
                }
                // A repeated room_id overwrites the earlier dictionary entry, yet both rows stay
                // in the two lists.
                dict[data.id] = data;
                parkHouseList.Add(data);
                if (data.isDefOpen)
                {
                    parkDftOpenList.Add(data);
                }
            }
        }
    }

    public ParkHouseData GetPrototype(int id)
    {
        if (dict == null)
        {
            return null;
        }
        if (!dict.ContainsKey(id))
        {
            return null;
        }
        return dict[id];
    }

    /// <summary>
    /// Returns the held list itself, not a copy, in XML order with no limit on its length; the next
    /// xml assignment clears and refills that same list.
    /// </summary>
    public List<ParkHouseData> GetDefTenPrototype()
    {
        return parkDftOpenList;
    }

}
