/*
 * Works out, from the current user's data and the server clock, which pet-robot features are
 * active, and opens the bag UI for switching batteries. Each feature property re-reads
 * UserMgr.i.MyUserData on every access, so it follows the latest user data and reports false while
 * that data is null. A robot mode counts only while its end time has not passed: the guard modes
 * depend on IsGuardRobotOverrude and the experience-picking modes on IsFeedRobotOverrude.
 * OpenEnergyBag stores two callbacks in public fields before the bag opens, and
 * ChargeSuccessCallBack later fires the stored charge callback on the main thread.
 */
using Com.Zalsafen.Common.Data;

namespace Com.Zalsafen.Game.Manager
{
    public class RobotMgr
    {
        public CallFunc switchBatteryCbk;
        public CallFunc chargeSuccessCallBack;
        public RobotMgr()
        {
        }

        private static RobotMgr ins;
        /// <summary>
        /// Lazily created shared instance. The constructor is public, so other instances can still
        /// be made, but they are separate from this one.
        /// </summary>
        public static RobotMgr i
        {
            get
            {
                if (ins == null)
                {
                    ins = new RobotMgr();
                }
                return ins;
            }
        }

        /// <summary>
        /// Prevent_Stranger_Pick_Coin turns on both this property and IsAutoDefendStranger, so one
        /// guard mode can report two features.
        /// </summary>
        public bool IsAutoPickGoldOn
        {
            get
            {
                var userData = UserMgr.i.MyUserData;
                if (userData != null)
                {
                    if (userData.guardRobotType == GuardRobotType.Auto_Pick_Coin
                        || userData.guardRobotType == GuardRobotType.Prevent_Stranger_Pick_Coin)
                    {
                        if (IsGuardRobotOverrude == false)
                        {
                            return true;
                        }
                    }
                }
                return false;
            }
        }
        public bool IsAutoPickExpOn
        {
            get
            {
                var userData = UserMgr.i.MyUserData;
                if (userData != null)
                {
                    if (userData.careRobotType == CareRobotType.Auto_Feed_Pick
                        || userData.careRobotType == CareRobotType.Auto_Pick_Exp)
                    {
                        if (IsFeedRobotOverrude == false)
                        {
                            return true;
                        }
                    }
                }
                return false;
            }
        }
        public bool IsAutoDefendStranger
        {
            get
            {
                var userData = UserMgr.i.MyUserData;
                if (userData != null)
                {
                    if (userData.guardRobotType == GuardRobotType.Prevent_Stranger
                        || userData.guardRobotType == GuardRobotType.Prevent_Stranger_Pick_Coin)
                    {
                        if (IsGuardRobotOverrude == false)
                        {
                            return true;
                        }
                    }
                }
                return false;
            }
        }
        /// <summary>
        /// True once the server time is strictly later than careRobotEndTime, so at the exact end
        /// moment the robot still counts as active. With no user data it reports false, which means
        /// not expired.
        /// </summary>
        public bool IsFeedRobotOverrude
        {
            get
            {
                var userData = UserMgr.i.MyUserData;
                if (userData != null)
                {
                    return BaseData.nowServerDateTime > userData.careRobotEndTime;
                }
                return false;
            }
        }
        public bool IsGuardRobotOverrude
        {
            get
            {
                var userData = UserMgr.i.MyUserData;
                if (userData != null)
                {
                    return BaseData.nowServerDateTime > userData.guardRobotEndTime;
                }
                return false;
            }
        }
        /// <summary>
        /// True if either robot has expired.
        /// </summary>
        public bool IsOverrude
        {
            get { return IsFeedRobotOverrude || IsGuardRobotOverrude; }
        }


        public void ChargeSuccessCallBack()
        {
            if (chargeSuccessCallBack != null)
            {
                // The dispatched delegate reads the field when it runs on the main thread, and it
                // always passes null as the argument.
                Tool.GameBridge.yxClient.DispatchToMainThread(delegate (BaseDto a)
				{
					chargeSuccessCallBack(null);
				}, null);
            }
        }

        /// <summary>
        /// 打开背包，切换电池
        /// </summary>
        /// <param name="userCallBack"> 送礼物醒来 调用 </param>
        public void OpenEnergyBag(CallFunc userCallBack, CallFunc chargeCallBack)
        {
            // Both fields are overwritten on every call, so only the callbacks from the latest
            // opening are kept.
            switchBatteryCbk = userCallBack;
            chargeSuccessCallBack = chargeCallBack;
            BagUI.OpenUI(BagUITypeDef.FEED, 3);
        }

        public void CloseBagUI()
        {
            if (null != BagUI.i)
            {
                BagUI.i.OnClickClose(null);
            }
        }
    }
}
