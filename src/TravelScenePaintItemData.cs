/*
 * Plain record for placing one texture in a scene, with depth, map id, position and scale.
 */
using UnityEngine;

public class TravelScenePaintItemData
{
	public string nodeType;
	public string textureName;
	public string folderName;
	public int depth;
	public int mapId;
	public Vector3 vPos;
	public Vector3 vScale;
}
