/*
 * Plain serializable record pairing a scenery object ID with an asset bundle page version.
 */
using UnityEngine;

// 固定データ地面クラス
[System.Serializable]
public class CFixedGroundData
{
	public int				sceneryObjectID;				// 風景オブジェクトID
	public int				assetBundleVersion;				// アセットバンドルのページVer
}
