/*
 * A pickup thrown out with a random push. It bounces once on the room or yard floor and then rests
 * as a trigger. A finger down, a hover, or touching a "dog"-tagged object while still in the air
 * starts PickedUp, which turns off physics and aims the item at a point near the top-left of the
 * screen. Update flies it there, sends a care message and destroys it, and every frame keeps its
 * depth inside the room limit.
 */
using UnityEngine;
using Com.Zalsafen.Common.Const;
using Com.Zalsafen.Common.Tool;

public class PickedCare :ItemBase
{
	// Use this for initialization
	void Start ()
	{
        rigidbody.freezeRotation = true;
        rigidbody.useGravity = true;
        rigidbody.isKinematic = false;
		// Random.Range(1, 3) returns 1 or 2, so the sideways push goes left or right with even
		// odds. The vertical part points down and the forward part is positive.
		rigidbody.AddForce( Random.Range( 1, 3 ) == 1 ? Random.Range( 30, 50 ) : -Random.Range( 30, 50 ), -10 + Random.Range( -40, -60 ), 40 + Random.Range( 5, 20 ), ForceMode.Impulse );
	}

    bool isOnGround = false;
    bool isUpSpring = false;

    void OnCollisionEnter( Collision other )
    {
        if ( House.i != null )
        {
            Transform floor = House.i.CurrentFloor;

            if ( ( floor != null
               && other.gameObject == floor.transform.gameObject )
               || ( GlobalParameters.CurLocation == Location.Yard && ( other.gameObject == House.i.yardFloor1.gameObject
                                                               || other.gameObject == House.i.yardFloor2.gameObject ) )
               )
            {
                // The first floor contact stops the fall with a small upward bounce. The second
                // one freezes the item at y 0 and turns its collider into a trigger so it rests.
                if ( !isUpSpring )
                {
                    rigidbody.velocity = Vector3.zero;
                    rigidbody.AddForce( 0, 15, 0, ForceMode.Impulse );
                    isUpSpring = true;
                }
                else
                {
                    rigidbody.useGravity = false;
                    rigidbody.isKinematic = true;

                    isOnGround = true;

                    Vector3 vPos = transform.position;
                    vPos.y = 0f;
                    transform.position = vPos;
                    GetComponent<BoxCollider>().isTrigger = true;

                }
            }
        }

        if ( other.gameObject.CompareTag( "dog" ) )
        {
            // Once the item has landed, touching the dog no longer collects it.
            if ( isOnGround )
            {
                return;
            }
            PickedUp();
            return;
        }
    }

    public override bool CallOnFingerDown( FingerDownEvent e )
    {
        PickedUp();
        return true;
    }

    /// <summary>
    /// Taps are used up without collecting; finger down and hover do the collecting.
    /// </summary>
    public override bool CallOnTap()
    {
        return true;
    }

    public override bool CallOnFingerHover()
    {
        PickedUp();
        return true;
    }

    bool isMove = false;
    Vector3 targetPos = Vector3.zero;
    Vector3 speed = Vector3.zero;
    void PickedUp()
    {
        // isMove makes collection run only once, and the disabled collider also stops further
        // touches.
        if ( isMove )
        {
            return;
        }

        isMove = true;
        rigidbody.useGravity = false;
        rigidbody.isKinematic = true;
        GetComponent<BoxCollider>().enabled = false;

        Camera actCamera = GlobalParameters.Instance.ActCamera.GetComponent<Camera>();
        Vector3 actWorldToScreen = actCamera.WorldToScreenPoint(transform.position);
        // The target is 10 pixels from the left and 80% up the screen, at the item's current
        // depth.
        Vector3 targetScr = new Vector3(10, Screen.height * 0.8f, actWorldToScreen.z);
        targetPos = actCamera.ScreenToWorldPoint(targetScr);
        speed = targetPos - transform.position;

        AudioFactory.i.PlaySound( "Audio/Sound/coin_1", false );
    }

    public override bool CallOnDrag( DragGesture gesture, UnityEngine.Vector3 position )
    {
        return false;
    }

    void Update()
    {
        if ( isMove )
        {
            // Moving speed*dt*3 covers the whole offset in about a third of a second. At 60 fps, a
            // 300-unit offset advances 15 units per frame until the item is within 25 units of the
            // target.
            transform.Translate( speed * Time.deltaTime * 3, Space.World );

            if (Vector3.Distance(targetPos, transform.position) <= 25)
            {
                PetCareMgr.i.SendUserCareMsg(1);
                isMove = false;
                Destroy(gameObject);

                
            }
        }

        if ( House.i != null )
        {
            float distanceZ = House.i.ActScope[3]; // 最大尺寸
            if ( GlobalParameters.CurLocation == Location.Lobby || GlobalParameters.CurLocation == Location.Lobby2 )
            {
                // Lobby, Lobby2, bathroom and bedroom keep items 30 units short of ActScope[3];
                // the yard and other places use the full value.
                distanceZ = House.i.ActScope[3] - 30;
            }
            else if ( GlobalParameters.CurLocation == Location.Yard )
            {
                distanceZ = House.i.ActScope[3];
            }
            else if ( GlobalParameters.CurLocation == Location.BathRoom )
            {
                distanceZ = House.i.ActScope[3] - 30;
            }
            else if ( GlobalParameters.CurLocation == Location.BedRoom )
            {
                distanceZ = House.i.ActScope[3] - 30;
            }

            if ( transform.localPosition.z >= distanceZ )
            {
                Vector3 vPos = transform.localPosition;
                vPos.z = distanceZ;
                transform.localPosition = vPos;
            }
        }
    }

    /// <summary>
    /// The empty trigger overrides keep ItemBase's floor handling from changing this item's
    /// rotation and height.
    /// </summary>
    public override void OnTriggerEnter( Collider collisionInfo )
    {
    
    }
    
    public override void OnTriggerExit( Collider collisionInfo )
    {
    
    }
    
    public override void OnTriggerStay( Collider collisionInfo )
    {
    
    }
}
