/*
 * One platform of five contestant slots. SetBeautyData gives each slot a sign-up number and
 * records whether any of them has contest data. CheckShowHomeInfo finds the slot nearest the
 * centre of the screen, if any, and tells it to show its info.
 */
using Com.Zalsafen.Common.Data;
using Com.Zalsafen.Common.Tool;
using Pathfinding;
using UnityEngine;

public class NBeautyUnit : MonoBehaviour
{
    public const int UNIT_PET_CNT = 5;
    public GameObject tempFloor1;
    public GameObject tempFloor2;
    public BeautyItem[] pets = new BeautyItem[UNIT_PET_CNT];
    /// <summary>
    /// BeautyScene reads this flag to decide whether it may recycle platforms further out.
    /// </summary>
    public bool isEmpty = true;

    public void SetBeautyData(int[] pet)
    {
        // Reset on each refill, then cleared as soon as any number has data.
        isEmpty = true;
        for (int i = 0; i < pets.Length; i++)
        {

            if (BeautyMgr.i.GetDataByNo(pet[i]) != null)
            {
                isEmpty = false;
            }
            pets[i].SetZoneInfo(pet[i], false);
        }
    }

    public void CheckShowHomeInfo()
    {
        bool flag = false;
        BeautyItem target = null;
        Vector3 itemPos = Vector3.zero;
        for (int i = 0; i < 5; i++)
        {
            target = pets[i];
            // A slot counts as central when its viewport x lies between 0.4 and 0.6. The first
            // such slot in array order wins.
            itemPos = BeautyScene.i.mainCamera.camera.WorldToViewportPoint(target.transform.position);
            if (itemPos.x >= 0.4f && itemPos.x <= 0.6f)
            {
                flag = true;
                break;
            }
        }
        if (flag)
        {
            // The viewport x is scaled to 1024 units, so 0.5 becomes 512.
            target.OnPoint(itemPos.x * 1024);
        }
        else
        {
            BeautyUI.i.HideBeautyInfo();
        }
    }

    public void SetPetsInactive()
    {
        for (int i = 0; i < UNIT_PET_CNT; ++i)
        {
            pets[i].SetPetsInactive();
        }
    }
    public void SetPetsActive()
    {
        for (int i = 0; i < UNIT_PET_CNT; ++i)
        {
            pets[i].SetPetsActive();
        }
    }
}
