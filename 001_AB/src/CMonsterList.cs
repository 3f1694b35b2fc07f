/*
 * Builds a fixed list of 20 CMonsterData entries, one for each species ID from 0 to 19. The values
 * come from the parallel SPECIES and DEFEATED arrays of a received S_UT_MONSTER_CORE. After Init,
 * the list index equals the species ID.
 */
using UnityEngine;
using System;

using System.Collections.Generic;

[Serializable]
public class CMonsterList
{
	private List<CMonsterData> m_list;
	public List<CMonsterData> LIST { get { return m_list; } }

	public CMonsterList()
	{
		// コレクションを初期化
		m_list = new List<CMonsterData>();
	}

	// 指定した値で初期化
	public void Init( S_UT_MONSTER_CORE utMonsterCore )
	{
		// リストを消去
		Clear();

		// モンスター種類数
		int numMonsterSpecies = 20;
		
		// Only the first record for a species is used. A species with no record gets a default
		// entry with 0 defeated, and SPECIES values of 20 or more never match.
		for ( int i = 0; i < numMonsterSpecies; i++ )
		{
			// デフォルトデータで初期化されたか
			bool isInitialized = false;

			// 指定値で初期化
			for ( int j = 0; j < utMonsterCore.SPECIES.Length; j++ )
			{
				// 種類IDが一致
				if ( i == utMonsterCore.SPECIES[j] )
				{
					// 初期化
					CMonsterData monsterData = new CMonsterData();
					monsterData.Init( utMonsterCore.SPECIES[j], utMonsterCore.DEFEATED[j] );
					// データ追加
					Add( monsterData );

					// 初期化済みに
					isInitialized = true;

					// 代入したのでbreak
					break;
				}
			}

			// 一切初期化されていない（未討伐データ）
			if ( !isInitialized )
			{
				// デフォルトデータで初期化
				CMonsterData monsterData = new CMonsterData();
				monsterData.SetSpecies( (byte)i );

				// データ追加
				Add( monsterData );
			}
		}
	}

	// リストにデータを追加
	public void Add( CMonsterData data )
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
