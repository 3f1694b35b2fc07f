/*
 * Reads a key=value text resource and keeps the value of the ANDROID key as the asset bundle URL.
 * Initialize must run before GetURL, which otherwise returns null.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public static class CAssetBundleURLManager
{
	const string strEXTERNAL_FILENAME = "Net/External/AssetBundlePath45"; 

	static Dictionary < string, int > ik;

#region Constructor
	static CAssetBundleURLManager()
	{
	}
#endregion

#region Read con f
	/// <summary>
	/// Each line is split on '=', and lines without '=' are skipped. Only the second part is kept,
	/// so "ANDROID=a=b" stores "a". A repeated ANDROID line overwrites the earlier value.
	/// </summary>
	static void ReadConfig( TextAsset rAsset )
	{
		StringReader rSR = new StringReader( rAsset.text );

		// 改行ごとのデータ
		string rData = string.Empty;

		// 終了するまでループ
		while( ( rData = rSR.ReadLine() ) != null )
		{
			string[] strArray = rData.Split( '=' );

			if( strArray.Length < 2 ) continue;

			string Key      = strArray[ 0 ];
			string Value    = strArray[ 1 ];

			switch( Key )
			{
			case "ANDROID":
				url = Value;
				break;

			default:
				break;
			}
		}
	}
#endregion

#region Initialize
	public static void Initialize()
	{
		TextAsset rAsset = Resources.Load( strEXTERNAL_FILENAME ) as TextAsset;
		// ReadConfig runs only when Global.Assert returns true for the loaded asset, so a missing
		// resource leaves url unset.
		if ( Global.Assert( rAsset != null ) )
		{
			ReadConfig( rAsset );
		}
	}
#endregion

	static string url;

#region Accessor
	public static string GetURL(){ return url; }
#endregion
}
