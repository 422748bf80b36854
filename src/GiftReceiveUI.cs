/*
 * Hosts the gift-received flow as one panel holding two dialogs: the receive dialog and the
 * thank-back dialog. OpenUI stores the gift in a static field before adding the panel, and Start
 * opens the receive dialog with it. The same GiftData object is reused whenever the panel switches
 * between dialogs. Callers reach the live panel through i, which Awake sets and OnClose clears.
 */
using UnityEngine;

using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Game.Data;
using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Common.Tool;

public class GiftReceiveUI : YxBaseUI 
{

    public static GiftReceiveUI _i;
    private static GiftData giftData;
    public GiftReceiveDialog receiveDialog;
    public ThksBackedDialog thksBackedDialog;

    public static GiftReceiveUI i { get { return _i; } }
    public static void OpenUI(GiftData giftData)
    {
		if (giftData == null) { 
			return;
		}
        GiftReceiveUI.giftData = giftData;
        UIParent.AddUIToLayer<GiftReceiveUI>(UILayerDef.MiddleLayer);

    }

    void Awake()
    {
        _i = this;
        // Both dialogs start hidden; Start then shows only the receive dialog.
        GameTool.SetActive(receiveDialog.gameObject, false);
        GameTool.SetActive(thksBackedDialog.gameObject, false);
    }



    void Start()
    {
        GameTool.SetActive(receiveDialog.gameObject, true);
        GameTool.SetActive(thksBackedDialog.gameObject, false);
        receiveDialog.Open(GiftReceiveUI.giftData);
        
    }

    void Update()
    {

    }

    public void BackToReceiveDialog()
    {
        GameTool.SetActive(thksBackedDialog.gameObject, false);
        GameTool.SetActive(receiveDialog.gameObject, true);
        receiveDialog.Open(GiftReceiveUI.giftData);
    }

    public void ShowThksBackDialog()
    {
        GameTool.SetActive(receiveDialog.gameObject, false);
        GameTool.SetActive(thksBackedDialog.gameObject, true);
        thksBackedDialog.Open(GiftReceiveUI.giftData);
    }

    public void OnClose()
    {
        _i = null;
        UIParent.RemoveUI<GiftReceiveUI>();
    }

    public void ShowSendGift()
    {
        // giftData is static, so it still holds the sender after OnClose removes the panel.
        OnClose();
        GiftUI.Open(GiftType.HOME, giftData.userData);
    }

}
