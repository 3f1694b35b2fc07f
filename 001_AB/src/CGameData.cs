/*
 * Holds the game's shared static state and loads the encrypted fixed data tables.
 * LoadFixedDataAssetBundle is a coroutine that downloads the fixed-data asset bundle or reuses a
 * cached copy. For each name in fixedDataFileName it loads a TextAsset and passes it to
 * ReadEncodedData, which decrypts it with the key and IV from systemData and deserializes it with
 * BinaryFormatter into the matching static manager field, yielding one frame per table.
 * FirstLoadFixedDataAssetBundle calls Load on a fixed set of data managers.
 * AfterLoadFixedDataAssetBundle loads the hunt-reward, guerrilla-schedule and seasonal managers
 * only when banner, event or parameter dates are still live at startServerTime.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Ionic.Zlib;
using Mobage;
using UnityEngine;
using AB;

// ゲームデータ
public static partial class CGameData
{
	/// <summary>
	/// Public tuning constants shared with the rest of the partial class; SKILL_COST_ALL_CONSUME of
	/// 10 is five steps of SKILL_COST_UNIT 2.
	/// </summary>
	public const int NUM_CHANGEABLE_PARAMETER = 3;	// 強化パラメータ数
	public const int SKILL_COST_UNIT = 2;			// 必殺スキル消費の単位
	public const int SKILL_COST_ALL_CONSUME = 10;	// 必殺スキル一箇所に溜まる最大値
	public const int MIN_QUEST_LEVEL = 1;			// クエストレベル設定時の最低値
	
	// 履歴データ用
	private const int NUM_HISTORYLISTITEM = 5;			// リストアイテム登録数
	/// <summary>
	/// File names for locally saved binary data; these .bin names are separate from
	/// fixedDataFileName, whose entries are looked up inside the downloaded asset bundle.
	/// </summary>
	private const string HISTORYLIST_FILENAME = "AQB_QuestHistoryList.bin";	// 履歴データファイル名
	// 討伐データ用
	private const string HUNTREQUESTMESSAGE_FILENAME = "AQB_HuntRequestMessage.bin";	// 討伐データファイル名
	/// <summary>
	/// Count paired with the huntRequestTime string array declared further down.
	/// </summary>
	private const int NUM_HUNT_REQUEST_TIME = 4;	// 討伐依頼時間
	
	// 武器なしのモデルID
	public const int NONE_WEAPON_MODEL_ID = 0;	// 武器なしのモデルID
	
	/// <summary>
	/// Display-name tables read by position, so an index taken from data must lie between 0 and
	/// Length - 1 or the lookup throws IndexOutOfRangeException.
	/// </summary>
	public static readonly string[] ColorChargeName = { "なし", "ぷにぷに", "自然", "精霊", "大型", "動物" };

	public static readonly string[] HuntGradeName = { "ブロンズ", "シルバー", "ゴールド", "プラチナ" };
	
	// フィクスドデータ
	public static readonly string[] fixedDataFileName = 
	{
		"FixedWorldData",
		"FixedAreaData",
		"FixedItemData",
		"FixedMonsterData",
		"FixedCharacterData",
		"FixedSkillData",
		"FixedPropertyData",
		"FixedRecipeData",
		"FixedQuestData",
		"FixedPanelData",
		"FixedInfluenceData",
		"FixedRewardData",
		"FixedFaunaData",
		"FixedQualityData",
		"FixedRecipeBookData",
		"FixedMaterialData",
		"FixedPotData",
		"FixedNarrationData",
		"FixedBannerData",
		"FixedHighwayData",
		"FixedRegionData",
		"FixedCustomerData",
		"FixedSkillEffectData",		// 必殺表記演出
		"FixedCardEffectData",		// カード表記演出
		"Fixed3DEffectData",		// 3D演出
		"FixedUIEffectData",		// UI演出
		"FixedPurchaseServiceData",	// 課金サービスデータ
 		"FixedPurchaseItemData",	// 課金アイテムデータ
		"FixedFacilityData",		// 施設
		"FixedParameterData",		// パラメータデータ
		"FixedGrowthCurveData",		// 成長曲線データ
		"FixedItemRankData",		// アイテム種族頂点補正データ
		"FixedMixResultData",		// 合成結果データ
		"FixedGachaData",			// ガチャデータ
		"FixedGachaRankData",		// ガチャランクデータ
		"FixedChallengeData",		// モンコン
        "FixedCharacteristicData",	// 適正
        "FixedCostumeData",			// 衣装
        "FixedLoginBonusData",		// ログインボーナスデータ
        "FixedURLData",				// アセットバンドルURLデータ
        "FixedMonsterModelData",	// モンスターモデルデータ
		"FixedRequestData",			// 依頼データ
		"FixedDegreeData",			// 称号データ
		"FixedMapProductData",		// 工房マップデータ
        "FixedGroundData",			// 大地のデータ
		"FixedEventCustomerData",		// 季節お客データ
		"FixedEventDeliverData",		// 季節出品者データ
		"FixedEventRequestData",		// 季節依頼データ
		"FixedEventCharacterData",		// 季節キャラクター別・職種ボーナスデータ
		"FixedMapCompositionData",		// マップ構成データ
		"FixedRewardGroupData",			// 報酬グループデータ
		"FixedPurchaseLimitedData",		// 課金購入制限データ
		"FixedGuerrillaScheduleData",	// 突発クエストスケジュールデータ
		"FixedExchangeData",			// 交換データ
		"FixedGeneralStoreData",		// バザーデータ
		"FixedCollaborationData",		// コラボレーションキャンペーンデータ
		"FixedCollaborationSerialCodeData",	// コラボレーションキャンペーンシリアルコードデータ
		"FixedBootyData",	// ブッキーの依頼
		"FixedHuntData",	// 討伐
		"FixedHuntPointRewardData",	// 討伐ポイント報酬
		"FixedHuntRankingRewardData",	// 討伐報酬
		"FixedPrizeCodeData",	// 懸賞交換所品ID
		"FixedSortListData",	// ソート制御情報
		"FixedSortPropertyData",	// ソート制御情報プロパティ
		"FixedHuntGradeData",	// 討伐依頼のランク
		"FixedHuntRelationData",	// 討伐関係
		"FixedPamelaShopData",	// パメラの店
		"FixedQuestStartTimeData",	// クエスト開始時間
		"FixedQpExchangeData",		// QP交換フローデータ
	};

	// コード読み込み・フィクスドデータ初期化状態
	static INITIALIZE_PHASE initializePhase = INITIALIZE_PHASE.CHECK;	// 初期化状態
	/// <summary>
	/// Initialization state kept in static fields, so it lasts for the whole process.
	/// </summary>
	static bool isInitialized = false;	// 初期化フラグ
	/// <summary>
	/// Declared as IEnumerator, the same type LoadFixedDataAssetBundle returns, so a loading
	/// coroutine can be held here and advanced over several frames.
	/// </summary>
	static IEnumerator loadEnumrator;	// フィクスドデータロード用Enumerator
	public static bool isReplyInitialized = false;	// 返信表示初期化フラグ

	/// <summary>
	/// Created when the class is initialized, so ReadEncodedData can take the decryption key and
	/// initialization vector from it before any fixed table exists.
	/// </summary>
	static CSystemData		systemData = new CSystemData();	// システムデータ
	
	// フィクスドデータ
	static CFixedWorldDataManager fixedWorldDataManager;
	/// <summary>
	/// One manager per entry of fixedDataFileName. Each stays null until LoadFixedDataAssetBundle
	/// reaches that entry's index, so reading one before the coroutine finishes can return null.
	/// </summary>
	static CFixedAreaDataManager fixedAreaDataManager;
	static CFixedItemDataManager fixedItemDataManager;
	static CFixedMonsterDataManager fixedMonsterDataManager;
	static CFixedCharacterDataManager fixedCharacterDataManager;
	static CFixedSkillDataManager fixedSkillDataManager;
	static CFixedPropertyDataManager fixedPropertyDataManager;
	static CFixedRecipeDataManager fixedRecipeDataManager;
	static CFixedQuestDataManager fixedQuestDataManager;
	static CFixedPanelDataManager fixedPanelDataManager;
	static CFixedInfluenceDataManager fixedInfluenceDataManager;
	static CFixedRewardDataManager fixedRewardDataManager;
	static CFixedFaunaDataManager fixedFaunaDataManager;
	static CFixedQualityDataManager fixedQualityDataManager;
	static CFixedRecipeBookDataManager fixedRecipeBookDataManager;
	static CFixedMaterialDataManager fixedMaterialDataManager;
	static CFixedPotDataManager fixedPotDataManager;
	static CFixedNarrationDataManager fixedNarrationDataManager;
	static CFixedBannerDataManager fixedBannerDataManager;
	static CFixedHighwayDataManager fixedHighwayDataManager;
	static CFixedRegionDataManager fixedRegionDataManager;
	static CFixedCustomerDataManager fixedCustomerDataManager;
	static CFixedSkillEffectDataManager fixedSkillEffectDataManager;	// 必殺表記演出
	static CFixedCardEffectDataManager fixedCardEffectDataManager;
	static CFixed3DEffectDataManager fixed3DEffectDataManager;
	static CFixedUIEffectDataManager fixedUIEffectDataManager;
	static CFixedPurchaseServiceDataManager fixedPurchaseServiceDataManager;			// 課金サービスデータ
	static CFixedPurchaseItemDataManager fixedPurchaseItemDataManager;					// 課金アイテムデータ
	static CFixedFacilityDataManager fixedFacilityDataManager;							// 施設
	static CFixedParameterDataManager fixedParameterDataManager;						// パラメータデータ
	static CFixedGrowthCurveDataManager fixedGrowthCurveDataManager;					// 成長曲線データ
	static CFixedItemRankDataManager fixedItemRankDataManager;							// アイテム種族頂点補正データ
	static CFixedMixResultDataManager fixedMixResultDataManager;						// 合成結果データ
	static CFixedGachaDataManager fixedGachaDataManager;								// ガチャデータ
	static CFixedGachaRankDataManager fixedGachaRankDataManager;						// ガチャランクデータ
	static CFixedChallengeDataManager fixedChallengeDataManager;						// モンコン
	static CFixedCharacteristicDataManager fixedCharacteristicDataManager;				// 適正
	static CFixedCostumeDataManager fixedCostumeDataManager;							// 衣装
	static CFixedLoginBonusDataManager fixedLoginBonusDataManager;						// ログインボーナスデータ
	static CFixedURLDataManager fixedURLDataManager;									// アセットバンドルURLデータ
	static CFixedMonsterModelDataManager fixedMonsterModelDataManager;					// モンスターモデルデータ
	/// <summary>
	/// Filled from the FixedRequestData entry at index 41 of fixedDataFileName.
	/// </summary>
	static CFixedDeliverDataManager fixedDeliverDataManager;							// 依頼データ
	static CFixedDegreeDataManager fixedDegreeDataManager;								// 称号データ
	static CFixedMapProductDataManager fixedMapProductDataManager;						// 工房マップデータ
	static CFixedGroundDataManager fixedGroundDataManager;								// 大地のデータ
	static CFixedEventCustomerDataManager fixedEventCustomerDataManager;					// 季節お客データ
	static CFixedEventDeliverDataManager fixedEventDeliverDataManager;					// 季節出品者データ
	static CFixedEventRequestDataManager fixedEventRequestDataManager;					// 季節依頼データ
	static CFixedEventCharacterDataManager fixedEventCharacterDataManager;				// 季節キャラクター別・職種ボーナスデータ
	static CFixedMapCompositionDataManager fixedMapCompositionDataManager;				// マップ構成データ
	static CFixedRewardGroupDataManager fixedRewardGroupDataManager;					// 報酬グループデータ
	static CFixedPurchaseLimitedDataManager fixedPurchaseLimitedDataManager;			// 課金購入制限データ
	static CFixedGuerrillaScheduleDataManager fixedGuerrillaScheduleDataManager;		// 突発クエストスケジュールデータ
	static CFixedExchangeDataManager fixedExchangeDataManager;							// 交換データ
	static CFixedGeneralStoreDataManager fixedGeneralStoreDataManager;					// バザーデータ	
	static CFixedCollaborationDataManager fixedCollaborationDataManager;				// コラボレーションキャンペーンデータ
	static CFixedCollaborationSerialCodeDataManager fixedCollaborationSerialCodeDataManager;	// コラボレーションキャンペーンシリアルコードデータ
	static CFixedBootyDataManager fixedBootyDataManager;								// ブッキーの依頼
	static CFixedHuntDataManager fixedHuntDataManager;									// 討伐
	static CFixedHuntPointRewardDataManager fixedHuntPointRewardDataManager;			// 討伐ポイント報酬
	static CFixedHuntRankingRewardDataManager fixedHuntRankingRewardDataManager;		// 討伐順位報酬
	static CFixedPrizeCodeDataManager fixedPrizeCodeDataManager;						// 懸賞交換所品ID
	static CFixedSortListDataManager fixedSortListDataManager;							// ソート制御情報
	static CFixedSortPropertyDataManager fixedSortPropertyDataManager;					// ソート制御情報プロパティ
	static CFixedHuntGradeDataManager fixedHuntGradeDataManager;						// 討伐依頼のランク
	static CFixedHuntRelationDataManager fixedHuntRelationDataManager;					// 討伐関係
	static CFixedPamelaShopDataManager fixedPamelaShopDataManager;						// パメラの店
	static CFixedQuestStartTimeDataManager fixedQuestStartTimeDataManager;				// クエスト開始時間
	static CFixedQpExchangeDataManager fixedQpExchangeDataManager;						// QP交換フローデータ

	// フレンドメイン
	static CFriendCharacterData	friendCharacterData = null;		// フレンドキャラクター情報
	/// <summary>
	/// The friend fields start null, so any read before they are assigned sees null.
	/// </summary>
	static CFriendList			reserveFriendList = null;		// フレンドデータ
	static CFriendData			assistFriendData = null;		// 救援メンバー
	static List<string> invalidFriendIDList = null;				// 無効なフレンドIDのリスト

	// クエストメイン
	static ulong numContainer = 0;	// 総格納数
	
	/// <summary>
	/// World and area IDs start at 0 until assigned.
	/// </summary>
	static int activeWorldID = 0;				// 生きている大陸ID
	static int activeAreaID = 0;				// 生きているエリアID

	/// <summary>
	/// The quest the player picked and the quest actually running are kept apart, so the two can
	/// differ.
	/// </summary>
	static int selectedQuestID = 0;				// プレイヤーが選択したクエストID
	private static int activeQuestID = 0;				// 実行中のクエストID
	private static bool isExtendedQuestMode = false;	// 延長クエスト中フラグ
	
	static QUEST_END_CONDITION questEndCondition;							// クエスト終了条件
	/// <summary>
	/// Per-subquest flag arrays; they start null and must be allocated before indexing. The last
	/// one is two-dimensional.
	/// </summary>
	static bool[] arrayIsSubQuestCleared;									// サブクエストクリア達成フラグの配列
	static bool[] arrayIsSubQuestConditionCleared;							// サブクエストの条件達成フラグの配列
	static bool[,] arrayIsSubQuestConditionSpecifiedCharacterCleared;		// サブクエストの特定キャラ条件達成フラグの配列
	
	static int criticalTimes = 0;				// 会心の回数
	
	/// <summary>
	/// One flag per basket item, recording whether that item has been used; null until allocated.
	/// </summary>
	static bool[] arrayIsUsedBasketItem;	// プレイヤーのカゴのアイテム使用状況

	static CQuestBootyData		questBootyData = null;		// 戦利品データ
	static CQuestPlayerCondition questPlayerCondition = null;		// プレイヤー条件データ

	// フェード後の次のシーンID
	static SceneDefs.SCENE_ID	nextSceneID;

	static int lastEventID;				// 終了したイベントのID
	static int unlockedQuestID;			// マネージャーの一人が見る際にポップアップに入れるクエスト名
	
	/// <summary>
	/// Quest-kind flags, each false until set.
	/// </summary>
	static bool isInterceptQuest = false;			// 「邪魔だよ」が出現した時のクエスト
	static bool isSubjugateQuest = false;			// 討伐ゲージが有効なクエスト
	static bool isSubjugateQuestHistory = false;	// 討伐ゲージが有効であったクエスト
	
	static CHuntRequestHistoryList huntRequestHistoryList = null;	// 狩猟依頼引き継ぎ
	
	static bool isAdjustQuestLevel = false;			// クエスト難易度補正の有無
	/// <summary>
	/// Adjustment value for the quest level; isAdjustQuestLevel says whether it applies.
	/// </summary>
	static int adjustQuestLevel = 0;				// クエスト難易度の補正値
	static bool isAddQP = false;					// クエスト報酬取得後にADDするのではなく、SETする
	
	static int activeHuntRequestID;					// 進行中の討伐依頼ID

	static int reserveFriendListID;				// 予約中のフレンドリストデータのID
	
	// クエスト履歴一覧
	static List<CHistoryListItem>	historyList = null;	// クエスト履歴一覧
	/// <summary>
	/// Times taken at startup. AfterLoadFixedDataAssetBundle compares banner, event and hunt dates
	/// against startServerTime, so that value must be set before it runs. If it is left at
	/// DateTime.MinValue, no banner or event counts as expired and the hunt result window is never
	/// open.
	/// </summary>
	static System.DateTime	startSystemTime;			// アプリ起動システム時間
	static System.DateTime	startServerTime;			// アプリ起動サーバー時間
	/// <summary>
	/// Boost and saving times are held as text in year-month-day hour:minute:second form, each
	/// paired with an int value. In the all-zero default the month and day are 0, which
	/// DateTime.TryParse rejects.
	/// </summary>
	static string expBoostTime = "0000-00-00 00:00:00";				// 経験値ブースト時間
	static int expBoostValue = 0;									// 経験値ブースト脳力値
	static string lpSavingTime = "0000-00-00 00:00:00";				// LP節約時間
	static int lpSavingValue = 0;									// LP節約脳力値
	static string itemQualityBoostTime = "0000-00-00 00:00:00";		// アイテム品質上昇時間
	static int itemQualityBoostValue = 0;							// アイテム品質上昇脳力値
	static bool isItemQualityBoost = false;							// アイテム品質上昇中
	
	static string[] huntRequestTime;	// 討伐依頼時間
	
	/// <summary>
	/// Public lists created empty when the class is initialized; callers can add to them or replace
	/// them.
	/// </summary>
	public static List<CCustomerCommandData>	customerCommandList = new List<CCustomerCommandData>( );		// お客命令リスト
	
	public static bool IsNewIntercept = false;						// 新規入荷・迎撃フラグ
	
	public static List<CEventRequestIDLink>		eventRequestIDLinkList = new List<CEventRequestIDLink>( );	// 季節イベント依頼のIDリンク
	
	// 暗号化されたフィクスドデータを読み込む
	public static T ReadEncodedData<T>( string path ) where T : class
	{
		// Decrypts a TextAsset loaded through Resources with Rijndael, using systemData's key and
		// IV, then deserializes it with BinaryFormatter. The as-cast yields null when the stored
		// object is not a T. If Resources.Load finds nothing, file is null and file.bytes throws
		// NullReferenceException.
		T retVal = null;

		// ファイルを開く
		TextAsset file = Resources.Load(path) as TextAsset;

		// ファイルを二進数データに変換し、読み込む
		byte[] source = CDataCoder.RijndaelDecode(file.bytes, systemData.GetCodeKey(), systemData.GetInitializationVector());
		// The MemoryStream wraps the decrypted bytes and is disposed as soon as deserialization
		// returns.
		using( System.IO.MemoryStream mem = new System.IO.MemoryStream( source ) ) {
			// バイナリ フォーマッタを作成します
			BinaryFormatter bf = new BinaryFormatter( );

			// ストリームから逆シリアル化して戻します。
			retVal = bf.Deserialize( mem ) as T;
		}
		// A null result, which comes from a type mismatch, is reported through Global.Assert
		// before retVal is returned.
		Global.Assert( retVal != null );

		return retVal;
	}
	public static T ReadEncodedData<T>(TextAsset serializeFile) where T : class
	{
		// Same decrypt-and-deserialize path as the path overload, but it takes a TextAsset that is
		// already loaded. LoadFixedDataAssetBundle uses this overload for every table it pulls
		// from the bundle.
		T retVal = null;
		
		// ファイルを二進数データに変換し、読み込む
		byte[] source = CDataCoder.RijndaelDecode(serializeFile.bytes, systemData.GetCodeKey(), systemData.GetInitializationVector());
		using(System.IO.MemoryStream mem = new System.IO.MemoryStream(source)) {
			// バイナリ フォーマッタを作成します
			BinaryFormatter bf = new BinaryFormatter();
			
			// ストリームから逆シリアル化して戻します。
			retVal = bf.Deserialize(mem) as T;
		}
		Global.Assert(retVal != null);

		return retVal;
	}
	public static T ReadEncodedData<T>(byte[] serializeBytes) where T : class
	{
		// Overload for raw encrypted bytes; unlike the other two overloads, it catches
		// SerializationException raised by the formatter.
		T retVal = null;
		
		// ファイルを二進数データに変換し、読み込む
		byte[] source = CDataCoder.RijndaelDecode(serializeBytes, systemData.GetCodeKey(), systemData.GetInitializationVector());
		using(System.IO.MemoryStream mem = new System.IO.MemoryStream(source)) {
			// バイナリ フォーマッタを作成します
			BinaryFormatter bf = new BinaryFormatter();
			
			// ストリームから逆シリアル化して戻します。
			try {
				retVal = bf.Deserialize(mem) as T;
			}
			catch(System.Runtime.Serialization.SerializationException e) {
				// A SerializationException with a message sets the result to null and passes that
				// message to Global.Assert. Exceptions of any other type are not caught and leave
				// the method.
				if(e.Message != null) {
					retVal = null;
					Global.Assert(false, e.Message);
				}
			}
		}
		// A type mismatch that is not an exception also ends up as null and is checked here.
		Global.Assert(retVal != null);
		
		return retVal;
	}

	/// <summary>
	/// フィクスドデータのアセットバンドルを最初にロードする
	/// </summary>
	static void FirstLoadFixedDataAssetBundle()
	{
		// The version manager is loaded before all the others. The rest follow in alphabetical
		// order by type name. The hunt point and ranking reward, guerrilla schedule and seasonal
		// character, customer and deliver managers are absent here and are loaded by
		// AfterLoadFixedDataAssetBundle only when needed.
		CVersionDataManager.Load();

		CAreaDataManager.Load();
		CBannerDataManager.Load();
		CBootyDataManager.Load();
		CChallengeDataManager.Load();
		CCharacterDataManager.Load();
		CCharacteristicDataManager.Load();
		CCostumeDataManager.Load();
		CCustomerDataManager.Load();
		CDegreeDataManager.Load();
		CEventRequestDataManager.Load();
		CExchangeDataManager.Load();
		CFacilityDataManager.Load();
		CFaunaDataManager.Load();
		CGachaDataManager.Load();
		CGachaRankDataManager.Load();
		CGeneralStoreDataManager.Load();
		CGroundDataManager.Load();
		CGrowthCurveDataManager.Load();
		CHighwayDataManager.Load();
		CHuntDataManager.Load();
		CHuntGradeDataManager.Load();
		CHuntRelationDataManager.Load();
		CInfluenceDataManager.Load();
		CItemDataManager.Load();
		CItemRankDataManager.Load();
		CLoginBonusDataManager.Load();
		CMapCompositionDataManager.Load();
		CMapProductDataManager.Load();
		CMixResultDataManager.Load();
		CMonsterDataManager.Load();
		CMonsterModelDataManager.Load();
		CPamelaShopDataManager.Load();
		CPanelDataManager.Load();
		CParameterDataManager.Load();
		CPotDataManager.Load();
		CPrizeCodeDataManager.Load();
		CPropertyDataManager.Load();
		CPurchaseLimitedDataManager.Load();
		CPurchaseServiceDataManager.Load();
		CQualityDataManager.Load();
		CQuestDataManager.Load();
		CRecipeBookDataManager.Load();
		CRecipeDataManager.Load();
		CRegionDataManager.Load();
		CRequestDataManager.Load();
		CRewardDataManager.Load();
		CRewardGroupDataManager.Load();
		CSkillDataManager.Load();
		CSortListDataManager.Load();
		CSortPropertyDataManager.Load();
		CURLDataManager.Load();
		CWorldDataManager.Load();
	}
	
	/// <summary>
	/// フィクスドデータのアセットバンドルを遅延ロードする
	/// </summary>
	static void AfterLoadFixedDataAssetBundle()
	{
		// Each flag starts false and can only be switched on below. Together they decide which
		// optional managers load at the end of the method.
		bool useHunt = false;
		bool isHuntRequestResult = false;
		bool useGuerrilla = false;
		bool useEvent = false;
		DateTime dateTime;
		// 討伐依頼結果発表日
		int startValue = CGameData.GetFixedParameterData((int)DefsFixEnum.E_FIX_DEFS_ADJUST_PARAM_ID.HUNT_REQUEST_RESULT_START_TIME).intValue;
		if(!DateTime.TryParse((startValue / 10000 % 10000) + "/" + (startValue / 100 % 100) + "/" + (startValue % 100) + " 00:00:00", out dateTime)) {
			Global.Assert(false, "HUNT_REQUEST_RESULT_START_TIME");
		}
		// 討伐依頼終了日
		int endValue = CGameData.GetFixedParameterData((int)DefsFixEnum.E_FIX_DEFS_ADJUST_PARAM_ID.HUNT_REQUEST_END_TIME).intValue;
		DateTime endDateTime;
		// The end date gets 23:59:59, so the whole last day is still inside the window.
		if(!DateTime.TryParse((endValue / 10000 % 10000) + "/" + (endValue / 100 % 100) + "/" + (endValue % 100) + " 23:59:59", out endDateTime)) {
			Global.Assert(false, "HUNT_REQUEST_END_TIME");
		}
		
		// サーバー時刻と比べて表示中ならフラグオン
		if(dateTime < startServerTime && startServerTime <= endDateTime) {
			isHuntRequestResult = true;
		}
		
		// バナー
		for(int i = 0, num = CGameData.GetFixedBannerDataNum(); i < num; i++) {
			CFixedBannerData fixedBannerData = CGameData.GetFixedBannerData(i);
			if(DateTime.TryParse(fixedBannerData.endTime, out endDateTime)) {
				if(endDateTime < startServerTime) {
					continue;
				}
			}
			else {
				Global.Assert(false, "bannerID:" + i + " endTime = " + fixedBannerData.endTime);
			}
			// Link categories other than hunt request and guerrilla quest leave every flag
			// unchanged.
			switch((CFixedBannerData.LINK_CATEGORY)fixedBannerData.LinkNo) {
				// 選択肢の「討伐依頼」
				case CFixedBannerData.LINK_CATEGORY.HUNT_REQUEST:
					useHunt = true;
					break;
				
				case CFixedBannerData.LINK_CATEGORY.GUERRILLA_QUEST:
					useGuerrilla = true;
					break;
			}
		}
		
		// 季節イベント
		for(int i = 1, num = CGameData.GetFixedEventRequestDataNum(); i < num; i++) {
			CFixedEventRequestData fixedEventRequestData = CGameData.GetFixedEventRequestData(i);
			if(DateTime.TryParse(fixedEventRequestData.endTime, out endDateTime)) {
				if(endDateTime < startServerTime) {
					continue;
				}
			}
			else {
				Global.Assert(false, "eventRequestID:" + i + " endTime = " + fixedEventRequestData.endTime);
			}
			useEvent = true;
		}
			
		// The hunt reward managers load when a hunt banner is live or the result window is open,
		// so results can still be shown after the hunt banner has expired.
		if(useHunt || isHuntRequestResult) {
			CHuntPointRewardDataManager.Load();
			CHuntRankingRewardDataManager.Load();
		}
		if(useGuerrilla) {
			CGuerrillaScheduleDataManager.Load();
		}
		// All three seasonal managers load together, driven by the same flag.
		if(useEvent) {
			CEventCharacterDataManager.Load();
			CEventCustomerDataManager.Load();
			CEventDeliverDataManager.Load();
		}

	}
	
	/// <summary>
	/// 暗号化ファイルの呼び出し
	/// </summary>
	static IEnumerator LoadFixedDataAssetBundle()
	{
		// Waits frame by frame until Caching.ready is true, before LoadFromCacheOrDownload is
		// used.
		while(!Caching.ready) {	// キャッシュ準備待つ
			yield return null;
		}

		// The common offset plus the fixed-data version is used both in the URL query and as the
		// cache version. Raising either number therefore gives a new cache entry and a fresh
		// download, while the same number reuses the cached bundle.
		int version = CVersionData.GetCommonOffset()+ CVersionData.GetCommonVersion(ASSET_BUNDLE_VERSION.FIXED_DATA);
		Debug.Log("--------------------------FixedData2 Version" + version);
		string url = CAssetBundleURLManager.GetURL() + "FixedData2.unity3d?version="+version;
		// The outer loop repeats until one bundle has been fully processed; the break after Unload
		// is the only exit.
		while(true) {
			using(WWW www = WWW.LoadFromCacheOrDownload(url, version)) {
				// ロード待ち
				while(!www.isDone && string.IsNullOrEmpty(www.error)) {
					yield return null;
				}
				// On error the using block disposes the WWW, and the outer loop starts a new
				// request for the same URL and version.
				if(!string.IsNullOrEmpty(www.error)) {	// エラーならリトライ
					Debug.Log(www.error);
					continue;	// リトライ
				}

				// ロードされたバンドル
				AssetBundle bundle = www.assetBundle;
				
				// バンドルからアセットロード
				if(bundle == null){ Global.Warn(); continue; }

				// フィクスドデータロード
				int numFile = fixedDataFileName.Length;
				TextAsset textAsset;
				// Index i selects both the file name and the switch case, so fixedDataFileName and
				// the cases must stay in the same order. A name appended without a matching case
				// reaches the default branch, which only warns.
				for(int i = 0; i < numFile; i++) {
					textAsset = (TextAsset)bundle.Load(fixedDataFileName[i]);
					if(textAsset == null){ Global.Warn(); }
					// Cases 0 to 68 match the 69 names currently in fixedDataFileName, each
					// storing into its own static field.
					switch(i) {
						case 0: 	// ワールド
							fixedWorldDataManager = ReadEncodedData<CFixedWorldDataManager>(textAsset);
							break;
						case 1: 	// エリア
							fixedAreaDataManager = ReadEncodedData<CFixedAreaDataManager>(textAsset);
							break;
						case 2: 	// アイテム
							fixedItemDataManager = ReadEncodedData<CFixedItemDataManager>(textAsset);
							break;
						case 3: 	// モンスター
							fixedMonsterDataManager = ReadEncodedData<CFixedMonsterDataManager>(textAsset);
							break;
						case 4: 	// キャラクター
							fixedCharacterDataManager = ReadEncodedData<CFixedCharacterDataManager>(textAsset);
							break;
						case 5: 	// スキル
							fixedSkillDataManager = ReadEncodedData<CFixedSkillDataManager>(textAsset);
							break;
						case 6: 	// プロパティ
							fixedPropertyDataManager = ReadEncodedData<CFixedPropertyDataManager>(textAsset);
							break;
						case 7: 	// 調合レシピ
							fixedRecipeDataManager = ReadEncodedData<CFixedRecipeDataManager>(textAsset);
							break;
						case 8: 	// クエスト
							fixedQuestDataManager = ReadEncodedData<CFixedQuestDataManager>(textAsset);
							break;
						case 9: 	// パネル
							fixedPanelDataManager = ReadEncodedData<CFixedPanelDataManager>(textAsset);
							break;
						case 10: 	// インフルエンスカード
							fixedInfluenceDataManager = ReadEncodedData<CFixedInfluenceDataManager>(textAsset);
							break;
						case 11: 	// 報酬
							fixedRewardDataManager = ReadEncodedData<CFixedRewardDataManager>(textAsset);
							break;
						case 12: 	// 動物
							fixedFaunaDataManager = ReadEncodedData<CFixedFaunaDataManager>(textAsset);
							break;
						case 13: 	// 品質
							fixedQualityDataManager = ReadEncodedData<CFixedQualityDataManager>(textAsset);
							break;
						case 14: 	// 調合書
							fixedRecipeBookDataManager = ReadEncodedData<CFixedRecipeBookDataManager>(textAsset);
							break;
						case 15: 	// 素材部位
							fixedMaterialDataManager = ReadEncodedData<CFixedMaterialDataManager>(textAsset);
							break;
						case 16: 	// つぼ
							fixedPotDataManager = ReadEncodedData<CFixedPotDataManager>(textAsset);
							break;
						case 17:	// ナレーション
							fixedNarrationDataManager = ReadEncodedData<CFixedNarrationDataManager>(textAsset);
							break;
						case 18:	// バナー
							fixedBannerDataManager = ReadEncodedData<CFixedBannerDataManager>(textAsset);
							break;
						case 19:	// 街道
							fixedHighwayDataManager = ReadEncodedData<CFixedHighwayDataManager>(textAsset);
							break;
						case 20:	// 地域
							fixedRegionDataManager = ReadEncodedData<CFixedRegionDataManager>(textAsset);
							break;
						case 21:	// お客データ
							fixedCustomerDataManager = ReadEncodedData<CFixedCustomerDataManager>(textAsset);
							break;
						case 22:	// 必殺名表記
							fixedSkillEffectDataManager = ReadEncodedData<CFixedSkillEffectDataManager>(textAsset);
							break;
						case 23:	// カード名表記
							fixedCardEffectDataManager = ReadEncodedData<CFixedCardEffectDataManager>(textAsset);
							break;
						case 24:	// 3d演出
							fixed3DEffectDataManager = ReadEncodedData<CFixed3DEffectDataManager>(textAsset);
							break;
						case 25:	// ui演出
							fixedUIEffectDataManager = ReadEncodedData<CFixedUIEffectDataManager>(textAsset);
							break;
						case 26:	// 課金サービスデータ
							fixedPurchaseServiceDataManager = ReadEncodedData<CFixedPurchaseServiceDataManager>(textAsset);
							break;
						case 27:	// 課金アイテムデータ
							fixedPurchaseItemDataManager = ReadEncodedData<CFixedPurchaseItemDataManager>(textAsset);
							break;
						case 28:	// 施設データ
							fixedFacilityDataManager = ReadEncodedData<CFixedFacilityDataManager>(textAsset);
							break;
						case 29:
							// Parameter table; AfterLoadFixedDataAssetBundle reads its dates
							// through GetFixedParameterData.
							fixedParameterDataManager = ReadEncodedData<CFixedParameterDataManager>(textAsset);
							break;
						case 30:
							fixedGrowthCurveDataManager = ReadEncodedData<CFixedGrowthCurveDataManager>(textAsset);
							break;
						case 31:
							fixedItemRankDataManager = ReadEncodedData<CFixedItemRankDataManager>(textAsset);
							break;
						case 32:
							fixedMixResultDataManager = ReadEncodedData<CFixedMixResultDataManager>(textAsset);
							break;
						case 33:
							fixedGachaDataManager = ReadEncodedData<CFixedGachaDataManager>(textAsset);
							break;
						case 34:
							fixedGachaRankDataManager = ReadEncodedData<CFixedGachaRankDataManager>(textAsset);
							break;
						case 35:	// モンコン
							fixedChallengeDataManager = ReadEncodedData<CFixedChallengeDataManager>(textAsset);
							break;
						case 36:	// 適正
							fixedCharacteristicDataManager = ReadEncodedData<CFixedCharacteristicDataManager>(textAsset);
							break;
						case 37:	// 衣装
							fixedCostumeDataManager = ReadEncodedData<CFixedCostumeDataManager>(textAsset);
							break;
                        case 38:	// ログインボーナスデータ
                            fixedLoginBonusDataManager = ReadEncodedData<CFixedLoginBonusDataManager>(textAsset);
                            break;
                        case 39:	// アセットバンドルURLデータ
                            fixedURLDataManager = ReadEncodedData<CFixedURLDataManager>(textAsset);
                            break;
                        case 40:	// モンスターモデルデータ
                            fixedMonsterModelDataManager = ReadEncodedData<CFixedMonsterModelDataManager>(textAsset);
                            break;
						case 41:	// 依頼データ
							// Index 41 holds FixedRequestData, which is deserialized as
							// CFixedDeliverDataManager.
							fixedDeliverDataManager = ReadEncodedData<CFixedDeliverDataManager>(textAsset);
							break;
						case 42:	// 称号データ
							fixedDegreeDataManager = ReadEncodedData<CFixedDegreeDataManager>(textAsset);
							break;
						case 43:	// 工房マップデータ
							fixedMapProductDataManager = ReadEncodedData<CFixedMapProductDataManager>(textAsset);
							break;
                        case 44:	// 大地データ
                            fixedGroundDataManager = ReadEncodedData<CFixedGroundDataManager>(textAsset);
                            break;
						case 45:	// 季節お客データ
							fixedEventCustomerDataManager = ReadEncodedData<CFixedEventCustomerDataManager>(textAsset);
							break;
						case 46:	// 季節出品者データ
							fixedEventDeliverDataManager = ReadEncodedData<CFixedEventDeliverDataManager>(textAsset);
							break;
						case 47:	// 季節依頼データ
							// Seasonal request table; AfterLoadFixedDataAssetBundle scans it from
							// index 1 to decide whether to load the other seasonal managers.
							fixedEventRequestDataManager = ReadEncodedData<CFixedEventRequestDataManager>(textAsset);
							break;
						case 48:	// 季節キャラクター別・職種ボーナスデータ
							fixedEventCharacterDataManager = ReadEncodedData<CFixedEventCharacterDataManager>(textAsset);
							break;
						case 49:	// マップ構成データ
							fixedMapCompositionDataManager = ReadEncodedData<CFixedMapCompositionDataManager>(textAsset);
							break;
						case 50:	// 報酬グループデータ
							fixedRewardGroupDataManager = ReadEncodedData<CFixedRewardGroupDataManager>(textAsset);
							break;
						case 51:	// 課金購入制限データ
							fixedPurchaseLimitedDataManager = ReadEncodedData<CFixedPurchaseLimitedDataManager>(textAsset);
							break;
						case 52:	// 突発クエストスケジュールデータ
							fixedGuerrillaScheduleDataManager = ReadEncodedData<CFixedGuerrillaScheduleDataManager>(textAsset);
							break;
						case 53:	// 交換データ
							fixedExchangeDataManager = ReadEncodedData<CFixedExchangeDataManager>(textAsset);
							break;
						case 54:	// バザーデータ
							fixedGeneralStoreDataManager = ReadEncodedData<CFixedGeneralStoreDataManager>(textAsset);
							break;
						case 55:	// コラボレーションキャンペーンデータ
							fixedCollaborationDataManager = ReadEncodedData<CFixedCollaborationDataManager>(textAsset);
							break;
						case 56:	// コラボレーションキャンペーンシリアルコードデータ
							fixedCollaborationSerialCodeDataManager = ReadEncodedData<CFixedCollaborationSerialCodeDataManager>(textAsset);
							break;
						case 57:	// ブッキーの依頼
							fixedBootyDataManager = ReadEncodedData<CFixedBootyDataManager>(textAsset);
							break;
						case 58:	// 討伐
							fixedHuntDataManager = ReadEncodedData<CFixedHuntDataManager>(textAsset);
							break;
						case 59:	// 討伐ポイント報酬
							fixedHuntPointRewardDataManager = ReadEncodedData<CFixedHuntPointRewardDataManager>(textAsset);
							break;
						case 60:	// 討伐順位報酬
							fixedHuntRankingRewardDataManager = ReadEncodedData<CFixedHuntRankingRewardDataManager>(textAsset);
							break;
						case 61:	// 懸賞交換所
							fixedPrizeCodeDataManager = ReadEncodedData<CFixedPrizeCodeDataManager>(textAsset);
							break;
						case 62:	// ソート制御情報
							fixedSortListDataManager = ReadEncodedData<CFixedSortListDataManager>(textAsset);
							break;
						case 63:	// ソート制御情報プロパティ
							fixedSortPropertyDataManager = ReadEncodedData<CFixedSortPropertyDataManager>(textAsset);
							break;
						case 64:	// 討伐依頼のランク
							fixedHuntGradeDataManager = ReadEncodedData<CFixedHuntGradeDataManager>(textAsset);
							break;
						case 65:	// 討伐関係
							fixedHuntRelationDataManager = ReadEncodedData<CFixedHuntRelationDataManager>(textAsset);
							break;
						case 66:	// パメラの店
							fixedPamelaShopDataManager = ReadEncodedData<CFixedPamelaShopDataManager>(textAsset);
							break;
						case 67:	// クエスト開始時間
							fixedQuestStartTimeDataManager = ReadEncodedData<CFixedQuestStartTimeDataManager>(textAsset);
							break;
						case 68:	// QP交換フローデータ
							fixedQpExchangeDataManager = ReadEncodedData<CFixedQpExchangeDataManager>(textAsset);
							break;
						default:
							Global.Warn(i.ToString());
							break;
					}
					// Yields after every table so decryption and deserialization spread over
					// frames, one table each, which is 69 frames for the current list.
					yield return null;	// フレーム更新
				}
				
				// アセットバンドル解放
				bundle.Unload(false);
				// Leaves the retry loop once every table has been handled, which ends the
				// coroutine.
				break;
			}
		}
	}
}
