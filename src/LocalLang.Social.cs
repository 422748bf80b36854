/*
 * Supplies localized display text for social ties, rewards, invitations, accounts, pets, scenes
 * and tasks, as static members of the partial LocalLang class. Each getter passes one fixed key,
 * spelled exactly like its property name, to LangMgr.GetMsgContent and returns what comes back.
 * Nothing is cached or stored here, so every read is a fresh lookup that reflects whatever LangMgr
 * holds at that moment. The result for an unknown key is whatever LangMgr returns. FIND_LEVEL is
 * the only member that builds its key, folding any level into a cycle of six numbered keys.
 */
using Com.Zalsafen.Common.Manager;

public partial class LocalLang
{
    #region 다국어 언어 획득
    /// <summary>
    /// 찾기의 대응되는 텍스트를 획득하다
    /// </summary>
    public static string FIND_LEVEL(int level)
    {
        // Folds level into 1 to 6 before appending it to the key: level 1 gives FIND_LEVEL_1, 6
        // gives FIND_LEVEL_6, 7 wraps to FIND_LEVEL_1 and 14 gives FIND_LEVEL_2. C# % keeps the
        // sign of the left operand, so level 0 gives FIND_LEVEL_0 and level -4 gives (-5 % 6) + 1
        // = -4. Inputs below 1 therefore produce keys outside 1 to 6, and the text returned for
        // them depends on LangMgr.
        return LangMgr.GetMsgContent("FIND_LEVEL_" + ((level - 1) % 6 + 1));
    }

    /// <summary>
    /// 닫기
    /// </summary>
    public static string CLOSE
    {
        // Like every getter below, this one asks LangMgr on each read rather than keeping the
        // string. A caller that stores the result keeps the text as it was at the moment of that
        // read.
        get { return LangMgr.GetMsgContent("CLOSE"); }
    }

    /// <summary>
    /// 나를추구한다(승급)상단신청텍스트
    /// </summary>
    public static string TO_BE_LOVING_HINT
    {
        // TO_BE_LOVING_HINT, TO_BE_LOVER_HINT and TO_BE_FOUNDATION_FRIEND_HINT are three separate
        // keys, so each text can change in the language data without touching the others.
        get { return LangMgr.GetMsgContent("TO_BE_LOVING_HINT"); }
    }

    /// <summary>
    /// 홍보
    /// </summary>
    public static string ADVERTISENT
    {
        // The key is passed with the spelling ADVERTISENT and must match the language data
        // character for character. Changing it here alone would change which entry is looked up.
        get { return LangMgr.GetMsgContent("ADVERTISENT"); }
    }


    /// <summary>
    /// 나를추구한다(초월)상단신청텍스트
    /// </summary>
    public static string TO_BE_LOVER_HINT
    {
        get { return LangMgr.GetMsgContent("TO_BE_LOVER_HINT"); }
    }

    /// <summary>
    /// 정혼
    /// </summary>
    public static string MARRY
    {
        // MARRY and SWEAR are short labels read from their own keys, separate from the longer
        // _HINT keys beside them.
        get { return LangMgr.GetMsgContent("MARRY"); }
    }

    /// <summary>
    /// 나를추구한다(결기)상단신청텍스트
    /// </summary>
    public static string TO_BE_FOUNDATION_FRIEND_HINT
    {
        get { return LangMgr.GetMsgContent("TO_BE_FOUNDATION_FRIEND_HINT"); }
    }

    /// <summary>
    /// 동생을 맺는다
    /// </summary>
    public static string SWEAR
    {
        get { return LangMgr.GetMsgContent("SWEAR"); }
    }

    /// <summary>
    /// 승급신청서중복
    /// </summary>
    public static string GB_REPEAT_HINT
    {
        // GB_REPEAT_HINT, TGB_REPEAT_HINT, QH_REPEAT_HINT and TQH_REPEAT_HINT form a group of four
        // keys read the same way. Each needs its own entry in the language data.
        get { return LangMgr.GetMsgContent("GB_REPEAT_HINT"); }
    }

    /// <summary>
    /// 초월신청서중복
    /// </summary>
    public static string TGB_REPEAT_HINT
    {
        get { return LangMgr.GetMsgContent("TGB_REPEAT_HINT"); }
    }

    /// <summary>
    /// 결기신청서중복
    /// </summary>
    public static string QH_REPEAT_HINT
    {
        get { return LangMgr.GetMsgContent("QH_REPEAT_HINT"); }
    }

    /// <summary>
    /// 정혼신청서중복
    /// </summary>
    public static string TQH_REPEAT_HINT
    {
        get { return LangMgr.GetMsgContent("TQH_REPEAT_HINT"); }
    }

    /// <summary>
    /// 정혼은 동성을 지원하지 않는다
    /// </summary>
    public static string TQH_SAME_SEX_REPEAT_HINT
    {
        // TQH_SAME_SEX_REPEAT_HINT and QH_SAME_SEX_REPEAT_HINT share the REPEAT_HINT suffix but
        // are distinct keys from the plain repeat hints above. This class makes no choice between
        // them.
        get { return LangMgr.GetMsgContent("TQH_SAME_SEX_REPEAT_HINT"); }
    }

