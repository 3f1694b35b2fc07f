/*
 * Keeps two per-ID tables of event customers. One holds placement slots, each with a customer ID,
 * appear and clear times and a delivery target. The other holds customers, each with a release
 * count and a last release date. Each list's Init clears it and walks IDs from 0 upward, taking
 * the entry whose ID matches from the core struct's parallel arrays, or else adding a default
 * entry that carries only that ID, so after Init a list position equals its ID. The data classes
 * reset everything but their ID in Clear, which is why their constructors set the ID before
 * calling it.
 */
using System;
using System.Collections.Generic;

//==========================================================================================================================================================
//イベントお客
/// <summary>
/// イベントお客のデータ.
/// </summary>
[Serializable]
public class CEventCustomerAvailableData
{	
    private byte	    eventCustomerAvailableID;   // イベントお客配置ID
    private byte	    eventCustomerID;            // イベントお客ID
    private DateTime    appearDateTime;             // 出現日時
    private DateTime	clearDateTime;              // 撤去日時
    private UInt16	    deliverID;                  // 配達先ID

    /// <summary>
    /// 各種フラグ.
    /// </summary>
    public enum FLAG
    {
        RARE = 0,       // レア
        DELIVERY,       // お届けOK
        NUM,
    }

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public CEventCustomerAvailableData()
    {
        // Clear leaves the placement ID alone, so the constructor zeroes it here.
        this.eventCustomerAvailableID = 0;

        this.Clear();
    }

    /// <summary>
    /// 初期化.
    /// </summary>
    public void Init(byte _eventCustomerAvailableID, byte _eventCustomerID, DateTime _appearDateTime, DateTime _clearDateTime, UInt16 _deliverID)
    {
        this.eventCustomerAvailableID = _eventCustomerAvailableID;
        this.eventCustomerID = _eventCustomerID;
        this.appearDateTime = _appearDateTime;
        this.clearDateTime = _clearDateTime;
        this.deliverID = _deliverID;
    }

    /// <summary>
    /// クリア.
    /// </summary>
    public void Clear()
    {
        this.eventCustomerID = 0;
        // Times reset to STimeStamp.INVALID_DATE_TIME rather than a DateTime default, so unset
        // slots carry that marker; the placement ID is kept so a cleared slot stays at its
        // position.
        this.appearDateTime = STimeStamp.INVALID_DATE_TIME;
        this.clearDateTime = STimeStamp.INVALID_DATE_TIME;
        this.deliverID = 0;
    }

    /// <summary>
    /// コピーを作る.
    /// </summary>
    public void Copy(CEventCustomerAvailableData data)
    {
        // Copies every field, including the placement ID that Clear keeps; DateTime is a value
        // type, so the copy shares no state with data.
        this.eventCustomerAvailableID	= data.eventCustomerAvailableID;
        this.eventCustomerID			= data.eventCustomerID;
        this.appearDateTime				= data.appearDateTime;
        this.clearDateTime				= data.clearDateTime;
        this.deliverID                  = data.deliverID;
	}

	/// <summary>
	/// イベントお客出現時間IDを取得する.
	/// </summary>
	public byte GetEventCustomerAvailableID()
    {
        return this.eventCustomerAvailableID;
    }

    /// <summary>
    /// イベントお客出現時間IDをセットする.
    /// </summary>
    public void SetEventCustomerAvailableID(byte _eventCustomerAvailableID)
    {
        this.eventCustomerAvailableID = _eventCustomerAvailableID;
    }

    /// <summary>
    /// イベントお客IDを取得する.
    /// </summary>
    public byte GetEventCustomerID()
    {
		return this.eventCustomerID;
	}

	/// <summary>
	/// イベントお客IDをセットする.
	/// </summary>
	public void SetEventCustomerID(byte _eventCustomerID)
    {
        this.eventCustomerID = _eventCustomerID;
    }

    /// <summary>
    /// 出現日時を取得する.
    /// </summary>
    public DateTime GetAppearDateTime()
    {
        return this.appearDateTime;
    }

    /// <summary>
    /// 出現日時をセットする.
    /// </summary>
    public void SetAppearDateTime(DateTime _appearDateTime)
    {
        this.appearDateTime = _appearDateTime;
    }

    /// <summary>
    /// 撤去日時を取得する.
    /// </summary>
    public DateTime GetClearDateTime()
    {
        return this.clearDateTime;
    }

    /// <summary>
    /// 撤去日時をセットする.
    /// </summary>
    public void SetClearDateTime(DateTime _clearDateTime)
    {
        this.clearDateTime = _clearDateTime;
    }

    /// <summary>
    /// 配達先IDを取得する.
    /// </summary>
    public UInt16 GetDeliverID()
    {
        return this.deliverID;
    }

