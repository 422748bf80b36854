/*
 * Launches a pickup with a random velocity on spawn, lets it bounce once on the floor and then
 * parks it, motionless, as a trigger at y zero. A finger press, a finger hover or a hit from a
 * dog-tagged object while still airborne starts collection. Collection switches physics off and
 * flies the item toward the screen point given to SetTargetScreenPosition, which must be set
 * beforehand. On arrival it shows an experience effect and destroys itself. Update also clamps
 * local z to a limit that depends on the location.
 */
using UnityEngine;

public class PickedItem : ItemBase {

	bool isOnGround = false;
	bool isUpSpring = false;
	/// <summary>
	/// Guards PickedUp so the flight starts once; Update moves the item only while it is true.
	/// </summary>
	bool isMove = false;

	Vector3 targetPos = Vector3.zero;
	/// <summary>
	/// Holds the full offset to the target, so scaling by 3 * deltaTime covers it in about a third
	/// of a second.
	/// </summary>
	Vector3 speed = Vector3.zero;

	Vector2 targetScreenPos = Vector2.zero;
		
	void Start () {
		this.rigidbody.freezeRotation = true;
		this.rigidbody.useGravity = true;
		this.rigidbody.isKinematic = false;
		// 自由落体
		this.rigidbody.AddForce(Random.Range(1, 3) == 1 ? Random.Range(30, 50) : -Random.Range(30, 50), -10 + Random.Range(-40, -60), 40 + Random.Range(5, 20), ForceMode.VelocityChange);
	}

	public void SetTargetScreenPosition(Vector2 pos) {
		targetScreenPos = pos;
	}
	
	//撞上地面后，反弹，并停止运动
	void OnCollisionEnter(Collision other) {	
		if(House.i != null) {
			Transform floor = House.i.CurrentFloor;
			// && binds tighter than ||, so the current floor counts anywhere but the yard floors
			// only in Yard.
			if(floor != null && other.gameObject == floor.gameObject || GlobalParameters.CurLocation == Location.Yard && (other.gameObject == House.i.yardFloor1.gameObject || other.gameObject == House.i.yardFloor2.gameObject )) {
				if (!isUpSpring) {
					// Zeroing the velocity makes the bounce a fixed 15 upward whatever the impact
					// speed.
					this.rigidbody.velocity = Vector3.zero;
					this.rigidbody.AddForce(0f, 15, 0f, ForceMode.VelocityChange);
					isUpSpring = true;
				}
				else {
					this.rigidbody.useGravity = false;
					this.rigidbody.isKinematic = true;
					isOnGround = true;
					Vector3 ppp = this.transform.position;
					ppp.y = 0f;
					this.transform.position = ppp;
					GetComponent<BoxCollider>().isTrigger = true;
				}
			}
		}

		if(other.gameObject.CompareTag("dog")) {
			if(isOnGround == true) {
				return;
			}
			PickedUp();
		}	    
	}

    public override bool CallOnFingerDown(FingerDownEvent e)
    {
        PickedUp();
        return true;
    }

    public override bool CallOnTap()
    {
        return true;
    }
	
    public override bool CallOnFingerHover()
    {
        PickedUp();
        return true;
    }

	void PickedUp() {				
		if(isMove == true) {
			return;
		}
		
		isMove = true;
		this.rigidbody.useGravity = false;
		this.rigidbody.isKinematic = true;
		GetComponent<BoxCollider>().enabled = false;
		
		// The item's own screen depth vp.z is reused so the target lies at the same camera
		// distance.
		Vector3 vp = GlobalParameters.Instance.ActCamera.GetComponent<Camera>().WorldToScreenPoint(this.transform.position);
        Vector3 toward = new Vector3(targetScreenPos.x, targetScreenPos.y, vp.z);
        targetPos = GlobalParameters.Instance.ActCamera.GetComponent<Camera>().ScreenToWorldPoint(toward);
		
		speed = targetPos - this.transform.position;
		
		AudioFactory.i.PlaySound("Audio/Sound/coin_1", false);
	}

    public override bool CallOnDrag(DragGesture gesture, Vector3 position)
    {
		return false;
	}

	void Update () {
		if(isMove == true) {
			this.transform.Translate(speed * Time.deltaTime * 3, Space.World);
			if(Vector3.Distance(targetPos, this.transform.position) <= 25) {
				// Converts to centre-origin coordinates: a tap at (800, 450) on a 1600x900 screen
				// gives (0, 0).
				ExpEffectUI.i.ShowExpEffect(new Vector3(targetScreenPos.x - Screen.width / 2 , targetScreenPos.y - Screen.height / 2, 0f));
				isMove = false;
				Destroy(this.gameObject);
			}
		}
		
		// 判断是否掉落至地板以下
		if(House.i != null)
        {
            float position3 = House.i.ActScope[3];
            if (GlobalParameters.CurLocation == Location.Lobby)
            {
                // Lobby, BathRoom and BedRoom pull the limit 30 units inside ActScope[3]; Yard and
                // other locations use it unchanged.
                position3= House.i.ActScope[3] - 30;
             }
            else if (GlobalParameters.CurLocation == Location.Yard)
            {
                position3 = House.i.ActScope[3];
            }
            else if (GlobalParameters.CurLocation == Location.BathRoom)
            {
                position3 = House.i.ActScope[3] - 30;
            }
            else if (GlobalParameters.CurLocation == Location.BedRoom)
            {
                position3 = House.i.ActScope[3] - 30;
            }

            // Only overshoot past the limit is corrected; smaller z is left alone.
            if (this.transform.localPosition.z >= position3)
            {
                Vector3 vp = this.transform.localPosition;
                vp.z = position3;
                this.transform.localPosition = vp;
            }
        }
	}

    public override void OnTriggerEnter(Collider collisionInfo)
    {

    }
    public override void OnTriggerExit(Collider collisionInfo)
    {

    }
    public override void OnTriggerStay(Collider collisionInfo)
    {

    }
}
