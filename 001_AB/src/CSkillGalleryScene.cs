/*
 * Builds, for each character in a fixed list, a table of skill IDs ordered by gallery number, then
 * runs a two-state menu: a character list (MAIN) and one character's skill list (SUB). Awake scans
 * the fixed item data twice per character: first over every item to find the highest gallery
 * number, which sizes that character's row, then only over items whose flag is set in the player's
 * item data, writing their skill IDs into the matching slots. Create enters the start state, and
 * OnClickMain and OnClickSkillList switch states or leave the scene. The back input in Update goes
 * through those same two handlers. GetGottonNum and GetAllNum read counts from the table built in
 * Awake.
 */
using System;
using System.Collections.Generic;

//  スキル図鑑シーン.
public class CSkillGalleryScene : CMainMenuSceneBase
{
	/// <summary>
	/// Awake adds the create callbacks in this same order, CreateMain for MAIN and then CreateSub
	/// for SUB, so the two must stay in step.
	/// </summary>
	public enum STATE
    {
        MAIN,
        SUB,

        NUM,
    }

    /// <summary>
    /// Display order of the gallery. The menu passes an index into this array, not a character ID,
    /// as its user ID. ID 35 collects items of category PARTNER_CHARA whatever character their
    /// skill belongs to.
    /// </summary>
    public static readonly int[] arrayCharacter=
    {
        1,  //  フラン
        3,  //  リオン
        2,  //  シャデー
        4,  //  カレン
        7,  //  ヴァネッサ
        5,  //  ダクネス
        6,  //  ノエル
        8,  //  ヘル
        10, //  クロエ
        9,  //  マナ
        11, //  マッシュ
        25, //  アイラ
        26, //  ナルミ
        27, //  セフィ
        35, //  パートナー用.

    };

    /// <summary>
    /// One row per arrayCharacter entry, where slot galleryNo-1 holds the skill ID of an owned item
    /// and otherwise stays 0. For example, if a character's highest galleryNo is 12 and only the
    /// item with galleryNo 3 is owned, the row has 12 slots and only slot 2 is set.
    /// </summary>
    private int[][] arraySkillID = null;

    /// <summary>
    /// Index into arrayCharacter. OnClickMain sets it and CreateSub reads it.
    /// </summary>
    private int selectedCharacterIndex = 0;

