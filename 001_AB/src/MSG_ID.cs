using UnityEngine;

/// <summary> 
/// メッセージID定義
/// </summary>
public enum MSG_ID
{
	//システムメッセージ .*SYSTEM_*.
	SYSTEM_START ,
	/// <summary>
	/// SYSTEM_START is implicitly 0, and this alias gives the first real message the same value, so
	/// both names stand for 0. Every later SYSTEM_ entry counts up by one from here.
	/// </summary>
	SYSTEM_QUEST_PURPOSE_GATHER = SYSTEM_START,		//収集クエスト
	SYSTEM_QUEST_PURPOSE_HUNT,						//ハントクエスト
	
	SYSTEM_QUEST_CLEAR,								//クエストクリア
	SYSTEM_QUEST_FIRSTCLEAR,						//クエストクリア(初回)
	/// <summary>
	/// SUBQUEST01..13 are contiguous, so SUBQUEST01 + (n - 1) reaches the entry for n clears only
	/// while n is 1..13. SUBQUEST13 is followed by SYSTEM_QUEST_REWARD, not by SUBQUEST14.
	/// </summary>
	SYSTEM_QUEST_SUBQUEST01,							//サブクエストクリア(テンプレ表記)1つ
	SYSTEM_QUEST_SUBQUEST02,							//サブクエストクリア(テンプレ表記)2つ
	SYSTEM_QUEST_SUBQUEST03,							//サブクエストクリア(テンプレ表記)3つ
	SYSTEM_QUEST_SUBQUEST04,							//サブクエストクリア(テンプレ表記)4つ
	SYSTEM_QUEST_SUBQUEST05,							//サブクエストクリア(テンプレ表記)5つ
	SYSTEM_QUEST_SUBQUEST06,							//サブクエストクリア(テンプレ表記)6つ
	SYSTEM_QUEST_SUBQUEST07,							//サブクエストクリア(テンプレ表記)7つ
	SYSTEM_QUEST_SUBQUEST08,							//サブクエストクリア(テンプレ表記)8つ
	SYSTEM_QUEST_SUBQUEST09,							//サブクエストクリア(テンプレ表記)9つ
	SYSTEM_QUEST_SUBQUEST10,							//サブクエストクリア(テンプレ表記)10つ
	SYSTEM_QUEST_SUBQUEST11,							//サブクエストクリア(テンプレ表記)11つ
	SYSTEM_QUEST_SUBQUEST12,							//サブクエストクリア(テンプレ表記)12つ
	SYSTEM_QUEST_SUBQUEST13,							//サブクエストクリア(テンプレ表記)13つ
	/// <summary>
	/// Adding a SUBQUEST14 here would renumber this entry and everything after it, which is why 14
	/// and 15 sit further down.
	/// </summary>
	SYSTEM_QUEST_REWARD,							//クエスト報酬
	SYSTEM_QUEST_PURPOSE_REACH,						//到達クエスト
	SYSTEM_QUEST_RANKUP_COST,						//到達クエスト達成コスト
	SYSTEM_QUEST_RANKUP_FRIEND,						//到達クエスト達成フレンド
	SYSTEM_QUEST_RANKUP_LPMAX,						//到達クエスト達成LP上昇
	SYSTEM_QUEST_RANKUP_LPFILL,						//到達クエスト達成LP全回復
	SYSTEM_GAMEMONEYGET,							//お金取得
	SYSTEM_LOTTERYPOINTGET,							//LP取得
	SYSTEM_VIRTUALMONEYGET,							//魔法金貨取得
	SYSTEM_ITEMGET,									//アイテム取得
	SYSTEM_FRIENDREQUEST_YN,						//フレンド申請 本当に申請しますか？
	SYSTEM_FRIENDREQUEST_IMMAX,						//フレンド申請 自分のフレンド数がマックス
	SYSTEM_FRIENDREQUEST_URMAX,						//フレンド申請 相手のフレンド数がマックス
	SYSTEM_FRIENDREQUEST_ALREADY,					//フレンド申請 既に申請済みです(未使用)
	SYSTEM_FRIEND_RELEACE_CHECK_YN,					//フレンド解除 本当に解除しますか？
	SYSTEM_FRIEND_RELEACE_CHECK_NAR,				//フレンド解除 (本当に解除しますか)ナレーション
	SYSTEM_FRIEND_APPROVE_CHECK_YN,					//フレンド承認 本当に承認しますか？
	SYSTEM_FRIEND_REFUSE_CHECK_YN,					//フレンド拒否 本当に拒否しますか？
	SYSTEM_FRIEND_APPROVE_CHECK_NAR,				//フレンド承認 (本当に承認しますか)ナレーション
	SYSTEM_FRIEND_REFUSE_CHECK_NAR,					//フレンド拒否 (本当に拒否しますか)ナレーション
	SYSTEM_FRIEND_CANCELL_CHECK_YN,					//フレンド申請キャンセル 本当にキャンセルしますか？
	SYSTEM_FRIEND_CANCELL_CHECK_NAR,				//フレンド申請キャンセル (本当にキャンセルしますか)ナレーション
	SYSTEM_FRIEND_SEARCH_CHECK_NAR,					//フレンD検索 (本当に検索しますか)ナレーション
	SYSTEM_FRIEND_SEARCH_NOT_FOUND_NAR,				//フレンド検索 (見つかりませんでした)ナレーション
	SYSTEM_FRIEND_ALREADY_REQUESTED_NAR,			//フレンド検索 (相手から申請済み)ナレーション
	SYSTEM_FRIEND_ALREADY_APPROVED_NAR,				//フレンド検索 (フレンドです)ナレーション
	SYSTEM_COMPANIONSHIPGET,						//仲間ゲット
	
	SYSTEM_PROTOCOL_ERROR,							//プロトコルエラー
	SYSTEM_MOBAGE_ERROR,							//モバゲエラー
	SYSTEM_LOADING_DATA_ERROR,						//ローディングエラー
	
	SYSTEM_SIGNIN_NAME_TITLE,						//ユーザー名入力のタイトル
	SYSTEM_SIGNIN_NAME_INPUT,						//ユーザー名入力のタイトル
	SYSTEM_SIGNIN_NAME_NG,							//ユーザー名入力のタイトル
	SYSTEM_SIGNIN_NAME_CONFIRMATION_TITLE,			//LOGIN文字数確認 タイトル
	SYSTEM_SIGNIN_NAME_CONFIRMATION_YN,				//LOGIN文字数表示確認 YES NO

	SYSTEM_MAINTENANCE,								//メンテナンス中です
	SYSTEM_UPDATE,									//アップデート中です
	SYSTEM_UPDATE_APP,								//アップデートされています
	SYSTEM_REBOOT_CAUTION,							//シャットダウンのみで対応でない時のアナウンス
	SYSTEM_UNDER_MAINTENANCE,						//ユーザデータメンテナンス中につき参照・変更できません
	
	SYSTEM_QUEST_PURPOSE_FLUG,						//フラグクエスト
	SYSTEM_QUEST_PURPOSE_BASE,						//陣とりクエスト
	SYSTEM_QUEST_PURPOSE_RUN,						//げっとだぜ クエスト
	SYSTEM_CHARA_PROPERTY_PASS_GET,					//特性獲得失敗 
	SYSTEM_CHARA_PROPERTY_DEVILS_LUCK,				//特性 悪魔の強運
	SYSTEM_CHARA_PROPERTY_ITEMUSER,					//特性 コレクター
	SYSTEM_CHARA_PROPERTY_GUARD,					//特性 守り人
	SYSTEM_CHARA_PROPERTY_PROTECT,					//特性 まもるちから
	SYSTEM_CHARA_PROPERTY_ENEMY_PASS,				//特性 あう人
	SYSTEM_CHARA_PROPERTY_COLL_UP,					//特性 アイテム使い
	SYSTEM_CHARA_PROPERTY_TWICE_ATK,				//特性 二刀流
	SYSTEM_CHARA_PROPERTY_BOSS_ATK_UP,				//特性 めんどくさがり
	SYSTEM_CHARA_PROPERTY_YARUKI,					//特性 やる子
	SYSTEM_CHARA_PROPERTY_MP_RECOVER,				//特性 大喰らい
	SYSTEM_DRESSUP_FIRSTGET,						//ドレスアップ初回取得
	SYSTEM_LOGINBONUS_DAYCOUNT,						//ログインボーナスの日数
	SYSTEM_VIRTUAL_MONEY_SHORTAGE,					//魔法金貨が足りません
	SYSTEM_GEMSHOP_CLOSE,							//ショップ終了
	SYSTEM_FRIEND_ALREADY_APPROVED_NAR2,			//ナレーション フレンド検索 (フレンドです）ナレーション
	SYSTEM_INPUT_NAME_OVER,							//ナレーション ゲーム内入力名最大超え
	SYSTEM_STATUTE,									//禁止規約のナレーション
	SYSTEM_STATUTE_CONFIRMATION_YN,					//禁止規約確認
	SYSTEM_STATUTE_DENIED,							//禁止規約に伴う出禁期間警告
	SYSTEM_DL_NAME_000,								//ダウンロード画面名称 現在のダウンロードの状態
	SYSTEM_DL_NAME_001,								//ダウンロード画面名称 データ容量
	SYSTEM_DL_NAME_002,								//ダウンロード画面名称 ダウンロード済み容量
	SYSTEM_DL_NAME_003,								//ダウンロード画面名称 残り容量
	SYSTEM_DL_NAME_004,								//ダウンロード画面名称 現在のダウンロードの速度
	SYSTEM_DL_TEXT_000,								//ダウンロード情報 ダウンロード中です
	SYSTEM_DL_TEXT_001,								//ダウンロード情報 予想ダウンロード完了時間
	SYSTEM_DL_TEXT_002,								//ダウンロード情報 一時停止中です
	SYSTEM_DL_TEXT_003,								//ダウンロード情報 再開まで約X秒です
	SYSTEM_DL_TEXT_004,								//ダウンロード情報 ダウンロード終了
	/// <summary>
	/// TIPS_000..TIPS_014 are contiguous and TIPS_END follows them directly. A range from TIPS_000
	/// up to but not including TIPS_END covers exactly 15 tips. Adding a tip means inserting it
	/// before TIPS_END.
	/// </summary>
	SYSTEM_TIPS_000,								//TIPS
	SYSTEM_TIPS_001,								//TIPS
	SYSTEM_TIPS_002,								//TIPS
	SYSTEM_TIPS_003,								//TIPS
	SYSTEM_TIPS_004,								//TIPS
	SYSTEM_TIPS_005,								//TIPS
	SYSTEM_TIPS_006,								//TIPS
	SYSTEM_TIPS_007,								//TIPS
	SYSTEM_TIPS_008,								//TIPS
	SYSTEM_TIPS_009,								//TIPS
	SYSTEM_TIPS_010,								//TIPS
	SYSTEM_TIPS_011,								//TIPS
	SYSTEM_TIPS_012,								//TIPS
	SYSTEM_TIPS_013,								//TIPS
	SYSTEM_TIPS_014,								//TIPS
	/// <summary>
	/// TIPS_END has its own text slot in this sequence. It is not only a bound marker.
	/// </summary>
	SYSTEM_TIPS_END,								//TIPS
	SYSTEM_PRESENTBOX_NOTHING,								//プレゼント受け取るものがない
	SYSTEM_PRESENTBOX_CONTAINER_YN,								//アイテム受け取り確認
	SYSTEM_PRESENTBOX_NUMBER,								//プレゼントXX個受け取りました
	SYSTEM_PRESENTBOX_CANNOT,								//プレゼント受け取ることができません。
	SYSTEM_PRESENTBOX_ONE,							//プレゼント一つだけ
	SYSTEM_MOBAGE_NAME_DELETED,						//モバゲーの相手の名前が変更されました
	SYSTEM_MOBAGE_NAME_NG,							//モバゲーアカウント名に不適切な文字が使われている旨のメッセージを表示すること
	SYSTEM_FRIEND_POINT_GET,						//フレンドポイント獲得失敗
	SYSTEM_VIRTUALMONEY_UNIT,						//魔法金貨単位
	SYSTEM_GP_UNIT,									//GP単位
	SYSTEM_DAY,										//日
	SYSTEM_VIRTUALMONEY_NAME,						//魔法金貨基本名称
	SYSTEM_PERCENT,									//%
	SYSTEM_QUEST_MAX,								//クリアしてないクエストはありません
	SYSTEM_FRIEND_TOP_ONE,							//メイン画面 「フレンドたちは君の助けを待っている。」
	SYSTEM_FRIEND_RIST_ONE,							//メイン画面 「さらに協力してくれそうなフレンドを探してみよう」
	SYSTEM_FRIEND_APPROVE_ONE,						//メイン画面 「フレンドが見つからないよぉ。 いっそのこと友達について調べてみる？」
	SYSTEM_FRIEND_REQUEST_ONE,						//メイン画面 「申請がとどいてるよ! みんな仲間になってあげてね♡」
	SYSTEM_QUIT_YN,									//終了して良いですか
	SYSTEM_LOGINCASH_LOST,							//ログインボーナスで受け取ったアイテムは、寿限無の貯蔵箱に保管されました
	SYSTEM_UPDATE_APP_INGAME,						//ゲーム本編内で、アプリアップデートの状態
	SYSTEM_EPGET,									//エピソード解放時
	SYSTEM_UNLOCKQUEST,								//クエスト解放
	/// <summary>
	/// Unlike 01..13, these two do not directly follow SUBQUEST13, so offset arithmetic from
	/// SUBQUEST01 cannot reach them.
	/// </summary>
	SYSTEM_QUEST_SUBQUEST14,						//サブクエストクリア(テンプレ表記)14つ
	SYSTEM_QUEST_SUBQUEST15,						//サブクエストクリア(テンプレ表記)15つ
	SYSTEM_GMEDALEXCHANGE_NAR,						//イベントメダル
	SYSTEM_GMEDALEXCHANGE_YN_01,					//イベントメダル
	SYSTEM_GMEDALEXCHANGE_YN_02,					//イベントメダル
	SYSTEM_GMEDALEXCHANGE_RESULT_01,				//イベントメダル								
	SYSTEM_GMEDALEXCHANGE_RESULT_02,				
	SYSTEM_TIFANAS_NAR,
	SYSTEM_TIFANAS_YN_01,
	SYSTEM_TIFANAS_RESULT_01,
	SYSTEM_TIFANAS_RESTOCK,
	SYSTEM_TIFANAS_ARRIVAL,
	SYSTEM_TIFANAS_TIMESALE,
	SYSTEM_TIFANAS_CLOSE,
	SYSTEM_GMEDALEXCHANGE_RESTOCK,
	SYSTEM_GMEDALEXCHANGE_YN_03,					//イベントメダル
	SYSTEM_GMEDALEXCHANGE_RESULT_03,				//イベントメダル
	SYSTEM_GMEDALEXCHANGE_TIME_01,					//イベントメダル
	SYSTEM_GMEDALEXCHANGE_TIME_02,					//イベントメダル
	SYSTEM_GMEDALEXCHANGE_YN_04,					//イベントメダル
	SYSTEM_TIFANAS_YN_02,
	SYSTEM_TIFANAS_RESULT_02,
	SYSTEM_GMEDALEXCHANGE_EFFECT_REMAIN,
	SYSTEM_GMEDALEXCHANGE_YN_05,
	SYSTEM_QUEST_PURPOSE_ALL_HUNT,
	SYSTEM_QUEST_PURPOSE_MANY_HUNT,
	SYSTEM_GMEDALEXCHANGE_YN_06,
	SYSTEM_QUEST_PURPOSE_HUNT_REQUEST,
	SYSTEM_HUNT_POINT_REWARD_GET,
	SYSTEM_HUNT_REQUEST_MONEY_CHALLENGE,
	SYSTEM_HUNT_REQUEST_RANKING_CLOSE,
	SYSTEM_HUNT_REQUEST_TIME_OVER,
	SYSTEM_TICKET_UNIT,
	SYSTEM_GACHATICKET_NAME,
	SYSTEM_LPTICKET_NAME,
	SYSTEM_HUNT_REQUEST_GRADE_TELL_FIRST,
	SYSTEM_HUNT_REQUEST_RESULT_INFO,
	SYSTEM_GACHATICKETGET,
	SYSTEM_LPTICKETGET,
	SYSTEM_HOLD_EVENT,
	SYSTEM_HOLD_EVENT_RESULT,
	
