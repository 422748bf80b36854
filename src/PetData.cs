using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Com.Zalsafen.Common.Const;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.UI;
using Com.Zalsafen.Game.Const;
using Com.Zalsafen.Game.Manager;

/// <summary>
/// One pet as the server sends it: the pet table (PetDataMgr.ParsePetData) and its
/// "pets_data_json" (ParseDataJson), with the care values, skin, blood line, family, adoption,
/// baby and practice state read from it. A row of the pet lists (YxWrapItemData).
/// </summary>
public class PetData : YxWrapItemData
{
    #region 基本信息
    public int m_PetId;
    public string m_UserId;
    public int m_PetType;
    public string m_NickName;
    public string m_Birthday;
    public SexDef Sex;
    public int level;
    public int PetExp;
    public int preHealth;
    /// <summary>
    /// Where the pet is: PetConst.STORE_FLOOR_1/2, STORE_STORE, STORE_FAMILY_STORE, STORE_TRADE.
    /// </summary>
    public int store = PetConst.STORE_FLOOR_1;
    /// <summary>
    /// The store chosen in the storage screen before it is sent.
    /// </summary>
    public int tempStore = PetConst.STORE_FLOOR_1;
    #endregion

    #region 护理
    public EatState m_eat = new EatState();
    public DrinkState m_drink = new DrinkState();
    public CleanState m_clean = new CleanState();
    public EmotionState m_emotion = new EmotionState();
    public HealthState m_health = new HealthState();
    public bool m_IsSick;
    /// <summary>
    /// When the sick pet went to sleep, "yyyy-MM-dd HH:mm:ss"; empty when it is not asleep.
    /// </summary>
    public string sickSleepTime;
    public DateTime dateTimeShitTime = DateTime.MinValue;
    /// <summary>
    /// Who may care for the pet while it is fostered (PetConst.ADOPT_CARE_TYPE_*).
    /// </summary>
    public int careType;
    /// <summary>
    /// Until when a bomb keeps the pet blackened.
    /// </summary>
    public DateTime boonExpire = DateTime.MinValue;
    /// <summary>
    /// Mood when the player came in; the visit compares it with the mood now.
    /// </summary>
    public PetSpriteState initState = PetSpriteState.Invalid;
    #endregion

    #region 外观
    public int mFbxScaleStage;
    public bool m_bGrow;
    public string skinBase;
    public string skinBlend;
    public int alpha;
    public string mask;
    public string sign;
    public string particle;
    public string particleColor;
    public string footPrintColor;
    /// <summary>
    /// Item ids of the clothes the pet wears ("clothes").
    /// </summary>
    public string[] Cloths;
    /// <summary>
    /// The worn clothes as bag items, kept by PetClothDatas.
    /// </summary>
    public List<BagItem> cloths = new List<BagItem>();
    private List<GameObject> particleObjs = new List<GameObject>();
    private PetTypeData _petCfgData;
    #endregion

    #region 血统 家族
    public int hunXue;
    public int chunZhong;
    public int Generation;
    public PetData partner;
    public List<PetData> parents = new List<PetData>();
    public bool changedSex;
    public DateTime m_lastTransferTime = DateTime.MinValue;
    public string sendCode;
    #endregion

    #region 领养 生育
    public int m_AdoptUserId;
    public string m_AdoptUserName;
    public DateTime m_AdoptEndTime = DateTime.MinValue;
    /// <summary>
    /// Minutes until the baby is born (PetConst.BABY_TIME_VAL at conception);
    /// PetConst.BABY_TIME_NONE when the pet carries none.
    /// </summary>
    public int babyTime = PetConst.BABY_TIME_NONE;
    #endregion

    #region 训练
    /// <summary>
    /// The pet's progress in each practice, by practice id.
    /// </summary>
    public Dictionary<string, PracticeData> idToPractice = new Dictionary<string, PracticeData>();
    #endregion

    public PetData()
    {
    }

    #region 属性
    public int userId
    {
        get { return CommonUtils.ParseInt(m_UserId); }
        set { m_UserId = value.ToString(); }
    }

