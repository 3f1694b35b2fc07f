using UnityEngine;

namespace EVENT
{
	public enum RELEASE_TYPE {
		/// <summary>未リリース</summary>
		UNPUBLISHED = 0,
		/// <summary>パブリケーション</summary>
		PUBLICATION,
		/// <summary>パブリケーション終了後</summary>
		PUBLIC_EXIT,
		NUM,
	}

	/// <summary>
	/// The values are stored as plain integers, so inserting a state shifts every state after it.
	/// </summary>
	public enum STATE {
		//--------------------------------------------------
		// 未読スキップでも強制停止させたい状態
		//--------------------------------------------------
		NORMAL,

		WAIT_TOUCH,
		WAIT_FRAME,
		WAIT_SELECT,	/* 選択肢待ち */
		WAIT_FADE,		/* フェード演出	*/
		WAIT_BUC_ANM,	/* バックアップ切り替え待ち */
		LOCATION_ANM,	/* 場所演出 */
		WAIT_QUEST_WINDOW,	/* クエストウィンドウ終了待ち */
		STEP_WAIT,		// ステップウェイト

		//--------------------------------------------------
		// 未読スキップ時に内部処理だが、流したい状態
		//--------------------------------------------------

		STILL_FADE_OUT,	/* 静止画のフェードアウト */
		/// <summary>
		/// The spelling "STIlL_LOAD", with a lower-case l, is the real identifier and must be
		/// matched exactly.
		/// </summary>
		STIlL_LOAD,		/* 静止画のロード(ここでは先読み待ちをする) */
		STILL_FADE_IN,	/* 静止画のフェードイン */

		//--------------------------------------------------

		END,

		/// <summary>
		/// NUM follows END, so it equals the number of states, 13, and can size per-state tables.
		/// </summary>
		NUM,
	}

	// WindowType(crp)と同じ
	public enum WINDOW_TYPE {
		NORMAL,		/* 通常会話 */
		SHOUT,		/* 叫び会話 */
		THOUGHT,	/* 心の声 */
		SYSTEM,		/* システム通知 */
		HIDE,		/* 会話ウィンドウ非表示 */
		MONOLOGUE,	/* 独白 */
		TUTORIAL_0,
		TUTORIAL_1,
		TUTORIAL_2,
		TUTORIAL_3,
		TUTORIAL_4,
		SYSTEM_VARIABLE_0,
		SYSTEM_VARIABLE_1,
		SYSTEM_VARIABLE_2,
		SYSTEM_VARIABLE_3,
		SYSTEM_VARIABLE_4,
		SYSTEM_2,		// 画面右下に表示のチュートリアルウィンドウ
		SYSTEM_3,		// イベントのシステム画面
		SYSTEM_3_VARIABLE_0,
		SYSTEM_3_VARIABLE_1,
		SYSTEM_3_VARIABLE_2,
		SYSTEM_3_VARIABLE_3,
		SYSTEM_3_VARIABLE_4,

		//--------------------------------------------------
		// 特殊メッセージ
		//--------------------------------------------------
		SAME = 32,	/* 同じ */
	}

	/// <summary>
	/// DUMMY is 0 and CHALLEMGE_CLEAR is 19, so NUM is 20.
	/// </summary>
	public enum TRIGGER_TYPE {
		DUMMY,
		OPENING,			// オープニング
		TUTORIAL,			// チュートリアル
		QUEST_START,		// クエスト開始時
		QUEST_START_SERIES,	// クエストシリーズ開始時
		QUEST,				// クエスト実行中
		QUEST_CLEAR,		// クエストクリア時
		MAP,				// マップ
		MAP_SERIES,			// マップシリーズ
		MIX,				// 調合(チュートリアルも含め単品作成などで調合画面に入った時)
		MIX_COMPLETE,		// 調合完了
		PARTY,				// 編成
		GACHA,				// ガシャ
		SHOP,				// ショップ
		FRIEND,				// 友達派遣
		RESULT,				// リザルト
		TOWN,				// タウン
		CUSTOMER,			// 客
		MAIN_MENU,			// メインメニュー
		CHALLEMGE_CLEAR,	// チャレンジモードクリア

