/*
 * Holds one quest history entry (area ID, quest ID and extended flag) with value equality, so
 * separately created items with the same three fields compare equal through Equals, == and != and
 * in hash-based collections.
 */
using System;

[System.Serializable]
public class CHistoryListItem {
    public int areaID;
    public int questID;
    //isExtended == true: 裏クエスト
    public bool isExtended;

    public CHistoryListItem(int areaID, int questID, bool isExtended) {
        this.areaID = areaID;
        this.questID = questID;
        this.isExtended = isExtended;
    }

    public override bool Equals(object obj)
    {
        if ( obj == null )
        {
            return false;
        }
        
        CHistoryListItem conv = obj as CHistoryListItem;
        // The cast to object compares references, so the overloaded == below is not re-entered
        // here.
        if ( (object)conv == null )
        {
            return false;
        }
        
        return (this.areaID==conv.areaID && this.questID==conv.questID && this.isExtended==conv.isExtended);
    }
    
    public override int GetHashCode()
    {
        // Items that are equal under Equals always get the same hash, because it is built only
        // from the same three fields.
        return areaID^questID^isExtended.GetHashCode();
    }
    
    public static bool operator == (CHistoryListItem a , CHistoryListItem b)
    {
        // Both null gives true and exactly one null gives false; casting to object avoids
        // recursing into this operator.
        if ( (object)a == null || (object)b == null )
        {
            return (object)a == (object)b;
        }
        return (a.areaID==b.areaID && a.questID==b.questID && a.isExtended == b.isExtended);
    }
    
    public static bool operator != (CHistoryListItem a , CHistoryListItem b)
    {
        if ( (object)a == null || (object)b == null )
        {
            return (object)a != (object)b;
        }
        return (a.areaID!=b.areaID || a.questID!=b.questID || a.isExtended != b.isExtended);
    }

}
