/*
 * Applies end-of-event processing defined in a data asset to local game state, and fills the
 * matching request for the server. Data comes from instantiating the resource at
 * Event/Check/EventProcess or through SetAsset. Run and SetSendData each find the first
 * ProcessList entry whose EventID matches. Run then executes that entry's commands in order
 * through Proc, passing a container offset along so that successive item grants use consecutive
 * entries of arContainerID. SetSendData copies each command's ID and parameters into the send
 * structure. Proc switches on the process ID to change flags, work values, money or companionship,
 * or to create items.
 */
namespace EVENT
{
    using UnityEngine;

    /// <summary>
    /// イベント実行完了処理
    /// </summary>
    public class CEventProcess : MonoBehaviour
    {
        /// <summary>
        /// データ
        /// </summary>
        [SerializeField]
        private CEventProcessData m_ProcessData = null;

        /// <summary>
        /// アセットデータ（弱参照）
        /// </summary>
        private Object m_Asset;

        /// <summary>
        /// データの作成
        /// </summary>
        public bool Load()
        {
            string path = "Event/Check/EventProcess";   // PATH：\Assets\Resources\Event\Check\EventProcess
            m_Asset = UnityEngine.Object.Instantiate(Resources.Load(path));
            if (m_Asset == null)
            {
                Debug.LogWarning("イベント終了処理アセット読み込みに失敗しました");
                return false;
            }

            m_ProcessData = m_Asset as CEventProcessData;
            return true;
        }

        /// <summary>
        /// データの設定
        /// </summary>
        public void SetAsset(Object objectAsset)
        {
            m_ProcessData = objectAsset as CEventProcessData;

            Global.Assert(m_ProcessData != null, "イベント終了処理データがありません");
        }

        /// <summary>
        /// イベント終了処理実行
        /// </summary>
        /// <param name="eventID">イベントID</param>
        public void Run(int eventID, ulong[] arContainerID)
        {
            // Event IDs must be positive; the search below is linear and takes the first match.
            Global.Assert(0 < eventID);

            int index = -1;
            // Cast only to put a readable name in the log text.
            ID debugEventID = (ID)eventID;
            for (int i = 0; i < m_ProcessData.ProcessList.Count; ++i)
            {
                if (m_ProcessData.ProcessList[i].EventID == eventID)
                {
                    index = i;
                    break;
                }
            }

            // An event without end data is logged and returns with no state change.
            if (index == -1)
            {
                Debug.Log("終了処理データがありません！　EventID：" + eventID + "【" + debugEventID.ToString() + "】");
                return;
            }

            // Work slot 1 is set to 31 for each event that has end data, before any of its
            // commands run.
            CGameData.GetEventData().SetValue(1, 31);

            CEventProcessData.ProcessData processData = m_ProcessData.ProcessList[index];
            int containerOffset = 0;
            for (int i = 0; i < processData.SimpleData.SimpleList.Count; ++i)
            {
                // Each command gets the offset left by the previous one, and only ITEM_GET
                // advances it: two ITEM_GET commands with counts 2 and 3 use arContainerID[0] and
                // [1], then [2], [3] and [4].
                containerOffset = Proc(processData.SimpleData.SimpleList[i], arContainerID, containerOffset);
            }

            Debug.Log("終了処理を実行しました　EventID：" + eventID + "【" + debugEventID.ToString() + "】");
        }

