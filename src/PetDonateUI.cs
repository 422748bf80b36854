/*
 * Runs two flows in one window. OpenUI stores a pet, and Start builds the donate job list from it.
 * Picking a job lists its blessings, and DoRealDonate sends the donation through PetLogic. The
 * reply removes the pet, adds the returned items to the bag and shows the success panel.
 * OpenPreCompound instead stores a blessing item for the pre-compound panel, whose confirm hands
 * the item to BlessingCompoundCtrl unless it has reached the top stage.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Tool;

using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Game.Logic;

public class PetDonateUI : YxBaseUI {
	public GameObject dPanel;
	public GameObject donatePanel;
	public GameObject jobPanel;
	public GameObject btnDonate;
	public UILabel lblBtnDonate;
	public UILabel lblTips01;
	public UILabel lblTips02;
	public DonateJobItem[] jobs;
	private DonateJobItem selectedJob;

	/// <summary>
	/// Static so OpenUI can set it before the instance's Start reads it; only CloseUI clears it.
	/// </summary>
	private static PetData petData;

	public GameObject tipsPanel;
	public UILabel lblTopic;
	public UILabel lblMiddle;
	public UILabel lblBlessing;
	public UILabel lblBtnOK;
	public UITexture texGetBlessing;

	public BlessingCompoundCtrl compoundCtrl;
	public GameObject cPanel;

	public GameObject panelPreCompound;
	public static BagItem preComItem;
	/// <summary>
	/// Start reads it to choose the flow; OpenUI does not reset it, so it stays true until CloseUI.
	/// </summary>
	private static bool isPreCompound;
	public UILabel btnPreCompound;
	public UILabel lblPreItemName;
	public UILabel lblPreItemDes;
	public UITexture texPreComItem;

	private static PetDonateUI _i =null;  
	public static PetDonateUI i { 
		get{ 
			return _i;
		}
	}

	public static void OpenUI(PetData pd){
		UIParent.AddUIToLayer<PetDonateUI> (UILayerDef.MiddleLayer, false, null,null);
		petData = pd;
	}

	public static void OpenPreCompound(BagItem item){
		UIParent.AddUIToLayer<PetDonateUI> (UILayerDef.MiddleLayer, false, null,null);
		preComItem = item;
		isPreCompound = true;
	}

	public void CloseUI(){
		// Clearing _i and the statics here lets the next OpenUI or OpenPreCompound start from a
		// clean state.
		_i = null;
		petData = null;
		preComItem = null;
		isPreCompound = false;
		UIParent.RemoveUI<PetDonateUI> ();
	}

	public override void FreshLanguage ()
	{
		base.FreshLanguage ();
		GameTool.SetUILabelFont (lblBtnDonate,lblTips01,lblTips02,lblTopic,lblMiddle,lblBlessing,lblBtnOK,btnPreCompound,lblPreItemName,lblPreItemDes);
	}

	// Use this for initialization
	void Awake () {
		// The instance registers itself in Awake, so PetDonateUI.i is null until the window exists
		// and null again after CloseUI.
		_i = this;
		FreshLanguage ();
	}

	void InitCompoundPanel(){
		dPanel.SetActive (false);
		panelPreCompound.SetActive (false);
		cPanel.SetActive (true);
		compoundCtrl.SetCompoundInfo (preComItem);
	}

	// Use this for initialization
	void Start () {
		if (isPreCompound) {
			InitPreCompoundPanel();
			return;
		}
		InitUI ();
	}

	void InitUI(){
		InitUIText ();
		InitJobsPanel ();
	}

	void InitUIText(){
		lblBtnDonate.text = LocalLang.DONATE.BTN_DONATE;
		lblTips01.text = LocalLang.DONATE.CHOOSE_DONATE_JOB;
		lblTopic.text = LocalLang.DONATE.BTN_DONATE;
		lblBtnOK.text = LocalLang.CONFIRM;
	}
		
	void InitJobsPanel(){
		if (petData == null) {
			return;
		}
		DonateJob job = GetLogic<PetLogic> ().GetDonateJob (petData.m_PetType);
		int count = 0;
		if (job.jobs != null) {
			// Job i goes into slot i of the jobs array, which needs at least as many slots as the
			// job list; a slot whose blessing is missing is neither activated nor counted.
			for (int i = 0; i < job.jobs.Length; i++) {

				DonateJobBlessing blessing = GetLogic<PetLogic> ().GetJobBlessing (job.jobs [i]);
				if (blessing != null) {
					jobs [i].gameObject.SetActive (true);
					jobs [i].SetJobData (blessing);
					count++;
				}
			}
		}
		Vector3 pos = jobPanel.transform.localPosition;
		// Shifts the row left by 100 for each extra job: 1 job gives x = 0 and 3 jobs give x =
		// -200.
		pos.x=-100*(count-1);
		jobPanel.transform.localPosition = pos;

		jobPanel.SetActive (true);
	}

	void InitPreCompoundPanel(){
		if (preComItem == null) {
			return;		
		}
		texPreComItem.mainTexture = UnityTools.GetResources<Texture>("icon/"+preComItem.sId,true);
		ItemDescription desc = ItemMgr.i.GetItemDes (preComItem.sId);

		btnPreCompound.text = LocalLang.DONATE.BTN_COMPOUND;
		lblPreItemName.text = desc.name;
		lblPreItemDes.text = desc.des;

		dPanel.SetActive (false);
		cPanel.SetActive (false);
		panelPreCompound.SetActive (true);
	}

	void PEEE(){
	}

	public void OnSelectJob(DonateJobItem item){
		if (item == null) {
			return;		
		}
		if (selectedJob == item) {
			return;		
		}
		if (selectedJob != null) {
			selectedJob.selectedSign.SetActive (false);
			lblTips02.text = string.Empty;
		}
		selectedJob = item;
		selectedJob.selectedSign.SetActive (true);
		DonateJobBlessing blessing = selectedJob.GetJobData ();
		// Blessing names are joined with 、 in the order the keys come out, so two keys give A、B.
		if (blessing != null && blessing.blessingDic != null) {
			string str = string.Empty;
			List<string> items = new List<string>(blessing.blessingDic.Keys);
			for (int i = 0; i < items.Count; i++) {
				if (i < items.Count - 1) {
					str += ItemMgr.i.GetStdItem (items [i]).name + "、";
				} else {
					str += ItemMgr.i.GetStdItem (items [i]).name;
				}
			}
			lblTips02.text = string.Format(LocalLang.DONATE.GET_PET_BLESSING,str) ;
		}
	}

	public void DoDonate(){
		if (selectedJob != null) {
			// The alert carries DoRealDonate as its callback, so the donation is sent only from
			// that dialog.
			TipMgr.i.Alert (string.Format (LocalLang.DONATE.DONATE_PET_CONFIRM, petData.m_NickName, selectedJob.GetJobData ().jobName), DoRealDonate);
		} else {
			TipMgr.i.Alert (LocalLang.DONATE.PLEASE_CHOOSE_A_JOB);		
		}
	}

	void DoRealDonate(object param){
		if (petData == null) {
			return;		
		}
		PetDto dto = GameTool.GetDto<PetDto> ();
		dto.petId = petData.m_PetId;
		dto.jobId = selectedJob.GetJobData().id;
		dto.uiCallback = PetDonateUICallBack;
		GetLogic<PetLogic> ().DonatePet (dto);

		// Disabled once the request is sent; this class does not turn it back on, and donatePanel
		// is hidden as well.
		btnDonate.GetComponent<BoxCollider>().enabled=false;
		donatePanel.SetActive (false);
	}

	void ShowSuccessPanel(BagItem item){
		// Needs petData and selectedJob to still be set, which holds as long as CloseUI has not
		// run.
		lblMiddle.text = string.Format (LocalLang.DONATE.DONATE_PET_SUCCESS, petData.m_NickName,selectedJob.GetJobData().jobName);
		lblBlessing.text = item.std.name;
		texGetBlessing.mainTexture = UnityTools.GetResources<Texture> ("icon/" + item.sId, true);
		tipsPanel.SetActive (true);
	}

	public void ConfirmPreCompound(){
		if (preComItem != null) {
			string itemId = preComItem.sId;
			// Stage 6 is the highest, so such an item is refused before the compound panel opens.
			int itemGradeId = ItemConstants.GetBlessingStageById (itemId);
			if (itemGradeId >= 6) {
				TipMgr.i.Alert (LocalLang.DONATE.BLESSING_REACH_MAX_STAGE);
				//进阶编号2~6
				return;		
			}
			InitCompoundPanel();
		}

	}

	public void PetDonateUICallBack (BaseDto dto) {
		PetDto lockdto = dto.ParseDto<PetDto> ();
		switch (lockdto.cmd) {
		case "23":
			if(dto.IsSuccess){
				// The pet id is read from the request data that was sent, not from the reply.
				int pid = dto.resposeJSON.GetSend<int>("pets_id"); 
				PetData pet = PetDataMgr.i.GetPetData(pid);
				if (pet != null) {
					//PetAI
					NNPetAI ai = PetAICtrl.i.GetBind(pet.PetKey);
					if (ai != null) {
						
						PetAICtrl.i.ReleaseBind(pet.PetKey);
						GameObject.Destroy(ai.gameObject);
					}
					UserMgr.i.MyUserData.RemovePetData(pet);
					PetDataMgr.i.RemovePetData(pet);
				}

				//Parse
				if (dto.resposeJSON.RecdHasKey ("bag_data")) {
					Hashtable bag_data = dto.resposeJSON.GetRecd<Hashtable> ("bag_data");
					BagItem item = null;
					// Every returned item is added to the bag, but only the last one parsed
					// appears on the success panel.
					foreach (Hashtable value in bag_data.Values) {
						if (value != null) {
							item = BagMgr.i.ParseBagItem (value,UserMgr.i.strMyUserId);
							BagMgr.i.AddItem (item);
						}
					}
					if (item != null) {
						ShowSuccessPanel (item);
					}
				}
			}
			break;
		}
	}
}
