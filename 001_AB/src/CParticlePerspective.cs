using UnityEngine;

public class CParticlePerspective : MonoBehaviour
{
	/// <summary>
	/// 初期化
	/// </summary>
	void Start()
	{
	}

	/// <summary>
	/// 更新
	/// </summary>
	void Update()
	{
	// Full-axis version of the mirrored look-at, so the particle also tilts toward the camera
	// height.
	transform.LookAt( transform.position * 2f - Camera.main.transform.position );
	}
}
