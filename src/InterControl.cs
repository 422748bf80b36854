/*
 * Switches an interaction panel between three child menus. Awake shows the two menus and hides the
 * item page. The use-item click swaps to the item page, and the other click hides all three. When
 * its alpha tween reports completion, the panel destroys its own object.
 */
using UnityEngine;

public class InterControl : MonoBehaviour {
	
	[SerializeField]
	private Transform interMenu;
	[SerializeField]
	private Transform userItemMenu;
	[SerializeField]
	private Transform useItemPage;
	// Use this for initialization
	void Awake () {
		interMenu.gameObject.SetActive(true);
		userItemMenu.gameObject.SetActive(true);
		useItemPage.gameObject.SetActive(false);
	}
	
	public void OnTweenAlphaFinished () {
		GameObject.Destroy(this.gameObject);
	}
	
	#region 点击事件
	void OnClickUseItem () {
		interMenu.gameObject.SetActive(false);
		userItemMenu.gameObject.SetActive(false);
		useItemPage.gameObject.SetActive(true);
	}
	
	void OnClickInter () {
		interMenu.gameObject.SetActive(false);
		userItemMenu.gameObject.SetActive(false);
		useItemPage.gameObject.SetActive(false);
	}
	
	void OnClickItem1 () {
		Debug.Log("使用物品1");
	}
	
	void OnClickItem2 () {
		Debug.Log("使用物品2");
	}
	
	void OnClickItem3 () {
		Debug.Log("使用物品3");
	}
	
	void OnClickItem4 () {
		Debug.Log("使用物品4");
	}
	#endregion
}
