/*
 * Loads animation definitions from XML by name, plays them on a pet, and keeps a fixed table of
 * sound paths per animation name. PlayAnimN stops the pet's current sound, reports ANIM_START,
 * notifies the behavior's command, cross-fades the animation with PlayAnimEndCall as its end hook,
 * and starts a sound coroutine. PlayAnimEndCall reports ANIM_END or ANIM_LOOP and then runs the
 * caller's callback, which is how NAIActionMgr chains animations. The single instance is built
 * lazily and fills the sound table in its constructor.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Xml;
using Com.Zalsafen.Common.Factory;
using Com.Zalsafen.Common.Tool;
using UnityEngine;



public class NAIAnimMgr
{
	private static NAIAnimMgr _i;

	public static NAIAnimMgr i {
		get {
			if (_i == null) {
				_i = new NAIAnimMgr ();
			}
			return _i;
		}
	}

	/// <summary>
	/// Animation definitions by name; a repeated name in the xml replaces the earlier one.
	/// </summary>
	private Dictionary<string,NAIAnimProp> mAnimNameDict= new Dictionary<string, NAIAnimProp>();
	private Dictionary<string,string> animSoundDict= new Dictionary<string, string>();

	public NAIAnimProp GetAnimProp(string name)
	{
		if (CommonUtils.IsEmpty (name) || !mAnimNameDict.ContainsKey (name)) {
			return null;
		}
		return mAnimNameDict [name];
	}

	private NAIAnimMgr ()
	{
		InitAnimSound ();
	}

	/// <summary>
	/// Wraps a named animation in a new NAIAnimParam tied to the pet's current action; an unknown
	/// name leaves anim null.
	/// </summary>
	public void PlayAnimN(NNPetAI pet, string anim, NAICallbackDelegate call=null, NAICallbackDelegateParam param=null)
	{
		NAIAnimParam animParam = new NAIAnimParam ();
		animParam.action = pet.curPetAIParam.curPlayAction;
		animParam.anim = GetAnimProp (anim);
		PlayAnimN (pet, animParam, call,param);
	}

	public void PlayAnimN(NNPetAI pet, NAIAnimParam animParam, NAICallbackDelegate call=null, NAICallbackDelegateParam param=null)
	{
        // param must not be null, because it carries the callbacks and the ANIM_START state.
        AudioFactory.i.StopSound(pet.petModeCtrl.mPetAudio);
		param.animCallback = call;
		pet.curPetAIParam.curPlayAnim = animParam;
		param.animParam = animParam;
		param.process = NAIProcess.ANIM_START;
		param.ExecuteProcessCallBack ();
		NAICmdBase cmd = NAICmdMgr.i.GetAICmd (pet, pet.curPetAIParam.curPlayBehavior.name);
		cmd.StartAnim (param);
		// The end hook is PlayAnimEndCall, not call; call is stored on param and run by that hook.
		NAIAnimationPlayer.CrossFadeN (pet, animParam, new NAICallbackDelegate(PlayAnimEndCall),param, float.MinValue, AnimLayer.RootLayer);
        pet.StartCoroutine(PlaySound(pet, animParam.anim.name));
	}

	/// <summary>
	/// Names without a sound end at once. The four names in the first switch wait 0.2 seconds
	/// first, and the three bark names play again after 0.5 seconds. Before each play the code
	/// checks that the current animation still has this name, so a newer animation cancels the
	/// sound.
	/// </summary>
	private IEnumerator PlaySound(NNPetAI pet,string name)
	{
		string sound= GetAnimSound (pet, name);
        if (CommonUtils.IsEmpty(sound))
            yield break;
        switch (name)
        {
            case "dz_htnbz_l":
            case "dz_htnbz_r":
            case "dz_dapenti":
            case "zl_dapenti":
                yield return new WaitForSeconds(0.2f);
                break;
        }
        if (pet.curPetAIParam.curPlayAnim.name != name)
            yield break;
        AudioFactory.i.StartPlay(sound, pet.petModeCtrl.mPetAudio, false);
		switch (name) {
		case "dz_bark":
		case "zl_bark":
		case "zl_papingmu_bark":
			yield return new WaitForSeconds (0.5f);
			break;
		default:
			yield break;
		}
		if (pet.curPetAIParam.curPlayAnim.name != name) {
			yield break;
		}
		AudioFactory.i.StartPlay (sound, pet.petModeCtrl.mPetAudio,false);
	}

	/// <summary>
	/// A positive loopTime sends ANIM_END to the command, otherwise ANIM_LOOP; the process callback
	/// runs before the caller's animation callback.
	/// </summary>
	private void PlayAnimEndCall (NAICallbackDelegateParam param)
	{
		NNPetAI pet= param.pet;
		NAIAnimParam animParam = param.animParam;
		NAICmdBase cmd = NAICmdMgr.i.GetAICmd (pet, param.behaviorParam.name);
		if (animParam.loopTime> 0) {
			param.process = NAIProcess.ANIM_END;
			cmd.EndAnim (param);
		} else {
			param.process = NAIProcess.ANIM_LOOP;
			cmd.LoopAnim (param);
		}
		param.ExecuteProcessCallBack ();
		param.ExecuteAnimCallBack ();

	}


    private void InitAnimSound()
	{
		animSoundDict ["dz_bark"] = "Audio/Sound/bark";
		animSoundDict ["zl_bark"] = "Audio/Sound/bark2";
		animSoundDict ["zl_papingmu_bark"] = "Audio/Sound/bark2";
		animSoundDict ["dz_changhao"] = "Audio/Sound/howl";
		animSoundDict ["zl_changhao"] = "Audio/Sound/howl";
		animSoundDict ["zl_changhao_1"] = "Audio/Sound/howl";
		animSoundDict ["zl_paokeng"] = "Audio/Sound/scratching";
		animSoundDict ["dz_htnbz_l"] = "Audio/Sound/scratching";
		animSoundDict ["dz_htnbz_r"] = "Audio/Sound/scratching";
		animSoundDict ["dz_dapenti"] = "Audio/Sound/dapenti";
		animSoundDict ["zl_dapenti"] = "Audio/Sound/dapenti";
	}

	/// <summary>
	/// For the three bark names, a pet with mFbxScaleStage 1 or 2 gets the small bark sound instead
	/// of the table entry. Names missing from the table give null, which PlaySound treats as
	/// silent.
	/// </summary>
	private string GetAnimSound (NNPetAI pet,string animName)
	{
		if (animName == "dz_bark" || animName == "zl_bark" || animName == "zl_papingmu_bark") {
			if (pet.mPetData != null) {
				if (pet.mPetData.mFbxScaleStage == 1) {
					return "Audio/Sound/small_bark2";
				} 
				else if (pet.mPetData.mFbxScaleStage == 2) {
					return "Audio/Sound/small_bark2";
				}
			}
		}
		if(animSoundDict.ContainsKey(animName)){
			return animSoundDict [animName];
		}
		return null;
	}



	#region 解析xml 并 加载行为配置

	/// <summary>
	/// Example: time="3,8" sets minTime 3 and maxTime 8, while time="5" sets both to 5; loop="1"
	/// gives Loop and any other value gives Once. Must run before NAIActionMgr.xml, which looks
	/// animations up here.
	/// </summary>
	public string xml{
		set{
			if (CommonUtils.IsEmpty (value)) {
				return;
			}

			XmlNode xn =XMLFactory.ParseXML(value);
			XmlNodeList nodeList = xn.ChildNodes;
			foreach (XmlNode xNode in nodeList) {
				NAIAnimProp prop = new NAIAnimProp ();
				foreach (XmlAttribute item in xNode.Attributes) {
					string v=item.Value;
					switch (item.Name) {
					case "name":
						prop.name = v;
						break;
					case "anim":
						prop.anim = v;
						break;
					case "loop":
						prop.wrapMode = CommonUtils.ParseInt (v) == 1 ? WrapMode.Loop : WrapMode.Once;
						break;
					case "time":
						if (!CommonUtils.IsEmpty (v)) {
							string[] times = v.Split (',');
							prop.minTime = CommonUtils.ParseInt (times [0]);
							prop.maxTime = CommonUtils.ParseInt (times.Length > 1 ? times [1] : times [0]);
						}
						break;
					case "layer":
						prop.layer= (AnimLayer)CommonUtils.ParseInt(v);
						break;
					case "speed":
						prop.speed= CommonUtils.ParseFloat (v);
						break;
					}
				}
				mAnimNameDict[prop.name]=prop;
			}
			DebugTool.Log ("______加载AIAnimCfgMgr完成 共有", mAnimNameDict.Count,"个动画");
		}
	}

	#endregion
}
