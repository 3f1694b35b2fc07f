/*
 * Shows the item won from the item gacha, and for a weapon-type or costume item adds a second
 * panel with the skill card or costume. Create validates the item, wires click routing, picks the
 * panel type and starts the asset loads. ExecuteAnimIn registers tweens and hands WaitFunc and
 * StartFunc to the base class. Update stays idle in START while WaitFunc reports loading.
 * StartFunc applies the loaded textures and enters FIRST. Update then times sounds and effects
 * from m_Timer, while OnClick advances FIRST to SECOND or END once the minimum display times have
 * passed.
 */
using UnityEngine;

/*
 * 統一アイテムガチャで取得したアイテムの表示。
 */
public class CUIItemGet : CUIParts {
	/// <summary>
	/// A click in FIRST is ignored until m_Timer exceeds this many seconds.
	/// </summary>
	private const float FIRST_END_TIME = 1.5f;
	/// <summary>
	/// Used as a minimum, not a maximum: a click in SECOND ends the display only after m_Timer
	/// passes 1.0 s.
	/// </summary>
	private const float SECOND_END_TIME = 1.0f;		// セカンドパーツの最長表示時間
	
#region // クラス定義
	/// <summary>
	/// Create's input. The -1 defaults fail the ID checks, and NUM marks no return panel.
	/// </summary>
	public class Description {
		public int itemID = -1;				// null
		public int costumeID = -1;			// null
		/// <summary>
		/// Copied into the CUIOnClick component of each of the three panels, so clicks on any of
		/// them go to this panel ID.
		/// </summary>
		public CUIManager.UI_PARTS_ID returnPartsId = CUIManager.UI_PARTS_ID.NUM;	//終了通知を送るパーツId
		public int returnUserId = -1;		//終了通知に付加するユーザ値
		public Description(int itemID, int costumeID, CUIManager.UI_PARTS_ID partsId, int userId) {
			this.itemID = itemID;
			this.costumeID = costumeID;
			returnPartsId = partsId;
			returnUserId = userId;
		}
	}

	// パネルの種類
	private enum PARTS { EMPTY = 0, ITEM, SKILL, PROTECTOR, NUM }

	/// <summary>
	/// Chooses which extra loader WaitFunc polls and which second texture StartFunc applies.
	/// </summary>
	private enum TYPE {
		ITEM,		// item
		WEAPON,		// equipment_top item
		PROTECTOR	// protector item 
	}
		
	// セットアップの状態
	private enum STATE { START, FIRST, SECOND, END, }
#endregion
		
#region // メンバ変数
	// セットアップするパネルの種類。0ならアイテムパネルのみ
	private PARTS m_SecondParts;

	// オプション表示の状態
	private STATE m_CurrentState;
	// 遷移ごとのタイマ
	private float m_Timer;
	// ガチャSEを鳴らしたかどうか
	private bool m_bPlayGachaSE;
	// レアSEを鳴らしたかどうか
	private bool m_bPlayRareSE;
	// スライドインSEを鳴らしたかどうか
	private bool m_bPlaySlideInSE;
	/// <summary>
	/// Both flags start true for items of rank 1 and above, so Update creates the still and string
	/// effects only for rank 0.
	/// </summary>
	bool m_bPlayStillEffect;
	bool m_bPlayStringEffect;

	// レアリティ表示エフェクト
	private SE_ID m_RareSE = SE_ID.RAREGET01; 
	/// <summary>
	/// Set only upward by Create: rank 2 gives B and rank 3 or more gives C, otherwise this initial
	/// value stays.
	/// </summary>
	private EFFECT_ID m_RareEffect = EFFECT_ID.UI_GET_RARE_A_00;
	
	/// <summary>
	/// Set by Create before loading starts. It must match the loader that received a Set or Add, or
	/// WaitFunc would poll the wrong one.
	/// </summary>
	private TYPE type;

