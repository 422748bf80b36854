/*
 * Runs the broad jump for the player's pet: Awake spawns and binds the pet, then each frame Update
 * ticks energy once a second, moves either the pet or the track, and steps the jump while
 * airborne. PreJump, DoDoubleJump and DoJumpAgain are public entry points, and results go out
 * through MiniGameLogic via UpdateRuntime, DoJumpEnd and SendJumpMsg. isStart gates all motion,
 * isJumping swaps the run speed for jumpSpeedX, isGetResult stops a second report in one attempt,
 * and isInBrake holds back the run and idle animations until the landing animation finishes.
 */
using UnityEngine;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Manager;

public class BroadJumpScene : MonoBehaviour 
{
	/// <summary>
	/// Set in Awake and cleared by CloseUI.
	/// </summary>
	private static BroadJumpScene _i;
	private int baseInterval = 1;
	public BaseCam mainCamera;
	public Transform petParent;
	public Transform track;
	private Transform broadJumper;
	private bool isStart;
	private float secondTimer;
	private Transform moveTarget;
	private float runSpeed;
	private bool isJumping;
	private bool isFalling;
	/// <summary>
	/// Jump and PreJump use three times this value, so the effective vertical acceleration is -120
	/// units per second squared.
	/// </summary>
	private float gravity = -40f;
	private bool isCanDoubleJump;
	private bool hasDoubleJumped;
	private float jumpSpeedX;
	private float jumpSpeedY;
	private float startJumpSpeedY;
	private float jumpHeight;
	private float jumpLength;
	/// <summary>
	/// Apex y including petY, set by PreJump; Jump offers the double jump only between 85% and 100%
	/// of it.
	/// </summary>
	private float maxJumpHeight;
	
	private MiniGameLogic logic;
	private bool isGetResult;
	
	private NNPetAI petAi;
	/// <summary>
	/// Set on landing, cleared by the EndJumpEndAnim callback.
	/// </summary>
	private bool isInBrake; // 是否正在进入结束动画

	public static BroadJumpScene i
	{
		get { return _i; }
	}

	public bool IsCanDoubleJump
	{
		set { isCanDoubleJump = value; }
		get { return isCanDoubleJump; }
	}

	public bool HasDoubleJumped
	{
		set { hasDoubleJumped = value; }
		get { return hasDoubleJumped; }
	}

    public static void OpenUI()
    {
        StateManager.GetInstance().SetState(StateManager.SceneState.BroadJump);
    }

    public static void CloseUI()
    {
        // Destroying the object triggers OnDestroy, which also closes BroadJumpUI.
        if (_i != null)
        {
            Destroy (_i.gameObject);
            _i = null;
        }
    }

    void OnDestroy()
    {
        BroadJumpUI.CloseUI();
    }

	void Awake()
	{
		_i = this;
		logic = GameBridge.logicMgr.GetLogic<MiniGameLogic>();

        logic.InitBroadJump();

        PetAICtrl.i.InitAI(AILocation.Jump, true);
        PetData petData = GlobalParameters.CurSelectedMyPetData;
        GameObject broadJumperGo = PetFactory.GeneratePetByData(petData, null, 1f, true, true);
        broadJumper = broadJumperGo.transform;

		broadJumper.transform.parent = petParent;

		// The pet is reparented under petParent, placed at local x -195 and turned 90 degrees
		// about y.
		broadJumper.localPosition = new Vector3(-195f, 0, 0f);
		broadJumper.localEulerAngles = new Vector3(0f, 90f, 0f);
		broadJumper.localScale = Vector3.one;
		
		petAi = broadJumperGo.GetComponent<NNPetAI>();
		petAi.mIsMyPet = true;
		petAi.basePetScript.mPetData = petData;
		petAi.ResetAI();
		PetAICtrl.i.Bind(petData.PetKey, broadJumperGo);
		petAi.basePetScript.enabled = false;
		
		GlobalParameters.Instance.ActCamera = mainCamera.transform;
	}

