/*
 * Runs a pet "show time" stage: it opens curtains, puts the selected pet on stage, and lets the
 * player turn it or swap in another pet for viewing. When a charm score is requested, it plays a
 * timed reveal. Three judge comments and sub-scores appear first, then a five-digit rolling
 * counter stops one digit at a time, right to left, and fireworks follow. The reveal is a chain of
 * coroutines (ShowScore, then ShowComment alongside it, then ShowFinalScore and ScrollToEnd).
 * ScrollToEnd and the per-frame RollNumber share scoreLength and isShowScores. ResetScoreUI
 * returns the stage to its pre-reveal state so another score can be shown.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using Com.Zalsafen.Common;
using Com.Zalsafen.Common.Const;
using Com.Zalsafen.Game.Tool;


public class ShowTimeScene : YxBaseUI 
{
    /// <summary>
    /// Static handle to the live scene, set in Awake and cleared in CloseScene; it is null before
    /// Awake and after closing.
    /// </summary>
    public static ShowTimeScene _i;

    public static ShowTimeScene i
    { 
        get 
        {
            return _i; 
        }
    }

    public BaseCam mainCamera;
    public Transform ThreeDUI;
    public ParticleSystem particle;
    public UILabel[] judgePoints;
    public Transform[] judgePanel;
    public Transform[] judgeWords;
    public UILabel[] judgeLabel;
	
    /// <summary>
    /// Local position under ThreeDUI where both the player's pet and any viewed pet are placed.
    /// </summary>
    private Vector3 petShowPosition = new Vector3(0, -10, 40);

    public Transform showTimeUI;
    public GameObject targetPet;
    public GameObject rotatePet;
    private GameObject currentShowPet;
    public GameObject btn_turnLeft;
    public GameObject btn_turnRight;
    /// <summary>
    /// Turning speed in degrees per second; its sign sets the direction and RotatePet overwrites it
    /// with 30 or -30.
    /// </summary>
    public int rotateSpeed = 30;

    bool isRotatingPet = false;
	
	public Transform lightJudge;
	public Transform petLightMain;
	public Transform petLightDeputy;
	
	public Transform mubuLeft;
	public Transform mubuRight;
	public Transform mubuBigLeft;
	public Transform mubuBigRight;


    /// <summary>
    /// Reapplies the current language font to the judge score and comment labels on top of the base
    /// refresh.
    /// </summary>
    public override void FreshLanguage()
    {
        base.FreshLanguage();
        GameTool.SetUILabelFont(judgePoints);
        GameTool.SetUILabelFont(judgeLabel);
    }

    /// <summary>
    /// Applies the font to each label one at a time, wrapping each in a one-element array; Awake
    /// runs this right after FreshLanguage.
    /// </summary>
    void InitTxt()
    {
        for (int i = 0; i < judgePoints.Length; i++)
        {
            GameTool.SetUILabelFont(new UILabel[] { judgePoints[i] });
        }
        for (int i = 0; i < judgeLabel.Length; i++)
        {
            GameTool.SetUILabelFont(new UILabel[] { judgeLabel[i] });
        }
    }

    
    
    /// <summary>
    /// Small curtain slide positions, open moves each side 510 units outward on x; ShowScore plays
    /// start to end and ResetScoreUI plays end to start.
    /// </summary>
    private Vector3 mubuLeftStartPos = new Vector3(-260, 104, 0);
    private Vector3 mubuLeftEndPos = new Vector3(-770, 104, 0);
    private Vector3 mubuRightStartPos = new Vector3(260, 104, 0);
    private Vector3 mubuRightEndPos = new Vector3(770, 104, 0);
    /// <summary>
    /// Only the left big curtain has positions; Start mirrors them for the right one by negating
    /// both vectors.
    /// </summary>
    private Vector3 mubuBigLeftStartPos = new Vector3(-240, 0, 0);
    private Vector3 mubuBigLeftEndPos = new Vector3(-860, 0, 0);


    int[] numbers = new int[]{0,1,2,3,4,5,6,7,8,9};
    private bool isShowScores = false;
    public Transform rollParent;

    public GameObject[] rollNumbers;
    private PetData currentPet;

    public GameObject particle1;
    public GameObject particle2;
    public GameObject particle3;
    public Camera particleCamera;

    public GameObject particleFireWork1;
    public GameObject particleFireWork2;

    /// <summary>
    /// Number of digits still rolling; RollNumber advances indices below it and ScrollToEnd counts
    /// it down to lock digits from the right.
    /// </summary>
    private int scoreLength = 5;
    private float longDelay = 1f;
    private float shortDelay = 0.5f;

    /// <summary>
    /// The judge panels slide up on y from 8 to 65 when their scores are shown and back down in
    /// ResetScoreUI.
    /// </summary>
    private Vector3 judgePanelStartPos = new Vector3(0, 8, 0);
    private Vector3 judgePanelEndPos = new Vector3(0, 65, 0);

    public UISprite judgeLeft;
    public UISprite judgeMiddle;
    public UISprite judgeRight;
    private Color darkColor;
    void Awake() 
    {
        _i = this;

        FreshLanguage();

        InitTxt();

        // Grey at 120/255 on each channel, used for judge sprites while they are not lit.
        darkColor = new Color(120 / 255f, 120 / 255f, 120 / 255f, 1f);
        judgeLeft.color = darkColor;
        judgeMiddle.color = darkColor;
        judgeRight.color = darkColor;
	}

    /// <summary>
    /// Switches the state manager to the charm show time state and hides the menu and main UI; it
    /// does not create this object itself.
    /// </summary>
    public static void OpenScene()
    {
        StateManager.GetInstance().SetState(StateManager.SceneState.CharmShowTime);
        UIParent.HideUI<MenuUI>();
        UIParent.HideUI<MainUI>();
    }

    public void CloseScene()
    {
        if(_i != null)
        {
			
            // ThreeDUI is destroyed on its own here, separate from this object.
            if(ThreeDUI != null)
            {
                Destroy(ThreeDUI.gameObject);
            }
            Destroy(_i.gameObject);
        }
        _i = null;
    }

    void OnDestroy()
    {
        // Closes the matching UI whenever this object is destroyed, including through CloseScene.
        ShowTimeUI.CloseShowTimeUI();
    }

    /// <summary>
    /// Runs as a coroutine at startup: after 0.5 s the big curtains slide apart over 1 s, and after
    /// that 1 s the 3D stage is shown and the selected pet is built. About 0.6 s later the show
    /// time UI opens and the primp manager enters the scene.
    /// </summary>
    IEnumerator Start()
    {
        // Points the shared active camera at this scene's camera before anything else runs.
        GlobalParameters.Instance.ActCamera = mainCamera.transform;
        ThreeDUI.gameObject.SetActive(false);
        particleFireWork1.SetActive(false);
        particleFireWork2.SetActive(false);

        yield return new WaitForSeconds(0.5f);
        YXTweenTool.SetTweenPosition(mubuBigLeft.gameObject, 1, mubuBigLeftStartPos, mubuBigLeftEndPos, null);
        YXTweenTool.SetTweenPosition(mubuBigRight.gameObject, 1, -mubuBigLeftStartPos, -mubuBigLeftEndPos, null);
        yield return new WaitForSeconds(1);

        ThreeDUI.gameObject.SetActive(true);
        PetAICtrl.i.InitAI(AILocation.Dress, true);
        InitPet(GlobalParameters.CurSelectedMyPetData);
        yield return new WaitForSeconds(0.6f);
        ShowTimeUI.OpenShowTimeUI();
        PetPrimpMgr.i.EnterScene();
    }

    /// <summary>
    /// Places particle3 beside the result panel. It adds the panel's and its parent's local
    /// offsets, turns them into a 0..1 fraction of Constants.screenWidth/Height, and shifts that by
    /// 130 px left and 50 px up. Depth comes from particle3's current screen position before
    /// converting back to world space.
    /// </summary>
    void Test()
    {
        float xx = ShowTimeUI.i.panelResult.transform.localPosition.x + ShowTimeUI.i.panelResult.transform.parent.localPosition.x;
        float yy = ShowTimeUI.i.panelResult.transform.localPosition.y + ShowTimeUI.i.panelResult.transform.parent.localPosition.y;

        float xx1 = 0.5f;
        float yy1 = 0.5f;

        
        float pixelW = particleCamera.pixelWidth;
        float pixelH = particleCamera.pixelHeight;

        // For example, with a 1280-wide screen and xx = 0 this gives 0.5, the screen centre.
        xx1 = (xx + 0.5f * Constants.screenWidth) / Constants.screenWidth;
        yy1 = (yy + 0.5f * Constants.screenHeight) / Constants.screenHeight;

        Vector3 baseV = particleCamera.WorldToScreenPoint(particle3.transform.localPosition);
        Vector3 v = new Vector3(xx1 * Constants.screenWidth - 130, yy1 * Constants.screenHeight + 50, baseV.z);
        Vector3 newbaseV = particleCamera.ScreenToWorldPoint(v);

        particle3.transform.localPosition = newbaseV;
        particle3.SetActive(true);

    }
    /// <summary>
    /// Replaces the stage pet with one built from petData. Any previous pet is unbound from the AI
    /// under the old currentPet's key before it is destroyed, so currentPet is overwritten only
    /// afterwards.
    /// </summary>
    public void InitPet(PetData petData)
    {
        if(targetPet != null)
        {
            PetAICtrl.i.ReleaseBind(currentPet.PetKey);
            Destroy(targetPet);
        }

        currentPet = petData;
        //给舞台宠物添加上AI绑定
        string key = petData.PetKey;
        
        // The new pet is parented under ThreeDUI, then placed, turned to -145 degrees and scaled
        // to one.
        targetPet = PetFactory.GeneratePetByData(petData, ThreeDUI, 1f, true, true);
        targetPet.transform.localPosition = petShowPosition;
        targetPet.transform.localEulerAngles = new Vector3(0, -145, 0);
        targetPet.transform.localScale = Vector3.one;
        // The "Water" layer is the one the viewing setup here gives the pet on stage; CreatShowPet
        // moves it to "Street" while another pet is shown.
        LayerTool.SetLayer(targetPet.transform, "Water");

        NNPetAI ai = targetPet.GetComponent<NNPetAI>();
        ai.mIsMyPet = true;
        ai.basePetScript.mPetData = petData;
        // The AI is marked as the player's own and given the data before ResetAI so the reset uses
        // them.
        ai.ResetAI();
        PetAICtrl.i.Bind(key, targetPet);
        
        // The player's pet becomes the rotation target.
        rotatePet = targetPet;
    }

	void Update () 
	{
        // Turns the current target about its own up axis at rotateSpeed degrees per second while a
        // turn button is held.
        if(isRotatingPet && rotatePet != null)
        {
            rotatePet.transform.Rotate(Vector3.up, Time.deltaTime * rotateSpeed, Space.Self);
        }

        if (isShowScores)
        {
            
            // Time.time counts from application start, so this only holds off rolling during the
            // first half second the game runs.
            if (Time.time < 0.5f)
                return;
            RollNumber();


        }
	}


    /// <summary>
    /// Starts the final counter: isShowScores makes Update roll every still-unlocked digit while
    /// ScrollToEnd locks them.
    /// </summary>
    private void ShowFinalScore(int score)
    {
        isShowScores = true;
        particle.enableEmission = true;
        StartCoroutine(ScrollToEnd(score));
    }

    /// <summary>
    /// After 0.2 s plus longDelay, the score is left-padded with zeros to five characters, e.g. 123
    /// becomes "00123". Every shortDelay seconds the rightmost unlocked digit is set to its value
    /// and dropped from rolling. Once all digits are locked, rolling and particles stop and the
    /// fireworks start.
    /// </summary>
    IEnumerator ScrollToEnd(int score)
    {
        yield return new WaitForSeconds(0.2f);
        AudioFactory.i.PlaySound("Audio/Sound/mlxc_end", false);
        yield return new WaitForSeconds(longDelay);

        string ss = score.ToString();
        int lackNum =  5 - ss.Length;
        for (int i = 0; i < lackNum; i++)
        {
            ss = "0" + ss;
        }
        scoreLength = ss.Length;
        while (isShowScores)
        {

            if(scoreLength >= 1)
            {

                // Locks digit scoreLength-1; for "00123" the first pass sets rollNumbers[4] to
                // digit 3, u = 1.2.
                float u = GetUValue(int.Parse(ss[scoreLength - 1].ToString()));
                rollNumbers[scoreLength - 1].renderer.material.SetFloat("_FloatV", u);
                

                // Decrementing removes this index from RollNumber's loop, so the value just set is
                // no longer advanced.
                scoreLength--;

            }

            if (scoreLength <= 0)
            {
                isShowScores = false;
                particle.enableEmission = false;
            }
            yield return new WaitForSeconds(shortDelay);
        }

        AudioFactory.i.PlaySound("Audio/Sound/firework", false);
        particleFireWork1.SetActive(true);
        particleFireWork2.SetActive(true);
    }

    /// <summary>
    /// Advances the shader offset of every digit below scoreLength by the frame time, which makes
    /// the unlocked digits scroll.
    /// </summary>
    void RollNumber()
    {
        for (int i = 0; i < scoreLength; i++)
        {
            float currentV = rollNumbers[i].renderer.material.GetFloat("_FloatV");
            currentV += Time.deltaTime;
            rollNumbers[i].renderer.material.SetFloat("_FloatV", currentV);
        }
    }

    /// <summary>
    /// Maps a digit to its shader offset as 1.5 - 0.1 * number, e.g. 0 gives 1.5 and 7 gives 0.8.
    /// </summary>
    float GetUValue(int number)
    { 
        float u  = 0.5f;
        u-= number*0.1f;
        u ++;
        return u;
    }

    /// <summary>
    /// Plays the reveal from the '_'-split score strings, where ss[0..2] are the three judge scores
    /// and ss[3] is the total. The small curtains open and the judge lights come on, then
    /// ShowComment runs alongside a 7 s wait. After that the judges are dimmed and two spotlights
    /// come on half a second apart before the final counter starts.
    /// </summary>
    IEnumerator ShowScore(string[] ss)
    {
        Debug.Log("ShowScore");
        yield return new WaitForSeconds(0.5f);
        
        AudioFactory.i.PlaySound("Audio/Sound/open_curtain", false);
        YXTweenTool.SetTweenPosition(mubuLeft.gameObject, 1.5f, mubuLeftStartPos, mubuLeftEndPos, null);
        YXTweenTool.SetTweenPosition(mubuRight.gameObject, 1.5f, mubuRightStartPos, mubuRightEndPos, null);

        yield return new WaitForSeconds(2);

        petLightDeputy.gameObject.SetActive(false);
        petLightMain.gameObject.SetActive(false);
        lightJudge.gameObject.SetActive(true);

        judgeLeft.color = Color.white;
        judgeMiddle.color = Color.white;
        judgeRight.color = Color.white;

        // Each judge score is divided by 500 before display and comment selection; float.Parse
        // here uses the current culture.
        float[] ff = new float[] { float.Parse(ss[0]) / 500, float.Parse(ss[1]) / 500, float.Parse(ss[2]) / 500 };
        yield return new WaitForSeconds(1);
        StartCoroutine(ShowComment(ff));

        yield return new WaitForSeconds(4);
        yield return new WaitForSeconds(3);
        
        lightJudge.gameObject.SetActive(false);
        judgeLeft.color = darkColor;
        judgeMiddle.color = darkColor;
        judgeRight.color = darkColor;

        yield return new WaitForSeconds(0.5f);
        AudioFactory.i.PlaySound("Audio/Sound/spotlight", false);
        petLightDeputy.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.5f);

        AudioFactory.i.PlaySound("Audio/Sound/spotlight", false);
        petLightMain.gameObject.SetActive(true);

        // The total is parsed as a float and truncated to int for the counter.
        ShowFinalScore((int)float.Parse(ss[3]));



    }

    /// <summary>
    /// For each of the three judges in turn, it shows a comment and, one second later, slides the
    /// panel up and shows the score. Afterwards all three comment words fade out over 2 s with
    /// staggered delays, and 3 s later they fade back in before being hidden.
    /// </summary>
    IEnumerator ShowComment(float[] score)
    {
        judgeLabel[0].text = GetComment(0, score[0]);
        judgeWords[0].gameObject.SetActive(true);

        yield return new WaitForSeconds(1);
        YXTweenTool.SetTweenPosition(judgePanel[0].gameObject, 0.5f, judgePanelStartPos, judgePanelEndPos, null);
        // Truncates to one decimal, e.g. 7.86 becomes 78 and is shown as 7.8.
        int intS0 = (int)(score[0] * 10);
        judgePoints[0].text = ((intS0 * 1f) / 10).ToString();

        yield return new WaitForSeconds(1);
        judgeLabel[1].text = GetComment(1, score[1]);
        judgeWords[1].gameObject.SetActive(true);
        yield return new WaitForSeconds(1);
        YXTweenTool.SetTweenPosition(judgePanel[1].gameObject, 0.5f, judgePanelStartPos, judgePanelEndPos, null);
        int intS1 = (int)(score[1] * 10);

        judgePoints[1].text = ((intS1 * 1f) / 10).ToString();

        yield return new WaitForSeconds(1);
        judgeLabel[2].text = GetComment(2, score[2]);
        judgeWords[2].gameObject.SetActive(true);
        yield return new WaitForSeconds(1);
        YXTweenTool.SetTweenPosition(judgePanel[2].gameObject, 0.5f, judgePanelStartPos, judgePanelEndPos, null);

        int intS2 = (int)(score[2] * 10);
        judgePoints[2].text = ((intS2 * 1f) / 10).ToString();

        yield return new WaitForSeconds(1.0f);
        YXTweenTool.SetTweenAlpha(judgeWords[0].gameObject, 0, 2, 1f, 0f);
        YXTweenTool.SetTweenAlpha(judgeWords[1].gameObject, 0.5f, 2, 1f, 0f);
        YXTweenTool.SetTweenAlpha(judgeWords[2].gameObject, 1f, 2, 1f, 0f);


        yield return new WaitForSeconds(3f);
        YXTweenTool.SetTweenAlpha(judgeWords[0].gameObject, 0, 1, 0f, 1f);
        YXTweenTool.SetTweenAlpha(judgeWords[1].gameObject, 0, 1, 0f, 1f);
        YXTweenTool.SetTweenAlpha(judgeWords[2].gameObject, 0, 1, 0f, 1f);

        judgeWords[0].gameObject.SetActive(false);
        judgeWords[1].gameObject.SetActive(false);
        judgeWords[2].gameObject.SetActive(false);
    }


    /// <summary>
    /// Picks a random localized comment for judge type 0, 1 or 2 from the score's band. The score
    /// is cut, not rounded, to one decimal first, e.g. 3.96 becomes "3.9" and falls in the 1 to 3.9
    /// band. Cutting keeps values like 0.95 out of the gaps between bands.
    /// </summary>
    string GetComment(int type, float score)
    {
        string c = string.Empty;
        string[] cs = new string[] { };
        Debug.LogError("GetComment score : " + score);
        // InvariantCulture makes '.' the decimal separator, so the cut below always finds it.
        string ss = score.ToString(CultureInfo.InvariantCulture);
        if (ss.Contains(".")) {
            int nIndex = ss.IndexOf(".");
            ss = ss.Substring(0, nIndex + 2);
        }
        score = float.Parse(ss, CultureInfo.InvariantCulture);


        if (type == 0)
        {
            if (score <= 0.9f)
            {
                cs = new string[] { LocalLang.ShowTime.PINZHI_COMMENT_STAGE1_1, LocalLang.ShowTime.PINZHI_COMMENT_STAGE1_2, LocalLang.ShowTime.PINZHI_COMMENT_STAGE1_3 };
            }
            else if (score >= 1 && score <= 3.9f)
            {
                cs = new string[] { LocalLang.ShowTime.PINZHI_COMMENT_STAGE2_1, LocalLang.ShowTime.PINZHI_COMMENT_STAGE2_2 };
            }
            else if (score >= 4 && score <= 6.9f)
            {
                cs = new string[] { LocalLang.ShowTime.PINZHI_COMMENT_STAGE3_1, LocalLang.ShowTime.PINZHI_COMMENT_STAGE3_2, LocalLang.ShowTime.PINZHI_COMMENT_STAGE3_3 };
            }
            else if (score >= 7 && score <= 8.9f)
            {
                cs = new string[] { LocalLang.ShowTime.PINZHI_COMMENT_STAGE4_1, LocalLang.ShowTime.PINZHI_COMMENT_STAGE4_2 };
            }
            else if (score >= 9)
            {
                cs = new string[] { LocalLang.ShowTime.PINZHI_COMMENT_STAGE5_1, LocalLang.ShowTime.PINZHI_COMMENT_STAGE5_2, LocalLang.ShowTime.PINZHI_COMMENT_STAGE5_3 };
            }
        }
        else if (type == 1)
        {
            Debug.Log("score  " + score);
            if (score <= 0.9f)
            {
                cs = new string[] { LocalLang.ShowTime.DAPEI_COMMENT_STAGE1_1, LocalLang.ShowTime.DAPEI_COMMENT_STAGE1_2, LocalLang.ShowTime.DAPEI_COMMENT_STAGE1_3, LocalLang.ShowTime.DAPEI_COMMENT_STAGE1_4 };
            }
            else if (score >= 1 && score <= 3.9f)
            {
                cs = new string[] { LocalLang.ShowTime.DAPEI_COMMENT_STAGE2_1, LocalLang.ShowTime.DAPEI_COMMENT_STAGE2_2 };
            }
            else if (score >= 4 && score <= 5.9f)
            {
                cs = new string[] { LocalLang.ShowTime.DAPEI_COMMENT_STAGE3_1, LocalLang.ShowTime.DAPEI_COMMENT_STAGE3_2 };
            }
            else if (score >= 6 && score <= 7.9f)
            {
                cs = new string[] { LocalLang.ShowTime.DAPEI_COMMENT_STAGE4_1, LocalLang.ShowTime.DAPEI_COMMENT_STAGE4_2 };
            }
            else if (score >= 8 && score <= 9.4f)
            {
                cs = new string[] { LocalLang.ShowTime.DAPEI_COMMENT_STAGE5_1, LocalLang.ShowTime.DAPEI_COMMENT_STAGE5_2, LocalLang.ShowTime.DAPEI_COMMENT_STAGE5_3 };
            }
            else if (score >= 9.5f)
            {
                cs = new string[] { LocalLang.ShowTime.DAPEI_COMMENT_STAGE6_1, LocalLang.ShowTime.DAPEI_COMMENT_STAGE6_2, LocalLang.ShowTime.DAPEI_COMMENT_STAGE6_3 };
            }
        }
        else if (type == 2)
        {
            if (score <= 1.9f)
            {
                cs = new string[] { LocalLang.ShowTime.XIYOU_COMMENT_STAGE1_1, LocalLang.ShowTime.XIYOU_COMMENT_STAGE1_2, LocalLang.ShowTime.XIYOU_COMMENT_STAGE1_3 };
            }
            else if (score >= 2 && score <= 4.9f)
            {
                cs = new string[] { LocalLang.ShowTime.XIYOU_COMMENT_STAGE2_1, LocalLang.ShowTime.XIYOU_COMMENT_STAGE2_2, LocalLang.ShowTime.XIYOU_COMMENT_STAGE2_3 };
            }
            else if (score >= 5 && score <= 6.9f)
            {
                cs = new string[] { LocalLang.ShowTime.XIYOU_COMMENT_STAGE3_1, LocalLang.ShowTime.XIYOU_COMMENT_STAGE3_2, LocalLang.ShowTime.XIYOU_COMMENT_STAGE3_3 };
            }
            else if (score >= 7 && score <= 8.4f)
            {
                cs = new string[] { LocalLang.ShowTime.XIYOU_COMMENT_STAGE4_1, LocalLang.ShowTime.XIYOU_COMMENT_STAGE4_2 };
            }
            else if (score >= 8.5f)
            {
                cs = new string[] { LocalLang.ShowTime.XIYOU_COMMENT_STAGE5_1, LocalLang.ShowTime.XIYOU_COMMENT_STAGE5_2, LocalLang.ShowTime.XIYOU_COMMENT_STAGE5_3, LocalLang.ShowTime.XIYOU_COMMENT_STAGE5_4 };
            }
        }

        // Random.Range with int arguments excludes the upper bound, so any entry of the chosen
        // band may be returned.
        int index = UnityEngine.Random.Range(0, cs.Length);
        c = cs[index];
        return c;
    }

    void OnButtonClick(GameObject btn)
    {

    }

    /// <summary>
    /// Chooses the direction from the pressed button, 30 for left and -30 for right, and starts
    /// turning; EndRotatePet stops it.
    /// </summary>
    void RotatePet(GameObject obj)
    {
        if(obj == btn_turnLeft)
        {
            rotateSpeed = 30;
        }
        else if(obj == btn_turnRight)
        {
            rotateSpeed = -30;
        }

        isRotatingPet = true;
    }

    void EndRotatePet(GameObject obj)
    {
        isRotatingPet = false;
    }

    /// <summary>
    /// Undoes the reveal: fireworks are hidden, judge panels and small curtains tween back, lights
    /// go off and judges are dimmed. Every digit is set to the offset for 0, and scoreLength is set
    /// back to five.
    /// </summary>
    public void ResetScoreUI()
    {
        particleFireWork1.SetActive(false);
        particleFireWork2.SetActive(false);
        int judgeCnt = judgePanel.Length;
        for (int i = 0; i < judgeCnt; i++)
        {
            YXTweenTool.SetTweenPosition(judgePanel[i].gameObject, 0.5f, judgePanelEndPos, judgePanelStartPos, null);
        }
        YXTweenTool.SetTweenPosition(mubuLeft.gameObject, 1.5f, mubuLeftEndPos, mubuLeftStartPos, null);
        YXTweenTool.SetTweenPosition(mubuRight.gameObject, 1.5f, mubuRightEndPos, mubuRightStartPos, null);

        petLightDeputy.gameObject.SetActive(false);
        petLightMain.gameObject.SetActive(false);
        lightJudge.gameObject.SetActive(false);

        judgeLeft.color = darkColor;
        judgeMiddle.color = darkColor;
        judgeRight.color = darkColor;


        judgeCnt = rollNumbers.Length;
        for (int i = 0; i < judgeCnt; i++)
        {
            float u = GetUValue(0);
            rollNumbers[i].renderer.material.SetFloat("_FloatV", u);
        }

        scoreLength = 5;
    }
    /// <summary>
    /// Returns 0 when no pet is on stage. Otherwise it gathers the worn items, asks the primp
    /// manager for the '_'-joined score string, starts the reveal with it, and sends the total as
    /// an int with the clothing ids.
    /// </summary>
    public int GetCharmScore()
    {
        if(targetPet == null || currentPet == null)
        {
            return 0; 
        }

        Dictionary<int, ModelItem> modelDict = PetDressMgr.i.GetPetDressInfo(targetPet);
        List<BagItem> adornList = new List<BagItem>();
        string clothes = string.Empty;
        foreach (int key in modelDict.Keys)
        {
            adornList.Add(modelDict[key].dressItem[1]);
            // Each item adds "_" plus its id, so the string starts with '_' and Substring(1) below
            // removes it, e.g. "_12_40" becomes "12_40".
            clothes += "_" + modelDict[key].dressItem[1].sId;
        }

       string ss = PetPrimpMgr.i.GetPrimpTotalScores(currentPet, adornList, DressingCompetitionType.SHOWTIME);
       string[] ss1 = ss.Split('_');
       // The last field is only logged; the returned value comes from ss1[3].
       float f = float.Parse(ss1[ss1.Length - 1]);
       Debug.Log("GetCharmScore score " + f);
       StartCoroutine(ShowScore(ss1));
        

       clothes = clothes.Substring(1);
       Debug.Log("cloth : " + clothes);
       int res = (int)float.Parse(ss1[3]);
       PetPrimpMgr.i.SendGetScoreMsg(res, clothes, currentPet);
        return res;

    }

    /// <summary>
    /// Shows another pet from data in the player's pet's spot. The player's pet is moved to
    /// "Street" and kept, while any earlier viewed pet is destroyed. The new pet becomes the
    /// rotation target and is dressed only when data has clothes.
    /// </summary>
    public void CreatShowPet(CharmWrapItemData data)
    {
        LayerTool.SetLayer(targetPet.transform, "Street");
        if (currentShowPet != null)
        {
            GameObject.Destroy(currentShowPet);
            currentShowPet = null;
        }
        currentShowPet = PetFactory.GeneratePetByData(data.petData, ThreeDUI, 1f, true, false);
        currentShowPet.transform.localPosition = petShowPosition;
        currentShowPet.transform.localScale = Vector3.one;
        currentShowPet.transform.localEulerAngles = new Vector3(0, -145, 0);
        rotatePet = currentShowPet;

        if(data.clothes != null && data.clothes.Length > 0)
        {
            PetDressMgr.i.HandleDressEvent(currentShowPet, data.petData.m_PetType, data.clothes);
        }

        LayerTool.SetLayer(currentShowPet.transform, "Water");
    }

    /// <summary>
    /// Destroys any viewed pet, puts the player's pet back on "Water" and makes it the rotation
    /// target again.
    /// </summary>
    public void RecoverMyPet()
    {
        if (currentShowPet != null)
        {
            GameObject.Destroy(currentShowPet);
            currentShowPet = null;
        }
        LayerTool.SetLayer(targetPet.transform, "Water");
        rotatePet = targetPet;
    }
}
