/*
 * Drives the look of one street house. ChkDay tints its parts for day or night and picks window
 * and door textures: fixed default items when the zone has no data, otherwise the owner's chosen
 * items with house defaults as fallback. SetItem sends an item by paint subtype to a texture swap
 * on the matching part, or else loads a model that LoadFbxCallback places under the house and then
 * textures. Callback-based texture loads end in LoadTextureCallback, which applies the texture to
 * the Transform or Transform array passed as the load parameter.
 */
using UnityEngine;
using Com.Zalsafen.Common.Data;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;
 
public class ZoneHouse : YxBaseUI {
	public 		TextMesh			m_txtPostCode;	
	public      ZoneItem            zoneItem;
   
    public      GameObject[]        zoneALLDayGameObjects;
	
	public Transform tfWindow;
	public Transform tfDoor;
    public Transform tfPlate;
    public Transform tfFence;
	public Transform tfFloor;
	public Transform tfPlant;
	public StreetLight streetLight;
	
	void Awake()
	{
		// The text size is fixed at 3. A street light without a BoxCollider gets one 50 by 150 by
		// 1, centred 75 up, so it spans from the pivot to 150.
		m_txtPostCode.characterSize = 3;
		
		if(streetLight.GetComponent<BoxCollider>() == null)
		{
			BoxCollider col = streetLight.gameObject.AddComponent<BoxCollider>();
			col.size =  new Vector3(50, 150, 1f);
			col.center =  Vector3.up * 75;
		}
	}
	
