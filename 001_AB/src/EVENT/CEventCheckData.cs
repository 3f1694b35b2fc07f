/*
 * Defines serializable per-event check tables: trigger type, gallery settings, a list of
 * conditions and a release state. CEventConditionData holds each condition as an ID plus five
 * integer parameters. CEventCheckData, CEventCheckData2 and CEventCheckData3 are ScriptableObject
 * assets, each with a CheckList. Each later CheckData repeats the earlier fields and adds more: a
 * title and sort number in the second, and a second list number and reserve field in the third.
 * Each CheckData answers two release questions from ReleaseType. Normal release requires
 * PUBLICATION, while gallery release also accepts PUBLIC_EXIT.
 */
namespace EVENT
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// イベント条件データクラス
    /// </summary>
    [Serializable]
    public class CEventConditionData
    {
        /// <summary>
        /// Initialized here so a new instance starts with an empty list rather than null.
        /// </summary>
        public List<Condition> ConditionList = new List<Condition>();

        /// <summary>
        /// クリア
        /// </summary>
        public void Clear()
        {
            ConditionList.Clear();
        }

        /// <summary>
        /// 個別の条件情報
        /// </summary>
        [Serializable]
        public class Condition
        {
            /// <summary>
            /// Identifies the condition; the five parameters that follow carry its arguments.
            /// </summary>
            public int ConditioID;
            public int Param_0;
            public int Param_1;
            public int Param_2;
            public int Param_3;
            public int Param_4;
        }
    }

    /// <summary>
    /// イベントチェックデータ
    /// </summary>
    public class CEventCheckData : ScriptableObject
    {
        /// <summary>
        /// Clear empties this list; it does not reset the entries it held.
        /// </summary>
        public List<CheckData> CheckList = new List<CheckData>();

        /// <summary>
        /// クリア
        /// </summary>
        public void Clear()
        {
            CheckList.Clear();
        }

        /// <summary>
        /// イベント毎のチェック情報
        /// </summary>
        [Serializable]
        public class CheckData
        {
            public int EventID;
            public TRIGGER_TYPE Trigger;
            public bool bGallery;
            public GALLERY_TYPE GalleryType;
            public byte GalleryCharacter;
            /// <summary>
            /// Created with the entry so GetConditionCount does not meet a null list on new
            /// entries.
            /// </summary>
            public CEventConditionData ConditionData = new CEventConditionData();
            public RELEASE_TYPE ReleaseType;

            /// <summary>
            /// 条件数を取得する
            /// </summary>
            /// <returns>条件数</returns>
            public int GetConditionCount()
            {
                return ConditionData.ConditionList.Count;
            }

            /// <summary>
            /// クリア
            /// </summary>
            public void Clear()
            {
                // -1 marks an entry with no event; ConditionData is not touched, so its conditions
                // remain after Clear.
                EventID = -1;
                Trigger = TRIGGER_TYPE.NONE;
                bGallery = false;
                GalleryType = GALLERY_TYPE.NONE;
                GalleryCharacter = 0;
                ReleaseType = RELEASE_TYPE.UNPUBLISHED;
            }

            /// <summary>
            /// 通常公開にて公開されているかどうかを取得
            /// </summary>
            public bool IsRelease()
            {
                // 通常公開：公開中のみ
                return (ReleaseType == RELEASE_TYPE.PUBLICATION) ? true : false;
            }

            /// <summary>
            /// ギャラリー用の公開情報
            /// ※通常公開は"公開中"、非公開は"公開終了後" 
            /// </summary>
            public bool IsReleaseGallery()
            {
                // ギャラリー公開：公開中 か 公開終了後がともに公開と判定する
                if (ReleaseType == RELEASE_TYPE.PUBLICATION || ReleaseType == RELEASE_TYPE.PUBLIC_EXIT)
                {
                    // PUBLIC_EXIT counts only here, so an event whose publication has ended stays
                    // viewable in the gallery while IsRelease reports false.
                    return true;
                }
                return false;
            }
        }
    }

    /// <summary>
    /// イベントチェックデータ(V2)
    /// </summary>
    public class CEventCheckData2 : ScriptableObject
    {
        public List<CheckData> CheckList = new List<CheckData>();

        /// <summary>
        /// クリア
        /// </summary>
        public void Clear()
        {
            CheckList.Clear();
        }

        /// <summary>
        /// イベント毎のチェック情報
        /// </summary>
        [Serializable]
        public class CheckData
        {
            /// <summary>
            /// Same fields as the first version in the same order, followed by the second version's
            /// additions.
            /// </summary>
            public int EventID;
            public TRIGGER_TYPE Trigger;
            public bool bGallery;
            public GALLERY_TYPE GalleryType;
            public byte GalleryCharacter;
            public CEventConditionData ConditionData = new CEventConditionData();
            public RELEASE_TYPE ReleaseType;
            // Version2のみ
            public string Title;  //タイトル
            public int SortNo;//ソート順番号

            /// <summary>
            /// 条件数を取得する
            /// </summary>
            /// <returns>条件数</returns>
            public int GetConditionCount()
            {
                return ConditionData.ConditionList.Count;
            }

            /// <summary>
            /// クリア
            /// </summary>
            public void Clear()
            {
                EventID = -1;
                Trigger = TRIGGER_TYPE.NONE;
                bGallery = false;
                GalleryType = GALLERY_TYPE.NONE;
                GalleryCharacter = 0;
                ReleaseType = RELEASE_TYPE.UNPUBLISHED;
                // The title resets to an empty string rather than null, and the sort number to 0.
                Title = string.Empty;
                SortNo = 0;
            }

            /// <summary>
            /// 通常公開にて公開されているかどうかを取得
            /// </summary>
            public bool IsRelease()
            {
                // 通常公開：公開中のみ
                return (ReleaseType == RELEASE_TYPE.PUBLICATION) ? true : false;
            }

            /// <summary>
            /// ギャラリー用の公開情報
            /// ※通常公開は"公開中"、非公開は"公開終了後" 
            /// </summary>
            public bool IsReleaseGallery()
            {
                // ギャラリー公開：公開中 か 公開終了後がともに公開と判定する
                if (ReleaseType == RELEASE_TYPE.PUBLICATION || ReleaseType == RELEASE_TYPE.PUBLIC_EXIT)
                {
                    return true;
                }
                return false;
            }
        }
    }

    /// <summary>
    /// イベントチェックデータ(V3)
    /// </summary>
    public class CEventCheckData3 : ScriptableObject
    {
        public List<CheckData> CheckList = new List<CheckData>();

        /// <summary>
        /// クリア
        /// </summary>
        public void Clear()
        {
            CheckList.Clear();
        }

        /// <summary>
        /// イベント毎のチェック情報
        /// </summary>
        [Serializable]
        public class CheckData
        {
            public int EventID;
            public TRIGGER_TYPE Trigger;
            public bool bGallery;
            public GALLERY_TYPE GalleryType;
            public byte GalleryCharacter;
            public CEventConditionData ConditionData = new CEventConditionData();
            public RELEASE_TYPE ReleaseType;
            // Version2
            public string Title;  //タイトル
            public int SortNo;//ソート順番号
            // Version3
            public int SecondListNo;//イベント謎めぐりタイトルNO(月号+部)
            public int Reserve;//予約

            /// <summary>
            /// 条件数を取得する
            /// </summary>
            /// <returns>条件数</returns>
            public int GetConditionCount()
            {
                return ConditionData.ConditionList.Count;
            }

            /// <summary>
            /// クリア
            /// </summary>
            public void Clear()
            {
                // Resets the fields of all three versions except ConditionData, which keeps its
                // conditions.
                EventID = -1;
                Trigger = TRIGGER_TYPE.NONE;
                bGallery = false;
                GalleryType = GALLERY_TYPE.NONE;
                GalleryCharacter = 0;
                ReleaseType = RELEASE_TYPE.UNPUBLISHED;
                Title = string.Empty;
                SortNo = 0;
                SecondListNo = 0;
                Reserve = 0;
            }

            /// <summary>
            /// 通常公開にて公開されているかどうかを取得
            /// </summary>
            public bool IsRelease()
            {
                // 通常公開：公開中のみ
                return (ReleaseType == RELEASE_TYPE.PUBLICATION) ? true : false;
            }

            /// <summary>
            /// ギャラリー用の公開情報
            /// ※通常公開は"公開中"、非公開は"公開終了後" 
            /// </summary>
            public bool IsReleaseGallery()
            {
                // ギャラリー公開：公開中 か 公開終了後がともに公開と判定する
                if (ReleaseType == RELEASE_TYPE.PUBLICATION || ReleaseType == RELEASE_TYPE.PUBLIC_EXIT)
                {
                    // Same rule as the earlier versions: PUBLICATION or PUBLIC_EXIT counts as
                    // released for the gallery, every other state does not.
                    return true;
                }
                return false;
            }
        }
    }
}