    /// <summary>
    /// 결기는 동성을 지원하지 않는다
    /// </summary>
    public static string QH_SAME_SEX_REPEAT_HINT
    {
        get { return LangMgr.GetMsgContent("QH_SAME_SEX_REPEAT_HINT"); }
    }
    /// <summary>
    /// 마이페이지카드제목
    /// </summary>
    public static string SELF_INFO
    {
        get { return LangMgr.GetMsgContent("SELF_INFO"); }
    }
    /// <summary>
    /// Getters without a summary, such as this one, follow the same pattern: one fixed key and one
    /// lookup per read.
    /// </summary>
    public static string PET_INTER
    {
        get { return LangMgr.GetMsgContent("PET_INTER"); }
    }
    /// <summary>
    /// 적다첨부가족
    /// </summary>
    public static string LACK_SEL_PET
    {
        get { return LangMgr.GetMsgContent("LACK_SEL_PET"); }
    }
    /// <summary>
    /// 적다활성음(어음적인개수)
    /// </summary>
    public static string LACK_ACTIVE_SOUND
    {
        // No argument reaches GetMsgContent, so any count these LACK_ACTIVE texts show must
        // already be in the stored text or be inserted by the caller.
        get { return LangMgr.GetMsgContent("LACK_ACTIVE_SOUND"); }
    }
    /// <summary>
    /// 적다활성조형(제스처적인개수)
    /// </summary>
    public static string LACK_ACTIVE_GESTURE
    {
        get { return LangMgr.GetMsgContent("LACK_ACTIVE_GESTURE"); }
    }
    /// <summary>
    /// 찾기실패
    /// </summary>
    public static string FIND_FAIL
    {
        get { return LangMgr.GetMsgContent("FIND_FAIL"); }
    }
    /// <summary>
    /// 수확실패
    /// </summary>
    public static string HARVEST_FAIL
    {
        // HARVEST_FAIL and HARVEST_BY_OTHER are separate keys, so a caller can show a distinct
        // message for each outcome. The choice between them is made outside this class.
        get { return LangMgr.GetMsgContent("HARVEST_FAIL"); }
    }
    /// <summary>
    /// 타인에게뺏다수확
    /// </summary>
    public static string HARVEST_BY_OTHER
    {
        get { return LangMgr.GetMsgContent("HARVEST_BY_OTHER"); }
    }
    /// <summary>
    /// 보수실패
    /// </summary>
    public static string REPARE_FAIL
    {
        // REPARE_FAIL and REPARE_TIPS both use the REPARE_ spelling in their keys. That spelling
        // has to stay in step with the language data for the lookup to keep resolving.
        get { return LangMgr.GetMsgContent("REPARE_FAIL"); }
    }
    public static string REPARE_TIPS
    {
        get { return LangMgr.GetMsgContent("REPARE_TIPS"); }
    }
    /// <summary>
    /// 서로상호작용실패단일
    /// </summary>
    public static string INTER_LEVEL_LIMIT_SINGLE_HINT
    {
        // INTER_LEVEL_LIMIT_SINGLE_HINT and INTER_LEVEL_LIMIT_DOUBLE_HINT are two keys. Nothing
        // here checks a level; it only returns text.
        get { return LangMgr.GetMsgContent("INTER_LEVEL_LIMIT_SINGLE_HINT"); }
    }
    /// <summary>
    /// 서로상호작용실패이중
    /// </summary>
    public static string INTER_LEVEL_LIMIT_DOUBLE_HINT
    {
        get { return LangMgr.GetMsgContent("INTER_LEVEL_LIMIT_DOUBLE_HINT"); }
    }
    /// <summary>
    /// 베이비발급으로진입요청제목
    /// </summary>
    public static string REQUEST_BABY_BIRTH_TITLE
    {
        // The baby-birth keys here (REQUEST_BABY_BIRTH_TITLE, SELECT_BIRTH_ALLOCATION,
        // BABY_BIRTH_DESC) are independent lookups. They can be shown together or alone in any
        // order.
        get { return LangMgr.GetMsgContent("REQUEST_BABY_BIRTH_TITLE"); }
    }
    /// <summary>
    /// 베이비발급배치선택
    /// </summary>
    public static string SELECT_BIRTH_ALLOCATION
    {
        get { return LangMgr.GetMsgContent("SELECT_BIRTH_ALLOCATION"); }
    }
    /// <summary>
    /// 먼저자신의
    /// </summary>
    public static string THEIR_PRIORITY
    {
        // THEIR_PRIORITY and OTHER_PRIORITY are a pair of option labels with separate keys. Which
        // one is selected is decided by the caller.
        get { return LangMgr.GetMsgContent("THEIR_PRIORITY"); }
    }
    /// <summary>
    /// 먼저타인의
    /// </summary>
    public static string OTHER_PRIORITY
    {
        get { return LangMgr.GetMsgContent("OTHER_PRIORITY"); }
    }
    /// <summary>
    /// 베이비발급배치설명
    /// </summary>
    public static string BABY_BIRTH_DESC
    {
        get { return LangMgr.GetMsgContent("BABY_BIRTH_DESC"); }
    }
    /// <summary>
    /// 보내다
    /// </summary>
    public static string SEND
    {
        // SEND and SEND_OUT carry the same summary but read different keys, so they may return
        // different text. Choose by key, not by summary.
        get { return LangMgr.GetMsgContent("SEND"); }
    }
    /// <summary>
    /// 순위보드
    /// </summary>
    public static string PAI_HANG_BANG
    {
        // The key PAI_HANG_BANG is used as it stands and must match the language data exactly.
        get { return LangMgr.GetMsgContent("PAI_HANG_BANG"); }
    }
    /// <summary>
    /// 가장좋은성적
    /// </summary>
    public static string BEST_SCORE
    {
        get { return LangMgr.GetMsgContent("BEST_SCORE"); }
    }
    /// <summary>
    /// 100위 밖의 순위
    /// </summary>
    public static string MY_RANK_AFTER_100
    {
        // MY_RANK_AFTER_100 and MY_RANK are separate texts. No rank value is compared here, so the
        // threshold in the name is enforced only by whoever picks between them.
        get { return LangMgr.GetMsgContent("MY_RANK_AFTER_100"); }
    }
    /// <summary>
    /// 자신의순위
    /// </summary>
    public static string MY_RANK
    {
        get { return LangMgr.GetMsgContent("MY_RANK"); }
    }
    /// <summary>
    /// 개시버튼텍스트
    /// </summary>
    public static string START
    {
        get { return LangMgr.GetMsgContent("START"); }
    }
    public static string POOR_HEART
    {
        // POOR_HEART has no summary and is read from the key of the same name.
        get { return LangMgr.GetMsgContent("POOR_HEART"); }
    }
    /// <summary>
    /// 힘이모자라다
    /// </summary>
    public static string INTER_LACK_POWER
    {
        get { return LangMgr.GetMsgContent("INTER_LACK_POWER"); }
    }
    /// <summary>
    /// XXOO 성공시경과
    /// </summary>
    public static string XXOO_SUCC_HINT
    {
        // XXOO_SUCC_HINT and XXOO_FAIL_HINT are a success and failure pair. The caller decides
        // which to show from its own result.
        get { return LangMgr.GetMsgContent("XXOO_SUCC_HINT"); }
    }
    /// <summary>
    /// XXOO 실패시경과
    /// </summary>
    public static string XXOO_FAIL_HINT
    {
        get { return LangMgr.GetMsgContent("XXOO_FAIL_HINT"); }
    }
    /// <summary>
    /// 축하합니다
    /// </summary>
    public static string CONGRATULATION
    {
        // CONGRATULATION and CONGRATULATION_UPGRADE are separate keys. RECHARGE_AWARDS further
        // down shares CONGRATULATION's summary but reads its own key.
        get { return LangMgr.GetMsgContent("CONGRATULATION"); }
    }
    /// <summary>
    /// 축하합니다 승급
    /// </summary>
    public static string CONGRATULATION_UPGRADE
    {
        get { return LangMgr.GetMsgContent("CONGRATULATION_UPGRADE"); }
    }
    /// <summary>
    /// 두아이설정
    /// </summary>
    public static string SLT_BABY_TWO
    {
        // SLT_BABY_TWO, SLT_BABY_TWO_TA, SLT_BABY_ONE, SLT_BABY_ONE_TA and SLT_BABY_ONE_END are
        // five distinct keys. The _TA and _END suffixes are part of the key and cannot be dropped.
        get { return LangMgr.GetMsgContent("SLT_BABY_TWO"); }
    }
    /// <summary>
    /// 두아이설정타인
    /// </summary>
    public static string SLT_BABY_TWO_TA
    {
        get { return LangMgr.GetMsgContent("SLT_BABY_TWO_TA"); }
    }
    /// <summary>
    /// 단일아이설정
    /// </summary>
    public static string SLT_BABY_ONE
    {
        get { return LangMgr.GetMsgContent("SLT_BABY_ONE"); }
    }
    /// <summary>
    /// 단일아이설정타인
    /// </summary>
    public static string SLT_BABY_ONE_TA
    {
        get { return LangMgr.GetMsgContent("SLT_BABY_ONE_TA"); }
    }
    /// <summary>
    /// 단일아이설정마지막
    /// </summary>
    public static string SLT_BABY_ONE_END
    {
        get { return LangMgr.GetMsgContent("SLT_BABY_ONE_END"); }
    }
    /// <summary>
    /// 탄생요청실패
    /// </summary>
    public static string BIRTH_FAIL
    {
        get { return LangMgr.GetMsgContent("BIRTH_FAIL"); }
    }
    public static string READY_TO_BIRTH
    {
        // READY_TO_BIRTH and NO_LOVER_NO_BIRTH have no summary. Each returns the entry stored
        // under its own name.
        get { return LangMgr.GetMsgContent("READY_TO_BIRTH"); }
    }
    public static string NO_LOVER_NO_BIRTH
    {
        get { return LangMgr.GetMsgContent("NO_LOVER_NO_BIRTH"); }
    }
    /// <summary>
    /// 보내다
    /// </summary>
    public static string SEND_OUT
    {
        get { return LangMgr.GetMsgContent("SEND_OUT"); }
    }
    /// <summary>
    /// 적절한도
    /// </summary>
    public static string MIXED_DEGREE
    {
        // MIXED_DEGREE, NAME_DES and NEW_NAME are plain labels. No name value or degree value
        // passes through this class.
        get { return LangMgr.GetMsgContent("MIXED_DEGREE"); }
    }
    /// <summary>
    /// 이름설명
    /// </summary>
    public static string NAME_DES
    {
        get { return LangMgr.GetMsgContent("NAME_DES"); }
    }
    /// <summary>
    /// 새로운이름
    /// </summary>
    public static string NEW_NAME
    {
        get { return LangMgr.GetMsgContent("NEW_NAME"); }
    }
    /// <summary>
    /// 내블랙리스트
    /// </summary>
    public static string IN_BLACK
    {
        // IN_BLACK, IN_BLACKED, TO_BLACKED and, further down, BLACK_LIST are four separate
        // blacklist keys that differ only slightly. Confusing them changes the text shown but
        // raises no error here.
        get { return LangMgr.GetMsgContent("IN_BLACK"); }
    }
    /// <summary>
    /// 블랙리스트에 추가되었다
    /// </summary>
    public static string IN_BLACKED
    {
        get { return LangMgr.GetMsgContent("IN_BLACKED"); }
    }
    /// <summary>
    /// 삭제
    /// </summary>
    public static string DEL
    {
        get { return LangMgr.GetMsgContent("DEL"); }
    }
    /// <summary>
    /// 블랙리스트로들어가다
    /// </summary>
    public static string TO_BLACKED
    {
        get { return LangMgr.GetMsgContent("TO_BLACKED"); }
    }
    /// <summary>
    /// 서로시청한다
    /// </summary>
    public static string VIEW
    {
        get { return LangMgr.GetMsgContent("VIEW"); }
    }
    /// <summary>
    /// 남은수상적인횟수
    /// </summary>
    public static string LEFT_AWARD_TIMES
    {
        // LEFT_AWARD_TIMES takes no count argument, so the number of remaining times is not
        // formatted by this getter.
        get { return LangMgr.GetMsgContent("LEFT_AWARD_TIMES"); }
    }
    public static string AWARD_TITLE
    {
        get { return LangMgr.GetMsgContent("AWARD_TITLE"); }
    }
    /// <summary>
    /// 초대
    /// </summary>
    public static string INVITE_FRIEND
    {
        get { return LangMgr.GetMsgContent("INVITE_FRIEND"); }
    }
    /// <summary>
    /// 축하합니다
    /// </summary>
    public static string RECHARGE_AWARDS
    {
        // RECHARGE_AWARDS has the same summary as CONGRATULATION but its own key, so the two texts
        // can differ.
        get { return LangMgr.GetMsgContent("RECHARGE_AWARDS"); }
    }
    /// <summary>
    /// 첫전하
    /// </summary>
    public static string FIRST_CHARGE_BIG_GIFT_PACKAGE
    {
        // FIRST_CHARGE_BIG_GIFT_PACKAGE, FIRST_CHARGE_GIVE_BIG_GIFT and FIRST_CHARGE_PRIZE are
        // three first-charge keys. Each is looked up independently.
        get { return LangMgr.GetMsgContent("FIRST_CHARGE_BIG_GIFT_PACKAGE"); }
    }
    /// <summary>
    /// 첫번째전기
    /// </summary>
    public static string FIRST_CHARGE_GIVE_BIG_GIFT
    {
        get { return LangMgr.GetMsgContent("FIRST_CHARGE_GIVE_BIG_GIFT"); }
    }
    /// <summary>
    /// 첫번째완전히별빛상자에게보내다
    /// </summary>
    public static string FIRST_CHARGE_PRIZE
    {
        get { return LangMgr.GetMsgContent("FIRST_CHARGE_PRIZE"); }
    }
    public static string QUICK_RECHARGE
    {
        // QUICK_RECHARGE has no summary and reads its key directly.
        get { return LangMgr.GetMsgContent("QUICK_RECHARGE"); }
    }
    /// <summary>
    /// 친구 초대하 카드한다
    /// </summary>
    public static string INVITE_FRD_EARN_CARDS
    {
        get { return LangMgr.GetMsgContent("INVITE_FRD_EARN_CARDS"); }
    }
    /// <summary>
    /// 초대보수서중요하게소개하다
    /// </summary>
    public static string INVITE_INTRODUCE
    {
        get { return LangMgr.GetMsgContent("INVITE_INTRODUCE"); }
    }
    /// <summary>
    /// 초대의계정
    /// </summary>
    public static string INPUT_INVITED_PERSON_ACCOUNT
    {
        // INPUT_INVITED_PERSON_ACCOUNT and INPUT_INVITED_PERSON_PLAT_ID_QQ are alternative input
        // prompts with separate keys. The caller picks one; neither validates what the user types.
        get { return LangMgr.GetMsgContent("INPUT_INVITED_PERSON_ACCOUNT"); }
    }
    /// <summary>
    /// 초대의계정하QQ
    /// </summary>
    public static string INPUT_INVITED_PERSON_PLAT_ID_QQ
    {
        get { return LangMgr.GetMsgContent("INPUT_INVITED_PERSON_PLAT_ID_QQ"); }
    }
    /// <summary>
    /// 월간출석보수
    /// </summary>
    public static string MONTH_AWARD_TITLE
    {
        // MONTH_AWARD_TITLE, MONTH_CONTINUOUS_DAYS and CONTINUOUS_DAYS are separate sign-in texts.
        // The day counts they may mention are not supplied here.
        get { return LangMgr.GetMsgContent("MONTH_AWARD_TITLE"); }
    }
    /// <summary>
    /// 매월출석설명
    /// </summary>
    public static string MONTH_CONTINUOUS_DAYS
    {
        get { return LangMgr.GetMsgContent("MONTH_CONTINUOUS_DAYS"); }
    }
    /// <summary>
    /// 연출설명
    /// </summary>
    public static string CONTINUOUS_DAYS
    {
        get { return LangMgr.GetMsgContent("CONTINUOUS_DAYS"); }
    }
    /// <summary>
    /// 출석시경과
    /// </summary>
    public static string TIP_GET_LOGIN_AWARDS
    {
        // TIP_GET_LOGIN_AWARDS and TIP_GET_CHARGE_AWARDS differ only in their middle word. Each
        // maps to its own entry.
        get { return LangMgr.GetMsgContent("TIP_GET_LOGIN_AWARDS"); }
    }
    /// <summary>
    /// 전기시경과
    /// </summary>
    public static string TIP_GET_CHARGE_AWARDS
    {
        get { return LangMgr.GetMsgContent("TIP_GET_CHARGE_AWARDS"); }
    }
    /// <summary>
    /// 쿠키를구입하다시겠는가?
    /// </summary>
    public static string BUY_COOKY_HINT
    {
        // The key BUY_COOKY_HINT is used with this exact spelling.
        get { return LangMgr.GetMsgContent("BUY_COOKY_HINT"); }
    }
    public static string INPUT_VALID_ACCONT
    {
        // INPUT_VALID_ACCONT, AWARD_LEVEL and SUPER_AWARD_CONDITION have no summary. The first key
        // keeps the spelling ACCONT, which must match the language data.
        get { return LangMgr.GetMsgContent("INPUT_VALID_ACCONT"); }
    }
    public static string AWARD_LEVEL
    {
        get { return LangMgr.GetMsgContent("AWARD_LEVEL"); }
    }
    public static string SUPER_AWARD_CONDITION
    {
        get { return LangMgr.GetMsgContent("SUPER_AWARD_CONDITION"); }
    }
    /// <summary>
    /// 온라인
    /// </summary>
    public static string WORLD
    {
        // WORLD is read from a key unrelated to its summary's wording. Go by the key when locating
        // the entry.
        get { return LangMgr.GetMsgContent("WORLD"); }
    }
    /// <summary>
    /// 블랙리스트
    /// </summary>
    public static string BLACK_LIST
    {
        get { return LangMgr.GetMsgContent("BLACK_LIST"); }
    }
    /// <summary>
    /// 초대성공
    /// </summary>
    public static string INVITE_SUCESS
    {
        // INVITE_SUCESS and INVITE_USER_NOT_EXITS keep these spellings in their keys. The invite
        // result keys that follow are separate lookups.
        get { return LangMgr.GetMsgContent("INVITE_SUCESS"); }
    }
    /// <summary>
    /// 초대인원불이존하지 않다
    /// </summary>
    public static string INVITE_USER_NOT_EXITS
    {
        get { return LangMgr.GetMsgContent("INVITE_USER_NOT_EXITS"); }
    }
    /// <summary>
    /// 초대이하이미있다초대되었다
    /// </summary>
    public static string INVITE_INVITED
    {
        get { return LangMgr.GetMsgContent("INVITE_INVITED"); }
    }
    /// <summary>
    /// 초대할수없다대영구계정진행
    /// </summary>
    public static string INVITE_OLD_USER
    {
        // INVITE_OLD_USER and INVITE_USED_MACHINE are separate refusal texts. The conditions they
        // describe are not checked in this class.
        get { return LangMgr.GetMsgContent("INVITE_OLD_USER"); }
    }
    /// <summary>
    /// 초대할수없다초대이하가 이미로그인계정을이용하 동시에 초대초대이하이미초대다른새계정하개인데이터
    /// </summary>
    public static string INVITE_USED_MACHINE
    {
        get { return LangMgr.GetMsgContent("INVITE_USED_MACHINE"); }
    }
    /// <summary>
    /// 완료
    /// </summary>
    public static string COMPLETED
    {
        // COMPLETED and NOT_COMPLETED are a pair of status labels. The caller decides which
        // applies.
        get { return LangMgr.GetMsgContent("COMPLETED"); }
    }
    /// <summary>
    /// 미완료
    /// </summary>
    public static string NOT_COMPLETED
    {
        get { return LangMgr.GetMsgContent("NOT_COMPLETED"); }
    }
    /// <summary>
    /// 퀵 입장
    /// </summary>
    public static string QUICK_ENTER
    {
        // QUICK_ENTER, SELECT_SCENE, JUMP_TO and SELECT_SCENE_HINT are scene-related labels.
        // SELECT_SCENE_HINT is a separate key from SELECT_SCENE, not a suffix added at runtime.
        get { return LangMgr.GetMsgContent("QUICK_ENTER"); }
    }
    /// <summary>
    /// 장면 선택
    /// </summary>
    public static string SELECT_SCENE
    {
        get { return LangMgr.GetMsgContent("SELECT_SCENE"); }
    }
    /// <summary>
    /// 이동
    /// </summary>
    public static string JUMP_TO
    {
        get { return LangMgr.GetMsgContent("JUMP_TO"); }
    }
    /// <summary>
    /// 장면 선택/행위 서스펜드
    /// </summary>
    public static string SELECT_SCENE_HINT
    {
        get { return LangMgr.GetMsgContent("SELECT_SCENE_HINT"); }
    }
    /// <summary>
    /// 차장 번호
    /// </summary>
    public static string PARK_NUM
    {
        // PARK_NUM through DOWN_STAIR are short action labels. Each is a fixed key with no
        // parameters.
        get { return LangMgr.GetMsgContent("PARK_NUM"); }
    }
    /// <summary>
    /// 훈련
    /// </summary>
    public static string TRAIN
    {
        get { return LangMgr.GetMsgContent("TRAIN"); }
    }
    /// <summary>
    /// 내려
    /// </summary>
    public static string GET_OUT
    {
        get { return LangMgr.GetMsgContent("GET_OUT"); }
    }
    /// <summary>
    /// 들어가
    /// </summary>
    public static string PUT_IN
    {
        get { return LangMgr.GetMsgContent("PUT_IN"); }
    }
    /// <summary>
    /// 위로 올라가
    /// </summary>
    public static string UP_STAIR
    {
        get { return LangMgr.GetMsgContent("UP_STAIR"); }
    }
    /// <summary>
    /// 아래층으로
    /// </summary>
    public static string DOWN_STAIR
    {
        get { return LangMgr.GetMsgContent("DOWN_STAIR"); }
    }
    /// <summary>
    /// 저장 수량
    /// </summary>
    public static string STORAGE_CAPACITY
    {
        // STORAGE_CAPACITY and CARRY_NUM return label text only. No quantities are read or limited
        // here.
        get { return LangMgr.GetMsgContent("STORAGE_CAPACITY"); }
    }
    /// <summary>
    /// 휴대 수량
    /// </summary>
    public static string CARRY_NUM
    {
        get { return LangMgr.GetMsgContent("CARRY_NUM"); }
    }
    /// <summary>
    /// 포기
    /// </summary>
    public static string GIVE_UP
    {
        get { return LangMgr.GetMsgContent("GIVE_UP"); }
    }
    /// <summary>
    /// 저장 설정
    /// </summary>
    public static string SAVE_SET
    {
        // SAVE_SET and SAVE_SET_HINT are distinct keys. The hint is not built by appending to the
        // SAVE_SET text.
        get { return LangMgr.GetMsgContent("SAVE_SET"); }
    }
    /// <summary>
    /// 저장 설정/없음 저장 장식 아이템
    /// </summary>
    public static string SAVE_SET_HINT
    {
        get { return LangMgr.GetMsgContent("SAVE_SET_HINT"); }
    }
    /// <summary>
    /// 주소
    /// </summary>
    public static string ADDRESS
    {
        get { return LangMgr.GetMsgContent("ADDRESS"); }
    }
    /// <summary>
    /// 위치
    /// </summary>
    public static string POSITION
    {
        get { return LangMgr.GetMsgContent("POSITION"); }
    }
    /// <summary>
    /// 공란
    /// </summary>
    public static string IS_NULL
    {
        // IS_NULL is a text key, not a null check. The getter returns whatever LangMgr holds under
        // that name.
        get { return LangMgr.GetMsgContent("IS_NULL"); }
    }

