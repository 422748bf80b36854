/*
 * Groups the skinned mesh renderers of one model part with its layer, conflict body and bag items
 * keyed by integer.
 */
using System.Collections.Generic;
using UnityEngine;

public class ModelItem
{
	public string modelPart;
	public int layer;
	public string conflictBody;
    public List<SkinnedMeshRenderer> smr = new List<SkinnedMeshRenderer>();
	public Dictionary<int, BagItem> dressItem = new Dictionary<int, BagItem>();
}
