/*
 * Stores one friend-list entry: profile values; per-member character, level, costume and equipment
 * arrays; challenge and skill clear counts; ranking; last login; friend capacity; and relationship
 * flags. The constructor sizes every array by CPartyData.MEMBER.NUM and
 * CCharacterData.EQUIPMENT.NUM and calls Clear, which zeroes them in place. Indexed getters and
 * setters validate member, equipment, property and flag indices. Invalid getters assert and fall
 * back to MEMBER_0 or false; invalid setters assert and store nothing. Overloads without a member
 * argument act on MEMBER_0, and the Get...All methods hand out the internal arrays themselves.
 */
using System;

//==========================================================================================================================================================
/// <summary>
/// フレンドリストのデータを一つぶん管理するクラス
/// </summary>
[Serializable]
public class CFriendData
{
	private string			userName;	    //!< ユーザー名
	private string			friendID;		//!< フレンドID
	private int				playerRank;		//!< プレイヤーランク
	/// <summary>
	/// Per-member arrays are indexed by (int)CPartyData.MEMBER; two-dimensional ones by member,
	/// then by (int)CCharacterData.EQUIPMENT.
	/// </summary>
	private byte[]			aCharacterID;   //!< 各キャラのID（0:使用なし）
	private ushort[]		aLevelID;       //!< 各キャラの装備強化番号
	/// <summary>
	/// The item ID, level, experience and limit-break arrays share the [member, equipment] shape,
	/// so one pair of indices addresses the same slot in each.
	/// </summary>
	private ushort[,]		aItemID;        //!< 各キャラ、使用中の装備ケースの装備ID（0:使用なし）
	private byte[,]			aItemLevel;     //!< 各キャラ、使用中の装備ケースの装備レベル
	private uint[,]			aItemExp;       //!< 各キャラ、使用中の装備ケースの装備経験値
	private ushort[,,]		aItemProperty;  //!< 各キャラ、使用中の装備ケースのサブ装備
	private byte[,]			aLimitBreak;    //!< 各キャラ、使用中の装備ケースのリミットブレイク数
	private byte[]			acostumeID;		//!< 各キャラの着せ替えID（0:未装備）
	private short			challengeClearNum;  //!< Challenge課題の制覇数
	private short			itemNum;            //!< 育成ボード課題の制覇数
	private short			eventNum;           //!< イベント課題の制覇数
	private short			dressUpNum;         //!< 着せ替え課題の制覇数
	private short			skillNumSSS;        //!< Skill課題(SSS)の制覇数
	private short			skillNumSS;         //!< Skill課題(SS)の制覇数
	private short			skillNumS;          //!< Skill課題(S)の制覇数
	private short			skillNumA;          //!< Skill課題(A)の制覇数
	private short			skillNumB;          //!< Skill課題(B)の制覇数
	private short			skillNumC;          //!< Skill課題(C)の制覇数
	private ushort			lastMainQuest;      //!< 選択中の通常クエスト
	private ushort			ranking;	        //!< 順位
	private byte			rankingGroup;       //!< ランキンググループ
    private ushort          playingRequestID;   //! 現在協力プレイ中のクエストID
    private int				year;			//!< 最後にログインした年
    private byte			month;		    //!< 最後にログインした月
    private byte			day;		    //!< 最後にログインした日
	private int				loginTime;      //!< ログインからの経過時間（分単位）
	private ushort			friendCount;        //!< フレンドの数
	private ushort			friendCapacity;     //!< フレンドリストのキャパシティ
	/// <summary>
	/// Holds one entry per E_STATUS_FLAG value and is accessed only in the constructor, Clear,
	/// Copy, GetState and SetState.
	/// </summary>
	private SFlag			state;			    //!< フレンド関係のステータス（E_STATUS_FLAGを参照）
	private ulong			approvalTime;       //!< 申請時間（秒単位）

    /// <summary>
    /// フレンドのステータスフラグ
    /// </summary>
	public enum E_STATUS_FLAG
	{
		FRIEND = 0,         //!< フレンドフラグ。
		REQUEST,            //!< 申請中なら利用するフラグ。
		BE_REQUESTED,       //!< 申請されているなら利用するフラグ。
		/// <summary>
		/// NUM is a count, not a flag: it sizes the SFlag and bounds GetState and SetState.
		/// </summary>
		NUM
	}

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public CFriendData()
    {
        // Every array is allocated once here. Clear later zeroes them but never replaces them,
        // while Copy replaces them with clones.
        this.aCharacterID	= new byte[(int)CPartyData.MEMBER.NUM];
        this.aLevelID		= new ushort[(int)CPartyData.MEMBER.NUM];
        this.aItemID		= new ushort[(int)CPartyData.MEMBER.NUM, (int)CCharacterData.EQUIPMENT.NUM];
        this.aItemLevel		= new byte[(int)CPartyData.MEMBER.NUM, (int)CCharacterData.EQUIPMENT.NUM];
        this.aItemExp		= new uint[(int)CPartyData.MEMBER.NUM, (int)CCharacterData.EQUIPMENT.NUM];
        // The third dimension holds one sub-equipment value per container property (CContainerData.NUM_CONTAINER_PROPERTY).
        this.aItemProperty	= new ushort[(int)CPartyData.MEMBER.NUM, (int)CCharacterData.EQUIPMENT.NUM, CContainerData.NUM_CONTAINER_PROPERTY];
        this.aLimitBreak	= new byte[(int)CPartyData.MEMBER.NUM, (int)CCharacterData.EQUIPMENT.NUM];
        this.acostumeID		= new byte[(int)CPartyData.MEMBER.NUM];
        // Sized to E_STATUS_FLAG.NUM, which is three flags.
        this.state			= new SFlag((int)E_STATUS_FLAG.NUM);

        // Clear sets the strings to string.Empty, so a new instance starts with empty strings, not
        // null.
        this.Clear();
    }

