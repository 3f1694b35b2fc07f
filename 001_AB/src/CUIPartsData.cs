/*
 * Describes a UI part by its class name and a list of prefabs, and builds that part on request.
 * CreateUIParts creates the class by reflection, instantiates each prefab into the part's
 * uiPartsList and places it in the scene by its put path. Only after that does it call
 * InitInternal, whose lookups through the first object need the list to be filled.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class CUIPartsData
{
	public enum PREFAB_TYPE
	{
		RESOURCE,
	}
	
	public struct SPrefabData
	{
		/// <summary>
		/// Used as a put path, GameObject.Find looks up "UI Root (2D)", and "Camera/Anchor/Panel"
		/// is then found beneath it.
		/// </summary>
		public const string uiRoot2D = "UI Root (2D)/Camera/Anchor/Panel";

		public PREFAB_TYPE prefabType;
		public string prefabPath;
		public string putPath;

		public SPrefabData( PREFAB_TYPE type, string path, string put )
		{
			prefabType = type;
			prefabPath = path;
			putPath    = put;
		}
	}
	
	private string className;
	private List<SPrefabData> prefabDatas;

	public CUIPartsData( string name, params SPrefabData[] prefab)
	{
		className   = name;
		prefabDatas = new List<SPrefabData>();
		prefabDatas.AddRange( prefab );
	}

	public CUIParts CreateUIParts()
	{
		CUIParts parts = CreateClass();
		if( parts == null )	return null;

		CreatePrefabs(parts);

		parts.InitInternal();

		return parts;
	}

	private CUIParts CreateClass()
	{
		// A type that is not a CUIParts gives null from the cast below, and the assert fails.
		// Activator also needs a public parameterless constructor.
		Type type = Type.GetType( className );
		if( type == null ){
			Global.Assert(false);
			return null;
		}

		CUIParts cuiParts = Activator.CreateInstance( type ) as CUIParts;
		Global.Assert( cuiParts != null );
		return cuiParts;
	}
	
	private GameObject GetPrefab( PREFAB_TYPE type, string path )
	{
		GameObject res = null;
		switch( type ){
		case PREFAB_TYPE.RESOURCE:
			res = CSingleton<CPrefabManager>.Instance.GetPrefab( path ) as GameObject;
			break;
	
		// 他のタイプはありえないので、アサート
		default:
			Global.Assert(false);
			break;
		}

		return res;
	}

	private void PutHierarchy(CUIParts parts, GameObject obj, string putPath)
	{
		// An empty path leaves the object wherever Instantiate put it.
		if( putPath == string.Empty )	return;

		// "../" alone parents the object to the first object in uiPartsList. "../A/B" parents it
		// to the child A/B beneath that object.
		if( putPath.StartsWith("../") ){
			Transform parent = parts.uiParts.transform;
			if( putPath.Length == 3 ){
				obj.transform.parent = parent;
				return;
			}
			Transform tmp = parent.FindChild(putPath.Substring(3));
			Global.Assert(tmp != null);
			if( tmp != null ){
				obj.transform.parent = tmp;
			}
			return;
		}
		// Any other path must contain a '/'. With none, IndexOf gives -1 and Substring throws.
		int i         = putPath.IndexOf('/');
		string sample = putPath.Substring(0, i);
		GameObject find = GameObject.Find(sample);
		Global.Assert(find != null);
		if( find != null ){
			Transform tmp = find.transform.FindChild(putPath.Substring( i + 1));
			Global.Assert(tmp != null);
			if( tmp != null ){
				obj.transform.parent = tmp;
			}
		}
	}

	private void CreatePrefabs(CUIParts parts)
	{
		foreach( SPrefabData data in prefabDatas ){
			GameObject prefab = GetPrefab( data.prefabType, data.prefabPath );
			// A missing prefab ends the loop, and CreateUIParts still goes on to InitInternal with
			// the objects made so far.
			if( prefab == null )	return;
		
			GameObject uiPartsInstance = CSingleton<CInstanceManager>.Instance.Instantiate( prefab ) as GameObject;
			Global.Assert( uiPartsInstance != null );
			if( uiPartsInstance == null ){
				return;
			}

			parts.uiPartsList.Add( uiPartsInstance );

			// Reparenting comes before the reset below because changing a parent keeps the world
			// position. Zero and one then put the object at its new parent's origin at unit scale.
			PutHierarchy( parts, uiPartsInstance, data.putPath );
	
			// Local座標・サイズの設定
			uiPartsInstance.transform.localPosition = Vector3.zero;
			uiPartsInstance.transform.localScale    = Vector3.one;
		}
	}
}
