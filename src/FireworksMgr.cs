/*
 * Loads firework definitions from XML into static dictionaries and plays an effect as a shuffled,
 * staggered series of particle firework instances. An effect's play list is its special ids plus
 * random picks from its valid ids until num entries are reached; RandomSortList shuffles it, and a
 * coroutine spawns one entry every 0.2–1.5 s. Each spawn instantiates the prefab in fireWorksList
 * for its 1-based id and parents it under tfParent. It is placed near a pet or at a given
 * position, its particle system restarts without looping, and FireWorkSoundConductor plays a
 * sound. Spawned objects are tracked so that older ones can be destroyed in batches.
 */
using UnityEngine;
using System;
using System.Xml;
using System.Collections;
using System.Collections.Generic;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.Plat;
using Com.Zalsafen.Common.Data;
using Com.Zalsafen.Common.Factory;
/// <summary>
/// 烟花控制器。
/// </summary>
public class FireworksMgr : MonoBehaviour
{
    private static FireworksMgr _i;
    /// <summary>
    /// Prefab list assigned in the inspector; firework id n uses index n-1, so ids start at 1.
    /// </summary>
    public List<GameObject> fireWorksList = new List<GameObject>();
    public Transform tfParent;

    private GameObject currentFireWork;
    /// <summary>
    /// PlayOneFireWork compares this value to pick the sound chain: up to 3 plays 2 stages, 4 to 7
    /// plays 4 stages.
    /// </summary>
    private int currentIndex = -1;

    /// <summary>
    /// Spawned instances in creation order, trimmed by CheckAndClearFireWork.
    /// </summary>
    private List<GameObject> fireWorkList = new List<GameObject>();
    public static int curPlayFireId;

    private static Dictionary<int, FireWorkItem> fireWorkItemDic = new Dictionary<int, FireWorkItem>();
    private static Dictionary<int, FireWorkEffectItem> fireWorkEffectItemDic = new Dictionary<int, FireWorkEffectItem>();

    public static FireworksMgr i
    {
        get
        {
            return _i;
        }
    }

    void Awake()
    {
        _i = this;
    }

    /// <summary>
    /// A null value leaves the existing items untouched; any other value clears the dictionary and
    /// rebuilds it, and a repeated id keeps the later node.
    /// </summary>
    public static string fireworkXml
    {
        set
        {
            if (value == null)
                return;
			
			fireWorkItemDic.Clear();
	        List<XmlNode> nodeList = XMLFactory.GetChildNodes(value);
            foreach (XmlNode node in nodeList)
            {
                FireWorkItem item = new FireWorkItem();
                foreach (XmlAttribute attr in node.Attributes)
                {
                    switch (attr.Name)
                    {
                        case "id":
                            item.id = CommonUtils.ParseInt(attr.Value);
                            break;

                        case "name":
                            item.name = attr.Value;
                            break;

                        case "prefabName":
                            item.prefabName = attr.Value;
                            break;
                    }
                }

                fireWorkItemDic[item.id] = item;
            }
        }
    }

    /// <summary>
    /// Same clear-then-rebuild rule as fireworkXml, applied to the effect definitions that
    /// PlayFireWork uses.
    /// </summary>
    public static string fireworkEffectXml
    {
        set
        {
            if (value == null)
                return;
			
			fireWorkEffectItemDic.Clear();
			
	        List<XmlNode> nodeList = XMLFactory.GetChildNodes(value);
            foreach (XmlNode node in nodeList)
            {
                FireWorkEffectItem item = new FireWorkEffectItem();
                foreach (XmlAttribute attr in node.Attributes)
                {
                    switch (attr.Name)
                    {
                        case "id":
                            item.id = CommonUtils.ParseInt(attr.Value);
                            break;

                        case "name":
                            item.name = attr.Value;
                            break;

                        case "cost":
                            item.cost = CommonUtils.ParseInt(attr.Value);
                            break;

                        case "vip":
                            item.vip = CommonUtils.ParseInt(attr.Value);
                            break;

                        case "num":
                            item.num = CommonUtils.ParseInt(attr.Value);
                            break;

                        // Underscore-separated ids, for example "1_3_4" becomes [1,3,4]; an empty
                        // attribute leaves the list null.
                        case "valid":
                            if (attr.Value != String.Empty)
                            {
                                item.valid = new List<int>();
                                String[] ss = attr.Value.Split('_');
                                foreach (String s in ss)
                                {
                                    item.valid.Add(CommonUtils.ParseInt(s));
                                }
                            }
                            break;

                        case "special":
                            if (attr.Value != String.Empty)
                            {
                                item.special = new List<int>();
                                String[] ss = attr.Value.Split('_');
                                foreach (String s in ss)
                                {
                                    item.special.Add(CommonUtils.ParseInt(s));
                                }
                            }
                            break;
                    }

                }

                fireWorkEffectItemDic[item.id] = item;
            }
        }
    }

    /// <summary>
    /// Returns null for an id that has no effect definition.
    /// </summary>
    public FireWorkEffectItem GetFireWorkItem(int id)
    {
        if (fireWorkEffectItemDic.ContainsKey(id))
        {
            return fireWorkEffectItemDic[id];
        }
        else
        {
            return null;
        }
    }
	
