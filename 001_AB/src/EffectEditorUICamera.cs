/*
 * Holds the camera at (0, 0, -10) with no rotation every frame, and in the scene view draws two
 * rectangles on the plane at the camera's distance from the origin. A cyan one sits just outside
 * the viewport edges and a magenta one is centred in it. Both come from ViewportToWorldPoint, so
 * they follow the camera's projection and aspect ratio.
 */
using UnityEngine;

public class EffectEditorUICamera : MonoBehaviour
{
	void Start ()
	{
	
	}
	
	void Update ()
	{	
		// Any position or rotation set on the camera is overwritten on the next Update.
		transform.position = new Vector3 (0, 0, -10);
		transform.rotation = Quaternion.identity;

	}

	void OnDrawGizmos ()
	{
		// With the fixed position this is 10, so, looking along +z, the viewport points land on
		// the z = 0 plane.
		float cameraDistance = transform.position.magnitude;



		// A 2D border to show the visible boundaries of the camera at design time
		float visibileBorderOffset = 0.005f;
		// The 0.005 offset places corners just past the 0..1 viewport range, drawing the border
		// slightly outside the visible edge.
		Vector3 visibleBorderLeftTop = camera.ViewportToWorldPoint (new Vector3 (1 + visibileBorderOffset, 1 + visibileBorderOffset, cameraDistance));
		Vector3 visibleBorderRightTop = camera.ViewportToWorldPoint (new Vector3 (0 - visibileBorderOffset, 1 + visibileBorderOffset, cameraDistance));
		Vector3 visibleBorderLeftBottom = camera.ViewportToWorldPoint (new Vector3 (1 + visibileBorderOffset, 0 - visibileBorderOffset, cameraDistance));
		Vector3 visibleBorderRightBottom = camera.ViewportToWorldPoint (new Vector3 (0 - visibileBorderOffset, 0 - visibileBorderOffset, cameraDistance));
		Gizmos.color = Color.cyan;
		Gizmos.DrawLine (visibleBorderRightTop, visibleBorderLeftTop);
		Gizmos.DrawLine (visibleBorderLeftTop, visibleBorderLeftBottom);
		Gizmos.DrawLine (visibleBorderLeftBottom, visibleBorderRightBottom);
		Gizmos.DrawLine (visibleBorderRightBottom, visibleBorderRightTop);



		// Show the area that remains visible on most screen ratios.
		float safeAreaSquareBorderPercentage = 0.5f;
		float safeAreaWidth = 0.68333334f;
		float safeAreaHeight = 0.53333336f;

		// Corners are centre ± half size: x = 0.5 ± 0.34167 gives 0.15833 and 0.84167; y = 0.5 ±
		// 0.26667 gives 0.23333 and 0.76667.
		Vector3 safeAreaLeftTop = camera.ViewportToWorldPoint (new Vector3 (safeAreaSquareBorderPercentage + safeAreaWidth / 2, safeAreaSquareBorderPercentage + safeAreaHeight / 2, cameraDistance));
		Vector3 safeAreaRightTop = camera.ViewportToWorldPoint (new Vector3 (safeAreaSquareBorderPercentage - safeAreaWidth / 2, safeAreaSquareBorderPercentage + safeAreaHeight / 2, cameraDistance));
		Vector3 safeAreaLeftBottom = camera.ViewportToWorldPoint (new Vector3 (safeAreaSquareBorderPercentage + safeAreaWidth / 2, safeAreaSquareBorderPercentage - safeAreaHeight / 2, cameraDistance));
		Vector3 safeAreaRightBottom = camera.ViewportToWorldPoint (new Vector3 (safeAreaSquareBorderPercentage - safeAreaWidth / 2, safeAreaSquareBorderPercentage - safeAreaHeight / 2, cameraDistance));
		Gizmos.color = Color.magenta;
		Gizmos.DrawLine (safeAreaRightTop, safeAreaLeftTop);
		Gizmos.DrawLine (safeAreaLeftTop, safeAreaLeftBottom);
		Gizmos.DrawLine (safeAreaLeftBottom, safeAreaRightBottom);
		Gizmos.DrawLine (safeAreaRightBottom, safeAreaRightTop);

	}
}
