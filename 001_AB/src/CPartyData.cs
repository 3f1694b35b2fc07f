/*
 * Holds one party: its ID, the three member character IDs, and a 3-by-4 table of equipment IDs per
 * member, where ulong.MaxValue marks an empty slot. Other classes also use the MEMBER enum as the
 * index type for party slots. Its friend value widens the valid range only for
 * IsVirtualMemberIndexValid. The indexed getters and setters check member and equipment indices
 * and raise Global.Assert on bad ones; a failed equipment read returns the empty marker.
 */
using UnityEngine;
using System;

[Serializable]
public class CPartyData
{
	public enum MEMBER	// 他クラスから参照することが多いため、データ直後に定義しておく
	{
		MEMBER_0 = 0,						// パーティメンバーIDを表す定数
		MEMBER_1,							// パーティメンバーIDを表す定数
		MEMBER_2,							// パーティメンバーIDを表す定数

		NUM,								// パーティメンバー配列の要素数

		/// <summary>
		/// MEMBER_FRIEND has the same value as NUM (3), so it lies outside every array in this
		/// class and passes only IsVirtualMemberIndexValid.
		/// </summary>
		MEMBER_FRIEND = NUM,				// パーティメンバーIDを表す定数 ※配列要素数には含めないフレンド用ID

		/// <summary>
		/// NUM_VIRTUAL is 4, one past the friend slot.
		/// </summary>
		NUM_VIRTUAL	= MEMBER_FRIEND + 1,	// フレンドを含めた要素数
	}

	private byte	partyID;
	private	byte[]	aMember;	// パーティメンバー ID
	private ulong[,]	aEquipment;	// パーティメンバーごとの装備ID（空は ulong.MaxValue）

	public CPartyData()
	{
		// パーティIDを設定
		partyID = 0;

		// パーティメンバー初期化
		aMember = new byte[(int)MEMBER.NUM];
		// 装備初期化
		aEquipment = new ulong[(int)MEMBER.NUM, 4];

		// 初期化
		Clear();
	}

	// 初期化
	public void Init
	(
		byte _partyID
		, byte _member0
		, byte _member1
		, byte _member2
		, ulong _weapon0
		, ulong _weapon1
		, ulong _weapon2
		, ulong _protector0
		, ulong _protector1
		, ulong _protector2
		, ulong _accessory0
		, ulong _accessory1
		, ulong _accessory2
	)
	{
		partyID = _partyID;
		aMember[0] = _member0;
		aMember[1] = _member1;
		aMember[2] = _member2;
		aEquipment[0, 0] = _weapon0;
		aEquipment[1, 0] = _weapon1;
		aEquipment[2, 0] = _weapon2;
		aEquipment[0, 1] = _protector0;
		aEquipment[1, 1] = _protector1;
		aEquipment[2, 1] = _protector2;
		aEquipment[0, 2] = _accessory0;
		aEquipment[1, 2] = _accessory1;
		aEquipment[2, 2] = _accessory2;
	}
	// 初期化
	public void Clear()
	{
		// パーティメンバー初期化
		for ( int i = 0; i < (int)MEMBER.NUM; i++ )
		{
			// Clear does not touch partyID. It resets only the members, to 0, and every equipment
			// slot, to the empty marker.
			aMember[i] = 0;

			// 装備初期化
			for ( int j = 0; j < 4; j++ )
			{
				aEquipment[i, j] = ulong.MaxValue;
			}
		}
	}

	// 指定データをコピー
	public void Copy( CPartyData data )
	{
		partyID = data.partyID;
		for ( int i = 0; i < aMember.Length; i++ )
		{
			aMember[i] = data.aMember[i];
		}
		for ( int i = 0; i < (int)MEMBER.NUM; i++ )
		{
			for ( int j = 0; j < 4; j++ )
			{
				aEquipment[i, j] = data.aEquipment[i, j];
			}
		}
	}

	// 指定したパーティーメンバーIDが有効か判定
	public static bool IsMemberIndexValid( MEMBER index )
	{
		// Accepts 0 to 2 only, so MEMBER_FRIEND (3) is rejected here.
		return ( ( MEMBER.MEMBER_0 <= index ) && ( index < MEMBER.NUM ) );
	}

	// 指定したフレンド用パーティーメンバーindexが有効か判定
	public static bool IsVirtualMemberIndexValid( MEMBER index )
	{
		return ( ( MEMBER.MEMBER_0 <= index ) && ( index < MEMBER.NUM_VIRTUAL ) );
	}

	// パーティIDを取得
	public byte GetPartyID()
	{
		return partyID;
	}
	public void SetPartyID( byte _partyID )
	{
		partyID = _partyID;
	}

	// パーティメンバー関連
	public byte[] GetMember()
	{
		// Returns the internal member array itself, so changes made through it affect this party.
		return aMember;
	}
	// 指定したパーティーメンバーを取得
	public byte GetMember( MEMBER _member )
	{
		// 指定したパーティーメンバーindexが不正
		if ( !IsMemberIndexValid( _member ) )
		{
			Global.Assert( false );
			return 0;
		}

		return aMember[(int)_member];
	}
	public void SetMember( byte[] _member )
	{
		// 指定配列数が不正
		if ( _member.Length != (int)MEMBER.NUM )
		{
			// Any length other than three is rejected before any member is written.
			Global.Assert( false );
			return;
		}

		// 指定した値を一括設定
		for ( int i = 0; i < _member.Length; i++ )
		{
			SetMember( _member[i], (MEMBER)i );
		}
	}
	public void SetMember( byte _member, MEMBER _memberID )
	{
		// 指定したパーティーメンバーindexが不正
		if ( !IsMemberIndexValid( _memberID ) )
		{
			Global.Assert( false );
			return;
		}

		aMember[(int)_memberID] = _member;
	}

	// 装備関連
	public ulong[,] GetEquipment()
	{
		return aEquipment;
	}
	// 指定した装備IDを取得
	public ulong GetEquipment( MEMBER _member, CCharacterData.EQUIPMENT _equipment )
	{
		// 指定したパーティーメンバーIDが不正
		if ( !CPartyData.IsMemberIndexValid( _member ) )
		{
			Global.Assert( false );
			return ulong.MaxValue;
		}
		// 指定した装備IDが不正
		if ( !CCharacterData.IsEquipmentIndexValid( _equipment ) )
		{
			Global.Assert( false );
			return ulong.MaxValue;
		}

		// The index order is [member, equipment slot], the same layout Init fills.
		return aEquipment[(int)_member, (int)_equipment];
	}
	public void SetEquipment( ulong _equipment, MEMBER _memberID, CCharacterData.EQUIPMENT _equipmentID )
	{
		// 指定したパーティーメンバーIDが不正
		if ( !CPartyData.IsMemberIndexValid( _memberID ) )
		{
			Global.Assert( false );
			return;
		}
		// 指定した装備IDが不正
		if ( !CCharacterData.IsEquipmentIndexValid( _equipmentID ) )
		{
			Global.Assert( false );
			return;
		}

		aEquipment[(int)_memberID, (int)_equipmentID] = _equipment;
	}
}
