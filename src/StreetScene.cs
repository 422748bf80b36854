//-------------------------------------------
//  Description: 街景场景
//--------------------------------------------
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using Com.Zalsafen.Common.Logic;
using Com.Zalsafen.Game;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Data;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.Data;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Common.Manager;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Common.Net;
using System;

/// <summary>
/// Scene root for the street. It builds the street prefab, spawns the player's pet on it and drives
/// the weather visuals. It is reachable through the static i, which Awake sets and GC clears.
/// </summary>
public class StreetScene : MonoBehaviour
{
    public BaseCam 		mainCamera;
	public Transform	m_tfStreet;
    public StreetFG m_StreetFG;	
	private ZoneUnit m_zoneUnit;
	public ZoneUnit m_ZoneUnit 
	{
	    get { return m_zoneUnit; }
	}
	
	private string 		m_strStreetPrefabPath = "Prefab/Street_Prefab_new";
	
	public StreetPet 	m_curPet;//登陆者自己的pet
	public StreetPet 	m_otherPet;//街景里其他人的pai
	public NNPetAI		m_curAI;//自己主角的AI
    public NNPetAI      m_otherAI;//别人的AI
	public QuestionMark tfWenhao;
	public GameObject prefabWenhao;
	public GameObject prefabCases;
	private DateTime startCountTime;
    
	/// <summary>
	/// When Global.i is null the scene loads the language text itself and adds its own
	/// AudioListener. GenerateStreet runs here so that m_zoneUnit exists before Start reads its
	/// houses and move root.
	/// </summary>
	void Awake() 
	{
		_i  = this;
		if(null == Global.i)
		{
		    LangMgr.xml = UnityTools.GetResources<string>("xml/lan/cn/txt");
		    mainCamera.gameObject.AddComponent<AudioListener>();	
		}
		GenerateStreet();
		
		GlobalParameters.Instance.ActCamera = mainCamera.transform;
		StreetMgr.i.SetEnterStreetTime();
		// Clears the per-day case-open count once the current day-of-year is at least one past the
		// game start's day-of-year, e.g. day 41 against start day 40.
		if (DateTime.Now.DayOfYear - BaseData.gameStartDateTime.DayOfYear >= 1)
		{
		    StreetMgr.i.ClearOpenCaseTimes();
		}
	}
	
	public bool bMyPetIsMoving
	{
	    get
	    {
	        return true;
	    }
	}

	/// <summary>
	/// Instantiates the street prefab from Resources, parents it under this transform with an
	/// identity local transform and keeps its ZoneUnit. On a failed load it logs and leaves
	/// m_zoneUnit null, which UpdateZone and SetStart wait out by retrying.
	/// </summary>
	void GenerateStreet()
	{	
	    GameObject obj = UnityTools.Inst(
	                         (GameObject)UnityEngine.Resources.Load(m_strStreetPrefabPath));
	    if (obj == null)
	    {
	        DebugTool.LogError("street obj == null");
	        return;
	    }
	    m_zoneUnit = obj.GetComponent<ZoneUnit>();
	    m_zoneUnit.enabled = true;
	    m_tfStreet = obj.transform;
	    m_tfStreet.parent = this.transform;
	    m_tfStreet.localPosition = Vector3.zero;
	    m_tfStreet.localEulerAngles = Vector3.zero;
	    m_tfStreet.localScale = Vector3.one;
	    obj.name = "Street_Prefab_new";
	}
	private static StreetScene _i;
    public static StreetScene i 
    {
        get 
        {
            return _i;
        }
        set
        {
            _i = value;
        }
    }
    
    /// <summary>
    /// Requests the Street state only when no instance exists, so calls made while the scene is
    /// alive do nothing.
    /// </summary>
    public static void OpenScene()
    {
        if(_i == null)
        {
            StateManager.GetInstance().SetState(StateManager.SceneState.Street);
        }
    }
    
    /// <summary>
    /// Destroys the scene object and clears the static reference, so a later OpenScene switches
    /// state again.
    /// </summary>
    public static void GC() 
    {
		if(_i != null) 
		{
			Destroy(_i.gameObject);
			_i = null;
		}
	}
	
