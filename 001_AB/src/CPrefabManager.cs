/*
 * Resolves prefabs by string key, first from a registry filled through EntryPrefab and otherwise
 * through Resources.Load, using the same string as a resource path.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class CPrefabManager : CSingleton<CPrefabManager>
{
    protected Dictionary<string, UnityEngine.Object> stringToPrefab = new Dictionary<string, UnityEngine.Object>();

    // プレハブ登録
    public void EntryPrefab(string str, UnityEngine.Object prefab)
    {
        // An existing key is overwritten, not rejected.
        stringToPrefab[str] = prefab;
    }

    // プレハブ登録削除
    public void DeletePrefab(string str)
    {
        stringToPrefab.Remove(str);
    }

    // プレハブ取得
    public UnityEngine.Object GetPrefab(string str)
    {
        // マップから検索
        UnityEngine.Object prefab;
        if (stringToPrefab.TryGetValue(str, out prefab))
        {
            return prefab;
        }

        // 見つからなかったらエディタからもってくる。
        prefab = Resources.Load(str);
        // Prefabs loaded from Resources are not added to the registry, so IsEntryPrefab still
        // reports false for them.
        if (prefab != null)
        {
            return prefab;
        }

        // A key found in neither place is logged and asserted, and the caller gets null.
        Debug.Log(str);
        Global.Assert(false);
        return null;
    }

    // 開放
    public void DeleteAll()
    {
        stringToPrefab.Clear();
    }

    // チェック
    public bool IsEntryPrefab(string str)
    {
        return stringToPrefab.ContainsKey(str);
    }
}
