/*
 * During a HURDlERACE race, hands the shield to the player's race pet when it touches this pickup,
 * either directly or through a PetFG whose mTargetGo is that pet, then removes the pickup.
 */
using UnityEngine;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Game.Logic;

public class RaceShield : RaceBaseItem
{
    private void OnTriggerEnter(Collider other)
    {
        // Colliders with this tag are ignored.
        if (other.tag.CompareTo("shit") == 0)
        {
            return;
        }

        GameObject tempGoObj = null;
        // A collider without a CharacterController counts only through PetFG.mTargetGo; otherwise
        // tempGoObj stays null and the check below fails.
        CharacterController cc = other.gameObject.GetComponent<CharacterController>();
        if (cc == null)
        {
            PetFG fg = other.gameObject.GetComponent<PetFG>();
            if (fg != null)
            {
                tempGoObj = fg.mTargetGo;
            }
        }
        else
        {
            tempGoObj = other.gameObject;
        }
		if (GameBridge.logicMgr.GetLogic<RaceLogic>().GetCurrentRaceType() == RaceType.HURDlERACE && tempGoObj == RaceScene.i.racePet.gameObject)
		{
			// Destroy is deferred until the end of the frame, so the collider is switched off
			// first to stop another trigger this frame from granting the shield again.
			this.GetComponent<BoxCollider>().enabled = false;
			GameBridge.logicMgr.GetLogic<RaceLogic>().DoRaceShield(tempGoObj);
			Destroy(this.gameObject);
		}
    }
}
