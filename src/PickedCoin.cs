/*
 * A coin pickup worth CoinValue, thrown out with a push that depends on the location and collected
 * into the user panel. On the room or yard floor, and on the beauty scene's temporary floors, it
 * bounces once and then rests as a trigger. Input, dog contact while in the air, or any contact
 * after landing when gold auto-pick is on calls PickedUp. PickedUp stops physics, picks a flight
 * target and plays a sound by value. Update flies the coin there, shows the effect, credits it
 * outside Travel and destroys it.
 */
using UnityEngine;
using Com.Zalsafen.Common.Const;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Manager;

public class PickedCoin : ItemBase
{
    /// <summary>
    /// These values pick a pickup sound; any other CoinValue plays none.
    /// </summary>
    public const int COIN_VAL_1 = 1;
    public const int COIN_VAL_3 = 3;
    public const int COIN_VAL_10 = 10;

    /// <summary>
    /// Must be set in Travel, where FixedUpdate compares the coin's height with it.
    /// </summary>
    public Transform petTrans;

    /// <summary>
    /// True from Start in Travel until the coin has fallen close to the pet.
    /// </summary>
    private bool bIsInTravel = false;

    private bool isOnGround = false;
    private int userId;
    public int UserId
    {
        set { userId = value; }
        get { return userId; }
    }
    private int coinValue;
    public int CoinValue
    {
    	set { coinValue = value; }
    	get { return coinValue; }
    }

    private CoinSource mcoinSource;
    public CoinSource mCoinSource
    {
        set { mcoinSource = value; }
        get { return mcoinSource; }
    }

    // Use this for initialization
    void Start()
    {
        rigidbody.freezeRotation = true;
        rigidbody.useGravity = true;
        rigidbody.isKinematic = false;
        rigidbody.velocity = Vector3.zero;

        // The names do not match the axes: AddForce below gets x=fRot, y=fPosX, z=fRos.
        float fRos = 60 + CommonUtils.GetRandomInt( 5, 20 );
        float fPosX = -10 + CommonUtils.GetRandomInt( -60, -40 );

        // 美容院金币范围大 重力加大
        if ( GlobalParameters.CurLocation == Location.Beauty )
        {
            // In the beauty scene the downward push is five times stronger and there is no forward
            // push.
            fPosX = fPosX * 5;
            fRos = 0;
        }

        float fRot = CommonUtils.GetRandomInt( 1, 3 ) == 1 ? CommonUtils.GetRandomInt( 30, 50 ) : -CommonUtils.GetRandomInt( 30, 50 );
        if ( GlobalParameters.CurLocation == Location.Travel )
        {
            bIsInTravel = true;
            fRos = 0;
            fRot = CommonUtils.GetRandomInt( 1, 3 ) == 1 ? CommonUtils.GetRandomInt( 1, 20 ) : -CommonUtils.GetRandomInt( 1, 20 );
            // In Travel the coin is pushed up by 15 with a small sideways push and drag 35, so it
            // drifts down slowly for FixedUpdate to catch.
            fPosX = 15;
            rigidbody.drag = 35; // 受到空气阻力
        }
        rigidbody.AddForce( fRot, fPosX, fRos, ForceMode.Impulse );
    }

    bool isUpSpring = false;

    void OnCollisionEnter( Collision other )
    {

        if ( House.i != null )
        {
            Transform floor = House.i.CurrentFloor;

            // && binds tighter than ||, so this matches the current floor, or either yard floor
            // when in the yard.
            if ( floor != null && other.gameObject == floor.gameObject ||
                ( GlobalParameters.CurLocation == Location.Yard && ( other.gameObject == House.i.yardFloor1.gameObject || other.gameObject == House.i.yardFloor2.gameObject ) ) )
            {
                // The first floor contact bounces the coin; the second freezes it and makes its
                // collider a trigger.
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
                    transform.position = vPos;
                    GetComponent<BoxCollider>().isTrigger = true;

                }
            }
        }