    /// <summary>
    /// 配達先IDをセットする.
    /// </summary>
    public void SetDeliverID(UInt16 _deliverID)
    {
        this.deliverID = _deliverID;
    }

}   // CEventCustomerAvailableData


/// <summary>
/// イベントお客の出現時間管理リスト.
/// </summary>
[Serializable]
public class CEventCustomerAvailableList
{
    /// <summary>
    /// When the core's ID array is present, Init always builds this many entries, IDs 0–59; IDs at
    /// or above 60 in the core are never matched.
    /// </summary>
    private const int EVENT_CUSTOMER_AVAILABLE_ID_NUM = 60;     //!< イベントお客配置IDの数

    private List<CEventCustomerAvailableData> m_list;       //!< リスト本体

    /// <summary>
    /// リスト本体のプロパティ
    /// </summary>
    public List<CEventCustomerAvailableData> LIST
    {
		// Returns the live list, so changes made through it act on this object directly.
		get { return this.m_list; }
    }

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public CEventCustomerAvailableList()
	{
        this.m_list = new List<CEventCustomerAvailableData>();
	}

	/// <summary>
	/// 初期化.
	/// </summary>
	public void Init(S_UT_E_CUSTOMER_AVAILABLE_CORE utCustomerAvailableCore)
	{
        this.Clear();

	    // nullチェック
	    if(utCustomerAvailableCore.E_CUSTOMER_AVAILABLE_ID == null) {
            // With a null ID array the list stays empty instead of holding 60 defaults.
            return;
        }

		// Each of the 60 IDs scans the whole core array, so work grows as 60 times the core
		// length. The five core arrays are read at the same nSearch, so each must be at least as
		// long as E_CUSTOMER_AVAILABLE_ID.
		for(int i =0; i < EVENT_CUSTOMER_AVAILABLE_ID_NUM; i++)
		{
			bool bFind = false;
			for(int nSearch = 0; nSearch < utCustomerAvailableCore.E_CUSTOMER_AVAILABLE_ID.Length; nSearch++)
			{
				// The break takes the first match only; core IDs {3, 0, 3} fill ID 0 from index 1
				// and ID 3 from index 0, and the second 3 is ignored.
				if(i == utCustomerAvailableCore.E_CUSTOMER_AVAILABLE_ID[nSearch])
				{
                    CEventCustomerAvailableData addData = new CEventCustomerAvailableData();
                    addData.Init(
                        utCustomerAvailableCore.E_CUSTOMER_AVAILABLE_ID[nSearch],
                        utCustomerAvailableCore.E_CUSTOMER_ID[nSearch],
                        STimeStamp.Parse(utCustomerAvailableCore.APPEAR_TIME[nSearch]),
                        STimeStamp.Parse(utCustomerAvailableCore.CLEAR_TIME[nSearch]),
                        utCustomerAvailableCore.DELIVER_ID[nSearch]);
                    
                    this.Add(addData);
					bFind = true;
					break;
				}
			}
			// Missing IDs still get a cleared entry, which keeps list index equal to ID; a core
			// holding only ID 5 yields 60 entries with data only at position 5.
			if(bFind == false)
			{
                CEventCustomerAvailableData addData = new CEventCustomerAvailableData();
                addData.SetEventCustomerAvailableID((byte) i);

                this.Add(addData);
			}
		}	
	}

    /// <summary>
    /// 要素を追加.
    /// </summary>
    public void Add(CEventCustomerAvailableData data)
    {
        this.m_list.Add(data);
    }

    /// <summary>
    /// 要素のクリア.
    /// </summary>
    public void Clear()
    {
        this.m_list.Clear();
    }

    /// <summary>
    /// 要素を削除.
    /// </summary>
    public void RemoveAt(int index)
    {
        // Removing shifts later entries down, so positions no longer match the IDs Init laid out.
        this.m_list.RemoveAt(index);
    }

    /// <summary>
    /// 要素数を取得.
    /// </summary>
    public int Count()
    {
        return this.m_list.Count;
    }

}   // CEventCustomerAvailableList


//==========================================================================================================================================================
/// <summary>
/// イベントお客のデータ。
/// </summary>
[Serializable]
public class CEventCustomerData
{	
    private byte		eventCustomerID;	    //!< イベントお客ID
    private byte		deliverCount;	        //!< リリース回数
    private DateTime	lastDeliverDate;	    //!< 最後にリリースした日時

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public CEventCustomerData()
    {
        this.eventCustomerID = 0;
        // Clear keeps the customer ID, so it is zeroed here before Clear resets the count and
        // date.
        this.Clear();
    }

    /// <summary>
    /// 初期化.
    /// </summary>
    public void Init(byte _eventCustomerID, byte _deliverCount, DateTime _lastDeliverDate)
    {
        this.eventCustomerID = _eventCustomerID;
        this.deliverCount = _deliverCount;
        this.lastDeliverDate = _lastDeliverDate;
    }

