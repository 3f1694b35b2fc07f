/*
 * Loads the sound-effect asset bundle as AudioClips, naming each of its 144 entries by casting the
 * index to SE_ID and asking CSoundManager for that name.
 */
using UnityEngine;

// SEアセットバンドルローダー
public class CSEAssetBundleLoader : CAssetBundleLoader
{
	// コンストラクタ
	public	CSEAssetBundleLoader():base(144){}

	// ファイル名取得(継承)
	// index	: ファイルインデックス
	public override string	GetFileName(int index)
	{
		// Indexes must fall in 0..143, matching the count given to the base constructor.
		Global.Assert( 0 <= index && index < 144 );
		return CSoundManager.GetNameSE((SE_ID)index);
	}

	// コンテンツ型取得(継承)
	// index	: ファイルインデックス
	public override System.Type GetContentType(int index)
	{
		return typeof(AudioClip);
	}

	// ローディング開始
	public	void	StartLoading()
	{
		StartLoading(
			CAssetBundleURLManager.GetURL() + "Sound/SE.unity3d",
			CVersionData.GetCommonVersion(ASSET_BUNDLE_VERSION.SOUND_EFFECT)
			);
	}
}
