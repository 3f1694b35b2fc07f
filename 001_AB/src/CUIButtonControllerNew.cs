/*
 * Controls a button made of a child sprite "BtnSprite", a child label "BtnLabel" and a CUIButton
 * component on the same object, all cached in Awake. Awake records the sprite's starting atlas,
 * name and type, and SetupReuse uses them to restore the sprite while it resets colors, depths,
 * label style and position and disables all tweens. The remaining methods set size, position,
 * parent, depth and sprite, and GetUIButton exposes the cached CUIButton. The click animation
 * comes from the base class's AwakeAnim and UpdateAnim.
 */
using UnityEngine;
using System;

public class CUIButtonControllerNew : CUIButtonClickAnimation
{
// Member 
    const int DEPTH_SPRITE = 1;
    const int DEPTH_LABEL = 2;

    private GameObject btnSprite;
    private GameObject btnLabel;
    private UISprite uiSprite;
    private UILabel uiLabel;
    private CUIButton uiButton;

	private UIAtlas atlas;
	private string spriteName;
	private UISprite.Type type;

// Property
    public bool enableTouch{ set { this.gameObject.GetComponent<BoxCollider>().enabled = value; } }

// Method 
    void Awake() {
        btnSprite = transform.FindChild("BtnSprite").gameObject;
        btnLabel = transform.FindChild("BtnLabel").gameObject;
        uiSprite = btnSprite.GetComponent<UISprite>();
        uiLabel = btnLabel.GetComponent<UILabel>();
        uiButton = GetComponent<CUIButton>();

        AwakeAnim();

		// This must come after uiSprite is assigned, and the values are what SetupReuse later
		// restores.
		atlas = GetSprite().atlas;
		spriteName = GetSprite().spriteName;
		type = GetSprite().type;

        // White for the default and disabled button colors and for the sprite.
        SetSpriteColor( Color.white );
    }

    // Use this for initialization
    void Start () {
    }
	
    // Update is called once per frame
    void Update () {
        UpdateAnim();
    }

    public void SetActive( bool value ) { this.gameObject.SetActive( value ); }
    public bool IsActive() { return this.gameObject.activeInHierarchy; }
    public float GetWidth() { return uiSprite.width; }
    public float GetHeight() { return uiSprite.height; }
    public void SetPosition( float x, float y ) {
        transform.localPosition = new Vector3( x, y, transform.localPosition.z );
    }
    public void SetSize( float width, float height ) {
        // Casting to int drops fractions for the widgets, while the collider keeps the exact float
        // size.
        uiSprite.width = (int)width;
        uiSprite.height = (int)height;
        uiLabel.width = (int)width;
        uiLabel.height = (int)height;
        GetComponent<BoxCollider>().size = new Vector3( width, height, 0 );
    }

    public UILabel GetLabel() { return uiLabel; }
    public UISprite GetSprite() { return uiSprite; }
    /// <summary>
    /// Gives callers the cached CUIButton so they can change button settings this class does not
    /// wrap.
    /// </summary>
    public CUIButton GetUIButton() { return uiButton; }

    public void ChangeAtlas( UIAtlas atlas, string spriteName, UISprite.Type type ) {
        CUIUtl.ChangeAtlas( uiSprite, atlas, spriteName, type );
    }

    public void ChangeSprite( string spriteName, UISprite.Type type ) {
        // The sprite's current atlas is reused, so spriteName must exist in that atlas.
        CUIUtl.ChangeAtlas( uiSprite, uiSprite.atlas, spriteName, type );
    }

    public void AddDepth( int add ) {
        CUIUtl.AdjustDepthWidget( this.gameObject, add );
    }

    public void SetParent( GameObject parent ) {
        this.gameObject.transform.parent = parent.transform;
        // After reparenting, local position and scale are reset so the button lands at the
        // parent's origin at scale one.
        this.gameObject.transform.localPosition = Vector3.zero;
        this.gameObject.transform.localScale = Vector3.one;
    }

    public void SetSpriteColor( Color col ) {
        // Only the default and disabled colors are set here, besides the sprite color.
        uiButton.defaultColor = col;
        uiButton.disabledColor = col;

        uiSprite.color = col;
    }


    void SetupReuse() {
        SetSpriteColor(Color.white);
        uiLabel.color = Color.white;
        uiSprite.enabled = true;
        uiLabel.enabled = true;
        this.collider.enabled = true;
        // Depth 1 for the sprite and 2 for the label keep the label in front.
        GetSprite().depth = DEPTH_SPRITE;
        GetLabel().depth = DEPTH_LABEL;

		CUIUtl.ChangeAtlas (uiSprite, atlas, spriteName, type);

        GetLabel().fontSize = 30;
        GetLabel().fontStyle = FontStyle.Normal;
        GetLabel().color = Color.white;
        GetLabel().effectStyle = UILabel.Effect.None;
        GetLabel().effectDistance = Vector2.zero;
        GetLabel().pivot = UIWidget.Pivot.Center;
        // The label is moved 3 units below centre.
        btnLabel.transform.localPosition = Vector3.up * -3;
        // The true argument includes inactive children, so every tween under the button is
        // stopped.
        Array.ForEach( GetComponentsInChildren<UITweener>( true ),
                       t=>{ t.enabled = false; } );
    }

}
