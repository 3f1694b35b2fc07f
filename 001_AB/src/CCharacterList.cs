/*
 * Builds the in-memory character roster from a server character snapshot, with exactly one
 * CCharacterData per fixed character index so that a character's list position equals its ID. Init
 * walks every fixed index, looks up that ID in the parallel arrays of S_UT_CHARACTER_CORE and, for
 * a match, fills the entry from those arrays. The partner slot is not taken from the snapshot but
 * from the locally saved PARTY_EQUIPMENT data, which Init first validates and rewrites. Indices
 * with no server record get a default CCharacterData placeholder. The remaining members are thin
 * wrappers over the internal list.
 */
using System;
using System.Collections.Generic;
/// <summary>
/// キャラクター一覧
/// </summary>
[Serializable]
public class CCharacterList 
{
	/// <summary>
	/// Constructor.
	/// </summary>
	public CCharacterList()
	{
		m_list = new List<CCharacterData>();
	}

	/// <summary>
	/// リスト一覧を取得します.
	/// </summary>
	public List<CCharacterData> LIST{ get{ return m_list; } }
	
	// 変数
	// ----------------------------------------
	private List<CCharacterData>	m_list;	// 一覧
	
	// 設定・初期化
	// ----------------------------------------
	/// <summary>
	/// キャラクター一覧を初期化します.
	/// </summary>
	public void Init( S_UT_CHARACTER_CORE utCharacterCore )
	{
		// Clearing first makes a repeated Init rebuild the roster instead of appending a second
		// set of entries.
		Clear();
		int i, j;
		int characterNumData = CGameData.GetFixedCharacterDataNum();
		for( i=0; i<characterNumData; i++ ) 
		{
			// Linear search of the snapshot for character index i; the first matching j wins and
			// any later duplicate of the same ID is ignored.
			bool isFind = false;
			for( j=0; j<utCharacterCore.CHARACTER_ID.Length; j++ ) {
				if( i == utCharacterCore.CHARACTER_ID[j] ) {
					CCharacterData characterData = new CCharacterData();
					// パートナー装備のキャラデータの正当性を確認してから初期化する
					ulong partnerID = ulong.MaxValue;
					// Save data is keyed by character index. When nothing is saved (null),
					// partnerID stays ulong.MaxValue, which marks an empty partner slot.
					CCharacterData savePartyEquipmentData = CGameData.LoadGameData<CCharacterData>( CGameData.SAVE_DATA_TYPE.PARTY_EQUIPMENT, i );
					if( savePartyEquipmentData != null ) {
						partnerID = savePartyEquipmentData.GetEquipmentContainerID( CCharacterData.EQUIPMENT.PARTNER_CHARA );
						// A partner is kept only if its container still exists and its item is a
						// PARTNER_CHARA item for this character or for character 35. Any other
						// value is reset to MaxValue and written back to the save data at once.
						if( partnerID != ulong.MaxValue ) {
							CContainerData partnerContainerData = CGameData.GetContainerData( partnerID );
							if( CGameData.GetContainerData( partnerID ) == null ) {
								// 存在しない
								partnerID = ulong.MaxValue;
								savePartyEquipmentData.SetEquipmentContainerID( partnerID, CCharacterData.EQUIPMENT.PARTNER_CHARA );
								CGameData.SaveGameData<CCharacterData>( savePartyEquipmentData, CGameData.SAVE_DATA_TYPE.PARTY_EQUIPMENT, i );
							} else {
								// 存在した場合はアイテムのマスターデータを取得
								CFixedItemData itemData = CGameData.GetFixedItemData( partnerContainerData.GetItemID() );
								// パートナー可能種別かキャラIDが違うか
								if( itemData.category != CFixedItemData.ITEM_CATEGORY_TAG.PARTNER_CHARA || (itemData.character != i && itemData.character != 35) ) {
									// Example: a partner item tagged for character 3 but found on
									// character 5 fails the character check, so character 5's
									// partner slot is emptied and saved.
									partnerID = ulong.MaxValue;
									savePartyEquipmentData.SetEquipmentContainerID( partnerID, CCharacterData.EQUIPMENT.PARTNER_CHARA );
									CGameData.SaveGameData<CCharacterData>( savePartyEquipmentData, CGameData.SAVE_DATA_TYPE.PARTY_EQUIPMENT, i );
								}
							}
						}
						// パートナーコンテナIDが入っていたら、データの呼び出しを行えばいい。
						if( partnerID != ulong.MaxValue ) {
							// 他キャラで上記のパートナーを利用している場合はすべて除外する（１つのコンテナを2人で装備してるのは何かの不具合が起きている場合が考えられる）
							for( int gameProgressCharacterLoop = i + 1; gameProgressCharacterLoop < characterNumData; gameProgressCharacterLoop++ ) {
								// The scan covers only indices above i, so the lowest-numbered
								// character keeps a shared partner. Because each clear is saved
								// immediately, the later outer-loop passes for those characters
								// load the already-cleared value.
								CCharacterData checkPartyEquipmentData = CGameData.LoadGameData<CCharacterData>( CGameData.SAVE_DATA_TYPE.PARTY_EQUIPMENT, gameProgressCharacterLoop );
								if( checkPartyEquipmentData == null ) {
									continue;
								}
								if( partnerID == checkPartyEquipmentData.GetEquipmentContainerID( CCharacterData.EQUIPMENT.PARTNER_CHARA ) ) {
									checkPartyEquipmentData.SetEquipmentContainerID( ulong.MaxValue, CCharacterData.EQUIPMENT.PARTNER_CHARA );
									CGameData.SaveGameData<CCharacterData>( checkPartyEquipmentData, CGameData.SAVE_DATA_TYPE.PARTY_EQUIPMENT, gameProgressCharacterLoop );
								}
							}
						}

					}
					// 初期化
					ulong[] equipment = new ulong[]{
						ulong.Parse( utCharacterCore.WEAPON[j] ),
						ulong.Parse( utCharacterCore.PROTECTOR[j] ),
						ulong.Parse( utCharacterCore.ACCESSORY[j] ),
						partnerID
					};
					// A missing EVENT_POINT array yields 0 for that point instead of failing.
					ushort[] eventPoint = new ushort[]{
						( utCharacterCore.EVENT_POINT_0 != null ) ? utCharacterCore.EVENT_POINT_0[j] : ( ushort ) 0,
						( utCharacterCore.EVENT_POINT_1 != null ) ? utCharacterCore.EVENT_POINT_1[j] : ( ushort ) 0,
						( utCharacterCore.EVENT_POINT_2 != null ) ? utCharacterCore.EVENT_POINT_2[j] : ( ushort ) 0
					};
					// Equipment order is weapon, protector, accessory, partner. The first three
					// come from the snapshot's strings through ulong.Parse, which throws on
					// non-numeric text; the fourth is the validated partnerID.
					characterData.Init( 
						utCharacterCore.CHARACTER_ID[j],
						utCharacterCore.LEVEL[j],
						utCharacterCore.FLAG[j],
						utCharacterCore.COMPANIONSHIP[j],
						equipment,
						eventPoint
					);
					Add( characterData );
					isFind = true;
					break;
				}
			}
			// A placeholder keeps the index-to-ID alignment for characters that have no server
			// record.
			if( !isFind ) {
				CCharacterData characterData = new CCharacterData();
				Add( characterData );
			}
		}
	}
	
