/*
 * Tracks the scene objects that represent bag items and runs a simple swing animation on them.
 * Spawned transforms are kept in a static dictionary keyed by BagItem.key. CreateItem asks
 * ItemFactory to build an object and the CreatedCall callback registers it; RecoverItem and
 * DestoryALLItem remove objects. Swing state lives in a dictionary keyed by transform name and in
 * a list that UpdateShake walks, so Update has to be called every frame to advance and finish
 * swings.
 */
using UnityEngine;
using System.Collections.Generic;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Common.Factory;
using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Manager;


/// <summary>
/// ItemMgr管理物品
/// </summary>
public class ItemManager
{
    /// <summary>
    /// Values may be destroyed Unity objects, which compare equal to null, so callers test the
    /// value as well as ContainsKey.
    /// </summary>
    static Dictionary<string, Transform> itemsDic = new Dictionary<string, Transform>();

    /// <summary>
    /// Keyed by transform name, so two objects with the same name cannot swing at the same time.
    /// </summary>
    static Dictionary<string, ShakeItemData> shakeItemDict = new Dictionary<string, ShakeItemData>();

    /// <summary>
    /// Same entries as shakeItemDict, held in a list so UpdateShake can remove them by index while
    /// iterating.
    /// </summary>
    static List<ShakeItemData> shakeItemList = new List<ShakeItemData>();

    /// <summary>
    /// 销毁地图上全部的物品(物品Item)
    /// </summary>
    public static void DestoryALLItem()
    {
        // Destroys each registered object and then clears the map; unlike RecoverItem, no
        // ItemBase.CallGC runs here.
        var iter = itemsDic.GetEnumerator();
        while (iter.MoveNext())
        {
            Transform tf = iter.Current.Value;
            GameTool.Destroy(tf);
        }
        itemsDic.Clear();
    }

