/*
 * Derives game values from the static data tables and the player's saved state. For friends it
 * computes party-member stats from a CFriendData snapshot, and GetMyselfFriendData builds that
 * same snapshot format from the player's own active party. The model-ID helpers follow the chain
 * character, equipped container, fixed item or costume data; on a gap they fall back to a default
 * (characterID × 100, the character's default weapon) or to 0/null. The rest covers container-list
 * sorting and filtering, a stable merge sort, gacha draw counts, finished mixing pots and
 * equipment maximum levels.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static partial class CGameData
{
	/*
	 * 申請されている合計と申請中の合計を返す
	 */
	public static int GetFriendNumBeRequested()
	{
		// Counts friend-list entries whose BE_REQUESTED flag is set. An empty list gives 0, and no
		// other flag adds to the total.
		int numBeRequested = 0;
		foreach( CFriendData friendData in CValiableDataMgr.FRIEND.LIST )
		{

			if( friendData.GetState( CFriendData.E_STATUS_FLAG.BE_REQUESTED ) )
			{
				++ numBeRequested;
			}
		}

		return numBeRequested;
	}

	/// <summary>
	/// フレンドキャラのHPを取得する.
	/// </summary>
	public static int GetFriendHP( CFriendData friendData, CPartyData.MEMBER member )
	{
		// Returns base HP plus a growth-curve bonus for the friend's level plus HP from equipment.
		// The two growth lookups must run in this order because GetFixedCharacterData supplies the
		// growthType that is offset into the curve table. The same pattern is repeated for attack
		// and defense.
		int characterID = friendData.GetCharacterID( member );
		int	hp = GetFixedCharacterData( characterID ).hp;

		{
			CFixedCharacterData characterData = GetFixedCharacterData( characterID );
			int growthID = characterData.growthType + (int)GROWTH_TYPE_OFFSET.HP;
			if( Global.Assert( IsGrowthCurveIDValid( growthID ) ) )
			{
				// HP計算
				int friendLevel = 0;
				// The curve index is the stored level for character ID 1 and one less for everyone
				// else, never below 0. At level 10 the index is 10 for ID 1 and 9 for other
				// characters. At level 0 it is 0 either way.
				if( 1 == characterID )	// 主人公だったら
				{
					friendLevel = friendData.GetLevel( member );
				}
				else
				{
					friendLevel = friendData.GetLevel( member );
					if( 0 < friendLevel )
					{
						--friendLevel;	// レベルを1つ下げる.
					}
				}
				// The index is checked against 0 to 249, and the value AssertRange returns is what
				// indexes arrayExperience.
				friendLevel = Global.AssertRange( friendLevel, 0, 249 );
				hp += GetFixedGrowthCurveData( growthID ).arrayExperience[friendLevel];
			}
		}
		
		// Walks the four equipment slots and skips the PARTNER_CHARA slot. Empty slots (invalid
		// item IDs) add nothing.
		for( int itemIndex = 0; itemIndex < 4; ++itemIndex )
		{
			// 魔法石（替え玉はいらない）.
			if( itemIndex == (int)CCharacterData.EQUIPMENT.PARTNER_CHARA )
			{
				continue;
			}
				
			ushort itemID = friendData.GetItemID( member )[itemIndex];
			
			if( IsItemIDValid( itemID ) == true )
			{
				// The friend's slot data is copied into a new CContainerData because
				// GetEquipmentHP takes a container. The copy holds the item ID, level and all five
				// property values of that slot.
				ushort[] itemProperty = new ushort[5];
				
				for( int i = 0; i < 5; ++i )
				{
					itemProperty[i] = friendData.GetItemProperty( member )[itemIndex, i];
				}
				
				CContainerData container = new CContainerData();
				container.SetItemID( itemID );
				container.SetLevel( friendData.GetItemLevel( member )[itemIndex] );
				container.SetProperty( itemProperty );
				
				hp += GetEquipmentHP( container );
			}
		}
		
		return hp;
	}
	
	/// <summary>
	/// フレンドキャラの攻撃力を取得する.
	/// </summary>
	public static int GetFriendAttack( CFriendData friendData, CPartyData.MEMBER member )
	{
		// Same path as GetFriendHP, but it reads the attack base and the ATTACK curve offset and
		// sums GetEquipmentAttack.
		int characterID = friendData.GetCharacterID( member );
		int	attack = GetFixedCharacterData( characterID ).attack;
		
		{
			CFixedCharacterData characterData = GetFixedCharacterData( characterID );
			int growthID = characterData.growthType + (int)GROWTH_TYPE_OFFSET.ATTACK;
			if( Global.Assert( IsGrowthCurveIDValid( growthID ) ) )
			{
				// 攻撃力計算
				int friendLevel = 0;
				// The level-to-index rule matches GetFriendHP, so ID 1 uses its stored level and
				// other characters use one less.
				if( 1 == characterID )	// 主人公だったら
				{
					friendLevel = friendData.GetLevel( member );
				}
				else
				{
					friendLevel = friendData.GetLevel( member );
					if( 0 < friendLevel )
					{
						--friendLevel;	// レベルを1つ下げる.
					}
				}
				friendLevel = Global.AssertRange( friendLevel, 0, 249 );
				attack += GetFixedGrowthCurveData( growthID ).arrayExperience[friendLevel];	
			}
		}
		
		for( int itemIndex = 0; itemIndex < 4; ++itemIndex )
		{
			// 魔法石（替え玉はいらない）.
			if( itemIndex == (int)CCharacterData.EQUIPMENT.PARTNER_CHARA )
			{
				continue;
			}
				
			ushort itemID = friendData.GetItemID( member )[itemIndex];
			
			if( IsItemIDValid( itemID ) == true )
			{
				ushort[] itemProperty = new ushort[5];
				
				for( int i = 0; i < 5; ++i )
				{
					itemProperty[i] = friendData.GetItemProperty( member )[itemIndex, i];
				}
				
				CContainerData container = new CContainerData();
				container.SetItemID( itemID );
				container.SetLevel( friendData.GetItemLevel( member )[itemIndex] );
				container.SetProperty( itemProperty );
				
				attack += GetEquipmentAttack( container );
			}
		}
		
		return attack;
	}
	
	/// <summary>
	/// フレンドキャラの防御力を取得する.
	/// </summary>
	public static int GetFriendDefense( CFriendData friendData, CPartyData.MEMBER member )
	{
		// Same path as GetFriendHP, using the defense base, the DEFENSE curve offset and
		// GetEquipmentDefense.
		int characterID = friendData.GetCharacterID( member );
		int	defense = GetFixedCharacterData( characterID ).defense;
		
		{
			CFixedCharacterData characterData = GetFixedCharacterData( characterID );
			int growthID = characterData.growthType + (int)GROWTH_TYPE_OFFSET.DEFENSE;
			if( Global.Assert( IsGrowthCurveIDValid( growthID ) ) )
			{
				// 防御力計算
				int friendLevel = 0;
				if( 1 == characterID )	// 主人公だったら
				{
					friendLevel = friendData.GetLevel( member );
				}
				else
				{
					friendLevel = friendData.GetLevel( member );
					if( 0 < friendLevel )
					{
						--friendLevel;	// レベルを1つ下げる.
					}
				}
				friendLevel = Global.AssertRange( friendLevel, 0, 249 );
				defense += GetFixedGrowthCurveData( growthID ).arrayExperience[friendLevel];
			}
		}
		
		for( int itemIndex = 0; itemIndex < 4; ++itemIndex )
		{
			// 魔法石（替え玉はいらない）.
			if( itemIndex == (int)CCharacterData.EQUIPMENT.PARTNER_CHARA )
			{
				continue;
			}
				
			ushort itemID = friendData.GetItemID( member )[itemIndex];
			
			if( IsItemIDValid( itemID ) == true )
			{
				ushort[] itemProperty = new ushort[5];
				
				for( int i = 0; i < 5; ++i )
				{
					itemProperty[i] = friendData.GetItemProperty( member )[itemIndex, i];
				}
				
				CContainerData container = new CContainerData();
				container.SetItemID( itemID );
				container.SetLevel( friendData.GetItemLevel( member )[itemIndex] );
				container.SetProperty( itemProperty );
				
				defense += GetEquipmentDefense( container );
			}
		}
		
		return defense;
	}
	
	/// <summary>
	/// フレンドキャラの採取力を取得する.
	/// </summary>
	public static int GetFriendGather( CFriendData friendData, CPartyData.MEMBER member )
	{
		// Gather has no growth-curve term: the result is only the fixed base plus
		// GetEquipmentGather over the non-partner slots, so the friend's level does not affect it.
		int characterID = friendData.GetCharacterID( member );
		int	gather = GetFixedCharacterData( characterID ).gather;
		
		for( int itemIndex = 0; itemIndex < 4; ++itemIndex )
		{
			// 魔法石（替え玉はいらない）.
			if( itemIndex == (int)CCharacterData.EQUIPMENT.PARTNER_CHARA )
			{
				continue;
			}
				
			ushort itemID = friendData.GetItemID( member )[itemIndex];
			
			if( IsItemIDValid( itemID ) == true )
			{
				ushort[] itemProperty = new ushort[5];
				
				for( int i = 0; i < 5; ++i )
				{
					itemProperty[i] = friendData.GetItemProperty( member )[itemIndex, i];
				}
				
				CContainerData container = new CContainerData();
				container.SetItemID( itemID );
				container.SetLevel( friendData.GetItemLevel( member )[itemIndex] );
				container.SetProperty( itemProperty );
				
				gather += GetEquipmentGather( container );
			}
		}
		
		return gather;
	}

	/// <summary>
	/// フレンドキャラの移動力を取得する.
	/// </summary>
	public static int GetFriendMove( CFriendData friendData, CPartyData.MEMBER member )
	{
		// Move is not summed across equipment. Only the largest single-item move bonus counts, and
		// the total is capped at 6.
		int characterID = friendData.GetCharacterID( member );
		int	move = GetFixedCharacterData( characterID ).move;
		
		int bootsMove = 0;
		for( int itemIndex = 0; itemIndex < 4; ++itemIndex )
		{
			// 魔法石（替え玉はいらない）.
			if( itemIndex == (int)CCharacterData.EQUIPMENT.PARTNER_CHARA )
			{
				continue;
			}
				
			ushort itemID = friendData.GetItemID( member )[itemIndex];
			
			if( IsItemIDValid( itemID ) == true )
			{
				ushort[] itemProperty = new ushort[5];
				
				for( int i = 0; i < 5; ++i )
				{
					itemProperty[i] = friendData.GetItemProperty( member )[itemIndex, i];
				}
				
				CContainerData container = new CContainerData();
				container.SetItemID( itemID );
				container.SetLevel( friendData.GetItemLevel( member )[itemIndex] );
				container.SetProperty( itemProperty );
				
				// bootsMove starts at 0, so a negative item bonus never lowers move.
				int itemMove = GetEquipmentMove( container );
				if (bootsMove < itemMove) {
					bootsMove = itemMove;
				}
			}
		}
		
		// Example: base 4 with items giving 1 and 3 keeps bootsMove at 3, and 4 + 3 = 7 is capped
		// to 6.
		return (move + bootsMove) > 6 ? 6 : (move + bootsMove);
	}

	/// <summary>
	/// Packs the local player's profile and active party into a CFriendData, the same format the
	/// GetFriend* stat functions read.
	/// </summary>
	public static CFriendData GetMyselfFriendData()
	{
		CFriendData friendData = new CFriendData();
		
		CPlayerData playerData = GetPlayerData();
		
		friendData.SetUserName( playerData.GetPlayerName() );
		friendData.SetPlayerRank( playerData.GetRank() );
		friendData.SetChallengeClearNum( playerData.GetChallengeClearNum() );
		friendData.SetDressUpNum( playerData.GetDressUpNum() );
		friendData.SetEventNum( playerData.GetEventNum() );
		friendData.SetItemNum( playerData.GetItemNum() );
		friendData.SetLastMainQuest( playerData.GetLastMainQuest() );
		friendData.SetSkillNumC( playerData.GetSkillNum( (int)DefsFixEnum.E_FIX_DEFS_ITEM_RANK.C ) );
		friendData.SetSkillNumB( playerData.GetSkillNum( (int)DefsFixEnum.E_FIX_DEFS_ITEM_RANK.B ) );
		friendData.SetSkillNumA( playerData.GetSkillNum( (int)DefsFixEnum.E_FIX_DEFS_ITEM_RANK.A ) );
		friendData.SetSkillNumS( playerData.GetSkillNum( (int)DefsFixEnum.E_FIX_DEFS_ITEM_RANK.S ) );
		friendData.SetSkillNumSS( playerData.GetSkillNum( (int)DefsFixEnum.E_FIX_DEFS_ITEM_RANK.SS ) );
		friendData.SetSkillNumSSS( playerData.GetSkillNum( (int)DefsFixEnum.E_FIX_DEFS_ITEM_RANK.SSS ) );
		friendData.SetRanking( playerData.GetRanking() );
		friendData.SetRankingGroup( playerData.GetRankingGrade() );
		friendData.SetPlayingRequestID( playerData.GetPlayingRequestID() );

		int partyID = playerData.GetPartyID();
		// The party is indexed by the player's current party ID, and the loop copies its three
		// members in MEMBER order.
		CPartyData partyData = CValiableDataMgr.PARTY.LIST[partyID];
				
		for( int memberIndexNo = 0; memberIndexNo < 3; ++memberIndexNo )
		{
			int characterID = partyData.GetMember( (CPartyData.MEMBER)memberIndexNo );
			CCharacterData characterData = GetCharacterData( characterID );
			
			friendData.SetCharacterID( (CPartyData.MEMBER)memberIndexNo, (byte)characterID );

			// 主人公ならばプレイヤーのレベルを格納.
			if( 1 == characterID )
			{
				// For character ID 1 the level stored is GetNowDegreeID cast to ushort, not the
				// character's own level. Other members store CCharacterData.GetLevel.
				friendData.SetLevel( (CPartyData.MEMBER)memberIndexNo, (ushort)GetNowDegreeID() );	
			}
			else
			{
				friendData.SetLevel( (CPartyData.MEMBER)memberIndexNo, characterData.GetLevel() );
			}
			
			// The loop casts each index 0 to 3 to a CCharacterData.EQUIPMENT value, so slot order
			// in the snapshot follows that enum.
			for( int itemIndex = 0; itemIndex < 4; ++itemIndex )
			{
				ulong containerID = characterData.GetEquipmentContainerID( (CCharacterData.EQUIPMENT)itemIndex );
			
				// An empty or invalid slot is logged and skipped. Its item ID, level, experience,
				// limit break and properties stay at whatever a new CFriendData holds.
				if( CValiableDataMgr.IsValidContainerID( containerID ) == false )
				{
					Debug.Log( "containerID = " + containerID );
					continue;
				}
				
				CContainerData containerData = GetContainerData( containerID );
				
				friendData.SetItemID( (CPartyData.MEMBER)memberIndexNo, containerData.GetItemID(), (CCharacterData.EQUIPMENT)itemIndex );
				friendData.SetItemLevel( (CPartyData.MEMBER)memberIndexNo, containerData.GetLevel(), (CCharacterData.EQUIPMENT)itemIndex );
				friendData.SetItemExp( (CPartyData.MEMBER)memberIndexNo, containerData.GetExperience(), (CCharacterData.EQUIPMENT)itemIndex );
				friendData.SetLimitBreak( (CPartyData.MEMBER)memberIndexNo, containerData.GetLimitBreak(), (CCharacterData.EQUIPMENT)itemIndex );

				for( int propertyIndex = 0; propertyIndex < 5; ++propertyIndex )
				{
					friendData.SetItemProperty( (CPartyData.MEMBER)memberIndexNo, containerData.GetProperty( propertyIndex ), (CCharacterData.EQUIPMENT)itemIndex, propertyIndex );
				}
				
				// The costume ID is taken only from the PROTECTOR slot. If that slot is empty, no
				// costume is set.
				if( itemIndex == (int)CCharacterData.EQUIPMENT.PROTECTOR )
				{
					friendData.SetCostumeID( (CPartyData.MEMBER)memberIndexNo, containerData.GetCostumeID() );
				}
			}
		}

		return friendData;
	}

	/*
	 * 武器ランクと限界突破からレベルの最大値を計算
	 */
	public static int GetFriendItemMaxLevel( CFixedItemData fixedItemData, byte limitBreak )
	{
		// The cap is the rank's maxLevel plus LVMAX_UP_PARAM × limitBreak. With maxLevel 50,
		// intValue 5 and limitBreak 2 it is 60. A missing rank row gives 0, and a missing
		// parameter row gives maxLevel with no limit-break bonus.
		CFixedItemRankData rankData = GetFixedItemRankData( fixedItemData.rank );
		if( rankData == null )
		{
			return 0;
		}
		int max_level = rankData.maxLevel;

		CFixedParameterData breakData = GetFixedParameterData( (int)DefsFixEnum.E_FIX_DEFS_ADJUST_PARAM_ID.LVMAX_UP_PARAM );
		if( breakData == null )
		{
			return max_level;
		}

		max_level += breakData.intValue * limitBreak;
		return max_level;
	}

	/*
	 * キャラのコスチューム情報を取得する.
	 */
	public static CFixedCostumeData GetCharaCostumeData( int characterID )
	{
		// Follows character, PROTECTOR container, costume ID, fixed costume row. An empty
		// protector slot or an invalid costume ID returns null quietly. A missing record, or a
		// costume whose characterID is a different character, asserts and also returns null.
		CCharacterData characterData = GetCharacterData( characterID );
		if( characterData == null )
		{
			Global.Assert( false );
			return null;
		}
		
		ulong containerID = characterData.GetEquipmentContainerID( CCharacterData.EQUIPMENT.PROTECTOR );

		if( CValiableDataMgr.IsValidContainerID( containerID ) == false )
		{
			return null;
		}
		
		CContainerData containerData = GetContainerData( containerID );
		if( containerData == null )
		{
			Global.Assert( false );
			return null;
		}
		
		int costumeID = containerData.GetCostumeID();
		if( IsCostumeIDValid( costumeID ) == false )
		{
			return null;
		}
		
		CFixedCostumeData fixedCostumeData = GetFixedCostumeData( costumeID );
		if( fixedCostumeData == null )
		{
			Global.Assert( false );
			return null;
		}
		
		if( fixedCostumeData.characterID != characterID )
		{
			Global.Assert( false );
			return null;
		}

		return fixedCostumeData;
	}

	/*
	 * パーティ. フレンドを含めてキャラのコスチューム情報を取得する.
	 */
	public static CFixedCostumeData GetActivePartyCharaCostumeData( CPartyData.MEMBER memberIndex, ref int characterID )
	{
		// characterID is an out-style result: it is set to 0 on an invalid virtual index and to
		// the party member's ID otherwise. The ID is set before any other early return, so callers
		// get it even when the result is null.
		if( CPartyData.IsVirtualMemberIndexValid( memberIndex ) == false )
		{
			Global.Assert( false );
			characterID = 0;
			return null;
		}

		characterID = GetActivePartyCharacterID( memberIndex );
		CContainerData containerData = null;
		// Regular member indices read the active party's container. A virtual index that is not a
		// regular member reads the friend character's PROTECTOR item instead.
		if( CPartyData.IsMemberIndexValid( memberIndex ) == true )
		{
			ulong containerID = GetActivePartyEquipmentContainerIndex( memberIndex, CCharacterData.EQUIPMENT.PROTECTOR );

			if( CValiableDataMgr.IsValidContainerID( containerID ) == false )
			{
				return null;
			}
			containerData = GetContainerData( containerID );
		}
		else
		{
			// フレンドとの接続.
			containerData = GetFriendCharacterData().GetEquipmentItem( CCharacterData.EQUIPMENT.PROTECTOR );
		}

		if( containerData == null )
		{
			Global.Assert( false );
			return null;
		}

		int costumeID = containerData.GetCostumeID();
		if( IsCostumeIDValid( costumeID ) == false )
		{
			return null;
		}
		
		CFixedCostumeData fixedCostumeData = GetFixedCostumeData( costumeID );
		if( fixedCostumeData == null )
		{
			Global.Assert( false );
			return null;
		}
		
		if( fixedCostumeData.characterID != characterID )
		{
			Global.Assert( false );
			return null;
		}
		
		return fixedCostumeData;
	}


	/// <summary>
	/// The default model ID is derived arithmetically: character 3 gives 300, and character 1 gives
	/// 100.
	/// </summary>
	public static int GetDefaultCharaModelID( int characterID )
	{
		return characterID * 100;
	}

	public static int GetCharaModelID( int characterID )
	{
		// A null from GetCharaCostumeData covers every failure there, including an empty slot, and
		// falls back to the ×100 default.
		CFixedCostumeData costumeData = GetCharaCostumeData( characterID );
		if( costumeData == null )
		{
			return GetDefaultCharaModelID( characterID );
		}

		return costumeData.modelID;
	}

	public static int GetActivePartyCharaModelID( CPartyData.MEMBER memberIndex )
	{
		int characterID = 0;
		CFixedCostumeData fixedCostumeData = GetActivePartyCharaCostumeData( memberIndex, ref characterID );
		if( fixedCostumeData == null )
		{
			// characterID is 0 only when the virtual member index was invalid. That case uses
			// character 1's default model, which is 100.
			if( characterID == 0 )
			{
				return GetDefaultCharaModelID( 1 );
			}
			return GetDefaultCharaModelID( characterID ); // 無しになりました
		}
		return fixedCostumeData.modelID;
	}

	/// <summary>
	/// キャラの初期顔パーツID.
	/// </summary>
	public static int GetDefaultExpressionMaterialID()
	{
		// -1 is the value GetExpressionMaterialIDCharaModelID returns when no costume row matches.
		return -1; // 顔パーツ無し.
	}

	/// <summary>
	/// モデルIDと紐付いている顔パーツIDを取得.
	/// ・固有コスチュームID、衣装セットID、コスチュームアイテムIDからキャラの顔パーツIDを取得.
	/// </summary>
	public static int GetExpressionMaterialIDCharaModelID( int charaModelID )
	{
		// Linear scan that starts at costume ID 1, so ID 0 is never examined. The first row whose
		// modelID matches wins, so duplicate model IDs resolve to the lowest costume ID.
		for( int costumeIDLoop = 1; costumeIDLoop < GetFixedCostumeDataNum(); ++costumeIDLoop )
		{
			CFixedCostumeData costumeData = GetFixedCostumeData( costumeIDLoop );
			if( costumeData.modelID == charaModelID )
			{
				return costumeData.faceMaterialID;
			}
		}

		return GetDefaultExpressionMaterialID();	// デフォルト.
	}

	/// <summary>
	/// Reads the character's default weapon item from the fixed tables and returns its model ID.
	/// Any missing step asserts and returns 0.
	/// </summary>
	public static int GetDefaultWeaponModelID( int characterID )
	{
		CFixedCharacterData characterData = GetFixedCharacterData( characterID );
		if( characterData == null )
		{
			Global.Assert( false );
			return 0;
		}
		int itemID = characterData.defaultWeaponItemID;
		if( IsItemIDValid( itemID ) == false )
		{
			Global.Assert( false );
			return 0;
		}

		CFixedItemData itemData = GetFixedItemData( itemID );
		if( itemData == null )
		{
			Global.Assert( false );
			return 0;
		}

		return itemData.modelID;
	}

	/// <summary>
	/// Every failure falls back to the default weapon model. Only an empty WEAPON slot does so
	/// without an assert.
	/// </summary>
	public static int GetWeaponModelID( int characterID )
	{
		CCharacterData characterData = GetCharacterData( characterID );
		if( characterData == null )
		{
			Global.Assert( false );
			return GetDefaultWeaponModelID( characterID );
		}

		ulong containerID = characterData.GetEquipmentContainerID( CCharacterData.EQUIPMENT.WEAPON );

		if( CValiableDataMgr.IsValidContainerID( containerID ) == false )
		{
			return GetDefaultWeaponModelID( characterID );
		}
		
		CContainerData containerData = GetContainerData( containerID );
		if( containerData == null )
		{
			Global.Assert( false );
			return GetDefaultWeaponModelID( characterID );
		}
		
		int itemID = containerData.GetItemID();
		if( IsItemIDValid( itemID ) == false )
		{
			Global.Assert( false );
			return GetDefaultWeaponModelID( characterID );
		}
		
		CFixedItemData fixedItemData = GetFixedItemData( itemID );
		if( fixedItemData == null )
		{
			Global.Assert( false );
			return GetDefaultWeaponModelID( characterID );
		}
		
		return fixedItemData.modelID;
	}

	public static int GetActivePartyWeaponModelID( CPartyData.MEMBER memberIndex )
	{
		// An invalid virtual index returns 0 rather than a default weapon model, because no
		// character ID is known yet.
		if( CPartyData.IsVirtualMemberIndexValid( memberIndex ) == false )
		{
			Global.Assert( false );
			return 0;
		}
		
		int characterID = GetActivePartyCharacterID( memberIndex );
		
		CContainerData containerData = null;
		if( CPartyData.IsMemberIndexValid( memberIndex ) == true )
		{
			ulong containerID = GetActivePartyEquipmentContainerIndex( memberIndex, CCharacterData.EQUIPMENT.WEAPON );
			
			if( CValiableDataMgr.IsValidContainerID( containerID ) == false )
			{
				return GetDefaultWeaponModelID( characterID );
			}
			
			containerData = GetContainerData( containerID );
		}
		else
		{
			// フレンドとの接続.
			containerData = GetFriendCharacterData().GetEquipmentItem( CCharacterData.EQUIPMENT.WEAPON );
		}
		
		if( containerData == null )
		{
			Global.Assert( false );
			return GetDefaultWeaponModelID( characterID );
		}
		
		int itemID = containerData.GetItemID();
		if( IsItemIDValid( itemID ) == false )
		{
			Global.Assert( false );
			return GetDefaultWeaponModelID( characterID );
		}
		
		CFixedItemData fixedItemData = GetFixedItemData( itemID );
		if( fixedItemData == null )
		{
			Global.Assert( false );
			return GetDefaultWeaponModelID( characterID );
		}
		
		return fixedItemData.modelID;
	}


	/// <summary>
	/// コンテナＩＤリストのデフォルトのソートを行う(ユーザーデータの順番のまま
	/// </summary>
	/// <param name="conteinerIDList">ソートされるコンテナＩＤリスト</param>
	public static List<ulong> SortConteinerIDDefault(List<ulong> conteinerIDList)
	{
		// ユーザーデータの順番のまま
		List<ulong> sortedContainerList = conteinerIDList;

		// ステータス画面側のソート結果をベースにすることでステータスとの順番を整合性を取る.
		CUISelectItemListPage.SortFuncMain(sortedContainerList, CSortFilertDefs.GetOrderType(), CSortFilertDefs.GetOrderCom());  // カレントのソート条件でソート.

		// The returned list is the same object as the argument, so the caller's list ends in
		// whatever order SortFuncMain leaves it.
		return sortedContainerList;
	}

	/// <summary>
	/// 安定したソートを行う
	/// Listの標準のソートはUnstableであり、同じソート条件で最後にソートしたものと操作が一致しないことがある。
	/// (例)歴史書のソート時にランクでソートしてしまうと、レベルの高い順に並んでしまうことがある。
	/// ※IndexOfのコストが高いため、大きなListには向かない。
	/// </summary>
	/// <param name="list">ソートされるList</param>
	/// <param name="comparison">比較関数</param>
	public static void StableSort<T>(this List<T> list, Comparison<T> comparison)
	{
		// The work buffer is filled only to give it list.Count slots; Merge overwrites its
		// contents. This is O(n) extra memory allocated once per sort.
		List<T> work = new List<T>();
		for (int i = 0; i < list.Count; i++) {
			work.Add(list[i]);
		}

		MergeSort(list, 0, list.Count, work, comparison);
	}

	/// <summary>
	/// Ranges of fewer than 8 elements are insertion-sorted, with the inclusive upper bound end-1.
	/// Larger ranges split at the midpoint: 20 elements become 10 + 10, then 5 + 5 each, and each 5
	/// is insertion-sorted.
	/// </summary>
	private static void MergeSort<T>(List<T> list, int begin, int end, List<T> work, Comparison<T> comparison) {
		if (end - begin < 8) {
			// 要素数が少なければ挿入ソート
			InsertSort(list, begin, end-1, comparison);
		} else {
			int mid = (begin + end) / 2;
			MergeSort(list, begin, mid, work, comparison);
			MergeSort(list, mid, end, work, comparison);
			Merge(list, begin, mid, end, work, comparison);
		}
	}

	/// <summary>
	/// Swaps only when the earlier element compares strictly greater, so equal elements never pass
	/// each other. This keeps the sort stable.
	/// </summary>
	private static void InsertSort<T>(List<T> list, int first, int last, Comparison<T> comparison) {
		for (int i = first + 1; i <= last; i++) {
			for (int j = i; j > first && comparison(list[j - 1], list[j]) > 0; j--) {
				T tmp = list[j];
				list[j] = list[j - 1];
				list[j - 1] = tmp;
			}
		}
	}

	/// <summary>
	/// Copies the left half [begin, mid) into work[0..], then merges it with the right half, which
	/// stays in place. Writing into list from begin never overtakes first1, so unread right-half
	/// items are not overwritten.
	/// </summary>
	private static void Merge<T>(List<T> list, int begin, int mid, int end, List<T> work, Comparison<T> comparison)
	{
		int first1 = begin;
		int first2 = 0;
		while (first1 != mid) {
			work[first2] = list[first1];
			first1++;
			first2++;
		}

		// mid is rebased to the left half's length in work. For begin 8 and mid 12 it becomes 4.
		mid -= begin;

		first2 = 0;
		int result = begin;
		while (first1 != end && first2 != mid) {
			// A right-half item is taken only when strictly smaller, so on a tie the left item
			// goes first. Left [A=1, B=2] with right [C=1] yields A, C, B, keeping A before C as
			// in the input.
			if (comparison(list[first1], work[first2]) < 0) {
				list[result] = list[first1];
				first1++;
			} else {
				list[result] = work[first2];
				first2++;
			}
			result++;
		}
		while (first1 < end) {
			list[result] = list[first1];
			first1++;
			result++;
		}
		while (first2 < mid) {
			list[result] = work[first2];
			first2++;
			result++;
		}
	}


	/// <summary>
	/// コンテナＩＤリストのデフォルトのフィルターを行う(ユーザーデータの順番のまま
	/// </summary>
	/// <param name="conteinerIDList">ソートされるコンテナＩＤリスト</param>
	public static List<ulong> FilterConteinerIDDefault(List<ulong> conteinerIDList)
	{
		// Filters into a new list with mode 0 and a freshly constructed CFilterParam. The input
		// list itself is not modified here.
		List<ulong> filterdConteinerList = new List<ulong>();

		CUISelectItemListPage.FilterFuncMain(conteinerIDList, filterdConteinerList, 0, (new CSortFilertDefs.CFilterParam()));

		return filterdConteinerList;
	}

	/// <summary>
	/// The full filter runs only to test for a non-empty result. The answer is always 0 or -1,
	/// never a later index.
	/// </summary>
	public static int GetInitForcusIDDefault(List<ulong> conteinerIDList)
	{
		// フィルター通過リスト
		List<ulong> filterdConteinerList = FilterConteinerIDDefault(conteinerIDList);

		// フィルター通過リストがあれば先頭のインデックスを返す.
		return (filterdConteinerList.Count > 0) ? 0 : -1;
	}


	/// <summary>
	/// ガチャボックスのフラグをチェック
	/// </summary>
	/// <param name="gachaItemFlag">ガチャアイテムのフラグ</param>
	/// <param name="gemGachaFlag">GEMガチャ開放フラグ</param>
	/// <param name="gpGachaFlag">GPガチャ開放フラグ</param>
	/// <param name="specialGachaFlag">スペシャルガチャ開放フラグ</param>
	/// <returns>
	/// true:フラグに合致
	/// false:フラグが違う
	/// </returns>
	public static bool CheckGachaFlag(DefsFixEnum.E_FIX_DEFS_GACHA_ITEM_FLAG gachaItemFlag, bool gemGachaFlag, bool gpGachaFlag, bool specialGachaFlag)
	{
		// Each gacha item flag needs its own open flag: NORMAL with gemGachaFlag, GP with
		// gpGachaFlag, SPECIAL with specialGachaFlag. Any other flag value returns false whatever
		// the booleans are.
		if (((gachaItemFlag == DefsFixEnum.E_FIX_DEFS_GACHA_ITEM_FLAG.NORMAL) && gemGachaFlag) || 
			((gachaItemFlag == DefsFixEnum.E_FIX_DEFS_GACHA_ITEM_FLAG.GP) && gpGachaFlag) || 
			((gachaItemFlag == DefsFixEnum.E_FIX_DEFS_GACHA_ITEM_FLAG.SPECIAL) && specialGachaFlag)) {

			return true;
		}

		return false;
	}
	// 回数分できるか
	public static int GetLotteryCount( DefsFixEnum.E_FIX_DEFS_GACHA_CATEGORY gachaCategory )
	{			
		// The count is the relevant currency divided by the shop entry's costValue, using integer
		// division. GP and HIGH_GP spend gacha points, and the other listed categories spend
		// virtual money. For example, 2500 at cost 300 gives 8. An unlisted category asserts and
		// returns 0.
		int num = 0;
		switch( gachaCategory )
		{
		case DefsFixEnum.E_FIX_DEFS_GACHA_CATEGORY.GP:
			num = (int)CGameData.GetPlayerData().GetGachaPoint() / GetFixedPurchaseServiceData( (int)DefsFixEnum.E_FIX_DEFS_SHOP.GACHA_FREE ).costValue;
			break;

		case DefsFixEnum.E_FIX_DEFS_GACHA_CATEGORY.GEM:
		case DefsFixEnum.E_FIX_DEFS_GACHA_CATEGORY.TUTORIAL:
		case DefsFixEnum.E_FIX_DEFS_GACHA_CATEGORY.DAILY:
		case DefsFixEnum.E_FIX_DEFS_GACHA_CATEGORY.PARTY:
			num = (int)CGameData.GetPlayerData().GetVirtualMoney() / GetFixedPurchaseServiceData( (int)DefsFixEnum.E_FIX_DEFS_SHOP.GACHA_PAID ).costValue;
			break;

		case DefsFixEnum.E_FIX_DEFS_GACHA_CATEGORY.SPECIAL:
			num = (int)CGameData.GetPlayerData().GetVirtualMoney() / GetFixedPurchaseServiceData( (int)DefsFixEnum.E_FIX_DEFS_SHOP.GACHA_SPECIAL ).costValue;
			break;

		case DefsFixEnum.E_FIX_DEFS_GACHA_CATEGORY.HIGH_GP:
			num = (int)CGameData.GetPlayerData().GetGachaPoint() / GetFixedPurchaseServiceData( (int)DefsFixEnum.E_FIX_DEFS_SHOP.GACHA_FREE_HIGH ).costValue;
			break;

		case DefsFixEnum.E_FIX_DEFS_GACHA_CATEGORY.SPECIAL1:
			num = (int)CGameData.GetPlayerData().GetVirtualMoney() / GetFixedPurchaseServiceData( (int)DefsFixEnum.E_FIX_DEFS_SHOP.GACHA_SPECIAL1 ).costValue;
			break;
		case DefsFixEnum.E_FIX_DEFS_GACHA_CATEGORY.SPECIAL2:
			num = (int)CGameData.GetPlayerData().GetVirtualMoney() / GetFixedPurchaseServiceData( (int)DefsFixEnum.E_FIX_DEFS_SHOP.GACHA_SPECIAL2 ).costValue;
			break;
		case DefsFixEnum.E_FIX_DEFS_GACHA_CATEGORY.SPECIAL3:
			num = (int)CGameData.GetPlayerData().GetVirtualMoney() / GetFixedPurchaseServiceData( (int)DefsFixEnum.E_FIX_DEFS_SHOP.GACHA_SPECIAL3 ).costValue;
			break;
		case DefsFixEnum.E_FIX_DEFS_GACHA_CATEGORY.SPECIAL4:
			num = (int)CGameData.GetPlayerData().GetVirtualMoney() / GetFixedPurchaseServiceData( (int)DefsFixEnum.E_FIX_DEFS_SHOP.GACHA_SPECIAL4 ).costValue;
			break;

		default:
			Global.Assert( false );
			break;
		}
		return num;
	}

	/// <summary>
	/// 連続ボタンの回数を取得.
	/// 所持数で引ける回数に応じる
	/// 　・0回、1回、または10回を超える場合は10
	/// </summary>
	public static int GetContinuityButtonCount( DefsFixEnum.E_FIX_DEFS_GACHA_CATEGORY gachaCategory )
	{
		// Only counts of 2 through 10 are kept, so 7 stays 7. Zero, one and anything above ten all
		// show 10.
		int num = GetLotteryCount( gachaCategory );
		if( num == 0 || num == 1 || num > 10 ) {
			num = 10;
		}
		return num;
	}

	/// <summary>
	/// 調合が完了しているポットの数を取得
	/// </summary>
	/// <returns></returns>
	public static int GetMixPotCompleteNum()
	{
		// Counts pots in the OCCUPIED state whose start time plus total brewing time is not later
		// than the current time. Other states are never counted.
		int num = 0;
		for( int i = 0; i < CGameData.GetMixDataPossessionNum(); ++i ) {
			CMixData mixData = CGameData.GetMixData( i );
			if( mixData.GetState() != DefsFixEnum.E_FIX_DEFS_MIX_STATE.OCCUPIED ) {
				continue;	// まだ占有状態でない.
			}

			// 生成にかかる時間を基準に完了判定を行う
			int recipeID = mixData.GetRecipeID();
			// term is in minutes and is multiplied by the batch size. A term of 30 with a count of
			// 3 gives 5400 seconds, TIME_HALF cuts that to 2700 and TIME_QUARTER to 1350, using
			// integer division. Other pot kinds keep the full time.
			int makeTimeS = CGameData.GetFixedRecipeData( recipeID ).term * 60; // 生成時間[秒].
			makeTimeS = makeTimeS * mixData.GetNum();

			// ポットの種類で生成時間を短縮する
			switch( (MIX.POT_KIND)mixData.GetPotKind() ) {
				case MIX.POT_KIND.TIME_HALF:
					makeTimeS /= 2;
					break;
				case MIX.POT_KIND.TIME_QUARTER:
					makeTimeS /= 4;
					break;
			}

			System.DateTime endDateTime = new System.DateTime();
			endDateTime = mixData.GetStartDateTime();
			endDateTime = endDateTime.AddSeconds( (int)makeTimeS );
			if( endDateTime <= CGameData.GetCurrentTime() ) {
				++num;
			}
		}
		return num;
	}

	// 解放済みのギャラリー数取得
	public static int GetEventGalleryNum()
	{
		return CEventManager.GalleryNum;
	}
	
	// 解放最大ギャラリー数取得
	public static int GetEventGalleryMaxNum()
	{
		return CEventManager.GalleryMaxNum;
	}
	
	// 解放済みのスティルギャラリー数取得
	public static int GetEventStillGalleryNum()
	{
		return CEventManager.StillGalleryNum;
	}
	
	// 解放最大スティルギャラリー数取得
	public static int GetEventStillGalleryMaxNum()
	{
		return CEventManager.StillGalleryMaxNum;
	}


	/// <summary>
	/// 派生武器かどうか.
	/// </summary>
	public static bool IsDerivedItem( int itemID )
	{
		// Returns true only for a valid equipment item whose base item ID is valid and differs
		// from its own ID. Invalid IDs and missing data assert and return false. Non-equipment
		// items return false without asserting.
		if( Global.Assert( IsItemIDValid( itemID ) ) == false )
		{
			return false;
		}

		CFixedItemData fixedItem = GetFixedItemData( itemID );
		if( Global.Assert( fixedItem != null ) == false )
		{
			return false;
		}

		if( ! CFixedItemData.IsItemCategoryEquipment( fixedItem.category ) )
		{
			return false;
		}

		// 元のアイテムIDを元にして所属している系統を調べる.
		int baseItemID = fixedItem.GetBaseItemID();

		if( ! IsItemIDValid( baseItemID ) )	// 元のアイテムIDが見つからなかった.
		{
			// An invalid base ID is expected to be 0, meaning the item has no base. Any other
			// invalid value also trips the assert.
			Global.Assert( baseItemID == 0 );
			return false;
		}

		return ( itemID == baseItemID ) ? false : true;
	}

	/// <summary>
	/// 装備の最大レベルを返す.
	/// </summary>
	public static int GetItemMaxLevel( CFixedItemData item_data )
	{
		// Returns the rank's maxLevel with no limit-break bonus. It returns 0 when the growth
		// curve's entry at maxLevel - 1 is zero. For maxLevel 40 that entry is
		// arrayExperience[39].
		CFixedItemRankData rankData = GetFixedItemRankData( item_data.rank );
		if( rankData == null )
		{
			Global.Assert( false );
			return 0;
		}
		
		CFixedGrowthCurveData curveData = GetFixedGrowthCurveData( item_data.levelGrowthType );
		if( curveData == null )
		{
			Global.Assert( false );
			return 0;
		}
		
		if( curveData.arrayExperience[rankData.maxLevel - 1] == 0 ) {	// ランク最大LV分と数値が繋がっていない.
			return 0;
		}
		
		return rankData.maxLevel;	
	}

	// コンテナの最大レベルを返す.
	public static int GetItemMaxLevel( ulong containerID )
	{
		// Resolves the container and delegates to the container overload, so this result includes
		// limit break.
		CContainerData containerData = GetContainerData( containerID );
		if( containerData == null )
		{
			Global.Assert( false );
			return 0;
		}
		return GetItemMaxLevel( containerData );
	}

	/// <summary>
	/// アイテムの最大レベルを正しく返す.
	/// </summary>
	public static int GetItemMaxLevel( CContainerData container_data )
	{
		// Includes limit break: rank max 40, intValue 5 and limitBreak 3 give 55. The zero-curve
		// check still looks at the rank's own maxLevel - 1, not at the raised cap.
		CFixedItemData fixed_item_data = GetFixedItemData( container_data.GetItemID() );
		if( fixed_item_data == null )
		{
			Global.Assert( false );
			return 0;
		}
		

		CFixedItemRankData rankData = GetFixedItemRankData( fixed_item_data.rank );
		if( rankData == null )
		{
			Global.Assert( false );
			return 0;
		}
		
		int max_level = rankData.maxLevel + GetFixedParameterData( (int)DefsFixEnum.E_FIX_DEFS_ADJUST_PARAM_ID.LVMAX_UP_PARAM ).intValue * container_data.GetLimitBreak();
		
		CFixedGrowthCurveData curveData = GetFixedGrowthCurveData( fixed_item_data.levelGrowthType );
		if( curveData.arrayExperience[rankData.maxLevel - 1] == 0 ) {	// ランク最大LV分と数値が繋がっていない.
			return 0;
		}

		return max_level;
	}

	/// <summary>
	/// アイテムが最大レベルになっているか.
	/// </summary>
	public static bool IsItemMaxLevel( ulong containerID )
	{
		// A non-positive maximum asserts and returns false only when the curve does reach the rank
		// max. When the curve stops short, max_lv is 0, so any container level of 0 or more counts
		// as maxed.
		int max_lv = GetItemMaxLevel( containerID );
		if( max_lv <= 0 )
		{
			CContainerData containerData = GetContainerData( containerID );
			CFixedItemData fixed_item_data = GetFixedItemData( containerData.GetItemID() );
			CFixedItemRankData rankData = GetFixedItemRankData( fixed_item_data.rank );
			CFixedGrowthCurveData curveData = GetFixedGrowthCurveData( fixed_item_data.levelGrowthType );
			if( curveData.arrayExperience[rankData.maxLevel - 1] != 0 ) {	// ランク最大LV分の数値があるのに最大レベルが取れない.
				Global.Assert( false );	// コンテナ作った時に持っていない筈なので無効.
				return false;
			}
		}

		CContainerData container_data = GetContainerData( containerID );
		if( container_data == null )
		{
			return false;
		}

		return ( max_lv <= container_data.GetLevel() ) ? true : false;
	}
}
