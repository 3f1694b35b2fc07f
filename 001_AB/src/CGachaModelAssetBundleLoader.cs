/*
 * Describes the gacha model bundle to its base loader as eight GameObject contents. The enum gives
 * each content an index, arrayFileName gives the asset name at that index, and StartLoading
 * fetches GachaModel.unity3d with the shared gacha version.
 */
using UnityEngine;
using System;

public class CGachaModelAssetBundleLoader : CFastAssetBundleLoader
{
    public enum CONTENT
    {
        WOOD_BARREL = 0,
        COPPER_BARREL,
        SILVER_BARREL,
        GOLD_BARREL,
        RAINBOW_BARREL,
        RAINBOW2_BARREL,
        CANNON01,    //巨大砲台ガチャ用
		CANNON02,
		/// <summary>
		/// NUM is the content count (8) passed to the base constructor; arrayFileName must keep one
		/// entry per value, in this order.
		/// </summary>
		NUM,
    }

	public static readonly string[] arrayFileName =
	{
		"gacha_barrel00", //WOOD_BARREL = 0,
		"gacha_barrel01", //COPPER_BARREL,
		"gacha_barrel02", //SILVER_BARREL,
		"gacha_barrel03", //GOLD_BARREL,
		"gacha_barrel04", //RAINBOW_BARREL,
		"gacha_barrel05", //RAINBOW2_BARREL,
		"gacha_cannon01", //CANNON01,  //巨大砲台ガチャ用
		"gacha_cannon02"  //CANNON02,
	};

	public CGachaModelAssetBundleLoader () : base((int)CONTENT.NUM)
	{

	}

	public override string GetFileName(int index)
	{
        // An out-of-range index is reported by the assertion before the array is read.
        Global.Assert(index >= 0 && index < (int)CONTENT.NUM);
		return arrayFileName[index];
	}

	public override Type GetContentType(int index)
	{
		// Every content is requested as a GameObject, whatever the index.
		return typeof(GameObject);
	}

	public void StartLoading()
	{
		StartLoading(CAssetBundleURLManager.GetURL() + "Model/Gacha/GachaModel.unity3d", CVersionData.GetCommonVersion(ASSET_BUNDLE_VERSION.GACHA_MODEL));
	}

}
