using UnityEngine;

// スキルカードアセットバンドルローダー
// 1枚のカードの画像(SKILL_CARD_TEXTUREの順)を読み込む
public class CSkillCardAssetBundleLoader : CAssetBundleLoader
{
	// 読み込むカードのスチルNo
	private int stillNo;

	// コンストラクタ
	public CSkillCardAssetBundleLoader() : base( (int)SKILL_CARD_TEXTURE.NUM ) {}

	// ファイル名取得(継承)
	// index	: SKILL_CARD_TEXTURE
	public override string GetFileName( int index )
	{
		// スチルNo 12 の全体画像は "SkillCard0012_2"
		return string.Format( "SkillCard{0:0000}_{1}", stillNo, index );
	}

	// コンテンツ型取得(継承)
	public override System.Type GetContentType( int index )
	{
		return typeof(Texture2D);
	}

	// ローディング開始
	// stillNo	: カードのスチルNo
	// version	: カードのバンドルバージョン
	public void StartLoading( int stillNo, int version )
	{
		this.stillNo = stillNo;
		StartLoading(
			CAssetBundleURLManager.GetURL() + string.Format( "SkillCard/SkillCard{0:0000}.unity3d", stillNo ),
			version
			);
	}
}
