/*
 * Spins this object about its local z axis by speed degrees each frame while isRunning is true.
 */
using UnityEngine;

public class WindMill : MonoBehaviour {
	[HideInInspector]
	public bool		 isRunning = true;
	public float speed= -1; 
	
	void Start() {
	}

	
	void LateUpdate() {
		if(!isRunning) {
			return;	
		}
		
		transform.Rotate(Vector3.forward, speed);
	}
}
