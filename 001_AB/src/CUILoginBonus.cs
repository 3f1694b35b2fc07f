/*
 * Runs a login-bonus screen. Create sets up the header, bonus animation, dialog, web view and OK
 * button from uiPartsList, loads the login-bonus messages and picks a random character among the
 * slots whose character gallery is released. SetLoginBonus fills the five speech bubbles from the
 * fixed login-bonus table, places the character and today's reward still, builds today's and
 * tomorrow's reward texts and sets the state to START. Update, called each frame, then steps a
 * state machine: wait, walk, raise the reward, show a character line, then tomorrow's line after a
 * tap, and stop at END. The dialog and web-view methods hide the animation and switch which parts
 * are active, and DestroySub frees the effects and unloads the messages.
 */
using UnityEngine;
using System;

public class CUILoginBonus : CUIParts {
	//----------------------------------------------------
	public class Description {
		public String m_strHeaderName;

		public Description(String strHeadeName) {
			m_strHeaderName = strHeadeName;
		}
	}

	//----------------------------------------------------
	private const int LOGIN_BONUS_ICON_NUM = 5;	//!< 画像のログインボーナスアイコンの数
	/// <summary>
	/// Range passed to Global.Rand when choosing m_CharacterNo, and the number of slots
	/// GetCharacterStillNo maps (0 to 15).
	/// </summary>
	private const int CHARACTER_NUM = 16;		//!< キャラクターの数
	//----------------------------------------------------
	private enum PARTS {	//!< 親GameObjectから取得の場合に使用
		HEADER,			//!< ヘッダー
		LOGIN_BONUS,
		DIALOG,			//!< ダイアログ
		WEB_VIEW,		//!< Webビュー
		OK,				//!< OKボタン
		NUM,
	};

	public enum E_USER_ID {	//!< ボタンのユーザーID
		BUTTON = 0,		//!< OKボタン
	};

	/// <summary>
	/// Update moves through these in declared order from START to END. The field starts at END, so
	/// Update does nothing until SetLoginBonus sets START.
	/// </summary>
	private enum STATE {
		START,
		WAIT_ICON,
		WALK,
		GET,
		WAIT_GET,
		SET_MSG,
		WAIT_MSG,
		WAIT_NEXT_MSG,
		END,
		NUM,
	};

	private STATE m_State = STATE.END;
	/// <summary>
	/// X positions for the character. Index m_StartPosNo is where it starts, and m_StartPosNo+1 is
	/// where it stops and where today's still is placed. m_StartPosNo is at most 4, so the +1 index
	/// reaches at most 5, the last entry.
	/// </summary>
	private float[] m_PosXTbl = {-735, -415, -215, -15, 185, 385};
	/// <summary>
	/// Also names the bubble hidden in GET. That bubble is the first visible one and holds today's
	/// reward.
	/// </summary>
	private int m_StartPosNo;
	/// <summary>
	/// Used only to time the 2.5-second WAIT_ICON pause.
	/// </summary>
	private float m_fTimer;
	/// <summary>
	/// Grows every frame and is reset on entering WALK and WAIT_GET, so it drives each Lerp from
	/// its start.
	/// </summary>
	private float m_fCounter;
	/// <summary>
	/// Reset each time the run frame flips, so it times the 0.2-second frame changes.
	/// </summary>
	private float m_fPatternCounter;
	private bool m_bPatternNo;
	private GameObject m_ObjAnime;
	private GameObject m_ObjRorona;
	private UISprite m_SpriteRorona;
	private GameObject m_ObjGetStill;
	/// <summary>
	/// Particle effect made when the still reaches its top. It is freed only in DestroySub.
	/// </summary>
	private EFF_HANDLE m_EffHandle0;
	/// <summary>
	/// Trajectory effect made in GET and moved with the still in WAIT_GET. It is freed on the final
	/// tap or in DestroySub.
	/// </summary>
	private EFF_HANDLE m_EffHandle1;
	
	/// <summary>
	/// Slot 0 to 15 from bCharTbl, used for message ids and the face still.
	/// </summary>
	private int m_CharacterNo;

	/// <summary>
	/// Built in SetLoginBonus and inserted into the character lines in SET_MSG and WAIT_MSG.
	/// </summary>
	private String m_strGetItemMessage;
	private String m_strNextItemMessage;

