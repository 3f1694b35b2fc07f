/*
 * Builds a fixed table of ten customer-availability slots from the server's parallel arrays, so a
 * list index always equals the slot ID. A slot with a server record is filled from it. A slot
 * without one gets a cleared CCustomerAvailableData carrying just its ID.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 納品先利用可能情報データ
/// ダウンロード納品で落としたかどうか
/// </summary>
[Serializable]
public class CCustomerAvailableList 
{
	/// <summary>
	/// Constructor.
	/// </summary>
	public CCustomerAvailableList()
	{
		m_list = new List<CCustomerAvailableData>();
	}

	public List<CCustomerAvailableData> LIST{ get{ return m_list; } }
	
	// 変数
	// ----------------------------------------
	private List<CCustomerAvailableData>	m_list;	// 一覧
	
	// 設定・初期化
	// ----------------------------------------
	/// <summary>
	/// 納品先情報一覧を初期化します.
	/// </summary>
	public void Init( S_UT_CUSTOMER_AVAILABLE_CORE utCustomerAvailableCore )
	{
		Clear();
		// Only IDs 0 to 9 are looked up. A record with any other ID is never matched and is
		// dropped, and for duplicate IDs the first record wins.
		for( int i = 0; i < 10; i++ ) {
			bool isFind = false;
			for( int j = 0; j < utCustomerAvailableCore.CUSTOMER_AVAILABLE_ID.Length; j++ ) {
				if( i == utCustomerAvailableCore.CUSTOMER_AVAILABLE_ID[ j ] ) {
					CCustomerAvailableData customerData = new CCustomerAvailableData();
					customerData.Init(
						utCustomerAvailableCore.CUSTOMER_AVAILABLE_ID[ j ],
						utCustomerAvailableCore.CUSTOMER_ID[ j ],
						STimeStamp.Parse( utCustomerAvailableCore.APPEAR_TIME[ j ] ),
						STimeStamp.Parse( utCustomerAvailableCore.CLEAR_TIME[ j ] ),
						utCustomerAvailableCore.DELIVER_ID[ j ]
					);
					Add( customerData );
					isFind = true;
					break;
				}
			}
			// Example: with no record for ID 4, slot 4 holds cleared data whose only set value is
			// its ID of 4.
			if( !isFind ) {
				CCustomerAvailableData customerData = new CCustomerAvailableData();
				customerData.SetCustomerAvailableID( ( byte )i );
				Add( customerData );
			}
		}
	}

	// リスト操作
	// ----------------------------------------
	/// <summary>
	/// 一覧の末尾に納品先利用可能情報データを追加します.
	/// </summary>
	/// <param name='data'>
	/// 納品先利用可能情報データ.
	/// </param>
	public void Add( CCustomerAvailableData data )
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
	/// 指定インデックスの納品先利用情報情データを削除する.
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
