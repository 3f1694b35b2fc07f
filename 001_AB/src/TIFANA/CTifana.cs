using System;
using UnityEngine;

namespace TIFANA
{
	/// <summary>
	/// The stores that sell from a list of commodities (the Tifana store, the G medal exchange, the
	/// Pamela store and the QP exchange). A commodity is the row index of the store's fixed data
	/// table; every question about it is answered from that row for the store in StoreType.
	/// </summary>
	public class CTifana
	{
		/// <summary>
		/// The value is sent to the server as STORE_TYPE of the TIFANA_STORE protocol.
		/// </summary>
		public enum STORE_TYPE
		{
			TIFANA = 0,			// ティファナの店（ジェム）
			MEDAL_EXCHANGE,		// Ｇのメダル交換（メダル）
			PAMELA,				// パメラ屋さん（パメラポイント）
			QP_EXCHANGE,		// QP引換所（QP）
		}

		/// <summary>
		/// What an item does when it is used on the spot. The first three last for a time; the
		/// player's end time of each comes with the TIFANA_STORE reply.
		/// </summary>
		public enum IMMEDIATE_EFFECT_TYPE
		{
			INVALID = 0,
			EXP_BOOST,			// 経験値ブースト
			LP_DISCOUNT,		// 消費LP軽減
			QUALITY_UP,			// 品質改善率アップ
		}

		/// <summary>
		/// The store the list is showing; set when the list is created.
		/// </summary>
		public static STORE_TYPE StoreType = STORE_TYPE.TIFANA;

		/// <summary>
		/// Discount flags of the Tifana store's commodities, as the server sent them.
		/// </summary>
		static bool[] serverBurgainFlag = null;

		public static void InitServerBurgainFlag()
		{
			serverBurgainFlag = new bool[CGameData.GetFixedGeneralStoreDataNum()];
		}

		public static void DestroyServerBurgainFlag()
		{
			serverBurgainFlag = null;
		}

		public static void SetServerBurgainFlag(int commodityIndex, bool value)
		{
			if (serverBurgainFlag == null || commodityIndex < 0 || commodityIndex >= serverBurgainFlag.Length)
			{
				Global.Assert(false);
				return;
			}
			serverBurgainFlag[commodityIndex] = value;
		}

		static bool GetServerBurgainFlag(int commodityIndex)
		{
			return serverBurgainFlag != null && commodityIndex >= 0 && commodityIndex < serverBurgainFlag.Length && serverBurgainFlag[commodityIndex];
		}

		//-----------------------------------------------------------------
		// 掲載期間

		/// <summary>
		/// Day-of-week bit of the day limits: Monday is bit 1 to Saturday bit 6, Sunday is 128.
		/// </summary>
		static int GetDayBit(DateTime time)
		{
			return (time.DayOfWeek == DayOfWeek.Sunday) ? 128 : 1 << (int)time.DayOfWeek;
		}

		static bool IsInTerm(string startTime, string endTime, DateTime now)
		{
			return STimeStamp.Parse(startTime) <= now && now < STimeStamp.Parse(endTime);
		}

		public static bool isAvailableTifana(int commodityIndex)
		{
			CFixedGeneralStoreData data = CGameData.GetFixedGeneralStoreData(commodityIndex);
			if (data == null) return false;
			DateTime now = CGameData.GetCurrentTime();
			return (data.displayDayLimit & GetDayBit(now)) != 0 && IsInTerm(data.displayStartTime, data.displayEndTime, now);
		}

		public static bool isAvailableExchange(int commodityIndex)
		{
			CFixedExchangeData data = CGameData.GetFixedExchangeData(commodityIndex);
			if (data == null) return false;
			return IsInTerm(data.startTime, data.endTime, CGameData.GetCurrentTime());
		}

		public static bool isAvailablePamela(int commodityIndex)
		{
			CFixedPamelaShopData data = CGameData.GetFixedPamelaShopData(commodityIndex);
			if (data == null) return false;
			return IsInTerm(data.startTime, data.endTime, CGameData.GetCurrentTime());
		}

		public static bool isAvailableQpExchange(int commodityIndex)
		{
			CFixedQpExchangeData data = CGameData.GetFixedQpExchangeData(commodityIndex);
			if (data == null) return false;
			return IsInTerm(data.DisplayStartTime, data.DisplayEndTime, CGameData.GetCurrentTime());
		}

		/// <summary>
		/// A store is open while at least one of its commodities is listed.
		/// </summary>
		public static bool IsStoreAvailable(STORE_TYPE storeType)
		{
			switch (storeType)
			{
			case STORE_TYPE.TIFANA:
				for (int i = 0; i < CGameData.GetFixedGeneralStoreDataNum(); ++i) { if (isAvailableTifana(i)) return true; }
				break;
			case STORE_TYPE.MEDAL_EXCHANGE:
				for (int i = 0; i < CGameData.GetFixedExchangeDataNum(); ++i) { if (isAvailableExchange(i)) return true; }
				break;
			case STORE_TYPE.PAMELA:
				for (int i = 0; i < CGameData.GetFixedPamelaShopDataNum(); ++i) { if (isAvailablePamela(i)) return true; }
				break;
			case STORE_TYPE.QP_EXCHANGE:
				for (int i = 0; i < CGameData.GetFixedQpExchangeDataNum(); ++i) { if (isAvailableQpExchange(i)) return true; }
				break;
			}
			return false;
		}

