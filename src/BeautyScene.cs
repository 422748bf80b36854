/*
 * Runs the beauty-contest street scene as a singleton. The player's pet walks along a row of
 * numbered contestant pets, with the camera following. Three NBeautyUnit platforms, held in
 * beautyUnitList in x order, each cover five sign-up numbers. As the pet walks, the platform
 * farthest behind is moved to the front and given the next five numbers. Contestant pets are built
 * frozen, with AI and animation off, and are switched on and off by number. They are kept in two
 * dictionaries keyed by that number, and GC clears both.
 */
using Com.Zalsafen.Common.Data;
using Com.Zalsafen.Common.Manager;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;
using Pathfinding;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BeautyScene : MonoBehaviour
{
    private static BeautyScene _i;
    public BaseCam mainCamera;
    public Transform m_tfBeauty;
    public List<Transform> beautyUnitList;
    public Transform tfMove;
    public Transform tfBeautyPets;
    public GameObject tempFloor1;
    public GameObject tempFloor2;
    public GameObject tempFloor3;

    public BeautyFG m_BeautyFG;
    public NNPetAI m_curAI;
    public StreetPet m_curPet;
    /// <summary>
    /// Local x spacing between neighbouring platforms. Because each platform spans five numbers,
    /// one interval equals five pet slots of BEAUTY_PETS_INTERVAL.
    /// </summary>
    private int PLATFORM_INTERVAL = 1000;
    /// <summary>
    /// Spawned contestant pet for each sign-up number. SetPetActive and SetPetInactive look pets up
    /// here.
    /// </summary>
    private Dictionary<int, GameObject> beautyPetsDic = new Dictionary<int, GameObject>();
    /// <summary>
    /// Plate number of the owner whose pet sits at each sign-up number. CreatBeautyPet uses it to
    /// skip rebuilding the same owner's pet.
    /// </summary>
    private Dictionary<int, int> beautyUserIdDic = new Dictionary<int, int>();
    private Vector3 beautyPetStartPos = new Vector3(400f, 70f, -320f);
    // 每只宠物间隔200像素
    private int BEAUTY_PETS_INTERVAL = 200;
    private bool canUpdatePlatRight = true;
    private bool canUpdatePlatLeft = true;
    public static BeautyScene i
    {
        get
        {
            return _i;
        }
    }

    public static void OpenScene()
    {
        // 防止重复打开
        if (_i == null)
        {
            StateManager.GetInstance().SetState(StateManager.SceneState.Beauty);
        }
    }

    /// <summary>
    /// Destroys the scene object and clears the platform list and both dictionaries, so the static
    /// accessor returns null afterwards.
    /// </summary>
    public void GC()
    {
        if (_i != null)
        {
            Destroy(_i.gameObject);
            _i = null;
            beautyUnitList.Clear();
            beautyPetsDic.Clear();
            beautyUserIdDic.Clear();
        }
    }

    private void OnDestroy()
    {
        // Tearing down the scene also tears down its UI.
        BeautyUI.GC();
    }

    private void Awake()
    {
        // Set before anything else so that BeautyScene.i already works in the code below and in UI
        // opened during Awake.
        _i = this;
        // When no Global instance exists, the language and pet config XML are loaded from
        // Resources here.
        if (Global.i == null)
        {
            LangMgr.xml = UnityTools.GetResources<string>("xml/lan/cn/txt");
            PetTypeCfgMgr.xml = UnityTools.GetResources<string>("xml/cfg_pettype");
            PetPartCfgMgr.xml = UnityTools.GetResources<string>("xml/cfg_petpart");
            BeautyMgr.i.EnterBeauty();
        }
        GlobalParameters.Instance.ActCamera = mainCamera.transform;
        BeautyUI.OpenUI();

        // The wait overlay is shown on entry. Hiding it is left to other code.
        UIParent.GetUI<WaitUI>().SetShow(true);

        BeautyMgr.i.EnterBeauty();
    }

    void Start()
    {
        // Generate 自己宠物
        GameObject go = GenerateMyPet(UserMgr.i.MyUserData);

        // The player's pet is bound to its AI under the player's user id before the AI is
        // configured.
        PetAICtrl.i.Bind(UserMgr.i.MyUserData.strUserId, go);

        m_curAI = go.GetComponent<NNPetAI>();
        m_curAI.SetAI("street", true);
        m_curAI.HideAllColliderCube();
        // On entry the player stands in front of number 1, the platforms laid out around it.
        BeautyMgr.i.BeautySetStart(BeautyMgr.START_PET_NO);
    }

    private GameObject GenerateMyPet(UserData ud)
    {
        // The player's pet starts at local x 400, the same x as contestant number 1 in
        // CreatBeautyPet. It is turned -90 degrees about y and scaled to 1.3.
        GameObject go = PetFactory.GeneratePetByData(GlobalParameters.CurSelectedMyPetData, tfMove, 1.0f);
        go.name = "Beauty_Pet";
        Transform tf = go.transform;
        tf.localPosition = new Vector3(400f, 0f, -20f);
        tf.localEulerAngles = new Vector3(0f, -90f, 0f);
        tf.localScale = Vector3.one * 1.3f;

        LayerTool.SetLayer(tf, "Street");

        m_curPet = go.GetComponent<StreetPet>();
        if (m_curPet == null)
        {
            m_curPet = go.AddComponent<StreetPet>();
        }
        m_curPet.m_tfPet = tf;

        return go;
    }

    void Update()
    {
        // Movement goes ahead only when the control is moving and the current heading has not been
        // blocked by CheckIfCanMove.
        bool a = m_BeautyFG.IsHeadingRight && m_BeautyFG.CanHeadRight;
        bool b = !m_BeautyFG.IsHeadingRight && m_BeautyFG.CanHeadLeft;
        if ((a || b) && BeautyFG.i.IsMoving)
        {
            DoMoveCurrPet(BeautyFG.i.FVelocity);
        }
    }

    public void UpdateZone()
    {
        // A platform's number block comes from its x in thousands, rounded. For example, unit 0 at
        // x 0 gives no 0, so unit 0 holds numbers 1 to 5, unit 1 holds 6 to 10 and unit 2 holds 11
        // to 15.
        float x = beautyUnitList[0].localPosition.x;
        float _no = x / 1000;
        int no = Mathf.RoundToInt(_no);

        Debug.Log("11");
        Debug.LogError("22");


        int[] unitId0 = new int[5];
        // Platform k, counting from 0, gets the numbers (no+k)*5+1 to (no+k)*5+5. This assumes the
        // three units sit exactly one PLATFORM_INTERVAL apart.
        for (int i = 1; i <= 5; ++i)
        {
            int num = no*5 + i;
            unitId0[i-1] = num;
        }
        beautyUnitList[0].GetComponent<NBeautyUnit>().SetBeautyData(unitId0);


        int[] unitId1 = new int[5];
        for (int i = 1; i <= 5; ++i)
        {
            int num = (no+1) * 5 + i;
            unitId1[i-1] = num;
        }
        beautyUnitList[1].GetComponent<NBeautyUnit>().SetBeautyData(unitId1);

        int[] unitId2 = new int[5];
        for (int i = 1; i <= 5; ++i)
        {
            int num = (no+2) * 5 + i;
            unitId2[i-1] = num;
        }
        beautyUnitList[2].GetComponent<NBeautyUnit>().SetBeautyData(unitId2);
        // Only the middle platform is checked for an item at the centre of the screen.
        beautyUnitList[1].GetComponent<NBeautyUnit>().CheckShowHomeInfo();
    }
    public void UpdateUnit(int id)
    {
        // Same mapping as UpdateZone, applied to the one platform just moved by DoMovePlatForm.
        float x = beautyUnitList[id].localPosition.x;
        float _no = x / 1000;
        int no = Mathf.RoundToInt(_no);


        int[] unitId = new int[5];
        for (int i = 1; i <= 5; ++i)
        {
            int num = no*5 + i;
            unitId[i-1] = num;
        }
        beautyUnitList[id].GetComponent<NBeautyUnit>().SetBeautyData(unitId);
    }

    IEnumerator WaitAndUpdateZone(float fWaitTime)
    {
        yield return new WaitForSeconds(fWaitTime);
        UpdateZone();
    }
    public void SetStart(int nStartNo)
    {
        Debug.LogError("nStartNo : " + nStartNo);
        Vector3 pos;
        pos = m_curAI.transform.localPosition;
        // Puts the player's pet at the start number's pet slot. For nStartNo 7, x is 400 - 6*200 =
        // -800, and the camera goes to +800.
        float x = 400 - (nStartNo-1)*BEAUTY_PETS_INTERVAL;
        m_curAI.transform.localPosition = new Vector3(x, pos.y, pos.z);
        pos = mainCamera.transform.localPosition;
        mainCamera.transform.localPosition = new Vector3(-x, pos.y, pos.z);

        pos = m_curAI.transform.localPosition;

        // nIndex is the start number's place inside its block of five. For 7 that is 1, so pos.x
        // becomes -800 - (2-1)*200 = -1000.
        int nIndex = (nStartNo-1) % 5 ;

        Debug.LogError("idx : " + nIndex);

        pos.x -= (2-nIndex) * BEAUTY_PETS_INTERVAL;

        Debug.LogError("pos.x : " + pos.x);

        // The middle platform goes to the negated x, 1000 in the example. The others go one
        // interval to either side, at 2000 and 0. Through UpdateZone they then hold numbers 11 to
        // 15 and 1 to 5, while the middle holds 6 to 10.
        Vector3 pos1 = beautyUnitList[1].localPosition;
        beautyUnitList[1].localPosition = new Vector3(-pos.x, pos1.y, pos1.z);

        pos = beautyUnitList[1].localPosition;
        pos.x += PLATFORM_INTERVAL;

        beautyUnitList[2].localPosition = pos;

        pos.x -= PLATFORM_INTERVAL * 2;
        beautyUnitList[0].localPosition = pos;


        // The numbers are assigned before the pets are activated.
        UpdateZone();
        beautyUnitList[0].GetComponent<NBeautyUnit>().SetPetsActive();
        beautyUnitList[1].GetComponent<NBeautyUnit>().SetPetsActive();
        beautyUnitList[2].GetComponent<NBeautyUnit>().SetPetsActive();
    }

    IEnumerator WaitAndSetStart(float fWaitTime,int nStartNo)
    {
        yield return new WaitForSeconds(fWaitTime);
        SetStart(nStartNo);
    }

    private void DoMoveCurrPet(float speed)
    {
        Vector3 pos = m_curAI.transform.localPosition;
        //设置位置为加上速度
        m_curAI.transform.localPosition = new Vector3(pos.x + speed, pos.y, pos.z);
        //主相机跟着移动
        pos = mainCamera.transform.localPosition;
        // The camera moves by the opposite amount, keeping its local x the negation of the pet's
        // local x.
        mainCamera.transform.localPosition = new Vector3(pos.x - speed, pos.y, pos.z);

        DoMovePlatForm(speed);
    }

    private void DoMovePlatForm(float speed)
    {
        // A negative speed recycles towards higher list indices. This only happens while the far
        // platform still has data, so the row stops growing once the entries run out.
        if (speed < 0)
        {
            if (!beautyUnitList[2].GetComponent<NBeautyUnit>().isEmpty)
            {
                float lf_pos = beautyUnitList[0].position.x;
                float current_pos = m_curAI.transform.position.x;

                // Recycling starts once the pet's world x is more than 1.5 intervals away from the
                // trailing platform.
                if (Mathf.Abs(current_pos - lf_pos) > 1.5f * PLATFORM_INTERVAL)
                {
                    // The trailing platform is placed one interval past the last one and moved to
                    // the list's end, so the list stays in x order. The moved unit then gets the
                    // number block for its new position.
                    int i = beautyUnitList.Count;
                    Vector3 pos = beautyUnitList[i - 1].localPosition;
                    pos.x += PLATFORM_INTERVAL;
                    beautyUnitList[0].localPosition = pos;
                    Transform temp = beautyUnitList[0];
                    beautyUnitList.Remove(temp);
                    beautyUnitList.Add(temp);
                    UpdateUnit(i - 1);
                }
            }
        }
        else if (speed > 0)
        {
            // The mirror case for a positive speed. It needs the first platform to have data,
            // moves the last platform one interval before the first, inserts it at index 0 and
            // refills it.
            if (!beautyUnitList[0].GetComponent<NBeautyUnit>().isEmpty)
            {
                int i = beautyUnitList.Count;
                float rt_pos = beautyUnitList[i - 1].position.x;
                float current_pos = m_curAI.transform.position.x;
                if (Mathf.Abs(current_pos - rt_pos) > 1.5f * PLATFORM_INTERVAL)
                {
                    Vector3 pos = beautyUnitList[0].localPosition;
                    pos.x -= PLATFORM_INTERVAL;
                    beautyUnitList[i - 1].localPosition = pos;
                    Transform temp = beautyUnitList[i - 1];
                    beautyUnitList.Remove(temp);
                    beautyUnitList.Insert(0, temp);
                    UpdateUnit(0);
                }
            }
        }
        // Runs after any recycling, so that index 1 is again the middle platform.
        beautyUnitList[1].GetComponent<NBeautyUnit>().CheckShowHomeInfo();
        CheckIfCanMove();
    }

    public void CheckIfCanMove()
    {
        float current_pos = m_curAI.transform.position.x;
        // Both directions are unblocked first, and then only the current heading is checked. A
        // blocked direction clears again once the pet turns around.
        m_BeautyFG.CanHeadRight = true;
        m_BeautyFG.CanHeadLeft = true;
        if (m_BeautyFG.IsHeadingRight)
        {
            // The pet is stopped within a tenth of an interval, that is 100, of the outermost
            // platform's world x in the direction it is heading.
            if (current_pos >= beautyUnitList[2].position.x - PLATFORM_INTERVAL * 0.1f)
            {
                m_BeautyFG.CanHeadRight = false;
            }
        }
        else
        {
            if (current_pos <= beautyUnitList[0].position.x + PLATFORM_INTERVAL * 0.1f)
            {
                m_BeautyFG.CanHeadLeft = false;
            }
        }
    }

    public void CreatBeautyPet(int m_nNo, BeautyData data)
    {
        if (data == null)
        {
            return;
        }
        // A live pet already at this number is kept if its owner's plate matches. Otherwise it is
        // destroyed and replaced.
        if(beautyPetsDic.ContainsKey(m_nNo)&&beautyPetsDic[m_nNo]!=null)
        {
            if(beautyUserIdDic[m_nNo]==data.m_data.m_userdata.nPlate)
            {
                return;
            }
            GameObject.Destroy(beautyPetsDic[m_nNo]);
            beautyPetsDic.Remove(m_nNo);
            beautyUserIdDic.Remove(m_nNo);
        }
        // The new pet goes at beautyPetStartPos, shifted 200 left for each number after the first.
        // Number 1 is at x 400, and number 3 is at x 0.
        GameObject go = PetFactory.GeneratePetByData(data.m_petdata, tfBeautyPets, 1.0f, true, false);
        Transform tf = go.transform;
        Vector3 pos = beautyPetStartPos;
        pos.x -= (m_nNo - 1) * BEAUTY_PETS_INTERVAL;
        tf.localPosition = pos;
        tf.localScale = Vector3.one * 2.6f;
        tf.localEulerAngles = Vector3.zero;
        go.name = "_" + m_nNo;
        LayerTool.SetLayer(tf, "Street");
        // Pathing, character control, head look, the AI and animation are all disabled, so the pet
        // stands still until SetPetActive is called.
        if (go.GetComponent<CharacterController>() != null)
            go.GetComponent<CharacterController>().enabled = false;
        if (go.GetComponent<PetAIPath>() != null)
            go.GetComponent<PetAIPath>().enabled = false;
        if (go.GetComponent<BasePetScript>() != null)
            go.GetComponent<BasePetScript>().enabled = false;
        if (go.GetComponent<HeadLookController>() != null)
            go.GetComponent<HeadLookController>().enabled = false;
        if (go.GetComponent<FunnelModifier>() != null)
            go.GetComponent<FunnelModifier>().enabled = false;

        if (go.GetComponent<NNPetAI>() != null)
        {
            go.GetComponent<NNPetAI>().HideAllColliderCube();
            go.GetComponent<NNPetAI>().enabled = false;
        }
        if (go.GetComponent<Animation>() != null)
            go.GetComponent<Animation>().enabled = false;

        // The clothes string is split on '_' and passed as a sequence to the dress manager. Null
        // or empty strings are skipped.
        if (data.m_Clothes != null && data.m_Clothes != string.Empty)
        {
            string[] sequence = data.m_Clothes.Split('_');
            PetDressMgr.i.HandleDressEvent(go, data.m_petdata.m_PetType, sequence);
        }
        // Both dictionaries are written together, so each number's pet and owner plate stay
        // paired.
        beautyPetsDic[m_nNo] = go;
        beautyUserIdDic[m_nNo] = data.m_data.m_userdata.nPlate;
    }
    public void SetPetActive(int m_nNo)
    {
        // Numbers with no pet, or whose pet has been destroyed, are ignored.
        if(beautyPetsDic.ContainsKey(m_nNo)&&beautyPetsDic[m_nNo]!=null)
        {
            GameObject go = beautyPetsDic[m_nNo];
            if (go.GetComponent<Animation>() != null)
                go.GetComponent<Animation>().enabled = true;
            if (go.GetComponent<NNPetAI>() != null)
            {
                go.GetComponent<NNPetAI>().enabled = true;
                // Animation and the NNPetAI are turned back on, and the AI is set to "beauty"
                // mode.
                go.GetComponent<NNPetAI>().SetAI("beauty", true);
            }
        }
    }
    public void SetPetInactive(int m_nNo)
    {
        // The reverse of SetPetActive: the AI and animation are disabled, and the pet stays in the
        // dictionary.
        if(beautyPetsDic.ContainsKey(m_nNo)&&beautyPetsDic[m_nNo]!=null)
        {
            GameObject go = beautyPetsDic[m_nNo];
            if (go.GetComponent<NNPetAI>() != null)
            {
                go.GetComponent<NNPetAI>().enabled = false;
            }
            if (go.GetComponent<Animation>() != null)
                go.GetComponent<Animation>().enabled = false;
        }
    }
}
