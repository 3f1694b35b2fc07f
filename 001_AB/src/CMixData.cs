/*
 * Holds the state of one mix slot: pot kind, mix state, recipe, start time, quality, five property
 * values, a result ID and the number of items made. The slot's mixID is set by the constructor,
 * Init, Copy or SetMixID, and Clear never resets it, so clearing empties a slot without changing
 * which slot it is. The property array is created once with NUM_MIX_PROPERTY elements and
 * afterwards only overwritten in place. Copy relies on this when it walks the array's length.
 */
using UnityEngine;
using System;

[Serializable]
public class CMixData
{
	// 調合プロパティ数
	public const int NUM_MIX_PROPERTY = 5;

	// 調合持ち位置ID
	// 8bit
	// 読み取り：○
	// 書き込み：×
	private byte mixID;
	// 調合に使用する釜の種類
	// 8bit
	// 読み取り：○
	// 書き込み：○
	private byte potKind;
	// 調合持ち位置の状態
	// 読み取り：○
	// 書き込み：○
	private DefsFixEnum.E_FIX_DEFS_MIX_STATE state;
	// レシピ ID
	// 16bit
	// 読み取り：○
	// 書き込み：○
	private ushort recipeID;
	// 調合開始日時
	// 64bit
	// 読み取り：○
	// 書き込み：○
	private DateTime startDateTime;
	// 調合品質
	// 読み取り：○
	// 書き込み：○
	private byte quality;
	// 調合プロパティ
	// 16bit
	// 読み取り：○
	// 書き込み：○
	private ushort[] aProperty;
	// 調合結果に対応した ID
	// 読み取り：○
	// 書き込み：○
	private byte costumeID;
	// 調合数（同時に作られたアイテム数）
	// 読み取り：○
	// 書き込み：○
	private byte num;	// 調合はない場合は 0

	public CMixData()
	{
		mixID = 0;
		aProperty = new ushort[NUM_MIX_PROPERTY];

		// データを消去
		Clear();
	}
	public void Init( byte _mixID, byte _potKind, DefsFixEnum.E_FIX_DEFS_MIX_STATE _state, ushort _recipeID, DateTime _startDateTime, byte _quality, ushort[] _property, byte _costumeID, byte _num )
	{
		mixID = _mixID;
		potKind = _potKind;
		state = _state;
		recipeID = _recipeID;
		startDateTime = _startDateTime;
		quality = _quality;
		for ( int i = 0; i < _property.Length; i++ )
		{
			// Elements beyond NUM_MIX_PROPERTY trigger the assert and are dropped. A shorter
			// _property leaves the remaining entries at their previous values, which are 0 after
			// construction.
			if ( i >= aProperty.Length ) { Global.Assert( false ); break; }

			aProperty[i] = _property[i];
		}
		costumeID = _costumeID;
		num = _num;
	}
	// データを消去
	public void Clear()
	{
		potKind = 0;
		// ABSENCE is the state that a cleared slot, or a default slot built by CMixList, reports.
		state = DefsFixEnum.E_FIX_DEFS_MIX_STATE.ABSENCE;
		recipeID = 0;
		startDateTime = STimeStamp.INVALID_DATE_TIME;
		quality = 0;
		for ( int i = 0; i < aProperty.Length; i++ )
		{
			aProperty[i] = 0;
		}
		costumeID = 0;
		// num stays 0 when no mix has taken place, as the field's rule states.
		num = 0;
	}

	// 指定データをコピー
	public void Copy( CMixData data )
	{
		mixID = data.mixID;
		potKind = data.potKind;
		state = data.state;
		recipeID = data.recipeID;
		startDateTime = data.startDateTime;
		quality = data.quality;
		for ( int i = 0; i < aProperty.Length; i++ )
		{
			aProperty[i] = data.aProperty[i];
		}
		costumeID = data.costumeID;
		num = data.num;
	}

	// 調合持ち位置のIDを取得
	public byte GetMixID()
	{
		return mixID;
	}
	public void SetMixID( byte _mixID )
	{
		mixID = _mixID;
	}
	// 釜の種類関連
	public byte GetPotKind()
	{
		return potKind;
	}
	public void SetPotKind( byte _potKind )
	{
		potKind = _potKind;
	}
	// 調合状態ステータス関連
	public DefsFixEnum.E_FIX_DEFS_MIX_STATE GetState()
	{
		return state;
	}
	public void SetState( DefsFixEnum.E_FIX_DEFS_MIX_STATE _state )
	{
		// 指定した状態が不正
		if ( !IsValidState( _state ) )
		{
			Global.Assert( false );
			return;
		}

		// 指定した値を設定
		state = _state;
	}
	// 指定した状態が有効か判定
	public static bool IsValidState( DefsFixEnum.E_FIX_DEFS_MIX_STATE _state )
	{
		// Accepts only the enum values 0 through 2. Any value cast from a negative integer or from
		// 3 or more fails.
		return ( ( 0 <= (int)_state ) && ( (int)_state < 3 ) );
	}
	// レシピ ID関連
	public ushort GetRecipeID()
	{
		return recipeID;
	}
	public void SetRecipeID( ushort _recipeID )
	{
		recipeID = _recipeID;
	}
	// 調合開始日時関連
	public DateTime GetStartDateTime()
	{
		return startDateTime;
	}
	public void SetStartDateTime( DateTime _startDateTime )
	{
		startDateTime = _startDateTime;
	}
	// 調合品質関連
	public byte GetQuality()
	{
		return quality;
	}
	public void SetQuality( byte _quality )
	{
		quality = _quality;
	}
	// 調合プロパティ関連
	public ushort[] GetProperty()
	{
		// Returns the internal array itself, so writing through it changes this slot's properties.
		return aProperty;
	}
	public ushort GetProperty( int _propertyID )
	{
		// 指定したプロパティIDが不正
		if ( ( _propertyID < 0 ) || ( _propertyID >= NUM_MIX_PROPERTY ) )
		{
			Global.Assert( false );
			return 0;
		}

		return aProperty[_propertyID];
	}
	public void SetProperty( ushort[] _property )
	{
		// サイズが違う（指定したサイズ分が取得できない）
		if ( _property.Length != NUM_MIX_PROPERTY )
		{
			// An array of the wrong length is rejected as a whole, so no property changes.
			Global.Assert( false );
			return;
		}

		// Each element goes through the range-checked single-value overload.
		for ( int i = 0; i < _property.Length; i++ )
		{
			SetProperty( _property[i], i );
		}
	}
	public void SetProperty( ushort _property, int _propertyID )
	{
		// 指定したプロパティIDが不正
		if ( ( _propertyID < 0 ) || ( _propertyID >= NUM_MIX_PROPERTY ) )
		{
			Global.Assert( false );
			return;
		}

		// 指定した値を設定
		aProperty[_propertyID] = _property;
	}
	// 調合結果ID関連
	public byte GetCostumeID()
	{
		return costumeID;
	}
	public void SetCostumeID( byte _costumeID )
	{
		costumeID = _costumeID;
	}
	// 調合数関連
	public byte GetNum()
	{
		return num;
	}
	public void SetNum( byte _num )
	{
		num = _num;
	}
}
