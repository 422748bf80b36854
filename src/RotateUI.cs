/*
 * Left and right buttons that change the paint manager's rotate angle. A click turns 5 degrees.
 * Holding a button over one second makes Update turn 0.5 degrees every frame until release, and
 * the click that follows is swallowed. Each step starts from the manager's current angle, and a
 * step that lands past the ±45° bounds is not applied.
 */
using UnityEngine;
using Com.Zalsafen.Game.Const;

public class RotateUI : MonoBehaviour
{
	[SerializeField]
	private GameObject left;

	[SerializeField]
	private GameObject right;

	float pressTime = 0;

	bool longPressed = false;

	public float gCurRotateAngle = 0f;

	RotateType rotateType = RotateType.None;

	public bool Act
	{
		set
		{
			if (value)
			{
				this.gameObject.SetActive(true);
				gCurRotateAngle = GameHelper.GetPaintMgr().GetRotateAngle();
			}
			else
			{
				this.gameObject.SetActive(false);
			}
		}
	}
		
	// Update is called once per frame
	void Update ()
	{
		// A pressTime of zero means no button is held.
		if (pressTime == 0)
			return;
		

		// The 0.5 degree step repeats each frame, so the turn speed depends on the frame rate.
		if(Time.realtimeSinceStartup - pressTime > 1.0f)
		{	longPressed = true;

			OnRotate(rotateType, 0.5f);
		}
	}

	void OnPressLeftRotate()
	{
		pressTime = Time.realtimeSinceStartup;

		rotateType = RotateType.Left;
	}

	void OnReleaseLeftRotate()
	{
		pressTime = 0f;
	}
	
	void OnClickLeftRotate()
	{
		// Consumes the click raised on release after a long press, so no extra 5 degree step is
		// added.
		if (longPressed)
		{
			longPressed = false;
			
			return;
		}		

		OnRotate(RotateType.Left, 5);
	}
	
	void OnRotate(RotateType type, float val)
	{	
		gCurRotateAngle = GameHelper.GetPaintMgr().GetRotateAngle();

		Com.Zalsafen.Common.Tool.DebugTool.Log(new object[]
		                              {
			"[RotateUI.OnRotate] now rotate angle : " + gCurRotateAngle
		});

		switch(type)
		{
		case RotateType.Left:
			
			gCurRotateAngle = gCurRotateAngle + val;		
			
			// Angles above 315 stand for small negative turns and pass. For example 42 + 5 = 47 is
			// rejected, and the manager keeps 42.
			if (gCurRotateAngle >= 45f && gCurRotateAngle <= 315f)
			{
				gCurRotateAngle = 45f;
				return;
			}
			
			break;
			
		case RotateType.Right:
			
			gCurRotateAngle = gCurRotateAngle - val;			
			
			// For example 2 - 5 = -3 passes, while 320 - 5 = 315 falls in the blocked range and is
			// rejected.
			if (gCurRotateAngle <= -45f || (gCurRotateAngle >= 45f && gCurRotateAngle <= 315f))
			{
				gCurRotateAngle = -45f;
				return;
			}			
			
			break;
		}

		GameHelper.GetPaintMgr().Rotate(gCurRotateAngle, type);
	}
	
	void OnPressRightRotate()
	{
		pressTime = Time.realtimeSinceStartup;
		
		rotateType = RotateType.Right;
	}
	
	void OnReleaseRightRotate()
	{
		pressTime = 0f;
	}
	
	void OnClickRightRotate()
	{
		if (longPressed)
		{
			longPressed = false;

			return;
		}	

		OnRotate(RotateType.Right, 5);
	}
}
