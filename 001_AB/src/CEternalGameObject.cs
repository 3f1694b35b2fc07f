/*
 * Lazily creates one GameObject that survives scene loads and shares it as the host for persistent
 * components such as CFade and CEternalUtility.
 */
using UnityEngine;

public static class CEternalGameObject
{
    static GameObject eternalGameObject = null;

    /// <summary>EternalGameObjectを取得する</summary>
    /// <returns>取得したEternalGameObject</returns>
    public static GameObject GetEternalGameObject()
    {
        // Unity's overloaded comparison treats a destroyed object as null, so a destroyed host is
        // replaced by a new one.
        if (null == eternalGameObject)
        {
            GameObject go = new GameObject("___EternalGameObject");
            UnityEngine.Object.DontDestroyOnLoad(go);
            eternalGameObject = go;
        }

        return eternalGameObject;
    }

    public static bool ExistsEternalGameObject()
    {
        return (null != eternalGameObject);
    }
};
