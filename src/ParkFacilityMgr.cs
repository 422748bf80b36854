/*
 * Indexes the facility controllers under this object by facility id and routes server-driven use
 * requests to them. Awake looks up each child's facility data by the child's name, skips children
 * that have none, and passes the data to that child's ParkFacilityController. A later child with
 * the same id replaces an earlier one.
 */
using System.Collections.Generic;
using Com.Zalsafen.Game.Manager;
using UnityEngine;

public class ParkFacilityMgr : MonoBehaviour
{
    Dictionary<int, ParkFacilityController> facilityDic;

    void Awake()
    {
        facilityDic = new Dictionary<int, ParkFacilityController>();
        for (int i = 0; i < transform.childCount; i++)
        {
            var child = transform.GetChild(i);
            var data = ParkFacilityCfg.i.GetFacilityData(child.name);
            if (data == null) { continue; }
            facilityDic[data.id] = child.GetComponent<ParkFacilityController>();
            facilityDic[data.id].SetFacilityData(data);
        }
    }

    public void UserFacility(int userId, int t_user_id, Transform userDog, int facilityId)
    {
        if (userDog == null)
        {
            return;
        }
        if (!facilityDic.ContainsKey(facilityId))
        {
            Debug.LogError("invalid facility id");
            return;
        }

        // Marks t_user_id as using a facility before forcing the use; a null dog or an unknown id
        // returns earlier, with no state change.
        ParkMgr.i.SetParkState(t_user_id, ParkState.FACILITY);
        facilityDic[facilityId].ForceUseFacility(userId, t_user_id, userDog);
    }

    public void EndUserFacility(int userId, int t_user_id, Transform userDog, int facilityId)
    {
        if (!facilityDic.ContainsKey(facilityId))
        {
            Debug.LogError("invalid facility id");
            return;
        }
    }
}
