/*
 * Wraps a fixed-size CFixedPurchaseServiceData array and returns entries by ID, using the ID
 * itself as the index.
 */
using System;
using UnityEngine;

[System.Serializable]
public class CFixedPurchaseServiceDataManager {
    //配列
    private CFixedPurchaseServiceData[] arrayData = null;

    //コンストラクタ
    public CFixedPurchaseServiceDataManager(int num) {
        // A negative count asserts and leaves arrayData null, so GetNum then returns 0 and GetData
        // returns null.
        if (0 > num) {
            //エラー
            Global.Assert(false);
            return;
        }
        arrayData = new CFixedPurchaseServiceData[num];
    }

    //指定の添え字が有効かチェック
    bool IsIndexValid(int index) {
        return ((0 <= index) && (index < arrayData.Length));
    }

    //指定のIDが有効かチェック
    bool IsIDValid(int id) {
        return ( (0 < id) && (id < arrayData.Length) );
    }

    public int GetNum() {
        if (arrayData == null) {
            //データがない
            Global.Assert(false);
            return 0;
        }
        return arrayData.Length;
    }


    //データを取得
    public CFixedPurchaseServiceData GetData(int index) {
        // This check runs before IsIDValid, because IsIDValid reads arrayData.Length.
        if (arrayData == null) {
            //データがない
            Global.Assert(false);
            return null;
        }

        // IDs start at 1, so slot 0 is never returned. With 4 slots, IDs 1 to 3 succeed.
        if (IsIDValid(index) == false) {	// ID = Indexとする
            Global.Assert(IsIndexValid(index));
            return null;
        }

        return arrayData[index];
    }
}
//--------------------------- end of file ---------------------------
