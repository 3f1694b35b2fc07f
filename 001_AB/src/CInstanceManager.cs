/*
 * Reuses GameObjects for prefabs that have a registered pool, and falls back to ordinary Unity
 * instantiation and destruction for everything else. EntryObjectPool builds a CObjectPool of
 * inactive copies. Instantiate hands out a free copy, places and activates it, broadcasts
 * SetupReuse and records it in activeObjects. Destroy and DestroyImmediate check activeObjects: a
 * recorded object gets CleanupReuse, is deactivated and so returns to its pool, while any other
 * object is really destroyed. A pool grows by one copy whenever every copy is in use.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class CInstanceManager : CSingleton<CInstanceManager>
{
    /// <summary>
    /// Holds the copies of one prefab in a list scanned round-robin from index; an inactive copy
    /// counts as free.
    /// </summary>
    public class CObjectPool
    {
        public GameObject prefab;
        protected int poolSize;
        protected List<GameObject> objectPool;
        protected int index;

        public void Init(GameObject prefab, int poolSize)
        {
            this.prefab = prefab;
            this.poolSize = poolSize;

            objectPool = new List<GameObject>(poolSize);
            for (int i = 0; i < poolSize; ++i)
            {
                objectPool.Add(InstantiateObject(i));
            }
        }

        /// <summary>
        /// Destroys the copies but leaves the list in place; DeleteObjectPool drops the whole pool
        /// right after.
        /// </summary>
        public void Term()
        {
            for (int i = 0; i < poolSize; ++i)
            {
                UnityEngine.Object.Destroy(objectPool[i]);
            }
        }

        public GameObject GetGameObjectInPool()
        {
            GameObject go = null;

            // プールにないかアクティブになっているかを調べる
            for (int l = 0; l < poolSize; ++l)
            {
                // Checks at most poolSize slots starting at index and skips null slots with a log.
                // Example: with size 3, index 1, slots 1 and 2 active and slot 0 free, slots 1, 2
                // and 0 are checked and slot 0 is returned, leaving index at 1.
                go = objectPool[this.index];

                if(go == null){
                    Debug.Log("+++ GetGameObjectInPool : obj == null [ " + prefab.name + " ]");
                }
                else if (go.activeSelf == false)
                {
                    break;
                }

                this.index = (this.index + 1) % poolSize;
            }

            // If no free copy was found, one is appended and poolSize follows the list. With size
            // 3, index 1 and all copies active, the scan ends with index at 1, a fourth copy is
            // added and index becomes 2. A pool made with size 0 also lands here on its first
            // request.
            if (go == null || go.activeSelf == true)
            {
                Debug.LogWarning("+++ Add New GameObject!! [ " + prefab.name + " ]");

                GameObject newObj = InstantiateObject(objectPool.Count);
                objectPool.Add(newObj);
                go = newObj;
                poolSize = objectPool.Count;
            }

            this.index = (this.index + 1) % poolSize;

            return go;
        }

        protected GameObject InstantiateObject(int number)
        {
            // Copies start inactive so they count as free, and the number becomes a three-digit
            // suffix, with 7 written as 007.
            GameObject go = UnityEngine.Object.Instantiate(prefab) as GameObject;
            go.SetActive(false);
            go.name = go.name + number.ToString("000");

            return go;
        }
    }

    protected List<CObjectPool> objectPools = new List<CObjectPool>();
    protected Dictionary<GameObject, bool> activeObjects = new Dictionary<GameObject, bool>();

    public void EntryObjectPool(GameObject prefab, int poolSize)
    {
        // uniq check
        foreach (CObjectPool pool in this.objectPools)
        {
            // Pools are found by prefab reference, so a second pool for the same prefab is
            // refused.
            if (pool.prefab == prefab)
            {
                Global.Assert(false);
                return;
            }
        }

        // とりあえずメンバで
        CObjectPool p = new CObjectPool();
        p.Init(prefab, poolSize);

        this.objectPools.Add(p);
    }

    public void DeleteObjectPool(GameObject prefab)
    {
        CObjectPool pool = this.objectPools.Find(op => op.prefab == prefab);
        if (pool == null)
        {
            return;
        }

        pool.Term();
        this.objectPools.Remove(pool);
    }

    #region Instantiate

    public UnityEngine.Object Instantiate(UnityEngine.Object original)
    {
        return Instantiate(original, Vector3.zero, Quaternion.identity);
    }

    public UnityEngine.Object Instantiate(UnityEngine.Object original, Vector3 position, Quaternion rotation)
    {
        if(original == null){
            Global.Assert(false);
            return null;
        }

        // 対象になるプールを探す
        CObjectPool pool = null;
        for (int l = 0; l < objectPools.Count; ++l)
        {
            if (this.objectPools[l].prefab == original)
            {
                pool = this.objectPools[l];
                break;
            }
        }

        // 見つからなかったら生成するだけ
        if (pool == null)
        {
            // Originals without a pool are instantiated normally and are not recorded, so Destroy
            // later destroys them for real.
            return UnityEngine.Object.Instantiate(original, position, rotation);
        }

        GameObject go = pool.GetGameObjectInPool();

        go.transform.position = position;
        go.transform.rotation = rotation;
        go.SetActive(true);

        // SetupReuse goes to every component in the copy's hierarchy that defines it, so they can
        // reset state left over from a previous use.
        go.BroadcastMessage("SetupReuse", SendMessageOptions.DontRequireReceiver);

        this.activeObjects[go] = true;

        return go;
    }
    #endregion Instantiate

    #region Destroy

    public void Destroy(UnityEngine.Object obj)
    {
        this.DestroyInternal(obj, UnityEngine.Object.Destroy);
    }

    public void DestroyImmediate(UnityEngine.Object obj)
    {
        this.DestroyInternal(obj, UnityEngine.Object.DestroyImmediate);
    }

    private void DestroyInternal(UnityEngine.Object obj, Action<UnityEngine.Object> destroy)
    {
        GameObject go = obj as GameObject;
        // Any object once handed out by a pool stays a key in activeObjects, with the value true
        // or false, so it always goes back to its pool and is never destroyed here.
        if (go != null && this.activeObjects.ContainsKey(go))
        {
            // The copy is activated for the broadcast because Unity does not send messages to
            // inactive objects. It is then deactivated so the pool sees it as free, and unparented
            // so that destroying its last parent does not destroy it.
            go.SetActive(true);
            go.BroadcastMessage("CleanupReuse", SendMessageOptions.DontRequireReceiver);
            go.SetActive(false);
            go.transform.parent = null;

            this.activeObjects[go] = false;
        }
        else
        {
            destroy(obj);
        }
    }
    #endregion Destroy
}
