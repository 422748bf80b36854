/*
 * Shows a pet's sex as a boy or girl sprite and lets it be toggled while in edit mode.
 * initSpriteName is the committed sprite: CancelModify restores it, HasModify compares against it,
 * and SaveSucc replaces it. GetNewSex turns the current sprite back into the "1" or "2" code that
 * Init accepts.
 */
using UnityEngine;

public class SexChange : MonoBehaviour
{
    public UISprite sprBg;
    public UISprite sprSex;
    public BoxCollider boxCollider;
    public string BG_SPR_NORMAL_NAME = "6";   
    public string BG_SPR_MODIFY_NAME = "15";
    public string SEX_BOY_NAME = "nan";
    public string SEX_GIRL_NAME = "nv";
    private string initSpriteName;
	// Use this for initialization
	public void Init(string strSex) 
    {
        if ("1" == strSex)
        {
            sprSex.spriteName = SEX_BOY_NAME;
        }
        else if ("2" == strSex)
        {
            sprSex.spriteName = SEX_GIRL_NAME;
        }
        // Codes other than "1" and "2" keep whatever sprite is already set, and that sprite
        // becomes the baseline.
        initSpriteName = sprSex.spriteName;
        CancelModify();
	}

    public void ShowModify()
    {
        sprBg.spriteName = BG_SPR_MODIFY_NAME;
        sprBg.gameObject.SetActive(true);
        boxCollider.enabled = true;
    }

    public void CancelModify()
    {
        sprBg.spriteName = BG_SPR_NORMAL_NAME;
        sprBg.gameObject.SetActive(false);
        sprSex.spriteName = initSpriteName;
        boxCollider.enabled = false;
    }

    public bool HasModify()
    {
        return initSpriteName != sprSex.spriteName;
    }

    public void SaveSucc()
    {
        initSpriteName = sprSex.spriteName;
        CancelModify();
    }


    public string GetNewSex()
    {
        if (sprSex.spriteName == SEX_BOY_NAME)
        {
            return "1";
        }
        else if (sprSex.spriteName == SEX_GIRL_NAME)
        {
            return "2";
        }
        // Any sprite that is neither the boy nor the girl sprite is reported as "2".
        return "2";
    }
	// Use this for initialization
	void Start () 
    {
	
	}


    public void Change()
    {
        // Swaps only between the two known sprites; any other sprite name is left unchanged.
        if (this.sprSex.spriteName == SEX_BOY_NAME)
        {
            sprSex.spriteName = SEX_GIRL_NAME;
        }
        else if (sprSex.spriteName == SEX_GIRL_NAME)
        {
            sprSex.spriteName = SEX_BOY_NAME;
        }
    }
	// Update is called once per frame
	void Update () 
    {

	
	}
}
