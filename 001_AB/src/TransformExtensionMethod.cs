/*
 * Adds extension methods that replace one, two or all three components of a Transform's world
 * position, local position, world or local rotation in Euler degrees, or local scale. The other
 * components keep their values. Each method builds a new Vector3 and assigns it in one step,
 * because the components of a Transform's vector properties cannot be written one at a time.
 */
using UnityEngine;

public static class TransformExtensionMethod
{
    //---Transformのposition用---
    public static void SetPosX(this Transform trans, float x)
    {
        // On a child object the new world position is converted to the parent's space when it is
        // assigned, so localPosition changes as well.
        Vector3 pos = new Vector3(x, trans.position.y, trans.position.z);
        trans.position = pos;
    }
    public static void SetPosY(this Transform trans, float y)
    {
        Vector3 pos = new Vector3(trans.position.x, y, trans.position.z);
        trans.position = pos;
    }
    public static void SetPosZ(this Transform trans, float z)
    {
        Vector3 pos = new Vector3(trans.position.x, trans.position.y, z);
        trans.position = pos;
    }
    /// <summary>
    /// For example, on an object at (1, 2, 3), SetPosXY(5, 6) moves it to (5, 6, 3).
    /// </summary>
    public static void SetPosXY(this Transform trans, float x, float y)
    {
        Vector3 pos = new Vector3(x, y, trans.position.z);
        trans.position = pos;
    }
    public static void SetPosXZ(this Transform trans, float x, float z)
    {
        Vector3 pos = new Vector3(x, trans.position.y, z);
        trans.position = pos;
    }
    public static void SetPosYZ(this Transform trans, float y, float z)
    {
        Vector3 pos = new Vector3(trans.position.x, y, z);
        trans.position = pos;
    }
    /// <summary>
    /// Same as assigning new Vector3(x, y, z) to position.
    /// </summary>
    public static void SetPos(this Transform trans, float x, float y, float z)
    {
        Vector3 pos = new Vector3(x, y, z);
        trans.position = pos;
    }

    //---TransformのlocalPosition用---
    public static void SetLocalPosX(this Transform trans, float x)
    {
        // Works in the parent's space; on an object with no parent this is the same as the world
        // position.
        Vector3 pos = new Vector3(x, trans.localPosition.y, trans.localPosition.z);
        trans.localPosition = pos;
    }
    public static void SetLocalPosY(this Transform trans, float y)
    {
        Vector3 pos = new Vector3(trans.localPosition.x, y, trans.localPosition.z);
        trans.localPosition = pos;
    }
    public static void SetLocalPosZ(this Transform trans, float z)
    {
        Vector3 pos = new Vector3(trans.localPosition.x, trans.localPosition.y, z);
        trans.localPosition = pos;
    }
    public static void SetLocalPosXY(this Transform trans, float x, float y)
    {
        Vector3 pos = new Vector3(x, y, trans.localPosition.z);
        trans.localPosition = pos;
    }
    public static void SetLocalPosXZ(this Transform trans, float x, float z)
    {
        Vector3 pos = new Vector3(x, trans.localPosition.y, z);
        trans.localPosition = pos;
    }
    public static void SetLocalPosYZ(this Transform trans, float y, float z)
    {
        Vector3 pos = new Vector3(trans.localPosition.x, y, z);
        trans.localPosition = pos;
    }
    public static void SetLocalPos(this Transform trans, float x, float y, float z)
    {
        Vector3 pos = new Vector3(x, y, z);
        trans.localPosition = pos;
    }


    //---Transformのrotation用---
    public static void SetRotX(this Transform trans, float x)
    {
        // The kept angles are read back from eulerAngles, which Unity reports in the range 0 to
        // 360 and may express differently from the angles first set. For example, after a Z of -30
        // is set, the value read back is 330, which is the same rotation.
        Vector3 rot = new Vector3(x, trans.eulerAngles.y, trans.eulerAngles.z);
        trans.rotation = Quaternion.Euler(rot);
    }
    public static void SetRotY(this Transform trans, float y)
    {
        Vector3 rot = new Vector3(trans.eulerAngles.x, y, trans.eulerAngles.z);
        trans.rotation = Quaternion.Euler(rot);
    }
    public static void SetRotZ(this Transform trans, float z)
    {
        Vector3 rot = new Vector3(trans.eulerAngles.x, trans.eulerAngles.y, z);
        trans.rotation = Quaternion.Euler(rot);
    }
    /// <summary>
    /// For example, with eulerAngles (10, 20, 30), SetRotXY(0, 90) sets the rotation to Euler (0,
    /// 90, 30).
    /// </summary>
    public static void SetRotXY(this Transform trans, float x, float y)
    {
        Vector3 rot = new Vector3(x, y, trans.eulerAngles.z);
        trans.rotation = Quaternion.Euler(rot);
    }
    public static void SetRotXZ(this Transform trans, float x, float z)
    {
        Vector3 rot = new Vector3(x, trans.eulerAngles.y, z);
        trans.rotation = Quaternion.Euler(rot);
    }
    public static void SetRotYZ(this Transform trans, float y, float z)
    {
        Vector3 rot = new Vector3(trans.eulerAngles.x, y, z);
        trans.rotation = Quaternion.Euler(rot);
    }
    /// <summary>
    /// Replaces the whole rotation. Quaternion.Euler applies the angles in Unity's Z, X, Y order.
    /// </summary>
    public static void SetRot(this Transform trans, float x, float y, float z)
    {
        Vector3 rot = new Vector3(x, y, z);
        trans.rotation = Quaternion.Euler(rot);
    }

