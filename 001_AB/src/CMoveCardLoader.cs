using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 移動カード: the six move-card faces (powers 1 to 6) of each character that has them, one bundle
/// a character ("MoveCard/MoveCardNNNN.unity3d"). Initialize queues every such character; Cache
/// downloads them one a call until it returns false, keeping the faces for GetTexture when
/// Initialize was told to load them.
/// </summary>
public static class CMoveCardLoader
{
	public const int CARD_NUM = 6;

	private class CMoveCardAssetBundleLoader : CAssetBundleLoader
	{
		public CMoveCardAssetBundleLoader() : base( CARD_NUM ) {}

		public override string GetFileName( int index )
		{
			return string.Format( "movecard_{0}", index + 1 );
		}

		public override System.Type GetContentType( int index )
		{
			return typeof( Texture2D );
		}
	}

	private static CMoveCardAssetBundleLoader	loader;
	private static bool							loading;
	private static bool							load;
	private static int							loadingIndex;
	private static List< int >					listQueue;
	private static Dictionary< int, Texture2D[] >	dictionaryTexture;

	/// 初期化.
	public static void Initialize( bool bLoad )
	{
		loader = new CMoveCardAssetBundleLoader();
		loading = false;
		load = bLoad;
		loadingIndex = 0;
		listQueue = new List< int >();
		dictionaryTexture = new Dictionary< int, Texture2D[] >();

		for( int characterID = 1; characterID < CGameData.GetFixedCharacterDataNum(); characterID++ )
		{
			CFixedCharacterData data = CGameData.GetFixedCharacterData( characterID );
			if( data != null && data.moveCardAssetBundleVersion >= 0 )
			{
				listQueue.Add( characterID );
			}
		}
	}

	/// 終了.
	public static void Terminate()
	{
		if( listQueue != null )
		{
			listQueue.Clear();
			listQueue = null;
		}
		if( Global.Assert( loader != null ) )
		{
			loader.Dispose();
		}
		if( dictionaryTexture != null )
		{
			foreach( Texture2D[] textures in dictionaryTexture.Values )
			{
				foreach( Texture2D texture in textures )
				{
					if( texture != null )
					{
						Resources.UnloadAsset( texture );
					}
				}
			}
			dictionaryTexture.Clear();
			dictionaryTexture = null;
		}
	}

	/// <summary>
	/// キューを元にキャッシュ: true while a bundle is still downloading.
	/// </summary>
	public static bool Cache()
	{
		while( loadingIndex < listQueue.Count )
		{
			int characterID = listQueue[ loadingIndex ];
			if( !loading )
			{
				CFixedCharacterData data = CGameData.GetFixedCharacterData( characterID );
				loader.StartLoading( CAssetBundleURLManager.GetURL() + string.Format( "MoveCard/MoveCard{0:0000}.unity3d", characterID ), data.moveCardAssetBundleVersion );
				loading = true;
			}
			if( loader.WaitLoading() )
			{
				return true;
			}
			if( load )
			{
				Texture2D[] textures = new Texture2D[ CARD_NUM ];
				for( int i = 0; i < CARD_NUM; i++ )
				{
					textures[ i ] = loader.GetContent( i ) as Texture2D;
				}
				dictionaryTexture[ characterID ] = textures;
			}
			loading = false;
			loadingIndex++;
		}
		loadingIndex = 0;
		listQueue.Clear();
		return false;
	}

	/// 進捗度状況取得.
	public static float GetProgress()
	{
		if( listQueue == null || listQueue.Count <= 0 )
		{
			return 1.0f;
		}
		return ( loadingIndex + loader.GetProgress() ) / listQueue.Count;
	}

	/// <summary>
	/// The face of power powerIndex + 1 of a character whose cards were loaded; null otherwise.
	/// </summary>
	public static Texture2D GetTexture( int characterID, int powerIndex )
	{
		Texture2D[] textures;
		if( dictionaryTexture == null || !dictionaryTexture.TryGetValue( characterID, out textures ) )
		{
			Global.Warn();
			return null;
		}
		return textures[ powerIndex ];
	}
}
