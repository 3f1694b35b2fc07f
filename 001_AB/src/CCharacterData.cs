/*
 * Stores one character's record: an ID, a level, a one-byte flag set, a companionship value, four
 * equipment container IDs and three event points. The constructor allocates the fixed-size arrays
 * and then calls Clear. Clear zeroes level, flags, companionship and event points and marks every
 * equipment slot empty with UInt64.MaxValue, but keeps the ID. Init fills values in and Copy
 * mirrors another record. Every indexed getter and setter checks its index against the enum or
 * constant bound; out of range, it asserts and returns a neutral value or does nothing.
 */
using UnityEngine;
using System;

#region キャラクターデータ
/// キャラクターIDとLvのみ記録
[System.Serializable]
public class CCharacterData
{
	/// <summary>
	/// Gives the slot order inside aEquipmentContainerID, and NUM (4) is the array length.
	/// </summary>
	public enum EQUIPMENT
	{
		WEAPON = 0,	// 武器ID
		PROTECTOR,	// 防具ID
		ACCESSORY,	// アクセサリー
		PARTNER_CHARA,	//パートナーモンスター
		NUM
	};

	/// <summary>
	/// STATE_NUM is the size passed to SFlag and the upper bound for flag and flag-byte indices, so
	/// only index 0 is accepted.
	/// </summary>
	public const int STATE_NUM			= 1;
	public const int STATE_BYTE_NUM		= 1;
	public const int EVENT_POINT_NUM	= 3;	// イベントポイントの数

	/// <summary>キャラクターID(DefsFixEnum.E_FIX_DEFS_PERSON_ID): なしと最初の仲間.</summary>
	public enum CHARACTER_ID
	{
		NONE		= DefsFixEnum.E_FIX_DEFS_PERSON_ID.NONE,
		BEGINNER	= DefsFixEnum.E_FIX_DEFS_PERSON_ID.RORONA,
	}

	/// <summary>フラグID(DefsFixEnum.E_FIX_DEFS_CHARACTER_FLAG_ID): 仲間になっているか.</summary>
	public static class FLAG
	{
		/// <summary>
		/// CHARABASE_FLAG.PARTY below resolves to this same flag ID.
		/// </summary>
		public const int CHECK		= (int)DefsFixEnum.E_FIX_DEFS_CHARACTER_FLAG_ID.JOINED;
	}
	public static class CHARABASE_FLAG
	{
		public const int PARTY		= (int)DefsFixEnum.E_FIX_DEFS_CHARACTER_FLAG_ID.JOINED;
	}

	/// <summary>パーティの空きを埋めるキャラクターと、人形と閻魔のモデルも使うキャラクター(E_FIX_DEFS_PERSON_ID).</summary>
	public enum CID
	{
		CACTUART	= DefsFixEnum.E_FIX_DEFS_PERSON_ID.STEREKE,
		POMVOLGER	= DefsFixEnum.E_FIX_DEFS_PERSON_ID.CUDERIA,
		BAEL		= DefsFixEnum.E_FIX_DEFS_PERSON_ID.ALICE_PVP,
	}

	/// <summary>イベントポイントの種類(DIVEはイベントの切り替えでポイントを消す).</summary>
	public enum EVENT_POINT_TYPE
	{
		NONE = 0,
		DIVE,
	}

