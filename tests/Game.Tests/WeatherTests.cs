using UnityEngine;
using Xunit;

// The weather job: a location goes to the weather service (the settings' host, answered by the
// server stand-in) as the woeid query, its woeid to the forecast, and the house shows the answer.
public class WeatherTests
{
    private static string Effect()
    {
        Transform parent = House.i.weatherEffectParent;
        return parent.childCount == 0 ? null : parent.GetChild(parent.childCount - 1).name;
    }

    [Fact]
    public void HouseShowsTheForecastOfTheLocation()
    {
        GameRun.Player();
        Assert.NotNull(House.i);
        int start = GameRun.Log.Length;

        // Reykjavik: -8 C, snow; Beijing: 6 C, rain.
        WeatherMgr.i.RequestWoeid(64.1, -21.9);
        Assert.True(GameRun.Until(() => WeatherMgr.i.weatherItem != null && WeatherMgr.i.weatherItem.code == 16));
        Assert.Equal(-8, WeatherMgr.i.weatherItem.temp);
        Assert.Equal("Snow", WeatherMgr.i.weatherItem.desc);
        Assert.Equal("Snow_NoSplash_Yard(Clone)", Effect());

        WeatherMgr.i.RequestWoeid(39.9, 116.4);
        Assert.True(GameRun.Until(() => WeatherMgr.i.weatherItem.code == 12));
        Assert.Equal(6, WeatherMgr.i.weatherItem.temp);
        GameRun.Frames(2);
        Assert.Equal("RainWithSplash_Yard(Clone)", Effect());
        Assert.Equal(1, House.i.weatherEffectParent.childCount);

        // A latitude beyond the pole is no place: no woeid, no forecast asked, the rain stays.
        WeatherMgr.i.RequestWoeid(95, 10);
        Assert.True(GameRun.Until(() => GameRun.Log.LastIndexOf("\"count\":0") > start));
        GameRun.Frames(5);
        Assert.Equal(3, GameRun.Log.Substring(start).Split("SendMsg] http://127.0.0.1:18080/forecastrss?w=").Length);
        Assert.Equal(12, WeatherMgr.i.weatherItem.code);
        Assert.Equal("RainWithSplash_Yard(Clone)", Effect());
    }
}
