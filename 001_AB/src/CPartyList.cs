/*
 * Builds a fixed list of four CPartyData entries, party IDs 0 to 3, from a received
 * S_UT_PARTY_CORE whose fields are parallel arrays, one element per record. A party with a
 * matching record takes its members and equipment from that record. Any other party stays in the
 * cleared state with only its party ID set. After Init, the list index equals the party ID.
 */
using UnityEngine;
using System;

using System.Collections.Generic;

[Serializable]
public class CPartyList
{
	private List<CPartyData> m_list;
	public List<CPartyData> LIST { get { return m_list; } }

	public CPartyList()
	{
		// コレクションを初期化
		m_list = new List<CPartyData>();
	}

	// 指定した値で初期化
	public void Init( S_UT_PARTY_CORE utPartyCore )
	{
		// リストを消去
		Clear();

		// パーティ数
		int numParty = 4;
		
		for ( int i = 0; i < numParty; i++ )
		{
			// デフォルトデータで初期化されたか
			bool isInitialized = false;

			// 指定値で初期化
			for ( int j = 0; j < utPartyCore.PARTY_ID.Length; j++ )
			{
				// パーティIDが一致
				if ( i == utPartyCore.PARTY_ID[j] )
				{
					// 初期化
					CPartyData partyData = new CPartyData();
					// Equipment IDs arrive as strings and go through ulong.Parse. It throws on
					// text that is not a number or is too large for ulong, so one bad record stops
					// Init partway and leaves the list partly filled.
					partyData.Init
					(
						utPartyCore.PARTY_ID[j]
						, utPartyCore.CHARACTER_0[j]
						, utPartyCore.CHARACTER_1[j]
						, utPartyCore.CHARACTER_2[j]
						, ulong.Parse( utPartyCore.WEAPON_0[j] )
						, ulong.Parse( utPartyCore.WEAPON_1[j] )
						, ulong.Parse( utPartyCore.WEAPON_2[j] )
						, ulong.Parse( utPartyCore.PROTECTOR_0[j] )
						, ulong.Parse( utPartyCore.PROTECTOR_1[j] )
						, ulong.Parse( utPartyCore.PROTECTOR_2[j] )
						, ulong.Parse( utPartyCore.ACCESSORY_0[j] )
						, ulong.Parse( utPartyCore.ACCESSORY_1[j] )
						, ulong.Parse( utPartyCore.ACCESSORY_2[j] )
					);
					// データ追加
					Add( partyData );

					// 初期化済みに
					isInitialized = true;

					// 代入したのでbreak
					break;
				}
			}

			// 一切初期化されていない（未登録データ）
			if ( !isInitialized )
			{
				// デフォルトデータで初期化
				CPartyData partyData = new CPartyData();
				partyData.SetPartyID( (byte)i );

				// データ追加
				Add( partyData );
			}
		}
	}

	// リストにデータを追加
	public void Add( CPartyData data )
	{
		m_list.Add( data );
	}
	// リストを消去
	public void Clear()
	{
		// リストを空にする
		m_list.Clear();
	}
	// 指定Indexのデータを削除
	public void RemoveAt( int index )
	{
		// 指定Indexの部分を削除
		m_list.RemoveAt( index );
	}
	// リストの要素数を取得
	public int Count()
	{
		return m_list.Count;
	}
}
