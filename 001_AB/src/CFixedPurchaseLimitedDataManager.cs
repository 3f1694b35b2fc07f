/*
 * Wraps a fixed-size CFixedPurchaseLimitedData array and returns entries by plain zero-based
 * index.
 */
using UnityEngine;

[System.Serializable]
public class CFixedPurchaseLimitedDataManager {
    //配列
    private CFixedPurchaseLimitedData[] arrayData = null;

    //コンストラクタ
    public CFixedPurchaseLimitedDataManager(int num) {
        // A negative count asserts and returns early, leaving arrayData null, so GetNum yields 0
        // and GetData yields null.
        if (0 > num) {
            //エラー
            Global.Assert(false);
            return;
        }
        arrayData = new CFixedPurchaseLimitedData[num];
    }

    //指定の添え字が有効かチェック
    bool IsIndexValid(int index) {
        return ((0 <= index) && (index < arrayData.Length));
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
    public CFixedPurchaseLimitedData GetData(int index) {
        // This check has to come before IsIndexValid, which reads arrayData.Length and would throw
        // on null.
        if (arrayData == null) {
            //データがない
            Global.Assert(false);
            return null;
        }

        // Index 0 is accepted here. With 3 slots, indices 0 to 2 succeed.
        if (IsIndexValid(index) == false) {
            Global.Assert(IsIndexValid(index));
            return null;
        }

        return arrayData[index];
    }
}
//--------------------------- end of file ---------------------------
