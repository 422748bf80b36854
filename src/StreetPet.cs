/*
 * Component on a pet in the street scene that holds the owner's user data, pet data, a stop flag
 * and a speed. Clicking another player's pet stops it and restarts the pet clicked before it
 * through StreetMgr. It then shows the owner's home info near the pet and records itself as
 * StreetMgr's current clicked pet. Run1 stores a speed and turns the pet model by the sign of that
 * speed.
 */
using UnityEngine;
using Com.Zalsafen.Game.Data;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Common.Manager;
using Com.Zalsafen.Common;
using Com.Zalsafen.Common.Data;
using Com.Zalsafen.Common.Tool;

public class StreetPet : MonoBehaviour 
{
	private const int BASE_RENDER_QUEUE = 3000;
	private const int RENDER_QUEUE_INTER = 4;
	
	public Transform m_tfPet;
	public Transform m_tfHead;
	public Transform m_tfHeadBg;
	
	public UserData m_user;
	public PetData m_pet;
	
	private bool m_bStop;
	
	private float m_speed;
	/// <summary>
	/// Yaw angles for m_tfPet: Run1 uses vLeft (y 90) for positive speed and vRight (y 270) for
	/// negative speed.
	/// </summary>
	private static Vector3 vLeft= new Vector3(0f, 90, 0f);
	private static Vector3 vRight = new Vector3(0f, 270f, 0f);
	
	public void SetData(UserData ud, PetData pet)
	{
		m_user = ud;
		m_pet = pet;
	}
	
	public bool IsStop
	{
		get{return m_bStop;}
	    set{m_bStop = value;}
	}
	
	public float m_Speed
	{
	   get{return m_speed;}
	}
	
	/// <summary>
	/// Ignores clicks on the player's own pet and on the pet already selected. Otherwise only one
	/// pet stays stopped at a time: the previous selection is unstopped and run again at its stored
	/// speed before this one stops.
	/// </summary>
	public void OnClickPet()
	{
		DebugTool.Log("[StreetPetEventHandler.OnFingerDown] hitPet.m_user.strUserId : " + m_user.strUserId);
		if(m_user.strUserId == UserMgr.i.MyUserData.strUserId )
		{
			return;
		}
		
		if(StreetMgr.i.nowClickStreetPet == this)
		{
			return;
		}
		if(StreetMgr.i.nowClickStreetPet != null)
		{
		    StreetMgr.i.nowClickStreetPet.IsStop = false;
		    NNPetAI pai = StreetMgr.i.nowClickStreetPet.GetComponent<NNPetAI>();
		    StreetMgr.i.DoRun(pai, StreetMgr.i.nowClickStreetPet.m_Speed);
		}
		m_bStop = true;
		HomeInfoData data = new HomeInfoData(m_user);
        // The pet's world position goes to a screen point and back through the UI camera, so the
        // info panel sits over the pet, shifted by -200.
        Vector3 screenPos = GameUtils.WorldToScreenPoint(this.transform.position);
		UIParent.GetUI<StreetUI>().ShowHomeInfo(m_user.nPlate, data, 0, 0);
        UIParent.GetUI<StreetUI>().SetShowHomeInfoPos(UICamera.currentCamera.ScreenToWorldPoint(screenPos), -200);
		// Recorded last so the next click can find this pet and restart it.
		StreetMgr.i.nowClickStreetPet = this;
		NAIUtils.PlayAnim(m_tfPet.GetComponent<NNPetAI>(), "zl_idle");
	}
	
	/// <summary>
	/// The speed is stored even when it is zero, and zero leaves the facing unchanged. For example,
	/// 2.5 faces y 90 and -2.5 faces y 270.
	/// </summary>
	public void Run1(float speed)
	{
		m_speed = speed;
		if(speed == 0)
		{
			return;
		}
		else if(speed > 0)
		{
			m_tfPet.localEulerAngles = vLeft;
		}
		else
		{
			m_tfPet.localEulerAngles = vRight;
		}
	}
	
	/// <summary>
	/// Stores the speed without turning the model.
	/// </summary>
	public void Run(float speed)
	{
		m_speed = speed;
	}
	
	public void RunOther()
	{
	}
	
	public void Stop() 
	{
		
	}
}
