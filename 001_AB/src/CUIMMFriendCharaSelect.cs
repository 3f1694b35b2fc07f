/*
 * Friend character selection screen built as a horizontal flick list: Create stores the focused
 * friend index and passes the parts for the three party characters to the base list panel, which
 * places and animates them.
 */
using UnityEngine;
using System.Collections.Generic;

public class CUIMMFriendCharaSelect : CUIListRootH_Panel
{
	//--------------------------------------------------------------------------------
	//	定数
	//--------------------------------------------------------------------------------
	enum PARTS
	{
		LIST,
		/// <summary>
		/// Part index where the three character panels start; they take consecutive slots after
		/// LIST.
		/// </summary>
		SELECT_CHARA,
	};

	private const int	PARTY_CHARA_NUM	= 3;


	//--------------------------------------------------------------------------------
	// 外部から渡されるデータ定義
	//--------------------------------------------------------------------------------
	public class Description
	{
		public int FocusCharaNo = 0;	//注目するキャラクタのインデックス

		public Description()
		{
		}
		/// <summary>
		/// Sets the focused index and returns the same instance so calls can be chained.
		/// </summary>
		public Description InitFocusFriend(int no)
		{
			FocusCharaNo = no;
			return this;
		}
	}


	//--------------------------------------------------------------------------------
	//	フレンド編成データ
	//--------------------------------------------------------------------------------
	public class FriendCharaEquip
	{
		/// <summary>
		/// Equipment of one party character: an ID and a property array for each of weapon,
		/// protector and accessory, plus the protector costume.
		/// </summary>
		public byte CharacterID;
		public int WeaponID;
		public int[]	WeaponProperty;
		public int ProtectorID;
		public int[]	ProtectorProperty;
		public int ProtectorCostume;
		public int AccessoryID;
		public int[]	AccessoryProperty;


		public FriendCharaEquip(byte _CharacterID, int _WeaponID)
		{
			
		}
	};


	//--------------------------------------------------------------------------------
	// メンバ変数
	//--------------------------------------------------------------------------------
	int m_FriendDataID;


	//--------------------------------------------------------------------------------
	// メンバ関数
	//--------------------------------------------------------------------------------
	public CUIMMFriendCharaSelect()
	{
	}
	/// <summary>
	/// Collects uiPartsList entries SELECT_CHARA + 0 to 2 (indices 1, 2 and 3) in party order. It
	/// then sets the list to snap flicks to the centered item starting at item 0, with no scrollbar
	/// and a slide-in from the right.
	/// </summary>
	public void Create( Description description )
	{
		m_FriendDataID = description.FocusCharaNo;

		CFriendData	FriendData = CGameData.GetFriendData(m_FriendDataID);

		List<GameObject> list_parts = new List<GameObject>(PARTY_CHARA_NUM);
		for (int i = 0; i < PARTY_CHARA_NUM; ++i)
		{
			list_parts.Add( uiPartsList[ (int)PARTS.SELECT_CHARA + i ] );
		}
		CUIListRootH_Panel.Description listDescription = new CUIListRootH_Panel.Description(list_parts)
			.Position( 0f, -60f)
			.Size(1144f, 1344f)
			.ItemPadding(0f, 0f)
			.EnableFlickScrollMode( new CUIListRootH_Panel.Description.FlickScrollOpt()
				.EnableCenterOnChild()
				.InitItemIndex(0)
			)
			.DisableScrollbar()
			.AnimIn(UI.ANIM_IN.SLIDE_FROM_RIGHT);
		// The base class builds the list from this description.
		base.Create(listDescription);
	}

	private List<FriendCharaEquip>	GetEquipList(CFriendData friend_data)
	{
		List<FriendCharaEquip>	result = new List<FriendCharaEquip>();

		for (int i = 0; i < PARTY_CHARA_NUM; ++i)
		{
		}

		return result;
	}


	//--------------------------------------------------------------------------------
	//	更新
	//--------------------------------------------------------------------------------
	void Update()
	{
	}
}
