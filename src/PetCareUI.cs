/**
 * 我的宠物属性
 */
using UnityEngine;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Data;
using Com.Zalsafen.Game.Tool;




public class PetCareUI : YxBaseUI {

	//必要组件
	public UISprite sprCare;
	public TweenAlpha tweenAlpha;	
	public TweenPosition tweenPosition;
	
	//设置活动范围
	private UIFollowTarget uiFollow;
	public GameObject goFollow;

	// Use this for initialization
	void Awake () {
		// Both tweens start disabled and the sprite starts blank, so nothing shows or moves until
		// SetCareItem runs.
		this.tweenAlpha.enabled = false;
		this.tweenPosition.enabled = false;
		this.sprCare.spriteName = string.Empty;
	}
	
		
	#region 切换宠物装备

	
	/// <summary>
	/// 外部调用显示宠物身上的关怀。
	/// </summary>
	public void SetCareItem(AttributeType type, NNPetAI petAi)
	{
		// Sets the icon, attaches the follow target to the pet's head, and then enables both
		// tweens. When OnAlphaEnd is called it destroys the object, so each instance shows a
		// single care hint.
		SetSprite(type);
		
		//目标跟随设置
		uiFollow = UIFollowTarget.AddToPetHead(petAi,this.goFollow);
			
		this.tweenAlpha.enabled = true;
		this.tweenPosition.enabled = true;

	}
	
	
	private void SetSprite(AttributeType type){
		
		// Combined needs use the eat icon. Any type not listed leaves the sprite as it was, which
		// is blank straight after Awake.
		switch(type){
				  case AttributeType.Cleanliness    :  this.sprCare.spriteName = "bath"; break;
				  case AttributeType.Hanger         :  this.sprCare.spriteName = "eat";	break;
				  case AttributeType.Thirsty        :  this.sprCare.spriteName = "drink";	break;
			  case AttributeType.Hanger_Thirsty :  this.sprCare.spriteName = "eat";	break;
			  case AttributeType.Hanger_Cleanliness:
													this.sprCare.spriteName = "eat";	break;
		}
	}
	
	/// <summary>
	/// 动画片跪扔关怀道具进去
	/// </summary>
	public void OnAlphaEnd(){	
		GameObject.Destroy(this.gameObject);

	}
}



#endregion
