/*
 * Holds one protocol message as plain public fields: integer flags and counters, string IDs and
 * keys, times kept as strings, and a result code. The constructor gives every field a default. A
 * new object therefore has a fixed protocol version and no null strings before any caller fills it
 * in.
 */
using System;

/// <summary>
/// Serializable lets a serializer read and write the public fields below. Renaming or retyping one
/// of them changes the serialized form.
/// </summary>
[Serializable]
public class	JSONPack
{
	public string	PROTO_VERSION;				//	プロトコルバージョン
	public string	PROTO_LLID;					//	LLID タイトルごとのユーザーIDとして使う。
	public int		PROTO_SPREV;				//	前回保存S
	public int		PROTO_SCURRENT;				//	現在保存S
	public int		PROTO_SRAND;				//	乱数値S
	public string	PROTO_WKEY;					//	ポットのキー
	public int		PROTO_PRESENT;				//	プレゼント数
	public int		PROTO_LP;					//	ラヴィポイント
	public int		PROTO_SUB_RECOVER_TIME;
	public string	PROTO_EXP_BOOST_TIME;		//	盛り上がりタイム開始日時
	public string	PROTO_LP_SAVING_TIME;		//	スタミナ節約タイム開始日時
	public string	PROTO_ITEM_QUALITY_BOOST_TIME;	//	ラッキータイム開始日時
	public int		PROTO_ITEM_QUALITY_BOOST_VALUE;	//	ラッキータイムvalue
	public string	PROTO_HUNT_REQUEST_TIME0;		//	メガ報酬可能日時
	public string	PROTO_HUNT_REQUEST_TIME1;		//	ギガ報酬日時
	public string	PROTO_HUNT_REQUEST_TIME2;		//	テラ報酬可能日時
	public string	PROTO_HUNT_REQUEST_TIME3;		//	ペタ報酬可能日時

	public int		PROTO_EXP_BOOST_VALUE;			//	盛り上がりタイム
	public int		PROTO_LP_SAVING_VALUE;			//	スタミナ節約タイム
	public int		PROTO_IS_TUTORIAL;				//	チュートリアル中
	public int		PROTO_SPECIAL_GACHA_CAMPAIGN;	//	特別ガチャキャンペーン開催判定
	public int		PROTO_PARTY_GACHA_CAMPAIGN;		//	抽出パーティガチャキャンペーン開催判定
	public int		PROTO_APPLE;					//	公式アップル開催判定
	public int		PROTO_MAINTENANCE;				//	メンテナンス判定
	public int		PROTO_NO_MONETIZATION;			//	公式アップル指摘回避判定
	public int		PROTO_APP_MAJOR_VER;			//	現在のアプリバージョン
	public int		PROTO_APP_MINOR_VER;			//	現在のアプリバージョン
	public int		PROTO_AB_PREFAB_VER;			//	ジャスティス化
	public string	PROTO_SERVER_TIME;			//	サーバー時刻

	public int		PROTO_RESULT;				//	リザルト

	/// <summary>
	/// Strings start as string.Empty rather than null, so code reading a fresh object can call
	/// string members without a null check.
	/// </summary>
	public JSONPack()
	{
		// Every new object starts with this version string. A caller that needs another version
		// must overwrite it after construction.
		PROTO_VERSION = "0.900";
		PROTO_LLID = string.Empty;
		// PROTO_SPREV, PROTO_SCURRENT, PROTO_PRESENT and PROTO_LP start at -1 rather than 0. This
		// lets a fresh object be told apart from one whose value was set to zero.
		PROTO_SPREV = -1;
		PROTO_SCURRENT = -1;
		PROTO_SRAND = 0;
		PROTO_WKEY = string.Empty;
		PROTO_PRESENT = -1;
		PROTO_LP = -1;
		PROTO_SUB_RECOVER_TIME = 0;
		PROTO_EXP_BOOST_TIME = string.Empty;
		PROTO_LP_SAVING_TIME = string.Empty;
		PROTO_ITEM_QUALITY_BOOST_TIME = string.Empty;
		PROTO_ITEM_QUALITY_BOOST_VALUE = 0;
		PROTO_HUNT_REQUEST_TIME0 = string.Empty;
		PROTO_HUNT_REQUEST_TIME1 = string.Empty;
		PROTO_HUNT_REQUEST_TIME2 = string.Empty;
		PROTO_HUNT_REQUEST_TIME3 = string.Empty;

		// The remaining integers start at 0, so each flag-style field reads as off until a caller
		// sets it.
		PROTO_EXP_BOOST_VALUE = 0;
		PROTO_LP_SAVING_VALUE = 0;
		PROTO_IS_TUTORIAL = 0;
		PROTO_SPECIAL_GACHA_CAMPAIGN = 0;
		PROTO_PARTY_GACHA_CAMPAIGN = 0;
		PROTO_APPLE = 0;
		PROTO_MAINTENANCE = 0;
		PROTO_NO_MONETIZATION = 0;
		PROTO_APP_MAJOR_VER = 0;
		PROTO_APP_MINOR_VER = 0;
		PROTO_AB_PREFAB_VER = 0;
		PROTO_SERVER_TIME = string.Empty;

		PROTO_RESULT = 0;

	}

}
