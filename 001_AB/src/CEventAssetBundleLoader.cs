/*
 * Describes the five event data assets in one asset bundle for the base loader. Each ASSET_TYPE
 * value indexes both the file name table and the content type switch, and NUM gives the count.
 * StartLoading starts the download from the URL manager's base address, using the common version
 * of the event check data.
 */
using UnityEngine;

/// <summary>
/// Boot時にイベント用アセットバンドルをロードする準備までを行うクラス.
/// </summary>
public class CEventAssetBundleLoader : CAssetBundleLoader
{
	#region 定数
	public enum ASSET_TYPE
	{
		CHECK_3 = 0,
		PROCESS,
		APPEAR_2,
		FIXED,
		FIXED_CHECK,

		NUM
	};

	/// <summary>
	/// Order must match ASSET_TYPE, because GetFileName indexes this array with the enum value.
	/// </summary>
	public static readonly string[]	arrayFileName = new string[]{
		"EventCheck3",
		"EventProcess",
		"EventAppear2",
		"EventFixed",
		"EventFixedCheck"
	};
	#endregion // 定数

	/// <summary>
	/// コンストラクタ.
	/// </summary>
	public CEventAssetBundleLoader() : base( (int)ASSET_TYPE.NUM )
	{
	}

	#region プロパティ
	public override string GetFileName( int index )
	{
		Global.Assert( index >= 0 && index < (int)ASSET_TYPE.NUM );
		return arrayFileName[index];
	}

	public	override System.Type GetContentType( int index )
	{
		// An index outside the enum falls through the switch and returns null.
		switch( (ASSET_TYPE)index )
		{
		case ASSET_TYPE.CHECK_3:		return typeof( EVENT.CEventCheckData3 );
		case ASSET_TYPE.PROCESS:		return typeof( EVENT.CEventProcessData );
		case ASSET_TYPE.APPEAR_2:		return typeof( EVENT.CEventAppearData2 );
		case ASSET_TYPE.FIXED:			return typeof( EVENT.CEventFixedData );
		case ASSET_TYPE.FIXED_CHECK:	return typeof( EVENT.CEventFixedCheckData );
		}

		// ここに来たら分類に失敗している
		return null;
	}
	#endregion // プロパティ

	#region 関数
	/// <summary>
	/// ローダー開始.
	/// </summary>
	public	void StartLoading()
	{
		StartLoading( CAssetBundleURLManager.GetURL() + "Event/EventCheckData2.unity3d",
						CVersionData.GetCommonVersion( ASSET_BUNDLE_VERSION.EVENT_CHECK_DATA2 ) );
	}
	#endregion // 関数
}
