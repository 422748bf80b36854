using UnityEngine;

/// <summary>
/// Camera for the pageant street; switches music to the Beauty track on start.
/// </summary>
public class BeautyCamera : BaseCam {

	// Use this for initialization
	void Start () {
		Init();
		SwitchMusic(Location.Beauty);
	}
}