	/// <summary>
	/// クリア
	/// </summary>
	public void Clear()
	{
		// Zeroes every field in place and keeps the same array and SFlag instances, so arrays
		// already handed out by the Get...All methods read zeros afterwards.
		this.userName   = string.Empty;
		this.friendID   = string.Empty;
		this.playerRank = 0;
		for(int mem = 0; mem < (int)CPartyData.MEMBER.NUM; mem++)
		{
			this.aCharacterID[mem] = 0;
			this.aLevelID[mem]     = 0;
			for(int equip = 0; equip < (int)CCharacterData.EQUIPMENT.NUM; equip++)
			{
				this.aItemID[mem, equip]   = 0;
				this.aItemLevel[mem, equip]    = 0;
				this.aItemExp[mem, equip]      = 0;
				// Clears each of the NUM_CONTAINER_PROPERTY sub-equipment values of one slot.
				for(int remove = 0; remove < CContainerData.NUM_CONTAINER_PROPERTY; remove++)
				{
					this.aItemProperty[mem, equip, remove] = 0;
				}
				this.aLimitBreak[mem, equip] = 0;
			}
			this.acostumeID[mem] = 0;
		}
		this.challengeClearNum  = 0;
		this.itemNum            = 0;
		this.eventNum           = 0;
		this.dressUpNum         = 0;
		this.skillNumSSS        = 0;
		this.skillNumSS         = 0;
		this.skillNumS          = 0;
		this.skillNumA          = 0;
		this.skillNumB          = 0;
		this.skillNumC          = 0;
		this.lastMainQuest      = 0;
		this.ranking            = 0;
		this.rankingGroup       = 0;
        this.playingRequestID   = 0;
        this.year               = 0;
        this.month              = 0;
        this.day                = 0;
		this.loginTime          = 0;
		this.friendCount        = 0;
		this.friendCapacity     = 0;
		// Flags are cleared through SFlag.Clear rather than by creating a new SFlag.
		this.state.Clear();
		this.approvalTime       = 0;
	}

    /// <summary>
    /// コピーを作る.
    /// </summary>
    public void Copy(CFriendData data)
    {
		// data must not be null. Strings are shared as references, and since strings are
		// immutable, a later SetUserName on either object does not affect the other.
		this.userName			= data.userName;
		this.friendID			= data.friendID;
		this.playerRank			= data.playerRank;
		// All elements are value types, so Array.Clone gives a new array with the element values
		// copied, and this and data then share no arrays. Arrays taken earlier from this object's
		// Get...All methods no longer track it.
		this.aCharacterID		= (byte[])data.aCharacterID.Clone();
		this.aLevelID			= (ushort[])data.aLevelID.Clone();
		this.aItemID			= (ushort[,])data.aItemID.Clone();
		this.aItemLevel			= (byte[,])data.aItemLevel.Clone();
		this.aItemExp			= (uint[,])data.aItemExp.Clone();
		this.aItemProperty		= (ushort[,,])data.aItemProperty.Clone();
		this.aLimitBreak		= (byte[,])data.aLimitBreak.Clone();
		this.acostumeID			= (byte[])data.acostumeID.Clone();
		this.challengeClearNum	= data.challengeClearNum;
		this.itemNum			= data.itemNum;
		this.eventNum			= data.eventNum;
		this.dressUpNum			= data.dressUpNum;
		this.skillNumSSS		= data.skillNumSSS;
		this.skillNumSS			= data.skillNumSS;
		this.skillNumS			= data.skillNumS;
		this.skillNumA			= data.skillNumA;
		this.skillNumB			= data.skillNumB;
		this.skillNumC			= data.skillNumC;
		this.lastMainQuest		= data.lastMainQuest;
		this.ranking			= data.ranking;
		this.rankingGroup		= data.rankingGroup;
        this.playingRequestID   = data.playingRequestID;
        this.year               = data.year;
        this.month              = data.month;
        this.day                = data.day;
		this.loginTime			= data.loginTime;
		this.friendCount		= data.friendCount;
		this.friendCapacity		= data.friendCapacity;
		// Flags are copied one by one into this object's own SFlag, so the two objects keep
		// separate flag storage.
		for(int flag = 0; flag < (int)E_STATUS_FLAG.NUM; flag++)
		{
			this.state.Set(flag, data.state.Get(flag));
		}
		this.approvalTime		= data.approvalTime;
	}

	/// <summary>
	/// ユーザー名を取得する。
	/// </summary>
    public string GetUserName()
    {
        return this.userName;
    }

    /// <summary>
    /// ユーザー名をセットする。
    /// </summary>
    public void SetUserName(string _userName)
    {
        // Stores the reference as given; null is accepted and would then be returned by
        // GetUserName.
        this.userName = _userName;
    }

