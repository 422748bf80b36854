/*
 * Tappable find-coin object in the scene, linked to a bag item by key. Finger down and finger up
 * swap the material texture between clickTex and normalTex. A tap looks up the item and reports
 * expiry to BagLogic, or opens FindPaintUI when the item's Sub is not 12. For Sub 12, outside
 * paint state and in the viewer's own room, it asks the player to confirm opening the magical
 * mirror UI. Every handler returns true.
 */
using UnityEngine;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;

public class FindCoinCtrl : ItemBaseFG {

    [SerializeField]
    private Texture normalTex;
    [SerializeField]
    private Texture clickTex;

    /// <summary>
    /// SetData must set this before a tap, since CallOnTap looks up the item by this key.
    /// </summary>
    private string itemKey;
    public void SetData(string key)
    {
        this.itemKey = key;
    }

    public override bool CallOnTap()
    {
        BagItem item = BagMgr.i.GetItemByKey(itemKey);
        // An expired item is only reported; no UI opens.
        if(item.isExpire)
        {
            GameBridge.logicMgr.GetLogic <BagLogic>().ItemExpire(item);
            return true;
        }
        DebugTool.Log("click find coin");

        if (item.std.Sub != 12)
        {
            UIParent.AddUIToLayer <FindPaintUI>(UILayerDef.MiddleLayer,item);
        }
        else
        {
              // Nothing happens in paint state or in another user's room.
              if (!GameHelper.GetPaintMgr().isInPaintState)
              {
                  if (UserMgr.i.IsMyRoom)
                  {
                      // Without the player's pet in the current location an alert is shown instead
                      // of the confirm dialog.
                      if (GlobalParameters.NoMyPetInCurLoc)
                      {
                          TipMgr.i.Alert(LocalLang.NO_MY_PET_CUR_SCENE);
                          return true;
                      }
                      TipMgr.i.Confirm(LocalLang.ENTER_MAGICAL_MIRROR, BtnOkCallBack);
                  }
              }
                
        }
        return true;
    }

    public override bool CallOnFingerDown(FingerDownEvent e)
    {
        this.renderer.material.mainTexture = clickTex;
        DebugTool.Log("click find  coin down!");
        return true;
    }

    public override bool CallOnFingerUp()
    {
        this.renderer.material.mainTexture = normalTex;
        DebugTool.Log("click find  coin up!");
        return true;
    }

    /// <summary>
    /// Confirm callback; param is ignored.
    /// </summary>
    public void BtnOkCallBack(object param)
    {
        MagicalMirrorUI.OpenUI();        
    }
}