		//-----------------------------------------------------------------
		// 商品の中身

		/// <summary>
		/// The exchange row of the medal exchange or the Pamela store (both use the same row).
		/// </summary>
		static CFixedExchangeData GetExchangeData(int commodityIndex)
		{
			if (StoreType == STORE_TYPE.PAMELA) return CGameData.GetFixedPamelaShopData(commodityIndex);
			return CGameData.GetFixedExchangeData(commodityIndex);
		}

		/// <summary>
		/// Only the medal exchange and the Pamela store sell recipe books (rows with a recipe ID).
		/// </summary>
		public static bool IsRecipe(int commodityIndex)
		{
			if (StoreType != STORE_TYPE.MEDAL_EXCHANGE && StoreType != STORE_TYPE.PAMELA) return false;
			CFixedExchangeData data = GetExchangeData(commodityIndex);
			return data != null && data.recipeID > 0;
		}

		/// <summary>
		/// The item ID, or the recipe book ID for a recipe book.
		/// </summary>
		public static ushort GetItemId(int commodityIndex)
		{
			switch (StoreType)
			{
			case STORE_TYPE.TIFANA:
				{
					CFixedGeneralStoreData data = CGameData.GetFixedGeneralStoreData(commodityIndex);
					return (ushort)(data != null ? data.itemID : 0);
				}
			case STORE_TYPE.QP_EXCHANGE:
				{
					CFixedQpExchangeData data = CGameData.GetFixedQpExchangeData(commodityIndex);
					return (ushort)(data != null ? data.ItemID : 0);
				}
			default:
				{
					CFixedExchangeData data = GetExchangeData(commodityIndex);
					if (data == null) return 0;
					return (ushort)(data.recipeID > 0 ? data.recipeID : data.itemID);
				}
			}
		}

		public static int GetItemNum(int commodityIndex)
		{
			switch (StoreType)
			{
			case STORE_TYPE.TIFANA:
				{
					CFixedGeneralStoreData data = CGameData.GetFixedGeneralStoreData(commodityIndex);
					return data != null ? data.GetItemNumber() : 0;
				}
			case STORE_TYPE.QP_EXCHANGE:
				{
					CFixedQpExchangeData data = CGameData.GetFixedQpExchangeData(commodityIndex);
					return data != null ? data.ItemNumber : 0;
				}
			default:
				{
					CFixedExchangeData data = GetExchangeData(commodityIndex);
					return data != null ? data.GetItemNumber() : 0;
				}
			}
		}

		public static int GetItemQuality(int commodityIndex)
		{
			switch (StoreType)
			{
			case STORE_TYPE.TIFANA:
				{
					CFixedGeneralStoreData data = CGameData.GetFixedGeneralStoreData(commodityIndex);
					return data != null ? data.itemQuality : 0;
				}
			case STORE_TYPE.QP_EXCHANGE:
				{
					CFixedQpExchangeData data = CGameData.GetFixedQpExchangeData(commodityIndex);
					return data != null ? data.ItemQuality : 0;
				}
			default:
				{
					CFixedExchangeData data = GetExchangeData(commodityIndex);
					return data != null ? data.itemQuality : 0;
				}
			}
		}

		public static int[] GetPropertyArray(int commodityIndex)
		{
			switch (StoreType)
			{
			case STORE_TYPE.TIFANA:
				{
					CFixedGeneralStoreData data = CGameData.GetFixedGeneralStoreData(commodityIndex);
					return data != null ? data.arrayPropertyID : new int[0];
				}
			case STORE_TYPE.QP_EXCHANGE:
				{
					CFixedQpExchangeData data = CGameData.GetFixedQpExchangeData(commodityIndex);
					return data != null ? data.ArrayPropertyID : new int[0];
				}
			default:
				{
					CFixedExchangeData data = GetExchangeData(commodityIndex);
					return data != null ? data.arrayPropertyID : new int[0];
				}
			}
		}

		/// <summary>
		/// The list order (smaller first).
		/// </summary>
		public static int GetSortPriority(int commodityIndex)
		{
			switch (StoreType)
			{
			case STORE_TYPE.TIFANA:
				{
					CFixedGeneralStoreData data = CGameData.GetFixedGeneralStoreData(commodityIndex);
					return data != null ? data.GetOrder() : 0;
				}
			case STORE_TYPE.QP_EXCHANGE:
				{
					CFixedQpExchangeData data = CGameData.GetFixedQpExchangeData(commodityIndex);
					return data != null ? data.Order : 0;
				}
			default:
				{
					CFixedExchangeData data = GetExchangeData(commodityIndex);
					return data != null ? data.GetOrder() : 0;
				}
			}
		}