	//------------------------------------------------------------------------
	public CUILoginBonus() {

    }

	//------------------------------------------------------------------------
	public void Create(Description description) {
		// Message data used by the texts below; DestroySub unloads it.
		CMessageManager.Load( MSG_DATA_TYPE.LOGIN_BONUS );

		{	// ヘッダー
			CUIMainHeader uiHeader = uiPartsList[(int)PARTS.HEADER].GetComponent<CUIMainHeader>();
			CUIMainHeader.Description headerDesc
			= new CUIMainHeader.Description(description.m_strHeaderName).SetPosition(new Vector3(0.0f, 864.0f, 0.0f));
			uiHeader.Create(headerDesc);
		}

		m_ObjAnime = uiPartsList[(int)PARTS.LOGIN_BONUS].transform.FindChild("Anime").gameObject;
		m_ObjRorona = m_ObjAnime.transform.FindChild("Rorona").gameObject;
		m_SpriteRorona = m_ObjRorona.GetComponent<UISprite>();
		// Kept hidden until Update's START state turns it on.
		m_ObjAnime.SetActive(false);

		// バックグラウンド
		CUIBgStlManager.Instance.SetupTexture(uiPartsList[(int)PARTS.LOGIN_BONUS].transform.FindChild("TextureBG").GetComponent<UITexture>()
											  , CUIBgStlManager.BG.LOGIN_BONUS
											  );
		// Both reward stills start hidden; GET shows the one chosen in SetLoginBonus.
		m_ObjAnime.transform.FindChild("GetStill").gameObject.SetActive( false );
		m_ObjAnime.transform.FindChild("GetItemStill").gameObject.SetActive( false );

		//--------------------------------------------
		// ダイアログ
		uiPartsList[(int)PARTS.DIALOG].SetActive(false);
		// ダイアログのタップはOKボタンのユーザーIDで届く（プレハブの状態）
		uiPartsList[(int)PARTS.DIALOG].GetComponent<CUIOnClick>().userId = (int)E_USER_ID.BUTTON;
		// バックグラウンド
		CUIBgStlManager.Instance.SetupTexture(uiPartsList[(int)PARTS.DIALOG].transform.FindChild("TextureBG").GetComponent<UITexture>()
											  , CUIBgStlManager.BG.ATELIER
											  );
		
		//--------------------------------------------
		// Webビュー
		UISprite uiSpriteWebView = uiPartsList[(int)PARTS.WEB_VIEW].transform.FindChild("win_system").GetComponent<UISprite>();
		// Makes the window 10 wider than the screen, for example 1080 wide gives 1090.
		uiSpriteWebView.width = (int)Global.ScreenSize.x + 10;
		uiPartsList[(int)PARTS.WEB_VIEW].SetActive(false);
		// バックグラウンド
		CUIBgStlManager.Instance.SetupTexture(uiPartsList[(int)PARTS.WEB_VIEW].transform.FindChild("TextureBG").GetComponent<UITexture>()
											  , CUIBgStlManager.BG.ATELIER
											  );

		//--------------------------------------------
		// ボタン
		CUIMenuButtonController btnOk = uiPartsList[(int)PARTS.OK].GetComponent<CUIMenuButtonController>();
		// User id 0 equals E_USER_ID.BUTTON, the same id given to the dialog tap above, so both
		// come in as the OK event.
		btnOk.SetPartsUserId(CUIManager.UI_PARTS_ID.LOGIN_BONUS, 0);
		btnOk.SetSize(300, 144);
		btnOk.AdjustDepthWidget(2);
		btnOk.SetBaseSprite("90_btn_kettei_0", UISprite.Type.Simple);
		// Parented to the web view and hidden until SetWebViewNews turns it on.
		btnOk.SetParent(uiPartsList[(int)PARTS.WEB_VIEW]);
		btnOk.SetPosition(0, -830);
		btnOk.clickSE = SE_ID.DECIDE;
		uiPartsList[(int)PARTS.OK].SetActive(false);

		//------------------------------------
		// 初回起動からログインボーナス回数
		CEventManager eventManager = new CEventManager();
		eventManager.Init();
		// Slot 0 is Rorona and slot k+1 is gallery character k. Slot 0 is set, so the random pick
		// below always has one valid slot.
		bool[] bCharTbl = new bool[16];
		for( int k=0; k<CHARACTER_NUM; ++k ) {
			bCharTbl[k] = false;
		}
		bCharTbl[0] = true;		// ロロナはアトリエを開始したタイミングでギャラリー開放フラグが立っているので、ここでは何もしない
		foreach(EVENT.CEventCheckData3.CheckData checkData in eventManager.GetCheckDataList3()) {
			// ラストコンフェッションを除外(FixgallerytableにギャラリーIDが無い為)
			if( checkData.EventID == 49 ) {
				continue;
			}

			// キャラクターギャラリー
			if( checkData.IsReleaseGallery() == false ) {
				continue;
			}

			// ギャラリータイプ
			if( checkData.GalleryType != EVENT.GALLERY_TYPE.CHARACTER ) {
				continue;
			}

			// キャラクター
			if( 0 <= checkData.GalleryCharacter && checkData.GalleryCharacter < 15 ) {	// cガストールは開放しないので除外
				// Maps gallery characters 0 to 14 to slots 1 to 15; for example, GalleryCharacter
				// 3 sets bCharTbl[4].
				bCharTbl[checkData.GalleryCharacter+1] = true;
			}
		}

		//------------------------------------
		// 表示するキャラクターを決める
		for(;;) {
			m_CharacterNo = Global.Rand( CHARACTER_NUM );
			if( bCharTbl[m_CharacterNo] ) {
				break;
			}
		}

	}
	// ------------------------------------------------------------------------
	/** UI初期化処理(継承用)
	*/
	public override void InitSub() {
		base.InitSub();
	}

