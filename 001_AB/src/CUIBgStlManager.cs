using UnityEngine;



//----------------------------------------------------------------
/// <summary>
/// 背景用のStl置いとくスクリプト
/// </summary>
public class CUIBgStlManager : CSingleton<CUIBgStlManager>
{
	/// <summary>
	/// 背景画像達
	/// </summary>
	public enum BG : int
	{
		ATELIER	= 0,	// アトリエ
		LIBRARY	= 1,	// 図書館

		CASTLE_GATE	= 3,	// 城門
		SHOP		= 4,	// ショップ
		LOGIN_BONUS	= 6,	// ログインボーナス
		PAMELA_SHOP	= 7,	// パメラの店
		QP_EXCHANGE	= 8,	// QP交換
	}


	//--------------------------------

	/// コンストラクタ
	public CUIBgStlManager()
	{
	}


	//--------------------------------

	/// <summary>
	/// 背景テクスチャをセットする
	/// </summary>
	/// <param name="texture">背景</param>
	/// <param name="bg">背景enum</param>
	public void SetupTexture(UITexture texture, BG bg)
	{
		Global.Assert(texture != null);

		// Pads to two digits, e.g. SHOP (4) loads "UI/BG/ui_bg_04"; a missing file leaves the
		// texture null.
		string texturePath = "UI/BG/ui_bg_" + ((int)bg).ToString("00");
		texture.mainTexture = Resources.Load(texturePath) as Texture2D;
	}

}
