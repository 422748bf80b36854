/*
 * A lazily created singleton that decides the current weather and applies the matching effect to
 * whichever scene the player is in. Assigning weatherItem runs SetWeatherEffect unless the new
 * item has the same code as the stored one. The effective weather comes from BaseData flags first,
 * then a stored non-sunny value, then the item's code. Each per-weather method picks House,
 * StreetScene or Park from GlobalParameters.CurLocation and does nothing if that instance is null.
 * RequestWoeid builds a location query URL from coordinates and hands it to WeatherLogic.
 */
using System;
using System.Runtime;
using System.Security.Policy;
using Com.Zalsafen.Common.Data;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Data;
using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Tool;
using UnityEngine;
using System.Text;

public class WeatherMgr
{
    private static WeatherMgr _i;
    private WeatherItem _weatherItem;
    /// <summary>
    /// Only SetWeatherEffect assigns this, and only when a BaseData flag is set. Once it holds a
    /// non-sunny value, the currentWeather getter returns it and never reads weatherItem. Nothing
    /// in this class sets it back to SunnyDay.
    /// </summary>
    private WeatherType _currentWeather = WeatherType.SunnyDay;
    private GameObject currentEffect;

    public WeatherMgr()
    {
    }

    public static WeatherMgr i
    {
        get
        {
            // The instance is created and Init is run once, on first access.
            if (_i == null)
            {
                _i = new WeatherMgr();
                _i.Init();
            }

            return _i;
        }
    }

    public WeatherItem weatherItem
    {
        get { return _weatherItem; }
        set
        {
            // A value with the same code as the stored item returns without re-applying effects.
            // The first assignment, a different code, or null stores the value and re-applies.
            if (_weatherItem != null && _weatherItem.Equals(value))
            {
                return;
            }

            _weatherItem = value;
            SetWeatherEffect();
        }
    }

    /// <summary>
    /// Precedence, traced: if _currentWeather is RainyDay, the result is RainyDay. If it is
    /// SunnyDay and the item's code is 14, the result is SnowyDay. If it is SunnyDay and there is
    /// no item, the result is SunnyDay.
    /// </summary>
    private WeatherType currentWeather
    {
        get
        {
            if (_currentWeather != WeatherType.SunnyDay)
            {
                return _currentWeather;
            }

            if (weatherItem != null)
            {
                return weatherItem.ToType;
            }
            else
            {
                return WeatherType.SunnyDay;
            }
        }
        set { _currentWeather = value; }
    }

    private void Init()
    {
    }

    public void SetWeatherEffect()
    {
        // This log runs before the flags are applied, so it shows the weather as it was before
        // this call.
        DebugTool.LogError(new object[]
        {
            "=========================================================================SetWeatherEffect : " +
            currentWeather
        });

        // When more than one flag is set, snow wins over rain and rain wins over cloud.
        if (BaseData.isSnowing)
        {
            currentWeather = WeatherType.SnowyDay;
        }
        else if (BaseData.isRaining)
        {
            currentWeather = WeatherType.RainyDay;
        }
        else if (BaseData.isCloudy)
        {
            currentWeather = WeatherType.CloudyDay;
        }

        // The rainy and snowy handlers pass currentWeather on to the scene; the sunny and cloudy
        // handlers pass nothing.
        switch (currentWeather)
        {
                //切换天气表现
            case WeatherType.SunnyDay:
                SetSunnyDayEffect();
                break;
            case WeatherType.RainyDay:
                SetRainyDayEffect();
                break;
            case WeatherType.CloudyDay:
                SetCloudyDayEffect();            
                break;
            case WeatherType.SnowyDay:
                SetSnowyDayEffect();
                break;
        }
    }

    private void SetSunnyDayEffect()
    {
        // Lobby, Yard, BathRoom and BedRoom all go to House. Locations not named in any branch get
        // no effect.
        if (GlobalParameters.CurLocation == Location.Lobby ||
            GlobalParameters.CurLocation == Location.Yard ||
            GlobalParameters.CurLocation == Location.BathRoom ||
            GlobalParameters.CurLocation == Location.BedRoom)
        {
            if (House.i != null)
            {
                House.i.SetSunnyDayEffect();
            }
        }
        else if (GlobalParameters.CurLocation == Location.Street)
        {
            if (StreetScene.i != null)
            {
                StreetScene.i.SetSunnyDayEffect();
            }
        }
        else if (GlobalParameters.CurLocation == Location.Park)
        {
            if (Park.ins != null)
            {
                Park.ins.SetSunnyDayEffect();
            }
        }
    }

