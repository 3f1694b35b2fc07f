/*
 * Wraps a button built from a child sprite "BtnSprite" and a child label "BtnLabel" and caches
 * both in Awake. Awake also records the sprite's starting atlas, sprite name and type, so
 * SetupReuse can put the button back to that look along with its colors, depths, label style and
 * position. SetupReuse also switches off every tween under the button. SetSpriteColor gives all
 * UIButton state colors one value, so pressing or hovering does not change the tint. The click
 * animation runs through the base class's AwakeAnim and UpdateAnim.
 */
using UnityEngine;
using System;

public class CUIButtonController : CUIButtonClickAnimation
{
// Member 
    const int DEPTH_SPRITE = 1;
    const int DEPTH_LABEL = 2;

    private GameObject btnSprite;
    private GameObject btnLabel;
    private UISprite uiSprite;
    private UILabel uiLabel;
    private UIButton uiButton;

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
        uiButton = GetComponent<UIButton>();

        AwakeAnim();

		// This has to run after uiSprite is assigned, and the captured values are what SetupReuse
		// restores the sprite to.
		atlas = GetSprite().atlas;
		spriteName = GetSprite().spriteName;
		type = GetSprite().type;

        // White is applied to every button state, the sprite and any TweenColor, so the button
        // starts untinted.
        SetSpriteColor( Color.white );
    }

    // Use this for initialization
    void Start () {
    }
	
    // Update is called once per frame
    void Update () {
        UpdateAnim();
    }

    void SetupReuse() {
        SetSpriteColor(Color.white);
        uiLabel.color = Color.white;
        uiSprite.enabled = true;
        uiLabel.enabled = true;
        this.collider.enabled = true;
        // The sprite at depth 1 and the label at depth 2 keep the label drawn above the sprite.
        GetSprite().depth = DEPTH_SPRITE;
        GetLabel().depth = DEPTH_LABEL;
		
		CUIUtl.ChangeAtlas (uiSprite, atlas, spriteName, type);
        GetLabel().fontSize = 30;
        GetLabel().fontStyle = FontStyle.Normal;
        GetLabel().color = FontColor.NormalWhite;
        GetLabel().effectStyle = UILabel.Effect.None;
        GetLabel().effectDistance = Vector2.zero;
        GetLabel().pivot = UIWidget.Pivot.Center;
        // The label sits 3 units below the button's centre.
        btnLabel.transform.localPosition = Vector3.up * -3;
        // Passing true includes inactive children, so tweens on hidden objects are disabled too.
        Array.ForEach( GetComponentsInChildren<UITweener>( true ),
                       t=>{ t.enabled = false; } );
    }

    public void SetActive( bool value ) { this.gameObject.SetActive( value ); }
    public bool IsActive() { return this.gameObject.activeInHierarchy; }
    public float GetWidth() { return uiSprite.width; }
    public float GetHeight() { return uiSprite.height; }
    public void SetPosition( float x, float y ) {
        transform.localPosition = new Vector3( x, y, transform.localPosition.z );
    }
    public void SetSize( float width, float height ) {
        // Widget sizes are truncated to int but the collider keeps the float, e.g. 100.7 gives a
        // widget of 100 and a collider of 100.7.
        uiSprite.width = (int)width;
        uiSprite.height = (int)height;
        uiLabel.width = (int)width;
        uiLabel.height = (int)height;
        GetComponent<BoxCollider>().size = new Vector3( width, height, 0 );
    }

    public UILabel GetLabel() { return uiLabel; }
    public UISprite GetSprite() { return uiSprite; }

    public void ChangeAtlas( UIAtlas atlas, string spriteName, UISprite.Type type ) {
        CUIUtl.ChangeAtlas( uiSprite, atlas, spriteName, type );
    }

    public void ChangeSprite( string spriteName, UISprite.Type type ) {
        // The current atlas is kept and only the sprite name and type change.
        CUIUtl.ChangeAtlas( uiSprite, uiSprite.atlas, spriteName, type );
    }

    public void AddDepth( int add ) {
        CUIUtl.AdjustDepthWidget( this.gameObject, add );
    }

    public void SetParent( GameObject parent ) {
        this.gameObject.transform.parent = parent.transform;
        // Local position and scale are reset after reparenting so the button sits at the parent's
        // origin at unit scale.
        this.gameObject.transform.localPosition = Vector3.zero;
        this.gameObject.transform.localScale = Vector3.one;
    }

    public void SetSpriteColor( Color col ) {
        uiButton.defaultColor = col;
        uiButton.disabledColor = col;
        uiButton.pressed = col;
        uiButton.hover = col;

        uiSprite.color = col;

        // TweenColor is optional, and setting both ends to col makes any running color tween hold
        // that color.
        var tweenColor = btnSprite.GetComponent<TweenColor>();
        if( tweenColor != null ) {
            tweenColor.from = col;
            tweenColor.to = col;
        }

    }
}