	SYSTEM_LOCAL_MESSAGE_MIX,
	SYSTEM_LOCAL_MESSAGE_LP,
	SYSTEM_PAMERAS_NAR,
	SYSTEM_PAMERAS_YN_01,
	SYSTEM_PAMERAS_YN_02,
	SYSTEM_PAMERAS_YN_03,
	SYSTEM_PAMERAS_YN_04,
	SYSTEM_PARTNER_MP,
	GACHA_EQUIPMENT_OWNER_DISPLAY,
	SYSTEM_QPGET,
	SYSTEM_QPS_NAR,
	SYSTEM_QPS_YN_01,
	SYSTEM_QPS_YN_02,
	/// <summary>
	/// 16 and 17 sit apart from both 01..13 and 14..15, so every block of sub-quest counts needs
	/// its own base.
	/// </summary>
	SYSTEM_QUEST_SUBQUEST16,						//サブクエストクリア(テンプレ表記)16つ
	SYSTEM_QUEST_SUBQUEST17,						//サブクエストクリア(テンプレ表記)17つ
	
	/// <summary>
	/// The SYSTEM group runs from 0 up to SYSTEM_END and must stay below 1000. C# enums accept
	/// duplicate values without error, so an overflow would silently share numbers with MENU_START
	/// and the entries after it.
	/// </summary>
	SYSTEM_END,
	
	//メニューメッセージ .*MENU_*.
	MENU_START=1000 ,
	/// <summary>
	/// Alias of MENU_START, so this first menu message is 1000 and the next entry is 1001.
	/// </summary>
	MENU_MAIN_ONE00 = MENU_START,						//通常メイン画面
	MENU_AREA_ONE,										//エリア画面 エリア:<ages>
	MENU_QUEST_ONE,										//クエスト画面
	MENU_ASIST_ONE,										//アシスト画面
	MENU_DEPARTURE_TITLE,								//出発設定画面 タイトル
	MENU_DEPARTURE_ONE,									//出発設定画面 注意書き
	MENU_DEPARTURE_TUTRIAL_ONE,						//出発設定画面 チュートリアルクエストで出発設定してください
	MENU_BASKETCHOOSE_NOITEM,							//アイテム選択画面 アイテムがない場合の表記
	MENU_BASKETCHOOSE_TUTORIAL,						//アイテム選択画面 このクエストチュートリアル上は持っていくアイテムをクリックしてください
	MENU_QUESTRESULT_TITLE,							//クエスト終了時リザルト画面 タイトル
	MENU_QUEST_UNLOCK_QUEST,							//チャレンジクエスト解放条件「クリアフラグ=X」
	MENU_QUEST_UNLOCK_CHALLENGE,						//チャレンジクエスト解放条件「以下のすべてのクリアフラグをクリア」
	MENU_DELIVER_TIMEOVER,								//期限切れの時表示する警告文
	MENU_DELIVER_DETAIL_NOTENOUGH_ONE,					//必要なアイテムが足りない 注文詳細画面 
	MENU_DELIVER_DETAIL_TITLE,							//納品依頼 注文詳細画面	タイトル
	MENU_DELIVER_DETAIL_ONE,							//納品依頼 注文詳細画面	詳細説明
	MENU_DELIVER_ITEMCHOOSE_TITLE,						//納品依頼 出品アイテム選択画面	
	MENU_DELIVER_ERROR,									//出品単価が未入力のままOKした時のエラー文
	MENU_PARTY_ONE,										//編成画面 説明文
	MENU_LPNOTENOUGH_CH,								//LPが足りないと表示する文言
	MENU_LPRECOVER,										//LPが回復したと表示する文言
	MENU_CONTENAFULL_CH,								//壺の容量が一杯で買えないと表示する文言
	MENU_CONTENAEXTEND,									//壺の容量を拡張するかいなの確認文言
	MENU_COSTOVER_YN,									//戦闘開始画面 コストオーバーのままOKを押したときにいわれる「本当にいいの？」的なもの
	MENU_SHOP_VIRTUAL_MONEY_SHORTAGE,					//魔法金貨が足りません
	MENU_SHOP_LP_RECOVER,								//購入確認文章 ジェムストアでLP回復を利用するか？
	MENU_SHOP_LP_RECOVER_DONE,							//LPが回復しました
	MENU_SHOP_BUY_CONTAINER_CAPACITY,					//購入確認文章 ジェムストアで壺の容量追加を利用するか？	
	MENU_SHOP_BUY_CONTAINER_CAPACITY_DONE,				//壺の容量が拡張されました
	MENU_SHOP_BUY_FRIEND_CAPACITY,						//購入確認文章 ジェムストアで仲間数追加を利用するか？	
	MENU_SHOP_BUY_FRIEND_DONE,							//仲間数が追加されました
	MENU_SHOP_GEMCANCEL_NAR,							//課金キャンセル時にナレーションで表示する
	MENU_SHOP_AGE_CHECK,								//年齢制限入力
	MENU_SHOP_BUY_GEMFINISH_NAR,						//ジェム購入時にナレーションで表示する
	MENU_GACHA_PROBABILITY,								//「一定回数ごとにレアが出現する確率が上がっていき、フィニッシュ演出出現時にレア1体確定となる。」	
	MENU_SHOP_VIRTUAL_MONEY_PRICE,						//魔法金貨レート[XXXX]ジェムで[XXXX]魔法金貨
	MENU_SHOP_VIRTUAL_MONEY_PRICE_NUM,					//魔法金貨レート数値追加分[XXXX]ジェムで[XXXX]魔法金貨
	MENU_SHOP_MAX_LP_ALERT,								//ジェムストア:LP回復アイテム使用時に最大LPを超過する場合
	MENU_SHOP_MAX_CONTANINER_CAPACITY,					//ジェムストア:大壺容量追加アイテム使用時に最大容量を超過する場合
	MENU_SHOP_MAX_FRIEND_CAPACITY,						//ジェムストア:フレンド数追加アイテム使用時に最大フレンド数を超過する場合
	MENU_SHOP_PAYMENT_NG_IOS,							//ジェムストア:決済NG(iOS)
	MENU_SHOP_PAYMENT_NG_ANDROID,						//ジェムストア:決済NG(アンドロイド)
	MENU_SHOP_ITEM_LIST_NG_ACQUIRE,						//ジェムストア:アイテムリストの取得に失敗しました
	MENU_SHOP_ITEM_NG_BUY,								//ジェムストア:アイテムの購入に失敗しました
	MENU_SHOP_PAYMENT_NG_OVER_LIMIT_NAR,				//ジェムストア:決済NGナレーション(ジェム購入可能上限)
	MENU_SHOP_PAYMENT_NG_AGE_LIMIT_NAR,					//ジェムストア:決済NGナレーション(保護者の同意が必要)
	MENU_DEVELOP_ONE,									//開発画面 説明文
	MENU_DEVELOP_CHALLENGE_BUILDINGSET,					//開発画面 項目名：施設設置
	MENU_DEVELOP_CHALLENGE_BUILDINGLVUP,				//開発画面 項目名：施設Lv上げ
	MENU_DEVELOP_CHALLENGE_CHARQUEST,					//開発画面 項目名：キャラクエスト受注
	MENU_DEVELOP_CHALLENGE_RECIPEBOOK,					//開発画面 項目名：本チャレンジ
	MENU_DEVELOP_CHALLENGE_CHARUP,						//開発画面 項目名：仲間Lv上げ
	MENU_DEVELOP_CHALLENGE_RORONA,						//開発画面 項目名：ロロナ秘伝書
	MENU_DEVELOP_CHALLENGE_ONE,							//開発画面 項目名：今日のチャレンジ
	MENU_DEVELOP_CHALLENGECLEAR_BUILDINGSET,			//開発画面 項目名：施設設置達成チェック
	MENU_DEVELOP_CHALLENGECLEAR_BUILDINGLVUP,			//開発画面 項目名：施設Lv上げ達成チェック
	MENU_DEVELOP_CHALLENGECLEAR_CHARQUEST,				//開発画面 項目名：キャラクエスト受注達成チェック
	MENU_DEVELOP_CHALLENGECLEAR_RECIPEBOOK,				//開発画面 項目名：本チャレンジ達成チェック
	MENU_DEVELOP_CHALLENGECLEAR_CHARUP,					//開発画面 項目名：仲間Lv上げ達成チェック
	MENU_DEVELOP_HELPREQUEST,							//開発画面 お助けアイテムリクエスト
	MENU_DEVELOP_REPEL_ONE,								//開発画面 リペル依頼達成
	MENU_DELIVER_DETAIL_NORECIPE_ONE,					//納品依頼 レシピ無し注文詳細画面	詳細説明
	MENU_DELIVER_DETAIL_NOTMIXEDYET_ONE,				//納品依頼 まだ合成出来ない注文詳細画面	詳細説明
	MENU_DEVELOP_SUPPORTREPEL_ONE,						//開発画面 リペル依頼達成
	MENU_DEVELOP_SUPPORTREPEL_LIST,						//開発画面 リペルの宿提供　リペル一覧
	MENU_DEVELOP_SUPPORTREPEL_LATESTLIST,				//開発画面 リペルの宿提供　リペル一覧（最新１０件のみ）
	MENU_DEVELOP_SUPPORTREPEL_QUESTNAME,				//開発画面 リペルの宿提供　リペル一覧（クエスト名）
	MENU_DEVELOP_FRIENDSHIP_RORONA,						//開発画面 フレンド仲介料リスト：ロロナ秘伝書
	MENU_GACHA_ONE,										//ガチャ画面説明
	MENU_GACHA_GPSHORTAGE,								//仲間ガチャを回すのに必要なGPが足りません
	MENU_GACHA_CONTENAFULL_CH,							//壺がいっぱいの時に壷確認文章チャレンジショップ内のもの流用
	MENU_GACHA_GEMCONFIRM_YN,							//ジェムを使用しガチャを回すかの確認文章
	MENU_GACHA_GPCONFIRM_YN,							//GPを使用しガチャを回すかの確認文章
	MENU_SHOP_ONE,										//ショッピング購入画面説明文
	MENU_QUEST_EPISODE_UNLOCKED,						//エピソード解放時
	MENU_QUESTDETAIL_ONE,								//クエスト詳細画面のアイテムドロップ文
	MENU_PARTY_COSTOVER,								//編成画面 コストオーバー超えそう
	MENU_SHOP_CONFIRM_YN,								//ショップアイテム購入確認YN
	MENU_SHOP_GEMFULL_NAR,								//ジェム数に空きがありませんナレーション
	MENU_SHOP_AGE_ERROR_NAR,							//保護者の同意をせずにボタンを押した際のナレーション
	MENU_SHOP_KAMA_YN,									//かまどの購入確認YN
	MENU_SHOP_KAMA_MAX_NAR,								//かまどがすでに最大数所持しているならそれを知らせるナレーション
	MENU_SHOP_KAMA_FIN_NAR,								//かまどの購入完了ナレーション
	MENU_MAINCOMMENT_MIX,								//メイン雑貨屋ウィンドウ
	MENU_MAIN_TUTORIAL_QUEST_ONE,						//メイン画面 「クエストで新しい材料を手に入れよう」
	MENU_MAIN_TUTORIAL_MIX_ONE,							//メイン画面 「アトリエでアイテムを合成してみよう」
	MENU_MAIN_TUTORIAL_PARTY_ONE,						//メイン画面 「パーティーの仲間を募集しよう」
	MENU_MAIN_TUTORIAL_DEVELOP_ONE,						//メイン画面 「ハウスでオリジナルアイテムを作ってみよう」
	MENU_MAIN_TUTORIAL_GACHA_ONE,						//メイン画面 「まりー・ジュエルハートを仲間に加えよう」
	MENU_MAIN_TUTORIAL_STORY_ONE,						//メイン画面 「ショップの奥の謎のドアを開けよう」
	MENU_SERIALCODE,									//シリアルコード
	MENU_SHOP_RETURN_PURCHASE_LIST_NAR,					//返品画面
	MENU_SHOP_COIN_IOS,									//AppStore購入時に表記したい
	MENU_SHOP_COIN_ANDROID,								//GooglePlay購入時に表記したい
	MENU_SHOP_VIRTUAL_MONEY_BARGAIN,					//こ 魔法金貨モードで拡張する時の文言
	MENU_GACHA_PARTY_MEMBER,							//ようなみげん部分用文章:パーティメンバー
	MENU_GACHA_CAPTION_ATTACK_MAX,						//ようなみげんキャラの箱
	MENU_GACHA_CAPTION_DEFENSE_MAX,						//ようなみげんキャラの箱
	MENU_GACHA_CAPTION_GATHER_MAX,						//ようなみげんキャラの箱
	MENU_GACHA_CAPTION_HP_MAX,							//ようなみげんキャラの箱
	MENU_GALLERY_MAIN_ONE,								//ギャラリー順位
	MENU_GALLERY_ITEM_CATEGORY_ONE,						//ギャラリーアイテム大分類
	MENU_GALLERY_ITEM_LIST_ONE,							//ギャラリーアイテム一覧
	MENU_GALLERY_SKILL_CHARA_ONE,						//ギャラリー技_キャラ
	MENU_GALLERY_SKILL_LIST_ONE,						//ギャラリー技_スキル
	MENU_GALLERY_EVENT_MAIN_ONE,						//ギャラリーアイテム（分類）
	MENU_GALLERY_EVENT_CHARA_ONE,						//ギャラリーアイテム（キャラ）
	MENU_GALLERY_EVENT_LIST_ONE,						//ギャラリーアイテム（アイテム）
	MENU_GALLERY_COSTUME_CHARA_ONE,						//衣装_キャラ
	MENU_GALLERY_COSTUME_LIST_ONE,						//衣装_アイテム
	MENU_GACHA_POSSESSED_GP,							//ガチャが所持している文字
	MENU_GACHA_ONE_TIME_LABEL,							//ガチャ平常時最初の文字
	MENU_GACHA_TIME_CAPTION,							//ガチャ回目文言
	MENU_LPNOTENOUGH,									//DEのステージで、LPが足りない場合に表示するメッセージ
	MENU_QUEST_ONE_URA_EPISODE_UNLOCKED,				//[ウラ]エピソード解放時「1つ解放」
	MENU_QUEST_SOME_URA_EPISODE_UNLOCKED,				//[ウラ]エピソード解放時「x個解放」
	MENU_LIMITEDSHOP_YN,								//限定ショップ左YNまだ買っていたら
	MENU_LIMITEDSHOP_FULL_YN,							//限定ショップ左YN買えないくらいまで買っていたら
	MENU_LIMITEDSHOP_BUY,								//限定ショップを購入したら出る文
	MENU_LIMITEDSHOP_CANNNOTBUY,						//進行度的に無理だったら出る文
	MENU_UNLOCK_QUEST_CHARA_LIMIT_1,					//仲間数を増やせとかそういうの
	MENU_UNLOCK_QUEST_CHARA_LIMIT_2,					//仲間のLvを上げろとかそういうの
	MENU_UNLOCK_QUEST_CHARA_LIMIT_3,					//仲間を加えろとかそういうの
	MENU_UNLOCK_QUEST_WOMEN_LIMIT,						//女性を増やして下さいとかそういうの
	MENU_UNLOCK_QUEST_MEN_LIMIT,						//男性を増やして下さいとかそういうの
	MENU_SHORTCUT_ONE,									//アトリエ・クエスト画面のメインへ戻る蜜の壺
	MENU_HISTORY_ONE,									//貴重品の箱
	MENU_EPISODELIST_ONE,								//エピソード詳細画面
	MENU_LIMITEDSHOP_MAX_CONTANINER_CAPACITY,			//限定ショップ
	MENU_COLLABO_NOTHING,								//コラボコードを入力してもらえなかった
	MENU_COLLABO_GET,									//限定エピソードを使えるようにして良いか
	MENU_COLLABO_COPY,									//限定クエストの内容をコピーして成功だよと伝えたい
	MENU_COLLABO_END,									//限定エピソード終わったよ
	MENU_COLLABO_ERROR,									//認証コードで引っかかった
	MENU_DELIVER_PROPERTY_RANDOM,						//特性 納品依頼 型の指定なし
	MENU_GACHA_TIME_CAPTION_SHORT,						//報酬忘れ文章
	MENU_MAXLPNOTENOUGH,								//DEのステージで、つげた最大LPが足りない場合に表示するメッセージ
	