	/// <summary>
	/// The item still texture is shared by all three panels, and StartFunc assigns the same loaded
	/// texture to each.
	/// </summary>
	private UITexture uiItemTexture;						// アイテムガチャで取得したアイテム
	private Transform transformDerivedItemEffect;			// 派生アイテム時のフレームエフェクト
	private Transform transformTxtItemEffectBack;			// アイテムの効果などの背景

	/// <summary>
	/// Kept from Create so StartFunc can fetch the matching card texture once CSkillCardLoader has
	/// loaded it.
	/// </summary>
	private int skillID;									// 武器ガチャで取得した武器
	private UITexture uiSkillItemTexture;					// 武器ガチャで取得したアイテム(アイテムを演出上使用)
	private Transform transformDerivedSkillItemEffect;		// 派生アイテム時のフレームエフェクト
	private Transform transformSkillTxtItemEffectBack;		// アイテムの効果などの背景
	private UITexture uiSkillTexture;						// 武器ガチャで取得したスキルカード
	
	private UITexture uiProtectorItemTexture;				// 着る服ガチャで取得したアイテム
	private Transform transformDerivedProtectorItemEffect;	// 派生アイテム時のフレームエフェクト
	private Transform transformProtectorTxtItemEffectBack;	// アイテムの効果などの背景
	private UITexture uiCostumeTexture;						// 着る服ガチャで取得したコスチューム
#endregion
	
	/// <summary>
	/// Two-step click handling: a click before the current state's minimum time does nothing, and
	/// m_Timer restarts on each transition so Update's SECOND timings count from the switch.
	/// </summary>
	public override void OnClick(int userID){
		if(m_CurrentState == STATE.FIRST) {
			if(FIRST_END_TIME < m_Timer) {
				// Plain items have no second panel, so the first accepted click finishes the
				// display.
				if(m_SecondParts == PARTS.EMPTY) {
					m_CurrentState = STATE.END;
				}
				else if(m_SecondParts == PARTS.SKILL || m_SecondParts == PARTS.PROTECTOR) {
					// SECONDに移行
					uiPartsList[(int)PARTS.ITEM].SetActive( false );
					// The second panel was deactivated in Create and is only revealed here.
					uiPartsList[(int)m_SecondParts].SetActive( true );
					m_CurrentState = STATE.SECOND;
					// Playing skill charge SE
					CSoundManager.Instance.PlaySE(SE_ID.QUEST_SKILL_CHARGE01);
				}
				m_Timer = 0;
			}
		}
		else if(m_CurrentState == STATE.SECOND) {
			if(SECOND_END_TIME < m_Timer) {
				m_CurrentState = STATE.END;
				m_Timer = 0;
			}
		}
	}

