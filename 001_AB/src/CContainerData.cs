/*
 * Holds one owned item instance: its unique container ID, master item ID, growth values (level,
 * experience, limit break), five property slots, acquire time as a sortable ulong, a favourite
 * flag and a costume ID. Init fills it from server values, Clear zeroes everything except the
 * container ID, and Copy duplicates another instance field by field. Indexed property access is
 * bounds-checked against NUM_CONTAINER_PROPERTY; bad indices raise Global.Assert and are ignored.
 */
using System;
/// <summary>
/// コンテナデータ（所持しているアイテムの個体）
/// 装備、チケット、貴重品
/// 装備品が基本で、装備できない物を貴重品とする予定
/// </summary>
[Serializable]
public class CContainerData
{
	/// <summary>
	/// Fixes the length of aProperty and the valid index range 0 to 4 for every property accessor.
	/// </summary>
	public const int NUM_CONTAINER_PROPERTY = 5;	// プロパティの数

	/// <summary>チュートリアルで一時的に渡すアイテム(アイテムID).</summary>
	public enum TEMPORARY_CONTAINER_ITEM
	{
		TUTORIAL1_Potion1 = 7,	// ヒーリングサルヴ
	}
	public const byte STANDARD_QUALITY = 50;		// 品質５０は標準品質
	public const byte NORMAL_MAX_QUALITY = 100;		// 通常最大品質
	public const byte MAX_QUALITY = 120;			// 最大品質
	
	private ulong		containerID;
	private ushort		itemID;
	private byte		level;
	private uint		experience;
	private byte		limitBreak;
	private ushort[]	aProperty;
	private ulong		acquireTime;
	private bool		favoriteFlag;
	private byte		costumeID;
	
	/// <summary>
	/// Constructor.
	/// </summary>
	public CContainerData()
	{
		// The container ID is set here because Clear deliberately leaves it alone.
		containerID = 0;
		aProperty = new ushort[NUM_CONTAINER_PROPERTY];	
		Clear();
	}

	/// <summary>
	/// Init does not call Clear. It copies at most five property values; a longer array asserts and
	/// drops the rest, and a shorter one leaves the higher slots holding their previous values.
	/// </summary>
	public void Init( ulong _containerID, ushort _itemID, byte _level, uint _experience, byte _limitBreak, ushort[] _property, ulong _acquireTime, bool _favoriteFlag, byte _costumeID )
	{
		containerID = _containerID;
		itemID = _itemID;
		level = _level;
		experience = _experience;
		limitBreak = _limitBreak;
		for( int i = 0; i < _property.Length; i++ ) {
			if( i >= aProperty.Length ) {
				Global.Assert( false );
				break;
			}
			aProperty[ i ] = _property[ i ];
		}
		acquireTime = _acquireTime;
		favoriteFlag = _favoriteFlag;
		costumeID = _costumeID;
	}

	public void Clear()
	{
		itemID = 0;
		level 		= 0;
		experience 	= 0;
		limitBreak 	= 0;
		for( int i = 0; i < aProperty.Length; i++ ) {
			aProperty[ i ] = 0;
		}
		acquireTime 	= 0;
		favoriteFlag	= false;
		costumeID		= 0;
	}

	/// <summary>
	/// Property values are copied element by element into this object's own array, so the two
	/// containers never share one property array.
	/// </summary>
	public void Copy( CContainerData data )
	{
		containerID		= data.containerID;
		itemID 			= data.itemID;
		level 			= data.level;
		experience 		= data.experience;
		limitBreak 		= data.limitBreak;
		for( int i = 0; i < aProperty.Length; i++ ) {
			aProperty[ i ] = data.aProperty[ i ];
		}			
		acquireTime 	= data.acquireTime;
		favoriteFlag	= data.favoriteFlag;
		costumeID		= data.costumeID;
	}
	
	/// <summary>
	/// コンテナIDを取得します.
	/// </summary>
	/// <returns>
	/// コンテナID.
	/// </returns>
	public ulong GetContainerID()
	{
		return containerID;
	}

	public void SetContainerID( ulong _containerID )
	{
		containerID = _containerID;
	}
	