    /// <summary>
    /// "1" male, "2" female.
    /// </summary>
    public string m_Gender
    {
        get { return ((int)Sex).ToString(); }
        set { Sex = (SexDef)CommonUtils.ParseInt(value); }
    }

    /// <summary>
    /// Name of the pet's object and key of its AI: the owner's user id, "_" and the pet's id
    /// (PetAICtrl.IsMyPet reads the first, PetDataMgr.PetKeyToPetId the second).
    /// </summary>
    public string PetKey
    {
        get { return m_UserId + "_" + m_PetId; }
    }

    public bool IsMy
    {
        get { return userId == UserMgr.i.MyUserId; }
    }

    public PetSpriteState m_Spirit
    {
        get { return (PetSpriteState)m_emotion.GetStage(); }
    }

    public PetTypeData petCfgData
    {
        get
        {
            if (_petCfgData == null || _petCfgData.m_nID != m_PetType)
            {
                _petCfgData = PetTypeCfgMgr.i.GetDataById(m_PetType);
            }
            return _petCfgData;
        }
        set { _petCfgData = value; }
    }

    /// <summary>
    /// Size of the model: the type's scale for mFbxScaleStage, and while the pet grows the scale
    /// of its growth stage (PetGrowData.m_nScale / SCALE_BASE).
    /// </summary>
    public float FbxScale
    {
        get
        {
            float scale = 1f;
            PetTypeData cfg = petCfgData;
            if (cfg != null && cfg.scale != null && mFbxScaleStage >= 0 && mFbxScaleStage < cfg.scale.Length && cfg.scale[mFbxScaleStage] > 0)
            {
                scale = cfg.scale[mFbxScaleStage];
            }
            if (m_bGrow)
            {
                PetGrowData grow = PetGrowMgr.i.GetDataByLv(level);
                if (grow != null && grow.m_nScale > 0)
                {
                    scale *= (float)grow.m_nScale / PetGrowData.SCALE_BASE;
                }
            }
            return scale;
        }
    }

    public bool m_IsShowParticle
    {
        get { return !CommonUtils.IsEmpty(particle); }
    }

    /// <summary>
    /// Days since birth.
    /// </summary>
    public string Age
    {
        get
        {
            DateTime birth = CommonUtils.DateParse(m_Birthday);
            if (birth == DateTime.MinValue)
            {
                return "0";
            }
            int days = (int)Math.Max(0, (DateTime.Now - birth).TotalDays);
            return days.ToString();
        }
    }

    /// <summary>
    /// The breed the pet is of.
    /// </summary>
    public string BloodLine
    {
        get
        {
            PetTypeData cfg = petCfgData;
            return cfg == null ? string.Empty : cfg.m_strRealName;
        }
    }

    public float lvlExpPercent
    {
        get
        {
            int lvlExp = Constants.GetLvlExp(level);
            if (lvlExp <= 0)
            {
                return 0f;
            }
            return Mathf.Clamp01((float)PetExp / lvlExp);
        }
    }

    public bool HasPartner
    {
        get { return partner != null && partner.m_PetId != 0; }
    }

    /// <summary>
    /// Fostered with another user (PetAction: adoption sets, its end clears m_AdoptUserId).
    /// </summary>
    public bool IsAdopted
    {
        get { return m_AdoptUserId != 0 && m_AdoptUserId != userId; }
    }

    public bool IsConceive
    {
        get { return babyTime >= 0 && babyTime < PetConst.BABY_TIME_NONE; }
    }

    public bool IsBomed
    {
        get { return boonExpire > DateTime.Now; }
    }

    public bool IsShitToday
    {
        get { return CommonUtils.IsSameDay(dateTimeShitTime, DateTime.Now); }
    }

    /// <summary>
    /// Minutes the sick pet has slept; -1 when it is not asleep.
    /// </summary>
    public int sickSleepMinute
    {
        get
        {
            if (CommonUtils.IsEmpty(sickSleepTime))
            {
                return -1;
            }
            DateTime start = CommonUtils.DateParse(sickSleepTime);
            if (start == DateTime.MinValue)
            {
                return -1;
            }
            return (int)(DateTime.Now - start).TotalMinutes;
        }
    }

