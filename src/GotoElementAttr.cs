/*
 * Holds the teleport data for one element and sets its sprite icon. A click first resets the main
 * UI's goto button, then routes by destination: inside the house to the matching House method,
 * otherwise to opening the house scene or switching state. Street, second floor and park are gated
 * by a sick-pet check or level limits.
 */
using UnityEngine;
using Com.Zalsafen.Game.Manager;

/// <summary>
/// 传送点的轮播
/// </summary>
public class GotoElementData {
    /// <summary>
    /// Sprite name applied to this element's UISprite by SetData.
    /// </summary>
    public string iconName;
    public Location dest;

    public GotoElementData(string name, Location des)
    {
        iconName = name;
        dest = des;
    }
}

/// <summary>
/// 单个传送点的元素。
/// 
/// 挂载到每一个传送点的元素上。
/// 
/// </summary>
public class GotoElementAttr  : MonoBehaviour {
    GotoElementData attrData;

    /// <summary>
    /// True until SetData receives a non-null value, and again after SetData(null).
    /// </summary>
    public bool IsNoneAttr
    {
        get { return attrData==null; }
    }
     #region Props

    
    #endregion
    #region Api
    /// <summary>
    /// A null value clears the data but leaves the current sprite unchanged.
    /// </summary>
    public void SetData(GotoElementData data)
    {
        attrData = data;
        if (data == null)
            return;
        gameObject.GetComponent<UISprite>().spriteName = data.iconName;

    }
    #endregion

    #region Event
    void OnClick()
    {
		#region Emoticon
		MainUI mainUI = UIParent.GetUI<MainUI> ();
		if (mainUI != null)
		{
			mainUI.GotoBtnReset ();
		}
		#endregion

        // attrData must be set before a click, because the destination is read from it.
        switch (attrData.dest)
        {
            case Location.BedRoom:
				Debug.Log ("click  Location.BedRoom");
                if (House.i != null && House.i.IsInHouse)
                {
                    House.i.EnterFloor1BedRoom();
                }
                else
                {
                    House.OpenScene();
                }

                break;
            case Location.BathRoom:
				Debug.Log ("click  Location.BathRoom");
				if (House.i != null && House.i.IsInHouse)
                {
                    House.i.EnterFloor1BathRoom();
                }
                else
                {
                    House.OpenScene();
                }
                break;
            case Location.Yard:
				Debug.Log ("click  Location.Yard");
				if (House.i != null && House.i.IsInHouse)
                {
                    House.i.EnterYard();
                }
                else
                {
                    House.OpenScene();
                }
                break;
            case Location.Street:
				Debug.Log ("click  Location.Street");
                // When this check reports a sick pet, the method returns before any scene change.
                if(Com.Zalsafen.Game.Manager.UserMgr.i.CheckCurPetSickAndHintWhenInMyHome())
                {
                    return;
                }
                if (House.i != null && House.i.IsInHouse)
                {
                    House.i.EnterStreet();
                }
                else if (Park.ins != null)
                {
                   
                        Park.ins.OnLeave();
                        StreetMgr.i.m_StartPlate = UserMgr.i.MyUserData.nPlate;
                        StateManager.GetInstance().SetState(StateManager.SceneState.Street);
                   
       
                }
                else
                {
                    StreetMgr.i.m_StartPlate = UserMgr.i.MyUserData.nPlate;
                    StateManager.GetInstance().SetState(StateManager.SceneState.Street);
                }
               
                break;
            case Location.Lobby:
				Debug.Log ("click  Location.Lobby");
				if (House.i != null && House.i.IsInHouse)
                {
                    House.i.EnterFloor1Lobby();
                }
                else
                {
                    //进入客厅更换客厅背景
                    WaitUI.i.SetShow(true);
                    UserMgr.i.curVisitUserId = UserMgr.i.MyUserId;
                    GameHelper.GetPaintMgr().IsWallFloorInited = false;
                    House.OpenScene();
                }
                break;
            case Location.Lobby2://二楼
                // Without a House instance this destination does nothing.
                if (House.i != null)
                {
                    // In the player's own room the player's level is checked against 45. In
                    // another's room the visited user's level is checked instead.
                    if (House.i.IsMyRoom && UserMgr.i.MyUserData.m_nLv<45)
                    {
                        TipMgr.i.Alert(string.Format( LocalLang.OPEN_SECOND_FLOOR_LV_LIMIT,45));
                    }
                    else if(!House.i.IsMyRoom && UserMgr.i.VisitData.m_nLv < 45)
                    {
                        TipMgr.i.Alert(LocalLang.OTHER_HSNNT_SECOND_FLOOR);
                    }
                    else
                    {
                        House.i.UpStairs();
                    }
                }
                break;
            case Location.Park:
                     Debug.Log("click  Location.Park");
                     // The park needs the player's own level to be at least 10. Otherwise only a
                     // hint is shown.
                     if (Com.Zalsafen.Game.Manager.UserMgr.i.MyUserData.m_nLv < 10)
                     {
                         TipMgr.i.Alert(string.Format(LocalLang.PARK_LEVEL_LIMIT_HINT, 10));
                     }
                     else
                     {
                         ParkLobbyUI.OpenUI();
                     }

                break;
            default:

                break;

        }
    }
    #endregion
}
