/*
 * Records one customer-availability slot: its slot ID, the customer, when the slot appeared and
 * was cleared, and the delivery ID. Clear resets the customer, dates and delivery while keeping
 * the slot ID, so a cleared object still knows which slot it is. Copy duplicates every field, slot
 * ID included.
 */
using System;

/// <summary>
/// 納品先利用可能情報データ
/// ダウンロード納品を落としたかどうか
/// </summary>
[Serializable]
public class CCustomerAvailableData
{
	public enum FLAG
	{
		RARE = 0,	// レア依頼があったかどうか？
		DELIVERY,	// 依頼があるかないか
		NUM
	}
	
	private byte		customerAvailableID;
	private byte		customerID;
	private DateTime	appearDateTime;
	private DateTime	clearDateTime;
	private ushort		deliverID;
	
	/// <summary>
	/// Constructor.
	/// </summary>
	public CCustomerAvailableData()
	{
		// The slot ID is set only here, in Init, in Copy and in SetCustomerAvailableID; Clear
		// never touches it.
		customerAvailableID = 0;
		Clear();
	}

	public void Init( byte _customerAvailableID, byte _customerID, DateTime _appearDateTime, DateTime _clearDateTime, ushort _deliverID )
	{
		customerAvailableID = _customerAvailableID;
		customerID = _customerID;
		appearDateTime = _appearDateTime;
		clearDateTime = _clearDateTime;
		deliverID = _deliverID;
	}

	public void Clear()
	{
		customerID 		= 0;
		// STimeStamp.INVALID_DATE_TIME marks a date that has not been set yet.
		appearDateTime	= STimeStamp.INVALID_DATE_TIME;
		clearDateTime	= STimeStamp.INVALID_DATE_TIME;
		deliverID		= 0;
	}

	public void Copy( CCustomerAvailableData data )
	{
		customerAvailableID	= data.customerAvailableID;
		customerID 			= data.customerID;
		appearDateTime 		= data.appearDateTime;
		clearDateTime 		= data.clearDateTime;
		deliverID 			= data.deliverID;
	}

	/// <summary>
	/// 納品先利用可能情報IDを取得する
	/// </summary>
	/// <returns>納品先利用可能情報ID</returns>
	public byte GetCustomerAvailableID()
	{
		return customerAvailableID;
	}

	public void SetCustomerAvailableID( byte _customerAvailableID )
	{
		customerAvailableID = _customerAvailableID;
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
	/// 出現日時を取得する.
	/// </summary>
	/// <returns>
	/// 出現日時.
	/// </returns>
	public DateTime GetAppearDateTime()
	{
		return appearDateTime;
	}

	public void SetAppearDateTime( DateTime _appearDateTime )
	{
		appearDateTime = _appearDateTime;
	}

	/// <summary>
	/// クリア日時を取得する.
	/// </summary>
	/// <returns>
	/// クリア日時.
	/// </returns>
	public DateTime GetClearDateTime()
	{
		return clearDateTime;
	}

	public void SetClearDateTime( DateTime _clearDateTime )
	{
		clearDateTime = _clearDateTime;
	}

	/// <summary>
	/// 納品IDを取得する.
	/// </summary>
	/// <returns>
	/// 納品Id.
	/// </returns>
	public ushort GetDeliverID()
	{
		return deliverID;
	}

	public void SetDeliverID( ushort _deliverID )
	{
		deliverID = _deliverID;
	}
}