	public CCharacterData()
	{
		characterID	= 0;
		flag		= new SFlag( STATE_NUM );
		// The arrays are allocated only here. Clear, Init and Copy overwrite their contents, so
		// the lengths stay 4 and 3.
		aEquipmentContainerID	= new ulong[ (int)CCharacterData.EQUIPMENT.NUM ];
		aEventPoint	= new UInt16[EVENT_POINT_NUM];	// イベントポイント
		Clear();
	}// クリア
	public void Clear()
	{
		level		= 0;
		flag.Clear();
		companionship = 0;
		for( int i = 0 ; i < (int)CCharacterData.EQUIPMENT.NUM ; i ++ ){
			// UInt64.MaxValue marks an empty slot, the same value GetEquipmentContainerID returns
			// for a bad index.
			aEquipmentContainerID[i] = UInt64.MaxValue;
		}
		for( int i = 0 ; i < EVENT_POINT_NUM ; i ++ ){
			aEventPoint[i] = 0;
		}
	}
	public void Init( byte _characterID, byte _level, byte _flag, UInt16 _companionship, ulong[] _equipmentContainerID, UInt16[] _aEventPoint )
	{
		characterID	= _characterID;
		level		= _level;
		// With STATE_NUM at 1, the whole _flag byte is written as byte 0.
		for( int i = 0 ; i < STATE_NUM ; i ++ )
		{	SetByteFlag( i, _flag );	}
		companionship = _companionship;
		// Init does not call Clear. A shorter input leaves the remaining slots unchanged, and a
		// longer one asserts and stops at 4; for example, a 5-element array copies 4 values.
		for( int i = 0 ; i < _equipmentContainerID.Length ; i ++ ){
			if( i >= aEquipmentContainerID.Length ){
				Global.Assert( false );
				break;
			}
			aEquipmentContainerID[i] = _equipmentContainerID[i];
		}
		// The same rule applies to event points, so at most 3 values are copied.
		for( int i = 0 ; i < _aEventPoint.Length ; i ++ ){
			if( i >= aEventPoint.Length ){
				Global.Assert( false );
				break;
			}
			aEventPoint[i] = _aEventPoint[i];
		}
	}
	public void Copy( CCharacterData data )
	{
		characterID	= data.characterID;
		level		= data.level;
		flag		= data.flag;
		companionship = data.companionship;
		// The arrays are copied element by element, so this record keeps its own arrays. Both
		// loops assume data's arrays are at least as long.
		for( int i = 0 ; i < aEquipmentContainerID.Length ; i ++ ){
			aEquipmentContainerID[i] = data.aEquipmentContainerID[i];
		}
		for( int i = 0 ; i < aEventPoint.Length ; i ++ ){
			aEventPoint[i] = data.aEventPoint[i];
		}
	}

	/// <summary>
	/// A character ID of 0 counts as an empty record.
	/// </summary>
	public bool IsValid(){ return !( characterID == 0 ); }

	static public bool IsEquipmentIndexValid( CCharacterData.EQUIPMENT index ){ return ( index >= CCharacterData.EQUIPMENT.WEAPON && index < CCharacterData.EQUIPMENT.NUM ); }


	public byte GetCharacterID(){ return( characterID ); }
	public void SetCharacterID( byte _characterID ){ characterID = _characterID; }

	public byte GetLevel(){ return( level ); }
	public void SetLevel( byte _level ){ this.level = _level; }

	public bool GetFlag( int ID )
	{	if( ID < 0 || ID >= STATE_NUM ){ Global.Assert( false ); return false;}
		return flag.Get( ID );	}
	public void SetFlag( int ID, bool _flag )
	{	if( ID < 0 || ID >= STATE_NUM ){ Global.Assert( false ); return;}
		flag.Set( ID, _flag );	}
	
	public byte GetByteFlag( int _bytepos )
	{	if( _bytepos < 0 || _bytepos >= STATE_NUM ){ Global.Assert( false ); return 0;}
		return flag.GetByte( _bytepos );   }
	public void SetByteFlag( int _bytepos, byte _flag )
	{	if( _bytepos < 0 || _bytepos >= STATE_NUM ){ Global.Assert( false ); return;}
		flag.SetByte( _bytepos, _flag ); }
	
	public UInt16 GetCompanionship(){ return companionship; }
	public void SetCompanionship( UInt16 _companionship ){ companionship = _companionship; }

	// 装備
	public ulong[] GetEquipmentContainerID() {
		// Returns the internal array itself, so writes through it change this record with no index
		// check.
		return aEquipmentContainerID;
	}
	public ulong GetEquipmentContainerID( CCharacterData.EQUIPMENT _equipmentID )
	{
		if( !IsEquipmentIndexValid( _equipmentID ) ){
			Global.Assert( false );
			return UInt64.MaxValue;
		}
		return aEquipmentContainerID[(int)_equipmentID];
	}

