// Replacement for NGUI (outside code that can't be had): RealTime, NGUI's clock that keeps
// running while Time.timeScale is 0 (added for part "ui": CUIUtl's blink, CModel's colour pulse).
using UnityEngine;

public partial class RealTime : MonoBehaviour
{
	/// <summary>Seconds of the last frame, not scaled by Time.timeScale.</summary>
	public static float deltaTime { get { return Time.unscaledDeltaTime; } }
}
