// Stand-in for the game's server: the outside weather service that the client asks (msg "weather", cmds 10 and 11), answered from the location that the requests carry.
using System;
using System.Globalization;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;

namespace GameServer
{
    public partial class GameData
    {
        private static readonly Regex PlaceText = new Regex("text\\s*=\\s*\"\\s*(-?[0-9.]+)\\s*,\\s*(-?[0-9.]+)\\s*\"");

        private void Weather(JsonObject req, string cmd, JsonObject ret)
        {
            switch (cmd)
            {
                case "10":
                {
                    // The place finder's query: text="lat,lng" gives the place's woeid; a text that
                    // is no place on earth gives no results.
                    double lat;
                    double lng;
                    JsonObject query = new JsonObject();
                    if (!ParsePlace(Str(req, "q"), out lat, out lng))
                    {
                        query["count"] = 0;
                        query["results"] = null;
                        ret["query"] = query;
                        return;
                    }
                    JsonObject result = new JsonObject();
                    result["woeid"] = Woeid(lat, lng).ToString(CultureInfo.InvariantCulture);
                    result["latitude"] = lat.ToString("0.00", CultureInfo.InvariantCulture);
                    result["longitude"] = lng.ToString("0.00", CultureInfo.InvariantCulture);
                    JsonObject results = new JsonObject();
                    results["Result"] = result;
                    query["count"] = 1;
                    query["results"] = results;
                    ret["query"] = query;
                    break;
                }
                case "11":
                    // The forecast is RSS, sent as text (Server.Reply).
                    ret["text_reply"] = Forecast(Str(req, "w"));
                    break;
            }
        }

        private static bool ParsePlace(string text, out double lat, out double lng)
        {
            lat = 0;
            lng = 0;
            Match m = PlaceText.Match(text ?? string.Empty);
            return m.Success
                && double.TryParse(m.Groups[1].Value, NumberStyles.Float, CultureInfo.InvariantCulture, out lat)
                && double.TryParse(m.Groups[2].Value, NumberStyles.Float, CultureInfo.InvariantCulture, out lng)
                && Math.Abs(lat) <= 90 && Math.Abs(lng) <= 180;
        }

        /// <summary>
        /// The place's id holds its position in hundredths of a degree: (lat + 90) * 100 * 100000 +
        /// (lng + 180) * 100.
        /// </summary>
        public static int Woeid(double lat, double lng)
        {
            return (int)Math.Round((lat + 90) * 100) * 100000 + (int)Math.Round((lng + 180) * 100);
        }

        /// <summary>
        /// The weather at the place of the woeid: the temperature falls with the latitude (30 C at
        /// the equator, 0.6 C less a degree), and the condition follows the temperature: below 0
        /// snow, below 10 rain, below 20 cloudy, else sunny. An unknown woeid has no item.
        /// </summary>
        public static string Forecast(string woeid)
        {
            long id;
            string item = string.Empty;
            if (long.TryParse(woeid, NumberStyles.Integer, CultureInfo.InvariantCulture, out id) && id > 0 && id % 100000 <= 36000 && id / 100000 <= 18000)
            {
                double lat = id / 100000 / 100.0 - 90;
                int temp = (int)Math.Round(30 - 0.6 * Math.Abs(lat));
                int code;
                string text;
                if (temp < 0)
                {
                    code = 16;
                    text = "Snow";
                }
                else if (temp < 10)
                {
                    code = 12;
                    text = "Rain";
                }
                else if (temp < 20)
                {
                    code = 26;
                    text = "Cloudy";
                }
                else
                {
                    code = 32;
                    text = "Sunny";
                }
                item = "<item><title>Conditions</title><yweather:condition text=\"" + text + "\" code=\"" + code + "\" temp=\"" + temp + "\" date=\"" + Now() + "\" /></item>";
            }
            return "<?xml version=\"1.0\" encoding=\"UTF-8\"?><rss version=\"2.0\" xmlns:yweather=\"http://xml.weather.yahoo.com/ns/rss/1.0\"><channel><title>Weather</title>" + item + "</channel></rss>";
        }
    }
}
