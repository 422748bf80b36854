/*
 * Plays a squeeze-and-swell effect on a picked mark. PickUp starts it and stores a callback.
 * Update shrinks the scale by 0.005 per frame until x would reach 0.9, then grows it by 0.005 per
 * frame until x would reach 1.2; at that point it calls the callback once and deactivates the
 * object.
 */
using UnityEngine;

public class TravelPickedMarkCase:MonoBehaviour
{
    private bool bIsInShrink;
    private bool bIsInBoost;

    private bool bIsInAnim;
    
    private CallFunc callFunc;
    public void PickUp(CallFunc func)
    {
        bIsInShrink = true;
        
        bIsInAnim = true;

        callFunc = func;
    }

    private void Start()
    {

    }

    private void Update()
    {
        if (bIsInAnim)
        {
            if (bIsInShrink)
            {
                Vector3 targetPos = this.transform.localScale;
                
                // From a scale of 1 this takes about twenty frames, and the step that would reach
                // 0.9 is not applied.
                targetPos -= new Vector3(.005f,.005f,.005f);
                if (targetPos.x <= 0.9f)
                {
                    bIsInShrink = false;
                    bIsInBoost = true;
                    // Returning here delays growth to the next frame.
                    return;
                }
                else
                {
                    this.transform.localScale = targetPos;
                }
            }

            if (bIsInBoost)
            {
                Vector3 targetPos = this.transform.localScale;

                targetPos += new Vector3(.005f, .005f, .005f);
                
                if (targetPos.x >= 1.2f)
                {
                    bIsInShrink = false;
                    bIsInBoost = false;

                    bIsInAnim = false;

                    if (callFunc != null)
                    {
                        callFunc(null);
                    }

                    // Clearing the callback stops a later run from calling it again unless PickUp
                    // supplies a new one.
                    callFunc = null;
                    
                    gameObject.SetActive(false);
                }
                else
                {
                    this.transform.localScale = targetPos;
                }
            }
        }
    }
}
