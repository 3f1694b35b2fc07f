/*
 * Holds a save's event state: 2000 on/off flags kept in an SFlag, sixteen int values and a sex
 * value. Init resets everything through Clear, then loads the flags byte by byte, the values and
 * the sex from an S_UT_EVENT_CORE, so anything the core does not supply keeps its cleared default.
 * Every accessor checks its index or enum range first. On a bad one it calls Global.Assert(false)
 * and returns without writing, and reads give 0 or false.
 */
using System;

//==========================================================================================================================================================
/// <summary>
/// イベントデータ。
/// </summary>
[Serializable]
public class CEventData
{
    /// <summary>
    /// Init copies exactly this many bytes; 250 × 8 = 2000, which matches NUM_EVENT_FLAG when each
    /// byte carries eight flags.
    /// </summary>
    public const int NUM_EVENT_FLAG_BYTE = 250;                             // イベント関連のフラグのバイト数
    private const int NUM_EVENT_FLAG = 2000;                                // イベント関連のフラグの数
    private const int NUM_EVENT_VALUE = 16;                                 // イベント関連の値の数

    private SFlag                       sFlag;                              // フラグ用の構造体。byteだとサイズが大きすぎるため。
    private int[]                       aValue;                             // 値
    private DefsFixEnum.E_FIX_DEFS_SEX	homSex;                             // ホムの性別（エラー対策につくったので、未使用の可能性あり）

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public CEventData()
    {
		this.sFlag      = new SFlag(NUM_EVENT_FLAG);
        this.aValue     = new int[NUM_EVENT_VALUE];

        this.Clear( );
    }
    
	/// <summary>
	/// 初期化.
	/// </summary>
	public void Init(S_UT_EVENT_CORE utEventCore)
    {
        // Clearing first means a HOM_SEX outside 0–1, which SetHomSex rejects, leaves MALE rather
        // than the previous value.
        this.Clear( );

		// FLAG must have at least 250 entries and VALUE at least 16, since both are indexed up to
		// those counts.
		for(int i = 0; i < NUM_EVENT_FLAG_BYTE; i++)
        {
            this.SetFlagByte(i, utEventCore.FLAG[i]);
        }
        
        for(int i = 0; i < NUM_EVENT_VALUE; i++)
        {
            this.SetValue(i, utEventCore.VALUE[i]);
        }

        this.SetHomSex((DefsFixEnum.E_FIX_DEFS_SEX)utEventCore.HOM_SEX);
    }

	/// <summary>
	/// クリア.
	/// </summary>
	public void Clear()
	{
        this.sFlag.Clear();
		for(int i = 0; i < NUM_EVENT_VALUE; i++)
        {
            this.aValue[i] = 0;
        }

        // MALE is the default restored on every Clear, including the one Init runs before loading.
        this.homSex = DefsFixEnum.E_FIX_DEFS_SEX.MALE;
    }
    

    /// <summary>
    /// イベントフラグをセットする.
    /// </summary>
    public void SetFlag(int ID, bool b)
    {
        // Valid IDs run 0–1999; an ID of 2000 fails this check, asserts and changes nothing.
        if(ID < 0 || ID >= NUM_EVENT_FLAG)
        {
            Global.Assert(false);
            return;
        }
        
        this.sFlag.Set(ID, b);	
    }
    
   	/// <summary>
   	/// イベントフラグを取得する.
   	/// </summary>
    public bool GetFlag(int ID)
    {
        if(ID < 0 || ID >= NUM_EVENT_FLAG)
        {
            Global.Assert(false);
            return false;
        }

        return this.sFlag.Get(ID);	
    }

	/// <summary>
	/// イベントフラグ（1byte）をセットする.
	/// </summary>
    public void SetFlagByte(int bytePos, byte flag)
    {
        if(bytePos < 0 || bytePos >= NUM_EVENT_FLAG_BYTE)
        {
            Global.Assert(false);
            return;
        }
        
        this.sFlag.SetByte(bytePos, flag);	
    }
    
   	/// <summary>
   	/// イベントフラグ（1byte）を取得する.
   	/// </summary>
    public byte GetFlagByte(int bytePos)
    {
        if(bytePos < 0 || bytePos >= NUM_EVENT_FLAG_BYTE)
        {
            Global.Assert(false);
            return 0;
        }

        return this.sFlag.GetByte(bytePos);	
    }

	/// <summary>
	/// 値の数値（ベイキング運用の場合は0=猫 1=犬）をセットする.
	/// </summary>
	public void SetValue(int ID, int _value)
    {
        if(ID < 0 || ID >= NUM_EVENT_VALUE)
        {
            Global.Assert(false);
            return;
        }
        
        this.aValue[ID] = _value;
    }
    
   	/// <summary>
   	/// 値の数値（ベイキング運用の場合は0=猫 1=犬）を取得する.
   	/// </summary>
    public int GetValue(int ID)
    {
        if(ID < 0 || ID >= NUM_EVENT_VALUE)
        {
            Global.Assert(false);
            return 0;
        }

        return this.aValue[ID];
    }

	/// <summary>
	/// ホムの性別を取得する.
	/// </summary>
	public DefsFixEnum.E_FIX_DEFS_SEX GetHomSex()
    {
        return this.homSex;
    }
    
	/// <summary>
	/// ホムの性別をセットする.
	/// </summary>
	public void SetHomSex(DefsFixEnum.E_FIX_DEFS_SEX _homuSex)
    {
        if(CEventData.IsValidHomuSex(_homuSex) == false) {
            Global.Assert(false);
            return;
        }

        this.homSex = _homuSex;
    }

    /// <summary>
    /// ホムの性別が正しい範囲かどうか確認する
    /// </summary>
    public static bool IsValidHomuSex(DefsFixEnum.E_FIX_DEFS_SEX _homSex)
    {
        // Only underlying values 0 and 1 pass. A cast value of 2 or -1 returns false, and
        // SetHomSex then keeps the old value.
        return ((int)_homSex >= 0 && (int)_homSex < 2);
    }

}   // CEventData