        /// <summary>
        /// サーバーに送る終了処理データのセット
        /// </summary>
        /// <param name="eventID">イベントID</param>
        /// <param name="outSendData">送信データ</param>
        public bool SetSendData(int eventID, ref S_SEND_UPDATE_EVENT_DATA outSendData)
        {
            Global.Assert(0 < eventID);

            int index = -1;
            ID debugEventID = (ID)eventID;
            for (int i = 0; i < m_ProcessData.ProcessList.Count; ++i)
            {
                if (m_ProcessData.ProcessList[i].EventID == eventID)
                {
                    index = i;
                    break;
                }
            }

            if (index == -1)
            {
                Debug.Log("終了処理データがありません！　EventID：" + eventID + "【" + debugEventID.ToString() + "】");
                return false;
            }

            CEventProcessData.ProcessData processData = m_ProcessData.ProcessList[index];
            // The assert expects at most four commands; command i is written to slot i of each
            // send array.
            Global.Assert(processData.SimpleData.SimpleList.Count <= 4, "終了処理命令数がオーバーしています > " + processData.SimpleData.SimpleList.Count);
            
            for (int i = 0; i < processData.SimpleData.SimpleList.Count; ++i)
            {
                outSendData.EVENT_PROCESS_PROCESS_ID[i] = (byte)processData.SimpleData.SimpleList[i].ProcessID;
                // For process ID 16 the protagonist sex is sent as Param_0 in place of the table
                // value, and slots 1 and 2 for that command are left as they were.
                if (processData.SimpleData.SimpleList[i].ProcessID == 16)
                {
                    // CHARA_JOINの時は引数を自キャラの値にする
                    var homSex = CGameData.GetEventData().GetHomSex();
                    outSendData.EVENT_PROCESS_PARAM_0[i] = (int)homSex;
                }
                else
                {
                    outSendData.EVENT_PROCESS_PARAM_0[i] = processData.SimpleData.SimpleList[i].Param_0;
                    outSendData.EVENT_PROCESS_PARAM_1[i] = processData.SimpleData.SimpleList[i].Param_1;
                    outSendData.EVENT_PROCESS_PARAM_2[i] = processData.SimpleData.SimpleList[i].Param_2;
                    // Only three parameters go to the server, so a positive Param_3 asserts.
                    Global.Assert(processData.SimpleData.SimpleList[i].Param_3 <= 0, "サーバー通信は引数３つまでです");
                }
            }

            return true;
        }

