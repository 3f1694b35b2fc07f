/*
 * Serializable list of Simple elements, each holding one bool, used as the variable-length
 * appearance flags in each CEventAppearData2 entry. Clear empties the list.
 */
using UnityEngine;
using System.Collections.Generic;

namespace EVENT
{
    /// <summary>
    /// Dictionaryでは、シリアライズ化しないことがわかったので、
    /// bool型のリスト（ほかで似たような定義をしているプログラマーの方もいたので、一般的な考え方）でやることにしたが、
    /// 右から左にデータを受け渡しするだけの余計なやりとりでやりたくなかったので、
    /// 左右の構造は、bool型のリストと同じだが、
    /// 受け渡しはこっちで行い、余計なやりとりは行わないクラスを定義すことに。
    /// </summary>
    [System.Serializable]
    public class CEventAppearFlagData
    {
        /// <summary>
        /// bool配列の要素
        /// </summary>
        [System.Serializable]
        public class Simple
        {
            /// <summary>
            /// One element per character. CEventAppear.GetAppearData reads element j as character
            /// j.
            /// </summary>
            public bool bAppear = false;
        }

        //Simpleのリストとインスタンス化
        public List<CEventAppearFlagData.Simple> SimpleList = new List<CEventAppearFlagData.Simple>();

        //初期化用関数
        public void Clear()
        {
            SimpleList.Clear();
        }
    }
}
