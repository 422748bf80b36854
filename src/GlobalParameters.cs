/*
 * Holds game-wide state in statics: the current and previous location with a change event, mode
 * flags, drag references and level-based limits. A single persistent instance also owns the active
 * camera, switching it on and moving the audio object under it. Several properties read the
 * UserMgr or PetAICtrl singletons, so those managers must exist before the properties are used.
 */
using UnityEngine;
using System;
using LitJson;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;

    public class GlobalParameters : MonoBehaviour
    {
    public static event ChangeSceneSpaceDel ChangeLocationEvent;

        public Transform itemTier;
        public Transform itemToFollow;
        BaseCam actBaseCam;
        private Transform _actCam;
        public Transform ActCamera
        {
            get { return _actCam; }
            set
            {
                // Assigning the same camera again returns early, so Init is not repeated.
                if (_actCam == value)
                {
                    return;
                }
                // The previous camera is deactivated so only one stays active; the new value must
                // be non-null and carry a BaseCam.
                if (_actCam != null)
                {
                    _actCam.gameObject.SetActive(false);
                }

                _actCam = value;
                actBaseCam = value.GetComponent<BaseCam>();
                value.gameObject.SetActive(true);
                actBaseCam.Init();
                // Parenting the audio object at local zero makes it follow whichever camera is
                // active.
                AudioFactory.i.transform.parent = value.transform;
                AudioFactory.i.transform.localPosition = Vector3.zero;
            }
        }


        public static Location preLocation;
        static Location _curLocation;
        /// <summary>
        /// Defaults to Lobby until it is assigned.
        /// </summary>
        public static Location fromLoc2Street = Location.Lobby; 
        public static Location CurLocation
        {
            get { return _curLocation; }
            set
            {
                // Handlers run before the fields change: going from Lobby to BathRoom passes
                // BathRoom while CurLocation still reads Lobby, and only afterwards does
                // preLocation become Lobby. Setting the same location still fires the event and
                // overwrites preLocation with it.
                if (ChangeLocationEvent != null)
                {
                    DebugTool.Log("ChangeLocationEvent::", _curLocation.ToString(), "  -->  ", value.ToString());
                    ChangeLocationEvent(value);
                }
                preLocation = _curLocation;
                _curLocation = value;
            }
        }

        public static ShitData curDragShit;
        public static ShitController curDragShitController;

        static GlobalParameters _instance;
        public static GlobalParameters Instance
        {
            get
            {
                return _instance;
            }
        }

        void Awake()
        {
            // The object is kept across scene loads and placed under Global's object when that
            // exists; Instance returns whichever object woke last.
            GameObject.DontDestroyOnLoad(this.gameObject);
            _instance = this;
            if (Global.i != null)
            {
                this.transform.parent = Global.i.transform;
            }
        }

        #region 当前选中编辑的宠物

        /// <summary>
        /// Reads the player's own selected pet from user data, unlike CurSelectedPetData, which
        /// follows the pet AI's current pet.
        /// </summary>
        public static PetData CurSelectedMyPetData
        {
            get { return UserMgr.i.MyUserData.CurSelPetData; }
        }

        public static PetData CurSelectedPetData
        {
            // Null when no pet AI is currently selected.
            get { return PetAICtrl.i.CurrPetAI == null ? null : PetAICtrl.i.CurrPetAI.mPetData; }
        }



        #endregion
        
        #region 标识玩家所处在的模式

        static bool _isTrainMode = false;
        public static bool IsTrainMode
        {
            get { return _isTrainMode; }
            set { _isTrainMode = value; }
        }

        static bool _isDressMode = false;
        public static bool IsDressMode
        {
            get { return _isDressMode; }
            set { _isDressMode = value; }
        }

        static bool _isInterMode = false;
        public static bool IsInterMode
        {
            get { return _isInterMode; }
            set { _isInterMode = value; }
        }

        static bool _isInterActionMode = false;
        public static bool IsInterActionMode
        {
            get { return _isInterActionMode; }
            set { _isInterActionMode = value; }
        }


        static bool _isPlayingBall = false;
        public static bool IsPlayingBall
        {
            get { return _isPlayingBall; }
            set { _isPlayingBall = value; }
        }
        #endregion

        #region 位置相关
        public static float CurFloorPositionY
        {
            get
            {
                // Lobby2 sits 200 units up and every other location uses 0; CurPaintPositionY
                // reuses this value.
                if (GlobalParameters.CurLocation == Location.Lobby2)
                {
                    return 200f;
                }
                else
                {
                    return 0f;
                }
            }
        }
        #endregion

        #region 魔镜状态
        static bool _isInMagicalMirror = false;
        public static bool IsInMagicalMirror
        {
            get { return _isInMagicalMirror; }
            set { _isInMagicalMirror = value; }
        }
        #endregion
        /// <summary>
        /// 拍照相关
        /// </summary>
        #region
        public static bool CanShowPointCloudRegognizer()
        {
            // Uses the same five locations as IsHomeLocation.
            return CurLocation == Location.Lobby || CurLocation == Location.Lobby2 || CurLocation == Location.Yard || CurLocation == Location.BedRoom || CurLocation == Location.BathRoom;
        }
        #endregion

        #region 离开房间重置状态
        public static void RsetStateWhenLeaveRoom()
        {
            // Only the two interaction flags are reset; the train, dress, ball and mirror flags
            // keep their values.
            IsInterMode = false;
            IsInterActionMode = false;
        }
        #endregion

        #region
        public static bool IsHomeLocation
        {
            get { return CurLocation == Location.Lobby || CurLocation == Location.Lobby2 || CurLocation == Location.BedRoom || CurLocation == Location.BathRoom || CurLocation == Location.Yard; }
        }
        #endregion

#region 是否存在自己的宠物
        public static bool NoMyPetInCurLoc
        {
            // True when the current location holds no visible pet of the player's.
            get { return UserMgr.i.MyUserData.GetAllVisablePetDatasInCurLoc(false).Count <= 0; }
        }

        /// <summary>
        /// 一楼客厅能放的最大的宠物卡牌数量
        /// </summary>
        public static int ADOPT_CARD_MAX
        {
            // Level 44 gives 10 cards and level 45 or above gives 12; OPEN_SECOND_FLOOR uses the
            // same threshold of 45.
            get { return UserMgr.i.MyUserData.m_nLv >= 45 ? 12 : 10; }
        }

        /// <summary>
        /// 一楼房间和草地可以放的最大的宠物卡牌数
        /// </summary>
        public static int ADOPT_MAX_TO_FLOOR
        {
            get { return 10; }
        }

        /// <summary>
        /// 是否开启了二楼
        /// </summary>
        public static bool OPEN_SECOND_FLOOR
        {
            get
            {
                return UserMgr.i.MyUserData.m_nLv >= 45;
            }
        }
#endregion

        /// <summary>
        /// 绘画时Y轴位移
        /// </summary>
        public static float CurPaintPositionY
        {
            get
            {
                return CurFloorPositionY;
            }
        }

        /// <summary>
        /// Handlers receive the location being entered.
        /// </summary>
        public delegate void ChangeSceneSpaceDel(Location spcae);
    }
