/*
 * Photo screen for a travel country on the top UI layer. OpenUI stores the country in a static
 * field before adding the UI, because Awake reads it to load the background. Start spawns the
 * player's current pet and starts a looping raised-hand animation after 0.3 s. OnTakePhoto stops
 * that animation, hides the button and captures a screenshot; a coroutine polls each second until
 * the file exists, then plays camera flashes and asks the native side to save it to the album.
 * After the flashes the pet's parent rotates and shrinks over one second, and the end of the
 * rotation closes the UI.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Com.Zalsafen.Common.Dto.Impl;
using Com.Zalsafen.Common.Plat;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.UI;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;
using UnityEngine;

public class TravelTakePhotoUI : YxBaseUI
{
	[HideInInspector]
	public NNPetAI petAi;
	
	public UISprite sprRamp;
	
	public Transform petParent;
	
	public GameObject takePhotoBtn;
	
	public UITexture bg;
	
	private Transform petTrans;
	
	/// <summary>
	/// Static so OpenUI can hand it to Awake; OnDestroy clears it.
	/// </summary>
	private static TravelCountryData m_data;
	
	//用于播放动画,以便停止动画
	private Animation m_curAnim;

	private static TravelTakePhotoUI _ins;
	
	/// <summary>
	/// Blocks a second capture while the first file is awaited; cleared once the file is found.
	/// </summary>
	private bool isTakePhoto;
	
	private string PHOTO_PATH;
	
	public static TravelTakePhotoUI i 
	{
		get 
		{
			return _ins;
		}
	}
	
	public static void OpenUI(TravelCountryData data)
	{
		if (null == data)
		{
			return;
		}
		// Must be stored before AddUIToLayer, since Awake reads it.
		m_data = data;
		UIParent.AddUIToLayer<TravelTakePhotoUI>(UILayerDef.TopLayer);
	}
	
	public void OnTakePhoto()
	{
		// Stopping the pose before capture keeps the pet still in the screenshot.
		m_curAnim.Stop();
		takePhotoBtn.SetActive(false);
		TakePhoto();
	}
	
	public void CloseUI()
	{
		UIParent.RemoveUI<TravelTakePhotoUI>();
	}
	
	void Awake()
	{
		_ins = this;
		sprRamp.gameObject.SetActive(false);
		
		// The background comes from the country's own folder named by strSpriteName.
		UnityTools.GetRes<Texture>("Texture/TravelSceneTt/" + m_data.strSpriteName + "/photo_bg", "photo_bg", new ResCallback(UnityTools.TextureCallBack), bg);
	}
	
	void Start()
	{
		GameObject go = CreateMyPet(UserMgr.i.MyUserData);
		
		petAi = go.GetComponent<NNPetAI>();
        petAi.ResetAI();
        NAIUtils.SetState(petAi, "humer");
        // Registers this pet's AI as PetAICtrl's current pet AI.
        PetAICtrl.i.MyPetAI = petAi;
		
		NAIUtils.PlayAnim(petAi, "zl_idle");
		
		StartCoroutine(DoHandAnim());
	}
	
	private IEnumerator DoHandAnim()
	{
		yield return new WaitForSeconds(0.3f);
		
		
		// Reads the Animation on the pet root after the delay; m_curAnim stays null until this
		// runs.
		m_curAnim = petTrans.GetComponent<Animation>();	
		m_curAnim.Play("dz_taishou_r", PlayMode.StopAll);
		
		// Looping holds the raised-hand pose until OnTakePhoto stops it or DoRotateAnim sets its
		// speed to zero.
		m_curAnim.wrapMode = WrapMode.Loop;
	}
	
	private GameObject CreateMyPet(UserData ud)
    {
        GameObject go = PetFactory.GeneratePetByData(ud.CurSelPetData, petParent, 1, true, true);

        go.name = "Travel_Pet";
        // Scaled by 4.5, tilted 10 degrees about X and turned 180 about Y; position comes from the
        // country's petPhotoPos when data exists.
        go.transform.localScale = Vector3.one * 4.5f;
		go.transform.localEulerAngles = new Vector3(10,-180,0);
		go.transform.localPosition = null != m_data ? m_data.petPhotoPos : Vector3.zero;
		
		petTrans = go.transform;

		Transform t = go.transform.FindChild("Shadow");
        if (null != t)
        {
            // The shadow child, if any, gets the YxParticle shader.
            t.renderer.material.shader = Shader.Find("YxParticle");
        }

        // Puts the pet on MiddleLayer.
        LayerTool.SetLayer(go, "MiddleLayer");
        return go;
    }
	
	private void TakePhoto()
	{
		// The file is expected in the album path under the same name passed to CaptureScreenshot.
		PHOTO_PATH = PrisaLin.ablumPath + "ScreenShot.png";
		if (!isTakePhoto)
		{
			isTakePhoto = true;
			// Deleting the old file means the existence check in WaitToCopyFile only succeeds once
			// the new capture is written.
			if (File.Exists(PHOTO_PATH))
			{
				File.Delete(PHOTO_PATH);
			}
			Application.CaptureScreenshot("ScreenShot.png");
			StartCoroutine(WaitToCopyFile());
		}
		// The click sound plays even when a capture is already pending.
		AudioFactory.i.PlaySound("Audio/Sound/msg_btn_click");
	}
	
	/// <summary>
	/// Pool of flash sprite names drawn without repeats until empty.
	/// </summary>
	private List<string> sprRampName = new List<string>();
	
	IEnumerator WaitToCopyFile()
	{
		yield return new WaitForSeconds(1);

		// Polls once a second; each miss starts a fresh coroutine instead of looping.
		if (File.Exists(PHOTO_PATH))
		{
			SimulateSpark(6);
			isTakePhoto = false;
			NativeDto dto = GameTool.GetDto<NativeDto>();
			dto.filePath = PHOTO_PATH;
			PrisaLin.CallNativeJSON("saveToAblum", dto);
		}
		else
		{
			StartCoroutine(WaitToCopyFile());
		}
	}
	
	//闪光灯数量
	public void SimulateSpark(int num = 6)
	{
		
		// A count of zero or less shows no flash, no success notice and no rotation.
		if (num>0)
		{
			ResetSparkSprite();
			StartCoroutine(RealSimulate(num));	
		}
	}
	
	IEnumerator RealSimulate(int num)
	{
		yield return new WaitForSeconds(.1f);
		for (int i=0;i<num;++i)
		{
			// The pool holds three names, so six flashes use each sprite twice, refilled after the
			// third draw.
			if(sprRampName.Count==0)
				ResetSparkSprite();
			
			string sprName = sprRampName[CommonUtils.GetRandomInt(0, sprRampName.Count)];
			sprRampName.Remove(sprName);
			sprRamp.spriteName = sprName;
			sprRamp.gameObject.SetActive(true);
			AudioFactory.i.PlaySound("Audio/Sound/flash_lamp");
			
			float interval = UnityEngine.Random.Range(.4f,.6f);
			// Each flash fades out and is hidden after 0.2 s, so six flashes take about 1.3 s with
			// the initial 0.1 s wait.
			YXTweenTool.SetTweenAlpha(sprRamp.gameObject, 0, .1f, 1, 0);
			yield return new WaitForSeconds(.2f);
			sprRamp.gameObject.SetActive(false);
			sprRamp.spriteName = string.Empty;
			
			
		}
		// Only after all flashes does the success notice appear and the closing animation start.
		TravelNoticeUI.Note(LocalLang.CAPTURE_SUC);
		
		DoRotateAnim();
	}
	
	private void ResetSparkSprite()
	{
		sprRampName.Clear();		
		sprRampName.Add("ramp_01");
		sprRampName.Add("ramp_02");
		sprRampName.Add("ramp_03");
	}
	

	void OnDestroy()
	{
		m_data = null;
	}
	
	private void DoRotateAnim()
	{
		//播放子动画，行的动画由于中间各帧旋转为同样的方向，故速度改为0;
		m_curAnim["dz_taishou_r"].speed = 0;
		
		// Existing tween components on the parent are reused, otherwise added.
		TweenRotation tRotate = petParent.gameObject.GetComponent<TweenRotation>();
		if (null == tRotate)
		{
			tRotate = petParent.gameObject.AddComponent<TweenRotation>();
		}
		// Over one second the parent turns from 0 to 20 degrees about Z while scaling from 1 to
		// 0.5, each played once.
		tRotate.from = new Vector3(0, 0, 0);
		tRotate.to = new Vector3(0, 0, 20);
		tRotate.style = UITweener.Style.Once;
		tRotate.duration = 1f;
		// Only the rotation reports completion; OnTweenFinish then removes the scale tween and
		// closes the UI.
		tRotate.AddOnFinished(OnTweenFinish);
		
		
		TweenScale tScale = petParent.gameObject.GetComponent<TweenScale>();
		if (null == tScale)
		{
			tScale = petParent.gameObject.AddComponent<TweenScale>();
		}
		tScale.from = new Vector3(1f, 1f, 1f);
		tScale.to = new Vector3(0.5f, 0.5f, 0.5f);
		tScale.style = UITweener.Style.Once;
		tScale.duration = 1f;
	}
	
	private void OnTweenFinish()
	{
		TweenScale tScale = petParent.gameObject.GetComponent<TweenScale>();
		if (null != tScale)
		{
			Destroy(tScale);
		}
		
		CloseUI();
	}
}
