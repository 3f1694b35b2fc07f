/*
 * Asset bundle loader for banner stills. Entry n is requested as a Texture2D named banner_ plus n
 * in at least two digits, so 3 gives banner_03 and 12 gives banner_12. StartLoading fetches
 * BannerStill.unity3d from the asset bundle URL with the BANNER_STILL version.
 */
using UnityEngine;

public class CUIBannerStlAssetBundleLoader : CAssetBundleLoader
{
    public CUIBannerStlAssetBundleLoader( int num )
        : base( num )
    {
    }

    public override string GetFileName( int index )
    {
        string fileName = string.Format( "banner_{0:00}", index );
        return fileName;
    }

    public override System.Type GetContentType( int index )
    {
        return typeof( Texture2D );
    }

    public void StartLoading()
    {
        string path = CAssetBundleURLManager.GetURL() + "/BannerStill.unity3d";
        StartLoading( path, CVersionData.GetCommonVersion(ASSET_BUNDLE_VERSION.BANNER_STILL) );
    }
};