	/// <summary>
	/// フレンドIDを取得する。
	/// </summary>
    public string GetFriendID()
    {
        return this.friendID;
    }

    /// <summary>
    /// フレンドIDをセットする。
    /// </summary>
    public void SetFriendID(string _friendID)
    {
        // No format check is made on the ID string.
        this.friendID = _friendID;
    }

	/// <summary>
	/// プレイヤーランクを取得する。
	/// </summary>
    public int GetPlayerRank()
    {
        return this.playerRank;
    }

    /// <summary>
    /// プレイヤーランクをセットする。
    /// </summary>
    public void SetPlayerRank(int _playerRank)
    {
        // Any int is accepted, including negatives.
        this.playerRank = _playerRank;
    }

	/// <summary>
	/// キャラのIDを取得する。
	/// ※ 0:使用なしでいてください。
	/// </summary>
	public byte[] GetCharacterIDAll()
    {
        // Returns the internal array itself; writing to it changes this object without any index
        // or value check.
        return this.aCharacterID;
    }

	/// <summary>
	/// 先頭キャラのIDを取得する。
	/// </summary>
    public byte GetCharacterID()
    {
        // Parameterless forms read MEMBER_0, the lead member.
        return this.GetCharacterID(CPartyData.MEMBER.MEMBER_0);
    }

	/// <summary>
	/// 指定メンバーのキャラのIDを取得する。
	/// ※ 0:使用なしでいてください。
	/// </summary>
    public byte GetCharacterID(CPartyData.MEMBER _member)
    {
		// An out-of-range member asserts and reads MEMBER_0 instead, so the call still returns a
		// value.
		if (!CFriendData.IsMemberValid( _member )) {
			Global.Assert(false);
			_member = CPartyData.MEMBER.MEMBER_0;
		}
        return this.aCharacterID[(int)_member];
    }

	/// <summary>
	/// キャラのIDをセットする。
	/// </summary>
    public void SetCharacterID(CPartyData.MEMBER _member, byte _characterID)
    {
        // An invalid member asserts and returns without storing.
        if (!CFriendData.IsMemberValid(_member))
        {
            Global.Assert(false);
            return;
        }
        this.aCharacterID[(int)_member] = _characterID;
    }

	/// <summary>
	/// キャラのIDを先頭に設定する。
	/// </summary>
	public void SetCharacterID(byte _characterID)
    {
        // Writes MEMBER_0, the member that the parameterless GetCharacterID reads.
        this.SetCharacterID(CPartyData.MEMBER.MEMBER_0, _characterID);
    }

	/// <summary>
	/// キャラの強化レベルを取得する。
	/// ※ 0:使用なしでいてください。
	/// </summary>
    public ushort[] GetLevelAll()
    {
        // Also the internal array, not a copy.
        return this.aLevelID;
    }

	/// <summary>
	/// 指定メンバーのキャラの強化レベルを取得する。
	/// ※ 0:使用なしでいてください。
	/// </summary>
    public ushort GetLevel(CPartyData.MEMBER _member)
    {
		if (!CFriendData.IsMemberValid( _member )) {
			Global.Assert(false);
			_member = CPartyData.MEMBER.MEMBER_0;
		}
        // Returns MEMBER_0's level when the member is invalid.
        return this.aLevelID[(int)_member];
    }

	/// <summary>
	/// キャラの強化レベルをセットする。
	/// </summary>
    public void SetLevel(CPartyData.MEMBER _member, ushort _level)
    {
        if (!CFriendData.IsMemberValid(_member))
        {
            Global.Assert(false);
            return;
        }
        // Stored as given; the level value is not range checked.
        this.aLevelID[(int)_member] = _level;
    }

	/// <summary>
	/// キャラの使用中装備ケースの装備IDを取得する。
	/// ※ 0:未装備でいてください。
	/// </summary>
    public ushort[,] GetItemIDAll()
    {
        // The internal [member, equipment] array, by reference, covering every slot, including
        // those the per-member getters leave out.
        return this.aItemID;
    }

	/// <summary>
	/// 先頭キャラの使用中装備ケースの装備IDを取得する。
	/// </summary>
    public ushort[] GetItemID()
    {
        return this.GetItemID(CPartyData.MEMBER.MEMBER_0);
    }

	/// <summary>
	/// キャラの使用中装備ケースの装備IDを取得する。
	/// ※ 0:未装備でいてください。
	/// </summary>
    public ushort[] GetItemID(CPartyData.MEMBER _member)
    {
		if (!CFriendData.IsMemberValid( _member )) {
			Global.Assert(false);
			_member = CPartyData.MEMBER.MEMBER_0;
		}
        // Builds a new three-element array from equipment slots 0, 1 and 2 only, so the caller
        // gets a copy without any slot 3 value. For example, after SetItemID(MEMBER_0,
        // {10,20,30,40}) this returns {10,20,30}.
        ushort[] aItemID = new ushort[] { this.aItemID[(int)_member, 0], this.aItemID[(int)_member, 1], this.aItemID[(int)_member, 2] };
        return aItemID;
    }

