/*
 * Shows a face icon over a pet's head and destroys itself when its alpha tween ends.
 */
using UnityEngine;

public class FaceControl : YxBaseUI
{
    public UISprite mSprite;
    public GameObject goFollow;

    void Awake()
    {
    }

    public void SetFace(FaceData data,NNPetAI petAI)
    {
        mSprite.spriteName = data.iconName;

        UIFollowTarget.AddToPetHead(petAI, goFollow,0, 64, 0, -7,false);
    }

    public void OnTweenAlphaFinished()
    {
        GameObject.Destroy(gameObject);
    }

}
