/*
 * Turns touch gestures on a room pet into AI states, positions and bathing effects. OnFingerDown
 * decides whether a press may be a drawn gesture; OnDragStart then either reads the drag direction
 * at once through CheckNoGesture or enables the point-cloud recognizer and defers that check,
 * which OnDrag runs once after 1500 ms. Taps and double taps pick reactions by body part and
 * current action type, and ClickPlayActionEnd resumes the behavior named for each. CanTouch and
 * repeated UI checks gate most handlers, and OnFingerMove only drives bathing particles.
 */
using System;
using UnityEngine;
using Com.Zalsafen.Common;
using Com.Zalsafen.Common.Tool;

public class RoomPetEventHandler : PetEventHandler
{
	/// <summary>
	/// Environment.TickCount in milliseconds at the last finger down, compared in OnDrag against a
	/// 1500 ms window.
	/// </summary>
	private int lasDownTickCount;

	/// <summary>
	/// Set per press in OnFingerDown: true when this press may be a drawn gesture.
	/// </summary>
	private bool isStartFromHead;
	
	/// <summary>
	/// Keeps the deferred CheckNoGesture to one run per press; cleared in OnFingerDown.
	/// </summary>
	private bool hasCheckDrag;

	/// <summary>
	/// Body part and total drag movement stored in OnDragStart for the deferred check in OnDrag.
	/// </summary>
	private PetLocEnum loc;

	private Vector2 totalMove;

	private bool mIsTouching;

	/// <summary>
	/// param.param is an object array of {reaction name, follow-up behavior}. If the pet's current
	/// behavior no longer carries the reaction's name, something else has taken over and the
	/// callback does nothing; otherwise the pet returns to the plain "ai" state and plays the
	/// follow-up, e.g. {"zl_bark", "zl_ai"} resumes zl_ai.
	/// </summary>
	private void ClickPlayActionEnd(NAICallbackDelegateParam param)
	{
		object[] _param = param.param as object[];
		string behavior = _param[0] as string;
		string next = _param[1] as string;
		if (param.pet.curPetAIParam.curPlayBehavior.name != behavior)
		{
			return;
		}
		NAIUtils.SetState(param.pet, "ai", string.Empty, null, null);
		NAIUtils.PlayBehavior(param.pet, next, null, null);
	}

