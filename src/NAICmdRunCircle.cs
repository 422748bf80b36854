/*
 * Moves the pet in 100-unit diagonal legs. Each of four movement actions sets a target offset from
 * the current position, starts a Run move, and stores the point in target. yd_run goes +x −z,
 * yd_jog −x −z, yd_walk −x +z and yd_sadwalk +x +z, so playing them in that order brings the pet
 * back to its start. Only the yd_sadwalk leg has an arrival callback, EndRatate, which switches
 * the humer state to goto_screen.
 */
using UnityEngine;


public class NAICmdRunCircle : NAICmdBase
{
    public NAICmdRunCircle()
        : base()
    {
    }

    // 动作开始播放前回调函数
    public override void StartAction(NAICallbackDelegateParam param)
    {

        base.StartAction(param);

        switch (param.actionParam.name)
        {           
            case NAIBehaviorMgr.yd_run:
                {
                    // Offsets are taken from the current world position with y unchanged. For
                    // example, from (0,0,0) the target is (100,0,-100).
                    Vector3 toPos = pet.transform.position;
                    toPos.z -= 100;
                    toPos.x += 100;
                    pet.SetTarget(toPos);
                    pet.DoMove(PetMoveType.Run);                  
                    // target holds the Vector3 boxed as an object, since target is an object
                    // field.
                    target = toPos;
                    break;
                }
            case NAIBehaviorMgr.yd_jog:
                {
                    Vector3 toPos = pet.transform.position;
                    toPos.z -= 100;
                    toPos.x -= 100;
                    pet.SetTarget(toPos);
                    // All four legs move at Run speed, whatever the action name.
                    pet.DoMove(PetMoveType.Run);               
                    target = toPos;
                    break;
                }
            case NAIBehaviorMgr.yd_walk:
                {
                    Vector3 toPos = pet.transform.position;
                    toPos.z += 100;
                    toPos.x -= 100;
                    pet.SetTarget(toPos);
                    pet.DoMove(PetMoveType.Run);               
                    target = toPos;
                    break;
                }
            case NAIBehaviorMgr.yd_sadwalk:
                {
                    Vector3 toPos = pet.transform.position;
                    toPos.z += 100;
                    toPos.x += 100;
                    pet.SetTarget(toPos);
                    // Only this leg passes a callback, so the state change happens when the pet
                    // reaches this point.
                    pet.DoMove(PetMoveType.Run, EndRatate);
                    target = toPos;
                    break;
                }            
            default:
                break;
        }
    }
    private void EndRatate(object param)
    {

        NAIUtils.SetState(pet, "humer", NAIBehaviorMgr.goto_screen);
    }
}
