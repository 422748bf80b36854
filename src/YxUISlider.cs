using UnityEngine;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Common.Tool;

/// <summary>
/// Slider with custom callBack
/// </summary>
[ExecuteInEditMode]
[AddComponentMenu("NGUI/Interaction/NGUI YxSlider")]
public class YxUISlider : YxUIProgressBar
{
	
}
