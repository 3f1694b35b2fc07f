/*
 * Loads skill thumbnail textures from one asset bundle and puts them on UI textures. The loader
 * subclass maps an index to a file name and a content type. The static loader sizes that loader
 * from the skill table, starts and polls the download, and hands out textures by still number.
 * CUISkillCardStlManager looks up a skill's still number and applies the matching texture.
 * Initialize must run before LoadAll or GetTexture, and Terminate drops the loader.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


//==============================================================================
// スキルカードの画像有効
//==============================================================================
public class CUISkillStlSAssetBundleLoader : CAssetBundleLoader
{
	public CUISkillStlSAssetBundleLoader(int num) : base(num) 
	{ }

	public override string GetFileName ( int index )
	{
		// Pads the index to four digits with leading zeros, so index 7 gives "Thumbnail0007".
		return string.Format( "Thumbnail{0:0000}", index );
	}

	public override Type GetContentType( int index )
	{
		return typeof( Texture2D );
	}

	public void StartLoading(List<int> listIndex)
	{
		StartLoading( CAssetBundleURLManager.GetURL() + "SkillThumbnail.unity3d", CVersionData.GetCommonVersion(ASSET_BUNDLE_VERSION.SKILL_STILL), listIndex.ToArray());
	}

	public void StartLoading()
	{
		StartLoading( CAssetBundleURLManager.GetURL() + "SkillThumbnail.unity3d", CVersionData.GetCommonVersion(ASSET_BUNDLE_VERSION.SKILL_STILL));
	}
}

// For Loading
public static class CUISkillStlSLoader
{
	static CUISkillStlSAssetBundleLoader		loader;
	static List<int>							listQueue;
	static bool									loading;
	static bool									terminated;

	static CUISkillStlSLoader()
	{
			  terminated = false;
	}

   	public static void Initialize()
   	{
		int datanum = CGameData.GetFixedSkillDataNum();
		int indexMax = 0;
		// Starts at 1, so the entry at index 0 is never counted. Sizing the loader by the largest
		// stillNo plus one lets a still number serve directly as a slot index, even where numbers
		// are unused; a largest stillNo of 40 gives 41 slots.
		for( int i=1; i<datanum; i++ ){
			CFixedSkillData data = CGameData.GetFixedSkillData( i );
			if ( data == null) {
				Global.Warn();
				continue;
			}
			if (indexMax < data.stillNo) indexMax = data.stillNo;
		}
		
		loader = new CUISkillStlSAssetBundleLoader( (indexMax+1) );	// 使われていない番号があるため
		listQueue = new List<int>();
		loading = false;
		terminated = false;
	}

	public static void Terminate()
	{
		loading = false;
		if (listQueue != null) {
			listQueue.Clear();
			listQueue = null;
		}
		if (loader != null) {
			loader.Dispose();
			loader = null;
		}
		System.GC.Collect();
		
		terminated = true;
	}

	public static bool IsTerminated()
	{
		return terminated;
	}

	public static bool LoadAll()
	{
	    if( loader == null ){
			Global.Warn();
			return false;
		}

	    // The load is started only once. If WaitLoading returns false, the flag is cleared and the
	    // next call starts the load again.
	    if( loading == false ){
			loader.StartLoading();
			loading = true;
		}

		if( loader.WaitLoading() ){
			return true;
		}
		loading = false;
		return false;
	}

	public static float GetProgress()
	{
		// There is no null check here, so this call is only valid between Initialize and
		// Terminate.
		return loader.GetProgress();
	}


	public static Texture2D GetTexture(int stillID)
	{
		if( loader == null ){
			Global.Warn();
			return null;
		}
		return (Texture2D)loader.GetContent(stillID);
	}
}

public class CUISkillCardStlManager
					: CSingleton<CUISkillCardStlManager>
{
	public void SetupTexture(UITexture texture, int skillID)
	{
		Global.Assert( texture != null );
		Global.Assert(skillID == 0 || CGameData.IsSkillIDValid(skillID) );

		CFixedSkillData fixedData = CGameData.GetFixedSkillData(skillID);
		if (fixedData == null) {
			Global.Warn();
			return;
		}
		// The uvRect set below starts at 0, so a positive skill ID shows the left 0.7207031 of the
		// texture's width, and ID 0 shows the full width.
		texture.mainTexture = CUISkillStlSLoader.GetTexture(fixedData.stillNo);
		// 新UVで指定
		texture.uvRect   = new Rect( 0, 0, skillID > 0 ? 0.7207031f : 1f, 1 );
	}
}
