using UnityEngine;

/// <summary>
/// Activates or deactivates the target object when clicked.
/// </summary>

[AddComponentMenu("NGUI/Interaction/Button Activate")]
public class UIButtonActivate : MonoBehaviour
{
	public GameObject target;
	public bool state = true;

	void OnClick ()
	{
		// Sets the same state on every click rather than toggling.
		if (target != null)
		{
			NGUITools.SetActive(target, state);
		}
	}
}
