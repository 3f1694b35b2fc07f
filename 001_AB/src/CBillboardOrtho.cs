/*
 * Turns the object each frame to face along the main camera's view direction, flattened so that it
 * rotates only around the vertical axis.
 */
using System;
using UnityEngine;

public class CBillboardOrtho : MonoBehaviour
{
	public int renderQueueOffset = 0;


	/// <summary>
	/// 初期化
	/// </summary>
	void Start()
	{
	if ( renderQueueOffset != 0 ) {
		Renderer renderer = GetComponent<Renderer>();
		if ( ( renderer != null ) && ( renderer.material != null ) && ( renderer.material.shader != null ) ) {
		renderer.material.renderQueue = renderer.material.shader.renderQueue + renderQueueOffset;
		}
	}
	}

	/// <summary>
	/// 更新
	/// </summary>
	void Update()
	{
	Vector3 forward = Camera.main.transform.forward;
	// Dropping y keeps the object upright; a camera looking straight down leaves a zero vector
	// here.
	forward.y = 0.0f;
	forward.Normalize();
	transform.forward = forward;
	}
}
