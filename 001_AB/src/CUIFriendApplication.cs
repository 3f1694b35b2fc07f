/*
 * Fills a friend-request confirmation panel from the current assist friend's data and slides it in
 * and out from the right. Create loads the friend, resolves the first weapon item ID to fixed item
 * data and then to fixed skill data. It then writes name, rank, skill name, character picture,
 * prompt message, yes/no button tags and a last-login label into named children of uiParts. The
 * lookup helpers log, assert and return null on an invalid ID or missing record, and Create keeps
 * building the panel with fallbacks when they do.
 */
using UnityEngine;

public class CUIFriendApplication : CUIParts
{
	public class Description
	{
		public Description()
		{
		}
	}

	public enum COMMAND
	{
		YES,
		NO
	}

	//-----------------------------------------
	// CallOnClick関数
	public override void OnClick( int userId )
	{
	}

	//-----------------------------------------
	// Init関数
	public override void InitSub()
	{
		base.InitSub();


	}

	//-----------------------------------------
	// AnimIn関数
	public override void ExecuteAnimIn()
	{
		SetAnimationSlideRight( true,  new GameObject[]{ uiParts } );
	}

	//-----------------------------------------
	// AnimOut関数
	public override void ExecuteAnimOut()
	{
		SetAnimationSlideRight( false, new GameObject[]{ uiParts } );
	}

	public void Create( Description description )
	{
		CFriendData friendData = CGameData.GetAssistFriendData();

		// friendData is passed into the friend character data before any of its fields are read
		// for display.
		CGameData.GetFriendCharacterData().SetupFriendData( friendData );

		ushort[] arrayWpn = friendData.GetItemID();
		// Only the first entry of the item ID array is used, as the weapon whose skill is shown;
		// an empty array throws here.
		int weaponItemID = arrayWpn[0];

		CFixedItemData fixItemData = GetFixedItemDataWpnItemID( weaponItemID );
		CFixedSkillData fixSkillData = GetFixedSkillDataFixItemData( fixItemData );

		//--------------------------
		// プレイヤーネーム
		uiParts.transform.FindChild( "LblName" ).GetComponent<UILabel>().text = friendData.GetUserName();
		uiParts.transform.FindChild( "LblRankNum" ).GetComponent<UILabel>().text  = friendData.GetPlayerRank().ToString();

		//--------------------------
		// キャラ
		uiParts.transform.FindChild( "LblSkillName" ).GetComponent<UILabel>().text = ( fixSkillData == null ) ? "なし" : fixSkillData.name;
		GameObject charaPicture = uiParts.transform.FindChild( "StlChara" ).gameObject;
		if( fixItemData == null || fixSkillData == null )
		{
			charaPicture.SetActive( false );
			//ここでreturnしちゃうとBtnが押せなくなる。
		}
		else
		{
			charaPicture.SetActive(true);
			CSingleton<CUISkillCardStlManager>.Instance.SetupTexture(charaPicture.GetComponent<UITexture>(), fixItemData.skill);
		}
		
		//--------------------------
		// メッセージ
		uiParts.transform.FindChild( "LblMsg" ).GetComponent<UILabel>().text = CMessageManager.GetMessage( MSG_ID.SYSTEM_FRIENDREQUEST_YN, FONT_COLOR.NONE, true );

		//--------------------------
		// ボタン
		// はい・いいえのタップは COMMAND の値で届く（プレハブの状態）
		uiParts.transform.FindChild( "SprBtnYes" ).GetComponent<CUIOnClick>().uiPartsId = CUIManager.UI_PARTS_ID.FRIEND_APPLICATION;
		uiParts.transform.FindChild( "SprBtnYes" ).GetComponent<CUIOnClick>().userId = (int)COMMAND.YES;
		// Yes plays the decide sound on tap and No plays the cancel sound.
		uiParts.transform.FindChild( "SprBtnYes" ).GetComponent<CUIButtonClickAnimation>().clickSE = SE_ID.DECIDE;

		uiParts.transform.FindChild( "SprBtnNo" ).GetComponent<CUIOnClick>().uiPartsId = CUIManager.UI_PARTS_ID.FRIEND_APPLICATION;
		uiParts.transform.FindChild( "SprBtnNo" ).GetComponent<CUIOnClick>().userId = (int)COMMAND.NO;
		uiParts.transform.FindChild( "SprBtnNo" ).GetComponent<CUIButtonClickAnimation>().clickSE = SE_ID.CANCEL01;

		//--------------------------
		// ログイン
		var lblLoginNum = uiParts.transform.FindChild( "LblLoginNum" ).GetComponent<UILabel>();
		// GetLoginTime is read as seconds, and only the largest non-zero unit is shown. For
		// example, 90000 s is 1 day 1 hour and shows "1日前", 5400 s shows "1時間前", and anything
		// under a minute shows "0分前".
		var logintime = new System.TimeSpan(0,0,friendData.GetLoginTime());
		if (logintime.Days > 0) lblLoginNum.text = logintime.Days+"日前";
		else if (logintime.Hours > 0) lblLoginNum.text = logintime.Hours+"時間前";
		else lblLoginNum.text = logintime.Minutes+"分前";
	}

	private CFixedItemData GetFixedItemDataWpnItemID( int weaponItemID )
	{
		// An invalid ID or a missing record each logs the ID, raises Global.Assert(false) and
		// returns null, so the caller must handle null.
		if( !CGameData.IsItemIDValid( weaponItemID ) )
		{
			Debug.Log( "weaponItemID = " + weaponItemID );
			Global.Assert( false );
			return null;
		}
		
		CFixedItemData fixItemData = CGameData.GetFixedItemData( weaponItemID );
		if( fixItemData == null )
		{
			Debug.Log( "weaponItemID = " + weaponItemID );
			Global.Assert( false );
			return null;
		}
		return fixItemData;
	}
	
	private CFixedSkillData GetFixedSkillDataFixItemData( CFixedItemData fixItemData )
	{
		// A null item is passed through as null with no second log or assert; the skill ID is then
		// checked the same way as the item ID above.
		if( fixItemData == null )
		{
			return null;
		}

		if( !CGameData.IsSkillIDValid( fixItemData.skill ) )
		{
			Debug.Log( "skill = " + fixItemData.skill );
			Global.Assert( false );
			return null;
		}
		
		CFixedSkillData fixSkillData = CGameData.GetFixedSkillData( fixItemData.skill );
		if( fixSkillData == null )
		{
			Debug.Log( "skill = " + fixItemData.skill );
			Global.Assert( false );
			return null;
		}
		return fixSkillData;
	}

	private CFixedSkillData GetFixedSkillData( int weaponItemID )
	{
		if( !CGameData.IsItemIDValid( weaponItemID ) )
		{
			Debug.Log( "weaponItemID = " + weaponItemID );
			Global.Assert( false );
			return null;
		}
		
		CFixedItemData fixItemData = CGameData.GetFixedItemData( weaponItemID );
		if( fixItemData == null )
		{
			Debug.Log( "weaponItemID = " + weaponItemID );
			Global.Assert( false );
			return null;
		}

		if( !CGameData.IsSkillIDValid( fixItemData.skill ) )
		{
			Debug.Log( "skill = " + fixItemData.skill );
			Global.Assert( false );
			return null;
		}
		
		CFixedSkillData fixSkillData = CGameData.GetFixedSkillData( fixItemData.skill );
		if( fixSkillData == null )
		{
			Debug.Log( "skill = " + fixItemData.skill );
			Global.Assert( false );
			return null;
		}
		return fixSkillData;
	}
}
