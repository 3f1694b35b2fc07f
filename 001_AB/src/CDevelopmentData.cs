/*
 * Keeps the player's development progress: the initial map, challenge clear counts, the current
 * intercept battle (quest, appear and clear dates, progress, clear count, score), support and
 * delivery clear counts, five limited-challenge slots, and a flag set. Init rebuilds everything
 * from two server structures, a core record and a fluctuating summary record, after a Clear. The
 * limited-challenge data lives in three parallel arrays of length LIMITED_CHALLENGE.NUM, one each
 * for quest ID, end date and counter, indexed by slot. Every indexed accessor validates the slot
 * first and, when invalid, asserts and either returns a neutral value or does nothing.
 */
using System;

/// <summary>
/// 発展情報データ
/// </summary>
[Serializable]
public class CDevelopmentData
{
	/// <summary>
	/// Bit positions in sFlag. NUM sets the flag count, which is currently one.
	/// </summary>
	public enum FLAG
	{
		INTERCEPT_CHALLENGE = 0,	// 横槍戦参加フラグ
		
		NUM							
	}
	
	/// <summary>
	/// Slot indices into the three limited-challenge arrays. NUM, which is five, sizes them.
	/// </summary>
	public enum LIMITED_CHALLENGE
	{
		CHALLENGE_0 = 0,	// １枠目
		CHALLENGE_1,		// ２枠目
		CHALLENGE_2,		// ３枠目
		CHALLENGE_3,		// ４枠目
		CHALLENGE_4,		// ５枠目
		
		NUM
	}
	
	private byte					initialMap;				// 最初に表示されていたマップ
	private byte					challengeClearNum;		// クエストチャレンジクリア数
	private ushort					interceptQuestID;		// 横槍戦との交戦ID
	private DateTime				interceptAppearDate;	// 横槍戦出現日時
	private DateTime				interceptClearDate;		// 横槍戦クリア日時
	private uint					interceptProgress;		// 横槍戦の進捗状況
	private ushort					interceptClearNum;		// 横槍戦クリア数
	private byte					interceptScore;			// 横槍戦のスコア
	private DateTime				supportRequestDate;		// 救援要請日時
	private ushort					supportClearNum;		// 救援任務クリア数
	private ushort					customerClearNum;		// 配達クリア数
	private ushort[]				aLimitedChallengeID;	// 限定チャレンジのID達
	private DateTime[]				aLimitedChallengeDate;	// 限定チャレンジの終了日時
	private ushort[]				aLimitedChallengeCounter;	// 限定チャレンジのカウンタ
	private SFlag sFlag;

	/// <summary>
	/// Constructor.
	/// </summary>
	public CDevelopmentData()
	{
		// All three arrays share one length, so a slot index means the same challenge in each.
		aLimitedChallengeID = new ushort[ (int)LIMITED_CHALLENGE.NUM];
		aLimitedChallengeDate = new DateTime[ (int)LIMITED_CHALLENGE.NUM];
		aLimitedChallengeCounter = new ushort[ (int)LIMITED_CHALLENGE.NUM];
		sFlag = new SFlag( (int)FLAG.NUM );
		Clear();
	}

