/*
 * A reward chest. When the player's pet enters it, the chest rolls a number from 1 to 100, spawns
 * reward items at its own spot and destroys itself. The spawned items have their colliders off and
 * start moving on staggered delays through SetMoveTime, so they fly away by themselves instead of
 * waiting to be touched.
 */
using UnityEngine;
using System.Collections.Generic;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Tool;

public class RaceChest : RaceBaseItem
{
    void OnTriggerEnter(Collider other)
    {
        if (other.tag.CompareTo("shit") == 0)
        {
            return;
        }
        GameObject go = null;
        CharacterController cr = other.gameObject.GetComponent<CharacterController>();
        if (cr == null)
        {
            PetFG pfg = other.gameObject.GetComponent<PetFG>();
            if(pfg != null)
            {
                go = pfg.mTargetGo;
            }
        }
        else
        {
            go = other.gameObject;
        }
        

        // Only the player's pet opens the chest, and other racers pass through.
        if (go == RaceScene.i.racePet.gameObject)
        {
            GetComponent<BoxCollider>().enabled = false;
            // The bands are: 1-30 gives one energy, 31-60 two coin items (2 × 10 = 20), 61-70 one
            // bone, 71-85 three coin items (30), 86-95 two energy, and 96-100 five coin items
            // (50). A value outside 1-100 spawns nothing, but the chest is still destroyed.
            int v = CommonUtils.GetRandomInt(1, 101);
            if (v <= 30)
            {
                DebugTool.Log("能量1");
                CreatItems(8, 1);                
            }
            else if (v > 30 && v <= 60)
            {
                DebugTool.Log("金币20");
                CreatItems(4, 2);
            }
            else if (v > 60 && v <= 70)
            {
                DebugTool.Log("绑骨1");
                CreatItems(7, 1);
            }
            else if (v > 70 && v <= 85)
            {
                DebugTool.Log("金币30");
                CreatItems(4, 3);
            }
            else if (v > 85 && v <= 95)
            {
                DebugTool.Log("能量2");
                CreatItems(8, 2);
            }
            else if (v > 95 && v <= 100)
            {
                DebugTool.Log("金币50");
                CreatItems(4, 5);
            }
            Destroy(this.gameObject);
        }
    }

    /// <summary>
    /// type indexes RaceScene.i.itemPrefabs. Index 4 is set up as RaceMoney type 1 worth 10 each, 8
    /// as RaceEnergy worth 1, and 7 as RaceMoney type 2 worth 1.
    /// </summary>
    void CreatItems(int type, int num)
    {
        List<GameObject> list = new List<GameObject>();
        for (int i = 0; i < num; i++)
        {
            GameObject goRacerMap = (GameObject)Instantiate(RaceScene.i.itemPrefabs[type]);
            // Spawns under the chest's parent with the chest's local position, so rewards appear
            // where the chest stood.
            goRacerMap.transform.parent = this.transform.parent; ;
            goRacerMap.transform.localEulerAngles = Vector3.zero;
            goRacerMap.transform.localPosition = this.transform.localPosition;
            if (goRacerMap.GetComponent<BoxCollider>() != null)
            {
                // With the collider off, the item cannot start moving by contact, only through
                // SetMoveTime.
                goRacerMap.GetComponent<BoxCollider>().enabled = false;
            }
            if (type == 4)
            {
                goRacerMap.GetComponent<RaceMoney>().MoneyType = 1;
                goRacerMap.GetComponent<RaceMoney>().MoneyAmount = 10;
            }
            else if (type == 8)
            {
                goRacerMap.GetComponent<RaceEnergy>().EnergyAmount = 1;
            }
            else if (type == 7)
            {
                goRacerMap.GetComponent<RaceMoney>().MoneyType = 2;
                goRacerMap.GetComponent<RaceMoney>().MoneyAmount = 1;
            }
            list.Add(goRacerMap);
        }

        SetMoveTime(list);
    }

    void SetMoveTime(List<GameObject> list)
    {
        int n = list.Count;
        for (int i = 0; i < n; i++)
        {
            // Delays are 0.2 s times the position, so five coins leave at 0.2, 0.4, 0.6, 0.8 and
            // 1.0 seconds.
            list[i].GetComponent<RaceBaseItem>().SetMoveTime(0.2f * (i + 1));
        }
    }
}
