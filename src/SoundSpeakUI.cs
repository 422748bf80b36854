/*
 * Shows microphone volume as two matching fill bars. OnVolumeChange maps volume to a fill of
 * volume/30, so 15 gives 0.5. OnClose clears the static instance before removing the UI.
 */
using UnityEngine;
using Com.Zalsafen.Game.UI;
using Com.Zalsafen.Game.Tool;

//通过记录的麦克风活动信息表现语音交互情况
public class SoundSpeakUI : YxBaseUI {
	public UISprite sprRightPercent;
	public UISprite sprLeftPercent;


	private static SoundSpeakUI _i;
	public static SoundSpeakUI i { get { return _i; } }
	
	public void Awake()
	{
		_i = this;

		sprRightPercent.fillAmount = sprLeftPercent.fillAmount = 0;
	}

	public static void Open()
	{
		UIParent.AddUIToLayer<SoundSpeakUI>(UILayerDef.MiddleLayer);
	}

	void Start () {
	
	}

	public void OnVolumeChange ( int volume  )
	{
		sprRightPercent.fillAmount = sprLeftPercent.fillAmount = volume/30.0f;
	}

	void Update () {
	
	}

	public void OnClose()
	{
		_i = null;
		UIParent.RemoveUI<SoundSpeakUI>();
	}
}