	/// <summary>
	/// Hides every panel at scale zero until StartFunc sets scale one, so nothing shows before the
	/// textures are loaded. It initialises the three loaders and caches texture and effect nodes
	/// from each panel's SetRare/SetRareItem hierarchy. Each lookup assumes the child exists.
	/// </summary>
	public override void InitSub( ) {
		for(int i = (int)PARTS.EMPTY; i < (int)PARTS.NUM; i++) {
			uiPartsList[i].transform.SetLocalScale(0.0f);
		}
		CUIItemStlLLoader.Initialize();
		{
			GameObject go = uiPartsList[(int)PARTS.ITEM];
			Transform tra_current = go.transform;
			Transform tra_setRare = tra_current.FindChild("SetRare");
			Transform tra_item = tra_setRare.FindChild("SetRareItem");
			uiItemTexture = tra_item.FindChild("TxtRareItem").GetComponent<UITexture>();
			transformDerivedItemEffect = tra_item.FindChild("TxtFrameEffect");
			transformTxtItemEffectBack = tra_item.FindChild("TxtItemEffectBack");
		}
		CSkillCardLoader.Initialize();
		{
			GameObject go = uiPartsList[(int)PARTS.SKILL];
			Transform tra_current = go.transform;
			Transform tra_setRare = tra_current.FindChild("SetRare");
			Transform tra_item = tra_setRare.FindChild("SetRareItem");
			uiSkillItemTexture = tra_item.FindChild("TxtRareItem").GetComponent<UITexture>();
			transformDerivedSkillItemEffect = tra_item.FindChild("TxtFrameEffect");
			transformSkillTxtItemEffectBack = tra_item.FindChild("TxtItemEffectBack");
			
			Transform tra_setSkill = tra_current.FindChild("SetSkill");
			Transform tra_item_skill = tra_setSkill.FindChild("SetSkillCardItem");
			uiSkillTexture = tra_item_skill.FindChild("TxtSkillCardItem").GetComponent<UITexture>();
		}
		CUICostumeStlLLoader.Initialize();
		{
			GameObject go = uiPartsList[(int)PARTS.PROTECTOR];
			Transform tra_current = go.transform;
			Transform tra_setRare = tra_current.FindChild("SetRare");
			Transform tra_item = tra_setRare.FindChild("SetRareItem");
			uiProtectorItemTexture = tra_item.FindChild("TxtRareItem").GetComponent<UITexture>();
			transformDerivedProtectorItemEffect = tra_item.FindChild("TxtFrameEffect");
			transformProtectorTxtItemEffectBack = tra_item.FindChild("TxtItemEffectBack");
			
			Transform tra_setDress = tra_current.FindChild("SetDress");
			Transform tra_item_dress = tra_setDress.FindChild("SetDressItem");
			uiCostumeTexture = tra_item_dress.FindChild("TxtDressItem").GetComponent<UITexture>();
		}
	}

	/// <summary>
	/// Releases the three loaders set up in InitSub, in reverse order.
	/// </summary>
	protected override void DestroySub() {
		CUICostumeStlLLoader.Terminate();
		CSkillCardLoader.Terminate();
		CUIItemStlLLoader.Terminate();
	}

	/// <summary>
	/// Collects the scale tween of the item frame and the alpha tweens of the name label and its
	/// base. The rarity string is hidden here and turned back on by StartFunc.
	/// </summary>
	public override void ExecuteAnimIn() {
		{
			GameObject go = uiPartsList[(int)PARTS.ITEM];
			Transform tra_current = go.transform;
			Transform tra_setRare = tra_current.FindChild("SetRare");
			Transform tra_item = tra_setRare.FindChild("SetRareItem");
			AddTweener(tra_item.GetComponent<TweenScale>());
			Transform tra_itemName = tra_setRare.FindChild("SetRareItemName");
			Transform tra_ChILdText = tra_itemName.FindChild("LblName");
			AddTweener(tra_ChILdText.GetComponent<TweenAlpha>());
			Transform tra_text_base = tra_itemName.FindChild("SprCaptiion_base");
			AddTweener(tra_text_base.GetComponent<TweenAlpha>());
			Transform tra_string = tra_setRare.FindChild("SetRareSTRING");
			tra_string.gameObject.SetActive(false);
			AddTweener(tra_text_base.GetComponent<TweenAlpha>());
		}

		// 処理後の関数を設定
		SetTweenerWaitFunc(WaitFunc, StartFunc);
	}

	public override void ExecuteAnimOut() {
	}

	/// <summary>
	/// True only after OnClick moves to END, which needs at least 1.5 s in FIRST, or that plus 1.0
	/// s in SECOND.
	/// </summary>
	public override bool IsEnd() {
		return m_CurrentState == STATE.END;
	}
	
