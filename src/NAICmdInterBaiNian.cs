/*
 * Plays a paired greeting between pet and tarPet. On yd_run, the pet runs toward their midpoint
 * and tarPet's ia_renli_to command starts with this pet as its partner. On hd_renli_zuoyi, tarPet
 * plays hd_renli_zuoyi after 0.1 seconds, and CallBackInter runs 3 seconds after that.
 */
using System.Collections;
using System.Collections.Generic;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game;
using Com.Zalsafen.Game.Tool;
using UnityEngine;

public class NAICmdInterBaiNian : NAICmdInterBase
{
    public NAICmdInterBaiNian()
    {
    }

    public override void StartAction(NAICallbackDelegateParam param)
    {
        base.StartAction(param);

        switch (param.actionParam.name)
        {
            case "yd_run":
                Vector3 dir = tarPet.transform.position - pet.transform.position;
                // Uses half the offset: for pets 40 units apart, the pet aims at the point 20
                // units away and stops 15 units from it.
                pet.SetTarget(pet.transform, pet.transform.position + dir / 2f, 15f);
                pet.DoMove(PetMoveType.Run);
                NAICmdBase aiCmd = NAICmdMgr.i.GetAICmd(tarPet, "ia_renli_to");
                aiCmd.tarPet = pet;
                aiCmd.PlayBehvior();
                break;
            case "hd_renli_zuoyi":
                pet.StartCoroutine(EndInterBaiNian());
                break;
        }
    }

    private IEnumerator EndInterBaiNian()
    {
        yield return new WaitForSeconds(0.1f);
        NAICmdBase aiCmd = NAICmdMgr.i.GetAICmd(tarPet, "hd_renli_zuoyi");
        aiCmd.tarPet = pet;
        aiCmd.PlayBehvior();
        yield return new WaitForSeconds(3f);
        pet.CallBackInter();
    }
}