	// チャレンジランキング
	MENU_CHALLENGERANKING_ONE,
	
    MENU_FRIENDS_ACHIEVEMENT_ONE, //仲間達の奮戦しの完成題名
	
	/// <summary>プレイヤー情報画面テキスト。</summary>
	MENU_PLAYER_INFORMATION_ONE,
	
	//ハント依頼クエスト
	MENU_HUNT_REQUEST_ONE,
	MENU_HUNT_REQUEST_REWARD_ONE,
	MENU_HUNT_REQUEST_RANKING_ONE,
	MENU_HUNT_REQUEST_MONSTER_INFO_ONE,
	MENU_HUNT_REQUEST_RESULT_ONE,
	MENU_HUNT_REQUEST_HISTORY_ONE,
	
	MENU_GALLERY_EVENT_MAINEPISODE_ONE,
	MENU_GALLERY_EVENT_CAMPAIGN_ONE,
	
	MENU_GACHA_TICKETCONFIRM_YN,
	
	MENU_SHOP_LP_TICKET_RECOVER,							//購入確認文章 ジェムストアでLP回復を利用するか？
	MENU_SHOP_LP_TICKET_RECOVER_DONE,						//LPが回復しました
	
	MENU_GACHA_CHARA_UNLOCKED,                          //仲間解放
	MENU_GACHA_CUSTOMER_UNLOCKED,                       //メカ解放
	
	MENU_BASKETCHOOSE_FIXED_ITEM,						//アイテム選択画面 持ち込めないアイテムがあります
	
	MENU_LVUPQUEST_QP_OVER,
	MENU_LVUPQUEST_CHOOSE_LV,
	MENU_LVUPQUEST_ENEMY_ATTACK,
	MENU_LVUPQUEST_ENEMY_HP,
	MENU_LVUPQUEST_QP_RATIO,
	MENU_LVUPQUEST_Lv,
	MENU_LVUPQUEST_RESULT_QP,
	
	/// <summary>
	/// MENU_END is one past the last menu message and must stay below QUEST_START (2000), or the
	/// two groups overlap.
	/// </summary>
	MENU_END,
	
	//クエストメッセージ .*QUEST_*.
	QUEST_START=2000 ,
	/// <summary>
	/// Shares the value 2000 with QUEST_START.
	/// </summary>
	QUEST_MAPCHIP_SKILL_GUARD = QUEST_START,		//[mapChip]スキル(カツカエ)「マップ端でターン終了した際に、移動を行わず、さらに移動アイコンを継続」
	QUEST_CONTINUE_NO_JEM_REMAIN,					//YNコンティニュー文言　エメの眼鏡が壊れていて、説明聞けないよ
	QUEST_PURPOSE_ALL_HUNT,							//クエスト目的　魔物全討伐
	
