/*
 * An energy pickup. It starts flying either when the player's pet touches it or when a chest sets
 * its move time. Its target comes from the top-left screen corner, moved along x by an amount that
 * grows with the pet's run speed. On arrival it awards energyAmount through RaceLogic and destroys
 * itself.
 */
using UnityEngine;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Game.Logic;

public class RaceEnergy : RaceBaseItem
{
    private int energyAmount = 0;
    public int EnergyAmount
    {
        get
        {
            return this.energyAmount;
        }
        set
        {
            this.energyAmount = value;
        }
    }
    private Vector3 targetPos = Vector3.zero;
    private Vector3 speed = Vector3.zero;
    
    void Update()
    {
        if (isMove)
        {
            if(!hasGetSpeed)
            {
                this.hasGetSpeed = true;
                GetSpeed();
            }
            // speed holds the whole offset to the target, so scaling by 3 covers it in about a
            // third of a second.
            this.transform.Translate(speed * Time.deltaTime * 3, Space.World);
            // Arrival counts within 18 units, so a fast frame cannot step past the target without
            // ending.
            if (Vector3.Distance(targetPos ,this.transform.position) <= 18f)
            {
                isMove = false;
                hasGetSpeed = false;
                GameBridge.logicMgr.GetLogic<RaceLogic>().AddAward(3, this.energyAmount);
                Destroy(this.gameObject);
            }
        }
    }
    /// <summary>
    /// 获得移动速度
    /// </summary>
    public void GetSpeed()
    {
        Vector3 screenPos = Camera.main.WorldToScreenPoint(this.transform.position);
        // The screen point (0, Screen.height) is the top-left corner at the pickup's current
        // depth.
        Vector3 pos = new Vector3(0, Screen.height, screenPos.z);
        targetPos = Camera.main.ScreenToWorldPoint(pos);
        // The x lead grows with PetRunSpeed.
        targetPos.x += 70 + RaceScene.i.PetRunSpeed * 20 / 68;
        this.speed = targetPos - this.transform.position;
    }

    void OnTriggerEnter(Collider other)
    {
        GameObject go = null;
        CharacterController cr = other.gameObject.GetComponent<CharacterController>();
        if (cr == null)
        {
            PetFG pfg = other.gameObject.GetComponent<PetFG>();
            if (pfg != null)
            {
                go = pfg.mTargetGo;
            }
        }
        else
        {
            go = other.gameObject;
        }
        if(go != RaceScene.i.racePet.gameObject)
        {
            return;
        }
        // hasGetSpeed stays false, so Update works out the vector again on the next frame.
        isMove = true;
        GetComponent<BoxCollider>().enabled = false;
        GetSpeed();
    }
}
