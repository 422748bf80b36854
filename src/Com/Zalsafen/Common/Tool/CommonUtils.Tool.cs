/*
 * Converts loosely typed values from Hashtable rows (parsed JSON or table data) into typed values,
 * and gathers string building, encoding, checking, number, vector, random, distance and date
 * helpers used across the game. Every parse and format goes through the invariant culture, so
 * numbers use a dot and dates read the same whatever the device locale. GetVal is the entry point
 * for table reads and passes through ConvertVal, which picks a conversion by target type and falls
 * back to the caller's default instead of throwing. The number parsers give 0 on empty or bad
 * text, and ParseVector2 and ParseVector3 are built on ParseFloats.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Com.Zalsafen.Common.JSON;
using UnityEngine;

namespace Com.Zalsafen.Common.Tool
{
    /// <summary>
    /// Parsing, formatting and table reading helpers shared by the whole game.
    /// </summary>
    public static class CommonUtils
    {
        /// <summary>
        /// Shared by every parse and format here; with it "1.5" reads as one and a half even where
        /// the device culture writes a comma.
        /// </summary>
        private static readonly CultureInfo inv = CultureInfo.InvariantCulture;

        #region table values

        public static T GetVal<T>(this Hashtable table, string key)
        {
            // Uses default(T) as the fallback, so a missing or unconvertible value reads as 0,
            // false or null and can't be told apart from a stored one.
            return GetVal<T>(table, key, default(T));
        }

        /// <summary>
        /// Reads a value of a table (also as table.GetVal) converted to T; a missing key, a null value or one that does not
        /// convert gives dftVal. Numbers given as text and text given as numbers are converted.
        /// </summary>
        public static T GetVal<T>(this Hashtable table, string key, T dftVal)
        {
            // A key that is present with a null value passes this check and gets dftVal from
            // ConvertVal instead.
            if (table == null || key == null || !table.ContainsKey(key))
            {
                return dftVal;
            }
            return ConvertVal<T>(table[key], dftVal);
        }

        private static T ConvertVal<T>(object val, T dftVal)
        {
            if (val == null)
            {
                return dftVal;
            }
            // Values already of type T come back untouched, so a string is not trimmed and a
            // Hashtable is the very instance held in the table.
            if (val is T)
            {
                return (T)val;
            }
            Type type = typeof(T);
            try
            {
                if (type == typeof(string))
                {
                    // Nested tables and lists are written back as JSON text; anything else goes
                    // through Convert.ToString, so 1.5 gives "1.5" and true gives "True".
                    if (val is IDictionary || val is IList)
                    {
                        return (T)(object)JSONObject.ToJson(val);
                    }
                    return (T)(object)Convert.ToString(val, inv);
                }
                string text = val as string;
                // Tables and lists can only come from JSON text here; asking for a Hashtable when
                // a number or an ArrayList is stored gives dftVal.
                if (type == typeof(Hashtable) || type == typeof(ArrayList))
                {
                    if (text == null)
                    {
                        return dftVal;
                    }
                    text = text.Trim();
                    if (text.Length == 0)
                    {
                        return dftVal;
                    }
                    object parsed = JSONObject.Decode(text);
                    // Decoded text of the other shape, such as "[1,2]" when a Hashtable is wanted,
                    // gives dftVal rather than a cast error.
                    return parsed is T ? (T)parsed : dftVal;
                }
                if (type == typeof(DateTime))
                {
                    // Only text converts to DateTime; a number or other object gives dftVal.
                    if (text == null)
                    {
                        return dftVal;
                    }
                    DateTime time;
                    if (DateTime.TryParse(text, inv, DateTimeStyles.None, out time))
                    {
                        return (T)(object)time;
                    }
                    return dftVal;
                }
                if (type == typeof(Vector3))
                {
                    // Unlike the other cases, bad parts don't give dftVal: ParseVector3 turns each
                    // unreadable part into 0.
                    return text == null ? dftVal : (T)(object)ParseVector3(text);
                }
                if (type == typeof(bool))
                {
                    if (text != null)
                    {
                        text = text.Trim();
                        if (text.Length == 0)
                        {
                            return dftVal;
                        }
                        // Text is true only for "1" or "true" in any case; other non-empty text
                        // such as "0", "yes" or "2" is false.
                        return (T)(object)(text == "1" || string.Equals(text, "true", StringComparison.OrdinalIgnoreCase));
                    }
                    // Non-text values go through their number value, so 0 or 0.0 is false and any
                    // other number true; an object with no number form throws and ends in the
                    // catch with dftVal.
                    return (T)(object)(Convert.ToDouble(val, inv) != 0);
                }
                if (type.IsEnum)
                {
                    if (text != null)
                    {
                        // Enum.Parse takes a member name in any case and also a number written as
                        // text, so "2" gives the member whose value is 2; an unknown name throws
                        // and yields dftVal.
                        return (T)System.Enum.Parse(type, text.Trim(), true);
                    }
                    return (T)System.Enum.ToObject(type, Convert.ToInt64(val, inv));
                }
                if (text != null)
                {
                    text = text.Trim();
                    if (text.Length == 0)
                    {
                        return dftVal;
                    }
                    if (type == typeof(int) || type == typeof(long) || type == typeof(short) || type == typeof(byte)
                        || type == typeof(uint) || type == typeof(ulong) || type == typeof(ushort))
                    {
                        // A whole number written with a fraction ("3.0") is read as its whole part.
                        decimal num;
                        // The fraction is dropped toward zero, so "3.9" gives 3 and "-3.9" gives
                        // -3; "1e3" also passes, and a value outside the range of the target type
                        // makes ChangeType throw, which yields dftVal.
                        if (decimal.TryParse(text, NumberStyles.Float, inv, out num))
                        {
                            return (T)Convert.ChangeType(decimal.Truncate(num), type, inv);
                        }
                        return dftVal;
                    }
                    // Other targets such as float, double or decimal parse the trimmed text in the
                    // invariant culture; text that does not parse throws and gives dftVal.
                    return (T)Convert.ChangeType(text, type, inv);
                }
                if (val is bool && type != typeof(bool))
                {
                    // A bool becomes 1 or 0 so that it can reach number targets through
                    // ChangeType.
                    val = (bool)val ? 1 : 0;
                }
                if ((val is double || val is float) && (type == typeof(int) || type == typeof(long) || type == typeof(short)
                    || type == typeof(uint) || type == typeof(ulong)))
                {
                    // Convert.ChangeType rounds a double to the nearest even whole number (2.5 to
                    // 2, 3.5 to 4); truncating first makes 2.7 give 2, the same result the text
                    // path gives for "2.7".
                    val = Math.Truncate(Convert.ToDouble(val, inv));
                }
                return (T)Convert.ChangeType(val, type, inv);
            }
            catch (Exception e)
            {
                // Every failed conversion is logged as a warning with the value and target type
                // and answered with dftVal, so callers never see the exception.
                DebugTool.LogWarning("[CommonUtils.GetVal] " + val + " as " + type.Name + " : " + e.Message);
                return dftVal;
            }
        }

        #endregion

        #region strings

        public static bool IsEmpty(string str)
        {
            return str == null || str.Length == 0;
        }

        /// <summary>
        /// Joins the values as they are.
        /// </summary>
        public static string BuildString(params object[] args)
        {
            StringBuilder sb = new StringBuilder();
            if (args != null)
            {
                foreach (object arg in args)
                {
                    // StringBuilder.Append of a null element adds nothing, so null arguments leave
                    // no text at all.
                    sb.Append(arg);
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Joins the values with a space between them.
        /// </summary>
        public static string BuildStringWithSpace(params object[] args)
        {
            // A null array gives empty text; null elements inside an array still get their
            // separating space.
            if (args == null)
            {
                return string.Empty;
            }
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < args.Length; i++)
            {
                if (i > 0)
                {
                    sb.Append(' ');
                }
                sb.Append(args[i]);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Key and value pairs as "key:value", separated by ", ".
        /// </summary>
        public static string BuildText(params object[] args)
        {
            if (args == null)
            {
                return string.Empty;
            }
            StringBuilder sb = new StringBuilder();
            // Steps two at a time over key and value; with an odd count the last key is written
            // with nothing after its colon, so ("a", 1, "b") gives "a:1, b:".
            for (int i = 0; i < args.Length; i += 2)
            {
                if (i > 0)
                {
                    sb.Append(", ");
                }
                sb.Append(args[i]).Append(':');
                if (i + 1 < args.Length)
                {
                    sb.Append(args[i + 1]);
                }
            }
            return sb.ToString();
        }

        public static string Format(string format, params object[] args)
        {
            if (format == null)
            {
                return string.Empty;
            }
            // string.Format throws FormatException when a placeholder asks for more arguments than
            // were given; that is not caught here.
            return string.Format(format, args);
        }

        /// <summary>
        /// A price: whole amounts without decimals, others with up to two.
        /// </summary>
        public static string Format(float price)
        {
            // The "0.##" pattern rounds to two places and drops trailing zeros: 3f gives "3", 2.5f
            // gives "2.5", 1.234f gives "1.23".
            return price.ToString("0.##", inv);
        }

        public static string[] Split(string str, char separator)
        {
            if (str == null)
            {
                // Null gives an empty array, while an empty string gives one empty element, as
                // string.Split does.
                return new string[0];
            }
            return str.Split(separator);
        }

        /// <summary>
        /// A number written in the given base (16 gives lower-case hex, as item ids are written).
        /// </summary>
        public static string ToString(int val, int toBase)
        {
            // Convert.ToString takes only bases 2, 8, 10 and 16 and throws for others; a negative
            // number in base 16 comes out in two's complement, so -1 gives "ffffffff".
            return Convert.ToString(val, toBase);
        }

        public static string Base64Encode(string str)
        {
            if (IsEmpty(str))
            {
                return string.Empty;
            }
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(str));
        }

        /// <summary>
        /// Text that is no Base64 is given back as it is.
        /// </summary>
        public static string Base64Decode(string str)
        {
            if (IsEmpty(str))
            {
                return string.Empty;
            }
            try
            {
                // Any text made only of Base64 characters with a fitting length is decoded, so a
                // plain word such as "abcd" turns into other text instead of coming back as it is.
                return Encoding.UTF8.GetString(Convert.FromBase64String(str));
            }
            catch (FormatException)
            {
                DebugTool.LogWarning("[CommonUtils.Base64Decode] not base64 : " + str);
                return str;
            }
        }

        public static string URLEncode(string str)
        {
            if (IsEmpty(str))
            {
                return string.Empty;
            }
            // WebUtility.UrlEncode writes a space as "+", which URLDecode turns back into a space.
            return WebUtility.UrlEncode(str);
        }

        public static string URLDecode(string str)
        {
            if (IsEmpty(str))
            {
                return string.Empty;
            }
            return WebUtility.UrlDecode(str);
        }

        public static byte[] GetBytes(string str)
        {
            if (str == null)
            {
                return new byte[0];
            }
            return Encoding.UTF8.GetBytes(str);
        }

        public static string GetString(byte[] data)
        {
            if (data == null)
            {
                return string.Empty;
            }
            return Encoding.UTF8.GetString(data);
        }

        #endregion

        #region checks

        /// <summary>
        /// An account name: letters, digits and underscores only.
        /// </summary>
        public static bool IsAccount(string str)
        {
            return !IsEmpty(str) && Regex.IsMatch(str, "^[A-Za-z0-9_]+$");
        }

        public static bool IsEmail(string str)
        {
            return !IsEmpty(str) && Regex.IsMatch(str, @"^[A-Za-z0-9._%+\-]+@[A-Za-z0-9.\-]+\.[A-Za-z]{2,}$");
        }

        public static bool IsNum(char c)
        {
            // Only the ASCII digits count, not other Unicode digit characters.
            return c >= '0' && c <= '9';
        }

        /// <summary>
        /// True for a non-empty text of digits only.
        /// </summary>
        public static bool IsNumberOnly(string str)
        {
            if (IsEmpty(str))
            {
                return false;
            }
            // Signs, points and spaces fail, so "-1", "1.0" and " 1" are all rejected.
            foreach (char c in str)
            {
                if (!IsNum(c))
                {
                    return false;
                }
            }
            return true;
        }

        #endregion

        #region numbers

        /// <summary>
        /// Empty or bad text gives 0.
        /// </summary>
        public static int ParseInt(string str)
        {
            int ret;
            if (IsEmpty(str))
            {
                return 0;
            }
            if (int.TryParse(str.Trim(), NumberStyles.Integer, inv, out ret))
            {
                return ret;
            }
            float f;
            // Text that is no plain integer, such as "3.7" or "1e2", is read as a float and cast,
            // which drops the fraction toward zero: "3.7" gives 3, "-3.7" gives -3.
            if (float.TryParse(str.Trim(), NumberStyles.Float, inv, out f))
            {
                return (int)f;
            }
            return 0;
        }

        /// <summary>
        /// A hexadecimal text (item ids) as a number; empty or bad text gives 0.
        /// </summary>
        public static int ParseInt16(string str)
        {
            if (IsEmpty(str))
            {
                return 0;
            }
            try
            {
                // Convert.ToInt32 in base 16 accepts an optional "0x" prefix and reads eight hex
                // digits as two's complement, so "ffffffff" gives -1, matching what ToString(-1,
                // 16) writes.
                return Convert.ToInt32(str.Trim(), 16);
            }
            catch (Exception)
            {
                DebugTool.LogWarning("[CommonUtils.ParseInt16] not hex : " + str);
                return 0;
            }
        }

        public static uint ParseUInt(string str)
        {
            uint ret;
            // Negative or too large text fails TryParse and gives 0, as empty text does.
            if (IsEmpty(str) || !uint.TryParse(str.Trim(), NumberStyles.Integer, inv, out ret))
            {
                return 0;
            }
            return ret;
        }

        public static float ParseFloat(string str)
        {
            float ret;
            // Only a dot counts as decimal point here; "1,5" does not parse and gives 0.
            if (IsEmpty(str) || !float.TryParse(str.Trim(), NumberStyles.Float, inv, out ret))
            {
                return 0f;
            }
            return ret;
        }

        /// <summary>
        /// "1" and "true" (any case) are true.
        /// </summary>
        public static bool ParseBool(string str)
        {
            if (IsEmpty(str))
            {
                return false;
            }
            str = str.Trim();
            return str == "1" || string.Equals(str, "true", StringComparison.OrdinalIgnoreCase);
        }

        private static float[] ParseFloats(string str)
        {
            if (IsEmpty(str))
            {
                return new float[0];
            }
            // Trims spaces, then any parentheses at the two ends, so "(1, 2, 3)" splits into "1",
            // " 2" and " 3", which ParseFloat trims again; an empty or unreadable part becomes 0.
            string[] parts = str.Trim().Trim('(', ')').Split(',');
            float[] ret = new float[parts.Length];
            for (int i = 0; i < parts.Length; i++)
            {
                ret[i] = ParseFloat(parts[i]);
            }
            return ret;
        }

        /// <summary>
        /// "x,y" or "(x, y)"; missing parts are 0.
        /// </summary>
        public static Vector2 ParseVector2(string str)
        {
            float[] f = ParseFloats(str);
            // Parts beyond the second are ignored: "1,2,3" gives (1, 2).
            return new Vector2(f.Length > 0 ? f[0] : 0f, f.Length > 1 ? f[1] : 0f);
        }

        /// <summary>
        /// "x,y,z" or "(x, y, z)" as Vector3.ToString writes it; missing parts are 0.
        /// </summary>
        public static Vector3 ParseVector3(string str)
        {
            float[] f = ParseFloats(str);
            return new Vector3(f.Length > 0 ? f[0] : 0f, f.Length > 1 ? f[1] : 0f, f.Length > 2 ? f[2] : 0f);
        }

        /// <summary>
        /// Min inclusive, max exclusive.
        /// </summary>
        public static int GetRandomInt(int min, int max)
        {
            // UnityEngine.Random.Range with ints never returns max, and returns min when min
            // equals max.
            return UnityEngine.Random.Range(min, max);
        }

        /// <summary>
        /// From 0 to max, max exclusive.
        /// </summary>
        public static int GetRandomInt(int max)
        {
            return GetRandomInt(0, max);
        }

        public static float GetRandom(float min, float max)
        {
            // The float overload of Random.Range can return max itself, unlike the int one.
            return UnityEngine.Random.Range(min, max);
        }

        /// <summary>
        /// Metres between two points given as latitude and longitude.
        /// </summary>
        public static double GetDistance(double lat1, double lng1, double lat2, double lng2)
        {
            // Haversine formula on a sphere of this radius in metres; s is the central angle
            // between the points in radians.
            const double earthRadius = 6378137.0;
            double radLat1 = lat1 * Math.PI / 180.0;
            double radLat2 = lat2 * Math.PI / 180.0;
            double a = radLat1 - radLat2;
            double b = (lng1 - lng2) * Math.PI / 180.0;
            double s = 2 * Math.Asin(Math.Sqrt(Math.Pow(Math.Sin(a / 2), 2)
                + Math.Cos(radLat1) * Math.Cos(radLat2) * Math.Pow(Math.Sin(b / 2), 2)));
            // Example: lat1 0 and lat2 1 at the same longitude give a of about 0.017453 rad, s
            // equal to a, and about 111319 metres.
            return s * earthRadius;
        }

        #endregion

        #region dates

        /// <summary>
        /// Reads a date text such as "2015-04-03 12:00:00"; empty text gives DateTime.MinValue, bad
        /// text logs an error and gives DateTime.MinValue.
        /// </summary>
        public static DateTime DateParse(string str)
        {
            if (IsEmpty(str))
            {
                return DateTime.MinValue;
            }
            DateTime ret;
            // Text without a zone offset comes back with Kind Unspecified, not converted to local
            // or universal time.
            if (DateTime.TryParse(str, inv, DateTimeStyles.None, out ret))
            {
                return ret;
            }
            DebugTool.LogError("[CommonUtils.DateParse] bad date : " + str);
            return DateTime.MinValue;
        }

        public static string GetFormatDate(this DateTime time, string format = "yyyy-MM-dd HH:mm:ss")
        {
            // Formats in the invariant culture with 24-hour hours by default, so the output reads
            // back through DateParse.
            return time.ToString(format, inv);
        }

        public static bool IsSameDay(DateTime a, DateTime b)
        {
            // Compares only the calendar day; times of a different Kind are not converted first.
            return a.Date == b.Date;
        }

        /// <summary>
        /// Today's times show only the time, older ones the date too.
        /// </summary>
        public static string GetDisplayTime(string strTime)
        {
            if (IsEmpty(strTime))
            {
                return string.Empty;
            }
            // Bad text comes back from DateParse as DateTime.MinValue, which is never today and so
            // is shown in the full date form.
            DateTime at = DateParse(strTime);
            if (IsSameDay(DateTime.Now, at))
            {
                return GetFormatDate(at, "HH:mm:ss");
            }
            return GetFormatDate(at, "yyyy-MM-dd HH:mm:ss");
        }

        /// <summary>
        /// Day time is from 6 to 18 o'clock on the device clock.
        /// </summary>
        public static bool IsDay()
        {
            int hour = DateTime.Now.Hour;
            // Hours 6 to 17 count as day, so 17:59 is day and 18:00 is night; DateTime.Now is the
            // device's local time.
            return hour >= 6 && hour < 18;
        }

        #endregion
    }
}
