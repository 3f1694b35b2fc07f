/*
 * Keeps character face textures in memory in two ways. The two small sizes, TYPE 0 and 1, are each
 * loaded as a whole set by a CUICharacterStlAssetBundleLoader through LoadAll0 or LoadAll1. For
 * the larger types, Add queues character IDs and Load downloads one bundle per character into
 * arrayTexture. All types share one loading flag, so only one of Load, LoadAll0 and LoadAll1 may
 * be in progress at a time, each called per frame until it returns false.
 */
using System;
using UnityEngine;
using System.Collections.Generic;



//----------------------------------------------------------------
/// <summary>
/// 各キャラクターの表情アイコンファイルのバンドルローダー
/// 各キャラごとに表情ファイル数が異なるので特殊なローダーにしてます
/// </summary>
public class CUICharacterStlAssetBundleLoader : CAssetBundleLoader
{
	/// タイプ
	CUICharaStlManager.TYPE type;



	/// <summary>
	/// コンストラクタ
	/// </summary>
	/// <param name="type">ロードファイルタイプ</param>
	/// <param name="num">ローダーが扱うAssetBundleの総数</param>
	public CUICharacterStlAssetBundleLoader(CUICharaStlManager.TYPE type, int num) : base(num)
	{
		// Only the two whole-set types are accepted. Any other type raises a warning, and type
		// keeps its default value 0, FACE_128x128.
		if (type != CUICharaStlManager.TYPE.FACE_128x128 &&
			type != CUICharaStlManager.TYPE.FACE_192x156)
		{
			Global.Warn();
			return;
		}

		this.type = type;
	}



	/// <summary>
	/// ロードファイル名を返す
	/// </summary>
	/// <param name="index">アセットバンドルのインデックス</param>
	/// <returns>ロードファイルパス</returns>
	public override string GetFileName(int index)
	{
		if (type == CUICharaStlManager.TYPE.FACE_128x128)
		{
			// The index is padded to two digits, so 7 gives stl_face_128x128_07. Every type other
			// than FACE_128x128 uses the 192x156 names.
			return string.Format("stl_face_128x128_{0:00}", index);
		}
		else
		{
			return string.Format("stl_face_192x156_{0:00}", index);
		}
	}

	/// <summary>
	/// コンテンツオブジェクトの型を返す
	/// </summary>
	/// <param name="index">アセットバンドルのインデックス</param>
	/// <returns>コンテンツオブジェクトの型</returns>
	public override System.Type GetContentType(int index)
	{
		return typeof(Texture2D);
	}

	/// <summary>
	/// 順次バンドルロード開始処理
	/// </summary>
	/// <param name="listIndex">アセットバンドル番号リスト</param>
	public void StartLoading(List<int> listIndex)
	{
		// The whole set comes from one bundle named by the numeric type, such as
		// CharacterStill0.unity3d. It is versioned by CHARACTER_STILL0 for 128x128 and by
		// CHARACTER_STILL1 otherwise.
		int commonVersion = CVersionData.GetCommonVersion(type == CUICharaStlManager.TYPE.FACE_128x128 ? ASSET_BUNDLE_VERSION.CHARACTER_STILL0 : ASSET_BUNDLE_VERSION.CHARACTER_STILL1);
		StartLoading(CAssetBundleURLManager.GetURL() + "CharacterStill" + (int)type + ".unity3d", commonVersion, listIndex.ToArray());
	}

	/// <summary>
	/// 順次バンドルロード開始処理
	/// </summary>
	public void StartLoading()
	{
		int commonVersion = CVersionData.GetCommonVersion(type == CUICharaStlManager.TYPE.FACE_128x128 ? ASSET_BUNDLE_VERSION.CHARACTER_STILL0 : ASSET_BUNDLE_VERSION.CHARACTER_STILL1);
		StartLoading(CAssetBundleURLManager.GetURL() + "CharacterStill" + (int)type + ".unity3d", commonVersion);
	}
}







//----------------------------------------------------------------
/// <summary>
/// キャラクターの各種アイコンテクスチャをロードしておくためのクラス
/// </summary>
public static class CUICharacterStlLoader
{
	/// ローダー群（プレイヤーは全ファイルまとめてでロード開始できるクラスで管理）
	static CUICharacterStlAssetBundleLoader loader0;
	static CUICharacterStlAssetBundleLoader loader1;

	/// AssetBundleローダー
	static CSingleAssetBundleLoader[] arrayLoader;

	/// キュー
	static List<int>[] arrayListQueue;

	/// ロード開始時のキューの数
	static int[] arrayListCount;

	/// 読込フラグ
	static bool loading;

	/// 読み込んだTexture2Dキャッシュ
	static Texture2D[][] arrayTexture;



	/// <summary>
	/// クラスが由来するクラスが有る場合は警告を吐くため、staticコンストラクタを使います
	/// </summary>
	static CUICharacterStlLoader()
	{
		arrayLoader = new CSingleAssetBundleLoader[(int)CUICharaStlManager.TYPE.NUM];
		arrayListQueue = new List<int>[(int)CUICharaStlManager.TYPE.NUM];
		arrayListCount = new int[(int)CUICharaStlManager.TYPE.NUM];
		loading = false;
		arrayTexture = new Texture2D[(int)CUICharaStlManager.TYPE.NUM][];
	}

