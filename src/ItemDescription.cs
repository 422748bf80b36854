/*
 * Plain record of an item's string id, display name and description.
 */
using UnityEngine;

public class ItemDescription
{
    public string sId;
    public string name;
    public string des;
}
