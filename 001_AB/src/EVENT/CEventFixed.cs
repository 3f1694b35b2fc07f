/*
 * Holds the fixed event data asset and answers lookups on it. Data arrives either through Load,
 * which instantiates a copy of the resource at Event/Check/EventFixed, or through SetAsset with an
 * object already loaded; the lookups assume one of these has run. Character lookups map event
 * character numbers to fixed IDs and combine appearance flags with portrait flags. Still lookups
 * turn a still ID and protagonist sex into a texture number and a file name, falling back to 0 or
 * null when out of range.
 */
namespace EVENT
{
    using UnityEngine;

    /// <summary>
    /// イベント固定データ
    /// </summary>
    public class CEventFixed : MonoBehaviour
    {
        /// <summary>
        /// 固定データ
        /// </summary>
        [SerializeField]
        public CEventFixedData m_FixedData;

        /// <summary>
        /// アセットデータ（弱参照）
        /// </summary>
        private Object m_Asset;

        /// <summary>
        /// データの作成
        /// </summary>
        public bool Load()
        {
            string path = "Event/Check/EventFixed";    // PATH：\Assets\Resources\Event\Check\EventFixed
            // Instantiate makes a copy of the loaded asset, so changes made through m_FixedData do
            // not alter the resource itself.
            m_Asset = UnityEngine.Object.Instantiate(Resources.Load(path));
            if (m_Asset == null)
            {
                Debug.LogWarning("イベント固定データアセットの読み込みに失敗しました");
                return false;
            }

            m_FixedData = m_Asset as CEventFixedData;
            return true;
        }

        /// <summary>
        /// 固定データの設定
        /// </summary>
        public void SetAsset(UnityEngine.Object objectAsset)
        {
            m_FixedData = objectAsset as CEventFixedData;

            // An object of any other type leaves m_FixedData null and trips this assert.
            Global.Assert(m_FixedData != null, "イベント固定データがありません");
        }

        /// <summary>
        /// 指定キャラIDに対応した固定キャラIDを返す
        /// </summary>
        /// <param name="eventCharacterID">キャラクター ID</param>
        /// <returns>固定キャラクター ID</returns>
        public int GetFixedCharacterID(int eventCharacterID)
        {
            // Negative IDs and IDs past the list both map to fixed ID 0.
            if (0 <= eventCharacterID && eventCharacterID < m_FixedData.CharacterData.SimpleList.Count)
            {
                return m_FixedData.CharacterData.SimpleList[eventCharacterID].FixedID;
            }
            return 0;
        }

        /// <summary>
        /// 固定キャラID取得テーブルを返す
        /// </summary>
        public int[] GetFixedCharacterIDTbl()
        {
            // Slot i holds the fixed ID of event character i, the same mapping as
            // GetFixedCharacterID without the out-of-range fallback.
            int[] fixedIDTbl = new int[m_FixedData.CharacterData.SimpleList.Count];

            for (int i = 0; i < m_FixedData.CharacterData.SimpleList.Count; ++i)
            {
                fixedIDTbl[i] = m_FixedData.CharacterData.SimpleList[i].FixedID;
            }
            return fixedIDTbl;
        }

        /// <summary>
        /// 内部管理変数をアクセスしやすい形状に変換する
        /// 登場・BUCフラグを合わせる
        /// </summary>
        /// <param name="bAppearList">登場フラグリスト</param>
        public bool[] GetMergeAppearList(bool[] bAppearList)
        {
            // A null list asserts and returns null; missing fixed data further down returns the
            // input unchanged.
            if (bAppearList == null)
            {
                Debug.Log("登場フラグリストがありません");
                Global.Assert(false);
                return null;
            }

            if (m_FixedData == null)
            {
                Debug.Log("イベント固定データがありません");
                Global.Assert(false);
                return bAppearList;
            }

            // A length mismatch asserts but goes on; the result then has the longer length, with
            // false past the end of the shorter list.
            if (bAppearList.Length != m_FixedData.CharacterData.SimpleList.Count)
            {
                Debug.Log("イベントキャラ数に違いがあります。登場データと固定データを再コンバートしてください" +
                    "\n bAppearList.Length:" + bAppearList.Length + "  chara length:" + m_FixedData.CharacterData.SimpleList.Count);
                Global.Assert(false);
            }

            int max = Mathf.Max(bAppearList.Length, m_FixedData.CharacterData.SimpleList.Count);
            bool[] mergeList = new bool[max];

            //キャラ数はカウントを偶数にするため、女性を追加しているので、全体数は少ない方で合わせる
            for (int i = 0; i < max; ++i)
            {
                if (i < bAppearList.Length && i < m_FixedData.CharacterData.SimpleList.Count)
                {
                    // A character counts only when it both appears and has the BUC flag: appear
                    // [true,true,false] with BUC [true,false,true] gives [true,false,false].
                    mergeList[i] = bAppearList[i] && m_FixedData.CharacterData.SimpleList[i].bBUC;
                }
                else
                {
                    mergeList[i] = false;
                }
            }

            return mergeList;
        }

        /// <summary>
        /// スチルIDに対応したファイル名を返す
        /// </summary>
        /// <param name="stillID">スチル ID</param>
        public string GetStillFileName(int stillID)
        {
            // Uses the protagonist sex from the current game event data.
            return GetStillFileName(stillID, CGameData.GetEventData().GetHomSex());
        }

        /// <summary>
        /// スチルIDに対応したファイル名を返す
        /// </summary>
        /// <param name="stillID">スチル ID</param>
        /// <param name="homSex">男女別</param>
        public string GetStillFileName(int stillID, DefsFixEnum.E_FIX_DEFS_SEX homSex)
        {
            var fileNo = GetStillFileNo(stillID, homSex);
            // A texture number outside the file list gives null instead of throwing.
            if (0 <= fileNo && fileNo < m_FixedData.StillTexData.FileNameList.Count)
            {
                return m_FixedData.StillTexData.FileNameList[fileNo];
            }
            return null;
        }

        /// <summary>
        /// スチルIDに対応したファイル番号を返す
        /// </summary>
        /// <param name="stillID">スチル ID</param>
        /// <param name="homSex">男女別</param>
        public int GetStillFileNo(int stillID, DefsFixEnum.E_FIX_DEFS_SEX homSex)
        {
            if (0 <= stillID && stillID < m_FixedData.StillData.SimpleList.Count)
            {
                // Unlike CEventFixedStillData.GetTexNo, which treats any value other than MALE as
                // female, this checks FEMALE explicitly.
                if (homSex == DefsFixEnum.E_FIX_DEFS_SEX.MALE)
                {
                    return m_FixedData.StillData.SimpleList[stillID].TexNoM;
                }
                else if (homSex == DefsFixEnum.E_FIX_DEFS_SEX.FEMALE)
                {
                    return m_FixedData.StillData.SimpleList[stillID].TexNoF;
                }
            }
            // Reached for an out-of-range still ID or a sex value that is neither MALE nor FEMALE.
            return 0;
        }

        /// <summary>
        /// スチルデータを受け取る
        /// </summary>
        /// <returns>固定スチルデータ</returns>
        public CEventFixedStillData GetStillData()
        {
            return m_FixedData.StillData;
        }
    }
}
