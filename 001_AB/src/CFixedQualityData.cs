/*
 * Serializable record of a base item ID, a quality, a costume ID, and five-slot arrays of
 * additional property IDs and their appearance probabilities.
 */
using UnityEngine;

[System.Serializable]
public class CFixedQualityData
{
	public const int NUM_PROPERTY = 5;

	// ベースアイテムID
	public int regularItemID;
	// 品質
	public int quality;
	// 追加プロパティID
	public int[] arrayPropertyID;	// サイズ：NUM_PROPERTY
	// 出現確率
	public int[] arrayProbability;	// サイズ：NUM_PROPERTY
	//ドレス
	public int costumeID;
	// コンストラクタ
	public CFixedQualityData()
	{
		arrayPropertyID = new int[NUM_PROPERTY];
		arrayProbability = new int[NUM_PROPERTY];
	}
}
