/*
 * Shows a die, plays a sound and its roll animation with the texture offset for the requested
 * face, then calls the stored callback once with that face when the animation ends.
 */
using UnityEngine;
using Com.Zalsafen.Game.Const;

/// <summary>
/// 掷骰子骰子
/// </summary>
public class RollDiceNum : MonoBehaviour {

	public Transform m_Texture;
	private CallFunc playAnimCallFunc;
	private int m_nSide;
	private bool bIsInRollState;

	void Awake()
	{
		// Hidden until PlayAnim activates it.
		gameObject.SetActive(false);
	}

	// Update is called once per frame
	void Update () {
		if (bIsInRollState && !animation.isPlaying)
		{
			bIsInRollState = false;
			// Callback and side are copied and cleared before the call, so a callback that calls
			// PlayAnim again keeps its new state.
			CallFunc _callFunc = playAnimCallFunc;
			int _nSide = m_nSide;
			playAnimCallFunc = null;
			if (null != _callFunc)
			{
				m_nSide = 0;
				_callFunc(_nSide);
			}
		}
	}
	
	public void PlayAnim(int nSide, CallFunc callFunc)
	{
		gameObject.SetActive (true);
		Vector2 _offset = Vector2.zero;
		m_nSide = nSide;
		// Any side other than 1 to 6 keeps a zero offset.
		switch (nSide) 
		{
		case 1:
			_offset = TravelConst.V_SIDE_1;
			break;
		case 2:
			_offset = TravelConst.V_SIDE_2;
			break;
		case 3:
			_offset = TravelConst.V_SIDE_3;
			break;
		case 4:
			_offset = TravelConst.V_SIDE_4;
			break;
		case 5:
			_offset = TravelConst.V_SIDE_5;
			break;
		case 6:
			_offset = TravelConst.V_SIDE_6;
			break;
		}
		AudioFactory.i.PlaySound ("Audio/Sound/dice", false);
		animation.Play();
		m_Texture.transform.renderer.material.SetTextureOffset ("_MainTex", _offset);
		bIsInRollState = true;
		playAnimCallFunc = callFunc;
	}
}