    /// <summary>
    /// The sick pet's hour of sleep is running.
    /// </summary>
    public bool IsSleepTime
    {
        get
        {
            int minute = sickSleepMinute;
            return minute >= 0 && minute < 60;
        }
    }

    public bool HasActiveGestureData
    {
        get
        {
            foreach (PracticeData data in idToPractice.Values)
            {
                if (data.cfgData != null && data.HasTrainGesture)
                {
                    return true;
                }
            }
            return false;
        }
    }
    #endregion

    #region 判断
    public bool IsBelong(int userId)
    {
        return this.userId == userId;
    }

    public bool IsInStorage()
    {
        return store == PetConst.STORE_STORE || store == PetConst.STORE_FAMILY_STORE;
    }

    /// <summary>
    /// Shown at the given user's place: a fostered pet at its foster's, any other pet at its
    /// owner's unless stored, and a pet on the trade only when asked for.
    /// </summary>
    public bool IsVisible(int userId, bool containsTrade = false)
    {
        if (IsAdopted)
        {
            return m_AdoptUserId == userId;
        }
        if (!IsBelong(userId) || IsInStorage())
        {
            return false;
        }
        return store != PetConst.STORE_TRADE || containsTrade;
    }

    /// <summary>
    /// The pet takes one of the given user's places (adoption cards): the user's own pet, neither
    /// stored nor on the trade, as RecyclePetUI lists it and may send it away.
    /// </summary>
    public bool IsMyOccupyAdoptCard(int userId)
    {
        return IsBelong(userId) && !IsInStorage() && store != PetConst.STORE_TRADE;
    }

    /// <summary>
    /// Every need met (eat, drink, clean, mood): a sick pet then sleeps its sickness off
    /// (BasePetScript.EndDo).
    /// </summary>
    public bool IsAllStateGood()
    {
        return m_eat.GetStage() >= (int)PetHungerState.Good
            && m_drink.GetStage() >= (int)PetThirstyState.Good
            && m_clean.GetStage() >= (int)PetCleanState.Clean
            && m_emotion.GetStage() >= (int)PetSpriteState.Normal;
    }

    /// <summary>
    /// The train button shows for the player's own pets with a practice open to them.
    /// </summary>
    public bool ShowPractice()
    {
        if (!IsMy || PracticeMgr.i.idToData == null)
        {
            return false;
        }
        foreach (PracticeCfgData cfg in PracticeMgr.i.idToData.Values)
        {
            if (!cfg.IsInValid && !cfg.IsLock(this))
            {
                return true;
            }
        }
        return false;
    }
    #endregion

    #region 训练
    /// <summary>
    /// The practice data of this pet, made on first use from the practice table.
    /// </summary>
    private PracticeData GetOrNewPractice(string id)
    {
        PracticeData data;
        if (idToPractice.TryGetValue(id, out data))
        {
            return data;
        }
        PracticeCfgData cfg = PracticeMgr.i.GetPracticeData(id);
        if (cfg == null)
        {
            return null;
        }
        data = new PracticeData(this, cfg);
        idToPractice[id] = data;
        return data;
    }

    /// <summary>
    /// The pet's practices of one star rank, in the order of the practice table.
    /// </summary>
    public List<PracticeData> GetPracticeData(string rank)
    {
        List<PracticeData> list = new List<PracticeData>();
        if (PracticeMgr.i.idToData == null)
        {
            return list;
        }
        foreach (PracticeCfgData cfg in PracticeMgr.i.idToData.Values)
        {
            if (cfg.rank != rank || cfg.IsInValid)
            {
                continue;
            }
            PracticeData data = GetOrNewPractice(cfg.id);
            if (data != null)
            {
                list.Add(data);
            }
        }
        return list;
    }

    /// <summary>
    /// A practice of the system training (calling the pet) by its id.
    /// </summary>
    public PracticeData GetHuHuanPracticeData(string id)
    {
        return GetOrNewPractice(id);
    }

    public PracticeData GetPracticeDataByGestureName(string gestureName)
    {
        if (CommonUtils.IsEmpty(gestureName))
        {
            return null;
        }
        foreach (PracticeData data in idToPractice.Values)
        {
            if (data.cfgData != null && data.cfgData.gesture_name == gestureName)
            {
                return data;
            }
        }
        return null;
    }

