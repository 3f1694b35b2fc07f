/*
 * Builds and runs the main menu panel: quest, edit and friend-order buttons, three party member
 * stills with rank icons, a rotating boost label and a looping banner carousel. Create lays
 * everything out, queues the face, skill card and banner textures with their loaders, and hooks
 * UpdateMain into the per-frame callback. CreateAfterLoad then puts the loaded textures on the
 * stills and banners. The static ProfitTimer coroutine picks which active boost eProfit shows, and
 * UpdateTimeProfit reads it each frame. DestroySub destroys the banner buttons and terminates the
 * banner, skill card and character still loaders.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// ==============================
//                              =
// メインメニュー				=
//                              =
// ==============================

public class CUIMMMain : CUIListRootH_Panel{

	// ================================
	//								  =
	// 公開変数 (Inspector Serialize) =
	//								  =
	// ================================

    public class Description{
    }

    /// <summary>
    /// Boost kinds the label cycles through; NUM means none is shown, and its int value is the
    /// count of kinds.
    /// </summary>
    private enum PROFIT
    {
        EXP_BOOST, LP_SAVING, ITEM_QUALITY_BOOST, NUM
    };

	/// <summary>
	/// Static, so the choice is shared by all menu instances; only ProfitTimer writes it.
	/// </summary>
	private static PROFIT eProfit = PROFIT.NUM;

	/// <summary>
	/// Maps a card rank index to a sprite name suffix; CreateAfterLoad falls back to c for ranks
	/// past the end.
	/// </summary>
	private string[]		rank2spr	= new string[] {
			"c", "b", "a", "s", "ss", "sss" };
	/// <summary>
	/// Party member slot to still object suffix: member 0 uses StlChara1, member 1 uses StlChara0
	/// and member 2 uses StlChara2.
	/// </summary>
	private int[]		mem2StlChara	= new int[] {
			1, 0, 2};

	private List<CUIStlButtonController>					banners = new List<CUIStlButtonController>();

	public static bool isFirstProc = false;

	private const int FRIEND_ORDER_POSY = -606;
	private const float FRIEND_ORDER_MOVEY = -124.0f;
	private const float FRIEND_ORDER_ANIM_TIME = 0.5f;
	/// <summary>
	/// Counts down from FRIEND_ORDER_ANIM_TIME while the slide-in runs; nothing resets it, so the
	/// slide plays once per instance.
	/// </summary>
	private float timeFriendOrderAnim = FRIEND_ORDER_ANIM_TIME;
	private bool isFriendOrderAnim = false;
	/// <summary>
	/// Latches isFirstProc at Create; CreateAfterLoad copies it into isFriendOrderAnim, so the
	/// slide starts only after textures are set.
	/// </summary>
	private bool isFriendOrderAnimFlag = false;

	// ================================
	//								  =
	// コルーチン					  =
	//								  =
	// ================================

    public static IEnumerator ProfitTimer()
    {
        while (true)
        {
            yield return new WaitForSeconds(2.0f);

            // Ticks indexed by PROFIT value, so remain[(int)kind] is that boost's time left.
            long[] remain = { CGameData.GetExpBoostTimeRemain().Ticks, CGameData.GetLPSavingTimeRemain().Ticks, CGameData.GetItemQualityBoostTimeRemain().Ticks };

            // Starting from ITEM_QUALITY_BOOST when nothing is shown makes the scan begin at
            // EXP_BOOST.
            PROFIT eTop = (eProfit == PROFIT.NUM) ? PROFIT.ITEM_QUALITY_BOOST : eProfit;
            PROFIT eNext = PROFIT.NUM;
            for (int i = 0; i < (int)PROFIT.NUM; ++i)
            {
                // Scans the other kinds in cyclic order after the current one and ends with the
                // current one itself. Example: current LP_SAVING with remain {0, 5, 9} tries index
                // 2 first and picks ITEM_QUALITY_BOOST. If only LP_SAVING had time, i = 2 gives
                // (1+1+2)%3 = 1 and it stays. If none has time, eNext stays NUM and the label
                // hides.
                int profit = ((int)eTop + 1 + i) % (int)PROFIT.NUM;
                if (remain[profit] > 0)
                {
                    eNext = (PROFIT)profit;
                    break;
                }
            }

            eProfit = eNext;
        }
    }


	// ================================
	//								  =
	// パブリックメンバ関数			  =
	//								  =
	// ================================

	public override void OnClick( int userId ){
		
		// 固定画像ボタン
		if( userId == (int)COMMAND.FRIEND_ORDER ){
			// Records this menu as the scene to return to before switching to the friend scene.
			CMainMenuSceneBase.returnState.scene = CSceneManager.SCENE.MM_MAIN;
			CSingleton<CMainMenuManager>.Instance.ChangeMainMunuSceneNoEventCheck( CSceneManager.SCENE.MM_FRIEND,
			                                                     6 );
			return;
		}
		
	}
	
	// 初期化(Create()前に必ず一回呼び出す)
	public override void InitSub(){
		base.InitSub();
		
	}

    protected override void DestroySub()
    {
        base.DestroySub();
		// Destroy is given the controller components, not their GameObjects.
		banners.ForEach((banner)=>
		                {
			UnityEngine.Object.Destroy(banner);
		                });
		banners.Clear();

		CUIBannerStlLoader.Terminate();
		CSkillCardLoader.Terminate();
		CUICharacterStlLoader.Terminate( CUICharaStlManager.TYPE.FACE_358x872 );
    }

	public virtual void Create( Description description )
	{
        int partyID = CGameData.GetPlayerData().GetPartyID();
        CPartyData party = CGameData.GetPartyData(partyID);
        // Without a party nothing is laid out, no loads are queued and the update callback is not
        // hooked.
        if (party == null)
        {
            Global.Assert(false);
            return;
        }

		CUICharacterStlLoader.Initialize( CUICharaStlManager.TYPE.FACE_358x872 );
		CSkillCardLoader.Initialize();
        // For each of the three slots with a valid character, no weapon queues its face still and
        // a weapon queues that weapon's skill card; CreateAfterLoad makes the same choice when
        // drawing.
        for (int i = 0; i < 3; ++i)
        {
            int index = party.GetMember((CPartyData.MEMBER)i);
            if (!CGameData.IsCharacterIDValid(index))
                continue;
            CCharacterData charaData = CGameData.GetCharacterData(index);
            UInt64 containerID = charaData.GetEquipmentContainerID(CCharacterData.EQUIPMENT.WEAPON);
			if (!CValiableDataMgr.IsValidContainerID(containerID))
			{
				CUICharacterStlLoader.Add( CUICharaStlManager.TYPE.FACE_358x872, index);
                continue;
			}

			CContainerData container = CGameData.GetContainerData(containerID);
			CFixedItemData cardData = CGameData.GetFixedItemData( container.GetItemID() );

			CSkillCardLoader.Add(cardData.skill);
		}

        // 送られる時メモ：ここで 1つ目の(クエスト選択の)ボタンのサイズをいじっている
        CUIMenuButtonController menu = uiPartsList[(int)PARTS.BTN_QUEST].GetComponent<CUIMenuButtonController>();

        menu.SetPosition(-227, -496);
        menu.SetSize(356, 356);
        menu.SetPartsUserId(CUIManager.UI_PARTS_ID.MM_MAIN, (int)COMMAND.QUEST);
        menu.AdjustDepthWidget(31);
        menu.SetActiveBaseSprite(true); menu.SetBaseSprite("02_btn_submenu_purplebase_0", UISprite.Type.Simple);
        menu.SetActiveIconSprite(true); menu.SetIconSprite("02_btn_submenu_quest_0", UISprite.Type.Simple); menu.SetSizeIcon(308, 264);
        menu.SetBatchPosition(100, 100); menu.SetBatchExPosition(100, 100); menu.SetBatchEx(false); menu.SetBatchNum(0);

        // ここ 2つ目のボタンのサイズ
        menu = uiPartsList[(int)PARTS.BTN_EDIT].GetComponent<CUIMenuButtonController>();
        
        menu.SetPosition(227, -496);
        menu.SetSize(356, 356);
        menu.SetPartsUserId(CUIManager.UI_PARTS_ID.MM_MAIN, (int)COMMAND.EDIT);
        menu.AdjustDepthWidget(31);
		menu.SetActiveBaseSprite(true); menu.SetBaseSprite("02_btn_submenu_bluebase_0", UISprite.Type.Simple);
        menu.SetActiveIconSprite(true); menu.SetIconSprite("02_btn_submenu_kaiaku_0", UISprite.Type.Simple);  menu.SetSizeIcon(308, 264);
		menu.SetBatchPosition(100, 100); menu.SetBatchNum(0); menu.SetBatchExPosition(100, 100); menu.SetBatchEx(false);

		// Edit starts disabled; UpdateEnableEdit turns it on each frame once IsEnableEdit holds.
		menu.SetState(CUIMenuButtonController.STATE.DISABLE);
		menu.SetEnableTouch(false);

		// centerX is half the scaled screen width, and the friend-order button sits 80 units left
		// of it; UpdateFriendOrderAnim recomputes this every frame.
		float mag = Global.MagnificationToStandardClamp();
		float sizeX = Global.ScreenSize.x * mag;
		float centerX = sizeX * 0.5f;

		menu = uiPartsList[(int)PARTS.BTN_FRIEND_ORDER].GetComponent<CUIMenuButtonController>();
		menu.SetPosition(centerX-80, FRIEND_ORDER_POSY);
		menu.SetSize(160, 110);
		menu.SetPartsUserId(CUIManager.UI_PARTS_ID.MM_MAIN, (int)COMMAND.FRIEND_ORDER);
		menu.SetBaseSprite("02_btn_friend_tassei_0", UISprite.Type.Simple);
		menu.SetActive(isFriendOrderBtn());
		isFriendOrderAnimFlag = isFirstProc;

        UpdateTimeProfit();
        
        //周りのボタン・アイコンを生成
		CUIItemEffectBackStlLoader.Initialize();
		CUIBannerStlLoader.Initialize();
		List<GameObject>	objects	= new List<GameObject>();
		
		GameObject source = CSingleton<CPrefabManager>.Instance.GetPrefab("UI/Common/StlButton") as GameObject;
		
		int iNum = 0;
		// Banner IDs for the carousel go into iID: server top banners first, then limited shop
		// banners, capped at the fixed banner count. CreateAfterLoad rebuilds the same list in the
		// same order and must stay in step with it.
		int num	= CGameData.GetFixedBannerDataNum();
		int[] iID = new int[num];
		for( int lp=0; lp<CNetMgr.TOP_BANNER.Count;lp++){
			if(iNum >= num)
			{
				Global.Warn(); //トップ画像の数が多すぎる
				continue;
			}
			else
			{
				int id = CNetMgr.TOP_BANNER[lp];
				iID[iNum] = id;
				iNum++;
			}

		}
		//リミテッドガチャとか
		for( int lp=0; lp<num; lp++ ){
			if(iNum >= num)
			{
				Global.Warn();
				continue;
			}

			CFixedBannerData data	= CGameData.GetFixedBannerData( lp );
			if( data == null ){
				Global.Warn();
				continue;
			}
			if(data.linkCategory == CFixedBannerData.LINK_CATEGORY.LIMITED_SHOP)
			{
				int no		= data.LinkNo;
				if(!CGameData.IsPurchaseLimitedIDValid( no )) {
					Global.Warn();
					continue;
				}
				else
				{
					// A limited shop banner is listed only if bit LinkNo of the flag is set, e.g.
					// LinkNo 3 with flag 8 gives (8 >> 3) & 1 = 1.
					if(((CNetMgr.LIMITED_SHOP_FLAG >> no) & 1) == 0)
					{
						continue;
					}
				}
				iID[iNum] = lp;
				iNum++;
			}
		}
		// Before tutorial step 240 the carousel is not built and both arrows are hidden.
		if(CGameData.GetEventData().GetValue( DefsConst.EVENT_VALUE_TUTORIAL_ID) < 240)
		{
			iNum = 0;
		}

		if(iNum > 0)
		{
			int index = -1;
			// Makes iNum + 2 items, with entries wrapped at both ends for looping; e.g. iNum = 3
			// gives i = 2, 0, 1, 2, 0.
			for(int lp = -1;lp<=iNum;lp++){
				
				int i = (lp+iNum) % iNum;
				GameObject loadedObject	= CSingleton<CInstanceManager>.Instance.Instantiate( source ) as GameObject;
				CUIUtl.ChangeLayerAllChildren(loadedObject, "UINormal");
				
				CUIStlButtonController	button	= loadedObject.GetComponent<CUIStlButtonController>();
				banners.Add(button);
				int stageNum = iID[i];

				// The texture is left empty until CreateAfterLoad sets it.
				button.SetStl(null);
					button.SetSize(720.0f,160f);
					// Banner click IDs are COMMAND.BANNER plus the banner ID, e.g. banner 5 gives
					// 7; OnClick here handles only FRIEND_ORDER.
					button.GetUIButtonClickAnimation().SetPartsUserId( CUIManager.UI_PARTS_ID.MM_MAIN, (int)COMMAND.BANNER+stageNum);
				objects.Add( loadedObject );
				
				if(index == -1)
				{
					CFixedBannerData data	= CGameData.GetFixedBannerData( stageNum );
					
					if( data == null ){
						Global.Warn();
					}else{
						if(data.linkCategory == CFixedBannerData.LINK_CATEGORY.GUERRILLA_QUEST)
						{
							// List position 1 + i shows entry i because position 0 is the wrapped
							// copy. The first guerrilla quest banner met, starting from that copy
							// at lp = -1, becomes the starting item.
							index = 1+i;
						}
					}
				}
			}
			if(index == -1)
			{
				// With no guerrilla quest banner, the carousel starts at a random entry.
				index = 1 + Global.Rand(iNum);
			}
			
			CUIListRootH_Panel.Description listDescription	= new CUIListRootH_Panel.Description(objects)
				.Position( 0, -257 )
				.Size(1080,170)
				.ItemPadding(-47.5f, 0.0f )
				.EnableFlickScrollMode(
					new CUIListRootH_Panel.Description.FlickScrollOpt()
	    				.EnableCenterOnChild()
	    				.Loop(true)
	    				.InactiveScale(0.7f)
	    				.InitItemIndex(index)
						.Cover(true)
				)
				.DisableScrollbar()
				.AnimIn(UI.ANIM_IN.NONE)
				.AnimOut(UI.ANIM_OUT.NONE);
			
	    	base.Create(listDescription);
		}


        Transform arrow = uiPartsList[(int)PARTS.MM_MAIN].transform.Find("SprArrowL");
        arrow.gameObject.SetActive((0 >= iNum) ? false : true);
        arrow = uiPartsList[(int)PARTS.MM_MAIN].transform.Find("SprArrowR");
        arrow.gameObject.SetActive((0 >= iNum) ? false : true);

		// Adds UpdateMain to any existing per-frame callback rather than replacing it.
		if (surrogate.callbackUpdateFunc == null)
        {
            surrogate.callbackUpdateFunc = this.UpdateMain;
        }
        else
        {
            surrogate.callbackUpdateFunc += this.UpdateMain;
        }

		SelfClassSetupAnimationIn(typeof(CUIMMMain)); // デバイスロックの自動設定(必ず最後に書く)
	}

	// 追加ロード完了時
	public void	CreateAfterLoad(){
        int partyID = CGameData.GetPlayerData().GetPartyID();
        CPartyData party = CGameData.GetPartyData(partyID);
        if (party == null)
        {
            Global.Assert(false);
            return;
        }

        // メインボード表示更新
        for (int i = 0; i < 3; ++i)
        {
            // Objects are found by child name under the MM_MAIN part, with mem2StlChara picking
            // the slot suffix.
            GameObject objBack = uiPartsList[(int)PARTS.MM_MAIN].transform.Find("StlChara" + mem2StlChara[i]).gameObject;
            GameObject objRank = uiPartsList[(int)PARTS.MM_MAIN].transform.Find("SprRank" + mem2StlChara[i]).gameObject;

            UITexture stl = objBack.GetComponent<UITexture>();
            
            int index = party.GetMember((CPartyData.MEMBER)i);
            if (CGameData.IsCharacterIDValid(index))
            {
                CCharacterData charaData = CGameData.GetCharacterData(index);
                UInt64 containerID = charaData.GetEquipmentContainerID(CCharacterData.EQUIPMENT.WEAPON);
                if (!CValiableDataMgr.IsValidContainerID(containerID))
                {
                    // No weapon: the face still is shown and the rank icon hidden.
                    CSingleton<CUICharaStlManager>.Instance.SetupTexture( stl, CUICharaStlManager.CALL_TYPE.FACE_358x872, index);
					objBack.SetActive(true);
					objRank.SetActive(false);
                }
                else
                {
					CContainerData container = CGameData.GetContainerData(containerID);
					CFixedItemData cardData = CGameData.GetFixedItemData( container.GetItemID() );

					stl.material.mainTexture = CSkillCardLoader.GetTexture( cardData.skill, SKILL_CARD_TEXTURE.FIGURE_COLOR );
					Texture maskTex = CSkillCardLoader.GetTexture( cardData.skill, SKILL_CARD_TEXTURE.FIGURE_ALPHA );
					stl.material.SetTexture("_MaskTex",maskTex);
					int cutX = 0;
					int cutY = 0;
                    int skill = cardData.skill;
                    if (CGameData.IsSkillIDValid(skill))
                    {
                        CFixedSkillData skilldata = CGameData.GetFixedSkillData(skill);
                        if (skilldata != null)
                        {
                            cutX = skilldata.GetCutOutX();
                            cutY = skilldata.GetCutOutY();
                        }
                    }
					// Zero cut values fall back to 337 and 190. A nonzero cutY counts from the
					// top, so 1024 - (cutY + 864) turns it into an offset from the bottom of the
					// 1024 texture; e.g. cutY 100 gives 60.
					float drawOffsetX = ( cutX == 0 ) ? 337 : cutX;
					float drawOffsetY = ( cutY == 0 ) ? 190 : (1024-(cutY+864));

					// Shows a 350 by 864 window of the 1024 square card texture, expressed as UV
					// fractions.
					stl.uvRect = new Rect( drawOffsetX/1024.0f, drawOffsetY/1024.0f, 350.0f/1024.0f, 864.0f/1024.0f );
					objBack.SetActive(true);
					objRank.SetActive(true);
					objRank.GetComponent<UISprite>().spriteName = "02_icon_rank_" + ((cardData.rank < rank2spr.Length ) ? rank2spr[cardData.rank] : "c");
                }
            }
            else
            {
                objBack.SetActive(false);
				objRank.SetActive(false);
            }
        }

		// Rebuilds the banner ID list exactly as Create did, so itemList positions match the
		// buttons made there.
		int iNum = 0;
		int num	= CGameData.GetFixedBannerDataNum();
		int[] iID = new int[num];
		for( int lp=0; lp<CNetMgr.TOP_BANNER.Count;lp++){
			if(iNum >= num)
			{
				Global.Warn();
				continue;
			}
			else
			{
				int id = CNetMgr.TOP_BANNER[lp];
				iID[iNum] = id;
				iNum++;
			}
			
		}
		//リミテッドガチャとか
		for( int lp=0; lp<num; lp++ ){
			if(iNum >= num)
			{
				Global.Warn();
				continue;
			}
			
			CFixedBannerData data	= CGameData.GetFixedBannerData( lp );
			if( data == null ){
				Global.Warn();
				continue;
			}
			if(data.linkCategory == CFixedBannerData.LINK_CATEGORY.LIMITED_SHOP)
			{
				int no		= data.LinkNo;
				if(!CGameData.IsPurchaseLimitedIDValid( no )) {
					Global.Warn();
					continue;
				}
				else
				{
					if(((CNetMgr.LIMITED_SHOP_FLAG >> no) & 1) == 0)
					{
						continue;
					}
				}
				iID[iNum] = lp;
				iNum++;
			}
		}
		if(CGameData.GetEventData().GetValue( DefsConst.EVENT_VALUE_TUTORIAL_ID) < 240)
		{
			iNum = 0;
		}
		if(iNum > 0)
		{
			int childIndex = 0;
			// Walks the same wrapped order as Create: child 0 gets entry iNum - 1 and the last
			// child gets entry 0.
			for(int lp = -1;lp<=iNum;lp++){
				
				int i = (lp+iNum) % iNum;


				CUIStlButtonController	button	= itemList[childIndex].GetComponent<CUIStlButtonController>();

				int stageNum = iID[i];
				button.SetStl(CUIBannerStlLoader.GetTexture(stageNum));
				childIndex++;
			}
			
		}

		// The friend-order slide starts only now, after the textures are set.
		isFriendOrderAnim = isFriendOrderAnimFlag;
    }

    public void UpdateEditBtnBatch()
    {
        CUIMenuButtonController menuEdit = uiPartsList[(int)PARTS.BTN_EDIT].GetComponent<CUIMenuButtonController>();
        if (IsEnableEdit())
        {
            // The extra badge follows mix availability. It moves to 130, 50 while a subjugate
            // request message is shown and back to 100, 100 otherwise.
            menuEdit.SetBatchEx(CGameData.IsAchievableEnableMixCustomerAvailableData());

            if (SubjugateRequestUtility.IsSubjugateRequest() || SubjugateRequestUtility.IsSubjugateRequestResult())
            {
                menuEdit.SetBatchExPosition(130, 50);
            }
            else
            {
                menuEdit.SetBatchExPosition(100, 100);
            }

        }
        else
        {
            menuEdit.SetBatchEx(false);
        }
    }

	public void UpdateQuestBtnBatch()
	{
		CUIMenuButtonController menuQuest = uiPartsList[(int)PARTS.BTN_QUEST].GetComponent<CUIMenuButtonController>();
		if(IsEnableEdit())
		{
	 		// The badge is only ever turned on here, when any top banner links to a guerrilla
	 		// quest. Each pass also shifts its position while LP saving or EXP boost time remains.
	 		for( int lp=0; lp<CNetMgr.TOP_BANNER.Count;lp++){
				int id = CNetMgr.TOP_BANNER[lp];
				CFixedBannerData bannerData	= CGameData.GetFixedBannerData( id );
				if( bannerData == null ){
					Global.Warn();
					continue;
				}
				if( bannerData.linkCategory == CFixedBannerData.LINK_CATEGORY.GUERRILLA_QUEST)
				{
					menuQuest.SetBatchEx(true);
				}
				if(CGameData.GetLPSavingTimeRemain().TotalMilliseconds > 0 || CGameData.GetExpBoostTimeRemain().TotalMilliseconds > 0)
				{
					menuQuest.SetBatchExPosition(130, 50);
				}
				else
				{
					menuQuest.SetBatchExPosition(100, 100);
				}
			}
		}
		else
		{
			menuQuest.SetBatchEx(false);
		}
	}

	public void	UpdateTimeProfit(){
        GameObject objProfit = uiPartsList[(int)PARTS.MM_MAIN].transform.Find("TimeProfit").gameObject;

        // One negative tick, so with no boost selected remain.Ticks is not positive and the label
        // hides.
        System.TimeSpan remain = new System.TimeSpan(-1);
		if (eProfit == PROFIT.EXP_BOOST)
        {
            remain = CGameData.GetExpBoostTimeRemain();
            int expBoost = CGameData.GetExpBoostValue();
            if(expBoost == 0)
            {
                expBoost = CGameData.GetFixedParameterData(CFixedParameterData.ID.EXP_BOOST_RATE).intValue;
            }
            // Integer division: 200 shows 2 倍 and 150 shows 1 倍.
            int boost = expBoost / 100;
            objProfit.transform.Find("LblProfit").GetComponent<UILabel>().text = "経験値 " + boost + " 倍";
        }
        else if (eProfit == PROFIT.LP_SAVING)
        {
            remain = CGameData.GetLPSavingTimeRemain();

            int lpSaving = CGameData.GetLPSavingValue();

            if(lpSaving == 0)
            {
                lpSaving = CGameData.GetFixedParameterData(CFixedParameterData.ID.LP_SAVING_RATE).intValue;
            }
            // Integer division: 50 shows 1/2 and 30 shows 1/3.
            int save = 100 / lpSaving;
            objProfit.transform.Find("LblProfit").GetComponent<UILabel>().text = "消費LP 1/" + save;
        }
        else if (eProfit == PROFIT.ITEM_QUALITY_BOOST)
        {
            remain = CGameData.GetItemQualityBoostTimeRemain();
            objProfit.transform.Find("LblProfit").GetComponent<UILabel>().text = "品質アップ";
        }

        UILabel lblRemain = objProfit.transform.Find("LblRemain").GetComponent<UILabel>();
        // Only the largest nonzero unit is shown, e.g. 1 day 5 hours gives 残り 1日 and 59 seconds
        // gives 残り 59秒.
        if (remain.Days > 0) lblRemain.text = "残り " + remain.Days + "日";
        else if (remain.Hours > 0) lblRemain.text = "残り " + remain.Hours + "時間";
        else if (remain.Minutes > 0) lblRemain.text = "残り " + remain.Minutes + "分";
        else lblRemain.text = "残り " + remain.Seconds + "秒";

        objProfit.SetActive(eProfit != PROFIT.NUM && remain.Ticks > 0);
	}

	// ================================
	//								  =
	// プライベートメンバ関数		  =
	//								  =
	// ================================

	private void UpdateMain()
	{
		// Runs every frame through the surrogate callback registered in Create.
		UpdateEnableEdit();
		UpdateTimeProfit();
		UpdateSubjugateRequest();
		UpdateFriendOrderAnim();
	}

    private bool IsEnableEdit()
    {
		// Edit unlocks once the quest data for ID 103 has at least a cleared rank.
		return CGameData.GetQuestData( 103 ).GetClearRank() >= DefsFixEnum.E_FIX_DEFS_QUEST_CLEAR_RANK.CLEARED;
    }

	private void UpdateEnableEdit()
	{
		CUIMenuButtonController menu = uiPartsList[(int)PARTS.BTN_EDIT].GetComponent<CUIMenuButtonController>();
        bool enableEdit = IsEnableEdit();
        menu.SetState((enableEdit) ? CUIMenuButtonController.STATE.NORMAL : CUIMenuButtonController.STATE.DISABLE);
		menu.SetEnableTouch(enableEdit);
	}

    // いざみん討伐メッセージ更新
    private void UpdateSubjugateRequest()
    {
        GameObject objMsg = uiPartsList[(int)PARTS.MM_MAIN].transform.Find("SubjugateRequest").gameObject;
        if (SubjugateRequestUtility.IsSubjugateRequest())
        {
            objMsg.transform.Find("SprBase").GetComponent<UISprite>().spriteName = "02_base_event_open";
            // Widths grow with message length at 40 per character plus 28, with the base 18 wider;
            // e.g. a 5-character message gives a 228 label on a 246 base.
            objMsg.transform.Find("SprBase").GetComponent<UISprite>().width = CMessageManager.GetMessage(MSG_ID.SYSTEM_HOLD_EVENT, FONT_COLOR.NONE, true).Length * 40 + 28 + 18;
            objMsg.transform.Find("LblName").GetComponent<UILabel>().text = CMessageManager.GetMessage(MSG_ID.SYSTEM_HOLD_EVENT, FONT_COLOR.NONE, true);
            objMsg.transform.Find("LblName").GetComponent<UILabel>().width = CMessageManager.GetMessage(MSG_ID.SYSTEM_HOLD_EVENT, FONT_COLOR.NONE, true).Length * 40 + 28;
            objMsg.SetActive(true);
        }
        else if (SubjugateRequestUtility.IsSubjugateRequestResult())
        {
            objMsg.transform.Find("SprBase").GetComponent<UISprite>().spriteName = "02_base_event_close";
            objMsg.transform.Find("SprBase").GetComponent<UISprite>().width = CMessageManager.GetMessage(MSG_ID.SYSTEM_HOLD_EVENT_RESULT, FONT_COLOR.NONE, true).Length * 40 + 28 + 18;
            objMsg.transform.Find("LblName").GetComponent<UILabel>().text = CMessageManager.GetMessage(MSG_ID.SYSTEM_HOLD_EVENT_RESULT, FONT_COLOR.NONE, true);
            objMsg.transform.Find("LblName").GetComponent<UILabel>().width = CMessageManager.GetMessage(MSG_ID.SYSTEM_HOLD_EVENT_RESULT, FONT_COLOR.NONE, true).Length * 40 + 28;
            objMsg.SetActive(true);
        }
        else
            objMsg.SetActive(false);
    }

	private void UpdateFriendOrderAnim()
	{
		float mag = Global.MagnificationToStandardClamp();
		float sizeX = Global.ScreenSize.x * mag;
		float centerX = sizeX * 0.5f;

		float posYAdd = 0.0f;
		if(isFriendOrderAnim)
		{
			timeFriendOrderAnim -= Time.deltaTime;
			if(timeFriendOrderAnim <= 0)
			{
				timeFriendOrderAnim = 0;
				isFriendOrderAnim = false;
			}
			// The offset goes from -124 to 0 as the timer runs out, e.g. 0.25 s left gives -62, so
			// the button slides up to FRIEND_ORDER_POSY over half a second.
			posYAdd = FRIEND_ORDER_MOVEY * (timeFriendOrderAnim / FRIEND_ORDER_ANIM_TIME);
		}
		CUIMenuButtonController menu = uiPartsList[(int)PARTS.BTN_FRIEND_ORDER].GetComponent<CUIMenuButtonController>();
		menu.SetPosition(centerX-80, FRIEND_ORDER_POSY + posYAdd);
	}

	public static bool isFriendOrderBtn()
	{
		if(CGameData.GetEventData().GetValue( DefsConst.EVENT_VALUE_TUTORIAL_ID ) < 240)
		{
			return false;
		}
		bool bRet = false;
		// Any entry with the FRIEND flag sets bRet. The return only leaves that lambda call, so
		// the scan goes on, but the result stays true.
		CValiableDataMgr.FRIEND.LIST.ForEach((date)=>
		                                     {
			if(date.GetState( CFriendData.E_STATUS_FLAG.FRIEND))
			{
				bRet = true;
				return;
			}
		                                     });
		return bRet;
	}

	// ================================
	//								  =
	// 定数							  =
	//								  =
	// ================================
	public enum COMMAND{
		/// <summary>
		/// QUEST, EDIT and BANNER are 0, 1 and 2; banners use BANNER plus their ID, and the fixed
		/// parts use negative values.
		/// </summary>
		QUEST		= 0,
		EDIT,
		BANNER,
		STILL_0		= -10,
		STILL_1		= -11,
		STILL_2		= -12,
		FRIEND_ORDER= -100,
	};

	// バブルUIパーツの定数
	enum PARTS{
		/// <summary>
		/// Indices into uiPartsList.
		/// </summary>
		BANNER_LIST		= 0,
		MM_MAIN,
		BTN_QUEST,
		BTN_EDIT,
		BTN_FRIEND_ORDER,
	};
}
