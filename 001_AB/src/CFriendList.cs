/*
 * Builds an in-memory list of friend records from a server friend-list response. Init empties the
 * list, then walks the response by index: for each position in the friend-ID array it reads the
 * same position from many parallel arrays, fills a new CFriendData, and appends it through Add.
 * Fields read without a check must be present, while the other arrays are checked for null and
 * skipped when missing. Login time is stored as seconds elapsed since the friend's last login,
 * measured against the server time in the response and capped by a fixed game parameter. The
 * remaining members are thin wrappers over the backing list.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Runtime.Serialization.Formatters.Binary;

/// <summary>
///  フレンド情報リスト
/// </summary>
[System.Serializable]
public class CFriendList
{
	/// <summary>
	/// Backing store for the friend records, kept in insertion order; Init appends entries in the
	/// same order as the response arrays.
	/// </summary>
	private List< CFriendData >	m_list;
	
	/// <summary>
	/// Creating the empty list here lets LIST, Count and Add be used before any Init call without a
	/// null check.
	/// </summary>
	public CFriendList()
	{
		m_list = new List< CFriendData >();
	}
	 
	/// <summary>
	/// Returns the live list itself, not a copy, so any sorting, adding or removing a caller does
	/// through it changes this object's contents directly.
	/// </summary>
	public List< CFriendData > LIST
	{ 
		get
		{
			return m_list;
		}
	}

	/// <summary>
	/// Rebuilds the list from one response. The length of FRIEND_LIST_FRIEND_ID decides how many
	/// entries are made, and every array read with [i] must hold at least that many elements, or
	/// the index throws IndexOutOfRangeException partway through and leaves a partly filled list.
	/// An empty friend-ID array gives an empty list.
	/// </summary>
	public void Init( S_RECV_FRIEND_LIST_DATA sRecv )
	{
		// Clearing first makes repeated calls replace the contents instead of piling a second copy
		// of every friend onto the old ones.
		Clear();

		// The server's timestamp is parsed once and used as the reference point for every friend's
		// elapsed login time, so those durations come from the response itself rather than the
		// device clock.
		DateTime date = STimeStamp.Parse( sRecv.PROTO_SERVER_TIME );

		for( int i = 0; i < sRecv.FRIEND_LIST_FRIEND_ID.Length; ++i )
	   {
            // The registration time is used only near the end of the loop, where it is reduced to
            // a calendar date.
            DateTime timeRegist = STimeStamp.Parse(sRecv.FRIEND_LIST_TIME[i]);
            DateTime timeLogin = STimeStamp.Parse(sRecv.FRIEND_LIST_LOGIN_TIME[i]);

            // Elapsed time since last login, e.g. server time 12:00:00 and login time 11:58:20
            // give a span of 100 seconds.
            TimeSpan timeLoginDifference = date.Subtract(timeLogin);
            
            // A fresh object per index keeps each friend's data separate; reusing one instance
            // would make every list entry point to the same record.
            CFriendData     friend_data     = new CFriendData();

            // Name, ID, rank, the first character and its equipment are read without null checks,
            // so these arrays must always be present in the response.
            friend_data.SetUserName( sRecv.FRIEND_LIST_NAME[ i ] );
            friend_data.SetFriendID( sRecv.FRIEND_LIST_FRIEND_ID[i]);
			friend_data.SetPlayerRank( sRecv.FRIEND_LIST_RANK[ i ] );
			friend_data.SetCharacterID( sRecv.FRIEND_CHARACTER_CHARACTER_ID[i] );
			// Unlike the guarded calls further down, these overloads take no party member
			// argument; each equipment type gets its own item ID and level.
			friend_data.SetItemID( sRecv.FRIEND_CHARACTER_CONTAINER_ITEM_ID_W[i], CCharacterData.EQUIPMENT.WEAPON );
			friend_data.SetItemID( sRecv.FRIEND_CHARACTER_CONTAINER_ITEM_ID_P[i], CCharacterData.EQUIPMENT.PROTECTOR );
			friend_data.SetItemID( sRecv.FRIEND_CHARACTER_CONTAINER_ITEM_ID_A[i], CCharacterData.EQUIPMENT.ACCESSORY );
			friend_data.SetItemLevel( sRecv.FRIEND_CHARACTER_CONTAINER_LEVEL_W[i], CCharacterData.EQUIPMENT.WEAPON );
			friend_data.SetItemLevel( sRecv.FRIEND_CHARACTER_CONTAINER_LEVEL_P[i], CCharacterData.EQUIPMENT.PROTECTOR );
			friend_data.SetItemLevel( sRecv.FRIEND_CHARACTER_CONTAINER_LEVEL_A[i], CCharacterData.EQUIPMENT.ACCESSORY );
			// Each equipment type has five property slots, indexed 0 to 4, filled from five
			// separate response arrays per type.
			friend_data.SetItemProperty( sRecv.FRIEND_CHARACTER_CONTAINER_PROPERTY_W0[i], CCharacterData.EQUIPMENT.WEAPON, 0 );
			friend_data.SetItemProperty( sRecv.FRIEND_CHARACTER_CONTAINER_PROPERTY_W1[i], CCharacterData.EQUIPMENT.WEAPON, 1 );
			friend_data.SetItemProperty( sRecv.FRIEND_CHARACTER_CONTAINER_PROPERTY_W2[i], CCharacterData.EQUIPMENT.WEAPON, 2 );
			friend_data.SetItemProperty( sRecv.FRIEND_CHARACTER_CONTAINER_PROPERTY_W3[i], CCharacterData.EQUIPMENT.WEAPON, 3 );
			friend_data.SetItemProperty( sRecv.FRIEND_CHARACTER_CONTAINER_PROPERTY_W4[i], CCharacterData.EQUIPMENT.WEAPON, 4 );
			friend_data.SetItemProperty( sRecv.FRIEND_CHARACTER_CONTAINER_PROPERTY_P0[i], CCharacterData.EQUIPMENT.PROTECTOR, 0 );
			friend_data.SetItemProperty( sRecv.FRIEND_CHARACTER_CONTAINER_PROPERTY_P1[i], CCharacterData.EQUIPMENT.PROTECTOR, 1 );
			friend_data.SetItemProperty( sRecv.FRIEND_CHARACTER_CONTAINER_PROPERTY_P2[i], CCharacterData.EQUIPMENT.PROTECTOR, 2 );
			friend_data.SetItemProperty( sRecv.FRIEND_CHARACTER_CONTAINER_PROPERTY_P3[i], CCharacterData.EQUIPMENT.PROTECTOR, 3 );
			friend_data.SetItemProperty( sRecv.FRIEND_CHARACTER_CONTAINER_PROPERTY_P4[i], CCharacterData.EQUIPMENT.PROTECTOR, 4 );
			friend_data.SetItemProperty( sRecv.FRIEND_CHARACTER_CONTAINER_PROPERTY_A0[i], CCharacterData.EQUIPMENT.ACCESSORY, 0 );
			friend_data.SetItemProperty( sRecv.FRIEND_CHARACTER_CONTAINER_PROPERTY_A1[i], CCharacterData.EQUIPMENT.ACCESSORY, 1 );
			friend_data.SetItemProperty( sRecv.FRIEND_CHARACTER_CONTAINER_PROPERTY_A2[i], CCharacterData.EQUIPMENT.ACCESSORY, 2 );
			friend_data.SetItemProperty( sRecv.FRIEND_CHARACTER_CONTAINER_PROPERTY_A3[i], CCharacterData.EQUIPMENT.ACCESSORY, 3 );
			friend_data.SetItemProperty( sRecv.FRIEND_CHARACTER_CONTAINER_PROPERTY_A4[i], CCharacterData.EQUIPMENT.ACCESSORY, 4 );
            friend_data.SetCostumeID(sRecv.FRIEND_CHARACTER_COSTUME_ID[i]);

			// From here on, each optional field is guarded on its own: a null array means the
			// response left that field out, the setter is skipped, and the record keeps whatever
			// value CFriendData holds already. Only the array reference is checked, not its
			// length.
			if ( sRecv.FRIEND_CHARACTER_LEVEL != null )
			{
				friend_data.SetLevel( CPartyData.MEMBER.MEMBER_0, sRecv.FRIEND_CHARACTER_LEVEL[i] );
			}

			// Experience and limit-break values for the first member's three equipment types are
			// set in weapon, protector, accessory order, each pair guarded separately.
			if ( sRecv.FRIEND_CHARACTER_CONTAINER_EXP_W != null )
			{
				friend_data.SetItemExp( CPartyData.MEMBER.MEMBER_0, sRecv.FRIEND_CHARACTER_CONTAINER_EXP_W[i], CCharacterData.EQUIPMENT.WEAPON );
			}

			if ( sRecv.FRIEND_CHARACTER_CONTAINER_LIMITBREAK_W != null )
			{
				friend_data.SetLimitBreak( CPartyData.MEMBER.MEMBER_0, sRecv.FRIEND_CHARACTER_CONTAINER_LIMITBREAK_W[i], CCharacterData.EQUIPMENT.WEAPON );
			}

			if ( sRecv.FRIEND_CHARACTER_CONTAINER_EXP_P != null )
			{
				friend_data.SetItemExp( CPartyData.MEMBER.MEMBER_0, sRecv.FRIEND_CHARACTER_CONTAINER_EXP_P[i], CCharacterData.EQUIPMENT.PROTECTOR );
			}

			if ( sRecv.FRIEND_CHARACTER_CONTAINER_LIMITBREAK_P != null )
			{
				friend_data.SetLimitBreak( CPartyData.MEMBER.MEMBER_0, sRecv.FRIEND_CHARACTER_CONTAINER_LIMITBREAK_P[i], CCharacterData.EQUIPMENT.PROTECTOR );
			}

			if ( sRecv.FRIEND_CHARACTER_CONTAINER_EXP_A != null )
			{
				friend_data.SetItemExp( CPartyData.MEMBER.MEMBER_0, sRecv.FRIEND_CHARACTER_CONTAINER_EXP_A[i], CCharacterData.EQUIPMENT.ACCESSORY );
			}

			if ( sRecv.FRIEND_CHARACTER_CONTAINER_LIMITBREAK_A != null )
			{
				friend_data.SetLimitBreak( CPartyData.MEMBER.MEMBER_0, sRecv.FRIEND_CHARACTER_CONTAINER_LIMITBREAK_A[i], CCharacterData.EQUIPMENT.ACCESSORY );
			}

			// The second party member's block: character ID, level, then per equipment type the
			// item ID, level, experience, five properties and limit break. Each array is checked
			// alone, so a response carrying only some of them fills just those fields.
			if ( sRecv.FRIEND_CHARACTER_CHARACTER_ID_1 != null )
			{
				friend_data.SetCharacterID( CPartyData.MEMBER.MEMBER_1, sRecv.FRIEND_CHARACTER_CHARACTER_ID_1[i] );
			}

			if ( sRecv.FRIEND_CHARACTER_LEVEL_1 != null )
			{
				friend_data.SetLevel( CPartyData.MEMBER.MEMBER_1, sRecv.FRIEND_CHARACTER_LEVEL_1[i] );
			}

			if ( sRecv.FRIEND_CHARACTER_CONTAINER_ITEM_ID_W_1 != null )
			{
				friend_data.SetItemID( CPartyData.MEMBER.MEMBER_1, sRecv.FRIEND_CHARACTER_CONTAINER_ITEM_ID_W_1[i], CCharacterData.EQUIPMENT.WEAPON );
			}

			if ( sRecv.FRIEND_CHARACTER_CONTAINER_ITEM_ID_P_1 != null )
			{
				friend_data.SetItemID( CPartyData.MEMBER.MEMBER_1, sRecv.FRIEND_CHARACTER_CONTAINER_ITEM_ID_P_1[i], CCharacterData.EQUIPMENT.PROTECTOR );
			}

			if ( sRecv.FRIEND_CHARACTER_CONTAINER_ITEM_ID_A_1 != null )
			{
				friend_data.SetItemID( CPartyData.MEMBER.MEMBER_1, sRecv.FRIEND_CHARACTER_CONTAINER_ITEM_ID_A_1[i], CCharacterData.EQUIPMENT.ACCESSORY );
			}

			if ( sRecv.FRIEND_CHARACTER_CONTAINER_LEVEL_W_1 != null )
			{
				friend_data.SetItemLevel( CPartyData.MEMBER.MEMBER_1, sRecv.FRIEND_CHARACTER_CONTAINER_LEVEL_W_1[i], CCharacterData.EQUIPMENT.WEAPON );
			}

			if ( sRecv.FRIEND_CHARACTER_CONTAINER_LEVEL_P_1 != null )
			{
				friend_data.SetItemLevel( CPartyData.MEMBER.MEMBER_1, sRecv.FRIEND_CHARACTER_CONTAINER_LEVEL_P_1[i], CCharacterData.EQUIPMENT.PROTECTOR );
			}

			if ( sRecv.FRIEND_CHARACTER_CONTAINER_LEVEL_A_1 != null )
			{
				friend_data.SetItemLevel( CPartyData.MEMBER.MEMBER_1, sRecv.FRIEND_CHARACTER_CONTAINER_LEVEL_A_1[i], CCharacterData.EQUIPMENT.ACCESSORY );
			}

			if ( sRecv.FRIEND_CHARACTER_CONTAINER_EXP_W_1 != null )
			{
				friend_data.SetItemExp( CPartyData.MEMBER.MEMBER_1, sRecv.FRIEND_CHARACTER_CONTAINER_EXP_W_1[i], CCharacterData.EQUIPMENT.WEAPON );
			}

			if ( sRecv.FRIEND_CHARACTER_CONTAINER_EXP_P_1 != null )
			{
				friend_data.SetItemExp( CPartyData.MEMBER.MEMBER_1, sRecv.FRIEND_CHARACTER_CONTAINER_EXP_P_1[i], CCharacterData.EQUIPMENT.PROTECTOR );
			}

			if ( sRecv.FRIEND_CHARACTER_CONTAINER_EXP_A_1 != null )
			{
				friend_data.SetItemExp( CPartyData.MEMBER.MEMBER_1, sRecv.FRIEND_CHARACTER_CONTAINER_EXP_A_1[i], CCharacterData.EQUIPMENT.ACCESSORY );
			}

			if ( sRecv.FRIEND_CHARACTER_CONTAINER_PROPERTY_W0_1 != null )
			{
				friend_data.SetItemProperty( CPartyData.MEMBER.MEMBER_1, sRecv.FRIEND_CHARACTER_CONTAINER_PROPERTY_W0_1[i], CCharacterData.EQUIPMENT.WEAPON, 0 );
			}

			if ( sRecv.FRIEND_CHARACTER_CONTAINER_PROPERTY_W1_1 != null )
			{
				friend_data.SetItemProperty( CPartyData.MEMBER.MEMBER_1, sRecv.FRIEND_CHARACTER_CONTAINER_PROPERTY_W1_1[i], CCharacterData.EQUIPMENT.WEAPON, 1 );
			}

			if ( sRecv.FRIEND_CHARACTER_CONTAINER_PROPERTY_W2_1 != null )
			{
				friend_data.SetItemProperty( CPartyData.MEMBER.MEMBER_1, sRecv.FRIEND_CHARACTER_CONTAINER_PROPERTY_W2_1[i], CCharacterData.EQUIPMENT.WEAPON, 2 );
			}

			if ( sRecv.FRIEND_CHARACTER_CONTAINER_PROPERTY_W3_1 != null )
			{
				friend_data.SetItemProperty( CPartyData.MEMBER.MEMBER_1, sRecv.FRIEND_CHARACTER_CONTAINER_PROPERTY_W3_1[i], CCharacterData.EQUIPMENT.WEAPON, 3 );
			}

			if ( sRecv.FRIEND_CHARACTER_CONTAINER_PROPERTY_W4_1 != null )
			{
				friend_data.SetItemProperty( CPartyData.MEMBER.MEMBER_1, sRecv.FRIEND_CHARACTER_CONTAINER_PROPERTY_W4_1[i], CCharacterData.EQUIPMENT.WEAPON, 4 );
			}

			if ( sRecv.FRIEND_CHARACTER_CONTAINER_LIMITBREAK_W_1 != null )
			{
				friend_data.SetLimitBreak( CPartyData.MEMBER.MEMBER_1, sRecv.FRIEND_CHARACTER_CONTAINER_LIMITBREAK_W_1[i], CCharacterData.EQUIPMENT.WEAPON );
			}

			if ( sRecv.FRIEND_CHARACTER_CONTAINER_PROPERTY_P0_1 != null )
			{
				friend_data.SetItemProperty( CPartyData.MEMBER.MEMBER_1, sRecv.FRIEND_CHARACTER_CONTAINER_PROPERTY_P0_1[i], CCharacterData.EQUIPMENT.PROTECTOR, 0 );
			}

			if ( sRecv.FRIEND_CHARACTER_CONTAINER_PROPERTY_P1_1 != null )
			{
				friend_data.SetItemProperty( CPartyData.MEMBER.MEMBER_1, sRecv.FRIEND_CHARACTER_CONTAINER_PROPERTY_P1_1[i], CCharacterData.EQUIPMENT.PROTECTOR, 1 );
			}

			if ( sRecv.FRIEND_CHARACTER_CONTAINER_PROPERTY_P2_1 != null )
			{
				friend_data.SetItemProperty( CPartyData.MEMBER.MEMBER_1, sRecv.FRIEND_CHARACTER_CONTAINER_PROPERTY_P2_1[i], CCharacterData.EQUIPMENT.PROTECTOR, 2 );
			}

			if ( sRecv.FRIEND_CHARACTER_CONTAINER_PROPERTY_P3_1 != null )
			{
				friend_data.SetItemProperty( CPartyData.MEMBER.MEMBER_1, sRecv.FRIEND_CHARACTER_CONTAINER_PROPERTY_P3_1[i], CCharacterData.EQUIPMENT.PROTECTOR, 3 );
			}

			if ( sRecv.FRIEND_CHARACTER_CONTAINER_PROPERTY_P4_1 != null )
			{
				friend_data.SetItemProperty( CPartyData.MEMBER.MEMBER_1, sRecv.FRIEND_CHARACTER_CONTAINER_PROPERTY_P4_1[i], CCharacterData.EQUIPMENT.PROTECTOR, 4 );
			}

			if ( sRecv.FRIEND_CHARACTER_CONTAINER_LIMITBREAK_P_1 != null )
			{
				friend_data.SetLimitBreak( CPartyData.MEMBER.MEMBER_1, sRecv.FRIEND_CHARACTER_CONTAINER_LIMITBREAK_P_1[i], CCharacterData.EQUIPMENT.PROTECTOR );
			}

			if ( sRecv.FRIEND_CHARACTER_CONTAINER_PROPERTY_A0_1 != null )
			{
				friend_data.SetItemProperty( CPartyData.MEMBER.MEMBER_1, sRecv.FRIEND_CHARACTER_CONTAINER_PROPERTY_A0_1[i], CCharacterData.EQUIPMENT.ACCESSORY, 0 );
			}

			if ( sRecv.FRIEND_CHARACTER_CONTAINER_PROPERTY_A1_1 != null )
			{
				friend_data.SetItemProperty( CPartyData.MEMBER.MEMBER_1, sRecv.FRIEND_CHARACTER_CONTAINER_PROPERTY_A1_1[i], CCharacterData.EQUIPMENT.ACCESSORY, 1 );
			}

			if ( sRecv.FRIEND_CHARACTER_CONTAINER_PROPERTY_A2_1 != null )
			{
				friend_data.SetItemProperty( CPartyData.MEMBER.MEMBER_1, sRecv.FRIEND_CHARACTER_CONTAINER_PROPERTY_A2_1[i], CCharacterData.EQUIPMENT.ACCESSORY, 2 );
			}

			if ( sRecv.FRIEND_CHARACTER_CONTAINER_PROPERTY_A3_1 != null )
			{
				friend_data.SetItemProperty( CPartyData.MEMBER.MEMBER_1, sRecv.FRIEND_CHARACTER_CONTAINER_PROPERTY_A3_1[i], CCharacterData.EQUIPMENT.ACCESSORY, 3 );
			}

			if ( sRecv.FRIEND_CHARACTER_CONTAINER_PROPERTY_A4_1 != null )
			{
				friend_data.SetItemProperty( CPartyData.MEMBER.MEMBER_1, sRecv.FRIEND_CHARACTER_CONTAINER_PROPERTY_A4_1[i], CCharacterData.EQUIPMENT.ACCESSORY, 4 );
			}

			if ( sRecv.FRIEND_CHARACTER_CONTAINER_LIMITBREAK_A_1 != null )
			{
				friend_data.SetLimitBreak( CPartyData.MEMBER.MEMBER_1, sRecv.FRIEND_CHARACTER_CONTAINER_LIMITBREAK_A_1[i], CCharacterData.EQUIPMENT.ACCESSORY );
			}

            if (sRecv.FRIEND_CHARACTER_CHARACTER_ID_1 != null)
            {
                friend_data.SetCostumeID(CPartyData.MEMBER.MEMBER_1, sRecv.FRIEND_CHARACTER_COSTUME_ID_1[i]);
            }

			// The third party member's block follows the same layout and independent null checks
			// as the second member's block above.
			if ( sRecv.FRIEND_CHARACTER_CHARACTER_ID_2 != null )
			{
				friend_data.SetCharacterID( CPartyData.MEMBER.MEMBER_2, sRecv.FRIEND_CHARACTER_CHARACTER_ID_2[i] );
			}

			if ( sRecv.FRIEND_CHARACTER_LEVEL_2 != null )
			{
				friend_data.SetLevel( CPartyData.MEMBER.MEMBER_2, sRecv.FRIEND_CHARACTER_LEVEL_2[i] );
			}

			if ( sRecv.FRIEND_CHARACTER_CONTAINER_ITEM_ID_W_2 != null )
			{
				friend_data.SetItemID( CPartyData.MEMBER.MEMBER_2, sRecv.FRIEND_CHARACTER_CONTAINER_ITEM_ID_W_2[i], CCharacterData.EQUIPMENT.WEAPON );
			}

			if ( sRecv.FRIEND_CHARACTER_CONTAINER_ITEM_ID_P_2 != null )
			{
				friend_data.SetItemID( CPartyData.MEMBER.MEMBER_2, sRecv.FRIEND_CHARACTER_CONTAINER_ITEM_ID_P_2[i], CCharacterData.EQUIPMENT.PROTECTOR );
			}

			if ( sRecv.FRIEND_CHARACTER_CONTAINER_ITEM_ID_A_2 != null )
			{
				friend_data.SetItemID( CPartyData.MEMBER.MEMBER_2, sRecv.FRIEND_CHARACTER_CONTAINER_ITEM_ID_A_2[i], CCharacterData.EQUIPMENT.ACCESSORY );
			}

			if ( sRecv.FRIEND_CHARACTER_CONTAINER_LEVEL_W_2 != null )
			{
				friend_data.SetItemLevel( CPartyData.MEMBER.MEMBER_2, sRecv.FRIEND_CHARACTER_CONTAINER_LEVEL_W_2[i], CCharacterData.EQUIPMENT.WEAPON );
			}

			if ( sRecv.FRIEND_CHARACTER_CONTAINER_LEVEL_P_2 != null )
			{
				friend_data.SetItemLevel( CPartyData.MEMBER.MEMBER_2, sRecv.FRIEND_CHARACTER_CONTAINER_LEVEL_P_2[i], CCharacterData.EQUIPMENT.PROTECTOR );
			}

			if ( sRecv.FRIEND_CHARACTER_CONTAINER_LEVEL_A_2 != null )
			{
				friend_data.SetItemLevel( CPartyData.MEMBER.MEMBER_2, sRecv.FRIEND_CHARACTER_CONTAINER_LEVEL_A_2[i], CCharacterData.EQUIPMENT.ACCESSORY );
			}

			if ( sRecv.FRIEND_CHARACTER_CONTAINER_EXP_W_2 != null )
			{
				friend_data.SetItemExp( CPartyData.MEMBER.MEMBER_2, sRecv.FRIEND_CHARACTER_CONTAINER_EXP_W_2[i], CCharacterData.EQUIPMENT.WEAPON );
			}

			if ( sRecv.FRIEND_CHARACTER_CONTAINER_EXP_P_2 != null )
			{
				friend_data.SetItemExp( CPartyData.MEMBER.MEMBER_2, sRecv.FRIEND_CHARACTER_CONTAINER_EXP_P_2[i], CCharacterData.EQUIPMENT.PROTECTOR );
			}

			if ( sRecv.FRIEND_CHARACTER_CONTAINER_EXP_A_2 != null )
			{
				friend_data.SetItemExp( CPartyData.MEMBER.MEMBER_2, sRecv.FRIEND_CHARACTER_CONTAINER_EXP_A_2[i], CCharacterData.EQUIPMENT.ACCESSORY );
			}

			if ( sRecv.FRIEND_CHARACTER_CONTAINER_PROPERTY_W0_2 != null )
			{
				friend_data.SetItemProperty( CPartyData.MEMBER.MEMBER_2, sRecv.FRIEND_CHARACTER_CONTAINER_PROPERTY_W0_2[i], CCharacterData.EQUIPMENT.WEAPON, 0 );
			}

			if ( sRecv.FRIEND_CHARACTER_CONTAINER_PROPERTY_W1_2 != null )
			{
				friend_data.SetItemProperty( CPartyData.MEMBER.MEMBER_2, sRecv.FRIEND_CHARACTER_CONTAINER_PROPERTY_W1_2[i], CCharacterData.EQUIPMENT.WEAPON, 1 );
			}

			if ( sRecv.FRIEND_CHARACTER_CONTAINER_PROPERTY_W2_2 != null )
			{
				friend_data.SetItemProperty( CPartyData.MEMBER.MEMBER_2, sRecv.FRIEND_CHARACTER_CONTAINER_PROPERTY_W2_2[i], CCharacterData.EQUIPMENT.WEAPON, 2 );
			}

			if ( sRecv.FRIEND_CHARACTER_CONTAINER_PROPERTY_W3_2 != null )
			{
				friend_data.SetItemProperty( CPartyData.MEMBER.MEMBER_2, sRecv.FRIEND_CHARACTER_CONTAINER_PROPERTY_W3_2[i], CCharacterData.EQUIPMENT.WEAPON, 3 );
			}

			if ( sRecv.FRIEND_CHARACTER_CONTAINER_PROPERTY_W4_2 != null )
			{
				friend_data.SetItemProperty( CPartyData.MEMBER.MEMBER_2, sRecv.FRIEND_CHARACTER_CONTAINER_PROPERTY_W4_2[i], CCharacterData.EQUIPMENT.WEAPON, 4 );
			}

			if ( sRecv.FRIEND_CHARACTER_CONTAINER_LIMITBREAK_W_2 != null )
			{
				friend_data.SetLimitBreak( CPartyData.MEMBER.MEMBER_2, sRecv.FRIEND_CHARACTER_CONTAINER_LIMITBREAK_W_2[i], CCharacterData.EQUIPMENT.WEAPON );
			}

			if ( sRecv.FRIEND_CHARACTER_CONTAINER_PROPERTY_P0_2 != null )
			{
				friend_data.SetItemProperty( CPartyData.MEMBER.MEMBER_2, sRecv.FRIEND_CHARACTER_CONTAINER_PROPERTY_P0_2[i], CCharacterData.EQUIPMENT.PROTECTOR, 0 );
			}

			if ( sRecv.FRIEND_CHARACTER_CONTAINER_PROPERTY_P1_2 != null )
			{
				friend_data.SetItemProperty( CPartyData.MEMBER.MEMBER_2, sRecv.FRIEND_CHARACTER_CONTAINER_PROPERTY_P1_2[i], CCharacterData.EQUIPMENT.PROTECTOR, 1 );
			}

			if ( sRecv.FRIEND_CHARACTER_CONTAINER_PROPERTY_P2_2 != null )
			{
				friend_data.SetItemProperty( CPartyData.MEMBER.MEMBER_2, sRecv.FRIEND_CHARACTER_CONTAINER_PROPERTY_P2_2[i], CCharacterData.EQUIPMENT.PROTECTOR, 2 );
			}

			if ( sRecv.FRIEND_CHARACTER_CONTAINER_PROPERTY_P3_2 != null )
			{
				friend_data.SetItemProperty( CPartyData.MEMBER.MEMBER_2, sRecv.FRIEND_CHARACTER_CONTAINER_PROPERTY_P3_2[i], CCharacterData.EQUIPMENT.PROTECTOR, 3 );
			}

			if ( sRecv.FRIEND_CHARACTER_CONTAINER_PROPERTY_P4_2 != null )
			{
				friend_data.SetItemProperty( CPartyData.MEMBER.MEMBER_2, sRecv.FRIEND_CHARACTER_CONTAINER_PROPERTY_P4_2[i], CCharacterData.EQUIPMENT.PROTECTOR, 4 );
			}

			if ( sRecv.FRIEND_CHARACTER_CONTAINER_LIMITBREAK_P_2 != null )
			{
				friend_data.SetLimitBreak( CPartyData.MEMBER.MEMBER_2, sRecv.FRIEND_CHARACTER_CONTAINER_LIMITBREAK_P_2[i], CCharacterData.EQUIPMENT.PROTECTOR );
			}

			if ( sRecv.FRIEND_CHARACTER_CONTAINER_PROPERTY_A0_2 != null )
			{
				friend_data.SetItemProperty( CPartyData.MEMBER.MEMBER_2, sRecv.FRIEND_CHARACTER_CONTAINER_PROPERTY_A0_2[i], CCharacterData.EQUIPMENT.ACCESSORY, 0 );
			}

			if ( sRecv.FRIEND_CHARACTER_CONTAINER_PROPERTY_A1_2 != null )
			{
				friend_data.SetItemProperty( CPartyData.MEMBER.MEMBER_2, sRecv.FRIEND_CHARACTER_CONTAINER_PROPERTY_A1_2[i], CCharacterData.EQUIPMENT.ACCESSORY, 1 );
			}

			if ( sRecv.FRIEND_CHARACTER_CONTAINER_PROPERTY_A2_2 != null )
			{
				friend_data.SetItemProperty( CPartyData.MEMBER.MEMBER_2, sRecv.FRIEND_CHARACTER_CONTAINER_PROPERTY_A2_2[i], CCharacterData.EQUIPMENT.ACCESSORY, 2 );
			}

			if ( sRecv.FRIEND_CHARACTER_CONTAINER_PROPERTY_A3_2 != null )
			{
				friend_data.SetItemProperty( CPartyData.MEMBER.MEMBER_2, sRecv.FRIEND_CHARACTER_CONTAINER_PROPERTY_A3_2[i], CCharacterData.EQUIPMENT.ACCESSORY, 3 );
			}

			if ( sRecv.FRIEND_CHARACTER_CONTAINER_PROPERTY_A4_2 != null )
			{
				friend_data.SetItemProperty( CPartyData.MEMBER.MEMBER_2, sRecv.FRIEND_CHARACTER_CONTAINER_PROPERTY_A4_2[i], CCharacterData.EQUIPMENT.ACCESSORY, 4 );
			}

			if ( sRecv.FRIEND_CHARACTER_CONTAINER_LIMITBREAK_A_2 != null )
			{
				friend_data.SetLimitBreak( CPartyData.MEMBER.MEMBER_2, sRecv.FRIEND_CHARACTER_CONTAINER_LIMITBREAK_A_2[i], CCharacterData.EQUIPMENT.ACCESSORY );
			}

			if ( sRecv.FRIEND_CHARACTER_CHARACTER_ID_2 != null )
			{
				friend_data.SetCostumeID( CPartyData.MEMBER.MEMBER_2, sRecv.FRIEND_CHARACTER_COSTUME_ID_2[i] );
			}

			// Per-friend statistics follow, each optional and set only when its array is present.
			if ( sRecv.FRIEND_LIST_CHALLENGE_CLEAR_NUM != null )
			{
				friend_data.SetChallengeClearNum( sRecv.FRIEND_LIST_CHALLENGE_CLEAR_NUM[i] );
			}

			if ( sRecv.FRIEND_LIST_ITEM_NUM != null )
			{
				friend_data.SetItemNum( sRecv.FRIEND_LIST_ITEM_NUM[i] );
			}

			if ( sRecv.FRIEND_LIST_EVENT_NUM != null )
			{
				friend_data.SetEventNum( sRecv.FRIEND_LIST_EVENT_NUM[i] );
			}

			if ( sRecv.FRIEND_LIST_DRESSUP_NUM != null )
			{
				friend_data.SetDressUpNum( sRecv.FRIEND_LIST_DRESSUP_NUM[i] );
			}

			// Skill counts are kept per grade, SSS through C, in six separate arrays that may each
			// be absent independently.
			if ( sRecv.FRIEND_LIST_SKILL_NUM_SSS != null )
			{
				friend_data.SetSkillNumSSS( sRecv.FRIEND_LIST_SKILL_NUM_SSS[i] );
			}

			if ( sRecv.FRIEND_LIST_SKILL_NUM_SS != null )
			{
				friend_data.SetSkillNumSS( sRecv.FRIEND_LIST_SKILL_NUM_SS[i] );
			}

			if ( sRecv.FRIEND_LIST_SKILL_NUM_S != null )
			{
				friend_data.SetSkillNumS( sRecv.FRIEND_LIST_SKILL_NUM_S[i] );
			}

			if ( sRecv.FRIEND_LIST_SKILL_NUM_A != null )
			{
				friend_data.SetSkillNumA( sRecv.FRIEND_LIST_SKILL_NUM_A[i] );
			}

			if ( sRecv.FRIEND_LIST_SKILL_NUM_B != null )
			{
				friend_data.SetSkillNumB( sRecv.FRIEND_LIST_SKILL_NUM_B[i] );
			}

			if ( sRecv.FRIEND_LIST_SKILL_NUM_C != null )
			{
				friend_data.SetSkillNumC( sRecv.FRIEND_LIST_SKILL_NUM_C[i] );
			}

			if ( sRecv.FRIEND_LIST_LAST_MAIN_QUEST != null )
			{
				friend_data.SetLastMainQuest( sRecv.FRIEND_LIST_LAST_MAIN_QUEST[i] );
			}

			// Ranking and ranking group are set independently, so a response can carry one without
			// the other.
			if ( sRecv.FRIEND_LIST_RANKING != null )
			{
				friend_data.SetRanking( sRecv.FRIEND_LIST_RANKING[i] );
			}

			if ( sRecv.FRIEND_LIST_RANKING_GROUP != null )
			{
				friend_data.SetRankingGroup( sRecv.FRIEND_LIST_RANKING_GROUP[i] );
			}

			// The playing request ID is optional like the statistics above; when the array is null
			// the record keeps its existing value.
			if ( sRecv.FRIEND_LIST_PLAYING_REQUEST_ID != null )
			{
				friend_data.SetPlayingRequestID( sRecv.FRIEND_LIST_PLAYING_REQUEST_ID[i] );
			}

            // Only the date part of the registration time is kept; month (1–12) and day (1–31)
            // always fit in a byte, and the time of day is discarded.
            friend_data.SetRegistTime	( timeRegist.Year,
                                          (byte)( timeRegist.Month ),
				                          (byte)( timeRegist.Day ) );

            // The intValue of fixed parameter 19 is used as the upper bound, in seconds, for the
            // stored login time; this lookup is repeated for every friend.
            CFixedParameterData param = CGameData.GetFixedParameterData( 19 );
            int tempLoginTime = param.intValue;

            // Clamp to the cap: with a cap of 86400 and an elapsed span of 3600.7 seconds, the
            // cast truncates and stores 3600; an elapsed span of 200000 seconds stores 86400. A
            // negative span, where the login time is later than the server time, is below the cap
            // and passes through as a negative number.
            if( timeLoginDifference.TotalSeconds < param.intValue )
            {
                tempLoginTime = (int)timeLoginDifference.TotalSeconds;
            }


            friend_data.SetLoginTime( tempLoginTime );
            // Friend count and capacity are read without a null check, so both arrays are required
            // alongside the core fields.
            friend_data.SetfFriendCount( sRecv.FRIEND_LIST_COUNT[ i ] );
            friend_data.SetfFriendCapacity( sRecv.FRIEND_LIST_CAPACITY[ i ] );

			// Exactly one status flag is set for states 0, 1 and 2; any other value leaves every
			// flag untouched. The approval time is read only for state 2, so
			// FRIEND_LIST_APPROVAL_TIME is indexed only for entries that are already friends and
			// is stored as a sort key rather than a DateTime.
			switch ( sRecv.FRIEND_LIST_STATE[i] )
			{
				//申請された
				case 0:
					friend_data.SetState( CFriendData.E_STATUS_FLAG.BE_REQUESTED, true );
					break;

				//申請した
				case 1:
					friend_data.SetState( CFriendData.E_STATUS_FLAG.REQUEST, true );
					break;

				//フレンド
				case 2:
					friend_data.SetState( CFriendData.E_STATUS_FLAG.FRIEND, true );
					friend_data.SetApprovalTime( STimeStamp.GetSortKeyTime( sRecv.FRIEND_LIST_APPROVAL_TIME[ i ] ) );
					break;

				default:
					break;
			}		

            // The entry is appended only after every field is set, so the list never holds a
            // half-filled record unless an exception interrupts the loop.
            Add( friend_data );
        }
    }

	/// <summary>
	/// Appends without any duplicate check; adding a record with an existing friend ID produces two
	/// entries.
	/// </summary>
	public void Add( CFriendData data )
	{
        m_list.Add( data );
	}

    /// <summary>
    /// Empties the existing list instance rather than replacing it, so references obtained earlier
    /// through LIST stay valid and see the now empty list.
    /// </summary>
    public void Clear()
    {
        m_list.Clear();
    }

    /// <summary>
    /// Later entries shift down one place after removal; an index outside 0 to Count()-1 throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    public void RemoveAt( int index )
    {
        m_list.RemoveAt( index );
    }

	/// <summary>
	/// Returns the number of entries currently held, reflecting any changes made through LIST, Add,
	/// RemoveAt or Clear.
	/// </summary>
	public int Count()
	{
		return m_list.Count;
	}
}