    /// <summary>
    /// 도장
    /// </summary>
    public static string SIGN
    {
        get { return LangMgr.GetMsgContent("SIGN"); }
    }

    /// <summary>
    /// 욕조에서 장식을 변경할 수 없습니다
    /// </summary>
    public static string CANNT_CHANGE_IN_BATH
    {
        // CANNT_CHANGE_IN_BATH keeps the spelling CANNT in its key.
        get { return LangMgr.GetMsgContent("CANNT_CHANGE_IN_BATH"); }
    }
    /// <summary>
    /// HAVE_ONLY_ONE_PET, SICK_TO_PARK and ADOPT_HINT have no summary. Each reads its own key.
    /// </summary>
    public static string HAVE_ONLY_ONE_PET
    {
        get { return LangMgr.GetMsgContent("HAVE_ONLY_ONE_PET"); }
    }
    public static string SICK_TO_PARK
    {
        get { return LangMgr.GetMsgContent("SICK_TO_PARK"); }
    }

    public static string ADOPT_HINT
    {
        get { return LangMgr.GetMsgContent("ADOPT_HINT"); }
    }

    /// <summary>
    /// 설정은 최대 2개 가족
    /// </summary>
    public static string ADOPT_NUM_HINT
    {
        // Any limit this text states lives only in the language data. Nothing here counts or
        // enforces it.
        get { return LangMgr.GetMsgContent("ADOPT_NUM_HINT"); }
    }
    
