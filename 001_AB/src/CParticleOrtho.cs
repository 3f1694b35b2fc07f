/*
 * Copies the main camera's forward, tilt included, onto the object every frame, and can move its
 * material's render queue once at start.
 */
using UnityEngine;

public class CParticleOrtho : MonoBehaviour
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
				// The offset is relative to the shader's own queue, so a shader queue of 3000 with
				// offset 10 gives 3010.
				renderer.material.renderQueue = renderer.material.shader.renderQueue + renderQueueOffset;
			}
		}
	}

	/// <summary>
	/// 更新
	/// </summary>
	void Update()
	{
		transform.forward = Camera.main.transform.forward;
	}
}
