/*
 * Controls the placement screen for the item currently selected in the paint manager. It keeps the
 * manager's isInPaintState true while enabled and clears it on disable and destroy. It removes the
 * current find-coin at start and adds it back on destroy when the item's PaintIsInFind is false.
 * The move and rotate buttons toggle the rotate control. Commit, back and reset ask the manager to
 * act; on success they hide the rotate control, reveal the middle, bottom and full-screen layers
 * and remove this UI.
 */
using UnityEngine;

//摆放道具UI
//-----------------
public class PaintUI : YxBaseUI
{

    [SerializeField]
    private UIButton commit;
 
    [SerializeField]
    private RotateUI rotateui;

    void Awake()
    {
        rotateui.Act = true;
        GameHelper.GetPaintMgr().isInPaintState = true;
    }

	// Use this for initialization
	void Start () {
        // Paired with OnDestroy: the find-coin removed here is added back there, under the same
        // PaintIsInFind condition.
        BagItem item = GameHelper.GetPaintMgr().GetCurSelectItem();
        if (item != null && !item.PaintIsInFind)
            GameHelper.GetPaintMgr().RemoveCurTfFindCoin();
	}

    void OnDestroy()
    {
        BagItem item = GameHelper.GetPaintMgr().GetCurSelectItem();
        if (item!=null&&!item.PaintIsInFind)
            GameHelper.GetPaintMgr().AddCurTfFindCoin();
        GameHelper.GetPaintMgr().isInPaintState =false;
    }

	void OnEnable()
	{
        BagItem item = null;
        // Without a paint manager, item stays null and the commit button stays disabled.
        if (GameHelper.GetPaintMgr() != null)
        {
            GameHelper.GetPaintMgr().isInPaintState = true;
            item = GameHelper.GetPaintMgr().GetCurSelectItem();
        }
        if (item == null)
        {
            commit.enabled = false;
            return;
        }
        if (item.IsMutexPaintItem)
        {
            commit.enabled = true;
        }
        else
        {
            commit.enabled = true;
        }

       
	}

    void OnDisable()
    {
        if (GameHelper.GetPaintMgr() != null)
        {
            GameHelper.GetPaintMgr().isInPaintState = false;
        }
    }


	#region 按钮响应及判断控制

	private void OnClickMove() {
        commit.isEnabled = true;
        rotateui.Act = false;
	}
	private void OnClickRotate ()
	{
        commit.isEnabled = true;
        rotateui.Act =true;
	}
	
	private void OnClickCommit() {
        // Commit is disabled during the call so it can't be pressed twice; on failure it is
        // enabled again and an alert is shown.
        commit.isEnabled = false;
		bool b = GameHelper.GetPaintMgr().CommitPlace();
        if (b)
        {
            rotateui.Act = false;
            UIParent.RevealLayer(UILayerDef.MiddleLayer);
            UIParent.RevealLayer(UILayerDef.BottomLayer);
            UIParent.RevealLayer(UILayerDef.FullScreenLayer);
            UIParent.RemoveUI<PaintUI>();
        }
        else
        {
            commit.isEnabled = true;
            TipMgr.i.Alert(LocalLang.CANT_PLACE_HERE);
        }
	}
	private void OnClickBack() {
		bool b = GameHelper.GetPaintMgr().BackCurPaintItem();

        if (b)
        {
            // After a successful back, an item reported in collision is selected and the camera
            // moves to it, keeping this UI open; otherwise the screen closes as it does on commit.
            if (GameHelper.GetPaintMgr().hasPaintInCollision)
            {
                Transform tf = GameHelper.GetPaintMgr().GetPaintFromCollision();
                GameHelper.GetPaintMgr().Select(tf.GetComponent<PaintItemSrc>().data, tf.gameObject, false);
                GameHelper.GetPaintMgr().CameraToTarget();
                return;
            }
            else
            {
                rotateui.Act = false;
                UIParent.RevealLayer(UILayerDef.MiddleLayer);
                UIParent.RevealLayer(UILayerDef.BottomLayer);
                UIParent.RevealLayer(UILayerDef.FullScreenLayer);
                UIParent.RemoveUI<PaintUI>();
            }
        }
	}
	/// <summary>
	/// The screen closes only when the manager reports success; on failure nothing changes.
	/// </summary>
	private void OnClickReset() {
		bool b = GameHelper.GetPaintMgr().ResetCurPaintItem();
        if (b)
        {
            rotateui.Act = false;
            UIParent.RevealLayer(UILayerDef.MiddleLayer);
            UIParent.RevealLayer(UILayerDef.BottomLayer);
            UIParent.RevealLayer(UILayerDef.FullScreenLayer);
            UIParent.RemoveUI<PaintUI>();
        }
	}
	#endregion
}
