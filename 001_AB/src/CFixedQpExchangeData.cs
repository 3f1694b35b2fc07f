/*
 * Exposes one QP exchange entry through read-only properties. Most of them return their private
 * field directly, while ItemNumber and Order unpack two bit fields from itemNumber.
 */
using System;
using UnityEngine;

[Serializable]
public class CFixedQpExchangeData
{
	public const int NUM_PROPERTY = 5;
	public const int ITEM_NUMBER_MASK = 255;		// 0x000000ff
	public const int ORDER_MASK = 1048320;			// 0x000fff00


	public CFixedQpExchangeData()
	{
		arrayPropertyID		= new int[ NUM_PROPERTY ];
	}

	public int Price {
		get {
			return price;
		}
	}
	
	public int ItemID {
		get {
			return itemID;
		}
	}

	public int ItemQuality {
		get {
			return itemQuality;
		}
	}

	public int ItemNumber {
		get {
			return itemNumber & ITEM_NUMBER_MASK;
		}
	}

	public int Order {
		get {
			// Order is bits 8 to 19 of itemNumber. For itemNumber 0x12305, ItemNumber gives 5 and
			// Order gives 0x123, which is 291.
			return ( itemNumber & ORDER_MASK ) >> 8;
		}
	}

	public int TimesLimit {
		get {
			return timesLimit;
		}
	}
	
	public int[] ArrayPropertyID {
		get {
			return arrayPropertyID;
		}
	}

	public String DisplayStartTime {
		get {
			return displayStartTime;
		}
	}
	
	public String DisplayEndTime {
		get {
			return displayEndTime;
		}
	}


	private int		price;
	private int		itemID;
	private int		itemQuality;
	private int		itemNumber;
	private int		timesLimit;
	private int[]	arrayPropertyID;
	private String	displayStartTime;
	private String	displayEndTime;
}
