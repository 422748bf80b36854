/*
 * Loads training action settings from XML into a lookup by id. For each action and pet it answers
 * whether training is locked, what hint to show and how far sound and gesture training have gone.
 * PracticeMgr.Xml parses each child node with PracticeCfgData.ParseToData. PracticeCfgData checks
 * prerequisites by looking other actions up through PracticeMgr.i, so those checks depend on the
 * XML being loaded. PracticeData pairs one action with one pet, caps progress at the action's
 * train_max and builds the paths used to download a recording.
 */
using System.Collections.Generic;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.Factory;
using Com.Zalsafen.Common.Plat;
using Com.Zalsafen.Common.Data;

public class PracticeMgr {
	
	/// <summary>
	/// key:id, value:数据
	/// </summary>
	public Dictionary<string, PracticeCfgData> idToData; 
	
	private static PracticeMgr _i;
	
	private PracticeMgr(){
		idToData = new Dictionary<string, PracticeCfgData>();
	}
	
	public static PracticeMgr i{
		get{
			if(_i == null){
				_i = new PracticeMgr();
			}
			return _i;
		}
	}
	
	public string Xml{
		set{
			// Each assignment adds to the existing map without clearing it. A later node with the
			// same id replaces the earlier one, and nodes without an id are skipped.
			if(CommonUtils.IsEmpty(value)){
				return;
			}
			DebugTool.Log(value);
			var childs = XMLFactory.GetChildNodes(value);
			foreach(System.Xml.XmlNode node in childs){
				var cfg = PracticeCfgData.ParseToData(node);
				if(cfg != null && !CommonUtils.IsEmpty(cfg.id)){
					idToData[cfg.id] = cfg;
				}
			}
		}
	}
	
	public PracticeCfgData GetPracticeData(string id){
		PracticeCfgData data;
		// Returns null when the id is unknown.
		idToData.TryGetValue(id, out data);
		return data;
	}
}


public class PracticeCfgData{
	//训练xml文件的key值，如：
	//<property id="1" gesture_id="" gesture_name="" sound_id="pet-din170" name="喵叫1" train_max="5"/>
	public string id;  
	public string name;
	public string sound_id;
	public string gesture_id;
	public string gesture_name;
	public string train_max;
	public string action_id;
	public string action;
	public string rank;
	
	public int trainMaxInt;
	
	public string pre_practice;
	public int levelMin; //最小等级
	public string level;

	private PracticeCfgData(){}
	public static PracticeCfgData ParseToData(System.Xml.XmlNode node){
		if(node == null){
			return null;
		}
		PracticeCfgData data = new PracticeCfgData();
		// Each name here is both an attribute name and a public string field, and it is set by
		// reflection. A name with no matching public field makes GetField return null, and the
		// SetValue call then throws. Missing or empty attributes leave the field null.
		string[] key = new string[]{"id", "name", "sound_id", "gesture_id", "gesture_name", "pre_practice","level", "train_max", "action_id", "rank"};
		foreach(var subKey in key){
			if(node.Attributes[subKey] != null && !CommonUtils.IsEmpty(node.Attributes[subKey].Value)){
				data.GetType().GetField(subKey).SetValue(data, node.Attributes[subKey].Value);
			}
		}
		// Numeric copies of train_max and level, used by the progress and lock checks.
		data.trainMaxInt = CommonUtils.ParseInt(data.train_max);
		data.levelMin = CommonUtils.ParseInt(data.level);
		data.action = data.action_id;
		return data;
	}
	
	
	/// <summary>
	/// 网页版中某些动作是不可训练的
	/// </summary>
	public bool IsInValid{
		get{
			// True only on the web player, and only for actions without a gesture name.
			if(!HasGesture && PrisaLin.IsWebPlayer){
				return true;
			}
			return false;
		}
	}
	
	//是否支持手势动作
	public bool HasGesture{
		get{
			return !CommonUtils.IsEmpty(gesture_name);
		}
	}
	
	public bool NotHasPre(){
		// An action counts as having no prerequisite when pre_practice is empty, is 0, names an
		// unknown action, or names an action that is invalid on this platform. Such a prerequisite
		// therefore never blocks unlocking.
		bool result = CommonUtils.IsEmpty(pre_practice) || "0" == pre_practice || 
			(PracticeMgr.i.GetPracticeData(pre_practice) == null ? true : PracticeMgr.i.GetPracticeData(pre_practice).IsInValid);
		return result;
	}
		
	public override string ToString ()
	{
		return "id: " + id + ", name:" + name +", sound_id:" + sound_id +  ", gesture_id:" + gesture_id + ", rank: " + rank + ", train_max:" + train_max;
	}
	
	public string GetPercentStr(int train){
		return GetPercent(train).ToString() + "%";
	}
	
	public int GetPercent(int train){
		// Returns an integer percent of trainMaxInt, rounded down: train 2 with a max of 3 gives
		// 66. At or above the max it is capped at 100, and 0 gives 0 without dividing.
		if(train == 0)
		{
			return 0;
		}
		
		if(train >= trainMaxInt)
		{
			return 100;
		}
		return train * 100 / trainMaxInt;
	}
	
	//是否解锁的判断
	public bool IsLock(PetData petData){
		// Checks run in order. No pet, or a level below levelMin, means locked. Next, an absent
		// prerequisite means unlocked. Otherwise the pet's own progress on the prerequisite must
		// have both gesture and sound finished.
		if(petData == null){
			return true;
		}
		
		if(petData.level < levelMin){
			return true;
		}
	
		if(NotHasPre()){
			return false;
		}
		//前提动作必须是完成训练的
		if(petData.idToPractice.ContainsKey(pre_practice) 
			&& petData.idToPractice[pre_practice].IsFinishGesture 
			&& petData.idToPractice[pre_practice].IsFinishSound)
		{
			return false;
		}else{
			return true;
		}
	}
	