	//------------------------------------------------------------------------
	protected override void DestroySub() {
		// Each handle is checked and nulled, so one already freed on the final tap is skipped
		// here.
		if( m_EffHandle1 != null ) {
			CSingleton<CEffectManager>.Instance.DestroyEffect(m_EffHandle1);
			m_EffHandle1 = null;
		}
		if( m_EffHandle0 != null ) {
			CSingleton<CEffectManager>.Instance.DestroyEffect(m_EffHandle0);
			m_EffHandle0 = null;
		}

		CMessageManager.Unload( MSG_DATA_TYPE.LOGIN_BONUS );
	}

	//--------------------------------------------
	/** 
    *  ログインボーナスダイアログ     
    */
	public void OpneLoginBonusDialog(String strTitle, String strMessage) {
		// Hides the animation so only the dialog shows; the message gets ReplaceColor before it is
		// put into the label.
		m_ObjAnime.SetActive(false);
		uiPartsList[ (int)PARTS.DIALOG ].SetActive( true );
		uiPartsList[ (int)PARTS.DIALOG ].transform.FindChild("LabelTitle").GetComponent<UILabel>().text = strTitle;
		CMessageManager.ReplaceColor(ref strMessage);
		uiPartsList[ (int)PARTS.DIALOG ].transform.FindChild("Label").GetComponent<UILabel>().text = strMessage;
	}

	//--------------------------------------------
	public void HideDialog() {
		// バックグラウンド
		CUIBgStlManager.Instance.SetupTexture(uiPartsList[(int)PARTS.LOGIN_BONUS].transform.FindChild("TextureBG").GetComponent<UITexture>()
											  , CUIBgStlManager.BG.ATELIER
											  );
		uiPartsList[ (int)PARTS.DIALOG ].SetActive( false );
	}
	
	//--------------------------------------------
	/** 
    *  ログインボーナスWebビュー     
    */
	public void SetWebViewNews(bool bHeader) {
		// Only when bHeader is true is the header rebuilt with the fixed news title. In both cases
		// the header is shown and the web view and OK button replace the other parts.
		if( bHeader ) {
			uiPartsList[(int)PARTS.HEADER].SetActive(true);
			{	// ヘッダー
				CUIMainHeader uiHeader = uiPartsList[(int)PARTS.HEADER].GetComponent<CUIMainHeader>();
				CUIMainHeader.Description headerDesc
				= new CUIMainHeader.Description("お知らせ").SetPosition(new Vector3(0.0f, 864.0f, 0.0f));
				uiHeader.Create(headerDesc);
			}
		}
		m_ObjAnime.SetActive(false);
		uiPartsList[(int)PARTS.HEADER].SetActive(true);
		uiPartsList[(int)PARTS.LOGIN_BONUS].SetActive(false);
		uiPartsList[(int)PARTS.DIALOG].SetActive(false);
		uiPartsList[(int)PARTS.WEB_VIEW].SetActive( true );
		uiPartsList[(int)PARTS.OK].SetActive(true);
	}
	