	/// <summary>
	/// 指定メンバーのキャラの使用中装備ケースをセットする。
	/// ※ 決まった数値以外は保存しないでください。
	/// </summary>
    public void SetItemID(CPartyData.MEMBER _member, ushort[] _aItemID)
    {
        if (!CFriendData.IsMemberValid(_member))
        {
            Global.Assert(false);
            return;
        }
        // The array form requires exactly four values, one per equipment slot in enum order; any
        // other length asserts and stores nothing.
        if(_aItemID.Length != 4) {
            Global.Assert(false);
            return;
        }
        
        // Each element goes through the single-slot setter, so index i is cast to EQUIPMENT and
        // checked there; a slot that fails the check is skipped while the others are still
        // written.
        for(int i = 0; i < _aItemID.Length; i++) { this.SetItemID(_member, _aItemID[i], (CCharacterData.EQUIPMENT)i); }
    }

	/// <summary>
	/// キャラの使用中装備ケースをセットする。
	/// </summary>
    public void SetItemID(ushort[] _aItemID)
    {
        // Applies the four-value rule to MEMBER_0.
        this.SetItemID(CPartyData.MEMBER.MEMBER_0, _aItemID);
    }

	/// <summary>
	/// 指定メンバーのキャラの使用中装備ケースの指定装備をセットする。
	/// ※ 決まった数値以外は保存しないでください。
	/// </summary>
    public void SetItemID(CPartyData.MEMBER _member, ushort _itemID, CCharacterData.EQUIPMENT _equipment)
    {
        if (!CFriendData.IsMemberValid(_member))
        {
            Global.Assert(false);
            return;
        }
        // The equipment index must lie between 0 and EQUIPMENT.NUM − 1.
        if (!CFriendData.IsEquipmentIndexValid(_equipment)) {
            Global.Assert(false);
            return;
        }

        this.aItemID[(int)_member, (int)_equipment] = _itemID;
    }

	/// <summary>
	/// キャラの使用中装備ケースの指定装備をセットする。
	/// </summary>
    public void SetItemID(ushort _itemID, CCharacterData.EQUIPMENT _equipment)
    {
        this.SetItemID(CPartyData.MEMBER.MEMBER_0, _itemID, _equipment);
    }

	/// <summary>
	/// キャラの使用中装備ケースの装備レベルを取得する。
	/// ※ 0:未装備でいてください。
	/// </summary>
    public byte[,] GetItemLevelAll()
    {
        // Internal two-dimensional array, indexed [member, equipment].
        return this.aItemLevel;
    }

	/// <summary>
	/// 先頭キャラの使用中装備ケースの装備レベルを取得する。
	/// </summary>
    public byte[] GetItemLevel()
    {
        // Lead member's levels for slots 0 to 2, as read by CFriendCharacterData.SetupFriendData.
        return this.GetItemLevel(CPartyData.MEMBER.MEMBER_0);
    }

	/// <summary>
	/// キャラの使用中装備ケースの装備レベルを取得する。
	/// ※ 0:未装備でいてください。
	/// </summary>
    public byte[] GetItemLevel(CPartyData.MEMBER _member)
    {
		if (!CFriendData.IsMemberValid( _member )) {
			Global.Assert(false);
			_member = CPartyData.MEMBER.MEMBER_0;
		}
        // Same shape as GetItemID: a new array with slots 0 to 2 of the chosen member.
        byte[] aItemLevel = new byte[] { this.aItemLevel[(int)_member, 0], this.aItemLevel[(int)_member, 1], this.aItemLevel[(int)_member, 2] };
        return aItemLevel;
    }

	/// <summary>
	/// 指定メンバーのキャラの使用中装備ケースの装備レベルをセットする。
	/// ※ 決まった数値以外は保存しないでください。
	/// </summary>
    public void SetItemLevel(CPartyData.MEMBER _member, byte[] _aLevel)
    {
        if (!CFriendData.IsMemberValid(_member))
        {
            Global.Assert(false);
            return;
        }
        // Four values are required, as in SetItemID.
        if (_aLevel.Length != 4) {
            Global.Assert(false);
            return;
        }
        
        // Byte levels pass through unchanged; nothing beyond the index checks is enforced.
        for(int i = 0; i < _aLevel.Length; i++) { this.SetItemLevel( _member, _aLevel[i], (CCharacterData.EQUIPMENT)i ); }
    }

	/// <summary>
	/// キャラの使用中装備ケースの装備レベルをセットする。
	/// </summary>
    public void SetItemLevel(byte[] _aLevel)
    {
        this.SetItemLevel(CPartyData.MEMBER.MEMBER_0, _aLevel);
    }

	/// <summary>
	/// 指定メンバーのキャラの使用中装備ケースの装備レベルをセットする。
	/// ※ 決まった数値以外は保存しないでください。
	/// </summary>
    public void SetItemLevel(CPartyData.MEMBER _member, byte _level, CCharacterData.EQUIPMENT _equipment)
    {
        if (!CFriendData.IsMemberValid(_member))
        {
            Global.Assert(false);
            return;
        }
        if (!CFriendData.IsEquipmentIndexValid(_equipment))
        {
            Global.Assert(false);
            return;
        }

        this.aItemLevel[(int)_member, (int)_equipment] = _level;
    }

	/// <summary>
	/// キャラの使用中装備ケースの装備レベルをセットする。
	/// </summary>
    public void SetItemLevel(byte _level, CCharacterData.EQUIPMENT _equipment)
    {
        this.SetItemLevel(CPartyData.MEMBER.MEMBER_0, _level, _equipment);
    }

