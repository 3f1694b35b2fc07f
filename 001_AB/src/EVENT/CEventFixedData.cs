/*
 * Serializable layout of the fixed event data asset: a character table of fixed IDs and portrait
 * flags, a list of still texture file names, and a still table with one texture number per
 * protagonist sex. Still entries point into the file name list by texture number, so the two lists
 * have to stay consistent. Clear on the asset empties all three lists.
 */
namespace EVENT
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// キャラデータ
    /// </summary>
    [Serializable]
    public class CEventFixedCharacterData
    {
        public List<Simple> SimpleList = new List<Simple>();

        /// <summary>
        /// クリア
        /// </summary>
        public void Clear()
        {
            SimpleList.Clear();
        }

        /// <summary>
        /// 簡易データ
        /// </summary>
        [Serializable]
        public class Simple
        {
            public int FixedID; // 固定ID
            public bool bBUC; // BUCフラグ

            /// <summary>
            /// クリア
            /// </summary>
            public void Clear()
            {
                FixedID = 0;
                bBUC = false;
            }
        }
    }

    /// <summary>
    /// スチルテクスチャデータ
    /// </summary>
    [Serializable]
    public class CEventFixedStillTexData
    {
        public List<string> FileNameList = new List<string>();

        /// <summary>
        /// クリア
        /// </summary>
        public void Clear()
        {
            FileNameList.Clear();
        }
    }

    /// <summary>
    /// スチルデータ
    /// </summary>
    [Serializable]
    public class CEventFixedStillData
    {
        /// <summary>
        /// 簡易データ
        /// </summary>
        [Serializable]
        public class Simple
        {
            public int TexNoM; // テクスチャ番号M（男性主人公した時の、表示するスチルの番号）
            public int TexNoF; // テクスチャ番号F（女性主人公した時の、表示するスチルの番号）

            // ※凍結期間の為未使用
            public int TriggerEventID; // 発生トリガーのイベントID
            public int SortNo;          // ソート順番号
        }

        public List<Simple> SimpleList = new List<Simple>();

        /// <summary>
        /// クリア
        /// </summary>
        public void Clear()
        {
            SimpleList.Clear();
        }

        /// <summary>
        /// 主人公の性別から、返答するスチルの番号を判断する
        /// </summary>
        public int GetTexNo(int index, DefsFixEnum.E_FIX_DEFS_SEX hom)
        {
            // No bounds check, so index must be within SimpleList; any value other than MALE
            // selects TexNoF, so an entry with TexNoM 3 and TexNoF 4 gives 3 for MALE and 4
            // otherwise.
            return (hom == DefsFixEnum.E_FIX_DEFS_SEX.MALE) ? SimpleList[index].TexNoM : SimpleList[index].TexNoF;
        }
    }

    /// <summary>
    /// イベント固定データ
    /// </summary>
    public class CEventFixedData : ScriptableObject
    {
        /// <summary>
        /// キャラクター
        /// </summary>
        public CEventFixedCharacterData CharacterData = new CEventFixedCharacterData();

        /// <summary>
        /// スチルテクスチャ
        /// </summary>
        public CEventFixedStillTexData StillTexData = new CEventFixedStillTexData();

        /// <summary>
        /// スチル
        /// </summary>
        public CEventFixedStillData StillData = new CEventFixedStillData();

        /// <summary>
        /// クリア
        /// </summary>
        public void Clear()
        {
            CharacterData.Clear();
            StillTexData.Clear();
            StillData.Clear();
        }
    }
}
