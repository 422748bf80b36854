/*
 * On start, sets up the camera and switches to the charm show time music.
 */
using UnityEngine;

public class ShowTimeCamera : BaseCam
{

	void Start()
	{
		Init ();
		SwitchMusic (Location.CharmShowTime);
	}
}
