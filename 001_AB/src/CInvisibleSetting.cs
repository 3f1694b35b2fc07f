/*
 * Frames a rectangular hole inside a limit area with four panels (top, bottom, left and right),
 * each carrying a UIWidget and a BoxCollider. Setter methods store the hole's center and size, the
 * limit area's size and center, and an on/off flag. Start turns the component on only for the
 * listed object names and looks up the four child panels. Each Update then shows or hides the
 * panels and, while on, resizes and repositions all four so that together they fill the limit area
 * everywhere outside the hole.
 */
using UnityEngine;

public class CInvisibleSetting : MonoBehaviour
{
	float WIDTH;
	float HEIGHT;
	GameObject sprTop;
	GameObject sprRight;
	GameObject sprLeft;
	GameObject sprBottom;
	
	/// <summary>
	/// Offset of the whole limit area; every panel position adds it.
	/// </summary>
	[SerializeField]
	Vector2 limitAreaCenter = new Vector2(0, 0);
	[SerializeField]
	Vector2 limitArea = Global.ScreenSize;
	[SerializeField]
	Vector2 touchAreaSize = new Vector2(100, 100);
	/// <summary>
	/// Hole center, measured from limitAreaCenter.
	/// </summary>
	[SerializeField]
	Vector2 areaCenterPosition = new Vector2(0, 0);
	
	[SerializeField]
	bool activateComponent = true;
	[SerializeField]
	int DEPTH = 800;
	
	public void SetPosition( float x, float y )
	{
		areaCenterPosition.Set( x, y );
	}
	
	public void SetSize( float width, float height )
	{
		touchAreaSize.Set(width, height);
	}
	
	/// <summary>
	/// Only the hole center changes here; the hole size stays as set by SetSize.
	/// </summary>
	public void SetAll(float x, float y)
	{
		areaCenterPosition.Set( x, y );
		areaCenterPosition.Set( x, y );
	}
	
	public void SetArea(float width, float height)
	{
		limitArea.Set(width, height);
	}
	
	public void SetAreaCenter(float width, float height)
	{
		limitAreaCenter.Set(width, height);
	}
	
	/// <summary>
	/// Update reads this flag every frame, so a change shows or hides the panels on the next frame;
	/// a value set before Start is replaced there.
	/// </summary>
	public void SetActive(bool active)
	{
		activateComponent = active;
	}
	
	void Start ()
	{
		// The serialized value is overwritten here, so the name alone decides whether the
		// component starts on.
		activateComponent = 
			(gameObject.name == "InvisibleWall" || gameObject.name == "InvisibleWall(Clone)");
		
		if(activateComponent == false) return;
		
		sprTop = gameObject.transform.FindChild("sprTop").gameObject;
		sprRight = gameObject.transform.FindChild("sprRight").gameObject;
		sprLeft = gameObject.transform.FindChild("sprLeft").gameObject;
		sprBottom = gameObject.transform.FindChild("sprBottom").gameObject;
		
		activateComponent = (sprTop != null && sprRight != null && sprLeft != null && sprBottom != null);
	}
	
	void Update ()
	{
		// When off, only panels that were actually found are hidden.
		if( activateComponent == false )
		{
			if(sprTop != null) sprTop.SetActive(false);
			if(sprRight != null) sprRight.SetActive(false);
			if(sprLeft != null) sprLeft.SetActive(false);
			if(sprBottom != null) sprBottom.SetActive(false);
			return;
		}
		else
		{
			sprTop.SetActive(true);
			sprRight.SetActive(true);
			sprLeft.SetActive(true);
			sprBottom.SetActive(true);
		}
		
		WIDTH = limitArea.x;
		HEIGHT = limitArea.y;
		
		// Gap from the hole's top edge to the area's top edge; with HEIGHT 600, hole y 50 and hole
		// height 100 this gives 300-50-50=200, so the panel is centred at 50+50+100+1=201 with
		// height 202.
		float _top = HEIGHT * 0.5f - areaCenterPosition.y - touchAreaSize.y * 0.5f;
		sprTop.transform.SetLocalPosXY(limitAreaCenter.x, limitAreaCenter.y + areaCenterPosition.y + touchAreaSize.y * 0.5f + _top * 0.5f + 1f);
		sprTop.GetComponent<UIWidget> ().width = (int)WIDTH;
		sprTop.GetComponent<UIWidget> ().height = (int)_top + 2;
		sprTop.GetComponent<UIWidget> ().depth = DEPTH;
		sprTop.GetComponent<BoxCollider> ().size = new Vector3 (WIDTH, _top + 2f, 0f);
		
		// Mirror of the top panel: with the same numbers the gap below the hole is 300+50-50=300.
		float _bottom = HEIGHT * 0.5f + areaCenterPosition.y - touchAreaSize.y * 0.5f;
		sprBottom.transform.SetLocalPosXY(limitAreaCenter.x, limitAreaCenter.y + areaCenterPosition.y - touchAreaSize.y * 0.5f - _bottom * 0.5f - 1f);
		sprBottom.GetComponent<UIWidget> ().width = (int)WIDTH;
		sprBottom.GetComponent<UIWidget> ().height = (int)_bottom + 2;
		sprBottom.GetComponent<UIWidget> ().depth = DEPTH;
		sprBottom.GetComponent<BoxCollider> ().size = new Vector3 (WIDTH, _bottom + 2f, 0f);
		
		// The right and left panels repeat the vertical math along x and span the full HEIGHT.
		float _right = WIDTH * 0.5f - areaCenterPosition.x - touchAreaSize.x * 0.5f;
		sprRight.transform.SetLocalPosXY(limitAreaCenter.x + areaCenterPosition.x + touchAreaSize.x * 0.5f + _right * 0.5f + 1f, limitAreaCenter.y);
		sprRight.GetComponent<UIWidget> ().width = (int)_right + 2;
		sprRight.GetComponent<UIWidget> ().height = (int)HEIGHT;
		sprRight.GetComponent<UIWidget> ().depth = DEPTH;
		sprRight.GetComponent<BoxCollider> ().size = new Vector3 (_right + 2f, HEIGHT, 0f);
		
		float _left = WIDTH * 0.5f + areaCenterPosition.x - touchAreaSize.x * 0.5f;
		sprLeft.transform.SetLocalPosXY(limitAreaCenter.x + areaCenterPosition.x - touchAreaSize.x * 0.5f - _left * 0.5f - 1f, limitAreaCenter.y);
		sprLeft.GetComponent<UIWidget> ().width = (int)_left + 2;
		sprLeft.GetComponent<UIWidget> ().height = (int)HEIGHT;
		sprLeft.GetComponent<UIWidget> ().depth = DEPTH;
		sprLeft.GetComponent<BoxCollider> ().size = new Vector3 (_left + 2f, HEIGHT, 0f);
	}
}
