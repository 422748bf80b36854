/*
 * Shows one numbered contestant slot in the 3D scene with its number, vote count and pet model.
 * SetZoneInfo rebinds the slot to a number: it fetches that entry's data from BeautyMgr, updates
 * the text meshes and has BeautyScene create and activate the scene pet. With isCreat it also
 * manages a local model. The previous model is parked in petDic under its application number, and
 * a parked model is reused for the new entry or a fresh one is generated and dressed. OnPoint and
 * SetDataAndShow pass the number and data to BeautyUI's info panel.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BeautyItem : MonoBehaviour
{
	public UnityEngine.TextMesh m_txtVote;			// 得票
	public UnityEngine.TextMesh m_txtNo;			// 号码
	private BeautyData m_data;
	public Transform m_tfPet;						// 宠物模型
	public Transform m_tfVote;						// 投票人数图片
	public int m_nNo = 999;	
	
	/// <summary>
	/// Holds models detached from this slot, keyed by m_nApplyNO, so that rebinding to the same
	/// entry reuses them.
	/// </summary>
	private Dictionary<int, GameObject> petDic = new Dictionary<int, GameObject> ();
	
	private void Awake ()
	{
		petDic.Clear ();
	}
	
	private void OnDestory ()
	{
		petDic.Clear ();	
	}	
	
	/// <summary> 显示详细信息 </summary>
	public  void OnPoint ( float offsetX )
	{
		if (BeautyUI.i != null)
		{
			BeautyUI.i.ShowBeautyInfo( m_nNo, m_data, offsetX );
		}
		else
		{
			// While BeautyUI is absent, this retries every second through WaitAndOnPoint.
			StartCoroutine( WaitAndOnPoint( 1, offsetX ) );
		}		
	
	}
	
	public void SetDataAndShow ( Vector3 v3 )
	{		
		// Converts screen x to an offset from centre scaled by hPer, with y fixed at 60. For
		// example, x at 700 on a 1024 screen gives 188/hPer.
		Vector3 p = GlobalParameters.Instance.ActCamera.GetComponent<Camera>().WorldToScreenPoint(v3);
		p.y = 60;
		p.x = (p.x - Com.Zalsafen.Common.Const.Constants.screenWidth/2f)/Com.Zalsafen.Common.Const.Constants.hPer;
		p.z = 0;
		BeautyUI.i.ShowBeautyInfo( m_nNo, m_data, p );
	}
	
	IEnumerator WaitAndOnPoint ( float fWaitTime, float offsetX )
	{
	    yield return new WaitForSeconds(fWaitTime);
		OnPoint( offsetX );
	}	
	
	public void SetPetsInactive ()
	{
		BeautyScene.i.SetPetInactive ( m_nNo );
	}
	
	public void SetPetsActive ()
	{
		BeautyScene.i.SetPetActive ( m_nNo );
	}
	
    /// <summary> 默认从sr数据获取 </summary>
    public void SetZoneInfo ( int no, bool isCreat=false )
    {
		// The old number's pet is deactivated before m_nNo changes.
		BeautyScene.i.SetPetInactive ( m_nNo );
		
		m_nNo = no;
		// temp keeps the previous data for the comparison in the isCreat branch.
		BeautyData temp = m_data;
		// A number below 1 means an empty slot, shown as "--" with no data.
		if( m_nNo < 1 )
		{
			m_data = null;
	        m_txtNo.text = "--";
			m_txtVote.text = string.Empty;
		}
		else
		{
			m_data = BeautyMgr.i.GetDataByNo( m_nNo );
			
			if( m_data == null )
			{
				Com.Zalsafen.Common.Tool.DebugTool.Log("data == null");
				m_txtNo.text = m_nNo.ToString ();
				m_txtVote.text = string.Empty;
			}
			else
			{
				Com.Zalsafen.Common.Tool.DebugTool.Log("data != null");
				m_txtNo.text = m_nNo.ToString ();
				m_txtVote.text = m_data.m_nVote.ToString ();
				
				BeautyScene.i.CreatBeautyPet ( m_nNo, m_data );
				BeautyScene.i.SetPetActive ( m_nNo );
			}
		}
		
		if( isCreat )
		{
			if( m_tfPet != null )
			{
				
				// If the application is the same as before, the current model stays and nothing
				// more runs.
				if( temp != null && m_data != null && temp.m_nApplyNO == m_data.m_nApplyNO )
				{
					return;
				}
				else if( temp != null )
				{
					// The old model is parked on the Water layer with its animation off. It is not
					// destroyed, and this overwrites any entry under the same key.
					petDic[ temp.m_nApplyNO ] = m_tfPet.gameObject;
					Com.Zalsafen.Game.Tool.LayerTool.SetLayer ( m_tfPet.gameObject, "Water" );
					
					var m_tfAni = m_tfPet.GetComponent<Animation>();
					if( m_tfAni != null )
					{
						m_tfAni.enabled = false; 
					}						
					
					m_tfPet = null;
				}
			}
			
			if( m_data == null || m_data.m_petdata == null )
			{
				Com.Zalsafen.Common.Tool.DebugTool.Log("data == null");
			}
			else if( petDic.ContainsKey( m_data.m_nApplyNO ) && petDic[m_data.m_nApplyNO] != null )
			{
				GameObject go = petDic[ m_data.m_nApplyNO ];
				Com.Zalsafen.Game.Tool.LayerTool.SetLayer ( go, "Street" );
				var m_tfAni = go.GetComponent<Animation>();
				if( m_tfAni != null )
				{
					m_tfAni.enabled = true; 
				}							
				NNPetAI npai = go.GetComponent<NNPetAI>();
				npai.basePetScript.enabled = false;
				m_tfPet = go.transform; 
				// The reused model leaves the cache so it is not held twice.
				petDic.Remove ( m_data.m_nApplyNO );
			}
			else
			{
				GameObject go = PetFactory.GeneratePetByData ( m_data.m_petdata, base.transform, 1, true );									
				m_tfPet = go.transform;
				// A new model is parented here with a fixed offset, a scale of 2.6 and zero
				// rotation.
				m_tfPet.localPosition = new Vector3( 0, -80, -20 );
				m_tfPet.localScale = Vector3.one*2.6f;
				m_tfPet.localEulerAngles = Vector3.zero;
				Com.Zalsafen.Game.Tool.LayerTool.SetLayer ( m_tfPet, "Street" );
				NNPetAI npai = go.GetComponent<NNPetAI>();
				npai.SetAI( "beauty", true );
				npai.basePetScript.enabled = false;
				
				// 设置装备
				if( m_data.m_Clothes != null && m_data.m_Clothes != string.Empty )
				{
					// The clothes string is split on underscores, and the parts are passed as
					// dress items.
					string[] tempArr = m_data.m_Clothes.Split('_');
					PetDressMgr.i.HandleDressEvent( go, m_data.m_petdata.m_PetType, tempArr );
				}
			}
		}
    }
}