        if ( BeautyScene.i != null )
        {
            // The beauty scene's floors use the same two-step bounce and rest.
            if ( other.gameObject == BeautyScene.i.tempFloor1 || other.gameObject == BeautyScene.i.tempFloor2 || other.gameObject == BeautyScene.i.tempFloor3 )
            {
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

                    GetComponent<BoxCollider>().isTrigger = true;

                }
            }
        }

        if ( other.gameObject.CompareTag( "dog" ) )
        {
            // The dog always collects coins in the air; landed coins only when gold auto-pick is
            // on.
            if ( isOnGround )
            {
                if ( RobotMgr.i.IsAutoPickGoldOn )
                {
                    PickedUp();
                }
                return;
            }
            PickedUp();
            return;
        }

        // Contact with anything else after landing collects the coin only under auto-pick.
        if ( isOnGround && RobotMgr.i.IsAutoPickGoldOn )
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
    Vector3 targetPos = Vector3.zero; // 要飞到的目标位置
    Vector3 speed = Vector3.zero;
    void PickedUp()
    {

        if ( isMove )
        {
            return;
        }

        // Writes the collection time into the static DoubleTapFG.preClickItemTime.
        DoubleTapFG.preClickItemTime = System.DateTime.Now;

        isMove = true;
        rigidbody.useGravity = false;
        rigidbody.isKinematic = true;
        GetComponent<BoxCollider>().enabled = false;

        if ( null != GlobalParameters.Instance
            && null != GlobalParameters.Instance.ActCamera )
        {
            Camera actCamera = GlobalParameters.Instance.ActCamera.GetComponent<Camera>();
            Vector3 actWorldToScreen = actCamera.WorldToScreenPoint( transform.position );
            // COIN_VAL_10 works here as a 10-pixel offset. The target is 10 pixels from the left
            // and 10 below the top, for example y 758 on a 768-pixel-high screen.
            Vector3 targetScr = new Vector3( 10, Screen.height - COIN_VAL_10, actWorldToScreen.z );
            targetPos = actCamera.ScreenToWorldPoint( targetScr );
            speed = targetPos - transform.position;
        }

        // 旅行运动轨迹
        if ( GlobalParameters.CurLocation == Location.Travel )
        {
            // Travel replaces the camera-based target with the fixed UI target.
            AimAtTravelTarget();
        }

        switch ( CoinValue )
        {
            case COIN_VAL_1:
                AudioFactory.i.PlaySound( "Audio/Sound/coin_1", false );
                break;
            case COIN_VAL_3:
                AudioFactory.i.PlaySound( "Audio/Sound/coin_2", false );
                break;
            case COIN_VAL_10:
                AudioFactory.i.PlaySound( "Audio/Sound/coin_3", false );
                break;
        }
    }

    public override bool CallOnDrag( DragGesture gesture, UnityEngine.Vector3 position )
    {
        return false;
    }

    void FixedUpdate()
    {
        // Runs only during the Travel fall. Once the coin is within 10 units above petTrans, it
        // stops physics, aims and starts flying. Clearing bIsInTravel makes this happen only once.
        if ( bIsInTravel )
        {
            // 防止金币掉入地下
            if ( transform.localPosition.y - petTrans.localPosition.y <= 10 )
            {
                rigidbody.useGravity = false;
                rigidbody.isKinematic = true;
                bIsInTravel = false;
                AimAtTravelTarget();
                isMove = true; // 金币重力停止后开始飞
            }
        }
    }

    void AimAtTravelTarget()
    {
        // A fixed screen point scaled from a 768-pixel-high layout. With Constants.screenHeight
        // 1536 it becomes (-960, 1500, -200), and the travel UI camera then turns it into a world
        // point.
        targetPos = new Vector3( -480, 750, -100 );
        targetPos = targetPos * (Constants.screenHeight / 768f);
        targetPos = TravelMapScene.i.uiCam.camera.ScreenToWorldPoint( targetPos );
        speed = targetPos - transform.position;
    }

    void Update()
    {
        if ( isMove )
        {
            // Moves three times the full offset per second and counts as arrived within 25 units.
            transform.Translate( speed * Time.deltaTime * 3, Space.World );

            if ( Vector3.Distance( targetPos, transform.position ) <= 25 )
            {
                // The effect appears 120 right of and 120 below the user anchor, plus random
                // jitter.
                Transform anchor = UIParent.GetUI<MainUI>().objUserUI.transform.FindChild( "UserAncher" );
                Vector3 vTrans = anchor.transform.localPosition;
                vTrans.x += 120;
                vTrans.y -= 120;
                vTrans.x += CommonUtils.GetRandomInt( -30, 30 );
                vTrans.y += CommonUtils.GetRandomInt( -10, COIN_VAL_10 );
                vTrans.z = 0;
                ExpEffectUI.i.ShowExpEffect( vTrans );

                // Coins picked up during Travel are not credited here.
                if ( GlobalParameters.CurLocation != Location.Travel )
                {
                    PetCareMgr.i.AddPickedCoin( mcoinSource, coinValue );
                }

                isMove = false;
                Destroy( gameObject );


            }
        }


        if ( House.i != null )
        {
            float distanceZ = House.i.ActScope[3]; // 最大尺寸
            // Here only Lobby, bathroom and bedroom are reduced by 30; Lobby2 uses the full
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
