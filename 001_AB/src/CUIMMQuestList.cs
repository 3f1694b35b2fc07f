/*
 * Builds and runs a vertical quest list for one area, where each row shows a quest's name, LP
 * cost, difficulty, stars and markers, and lets the player flip the whole list between normal and
 * reverse mode. Create filters the quest table into row objects and hands them to the base list.
 * It then calls UpdateList, which rewrites each row for the current mode. Create also registers
 * UpdateAnim for per-frame arrow and sparkle animation, and touch handlers for the swipe that
 * toggles the mode. If monster textures are still downloading, Update keeps the parts hidden until
 * the loader finishes and then refreshes the rows. Clicking a row runs ExecuteCheck, which checks
 * the quest's rank, LP and container space before it reports CHECK_OK.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The base panel supplies uiPartsList, itemList, surrogate, uiParts, callbackOnClickFunc and the
/// Create(Description) overload used to lay out the rows.
/// </summary>
public class CUIMMQuestList : CUIListRootV_Panel
{
	//選択結果
	public enum COMMAND{
		/// <summary>
		/// A row click sends its quest ID, so any value of zero or more reaching OnClick is treated
		/// as a quest ID, not as this member.
		/// </summary>
		SELECT_QUEST = 0,
		RETURN = -1,
		CHECK_OK = -2,
		NONE_SELECT = -10,
		CHANGE = -20,
		
		/// <summary>
		/// The dialog members reuse the values 0, 1 and 2, so DIALOG_OK, LP_CANCEL, ITEM_CANCEL,
		/// EQUIPCOST_NO and SELECT_QUEST are equal, and each dialog only tells its own buttons
		/// apart.
		/// </summary>
		DIALOG_OK = 0,
		
		LP_CANCEL = 0,
		LP_RECOVER = 1,
		
		ITEM_CANCEL = 0,
		ITEM_MIX = 1,
		ITEM_ADD = 2,
		
		EQUIPCOST_NO = 0,
		EQUIPCOST_YES = 1,
	};
	private enum DAY_DIFF
	{
		BEGIN = 0,
		MIDDLE = 1,
		UPPER = 2,
		ULTRA = 3,
		/// <summary>
		/// NUM evaluates to 4, the same length as dayDiff and daySelect.
		/// </summary>
		NUM,
	}
	private enum PARTS
	{
		/// <summary>
		/// Indices into the base's uiPartsList.
		/// </summary>
		LIST = 0,
		INFO = 1,
		BTN_CHANGE = 2,
	}
	
	/// <summary>
	/// Fluent options for Create, and each setter returns the same instance so calls can be
	/// chained; an areaId of -1 turns off the area filter in the row loops.
	/// </summary>
	public class Description
	{
		public float	initScrollbarValue;
		public int		areaId = -1;
		public bool		isForceReverse;
		public bool		initReverse;
		
		public Description()
		{
		}
		
		public CUIMMQuestList.Description AreaId(int id)
		{
			areaId = id;
			return this;
		}
		
		public CUIMMQuestList.Description InitScrollbarValue(float f)
		{
			initScrollbarValue = f;
			return this;
		}
		
		public CUIMMQuestList.Description ForceReverse(bool reverce)
		{
			// The flag is set to true whatever the argument is, and the argument only picks the
			// forced starting mode.
			isForceReverse = true;
			initReverse = reverce;
			return this;
		}
	}
	
	private bool		characterLoaded = false;
	private UITexture	uiCharacterTexture;
	private bool		monsterLoaded = false;
	
	/// <summary>
	/// Four difficulty values read from fixed parameter entries 24 to 27 when the instance is
	/// built; in day areas, row slot N only accepts a quest whose _difficulty equals dayDiff[N].
	/// </summary>
	private int[] dayDiff = new []{
		CGameData.GetFixedParameterData(24).intValue,
		CGameData.GetFixedParameterData(25).intValue,
		CGameData.GetFixedParameterData(26).intValue,
		CGameData.GetFixedParameterData(27).intValue,
	};
	/// <summary>
	/// Marks which of the four day slots already hold a row; nothing in this class clears it again.
	/// </summary>
	private bool[] daySelect = new bool[4];
	private int areaId = -1;
	private CUIUtl.CUIMsgDialogOK		msgDialogOK = new CUIUtl.CUIMsgDialogOK();
	private CUIUtl.CUIMsgDialogYesNo	msgDialogYesNo = new CUIUtl.CUIMsgDialogYesNo();
	private CUIUtl.CUIMsgDialog3		msgDialog3 = new CUIUtl.CUIMsgDialog3();
	
	/// <summary>
	/// Row class icon suffix indexed by the quest's condition value, so that value must lie between
	/// 0 and 8; boss rows ignore this table and use suffix 0.
	/// </summary>
	private static readonly int[] clearToSprname = 
	{
		1,
		2,
		3,
		3,
		4,
		5,
		6,
		7,
		8,
	};
	/// <summary>
	/// Static, so the mode is shared by all instances and carries over to the next time the list
	/// opens unless Create forces or clears it.
	/// </summary>
	private static bool isReverse = false;
	
	//アニメーションパーツ
	protected GameObject		goSprLeft;
	protected GameObject		goSprRight;
	
	protected bool				bSwipeStart = false;
	protected CTouchEvent		touch = null;
	protected Vector2			swipeMove = Vector2.zero;
	protected UIRoot			root;
	/// <summary>
	/// The list's area in centered UI units, filled in by Create; touchBegan starts a swipe only
	/// inside it.
	/// </summary>
	protected Rect				rectOutline = new Rect();
	/// <summary>
	/// Seconds since the last touch began, advanced by UpdateAnim; touchEnded uses it to accept
	/// only quick swipes.
	/// </summary>
	protected float				swipeTime;
	/// <summary>
	/// Arrow offset slope: rate rises at 40 units per second for half the cycle and then falls, so
	/// the offset peaks at 20.
	/// </summary>
	private const float			NUM_ARROW_ANIM_MOVE = 40.0f;
	private const float			TIME_ARROW_ANIM_CNT = 1.0f;
	/// <summary>
	/// Half of the one-second arrow cycle; it also serves as the 0.5 s limit for a swipe.
	/// </summary>
	private const float			TIME_ARROW_ANIM_CNT_H = 0.5f;
	
	//アニメ用のカウンタ（update中はこいつらを参照すること
	private int animCntNew;
	/// <summary>
	/// Frame counters that wrap at 60; animCntStar1 starts 20 frames ahead, so odd rows sparkle out
	/// of step with even rows.
	/// </summary>
	private int animCntStar0;
	private int animCntStar1 = 20;
	private float arrowAnimCntTime;

	#region CUIListRootV_Panel
	/// <summary>
	/// Non-negative IDs are quest IDs from rows; CHANGE flips the static mode and rewrites the
	/// existing rows without rebuilding them; any other negative ID does nothing.
	/// </summary>
	public override void OnClick(int userId)
	{
		if( userId >= 0 ){
			ExecuteCheck(userId);
		}
		else
		if( userId == (int)COMMAND.CHANGE ){
			isReverse = !isReverse;
			UpdateList(false);
		}
	}
	/// <summary>
	/// Caches the two arrow sprites from the INFO part; UpdateArrowAnim moves them every frame, so
	/// this must run before the first UpdateAnim.
	/// </summary>
	override public void InitSub()
	{
		base.InitSub();
		
		GameObject partsInfo = uiPartsList[(int)PARTS.INFO];
		goSprLeft = partsInfo.transform.FindChild("SprLeft").gameObject;
		goSprRight = partsInfo.transform.FindChild("SprRight").gameObject;
	}
	override public void ExecuteAnimIn()
	{
		base.ExecuteAnimIn();
	}
	override public void ExecuteAnimOut()
	{
		base.ExecuteAnimOut();
	}
	#endregion
	
	public void Create(Description description)
	{
		// Kept for later calls from CreateAfterLoad, ExecuteCheck, Update, UpdateList and the
		// swipe and arrow code.
		areaId = description.areaId;
		//裏指定の場合は強制的に変更する
		if(description.isForceReverse)
		{
			// A forced mode overrides the value carried over in the static flag.
			isReverse = description.initReverse;
		}
	
		//エピソードカテゴリにあわせて変更
		CFixedAreaData fixedAreaData = CGameData.GetFixedAreaData(areaId);
		// Stays true only if every added row has a clear rank of 3 or more; with no rows it stays
		// true and the after-text is shown.
		bool newCharaEveryClear = true;
		bool isDay = fixedAreaData.IsEpisodeCategoryDay();
		bool isSpecial = fixedAreaData.IsEpisodeCategorySpecial();
		int dayCount = 0;
		
		//裏は通常クエストがないので強制的にoffにする
		if(   CUIMapController.isHardArea(areaId) == false
		   )
		{
			// Runs after the forced mode, so any area that isn't a hard area always opens in
			// normal mode, even when reverse was forced.
			isReverse = false;
		}
		
		//サーバー側でダウンロードしているモンスターアイコンの確認
		monsterLoaded = true;
		
		// Quest IDs start at 1, so table entry 0 never becomes a row.
		GameObject prefab = CSingleton<CPrefabManager>.Instance.GetPrefab( "UI/QuestListItem" ) as GameObject;
		List<GameObject> itemList = new List<GameObject>();
		for( int i = 1; i < CGameData.GetFixedQuestDataNum(); ++i ){
			CFixedQuestData fixedQuestData = CGameData.GetFixedQuestData(i  );
			CQuestData questData = CGameData.GetQuestData(i);
			if( fixedQuestData.areaID != areaId && areaId != -1 ){
				continue;
			}
			
			// Reply quests take their rank and sub-quest clears from the reply data, and others
			// take them from the normal data.
			bool isReplyQuest = questData.IsReplyQuest();
			int clearRank = (int)(isReplyQuest? questData.GetReplyClearRank():questData.GetClearRank());
			
			//表でbossの次のクエストならskip
			if(IsBossNextQuest(i)){
				// A quest that some other quest names as its nextQuestID never gets its own row;
				// this check scans the whole quest table once for each quest.
				continue;
			}
			
			//day判定
			if(isDay)
			{
				//ノーマル・ハード・ナイトメア・エクセレントならskip
				if(   dayCount >= 4
				   || daySelect[dayCount] == true
				   || fixedQuestData._difficulty != dayDiff[dayCount]
				   )
				{
					continue;
				}
				else
				{
					// Slots fill in quest-ID order and must match dayDiff in order; for example,
					// if the first quest of this area has dayDiff[1]'s difficulty, it is skipped
					// because slot 0 still waits for dayDiff[0]. After four rows every further
					// quest is skipped.
					daySelect[dayCount] = true;
					++dayCount;
				}
			}
			
			GameObject item = CSingleton<CInstanceManager>.Instance.Instantiate(prefab) as GameObject;
			
			// These raw thresholds (0 locked, 3 or more lit, 1 new) drive this first build;
			// UpdateList then rewrites the stars and the new mark using the named clear ranks for
			// the current mode.
			bool clearRankflag = (clearRank == 0);					//クリアランクフラグ
			bool interfaceActiveFlag = clearRank >= 3;				//インターフェイスフラグ
			bool newMarkActiveFlag = clearRank == 1 && !isDay;		//NEWマークフラグ
	                                                                                   
			// メインクエストを攻略するとレスポンスに isReverse が入っているので、
			bool isMainQuestClearFlag = isReplyQuest? questData.IsReplySubQuestCleared(0, isReverse) : questData.IsSubQuestCleared(0      , isReverse);
			// The sub stars are shifted by one: SprSubClearN is gated by arraySubCondition[N] but
			// lit from cleared index N, so SprSubClear0 shows the main quest's cleared state.
			bool isSubQuest1ClearFlag = isReplyQuest? questData.IsReplySubQuestCleared(1, isReverse) : questData.IsSubQuestCleared(1      , isReverse);
			bool isSubQuest2ClearFlag = isReplyQuest? questData.IsReplySubQuestCleared(2, isReverse) : questData.IsSubQuestCleared(2      , isReverse);
			
			// Day areas show no stars at all.
			bool mainQuestActiveFlag = !isDay;
			bool subQuest1ActiveFlag = fixedQuestData.arraySubCondition[0] != 0 && !isDay;
			bool subQuest2ActiveFlag = fixedQuestData.arraySubCondition[1] != 0 && !isDay;
			bool subQuest3ActiveFlag = fixedQuestData.arraySubCondition[2] != 0 && !isDay;
			
			// 「なし」の設定がリバースに存在しないので例外
			if( isSpecial && isReverse && fixedQuestData.GetClearRewardValue(1, isReverse) == 0 ) subQuest1ActiveFlag = false;
			if( isSpecial && isReverse && fixedQuestData.GetClearRewardValue(2, isReverse) == 0 ) subQuest2ActiveFlag = false;
			if( isSpecial && isReverse && fixedQuestData.GetClearRewardValue(3, isReverse) == 0 ) subQuest3ActiveFlag = false;
			
			item.transform.FindChild("SprBG").GetComponent<UISprite>().spriteName = "90_btn_list_" + (clearRankflag ? 3 : 0);// Bgにマーキングを埋め込んでおく
			
			// The quest ID stored as the row's userId is both what OnClick receives and what
			// UpdateList reads back to find the row's quest.
			item.GetComponent<CUIButtonClickAnimation>().SetPartsUserId( CUIManager.UI_PARTS_ID.MM_QUEST_LIST, i );
			item.transform.FindChild("LblQuestName").GetComponent<UILabel>().text = fixedQuestData.name;
			int lp = fixedQuestData.GetLPCostAdjusted(isReverse);
			item.transform.FindChild("LblLPNum").GetComponent<UILabel>().text = lp.ToString();
			
			//クエストを表に戻していってラスボスなら動的レベルじゃない
			if(!fixedQuestData.IsAdjustQuestLevel())
			{
				// Difficulty is shown 1-based and only for quests without an adjusted level; for
				// the others the label keeps whatever text the prefab has.
				int difficulty = 1 + fixedQuestData.GetDifficulty(isReverse);
				item.transform.FindChild("LblDifficultyNum").GetComponent<UILabel>().text =difficulty.ToString();
			}
			
			GameObject clear = item.transform.FindChild("SprClear").gameObject;
			if( mainQuestActiveFlag )
				clear.GetComponent<UISprite>().spriteName = interfaceActiveFlag ? "03_icon_star_on" : "03_icon_star_off";
			else
				clear.SetActive(false);
			
			GameObject subClear0 = item.transform.FindChild("SprSubClear0").gameObject;
			if(   subQuest1ActiveFlag
			   )
			{
				subClear0.GetComponent<UISprite>().spriteName = isMainQuestClearFlag ? "03_icon_star_s_on" : "03_icon_star_s_off";
			}
			else
			{
				subClear0.SetActive(false);
			}
			
			GameObject subClear1 = item.transform.FindChild("SprSubClear1").gameObject;
			if(   subQuest2ActiveFlag
			   )
			{
				subClear1.GetComponent<UISprite>().spriteName = isSubQuest1ClearFlag ? "03_icon_star_s_on" : "03_icon_star_s_off";
			}
			else
			{
				subClear1.SetActive(false);
			}
			
			GameObject subClear2 = item.transform.FindChild("SprSubClear2").gameObject;
			if(   subQuest3ActiveFlag
			   )
			{
				subClear2.GetComponent<UISprite>().spriteName = isSubQuest2ClearFlag ? "03_icon_star_s_on" : "03_icon_star_s_off";
			}
			else
			{
				subClear2.SetActive(false);
			}
			
			UISprite clearSpr = item.transform.FindChild("SprIcon").GetComponent<UISprite>();
			// Boss rows use class icon 0, and other rows map their condition through
			// clearToSprname.
			clearSpr.spriteName = "03_icon_quest_class_" + (IsBossQuest(fixedQuestData) ? 0 : clearToSprname[(int)fixedQuestData.condition]);//0=ボス
			
			item.transform.FindChild("SprNew").gameObject.SetActive( newMarkActiveFlag );
			
			//(表だけ)新キャラorお客(配達&ギルド紹介)回収フラグ
			int compID = GetCategoryMarkerID( i );
			// Marker 1 (character unlock) and 3 (customer unlock) are shown; 2 (neither) and -1
			// (reverse mode) hide the category sprite.
			if( compID == 1 || compID == 3 ){
				item.transform.FindChild("SprCategory").GetComponent<UISprite>().spriteName = "03_mrk_kue_category_" + compID;	//新キャラ解放:1解放
			}else{
				item.transform.FindChild("SprCategory").gameObject.SetActive(false);	//新キャラ解放:2解放
			}
			
			int charaLimit = fixedQuestData.GetCharacterLimit(0);//限定クエスト申請
			// The limit icon is shown when character limit slot 0 holds anything other than NONE.
			item.transform.FindChild("SprLimit").gameObject.SetActive((charaLimit != (int)DefsFixEnum.E_FIX_DEFS_PERSON_ID.NONE));//限定クエスト申請
			
			// Locked rows are greyed, lose their LP and difficulty labels and show an unlock hint
			// instead; UpdateList never redoes this part.
			if( clearRankflag )
			{
				clear.GetComponent<UISprite>().color = Color.gray;
				subClear0.GetComponent<UISprite>().color = Color.gray;
				subClear1.GetComponent<UISprite>().color = Color.gray;
				subClear2.GetComponent<UISprite>().color = Color.gray;
				item.transform.FindChild("SprIconBase").GetComponent<UISprite>().color = Color.gray;
				clearSpr.color = Color.gray;
				item.transform.FindChild("LblLP").gameObject.SetActive(false);
				item.transform.FindChild("LblDifficulty").gameObject.SetActive(false);
				item.transform.FindChild("LblLPNum").gameObject.SetActive(false);
				item.transform.FindChild("LblDifficultyNum").gameObject.SetActive(false);
				item.transform.FindChild("LblUnlock").gameObject.SetActive(true);
				item.transform.FindChild("LblUnlock").GetComponent<UILabel>().text = GetUnlockString(i);
			}
			
			// Equipment kind icons appear only when fixed parameter 86 is 1 and the area allows
			// color charge; bit j of the flag lights icon slot j-1, so with a flag of 6 (bits 1
			// and 2), slots 0 and 1 show their kinds and later slots show the NONE icon. Bit 0 is
			// never read.
			if(    CGameData.GetFixedParameterData(86).intValue == 1//SaleV112
				&& fixedAreaData.IsColorChargeValid())
			{
				int equipmentKindFlag = CGameData.GetEquipmentKindFlag(i);
				for(int j=1;j<(int)CGameData.COLOR_CHARGE.NUM;j++)
				{
					GameObject iconKind = item.transform.FindChild("SprEquipKind" + (j-1)).gameObject;
					iconKind.SetActive(true);
					bool flag = ((equipmentKindFlag & (1<<j)) != 0);
					if(flag)
					{
						iconKind.GetComponent<UISprite>().spriteName = CGameData.GetEquipmentKindIconSName((CGameData.COLOR_CHARGE)j);
					}
					else
					{
						iconKind.GetComponent<UISprite>().spriteName = CGameData.GetEquipmentKindIconSName((CGameData.COLOR_CHARGE.NONE));
						if( clearRankflag )
						{
							iconKind.GetComponent<UISprite>().color = Color.gray;
						}
					}
				}
			}
			
			itemList.Add( item );
			
			if( interfaceActiveFlag == false )
				newCharaEveryClear = false;											// クリアランクが満たしていない場合はboolをfalseに更新
			
			//エピソードに出てくるモンスターのアイコンダウンロード
			if(   !clearRankflag
			   && (int)fixedQuestData.condition == 0)
			{
				// Only unlocked rows with condition 0 look up their target monster; a texture that
				// isn't cached is queued, and monsterLoaded=false makes Update wait for the
				// loader.
				int monsterID = fixedQuestData.conditionTargetID;
				CFixedMonsterData fixedMonsterData = CGameData.GetFixedMonsterData(monsterID);
				if(Global.Assert(fixedMonsterData != null))
				{
					if(CUIMonsterStlLLoader.GetTexture(fixedMonsterData.modelID) == null)
					{
						monsterLoaded = false;
						CUIMonsterStlLLoader.Add(fixedMonsterData.modelID);
					}
				}
			}
		}
		// A single-column list with a fixed position and size that restores the caller's scrollbar
		// value.
		CUIListRootV_Panel.Description	partsList = new CUIListRootV_Panel.Description(itemList).Position(0,-203).Size(1070,870).ItemPadding(0,0).MaxPerLine(1).InitScrollbarValue(description.initScrollbarValue);
		// When returning from the shop the list appears without its entry animation.
		if( CSceneManager.Instance.prevScene == CSceneManager.SCENE.MM_SHOP )	// ショップからの復帰時（現在プレハブで初期値がNORMALであるため）
		{
			partsList.AnimIn(UI.ANIM_IN.NONE);
		}
		// The base now owns the rows; UpdateList and UpdateAnimList walk the base's itemList, not
		// the local list above.
		Create( partsList );
		
		// Cleared so that CreateAfterLoad sets the face texture once for this build.
		characterLoaded = false;
		
		//テキストの作成
		string message = newCharaEveryClear ? fixedAreaData.explanationAfter : fixedAreaData.explanation;
		
		GameObject partsInfo = uiPartsList[(int)PARTS.INFO];
		partsInfo.transform.SetLocalPosY( 198 );
		
		GameObject go_StlChara = partsInfo.transform.FindChild("StlChara").gameObject;
		uiCharacterTexture = go_StlChara.GetComponent<UITexture>();
		
		GameObject go_LblSpeak = partsInfo.transform.FindChild("LblSpeak").gameObject;
		go_LblSpeak.GetComponent<UILabel>().text = message;
		
		UIAtlas atlas = CSingleton<CUIAtlasManager>.Instance.GetAtlas("UI/Atlas/MainMenu/atlasMMQuest");
		GameObject go_BtnChange = uiPartsList[(int)PARTS.BTN_CHANGE];
		CUIMenuButtonController buttonController = go_BtnChange.GetComponent<CUIMenuButtonController>();
		// The toggle button sends CHANGE through OnClick, just as a swipe does.
		buttonController.SetPosition( 430, 823 );
		buttonController.SetSize( 222, 159 );
		buttonController.SetPartsUserId( CUIManager.UI_PARTS_ID.MM_QUEST_LIST, (int)COMMAND.CHANGE );
		buttonController.AdjustDepthWidget(30);
		buttonController.SetActiveBaseSprite(true);
		buttonController.SetBaseSprite( atlas, isReverse ? "03_btn_chngquest_b_0" : "03_btn_chngquest_a_0", UISprite.Type.Simple);
		buttonController.SetBatchNum(0);
		buttonController.SetBatchEx(false);
		//裏クエストの場合は表示する
		buttonController.SetActive(CUIMapController.isHardArea(areaId));
		// Rewrites every row for the current mode right after building, so the mode-dependent
		// parts always come from UpdateList.
		UpdateList(isDay);
		
		
		// 更新処理を追加
		surrogate.callbackUpdateFunc += UpdateAnim;
		
		touch = uiParts.AddComponent<CTouchEvent>();
		touch.touchBeganFunction = touchBegan;
		touch.touchEndedFunction = touchEnded;
		
		// pixelSizeAdjustment from this root scales screen pixels into UI units for the swipe
		// checks.
		root = GameObject.Find("UI Root (2D)").GetComponent<UIRoot>();
		
		// If scr holds the position (0,-203) and size (1070,870) given above, the rectangle spans
		// x from -535 to 535 and y from -638 to 232.
		rectOutline.xMin = partsList.scr.pos.x - partsList.scr.size.x / 2.0f;
		rectOutline.xMax = partsList.scr.pos.x + partsList.scr.size.x / 2.0f;
		rectOutline.yMin = partsList.scr.pos.y - partsList.scr.size.y / 2.0f;
		rectOutline.yMax = partsList.scr.pos.y + partsList.scr.size.y / 2.0f;
		SelfClassSetupAnimationIn(typeof(CUIMMQuestList));
		
		//エピソードロード中はUI_SWIPEを殺してから表示する
		if(   monsterLoaded == false
		   )
		{
			// While monster textures load, the loading overlay is shown and every part is hidden;
			// Update reverses both once the loader finishes.
			CUIRoot2DTop.Instance.GetUILoading().SetActive(true);
			CUIRoot2DTop.Instance.GetUILoading().SetType(CUILoadingController.TYPE.LOADING);
			foreach( GameObject parts in uiPartsList )
			{
				if( parts != null
				   )
				{
					parts.gameObject.SetActive( false );
				}
			}
		}
	}
	
	public void CreateAfterLoad()
	{
		// Runs at most once per Create, since Create clears the flag and this method sets it.
		if(characterLoaded)
		{
			return;
		}
		CFixedAreaData fixedAreaData = CGameData.GetFixedAreaData(areaId);
		//キャラクターアイコン
		int characterID = fixedAreaData.characterID;
		//主人公orヒロインはセーブデータ参照
		if(   characterID == (int)DefsFixEnum.E_FIX_DEFS_PERSON_ID.HOM
		   || characterID == (int)DefsFixEnum.E_FIX_DEFS_PERSON_ID.DUMMY_1
		   )
		{
			// For the hero and heroine IDs the saved sex decides: 0 gives HOM, FEMALE gives
			// DUMMY_1, and any other value warns and keeps the table's ID.
			if(CGameData.GetEventData().GetHomSex() == 0)
			{
				characterID = (int)DefsFixEnum.E_FIX_DEFS_PERSON_ID.HOM;
			}
			else if(CGameData.GetEventData().GetHomSex() == DefsFixEnum.E_FIX_DEFS_SEX.FEMALE)
			{
				characterID = (int)DefsFixEnum.E_FIX_DEFS_PERSON_ID.DUMMY_1;
			}
			else Global.Warn();
		}
		CSingleton<CUICharaStlManager>.Instance.SetupTexture(uiCharacterTexture, CUICharaStlManager.CALL_TYPE.FACE_352x334, characterID);
		characterLoaded = true;
	}
	
	void ExecuteCheck( int questID )
	{
		CFixedQuestData fixedQuestData = CGameData.GetFixedQuestData( questID );
		if( fixedQuestData == null ){
			Global.Assert(false);
			return;
		}
		// A LOCKED rank in either the normal or the reply data blocks the quest without any
		// dialog.
		if( (int)CGameData.GetQuestData(questID).GetClearRank() == (int)DefsFixEnum.E_FIX_DEFS_QUEST_CLEAR_RANK.LOCKED )
			return;
		if( (int)CGameData.GetQuestData(questID).GetReplyClearRank() == (int)DefsFixEnum.E_FIX_DEFS_QUEST_CLEAR_RANK.LOCKED )
			return;
		
		int lpCost = fixedQuestData.GetLPCostAdjusted(isReverse);
		int maxLP = CGameData.GetMaxLP();
		
		// LP上限オーバーチェック
		//ユーザLPが最大LP以上の場合,クエスト開始不可
		if( maxLP < lpCost ){
			msgDialogOK.OpenDialog(
				CMessageManager.GetMessage((MSG_ID.MENU_MAXLPNOTENOUGH), FONT_COLOR.NONE, true), 
				CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL, (int)COMMAND.ITEM_CANCEL, 
				delegate(int userID) { 
					msgDialogOK.CloseDialog(); 
				} );
			return;
		}
		
		// LPチェック
		//ユーザLPが不足なら、回復するかを問うダイアログを表示
		if( CGameData.GetPlayerData().GetLP() < lpCost
		 && lpCost <= maxLP ){
			msgDialogYesNo.OpenDialog(
				CMessageManager.GetMessage( MSG_ID.MENU_LPNOTENOUGH_CH, FONT_COLOR.NONE, true ), 
				CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL, (int)COMMAND.LP_RECOVER, (int)COMMAND.LP_CANCEL,  
				delegate(int userID) { 
					msgDialogYesNo.CloseDialog( delegate() {
						if(userID == (int)COMMAND.LP_RECOVER)
						{
							// The return scene and state are stored before the switch so the shop
							// can send the player back to the quest menu.
							CMainMenuSceneBase.returnState.scene = CSceneManager.SCENE.MM_QUEST;
							CMainMenuSceneBase.returnState.state = 2;
							CSingleton<CMainMenuManager>.Instance.ChangeMainMunuSceneNoEventCheck( CSceneManager.SCENE.MM_SHOP, (int)CMMShopScene.STATE.RECOVER_LP );
						}
					});
				} );
			return;
		}
		
		// アイテム容量がMAXならreturn
		if( CGameData.GetPlayerData().GetContainerCapacity() < CValiableDataMgr.CONTAINER.LIST.Count ){
			msgDialog3.OpenDialogBtn(
				CMessageManager.GetMessage( MSG_ID.MENU_CONTENAFULL_CH, FONT_COLOR.NONE, true ),
				"90_btn_chougou_l_0", "90_btn_kakuchou_0", "90_btn_return_l_0",
				CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL, 
				(int)COMMAND.ITEM_MIX,
				(int)COMMAND.ITEM_ADD,
				(int)COMMAND.ITEM_CANCEL,
				SE_ID.DECIDE, SE_ID.DECIDE, SE_ID.CANCEL01,
				delegate(int userID) {
					msgDialog3.CloseDialog( delegate() {
						// MIX opens the mix scene, ADD opens the shop's expand-container state
						// with the required expansion count, and CANCEL only closes the dialog.
						if(userID == (int)COMMAND.ITEM_MIX)
						{
							CSingleton<CMainMenuManager>.Instance.ChangeMainMunuSceneNoEventCheck( CSceneManager.SCENE.MIX );
						}
						else if(userID != (int)COMMAND.ITEM_CANCEL)
						{
							CMainMenuSceneBase.returnState.scene = CSceneManager.SCENE.MM_QUEST;
							CMainMenuSceneBase.returnState.state = 2;
							CMainMenuSceneBase.returnState.parameter = CGameData.CalculateRequirementExpandContainerCount(0);
							CSingleton<CMainMenuManager>.Instance.ChangeMainMunuSceneNoEventCheck( CSceneManager.SCENE.MM_SHOP, (int)CMMShopScene.STATE.EXPAND_CONTAINER );
						}
					});
				});
			return;
		}
		
		// Stored before the day substitution, so it keeps the ID of the quest that was clicked.
		CMMQuestStartScene.historyActiveQuestID = questID;
		CFixedAreaData fixedAreaData = CGameData.GetFixedAreaData(areaId);
		bool isDay = fixedAreaData.IsEpisodeCategoryDay();
		// The pool always contains the clicked quest, because that quest passed the same area
		// filter when its row was built and has the same difficulty, so the pool is never empty.
		if(isDay)
		{
			//同じ難易度のクエストをランダムに発行
			List<int> questList = new List<int>();
			for( int i = 1; i < CGameData.GetFixedQuestDataNum(); ++i )
			{
				CFixedQuestData fixedQuestDataTmp = CGameData.GetFixedQuestData(i );
				if( fixedQuestDataTmp.areaID != areaId && areaId != -1 )
				{
					continue;
				}
				if(fixedQuestDataTmp._difficulty != fixedQuestData._difficulty)
				{
					continue;
				}
				questList.Add(i);
			}
			
			int rnd = Global.Rand(questList.Count);
			questID = questList[rnd];
		}
		
		// The quest ID and level flag are committed only when a click callback is set; the level
		// flag still comes from the clicked quest, even after a day substitution.
		if( callbackOnClickFunc != null )
		{
			CGameData.SetQuestID( questID );
			CGameData.SetIsAdjustQuestLevel(fixedQuestData.IsAdjustQuestLevel());
			CSingleton<CUIManager>.Instance.CallOnClick( CUIManager.UI_PARTS_ID.MM_QUEST_LIST, (int)COMMAND.CHECK_OK );
		}
	}
	
	/// <summary>
	/// A quest counts as a boss quest when it names a next quest, or when any of its first five
	/// initial monsters is valid and has bossFlag set.
	/// </summary>
	private bool IsBossQuest(CFixedQuestData fixQuestData)
	{
		if( fixQuestData.nextQuestID > 0 )	return true;
		
		for( int i = 0; i < 5; ++i ){
			int id = fixQuestData.arrayInitialMonster[i].id;
			if(!CGameData.IsMonsterIDValid(id)) continue;
			
			CFixedMonsterData	monsterdata = CGameData.GetFixedMonsterData(id);
			if( monsterdata.bossFlag ){
				return true;
			}
		}
		return false;
	}
	
	private bool IsBossNextQuest(int questID)
	{
		// Scans every quest from the last one down to ID 1 and skips null entries.
		for( int i = CGameData.GetFixedQuestDataNum() - 1; i >= 1; --i ){
			CFixedQuestData fixedQuestData = CGameData.GetFixedQuestData(i );
			if( fixedQuestData == null )	continue;
			
			if( fixedQuestData.nextQuestID == questID ){
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// Returns -1 in reverse mode, 1 if a character unlocks on this quest, 3 if a customer does,
	/// and 2 otherwise; characters are checked first, so they take priority.
	/// </summary>
	int GetCategoryMarkerID(int questID)
	{
		// 裏ではカテゴリなしに
		if( isReverse )
			return -1;
		
		//キャラクター解放クエスト
		for( int i=1; i<CGameData.GetFixedCharacterDataNum() ;++i )
		{
			CFixedCharacterData tbl = CGameData.GetFixedCharacterData(i);
			if(Global.Assert(tbl != null))
			{
				if(   tbl.unlockCondition == CGameData.UNLOCK_CONDITION.QUEST 
				   && tbl.unlockConditionTargetValue == questID )
				{
					return 1;
				}
			}
		}
		//お客クエストのチェック
		for( int i=1; i<CGameData.GetFixedCustomerDataNum() ;i++ )
		{
			CFixedCustomerData tbl = CGameData.GetFixedCustomerData(i);
			if(Global.Assert(tbl != null))
			{
				if(   tbl.unlockCondition == CGameData.UNLOCK_CONDITION.QUEST 
				   && tbl.unlockConditionTargetValue == questID )
				{
					return 3;
				}
			}
		}
		
		return 2;
	}
	
	string GetUnlockString(int questID)
	{
		CFixedQuestData fixedQuestData = CGameData.GetFixedQuestData( questID );
		if( fixedQuestData == null )	{
			Global.Assert(false);
			return string.Empty;
		}
		
		//通常クエストで解放済みなら出さない
		if(   fixedQuestData.unlockCondition == CGameData.UNLOCK_CONDITION.QUEST
		   && fixedQuestData.unlockConditionTargetID > 0 )
		{
			return string.Empty;
		}
		
		//チャレンジミッション
		for( int i = 1, num = CGameData.GetFixedChallengeDataNum(); i < num ; ++i )
		{
			CFixedChallengeData tbl = CGameData.GetFixedChallengeData( i );
			if(Global.Assert(tbl != null))
			{
				if(   tbl.rewardCategory == CFixedChallengeData.REWARD_CATEGORY.QUEST
				   && tbl.rewardID == questID )
				{
					// The message's number and character arguments are set before the message is
					// fetched.
					CMessageManager.SetNumber((int)tbl.clearConditionValue,0,0);
					return CMessageManager.GetMessage( MSG_ID.MENU_QUEST_UNLOCK_CHALLENGE, FONT_COLOR.NONE, true );
				}
			}
		}
		//お客配達
		for( int i=1; i<CGameData.GetFixedEventDeliverDataNum();++i )
		{
			CFixedEventDeliverData tbl = CGameData.GetFixedEventDeliverData(i);
			if(Global.Assert(tbl != null))
			{
				if(   tbl.rewardCategory == CGameData.REWARD_CATEGORY.QUEST
				   && tbl.rewardID == questID )
				{
					CFixedEventCustomerData tblEC = CGameData.GetFixedEventCustomerData(tbl.customerID);
					int characterID = tblEC.characterID;
					CMessageManager.SetCharacter((byte)characterID,0,0);
					CMessageManager.SetNumber((int)tbl.rewardNumber,0,0);
					return CMessageManager.GetMessage( MSG_ID.MENU_QUEST_UNLOCK_QUEST, FONT_COLOR.NONE, true );
				}
			}
		}
		for( int i=1; i<CGameData.GetFixedQuestStartTimeDataNum();++i )
		{
			CFixedQuestStartTimeData tblQuestStartTime = CGameData.GetFixedQuestStartTimeData(i);
			if(Global.Assert(tblQuestStartTime != null))
			{
				if( tblQuestStartTime.QuestID == questID )
				{
					string startTime =  tblQuestStartTime.StartTime;
					// Takes 10 characters from index 6 and adds a fixed suffix; StartTime needs at
					// least 16 characters or Substring throws ArgumentOutOfRangeException.
					return startTime.Substring(6, 10) + "より開放";
				}
			}
		}
		
		return string.Empty;
	}
	
	public override void Update()
	{
		// Returns at once when nothing is loading; while Load() returns true the list stays
		// hidden, and the first false result re-shows the parts and refreshes the rows.
		if(monsterLoaded)
		{
			return;
		}
		if(CUIMonsterStlLLoader.Load())
		{
			return;
		}
		
		foreach( GameObject parts in uiPartsList )
		{
			if( parts != null
			   )
			{
				parts.gameObject.SetActive( true );
			}
		}
		CUIRoot2DTop.Instance.GetUILoading().SetActive(false);
		monsterLoaded = true;
		
		bool isDay = CGameData.GetFixedAreaData(areaId).IsEpisodeCategoryDay();
		UpdateList(isDay);
	}
	/// <summary>
	/// Runs from the surrogate callback registered in Create.
	/// </summary>
	private void UpdateAnim()
	{
		swipeTime += Time.deltaTime;
		UpdateArrowAnim();
		UpdateAnimList();
	}
	
	
	// リストの「New!」マークがパタパタするアニメーション＆星がピカッと光るアニメーション
	private void UpdateAnimList(){
		for(int i = 0; i < itemList.Count; ++i)
		{
			// NEWマーク
			string newSpr = "03_mrk_quest_new";
			if(animCntNew < 2){
				// NEW! マーク何もしない
			} else if(animCntNew < 12){
				newSpr = "03_mrk_quest_new_" + (animCntNew / 2);
			} else{
				newSpr = "03_mrk_quest_new_6";	// 静止画
			}
			itemList[i].transform.FindChild("SprNew").GetComponent<UISprite>().spriteName = newSpr;
			
			// スター
			int cnt = (i % 2 == 0 ? animCntStar0 : animCntStar1);
			GameObject clearObj = itemList[i].transform.FindChild("SprClear").gameObject;	// メインクエストの星
			if(clearObj.activeSelf && clearObj.GetComponent<UISprite>().spriteName == "03_icon_star_on"){
				GameObject spr0 = itemList[i].transform.FindChild("SprStar0").gameObject;
				spr0.SetActive(cnt < 10);
				if(cnt < 5){
					spr0.GetComponent<UISprite>().alpha = 0.2f * cnt;
				} else if(cnt < 10){
					spr0.GetComponent<UISprite>().alpha = 0.2f * (10 - cnt);
				}
			}
			
			for(int j = 0; j < 3; ++j){									// サブクエストの星 3こ
				GameObject subClearObj = itemList[i].transform.FindChild("SprSubClear" + j).gameObject;
				if(subClearObj.activeSelf && subClearObj.GetComponent<UISprite>().spriteName == "03_icon_star_s_on"){
					GameObject sprJ = itemList[i].transform.FindChild("SprStar" + (j + 1)).gameObject;
					// Sub star j starts 3(j+1) frames later; for j=0 the sparkle shows for frames
					// 3 to 12 and reaches full alpha at frame 8.
					int offs = (j + 1) * 3;
					sprJ.SetActive(0 + offs <= cnt && cnt < 10 + offs);
					if(cnt < 5 + offs){
						sprJ.GetComponent<UISprite>().alpha = 0.2f * (cnt - offs);
					} else if(cnt < 10 + offs){
						sprJ.GetComponent<UISprite>().alpha = 0.2f * (10 - (cnt - offs));
					}
				}
			}
		}
		
		// The wrap at 60 restarts every cycle; the 20-frame offset of odd rows is kept.
		animCntNew = (animCntNew + 1) % 60;
		animCntStar0 = (animCntStar0 + 1) % 60;
		animCntStar1 = (animCntStar1 + 1) % 60;
	}
	
	private void ResetAnimList(){
		// Restarts every phase and applies frame 0 at once, so a mode toggle starts the animations
		// fresh.
		animCntNew = animCntStar0 = 0;
		animCntStar1 = 20;
		UpdateAnimList();
	}
	
	
	// スワイプ入力系
	
	private void touchBegan()
	{
		//裏クエストが無い場合は除外
		if(CUIMapController.isHardArea(areaId) == false)
		{
			// A swipe can only start in hard areas, where reverse mode exists.
			return;
		}
		// Moves the origin to the screen center and scales to UI units; for example, a touch at
		// (640,360) on a 1280×720 screen becomes (0,0).
		Vector2 localPos = 
			(touch.touchPosition - new Vector2(Screen.width / 2f, Screen.height / 2f)) * 
			root.pixelSizeAdjustment;
		if(rectOutline.Contains(localPos))
		{
			bSwipeStart = true;
			swipeMove = localPos;
			swipeTime = 0.0f;
		}
	}
	private void touchEnded()
	{
		// Only a touch that began inside rectOutline can toggle the mode.
		if(bSwipeStart == false)
		{
			return;
		}
		Vector2 localPos = 
			(touch.touchPosition - new Vector2(Screen.width / 2f, Screen.height / 2f)) * 
			root.pixelSizeAdjustment;
		bSwipeStart = false;
		// The swipe counts only if it ends within 0.5 s and moves more than 100 units sideways in
		// either direction, whatever its vertical movement; a start at x 0 and an end at x 150
		// gives -150 and toggles the mode.
		if(swipeTime <= TIME_ARROW_ANIM_CNT_H)
		{
			if(   swipeMove.x - localPos.x < -100.0f//右+
			   || swipeMove.x - localPos.x >  100.0f//左+
			   )
			{
				//反転
				OnClick((int)COMMAND.CHANGE);
				CSoundManager.Instance.PlaySE( SE_ID.SLIDE_IN );
			}
		}
		// Cleared after every release, whether or not the mode toggled.
		swipeMove = Vector2.zero;
	}
	
	
	// アニメーションカウント
	
	private void UpdateArrowAnim()
	{
		//矢印アニメ更新
		arrowAnimCntTime += Time.deltaTime;
		if( arrowAnimCntTime > TIME_ARROW_ANIM_CNT )
		{
			// The modulo keeps the leftover time, so a long frame doesn't reset the cycle to zero.
			arrowAnimCntTime = arrowAnimCntTime % TIME_ARROW_ANIM_CNT;
		}
		float rate = 0.0f;
		if(arrowAnimCntTime < TIME_ARROW_ANIM_CNT_H)
		{
			// At 0.25 s the rate is 10; at 0.75 s the else branch also gives 40-30=10; at 0.5 s it
			// peaks at 20, so the left arrow moves between -520 and -500 and the right arrow
			// between 520 and 500.
			rate = arrowAnimCntTime * NUM_ARROW_ANIM_MOVE;
		}
		else
		{
			rate = NUM_ARROW_ANIM_MOVE - arrowAnimCntTime * NUM_ARROW_ANIM_MOVE;
		}
		goSprLeft.transform.SetLocalPosX(-520 + rate);
		goSprRight.transform.SetLocalPosX( 520 - rate);
		
		//セレクトトグル以外で矢印を殺す
		bool arrowEnable = CUIMapController.isHardArea(areaId);
		// Recomputed each frame, so the arrows only ever show in hard areas.
		goSprLeft.SetActive(arrowEnable);
		goSprRight.SetActive(arrowEnable);
	}
	
	
	/// <summary>
	/// Reads the static flag shared by all instances.
	/// </summary>
	public bool IsReverse()
	{
		return isReverse;
	}
	
	
	//エピソードのクエスト１個分を作る処理を引用続投 反転による背景の変化
	private void UpdateList(bool isDay){
		ResetAnimList();
		
		UIAtlas atlasCommon = CSingleton<CUIAtlasManager>.Instance.GetAtlas("UI/Atlas/Common/atlasCommon");
		UIAtlas atlas = CSingleton<CUIAtlasManager>.Instance.GetAtlas("UI/Atlas/MainMenu/atlasMMQuest");
		GameObject go_BtnChange = uiPartsList[(int)PARTS.BTN_CHANGE];
		CUIMenuButtonController buttonController = go_BtnChange.GetComponent<CUIMenuButtonController>();
		// This call passes no atlas, so the button keeps the atlas given in Create.
		buttonController.SetBaseSprite(isReverse ? "03_btn_chngquest_b_0" : "03_btn_chngquest_a_0", UISprite.Type.Simple);
		buttonController.SetActive(CUIMapController.isHardArea(areaId));
		
		for(int j = 0; j < itemList.Count; j++){
			GameObject item = itemList[j];
			
			// Reads back the quest ID that Create stored as the row's userId.
			int currentQuestID = item.GetComponent<CUIButtonClickAnimation>().onClick.userId;
			
			CFixedAreaData	fixedAreaData = CGameData.GetFixedAreaData(areaId);
			bool isSpecial = fixedAreaData.IsEpisodeCategorySpecial();
			
			CFixedQuestData fixedQuestData = CGameData.GetFixedQuestData( currentQuestID );
			CQuestData questData = CGameData.GetQuestData(currentQuestID);
			bool isReplyQuest = questData.IsReplyQuest();
			int clearRank = (int)(isReplyQuest? questData.GetReplyClearRank():questData.GetClearRank());
			
			// A main star lights at CLEARED in normal mode but needs HARD_CLEARED in reverse mode.
			bool interfaceActiveFlag = !isReverse ? clearRank >= (int)DefsFixEnum.E_FIX_DEFS_QUEST_CLEAR_RANK.CLEARED : clearRank >= (int)DefsFixEnum.E_FIX_DEFS_QUEST_CLEAR_RANK.HARD_CLEARED;			// インターフェイスフラグ
			// In reverse mode, a quest that is CLEARED in normal mode counts as new; in normal
			// mode only an UNLOCKED one does. Day areas never show the mark.
			bool newMarkActiveFlag = !isReverse ? clearRank == (int)DefsFixEnum.E_FIX_DEFS_QUEST_CLEAR_RANK.UNLOCKED && !isDay 
				: clearRank == (int)DefsFixEnum.E_FIX_DEFS_QUEST_CLEAR_RANK.CLEARED && !isDay;			//NEWマークフラグ
			
			// メインクエストを攻略するとレスポンスに isReverse が入っているので、
			bool isMainQuestClearFlag = isReplyQuest? questData.IsReplySubQuestCleared(0, isReverse) : questData.IsSubQuestCleared(0      , isReverse);
			bool isSubQuest1ClearFlag = isReplyQuest? questData.IsReplySubQuestCleared(1, isReverse) : questData.IsSubQuestCleared(1      , isReverse);
			bool isSubQuest2ClearFlag = isReplyQuest? questData.IsReplySubQuestCleared(2, isReverse) : questData.IsSubQuestCleared(2      , isReverse);
			
			
			bool mainQuestActiveFlag = !isDay;
			bool subQuest1ActiveFlag = fixedQuestData.arraySubCondition[0] != 0 && !isDay;
			bool subQuest2ActiveFlag = fixedQuestData.arraySubCondition[1] != 0 && !isDay;
			bool subQuest3ActiveFlag = fixedQuestData.arraySubCondition[2] != 0 && !isDay;
			
			// 「なし」の設定がリバースに存在しないので例外
			if( isSpecial && isReverse && fixedQuestData.GetClearRewardValue(1, isReverse) == 0 ) subQuest1ActiveFlag = false;
			if( isSpecial && isReverse && fixedQuestData.GetClearRewardValue(2, isReverse) == 0 ) subQuest2ActiveFlag = false;
			if( isSpecial && isReverse && fixedQuestData.GetClearRewardValue(3, isReverse) == 0 ) subQuest3ActiveFlag = false;
			
			// In normal mode, locked rows get the dark background from the common atlas; in
			// reverse mode every row uses the same reverse background.
			if(!isReverse){
				bool clearRankflag = clearRank == (int)DefsFixEnum.E_FIX_DEFS_QUEST_CLEAR_RANK.LOCKED;		//クリアランクフラグ
				
				item.transform.FindChild("SprBG").GetComponent<UISprite>().atlas = atlasCommon;
				item.transform.FindChild("SprBG").GetComponent<UISprite>().spriteName = "90_btn_list_" + (clearRankflag ? 3 : 0);
			}else{
				
				item.transform.FindChild("SprBG").GetComponent<UISprite>().atlas = atlas;
				
				item.transform.FindChild("SprBG").GetComponent<UISprite>().spriteName = "90_btn_list_ura_0";
				
			}
			
			// Reverse rows get a fixed suffix after the name.
			item.transform.FindChild("LblQuestName").GetComponent<UILabel>().text = fixedQuestData.name + (isReverse? "(裏)":string.Empty);
			int lp = fixedQuestData.GetLPCostAdjusted(isReverse);
			item.transform.FindChild("LblLPNum").GetComponent<UILabel>().text = lp.ToString();
			//クエストを表に戻していってラスボスなら動的レベルじゃない
			if(!fixedQuestData.IsAdjustQuestLevel())
			{
				int difficulty = 1 + fixedQuestData.GetDifficulty(isReverse);
				item.transform.FindChild("LblDifficultyNum").GetComponent<UILabel>().text =difficulty.ToString();
			}
			
			GameObject clear = item.transform.FindChild("SprClear").gameObject;
			if( mainQuestActiveFlag )
				clear.GetComponent<UISprite>().spriteName = interfaceActiveFlag ? "03_icon_star_on" : "03_icon_star_off";
			else
				clear.SetActive(false);
			
			GameObject subClear0 = item.transform.FindChild("SprSubClear0").gameObject;
			// Each sub star is switched back on before the check, because an earlier refresh in
			// the other mode may have hidden it.
			subClear0.SetActive(true);
			if(subQuest1ActiveFlag){
				subClear0.GetComponent<UISprite>().spriteName = isMainQuestClearFlag ? "03_icon_star_s_on" : "03_icon_star_s_off";
			}else{
				subClear0.SetActive(false);
			}
			
			GameObject subClear1 = item.transform.FindChild("SprSubClear1").gameObject;
			subClear1.SetActive(true);
			if(subQuest2ActiveFlag){
				subClear1.GetComponent<UISprite>().spriteName = isSubQuest1ClearFlag ? "03_icon_star_s_on" : "03_icon_star_s_off";
			}else{
				subClear1.SetActive(false);
			}
			
			GameObject subClear2 = item.transform.FindChild("SprSubClear2").gameObject;
			subClear2.SetActive(true);
			if(subQuest3ActiveFlag){
				subClear2.GetComponent<UISprite>().spriteName = isSubQuest2ClearFlag ? "03_icon_star_s_on" : "03_icon_star_s_off";
			}else{
				subClear2.SetActive(false);
			}
			
			item.transform.FindChild("SprNew").gameObject.SetActive( newMarkActiveFlag );
			
			//(表だけ)新キャラorお客(配達&ギルド紹介)回収フラグ
			int compID = GetCategoryMarkerID( currentQuestID );
			
			if( compID == 1 || compID == 3 ){
				// Switched on again for the same reason, since reverse mode hides every category
				// marker.
				item.transform.FindChild("SprCategory").gameObject.SetActive(true);
				item.transform.FindChild("SprCategory").GetComponent<UISprite>().spriteName = "03_mrk_kue_category_" + compID;
			}else{
				item.transform.FindChild("SprCategory").gameObject.SetActive(false);
			}
		}
	}
}