    /// <summary>
    /// The practice whose recorded word is exactly the word heard.
    /// </summary>
    public PracticeData GetPracticeDataByRealSoundKey(string word)
    {
        if (CommonUtils.IsEmpty(word))
        {
            return null;
        }
        foreach (PracticeData data in idToPractice.Values)
        {
            if (data.HasTrainSound && data.soundKey == word)
            {
                return data;
            }
        }
        return null;
    }

    /// <summary>
    /// The practice whose recorded word is in the word heard, the word being no longer than the
    /// square of the recorded one (as PracticeUI matches).
    /// </summary>
    public PracticeData GetPracticeDataByFuzzySoundKey(string word)
    {
        if (CommonUtils.IsEmpty(word))
        {
            return null;
        }
        PracticeData exact = GetPracticeDataByRealSoundKey(word);
        if (exact != null)
        {
            return exact;
        }
        foreach (PracticeData data in idToPractice.Values)
        {
            if (!data.HasTrainSound)
            {
                continue;
            }
            int len = data.soundKey.Length;
            if (word.Length >= len && word.Length <= len * len && word.IndexOf(data.soundKey) >= 0)
            {
                return data;
            }
        }
        return null;
    }

    /// <summary>
    /// How many practices of the star rank the pet has finished.
    /// </summary>
    public int IsFinishRankActionNum(string rank)
    {
        int num = 0;
        foreach (PracticeData data in idToPractice.Values)
        {
            if (data.cfgData != null && data.cfgData.rank == rank && data.IsFinishGesture && data.IsFinishSound)
            {
                num++;
            }
        }
        return num;
    }
    #endregion

    #region 特效
    public void AddParticleObj(GameObject obj)
    {
        if (obj != null && !particleObjs.Contains(obj))
        {
            particleObjs.Add(obj);
        }
    }

    public void ClearParticleObj()
    {
        for (int i = 0; i < particleObjs.Count; i++)
        {
            if (particleObjs[i] != null)
            {
                UnityEngine.Object.Destroy(particleObjs[i]);
            }
        }
        particleObjs.Clear();
    }
    #endregion

    #region 解析
    /// <summary>
    /// Reads "pets_data_json". The level must be set first: it gives the care maximums.
    /// </summary>
    public void ParseDataJson(Hashtable table)
    {
        if (table == null)
        {
            DebugTool.Log("[PetData.ParseDataJson] no data json for pet ", m_PetId);
            return;
        }

        m_eat.InitMaxValue(level);
        m_drink.InitMaxValue(level);
        m_clean.InitMaxValue(level);
        m_emotion.InitMaxValue(level);
        m_health.InitMaxValue(level);
        m_eat.mValue = CommonUtils.GetVal<int>(table, PetConst.EAT, m_eat.mValue);
        m_drink.mValue = CommonUtils.GetVal<int>(table, PetConst.DRINK, m_drink.mValue);
        m_clean.mValue = CommonUtils.GetVal<int>(table, PetConst.CLEAN, m_clean.mValue);
        m_emotion.mValue = CommonUtils.GetVal<int>(table, PetConst.EMOTION, m_emotion.mValue);
        m_health.mValue = CommonUtils.GetVal<int>(table, PetConst.HEALTH, m_health.mMax);
        m_IsSick = m_health.GetStage() == (int)PetHealthState.Unhealthy;
        sickSleepTime = CommonUtils.GetVal<string>(table, PetConst.SICK_SLEEP_TIME);
        dateTimeShitTime = CommonUtils.DateParse(CommonUtils.GetVal<string>(table, PetConst.SHIT_TIME));
        careType = CommonUtils.GetVal<int>(table, PetConst.CARE_TYPE, careType);
        boonExpire = CommonUtils.DateParse(CommonUtils.GetVal<string>(table, PetConst.BOON_EXPIRE));
        changedSex = CommonUtils.GetVal<int>(table, PetConst.PETS_CHGED_SEX) == PetConst.PETS_CHGED_SEX_YES;

        mFbxScaleStage = CommonUtils.GetVal<int>(table, PetConst.PET_FBX_SCALE);
        m_bGrow = CommonUtils.GetVal<int>(table, PetConst.B_GROW) == 1;
        ParseSkin(CommonUtils.GetVal<Hashtable>(table, PetConst.SKIN));
        string clothes = CommonUtils.GetVal<string>(table, PetConst.CLOTHES);
        Cloths = CommonUtils.IsEmpty(clothes) ? new string[0] : clothes.Split(new char[] { '_', ',' }, StringSplitOptions.RemoveEmptyEntries);

        Hashtable blood = CommonUtils.GetVal<Hashtable>(table, PetConst.BLOOD_LINE_DATA);
        hunXue = CommonUtils.GetVal<int>(blood, PetConst.HUNXUE);
        chunZhong = CommonUtils.GetVal<int>(blood, PetConst.CHUNZHONG);
        Generation = CommonUtils.GetVal<int>(table, PetConst.GENERATION);
        ParsePartner(table);
        ParseParents(table);

        m_AdoptUserId = CommonUtils.GetVal<int>(table, PetConst.ADOPT_USER_ID);
        m_AdoptUserName = CommonUtils.Base64Decode(CommonUtils.GetVal<string>(table, PetConst.ADOPT_USER_NAME));
        m_AdoptEndTime = CommonUtils.DateParse(CommonUtils.GetVal<string>(table, PetConst.ADOPT_END_TIME));
        babyTime = CommonUtils.GetVal<int>(table, PetConst.BABY_TIME, PetConst.BABY_TIME_NONE);
        sendCode = CommonUtils.GetVal<string>(table, PetConst.SEND_CODE);
        m_lastTransferTime = CommonUtils.DateParse(CommonUtils.GetVal<string>(table, PetConst.PRE_TRANSFRE_TIME));

        ParsePractice(table[PetConst.PRACTICE_DATA]);
    }