    /// <summary>
    /// 개
    /// </summary>
    public static string COUNT
    {
        get { return LangMgr.GetMsgContent("COUNT"); }
    }
    public static string DOWN_SHELF
    {
        // DOWN_SHELF, SALED_OUT, SEND_TO_OTHER, LIMIT_FRD and FORBID_CARE are independent keys
        // read the same way.
        get { return LangMgr.GetMsgContent("DOWN_SHELF"); }
    }

    /// <summary>
    /// 매진
    /// </summary>
    public static string SALED_OUT
    {
        get { return LangMgr.GetMsgContent("SALED_OUT"); }
    }
    public static string SEND_TO_OTHER
    {
        get { return LangMgr.GetMsgContent("SEND_TO_OTHER"); }
    }
    public static string LIMIT_FRD
    {
        get { return LangMgr.GetMsgContent("LIMIT_FRD"); }
    }
    public static string FORBID_CARE
    {
        get { return LangMgr.GetMsgContent("FORBID_CARE"); }
    }
    /// <summary>
    /// 제한 없음
    /// </summary>
    public static string NO_LIMIT
    {
        get { return LangMgr.GetMsgContent("NO_LIMIT"); }
    }
    /// <summary>
    /// 계정
    /// </summary>
    public static string ACCOUNT
    {
        // The account and password getters from here on return only prompt and message text. No
        // account name or password passes through them, and none validates input.
        get { return LangMgr.GetMsgContent("ACCOUNT"); }
    }
    /// <summary>
    /// 새로운 비밀번호를 기입
    /// </summary>
    public static string NEW_PSW
    {
        get { return LangMgr.GetMsgContent("NEW_PSW"); }
    }
    /// <summary>
    /// 비밀번호 확인
    /// </summary>
    public static string PSW_REPEAT
    {
        get { return LangMgr.GetMsgContent("PSW_REPEAT"); }
    }
    /// <summary>
    /// 입력 양식 부합 계정 명 및 암호
    /// </summary>
    public static string INPUT_PSW
    {
        get { return LangMgr.GetMsgContent("INPUT_PSW"); }
    }
    /// <summary>
    /// 비밀번호 확인하지 않을 수 있다 공란
    /// </summary>
    public static string CONFIRM_PSW_CANT_BE_NULL
    {
        // CONFIRM_PSW_CANT_BE_NULL and PSW_DIAGREE are messages a caller shows after its own
        // checks. This class performs no comparison.
        get { return LangMgr.GetMsgContent("CONFIRM_PSW_CANT_BE_NULL"); }
    }
    /// <summary>
    /// 두번 비밀번호 하지 않는 일치
    /// </summary>
    public static string PSW_DIAGREE
    {
        get { return LangMgr.GetMsgContent("PSW_DIAGREE"); }
    }
    public static string LIMIT_ACCOUNT
    {
        // LIMIT_ACCOUNT has no summary and reads its key directly.
        get { return LangMgr.GetMsgContent("LIMIT_ACCOUNT"); }
    }