	/// <summary>
	/// Must run before the animation starts, because it picks the type and queues the loads that
	/// WaitFunc polls. On an invalid item ID or missing item data it asserts and returns early,
	/// leaving the panel unconfigured.
	/// </summary>
	public virtual void Create(Description description) {
		if(CGameData.IsItemIDValid(description.itemID) == false){
			Global.Assert(false, "アイテム番号が不正です");
			return;
		}
		CFixedItemData fixedItemData = CGameData.GetFixedItemData(description.itemID);
		if(fixedItemData == null){
			Global.Assert(false, "アイテムデータがありません");
			return;
		}
		
		// コントロールできるように(inheritParentにすると、inheritがfalse状態ではOnClickが呼ばれない
		{
			CUIOnClick component = uiPartsList[(int)PARTS.ITEM].GetComponent<CUIOnClick>();
			component.uiPartsId = description.returnPartsId;
			component.userId = description.returnUserId;
			component = uiPartsList[(int)PARTS.SKILL].GetComponent<CUIOnClick>();
			component.uiPartsId = description.returnPartsId;
			component.userId = description.returnUserId;
			component = uiPartsList[(int)PARTS.PROTECTOR].GetComponent<CUIOnClick>();
			component.uiPartsId = description.returnPartsId;
			component.userId = description.returnUserId;
		}

		GameObject go_item = uiPartsList[(int)PARTS.ITEM];
		GameObject go_skil = uiPartsList[(int)PARTS.SKILL];
		GameObject go_prot = uiPartsList[(int)PARTS.PROTECTOR];
		
		// パーツのセットを行う
		if(fixedItemData.category != null && fixedItemData.category.Equals(CFixedItemData.ITEM_CATEGORY_TAG.PROTECTOR) && CGameData.IsCostumeIDValid(description.costumeID)) {
			// 衣装アイテムのとき
			type = TYPE.PROTECTOR;

			CFixedCostumeData fixedCostumeData = CGameData.GetFixedCostumeData(description.costumeID);
			if(fixedCostumeData == null){
				Global.Assert(false, "コスチュームデータがありません costumeID:"+description.costumeID);
				return;
			}

			// Second panels start inactive here in every branch. OnClick activates the chosen one
			// when SECOND begins.
			go_skil.SetActive( false );
			go_prot.SetActive( false );
			Transform tra_current = go_prot.transform;
			Transform tra_ptl = tra_current.FindChild("SetDress");	// 中段
			UILabel uiLabel = tra_ptl.transform.FindChild("SetDressItemName").transform.FindChild("LblName").GetComponent<UILabel>();
			
			// Queues the costume still. WaitFunc checks CUICostumeStlLLoader only when type is
			// PROTECTOR.
			CUICostumeStlLLoader.Set(description.costumeID);

			uiLabel.text = fixedCostumeData.name;
			FontColor.SetUILabel(uiLabel, FontColor.Normal);

			// The second panel repeats the item's rarity block. Passing false skips the blur and
			// flush sprites, which are looked up only on the item panel.
			SetupItemInformation(tra_current, fixedItemData, description.itemID, false);
			m_SecondParts = PARTS.PROTECTOR;
		} else if(fixedItemData.category != null && (fixedItemData.category.Equals(CFixedItemData.ITEM_CATEGORY_TAG.EQUIPMENT_TOP) ||
						fixedItemData.category.Equals(CFixedItemData.ITEM_CATEGORY_TAG.PARTNER_CHARA) ||
						fixedItemData.category.Equals(CFixedItemData.ITEM_CATEGORY_TAG.ACCESSORY)) ) {
			// 武器
			type = TYPE.WEAPON;
			go_skil.SetActive( false );
			go_prot.SetActive( false );

			Transform tra_current = go_skil.transform;
			Transform tra_skl = tra_current.FindChild("SetSkill");	// 中段
			UILabel uiLabel = tra_skl.transform.FindChild("SetSkillCardItemName").transform.FindChild("LblName").GetComponent<UILabel>();
			
			skillID = fixedItemData.skill;
			// Registers the card so CSkillCardLoader.Load has something to fetch before StartFunc
			// asks for the FULL texture.
			CSkillCardLoader.Add(skillID);
			
			uiLabel.text = CGameData.GetFixedSkillData(fixedItemData.skill).name;

			FontColor.SetUILabel(uiLabel, FontColor.Normal);

			SetupItemInformation(tra_current, fixedItemData, description.itemID, false);
			m_SecondParts = PARTS.SKILL;
		} else {
			// アイテムのみ
			type = TYPE.ITEM;
			go_skil.SetActive( false );
			go_prot.SetActive( false );
			m_SecondParts = PARTS.EMPTY;
		}

		// Runs for every type, so the item panel is always filled in. The same still is set again
		// on top of any call made above for the second panel.
		SetupItemInformation(go_item.transform, fixedItemData, description.itemID, true);
		// エフェクトの設定
		if(CGameData.isItemEffectBack(fixedItemData.GetEquipSpecialCategory())) {
			// エフェクトの設定
			Texture2D texLoaded = CUIItemEffectBackStlLoader.GetTexture(fixedItemData.GetEquipSpecialCategory());
			// A null texture leaves the three backings as they are rather than hiding them.
			if(texLoaded != null) {
				transformTxtItemEffectBack.GetComponent<UITexture>().mainTexture = texLoaded;
				transformSkillTxtItemEffectBack.GetComponent<UITexture>().mainTexture = texLoaded;
				transformProtectorTxtItemEffectBack.GetComponent<UITexture>().mainTexture = texLoaded;
			}
		} else {
			transformTxtItemEffectBack.gameObject.SetActive(false);
			transformSkillTxtItemEffectBack.gameObject.SetActive(false);
			transformProtectorTxtItemEffectBack.gameObject.SetActive(false);
		}
		// 表示状態を初期状態に戻す
		m_CurrentState = STATE.START;
		m_Timer = 0;
		m_bPlayGachaSE = false;
		// Rare sound plays only from rank 2 up: the flag starts false for rank 2 and above, so
		// Update fires it after 0.5 s. Ranks 0 and 1 start with it already true.
		m_bPlayRareSE = ( 2 <= fixedItemData.rank ) ? false : true;
		// レアリティに応じて再生するSEを変更
		if(3 <= fixedItemData.rank) {
			m_RareSE = SE_ID.RAREGET02;
		}
		// レアリティに応じたエフェクトを設定する
		bool endFlag = ( 1 <= fixedItemData.rank ) ? true : false;
		m_bPlayStillEffect = !endFlag;
		m_bPlayStringEffect = !endFlag;
		if(3 <= fixedItemData.rank) {
			m_RareEffect = EFFECT_ID.UI_GET_RARE_C_00;
		}
		else if(2 <= fixedItemData.rank) {
			m_RareEffect = EFFECT_ID.UI_GET_RARE_B_00;
		}
	}