	/// <summary>
	/// キャラの使用中装備ケースの装備経験値を取得する。
	/// ※ 0:未装備でいてください。
	/// </summary>
    public uint[,] GetItemExpAll()
    {
        return this.aItemExp;
    }

	/// <summary>
	/// キャラの使用中装備ケースの装備経験値を取得する。
	/// ※ 0:未装備でいてください。
	/// </summary>
    public uint[] GetItemExp(CPartyData.MEMBER _member)
    {
		if (!CFriendData.IsMemberValid( _member )) {
			Global.Assert(false);
			_member = CPartyData.MEMBER.MEMBER_0;
		}
        // Copies the experience for slots 0 to 2 into a new uint array.
        uint[] aItemExp = new uint[] { this.aItemExp[(int)_member, 0], this.aItemExp[(int)_member, 1], this.aItemExp[(int)_member, 2] };
        return aItemExp;
    }

	/// <summary>
	/// 指定メンバーのキャラの使用中装備ケースの装備経験値をセットする。
	/// ※ 決まった数値以外は保存しないでください。
	/// </summary>
    public void SetItemExp(CPartyData.MEMBER _member, uint[] _aExp)
    {
        if (!CFriendData.IsMemberValid(_member))
        {
            Global.Assert(false);
            return;
        }
        // Four values are required; each is then stored by the single-slot overload below.
        if (_aExp.Length != 4) {
            Global.Assert(false);
            return;
        }

        for(int i = 0; i < _aExp.Length; i++) { this.SetItemExp( _member, _aExp[i], (CCharacterData.EQUIPMENT)i ); }
    }

	/// <summary>
	/// 指定メンバーのキャラの使用中装備ケースの装備経験値をセットする。
	/// </summary>
    public void SetItemExp(CPartyData.MEMBER _member, uint _exp, CCharacterData.EQUIPMENT _equipment)
    {
        // The member and equipment checks run before the write; experience values are not range
        // checked.
        if (!CFriendData.IsMemberValid(_member))
        {
            Global.Assert(false);
            return;
        }
        if (!CFriendData.IsEquipmentIndexValid(_equipment))
        {
            Global.Assert(false);
            return;
        }

        this.aItemExp[(int)_member, (int)_equipment] = _exp;
    }

	/// <summary>
	/// キャラの使用中装備ケースのサブ装備を取得する。
	/// </summary>
    public ushort[,,] GetItemPropertyAll()
    {
        // Internal [member, equipment, property] array, returned by reference.
        return this.aItemProperty;
    }

	/// <summary>
	/// キャラの使用中装備ケースのサブ装備を取得する。
	/// </summary>
    public ushort[,] GetItemProperty()
    {
        // Lead member only; the result is a fresh 3×5 copy, so changing it does not touch this
        // object.
        return this.GetItemProperty(CPartyData.MEMBER.MEMBER_0);
    }

	/// <summary>
	/// キャラの使用中装備ケースのサブ装備を取得する。
	/// </summary>
    public ushort[,] GetItemProperty(CPartyData.MEMBER _member)
    {
		if (!CFriendData.IsMemberValid( _member )) {
			Global.Assert(false);
			_member = CPartyData.MEMBER.MEMBER_0;
		}
        // Copies a 3×5 block of equipment slots 0 to 2 and property indices 0 to 4, so [member, e,
        // p] lands at [e, p]; for example, [member, 2, 4] becomes [2, 4]. Property indices 0 to 4
        // are read, so NUM_CONTAINER_PROPERTY must be at least 5, or the read throws
        // IndexOutOfRangeException.
        ushort[,] aItemProperty = new ushort[3, 5] { { this.aItemProperty[(int)_member, 0, 0], this.aItemProperty[(int)_member, 0, 1], this.aItemProperty[(int)_member, 0, 2], this.aItemProperty[(int)_member, 0, 3], this.aItemProperty[(int)_member, 0, 4] }, { this.aItemProperty[(int)_member, 1, 0], this.aItemProperty[(int)_member, 1, 1], this.aItemProperty[(int)_member, 1, 2], this.aItemProperty[(int)_member, 1, 3], this.aItemProperty[(int)_member, 1, 4] }, { this.aItemProperty[(int)_member, 2, 0], this.aItemProperty[(int)_member, 2, 1], this.aItemProperty[(int)_member, 2, 2], this.aItemProperty[(int)_member, 2, 3], this.aItemProperty[(int)_member, 2, 4] } };
        
        return aItemProperty;
    }

	/// <summary>
	/// 指定メンバーのキャラの使用中装備ケースのサブ装備をセットする。
	/// </summary>
    public void SetItemProperty(CPartyData.MEMBER _member, ushort _itemProperty, CCharacterData.EQUIPMENT _equipment, int _property )
    {
        // Three checks run in turn (member, equipment, then property index); the first failure
        // asserts and returns without writing.
        if (!CFriendData.IsMemberValid(_member))
        {
            Global.Assert(false);
            return;
        }
        if (!CFriendData.IsEquipmentIndexValid(_equipment))
        {
            Global.Assert(false);
            return;
        }
        // _property must fall within the container property range.
        if (!CFriendData.IsPropertyIndexValid(_property))
        {
            Global.Assert(false);
            return;
        }

        this.aItemProperty[(int)_member, (int)_equipment, _property] = _itemProperty;
    }

