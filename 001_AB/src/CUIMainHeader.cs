/*
 * Configures the top-of-screen header from a Description. Awake caches the child widgets and the
 * caption's starting position once. Each Create call then sets the position, base sprite, caption,
 * left and right buttons, and optionally plays the slide-in. Callers chain the Description setters
 * to turn on only what they need; anything left at its default hides that button or keeps the
 * current placement. Awake must have run before Create or SetTitle, because both use the cached
 * references.
 */
using UnityEngine;

/// <summary>
/// 画面上部のヘッダー(UI/Common/MainHeader)
/// キャプション(スプライト名か文字列)、左の戻るボタン、右の機能ボタンを持つ。
/// </summary>
public class CUIMainHeader : MonoBehaviour
{
	// ヘッダーの種類(下地の違い)
	public enum TYPE
	{
		NORMAL = 0,
		QUEST,
		TROPHY,
	}

	// 右ボタンの種類
	public enum RIGHT_BTN
	{
		MIX = 0,		// 調合
		PROBABILITY,	// 提供割合
		NUM,			// 右ボタンなし
	}

	// 下地のスプライト名(TYPE順)
	private static readonly string[] baseSpriteName = {
		"90_header_base_0",
		"90_header_base_1",
		"90_header_base_2",
	};

	// 右ボタンのスプライト名(RIGHT_BTN順)
	private static readonly string[] rightBtnSpriteName = {
		"90_btn_mix_0",
		"90_btn_probability_0",
	};

	public class Description
	{
		public string					caption;
		/// <summary>
		/// isPosition guards position, so a Description without SetPosition leaves the header where
		/// the prefab put it.
		/// </summary>
		public bool						isPosition		= false;
		public Vector3					position		= Vector3.zero;
		public float					addCaptionY		= 0f;
		public TYPE						type			= TYPE.NORMAL;
		public bool						enableReturn	= false;
		public CUIManager.UI_PARTS_ID	returnPartsId	= CUIManager.UI_PARTS_ID.NUM;
		public int						returnUserId	= -1;
		public bool						leftBtnCallOnClickBefAnim = false;
		public RIGHT_BTN				rightBtn		= RIGHT_BTN.NUM;
		public CUIManager.UI_PARTS_ID	rightPartsId	= CUIManager.UI_PARTS_ID.NUM;
		public int						rightUserId		= -1;
		public bool						autoAnimIn		= true;

		// caption : キャプションのスプライト名、またはそのまま表示する文字列
		public Description( string caption )
		{
			this.caption = caption;
		}
		public Description SetPosition( Vector3 pos )
		{
			isPosition = true;
			position = pos;
			return this;
		}
		public Description AddCaptionY( float y )
		{
			// Accumulates rather than replaces: AddCaptionY(10).AddCaptionY(5) yields an offset of
			// 15.
			addCaptionY += y;
			return this;
		}
		public Description SetType( TYPE t )
		{
			type = t;
			return this;
		}
		public Description AddReturn( CUIManager.UI_PARTS_ID partsId, int userId )
		{
			enableReturn = true;
			returnPartsId = partsId;
			returnUserId = userId;
			return this;
		}
		public Description EnableLeftBtncallOnClickBefAnim()
		{
			leftBtnCallOnClickBefAnim = true;
			return this;
		}
		public Description SetRightBtn( RIGHT_BTN btn, CUIManager.UI_PARTS_ID partsId, int userId )
		{
			rightBtn = btn;
			rightPartsId = partsId;
			rightUserId = userId;
			return this;
		}
		public Description DisableAutoAnimIn()
		{
			autoAnimIn = false;
			return this;
		}
	}

	private UISprite				sprBase;
	private UISprite				sprCaption;
	private UILabel					lblCaption;
	private GameObject				goBtnLeft;
	private CUIButtonControllerNew	ctrlBtnLeft;
	private GameObject				goBtnRight;
	private CUIButtonControllerNew	ctrlBtnRight;
	private Vector3					captionBasePos;