    private void ParseSkin(Hashtable skin)
    {
        skinBase = CommonUtils.GetVal<string>(skin, PetConst.SKIN_BASE);
        skinBlend = CommonUtils.GetVal<string>(skin, PetConst.SKIN_BLEND);
        alpha = CommonUtils.GetVal<int>(skin, PetConst.SKIN_ALPHA);
        mask = CommonUtils.GetVal<string>(skin, PetConst.SKIN_MASK);
        sign = CommonUtils.GetVal<string>(skin, PetConst.SKIN_SIGN);
        particle = CommonUtils.GetVal<string>(skin, PetConst.SKIN_PARTICLE);
        particleColor = CommonUtils.GetVal<string>(skin, PetConst.SKIN_PARTICLE_COlOR);
        footPrintColor = CommonUtils.GetVal<string>(skin, PetConst.SKIN_FOOT_COlOR);
    }

    private void ParsePartner(Hashtable table)
    {
        int partnerId = CommonUtils.GetVal<int>(table, PetConst.PARTENER_PET_ID);
        if (partnerId == 0)
        {
            partner = null;
            return;
        }
        partner = new PetData();
        partner.m_PetId = partnerId;
        partner.m_NickName = CommonUtils.Base64Decode(CommonUtils.GetVal<string>(table, PetConst.PARTENER_PET_NAME));
    }

    /// <summary>
    /// "parents_data": the parents' pet tables, as a list or keyed by pet id.
    /// </summary>
    private void ParseParents(Hashtable table)
    {
        parents.Clear();
        object val = table[PetConst.PARENTS_DATA];
        IEnumerable rows = null;
        if (val is IList)
        {
            rows = (IList)val;
        }
        else if (val is IDictionary)
        {
            rows = ((IDictionary)val).Values;
        }
        if (rows == null)
        {
            return;
        }
        foreach (object row in rows)
        {
            Hashtable petTable = row as Hashtable;
            if (petTable != null)
            {
                PetData parent = PetDataMgr.i.ParsePetData(petTable, false);
                if (parent != null)
                {
                    parents.Add(parent);
                }
            }
        }
    }

