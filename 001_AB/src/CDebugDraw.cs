/*
 * Draws a panel of memory and frame-rate figures in every OnGUI pass, in the editor as well
 * because of ExecuteInEditMode. Each pass polls the generation-0 collection count. When that count
 * has changed, the pass records the real time since the previous detected collection, that frame's
 * delta, and the heap size sampled on the previous pass as the memory before the collection. It
 * then samples the managed heap, keeps a running peak, and writes each figure scaled by
 * m_ByteUnit. The background box is sized from the number of lines written.
 */
using UnityEngine;
using System;
using System.Text;
using System.Linq;

[ExecuteInEditMode]
public class CDebugDraw : MonoBehaviour
{
	/// <summary>
	/// Each value is both the power of 1024 used for scaling and the index into the three unit
	/// names, so m_ByteUnit must stay below NUM.
	/// </summary>
	public enum BYTE_UNIT
	{
		BYTE,
		K_BYTE,
		M_BYTE,

		NUM,
	}

    float m_LastGCCnt;
    float m_LastGCTime;
    float m_LastGCDelta;
    float m_LastGCDeltaTime;
    int m_GCAllocMem;
    int m_LastGCAllocMem;
    int m_PeakGCAllocMem;
    /// <summary>
    /// Starts far in the past, so the first 0.3-second check passes at once.
    /// </summary>
    float m_LastAllocSetTime = -9999;

    public bool m_IsShow = true;
    public bool m_IsShowGC = true;
    public bool m_IsShowFPS = true;
    public bool m_IsShowInEditor = true;
    public BYTE_UNIT m_ByteUnit = BYTE_UNIT.K_BYTE;

    void Start()
    {
    }

    void OnGUI()
    {
        // && binds tighter than ||. The method returns when the panel is hidden, or when not
        // playing with editor display off.
        if (!m_IsShow || !Application.isPlaying && !m_IsShowInEditor) return;

        int cnt = GC.CollectionCount(0);
        if (m_LastGCCnt != cnt)
        {
            m_LastGCCnt = cnt;
            m_LastGCDelta = Time.realtimeSinceStartup - m_LastGCTime;
            m_LastGCTime = Time.realtimeSinceStartup;
            m_LastGCDeltaTime = Time.deltaTime;

            // m_GCAllocMem still holds the previous pass's sample here, because the refresh comes
            // below. That sample is the heap size just before the collection.
            m_LastGCAllocMem = m_GCAllocMem;
        }

        m_GCAllocMem = (int)GC.GetTotalMemory(false);
        // The peak only ever rises and is never reset in this class.
        m_PeakGCAllocMem = m_GCAllocMem > m_PeakGCAllocMem ? m_GCAllocMem : m_PeakGCAllocMem;

        if (Time.realtimeSinceStartup - m_LastAllocSetTime > 0.3f)
        {
            m_LastAllocSetTime = Time.realtimeSinceStartup;
        }

        //  表示単位
        float unit = Mathf.Pow(1024, (int)m_ByteUnit);
        string[] unitStr = new string[] { "byte", "Kbyte", "Mbyte" };

        int lineNum = 0;
        StringBuilder sb = new StringBuilder();

        // systemMemorySize is in megabytes. It is turned into bytes here so it can be divided by
        // the same unit as the other figures.
        var totalMem = ( SystemInfo.systemMemorySize * 1024.0f * 1024.0f);
        sb.Append("System Max Mem\t"); sb.Append((totalMem / unit).ToString("0")); sb.AppendFormat(" {0}\n", unitStr[(int)m_ByteUnit]); lineNum++;

        sb.Append("Current Used Mem\t"); sb.Append(((float)(m_GCAllocMem) / unit).ToString("0")); sb.AppendFormat(" {0}\n", unitStr[(int)m_ByteUnit]); lineNum++;
        sb.Append("Max Used Mem\t\t"); sb.Append(((float)(m_PeakGCAllocMem) / unit).ToString("0")); sb.AppendFormat(" {0}\n", unitStr[(int)m_ByteUnit]); lineNum++;

        if (Global.HasProLicense())
        {
            sb.Append("Used Prog Heap\t\t"); sb.Append(((float)UnityEngine.Profiler.usedHeapSize / unit).ToString("0")); sb.AppendFormat(" {0}\n", unitStr[(int)m_ByteUnit]); lineNum++;
        }

        if (m_IsShowGC)
        {
            sb.Append("GC Used Mem\t\t"); sb.Append((m_LastGCAllocMem / unit).ToString("0")); sb.AppendFormat(" {0}\n", unitStr[(int)m_ByteUnit]); lineNum++;
            sb.Append("GC interval\t\t\t"); sb.Append(m_LastGCDelta.ToString("0.00")); sb.Append("sec\n"); lineNum++;
            // Shows the rate for that frame: a delta of 0.020 s gives "50.0 fps".
            sb.Append("GC time\t\t\t\t"); sb.Append(m_LastGCDeltaTime.ToString("0.000")); sb.Append("sec ("); sb.Append((1.0f / m_LastGCDeltaTime).ToString("0.0")); sb.Append(" fps)\n"); lineNum++;
        }

        if (m_IsShowFPS)
        {
	        // This is the last line, so it has no trailing newline.
	        sb.Append((1.0f / Time.deltaTime).ToString("0.0") + " fps"); lineNum++;
        }

        // Each line takes 16 pixels, so four lines give a 64-pixel box. The label rectangle is
        // 1000×1000, so the text is not clipped.
        GUI.Box(new Rect(5, 5, 250, lineNum * 16), string.Empty);
        GUI.Label(new Rect(10, 5, 1000, 1000), sb.ToString());
    }
}
