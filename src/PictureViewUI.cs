/*
 * Previews a texture passed in as this UI's parameter. A change button is shown only when the
 * viewer is on their own data and a paint source was supplied; it closes the preview and asks that
 * source for a new photo.
 */
using UnityEngine;
using Com.Zalsafen.Game.Manager;

/// <summary>
/// 图片预览
/// </summary>
public class PictureViewUI : YxBaseUI
{
    Texture texture;
    PaintItemSrc paintSrc;

    public UITexture mTexture;
    public UISprite btnClose;
    public UISprite btnChange;

    public UIButton changeBtn;

    void Awake()
    {
        object objTexture = UIParent.GetUIParam<PictureViewUI>();
        // The parameter is expected as an object array: index 0 is the texture and index 1 is the
        // paint source. Each becomes null if its cast fails.
        object[] array = objTexture as object[];
        texture = array[0] as Texture;
        paintSrc = array[1] as PaintItemSrc;
        if (null != texture)
        {
            mTexture.mainTexture = texture;
        }

        bool bIsVisitUser = (UserMgr.i.curVisitUserId != UserMgr.i.MyUserData.userId);


        if (bIsVisitUser || null == paintSrc)
        {
             changeBtn.gameObject.SetActive(false);
        }
        else
        {
             changeBtn.gameObject.SetActive(true);
        }
    }

    public void OnClickClose()
    {
        UIParent.RemoveUI<PictureViewUI>();
    }

    public void OnClickChange()
    {
        UIParent.RemoveUI<PictureViewUI>();
        if (null != paintSrc)
        {
            paintSrc.GetPhoto();
        }
    }
}