		NUM,

		/// <summary>
		/// NONE is pinned at 31, outside the counted range, so loops up to NUM never visit it.
		/// </summary>
		NONE = 31,
	};

	public enum VERSION {
		VER_0_0,
		VER_1_0,
		VER_2_0,
		VER_3_0,
	}

	//------------------------------
	public enum STILL_ID {
		DUMMY,

		// シナリオ
		EVENT_MA01_060,	/* メイン01 060 */
		EVENT_MZ02_070,	/* メインイベント 祭り */
		EVENT_QC01_140,	/* サブ01 140 */
		EVENT_QC02_140,	/* サブ02 140 */
		EVENT_QC03_150,	/* サブ03 150 */
		EVENT_QC04_010,	/* サブ04 010 */
		EVENT_QC04_150,	/* サブ04 150 */
		EVENT_QC05_010,	/* サブ05 010 */
		EVENT_QC05_160,	/* サブ05 150 */
		EVENT_QC06_060,	/* サブ06 060 */
		EVENT_QN02_060,	/* ネコ02 060 */
		EVENT_QN02_070,	/* ネコ02 070 */
		EVENT_QN04_070,	/* ネコ04 070 */
		EVENT_QN05_040,	/* ネコ05 040 */

		// ヘルプ
		EVENT_QC01_015,	/* サブ01 015 */
		EVENT_QC01_045,	/* サブ01 045 */
		EVENT_QC02_025,	/* サブ02 025 */
		EVENT_QC02_035,	/* サブ02 035 */
		EVENT_QC03_035,	/* サブ03 035 */
		EVENT_QC03_055,	/* サブ03 055 */
		EVENT_QC04_035,	/* サブ04 035 */
		EVENT_QC04_075,	/* サブ04 075 */
		EVENT_QC06_045,	/* サブ06 045 */
		EVENT_QC06_095,	/* サブ06 095 */

		/// <summary>
		/// The number in the name is not the value: EVENT_STILL_27 is 25 and EVENT_STILL_36 is 34.
		/// </summary>
		EVENT_STILL_27,
		EVENT_STILL_28,
		EVENT_STILL_29,
		EVENT_STILL_30,
		EVENT_STILL_31,
		EVENT_STILL_32,
		EVENT_STILL_33,
		EVENT_STILL_34,
		EVENT_STILL_35,
		EVENT_STILL_36,

		NUM,

		/// <summary>
		/// ALL_NUM is 37, two above NUM (35), so anything sized by ALL_NUM has two slots past the
		/// last named still.
		/// </summary>
		ALL_NUM = 37,
	}