	// リスト操作
	// ----------------------------------------
	/// <summary>
	/// 一覧の末尾にキャラクターデータを追加します.
	/// </summary>
	/// <param name='data'>
	/// キャラクターデータ.
	/// </param>
	public void Add( CCharacterData data )
	{
		m_list.Add( data );
	}
	
	/// <summary>
	/// 一覧を全消去します.
	/// </summary>
	public void Clear()
	{
		m_list.Clear();
	}
	
	/// <summary>
	/// 指定インデックスのキャラクターデータを削除する.
	/// </summary>
	/// <param name='index'>
	/// 指定インデックス.
	/// </param>
	public void RemoveAt( int index )
	{
		m_list.RemoveAt( index );
	}
	
	/// <summary>
	/// キャラクターデータの個数を取得します.
	/// </summary>
	/// <returns>
	/// キャラクターデータの個数.
	/// </returns>
	public int Count()
	{
		return m_list.Count;
	}
	
	//ソート絞込みのenum.
	public enum E_FILTER
	{
		ALL,	// 特になし
	}
	
	public enum E_SORTING
	{
		LEVEL_DES,
		LEVEL_ASC,
		EXP_DES,
		EXP_ASC,
		CMPN_DES,	// 相性
		CMPN_ASC, // 相性
	}
}
