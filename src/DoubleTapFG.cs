/*
 * Routes taps and double taps to the tapped object's ItemBaseFG handler. A double tap that no item
 * handles instead whistles all pets onto the screen, subject to checks on AI state, mode and time.
 */
using Com.Zalsafen.Common.Tool;
using UnityEngine;

[RequireComponent(typeof(TapRecognizer))]
public class DoubleTapFG : YxBaseFG {
	public static System.DateTime preClickItemTime = System.DateTime.Now;

    void Start()
    {
        CheckEnable();
    }

    public override void CheckEnable()
    {
        // Both gesture components are needed, and if either is missing the script disables itself.
        if (!GetComponent<ScreenRaycaster>() || !GetComponent<TapRecognizer>())
        {
            DebugTool.LogWarning("缺少必须组件哦·:·～");
            enabled = false;
        }
    }

    public override void OnTapImpl(TapGesture gesture)
    {
        base.OnTapImpl(gesture);
        DebugTool.Log("Tap");
        var go = gesture.Selection;

        if (go != null)
        {
            var item = go.GetComponent<ItemBaseFG>();
            if (item != null)
            {
                var flag = item.CallOnTap();
                if (flag)
                {
                    return;
                }
            }
        }
    }
    
    public override void OnDoubleTapImpl(TapGesture gesture)
    {
        base.OnDoubleTapImpl(gesture);
        DebugTool.Log("Double Tap");
        var go = gesture.Selection;

        if (go != null)
        {
            var item = go.GetComponent<ItemBaseFG>();
            if (item != null)
            {
				// The hit is converted to a world position with the main camera before it is
				// passed on; a true result means the item consumed the double tap.
				var flag = item.CallOnDoubleTap(Com.Zalsafen.Game.Tool.GameTool.CovertToVector3(gesture,gesture.Selection.transform, m_MainCamera));
                if (flag)
                {
                    return;
                }
            }
        }

		//全体跑过来

		if (PetAICtrl.i.mCurrAIKey == "room" || PetAICtrl.i.mCurrAIKey == "yard" ||
			PetAICtrl.i.mCurrAIKey == "bath" ||
			PetAICtrl.i.mCurrAIKey == "bed") {
			// Bathing, dress mode, an open trade window, the magic mirror or ball play each block
			// the whistle.
			if (!(PetAICtrl.i.mIsInBath || GlobalParameters.IsDressMode 
				|| TradeUI.i != null || GlobalParameters.IsInMagicalMirror || GlobalParameters.IsPlayingBall)) {
				//3秒内只能遛一次
				if (System.DateTime.Now.Subtract (preClickItemTime).TotalSeconds >= 3) {
                    AudioFactory.i.PlaySound("Audio/Sound/whistle", false);
					PetAICtrl.i.AllPetGotoScreen (false);
				}

			}

		}
    }
}