	void Start()
	{
		this.isStart = true;
		BroadJumpUI.OpenUI();
	}
	
	void Update ()
	{
		if (isStart)
		{
			secondTimer += Time.deltaTime;
			// The timer resets to zero rather than subtracting the interval, so any leftover
			// fraction of a second is dropped.
			if (secondTimer >= baseInterval)
			{
				secondTimer = 0;
				UpdatePerSecond();
			}
			
			Move();
			
			if (isJumping)
        	{
          		Jump();
        	}
		}
	}
	
	/// <summary>
	/// Starts a fresh attempt: clears all jump state, puts the track and pet back at the start x
	/// values from logic, and re-enables the jump button; DoJumpAgain reuses it.
	/// </summary>
	public void Init()
	{
		secondTimer = 0f;
		isStart = true;
		runSpeed = 0f;
		isJumping = false;
		isFalling = false;
		IsCanDoubleJump = false;
		hasDoubleJumped = false;
		jumpSpeedX = 0f;
		jumpSpeedY = 0f;
		startJumpSpeedY = 0f;
		jumpHeight = 0f;
		jumpLength = 0f;
		maxJumpHeight = 0f;
		isGetResult = false;
		
		NAIUtils.SetState(petAi, "stand", "stand_idle");
		
		Vector3 trackPos = track.localPosition;
		trackPos.x = logic.GetTrackInitPosX();
		track.localPosition = trackPos;
		
		Vector3 jumperPos = broadJumper.localPosition;
		jumperPos.x = logic.GetJumperInitPosX();
		broadJumper.localPosition = jumperPos;
		
		logic.SetUIJumpBtn(true);
		isInBrake = false;
	}
	
	// 再次飞跃
	public void DoJumpAgain()
	{
		Init();
	}
	
	private void UpdatePerSecond()
	{
		logic.UpdateEnergyPerSecond();
	}
	
	/// <summary>
	/// SetMoveTarget runs first because it can clear isStart, in which case the pet goes back to
	/// idle and nothing moves this frame.
	/// </summary>
	private void Move()
	{
		SetMoveTarget();
		
		if (!isStart)
		{
			NAIUtils.SetState(petAi, "stand", "stand_idle");
			return;
		}
		
		if (!isJumping)
		{
			runSpeed = MiniGameMgr.i.GetMoveSpeed();
			if (runSpeed > float.Epsilon && !isInBrake)			// 是否正在进入结束动画
			{
				float animSpeed = MiniGameMgr.i.GetAnimSpeed();
				NAIUtils.PlayAnim(petAi, "yd_run", animSpeed, null, null, true);
			}
		}
		else
		{
			runSpeed = jumpSpeedX;
		}

		// While the track is the target it slides opposite to the pet's travel, so the speed is
		// negated and track x decreases.
		if (moveTarget == track)
		{
			runSpeed = -runSpeed;
		}

		if(moveTarget != null)
		{
			Vector3 pos = moveTarget.localPosition;
			pos.x += runSpeed * Time.deltaTime;
			moveTarget.localPosition = pos;
		}
		
		if (!isGetResult)
		{
			if (moveTarget == track)
			{
				// 三尺线，还是要跳
				if (moveTarget.localPosition.x < logic.GetJumpEndX() && !isJumping)
				{
					// Reaching the jump-end x while still on the ground is a foul: motion stops
					// and a length of 0 is reported with a 1 second delay.
					DebugTool.Log("越线没有起跳!");
					isStart = false;
					DoJumpEnd(0f, 1f);
				}
			}
		}
	}
	