	/// <summary>
	/// The initial map, challenge clear count, intercept quest ID and support request date come
	/// from the summary record; every other value comes from the core record.
	/// </summary>
	public void Init( S_UT_DEVELOPMENT_CORE utDevelopmentCore, S_UT_DEVELOPMENT_FLUCTUATE utDevelopmentSummary )
	{
		Clear();
		initialMap 				= utDevelopmentSummary.INITIAL_MAP;
		challengeClearNum 		= utDevelopmentSummary.CHALLENGE_CLEAR_NUM;
		interceptQuestID 		= utDevelopmentSummary.INTERCEPT_QUEST_ID;
		// Server dates are strings converted by STimeStamp.Parse.
		interceptAppearDate 	= STimeStamp.Parse( utDevelopmentCore.INTERCEPT_APPEAR_DATE );
		interceptClearDate 		= STimeStamp.Parse( utDevelopmentCore.INTERCEPT_CLEAR_DATE );
		interceptProgress 		= utDevelopmentCore.INTERCEPT_PROGRESS;
		interceptClearNum 		= utDevelopmentCore.INTERCEPT_CLEAR_NUM;
		interceptScore 			= utDevelopmentCore.INTERCEPT_SCORE;
		supportRequestDate 		= STimeStamp.Parse( utDevelopmentSummary.SUPPORT_REQUEST_DATE );
		supportClearNum 		= utDevelopmentCore.SUPPORT_CLEAR_NUM;
		customerClearNum 		= utDevelopmentCore.CUSTOMER_CLEAR_NUM;
		// The five separate server fields are gathered into an array so they pass through the
		// array setter's length check and per-slot validation.
		ushort[] id = new ushort[]{
			utDevelopmentCore.LIMITED_CHALLENGE_ID_0,
			utDevelopmentCore.LIMITED_CHALLENGE_ID_1,
			utDevelopmentCore.LIMITED_CHALLENGE_ID_2,
			utDevelopmentCore.LIMITED_CHALLENGE_ID_3,
			utDevelopmentCore.LIMITED_CHALLENGE_ID_4
		};
		SetLimitedChallengeID( id );
		DateTime[] date = new DateTime[]{
			STimeStamp.Parse( utDevelopmentCore.LIMITED_CHALLENGE_DATE_0 ),
			STimeStamp.Parse( utDevelopmentCore.LIMITED_CHALLENGE_DATE_1 ),
			STimeStamp.Parse( utDevelopmentCore.LIMITED_CHALLENGE_DATE_2 ),
			STimeStamp.Parse( utDevelopmentCore.LIMITED_CHALLENGE_DATE_3 ),
			STimeStamp.Parse( utDevelopmentCore.LIMITED_CHALLENGE_DATE_4 )
		};
		SetLimitedChallengeDate( date );
		ushort[] counter = new ushort[]{
			utDevelopmentCore.LIMITED_CHALLENGE_COUNTER_0,
			utDevelopmentCore.LIMITED_CHALLENGE_COUNTER_1,
			utDevelopmentCore.LIMITED_CHALLENGE_COUNTER_2,
			utDevelopmentCore.LIMITED_CHALLENGE_COUNTER_3,
			utDevelopmentCore.LIMITED_CHALLENGE_COUNTER_4
		};
		SetLimitedChallengeCounter( counter );

		// The core record's single FLAGS byte is unpacked into sFlag at byte 0.
		sFlag.SetByte( 0, utDevelopmentCore.FLAGS ); // フラグを展開
	}
	
	/// <summary>
	/// Dates reset to STimeStamp.INVALID_DATE_TIME rather than a zero date, and every array slot is
	/// reset without reallocating the arrays.
	/// </summary>
	public void Clear()
	{
		initialMap					= 0;
		challengeClearNum			= 0;
		interceptQuestID			= 0;
		interceptAppearDate			= STimeStamp.INVALID_DATE_TIME;
		interceptClearDate			= STimeStamp.INVALID_DATE_TIME;
		interceptProgress			= 0;
		interceptClearNum			= 0;
		interceptScore				= 0;
		supportRequestDate			= STimeStamp.INVALID_DATE_TIME;
		supportClearNum				= 0;
		customerClearNum			= 0;
		for( int i = 0; i < aLimitedChallengeID.Length; i++ ) {
			aLimitedChallengeID[ i ] = 0;
		}
		for( int i = 0; i < aLimitedChallengeDate.Length; i++ ) {
			aLimitedChallengeDate[ i ] = STimeStamp.INVALID_DATE_TIME;
		}
		for( int i = 0; i < aLimitedChallengeCounter.Length; i++ ) {
			aLimitedChallengeCounter[ i ] = 0;
		}
		sFlag.Clear();
	}

	public byte GetInitialMap()
	{
		return initialMap;
	}

	public void SetInitialMap( byte _initialMap )
	{
		initialMap = _initialMap;
	}

	public byte GetChallengeClearNum()
	{
		return challengeClearNum;
	}
	
	public void SetChallengeClearNum( byte _challengeClearNum )
	{
		challengeClearNum = _challengeClearNum;
	}