    // 初期化.
    void Awake()
    {
        //  スキルデータのID一覧作成.
        selectedCharacterIndex = 0;
        // If a character ID fails validation, the loop asserts and continues, so that character's
        // row is left null.
        arraySkillID = new int[arrayCharacter.Length][];

        for ( int i = 0; i < CSkillGalleryScene.arrayCharacter.Length; i++ )
        {
            int characterID = arrayCharacter[i];
            if ( !CGameData.IsCharacterIDValid( characterID ) )
            {
                Global.Assert( false );
                continue;
            }

            //  必要個数.

            int maxNeedNum = 0;
            // First pass, over every item whether owned or not, to find this character's highest
            // galleryNo. The loop starts at item ID 1.
            for ( int itemID = 1; itemID < CGameData.GetFixedItemDataNum(); ++itemID )
            {
                CFixedItemData itemData = CGameData.GetFixedItemData( itemID );
                if ( itemData == null )
                {
                    Global.Warn();
                    continue;
                }

                if ( itemData.category == CFixedItemData.ITEM_CATEGORY_TAG.NONE )
                {
                    continue;
                }

                //  スキルID.

                int skillID = itemData.skill;
                if ( !CGameData.IsSkillIDValid(skillID) )
                {
                    continue;
                }

                CFixedSkillData skillData = CGameData.GetFixedSkillData( skillID );
                if ( skillData == null )
                {
                    Global.Warn();
                    continue;
                }

                //  キャラクターID.

                if ( skillData.characterID != characterID && !(itemData.category==CFixedItemData.ITEM_CATEGORY_TAG.PARTNER_CHARA && characterID==35 ) )
                {
                    continue;
                }
                else if ( characterID==35 )
                {
                    if ( itemData.category != CFixedItemData.ITEM_CATEGORY_TAG.PARTNER_CHARA ) continue;
                }
                else if ( itemData.category == CFixedItemData.ITEM_CATEGORY_TAG.PARTNER_CHARA ) continue;

                // Items reaching this point passed the filter above. For ID 35 that means any
                // PARTNER_CHARA item. For any other ID it means the skill's characterID matches
                // and the item is not PARTNER_CHARA.
                int no = skillData.galleryNo;
                // Running maximum, so a galleryNo of 0 or below never raises it.
                if ( no <= maxNeedNum )
                {
                    continue;
                }
                    
                maxNeedNum = no;
            }

            Global.Assert( maxNeedNum > 0 );
            // The row length equals the highest gallery number, so gallery numbers are 1-based and
            // any unused numbers leave 0 slots.
            arraySkillID[i] = new int[maxNeedNum];

            //  スキルID一覧作成.

            CItemData itemList = CGameData.GetItemData();
            // Second pass, in which only items whose flag is set in the player's item data can
            // fill a slot.
            for ( int itemID = 1; itemID < CGameData.GetFixedItemDataNum(); ++itemID )
            {
                if ( !itemList.GetFlag( itemID ) )
                {
                    continue;
                }

                CFixedItemData itemData = CGameData.GetFixedItemData( itemID );
                if ( itemData == null )
                {
                    Global.Warn();
                    continue;
                }

                if ( itemData.category == CFixedItemData.ITEM_CATEGORY_TAG.NONE )
                {
                    continue;
                }

                //  スキルID.

                int skillID = itemData.skill;
                if ( !CGameData.IsSkillIDValid( skillID ) )
                {
                    continue;
                }

                CFixedSkillData skillData = CGameData.GetFixedSkillData( skillID );
                if ( skillData == null )
                {
                    Global.Warn();
                    continue;
                }

                //  キャラクターID.

                if ( skillData.characterID != characterID && !(characterID==35 && itemData.category==CFixedItemData.ITEM_CATEGORY_TAG.PARTNER_CHARA) )
                {
                    continue;
                }
                
                int no = skillData.galleryNo;
                // Numbers above the row length or below 0 are skipped with a warning, and 0 is
                // skipped silently.
                if ( no < 0 || no > maxNeedNum )
                {
                    Global.Warn();
                    continue;
                }
                if ( no == 0 )
                {
                    continue;
                }

                // Turns the 1-based gallery number into a slot index, so galleryNo 1 goes to slot
                // 0.
                no--;

                // The lowest item ID wins a slot; later items with the same galleryNo leave it
                // unchanged.
                if ( arraySkillID[i][no] > 0 )
                {
                    continue;
                }

                // Same partner rule as the first pass, applied here after the range and slot
                // checks.
                if ( characterID==35 ) {
                    if ( itemData.category != CFixedItemData.ITEM_CATEGORY_TAG.PARTNER_CHARA ) continue;
                }
                else if ( itemData.category == CFixedItemData.ITEM_CATEGORY_TAG.PARTNER_CHARA ) continue;

                arraySkillID[i][no] = skillID;
            }
        }

        // The list index of each callback is its STATE value.
        createStateFuncs = new List<Action>();
        createStateFuncs.Add( () => { CreateMain(); } );
        createStateFuncs.Add( () => { CreateSub(); } );

        CMessageManager.Load(MSG_DATA_TYPE.MENU);

		CSingleton<CMainMenuManager>.Instance.SetUIBG( CUIBgStlManager.BG.LIBRARY );
		CSingleton<CMainMenuManager>.Instance.SetActiveUIBG(true);

        base.Awake();
    }

    // 更新.
    void Update()
    {
        base.Update();

        // The back input reuses the on-screen handlers. 1000 is the value OnClickMain treats as
        // leaving the gallery, and CANCEL is the skill list header's return command.
        if ( Global.IsReturn() )
        {
            //  戻る処理.

            switch ((STATE)currentState) {
            case STATE.MAIN:    OnClickMain(1000); break;
            case STATE.SUB:     OnClickSkillList((int)CUISelectSkill.COMMAND.CANCEL);   break;
            }
        }
    }

	public override void Create()
	{
		CSingleton<CMainMenuManager>.Instance.SetActiveMainPlayerInfo(true);
		CSingleton<CMainMenuManager>.Instance.SetActiveMainCommand(true);
		CSingleton<CMainMenuManager>.Instance.SetActiveUIBG(true);

        // A startState of -1 means no state was requested, so MAIN is used.
        TransitionsState( startState == -1 ? (int)STATE.MAIN : startState );
    }

    public override void Destroy()
    {
        // Drops the stored return destination, which OnClickSkillList uses only while IsValid is
        // true.
        returnState.Clear();
    }

