/*
 * Places, moves, rotates and removes a house's furniture and decoration items and reports the
 * changes to the bag logic. Place picks one of three flows. Street house parts are slotted by Type
 * and Sub and queued for CommitStreetItem. Texture-only items are painted onto fixed scene
 * transforms. Model items load through CreatePaintItem, LoadedPaintFbxCallback,
 * CreateItemCallbackInit, GenItemTextures and LoadTextureCallBack before CreatePaintItemCallback
 * positions them. While editing, one target is set by SwitchTarget and changed by MovePaintItem
 * and Rotate; collision callbacks fill paintCollisionDict, which blocks moves and commits.
 * PrePlacePaintItem snapshots the items so that SubmitPlaceData can send only what differs when
 * editing ends.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Com.Zalsafen.Common.Data;
using Com.Zalsafen.Common.Plat;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;
using UnityEngine;


/// <summary>
/// Singleton reached through i. Most registries are keyed by BagItem.key, and a loaded model's
/// GameObject is renamed to that key, so object names and item keys line up.
/// </summary>
public class PaintMgr
{
	private const int WINDOW_LIMIT_LEFT = -30;
	private const int WINDOW_LIMIT_RIGHT = 30;
	private const int WINDOW_LIMIT_TOP = -30;
	private const int WINDOW_LIMIT_BOTTOM = 0;

	private const int DECORATE_LIMIT_LEFT = -100;
	private const int DECORATE_LIMIT_RIGHT = 40;
	private const int DECORATE_LIMIT_FAR = -50;
	private const int DECORATE_LIMIT_NEAR = 10;

	private const int DOOR_WINDOW_LEFT = 20;
	private const int DOOR_WINDOW_RIGHT = -20;
	private const int DOOR_WINDOW_TOP = -10;

	/// <summary>
	/// Swapped onto an item's renderers while it overlaps something. The constructor overwrites the
	/// serialized value with Global.i.expireMat.
	/// </summary>
	[SerializeField]
	private Material expireMat;

	/// <summary>
	/// Upper z limit applied by MovePaintItem on a Back move when the target's location is Lobby,
	/// BedRoom or BathRoom.
	/// </summary>
	[SerializeField]
	private float HousePaintMaxZ = 50;

	/// <summary>
	/// Upper z limit applied by MovePaintItem on a Back move when the target's location is Yard.
	/// </summary>
	[SerializeField]
	private float YardPaintMaxZ = -900;

	/// <summary>
	/// Builds only the three dictionaries that LogoutGC later nulls. The other collections come
	/// from field initializers and survive LogoutGC on the old instance.
	/// </summary>
	private PaintMgr()
	{
		bagItemsDic = new Dictionary<string, BagItem>();
		bagItemTransformDic = new Dictionary<string, Transform>();
		paintItemNormalMat = new Dictionary<Transform, Dictionary<Transform, Material[]>>();
		expireMat = Global.i.expireMat;
	}

	public const string PAINT_POOL_NAME = "paintPl";

	/// <summary>
	/// One-shot guard for SetWallFloorTFTextures. OnLeaveHouse clears the recorded defaults but not
	/// this flag, so defaults are recorded again only after this is set back to false.
	/// </summary>
	public bool IsWallFloorInited
	{
		get
		{
			return this._wallFloorInitFlag;
		}
		set
		{
			this._wallFloorInitFlag = value;
		}
	}

	/// <summary>
	/// Setting this also switches every placed model's BoxCollider between trigger and solid
	/// through SetAllFurnitureTrigger. SwitchTarget and TextureLoadedCall read it to hide the find
	/// coin and to play the wallpaper sound.
	/// </summary>
	public bool isInPaintState
	{
		get
		{
			return this.m_isInPaintState;
		}
		set
		{
			this.m_isInPaintState = value;
			SetAllFurnitureTrigger(value);
		}
	}

	/// <summary>
	/// Records each wall or floor transform's current main texture so
	/// ResetOnlyChangeTextureTransToDefault can restore it after a texture-only item is removed.
	/// Only the first call with a non-empty array records anything.
	/// </summary>
	public void SetWallFloorTFTextures(Transform[] wallFloorTfs)
	{
		if (wallFloorTfs == null || wallFloorTfs.Length == 0)
		{
			return;
		}
		if (!IsWallFloorInited)
		{
			IsWallFloorInited = true;
			foreach (Transform tf in wallFloorTfs)
			{
				if (null == tf)
				{
					continue;
				}
				// A transform with no texture is hidden and stored with a null default, so a later
				// reset hides it again instead of restoring a texture.
				if (null != tf.renderer && null != tf.renderer.material && null == tf.renderer.material.mainTexture)
				{
					tf.gameObject.SetActive(false);
				}
				this.onlyReplaceTextureDefault[tf] = tf.renderer.material.mainTexture;
			}
		}
	}

	/// <summary>
	/// Current edit target. Its transform and item are always replaced together, by SwitchTarget,
	/// UnSelect and UnPlacePaintItem.
	/// </summary>
	private Transform tarTf
	{
		get
		{
			return this._tarTf;
		}
	}

	private BagItem tarItem
	{
		get
		{
			return this._tarItem;
		}
	}

	/// <summary>
	/// Created on first access, and created again after LogoutGC has cleared the static reference.
	/// </summary>
	public static PaintMgr i
	{
		get
		{
			if (_i == null)
			{
				_i = new PaintMgr();
			}
			return _i;
		}
	}

	/// <summary>
	/// After this call the old instance's three main dictionaries are null, so only the instance
	/// returned by a later access to i should be used.
	/// </summary>
	public void LogoutGC()
	{
		this.bagItemsDic = null;
		this.bagItemTransformDic = null;
		this.paintItemNormalMat = null;
		_i = null;
	}

	/// <summary>
	/// Forgets every reference to an item's loaded model and then destroys it. mutexPaintItemDic
	/// and lastCommitPlaceInfo are left as they are. Nothing happens when the key has no transform
	/// or the transform is already destroyed.
	/// </summary>
	private void DestroyBagItemTf(BagItem item)
	{
		if (this.bagItemTransformDic.ContainsKey(item.key) == false)
		{
			return;
		}

		Transform tf;
		bagItemTransformDic.TryGetValue(item.key, out tf);

		if (tf == null)
		{
			return;
		}
		if (bagItemsDic.ContainsKey(item.key))
		{
			bagItemsDic.Remove(item.key);
		}


		if (paintItemNormalMat.ContainsKey(tf))
		{
			paintItemNormalMat.Remove(tf);
		}

		if (selectedTransforms.ContainsKey(tf))
		{
			selectedTransforms.Remove(tf);
		}

		// paintCollisionDict is keyed by object name, and CreateItemCallbackInit sets a model's
		// name to its item key.
		if (paintCollisionDict.ContainsKey(tf.name))
		{
			paintCollisionDict.Remove(tf.name);
		}

		// The path-grid removal uses the transform being destroyed. Floor items are skipped
		// because they are never placed into the grid.
		if (item.Sub != (int)PaintSubs.Floor)
		{
			if (tf != null)
			{
				AstarTool.RemoveObject(tf.gameObject);
			}
		}

		// Unity destroys the object at the end of the frame, but the dictionary entry goes at
		// once, so later lookups by key fail right away.
		UnityEngine.Object.Destroy(tf.gameObject);
		this.bagItemTransformDic.Remove(item.key);
	}

	/// <summary>
	/// Only forgets references. It destroys no objects and keeps the target, cachedBagItems,
	/// lastCommitPlaceInfo, the street dictionaries and IsWallFloorInited.
	/// </summary>
	public void OnLeaveHouse()
	{
		this.bagItemsDic.Clear();
		this.bagItemTransformDic.Clear();
		this.paintItemNormalMat.Clear();
		this.selectedTransforms.Clear();
		this.paintCollisionDict.Clear();
		this.onlyReplaceTextureDefault.Clear();
		this.mutexPaintItemDic.Clear();
	}

	/// <summary>
	/// Takes the before-editing snapshot that AfterPlacePaintItem compares against. It stores
	/// clones so that later edits to the live items leave the snapshot unchanged, and it sets
	/// cached so SubmitPlaceData will run. A mutex item whose key is also in bagItemsDic is stored
	/// once, as the mutex clone.
	/// </summary>
	public void PrePlacePaintItem()
	{
		this.cached = true;
		this.cachedBagItems = new Dictionary<string, BagItem>();
		foreach (var keyValuePair in this.bagItemsDic)
		{
			this.cachedBagItems[keyValuePair.Key] = keyValuePair.Value.Clone();
		}
		foreach (var keyValuePair in this.mutexPaintItemDic)
		{
			foreach (var keyValuePair2 in keyValuePair.Value)
			{
				foreach (var keyValuePair3 in keyValuePair2.Value)
				{
					this.cachedBagItems[keyValuePair3.Value.key] = keyValuePair3.Value.Clone();
				}
			}
		}
	}

	/// <summary>
	/// Linear scan through every Type, Location and Sub slot for an item with this key.
	/// </summary>
	private bool IsMutexDicContainsKey(string key)
	{
		bool result = false;
		foreach (var keyValuePair in this.mutexPaintItemDic)
		{
			foreach (var keyValuePair2 in keyValuePair.Value)
			{
				foreach (var keyValuePair3 in keyValuePair2.Value)
				{
					if (keyValuePair3.Value.key == key)
					{
						result = true;
						break;
					}
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Same scan as IsMutexDicContainsKey, returning the matching item, or null when no slot holds
	/// the key.
	/// </summary>
	private BagItem GetMutexItemByKey(string key)
	{
		BagItem result = null;
		foreach (var keyValuePair in this.mutexPaintItemDic)
		{
			foreach (var keyValuePair2 in keyValuePair.Value)
			{
				foreach (var keyValuePair3 in keyValuePair2.Value)
				{
					if (keyValuePair3.Value.key == key)
					{
						result = keyValuePair3.Value;
						break;
					}
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Builds the list of bag items whose placement changed since PrePlacePaintItem. Keys come from
	/// the snapshot, then from the live models, then from the mutex slots, without duplicates. For
	/// example, with snapshot {A,B}, live {B,C} and B moved, it returns A (removed), B (changed)
	/// and C (added).
	/// </summary>
	public List<BagItem> AfterPlacePaintItem()
	{
		List<BagItem> list = new List<BagItem>();
		List<string> list2 = new List<string>();
		foreach (var keyValuePair in this.cachedBagItems)
		{
			if (!list2.Contains(keyValuePair.Key))
			{
				list2.Add(keyValuePair.Key);
			}
		}
		foreach (var keyValuePair in this.bagItemsDic)
		{
			if (!list2.Contains(keyValuePair.Key))
			{
				list2.Add(keyValuePair.Key);
			}
		}
		foreach (var keyValuePair in this.mutexPaintItemDic)
		{
			foreach (var keyValuePair2 in keyValuePair.Value)
			{
				foreach (var keyValuePair3 in keyValuePair2.Value)
				{
					if (!list2.Contains(keyValuePair3.Value.key))
					{
						list2.Add(keyValuePair3.Value.key);
					}
				}
			}
		}
		for (int i = 0; i < list2.Count; i++)
		{
			string text = list2[i];
			// The returned entries are BagMgr's objects, not the copies held here. Keys no longer
			// in the bag are skipped.
			BagItem itemByKey = BagMgr.i.GetItemByKey(text);
			if (itemByKey == null)
			{
				continue;
			}
			// Non-mutex items are compared against bagItemsDic, and mutex items against the slots
			// in mutexPaintItemDic.
			if (!itemByKey.IsMutexPaintItem)
			{
				if (this.cachedBagItems.ContainsKey(text) && !this.bagItemsDic.ContainsKey(text))
				{
					if (!list.Contains(itemByKey))
					{
						list.Add(itemByKey);
					}
				}
				else if (this.cachedBagItems.ContainsKey(text) && this.bagItemsDic.ContainsKey(text))
				{
					// An item present before and after counts only when IsDisplayAttrChanged
					// reports a difference between snapshot and live copy.
					if (this.cachedBagItems[text].IsDisplayAttrChanged(this.bagItemsDic[text]) && !list.Contains(itemByKey))
					{
						list.Add(itemByKey);
					}
				}
				else if (!this.cachedBagItems.ContainsKey(text) && this.bagItemsDic.ContainsKey(text))
				{
					if (!list.Contains(itemByKey))
					{
						list.Add(itemByKey);
					}
				}
			}
			else if (this.cachedBagItems.ContainsKey(text) && !this.IsMutexDicContainsKey(text))
			{
				if (!list.Contains(itemByKey))
				{
					list.Add(itemByKey);
				}
			}
			else if (this.cachedBagItems.ContainsKey(text) && this.IsMutexDicContainsKey(text))
			{
				if (this.cachedBagItems[text].IsDisplayAttrChanged(this.GetMutexItemByKey(text)) && !list.Contains(itemByKey))
				{
					list.Add(itemByKey);
				}
			}
			else if (!this.cachedBagItems.ContainsKey(text) && this.IsMutexDicContainsKey(text))
			{
				if (!list.Contains(itemByKey))
				{
					list.Add(itemByKey);
				}
			}
		}
		return list;
	}

	/// <summary>
	/// The house-paint check runs before the mutex check, so an item flagged as both takes the
	/// street path. A true result only means placement started; model loading finishes later
	/// through callbacks.
	/// </summary>
	public bool Place(BagItem item, bool focus, bool ignoreLocation = false, CallFunc callback = null, object param = null)
	{
		if (item.Type == (int)ItemType.PAINT)
		{
			if (item.IsHousePaintItem)
			{
				DebugTool.Log(new object[] { "PlaceHouseItem" }); 
				return this.PlaceHouseItem(item);
			}
			if (item.IsMutexPaintItem)
			{
				DebugTool.Log(new object[] { "ReplacePaintItem" });
				return this.ReplacePaintItem(item, focus, ignoreLocation, callback, param);
			}
			DebugTool.Log(new object[] { "PlacePaintItem" });
			return this.PlacePaintItem(item, focus, ignoreLocation, callback, param);
		}
		DebugTool.LogError(new object[] { "try to place paint item ! but item type is " + (ItemTypes)item.Type });
		return false;
	}

	/// <summary>
	/// Opens the editor on an already placed item: it marks the item uncommitted, selects it, moves
	/// the camera to it, shows PaintUI and makes all pets jump off.
	/// </summary>
	public void GotoPaintEditor(PaintItemSrc paintItem)
	{
		curSelectedItem = (paintItem.transform);
		paintItem.IsCommited = (false);
		GameHelper.GetPaintMgr().Select(paintItem.data, paintItem.gameObject, true);
		GameHelper.GetPaintMgr().CameraToTarget();
		this.OpenPaintUI();
		PetAICtrl.i.ALLJumpOff();
	}

	/// <summary>
	/// Hides three UI layers and puts PaintUI on the top layer. Outside the yard the pets are also
	/// sent to the door.
	/// </summary>
	public void OpenPaintUI()
	{
		UIParent.HideLayer(UILayerDef.MiddleLayer);
		UIParent.HideLayer(UILayerDef.BottomLayer);
		UIParent.HideLayer(UILayerDef.FullScreenLayer);
		UIParent.AddUIToLayer<PaintUI>(UILayerDef.TopLayer, false, null, null);
		if (GlobalParameters.CurLocation != Location.Yard)
		{
			PetAICtrl.i.AllPetGoToDoor();
		}
	}

	/// <summary>
	/// Makes the item the target first, because UnPlacePaintItem only removes a model that is the
	/// target or when no target is set.
	/// </summary>
	public void UnPlace(BagItem item)
	{
		if (tarItem != item && bagItemTransformDic.ContainsKey(item.key))
		{
			this.SwitchTarget(bagItemTransformDic[item.key], item);
		}
		if (item.Type == (int)ItemType.PAINT)
		{
			if (item.IsHousePaintItem)
			{
				// An item placed in another location is not removed. The house switches to that
				// location and the method returns with item.location unchanged.
				if (item.location != GlobalParameters.CurLocation)
				{
					if (House.i != null)
					{
						House.i.bIsNeedCloseBag = false;
						House.i.EnterHouseLoc(item.location);
					}
					return;
				}
				this.UnPlaceHouseItem(item);
			}
			else
			{
				if (item.location != GlobalParameters.CurLocation)
				{
					if (House.i != null)
					{
						House.i.bIsNeedCloseBag = false;
						House.i.EnterHouseLoc(item.location);
					}
					return;
				}
				this.UnPlacePaintItem(item);
			}
			// Reached only after a same-location removal. Street house items only lose their isUse
			// flag before this.
			item.location = Location.None;
		}
		else
		{
			Debug.LogError("try to unplace paint item ! but item type is " + (ItemTypes)item.Type);
			return;
		}
	}

	public void ClearMutexItemDicBeforeIntoHouse()
	{
		this.mutexPaintItemDic.Clear();
	}

	/// <summary>
	/// Places an item that shares a Type, location and Sub slot with at most one other, such as
	/// wallpaper or doors. It replaces the current holder of the slot when focus is true.
	/// </summary>
	private bool ReplacePaintItem(BagItem item, bool focus, bool ignoreLocation, CallFunc callback = null, object param = null)
	{
		Debug.Log("in ReplacePaintItem function!");
		// In someone else's house, only items whose uId equals the visited user's id are accepted.
		if (!UserMgr.i.IsMyRoom)
		{
			if (item.uId != UserMgr.i.curVisitUserId.ToString())
			{
				Debug.LogError("不能在别人家摆放家具！");
				NoticeUI.INote(LocalLang.CANT_PLACE_IN_OTHER_HOUSE);
				return false;
			}
		}
		if (!ignoreLocation && !this.CanPlaceAtCurScene(item))
		{
			DebugTool.LogError(new object[] { "此家具不能在这个场景使用！" });
			NoticeUI.INote(LocalLang.CANT_PLACE_IN_THIS_SCENE);
			return false;
		}
		// An item that already has a model is only reselected and, with focus, shown by the
		// camera.
		if (bagItemTransformDic.ContainsKey(item.key))
		{
			Transform transform = bagItemTransformDic[item.key];
			this.SwitchTarget(transform, item);
			if (focus)
			{
				// Beds and doors move the camera to x 250 instead of the item's own x.
				// CreatePaintItemCallback puts the lobby door at local x 250.
				if (item.std.Sub == (int)PaintSubs.Bed || item.std.Sub == (int)PaintSubs.Door || item.std.Sub == (int)PaintSubs.LobbyDoor)
				{
					if (tarTf != null)
					{
						float param2 = 250f;
						House.i.ActCamera.SendMessage("MoveX2", param2, SendMessageOptions.DontRequireReceiver);
					}
				}
				else
				{
					this.CameraToTarget();
				}
			}
			return true;
		}
		// Expired items are accepted but not shown: location is set to None and true is returned.
		if (item.isExpire)
		{
			item.location = Location.None;
			return true;
		}
		// The previous holder of the slot is reset and destroyed only when focus is true. Without
		// focus both items can stay registered.
		if (mutexPaintItemDic.ContainsKey(item.Type) && focus)
		{
			// Outside Lobby2 the lobby-door slot is looked up under Location.Lobby, whatever the
			// current location.
			if (item.Sub == (int)PaintSubs.LobbyDoor && GlobalParameters.CurLocation != Location.Lobby2)
			{
				if (mutexPaintItemDic[item.Type].ContainsKey(Location.Lobby) && mutexPaintItemDic[item.Type][Location.Lobby].ContainsKey(item.Sub))
				{
					Debug.Log("(mutexPaintItemDic[item.Type].ContainsKey(item.Sub))");
					BagItem bagItem = mutexPaintItemDic[item.Type][Location.Lobby][item.Sub];
					bagItem.ResetPaintDisplayAttr();
					this.DestroyBagItemTf(bagItem);
				}
			}
			else if (mutexPaintItemDic[item.Type].ContainsKey(GlobalParameters.CurLocation) && mutexPaintItemDic[item.Type][GlobalParameters.CurLocation].ContainsKey(item.Sub))
			{
				Debug.Log("(mutexPaintItemDic[item.Type].ContainsKey(item.Sub))");
				BagItem bagItem2 = mutexPaintItemDic[item.Type][GlobalParameters.CurLocation][item.Sub];
				bagItem2.ResetPaintDisplayAttr();
				this.DestroyBagItemTf(bagItem2);
			}
			// The bath and bed door copies made for the old lobby door are destroyed, and their
			// material cache entries are removed first, while the transforms can still be used as
			// keys.
			if (item.Sub == (int)PaintSubs.LobbyDoor && GlobalParameters.CurLocation != Location.Lobby2 && null != House.i.newBathDoor && null != House.i.newBedDoor)
			{
				if (paintItemNormalMat.ContainsKey(House.i.newBathDoor.gameObject.transform))
				{
					paintItemNormalMat.Remove(House.i.newBathDoor.gameObject.transform);
				}
				if (paintItemNormalMat.ContainsKey(House.i.newBedDoor.gameObject.transform))
				{
					paintItemNormalMat.Remove(House.i.newBedDoor.gameObject.transform);
				}
				UnityEngine.Object.Destroy(House.i.newBathDoor.gameObject);
				UnityEngine.Object.Destroy(House.i.newBedDoor.gameObject);
			}
			// A new door paper replaces the old one's bath and bed copies. The lobby copy is the
			// old item's own model, removed above by DestroyBagItemTf.
			if (item.Sub == (int)PaintSubs.Door && GlobalParameters.CurLocation != Location.Lobby2)
			{
				if (currentBathDoorPaper != null)
				{
					UnityEngine.Object.Destroy(currentBathDoorPaper.gameObject);
				}
				if (currentBedDoorPaper != null)
				{
					UnityEngine.Object.Destroy(currentBedDoorPaper.gameObject);
				}
			}
		}
		// Items without a model id are texture-only: their texture is loaded and painted onto a
		// fixed scene transform in TextureLoadedCall.
		if (CommonUtils.IsEmpty(item.std.fbxId))
		{
			string texturePathByItemId = GameTool.GetTexturePathByItemId(item.sId);
			Debug.Log("UnityTools.GetRes<Texture>(ItemHelper.GetPngPathById(item.sId),item.sId,TextureLoadedCall,item);" + texturePathByItemId);
			if (focus)
			{
				item.location = GlobalParameters.CurLocation;
			}
			UnityTools.GetRes<Texture>(texturePathByItemId, item.sId, new ResCallback(this.TextureLoadedCall), item, true);
			return true;
		}
		Debug.Log("!CommonUtils.IsEmpty(item.std.fbxId)" + item.std.fbxId);
		// The parameter array order [item, focus, callback, param] must match the unpacking in
		// LoadedPaintFbxCallback.
		this.CreatePaintItem(item, new DownLoadCallBack(this.LoadedPaintFbxCallback), new object[]
		{
			item,
			focus,
			callback,
			param
		});
		return true;
	}

	/// <summary>
	/// Applies a loaded texture to the scene object chosen by the item's Sub and records the item
	/// in its mutex slot. A failed load logs and returns, leaving the slot unchanged.
	/// </summary>
	private void TextureLoadedCall(string path, string name, object obj, object param)
	{
		Debug.Log("TextureLoadedCall : //" + path);
		if (obj == null)
		{
			Debug.LogError(string.Concat(new[]
			{
				"texture : ",
				path,
				" can not loaded!"
			}));
			return;
		}
		BagItem bagItem = param as BagItem;
		Location curLocation = GlobalParameters.CurLocation;
		Transform transform;
		int sub = bagItem.Sub;

		// House-exterior subs also write the item id into both the current user's data and the
		// zone's user data, so the two copies agree.
		switch ((PaintSubs)sub)
		{
			case PaintSubs.Wallpaper:
				transform = House.i.GetWallPaperTfByLocation(curLocation);
				if (this.isInPaintState)
				{
					AudioFactory.i.PlaySound("Audio/Sound/place_wall", false);
				}
				break;
			case PaintSubs.FloorPaper:
				transform = House.i.GetFloorTfByLocation(curLocation);
				break;
			case PaintSubs.WallLamp:
				transform = House.i.BedRoomWallPot;
				currentPotItem = bagItem;
				break;
			case PaintSubs.WindowBg:
				transform = House.i.GetWindow(curLocation);
				break;
			case PaintSubs.WindowFront:
				transform = House.i.GetWindow(curLocation);
				break;
			case PaintSubs.Curtain:
				transform = House.i.GetCurtain(curLocation);
				break;
			case PaintSubs.YardFence:
				transform = House.i.GetYardFenceTf();
				break;
			case PaintSubs.StaircaseWallpaper:
				transform = House.i.floor2StaircaseWallpaper;
				break;
			case PaintSubs.Floor2Balcony:
				transform = House.i.floor2Balcony;
				break;
			case PaintSubs.MsgBoard:
				transform = House.i.msgBoard;
				break;
			case PaintSubs.HouseDoor:
				transform = StreetScene.i.m_ZoneUnit.myZoneItem.zoneHouse.tfDoor;
				UserMgr.i.MyUserData.doorItemId = bagItem.sId;
				StreetScene.i.m_ZoneUnit.myZoneItem.mData.m_userdata.doorItemId = bagItem.sId;
				break;
			case PaintSubs.HouseWindow:
				transform = StreetScene.i.m_ZoneUnit.myZoneItem.zoneHouse.tfWindow;
				UserMgr.i.MyUserData.windowItemId = bagItem.sId;
				StreetScene.i.m_ZoneUnit.myZoneItem.mData.m_userdata.windowItemId = bagItem.sId;
				break;
			case PaintSubs.HouseFloor:
				transform = StreetScene.i.m_ZoneUnit.myZoneItem.zoneHouse.tfFloor;
				UserMgr.i.MyUserData.floorItemId = bagItem.sId;
				StreetScene.i.m_ZoneUnit.myZoneItem.mData.m_userdata.floorItemId = bagItem.sId;
				break;
			case PaintSubs.HousePlate:
				transform = StreetScene.i.m_ZoneUnit.myZoneItem.zoneHouse.tfPlate;
				UserMgr.i.MyUserData.plateItemId = bagItem.sId;
				StreetScene.i.m_ZoneUnit.myZoneItem.mData.m_userdata.plateItemId = bagItem.sId;
				break;
			case PaintSubs.HouseFrame:
				transform = StreetScene.i.m_ZoneUnit.myZoneItem.zoneHouse.tfFence;
				UserMgr.i.MyUserData.fenceItemId = bagItem.sId;
				StreetScene.i.m_ZoneUnit.myZoneItem.mData.m_userdata.fenceItemId = bagItem.sId;
				break;
			case PaintSubs.HousePlant:
				transform = StreetScene.i.m_ZoneUnit.myZoneItem.zoneHouse.tfPlant;
				UserMgr.i.MyUserData.plantItemId = bagItem.sId;
				StreetScene.i.m_ZoneUnit.myZoneItem.mData.m_userdata.plantItemId = bagItem.sId;
				break;
			default:
				transform = null;
				break;
		}
		// A hidden target is turned on before its texture is set. An unknown Sub leaves transform
		// null, only logs, and still registers the item.
		if (transform != null)
		{
			if (transform.gameObject.activeSelf)
			{
				transform.renderer.material.mainTexture = (obj as Texture);
			}
			else
			{
				transform.gameObject.SetActive(true);
				transform.renderer.material.mainTexture = (obj as Texture);
			}
			if (GlobalParameters.CurLocation == Location.Street)
			{
				StreetScene.i.m_ZoneUnit.myZoneItem.zoneHouse.ChkDay();
			}
		}
		else
		{
			Debug.LogError("the tf is null texture path is :" + path);
		}
		// Makes sure the nested dictionaries for this type and the current location exist. Only
		// mutex items are then stored in the slot.
		if (!this.mutexPaintItemDic.ContainsKey(bagItem.Type))
		{
			this.mutexPaintItemDic[bagItem.Type] = new Dictionary<Location, Dictionary<int, BagItem>>();
			this.mutexPaintItemDic[bagItem.Type][GlobalParameters.CurLocation] = new Dictionary<int, BagItem>();
		}
		if (!this.mutexPaintItemDic[bagItem.Type].ContainsKey(GlobalParameters.CurLocation))
		{
			this.mutexPaintItemDic[bagItem.Type][GlobalParameters.CurLocation] = new Dictionary<int, BagItem>();
		}
		if (bagItem.IsMutexPaintItem)
		{
			this.mutexPaintItemDic[bagItem.Type][GlobalParameters.CurLocation][bagItem.Sub] = bagItem;
		}
	}

	/// <summary>
	/// Treats paintOccurScene as a bit mask and requires every bit of the current location's value.
	/// For example, with a location value of 4 and paintOccurScene 5, 5 &amp; 4 = 4 passes; with 2
	/// it gives 0 and fails.
	/// </summary>
	private bool CanPlaceAtCurScene(BagItem item)
	{
		DebugTool.LogError(new object[]
		{
			string.Concat(new object[]
			{
				"=====================摆放家具",
				item.std.name,
				item.std.paintOccurScene,
				"cur loc: ",
				GlobalParameters.CurLocation
			})
		});
		bool result;
		if ((item.std.paintOccurScene & (int)GlobalParameters.CurLocation) == (int)GlobalParameters.CurLocation)
		{
			result = true;
		}
		else
		{
			result = false;
		}
		// In Lobby2, doors, window parts, the message board and wall lamps are refused. Anything
		// else passes on the current-location bits or on bit 1 of the mask.
		if (GlobalParameters.CurLocation == Location.Lobby2)
		{
			if (item.Sub == (int)PaintSubs.Door || item.std.Sub == (int)PaintSubs.WindowBg || item.std.Sub == (int)PaintSubs.WindowFront || item.std.Sub == (int)PaintSubs.MsgBoard || item.std.Sub == (int)PaintSubs.WallLamp)
			{
				result = false;
			}
			else
			{
				result = (((item.std.paintOccurScene & (int)GlobalParameters.CurLocation) == (int)GlobalParameters.CurLocation || (item.std.paintOccurScene & 1) == 1 ) );
			}
		}
		// RoomFrame and IceFlower pass in every location, overriding both checks above.
		return result || item.std.Sub == (int)PaintSubs.RoomFrame || item.std.Sub == (int)PaintSubs.IceFlower;
	}

	/// <summary>
	/// Places a free-standing model item. It makes the same ownership and scene checks as
	/// ReplacePaintItem but never evicts another item and has no texture-only branch.
	/// </summary>
	private bool PlacePaintItem(BagItem item, bool focus, bool ignoreLocation, CallFunc callback = null, object param = null)
	{
		if (!UserMgr.i.IsMyRoom)
		{
			if (item.uId != UserMgr.i.curVisitUserId.ToString())
			{
				DebugTool.LogError(new object[] { "不能在别人家摆放家具！" });
				NoticeUI.INote(LocalLang.CANT_PLACE_IN_OTHER_HOUSE);
				return false;
			}
		}
		if (!ignoreLocation && !this.CanPlaceAtCurScene(item))
		{
			DebugTool.LogError(new object[]
			{
				"此家具不能在这个场景使用！"
			});
			NoticeUI.INote(LocalLang.CANT_PLACE_IN_THIS_SCENE);
			return false;
		}
		if (bagItemTransformDic.ContainsKey(item.key))
		{
			Transform transform = bagItemTransformDic[item.key];
			this.SwitchTarget(transform, item);
			if (focus)
			{
				if (item.std.Sub == (int)PaintSubs.Bed || item.std.Sub == (int)PaintSubs.Door || item.std.Sub == (int)PaintSubs.LobbyDoor)
				{
					if (this.tarTf != null)
					{
						float param2 = 250f;
						House.i.ActCamera.SendMessage("MoveX2", param2, SendMessageOptions.DontRequireReceiver);
					}
				}
				else
				{
					this.CameraToTarget();
				}
			}
			return true;
		}
		this.CreatePaintItem(item, new DownLoadCallBack(this.LoadedPaintFbxCallback), new object[]
		{
			item,
			focus,
			callback,
			param
		});
		return true;
	}

	/// <summary>
	/// Positions a model after its texture is applied. A saved location restores the recorded pose;
	/// otherwise a start pose is chosen and the item is selected. Doors get special handling.
	/// Material caching and find markers run in both cases. Returns false only for a null
	/// transform.
	/// </summary>
	private bool CreatePaintItemCallback(Transform tf, BagItem item, bool focus)
	{
		if (tf == null)
		{
			return false;
		}
		tf.transform.parent = House.i.paintTier;
		GameObject newBathDoor = null;
		GameObject newBedDoor = null;
		// Default pose for cases that set nothing else, such as mutex models other than doors.
		Vector3 localPos = new Vector3(0f, GlobalParameters.CurPaintPositionY, 0f);
		Vector3 localAngles = Vector3.zero;
		PaintSubs paintSubs = (PaintSubs)item.std.Sub;
		switch (paintSubs)
		{
			case PaintSubs.LobbyDoor:
				// In Lobby2 the replacement door takes the old door's fixed spot at (250, Y,
				// -315), gets colliders on doorA and doorB, has doorA hidden, and is recorded as
				// House.i.newLobby2Door.
				if (GlobalParameters.CurLocation == Location.Lobby2)
				{
					Transform oldLobby2Door = House.i.lobby2Door;
					if (oldLobby2Door != null)
					{
						oldLobby2Door.gameObject.SetActive(false);
					}
					localPos = new Vector3(250f, GlobalParameters.CurPaintPositionY, -315f);
					localAngles = new Vector3(0f, 0f, 0f);
					Transform lobby2DoorA = tf.FindChild("doorA");
					Transform lobby2DoorB = tf.FindChild("doorB");
					LayerTool.SetTag(tf, "wall");
					lobby2DoorA.gameObject.AddComponent<BoxCollider>();
					GameTool.SetActive(false, new Transform[1]
					{
						lobby2DoorA
					});
					lobby2DoorB.gameObject.AddComponent<BoxCollider>();
					tf.localPosition = localPos;
					tf.localEulerAngles = localAngles;
					tf.localScale = Vector3.one;
					House.i.newLobby2Door = tf;
				}
				else
				{
					// Outside Lobby2 the new lobby door is also cloned twice to replace the bath
					// and bed doors. The originals are hidden, not destroyed, so UnPlacePaintItem
					// can show them again.
					Transform oldLobbyDoor = House.i.lobbyDoor;
					if (oldLobbyDoor != null)
					{
						oldLobbyDoor.gameObject.SetActive(false);
					}
					localPos = new Vector3(250f, GlobalParameters.CurPaintPositionY, -315f);
					localAngles = new Vector3(0f, 0f, 0f);
					Transform oldDoorA = oldLobbyDoor.FindChild("doorA");
					Transform newDoorA = tf.FindChild("doorA");
					LayerTool.SetTag(tf, "wall");
					newDoorA.gameObject.AddComponent<BoxCollider>();
					tf.localPosition = localPos;
					tf.localEulerAngles = localAngles;
					tf.localScale = Vector3.one;
					House.i.newLobbyDoor = tf;
					Transform bathDoor = House.i.BathDoor;
					if (bathDoor != null)
					{
						bathDoor.gameObject.SetActive(false);
					}
					localPos = new Vector3(0f, 0f, 0f);
					localAngles = new Vector3(0f, 0f, 0f);
					// Each clone is parented under the original door's parent at local origin, so
					// it takes the original door's place. It gets its room-door script on doorA.
					newBathDoor = (UnityEngine.Object.Instantiate(tf.gameObject) as GameObject);
					LayerTool.SetTag(newBathDoor.transform, "wall");
					newBathDoor.transform.parent = bathDoor.parent;
					Transform bathDoorA = newBathDoor.transform.FindChild("doorA");
					bathDoorA.gameObject.AddComponent<BoxCollider>();
					bathDoorA.gameObject.AddComponent<BathRoomDoorSrc>();
					newBathDoor.transform.localPosition = localPos;
					newBathDoor.transform.localEulerAngles = localAngles;
					newBathDoor.transform.localScale = Vector3.one;
					House.i.newBathDoor = newBathDoor.transform;
					Transform bedDoor = House.i.BedDoor;
					if (bedDoor != null)
					{
						bedDoor.gameObject.SetActive(false);
					}
					localPos = new Vector3(0f, 0f, 0f);
					localAngles = new Vector3(0f, 0f, 0f);
					newBedDoor = (UnityEngine.Object.Instantiate(tf.gameObject) as GameObject);
					LayerTool.SetTag(newBedDoor.transform, "wall");
					newBedDoor.transform.parent = bedDoor.parent;
					Transform bedDoorA = newBedDoor.transform.FindChild("doorA");
					bedDoorA.gameObject.AddComponent<BoxCollider>();
					bedDoorA.gameObject.AddComponent<BedRoomDoorSrc>();
					newBedDoor.transform.localPosition = localPos;
					newBedDoor.transform.localEulerAngles = localAngles;
					newBedDoor.transform.localScale = Vector3.one;
					House.i.newBedDoor = newBedDoor.transform;
					TweenRotation tweenRotation = bedDoorA.gameObject.GetComponent<TweenRotation>();
					if (null == tweenRotation)
					{
						tweenRotation = bedDoorA.gameObject.AddComponent<TweenRotation>();
					}
					// The Gift child of the old doorA is copied onto the new doorA, and its
					// DoorGift is linked to the new YardDoorSrc, keeping the gift on whichever
					// door is visible.
					GameObject oldGift = oldDoorA.FindChild("Gift").gameObject;
					GameObject newGift = null;
					if (null != oldGift)
					{
						newGift = (UnityEngine.Object.Instantiate(oldGift) as GameObject);
					}
					newGift.transform.parent = newDoorA;
					YardDoorSrc yardDoorSrc = newDoorA.gameObject.AddComponent<YardDoorSrc>();
					if (null != newGift)
					{
						newGift.transform.localPosition = oldGift.transform.localPosition;
						newGift.transform.localEulerAngles = oldGift.transform.localEulerAngles;
						newGift.transform.localScale = oldGift.transform.localScale;
						House.i.doorGift = newGift;
						newGift.GetComponent<DoorGift>().doorSrc = yardDoorSrc;
					}
					// Moves the current door papers onto the three new doors.
					this.SetDoorPaper(House.i.newLobbyDoor, House.i.newBathDoor, House.i.newBedDoor);
				}
				break;
			case PaintSubs.WindowBg:
			case PaintSubs.WindowFront:
				break;
			case PaintSubs.Curtain:
				break;
			case PaintSubs.HouseDoor:
				break;
			case PaintSubs.HouseWindow:
				break;
			case PaintSubs.House:
				break;
			// The loaded model itself is the lobby door paper, and two copies serve the bath and
			// bed doors. Each copy goes on whichever door of its pair is active, the original or
			// its replacement.
			case PaintSubs.Door:
				currentDoorPaper = tf;
				currentBathDoorPaper = (UnityEngine.Object.Instantiate(tf.gameObject) as GameObject).transform;
				currentBedDoorPaper = (UnityEngine.Object.Instantiate(tf.gameObject) as GameObject).transform;
				Transform lobbyDoorTf = null;
				Transform bedDoorTf = null;
				Transform bathDoorTf = null;
				if (House.i.lobbyDoor != null && House.i.lobbyDoor.gameObject.activeInHierarchy)
				{
					lobbyDoorTf = House.i.lobbyDoor;
				}
				else if (House.i.newLobbyDoor != null && House.i.newLobbyDoor.gameObject.activeInHierarchy)
				{
					lobbyDoorTf = House.i.newLobbyDoor;
				}
				if (House.i.BathDoor != null && House.i.BathDoor.gameObject.activeInHierarchy)
				{
					bathDoorTf = House.i.BathDoor;
				}
				else if (House.i.newBathDoor != null && House.i.newBathDoor.gameObject.activeInHierarchy)
				{
					bathDoorTf = House.i.newBathDoor;
				}
				if (House.i.BedDoor != null && House.i.BedDoor.gameObject.activeInHierarchy)
				{
					bedDoorTf = House.i.BedDoor;
				}
				else if (House.i.newBedDoor != null && House.i.newBedDoor.gameObject.activeInHierarchy)
				{
					bedDoorTf = House.i.newBedDoor;
				}
				this.SetDoorPaper(lobbyDoorTf, bathDoorTf, bedDoorTf);
				break;
			default:
				switch (paintSubs)
				{
					case PaintSubs.YardWallpaper:
					case PaintSubs.YardFloor:
					case PaintSubs.YardFlower:
						// The clamp runs only when at least one limit is nonzero. The model still
						// sits at the parking spot of 100000 set in CreateItemCallbackInit, so z
						// is pulled to maxZPosition.
						if (item.std.maxZPosition != 0 || item.std.minZPosition != 0)
						{
							Vector3 localPosition = tf.localPosition;
							localPosition.z = Mathf.Clamp(localPosition.z, (float)item.std.minZPosition, (float)item.std.maxZPosition);
							tf.localPosition = localPosition;
						}
						break;
				}
				break;
		}
		// A set location means the item is being restored: it gets its saved pose and markers but
		// is not selected and does not move the camera.
		if (item.location != Location.None)
		{
			if (paintSubs != PaintSubs.LobbyDoor)
			{
				tf.transform.localPosition = item.paintItemLocalPosition;
				tf.transform.localEulerAngles = item.paintItemLocalEulerAngles;
			}
			if (!this.paintItemNormalMat.ContainsKey(tf))
			{
				this.paintItemNormalMat[tf] = new Dictionary<Transform, Material[]>();
			}
			if (paintSubs == PaintSubs.LobbyDoor)
			{
				if (null != newBathDoor && null != newBedDoor)
				{
					if (!this.paintItemNormalMat.ContainsKey(newBathDoor.transform))
					{
						this.paintItemNormalMat[newBathDoor.transform] = new Dictionary<Transform, Material[]>();
					}
					if (!this.paintItemNormalMat.ContainsKey(newBedDoor.transform))
					{
						this.paintItemNormalMat[newBedDoor.transform] = new Dictionary<Transform, Material[]>();
					}
					this.paintItemNormalMat[newBathDoor.transform][newBathDoor.transform] = newBathDoor.transform.FindChild("doorA").gameObject.renderer.materials;
					this.paintItemNormalMat[newBedDoor.transform][newBedDoor.transform] = newBedDoor.transform.FindChild("doorA").gameObject.renderer.materials;
				}
				// For the lobby door, doorA's materials are stored under the root key, because
				// ResetMat restores the root entry after a collision tint.
				this.paintItemNormalMat[tf][tf] = tf.FindChild("doorA").gameObject.renderer.materials;
				for (int i = 0; i < tf.childCount; i++)
				{
					Transform child = tf.GetChild(i);
					this.paintItemNormalMat[tf][child] = child.gameObject.renderer.materials;
				}
			}
			else
			{
				this.paintItemNormalMat[tf][tf] = tf.gameObject.renderer.materials;
				for (int j = 0; j < tf.childCount; j++)
				{
					Transform child2 = tf.GetChild(j);
					this.paintItemNormalMat[tf][child2] = child2.gameObject.renderer.materials;
				}
			}
			// Restored items start with a commit snapshot so ResetCurPaintItem can roll back to
			// it.
			this.lastCommitPlaceInfo[tf] = item.Clone();
			if (item.std.paintCanFind && item.findId == 0)
			{
				this.AddFindCoin(tf, item);
			}
			else if (item.std.paintCanFind && item.PaintIsFindFinished)
			{
				if (item.isMy || CommonUtils.IsEmpty(item.findUserId))
				{
					AddFindFinishTf(tf, item);
				}
			}
			if (item.std.Sub == (int)PaintSubs.RoomHanger)
			{
				AddFindHanger(tf, item);
			}
			if (paintSubs == PaintSubs.YardWallpaper || paintSubs == PaintSubs.YardFloor || paintSubs == PaintSubs.YardFlower)
			{
				if (item.std.maxZPosition != 0 || item.std.minZPosition != 0)
				{
					Vector3 localPosition2 = tf.localPosition;
					localPosition2.z = Mathf.Clamp(localPosition2.z, (float)item.std.minZPosition, (float)item.std.maxZPosition);
					tf.localPosition = localPosition2;
				}
			}
			return true;
		}
		// New free-standing items start near the screen centre. z is -1000 in the yard and -50
		// elsewhere. IceFlower, Floor and Ceiling sit 0.5 above the paint height.
		if (!item.IsMutexPaintItem && !item.IsHousePaintItem && item.Sub != (int)PaintSubs.RoomFrame && item.Sub != (int)PaintSubs.PhotoAlbum)
		{
			localPos = GameUtils.GetWorldPosNearScreenCenter();
			if (item.Sub == (int)PaintSubs.IceFlower || item.Sub == (int)PaintSubs.Floor || item.Sub == (int)PaintSubs.Ceiling)
			{
				localPos.y = GlobalParameters.CurPaintPositionY + 0.5f;
			}
			else
			{
				localPos.y = GlobalParameters.CurPaintPositionY;
			}
			localPos.z = (GlobalParameters.CurLocation == Location.Yard ? -1000 : -50);
		}
		else if (item.Sub == (int)PaintSubs.RoomFrame || item.Sub == (int)PaintSubs.PhotoAlbum)
		{
			// Frames and albums go on the wall: y is the midpoint of the wall edges' z and w, for
			// example 100 and 300 give 200. z is 3 in front of the wall, and the collider depth is
			// forced to 10.
			if (House.i.IsInRoom)
			{
				localPos = GameUtils.GetWorldPosNearScreenCenter();
				localPos.y = (House.i.Wall1LobbyEdges.z + House.i.Wall1LobbyEdges.w) / 2f;
				if (House.i.IsSecondFloor)
				{
					localPos.y = (House.i.Wall2LobbyEdges.z + House.i.Wall2LobbyEdges.w) / 2f;
				}
				localPos.z = House.i.wallWorldPosZ + 3f;
				Vector3 size = tf.GetComponent<BoxCollider>().size;
				tf.GetComponent<BoxCollider>().size = new Vector3(size.x, size.y, 10f);
			}
		}
		// Doors keep the pose set in the switch above, and other items take localPos. The pose is
		// written to the item so it is saved.
		if (paintSubs != PaintSubs.LobbyDoor && paintSubs != PaintSubs.Door)
		{
			tf.localPosition = localPos;
			item.paintItemLocalPosition = localPos;
			tf.localEulerAngles = localAngles;
			item.paintItemLocalEulerAngles = localAngles;
		}
		// Non-mutex items become the editor's current selection and stay uncommitted until
		// CommitPlace.
		if (!item.IsMutexPaintItem)
		{
			PaintItemSrc component = tf.gameObject.GetComponent<PaintItemSrc>();
			GameHelper.GetPaintMgr().curSelectedItem = tf;
			component.IsCommited = false;
		}
		if (!this.paintItemNormalMat.ContainsKey(tf))
		{
			this.paintItemNormalMat[tf] = new Dictionary<Transform, Material[]>();
		}
		if (paintSubs == PaintSubs.LobbyDoor)
		{
			if (null != newBathDoor && null != newBedDoor)
			{
				if (!this.paintItemNormalMat.ContainsKey(newBathDoor.transform))
				{
					this.paintItemNormalMat[newBathDoor.transform] = new Dictionary<Transform, Material[]>();
				}
				if (!this.paintItemNormalMat.ContainsKey(newBedDoor.transform))
				{
					this.paintItemNormalMat[newBedDoor.transform] = new Dictionary<Transform, Material[]>();
				}
				this.paintItemNormalMat[newBathDoor.transform][newBathDoor.transform] = newBathDoor.transform.FindChild("doorA").gameObject.renderer.materials;
				this.paintItemNormalMat[newBedDoor.transform][newBedDoor.transform] = newBedDoor.transform.FindChild("doorA").gameObject.renderer.materials;
			}
			this.paintItemNormalMat[tf][tf] = tf.FindChild("doorA").gameObject.renderer.materials;
			for (int k = 0; k < tf.childCount; k++)
			{
				Transform child3 = tf.GetChild(k);
				this.paintItemNormalMat[tf][child3] = child3.gameObject.renderer.materials;
			}
		}
		else
		{
			this.paintItemNormalMat[tf][tf] = tf.gameObject.renderer.materials;
			for (int l = 0; l < tf.childCount; l++)
			{
				Transform child4 = tf.GetChild(l);
				this.paintItemNormalMat[tf][child4] = child4.gameObject.renderer.materials;
			}
		}

		if (item.std.paintCanFind && item.findId == 0)
		{
			this.AddFindCoin(tf, item);
		}
		else if (item.std.paintCanFind && item.PaintIsFindFinished)
		{
			if (item.isMy || CommonUtils.IsEmpty(item.findUserId))
			{
				this.AddFindFinishTf(tf, item);
			}
		}
		// Lobby doors are recorded as Lobby or Lobby2, not the current location, matching the slot
		// lookup in ReplacePaintItem.
		if (item.std.Sub == (int)PaintSubs.LobbyDoor)
		{
			if (GlobalParameters.CurLocation == Location.Lobby2)
			{
				item.location = Location.Lobby2;
			}
			else
			{
				item.location = Location.Lobby;
			}
		}
		else
		{
			item.location = GlobalParameters.CurLocation;
		}
		if (item.std.Sub == (int)PaintSubs.RoomHanger)
		{
			AddFindHanger(tf, item);
		}
		// Select and SwitchTarget make the same change; the second call returns at once because
		// the target already matches.
		this.Select(item, tf.gameObject, false);
		this.SwitchTarget(tf, item);
		if (focus)
		{
			if (item.std.Sub == (int)PaintSubs.Bed || item.std.Sub == (int)PaintSubs.Door || item.std.Sub == (int)PaintSubs.LobbyDoor)
			{
				if (this.tarTf != null)
				{
					float param = 250f;
					House.i.ActCamera.SendMessage("MoveX2", param, SendMessageOptions.DontRequireReceiver);
				}
			}
			else
			{
				this.CameraToTarget();
			}
		}
		switch (paintSubs)
		{
			case PaintSubs.YardWallpaper:
			case PaintSubs.YardFloor:
			case PaintSubs.YardFlower:
				if (item.std.maxZPosition != 0 || item.std.minZPosition != 0)
				{
					Vector3 localPosition3 = tf.localPosition;
					localPosition3.z = Mathf.Clamp(localPosition3.z, (float)item.std.minZPosition, (float)item.std.maxZPosition);
					tf.localPosition = localPosition3;
				}
				break;
		}
		return true;
	}

	/// <summary>
	/// Changes the edit target. The previous target gets its find coin back through AddFindCoin,
	/// and in paint state the new target's coin is removed, so the coin is hidden only on the item
	/// being edited.
	/// </summary>
	private void SwitchTarget(Transform tf, BagItem item)
	{
		if (tf == this.tarTf)
		{
			return;
		}
		GameTool.SetActive(true, new Transform[]
		{
			tf
		});
		if (this.tarTf != null)
		{
			this.AddFindCoin(this.tarTf, this.tarItem);
		}
		this._tarItem = item;
		this._tarTf = tf;
		if (this.isInPaintState)
		{
			this.RemoveFindCoin(this.tarTf, this.tarItem);
		}
	}

	/// <summary>
	/// Removes an item from the scene. Texture-only items have their scene object reset to its
	/// recorded default. A registered model is destroyed only when this same instance is registered
	/// under its key and is the target, or no target is set.
	/// </summary>
	private void UnPlacePaintItem(BagItem item)
	{
		if (item == null)
		{
			return;
		}
		if (item.Type != (int)ItemType.PAINT)
		{
			Debug.Log("想要收回的物品不是家具类型！id：" + item.sId);
			return;
		}
		BagItem bagItem;
		this.bagItemsDic.TryGetValue(item.key, out bagItem);
		// No registered model: a model item has nothing to remove, and a texture-only item is
		// reset according to its Sub.
		if (bagItem == null)
		{
			if (!CommonUtils.IsEmpty(item.std.fbxId))
			{
				return;
			}
			if (item.Sub == (int)PaintSubs.FloorPaper)
			{
				Transform floorTfByLocation = House.i.GetFloorTfByLocation(item.location);
				if (floorTfByLocation)
				{
					this.ResetOnlyChangeTextureTransToDefault(floorTfByLocation);
				}
			}
			else if (item.Sub == (int)PaintSubs.Wallpaper)
			{
				Transform wallPaperTfByLocation = House.i.GetWallPaperTfByLocation(item.location);
				if (wallPaperTfByLocation)
				{
					this.ResetOnlyChangeTextureTransToDefault(wallPaperTfByLocation);
				}
			}
			else if (item.std.Sub == (int)PaintSubs.WindowBg || item.std.Sub == (int)PaintSubs.WindowFront)
			{
				// Window textures are reset only in the item's own location.
				if (item.location != GlobalParameters.CurLocation)
				{
					Debug.LogError("the item not fit here");
					return;
				}
				Transform window = House.i.GetWindow(GlobalParameters.CurLocation);
				if (window)
				{
					this.ResetOnlyChangeTextureTransToDefault(window);
				}
			}
			else if (item.std.Sub == (int)PaintSubs.Curtain)
			{
				Transform curtain = House.i.GetCurtain(GlobalParameters.CurLocation);
				if (curtain)
				{
					this.ResetOnlyChangeTextureTransToDefault(curtain);
				}
			}
			else if (item.std.Sub == (int)PaintSubs.WallLamp)
			{
				Transform wallLamp = House.i.GetWallLamp(GlobalParameters.CurLocation);
				if (wallLamp)
				{
					this.ResetOnlyChangeTextureTransToDefault(wallLamp);
					this.currentPotItem = null;
				}
			}
			else if (item.std.Sub == (int)PaintSubs.MsgBoard)
			{
				if (null != House.i && null != House.i.msgBoard)
				{
					Transform msgBoard = House.i.msgBoard;
					if (msgBoard)
					{
						this.ResetOnlyChangeTextureTransToDefault(msgBoard);
					}
				}
			}
			else if (item.std.Sub == (int)PaintSubs.YardFence)
			{
				if (House.i != null)
				{
					House.i.ResetYardFenceTexture();
				}
			}
			else if (item.std.Sub == (int)PaintSubs.StaircaseWallpaper)
			{
				if (House.i != null)
				{
					this.ResetOnlyChangeTextureTransToDefault(House.i.floor2StaircaseWallpaper);
				}
			}
			else if (item.std.Sub == (int)PaintSubs.Floor2Balcony)
			{
				if (House.i != null)
				{
					this.ResetOnlyChangeTextureTransToDefault(House.i.floor2Balcony);
				}
			}
		}
		else if ((item == bagItem && item == this.tarItem) || (item == bagItem && this.tarItem == null))
		{

			if (!bagItemTransformDic.ContainsKey(item.key))
			{
				return;
			}

			// Destroys the model, clears the target and resets the item's saved display
			// attributes.
			this.DestroyBagItemTf(item);
			this._tarItem = null;
			this._tarTf = null;
			item.ResetPaintDisplayAttr();
			// Removing a lobby door shows the original doors again, moves the door papers back
			// onto them, destroys the bath and bed clones and points doorGift back to the original
			// door's Gift.
			if (item.Sub == (int)PaintSubs.LobbyDoor)
			{
				if (GlobalParameters.CurLocation == Location.Lobby2)
				{
					House.i.lobby2Door.gameObject.SetActive(true);
				}
				else
				{
					House.i.lobbyDoor.gameObject.SetActive(true);
					this.SetDoorPaper(House.i.lobbyDoor, House.i.BathDoor, House.i.BedDoor);
					House.i.BathDoor.gameObject.SetActive(true);
					House.i.BedDoor.gameObject.SetActive(true);
					if (null != House.i.newBathDoor && null != House.i.newBedDoor)
					{
						if (paintItemNormalMat.ContainsKey(House.i.newBathDoor.gameObject.transform))
						{
							paintItemNormalMat.Remove(House.i.newBathDoor.gameObject.transform);
						}
						if (paintItemNormalMat.ContainsKey(House.i.newBedDoor.gameObject.transform))
						{
							paintItemNormalMat.Remove(House.i.newBedDoor.gameObject.transform);
						}
						UnityEngine.Object.Destroy(House.i.newBathDoor.gameObject);
						UnityEngine.Object.Destroy(House.i.newBedDoor.gameObject);
						Transform transform3 = House.i.lobbyDoor.FindChild("doorA").FindChild("Gift");
						House.i.doorGift = transform3.gameObject;
					}
				}
			}
			// The lobby paper was the destroyed model itself; its bath and bed copies are
			// destroyed here.
			if (item.Sub == (int)PaintSubs.Door)
			{
				if (currentBathDoorPaper != null)
				{
					UnityEngine.Object.Destroy(currentBathDoorPaper.gameObject);
				}
				if (currentBedDoorPaper != null)
				{
					UnityEngine.Object.Destroy(currentBedDoorPaper.gameObject);
				}
			}
		}
	}

	/// <summary>
	/// Puts back the texture recorded by SetWallFloorTFTextures. A null default or a transform that
	/// was never recorded is hidden.
	/// </summary>
	private void ResetOnlyChangeTextureTransToDefault(Transform tf)
	{
		if (this.onlyReplaceTextureDefault.ContainsKey(tf))
		{
			if (null == this.onlyReplaceTextureDefault[tf])
			{
				tf.gameObject.SetActive(false);
			}
			else
			{
				tf.renderer.material.mainTexture = this.onlyReplaceTextureDefault[tf];
			}
		}
		else
		{
			tf.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Fills item.std from ItemMgr when missing, then loads the model asynchronously. callback
	/// receives param unchanged.
	/// </summary>
	private void CreatePaintItem(BagItem item, DownLoadCallBack callback, object param)
	{
		DebugTool.Log(new object[]
		{
			"[PaintMgr.CreatePaintItem] start ."
		});
		if (item.std == null)
		{
			item.std = ItemMgr.i.GetStdItem(item.sId);
		}
		string fbxPathByItemId = GameTool.GetFbxPathByItemId(item.std.sId);
		DebugTool.LogError(new object[]
		{
			"[PaintMgr.CreatePaintItem] item path : ",
			fbxPathByItemId
		});
		UnityTools.GetRes<GameObject>(fbxPathByItemId, callback, param, true);
	}

	/// <summary>
	/// First callback of the model chain. It returns quietly when the download did not finish or
	/// produced no GameObject.
	/// </summary>
	private void LoadedPaintFbxCallback(DownLoadData data)
	{
		if (!data.isDownLoaded())
		{
			return;
		}
		DebugTool.Log(new object[]
		{
			"[PaintMgr.LoadedPaintFbxCallback] start ."
		});
		// Unpacks the array built by ReplacePaintItem and PlacePaintItem; the order must stay
		// [item, focus, callback, param].
		object[] array = data.param as object[];
		BagItem item = array[0] as BagItem;
		bool focus = (bool)array[1];
		CallFunc callback = array[2] as CallFunc;
		object param = array[3];
		data.instance = true;
		GameObject gameObject = data.obj as GameObject;
		if (gameObject == null)
		{
			return;
		}
		PaintItemSrc paintItemSrc = gameObject.AddComponent<PaintItemSrc>();
		paintItemSrc.SetData(item);
		Collider collider = null;
		// Carpets get a MeshCollider that follows their shape, and other items a box. All are
		// triggers while loading.
		if (item.Sub == (int)PaintSubs.Carpet)
		{
			collider = gameObject.AddComponent<MeshCollider>();
		}
		else
		{
			collider = gameObject.AddComponent<BoxCollider>();
		}
		collider.isTrigger = true;
		// A kinematic Rigidbody without gravity lets Unity report trigger contacts without physics
		// moving the item.
		Rigidbody rigidbody = gameObject.GetComponent<Rigidbody>();
		if (rigidbody == null)
		{
			rigidbody = gameObject.AddComponent<Rigidbody>();
		}
		rigidbody.useGravity = false;
		rigidbody.isKinematic = true;
		rigidbody.mass = 1f;
		this.CreateItemCallbackInit(item, focus, callback, param, gameObject);
	}

	/// <summary>
	/// Registers a freshly loaded model, parks it out of view and starts its texture load.
	/// </summary>
	private void CreateItemCallbackInit(BagItem item, bool focus, CallFunc callback, object param, GameObject go)
	{
		if (go == null)
		{
			Debug.LogWarning("item.std.fbxId not find!");
			return;
		}
		go.transform.parent = House.i.paintTier;
		// Floor items are tagged rug and not put on the Obstacle layer; this goes with leaving
		// them out of the path grid.
		if (item.Sub != (int)PaintSubs.Floor)
		{
			LayerTool.SetLayer(go.transform, "Obstacle");
		}
		else
		{
			LayerTool.SetTag(go.transform, "rug");
		}
		Transform transform = go.transform;
		// The object name becomes the item key, which paintCollisionDict and GetPaintFromCollision
		// depend on.
		go.name = item.key;
		// Frames scale uniformly by scaleAlbumFbx, then stretch x by FbxScaleValue and flatten z
		// to 1. For example, 2 and 1.5 give (3, 2, 1).
		if (item.std.Sub == (int)PaintSubs.RoomFrame)
		{
			transform.localScale = Vector3.one * item.std.scaleAlbumFbx;
			transform.localScale = new Vector3(transform.localScale.x * item.std.FbxScaleValue, transform.localScale.y, 1f);
		}
		else
		{
			transform.localScale = Vector3.one * item.std.fbxScale;
		}
		// Parks the model far away so it is not seen before CreatePaintItemCallback places it.
		transform.localPosition = Vector3.one * 100000f;
		if (go.animation != null)
		{
			UnityEngine.Object.Destroy(go.animation);
		}
		this.SetExpire(go, item.isExpire);
		// From here on the item counts as placed for AfterPlacePaintItem, even before its texture
		// arrives.
		this.bagItemsDic[item.key] = item;
		this.bagItemTransformDic[item.key] = transform;
		if (!this.mutexPaintItemDic.ContainsKey(item.Type))
		{
			this.mutexPaintItemDic[item.Type] = new Dictionary<Location, Dictionary<int, BagItem>>();
			this.mutexPaintItemDic[item.Type][GlobalParameters.CurLocation] = new Dictionary<int, BagItem>();
		}
		if (!this.mutexPaintItemDic[item.Type].ContainsKey(GlobalParameters.CurLocation))
		{
			this.mutexPaintItemDic[item.Type][GlobalParameters.CurLocation] = new Dictionary<int, BagItem>();
		}
		if (item.IsMutexPaintItem)
		{
			this.mutexPaintItemDic[item.Type][GlobalParameters.CurLocation][item.Sub] = item;
		}
		PaintItemSrc paintItemSrc = transform.gameObject.GetComponent<PaintItemSrc>();
		paintItemSrc.SetData(item);
		// The inner array [focus, callback, param] comes back in LoadTextureCallBack and triggers
		// GenItemTexturesEndCall.
		this.GenItemTextures(item, go, true, new object[]
		{
			focus,
			callback,
			param
		});
	}

	/// <summary>
	/// Last step of the model chain, run after the texture is applied.
	/// </summary>
	private void GenItemTexturesEndCall(BagItem item, Transform tf, bool focus, CallFunc callback, object param)
	{
		DebugTool.LogError(new object[] { "[PaintMgr.GenItemTexturesEndCall] =================================================  " , item.key});
		// Positions the model; the caller's callback runs only if this returned true.
		bool flag = this.CreatePaintItemCallback(tf, item, focus);
		// Floor items stay out of the path grid. Every other loaded item is placed into the
		// grid.
		if (item != null)
		{
			if (item.Sub != (int)PaintSubs.Floor)
			{
				AstarTool.PlaceObject(tf.gameObject);
			}
		}
		else
		{
			AstarTool.PlaceObject(tf.gameObject);
		}
		if (flag && callback != null)
		{
			callback(param);
		}
	}

	/// <summary>
	/// Tints the root renderer's _MainColor grey for expired items and white otherwise; child
	/// renderers are left as they are.
	/// </summary>
	public void SetExpire(Transform tf, bool isExpire)
	{
		if (tf == null || tf.renderer == null || tf.renderer.material == null)
		{
			return;
		}
		if (isExpire)
		{
			tf.renderer.material.SetColor("_MainColor", new Color(0.47843137f, 0.47843137f, 0.47843137f, 1f));
		}
		else
		{
			tf.renderer.material.SetColor("_MainColor", new Color(1f, 1f, 1f, 1f));
		}
	}

	public void SetExpire(GameObject go, bool isExpire)
	{
		if (go == null)
		{
			return;
		}
		this.SetExpire(go.transform, isExpire);
	}

	/// <summary>
	/// Adds the find_coin marker, only in the player's own room, and only when none exists and the
	/// item is findable with findId 0.
	/// </summary>
	public void AddFindCoin(Transform tf, BagItem item)
	{
		if (!UserMgr.i.IsMyRoom)
		{
			return;
		}
		if (tf == null)
		{
			return;
		}
		Transform transform = tf.FindChild("find_coin");
		if (transform == null && item.std.paintCanFind && item.findId == 0)
		{
			UnityTools.GetRes<GameObject>("Prefab/find_coin", "find_coin", delegate(string Path, string name, object obj, object param)
			{
				object[] array = param as object[];
				Transform transformP = array[0] as Transform;
				BagItem bagItemP = array[1] as BagItem;
				BoxCollider component = tf.gameObject.GetComponent<BoxCollider>();
				GameObject gameObject = obj as GameObject;
				gameObject.name = name;
				gameObject.transform.parent = transformP;
				gameObject.transform.localScale = Vector3.one;
				// Counter-rotates by the parent's yaw so the marker faces the same way however the
				// item is turned.
				gameObject.transform.localEulerAngles = new Vector3(0f, -transformP.localEulerAngles.y, 0f);
				LayerTool.SetLayer(gameObject.transform, "Default");
				// Puts the marker at half the collider height and just in front of it. For
				// example, size y 40 and bounds depth 30 give (0, 20, 25).
				Vector3 localPosition = new Vector3(0f, component.size.y / 2f, component.bounds.size.z / 2f + 10f);
				gameObject.transform.localPosition = localPosition;
				FindCoinCtrl component2 = gameObject.GetComponent<FindCoinCtrl>();
				if (component2 != null)
				{
					component2.SetData(bagItemP.key);
				}
			}, new object[]
			{
				tf,
				item
			}, true);
		}
	}

	/// <summary>
	/// Shows the find_hanger marker, reactivating an existing one or loading the prefab. Only in
	/// the player's own room.
	/// </summary>
	public void AddFindHanger(Transform tf, BagItem item)
	{
		if (!UserMgr.i.IsMyRoom)
		{
			return;
		}
		if (tf == null)
		{
			return;
		}
		Transform transform = tf.FindChild("find_hanger");
		if (transform != null)
		{
			transform.gameObject.SetActive(true);
			return;
		}
		if (transform == null)
		{
			UnityTools.GetRes<GameObject>("Prefab/find_hanger", "find_hanger", delegate(string Path, string name, object obj, object param)
			{
				object[] array = param as object[];
				Transform transformP = array[0] as Transform;
				BagItem bagItemP = array[1] as BagItem;
				BoxCollider component = tf.gameObject.GetComponent<BoxCollider>();
				GameObject gameObject = obj as GameObject;
				gameObject.name = name;
				gameObject.transform.parent = transformP;
				// The hanger is scaled 1.3 on x and y and sits 15 lower than the coin.
				gameObject.transform.localScale = new Vector3(1.3f, 1.3f, 1f);
				gameObject.transform.localEulerAngles = new Vector3(0f, -transformP.localEulerAngles.y, 0f);
				LayerTool.SetLayer(gameObject.transform, "Default");
				Vector3 localPosition = new Vector3(0f, component.size.y / 2f - 15f, component.bounds.size.z / 2f + 10f);
				gameObject.transform.localPosition = localPosition;
				FindCoinCtrl component2 = gameObject.GetComponent<FindCoinCtrl>();
				if (component2 != null)
				{
					component2.SetData(bagItemP.key);
				}
			}, new object[]
			{
				tf,
				item
			}, true);
		}
	}

	/// <summary>
	/// Coin helpers acting on the current target.
	/// </summary>
	public void AddCurTfFindCoin()
	{
		this.AddFindCoin(this.tarTf, this.tarItem);
	}

	public void RemoveCurTfFindCoin()
	{
		this.RemoveFindCoin(this.tarTf, this.tarItem);
	}

	/// <summary>
	/// DestroyImmediate removes the child at once, so a FindChild later in the same frame, such as
	/// in AddFindCoin, no longer sees it.
	/// </summary>
	public void RemoveFindCoin(Transform tf, BagItem item)
	{
		Transform transform = tf.FindChild("find_coin");
		if (transform != null)
		{
			UnityEngine.Object.DestroyImmediate(transform.gameObject);
		}
	}

	/// <summary>
	/// Shows a countdown marker, reactivating an existing one; its TimeLeftCtrl receives the item
	/// and the transform.
	/// </summary>
	public void AddFindTimeLeftCtrlToTf(Transform tf, BagItem item)
	{
		Transform transform = tf.FindChild("find_time_left");
		if (transform != null)
		{
			transform.gameObject.SetActive(true);
			return;
		}
		UnityTools.GetRes<GameObject>("Prefab/find_time_left", "find_time_left", delegate(string Path, string name, object obj, object param)
		{
			object[] array = param as object[];
			Transform transformP = array[0] as Transform;
			BagItem bagItemP = array[1] as BagItem;
			GameObject gameObject = obj as GameObject;
			BoxCollider component = tf.GetComponent<BoxCollider>();
			gameObject.name = name;
			gameObject.transform.parent = transformP;
			gameObject.transform.localScale = Vector3.one;
			gameObject.transform.localEulerAngles = new Vector3(0f, -transformP.localEulerAngles.y, 0f);
			LayerTool.SetLayer(gameObject.transform, "Default");
			Vector3 localPosition = new Vector3(0f, component.size.y / 2f, component.bounds.size.z / 2f + 10f);
			gameObject.transform.localPosition = localPosition;
			TimeLeftCtrl component2 = gameObject.GetComponent<TimeLeftCtrl>();
			if (component2 != null)
			{
				component2.SetData(bagItemP, transformP);
			}
		}, new object[]
		{
			tf,
			item
		}, true);
	}

	/// <summary>
	/// Uses Destroy, so the marker stays until the end of the frame.
	/// </summary>
	public void RemoveFindTimeLeftCtrlToTf(Transform tf, BagItem item)
	{
		Transform transform = tf.FindChild("find_time_left");
		if (transform != null)
		{
			UnityEngine.Object.Destroy(transform.gameObject);
		}
	}

	/// <summary>
	/// Shows the find_finish marker, with the same placement as the coin but no controller.
	/// </summary>
	public void AddFindFinishTf(Transform tf, BagItem item)
	{
		Transform transform = tf.FindChild("find_finish");
		if (transform != null)
		{
			transform.gameObject.SetActive(true);
			return;
		}
		UnityTools.GetRes<GameObject>("Prefab/find_finish", "find_finish", delegate(string Path, string name, object obj, object param)
		{
			object[] array = param as object[];
			Transform transformP = array[0] as Transform;
			BagItem bagItemP = array[1] as BagItem;
			GameObject gameObject = obj as GameObject;
			BoxCollider component = tf.GetComponent<BoxCollider>();
			gameObject.name = name;
			gameObject.transform.parent = transformP;
			gameObject.transform.localScale = Vector3.one;
			gameObject.transform.localEulerAngles = new Vector3(0f, -transformP.localEulerAngles.y, 0f);
			LayerTool.SetLayer(gameObject.transform, "Default");
			Vector3 localPosition = new Vector3(0f, component.size.y / 2f, component.bounds.size.z / 2f + 10f);
			gameObject.transform.localPosition = localPosition;
		}, new object[]
		{
			tf,
			item
		}, true);
	}

	public void RemoveFindFinishTf(Transform tf, BagItem item)
	{
		Transform transform = tf.FindChild("find_finish");
		if (transform != null)
		{
			UnityEngine.Object.Destroy(transform.gameObject);
		}
	}

	/// <summary>
	/// Loads the item's texture; LoadTextureCallBack gets [item, go, param].
	/// </summary>
	private void GenItemTextures(BagItem item, GameObject go, bool first, object param = null)
	{
		string texturePathByItemId = GameTool.GetTexturePathByItemId(item.sId);
		UnityTools.GetRes<Texture>(texturePathByItemId, item.sId, new ResCallback(this.LoadTextureCallBack), new object[]
		{
			item,
			go,
			param
		}, true);
	}

	/// <summary>
	/// Applies the loaded texture and, when the model chain passed its inner array, continues to
	/// GenItemTexturesEndCall. A missing texture returns early, so the model stays parked and the
	/// caller's callback never runs.
	/// </summary>
	private void LoadTextureCallBack(string path, string name, object obj, object param)
	{
		DebugTool.LogError(new object[] { "[PaintMgr.LoadTextureCallBack] ======================================= " + path });
		if (param == null)
		{
			return;
		}
		object[] array = param as object[];
		if (array == null)
		{
			return;
		}
		BagItem bagItem = array[0] as BagItem;
		GameObject gameObject = array[1] as GameObject;
		object[] array2 = array[2] as object[];
		if (gameObject == null || bagItem == null)
		{
			return;
		}
		if (obj == null)
		{
			return;
		}
		// Frames and albums use material 0 for the frame and material 1 for the picture.
		if (bagItem.Sub == (int)PaintSubs.RoomFrame || bagItem.Sub == (int)PaintSubs.PhotoAlbum)
		{
			gameObject.renderer.materials[0].mainTexture = (obj as Texture);
			// Without a custom photo, the picture material shows the frame texture until the
			// default picture loads into it.
			if (CommonUtils.IsEmpty(bagItem.photoAlbumImgPath))
			{
				gameObject.renderer.materials[1].mainTexture = (obj as Texture);
				string texturePath = bagItem.PaintDefaultPicPath;
				UnityTools.GetRes<Texture>(texturePath, bagItem.PaintDefaultPicPath, new ResCallback(this.OnPhotoImageLoaded), gameObject.renderer.materials[1], true);
			}
			else
			{
				List<string> list = new List<string>();
				// Deletes older cached versions of the photo. The text from a file's last dot on
				// must contain photoAlbumImgName, and the integer after the last underscore must
				// be below photoVer. For example, "x.pic_3" with name "pic" and photoVer 5 is
				// deleted.
				if (Directory.Exists(PrisaLin.rwPath + bagItem.PaintConcatDirPath))
				{
					DirectoryInfo directoryInfo = new DirectoryInfo(PrisaLin.rwPath + bagItem.PaintConcatDirPath);
					FileInfo[] files = directoryInfo.GetFiles();
					for (int i = 0; i < files.Length; i++)
					{
						FileInfo fileInfo = files[i];
						int length = fileInfo.Name.LastIndexOf('.');
						if (length > 0)
						{
							string name2 = fileInfo.Name;
							if (!CommonUtils.IsEmpty(bagItem.photoAlbumImgName) && name2.Substring(length).Contains(bagItem.photoAlbumImgName))
							{
								string[] array3 = name2.Split(new char[]
								{
									'_'
								});
								int num = CommonUtils.ParseInt(array3[array3.Length - 1]);
								if (num < bagItem.photoVer)
								{
									list.Add(fileInfo.Name);
								}
							}
						}
					}
					for (int j = list.Count - 1; j >= 0; j--)
					{
						string text = PrisaLin.rwPath + bagItem.PaintConcatDirPath + "/" + list[j];
						Debug.Log(text);
						if (File.Exists(text))
						{
							File.Delete(text);
						}
					}
				}
				// Loads the custom photo at photoVer into the picture material.
				UnityTools.GetRes<Texture>(bagItem.photoAlbumImgPath, bagItem.photoAlbumImgPath, bagItem.photoVer, new ResCallback(this.OnPhotoImageLoaded), gameObject.renderer.materials[1]);
			}
		}
		else
		{
			DebugTool.Log(new object[]
			{
				"[PaintMgr.LoadTextureCallBack] load texture call back : ",
				obj,
				", ",
				(obj as Texture).name,
				", game object : ",
				gameObject.name
			});
			// Lobby door textures go on both door leaves, not on the root.
			if (bagItem.Sub == (int)PaintSubs.LobbyDoor)
			{
				gameObject.transform.FindChild("doorA").gameObject.renderer.material.mainTexture = (obj as Texture);
				gameObject.transform.FindChild("doorB").gameObject.renderer.material.mainTexture = (obj as Texture);
			}
			else
			{
				gameObject.renderer.material.mainTexture = (obj as Texture);
				if (bagItem.sId == "42c01001")
				{
					Transform transform = gameObject.transform.FindChild("trapeze_swing");
					if (transform != null)
					{
						transform.gameObject.renderer.material.mainTexture = (obj as Texture);
					}
				}
				// At night PaintItemSrc switches the item to its other texture.
				if (!GameTool.IsDay())
				{
					PaintItemSrc component = gameObject.GetComponent<PaintItemSrc>();
					if (component != null)
					{
						component.ChangePaintTexture();
					}
				}
			}
		}
		DebugTool.LogError(new object[] { "[PaintMgr.LoadTextureCallBack] ======================================= " , path });
		// Only the model chain passes the inner array, so only then is the item positioned.
		if (array2 != null && array2.Length > 0)
		{
			DebugTool.LogError(new object[] { "[PaintMgr.LoadTextureCallBack] ======================================= " });
			bool focus = (bool)array2[0];
			CallFunc callback = array2[1] as CallFunc;
			object param2 = array2[2];
			this.GenItemTexturesEndCall(bagItem, gameObject.transform, focus, callback, param2);
		}
	}

	/// <summary>
	/// Sets the loaded picture on the material that was passed as the parameter.
	/// </summary>
	private void OnPhotoImageLoaded(string path1, string name1, object obj1, object param1)
	{
		Material material = param1 as Material;
		if (material != null)
		{
			material.mainTexture = (obj1 as Texture);
		}
	}

	/// <summary>
	/// pick is ignored; this only switches the target.
	/// </summary>
	public void Select(BagItem item, GameObject obj, bool pick = false)
	{
		this.SwitchTarget(obj.transform, item);
	}

	public BagItem GetCurSelectItem()
	{
		return this._tarItem;
	}

	/// <summary>
	/// Drops the item's pending edit from selectedTransforms and clears the target, even when
	/// another item was the target. Nothing happens if the item has no model.
	/// </summary>
	public void UnSelect(BagItem item)
	{
		if (this.bagItemTransformDic.ContainsKey(item.key))
		{
			this._tarTf = this.bagItemTransformDic[item.key];
			this._tarItem = item;
			if (this.selectedTransforms.ContainsKey(this._tarTf))
			{
				this.selectedTransforms.Remove(this._tarTf);
			}
			this._tarTf = null;
			this._tarItem = null;
		}
	}

	/// <summary>
	/// Moves the target one step. It assumes a target is set. The new pose is written to the item
	/// right away, and the item is marked pending for CommitPlace.
	/// </summary>
	public bool MovePaintItem(MoveDirection dir, float speed)
	{
		if (this.tarItem.Type != (int)ItemType.PAINT)
		{
			Debug.LogError("待移动物体不是家具类型");
			NoticeUI.INote(LocalLang.THE_MOVE_ITEM_IS_NOT_PAINT);
			return false;
		}
		// A move is refused only when it repeats the operation that ran into a wall.
		if (!this.CanMove(dir))
		{
			return false;
		}
		this.selectedTransforms[this.tarTf] = this.tarItem;
		Vector3 localPosition = this.tarTf.transform.localPosition;
		switch (dir)
		{
			// Forward lowers z, or raises y for frames and albums, which move along their wall.
			case MoveDirection.Forward:
				this.lastOperation = OperationType.Move_forward;
				if (this._tarItem.Sub == (int)PaintSubs.RoomFrame || this._tarItem.Sub == (int)PaintSubs.PhotoAlbum)
				{
					localPosition.y += speed;
				}
				else
				{
					localPosition.z -= speed;
				}
				break;
			// Back raises z, capped by HousePaintMaxZ in indoor rooms or YardPaintMaxZ in the
			// yard.
			case MoveDirection.Back:
				this.lastOperation = OperationType.Move_back;
				if (this._tarItem.Sub == (int) PaintSubs.RoomFrame || _tarItem.Sub == (int) PaintSubs.PhotoAlbum)
				{
					localPosition.y -= speed;
				}
				else
				{
					localPosition.z += speed;
					if (this.tarItem.location == Location.Lobby || this.tarItem.location == Location.BedRoom || this.tarItem.location == Location.BathRoom)
					{
						if (localPosition.z > this.HousePaintMaxZ)
						{
							localPosition.z = this.HousePaintMaxZ;
						}
					}
					else if (this.tarItem.location == Location.Yard && localPosition.z > this.YardPaintMaxZ)
					{
						localPosition.z = this.YardPaintMaxZ;
					}
				}
				break;
			case MoveDirection.Left:
				this.lastOperation = OperationType.Move_left;
				localPosition.x += speed;
				break;
			case MoveDirection.Right:
				this.lastOperation = OperationType.Move_right;
				localPosition.x -= speed;
				break;
		}
		// ActScope holds the x range at indexes 0 and 1 and the z range at 2 and 3. For example, x
		// 495 moved Left by 10 in a range of -500 to 500 becomes 500.
		if (_tarItem.Sub != (int) PaintSubs.RoomFrame && _tarItem.Sub != (int) PaintSubs.PhotoAlbum)
		{
			localPosition.z = Mathf.Clamp(localPosition.z, House.i.ActScope[2], House.i.ActScope[3]);
		}
		// Yard wallpapers, floors and flowers are also held inside their own z range.
		if (this._tarItem.Sub == (int)PaintSubs.YardWallpaper || this._tarItem.Sub == (int)PaintSubs.YardFloor || this._tarItem.Sub == (int)PaintSubs.YardFlower)
		{
			localPosition.z = Mathf.Clamp(localPosition.z, (float)this._tarItem.std.minZPosition, (float)this._tarItem.std.maxZPosition);
		}
		localPosition.x = Mathf.Clamp(localPosition.x, House.i.ActScope[0], House.i.ActScope[1]);
		this.tarTf.transform.localPosition = localPosition;
		this.CameraToTarget();
		this._tarItem.paintItemLocalPosition = this.tarTf.transform.localPosition;
		this._tarItem.paintItemLocalEulerAngles = this.tarTf.transform.localEulerAngles;
		// The path grid is updated after each move, except for Floor items.
		if (this._tarItem.Sub != (int)PaintSubs.Floor)
		{
			AstarTool.PlaceObject(this.tarTf.gameObject);
		}
		return true;
	}

	/// <summary>
	/// Blocks a direction when a collision entry for the target recorded the same operation against
	/// an object tagged wall. Enum values are compared as ints, so MoveDirection and OperationType
	/// members must line up numerically.
	/// </summary>
	private bool CanMove(MoveDirection dir)
	{
		if (this.hasPaintInCollision)
		{
			if (this.paintCollisionDict.ContainsKey(this.tarTf.name))
			{
				List<string> list = new List<string>(this.paintCollisionDict[this.tarTf.name].Keys);
				for (int i = 0; i < list.Count; i++)
				{
					CollisionInfo collisionInfo = this.paintCollisionDict[this.tarTf.name][list[i]];
					if ((int)dir == (int)collisionInfo.lastOptType && collisionInfo.collisionTarget.CompareTag("wall"))
					{
						return false;
					}
				}
				return true;
			}
			return true;
		}
		return true;
	}

	/// <summary>
	/// Subs in this list never rotate; other items follow the same wall check as CanMove.
	/// </summary>
	private bool CanRotate(RotateType dir)
	{
		if (this.tarItem.Sub == (int)PaintSubs.Decorate ||
			this.tarItem.Sub == (int)PaintSubs.Curtain ||
			this.tarItem.Sub == (int)PaintSubs.Floor ||
			this.tarItem.Sub == (int)PaintSubs.Bed ||
			this.tarItem.Sub == (int)PaintSubs.Door ||
			this.tarItem.Sub == (int)PaintSubs.Wallpaper ||
			this.tarItem.Sub == (int)PaintSubs.FloorPaper ||
			this.tarItem.Sub == (int)PaintSubs.WallLamp ||
			this.tarItem.Sub == (int)PaintSubs.Greengrocery ||
			this.tarItem.Sub == (int)PaintSubs.Hufu ||
			this.tarItem.Sub == (int)PaintSubs.HouseDoor ||
			this.tarItem.Sub == (int)PaintSubs.HouseWindow ||
			this.tarItem.Sub == (int)PaintSubs.House ||
			this.tarItem.Sub == (int)PaintSubs.HouseDecorate ||
			this.tarItem.Sub == (int)PaintSubs.Sofa ||
			this.tarItem.Sub == (int)PaintSubs.HousePlate ||
			this.tarItem.Sub == (int)PaintSubs.RoomFrame ||
			this.tarItem.Sub == (int)PaintSubs.PhotoAlbum ||
			this.tarItem.Sub == (int)PaintSubs.YardWallpaper ||
			this.tarItem.Sub == (int)PaintSubs.YardFloor ||
			this.tarItem.Sub == (int)PaintSubs.YardFence ||
			this.tarItem.Sub == (int)PaintSubs.StaircaseWallpaper ||
			this.tarItem.Sub == (int)PaintSubs.Floor2Balcony ||
			this.tarItem.Sub == (int)PaintSubs.Poster ||
			this.tarItem.Sub == (int)PaintSubs.PosterWood ||
			this.tarItem.Sub == (int)PaintSubs.Arts ||
			this.tarItem.Sub == (int)PaintSubs.MsgBoard ||
			this.tarItem.Sub == (int)PaintSubs.LobbyDoor ||
			this.tarItem.Sub == (int)PaintSubs.WindowBg ||
			this.tarItem.Sub == (int)PaintSubs.WindowFront)
		{
			return false;
		}
		if (this.hasPaintInCollision)
		{
			if (this.paintCollisionDict.ContainsKey(this.tarTf.name))
			{
				List<string> list = new List<string>(this.paintCollisionDict[this.tarTf.name].Keys);
				for (int i = 0; i < list.Count; i++)
				{
					CollisionInfo collisionInfo = this.paintCollisionDict[this.tarTf.name][list[i]];
					if ((int)dir == (int)collisionInfo.lastOptType && collisionInfo.collisionTarget.CompareTag("wall"))
					{
						return false;
					}
				}
				return true;
			}
			return true;
		}
		return true;
	}

	/// <summary>
	/// Refused while any collision entry is open. It writes each pending transform's pose and the
	/// current location into its item, then snapshots the target for ResetCurPaintItem. It needs a
	/// target with a PaintItemSrc.
	/// </summary>
	public bool CommitPlace()
	{
		if (this.hasPaintInCollision)
		{
			return false;
		}
		foreach (var keyValuePair in this.selectedTransforms)
		{
			if (keyValuePair.Value == null)
			{
				continue;
			}
			keyValuePair.Value.paintItemLocalPosition = keyValuePair.Key.localPosition;
			keyValuePair.Value.paintItemLocalEulerAngles = keyValuePair.Key.localEulerAngles;
			keyValuePair.Value.location = GlobalParameters.CurLocation;
		}
		this.lastCommitPlaceInfo[this.tarTf] = this.tarItem.Clone();
		this.selectedTransforms.Clear();
		this.tarTf.GetComponent<PaintItemSrc>().IsCommited = true;
		return true;
	}

	/// <summary>
	/// Removes the current target; returns false when no target is set.
	/// </summary>
	public bool BackCurPaintItem()
	{
		if (this.tarTf == null)
		{
			return false;
		}
		BagItem tarItem = this.tarItem;
		this.UnPlacePaintItem(tarItem);
		return true;
	}

	/// <summary>
	/// Rolls the target back to its last commit. It returns false when a pose was restored and true
	/// when nothing changed, or when a never-committed item was removed instead.
	/// </summary>
	public bool ResetCurPaintItem()
	{
		if (this.tarTf == null)
		{
			return false;
		}
		if (this.lastCommitPlaceInfo.ContainsKey(this.tarTf))
		{
			if (this.lastCommitPlaceInfo[this.tarTf].IsDisplayAttrChanged(tarItem))
			{
				this.tarTf.localPosition = lastCommitPlaceInfo[this.tarTf].paintItemLocalPosition;
				this.tarTf.localEulerAngles = lastCommitPlaceInfo[this.tarTf].paintItemLocalEulerAngles;
				this.tarItem.paintItemLocalPosition = lastCommitPlaceInfo[this.tarTf].paintItemLocalPosition;
				this.tarItem.paintItemLocalEulerAngles = lastCommitPlaceInfo[this.tarTf].paintItemLocalEulerAngles;
				this.CameraToTarget();
				return false;
			}
			return true;
		}
		else
		{
			this.UnPlacePaintItem(this.tarItem);
			return true;
		}
	}

	/// <summary>
	/// Runs only after PrePlacePaintItem and sends the diff from AfterPlacePaintItem. The snapshot
	/// flag is not cleared here.
	/// </summary>
	public void SubmitPlaceData()
	{
		if (!this.cached)
		{
			return;
		}
		List<BagItem> list = this.AfterPlacePaintItem();
		if (list.Count > 0)
		{
			Debug.Log("SubmitPlaceData :" + list.Count);
			GameBridge.logicMgr.GetLogic<BagLogic>().SubmitPlace(list);
		}
		else
		{
			Debug.Log("SubmitPlaceData! no item change");
		}
	}

	/// <summary>
	/// Sends every street item queued by PlaceHouseItem, including unequipped ones, in one request
	/// and then clears the queue.
	/// </summary>
	public void CommitStreetItem()
	{
		DebugTool.Log(new object[]
		{
			"[PaintMgr.CommitStreetItem] this.streetItemDict.Count : " + this.streetItemDict.Count
		});
		if (this.streetItemDict.Count <= 0)
		{
			return;
		}
		List<BagItem> list = new List<BagItem>();
		List<string> list2 = new List<string>(this.streetItemDict.Keys);
		for (int i = 0; i < list2.Count; i++)
		{
			string key = list2[i];
			list.Add(this.streetItemDict[key]);
		}
		GameBridge.logicMgr.GetLogic<BagLogic>().SubmitPlace(list);
		this.streetItemDict.Clear();
	}

	private bool IsInCollision(Transform tf)
	{
		return tf != null && this.paintCollisionDict.ContainsKey(this.tarTf.name) && this.paintCollisionDict[this.tarTf.name].Count > 0;
	}

	/// <summary>
	/// Returns the model for the first name with open entries, in the dictionary's key order. It
	/// returns null when there is none or when that name is not an item key, such as a wall.
	/// </summary>
	public Transform GetPaintFromCollision()
	{
		string text = string.Empty;
		List<string> list = new List<string>(this.paintCollisionDict.Keys);
		for (int i = 0; i < list.Count; i++)
		{
			if (this.paintCollisionDict[list[i]].Count > 0)
			{
				text = list[i];
				break;
			}
		}
		if (CommonUtils.IsEmpty(text) || !this.bagItemTransformDic.ContainsKey(text))
		{
			return null;
		}

		return this.bagItemTransformDic[text];
	}

	/// <summary>
	/// Exit handlers empty entries and ResetMat removes them, so an entry left empty still reads as
	/// no collision here.
	/// </summary>
	public bool hasPaintInCollision
	{
		get
		{

			List<string> list = new List<string>(this.paintCollisionDict.Keys);
			for (int i = 0; i < list.Count; i++)
			{
				if (this.paintCollisionDict[list[i]].Count > 0)
				{
					return true;
				}
			}
			return false;
		}
	}

	/// <summary>
	/// Records a contact only for the current target, keyed by the other object's name with the
	/// operation in progress, and tints the target with expireMat.
	/// </summary>
	public void SimpleMoveCollisionEnter(Transform self, Collision collision)
	{
		if (this.tarTf == self)
		{
			CollisionInfo collisionInfo = new CollisionInfo();
			collisionInfo.isInCollision = true;
			collisionInfo.lastOptType = this.lastOperation;
			collisionInfo.collisionTarget = collision.gameObject;
			string name = self.name;
			if (this.paintCollisionDict.ContainsKey(name) == false)
			{
				this.paintCollisionDict[name] = new Dictionary<string, CollisionInfo>();
			}
			this.paintCollisionDict[name][collision.gameObject.name] = collisionInfo;
			self.gameObject.renderer.material = this.expireMat;
			for (int i = 0; i < self.gameObject.renderer.materials.Length; i++)
			{
				self.gameObject.renderer.materials[i] = this.expireMat;
			}
			for (int j = 0; j < self.childCount; j++)
			{
				Transform child = self.GetChild(j);
				for (int k = 0; k < child.gameObject.renderer.materials.Length; k++)
				{
					child.gameObject.renderer.materials[k] = this.expireMat;
				}
			}
			DebugTool.Log(new object[]
			{
				"set isInCollisionDic::: [",
				name,
				"] = true"
			});
		}
	}

	/// <summary>
	/// Trigger version of the handler. A pair already recorded is skipped, so the first contact's
	/// operation is kept for CanMove.
	/// </summary>
	public void SimpleMoveCollisionEnter(Transform self, Collider collision)
	{
		if (this.tarTf == self)
		{
			string text = self.name;
			if (this.paintCollisionDict.ContainsKey(text) && this.paintCollisionDict[text].ContainsKey(collision.gameObject.name))
			{
				return;
			}
			CollisionInfo collisionInfo = new CollisionInfo();
			collisionInfo.isInCollision = true;
			collisionInfo.lastOptType = this.lastOperation;
			collisionInfo.collisionTarget = collision.gameObject;
			if (this.paintCollisionDict.ContainsKey(text) == false)
			{
				this.paintCollisionDict[text] = new Dictionary<string, CollisionInfo>();
			}
			this.paintCollisionDict[text][collision.gameObject.name] = collisionInfo;
			self.gameObject.renderer.material = this.expireMat;
			for (int i = 0; i < self.gameObject.renderer.materials.Length; i++)
			{
				self.gameObject.renderer.materials[i] = this.expireMat;
			}
			for (int j = 0; j < self.childCount; j++)
			{
				Transform child = self.GetChild(j);
				if (!(child.gameObject.renderer == null) && child.gameObject.renderer.materials != null)
				{
					for (int k = 0; k < child.gameObject.renderer.materials.Length; k++)
					{
						child.gameObject.renderer.materials[k] = this.expireMat;
					}
				}
			}
			DebugTool.Log(new object[]
			{
				"set isInCollisionDic::: [",
				text,
				"] = true"
			});
		}
	}

	/// <summary>
	/// Runs when either side is the target. It clears the pair in both directions, then lets
	/// ResetMat untint whichever side has no remaining contacts.
	/// </summary>
	public void SimpleMoveCollisionExit(Transform self, Collision collisionInfo)
	{
		string name = self.name;
		DebugTool.Log(new object[]
		{
			"[SimpleMoveCollisionExit] self : ",
			name,
			", collisionInfo.gameObject : ",
			collisionInfo.gameObject.name
		});
		if (this.tarTf == self || collisionInfo.gameObject.transform == this.tarTf)
		{
			if (this.paintCollisionDict.ContainsKey(name))
			{
				DebugTool.LogError(new object[]
				{
					"111111111111111111111111111111111  ",
					this.paintCollisionDict[name].Count
				});
				if (paintCollisionDict[name].ContainsKey(collisionInfo.gameObject.name))
				{
					this.paintCollisionDict[name].Remove(collisionInfo.gameObject.name);
				}
			}
			Transform transform = collisionInfo.gameObject.transform;
			string name2 = transform.name;
			if (this.paintCollisionDict.ContainsKey(name2) && this.paintCollisionDict[name2].ContainsKey(name))
			{
				this.paintCollisionDict[name2].Remove(name);
			}
			this.ResetMat(self);
			this.ResetMat(transform);
		}
	}

	public void SimpleMoveCollisionExit(Transform self, Collider collisionInfo)
	{
		string name = self.name;
		DebugTool.Log(new object[]
		{
			"[SimpleMoveCollisionExit] self : ",
			name,
			", collisionInfo.gameObject : ",
			collisionInfo.gameObject.name
		});
		if (this.tarTf == self || collisionInfo.gameObject.transform == this.tarTf)
		{
			if (this.paintCollisionDict.ContainsKey(name))
			{
				DebugTool.LogError(new object[]
				{
					"111111111111111111111111111111111  " + paintCollisionDict[name].Count
				});
				if (this.paintCollisionDict[name].ContainsKey(collisionInfo.gameObject.name))
				{
					this.paintCollisionDict[name].Remove(collisionInfo.gameObject.name);
				}
			}
			Transform transform = collisionInfo.gameObject.transform;
			string name2 = transform.name;
			if (this.paintCollisionDict.ContainsKey(name2) && this.paintCollisionDict[name2].ContainsKey(name))
			{
				this.paintCollisionDict[name2].Remove(name);
			}
			this.ResetMat(self);
			this.ResetMat(transform);
		}
	}

	/// <summary>
	/// Acts only on an object whose entry exists and is empty. It removes the entry and puts back
	/// the materials cached in paintItemNormalMat, index by index.
	/// </summary>
	private void ResetMat(Transform self)
	{
		string name = self.name;
		if (self == null || !this.paintCollisionDict.ContainsKey(name) || (this.paintCollisionDict[name] != null && this.paintCollisionDict[name].Count > 0))
		{
			return;
		}
		DebugTool.LogError(new object[]
		{
			"this.isInCollisionDic[self].Count : ",
			this.paintCollisionDict[name].Count
		});
		this.paintCollisionDict.Remove(name);
		if (paintItemNormalMat.ContainsKey(self))
		{
			for (int i = 0; i < self.gameObject.renderer.materials.Length; i++)
			{
				self.gameObject.renderer.materials[i] = paintItemNormalMat[self][self][i];
			}
			self.gameObject.renderer.material = paintItemNormalMat[self][self][0];
			for (int j = 0; j < self.childCount; j++)
			{
				Transform child = self.GetChild(j);
				if (!(child.gameObject.renderer == null) && child.gameObject.renderer.materials != null)
				{
					for (int k = 0; k < child.gameObject.renderer.materials.Length; k++)
					{
						if (paintItemNormalMat[self].ContainsKey(child))
						{
							child.gameObject.renderer.materials[k] = paintItemNormalMat[self][child][k];
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Sets the target's yaw to degree (absolute, not added) and updates its saved pose and grid
	/// placement.
	/// </summary>
	public void Rotate(float degree, RotateType type)
	{
		if (this.tarTf == null)
		{
			return;
		}
		if (!this.CanRotate(type))
		{
			return;
		}
		if (type == RotateType.Left)
		{
			this.lastOperation = OperationType.Rotate_left;
		}
		else if (type == RotateType.Right)
		{
			this.lastOperation = OperationType.Rotate_right;
		}
		this.selectedTransforms[this.tarTf] = this.tarItem;
		Vector3 localEulerAngles = this.tarTf.localEulerAngles;
		this.tarTf.localEulerAngles = new Vector3(localEulerAngles.x, degree, localEulerAngles.z);
		this._tarItem.paintItemLocalPosition = this.tarTf.transform.localPosition;
		this._tarItem.paintItemLocalEulerAngles = this.tarTf.transform.localEulerAngles;
		if (this._tarItem.Sub != (int)PaintSubs.Floor)
		{
			AstarTool.PlaceObject(this.tarTf.gameObject);
		}
		// The coin and countdown markers turn the opposite way to keep their facing; hanger and
		// finish markers are not turned.
		Transform transform = this.tarTf.FindChild("find_coin");
		if (transform != null)
		{
			transform.transform.localEulerAngles = new Vector3(0f, -degree, 0f);
		}
		Transform transform2 = this.tarTf.FindChild("find_time_left");
		if (transform2 != null)
		{
			transform2.transform.localEulerAngles = new Vector3(0f, -degree, 0f);
		}
	}

	/// <summary>
	/// Returns 0 when no target is set.
	/// </summary>
	public float GetRotateAngle()
	{
		if (this.tarTf == null)
		{
			return 0f;
		}
		return this.tarTf.localEulerAngles.y % 360f;
	}

	/// <summary>
	/// Returns null when nothing is registered or the key has no model.
	/// </summary>
	public Transform GetPaintItemTransform(BagItem item)
	{
		if (this.bagItemTransformDic == null || bagItemTransformDic.Count == 0)
		{
			return null;
		}

		Transform tf;
		bagItemTransformDic.TryGetValue(item.key, out tf);
		return tf;
	}

	/// <summary>
	/// Street slots hold one item per Type and Sub; a new item replaces the old one without
	/// queueing it.
	/// </summary>
	public void AddStreetUsedItem(BagItem item)
	{
		if (!this.streetItemTypeSubDict.ContainsKey(item.Type))
		{
			this.streetItemTypeSubDict[item.Type] = new Dictionary<int, BagItem>();
		}
		this.streetItemTypeSubDict[item.Type][item.Sub] = item;
	}

	/// <summary>
	/// Finds the item in the same Type and Sub slot as the given standard id, or null.
	/// </summary>
	public BagItem GetStreetUsedItem(string itemId)
	{
		StdItem stdItem = ItemMgr.i.GetStdItem(itemId);
		if (!this.streetItemTypeSubDict.ContainsKey(stdItem.Type) || !this.streetItemTypeSubDict[stdItem.Type].ContainsKey(stdItem.Sub))
		{
			return null;
		}
		return this.streetItemTypeSubDict[stdItem.Type][stdItem.Sub];
	}

	/// <summary>
	/// Puts a street house part into its Type and Sub slot. Re-placing the item already there
	/// returns false. Otherwise the old holder is reset, removed and queued so its removal is
	/// submitted.
	/// </summary>
	private bool PlaceHouseItem(BagItem item)
	{
		if (this.streetItemTypeSubDict.ContainsKey(item.Type) && this.streetItemTypeSubDict[item.Type].ContainsKey(item.Sub))
		{
			Debug.Log("(mutexPaintItemDic[item.Type].ContainsKey(item.Sub))");
			BagItem bagItem = this.streetItemTypeSubDict[item.Type][item.Sub];
			if (item.key == bagItem.key)
			{
				return false;
			}
			bagItem.ResetPaintDisplayAttr();
			this.DestroyBagItemTf(bagItem);
			this.streetItemDict[bagItem.key] = bagItem;
		}
		if (!this.streetItemTypeSubDict.ContainsKey(item.Type))
		{
			this.streetItemTypeSubDict[item.Type] = new Dictionary<int, BagItem>();
		}
		this.streetItemTypeSubDict[item.Type][item.Sub] = item;
		item.location = Location.Street;
		Debug.Log("[PaintMgr.PlaceHouseItem] change location : " + item.location);
		this.streetItemDict[item.key] = item;
		// Applies the item to the home data for the player's own plate.
		UserData userdata = StreetMgr.i.GetHomeInfoData(UserMgr.i.MyUserData.nPlate, true).m_userdata;
		userdata.ResetStreet(item);
		// Texture-only parts record the current location instead of Street and are painted by
		// TextureLoadedCall.
		if (CommonUtils.IsEmpty(item.std.fbxId))
		{
			Debug.Log("UnityTools.GetRes<Texture>(ItemHelper.GetPngPathById(item.sId),item.sId,TextureLoadedCall,item);");
			item.location = GlobalParameters.CurLocation;
			UnityTools.GetRes<Texture>(GameTool.GetTexturePathByItemId(item.sId), item.sId, new ResCallback(this.TextureLoadedCall), item, true);
			return true;
		}
		switch ((PaintSubs)item.Sub)
		{
			// A new house frees the street items listed as its defaults, marking them unused and
			// queueing them, and records the house id in both user data copies.
			case PaintSubs.House:
				StreetScene.i.m_ZoneUnit.myZoneItem.ResetHouse(item.sId, true);
				for (int i = 0; i < item.std.dftStreetItemIds.Length; i++)
				{
					BagItem streetUsedItem = this.GetStreetUsedItem(item.std.dftStreetItemIds[i]);
					if (streetUsedItem != null)
					{
						streetUsedItem.IsUsed = false;
						streetUsedItem.location = Location.None;
						this.streetItemDict[streetUsedItem.key] = streetUsedItem;
					}
				}
				UserMgr.i.MyUserData.houseItemId = item.sId;
				HomeInfoData mData = StreetScene.i.m_ZoneUnit.myZoneItem.mData;
				if (mData != null && mData.m_userdata != null)
				{
					mData.m_userdata.houseItemId = item.sId;
				}
				break;
			case PaintSubs.HouseFrame:
				StreetScene.i.m_ZoneUnit.myZoneItem.zoneHouse.SetItem(item.sId);
				UserMgr.i.MyUserData.fenceItemId = item.sId;
				break;
			case PaintSubs.HouseDecorate:
				break;
		}
		if (GlobalParameters.CurLocation == Location.Street)
		{
			StreetScene.i.m_ZoneUnit.myZoneItem.zoneHouse.ChkDay();
		}
		return true;
	}

	/// <summary>
	/// Only clears isUse; no object is destroyed and nothing is queued.
	/// </summary>
	private void UnPlaceHouseItem(BagItem item)
	{
		if (!item.isUse)
		{
			return;
		}
		item.isUse = false;
	}

	/// <summary>
	/// Sends the target's local x to the camera's MoveX2 handler; DontRequireReceiver keeps a
	/// missing handler from raising an error.
	/// </summary>
	public void CameraToTarget()
	{
		if (this.tarTf == null)
		{
			return;
		}
		float value = this.tarTf.transform.localPosition.x;
		House.i.ActCamera.SendMessage("MoveX2", value, SendMessageOptions.DontRequireReceiver);
	}

	public void CameraToTarget(BagItem item)
	{
		Transform transform;
		bagItemTransformDic.TryGetValue(item.key, out transform);

		if (transform == null)
		{
			return;
		}
		float value = transform.transform.localPosition.x;
		House.i.ActCamera.SendMessage("MoveX2", value, SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// Works on a copy of the keys and skips destroyed transforms and models without a BoxCollider.
	/// </summary>
	public void SetAllFurnitureTrigger(bool canTrigger)
	{
		List<string> list = new List<string>(this.bagItemTransformDic.Keys);
		int count = list.Count;
		if (count > 0)
		{
			for (int i = 0; i < count; i++)
			{
				if (this.bagItemTransformDic[list[i]] != null && this.bagItemTransformDic[list[i]].GetComponent<BoxCollider>() != null)
				{
					this.bagItemTransformDic[list[i]].GetComponent<BoxCollider>().isTrigger = canTrigger;
				}
			}
		}
	}

	/// <summary>
	/// Parents each current door paper under the matching door's doorA. Any null door or paper is
	/// skipped.
	/// </summary>
	public void SetDoorPaper(Transform tf, Transform tfBath, Transform tfBed)
	{
		if (tf != null && currentDoorPaper != null)
		{
			Transform transform = tf.Find("doorA");
			if (transform != null)
			{
				Vector3 localPosition = transform.localPosition;
				currentDoorPaper.parent = transform;
				currentDoorPaper.localEulerAngles = Vector3.zero;
				// Offsetting by minus doorA's local position cancels that offset when doorA is
				// neither rotated nor scaled. For example, doorA at (12, 0, 0) puts the paper at
				// (-12, 0, 0).
				currentDoorPaper.localPosition = -localPosition;
			}
		}
		if (tfBath != null && currentBathDoorPaper != null)
		{
			Transform transform2 = tfBath.Find("doorA");
			if (transform2 != null)
			{
				Vector3 localPosition2 = transform2.localPosition;
				currentBathDoorPaper.parent = transform2;
				// The bath copy is turned 180 degrees about y; the other two keep zero rotation.
				currentBathDoorPaper.localEulerAngles = new Vector3(0f, 180f, 0f);
				currentBathDoorPaper.localPosition = -localPosition2;
			}
		}
		if (tfBed != null && currentBedDoorPaper != null)
		{
			Transform transform3 = tfBed.Find("doorA");
			if (transform3 != null)
			{
				Vector3 localPosition3 = transform3.localPosition;
				currentBedDoorPaper.parent = transform3;
				currentBedDoorPaper.localEulerAngles = Vector3.zero;
				currentBedDoorPaper.localPosition = -localPosition3;
			}
		}
	}

	private bool _wallFloorInitFlag;

	/// <summary>
	/// Item key to item, for models that finished loading in CreateItemCallbackInit.
	/// </summary>
	private Dictionary<string, BagItem> bagItemsDic;

	/// <summary>
	/// Item key to loaded model transform; this is the registry that decides whether an item is
	/// placed as a model.
	/// </summary>
	private Dictionary<string, Transform> bagItemTransformDic;

	/// <summary>
	/// Model root to each of its renderers' normal materials, keyed by root or child, used by
	/// ResetMat to undo the collision tint.
	/// </summary>
	private Dictionary<Transform, Dictionary<Transform, Material[]>> paintItemNormalMat;

	/// <summary>
	/// Edited but uncommitted transforms, written back by CommitPlace.
	/// </summary>
	private Dictionary<Transform, BagItem> selectedTransforms = new Dictionary<Transform, BagItem>();

	/// <summary>
	/// Object name to the names of the objects it touches, with the operation in progress at first
	/// contact.
	/// </summary>
	private Dictionary<string, Dictionary<string, CollisionInfo>> paintCollisionDict = new Dictionary<string, Dictionary<string, CollisionInfo>>();

	/// <summary>
	/// Scene transform to its recorded default texture; a null value means it should be hidden.
	/// </summary>
	private Dictionary<Transform, Texture> onlyReplaceTextureDefault = new Dictionary<Transform, Texture>();

	private Dictionary<string, BagItem> paintChangedDict = new Dictionary<string, BagItem>();

	/// <summary>
	/// Snapshot from PrePlacePaintItem that AfterPlacePaintItem compares against.
	/// </summary>
	private Dictionary<string, BagItem> cachedBagItems = new Dictionary<string, BagItem>();

	/// <summary>
	/// Type to Location to Sub to the single item holding that slot.
	/// </summary>
	private Dictionary<int, Dictionary<Location, Dictionary<int, BagItem>>> mutexPaintItemDic = new Dictionary<int, Dictionary<Location, Dictionary<int, BagItem>>>();

	public BagItem currentPotItem;

	/// <summary>
	/// The lobby door paper model, plus the bath and bed copies that SetDoorPaper positions.
	/// </summary>
	public Transform currentDoorPaper;

	public Transform currentBathDoorPaper;

	public Transform currentBedDoorPaper;

	/// <summary>
	/// Transform to the item's clone at its last commit or restore.
	/// </summary>
	private Dictionary<Transform, BagItem> lastCommitPlaceInfo = new Dictionary<Transform, BagItem>();

	/// <summary>
	/// Street items whose placement changed and are waiting for CommitStreetItem.
	/// </summary>
	private Dictionary<string, BagItem> streetItemDict = new Dictionary<string, BagItem>();

	private Dictionary<int, Dictionary<int, BagItem>> streetItemTypeSubDict = new Dictionary<int, Dictionary<int, BagItem>>();

	private bool m_isInPaintState;

	private Transform _tarTf;

	private BagItem _tarItem;

	private static PaintMgr _i;

	/// <summary>
	/// Set by PrePlacePaintItem; SubmitPlaceData does nothing while it is false.
	/// </summary>
	private bool cached;

	private Dictionary<string, Vector2> m_dicWindowPos = new Dictionary<string, Vector2>();

	private Dictionary<string, Vector2> m_dicFencePos = new Dictionary<string, Vector2>();

	public Transform curSelectedItem;

	private List<Transform> transDoorLt = new List<Transform>();

	private Dictionary<string, List<GameObject>> goTxtDict = new Dictionary<string, List<GameObject>>();

	/// <summary>
	/// Last move or rotation, stored into collision entries so CanMove and CanRotate can block
	/// repeating it.
	/// </summary>
	private OperationType lastOperation;
}
