/*
 * Plain data record holding an id, a layer, a model part and a conflicting body.
 */
using UnityEngine;

public class DressItem 
{
    public string id;
	public int layer;
	public string modelPart;
	public string conflictBody;
}
