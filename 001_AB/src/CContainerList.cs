/*
 * Turns the server's container snapshot, a set of parallel arrays indexed alike, into a list of
 * CContainerData in server order. Each index i becomes one container. Clear, Add, RemoveAt and
 * Count wrap the internal list, and LIST exposes the list itself.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// コンテナ一覧
/// </summary>
[Serializable]
public class CContainerList 
{
	/// <summary>
	/// Constructor.
	/// </summary>
	public CContainerList()
	{
		m_list = new List<CContainerData>();	
	}
	
	// プロパティ
	// ----------------------------------------
	/// <summary>
	/// リスト一覧を取得します.
	/// </summary>
	public List<CContainerData> LIST{ get{ return m_list; } }
	
	// 変数
	// ----------------------------------------
	private List<CContainerData>	m_list;	// 一覧

	// 設定・初期化
	// ----------------------------------------
	/// <summary>
	/// コンテナ一覧を初期化します.
	/// </summary>
	public void Init( S_UT_CONTAINER_CORE utContainerCore )
	{
		Clear();
		// CONTAINER_ID drives the loop. Every other array must be at least as long, or indexing
		// throws; an empty ID array leaves the list empty.
		for( int i = 0; i < utContainerCore.CONTAINER_ID.Length; i++ ) {
			CContainerData containerData = new CContainerData();
			ushort[] property = new ushort[]{
				utContainerCore.PROPERTY_0[ i ],
				utContainerCore.PROPERTY_1[ i ],
				utContainerCore.PROPERTY_2[ i ],
				utContainerCore.PROPERTY_3[ i ],
				utContainerCore.PROPERTY_4[ i ]
			};
			// The container ID arrives as a string and goes through ulong.Parse. ACQUIRED is
			// converted by STimeStamp.GetSortKeyTime into the ulong acquire time. Any non-zero
			// FAVORITE_FLAG counts as favourite.
			containerData.Init( 
			    ulong.Parse( utContainerCore.CONTAINER_ID[ i ] ),
				utContainerCore.ITEM_ID[ i ],
				utContainerCore.LEVEL[ i ],
				utContainerCore.EXPERIENCE[ i ],
				utContainerCore.LIMIT_BREAK[ i ],
				property,
				STimeStamp.GetSortKeyTime( utContainerCore.ACQUIRED[ i ] ),
			    utContainerCore.FAVORITE_FLAG[ i ] > 0 ? true : false,
			    utContainerCore.COSTUME_ID[ i ]
			);
			Add( containerData );
		}
	}

	// リスト操作
	// ----------------------------------------
	/// <summary>
	/// 一覧の末尾にコンテナデータを追加します.
	/// </summary>
	/// <param name='data'>
	/// コンテナデータ.
	/// </param>
	public void Add( CContainerData data )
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
	/// 指定インデックスのコンテナデータを削除する.
	/// </summary>
	/// <param name='index'>
	/// 指定インデックス.
	/// </param>
	public void RemoveAt( int index )
	{
		m_list.RemoveAt( index );
	}
	
	/// <summary>
	/// アイテムデータの個数を取得します.
	/// </summary>
	/// <returns>
	/// アイテムデータの個数.
	/// </returns>
	public int Count()
	{
		return m_list.Count;
	}
	
	//ソート絞込みのenum.
	public enum E_FILTER
	{
		ALL,	// 特になし
		TEST,
	}
	
	public enum E_SORTING
	{
		ITEMID_DES,
		ITEMID_ASC,
		EXPERIENCE_DES,
		EXPERIENCE_ASC,
		CATEGORY_DES,
		CATEGORY_ASC,
	}
}
