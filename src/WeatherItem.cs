/*
 * Holds one weather reading: a numeric code, a temperature and a description. ToType maps the code
 * to a WeatherType. Equality and hashing use the code alone, so readings that differ only in
 * temperature or description count as the same weather.
 */
using Com.Zalsafen.Common.JSON;
using Com.Zalsafen.Common.Tool;
using UnityEngine;

public class WeatherItem
{
    public int code;
    public int temp;
    public string desc;

    /// <summary>
    /// The code is matched against fixed groups for cloudy, rainy and snowy. Any code not listed
    /// falls back to SunnyDay. For example, 44 gives CloudyDay, 46 gives SnowyDay, and 32 gives
    /// SunnyDay. Every read is logged.
    /// </summary>
    public WeatherType ToType
    {
        get
        {
            WeatherType ret = WeatherType.SunnyDay;
            switch (code)
            {
                case 17:
                case 18:
                case 19:
                case 20:
                case 21:
                case 22:
                case 26:
                case 27:
                case 28:
                case 29:
                case 30:
                case 44:
                    ret = WeatherType.CloudyDay;
                    break;

                case 3:
                case 4:
                case 5:
                case 6:
                case 7:
                case 8:
                case 9:
                case 10:
                case 11:
                case 12:
                case 35:
                case 37:
                case 38:
                case 39:
                case 40:
                case 45:
                case 47:
                    ret = WeatherType.RainyDay;
                    break;

                case 13:
                case 14:
                case 15:
                case 16:
                case 41:
                case 42:
                case 43:
                case 46:
                    ret = WeatherType.SnowyDay;
                    break;
            }

            DebugTool.LogError(new object[]{"===================================================WeatherItem type:" + ret});
            return ret;
        }
    }

    public override bool Equals(object obj)
    {
        if (obj == null)
        {
            return false;
        }

        if (obj is WeatherItem)
        {
            // Only code is compared. WeatherMgr's weatherItem setter relies on this to skip
            // re-applying an item with the same code.
            return this.code == ((WeatherItem) obj).code;
        }
        else
        {
            return false;
        }
    }

    public override int GetHashCode()
    {
        // Returning the code keeps hashing consistent with Equals.
        return code;
    }

    public override string ToString()
    {
        return "code:" + code + ", desc:" + desc + ", temp:" + temp;
    }
}
