/*
 * Loads one character's voice asset bundle, where every entry is an AudioClip named from the
 * stored character ID and the entry index, and the caller sets the entry count.
 */
using UnityEngine;

// ボイスアセットバンドルローダー
public class CVoiceAssetBundleLoader : CAssetBundleLoader
{
	// キャラクタID
	private int	m_CharacterID;

	// コンストラクタ
	public CVoiceAssetBundleLoader(int characterID, int num):base(num)
	{
		m_CharacterID = characterID;
	}

	// キャラクタID取得
	public	int	GetCharacterID(){ return m_CharacterID; }

	// ファイル名取得(継承)
	// index	: ファイルインデックス
	public override string	GetFileName(int index)
	{
		// For example, character 3 and index 12 give "v_03_0012".
		return	"v_" + m_CharacterID.ToString("00") + "_" + index.ToString("0000");
	}

	// コンテンツ型取得(継承)
	// index	: ファイルインデックス
	public override System.Type GetContentType(int index)
	{
		return typeof(AudioClip);
	}

	// ローディング開始
	public	void	StartLoading(int characterID)
	{
		// The path is built from the ID passed here, so 3 gives "Sound/VOICE_03.unity3d".
		StartLoading(
			CAssetBundleURLManager.GetURL() + "Sound/VOICE_" + characterID.ToString("00") + ".unity3d",
			CVersionData.GetCommonVersion(ASSET_BUNDLE_VERSION.SOUND_VOICE)
			);
	}
}