	// 更新
	public void Update() {
		// While loads are pending, Update returns before touching the timer, so the FIRST timings
		// begin near load completion.
		if(m_CurrentState == STATE.START) {
			if(WaitFunc() == true) {
				return;
			}
		}

		m_Timer += Time.deltaTime;

		// アイテムの種類によってやることを変更する
		if(m_CurrentState == STATE.FIRST) {
			// Each flag makes its sound or effect fire once per display. The thresholds are
			// seconds on m_Timer: gacha sound and still effect on the first frame, rare sound
			// after 0.5 s, string effect after 1.1 s.
			if(m_bPlayGachaSE == false && 0f < m_Timer) {
				// Playing gacha SE
				CSoundManager.Instance.PlaySE( SE_ID.GACHA01 );
				m_bPlayGachaSE = true;
			}
			if(m_bPlayRareSE == false && 0.5f < m_Timer) {
				// 0.5second after, play rare SE
				CSoundManager.Instance.PlaySE( m_RareSE );
				m_bPlayRareSE = true;
			}
			if(m_bPlayStillEffect == false && 0f < m_Timer) {
				// The effect is placed at the item frame's local position. The cast to Vector2
				// drops z.
				Vector3 v3 = uiPartsList[(int)PARTS.ITEM].transform.FindChild("SetRare").FindChild("SetRareItem").transform.localPosition;
				CSingleton<CEffectManager>.Instance.CreateEffectUI(m_RareEffect, (Vector2)v3, false);
				m_bPlayStillEffect = true;
			}
			if(m_bPlayStringEffect == false && 1.1f < m_Timer) {
				Vector3 v3 = uiPartsList[(int)PARTS.ITEM].transform.FindChild("SetRare").FindChild("SetRareSTRING").transform.localPosition;
				CSingleton<CEffectManager>.Instance.CreateEffectUI(EFFECT_ID.UI_210_GET_RARE_A_00, (Vector2)v3, false);
				m_bPlayStringEffect = true;
			}
		}
		else if(m_CurrentState == STATE.SECOND) {
			// Counts from OnClick's timer reset, so the slide-in plays 0.6 s after the second
			// panel appears.
			if(m_bPlaySlideInSE == false && 0.6 <= m_Timer) {
				// Playing slideIn SE
				CSoundManager.Instance.PlaySE(SE_ID.SLIDE_IN);
				m_bPlaySlideInSE = true;
			}
		}
	}

