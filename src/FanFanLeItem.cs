/*
 * Shows one face-down card with a price: Init hides the flag and turns off taps, SetNumbers fills
 * one digit sprite per digit and turns taps on, and ShowPrice reveals the card on a tap. The
 * reveal fades in either the digits and sign or, when IsShowSign is set, the yxSign. After one
 * second it reports the price to MiniGameMgr and asks it to check the numbers.
 */
using UnityEngine;
using System.Collections;
using Com.Zalsafen.Game.Logic;

public class FanFanLeItem : MonoBehaviour 
{
	public Transform flag;
	public Transform nums;
	public Transform food;
	public UISprite sign;
	public UISprite yxSign;
	public UISprite[] numbers;
	
	/// <summary>
	/// Flag x offsets for one- to four-digit prices, indexed by digit count minus one.
	/// </summary>
	private int[] Xs = new int[] {-16, -30, -42, -53};
	private Color winColor = new Color(255f / 255f, 69f / 255f, 171f / 255f);
	private bool isShowSign;
	private int price;
	
	public bool IsShowSign
	{
		set { isShowSign = value; }
		get { return isShowSign; }
	}
	
	public int Price
	{
		get { return price; }
	}

    public void Init()
	{
		food.gameObject.SetActive(true);
		flag.gameObject.SetActive(false);
		yxSign.gameObject.SetActive(false);
		price = 0;
		GetComponent<BoxCollider>().enabled = false;
		isShowSign = false;
	}
	
	public void SetNumbers(int num)
	{
		string numString = num.ToString();
		// Each digit character becomes a sprite name, and digit slots past the price's length are
		// hidden.
		price = num;
		int len = numString.Length;
		for (int i = 0; i < len; i++)
		{
			numbers[i].spriteName = numString[i].ToString();
			numbers[i].gameObject.SetActive(true);
			numbers[i].color = Color.white;
		}
		
		int full = numbers.Length;
		if (full - len > 0)
		{
			for (int i = len; i < full; i++)
			{
				numbers[i].gameObject.SetActive(false);
			}
		}

		Vector3 flagPos = flag.localPosition;
		flagPos.x = Xs[len - 1];
		flagPos.y = -30f;
		flag.localPosition = flagPos;

		flag.gameObject.SetActive(false);
		GetComponent<BoxCollider>().enabled = true;
	}
	
	public void ShowPrice()
	{
		AudioFactory.i.PlayBtnClickOk();
		food.gameObject.SetActive(false);
		// The collider is disabled so a card reveals only once until SetNumbers runs again.
		GetComponent<BoxCollider>().enabled = false;
		if (!isShowSign)
		{
			flag.gameObject.SetActive(true);
			Vector3 fromPos = flag.localPosition;
			Vector3 toPos = fromPos;
			toPos.y = 10f;
			YXTweenTool.SetTweenPosition(flag.gameObject, 1f, fromPos, toPos, null);

			for (int i = 0, full = numbers.Length; i < full; i++)
			{
				if (numbers[i].gameObject.activeInHierarchy)
				{
					StartCoroutine(SetUISpriteAlpha(numbers[i], 1f, 0f, 1f));
				}
			}
			
			StartCoroutine(SetUISpriteAlpha(sign, 1f, 0f, 1f));
			
			StartCoroutine(SendNumber(price));
		}
		else
		{
			flag.gameObject.SetActive(false);
			yxSign.gameObject.SetActive(true);
			StartCoroutine(SetUISpriteAlpha(yxSign, 1f, 0f, 1f));
			StartCoroutine(SendNumber(price));
		}
	}

    IEnumerator SetUISpriteAlpha(UISprite sp, float time, float from, float to)
    {
        float interval = 0.05f;
        // With time 1 and interval 0.05 this gives 20 steps of 0.05 alpha each, and alpha is set
        // to the target exactly at the end.
        int num = int.Parse((time / interval).ToString());

	    float step = (to - from) * 1f / (time / interval);
	    Color c = sp.color;
		c.a = from;
	    sp.color = c;
	    for (int i = 0; i < num; i++)
	    {
		    c = sp.color;
		    c.a += step;
		    sp.color = c;
			
		    yield return new WaitForSeconds(interval);
	    }
	    c.a = to;
	    sp.color = c;
    }

	public void ShowWinColor()
	{
		int full = numbers.Length;
		for (int i = 0; i < full; i++)
		{
			numbers[i].color = winColor;
		}
	}
	
	IEnumerator SendNumber(int num)
	{
		// Waits for the one-second reveal fades before reporting.
		yield return new WaitForSeconds(1f);
		MiniGameMgr.i.AddNumber(price);
		MiniGameMgr.i.CheckFanFanLeNumber();
	}
}
