using UnityEngine;
using Com.Zalsafen.Game.Tool;

namespace Com.Zalsafen.Common.Tool
{
    /// <summary>
    /// Called with a created item and the caller's param.
    /// </summary>
    public delegate void ItemCreateCallback(Transform itemTf, object param);

    /// <summary>
    /// Makes the models of items from their item id.
    /// </summary>
    public class ItemFactory
    {
        /// <summary>
        /// A new instance of the item's model; null when there is none.
        /// </summary>
        public static GameObject LoadItem(string itemId)
        {
            GameObject go = UnityTools.GetResources<GameObject>(GameTool.GetFbxPathByItemId(itemId), true);
            if (go == null)
            {
                DebugTool.LogError("[ItemFactory.LoadItem] no model for item : " + itemId);
                return null;
            }
            go.name = itemId;
            return go;
        }

        /// <summary>
        /// The ItemBase kind of a placed item: the food and water pots (type 2, sub 1 and 2); null
        /// for the others.
        /// </summary>
        private static System.Type ItemScript(BagItem item)
        {
            if (item.Type == (int)ConsumablesType.Consumables && item.Sub == (int)ConsumablesSubs.FOOD_POT)
            {
                return typeof(FoodPot);
            }
            if (item.Type == (int)ConsumablesType.Consumables && item.Sub == (int)ConsumablesSubs.WATER_POT)
            {
                return typeof(WaterPot);
            }
            return null;
        }

        /// <summary>
        /// Creates the item's model at the world position pos, gives its ItemBase the item and
        /// calls back with it; nothing is called when the model is missing.
        /// </summary>
        public static void CreateItem(BagItem item, Vector3 pos, ItemCreateCallback callback, object param)
        {
            if (item == null)
            {
                return;
            }
            GameObject go = LoadItem(item.sId);
            if (go == null)
            {
                return;
            }
            if (!CommonUtils.IsEmpty(item.key))
            {
                go.name = item.key;
            }
            go.transform.position = pos;
            // Pots get their behaviour here, as the droppings get theirs in House.
            System.Type kind = ItemScript(item);
            ItemBase itemBase = (kind == null ? go.GetComponent<ItemBase>() : go.GetComponent(kind)) as ItemBase;
            if (itemBase == null && kind != null)
            {
                itemBase = go.AddComponent(kind) as ItemBase;
            }
            if (itemBase != null)
            {
                itemBase.mData = item;
                itemBase.Init();
            }
            if (callback != null)
            {
                callback(go.transform, param);
            }
        }
    }
}
