/*
 * Serializable layout of the end-of-event process asset: a list of entries keyed by event ID, each
 * with a trigger type and an ordered list of commands. Each command is a process ID plus five
 * integer parameters. The list order is the order Run executes them and the slot order in the data
 * sent to the server.
 */
namespace EVENT
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// 終了処理簡易データ
    /// </summary>
    [Serializable]
    public class CEventProcessSimpleData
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
        /// 個別の終了処理情報
        /// </summary>
        [Serializable]
        public class Simple
        {
            public int ProcessID;
            public int Param_0;
            public int Param_1;
            public int Param_2;
            public int Param_3;
            public int Param_4;
        }
    }

    /// <summary>
    /// 終了処理データ
    /// </summary>
    public class CEventProcessData : ScriptableObject
    {
        public List<ProcessData> ProcessList = new List<ProcessData>();

        /// <summary>
        /// クリア
        /// </summary>
        public void Clear()
        {
            ProcessList.Clear();
        }

        /// <summary>
        /// イベント終了に伴う終了時処理情報
        /// </summary>
        [Serializable]
        public class ProcessData
        {
            public int EventID;
            public TRIGGER_TYPE Trigger;
            public CEventProcessSimpleData SimpleData = new CEventProcessSimpleData();

            /// <summary>
            /// クリア
            /// </summary>
            public void Clear()
            {
                // -1 marks an entry with no event; the command list is left as it is.
                EventID = -1;
                Trigger = TRIGGER_TYPE.NONE;
            }
        }
    }
}