    /// <summary>
    /// 비밀번호 찾기 성공
    /// </summary>
    public static string FIND_SUCCESS_HINT
    {
        get { return LangMgr.GetMsgContent("FIND_SUCCESS_HINT"); }
    }
    /// <summary>
    /// 계정 바인딩
    /// </summary>
    public static string BIND_ACCOUNT
    {
        get { return LangMgr.GetMsgContent("BIND_ACCOUNT"); }
    }
    /// <summary>
    /// 암호
    /// </summary>
    public static string PSW
    {
        get { return LangMgr.GetMsgContent("PSW"); }
    }
    /// <summary>
    /// 입력
    /// </summary>
    public static string INPUT_EMAIL
    {
        get { return LangMgr.GetMsgContent("INPUT_EMAIL"); }
    }
    
    /// <summary>
    /// BIND_SUC and LOGIN_ING have no summary. LOGIN_FAIL between them is a separate key.
    /// </summary>
    public static string BIND_SUC
    {
        get { return LangMgr.GetMsgContent("BIND_SUC"); }
    }
    /// <summary>
    /// 로그인 실패
    /// </summary>
    public static string LOGIN_FAIL
    {
        get { return LangMgr.GetMsgContent("LOGIN_FAIL"); }
    }
    public static string LOGIN_ING
    {
        get { return LangMgr.GetMsgContent("LOGIN_ING"); }
    }
    /// <summary>
    /// 암호자리 수
    /// </summary>
    public static string PSW_LIMIT
    {
        // PSW_LIMIT and ACCOUNT_LIMIT carry the length rules only as text. Checking lengths is not
        // done here.
        get { return LangMgr.GetMsgContent("PSW_LIMIT"); }
    }
    public static string ACCOUNT_LIMIT
    {
        get { return LangMgr.GetMsgContent("ACCOUNT_LIMIT"); }
    }
    /// <summary>
    /// 주임무만들다
    /// </summary>
    public static string TASK_MAIN
    {
        // TASK_MAIN, TASK_BRANCH, TASK_DAILY and TASK_SPECIAL are four category labels with one
        // key each.
        get { return LangMgr.GetMsgContent("TASK_MAIN"); }
    }
    public static string TASK_BRANCH
    {
        get { return LangMgr.GetMsgContent("TASK_BRANCH"); }
    }
    /// <summary>
    /// 일상임무
    /// </summary>
    public static string TASK_DAILY
    {
        get { return LangMgr.GetMsgContent("TASK_DAILY"); }
    }
    public static string TASK_SPECIAL
    {
        get { return LangMgr.GetMsgContent("TASK_SPECIAL"); }
    }
    /// <summary>
    /// 성과 완료
    /// </summary>
    public static string ACHIEVEMENT_HAVE_DONE
    {
        // ACHIEVEMENT_HAVE_DONE and ACHIEVE_HAVE_DONE further down are different keys despite
        // similar names. ACHIEVEMENT_HAVE_REWARD is a third key.
        get { return LangMgr.GetMsgContent("ACHIEVEMENT_HAVE_DONE"); }
    }