    public static Transform GetItemTf(BagItem item)
    {
        if (itemsDic.ContainsKey(item.key))
        {
            return itemsDic[item.key];
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// When no live object is registered, creation goes to the factory and the key is registered
    /// later in CreatedCall, so it is not yet in itemsDic when this returns. When an object exists,
    /// type 2 items with sub 1, 2, 12, 13 or 15 are moved to a fixed height above the current
    /// floor: 170 for sub 12 and 50 for the others. Any other item is logged as a duplicate.
    /// </summary>
    public static void CreateItem(BagItem item, Vector3 pos)
    {
        if (!itemsDic.ContainsKey(item.key) || itemsDic[item.key] == null)
        {
            ItemFactory.CreateItem(item, pos, CreatedCall, item);
        }
        else
        {
            if (item.Type == 2 && (item.Sub == 1 || item.Sub == 2 || item.Sub == 12
                || item.Sub == 13 || item.Sub == 15))
            {
                Vector3 localPos = itemsDic[item.key].localPosition;
                if (item.Sub == 12)
                {
                    localPos.y = 170 + GlobalParameters.CurFloorPositionY;
                }
                else
                {
                    localPos.y = 50 + GlobalParameters.CurFloorPositionY;
                }
                itemsDic[item.key].localPosition = localPos;
            }
            else
            {
                Debug.LogError("the item :" + item.key + "is aready exits! Try to create it repeatedly!");
            }
        }
    }

    /// <summary>
    /// The key part before the first underscore is the standard item id, so "305_2" looks up "305".
    /// Returns the first registered item with a known standard item that is neither a food pot (sub
    /// 1) nor a water pot (sub 2). A pot qualifies only if it sits at the current location with no
    /// target pet. Exceptions are logged and yield null.
    /// </summary>
    public static Transform GetPotInScene()
    {
        Transform potTf = null;
        try
        {
            foreach (string key in itemsDic.Keys)
            {
                string[] tmpArr = key.Split(new char[] { '_' });
                string stdItemId = tmpArr[0];
                StdItem stdItem = ItemMgr.i.GetStdItem(stdItemId);
                Transform tmpTransform = itemsDic[key];
                if(tmpTransform == null)
                {
                    continue;
                }
                if(stdItem != null)
                {
                    if(stdItem.Sub == 1)
                    {
                        FoodPot foodPot = tmpTransform.GetComponent<FoodPot>();
                        BagItem foodPotBagItem = foodPot.mData;
                        if (foodPotBagItem.location != GlobalParameters.CurLocation)//食盆的状态还没有改变时 打包出错
                        {
                            continue;
                        }
                        if (foodPot.tarPet != null)
                        {
                            continue;
                        }
                    }
                    else if(stdItem.Sub == 2)
                    {
                        WaterPot waterPot = tmpTransform.GetComponent<WaterPot>();
                        BagItem waterPotBagItem = waterPot.mData;
                        if (waterPotBagItem.location != GlobalParameters.CurLocation)//食盆的状态还没有改变时 打包出错
                        {
                            continue;
                        }
                        if (waterPot.tarPet != null)
                        {
                            continue;
                        }
                    }
                    return itemsDic[key];
                }
            }
        }
        catch(System.Exception e)
        {
            DebugTool.LogError(e.Message);
        }
        return potTf;
    }

    /// <summary>
    /// 收回物品
    /// </summary>
    public static void RecoverItem(BagItem item, bool manual = true)
    {
        DebugTool.LogError(item == null);
        DebugTool.LogError(itemsDic == null);
        if (itemsDic.ContainsKey(item.key))
        {
            if (itemsDic[item.key] != null && itemsDic[item.key].gameObject != null )
            {
                ItemBase itb = itemsDic[item.key].GetComponent<ItemBase>();
                if(itb != null)
                {
                    itb.CallGC(manual);
                }
                GameObject.Destroy(itemsDic[item.key].gameObject);
            }
            itemsDic.Remove(item.key);

            if(manual || item.Sub != 15)
            {
                item.location = Location.None;
            }
        }
        else
        {
            Debug.LogError("the item :" + item.key + "is not exits!");
        }
    }

    /// <summary>
    /// 加载场景中所有场景道具
    /// </summary>
    public static void CreateALLItemInSence()
    {
        List<BagItem> lstBagItem = BagMgr.i.GetItemsByTypeSub(UserMgr.i.curVisitUserId.ToString(), 2, 15);
        if (lstBagItem == null)
        {
            return;
        }

        for (int i = 0; i < lstBagItem.Count; i++)
        {
            BagItem item = lstBagItem[i];
            if (item.location != GlobalParameters.CurLocation)
            {
                continue;
            }
            if (GetItemTf(item) != null)
            {
                continue;//场景中已有处理，排除对场景初始化时存储在服务器的道具的重复创建
            }
            BagMgr.i.DropItemToScene(item);
        }
    }

    /// <summary>
    /// Registers the factory's new object; if a live object is already stored under the key, the
    /// new one is destroyed and the first one stays.
    /// </summary>
    static void CreatedCall(Transform itemTf, object param)
    {
        BagItem item = param as BagItem;
        if (!itemsDic.ContainsKey(item.key) || itemsDic[item.key] == null)
        {
            itemsDic[item.key] = itemTf;
        }
        else
        {
            Debug.LogError("the item :" + item.key + "is aready exits! repeatedly creating !");
            if (itemTf != null && itemTf != itemsDic[item.key])
            {
                GameObject.Destroy(itemTf.gameObject);
            }
        }
    }

    /// <summary>
    /// 晃动道具
    /// </summary>
    /// <param name="tf"></param>
    /// <param name="itemId"></param>
    public static void ShakeItem(Transform tf, string itemId)
    {
        PaintItemShakeType shakeType = ItemMgr.i.GetStdItem(itemId).shakeType;
        ShakeItem(tf, shakeType);
    }

    /// <summary>
    /// 晃动道具
    /// </summary>
    /// <param name="tf">道具的位置坐标</param>
    /// <param name="shakeType">晃动方式</param>
    public static void ShakeItem(Transform tf, PaintItemShakeType shakeType)
    {
        if ((byte)shakeType == (byte)PaintItemShakeType.ST_NONE)
        {
            return;
        }
        if (!shakeItemDict.ContainsKey(tf.name))
        {
            ShakeItemData data = new ShakeItemData();
            data.tf = tf;
            data.angle = 1;
            data.cnt = 10;
            data.flag = 1;
            data.shakeType = shakeType;
            data.eulerAngles = tf.eulerAngles;
            // Reading tfName here caches the transform's name, so UpdateShake can still find the
            // dictionary entry after the transform is destroyed.
            shakeItemDict[data.tfName] = data;
            shakeItemList.Add(data);

            AudioFactory.i.PlaySound("Audio/Sound/catapult", false);
        }
    }

    public static void Update()
    {
        UpdateShake();
    }

    /// <summary>
    /// Walks the list backwards so RemoveAt skips no entries. The limit is the integer 5 * cnt / 10
    /// degrees: cnt 10 gives 5, cnt 9 gives 4, and cnt 1 gives 0. Angles under 180 count as
    /// positive and those over 180 as negative wrapped values. Passing the limit in the current
    /// direction clamps just inside it, flips direction and rate and uses up one count; at zero the
    /// original angles are restored and the entry dropped.
    /// </summary>
    static void UpdateShake()
    {
        for (int i = shakeItemList.Count - 1; i >= 0; i--)
        {
            ShakeItemData shakeData = shakeItemList[i];
            if (shakeData.tf == null)
            {
                if (shakeItemDict.ContainsKey(shakeData.tfName))
                {
                    shakeItemDict.Remove(shakeData.tfName);
                }
                shakeItemList.RemoveAt(i);
                continue;
            }
            Vector3 angle = shakeData.tf.eulerAngles;
            float limitAngle = 5 * shakeData.cnt / 10;
            bool changed = false;
            float rotateVal = 0;
            switch (shakeData.shakeType)
            {
                case PaintItemShakeType.ST_AXIS_X:
                    rotateVal = angle.x;
                    break;
                case PaintItemShakeType.ST_AXIS_Z:
                    rotateVal = angle.z;
                    break;
                // An axis other than X or Z ends the swing at once.
                default:
                    shakeItemDict.Remove(shakeData.tfName);
                    shakeItemList.RemoveAt(i);
                    continue;
            }
            if (shakeData.flag == 1 && rotateVal < 180 && rotateVal >= limitAngle)
            {
                rotateVal = limitAngle - 0.01f;
                changed = true;
            }
            else if (shakeData.flag == -1 && rotateVal > 180 && rotateVal < 360 - limitAngle)
            {
                rotateVal = 360 - limitAngle + 0.01f;
                changed = true;
            }
            Vector3 rotateVect = Vector3.forward;
            switch (shakeData.shakeType)
            {
                case PaintItemShakeType.ST_AXIS_X:
                    angle.x = rotateVal;
                    rotateVect = shakeData.tf.right;
                    break;
                case PaintItemShakeType.ST_AXIS_Z:
                    angle.z = rotateVal;
                    rotateVect = shakeData.tf.forward;
                    break;
            }
            if (changed)
            {
                shakeData.flag *= -1;
                shakeData.angle *= -1;
                shakeData.cnt--;
                if (shakeData.cnt <= 0)
                {
                    angle = shakeData.eulerAngles;
                    shakeData.angle = 0;
                    shakeItemDict.Remove(shakeData.tfName);
                    shakeItemList.RemoveAt(i);
                }
            }
            shakeData.tf.eulerAngles = angle;
            // Turns by angle degrees per second around the transform's right (X) or forward (Z)
            // direction.
            shakeData.tf.RotateAround(rotateVect, Time.deltaTime * shakeData.angle);
        }

    }

}

/// <summary>
/// Per-transform swing state that ItemManager.UpdateShake reads and changes; flag and angle change
/// sign together at each clamp.
/// </summary>
public class ShakeItemData
{
    public Transform tf;

    public float angle;

    public int cnt;

    public int flag;

    public PaintItemShakeType shakeType;

    public Vector3 eulerAngles;

    private string _tfName = string.Empty;

    /// <summary>
    /// Filled from tf.name on the first read while tf is set and kept after that, so the name
    /// outlives the transform.
    /// </summary>
    public string tfName 
    { 
        get
        {
            if (CommonUtils.IsEmpty(_tfName) && tf != null)
            {
                _tfName = tf.name;
            }
            return _tfName;
        }
    }

    public ShakeItemData()
    {
    }
}
