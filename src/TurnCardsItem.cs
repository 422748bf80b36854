/*
 * A single card in the flip-card game. It shows an item icon on its front and can be flipped,
 * abandoned, restored, shuffled and highlighted. Init loads the icon and resets the card to a
 * valid state. The card's button switches between DoAbandon and DoRecover depending on its current
 * label text, and each reports the item to MiniGameMgr. A click on the card body hands the card to
 * MiniGameMgr.SelectCard. isValid marks whether the card is still in play: abandoned or selected
 * cards no longer flip, move or shake.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.Manager;

/// <summary>
/// 翻牌子脚本
/// </summary>
public class TurnCardsItem : YxBaseUI
{
	/// <summary>
	/// 牌正面背景
	/// </summary>
	public UITexture bgForward;
	/// <summary>
	/// 牌反面背景
	/// </summary>
	public UISprite bgBack;
	/// <summary>
	/// 物品图标
	/// </summary>
	public UITexture item;
	/// <summary>
	/// 操作按钮
	/// </summary>
	public UISprite btn;
	/// <summary>
	/// 已经放弃标记
	/// </summary>
	public UISprite flagAbandon;
	/// <summary>
	/// 发光旋转特效
	/// </summary>
	public UISprite mLight;
	/// <summary>
	/// 放弃按钮label
	/// </summary>
	public UILabel btnLabel;
	/// <summary>
	/// 牌根节点
	/// </summary>
	public Transform itemParent;
	/// <summary>
	/// 放弃shader
	/// </summary>
	public Shader abandonShader;
	/// <summary>
	/// 正常shader
	/// </summary>
	private Shader normalShader;

	/// <summary>
	/// Both button texts are filled in Init and compared against btnLabel.text in OnBtnClick, so
	/// the label text itself acts as the abandon/restore state.
	/// </summary>
	string btnRecoverName = string.Empty;
	string btnAbandonName = string.Empty;

	/// <summary>
	/// 物品是否可选择
	/// </summary>
	private bool isValid = true;

	/// <summary>
	/// The icon resource name given to Init or SetItem; DoAbandon and DoRecover report it to
	/// MiniGameMgr.
	/// </summary>
	private string itemId = string.Empty;

	public bool IsValid
	{
		get { return isValid; }
	}

	public override void FreshLanguage()
	{
		base.FreshLanguage();
		GameTool.SetUILabelFont(btnLabel);
	}


	void Awake()
	{
		FreshLanguage();
	}

	/// <summary>
	/// 初始化
	/// </summary>
	/// <param name="tex">Tex.</param>
	public void Init(string tex)
	{
		//获取shader
		normalShader = Shader.Find("Unlit/Transparent Colored");
		//获取按钮label名称
		btnRecoverName = LocalLang.MiniGames.RECOVER_CARD;
		btnAbandonName = LocalLang.MiniGames.ABANDON_CARD;

		//关闭发光特效和已放弃标记
		mLight.gameObject.SetActive(false);
		flagAbandon.gameObject.SetActive(false);
		//设置牌背面和正面的显示状态
		bgBack.gameObject.SetActive(true);
		bgForward.gameObject.SetActive(true);
		// The icon is loaded from the "icon/" resource folder, and the same name is stored as
		// itemId.
		item.mainTexture = UnityTools.GetResources<Texture>("icon/" + tex, true);

		itemId = tex;

		btnLabel.text = btnAbandonName;

		isValid = true;
	}
	
	public void SetItem(string id)
	{
		item.mainTexture = UnityTools.GetResources<Texture>("icon/" + id, true);
		itemId = id;
	}

	/// <summary>
	/// 翻牌
	/// </summary>
	/// <param name="idx">1背面到正面，2正面到背面</param>
	public void TurnOverCard(int idx)
	{
		// Cards with isValid false never flip. For this reason PlayAnim flips the card first and
		// only then marks it invalid.
		if (!isValid)
			return;
		
		if (idx == 1)
		{
			StartCoroutine(TurnCards(bgBack.transform,itemParent,0.5f));
		}else if (idx == 2)
		{
			StartCoroutine(TurnCards(itemParent,bgBack.transform,0.5f));
		}
	}

	/// <summary>
	/// A two-step flip. tra1 turns from 0 to 90 degrees on Y, where it is edge-on. tra2 is then
	/// shown at -90 degrees and turned back to 0, which looks like one continuous turn. tra1 is
	/// reset to zero so it lies flat for the next flip. With time 0.5 the whole flip takes about
	/// one second.
	/// </summary>
	IEnumerator TurnCards(Transform tra1, Transform tra2,float time)
	{
		//先显示第一张，并翻转
		tra1.gameObject.SetActive(true);
		tra2.gameObject.SetActive(false);
		YXTweenTool.SetTweenRotation(tra1.gameObject,0,time,Vector3.zero,new Vector3(0,90,0),UITweener.Method.Linear,null);
		
		yield return new WaitForSeconds(time * 1);		
		tra2.eulerAngles = new Vector3(0,-90,0);
		tra2.gameObject.SetActive(true);
		YXTweenTool.SetTweenRotation(tra2.gameObject,0,time,new Vector3(0,-90,0),Vector3.zero,UITweener.Method.Linear,null);

		tra1.gameObject.SetActive(false);
		tra1.eulerAngles = Vector3.zero;
	}

	public void OnBtnClick(GameObject obj)
	{
		AudioFactory.i.PlayBtnClickOk();
		if (obj == btn.gameObject)
		{
			//按钮控制
			if (btnLabel.text == btnAbandonName)
			{
				DoAbandon();
			}
			else if (btnLabel.text == btnRecoverName)
			{
				DoRecover();
			}
		}
		else if (obj == gameObject)
		{
			OnCardSelect();
		}
	}

	private void DoAbandon()
	{
		// Abandoning is refused while MiniGameMgr.i.ValidCards is 3 or lower.
		if (MiniGameMgr.i.ValidCards <= 3)
		{
			NoticeUI.INote(LocalLang.MiniGames.CANNOT_ABANDON_CARD);
			return;
		}
		btnLabel.text = btnRecoverName;

		// One material with the abandon shader is shared by the card front and the icon. The
		// collider is disabled so an abandoned card cannot be picked; TurnCardsUI.PlayAnimation
		// later enables colliders only on valid cards.
		Material mat = new Material(abandonShader);
		bgForward.material = mat;
		item.material = mat;
		flagAbandon.gameObject.SetActive(true);
		isValid = false;
		MiniGameMgr.i.DoAbandon(itemId);
		GetComponent<BoxCollider>().enabled = false;

		btn.spriteName = "btn_recover";
		btnLabel.color = Color.white;

	}

	private void DoRecover()
	{
		btnLabel.text = btnAbandonName;

		Material mat = new Material(normalShader);
		bgForward.material = mat;
		item.material = mat;
		flagAbandon.gameObject.SetActive(false);
		isValid = true;
		MiniGameMgr.i.DoRecover(itemId);

		btn.spriteName = "btn_forbid";
		// This is the same brown colour that TurnCardsUI uses for the starting button state.
		btnLabel.color = new Color(112f / 255f,60f / 255f,2f / 255f);
	}

	/// <summary>
	/// The button is always hidden. Only valid cards show their back and slide; invalid cards stay
	/// in place.
	/// </summary>
	public void Move(Vector3 from,Vector3 to)
	{
		btn.gameObject.SetActive(false);
		if (isValid)
		{
			bgBack.gameObject.SetActive(true);
			YXTweenTool.SetTweenPosition(gameObject,0,0.5f,from,to,UITweener.Method.Linear,null);
		}
	}

	public void OnCardSelect()
	{
		MiniGameMgr.i.SelectCard(this);
		// The collider is disabled right away so the same card cannot be selected twice.
		GetComponent<BoxCollider>().enabled = false;

	}

	public void PlaySelectAnim()
	{
		StartCoroutine(PlayAnim());
	}

	/// <summary>
	/// The flip is started while isValid is still true. Setting isValid to false afterwards keeps
	/// PlayEndAnim from dealing a new item to this card. After one second, the light effect turns
	/// 720 degrees over three seconds.
	/// </summary>
	IEnumerator PlayAnim()
	{
		TurnOverCard(1);
		AudioFactory.i.PlaySound("Audio/Sound/fanpai",false);
		isValid = false;
		yield return new WaitForSeconds(1);
		mLight.gameObject.SetActive(true);
		YXTweenTool.SetTweenRotation(mLight.gameObject,0,3,Vector3.zero,new Vector3(0,0,360 * 2),UITweener.Method.Linear,null);
	}

	public void Shake(Vector3 pos)
	{
		if (isValid)
			StartCoroutine(DoShake(pos));
	}

	/// <summary>
	/// Makes four 0.1 second jumps, each starting from pos to a random offset. The integer
	/// Random.Range gives offsets from -50 to 49 on each axis. The card is then snapped back to
	/// pos.
	/// </summary>
	IEnumerator DoShake(Vector3 pos)
	{
		for (int i = 0; i < 4; i++)
		{
			Vector3 pp = new Vector3(pos.x + UnityEngine.Random.Range(-50,50), pos.y + UnityEngine.Random.Range(-50,50),0);
			YXTweenTool.SetTweenPosition(gameObject,0,0.1f,pos,pp,UITweener.Method.Linear,null);
			yield return new WaitForSeconds(0.1f);
		}
		transform.localPosition = pos;
	}
}
