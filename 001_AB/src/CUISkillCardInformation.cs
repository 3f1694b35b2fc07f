/// <summary>
/// Shows an information panel for one skill card: its card image, its explanation text and its MP
/// cost. InitSub readies CSkillCardLoader and finds the image and text widgets, and DestroySub
/// shuts the loader down. Create checks the skill ID, the skill data and its character data, and
/// logs, asserts and returns early if any check fails. Otherwise it sends a tap on the panel to the
/// caller's parts and user IDs, queues the card texture with the loader and sets up the MP display.
/// ExecuteAnimIn opens the panel and pairs CSkillCardLoader.Load with StartFunc, which puts the
/// loaded texture on the card.
/// </summary>
public class CUISkillCardInformation : CUIParts
{
	public class Description
	{
		public int						skillID = -1;

		public CUIManager.UI_PARTS_ID	returnPartsId = CUIManager.UI_PARTS_ID.NUM;
		public int						returnUserId = -1;

		public Description( int skillID, CUIManager.UI_PARTS_ID partsId, int userId )
		{
			this.skillID = skillID;
			this.returnPartsId = partsId;
			this.returnUserId = userId;
		}
	};

	private int skillID;

	private UITexture texStlSkillCard;
	private UILabel lblSkillLabel;

	/// <summary>
	/// Empty on purpose: taps on the panel are routed by the CUIOnClick component set up in Create.
	/// </summary>
	public override void OnClick(int userID)
	{
	}

	public override void InitSub()
	{
		// ロード準備
		CSkillCardLoader.Initialize();

		texStlSkillCard = uiParts.transform.FindChild( "StlSkillCard" ).GetComponent<UITexture>();
		lblSkillLabel = uiParts.transform.FindChild( "SkillLabel" ).GetComponent<UILabel>();
	}

	protected override void DestroySub()
	{
		base.DestroySub();

		CSkillCardLoader.Terminate();
	}

	public override void ExecuteAnimIn()
	{
		SetAnimationOpenClose( true, uiParts );

		SetTweenerWaitFunc( CSkillCardLoader.Load, this.StartFunc );
	}

	public override void ExecuteAnimOut()
	{
		SetAnimationOpenClose( false, uiParts );
	}

	/// <summary>
	/// Only a setter is given; it switches only the root object's collider on or off.
	/// </summary>
	public override bool enableTouch {
		set {
			uiParts.collider.enabled = value;
		}
	}

	public virtual void Create( Description description )
	{
		if( CGameData.IsSkillIDValid( description.skillID ) == false ){
			Debug.Log( "skillID = " + description.skillID );
			Global.Assert( false );
			return;
		}

		// スキルのデータを取得
		CFixedSkillData fixedData = CGameData.GetFixedSkillData( description.skillID );
		if( fixedData == null ){
			Debug.Log( "skillID = " + description.skillID );
			Global.Assert( false );
			return;
		}
		// キャラクターのデータを取得
		CFixedCharacterData characterData = CGameData.GetFixedCharacterData( fixedData.characterID );
		if( characterData == null ){
			Debug.Log( "characterID = " + fixedData.characterID );
			Global.Assert( false );
			return;
		}

		CUIOnClick onClick = uiParts.GetComponent<CUIOnClick>();
		onClick.uiPartsId = description.returnPartsId;
		onClick.userId = description.returnUserId;

		this.skillID = description.skillID;

		// ロード依頼
		CSkillCardLoader.Add( this.skillID );

		// Shows the first cost pips: cost 3 shows MP0 to MP2, cost 0 shows none, and any cost from
		// 5 to 10 shows all five.
		for( int i = 0; i < 5; i++ ){
			UISprite mp_sprite = uiParts.transform.FindChild( "MP" + i + "Sprite" ).GetComponent<UISprite>();

			mp_sprite.gameObject.SetActive( i < fixedData.cost );
		}

		UILabel mp_label = uiParts.transform.FindChild( "MPLabel" ).GetComponent<UILabel>();
		UILabel mp_once_label = uiParts.transform.FindChild( "MPONCELabel" ).GetComponent<UILabel>();

		mp_label.gameObject.SetActive( false );
		mp_once_label.gameObject.SetActive( false );

		// Costs above 10 override the loop above: only pip 3 and its base stay visible, moved to x
		// = 90, next to MPLabel.
		if( fixedData.cost > 10 ){
			// 10個超えるとMPを10(テクスチャの10の部分、0はテクスチャにMPと書いている部分なので、)
			// ×数字で表示する形にする
			for( int i = 0; i < 5; i++ ){
				UISprite mp_sprite = uiParts.transform.FindChild( "MP" + i + "Sprite" ).GetComponent<UISprite>();
				UISprite mp_base_sprite = uiParts.transform.FindChild( "MPBase" + i + "Sprite" ).GetComponent<UISprite>();

				mp_sprite.gameObject.SetActive( i == 3 );
				mp_base_sprite.gameObject.SetActive( i == 3 );

				if( i == 3 ){
					mp_sprite.transform.SetLocalPosX( 90.0f );
					mp_base_sprite.transform.SetLocalPosX( 90.0f );
				}
			}

			// MPのラベルを活性化
			mp_label.gameObject.SetActive( true );

		} else if( fixedData.cost < 0 ){
			// スキルのMPが0未満なので、星表示をОにしてOnceのテキストを表示する
			for( int i = 0; i < 5; i++ ){
				UISprite mp_sprite = uiParts.transform.FindChild( "MP" + i + "Sprite" ).GetComponent<UISprite>();
				UISprite mp_base_sprite = uiParts.transform.FindChild( "MPBase" + i + "Sprite" ).GetComponent<UISprite>();

				mp_sprite.gameObject.SetActive( false );
				mp_base_sprite.gameObject.SetActive( false );
			}
			mp_once_label.text = CMessageManager.GetMessage( MSG_ID.SYSTEM_PARTNER_MP, FONT_COLOR.NONE, true );
			mp_once_label.gameObject.SetActive( true );
		}

		lblSkillLabel.text = fixedData.explanation;

		CUIUtl.AdjustDepthWidget( uiParts, 140 );
	}

	/// <summary>
	/// Handed with CSkillCardLoader.Load to SetTweenerWaitFunc in ExecuteAnimIn. It reads the
	/// texture for the skillID that Create stored, so Create has to come before ExecuteAnimIn.
	/// </summary>
	private void StartFunc()
	{
		texStlSkillCard.mainTexture = CSkillCardLoader.GetTexture( skillID, SKILL_CARD_TEXTURE.FULL );
		// Shows the left part of the texture's width at full height.
		texStlSkillCard.uvRect = new UnityEngine.Rect( 0, 0, 0.7207031f, 1.0f );
	}
}