	public enum SPECIAL {
		NONE,					/* なし */
		BACKGROUND,				/* 背景 */
		OK,						/* OK */
		YES_NO,					/* YES NO */
		ARROW_U,				/* 矢印_上 */
		ARROW_D,				/* 矢印_下 */
		ARROW_R,				/* 矢印_右 */
		ARROW_L,				/* 矢印_左 */
		UNKNOWN,				/* 不明 */
		NAME_HIDE,				/* 名前表示なし */
		FULL_NAME,				/* 名前表示初期化 */
		PLAY_SE,				/* SEを流す */
		STOP_SE,				/* すべてのSEを停止させる */
		PLAY_BGM,				/* BGMを流す */
		STOP_BGM,				/* BGMを停止させる */
		DISP_EFFECT,			/* エフェクト表示 */
		HIDE_EFFECT,			/* エフェクト非表示 */
		WAIT,					/* 文字表示に待ちをいれる */
		SELECT,					/* 選択肢表示 */
		JUMP_0,					/* ジャンプ番号0 */
		JUMP_1,					/* ジャンプ番号1 */
		JUMP_2,					/* ジャンプ番号2 */
		SELECT_END,				/* 選択肢終了(ジャンプ必須) */
		FADE_OUT,				/* BUCバックアップ画像のフェードアウト演出 */
		FADE_IN,				/* BUCバックアップ画像のフェードイン演出 */
		BUC_ANM_WAIT,			/* バックアップ切り替えアニメーション待ち */
		EVENT_STILL,			/* 静止画 */
		ITEM_STILL,				/* アイテム静止画 */
		MONSTER_STILL,			/* クエストモンスター静止画 */
		SPRCIAL_STILL,			/* スペシャル静止画 */
		HOME,					/* HOMEにもどる */
		QUEST_WINDOW,			/* クエストウィンドウ */
		SET_SKIP,				/* 既読スキップ可能、設定スキップ可能 */
		BRANCH,					/* 分岐 */
		BRANCH_0,				/* 分岐番号0 */
		BRANCH_1,				/* 分岐番号1 */
		BRANCH_END,				/* 分岐終了(ジャンプ必須) */

		NUM,
	}

	/// <summary>
	/// Each RESERVE_nn equals nn (RESERVE_04 is 4), and NUM is 16.
	/// </summary>
	public enum WORK_ID {
		NONE,

		SCENE_CHANGE,			/* 途中でシーン切り替えをするかどうか */
		LAST_EVENT_ID,			/* 前回実行したイベントのID */
		TUTORIAL_COUNTER,		/* チュートリアルカウンター */

		RESERVE_04,				/* 04 */
		RESERVE_05,				/* 05 */
		RESERVE_06,				/* 06 */
		RESERVE_07,				/* 07 */
		RESERVE_08,				/* 08 */
		RESERVE_09,				/* 09 */
		RESERVE_10,				/* 10 */
		RESERVE_11,				/* 11 */
		RESERVE_12,				/* 12 */
		RESERVE_13,				/* 13 */
		RESERVE_14,				/* 14 */
		RESERVE_15,				/* 15 */

		NUM
	}

	//------------------------------
	// オブジェクトタイプ
	enum OBJECT_TYPE {
		BG,
		FULL_BG,
		MSG_WINDOW,
		SYSTEM_WINDOW,
		TUTORIAL_WINDOW,
		TEXT_MESSAGE,
		FULL_NAME,
		LOCATION,
		EVENT_STILL,
		ITEM_STILL,
		SUB_WINDOW,
		SCREEN,
		BUC_L,
		BUC_C,
		BUC_R,
		ARROW,
		CHOICE,
		NEXT_CURSOR,
		ASPECT_WALL,
		ASPECT_WALL_L,

		NUM,
	}
	// ユーザー入力による動作確認用
	public enum USER_ID {
		SKIP,
		CHOICE_0,	/* 選択肢0 */
		CHOICE_1,	/* 選択肢1 */
		CHOICE_2,	/* 選択肢2 */
	}

	//------------------------------
	// プロセスID
	public enum PROCESS_ID {
		NONE,

		//--------------------------------------------------
		FLAG_OFF,
		FLAG_ON,
		//--------------------------------------------------
		WORK_ALL_SET_VALUE,
		WORK_INC,
		WORK_DEC,
		WORK_FORCE_VALUE,	//完全操作可能
		//--------------------------------------------------
		ITEM_GET,
		ITEM_LOST,
		//--------------------------------------------------
		MONEY_GET,
		MONEY_LOST,
		MONEY_FORCE_VALUE,	//完全操作可能
		//--------------------------------------------------
		CHARA_PARTY_PARAM_ADD,
		CHARA_PARTY_PARAM_SUB,
		CHARA_PARTY_PARAM_FORCE_VALUE,	//完全操作可能
		//--------------------------------------------------
		CHARA_JOIN,
		HOM_SEND,

		NUM,
	}
}
