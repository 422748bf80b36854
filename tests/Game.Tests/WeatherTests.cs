using System;
using Com.Zalsafen.Common.Plat;
using UnityEngine;
using Xunit;

// The weather job: the place that the location service reports (the setting GAME_LOCATION) goes
// from Global's location callback to the weather service (the settings' host, answered by the
// server stand-in) as the woeid query, its woeid to the forecast, and the house shows the answer.
public class WeatherTests
{
    private static string Effect()
    {
        Transform parent = House.i.weatherEffectParent;
        return parent.childCount == 0 ? null : parent.GetChild(parent.childCount - 1).name;
    }

    // The location asked again, as Global does at its start, with the place the setting names.
    private static int Locate(string place)
    {
        Environment.SetEnvironmentVariable("GAME_LOCATION", place);
        int at = GameRun.Log.Length;
        PrisaLin.GetLastLocation((PrisaLin.LastLocationCallbackDelegate)Delegate.CreateDelegate(typeof(PrisaLin.LastLocationCallbackDelegate), Global.i, "LastLocationCall"), null);
        Assert.True(GameRun.Until(() => GameRun.Log.IndexOf("[Global.LastLocationCall]", at) >= 0));
        return at;
    }

    [Fact]
    public void HouseShowsTheForecastOfTheLocation()
    {
        GameRun.Player();
        Assert.NotNull(House.i);
        try
        {
            // Reykjavik: -8 C, snow; Beijing: 6 C, rain.
            Locate("64.1,-21.9");
            Assert.True(GameRun.Until(() => WeatherMgr.i.weatherItem != null && WeatherMgr.i.weatherItem.code == 16));
            Assert.Equal(-8, WeatherMgr.i.weatherItem.temp);
            Assert.Equal("Snow", WeatherMgr.i.weatherItem.desc);
            GameRun.Frames(2);
            Assert.Equal("Snow_NoSplash_Yard(Clone)", Effect());

            Locate("39.9,116.4");
            Assert.True(GameRun.Until(() => WeatherMgr.i.weatherItem.code == 12));
            Assert.Equal(6, WeatherMgr.i.weatherItem.temp);
            GameRun.Frames(2);
            Assert.Equal("RainWithSplash_Yard(Clone)", Effect());
            Assert.Equal(1, House.i.weatherEffectParent.childCount);

            // A fix at 0,0 counts as none: no weather asked, the rain stays.
            int at = Locate("0,0");
            GameRun.Frames(30);
            Assert.DoesNotContain("RequestWoeid:", GameRun.Log.Substring(at));
            Assert.Equal(12, WeatherMgr.i.weatherItem.code);
            Assert.Equal("RainWithSplash_Yard(Clone)", Effect());
        }
        finally
        {
            Environment.SetEnvironmentVariable("GAME_LOCATION", null);
        }
    }
}