	/// <summary>
	/// 初期化処理
	/// </summary>
	/// <param name="type">顔アイコンエタイプ</param>
	public static void Initialize(CUICharaStlManager.TYPE type)
	{
		if ((int)type < 0 || (int)type >= (int)CUICharaStlManager.TYPE.NUM)
		{
			Global.Warn();
			return;
		}

		// Types 0 and 1 get a whole-set loader and no queue, so Load skips them. The other types
		// get a single-bundle loader and an empty queue.
		if (type == CUICharaStlManager.TYPE.FACE_128x128)
		{
			loader0 = new CUICharacterStlAssetBundleLoader(type, CGameData.GetFixedCharacterDataNum());
		}
		else
		if (type == CUICharaStlManager.TYPE.FACE_192x156)
		{
			loader1 = new CUICharacterStlAssetBundleLoader(type, CGameData.GetFixedCharacterDataNum());
		}
		else
		{
			arrayLoader[(int)type] = new CSingleAssetBundleLoader();
			arrayListQueue[(int)type] = new List<int>();
			arrayListCount[(int)type] = 0;
		}

		loading = false;
		// The cache is sized by the fixed character count and indexed by character ID, so queued
		// IDs must be below that count.
		arrayTexture[(int)type] = new Texture2D[CGameData.GetFixedCharacterDataNum()];
	}

	/// <summary>
	/// 終了時処理
	/// </summary>
	/// <param name="type">顔アイコンエタイプ</param>
	public static void Terminate(CUICharaStlManager.TYPE type)
	{
		if ((int)type < 0 || (int)type >= (int)CUICharaStlManager.TYPE.NUM)
		{
			Global.Warn();
			return;
		}

		if (type == CUICharaStlManager.TYPE.FACE_128x128)
		{
			if (loader0 != null)
			{
				loader0.Dispose();
				loader0 = null;
			}
		}
		else
		if (type == CUICharaStlManager.TYPE.FACE_192x156)
		{
			if (loader1 != null)
			{
				loader1.Dispose();
				loader1 = null;
			}
		}
		else
		{
			if (arrayLoader[(int)type] != null)
			{
				arrayLoader[(int)type].Dispose();
				arrayLoader[(int)type] = null;
			}
		}

		if (arrayListQueue[(int)type] != null)
		{
			arrayListQueue[(int)type].Clear();
			arrayListQueue[(int)type] = null;
		}

		arrayListCount[(int)type] = 0;

		loading = false;

		if (arrayTexture[(int)type] != null)
		{
			foreach (Texture2D texture in arrayTexture[(int)type])
			{
				if (texture == null)
					continue;
				// Only textures that Load cached are unloaded here. For types 0 and 1 the array
				// stays empty, and their textures are held by the loader disposed above.
				Resources.UnloadAsset(texture);
			}

			Array.Clear(arrayTexture[(int)type], 0, arrayTexture[(int)type].Length);
			arrayTexture[(int)type] = null;
		}

		// 開放処理
		Resources.UnloadUnusedAssets();

		System.GC.Collect();
	}

	/// <summary>
	/// キューを追加する
	/// </summary>
	/// <param name="type">顔アイコンタイプ</param>
	/// <param name="characterID">キャラクターID</param>
	public static void Add(CUICharaStlManager.TYPE type, int characterID)
	{
		// Types 0 and 1 are rejected because they load as whole sets. Add also needs Initialize
		// for the type, since the queue is used without a null check.
		if ((int)type < 0 || type == CUICharaStlManager.TYPE.FACE_128x128 || type == CUICharaStlManager.TYPE.FACE_192x156 || (int)type >= (int)CUICharaStlManager.TYPE.NUM)
		{
			Global.Warn();
			return;
		}

		if (!CGameData.IsCharacterIDValid(characterID))
		{
			Global.Warn();
			return;
		}

		// キューを追加処理
		if (arrayListQueue[(int)type].Contains(characterID))
		{
			// すでに入っていたら何もせず戻る
			return;
		}

		arrayListQueue[(int)type].Add(characterID);
		// This count is reset to the queue length on every Add and is the denominator in
		// GetProgress.
		arrayListCount[(int)type] = arrayListQueue[(int)type].Count;
	}