	/// <summary>
	/// アイテムIDを取得します.
	/// </summary>
	/// <returns>
	/// アイテムID.
	/// </returns>
	public ushort GetItemID()
	{
		return itemID;
	}

	public void SetItemID( ushort _itemID )
	{
		itemID = _itemID;
	}
	
	/// <summary>
	/// レベルを取得します.
	/// </summary>
	/// <returns>
	/// レベル.
	/// </returns>
	public byte GetLevel()
	{
		return level;
	}

	public void SetLevel( byte _level )
	{
		level = _level;
	}
	
	/// <summary>
	/// 経験値を取得します.
	/// </summary>
	/// <returns>
	/// 経験値.
	/// </returns>
	public uint GetExperience()
	{
		return experience;
	}

	public void SetExperience( uint _experience )
	{
		experience = _experience;
	}
	
	/// <summary>
	/// リミットブレイク回数を取得します.
	/// </summary>
	/// <returns>
	/// リミットブレイク回数.
	/// </returns>
	public byte GetLimitBreak()
	{
		return limitBreak;
	}

	public void SetLimitBreak( byte _limitBreak )
	{
		limitBreak = _limitBreak;
	}

	/// <summary>
	/// The increment is capped below 0xFF. Example: 253 becomes 254, while 254 stays 254. A value
	/// of 255 set through SetLimitBreak is also left unchanged. The method returns the count after
	/// this step.
	/// </summary>
	public byte IncLimitBreak()
	{
		// オーバーフロー防止
		if( limitBreak < 0xFE ) {
			limitBreak++;
		}
		return limitBreak;
	}

	/// <summary>
	/// プロパティを全て取得します.
	/// </summary>
	/// <returns>
	/// プロパティ.
	/// </returns>
	public ushort[] GetProperty()
	{
		// Returns the internal array itself, so writes through it change this container and bypass
		// the index checks in SetProperty.
		return aProperty;
	}
	
	/// <summary>
	/// プロパティを取得します.
	/// </summary>
	/// <returns>
	/// プロパティ.
	/// </returns>
	public ushort GetProperty( int _propertyID )
	{
		// An out-of-range index asserts and returns 0, which cannot be told apart from a stored 0.
		if ( _propertyID < 0 || _propertyID >= NUM_CONTAINER_PROPERTY ) {
			Global.Assert( false );
			return 0;
		}
		return aProperty[ _propertyID ];
	}

	public void SetProperty( ushort[] _property )
	{
		// The whole-array setter is all or nothing: any length other than five asserts and leaves
		// every slot unchanged.
		if( _property.Length != NUM_CONTAINER_PROPERTY ) {
			Global.Assert( false );
			return;
		}
		for( int i = 0; i < _property.Length; i++ ) {
			SetProperty( _property[ i ], i );
		}
	}

	public void SetProperty( ushort _property, int _propertyID )
	{
		if( _propertyID < 0 || _propertyID >= NUM_CONTAINER_PROPERTY ) {
			Global.Assert( false );
			return;
		}
		aProperty[ _propertyID ] = _property;
	}
	
	/// <summary>
	/// 獲得日時を取得します.
	/// </summary>
	/// <returns>
	/// 獲得日時.
	/// </returns>
	public ulong GetAcquireTime()
	{
		return acquireTime;
	}

	public void SetAcquireTime( ulong _acquireTime )
	{
		acquireTime = _acquireTime;
	}
	
	/// <summary>
	/// お気に入りフラグを取得する.
	/// </summary>
	/// <returns>
	/// フラグ.
	/// </returns>
	public bool IsFavorite()
	{
		return favoriteFlag;
	}

	public void SetFavorite( bool _favoriteFlag )
	{
		favoriteFlag = _favoriteFlag;
	}

	/// <summary>
	/// コスチュームIDを取得する.
	/// </summary>
	/// <returns>
	/// コスチュームID.
	/// </returns>
	public byte GetCostumeID()
	{
		return costumeID;
	}

	public void SetCostumeID( byte _costumeID )
	{
		costumeID = _costumeID;
	}
}