    /// <summary>
    /// 성과미에취득
    /// </summary>
    public static string ACHIEVEMENT_HAVE_REWARD
    {
        get { return LangMgr.GetMsgContent("ACHIEVEMENT_HAVE_REWARD"); }
    }
    /// <summary>
    /// 급수
    /// </summary>
    public static string LEVEl
    {
        // The key is passed as LEVEl, with a lowercase final letter, exactly as written. Whether
        // case matters in the lookup is up to LangMgr.
        get { return LangMgr.GetMsgContent("LEVEl"); }
    }  
    /// <summary>
    /// 재화
    /// </summary>
    public static string WEALTH
    {
        get { return LangMgr.GetMsgContent("WEALTH"); }
    }  
    /// <summary>
    /// CARE has no summary. WEALTH and POPULARITY around it are separate label keys.
    /// </summary>
    public static string CARE
    {
        get { return LangMgr.GetMsgContent("CARE"); }
    }  
    /// <summary>
    /// 매력치
    /// </summary>
    public static string POPULARITY
    {
        get { return LangMgr.GetMsgContent("POPULARITY"); }
    }
    public static string FEED_ROBOT_INTRODUCE
    {
        // FEED_ROBOT_INTRODUCE and FEED_ROBOT_NAME form a name and introduction pair. The
        // GUARD_ROBOT keys below follow the same shape.
        get { return LangMgr.GetMsgContent("FEED_ROBOT_INTRODUCE"); }
    }

