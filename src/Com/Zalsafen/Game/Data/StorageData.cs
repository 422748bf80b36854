/*
 * List item data pairing a pet's data with the current store type.
 */
using UnityEngine;

using Com.Zalsafen.Common.UI;
namespace Com.Zalsafen.Game.Data
{
    using Data;

    public class StorageData : YxWrapItemData
    {
        public PetData petData;

        public int curStoreType;
    }
}