	public ushort GetInterceptQuestID()
	{
		return interceptQuestID;
	}

	public void SetInterceptQuestID( ushort _interceptQuestID )
	{
		interceptQuestID = _interceptQuestID;
	}

	public DateTime GetInterceptAppearDate()
	{
		return interceptAppearDate;
	}
	
	public void SetInterceptAppearDate( DateTime _interceptAppearDate )
	{
		interceptAppearDate = _interceptAppearDate;
	}

	public DateTime GetInterceptClearDate()
	{
		return interceptClearDate;
	}
	
	public void SetInterceptClearDate( DateTime _interceptClearDate )
	{
		interceptClearDate = _interceptClearDate;
	}
	
	public uint GetInterceptProgress()
	{
		return interceptProgress;
	}
	
	public void SetInterceptProgress( uint _interceptProgress )
	{
		interceptProgress = _interceptProgress;
	}
	
	public ushort GetInterceptClearNum()
	{
		return interceptClearNum;
	}

	public void SetInterceptClearNum( ushort _interceptClearNum )
	{
		interceptClearNum = _interceptClearNum;
	}
	
	public byte GetInterceptScore()
	{
		return interceptScore;
	}
	
	public void SetInterceptScore( byte _interceptScore )
	{
		interceptScore = _interceptScore;
	}

	public DateTime GetSupportRequestDate()
	{
		return supportRequestDate;
	}
	
	public void SetSupportRequestDate( DateTime _supportRequestDate )
	{
		supportRequestDate = _supportRequestDate;
	}

	/// <summary>
	/// 救援任務クリア数を取得する.
	/// </summary>
	/// <returns>
	/// 救援任務クリア数.
	/// </returns>
	public ushort GetSupportClearNum()
	{
		return supportClearNum;
	}
	
	public void SetSupportClearNum( ushort _supportClearNum )
	{
		supportClearNum = _supportClearNum;
	}

	/// <summary>
	/// 配達クリア数を取得する.
	/// </summary>
	/// <returns>
	/// 配達クリア数.
	/// </returns>
	public ushort GetCustomerClearNum()
	{
		return customerClearNum;
	}

	public void SetCustomerClearNum( ushort _customerClearNum )
	{
		customerClearNum = _customerClearNum;
	}

	/// <summary>
	/// 限定チャレンジのクエストIDを取得する
	/// </summary>
	public ushort[] GetLimitedChallengeID()
	{
		// Returns the internal array, so callers' writes change this object directly.
		return aLimitedChallengeID;
	}

	public ushort GetLimitedChallengeID( LIMITED_CHALLENGE _limitedChallenge )
	{
		// An invalid slot asserts and returns 0.
		if( !IsLimitedChallengeIndexValid( _limitedChallenge ) ) {
			Global.Assert( false );
			return 0;
		}
		return aLimitedChallengeID[ ( int )_limitedChallenge ];
	}
	
	public void SetLimitedChallengeID( ushort[] _limitedChallengeID )
	{
		// A length other than five asserts and leaves every slot untouched.
		if( _limitedChallengeID.Length != ( int )LIMITED_CHALLENGE.NUM ) {
			Global.Assert( false );
			return;
		}
		for( int i = 0; i < _limitedChallengeID.Length; i++ ) {
			SetLimitedChallengeID( _limitedChallengeID[ i ], ( LIMITED_CHALLENGE )i );
		}
	}

	public void SetLimitedChallengeID( ushort _limitedChallengeID, LIMITED_CHALLENGE _limitedChallenge )
	{
		if( !IsLimitedChallengeIndexValid( _limitedChallenge ) ) {
			Global.Assert( false );
			return;
		}
		aLimitedChallengeID[ ( int )_limitedChallenge ] = _limitedChallengeID;
	}

	/// <summary>
	/// 限定チャレンジの終了日時を取得する
	/// </summary>
	public DateTime[] GetLimitedChallengeDate()
	{
		return aLimitedChallengeDate;
	}

