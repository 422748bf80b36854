/**
 * 宠物关怀条目，包括各种关怀符合的UI表现
 */
using UnityEngine;
using Com.Zalsafen.Game.Manager;
public class PetCareItem : YxBaseUI {

	//右键菜单素材图
	public UISprite sprItem;
	
	/// <summary>
	/// An empty constructor; the class holds only the sprItem sprite field.
	/// </summary>
	public PetCareItem(){}
}