	public string GetOpenHint(PetData petData){
		// The prerequisite hint is formatted with an empty name when that action is not loaded.
		string hintStr = NotHasPre() ? string.Empty : string.Format(LocalLang.HINT_PRE_ACTION, PracticeMgr.i.GetPracticeData(pre_practice) == null ? string.Empty : PracticeMgr.i.GetPracticeData(pre_practice).name );
		// levelMin 0 never produces a level hint. When both hints exist the level hint comes
		// first, and its trailing newline plus the one added below leave an empty line between the
		// two hints.
		string hintStr2 = levelMin > 0 && petData.level < levelMin ? string.Format(LocalLang.HINT_MIN_LEVEL,levelMin) + "\n" : string.Empty;
		if(CommonUtils.IsEmpty(hintStr2))
		{
			return hintStr;
		}
		if(CommonUtils.IsEmpty(hintStr))
		{
			return hintStr2;
		}
		return  hintStr2 + "\n" + hintStr;
	}
		
}


public class PracticeData {
	public PracticeCfgData cfgData;
	PetData petData;
	
	public string soundKey;
	
	//录音训练进度
	int _soundTrain;
	public int soundTrain{
		get{
			return _soundTrain;
		}
		set{
			// Caps the value at the action's trainMaxInt. Values below zero are kept as given, and
			// with no cfgData nothing is capped.
			if(cfgData != null && value > cfgData.trainMaxInt ){
				_soundTrain = cfgData.trainMaxInt;
			}else{
				_soundTrain = value;
			}
		}
	}
	
	
	//手势训练进度
	int _gestureTrain;
	public int gestureTrain{
		get{
			return _gestureTrain;
		}
		set{
			// Same cap as soundTrain.
			if(cfgData != null && value > cfgData.trainMaxInt ){
				_gestureTrain = cfgData.trainMaxInt;
			}else{
				_gestureTrain = value;
			}
		}
	}

	/// <summary>
	/// Decides which of IsTrainSound and IsTrainGesture is true; at most one of them can be.
	/// </summary>
	public TrainType curTrainType;
	public bool IsTrainSound{
		get{
			return TrainType.SOUND == curTrainType;
		}
	}
	public bool IsTrainGesture{
		get{
			return TrainType.GESTURE == curTrainType;
		}
	}

	
	public PracticeData(PetData petData, PracticeCfgData cfgData){
		this.petData = petData;
		this.cfgData = cfgData;
		// Clear writes the backing fields directly, so progress starts at 0 without going through
		// the caps.
		Clear();
	}
	
	public bool HasTrainSound{
		get{
			// Progress starts at 0, so unless a negative value was set, the result depends on
			// whether soundKey is set.
			return soundTrain >= 0 && !CommonUtils.IsEmpty(soundKey); 
		}
	}
	
	public bool HasTrainGesture{
		get{
			return cfgData.HasGesture && gestureTrain > 0;
		}
	}
	
	public bool IsFinishGesture{
		get{
			// Actions without a gesture count as finished.
			return cfgData.HasGesture ? gestureTrain >= cfgData.trainMaxInt : true;
		}
	}
	
	public bool IsFinishSound{
		get{
			// On the web player, sound training always counts as finished.
			return PrisaLin.IsWebPlayer ?  true : soundTrain >= cfgData.trainMaxInt;
		}
	}
	
	public string SoundPercent{
		get{
			return cfgData.GetPercentStr(soundTrain);
		}
	}

	public string GesturePercent{
		get{
			return cfgData.GetPercentStr(gestureTrain);
		}
	}
	
	public string FileKey{
		get{
			// Pet 7 and action 3 give record_7_3. FilePath and TempFilePath place this key under
			// the current user's practice folder.
			return "record_" + petData.m_PetId + "_"+ cfgData.id;
		}
	}
	
	public string FilePath
	{
		get
		{
			return "practice/" + Com.Zalsafen.Game.Manager.UserMgr.i.MyUserId + "/" + FileKey;
		}
	}
	
	public string TempFilePath
	{
		get
		{
			return "practice/" + Com.Zalsafen.Game.Manager.UserMgr.i.MyUserId + "/Temp/" + FileKey;
		}
	}

	public override string ToString ()
	{
		return "cfgData: " + cfgData.ToString() + ", soundPercent:" + soundTrain + ", gesturePercent:" + gestureTrain;
	}
	
	public void Clear(){
		soundKey = null;
		_soundTrain = 0;
		_gestureTrain = 0;
	}

    public static void DownLoadRecord(PracticeData practiceData, DownLoadCallBack downRecordCallBack = null, object param = null)
    {
        if (practiceData == null)
        {
            DebugTool.LogError("=================================无效的训练数据");
            return ;
        }
        DownLoadData downLoadData = new DownLoadData();
        // The same relative path is used for the server and the local copy, with version 0. The
        // callback and param are passed to UnityTools.DownloadFile unchanged.
        downLoadData.netRelativeURL = practiceData.FilePath;
        downLoadData.nativeRelativeURL = practiceData.FilePath;
        downLoadData.ver = 0;
        downLoadData.callback = downRecordCallBack;
        downLoadData.param = param;
        UnityTools.DownloadFile(downLoadData);
    }
}
