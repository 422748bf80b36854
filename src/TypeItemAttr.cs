/*
 * Switches a type tab's background between the normal and pressed sprite names. While selected it
 * raises the background depth to 8 so it draws above neighbouring widgets; otherwise the depth
 * returns to 0.
 */
using UnityEngine;

public class TypeItemAttr : MonoBehaviour 
{
    private const string TYPE_DFT = "tagNormal";
    private const string TYPE_SLT = "tagPressDown";
    public UITexture type_tag;
    public UISprite sprite_selectedbg;
    [HideInInspector]
    public int type = 0;

    void Awake()
    {

    }

    /// <summary>
    /// Always resets the background to the normal sprite, whatever type holds.
    /// </summary>
    public void InitUI()
    {
        sprite_selectedbg.spriteName = TYPE_DFT;
        switch (type)
        {
            case 0:
                break;
            case 1:
                break;
            case 2:
                break;
            case 3:
                break;
            case 4:
                break;
        }
    }
    public void Selected(bool isSelected)
    {
        sprite_selectedbg.spriteName = isSelected ? TYPE_SLT : TYPE_DFT;
        if (isSelected)
        {
            sprite_selectedbg.depth = 8;
        }
        else
        {
            sprite_selectedbg.depth = 0;
        }
    }
}