	/// <summary>
	/// Window and door colours are reset to white on per-renderer material copies. The extra
	/// objects, fence and floor are tinted through sharedMaterial, so that tint reaches anything
	/// sharing those materials.
	/// </summary>
	public void ChkDay()
	{
		bool day = GameTool.IsDay();
		tfWindow.renderer.material.SetColor("_MainColor", Color.white);
		tfDoor.renderer.material.SetColor("_MainColor", Color.white);
		if(day)
        {
			for(int i = 0; i < zoneALLDayGameObjects.Length; i++)
			{
				// Missing objects, renderers or materials are skipped rather than failing.
				if(zoneALLDayGameObjects[i] == null
				   || zoneALLDayGameObjects[i].renderer == null
				   || zoneALLDayGameObjects[i].renderer.sharedMaterial == null)
				{
					continue; 
				}
                zoneALLDayGameObjects[i].renderer.sharedMaterial.SetColor("_MainColor", Color.white);
			}
			tfFence.renderer.sharedMaterial.SetColor("_MainColor", Color.white);
			tfFloor.renderer.sharedMaterial.SetColor("_MainColor", Color.white);
			
			// With no zone data, the window and street light get textures from fixed default item
			// ids.
			if(zoneItem.mData == null)
			{
				string itemId = "41600101";
				string picName = itemId;
				string path = GameTool.GetTexturePathByItemIdPngId(itemId, picName);
			    tfWindow.renderer.material.mainTexture = UnityTools.GetResources<Texture>(path);
			    tfWindow.renderer.material.SetColor("_MainColor", Color.white);
				
				 itemId = "41900101";
				 picName = itemId;
				 path = GameTool.GetTexturePathByItemIdPngId(itemId, picName);
				 streetLight.SetTexture(UnityTools.GetResources<Texture>(path));
				
				tfDoor.renderer.material.SetColor("_MainColor", Color.white);
			} 
			else
			{
			    // An empty chosen window id falls back to the house item's default street window.
			    // If the house item is unknown, the empty id is passed on. The bool passed to
			    // GetTextureByItemId is true in this day branch and false in the night branch.
			    string itemId = zoneItem.mData.m_userdata.windowItemId;
			    if(CommonUtils.IsEmpty(itemId))
			    {
			    	StdItem itemInfo =	ItemMgr.i.GetStdItem(zoneItem.mData.m_userdata.houseItemId);
					if(itemInfo != null) itemId = itemInfo.dftStreetWindownId;
			    }
			    
				GameTool.GetTextureByItemId(itemId, true, LoadTextureCallback, tfWindow);
				
			    itemId = zoneItem.mData.m_userdata.doorItemId;
			    if(CommonUtils.IsEmpty(itemId))
			    {
			    	StdItem itemInfo =	ItemMgr.i.GetStdItem(zoneItem.mData.m_userdata.houseItemId);
					if(itemInfo != null) itemId = itemInfo.dftStreetDoorId;
			    }
			    
			    GameTool.GetTextureByItemId(itemId, true, LoadTextureCallback, tfDoor);
			}
         }
        else
        {
			for(int i = 0; i < zoneALLDayGameObjects.Length; i++)
			{
				if(zoneALLDayGameObjects[i] == null
				   || zoneALLDayGameObjects[i].renderer == null
				   || zoneALLDayGameObjects[i].renderer.sharedMaterial == null)
				{
					continue;
				}
                // At night the grey tint of about 0.47 replaces white.
                zoneALLDayGameObjects[i].renderer.sharedMaterial.SetColor("_MainColor", new Color(0.47058824f, 0.47058824f, 0.47058824f, 1f));
			}
			tfFence.renderer.sharedMaterial.SetColor("_MainColor", new Color(0.47058824f, 0.47058824f, 0.47058824f, 1f));
			tfFloor.renderer.sharedMaterial.SetColor("_MainColor", new Color(0.47058824f, 0.47058824f, 0.47058824f, 1f));
			
			if(zoneItem.mData == null)
			{
				string itemId = "41600101";
				string picName = itemId;
				string path = GameTool.GetTexturePathByItemIdPngId(itemId, picName);
			    tfWindow.renderer.material.mainTexture = UnityTools.GetResources<Texture>(path);
			    tfWindow.renderer.material.SetColor("_MainColor", new Color(0.47058824f, 0.47058824f, 0.47058824f, 1f));
				
				 itemId = "41900101";
				 picName = itemId;
				 path = GameTool.GetTexturePathByItemIdPngId(itemId, picName);
				 streetLight.SetTexture(UnityTools.GetResources<Texture>(path));
				
				tfDoor.renderer.material.SetColor("_MainColor", new Color(0.47058824f, 0.47058824f, 0.47058824f, 1f));
			} 
			else
			{
			    string itemId = zoneItem.mData.m_userdata.windowItemId;
			    if(CommonUtils.IsEmpty(itemId))
			    {
			    	StdItem itemInfo =	ItemMgr.i.GetStdItem(zoneItem.mData.m_userdata.houseItemId);
					if(itemInfo != null) itemId = itemInfo.dftStreetWindownId;
			    }
			    
				GameTool.GetTextureByItemId(itemId, false, LoadTextureCallback, tfWindow);
				
			    itemId = zoneItem.mData.m_userdata.doorItemId;
			    if(CommonUtils.IsEmpty(itemId))
			    {
			    	StdItem itemInfo =	ItemMgr.i.GetStdItem(zoneItem.mData.m_userdata.houseItemId);
					if(itemInfo != null) itemId = itemInfo.dftStreetDoorId;
			    }
			    
			    GameTool.GetTextureByItemId(itemId, false, LoadTextureCallback, tfDoor);
			}
        }
		
		// The street light runs its own day check after the house.
		streetLight.ChkDay();
	}
	
	/// <summary>
	/// Both overloads turn an empty itemId into dftItemId, then load by path with the target or
	/// targets as the parameter, so LoadTextureCallback knows where to apply the texture.
	/// </summary>
	private void SetTexture(Transform[] tfs, string itemId, string dftItemId = "")
	{
		if(CommonUtils.IsEmpty(itemId))
		{
			itemId = dftItemId;
		}
		string path = GameTool.GetTexturePathByItemId(itemId);
		UnityTools.GetRes<Texture>(path, LoadTextureCallback, tfs);
    }
	
	private void SetTexture(Transform tf, string itemId, string dftItemId = "")
	{
		if(CommonUtils.IsEmpty(itemId))
		{
			itemId = dftItemId;
		}
		string path = GameTool.GetTexturePathByItemId(itemId);
		UnityTools.GetRes<Texture>(path, LoadTextureCallback, tf);
    }
	