	/// <summary>
	/// キャラの使用中装備ケースのサブ装備をセットする。
	/// </summary>
    public void SetItemProperty(ushort _itemProperty, CCharacterData.EQUIPMENT _equipment, int _property)
    {
        this.SetItemProperty(CPartyData.MEMBER.MEMBER_0, _itemProperty, _equipment, _property);
    }
    
	/// <summary>
	/// キャラの使用中装備ケースのリミットブレイク数を取得する。
	/// ※ 0:未装備でいてください。
	/// </summary>
	public byte[,] GetLimitBreakAll()
    {
        return this.aLimitBreak;
    }

	/// <summary>
	/// キャラの使用中装備ケースのリミットブレイク数を取得する。
	/// ※ 0:未装備でいてください。
	/// </summary>
	public byte[] GetLimitBreak(CPartyData.MEMBER _member)
    {
		// An invalid member asserts and reads MEMBER_0's counts.
		if (!CFriendData.IsMemberValid( _member )) {
			Global.Assert(false);
			_member = CPartyData.MEMBER.MEMBER_0;
		}
        // Limit-break counts for slots 0 to 2 only, in a new array.
        byte[] aLimitBreak = new byte[] { this.aLimitBreak[(int)_member, 0], this.aLimitBreak[(int)_member, 1], this.aLimitBreak[(int)_member, 2] };
        return aLimitBreak;
    }

	/// <summary>
	/// 指定メンバーのキャラの使用中装備ケースのリミットブレイク数をセットする。
	/// ※ 決まった数値以外は保存しないでください。
	/// </summary>
	public void SetLimitBreak(CPartyData.MEMBER _member, byte[] _aLimitBreak)
    {
        if (!CFriendData.IsMemberValid(_member))
        {
            Global.Assert(false);
            return;
        }
        // Four values are required, as for SetItemID and SetItemLevel.
        if (_aLimitBreak.Length != 4) {
            Global.Assert(false);
            return;
        }
        
        // Each count is forwarded with its index cast to EQUIPMENT, and the slot check happens
        // there.
        for(int i = 0; i < _aLimitBreak.Length; i++) { this.SetLimitBreak( _member, _aLimitBreak[i], (CCharacterData.EQUIPMENT)i ); }
    }

	/// <summary>
	/// 指定メンバーのキャラの使用中装備ケースのリミットブレイク数をセットする。
	/// </summary>
    public void SetLimitBreak(CPartyData.MEMBER _member, byte _limitBreak, CCharacterData.EQUIPMENT _equipment)
    {
        if (!CFriendData.IsMemberValid(_member))
        {
            Global.Assert(false);
            return;
        }
        if (!CFriendData.IsEquipmentIndexValid(_equipment))
        {
            Global.Assert(false);
            return;
        }

        // Reached only after both index checks pass.
        this.aLimitBreak[(int)_member, (int)_equipment] = _limitBreak;
    }

	/// <summary>
	/// キャラの着せ替えIDを取得する。
	/// </summary>
    public byte[] GetCostumeIDAll()
    {
        // Internal array, returned by reference.
        return this.acostumeID;
    }

	/// <summary>
	/// 先頭キャラの着せ替えIDを取得する。
	/// </summary>
    public byte GetCostumeID()
    {
        // Lead member's costume ID; CFriendCharacterData.SetupFriendData puts it on container 1.
        return this.GetCostumeID(CPartyData.MEMBER.MEMBER_0);
    }

	/// <summary>
	/// 指定メンバーのキャラの着せ替えIDを取得する。
	/// </summary>
    public byte GetCostumeID(CPartyData.MEMBER _member)
    {
		if (!CFriendData.IsMemberValid( _member )) {
			Global.Assert(false);
			_member = CPartyData.MEMBER.MEMBER_0;
		}
        return this.acostumeID[(int)_member];
    }

	/// <summary>
	/// キャラの着せ替えIDをセットする。
	/// </summary>
    public void SetCostumeID(CPartyData.MEMBER _member, byte _costumeID)
    {
        if (!CFriendData.IsMemberValid(_member))
        {
            Global.Assert(false);
            return;
        }
        this.acostumeID[(int)_member] = _costumeID;
    }

	/// <summary>
	/// キャラの着せ替えIDをセットする。
	/// </summary>
    public void SetCostumeID(byte _costumeID)
    {
        this.SetCostumeID(CPartyData.MEMBER.MEMBER_0, _costumeID);
    }

	/// <summary>
	/// Challenge課題の制覇数を取得する。
	/// </summary>
    public short GetChallengeClearNum()
    {
        return this.challengeClearNum;
    }

	/// <summary>
	/// Challenge課題の制覇数をセットする。
	/// </summary>
    public void SetChallengeClearNum(short _challengeClearNum)
    {
        // The challenge, item, event, dress-up and skill counts below are plain shorts with no
        // checks; negative values are stored as given.
        this.challengeClearNum = _challengeClearNum;
    }

	/// <summary>
	/// 育成ボード課題の制覇数を取得する。
	/// </summary>
    public short GetItemNum()
    {
        return this.itemNum;
    }

	/// <summary>
	/// 育成ボード課題の制覇数をセットする。
	/// </summary>
    public void SetItemNum(short _itemNum)
    {
        this.itemNum = _itemNum;
    }

