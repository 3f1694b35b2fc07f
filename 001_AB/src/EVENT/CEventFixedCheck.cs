/*
 * Component and data types for the fixed event check asset, which holds episode names for the main
 * story and two campaign name lists for management stories. Load instantiates a copy of the
 * resource at Event/Check/EventFixedCheck, or SetAsset takes an object already loaded. The getters
 * return references to the held sections, not copies.
 */
namespace EVENT
{
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// イベント固定データ
    /// </summary>
    public class CEventFixedCheck : MonoBehaviour
    {
        /// <summary>
        /// 固定データ
        /// </summary>
        [SerializeField]
        public CEventFixedCheckData m_FixedData;

        /// <summary>
        /// アセットデータ（弱参照）
        /// </summary>
        private Object m_Asset;

        /// <summary>
        /// データの作成
        /// </summary>
        public bool Load()
        {
            string path = "Event/Check/EventFixedCheck";    // PATH：\Assets\Resources\Event\Check\EventFixedCheck
            // m_Asset keeps the instantiated copy, and m_FixedData below refers to that same
            // object.
            m_Asset = UnityEngine.Object.Instantiate(Resources.Load(path));
            if (m_Asset == null)
            {
                Debug.LogWarning("イベントチェック固定データアセットの読み込みに失敗しました");
                return false;
            }

            m_FixedData = m_Asset as CEventFixedCheckData;
            return true;
        }

        /// <summary>
        /// 固定データの設定
        /// </summary>
        public void SetAsset(Object objectAsset)
        {
            m_FixedData = objectAsset as CEventFixedCheckData;
            // An object of another type leaves m_FixedData null and trips this assert.
            Global.Assert(m_FixedData != null, "イベントチェック固定データがありません");
        }

        /// <summary>
        /// メインストーリーデータを受け取る
        /// </summary>
        /// <returns>メインストーリーデータ</returns>
        public CEventFixedCheckMainStoryData GetMainStoryData()
        {
            // Needs Load or SetAsset to have set m_FixedData first.
            return m_FixedData.MainStoryData;
        } 

        /// <summary>
        /// マネジメントストーリーデータを獲得
        /// </summary>
        /// <returns>マネジメントストーリーデータ</returns>
        public CEventFixedCheckManagementStoryData GetManagementStoryData()
        {
            return m_FixedData.ManagementStoryData;
        }
    }

    /// <summary>
    /// メインストーリーデータ
    /// </summary>
    [System.Serializable]
    public class CEventFixedCheckMainStoryData
    {
        public List<string> EpisodeNameList = new List<string>();

        /// <summary>
        /// クリア
        /// </summary>
        public void Clear()
        {
            EpisodeNameList.Clear();
        }
    }

    /// <summary>
    /// マネジメントストーリーデータ
    /// </summary>
    [System.Serializable]
    public class CEventFixedCheckManagementStoryData
    {
        public List<string> CampaignNameList = new List<string>();
        /// <summary>
        /// Cleared together with CampaignNameList in Clear.
        /// </summary>
        public List<string> CampaignNameListS = new List<string>();

        /// <summary>
        /// クリア
        /// </summary>
        public void Clear()
        {
            CampaignNameList.Clear();
            CampaignNameListS.Clear();
        }
    }

    /// <summary>
    /// イベント固定チェックデータ
    /// </summary>
    public class CEventFixedCheckData : ScriptableObject
    {
        /// <summary>
        /// メインストーリー
        /// </summary>
        public CEventFixedCheckMainStoryData MainStoryData = new CEventFixedCheckMainStoryData();

        /// <summary>
        /// マネジメントストーリー
        /// </summary>
        public CEventFixedCheckManagementStoryData ManagementStoryData = new CEventFixedCheckManagementStoryData();

        /// <summary>
        /// クリア
        /// </summary>
        public void Clear()
        {
            // Empties only the lists inside; the section objects stay, so the getters still return
            // non-null sections after Clear.
            MainStoryData.Clear();
            ManagementStoryData.Clear();
        }
    }
}
