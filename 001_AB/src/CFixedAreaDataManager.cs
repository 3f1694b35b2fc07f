// エリアで不変なものデータをセーブしないように切り出し
[System.Serializable]
public class CFixedAreaData {
	public string name;					// エリア名
	public string explanation;				// エリア説明文
	public int worldID;					// 属するワールドのID
	public CGameData.UNLOCK_CONDITION unlockCondition;	// 解放条件
	public int unlockConditionTargetValue;		// 解放条件の対象値。クリアならエリアID、達成度ならクエストクリアの達成値。
	public SVectorI2 displayPosition;			// 現在の位置
	public bool isMainStory;			// メインストーリーのエリアか否か
	public int characterID;				// そのエリアの担当キャラのエピソードID
	public string explanationAfter;			// クリア後のエリア説明文
	/// <summary>
	/// Packs several settings into one int: bit 0 is the quest-extension flag, bits 1 to 7 (mask
	/// 254) hold the day-of-week bits, and bits 8 to 17 are the feature flags below. For example,
	/// 260 (256 + 4) disables continue, gives day bits 4 and leaves extension off.
	/// </summary>
	public int dayLimit;	                       // クリアすると曜日ごとを解放あります
	public int regionID;					// 適用するステータス処理が記述されているリージョンのID。
	public DefsFixEnum.E_FIX_DEFS_VARIETY_ID episodeCategory;	// エピソードカテゴリ
	public int episodeID;			// エクストラエピソードID
	public const int DAY_LIMIT_OVER_KILL_ON = (1 << 17);	// オーバーキル機能ON
	public const int DAY_LIMIT_DUPLICATE_POWER_ITEM_OFF = (1 << 16);	// 同一種類の威力上昇アイテム不可
	public const int DAY_LIMIT_DUPLICATE_POWER_ITEM_ON = (1 << 15);	// 同一種類の威力上昇アイテム可能
	public const int DAY_LIMIT_ITEM_MASTER = (1 << 14);			// アイテム使用でターンが消費しない
	public const int DAY_LIMIT_MASK_IMMEDIATELY_MONSTER_POP = (1 << 13);	// 即時配置だけする
	public const int DAY_LIMIT_MASK_LAST_DAMAGE_BONUS = (1 << 12);	// 最終与ダメージに合わせてダメージ倍率を算出する
	public const int DAY_LIMIT_MASK_CONSIDERS_TIME = (1 << 11);	// 時間を考慮する
	public const int DAY_LIMIT_MASK_ENABLE_COLOR_CHARGE = (1 << 10);	// 色チャージを有効にする
	public const int DAY_LIMIT_MASK_DISABLE_MP_AUTO_RECOVERY = (1 << 9);	// MPが自動回復しないエリア
	public const int DAY_LIMIT_MASK_DISABLE_CONTINUE = (1 << 8);	// コンテニューが不可能なエリア
	public const int DAY_LIMIT_MASK_DAY_LIMIT = 254;		// エピソードで解放する曜日(0:無し, 1/2/4/8/16/32/64:月/火/水/木/金/土/日)
	public const int DAY_LIMIT_MASK_EXTENDED_QUEST_FLAG = 1;		// クエストは延長が可能か不可能か
		
	// ユーティリティ

	public bool IsOverKill()
	{
		return (dayLimit & DAY_LIMIT_OVER_KILL_ON) != 0;
	}

	public bool IsActiveMonsterPopImmediately()
	{
		return ( dayLimit & DAY_LIMIT_MASK_IMMEDIATELY_MONSTER_POP ) != 0;
	}

	public bool IsUseLastDamageBonus()
	{
		return ( dayLimit & DAY_LIMIT_MASK_LAST_DAMAGE_BONUS ) != 0;
	}

	public bool ConsidersTime()
	{
		return ( dayLimit & DAY_LIMIT_MASK_CONSIDERS_TIME ) != 0;
	}

	public bool IsColorChargeValid()
	{
		return ( dayLimit & DAY_LIMIT_MASK_ENABLE_COLOR_CHARGE ) != 0;
	}

	// MPが自動回復するか
	public bool RecoversMPAutomatically()
	{
		// The sense is inverted because the bit marks the feature as disabled. A dayLimit of 0
		// therefore means MP recovers automatically, and the same holds for continue below.
		return ( dayLimit & DAY_LIMIT_MASK_DISABLE_MP_AUTO_RECOVERY ) == 0;
	}

