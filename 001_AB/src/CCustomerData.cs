/*
 * Holds one customer's progress: its ID, building state, delivery count and last delivery date.
 * Clear returns the state to HIDDEN, zeroes the count and invalidates the date while keeping the
 * customer ID. Copy duplicates every field.
 */
using System;

/// <summary>
/// 納品先情報データ
/// </summary>
[Serializable]
public class CCustomerData
{
	private byte									customerID;
	private DefsFixEnum.E_FIX_DEFS_BUILDING_STATE	state;
	private byte									deliverCount;
	private DateTime								lastDeliverDate;

	/// <summary>
	/// Constructor.
	/// </summary>
	public CCustomerData()
	{
		// The customer ID is assigned here because Clear keeps it unchanged.
		customerID = 0;
		Clear();
	}

	public void Init( byte _customerID, DefsFixEnum.E_FIX_DEFS_BUILDING_STATE _state, byte _deliverCount, DateTime _lastDeliverDate )
	{
		customerID = _customerID;
		state = _state;
		deliverCount = _deliverCount;
		lastDeliverDate = _lastDeliverDate;
	}

	public void Clear()
	{
		state = DefsFixEnum.E_FIX_DEFS_BUILDING_STATE.HIDDEN;
		deliverCount = 0;
		lastDeliverDate = STimeStamp.INVALID_DATE_TIME;
	}

	public void Copy( CCustomerData data )
	{
		customerID 		= data.customerID;
		state 			= data.state;
		deliverCount 	= data.deliverCount;
		lastDeliverDate = data.lastDeliverDate;
	}

	/// <summary>
	/// 納品先IDを取得する.
	/// </summary>
	/// <returns>
	/// 納品先ID.
	/// </returns>
	public byte GetCustomerID()
	{
		return customerID;
	}

	public void SetCustomerID( byte _customerID )
	{
		customerID = _customerID;
	}

	/// <summary>
	/// 状態を取得する.
	/// </summary>
	/// <returns>
	/// 状態.
	/// </returns>
	public DefsFixEnum.E_FIX_DEFS_BUILDING_STATE GetState()
	{
		return state;
	}

	public void SetState( DefsFixEnum.E_FIX_DEFS_BUILDING_STATE _state )
	{
		// Only this setter checks the range. Init stores the state it is given directly, and an
		// invalid value here asserts and leaves the current state unchanged.
		if( !IsValidState( _state ) ) {
			Global.Assert( false );
			return;
		}
		state = _state;
	}

	/// <summary>
	/// 値が正しいかどうかのチェックを行います。
	/// </summary>
	public static bool IsValidState( DefsFixEnum.E_FIX_DEFS_BUILDING_STATE _state )
	{
		// Valid states run from HIDDEN inclusive to NUM exclusive, so NUM itself, or any cast
		// value past it, is rejected.
		return ( DefsFixEnum.E_FIX_DEFS_BUILDING_STATE.HIDDEN <= _state 
			 && _state < DefsFixEnum.E_FIX_DEFS_BUILDING_STATE.NUM );
	}

	/// <summary>
	/// 配達回数を取得する
	/// </summary>
	/// <returns>配達回数</returns>
	public byte GetDeliverCount()
	{
		return deliverCount;
	}

	/// <summary>
	/// Despite its name, this sets the delivery count.
	/// </summary>
	public void SetDeliverTime( byte _deliverCount )
	{
		deliverCount = _deliverCount;
	}

	/// <summary>
	/// 最終配達日時を取得する
	/// </summary>
	/// <returns>最終配達日時</returns>
	public DateTime GetLastDeliverDate()
	{
		return lastDeliverDate;
	}

	public void SetLastDeliverDate( DateTime _lastDeliverDate )
	{
		lastDeliverDate = _lastDeliverDate;
	}
}