	/// <summary>
	/// These two precede QUEST_SUBQUEST_CLEAR01, so the clear-count entries in this group are not
	/// in ascending order of count.
	/// </summary>
	QUEST_SUBQUEST_CLEAR14,							//サブクエストクリア (テンプレ表記)　14つ
	QUEST_SUBQUEST_CLEAR15,							//サブクエストクリア (テンプレ表記)　15つ
	QUEST_GIVEUP_YN,								//「クエストを放棄しますー
	QUEST_GIVEUP,									//「クエスト放棄ー
	QUEST_SHUFFLE,									//戦闘開始NaTでのシャッフルメッセージ
	QUEST_CLEAR,									//クエストクリア時のメッセージ
	QUEST_DEAD,										//戦闘終了時の全滅時のメッセージ
	QUEST_HAPPY,									//戦闘終了時のしあわせ時のメッセージ
	QUEST_TROUBLE,									//戦闘終了時のトラブル発生時のメッセージ
	QUEST_SKILL_ITEM_USER_DEAD,						//あいてうけつけません(使用者時)
	QUEST_SKILL_ITEM_ASSIST_USED,					//あいてうけつけません(お助け使用済み)
	QUEST_SKILL_ITEM_NO_MP,							//あいてうけつけません(MP足りてない)
	QUEST_SKILL_ITEM_NO_DEAD,						//あいてうけつけません(死んでいる)
	QUEST_SKILL_ITEM_NO_HEAL,						//あいてうけつけません(回復で死ぬ)
	QUEST_SKILL_ITEM_LONELY,						//あいてうけつけません(非協力)
	QUEST_SKILL_ITEM_NO_TARGET,						//あいてうけつけません(対象なし)
	QUEST_SKILL_ITEM_OTHER,							//あいてうけつけません(その他)
	QUEST_GIVEUP1_YN,								//[撤退コンティニュー1of3]「撤退しますか？」
	QUEST_GIVEUP2_YN,								//[撤退コンティニュー2of3]「あきらめてリペルを使いますか？」
	QUEST_TURNOVER_DEV1_YN,							//[交代コンティニュー1of3]「調合しますか？」
	QUEST_TURNOVER_DEV2_YN,							//[交代コンティニュー2of3]「ロロナのおせっかい」
	QUEST_CONTINUE_SELECT_1_OVER_5TURN,				//[1of3]クリア条件を満たしていた場合
	QUEST_CONTINUE_SELECT_1_UNDER_5TURN,			//[1of3]クリア条件を満たしていない場合
	QUEST_CONTINUE_SELECT_2_FLAG,					//[2of3]６x６容量以上でFlag名がOneかTwoの場合
	QUEST_CONTINUE_SELECT_2_BASE,					//[2of3]８x８容量以上でFlag名がThreeかFourかFiveの場合
	QUEST_CONTINUE_SELECT_3_COMMON,					//[3of3]
	QUEST_CONTINUE_NO_JEM,							//[ションボリそりゃないって...
	QUEST_CONTINUE_RECONFIRM,						//[ジュエルハート再確認
	QUEST_CONTINUE_TUTORIAL,						//[チュートリアル的な文言
	QUEST_CONTINUE_TUTORIAL_TURN,					//ターン経過した時のチュートリアル的な文言
	QUEST_SKILL_NO_ACCESSORY,						//[mapChip]MPポケットアクセサリー(アクセ)
	QUEST_SKILL_NO_MP,								//[mapChip]MPポケット
	QUEST_SKILL_USER_DEAD,							//[mapChip]スキル(ソウキャク)
	QUEST_SKILL_NO_TARGET_CARD,					//[mapChip]スキル(対象撤退)
	QUEST_SKILL_ITEM_NO_CHARA_TARGET,						//あいてうけつけません
	QUEST_SKILL_ITEM_HP_MAX,						//あいてうけつけません(対象のHPが最大の場合のエラーメッセージ)
	QUEST_SKILL_ITEM_MP_MAX,						//あいてうけつけません(対象のMPが最大の場合のエラーメッセージ)
	QUEST_ITEM_SELECT,								//アイテム選択しないと進まないよ
	QUEST_ITEM_NOT_USE,								//アイテム使用しない
	QUEST_ITEM_NONE,								//アイテム0個
	QUEST_ITEM_AUTO,								//アイテム選択中で、その他の項目も選択しようとした場合
	QUEST_ITEM_NO_DEAD,								//死んでしまったのでアイテム使用できない
	QUEST_SELECT_CHARA,								//ロロナをクリックすると戦闘開始だよ
	QUEST_SELECT_DEAD_CHARA,						//死んでいるキャラのスキルorフラグ回収選択時
	QUEST_SELECT_ALIVE_CHARA,						//死んでいないキャラの復活スキル(ライフイクィ)
	QUEST_ASSISTFLAM,								//[特性]まもるちから(ハイテンション)
	QUEST_TURNOVER,									//[愛情]仕事っていってたのに
	QUEST_CONTINUE_SELECT_2_REPEL,					//[2of3]リペルの宿を設置しているとき
	QUEST_GIVEUP_REPEL,								//[撤退コンティニュー]　リペル持ってる時に戦いたく無いなら休んだら？（ゲームAとか
	QUEST_MAPCHIP_PARAMRESET,						//[mapChip]属性初期化
	QUEST_MAPCHIP_HP_RECOVER,						//[mapChip]体力回復
	QUEST_MAPCHIP_ATK_UP,							//[mapChip]攻撃上昇
	QUEST_MAPCHIP_DEF_UP,							//[mapChip]防御上昇
	QUEST_MAPCHIP_COL_UP,							//[mapChip]器用上昇
	QUEST_MAPCHIP_MP_RECOVER,						//[mapChip]MP回復
	QUEST_MAPCHIP_MOVE_AGAIN,						//[mapChip]もう一回移動
	QUEST_MAPCHIP_COLL_GET,							//[mapChip]NaT経由収集品入手
	QUEST_MAPCHIP_STATE_RECOVER,					//[mapChip]状態異常解除
	QUEST_MAPCHIP_DAMAGE,							//[mapChip]ダメージ
	QUEST_MAPCHIP_ATK_DOWN,							//[mapChip]攻撃下降
	QUEST_MAPCHIP_DEF_DOWN,							//[mapChip]防御下降
	QUEST_MAPCHIP_COL_DOWN,							//[mapChip]器用下降
	QUEST_MAPCHIP_POISON,							//[mapChip]毒
	QUEST_MAPCHIP_SLOW,								//[mapChip]衰弱
	QUEST_MAPCHIP_SLEEP,							//[mapChip]混乱
	QUEST_MAPCHIP_TREASURE_BOX,						//[mapChip]宝箱
	QUEST_MAPCHIP_MOVE_CHANGE,						//[mapChip]足縛り
	QUEST_MONSTER_DROP_GET,							//[mapChip]敵ドロップ収集取得
	QUEST_GIVEUP2_REPEL_YN,							//[撤退]リペルすごくてー
	QUEST_CLEAR_SUPPORTREPEL,						//[クリア時]
	QUEST_FEVER_LV1_LV2,							//[フィーバー]テンションアゲアゲ？
	QUEST_FEVER_MAX,								//[フィーバー]フィーバーラストモーメント
	/// <summary>
	/// CLEAR01..13 are contiguous here: CLEAR01 + (n - 1) works for n = 1..13 only. 14 and 15 are
	/// near the top of the group, and 16 and 17 are at its end.
	/// </summary>
	QUEST_SUBQUEST_CLEAR01,							//サブクエストクリア (テンプレ表記)　1つ
	QUEST_SUBQUEST_CLEAR02,							//サブクエストクリア (テンプレ表記)　2つ
	QUEST_SUBQUEST_CLEAR03,							//サブクエストクリア (テンプレ表記)　3つ
	QUEST_SUBQUEST_CLEAR04,							//サブクエストクリア (テンプレ表記)　4つ
	QUEST_SUBQUEST_CLEAR05,							//サブクエストクリア (テンプレ表記)　5つ
	QUEST_SUBQUEST_CLEAR06,							//サブクエストクリア (テンプレ表記)　6つ
	QUEST_SUBQUEST_CLEAR07,							//サブクエストクリア (テンプレ表記)　7つ
	QUEST_SUBQUEST_CLEAR08,							//サブクエストクリア (テンプレ表記)　8つ
	QUEST_SUBQUEST_CLEAR09,							//サブクエストクリア (テンプレ表記)　9つ
	QUEST_SUBQUEST_CLEAR10,							//サブクエストクリア (テンプレ表記)　10つ
	QUEST_SUBQUEST_CLEAR11,							//サブクエストクリア (テンプレ表記)　11つ
	QUEST_SUBQUEST_CLEAR12,							//サブクエストクリア (テンプレ表記)　12つ
	QUEST_SUBQUEST_CLEAR13,							//サブクエストクリア (テンプレ表記)　13つ
	QUEST_PURPOSE_GATHER,											//収集クエスト
	QUEST_PURPOSE_HUNT,												//ハントクエスト
	QUEST_PURPOSE_REACH,											//到達クエスト
	QUEST_PURPOSE_FLUG,												//フラグクエスト
	QUEST_PURPOSE_BASE,												//陣とりクエスト
	QUEST_PURPOSE_RUN,												//げっとだぜ クエスト
	QUEST_MASKMASS_EXP,												//強さ比べの釜の代金
	QUEST_ITEM_AUTOEFFECT,											//アイテムの使い方の自動効果
	QUEST_NO_EFFECT,												//効果がない
	QUEST_FLAG_PLAYER_GET,											//[フラグクエスト]プレイヤーがフラグを取得した
	QUEST_FLAG_MONSTER_GET,											//[フラグクエスト]敵がフラグを取得した
	QUEST_BASE_PLAYER_GET,											//[陣取りクエスト]プレイヤーがターン終了した時に陣地が１以上
	QUEST_BASE_MONSTER_GET,											//[陣取りクエスト]敵がターン終了した時に陣地が１以上
	QUEST_FLAG_TURN_INFO,											//[フラグクエスト]常時表示
	QUEST_BASE_TURN_INFO,											//[陣地クエスト]常時表示
	QUEST_TREASURE_BOX_ON,											//お宝潰し達成
	/// <summary>
	/// GAMEOVER_TIPS_00..04 are five consecutive IDs. A new tip inserted after 04 keeps them
	/// contiguous, while one inserted elsewhere breaks a range walk from 00.
	/// </summary>
	QUEST_GAMEOVER_TIPS_00,											//ゲームオーバーTIPS
	QUEST_GAMEOVER_TIPS_01,											//ゲームオーバーTIPS
	QUEST_GAMEOVER_TIPS_02,											//ゲームオーバーTIPS
	QUEST_GAMEOVER_TIPS_03,											//ゲームオーバーTIPS
	QUEST_GAMEOVER_TIPS_04,											//ゲームオーバーTIPS
	QUEST_CHARA_DOWN,												//武器使用不能
	QUEST_PARTY_ALL_DEAD,											//パーティ全滅
	QUEST_RANDFLAG_TURN_INFO,										//[RANDOMFLAG収集]ターン制限画面
	QUEST_MAPCHIP_RANDFLAG_FRAG_GET_TURN,							//[マップチップ][RANDOMFLAG]断片の発動によるターン表記

	QUEST_DUMMY_01,													//せんとうシーン インターバル
	QUEST_PURPOSE_MANY_HUNT,										//クエスト目的　魔物多数討伐

	QUEST_MANY_HUNT_INFO,											//ハントクエスト

	QUEST_PURPOSE_HUNT_REQUEST,										//ハント依頼クエスト
	QUEST_HUNT_REQUEST_POINT_GET,									//ハント依頼クエスト
	QUEST_CONTINUE_SELECT_2_HUNT_REQUEST,							//ハント依頼クエスト
	QUEST_CONTINUE_RECONFIRM_HUNT_REQUEST,							//ハント依頼クエスト
	QUEST_HUNT_REQUEST_BONUS_POINT_GET,								//ハント依頼クエスト
	QUEST_UNDER_MAINTENANCE,										//メンテナンスのお知らせ
	QUEST_MP_RECOVER,												//食べ物使う文章
	QUEST_HUNT_REQUEST_ATTACK_DAMAGE_BONUS_POINT_GET,						//ハント依頼クエスト

	QUEST_POINT_GET,												//ハント依頼クエスト

	/// <summary>
	/// Appended just before QUEST_END so that no earlier QUEST_ value changes.
	/// </summary>
	QUEST_SUBQUEST_CLEAR16,						//サブクエストクリア(テンプレ表記)16つ
	QUEST_SUBQUEST_CLEAR17,						//サブクエストクリア(テンプレ表記)17つ
	
	/// <summary>
	/// QUEST_END must stay below MIX_START (3000), or the two groups collide without any compiler
	/// error.
	/// </summary>
	QUEST_END,
	
	//調合等のメッセージ .*MIX_*.
	MIX_START=3000 ,
	/// <summary>
	/// Same value as MIX_START, 3000. The 65 entries from here through MIX_STRENGTH_PICKUP_2 run
	/// 3000..3064, putting MIX_END at 3065.
	/// </summary>
	MIX_ATELIER_ONE = MIX_START,						//アトリエメイン画面	
	MIX_RECIPESHOP_CONFIRM_YN,							//レシピ購入時の確認文章
	MIX_START_CONFIRM_YN,								//合成開始時の確認文章
	MIX_STOP_CONFIRM_YN,								//合成中止時の確認文章
	MIX_ADVANCE_CONFIRM_YN,								//合成終了時間短縮の確認文章
	MIX_SELL_CONFIRM_YN,								//店へ売却する際の確認文章
	MIX_STRENGTH_NOBASE_NAR,							//土台未設定画面でのナレーション
	MIX_SELL_NOITEM_NAR,								//店へ売却するするための画面にてアイテムが未投入の際のナレーション
	MIX_RECIPESHOP_NORECIPE_NAR,						//レシピを持っていないレシピを購入しようとした際のナレーション
	/// <summary>
	/// ONE00..ONE03 are four consecutive IDs (3009..3012), one per combination of owned equipment,
	/// so a base plus a 0..3 index selects among them.
	/// </summary>
	MIX_ATELIER_ONE00,									//アトリエ（錬金窯・かまどを持っていない場合）
	MIX_ATELIER_ONE01,									//アトリエ（錬金窯を持っている場合）
	MIX_ATELIER_ONE02,									//アトリエ（かまどを持っている場合）
	MIX_ATELIER_ONE03,									//アトリエ（かまども錬金窯も持っている場合）
	MIX_STRENGTH_NOMATERIAL_NAR,						//材料未選択時の文章	
	MIX_ATELIER_UNFINISHED_NAR,							//合成完了してないのに次に行こうとすると表示ナレーション
	MIX_CONTENA_NOITEM_NAR,								//壷にアイテムがありません場合表示ナレーション
	MIX_ATELIER_MONEY_SHORTAGE_NAR,						//魔法金貨が足りないので合成できない場合表示ナレーション
	MIX_ATELIER_CONTENAFULL_NAR,						//壷にアイテムが入りきらない場合表示ナレーション
	MIX_START_ITEM_CONFIRM_YN,							//アイテム合成するときにアイテム数が1になった場合表示YNナレーション
	/// <summary>
	/// NAR00..NAR09 occupy ten consecutive IDs. MIX_ATELIER_UNFINISHED_END comes right after them,
	/// so NAR00 + i is valid for i = 0..9, and the END entry sits at i = 10.
	/// </summary>
	MIX_ATELIER_UNFINISHED_NAR00,						//合成完了してないのに次に行こうとすると表示ナレーション
	MIX_ATELIER_UNFINISHED_NAR01,						//合成完了してないのに次に行こうとすると表示ナレーション
	MIX_ATELIER_UNFINISHED_NAR02,						//合成完了してないのに次に行こうとすると表示ナレーション
	MIX_ATELIER_UNFINISHED_NAR03,						//合成完了してないのに次に行こうとすると表示ナレーション
	MIX_ATELIER_UNFINISHED_NAR04,						//合成完了してないのに次に行こうとすると表示ナレーション
	MIX_ATELIER_UNFINISHED_NAR05,						//合成完了してないのに次に行こうとすると表示ナレーション
	MIX_ATELIER_UNFINISHED_NAR06,						//合成完了してないのに次に行こうとすると表示ナレーション
	MIX_ATELIER_UNFINISHED_NAR07,						//合成完了してないのに次に行こうとすると表示ナレーション
	MIX_ATELIER_UNFINISHED_NAR08,						//合成完了してないのに次に行こうとすると表示ナレーション
	MIX_ATELIER_UNFINISHED_NAR09,						//合成完了してないのに次に行こうとすると表示ナレーション
	MIX_ATELIER_UNFINISHED_END,							//合成完了してないのに次に行こうとすると表示ナレーション
	MIX_STRENGTH_CONFIRM_YN,							//合成画面で開始を押した時のメッセージ
	MIX_SELL_RANKA_CONFIRM_YN,							//錬金窯民明けるときのメッセージ
	MIX_STRENGTH_BONUS,									//装飾品が合成に影響を与える際のメッセージ(水晶：+30%)
	MIX_STRENGTH_DRESSUP_BONUS,							//お着替えが合成に影響を与える際のメッセージ(お気に入りの服になると使いやすい！<>賢さ25%増加)
	/// <summary>
	/// RECIPE_INFO_0..6 are consecutive, but RECIPE_INFO_7 was added at the end of the group. Index
	/// arithmetic from RECIPE_INFO_0 therefore only reaches 0..6.
	/// </summary>
	MIX_RECIPE_INFO_0,									//成果物が得られるレシピを持っているかどうか
	MIX_RECIPE_INFO_1,									//ドレスアップ対象かどうか
	MIX_RECIPE_INFO_2,									//装飾品対象かどうか
	MIX_RECIPE_INFO_3,									//飾り棚用かどうか
	MIX_RECIPE_INFO_4,									//台座用かどうか
	MIX_RECIPE_INFO_5,									//庭師用かどうか
	MIX_RECIPE_INFO_6,									//マーニャ用かどうか
	MIX_SP_DORESSUP,									//特殊衣装専用メッセージ(上の文章を２行にして見やすく)
	MIX_SP_DORESSUP_CONFIRM_YN_1,						//衣装を着替える際のメッセージ(劣化はしませんが先に知らせます)
	MIX_SP_DORESSUP_CONFIRM_YN_2,						//合成開始報告条件メッセージの後続文章
	MIX_SP_DORESSUP_NO_NAR_0,							//衣装セットしていないナレーション
	MIX_SP_DORESSUP_NO_NAR_1,							//セットしてる衣装でないナレーション
	MIX_SP_DORESSUP_NO_NAR_2,							//入れ替えてない時の文章
	MIX_STRENGTH_BONUS2,								//装飾品が合成に影響を与える際のメッセージ(守りの石：+50%)
	MIX_STRENGTH_LV_MAX,								//上位素材を使用した場合のメッセージ
	MIX_STRENGTH_LVMAXUP_CONFIRM_YN,					//上位素材に置き換える際のメッセージ(なおすの文章)
	MIX_STRENGTH_LVMAXUP_NAR_0,							//上位素材もったないないこと
	MIX_STRENGTH_LVMAXUP_NAR_1,							//同レベルのものがない
	MIX_STRENGTH_LVMAXUP_NAR_2,							//置き換え失敗
	MIX_BONUS_CONFIRM_YN,								//上位素材不足時の特殊合成宣言
	MIX_STRENGTH_CONFIRM_S_YN,							//合成開始条件を満たす確認をするときのメッセージ
	MIX_SELL_CONFIRM_S_YN,								//店頭売却を満たす確認をするときのメッセージ
	MIX_SELL_PAMELA_MAX_YN,								//パメラに店頭売却をしてもらう場合確認をするときのメッセージ
	MIX_QUALITYUP_OVER_EXEPERIENCE,						//パートナー経験値MAXを超えそうな時のメッセージ
	MIX_QUALITYUP_PARTNER_YN,							//パートナー技能付与の際の確認メッセージ
	/// <summary>
	/// Placed last in the group so that the IDs before it keep their values.
	/// </summary>
	MIX_RECIPE_INFO_7,									//加工品対象かどうか
	MIX_RECIPE_INFO_HAVE_COSTUMEITEM_ERROR_0,			//着せ替えアイテムを持っているので作れない(0)
	MIX_RECIPE_INFO_HAVE_COSTUMEITEM_ERROR_1,			//着せ替えアイテムを持っているので作れない(1)
	MIX_RECIPE_INFO_HAVE_COSTUMEITEM_ERROR_2,			//着せ替えアイテムを持っているので作れない(2)
	MIX_STRENGTH_PICKUP_1,								//錬磨ボーナスを持った装備をストック欄の上部に表示
	MIX_STRENGTH_PICKUP_2,								//錬磨ボーナスを持った装備が材料にある
	/// <summary>
	/// One past the last MIX message (3065), and it must stay below 4000.
	/// </summary>
	MIX_END,