	/// <summary>
	/// The order matters. Weather parents are collected from the zone's houses before WeatherMgr
	/// applies effects. The player's pet is created and bound to PetAICtrl before its AI is reset
	/// and registered. The random seed comes from the clock before the first spawn delay is drawn.
	/// </summary>
	void Start()
	{	
		InitWeatherEffectParentList();
		WeatherMgr.i.SetWeatherEffect();
        StreetMgr.i.AddLoadProcess();
        GameObject objMypet = CreateMyPet(UserMgr.i.MyUserData);
		PetAICtrl.i.Bind(UserMgr.i.MyUserData.strUserId, objMypet);
		m_curAI = objMypet.GetComponent<NNPetAI>();
		m_curAI.ResetAI();
		PetAICtrl.i.MyPetAI = m_curAI;
		UnityEngine.Random.seed = (int)DateTime.Now.Ticks;
		StartGenOtherCar();
	}
	
    void FixedUpdate()
    {
        // Street pet positions are updated on the physics step.
        StreetMgr.i.UpdateStreetPetsPos();
    }
	
	void OnDestroy()
	{
		// Removes the street UI, closes any open sport chooser and clears the children of the
		// followed item.
		UIParent.RemoveUI<StreetUI>();
        if (SportChooseUI.i != null)
        {
        	SportChooseUI.i.CloseUI();
        }
        GameTool.DestroyAllChild(GlobalParameters.Instance.itemToFollow);
	}
	
	public void StartGenOtherCar()
	{
		// The int overload of Random.Range excludes the maximum, so the wait is a whole 3, 4, 5 or
		// 6 seconds.
		float sec = UnityEngine.Random.Range(3,7);
		DebugTool.Log("需要等待 " + sec);
		DelayCallFunc(sec, TryGenerateCar, null);
	}
	
	/// <summary>
	/// Destroys the current other pet and schedules the next spawn attempt, which keeps the spawn
	/// cycle going.
	/// </summary>
	public void DestroyOtherCar()
	{
		Destroy(m_otherPet.gameObject);
		m_otherPet = null;
		StartGenOtherCar();
	}

	private void TryGenerateCar(object param)
	{
	}
	
	private void _GeneratCar(object param)
	{
	}
	
	/// <summary>
	/// If the street is not built yet, this retries once a second until m_zoneUnit exists. Then it
	/// calls SetInfoHouse1 and SetInfoHouse2 with false.
	/// </summary>
	public void UpdateZone()
	{
		if(m_zoneUnit == null)
		{
			StartCoroutine(WaitAndUpdateZone(1.0f));
			return;
		}
		m_zoneUnit.SetInfoHouse1(false);
		m_zoneUnit.SetInfoHouse2(false);
	}
	
	IEnumerator WaitAndUpdateZone(float fWaitTime)
	{
		yield return new WaitForSeconds(fWaitTime);
		UpdateZone();
	}
	
	/// <summary>
	/// Uses the same one-second retry as UpdateZone, carrying nStartPlate through the coroutine
	/// until the zone exists.
	/// </summary>
	public void SetStart(int nStartPlate)
	{
		if(m_zoneUnit == null)
		{
			StartCoroutine(WaitAndSetStart(1.0f, nStartPlate)); 
			return;
		} 
		m_zoneUnit.SetStart(nStartPlate);
	}
	
	IEnumerator WaitAndSetStart(float fWaitTime, int nStartPlate)
	{
		yield return new WaitForSeconds(fWaitTime);
		SetStart(nStartPlate);
	}
	
	public void CreateOtherPet(UserData ud)
	{
	}
	