    public void PlayFireWork(int id, GameObject pet)
    {
        // Rejects ids above the number of loaded effects and logs the id and the count.
        if (id > fireWorkEffectItemDic.Count)
        {
            Debug.LogError("firework index wrong!");
            Debug.LogError("PlayFireWork id : " + id);
            Debug.LogError("fireWorkEffectItemDic Count : " + fireWorkEffectItemDic.Count);
            return;
        }
		
        List<int> canPlayList = new List<int>();
        FireWorkEffectItem item = fireWorkEffectItemDic[id];

        int maxNum = item.num;
        Debug.LogError("maxNum1 : " + maxNum);

        if (item.special != null && item.special.Count > 0)
        {
            for (int i = 0; i < item.special.Count; i++)
            {
                canPlayList.Add(item.special[i]);
            }
        }
        Debug.LogError("maxNum2 : " + canPlayList.Count);

        if (item.valid != null && item.valid.Count > 0)
        {
            // Example: num 5, special [2] and valid [1,3] give one special entry plus 4 random
            // picks from valid. If special already holds num or more entries, this count is zero
            // or negative and only the specials play.
            int specialNums = maxNum - canPlayList.Count;
            for (int i = 0; i < specialNums; i++)
            {
                // Each pick is independent, so the same valid id can be chosen more than once.
                int randomValue = CommonUtils.GetRandomInt(0, item.valid.Count);
                canPlayList.Add(item.valid[randomValue]);
            }
        }

        Debug.LogError("maxNum3 : " + canPlayList.Count);

        // If an effect has neither special nor valid ids, nothing is played.
        if (canPlayList.Count > 0)
        {
            List<int> newList = RandomSortList(canPlayList);
            Debug.LogError("maxNum4 : " + newList.Count);
            StartCoroutine(RealPlayFireWorks(newList, pet));
        }
    }

    /// <summary>
    /// More than four entries counts as large scale, which spreads each spawn further along x.
    /// </summary>
    private IEnumerator RealPlayFireWorks(List<int> list, GameObject pet)
    {
        int nums = list.Count;
        bool isLargeScale = false;
        if (nums > 4)
        {
            isLargeScale = true;
        }
        for (int i = 0; i < nums; i++)
        {
            Debug.LogError("RealPlayFireWorks id : " + list[i]);
            PlayOneFireWork(list[i], pet, isLargeScale);
            // Random wait between 0.2 and 1.5 seconds before the next firework in the list.
            float delay = UnityEngine.Random.Range(0.2f, 1.5f);
            yield return new WaitForSeconds(delay);
        }
    }

    private void PlayOneFireWork(int id, GameObject pet, bool isLargeScale = false)
    {
        currentFireWork = Instantiate((fireWorksList[id - 1])) as GameObject;
        fireWorkList.Add(currentFireWork);
        // Cleanup runs after the new instance is added, so the list already includes it when it is
        // checked.
        CheckAndClearFireWork();


        // localPosition is set after parenting, so the new position is relative to tfParent.
        currentFireWork.transform.parent = tfParent;
        Vector3 newPos = GetOnecePlayPositon(pet);
        if (isLargeScale)
        {
            newPos.x = newPos.x + CommonUtils.GetRandomInt(-100, 100);
        }
        currentFireWork.transform.localPosition = newPos;

        ParticleSystem particle = currentFireWork.GetComponent<ParticleSystem>();

        if (particle != null)
        {
            // Stopping first lets the loop flag be changed and then restarts the emission from the
            // beginning.
            particle.Stop();
            particle.loop = false;
            particle.Play();
        }

        if (currentIndex <= 3)
        {
            FireWorkSoundConductor.i.PlayFireWorkSound(2);
        }
        else if (currentIndex <= 7)
        {
            FireWorkSoundConductor.i.PlayFireWorkSound(4);
        }
    }

    /// <summary>
    /// Builds the play list the same way as PlayFireWork, but every firework goes to one fixed
    /// local position and there is no large-scale spreading.
    /// </summary>
    public void PlayCallBackFireWork(int id, Vector3 pos)
    {
        if (id > fireWorkEffectItemDic.Count)
        {
            Debug.LogError("firework index wrong!");
            Debug.LogError("PlayFireWork id : " + id);
            Debug.LogError("fireWorkEffectItemDic Count : " + fireWorkEffectItemDic.Count);
            return;
        }

        List<int> canPlayList = new List<int>();
        FireWorkEffectItem item = fireWorkEffectItemDic[id];

        int maxNum = item.num;
        Debug.LogError("maxNum1 : " + maxNum);

        if (item.special != null && item.special.Count > 0)
        {
            for (int i = 0; i < item.special.Count; i++)
            {
                canPlayList.Add(item.special[i]);
            }
        }
        Debug.LogError("maxNum2 : " + canPlayList.Count);

        if (item.valid != null && item.valid.Count > 0)
        {
            int specialNums = maxNum - canPlayList.Count;
            for (int i = 0; i < specialNums; i++)
            {
                int randomValue = CommonUtils.GetRandomInt(0, item.valid.Count);
                canPlayList.Add(item.valid[randomValue]);
            }
        }

        Debug.LogError("maxNum3 : " + canPlayList.Count);

        if (canPlayList.Count > 0)
        {
            List<int> newList = RandomSortList(canPlayList);
            Debug.LogError("maxNum4 : " + newList.Count);
            StartCoroutine(RealPlayFireWorks(newList, pos));
        }
    }