    public static string FEED_ROBOT_NAME
    {
        get { return LangMgr.GetMsgContent("FEED_ROBOT_NAME"); }
    }

    public static string GUARD_ROBOT_INTRODUCE
    {
        get { return LangMgr.GetMsgContent("GUARD_ROBOT_INTRODUCE"); }
    }

    public static string GUARD_ROBOT_NAME
    {
        get { return LangMgr.GetMsgContent("GUARD_ROBOT_NAME"); }
    }

    public static string AUTO_FEED_FUNC
    {
        // AUTO_FEED_FUNC, AUTO_PICK_UP_EXP, AUTO_PICK_UP_GOLD and DEFEND_STRANGER are separate
        // feature texts. They do not switch any feature on or off.
        get { return LangMgr.GetMsgContent("AUTO_FEED_FUNC"); }
    }
    public static string AUTO_PICK_UP_EXP
    {
        get { return LangMgr.GetMsgContent("AUTO_PICK_UP_EXP"); }
    }
    public static string AUTO_PICK_UP_GOLD
    {
        get { return LangMgr.GetMsgContent("AUTO_PICK_UP_GOLD"); }
    }

    public static string DEFEND_STRANGER
    {
        get { return LangMgr.GetMsgContent("DEFEND_STRANGER"); }
    }
    public static string USE_INTRODUCE
    {
        get { return LangMgr.GetMsgContent("USE_INTRODUCE"); }
    }
    public static string DONT_HAVE_BATTERY
    {
        // DONT_HAVE_BATTERY is only a message. No battery state is read here.
        get { return LangMgr.GetMsgContent("DONT_HAVE_BATTERY"); }
    }
    /// <summary>
    /// 설정성공!
    /// </summary>
    public static string SET_SUCCESS
    {
        // SET_SUCCESS and SET_FAILED are a result pair. The caller picks one from its own outcome.
        get { return LangMgr.GetMsgContent("SET_SUCCESS"); }
    }
    /// <summary>
    /// 설정실패!
    /// </summary>
    public static string SET_FAILED
    {
        get { return LangMgr.GetMsgContent("SET_FAILED"); }
    }
    public static string HAVE_EXPIRED
    {
        // HAVE_EXPIRED, EXPIRE_TIME and NOT_ENOUTH_HOUR return text only. No time is compared, and
        // NOT_ENOUTH_HOUR keeps that spelling in its key.
        get { return LangMgr.GetMsgContent("HAVE_EXPIRED"); }
    }
    public static string EXPIRE_TIME
    {
        get { return LangMgr.GetMsgContent("EXPIRE_TIME"); }
    }
    public static string NOT_ENOUTH_HOUR
    {
        get { return LangMgr.GetMsgContent("NOT_ENOUTH_HOUR"); }
    }
    public static string SEND_HINT
    {
        get { return LangMgr.GetMsgContent("SEND_HINT"); }
    }
    public static string ADOPT_TITLE
    {
        // The ADOPT_ keys from ADOPT_TITLE to ADOPT_NOT_MAIN_PET are independent lookups. No adopt
        // code is read or checked by these getters.
        get { return LangMgr.GetMsgContent("ADOPT_TITLE"); }
    }
    public static string INPUT_ADOPT_CODE
    {
        get { return LangMgr.GetMsgContent("INPUT_ADOPT_CODE"); }
    }
    public static string ADOPT_FAIL
    {
        get { return LangMgr.GetMsgContent("ADOPT_FAIL"); }
    }
    public static string ADOPT_SUC
    {
        get { return LangMgr.GetMsgContent("ADOPT_SUC"); }
    }