	//イベントメッセージ .*EVENT_*.
	EVENT_START=4000 ,
	/// <summary>
	/// EVENT_00 is 4000, EVENT_01 is 4001, and RESERVE_0..9 fill 4002..4011, so EVENT_END is 4012.
	/// </summary>
	EVENT_00 = EVENT_START,						//仮置き
	EVENT_01,									//仮置き
	/// <summary>
	/// The reserve entries hold numbers in this range. Renaming one in place keeps every value in
	/// the group unchanged.
	/// </summary>
	EVENT_RESERVE_0,							//仮置き
	EVENT_RESERVE_1,							//仮置き
	EVENT_RESERVE_2,							//仮置き
	EVENT_RESERVE_3,							//仮置き
	EVENT_RESERVE_4,							//仮置き
	EVENT_RESERVE_5,							//仮置き
	EVENT_RESERVE_6,							//仮置き
	EVENT_RESERVE_7,							//仮置き
	EVENT_RESERVE_8,							//仮置き
	EVENT_RESERVE_9,							//仮置き
	EVENT_END,
	
	//アイテム大分類 .*CATEGORY_*.
	CATEGORY_START=5000 ,
	/// <summary>
	/// CATEGORY_00 is 5000. Each category then follows in declaration order, so HERB is 5001 and
	/// CATEGORY_END is 5039.
	/// </summary>
	CATEGORY_00 = CATEGORY_START,					//指定無し
	CATEGORY_HERB,									//薬草
	CATEGORY_FOODSTUFF,								//食材
	CATEGORY_SPICE,									//スパイス
	CATEGORY_JUEL,									//宝石
	CATEGORY_STONE,									//石
	CATEGORY_PLANT,									//植物
	CATEGORY_LIQUID,								//液体
	CATEGORY_MISTERY,								//謎の物質
	CATEGORY_POISON,								//毒
	CATEGORY_ELIQUICIL,								//エリキシル液
	CATEGORY_OIL,									//油
	CATEGORY_THREAD,								//糸
	CATEGORY_MEDICINE,								//薬物
	CATEGORY_INGOT,									//金属
	CATEGORY_CLOTH,									//布
	CATEGORY_MAGIC,									//魔法の産物
	CATEGORY_GOODS,									//工業製品
	CATEGORY_FOOD,									//食べ物
	CATEGORY_DESSERT,								//お菓子
	CATEGORY_ACCESSARY,								//アクセサリ
	CATEGORY_PIE,									//パイ
	CATEGORY_MATERIAL,								//合成素材
	CATEGORY_LOWMETAL,								//下級金属
	CATEGORY_MIDLLEMETAL,							//中級金属
	CATEGORY_HIGHMETAL,								//上級金属
	CATEGORY_LOWCLOTH,								//下級布
	CATEGORY_MIDLLECLOTH,							//中級布
	CATEGORY_HIGHCLOTH,								//上級布
	CATEGORY_LOWMATERIAL,							//下級合成素材
	CATEGORY_MIDLEMATERIAL,							//中級合成素材
	CATEGORY_HIGHMATERIAL,							//上級合成素材
	/// <summary>
	/// The reserve slots let new categories be named in place, keeping CATEGORY_END and the other
	/// values where they are.
	/// </summary>
	CATEGORY_RESERVE_3,								//未使用
	CATEGORY_RESERVE_4,								//未使用
	CATEGORY_RESERVE_5,								//未使用
	CATEGORY_RESERVE_6,								//未使用
	CATEGORY_RESERVE_7,								//未使用
	CATEGORY_RESERVE_8,								//未使用
	CATEGORY_RESERVE_9,								//未使用
	CATEGORY_END,
	