    /// <summary>
    /// "practice_data": per practice its "sound_percent", "gesture_percent" and the Base64
    /// "sound_key", as a list with "practice_id" or keyed by practice id.
    /// </summary>
    private void ParsePractice(object val)
    {
        if (val is string)
        {
            val = CommonUtils.GetVal<Hashtable>(new Hashtable { { "v", val } }, "v");
        }
        if (val is IDictionary)
        {
            IDictionary dict = (IDictionary)val;
            foreach (DictionaryEntry entry in dict)
            {
                Hashtable row = entry.Value as Hashtable;
                if (row != null)
                {
                    ParsePracticeRow(CommonUtils.GetVal<string>(row, PetConst.PRACTICE_ID, Convert.ToString(entry.Key)), row);
                }
            }
        }
        else if (val is IList)
        {
            foreach (object item in (IList)val)
            {
                Hashtable row = item as Hashtable;
                if (row != null)
                {
                    ParsePracticeRow(CommonUtils.GetVal<string>(row, PetConst.PRACTICE_ID), row);
                }
            }
        }
    }

    private void ParsePracticeRow(string id, Hashtable row)
    {
        if (CommonUtils.IsEmpty(id))
        {
            return;
        }
        PracticeData data = GetOrNewPractice(id);
        if (data == null)
        {
            return;
        }
        data.soundTrain = CommonUtils.GetVal<int>(row, PetConst.SOUND_PERCENT);
        data.gestureTrain = CommonUtils.GetVal<int>(row, PetConst.GESTURE_PERCENT);
        string key = CommonUtils.GetVal<string>(row, PetConst.SOUND_KEY);
        data.soundKey = CommonUtils.IsEmpty(key) ? null : CommonUtils.Base64Decode(key);
    }

    /// <summary>
    /// The pet table as PetDataMgr.ParsePetData reads it, with the skin and size in its data json.
    /// </summary>
    public Hashtable ToBaseInfo()
    {
        Hashtable table = new Hashtable();
        table["pets_id"] = m_PetId;
        table["user_id"] = m_UserId;
        table[PetConst.TYPE] = m_PetType;
        table[PetConst.PETS_SEX] = (int)Sex;
        table["pets_name"] = CommonUtils.Base64Encode(m_NickName ?? string.Empty);
        table[PetConst.BIRTHDAY] = m_Birthday;
        table[PetConst.EXP] = PetExp;
        table[PetConst.LEVEL] = level;
        table[PetConst.PRE_HEALTH] = preHealth;
        table[PetConst.STORE] = store;

        Hashtable skin = new Hashtable();
        skin[PetConst.SKIN_BASE] = skinBase;
        skin[PetConst.SKIN_BLEND] = skinBlend;
        skin[PetConst.SKIN_ALPHA] = alpha;
        skin[PetConst.SKIN_MASK] = mask;
        skin[PetConst.SKIN_SIGN] = sign;
        skin[PetConst.SKIN_PARTICLE] = particle;
        skin[PetConst.SKIN_PARTICLE_COlOR] = particleColor;
        skin[PetConst.SKIN_FOOT_COlOR] = footPrintColor;

        Hashtable dataJson = new Hashtable();
        dataJson[PetConst.PET_FBX_SCALE] = mFbxScaleStage;
        dataJson[PetConst.B_GROW] = m_bGrow ? 1 : 0;
        dataJson[PetConst.SKIN] = skin;
        dataJson[PetConst.GENERATION] = Generation;
        Hashtable blood = new Hashtable();
        blood[PetConst.HUNXUE] = hunXue;
        blood[PetConst.CHUNZHONG] = chunZhong;
        dataJson[PetConst.BLOOD_LINE_DATA] = blood;
        table[PetConst.DATA_JSON] = dataJson;
        return table;
    }
    #endregion

    public override string ToString()
    {
        return CommonUtils.BuildString("[PetData] id:", m_PetId, ", user:", m_UserId, ", type:", m_PetType,
            ", name:", m_NickName, ", lv:", level, ", sex:", Sex, ", store:", store,
            ", eat:", m_eat, ", drink:", m_drink, ", clean:", m_clean, ", emotion:", m_emotion, ", health:", m_health,
            ", sick:", m_IsSick, ", adopt:", m_AdoptUserId);
    }
}