	public void SetEquipmentContainerID( ulong[] _equipmentContainerID )
	{
		// The whole-array setter requires exactly 4 entries, unlike Init, which accepts shorter
		// arrays. Any other length asserts and changes nothing.
		if( _equipmentContainerID.Length != (int)EQUIPMENT.NUM ){
			Global.Assert( false );
			return;
		}
		for( int i = 0; i < _equipmentContainerID.Length; i++ ){
			SetEquipmentContainerID( ( _equipmentContainerID[i] ), (EQUIPMENT)i );
		}
	}

	public void SetEquipmentContainerID( ulong _equipmentContainerID, CCharacterData.EQUIPMENT _equipmentID )
	{
		if( !IsEquipmentIndexValid( _equipmentID ) ){
			Global.Assert( false );
			return;
		}
		aEquipmentContainerID[(int)_equipmentID] = _equipmentContainerID;
	}
	
	public ulong GetWeapon() { return ( GetEquipmentContainerID( EQUIPMENT.WEAPON ) ); }
	public void SetWeapon( ulong _weapon ) { SetEquipmentContainerID( _weapon, EQUIPMENT.WEAPON ); }
	public ulong GetProtector() { return ( GetEquipmentContainerID( EQUIPMENT.PROTECTOR ) ); }
	public void SetProtector( ulong _protector ) { SetEquipmentContainerID( _protector, EQUIPMENT.PROTECTOR ); }
	public ulong GetAccessory() { return ( GetEquipmentContainerID( EQUIPMENT.ACCESSORY ) ); }
	public void SetAccessory( ulong _accessory ) { SetEquipmentContainerID( _accessory, EQUIPMENT.ACCESSORY ); }
	public ulong GetPartnerChara() { return ( GetEquipmentContainerID( EQUIPMENT.PARTNER_CHARA ) ); }
	public void SetPartnerChara( ulong _partnerchara ) { SetEquipmentContainerID( _partnerchara, EQUIPMENT.PARTNER_CHARA ); }

	/// <summary>
	/// Performs the same test as IsEquipmentIndexValid.
	/// </summary>
	static public bool IsValidState( EQUIPMENT _equipment ){ return( _equipment >= EQUIPMENT.WEAPON && _equipment < EQUIPMENT.NUM ); }



	// イベントポイント
	static public bool IsEventPointIndexValid( int index ){ return ( index >= 0 && index < EVENT_POINT_NUM ); }

	public UInt16[] GetEventPoint()
	{
		// Returns the internal array, so changes through it bypass IsEventPointIndexValid.
		return aEventPoint;
	}

	public UInt16 GetEventPoint( int _eventPointIndex )
	{
		if( !IsEventPointIndexValid( _eventPointIndex ) ){
			Global.Assert( false );
			return ( (UInt16)0 );
		}
		return aEventPoint[_eventPointIndex];
	}

	public void SetEventPoint( UInt16[] _aEventPoint )
	{
		// Requires exactly 3 entries. Any other length asserts and leaves every event point
		// unchanged.
		if( _aEventPoint.Length != EVENT_POINT_NUM ){
			Global.Assert( false );
			return;
		}
		for( int i = 0 ; i < _aEventPoint.Length ; i ++ ){
			SetEventPoint( _aEventPoint[i], i );
		}
	}

	public void SetEventPoint( UInt16 _eventPoint, int _eventPointID )
	{
		if( !IsEventPointIndexValid( _eventPointID ) ){
			Global.Assert( false );
			return;
		}
		aEventPoint[_eventPointID] = _eventPoint;
	}

	byte characterID;
	byte level;
	SFlag flag;
	UInt16 companionship;
	ulong[] aEquipmentContainerID;
	UInt16[] aEventPoint;
}


#endregion
