// 定義値
public static class Def {
	// GameObjectのレイヤー
	public enum LAYER {
		UI_2D = 8,	// 2D UIのタッチ判定レイヤー（CUIItemGalleryPageなどが直接8を入れているもの）
	}
}
