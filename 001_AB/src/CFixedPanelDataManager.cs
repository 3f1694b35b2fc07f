/*
 * Describes panel entries and a manager that returns an entry by position. Each entry has a name,
 * an explanation, still and pop-up IDs, a trigger timing, an influence ID and a packed nextPanel
 * value. The manager accepts positions 0 to Length-1 and calls Global.Assert(false) on anything
 * else or on a null array.
 */
using UnityEngine;
using System;

[Serializable]
public class CFixedPanelData
{
	public enum OPPORTUNITY : int
	{
		/// <summary>
		/// The members take the values 0 to 8 in order, and NUM is 9.
		/// </summary>
		QUEST_START					,	// クエスト開始
		CREATURE_STOP				,	// キャラ停止時
		PLAYER_STOP					,	// プレイヤー停止時
		MONSTER_STOP				,	// モンスター停止時
		CREATURE_MOUNT				,	// キャラ上陸時
		PLAYER_MOUNT				,	// プレイヤー上陸時
		MONSTER_MOUNT				,	// モンスター上陸時
		PLAYER_TURN_START			,	// プレイヤーターン開始
		MONSTER_TURN_START			,	// モンスターターン開始

		NUM
	}
	
	/// <summary>
	/// nextPanel packs two values: the low 8 bits give the next panel number, from 0 to 255, and
	/// bit 30 flags a mask target. Neither method reads the other bits.
	/// </summary>
	public const int NEXT_PANEL_MASK	= 0xff;
	
	public const int MASK_TARGET_MASK	= (1 << 30);

	public string name;				// 名前
	public string explanation;		// タイルの補足説明
	public int stillID;				// スチルID
	public int popUpID;				// 吹き出しID
	public OPPORTUNITY opportunity;	// タイミング
	public int influenceID;			// 影響先ID
	public int nextPanel;			// 次のパネルNo

	public CFixedPanelData()
	{		
	}
	
	//--------------------------------------------------
	// 次のパネルNoを返す
	//--------------------------------------------------
	public int GetNextPanel()
	{
		return nextPanel & NEXT_PANEL_MASK;
	}
	
	//--------------------------------------------------
	// 対象かどうかを返す
	//--------------------------------------------------
	public bool IsMaskTarget()
	{
		// With nextPanel 0x40000005, GetNextPanel gives 5 and this returns true. With 0x105,
		// GetNextPanel also gives 5 but this returns false.
		return ((nextPanel & MASK_TARGET_MASK ) != 0 );
	}
};

[System.Serializable]
public class CFixedPanelDataManager
{
	private CFixedPanelData[] arrayData;
	
	//==================================================
	// データを作る
	//==================================================
	public CFixedPanelDataManager(int num)
	{
		if( num < 0 )
		{
			Global.Assert(false);
			return;
		}
		arrayData = new CFixedPanelData[num];
	}
	
	//==================================================
	// チェック
	//==================================================
	//--------------------------------------------------
	// INDEXは正しいかどうか
	//--------------------------------------------------
	private bool IsPanelIndexValid(int index)
	{
		return index >=0 && index < arrayData.Length;
	}
	
	//==================================================
	// Public関数
	//==================================================
	//--------------------------------------------------
	// データ数を取得する
	//--------------------------------------------------
	public int GetNum()
	{
		if( arrayData == null )
		{
			Global.Assert(false);
			return 0;
		}
		return arrayData.Length;
	}
	//--------------------------------------------------
	// IDを渡してデータを取得する
	//--------------------------------------------------
	public CFixedPanelData GetData(int index)
	{
		if(arrayData==null)
		{
			Global.Assert(false);
			return null;
		}
		if( !IsPanelIndexValid(index))
		{
			Global.Assert(false);
			return null;
		}
		return arrayData[index];
	}
}