	//開発項目 .*DEVELOP_*.
	DEVELOP_START=6000 ,
	/// <summary>
	/// DEVELOP_START and this alias are both 6000. NORMAL, GOOD and VERYGOOD each hold 20 comments,
	/// at 6000..6019, 6020..6039 and 6040..6059. So a tier base + (k - 1) selects comment k for k =
	/// 1..20.
	/// </summary>
	DEV_COMMENT_NORMAL001 = DEVELOP_START,		//通常評価コメント
	DEV_COMMENT_NORMAL002,						//通常評価コメント
	DEV_COMMENT_NORMAL003,						//通常評価コメント
	DEV_COMMENT_NORMAL004,						//通常評価コメント
	DEV_COMMENT_NORMAL005,						//通常評価コメント
	DEV_COMMENT_NORMAL006,						//通常評価コメント
	DEV_COMMENT_NORMAL007,						//通常評価コメント
	DEV_COMMENT_NORMAL008,						//通常評価コメント
	DEV_COMMENT_NORMAL009,						//通常評価コメント
	DEV_COMMENT_NORMAL010,						//通常評価コメント
	DEV_COMMENT_NORMAL011,						//通常評価コメント
	DEV_COMMENT_NORMAL012,						//通常評価コメント
	DEV_COMMENT_NORMAL013,						//通常評価コメント
	DEV_COMMENT_NORMAL014,						//通常評価コメント
	DEV_COMMENT_NORMAL015,						//通常評価コメント
	DEV_COMMENT_NORMAL016,						//通常評価コメント
	DEV_COMMENT_NORMAL017,						//通常評価コメント
	DEV_COMMENT_NORMAL018,						//通常評価コメント
	DEV_COMMENT_NORMAL019,						//通常評価コメント
	DEV_COMMENT_NORMAL020,						//通常評価コメント
	/// <summary>
	/// GOOD001 is 6020, exactly 20 after NORMAL001. Adding a 21st NORMAL comment would shift every
	/// later DEV_ value.
	/// </summary>
	DEV_COMMENT_GOOD001,						//良い評価コメント
	DEV_COMMENT_GOOD002,						//良い評価コメント
	DEV_COMMENT_GOOD003,						//良い評価コメント
	DEV_COMMENT_GOOD004,						//良い評価コメント
	DEV_COMMENT_GOOD005,						//良い評価コメント
	DEV_COMMENT_GOOD006,						//良い評価コメント
	DEV_COMMENT_GOOD007,						//良い評価コメント
	DEV_COMMENT_GOOD008,						//良い評価コメント
	DEV_COMMENT_GOOD009,						//良い評価コメント
	DEV_COMMENT_GOOD010,						//良い評価コメント
	DEV_COMMENT_GOOD011,						//良い評価コメント
	DEV_COMMENT_GOOD012,						//良い評価コメント
	DEV_COMMENT_GOOD013,						//良い評価コメント
	DEV_COMMENT_GOOD014,						//良い評価コメント
	DEV_COMMENT_GOOD015,						//良い評価コメント
	DEV_COMMENT_GOOD016,						//良い評価コメント
	DEV_COMMENT_GOOD017,						//良い評価コメント
	DEV_COMMENT_GOOD018,						//良い評価コメント
	DEV_COMMENT_GOOD019,						//良い評価コメント
	DEV_COMMENT_GOOD020,						//良い評価コメント
	/// <summary>
	/// VERYGOOD001 is 6040, and VERYGOOD020 is 6059.
	/// </summary>
	DEV_COMMENT_VERYGOOD001,					//とても良い評価コメント
	DEV_COMMENT_VERYGOOD002,					//とても良い評価コメント
	DEV_COMMENT_VERYGOOD003,					//とても良い評価コメント
	DEV_COMMENT_VERYGOOD004,					//とても良い評価コメント
	DEV_COMMENT_VERYGOOD005,					//とても良い評価コメント
	DEV_COMMENT_VERYGOOD006,					//とても良い評価コメント
	DEV_COMMENT_VERYGOOD007,					//とても良い評価コメント
	DEV_COMMENT_VERYGOOD008,					//とても良い評価コメント
	DEV_COMMENT_VERYGOOD009,					//とても良い評価コメント
	DEV_COMMENT_VERYGOOD010,					//とても良い評価コメント
	DEV_COMMENT_VERYGOOD011,					//とても良い評価コメント
	DEV_COMMENT_VERYGOOD012,					//とても良い評価コメント
	DEV_COMMENT_VERYGOOD013,					//とても良い評価コメント
	DEV_COMMENT_VERYGOOD014,					//とても良い評価コメント
	DEV_COMMENT_VERYGOOD015,					//とても良い評価コメント
	DEV_COMMENT_VERYGOOD016,					//とても良い評価コメント
	DEV_COMMENT_VERYGOOD017,					//とても良い評価コメント
	DEV_COMMENT_VERYGOOD018,					//とても良い評価コメント
	DEV_COMMENT_VERYGOOD019,					//とても良い評価コメント
	DEV_COMMENT_VERYGOOD020,					//とても良い評価コメント
	/// <summary>
	/// GRADECOMMENT_00 is 6060, so grade g maps to 6060 + g for g = 0..25. Grades 10..25 are
	/// declared but marked unused, which keeps the range contiguous.
	/// </summary>
	DEV_GRADECOMMENT_00,						//指定無し
	DEV_GRADECOMMENT_01,						//弱品
	DEV_GRADECOMMENT_02,						//並品
	DEV_GRADECOMMENT_03,						//普通
	DEV_GRADECOMMENT_04,						//良品
	DEV_GRADECOMMENT_05,						//秀品
	DEV_GRADECOMMENT_06,						//匠品
	DEV_GRADECOMMENT_07,						//傑作
	DEV_GRADECOMMENT_08,						//逸品
	DEV_GRADECOMMENT_09,						//神品
	DEV_GRADECOMMENT_10,						//未使用
	DEV_GRADECOMMENT_11,						//未使用
	DEV_GRADECOMMENT_12,						//未使用
	DEV_GRADECOMMENT_13,						//未使用
	DEV_GRADECOMMENT_14,						//未使用
	DEV_GRADECOMMENT_15,						//未使用
	DEV_GRADECOMMENT_16,						//未使用
	DEV_GRADECOMMENT_17,						//未使用
	DEV_GRADECOMMENT_18,						//未使用
	DEV_GRADECOMMENT_19,						//未使用
	DEV_GRADECOMMENT_20,						//未使用
	DEV_GRADECOMMENT_21,						//未使用
	DEV_GRADECOMMENT_22,						//未使用
	DEV_GRADECOMMENT_23,						//未使用
	DEV_GRADECOMMENT_24,						//未使用
	DEV_GRADECOMMENT_25,						//未使用
	/// <summary>
	/// RESERVE_2..9 span 6086..6093. No RESERVE_0 or RESERVE_1 is declared in this group.
	/// </summary>
	DEV_RESERVE_2,								//未使用
	DEV_RESERVE_3,								//未使用
	DEV_RESERVE_4,								//未使用
	DEV_RESERVE_5,								//未使用
	DEV_RESERVE_6,								//未使用
	DEV_RESERVE_7,								//未使用
	DEV_RESERVE_8,								//未使用
	DEV_RESERVE_9,								//未使用
	/// <summary>
	/// Each event has 30 evaluation comments. EVENT1 is 6094..6123, EVENT2 is 6124..6153 and EVENT3
	/// is 6154..6183. EVENTn_001 + (k - 1) works only for k = 1..30.
	/// </summary>
	DEV_COMMENT_EVENT1_001,						//イベントの品評（eve1）
	DEV_COMMENT_EVENT1_002,						//イベントの品評（eve1）
	DEV_COMMENT_EVENT1_003,						//イベントの品評（eve1）
	DEV_COMMENT_EVENT1_004,						//イベントの品評（eve1）
	DEV_COMMENT_EVENT1_005,						//イベントの品評（eve1）
	DEV_COMMENT_EVENT1_006,						//イベントの品評（eve1）
	DEV_COMMENT_EVENT1_007,						//イベントの品評（eve1）
	DEV_COMMENT_EVENT1_008,						//イベントの品評（eve1）
	DEV_COMMENT_EVENT1_009,						//イベントの品評（eve1）
	DEV_COMMENT_EVENT1_010,						//イベントの品評（eve1）
	DEV_COMMENT_EVENT1_011,						//イベントの品評（eve1）
	DEV_COMMENT_EVENT1_012,						//イベントの品評（eve1）
	DEV_COMMENT_EVENT1_013,						//イベントの品評（eve1）
	DEV_COMMENT_EVENT1_014,						//イベントの品評（eve1）
	DEV_COMMENT_EVENT1_015,						//イベントの品評（eve1）
	DEV_COMMENT_EVENT1_016,						//イベントの品評（eve1）
	DEV_COMMENT_EVENT1_017,						//イベントの品評（eve1）
	DEV_COMMENT_EVENT1_018,						//イベントの品評（eve1）
	DEV_COMMENT_EVENT1_019,						//イベントの品評（eve1）
	DEV_COMMENT_EVENT1_020,						//イベントの品評（eve1）
	DEV_COMMENT_EVENT1_021,						//イベントの品評（eve1）
	DEV_COMMENT_EVENT1_022,						//イベントの品評（eve1）
	DEV_COMMENT_EVENT1_023,						//イベントの品評（eve1）
	DEV_COMMENT_EVENT1_024,						//イベントの品評（eve1）
	DEV_COMMENT_EVENT1_025,						//イベントの品評（eve1）
	DEV_COMMENT_EVENT1_026,						//イベントの品評（eve1）
	DEV_COMMENT_EVENT1_027,						//イベントの品評（eve1）
	DEV_COMMENT_EVENT1_028,						//イベントの品評（eve1）
	DEV_COMMENT_EVENT1_029,						//イベントの品評（eve1）
	DEV_COMMENT_EVENT1_030,						//イベントの品評（eve1）
	/// <summary>
	/// Starts exactly 30 after EVENT1_001. Changing the size of one event block moves every later
	/// block.
	/// </summary>
	DEV_COMMENT_EVENT2_001,						//イベントの品評（eve2）
	DEV_COMMENT_EVENT2_002,						//イベントの品評（eve2）
	DEV_COMMENT_EVENT2_003,						//イベントの品評（eve2）
	DEV_COMMENT_EVENT2_004,						//イベントの品評（eve2）
	DEV_COMMENT_EVENT2_005,						//イベントの品評（eve2）
	DEV_COMMENT_EVENT2_006,						//イベントの品評（eve2）
	DEV_COMMENT_EVENT2_007,						//イベントの品評（eve2）
	DEV_COMMENT_EVENT2_008,						//イベントの品評（eve2）
	DEV_COMMENT_EVENT2_009,						//イベントの品評（eve2）
	DEV_COMMENT_EVENT2_010,						//イベントの品評（eve2）
	DEV_COMMENT_EVENT2_011,						//イベントの品評（eve2）
	DEV_COMMENT_EVENT2_012,						//イベントの品評（eve2）
	DEV_COMMENT_EVENT2_013,						//イベントの品評（eve2）
	DEV_COMMENT_EVENT2_014,						//イベントの品評（eve2）
	DEV_COMMENT_EVENT2_015,						//イベントの品評（eve2）
	DEV_COMMENT_EVENT2_016,						//イベントの品評（eve2）
	DEV_COMMENT_EVENT2_017,						//イベントの品評（eve2）
	DEV_COMMENT_EVENT2_018,						//イベントの品評（eve2）
	DEV_COMMENT_EVENT2_019,						//イベントの品評（eve2）
	DEV_COMMENT_EVENT2_020,						//イベントの品評（eve2）
	DEV_COMMENT_EVENT2_021,						//イベントの品評（eve2）
	DEV_COMMENT_EVENT2_022,						//イベントの品評（eve2）
	DEV_COMMENT_EVENT2_023,						//イベントの品評（eve2）
	DEV_COMMENT_EVENT2_024,						//イベントの品評（eve2）
	DEV_COMMENT_EVENT2_025,						//イベントの品評（eve2）
	DEV_COMMENT_EVENT2_026,						//イベントの品評（eve2）
	DEV_COMMENT_EVENT2_027,						//イベントの品評（eve2）
	DEV_COMMENT_EVENT2_028,						//イベントの品評（eve2）
	DEV_COMMENT_EVENT2_029,						//イベントの品評（eve2）
	DEV_COMMENT_EVENT2_030,						//イベントの品評（eve2）
	/// <summary>
	/// EVENT3_001 is 6154.
	/// </summary>
	DEV_COMMENT_EVENT3_001,						//イベントの品評（eve3）
	DEV_COMMENT_EVENT3_002,						//イベントの品評（eve3）
	DEV_COMMENT_EVENT3_003,						//イベントの品評（eve3）
	DEV_COMMENT_EVENT3_004,						//イベントの品評（eve3）
	DEV_COMMENT_EVENT3_005,						//イベントの品評（eve3）
	DEV_COMMENT_EVENT3_006,						//イベントの品評（eve3）
	DEV_COMMENT_EVENT3_007,						//イベントの品評（eve3）
	DEV_COMMENT_EVENT3_008,						//イベントの品評（eve3）
	DEV_COMMENT_EVENT3_009,						//イベントの品評（eve3）
	DEV_COMMENT_EVENT3_010,						//イベントの品評（eve3）
	DEV_COMMENT_EVENT3_011,						//イベントの品評（eve3）
	DEV_COMMENT_EVENT3_012,						//イベントの品評（eve3）
	DEV_COMMENT_EVENT3_013,						//イベントの品評（eve3）
	DEV_COMMENT_EVENT3_014,						//イベントの品評（eve3）
	DEV_COMMENT_EVENT3_015,						//イベントの品評（eve3）
	DEV_COMMENT_EVENT3_016,						//イベントの品評（eve3）
	DEV_COMMENT_EVENT3_017,						//イベントの品評（eve3）
	DEV_COMMENT_EVENT3_018,						//イベントの品評（eve3）
	DEV_COMMENT_EVENT3_019,						//イベントの品評（eve3）
	DEV_COMMENT_EVENT3_020,						//イベントの品評（eve3）
	DEV_COMMENT_EVENT3_021,						//イベントの品評（eve3）
	DEV_COMMENT_EVENT3_022,						//イベントの品評（eve3）
	DEV_COMMENT_EVENT3_023,						//イベントの品評（eve3）
	DEV_COMMENT_EVENT3_024,						//イベントの品評（eve3）
	DEV_COMMENT_EVENT3_025,						//イベントの品評（eve3）
	DEV_COMMENT_EVENT3_026,						//イベントの品評（eve3）
	DEV_COMMENT_EVENT3_027,						//イベントの品評（eve3）
	DEV_COMMENT_EVENT3_028,						//イベントの品評（eve3）
	DEV_COMMENT_EVENT3_029,						//イベントの品評（eve3）
	DEV_COMMENT_EVENT3_030,						//イベントの品評（eve3）
	/// <summary>
	/// RESERVE_10..26 are 17 slots, from 6184 to 6200, sitting between the evaluation comments and
	/// the requester names.
	/// </summary>
	DEV_RESERVE_10,								//未使用
	DEV_RESERVE_11,								//未使用
	DEV_RESERVE_12,								//未使用
	DEV_RESERVE_13,								//未使用
	DEV_RESERVE_14,								//未使用
	DEV_RESERVE_15,								//未使用
	DEV_RESERVE_16,								//未使用
	DEV_RESERVE_17,								//未使用
	DEV_RESERVE_18,								//未使用
	DEV_RESERVE_19,								//未使用
	DEV_RESERVE_20,								//未使用
	DEV_RESERVE_21,								//未使用
	DEV_RESERVE_22,								//未使用
	DEV_RESERVE_23,								//未使用
	DEV_RESERVE_24,								//未使用
	DEV_RESERVE_25,								//未使用
	DEV_RESERVE_26,								//未使用
	/// <summary>
	/// Each event has 100 requester names. DELIVER1 is 6201..6300, DELIVER2 is 6301..6400 and
	/// DELIVER3 is 6401..6500. DELIVERn_001 + (k - 1) is valid for k = 1..100.
	/// </summary>
	DEV_EVENTDELIVER1_001,						//イベント依頼主名（eve1）
	DEV_EVENTDELIVER1_002,						//イベント依頼主名（eve1）
	DEV_EVENTDELIVER1_003,						//イベント依頼主名（eve1）
	DEV_EVENTDELIVER1_004,						//イベント依頼主名（eve1）
	DEV_EVENTDELIVER1_005,						//イベント依頼主名（eve1）
	DEV_EVENTDELIVER1_006,						//イベント依頼主名（eve1）
	DEV_EVENTDELIVER1_007,						//イベント依頼主名（eve1）
	DEV_EVENTDELIVER1_008,						//イベント依頼主名（eve1）
	DEV_EVENTDELIVER1_009,						//イベント依頼主名（eve1）
	DEV_EVENTDELIVER1_010,						//イベント依頼主名（eve1）
	DEV_EVENTDELIVER1_011,						//イベント依頼主名（eve1）
	DEV_EVENTDELIVER1_012,						//イベント依頼主名（eve1）
	DEV_EVENTDELIVER1_013,						//イベント依頼主名（eve1）
	DEV_EVENTDELIVER1_014,						//イベント依頼主名（eve1）
	DEV_EVENTDELIVER1_015,						//イベント依頼主名（eve1）
	DEV_EVENTDELIVER1_016,						//イベント依頼主名（eve1）
	DEV_EVENTDELIVER1_017,						//イベント依頼主名（eve1）
	DEV_EVENTDELIVER1_018,						//イベント依頼主名（eve1）
	DEV_EVENTDELIVER1_019,						//イベント依頼主名（eve1）
	DEV_EVENTDELIVER1_020,						//イベント依頼主名（eve1）
	DEV_EVENTDELIVER1_021,						//イベント依頼主名（eve1）
	DEV_EVENTDELIVER1_022,						//イベント依頼主名（eve1）
	DEV_EVENTDELIVER1_023,						//イベント依頼主名（eve1）
	DEV_EVENTDELIVER1_024,						//イベント依頼主名（eve1）
	DEV_EVENTDELIVER1_025,						//イベント依頼主名（eve1）
	DEV_EVENTDELIVER1_026,						//イベント依頼主名（eve1）
	DEV_EVENTDELIVER1_027,						//イベント依頼主名（eve1）
	DEV_EVENTDELIVER1_028,						//イベント依頼主名（eve1）
	DEV_EVENTDELIVER1_029,						//イベント依頼主名（eve1）
	DEV_EVENTDELIVER1_030,						//イベント依頼主名（eve1）
	DEV_EVENTDELIVER1_031,						//イベント依頼主名（eve1）
	DEV_EVENTDELIVER1_032,						//イベント依頼主名（eve1）
	DEV_EVENTDELIVER1_033,						//イベント依頼主名（eve1）
	DEV_EVENTDELIVER1_034,						//イベント依頼主名（eve1）
	DEV_EVENTDELIVER1_035,						//イベント依頼主名（eve1）
	DEV_EVENTDELIVER1_036,						//イベント依頼主名（eve1）
	DEV_EVENTDELIVER1_037,						//イベント依頼主名（eve1）
	DEV_EVENTDELIVER1_038,						//イベント依頼主名（eve1）
	DEV_EVENTDELIVER1_039,						//イベント依頼主名（eve1）
	DEV_EVENTDELIVER1_040,						//イベント依頼主名（eve1）
	DEV_EVENTDELIVER1_041,						//イベント依頼主名（eve1）
	DEV_EVENTDELIVER1_042,						//イベント依頼主名（eve1）
	DEV_EVENTDELIVER1_043,						//イベント依頼主名（eve1）
	DEV_EVENTDELIVER1_044,						//イベント依頼主名（eve1）
	DEV_EVENTDELIVER1_045,						//イベント依頼主名（eve1）
	DEV_EVENTDELIVER1_046,						//イベント依頼主名（eve1）
	DEV_EVENTDELIVER1_047,						//イベント依頼主名（eve1）
	DEV_EVENTDELIVER1_048,						//イベント依頼主名（eve1）
	DEV_EVENTDELIVER1_049,						//イベント依頼主名（eve1）
	DEV_EVENTDELIVER1_050,						//イベント依頼主名（eve1）
	DEV_EVENTDELIVER1_051,						//イベント依頼主名（eve1）
	DEV_EVENTDELIVER1_052,						//イベント依頼主名（eve1）
	DEV_EVENTDELIVER1_053,						//イベント依頼主名（eve1）
	DEV_EVENTDELIVER1_054,						//イベント依頼主名（eve1）
	DEV_EVENTDELIVER1_055,						//イベント依頼主名（eve1）
	DEV_EVENTDELIVER1_056,						//イベント依頼主名（eve1）
	DEV_EVENTDELIVER1_057,						//イベント依頼主名（eve1）
	DEV_EVENTDELIVER1_058,						//イベント依頼主名（eve1）
	DEV_EVENTDELIVER1_059,						//イベント依頼主名（eve1）
	DEV_EVENTDELIVER1_060,						//イベント依頼主名（eve1）
	DEV_EVENTDELIVER1_061,						//イベント依頼主名（eve1）
	DEV_EVENTDELIVER1_062,						//イベント依頼主名（eve1）
	DEV_EVENTDELIVER1_063,						//イベント依頼主名（eve1）
	DEV_EVENTDELIVER1_064,						//イベント依頼主名（eve1）
	DEV_EVENTDELIVER1_065,						//イベント依頼主名（eve1）
	DEV_EVENTDELIVER1_066,						//イベント依頼主名（eve1）
	DEV_EVENTDELIVER1_067,						//イベント依頼主名（eve1）
	DEV_EVENTDELIVER1_068,						//イベント依頼主名（eve1）
	DEV_EVENTDELIVER1_069,						//イベント依頼主名（eve1）
	DEV_EVENTDELIVER1_070,						//イベント依頼主名（eve1）
	DEV_EVENTDELIVER1_071,						//イベント依頼主名（eve1）
	DEV_EVENTDELIVER1_072,						//イベント依頼主名（eve1）
	DEV_EVENTDELIVER1_073,						//イベント依頼主名（eve1）
	DEV_EVENTDELIVER1_074,						//イベント依頼主名（eve1）
	DEV_EVENTDELIVER1_075,						//イベント依頼主名（eve1）
	DEV_EVENTDELIVER1_076,						//イベント依頼主名（eve1）
	DEV_EVENTDELIVER1_077,						//イベント依頼主名（eve1）
	DEV_EVENTDELIVER1_078,						//イベント依頼主名（eve1）
	DEV_EVENTDELIVER1_079,						//イベント依頼主名（eve1）
	DEV_EVENTDELIVER1_080,						//イベント依頼主名（eve1）
	DEV_EVENTDELIVER1_081,						//イベント依頼主名（eve1）
	DEV_EVENTDELIVER1_082,						//イベント依頼主名（eve1）
	DEV_EVENTDELIVER1_083,						//イベント依頼主名（eve1）
	DEV_EVENTDELIVER1_084,						//イベント依頼主名（eve1）
	DEV_EVENTDELIVER1_085,						//イベント依頼主名（eve1）
	DEV_EVENTDELIVER1_086,						//イベント依頼主名（eve1）
	DEV_EVENTDELIVER1_087,						//イベント依頼主名（eve1）
	DEV_EVENTDELIVER1_088,						//イベント依頼主名（eve1）
	DEV_EVENTDELIVER1_089,						//イベント依頼主名（eve1）
	DEV_EVENTDELIVER1_090,						//イベント依頼主名（eve1）
	DEV_EVENTDELIVER1_091,						//イベント依頼主名（eve1）
	DEV_EVENTDELIVER1_092,						//イベント依頼主名（eve1）
	DEV_EVENTDELIVER1_093,						//イベント依頼主名（eve1）
	DEV_EVENTDELIVER1_094,						//イベント依頼主名（eve1）
	DEV_EVENTDELIVER1_095,						//イベント依頼主名（eve1）
	DEV_EVENTDELIVER1_096,						//イベント依頼主名（eve1）
	DEV_EVENTDELIVER1_097,						//イベント依頼主名（eve1）
	DEV_EVENTDELIVER1_098,						//イベント依頼主名（eve1）
	DEV_EVENTDELIVER1_099,						//イベント依頼主名（eve1）
	DEV_EVENTDELIVER1_100,						//イベント依頼主名（eve1）
	/// <summary>
	/// DELIVER2_001 is 6301, exactly 100 after DELIVER1_001.
	/// </summary>
	DEV_EVENTDELIVER2_001,						//イベント依頼主名（eve2）
	DEV_EVENTDELIVER2_002,						//イベント依頼主名（eve2）
	DEV_EVENTDELIVER2_003,						//イベント依頼主名（eve2）
	DEV_EVENTDELIVER2_004,						//イベント依頼主名（eve2）
	DEV_EVENTDELIVER2_005,						//イベント依頼主名（eve2）
	DEV_EVENTDELIVER2_006,						//イベント依頼主名（eve2）
	DEV_EVENTDELIVER2_007,						//イベント依頼主名（eve2）
	DEV_EVENTDELIVER2_008,						//イベント依頼主名（eve2）
	DEV_EVENTDELIVER2_009,						//イベント依頼主名（eve2）
	DEV_EVENTDELIVER2_010,						//イベント依頼主名（eve2）
	DEV_EVENTDELIVER2_011,						//イベント依頼主名（eve2）
	DEV_EVENTDELIVER2_012,						//イベント依頼主名（eve2）
	DEV_EVENTDELIVER2_013,						//イベント依頼主名（eve2）
	DEV_EVENTDELIVER2_014,						//イベント依頼主名（eve2）
	DEV_EVENTDELIVER2_015,						//イベント依頼主名（eve2）
	DEV_EVENTDELIVER2_016,						//イベント依頼主名（eve2）
	DEV_EVENTDELIVER2_017,						//イベント依頼主名（eve2）
	DEV_EVENTDELIVER2_018,						//イベント依頼主名（eve2）
	DEV_EVENTDELIVER2_019,						//イベント依頼主名（eve2）
	DEV_EVENTDELIVER2_020,						//イベント依頼主名（eve2）
	DEV_EVENTDELIVER2_021,						//イベント依頼主名（eve2）
	DEV_EVENTDELIVER2_022,						//イベント依頼主名（eve2）
	DEV_EVENTDELIVER2_023,						//イベント依頼主名（eve2）
	DEV_EVENTDELIVER2_024,						//イベント依頼主名（eve2）
	DEV_EVENTDELIVER2_025,						//イベント依頼主名（eve2）
	DEV_EVENTDELIVER2_026,						//イベント依頼主名（eve2）
	DEV_EVENTDELIVER2_027,						//イベント依頼主名（eve2）
	DEV_EVENTDELIVER2_028,						//イベント依頼主名（eve2）
	DEV_EVENTDELIVER2_029,						//イベント依頼主名（eve2）
	DEV_EVENTDELIVER2_030,						//イベント依頼主名（eve2）
	DEV_EVENTDELIVER2_031,						//イベント依頼主名（eve2）
	DEV_EVENTDELIVER2_032,						//イベント依頼主名（eve2）
	DEV_EVENTDELIVER2_033,						//イベント依頼主名（eve2）
	DEV_EVENTDELIVER2_034,						//イベント依頼主名（eve2）
	DEV_EVENTDELIVER2_035,						//イベント依頼主名（eve2）
	DEV_EVENTDELIVER2_036,						//イベント依頼主名（eve2）
	DEV_EVENTDELIVER2_037,						//イベント依頼主名（eve2）
	DEV_EVENTDELIVER2_038,						//イベント依頼主名（eve2）
	DEV_EVENTDELIVER2_039,						//イベント依頼主名（eve2）
	DEV_EVENTDELIVER2_040,						//イベント依頼主名（eve2）
	DEV_EVENTDELIVER2_041,						//イベント依頼主名（eve2）
	DEV_EVENTDELIVER2_042,						//イベント依頼主名（eve2）
	DEV_EVENTDELIVER2_043,						//イベント依頼主名（eve2）
	DEV_EVENTDELIVER2_044,						//イベント依頼主名（eve2）
	DEV_EVENTDELIVER2_045,						//イベント依頼主名（eve2）
	DEV_EVENTDELIVER2_046,						//イベント依頼主名（eve2）
	DEV_EVENTDELIVER2_047,						//イベント依頼主名（eve2）
	DEV_EVENTDELIVER2_048,						//イベント依頼主名（eve2）
	DEV_EVENTDELIVER2_049,						//イベント依頼主名（eve2）
	DEV_EVENTDELIVER2_050,						//イベント依頼主名（eve2）
	DEV_EVENTDELIVER2_051,						//イベント依頼主名（eve2）
	DEV_EVENTDELIVER2_052,						//イベント依頼主名（eve2）
	DEV_EVENTDELIVER2_053,						//イベント依頼主名（eve2）
	DEV_EVENTDELIVER2_054,						//イベント依頼主名（eve2）
	DEV_EVENTDELIVER2_055,						//イベント依頼主名（eve2）
	DEV_EVENTDELIVER2_056,						//イベント依頼主名（eve2）
	DEV_EVENTDELIVER2_057,						//イベント依頼主名（eve2）
	DEV_EVENTDELIVER2_058,						//イベント依頼主名（eve2）
	DEV_EVENTDELIVER2_059,						//イベント依頼主名（eve2）
	DEV_EVENTDELIVER2_060,						//イベント依頼主名（eve2）
	DEV_EVENTDELIVER2_061,						//イベント依頼主名（eve2）
	DEV_EVENTDELIVER2_062,						//イベント依頼主名（eve2）
	DEV_EVENTDELIVER2_063,						//イベント依頼主名（eve2）
	DEV_EVENTDELIVER2_064,						//イベント依頼主名（eve2）
	DEV_EVENTDELIVER2_065,						//イベント依頼主名（eve2）
	DEV_EVENTDELIVER2_066,						//イベント依頼主名（eve2）
	DEV_EVENTDELIVER2_067,						//イベント依頼主名（eve2）
	DEV_EVENTDELIVER2_068,						//イベント依頼主名（eve2）
	DEV_EVENTDELIVER2_069,						//イベント依頼主名（eve2）
	DEV_EVENTDELIVER2_070,						//イベント依頼主名（eve2）
	DEV_EVENTDELIVER2_071,						//イベント依頼主名（eve2）
	DEV_EVENTDELIVER2_072,						//イベント依頼主名（eve2）
	DEV_EVENTDELIVER2_073,						//イベント依頼主名（eve2）
	DEV_EVENTDELIVER2_074,						//イベント依頼主名（eve2）
	DEV_EVENTDELIVER2_075,						//イベント依頼主名（eve2）
	DEV_EVENTDELIVER2_076,						//イベント依頼主名（eve2）
	DEV_EVENTDELIVER2_077,						//イベント依頼主名（eve2）
	DEV_EVENTDELIVER2_078,						//イベント依頼主名（eve2）
	DEV_EVENTDELIVER2_079,						//イベント依頼主名（eve2）
	DEV_EVENTDELIVER2_080,						//イベント依頼主名（eve2）
	DEV_EVENTDELIVER2_081,						//イベント依頼主名（eve2）
	DEV_EVENTDELIVER2_082,						//イベント依頼主名（eve2）
	DEV_EVENTDELIVER2_083,						//イベント依頼主名（eve2）
	DEV_EVENTDELIVER2_084,						//イベント依頼主名（eve2）
	DEV_EVENTDELIVER2_085,						//イベント依頼主名（eve2）
	DEV_EVENTDELIVER2_086,						//イベント依頼主名（eve2）
	DEV_EVENTDELIVER2_087,						//イベント依頼主名（eve2）
	DEV_EVENTDELIVER2_088,						//イベント依頼主名（eve2）
	DEV_EVENTDELIVER2_089,						//イベント依頼主名（eve2）
	DEV_EVENTDELIVER2_090,						//イベント依頼主名（eve2）
	DEV_EVENTDELIVER2_091,						//イベント依頼主名（eve2）
	DEV_EVENTDELIVER2_092,						//イベント依頼主名（eve2）
	DEV_EVENTDELIVER2_093,						//イベント依頼主名（eve2）
	DEV_EVENTDELIVER2_094,						//イベント依頼主名（eve2）
	DEV_EVENTDELIVER2_095,						//イベント依頼主名（eve2）
	DEV_EVENTDELIVER2_096,						//イベント依頼主名（eve2）
	DEV_EVENTDELIVER2_097,						//イベント依頼主名（eve2）
	DEV_EVENTDELIVER2_098,						//イベント依頼主名（eve2）
	DEV_EVENTDELIVER2_099,						//イベント依頼主名（eve2）
	DEV_EVENTDELIVER2_100,						//イベント依頼主名（eve2）
	/// <summary>
	/// DELIVER3_001 is 6401, and DELIVER3_100 is 6500.
	/// </summary>
	DEV_EVENTDELIVER3_001,						//イベント依頼主名（eve3）
	DEV_EVENTDELIVER3_002,						//イベント依頼主名（eve3）
	DEV_EVENTDELIVER3_003,						//イベント依頼主名（eve3）
	DEV_EVENTDELIVER3_004,						//イベント依頼主名（eve3）
	DEV_EVENTDELIVER3_005,						//イベント依頼主名（eve3）
	DEV_EVENTDELIVER3_006,						//イベント依頼主名（eve3）
	DEV_EVENTDELIVER3_007,						//イベント依頼主名（eve3）
	DEV_EVENTDELIVER3_008,						//イベント依頼主名（eve3）
	DEV_EVENTDELIVER3_009,						//イベント依頼主名（eve3）
	DEV_EVENTDELIVER3_010,						//イベント依頼主名（eve3）
	DEV_EVENTDELIVER3_011,						//イベント依頼主名（eve3）
	DEV_EVENTDELIVER3_012,						//イベント依頼主名（eve3）
	DEV_EVENTDELIVER3_013,						//イベント依頼主名（eve3）
	DEV_EVENTDELIVER3_014,						//イベント依頼主名（eve3）
	DEV_EVENTDELIVER3_015,						//イベント依頼主名（eve3）
	DEV_EVENTDELIVER3_016,						//イベント依頼主名（eve3）
	DEV_EVENTDELIVER3_017,						//イベント依頼主名（eve3）
	DEV_EVENTDELIVER3_018,						//イベント依頼主名（eve3）
	DEV_EVENTDELIVER3_019,						//イベント依頼主名（eve3）
	DEV_EVENTDELIVER3_020,						//イベント依頼主名（eve3）
	DEV_EVENTDELIVER3_021,						//イベント依頼主名（eve3）
	DEV_EVENTDELIVER3_022,						//イベント依頼主名（eve3）
	DEV_EVENTDELIVER3_023,						//イベント依頼主名（eve3）
	DEV_EVENTDELIVER3_024,						//イベント依頼主名（eve3）
	DEV_EVENTDELIVER3_025,						//イベント依頼主名（eve3）
	DEV_EVENTDELIVER3_026,						//イベント依頼主名（eve3）
	DEV_EVENTDELIVER3_027,						//イベント依頼主名（eve3）
	DEV_EVENTDELIVER3_028,						//イベント依頼主名（eve3）
	DEV_EVENTDELIVER3_029,						//イベント依頼主名（eve3）
	DEV_EVENTDELIVER3_030,						//イベント依頼主名（eve3）
	DEV_EVENTDELIVER3_031,						//イベント依頼主名（eve3）
	DEV_EVENTDELIVER3_032,						//イベント依頼主名（eve3）
	DEV_EVENTDELIVER3_033,						//イベント依頼主名（eve3）
	DEV_EVENTDELIVER3_034,						//イベント依頼主名（eve3）
	DEV_EVENTDELIVER3_035,						//イベント依頼主名（eve3）
	DEV_EVENTDELIVER3_036,						//イベント依頼主名（eve3）
	DEV_EVENTDELIVER3_037,						//イベント依頼主名（eve3）
	DEV_EVENTDELIVER3_038,						//イベント依頼主名（eve3）
	DEV_EVENTDELIVER3_039,						//イベント依頼主名（eve3）
	DEV_EVENTDELIVER3_040,						//イベント依頼主名（eve3）
	DEV_EVENTDELIVER3_041,						//イベント依頼主名（eve3）
	DEV_EVENTDELIVER3_042,						//イベント依頼主名（eve3）
	DEV_EVENTDELIVER3_043,						//イベント依頼主名（eve3）
	DEV_EVENTDELIVER3_044,						//イベント依頼主名（eve3）
	DEV_EVENTDELIVER3_045,						//イベント依頼主名（eve3）
	DEV_EVENTDELIVER3_046,						//イベント依頼主名（eve3）
	DEV_EVENTDELIVER3_047,						//イベント依頼主名（eve3）
	DEV_EVENTDELIVER3_048,						//イベント依頼主名（eve3）
	DEV_EVENTDELIVER3_049,						//イベント依頼主名（eve3）
	DEV_EVENTDELIVER3_050,						//イベント依頼主名（eve3）
	DEV_EVENTDELIVER3_051,						//イベント依頼主名（eve3）
	DEV_EVENTDELIVER3_052,						//イベント依頼主名（eve3）
	DEV_EVENTDELIVER3_053,						//イベント依頼主名（eve3）
	DEV_EVENTDELIVER3_054,						//イベント依頼主名（eve3）
	DEV_EVENTDELIVER3_055,						//イベント依頼主名（eve3）
	DEV_EVENTDELIVER3_056,						//イベント依頼主名（eve3）
	DEV_EVENTDELIVER3_057,						//イベント依頼主名（eve3）
	DEV_EVENTDELIVER3_058,						//イベント依頼主名（eve3）
	DEV_EVENTDELIVER3_059,						//イベント依頼主名（eve3）
	DEV_EVENTDELIVER3_060,						//イベント依頼主名（eve3）
	DEV_EVENTDELIVER3_061,						//イベント依頼主名（eve3）
	DEV_EVENTDELIVER3_062,						//イベント依頼主名（eve3）
	DEV_EVENTDELIVER3_063,						//イベント依頼主名（eve3）
	DEV_EVENTDELIVER3_064,						//イベント依頼主名（eve3）
	DEV_EVENTDELIVER3_065,						//イベント依頼主名（eve3）
	DEV_EVENTDELIVER3_066,						//イベント依頼主名（eve3）
	DEV_EVENTDELIVER3_067,						//イベント依頼主名（eve3）
	DEV_EVENTDELIVER3_068,						//イベント依頼主名（eve3）
	DEV_EVENTDELIVER3_069,						//イベント依頼主名（eve3）
	DEV_EVENTDELIVER3_070,						//イベント依頼主名（eve3）
	DEV_EVENTDELIVER3_071,						//イベント依頼主名（eve3）
	DEV_EVENTDELIVER3_072,						//イベント依頼主名（eve3）
	DEV_EVENTDELIVER3_073,						//イベント依頼主名（eve3）
	DEV_EVENTDELIVER3_074,						//イベント依頼主名（eve3）
	DEV_EVENTDELIVER3_075,						//イベント依頼主名（eve3）
	DEV_EVENTDELIVER3_076,						//イベント依頼主名（eve3）
	DEV_EVENTDELIVER3_077,						//イベント依頼主名（eve3）
	DEV_EVENTDELIVER3_078,						//イベント依頼主名（eve3）
	DEV_EVENTDELIVER3_079,						//イベント依頼主名（eve3）
	DEV_EVENTDELIVER3_080,						//イベント依頼主名（eve3）
	DEV_EVENTDELIVER3_081,						//イベント依頼主名（eve3）
	DEV_EVENTDELIVER3_082,						//イベント依頼主名（eve3）
	DEV_EVENTDELIVER3_083,						//イベント依頼主名（eve3）
	DEV_EVENTDELIVER3_084,						//イベント依頼主名（eve3）
	DEV_EVENTDELIVER3_085,						//イベント依頼主名（eve3）
	DEV_EVENTDELIVER3_086,						//イベント依頼主名（eve3）
	DEV_EVENTDELIVER3_087,						//イベント依頼主名（eve3）
	DEV_EVENTDELIVER3_088,						//イベント依頼主名（eve3）
	DEV_EVENTDELIVER3_089,						//イベント依頼主名（eve3）
	DEV_EVENTDELIVER3_090,						//イベント依頼主名（eve3）
	DEV_EVENTDELIVER3_091,						//イベント依頼主名（eve3）
	DEV_EVENTDELIVER3_092,						//イベント依頼主名（eve3）
	DEV_EVENTDELIVER3_093,						//イベント依頼主名（eve3）
	DEV_EVENTDELIVER3_094,						//イベント依頼主名（eve3）
	DEV_EVENTDELIVER3_095,						//イベント依頼主名（eve3）
	DEV_EVENTDELIVER3_096,						//イベント依頼主名（eve3）
	DEV_EVENTDELIVER3_097,						//イベント依頼主名（eve3）
	DEV_EVENTDELIVER3_098,						//イベント依頼主名（eve3）
	DEV_EVENTDELIVER3_099,						//イベント依頼主名（eve3）
	DEV_EVENTDELIVER3_100,						//イベント依頼主名（eve3）
	/// <summary>
	/// DEVELOP_END is 6501. That leaves room below LOGINBONUS_START (7000) for up to 498 more
	/// entries before this group would overlap it.
	/// </summary>
	DEVELOP_END,
	
