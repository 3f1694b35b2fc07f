using UnityEngine;

/// <summary>
/// フォントカラー
/// </summary>
public static class FontColor
{
	// 淡い黒
	public static Color Normal = new Color32( 73, 27, 0, 255 );
	// 白
	public static Color NormalWhite = new Color32( 248, 248, 248, 255 );
	// 赤
	public static Color NormalRed = new Color32( 255, 71, 71, 255 );
	// 青
	public static Color NormalBlue = new Color32( 0, 107, 206, 255 );

	// リストボタン : 通常
	public static Color ListBtnNormal = new Color32( 248, 248, 248, 255 );
	// リストボタン : 押下
	public static Color ListBtnPress = new Color32( 255, 219, 67, 255 );
	// リストボタン : 無効化
	public static Color ListBtnDisable = new Color32( 142, 142, 142, 255 );

	// イベントボタン : 通常
	public static Color EventBtnNormal = new Color32( 255, 255, 229, 255 );
	// イベントボタン : 押下
	public static Color EventBtnPress = new Color32( 19, 72, 154, 255 );
	// イベントボタン : 無効化
	public static Color EventBtnDisable = new Color32( 142, 142, 142, 255 );


	/// <summary>
	/// UILabel追加フォントカラーを設定.
	/// </summary>
	public static void SetUILabel( UILabel uiLabel, Color color )
	{
		// Only the RGB of the given colour is used; the label keeps its current alpha, so a fade
		// in progress is not undone by a colour change.
		if ( uiLabel != null ) {
			Color col = new Color( color.r, color.g, color.b, uiLabel.color.a );
			uiLabel.color = col;
		}
	}
}