	/// <summary>
	/// After CanTouch passes, a tap selects the pet, may open or reset the interaction panel, then
	/// starts a reaction chosen by body part and current action type, each under "humer_opt" with
	/// isPlayHumerAction set and ClickPlayActionEnd as callback.
	/// </summary>
	public override void OnTap(NNPetAI pet, PetLocEnum loc)
	{
		base.OnTap(pet, loc);

		if (!CanTouch(pet))
		{
			return;
		}

		// Selection happens before the guard below, so a pet that gets no reaction is still made
		// current.
		PetAICtrl.i.CurrPetAI = pet;

		// Tapping your own pet while the open interaction panel belongs to another pair resets
		// that panel.
		if (pet.mPetData.IsMy && InterUI.i != null && !InterUI.i.BelongToCurInterMy(pet))
		{
			InterUI.i.Reset();
		}

		// 如果在洗澡界面，则不调出粑粑界面。
		if (BatheUI.i == null)
		{
			UIParent.GetUI<MainUI>().petsUI.dogData = pet.basePetScript.mPetData;
		}

		// Tapping the other pet outside bathing opens the interaction panel between the player's
		// pet and it.
		if (PetAICtrl.i.OtherPetAI == pet && BatheUI.i == null)
		{
			InterUI.Open(PetAICtrl.i.MyPetAI, pet, true);
		}

		// No reaction without a current action, during an interaction action, or while the AI is
		// "dress".
		if (pet.curPetAIParam == null || pet.curPetAIParam.curPlayAction == null || pet.curPetAIParam.curPlayAction.actionType == NEActionType.INTER || pet.curPetAIParam.ai.name == "dress")
		{
			DebugTool.Log(new object[]
			             {
				"return"
			});
			return;
		}
		pet.preAITime = Time.realtimeSinceStartup;

		if (pet.isMoving)
		{
			pet.ForceStop("ai");
		}

		switch (loc)
		{
			case PetLocEnum.Head:
			{
				if (pet.curPetAIParam.curPlayAction.actionType == NEActionType.STAND
				    || pet.curPetAIParam.curPlayAction.actionType == NEActionType.MOVE)
				{
					// 如果是爬到木头上
					if (pet.curPetAIParam.curPlayAction.name == "zl_papingmu")
					{
						pet.isPlayHumerAction = true;
						NAIUtils.SetState(pet, "humer_opt", "zl_renli_hougulu", ClickPlayActionEnd,
						                  new object[] { "zl_renli_hougulu", "zl_ai" });
					}
					else
					{
						// Zero picks zl_shakehead; any other value picks zl_bark.
						int act = CommonUtils.GetRandomInt(0, 2);
						if (act == 0)
						{
							pet.isPlayHumerAction = true;
							NAIUtils.SetState(pet, "humer_opt", "zl_shakehead", ClickPlayActionEnd,
							                  new object[] { "zl_shakehead", "zl_ai" });
						}
						else
						{
							pet.isPlayHumerAction = true;
							NAIUtils.SetState(pet, "humer_opt", "zl_bark", ClickPlayActionEnd, new object[] { "zl_bark", "zl_ai" });
						}
					}
				}
				else if (pet.curPetAIParam.curPlayAction.actionType == NEActionType.SIT)
				{
					// Values 0 to 4 each map to one reaction; any other value falls back to
					// dz_htnbz_r, the same as 4.
					int rand = CommonUtils.GetRandomInt(0, 5);
					if (rand == 0)
					{
						pet.isPlayHumerAction = true;
						NAIUtils.SetState(pet, "humer_opt", "dz_bark", ClickPlayActionEnd, new object[] { "dz_bark", "dz_ai" });
					}
					else if (rand == 1)
					{
						pet.isPlayHumerAction = true;
						NAIUtils.SetState(pet, "humer_opt", "dz_waitou_l", ClickPlayActionEnd, new object[] { "dz_waitou_l", "dz_ai" });
					}
					else if (rand == 2)
					{
						pet.isPlayHumerAction = true;
						NAIUtils.SetState(pet, "humer_opt", "dz_taishou_r", ClickPlayActionEnd, new object[] { "dz_taishou_r", "dz_ai" });
					}
					else if (rand == 3)
					{
						pet.isPlayHumerAction = true;
						NAIUtils.SetState(pet, "humer_opt", "dz_htnbz_l", ClickPlayActionEnd, new object[] { "dz_htnbz_l", "dz_ai" });
					}
					else if (rand == 4)
					{
						pet.isPlayHumerAction = true;
						NAIUtils.SetState(pet, "humer_opt", "dz_htnbz_r", ClickPlayActionEnd, new object[] { "dz_htnbz_r", "dz_ai" });
					}
					else
					{
						pet.isPlayHumerAction = true;
						NAIUtils.SetState(pet, "humer_opt", "dz_htnbz_r", ClickPlayActionEnd, new object[] { "dz_htnbz_r", "dz_ai" });
					}

				}
				else if (pet.curPetAIParam.curPlayAction.actionType == NEActionType.GET_DOWN)
				{
					// Reactions from GET_DOWN resume px_idle rather than an _ai behavior.
					pet.isPlayHumerAction = true;
					NAIUtils.SetState(pet, "humer_opt", "px_tianpingmu", ClickPlayActionEnd, new object[]
					                  {
						"px_tianpingmu",
						"px_idle"
					});
				}
			}

				break;

			// Side-of-head taps play the opposite-side stroke: HeadL gives zl_mohead_r and HeadR
			// gives zl_mohead_l; during zl_papingmu nothing plays.
			case PetLocEnum.HeadL:
			{
				if (pet.curPetAIParam.curPlayAction.actionType == NEActionType.STAND
				    || pet.curPetAIParam.curPlayAction.actionType == NEActionType.MOVE)
				{
					// 如果是爬到木头上
					if (pet.curPetAIParam.curPlayAction.name == "zl_papingmu")
					{
					}
					else
					{
						pet.isPlayHumerAction = true;
						NAIUtils.SetState(pet, "humer_opt", "zl_mohead_r", this.ClickPlayActionEnd,
						                  new object[] { "zl_mohead_r", "zl_ai" });
					}
				}
				else if (pet.curPetAIParam.curPlayAction.actionType == NEActionType.SIT)
				{
					pet.isPlayHumerAction = true;
					NAIUtils.SetState(pet, "humer_opt", "dz_waitou_l", ClickPlayActionEnd, new object[] { "dz_waitou_l", "dz_ai" });
				}
				else if (pet.curPetAIParam.curPlayAction.actionType == NEActionType.GET_DOWN)
				{
					pet.isPlayHumerAction = true;
					NAIUtils.SetState(pet, "humer_opt", "px_tianpingmu", ClickPlayActionEnd, new object[]
					                  {
						"px_tianpingmu",
						"px_idle"
					});
				}
			}
				break;

			case PetLocEnum.HeadR:
			{
				if (pet.curPetAIParam.curPlayAction.actionType == NEActionType.STAND
				    || pet.curPetAIParam.curPlayAction.actionType == NEActionType.MOVE)
				{
					// 如果是爬到木头上
					if (pet.curPetAIParam.curPlayAction.name == "zl_papingmu")
					{
					}
					else
					{
						pet.isPlayHumerAction = true;
						NAIUtils.SetState(pet, "humer_opt", "zl_mohead_l", this.ClickPlayActionEnd,
						                  new object[] { "zl_mohead_l", "zl_ai" });
					}
				}
				else if (pet.curPetAIParam.curPlayAction.actionType == NEActionType.SIT)
				{
					pet.isPlayHumerAction = true;
					NAIUtils.SetState(pet, "humer_opt", "dz_waitou_r", ClickPlayActionEnd, new object[] { "dz_waitou_r", "dz_ai" });

				}
				else if (pet.curPetAIParam.curPlayAction.actionType == NEActionType.GET_DOWN)
				{
					pet.isPlayHumerAction = true;
					NAIUtils.SetState(pet, "humer_opt", "px_tianpingmu", ClickPlayActionEnd, new object[]
					                  {
						"px_tianpingmu",
						"px_idle"
					});
				}
			}
				break;

			case PetLocEnum.LegL:
			case PetLocEnum.FootL:
			{
				if (pet.curPetAIParam.curPlayAction.actionType == NEActionType.STAND
				    || pet.curPetAIParam.curPlayAction.actionType == NEActionType.MOVE)
				{
					// Values up to 80 give zl_shoutui_l and higher ones zl_paokeng, so the leg
					// reaction is the more common result.
					int value = CommonUtils.GetRandomInt(0, 100);
					if (value <= 80)
					{
						pet.isPlayHumerAction = true;
						NAIUtils.SetState(pet, "humer_opt", "zl_shoutui_l", this.ClickPlayActionEnd,
						                  new object[] { "zl_shoutui_l", "zl_ai" });
					}
					else
					{
						pet.isPlayHumerAction = true;
						NAIUtils.SetState(pet, "humer_opt", "zl_paokeng", this.ClickPlayActionEnd,
						                  new object[] { "zl_paokeng", "zl_ai" });
					}
				}
				else if (pet.curPetAIParam.curPlayAction.actionType == NEActionType.SIT)
				{
					pet.isPlayHumerAction = true;
					NAIUtils.SetState(pet, "humer_opt", "dz_taishou_l", ClickPlayActionEnd, new object[] { "dz_taishou_l", "dz_ai" });
				}
			}
				break;

			case PetLocEnum.LegR:
			case PetLocEnum.FootR:
			{
				if (pet.curPetAIParam.curPlayAction.actionType == NEActionType.STAND
				    || pet.curPetAIParam.curPlayAction.actionType == NEActionType.MOVE)
				{
					int value = CommonUtils.GetRandomInt(0, 100);
					if (value <= 80)
					{
						pet.isPlayHumerAction = true;
						NAIUtils.SetState(pet, "humer_opt", "zl_shoutui_r", this.ClickPlayActionEnd,
						                  new object[] { "zl_shoutui_r", "zl_ai" });
					}
					else
					{
						pet.isPlayHumerAction = true;
						NAIUtils.SetState(pet, "humer_opt", "zl_paokeng", this.ClickPlayActionEnd,
						                  new object[] { "zl_paokeng", "zl_ai" });
					}
				}
				else if (pet.curPetAIParam.curPlayAction.actionType == NEActionType.SIT)
				{
					pet.isPlayHumerAction = true;
					NAIUtils.SetState(pet, "humer_opt", "dz_taishou_r", ClickPlayActionEnd, new object[] { "dz_taishou_r", "dz_ai" });
				}
			}
				break;

			// Body taps give zl_bandun when standing or moving, or a random left or right dz_htnbz
			// when sitting.
			case PetLocEnum.Body:
			{
				if (pet.curPetAIParam.curPlayAction.actionType == NEActionType.STAND
				    || pet.curPetAIParam.curPlayAction.actionType == NEActionType.MOVE)
				{
					pet.isPlayHumerAction = true;
					NAIUtils.SetState(pet, "humer_opt", "zl_bandun", this.ClickPlayActionEnd,
					                  new object[] { "zl_bandun", "zl_ai" });
				}
				else if (pet.curPetAIParam.curPlayAction.actionType == NEActionType.SIT)
				{
					// Random.Range with int arguments excludes the max, so this yields 0 or 1: an
					// even left/right split.
					if (UnityEngine.Random.Range(0, 2) == 0)
					{
						pet.isPlayHumerAction = true;
						NAIUtils.SetState(pet, "humer_opt", "dz_htnbz_l", ClickPlayActionEnd, new object[] { "dz_htnbz_l", "dz_ai" });
					}
					else
					{
						pet.isPlayHumerAction = true;
						NAIUtils.SetState(pet, "humer_opt", "dz_htnbz_r", ClickPlayActionEnd, new object[] { "dz_htnbz_r", "dz_ai" });
					}
				}
			}
				break;

			// Hip and tail react only while standing or moving; other action types, including SIT
			// for Tail, leave the pet as it is.
			case PetLocEnum.Hip:
			{
				if (pet.curPetAIParam.curPlayAction.actionType == NEActionType.STAND
				    || pet.curPetAIParam.curPlayAction.actionType == NEActionType.MOVE)
				{
					pet.isPlayHumerAction = true;
					NAIUtils.SetState(pet, "humer_opt", "zl_shakehip", this.ClickPlayActionEnd,
					                  new object[] { "zl_shakehip", "zl_ai" });
				}
			}
				break;

			case PetLocEnum.Tail:
			{
				if (pet.curPetAIParam.curPlayAction.actionType == NEActionType.STAND
				    || pet.curPetAIParam.curPlayAction.actionType == NEActionType.MOVE)
				{
					pet.isPlayHumerAction = true;
					NAIUtils.SetState(pet, "humer_opt", "zl_zhuiweiba", this.ClickPlayActionEnd,
					                  new object[] { "zl_zhuiweiba", "zl_ai" });
				}
				else if (pet.curPetAIParam.curPlayAction.actionType == NEActionType.SIT)
				{
				}
			}
				break;

			case PetLocEnum.Nose:
			{
				if (pet.curPetAIParam.curPlayAction.actionType == NEActionType.STAND
				    || pet.curPetAIParam.curPlayAction.actionType == NEActionType.MOVE)
				{
					// 如果是爬到木头上
					if (pet.curPetAIParam.curPlayAction.name == "zl_papingmu")
					{
					}
					else
					{
						pet.isPlayHumerAction = true;
						NAIUtils.SetState(pet, "humer_opt", "zl_dapenti", ClickPlayActionEnd, new object[] { "zl_dapenti", "zl_ai" });
					}
				}
				else if (pet.curPetAIParam.curPlayAction.actionType == NEActionType.SIT)
				{
					pet.isPlayHumerAction = true;
					NAIUtils.SetState(pet, "humer_opt", "dz_dapenti", ClickPlayActionEnd, new object[] { "dz_dapenti", "zl_ai" });
				}
			}
				break;
			case PetLocEnum.EyeL:
			case PetLocEnum.EyeR:
			{
				if (pet.curPetAIParam.curPlayAction.actionType == NEActionType.STAND
				    || pet.curPetAIParam.curPlayAction.actionType == NEActionType.MOVE)
				{
					if (pet.curPetAIParam.curPlayAction.name == "zl_papingmu")
					{
					}
					else
					{
						pet.isPlayHumerAction = true;
						NAIUtils.SetState(pet, "humer_opt", "zl_shakehead", ClickPlayActionEnd, new object[]{"zl_shakehead", "zl_ai"});
					}
				}
			}
				break;
		}
	}

