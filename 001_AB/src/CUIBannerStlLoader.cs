/*
 * Downloads banner still textures from asset bundles, one loader slot per fixed banner entry, and
 * keeps them in a dictionary keyed by banner ID. Initialize must run first, since it sizes the
 * slot array and bookkeeping to the fixed banner count. LoadAll, Load and Add are polled
 * repeatedly. Each returns true while a bundle is still downloading and false once its work is
 * done. The shared loading flag lets only one bundle start at a time, loadingIndex carries the
 * scan position between polls, and GetTexture reads the results.
 */
using System;
using System.Collections.Generic;

public static class CUIBannerStlLoader {
	private static CSingleAssetBundleLoader[]	arrayLoader;
	/// <summary>
	/// Per banner ID, whether a download was started; it is set before the download finishes, so a
	/// resumed scan skips that ID.
	/// </summary>
	private static List<bool>					loadList;
	private static Dictionary<int,UnityEngine.Texture2D>	textureList;
	/// <summary>
	/// Banner ID the polling scans resume from; Initialize and Terminate reset it to zero.
	/// </summary>
	private static int                          loadingIndex;
	private static bool							loading = false;

	static CUIBannerStlLoader() {}

	public static void Initialize()
	{
		loading	= false;
		
		int num	= CGameData.GetFixedBannerDataNum();
		arrayLoader	= new CSingleAssetBundleLoader[num];
		loadList	= new List<bool>();
		textureList	= new Dictionary<int, UnityEngine.Texture2D>();
		for( int lp=0;lp<num;lp++ ){
			arrayLoader[lp]	= new CSingleAssetBundleLoader();
			loadList.Add(false);
		}
		loadingIndex = 0;
		
		UnityEngine.Resources.UnloadUnusedAssets();
		System.GC.Collect();
	}
	
	public static void Terminate()
	{
		loading	= false;
		for( int lp=0;lp<arrayLoader.Length;lp++ ){
			if(arrayLoader[lp] != null) {
				arrayLoader[lp].Dispose(); arrayLoader[lp] = null;
			}
			if(loadList != null) {
				loadList[lp] = false;
			}
			if(textureList != null) {
				// Keys stay in the dictionary with null values, so a later Add overwrites them
				// while Load's dictionary Add hits the existing key.
				textureList[lp] = null;
			}
		}
		loadingIndex	= 0;
		
		UnityEngine.Resources.UnloadUnusedAssets();
		System.GC.Collect();
	}
	
	public static bool LoadAll()
	{
		int num	= CGameData.GetFixedBannerDataNum();
		// Starting at loadingIndex lets a call made after returning true resume the bundle still
		// downloading; with loading still set, the start block is skipped and only the wait
		// repeats.
		for(int lp=loadingIndex;lp<num;lp++ ){
			if(!loading) {
				if(loadList[lp]) {
					loadingIndex++;
					continue;
				}
				
				// The ID is zero-padded to four digits, e.g. banner 7 gives
				// BannerStillS0007.unity3d after the base URL.
				arrayLoader[lp].StartLoading(CAssetBundleURLManager.GetURL()+
				                             string.Format("Still/BannerS/BannerStillS{0:0000}.unity3d", lp),
				                             CVersionData.GetCommonVersion(ASSET_BUNDLE_VERSION.BANNER_STILL));
				loading	= true;
				loadList[lp] = true;
			}
			
			if(arrayLoader[lp].WaitLoading()) {
				return true;
			}
			
			UnityEngine.Texture2D tex	= arrayLoader[lp].GetContent() as UnityEngine.Texture2D;
			
			textureList.Add(lp, tex);
			loadingIndex++;
			loading = false;
		}
		return false;
	}

	public static bool Load(List<int> active)
	{

		int num	= CGameData.GetFixedBannerDataNum();
		for(int lp=loadingIndex;lp<num;lp++ ){
			if(!loading) {
				if(loadList[lp]) {
					loadingIndex++;
					continue;
				}
				
				// IDs not in active are stepped over without a download, and loadList stays false
				// for them.
				if(!IsNeedLoad(lp,active)){
					loadingIndex++;
					continue;
				}


				
				arrayLoader[lp].StartLoading(CAssetBundleURLManager.GetURL()+
				                             string.Format("Still/BannerS/BannerStillS{0:0000}.unity3d", lp),
				                             CVersionData.GetCommonVersion(ASSET_BUNDLE_VERSION.BANNER_STILL));
				loading	= true;
				loadList[lp] = true;
			}
			
			if(arrayLoader[lp].WaitLoading()) {
				return true;
			}
			
			UnityEngine.Texture2D tex	= arrayLoader[lp].GetContent() as UnityEngine.Texture2D;
			
			try
			{
                // Dictionary.Add throws ArgumentException when the ID already has an entry, e.g. a
                // null one left by Terminate; it is logged and the existing value stays.
                textureList.Add(lp, tex);
			}catch(ArgumentException e)
			{
				if(e != null)
				{
					UnityEngine.Debug.LogError(e.Message+" Banner ID :"+lp+" Texture Name:"+tex.name);
				}

			}

			loadingIndex++;
			loading = false;
		}
		return false;
	}

    public static bool Add(int bannerID)
    {
		UnityEngine.Texture2D temp;
		// Returns at once when a texture for the ID is already held; a null entry falls through
		// and is reloaded.
		if(textureList.TryGetValue( bannerID, out	temp))
		{
			if(temp != null)
			{
				return false;
			}

		}

        // If another download is in flight, the start is skipped and this call only waits on the
        // slot for bannerID.
        if (!loading)
        {
            arrayLoader[bannerID].StartLoading(CAssetBundleURLManager.GetURL() +
                                     string.Format("Still/BannerS/BannerStillS{0:0000}.unity3d", bannerID),
                                     CVersionData.GetCommonVersion(ASSET_BUNDLE_VERSION.BANNER_STILL));
            loading = true;
			loadList[bannerID] = true;
        }

        if (arrayLoader[bannerID].WaitLoading())
        {
            return true;
        }

        UnityEngine.Texture2D tex = arrayLoader[bannerID].GetContent() as UnityEngine.Texture2D;

		// A key left with a null value, such as after Terminate, is overwritten here.
		textureList[bannerID] = tex;
        loading = false;

        return false;
    }

	public static bool IsNeedLoad(int bannerID,List<int> active)
	{
		foreach(int i in active)
		{
			if(i == bannerID)
			{
				return true;
			}
		}
		return false;
	}
	


	public static UnityEngine.Texture2D GetTexture( int stillID ){

		if(textureList == null)
		{
			Global.Warn("BannerStl No has Dictionary");
			return null;
		}
		// The first lookup only probes for the key, so a missing ID gives a warning and null
		// instead of an exception.
		try{
			UnityEngine.Texture2D temp = textureList[stillID];
		}
		catch( System.Collections.Generic.KeyNotFoundException ex)
		{
			if(ex != null)
			{
				Global.Warn("Get Banner Still [ "+ stillID +" ] is missing "+ex.Message);
				return null;
			}
			
		}
		return textureList[stillID];
	}

}
