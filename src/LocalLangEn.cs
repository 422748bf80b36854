public partial class LocalLang
{


    public partial struct TRADE
    {
		/// <summary>
		/// Each getter calls LangMgr.GetMsgContent on every read, passing a key string equal to the
		/// property name. Nothing is stored in the struct.
		/// </summary>
		public static string TRADE_CANT_TRADE
        {
            get
            {
                return Com.Zalsafen.Common.Manager.LangMgr.GetMsgContent("TRADE_CANT_TRADE");
            }
        }

		/// <summary>
		/// The key is a literal string, so renaming the property leaves the lookup key unchanged;
		/// the two must be edited together.
		/// </summary>
		public static string MAX_TRADE_CNT
        {
            get
            {
                return Com.Zalsafen.Common.Manager.LangMgr.GetMsgContent("MAX_TRADE_CNT");
            }
        }

		/// <summary>
		/// The returned text comes straight from GetMsgContent with no formatting applied here.
		/// </summary>
		public static string NO_GAME_MONEY_TIMES
        {
            get
            {
                return Com.Zalsafen.Common.Manager.LangMgr.GetMsgContent("NO_GAME_MONEY_TIMES");
            }
        }


    }
	/// <summary>
	/// DONATE has no instance fields, and callers reach its text through the type name, for example
	/// LocalLang.DONATE.BTN_DONATE.
	/// </summary>
	public struct DONATE
    {
        public static string BTN_DONATE
        {
            get
            {
                return Com.Zalsafen.Common.Manager.LangMgr.GetMsgContent("BTN_DONATE");
            }
        }
        /// <summary>
        /// The lookup repeats on every access, so callers reading this in a loop pay for one
        /// GetMsgContent call per read.
        /// </summary>
        public static string DONATE_PET
        {
            get
            {
                return Com.Zalsafen.Common.Manager.LangMgr.GetMsgContent("DONATE_PET");
            }
        }
        public static string CANNOT_DONATE_PET
        {
            get
            {
                return Com.Zalsafen.Common.Manager.LangMgr.GetMsgContent("CANNOT_DONATE_PET");
            }
        }
        public static string CANNOT_OPEN_DONATE
        {
            get
            {
                return Com.Zalsafen.Common.Manager.LangMgr.GetMsgContent("CANNOT_OPEN_DONATE");
            }
        }
        public static string CHOOSE_DONATE_JOB
        {
            get
            {
                return Com.Zalsafen.Common.Manager.LangMgr.GetMsgContent("CHOOSE_DONATE_JOB");
            }
        }
        public static string GET_PET_BLESSING
        {
            get
            {
                return Com.Zalsafen.Common.Manager.LangMgr.GetMsgContent("GET_PET_BLESSING");
            }
        }
        /// <summary>
        /// Keyed "DONATE_PET_CONFIRM". As elsewhere here, the string literal, not the property
        /// name, is what reaches GetMsgContent.
        /// </summary>
        public static string DONATE_PET_CONFIRM
        {
            get
            {
                return Com.Zalsafen.Common.Manager.LangMgr.GetMsgContent("DONATE_PET_CONFIRM");
            }
        }
        public static string DONATE_PET_SUCCESS
        {
            get
            {
                return Com.Zalsafen.Common.Manager.LangMgr.GetMsgContent("DONATE_PET_SUCCESS");
            }
        }
        /// <summary>
        /// Keyed "COMPOUND_FEE". The text is returned unformatted, so any values shown with it are
        /// combined by the caller.
        /// </summary>
        public static string COMPOUND_FEE
        {
            get
            {
                return Com.Zalsafen.Common.Manager.LangMgr.GetMsgContent("COMPOUND_FEE");
            }
        }
        public static string BTN_COMPOUND
        {
            get
            {
                return Com.Zalsafen.Common.Manager.LangMgr.GetMsgContent("BTN_COMPOUND");
            }
        }
        public static string BLESSING_INTRO
        {
            get
            {
                return Com.Zalsafen.Common.Manager.LangMgr.GetMsgContent("BLESSING_INTRO");
            }
        }
        public static string BLESSING_REACH_MAX_STAGE
        {
            get
            {
                return Com.Zalsafen.Common.Manager.LangMgr.GetMsgContent("BLESSING_REACH_MAX_STAGE");
            }
        }
        /// <summary>
        /// Keyed "BLESSING_SUCC_COMPOUND", which matches the property name, following the same
        /// convention as the other getters.
        /// </summary>
        public static string BLESSING_SUCC_COMPOUND
        {
            get
            {
                return Com.Zalsafen.Common.Manager.LangMgr.GetMsgContent("BLESSING_SUCC_COMPOUND");
            }
        }
        public static string PLEASE_CHOOSE_A_JOB
        {
            get
            {
                return Com.Zalsafen.Common.Manager.LangMgr.GetMsgContent("PLEASE_CHOOSE_A_JOB");
            }
        }
        public static string BLESSING_NOT_ENOUGH
        {
            get
            {
                return Com.Zalsafen.Common.Manager.LangMgr.GetMsgContent("BLESSING_NOT_ENOUGH");
            }
        }
        /// <summary>
        /// Keyed "COMPOUND_CONFIRM_TIPS". Adding a new entry means copying this getter shape and
        /// passing the new property's name as the key.
        /// </summary>
        public static string COMPOUND_CONFIRM_TIPS
        {
            get
            {
                return Com.Zalsafen.Common.Manager.LangMgr.GetMsgContent("COMPOUND_CONFIRM_TIPS");
            }
        }
    }
}
