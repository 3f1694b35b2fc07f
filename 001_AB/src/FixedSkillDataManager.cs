/*
 * Keeps skill definitions, such as names, rank, artwork IDs, owning character, cost, processing ID
 * and cut-in layout, in a fixed-size array looked up by ID from 1 upward. The cut-in getters
 * unpack two coordinates stored in each of cutInX and cutInY.
 */
using UnityEngine;

#region スキル定義データ
// スキル定義データ
[System.Serializable]
public class CFixedSkillData
{
	public CFixedSkillData()
	{
	}

	/// <summary>
	/// cutInX and cutInY each pack two 12-bit values. Bits 12 to 23 hold the cut-out position and
	/// bits 0 to 11 the cut-in position.
	/// </summary>
	public const int	CUT_IN_MASK_CUT_OUT	= 0xFFF000;		// 抜き位置
	public const int	CUT_IN_MASK_CUT_IN	= 0xFFF;		// 配置位置

	public string		fullName;			// 正式名称
	public string		name;				// 名前　
	public string		explanation;		// 説明
	public int			rank;				// ランク
	public int			stillNo;			// スチルNo
	public int			stillID;			// 差分モデルバンドルのID
	public int			galleryNo;			// ギャラリーNo
	public int			bgStillID;			// 背景のスチル番号
	public int			effectStillID;		// 前景（エフェクト）のスチル番号
	public int			characterID;		// 使用可能妖魔ID
	public int			cost;				// コスト
	public int			influenceID;		// 内部処理ID（C#側がIDで読み分ける）
	public int			cutInType;			// カットインタイプ
	public int			cutInX;				// カットイン時のX座標
	public int			cutInY;				// カットイン時のY座標
	public int			cardAssetBundleVersion;	// カードのバンドルバージョン。カードガチャで使用します

	public int GetCutOutX()
	{
		// For cutInX 0x123456, the mask keeps 0x123000 and the shift gives 0x123; any bits above
		// 23 are dropped.
		return ( cutInX & CUT_IN_MASK_CUT_OUT ) >> 12;
	}

	public int GetCutOutY()
	{
		return ( cutInY & CUT_IN_MASK_CUT_OUT ) >> 12;
	}

	public int GetCutInX()
	{
		// For cutInX 0x123456, the result is 0x456.
		return ( cutInX & CUT_IN_MASK_CUT_IN );
	}

	public int GetCutInY()
	{
		return ( cutInY & CUT_IN_MASK_CUT_IN );
	}
}
#endregion

///
/// 定義データ管理クラス
///
[System.Serializable]
public class CFixedSkillDataManager
{
	public CFixedSkillDataManager( int num )
	{
		if( num < 0 ){
			Global.Assert( false );
			return;
		}
		this.arrayData	= new CFixedSkillData[num];
	}
	
	private bool IsIndexValid( int index ){ return( index >= 0 && index < arrayData.Length ); }
	private bool IsIDValid( int id ){ return( id > 0 && id < arrayData.Length ); }

	public int GetNum()
	{
		if( arrayData == null ){
			Global.Assert( false );
			return 0;
		}
		return arrayData.Length;
	}
	
	public CFixedSkillData GetData( int index )
	{
		if( arrayData == null ){
			Global.Assert( false );
			return null;
		}
		// Index 0 returns null without tripping the assertion. A negative or too-large index trips
		// it.
		if(	!IsIDValid( index ) ){
			Global.Assert( IsIndexValid( index ) );
			return null;
		}
		return arrayData[index];
	}
	
	CFixedSkillData[]		arrayData;	
}
