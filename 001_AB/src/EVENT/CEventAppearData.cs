/*
 * Serialized asset that lists, for each event ID, which of 23 characters appear. CEventAppear
 * loads it for versions below VER_2_0 and returns an entry's bCharacter array by event ID. Clear
 * empties the list, and an entry's Clear sets its EventID to -1 and all 23 flags to false.
 */
using UnityEngine;
using System.Collections.Generic;

namespace EVENT
{
    /// <summary>
    /// イベント登場仲間データ(Ver.2.5)
    /// </summary>
    public class CEventAppearData : ScriptableObject
    {
        /// <summary>
        /// イベント登場キャラクターのデータ
        /// </summary>
        [System.Serializable]
        public class AppearData
        {
            public int EventID;
            /// <summary>
            /// The length 23 must match the loop bound in Clear, which writes 23 elements.
            /// </summary>
            public bool[] bCharacter = new bool[23];

            //初期化用関数
            public void Clear()
            {
                this.EventID = -1;
                
                for (int i = 0; i < 23; i++)
                {
                    this.bCharacter[i] = false;
                }
            }
        }
        
        /// <summary>
        /// アセットとして扱うので、インスタンス作成はしない
        /// </summary>
        public List<AppearData> AppearDataList = new List<AppearData>();

		/// <summary>
		/// 配列を初期化する
		/// </summary> 
        public void Clear()
        {
            this.AppearDataList.Clear();
        }
    }
}