        /// <summary>
        /// 処理関数の呼び分け
        /// </summary>
        /// <param name="processID">処理ID</param>
        /// <param name="containerOffset">コンテナオフセット</param>
        private int Proc(CEventProcessSimpleData.Simple simpleData, ulong[] arContainerID, int containerOffset)
        {
            // Starts at the incoming value, so commands other than ITEM_GET return it unchanged.
            int offset = containerOffset;

            CEventProcessSimpleData.Simple d = simpleData;

            switch ((PROCESS_ID)d.ProcessID)
            {
                // フラグ（bit単位)の変更	//【１番目： bit32項目セット(0,32,64,96)】 【２番目： フラグのON/OFF】
                case PROCESS_ID.FLAG_OFF:
                    CGameData.GetEventData().SetFlag(d.Param_0, false);
                    break;
                case PROCESS_ID.FLAG_ON:
                    CGameData.GetEventData().SetFlag(d.Param_0, true);
                    break;

                // ワークの変更
                case PROCESS_ID.WORK_ALL_SET_VALUE:
                    // Sets work slots 0 to 15 to Param_0.
                    for (int i = 0; i < 16; ++i)
                    {
                        CGameData.GetEventData().SetValue(i, d.Param_0);
                    }
                    break;
                case PROCESS_ID.WORK_DEC:
                    int vDec = CGameData.GetEventData().GetValue(simpleData.Param_0);
                    // Stops at int.MinValue instead of wrapping; WORK_INC stops at int.MaxValue
                    // the same way.
                    if (int.MinValue < vDec)
                    {
                        --vDec;
                    }
                    CGameData.GetEventData().SetValue(d.Param_0, vDec);
                    break;
                case PROCESS_ID.WORK_INC:
                    int vInc = CGameData.GetEventData().GetValue(d.Param_0);
                    if (vInc < int.MaxValue)
                    {
                        ++vInc;
                    }
                    CGameData.GetEventData().SetValue(d.Param_0, vInc);
                   break;
                case PROCESS_ID.WORK_FORCE_VALUE:
                    // Param_0 picks the work slot and Param_1 is the value stored.
                    CGameData.GetEventData().SetValue(d.Param_0, d.Param_1);
                   break;

                // アイテム
                case PROCESS_ID.ITEM_GET:
                    Global.Assert(0 < d.Param_1, "アイテム入手数が不正です");
                    offset = containerOffset;
                    // Runs Param_1 times and creates one container per unit; a count of 0 or less
                    // creates none after the assert.
                    for (int n = 0; 0 < d.Param_1 - n; ++n)
                    {
                        CContainerData self = new CContainerData();
                        //アイテム配布テーブルよりデータ取得
                        CFixedRewardData fixedRewardData = CGameData.GetFixedRewardData(d.Param_0);

                        //レギュラーアイテムの取得
                        self.SetItemID((ushort)fixedRewardData.regularItemID);

                        //アイテムの性能
                        self.SetLevel((byte)fixedRewardData.quality);

                        self.SetAcquireTime(STimeStamp.GetSortKeyTime(CGameData.GetCurrentTime().ToString()));
                        // IDs are taken from containerOffset onward: offset 2 with count 3 uses
                        // arContainerID[2], [3] and [4], and returns 5.
                        self.SetContainerID(arContainerID[containerOffset + n]);
                        CValiableDataMgr.CONTAINER.LIST.Add(self);
                        ++offset;
                        //ボーナスはイベント生成では受け取らないので無し
                    }
                    break;
                case PROCESS_ID.ITEM_LOST:
                    break;

                // お金
                case PROCESS_ID.MONEY_GET:
                    CGameData.GetPlayerData().AddGameMoney((uint)d.Param_0);
                    break;
                case PROCESS_ID.MONEY_LOST:
                    CGameData.GetPlayerData().SubGameMoney((uint)d.Param_0);
                    break;
                case PROCESS_ID.MONEY_FORCE_VALUE:
                    CGameData.GetPlayerData().SetGameMoney((uint)d.Param_0);
                    break;

                // キャラクター
                case PROCESS_ID.CHARA_PARTY_PARAM_ADD:
                    int vCharaAdd = CGameData.GetCharacterData(d.Param_0).GetCompanionship();
                    // LimAdd gets 65535 and 0 as bounds, matching the ushort range of the cast
                    // below; LimSub below is given the same bounds.
                    vCharaAdd = Global.LimAdd(vCharaAdd, d.Param_1, 65535, 0);
                    CGameData.GetCharacterData(d.Param_0).SetCompanionship((ushort)vCharaAdd);
                    break;
                case PROCESS_ID.CHARA_PARTY_PARAM_SUB:
                    int vCharaSub = CGameData.GetCharacterData(d.Param_0).GetCompanionship();
                    vCharaSub = Global.LimSub(vCharaSub, d.Param_1, 65535, 0);
                    CGameData.GetCharacterData(d.Param_0).SetCompanionship((ushort)vCharaSub);
                    break;
                case PROCESS_ID.CHARA_PARTY_PARAM_FORCE_VALUE:
                    int vCharaForce = d.Param_1;
                    // Values above 65535 are lowered to 65535, while values from 0 to 65535 are stored
                    // unchanged.
                    if (65535 < d.Param_1)
                    {
                        vCharaForce = 65535;
                    }
                    else if (d.Param_1 < 0)
                    {
                        vCharaForce = 0;
                    }
                    // With the clamp above, 70000 stores 65535 and -5 stores 0.
                    CGameData.GetCharacterData(d.Param_0).SetCompanionship((ushort)vCharaForce);
                    break;

                // No local effect in Run; SetSendData gives process ID 16 its special parameter.
                case PROCESS_ID.CHARA_JOIN:
                    break;

                // 魔王
                case PROCESS_ID.HOM_SEND:

                    break;

                // Unknown IDs, like ITEM_LOST, CHARA_JOIN and HOM_SEND, change nothing and keep
                // the offset.
                default:
                    break;
            }

            return offset;
        }
    }
}