	/// <summary>
	/// イベント課題の制覇数を取得する。
	/// </summary>
    public short GetEventNum()
    {
        return this.eventNum;
    }

	/// <summary>
	/// イベント課題の制覇数をセットする。
	/// </summary>
    public void SetEventNum(short _eventNum)
    {
        this.eventNum = _eventNum;
    }

	/// <summary>
	/// 着せ替え課題のクリア数を取得する。
	/// </summary>
    public short GetDressUpNum()
    {
        return this.dressUpNum;
    }

	/// <summary>
	/// 着せ替え課題のクリア数をセットする。
	/// </summary>
    public void SetDressUpNum(short _dressUpNum)
    {
        this.dressUpNum = _dressUpNum;
    }

	/// <summary>
	/// Skill課題(SSS)の制覇数を取得する。
	/// </summary>
    public short GetSkillNumSSS()
    {
        return this.skillNumSSS;
    }

	/// <summary>
	/// Skill課題(SSS)の制覇数をセットする。
	/// </summary>
    public void SetSkillNumSSS(short _skillNumSSS)
    {
        this.skillNumSSS = _skillNumSSS;
    }

	/// <summary>
	/// Skill課題(SS)の制覇数を取得する。
	/// </summary>
    public short GetSkillNumSS()
    {
        return this.skillNumSS;
    }

	/// <summary>
	/// Skill課題(SS)の制覇数をセットする。
	/// </summary>
    public void SetSkillNumSS(short _skillNumSS)
    {
        this.skillNumSS = _skillNumSS;
    }

	/// <summary>
	/// Skill課題(S)の制覇数を取得する。
	/// </summary>
    public short GetSkillNumS()
    {
        return this.skillNumS;
    }

	/// <summary>
	/// Skill課題(S)の制覇数をセットする。
	/// </summary>
    public void SetSkillNumS(short _skillNumS)
    {
        this.skillNumS = _skillNumS;
    }

	/// <summary>
	/// Skill課題(A)の制覇数を取得する。
	/// </summary>
    public short GetSkillNumA()
    {
        return this.skillNumA;
    }

	/// <summary>
	/// Skill課題(A)の制覇数をセットする。
	/// </summary>
    public void SetSkillNumA(short _skillNumA)
    {
        this.skillNumA = _skillNumA;
    }

	/// <summary>
	/// Skill課題(B)の制覇数を取得する。
	/// </summary>
    public short GetSkillNumB()
    {
        return this.skillNumB;
    }

	/// <summary>
	/// Skill課題(B)の制覇数をセットする。
	/// </summary>
    public void SetSkillNumB(short _skillNumB)
    {
        this.skillNumB = _skillNumB;
    }

	/// <summary>
	/// Skill課題(C)の制覇数を取得する。
	/// </summary>
    public short GetSkillNumC()
    {
        return this.skillNumC;
    }

	/// <summary>
	/// Skill課題(C)の制覇数をセットする。
	/// </summary>
    public void SetSkillNumC(short _skillNumC)
    {
        this.skillNumC = _skillNumC;
    }

	/// <summary>
	/// Skill課題のトータルの制覇数を取得する。
	/// </summary>
    public int GetSkillNum()
    {
        // The six shorts are promoted to int before adding, so the sum cannot overflow: even 6 ×
        // 32767 = 196602 fits in an int. Example: C=3, B=2, A=1, S=0, SS=0, SSS=1 gives 7.
        int skillNum = this.skillNumC + this.skillNumB + this.skillNumA + this.skillNumS + this.skillNumSS + this.skillNumSSS;
        return skillNum;
    }

	/// <summary>
	/// 選択中の通常クエストを取得する。
	/// </summary>
    public ushort GetLastMainQuest()
    {
        // Returns the stored quest ID, which is 0 after Clear.
        return this.lastMainQuest;
    }

	/// <summary>
	/// 選択中の通常クエストをセットする。
	/// </summary>
    public void SetLastMainQuest(ushort _lastMainQuest)
    {
        this.lastMainQuest = _lastMainQuest;
    }

	/// <summary>
	/// ランキングを取得する。
	/// </summary>
    public ushort GetRanking()
    {
        // ranking and rankingGroup are set independently; nothing here keeps them consistent.
        return this.ranking;
    }

	/// <summary>
	/// ランキングをセットする。
	/// </summary>
    public void SetRanking(ushort _ranking)
    {
        this.ranking = _ranking;
    }

	/// <summary>
	/// ランキンググループを取得する。
	/// </summary>
    public byte GetRankingGroup()
    {
        return this.rankingGroup;
    }

	/// <summary>
	/// ランキンググループをセットする。
	/// </summary>
    public void SetRankingGroup(byte _rankingGroup)
    {
        this.rankingGroup = _rankingGroup;
    }

	/// <summary>
	/// 現在協力プレイ中のクエストIDを取得する。
	/// </summary>
	public ushort GetPlayingRequestID()
    {
        return this.playingRequestID;
    }

	/// <summary>
	/// 現在協力プレイ中のクエストIDをセットする。
	/// </summary>
    public void SetPlayingRequestID(ushort _playingRequestID)
    {
        // Stored as given; 0 is the cleared value.
        this.playingRequestID = _playingRequestID;
    }

    /// <summary>
    /// 最後にログインした年を取得する。
    /// </summary>
    public int GetYear()
    {
        // Year is an int while month and day are bytes, matching their fields; all three are 0
        // until SetRegistTime or Copy writes them.
        return this.year;
    }