	//--------------------------------------------
	public void SetLoginBonus(int today) {
		// Cycle length of the fixed table; today has to be below it, as the assert checks.
		int num = CGameData.GetFixedLoginBonusDataNum();

		Global.Assert( today < num, "周期："+num+"  今日は"+today+"日目" );
		// For example, with num 7 and today 1, dayRest is 6, so bubbles show days 1 to 5 and the
		// start is 0. With today 4, dayRest is 3 and noNum is 2, so bubbles 0 and 1 are hidden,
		// bubbles 2 to 4 show days 4 to 6, and the start is 2. Days past the cycle end are never
		// wrapped into the bubbles.
		int dayRest = num - today;
		if( LOGIN_BONUS_ICON_NUM <= dayRest ) {
			for(int j=0; j<LOGIN_BONUS_ICON_NUM; ++j) {
				CFixedLoginBonusData loginBonusData = CGameData.GetFixedLoginBonusData( today + j );
				SetLoginBonusIcon(j, true, loginBonusData);
			}
			m_StartPosNo = 0;
		} else {
			int noNum = LOGIN_BONUS_ICON_NUM - dayRest;
			for(int j=0; j<LOGIN_BONUS_ICON_NUM; ++j) {
				if( j < noNum ) {
					SetLoginBonusIcon( j, false, null );
				} else {
					CFixedLoginBonusData loginBonusData = CGameData.GetFixedLoginBonusData(today+j-noNum);
					SetLoginBonusIcon(j, true, loginBonusData);
				}
			}
			m_StartPosNo = noNum;
		}

		// 表示開始位置セット
		m_ObjRorona.transform.SetLocalPosX( m_PosXTbl[m_StartPosNo] );

		// 今日取得できるアイテムを調べてセットしておく
		CFixedLoginBonusData getLoginBonusData = CGameData.GetFixedLoginBonusData(today);
		GameObject objSpriteStill 	= m_ObjAnime.transform.FindChild("GetStill").gameObject;
		GameObject objTextureStill 	= m_ObjAnime.transform.FindChild("GetItemStill").gameObject;
		SetStill( objSpriteStill, objTextureStill, getLoginBonusData.rewardCategory, (ushort)getLoginBonusData.itemTable );
		// Item rewards use the texture still and other rewards use the sprite still, matching the
		// one SetStill left active.
		m_ObjGetStill = (getLoginBonusData.rewardCategory==CGameData.REWARD_CATEGORY.ITEM)?objTextureStill:objSpriteStill;
		m_ObjGetStill.transform.SetLocalPosX( m_PosXTbl[m_StartPosNo+1] );

		// 明日取得できるアイテムを調べておく
		int tommarow = (today + 1)%num;
		CFixedLoginBonusData nextLoginBonusData = CGameData.GetFixedLoginBonusData(tommarow);
		m_strGetItemMessage = GetBonusCategoryMessage( getLoginBonusData.rewardCategory, getLoginBonusData.rewardValue, getLoginBonusData.itemTable );
		m_strNextItemMessage = GetBonusCategoryMessage( nextLoginBonusData.rewardCategory, nextLoginBonusData.rewardValue, nextLoginBonusData.itemTable );

		// Update starts the animation on its next call.
		m_State = STATE.START;
	}

	//--------------------------------------------
	private void SetLoginBonusIcon(int no, bool bValid, CFixedLoginBonusData loginBonusData) {
		// Out-of-range bubble indexes assert and change nothing.
		if( LOGIN_BONUS_ICON_NUM <= no ) {
			Global.Assert(false);
			return;
		}
		GameObject obj = m_ObjAnime.transform.FindChild("fukidashi_" + no.ToString()).gameObject;
		obj.SetActive( bValid );
		if( bValid )
		{
			GameObject objSprite = obj.transform.FindChild("Still").gameObject;
			GameObject objTexture = obj.transform.FindChild("ItemStill").gameObject;
			// Fills the bubble's still for the reward, following the rules in SetStill.
			SetStill( objSprite, objTexture, loginBonusData.rewardCategory, (ushort)loginBonusData.itemTable );
		}
	}
	
