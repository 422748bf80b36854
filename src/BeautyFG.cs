/*
 * Turns touch input in the beauty scene into taps and horizontal movement. On finger down it
 * raycasts from the main camera and lets an ItemBase consume the press. Otherwise it hides the
 * info panel and starts a move whose velocity comes from the finger's distance to the screen
 * centre. While moving, finger motion keeps updating that velocity. On finger up, a tap on a
 * contestant opens its info, and any move stops with the AI reset to idle. Awake publishes the
 * instance as the static i, and Start needs BeautyScene.i to exist already.
 */
using UnityEngine;

[RequireComponent(typeof(FingerUpDetector))]
[RequireComponent(typeof(FingerMotionDetector))]
[RequireComponent(typeof(FingerDownDetector))]
public class BeautyFG : YxBaseFG
{
	public const float F_SCR_LEFT = 0.4f;
	public const float F_SCR_RIGHT = 0.6f;
	/// <summary>
	/// Divides the pixel offset from centre. For example, a screenWidth of 1024 gives about 227.6.
	/// </summary>
	public static float FPARAM = Com.Zalsafen.Common.Const.Constants.screenWidth/4.5f;
	
	private bool isMoving;
	public bool IsMoving{
		get { return isMoving; }
		set { isMoving = value; }
	}
	
	private float fVelocity;			// 速度，带符号
	public float FVelocity{
		get { return fVelocity; }
		set { 
			fVelocity = value; 
			// Zero or negative velocity means the finger is at or right of centre, which counts as
			// heading right.
			IsHeadingRight = fVelocity<=0;
		}
	}
	
	[HideInInspector]
	public bool IsHeadingRight = true;		// 移动方向，向右则为真
	[HideInInspector]
	public bool CanHeadRight = true;		// 触发左右，可前进标志
	[HideInInspector]
	public bool CanHeadLeft = true;		
	
	public Transform hDownTf;
	
	private static BeautyFG _i;
	public static BeautyFG i{
		get { return _i; }
	}
	
	private void Awake(){
		_i = this;
	}
	
	/// <summary>
	/// Start this instance. 启动场合
	/// </summary>
	public void Start ()
	{
		m_MainCamera = BeautyScene.i.mainCamera.camera;
		
		CheckEnable();
	}
	
	public override void  CheckEnable()
	{
		// ScreenRaycaster should be present and attached to the same object
		if (!GetComponent<ScreenRaycaster>() || !GetComponent<FingerUpDetector>() || !GetComponent<FingerDownDetector>() || !GetComponent<FingerMotionDetector>())
		{
			Com.Zalsafen.Common.Tool.DebugTool.LogWarning("缺少必须组件，无法启动");
			// Without all four components the handler disables itself.
			enabled = false;
		}
	}
	
	public override void  OnFingerDownImpl(FingerDownEvent e)
	{
		base.OnFingerDownImpl( e );
			
		Com.Zalsafen.Common.Tool.DebugTool.Log("[BeautyFG.OnFingerDownImpl]");
		
		RaycastHit hit;
		Ray ray = m_MainCamera.ScreenPointToRay( e.Position );
		// The hit result is ignored. On a miss hit.transform is null, so hDownTf is cleared and
		// the movement path still runs.
		Physics.Raycast( ray, out hit );
		hDownTf = hit.transform;
		
		if (hDownTf != null)
		{
			Com.Zalsafen.Common.Tool.DebugTool.Log("___finger down on 3d-Transform: " + hDownTf.name);
			
			ItemBase pItem = hDownTf.GetComponent<ItemBase>();
			// An ItemBase that returns true consumes the press, so the panel is not hidden and no
			// move starts.
			if( pItem != null && pItem.CallOnFingerDown( e ) )
			{
				return;
			}
			
			// 点到惊喜
			BeautyItem bi = hDownTf.GetComponent<BeautyItem> ();
			// Pressing a BeautyItem never starts a move. Its info is shown on finger up instead.
			if( bi != null )
			{
				BeautyUI.i.HideBeautyInfo();
				return;
			}
		}
		
		BeautyUI.i.HideBeautyInfo();
		
		// 准备移动
		if( !IsMoving )
		{
			IsMoving = true;
			// For example, with a width of 1024 and x at 200: (512-200)/227.6 is about 1.37,
			// fForward is about 0.55, and the velocity after multiplying by 7 is about 9.6.
			FVelocity = (Screen.width/2 - (int)e.Position.x)/FPARAM;
			
			// 计算出范围
			float fForward = FVelocity * F_SCR_LEFT;
			
			FVelocity *= 7;
			BeautyMgr.i.CallOnStartMove( fForward );
		}
	}
	
	public override void  OnFingerUpImpl(FingerUpEvent e)
	{
		base.OnFingerUpImpl (e);
			
		Com.Zalsafen.Common.Tool.DebugTool.Log("[BeautyFG.OnFingerUp]");
		
		RaycastHit hit;
		Ray ray = m_MainCamera.ScreenPointToRay( e.Position );
		Physics.Raycast( ray, out hit );
		Transform hUp = hit.transform;
		
		if (hUp != null)
		{
			Com.Zalsafen.Common.Tool.DebugTool.Log("___finger up on 3d-Transform: " + hUp.name);
		}
		
		if( hDownTf != null )
		{
			// Takes the hit object's grandparent, if any; only children of a "Unit" node count as
			// contestants.
			Transform home = hDownTf.parent != null ? hDownTf.parent.parent : null;
			
			// A tap counts only when press and release hit the same transform.
			if (hUp == hDownTf)
			{
			Com.Zalsafen.Common.Tool.DebugTool.Log("tap on : " + hDownTf.name);
				if( home != null && home.name.Contains ("Unit") )
				{
					string petUserId = hDownTf.name;
					Com.Zalsafen.Common.Tool.DebugTool.Log("点到房子", petUserId);
					Vector3 v3 = m_MainCamera.WorldToViewportPoint( hDownTf.position );
					float p = v3.x;
					p *= 1024;
					
					BeautyItem item = hDownTf.GetComponent<BeautyItem>();
					if( item != null )
					{
						item.SetDataAndShow( hDownTf.position );
					}
				}
			}
		}
		
		// 移动点到
		if( IsMoving )
		{
			IsMoving = false;
			// Stopping resets the AI to idle and reports a zero move.
			NAIUtils.SetState( BeautyScene.i.m_curAI, "stand", "stand_idle" );
			BeautyMgr.i.CallOnStartMove(0);
		}
		// Cleared so the next release cannot reuse a stale press target.
		hDownTf = null;
	}
	
	public override void  OnFingerMoveImpl(FingerMotionEvent e)
	{
		base.OnFingerMoveImpl (e);
		
		if( IsMoving )
		{
			FVelocity = (Screen.width/2 - (int)e.Position.x)/FPARAM;
			
			// 计算出范围
			float fForward = FVelocity * F_SCR_RIGHT;
			
			FVelocity *= 7;	// 调整速度值
			BeautyMgr.i.CallOnMoving( fForward );
		}
	}
}
