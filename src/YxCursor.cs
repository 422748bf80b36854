/*
 * Single instance that makes an attached object follow the first touch. Set parents the object
 * under the cursor, resets its transform and layer, and places it at once. Update maps touch 0 to
 * world space through the UI camera, or to pixels centred on the screen when there is no camera.
 * Clear only stops the following.
 */
using UnityEngine;


public class YxCursor : MonoBehaviour
{
	static YxCursor mInstance;

	/// <summary>
	/// UI camera used to draw the cursor.
	/// </summary>

	public Camera uiCamera;
	Transform mTrans;

	[HideInInspector]
	public GameObject obj;
	
	void Awake ()
	{
		mInstance = this;
		mTrans = transform;
		
		if (uiCamera == null) {
			uiCamera = NGUITools.FindCameraForLayer (gameObject.layer);
		}
	}
	
	void OnDestroy ()
	{
		mInstance = null;
	}
	
	void Start ()
	{

	}
	
	void Update ()
	{
		
		if (obj != null) {
			
			if (Input.touches.Length <= 0) {
				return;
			}
			
			Touch theTouch = Input.GetTouch (0);
			Vector3 pos = new Vector3 (theTouch.position.x, theTouch.position.y, 0f);

			if (uiCamera != null) {
				// A touch at (480, 320) on a 960x640 screen gives viewport (0.5, 0.5), the camera
				// centre.
				pos.x = Mathf.Clamp01 (pos.x / Screen.width);
				pos.y = Mathf.Clamp01 (pos.y / Screen.height);
				mTrans.position = uiCamera.ViewportToWorldPoint (pos);
				if (uiCamera.isOrthoGraphic) {
					
			
				}
			} else {
				// Without a camera, the same touch becomes local position (0, 0).
				pos.x -= Screen.width * 0.5f;
				pos.y -= Screen.height * 0.5f;
				mTrans.localPosition = pos;
			}
			
		}
		
	}
	
	public static void Clear ()
	{
		Set (null);
	}
	
	public static void Set (GameObject obj)
	{
		if (mInstance != null) {
			mInstance.obj = obj;
			
			if (obj != null) {
				Transform t = obj.transform;
				t.parent = mInstance.transform;
				t.localPosition = Vector3.zero;
				t.localRotation = Quaternion.identity;
				t.localScale = Vector3.one;
				obj.layer = mInstance.gameObject.layer;
				mInstance.Update ();
			}
		}
	}
}
