/// <summary>
/// UI共通の定義
/// </summary>
public static class CDefinition
{
	// ウィジェットの表示順(AdjustDepthWidgetで足す値)
	public enum Depth
	{
		BUILD_LIST_DIALOG	= 100,	// リストの上に出すダイアログ
		DIALOG				= 150,	// ダイアログの上に出すダイアログ(1つ下にスクリーンマスク)
	}
}
