/*
 * Turns touch input on a pet in the park scene into short reactive animations and drag-based
 * touching. A tap passes the CanTouch gate, stops the pet if it is walking, then picks an action
 * from the tapped body part and the pet's current posture, entering the "humer_opt" state with
 * ClickPlayActionEnd as the end callback. That callback plays a follow-up action only if the
 * tapped behavior is still the one playing. Drags call StartTouch on the pet and its base script
 * when they begin, and EndRenli then EndTouch when they end.
 */
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Common.Tool;

public class ParkPetEventHandler : PetEventHandler
{
	private bool mIsTouching = false;

	public ParkPetEventHandler()
	{
	}

	/// <summary>
	/// End callback for every tap reaction. param.param holds the array given to SetState: [0] is
	/// the behavior that was started and [1] is the action to play after it. For example, the array
	/// ["zl_shakehead", "zl_ai"] plays "zl_ai" only while the current behavior is still named
	/// "zl_shakehead".
	/// </summary>
	private void ClickPlayActionEnd(NAICallbackDelegateParam param)
	{
		object[] array = param.param as object[];
		string text = array[0] as string;
		string actionName = array[1] as string;
		// If another behavior has replaced the tapped one, the callback does nothing, so the pet
		// is not switched away from its newer behavior.
		if (param.pet.curPetAIParam.curPlayBehavior.name != text)
		{
			return;
		}
		NAIUtils.PlayBehavior(param.pet, actionName, null, null);
	}

