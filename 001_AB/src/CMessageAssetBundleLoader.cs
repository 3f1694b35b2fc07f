/*
 * Loads the message asset bundle and reports one content entry, of type CMessageData, for the
 * message manager to read.
 */
using System;
using UnityEngine;

/// <summary>
/// メッセージのアセットバンドル読み込みクラス.
/// </summary>
public class CMessageAssetBundleLoader : CAssetBundleLoader
{
	// コンストラクタ.
	public CMessageAssetBundleLoader() : base(1) {}

	/// <summary>ファイル一覧.</summary>
	public static readonly string[] arrayFileName =
	{
		"All"
	};
	
	/// <summary>ファイル名を取得.</summary>
	public override string	GetFileName( int index )
	{
		// Only index 0 passes, matching the single entry in arrayFileName.
		Global.Assert( 0 <= index && index < 1 );
		// For index 0 this yields "AllMessage".
		return arrayFileName[index] + "Message";
	}
	
	/// <summary>型をを取得.</summary>
	public override Type	GetContentType( int index )
	{
		// Every index maps to CMessageData, whatever its value.
		return typeof(CMessageData);
	}


	/// <summary>ロード開始.</summary>
	public void StartLoading()
	{
		// テキスト読み込みに特化させる場合.
		StartLoading( 
			CAssetBundleURLManager.GetURL() + "MessageData2.unity3d",
			 CVersionData.GetCommonVersion( ASSET_BUNDLE_VERSION.MESSAGE_DATA )
		);
	}
}
