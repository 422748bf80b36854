/*
 * Fills one row of a vote list and handles its clicks. SetData casts the bound data to BeautyData.
 * It sets a default head image, and a download callback replaces that image when it returns a
 * texture. It then formats the content text from one of two localized patterns and copies the time
 * string. A click on the visit button runs DoVisit, and a click on the row itself is passed to
 * BeautyUI. DoVisit takes the player to their own house when the row is their own, and otherwise
 * sends a visit request for that user.
 */
using UnityEngine;

public class BeatyVoteWrapItem : Com.Zalsafen.Common.UI.YxWrapItemAttr
{
	public UITexture texIcon;			// 头像
	public UILabel lblContent; 			// 内容
	public UILabel lblBtnVisit;			// 访问文字
	public UILabel lblTime;				// 投票时间
	public GameObject btnVisit;			// 访问按钮
	
	private BeautyData itemData;		// 管理数据
	
	private void Start ()
	{
		FreshLanguage();
		lblBtnVisit.text = LocalLang.StreetUI.VISIT;
	}
	
	public override void FreshLanguage ()
	{
		base.FreshLanguage ();
		
		Com.Zalsafen.Game.Tool.GameTool.SetUILabelFont( new UILabel[]{lblContent, lblBtnVisit} );
	}

	public override void SetData (Com.Zalsafen.Common.UI.YxWrapItemData data, int realIdx, int nIndex = 0)
	{
		FreshLanguage();
		
		// The cast throws if the bound data is not a BeautyData, and every later read depends on
		// it.
		itemData = (BeautyData) data;
		
		if( texIcon != null )
		{
			// The default image is set first, so the icon keeps it when the download callback gets
			// no object.
			Com.Zalsafen.Game.Tool.GameTool.InitDefaultUserHeadImg( itemData.m_data.m_userdata, texIcon );
			Com.Zalsafen.Game.Tool.GameTool.GetHeadImg ( itemData.m_data.m_userdata, GetHeadCallback );
		}
		
		if( lblContent != null )
		{
			// isVoteInfo only chooses the pattern. Both patterns receive the nickname as {0} and
			// m_nVote as {1}.
			string desc = LocalLang.BEAUTY_VOTE_INFO_1;
			if( itemData.isVoteInfo )
			{
				desc = LocalLang.BEAUTY_VOTE_INFO_2;
			}
			
			lblContent.text = string.Format( desc, itemData.m_data.m_userdata.m_NickName, itemData.m_nVote );
		}
		
		if( lblTime != null )
		{
			lblTime.text = itemData.updateTime;
		}
	}
	
	// 按钮响应
	public void OnBtnClick ( GameObject obj )
	{
		AudioFactory.i.PlayBtnClickOk ();
		// Any sender other than the visit button or this row's own GameObject gets only the click
		// sound.
		if( obj == btnVisit )
		{
			Debug.Log( "visit!" );
			DoVisit();
		}
		else if( obj == gameObject )
		{
			BeautyUI.i.ClickVoteWrapItem(this);
		}
	}
	
	// 显示访问按钮
	public void ShowBtnVisit ( bool isShow )
	{
		btnVisit.SetActive( isShow );
	}
	
	// 头像下载完成回调
	private void GetHeadCallback( Com.Zalsafen.Common.Data.DownLoadData data )
	{
		// An empty download leaves whatever texture is already on the icon.
		if( data.obj == null )
		{
			return;
		}
		
		texIcon.mainTexture = data.obj as Texture;
	}
	
	// 访问，player
	public void DoVisit ()
	{
		Debug.Log ("Do Visit");
		Com.Zalsafen.Game.Dto.UserDto dto = Com.Zalsafen.Game.Tool.GameTool.GetDto<Com.Zalsafen.Game.Dto.UserDto> ();
		
		// Selecting your own entry sends no request. It enters the lobby if the house is already
		// loaded, and otherwise opens the house scene.
		if( itemData.m_data.m_userdata.userId == Com.Zalsafen.Game.Manager.UserMgr.i.MyUserData.userId )
		{
			if( House.i != null && House.i.IsInHouse )
			{
				House.i.EnterFloor1Lobby();
			}
			else
			{
				House.OpenScene();
			}

		}
		else
		{
			Debug.Log ("visitId : " + itemData.m_data.m_userdata.userId );
			// These dto fields must be set before Visit is called. House.FreshUI is called back
			// with the result.
			dto.visitId = itemData.m_data.m_userdata.userId;
			dto.isVisitByUserId = true;
			dto.uiCallback = new ParamDtoDelegate ( House.FreshUI );
			Com.Zalsafen.Game.Tool.GameBridge.logicMgr.GetLogic<Com.Zalsafen.Game.Logic.UserLogic>().Visit ( dto );
		}
	}
}
