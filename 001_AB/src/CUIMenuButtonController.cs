/*
 * A menu button that extends the click animation component. Awake caches its base sprite, icon
 * sprite and two badge objects, and the animation hooks run from Awake and Update. A state change
 * rewrites the last character of the base and icon sprite names to the state number, so the
 * sprites for each state must be named alike apart from that final digit. The other methods
 * resize, move, tint, enable touch on, or change the depth of the parts. Depth shifts are summed
 * so that ResetAdjustDepthWidget can undo them in one call.
 */
using UnityEngine;

public class CUIMenuButtonController : CUIButtonClickAnimation
{
    //const
    const int MAX_BATCH_NUM = 99;

    //Component
	private GameObject 	goSprBase;
	private UISprite	sprSprBase;
	private GameObject 	goSprIcon;
	private UISprite	sprSprIcon;
	//複数ボタン管理
	private GameObject 	goSprBatchBase;
	/// <summary>
	/// The number label inside the count badge.
	/// </summary>
	private UILabel 	lblLblNum;
	private GameObject 	goSprBatchEx;

	public enum STATE
	{
		NORMAL,
		FORCUS,			// フォーカス
		SELECTED,		// セレクトされている状態
		DISABLE,
		NUM
	}

	private CUIButton UIButton;
	private STATE state;
	private bool	 isExtraDisable;
	/// <summary>
	/// Running total of every depth adjustment, which ResetAdjustDepthWidget reverses.
	/// </summary>
	private int		 adjustDepthWidget;

    //property
	public bool enableTouch
	{
		set
		{
			// Write-only. It toggles the BoxCollider specifically, fetching it each time it is
			// set.
			GetComponent<BoxCollider>().enabled = value;
		}
	}

	void Awake()
	{
		goSprBase			= transform.FindChild("SprBase").gameObject;
		sprSprBase			= goSprBase.GetComponent<UISprite>();
		goSprIcon			= transform.FindChild("SprIcon").gameObject;
		sprSprIcon			= goSprIcon.GetComponent<UISprite>();
		goSprBatchBase		= transform.FindChild("SprBatchBase").gameObject;
		lblLblNum			= goSprBatchBase.transform.FindChild("LblNum").GetComponent<UILabel>();
		goSprBatchEx		= transform.FindChild("SprBatchEx").gameObject;

		this.UIButton = GetComponent<CUIButton>();

		// The base animation setup runs only after the children above are cached.
		AwakeAnim();
	}

	void Start()
	{
	}

	void Update()
	{
		UpdateAnim();
	}
	
	public void SetActive(bool value)
	{
		gameObject.SetActive(value);
	}

	public bool IsActive()
	{
		// Uses activeInHierarchy, so this is false when any parent is inactive, even after
		// SetActive(true).
		return gameObject.activeInHierarchy;
	}

	public float GetWidth()
	{
		return sprSprBase.width;
	}
	
	public float GetHeight()
	{
		return sprSprBase.height;
	}

	public void SetPosition(float x, float y)
	{
		transform.SetLocalPosXY(x, y);
	}

	//IconがBaseより大きくなっていたら調整するのに使った
	public void SetOffsetIcon(float x, float y)
	{
		sprSprIcon.transform.SetLocalPosXY(x, y);
	}

	public void SetSize(float width, float height)
	{
		// Widget sizes are cast to int, which drops the fraction (120.7 becomes 120), while the
		// collider keeps the float size.
		sprSprBase.width	= (int)width;
		sprSprBase.height	= (int)height;
		sprSprIcon.width	= (int)width;
		sprSprIcon.height	= (int)height;
		GetComponent<BoxCollider>().size = new Vector3(width, height, 0);
	}
	
	public void SetSizeBase(float width, float height)
	{
		sprSprBase.width	= (int)width;
		sprSprBase.height	= (int)height;
		GetComponent<BoxCollider>().size = new Vector3(width, height, 0);
	}

	public void SetSizeIcon(float width, float height)
	{
		sprSprIcon.width	= (int)width;
		sprSprIcon.height	= (int)height;
	}

	public CUIButton GetUIButton()
	{
		return this.UIButton;
	}

	public void AdjustDepthWidget(int adjustment)
	{
		CUIUtl.AdjustDepthWidget(gameObject, adjustment);
		adjustDepthWidget	+= adjustment;
	}

	//外部から用意したオブジェクトに紐づける
	public void SetParent(GameObject parent)
	{
		// Reparents the button and resets its local position and scale, so it sits at the parent's
		// origin at unit scale.
		gameObject.transform.parent = parent.transform;
		gameObject.transform.localPosition = Vector3.zero;
		gameObject.transform.localScale    = Vector3.one;
	}

