/*
 * Static helpers for a Unity scene: finding manager objects, comparing the screen's aspect ratio
 * with a 4:3 reference of 1024x768, and assigning a loaded texture in a callback.
 * IsIPadResolutionMode writes IPAD_RESOLUTION_SCALE_VALUE as a side effect, so code reading that
 * field needs the method to have run first. GetDeviceReletiveOffset builds its value from
 * GetReletiveAspect and GetDeviceWidthToStandard.
 */
using UnityEngine;

public class GameHelper
{
    public static float IPAD_RESOLUTION_SCALE_VALUE = 0.8f;

    public static PaintMgr GetPaintMgr()
    {
        return PaintMgr.i;
    }

    public static PropManager GetPropManager()
    {
        PropManager mgr = null;
        // Returns null when no object exists at this hierarchy path.
        GameObject obj = GameObject.Find("_immortalObjects/PropManager");
        if (obj != null)
        {
            mgr = obj.GetComponent<PropManager>();
        }
        return mgr;
    }

    public static float GetStandardAspect()
    {
        return 4.0f / 3.0f;
    }

    public static float GetDeviceAspect()
    {
        return (float)(Screen.width) / Screen.height;
    }

    /// <summary>
    /// For screens wider than 4:3, scales the height to 768 and returns the matching width, e.g.
    /// 1920x1080 gives 1920*768/1080 ≈ 1365.33; otherwise returns 1024.
    /// </summary>
    public static float GetDeviceWidthToStandard()
    {
        float ra = 1024.0f / 768.0f;
        float a = (float)(Screen.width) / (float)(Screen.height);
        if (a > ra)
        {
            float h = ra / a;
            float tmph = 768.0f / Screen.height;
            return Screen.width * tmph;

        }
        return 1024.0f;
    }

    private static bool IsCalced = false;
    private static float offset = 0.0f;
    public static float GetDeviceReletiveOffset()
    {
        // Computed once and cached, so later screen size changes are not reflected. For 1920x1080:
        // r = 0.75, offset = 1365.33*0.25/10 ≈ 34.13.
        if (IsCalced == false)
        {
            IsCalced = true;
            float r = GameHelper.GetReletiveAspect();
            r = r > 1.0f ? 1.0f : r; 
            offset = (GameHelper.GetDeviceWidthToStandard() * (1.0f - r)) / 10.0f;
        }
        return offset;
        
    }

    public static float GetReletiveAspect()
    {
        float ra = 4.0f / 3.0f;
        float a = (float)(Screen.width) / (float)(Screen.height);
        // Below 1 only for screens wider than 4:3.
        if (a > ra)
        {
            float result = ra / a;
            return result;
        }
        else
        {
            return 1.0f;
        }
    }

    //运用IPad分辨率模式
    public static bool IsIPadResolutionMode()
    {
        bool flag = false;
        float ra = 1024.0f / 768.0f;
        float a = (float)(Screen.width) / (float)(Screen.height);
        float diff = a-ra;
        
        // Screens narrower than 4:3 beyond the tolerance, e.g. 1280x1024: scale1 = 1024*0.8/768 ≈
        // 1.067, scale2 = 1280*0.75/1024 = 0.9375.
        if (diff < -0.001f)
        {
            flag = true;

            float tempWidthOnWidth = 1024.0f / Screen.width;
            float tempHeightOnWidth = 768.0f / Screen.height;

            float width1 = Screen.width * tempWidthOnWidth;
            float height1 = Screen.height * tempWidthOnWidth;

            Debug.Log("tempWidthOnWidth:" + width1 + "  tempHeightOnWidth:" + height1);

            float tempWidthOnHeight = Screen.width * tempHeightOnWidth;
            float tempHeightOnHeight = Screen.height * tempHeightOnWidth;

            Debug.Log("tempWidthOnHeight:" + width1 + "  tempHeightOnHeight:" + tempHeightOnHeight);

            float tempScale1 = height1 / 768.0f;
            float tempScale2 = tempWidthOnHeight / 1024.0f;

            // Keeps the smaller scale, 0.9375 in that example.
            IPAD_RESOLUTION_SCALE_VALUE = (tempScale1 < tempScale2) ? tempScale1 : tempScale2;

            Debug.Log("IPAD_RESOLUTION_SCALE_VALUE :" + IPAD_RESOLUTION_SCALE_VALUE);
            
        }
        else
        {
            IPAD_RESOLUTION_SCALE_VALUE = 1.0f;
        }
        return flag;
    }

    public static bool IsSingleMode
    {
        get
        {
            return true;
        }
    }
    public static void TextureCallBack(string path, string name, object obj, object param)
    {
        // Assigns only when param is a UITexture; a non-Texture obj yields a null texture.
        if (obj != null && param != null)
        {
            if (param is UITexture)
            {
                (param as UITexture).mainTexture = obj as Texture;
            }
        }
    }


}
