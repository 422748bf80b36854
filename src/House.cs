/*
 * Runs one house scene (the player's own or a visited user's) as a singleton reached through
 * House.i, which Awake sets and Leave clears. Start loads the owner's paint items into a
 * per-location dictionary, asks for that owner's droppings, enters the floor-1 lobby and applies
 * the day or night look. Every room entry sets GlobalParameters.CurLocation, moves the single
 * roomCamera, places that room's furniture and restarts pet AI; the scope, floor, tier and window
 * getters all read CurLocation, so they follow whichever room was entered last. Leaving for the
 * street, visiting another user or taking back an adopted pet destroys this object, and a new
 * scene opens only once House.i is null.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Dto;

/// <summary>
/// Holds the scene objects of both floors and the yard. The location-keyed getters below keep no
/// room of their own: changing GlobalParameters.CurLocation changes what they all return.
/// </summary>
public class House : YxBaseUI
{
    #region home

	/// <summary>
	/// Floor numbers and each floor's world Y offset; floor 2 sits 200 units above floor 1, the
	/// same value floor2WorldPosY defaults to and GetPetsYPos returns for Lobby2.
	/// </summary>
	[HideInInspector]
	[UnityEngine.SerializeField]
    public const int FLOOR_1  					= 1;
	[UnityEngine.SerializeField]
	[HideInInspector]
    public const int FLOOR_2                    = 2;
	
	[HideInInspector]
	[UnityEngine.SerializeField]
    public const int FLOOR_Y_1                  = 0;
	[HideInInspector]
	[UnityEngine.SerializeField]
	public const int FLOOR_Y_2                  = 200;
    
	/// <summary>
	/// Floor roots; the room-entry methods keep transLobby1 active on floor 1 and transLobby2
	/// active on floor 2, with the other one hidden.
	/// </summary>
	public Transform transLobby1;
    public Transform transLobby2;
    /// <summary>
    /// Its local y is set to 0 on floor 1 and -200 on floor 2, the opposite of the floor height.
    /// </summary>
    public Transform tfBack;
    public RoomFG roomFg;
	
	[UnityEngine.SerializeField]
	[HideInInspector]
    public    int m_nCurFloor; 
	
    #endregion
    

    #region bg

    /// <summary>
    /// SetMaterialsQue takes element 0's render queue as the base and gives each later element base
    /// plus its index.
    /// </summary>
    public GameObject[] renderQueue;

    public GameObject goBG01;
    public GameObject goBG02;
    public GameObject[] goYun;
    public GameObject goLiuxing;
    /// <summary>
    /// chkBG recolours these through sharedMaterial, so every renderer using the same material
    /// changes with them.
    /// </summary>
    public GameObject[] chkAllGameObjects;
    public GameObject[] windMills;
    public GameObject[] clouds;
    public GameObject rainbow;
    /// <summary>
    /// Shown and restarted only at night by chkBG; hidden by day.
    /// </summary>
    public Meteor[] meteors;
    /// <summary>
    /// Scrolled left each physics step by FixedUpdate and shown only by day.
    /// </summary>
    public Transform[] moveClouds;

    /// <summary>
    /// Day and night textures that chkBG swaps onto goBG01, goBG02 and the sun.
    /// </summary>
    public Texture dayBG01;
    public Texture dayBG02;
    public Texture nightBG01;
    public Texture nightBG02;
    public Texture[] dayYun;
    public Texture[] nightYun;
    public GameObject sun;
    public Texture sunDay;
    public Texture sunNight;

    /// <summary>
    /// Per-room floor transforms returned by CurrentFloor and GetFloorTfByLocation; the yard has
    /// none here.
    /// </summary>
    [UnityEngine.SerializeField]
    private Transform lobby2Floor  = null;
    [UnityEngine.SerializeField]
    private Transform lobbyFloor   = null;
    [UnityEngine.SerializeField]
    private Transform bathRoomFloor = null;
    [UnityEngine.SerializeField]
    private Transform bedRoomFloor  = null;

    [UnityEngine.SerializeField]
    public Transform yardFloor1;

    public Transform yardFloor2;

    /// <summary>
    /// Per-room temporary floors returned by CurrentTempFloor; unlike the floors above, the yard
    /// has one.
    /// </summary>
    [UnityEngine.SerializeField]
    private Transform LobbyTempFloor   = null;
    [UnityEngine.SerializeField]
    private Transform Lobby2TempFloor  = null;
    [UnityEngine.SerializeField]
    private Transform bathRoomTempFloor = null;
    [UnityEngine.SerializeField]
    private Transform BedRoomTempFloor  = null;
    [UnityEngine.SerializeField]
    private Transform yardTempGround    = null;

    /// <summary>
    /// The only room camera; every room entry moves and rotates this same transform instead of
    /// switching cameras.
    /// </summary>
    public Transform roomCamera;

    [UnityEngine.SerializeField]
    private Transform tfButterfly = null;
    
    [UnityEngine.SerializeField]
    private Transform tfCombineYard = null;

    /// <summary>
    /// Parent transforms for placed paint items; paintTier picks one of them from the current
    /// location.
    /// </summary>
    public Transform lobbyPaintTier;

   public Transform lobby2PaintTier;

    public Transform yardPaintTier;

    /// <summary>
    /// Parent for droppings; ShitLoadedCall names each child by its shitId, which RemoveShit uses
    /// to find it again.
    /// </summary>
    public Transform shitTier;

    /// <summary>
    /// Wallpaper transforms returned by GetWallPaperTfByLocation and used as the base of the
    /// render-queue chain in SetMaterialsQue.
    /// </summary>
    [UnityEngine.SerializeField]
    private Transform lobbyWallpaper = null;
    
    [UnityEngine.SerializeField]
    private Transform lobby2Wallpaper = null;

    [UnityEngine.SerializeField]
    private Transform bedRoomWallpaper = null;

    [UnityEngine.SerializeField]
    private Transform bathRoomWallpaper = null;

    /// <summary>
    /// Its texture is swapped between a plain and an "_1" variant by SetWallPotTexture.
    /// </summary>
    public GameObject bedRoomWallPot;

    /// <summary>
    /// Window and curtain transforms read and replaced through GetWindow/SetWindow and
    /// GetCurtain/SetCurtain.
    /// </summary>
    public Transform lobbyWindow = null;

    public Transform lobby2Window = null;

    public Transform bedRoomWindow = null;

    public Transform bathRoomWindow = null;

    public Transform lobbyCurtain = null;

    public Transform lobby2Curtain = null;

    public Transform bedRoomCurtain = null;

    public Transform bathRoomCurtain = null;

    /// <summary>
    /// Two sets of doors: PlacePaintItemToSpace uses the older transform of each door when it is
    /// active in the hierarchy and falls back to the new one otherwise.
    /// </summary>
    public Transform lobby2Door = null;

    public Transform lobbyDoor = null;

    public Transform BathDoor = null;

    public Transform BedDoor = null;
    public Transform newBathDoor;
    public Transform newBedDoor;
    public Transform newLobbyDoor;
    public Transform newLobby2Door;

    public Transform floor2StaircaseWallpaper = null;
    
    public Transform floor2Balcony = null;
    
    public Transform msgBoard = null;

    [UnityEngine.SerializeField]
    private Transform bedRoomWallLamp = null;
    /// <summary>
    /// Returns the bedroom wall lamp transform, not the bedRoomWallPot GameObject above.
    /// </summary>
    public Transform BedRoomWallPot
    {
        get { return bedRoomWallLamp; }
    }
    [UnityEngine.SerializeField]
    private Transform lobbyWallLamp = null;
    [UnityEngine.SerializeField]
    private Transform bathRoomWallLamp = null;

    /// <summary>
    /// Set back to true by EnterHouseLoc after every room change.
    /// </summary>
    public bool bIsNeedCloseBag = true;

    /// <summary>
    /// Passed to the paint manager by InitAwake while its wall/floor textures are not yet
    /// initialised.
    /// </summary>
    [UnityEngine.SerializeField]
    private Transform[] onlyReplaceTextureTrans = null;

    /// <summary>
    /// Fence transform and the texture ResetYardFenceTexture puts back on it.
    /// </summary>
    public Transform yardFenceTf;
    public Texture2D yardFenceDefaultTexture;

	/* gift */
	public GameObject doorGift;

    /// <summary>
    /// Backing field of House.i; Awake assigns it and Leave sets it to null before destroying the
    /// object.
    /// </summary>
    private static House _i;

    public static House i
    {
        get { 
            return _i; 
        }
    }
	
    private int[] _actScope;
    /// <summary>
    /// Paint items of the house owner, and the same items grouped by the location they were placed
    /// in.
    /// </summary>
    private List<BagItem> paintItemList = new List<BagItem>();
    private Dictionary<Location, List<BagItem>> paintItemsSpaceDic = new Dictionary<Location, List<BagItem>>();

    /// <summary>
    /// Fixed world positions of the floor-1 windows and doors.
    /// </summary>
    public static Vector3 bathRoomWindowPos = new Vector3(760f, 0f, -310f);
    public static Vector3 bedRoomWindowPos = new Vector3(-670f, 0f, -310f);
    public static Vector3 livingRoomWindowPos = new Vector3(-100f, 0f, -310f);
    public static Vector3 bathRoomDoorPos = new Vector3(560f, 0f, -125f);
    public static Vector3 bedRoomDoorPos = new Vector3(-365f, 0f, -125f);
    public static Vector3 livingRoomDoorPos = new Vector3(240f, 0f, -310f);

    /// <summary>
    /// Static, so it survives this object being destroyed by OkCallFunc; EnterStreet checks it in
    /// the adopter's house and both cancel paths clear it.
    /// </summary>
    private static PetData myAdoptedPet = null;

    /// <summary>
    /// Removes the item from every location list, because the caller passes no location.
    /// List.Remove drops only the first matching entry in each list, and an item that is absent
    /// leaves the list unchanged.
    /// </summary>
    public void RemovePaintFromSpaceDic(BagItem item)
    {
        foreach (KeyValuePair<Location, List<BagItem>> item2 in paintItemsSpaceDic)
        {
            
            if (item2.Value != null)
            {
                List<BagItem> listT = item2.Value;

                listT.Remove(item);
            }
        }
    }

    #endregion

    #region init params
    /// <summary>
    /// Per-room camera poses; the floor-2 lobby camera is 200 higher than the floor-1 lobby camera
    /// (240 against 40), matching the floor offset.
    /// </summary>
    private Vector3 lobbyCamPos = new Vector3(130f, 40.0f, 140f);
    private Vector3 Lobby2CamPos = new Vector3(130f, 240.0f, 140f);
    private Vector3 bathRoomCameraPos = new Vector3(765f, 40.0f, 140f);
    private Vector3 badRoom1CameraPos = new Vector3(-675.0f, 40.0f, 140f);
    private Vector3 yardCamPos = new Vector3(-100.0f, 50.0f, -800f);
    private Vector3 lobbyCamRot = new Vector3(4.0f, -180.0f, 0.0f);
    private Vector3 bathRoomCameraRot = new Vector3(4.0f, -180.0f, 0.0f);
    private Vector3 badRoom1CameraRot = new Vector3(4.0f, -180.0f, 0.0f);
    private Vector3 yardCamRot = new Vector3(5.0f, -180.0f, 0.0f);

    /// <summary>
    /// Each scope is { minX, maxX, minZ, maxZ }: GetValidPos compares x with elements 0 and 1 and z
    /// with elements 2 and 3.
    /// </summary>
    private int[] floor1LobbyScope      = new int[] { -315, 485, -280, 50 };
    private int[] floor2LobbyScope      = new int[] { -315, 485, -280, 50 };
    private int[] floor1BathRoomScope   = new int[] { 585, 945, -280, 50 };
    private int[] floor1BadRoomScope    = new int[] { -910, -370, -280, 50 };
    private int[] yardScope             = new int[] { -915, 945, -2200, -950 };

    /// <summary>
    /// The same value as the yard scope's minZ.
    /// </summary>
    public int yardMinZ                 = -2200;
    public float floor2WorldPosY        = 200;

    [HideInInspector]
    public Vector4 floor1LobbyEdges = new Vector4(-170f, 620.0f, -270.0f, 50.0f);
	[HideInInspector]
    public Vector4 floor2LobbyEdges = new Vector4(-170f, 620.0f, -270.0f, 50.0f);
	[HideInInspector]
    public Vector4 floor1BadRoomEdges = new Vector4(-790.0f, -310.0f, -270.0f, 50.0f);
	[HideInInspector]
    public Vector4 floor2BadRoomEdges = new Vector4(-790.0f, -310.0f, -270.0f, 50.0f);
    
	[HideInInspector]
    public Vector4 Wall1LobbyEdges = new Vector4(-190f, 620.0f, 130.0f, 30.0f);
	[HideInInspector]
    public Vector4 Wall2LobbyEdges = new Vector4(-190f, 620.0f, 130.0f, 30.0f);
	[HideInInspector]
    public Vector4 Wall1BadRoomEdges = new Vector4(-790.0f, -310.0f, 130.0f, 30.0f);
	[HideInInspector]
    public Vector4 Wall2BadRoomEdges = new Vector4(-790.0f, -310.0f, 130.0f, 30.0f);

    /// <summary>
    /// Limits for the camera, as opposed to the act scopes above; for example the lobby camera may
    /// reach z 170 and x 515 while actors stop at z 50 and x 485.
    /// </summary>
    private int[] floor1LobbyCameraScope    = new int[] { -315, 515, -280, 170 };
    private int[] floor2LobbyCameraScope    = new int[] { -315, 515, -280, 170 };
    private int[] floor1BathRoomCameraScope = new int[] { 635, 885, -280, 170 };
    private int[] floor1BedRoomCameraScope  = new int[] { -915, -410, -280, 170 };
    private int[] yardCameraScope           = new int[] { -865, 835, -2200, -950 };
    #endregion

    #region logic

    /// <summary>
    /// Reused by FixedUpdate so each step writes into one field instead of a new local per cloud.
    /// </summary>
    Vector3  moveCloudsLocalPos = Vector3.zero;

    /// <summary>
    /// Set through EnableCameraDrag; CamEnterBathMode turns it off and CamExitBathMode turns it
    /// back on.
    /// </summary>
    [HideInInspector]
    public bool mAbleDragCamera = true;

    /// <summary>
    /// Height of the current floor: floor2WorldPosY (200 by default) in Lobby2, 0 everywhere else.
    /// It reads the value through House.i rather than this instance.
    /// </summary>
    public float GetPosY()
    {
        if (GlobalParameters.CurLocation == global::Location.Lobby2)
        {
            return House.i.floor2WorldPosY;
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// Lobby2 and Yard have their own tiers; the bathroom, bedroom and floor-1 lobby all share
    /// lobbyPaintTier.
    /// </summary>
    [HideInInspector]
    public Transform paintTier
    {
        get
        {
            if (GlobalParameters.CurLocation == global::Location.Lobby2)
            {
                return lobby2PaintTier;
            }
            else if (GlobalParameters.CurLocation == global::Location.Yard)
            {
                return yardPaintTier;
            }
            else
            {
                return lobbyPaintTier;
            }
        }
    }

	public float wallWorldPosZ = -310.0f;

    /// <summary>
    /// Returns the stored array itself, so a caller that writes into it changes the scope kept on
    /// this object. Locations not listed fall back to the floor-1 lobby scope.
    /// </summary>
    public int[] cameraMoveScope
    {
        get
        {
            int[] tscope = floor1LobbyCameraScope;
            switch (GlobalParameters.CurLocation)
            {
                case Location.Lobby:
                    tscope = floor1LobbyCameraScope;
                    break;
                case Location.Lobby2:
                    tscope = floor2LobbyCameraScope;
                    break;
                case Location.BathRoom:
                    tscope = floor1BathRoomCameraScope;
                    break;
                case Location.BedRoom:
                    tscope = floor1BedRoomCameraScope;
                    break;
                case Location.Yard:
                    tscope = yardCameraScope;
                    break;
            }
            return tscope;
        }
    }

    /// <summary>
    /// The getter looks the scope up again from CurLocation on each read and overwrites _actScope,
    /// so a value assigned through the setter lasts only until the next read.
    /// </summary>
    public int[] ActScope
    {
        get
        {
            _actScope = GetActScope(GlobalParameters.CurLocation);
            return _actScope;
        }
        set
        {
            _actScope = value;
        }
    }

    /// <summary>
    /// Any location not listed, such as Invalid, gets the floor-1 lobby scope.
    /// </summary>
    public int[] GetActScope(Location location)
    {
        
        switch (location)
        {
            case Location.Lobby:
                return floor1LobbyScope;
            case Location.Lobby2:
                return floor2LobbyScope;
            case Location.BathRoom:
                return floor1BathRoomScope;
            case Location.BedRoom:
                return floor1BadRoomScope;
            case Location.Yard:
                return yardScope;
        }
        return floor1LobbyScope;
    }

    /// <summary>
    /// Passing false forces the day look whatever the clock says. Otherwise GameTool.IsDay()
    /// chooses: day shows windmills, clouds and rainbow with white tint; night hides them, greys
    /// the tint and starts the meteors. In a visited house the bedroom pot texture follows the same
    /// choice.
    /// </summary>
    public void chkBG(bool bIsChk = true)
    {
        if ((GameTool.IsDay()) || (!bIsChk))
        {
            goBG01.renderer.material.mainTexture = dayBG01;
            goBG02.renderer.material.mainTexture = dayBG02;
            for (int i = 0; i < chkAllGameObjects.Length; i++)
            {
                // Full white _MainColor, the neutral tint for daytime.
                chkAllGameObjects[i].renderer.sharedMaterial.SetColor("_MainColor", new Color(1.0f, 1.0f, 1.0f, 1.0f));
            }
            
            for (int i = 0; i < windMills.Length; i++)
            {
                windMills[i].SetActive(true);
            }
            
            for (int i = 0; i < clouds.Length; i++)
            {
                clouds[i].SetActive(true);
            }
            
            for (int i = 0; i < moveClouds.Length; i++)
            {
                moveClouds[i].gameObject.SetActive(true);
            }

            rainbow.SetActive(true);
            

            for (int i = 0;i < meteors.Length;i ++)
            {
                Meteor player = meteors[i] ;
                player.gameObject.SetActive(false);
            }
            
            sun.renderer.material.mainTexture = sunDay;

            // Only in someone else's house; SetWallPotTexture(true) loads the plain pot texture.
            if (UserMgr.i.curVisitUserId != UserMgr.i.MyUserId)
            {
                SetWallPotTexture(true);
            }
        }
        else
        {
            goBG01.renderer.material.mainTexture = nightBG01;
            goBG02.renderer.material.mainTexture = nightBG02;
            for (int i = 0; i < chkAllGameObjects.Length; i++)
            {
                // Each colour channel is 120/255, about 0.47, so these objects render at roughly
                // half brightness at night.
                chkAllGameObjects[i].renderer.sharedMaterial.SetColor("_MainColor", new Color((120f / 255.0f), (120f / 255.0f), (120f / 255.0f), 1.0f)); 
            }
            
            for (int i = 0; i < windMills.Length; i++)
            {
                windMills[i].SetActive(false);
            }
            
            for (int i = 0; i < clouds.Length; i++)
            {
                clouds[i].SetActive(false);
            }   
            
            for (int i = 0; i < moveClouds.Length; i++)
            {
                moveClouds[i].gameObject.SetActive(false);
            }

            rainbow.SetActive(false);

            for (int i = 0; i < meteors.Length; i++)
            {
                Meteor player = meteors[i];
                player.gameObject.SetActive(true);

                // Meteor start and end are built from one random offset in the range -1000 to 0;
                // for an offset of -400 the path runs from (-2133.1, 1000, 10) down to (-400, 0,
                // 10), so every meteor falls along the same slope.
                int randomX = CommonUtils.GetRandomInt(-1000,0);
                player.randomMinX = 0;
                player.randomMaxX = 1000;
                player.from = new Vector3(randomX - 1733.1022f, 1000, 10f);
                player.to = new Vector3(randomX, 0, 10f);
                player.ResetPosition();
                player.PlayLoop(15);
            }
            
            sun.renderer.material.mainTexture = sunNight;
            
            // The second argument false makes SetWallPotTexture load the "_1" night variant of the
            // pot texture.
            if (UserMgr.i.curVisitUserId != UserMgr.i.MyUserId)
            {
                SetWallPotTexture(true, false);
            }
        }
        
        // Runs last, after the day or night base look has been applied.
        WeatherMgr.i.SetWeatherEffect();
    }

    /// <summary>
    /// Cloud i moves left by 0.1 × (i + 1) units each fixed step, so later clouds drift faster;
    /// cloud 2 moves 0.3 per step. Once x passes -5000 it jumps to 6000 and keeps its y and z,
    /// which gives an endless loop across the sky.
    /// </summary>
    void FixedUpdate()
    {
        for (int i = 0; i < moveClouds.Length; i++)
        {
            moveCloudsLocalPos = moveClouds[i].localPosition;
            moveCloudsLocalPos.Set(moveCloudsLocalPos.x -0.1f * (i+1), moveCloudsLocalPos.y, moveCloudsLocalPos.z);
            if (moveCloudsLocalPos.x < -5000)
            {
                moveCloudsLocalPos = new Vector3(6000,moveCloudsLocalPos.y, moveCloudsLocalPos.z);
            }
            moveClouds[i].localPosition = moveCloudsLocalPos;
        }
    }

    /// <summary>
    /// The yard has no floor transform and returns null; callers must allow for that. Unlisted
    /// locations get the lobby floor.
    /// </summary>
    public Transform CurrentFloor
    {
        get
        {
            switch (GlobalParameters.CurLocation)
            {
                case Location.Lobby:
                    return lobbyFloor;
                case Location.BedRoom:
                    return bedRoomFloor;
                case Location.BathRoom:
                    return bathRoomFloor;
                case Location.Yard:
                    return null;
                case Location.Lobby2:
                    return lobby2Floor;
            }
            return lobbyFloor;
        }
    }

    /// <summary>
    /// Unlike CurrentFloor, the yard returns yardTempGround here.
    /// </summary>
    public Transform CurrentTempFloor
    {
        get
        {
            switch (GlobalParameters.CurLocation)
            {
                case Location.Lobby:
                    return LobbyTempFloor;
                case Location.Lobby2:
                    return Lobby2TempFloor;
                case Location.BedRoom:
                    return BedRoomTempFloor;
                case Location.BathRoom:
                    return bathRoomTempFloor;
                case Location.Yard:
                    return yardTempGround;
            }
            return LobbyTempFloor;
        }
    }

    public Transform ActCamera
    {
        get
        {
            return roomCamera;
        }
    }

    /// <summary>
    /// IsInRoom counts the four indoor rooms only; IsInHouse below also counts the yard.
    /// </summary>
    public bool IsInRoom
    {
        get
        {
            return (GlobalParameters.CurLocation == Location.Lobby || GlobalParameters.CurLocation == Location.Lobby2 || GlobalParameters.CurLocation == Location.BedRoom || GlobalParameters.CurLocation == Location.BathRoom);
        }
    }

    public bool IsMyRoom
    {
        get
        {
            return UserMgr.i.IsMyRoom;
        }
    }

    public bool IsInHouse
    {
        get
        {
            return (GlobalParameters.CurLocation == Location.Lobby ||
                    GlobalParameters.CurLocation == Location.Lobby2 ||
                    GlobalParameters.CurLocation == Location.BedRoom ||
                    GlobalParameters.CurLocation == Location.BathRoom ||
                    GlobalParameters.CurLocation == Location.Yard);
        }
    }

    /// <summary>
    /// Only Lobby and BedRoom return true; BathRoom and Yard return false.
    /// </summary>
    public bool IsFirstFloor
    {
        get
        {
            return (GlobalParameters.CurLocation == Location.Lobby ||
                    GlobalParameters.CurLocation == Location.BedRoom);
        }
    }

    public bool IsSecondFloor
    {
        get
        {
            return (GlobalParameters.CurLocation == Location.Lobby2);
        }
    }


    public bool IsInYard
    {
        get
        {
            return (GlobalParameters.CurLocation == Location.Yard);
        }
    }

    #endregion


    #region get page and ui stuff

    /// <summary>
    /// The yard and any other unlisted location return null.
    /// </summary>
    public Transform GetFloorTfByLocation(Location loc)
    {
        switch (loc)
        {
            case global::Location.Lobby:
                return lobbyFloor;
            case global::Location.BedRoom:
                return bedRoomFloor;
            case global::Location.BathRoom:
                return bathRoomFloor;
            case global::Location.Lobby2:
                return lobby2Floor;
            default:
                return null;
        }
    }

    /// <summary>
    /// The Lobby2 case stores nothing, so lobby2Window keeps the value set in the inspector; other
    /// unlisted locations are ignored.
    /// </summary>
    public void SetWindow(Location loc, Transform tf)
    {
        switch (loc)
        {
            case global::Location.Lobby:
                lobbyWindow = tf;
                break;
            case global::Location.Lobby2:
                break;
            case global::Location.BedRoom:
                bedRoomWindow = tf;
                break;
            case global::Location.BathRoom:
                bathRoomWindow = tf;
                break;
        }
    }

    public Transform GetWindow(Location loc)
    {
        switch (loc)
        {
            case global::Location.Lobby:
                return lobbyWindow;
            case global::Location.BedRoom:
                return bedRoomWindow;
            case global::Location.BathRoom:
                return bathRoomWindow;
            case global::Location.Lobby2:
                return lobby2Window;
            default:
                return null;
        }
    }

    public void SetCurtain(Location loc, Transform tf)
    {
        switch (loc)
        {
            case global::Location.Lobby:
                lobbyCurtain = tf;
                break;
            case global::Location.Lobby2:
                lobby2Curtain = tf;
                break;
            case global::Location.BedRoom:
                bedRoomCurtain = tf;
                break;
            case global::Location.BathRoom:
                bathRoomCurtain = tf;
                break;
        }
    }

    /// <summary>
    /// Only the three floor-1 rooms have a wall lamp; Lobby2 and the yard return null.
    /// </summary>
    public Transform GetWallLamp(Location loc)
    {
        switch (loc)
        {
            case global::Location.BedRoom:
                return bedRoomWallLamp;
            case global::Location.BathRoom:
                return bathRoomWallLamp;
            case global::Location.Lobby:
                return lobbyWallLamp;
            default:
                return null;
        }
    }

    public Transform GetCurtain(Location loc)
    {
        switch (loc)
        {
            case global::Location.Lobby:
                return lobbyCurtain;
            case global::Location.Lobby2:
                return lobby2Curtain;
            case global::Location.BedRoom:
                return bedRoomCurtain;
            case global::Location.BathRoom:
                return bathRoomCurtain;
            default:
                return null;
        }
    }

    public Transform GetYardFenceTf()
    {
        return yardFenceTf;
    }

    /// <summary>
    /// Does nothing unless both the fence and its default texture are set; writing
    /// renderer.material gives the fence its own material instance.
    /// </summary>
    public void ResetYardFenceTexture()
    {
        if ((yardFenceTf != null)
            && (yardFenceDefaultTexture != null))
        {
            yardFenceTf.gameObject.renderer.material.mainTexture = yardFenceDefaultTexture;
        }
    }

    /// <summary>
    /// Only the lobby door can be replaced; other locations are ignored.
    /// </summary>
    public void SetDefaultDoor(Location loc, Transform tf)
    {
        switch (loc)
        {
            case global::Location.Lobby:
                lobbyDoor = tf;
                break;
        }
    }

    /// <summary>
    /// Front, left and right doors belong to the lobby, bathroom and bedroom respectively; any
    /// other location returns null.
    /// </summary>
    public Transform GetFrontDoor(Location loc)
    {
        switch (loc)
        {
            case global::Location.Lobby:
                return lobbyDoor;
        }
        return null;
    }

    public Transform GetLeftDoor(Location loc)
    {
        switch (loc)
        {
            case global::Location.BathRoom:
                return BathDoor;
        }
        return null;
    }

    public Transform GetRightDoor(Location loc)
    {
        switch (loc)
        {
            case global::Location.BedRoom:
                return BedDoor;
        }
        return null;
    }

    /// <summary>
    /// Logs the requested location on each call; SetMaterialsQue calls this on every room entry.
    /// </summary>
    public Transform GetWallPaperTfByLocation(Location loc)
    {
        DebugTool.Log(loc);

        switch (loc)
        {
            case global::Location.Lobby:
                return lobbyWallpaper;
            case global::Location.BedRoom:
                return bedRoomWallpaper;
            case global::Location.BathRoom:
                return bathRoomWallpaper;
            case global::Location.Lobby2:
                return lobby2Wallpaper;
            default:
                return null;
        }
    }
    #endregion


    #region 初始化，加载房间内容，设置房间位置，刚刚进入房间的播放背景
    /// <summary>
    /// _i is assigned before InitAwake so anything it reaches can already use House.i.
    /// </summary>
    void Awake()
    {
        _i = this;
        InitAwake();
    }

    private void InitAwake()
    {
        // OnDestroy unsubscribes. EnterMyHouse calls InitAwake again on a live house, so any
        // earlier subscription is removed before subscribing.
        GlobalParameters.ChangeLocationEvent -= CallBackChangeLocation;
        GlobalParameters.ChangeLocationEvent += CallBackChangeLocation;

        // The door gift stays hidden until CheckGift finds a pending gift.
        GameTool.SetActive(doorGift, false);

        // Textures are registered once and then skipped until IsWallFloorInited is reset by
        // ClearDataWhenChangeStairs or VisitUser.
        if (!GameHelper.GetPaintMgr().IsWallFloorInited)
        {
            GameHelper.GetPaintMgr().SetWallFloorTFTextures(onlyReplaceTextureTrans);
        }
        StreetMgr.i.ToString();
        UIParent.AddUIToLayer<MenuUI>(UILayerDef.FullScreenLayer, false);
        UIParent.GetUI<WaitUI>().SetShow(false);
        
        // With no Global instance the standard UI layers and the notice UI are created here
        // directly.
        if (Global.i == null)
        {
            UIParent.AddUIToLayer<MenuUI>(UILayerDef.FullScreenLayer, false);
            UIParent.AddUIToLayer<PetsUI>(UILayerDef.FullScreenLayer, false);
            UIParent.AddUIToLayer<UserUI>(UILayerDef.FullScreenLayer, false);
			UIParent.AddUIToLayer<PracticeUI>(UILayerDef.BottomLayer, false);
            NoticeUI.GenerateUI();
        }
        // Returns early unless the current location has a window, a curtain and a wallpaper.
        SetMaterialsQue();
        WaitUI.i.SetShow(false);
        // The message board starts hidden.
        if (null != msgBoard)
        {
            msgBoard.gameObject.SetActive(false);
        }
    }


    /// <summary>
    /// InitHouse must run before EnterFloor1Lobby, because the lobby entry places furniture from
    /// paintItemsSpaceDic, which InitHouse fills. chkBG then applies the day or night look to the
    /// entered scene.
    /// </summary>
    void Start()
    {
        UIParent.RemoveUI<FamilyProfileUI>();
        InitHouse();
        EnterFloor1Lobby();
        chkBG();
    
        if(PracticeUI.i == null)
        	PracticeUI.OpenUI();
        
        // Only the bedroom's wallpaper and floor textures are loaded here, after its items were
        // grouped by InitHouse.
        PlaceWallPaperAndFloor(Location.BedRoom);
    }


    IEnumerator CombineHouse()
    {

        yield return new WaitForSeconds(5);

    }

    void InitHouse()
    {
        // Hides the curtain of whatever location is current when the house starts.
        Transform tf = i.GetCurtain(GlobalParameters.CurLocation);
        if (tf != null)
        {
            tf.gameObject.SetActive(false);
        }
        // Visiting another user: paint items and droppings come from VisitId, and the visited
        // user's data is cached in tUserData for the user UI and for pet generation later.
        if (UserMgr.i.curVisitUserId != UserMgr.i.MyUserId)
        {
            DebugTool.Log("[House.Start]------------------------------------------------------------------------init IsMyRoom" + IsMyRoom);
            paintItemList = BagMgr.i.GetItemsByType(UserMgr.i.VisitId.ToString(), GoodsType.GOODS_TYPE_PAINT);
            UserMgr.i.tUserData = UserMgr.i.GetUserData(UserMgr.i.curVisitUserId);
            DebugTool.Log("[House.Start]------------------------------------------------------------------------init IsMyRoom" + UserMgr.i.tUserData.ToString());
            SelectPaintItemToDic(paintItemList, paintItemsSpaceDic);
            ShitLogic _ctrl = GameBridge.logicMgr.GetLogic<ShitLogic>();
            _ctrl.GetShit(UserMgr.i.VisitId, FreshShit);
            UIParent.GetUI<MainUI>().userUI.FreshUserUI(UserMgr.i.tUserData);
        }
        else
        {
            

            DebugTool.Log("[House.Awake]------------------------------------------------------------------------init IsMyRoom", IsMyRoom);
            DebugTool.Log("EnterMyHouse1 Awake");
            ShitLogic _ctrl = GameBridge.logicMgr.GetLogic<ShitLogic>();
            // For the own house curVisitUserId is set to MyUserId, so the later visitor checks in
            // chkBG, InitHouse and FreshShit treat this house as the player's.
            _ctrl.GetShit(UserMgr.i.MyUserId, FreshShit);
            paintItemList = BagMgr.i.GetItemsByType(UserMgr.i.strMyUserId, GoodsType.GOODS_TYPE_PAINT);
            UserMgr.i.curVisitUserId = UserMgr.i.MyUserId;
            DebugTool.Log("EnterMyHouse2:i.paintItemList.Count = ", i.paintItemList,"CurLocation:->",GlobalParameters.CurLocation);
            SelectPaintItemToDic(paintItemList, paintItemsSpaceDic);

            // Refreshes an existing MainUI, or creates one if it is missing.
            if (UIParent.GetUI<MainUI>() != null)
            {
                UIParent.GetUI<MainUI>().userUI.FreshUserUI(UserMgr.i.MyUserData);
            }
            else
            {
                UIParent.AddUIToLayer<MainUI>(UILayerDef.FullScreenLayer, false);
            }

            // Only in the own house is the player asked about pets adopted by others.
            StartCoroutine(WaitToShowAdoptPet());
        }
    }

    /// <summary>
    /// Replies for any user other than the one whose house is shown are ignored, so a late reply
    /// after switching houses places nothing.
    /// </summary>
    public void FreshShit(BaseDto dto)
    {
        ShitDto _dto = dto.ParseDto<ShitDto>();
        if (_dto.tUserId == UserMgr.i.curVisitUserId)
        {
            Dictionary<int, ShitData> dic = ShitMgr.i.GetShitDict(_dto.tUserId);
            PlaceShitItemToScene(dic);
        }
    }


    /// <summary>
    /// Waits two seconds, then asks about the first adopted pet found and stops; any other adopted
    /// pets are not offered in this pass. Confirming leads to OkCallFunc, cancelling to
    /// CancleCallFunc.
    /// </summary>
    IEnumerator WaitToShowAdoptPet()
    {
        yield return new WaitForSeconds(2);
        List<PetData> petsList = UserMgr.i.MyUserData.GetAllMyPetDatas(false, true);
        for (int i = 0; i < petsList.Count; i++)
        {
            PetData pet = petsList[i];
            if (pet.IsAdopted)
            {
                TipMgr.i.Confirm(LocalLang.GAME_TIPS, string.Format(LocalLang.PET_IS_ADOPTED, pet.m_NickName,
                    pet.m_AdoptUserName), LocalLang.CONFIRM, OkCallFunc, pet, LocalLang.CANCEL, CancleCallFunc, null);
                break;
            }
        }
    }

    void PutOnCloths(List<BaseItem> cloths)
    {
        for (int i = 0; i < cloths.Count; i++)
        {
            BaseItem item = cloths[i];
            BagItem bagItem = item as BagItem;
            if (bagItem == null)
            {
                continue;
            }
            if (!bagItem.IsUsed)
            {
                continue;
            }
            PetData petData = PetDataMgr.i.GetPetData(bagItem.petsId);
        }
    }

    #region clothes
    /**********房间家具摆设功能模块************/
    private void SelectPaintItemToDic(List<BagItem> sourceList, Dictionary<Location, List<BagItem>> destDic)
    {
        // Null or empty input returns before Clear, so destDic keeps its previous grouping rather
        // than being emptied.
        if (sourceList == null)
        {
            return;
        }
        if (sourceList.Count == 0)
        {
            return;
        }
        if (destDic == null)
        {
            return;
        }
        destDic.Clear();
        // Walks the Location enum from Lobby up to, but not including, YardMax, so items whose
        // location lies outside that range are never grouped. Within each list the items keep
        // their order in sourceList.
        for (Location loc = Location.Lobby; loc < Location.YardMax; ++loc)
        {
            foreach (BagItem item in sourceList)
            {
                if (item.location == loc && item.location != global::Location.Invalid)
                {
                    if (!destDic.ContainsKey(item.location))
                    {
                        destDic[item.location] = new List<BagItem>();
                    }
                    destDic[item.location].Add(item);
                }
            }
        }
    }

    /// <summary>
    /// Handles only HomeWall and HomeGround items, and only those with no fbxId, which are applied
    /// as textures rather than models; the load is asynchronous, with the target transform passed
    /// through as the callback parameter.
    /// </summary>
    private void PlaceWallPaperAndFloor(Location location)
    {
        if (!paintItemsSpaceDic.ContainsKey(location))
        {
            return;
        }
        List<BagItem> tlt = paintItemsSpaceDic[location];
        for (int i = 0; i < tlt.Count; i++)
        {
            BagItem item = tlt[i];
            Transform tf = null;
            switch ((PaintSubs)item.Sub)
            {
                case PaintSubs.HomeWall:
                    tf = GetWallPaperTfByLocation(location);
                    break;
                case PaintSubs.HomeGround:
                    tf = GetFloorTfByLocation(location);
                    break;
            }
            if ((tf != null)
                && CommonUtils.IsEmpty(item.std.fbxId))
            {
                string texturePath = GameTool.GetTexturePathByItemId(item.sId);
                Debug.Log("UnityTools.GetRes<Texture>(ItemHelper.GetPngPathById(item.sId),item.sId,TextureLoadedCall,item);" + texturePath);
                UnityTools.GetRes<Texture>(texturePath, item.sId, LoadWallPaperAndFloorTextureCallback, tf);
            }
        }
    }

    /// <summary>
    /// Makes an inactive target active before assigning the texture; in both branches the texture
    /// goes onto the renderer's own material instance.
    /// </summary>
    private void LoadWallPaperAndFloorTextureCallback(string path, string name, object obj, object param)
    {
        Transform tf = param as Transform;
        if (tf != null)
        {
            if (tf.gameObject.activeSelf)
            {
                tf.renderer.material.mainTexture = obj as Texture;
            }
            else
            {
                tf.gameObject.SetActive(true);
                tf.renderer.material.mainTexture = obj as Texture;
            }
        }
    }

    /// <summary>
    /// 根据摆放区域加载家具
    /// </summary>
    /// <param name="space">摆放区域</param>
    /// <param name="ignoreLocation">忽略区域限制</param>
    public void PlacePaintItemToSpace(Location space, bool ignoreLocation = false)
    {
        DebugTool.LogError("PlacePaintItemToSpace:", space);
        DebugTool.LogError("paintItemsSpaceDic.Count: ", paintItemsSpaceDic.Count);
        // Invalid locations and locations with no items return here, so SetAllFurnitureTrigger and
        // the door update below run only when something was placed.
        if (space == global::Location.Invalid)
        {
            return;
        }
        if (!paintItemsSpaceDic.ContainsKey(space))
        {
            return;
        }
        DebugTool.LogError("PlacePaintItemToSpace 1");
        List<BagItem> ls = paintItemsSpaceDic[space];
        DebugTool.LogError("List<BaseItem> ls:", ls.Count);
        for (int i = 0; i < ls.Count; i++)
        {
            BagItem item = ls[i];
            // ignoreLocation is passed through unchanged; EnterFloor1Lobby sets it true for the
            // yard.
            GameHelper.GetPaintMgr().Place(item, false, ignoreLocation);
            #region 50-43 院子灯
            // At night a placed yard light gets its glow added, but only when its transform and
            // PaintItemSrc component are found.
            if (item.Sub == (int)global::PaintSubs.HomeYardLight)
            {
                Transform itemTrans = GameHelper.GetPaintMgr().GetPaintItemTransform(item);
                if ((itemTrans != null) && (!GameTool.IsDay()))
                {
                    PaintItemSrc paintItemSrc = itemTrans.GetComponent<PaintItemSrc>();
                    if (paintItemSrc != null)
                    {
                        paintItemSrc.AddYardLightGlow();
                    }
                }
            }
            #endregion
            #region 50-44 院子篝火
            // At night a placed yard bonfire switches texture through
            // PaintItemSrc.ChangePaintTexture.
            if (item.Sub == (int)global::PaintSubs.HomeYardWood)
            {
                Transform itemTrans = GameHelper.GetPaintMgr().GetPaintItemTransform(item);
                if ((itemTrans != null) && (!GameTool.IsDay()))
                {
                    PaintItemSrc paintItemSrc = itemTrans.GetComponent<PaintItemSrc>();
                    if (paintItemSrc != null)
                    {
                        paintItemSrc.ChangePaintTexture();
                    }
                }
            }
            #endregion
        }
        GameHelper.GetPaintMgr().SetAllFurnitureTrigger(false);

        // Lobby2 gets no door update; elsewhere each door slot uses the older door when active in
        // the hierarchy, else the new one, else null, and the three go to SetDoorPaper in lobby,
        // bath, bed order.
        if (GlobalParameters.CurLocation == global::Location.Lobby2)
        {
        }
        else
        {
            Transform lobbyDoor = null;
            Transform tf = null;
            Transform tf2 = null;
            if ((House.i.lobbyDoor != null) && (House.i.lobbyDoor.gameObject.activeInHierarchy))
            {
                lobbyDoor = House.i.lobbyDoor;
            }
            else if ((House.i.newLobbyDoor != null) && (House.i.newLobbyDoor.gameObject.activeInHierarchy))
            {
                lobbyDoor = House.i.newLobbyDoor;
            }
            if ((House.i.BathDoor != null) && (House.i.BathDoor.gameObject.activeInHierarchy))
            {
                tf2 = House.i.BathDoor;
            }
            else if ((House.i.newBathDoor != null) && (House.i.newBathDoor.gameObject.activeInHierarchy))
            {
                tf2 = House.i.newBathDoor;
            }
            if ((House.i.BedDoor != null) && (House.i.BedDoor.gameObject.activeInHierarchy))
            {
                tf = House.i.BedDoor;
            }
            else if ((House.i.newBedDoor != null) && (House.i.newBedDoor.gameObject.activeInHierarchy))
            {
                tf = House.i.newBedDoor;
            }
            GameHelper.GetPaintMgr().SetDoorPaper(lobbyDoor, tf2, tf);
        }
    }

    /**********END-房间家具摆设功能模块************/
    #endregion

    #region  onScene
    /// <summary>
    /// 放置便便
    /// </summary>
    /// <param name="shitDict"></param>
    private void PlaceShitItemToScene(Dictionary<int, ShitData> shitDict)
    {
        // Each entry starts its own asynchronous prefab load through CreateShit.
        if (shitDict == null || shitDict.Count == 0)
        {
            return;
        }
        Dictionary<int, ShitData>.Enumerator ie = shitDict.GetEnumerator();
        while (ie.MoveNext())
        {
            ShitData data = ie.Current.Value;
            CreateShit(data);
        }
    }

    private void RemoveShit(int shitId)
    {
        GameObject shit = shitTier.FindChild(shitId.ToString()).gameObject;
        Destroy(shit);
    }

    /// <summary>
    /// Destroy takes effect at the end of the frame, so childCount does not drop during the loop
    /// and every child is reached.
    /// </summary>
    private void RemoveAllShit()
    {
        for (int i = 0; i < shitTier.childCount; i++)
        {
            GameObject shit = shitTier.GetChild(i).gameObject;
            Destroy(shit);
        }
    }

    public void CreateShit(ShitData data)
    {
        // The ShitData travels as the load parameter and reaches ShitLoadedCall unchanged.
        UnityTools.GetRes<GameObject>("Prefab/shit", "shit", ShitLoadedCall, data);
    }

    /// <summary>
    /// Works on the static instance House.i, not necessarily this object. When a house exists and
    /// the current location is inside it, the room switches in place; otherwise OpenScene requests
    /// the lobby scene.
    /// </summary>
    public void EnterHouseLoc(Location loc)
    {
        switch (loc)
        {
            case global::Location.BathRoom:
                if (i != null && i.IsInHouse)
                {
                    i.EnterFloor1BathRoom();
                }
                else
                {
                    OpenScene();
                }
                break;
            case global::Location.BedRoom:
                if (i != null && i.IsInHouse)
                {
                    i.EnterFloor1BedRoom();
                }
                else
                {
                    OpenScene();
                }
                break;
            case global::Location.Lobby:
                // Going to the lobby always means the player's own house, so the visited user is
                // reset to the player first.
                UserMgr.i.curVisitUserId = UserMgr.i.MyUserId;
                if (i != null && i.IsInHouse)
                {
                    i.EnterFloor1Lobby();
                }
                else
                {
                    OpenScene();
                }
                break;
            case global::Location.Lobby2:
                i.EnterFloor2Lobby();
                break;
        }
        bIsNeedCloseBag = true;
    }

    /// <summary>
    /// Nothing happens if the prefab, the tier or the data is missing. Otherwise the dropping is
    /// parented under shitTier at the data's local position, named by its id for RemoveShit, and
    /// given a BoxCollider and a ShitController holding the data.
    /// </summary>
    private void ShitLoadedCall(string path, string name, object obj, object param)
    {
        GameObject shit = obj as GameObject;
        ShitData data = param as ShitData;
        if (shit != null && shitTier != null && data != null)
        {
            shit.transform.parent = shitTier;
            shit.transform.localPosition = data.pos;
            shit.name = data.shitId.ToString();
            BoxCollider box = shit.AddComponent<BoxCollider>();
            ShitController ctrl = shit.AddComponent<ShitController>();
            if (ctrl != null)
            {
                ctrl.SetData(data);
            }
        }
    }
    #endregion

    #region 房间位置计算、动态设置
    /// <summary>
    /// Returns the literal 200 for Lobby2 rather than floor2WorldPosY; every other location gets 0.
    /// </summary>
    public float GetPetsYPos()
    {
        if (GlobalParameters.CurLocation == global::Location.Lobby)
        {
            return 0;
        }
        else if (GlobalParameters.CurLocation == global::Location.Lobby2)
        {
            return 200;
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// Clamps x to the camera scope widened by delta and narrowed by the device offset. With the
    /// lobby camera scope [-315, 515], delta 0 and an offset of 20, x is clamped to [-295, 495].
    /// </summary>
    public float ValidScopeX(float tar, int delta)
    {
        float deviceOffsetVal = GameHelper.GetDeviceReletiveOffset();
        return Mathf.Clamp(tar, cameraMoveScope[0] - delta + deviceOffsetVal, cameraMoveScope[1] + delta - deviceOffsetVal);
    }

    public Vector3 RdmPosiNearCamera()
    {
        // Z is a random integer from -10 to 9, because the integer overload of Random.Range
        // excludes its maximum; y is the current floor height.
        Vector3 randomPos = GameUtils.GetWorldPosition(new Vector3(512, 512, 0));
        randomPos.Set(randomPos.x, GetPosY(), UnityEngine.Random.Range(-10, 10));
        return randomPos;
    }

    /// <summary>
    /// Only one axis is corrected per call: the else-if chain checks x below min, x above max, z
    /// below min, then z above max. With the lobby scope and param (-400, 0, 100), addVal 10 gives
    /// (-305, 0, 100), and z stays outside.
    /// </summary>
    public static Vector3 GetValidPos(Vector3 param, float addVal)
    {
        Vector3 posParam = param;
        int[] actscopeTmp = i.ActScope;
        if (actscopeTmp == null)
        {
            return posParam;
        }
        if (posParam.x < actscopeTmp[0])
        {
            posParam.x = actscopeTmp[0] + addVal;
        }
        else if (posParam.x > actscopeTmp[1])
        {
            posParam.x = actscopeTmp[1] - addVal;
        }
        else if (posParam.z < actscopeTmp[2])
        {
            posParam.z = actscopeTmp[2] + addVal;
        }
        else if (posParam.z > actscopeTmp[3])
        {
            posParam.z = actscopeTmp[3] - addVal;
        }
        return posParam;
    }

    public static Vector3 GetValidPos(Vector3 param)
    {
        return GetValidPos(param, 0.0f);
    }

    /// <summary>
    /// Restores the room's default pose, then keeps its y and z and takes only x from p; dragging
    /// stays off until CamExitBathMode.
    /// </summary>
    public void CamEnterBathMode(Vector3 p)
    {
        ResetCamera();
        Vector3 tmp = roomCamera.localPosition;
        tmp.Set(p.x, tmp.y, tmp.z);
        roomCamera.localPosition = tmp;
        EnableCameraDrag(false);
    }

    /// <summary>
    /// The lobbies also reinitialise HouseCamera; the yard is not handled and leaves the camera
    /// where it is.
    /// </summary>
    private void ResetCamera()
    {
        if (GlobalParameters.CurLocation == global::Location.BathRoom)
        {
            roomCamera.localPosition = bathRoomCameraPos;
            roomCamera.localEulerAngles = bathRoomCameraRot;
        }
        else if (GlobalParameters.CurLocation == global::Location.Lobby)
        {
            roomCamera.localPosition = lobbyCamPos;
            roomCamera.localEulerAngles = lobbyCamRot;
            roomCamera.GetComponent<HouseCamera>().InitPosi();
        }
        else if (GlobalParameters.CurLocation == global::Location.BedRoom)
        {
            roomCamera.localPosition = badRoom1CameraPos;
            roomCamera.localEulerAngles = badRoom1CameraRot;
        }
        else if (GlobalParameters.CurLocation == global::Location.Lobby2)
        {
            roomCamera.localPosition = Lobby2CamPos;
            roomCamera.localEulerAngles = lobbyCamRot;
            roomCamera.GetComponent<HouseCamera>().InitPosi();
        }
    }

    /// <summary>
    /// Restores rotation only and keeps the current position; HouseCamera.moveX is synced to that x
    /// so dragging resumes from where bath mode left the camera.
    /// </summary>
    public void CamExitBathMode()
    {
        if (GlobalParameters.CurLocation == global::Location.BathRoom)
        {
            roomCamera.localEulerAngles = bathRoomCameraRot;
        }
        else if (GlobalParameters.CurLocation == global::Location.Lobby || GlobalParameters.CurLocation == global::Location.Lobby2)
        {
            roomCamera.localEulerAngles = lobbyCamRot;
        }
        else if (GlobalParameters.CurLocation == global::Location.BedRoom)
        {
            roomCamera.localEulerAngles = badRoom1CameraRot;
        }
        roomCamera.GetComponent<HouseCamera>().moveX = roomCamera.localPosition.x;
        EnableCameraDrag(true);
    }

    public void EnableCameraDrag(bool bAble)
    {
        mAbleDragCamera = bAble;
    }
    #endregion

    #region 场景过渡逻辑和加载流程
    /// <summary>
    /// 切换到1楼
    /// </summary>
    void ChangeStair2To1()
    {
        // Clears per-room state, swaps to the floor-1 root and puts tfBack back at y 0; the
        // pathfinding scan runs after the swap so the graph matches the now-active floor.
        ClearDataWhenChangeStairs();
        GameTool.SetActive(true, transLobby1);
        GameTool.SetActive(false,transLobby2);
        Vector3 tmp = tfBack.localPosition;
        tmp.y = 0;
        tfBack.localPosition = tmp;
        AstarPath.active.Scan();
    }

    /// <summary>
    /// 场景过渡完成后处理事件
    /// </summary>
    /// <param name="spcae">当前所处场景位置</param>
    public void CallBackChangeLocation(Location spcae)
    {
        // The argument is not read; the check uses GlobalParameters.CurLocation. Arriving in the
        // lobby hides the door gift and returns any pending gift to the front of the queue.
        if (GlobalParameters.CurLocation == Location.Lobby)
        {
            GameTool.SetActive(false, doorGift);
            DealCurGift();
        }
    }

    /// <summary>
    /// 处理当前礼物
    /// </summary>
    private void DealCurGift()
    {
        // The gift goes back to the front of GiftMgr's queue, and the pet that was carrying it is
        // destroyed.
        if (curGiftData != null)
        {
            GiftMgr.i.AddGiftToFirst(curGiftData);
            curGiftData = null;
            if (curGiftPetAI != null)
            {
                GameTool.Destroy(curGiftPetAI.gameObject);
                curGiftPetAI = null;
            }
        }
    }

    /// <summary>
    /// CurLocation is set first, so ClearDataWhenChangeStairs and the location-keyed getters
    /// already treat the house as Lobby2. The floor-2 root is made active before the pathfinding
    /// scan so the graph covers floor 2, and tfBack moves to -200 to offset the higher floor.
    /// </summary>
    public void EnterFloor2Lobby()
    {
        GlobalParameters.CurLocation = global::Location.Lobby2;
        ClearDataWhenChangeStairs();
        ActScope = floor1LobbyScope;
        roomCamera.gameObject.SetActive(false);
        roomCamera.localPosition = Lobby2CamPos;
        roomCamera.localEulerAngles = lobbyCamRot;
        roomCamera.gameObject.SetActive(true);

        GameTool.SetActive(false, transLobby1);
        GameTool.SetActive(true, transLobby2);
        AstarPath.active.Scan();
        PlacePaintItemToSpace(GlobalParameters.CurLocation, false);
        SetMaterialsQue();
        ItemManager.CreateALLItemInSence();

        PetAICtrl.i.InitAtSittingRoom();
        StartCoroutine(WaitGenPets());

        Vector3 tmp = tfBack.localPosition;
        tmp.y = -200;
        tfBack.localPosition = tmp;
    }

    public void EnterFloor1Lobby()
    {
        // Records whether the move comes from floor 2 before CurLocation is overwritten, since the
        // choice of steps below depends on it.
        bool b = false;
        if (GlobalParameters.CurLocation == global::Location.Lobby2)
        {
            b = true;
        }

        GlobalParameters.CurLocation = global::Location.Lobby;
        ActScope = floor1LobbyScope;

        if (b)
        {
            ChangeStair2To1();
        }
        else
        {
            GameTool.SetActive(true, transLobby1);
            GameTool.SetActive(false, transLobby2);
        }

        roomCamera.gameObject.SetActive(false);
        roomCamera.localPosition = lobbyCamPos;
        roomCamera.localEulerAngles = lobbyCamRot;
        roomCamera.gameObject.SetActive(true);
        
        // On the way down from floor 2 ChangeStair2To1 has rescanned pathfinding, so floor 1
        // furniture already placed is kept. On a first entry, lobby and yard furniture are placed
        // and the yard ignores location limits.
        if (!b)
        {
            PlacePaintItemToSpace(GlobalParameters.CurLocation, false);
            PlacePaintItemToSpace(global::Location.Yard, true);
            SetMaterialsQue();
        }
        // Music switches only once the client has entered the game.
        if (GameBridge.yxClient.IsEnterGame)
        {
            ActCamera.GetComponent<HouseCamera>().SwitchMusic(global::Location.Lobby);
        }
        // Publishes roomCamera as the active camera for other code reading GlobalParameters.
        GlobalParameters.Instance.ActCamera = roomCamera;
        ItemManager.CreateALLItemInSence();

        PetAICtrl.i.InitAtSittingRoom();

        StartCoroutine(WaitGenPets());

        Vector3 tmp = tfBack.localPosition;
        tmp.y = 0;
        tfBack.localPosition = tmp;
    }

    /// <summary>
    /// Waits to the end of the frame so the room change is complete before pets are generated. In
    /// the own house only the player's pets appear; in a visited house both users' pets appear, the
    /// door gift is hidden and one greeting between them may play.
    /// </summary>
    IEnumerator WaitGenPets()
    {
        yield return new WaitForEndOfFrame();
        if (UserMgr.i.IsMyRoom)
        {
            PetAICtrl.i.GenPetAtMySittingRoom(UserMgr.i.MyUserData);
        }
        else
        {
            GameTool.SetActive(doorGift, false);

            PetAICtrl.i.GenPetAtOtherSittingRoom(UserMgr.i.MyUserData, UserMgr.i.tUserData);

            ChkPetsInter();
        }
    }

    /// <summary>
    /// For the first of the player's visible pets, picks the visited pet with the highest
    /// InterLevel above ENEMY and maps that level to a behaviour name. The loop then ends whether a
    /// behaviour was found or not, so at most one pair interacts per visit. Levels other than the
    /// five listed give no behaviour.
    /// </summary>
    void ChkPetsInter()
    {
        List<PetData> pets1 = UserMgr.i.MyUserData.GetAllVisablePetDatas(false);
        List<PetData> pets2 = UserMgr.i.VisitData.GetAllVisablePetDatas(false);
        Dictionary<int, int> hasInter = new Dictionary<int, int>();
        for (int i = 0; i < pets1.Count; i++)
        {
            PetData pet1 = pets1[i];

            if (hasInter.ContainsKey(pet1.m_PetId))
            {
                continue;
            }

            InterLevel maxLevel = InterLevel.ENEMY;
            PetData sldDog = null;

            for (int j = 0; j < pets2.Count; j++)
            {
                PetData pet2 = pets2[j];

                if (hasInter.ContainsKey(pet2.m_PetId))
                {
                    continue;
                }

                InterLevel tLevel = InterMgr.i.GetInterLevel(pet1.m_PetId, pet2.m_PetId);
                // Ties keep the first visited pet found, because only a strictly higher level
                // replaces the choice.
                if (tLevel > maxLevel)
                {
                    maxLevel = tLevel;
                    sldDog = pet2;
                }
            }

            string behavior = string.Empty;
            switch (maxLevel)
            {
                case InterLevel.FRIEND:
                    behavior = "ia_hello";
                    break;
                case InterLevel.GOOD_FRIEND:
                    behavior = "ia_smell";
                    break;
                case InterLevel.INTIMAC:
                    behavior = "ia_intimate";
                    break;
                case InterLevel.FOLLOWER:
                    behavior = "ia_lick";
                    break;
                case InterLevel.FOUNDATION_FRIEND:
                    behavior = "ia_hug";
                    break;
            }
            
            if (CommonUtils.IsEmpty(behavior))
            {
                break;
            }
            // Both pets are recorded in hasInter as paired with each other.
            hasInter[pet1.m_PetId] = sldDog.m_PetId;
            hasInter[sldDog.m_PetId] = pet1.m_PetId;

            NNPetAI sld = PetAICtrl.i.GetBind(pet1.PetKey);
            NNPetAI dog = PetAICtrl.i.GetBind(sldDog.PetKey);

            // The behaviour is played by the player's pet with the visited pet as its target.
            NAICmdBase cmd = NAICmdMgr.i.GetAICmd(sld, behavior);
            cmd.tarPet = dog;
            cmd.target = true;
            cmd.PlayBehvior(null);
            break;
        }
    }

    void PlayInterEnd(NAICallbackDelegateParam param)
    {
        object[] list = param.param as object[];
    }

    #endregion

    #region gift
    // ---------------------------------------------
    public void DealNextGift()
    {
        // Drops the current gift for good, unlike DealCurGift, which queues it again, and then
        // lets GiftMgr move on to the next one.
        GiftMgr.i.RemoveGift(curGiftData);
        curGiftData = null;
        curGiftPetAI = null;
        GameTool.SetActive(doorGift, false);

        GiftMgr.i.DealNextGift();
    }

    /// <summary>
    /// Gift currently shown at the door, and the pet carrying it, if any.
    /// </summary>
    private GiftData curGiftData;
    private NNPetAI curGiftPetAI;

    /// <summary>
    /// The first CheckGift always queries GiftMgr; later calls do so only while no gift is current.
    /// </summary>
    private bool isFirst = true;

    public void CheckGift()
    {
        // Gifts appear only in the player's own house, after entering the game, and never during
        // the user guide.
        if (!GameBridge.yxClient.IsEnterGame 
            || !IsMyRoom)
        {
            return;
        }

        if (UserGuideMgr.i.IsGuideGoing)
        {
            return;
        }

        if (!isFirst && curGiftData != null)
        {
            return;
        }
        isFirst = false;

        curGiftData = GiftMgr.i.GetFirstData();
        // With a gift the door gift is shown, its tween restarts from the beginning and a ring
        // sound plays; with none it is hidden.
        if (curGiftData != null)
        {
            GameTool.SetActive(doorGift, true);

            doorGift.GetComponent<YxTweenDisplay>().ResetToBeginning();
            doorGift.GetComponent<YxTweenDisplay>().PlayForward();

            AudioFactory.i.PlaySound("Audio/Sound/ring", false);
        }
        else
        {
            GameTool.SetActive(doorGift, false);
        }
    }
    // ---------------------------------------------
    #endregion

    #region 判断所需场景，摄像机位置，设置漫游范围
    public void EnterFloor1BathRoom()
    {
        // No room change is made while the magical mirror is active.
        if (GlobalParameters.IsInMagicalMirror)
        {
            return;
        }
        if (GlobalParameters.CurLocation == global::Location.Lobby2)
        {
            ChangeStair2To1();
        }
        ActScope = floor1BathRoomScope;
        roomCamera.gameObject.SetActive(false);
        roomCamera.localPosition = bathRoomCameraPos;
        roomCamera.localEulerAngles = bathRoomCameraRot;
        roomCamera.gameObject.SetActive(true);
        // Unlike the lobby entries, CurLocation changes only after the camera move, so the steps
        // from here on see BathRoom.
        GlobalParameters.CurLocation = global::Location.BathRoom;
        PlacePaintItemToSpace(GlobalParameters.CurLocation, false);
        PetAICtrl.i.InitAtBathroom();

        // Reaching the bathroom moves the user guide on when guide 6 is the current step.
        if (UserGuideMgr.i.guideRecord.nCurrentGuideID == 6)
        {
            UserGuideMgr.i.DoNextStep();
        }
        SetMaterialsQue();
        ItemManager.CreateALLItemInSence();
    }

    public void EnterFloor1BedRoom()
    {

        // Coming from floor 2 first restores the floor-1 root and pathfinding, as the bathroom
        // entry does.
        if (GlobalParameters.CurLocation == global::Location.Lobby2)
        {
            ChangeStair2To1();

        }
        ActScope = floor1BadRoomScope;
        roomCamera.gameObject.SetActive(false);
        roomCamera.localPosition = badRoom1CameraPos;
        roomCamera.localEulerAngles = badRoom1CameraRot;
        roomCamera.gameObject.SetActive(true);
        GlobalParameters.CurLocation = global::Location.BedRoom;
        PlacePaintItemToSpace(GlobalParameters.CurLocation, false);
        SetMaterialsQue();
        PetAICtrl.i.InitAtBedroom();
        ItemManager.CreateALLItemInSence();
    }

    /// <summary>
    /// Unlike the indoor rooms, the yard switches music without checking IsEnterGame and runs
    /// neither SetMaterialsQue nor ItemManager.CreateALLItemInSence.
    /// </summary>
    public void EnterYard()
    {
        if (GlobalParameters.CurLocation == global::Location.Lobby2)
        {
            ChangeStair2To1();

        }
        ActScope = yardScope;
        roomCamera.gameObject.SetActive(false);
        roomCamera.localPosition = yardCamPos;
        roomCamera.localEulerAngles = yardCamRot;
        roomCamera.gameObject.SetActive(true);
        GlobalParameters.CurLocation = global::Location.Yard;
        
        ActCamera.GetComponent<HouseCamera>().SwitchMusic(global::Location.Yard);

        PlacePaintItemToSpace(GlobalParameters.CurLocation, false);
        PetAICtrl.i.InitAtYard();
    }

    #endregion

    #region  button event

    /// <summary>
    /// 去街道等
    /// </summary>
    public void EnterStreet()
    {
        // When the player is in another user's house while one of their own pets is adopted there,
        // they are offered to take it back first. Cancelling goes straight to the street;
        // confirming sends the request, and the result dialog then leads to the street through
        // LevelCancleCallFunc.
        if (!IsMyRoom && myAdoptedPet != null)
        {
            TipMgr.i.Confirm(LocalLang.GAME_TIPS, string.Format(LocalLang.ADOPT_YOUR_PET, myAdoptedPet.m_NickName),
                LocalLang.CONFIRM, LevelOkCallFunc, myAdoptedPet, LocalLang.CANCEL, LevelCancleCallFunc, null);

        }
        else
        {
            DoGotoStreet();
        }
    }

    void DoGotoStreet()
    {

        if (IsMyRoom && UserMgr.i.MyUserData.CurSelPetData.m_IsSick)
        {
        }

        // The street starts from the plate of whoever owns the house being left.
        if (IsMyRoom)
        {
            StreetMgr.i.m_StartPlate = UserMgr.i.MyUserData.nPlate;
        }
        else
        {
            StreetMgr.i.m_StartPlate = UserMgr.i.VisitData.nPlate;
        }

        // The street state and wait UI are set before Leave destroys this house.
        StateManager.GetInstance().SetState(StateManager.SceneState.Street);
        UIParent.GetUI<WaitUI>().SetShow(true);
        i.Leave();

    }

    /// <summary>
    /// Asks the server to return the pet: tUserId is the adopter, tPetId the pet, userId the
    /// player, with FreshAdoptMyPet as the reply handler.
    /// </summary>
    void LevelOkCallFunc(object param)
    {
        PetData petData = param as PetData;
        PetDto dtoTmp = GameTool.GetDto<PetDto>();
        dtoTmp.tUserId = petData.m_AdoptUserId;
        dtoTmp.tPetId = petData.m_PetId;
        dtoTmp.userId = UserMgr.i.MyUserId;
        dtoTmp.uiCallback = FreshAdoptMyPet;
        GameBridge.logicMgr.GetLogic<PetLogic>().AdoptBackMyPets(dtoTmp);
    }

    /// <summary>
    /// Success and failure both end in a dialog whose callback clears myAdoptedPet and goes to the
    /// street; the nickname is read before that callback clears it.
    /// </summary>
    void FreshAdoptMyPet(BaseDto dto)
    {
        if (dto.IsSuccess)
        {
            TipMgr.i.Confirm(string.Format(LocalLang.GET_TO_HOME_SUCC, myAdoptedPet.m_NickName), LevelCancleCallFunc, null);
        }
        else
        {
            TipMgr.i.Confirm(string.Format(LocalLang.GET_TO_HOME_FAIL, myAdoptedPet.m_NickName), LevelCancleCallFunc, null);
        }
    }

    void LevelCancleCallFunc(object param)
    {
        myAdoptedPet = null;
        DoGotoStreet();
    }
    #endregion

    /// <summary>
    /// 关闭场景时的方法
    /// </summary>
    void OnDestroy()
    {
        // Restores the player's selected pet from PetAICtrl's last selection and unsubscribes from
        // location changes, matching the subscription made in InitAwake.
        ClearDataWhenChangeStairs();
        UserMgr.i.MyUserData.CurSelPetData = PetAICtrl.i.myLastSelPetData;
        GlobalParameters.ChangeLocationEvent -= CallBackChangeLocation;
    }

    /// <summary>
    /// Runs on floor changes and on destroy. Besides clearing pet AI references and room UI, it
    /// resets IsWallFloorInited so the next InitAwake registers wall and floor textures again, and
    /// it hands every magic item marked as used back to ItemManager.RecoverItem.
    /// </summary>
    void ClearDataWhenChangeStairs()
    {
        PetAICtrl.i.CurrPetAI = null;
        PetAICtrl.i.MyPetAI = null;
        PetAICtrl.i.OtherPetAI = null;
        UIParent.RemoveUI<InterUI>();
        GlobalParameters.RsetStateWhenLeaveRoom();
        PetCareMgr.i.petEmotionFlag.Clear();
        GameHelper.GetPaintMgr().IsWallFloorInited = false;
        List<BagItem> ls = BagMgr.i.GetItemsByType(UserMgr.i.strMyUserId, GoodsType.GOODS_TYPE_MAJIC);
        if (ls != null)
        {
            for (int i = 0; i < ls.Count; i++)
            {
                BagItem item = ls[i];
                if (item.IsUsed)
                {
                    ItemManager.RecoverItem(item);
                }
            }
        }
    }

    /// <summary>
    /// 离开后场景中的各类处理
    /// </summary>
    public void Leave()
    {
        // Only in the own house is the return point for the street recorded: the yard when none of
        // the player's pets are in the scene, otherwise the current location.
        if (UserMgr.i.IsMyRoom)
        {
            if (PetAICtrl.i.PetListInCurScene(UserMgr.i.MyUserId).Count == 0)
            {
                GlobalParameters.fromLoc2Street = Location.Yard;
            }
            else
            {
                GlobalParameters.fromLoc2Street = GlobalParameters.CurLocation;
            }
        }

        // UI, pets, paint items and achievement caches are cleared before the object goes.
        UIParent.RemoveLayer(UILayerDef.MiddleLayer);
      
        PetAICtrl.i.DestoryAll();
        PaintMgr tpaintMgr = GameHelper.GetPaintMgr();
        if (tpaintMgr != null)
        {
            tpaintMgr.OnLeaveHouse();
        }

        AchievementMgr.i.record.othersDataDict.Clear();
        AchievementMgr.i.achieveUIItemDataDict.Clear();
        // _i is cleared before the deferred Destroy, so OpenScene and VisitUser see no house from
        // this point on.
        _i = null;
        GameTool.Destroy(this.gameObject);
        ItemManager.DestoryALLItem();
    }


    public static void FreshUI(BaseDto dto)
    {
        // Only successful replies with cmd "3" do anything, and that is a log line.
        if (dto.IsSuccess)
        {
            UserDto _dto = dto.ParseDto<UserDto>();
            switch (_dto.cmd)
            {
                case "3":
                    DebugTool.Log("FreshUI userId:" + _dto.visitId);
                    break;
            }
        }
    }

    public static void OpenScene()
    {
        // Requests the Lobby scene state only when no House instance exists; with a live house it
        // does nothing.
        if (i == null)
        {
            StateManager.GetInstance().SetState(StateManager.SceneState.Lobby);
        }
    }

    public static void VisitUser(BaseDto tDto)
    {
        DebugTool.LogError("[House.VisitUser] visit start ...");
        // With no house the wall/floor flag is reset and the scene opens directly; a visit whose
        // BagDto target id is "10000" also adds 1 to the E_VISIT_GENERAL task.
        if (i == null)
        {
            GameHelper.GetPaintMgr().IsWallFloorInited = false;
            OpenScene();
            if ((tDto is BagDto) && ("10000" == (tDto as BagDto).tUserId))
            {
                TaskMgr.i.UpdateTaskProgress(ETaskActionType.E_VISIT_GENERAL, 1);
            }
        }
        else
        {
            // With a house, Leave clears House.i and destroys this object, so the wait runs on
            // Global's coroutine runner; a coroutine on the destroyed object would stop. After the
            // frame, OpenScene's null check passes.
            i.Leave();
            Global.i.StartCoroutine(WaitToOpenScene());
        }
    }

    private static IEnumerator WaitToOpenScene()
    {
        yield return new WaitForEndOfFrame();
        OpenScene();
    }

    public static void EnterMyHouse(BaseDto tDto)
    {
        DebugTool.Log("EnterMyHouse");
        // If the scene is not loaded yet nothing is done here, since Awake runs InitAwake when the
        // house appears; a live house runs InitAwake again.
        if (i == null)
        {
            DebugTool.Log("House.i == null waitFor RoomScene Loaded!");
        }
        else
        {
            
            i.InitAwake();
        }
    }

    /// <summary>
    /// Remembers the pet so EnterStreet can offer its return, then visits the adopter by user id
    /// with the wait UI shown and destroys the current house object.
    /// </summary>
    private void OkCallFunc(object param)
    {
        PetData petData = param as PetData;

        myAdoptedPet = petData;

        UserDto dtoTmp = GameTool.GetDto<UserDto>();
        dtoTmp.visitId = petData.m_AdoptUserId;
        dtoTmp.isVisitByUserId = true;
        UIParent.GetUI<WaitUI>().SetShow(true);
        GameBridge.logicMgr.GetLogic<UserLogic>().Visit(dtoTmp);
        if (i != null)
        {
            Destroy(i.gameObject);
        }
    }

    /// <summary>
    /// Static, because it only clears the static myAdoptedPet.
    /// </summary>
    private static void CancleCallFunc(object param)
    {
        myAdoptedPet = null;
    }

    #region 隔挡开门事件回调处理
    /// <summary>
    /// 开院子隔挡
    /// </summary>
    public void CallBackOpenYardDoor(bool isManual)
    {
        // A manual open enters the yard; otherwise the current gift is handed to GiftMgr's
        // messenger dog together with this house's transform.
        if (isManual)
        {
            EnterYard();
        }
        else
        {
            DebugTool.LogError("-----------------------------------CallBackOpenYardDoor");
            GiftMgr.i.InitMessagerDog(curGiftData, transform);
        }
    }
    #endregion

    public void SetMaterialsQue(Transform trns, PaintSubs paintSub)
    {
        
        if (trns == null)
        {
            return;
        }
    }
    //设置材质渲染队列
    public void SetMaterialsQue()
    {
        // Requires a window, a curtain and a wallpaper at the current location, so the yard and
        // any room missing one of them return here. A higher render queue draws later, so the
        // chain below puts the window just over the wallpaper and the curtain over the window.
        Transform tf1 = GetWindow(GlobalParameters.CurLocation);
        Transform tf2 = GetCurtain(GlobalParameters.CurLocation);
        Transform tfwallpaper = GetWallPaperTfByLocation(GlobalParameters.CurLocation);

        if (null == tf1 || null == tf2 || null == tfwallpaper)
        {
            return;
        }
        // With a base queue Q on element 0, element 1 gets Q + 1, element 2 gets Q + 2, and so on.
        int tQueue = renderQueue[0].renderer.sharedMaterial.renderQueue;

        for (int i = 1; i < renderQueue.Length; i++)
        {
            renderQueue[i].renderer.sharedMaterial.renderQueue = tQueue + i;
        }

        // With a wallpaper queue of 3000, every window material becomes 3001.
        if (tf1.renderer != null && tf1.renderer.sharedMaterials != null)
        {
            for (int i = 0; i < tf1.renderer.sharedMaterials.Length; i++)
            {
                Material m = tf1.renderer.sharedMaterials[i];
                if (m != null && tfwallpaper.renderer != null && tfwallpaper.renderer.sharedMaterials != null)
                {
                    m.renderQueue = tfwallpaper.renderer.sharedMaterial.renderQueue + 1;
                }
            }
        }
        
        if (tf1.renderer != null && tf1.renderer.sharedMaterial != null)
        {
            tf1.renderer.sharedMaterial.renderQueue = (tfwallpaper.renderer.sharedMaterial.renderQueue + 1);
        }

        // Curtain materials take the window's queue plus 1, for example 3002.
        if (tf2.renderer != null && tf2.renderer.sharedMaterials != null)
        {
            for (int i = 0; i < tf2.renderer.sharedMaterials.Length; i++)
            {
                Material m = tf2.renderer.sharedMaterials[i];
                if (m != null)
                {
                    m.renderQueue = tf1.renderer.sharedMaterial.renderQueue + 1;
                }
                
            }
        }
        if (tf2.renderer != null && tf2.renderer.sharedMaterial != null)
        {
            tf2.renderer.sharedMaterial.renderQueue = (tf1.renderer.sharedMaterial.renderQueue + 1);
        }

        // When a message board exists, every curtain material is set again to wallpaper plus 1, so
        // with a wallpaper at 3000 the curtain ends at 3001 instead of 3002; the board itself also
        // gets 3001.
        if (null != msgBoard)
        {
            if (msgBoard.renderer != null && tf2.renderer.sharedMaterials != null)
            {
                for (int i = 0; i < tf2.renderer.sharedMaterials.Length; i++)
                {
                    Material m = tf2.renderer.sharedMaterials[i];
                    if (m != null)
                    {
                        m.renderQueue = tfwallpaper.renderer.sharedMaterial.renderQueue + 1;
                    }
                }
            }
            if (msgBoard.renderer != null && tf2.renderer.sharedMaterial != null)
            {
                msgBoard.renderer.sharedMaterial.renderQueue = (tfwallpaper.renderer.sharedMaterial.renderQueue + 1);
            }
        }
    }

   public void OpenMsgBoard()
   {
       // The message board cannot be opened in training mode.
       if (GlobalParameters.IsTrainMode)
       {
           return;
       }
       NewsAndBoradUI.OpenUI(NewsAndBoradUIOpenType.MsgBorad);
       AudioFactory.i.PlaySound("Audio/Sound/msg_btn_click", false);
   }

   /// <summary>
   /// Needs both the pot object and a current pot item. With bByDay false the texture toggles: a
   /// current texture name containing "_" loads the plain pngId, otherwise pngId plus "_1" is
   /// loaded. With bByDay true, IsDay picks the plain texture and false picks the "_1" variant.
   /// </summary>
   public void SetWallPotTexture(bool bByDay = false, bool IsDay = true)
   {
       if (null == bedRoomWallPot)
       {
           return;
       }

       if (PaintMgr.i.currentPotItem == null)
       {
		   return;
       }
       string textureName = bedRoomWallPot.renderer.material.mainTexture.name;
       if(!bByDay)
       {
           if (textureName.Contains("_"))
           {
               string texturePath = GameTool.GetTexturePathByItemIdPngId(PaintMgr.i.currentPotItem.sId, PaintMgr.i.currentPotItem.std.pngId);
               UnityTools.GetRes<Texture>(texturePath, PaintMgr.i.currentPotItem.sId, TextureCallBack);
           }
           else
           {
               string texturePath = GameTool.GetTexturePathByItemIdPngId(PaintMgr.i.currentPotItem.sId, PaintMgr.i.currentPotItem.std.pngId + "_1");
               UnityTools.GetRes<Texture>(texturePath, PaintMgr.i.currentPotItem.std.pngId, TextureCallBack);
           }
       }
       else
       {
            if (IsDay) 
            {
                string texturePath = GameTool.GetTexturePathByItemIdPngId(PaintMgr.i.currentPotItem.sId, PaintMgr.i.currentPotItem.std.pngId);
                UnityTools.GetRes<Texture>(texturePath, PaintMgr.i.currentPotItem.sId, TextureCallBack);
            }
            else
            {
                 string texturePath = GameTool.GetTexturePathByItemIdPngId(PaintMgr.i.currentPotItem.sId, PaintMgr.i.currentPotItem.std.pngId + "_1");
                UnityTools.GetRes<Texture>(texturePath, PaintMgr.i.currentPotItem.std.pngId, TextureCallBack);
            }
       }
   }
   /// <summary>
   /// Loads that are not a Texture are ignored; the texture goes onto the pot's own material
   /// instance.
   /// </summary>
   void TextureCallBack(string path, string name, object obj, object param)
   {
       if (obj is Texture)
       {
           bedRoomWallPot.renderer.material.mainTexture = obj as Texture;
       }
   }

    #region weather callback
   /// <summary>
    /// 晴天需要做的外部效果
    /// </summary>
   public void SetSunnyDayEffect()
   {
       // Shows the sun; at night it also resets goBG01's shared tint to white.
       sun.gameObject.SetActive(true);
       if (!GameTool.IsDay())
       {
           goBG01.renderer.sharedMaterial.SetColor("_MainColor", new Color(1.0f, 1.0f, 1.0f, 1.0f));
       }
   }

   /// <summary>
   /// 雨天需要做的外部效果
   /// </summary>
   public void SetRainyDayEffect(WeatherType currentWeather)
   {
       // Replaces any earlier weather effect with the yard rain prefab under weatherEffectParent.
       // Assigning transform.parent keeps the world pose and changes local values, so the prefab's
       // local position, scale and rotation are saved first and written back after reparenting.
       GameObject tmp = UnityTools.GetResources<GameObject>("Prefab/WeatherEffect/RainWithSplash_Yard", true);

       if (tmp != null)
       {
           if (weatherEffect != null)
           {
               Destroy(weatherEffect);
               weatherEffect = null;
           }
           Vector3 tmpVector;

           tmpVector = tmp.transform.localPosition;      
           Vector3 tmpScal = tmp.transform.localScale;    
           Vector3 tmpRorat = tmp.transform.localEulerAngles;
           tmp.transform.parent = weatherEffectParent;
           
           tmp.transform.localPosition = tmpVector;     
           tmp.transform.localScale = tmpScal;         
           tmp.transform.localEulerAngles = tmpRorat;
           weatherEffect = tmp;
       }
   }

   /// <summary>
   /// 阴天需要做的外部效果
   /// </summary>
   public void SetCloudyDayEffect()
   {
       // Hides the sun; at night it sets goBG01's shared tint to the same grey chkBG uses.
       sun.gameObject.SetActive(false);
       if (!GameTool.IsDay())
       {
           goBG01.renderer.sharedMaterial.SetColor("_MainColor", new Color((120f / 255.0f), (120f / 255.0f), (120f / 255.0f), 1.0f)); 
       }
   }

   /// <summary>
   /// 下雪天需要做的外部效果
   /// </summary>
   public void SetSnowyDayEffect(WeatherType currentWeather)
   {
       // Same replacement and reparenting steps as the rain effect, using the yard snow prefab.
       GameObject tmp = UnityTools.GetResources<GameObject>("Prefab/WeatherEffect/Snow_NoSplash_Yard", true);

       if (tmp != null)
       {
           if (weatherEffect != null)
           {
               Destroy(weatherEffect);
               weatherEffect = null;
           }
           Vector3 tmpVector;      
           tmpVector = tmp.transform.localPosition;        
           Vector3  tmpScal = tmp.transform.localScale;    
           Vector3   tmpRorat = tmp.transform.localEulerAngles;
           tmp.transform.parent = weatherEffectParent;

           tmp.transform.localPosition = tmpVector;        
           tmp.transform.localScale = tmpScal;              
           tmp.transform.localEulerAngles = tmpRorat;

           weatherEffect = tmp;
       }
   }

    #endregion
   /// <summary>
   /// Parent for the current weather effect, and the one effect instance kept so the next rain or
   /// snow can replace it.
   /// </summary>
   public Transform weatherEffectParent;

   private GameObject weatherEffect = null;

   /// <summary>
   /// Stair buttons; each runs the full floor entry, including furniture placement and pet
   /// generation.
   /// </summary>
   public void UpStairs()
   {
       EnterFloor2Lobby();
   }

   public void DownStairs()
   {
       EnterFloor1Lobby();
   }

   private static Dictionary<string, int> adu = null;
    #endregion
}