	//--------------------------------------------
	private void SetStill( GameObject objSprite, GameObject objTexture, CGameData.REWARD_CATEGORY rewardCategory, ushort itemTable ) {
		// On a missing object or component it asserts and returns, leaving both stills unchanged.
		if( objSprite == null || objTexture == null ) {
			Global.Assert(false);
			return;
		}
		UISprite sprite		= objSprite.GetComponent<UISprite>();
		UITexture textrue	= objTexture.GetComponent<UITexture>();
		if( sprite == null || textrue == null) {
			Global.Assert(false);
			return;
		}
		// 場合に応じてスプライトをセット
		switch( rewardCategory ) {
			// An item gets its texture from the reward's regular item stillID, and the sprite is
			// hidden. The other categories set a fixed sprite and hide the texture. Any other
			// category toggles nothing.
			case CGameData.REWARD_CATEGORY.ITEM:
				CFixedRewardData rewardItemData;
				rewardItemData = CGameData.GetFixedRewardData(itemTable);
				if( rewardItemData == null ){
					Global.Assert(false);
					return;
				}
				CUIItemStlManager.Instance.SetupTexture( textrue, CGameData.GetFixedItemData(rewardItemData.regularItemID).stillID );
				objSprite.SetActive( false );
				break;
			case CGameData.REWARD_CATEGORY.MONEY: 				// リラ
				sprite.spriteName = "90_icon_money_l";
				objTexture.SetActive( false );
				break;
			case CGameData.REWARD_CATEGORY.GEM: 				// ジェム
				sprite.spriteName = "90_icon_diamond_l";
				objTexture.SetActive( false );
				break;
			case CGameData.REWARD_CATEGORY.GP: 					// GP
				sprite.spriteName = "90_icon_gp_l";
				objTexture.SetActive( false );
				break;
			case CGameData.REWARD_CATEGORY.LOTTRY_TICKET: 		// 宝箱
				sprite.spriteName = "90_icon_tktgacha_l";
				objTexture.SetActive( false );
				break;
			case CGameData.REWARD_CATEGORY.LP_TICKET: 			// 体力
				sprite.spriteName = "90_icon_tktlp_l";
				objTexture.SetActive( false );
				break;
			case CGameData.REWARD_CATEGORY.QP: 					// 依頼書
				sprite.spriteName = "90_icon_qp_l";
				objTexture.SetActive( false );
				break;
			default:
				break;
		}
	}

	//--------------------------------------------
	private String GetBonusCategoryMessage( CGameData.REWARD_CATEGORY rewardCategory, int rewardValue, int itemTable ) {
		// Returns null for an unknown category or missing item reward data. Items set the item
		// into the message manager first, and the other categories format rewardValue into their
		// message.
		switch( rewardCategory ) {
			case CGameData.REWARD_CATEGORY.ITEM:
				CFixedRewardData rewardItemData;
				rewardItemData = CGameData.GetFixedRewardData(itemTable);
				if( rewardItemData == null ){
					Global.Assert(false, "itemTable = " + itemTable);
					return null;
				}
				CMessageManager.SetItem( (ushort)rewardItemData.regularItemID, 0, 0);
				return CMessageManager.GetMessage( MSG_ID.LOGINBONUS_ITEM, FONT_COLOR.NONE );
			case CGameData.REWARD_CATEGORY.MONEY: 				// リラ
				return CMessageManager.GetMessage( MSG_ID.LOGINBONUS_START, rewardValue );
			case CGameData.REWARD_CATEGORY.GEM: 				// ジェム
				return CMessageManager.GetMessage( MSG_ID.LOGINBONUS_GEM, rewardValue );
			case CGameData.REWARD_CATEGORY.GP: 					// GP
				return CMessageManager.GetMessage( MSG_ID.LOGINBONUS_GP, rewardValue);
			case CGameData.REWARD_CATEGORY.LOTTRY_TICKET: 		// 宝箱
				return CMessageManager.GetMessage( MSG_ID.LOGINBONUS_GACHATICKET, rewardValue);
			case CGameData.REWARD_CATEGORY.LP_TICKET: 			// 体力
				return CMessageManager.GetMessage( MSG_ID.LOGINBONUS_LPTICKET, rewardValue);
			case CGameData.REWARD_CATEGORY.QP: 					// 依頼書
				return CMessageManager.GetMessage( MSG_ID.LOGINBONUS_QP, rewardValue);
			default:
				break;
		}
		return null;
	}
	