	//NATメッセージ .*LOGINBONUS_*.
	LOGINBONUS_START=7000 ,
	/// <summary>
	/// Same value as LOGINBONUS_START, 7000. MONEY, GP, GEM and ITEM take 7000..7003.
	/// </summary>
	LOGINBONUS_MONEY = LOGINBONUS_START,
	LOGINBONUS_GP,
	LOGINBONUS_GEM,
	LOGINBONUS_ITEM,
	/// <summary>
	/// Sixteen characters follow, four IDs each: GET_1, GET_2, GET_3, NEXT. Character k (0-based,
	/// in declaration order) starts at 7004 + 4k. For example, RORONA is 7004..7007 and CUDERIA is
	/// 7008..7011. Every block must keep exactly four entries, or the stride breaks for all later
	/// characters.
	/// </summary>
	LOGINBONUS_RORONA_GET_1,
	LOGINBONUS_RORONA_GET_2,
	LOGINBONUS_RORONA_GET_3,
	LOGINBONUS_RORONA_NEXT,
	/// <summary>
	/// Starts 4 after LOGINBONUS_RORONA_GET_1, at 7008.
	/// </summary>
	LOGINBONUS_CUDERIA_GET_1,
	LOGINBONUS_CUDERIA_GET_2,
	LOGINBONUS_CUDERIA_GET_3,
	LOGINBONUS_CUDERIA_NEXT,
	LOGINBONUS_YKSEL_GET_1,
	LOGINBONUS_YKSEL_GET_2,
	LOGINBONUS_YKSEL_GET_3,
	LOGINBONUS_YKSEL_NEXT,
	LOGINBONUS_HAGERU_GET_1,
	LOGINBONUS_HAGERU_GET_2,
	LOGINBONUS_HAGERU_GET_3,
	LOGINBONUS_HAGERU_NEXT,
	LOGINBONUS_TIFANA_GET_1,
	LOGINBONUS_TIFANA_GET_2,
	LOGINBONUS_TIFANA_GET_3,
	LOGINBONUS_TIFANA_NEXT,
	LOGINBONUS_STERK_GET_1,
	LOGINBONUS_STERK_GET_2,
	LOGINBONUS_STERK_GET_3,
	LOGINBONUS_STERK_NEXT,
	LOGINBONUS_LIONELA_GET_1,
	LOGINBONUS_LIONELA_GET_2,
	LOGINBONUS_LIONELA_GET_3,
	LOGINBONUS_LIONELA_NEXT,
	LOGINBONUS_GIO_GET_1,
	LOGINBONUS_GIO_GET_2,
	LOGINBONUS_GIO_GET_3,
	LOGINBONUS_GIO_NEXT,
	LOGINBONUS_COWLE_GET_1,
	LOGINBONUS_COWLE_GET_2,
	LOGINBONUS_COWLE_GET_3,
	LOGINBONUS_COWLE_NEXT,
	LOGINBONUS_ESTIY_GET_1,
	LOGINBONUS_ESTIY_GET_2,
	LOGINBONUS_ESTIY_GET_3,
	LOGINBONUS_ESTIY_NEXT,
	LOGINBONUS_ASTRID_GET_1,
	LOGINBONUS_ASTRID_GET_2,
	LOGINBONUS_ASTRID_GET_3,
	LOGINBONUS_ASTRID_NEXT,
	LOGINBONUS_TANTORIS_GET_1,
	LOGINBONUS_TANTORIS_GET_2,
	LOGINBONUS_TANTORIS_GET_3,
	LOGINBONUS_TANTORIS_NEXT,
	LOGINBONUS_HOM_GET_1,
	LOGINBONUS_HOM_GET_2,
	LOGINBONUS_HOM_GET_3,
	LOGINBONUS_HOM_NEXT,
	LOGINBONUS_PAMELA_GET_1,
	LOGINBONUS_PAMELA_GET_2,
	LOGINBONUS_PAMELA_GET_3,
	LOGINBONUS_PAMELA_NEXT,
	LOGINBONUS_TOTORI_GET_1,
	LOGINBONUS_TOTORI_GET_2,
	LOGINBONUS_TOTORI_GET_3,
	LOGINBONUS_TOTORI_NEXT,
	/// <summary>
	/// The last character block is MERURU, at 7064..7067.
	/// </summary>
	LOGINBONUS_MERURU_GET_1,
	LOGINBONUS_MERURU_GET_2,
	LOGINBONUS_MERURU_GET_3,
	LOGINBONUS_MERURU_NEXT,
	/// <summary>
	/// Appended after the character blocks, at 7068..7070, so the blocks keep their values.
	/// </summary>
	LOGINBONUS_GACHATICKET,
	LOGINBONUS_LPTICKET,
	LOGINBONUS_QP,
	/// <summary>
	/// LOGINBONUS_END is 7071.
	/// </summary>
	LOGINBONUS_END,

	/// <summary>
	/// NUM follows LOGINBONUS_END and equals 7072. It is one past the highest value in the enum,
	/// not a count of the members: the groups start at fixed bases, so most numbers below it are
	/// gaps with no member. An array sized by NUM and indexed by ID has room for every value.
	/// </summary>
	NUM,

};
