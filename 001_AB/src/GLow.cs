/*
 * Writes vertex positions, UVs and per-vertex colours into the mesh of a GameObject's MeshFilter,
 * treating it as a four-vertex quad. Each setter reports a null object, filter or mesh through
 * Global.Assert and returns without changing anything. SetMeshSize and SetMeshUV use the same
 * corner order, so a UV corner lands on the matching position corner.
 */
using UnityEngine;

/// <summary>
/// データ低レベルライブラリ.
/// </summary>
public static class GLow
{
    /// <summary>
    /// 頂点定義.
    /// </summary>
    enum QUAD_VERTEX
    {
        /// <summary>
        /// This is the index order of the quad's vertices, and SetMeshUV lists its UV corners in
        /// the same order.
        /// </summary>
        LEFT_BOTTOM = 0,			/*!< 左下.					*/
        RIGHT_TOP,					/*!< 右上.					*/
        RIGHT_BOTTOM,				/*!< 右下.					*/
        LEFT_TOP,					/*!< 左上.					*/
        /// <summary>
        /// NUM is the vertex count, 4, and sizes the vertex arrays.
        /// </summary>
        NUM,						/*!< 数.					*/
    }

	/// <summary>
	/// メッシュサイズ設定.
	/// </summary>
	public static void SetMeshSize( GameObject gameObject, float width, float height )
	{
	if ( gameObject == null ) {
		Global.Assert( false );
		return;
	}
	MeshFilter meshFilter = gameObject.GetComponent<MeshFilter>();
	if ( meshFilter == null ) {
		Global.Assert( false );
		return;
	}
	Mesh mesh = meshFilter.mesh;
	if ( mesh == null ) {
		Global.Assert( false );
		return;
	}
	// 幅・高さは通常の半分
	width /= 2.0f;
	height /= 2.0f;
	// The halves centre the quad on the local origin: width 2 and height 1 give x from -1 to 1 and
	// y from -0.5 to 0.5, with z left at 0.
	Vector3[] vertices = new Vector3[ (int)QUAD_VERTEX.NUM ];
	vertices[(int)QUAD_VERTEX.LEFT_BOTTOM].x = -width;
	vertices[(int)QUAD_VERTEX.LEFT_BOTTOM].y = -height;
	vertices[(int)QUAD_VERTEX.RIGHT_TOP].x = width;
	vertices[(int)QUAD_VERTEX.RIGHT_TOP].y = height;
	vertices[(int)QUAD_VERTEX.RIGHT_BOTTOM].x = width;
	vertices[(int)QUAD_VERTEX.RIGHT_BOTTOM].y = -height;
	vertices[(int)QUAD_VERTEX.LEFT_TOP].x = -width;
	vertices[(int)QUAD_VERTEX.LEFT_TOP].y = height;
	mesh.vertices = vertices;
	}
	/// <summary>
	/// メッシュスケール変更.
	/// </summary>
	public static void SetMeshScale( GameObject gameObject, float widthScale, float heightScale )
	{
	if ( gameObject == null ) {
		Global.Assert( false );
		return;
	}
	MeshFilter meshFilter = gameObject.GetComponent<MeshFilter>();
	if ( meshFilter == null ) {
		Global.Assert( false );
		return;
	}
	Mesh mesh = meshFilter.mesh;
	if ( mesh == null ) {
		Global.Assert( false );
		return;
	}
	Vector3[] vertices = new Vector3[ (int)QUAD_VERTEX.NUM ];
	// Scaling is applied to the current positions, so calls compound: a width scale of 2 applied
	// twice turns x 1 into 4. The z values are kept.
	for ( int i = 0; i < (int)QUAD_VERTEX.NUM; ++i ) {
		vertices[i] = mesh.vertices[i];
		vertices[i].x *= widthScale;
		vertices[i].y *= heightScale;
	}
	mesh.vertices = vertices;
	}

	/// <summary>
	/// メッシュUV設定.
	/// </summary>
	public static void SetMeshUV( GameObject gameObject, float su, float sv, float wu, float wv )
	{
	if ( gameObject == null ) {
		Global.Assert( false );
		return;
	}
	MeshFilter meshFilter = gameObject.GetComponent<MeshFilter>();
	if ( meshFilter == null ) {
		Global.Assert( false );
		return;
	}
	Mesh mesh = meshFilter.mesh;
	if ( mesh == null ) {
		Global.Assert( false );
		return;
	}
	// (su, sv) is the bottom-left UV and (wu, wv) the extent; 0.5, 0, 0.5, 0.5 maps the quad to u
	// 0.5..1 and v 0..0.5.
	mesh.uv = new Vector2[] {
	new Vector2( su, sv ),
	new Vector2( su + wu, sv + wv ), 
	new Vector2( su + wu, sv ),
	new Vector2( su, sv + wv ),
	};
	}
	public static void SetMeshUV( GameObject gameObject, Rect rectUV )
	{
		SetMeshUV( gameObject, rectUV.xMin, rectUV.yMin, rectUV.width, rectUV.height );
	}

	/// <summary>
	/// メッシュカラー設定.
	/// </summary>
	public static void SetMeshColor( GameObject gameObject, Color color )
	{
	if ( gameObject == null ) {
		Global.Assert( false );
		return;
	}
	MeshFilter meshFilter = gameObject.GetComponent<MeshFilter>();
	if ( meshFilter == null ) {
		Global.Assert( false );
		return;
	}
	Mesh mesh = meshFilter.mesh;
	if ( mesh == null ) {
		Global.Assert( false );
		return;
	}
	// The same colour goes to all four vertices, so the whole quad gets one uniform tint.
	mesh.colors = new Color[] {
		color, color, color, color
	};
	}
	public static void SetMeshColor( GameObject gameObject, Color32 color32 )
	{
	if ( gameObject == null ) {
		Global.Assert( false );
		return;
	}
	MeshFilter meshFilter = gameObject.GetComponent<MeshFilter>();
	if ( meshFilter == null ) {
		Global.Assert( false );
		return;
	}
	Mesh mesh = meshFilter.mesh;
	if ( mesh == null ) {
		Global.Assert( false );
		return;
	}
	mesh.colors32 = new Color32[] {
		color32, color32, color32, color32
	};
	}
}
