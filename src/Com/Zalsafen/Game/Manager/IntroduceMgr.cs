/*
 * Supplies the localized title and body text for the introduction screens of the two robot kinds,
 * chosen by E_INTRODUCE_TYPE, through a lazily built shared instance.
 */
using Com.Zalsafen.Common.Tool;

namespace Com.Zalsafen.Game.Manager
{
    public class IntroduceMgr
    {
        private static IntroduceMgr ins;

        /// <summary>
        /// The constructor is public, so instances other than the shared one can be created.
        /// </summary>
        public IntroduceMgr()
        {
        }

        public static IntroduceMgr i
        {
            get
            {
                if( ins == null )
                {
                    ins = new IntroduceMgr();
                }
                return ins;
            }
        }  

        /// <summary>
        /// The title is CommonUtils.BuildString over the robot name, a period and the shared
        /// use-introduction text; E_NONE and any other value give an empty string.
        /// </summary>
        public string GetIntroduceTitle( E_INTRODUCE_TYPE eType )
        {
            string title = string.Empty;
            switch ( eType )
            {
                case E_INTRODUCE_TYPE.E_FEED_ROBOT:
                    title = CommonUtils.BuildString( LocalLang.FEED_ROBOT_NAME, ".", LocalLang.USE_INTRODUCE );
                    break;
                case E_INTRODUCE_TYPE.E_GUARD_ROBOT:
                    title = CommonUtils.BuildString( LocalLang.GUARD_ROBOT_NAME, ".", LocalLang.USE_INTRODUCE );
                    break;
                case E_INTRODUCE_TYPE.E_NONE:
                    break;
                default:
                    break;
            }

            return title;
        }

        /// <summary>
        /// As with the title, any type other than the two robots yields an empty string.
        /// </summary>
        public string GetIntroduceText( E_INTRODUCE_TYPE eType ) 
        {
            string introduce = string.Empty;
            switch ( eType )
            {
                case E_INTRODUCE_TYPE.E_FEED_ROBOT:
                    introduce = LocalLang.FEED_ROBOT_INTRODUCE;
                    break;
                case E_INTRODUCE_TYPE.E_GUARD_ROBOT:
                    introduce = LocalLang.GUARD_ROBOT_INTRODUCE;
                    break;
                case E_INTRODUCE_TYPE.E_NONE:
                    introduce = string.Empty;
                    break;
                default:
                    break;
            }

            return introduce;
        }
    }
}
