/*
 * Spawns the pickups that fly out of pets and scene objects: experience orbs, coins, hearts and
 * generic items, each with a Picked* component attached. Awake loads every prefab from Resources,
 * and the spawn methods index those arrays. Total-based experience and coin calls spawn the part
 * beyond whole batches of MAX_EXP_NUM at once and the full batches by coroutine every half second.
 * Each batch is then broken into large, medium and small denominations. Total-based experience,
 * touch and paint coins, and hearts are drawn down from pools in UserMgr.i.MyUserData, so what
 * they spawn is limited by those pools.
 */
using UnityEngine;
using System.Collections;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Common.Tool;


public class PropManager : MonoBehaviour
{

    /// <summary>
    /// Shared batch size for experience and coins; a total of 137 becomes 37 spawned at once plus
    /// two later batches of 50.
    /// </summary>
    public const int MAX_EXP_NUM = 50;

    /// <summary>
    /// Indices 0 to 2 are pet orbs worth 1, 5 and 10; index 3 is the user orb spawned beside each
    /// pet orb.
    /// </summary>
    GameObject[] expPrefab;
    /// <summary>
    /// Index 0 is used for 10-value coins, 1 for 3-value and 2 for 1-value.
    /// </summary>
    GameObject[] coinPrefab;
    GameObject carePrefab;

    void Awake()
    {
        string itemPath = "ItemRes/Other/";
        GameObject exp1 = Resources.Load(itemPath + "Exp1") as GameObject;
        GameObject exp2 = Resources.Load(itemPath + "Exp2") as GameObject;
        GameObject exp3 = Resources.Load(itemPath + "Exp3") as GameObject;
        GameObject exp4 = Resources.Load(itemPath + "Exp4") as GameObject;
        expPrefab = new GameObject[] { exp1, exp2, exp3, exp4 };

        GameObject gold1 = Resources.Load(itemPath + "Gold1") as GameObject;
        GameObject gold2 = Resources.Load(itemPath + "Gold2") as GameObject;
        GameObject gold3 = Resources.Load(itemPath + "Gold3") as GameObject;
        coinPrefab = new GameObject[] { gold1, gold2, gold3 };

        carePrefab = Resources.Load(itemPath + "Care") as GameObject;
    }
    // 采集宠物经验
    public void CreatPickedExp(int exp3Num, int exp2Num, int exp1Num, Transform tfPet, int petId)
    {
        // Spawns the given counts at fixed values 10, 5 and 1. Unlike the total-based overload, it
        // reads and reduces no experience pool.
        JustCreatExp(exp3Num, expPrefab[2], 10, tfPet, petId);
        JustCreatExp(exp2Num, expPrefab[1], 5, tfPet, petId);
        JustCreatExp(exp1Num, expPrefab[0], 1, tfPet, petId);
    }
    /// <summary>
    /// For each unit it spawns a pet orb and a user orb of the same value, 60 units above the pet.
    /// The x jitter comes from Random.Range(-10, 10), which for ints yields -10 to 9.
    /// </summary>
    void JustCreatExp(int num, GameObject prefab, int expValue, Transform tfPet, int petId)
    {
        for (int i = 0; i < num; i++)
        {
            GameObject propObj = Instantiate(prefab) as GameObject;
            propObj.transform.parent = PetAICtrl.i.ItemTier;
            Vector3 vecExp = tfPet.localPosition; 
             vecExp.y += 60; 
             vecExp.x += Random.Range(-10, 10);
             propObj.transform.localPosition = vecExp;
             propObj.transform.eulerAngles = Vector3.zero;
            PickedExp pickExp = propObj.AddComponent<PickedExp>();
            pickExp.IsPetExp = true;
            pickExp.PetId = petId;
            pickExp.ExpValue = expValue;

            AudioFactory.i.PlaySound("Audio/Sound/touch_money");

            GameObject propObj2 = Instantiate(expPrefab[3]) as GameObject;
            propObj2.transform.parent = PetAICtrl.i.ItemTier;
            Vector3 vecUser = tfPet.localPosition;
            vecUser.y += 60; 
            vecUser.x += Random.Range(-10, 10);
            propObj2.transform.localPosition = vecUser;
            propObj2.transform.eulerAngles = Vector3.zero;
            PickedExp pickExp2 = propObj2.AddComponent<PickedExp>();
            pickExp2.IsPetExp = false;
            pickExp2.UserId = UserMgr.i.MyUserId;
            pickExp2.ExpValue = expValue;
            AudioFactory.i.PlaySound("Audio/Sound/touch_money");
        }
    }

