using UnityEngine;

/// <summary>
/// Faces away from the camera position on the horizontal plane only.
/// </summary>
public class CBillboardPerspective : MonoBehaviour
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
	Vector3 pos = Camera.main.transform.position;
	pos.y = transform.position.y;
	// Looking at the point mirrored through this object makes forward point away from the camera,
	// as sprites expect.
	transform.LookAt( transform.position * 2f - pos );
	}
}
