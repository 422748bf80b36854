/*
 * Reads VIP level config held in VipMgr and exposes it per VIP type, normal or super. GetVipItem
 * looks up one level and returns null when the level or type is unknown. GetVipInfo builds a UI
 * wrap list for a type once and stores it in VipMgr. Every later call then returns that same
 * stored list.
 */
using System.Collections.Generic;
using UnityEngine;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Data;
using Com.Zalsafen.Common.UI;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Common.Logic;

namespace Com.Zalsafen.Game.Logic
{
    /// <summary>
    /// vip逻辑类
    /// </summary>
    public class VipLogic : ABaseLogic
    {
        public VipLogic()
        {

        }

        /// <summary>
        /// Returns null when the level key is absent or the type is neither normal nor super.
        /// </summary>
        public VipItem GetVipItem(E_VIP_TYPE eType,int nLv)
        {
            switch (eType)
            {
                case E_VIP_TYPE.E_NORMAL_VIP:
                    if (VipMgr.i.normalVipDict.ContainsKey(nLv))
                    {
                        return VipMgr.i.normalVipDict[nLv];
                    }
                    break;
                case E_VIP_TYPE.E_SUPER_VIP:
                     if (VipMgr.i.superVipDict.ContainsKey(nLv))
                    {
                        return VipMgr.i.superVipDict[nLv];
                    }
                    break;
            }
            return null;
        }
        /// <summary>
        /// 得到vip信息
        /// </summary>
        /// <param name="eType"></param>
        /// <returns></returns>
        public List<YxWrapItemData> GetVipInfo(E_VIP_TYPE eType)
        {
            switch (eType)
            {
                case E_VIP_TYPE.E_NORMAL_VIP:
                    // The list is built only once. If it already has entries it is returned
                    // unchanged, so later changes to normalVipDict are not reflected.
                    if (VipMgr.i.normalViplt.Count > 0)
                    {
                        return VipMgr.i.normalViplt;
                    }
                    else
                    {
                        if (VipMgr.i.normalVipDict.Count > 0)
                        {
                            // Walks keys 1 through Count in ascending order. For example, three
                            // entries keyed 1, 2 and 3 yield levels 1, 2 and 3 in that order, and
                            // null entries are skipped. If the config is empty, the empty stored
                            // list is returned and the next call tries again.
                            for (int i = 0; i < VipMgr.i.normalVipDict.Count; i++)
                            {
                                if (VipMgr.i.normalVipDict.ContainsKey(i + 1))
                                {
                                    if (VipMgr.i.normalVipDict[i + 1] == null)
                                    {
                                        continue;
                                    }
                                    VipUIWrapItemData _Data = new VipUIWrapItemData();
                                    _Data.item = VipMgr.i.normalVipDict[i + 1];
                                    VipMgr.i.normalViplt.Add(_Data);
                                }
                            }
                        }
                    }
                    return VipMgr.i.normalViplt;
                case E_VIP_TYPE.E_SUPER_VIP:
                    if (VipMgr.i.superViplt.Count > 0)
                    {
                        return VipMgr.i.superViplt;
                    }
                    else
                    {
                        if (VipMgr.i.superVipDict.Count > 0)
                        {
                            // Same build-once walk as the normal branch, over superVipDict into
                            // superViplt.
                            for (int i = 0; i < VipMgr.i.superVipDict.Count; i++)
                            {
                                if (VipMgr.i.superVipDict.ContainsKey(i + 1))
                                {
                                    if (VipMgr.i.superVipDict[i + 1] == null)
                                    {
                                        continue;
                                    }
                                    VipUIWrapItemData _Data = new VipUIWrapItemData();
                                    _Data.item = VipMgr.i.superVipDict[i + 1];
                                    VipMgr.i.superViplt.Add(_Data);
                                }
                            }
                        }
                    }
                    return VipMgr.i.superViplt;
                default:
                    // An unknown type gets a new, uncached empty list.
                    return new List<YxWrapItemData>();
            }
        }
    }
}
