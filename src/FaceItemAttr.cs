/*
 * Face button: SetData shows the face icon, and a click applies that face for the local user, then
 * calls OnClickFace on Park.ins.parkUi.
 */
using Com.Zalsafen.Game.Manager;
using UnityEngine;

public class FaceItemAttr : MonoBehaviour
{
    private UISprite sp;
    private FaceData mData;

    void Awake()
    {
        sp = transform.GetComponent<UISprite>();
    }

    public void SetData(FaceData data)
    {
        mData = data;
        // SetData may run before Awake, so the sprite is looked up here if it is still missing.
        if (sp == null)
            sp = transform.GetComponent<UISprite>();
        sp.spriteName = data.iconName;
    }

    void OnClick()
    {
        Park.UseFace(UserMgr.i.strMyUserId, mData);
        Park.ins.parkUi.OnClickFace();
    }

}