	/// <summary>
	/// Runs the base handling first, then reacts only when CanTouch allows it.
	/// </summary>
	public override void OnTap(NNPetAI pet, PetLocEnum loc)
	{
		base.OnTap(pet, loc);
		if (!this.CanTouch(pet))
		{
			return;
		}
		// For one of the player's own pets that the current interaction UI does not cover, that UI
		// is reset before the pet reacts.
		if (pet.mPetData.IsMy && InterUI.i != null && !InterUI.i.BelongToCurInterMy(pet))
		{
			InterUI.i.Reset();
		}
		UIParent.GetUI<MainUI>().petsUI.dogData = pet.basePetScript.mPetData;
		// Stamps the time of the interaction on the pet.
		pet.preAITime = UnityEngine.Time.realtimeSinceStartup;
		if (pet.isMoving)
		{
			pet.ForceStop("ai");
		}
		// The reaction depends on both the tapped part and the current action type. Combinations
		// with no branch, such as GET_DOWN with a leg tap, or SIT with a hip or tail tap, play
		// nothing after the steps above.
		switch (loc)
		{
		case PetLocEnum.Head:
			if (pet.curPetAIParam.curPlayAction.actionType == NEActionType.STAND || pet.curPetAIParam.curPlayAction.actionType == NEActionType.MOVE)
			{
				if (pet.curPetAIParam.curPlayAction.name == "zl_papingmu")
				{
					pet.isPlayHumerAction = true;
					NAIUtils.SetState(pet, "humer_opt", "zl_renli_hougulu", new NAICallbackDelegate(this.ClickPlayActionEnd), new object[]
					{
						"zl_renli_hougulu",
						"zl_ai"
					});
				}
				else
				{
					// Each of the four values from 0 to 3 picks its own head reaction, and any
					// other value falls to the bark.
					int randomInt = CommonUtils.GetRandomInt(0, 4);
					if (randomInt == 0)
					{
						pet.isPlayHumerAction = true;
						NAIUtils.SetState(pet, "humer_opt", "zl_shakehead", new NAICallbackDelegate(this.ClickPlayActionEnd), new object[]
						{
							"zl_shakehead",
							"zl_ai"
						});
					}
					else if (randomInt == 1)
					{
						pet.isPlayHumerAction = true;
						NAIUtils.SetState(pet, "humer_opt", "zl_mohead_l", new NAICallbackDelegate(this.ClickPlayActionEnd), new object[]
						{
							"zl_mohead_l",
							"zl_ai"
						});
					}
					else if (randomInt == 2)
					{
						pet.isPlayHumerAction = true;
						NAIUtils.SetState(pet, "humer_opt", "zl_mohead_r", new NAICallbackDelegate(this.ClickPlayActionEnd), new object[]
						{
							"zl_mohead_r",
							"zl_ai"
						});
					}
					else
					{
						pet.isPlayHumerAction = true;
						NAIUtils.SetState(pet, "humer_opt", "zl_bark", new NAICallbackDelegate(this.ClickPlayActionEnd), new object[]
						{
							"zl_bark",
							"zl_ai"
						});
					}
				}
			}
			else if (pet.curPetAIParam.curPlayAction.actionType == NEActionType.SIT)
			{
				// Each value from 0 to 4 maps to one sitting reaction; the final else repeats the
				// value-4 action.
				int randomInt2 = CommonUtils.GetRandomInt(0, 5);
				if (randomInt2 == 0)
				{
					pet.isPlayHumerAction = true;
					NAIUtils.SetState(pet, "humer_opt", "dz_bark", new NAICallbackDelegate(this.ClickPlayActionEnd), new object[]
					{
						"dz_bark",
						"dz_ai"
					});
				}
				else if (randomInt2 == 1)
				{
					pet.isPlayHumerAction = true;
					NAIUtils.SetState(pet, "humer_opt", "dz_waitou_l", new NAICallbackDelegate(this.ClickPlayActionEnd), new object[]
					{
						"dz_waitou_l",
						"dz_ai"
					});
				}
				else if (randomInt2 == 2)
				{
					pet.isPlayHumerAction = true;
					NAIUtils.SetState(pet, "humer_opt", "dz_taishou_r", new NAICallbackDelegate(this.ClickPlayActionEnd), new object[]
					{
						"dz_taishou_r",
						"dz_ai"
					});
				}
				else if (randomInt2 == 3)
				{
					pet.isPlayHumerAction = true;
					NAIUtils.SetState(pet, "humer_opt", "dz_htnbz_l", new NAICallbackDelegate(this.ClickPlayActionEnd), new object[]
					{
						"dz_htnbz_l",
						"dz_ai"
					});
				}
				else if (randomInt2 == 4)
				{
					pet.isPlayHumerAction = true;
					NAIUtils.SetState(pet, "humer_opt", "dz_htnbz_r", new NAICallbackDelegate(this.ClickPlayActionEnd), new object[]
					{
						"dz_htnbz_r",
						"dz_ai"
					});
				}
				else
				{
					pet.isPlayHumerAction = true;
					NAIUtils.SetState(pet, "humer_opt", "dz_htnbz_r", new NAICallbackDelegate(this.ClickPlayActionEnd), new object[]
					{
						"dz_htnbz_r",
						"dz_ai"
					});
				}
			}
			else if (pet.curPetAIParam.curPlayAction.actionType == NEActionType.GET_DOWN)
			{
				pet.isPlayHumerAction = true;
				NAIUtils.SetState(pet, "humer_opt", "px_tianpingmu", new NAICallbackDelegate(this.ClickPlayActionEnd), new object[]
				{
					"px_tianpingmu",
					"px_idle"
				});
			}
			break;
		case PetLocEnum.LegL:
		case PetLocEnum.FootL:
			if (pet.curPetAIParam.curPlayAction.actionType == NEActionType.STAND || pet.curPetAIParam.curPlayAction.actionType == NEActionType.MOVE)
			{
				// Values up to 80 pick the left-leg reaction; anything higher picks the other
				// standing reaction.
				int randomInt3 = CommonUtils.GetRandomInt(0, 100);
				if (randomInt3 <= 80)
				{
					pet.isPlayHumerAction = true;
					NAIUtils.SetState(pet, "humer_opt", "zl_shoutui_l", new NAICallbackDelegate(this.ClickPlayActionEnd), new object[]
					{
						"zl_shoutui_l",
						"zl_ai"
					});
				}
				else
				{
					pet.isPlayHumerAction = true;
					NAIUtils.SetState(pet, "humer_opt", "zl_paokeng", new NAICallbackDelegate(this.ClickPlayActionEnd), new object[]
					{
						"zl_paokeng",
						"zl_ai"
					});
				}
			}
			else if (pet.curPetAIParam.curPlayAction.actionType == NEActionType.SIT)
			{
				pet.isPlayHumerAction = true;
				NAIUtils.SetState(pet, "humer_opt", "dz_taishou_l", new NAICallbackDelegate(this.ClickPlayActionEnd), new object[]
				{
					"dz_taishou_l",
					"dz_ai"
				});
			}
			break;
		case PetLocEnum.LegR:
		case PetLocEnum.FootR:
			if (pet.curPetAIParam.curPlayAction.actionType == NEActionType.STAND || pet.curPetAIParam.curPlayAction.actionType == NEActionType.MOVE)
			{
				// Mirrors the left-leg case: values up to 80 pick the right-leg reaction, and
				// higher values pick the same alternative.
				int randomInt4 = CommonUtils.GetRandomInt(0, 100);
				if (randomInt4 <= 80)
				{
					pet.isPlayHumerAction = true;
					NAIUtils.SetState(pet, "humer_opt", "zl_shoutui_r", new NAICallbackDelegate(this.ClickPlayActionEnd), new object[]
					{
						"zl_shoutui_r",
						"zl_ai"
					});
				}
				else
				{
					pet.isPlayHumerAction = true;
					NAIUtils.SetState(pet, "humer_opt", "zl_paokeng", new NAICallbackDelegate(this.ClickPlayActionEnd), new object[]
					{
						"zl_paokeng",
						"zl_ai"
					});
				}
			}
			else if (pet.curPetAIParam.curPlayAction.actionType == NEActionType.SIT)
			{
				pet.isPlayHumerAction = true;
				NAIUtils.SetState(pet, "humer_opt", "dz_taishou_r", new NAICallbackDelegate(this.ClickPlayActionEnd), new object[]
				{
					"dz_taishou_r",
					"dz_ai"
				});
			}
			break;
		case PetLocEnum.Body:
			if (pet.curPetAIParam.curPlayAction.actionType == NEActionType.STAND || pet.curPetAIParam.curPlayAction.actionType == NEActionType.MOVE)
			{
				pet.isPlayHumerAction = true;
				NAIUtils.SetState(pet, "humer_opt", "zl_bandun", new NAICallbackDelegate(this.ClickPlayActionEnd), new object[]
				{
					"zl_bandun",
					"zl_ai"
				});
			}
			else if (pet.curPetAIParam.curPlayAction.actionType == NEActionType.SIT)
			{
				// Unity's integer Random.Range excludes the maximum, so this returns 0 or 1 and
				// picks each side equally often.
				if (UnityEngine.Random.Range(0, 2) == 0)
				{
					pet.isPlayHumerAction = true;
					NAIUtils.SetState(pet, "humer_opt", "dz_htnbz_l", new NAICallbackDelegate(this.ClickPlayActionEnd), new object[]
					{
						"dz_htnbz_l",
						"dz_ai"
					});
				}
				else
				{
					pet.isPlayHumerAction = true;
					NAIUtils.SetState(pet, "humer_opt", "dz_htnbz_r", new NAICallbackDelegate(this.ClickPlayActionEnd), new object[]
					{
						"dz_htnbz_r",
						"dz_ai"
					});
				}
			}
			break;
		case PetLocEnum.Hip:
			if (pet.curPetAIParam.curPlayAction.actionType == NEActionType.STAND || pet.curPetAIParam.curPlayAction.actionType == NEActionType.MOVE)
			{
				pet.isPlayHumerAction = true;
				NAIUtils.SetState(pet, "humer_opt", "zl_shakehip", new NAICallbackDelegate(this.ClickPlayActionEnd), new object[]
				{
					"zl_shakehip",
					"zl_ai"
				});
			}
			break;
		case PetLocEnum.Tail:
			if (pet.curPetAIParam.curPlayAction.actionType == NEActionType.STAND || pet.curPetAIParam.curPlayAction.actionType == NEActionType.MOVE)
			{
				pet.isPlayHumerAction = true;
				NAIUtils.SetState(pet, "humer_opt", "zl_zhuiweiba", new NAICallbackDelegate(this.ClickPlayActionEnd), new object[]
				{
					"zl_zhuiweiba",
					"zl_ai"
				});
			}
			else if (pet.curPetAIParam.curPlayAction.actionType == NEActionType.SIT)
			{
			}
			break;
		}
	}

