using UnityEngine;

public class RaceCamera : BaseCam
{

	// Use this for initialization
	void Start ()
    {
        Init();

        SwitchMusic(Location.Race);
        // Race music plays at half volume.
        AudioFactory.i.loopSrc.volume = 0.5f;
	}
}
