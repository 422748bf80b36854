/*
 * An experience pickup credited either to a pet or to the user, set through IsPetExp, PetId,
 * UserId and ExpValue. It is thrown out with a random push, bounces once on the room or yard floor
 * and then rests as a trigger. Tap, finger down, hover, dog contact while in the air, or any
 * contact after landing when exp auto-pick is on calls PickedUp. PickedUp decides which pet gets
 * the credit, stops physics, aims at the top-left of the screen and plays a sound by value. Update
 * flies it there, shows the effect, credits it and destroys it.
 */
using UnityEngine;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.Const;


public class PickedExp : ItemBase
{
    /// <summary>
    /// These values pick a pickup sound; any other ExpValue plays none.
    /// </summary>
    public const int EXP_VAL_1 = 1;
    public const int EXP_VAL_5 = 5;
    public const int EXP_VAL_10 = 10;

    bool isOnGround = false;
    /// <summary>
    /// Local height recorded at the first floor contact.
    /// </summary>
    float y;
    bool isPetExp;
    int petId;
    int userId;
    int expValue;

    public bool IsPetExp
    {
        set { isPetExp = value; }
        get { return isPetExp; }
    }

    public int PetId
    {
        set { petId = value; }
        get { return petId; }
    }

    public int UserId
    {
        set { userId = value; }
        get { return userId; }
    }

    public int ExpValue
    {
        set { expValue = value; }
        get { return expValue; }
    }
    // Use this for initialization
    void Start()
    {

        rigidbody.freezeRotation = true;
        rigidbody.useGravity = true;
        rigidbody.isKinematic = false;
        // Random sideways push, a downward push, and a forward push of 80 plus a random 5 to 20.
        rigidbody.AddForce( CommonUtils.GetRandomInt( -50, 50 ), -10 + CommonUtils.GetRandomInt( -60, -40 ), 80 + CommonUtils.GetRandomInt( 5, 20 ), ForceMode.Impulse );
    }

    bool isUpSpring = false;
    public void OnCollisionEnter( Collision other )
    {
        if ( House.i != null )
        {
            Transform floor = House.i.CurrentFloor;
            if ( ( floor != null
                && other.gameObject == floor.gameObject )
                || ( GlobalParameters.CurLocation == Location.Yard && ( other.gameObject == House.i.yardFloor1.gameObject
                                                                || other.gameObject == House.i.yardFloor2.gameObject ) )
              )
            {
                if ( !isUpSpring )
                {
                    y = transform.localPosition.y;
                    rigidbody.velocity = Vector3.zero;
                    rigidbody.AddForce( 0, 15, 0, ForceMode.Impulse );
                    isUpSpring = true;
                }
                else if ( !isOnGround )
                {
                    rigidbody.useGravity = false;
                    rigidbody.isKinematic = true;

                    isOnGround = true;

                    Vector3 vPos = transform.position;
                    transform.position = vPos;
                    GetComponent<BoxCollider>().isTrigger = true;

                }
            }
        }

        if ( other.gameObject.CompareTag( "dog" ) )
        {
            // The dog collects landed exp only when exp auto-pick is on; exp still in the air is
            // always collected.
            if ( isOnGround )
            {
                if ( RobotMgr.i.IsAutoPickExpOn )
                {
                    PickedUp();
                }
                return;
            }
            PickedUp();
            return;
        }

        if ( isOnGround && RobotMgr.i.IsAutoPickExpOn )
        {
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
    /// Unlike the coin, a tap also collects exp.
    /// </summary>
    public override bool CallOnTap()
    {
        PickedUp();
        return true;
    }

    public override bool CallOnDrag( DragGesture gesture, UnityEngine.Vector3 position )
    {
        return false;
    }

    public override bool CallOnFingerHover()
    {
        PickedUp();
        return true;
    }

    bool isMove = false;
    void PickedUp()
    {
        DebugTool.Log("picked exp tap.");
        // isMove makes collection run only once.
        if ( isMove )
        {
            return;
        }

        DoubleTapFG.preClickItemTime = System.DateTime.Now;
        // Pet exp whose pet is unknown, or owned by another user, is sent to the player's
        // currently selected pet instead, overwriting petId.
        if ( isPetExp )
        {
            bool isPetIdOwner = false;
            PetData data = PetDataMgr.i.GetPetData( petId );
            if ( data != null && data.m_UserId == UserMgr.i.strMyUserId )
            {
                isPetIdOwner = true;
            }

            if ( !isPetIdOwner )
            {
                petId = GlobalParameters.CurSelectedMyPetData.m_PetId;
            }
        }
        isMove = true;
        rigidbody.useGravity = false;
        rigidbody.isKinematic = true;
        GetComponent<BoxCollider>().enabled = false;

        Camera actCamera = GlobalParameters.Instance.ActCamera.GetComponent<Camera>();
        Vector3 actWorldToScreen = actCamera.WorldToScreenPoint(transform.position);
        // EXP_VAL_10 works here as a 10-pixel offset: the target is 10 pixels from the left and 10
        // below the top edge.
        Vector3 targetScr = new Vector3(10, Screen.height - EXP_VAL_10, actWorldToScreen.z);
        targetPos = actCamera.ScreenToWorldPoint(targetScr);
        speed = targetPos - transform.position;

        switch ( expValue )
        {
            case EXP_VAL_1:
                AudioFactory.i.PlaySound( "Audio/Sound/exp_1", false );
                break;
            case EXP_VAL_5:
                AudioFactory.i.PlaySound( "Audio/Sound/exp_2", false );
                break;
            case EXP_VAL_10:
                AudioFactory.i.PlaySound( "Audio/Sound/exp_3", false );
                break;
        }
    }

    Vector3 targetPos = Vector3.zero;
    Vector3 speed = Vector3.zero;

    // Update is called once per frame
    void Update()
    {

        if ( isMove )
        {
            // Moves three times the full offset per second until within 25 units of the target.
            transform.Translate( speed * Time.deltaTime * 3, Space.World );
            if ( Vector3.Distance( targetPos, transform.position ) <= 25 )
            {
                Transform anchor = UIParent.GetUI<MainUI>().objUserUI.transform.FindChild( "UserAncher" );
                Vector3 vTrans = anchor.transform.localPosition;
                vTrans.x += 120;
                vTrans.y -= 120;
                vTrans.x += CommonUtils.GetRandomInt( -30, 30 );
                vTrans.y += CommonUtils.GetRandomInt( -10, EXP_VAL_10 );
                vTrans.z = 0;
                ExpEffectUI.i.ShowExpEffect( vTrans );

                // Pet exp goes to petId as decided in PickedUp; otherwise the user with userId is
                // credited.
                if ( IsPetExp )
                {
                    PetCareMgr.i.AddPickedExp( petId, expValue );
                }
                else
                {
                    PetCareMgr.i.AddUserExp( userId, expValue );
                }

                isMove = false;
                Destroy( gameObject );
            }
        }

        if ( House.i != null )
        {
            float distanceZ = House.i.ActScope[3]; // 最大尺寸
            // Same depth limit as the coin: Lobby, bathroom and bedroom stay 30 units short of
            // ActScope[3].
            if ( GlobalParameters.CurLocation == Location.Lobby )
            {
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
    /// The empty trigger overrides keep ItemBase from resetting this item's rotation or height.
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
