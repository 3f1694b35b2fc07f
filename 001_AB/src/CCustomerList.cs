using System;
using System.Collections.Generic;

/// <summary>
/// 納品先情報一覧
/// </summary>
[Serializable]
public class CCustomerList 
{
	/// <summary>
	/// Constructor.
	/// </summary>
	public CCustomerList()
	{
		m_list = new List<CCustomerData>();	
	}
	
	// プロパティ
	// ----------------------------------------
	/// <summary>
	/// リスト一覧を取得します.
	/// </summary>
	public List<CCustomerData> LIST{ get{ return m_list; } }
	
	// 変数
	// ----------------------------------------
	private List<CCustomerData>	m_list;	// 一覧
	
	// 設定・初期化
	// ----------------------------------------
	/// <summary>
	/// 納品先情報一覧を初期化します.
	/// </summary>
	public void Init( S_UT_CUSTOMER_CORE utCustomerCore )
	{
		Clear();
		// One entry per fixed customer index, so list position equals customer ID and customers
		// missing from the server table stay cleared but keep their ID.
		for( int i = 0; i < CGameData.GetFixedCustomerDataNum(); i++ ) {
			bool isFind = false;
			for( int j = 0; j < utCustomerCore.CUSTOMER_ID.Length; j++ ) {
				// The first matching server row wins; later duplicates are ignored.
				if( i == utCustomerCore.CUSTOMER_ID[ j ] ) {
					CCustomerData customerData = new CCustomerData();
					customerData.Init(
						utCustomerCore.CUSTOMER_ID[ j ],
						( DefsFixEnum.E_FIX_DEFS_BUILDING_STATE )utCustomerCore.STATE[ j ],
						utCustomerCore.DELIVER_COUNT[ j ],
						STimeStamp.Parse( utCustomerCore.LAST_DELIVER_DATE[ j ] )
					);
					Add( customerData );
					isFind = true;
					break;
				}
			}
			if( !isFind ) {
				CCustomerData customerData = new CCustomerData();
				customerData.SetCustomerID( ( byte )i );
				Add( customerData );
			}
		}
	}

	// リスト操作
	// ----------------------------------------
	/// <summary>
	/// 一覧の末尾に納品先情報データを追加します.
	/// </summary>
	/// <param name='data'>
	/// 納品先情報データ.
	/// </param>
	public void Add( CCustomerData data )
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
	/// 指定インデックスの納品先情報データを削除する.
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
}
