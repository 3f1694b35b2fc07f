/*
 * Holds the defeat count for one monster species. Clear resets only the count, so the species ID
 * set by Init, Copy or SetSpecies is kept after a clear.
 */
using UnityEngine;
using System;

[Serializable]
public class CMonsterData
{
	// モンスター種類ID
	// 8bit
	// 読み取り：○
	// 書き込み：×
	private	byte species;
	// 討伐済モンスター数
	// 32bit
	// 読み取り：○
	// 書き込み：○
	private	int defeated;

	public CMonsterData()
	{
		// IDを設定
		species = 0;

		// データを消去
		Clear();
	}
	// 指定した値で初期化
	public void Init( byte _species, int _defeated )
	{
		// Init stores both values as given, with no range checks.
		species = _species;
		defeated = _defeated;
	}
	// データを消去
	public void Clear()
	{
		defeated = 0;
	}

	// 指定データをコピー
	public void Copy( CMonsterData data )
	{
		species = data.species;
		defeated = data.defeated;
	}

	// モンスター種類ID関連
	public byte GetSpecies()
	{
		return species;
	}
	public void SetSpecies( byte _species )
	{
		species =_species;
	}

	// 討伐済みモンスター数関連
	public int GetDefeated()
	{
		return defeated;
	}
	public void SetDefeated( int _defeated )
	{
		defeated = _defeated;
	}
}