	/// <summary>
	/// Dragging does nothing while it is in progress; touch only starts and ends.
	/// </summary>
	public override void OnDrag(NNPetAI pet, PetLocEnum loc, UnityEngine.Vector3 v, DragGesture gesture)
	{
	}

	public override void OnFingerDown(NNPetAI ai, PetLocEnum loc)
	{
		base.OnFingerDown(ai, loc);
	}

	/// <summary>
	/// The TotalMove of the gesture is forwarded along with the tapped part.
	/// </summary>
	public override void OnDragStart(NNPetAI pet, PetLocEnum loc, UnityEngine.GameObject obj, DragGesture gesture)
	{
		if (!this.CanTouch(pet))
		{
			return;
		}
		this.CheckNoGesture(pet, gesture.TotalMove, loc);
	}

	/// <summary>
	/// Starts a touch on the player's own non-gift pets. A pet that is walking is stopped first,
	/// and then both the AI and the base pet script are told to start the touch.
	/// </summary>
	private void CheckNoGesture(NNPetAI pet, UnityEngine.Vector2 totalMove, PetLocEnum loc)
	{
		if (pet.GiftDog)
		{
			return;
		}
		if (!pet.mPetData.IsMy)
		{
			return;
		}
		pet.preAITime = UnityEngine.Time.realtimeSinceStartup;
		NEActionType actionType = pet.curPetAIParam.curPlayAction.actionType;
		if (actionType == NEActionType.MOVE)
		{
			pet.ForceStop("ai");
		}
		pet.StartTouch();
		pet.basePetScript.StartTouch();
	}

	/// <summary>
	/// Ends the touch started in CheckNoGesture, under the same ownership and gift checks, by
	/// calling EndRenli and then EndTouch.
	/// </summary>
	public override void OnDragEnd(NNPetAI ai, PetLocEnum loc)
	{
		if (!this.CanTouch(ai))
		{
			return;
		}
		if (!ai.mPetData.IsMy)
		{
			return;
		}
		if (ai.GiftDog)
		{
			return;
		}
		ai.EndRenli(null);
		ai.EndTouch();
	}

	public override void OnFingerMove(NNPetAI ai, PetLocEnum loc, FingerMotionEvent e, UnityEngine.Vector3 pos)
	{
		if (!ai.mPetData.IsMy)
		{
			return;
		}
	}

	/// <summary>
	/// Allows touch only for one of the player's own pets that is not a gift, while inter mode is
	/// off and the park manager does not report the current user as busy.
	/// </summary>
	public bool CanTouch(NNPetAI pet)
	{
		if (pet.GiftDog)
		{
			return false;
		}
		if (GlobalParameters.IsInterMode)
		{
			return false;
		}
		if (!pet.mPetData.IsMy || ParkMgr.i.IsBusy(UserMgr.i.MyUserId))
		{
			return false;
		}
		return true;
	}
}