	/// <summary>
	/// Same gates as OnTap, but a moving pet is only stopped and gets no reaction. During the
	/// "feed" behavior, the feed command's target decides what ends: a FoodPot ends eating and any
	/// other non-null target ends drinking. Only a double tap on Back then plays zl_houkongfan, set
	/// under "ai" rather than "humer_opt" and without isPlayHumerAction.
	/// </summary>
	public override void OnDoubleTap(NNPetAI pet, PetLocEnum loc)
	{
		base.OnDoubleTap(pet, loc);

		if (!CanTouch(pet))
		{
			return;
		}

		PetAICtrl.i.CurrPetAI = pet;

		if (pet.curPetAIParam == null || pet.curPetAIParam.curPlayAction == null || pet.curPetAIParam.curPlayAction.actionType == NEActionType.INTER || pet.curPetAIParam.ai.name == "dress")
		{
			DebugTool.Log(new object[]
			             {
				"return"
			});
			return;
		}

		if (pet.isMoving)
		{
			pet.ForceStop("ai");
			return;
		}
		pet.preAITime = Time.realtimeSinceStartup;
		if (pet.curPetAIParam.curPlayBehavior.name == "feed")
		{
			NAICmdBase cmd = NAICmdMgr.i.GetAICmd(pet, "feed");
			if (cmd.target != null)
			{
				if (cmd.target is FoodPot)
				{
					FoodPot foodPot = cmd.target as FoodPot;
					pet.EndEat();
				}
				else
				{
					WaterPot wp = cmd.target as WaterPot;
					pet.EndDrink();
				}
			}
		}
		else if (pet.isMoving)
		{
			pet.ForceStop("ai");
			return;
		}

		switch (loc)
		{
			case PetLocEnum.Back:
			{
				NAIUtils.SetState(pet, "ai", "zl_houkongfan", this.ClickPlayActionEnd, new object[] { "zl_houkongfan", "zl_ai" });
			}
				break;
		}
	}


