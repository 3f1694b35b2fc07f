// event.cs

using UnityEngine;
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace EVENT
{
	public class CEvent : MonoBehaviour
	{
		// 顔の位置数
		public const int FACE_NUM = 24;
		// キャラスチルフレーム数
		private const float BUC_ANIME_FRAME = 0.5f;
		/// <summary>
		/// Seconds the full-name plate takes to fade in, and again to fade out; UpdateFullNameAnime
		/// divides the elapsed time by this to get the lerp rate, so 0.4 s after the start the
		/// alpha is 0.4.
		/// </summary>
		private const float ALPHA_ANIME_FADE_TIME = 1.0f;
		/// <summary>
		/// Seconds for each of the location plate's fade-in and fade-out, which the screen bars
		/// share during fade-out.
		/// </summary>
		private const float LOCATION_ALPHA_ANIME_FADE_TIME = 0.5f;
		/// <summary>
		/// Hold time between the location fade-in and fade-out, so an untouched location shows for
		/// about 0.5 + 1.0 + 0.5 = 2.0 seconds before UpdateLocationAnime clears it.
		/// </summary>
		private const float LOCATION_DISP_TIME = 1.0f;
		
		// スクリプトデータ配列
		[SerializeField]
		private CEventMessageData m_Data;
		// 現在のスクリプト全般
		[SerializeField]
		private CEventExecData m_CurrentData = new CEventExecData();
		// 初期化フェーズ
		private INIT_PHASE m_InitPhase = INIT_PHASE.NUM;
		// スクリプト行数
		[SerializeField]
		private int m_Counter;
		// BUCのキャラ番号 ステップ機能によるエラー回避のためPositionTable[3]分ちゃんとある
		private int[] m_CharacterBUC = new int[3];
		// BUCの顔番号 ステップ機能によるエラー回避のためPositionTable[3]分ちゃんとある
		private int[] m_CharacterFace = new int[3];
		// BUCの向き
		private bool[] m_bCharacterFlip = new bool[3];
		// BUC移動アニメ
		private BUC_ANIME[] m_BUCAnime = new BUC_ANIME[3];
		// BUCウィンドウのスライドインスタート位置
		private float[] BUCSlidePosX = new float[3]{ -1050.0f, -1050.0f, 1050.0f };
		// BUCキャラ位置 ※[向き][BUCNo]
		private float[][] BUCPosX = new float[2][]{
			new float[]{ -221.0f, 61.0f, 221.0f },
			new float[]{ -221.0f, 61.0f, 221.0f }
		};
		// BUC移動アニメ開始時間
		private float[] m_BUCAnimeFrame = new float[3];
		// 選択番号
		private int m_SelectNo;
		// そのイベントの最初の背景にキャラスチルがある場合はtrue
		private bool m_bFirstBgStill;
		// イベントスチル番号
		private int m_bEventStillNo;
		// 時限式セリフ終了時間
		private float m_Timer;
		// 分岐処理中か
		private bool m_bBranch;
		
		/// <summary>
		/// Step mode. When set, UpdateScript parks in STEP_WAIT instead of advancing, and only
		/// NextStep or SetStep move on; Load overwrites it, and PreInit turns the skip button off
		/// when it is set.
		/// </summary>
		private bool m_bStep;
		
		// デバッグ用
		[SerializeField]
		private static int m_sEventID;
		
		// ギャラリーかどうか
		[SerializeField]
		private bool m_bGallery;
		// スクリプトが実行中か
		[SerializeField]
		private bool m_bValid;

		/// <summary>
		/// Found in Init as the "Panel" child of "Camera/Anchor"; the instantiated event UI prefab
		/// is parented under it.
		/// </summary>
		public UIPanel m_Panel;
		/// <summary>
		/// Instantiated by Init only when no object named "EventUI" exists in the scene yet.
		/// </summary>
		public GameObject m_SourcePrefub;
		/// <summary>
		/// Either set in the inspector or assigned by Init when it instantiates the source prefab;
		/// SetAllDisp toggles this root to show or hide the whole event UI at once.
		/// </summary>
		[SerializeField]
		private GameObject m_PrefubEventUI;

		/// <summary>
		/// Twenty UI objects in the same order as m_strObjectName: 0 and 1 backgrounds, 2 dialogue
		/// window, 3 system window, 4 tutorial window, 5 dialogue text, 6 full name, 7 location, 8
		/// event still, 9 item still, 10 special still, 11 location bars, 12–14 portrait slots
		/// L/C/R, 15 arrow, 16 choices, 17 dialogue cursor, 18 and 19 side walls. Every method
		/// indexes these numbers directly.
		/// </summary>
		private GameObject[] m_ObjectUI = new GameObject[20];


		// イベントで使用するアセットバンドル
		private AssetBundle m_Bundle;
		// バトルで使用するBUCのアセットバンドル
		private AssetBundle m_BUCBundle;
		// BUC保存連想配列
		private Dictionary<string, Texture2D> m_DictionaryBUC;
		// 読み込んだイベントアセット
		private UnityEngine.Object m_EventAsset;

		/// <summary>
		/// Created once by PreInit through CUIManager, with clicks routed to UIEventOnClick; Exit
		/// destroys it and sets it to null so the next Load builds a fresh one.
		/// </summary>
		private CUIEvent m_UIEvent;
		/// <summary>
		/// Supplied by SetQuest; QUEST_WINDOW lines need it, and UIEventOnClick uses it to block
		/// skipping while the quest information panel is open.
		/// </summary>
		private CQuest m_QuestScene;
		/// <summary>
		/// Holds the most recent effect made by a DISP_EFFECT line; HIDE_EFFECT lines and Exit
		/// destroy it and set it back to null.
		/// </summary>
		private EFF_HANDLE m_EffHandle;
		/// <summary>
		/// The event download, stepped by InitPhase calling MoveNext once per frame during
		/// EVENT_LOAD rather than by StartCoroutine; the phase advances when MoveNext returns
		/// false.
		/// </summary>
		private IEnumerator m_LoadEnumerator;
		/// <summary>
		/// Set while CUIEventBgLoader reports a load in progress; once the loader is idle,
		/// Update_AssetBundleLoad applies the texture and location display one time and clears it.
		/// </summary>
		private bool m_bLoadAssetBundleBG;
		/// <summary>
		/// False means the first BACKGROUND line was already applied by FirstLoadBG, so SetScript
		/// must not load it again; FirstLoadBG sets it to true when the scene opens on an event
		/// still, so the script's first BACKGROUND line then loads normally.
		/// </summary>
		private bool m_bSetFirstBG;
		/// <summary>
		/// Maps event-local character numbers to fixed character IDs; Load supplies it and
		/// GetFixedCharacterID reads it for branch checks and tutorial faces.
		/// </summary>
		private int[] m_FixedCharacterIDTbl;
		// BUCがすべてロードされたか
		private bool[] m_bLoadBUC;

		// 名前、アルファ
		enum ALPHA_ANIME
		{
			NONE = 0,
			IN,
			/// <summary>
			/// For the location plate this is a timed hold of LOCATION_DISP_TIME; for the full-name
			/// plate it lasts until SetNextScript switches it to OUT.
			/// </summary>
			DISP_WAIT,
			OUT,
			
			NUM
		}

		// 名前
		private ALPHA_ANIME m_FullNameAnime;
		/// <summary>
		/// Phase of the location plate's fade; Update's LOCATION_ANM state advances once this
		/// returns to NONE.
		/// </summary>
		private ALPHA_ANIME m_LocationAnime;
		// アニメスタート時間
		private float m_FullNameAnimeTime;
		/// <summary>
		/// Time.time when the current location phase began; each phase change resets it so the next
		/// lerp starts from zero.
		/// </summary>
		private float m_LocationAnimeTime;

		// 初期化フェーズ
		enum INIT_PHASE
		{
			/// <summary>
			/// Exit puts the component back here; Update returns earlier while m_bValid is false,
			/// so this phase is never reached between events.
			/// </summary>
			START = 0,
			/// <summary>
			/// Steps m_LoadEnumerator until the script asset has been downloaded and read.
			/// </summary>
			EVENT_LOAD,			// カーソルなどのイベントをロードするフェーズ
			/// <summary>
			/// Waits until every entry of m_bLoadBUC is true.
			/// </summary>
			BUC_LOAD,			// BUCをロードするフェーズ
			SMALL_BUC_LOAD,		// BUCの小スチルをロードするフェーズ
			BG_LOAD,			// 最初の背景をロードするフェーズ
			STILL_LOAD,			// 最初のキャラスチルをロードするフェーズ
			SET_SCRIPT,			// 最初のスクリプト
			COMPLETE,
			
			/// <summary>
			/// Initial value before any Load; InitPhase treats it as its default case and returns
			/// false.
			/// </summary>
			NUM
		}

		// ステータス
		enum BUC_ANIME
		{
			NONE = 0,
			/// <summary>
			/// Slide from BUCSlidePosX to the resting BUCPosX over BUC_ANIME_FRAME seconds.
			/// </summary>
			IN,
			/// <summary>
			/// Slide from the resting position back off screen, then the slot object is hidden.
			/// </summary>
			OUT,
			
			NUM
		}

		// *.unity3dバンドルアセット名
		private string[] m_strObjectName = new string[]{
			"EventBG",
			"EventFullBG",
			"MessageWindow",
			"SystemWindow",
			"TutorialWindow",
			"TextMessage",
			"FullName",
			"Location",
			"EventStill",
			"ItemStill",
			"SubWindow",
			"Screen",
			"S_BUC_L",
			"S_BUC_C",
			"S_BUC_R",
			"Arrow",
			"Choice",
			"Okuri",
			"AspectWall",
			"AspectWallL",
		};
		
		// デバッグ用のイベント
		private static string[] m_EventName = new string[] {
			"ダミー",
			"クエスト目標・移動・採取チュートリアル",
			"クエストクリア画面チュートリアル",
			"クエスト選択チュートリアル",
			"メインからのクエスト選択チュートリアル",
			"クエスト選択から調合へ誘導する",
			"攻撃チュートリアル",
			"スキルチュートリアル",
			"スキルチュートリアル2",
			"パーティ編成チュートリアル",
			"複数キャラ・キャラ特性チュートリアル",
			"調合チュートリアル",
			"調合チュートリアル2(ヒーリングサルヴ)",
			"クエスト出発編成チュートリアル",
			"アシストキャラチュートリアル",
			"フレンド申請チュートリアル",
			"強化調合チュートリアル",
			"ガチャチュートリアル前半",
			"ガチャチュートリアル後半",
			"ボス戦チュートリアル",
			"開拓への誘導チュートリアル",
			"開拓マップチュートリアル",
			"シャッフルマス目チュートリアル",
			"ハッピーマス目チュートリアル",
			"到達クエスト・ゴール・隠し宝箱マス目チュートリアル",
			"再行動・一回休みマス目チュートリアル",
			"モンスター生成・回復マス目チュートリアル",
			"パラメータリセットマス目チュートリアル",
			"フラグ争奪クエスト・フラグマス目チュートリアル",
			"モンスター道マス目チュートリアル",
			"陣取りクエスト・中立陣地・味方陣地・敵陣地マス目チュートリアル",
			"一通右・上・左・下マス目チュートリアル",
			"赤扉・赤扉スイッチマス目チュートリアル",
			"青扉・青扉スイッチ・黄扉・黄扉スイッチマス目チュートリアル",
			"サブクエストチュートリアル",
			"装備チュートリアル",
			"装備強化誘導イベント1",
			"装備強化誘導イベント2",
			"強化調合チュートリアル（説明版）",
			"交友値チュートリアル",
			"チャレンジチュートリアル",
			"パーティー、調合アンロック説明",
			"装備強化チュートリアルへの誘導チュートリアル",
			"フリー状態のチュートリアル",
			"撃退依頼のチュートリアル",
			"新キャラ加入のチュートリアル",
			"トラブルマス目チュートリアル",
			"ダミー",
			"ダミー",
			"オープニング",
			"気まぐれな始まり",
			"クーデリア加入",
			"装備強化へ",
			"イクセルのお願い",
			"イクセル加入",
			"師匠のマシン",
			"アトリエが潰されちゃう！？",
			"思い当たる節",
			"三年間の課題",
			"ロロナのアトリエ始めました",
			"武器屋の店主ハゲル",
			"優しいティファナ",
			"ガチャ後、装備促し",
			"帰省の許可をもらう",
			"両親にアトリエを任された説明をする",
			"ロロナをよろしく頼む両親",
			"課題1・内容発表",
			"ステルクからの依頼",
			"オルトガ遺跡開放",
			"締め切り間際",
			"課題1・結果発表～リオネラとの出会い",
			"財布を落としたリオネラ",
			"リオネラに財布を届けるロロナ",
			"リオネラと改めて自己紹介",
			"大臣の企み",
			"ジオとの出会い",
			"隠居人ジオ",
			"課題2・内容発表",
			"両親からのおみやげ",
			"アーランド国有鉱山開放",
			"崖っぷちロロナ",
			"ステルクの弱み",
			"課題2・結果発表",
			"課題3・内容発表",
			"旅人の街道開放",
			"コオルとの出会い",
			"課題3・結果発表",
			"課題4・内容発表",
			"もうすぐ王国祭！",
			"課題4・結果発表",
			"王国祭一年目・キャベツ祭",
			"王国祭一年目・イクセル",
			"王国祭一年目・ステルク",
			"王国祭一年目・リオネラ",
			"王国祭一年目・クーデリア",
			"王国祭一年目・後日談・エスティ",
			"課題5・内容発表",
			"ロロナの弟・妹",
			"二年目開始",
			"タントリスとの出会い",
			"タントリスとアストリッド",
			"ホム誕生",
			"課題5・結果発表",
			"課題6・内容発表",
			"カタコンベの噂",
			"おそろしの場所",
			"くまのぬいぐるみ",
			"パメラとの出会い",
			"ヴァルチャーを追い払う",
			"課題6・結果発表",
			"課題7・内容発表",
			"湖の場所を教えてもらう",
			"大臣の妨害工作1",
			"大臣の妨害工作2",
			"大臣の妨害工作3…？",
			"課題7・結果発表",
			"課題8・内容発表",
			"シュテル高地開放",
			"怪しい薬",
			"薬の効果は…？",
			"ホムと両親",
			"課題8・結果発表",
			"課題9内容発表",
			"黒い大樹の森開放",
			"意味深な師匠",
			"1ねん1みり",
			"謎の料理",
			"課題9・結果発表",
			"課題1０・内容発表",
			"危険な場所",
			"ロロナとステルク",
			"ロロナとリオネラ",
			"課題1０・結果発表",
			"課題11・内容発表",
			"失われた民の都開放",
			"師匠の頼み事",
			"ロロナとジオ",
			"ロロナとタントリス",
			"課題11・結果発表",
			"課題12・内容発表",
			"オルトガラクセン開放",
			"最後の課題発表後",
			"師匠の過去",
			"課題発表前日",
			"課題12・結果発表",
			"エンディング",
			"エンディング2",
			"クーデリアの企み1",
			"高額報酬に戸惑うロロナ1",
			"クーデリアの企み2",
			"高額報酬に戸惑うロロナ2",
			"ロロナの懐具合を案ずるクーデリア",
			"クーデリアの金策",
			"キレイな石ができたよ",
			"クーデリアにプレゼント",
			"肌身離さず",
			"クーデリアの企み3",
			"ため息ロロナ",
			"真っ暗ロロナ",
			"心配性のステルク",
			"ステルク加入",
			"依頼のお礼に来たステルク",
			"自信について",
			"アーランド騎士の一日",
			"ステルクと師匠",
			"騎士の存在意義",
			"元気のないステルク",
			"心当たりのない贈り物",
			"スニー・シュツルム出現！",
			"そそのかすアストリッド",
			"注意を無視して",
			"物語の騎士のように",
			"退院したステルク",
			"錬金術での料理",
			"錬金術で作った料理に驚愕",
			"イクセルのリベンジ1",
			"目的を見失うイクセル",
			"イクセルのリベンジ2",
			"料理対決開催決定",
			"敵情視察！　～イクセル編～",
			"料理対決！",
			"料理を好きになった理由",
			"思い出のプリン",
			"材料を求めて",
			"こめられた愛情",
			"アトリエが気になるリオネラ",
			"リオネラに興味を抱く師匠",
			"人形劇",
			"人形の動かし方",
			"ロロナが気になるリオネラ",
			"リオネラ加入",
			"買い物の約束",
			"遊びの約束",
			"今日遊ぼうよ",
			"おじゃまします",
			"友達のともだち",
			"意味深なリオネラ",
			"あと一歩",
			"あともう少しだけ",
			"壊れた人形？",
			"女子数年会わざれば",
			"アトリエを訪ねるタントリス",
			"うんとこしょ",
			"メリオダスの愛国心",
			"葛藤",
			"両親に紹介！",
			"父と子",
			"家族の話",
			"タントリスと師匠",
			"悩めるタントリス",
			"ラプターステインを入手せよ",
			"落ち込むロロナを連れ出すジオ",
			"有無を言わさず連れ出すジオ",
			"強敵との出会い",
			"ロロナの様子を見にくるジオ",
			"ジオ加入",
			"ステルクから逃げるジオ",
			"ジオと師匠",
			"ロロナの仕事を手伝うジオ",
			"ロロナの気持ち",
			"盗賊団の噂",
			"おねがいへの返事",
			"VS盗賊団！",
			"王と騎士と戸惑うロロナ",
			"真犯人",
			"自分へのご褒美",
			"パイ作り禁止令",
			"アストリッドのパイ",
			"一味足りない",
			"夢見る師弟生活",
			"おいしくできたよ！",
			"時間は待ってくれない！",
			"手が滑った！",
			"趣味人間",
			"手が滑った！",
			"ロロナパイを作ろう",
			"史上最高のパイを目指して",
			"錬金術っぽいパイ",
			"生命力あふれるパイ",
			"白紙の日記",
			"記憶喪失？",
			"失われた記憶",
			"はじめまして",
			"記憶を取り戻せ！",
			"いつもの風景",
			"記憶喪失の正体？",
			"大切な思い出",
			"新しい一ページ",
			"アストリッド参戦",
			"マスターって呼ばないで",
			"おねえちゃんって呼ばれたい",
			"こねこどこのこ？",
			"ほむちゃんどこへ？",
			"にゃう、みゅう、うなー",
			"脱げない帽子",
			"ツルツルキラキラピカピカ輝いてる！",
			"カツラ制作依頼",
			"在りし頃の髪",
			"師匠の考える滑らないカツラ",
			"カツラ完成？",
			"鍛冶場のバカぢから",
			"ううう罪悪感",
			"夫婦喧嘩は犬も食わない",
			"鬼ごっこ",
			"ティファナの魅力",
			"精一杯の思い出を",
			"病気がちなティファナ",
			"作り笑い",
			"おかしなティファナさん",
			"薬の秘密",
			"アトリエと幽霊",
			"ロロナズファミリー",
			"恐怖のアトリエ",
			"大繁盛の予感！",
			"コオルの営業指導",
			"品切れ注意！",
			"幽霊って優しいね",
			"お城の公募依頼",
			"依頼達成後のくじ引き",
			"コイバナ",
			"くじ引きで1番を当てる",
			"褒められるのに弱いロロナ",
			"呪われたアイテム",
			"緊急出動！",
			"疲れたらお風呂に入ろう！",
			"髀肉の嘆",
			"計画通り！",
			"みどころあり",
			"クーデリアの仕事ぶり",
			"結婚したい！",
			"王子様はいずこ",
			"先輩後輩",
			"妹の話",
			"エスティ未使用",
			"婚活しない？",
			"果てなき婚活の旅Ａ",
			"ワープ成功？",
			"ステルクは見た！",
			"懐かしい呼び名",
			"騒がしくなる街",
			"あんたお子様ね",
			"街の外でのコオル",
			"コオルの説教",
			"街中でのコオル",
			"コオルとイクセル",
			"コオルの依頼",
			"コオルくんのために",
			"ケーキ完成！",
			"錬金術士グレード00",
			"錬金術士グレード01",
			"錬金術士グレード02",
			"錬金術士グレード03",
			"錬金術士グレード04",
			"錬金術士グレード05",
			"錬金術士グレード06",
			"錬金術士グレード07",
			"錬金術士グレード08",
			"錬金術士グレード09",
			"錬金術士グレード10",
			"錬金術士グレード11",
			"錬金術士グレード12",
			"錬金術士グレード13",
			"錬金術士グレード14",
			"錬金術士グレード15",
			"錬金術士グレード16",
			"錬金術士グレード17",
			"錬金術士グレード18",
			"錬金術士グレード19",
			"錬金術士グレード20",
			"錬金術士グレード21",
			"錬金術士グレード22",
			"錬金術士グレード23",
			"錬金術士グレード24",
			"錬金術士グレード25",
			"錬金術士グレード26",
			"錬金術士グレード27",
			"錬金術士グレード28",
			"錬金術士グレード29",
			"近づく火薬の匂い",
			"巡る飴玉",
			"マリーとの出会い",
			"生きてるホウキ",
			"ハゲルとマリー",
			"この匂いって",
			"お菓子の王",
			"爆弾娘到来！",
			"討伐協力依頼",
			"マリーの援護",
			"オカシな魔法",
			"討伐を終えて",
			"痺れを切らす大臣",
			"タントリスとメリオダス",
			"ようこそ幽霊さん",
			"そいつが錬金術士のやり方",
			"泣き虫にアイス",
			"冷たいアイテム",
			"夏が過ぎ…",
			"パイへのこだわり",
			"予想を超えた演出",
			"リオネラの演出術",
			"どこへつれてくつもりです？",
			"武闘大会、はじめ！",
			"大嫌いです！",
			"ステルクさんに勝利！",
			"マスク・ド・G参上！",
			"新たなるヒーローここに誕生！",
			"くーちゃんはどこ？",
			"積もる火の花",
			"ティファナに相談",
			"ハゲルに相談",
			"ひたすら削る",
			"ロロナ、貴族になる！？",
			"ロロナを心配するクーデリア",
			"本当の依頼主",
			"仲直り大作戦！",
			"クーデリアと仲直り",
			"騎士のお仕事",
			"騎士でしかできないこと",
			"やりがい",
			"ドラゴンの目撃情報と注意勧告2",
			"注意を聞かずに目撃場所に来る2",
			"倒したが、怪我するステルク2",
			"ステルクのお見舞い2",
			"退院したステルク2",
			"敵情視察！　～ロロナ編～",
			"改めて、料理対決！",
			"おさななじみーず",
			"笑顔の理由",
			"さらに繁盛する店2",
			"大繁盛する店2",
			"いろいろな好き",
			"リオネラの超能力",
			"打ち明けられた過去",
			"大丈夫かな？1",
			"大丈夫かな？2",
			"犬猿の仲",
			"拍子抜けの妨害",
			"ひらけごま！",
			"父の重み",
			"これからもよろしくね",
			"タントリスの決意",
			"タントリスと人形劇へ",
			"（未使用）タントリス",
			"別れを告げるタントリス",
			"2人のデュエット",
			"ジオのおねがい",
			"万一の保険",
			"ジオの正体",
			"王様と師匠",
			"おあいこです！",
			"走馬灯パイ？",
			"師匠の師匠",
			"エリクパイ2",
			"パイメテオール2",
			"ドンケルパイト2",
			"錬金術っぽいパイコンプリート2",
			"賢者のパイ2",
			"暗黒パイ2",
			"ドラゴンパイ2",
			"金パイ2",
			"全てのパイコンプリート2",
			"アストリッド参戦2",
			"おねえちゃんって呼んで",
			"ほむんくるすを作るには？",
			"ホムンクルスの心",
			"感情の芽生え",
			"人工生命の宿命",
			"ハゲル、カツラと運命の出会い",
			"首強化中！",
			"元気になれる薬",
			"やっぱり笑顔じゃないとね！",
			"災難",
			"一件落着",
			"暇を極めし者たち",
			"ロロナズファミリー2",
			"帰ってきた「恐怖のアトリエ」",
			"あれ閑古鳥が鳴いている",
			"口コミの効果",
			"とり憑きサービス",
			"幽霊とアーランド",
			"まだまだ負けないわよ！",
			"エスティ加入",
			"先輩後輩2",
			"みどころあり2",
			"クーデリア、仕事を手伝う2",
			"クーデリアの仕事ぶり2",
			"妹の話2",
			"結婚したい！2",
			"王子様はいずこ2",
			"婚活しない？2",
			"果てなき婚活の旅Ａ2",
			"特殊クエスト4-2",
			"特殊クエスト5-2",
			"特殊クエスト6-2",
			"特殊クエスト7-2",
			"特殊クエスト8-2",
			"コオルの父の病気",
			"ケーキを作ろう！",
			"病気の真実",
			"走れちむ！",
			"騎士のステルクさん、困ってしまって…",
			"タタリが待つ！？",
			"未来の弟子",
			"アストリッドの野望",
			"野望阻止！",
			"女冒険者の噂",
			"トトリ加入",
			"伝わらないイメージ",
			"師匠と弟子と、孫弟子と",
			"クーデリアと過ごす一日",
			"イクセルと過ごす一日",
			"ステルクと過ごす一日",
			"リオネラと過ごす一日",
			"タントリスと過ごす一日",
			"ジオと過ごす一日",
			"トトリと過ごす一日",
			"チョコの依頼",
			"依頼の意味は",
			"あたたかい街",
			"人生の先輩たち",
			"遺跡調査…！？",
			"手がかりを求めて",
			"コルセイトって？",
			"黄昏のない街",
			"パイVSタルト",
			"いつか湖で",
			"気持ち新たに！",
			"【月曜】曜日クエストチュートリアル",
			"【火曜】曜日クエストチュートリアル",
			"働き者の未亡人",
			"体調を崩すティファナ",
			"青ワープマス目チュートリアル",
			"巨大な足音",
			"足音の正体",
			"ステルケンぷんぷん",
			"スキル遮断マス目チュートリアル",
			"【水曜】曜日クエストチュートリアル",
			"【木曜】曜日クエストチュートリアル",
			"呼ばれて飛び出て",
			"逆鱗に触れる",
			"しーっ！　静かに！",
			"女の子の正体",
			"また会う日まで",
			"ガチャマシンの真実",
			"制服イベントクエストチュートリアル",
			"扉マス・ワープマス目チュートリアル",
			"マスクマスチュートリアル",
			"バグチェック１",
			"バグチェック2",
			"毒マス目チュートリアル",
			"痺れマス目チュートリアル",
			"ランダム旗チュートリアル",
			"中回復マス目チュートリアル",
			"MP回復マス目チュートリアル",
			"【汝、力を求めるか？】",
			"【武器と体をひとつにしろ】",
			"【人の知らぬところで物事は進む】",
			"【熱き心を持て！！】",
			"【体力をつけるべし】",
			"【いざ、宿命のとき】",
			"【そして我は汝の心と共にある】",
			"【仮面の下は誰しもただの人間なり…】",
			"【金曜】曜日クエストチュートリアル",
			"【土曜】曜日クエストチュートリアル",
			"【日曜】曜日クエストチュートリアル",
			"お世話になった人々に",
			"ケーキのレシピ",
			"エスティと過ごす一日",
			"差出人不明の手紙",
			"すごろくクエストチュートリアル",
			"静かなる水をたたえる森",
			"目的地にあるものは…？",
			"あとひと踏ん張り！",
			"一生の宝物",
			"迫る気配…！",
			"真の目的って",
			"無いなら作ればいいじゃない！",
			"ああ、ジオ様！",
			"クーチャン言うな！",
			"まずは聞き込みよ",
			"あたしが憧れたあの人は、塀の中の人でした",
			"二度と会えなくなっても",
			"消えてほしくなんかない",
			"もう一度だけ…",
			"勿忘草",
			"くーちゃんを許すのは…",
			"錬金少女メルル、ここに参上！",
			"カンペキ（？）なごまかし",
			"覚悟アストリッド！",
			"ぎゃふん",
			"三人揃ったよ！",
			"それぞれの思い出",
			"未来のために",
			"未来での知り合い　～ハゲル～",
			"未来での知り合い　～エスティ～",
			"メルルの幼馴染",
			"メイドな幼馴染",
			"友達がほしい！",
			"コオルくんと友達に",
			"祟られた村！？",
			"モンスター襲来！",
			"龍神の森",
			"ざわめく獣たち",
			"トトリの推測",
			"わくわく休憩タイム",
			"覗く瞳",
			"VS龍神",
			"龍神の頼みごと",
			"小屋を発見！",
			"森の娘",
			"えへへー、来ちゃった！",
			"とある物語の始まり",
			"山の遺跡へ",
			"崩落事故",
			"遭難者救出！",
			"不思議な力で",
			"笑顔の魔法",
			"悪巧みの影",
			"みんなを守れ！",
			"危機一髪",
			"とある物語の終わり",
			"迷い込んだあなた",
			"師匠に聞いてみよう",
			"街の人に聞き込み",
			"にぎわうアトリエ",
			"君は誰だ？",
			"持ち物を調べる",
			"あなたのいた場所",
			"現地調査！",
			"腹ごしらえ",
			"北の山へ",
			"思い出して！",
			"帰る準備",
			"とどけ！",
			"王子襲来！？",
			"みんなで探そう！",
			"近づく距離",
			"さらに近づく距離",
			"助手さんって？",
			"衝突する想い",
			"プロポーズ",
			"近くて遠い",
			"ガーディアンチュートリアル",
			"ジューンブライド中級チュートリアル",
			"ジューンブライド上級チュートリアル",
			"するどい嗅覚",
			"緑あふれる世界へ",
			"早く逃げなきゃ！",
			"仲間を探そう！",
			"アーシャのいた世界",
			"錬金は、爆発だ！",
			"もう一度探しに！",
			"技術と悪意",
			"置いていかれました…",
			"食いしん坊のパナ",
			"不審者情報",
			"私がいないとダメなんだから！",
			"再び会う日まで",
			"師匠を幸せにせよ！",
			"師匠が喜ぶものって？",
			"返り討ち",
			"ステルクさんにも聞いてみる",
			"アストリッドの幸せ",
			"ハゲルダウン",
			"ごろごろメタルチュートリアル",
			"ひらひらクロスチュートリアル",
			"きらきらアクセチュートリアル",
			"闇からの呼び声",
			"黒といえば",
			"ダメージボーナスマスチュートリアル",
			"攻撃力アップマスチュートリアル",
			"ダメージボーナス、攻撃力アップマスチュートリアル",
			"ダメージボーナスマス、一通マスチュートリアル",
			"攻撃力アップ、扉マスチュートリアル",
			"【月曜】曜日クエストチュートリアル（超級）",
			"【火曜】曜日クエストチュートリアル（超級）",
			"【水曜】曜日クエストチュートリアル（超級）",
			"【木曜】曜日クエストチュートリアル（超級）",
			"【金曜】曜日クエストチュートリアル（超級）",
			"【土曜】曜日クエストチュートリアル（超級）",
			"ヒーローになりたい！",
			"基礎がいちばん大事",
			"クーデリアの素質",
			"子供を追え！",
			"あの日の大人とは違う自分に",
			"ちーむわーく",
			"イクセルの素質",
			"アルノーたちを救え！",
			"あの日夢見たヒーローに",
			"信念を貫け！",
			"ロロナの素質",
			"街のピンチ！",
			"さらに街のピンチ！",
			"ヒーローの在り方",
			"街の門の飾り",
			"女性の時代…？",
			"平和の時代…？",
			"錬金術の時代…？",
			"トトリとリオネラ",
			"トトリの人形劇",
			"ギゼラのウワサ",
			"ギゼラを追え！",
			"母からの依頼",
			"まどろみの中で",
			"未来の師匠登場！",
			"足止め",
			"ロロナが危ない！",
			"二人の師匠",
			"一時撃退",
			"本物はどっち！？",
			"真打登場！",
			"思わぬ助っ人",
			"最後の挑戦",
			"信じる心",
			"食べ物の恨みは恐ろしい",
			"お仕置き",
			"限界討伐チュートリアル",
			"強くなる遺跡！",
			"遺跡と錬金術士",
			"ガーディアンの使い道",
			"クリスタル発見！",
			"切り捨てるべきもの",
			"王の器",
			"空白地のナゾ",
			"調査開始！",
			"腹が減っては",
			"お掃除大作戦！",
			"お転婆少女メルル",
			"謎の霧ふたたび",
			"もう一つの正体",
			"お疲れさま！",
			"開拓スタート！",
			"わたしにできること",
			"退屈なお姫さま",
			"親しき仲にも礼儀あり？",
			"旅人タントリス",
			"大事な話",
			"湖の中にもぐりたい",
			"幽霊のダイビング？",
			"いざ、湖の中へ！",
			"課題多いよ！",
			"もう限界…",
			"不穏な気配",
			"お菓子が盗まれた！",
			"幽霊と魔法使い",
			"幽霊の仕業！？",
			"正体見たり",
			"幽霊のパーティ？",
			"レッツ・パーティ！",
			"パメラのために",
			"お菓子を作ろう！",
			"成仏しちゃうの？",
			"メルルの開拓大作戦！チュートリアル",
			"取り返さなきゃ！",
			"間に合わない！？",
			"みんなで手伝おう！",
			"みんなのおかげ",
			"魔法少女と不思議なハロウィン：中級チュートリアル",
			"限界討伐チュートリアル（汎用）",
			"マリー再び！",
			"マリーと人生相談",
			"大切な繋がり",
			"爆弾娘到来！",
			"マリーとの出会い",
			"種族チュートリアル1:ゲームを開始したばかりの人へ",
			"種族チュートリアル2:種族追加告知（種族武器を持っている人）",
			"種族チュートリアル3種族追加告知（種族武器を持っていない人）",
			"種族チュートリアル4:種族武器入手告知",
			"種族チュートリアル5:予め種族武器を持っていた人へ",
			"種族チュートリアル6:新たに種族武器を入手した人へ",
			"ぷにぷに大発生！！",
			"ぷに討伐！",
			"討伐依頼チュートリアル",
			"森に響き渡る声",
			"迷子のロロナちゃん",
			"初めてのおつかい",
			"おててつないで",
			"ふたりで一人前",
			"ご機嫌なくーちゃん",
			"あんたのせいよ！",
			"声が聞こえて",
			"ずっとずっと",
			"一緒にいようね",
			"手がかりを求めて",
			"三角関係！？キャンペーンチュートリアル",
			"三角関係！？隠し宝箱チュートリアル",
			"猛獣襲来！",
			"猛獣討伐！",
			"ワープ失敗…？",
			"誰かのおとしもの",
			"プラフタの正体って？",
			"目覚めたプラフタ",
			"第一発見者",
			"一刻も早く",
			"すれ違うふたり",
			"つながる点",
			"つかまえた！",
			"ここは異世界？",
			"再会",
			"思い出しました",
			"次は自分の手で",
			"ソフィーコラボ（昼夜機能）チュートリアル",
			"バグチェック3",
			"真冬の来訪者",
			"歌う聖花",
			"真冬の正装？",
			"プラフタと錬金術士たち",
			"あっちとこっちの幼馴染",
			"ロロナダウン！？",
			"私が代わりに",
			"拾う騎士あれば贈るプラフタあり",
			"幸せを運ぶプラフタ",
			"幽霊と人形と人間と",
			"凍りつく体",
			"ぬくもりが満ちる街",
			"ダメージボーナスマス＆スキル遮断マスチュートリアル",
			"アールズの危機！？",
			"チームメルル、出動！",
			"二人の王",
			"アーランド補給部隊！",
			"みんな落ち着いて！",
			"守るべきもの",
			"迫る危機",
			"負けない心",
			"アールズの英雄",
			"呪われた宝箱！？",
			"イタズラ者の精霊たちをこらしめろ！",
			"未来に帰ってきて！",
			"未来からの依頼",
			"売れ残り",
			"姉妹喧嘩",
			"姉の心妹知らず？",
			"剛鉄鉱の依頼",
			"フィリーの決意",
			"助けてお姉ちゃん！",
			"心配だから",
			"似たもの姉妹",
			"仲良し姉妹",
			"変わった依頼",
			"エスティさんのヒミツ？",
			"気にしませんから！",
			"言えないようなこと",
			"師匠として",
			"働く理由",
			"蘇った遺跡…！？",
			"遺跡の調査隊",
			"精霊出現！",
			"残された者",
			"新たな約束の始まり",
			"アーシャピンチ！",
			"アーシャ加入",
			"迷いの森",
			"見えない壁",
			"VSウォルフ！",
			"毒の花園",
			"果ててなお残る意志",
			"異世界で暮らすために",
			"薬の心得",
			"畑の不作を救おう！",
			"特製栄養剤を作ったよ！",
			"凶報",
			"垣間見た『黄昏』",
			"誰も成し遂げたことがないことを",
			"大地を癒す薬士",
			"乙女たちの戦い",
			"ダイエット薬完成！",
			"アーシャ、有罪！",
			"騎士見習いの刑！",
			"素敵な風習",
			"似たもの同士？",
			"息を合わせて",
			"気持ちのこもったチョコ",
			"トトリ先生の植物講座",
			"旅に出た理由",
			"感謝を込めたチョコ",
			"乙女のお買いもの",
			"馴染めるのかな…？",
			"友情のしるしのチョコ",
			"想いを伝えるチョコ",
			"復刻：チョコの依頼",
			"復刻：依頼の意味は",
			"復刻：クーデリアと過ごす一日",
			"復刻：イクセルと過ごす一日",
			"復刻：ステルクと過ごす一日",
			"復刻：リオネラと過ごす一日",
			"緊急クエストチュートリアル（経験値）",
			"緊急クエストチュートリアル（攻防の力）",
			"緊急クエストチュートリアル（鋭さが増す）",
			"大怪獣襲来！",
			"大怪獣討伐！",
			"ダミー：大怪獣襲来！",
			"強くなる石採掘場チュートリアル",
			"至高の食材を求めて！",
			"飢えた獣たち！？",
			"ふたりのシャリー",
			"おにく！おさかな！",
			"絶品のお肉？",
			"生きるということ",
			"湖を荒らす者たち",
			"釣り勝負！",
			"においにつられて…",
			"こんな風に",
			"シャリーコラボキャンペーンチュートリアル",
			"募る感謝の想い",
			"サンライズケーキ店",
			"この三人なら",
			"永遠を誓った親友たちへ",
			"ケーキ盗難事件！",
			"彼らの事情",
			"支えてくれた大人たちへ",
			"ロマンと真理の錬金術",
			"白と言ったら白になる",
			"ともに歩んだ仲間たちへ",
			"ダミー1：募る感謝の想い",
			"ダミー2：募る感謝の想い",
			"ダミー3：募る感謝の想い",
			"復刻：お世話になった人々に",
			"復刻：ケーキのレシピ",
			"復刻：トトリと過ごす一日",
			"復刻：エスティと過ごす一日",
			"復刻：ジオと過ごす一日",
			"復刻：タントリスと過ごす一日",
			"ソフィーの受難",
			"幸せの石を求めて！",
			"続・ソフィーの受難",
			"伝染する不運！？",
			"犯人みっけ！",
			"新たな犠牲者",
			"不運　VS　強運",
			"助け合えば",
			"もっと前向きに！",
			"【木曜】曜日クエストチュートリアル（超級）（未視聴）",
			"【木曜】曜日クエストチュートリアル（超級）（視聴済）",
			"【金曜】曜日クエストチュートリアル（超級）（視聴済）",
			"スキル耐性モンスターチュートリアル（汎用）",
			"叫ぶもの",
			"マンドラゴラを討伐せよ！",
			"BUCチェック：メインキャラ①",
			"BUCチェック：メインキャラ②",
			"BUCチェック：サブキャラ",
			"討伐依頼チュートリアル（生成なし・スキル耐性あり）",
			"凶悪なモンスターを求めて",
			"ギゼラとミミがやってきた",
			"テーナイトスカルから逃げろ！",
			"敗走テーナイトスカル",
			"武器にふさわしい力",
			"討伐協力要請",
			"VSテーナイトスカル！",
			"母と親友と",
			"伝説となった者たち",
			"スキル耐性モンスターチュートリアル（CP用）",
			"おしゃれ強化週間！",
			"おしゃれなものって…",
			"教えてタントさん！",
			"悩めるくーちゃん",
			"採寸！",
			"おしゃれの錬金術士",
			"ロロナ杯チュートリアル",
			"謎の日食！？",
			"マスク・ド・Gからの依頼",
			"たくさんの厄介ごと",
			"不思議な現象といえば！",
			"VS常夜のぷに王",
			"光と闇を司る者",
			"光輝のぷに王を助けよう！",
			"VS光輝のぷに王",
			"奪われた光",
			"盗賊の遺跡へ",
			"VS武装盗賊団",
			"光の在りかた",
			"昼夜機能チュートリアル",
			"むかしむかし、あるところに…",
			"錬金術士とガラスの腕輪",
			"リオネラとロロナ姫",
			"十二時の鐘",
			"腕輪の持ち主を探しに",
			"ロロナ姫の危機！？",
			"筋書きのない物語",
			"三人のお供",
			"悪の錬金術士退治！",
			"めでたしめでたし！",
			"カーテンコール",
			"ロロナ杯第2シリーズチュートリアル",
			"ロロナ杯第4シリーズチュートリアル",
			"パイが逃げちゃった！？",
			"パイを追いかけて…",
			"暴走パイを止めろ！",
			"パイの願い",
			"おいしくなあれ！",
			"とびきりの愛をこめて",
			"素材の声を聞きたいな",
			"でっきたー！　伝心薬！",
			"声に耳を傾けて",
			"商品を取り戻したよ！",
			"ただひとつ届く声",
			"お寝坊さんの憂鬱",
			"その夢、一緒に叶えよう！",
			"広い世界への旅立ち",
			"キラキラした世界",
			"いつか届くようになるまで",
			"HP回復、MP回復マスチュートリアル（ソフィー参戦CP）",
			"長いつきあい",
			"国の未来のために",
			"自分のやりたい錬金術",
			"アーランドに迫る危機",
			"ほむんくるすのつくりかた？",
			"天才の精製術",
			"結婚の未来へ",
			"モテ薬を作るには…？",
			"エスティの魅力",
			"モテ薬を作ろう！",
			"街に集まるモンスターたち",
			"モンスターにモテモテ",
			"男らしい！？",
			"美肌化粧水を作ろう！",
			"輝ける未来へ",
			"トトリ杯チュートリアル",
			"再行動マス（一回のみ）チュートリアル",
			"ハゲル失踪！？",
			"残されたレシピ",
			"ハゲルを探せ！",
			"目撃情報",
			"危険な森の中へ",
			"森のヌシ！？",
			"大切なもののため",
			"大事な帽子",
			"みんなの水着が盗まれた！？",
			"現場検証",
			"イクセルのアリバイ",
			"タントリスのアリバイ",
			"ステルクのアリバイ",
			"ジオのアリバイ",
			"追及メリオダス！",
			"メリオダスの証言",
			"本質を見抜け！",
			"追及未来のアストリッド！",
			"明かされる真実",
			"天才の成せる業",
			"メモリアルキャンペーン（裏クエ）チュートリアル",
			"ダメージカットマスチュートリアル",
			"失われた素材を求めて",
			"親愛のかけら",
			"はりきりトトリ",
			"寂しがりや",
			"ぷに大発生！？",
			"分かたれた二人",
			"絶対に渡さない",
			"わたしの大切な人",
			"不器用さんの御心に",
			"メルル杯チュートリアル",
			"トトリのマスターピースキャンペーンチュートリアル",
			"時間が止まっちゃった！",
			"うさぷにを捕まえろ！",
			"プラフタ豹変！？",
			"森の女王様って？",
			"時間を止めた理由",
			"気のせいじゃない！",
			"先輩の目利き",
			"騎士の役目",
			"守りたいもの",
			"思い出のパイ",
			"声が聞こえる",
			"パイを作ろう",
			"大事な思い出",
			"メルル杯第2シリーズチュートリアル",
			"ソフィーの不思議な大討伐キャンペーンチュートリアル",
			"超巨大パイを作る！？",
			"錬金術士大集合作戦！",
			"仕切りやくーちゃん",
			"パイの素材班のようす",
			"釜作り班のようす",
			"差し入れ！",
			"ナイスタイミング",
			"最後の素材",
			"ぐるぐるーふふふーん",
			"力を合わせて",
			"メモリアルキャンペーン2（裏クエ）チュートリアル",
			"リオネラの悩み",
			"二人の人形劇  ",
			"人手が足りない！",
			"働くプラフタ",
			"お人形さん呼び禁止！",
			"良い人なのですね",
			"ツンデレってなに？",
			"本に囲まれて…",
			"本の世界の案内人",
			"失われたページ",
			"本同士の秘密",
			"ページを取り戻せ！",
			"本領発揮じゃ！",
			"プラフタの本心",
			"ありのままで",
			"プラフタ参戦キャンペーンチュートリアル",
			"世紀の大発見！？",
			"作ってみよう！",
			"杖の導くままに",
			"不思議な壁画",
			"洞窟の番人",
			"王の帰還！？",
			"人と魔物の国",
			"資材を集めよう！",
			"侵入者を撃退せよ！",
			"一歩ずつでも",
			"メルルのマスターピースキャンペーンチュートリアル",
			"壁画に描かれたレシピ",
			"2周年大感謝祭！",
			"2周年大感謝祭　第2弾！",
			"2周年大感謝祭　第3弾！",
			"2周年大感謝祭　第4弾！",
			"全員集合！？",
			"腹ごしらえ！",
			"怒れる錬金術士たち",
			"仲間割れ…？",
			"二人一組！",
			"ロロナ＆未来のエスティの場合",
			"エスティ＆ミミの場合",
			"トトリ＆おばロロナの場合",
			"メルル＆おさロロナの場合",
			"全員集合！！",
			"仲直りのしるし",
			"2周年大感謝祭　第5弾！",
			"止まらない侵攻",
			"パートナーキャラチュートリアル",
			"旅の錬金術士",
			"忙しいワケ",
			"フィリスの能力",
			"アトリエ、持ってきました！",
			"アーランドへようこそ！",
			"謎の声",
			"湖に潜る方法って？",
			"お姉ちゃん、どうしてるかな",
			"アーランド造船部隊！",
			"いざ、水中の旅へ！",
			"湖の底で大ピンチ！？",
			"声の正体",
			"外の世界へ",
			"フィリスコラボ中編開始",
			"フィリスコラボ後編開始",
			"フィリス杯第4シリーズ開始",
			"聖夜の贈り物",
			"聖夜の過ごし方",
			"騎士イクセル、見参！",
			"料理人ステルク！？",
			"リオネラたちのおもてなし",
			"敏腕受付嬢クーデリア",
			"国王タントリスの命令",
			"そのころ、アトリエでは…",
			"旅人ジオの助言",
			"こっちのエスティさん",
			"アーシャの薬屋さん",
			"マリーの工房にて",
			"いざ、魔王討伐へ！",
			"ソフィーとの戦い",
			"プラフタの秘密",
			"魔王アストリッド",
			"そして、アトリエへ…",
			"状態異常無効モンスターチュートリアル",
			"あけましておめでとう！",
			"騎士イクセル、見参！（クエスト開始時用）",
			"ミミのお願い",
			"親友杯チュートリアル",
			"ケイナのお願い",
			"親友杯チュートリアル（第3シリーズ）",
			"ロロナ覚醒…？",
			"相談しよう！",
			"愛され体質",
			"若返りパイ？",
			"これで元通り…？",
			"一人で頑張るなよ",
			"ロロナ覚醒！",
			"素直じゃないやつ",
			"一件落着…？",
			"ロロナ覚醒キャンペーンチュートリアル",
			"三角関係お詫び用01",
			"三角関係お詫び用02",
			"三角関係お詫び用03",
			"三角関係お詫び用04",
			"三角関係お詫び用05",
			"三角関係お詫び用06",
			"三角関係お詫び用07",
			"三角関係お詫び用08",
			"三角関係お詫び用09",
			"三角関係お詫び用10",
			"手作りチョコ大作戦！",
			"渡す相手って…",
			"やっぱりツンデレですね",
			"チョコレート準備完了！",
			"愛されてる証拠",
			"そういうものよ",
			"まごころこめて",
			"師匠の助言",
			"手がかりを求めて",
			"現れたタントリス",
			"みんなと一緒に",
			"森の奥地へ",
			"薬を作ろう",
			"薬が出来たよ！",
			"夢のおはなし",
			"目覚めたロロナ",
			"課題12・結果発表",
			"さよならアストリッド",
			"新たなライバル！？",
			"メイン最終クエスト（種族なし）チュートリアル",
			"動物と話せる杖！？",
			"助けてあげる！",
			"ハトに詳しいステルクさん",
			"痛みを知るために",
			"飛べない理由",
			"続・ハトに詳しいステルクさん",
			"再び空へ",
			"飛ぶのってどんな感じ？",
			"何もしないのは嫌！",
			"森の仲間たち",
			"見つけた！",
			"ハトの恩返し",
			"言葉は分からなくても",
			"ソフィーのマスターピースキャンペーンチュートリアル",
			"ケーキを取り戻せ！",
			"未来を見せる指輪！？",
			"予知夢ふたたび？",
			"あの爆発をもう一度",
			"あわてんぼうのロロナ先生",
			"トトリ先生はお見通し",
			"メルルの危機！",
			"いそげ！",
			"ちむちゃんズ出動！",
			"メルルの危機…？",
			"良いことばかりじゃ",
			"もったいないよね",
			"トトリ覚醒キャンペーンチュートリアル",
			"花見をしよう！",
			"森の異変",
			"料理と言えば…",
			"人手が足りない！",
			"嫌な気分？",
			"脚本家プラフタ",
			"最後の仕事",
			"枯れ木に花を咲かせましょう",
			"宴もたけなわ",
			"超メモリアルキャンペーン（裏クエ）チュートリアル",
			"ウィルベルのお願い",
			"精霊結晶の力",
			"ゴールデンウィーク杯",
			"20周年エスカ＆ロジー編　開始",
			"恐ろしき災い…！？",
			"エスカ＆ロジー登場！",
			"二つの錬金術",
			"ロジーさんとロジーさん",
			"ロジーの戦い",
			"20周年エスカ＆ロジー編05.5",
			"ふたりの関係",
			"黄昏の錬金術士たち",
			"お掃除大好きロジーさん",
			"ロジーの錬金術",
			"リベンジ！",
			"マスク・ド・Gのお願い",
			"20周年マリー編　前編開始",
			"マリー登場！",
			"「賢者の石」って？",
			"錬金術の学校",
			"ものは言いよう",
			"素材を護るもの",
			"退いてもらおう！",
			"20周年マリー編　後編開始",
			"作戦会議！",
			"地方の爆弾あれこれ",
			"価値観の違い？",
			"今度こそ退いてもらおう！",
			"爆弾サイコー！",
			"気合いだ！",
			"マリーのお願い",
		};
		
		public bool bStep
		{
			// Exposes m_bStep, which Load also sets; changing it mid-event affects the next
			// UpdateScript and NextStep calls.
			get { return m_bStep; }
			set { m_bStep = value; }
		}
		
		public bool bGallery
		{
			// Gallery mode skips lines whose WindowType is 16 and leaves the saved gender setting
			// untouched on HOME lines.
			get { return m_bGallery; }
			set { m_bGallery = value; }
		}

		public static int EventID
		{
			// Static, so it is shared by every instance; Load writes it and DownloadAndCacheEvent
			// reads it to build the asset name.
			get { return m_sEventID; }
			set { m_sEventID = value; }
		}
		
		public void SetQuest(CQuest questScene)
		{
			// Must be called before the script reaches a QUEST_WINDOW line, otherwise that line
			// asserts and is passed over.
			m_QuestScene = questScene;
		}
		
		// スクリプトが動作中か
		public bool IsActive()
		{
			// True from Load until Exit, or until Update finds no script data.
			return m_bValid;
		}
		
		// 開始したか
		public bool IsStartScript()
		{
			return ( m_InitPhase == INIT_PHASE.COMPLETE ) ? true : false;
		}
		
		// 終わったか
		public bool IsEndScript()
		{
			// Becomes true after the last line, after a SetStep beyond the list, or after the skip
			// button; the owner is expected to check this and call Exit.
			return ( m_CurrentData.State == STATE.END ) ? true : false;
		}
	
		// スクリプトを動作させる
		public bool Load( int ID, bool bStep, bool[] bAppearCharacter, int[] fixedCharacterIDtbl )
		{
			// The ID must be stored before the download starts because the coroutine reads
			// m_sEventID to choose the asset name; m_bValid turns Update on from the next frame.
			m_sEventID = ID;
			m_bStep = bStep;
			m_bValid = true;
			m_FixedCharacterIDTbl = fixedCharacterIDtbl;

			// Dispose sets m_Bundle to null, so after an Exit the next Load downloads and reads
			// the script again; otherwise init starts straight at BUC_LOAD.
			if( m_Bundle == null )
			{
				// ダウンロード
				m_LoadEnumerator = DownloadAndCacheEvent( string.Empty );
				m_InitPhase = INIT_PHASE.EVENT_LOAD;
			}
			else
			{
				// ダウンロード済み
				m_InitPhase = INIT_PHASE.BUC_LOAD;
			}
			
			// Portrait coroutines start here and PreInit resets counters and UI, both before the
			// first Update so InitPhase finds the load flags and UI objects ready.
			LoadBUC( bAppearCharacter );
			PreInit();
			return ( true );
		}

		public void EndScript()
		{
			// Update's END case does nothing, so the scene freezes on its last frame until the
			// owner calls Exit.
			m_CurrentData.State = STATE.END;
		}

		// 終わったスクリプトを破棄する
		public void Exit()
		{
			// Resets flags and timers so a later Load starts from a clean state, then hides the UI
			// and releases resources.
			m_bValid = false;
			m_InitPhase = INIT_PHASE.START;
			m_Timer = 0.0f;
			m_bBranch = false;
			m_SelectNo = 0;
			m_bFirstBgStill = false;
			
			// Hides every UI slot, including backgrounds and portraits, so nothing from this event
			// stays on screen.
			for ( int i = 0; i < 20; ++i )
				m_ObjectUI[i].SetActive(false);
			
			if( m_UIEvent != null )
			{
				// The UI parts are destroyed rather than just hidden; PreInit recreates them on
				// the next Load.
				m_UIEvent.DestroyUIParts();
				m_UIEvent = null;
			}
	
			if( m_EffHandle != null )
			{
				CSingleton<CEffectManager>.Instance.DestroyEffect( m_EffHandle );
				m_EffHandle = null;
			}
			
			// Frees portrait textures and bundles before the screen mask is switched off.
			Dispose();
			
			CUIScreenMask.SetActive( false );
		}

		public void Update()
		{
			// Nothing runs while no event is loaded.
			if( m_bValid == false ) { return; }
			if( InitPhase() ) { return; }

			if( m_Data == null ) 
			{
				// Reached when the downloaded asset was not script data; the event is stopped and
				// marked ended so the owner can clean up.
				Global.Assert( false, "イベントデータが存在しません！データを確認してください" );
				
				m_bValid = false;
				EndScript();
				return;
			}

			// Slide and fade animations advance every frame regardless of script state, so a
			// portrait keeps sliding while, for example, a fade is awaited.
			Update_BUCAnime();
			UpdateFullNameAnime();
			UpdateLocationAnime();
			
			// While a background is loading, the script state machine pauses for the frame.
			if( Update_AssetBundleLoad() ) { return; }

			// メインステート
			switch( m_CurrentData.State )
			{
				// A line with a message waits here for a tap; UpdateScript advances without a tap
				// when the text is empty.
				case STATE.NORMAL:
					UpdateScript();
					break;
				// Entered only from SetSpecialStill; the release of mouse button 0 plays the
				// message sound, hides the special still and arrow, and moves on.
				case STATE.WAIT_TOUCH:
					if ( Input.GetMouseButtonUp( 0 ) == true )
					{
						CSoundManager.Instance.PlaySE( SE_ID.MESSAGE );
						ResetDisp();
						SetNextScript();
					}
					break;
				// Entered from a WAIT line; UpdateWait compares Time.time with the stored end
				// time.
				case STATE.WAIT_FRAME:
					UpdateWait();
					break;
				// Left only through a choice button click: UIEventOnClick calls SelectChoice,
				// which runs the chosen branch's line.
				case STATE.WAIT_SELECT:
					break;
				// Fades started by FADE_IN, FADE_OUT or still lines finish before the next line
				// runs.
				case STATE.WAIT_FADE:
					if ( CFade.Instance.IsFade() == false )
					{
						SetNextScript();
					}
					break;
				// Waits until all three portrait slots have stopped sliding.
				case STATE.WAIT_BUC_ANM:
					UpdateWaitBUCAnime();
					break;
				// A tap cuts the location display short; otherwise the script continues once
				// UpdateLocationAnime has cleared it.
				case STATE.LOCATION_ANM:
					if ( Input.GetMouseButtonUp( 0 ) == true || m_LocationAnime == ALPHA_ANIME.NONE ) 
					{
						SetNextScript();
					}
					break;
				// Waits for the quest information panel to close, then turns off the extra skip
				// block that SetQuestWindow set.
				case STATE.WAIT_QUEST_WINDOW:
					if ( m_QuestScene != null ) 
					{
						if ( m_QuestScene.IsPanelInformationOpening() == false )
						{
							m_UIEvent.SetExtraDisableSkip( false );
							SetNextScript();
						}
					} 
					else 
					{
						// Without a quest scene there is no panel to wait for, so the skip block
						// is lifted and the script continues.
						Global.Assert( false, "CQuestの参照がありません！" );
						
						m_UIEvent.SetExtraDisableSkip( false );
						SetNextScript();
					}
					break;
				// Only NextStep or SetStep can leave this state.
				case STATE.STEP_WAIT:
					// NextStep()でのみ遷移する。
					break;
				// A Param_1 of 1 means an immediate switch, so the still loads without waiting;
				// otherwise the fade to black started by SetScript must finish first.
				case STATE.STILL_FADE_OUT:
					if ( CFade.Instance.IsFade() == false || 
						m_Data.list[m_Counter].Param_1 == 1 ) 
					{
						// The still load is asynchronous; the next state polls the loader.
						CUIEventStillLoader.Load( m_Data.list[m_Counter].Param_0 );
						m_CurrentData.State = STATE.STIlL_LOAD;
					}
					break;
				// After loading, the still is shown and either the script continues at once
				// (Param_1 is 1) or the screen fades back in from black over 0.3 seconds.
				case STATE.STIlL_LOAD:
					if ( CUIEventStillLoader.IsLoading() == false )
					{
						SetEventStill( m_Data.list[m_Counter].Param_0 );
						if ( m_Data.list[m_Counter].Param_1 == 1 ) 
						{
							SetNextScript();
						}
						else
						{
							CFade.Instance.StartFade( Color.black, true, 0.3f );
						
							m_CurrentData.State = STATE.STILL_FADE_IN;
						}
					}
					break;
				case STATE.STILL_FADE_IN:
					if ( CFade.Instance.IsFade() == false )
					{
						// The still is now visible, so the script moves on.
						SetNextScript();
					}
					break;
				case STATE.END:
					// Stays here until the owner calls Exit.
					break;
			}
		}
		
		// 背景などの読み込みができたかチェック。更新の必要があるなら処理を行う。
		// 戻り値：背景などが読み込み中ならtrue
		private bool Update_AssetBundleLoad() 
		{
			// 非同期処理完了チェック
			if ( CUIEventBgLoader.IsLoading() == true ) {
				// Remembers that a load was seen so the finish step below runs once when the
				// loader becomes idle.
				m_bLoadAssetBundleBG = true;
				return true;
			}
			
			// If Load Complete
			// 背景設定
			if ( m_bLoadAssetBundleBG ) {
				// Full-screen backgrounds use slot 1 and others slot 0, matching what SetBG
				// switched on.
				int objNo = IsFullScreenBG( (int)m_CurrentData.BgID )? 1 : 0;
				CSingleton<CUIEventBGManager>.Instance.SetupTexture( m_ObjectUI[objNo].GetComponent<UITexture>() , (int)m_CurrentData.BgID );
				// 場所
				CEventMessageData.Param Param = m_Data.list[m_Counter];
				// m_Counter still points at the BACKGROUND line that started the load, so its
				// Param_1 decides the follow-up: 1 starts the location plate, which also switches
				// the state to LOCATION_ANM, and 2 shows only the screen bars.
				if ( Param.Param_1 == 0x01 ) {
					SetLocation( Param.Param_0 );
				} else if ( Param.Param_1 == 0x02 ) {
					m_ObjectUI[11].SetActive( true );
				}
				// Cleared so the texture is set only once per load.
				m_bLoadAssetBundleBG = false;
			}
			
			// False lets Update run the script state machine this frame.
			return false;
		}

		// 停止中か
		public bool IsStepWait()
		{
			// True while a step-mode event is parked and waiting for NextStep.
			if ( m_CurrentData.State == STATE.STEP_WAIT ) 
				return ( true );
			return ( false );
		}
		
		public void NextStep()
		{
			// Stepping is refused with an assert for events loaded without step mode.
			if( ! bStep )
			{
				Global.Assert( false, "Error!! ステップ実行イベントではないイベントでステップ実行を行おうとしました" );
				return;
			}
			// Advances exactly one line whatever the current state is, as long as the event is
			// still valid.
			if( m_bValid == true )
				SetNextScript();
		}
		
		public void SetStep( int lineNo )
		{
			// ステップ実行ではないイベント、またはステップ実行をまだしていないイベントでは行指定できない
			if( ! bStep )
			{
				Global.Assert( false, "Error!! 行指定実行はステップ実行イベントで無いと行えません" );
				return;
			}
			
			// The assert only reports; the range check below still decides what happens.
			Global.Assert( 0 <= lineNo && lineNo < m_Data.list.Count, "スクリプトの指定行が不正です" );
			
			// Jumps straight to any line; SetScript runs it without running the lines in between,
			// so earlier setup such as backgrounds or portraits from skipped lines is not applied.
			m_Counter = lineNo;
			
			// Out of range ends the event; with 10 lines, lineNo 10 resets the counter to 0 and
			// sets END.
			if( m_Counter < 0 || (int)m_Data.list.Count <= m_Counter )
			{
				m_Counter = 0;
				EndScript();
				return;
			}
			
			SetScript( m_Counter );
		}

		// 全体の表示切り替え
		public void SetAllDisp( bool bDisp )
		{
			// Hides or shows the whole event UI root together with the screen mask.
			m_PrefubEventUI.SetActive( bDisp );
			CUIScreenMask.SetActive( bDisp );
		}

		// 矢印以外を消す
		public void SetHideNotArrow()
		{
			// Hides every UI slot except 15, the arrow, and drops the mask, leaving only the
			// pointer over the game screen.
			for( int i = 0; i < 20; ++i )
			{
				if( i == 15 )
					continue;
				
				m_ObjectUI[i].SetActive( false );
			}
			CUIScreenMask.SetActive( false );
		}

		// 矢印を消す
		public void HideArrow()
		{
			// Hides only the arrow slot.
			m_ObjectUI[15].SetActive( false );
		}

		// チュートリアルを飛ばす
		public static void SetTutorialSkip()
		{
			// Marks event flags 0 through 55, 56 flags in all, as already seen.
			for( int i = 0; i <= 55; ++i )
			{
				CGameData.GetEventData().SetFlag( i, true );
			}
			// Writes 240 into event value slot 3.
			CGameData.GetEventData().SetValue( 3, 240 );
			
			// Quests 100 to 104 become cleared, quest 105 is unlocked and area 2 is unlocked, so
			// play resumes past those quests.
			for( int questID = 100; questID <= 104; ++questID )
			{
				CGameData.GetQuestData( questID ).SetClearRank( DefsFixEnum.E_FIX_DEFS_QUEST_CLEAR_RANK.CLEARED );
			}
			CGameData.GetQuestData( 105 ).SetClearRank( DefsFixEnum.E_FIX_DEFS_QUEST_CLEAR_RANK.UNLOCKED );
			CGameData.GetAreaData( 2 ).SetState( DefsFixEnum.E_FIX_DEFS_AREA_STATE.UNLOCKED );
		}

		// イベントが発生済みか
		public static bool IsOccurrence( int eventID )
		{
			// Reads the saved "seen" flag for an event number.
			return CGameData.GetEventData().GetFlag( eventID );
		}

		public static bool IsOccurrence( ID eventID )
		{
			// Same check taking the enum form of the event ID.
			return CGameData.GetEventData().GetFlag( (int)eventID );
		}

		// イベント名を返す
		public static string GetEventName( ID eventID )
		{
			// Accepts only IDs 0 to 1230; anything else asserts and returns null.
			if( (int)eventID < 0 || 1231 <= (int)eventID )
			{
				Global.Assert( false, "イベント番号が不正です" );
				return ( null );
			}
			return ( m_EventName[(int)eventID] );
		}

		// 初期化
		private void Awake()
		{
			// Runs when the component is created, so the UI slots exist before any Load.
			Init();
		}
		
		// 初期化
		private void Init()
		{
			// Without the anchor the method stops early and leaves m_ObjectUI empty; PreInit later
			// looks the objects up again by name.
			GameObject obj = GameObject.Find("Camera/Anchor");
			if ( obj == null ) {
				Debug.LogWarning( "Panelが見つかりません。UIRoot(2d)のPrefubをシーンに追加してください" );
				return;
			}
			m_Panel = obj.transform.Find("Panel").GetComponent<UIPanel>();
			
			// The prefab is instantiated only once per scene and placed at the panel origin with
			// identity rotation and unit scale, so it lines up with the UI root.
			if ( null == GameObject.Find( "EventUI" ) )
			{
				m_PrefubEventUI = (GameObject)Instantiate( m_SourcePrefub );
				m_PrefubEventUI.transform.parent = m_Panel.transform;
				m_PrefubEventUI.transform.localPosition = Vector3.zero;
				m_PrefubEventUI.transform.localRotation = Quaternion.identity;
				m_PrefubEventUI.transform.localScale = Vector3.one;
			}
			
			// ウィンドウ
			for ( int i = 0; i < 20; ++i )
			{
				// Each slot is found by the name at the same index of m_strObjectName and hidden;
				// a missing name only logs a warning with its index.
				m_ObjectUI[i] = GameObject.Find( m_strObjectName[i] );
				if ( m_ObjectUI[i] != null )
					m_ObjectUI[i].SetActive(false);
				else
					Debug.LogWarning( "オブジェクトがありません" + i );
			}

			m_Counter = 0;
			// The counter and current data start cleared before any Load.
			m_CurrentData.Clear();
		}

		// 前初期化
		private void PreInit()
		{
			// Every value the previous event may have changed is reset before the new script's
			// first line.
			m_Counter = 0;
			m_CurrentData.Clear();
			m_Timer = 0.0f;
			m_bBranch = false;
			m_SelectNo = 0;
			m_bFirstBgStill = false;
			
			for ( int i = 0; i < 20; ++i )
			{
				// Fills any slot that Init could not find, then hides it.
				if ( m_ObjectUI[i] == null )
					m_ObjectUI[i] = GameObject.Find( m_strObjectName[i] );
				m_ObjectUI[i].SetActive( false );
			}
			
			// 画角に合わせて横幅を調整
			float magnificationWidth = Global.MagnificationToStandardClamp();
			float uiBGPlaneWidth = (float)Global.ScreenSize.x * magnificationWidth;
			m_ObjectUI[2].GetComponent<UISprite>().width = (int)uiBGPlaneWidth;
			m_ObjectUI[11].transform.FindChild("top").GetComponent<UISprite>().width = (int)uiBGPlaneWidth;
			m_ObjectUI[11].transform.FindChild("bottom").GetComponent<UISprite>().width = (int)uiBGPlaneWidth;
			
			// 雛形作成
			if ( m_UIEvent == null ) 
			{
				// The UI parts exist only once per event; their click callback is how the skip
				// button and choice buttons reach this class.
				m_UIEvent = CSingleton<CUIManager>.Instance.CreateUIParts( CUIManager.UI_PARTS_ID.EVENT ) as CUIEvent;
				m_UIEvent.callbackOnClickFunc = this.UIEventOnClick;
				
				if ( m_bStep ) 
				{
					// Step mode turns off the skip button so the event cannot end while it is
					// being stepped.
					m_UIEvent.SetSkip( false );
				}
			}
			
			
			// The window must be set to NORMAL first because SetName does nothing unless window 2
			// is active, and GetActiveTextMessage picks its label by window type.
			SetMessageWindow( WINDOW_TYPE.NORMAL );
			SetName( "", SPECIAL.NAME_HIDE );
			GameObject objName = m_ObjectUI[2].transform.FindChild( "BaseName" ).gameObject;
			Global.Assert( objName != null );
			// Hides the name plate directly, which also covers the case where SetName returned
			// early.
			objName.SetActive( false );
			GetActiveTextMessage().text = "";

			for ( int i = 0; i < 3; ++i )
			{
				// All three portrait slots start facing the default direction.
				m_bCharacterFlip[i] = false;
			}
			
			// Both background and still loaders are reset before FirstLoadBG may start a load.
			CUIEventBgLoader.Initialize();
			CUIEventStillLoader.Initialize();
		}
		
		// 初期化フェーズ
		private bool InitPhase()
		{
			switch( m_InitPhase )
			{
				case INIT_PHASE.START:
					break;
					
				// Advances the download by one step each frame; the phase moves on when the
				// enumerator finishes.
				case INIT_PHASE.EVENT_LOAD:
					if( m_LoadEnumerator.MoveNext() == false )
						m_InitPhase = INIT_PHASE.BUC_LOAD;
					break;
					
				case INIT_PHASE.BUC_LOAD:
					// Any portrait bundle still downloading keeps the whole init waiting.
					for( int i=0; i < m_bLoadBUC.Length; ++i )
					{
						if( m_bLoadBUC[i] == false )
							return ( true );
					}
					m_InitPhase = INIT_PHASE.SMALL_BUC_LOAD;
					break;
					
				case INIT_PHASE.SMALL_BUC_LOAD:
					// Waits while the small portrait loader reports it is still busy.
					if( CUICharacterStlLoader.Load() )
						return ( true );
					
					if ( FirstLoadBG() ) 
					{
						m_InitPhase = m_bFirstBgStill ? INIT_PHASE.STILL_LOAD : INIT_PHASE.BG_LOAD;
					} 
					else
					{
						m_InitPhase = INIT_PHASE.SET_SCRIPT;
					}
					break;
					
				case INIT_PHASE.BG_LOAD:
					if( CUIEventBgLoader.IsLoading() == false )
					{
						// Exactly one of the plain or full-screen background slots is shown before
						// the texture is applied.
						bool bFull = IsFullScreenBG( (int)m_CurrentData.BgID );
						
						m_ObjectUI[0].SetActive( ! bFull );
						m_ObjectUI[1].SetActive( bFull );

						int objNo = bFull? 1 : 0;
						CSingleton<CUIEventBGManager>.Instance.SetupTexture( m_ObjectUI[objNo].GetComponent<UITexture>() , (int)m_CurrentData.BgID );
						m_InitPhase = INIT_PHASE.SET_SCRIPT;
					}
					break;
					
				case INIT_PHASE.STILL_LOAD:
					if ( CUIEventStillLoader.IsLoading() == false )
					{
						// Shows the still that FirstLoadBG started loading, using the number it
						// stored.
						SetEventStill( m_bEventStillNo );
						m_InitPhase = INIT_PHASE.SET_SCRIPT;
					}
					break;
					
				case INIT_PHASE.SET_SCRIPT:
					SetScript( 0 );
					CFade.Instance.StartFade( Color.black, true, 0.3f );
					m_InitPhase = INIT_PHASE.COMPLETE;
					return ( false );
					
				case INIT_PHASE.COMPLETE:
				default:
					// Covers COMPLETE and the initial NUM value.
					return ( false );
			}
			
			// The phases that break out of the switch keep Update waiting for this frame.
			return ( true );
		}

		//-----------------------------------------------------------------
		// 最初の描画を求める
		//-----------------------------------------------------------------
		private bool FirstLoadBG()
		{
			// With no script there is nothing to preload, so init goes straight to SET_SCRIPT.
			if( m_Data == null )
			{
				Global.Assert( false, "イベントデータがありません" );
				return ( false );
			}

			// Reset here so that if the scan finds a background this flag tells SetScript to skip
			// that line's reload.
			m_bSetFirstBG = false;
			
			// Scans for the first BACKGROUND or EVENT_STILL line; all other lines before it are
			// ignored here.
			for( int i = 0; i < m_Data.list.Count; i++ )
			{
				if( m_Data.list[i].Special == (byte)SPECIAL.BACKGROUND )
				{
					SetBG( m_Data.list[i].Param_0 );
					
					if ( m_Data.list[i].Param_1 == 0x01 )
					{
						m_ObjectUI[11].SetActive( true );
					}
					// Only numbers above 1 need an asynchronous load: 0 means no background and 1
					// a plain black one, so for example Param_0 = 1 returns false and init skips
					// BG_LOAD.
					return ( 1 < m_Data.list[i].Param_0 ) ? true : false;
				}
				else if( m_Data.list[i].Special == (byte)SPECIAL.EVENT_STILL )
				{
					// The scene opens on an event still, so SetScript later clears m_bFirstBgStill
					// instead of fading and loading it again.
					m_bFirstBgStill = true;
					m_bEventStillNo = m_Data.list[i].Param_0;
					m_bSetFirstBG = true;
					CUIEventStillLoader.Load( m_Data.list[i].Param_0 );
					
					return ( true );
				}
			}
			// No background or still anywhere in the script, so nothing is preloaded.
			return ( false );
		}
		
		// キャラBUC読み込み
		// 引数：bAppearCharacter：登場したキャラが目で分かる配列
		private void LoadBUC( bool[] bAppearCharacter )
		{
			// A fresh dictionary per Load, so keys from the previous event cannot clash with this
			// event's.
			m_DictionaryBUC = new Dictionary<string, Texture2D>();
			m_DictionaryBUC.Clear();

			// BUC毎の読み込みが完了しているかのフラグ
			if( m_bLoadBUC == null )
			{
				// Index 0 of the appearance array has no portrait, so slot i stands for character
				// i+1; the array is made only on the first Load and keeps that length afterwards.
				m_bLoadBUC = new bool[bAppearCharacter.Length - 1];
			}

			// 登場したキャラのみ読み込み
			bool[] bAppear = new bool[bAppearCharacter.Length];
			bAppearCharacter.CopyTo( (System.Array)bAppear, 0 );

			// Characters 9 and 10 are alternatives picked by the saved gender: if either appears,
			// only the matching one is loaded, for example male leaves 9 true and 10 false.
			if( bAppear[9] || bAppear[10] )
			{
				bool bMale = ( CGameData.GetEventData().GetHomSex() == DefsFixEnum.E_FIX_DEFS_SEX.MALE ) ? true : false;
				bAppear[9] = bMale;
				bAppear[10] = ! bMale;
			}
			
			// For character number i+1 this starts bundle number i; SetBUCTexture uses the same
			// offset, so character ID 12 reads bundle 11's textures.
			for( int i = 0; i < bAppearCharacter.Length - 1; ++i )
			{
				// Guards a shorter copy of the array, asserting and skipping that slot.
				if( bAppear.Length <= i+1 )
				{
					Global.Assert( false, "登場キャラデータが不正です。再コンバートしてください" );
					continue;
				}
				
				if( bAppear[i+1] == false )
				{
					// Characters absent from the event count as already loaded so BUC_LOAD does
					// not wait for them.
					m_bLoadBUC[i] = true;
					continue;
				}
				
				m_bLoadBUC[i] = false;
				
				Debug.Log( "登場するキャラスチル番号" + i );
				
				// Each appearing character downloads in its own coroutine; it sets m_bLoadBUC[i]
				// to true when done.
				StartCoroutine( "DownloadAndCacheBUC", i );
			}
		}
		
		private IEnumerator DownloadAndCacheEvent( string EventBundleURL )
		{
			// The first MoveNext sets the phase to EVENT_LOAD again, matching what Load set.
			m_InitPhase = INIT_PHASE.EVENT_LOAD;
			// Cache-backed loads cannot start until Unity's cache system is ready.
			while( !Caching.ready )
			{
				yield return null;
			}
			// The same version number goes into the URL query and the cache version, so a new
			// version downloads fresh data instead of reusing the cached copy.
			var version = CVersionData.GetCommonOffset () + CVersionData.GetCommonVersion( ASSET_BUNDLE_VERSION.EVENT_DATA_2 );
			var url = CAssetBundleURLManager.GetURL () + "/Event/EventData2.unity3d?version=" + version;
			// Retry loop: a download error logs the message and starts the download over on the
			// next pass.
			while( true )
			{
				using ( WWW tmp_www = WWW.LoadFromCacheOrDownload( url, version ) )
				{
					// Yields once per frame until the download finishes or reports an error.
					while( !tmp_www.isDone && string.IsNullOrEmpty( tmp_www.error ) )
					{
						yield return null;
					}
					if( !string.IsNullOrEmpty( tmp_www.error ) )
					{
						Debug.Log("WWWダウンロードにエラーがありました:" + tmp_www.error );	
						// The WWW object is disposed by the using block before the retry.
						continue;
					}
					m_Bundle = tmp_www.assetBundle;	
				}
				
				// The script asset is named "Event_" plus the event ID, for example ID 57 gives
				// "Event_57".
				string eventPath = "Event_";
				eventPath += m_sEventID.ToString();
				AssetBundleRequest request = m_Bundle.LoadAsync( eventPath, typeof(System.Object) );
				yield return request;
				
				m_EventAsset = request.asset;
				// Casts the asset to script data; an asset of another type leaves m_Data null and
				// Update then stops the event.
				if( m_EventAsset != null )
				{
					m_Data = m_EventAsset as CEventMessageData;
					m_bValid = true;
				}
				else
				{
					Debug.LogWarning( "イベントアセット読み込みに失敗しました。ID:" + m_sEventID + " Name:" );
				}
				
				// Unloading with false frees the bundle's data but keeps objects already loaded
				// from it, so m_Data stays usable.
				m_Bundle.Unload( false );
				
				Debug.Log("イベントロードが完了しました");
				break;
			}
		}
		
		private IEnumerator DownloadAndCacheBUC( int characterNo )
		{
			// Waits for the cache system, as the event download does.
			while( !Caching.ready )
			{
				yield return null;
			}
			AssetBundle assetBundle = null;
			// Each character has its own bundle version, so one character's portraits can update
			// without the others.
			var version = CVersionData.GetCommonOffset() + CVersionData.GetEventBUCVersion( characterNo );
			// Bundle names pad the number to four digits, for example 7 gives "BUC_0007.unity3d".
			var url = CAssetBundleURLManager.GetURL () + "Event/BUC/BUC_" + characterNo.ToString("0000") + ".unity3d?version=" + version;
			while( true )
			{
				using( WWW tmp_www = WWW.LoadFromCacheOrDownload( url, version ) )
				{
					while( !tmp_www.isDone && string.IsNullOrEmpty( tmp_www.error ) )
					{
						yield return null;
					}
					// A failed download is logged and retried indefinitely.
					if( !string.IsNullOrEmpty( tmp_www.error ) )
					{
						Debug.Log("WWWダウンロードにエラーがありました:" + tmp_www.error );	
						continue;
					}
					assetBundle = tmp_www.assetBundle;	
				}
				var fc = 0;
				// Reads all FACE_NUM faces, each as a colour texture plus an alpha texture, so one
				// character adds 48 dictionary entries.
				while( fc < FACE_NUM )
				{
					Texture2D tex_color = null;
					Texture2D tex_alpha = null;
					// Keys use two-digit numbers, such as "BUC_07_03color"; numbers of 100 and
					// above switch to three digits so the keys stay distinct.
					string strColor = "BUC_" + characterNo.ToString("00") + "_" + fc.ToString("00") + "color";
					string strAlpha = "BUC_" + characterNo.ToString("00") + "_" + fc.ToString("00") + "alpha";
					// ３桁対応
					if( 100 <= characterNo )
					{
						strColor = "BUC_" + characterNo.ToString("000") + "_" + fc.ToString("00") + "color";
						strAlpha = "BUC_" + characterNo.ToString("000") + "_" + fc.ToString("00") + "alpha";
					}

					tex_color = (Texture2D)assetBundle.Load( strColor );
					tex_alpha = (Texture2D)assetBundle.Load( strAlpha );

					// The keys must match the ones SetBUCTexture builds from characterID - 1 and
					// the face number.
					m_DictionaryBUC.Add( strColor, tex_color );
					m_DictionaryBUC.Add( strAlpha, tex_alpha );
					++fc;
				}
				
				// キャッシュに置いておくテクスチャがメモリ上に存在すると、GC対象にならない場合があるので、ここで一度アンロードしておく。
				assetBundle.Unload( false );
				
				// Only the bundle of whichever character finished last is kept here for Dispose to
				// unload.
				m_BUCBundle = assetBundle;
				// This index is the same i that LoadBUC cleared, which lets BUC_LOAD finish once
				// every character reports in.
				m_bLoadBUC[characterNo] = true;
				Debug.Log( "CharacterNo:" + characterNo + "のBUCロード完了しました" );
				break;
			}
		}
		
		// 後片付け
		private void Dispose()
		{
			// アセットバンドル解放
			CUIEventStillLoader.Terminate();
			// Both still and background loaders release their bundles first.
			CUIEventBgLoader.Terminate();

			if ( m_DictionaryBUC != null ) 
			{
				// キャッシュに置いてあるテクスチャがメモリ上に存在すると、GC対象にならない場合があるので、ここで一度アンロードしておく。
				foreach( KeyValuePair<string, Texture2D> pair in m_DictionaryBUC )
				{
					// Each portrait texture is unloaded individually because the dictionary still
					// refers to them.
					Texture2D tex = pair.Value;
					
					if( tex == null ) { continue; }
	
					Resources.UnloadAsset( tex );
					tex = null;
				}
				// The dictionary is emptied and dropped; the next Load builds a new one.
				m_DictionaryBUC.Clear();
				m_DictionaryBUC = null;
			}
			
			if( m_BUCBundle != null )
			{
				// Unloading with true also destroys objects loaded from the bundle.
				m_BUCBundle.Unload( true );
				m_BUCBundle = null;
			}
			
			if( m_Bundle != null )
			{
				m_Bundle.Unload( true );
				m_Bundle = null;
			}
		}
		
		// 後片付け
		private void OnDestroy()
		{
			// Releases the same resources when the component is destroyed without an Exit.
			Dispose();
		}
		
		//-----------------------------------------------------------------
		// 全部消す
		//-----------------------------------------------------------------
		private void ResetDispAll()
		{
			// Hides all twenty slots and the screen mask.
			for( int i = 0; i < 20; ++i )
			{
				m_ObjectUI[i].SetActive(false);
			}
			
			CUIScreenMask.SetActive(false);
		}
	
		//-----------------------------------------------------------------
		// スチルとBG以外を消す
		//-----------------------------------------------------------------
		private void ResetDisp_NotBG()
		{
			// Starts at 2 so both backgrounds stay, and skips 19, the wall shown with full-screen
			// backgrounds; the still's wall at 18 is hidden.
			for( int i = 2; i < 20 ; ++i )
			{
				if( i==19 )
					continue;
				
				m_ObjectUI[i].SetActive(false);
			}
			CUIScreenMask.SetActive(false);
		}
		
		//-----------------------------------------------------------------
		// スクリプト
		//-----------------------------------------------------------------
		private void UpdateScript()
		{
			// An empty message means the line only performs its command, such as playing a sound,
			// so it advances on the next frame without a tap.
			bool bActiveText = true;
			if( GetActiveTextMessage().text.Length <= 0 )
				bActiveText = false;
			
			/// 次の文章へ進める
			if ( Input.GetMouseButtonUp( 0 ) || ( !bActiveText ) )
			{
				// The message sound plays only when there was text to dismiss.
				if( bActiveText )
				{
					CSoundManager.Instance.PlaySE( SE_ID.MESSAGE );
				}
				if( !m_bStep )
				{
					SetNextScript();
				}
				else
				{
					// Step mode parks here instead of advancing; NextStep continues.
					m_CurrentData.State = STATE.STEP_WAIT;
				}
			}
		}

		// 待ち時間
		private void UpdateWait()
		{
			// m_Timer holds an absolute end time set by the WAIT line.
			if ( m_Timer < Time.time )
			{
				m_Timer = 0.0f;
				SetNextScript();
			}
		}

		// BUCアニメウェイト
		private void UpdateWaitBUCAnime()
		{
			// Any slot still sliding in or out keeps the script waiting.
			for( int i = 0; i < 3; ++i )
			{
				if( m_BUCAnime[i] != BUC_ANIME.NONE ) { return; }
			}
			SetNextScript();
		}
		
		// 次のスクリプトをセットする
		private void SetNextScript()
		{
			// A full-name plate being held starts its one-second fade-out as the script moves on,
			// so it fades over the following line.
			if( m_FullNameAnime == ALPHA_ANIME.DISP_WAIT )
			{
				m_FullNameAnime = ALPHA_ANIME.OUT;
				m_FullNameAnimeTime = Time.time;
			}
			// A location display still running is cut off at once.
			if( m_LocationAnime != ALPHA_ANIME.NONE )
			{
				ClearLocationAnime();
			}
			
			while( true )
			{
				++m_Counter;
				// Passing the last line ends the event and resets the counter to 0.
				if( m_Counter >= m_Data.list.Count )
				{
					m_Counter = 0;
					EndScript();
					return;
				}
				else if( m_bGallery )
				{
					// ギャラリーでは除外する
					if( m_Data.list[m_Counter].WindowType == 16 )
					{
						// Lines whose WindowType is 16 are skipped in gallery playback, and the
						// loop moves on to the next line.
						continue;
					}
				}
				SetScript( m_Counter );
				break;
			}
		}
		
		// 指定の状態でイベントを再生する
		private void SetScript( int No )
		{
			// Without script data no line can be run.
			if( m_Data == null ) { return; }
			CEventMessageData.Param Param = m_Data.list[No];

			// The arrow is cleared on every line; only an ARROW line turns it back on.
			m_ObjectUI[15].SetActive( false );
			
			switch ( (SPECIAL)Param.Special )
			{
				case SPECIAL.FULL_NAME:
					// Starts the full-name fade-in for the character number in Param_0.
					SetFullName( Param.Param_0 );
					break;

				case SPECIAL.BACKGROUND:
					bool bEnableSetNextScript = true;
					// The first BACKGROUND line only marks the flag, because FirstLoadBG already
					// set it; its location setting is still handled here.
					if ( m_bSetFirstBG == false ) 
					{
						m_bSetFirstBG = true;
					} 
					else 
					{
						// Later backgrounds start an asynchronous load; the location plate is then
						// shown by Update_AssetBundleLoad after the load, reading this same line.
						SetBG( Param.Param_0 );
						bEnableSetNextScript = false;
					}

					if ( bEnableSetNextScript ) 
					{
						// 場所
						if ( Param.Param_1 == 0x01 )
						{
							SetLocation( Param.Param_0 );
							// Returns early because SetLocation has set the state to LOCATION_ANM;
							// window and text setup for this line are skipped.
							return;
						} 
						else if ( Param.Param_1 == 0x02 )
						{
							// A Param_1 of 2 shows the screen bars without a location plate.
							m_ObjectUI[11].SetActive( true );
						}
					}
					break;

				case SPECIAL.OK:
					Debug.Log( "未実装" );
					return;
				
				case SPECIAL.YES_NO:
					Debug.Log( "未実装" );
					return;
				
				case SPECIAL.ARROW_U:
				case SPECIAL.ARROW_D:
				case SPECIAL.ARROW_R:
				case SPECIAL.ARROW_L:
					// Param_0 and Param_1 become the arrow's local X and Y.
					SetArrow( Param );
					break;
					
				case SPECIAL.PLAY_SE:
					// Param_0 is taken as a sound-effect ID.
					CSoundManager.Instance.PlaySE(( SE_ID )Param.Param_0 );
					break;

				case SPECIAL.STOP_SE:
					CSoundManager.Instance.StopAllSE();
					break;

				case SPECIAL.PLAY_BGM:
					// The new BGM fades in over 0.3 seconds.
					CSoundManager.Instance.PlayBGM((BGM_ID)Param.Param_0, 0.3f, 0.0f );
					break;

				case SPECIAL.STOP_BGM:
					CSoundManager.Instance.StopBGM( 0.3f );
					break;
				
				case SPECIAL.DISP_EFFECT:
					// Param_0 and Param_1 give the effect's screen position.
					m_EffHandle = CSingleton<CEffectManager>.Instance.CreateEffectUI( EFFECT_ID.UI_TRAJECTORY_A_00, 
					                                                                  new Vector2( Param.Param_0, Param.Param_1 ), false );
					break;

				case SPECIAL.HIDE_EFFECT:
					if ( m_EffHandle != null )
					{
						CSingleton<CEffectManager>.Instance.DestroyEffect( m_EffHandle );
						m_EffHandle = null;
					}
					break;
				
				case SPECIAL.WAIT:
					// Param_0 is in tenths of a second, for example 25 waits 2.5 seconds; the
					// return skips window and text setup, so the previous message stays on screen.
					m_Timer = Time.time + (Param.Param_0/10.0f);
					m_CurrentData.State = STATE.WAIT_FRAME;
					
					return;
				
				case SPECIAL.JUMP_0:
				case SPECIAL.JUMP_1:
				case SPECIAL.JUMP_2:
					// 分岐処理時に通る
					if( m_bBranch )
					{
						JumpSelectEnd();
						// The SELECT_END line's window and text are used from here on, but its own
						// command is not run.
						Param = m_Data.list[m_Counter];
					}
					break;
				
				case SPECIAL.SELECT_END:
					// 通ることはありえないだろうけど念のため
					m_bBranch = false;
					break;
				
				case SPECIAL.FADE_OUT:
				case SPECIAL.FADE_IN:
					// Param_0 of 0 fades with black, anything else with white; FADE_OUT covers the
					// screen and FADE_IN reveals it.
					Color fadeColor = ( Param.Param_0 == 0 )? Color.black : Color.white;
					bool bOver = ( Param.Special == (byte)SPECIAL.FADE_OUT )? true : false;
					// Param_1 chooses the duration: 1 gives 2 seconds, 2 gives 3 seconds, and any
					// other value 1 second.
					float time = 1.0f;
					if( Param.Param_1 == 0x01 ) {
						time = 2.0f;
					} else if( Param.Param_1 == 0x02 ) {
						time = 3.0f;
					}
					
					CFade.Instance.StartFade( fadeColor, bOver, time );
					// The state is set again after window setup, because the general reset to
					// NORMAL below would otherwise undo it.
					m_CurrentData.State = STATE.WAIT_FADE;
					
					break;
					
				case SPECIAL.ITEM_STILL:
					// Param_0 is an item ID; zero or an unknown item hides the item still.
					SetItemStill( Param.Param_0 );
					break;
				
				case SPECIAL.MONSTER_STILL:
					SetMonsterStill( Param.Param_0 );
					break;
				
				case SPECIAL.SPRCIAL_STILL:
					SetSpecialStill( Param.Param_0 );
					// Returns early so the WAIT_TOUCH state set by SetSpecialStill survives.
					return;
				
				case SPECIAL.SELECT:
					// The choice text holds one option per line, up to three; returning keeps
					// WAIT_SELECT until a button is pressed.
					m_CurrentData.State = STATE.WAIT_SELECT;
					string strMessage = ConvertMessage( Param.Message );
					SetChoice( strMessage );
					
					return;

				case SPECIAL.HOME:
					// Param_0 of 0 saves male and anything else female, which changes later text
					// replacement and the choice between characters 9 and 10.
					if( ! bGallery )
					{
						// ギャラリーは性別を弄らない
						CGameData.GetEventData().SetHomSex( ( Param.Param_0 == 0 )? DefsFixEnum.E_FIX_DEFS_SEX.MALE : DefsFixEnum.E_FIX_DEFS_SEX.FEMALE );
					}
					break;

				case SPECIAL.SET_SKIP:
					// Param_0 of 0 hides the skip button; any other value shows it.
					m_UIEvent.SetSkip( ( Param.Param_0 == 0 )? false : true );
					break;
				
				case SPECIAL.BRANCH_END:
					// Reached in sequence after the false branch's lines; clears the branch flag.
					m_bBranch = false;
					break;
				
				case SPECIAL.BRANCH_0:
				case SPECIAL.BRANCH_1:
					// 分岐処理時に通る
					if( m_bBranch )
					{
						JumpBranchEnd();
						Param = m_Data.list[m_Counter];
					}
					break;
					
				case SPECIAL.BRANCH:
					// CheckBranch moves m_Counter to the matching marker; the marker line's window
					// and text are then used.
					CheckBranch( (BRANCH_TYPE)Param.Param_0, Param.Param_1 );
					Param = m_Data.list[m_Counter];
					break;
			}
			
			// Uses Param as it stands after any jump, so the window and text come from the marker
			// line when a branch or choice moved the counter.
			SetMessageWindow( (WINDOW_TYPE)Param.WindowType );
			// Replaces the gender placeholder and colour tags before display.
			string strMessage2 = ConvertMessage( Param.Message );
			GetActiveTextMessage().text = strMessage2;
			
			GetActiveTextMessage().color = FontColor.Normal;

			// ウィンドウ表示チェック
			bool bDisp = ( strMessage2.Length == 0 )? false : true;
			
			if( IsTutorialWindow( m_CurrentData.WindowType ) )
			{
				// チュートリアルウィンドウ
				if( bDisp )
				{
					// Tutorial windows support only left or right face positions; R mirrors the
					// window.
					BUC_DISP BUCType = (BUC_DISP)Param.DispBUC;
					Global.Assert( BUCType == BUC_DISP.L ||
								   BUCType == BUC_DISP.R,
								   "チュートリアルウィンドウの顔の位置が不正です。LかRを指定してください" );

					// The window type's offset from TUTORIAL_0 picks the height level, for example
					// TUTORIAL_2 gives level 2, the centre.
					SetTutorialWindow( Param.CharacterID,
									   (int)m_CurrentData.WindowType - (int)WINDOW_TYPE.TUTORIAL_0,
									   ( BUCType == BUC_DISP.R )? true: false );

					// Tutorial windows carry no speaker name.
					SetName( "", SPECIAL.NAME_HIDE );
				}
				else
				{
					m_ObjectUI[4].SetActive( false );
				}
			}
			else if( IsVariableSystemWindow( m_CurrentData.WindowType ) )
			{
				// 多段ウィンドウ
				if( bDisp )
				{
					WINDOW_TYPE baseType = WINDOW_TYPE.SYSTEM_VARIABLE_0;
					// Window types numbered 18 and above belong to the SYSTEM_3 family, so their
					// level is measured from SYSTEM_3_VARIABLE_0.
					if( 18 <= (int)m_CurrentData.WindowType )
					{
						baseType = WINDOW_TYPE.SYSTEM_3_VARIABLE_0;
					}

					// 行数を数える
					int lineNum = 0;
					// Counts the message's lines, for example "a\nb\nc" gives 3; a final newline
					// adds no line.
					System.IO.StringReader strReader = new System.IO.StringReader( strMessage2 );
					while( -1 < strReader.Peek() )
					{
						strReader.ReadLine();
						++lineNum;
					}
					SetVariableSystemWindow( lineNum, 
						                     (int)m_CurrentData.WindowType - (int)baseType );
				}
				else
				{
					m_ObjectUI[3].SetActive( false );
				}
			}
			else
			{
				// Ordinary dialogue lines also update the cursor, the name, the portraits and the
				// dimming of characters who are not speaking.
				SetNextCursor( m_CurrentData.WindowType, bDisp );
				
				SetName( Param.Name, (SPECIAL)Param.Special );
				
				SetDispBUC( Param );
				SetColorBUC( Param.CharacterID );
			}

			// Every line that reaches here waits for a tap unless the command below sets a
			// different state.
			m_CurrentData.State = STATE.NORMAL;
			
			switch(( SPECIAL )Param.Special)
			{
				case SPECIAL.BUC_ANM_WAIT:
					// Waits for portrait slides begun by this line's DispBUC before advancing.
					m_CurrentData.State = STATE.WAIT_BUC_ANM;
					break;
				
				case SPECIAL.FADE_OUT:
				case SPECIAL.FADE_IN:
					m_CurrentData.State = STATE.WAIT_FADE;
					break;
				
				case SPECIAL.EVENT_STILL:
					// A still that opened the scene was already shown during init, so it is not
					// faded or loaded again.
					if ( m_bFirstBgStill ) 
					{
						m_bFirstBgStill = false;
					} 
					else if ( Param.Param_1 == 1 )
					{
						// Param_1 of 1 switches stills without any fade.
						m_CurrentData.State = STATE.STILL_FADE_OUT;
					}
					else
					{
						// Fades to black over 0.3 seconds; Update loads and shows the still once
						// the fade ends.
						CFade.Instance.StartFade( Color.black, false, 0.3f );
						m_CurrentData.State = STATE.STILL_FADE_OUT;
					}
					break;
				
				case SPECIAL.QUEST_WINDOW:
					// Opens the quest information panel and waits until it closes.
					SetQuestWindow( Param.Param_0 );
					break;
			}
		}
		
		// アクティブなセリフを返す
		private UILabel GetActiveTextMessage()
		{
			// Dialogue text lives in slot 5 by default; system and variable windows use slot 3 and
			// tutorial windows slot 4.
			Transform pTransform = m_ObjectUI[5].transform;
			if( m_CurrentData.WindowType == WINDOW_TYPE.SYSTEM || 
			    m_CurrentData.WindowType == WINDOW_TYPE.SYSTEM_2 ||
			    m_CurrentData.WindowType == WINDOW_TYPE.SYSTEM_3 ||
                IsVariableSystemWindow( m_CurrentData.WindowType ) )
			{
				pTransform = m_ObjectUI[3].transform;
			}
			else if( IsTutorialWindow( m_CurrentData.WindowType ) )
			{
				pTransform = m_ObjectUI[4].transform;
			}
			
			// Each window keeps its text in a child named "Label".
			return pTransform.FindChild( "Label" ).GetComponent< UILabel >();
		}
		
		// 選択肢用のジャンプテーブル
		private void SelectChoice( int selectNo )
		{
			m_SelectNo = selectNo;
			
			// Choice 0, 1 or 2 jumps to the first JUMP_0, JUMP_1 or JUMP_2 marker after the
			// current line.
			SPECIAL[] table = new SPECIAL[3]
			{
				SPECIAL.JUMP_0,
				SPECIAL.JUMP_1,
				SPECIAL.JUMP_2
			};
			
			// Scans forward from the SELECT line until the matching marker is found.
			while( m_Counter < m_Data.list.Count )
			{
				if( m_Data.list[m_Counter].Special == (byte)table[m_SelectNo] )
				{
					break;
				}
				m_Counter++;
			}
			
			// The choice buttons are hidden before the chosen branch runs.
			m_ObjectUI[16].SetActive(false);
			
			SetScript( m_Counter );
			// Set only after the JUMP line has run, so that line does not count as the end of the
			// branch.
			m_bBranch = true;
		}
	
		//変換
		private string ConvertMessage( string strMessage )
		{
			Global.Assert( strMessage != null );
			// Null text is passed straight back.
			if( strMessage == null ) { return ( null ); }
			
			string strResult = strMessage;
			// The placeholder tag becomes the younger-brother or younger-sister word according to
			// the saved gender.
			string strReplace = ( CGameData.GetEventData().GetHomSex() == DefsFixEnum.E_FIX_DEFS_SEX.MALE )? "弟" : "妹";
			strResult = strResult.Replace("<ホム性別>", strReplace);
			// Colour tags are replaced after the gender word.
			CMessageManager.ReplaceColor( ref strResult );
			return ( strResult );
		}
		
		// ジャンプ時にセレクト終了まで飛ばす
		private void JumpSelectEnd()
		{
			// Moves m_Counter forward to the next SELECT_END line or to the end of the list.
			while( m_Counter < m_Data.list.Count )
			{
				if( m_Data.list[m_Counter].Special == (byte)SPECIAL.SELECT_END )
				{
					break;
				}
				m_Counter++;
			}
			
			m_bBranch = false;
		}

		// 条件を判定して該当するブランチまで飛ばす
		private void CheckBranch( BRANCH_TYPE type, int param )
		{
			// Branch types not listed here count as true.
			bool bResult = true;
			switch( type )
			{
				case BRANCH_TYPE.FELLOW:
					int fixedCharacterIDFellow = GetFixedCharacterID( param );
					CCharacterData characterDataFellow = CGameData.GetCharacterData( fixedCharacterIDFellow );
					// Flag 0 of the character's data decides FELLOW; NOT_FELLOW uses its negation.
					bResult = characterDataFellow.GetFlag( 0 );
					break;
				case BRANCH_TYPE.NOT_FELLOW:
					int fixedCharacterIDNotFellow = GetFixedCharacterID( param );
					CCharacterData characterDataNotFellow = CGameData.GetCharacterData( fixedCharacterIDNotFellow );
					bResult = ! characterDataNotFellow.GetFlag( 0 );
					break;
				case BRANCH_TYPE.PARTY_IN:
					int fixedCharacterIDPartyIn = GetFixedCharacterID( param );
					bResult = false;
					// PARTY_IN is true only when the character is a member of party 0.
					foreach( byte id in CGameData.GetPartyData( 0 ).GetMember() )
					{
						if( id == fixedCharacterIDPartyIn ) { bResult = true; break; }
					}
					break;
				case BRANCH_TYPE.PARTY_OUT:
					int fixedCharacterIDPartyOut = GetFixedCharacterID( param );
					// PARTY_OUT starts true and becomes false when the character is found in party
					// 0.
					foreach( byte id in CGameData.GetPartyData( 0 ).GetMember() )
					{
						if( id == fixedCharacterIDPartyOut ) { bResult = false; break; }
					}
					break;
			}
			
			// 成功なら BRANCH_0 まで、失敗なら BRANCH_1 まで飛ばす
			while( m_Counter < m_Data.list.Count )
			{
				// True jumps to the next BRANCH_0 marker, false to the next BRANCH_1; the lines
				// between are never run.
				if( m_Data.list[m_Counter].Special == ( bResult ? (byte)SPECIAL.BRANCH_0 : (byte)SPECIAL.BRANCH_1 ) )
				{
					break;
				}
				m_Counter++;
			}
			
			// From here, reaching the other branch's marker ends the branch through JumpBranchEnd.
			m_bBranch = true;
		}
		
		// ジャンプ時にブランチ終了まで飛ばす
		private void JumpBranchEnd()
		{
			// Moves m_Counter forward to the next BRANCH_END line or the end of the list.
			while( m_Counter < m_Data.list.Count )
			{
				if( m_Data.list[m_Counter].Special == (byte)SPECIAL.BRANCH_END )
				{
					break;
				}
				m_Counter++;
			}

			m_bBranch = false;
		}

		// 登場人物ネームの場合は設定する
		private void SetName( string strName, SPECIAL specialType )
		{
			// Names apply only while the dialogue window in slot 2 is shown; otherwise the call
			// does nothing.
			if( m_ObjectUI[2].activeSelf == false ) { return; }
			
			GameObject objBase = m_ObjectUI[2].transform.FindChild( "BaseName" ).gameObject;
			Global.Assert( objBase != null );
			GameObject objName = m_ObjectUI[2].transform.FindChild( "TextName" ).gameObject;
			Global.Assert( objName != null );

			UILabel label = objName.GetComponent<UILabel>();
			Global.Assert( label != null );
			
			bool bDisp = true;
			string text = strName;
			if( specialType == SPECIAL.UNKNOWN )
			{
				// UNKNOWN lines show a placeholder name in place of the real one.
				text = "？？？";
			}
			else if( specialType == SPECIAL.NAME_HIDE )
			{
				// NAME_HIDE clears the label and hides its plate.
				text = "";
				bDisp = false;
			}
			else if( strName.Length <= 0 ) 
			{
				// An empty name hides the plate but still writes the empty label.
				bDisp = false;
			}
			
			objBase.SetActive( bDisp );
			label.text = text;
		}

		// フルネームを表示する
		private void SetFullName( int characterID )
		{
			// Character numbers below 2 have no full-name art and are rejected.
			Global.Assert( 2 <= characterID, "フルネームのデータがありません！" );
			if( characterID < 2 )
				return;
			
			m_ObjectUI[6].SetActive( true );
			
			UISprite sprite = m_ObjectUI[6].GetComponent<UISprite>();
			if ( sprite != null )
			{
				if ( characterID == 9 || characterID == 10 )
				{
					// Characters 9 and 10 swap to the one matching the saved gender.
					characterID = ( CGameData.GetEventData().GetHomSex() == DefsFixEnum.E_FIX_DEFS_SEX.MALE )? 9 : 10;
				}

				// Sprite names pad to two digits, for example character 12 gives
				// "40_prt_fullname_12".
				sprite.spriteName = "40_prt_fullname_" + characterID.ToString( "00" );
			}
			
			UIWidget widget = m_ObjectUI[6].GetComponent< UIWidget >();
			
			Color color = widget.color;
			// Starts fully transparent; UpdateFullNameAnime fades it in.
			color.a = 0.0f;
			widget.color = color;

			m_FullNameAnime = ALPHA_ANIME.IN;
			m_FullNameAnimeTime = Time.time;
		}
		
		// フルネームアニメ更新
		private void UpdateFullNameAnime()
		{
			switch( m_FullNameAnime )
			{
				case ALPHA_ANIME.IN:
					// The elapsed fraction of the fade; Mathf.Lerp clamps it, so alpha stops at 1.
					float Rate = ( Time.time - m_FullNameAnimeTime ) / ALPHA_ANIME_FADE_TIME;
					float alpha = Mathf.Lerp( 0.0f, 1.0f, Rate );
					
					UIWidget widget = m_ObjectUI[6].GetComponent< UIWidget >();
					Color color = widget.color;
					color.a = alpha;
					widget.color = color;

					// After the fade the plate holds at full alpha until SetNextScript starts the
					// fade-out.
					if( m_FullNameAnimeTime + ALPHA_ANIME_FADE_TIME < Time.time )
					{
						m_FullNameAnime = ALPHA_ANIME.DISP_WAIT;
						m_FullNameAnimeTime = Time.time;
					}
					break;
				
				case ALPHA_ANIME.OUT:
					// Fades from 1 to 0 over the same duration, then hides the plate.
					float RateOut = ( Time.time - m_FullNameAnimeTime ) / ALPHA_ANIME_FADE_TIME;
					float alphaOut = Mathf.Lerp( 1.0f, 0.0f, RateOut );
					
					UIWidget widgetOut = m_ObjectUI[6].GetComponent< UIWidget >();
					Color colorOut = widgetOut.color;
					colorOut.a = alphaOut;
					widgetOut.color = colorOut;

					if( m_FullNameAnimeTime + ALPHA_ANIME_FADE_TIME < Time.time )
					{
						m_FullNameAnime = ALPHA_ANIME.NONE;
						m_FullNameAnimeTime = 0.0f;
						m_ObjectUI[6].SetActive( false );
					}
					break;
			}
		}
		
		// 場所を表示する
		private void SetLocation( int locationNo )
		{
			m_ObjectUI[7].SetActive( true );
			
			UISprite sprite = m_ObjectUI[7].GetComponent<UISprite>();
			if ( sprite != null )
			{
				// Sprite names pad to three digits, for example location 5 gives
				// "40_prt_location_005".
				sprite.spriteName = "40_prt_location_" + locationNo.ToString( "000" );
			}
			
			UIWidget widget = m_ObjectUI[7].GetComponent< UIWidget >();
			
			Color color = widget.color;
			color.a = 0.0f;
			widget.color = color;

			m_LocationAnime = ALPHA_ANIME.IN;
			m_LocationAnimeTime = Time.time;
			
			// The screen bars appear together with the location plate.
			m_ObjectUI[11].SetActive( true );
			
			// The script waits on this display until a tap or the end of the animation.
			m_CurrentData.State = STATE.LOCATION_ANM;
		}
		
		// 場所アニメ更新
		private void UpdateLocationAnime()
		{
			switch( m_LocationAnime )
			{
				case ALPHA_ANIME.IN:
					// Same fade-in formula as the full name, over half a second.
					float Rate = ( Time.time - m_LocationAnimeTime ) / LOCATION_ALPHA_ANIME_FADE_TIME;
					float alpha = Mathf.Lerp( 0.0f, 1.0f, Rate );
					
					UIWidget widget = m_ObjectUI[7].GetComponent< UIWidget >();
					Color color = widget.color;
					color.a = alpha;
					widget.color = color;

					if( m_LocationAnimeTime + LOCATION_ALPHA_ANIME_FADE_TIME < Time.time )
					{
						m_LocationAnime = ALPHA_ANIME.DISP_WAIT;
						m_LocationAnimeTime = Time.time;
					}
					break;
				
				case ALPHA_ANIME.DISP_WAIT:
					// Holds for LOCATION_DISP_TIME, then starts the fade-out.
					float fTime = Time.time - m_LocationAnimeTime;
					if( LOCATION_DISP_TIME < fTime )
					{
						m_LocationAnime = ALPHA_ANIME.OUT;
						m_LocationAnimeTime = Time.time;
					}
					break;
				
				case ALPHA_ANIME.OUT:
					float RateOut = ( Time.time - m_LocationAnimeTime ) / LOCATION_ALPHA_ANIME_FADE_TIME;
					float alphaOut = Mathf.Lerp( 1.0f, 0.0f, RateOut );
					
					UIWidget widgetOut = m_ObjectUI[7].GetComponent< UIWidget >();
					Color colorOut = widgetOut.color;
					colorOut.a = alphaOut;
					widgetOut.color = colorOut;

					// The bars fade out together with the plate.
					UIWidget widgetBar = m_ObjectUI[11].transform.FindChild( "top" ).GetComponent< UIWidget >();
					UIWidget widgetBar2 = m_ObjectUI[11].transform.FindChild( "bottom" ).GetComponent< UIWidget >();
					Color colorBar = widgetBar.color;
					Color colorBar2 = widgetBar2.color;
					colorBar.a = alphaOut;
					colorBar2.a = alphaOut;
					widgetBar.color = colorBar;
					widgetBar2.color = colorBar2;

					if( m_LocationAnimeTime + LOCATION_ALPHA_ANIME_FADE_TIME < Time.time )
					{
						// Hides everything and restores the bars' alpha for the next use.
						ClearLocationAnime();
					}
					break;
			}
		}
		
		private void ClearLocationAnime()
		{
			// Resets the phase, hides the plate, and restores the bars to full alpha before hiding
			// them, so the next display starts opaque.
			m_LocationAnime = ALPHA_ANIME.NONE;
			m_LocationAnimeTime = 0.0f;
			m_ObjectUI[7].SetActive( false );
			
			Transform transform = m_ObjectUI[11].transform;
			UIWidget widgetBar = transform.FindChild( "top" ).GetComponent< UIWidget >();
			UIWidget widgetBar2 = transform.FindChild( "bottom" ).GetComponent< UIWidget >();
			Color colorBar = widgetBar.color;
			Color colorBar2 = widgetBar2.color;
			colorBar.a = 1.0f;
			colorBar2.a = 1.0f;
			widgetBar.color = colorBar;
			widgetBar2.color = colorBar2;

			m_ObjectUI[11].SetActive( false );
		}
		
		// BG
		private void SetBG( int bgNo )
		{
			// The ID is stored first because IsFullScreenBG and Update_AssetBundleLoad read it
			// after the load.
			m_CurrentData.BgID = (BG_ID)bgNo;
			
			GameObject bg = m_ObjectUI[0];
			GameObject full = m_ObjectUI[1];
			
			// Both the full-screen slot and its wall start hidden; only the full-screen case turns
			// them back on.
			full.SetActive( false );

			m_ObjectUI[19].SetActive( false );
			
			if ( bgNo <= 0 )
			{
				// Zero or a negative number means no background.
				bg.SetActive( false );
			}
			else if ( bgNo == 1 ) 
			{
				bg.SetActive( true );
				
				UIWidget tex = bg.GetComponent< UIWidget >();
				// Number 1 shows the plain background slot tinted black, with nothing to load.
				tex.color = new Color( 0, 0, 0 );
			}
			else if( IsFullScreenBG( bgNo ) ) 
			{
				bg.SetActive( false );
				m_ObjectUI[19].SetActive( true );
				// Full-screen backgrounds also hide the dialogue window.
				m_ObjectUI[2].SetActive( false );

				// The texture is applied later, once the loader reports completion.
				CUIEventBgLoader.Load( bgNo );
				
				full.SetActive( true );
			}
			else 
			{
				bg.SetActive( true );
				
				// 非同期で画像を読み込みます。
				// 読み込み完了後、Update内で実行されます。
				UIWidget tex = bg.GetComponent< UIWidget >();
				tex.color = new Color( 255, 255, 255 );
			

				CUIEventBgLoader.Load( bgNo );
			}
		}
		
		// 全画面背景かどうかの一括管理用。
		private bool IsFullScreenBG( int bgNo ) 
		{
			// Full-screen backgrounds are number 3, 26 to 54 and 66 to 70; for example 40 is
			// full-screen and 55 is not.
			if ( bgNo == 3 ) { return true; }
			if ( bgNo >= 26 && bgNo <= 54 ) { return true; }
			if ( bgNo >= 66 && bgNo <= 70 ) { return true; }
			return false;
		}
		
		// スチル
		private void SetEventStill( int No )
		{
			if ( No <= 0 )
			{
				// Zero or less hides both the still and its wall.
				m_ObjectUI[8].SetActive(false);
				m_ObjectUI[18].SetActive(false);
			}
			else
			{
				m_ObjectUI[8].SetActive(true);
				GameObject objSource = m_ObjectUI[8].gameObject;
				UITexture texture = objSource.GetComponent<UITexture>();
				// Sets the still's texture from the loaded still number.
				CSingleton<CUIEventStillManager>.Instance.SetupTexture( texture, No );
				
				m_ObjectUI[18].SetActive(true);
			}
		}
		
		// アイテムスチル
		private void SetItemStill( int itemID )
		{
			// Looked up first so an unknown ID can be detected below.
			CFixedItemData o = CGameData.GetFixedItemData(itemID);
			
			if( itemID <= 0 || o == null )
			{
				m_ObjectUI[9].SetActive(false);
				return;
			}
			
			GameObject objSource = m_ObjectUI[9].gameObject;
			objSource.SetActive( true );
			GameObject objStill = objSource.transform.FindChild( "Still" ).gameObject;
			GameObject objRank = objSource.transform.FindChild( "Rank" ).gameObject; 
		
			CSingleton<CUIItemStlManager>.Instance.SetupTexture( objStill.GetComponent<UITexture>(), o.stillID );
			if ( objRank != null )
			{
				// UISprite をセットする
				UISprite spr = objRank.GetComponent<UISprite>();
				// The rank sprite name pads the item's rank to two digits.
				spr.spriteName = "90_mrk_rank_item_" + o.rank.ToString( "00" );
			}
		}
		
		// モンスタースチル
		private void SetMonsterStill( int No )
		{
		}
		
		// スペシャルスチル
		private void SetSpecialStill( int No )
		{
			if ( No <= 0 )
			{
				m_ObjectUI[10].SetActive( false );
			}
			else
			{
				// Clears every layer above the backgrounds, then dims the screen with a half-black
				// mask at depth 8.
				ResetDisp_NotBG();
				// マスクをセットする
				CUIScreenMask.SetActive( true );
				CUIScreenMask.SetActiveColorMask( true );
				CUIScreenMask.SetColorColorMask( new Color( 0.0f, 0.0f, 0.0f, 0.5f ) );
				CUIScreenMask.SetDepth( 8 );
				
				m_ObjectUI[10].SetActive( true );
				
				UISprite sprite = m_ObjectUI[10].GetComponent<UISprite>();
				if ( sprite != null )
				{
					// Sprites are numbered from 0, so No 1 shows "tutstl_000".
					int stlNum = No - 1;
					sprite.spriteName = "tutstl_" + stlNum.ToString( "000" );
				}
				
				// The still stays until a tap; Update then hides it and advances.
				m_CurrentData.State = STATE.WAIT_TOUCH;
			}
		}
		
		// クエストウィンドウ表示
		private void SetQuestWindow( int No )
		{
			// Without the quest scene the panel cannot open, and the line continues as a normal
			// line.
			Global.Assert( m_QuestScene != null, "CQuestの参照がnullです" );
			if ( m_QuestScene == null ) 
			{
				return;
			}
			
			// No は enum の落とし込みのみ。
			m_QuestScene.ShowPanelInformation( (CFixedMapData.MAP_PART_TYPE)(ushort)No );
			m_CurrentData.State = STATE.WAIT_QUEST_WINDOW;
			
			// Skipping stays blocked until Update sees the panel close.
			m_UIEvent.SetExtraDisableSkip( true );
		}
		
		// メッセージウィンドウ
		private void SetMessageWindow( WINDOW_TYPE windowType )
		{
			switch( windowType )
			{
				case WINDOW_TYPE.SYSTEM:
				case WINDOW_TYPE.SYSTEM_2:
				case WINDOW_TYPE.SYSTEM_3:
					// Plain system windows reset to five lines at the centre height before the
					// mask is set.
					SetDefaultSysytemWindow();
					
					m_ObjectUI[2].SetActive( true );
					m_ObjectUI[5].SetActive( false );
					m_ObjectUI[3].SetActive( true );
					m_ObjectUI[4].SetActive( false );

					m_CurrentData.WindowType = windowType;
					
					CUIScreenMask.SetActive( true );
					CUIScreenMask.SetActiveColorMask( true );
					// SYSTEM_3 uses a transparent mask; the other two dim the screen to half
					// black.
					CUIScreenMask.SetColorColorMask( new Color( 0.0f, 0.0f, 0.0f, (windowType == WINDOW_TYPE.SYSTEM_3)? 0.0f : 0.5f ) );
					CUIScreenMask.SetDepth( 24 );
					break;

				case WINDOW_TYPE.SYSTEM_VARIABLE_0:
				case WINDOW_TYPE.SYSTEM_VARIABLE_1:
				case WINDOW_TYPE.SYSTEM_VARIABLE_2:
				case WINDOW_TYPE.SYSTEM_VARIABLE_3:
				case WINDOW_TYPE.SYSTEM_VARIABLE_4:
					// Variable windows hide the dialogue window and use a transparent mask.
					m_ObjectUI[2].SetActive( false );
					m_ObjectUI[5].SetActive( false );
					m_ObjectUI[3].SetActive( true );
					m_ObjectUI[4].SetActive( false );

					m_CurrentData.WindowType = windowType;
					
					CUIScreenMask.SetActive( true );
					CUIScreenMask.SetActiveColorMask( true );
					CUIScreenMask.SetColorColorMask( new Color( 0.0f, 0.0f, 0.0f, 0.0f ) );
					CUIScreenMask.SetDepth( 24 );
					break;
				
				case WINDOW_TYPE.SYSTEM_3_VARIABLE_0:
				case WINDOW_TYPE.SYSTEM_3_VARIABLE_1:
				case WINDOW_TYPE.SYSTEM_3_VARIABLE_2:
				case WINDOW_TYPE.SYSTEM_3_VARIABLE_3:
				case WINDOW_TYPE.SYSTEM_3_VARIABLE_4:
					// The SYSTEM_3 variable family keeps the dialogue window on and dims to half
					// black.
					m_ObjectUI[2].SetActive( true );
					m_ObjectUI[5].SetActive( false );
					m_ObjectUI[3].SetActive( true );
					m_ObjectUI[4].SetActive( false );

					m_CurrentData.WindowType = windowType;
					
					CUIScreenMask.SetActive( true );
					CUIScreenMask.SetActiveColorMask( true );
					CUIScreenMask.SetColorColorMask( new Color( 0.0f, 0.0f, 0.0f, 0.5f ) );
					CUIScreenMask.SetDepth( 24 );
					break;

				case WINDOW_TYPE.SAME:
					// SAME keeps the previous window and mask unchanged.
					break;
				
				case WINDOW_TYPE.HIDE:
					// HIDE removes the system and tutorial windows and the mask, but leaves slots
					// 2 and 5 as they were.
					CUIScreenMask.SetActive( false );
					m_ObjectUI[3].SetActive(false);
					m_ObjectUI[4].SetActive(false);
					m_CurrentData.WindowType = WINDOW_TYPE.HIDE;
					break;
				
				case WINDOW_TYPE.TUTORIAL_0:
				case WINDOW_TYPE.TUTORIAL_1:
				case WINDOW_TYPE.TUTORIAL_2:
				case WINDOW_TYPE.TUTORIAL_3:
				case WINDOW_TYPE.TUTORIAL_4:
					// Tutorial windows show only slot 4, over a transparent mask.
					m_ObjectUI[2].SetActive( false );
					m_ObjectUI[5].SetActive( false );
					m_ObjectUI[3].SetActive( false );
					m_ObjectUI[4].SetActive( true );

					m_CurrentData.WindowType = windowType;
					
					CUIScreenMask.SetActive( true );
					CUIScreenMask.SetActiveColorMask( true );
					CUIScreenMask.SetColorColorMask( new Color( 0.0f, 0.0f, 0.0f, 0.0f ) );
					CUIScreenMask.SetDepth( 24 );
					break;

				default:
					// Every other type, such as NORMAL, SHOUT or THOUGHT, uses the dialogue window
					// and text with no mask.
					CUIScreenMask.SetActive( false );
					m_ObjectUI[3].SetActive(false);
					m_ObjectUI[4].SetActive(false);

					m_ObjectUI[2].SetActive(true);
					m_ObjectUI[5].SetActive(true);

					m_CurrentData.WindowType = windowType;
					break;
			}
			
			// セリフウィンドウの表示を表現のウィンドウによって変える
			if ( m_ObjectUI[5].activeSelf )
			{
				// Thought lines are drawn in grey and other dialogue in black.
				m_ObjectUI[5].transform.FindChild( "Label" ).GetComponent< UILabel >().color = 
					( m_CurrentData.WindowType == WINDOW_TYPE.THOUGHT ) ? new Color( 0.5f, 0.5f, 0.5f ) : new Color( 0, 0, 0 );
				
				TweenScale scale = m_ObjectUI[5].GetComponent< TweenScale >();
				
				if ( m_CurrentData.WindowType == WINDOW_TYPE.SHOUT )
				{
					// Shout lines restart the scale tween from its beginning so each shout pops.
					scale.enabled = true;

					scale.Reset();
					scale.PlayForward();
				}
				else
				{
					scale.enabled = false;
					// Other types stop the tween and reset the scale so a previous shout's scale
					// does not remain.
					m_ObjectUI[5].transform.SetLocalScaleXY( 1.0f, 1.0f );
				}
			}
			
			// カーソル
			SetNextCursor( m_CurrentData.WindowType, true );
		}
		
		// チュートリアルウィンドウ
		// 引数の posLevelY: Windowの高さ。値は 0 起点の上から数えた値。
		private void SetTutorialWindow( int characterID, int posLevelY, bool bFacePosRight )
		{
			// The face and window art sit under a "Flip" child so that mirroring leaves the label
			// unflipped.
			GameObject objWindow = m_ObjectUI[4].transform.FindChild( "Flip" ).gameObject;
			GameObject objMessage = m_ObjectUI[4].transform.FindChild( "Label" ).gameObject;
			GameObject objCharacter = objWindow.transform.FindChild( "Face" ).gameObject;
			
			CSingleton<CUICharaStlManager>.Instance.SetupTexture( objCharacter.GetComponent<UITexture>(),
			                                                      CUICharaStlManager.CALL_TYPE.FACE_352x334,
			                                                      GetFixedCharacterID( characterID ) );
			Global.Assert( posLevelY < 5 );
			// Levels 0 to 4 go from top to bottom in steps of 320: 640, 320, 0, -320, -640.
			float posY = new float[5] {640.0f, 320.0f, 0.0f, -320.0f, -640.0f}[posLevelY];
			m_ObjectUI[4].transform.SetLocalPosY( posY );
			// A right-side face rotates the art 180 degrees around Y and moves the label from -265
			// to -505.
			objWindow.transform.SetLocalRotY( bFacePosRight? 180 : 0 );
			objMessage.transform.SetLocalPosX( bFacePosRight? -505 : -265 );
		}
		
		// 多段ウィンドウ
		// 引数の LineNum: ウィンドウを伸ばす行数。
		// 引数の posLevelY: Windowの高さ。値は 0 起点の上から数えた値。
		private void SetVariableSystemWindow( int LineNum, int posLevelY )
		{
			// Fewer than one line leaves the previous layout unchanged.
			if( LineNum < 1 ) { return; }
			
			// Out-of-range levels fall back to level 0, the top.
			if ( posLevelY < 0 || 5 <= posLevelY )
			{
				posLevelY = 0;
			}
			Global.Assert( posLevelY < 5 );
			float posY = new float[5] {640.0f, 320.0f, 0.0f, -320.0f, -640.0f}[posLevelY];
			m_ObjectUI[3].transform.SetLocalPosY( posY );
			
			// ウィンドウカバー
			UISprite sprite = m_ObjectUI[3].GetComponent<UISprite>();
			const int WINDOW_KEZI_PIXEL = 108;
			const int LABEL_PIXEL = 60;
			const int LINE_PIXEL = 40;
			// Height is frame plus lines plus gaps; 3 lines give 108 + 180 + 80 = 368, and the
			// default 5 give 568.
			sprite.height = WINDOW_KEZI_PIXEL + LineNum * LABEL_PIXEL + ( LineNum - 1 ) * LINE_PIXEL;

			// テキストボックス
			UILabel label = m_ObjectUI[3].transform.FindChild( "Label" ).GetComponent<UILabel>();
			// The label is 100 pixels per line, so 3 lines give 300.
			label.height = LineNum * ( LABEL_PIXEL + LINE_PIXEL );

			// テキスト系
			Transform t = m_ObjectUI[3].transform.FindChild( "Label" );

			// ラベル
			float labelPosy = LineNum * ( LABEL_PIXEL + LINE_PIXEL ) / 2 - LINE_PIXEL / 2;
			// Centres the text: 3 lines give 300 / 2 - 20 = 130, and 5 give 230.
			t.SetLocalPosY( labelPosy );

			// カーソル
			// おくり矢印と文字列のセットがズレないよう補正。
			Transform t2 = m_ObjectUI[3].transform.FindChild( "Okuri" );
			// The cursor sits mirrored below the text, for example -130 + 11 = -119 for 3 lines.
			float okuriPosy = -labelPosy + 11f;
			t2.SetLocalPosY( okuriPosy );

			// おくりカーソルのトゥイーン位置も合わせる
			TweenPosition tweenPos = t2.GetComponent<TweenPosition>();
			// Its bobbing tween runs from that Y to 10 pixels above it, so -119 to -109.
			tweenPos.from.y = okuriPosy;
			tweenPos.to.y = okuriPosy + 10.0f;
		}

		// 通常のシステムウィンドウにセットするために使用する
		private void SetDefaultSysytemWindow()
		{
			// Default layout for fixed system windows: five lines at level 2, the centre.
			SetVariableSystemWindow( 5, 2 ); // ※初期値５行．Y中央位置．
		}

		// BUCセット
		private void SetDispBUC( CEventMessageData.Param Param )
		{
			// Stays -1 unless a slot is placed or slid in, or out, which gates the duplicate check
			// at the end.
			int updateIndex = -1;
			switch( (BUC_DISP)Param.DispBUC )
			{
				case BUC_DISP.INVALID:
					// INVALID changes only the face of a character already shown, keeping slot,
					// position and flip; a BUC below 0 leaves the face alone.
					if( 0 <= Param.BUC )
					{
						for( int index = 0; index < 3; ++index )
						{
							if( Param.CharacterID == m_CharacterBUC[index] )
							{
								SetBUCTexture( index, Param.CharacterID, Param.BUC, FLIP_TYPE.NOT );
								break;
							}
						}
					}
					break;
				
				case BUC_DISP.NONE:
					// NONE hides all three slots and forgets their character, face and flip.
					for( int i = 0; i < 3; ++i )
					{
						m_ObjectUI[12 + i].SetActive( false );
						m_CharacterBUC[i] = 0;
						m_CharacterFace[i] = -1;
						m_bCharacterFlip[i] = false;
					}
					break;
				
				// 通常
				case BUC_DISP.L:
				case BUC_DISP.C:
				case BUC_DISP.R:
					// The offset from L gives the slot, for example C gives 1 and so object 13,
					// placed at once at its resting X.
					updateIndex = Param.DispBUC - (int)BUC_DISP.L;
					
					int buc_1 = 12 + updateIndex;
					SetBUCTexture( updateIndex, Param.CharacterID, Param.BUC, FLIP_TYPE.OFF );
					m_ObjectUI[buc_1].transform.SetLocalPosX( BUCPosX[0][updateIndex] );
					m_ObjectUI[buc_1].SetActive( true );
					break;
				
				case BUC_DISP.SLIDE_IN_L:
				case BUC_DISP.SLIDE_IN_C:
				case BUC_DISP.SLIDE_IN_R:
					updateIndex = Param.DispBUC - (int)BUC_DISP.SLIDE_IN_L;
					
					// The texture is set first, then the slot starts at its off-screen X and
					// slides in.
					SetBUCTexture( updateIndex, Param.CharacterID, Param.BUC, FLIP_TYPE.OFF );
					SetSlideInBUC( (BUC_POS)updateIndex );
					break;

				case BUC_DISP.SLIDE_OUT_L:
				case BUC_DISP.SLIDE_OUT_C:
				case BUC_DISP.SLIDE_OUT_R:
					updateIndex = Param.DispBUC - (int)BUC_DISP.SLIDE_OUT_L;
					// Slides the slot out; an inactive slot or one already leaving is ignored.
					SetSlideOutBUC( (BUC_POS)updateIndex, FLIP_TYPE.OFF );
					break;
				
				case BUC_DISP.SLIDE_OUT_ALL:
					SetSlideOutBUC( BUC_POS.L, FLIP_TYPE.OFF );
					SetSlideOutBUC( BUC_POS.C, FLIP_TYPE.OFF );
					SetSlideOutBUC( BUC_POS.R, FLIP_TYPE.OFF );
					break;
					
				// 反転
				case BUC_DISP.LF:
				case BUC_DISP.CF:
				case BUC_DISP.RF:
					// Flipped variants use row 1 of BUCPosX and mirror the texture.
					updateIndex = Param.DispBUC - (int)BUC_DISP.LF;
					int buc_2 = 12 + updateIndex;

					SetBUCTexture( updateIndex, Param.CharacterID, Param.BUC, FLIP_TYPE.ON );
					m_ObjectUI[buc_2].transform.SetLocalPosX( BUCPosX[1][updateIndex] );
					m_ObjectUI[buc_2].SetActive( true );
					break;
				
				case BUC_DISP.SLIDE_IN_LF:
				case BUC_DISP.SLIDE_IN_CF:
				case BUC_DISP.SLIDE_IN_RF:
					updateIndex = Param.DispBUC - (int)BUC_DISP.SLIDE_IN_LF;

					SetBUCTexture( updateIndex, Param.CharacterID, Param.BUC, FLIP_TYPE.ON );
					SetSlideInBUC( (BUC_POS)updateIndex );
					break;
					
				case BUC_DISP.SLIDE_OUT_LF:
				case BUC_DISP.SLIDE_OUT_CF:
				case BUC_DISP.SLIDE_OUT_RF:
					updateIndex = Param.DispBUC - (int)BUC_DISP.SLIDE_OUT_LF;
					SetSlideOutBUC( (BUC_POS)updateIndex, FLIP_TYPE.ON );
					break;

				case BUC_DISP.SLIDE_OUT_ALLF:
					SetSlideOutBUC( BUC_POS.L, FLIP_TYPE.ON );
					SetSlideOutBUC( BUC_POS.C, FLIP_TYPE.ON );
					SetSlideOutBUC( BUC_POS.R, FLIP_TYPE.ON );
					break;
			}

			// 一応表示を重ならないようにする。
			if ( -1 < updateIndex )
			{
				// If the same character already stands in another slot, that slot is hidden at
				// once, so moving someone from L to R never shows them twice.
				for ( int bufIndex = 0; bufIndex < 3; ++ bufIndex )
				{
					if ( bufIndex == updateIndex ) { continue; }
					if ( m_CharacterBUC[bufIndex] != Param.CharacterID ) { continue; }

					m_BUCAnime[bufIndex] = BUC_ANIME.NONE;
					m_BUCAnimeFrame[bufIndex] = 0.0f;
					m_ObjectUI[12 + bufIndex].SetActive( false );
				}
			}
		}
		
		// テクスチャ
		private void SetBUCTexture( int posNo, int characterID, int faceNo, FLIP_TYPE FlipType )
		{
			// Characters 9 and 10 swap to the one matching the saved gender, as in LoadBUC.
			if ( characterID == 9 || characterID == 10 )
			{
				characterID = ( CGameData.GetEventData().GetHomSex() == DefsFixEnum.E_FIX_DEFS_SEX.MALE )? 9 : 10;
			}

			// The slot records its character and face so INVALID lines, dimming and duplicate
			// checks can find it.
			m_CharacterBUC[posNo] = characterID;
			m_CharacterFace[posNo] = faceNo;
			int bucNo = 12 + posNo;
			
			// Keys use the number minus one, matching bundle numbering: character 12 with face 3
			// gives "BUC_11_03color" and "BUC_11_03alpha".
			int key = characterID - 1;
			string strColor = "BUC_" + key.ToString("00") + "_" + faceNo.ToString("00") + "color";
			string strAlpha = "BUC_" + key.ToString("00") + "_" + faceNo.ToString("00") + "alpha";
			if( 100 <= key )
			{
				// ３桁キャラクターのためにキーを読み替える。
				strColor = "BUC_" + key.ToString("000") + "_" + faceNo.ToString("00") + "color";
				strAlpha = "BUC_" + key.ToString("000") + "_" + faceNo.ToString("00") + "alpha";
			}
			
			// The character must have been marked as appearing when Load ran, otherwise these keys
			// are absent and the indexer throws.
			Texture2D bufTex = m_DictionaryBUC[strColor];
			Texture2D bufAlphaTex = m_DictionaryBUC[strAlpha];

			Material mat = m_ObjectUI[bucNo].GetComponent<UITexture>().material;

			// マスクのシェーダに登録する
			mat.SetTexture( "_MainTex", bufTex );
			// The masking shader takes colour and alpha as separate textures.
			mat.SetTexture( "_MaskTex", bufAlphaTex );
				
			m_ObjectUI[bucNo].SetActive( false );
			// Switching the slot off and on runs its disable and enable handlers and leaves it
			// active even when only the face changed.
			m_ObjectUI[bucNo].SetActive( true );
			
			// 向きをセット
			if( FlipType != FLIP_TYPE.NOT )
			{
				m_bCharacterFlip[posNo] = ( FlipType == FLIP_TYPE.ON )? true : false;
				
				UITexture texture = m_ObjectUI[bucNo].GetComponent<UITexture>();
				
				if( FlipType == FLIP_TYPE.ON )
				{
					texture.uvRect = new Rect( 1.0f, 0.0f, - 1.0f, 1.0f );	
				}
				else
				{
					texture.uvRect = new Rect( 0.0f, 0.0f, 1.0f, 1.0f );
				}
			}
		}
		
		// BUC用テクスチャカラー
		private void SetColorBUC( int talkCharacterID )
		{
			// Characters 9 and 10 are mapped the same way as in SetBUCTexture so the speaker
			// matches the stored slot ID.
			if ( talkCharacterID == 9 || talkCharacterID == 10 )
			{
				talkCharacterID = ( CGameData.GetEventData().GetHomSex() == DefsFixEnum.E_FIX_DEFS_SEX.MALE )? 9 : 10;
			}

			for( int i = 0; i < 3; ++i )
			{
				if( m_ObjectUI[12 + i].activeSelf )
				{
					UIWidget widget = m_ObjectUI[12 + i].GetComponent< UIWidget >();
					Color color = new Color( 255, 255, 255 );
					// Non-speakers are dimmed to half brightness and pushed behind at depth 1; the
					// speaker is drawn at depth 2.
					if( talkCharacterID != m_CharacterBUC[i] )
					{
						color.r = 0.5f;
						color.g = 0.5f;
						color.b = 0.5f;
						
						// 被っている立ち絵は後ろに押しやる処理。
						widget.depth = 1;
					}
					else 
					{
						// 表に引出し
						widget.depth = 2;
					}
					
					widget.color = color;
				}
			}
		}
		
		// スライドイン描画
		private void SetSlideInBUC( BUC_POS BUCPos )
		{
			// The slot jumps to its off-screen X; Update_BUCAnime slides it in from there.
			int bufIndex = 12 + (int)BUCPos;
			Vector3 vec3 = m_ObjectUI[bufIndex].transform.localPosition;
			vec3.x = BUCSlidePosX[(int)BUCPos];
			m_ObjectUI[bufIndex].transform.localPosition = vec3;
			m_ObjectUI[bufIndex].SetActive( true );
				
			m_BUCAnime[(int)BUCPos] = BUC_ANIME.IN;
			m_BUCAnimeFrame[(int)BUCPos] = Time.time;
		}
		
		// スライドアウト描画
		private void SetSlideOutBUC( BUC_POS BUCPos, FLIP_TYPE FlipType )
		{
			int bufIndex = 12 + (int)BUCPos;
			// Inactive slots and slots already leaving are left alone, so slide-out-all lines are
			// harmless on empty slots.
			if ( m_ObjectUI[bufIndex].activeSelf == false ) { return; }
			if ( m_BUCAnime[(int)BUCPos] == BUC_ANIME.OUT ) { return; }
				
			m_BUCAnime[(int)BUCPos] = BUC_ANIME.OUT;
			m_BUCAnimeFrame[(int)BUCPos] = Time.time;
			
			// 向きをセット
			if( FlipType != FLIP_TYPE.NOT )
			{
				m_bCharacterFlip[(int)BUCPos] = ( FlipType == FLIP_TYPE.ON )? true : false;
				
				UITexture texture = m_ObjectUI[bufIndex].GetComponent<UITexture>();
				
				if( FlipType == FLIP_TYPE.ON )
				{
					texture.uvRect = new Rect( 1.0f, 0.0f, - 1.0f, 1.0f );	
				}
				else
				{
					texture.uvRect = new Rect( 0.0f, 0.0f, 1.0f, 1.0f );
				}
				
				int flip = (FlipType == FLIP_TYPE.ON) ? 1 : 0;
				// Snaps the slot to the resting X for its new facing so the slide starts from the
				// right place.
				m_ObjectUI[bufIndex].transform.SetLocalPosX( BUCPosX[flip][(int)BUCPos] );
			}
		}

		// BUCを更新します。
		private void Update_BUCAnime()
		{
			for ( int index = 0; index < 3; ++index ) 
			{
				int bufIndex = 12 + index;
				Vector3 vec3 = m_ObjectUI[bufIndex].transform.localPosition;
				
				// 現在の向きを取得し配列の添字として使うのに丁度いい状態に変える。
				int flip = m_bCharacterFlip[index] ? 1 : 0;
				
				// Hidden slots drop any running animation.
				if ( m_ObjectUI[bufIndex].activeSelf == false )
				{
					m_BUCAnime[index] = BUC_ANIME.NONE;
					m_BUCAnimeFrame[index] = 0.0f;
					continue;
				}
				if ( m_BUCAnime[index] == BUC_ANIME.NONE ) { continue; }
				
				// For example 0.25 s into a slide the rate is 0.5, so a left slot sliding in sits
				// at Lerp(-1050, -221, 0.5) = -635.5.
				float Rate = ( Time.time - m_BUCAnimeFrame[index] ) / BUC_ANIME_FRAME;

				// BUCUIの更新を行う
				if( m_BUCAnime[index] == BUC_ANIME.IN )
				{
					float posX = Mathf.Lerp( BUCSlidePosX[index], BUCPosX[flip][index], Rate );
					vec3.x = posX;
					m_ObjectUI[bufIndex].transform.localPosition = vec3;
					
					// After BUC_ANIME_FRAME the slot stays at its resting X and the animation
					// stops.
					if( m_BUCAnimeFrame[index] + BUC_ANIME_FRAME < Time.time )
					{
						m_BUCAnime[index] = BUC_ANIME.NONE;
						m_BUCAnimeFrame[index] = 0.0f;
					}
				}
				else if( m_BUCAnime[index] == BUC_ANIME.OUT )
				{
					// The reverse lerp moves back off screen and then hides the slot.
					float posX = Mathf.Lerp( BUCPosX[flip][index], BUCSlidePosX[index], Rate );
					vec3.x = posX;
					m_ObjectUI[bufIndex].transform.localPosition = vec3;
					if( m_BUCAnimeFrame[index] + BUC_ANIME_FRAME < Time.time )
					{
						m_BUCAnime[index] = BUC_ANIME.NONE;
						m_BUCAnimeFrame[index] = 0.0f;
						m_ObjectUI[bufIndex].SetActive( false );
					}
				}
			}
		}
		
		// 選択肢の設定
		private void SetChoice( string strMessage )
		{
			// Each line of the choice text fills one of the buttons Button_0 to Button_2.
			m_ObjectUI[16].SetActive( true );
			
			System.IO.StringReader strReader = new System.IO.StringReader( strMessage );
			for( int i = 0; i < 3; ++i )
			{
				GameObject objButton = m_ObjectUI[16].transform.FindChild( "Button_" + i.ToString() ).gameObject;
				
				// 行を読み込み
				string strLine = strReader.ReadLine();
				
				// Missing or empty lines hide their button, so a two-line choice hides Button_2.
				if( strLine == null || strLine.Length <= 0 )
				{
					objButton.SetActive( false );
					continue;
				}
				
				objButton.SetActive( true );
				objButton.transform.FindChild( "Label" ).GetComponent<UILabel>().text = strLine;

				// ボタン i のクリックは UserID i+1 でイベントUIへ届く（ボタンのプレハブが持つつながり）
				CUIOnClick onClick = objButton.GetComponent<CUIOnClick>();
				CUIButton button = objButton.GetComponent<CUIButton>();
				if( onClick != null )
				{
					onClick.uiPartsId = CUIManager.UI_PARTS_ID.EVENT;
					onClick.userId = i + 1;
				}
				// A delegate is added only when the button has none, so repeated choices do not
				// stack click handlers.
				if( onClick != null && button != null && button.onClick.Count == 0 )
				{
					button.onClick.Add( new EventDelegate( onClick, "UIOnClick" ) );
				}
			}
			
			// Both next-line cursors are hidden while a choice is on screen.
			SetNextCursor( WINDOW_TYPE.HIDE, false );
		}
	
		// イベントで使用する矢印のセット
		private void SetArrow( CEventMessageData.Param Param )
		{
			m_ObjectUI[15].SetActive( true );

			SPECIAL type = ( SPECIAL )Param.Special;
			
			// ARROW_D keeps 0 degrees; U turns 180, L 270 and R 90 around Z.
			float degree = 0.0f;
			if( type == SPECIAL.ARROW_U )
				degree = 180.0f;
			else if( type == SPECIAL.ARROW_L )
				degree = 270.0f;
			else if( type == SPECIAL.ARROW_R )
				degree = 90.0f;
			
			m_ObjectUI[15].transform.SetLocalRotZ( degree );
			
			float x = Param.Param_0;
			float y = Param.Param_1;
			// Param_0 and Param_1 give the arrow's local position.
			m_ObjectUI[15].transform.SetLocalPosXY( x, y );
		}
	
		// 押下待ちスチルを落とす
		private void ResetDisp()
		{
			// Clears the arrow and, when a special still is up, that still and its mask.
			m_ObjectUI[15].SetActive( false );
			
			if( m_ObjectUI[10].activeSelf )
			{
				m_ObjectUI[10].SetActive( false );
				
				CUIScreenMask.SetActive( false );
			}
		}
		
		// カーソル
		private void SetNextCursor( WINDOW_TYPE windowType, bool bDisp )
		{
			// The system window's cursor is its "Okuri" child; dialogue windows use slot 17.
			GameObject objCursor = m_ObjectUI[3].transform.FindChild( "Okuri" ).gameObject;
			
			if( bDisp == false )
			{
				m_ObjectUI[17].SetActive( false );
				objCursor.SetActive( false );
			}
			else
			{
				// The cursor is chosen from m_CurrentData.WindowType: 17 for dialogue types, the
				// system cursor for system types, and none for HIDE and tutorial windows.
				switch( m_CurrentData.WindowType )
				{
					case WINDOW_TYPE.NORMAL:
					case WINDOW_TYPE.SHOUT:
					case WINDOW_TYPE.THOUGHT:
						m_ObjectUI[17].SetActive( true );
						objCursor.SetActive( false );
						break;
						
					case WINDOW_TYPE.SYSTEM:
					case WINDOW_TYPE.SYSTEM_VARIABLE_0:
					case WINDOW_TYPE.SYSTEM_VARIABLE_1:
					case WINDOW_TYPE.SYSTEM_VARIABLE_2:
					case WINDOW_TYPE.SYSTEM_VARIABLE_3:
					case WINDOW_TYPE.SYSTEM_VARIABLE_4:
					case WINDOW_TYPE.SYSTEM_2:
					case WINDOW_TYPE.SYSTEM_3:
					case WINDOW_TYPE.SYSTEM_3_VARIABLE_0:
					case WINDOW_TYPE.SYSTEM_3_VARIABLE_1:
					case WINDOW_TYPE.SYSTEM_3_VARIABLE_2:
					case WINDOW_TYPE.SYSTEM_3_VARIABLE_3:
					case WINDOW_TYPE.SYSTEM_3_VARIABLE_4:
						objCursor.SetActive( true );
						m_ObjectUI[17].SetActive( false );
						break;
						
					case WINDOW_TYPE.HIDE:
					case WINDOW_TYPE.TUTORIAL_0:
					case WINDOW_TYPE.TUTORIAL_1:
					case WINDOW_TYPE.TUTORIAL_2:
					case WINDOW_TYPE.TUTORIAL_3:
					case WINDOW_TYPE.TUTORIAL_4:
						m_ObjectUI[17].SetActive( false );
						objCursor.SetActive( false );
						break;
				}
			}
		}
		
		private void UIEventOnClick( int UserID )
		{
			// ID 0 is the skip button, which ends the event unless the quest information panel is
			// open.
			if (UserID == 0 )
			{
				if ( m_QuestScene != null && m_QuestScene.IsPanelInformationOpening() )
				{
					// クエスト情報パネルを開いている間はスキップしない
					return;
				}

				EndScript();
			}
			else if( 1 <= UserID && UserID <= 3 )
			{
				// IDs 1 to 3 are the choice buttons, passed on as choices 0 to 2.
				SelectChoice( UserID - 1 );
			}
		}
		
		// チュートリアルかどうか
		private bool IsTutorialWindow( WINDOW_TYPE windowType )
		{
			// True for TUTORIAL_0 through TUTORIAL_4, compared as integers, so their values must
			// stay contiguous.
			if( (int)WINDOW_TYPE.TUTORIAL_0 <= (int)windowType &&
			    (int)windowType <= (int)WINDOW_TYPE.TUTORIAL_4 )
			{
				return ( true );
			}
			
			return ( false );
		}
		
		// 行に合わせて可変するウィンドウかどうか
		private bool IsVariableSystemWindow( WINDOW_TYPE windowType )
		{
			// Two contiguous ranges count: SYSTEM_VARIABLE_0 to 4 and SYSTEM_3_VARIABLE_0 to 4.
			if( (int)WINDOW_TYPE.SYSTEM_VARIABLE_0 <= (int)windowType &&
			    (int)windowType <= (int)WINDOW_TYPE.SYSTEM_VARIABLE_4 )
			{
				return ( true );
			}
			
			if( (int)WINDOW_TYPE.SYSTEM_3_VARIABLE_0 <= (int)windowType &&
			    (int)windowType <= (int)WINDOW_TYPE.SYSTEM_3_VARIABLE_4 )
			{
				return ( true );
			}
			
			return ( false );
		}
		
		// イベント用キャラ番号から固定キャラ番号を求める
		private int GetFixedCharacterID( int eventCharacterID )
		{
			// An index past the table's end asserts and falls back to fixed character 1.
			if( m_FixedCharacterIDTbl.Length <= eventCharacterID ) {
				Global.Assert( false, "固定キャラ番号テーブルの長さが不正です" );
				return ( 1 );
			}
			return ( m_FixedCharacterIDTbl[eventCharacterID] );
		}
	}
}