	/// <summary>
	/// UIボタンの有効化・無効化.
	/// </summary>
	public void SetEnableTouch(bool value)
	{
		collider.enabled = value;
	}
	
	public bool IsEnableTouch ()
	{
		return collider.enabled;
	}

	public void ResetAdjustDepthWidget()
	{
		// Applies the negated total. AdjustDepthWidget then adds that amount to the field, which
		// leaves it at zero.
		AdjustDepthWidget(-adjustDepthWidget);
	}

	/// <summary>
	/// シーン独自の場合の無効化
	/// こっちは白色パネルに切り替えて
	/// ドラッグイベントまで拾う
	/// </summary>
	public void SetExtraDisable(bool value)
	{
		isExtraDisable = value;

		//無効なのでタッチイベントを拾わない 
		SetEnableTouch(!value);

		// Gray marks the disabled look. White restores the normal look on the base, the icon and
		// the count label.
		sprSprBase.color = !value ? Color.white : Color.gray;
		sprSprIcon.color = !value ? Color.white : Color.gray;
		lblLblNum.color = !value ? Color.white : Color.gray;
	}

	public bool IsExtraDisable()
	{
		return isExtraDisable;
	}

	/// <summary>
	/// フォンタン専用で使っている
	/// カラバリついたSpriteの色を強制的に変える為
	/// </summary>
	public void SetColor(Color color)
	{
		sprSprBase.color = color;
		sprSprIcon.color = color;
		lblLblNum.color = color;
	}

	public void SetBaseSprite(UIAtlas atlas, string spriteName, UISprite.Type type)
	{
		// The name passes through GetSpriteNameState, so its final digit is replaced with the
		// current state.
		CUIUtl.ChangeAtlas(sprSprBase, atlas, GetSpriteNameState(spriteName), type);
	}

	public void SetBaseSprite(string spriteName, UISprite.Type type)
	{
		CUIUtl.ChangeAtlas(sprSprBase, sprSprBase.atlas, GetSpriteNameState(spriteName), type);
	}
	
	public void SetActiveBaseSprite(bool value)
	{
		goSprBase.SetActive(value);
	}

	public void SetIconSprite(UIAtlas atlas, string spriteName, UISprite.Type type)
	{
		CUIUtl.ChangeAtlas(sprSprIcon, atlas, GetSpriteNameState(spriteName), type);
	}

	public void SetIconSprite(string spriteName, UISprite.Type type)
	{
		CUIUtl.ChangeAtlas(sprSprIcon, sprSprIcon.atlas, GetSpriteNameState(spriteName), type);
	}
	
	public void SetActiveIconSprite(bool value)
	{
		goSprIcon.SetActive(value);
	}

	/// <summary>
	/// ここで親から継承された透明度の影響を受けない
	/// </summary>
	public void SetState(STATE state)
	{
		// Names are only rewritten on a real change. The new state is stored first because
		// GetSpriteNameState reads it.
		if(this.state != state)
		{
			this.state = state;
			sprSprBase.spriteName = GetSpriteNameState(sprSprBase.spriteName);
			sprSprIcon.spriteName = GetSpriteNameState(sprSprIcon.spriteName);
		}
	}
	
	public STATE GetState()
	{
		return state;
	}

	public void SetBatchPosition(float x, float y)
	{
		goSprBatchBase.transform.SetLocalPosXY(x, y);
	}

	public void SetBatchNum(int num)
	{
		goSprBatchBase.SetActive(num > 0);
		// The label caps at 99, so 150 shows "99". Zero or a negative number hides the badge, but
		// the text is still written.
		lblLblNum.text = num > MAX_BATCH_NUM ? MAX_BATCH_NUM.ToString() : num.ToString();
	}

	public void SetBatchNumDepth(int depth)
	{
		lblLblNum.depth = depth;
		// The badge background goes one depth below the label, so the number draws on top of it.
		goSprBatchBase.GetComponent<UIWidget>().depth = depth - 1;
	}

	public void SetBatchExPosition(float x, float y)
	{
		goSprBatchEx.transform.SetLocalPosXY(x, y);
	}
	
	public void SetBatchEx(bool value)
	{
		goSprBatchEx.SetActive(value);
	}

	private string GetSpriteNameState(string sprName)
	{
		// Swaps the last character for the state number, so "btn_0" in SELECTED becomes "btn_2".
		// Names end in a single digit; a sprite left unnamed (no art set) has none to swap.
		if (sprName.Length == 0) return sprName;
		return sprName.Substring(0, sprName.Length - 1) + (int)state;
        }

    private void SetupReuse()
    {

    }
}