    public static string ADOPT_NOT_MAIN_PET
    {
        get { return LangMgr.GetMsgContent("ADOPT_NOT_MAIN_PET"); }
    }

    public static string ACHIEVE_HAVE_DONE
    {
        get { return LangMgr.GetMsgContent("ACHIEVE_HAVE_DONE"); }
    }

    /// <summary>
    /// ACHIEVE_DONE_NOTICE is distinct from ACHIEVE_HAVE_DONE above it.
    /// </summary>
    public static string ACHIEVE_DONE_NOTICE
    {
        get { return LangMgr.GetMsgContent("ACHIEVE_DONE_NOTICE"); }
    }

    public static string EXCEED_DEPOT_LIMIT
    {
        // EXCEED_DEPOT_LIMIT states a limit only in its text. No depot count is examined here.
        get { return LangMgr.GetMsgContent("EXCEED_DEPOT_LIMIT"); }
    }
    /// <summary>
    /// 센터 돌아온다
    /// </summary>
    public static string GET_TO_HOME
    {
        get { return LangMgr.GetMsgContent("GET_TO_HOME"); }
    }
    /// <summary>
    /// GET_TO_HOME_HINT and CANNT_GET_MAIN_PET have no summary. The GET_TO_HOME succeed and fail
    /// keys below are separate entries.
    /// </summary>
    public static string GET_TO_HOME_HINT
    {
        get { return LangMgr.GetMsgContent("GET_TO_HOME_HINT"); }
    }
    public static string CANNT_GET_MAIN_PET
    {
        get { return LangMgr.GetMsgContent("CANNT_GET_MAIN_PET"); }
    }
    /// <summary>
    /// 센터 돌아온다성공
    /// </summary>
    public static string GET_TO_HOME_SUCC
    {
        get { return LangMgr.GetMsgContent("GET_TO_HOME_SUCC"); }
    }
    /// <summary>
    /// 센터 돌아온다실패
    /// </summary>
    public static string GET_TO_HOME_FAIL
    {
        get { return LangMgr.GetMsgContent("GET_TO_HOME_FAIL"); }
    }
    public static string LACK_SLT_DOG
    {
        // LACK_SLT_DOG, SHIT_ALREADY_BACKED, CONFIRM_EXTEND_BAG and NO_ITEM_GOTO_SHOP are fixed
        // keys with no parameters.
        get { return LangMgr.GetMsgContent("LACK_SLT_DOG"); }
    }
    public static string SHIT_ALREADY_BACKED
    {
        get { return LangMgr.GetMsgContent("SHIT_ALREADY_BACKED"); }
    }
    public static string CONFIRM_EXTEND_BAG
    {
        get { return LangMgr.GetMsgContent("CONFIRM_EXTEND_BAG"); }
    }
    public static string NO_ITEM_GOTO_SHOP
    {
        get { return LangMgr.GetMsgContent("NO_ITEM_GOTO_SHOP"); }
    }
    public static string FOOD_POT
    {
        get { return LangMgr.GetMsgContent("FOOD_POT"); }
    }
    /// <summary>
    /// 마실국물
    /// </summary>
    public static string WARTER_POT
    {
        // The key is spelled WARTER_POT and must match the language data as written. FOOD_POT
        // above is its separate counterpart.
        get { return LangMgr.GetMsgContent("WARTER_POT"); }
    }
    /// <summary>
    /// 임무의 설명
    /// </summary>
    public static string TASK_CONTENT
    {
        // TASK_CONTENT, TASK_REWARD and TASK_GOT_AWARDS are section labels. The task details
        // themselves do not pass through this class.
        get { return LangMgr.GetMsgContent("TASK_CONTENT"); }
    }
    /// <summary>
    /// 완료시 보수
    /// </summary>
    public static string TASK_REWARD
    {
        get { return LangMgr.GetMsgContent("TASK_REWARD"); }
    }
    /// <summary>
    /// 당신의 보수
    /// </summary>
    public static string TASK_GOT_AWARDS
    {
        get { return LangMgr.GetMsgContent("TASK_GOT_AWARDS"); }
    }
    #endregion
}
