/*
 * Serialized asset with the same per-event list as CEventAppearData, but each entry holds its
 * flags in a CEventAppearFlagData list. CEventAppear loads it for VER_2_0 and above and copies an
 * entry's flags into a bool array. GetCharacterNum takes entry 0's flag count as the count for
 * every entry, so it throws on an empty list.
 */
using UnityEngine;
using System.Collections.Generic;

namespace EVENT
{
    /// <summary>
    /// イベント登場仲間データ(Ver.2.5以降用)
    /// </summary>
    public class CEventAppearData2 : ScriptableObject
    {
        /// <summary>
        /// イベント登場キャラクターのデータ
        /// </summary>
        [System.Serializable]  
        public class AppearData
        {
            public int EventID;
            /// <summary>
            /// The wrapper lets the number of flags vary, instead of being fixed at the 23 that
            /// CEventAppearData uses.
            /// </summary>
            public CEventAppearFlagData bFlagList = new CEventAppearFlagData();

            //初期化用関数
            public void Clear()
            {
                this.EventID = -1;
                this.bFlagList.Clear();
            }
        }
        
        /// <summary>
        /// アセットにする
        /// </summary>
        public List<CEventAppearData2.AppearData> AppearDataList = new List<CEventAppearData2.AppearData>();

		/// <summary>
		/// 初期化用
		/// </summary> 
        public void Clear()
        {
            this.AppearDataList.Clear();
        }

        /// <summary>
        /// キャラクター数を取得
        /// </summary> 
        public int GetCharacterNum()
        {
            //どのイベント番号でも同じキャラクター数なので、0番しか調べない
            return AppearDataList[0].bFlagList.SimpleList.Count;
        }
	}
}