    // 批量采集宠物经验
    public void CreatPickedExp(int expNum, Transform tfPet, int petId)
    {
        // For example, expNum 137 gives restNum 2 and lastNum 37.
        int restNum = expNum / MAX_EXP_NUM;
        int lastNum = expNum - restNum * MAX_EXP_NUM;
        RealCreatExp(lastNum, tfPet, petId);

        // The full batches run as a coroutine of this component, so they stop if its GameObject is
        // disabled or destroyed first.
        StartCoroutine(IntermittentCreatExp(restNum, tfPet, petId));
    }
    IEnumerator IntermittentCreatExp(int creatNum, Transform tfPet, int petId)
    {
        // The first full batch comes 0.5 seconds after the remainder, and each later one another
        // 0.5 seconds on.
        yield return new WaitForSeconds(0.5f);

        for (int i = 0; i < creatNum; i++)
        {
            RealCreatExp(MAX_EXP_NUM, tfPet, petId);

            yield return new WaitForSeconds(0.5f);
        }
    }
    void RealCreatExp(int expNum, Transform tfPet, int petId)
    {
        int value1 = 5;
        int value2 = 10;
        int value3 = 0; // 价值为1的
        int value4 = 0; // 价值为5的
        int value5 = 0; // 价值为10的
        // For expNum 37 this gives 3 tens, then (37-30)/5 = 1 five, then 37-30-5 = 2 ones.
        value5 = expNum / value2;// 10
        value4 = (expNum - value5 * value2) / value1;// 5
        value3 = expNum - value5 * value2 - value4 * value1;// 1

        int v5 = 0;
        // Tens are paired into 20-value orbs that reuse the 10 prefab, and an odd count leaves one
        // plain 10 orb. With 3 tens that is one 10 orb and one 20 orb.
        if (value5 % 2 == 0)
        {
            v5 = value5 / 2;
        }
        else
        {
            v5 = (value5 - 1) / 2;
            CreatExp(1, expPrefab[2], 10, tfPet, petId);
        }
        CreatExp(v5, expPrefab[2], 20, tfPet, petId);// 10 * 2
        CreatExp(value4, expPrefab[1], 5, tfPet, petId);
        // All the ones become a single orb worth value3. When value3 is 0, CreatExp draws 0 from
        // each pool and spawns nothing.
        CreatExp(1, expPrefab[0], value3, tfPet, petId);
    }
    /// <summary>
    /// Each unit draws expValue from the pet pool and the user pool separately. A pool smaller than
    /// expValue gives what it holds: a pool of 15 for a 20 orb yields a 15 orb and drops to 0. An
    /// empty pool spawns nothing for that side, so pet and user orbs can differ in value or appear
    /// alone.
    /// </summary>
    void CreatExp(int num, GameObject prefab, int expValue, Transform tfPet, int petId)
    {
        for (int i = 0; i < num; i++)
        {
            int petValue = 0;
            if (UserMgr.i.MyUserData.PetsExpPool >= expValue)
            {
                UserMgr.i.MyUserData.PetsExpPool -= expValue;
                petValue = expValue;
            }
            else if (UserMgr.i.MyUserData.PetsExpPool > 0)
            {
                petValue = UserMgr.i.MyUserData.PetsExpPool;
                UserMgr.i.MyUserData.PetsExpPool = 0;
            }

            if (petValue > 0)
            {
                // 宠物经验
                GameObject propObj = Instantiate(prefab) as GameObject;
                propObj.transform.parent = PetAICtrl.i.ItemTier;
                Vector3 vecExp = tfPet.localPosition;
                vecExp.y += 60;
                vecExp.x += Random.Range(-10, 10);
                propObj.transform.localPosition = vecExp;
                propObj.transform.eulerAngles = Vector3.zero;
                PickedExp pickExp = propObj.AddComponent<PickedExp>();
                pickExp.IsPetExp = true;
                pickExp.PetId = petId;
                pickExp.ExpValue = petValue;
                AudioFactory.i.PlaySound("Audio/Sound/touch_money");
            }

            int userValue = 0;
            if (UserMgr.i.MyUserData.UserExpPool >= expValue)
            {
                UserMgr.i.MyUserData.UserExpPool -= expValue;
                userValue = expValue;
            }
            else if (UserMgr.i.MyUserData.UserExpPool > 0)
            {
                userValue = UserMgr.i.MyUserData.UserExpPool;
                UserMgr.i.MyUserData.UserExpPool = 0;
            }

            if (userValue > 0)
            {
                // User orbs always use expPrefab[3], whatever prefab the pet orb used.
                GameObject propObj2 = Instantiate(expPrefab[3]) as GameObject;
                propObj2.transform.parent = PetAICtrl.i.ItemTier;
                Vector3 vecUser = tfPet.localPosition;
                vecUser.y += 60;
                vecUser.x += Random.Range(-10, 10);
                propObj2.transform.localPosition = vecUser;
                propObj2.transform.eulerAngles = Vector3.zero;
                PickedExp pickExp2 = propObj2.AddComponent<PickedExp>();
                pickExp2.IsPetExp = false;
                pickExp2.UserId = UserMgr.i.MyUserId;
                pickExp2.ExpValue = userValue;
                AudioFactory.i.PlaySound("Audio/Sound/touch_money");
            }
            
        }
    }

