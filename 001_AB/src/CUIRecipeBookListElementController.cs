using UnityEngine;

public class CUIRecipeBookListElementController : CUIListElementControllerBase
{
	CUIButtonClickAnimation						uiBtnClickAnim			= null;
	private UISprite							m_SpriteBase			= null;
	private CUIListElementControllerBase.STATE	m_State					= CUIListElementControllerBase.STATE.NUM;			// 状態
	private int									m_RecipeBookID			= -1;
	
	// Use this for initialization
	void Awake()
	{
		m_SpriteBase			= transform.FindChild("btn_list").GetComponent<UISprite>();
		
		uiBtnClickAnim			= gameObject.GetComponent<CUIButtonClickAnimation>();
		
		// The cursor starts hidden until SetCursor turns it on.
		transform.FindChild("Cursor").gameObject.SetActive(false);

	}
	
	// Use this for initialization
	void Start()
	{
	}

	// Update is called once per frame
	void Update()
	{
	}
	
	//==========================================================
	static public string GetPrefabPath()
	{
		return "UI/Mix/MixRecipeBookList";
	}

	public CUIButtonClickAnimation GetUIButtonClickAnimation()
	{
		return uiBtnClickAnim;
	}
	
	public override void SetState(CUIListElementControllerBase.STATE state)
	{
		// Repeating the current state does nothing, so the sprite is not renamed twice.
		if(m_State != state)
		{
			if(state == CUIListElementControllerBase.STATE.NORMAL)
			{
				// A book that has not been bought never shows as enabled; the request is
				// downgraded to DISABLE.
				if(!MIX.CMix.IsBuyRecipeBook(m_RecipeBookID))
				{
					state = STATE.DISABLE;
				}
			}
			
			m_State = state;
			m_SpriteBase.spriteName = GetSpriteNameState(m_SpriteBase.spriteName);
		}
	}
	
	public override CUIListElementControllerBase.STATE GetState()
	{
		return m_State;
	}
	
	private string GetSpriteNameState(string sprName)
	{
		// Swaps the last character of the sprite name for the state number, so sprite names must
		// end in exactly one digit per state. For example, "btn_list0" with state 2 becomes
		// "btn_list2". A sprite left unnamed (no art set) has none to swap.
		if (sprName.Length == 0) return sprName;
		return sprName.Substring(0, sprName.Length-1) + ((int)m_State);
	}
	
	public override void SetPartsUserId(CUIManager.UI_PARTS_ID partsId, int userId)
	{
		uiBtnClickAnim.SetPartsUserId(partsId, userId);
	}
	
	public override int GetUserId()
	{
		return uiBtnClickAnim.onClick.userId;
	}
	
	public override void SetCallOnClick(CUIButtonClickAnimation.CALL_ONCLICK callOnClick)
	{
	}
	
	public void SetBookName(string strBookName)
	{
		MIX.CMix.SetUILabel(gameObject, "Name", strBookName, FontColor.NormalWhite);
	}
	
	public void SetPrice(uint price)
	{
		MIX.CMix.SetUILabelNum(gameObject, "MoneyNum", price, FontColor.NormalWhite);
	}
	
	/// <summary>
	/// Set this before SetState, because SetState reads it to check the purchase.
	/// </summary>
	public void SetRecipeBookID(int recipeBookID)
	{
		m_RecipeBookID						= recipeBookID;
		
	}
	
	public override void SetCursor(bool value)
	{
		gameObject.transform.FindChild("Cursor").gameObject.SetActive(value);
	}
}