	/// <summary>
	/// Spawns the selected pet under the zone's move root at z 14, turned -90 on y, on the Street
	/// layer. It makes sure the pet has a StreetPet whose m_tfPet is the pet's root. It needs
	/// m_zoneUnit, so it must run after GenerateStreet.
	/// </summary>
	private GameObject CreateMyPet(UserData ud) 
	{
	    DebugTool.Log(ud.Log());
	    GameObject obj = PetFactory.GeneratePetByData(ud.CurSelPetData, m_zoneUnit.tfMove);
        obj.name = "Street_Pet";
	    Transform tf = obj.transform;
        tf.localPosition = new Vector3(0, 0, 14);
        tf.localEulerAngles = new Vector3(0, -90, 0);
	    LayerTool.SetLayer(tf, "Street");
	    m_curPet = obj.GetComponent<StreetPet>();
	    if(m_curPet == null)
	    {
	        m_curPet = obj.AddComponent<StreetPet>();
	    }
	    m_curPet.m_tfPet = tf;
	    m_curPet.SetData(ud, ud.CurSelPetData);
	    return obj;
	}	
	
	/// <summary>
	/// Calls callFunc with param after fWaitTime seconds, using a coroutine on this component, so
	/// destroying this object first cancels the call.
	/// </summary>
	void DelayCallFunc(float fWaitTime, CallFunc callFunc, object param)
	{
		StartCoroutine(WaitAndCallFunc(fWaitTime, callFunc, param));
	}
	
	IEnumerator WaitAndCallFunc(float fWaitTime, CallFunc callFunc, object param)
	{
		yield return new WaitForSeconds(fWaitTime);
		callFunc(param);
	}
	
	/// <summary>
	/// effectTf is the current weather effect's transform and parentTf is the transform that new
	/// effects are attached to; both start null.
	/// </summary>
	Transform effectTf;
	Transform parentTf;
	/// <summary>
	/// Local offsets for the snow and rain effects under parentTf.
	/// </summary>
	private Vector3 snowyEffectPos = new Vector3(0, 180, 100);
	private Vector3 rainyEffectPos = new Vector3(0, 300, -110);
	private WeatherType currentWeather;
	/// <summary>
	/// Records tf as the parent for later effects and moves any existing effect under it, restoring
	/// the offset for snow or rain. A null tf is ignored. For other weather the effect keeps its
	/// world position after reparenting.
	/// </summary>
	public void SetEffectParent(Transform tf)
	{
		if(tf != null)
		{
			parentTf = tf;
			if(effectTf != null)
			{
				effectTf.parent = tf;

				if(currentWeather == WeatherType.SnowyDay)
				{
					effectTf.localPosition = snowyEffectPos;
				}
				else if(currentWeather == WeatherType.RainyDay)
				{
					effectTf.localPosition = rainyEffectPos;
				}
			}
		}
	}
	
	/// <summary>
	/// Holds every house1 transform, then every house2 transform. With 3 and 2 houses, indices 0-2
	/// come from house1 and 3-4 from house2[i - 3].
	/// </summary>
	List<Transform> weatherEffectParentList = new List<Transform>();
	void InitWeatherEffectParentList()
	{
		weatherEffectParentList.Clear();
		int count = m_zoneUnit.house1.Length + m_zoneUnit.house2.Length;
		for(int i = 0; i < count; i++)
		{
			if(i < m_zoneUnit.house1.Length)
			{
				weatherEffectParentList.Add(m_zoneUnit.house1[i].transform);
			}
			else
			{
				weatherEffectParentList.Add(m_zoneUnit.house2[i - m_zoneUnit.house1.Length].transform);
			}
		}
	}
	
	private GameObject weatherEffect;
	
	/// <summary>
	/// Shows the sun and sets both sky materials to white in both branches. Because sharedMaterial
	/// is changed, every renderer using that material changes too.
	/// </summary>
	public void SetSunnyDayEffect()
	{
		if(m_zoneUnit == null)
		{
			return;
		}
		
		m_zoneUnit.sun.SetActive(true);
		
		if(!GameTool.IsDay())
		{
			m_zoneUnit.tfSky1.renderer.sharedMaterial.SetColor("_MainColor", new Color(1f, 1f, 1f, 1f));
			m_zoneUnit.tfSky2.renderer.sharedMaterial.SetColor("_MainColor", new Color(1f, 1f, 1f, 1f));
		}
		else
		{
			m_zoneUnit.tfSky1.renderer.sharedMaterial.SetColor("_MainColor", new Color(1f, 1f, 1f, 1f));
			m_zoneUnit.tfSky2.renderer.sharedMaterial.SetColor("_MainColor", new Color(1f, 1f, 1f, 1f));
		}
	}
	
