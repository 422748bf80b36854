/*
 * Holds the client configuration as a singleton. Assigning an XML string to xml fills the config
 * data, with each child element's name selecting a field and its "val" attribute giving the value.
 * Element names that are not listed are ignored. Fields absent from the XML keep their earlier
 * values, so assigning xml again merges into the same data object. The constructor is public, so
 * separate instances besides i can also be made.
 */
using UnityEngine;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.Data;
using Com.Zalsafen.Common.Factory;
using System.Xml;
using Com.Zalsafen.Common.Plat;
using Com.Zalsafen.Common.Enum;

namespace Com.Zalsafen.Common.Manager
{
    public class YxCfgMgr
    {
        private static YxCfgMgr _i;
        public static YxCfgMgr i
        {
            get
            {
                if (_i == null)
                {
                    _i = new YxCfgMgr();
                }
                return _i;
            }
        }
        
        private YxCfgData _yxCfgData = new YxCfgData();
        
        public YxCfgData yxCfgData
        {
            get
            {
                return _yxCfgData;
            }
        }

        public YxCfgMgr()
        {
        }
        
        public string xml
        {
            set
            {
                // Makes sure there is a data object before parsing.
                if (_yxCfgData == null)
                {
                    _yxCfgData = new YxCfgData();
                }
                // Empty XML leaves the current configuration unchanged.
                if(CommonUtils.IsEmpty(value)){
                    return;
                }
                XmlNodeList list = XMLFactory.GetChildNodes(value);
                foreach (XmlNode node in list)
                {
                    // A child without a "val" attribute is skipped, because this read applies
                    // to all of them before the switch.
                    if (node.Attributes["val"] == null)
                    {
                        continue;
                    }
                    // Every case reads its value from this attribute text.
                    string playForm = node.Attributes["val"].Value;
                    switch (node.Name)
                    {
                        case "handshake_server":
                            yxCfgData.handShakeServer = playForm;
                            break;

                        case "login_server":
                            yxCfgData.loginServer = playForm;
                            break;

						case "http_server":
							yxCfgData.httpServer = playForm;
							break;

						case "down_server":
							yxCfgData.downServer = playForm;
							break;

						case "cdn_server":
							yxCfgData.cdnServer = playForm;
							break;

						case "pay_server":
							yxCfgData.payServer = playForm;
							break;
						
						case "find_pwd_server":
							yxCfgData.findPwdServer = playForm;
							break;
						
                        case "socket_ip":
                            yxCfgData.socketIP = playForm;
                            break;

                        // An empty port leaves the previous port in place.
                        case "socket_port":
                            string port = playForm;
                            if (!CommonUtils.IsEmpty(port))
                            {
                                yxCfgData.socketPort = CommonUtils.ParseInt(port);
                            }
                            break;
                            
                        case "native_save_folder":
                            yxCfgData.nativeSaveFolder = playForm;
                            break;
                            
                        case "game_id":
                            yxCfgData.gameId = CommonUtils.ParseInt(playForm);
                            break;

                        case "product_id":
                            yxCfgData.productId = playForm;
                            break;

						case "product_id_iphone":
							yxCfgData.productIdIPhone = playForm;
							break;

                        case "gprs_proxy":
                            yxCfgData.gprsProxy = playForm;
                            break;

                        // The code is lowercased before matching, so "JP" selects Lang.JP. A code
                        // not in the list keeps the previous lang while language still stores the
                        // new text.
                        case "language":
                            yxCfgData.language = playForm.ToLower();
                            switch (yxCfgData.language)
                            {
                                case "cn":
                                    yxCfgData.lang = Lang.CN;
                                    break;

                                case "jp":
                                    yxCfgData.lang = Lang.JP;
                                    break;

                                case "tw":
                                    yxCfgData.lang = Lang.TW;
                                    break;

                                case "de":
                                    yxCfgData.lang = Lang.DE;
                                    break;

                                case "en":
                                    yxCfgData.lang = Lang.EN;
                                    break;

                                case "kr":
                                    yxCfgData.lang = Lang.KR;
                                    break;

                                case "us":
                                    yxCfgData.lang = Lang.US;
                                    break;
                            }
                            break;

						case "cash_tag":
							yxCfgData.cashTag = playForm;
							break;

						case "cash_tag_iphone":
							yxCfgData.cashTagIPhone = playForm;
							break;

						case "plat_code":
							yxCfgData.strPlatCode = playForm;
							break;

						case "plat_code_iphone":
							yxCfgData.strPlatCodeIPhone = playForm;
							break;

						case "server_chk_interval":
							yxCfgData.serverNetChkInterval = CommonUtils.ParseInt(playForm);
							break;

						// Keeps the text form and an integer with the dots removed: "1.2.3"
						// becomes 123.
						case "ver":
							yxCfgData.strVer = playForm;
							yxCfgData.intVer = CommonUtils.ParseInt(playForm.Replace(".", string.Empty));
							break;

						case "bone_sub":
							// Parsed with ParseInt16, unlike the other numeric values.
							yxCfgData.intBoneSub = CommonUtils.ParseInt16(playForm);
							break;

						case "about_url":
							yxCfgData.aboutURL = playForm;
							break;

						case "faq_url":
							yxCfgData.faqURL = playForm;
							break;

						case "market_url":
							yxCfgData.marketURL = playForm;
							break;

						case "market_url_iphone":
							yxCfgData.marketURLIPhone = playForm;
							break;
                    }
                }
            }
        }
    }
}
