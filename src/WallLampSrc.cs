/*
 * Passes a tap on the lamp to House.i.SetWallPotTexture with the fixed arguments false and true.
 */
using UnityEngine;

public class WallLampSrc : MonoBehaviour
{
    public void OnTapLamp()
    {
        House.i.SetWallPotTexture(false, true);
    }
}