	/// <summary>
	/// Chooses what moves: the pet walks from minPetX up to middleX, then stays while the track
	/// scrolls between minTrackX and maxTrackX, then walks again up to maxPetX; past all of these,
	/// moveTarget is null and isStart goes false.
	/// </summary>
	private void SetMoveTarget()
	{
		float petLocalX = broadJumper.localPosition.x;
		float trackLocalX = track.localPosition.x;
		
		if (petLocalX >= MiniGameMgr.i.minPetX && petLocalX < MiniGameMgr.i.middleX)
		{
			moveTarget = broadJumper;
		}
		else if (petLocalX >= MiniGameMgr.i.middleX && trackLocalX > MiniGameMgr.i.minTrackX && trackLocalX <= MiniGameMgr.i.maxTrackX)
		{
			moveTarget = track;
		}
		else if (trackLocalX <= MiniGameMgr.i.maxTrackX && petLocalX < MiniGameMgr.i.maxPetX)
		{
			moveTarget = broadJumper;
		}
		else
		{
			// 狗超过了
			isStart = false;
			moveTarget = null;
		}
	}
	
	private void Jump()
  	{
		Vector3 pPos = broadJumper.localPosition;
		// Vertical speed drops by 120 times deltaTime each frame, then y moves by the updated
		// speed times deltaTime plus the half-acceleration term.
		jumpSpeedY += gravity * 3f * Time.deltaTime;
		float length = jumpSpeedY * Time.deltaTime + 0.5F * gravity * 3f * Time.deltaTime * Time.deltaTime;
		pPos.y += length;
		
		if (pPos.y >= MiniGameMgr.i.petY)
		{
			if(!hasDoubleJumped)
			{
				// Example: petY 0 and maxJumpHeight 15 give a window from 12.75 to 15, during
				// which the double-jump flag is shown.
				if(pPos.y >= maxJumpHeight * 0.85f && pPos.y <= maxJumpHeight)
				{
					IsCanDoubleJump = true;
					BroadJumpUI.i.flag.SetActive(true);
				}
				else
				{
					IsCanDoubleJump = false;
					BroadJumpUI.i.flag.SetActive(false);
				}
			}

			// While airborne past the jump-end x, the live distance is pushed every frame.
			if (Mathf.Abs(track.localPosition.x) > Mathf.Abs(logic.GetJumpEndX()))
			{
				float trackLocalX = track.localPosition.x;
				float petLocalx = broadJumper.localPosition.x;
				// Distance is the track's offset from the zero-length x plus the pet's offset from
				// its middle x, in meters; offsets 300 and 20 with 100 per meter give 3.2.
				float runLong = (Mathf.Abs(trackLocalX - logic.GetZeroLengthX()) + Mathf.Abs(petLocalx - logic.GetPetMiddleX())) / logic.GetPerMeterLength();
				logic.UpdateRuntime(runLong);
			}
		}
		else
		{
			AudioFactory.i.PlaySound("Audio/Sound/broadjump_down", false);
			pPos.y = MiniGameMgr.i.petY;
			// Landing: y is clamped to petY, the jump ends, and the brake-end animation plays with
			// EndJumpEndAnim as its callback.
			isJumping = false;
			
			logic.SetUIJumpBtn(true);

			// 进入结束动画
			isInBrake = true;
			Debug.Log("NAIUtils.PlayAnim NAIAnimConst.ANIM_YD_BRAKE !");
			NAIUtils.PlayAnim(petAi, "yd_brake_end", 1f, EndJumpEndAnim, null, true);
				
			if (!isGetResult)
			{
				// 不允许跳过三尺线
				if (track.localPosition.x <= logic.GetJumpEndX() - 10)
				{
					// Only a landing with track x at least 10 below the jump-end x yields a
					// result; isGetResult keeps it to a single report.
					logic.SetUIJumpBtn(false);
					isGetResult = true;

					float trackLocalX = track.localPosition.x;
					float petLocalx = broadJumper.localPosition.x;
					float runLong = (Mathf.Abs(trackLocalX - logic.GetZeroLengthX()) + Mathf.Abs(petLocalx - logic.GetPetMiddleX())) / logic.GetPerMeterLength();
					// Rounded to two decimals, halves away from zero: 3.455 becomes 3.46.
					float round = (float)System.Math.Round(runLong, 2, System.MidpointRounding.AwayFromZero);
					runLong = round;
					Debug.Log("jumpLength : " + runLong);
					
					logic.UpdateRuntime(runLong);
					DoJumpEnd(runLong, 2f);

					MiniGameDto dto = GameTool.GetDto<MiniGameDto>();
					dto.gameId = 5;
					dto.userId = UserMgr.i.MyUserId;
					dto.jumpLength = runLong;
					logic.SendJumpMsg(dto);
				}
			}
		}
	
		broadJumper.localPosition = pPos;
		UpdatePetShadow();
	}
	
