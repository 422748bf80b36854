/*
 * Shows one donate job as a name and an icon whose sprite name is the job's numeric id. It keeps
 * the DonateJobBlessing so GetJobData can return it later.
 */
using UnityEngine;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Common.Tool;

using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Game.Logic;

public class DonateJobItem:YxBaseUI{
	public UISprite sprJobIcon;
	public UILabel lblJobName;
	public GameObject selectedSign;

	private DonateJobBlessing jobData;

	public override void FreshLanguage ()
	{
		base.FreshLanguage ();
		GameTool.SetUILabelFont (lblJobName);
	}

	// Use this for initialization
	void Awake () {
		FreshLanguage ();
	}

	public void SetJobData(DonateJobBlessing blessing){
		jobData = blessing;
		lblJobName.text = jobData.jobName;
		sprJobIcon.spriteName = blessing.id.ToString();
	}

	/// <summary>
	/// Hands this item to PetLogic when the player clicks it.
	/// </summary>
	public void OnSelectJob(){
		GetLogic<PetLogic> ().OnSelectJob (this);
	}

	public DonateJobBlessing GetJobData(){
		return jobData;
	}
}
