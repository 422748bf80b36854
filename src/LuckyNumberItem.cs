/*
 * One box of the lucky-number game. SetNumber stores its number and SetNumbers lays out the price
 * digits and places the hidden flag. ShowPrice then opens the lid, reveals both, raises the flag
 * into place and disables the collider so the box takes no further clicks. When the box's number
 * equals the player's box number, it either flashes its light at once or is queued with
 * MiniGameMgr.i to flash later. BecomeDark greys a box.
 */
using UnityEngine;
using System.Collections;

public class LuckyNumberItem : MonoBehaviour
{
    public GameObject cap01;
    public GameObject cap02;
    public GameObject bgForward;
    public Transform flag;
    public UISprite[] numbers;
    public UISprite number;
    public UISprite bg;
    public UISprite sprCap01;
    public UISprite sprPriceType;
    private int selfNumber;
    private bool isDirect;
    private Color colorForbid;
    private bool hasShow;
    /// <summary>
    /// Flag x offsets indexed by price digit count minus one; the five entries cover prices of up
    /// to five digits.
    /// </summary>
    private int[] Xs = { -15, -30, -35, -45, -50 };

    public bool HasShow
    {
        get { return hasShow; }
        set { hasShow = value; }
    }

    void Awake()
    {
        colorForbid = new Color(150f / 255f, 150f / 255f, 150f / 255f);
        bg.color = Color.white;
        sprCap01.color = Color.white;
        bgForward.GetComponent<UISprite>().color = Color.white;
    }

    public void Init()
    {
        GetComponent<BoxCollider>().enabled = true;
    }

    public void SetNumber(int num)
    {
        selfNumber = num;
        // The sprite name is the number prefixed with "0", so 7 becomes "07".
        string name = "0" + num.ToString();
        number.spriteName = name;
        number.gameObject.SetActive(false);
    }

    public void SetNumbers(int num)
    {
        string str = num.ToString();
        int len = str.Length;
        for (int i = 0; i < len; i++)
        {
            numbers[i].spriteName = str[i].ToString();
            numbers[i].gameObject.SetActive(true);
        }
        int len1 = numbers.Length;
        if ((len1 - len) > 0)
        {
            for (int i = len; i < len1; i++)
            {
                numbers[i].gameObject.SetActive(false);
            }
        }
        Vector3 pos = flag.localPosition;
        // For example, price 250 has three digits, so three sprites show and the flag moves to
        // Xs[2] = -35; it stays hidden until ShowPrice.
        pos.x = Xs[len - 1];
        flag.localPosition = pos;
        flag.gameObject.SetActive(false);
    }

    public void ShowPrice(int myBoxesNumber)
    {
        cap01.SetActive(false);
        cap02.SetActive(true);
        if (myBoxesNumber == selfNumber)
        {
            // If the player's own box is already revealed, the light flashes now and isDirect adds
            // a one-second delay first; otherwise the box goes to MiniGameMgr.i.AddSparkBox.
            if (MiniGameMgr.i.HasShowMyBox)
            {
                isDirect = true;
                ShowCapLight();
            }
            else
            {
                MiniGameMgr.i.AddSparkBox(this);
            }
        }
        bgForward.gameObject.SetActive(true);
        number.gameObject.SetActive(true);
        // The flag starts 50 units below the rest position that SetNumbers set, then tweens up to
        // it.
        Vector3 to = flag.localPosition;
        Vector3 from = to;
        from.y -= 50f;
        flag.localPosition = from;
        YXTweenTool.SetTweenPosition(flag.gameObject, 0.1f, 1f, from, to, UITweener.Method.EaseInOut, null);
        flag.gameObject.SetActive(true);
        GetComponent<BoxCollider>().enabled = false;
    }

    public void SetPriceType(string sId)
    {
        // Each of the two item ids picks its own sprite; any other id leaves the current sprite in
        // place.
        if (sId == "60a00101")
        {
            sprPriceType.spriteName = "jinbi";
        }
        else if (sId == "60c00101")
        {
            sprPriceType.spriteName = "banggu";
        }
    }

    public void ShowCapLight()
    {
        cap02.SetActive(true);
        Transform light = cap02.transform.FindChild("light");
        if (light != null)
        {
            StartCoroutine(SparkLight(light));
        }
    }

    private IEnumerator SparkLight(Transform light)
    {
        if (isDirect)
        {
            yield return new WaitForSeconds(1f);
        }
        int factor = 1;
        Vector3 Euler1 = Vector3.zero;
        Vector3 Euler2 = new Vector3(0f, 180f, 0f);
        light.gameObject.SetActive(true);
        // Twenty flips 0.1 s apart swing the light between 180 and 0 degrees of yaw, starting at
        // 180 and ending at 0. The light stays active afterwards.
        for (int i = 0; i < 20; i++)
        {
            factor *= -1;
            SetLightEuler(light, factor == 1 ? Euler1 : Euler2);
            yield return new WaitForSeconds(0.1f);
        }
    }

    private void SetLightEuler(Transform light, Vector3 euler)
    {
        light.localEulerAngles = euler;
    }

    public void BecomeDark()
    {
        bg.color = colorForbid;
        sprCap01.color = colorForbid;
        bgForward.GetComponent<UISprite>().color = colorForbid;
    }
}
