/*
 * Controls the dressing view of the current user's pets. Holding the left or right button spins
 * PetAICtrl.i.DressPet around its up axis in Update. The switch button appears only when more than
 * one of the user's pets is in the scene, and it swaps the dressed pet for the next one in
 * mMyPetList. Rotation runs until OnBtnRelease clears isRotate, so each press needs a matching
 * release.
 */
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Manager;
using UnityEngine;

public class DressModeUI : YxBaseUI
{
    static DressModeUI _i;
    public static DressModeUI i
    {
        get
        {
            return _i;
        }
    }

    public GameObject leftBtn;
    public GameObject rightBtn;
    public GameObject switchBtn;

    bool isRotate = false;
    Transform tfDressPet;
    /// <summary>
    /// Degrees per second, so a full turn takes 3.6 seconds.
    /// </summary>
    int rotateSpeed = 100;
    /// <summary>
    /// Rotation direction: -1 for the left button and 1 for the right; any other pressed object
    /// keeps the previous direction.
    /// </summary>
    int flag = 1;

    void Start()
    {
        var cnt = PetAICtrl.i.PetListInCurScene(UserMgr.i.MyUserId).Count;
        bool result = cnt > 1;
        UnityTools.SetActive(result, switchBtn);
        SetSwitcnBtnPos();
    }

    void SetSwitcnBtnPos()
    {
        if (GlobalParameters.CurLocation != Location.Yard)
        {
            switchBtn.transform.localPosition = new Vector3(30f, 50f, 0f);
            return;
        }
        int SIZE_MIN = 50;
        int SIZE_MAX = 130;
        float curSIze = PetAICtrl.i.DressPet.transform.localScale.x;
        // Maps the pet's x scale linearly from 0.6..1.0 onto a button height of 50..130. For
        // example, scale 0.8 gives 50 + 0.2*80/0.4 = 90. Scales outside that range extrapolate
        // past the ends.
        float btnY = SIZE_MIN + (curSIze - 0.6f) * (SIZE_MAX - SIZE_MIN) / (1.0f - 0.6f);
        switchBtn.transform.localPosition = new Vector3(30f, btnY, 0f);
    }

    public void OnBtnClick(GameObject obj)
    {
        if (obj == switchBtn)
        {
            SwitchDressPet();
        }
    }

    public void OnBtnPress(GameObject obj)
    {
        // The transform is captured on each press, so a pet switched in between presses is picked
        // up.
        tfDressPet = PetAICtrl.i.DressPet.transform;
        isRotate = true;
        if (obj == leftBtn)
        {
            flag = -1;
        }
        else if (obj == rightBtn)
        {
            flag = 1;
        }
    }

    public void OnBtnRelease(GameObject obj)
    {
        isRotate = false;
    }

    void Update()
    {
        if (isRotate && tfDressPet != null)
        {
            tfDressPet.Rotate(flag * Time.deltaTime * rotateSpeed * Vector3.up);
        }
    }

    void SwitchDressPet()
    {
        var list = PetAICtrl.i.mMyPetList;
        var petAi = PetAICtrl.i.DressPet;
        var curPetKey = petAi.mPetData.PetKey;
        var index = list.IndexOf(curPetKey);
        // Wraps to the start of the list; a key that is not found gives index -1 and so also picks
        // entry 0.
        var nextIndex = index + 1;
        if (nextIndex >= list.Count)
        {
            nextIndex = 0;
        }
        var nextAi = PetAICtrl.i.GetBind(list[nextIndex]);
        var position = nextAi.transform.position;
        var localEulerAngles = nextAi.transform.localEulerAngles;
        nextAi.ResetAI();
        if (nextAi.isMoving)
        {
            nextAi.ForceStop("stand");
        }
        // The two pets trade places. The next pet moves to the dressing spot facing -45 degrees of
        // yaw. The old pet goes back to where the next pet stood and plays view_bath.
        nextAi.transform.position = petAi.transform.position;
        nextAi.transform.localEulerAngles = new Vector3(0f, -45f, 0f);
        nextAi.SetAI("dress", true);
        petAi.ResetAI();
        var behavior = NAICmdMgr.i.GetAICmd(petAi, "view_bath");
        behavior.targetTf = petAi.transform;
        behavior.PlayBehvior(null, null);
        petAi.transform.localPosition = position;
        petAi.transform.localEulerAngles = localEulerAngles;
        PetAICtrl.i.DressPet = nextAi;
        UserMgr.i.MyUserData.CurSelPetData = nextAi.mPetData;
    }
}