    /// <summary>
    /// クリア.
    /// </summary>
    public void Clear()
    {
        // The customer ID is kept, so a cleared entry still sits at its ID; the release date is
        // marked unset with STimeStamp.INVALID_DATE_TIME.
        this.deliverCount = 0;
        this.lastDeliverDate = STimeStamp.INVALID_DATE_TIME;
    }
    
    /// <summary>
    /// コピーを作る.
    /// </summary>
    public void Copy(CEventCustomerData data)
    {
        this.eventCustomerID	= data.eventCustomerID;
        this.deliverCount		= data.deliverCount;
        this.lastDeliverDate	= data.lastDeliverDate;
    }

	/// <summary>
	/// イベントお客IDを取得する.
	/// </summary>
	public byte GetEventCustomerID()
	{
		return this.eventCustomerID;
	}

    /// <summary>
    /// イベントお客IDをセットする.
    /// </summary>
    public void SetEventCustomerID(byte _eventCustomerID)
    {
        this.eventCustomerID = _eventCustomerID;
    }


    /// <summary>
    /// リリース回数を取得する.
    /// </summary>
    public byte GetDeliverCount()
    {
        return this.deliverCount;
    }

    /// <summary>
    /// リリース回数をセットする.
    /// </summary>
    public void SetDeliverTime(byte _deliverCount)
    {
        // Stores the release count read back by GetDeliverCount; nothing else changes.
        this.deliverCount = _deliverCount;
    }
    
    /// <summary>
    /// 最終リリース日を取得する.
    /// </summary>
    public DateTime GetLastDeliverDate()
    {
        return this.lastDeliverDate;
    }

    /// <summary>
    /// 最終リリース日をセットする.
    /// </summary>
    public void SetLastDeliverDate(DateTime _lastDeliverDate)
    {
        this.lastDeliverDate = _lastDeliverDate;
    }

}   // CEventCustomerData

/// <summary>
/// イベントお客リスト.
/// </summary>
[Serializable]
public class CEventCustomerList
{
    private List<CEventCustomerData> m_list;       //!< リスト本体

    /// <summary>
    /// リスト本体のプロパティ.
    /// </summary>
    public List<CEventCustomerData> LIST
    {
        // Gives out the live list; edits through it change this object.
        get { return this.m_list; }
    }

    /// <summary>
    /// コンストラクタ.
    /// </summary>
    public CEventCustomerList()
    {
        this.m_list = new List<CEventCustomerData>();
    }

    /// <summary>
    /// 初期化.
    /// </summary>
    public void Init(S_UT_E_CUSTOMER_CORE utCustomerCore)
    {
        this.Clear();
        
        // nullチェック
        if(utCustomerCore.E_CUSTOMER_ID == null) {
            // A null ID array leaves the list empty, with no default entries.
            return;
        }

        // The upper bound comes from CGameData.GetFixedEventCustomerDataNum(), called again on
        // each pass. The matching otherwise follows CEventCustomerAvailableList.Init, reading
        // E_CUSTOMER_ID, DELIVER_COUNT and LAST_DELIVER_DATE at the same index.
        for(int i = 0; i < CGameData.GetFixedEventCustomerDataNum(); i++)
        {
            bool bFind = false;
            for(int nSearch = 0; nSearch < utCustomerCore.E_CUSTOMER_ID.Length; nSearch++)
            {
                // The first match wins because of the break; a core ID at or above the bound is
                // never reached and is skipped.
                if(i == utCustomerCore.E_CUSTOMER_ID[nSearch])
                {
                    CEventCustomerData addData = new CEventCustomerData();
                    addData.Init(
                        utCustomerCore.E_CUSTOMER_ID[nSearch],
                        utCustomerCore.DELIVER_COUNT[nSearch],
                        STimeStamp.Parse(utCustomerCore.LAST_DELIVER_DATE[nSearch]));

                    this.Add(addData);
                    bFind = true;
                    break;
                }
            }
            if(bFind == false)
            {
                CEventCustomerData addData = new CEventCustomerData();
                // The cast is needed because SetEventCustomerID takes a byte while the loop
                // counter is an int.
                addData.SetEventCustomerID((byte) i);

                this.Add(addData);
            }
        }
    }

    /// <summary>
    /// 要素を追加.
    /// </summary>
    public void Add(CEventCustomerData data)
    {
        this.m_list.Add(data);
    }

    /// <summary>
    /// 要素のクリア.
    /// </summary>
    public void Clear()
    {
        this.m_list.Clear();
    }

    /// <summary>
    /// 要素を削除.
    /// </summary>
    public void RemoveAt(int index)
    {
        this.m_list.RemoveAt(index);
    }

    /// <summary>
    /// 要素数を取得.
    /// </summary>
    public int Count()
    {
        return this.m_list.Count;
    }

}   // CEventCustomerList
