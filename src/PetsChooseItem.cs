/*
 * Holds a wrap-list item's int type, plus a transform for placing pets.
 */
using Com.Zalsafen.Common.UI;
using UnityEngine;

public class PetsChooseItemData : YxWrapItemData
{
    public int type;
}

public class PetsChooseItem : YxBaseUI
{
    public Transform petsParent;
}
