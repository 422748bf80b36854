// Stand-in for the HTMLEngine rich-text plug-in and its NGUI binding: keeps the html it is given and makes a clickable object per link; nothing is drawn.
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using UnityEngine;
using HTMLEngine;

namespace HTMLEngine
{
    public abstract class HtLogger
    {
    }

    public abstract class HtDevice
    {
    }

    public struct HtColor
    {
        public byte R;
        public byte G;
        public byte B;
        public byte A;

        public HtColor(byte r, byte g, byte b, byte a)
        {
            R = r;
            G = g;
            B = b;
            A = a;
        }

        /// <summary>
        /// "#RRGGBB" or "#RRGGBBAA"; anything else is white.
        /// </summary>
        public static HtColor Parse(string text)
        {
            string hex = text == null ? string.Empty : text.Trim().TrimStart('#');
            uint v;
            if ((hex.Length != 6 && hex.Length != 8) || !uint.TryParse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out v))
            {
                return new HtColor(255, 255, 255, 255);
            }
            if (hex.Length == 6)
            {
                v = (v << 8) | 0xFF;
            }
            return new HtColor((byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v);
        }
    }

    /// <summary>
    /// The engine's settings, shared by every html view.
    /// </summary>
    public static class HtEngine
    {
        public static HtColor LinkHoverColor = new HtColor(255, 255, 255, 255);
        public static float LinkPressedFactor = 1f;
        /// <summary>The message a clicked link sends upwards, with the link's object.</summary>
        public static string LinkFunctionName = "onLinkClicked";

        private static HtLogger logger;
        private static HtDevice device;

        public static void RegisterLogger(HtLogger l)
        {
            logger = l;
        }

        public static void RegisterDevice(HtDevice d)
        {
            device = d;
        }
    }
}

namespace HTMLEngine.Unity3D
{
    public class Unity3DLogger : HtLogger
    {
    }
}

namespace HTMLEngine.NGUI
{
    public class NGUIDevice : HtDevice
    {
    }

    /// <summary>
    /// An html view. Setting html keeps the text and makes one child object per link
    /// (&lt;a href='...'&gt;) carrying an NGUILinkText with the link's href.
    /// </summary>
    public class NGUIHTML : MonoBehaviour
    {
        public enum AutoScrollType
        {
            AUTO_TOP,
            AUTO_BOTTOM,
        }

        private static readonly Regex linkRegex = new Regex("<a\\s+[^>]*href\\s*=\\s*(?:'([^']*)'|\"([^\"]*)\"|([^\\s>]*))[^>]*>", RegexOptions.IgnoreCase);

        private string mHtml = string.Empty;
        private Transform mLinks;

        public AutoScrollType autoScroll;

        public string html
        {
            get { return mHtml; }
            set
            {
                mHtml = value ?? string.Empty;
                MakeLinks();
            }
        }

        private void MakeLinks()
        {
            if (mLinks != null)
            {
                Destroy(mLinks.gameObject);
            }
            GameObject links = new GameObject("links");
            mLinks = links.transform;
            mLinks.parent = transform;
            foreach (Match m in linkRegex.Matches(mHtml))
            {
                string href = m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Success ? m.Groups[2].Value : m.Groups[3].Value;
                GameObject link = new GameObject("link");
                link.transform.parent = mLinks;
                link.AddComponent<NGUILinkText>().linkText = href;
            }
        }
    }
}

/// <summary>
/// A link of an html view; a click (NGUI's OnClick) sends HtEngine.LinkFunctionName upwards with
/// this object.
/// </summary>
public class NGUILinkText : MonoBehaviour
{
    public string linkText;

    private void OnClick()
    {
        gameObject.SendMessageUpwards(HtEngine.LinkFunctionName, gameObject, SendMessageOptions.DontRequireReceiver);
    }
}
