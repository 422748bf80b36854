/*
 * Loads pet effect settings from XML into a static table keyed by pet config id and effect id,
 * then instantiates each listed prefab under bones found below a pet's "Bip001" transform. The
 * manager is created on first use from a resource prefab and kept across scene loads. Awake loads
 * the settings itself only when Global.i is null. AddEffect looks up the effect for the pet's
 * config id, places every prefab, and registers it with the pet's data. When asked, it also
 * records each prefab under the pet id so that ClearAllParticles can destroy them later.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Xml;
using Com.Zalsafen.Common.Factory;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Tool;

public class PetEffectMgr : MonoBehaviour {
	/// <summary>
	/// The full resource path is this prefix, then the effect id, "/" and the prefab name.
	/// </summary>
	private const string effectPath = "Prefab/PetEffect/";
	private static PetEffectMgr _i;
	private Transform effectParent;
    //category effectId item
	private static Dictionary<int, Dictionary<string, PetEffectItem>> effectDic = new Dictionary<int, Dictionary<string, PetEffectItem>>();
	
	/// <summary>
	/// The first access instantiates the manager prefab; its Awake runs during Instantiate, so the
	/// settings may already be loaded before the getter returns.
	/// </summary>
	public static PetEffectMgr i
	{
		get
		{
			if (_i == null)
			{
				GameObject prefab = Resources.Load("Prefab/PetEffectMgr") as GameObject;
				GameObject obj = Instantiate(prefab) as GameObject;
				_i = obj.GetComponent<PetEffectMgr>();
			}
			return _i;
		}
	}
    /// <summary>
    /// Effect objects saved per pet id when AddEffect is called with needSave; ClearAllParticles
    /// destroys and removes them.
    /// </summary>
    private Dictionary<int, List<GameObject>> petEffectObjList = new Dictionary<int, List<GameObject>>();
    public static string xml
    {
        set
        {
			// A null value leaves the current table untouched; any other value clears the table
			// and rebuilds it.
			if (value == null)
            {
				return;
            }

            Debug.Log("加载 pet effects xml");
			effectDic.Clear();
			XmlNodeList nodelist = XMLFactory.GetChildNodes(value);
			foreach (XmlNode node in nodelist)
			{
				//effect id have some
				List<int> ids = new List<int>(10);
				foreach (XmlAttribute attr in node.Attributes)
				{
					switch (attr.Name)
					{
						case "id":
                            string str = attr.Value;
                            // The id attribute may list several ids, for example "3,5": the
                            // children are stored under 3, and 5 is then pointed at that same
                            // dictionary.
                            string[] strIds = str.Split(',');
                            for(int i=0;i<strIds.Length;i++)
                            {
                                ids.Add(CommonUtils.ParseInt(strIds[i]));
                            }

							break;

					}
				}

				// If an earlier node has the same first id, its children merge into the existing
				// dictionary instead of replacing it.
				if (!effectDic.ContainsKey(ids[0]))
				{
					effectDic[ids[0]] = new Dictionary<string, PetEffectItem>();
				}

				foreach (XmlNode cNode in node.ChildNodes)
                {
					PetEffectItem effectItem = new PetEffectItem();
					// Attributes are handled in document order, so "parent" and "position" are
					// kept only if their flag attribute comes earlier on the same element.
					foreach (XmlAttribute attr in cNode.Attributes)
					{
						switch (attr.Name)
						{
							case "id":
								effectItem.id = attr.Value;
								break;
							case "request":
								effectItem.request = int.Parse(attr.Value);
								break;
							case "name":
								string[] strs = attr.Value.Split(',');
								effectItem.prefabNameList.Clear();
								for (int i = 0; i < strs.Length; i++)
								{
									effectItem.prefabNameList.Add(strs[i]);
								}

								break;
							case "isNeedReParent":
								int isnp = int.Parse(attr.Value);
								// Only the value 1 turns the flag on; any other integer leaves it
								// false.
								effectItem.isNeedReParent = isnp == 1 ? true : false;
								break;
							case "parent":
								if (effectItem.isNeedReParent)
								{
									string[] strs1 = attr.Value.Split(',');
									effectItem.parentNameList.Clear();
									for (int i = 0; i < strs1.Length; i++)
									{
										effectItem.parentNameList.Add(strs1[i]);
									}
								}
								break;
							case "isNeedRePosition":
								int isnpos = int.Parse(attr.Value);
								effectItem.isNeedReposition = isnpos == 1 ? true : false;
								break;
							case "position":
								if (effectItem.isNeedReposition)
                                {
									// The format is comma-separated entries of three
									// underscore-separated floats, parsed with the invariant
									// culture, so "0_1.5_-2" becomes (0, 1.5, -2).
									string[] strs1 = attr.Value.Split(',');
									effectItem.positionList.Clear();
									for (int i = 0; i < strs1.Length; i++)
									{
										Vector3 vpos = Vector3.zero;
										string[] s1 = strs1[i].Split('_');
										for(int j=0;j<3;j++)
                                        {
											float pos = float.Parse(s1[j], System.Globalization.CultureInfo.InvariantCulture);
											if (j == 0)
												vpos.x = pos;
											if (j == 1)
												vpos.y = pos;
											if (j == 2)
												vpos.z = pos;
										}
										effectItem.positionList.Add(vpos);
									}								
								}
								break;
						}
					}

					// A later child with the same effect id overwrites the earlier one.
					effectDic[ids[0]][effectItem.id] = effectItem;
			    }

				 for (int i = 1; i < ids.Count;i++)
				 {
					// This replaces any dictionary already held for that id, and later changes
					// under ids[0] also appear under every alias.
					effectDic[ids[i]] = effectDic[ids[0]];
				 }
			}
        }
    }
	private void Awake()
	{
		// The manager survives scene loads, so the effect table and saved objects persist with it.
		DontDestroyOnLoad(this);
        if (Global.i == null)
        {//如果未进入游戏则加载配置文件
			xml =  UnityTools.GetResources<string>("xml/cfg_pet_effects", true);
		}
	}

	/// <summary>
	/// to pet by effect id
	/// </summary>
	/// <param name="pet"></param>
	/// <param name="effectId"></param>
	public void AddEffect(GameObject pet, string effectId,bool needSave = false)
	{
        // Objects without NNPetAI use the effects configured under category 1.
        int c = 1;
        NNPetAI petAI = pet.GetComponent<NNPetAI>();
        if (petAI != null)
        {           
            c = petAI.mPetData.petCfgData.m_nID;
            Debug.LogError(string.Format("{0}号狗狗", c)+ " name : "+ petAI.mPetData.petCfgData.m_strRealName);
        }
        // An unknown category or effect id logs an error and creates nothing.
        if (!effectDic.ContainsKey(c) || !effectDic[c].ContainsKey(effectId))
		{
			Debug.LogError("该特效不存在！ id : "+effectId);
			return;
		}

        PetEffectItem effectItem = effectDic[c][effectId];		
		Transform trans = pet.transform.FindChild("Bip001");
        for (int i = 0, max = effectItem.prefabNameList.Count; i < max; i++)
		{
			// Each prefab is attached to the bone below "Bip001" whose name matches the prefab
			// name.
			Transform parent = trans.FindTransformInChildren(effectItem.prefabNameList[i]);
			GameObject effect = UnityTools.GetResources<GameObject>(effectPath + effectItem.id + "/" + effectItem.prefabNameList[i],true);
			// The effect stays inactive while it is positioned and is activated only at the end.
			effect.SetActive(false);
			// The prefab's local pose is captured before reparenting and written back afterwards,
			// because changing the parent keeps the world pose and would otherwise alter these
			// local values.
			Vector3 pos = effect.transform.localPosition;
			Vector3 rot = effect.transform.localEulerAngles;
            Vector3 scale = effect.transform.localScale;
            effect.transform.parent = parent;
            if (effectItem.isNeedReParent)
			{
				// parentNameList is read at the same index as the prefab, so it needs at least as
				// many entries as prefabNameList.
				Transform reparent = trans.FindTransformInChildren(effectItem.parentNameList[i]);
                effect.transform.parent = reparent;
            }
            if (effectItem.isNeedReposition)
            {
                // Only the position is overridden; rotation and scale keep the prefab's own
                // values.
                pos = effectItem.positionList[i];
            }
            effect.transform.localScale = scale;
            effect.transform.localPosition = pos;
			effect.transform.localEulerAngles = rot;
			effect.SetActive(true);

			// Effects on objects without NNPetAI are neither saved nor registered with pet data.
			if (petAI == null)
			{
				continue;
			}

			// 儲存特效物件
			if(needSave)
            {
                // Saved objects are keyed by the pet's own id, not by the config id c used for
                // lookup.
                if(!petEffectObjList.ContainsKey(petAI.mPetData.m_PetId))
                {
                    petEffectObjList[petAI.mPetData.m_PetId] = new List<GameObject>();
                }
                petEffectObjList[petAI.mPetData.m_PetId].Add(effect);
            }

            // Every effect is registered with the pet data, whether or not needSave is set.
            petAI.mPetData.AddParticleObj(effect);
		}
	}
	/// <summary>
	/// to pet by effect id
	/// </summary>
	/// <param name="pet"></param>
	/// <param name="effectId"></param>
	/// <param name="color">粒子顏色： 1=紫、2=淡綠、3=深綠、4=粉 5=淡藍、6=橘、7=紅、8=藍、9=棕</param>
	public void AddEffect(GameObject pet, string effectId,int color,bool needSave = false)
    {
        int c = 1;
        NNPetAI petAI = pet.GetComponent<NNPetAI>();
        if (petAI != null)
        {
            c = petAI.mPetData.petCfgData.m_nID;
            Debug.LogError(string.Format("{0}号狗狗", c) + " name : " + petAI.mPetData.petCfgData.m_strRealName);
        }
        if (!effectDic.ContainsKey(c) || !effectDic[c].ContainsKey(effectId))
        {
            Debug.LogError("该特效不存在！ id : " + effectId);
            return;
        }

        PetEffectItem effectItem = effectDic[c][effectId];
        Transform trans = pet.transform.FindChild("Bip001");
        for (int i = 0, max = effectItem.prefabNameList.Count; i < max; i++)
        {
            Transform parent = trans.FindTransformInChildren(effectItem.prefabNameList[i]);
            GameObject effect = UnityTools.GetResources<GameObject>(effectPath + effectItem.id + "/" + effectItem.prefabNameList[i], true);
            effect.SetActive(false);
            Vector3 pos = effect.transform.localPosition;
            Vector3 rot = effect.transform.localEulerAngles;
            Vector3 scale = effect.transform.localScale;
            effect.transform.parent = parent;
            if (effectItem.isNeedReParent)
            {
                Transform reparent = trans.FindTransformInChildren(effectItem.parentNameList[i]);
                effect.transform.parent = reparent;
			}
            if (effectItem.isNeedReposition)
            {
                pos = effectItem.positionList[i];
            }
            effect.transform.localScale = scale;
            effect.transform.localPosition = pos;
            effect.transform.localEulerAngles = rot;
            // Values outside 1 to 9 skip tinting, and prefabs without BasePetParticleItem are left
            // as they are.
            if(color >= 1 && color <= 9)
                {
					//取得粒子特效的顏色元件
					BasePetParticleItem item = effect.GetComponent<BasePetParticleItem>();
					if (item != null)
                    {
						item.SetParticleColor(color);
					}
				}
            
            effect.SetActive(true);

			if (petAI == null)
			{
				continue;
			}

			// 儲存特效物件
			if (needSave)
			{
				if (!petEffectObjList.ContainsKey(petAI.mPetData.m_PetId))
				{
					petEffectObjList[petAI.mPetData.m_PetId] = new List<GameObject>();
				}
				petEffectObjList[petAI.mPetData.m_PetId].Add(effect);
			}

			petAI.mPetData.AddParticleObj(effect);

        }
    }

    /// <summary>
    /// Only effects saved with needSave are destroyed; others added to the same pet remain.
    /// </summary>
    public void ClearAllParticles(NNPetAI ai)
    {
		if (petEffectObjList.ContainsKey(ai.mPetData.m_PetId))
		{
			for (int i = petEffectObjList[ai.mPetData.m_PetId].Count, index = 0; index < i; index++)
			{
				// Entries whose objects were already destroyed compare equal to null in Unity and
				// are skipped.
				if (petEffectObjList[ai.mPetData.m_PetId][index] != null)
				{
					Destroy(petEffectObjList[ai.mPetData.m_PetId][index]);
				}
			}

			petEffectObjList[ai.mPetData.m_PetId].Clear();
			petEffectObjList.Remove(ai.mPetData.m_PetId);
		}
    }
}
