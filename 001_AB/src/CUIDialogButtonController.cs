/*
 * Dialog button with a base sprite "SprBase" and a name label "LblName", found in Awake. The
 * current STATE is encoded as the last character of the base sprite's name. SetState and both
 * SetBaseSprite overloads rewrite that character, so every sprite set for each state must follow
 * the same naming pattern. Size, position, parent, touch and depth changes act on the widgets and
 * collider, and the click animation comes from the base class.
 */
using UnityEngine;
using System;

public class CUIDialogButtonController : CUIButtonClickAnimation
{
    /// <summary>
    /// The numeric values are the digits that GetSpriteNameState appends to sprite names.
    /// </summary>
    public enum STATE {
        NORMAL = 0,
        FORCUS = 1,
        SELECTED = 2,
        DISABLE = 3,
        NUM,
    }

// Member 
    private STATE state = STATE.NORMAL;
    /// <summary>
    /// Running total of all depth changes made through AdjustDepthWidget.
    /// </summary>
    private float adjustDepthWidget = 0;

    private UISprite sprSprBase;
    private UILabel lblLblName;

// Property
    public bool enableTouch {
        // Write-only; it sets the BoxCollider that receives touches.
        set {
            this.gameObject.GetComponent<BoxCollider>().enabled = value;
        }
    }

// Method 
    void Awake() {
        sprSprBase = transform.FindChild( "SprBase" ).GetComponent<UISprite>();
        lblLblName = transform.FindChild( "LblName" ).GetComponent<UILabel>();

        AwakeAnim();
    }

    // Update is called once per frame
    void Update () {
        UpdateAnim();
    }

    public void SetActive( bool value ) { this.gameObject.SetActive( value ); }
    public bool IsActive() { return this.gameObject.activeInHierarchy; }

    public float GetWidth() { return sprSprBase.width; }
    public float GetHeight() { return sprSprBase.height; }

    public void SetPosition( float x, float y ) {
        transform.SetLocalPosXY( x, y );
    }

    public void SetSize( float width, float height ) {
        sprSprBase.width = (int)width;
        sprSprBase.height = (int)height;
        // Widgets get truncated int sizes while the collider keeps the float values.
        lblLblName.width = (int)width;
        lblLblName.height = (int)height;
        GetComponent<BoxCollider>().size = new Vector3( width, height, 0 );
    }

    public void AdjustDepthWidget( int adjustment ) {
        CUIUtl.AdjustDepthWidget( gameObject, adjustment );
        adjustDepthWidget += adjustment;
    }

    public void SetParent( GameObject parent ) {
        this.gameObject.transform.parent = parent.transform;
        this.gameObject.transform.localPosition = Vector3.zero;
        this.gameObject.transform.localScale = Vector3.one;
    }

    public void SetEnableTouch( bool value ) {
        collider.enabled = value;
    }

    public void SetBaseSprite( UIAtlas atlas, string spriteName, UISprite.Type type ) {
        // The given name is passed through GetSpriteNameState, so its last character is replaced
        // by the current state's digit.
        CUIUtl.ChangeAtlas( sprSprBase, atlas, GetSpriteNameState( spriteName ), type );
    }

    public void SetBaseSprite( string spriteName, UISprite.Type type ) {
        CUIUtl.ChangeAtlas( sprSprBase, sprSprBase.atlas, GetSpriteNameState( spriteName ), type );
    }

    public void SetState( STATE state ) {
        if( this.state != state ) { // ステート違う
            this.state = state;
            // The state is stored first because GetSpriteNameState reads it to build the new name.
            sprSprBase.spriteName = GetSpriteNameState( sprSprBase.spriteName );
        }
    }

    public STATE GetState() { return state; }

    public void SetNameString( string name ) {
        lblLblName.text = name;
    }

    public void SetFontSizeNameString( int size ) {
        lblLblName.fontSize = size;
    }

    string GetSpriteNameState( string sprName ) {
        // The last character is dropped and the state number appended, e.g. "dlgBtn0" with
        // SELECTED becomes "dlgBtn2"; an empty name makes Substring get a length of -1 and throw.
        return  sprName.Substring( 0, sprName.Length-1 ) + (int)state;
    }


// 使用しない 
    void SetupReuse() {}

}