    #region 金币
    // 按金币总数飞出金币
    public void CreatPickedCoin(int coinNum, Transform fromTf, CoinSource source)
    {
        // Same batching as the experience overload: 137 coins give 37 now and two batches of 50.
        int restNum = coinNum / MAX_EXP_NUM;
        int lastNum = coinNum - restNum * MAX_EXP_NUM;
        RealCreatCoin(lastNum, fromTf, source);

        StartCoroutine(IntermittentCreatCoin(restNum, fromTf, source));
    }
    IEnumerator IntermittentCreatCoin(int creatNum, Transform fromTf, CoinSource source)
    {
        yield return new WaitForSeconds(0.5f);

        for (int i = 0; i < creatNum; i++)
        {
            RealCreatCoin(MAX_EXP_NUM, fromTf, source);

            yield return new WaitForSeconds(0.5f);
        }
    }
    void RealCreatCoin(int coinNum, Transform fromTf, CoinSource source)
    {
        int value1 = 3;
        int value2 = 10;
        int value3 = 0; // 价值为1的
        int value4 = 0; // 价值为3的
        int value5 = 0; // 价值为10的

        // For coinNum 37 this gives 3 tens, then 7/3 = 2 threes, then 37-30-6 = 1 one, which adds
        // back to 37.
        value5 = coinNum / value2;// 10
        value4 = (coinNum - value5 * value2) / value1;// 3
        value3 = coinNum - value5 * value2 - value4 * value1;// 1

        CreatCoin(value5, coinPrefab[0], 10, fromTf, source);
        CreatCoin(value4, coinPrefab[1], 3, fromTf, source);
        CreatCoin(value3, coinPrefab[2], 1, fromTf, source);
    }
    // 按各面值数量飞出金币
    public void CreatPickedCoin(int coin3Num, int coin2Num, int coin1Num, Transform fromTf, CoinSource source)
    {
        // Values are fixed at 10, 3 and 1 for each count. CreatCoin still applies its pool checks
        // for TouchPet and FindPaint.
        CreatCoin(coin3Num, coinPrefab[0], 10, fromTf, source);
        CreatCoin(coin2Num, coinPrefab[1], 3, fromTf, source);
        CreatCoin(coin1Num, coinPrefab[2], 1, fromTf, source);
    }
    /// <summary>
    /// A null fromTf returns from the whole call and skips the rest of the batch. For the pooled
    /// sources the check runs before the deduction, so the pool keeps that coin's value.
    /// </summary>
    void CreatCoin(int num, GameObject prefab, int coinValue, Transform fromTf, CoinSource source)
    {
        if (num <= 0)
        {
            return;
        }
        for (int i = 0; i < num; i++)
        {
            if (source == CoinSource.TouchPet)
            {
                // A touch coin spawns only when the stroke pool covers its full value. Otherwise
                // that coin is logged and skipped, and the loop goes on.
                if (UserMgr.i.MyUserData.StrokeCoins >= coinValue)
                {
                    if (fromTf == null)
                    {
                        return;
                    }
                    UserMgr.i.MyUserData.StrokeCoins -= coinValue;
                    GameObject propObj = Instantiate(prefab) as GameObject;

                    Vector3 vecCoin = Vector3.zero;
                    vecCoin = fromTf.position;
                    propObj.transform.parent = PetAICtrl.i.ItemTier;
                    vecCoin.z += 30;
                    vecCoin.y += 50;
                    vecCoin.x += Random.Range(-30, 30);
                    propObj.transform.localPosition = vecCoin;
                    propObj.transform.eulerAngles = Vector3.zero;
                    PickedCoin pickCoin = propObj.AddComponent<PickedCoin>();
                    pickCoin.petTrans = fromTf;
                    pickCoin.UserId = UserMgr.i.MyUserId;
                    pickCoin.mCoinSource = CoinSource.TouchPet;
                    pickCoin.CoinValue = coinValue;
                    AudioFactory.i.PlaySound("Audio/Sound/touch_money");
                }
                else
                {
                    Debug.Log("none touch coin!");
                }
            }
            else if (source == CoinSource.FindPaint)
            {
                // Same full-value rule against the settle pool, but a short pool skips the coin
                // without a log.
                if (UserMgr.i.MyUserData.SettleCoins >= coinValue)
                {
                    if (fromTf == null)
                    {
                        return;
                    }
                    UserMgr.i.MyUserData.SettleCoins -= coinValue;
                    GameObject propObj = Instantiate(prefab) as GameObject;

                    Vector3 vecCoin = Vector3.zero;
                    vecCoin = fromTf.position;
                    // The coin starts above and in front of the object by its collider size, which
                    // needs fromTf to have a collider.
                    vecCoin.z += fromTf.collider.bounds.size.z;
                    vecCoin.y += fromTf.collider.bounds.size.y;
                    vecCoin.x += Random.Range(-10, 10);

                    propObj.transform.parent = PetAICtrl.i.ItemTier;
                    propObj.transform.localPosition = vecCoin;
                    propObj.transform.eulerAngles = Vector3.zero;
                    PickedCoin pickCoin = propObj.AddComponent<PickedCoin>();
                    pickCoin.UserId = Com.Zalsafen.Game.Manager.UserMgr.i.MyUserId;
                    pickCoin.mCoinSource = CoinSource.FindPaint;
                    pickCoin.CoinValue = coinValue;
                    AudioFactory.i.PlaySound("Audio/Sound/exp_1");
                }
            }
            else if (source == CoinSource.Beauty)
            {
                // Beauty and Travel coins draw from no pool, so every requested coin spawns.
                if (fromTf == null)
                {
                    return;
                }
                GameObject propObj = Instantiate(prefab) as GameObject;

                // Parenting to fromTf and zeroing the local position puts the coin on the source.
                // Reparenting to fromTf.parent keeps that world position, so the read-back
                // localPosition is the source's spot in the parent's space.
                propObj.transform.parent = fromTf;
                Vector3 vecCoin = Vector3.zero;
                propObj.transform.localPosition = vecCoin;

                propObj.transform.parent = fromTf.parent;
                vecCoin = propObj.transform.localPosition;
                vecCoin.x += CommonUtils.GetRandomInt(-60, 60);
                // Height is fixed at 300 and depth chosen at random, so only x keeps an offset
                // from the source.
                vecCoin.y = 300;
                vecCoin.z = CommonUtils.GetRandomInt(-100, 100);

                propObj.transform.localPosition = vecCoin;
                propObj.transform.localScale = Vector3.one * 3;
                propObj.transform.localEulerAngles = Vector3.zero;
                PickedCoin pickCoin = propObj.AddComponent<PickedCoin>();
                pickCoin.UserId = Com.Zalsafen.Game.Manager.UserMgr.i.MyUserId;
                pickCoin.mCoinSource = CoinSource.Beauty;
                pickCoin.CoinValue = coinValue;
                AudioFactory.i.PlaySound("Audio/Sound/exp_1");
            }
            else if (source == CoinSource.Travel)
            {
                if (fromTf == null)
                {
                    return;
                }
                GameObject propObj = Instantiate(prefab) as GameObject;
                Vector3 vecCoin = Vector3.zero;
                propObj.transform.parent = fromTf.parent;

                propObj.transform.localScale = Vector3.one * 3;
                vecCoin = fromTf.localPosition;
                // Depth is fixed at -1500 in the parent's space; only x and y follow the source.
                vecCoin.z = -1500;
                vecCoin.y += 100;
                vecCoin.x += Random.Range(-5, 5);
                
                propObj.transform.localPosition = vecCoin;
                PickedCoin pickCoin = propObj.AddComponent<PickedCoin>();
                pickCoin.petTrans = fromTf;
                pickCoin.UserId = UserMgr.i.MyUserId;
                pickCoin.mCoinSource = CoinSource.Travel;
                pickCoin.CoinValue = coinValue;

                if (null != propObj && null != propObj.renderer && null != propObj.renderer.material)
                {
                    // The shader is swapped only when the spawned coin has a renderer and
                    // material.
                    propObj.renderer.material.shader = Shader.Find("YxParticle");
                }
                AudioFactory.i.PlaySound("Audio/Sound/exp_1");
            }

        }
    }
    #endregion

