/*
 * Builds one CMixData per mix slot from a received S_UT_MIX_CORE, whose fields are parallel arrays
 * indexed by record. The slot count comes from fixed parameter 47. Slot IDs are filled in order
 * from 0 up to that count, so right after Init the list index equals each slot's mixID.
 */
using UnityEngine;
using System;

using System.Collections.Generic;

[Serializable]
public class CMixList
{
	private List<CMixData> m_list;
	public List<CMixData> LIST { get { return m_list; } }

	public CMixList()
	{
		// コレクションを初期化
		m_list = new List<CMixData>();
	}

	// 指定した値で初期化
	public void Init( S_UT_MIX_CORE utMixCore )
	{
		// リストを消去
		Clear();

		// 固定パラメータから調合可能量取得
		int maxMixData = CGameData.GetFixedParameterData( 47 ).intValue;

		// For each slot, the first record whose MIX_ID matches is used. Later duplicates, and IDs
		// outside the slot range, are ignored. For example, with 3 slots and MIX_ID {2, 0}, slot 0
		// comes from record 1, slot 1 is a default entry, and slot 2 comes from record 0.
		for ( int i = 0; i < maxMixData; i++ )
		{
			// デフォルトデータで初期化されたか
			bool isInitialized = false;

			// 指定値で初期化
			for ( int j = 0; j < utMixCore.MIX_ID.Length; j++ )
			{
				// 調合持場所IDが一致
				if ( i == utMixCore.MIX_ID[j] )
				{
					// 初期化
					CMixData mixData = new CMixData();
					ushort[] property = new ushort[]
					{
						utMixCore.PROPERTY_0[j]
						, utMixCore.PROPERTY_1[j]
						, utMixCore.PROPERTY_2[j]
						, utMixCore.PROPERTY_3[j]
						, utMixCore.PROPERTY_4[j]
					};
					// SUCCESS is stored as the result ID, and the five PROPERTY arrays are packed
					// into the property array in order.
					mixData.Init
					(
						utMixCore.MIX_ID[j]
						, utMixCore.KIND[j]
						, (DefsFixEnum.E_FIX_DEFS_MIX_STATE)utMixCore.STATE[j]
						, utMixCore.RECIPE_ID[j]
						, STimeStamp.Parse( utMixCore.START_TIME[j] )
						, utMixCore.QUALITY[j]
						, property
						, utMixCore.SUCCESS[j]
						, utMixCore.NUM[j]
					);
					// データ追加
					Add( mixData );

					// 初期化済みに
					isInitialized = true;

					// 代入したのでbreak
					break;
				}
			}

			// 一切初期化されていない（未調合データ）
			if ( !isInitialized )
			{
				// デフォルトデータで初期化
				CMixData mixData = new CMixData();
				mixData.SetMixID( (byte)i );
				
				// データ追加
				Add( mixData );
			}
		}
	}

	// リストにデータを追加
	public void Add( CMixData data )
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