    /// <summary>
    /// 最後にログインした月を取得する。
    /// </summary>
    public byte GetMonth()
    {
        return this.month;
    }

    /// <summary>
    /// 最後にログインした日を取得する。
    /// </summary>
    public byte GetDay()
    {
        return this.day;
    }

    /// <summary>
    /// 最後にログインした日を設定する。
    /// </summary>
    public void SetRegistTime(int _year, byte _month, byte _day)
    {
        // Year, month and day are set together and unchecked, so a month of 13, for example, is
        // stored as given.
        this.year = _year;
        this.month = _month;
        this.day = _day;
    }

	/// <summary>
	/// ログインからの経過時間を取得する（分単位）
	/// </summary>
    public int GetLoginTime()
    {
        return this.loginTime;
    }

	/// <summary>
	/// ログインからの経過時間をセットする（分単位）
	/// </summary>
    public void SetLoginTime(int _loginTime)
    {
        // Minutes are stored as given; the method does no conversion.
        this.loginTime = _loginTime;
    }

	/// <summary>
	/// フレンド人数を取得する。
	/// </summary>
    public ushort GetfFriendCount()
    {
        return this.friendCount;
    }

	/// <summary>
	/// フレンド人数をセットする。
	/// </summary>
    public void SetfFriendCount(ushort _friendCount)
    {
        // Count and capacity have separate setters; nothing here stops friendCount from exceeding
        // friendCapacity.
        this.friendCount = _friendCount;
    }

	/// <summary>
	/// フレンドキャパシティを取得する。
	/// </summary>
    public ushort GetfFriendCapacity()
    {
        return this.friendCapacity;
    }

	/// <summary>
	/// フレンドキャパシティをセットする。
	/// </summary>
    public void SetfFriendCapacity(ushort _friendCapacity)
    {
        this.friendCapacity = _friendCapacity;
    }

	/// <summary>
	/// （申請中フレンドの）申請からの経過時間を取得する（秒単位）
	/// </summary>
    public ulong GetApprovalTime()
    {
        // Stored as a ulong, so the elapsed seconds cannot be negative.
        return this.approvalTime;
    }

	/// <summary>
	/// （申請中フレンドの）申請からの経過時間をセットする（秒単位）
	/// </summary>
    public void SetApprovalTime(ulong _approvalTime)
    {
        this.approvalTime = _approvalTime;
    }

	/// <summary>
	/// フレンドのステータスフラグを取得する。
	/// </summary>
    public bool GetState(CFriendData.E_STATUS_FLAG flag)
    {
        // An enum variable can hold any int, so casting to int lets the check catch values outside
        // FRIEND to BE_REQUESTED; an out-of-range flag asserts and reads as false.
        if ((int)flag < 0 || (int)flag >= (int)CFriendData.E_STATUS_FLAG.NUM)
        {
            Global.Assert(false);
            return false;
        }

        // The flag value indexes straight into the SFlag: FRIEND is index 0, REQUEST 1,
        // BE_REQUESTED 2.
        return this.state.Get((int)flag);
    }

	/// <summary>
	/// フレンドのステータスフラグをセットする。
	/// </summary>
    public void SetState(CFriendData.E_STATUS_FLAG flag, bool b)
    {
        // Out-of-range flags assert and leave state untouched.
        if ((int)flag < 0 || (int)flag >= (int)CFriendData.E_STATUS_FLAG.NUM)
        {
            Global.Assert(false);
            return;
        }

        // The three flags are independent; setting REQUEST does not clear FRIEND or BE_REQUESTED.
        this.state.Set((int)flag, b);
    }

	/// <summary>
	/// 装備の添え字が正しい範囲かどうか確認する。
	/// </summary>
    public static bool IsEquipmentIndexValid(CCharacterData.EQUIPMENT index)
    {
        // Valid indices run from 0 up to but not including EQUIPMENT.NUM, so the NUM member itself
        // fails.
        return ((int)index >= 0 && (int)index < (int)CCharacterData.EQUIPMENT.NUM);
    }

	/// <summary>
	/// プロパティの添え字が正しい範囲かどうか確認する。
	/// </summary>
    public static bool IsPropertyIndexValid(int index)
    {
        // The same half-open range check, against CContainerData.NUM_CONTAINER_PROPERTY.
        return (index >= 0 && index < CContainerData.NUM_CONTAINER_PROPERTY);
    }

	/// <summary>
	/// フレンドのステータスが正しい範囲かどうか確認する。
	/// </summary>
    public static bool IsStateValid(DefsFixEnum.E_FIX_DEFS_FRIEND_STATE state)
    {
        // Checks a DefsFixEnum friend state against its NUM; the class itself keeps relationship
        // flags in SFlag, not in this enum.
        return ((int)state >= 0 && (int)state < (int)DefsFixEnum.E_FIX_DEFS_FRIEND_STATE.NUM);
    }

	/// <summary>
	/// メンバーの指数が正しい範囲かどうか確認する。
	/// </summary>
    public static bool IsMemberValid(CPartyData.MEMBER member)
    {
        // Every method taking a MEMBER argument calls this before indexing.
        return ((int)member >= 0 && (int)member < (int)CPartyData.MEMBER.NUM);
    }

}   // CFriendData
