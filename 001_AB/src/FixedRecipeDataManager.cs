/*
 * Keeps recipe definitions. Each CFixedRecipeData names a finished item and up to four materials,
 * stored as parallel arrays of type, ID, count and quality, plus a term, price and book ID.
 * CFixedRecipeDataManager holds them in a fixed-size array indexed from 0. It returns null for a
 * bad index or when a negative count left the array uncreated.
 */
using UnityEngine;

#region 行列定義データ
///
/// 定義データ
///
[System.Serializable]
public class CFixedRecipeData
{
	public CFixedRecipeData()
	{
		// All four material arrays have 4 slots and are read at the same index. The ID in slot k
		// is a category ID or an item ID depending on arrayMaterialType[k].
		arrayMaterialType		= new CFixedRecipeData.MATERIAL_TYPE[NUM_MATERIAL];
		arrayMaterialID			= new int[NUM_MATERIAL];
		arrayNumMaterial		= new int[NUM_MATERIAL];
		arrayMaterialQuality	= new int[NUM_MATERIAL];	// 素材No.
	}

	/// <summary>
	/// NONE is rejected, so only CATEGORY and ITEM count as a real material. A slot left at its
	/// default value 0 reads as NONE.
	/// </summary>
	static public bool IsMaterialTypeValid( CFixedRecipeData.MATERIAL_TYPE value ){ return ( value > MATERIAL_TYPE.NONE && value < MATERIAL_TYPE.NUM ); }

	public const int		NUM_MATERIAL	= 4;
	public int				itemID;				// 完成品（アイテムID）

	// 素材
	public enum MATERIAL_TYPE
	{
		NONE	= 0,	// なし
		CATEGORY,		// カテゴリー
		ITEM,			// アイテム
		NUM
	};
	public CFixedRecipeData.MATERIAL_TYPE[]	arrayMaterialType;	// 素材タイプ（カテゴリー、アイテム）
	public int[]				arrayMaterialID;		// 素材ID（カテゴリーID、アイテムID）
	public int[]				arrayNumMaterial;		// 素材数
	public int[]				arrayMaterialQuality;	// 素材No.
	// 条件
	public int					term;					// 日数
	public int					price;					// 費用
	// 関連情報
	public int					bookID;					// 書物ID
}

///
/// 定義データ管理クラス
///
[System.Serializable]
public class CFixedRecipeDataManager
{
	public CFixedRecipeDataManager( int num )
	{
		if( num < 0 ){
			Global.Assert( false );
			return;
		}
		// Only empty slots are created, and each entry is null until assigned.
		this.arrayData	= new CFixedRecipeData[num];
	}
	
	private bool IsIndexValid( int index ){ return( index >= 0 && index < arrayData.Length ); }
	
	public int GetNum()
	{
		if( arrayData == null ){
			Global.Assert( false );
			return 0;
		}
		return arrayData.Length;
	}
	
	public CFixedRecipeData GetData( int index )
	{
		if( arrayData == null ){
			Global.Assert( false );
			return null;
		}
		// Unlike the ID-based managers, this one accepts index 0.
		if(	!IsIndexValid( index ) ){
			Global.Assert( false );
			return null;
		}
		return arrayData[index];
	}
	
	CFixedRecipeData[]		arrayData;	
}
#endregion
