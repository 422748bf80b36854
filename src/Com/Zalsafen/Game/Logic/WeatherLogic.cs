/*
 * Fetches the current weather in two chained requests. GetMeiod sends command 10 with
 * CallBackRequestWeiod as its callback, and that callback reads query, results, Result and woeid
 * from the JSON reply. It then builds a forecast URL on the configured HTTP server and sends
 * command 11 through GetWeather, with CallBackRequestWeather as the callback. That last callback
 * parses the XML reply and stores the first condition it finds in WeatherMgr.i.weatherItem.
 */
using UnityEngine;
using System.Xml;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Data;
using Com.Zalsafen.Common.UI;
using Com.Zalsafen.Common.Factory;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Common.Logic;
using Com.Zalsafen.Game.Dto;
using System.Collections;

namespace Com.Zalsafen.Game.Logic
{
    /// <summary>
    /// 天气逻辑类
    /// </summary>
    public class WeatherLogic : ABaseLogic
    {

        public WeatherLogic()
        {

        }

        /// <summary>
        /// 获取meiod
        /// </summary>
        public void GetMeiod(WeatherDto dto)
        {
            dto.cmd = "10";
            dto.msg = "weather";
            // The callback is set here so that the woeid reply continues the chain.
            dto.uiCallback = CallBackRequestWeiod;
            SendHTTPRequest(dto);
        }
        public void CallBackRequestWeiod(BaseDto dto)
        {
            Hashtable query = dto.resposeJSON.GetRecd<Hashtable>("query");
            Hashtable results = Com.Zalsafen.Common.Tool.CommonUtils.GetVal<Hashtable>(query, "results");
            // Without a results table the chain stops and no weather request is sent.
            if (null == results)
            {
                return;
            }
            Hashtable Result = Com.Zalsafen.Common.Tool.CommonUtils.GetVal<Hashtable>(results, "Result");

            string woeid = Com.Zalsafen.Common.Tool.CommonUtils.GetVal<string>(Result, "woeid");
        
            //y获取天气
            string url = Com.Zalsafen.Common.Manager.YxCfgMgr.i.yxCfgData.httpServer + "forecastrss?w=" + woeid + "&u=c";
            // A fresh DTO is used for the second request, so it carries its own URL and callback
            // instead of the first request's.
            WeatherDto _WeatherDto = GameTool.GetDto<WeatherDto>();
            _WeatherDto.url = url;
            _WeatherDto.uiCallback = CallBackRequestWeather;
            GetWeather(_WeatherDto);
        }

        public void CallBackRequestWeather(BaseDto dto)
        {
            // Walks channel, then item, then yweather:condition, and uses only the first
            // condition, returning as soon as it is stored. If none is found, weatherItem keeps
            // its previous value.
            XmlNode[] nodes = XMLFactory.GetChildNodes(dto.resposeJSON.recdStr);
            foreach (XmlNode item in nodes)
            {
                if (item.Name.Equals("channel"))
                {
                    foreach (XmlNode node in item.ChildNodes)
                    {
                        if (node.Name.Equals("item"))
                        {
                            foreach (XmlNode tempNode in node.ChildNodes)
                            {
                                if (tempNode.Name.Equals("yweather:condition"))
                                {
                                    WeatherItem _weatherItem = new WeatherItem();
                                    foreach (XmlAttribute attribute in tempNode.Attributes)
                                    {
                                        string val = attribute.Value;
                                        // Only the text, code and temp attributes are read; code
                                        // and temp are parsed through CommonUtils.ParseInt, and
                                        // any other attribute is ignored.
                                        switch (attribute.Name)
                                        {
                                            case "text":
                                                _weatherItem.desc = val;
                                                break;
                                            case "code":
                                                _weatherItem.code = CommonUtils.ParseInt(val);
                                                break;
                                            case "temp":
                                                _weatherItem.temp = CommonUtils.ParseInt(val);
                                                break;
                                        }
                                    }
                                    WeatherMgr.i.weatherItem = _weatherItem;
                                    return;
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 获取天气
        /// </summary>
        public void GetWeather(WeatherDto dto)
        {
            // GetWeather sets no callback itself, so the caller provides uiCallback, as
            // CallBackRequestWeiod does.
            dto.cmd = "11";
            dto.msg = "weather";
            SendHTTPRequest(dto);
        }
    }
}