	/// <summary>
	/// Any one of gift dog, train mode, open mirror UI, interaction mode or yard play is enough to
	/// refuse touch reactions.
	/// </summary>
	private bool CanTouch(NNPetAI pet)
	{
		if (pet.GiftDog)
		{
			return false;
		}

		if (GlobalParameters.IsTrainMode)
		{
			return false;
		}
		
		if (MagicalMirrorUI.i != null)
		{
			return false;
		}
		
		if (GlobalParameters.IsInterMode)
		{
			return false;
		}

		if (pet.IsPlayInYard)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// For a possible gesture, drag events in the first 1500 ms after finger down are dropped so
	/// the recognizer can read the stroke; the first event after that runs CheckNoGesture once with
	/// the stored loc and totalMove and returns. E.g. down at tick 10000: a drag at 11200 is
	/// dropped, one at 11600 runs the check. Later events, and every event of other presses, move
	/// the pet to the finger only during zl_linqi_loop and when neither bathing nor touching.
	/// </summary>
	public override void OnDrag(NNPetAI pet, PetLocEnum loc, Vector3 v, DragGesture gesture)
	{
		if (!CanTouch(pet))
		{
			return;
		}

		if (GlobalParameters.IsTrainMode)
		{
			return;
		}

		if (isStartFromHead && Environment.TickCount < lasDownTickCount + 1500)
		{
			return;
		}
		else if (isStartFromHead && !hasCheckDrag)
		{
			// 如果时间到了，则检测。
			hasCheckDrag = true;
			CheckNoGesture(pet, totalMove, this.loc, gesture);
			return;
		}

		if (BatheUI.i != null)
		{
			return;
		}

		if (pet.isTouch)
		{
			return;
		}


		pet.preAITime = Time.realtimeSinceStartup;

		if (pet.curPetAIParam != null && pet.curPetAIParam.curPlayAction != null && pet.curPetAIParam.curPlayAction.name == "zl_linqi_loop")
		{
			UpdatePosition(pet, gesture);
		}
	}

	/// <summary>
	/// A press counts as a possible gesture only on a head-area part of the player's own pet, and
	/// only in train mode or when that pet has active gesture data.
	/// </summary>
	public override void OnFingerDown(NNPetAI ai, PetLocEnum loc)
	{
		base.OnFingerDown(ai, loc);
		isStartFromHead = IsFormGesture(loc) && ai.mPetData.IsMy && (GlobalParameters.IsTrainMode || ai.mPetData.HasActiveGestureData);
		hasCheckDrag = false;
		lasDownTickCount = Environment.TickCount;
	}
	
	/// <summary>
	/// Head-area parts: head and its sides, both ears, both eyes and the nose.
	/// </summary>
	private bool IsFormGesture(PetLocEnum loc)
	{
		PetLocEnum[] locs = new PetLocEnum[]
		{PetLocEnum.Head, PetLocEnum.HeadL, PetLocEnum.HeadR, PetLocEnum.EarL, PetLocEnum.EarR, PetLocEnum.EyeL, PetLocEnum.EyeR, PetLocEnum.Nose};
		foreach (PetLocEnum l in locs)
		{
			if (l == loc)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// For a possible gesture the recognizer on the room foreground is enabled before the gates
	/// below, so it starts even in train mode. Past the gates, loc and the drag's TotalMove are
	/// stored for the deferred check, and ordinary presses have their direction read at once.
	/// </summary>
	public override void OnDragStart(NNPetAI pet, PetLocEnum loc, GameObject obj, DragGesture gesture)
	{
		if (isStartFromHead)
		{
			PointCloudRegognizer pcr = House.i.roomFg.transform.GetComponent<PointCloudRegognizer>();
			if (pcr != null)
			{
				pcr.enabled = isStartFromHead;
			}
		}

		if (GlobalParameters.IsTrainMode)
		{
			return;
		}
		
		if (MagicalMirrorUI.i != null)
		{
			return;
		}
		
		if (pet.IsPlayInYard)
		{
			return;
		}

		this.loc = loc;
		this.totalMove = gesture.TotalMove;
		if (!isStartFromHead)
		{
			CheckNoGesture(pet, totalMove, loc, gesture);
		}
	}
	
	/// <summary>
	/// Reads the drag direction as a command for the current action type. Up on a non-leg part
	/// starts linqi, ends eating and drinking, moves the pet to the finger and returns before touch
	/// starts; up on a leg or foot is ignored while standing or sitting, and up while lying or in
	/// SJCT is ignored entirely. Down moves stand to dz_ai and sit to px_ai; left or right turns
	/// GET_DOWN into ct_idle_r or ct_idle_l and either lying type into sjct_idle.
	/// </summary>
	private void CheckNoGesture(NNPetAI pet, Vector2 totalMove, PetLocEnum loc, DragGesture gesture)
	{
		if (pet.GiftDog)
		{
			return;
		}
		
		pet.preAITime = Time.realtimeSinceStartup;
		
		if (BatheUI.i != null)
		{
			return;
		}
		
		if (pet.curPetAIParam == null || pet.curPetAIParam.curPlayAction == null || pet.curPetAIParam.curPlayAction.actionType == NEActionType.INTER || pet.curPetAIParam.ai.name == "dress")
		{
			DebugTool.Log(new object[]
			             {
				"return"
			});
			return;
		}

		FingerGestures.SwipeDirection direction = FingerGestures.GetSwipeDirection(totalMove, 1f);
		
		NEActionType curActionType = pet.curPetAIParam.curPlayAction.actionType;

		if (direction == FingerGestures.SwipeDirection.Up)
		{
			DebugTool.Log(new object[]
			             {
				"Up"
			});
			if (curActionType == NEActionType.LIE_DOWN_L)
			{
				return;
			}
			
			if (curActionType == NEActionType.LIE_DOWN_R)
			{
				return;
			}
			
			if (curActionType == NEActionType.SJCT)
			{
				return;
			}
			
			if (loc == PetLocEnum.LegL || loc == PetLocEnum.LegR ||
			    loc == PetLocEnum.FootL || loc == PetLocEnum.FootR)
			{
				if (curActionType == NEActionType.STAND || curActionType == NEActionType.SIT)
				{
					return;
				}
			}
			else
			{
				pet.StartLinqi();

				pet.JustEndEat();
				pet.JustEndDrink();

				UpdatePosition(pet, gesture);
				return;
			}
		}
		else if (direction == FingerGestures.SwipeDirection.Down)
		{
			if (curActionType == NEActionType.STAND)
			{
				NAIUtils.SetState(pet, "ai", "dz_ai", null, null);
			}
			else if (curActionType == NEActionType.SIT)
			{
				NAIUtils.SetState(pet, "ai", "px_ai", null, null);
			}
		}
		else if (direction == FingerGestures.SwipeDirection.Left)
		{
			if (curActionType == NEActionType.GET_DOWN)
			{
				NAIUtils.SetState(pet, "ai", "ct_idle_r", null, null);
			}
			else if (curActionType == NEActionType.LIE_DOWN_L || curActionType == NEActionType.LIE_DOWN_R)
			{
				NAIUtils.SetState(pet, "ai", "sjct_idle", null, null);
			}
		}
		else if (direction == FingerGestures.SwipeDirection.Right)
		{
			if (curActionType == NEActionType.GET_DOWN)
			{
				NAIUtils.SetState(pet, "ai", "ct_idle_l", null, null);
			}
			else if (curActionType == NEActionType.LIE_DOWN_L || curActionType == NEActionType.LIE_DOWN_R)
			{
				NAIUtils.SetState(pet, "ai", "sjct_idle", null, null);
			}
		}
		// Reached by every case that did not return above: a moving pet is stopped, then outside
		// bathing touch starts on both the AI and its base pet script.
		if (curActionType == NEActionType.MOVE)
		{
			pet.ForceStop("ai");
		}

		if (BatheUI.i == null)
		{
			pet.StartTouch();
			pet.basePetScript.StartTouch();
		}
	}

	/// <summary>
	/// Closes what a drag may have started (renli, linqi, touch) unless gift dog, mirror UI or yard
	/// play blocks it; the base handler is not called here.
	/// </summary>
	public override void OnDragEnd(NNPetAI ai, PetLocEnum loc)
	{
		if (ai.GiftDog)
		{
			return;
		}
		
		if (MagicalMirrorUI.i != null)
		{
			return;
		}
		
		if (ai.IsPlayInYard)
		{
			return;
		}

		ai.EndRenli(null);
		ai.EndLinqi();
		ai.EndTouch();
	}

	/// <summary>
	/// Movement only matters while bathing. Washing or brushing calls CallToBathe on every move,
	/// and when the finger lifts any wash, water or brush stops and water particles stop emitting.
	/// </summary>
	public override void OnFingerMove(NNPetAI ai, PetLocEnum loc, FingerMotionEvent e, Vector3 pos)
	{
		if (MagicalMirrorUI.i != null)
		{
			return;
		}
		
		if (ai.IsPlayInYard)
		{
			return;
		}

		if (BatheUI.i != null)
		{
			if (BatheUI.i.isWash || BatheUI.i.isBrush)
			{
				BatheUI.i.CallToBathe();
			}

			if (e.Phase == FingerMotionPhase.Ended)
			{
				if (BatheUI.i.isWash || BatheUI.i.isWater || BatheUI.i.isBrush)
				{
					BatheUI.i.StopBathe();
				}

				BatheUI.i.particleWater.emit = false;
			}

			// A paused system restarts with rate 10, lifetime 10 and up to 200 particles, and it
			// and the foam keep emitting while the finger moves.
			if (BatheUI.i.isWash)
			{
				// 洗
				if (BatheUI.i.partcle.isPaused)
				{
					BatheUI.i.partcle.Play();
					BatheUI.i.partcle.emissionRate = 10;
					BatheUI.i.partcle.particleSystem.startLifetime = 10;
					BatheUI.i.partcle.maxParticles = 200;
				}

				if (!BatheUI.i.partcle.enableEmission)
				{
					BatheUI.i.partcle.enableEmission = true;
				}
				
				BatheUI.i.partclePao.enableEmission = true;
			}

			// A paused system restarts with no emission and a 0.05 s lifetime; maxParticles then
			// drops by one per move event down to 0, e.g. 200 left by washing lasts 200 moves.
			if (BatheUI.i.isBrush)
			{
				// 刷
				if (BatheUI.i.partcle.isPaused)
				{
					BatheUI.i.partcle.Play();
					BatheUI.i.partcle.emissionRate = 0;
					BatheUI.i.partcle.particleSystem.startLifetime = 0.05f;
				}

				if (BatheUI.i.partcle.maxParticles > 0)
				{
					BatheUI.i.partcle.maxParticles--;
					
					BatheUI.i.partcle.maxParticles = Mathf.Clamp(BatheUI.i.partcle.maxParticles, 0, 200);
				}
				
				// Sparks follow the finger while it moves, each time with a random start delay
				// between 2.5 and 8.5, and stop when it lifts.
				if (e.Phase == FingerMotionPhase.Updated)
				{
					BatheUI.i.particleSpark.transform.position = pos;
					BatheUI.i.particleSpark.enableEmission = true;
					BatheUI.i.particleSpark.startDelay = UnityEngine.Random.Range(2.5f, 8.5f);
				}
				else if (e.Phase == FingerMotionPhase.Ended)
				{
					BatheUI.i.particleSpark.enableEmission = false;
				}
			}
		}
	}

	public override void OnSwipe(NNPetAI ai, PetLocEnum loc, SwipeGesture gesture)
	{
		if (MagicalMirrorUI.i != null)
		{
			return;
		}
		
		if (ai.IsPlayInYard)
		{
			return;
		}
	}
	
	/**
	 * 更新位置。
	 * */
	public void UpdatePosition(NNPetAI pet, DragGesture gesture)
	{
		// Keeps the pet's screen depth so x follows the gesture position, pins y to the floor, and
		// takes z from Input.mousePosition height: per 0 gives ActScope[3] and per 1 gives
		// ActScope[2], or yardMinZ in the yard. E.g. ActScope[3]=10, ActScope[2]=2, per=0.25 gives
		// z=8.
		Vector3 pos = GlobalParameters.Instance.ActCamera.GetComponent<Camera>().WorldToScreenPoint(pet.transform.localPosition);
		Vector3 pos2 = new Vector3(gesture.Position.x, gesture.Position.y, pos.z);
		Vector3 localPos = GlobalParameters.Instance.ActCamera.GetComponent<Camera>().ScreenToWorldPoint(pos2);
		
		localPos.y = GlobalParameters.CurFloorPositionY;

		float per = Input.mousePosition.y / Screen.height;
		if (House.i != null)
		{
			if (GlobalParameters.CurLocation != Location.Yard)
			{
				localPos.z = House.i.ActScope[3] + per * (House.i.ActScope[2] - House.i.ActScope[3]);
			}
			else
			{
				localPos.z = House.i.ActScope[3] + per * (House.i.yardMinZ - House.i.ActScope[3]);
			}
			
			// z is clamped to ActScope[2]..ActScope[3], then raised to at least yardMinZ; x goes
			// through House.ValidScopeX with -10.
			if (localPos.z < House.i.ActScope[2])
			{
				localPos.z = House.i.ActScope[2];
			}

			if (localPos.z > House.i.ActScope[3])
			{
				localPos.z = House.i.ActScope[3];
			}

			if (localPos.z < House.i.yardMinZ)
			{
				localPos.z = House.i.yardMinZ;
			}

			localPos.x = House.i.ValidScopeX(localPos.x, -10);
		}
		
		// Each call covers 20% of the remaining distance, e.g. from x=0 toward 10 the pet lands at
		// 2.
		localPos = Vector3.Lerp(pet.transform.localPosition, localPos, 0.2f);
		pet.transform.localPosition = localPos;
	}
}
