/*
 * A draggable wash item: touching the current temp floor freezes it upright at y 0, OnDrag follows
 * the mouse, and OnDrop resets scale and rotation and throws it down under gravity.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
[RequireComponent(typeof(BoxCollider))]
public class WashItem : ItemBase
{
	public WashItem () : base()
	{
		
	}

	void OnTriggerEnter(Collider collisionInfo) {
		if(collisionInfo.gameObject == House.i.CurrentTempFloor.gameObject){
			rigidbody.useGravity = false;
			rigidbody.isKinematic = true;
			transform.localRotation = Quaternion.AngleAxis(0, Vector3.up);
			Vector3 vec = transform.position;
			vec.y=0;
			transform.position = vec;

			return;
		}
	}
	void OnDrag() {
		// Depth goes from 80 at the screen bottom to 280 at the top.
		Vector3 vec = GlobalParameters.Instance.ActCamera.GetComponent<Camera>().ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, Input.mousePosition.y / Screen.height * 200 + 80)); 
		transform.position = vec;
	}
	void OnDrop(){
		rigidbody.useGravity = true;
		rigidbody.isKinematic = false;
		transform.localScale = new Vector3(1f, 1f, 1f);
		transform.localRotation = Quaternion.AngleAxis(0, Vector3.up);
		
		rigidbody.AddForce(-Vector3.up*100,ForceMode.VelocityChange);
	}
}
