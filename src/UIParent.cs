/*
 * Singleton that parents UI objects under four layer roots. It keeps a registry of live UI
 * objects, keyed by the full type name of their YxBaseUI script. It also stores per-type open
 * parameters and close callbacks. The AddUIToLayer overloads either reactivate an object already
 * in the registry or load its prefab through UnityTools.GetRes. They pack their arguments into an
 * object array, and its length of 4 or 6 tells LoadGameObjectCallBack how to unpack it. RemoveUI
 * destroys the object and then runs the type's close callback once, while HideUI and RevealUI only
 * toggle it.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Const;
using UnityEngine;

/// <summary>
/// UI统一入口/本类不实现UI解耦
/// </summary>
public class UIParent : MonoBehaviour 
{
	/// <summary>
	/// Set in Awake and cleared in OnDestroy; the static methods reach all state through it.
	/// </summary>
	private static UIParent _instance;
	/// <summary>
	/// Awake fills this with the four layer roots found by child name. AddUIToLayer rejects any
	/// layer that is not a key here.
	/// </summary>
	Dictionary<UILayerDef, Transform> uiCameraDic;
	/// <summary>
	/// 已经挂载到场景里的UI
	/// </summary>
	Dictionary<string, GameObject> uiRecordDic;

	/// <summary>
	/// key：layer的类型，value：对应的layer编号
	/// </summary>
	Dictionary<UILayerDef, int> uiLayerDic;
	/// <summary>
	/// Type: new 的类型名字全称
	/// object: 打开时传入的object参数
	/// 用此办法来简洁传递参数，解决复杂参数不同的RES加载函数
	/// </summary>
	Dictionary<Type,object> openUIParamDic;

	/// <summary>
	/// 关闭时的回调
	/// </summary>
	Dictionary<Type,CloseCallNode> uiCloseCallDic;
	
	#region standard

	void Awake()
	{
		string layerName = UILayerDef.TopLayer.ToString();
		int layer = LayerMask.NameToLayer(layerName);

		// The object persists across scene loads, so the registry and layer roots outlive a scene
		// change.
		DontDestroyOnLoad(this.gameObject);
		_instance = this;
		
		//初始化各字段
		uiRecordDic = new Dictionary<string, GameObject>();
		uiCloseCallDic = new Dictionary<Type, CloseCallNode>();
		uiCameraDic = new Dictionary<UILayerDef, Transform>();
		Transform top = transform.FindChild("LayerTop");
		DebugTool.Log ("----------------------------------------------------top--------------------" + top.ToString ());
		uiCameraDic[UILayerDef.TopLayer] = top;
		uiCameraDic[UILayerDef.MiddleLayer] = transform.FindChild("LayerMiddle");
		uiCameraDic[UILayerDef.BottomLayer] = transform.FindChild("LayerBottom");
		uiCameraDic[UILayerDef.FullScreenLayer] = transform.FindChild("LayerFullScreen");
		uiLayerDic = new Dictionary<UILayerDef, int>();
		// Layer numbers looked up by the enum names, used when modifyLayer asks to move a UI onto
		// its layer. NameToLayer gives -1 for a name that is not defined.
		uiLayerDic[UILayerDef.TopLayer] =  LayerMask.NameToLayer(UILayerDef.TopLayer.ToString());
		uiLayerDic[UILayerDef.MiddleLayer] = LayerMask.NameToLayer(UILayerDef.MiddleLayer.ToString());
		uiLayerDic[UILayerDef.BottomLayer] = LayerMask.NameToLayer(UILayerDef.BottomLayer.ToString());
		uiLayerDic[UILayerDef.FullScreenLayer] = LayerMask.NameToLayer(UILayerDef.FullScreenLayer.ToString());
		openUIParamDic = new Dictionary<Type, object>();
		
		//0.尝试找到默认场景中摆放的UI GameObject的方式 !!!此尝试可灵活组织编辑器游戏物体摆放方式，指定此UIParent 并配合组织编辑器中UI的摆放
		Dictionary<string, GameObject> defaultUIDic = FindDefaultUIInChildren(transform);
		foreach (var iter in defaultUIDic.Keys)
		{
			uiRecordDic[iter] = defaultUIDic[iter];
		}
		// Sets every UIAnchor under each layer root to that root's Camera.
		foreach (UILayerDef item in uiCameraDic.Keys)
		{
			Transform cam = uiCameraDic[item];
			var uiAnchors = UnityTools.FindCompentInChildren<UIAnchor>(cam);
			for (int i = 0; i < uiAnchors.Count; i++)
			{
				UIAnchor anchor = uiAnchors[i];
				anchor.uiCamera = cam.GetComponent<Camera>();
			}
		}
	}

	void OnDestroy()
	{
		_instance = null;
		if (uiRecordDic == null)
		{
			return;
		}
		// Every registered UI is destroyed immediately, including ones found at startup, and the
		// registry is dropped.
		foreach (string key in uiRecordDic.Keys)
		{
			GameObject ui = uiRecordDic[key];
			DebugTool.Log("[UIParent.OnDestroy] key :", key);
			DestroyImmediate(ui);
		}
		uiRecordDic.Clear();
		uiRecordDic = null;
	}

	static void SetUIAnchorCamera(Transform cam, Transform uiTransform)
	{
		// The search starts at the layer root, so every anchor in that layer is set to the root's
		// Camera. The uiTransform argument is not read.
		var uiAnchors = UnityTools.FindCompentInChildren<UIAnchor>(cam.transform);
		for (int i = 0; i < uiAnchors.Count; i++)
		{
			UIAnchor anchor = uiAnchors[i];
			anchor.uiCamera = cam.gameObject.GetComponent<Camera>();
		}
	}


	#endregion


	#region shadow opt

	/// <summary>
	/// 添加UI占位符
	/// </summary>
	public static T AddUIToLayer<T>(UILayerDef layer,Transform uiTransform) where T:YxBaseUI
	{
		//如果单例实例是空的，则不添加任何内容
		if (_instance == null)
		{
			return null;
		}
		
		if (!_instance.uiCameraDic.ContainsKey(layer))
		{
			DebugTool.LogError("invalid layer mask");
			return null;
		}
		// Registers the given transform under T's type name, overwriting any earlier entry, and
		// renames it to that key. It is re-parented at unit scale and zero position. The call
		// returns null if the object has no T component.
		string uiKey = typeof(T).ToString();
		_instance.uiRecordDic[uiKey] = uiTransform.gameObject;
		uiTransform.name = uiKey;
		uiTransform.parent = _instance.uiCameraDic[layer];
		uiTransform.localScale = Vector3.one;
		uiTransform.localPosition = Vector3.zero;
		SetUIAnchorCamera(_instance.uiCameraDic[layer],uiTransform);
		return uiTransform.GetComponent<T>();
	}
	
	#endregion


	#region open UI

	/// <summary>
	/// 添加预设UI
	/// offset：修改预设UI的相应anchorcamera为正确的相机，但GO放置的相对位置不变，可能看起来会有变化
	/// 应用场景，杀手锏界面资源又大又耗时，但是玩家却常玩杀手锏，那么可以考虑杀手锏模块初始化时就加载相应资源，但是不显示，待需要时再添加UI进来。
	/// </summary>
	public static void AddUIToLayer<T>(UILayerDef layer,bool modifyLayer = false,ResCallback callBack = null,object param = null) where T : YxBaseUI
	{
		//如果单例实例是空的，则不添加任何内容
		if (_instance == null)
		{
			return;
		}
		
		if (!_instance.uiCameraDic.ContainsKey(layer))
		{
			DebugTool.LogError("invalid layer mask");
			return;
		}
		string uiKey = typeof(T).ToString();
		//如果有已经加载进来的实例的话 则尝试添加到
		if (!_instance.uiRecordDic.ContainsKey(uiKey))
		{

			// Four elements in the order modifyLayer, callBack, param, layer; this order must
			// match the Length == 4 branch of LoadGameObjectCallBack.
			UnityTools.GetRes<GameObject> (UIConst.GetUIPath (uiKey), uiKey, LoadGameObjectCallBack<T>, new object[]
		           {
					modifyLayer, 
					callBack, 
					param,
					layer
				}, true);
		}
		else
		{
			// The ResCallback runs only after a load, never on this reuse path.
			_instance.uiRecordDic[uiKey].SetActive(true);
			if (modifyLayer)
			{
				NGUITools.SetLayer(_instance.uiRecordDic[uiKey], _instance.uiLayerDic[layer]);
			}
			//demo代码 根据layer参数设置UIAnchor下所有的uicamera为默认camera
			//camera沿用2D界面camera 故每次打开2D UI时都动态将camera设置为2D UI的camera
			//否则如果常驻的MainBootstrap脚本做此操作 随后添加的UI放错场景则显示不了会出现Bug
			SetUIAnchorCamera(_instance.uiCameraDic[layer], _instance.uiRecordDic[uiKey].transform);
		}
	}

	/// <summary>
	/// 目前此方法使用到的地方 开场动画界面  和 杀手锏动画播放 UI
	/// </summary>
	public static void AddUIToLayer<T>(UILayerDef layer, OpenCallBack openCall, object openParam, CloseCallBack closeCall = null, object closeParam = null) where T : YxBaseUI
	{
		//如果单例实例是空的，则不添加任何内容
		if (_instance == null)
		{
			return;
		}


		if (!_instance.uiCameraDic.ContainsKey(layer))
		{
			DebugTool.LogError("invalid layer mask");
			return;
		}
		string uiKey = typeof(T).ToString();
		//如果有已经加载进来的实例的话 则尝试添加到
		if (!_instance.uiRecordDic.ContainsKey(uiKey))
		{
			// Six elements select the open/close branch when the prefab has loaded, with
			// modifyLayer fixed to true.
			UnityTools.GetRes<GameObject> (UIConst.GetUIPath (uiKey), uiKey, LoadGameObjectCallBack<T>, new object[] 
		           	{
					true,
					openCall,
					openParam,
					closeCall,
					closeParam,
					layer
				},true);
		}
		else
		{
			_instance.uiRecordDic[uiKey].SetActive(true);
			// On reuse the close callback is replaced only when a new one is given. openCall runs
			// immediately, without the IsStarted wait used after a load.
			if (closeCall != null)
			{
				_instance.uiCloseCallDic[typeof(T)] = new CloseCallNode(closeCall, closeParam);
			}
			if (openCall != null)
			{
				openCall(openParam);
			}
			//demo代码 根据layer参数设置UIAnchor下所有的uicamera为默认camera
			SetUIAnchorCamera(_instance.uiCameraDic[layer], _instance.uiRecordDic[uiKey].transform);
		}
	}
	
	/// <summary>
	/// 目前此方法使用到的地方：
	/// 1、D枚举界面，需要指定打开资源并传入枚举类型的参数
	/// 瞬时创建、可批量提供数据 而且不用缓存数据 
	/// </summary>
	public static void AddUIToLayer<T>(UILayerDef layer,object param) where T:YxBaseUI
	{
		//如果单例实例是空的，则不添加任何内容
		if (_instance == null)
		{
			return;
		}
		
		if (!_instance.uiCameraDic.ContainsKey(layer))
		{
			DebugTool.LogError("invalid layer mask");
			return;
		}
		// Stored before loading so the UI can read it through GetUIParam. It stays stored after
		// the UI is removed, until it is overwritten.
		_instance.openUIParamDic[typeof(T)] = param;

		string uiKey = typeof(T).ToString();
		//如果有已经加载进来的实例的话 则尝试添加到
		if (!_instance.uiRecordDic.ContainsKey(uiKey))
		{
			UnityTools.GetRes<GameObject> (UIConst.GetUIPath (uiKey), uiKey, LoadGameObjectCallBack<T>, new object[] 
                {
					true,
					null, 
					null,
					layer
				},true);

		}
		else
		{
			_instance.uiRecordDic[uiKey].SetActive(true);
			//demo代码 根据layer参数设置UIAnchor下所有的uicamera为默认camera
			SetUIAnchorCamera(_instance.uiCameraDic[layer], _instance.uiRecordDic[uiKey].transform);
		}
	}

	/// <summary>
	/// The parts of the param given one by one; the UI reads them as one object array.
	/// </summary>
	public static void AddUIToLayer<T>(UILayerDef layer, params object[] param) where T : YxBaseUI
	{
		// The cast to object selects the single-parameter overload, so the whole array is stored
		// as one parameter instead of recursing here.
		AddUIToLayer<T>(layer, (object)param);
	}

	/// <summary>
	/// 获取UI参数
	/// </summary>
	public static object GetUIParam<T>() where T : YxBaseUI
	{
		object obj = null;
		// Needs a live instance, and returns null when nothing was stored for T.
		_instance.openUIParamDic.TryGetValue(typeof(T), out obj);
		return obj;
	}



	/// <summary>
	/// 加载GameObject的回调
	/// </summary>
	static void LoadGameObjectCallBack<T>(string PathLog, string name, object obj, object param)
	{
		// After a failed load nothing is registered, and no open or close callback from this
		// request is kept.
		if (obj == null)
		{
			DebugTool.Log("[UIParent.LoadGameObjectCallBack] obj == null"); 
			return;
		}
		object[] paramObjs = param as object[];
		bool modifyLayer = false;
		
		ResCallback callBack = null;
		object subParam = null;
		OpenCallBack openCall = null;
		object openParam = null;
		CloseCallBack closeCall = null;
		object closeParam = null;
        UILayerDef layer = UILayerDef.None;
		// The length selects the caller's shape: 4 comes from the ResCallback and parameter
		// overloads, and 6 from the open/close overload.
		if (paramObjs.Length == 4)
		{
			modifyLayer = (bool)paramObjs[0];
			callBack = paramObjs[1] as ResCallback;
			subParam = paramObjs[2];
            layer = (UILayerDef)(int)paramObjs[3];
		}
		else if (paramObjs.Length == 6)
		{
			modifyLayer = (bool)paramObjs[0];
			openCall = paramObjs[1] as OpenCallBack;
			openParam = paramObjs[2];
			closeCall = paramObjs[3] as CloseCallBack;
			closeParam = paramObjs[4];
            layer = (UILayerDef)(int)paramObjs[5];
			if (closeCall != null)
			{
                // The close callback is registered only once the load has succeeded.
                _instance.uiCloseCallDic[typeof(T)] = new CloseCallNode(closeCall, closeParam);
			}
		}
        GameObject uiObj = obj as GameObject;
		uiObj.transform.parent = _instance.uiCameraDic[layer];
		uiObj.transform.localScale = Vector3.one;
		uiObj.transform.localPosition = Vector3.zero;
		// name is the requested type-name key, so the object's name matches its registry key.
		uiObj.name = name;
		if (modifyLayer)
		{
			NGUITools.SetLayer(uiObj, _instance.uiLayerDic[layer]);
		}

        SetUIAnchorCamera(_instance.uiCameraDic[layer], uiObj.transform);
		// Registered after layout; any earlier entry under the same key is overwritten.
		_instance.uiRecordDic[name] = uiObj;
		if (callBack != null)
        {
			callBack(PathLog, name, obj, subParam);
        }
		if (openCall != null)
		{
			// openCall waits in a coroutine until the UI reports IsStarted.
			_instance.StartCoroutine(_instance.YieldCallOpenFunc(uiObj.GetComponent<YxBaseUI>(), openCall, openParam));
		}
	}
	
	IEnumerator YieldCallOpenFunc(YxBaseUI ui, OpenCallBack call, object param)
	{
		// The check follows the wait, so at least one 0.01 s interval passes even when the UI has
		// already started.
		do
		{
			yield return new WaitForSeconds(0.01f);
		} while (!ui.IsStarted);
		if (call != null)
		{
			call(param);
		}
	}

	static void CallCloseCall(Type t)
	{
		CloseCallNode value = null;
        _instance.uiCloseCallDic.TryGetValue(t, out value);
		// Runs the type's close callback and removes it, so each registration fires at most once.
		if (value != null && value.call != null)
		{
            value.call(value.param);
            _instance.uiCloseCallDic.Remove(t);
		}
	}
	
	/// <summary>
	/// 移除UI
	/// </summary>
	public static void RemoveUI<T>() where T : YxBaseUI
	{
		string uiKey = typeof(T).ToString();
		DebugTool.LogError("=========================移除UI" + uiKey);
		if (_instance == null)
		{
			return;
		}
		//如果UI的名字为空，则直接return
		if (CommonUtils.IsEmpty(uiKey))
		{
			return;
		}
		//如果记录里没有，则直接返回
		if (!_instance.uiRecordDic.ContainsKey(uiKey))
		{
			DebugTool.LogError("=========================不存在要移除UI"+uiKey);
			return;
		}
		GameObject destroyGo = _instance.uiRecordDic[uiKey];
		// The entry is removed before the close callback runs, so a callback that reopens this UI
		// loads a fresh copy.
		_instance.uiRecordDic.Remove(uiKey);
		UnityEngine.Object.Destroy(destroyGo);
		//回调
		CallCloseCall(typeof(T));
		// Unity unloads assets that are no longer referenced; RemoveUI(YxBaseUI) does not do this
		// step.
		Resources.UnloadUnusedAssets();
	}

	/// <summary>
	/// 移除UI
	/// </summary>
	public static void RemoveUI(YxBaseUI ui)
	{
		// The key comes from the instance's runtime type, so a subclass is looked up under its own
		// name.
		string uiKey = ui.GetType().ToString();
		if (_instance == null)
		{
			return;
		}
		//如果UI的名字为空，则直接return
		if (CommonUtils.IsEmpty(uiKey))
		{
			return;
		}
		//如果记录里没有，则直接返回
		if (!_instance.uiRecordDic.ContainsKey(uiKey))
		{
			return;
		}
		GameObject destroyGo = _instance.uiRecordDic[uiKey];
		Destroy(destroyGo);
		_instance.uiRecordDic.Remove(uiKey);
		CallCloseCall(ui.GetType());
	}

	/// <summary>
	/// 隐藏层
	/// </summary>
	public static void HideLayer(UILayerDef layer)
	{
		if (_instance == null)
		{
			return;
		}
		_instance.uiCameraDic[layer].gameObject.SetActive(false);
	}

	/// <summary>
	/// 移除层
	/// </summary>
	public static void RemoveLayer(UILayerDef layer)
	{
		if (_instance == null)
		{
			return;
		}
		// Inactive children are included. MainUI and MenuUI are only hidden, and every other UI
		// goes through RemoveUI, which skips objects that are not registered.
		YxBaseUI[] uis = _instance.uiCameraDic[layer].gameObject.GetComponentsInChildren<YxBaseUI>(true);
		for (int i = 0; i < uis.Length; i++)
		{
			YxBaseUI item = uis[i];

			if (item is MainUI)
			{
				HideUI<MainUI>();
			}
			else if(item is MenuUI)
			{
				HideUI<MenuUI>();
			}
			else 
			{
				RemoveUI(item);
			}
		}
	}

	public static bool HasChild(UILayerDef layer)
	{
        if (_instance == null)
        {
            // With no instance this reports true.
            return true;
        }

		return _instance.uiCameraDic[layer].childCount > 0;
	}

	/// <summary>
	/// 显示层
	/// </summary>
	public static void RevealLayer(UILayerDef layer)
	{
		if (_instance == null)
		{
			return;
		}
		_instance.uiCameraDic[layer].gameObject.SetActive(true);
	}

	/// <summary>
	/// 隐藏UI
	/// </summary>
	public static bool HideUI<T>() where T : YxBaseUI
	{
		string uiKey = typeof(T).ToString();
		if (_instance == null)
		{
			return false;
		}
		
		if (CommonUtils.IsEmpty(uiKey))
		{
			return false;
		}
		
		// Returns false when nothing is registered for T. Hiding keeps the entry, so RevealUI or
		// AddUIToLayer can reactivate it.
		if (!_instance.uiRecordDic.ContainsKey(uiKey))
		{
			return false;
		}

		_instance.uiRecordDic[uiKey].gameObject.SetActive(false);
		return true;
	}
	
	/// <summary>
	/// 显示隐藏的UI
	/// </summary>
	public static void RevealUI<T>() where T : YxBaseUI
	{
		string uiKey = typeof(T).ToString();
		if (_instance == null)
		{
			return;
		}

		if (CommonUtils.IsEmpty(uiKey))
		{
			return;
		}

		if (!_instance.uiRecordDic.ContainsKey(uiKey))
		{
			return;
		}
		_instance.uiRecordDic[uiKey].gameObject.SetActive(true);
	}
	#endregion
	#region Get proerty
	/// <summary>
	/// 通过uiKey查找UI对象
	/// </summary>
	private static Transform _GetUIObject(string uiName)
	{
		if (_instance == null)
		{
			return null;
		}
		//如果有记录，则直接返回记录里的ui
		if (_instance.uiRecordDic.ContainsKey(uiName))
		{
			return _instance.uiRecordDic[uiName].gameObject.transform;
		}
		// The fallback searches only the root and its direct children, and a match is cached so
		// later RemoveUI or HideUI calls can act on it.
		Transform result = FindTransformInChildren(_instance.transform, uiName);
		//找到则记录，则不做二次获取
		if (result != null)
		{
			_instance.uiRecordDic[uiName] = result.gameObject;
		}
		return result;
	}

	public static Transform GetUIObject<T>()
	{
		string uiKey = typeof(T).ToString();
		if (string.IsNullOrEmpty(uiKey))
		{
			return null;
		}
		if (_instance == null)
		{
			return null;
		}
		//如果有记录，则直接返回记录里的ui
		if (_instance.uiRecordDic.ContainsKey(uiKey))
		{
			return _instance.uiRecordDic[uiKey].gameObject.transform;
		}
		// Same lookup as _GetUIObject, keyed by T's type name.
		Transform result = FindTransformInChildren(_instance.transform, uiKey);
		//找到则记录，则不做二次获取
		if (result != null)
		{
			_instance.uiRecordDic[uiKey] = result.gameObject;
		}
		return result;
	}

	/// <summary>
	/// 通过名称获取UI脚本
	/// </summary>
	public static T GetUI<T>(string uiName) where T : YxBaseUI
	{
		if (_instance == null)
		{
			return null;
		}
		// A name lookup may register the object under uiName rather than under T's type name.
		Transform result = _GetUIObject(uiName);
		//如果找到的结果是空的
		if (result == null)
		{
			return null;
		}
		return result.gameObject.GetComponent<T>();
	}
	
	/// <summary>
	/// 从父节点中获取UI
	/// </summary>
	public static T GetUI<T>() where T : YxBaseUI
	{
		if (_instance == null)
		{
			return null;
		}
		string uiName = typeof(T).ToString();
		Transform result = _GetUIObject(uiName);

		//如果找到的结果是空的
		if (result == null)
		{
			return null;
		}
		return result.gameObject.GetComponent<T>();
	}

    	/// <summary>
	/// 根据层级获取摄像机组件
	/// </summary>
	public static Camera GetUICamera(UILayerDef uiLayer)
	{
		// Returns null with no instance or an unknown layer; otherwise it returns that root's
		// Camera component.
		if(_instance ==null || !_instance.uiCameraDic.ContainsKey(uiLayer))
		{
			return null;
		}
		return _instance.uiCameraDic[uiLayer].GetComponent<Camera>();
	}

	#endregion
	#region TransformTool
	/// <summary>
	/// 尝试找到默认存在的UI gameobject
	/// </summary>
	private static Dictionary<string, GameObject> FindDefaultUIInChildren(Transform root)
	{
		Dictionary<string, GameObject> uiDic = new Dictionary<string,GameObject>();
		// Awake sets _instance before calling this, so the walk runs during startup.
		if (_instance == null)
		{
			return null;
		}
		YxBaseUI ui = root.GetComponent<YxBaseUI>();
		if (ui != null)
		{
			uiDic[ui.GetType().ToString()] = root.gameObject;
		}
		for (int i=0; i < root.childCount; ++i)
		{
			Transform child = root.GetChild(i);
			// Depth-first walk. When a type appears twice, later entries overwrite earlier ones,
			// so the last match found is kept.
			Dictionary<string, GameObject> tempDic = FindDefaultUIInChildren(child);
			if (tempDic != null)
			{
				foreach (var iter in tempDic.Keys)
				{
					uiDic[iter] = tempDic[iter];
				}
			}
		}
		return uiDic;
	}
	
	
	/// <summary>
	/// 在根节点下查找指定名称节点
	/// </summary>
	public static Transform FindTransformInChildren(Transform root , string target)
	{
		// Only root and its direct children are checked. A UI parented under a layer root is
		// therefore not found when searching from the UIParent root.
		if (root == null)
		{
			return null;
		}
		//如果找到直接返回当前节点的transform
		if (root.name == target)
		{
			return root;
		}
		//在直接子节点中查找
		int childCount = root.childCount;
		for (int i = 0; i < childCount; i++)
		{
			Transform child  = root.GetChild(i);
			if (child.name == target)
			{
				return child;
			}
		}
		//最后都没找到则返回为空
		return null;
	}
	#endregion
}
