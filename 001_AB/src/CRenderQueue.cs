/*
 * Once at start, sets the material's render queue to its shader's queue plus renderQueueOffset,
 * even when the offset is zero.
 */
using UnityEngine;

public class CRenderQueue : MonoBehaviour
{
	public int renderQueueOffset = 0;


	/// <summary>
	/// 初期化
	/// </summary>
	void Start()
	{
		Renderer renderer = GetComponent<Renderer>();
		if ( ( renderer != null ) && ( renderer.material != null ) && ( renderer.material.shader != null ) ) {
			renderer.material.renderQueue = renderer.material.shader.renderQueue + renderQueueOffset;
		}
	}
}
