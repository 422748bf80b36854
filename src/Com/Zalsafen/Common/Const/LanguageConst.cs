/*
 * Language codes as strings: a bare language code, then language_REGION forms joined by an
 * underscore rather than a hyphen, so "zh-CN" equals none of them. Unlike the other const classes
 * here, this one has no base class.
 */
namespace Com.Zalsafen.Common.Const
{
    public class LanguageConst
    {
        public const string LANGUAGE_ZH = "zh";
        public const string LANGUAGE_ZH_CN = "zh_CN";//中文简体
        public const string LANGUAGE_ZH_TW = "zh_TW";//中文繁体
        public const string LANGUAGE_ZH_SG = "zh_SG";//中文(新加坡,马来西亚)

        public const string LANGUAGE_JA = "ja";
        public const string LANGUAGE_JA_JP = "ja_JP";//日语

        public const string LANGUAGE_KO = "ko";
        public const string LANGUAGE_KO_KR = "ko_KR";//朝鲜语(韩国)

        public const string LANGUAGE_EN = "en";
        public const string LANGUAGE_EN_GB = "en_GB";
        public const string LANGUAGE_EN_US = "en_US";

        public const string LANGUAGE_ES_ES = "es_ES";//西班牙语

        public const string LANGUAGE_DE = "de";
        public const string LANGUAGE_DE_DE = "de_DE";//donitsu 语

        public const string LANGUAGE_EN_CA = "en_CA";
    }
}