    private IEnumerator RealPlayFireWorks(List<int> list, Vector3 pos)
    {
        int nums = list.Count;
        for (int i = 0; i < nums; i++)
        {
            Debug.LogError("RealPlayFireWorks id : " + list[i]);
            PlayOneFireWork(list[i], pos);
            float delay = UnityEngine.Random.Range(0.2f, 1.5f);
            yield return new WaitForSeconds(delay);
        }
    }

    private void PlayOneFireWork(int id, Vector3 pos)
    {
        currentFireWork = Instantiate((fireWorksList[id - 1])) as GameObject;
        fireWorkList.Add(currentFireWork);
        CheckAndClearFireWork();


        currentFireWork.transform.parent = tfParent;
        currentFireWork.transform.localPosition = pos;

        ParticleSystem particle = currentFireWork.GetComponent<ParticleSystem>();

        if (particle != null)
        {
            particle.Stop();
            particle.loop = false;
            particle.Play();
        }

        if (currentIndex <= 3)
        {
            FireWorkSoundConductor.i.PlayFireWorkSound(2);
        }
        else if (currentIndex <= 7)
        {
            FireWorkSoundConductor.i.PlayFireWorkSound(4);
        }
    }

    /// <summary>
    /// y is fixed at 90. A pet at z ≤ 120 keeps its z; beyond that, z is pushed further by a random
    /// 1 to 300. x is moved by a random offset between -50 and 50. Example: a pet at (10,0,200)
    /// gives x near 10±50 and z above 200.
    /// </summary>
    public Vector3 GetOnecePlayPositon(GameObject pet)
    {
        Vector3 pos = Vector3.zero;
        Vector3 p = pet.transform.localPosition;



        if (p.z <= 120)
        {
            pos.z = p.z;
        }
        else
        {
            pos.z = p.z + CommonUtils.GetRandomInt(1, 300);
        }
        pos.y = 90;
        pos.x = p.x + CommonUtils.GetRandomInt(-50, 50);
        return pos;
    }

    /// <summary>
    /// Same placement rule as GetOnecePlayPositon, but with a wider x spread of ±150.
    /// </summary>
    public Vector3 GetOtherPlayPositon(GameObject pet)
    {
        Vector3 pos = Vector3.zero;
        Vector3 p = pet.transform.localPosition;



        if (p.z <= 120)
        {
            pos.z = p.z;
        }
        else
        {
            pos.z = p.z + CommonUtils.GetRandomInt(1, 300);
        }
        pos.y = 90;
        pos.x = p.x + CommonUtils.GetRandomInt(-150, 150);
        return pos;
    }

    /// <summary>
    /// Once 30 or more instances are tracked, destroys ten instances from the front of the list and
    /// removes them from tracking.
    /// </summary>
    private void CheckAndClearFireWork()
    {
        int fwCount = fireWorkList.Count;
        if (fwCount >= 30)
        {
            for (int i = 0; i < 10; i++)
            {
                Destroy(fireWorkList[i]);
                fireWorkList.RemoveAt(i);
            }
        }
    }

    /// <summary>
    /// Shuffles by drawing the remaining positions at random without replacement, so every input
    /// element appears exactly once in the result, including repeated values.
    /// </summary>
    private List<int> RandomSortList(List<int> list)
    {
        List<int> newList = new List<int>();
        List<int> alreadyPlayList = new List<int>();

        for (int i = 0; i < list.Count; i++)
        {
            alreadyPlayList.Add(i);
        }

        int num = alreadyPlayList.Count;
        for (int i = 0; i < num; i++)
        {
            int randomIndex = 0;
            // When only one position is left, index 0 is used directly without calling the random
            // function.
            if(alreadyPlayList.Count > 1)
            {
                randomIndex = CommonUtils.GetRandomInt(0, alreadyPlayList.Count);
            }
            
            newList.Add(list[alreadyPlayList[randomIndex]]);
            alreadyPlayList.RemoveAt(randomIndex);
        }

        return newList;
    }
}

/// <summary>
/// Fields mirror the id, name and prefabName attributes read by fireworkXml.
/// </summary>
public class FireWorkItem
{
    public int id;
    public string name;
    public string prefabName;

    public FireWorkItem()
    {
    }
}


/// <summary>
/// num is the target size of the play list, special ids are always included, and valid is the pool
/// for random fill; both lists stay null when their attribute is absent or empty.
/// </summary>
public class FireWorkEffectItem
{
    public int id;
    public string name;
    public int cost;
    public int vip;
    public int num;
    public List<int> valid;
    public List<int> special;

    public FireWorkEffectItem()
    {
    }
}
