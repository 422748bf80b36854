/*
 * Names the project's Unity layers as string constants. Unity finds layers by their exact name,
 * and LayerMask.NameToLayer returns -1 for a name that has no layer.
 */
using UnityEngine;
using System.Security.Cryptography;

public class LayerDef {
	//
	// Static Fields
	//
	public const string LAYER_DEFAULT = "Default";

	public const string LAYER_TRANSPARENT_FX = "TransparentFX";

	public const string LAYER_IGNORE_RAYCAST = "Ignore Raycast";

	public const string LAYER_WATER = "Water";

	public const string LAYER_NGUI = "NGUI";

	public const string LAYER_NGUI_1 = "NGUI_1";

	public const string LAYER_GROUND = "Ground";

	public const string LAYER_OBSTACLE = "Obstacle";

	public const string LAYER_STREET = "Street";

	public const string LAYER_WAIT_UI = "WaitUI";

	public const string LAYER_FULL_SCREEN = "FullScreenLayer";

	public const string LAYER_TEMP = "TempLayer";

	public const string LAYER_PRACTICE2 = "Practice2";

	public const string LAYER_PRACTICE = "Practice";

	public const string LAYER_BOTTOM = "BottomLayer";

	public const string LAYER_MIDDLE = "MiddleLayer";

	public const string LAYER_TOP = "TopLayer";

	public const string LAYER_ORTHOGRAPHIC = "Orthographic";
}
