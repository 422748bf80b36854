/*
 * Sport choice window: the jump button opens the broad-jump scene, and the race button opens the
 * race scene only for a pet at level 15 or higher. Any click that passes closes the window.
 */
using UnityEngine;
using Com.Zalsafen.Common;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Data;
using Com.Zalsafen.Common.Factory;

public class SportChooseUI : YxBaseUI
{
    private static SportChooseUI _i;
    public GameObject btnRace;
    public GameObject btnJump;
    public GameObject btnClose;

    public static SportChooseUI i
    {
        get { return _i; }
    }

    private void Awake()
    {
        _i = this;
    }

    public void CloseUI()
    {
        UIParent.RemoveUI<SportChooseUI>();
    }

    public void OnBtnClick(GameObject obj)
    {
        if (obj == btnJump)
        {
            BroadJumpScene.OpenUI();
        }
        else if (obj == btnRace)
        {
            // A pet below level 15 gets an alert built with the same 15, and the window stays
            // open.
            if (GlobalParameters.CurSelectedMyPetData.level < 15)
            {
                TipMgr.i.Alert(string.Format(LocalLang.RACE.RACE_NOT_ENOUGH_LEVEL, 15));
                return;
            }

            RaceScene.OpenScene();
        }

        // Reached for jump, for race at level 15 or higher, and for any other object, such as the
        // close button.
        CloseUI();
    }
}