	/// <summary>
	/// 読込処理
	/// </summary>
	/// <returns>true:読込中</returns>
	public static bool Load()
	{
		for (int type = 0; type < arrayLoader.Length; type++)
		{
			if (arrayLoader[type] == null)
			{
				continue;
			}

			if (arrayListQueue[type] == null)
			{
				continue;
			}

			// An item leaves the front of the queue only when it is done, so the head is the item
			// in progress across calls. Types are drained in index order.
			while (arrayListQueue[type].Count > 0)
			{
				int queueValue = arrayListQueue[type][0];

				// 読込中でなければ読み込み開始
				if (!loading)
				{
					// 固定キャラデータ取得
					CFixedCharacterData fixedCharacterData = CGameData.GetFixedCharacterData(queueValue);
					if (fixedCharacterData == null)
					{
						Global.Warn();
						arrayListQueue[type].RemoveAt(0);
						// An ID with no fixed data is dropped with a warning, and no download
						// starts for it.
						continue;
					}

					// Type and ID both go into the path, so type 2 and ID 5 give
					// Still/Character2/CharacterStill205.unity3d, with the character's still
					// version.
					arrayLoader[type].StartLoading(CAssetBundleURLManager.GetURL() + string.Format("Still/Character{0:0}/CharacterStill{0:0}{1:00}.unity3d", type, queueValue), fixedCharacterData.stillAssetBundleVersion);
					loading = true;
				}

				// 読込処理
				if (arrayLoader[type].WaitLoading())
				{
					// Returning with loading still true makes the next call wait on the same
					// bundle instead of starting it again.
					return true;
				}

				// キャッシュ取得
				arrayTexture[type][queueValue] = (Texture2D)arrayLoader[type].GetContent();

				arrayListQueue[type].RemoveAt(0);

				loading = false;
			}
		}

		return false;               // 全部読み込み終わった
	}

	/// <summary>
	/// 読込処理
	/// </summary>
	/// <returns>true:読込中</returns>
	public static bool LoadAll0()
	{
			if (loader0 == null)
			{
				Global.Warn();
				return false;
			}

				// 読込中でなければ読み込み開始
				if (!loading)
				{
					// The shared flag makes the start happen once. The call must then be repeated
					// until it returns false before any other load begins.
					loader0.StartLoading();
					loading = true;
				}

				// 読込処理
				if (loader0.WaitLoading())
				{
					return true;
				}

				loading = false;

		return false;               // 全部読み込み終わった
	}

	/// <summary>
	/// 読込処理
	/// </summary>
	/// <returns>true:読込中</returns>
	public static bool LoadAll1()
	{
		if (loader1 == null)
		{
			Global.Warn();
			return false;
		}

		// 読込中でなければ読み込み開始
		if (!loading)
		{
			loader1.StartLoading();
			loading = true;
		}

		// 読込処理
		if (loader1.WaitLoading())
		{
			return true;
		}

		loading = false;

		return false;               // 全部読み込み終わった
	}


	/// <summary>
	/// 読込中の進捗率を返却する
	/// </summary>
	/// <returns>進捗率</returns>
	public static float GetProgress(CUICharaStlManager.TYPE type)
	{
		if ((int)type < 0 || (int)type >= (int)CUICharaStlManager.TYPE.NUM)
		{
			Global.Warn();
			return 0.0f;
		}

		if (type == CUICharaStlManager.TYPE.FACE_128x128)
		{
			return loader0.GetProgress();
		}
		else
		if (type == CUICharaStlManager.TYPE.FACE_192x156)
		{
			return loader1.GetProgress();
		}
		else
		{
		if (arrayListQueue[(int)type] == null)
		{
			Global.Warn();
			return 0.0f;
		}
		if (arrayListCount[(int)type] == 0)
		{
			Global.Warn();
			return 0.0f;
		}
		// The fraction of queued items that are finished. For example, 4 added and 3 still queued
		// give (4 - 3) / 4 = 0.25. An Add after some items finish resets the count to the queue
		// length, so 2 left plus one added gives 0.
		return (float)(arrayListCount[(int)type] - arrayListQueue[(int)type].Count) / (float)arrayListCount[(int)type];
		}
	}

	/// <summary>
	/// キャッシュしてあるテクスチャを返す
	/// </summary>
	/// <param name="characterID">キャラクターID</param>
	/// <returns>テクスチャ</returns>
	public static Texture2D GetTexture(CUICharaStlManager.TYPE type, int characterID)
	{
		if ((int)type < 0 || (int)type >= (int)CUICharaStlManager.TYPE.NUM)
		{
			Global.Warn();
			return null;
		}

		// IDチェック
		if (!CGameData.IsCharacterIDValid(characterID))
		{
			Global.Warn();
			return null;
		}

		if (type == CUICharaStlManager.TYPE.FACE_128x128)
		{
			if (loader0 == null)
			{
				Global.Warn();
				return null;
			}
			// Whole-set types are read from their loader, with the character ID as the bundle
			// index.
			return (Texture2D)loader0.GetContent(characterID);

		}
		else
		if (type == CUICharaStlManager.TYPE.FACE_192x156)
		{
			if (loader1 == null)
			{
				Global.Warn();
				return null;
			}
			return (Texture2D)loader1.GetContent(characterID);

		}
		else
		{

		// テクスチャのキャッシュが無ければ読み込まれていない
		if (arrayTexture[(int)type] == null)
		{
			Global.Warn();
			return null;
		}

		// Returns null for an ID whose bundle has not been loaded yet, because that entry is still
		// empty.
		return arrayTexture[(int)type][characterID];
		}
	}
}
