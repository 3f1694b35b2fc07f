/*
 * Holds four integer insets for the web view, with value equality over all four fields and == and
 * != operators that agree with it.
 */
using System;
using UnityEngine;

[Serializable]
public class UniWebViewEdgeInsets
{
    public int top;
    public int left;
    public int bottom;
    public int right;

    /// <summary>
    /// The arguments go in the order top, left, bottom, right, so callers must pass them in that
    /// order.
    /// </summary>
    public UniWebViewEdgeInsets(int aTop, int aLeft,int aBottom,int aRight) 
    {
        top = aTop;
        left = aLeft;
        bottom = aBottom;
        right = aRight;
    }

    public override int GetHashCode()
    {
        // Hashing the sum keeps equal insets on the same hash, but different insets with the same
        // sum, such as (1,2,3,4) and (4,3,2,1), hash alike too.
        return (top + left + bottom + right).GetHashCode();
    }
    
    public override bool Equals(object obj)
    {
        // The runtime types must match exactly, so an instance of a derived type never equals a
        // base instance.
        if (obj == null||GetType()!= obj.GetType())
        {
            return false;
        }

        UniWebViewEdgeInsets tmpObj = (UniWebViewEdgeInsets)obj;

        return (top == tmpObj.top && left == tmpObj.left && bottom == tmpObj.bottom && right == tmpObj.right);
    }

    public static bool operator == (UniWebViewEdgeInsets inset1 , UniWebViewEdgeInsets inset2)
    {
        // object.Equals returns true for two nulls and false when only one side is null, and
        // otherwise calls Equals.
        return object.Equals(inset1, inset2);
    }

    public static bool operator != (UniWebViewEdgeInsets inset1 , UniWebViewEdgeInsets inset2)
    {
        return !object.Equals(inset1, inset2);
    }
}
