/*
 * Base item whose numeric id and category fields are derived lazily from the standard item looked
 * up by sId, with -1 marking a value not yet computed.
 */
using UnityEngine;
using Com.Zalsafen.Game.Manager;

public class BaseItem {

    public string sId;

    private StdItem _std;
    public StdItem std {
        get {
            if (_std == null) {
                _std = ItemMgr.i.GetStdItem(sId);
            }
            return _std;
        }
        set {
            _std = value;
        }
    }

    private int _nId = -1;
    public int nId {
        get {
            if (_nId == -1) {
                _nId = std.nId;
            }
            return _nId;
        }
        set {
            _nId = value;
        }
    }

    private int type = -1;
    public int Type {
        get {
            if (type == -1) {
                // Bits 28–30 give the type and bits 20–27 the sub. For nId 0x12300000, Type is 1
                // and Sub is 0x23, that is 35.
                type = (nId & 0x70000000) >> 28;
            }
            return type;
        }
    }

    private int sub = -1;
    public int Sub {
        get {
            if (sub == -1) {
                sub = (nId & 0x0FF00000) >> 20;
            }
            return sub;
        }
    }
}