	/// <summary>
	/// Replaces any previous effect with the rain prefab at rainyEffectPos under parentTf. Scale
	/// and rotation are read before reparenting and written back, so they keep the prefab's local
	/// values.
	/// </summary>
	public void SetRainyDayEffect(WeatherType currentWeather)
	{
		m_zoneUnit.sun.SetActive(false);
		this.currentWeather = currentWeather;
		GameObject effect = UnityTools.GetResources<GameObject>("Prefab/WeatherEffect/RainWithSplash_Soft_Street");
		if(effect != null)
		{
			if(weatherEffect != null)
			{
				Destroy(weatherEffect);
				weatherEffect = null;
			}
			
			Vector3 localScale = effect.transform.localScale;
			Vector3 localEulerAngles = effect.transform.localEulerAngles;
			effect.transform.parent = parentTf;
			effect.transform.localPosition = rainyEffectPos;
			effect.transform.localScale = localScale;
			effect.transform.localEulerAngles = localEulerAngles;
			effectTf = effect.transform;
			weatherEffect = effect;
		}
	}
	
	/// <summary>
	/// At night both skies get a grey tint of about 47 percent; by day they are white. The sun
	/// stays visible either way.
	/// </summary>
	public void SetCloudyDayEffect()
	{
		if(m_zoneUnit == null)
		{
			return;
		}
		
		m_zoneUnit.sun.SetActive(true);
		
		if(!GameTool.IsDay())
		{
			m_zoneUnit.tfSky1.renderer.sharedMaterial.SetColor("_MainColor", new Color(0.47058824f, 0.47058824f, 0.47058824f, 1f));
			m_zoneUnit.tfSky2.renderer.sharedMaterial.SetColor("_MainColor", new Color(0.47058824f, 0.47058824f, 0.47058824f, 1f));
		}
		else
		{
			m_zoneUnit.tfSky1.renderer.sharedMaterial.SetColor("_MainColor", new Color(1f, 1f, 1f, 1f));
			m_zoneUnit.tfSky2.renderer.sharedMaterial.SetColor("_MainColor", new Color(1f, 1f, 1f, 1f));
		}
	}
	
	/// <summary>
	/// Works like the rainy path but places the snow prefab at snowyEffectPos, and hides the sun
	/// only when the zone and its sun exist.
	/// </summary>
	public void SetSnowyDayEffect(WeatherType currentWeather)
	{
		if(m_zoneUnit != null && m_zoneUnit.sun != null)
		{
			m_zoneUnit.sun.SetActive(false);
		}
		
		this.currentWeather = currentWeather;
		GameObject effect = UnityTools.GetResources<GameObject>("Prefab/WeatherEffect/Snow_NoSplash_Street");
		if(effect != null)
		{
			if(weatherEffect != null)
			{
				Destroy(weatherEffect);
				weatherEffect = null;
			}
			
			Vector3 localScale = effect.transform.localScale;
			Vector3 localEulerAngles = effect.transform.localEulerAngles;
			effect.transform.parent = parentTf;
			effect.transform.localPosition = snowyEffectPos;
			effect.transform.localScale = localScale;
			effect.transform.localEulerAngles = localEulerAngles;
			effectTf = effect.transform;
			
			ParticleEmitter emitter = effectTf.GetComponent<ParticleEmitter>();
			if(emitter != null)
			{
				// From 18:00 local time onward, a found ParticleEmitter is fixed at 200 particles
				// per second for both its minimum and maximum.
				if(System.DateTime.Now.Hour >= 18)
				{
					emitter.minEmission = 200;
					emitter.maxEmission = 200;
				}
			}
			
			weatherEffect = effect;
		}
	}
}
