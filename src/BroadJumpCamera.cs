using UnityEngine;

public class BroadJumpCamera : BaseCam {

	// Use this for initialization
	void Start () {
        Init();
        SwitchMusic(Location.BroadJump);
        AudioFactory.i.loopSrc.volume = 0.5f;
	}
}
