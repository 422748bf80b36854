/*
 * Singleton that decides whether the user counts as bound to an account, and that reads, writes
 * and clears the stored user name and password in the "account" section through FileMgr.
 */
using Com.Zalsafen.Common.Data;
using Com.Zalsafen.Common.Factory;
using Com.Zalsafen.Common.Manager;
using Com.Zalsafen.Common.Net;
using Com.Zalsafen.Common.Plat;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Data;
using UnityEngine;

namespace Com.Zalsafen.Game.Manager
{
    /// <summary>
    /// 加载管理
    /// </summary>
    public class LoadMgr
    {
        private static LoadMgr _i;

        private LoadMgr() { }

        public static LoadMgr i
        {
            get
            {
                if (_i == null)
                    _i = new LoadMgr();

                return _i;
            }
        }

        /// <summary>
        /// 平台登陆或者本服登陆下绑定过帐户
        /// </summary>
        public bool bIsHaveBind
        {
            get {
                // A platform login counts as bound on its own, without checking any stored
                // credentials.
                if (PrisaLin.GetCurrentPlatform().PlatLogin())
                {
                    return true;
                }

                string userName = string.Empty;
                string pwd = string.Empty;

                TryGetAccount(
                    out userName,
                    out pwd);
                // The user counts as bound only if a stored user name or a stored password is
                // non-empty.
                if(CommonUtils.IsEmpty(userName) && CommonUtils.IsEmpty(pwd))
                {
                    return false;
                }
                return true;
            }
        }

        public void TryGetAccount(out string userName, out string pwd)
        {
            userName = FileMgr.i.GetVal("account", "user_name", string.Empty);
            pwd = FileMgr.i.GetVal("account", "pwd", string.Empty);
        }

        public void SaveAccount(string userName, string pwd)
        {
            // A null argument is stored as an empty string, which matches the empty default that
            // TryGetAccount reads back.
            FileMgr.i.AddVal("account", "user_name", userName == null ? string.Empty : userName);
            FileMgr.i.AddVal("account", "pwd", pwd == null ? string.Empty : pwd);
        }

        public void ClearAccount()
        {
            // This removes the whole "account" section, so bIsHaveBind is then false unless the
            // platform login check passes.
            FileMgr.i.Clear("account");
        }
        
    }

}
