/*
 * Full static description of an item, extending BaseItem with shop, bag, clothing, painting, album
 * and pet settings held as public fields. Name and description are filled lazily from ItemMgr's
 * ItemDescription for this sId. The street door and window ids come from dftStreetItemIds. isBar
 * caches a yes/no, derived from the item's type and sub, as an int where -1 means not yet
 * computed.
 */
using System.Collections.Generic;
using UnityEngine;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Manager;

public class StdItem : BaseItem {
    public string[] dftStreetItemIds = new string[0];

    public int maxAddNum;
    public int buyAddNum;
    public bool isTradeable;
    private string _name = string.Empty;
    private string _des = string.Empty;

    private int _isBar = -1;
    public int level;
    public int vip;
    public int extremeVIP;
    public int expire;
    public float fbxScale = 1f;
    public float scaleAlbumFbx = 1f;
    public float scaleAlbumIcon = 1f;

    public string iconId;
    public string fbxId;
    public string pngId;

    public List<TypeSub> bagTypeSub;
    public TypeSub shopTypeSub;

    public string productId;
    public string emboitement;
    public AttributeType attributeType;
    public int addAttributeValue;
    public int powerAddVal;
    public ClothesLevel mClothRank;
    public ClothesSeason mClothSeason;
    public ClothesStyle mClothStyle;
    public int mQuality;
    public int mPrimaryRarity;
    public string[] mHidenBodyPart;
    public bool paintCanFind;
    public PaintFindProp[] paintFindLevel;
    public bool paintIsRotatable;
    public int paintOccurScene;
    public PaintItemShakeType shakeType;
    public float paintHeight;
    public Vector3 paintDefaultPosition;
    public Vector3 paintDefaultRotation;
    public int photoAlbumWidth;
    public int photoAlbumHeight;
    public int minZPosition;
    public int maxZPosition;
    public bool hasAddedEffect;
    public bool hasAddedTexture;
    public int dogType;
    public string dogSkin;
    public string bone_key;
    public float blessingAddedPer;

    public string name {
        get {
            // One lookup fills both name and description, so a later read of des needs no second
            // lookup. If ItemMgr has no description, the field stays empty and the lookup is
            // retried on every read.
            if (CommonUtils.IsEmpty(_name)) {
                ItemDescription des = ItemMgr.i.GetItemDes(sId);
                if (des != null) {
                    _name = des.name;
                    _des = des.des;
                }
            }
            return _name;
        }
        set {
            _name = value;
        }
    }

    public string des {
        get {
            if (CommonUtils.IsEmpty(_des)) {
                ItemDescription des = ItemMgr.i.GetItemDes(sId);
                if (des != null) {
                    _name = des.name;
                    _des = des.des;
                }
            }
            return _des;
        }
        set {
            _des = value;
        }
    }

    public bool IsEmboitement {
        get {
            return emboitement != null && emboitement.Length > 0;
        }
    }

    public string dftStreetWindownId {
        get {
            // Index 0 holds the door id and index 1 the window id; a shorter array yields an empty
            // string rather than an exception.
            if (dftStreetItemIds.Length >= 2) {
                return dftStreetItemIds[1];
            }
            return string.Empty;
        }
    }

    public string dftStreetDoorId {
        get {
            if (dftStreetItemIds.Length >= 1) {
                return dftStreetItemIds[0];
            }
            return string.Empty;
        }
    }

    public bool isBar {
        get {
            if (_isBar == -1) {
                _isBar = 0;
                ItemTypes type = ItemConstants.GetItemTypeById(nId);
                if (type == ItemTypes.CLOTH || type == ItemTypes.MEDICINE) {
                    // expire is read through the std property, which fetches the standard item
                    // from ItemMgr by sId on first use.
                    if (std.expire > 0) {
                        _isBar = 1;
                    }
                } else if (type == ItemTypes.BACKGROUND) {
                    int sub = ItemConstants.GetItemSubById(this.nId);
                    // Background subs 1, 2, 6, 7, 12 and 13 count as bars; any other background
                    // sub, or any type besides cloth, medicine and background, leaves the cached
                    // value at 0.
                    if (sub == 1 || sub == 2 || sub == 12 || sub == 13 || sub == 7 || sub == 6) {
                        _isBar = 1;
                    }
                }
            }
            return _isBar == 1;
        }
    }

    private int _paintMaxTtlMoney = -1;
    public int PaintMaxTtlMoney {
        get {
            return _paintMaxTtlMoney;
        }
        set {
            _paintMaxTtlMoney = value;
        }
    }

    public float FbxScaleValue {
        get
        {
            // Float division gives width over height, so 300 and 200 give 1.5. A height of 0
            // yields infinity, or NaN when width is also 0.
            return (float)photoAlbumWidth / photoAlbumHeight;
        }
    }
}
