/*
 * Loads map text data from bundles of ten maps. Map 237 opens MapData023.unity3d as entry 7, and
 * GetFileName(7) then names MapData237.
 */
using UnityEngine;
using System;

public class CMapDataAssetBundleLoader : CAssetBundleLoader {
	
	public const int NUM_CONTENT = 10;
	public const int NUM_PER_VERSION = 100;

	int offset;
	
	public CMapDataAssetBundleLoader() : base( NUM_CONTENT ) {
	}

	public override string GetFileName( int index ) {
		return string.Format( "MapData{0:000}", offset*NUM_CONTENT + index );
	}

	public override Type GetContentType( int index ) {
		return typeof( TextAsset );
	}

	public void StartLoading( int mapID, int version ) {
		// GetFileName reads offset, so offset is set here before loading starts.
		offset = mapID / NUM_CONTENT;
		StartLoading( CAssetBundleURLManager.GetURL() + string.Format( "Map/MapData{0:000}.unity3d", offset ), version, mapID % NUM_CONTENT );
	}
}
