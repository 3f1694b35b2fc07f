/*
 * Describes a ground bundle holding three textures, giving the base loader each content's name and
 * type by index, and builds the bundle URL from a ground ID. CONTENT values match the array
 * indices.
 */
using System;
using UnityEngine;

public class CQuestGroundAssetBundleLoader : CAssetBundleLoader
{
	public enum CONTENT
	{
		GROUND_TEXTURE,
		ROAD_TEXTURE,
		OBJECT_TEXTURE,
		NUM
	}

	public static readonly string[] arrayFileName = new string[] { "Ground", "Road", "Object" };

	public static readonly Type[] arrayContentType = new Type[] { typeof(Texture2D), typeof(Texture2D), typeof(Texture2D) };

	public CQuestGroundAssetBundleLoader()
		: base(3)
	{
	}

	public override string GetFileName(int index)
	{
		Global.Assert(index >= 0 && index < 3);
		return arrayFileName[index];
	}

	public override Type GetContentType(int index)
	{
		Global.Assert(index >= 0 && index < 3);
		return arrayContentType[index];
	}

	public void StartLoading(int groundID, int version)
	{
		// Ground ID 7 gives "QuestGround/Ground0007.unity3d" after the base URL.
		StartLoading(CAssetBundleURLManager.GetURL() + string.Format("QuestGround/Ground{0:0000}.unity3d", groundID), version);
	}
}