		//-----------------------------------------------------------------
		// 価格

		/// <summary>
		/// The price in the store's own currency: gems (the discounted price while the server says
		/// the commodity is on sale), medals, Pamela points or QP.
		/// </summary>
		public static int GetItemPrice(int commodityIndex)
		{
			switch (StoreType)
			{
			case STORE_TYPE.TIFANA:
				{
					CFixedGeneralStoreData data = CGameData.GetFixedGeneralStoreData(commodityIndex);
					if (data == null) return 0;
					return GetServerBurgainFlag(commodityIndex) ? data.impactPrice : data.price;
				}
			case STORE_TYPE.QP_EXCHANGE:
				return GetItemPriceQP(commodityIndex);
			default:
				{
					CFixedExchangeData data = GetExchangeData(commodityIndex);
					return data != null ? data.price : 0;
				}
			}
		}

		public static int GetItemPricePamela(int commodityIndex)
		{
			CFixedPamelaShopData data = CGameData.GetFixedPamelaShopData(commodityIndex);
			return data != null ? data.price : 0;
		}

		public static int GetItemPriceQP(int commodityIndex)
		{
			CFixedQpExchangeData data = CGameData.GetFixedQpExchangeData(commodityIndex);
			return data != null ? data.Price : 0;
		}

		/// <summary>
		/// A Tifana commodity on sale (highlighted). With useServerFlag the server's flag decides;
		/// without it, the discount days and times of the row.
		/// </summary>
		public static bool IsImpact(int commodityIndex, bool useServerFlag)
		{
			if (StoreType != STORE_TYPE.TIFANA) return false;
			if (useServerFlag) return GetServerBurgainFlag(commodityIndex);

			CFixedGeneralStoreData data = CGameData.GetFixedGeneralStoreData(commodityIndex);
			if (data == null) return false;
			DateTime now = CGameData.GetCurrentTime();
			return (data.discountDayLimit & GetDayBit(now)) != 0 && IsInTerm(data.discountStartTime, data.discountEndTime, now);
		}

		//-----------------------------------------------------------------
		// 即時消費

		/// <summary>
		/// An item of the OTHER category (one that acts as soon as it is obtained) whose influenceID
		/// names an IMMEDIATE_EFFECT_TYPE is used on the spot instead of going into the pouch.
		/// </summary>
		public static bool IsImmediateUse(int commodityIndex, out IMMEDIATE_EFFECT_TYPE effectType)
		{
			effectType = IMMEDIATE_EFFECT_TYPE.INVALID;
			if (IsRecipe(commodityIndex)) return false;

			CFixedItemData itemData = CGameData.GetFixedItemData(GetItemId(commodityIndex));
			if (itemData == null || itemData.category != CFixedItemData.ITEM_CATEGORY_TAG.OTHER) return false;
			if (itemData.influenceID <= (int)IMMEDIATE_EFFECT_TYPE.INVALID || itemData.influenceID > (int)IMMEDIATE_EFFECT_TYPE.QUALITY_UP) return false;

			effectType = (IMMEDIATE_EFFECT_TYPE)itemData.influenceID;
			return true;
		}

		public static bool IsImmediateUse(int commodityIndex)
		{
			IMMEDIATE_EFFECT_TYPE effectType;
			return IsImmediateUse(commodityIndex, out effectType);
		}

		/// <summary>
		/// An effect with no end time.
		/// </summary>
		public static bool IsEternalEffect(IMMEDIATE_EFFECT_TYPE effectType)
		{
			return effectType != IMMEDIATE_EFFECT_TYPE.EXP_BOOST
				&& effectType != IMMEDIATE_EFFECT_TYPE.LP_DISCOUNT
				&& effectType != IMMEDIATE_EFFECT_TYPE.QUALITY_UP;
		}

		//-----------------------------------------------------------------
		// 購入品

		/// <summary>
		/// Puts one bought item into the pouch under the container ID the server gave it.
		/// </summary>
		public static void AddItemToContainer(int commodityIndex, ulong containerID)
		{
			ushort itemID = GetItemId(commodityIndex);
			if (CGameData.GetFixedItemData(itemID) == null)
			{
				Global.Assert(false);
				return;
			}

			int[] arrayProperty = GetPropertyArray(commodityIndex);
			ushort[] property = new ushort[CContainerData.NUM_CONTAINER_PROPERTY];
			for (int i = 0; i < property.Length && i < arrayProperty.Length; ++i)
			{
				property[i] = (ushort)arrayProperty[i];
			}

			CContainerData data = new CContainerData();
			data.Init(containerID, itemID, (byte)GetItemQuality(commodityIndex), 0, 0, property,
				STimeStamp.GetSortKeyTime(CGameData.GetCurrentTime().ToString()), false, 0);
			CValiableDataMgr.CONTAINER.LIST.Add(data);
		}
	}
}