	//--------------------------------------------
	public void Update() {
		CUICharacterStlLoader.Load();

		// Both counters grow in every state, END included; the states that use them reset them
		// first.
		m_fCounter += Time.deltaTime;
		m_fPatternCounter += Time.deltaTime;
		switch( m_State ) {
			case STATE.START:
				m_fTimer = 0.0f;
				m_State = STATE.WAIT_ICON;

				m_ObjAnime.SetActive(true);
				m_ObjAnime.transform.FindChild("MessageWindow").gameObject.SetActive(false);
				break;

			case STATE.WAIT_ICON:
				m_fTimer += Time.deltaTime;
				if( 2.5f <= m_fTimer ) {
					m_fCounter = 0.0f;
					m_State = STATE.WALK;
				}
				break;

			case STATE.WALK:
				{
					// Lerp clamps t at 1, which is reached after about 0.67 s (t = counter × 1.5).
					// posX then equals the target, and the state moves to GET.
					float posX = Mathf.Lerp(m_PosXTbl[m_StartPosNo], m_PosXTbl[m_StartPosNo+1], m_fCounter*1.5f );
					if( m_PosXTbl[m_StartPosNo+1] <= posX ) {
						posX = m_PosXTbl[m_StartPosNo+1];
						m_State = STATE.GET;
					}
					m_ObjRorona.transform.SetLocalPosX( posX );
				}

				{
					// Degree reaches 60 once the pattern counter passes 0.2 s. Each time, the run
					// frame swaps and a step sound plays.
					float degree = Mathf.Lerp(0.0f, 60.0f, m_fPatternCounter * 5.0f );
					if( 60.0f <= degree ) {
						m_SpriteRorona.spriteName 
							= (m_bPatternNo)?("01_ani_rorona_run_1"):("01_ani_rorona_run_0");
						m_bPatternNo = !m_bPatternNo;
						m_fPatternCounter = 0.0f;
						CSoundManager.Instance.PlaySE(SE_ID.QUEST_MOVE01);
					}
				}
				break;

			case STATE.GET:
				m_SpriteRorona.spriteName = "01_ani_rorona_get";
				// Hides today's bubble and shows the reward still in its place, with the
				// trajectory effect at y 130.
				m_ObjAnime.transform.FindChild("fukidashi_" + m_StartPosNo.ToString()).gameObject.SetActive(false);
				m_ObjGetStill.SetActive(true);
				{
					float posX = m_ObjGetStill.transform.localPosition.x;
					m_EffHandle1 = CSingleton<CEffectManager>.Instance.CreateEffectUI(EFFECT_ID.UI_TRAJECTORY_A_00, new Vector2(posX, 130.0f), false );
				}
				m_fCounter = 0.0f;
				m_State = STATE.WAIT_GET;
				break;

			case STATE.WAIT_GET:
				{
					// Raises the still from 130 to 360 over about 0.33 s. At the top it adds the
					// particle effect and sound and goes to SET_MSG. The trajectory effect follows
					// the still's y each frame.
					float posY = Mathf.Lerp(130.0f, 360.0f, m_fCounter * 3.0f );
					if( 360.0f <= posY ) {
						posY = 360.0f;
						m_State = STATE.SET_MSG;
						{
							float posX = m_ObjGetStill.transform.localPosition.x;
							m_EffHandle0 = CSingleton<CEffectManager>.Instance.CreateEffectUI(EFFECT_ID.UI_PARTICLE_A_00, new Vector2(posX, posY), false );
							CSoundManager.Instance.PlaySE(SE_ID.GET_SOMETHING01);
						}
					}
					m_ObjGetStill.transform.SetLocalPosY( posY );
					m_EffHandle1.root.transform.SetLocalPosY( posY );
				}
				break;
			
			case STATE.SET_MSG:
				{
					GameObject obj = m_ObjAnime.transform.FindChild("MessageWindow").gameObject;
					obj.SetActive(true);

					int	random = Global.Rand(3); // 毎回報酬が付与される為制限を読みやすく3に変更
					// Each character has a block of four ids from 7004; offsets from
					// Global.Rand(3) pick today's line, and offset 3 is kept for tomorrow. For
					// example, character 2 with random 1 gives 7004+8+1 = 7013.
					int msgId = 7004 + m_CharacterNo * 4 + random;
					UILabel uiLabelMessage = obj.transform.FindChild("Label").GetComponent<UILabel>();
					uiLabelMessage.text = CMessageManager.GetMessage( (MSG_ID)msgId, m_strGetItemMessage );
					FontColor.SetUILabel( uiLabelMessage, FontColor.Normal );

					uiLabelMessage.width += uiLabelMessage.fontSize;

					GameObject objFace = obj.transform.FindChild("Flip").gameObject.transform.FindChild("Face").gameObject;
					// The face texture comes from the still number that GetCharacterStillNo gives
					// for the chosen slot.
					CSingleton<CUICharaStlManager>.Instance.SetupTexture( objFace.GetComponent<UITexture>()
																		  , CUICharaStlManager.CALL_TYPE.FACE_352x334
																		  , GetCharacterStillNo(m_CharacterNo)
																		  );
				}
				m_State = STATE.WAIT_MSG;
				break;
			
			case STATE.WAIT_MSG:
				// Waits for the button release, then shows the character's offset-3 line with
				// tomorrow's reward.
				if( Input.GetMouseButtonUp(0) ) {
					CSoundManager.Instance.PlaySE(SE_ID.MESSAGE);
					GameObject obj = m_ObjAnime.transform.FindChild("MessageWindow").gameObject;

					int msgId = 7004 + m_CharacterNo * 4 + 3;

					UILabel uiLabelMessage = obj.transform.FindChild("Label").GetComponent<UILabel>();
					uiLabelMessage.text = CMessageManager.GetMessage( (MSG_ID)msgId, m_strNextItemMessage );
					m_State = STATE.WAIT_NEXT_MSG;
				}
				break;

			case STATE.WAIT_NEXT_MSG:
				if( Input.GetMouseButtonUp(0) ) {
					CSoundManager.Instance.PlaySE(SE_ID.MESSAGE);
					// A second release frees the trajectory effect and ends. The particle handle,
					// message window and still are left as they are.
					if( m_EffHandle1!=null ) {
						CSingleton<CEffectManager>.Instance.DestroyEffect(m_EffHandle1);
						m_EffHandle1 = null;
					}
					m_State = STATE.END;
				}
				break;

			case STATE.END:
			default:
				break;

		}
	}

