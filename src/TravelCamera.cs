/*
 * Travel scene camera that initializes itself and switches to travel music on start.
 */
using UnityEngine;

public class TravelCamera : BaseCam
{

	void Start ()
    {
        Init();
        SwitchMusic(Location.Travel);
	}
}