	public DateTime GetLimitedChallengeDate( LIMITED_CHALLENGE _limitedChallenge )
	{
		if( !IsLimitedChallengeIndexValid( _limitedChallenge ) ) {
			Global.Assert( false );
			// An invalid slot yields STimeStamp.INVALID_DATE_TIME, the same value an unset date
			// holds.
			return STimeStamp.INVALID_DATE_TIME;
		}
		return aLimitedChallengeDate[ ( int )_limitedChallenge ];
	}
	
	public void SetLimitedChallengeDate( DateTime[] _limitedChallengeDate )
	{
		if( _limitedChallengeDate.Length != ( int )LIMITED_CHALLENGE.NUM ) {
			Global.Assert( false );
			return;
		}
		for( int i = 0; i < _limitedChallengeDate.Length; i++ ) {
			SetLimitedChallengeDate( _limitedChallengeDate[ i ], ( LIMITED_CHALLENGE )i );
		}
	}

	public void SetLimitedChallengeDate( DateTime _limitedChallengeDate, LIMITED_CHALLENGE _limitedChallenge )
	{
		if( !IsLimitedChallengeIndexValid( _limitedChallenge ) ) {
			Global.Assert( false );
			return;
		}
		aLimitedChallengeDate[ ( int )_limitedChallenge ] = _limitedChallengeDate;
	}

	/// <summary>
	/// 限定チャレンジのカウンタを取得する
	/// </summary>
	public ushort[] GetLimitedChallengeCounter()
	{
		return aLimitedChallengeCounter;
	}

	public ushort GetLimitedChallengeCounter( LIMITED_CHALLENGE _limitedChallenge )
	{
		if( !IsLimitedChallengeIndexValid( _limitedChallenge ) ) {
			Global.Assert( false );
			return 0;
		}
		return aLimitedChallengeCounter[ ( int )_limitedChallenge ];
	}

	public void SetLimitedChallengeCounter( ushort[] _limitedChallengeConter )
	{
		// Same all-or-nothing length rule as the ID and date array setters.
		if( _limitedChallengeConter.Length != ( int )LIMITED_CHALLENGE.NUM ) {
			Global.Assert( false );
			return;
		}
		for( int i = 0; i < _limitedChallengeConter.Length; i++ ) {
			SetLimitedChallengeCounter( _limitedChallengeConter[ i ], ( LIMITED_CHALLENGE )i );
		}
	}
	
	public void SetLimitedChallengeCounter( ushort _limitedChallengeConter, LIMITED_CHALLENGE _limitedChallenge )
	{
		if( !IsLimitedChallengeIndexValid( _limitedChallenge ) ) {
			Global.Assert( false );
			return;
		}
		aLimitedChallengeCounter[ ( int )_limitedChallenge ] = _limitedChallengeConter;
	}

	/// <summary>
	/// 値が正しいかどうかをチェックする
	/// </summary>
	/// <returns>The limited challenge index valid.</returns>
	/// <param name="_limitedChallenge">Limited challenge.</param>
	public static bool IsLimitedChallengeIndexValid( LIMITED_CHALLENGE _limitedChallenge )
	{
		// Enum values can be cast from any integer, so this range test is what guards the array
		// index. Example: (LIMITED_CHALLENGE)5 equals NUM and fails, and (LIMITED_CHALLENGE)(-1)
		// also fails.
		return ( LIMITED_CHALLENGE.CHALLENGE_0 <= _limitedChallenge 
		      && _limitedChallenge < LIMITED_CHALLENGE.NUM );
	}

	/// <summary>
	/// フラグのセット
	/// </summary>
	public void SetFlag( FLAG flag, bool b )
	{
		// The flag value is checked against 0 up to FLAG.NUM, exclusive, before it reaches sFlag,
		// because a cast integer can lie outside the enum.
		if( !( 0 <= (int)flag && (int)flag < (int)FLAG.NUM ) ) {
			Global.Assert( false );
			return;
		}
		sFlag.Set( (int)flag, b );
	}

	/// <summary>
	/// フラグの取得
	/// </summary>
	public bool GetFlag( FLAG flag )
	{
		// An invalid flag asserts and reads as false.
		if( !( 0 <= (int)flag && (int)flag < (int)FLAG.NUM ) ) {
			Global.Assert( false );
			return false;
		}
		return sFlag.Get( (int)flag );
	} 
}
