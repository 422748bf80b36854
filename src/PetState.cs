/*
 * Care-state subclasses that map a current value mValue, against a maximum mMax, onto a stage enum
 * and a stage name. GetStage returns the enum's Invalid when CheckInValid says so; otherwise it
 * compares mValue with PERCENT fractions of mMax. GetStageName recomputes the stage and returns a
 * lowercase name, or empty for invalid stages. InitMaxValue sets mMax from fixed constants or from
 * four level bands. CharacterState always reports stage 0, and AffectionState always an empty
 * name.
 */
using System;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.Const;
using Com.Zalsafen.Common.Manager;
using Com.Zalsafen.Common.Event;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Const;
using Com.Zalsafen.Game.Tool;

	/// <summary>
	/// 情感
	/// </summary>
	public class EmotionState : BaseCareState {
		public EmotionState () {
			
		}

		public override int GetStage () {
			if (CheckInValid ()) {
				return (int)PetSpriteState.Invalid;
			}
		
			// Every check is strict less-than, so a value exactly on a PERCENT10, PERCENT30 or
			// PERCENT80 boundary falls into the higher band.
			if (mValue < mMax * PERCENT10) {
				return (int)PetSpriteState.Dispirited;
			} else if (mValue < mMax * PERCENT30) {
				return (int)PetSpriteState.Unhappy;
			} else if (mValue < mMax * PERCENT80) {
				return (int)PetSpriteState.Normal;
			} else {
				return (int)PetSpriteState.Happy;
			}
		}

		public override string GetStageName () {
			int stage = this.GetStage ();
			switch ((PetSpriteState) stage) {
			case PetSpriteState.Dispirited:
			case PetSpriteState.Unhappy:
			case PetSpriteState.Normal:
			case PetSpriteState.Happy:
				// Names come from the enum member names lowercased, so renaming a member changes
				// the returned string.
				return ((PetSpriteState) stage).ToString().ToLower();
			default:
				return string.Empty;
			}
		}
		
		public override void InitMaxValue (int level) {
			// The maximum does not depend on level, and unlike the eat, drink and clean states the
			// base InitMaxValue is not called.
			mMax = PetConst.MAX_EMOTION_VALS;
		}
	}
	
	/// <summary>
	/// 性格
	/// </summary>
	public class CharacterState : BaseCareState {
		public CharacterState () {
			
		}

		public override int GetStage () {
			// Fixed stage without the invalid check; the base InitMaxValue is inherited unchanged.
			return 0;
		}
		
		public override string GetStageName () {
			return string.Empty;
		}
	}
	
	/// <summary>
	/// 饥饿
	/// </summary>
	public class EatState : BaseCareState {
		public EatState () {
		}
		
		public override int GetStage () {
			if (CheckInValid ()) {
				return (int)PetHungerState.Invalid;
			}
			
			if (mValue < mMax * PERCENT10) {
				return (int)PetHungerState.Bad;
			} else if (mValue < mMax * PERCENT30) {
				return (int)PetHungerState.NotWell;
			} else if (mValue < mMax * PERCENT80) {
				return (int)PetHungerState.Good;
			} else {
				return (int)PetHungerState.Full;
			}
		}
		
		/// <summary>
		/// Fixed literals rather than enum names, so these strings stay stable if the enum is
		/// renamed.
		/// </summary>
		public override string GetStageName () {
			int stage = this.GetStage ();
			switch ((PetHungerState) stage) {
			case PetHungerState.Bad:
				return "bad";
			case PetHungerState.NotWell:
				return "notwell";
			case PetHungerState.Good:
				return "good";
			case PetHungerState.Full:
				return "full";
			default:
				return string.Empty;
			}
		}
		
		public override void InitMaxValue (int level) {
			// The base runs first, then mMax is overwritten by level band: up to 10 uses [0],
			// 11–15 uses [1], 16–20 uses [2], and above uses [3]. For example, level 12 takes
			// MAX_EAT_VALS[1].
			base.InitMaxValue (level);
			if (level <= 10) {
				mMax = PetConst.MAX_EAT_VALS[0];
			} else if (level <= 15) {
				mMax = PetConst.MAX_EAT_VALS[1];
			} else if (level <= 20) {
				mMax = PetConst.MAX_EAT_VALS[2];
			} else {
				mMax = PetConst.MAX_EAT_VALS[3];
			}
		}
	}
	
	/// <summary>
	/// 口渴
	/// </summary>
	public class DrinkState : BaseCareState {
		public DrinkState () {
		}
		
		public override int GetStage () {
			if (CheckInValid ()) {
				return (int)PetThirstyState.Invalid;
			}
			
			// Same strict bands as hunger, against the thirst enum.
			if (mValue < mMax * PERCENT10) {
				return (int)PetThirstyState.Bad;
			} else if (mValue < mMax * PERCENT30) {
				return (int)PetThirstyState.NotWell;
			} else if (mValue < mMax * PERCENT80) {
				return (int)PetThirstyState.Good;
			} else {
				return (int)PetThirstyState.Full;
			}
		}
		
		public override string GetStageName () {
			int stage = this.GetStage ();
			switch ((PetThirstyState) stage) {
			case PetThirstyState.Bad:
				return "bad";
			case PetThirstyState.NotWell:
				return "notwell";
			case PetThirstyState.Good:
				return "good";
			case PetThirstyState.Full:
				return "full";
			default:
				return string.Empty;
			}
		}
		
		public override void InitMaxValue (int level) {
			base.InitMaxValue (level);
			// Same level bands as hunger; level 21 takes MAX_DRINK_VALS[3].
			if (level <= 10) {
				mMax = PetConst.MAX_DRINK_VALS[0];
			} else if (level <= 15) {
				mMax = PetConst.MAX_DRINK_VALS[1];
			} else if (level <= 20) {
				mMax = PetConst.MAX_DRINK_VALS[2];
			} else {
				mMax = PetConst.MAX_DRINK_VALS[3];
			}
		}
	}
	
	/// <summary>
	/// 健康
	/// </summary>
	public class HealthState : BaseCareState {
		public HealthState () {
		}
		
		public override int GetStage () {
			if (CheckInValid ()) {
				return (int)PetHealthState.Invalid;
			}
			
			// Only three bands: anything below the PERCENT30 mark is Unhealthy, and no lower band
			// exists.
			if (mValue < mMax * PERCENT30) {
				return (int)PetHealthState.Unhealthy;
			} else if (mValue < mMax * PERCENT80) {
				return (int)PetHealthState.OK;
			} else {
				return (int)PetHealthState.Healthy;
			}
		}
		
		public override string GetStageName () {
			int stage = this.GetStage ();
			switch ((PetHealthState) stage) {
			case PetHealthState.Unhealthy:
				// Reuses the hunger and thirst names, with "notwell" for Unhealthy and "good" for
				// Healthy.
				return "notwell";
			case PetHealthState.OK:
				return "ok";
			case PetHealthState.Healthy:
				return "good";
			default:
				return string.Empty;
			}
		}
		
		public override void InitMaxValue (int level) {
			// Fixed at 100 regardless of level, and the base is not called.
			mMax = 100;
		}
	}
	
	/// <summary>
	/// 亲密度
	/// </summary>
	public class AffectionState : BaseCareState {
		public AffectionState () {
		}

		public override int GetStage () {
			if (CheckInValid ()) {
				return (int)AffectionLevel.Invalid;
			}
			
			// Five bands in steps of PERCENT20, PERCENT40, PERCENT60 and PERCENT80. The maximum
			// comes from the inherited base InitMaxValue.
			if (mValue < mMax * PERCENT20) {
				return (int)AffectionLevel.Friendship;
			} else if (mValue < mMax * PERCENT40) {
				return (int)AffectionLevel.Love;
			} else if (mValue < mMax * PERCENT60) {
				return (int)AffectionLevel.Dear;
			} else if (mValue < mMax * PERCENT80) {
				return (int)AffectionLevel.ChiefInWife;
			} else {
				return (int)AffectionLevel.Marry;
			}
		}
		
		/// <summary>
		/// Every stage, valid or not, maps to an empty string.
		/// </summary>
		public override string GetStageName () {
			int stage = this.GetStage ();
			switch ((AffectionLevel) stage) {
			case AffectionLevel.Friendship:
				return string.Empty;
			case AffectionLevel.Love:
				return string.Empty;
			case AffectionLevel.Dear:
				return string.Empty;
			case AffectionLevel.ChiefInWife:
				return string.Empty;
			case AffectionLevel.Marry:
				return string.Empty;
			default:
				return string.Empty;
			}
		}
	}
	/// <summary>
	/// 洗澡
	/// </summary>
	public class CleanState : BaseCareState {
		public CleanState () {
			
		}
		
		public override int GetStage () {
			if (CheckInValid ()) {
				return (int)PetCleanState.Invalid;
			}
			
			// Same four strict bands as the other care states, against the clean enum.
			if (mValue < mMax * PERCENT10) {
				return (int)PetCleanState.Dirty;
			} else if (mValue < mMax * PERCENT30) {
				return (int)PetCleanState.ASmell;
			} else if (mValue < mMax * PERCENT80) {
				return (int)PetCleanState.Clean;
			} else {
				return (int)PetCleanState.Cleaner;
			}
		}
		
		public override string GetStageName () {
			int stage = this.GetStage ();
			switch ((PetCleanState) stage) {
			case PetCleanState.Dirty:
				return "dirty";
			case PetCleanState.ASmell:
				return "asmell";
			case PetCleanState.Clean:
				return "clean";
			case PetCleanState.Cleaner:
				return "cleaner";
			default:
				return string.Empty;
			}
		}
		
		public override void InitMaxValue (int level) {
			base.InitMaxValue (level);
			// Same level bands as hunger and thirst, reading MAX_CLEAN_VALS.
			if (level <= 10) {
				mMax = PetConst.MAX_CLEAN_VALS[0];
			} else if (level <= 15) {
				mMax = PetConst.MAX_CLEAN_VALS[1];
			} else if (level <= 20) {
				mMax = PetConst.MAX_CLEAN_VALS[2];
			} else {
				mMax = PetConst.MAX_CLEAN_VALS[3];
			}
		}
	}