    #region 爱心

    public void CreatPickedCare(int num, Transform fromTf)
    {
        Debug.Log("CreatCare");
        // num is capped at what the pool holds, so the pool never goes below zero. Both task
        // counters get the count the pool actually covered.
        if (UserMgr.i.MyUserData.UserCarePool > 0)
        {
            num = Mathf.Min(num, UserMgr.i.MyUserData.UserCarePool);
            for (int i = 0; i < num; i++)
			{
                UserMgr.i.MyUserData.UserCarePool--;
                GameObject propObj = Instantiate(carePrefab) as GameObject;

                // fromTf is read without a null check, so callers must pass a live transform.
                Vector3 vecCare = fromTf.position;
                vecCare.z += 30;
                vecCare.y += 50;

                propObj.transform.parent = PetAICtrl.i.ItemTier;
                propObj.transform.position = vecCare;
                propObj.transform.eulerAngles = Vector3.zero;
                propObj.transform.localScale = Vector3.one * 1.5f;

                PickedCare pickExp = propObj.AddComponent<PickedCare>();
                AudioFactory.i.PlaySound("Audio/Sound/touch_money");
			}
            TaskMgr.i.UpdateTaskProgress(ETaskActionType.E_CARE_EMPTY_PET_FULL, num, true, string.Empty);// 中断爱心
            TaskMgr.i.UpdateTaskProgress(ETaskActionType.E_GET_LOVING_HEART, num, true, string.Empty);// 累计获得爱心
        }
    }
    #endregion

    #region 通用
    /// <summary>
    /// Works like the heart spawn but with no pool and any prefab: num copies rise from fromTf, and
    /// each PickedItem gets targetScreenPos. A null prefab spawns nothing.
    /// </summary>
    public void CreatPickedItem(int num, Transform fromTf, GameObject prefab, Vector2 targetScreenPos)
    {
        if (prefab != null)
        {
            for (int i = 0; i < num; i++)
            {
                GameObject propObj = Instantiate(prefab) as GameObject;
                
                Vector3 vecCoin = fromTf.position;
                vecCoin.z += 30;
                vecCoin.y += 50;

                propObj.transform.parent = PetAICtrl.i.ItemTier;
                propObj.transform.position = vecCoin;
                propObj.transform.eulerAngles = Vector3.zero;
                propObj.transform.localScale = Vector3.one;
               
                PickedItem pickExp = propObj.AddComponent<PickedItem>();
                pickExp.SetTargetScreenPosition(targetScreenPos);

                AudioFactory.i.PlaySound("Audio/Sound/touch_money");
            }
        }
    }
    #endregion
}