    private void SetRainyDayEffect()
    {
        if (GlobalParameters.CurLocation == Location.Lobby ||
            GlobalParameters.CurLocation == Location.Yard ||
            GlobalParameters.CurLocation == Location.BathRoom ||
            GlobalParameters.CurLocation == Location.BedRoom)
        {
            if (House.i != null)
            {
                House.i.SetRainyDayEffect(currentWeather);
            }
        }
        else if (GlobalParameters.CurLocation == Location.Street)
        {
            if (StreetScene.i != null)
            {
                StreetScene.i.SetRainyDayEffect(currentWeather);
            }
        }
        else if (GlobalParameters.CurLocation == Location.Park)
        {
            if (Park.ins != null)
            {
                Park.ins.SetRainyDayEffect(currentWeather);
            }
        }
    }

    private void SetCloudyDayEffect()
    {
        if (GlobalParameters.CurLocation == Location.Lobby ||
            GlobalParameters.CurLocation == Location.Yard ||
            GlobalParameters.CurLocation == Location.BathRoom ||
            GlobalParameters.CurLocation == Location.BedRoom)
        {
            if (House.i != null)
            {
                House.i.SetCloudyDayEffect();
            }
        }
        else if (GlobalParameters.CurLocation == Location.Street)
        {
            if (StreetScene.i != null)
            {
                StreetScene.i.SetCloudyDayEffect();
            }
        }
        else if (GlobalParameters.CurLocation == Location.Park)
        {
            if (Park.ins != null)
            {
                Park.ins.SetCloudyDayEffect();
            }
        }
    }

    private void SetSnowyDayEffect()
    {
        if (GlobalParameters.CurLocation == Location.Lobby ||
            GlobalParameters.CurLocation == Location.Yard ||
            GlobalParameters.CurLocation == Location.BathRoom ||
            GlobalParameters.CurLocation == Location.BedRoom)
        {
            if (House.i != null)
            {
                House.i.SetSnowyDayEffect(currentWeather);
            }
        }
        else if (GlobalParameters.CurLocation == Location.Street)
        {
            if (StreetScene.i != null)
            {
                StreetScene.i.SetSnowyDayEffect(currentWeather);
            }
        }
        else if (GlobalParameters.CurLocation == Location.Park)
        {
            if (Park.ins != null)
            {
                Park.ins.SetSnowyDayEffect(currentWeather);
            }
        }
    }

    public void RequestWoeid(double geoLat, double geoLng)
    {
        DebugTool.LogError(new object[] {"=================================================== geoLat:" + geoLat + ", geoLng:" + geoLng});

        // During the spring event, a non-sunny effective weather cancels the lookup, so the
        // current weather stays.
        if (BaseData.isActSpring && currentWeather != WeatherType.SunnyDay)
        {
            return;
        }
        DebugTool.LogError(new object[] {"=================================================== geoLat:" + geoLat + ", geoLng:" + geoLng});
        // Coordinates are joined as "lat,lng" using invariant-culture double formatting, and the whole
        // query is URL-escaped as UTF-8 on the next line.
        string location = "SELECT * FROM geo.placefinder WHERE text=\"" + geoLat.ToString(System.Globalization.CultureInfo.InvariantCulture) + "," + geoLng.ToString(System.Globalization.CultureInfo.InvariantCulture) + "\" AND gflags = \"R\"";
        // The escaped query comes after "?q=". Two fixed parameters ask for JSON output with
        // diagnostics turned off.
        string yql = "?q=" + WWW.EscapeURL(location, Encoding.UTF8) + "&format=json&diagnostics=false";
        // The weather service's host is the settings' http server.
        string url = Com.Zalsafen.Common.Manager.YxCfgMgr.i.yxCfgData.httpServer + "v1/public/yql" + yql;

        DebugTool.LogError(new object[] {"===================================================RequestWoeid:" + url});

        // Only the url is set on the DTO from GameTool.GetDto before WeatherLogic.GetMeiod
        // receives it.
        WeatherDto dto = GameTool.GetDto<WeatherDto>();
        dto.url = url;
        GameBridge.logicMgr.GetLogic<WeatherLogic>().GetMeiod(dto);
    }
}
