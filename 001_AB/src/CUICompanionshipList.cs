/*
 * Builds a vertical list of customer characters, one row per character, showing each one's name,
 * face image and current and maximum companionship. Create runs the whole flow: it positions the
 * header part, gathers characters from unlocked customers with duplicates removed, sorts them by
 * companionship from high to low, instantiates a row prefab for each one, and passes the rows and
 * a layout description to the base list. OnClick, InitPosition and ChangeActive do nothing.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// パーティ編成リスト
/// </summary>
public class CUICompanionshipList : CUIListRootV_Panel
{
#region define
	const int MIN_COMPANIONSHIP = 1;
	/// <summary>
	/// Create moves the header part up by this amount, and places the list at the matching negative
	/// Y (-203) as a literal.
	/// </summary>
	const float drugPanelAdjustment = 203f;

	public enum COMMAND
	{
		RETURN = -1,
	}

	class Define	// 定数
	{
		/// <summary>
		/// Create uses the show-space width and the item spacing from here. The list height is
		/// passed as the literal 862 there, which equals ShowSpaceHeight.
		/// </summary>
		public const float	itemWidth  			= 760f;									// アイテム幅
		public const float	itemHeight  		= 180f;									// アイテム高さ
		public const float	itemSpacingWidth  	= 0.0f;									// アイテム間幅
		public const float	itemSpacingHeight  	= 20f;									// アイテム間高さ
		public const float  ShowSpacePositionX	= 0.0f;									// 表示範囲位置x
		public const float  ShowSpacePositionY	= 0.0f;									// 表示範囲位置y
		public const float  ShowSpaceWidth		= itemWidth;							// 表示範囲幅
		public const float  ShowSpaceHeight		= 862f;									// 表示範囲高さ
	}
#endregion
#region callback methods

	/// <summary>
	/// 選択時に呼ばれるコールバック処理
	/// </summary>
	/// <param name="userId">項目ID</param>
	public override void OnClick( int userId )
	{
	}
#endregion

#region override methods
    /// <summary>
    /// 初期化時呼ばれる動作
    /// </summary>
	public override void InitSub()
	{
		base.InitSub();
	}
	public override	void ExecuteAnimIn()
	{
		base.ExecuteAnimIn();
	}
	public override void ExecuteAnimOut()
	{
		base.ExecuteAnimOut();
	}

#endregion

#region public method
	public class Description {}	// UIの目次に記載される情報

	/// <summary>
	/// コンテンツの作成
	/// </summary>
	public void Create()
	{
		// ローカル座標を初期化
		GameObject iTop = uiPartsList[ 1 ];
		// uiPartsList[1] is taken as the header part. Its local Y is set to 203, and its LblSpeak
		// label is reset to the normal font color.
		Transform iTransform = iTop.transform;
		iTransform.SetLocalPosY( drugPanelAdjustment );

		UILabel iCompanionship = ((iTop.transform.FindChild( "LblSpeak" ).gameObject).GetComponent("UILabel")) as UILabel;
		iCompanionship.color = FontColor.Normal;

		// Sorting happens before any row is built, so the order in which the rows are added below
		// follows CompareCompanionship.
		List< CCharaData > iListCharaData = GetCustomerCharacterDataList();
		iListCharaData.Sort( ( CCharaData chara1, CCharaData chara2 ) =>
        {
			 return CompareCompanionship( chara1, chara2 );
		} );

		List< GameObject > columns = new List< GameObject >();

		iListCharaData.ForEach( ( CCharaData kcharaData ) =>
        {
            columns.Add( CreateColumn( kcharaData ) );
        } );

		// コンテンツ作成
        CUIListRootV_Panel.Description desc = new CUIListRootV_Panel.Description( columns )
            .Position( 0.0f, -203.0f )
			.Size( Define.ShowSpaceWidth , 862.0f )
			.ItemPadding( Define.itemSpacingWidth, Define.itemSpacingHeight )
			.MaxPerLine( 1 );

		// The layout description is built first, then every row is added, and only then is the
		// base Create called with the description.
		columns.ForEach( ( GameObject column ) =>
        {
            AddItem( column );
        } );

        Create( desc );
		
		// The header's still image is found by its full scene path under the cloned header object.
		// If that object is not found, the face texture is simply not set.
		GameObject charaImage = GameObject.Find("CompanionshipListTop(Clone)/TxtCharaStill");
		if(charaImage != null)
		{
			UITexture texture = charaImage.GetComponent("UITexture") as UITexture;
			CSingleton<CUICharaStlManager>.Instance.SetupTexture(texture,CUICharaStlManager.CALL_TYPE.FACE_352x334,1);
		}

		SelfClassSetupAnimationIn( typeof( CUICompanionshipList ) );
	}

	public void InitPosition()
	{
	}

	public void ChangeActive()
	{
	}
#endregion

#region private method
	/// <summary>
	/// 顧客情報の取得
	/// </summary>
	private List<CCharaData> GetCustomerCharacterDataList()
	{
		 // The index counts every entry in the customer list, locked ones included, so it stays
		 // lined up with the fixed customer data index. A character is added only when its
		 // customer is unlocked, the fixed customer index is valid and the character ID is valid.
		 List<CCharaData> customerList = new List<CCharaData>();

		List<CCustomerData> customerData = CValiableDataMgr.CUSTOMER.LIST;
		
		int index = 0;
		CFixedCustomerData fixedCustomer = null;
		CCharacterData charaData = null;
		CCharaData newData = null;
		customerData.ForEach( (customer) =>
		{
			if( IsUnRock(customer) == true )
			{		
				fixedCustomer = CGameData.IsCustomerDataIndexValid( index ) ? CGameData.GetFixedCustomerData( index ) : null;
				if( fixedCustomer != null ) 
				{
					charaData = CGameData.IsCharacterIDValid( fixedCustomer.characterID ) ? CGameData.GetCharacterData( fixedCustomer.characterID ) : null;
					if( charaData != null ) 
					{
						newData = new CCharaData( charaData, fixedCustomer.characterID );
						// Several customers can point to the same character. Only the first one
						// found for a character ID is kept, so each character gets at most one
						// row.
						if( customerList.Exists((CCharaData data) => 
						{ 
							return data.ID == newData.ID; }) == false
						)
						{
							customerList.Add( newData );
						}
					}
				}
			}
			index ++;
		} );

		return customerList;
	}

	/// <summary>
	/// 開放状態を返す
	/// </summary>
	private bool IsUnRock( CCustomerData data )
	{
		// A null entry counts as locked. Otherwise any state whose integer value is 1 or more
		// counts as unlocked.
		return data != null ? ( int )data.GetState() >= 1 : false;
	}

	/// <summary>
	/// コンテンツ線の作成
	/// </summary>
	/// <param name="charaData">キャラクター情報</param>
	private GameObject CreateColumn( CCharaData charaData )
	{
		 // Each call instantiates a new CompanionshipListItem row and fills its name, its
		 // companionship now and max labels, and its face icon. Every label is set to the normal
		 // font color.
		 UnityEngine.Object prefab = CSingleton<CPrefabManager>.Instance.GetPrefab( "UI/MainMenu/Edit/CompanionshipListItem" ) as GameObject;
		 GameObject column = CSingleton<CInstanceManager>.Instance.Instantiate( prefab ) as GameObject;

        // If instantiation fails, this only asserts. The FindChild calls below would then throw on
        // the null column.
        if( column == null ) { Global.Assert( column != null , " Program can't make Prefab( CompanionshipListItem ) Instance" );	}
		
        UILabel iNameValue = (column.transform.FindChild( "LblName" ).gameObject.GetComponent( "UILabel" )) as UILabel;
		
        UILabel iCompanionship = ( column.transform.FindChild( "Value" ).FindChild( "LblNowValue" ).gameObject.GetComponent("UILabel") ) as UILabel;
        UILabel iMaxCompanionship = ( column.transform.FindChild( "Value" ).FindChild( "LblMaxValue" ).gameObject.GetComponent("UILabel") ) as UILabel; 
        UILabel iCompanionshipValue = ( column.transform.FindChild( "LblCompanionship" ).gameObject.GetComponent("UILabel") ) as UILabel;

		GameObject charaIcon = column.transform.FindChild("TxtIcon").gameObject;

		column.SetActive( true );

		iNameValue.text = charaData.NAME;
		iNameValue.color = FontColor.Normal;

		iCompanionship.text = charaData.COMPANIONSHIP.ToString();
        iCompanionship.color = FontColor.Normal;

        iMaxCompanionship.text = charaData.MAX_COMPANIONSHIP.ToString();
        iMaxCompanionship.color = FontColor.Normal;

		iCompanionshipValue.color = FontColor.Normal;

		// For character ID 12, the face image is chosen by the sex from the event data: MALE uses
		// HOM and FEMALE uses DUMMY_1. Any other value keeps the HOM default.
		if(charaData.ID == 12)
		{
			DefsFixEnum.E_FIX_DEFS_PERSON_ID charaId = DefsFixEnum.E_FIX_DEFS_PERSON_ID.HOM;
			

			switch(CGameData.GetEventData().GetHomSex())
			{
				case DefsFixEnum.E_FIX_DEFS_SEX.MALE:
					charaId = DefsFixEnum.E_FIX_DEFS_PERSON_ID.HOM;
					break;
				case DefsFixEnum.E_FIX_DEFS_SEX.FEMALE:
					charaId = DefsFixEnum.E_FIX_DEFS_PERSON_ID.DUMMY_1;
					break;
			}	
			CSingleton<CUICharaStlManager>.Instance.SetupTexture(charaIcon.GetComponent("UITexture") as UITexture,CUICharaStlManager.CALL_TYPE.FACE_352x334 , (int)charaId);
		}
		else
		{
			CSingleton<CUICharaStlManager>.Instance.SetupTexture(charaIcon.GetComponent("UITexture") as UITexture,CUICharaStlManager.CALL_TYPE.FACE_352x334 , charaData.ID);
		}



        return column;
	}

	/// <summary>
	/// 親密度を比較する
	/// </summary>
	private int CompareCompanionship( CCharaData chara1, CCharaData chara2 )
	{
		// The same reference compares equal at once. Otherwise a higher companionship sorts first:
		// for example, chara1 at 30 and chara2 at 50 gives 20, which puts chara2 ahead. Ties are
		// broken by the lower ID first.
		if( chara1 == chara2 ) return 0;

		int ret = chara2.COMPANIONSHIP - chara1.COMPANIONSHIP;

		if( ret == 0 )
		{
			ret = chara1.ID - chara2.ID;
			
			// Rows are deduplicated by ID, so two different entries with equal IDs only trigger
			// the assert. The comparison still returns 0 for them.
			Global.Assert( ret != 0, "別のキャラ情報で同じIDを検出しました。不正にキャラデータが書き換えられた危険があります。" );
		}

		return ret;
	}
#endregion

#region private class
	/// <summary>
	/// キャラ情報クラス
	/// </summary>
	class CCharaData
	{
		/// <summary>
		/// A wrapper that pairs the character data object with its ID. The ID keys every fixed-data
		/// lookup made by NAME and MAX_COMPANIONSHIP.
		/// </summary>
		public int ID = -1;
		/// <summary>
		/// 親密度
		/// </summary>
		public int COMPANIONSHIP
		{
			// Companionship is read live from the wrapped character data on each access, so
			// sorting and the row labels use its value at that moment.
			get { return charaInfo.GetCompanionship(); }
		}

		/// <summary>
		/// 親密度の最大値
		/// </summary>
		public int MAX_COMPANIONSHIP
		{
			// The maximum and the name are looked up again in the fixed character data on each
			// access, using ID.
			get {return CGameData.GetFixedCharacterData( ID ).maxFriendship; }
		}

		/// <summary>
		/// キャラクター名
		/// </summary>
		public string NAME
		{
			get{ return CGameData.GetFixedCharacterData(ID).name;}
		}

		/// <summary>
		/// キャラクター情報
		/// </summary>
		public CCharacterData DATA
		{
			set { charaInfo = value; }
		}

		public CCharaData( CCharacterData charaInformation, int id )
		{
			this.DATA = charaInformation;
			this.ID = id;
		}

		private CCharacterData charaInfo;
	}
#endregion
}
