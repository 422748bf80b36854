/*
 * Moves the selected paint item with four arrow buttons through the paint manager. A press records
 * its time and sets the button's held flag. Once a button has been held for more than half a
 * second, Update calls OnLongPress on every frame, moving the item by 1 each time. A click moves
 * the item by 10, unless it follows a long-press release or a failed long-press move; then it only
 * clears the state. Each handler receives the touched button object.
 */
using UnityEngine;
using System.Collections.Generic;
using Com.Zalsafen.Game.Const;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Game.UI;

public class MoveUI :YxBaseUI
{
	[SerializeField]private GameObject     up;
	[SerializeField]private GameObject     down;
	[SerializeField]private GameObject     left;
	[SerializeField]private GameObject     right;
	
	/// <summary>
	/// Start time of the current press for each button, taken from RealTime.time; Update compares
	/// it against a 0.5 second threshold.
	/// </summary>
	private Dictionary<GameObject, float> pressTimeDic = new Dictionary<GameObject, float>();
	/// <summary>
	/// Whether each button is currently held; AnyPressedObject returns the first key whose value is
	/// true.
	/// </summary>
	private Dictionary<GameObject, bool> pressFlagDic = new Dictionary<GameObject, bool>();

    private MoveDirection curSelectDirection;
    private bool gReleaseFlag = false;

    /// <summary>
    /// Result of the last long-press move; a false value makes the next click reset state instead
    /// of moving.
    /// </summary>
    private bool gMoveSucess = true;

	public bool Act {
		set {
			if(value)
				UnityTools.SetActive(true,gameObject);
			else
				UnityTools.SetActive(false,gameObject);
		}
	}
	
	void Start ()
	{
		Act = true;
	}
	
	/// <summary>
	/// Returns the first held button in dictionary order, or null when none is held or nothing has
	/// been pressed yet.
	/// </summary>
	private GameObject AnyPressedObject{
		get {
			foreach(KeyValuePair<GameObject,bool> pair in pressFlagDic)
			{
				if(pair.Value) return pair.Key;
			}
			return null;
		}
	}
	
	void Update ()
	{
		// Example: a press at 3.0 means that at time 3.6 the check 3.1 > 3.0 holds, so OnLongPress
		// runs on every frame while the button stays down.
		if( AnyPressedObject!=null && RealTime.time-0.5f > pressTimeDic[AnyPressedObject]) {
			OnLongPress (AnyPressedObject);
		}
	}

	private void OnClickFunc(GameObject go)
	{
        // When a long press has set a direction and a release has been seen, this click only
        // clears the long-press state, so the item is not also moved by 10.
        if (curSelectDirection != MoveDirection.None && gReleaseFlag)
        {
            gReleaseFlag = false;
            curSelectDirection = MoveDirection.None;
            return;
        }

        // After a failed long-press move, the click restores gMoveSucess and clears the state
        // without moving.
        if (!gMoveSucess)
        {
            gMoveSucess = true;
            gReleaseFlag = false;
            curSelectDirection = MoveDirection.None;
            return;
        }
        if (go == up)
        {
            GameHelper.GetPaintMgr().MovePaintItem(MoveDirection.Forward, 10f);
        }
        else if (go == down)
        {
            GameHelper.GetPaintMgr().MovePaintItem(MoveDirection.Back, 10f);
        }
        else if (go == left)
        {
            GameHelper.GetPaintMgr().MovePaintItem(MoveDirection.Left, 10f);
        }
        else if (go == right)
        {
            GameHelper.GetPaintMgr().MovePaintItem(MoveDirection.Right, 10f);
        }
	}

    private void OnLongPress(GameObject go)
    {
        if (go == up)
        {
            curSelectDirection = MoveDirection.Forward;
        }
        else if (go == down)
        {
            curSelectDirection = MoveDirection.Back;
        }
        else if (go == left)
        {
            curSelectDirection = MoveDirection.Left;
        }
        else if (go == right)
        {
            curSelectDirection = MoveDirection.Right;
        }
          
        // A button that matches none of the four leaves any earlier direction unchanged, so that
        // direction is moved again.
        if (curSelectDirection != MoveDirection.None)
        {
            gMoveSucess = GameHelper.GetPaintMgr().MovePaintItem(curSelectDirection, 1f);
        }     
    }

	private void OnPressFunc(GameObject go)
	{
	    float curr = RealTime.time;
		pressFlagDic[go] = true;
		pressTimeDic[go] = curr;
	}

	private void OnReleaseFunc(GameObject go)
	{
        pressFlagDic[go] = false;
        // Only the four arrow buttons set gReleaseFlag, which OnClickFunc uses to tell a release
        // after a long press from a plain click.
        if (go == up||go == down||go == left||go == right)
        {
            gReleaseFlag = true;
            return;
        }
	}
}
