/*
 * Progress bar that hides its foreground sprite when value is exactly 0 and shows it otherwise.
 * After the base update, a value of 0 also moves the thumb to its local origin.
 */
using UnityEngine;

/// <summary>
/// yx进度条
/// </summary>
[AddComponentMenu("NGUI/Interaction/NGUI YxProgress Bar")]
[ExecuteInEditMode]
public class YxUIProgressBar : UIProgressBar
{

	public override void ForceUpdate ()
	{
		if (mFG != null ) {
			UISprite sprite = mFG as UISprite;
			if(value == 0){
				NGUITools.SetActive (sprite.gameObject, false);
			} else {
				NGUITools.SetActive (sprite.gameObject, true);
			}
		}
		base.ForceUpdate ();
		if (value == 0 && thumb != null) {
			thumb.localPosition = Vector3.zero;
		}
	}
}
