/*
 * Plays pet animations through Unity's legacy Animation. Face changes go straight to the pet.
 * CrossFadeN marks the shown animation and starts a coroutine on Global. The coroutine cross-fades
 * with CrossFade2, waits for the returned duration and then reports the end or loop through a
 * callback. The callback fires only if the animation is still the pet's current one.
 */
using System.Collections;
using Com.Zalsafen.Common.Tool;
using UnityEngine;

public class NAIAnimationPlayer
	{
		/// <summary>
		/// The shortest fade, and the share of clip length used as the default fade.
		/// </summary>
		public const float F_DELAY = 0.3f;

		public NAIAnimationPlayer ()
		{
		}

		public static void RemoveMix (NNPetAI pet, string anim)
		{
			pet.RemoveFace (anim);
		}

		public static void PlayMixForever (NNPetAI pet, string anim)
		{
			pet.ChangeFace (anim);
		}


		/// <summary>
		/// This only changes the face; the duration and fade values have no effect here.
		/// </summary>
		public static void PlayMix (NNPetAI pet, string anim, float duration = 0, float fadeLength = F_DELAY)
		{
			pet.ChangeFace (anim);
		
		}

		#region Coroutine 播放动画，结束通知
		/// <summary>
		/// 淡入式过度播放N个动画，5.26 弃用5.4.0
		/// </summary>
		/// <param name="pet">Pet.</param>
		/// <param name="animParam">Anim param.</param>
		/// <param name="call">Call.</param>
		/// <param name="param">Param.</param>
		/// <param name="fadeLength">Fade length.循环时无用</param>
		/// <param name="layer">Layer.</param>
		public static void CrossFadeN (NNPetAI pet, NAIAnimParam animParam, NAICallbackDelegate call = null, NAICallbackDelegateParam param = null, 
			float fadeLength = float.MinValue, AnimLayer layer = AnimLayer.RootLayer)
		{
			pet._showAnimName=animParam.anim.anim;
			Global.i.StartCoroutine (WaitCrossFadeN (pet, animParam, call, param, fadeLength, layer));
		}

		/// <summary>
		/// 播放
		/// </summary>
		/// <returns>The cross fade n.</returns>
		/// <param name="pet">Pet.</param>
		/// <param name="animParam">Anim param.</param>
		/// <param name="call">Call.</param>
		/// <param name="param">Param.</param>
		/// <param name="fadeLength">Fade length.</param>
		/// <param name="layer">Layer.</param>
	private static IEnumerator WaitCrossFadeN (NNPetAI pet, NAIAnimParam animParam, 
			NAICallbackDelegate call = null, NAICallbackDelegateParam param = null, float fadeLength = 1f, AnimLayer layer = AnimLayer.RootLayer)
		{
			//标记该动画开始播放
			animParam.Start ();
			// A speed of exactly 1 counts as unset and is replaced by the configured clip speed.
			if (animParam.speed == 1) {//配置文件中读取的速度
				animParam.speed = animParam.anim.speed;
			}
			float delay = NAIAnimationPlayer.CrossFade2 (pet.animation, animParam.anim.anim, 
				animParam.anim.wrapMode, animParam.speed, fadeLength, (int)layer);
			// Looping clips return 0, so the wait falls back to the stored loopTime. A finite
			// duration is saved into loopTime for later calls.
			if (delay == 0) {
				delay = animParam.loopTime;
			} else {
				animParam.loopTime = delay;
			}
			yield return new WaitForSeconds (delay);

			if (pet != null) {
				//标记该动画播放结束
				animParam.End ();
				//先不使用状态机
				if(delay==0){
					param.process=NAIProcess.ANIM_LOOP;
				}else{
					param.process=NAIProcess.ANIM_END;
				}
				param.animParam=animParam;
				// The callback fires only if the pet is still playing this animation, so a
				// superseded animation does not report its end.
				if(pet.curPetAIParam.curPlayAnim.name==animParam.name){
					call (param);
				}
			}
		}
		#endregion

		
		//动画CrossFade
		//@param layer指定播放动画的层级,层级越高，越优先显示
		static float CrossFade2 (Animation ani, string animName = null, WrapMode wrapMode = WrapMode.Once, float fSpeed = float.MinValue, float fadeLength = float.MinValue, int layer = 1)
		{
			// A missing Animation, empty name or unknown clip returns 0, which the caller treats
			// like a loop.
			if (ani== null || CommonUtils.IsEmpty(animName) || ani[animName]==null) {
				DebugTool.LogWarning("没有动画:",animName);
				return 0;
			}
			if(fSpeed == float.MinValue){
				fSpeed=ani[animName].speed;
			}
			if(fadeLength == float.MinValue){
				// The default fade is 30% of the clip length, clamped to 0.3–1 seconds. A 2 s clip
				// fades over 0.6 s, a 5 s clip gives 1.5 s, clamped to 1, and a 0.5 s clip gives
				// 0.15 s, raised to 0.3.
				fadeLength=ani[animName].length*F_DELAY;
			}
			fadeLength=Mathf.Clamp(fadeLength,F_DELAY,1f);
			ani [animName].speed = fSpeed;
			// Speed -1 plays the clip backwards, so playback starts at the last frame.
			if (fSpeed == -1) {
				ani [animName].time = ani [animName].length;
			}
			ani [animName].wrapMode = wrapMode;
			ani [animName].layer = layer;
			// The wait is 95% of the real play time, so the callback comes just before the clip
			// ends. A 2 s clip at speed 1 waits 1.9 s, and at speed -2 it waits 0.95 s.
			float duration = ani [animName].length / Mathf.Abs( fSpeed)*0.95f;
			ani.CrossFade (animName, fadeLength);
			if(wrapMode==WrapMode.Loop){
				duration=0;
			}
			return duration;
		}
	}