	// パネルの情報をセットアップをする。
	private void SetupItemInformation(Transform tra_current, CFixedItemData item_data, int itemID, bool parts_is_item) {
		// Fills one panel's rarity block: still request, name label, owner line, rank sprite names
		// and the derived-item frame. The owner line shows only for equipment categories with a
		// valid character; otherwise the label and its base are hidden.
		Transform tra_setRare = tra_current.FindChild("SetRare");
		Transform tra_setRareItem = tra_setRare.transform.FindChild("SetRareItem");
		Transform tra_setRareLabel = tra_setRare.transform.FindChild("SetRareSTRING");
		UILabel owner = tra_setRareItem.transform.FindChild("LblCharacterName").GetComponent<UILabel>();
		UISprite ownnerBase = tra_setRareItem.transform.FindChild("SprCharacterName_base").GetComponent<UISprite>();
		UILabel label = tra_setRare.transform.FindChild("SetRareItemName").transform.FindChild("LblName").GetComponent<UILabel>();
		
		// レア度のスプライトを設定する前に整形する
		UISprite spr_rare_text = tra_setRareLabel.FindChild("SprRARE").GetComponent<UISprite>();
		UISprite spr_blur1 = null;
		UISprite spr_blur2 = null;
		UISprite spr_flush = null;
		// Only the item panel has the blur and flush sprites. On other panels they stay null and
		// the null checks below skip them.
		if(parts_is_item) {
			spr_blur1 = tra_setRareLabel.FindChild("SprRARE_BLUR1").GetComponent<UISprite>();
			spr_blur2 = tra_setRareLabel.FindChild("SprRARE_BLUR2").GetComponent<UISprite>();
			spr_flush = tra_setRareLabel.FindChild("SprRARE_FLUSH").GetComponent<UISprite>();
		}

		// スティルをセットする
		CUIItemStlLLoader.Set(CGameData.GetFixedItemData(itemID).stillID, CVersionData.GetCommonVersion(ASSET_BUNDLE_VERSION.ITEM_STILL)); 
		
		label.text = item_data.name;
		FontColor.SetUILabel(label, FontColor.NormalWhite);
		
		// オーナーを設定する
		if(CFixedItemData.IsItemCategoryEquipment(item_data.category) && CGameData.IsCharacterIDValid(item_data.character)) {
			// このアイテムを使用できる英霊の区別をセット
			CMessageManager.SetCharacter((byte)item_data.character);
			owner.text = CMessageManager.GetMessage(MSG_ID.GACHA_EQUIPMENT_OWNER_DISPLAY, FONT_COLOR.WHITE);
			FontColor.SetUILabel(owner, FontColor.NormalWhite);
		} else {
			owner.gameObject.SetActive( false );
			ownnerBase.gameObject.SetActive( false );
		}

		// スプライトのランクを確認して設定
		string rank_picture = "50_font_rare_";
		// The rank picks a sprite-name suffix. For example, rank 2 gives the A sprite, and ranks 5
		// to 7 share the SSS sprite. Any other rank asserts and leaves the bare prefix as the
		// name.
		switch( item_data.rank ) {
		case 0:// C
			rank_picture += "C";
			break;
		case 1:// B
			rank_picture += "B";
			break;
		case 2:// A
			rank_picture += "A";
			break;
		case 3:// S
			rank_picture += "S";
			break;
		case 4:// SS
			rank_picture += "SS";
			break;
		case 5://SSR
		case 6://SSR+
		case 7://SSR++
			rank_picture += "SSS";
			break;
		default:
			Global.Assert(false, "アイテムランクが不正です "+item_data.rank);
			break;
		}
		
		spr_rare_text.spriteName = rank_picture;
		if(spr_blur1 != null) {
			spr_blur1.spriteName = rank_picture;
		}
		if(spr_blur2 != null) {
			spr_blur2.spriteName = rank_picture;
		}
		if(spr_flush != null) {
			spr_flush.spriteName = rank_picture;
		}

		// フレームエフェクトの調整
		bool isActive = CGameData.IsDerivedItem(itemID);
		transformDerivedItemEffect.gameObject.SetActive(isActive);
		transformDerivedSkillItemEffect.gameObject.SetActive(isActive);
		transformDerivedProtectorItemEffect.gameObject.SetActive(isActive);

	}