	// コンテニューが可能か
	public bool IsAbleToContinue()
	{
		return ( dayLimit & DAY_LIMIT_MASK_DISABLE_CONTINUE ) == 0;
	}

	public int GetDayLimit()
	{
		// The day bits come back unshifted, still in place within the int. For example, 260 & 254
		// gives 4.
		return dayLimit & DAY_LIMIT_MASK_DAY_LIMIT;
	}

	public bool IsExtendedQuestValid()
	{
		return ( dayLimit & DAY_LIMIT_MASK_EXTENDED_QUEST_FLAG ) != 0;	// フラグがたっていたら有効
	}

	public bool IsItemMaster()
	{
		return ( ( dayLimit & DAY_LIMIT_ITEM_MASTER ) == 0 ) ? ( false ) : ( true );
	}

	/// <summary>
	/// The ON and OFF bits are separate, so both or neither can be set. This method and the next
	/// read them independently.
	/// </summary>
	public bool IsDuplicatePowerItemOn()
	{
		return ( ( dayLimit & DAY_LIMIT_DUPLICATE_POWER_ITEM_ON ) == 0 ) ? ( false ) : ( true );
	}

	public bool IsDuplicatePowerItemOff()
	{
		return ( ( dayLimit & DAY_LIMIT_DUPLICATE_POWER_ITEM_OFF ) == 0 ) ? ( false ) : ( true );
	}
	
	//エピソードカテゴリが「キャラクターエピソード」か「エクストラキャラクターエピソード」かの判別
	public bool IsEpisodeCategoryCharacter(){
		// Each episode check accepts both the base category and its EXTRA counterpart.
		return ( episodeCategory == DefsFixEnum.E_FIX_DEFS_VARIETY_ID.CHARACTER || episodeCategory == DefsFixEnum.E_FIX_DEFS_VARIETY_ID.EXTRA_CHARACTER);
	}
	//エピソードカテゴリが「曜日別エピソード」か「エクストラ曜日別エピソード」かの判別
	public bool IsEpisodeCategoryDay(){
		return ( episodeCategory == DefsFixEnum.E_FIX_DEFS_VARIETY_ID.DAY || episodeCategory == DefsFixEnum.E_FIX_DEFS_VARIETY_ID.EXTRA_DAY);
	}
	//エピソードカテゴリが「スペシャルエピソード」か「エクストラスペシャエピソード」かの判別
	public bool IsEpisodeCategorySpecial(){
		return ( episodeCategory == DefsFixEnum.E_FIX_DEFS_VARIETY_ID.SPECIAL || episodeCategory == DefsFixEnum.E_FIX_DEFS_VARIETY_ID.EXTRA_SPECIAL);
	}
}

// エリアデータバイナリの初期化とアクセスを司るクラス
[System.Serializable]
public class CFixedAreaDataManager {
	/// <summary>
	/// If num is negative, the assert fires and arrayData stays null, so GetNum then returns 0 and
	/// GetData returns null through their guards. Otherwise every slot starts as null.
	/// </summary>
	public CFixedAreaDataManager( int num ){
		if ( num < 0 ){
			Global.Assert( false );
			return;
		}

		arrayData = new CFixedAreaData[ num ];
	}

	/*
	 * privateメソッド
	 */
	private bool IsIndexValid( int index ){
		return ( index >= 0 && index < arrayData.Length );
	}

	private bool IsIDValid( int id ){
		// Unlike IsIndexValid, this check excludes 0, so slot 0 is never handed out as an area.
		return ( id > 0 && id < arrayData.Length );
	}
	
	/*
	 * publicメソッド
	 */
	// 要素数を返す
	public int GetNum(){
		if ( arrayData == null ){
			Global.Assert( false );
			return 0;
		}

		return arrayData.Length;
	}

	// データへのアクセス
	public CFixedAreaData GetData( int index ){
		if ( arrayData == null ){
			Global.Assert( false );
			return null;
		}

		// Suppose the array length is 5. GetData(0) returns null with no assert, because
		// IsIndexValid(0) holds. GetData(5) or GetData(-1) trips the assert and also returns null,
		// while GetData(3) returns arrayData[3].
		if ( ! IsIDValid( index ) ){
			Global.Assert( IsIndexValid( index ) );
			return null;
		}
		
		return arrayData[ index ];
	}
	
	/*
	 * メンバ変数
	 */
	private CFixedAreaData[] arrayData;		// データ
}