	public void RemoveItem(PaintSubs type) 
	{
		switch(type) 
        {
		case PaintSubs.Plant:
			break;
		}
	}
	
	/// <summary>
	/// Empty or unknown ids are ignored. A fence is only retextured when the current fence object
	/// already has this item id as its name, so a new fence id falls through to the model load.
	/// Unlisted subtypes also load a model.
	/// </summary>
	public void SetItem(string itemId)
	{
		if(CommonUtils.IsEmpty(itemId))
		{
			return;
		}
		StdItem info = ItemMgr.i.GetStdItem(itemId);
		if(info == null)
		{
			return;
		}
		
        switch((PaintSubs)(info.Sub))
        {
		case PaintSubs.Fence:
			if(tfFence != null && tfFence.name == itemId)
			{
				SetTexture(tfFence, itemId, "41800101");
				return;
			}
			break;
		case PaintSubs.Plant:
			SetTexture(tfPlant, itemId, "42500101");
			return;
		case PaintSubs.Door:
			SetTexture(tfDoor, itemId, string.Empty);
			return;
		case PaintSubs.Window:
			SetTexture(tfWindow, itemId, string.Empty);
			return;
		case PaintSubs.GroundPaint:
			SetTexture(tfFloor, itemId, "42600101");
			return;
		case PaintSubs.Plate:
			SetTexture(tfPlate, itemId, "41a00101");
			return;
		case PaintSubs.StreetLampColor://路灯杆
			SetTexture(streetLight.rod.transform, itemId, "41900101");
			return;
        }
		
		UnityTools.GetRes<GameObject>(GameTool.GetFbxPathByItemId(itemId), LoadFbxCallback, itemId);
	}
	
	/// <summary>
	/// A failed load is dropped. For a fence, the old fence object is destroyed and the new model
	/// takes its place at z -173. The model is named by its item id, so a later SetItem with the
	/// same id retextures it instead of loading it again.
	/// </summary>
	private void LoadFbxCallback(DownLoadData data)
	{
	    if(data.obj == null)
	    {
	        return;
	    }

		string fbxId = data.param as string;
		
		StdItem info = ItemMgr.i.GetStdItem(fbxId);
		Transform tf = null;
		switch((PaintSubs)info.Sub)
		{
		case PaintSubs.Fence:
			tf = tfFence;
			break;
		}
		if(tf != null)
		{
			GameTool.Destroy(tf);
		} 
		
		tf = (data.obj as GameObject).transform;
	    tf.parent = transform;
		tf.localPosition = Vector3.zero;
		tf.localEulerAngles = Vector3.zero;
		LayerTool.SetLayer(tf, "Street");
		tf.name = fbxId;
		
		switch((PaintSubs)info.Sub)
		{
		case PaintSubs.Fence:
			tfFence = tf;
			tfFence.localPosition = new Vector3(0,0,-173);
			break;
		}

		SetTexture(tf, fbxId);
	}
	
	/// <summary>
	/// A null result is ignored. A Transform array parameter gets the texture on each valid entry,
	/// and any other parameter is treated as one Transform. Targets without a renderer or material
	/// are skipped.
	/// </summary>
	private void LoadTextureCallback(DownLoadData data)
	{
        Transform tf = null;
        Transform[] tfs = null;
        if(data == null)
        {
            return;
        }
	    if(data.param is Transform[])
	    {
	        tfs = data.param as Transform[];
	    }
	    else
	    {
			tf = data.param as Transform;
		}
        if(tf != null && tf.renderer != null && tf.renderer.material != null)
        {
            tf.renderer.material.mainTexture = data.obj as Texture;
        }
        if(tfs != null)
        {
            for(int i = 0; i < tfs.Length; ++ i)
            {
                if(tfs[i] != null 
                   && tfs[i].renderer != null 
                   && tfs[i].renderer.material != null)
                {
                    tfs[i].renderer.material.mainTexture = data.obj as Texture;
                }
            }
        }
	}
}