    private void CreateMain()
	{
        // One flag per character, true when the character has a move-card bundle version of 0 or
        // more, or is ID 35. A character whose data is missing keeps false.
        bool[] existMoveCard = new bool[arrayCharacter.Length];
        for ( int i = 0; i < arrayCharacter.Length; i++ )
        {
            CFixedCharacterData characterData = CGameData.GetFixedCharacterData(arrayCharacter[i]);
            if ( characterData == null )
            {
                Global.Assert( false );
                continue;
            }

            existMoveCard[i] = characterData.moveCardAssetBundleVersion >= 0 || arrayCharacter[i] == 35;
        }

		CUIEventGalleryMenuList buttonList = CSingleton<CUIManager>.Instance.CreateUIParts(CUIManager.UI_PARTS_ID.EVENT_GALLERY_MENU_LIST) as CUIEventGalleryMenuList;
		CUIEventGalleryMenuList.Description description = new CUIEventGalleryMenuList.Description( CUIEventGalleryMenuList.TYPE.SKILL_CHARACTER, this, existMoveCard );
		mainParts = buttonList;
		// The header component is taken from part 1 of the created list.
		mainHeader = buttonList.uiPartsList[1].GetComponent<CUIMainHeader>();
		buttonList.Create( description );
        buttonList.callbackOnClickFunc = OnClickMain;

        //  ナレーションをセットする.
        CSingleton<CMainMenuManager>.Instance.SetNarrationMainCommand( CMessageManager.GetMessage( MSG_ID.MENU_GALLERY_SKILL_CHARA_ONE, FONT_COLOR.NONE, true ) ); 
    }

    /// <summary>
    /// A userID of 1000 leaves for the edit scene; any other value is treated as an arrayCharacter
    /// index and opens that character's skill list.
    /// </summary>
    private void OnClickMain(int userID)
    {
        if (userID == 1000) {
            CMMTownScene.suspendGalleryList = true;
			CSingleton<CMainMenuManager>.Instance.ChangeMainMunuSceneNoEventCheck( CSceneManager.SCENE.MM_EDIT );
        } else {
            selectedCharacterIndex = userID;
            TransitionsState( (int)STATE.SUB );
        }
    }

    private void CreateSub()
    {
        CUISelectSkill selectList = CSingleton<CUIManager>.Instance.CreateUIParts( CUIManager.UI_PARTS_ID.SELECT_SKILL ) as CUISelectSkill;
        // Passes the list the row built in Awake for the selected index.
        CUISelectSkill.Description description = new CUISelectSkill.Description( selectedCharacterIndex, arraySkillID[selectedCharacterIndex] );
        mainParts = selectList;
        mainHeader = selectList.uiPartsList[(int)CUISelectSkill.PARTS.HEADER].GetComponent<CUIMainHeader>();
        selectList.callbackOnClickFunc = OnClickSkillList;
        selectList.Create( description );

        //  ナレーションをセットする.
        CSingleton<CMainMenuManager>.Instance.SetNarrationMainCommand( CMessageManager.GetMessage( MSG_ID.MENU_GALLERY_SKILL_LIST_ONE, FONT_COLOR.NONE, true ) ); 
    }

    private void OnClickSkillList(int userId)
    {
        if (userId == (int)CUISelectSkill.COMMAND.CANCEL) {
            CUISelectSkill selectList = this.mainParts as CUISelectSkill;
            // While a skill card detail is open, cancel does nothing here; the list closes the
            // card through its own CLOSE command.
            if ( Global.Assert( selectList!=null ) && selectList.skillCardInfo!=null ) {
                return;
            }
            // If a return destination was stored, cancel goes back to it and clears it; otherwise
            // cancel returns to the character list.
            if ( returnState.IsValid() ) {
                CSingleton<CMainMenuManager>.Instance.ChangeMainMunuSceneNoEventCheck( returnState.scene, returnState.state );
                returnState.Clear();
            } else {
                TransitionsState((int)STATE.MAIN);
            }
        }
    }

    /// <summary>
    /// Counts the slots in a row that hold a skill ID passing IsSkillIDValid. Awake writes IDs only
    /// for owned items.
    /// </summary>
    public int GetGottonNum( int characterIndex )
    {
        int num = 0;

        foreach ( int skillID in arraySkillID[characterIndex] )
        {
            if ( CGameData.IsSkillIDValid(skillID) ) {
                num++;
            }
        }

        return num;
    }

    /// <summary>
    /// The total is the row length, which is the highest gallery number for that character, owned
    /// or not.
    /// </summary>
    public int GetAllNum( int characterIndex )
    {
        return arraySkillID[characterIndex].Length;
    }
}
