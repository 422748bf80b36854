/*
 * A pickup that flies off screen and pays out. When the race pet's target enters the trigger,
 * found the same way as for hurdles, isMove is set and the collider is turned off. Each frame
 * after that moves the pickup toward a point computed once. When it gets within 12 units of that
 * point, RaceLogic.AddAward gets its type and amount, and the object is destroyed.
 */
using UnityEngine;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Common.Tool;

public class RaceMoney : RaceBaseItem
{
    private int moneyType;
    private int moneyAmount;

    public int MoneyType
    {
		get { return moneyType; }
        set { moneyType = value; }
    }

    public int MoneyAmount
    {
		get { return moneyAmount; }
        set { moneyAmount = value; }
    }

    private Vector3 targetPos = Vector3.zero;
    private Vector3 speed = Vector3.zero;

    void OnTriggerEnter(Collider other)
    {
        GameObject target = null;
        CharacterController player = other.gameObject.GetComponent<CharacterController>();
        if (player == null)
        {
            PetFG pet = other.gameObject.GetComponent<PetFG>();
            if (pet != null)
            {
                target = pet.mTargetGo;
            }
        }
        else
        {
            target = other.gameObject;
        }

        // Only the scene's race pet collects the pickup; for other hitters the collider stays on.
        if (target != RaceScene.i.racePet.gameObject)
        {
            return;
        }

        isMove = true;
        GetComponent<BoxCollider>().enabled = false;
    }

    void Update()
    {
        if (isMove)
        {
            // The target is computed only on the first moving frame, so the flight follows a fixed
            // world point.
            if (!hasGetSpeed)
            {
                GetSpeed();
                hasGetSpeed = true;
            }

            // Moving by the full offset times 3 each second covers it in about a third of a
            // second.
            transform.Translate(speed * Time.deltaTime * 3.0f, Space.World);
            if (Vector3.Distance(targetPos, transform.position) <= 12.0f)
            {
                isMove = false;
                hasGetSpeed = false;
                GameBridge.logicMgr.GetLogic<RaceLogic>().AddAward(moneyType, moneyAmount);
                Destroy(gameObject);
            }
        }
    }

    public void GetSpeed()
    {
        Vector3 currentSC = Camera.main.WorldToScreenPoint(transform.position);
        // Screen point (0, Screen.height) is the top-left corner, taken at the pickup's own depth.
        Vector3 targetSC = new Vector3(0.0f, Screen.height, currentSC.z);
        targetPos = Camera.main.ScreenToWorldPoint(targetSC);
        // The x offset grows with run speed. For example, PetRunSpeed 68 gives 40 + 68 * 10 / 68 =
        // 50 units.
        targetPos.x += 40.0f + RaceScene.i.PetRunSpeed * 10.0f / 68.0f;
        speed = targetPos - transform.position;
    }
}