    //---TransformのlocalRotation用---
    public static void SetLocalRotX(this Transform trans, float x)
    {
        // Works like the world-rotation setters, but the angles are relative to the parent's
        // rotation.
        Vector3 rot = new Vector3(x, trans.localEulerAngles.y, trans.localEulerAngles.z);
        trans.localRotation = Quaternion.Euler(rot);
    }
    public static void SetLocalRotY(this Transform trans, float y)
    {
        Vector3 rot = new Vector3(trans.localEulerAngles.x, y, trans.localEulerAngles.z);
        trans.localRotation = Quaternion.Euler(rot);
    }
    public static void SetLocalRotZ(this Transform trans, float z)
    {
        Vector3 rot = new Vector3(trans.localEulerAngles.x, trans.localEulerAngles.y, z);
        trans.localRotation = Quaternion.Euler(rot);
    }
    public static void SetLocalRotXY(this Transform trans, float x, float y)
    {
        Vector3 rot = new Vector3(x, y, trans.localEulerAngles.z);
        trans.localRotation = Quaternion.Euler(rot);
    }
    public static void SetLocalRotXZ(this Transform trans, float x, float z)
    {
        Vector3 rot = new Vector3(x, trans.localEulerAngles.y, z);
        trans.localRotation = Quaternion.Euler(rot);
    }
    public static void SetLocalRotYZ(this Transform trans, float y, float z)
    {
        Vector3 rot = new Vector3(trans.localEulerAngles.x, y, z);
        trans.localRotation = Quaternion.Euler(rot);
    }
    public static void SetLocalRot(this Transform trans, float x, float y, float z)
    {
        Vector3 rot = new Vector3(x, y, z);
        trans.localRotation = Quaternion.Euler(rot);
    }


    //---Transformのlocalscale用---
    public static void SetLocalScaleX(this Transform trans, float x)
    {
        // Only local scale is set here; Transform.lossyScale, the world scale, is read-only.
        Vector3 scale = new Vector3(x, trans.localScale.y, trans.localScale.z);
        trans.localScale = scale;
    }
    public static void SetLocalScaleY(this Transform trans, float y)
    {
        Vector3 scale = new Vector3(trans.localScale.x, y, trans.localScale.z);
        trans.localScale = scale;
    }
    /// <summary>
    /// A zero component flattens the object along that axis.
    /// </summary>
    public static void SetLocalScaleZ(this Transform trans, float z)
    {
        Vector3 scale = new Vector3(trans.localScale.x, trans.localScale.y, z);
        trans.localScale = scale;
    }
    public static void SetLocalScaleXY(this Transform trans, float x, float y)
    {
        Vector3 scale = new Vector3(x, y, trans.localScale.z);
        trans.localScale = scale;
    }
    public static void SetLocalScaleXZ(this Transform trans, float x, float z)
    {
        Vector3 scale = new Vector3(x, trans.localScale.y, z);
        trans.localScale = scale;
    }
    public static void SetLocalScaleYZ(this Transform trans, float y, float z)
    {
        Vector3 scale = new Vector3(trans.localScale.x, y, z);
        trans.localScale = scale;
    }
    public static void SetLocalScale(this Transform trans, float x, float y, float z)
    {
        Vector3 scale = new Vector3(x, y, z);
        trans.localScale = scale;
    }
    /// <summary>
    /// Sets a uniform scale; for example, SetLocalScale(2) gives (2, 2, 2).
    /// </summary>
    public static void SetLocalScale(this Transform trans, float xyz)
    {
        Vector3 scale = new Vector3(xyz, xyz, xyz);
        trans.localScale = scale;
    }

}