	public void PreJump(float jumpSpeedX)
	{
		// Horizontal speed is 75% of the value passed in. With an upward speed of 60, t to the
		// apex is 60 / 120 = 0.5 s and the rise is 60 * 0.5 - 60 * 0.25 = 15.
		this.jumpSpeedX = 0.75f * jumpSpeedX;
		jumpSpeedY = MiniGameMgr.i.GetJumpSpeed();
		startJumpSpeedY = jumpSpeedY;
		isJumping = true;
		
		float t = jumpSpeedY / Mathf.Abs(gravity * 3f);
		maxJumpHeight = jumpSpeedY*t + 0.5F*gravity*3f*t*t;
		maxJumpHeight += MiniGameMgr.i.petY;
		Debug.Log("maxJumpHeight : " + maxJumpHeight);
		
		// 2t is the whole flight time and is handed to EndJumpAnim as its callback parameter.
		NAIUtils.PlayAnim(petAi, "yd_brake_start", 1f, EndJumpAnim, 2f * t, true);
	}

	private void EndJumpAnim(NAICallbackDelegateParam param)
	{
		float t = (float)param.param;
		Debug.Log("EndJumpAnim t : " + t);
		// Plays the loop at a rate of 1/t, so a flight of 1 s plays it at normal speed.
		NAIUtils.PlayAnim(param.pet, "yd_brake_loop", 1f / t, null, null, true);
	}
	
	private void EndJumpEndAnim(NAICallbackDelegateParam param)
	{
		isInBrake = false;
	}
	
	private void DoJumpEnd(float length, float delay)
	{
		// While the landing animation plays, the switch to idle is left out here.
		if (isInBrake)
		{
			// 等进入降落动画后再切回站立状态
		}
		else
		{
			NAIUtils.SetState(petAi, "stand", "stand_idle");
		}

		logic.DoJumpEnd(length, delay);
	}
	// 二段跳
	public void DoDoubleJump(int yPer, int xPer)
    {
		Debug.Log("yPer : " + yPer);
		Debug.Log("xPer : " + xPer);
		
		// Example: xPer 20 multiplies horizontal speed by 1.7; yPer 10 adds 90% of the launch
		// speed to the current vertical speed.
		jumpSpeedX *= 1.5f + xPer / 100f;
		jumpSpeedY += startJumpSpeedY * (0.8f + yPer / 100f);
		hasDoubleJumped = true;
		IsCanDoubleJump = false;
		BroadJumpUI.i.flag.SetActive(false);
		
		// Takes the positive root of h + v t + g t² / 2 = 0 with gravity, the new vertical speed
		// and the height above petY, and uses it as the animation parameter.
		float t = (-jumpSpeedY - Mathf.Sqrt(jumpSpeedY * jumpSpeedY - 2f * gravity * (broadJumper.localPosition.y - MiniGameMgr.i.petY)))/gravity;
		NAIUtils.PlayAnim(petAi, "yd_brake_start", 1f, EndJumpAnim, t, true);
    }
	
	private void UpdatePetShadow()
	{
		if (broadJumper != null)
		{
			PetModelCtrl model = broadJumper.GetComponent<PetModelCtrl>();
			if(model != null)
			{
				Transform ts = model.mTfShadow;
				Vector3 pos = ts.position;
				// Pins the shadow at world y 0.1 so it stays on the ground while the pet is in the
				// air.
				pos.y = 0.1f;
				ts.position = pos;
			}
		}
	}
}