	/// <summary>
	/// Returns true while any loader this display needs still reports true from Load. The item
	/// still is always checked first, then the skill card for WEAPON or the costume for PROTECTOR.
	/// It returns false only when those all report false.
	/// </summary>
	public bool WaitFunc() {
		if(CUIItemStlLLoader.Load() == true) {
			return true;
		}
		if(type == TYPE.WEAPON) {
			if(CSkillCardLoader.Load() == true) {
				return true;
			}
		} else if(type == TYPE.PROTECTOR) {
			if(CUICostumeStlLLoader.Load() == true) {
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Runs after loading, and is the only place that moves the state from START to FIRST, which
	/// unblocks Update's timed effects.
	/// </summary>
	private void StartFunc() {
		for(int i = (int)PARTS.EMPTY; i < (int)PARTS.NUM; i++) {
			uiPartsList[i].transform.SetLocalScale(1.0f);
		}

		m_CurrentState = STATE.FIRST;
		// アイテムの画像をセットする
		Texture item = CUIItemStlLLoader.GetTexture();
		uiItemTexture.mainTexture = item;
		uiSkillItemTexture.mainTexture = item;
		uiProtectorItemTexture.mainTexture = item;
		
		if(type == TYPE.WEAPON) {
			// 武器
			uiSkillTexture.mainTexture = CSkillCardLoader.GetTexture( skillID, SKILL_CARD_TEXTURE.FULL );
			// 画像の一部を貼り付ける
			uiSkillTexture.uvRect = new Rect(0, 0, 738.0f / 1024.0f, 1);
		} else if(type == TYPE.PROTECTOR) {
			// 衣装
			uiCostumeTexture.mainTexture = CUICostumeStlLLoader.GetTexture();
		}
		
		GameObject go = uiPartsList[(int)PARTS.ITEM];
		Transform tra_current = go.transform;
		Transform tra_setRare = tra_current.FindChild("SetRare");
			
		Transform tra_setRareLabel = tra_setRare.FindChild("SetRareSTRING");
		// Turns the rarity string back on after ExecuteAnimIn hid it, now that textures are in
		// place.
		tra_setRareLabel.gameObject.SetActive(true);
	}
}
