/*
 * A draggable bowl whose food mesh height shows how much food is left, and which tracks the pets
 * eating from it. Pets are registered with AddPet. AllStartEat tells each live pet to start
 * eating, and AllEndEat stops them and empties the list; a drag start and CallGC both end eating.
 * On landing, the bowl is frozen at floor height and any pet following it is sent back to its AI
 * state; unless isInter or isTake is set, a floor hit asks PetAICtrl to start eating. Finger down
 * lifts the bowl, a drag keeps it above the floor, and finger up drops it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Com.Zalsafen.Common.Tool;

[RequireComponent(typeof(Rigidbody))]
public class FoodPot : ItemBase
{
	/// <summary>
	/// Cached child transforms, filled lazily by InitTf through the pod and food properties.
	/// </summary>
	private Transform podTf;
	private Transform foodTf;

	/// <summary>
	/// While true, landing does not start eating, and in the park a drag start returns before
	/// ending eating; any other drag start resets it to false.
	/// </summary>
	public bool isInter;
	public bool isTake;

	/// <summary>
	/// 吃食物的宠物
	/// </summary>
	private List<NNPetAI> mPets = new List<NNPetAI>();


	/// <summary>
	/// Food Y scale runs from 0.6 for an empty bowl to 1 for a full one.
	/// </summary>
	private float maxFoodScaleY = 1f;
	private float minFoodScaleY = 0.6f;

	/// <summary>
	/// Duplicates are ignored, so each pet gets StartEat at most once per AllStartEat.
	/// </summary>
	public void AddPet(NNPetAI pet){
		if (!mPets.Contains(pet)) {
			mPets.Add(pet);
		}
	}
	public List<NNPetAI> GetPets(){
		return mPets;
	}
	public void RemovePet(NNPetAI pet){
		if (mPets.Contains(pet)) {
			mPets.Remove(pet);
		}
	}
	
	/// <summary>
	/// Walks backward so that RemoveAt on null entries does not shift indices not yet visited;
	/// returns true when at least one pet was told to start eating.
	/// </summary>
	public bool AllStartEat(){
		DebugTool.Log ("FoodPot.AllStartEat");
		bool hasEat = false;
		int num = mPets.Count;
		if (num != 0) {
			for (int i = num - 1; i >= 0; --i) {
				NNPetAI pet = mPets [i];
				if (pet != null) {
					hasEat = true;
					pet.StartEat (this);
				} else {
					mPets.RemoveAt (i);
				}
			}

		}

		return hasEat;
	}

	/// <summary>
	/// Only pets whose current behavior is "feed" get EndEat, but with force every non-null pet
	/// also gets the angry face; the list is cleared at the end, so pets must be added again before
	/// the next AllStartEat.
	/// </summary>
	public void AllEndEat(bool force = false){
		int num = mPets.Count;
		if (num != 0) {
			for (int i = num - 1; i >= 0; --i) {
				NNPetAI pet = mPets [i];
				if (pet != null) {
					if (pet.curPetAIParam.curPlayBehavior.name == "feed") {
						pet.EndEat ();
					}
				} else {
					mPets.RemoveAt (i);
				}
				if (force && pet != null) {
					//将要离开,脸上有想吃
					pet.ChangeFace ("f_angry", true);
				}
			}
			mPets.Clear ();


		}

	}
	/// <summary>
	/// Falls back to a child named "water" when there is no "food" child; if neither exists, it
	/// stays null and the lookup is retried on the next access.
	/// </summary>
	public Transform food
	{
		get
		{
			if (foodTf == null)
			{
				this.InitTf();
			}
			
			return foodTf;
		}
	}
	public Transform pod
	{
		get
		{
			if (podTf == null)
			{
				this.InitTf();
			}
			return podTf;
		}
	}
	
	public void InitTf()
	{
		podTf = transform.FindChild("pod");
		foodTf = transform.FindChild("food");
		if (foodTf == null) {
			foodTf = transform.FindChild("water");
		}
	}
	public override string GetKey()
	{
		return "food";
	}
	/// <summary>
	/// Physics is frozen and the bowl is snapped upright to floor height before deciding whether
	/// eating starts.
	/// </summary>
	void OnTriggerEnter(Collider collisionInfo) {
		rigidbody.useGravity = false;
		rigidbody.isKinematic = true;
		transform.localRotation = Quaternion.AngleAxis(0, Vector3.up);
		Vector3 vec = transform.position;
		vec.y = GlobalParameters.CurFloorPositionY;
		transform.position = vec;
		AudioFactory.i.PlaySound ("Audio/Sound/lay_down_food");
		
		if (tarPet != null) {
			DebugTool.LogError("[FoodPot.OnTriggerEnter] 1111111111111111111111111  ", tarPet.PetKey, ", ", tarPet.curPetAIParam.curPlayBehavior.name);
		}
		if (tarPet != null) {
			// A pet that was following the bowl is returned to the "ai"/"zl_ai" state and released
			// from tarPet.
			if (tarPet.curPetAIParam.curPlayBehavior.name == "follow_item"
			    || tarPet.curPetAIParam.curPlayBehavior.name == "follow_item_ai") {
				NAIUtils.SetState (tarPet, "ai", "zl_ai");
				tarPet = null;
			}
		}

		//触发的是家具被点击的,可以走
		if (isInter) {
			return;
		}
		if(isTake){
			return;
		}
		
		// Inside a house, only the current temp floor counts as a landing; otherwise, in the park,
		// any collider tagged "floor" does.
		if (House.i != null) {
			if(collisionInfo.gameObject == House.i.CurrentTempFloor.gameObject){
				PetAICtrl.i.StartEat (this);

			}
		} else if (GlobalParameters.CurLocation == Location.Park) {
			if(collisionInfo.gameObject.CompareTag ("floor")){
				PetAICtrl.i.StartEat (this);
			}
		}
		
		if (vec.y < GlobalParameters.CurFloorPositionY) {
			vec.y = GlobalParameters.CurFloorPositionY;
		}
		transform.localPosition = vec;
		
	}
	
	/// <summary>
	/// Leaves the bowl in the same frozen, upright state that landing produces, with a solid
	/// collider.
	/// </summary>
	public void ReleaseRigidbody() {
		rigidbody.useGravity = false;
		rigidbody.isKinematic = true;
		transform.localRotation = Quaternion.AngleAxis(0, Vector3.up);
		IsTrigger = false;
	}
	/// <summary>
	/// Write-only; it needs a BoxCollider on the object, which RequireComponent does not add.
	/// </summary>
	public bool IsTrigger{
		set{
			GetComponent<BoxCollider>().isTrigger=value;
			
		}
	}
	public void RevertRigidbody() {
		rigidbody.useGravity = true;
		rigidbody.isKinematic = false;
		transform.localRotation = Quaternion.AngleAxis(0, Vector3.up);
		IsTrigger = false;
	}

	/// <summary>
	/// A downward velocity change of 100 makes the bowl fall at once rather than accelerate from
	/// rest.
	/// </summary>
	void OnDrop(){
		RevertRigidbody ();
		rigidbody.useGravity = true;
		rigidbody.isKinematic = false;
		rigidbody.AddForce(-Vector3.up*100,ForceMode.VelocityChange);
	
	}


	private void RandomDogTf(){
	}
	public override bool CallOnDragStart (DragGesture gesture)
	{
		base.CallOnDragStart (gesture);

		//公园拖动食物，直接拿出
		if(isInter && GlobalParameters.CurLocation == Location.Park){
			return true;
		}



		//拖动菜单暂时隐藏
		if (UIParent.GetUI<MenuUI>() != null) {
			UIParent.GetUI<MenuUI>().MenuClose();
		}

		//触发的是家具被点击的
		//放到得让它还能走。
		AllEndEat ();
		isInter = false;

		return true;
	}
	public override void CallGC (bool manual = false)
	{
		base.CallGC(manual);
		AllEndEat ();
	}
	void Start(){
		UpdateItemSurplusStage ();
	}
	/// <summary>
	/// Example: num 5, buyAddNum 10 gives 5*0.4/10 = 0.2, rounded to tenths, so the scale is 0.8
	/// and x/z shrink to 0.9; num 10 gives 1.0 with x/z at 1, and larger counts clamp to 1.
	/// </summary>
	public override void UpdateItemSurplusStage ()
	{

		float foodCurHeight = mData.num * (maxFoodScaleY - minFoodScaleY) / mData.std.buyAddNum;
		float foodScaleY = minFoodScaleY + Mathf.RoundToInt(foodCurHeight * 10f)/10f;
		foodScaleY = Mathf.Clamp (foodScaleY, minFoodScaleY, maxFoodScaleY);

		if (foodScaleY <= 0.9f) {
			food.localScale = new Vector3(0.9f, foodScaleY, 0.9f);
		}else{
			food.localScale = new Vector3(1f, foodScaleY, 1f);
		}

	}
	/// <summary>
	/// Lifts the bowl 2 local units when it is touched.
	/// </summary>
	public override bool CallOnFingerDown (FingerDownEvent f)
	{
		Vector3 vec = transform.localPosition;
		vec.y += 2;
		transform.localPosition = vec;
		
		return true;
	}


	public override bool CallOnFingerUp ()
	{
		OnDrop ();
		return true;
	}
	/// <summary>
	/// Follows the gesture while keeping at least 5 above the floor, and lights the menu main
	/// button while the finger is over it.
	/// </summary>
	public override bool CallOnDrag (DragGesture gesture, Vector3 position)
	{
		isDraged = true;
		UpdatePosition (gesture);

		Vector3 vec = transform.localPosition;

		if (vec.y < 5 + GlobalParameters.CurFloorPositionY) {
			vec.y = 5 + GlobalParameters.CurFloorPositionY;
		}

		transform.localPosition = vec;
		
		
		if (GetCurrentHitUIObj () != null) {
			
			if (GetCurrentHitUIObj () == (UIParent.GetUI<MenuUI>().mainBtnTf).gameObject) {
				UIParent.GetUI<MenuUI>().ChangeMainSpriteToMainOn();
			}else{
				UIParent.GetUI<MenuUI>().ChangeMainSpriteToMain ();
			}
		} else {
			UIParent.GetUI<MenuUI>().ChangeMainSpriteToMain ();
		}
		
		
		return true;
	}
}
