/*
 * A draggable water bowl whose water mesh height shows how much is left, and which tracks the pets
 * drinking from it. AllStartDrink tells each registered live pet to drink, and AllEndDrink stops
 * them and empties the list; a drag start and CallGC both end drinking. On landing, the bowl is
 * frozen at floor height, a following pet is sent back to its AI state, and unless isInter or
 * isTake is set, drinking starts. Touch, drag and release lift, hold above the floor and drop the
 * bowl.
 */
using UnityEngine;
using Com.Zalsafen.Common.Tool;
using System.Collections.Generic;

[RequireComponent(typeof(Rigidbody))]
public class WaterPot : ItemBase
{

	private Transform podTf;
	private Transform waterTf;

	/// <summary>
	/// While true, landing does not start drinking, and in the park a drag start skips ending
	/// drinking; any other drag start resets it to false.
	/// </summary>
	public bool isInter;
	public bool isTake;
	/// <summary>
	/// 喝水的宠物
	/// 主要处理喝水盆水用完，产生的喝水问题
	/// 用来终止没有喝完水的狗
	/// </summary>
	private List<NNPetAI> mPets = new List<NNPetAI>();




	/// <summary>
	/// Water Y scale runs from 0.6 for an empty bowl to 1 for a full one.
	/// </summary>
	private float maxWaterScaleY = 1f;
	private float minWaterScaleY = 0.6f;


	public void AddPet(NNPetAI pet){
		if (!mPets.Contains (pet)) {
			mPets.Add (pet);
		}
	}

	public List<NNPetAI> GetPets(){
		return mPets;
	}

	public void RemovePet(NNPetAI pet){
		if (mPets.Contains (pet)) {
			mPets.Remove(pet);
		}
	}

	
	/// <summary>
	/// Walks backward so that removing null entries does not skip any; returns true when at least
	/// one pet was told to drink.
	/// </summary>
	public bool AllStartDrink(){
		DebugTool.Log ("WaterPot.AllStartDrink");
	
		bool hasDrink = false;
		int num = mPets.Count;
		if (num != 0) {
			for (int i = num - 1; i >= 0; --i) {
				NNPetAI pet = mPets [i];

				if (pet != null) {

					hasDrink = true;

					pet.StartDrink (this);
				}else{
					mPets.RemoveAt(i);
				}
			}

		}

		return hasDrink;
	}

	/// <summary>
	/// Only pets whose behavior is "feed" get EndDrink; with force, every non-null pet also gets
	/// the angry face, and the list is always cleared afterward.
	/// </summary>
	public void AllEndDrink(bool force = false){

		DebugTool.Log ("WaterPot.AllEndDrink");

		int num = mPets.Count;
		if (num != 0) {
			for (int i = num - 1; i >= 0; --i) {
				NNPetAI pet = mPets [i];
				if (pet != null) {
					if (pet.curPetAIParam.curPlayBehavior.name == "feed") {
						pet.EndDrink ();
					}
				}else{
					mPets.RemoveAt(i);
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
	/// Falls back to a child named "food" when there is no "water" child.
	/// </summary>
	public Transform water
	{
		get
		{
			if (waterTf == null)
			{
				InitTf();
			}
			return waterTf;
		}
	}
	public Transform pod
	{
		get
		{
			if (podTf == null)
			{
				InitTf();
			}
			return podTf;
		}
	}
	
	public void InitTf()
	{
		podTf = transform.FindChild("pod");
		waterTf = transform.FindChild("water");
		if (waterTf == null) {
			waterTf = transform.FindChild("food");
		}
	}
	public override string GetKey()
	{
		return "water";
	}
	
	/// <summary>
	/// In a house, only the current temp floor starts drinking; in the park, any collider does,
	/// with no tag check.
	/// </summary>
	void OnTriggerEnter(Collider collisionInfo) {
		rigidbody.useGravity = false;
		rigidbody.isKinematic = true;
		transform.localRotation = Quaternion.AngleAxis(0, Vector3.up);
		Vector3 vec = transform.position;
		vec.y = GlobalParameters.CurFloorPositionY;
		transform.position = vec;
		AudioFactory.i.PlaySound ("Audio/Sound/lay_down_water");
		// A pet that was following the bowl is returned to "ai"/"zl_ai" and released from tarPet.
		if (tarPet != null) {
			if (tarPet.curPetAIParam.curPlayBehavior.name == "follow_item"
			    || tarPet.curPetAIParam.curPlayBehavior.name == "follow_item_ai") {
				NAIUtils.SetState (tarPet, "ai", "zl_ai");
				tarPet = null;
			}
		}
		//触发的是家具被点击的,走不通
		if (isInter) {
			return;
		}
		if (isTake) {
			return;
		}

		if (House.i != null) {
			if (collisionInfo.gameObject == House.i.CurrentTempFloor.gameObject) {
				PetAICtrl.i.StartDrink (this);
			}
		} else if (GlobalParameters.CurLocation == Location.Park) {
			PetAICtrl.i.StartDrink (this);
		}
	}
	
	/// <summary>
	/// Gives the frozen, upright, solid-collider state that landing also produces.
	/// </summary>
	public void ReleaseRigidbody() {
		rigidbody.useGravity = false;
		rigidbody.isKinematic = true;
		transform.localRotation = Quaternion.AngleAxis(0, Vector3.up);
		IsTrigger = false;
	}
	/// <summary>
	/// Needs a BoxCollider, which RequireComponent does not add.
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
	/// The downward velocity change of 100 makes the bowl drop at once.
	/// </summary>
	void OnDrop(){
		RevertRigidbody ();
		rigidbody.useGravity = true;
		rigidbody.isKinematic = false;
		rigidbody.AddForce(-Vector3.up*100,ForceMode.VelocityChange);
		
	}
	public override bool CallOnDragStart (DragGesture gesture)
	{
		base.CallOnDragStart (gesture);

		//公园拖动食物，直接拿出
		if(isInter && GlobalParameters.CurLocation == Location.Park){
			return true;
		}

		//触发的是家具被点击的
		//放到得让它还能走。
	
		AllEndDrink ();
		isInter = false;

		DebugTool.LogError ("============================设置inter" + isInter);
			
		return true;
	}
	public override void CallGC (bool manual = false)
	{
		base.CallGC(manual);
		AllEndDrink ();
	}

	void Start(){

		UpdateItemSurplusStage ();
	
	}


	/// <summary>
	/// Example: num 3, buyAddNum 10 gives 3*0.4/10 = 0.12, rounded to 0.1, so the scale is 0.7; x
	/// and z stay 1, unlike the food bowl.
	/// </summary>
	public override void UpdateItemSurplusStage ()
	{

		float waterCurHeight = mData.num * (maxWaterScaleY - minWaterScaleY) / mData.std.buyAddNum;
		float waterScaleY = minWaterScaleY + Mathf.RoundToInt (waterCurHeight * 10f) / 10f;
		waterScaleY = Mathf.Clamp (waterScaleY, minWaterScaleY, maxWaterScaleY);

		water.localScale = new Vector3(1f, waterScaleY, 1f);

	}


	/// <summary>
	/// Lifts the bowl 2 local units on touch.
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
	/// Keeps the bowl at least 5 above the floor while dragged, and highlights the menu main button
	/// while the finger is over it.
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
