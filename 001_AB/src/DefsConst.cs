/** システム定数定義  */

/// 汎用定義.
/// 「S2最適化数値一覧」資料で定義されている項目も記載
/// もし、リストに記載のない項目は、全属性共通で以下のデフォルト値を使用。
public class DefsConst
{
	/**ユーザ氏名格納文字列長  */public const byte MAX_PLAYER_NAME   = 6;                 /// リアルタイムランキングの名前の大きさ +1.
	/**最大パーティ数          */public const byte MAX_PARTY_DATA    = 4;                 /// 最大　パーティ数.
	/**最大アイテムボックス数    */public const byte MAX_BASKET_DATA   = 5;                   /// 最大　アイテムボックス数.
	/**選択可能にする   QQQサーバーからのデータで決まる       */
	/**最大仲間に出来るユーザー数*/public const byte MAX_CUSTOMERAVAILABLE_DATA= 10; /// 最大　フレンドメンバーリスト数
	/**最大ユーザー候補数       */public const byte MAX_SUPPORT_DATA = 10;/// 最大　ユーザーリスト選択数

	/**最大挑戦数				*/public const ushort MAX_CHALLENGE_DATA = 1000;/// 最大挑戦数.

	/// コンテナID
	public const ulong CONTAINER_INVALID_ID = ulong.MaxValue;					// コンテナID無効値.
	/// <summary>
	/// This is the decimal text of ulong.MaxValue, so it must change together with
	/// CONTAINER_INVALID_ID.
	/// </summary>
	public const string CONTAINER_INVALID_ID_STR = "18446744073709551615";		// コンテナID無効値(文字列).

	/// イベント固有フラグ数.
	public const ushort NUM_EVENT_FLAG = 2000;
	/// イベント固有値数.
	public const byte NUM_EVENT_VALUE = 16;

	/// レシピ数
	public const ushort NUM_RECIPE = 2000;

	/// コスチューム数
	public const ushort NUM_COSTUME = 300;

	/// アイテムフラグ数.
	public const ushort NUM_ITEM_FLAG = 2000;

	/// チュートリアル管理用のイベント固有値index
	public const byte EVENT_VALUE_TUTORIAL_ID = 3;

	/// チュートリアルの最後を示す値
	public const uint TUTORIAL_END_VALUE = 240;

	
	/// ロロナに持たせる初期装備
	public const byte RORONA_FIRST_COSTUME = 1;

	/// Mobageの無効名
	public const string MOBAGE_INVALID_NAME = "NoName";

	/// ガチャキャンペーン持続時間
	public const uint GACHA_CAMPAIGN_TERM = 604800;		// 1week.
		
	/// <summary>
	/// This is the event counterpart of MAX_CUSTOMERAVAILABLE_DATA and allows six times as many
	/// entries.
	/// </summary>
	public const byte MAX_EVENT_CUSTOMERAVAILABLE_DATA = 60;
														/**イベント用　選択可能にする   QQQサーバーからのデータで決まる       */
	
	public const byte	MAX_SERIAL_PRESENT_NUM	=	8;			//シリアルプレゼントで付与できるアイテムの最大数

	/// <summary>
	/// The number of partitions used for hunt requests.
	/// </summary>
	public const byte NUM_HUNT_REQUEST_PARTITION = 6;		// 討伐区画数.

	/// <summary>
	/// The count of friend candidates offered at one time.
	/// </summary>
	public const byte FRIEND_CANDIDACY_NUM = 3;				// フレンド候補数.
	/// <summary>
	/// The number of expired friends released in one step.
	/// </summary>
	public const byte FRIEND_INVALID_NUM = 3;				// 期限切れフレンド解除数.

	public const byte FRIEND_SELECT_NUM = 10;				// フレンド方針選択数

	/// <summary>
	/// Signed so that -1 can mark an unknown age, while the borders below are unsigned.
	/// </summary>
	public const int AGE_INVALID = -1;						// 年齢無効値.
	/// <summary>
	/// Ages are compared against these two borders in ascending order, 16 then 20.
	/// </summary>
	public const uint AGE_BORDER_1 = 16;					// 年齢ボーダー(最上PCヤサシ).
	public const uint AGE_BORDER_2 = 20;					// 年齢ボーダー(ヤサシ),

	/// 価格ボーダー
	public const uint PRICE_BORDER_1 = 5000;		
	/// <summary>
	/// Price borders ascend, 5000 then 20000, and pair with the age borders above.
	/// </summary>
	public const uint PRICE_BORDER_2 = 20000;		
	
	/// 抽選可能数.
	public const int MIN_LOTTERY_COUNT = 1;				
	/// <summary>
	/// Lottery counts run from 1 to 10 inclusive.
	/// </summary>
	public const int MAX_LOTTERY_COUNT = 10;			


	// リザルト送信リトライコマンド
	public const uint SERVER_RESULT_REPEAT_SEND = 0xffff;
}