	void Awake()
	{
		sprBase		 = transform.FindChild( "SprBase" ).GetComponent<UISprite>();
		sprCaption	 = transform.FindChild( "SprCaption" ).GetComponent<UISprite>();
		lblCaption	 = transform.FindChild( "LblCaption" ).GetComponent<UILabel>();
		goBtnLeft	 = transform.FindChild( "BtnLeft" ).gameObject;
		ctrlBtnLeft	 = goBtnLeft.GetComponent<CUIButtonControllerNew>();
		goBtnRight	 = transform.FindChild( "BtnRight" ).gameObject;
		ctrlBtnRight = goBtnRight.GetComponent<CUIButtonControllerNew>();
		// Kept as the fixed origin for the caption offset, so calling Create again with
		// addCaptionY 20 puts the caption 20 above this point, not 40.
		captionBasePos = sprCaption.transform.localPosition;
	}

	public void Create( Description description )
	{
		if( description.isPosition ) {
			transform.localPosition = description.position;
		}

		// Indexed by TYPE, so baseSpriteName needs one entry per TYPE value.
		sprBase.spriteName = baseSpriteName[(int)description.type];

		SetTitle( description.caption );
		Vector3 captionPos = captionBasePos + new Vector3( 0f, description.addCaptionY, 0f );
		sprCaption.transform.localPosition = captionPos;
		lblCaption.transform.localPosition = captionPos;

		// 戻るボタン
		goBtnLeft.SetActive( description.enableReturn );
		// The left button is shown or hidden on every Create, so reusing the header with a new
		// Description drops a return button set by an earlier call.
		if( description.enableReturn ) {
			ctrlBtnLeft.SetPartsUserId( description.returnPartsId, description.returnUserId );
			ctrlBtnLeft.clickSE = SE_ID.CANCEL01;
			// BEFORE_ANIM fires the return handler as the press begins, instead of after the click
			// animation ends.
			ctrlBtnLeft.callOnClick = description.leftBtnCallOnClickBefAnim
				? CUIButtonClickAnimation.CALL_ONCLICK.BEFORE_ANIM
				: CUIButtonClickAnimation.CALL_ONCLICK.AFTER_ANIM;
		}

		// 右ボタン
		bool enableRight = description.rightBtn != RIGHT_BTN.NUM;
		// NUM means no right button. Any other value both shows the button and picks its sprite
		// from rightBtnSpriteName, whose two entries match MIX and PROBABILITY.
		goBtnRight.SetActive( enableRight );
		if( enableRight ) {
			ctrlBtnRight.ChangeSprite( rightBtnSpriteName[(int)description.rightBtn], UISprite.Type.Simple );
			ctrlBtnRight.SetPartsUserId( description.rightPartsId, description.rightUserId );
		}

		if( description.autoAnimIn ) {
			ExecuteAnimIn();
		}
	}

	// キャプションの変更(スプライト名ならアトラスのスプライト、それ以外は文字列で表示)
	public void SetTitle( string caption )
	{
		// All three tests must pass for the sprite path. For example, "システム" fails the character
		// test and goes to the label, and a well-formed name missing from the atlas also falls
		// back to the label.
		bool isSprite = IsSpriteName( caption ) && sprCaption.atlas != null && sprCaption.atlas.GetSprite( caption ) != null;
		// Exactly one of the two caption widgets is active after this call.
		sprCaption.gameObject.SetActive( isSprite );
		lblCaption.gameObject.SetActive( !isSprite );
		if( isSprite ) {
			sprCaption.spriteName = caption;
		} else {
			lblCaption.text = caption;
		}
	}

	// スプライト名に使われる文字(英数字と_)だけでできているか
	private static bool IsSpriteName( string caption )
	{
		// Null or empty captions are never treated as sprite names, so they end up as label text.
		if( string.IsNullOrEmpty( caption ) ) {
			return false;
		}
		foreach( char c in caption ) {
			if( !( ( 'a' <= c && c <= 'z' ) || ( 'A' <= c && c <= 'Z' ) || ( '0' <= c && c <= '9' ) || c == '_' ) ) {
				return false;
			}
		}
		return true;
	}

	public GameObject GetLeftButton()
	{
		return goBtnLeft;
	}

	public void ExecuteAnimIn()
	{
		CUIUtl.SetAnimationSlideRight( true, null, gameObject );
	}

	public void ExecuteAnimOut()
	{
		CUIUtl.SetAnimationSlideRight( false, null, gameObject );
	}
}
