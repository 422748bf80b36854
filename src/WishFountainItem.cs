/*
 * One slot in the wishing-fountain game. SetNumbers shows a price with one digit sprite per
 * character and places a flag by digit count. The price is revealed only after both the throw
 * animation (UIShowPrice) and the server result (ServiceShowPrice) have reported, in either order.
 * Init resets the flags, price, collider and visuals and must run before a round.
 */
using UnityEngine;
using System.Collections;

public class WishFountainItem : MonoBehaviour {
    public UISprite[] numbers;
    public UISprite yxSign;
    public UISprite sign;
    public Transform flag;
    public Transform water;
    /// <summary>
    /// Flag x by digit count, read at index count minus one: one digit gives 55, two 45, three 35,
    /// four 20, five 0.
    /// </summary>
    private int[] Xs = new int[] { 55,45,35,20,0};
    private Color winColor = new Color(1, 0.27058823529411764705882352941176f, 0.67058823529411764705882352941176f);
    /// <summary>
    /// When set, ShowPrice shows and fades in yxSign instead of the flag and digits.
    /// </summary>
    private bool isShowSign = false;
    public bool IsShowSign {
        get { return isShowSign; }
        set { isShowSign = value; }
    }

    private int price;

    public int Price {
        get { return price; }
    }

    /// <summary>
    /// These three flags gate ShowPrice so it runs once, after both the UI and the service have
    /// reported.
    /// </summary>
    private bool isUIDone = false;
    private bool isServiceDone = false;
    private bool isShowed = false;

    public void Init() {
        flag.gameObject.SetActive(false);
        yxSign.gameObject.SetActive(false);

        GetComponent<BoxCollider>().enabled = false;
        price = 0;
        water.gameObject.SetActive(false);
        isShowSign = false;
        isUIDone = false;
        isServiceDone = false;
        isShowed = false;
    }

    /// <summary>
    /// Each character of num becomes a digit sprite name; for example, 120 sets slots 0–2 to "1",
    /// "2", "0" and hides the rest. num must have no more characters than numbers and Xs have
    /// entries.
    /// </summary>
    public void SetNumbers(int num, int y) {

        string strNum = num.ToString();
        price = num;
        int l = strNum.Length;

        for (int i = 0; i < l; i++) {
            numbers[i].color = Color.white;
            numbers[i].spriteName = strNum[i].ToString();
            numbers[i].gameObject.SetActive(true);
        }
        int count = numbers.Length;
        if (count - l > 0) {
            for (int i = l; i < count; i++) {
                numbers[i].gameObject.SetActive(false);
            }
        }


        Vector3 v3 = flag.localPosition;
        // x comes from Xs by digit count and y from the caller; the flag stays hidden until
        // ShowPrice.
        v3.x = Xs[l - 1];
        v3.y = y;
        flag.localPosition = v3;

        flag.gameObject.SetActive(false);
    }

    public void UIShowPrice() {
        isUIDone = true;
        if (isUIDone && isServiceDone && !isShowed) {
            ShowPrice();
        }
    }

    public void ServiceShowPrice() {
        isServiceDone = true;
        if (isUIDone && isServiceDone && !isShowed) {
            ShowPrice();
        }
    }

    /// <summary>
    /// Not showing the sign: the flag tweens from its set height down to y 0 over one second while
    /// the digits and sign fade in, and SendNumber reports one second later.
    /// </summary>
    private void ShowPrice() {
        isShowed = true;
        if (!isShowSign) {
            flag.gameObject.SetActive(true);

            Vector3 start = flag.localPosition;
            Vector3 end = start;
            end.y = 0;

            YXTweenTool.SetTweenPosition(flag.gameObject, 1, start, end, null);

            // Only visible digits fade in, so unused slots stay hidden.
            for (int i = 0, count = numbers.Length; i < count; i++) {
                if (numbers[i].gameObject.activeInHierarchy)
                    StartCoroutine(SetUISpriteAlpha(numbers[i], 1, 0, 1));
            }
            StartCoroutine(SetUISpriteAlpha(sign, 1, 0, 1));
            StartCoroutine(SendNumber(price));
        } else {
            flag.gameObject.SetActive(false);
            yxSign.gameObject.SetActive(true);
            StartCoroutine(SetUISpriteAlpha(yxSign, 1, 0, 1));
        }

    }

    private IEnumerator SetUISpriteAlpha(UISprite sp, float time, float from, float to) {
        float interval = 0.05f;
        // Time 1 and interval 0.05 give 20 steps of 0.05 alpha, 0.05 s apart; int.Parse needs the
        // quotient to print as a whole number.
        int num = int.Parse((time / interval).ToString());
        float step = ((to - from) * 1.0f) / (time / interval);
        Color color = sp.color;
        color.a = from;
        sp.color = color;
        for (int i = 0; i < num; i++) {
            color = sp.color;
            color.a += step;
            sp.color = color;
            yield return new WaitForSeconds(interval);
        }
        // The final assignment lands exactly on to, whatever float drift the steps added.
        color.a = to;
        sp.color = color;
    }

    public void ShowWinColor() {
        // A price of 0, as left by Init, skips colouring.
        if (Price == 0)
            return;
        for (int i = 0, count = numbers.Length; i < count; i++) {
            numbers[i].color = winColor;
        }
    }

    private IEnumerator SendNumber(int num) {
        yield return new WaitForSeconds(1);
        // Runs one second after the reveal, the same length as the flag tween.
        MiniGameMgr.i.CheckWishFountainNumber();
    }

    public void ShowWater() {
        StartCoroutine(ShowLittleWater());
    }

    private IEnumerator ShowLittleWater() {
        water.gameObject.SetActive(true);
        yield return new WaitForSeconds(1);
        water.gameObject.SetActive(false);
    }
}
