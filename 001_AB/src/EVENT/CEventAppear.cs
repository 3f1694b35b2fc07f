/*
 * Provides, for an event ID, which characters appear in that event, read from a ScriptableObject
 * asset whose format depends on CEventManager.GetVersionNo(). Below VER_2_0 the data is a
 * CEventAppearData held in m_AppearData; at VER_2_0 and above it is a CEventAppearData2 held in
 * m_AppearData2. Load fills that field from Resources, and SetAsset fills it from an object the
 * caller supplies. GetAppearData then searches whichever field is filled and returns a bool array
 * indexed by character.
 */
using UnityEngine;

// イベントシーンキャラクター登場管理クラス

namespace EVENT
{
    /// <summary>
    /// イベント登場キャラクター管理クラス
    /// </summary>
    public class CEventAppear : MonoBehaviour
    {
        /// <summary>イベント登場仲間データ</summary>
        [SerializeField]
        private CEventAppearData m_AppearData;
        [SerializeField]
        private CEventAppearData2 m_AppearData2;

        /// <summary>
        /// Holds the instantiated copy of the loaded resource rather than the resource itself.
        /// </summary>
        private UnityEngine.Object m_Asset;//Tempフォルダのアセットを削除できるように

        /// <summary>
        /// メモリ上のインスタンスにデータアセットをロードして紐づける
        /// 管理バージョンによって読み込むデータが異なる
        /// </summary>
        public bool Load()
        {
            // Versions below VER_2_0 read EventAppear into m_AppearData, and VER_2_0 and above
            // read EventAppear2 into m_AppearData2. Only one field is filled per call.
            VERSION versionNo = CEventManager.GetVersionNo();

            if (versionNo < VERSION.VER_2_0)
            {
                string path = "Event/Check/EventAppear";
                m_Asset = Object.Instantiate(Resources.Load(path));

                if (m_Asset == null)
                {
                    Debug.LogWarning("イベント登場キャラクターデータアセットの読み込みに失敗しました");
                    return false;
                }
                
                m_AppearData = m_Asset as CEventAppearData;
            	
                return true;
			}
            else if (VERSION.VER_2_0 <= versionNo)
            {
                string path = "Event/Check/EventAppear2";
                m_Asset = Object.Instantiate(Resources.Load(path));

                if (m_Asset == null)
                {
                    Debug.LogWarning("イベント登場キャラクターデータアセットVer.2の読み込みに失敗しました");
                    return false;
                }
                
                m_AppearData2 = m_Asset as CEventAppearData2;

                Debug.Log("ローカ登場件データVer.2を読み込み");
                return true;
            }

            return false;
        }

        /// <summary>
        /// データをアセットから読み込んでセットする
        /// </summary>
        /// <param name="objectAsset">管理バージョンのアップで読み込ませるデータを変更した時のために、Objectで指定</param>
        public void SetAsset(Object objectAsset)
        {
            // Uses the same version split as Load. The assert fires when the object is not of the
            // type that the version expects.
            VERSION versionNo = CEventManager.GetVersionNo();

            if (versionNo < VERSION.VER_2_0)
            {
                m_AppearData = objectAsset as CEventAppearData;
                Global.Assert(m_AppearData != null, "ベント登場キャラクターデータがありません");
            }
            else if (VERSION.VER_2_0 <= versionNo)
            {
                m_AppearData2 = objectAsset as CEventAppearData2;
                Global.Assert(m_AppearData2 != null, "ベント登場キャラクターデータVer.2がありません");
            }
        }
        /// <summary>
        /// イベントに必要な登場キャラクターのデータを受け取る
        /// </summary>
        /// <param name="eventID">受け取るデータのイベント番号</param>
        /// <returns>登場キャラクター配列。イベント番号に出演キャラクターのデータがない場合はnullを返す</returns>
        public bool[] GetAppearData(int eventID)
        {
            // A Unity object tests false when it is null or destroyed, so Ver.1 data is searched
            // when present and Ver.2 data otherwise. The first entry with a matching EventID wins.
            if (m_AppearData)
            {
                for (int i = 0; i < m_AppearData.AppearDataList.Count; i++)
                {
                    if (m_AppearData.AppearDataList[i].EventID == eventID)
                    {
                        // Returns the stored array itself, so any change the caller makes alters
                        // the loaded data.
                        return m_AppearData.AppearDataList[i].bCharacter;
                    }
                }
            }
            else if (m_AppearData2)
            {
                for (int i = 0; i < m_AppearData2.AppearDataList.Count; i++)
                {
                    if (m_AppearData2.AppearDataList[i].EventID == eventID)
                    {
                        //戻り値用の配列（今はVer.1と同じbool配列）にキャラクター数をセットして、
                        //bool型をVer.1と同じくセットバック
                        bool[] array = new bool[m_AppearData2.GetCharacterNum()];

                        for (int j = 0; j < array.Length; j++)
                        {	
                            array[j] = m_AppearData2.AppearDataList[i].bFlagList.SimpleList[j].bAppear;
                        }
                        
                        return array;
                    }
                }
            }

            // Also reached when neither data set is loaded.
            return null;
        }
    }
}