	public bool IsActiveAnime() {
		// True from SetLoginBonus until the second tap; false before SetLoginBonus, since the
		// state starts at END.
		return (m_State==STATE.END)?(false):(true);
	}

	//--------------------------------------------
	/** キャラクターのスチルGUIDをもらう */
	private int GetCharacterStillNo(int no) {
		// Maps a character slot to its still number. Slot 12 gives 12 or 13 depending on
		// GetHomSex, and slots outside 0 to 15 fall through to 1, the same as slot 0.
		switch( no ) {
			case 0: return	1;				// ロロナ
			case 1: return	3;				// ステルク
			case 2: return	4;				// トトリ
			case 3: return	14;				// ミミ
			case 4: return	15;				// ケト
			case 5: return	2;				// プラフタ
			case 6: return	7;				// シア
			case 7: return	5;				// メルルン
			case 8: return	17;				// オーフェリア
			case 9: return	10;				// ヨハン
			case 10: return	11;				// ヨルガ
			case 11: return	6;				// アールコート
			case 12: return	(int)CGameData.GetEventData().GetHomSex()==0?(12):(13);				// ホム
			case 13: return	16;				// カギュ
			case 14: return	8;				// リラ
			case 15: return	9;				// ミスコ
			default: break;
		}
		return 1;
	}
}
