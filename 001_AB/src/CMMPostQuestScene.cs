/*
 * Runs the screens and server calls that follow the end of a quest, as a chain of states in which
 * each state's creator builds a UI part or sends one request and then moves to the next state. The
 * local quest result in postQuest is applied first. A SYNC_PLAYER response is then checked against
 * local data, supplies server container IDs for newly granted rewards, and rebuilds the local data
 * stores. Depending on quest type and outcome, the chain shows level-up or hunt-point screens, the
 * reward presentation, the received-items list and a friend offer. It ends with the event-request
 * check, the town update and a scene change. Clicks on each UI part drive the presentation steps,
 * and Update can also advance them automatically through the helper methods in the final region.
 */
using System.Collections.Generic;
using System.Collections;
using System;

using UnityEngine;



using Mobage;

/// <summary>
/// Each Create* method below replaces mainParts with the UI part for its state and adds the header
/// instance to that part's uiPartsList, so the header is held together with the part it belongs to.
/// </summary>
public class CMMPostQuestScene : CMainMenuSceneBase
{

    /// <summary>
    /// The numeric values must match the order Awake fills createStateFuncs, since the states are
    /// passed as ints to TransitionsState and compared with currentState as ints.
    /// </summary>
    public enum STATE
    {
        APPLY_POST_QUEST = 0,
        END_QUEST_CONNECTING,
        SUBJUGATE_POINT,
        LEVELUP_QUEST_POINT,
        POST_QUEST,
        ITEM_CONFIRM,
        APPLY_FRIEND,
        APPLY_FRIEND_CONNECTING,
        CHK_EVENTREQUEST_CONNECTING,
        TOWN_CONNECTING,
        FINISH,

        /// <summary>
        /// TOP aliases the first state; Create enters the chain through it.
        /// </summary>
        TOP = APPLY_POST_QUEST,
    }

    /// <summary>
    /// The quest result shared by every screen in the chain: Apply fills it, the sync callback
    /// writes server container IDs into its reward entries, and each UI Description is built from
    /// it.
    /// </summary>
    private CPostQuest postQuest = new CPostQuest();
    /// <summary>
    /// One dialog object serves every failure path and the friend-code "0" path; each handler
    /// closes it before acting on the result.
    /// </summary>
    private CUIUtl.CUIMsgDialogOK serverDialogOK = new CUIUtl.CUIMsgDialogOK();
    /// <summary>
    /// Gate for the post-quest screen: -1 means that screen has not been built, 0 means it exists
    /// and character images are loading, 1 means loading finished and CreateAfterLoad has run.
    /// Because Update acts only at 0, CreateAfterLoad runs once per screen.
    /// </summary>
    private int stillLoadCondition = -1;

    private void Awake()
    {
        // Creators are added in STATE order, so position n holds the creator for STATE value n
        // (APPLY_POST_QUEST at 0 through FINISH at 10); a new state needs its creator inserted at
        // the matching position.
        createStateFuncs = new List<Action>();
        createStateFuncs.Add(CreateApplyPostQuest);
        createStateFuncs.Add(CreateEndQuestConnecting);
        createStateFuncs.Add(CreateSubjugatePoint);
        createStateFuncs.Add(CreateLevelupPoint);
        createStateFuncs.Add(CreatePostQuest);
        createStateFuncs.Add(CreateItemConfirm);
        createStateFuncs.Add(CreateApplyFriend);
        createStateFuncs.Add(CreateApplyFriendConnecting);
        createStateFuncs.Add(CreateChkEventRequestConnecting);
        createStateFuncs.Add(CreateTownConnecting);
        createStateFuncs.Add(CreateFinish);

        // When the core system is not yet initialized, it sets up the system, game data and system
        // messages here, and sets quest 200 with a CLEAR result so that Apply and the sync have a
        // quest to work on.
        if (!CSystem.IsInitialized())
        {
            CSystem.Initialize();
            CGameData.Initialize();
            CMessageManager.Load(MSG_DATA_TYPE.SYSTEM);

            ////デバッグ用クエストセット(クリアステートはCLEARにする)
            CGameData.SetQuestID(200);
            CGameData.SetQuestEndCondition(CGameData.QUEST_END_CONDITION.CLEAR);
        }

        // Without Global.HasProLicense, the load scene is set up here and the screen fades in from
        // black over 0.3 seconds.
        CSingleton<CMainMenuManager>.Instance.StartMainMenuMM();

        if (!Global.HasProLicense())
        {
            CSingleton<CMainMenuManager>.Instance.SetupLoadScene();
            CFade.Instance.StartFade(Color.black, true, 0.3f);
        }

        CSingleton<CMainMenuManager>.Instance.SetNarrationMainCommand(string.Empty);

        // Reset to "no post-quest screen yet" so that Update's load gate stays closed until
        // CreatePostQuest opens it.
        stillLoadCondition = -1;
    }

    private void Update()
    {
        base.Update();

        // On the two point screens, once a fade-out has finished and no fade is running, a
        // 0.3-second fade-in from black is started, which makes those screens visible.
        if (currentState == (int)STATE.SUBJUGATE_POINT ||
            currentState == (int)STATE.LEVELUP_QUEST_POINT)
        {
            if (!CFade.Instance.IsFade() &&
                CFade.Instance.IsFadeOut())
            {
                CFade.Instance.StartFade(Color.black, true, 0.3f);
            }
        }
        // Everything below concerns only the reward presentation state.
        if (currentState != (int)STATE.POST_QUEST) return;
        if (mainParts == null) return;

        // The cast is null if mainParts is a different UI part, and in that case nothing below
        // runs.
        CUIMMPostQuest script = mainParts as CUIMMPostQuest;
        if (script != null)
        {
            // Auto-advance runs every frame in this state, before the load gate, so it does not
            // wait for the character images.
            ExtraNextProcess();
        
            // Only at 0 does the loader get polled; Load returning true means images are still
            // loading, so it is retried on the next frame.
            if (stillLoadCondition != 0) return;
			if (CUICharacterStlLoader.Load()) return;
			stillLoadCondition = 1;

            // Runs once: stillLoadCondition was set to 1 just before, so later frames return at
            // the gate above.
            script.CreateAfterLoad();

            // Hunt-point quests skip this fade because Update already fades in during
            // SUBJUGATE_POINT.
            if (!CGameData.IsSubjugateQuest())
			    CFade.Instance.StartFade(Color.black, true, 0.3f);
        }
    }

    public override void Create()
    {
        // The player info and main command bar are hidden for the whole chain; the castle-gate
        // background is selected but left hidden until a point or reward screen turns it on.
        CSingleton<CMainMenuManager>.Instance.SetActiveMainPlayerInfo(false);
        bool isActiveCommand = false;
        CSingleton<CMainMenuManager>.Instance.SetActiveMainCommand(isActiveCommand);

        CSingleton<CMainMenuManager>.Instance.SetUIBG(CUIBgStlManager.BG.CASTLE_GATE);
        CSingleton<CMainMenuManager>.Instance.SetActiveUIBG(false);

        TransitionsState((int)STATE.TOP);
    }

    public override void ForceTransitionsTop()
    {
        //ポストクエスト画面→強制タイトルは出来ないので、遷移画面は飛ばさず画面上は表示したままにする
    }

    private void CreateApplyPostQuest()
    {
        // A clear applies the full result; any other end condition goes through
        // ApplyInterceptUnclear. Either path updates local data before the sync, because the sync
        // callback compares the server's values with these updated local values.
        CGameData.QUEST_END_CONDITION questEndCondition = CGameData.GetQuestEndCondition();
        if (questEndCondition == CGameData.QUEST_END_CONDITION.CLEAR)
        {
            postQuest.Apply();
        }
        else
        {
            postQuest.ApplyInterceptUnclear();
        }

        TransitionsState((int)STATE.END_QUEST_CONNECTING);
    }

    private void CreateEndQuestConnecting()
    {
        // データ通信
        S_SEND_SYNC_PLAYER_DATA SEND_DATA = new S_SEND_SYNC_PLAYER_DATA();
        SEND_DATA.SYNC_LEVEL = 0;                                           // SYNC_PLAYERにセットのみでよい変数

        // Callbacks are registered before sending, so the response finds its handlers; the failure
        // callback calls this method again to retry, and the registration is repeated on each
        // attempt.
        CProtocolMgr.RegCallBack(E_PROTO.SYNC_PLAYER, CB_SYNC_PLAYER_S, CB_SYNC_PLAYER_F);
        CProtocolMgr.Send(E_PROTO.SYNC_PLAYER, SEND_DATA);

        // A transparent mask at depth 200 blocks touches while the request is pending; both
        // callbacks turn it off.
        CUIScreenMask.SetActive(true);
        CUIScreenMask.SetDepth(200);
        CUIScreenMask.SetColorColorMask(new Color(0.0f, 0.0f, 0.0f, 0.0f));
    }

    //-------------------------------------------------------------------
    // 列挙型
    //-------------------------------------------------------------------
    public const int NUM_TREASURE = 15;
    
    /// <summary>
    /// Phases reported by nowSkipState for the reward presentation; ExtraNextProcess uses them to
    /// decide whether to advance with no click, after a delay, or not at all.
    /// </summary>
    public enum FOR_SKIP_STATE
    {
        // 経験値付近
        GETTING_EXP,
        AFTER_GET_EXP,
        RANK_UP,
        
        // ボーナス付近
        BONUS_LIST_SETTING,
        BONUS_LIST_SLIDING,
        BONUS_LIST_ANIME_END, 
        NO_TREASURE_NO_BONUS,

        // お宝一覧付近
        TREASURE_WINDOW_SETTING,
        TREASURE_WINDOW_SLIDING,
        TREASURE_WINDOW_ANIME_END,

        // お宝付近
        GET_TREASURE_NEW_ITEM,
        GET_ITEM_AFTER,
        GET_LAST_TREASURE,      // 同じ表示処理だが、最後でフラグ変えるタイミング一応ずらしておくためにつけました
        GET_ITEM_END,
        GET_ITEM_ANIMATION,
        OPEN_TREASURE,

        /// <summary>
        /// The treasure index at the current step is past the UI's range, as reported by IsOverID.
        /// </summary>
        OVER_ID,
        
        /// <summary>
        /// Returned when the scene is not in POST_QUEST or the step falls outside the phases above,
        /// for example BONUS_WINDOW_0 to BONUS_WINDOW_3.
        /// </summary>
        NUM
    }

    /// <summary>
    /// Click-driven steps of the reward presentation. Worked values: PLAYER_WINDOW 0,
    /// PLAYER_WINDOW_END 1, BONUS_WINDOW 2, BONUS_WINDOW_0 to _3 are 3 to 6, TREASURE_WINDOW 7,
    /// OPEN_ST 8, OPEN_ED 8 + 15 - 1 = 22, FINISH 23.
    /// </summary>
    public enum POST_QUEST_STATE
    {
        PLAYER_WINDOW,
        PLAYER_WINDOW_END,
        BONUS_WINDOW,
        BONUS_WINDOW_0,
        BONUS_WINDOW_1,
        BONUS_WINDOW_2,
        BONUS_WINDOW_3,
        TREASURE_WINDOW,
        TREASURE_WINDOW_OPEN_ST,
        TREASURE_WINDOW_OPEN_ED = TREASURE_WINDOW_OPEN_ST + NUM_TREASURE - 1,
        FINISH,
    }

    /// <summary>
    /// Handles the sync response in order: consistency checks against local data, container ID
    /// matching for new rewards, rebuild of the local data stores, a weekday-based quest unlock,
    /// and then the choice of the next state. The mismatch checks only log and assert; the flow
    /// continues after them.
    /// </summary>
    protected bool CB_SYNC_PLAYER_S(E_PROTO _proto, object _param)
    {
        // 通信成功
        Debug.Log("SYNC_PLAYER:Success");

        // 操作できなくなったタッチ操作を再開
        CUIScreenMask.SetActive(false);

        S_RECV_SYNC_PLAYER_DATA SYNC_PLAYER_DATA = _param as S_RECV_SYNC_PLAYER_DATA;
        if (SYNC_PLAYER_DATA == null) Debug.Log("S_RECV_SYNC_PLAYER_DATA rData = null");

        if (postQuest == null) Debug.Log("postQuest = null");
        {
            // Each quest in the response must exist locally and have the same clear rank; an
            // invalid ID is asserted and skipped before GetQuestData is reached.
            for (int i = 0; i < SYNC_PLAYER_DATA.GET_QUEST_CORE().QUEST_ID.Length; ++i)
            {
                int iQuestID = SYNC_PLAYER_DATA.GET_QUEST_CORE().QUEST_ID[i];

                // Assertで拾えなかったので念のためトリガを入れておきます。
                if (CGameData.IsQuestIDValid(iQuestID) == false)
                {
                	// クエストIDが不正です。
					Global.Assert(false);
                    continue;
                }

                if (SYNC_PLAYER_DATA.GET_QUEST_CORE().CLEAR_RANK[i] != (byte)CGameData.GetQuestData(iQuestID).GetClearRank())
                {
                    Debug.Log(iQuestID + "[" + i + "] " + "CLEAR_RANK " + SYNC_PLAYER_DATA.GET_QUEST_CORE().CLEAR_RANK[i] + " :: GetClearRank " + CGameData.GetQuestData(iQuestID).GetClearRank());
					Global.Assert(false);
                }
            }

            // The first five baskets are compared by index. The server sends container IDs as
            // strings, so the local ulong is converted with ToString for the comparison.
            for (int i = 0; i < 5; ++i)
            {
                string containerID_S = SYNC_PLAYER_DATA.GET_BASKET_CORE().CONTAINER_ID[i];
                ulong containerID_C = CGameData.GetBasketData(i).GetContainerID();
                if (containerID_S != containerID_C.ToString())
                {
                    Debug.Log(i + "] " + "GET_BASKET_CORE().CONTAINER_ID " + SYNC_PLAYER_DATA.GET_BASKET_CORE().CONTAINER_ID[i] + " :: GetContainerID " + CGameData.GetBasketData(i).GetContainerID());
					Global.Assert(false);
                }
            }

            // The rank is checked against postQuest.nowRank, the value the result screen shows,
            // not against the player data.
            if (SYNC_PLAYER_DATA.GET_PLAYER_BASE().RANK != postQuest.nowRank)
            {
                Debug.Log("RANK " + SYNC_PLAYER_DATA.GET_PLAYER_BASE().RANK + " :: nowRank " + postQuest.nowRank);
				Global.Assert(false);
            }

            // Experience, game money, virtual money and gacha point are compared one by one with
            // the local player data.
            if (SYNC_PLAYER_DATA.GET_PLAYER_BASE().EXP != CGameData.GetPlayerData().GetExperience())
            {
                Debug.Log("EXP " + SYNC_PLAYER_DATA.GET_PLAYER_BASE().EXP + " :: GetExperience " + CGameData.GetPlayerData().GetExperience());
				Global.Assert(false);
            }

            if (SYNC_PLAYER_DATA.GET_PLAYER_FLUCTUATE().GAME_MONEY != CGameData.GetPlayerData().GetGameMoney())
            {
                Debug.Log("GAME_MONEY " + SYNC_PLAYER_DATA.GET_PLAYER_FLUCTUATE().GAME_MONEY + " :: GetGameMoney " + CGameData.GetPlayerData().GetGameMoney());
				Global.Assert(false);
            }

            if (SYNC_PLAYER_DATA.GET_PLAYER_FLUCTUATE().VIRTUAL_MONEY !=
                CGameData.GetPlayerData().GetVirtualMoney())
            {
                Debug.Log("VIRTUAL_MONEY " + SYNC_PLAYER_DATA.GET_PLAYER_FLUCTUATE().VIRTUAL_MONEY+ " :: GetVirtualMoney "+CGameData.GetPlayerData().GetVirtualMoney());
				Global.Assert(false);
            }

            if (SYNC_PLAYER_DATA.GET_PLAYER_FLUCTUATE().GACHA_POINT != CGameData.GetPlayerData().GetGachaPoint())
            {
                Debug.Log("GACHA_POINT " + SYNC_PLAYER_DATA.GET_PLAYER_FLUCTUATE().GACHA_POINT + " :: GetGachaPoint " + CGameData.GetPlayerData().GetGachaPoint());
                Global.Assert(false);
            }

            // Area and recipe-book states are compared as bytes with the local enums cast to byte;
            // for characters, the only check is that each listed ID is valid locally.
            for (int i = 0; i < SYNC_PLAYER_DATA.GET_AREA_CORE().AREA_ID.Length; ++i)
            {
                int areaID = SYNC_PLAYER_DATA.GET_AREA_CORE().AREA_ID[i];
                if (SYNC_PLAYER_DATA.GET_AREA_CORE().STATE[i] != (byte)CGameData.GetAreaData(areaID).GetState())
                {
                    Debug.Log(areaID + "[" + i + "] " + "GET_AREA_CORE().STATE " + SYNC_PLAYER_DATA.GET_AREA_CORE().STATE[i] + " :: GetState " + CGameData.GetAreaData(areaID).GetState());
					Global.Assert(false);
                }
            }

            for (int i = 0; i < SYNC_PLAYER_DATA.GET_CHARACTER_CORE().CHARACTER_ID.Length; ++i)
            {
                int characterID = SYNC_PLAYER_DATA.GET_CHARACTER_CORE().CHARACTER_ID[i];
                if (CGameData.GetCharacterData(characterID).IsValid() == false)
                {
                    Debug.Log(characterID + "[" + i + "] :: IsValid " + CGameData.GetCharacterData(characterID).IsValid());
					Global.Assert(false);
                }
            }

            for (int i = 0; i < SYNC_PLAYER_DATA.GET_RECIPE_BOOK_CORE().RECIPE_BOOK_ID.Length; ++i)
            {
                int recipeBookID = SYNC_PLAYER_DATA.GET_RECIPE_BOOK_CORE().RECIPE_BOOK_ID[i];
                if (SYNC_PLAYER_DATA.GET_RECIPE_BOOK_CORE().STATE[i] != (byte)CGameData.GetRecipeBookData(recipeBookID).GetState())
                {
                    Debug.Log(recipeBookID + "[" + i + "] " + "GET_RECIPE_BOOK_CORE().STATE " + SYNC_PLAYER_DATA.GET_RECIPE_BOOK_CORE().STATE[i] + " :: GetState " + CGameData.GetRecipeBookData(recipeBookID).GetState());
					Global.Assert(false);
                }
            }

            // CONTAINERチェック
            List<int> ContainerIndexes = new List<int>();
            // Every server container is looked up by its parsed ID. One with no local data is a
            // reward granted by this quest, and its index is collected for matching below; every
            // other one must match locally on every listed field.
            S_UT_CONTAINER_CORE ContainerCore = SYNC_PLAYER_DATA.GET_CONTAINER_CORE();
            for (int i = 0; i < SYNC_PLAYER_DATA.GET_CONTAINER_CORE().CONTAINER_ID.Length; ++i)
            {
                // ulong.Parse throws if the server sends a non-numeric container ID.
                ulong id = ulong.Parse(SYNC_PLAYER_DATA.GET_CONTAINER_CORE().CONTAINER_ID[i]);

                // データが無かった。
                if (CGameData.GetContainerData(id) == null)
                {
                    ContainerIndexes.Add(i);
                    continue;
                }

                // データ同期依頼前とクエストでの取得報酬付与前に管理空間の変更があった。
                Global.Assert(ContainerCore.ITEM_ID[i] == CGameData.GetContainerData(id).GetItemID());
                Global.Assert(ContainerCore.LEVEL[i] == CGameData.GetContainerData(id).GetLevel());
                Global.Assert(ContainerCore.EXPERIENCE[i] == CGameData.GetContainerData(id).GetExperience());
                Global.Assert(ContainerCore.LIMIT_BREAK[i] == CGameData.GetContainerData(id).GetLimitBreak());
                Global.Assert(ContainerCore.PROPERTY_0[i] == CGameData.GetContainerData(id).GetProperty(0));
                Global.Assert(ContainerCore.PROPERTY_1[i] == CGameData.GetContainerData(id).GetProperty(1));
                Global.Assert(ContainerCore.PROPERTY_2[i] == CGameData.GetContainerData(id).GetProperty(2));
                Global.Assert(ContainerCore.PROPERTY_3[i] == CGameData.GetContainerData(id).GetProperty(3));
                Global.Assert(ContainerCore.PROPERTY_4[i] == CGameData.GetContainerData(id).GetProperty(4));
                Global.Assert((ContainerCore.FAVORITE_FLAG[i] > 0) == CGameData.GetContainerData(id).IsFavorite());
                Global.Assert(ContainerCore.COSTUME_ID[i] == CGameData.GetContainerData(id).GetCostumeID());
            }

            // 見つからなかったアイテムのコンテナIDを取得
            if (ContainerIndexes.Count > 0)
            {
                // 取得予定の宝箱
                List<int> GetNumberList = new List<int>();

                // Local reward entries lack server container IDs. Each reward is paired with a
                // server container whose item ID, level, experience, properties 0 to 4 and costume
                // ID are equal, and the server ID is copied onto the entry.
                CItemData ItemData = CGameData.GetItemData();

                // 宝箱報酬のコンテナID取得
                GetNumberList.Clear();
                // Each of the three reward groups starts from a fresh copy of the new-container
                // indexes, so a claimed index is excluded only within the same group.
                GetNumberList.AddRange(ContainerIndexes);
                // Treasure entries with null data are skipped and never get a container ID.
                for (int i = 0; i < postQuest.treasureList.Count; ++i)
                {
                    CContainerData ContainerData = postQuest.treasureList[i].data;
                    if (ContainerData == null)
                    {
                        // マスターより中身空で設定してます。(phantasy_star_quest_extra.csv)
                        continue;
                    }
                    bool IsFindContainer = false;
                    for (int j = 0; j < GetNumberList.Count; ++j)
                    {
                        int number = GetNumberList[j];
                        // A slot set to -1 was already claimed by an earlier reward in this group;
                        // this keeps identical rewards apart.
                        if (number < 0)
                        {
                            continue;
                        }
                        if (ContainerCore.ITEM_ID[number] != ContainerData.GetItemID()) continue;
                        if (ContainerCore.LEVEL[number] != ContainerData.GetLevel()) continue;
                        if (ContainerCore.EXPERIENCE[number] != ContainerData.GetExperience()) continue;
                        if (ContainerCore.PROPERTY_0[number] != ContainerData.GetProperty(0)) continue;
                        if (ContainerCore.PROPERTY_1[number] != ContainerData.GetProperty(1)) continue;
                        if (ContainerCore.PROPERTY_2[number] != ContainerData.GetProperty(2)) continue;
                        if (ContainerCore.PROPERTY_3[number] != ContainerData.GetProperty(3)) continue;
                        if (ContainerCore.PROPERTY_4[number] != ContainerData.GetProperty(4)) continue;
                        if (ContainerCore.COSTUME_ID[number] != ContainerData.GetCostumeID()) continue;

                        ulong containerID = ulong.Parse(ContainerCore.CONTAINER_ID[number]);
                        ContainerData.SetContainerID(containerID);
                        // Example: two identical rewards whose matching server indexes are [7, 9].
                        // The first takes 7 and the list becomes [-1, 9]; the second skips -1 and
                        // takes 9.
                        GetNumberList[j] = -1;
                        IsFindContainer = true;
                        // itemGetList collects rewards whose item flag is not yet set, at most one
                        // entry per item ID; CreateItemConfirm passes it on as the new-item marks.
                        if (!ItemData.GetFlag(ContainerData.GetItemID()) &&
                            postQuest.itemGetList.Exists(
                                delegate(CContainerData data)
                            {
                                return data.GetItemID() == ContainerData.GetItemID();
                            }) == false)
                        {
                            postQuest.itemGetList.Add(ContainerData);
                        }
                        break;
                    }

                    // Every non-null treasure entry is expected to find a server container.
                    Global.Assert(IsFindContainer);
                }

                // 報酬のコンテナID取得
                GetNumberList.Clear();
                GetNumberList.AddRange(ContainerIndexes);
                
                // Unmatched entries are gathered and removed after the loop, so removal cannot
                // shift itemList while it is being indexed.
                List<CContainerData> removeList = new List<CContainerData>();
                for (int i = 0; i < postQuest.itemList.Count; ++i)
                {
                    CContainerData ContainerData = postQuest.itemList[i];
                    bool IsFindContainer = false;
                    for (int j = 0; j < GetNumberList.Count; ++j)
                    {
                        int number = GetNumberList[j];
                        if (number < 0)
                        {
                            continue;
                        }
                        if (ContainerCore.ITEM_ID[number] != ContainerData.GetItemID()) continue;
                        if (ContainerCore.LEVEL[number] != ContainerData.GetLevel()) continue;
                        if (ContainerCore.EXPERIENCE[number] != ContainerData.GetExperience()) continue;
                        if (ContainerCore.PROPERTY_0[number] != ContainerData.GetProperty(0)) continue;
                        if (ContainerCore.PROPERTY_1[number] != ContainerData.GetProperty(1)) continue;
                        if (ContainerCore.PROPERTY_2[number] != ContainerData.GetProperty(2)) continue;
                        if (ContainerCore.PROPERTY_3[number] != ContainerData.GetProperty(3)) continue;
                        if (ContainerCore.PROPERTY_4[number] != ContainerData.GetProperty(4)) continue;
                        if (ContainerCore.COSTUME_ID[number] != ContainerData.GetCostumeID()) continue;

                        ulong containerID = ulong.Parse(ContainerCore.CONTAINER_ID[number]);
                        ContainerData.SetContainerID(containerID);
                        GetNumberList[j] = -1;
                        IsFindContainer = true;
                        if (!ItemData.GetFlag(ContainerData.GetItemID()) &&
                            postQuest.itemGetList.Exists(
                                delegate(CContainerData data)
                                {
                                    return data.GetItemID() == ContainerData.GetItemID();
                                }) == false)
                        {
                            postQuest.itemGetList.Add(ContainerData);
                        }
                        break;
                    }
                    // A normal reward with no matching container only warns, and the entry is
                    // dropped from itemList, so ITEM_CONFIRM neither shows it nor counts it.
                    if (IsFindContainer == false)
                    {
                        //途中で倉庫から消してたら見つかりません。（常闇、光輝で発生）
                        Global.Warn();
                        removeList.Add(ContainerData);
                    }
                }

                if (removeList.Count > 0)
                {
                    for (int i = 0; i < removeList.Count; ++i)
                    {
                        postQuest.itemList.Remove(removeList[i]);
                    }
                }

                // 特別報酬のコンテナID取得
                GetNumberList.Clear();
                GetNumberList.AddRange(ContainerIndexes);
                // arrayPrizeList is an array of lists; each entry of each list is matched the same
                // way, and an entry left without a match is asserted.
                for (int i = 0; i < postQuest.arrayPrizeList.Length; ++i)
                {
                    for (int j = 0; j < postQuest.arrayPrizeList[i].Count; ++j)
                    {
                        CContainerData ContainerData = postQuest.arrayPrizeList[i][j];
                        bool IsFindContainer = false;
                        for (int k = 0; k < GetNumberList.Count; ++k)
                        {
                            int number = GetNumberList[k];
                            if (number < 0)
                            {
                                continue;
                            }
                            if (ContainerCore.ITEM_ID[number] != ContainerData.GetItemID()) continue;
                            if (ContainerCore.LEVEL[number] != ContainerData.GetLevel()) continue;
                            if (ContainerCore.EXPERIENCE[number] != ContainerData.GetExperience()) continue;
                            if (ContainerCore.PROPERTY_0[number] != ContainerData.GetProperty(0)) continue;
                            if (ContainerCore.PROPERTY_1[number] != ContainerData.GetProperty(1)) continue;
                            if (ContainerCore.PROPERTY_2[number] != ContainerData.GetProperty(2)) continue;
                            if (ContainerCore.PROPERTY_3[number] != ContainerData.GetProperty(3)) continue;
                            if (ContainerCore.PROPERTY_4[number] != ContainerData.GetProperty(4)) continue;
                            if (ContainerCore.COSTUME_ID[number] != ContainerData.GetCostumeID()) continue;

                            ulong containerID = ulong.Parse(ContainerCore.CONTAINER_ID[number]);
                            ContainerData.SetContainerID(containerID);
                            GetNumberList[k] = -1;
                            IsFindContainer = true;
                            if (!ItemData.GetFlag(ContainerData.GetItemID()) &&
                                postQuest.itemGetList.Exists(
                                    delegate(CContainerData data)
                                {
                                    return data.GetItemID() == ContainerData.GetItemID();
                                }) == false)
                            {
                                postQuest.itemGetList.Add(ContainerData);
                            }
                            break;
                        }
                        Global.Assert(IsFindContainer);
                    }
                }
            }

            // 各情報を破棄したのでCValiableDataMgrのデータがない状態になってる・・・
            CValiableDataMgr.PLAYER.Init(SYNC_PLAYER_DATA.GET_PLAYER_BASE(), SYNC_PLAYER_DATA.GET_PLAYER_FLUCTUATE());
            // Only after the checks and matching above are the local data stores rebuilt from the
            // response, one Init per store, with development taking both its core and fluctuate
            // parts.
            CValiableDataMgr.PARTY.Init(SYNC_PLAYER_DATA.GET_PARTY_CORE());
            CValiableDataMgr.CONTAINER.Init(SYNC_PLAYER_DATA.GET_CONTAINER_CORE());
            CValiableDataMgr.BASKET.Init(SYNC_PLAYER_DATA.GET_BASKET_CORE());
            CValiableDataMgr.CHARACTER.Init(SYNC_PLAYER_DATA.GET_CHARACTER_CORE());
            CValiableDataMgr.RECIPE.Init(SYNC_PLAYER_DATA.GET_RECIPE_CORE());
            CValiableDataMgr.RECIPE_BOOK.Init(SYNC_PLAYER_DATA.GET_RECIPE_BOOK_CORE());
            CValiableDataMgr.QUEST.Init(SYNC_PLAYER_DATA.GET_QUEST_CORE());
            CValiableDataMgr.MIX.Init(SYNC_PLAYER_DATA.GET_MIX_CORE());
            CValiableDataMgr.EVENT.Init(SYNC_PLAYER_DATA.GET_EVENT_CORE());
            CValiableDataMgr.AREA.Init(SYNC_PLAYER_DATA.GET_AREA_CORE());
            CValiableDataMgr.WORLD.Init(SYNC_PLAYER_DATA.GET_WORLD_CORE());
            CValiableDataMgr.CUSTOMER.Init(SYNC_PLAYER_DATA.GET_CUSTOMER_CORE());
            CValiableDataMgr.CUSTOMER_AVAILABLE.Init(SYNC_PLAYER_DATA.GET_CUSTOMER_AVAILABLE_CORE());
            CValiableDataMgr.COSTUME_GALLERY.Init(SYNC_PLAYER_DATA.GET_COSTUME_GALLERY_CORE());
            CValiableDataMgr.BUILDING.Init(SYNC_PLAYER_DATA.GET_BUILDING_CORE());
            CValiableDataMgr.ITEM.Init(SYNC_PLAYER_DATA.GET_ITEM_CORE());
            CValiableDataMgr.MONSTER.Init(SYNC_PLAYER_DATA.GET_MONSTER_CORE());
            CValiableDataMgr.CHALLENGE.Init(SYNC_PLAYER_DATA.GET_CHALLENGE_CORE());

            CValiableDataMgr.DEVELOPMENT.Init(SYNC_PLAYER_DATA.GET_DEVELOPMENT_CORE(),
                                           SYNC_PLAYER_DATA.GET_DEVELOPMENT_FLUCTUATE());

            CValiableDataMgr.EVENT_CUSTOMER.Init(SYNC_PLAYER_DATA.GET_E_CUSTOMER_CORE());
            CValiableDataMgr.EVENT_CUSTOMER_AVAILABLE.Init(SYNC_PLAYER_DATA.GET_E_CUSTOMER_AVAILABLE_CORE());

            CValiableDataMgr.TIFANAS.Init(SYNC_PLAYER_DATA.GET_TIFANAS_CORE());
            CValiableDataMgr.HUNT_REQUEST.Init(SYNC_PLAYER_DATA.GET_HUNT_REQUEST_CORE());
            // Hunt rank, point and partition are copied straight from the response;
            // CreateSubjugatePoint reads the new hunt point from HUNT_REQUEST, which is
            // initialized just above.
            CNetMgr.HUNT_RANK = SYNC_PLAYER_DATA.HUNT_RANK;
            CNetMgr.HUNT_POINT = SYNC_PLAYER_DATA.HUNT_POINT;
			CNetMgr.HUNT_PARTITION = SYNC_PLAYER_DATA.HUNT_PARTITION;
            
            // ユーザが現在プレイ中のリクエストID
            CNetMgr.PLAYING_REQUEST_ID = SYNC_PLAYER_DATA.PLAYING_ID;

            // 最新のTOPバナー情報の構築
            CNetMgr.TOP_BANNER.Clear();
            // The banner list is cleared first, so it holds exactly the response's banners, and it
            // stays empty when none are sent.
            if (SYNC_PLAYER_DATA.TOP_BANNER.Length > 0)
            {
                for (int i = 0; i < SYNC_PLAYER_DATA.TOP_BANNER.Length; ++i)
                {
                    CNetMgr.TOP_BANNER.Add(SYNC_PLAYER_DATA.TOP_BANNER[i]);
                }
            }

            CGameData.GetReserveFriendList().Clear();

            // クエストを解放
            {
                // Day-limited areas can unlock the selected quest when an area banner allows the
                // current weekday.
                int activeAreaID = CGameData.GetActiveAreaID();
                CFixedAreaData fixedAreaData = CGameData.GetFixedAreaData(activeAreaID);
                bool isEpisodeCategoryDay = fixedAreaData.IsEpisodeCategoryDay();

                if (isEpisodeCategoryDay)
                {
                    DayOfWeek currentWeek = CGameData.GetCurrentTime().DayOfWeek;
                    // Weekday bit: Monday (1) gives 0x02 and Saturday (6) gives 0x40, while Sunday
                    // is mapped to 0x80 instead of 0x01.
                    int week = ((currentWeek == DayOfWeek.Sunday) ? 0x80 : (0x01 << (int)currentWeek));
                    CFixedBannerData fixedBannerData;

                    for (int i = 0; i < CGameData.GetFixedBannerDataNum(); ++i)
                    {
                        fixedBannerData = CGameData.GetFixedBannerData(i);
                        if (fixedBannerData == null)
                        {
                            Global.Warn();
                            continue;
                        }

                        // Only banners that link to an area and point at the active area count; a
                        // null banner warns and is skipped.
                        if (fixedBannerData.linkCategory != CFixedBannerData.LINK_CATEGORY.AREA) continue;
                        if (fixedBannerData.LinkNo != CGameData.GetActiveAreaID()) continue;
                        if ((fixedBannerData.dayLimit & (week)) != 0)
                        {
                            // The first banner whose dayLimit includes today's bit unlocks the
                            // quest, and the search stops there.
                            CGameData.SetUnlockedQuestID(CGameData.GetSelectedQuestID());
                            break;
                        }
                    }
                }
            }

            // スリジェ
            if (CGameData.IsAdjustQuestLevel())
            {
                // The level-adjust check comes first, so a quest that is both level-adjusted and a
                // hunt quest shows the level-up screen. Both point screens lead to POST_QUEST
                // through their click handlers.
                TransitionsState((int)STATE.LEVELUP_QUEST_POINT);
            }
            // 激闘
            else if (CGameData.IsSubjugateQuest())
            {
                TransitionsState((int)STATE.SUBJUGATE_POINT);
            }
            else
            {
                // For a quest that is neither of the above, a clear shows the reward presentation,
                // and any other end condition skips straight to the event-request check.
                CGameData.QUEST_END_CONDITION QuestEndCondition = CGameData.GetQuestEndCondition();
                // クリア
                if (QuestEndCondition == CGameData.QUEST_END_CONDITION.CLEAR)
                {
                    TransitionsState((int)STATE.POST_QUEST);
                }
                // 中断
                else
                {
                    TransitionsState((int)STATE.CHK_EVENTREQUEST_CONNECTING);
                }
            }
        }

        return true;
    }


    /// <summary>
    /// With no payload, the failure is treated as a transport error: after the dialog the sync is
    /// resent. With a payload, the server's error string is shown and closing the dialog returns to
    /// the title.
    /// </summary>
    protected bool CB_SYNC_PLAYER_F(E_PROTO _proto, object _param)
    {
        // 通信失敗
        Debug.Log("SYNC_PLAYER:Failure");

        // 操作できなくなったタッチ操作を再開
        CUIScreenMask.SetActive(false);

        bool isCritical = false;
        string message = string.Empty;
        if (_param == null)
        {
            message = CMessageManager.GetMessage(MSG_ID.SYSTEM_LOADING_DATA_ERROR, FONT_COLOR.NONE, true);
            isCritical = false;
        }
        else
        {
            // A payload that is not an S_RECV_SYNC_PLAYER_DATA makes the cast null, and the
            // PROTO_RESULT read fails.
            S_RECV_SYNC_PLAYER_DATA param = _param as S_RECV_SYNC_PLAYER_DATA;
            message = WebUtil.GetErrorString((int)E_PROTO.SYNC_PLAYER , param.PROTO_RESULT);
            isCritical = true;
        }

        // The follow-up action runs inside CloseDialog's completion callback, so the dialog is
        // closed before the resend or the title return starts.
        serverDialogOK.OpenDialog(message, CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL, 0,
            delegate(int userID)
            {
                serverDialogOK.CloseDialog(() =>
                    {
                        if (isCritical)
                        {
                            CSingleton<CMainMenuManager>.Instance.ReturnTitle();
                        }
                        else
                        {
                            CreateEndQuestConnecting();
                        }
                    }, true);
            });

        return true;
    }

    //レベルアップ分のクエストポイント加算
    private void CreateLevelupPoint()
    {
        // Turns the background on and builds the level-up quest-point screen from postQuest, with
        // the shared header at y = 704.
        CSingleton<CMainMenuManager>.Instance.SetActiveUIBG(true);
        CUIMMPostQuestLevelupQuestPoint script =
            CSingleton<CUIManager>.Instance.CreateUIParts(CUIManager.UI_PARTS_ID.MM_POSTQUEST_QP_POINT) as CUIMMPostQuestLevelupQuestPoint;
        CUIMMPostQuestLevelupQuestPoint.Description desc =
            new CUIMMPostQuestLevelupQuestPoint.Description(postQuest);
        script.Create(desc);
        mainParts = script;
        mainParts.callbackOnClickFunc = OnClickLevelupPoint;


        // The header is loaded from a prefab, parented under the 2D UI root and added to the
        // part's uiPartsList, so it is held with the part rather than on its own.
        GameObject prefab = CSingleton<CPrefabManager>.Instance.GetPrefab("UI/Common/MainHeader") as GameObject;
        GameObject instance = CSingleton<CInstanceManager>.Instance.Instantiate(prefab) as GameObject;
        CUIUtl.SetChildUIRoot2D(instance);
        CUIMainHeader.Description main_header_desc =
            new CUIMainHeader.Description("03_caption_04")    // 依頼を達成した
                .SetPosition(new Vector3(0, 704, 0))
                .SetType(CUIMainHeader.TYPE.NORMAL);

        mainHeader = instance.GetComponent<CUIMainHeader>();
        mainHeader.Create(main_header_desc);
        mainParts.uiPartsList.Add(instance);
    }

    private void OnClickLevelupPoint(int userId)
    {
        Debug.Log("OnClickLevelupPoint / " + userId);
        // Only userId 0 moves on; other IDs are logged and ignored.
        if (userId == 0)
        {
            CSoundManager.Instance.PlaySE(SE_ID.CURSOR01);
            TransitionsState((int)STATE.POST_QUEST);
        }
    }
    
    //-------------------------------------------------------------------
    // 討伐ポイント加算
    public enum SUBJUGATE_POINT_STATE
    {
        /// <summary>
        /// Steps advance with ++spState in this order; POINT_WINDOW is the default value, so a
        /// fresh scene starts at the point window.
        /// </summary>
        POINT_WINDOW,
        BONUS_WINDOW,
        FINISH
        ,
    }

    /// <summary>
    /// getHuntPointRewardIDListCnt is the position of the next reward to show in
    /// getHuntPointRewardIDList, and CreateSubjugatePoint resets it to 0.
    /// </summary>
    public int getHuntPointRewardIDListCnt;
    public List<int> getHuntPointRewardIDList = new List<int>();
    /// <summary>
    /// spState and pqState keep their enum defaults (POINT_WINDOW and PLAYER_WINDOW) until the
    /// click handlers advance them.
    /// </summary>
    public SUBJUGATE_POINT_STATE spState;
    public POST_QUEST_STATE pqState;

    private void CreateSubjugatePoint()
    {
        // The old hunt point was saved in postQuest before the sync; the new one comes from the
        // store rebuilt in the sync callback.
        uint oldHuntingPoint = postQuest.oldHuntRequestPoint;
        uint newHuntingPoint = CValiableDataMgr.HUNT_REQUEST.GetHuntRequestPoint();

        //受取可能なIDを設定する
        for (int i = 0; i < CGameData.GetFixedHuntPointRewardDataNum(); ++i)
        {
            // IDs whose reward is invalid or has no data are skipped.
            if (CGameData.IsHuntPointRewardIDValid(i) == false) continue;

            CFixedHuntPointRewardData huntPointRewardData = CGameData.GetFixedHuntPointRewardData(i);
            if (huntPointRewardData == null) continue;

            // A reward is collected when its threshold was crossed by this quest: old < threshold
            // <= new. Example: old 900, new 1200: thresholds 1000 and 1200 qualify, 900 was
            // already reached, and 1300 is not reached.
            if (((long)oldHuntingPoint) < huntPointRewardData.thresholdPoint &&
                huntPointRewardData.thresholdPoint <= ((long)newHuntingPoint))
            {
                getHuntPointRewardIDList.Add(i);
            }
        }

        getHuntPointRewardIDListCnt = 0;

        CSingleton<CMainMenuManager>.Instance.SetActiveUIBG(true);
        CUIMMPostQuestSubjugatePoint script =
            CSingleton<CUIManager>.Instance.CreateUIParts(CUIManager.UI_PARTS_ID.MM_POSTQUEST_SUBJUGATE_POINT) as CUIMMPostQuestSubjugatePoint;
        CUIMMPostQuestSubjugatePoint.Description desc =
            new CUIMMPostQuestSubjugatePoint.Description(postQuest);
        script.Create(desc);
        mainParts = script;
        mainParts.callbackOnClickFunc = OnClickSubjugatePoint;


        GameObject prefab = CSingleton<CPrefabManager>.Instance.GetPrefab("UI/Common/MainHeader") as GameObject;
        GameObject instance = CSingleton<CInstanceManager>.Instance.Instantiate(prefab) as GameObject;
        CUIUtl.SetChildUIRoot2D(instance);
        CUIMainHeader.Description main_header_desc =
            new CUIMainHeader.Description("03_caption_04")    // 依頼を達成した
                .SetPosition(new Vector3(0, 704, 0))
                .SetType(CUIMainHeader.TYPE.NORMAL);

        mainHeader = instance.GetComponent<CUIMainHeader>();
        mainHeader.Create(main_header_desc);
        mainParts.uiPartsList.Add(instance);
    }

    private void OnClickSubjugatePoint(int userId)
    {
        // One click shows the next hunt reward or finishes; steps that have nothing to show are
        // passed through in the same click.
        if (userId == 0)
        {
            CUIMMPostQuestSubjugatePoint script = mainParts as CUIMMPostQuestSubjugatePoint;
            while (true)
            {
                // While rewards remain, the state stays on BONUS_WINDOW so the next click shows
                // the next one; once they are used up, the state moves on.
                if (spState == SUBJUGATE_POINT_STATE.BONUS_WINDOW)
                {
                    if (getHuntPointRewardIDListCnt >= getHuntPointRewardIDList.Count)
                    //受け取り可能な報酬がないので次の画面にすすむ
                    {
                        ++spState;
                    }
                }
                else
                {
                    ++spState;
                }

                if (spState == SUBJUGATE_POINT_STATE.BONUS_WINDOW)
                {
                    // With no reward left, the loop continues, and the next pass advances to
                    // FINISH in the same click.
                    if (getHuntPointRewardIDListCnt >= getHuntPointRewardIDList.Count) continue;     //受け取り可能な報酬がないので次の画面にすすむ

                    // A true result from BonusWindow waits for the next click; a false result
                    // moves straight to the following reward. Trace with rewards [3, 5]: click 1
                    // goes from POINT_WINDOW to BONUS_WINDOW and shows 3, click 2 shows 5, and
                    // click 3 finds none left, reaches FINISH and moves to POST_QUEST.
                    if (script.BonusWindow(getHuntPointRewardIDList[getHuntPointRewardIDListCnt++])) break;
                }
                else if (spState == SUBJUGATE_POINT_STATE.FINISH)
                {
                    CSoundManager.Instance.PlaySE(SE_ID.CURSOR01);
                    TransitionsState((int)STATE.POST_QUEST);
                    break;
                }
                else
                {
                    // A click after FINISH pushes spState past the last value and lands here.
                    Global.Assert(false);
                    break;
                }
            }
        }
    }


    //-------------------------------------------------------------------
    // ポストクエスト
    private void CreatePostQuest()
    {
        // Builds the reward presentation from postQuest with the header at y = 844, then starts
        // character image loading and the player window animation.
        CSingleton<CMainMenuManager>.Instance.SetActiveUIBG(true);
        CUIMMPostQuest script =
            CSingleton<CUIManager>.Instance.CreateUIParts(CUIManager.UI_PARTS_ID.MM_POSTQUEST_POSTQUEST) as CUIMMPostQuest;
        CUIMMPostQuest.Description desc =
            new CUIMMPostQuest.Description(postQuest);
        script.Create(desc);
        mainParts = script;
        mainParts.callbackOnClickFunc = OnClickPostQuest;
        // Setting 0 opens Update's load gate, so CreateAfterLoad runs once the character loader
        // reports completion.
        stillLoadCondition = 0;//キャラ画像の読み込み開始
        GameObject prefab = CSingleton<CPrefabManager>.Instance.GetPrefab("UI/Common/MainHeader") as GameObject;
        GameObject instance = CSingleton<CInstanceManager>.Instance.Instantiate(prefab) as GameObject;
        CUIUtl.SetChildUIRoot2D(instance);
        CUIMainHeader.Description main_header_desc =
			new CUIMainHeader.Description("03_caption_04")    // 依頼を達成した
            .SetPosition(new Vector3(0, 844, 0))
            .SetType(CUIMainHeader.TYPE.NORMAL);

        mainHeader = instance.GetComponent<CUIMainHeader>();
        mainHeader.Create(main_header_desc);
        mainParts.uiPartsList.Add(instance);

        // Started by name so that OnClickPostQuest can stop it by the same name; Unity's
        // StopCoroutine with a string stops only coroutines started with that string.
        base.StartCoroutine("PlayerWindowAnimation");
    }

    /// <summary>
    /// Runs the UI part's animation enumerator as a coroutine owned by this scene, so the scene can
    /// stop it.
    /// </summary>
    private IEnumerator PlayerWindowAnimation()
    {
        CUIMMPostQuest script = mainParts as CUIMMPostQuest;
        return script.PlayerWindowAnimation();
    }

    /// <summary>
    /// One click, or one automatic call from ExtraNextProcess or LaterOnClick, advances pqState at
    /// least one step. Each step calls the UI part; true means something was shown and the loop
    /// waits, and false means the step was empty and the loop moves to the next step.
    /// </summary>
    private void OnClickPostQuest(int userId)
    {
        if (userId == 0)
        {
            CUIMMPostQuest script = mainParts as CUIMMPostQuest;
            while (true)
            {
                ++pqState;
                if (pqState == POST_QUEST_STATE.PLAYER_WINDOW_END)
                {
                    base.StopCoroutine("PlayerWindowAnimation");
                    // The player window animation is stopped before PlayerWindowEnd shows the
                    // window's final state.
                    if (script.PlayerWindowEnd()) break;
                }
                else if (pqState == POST_QUEST_STATE.BONUS_WINDOW)
                {
                    if (script.BonusWindowIn()) break;
                }
                else if (pqState == POST_QUEST_STATE.BONUS_WINDOW_0)
                {
                    // The four bonus steps pass sub-window indexes 0 to 3 to BonusWindowSub.
                    if (script.BonusWindowSub(0)) break;
                }
                else if (pqState == POST_QUEST_STATE.BONUS_WINDOW_1)
                {
                    if (script.BonusWindowSub(1)) break;
                }
                else if (pqState == POST_QUEST_STATE.BONUS_WINDOW_2)
                {
                    if (script.BonusWindowSub(2)) break;
                }
                else if (pqState == POST_QUEST_STATE.BONUS_WINDOW_3)
                {
                    if (script.BonusWindowSub(3)) break;
                }
                else if (pqState == POST_QUEST_STATE.TREASURE_WINDOW)
                {
                    if (script.TreasureWindowIn()) break;
                }
                else if ((int)POST_QUEST_STATE.TREASURE_WINDOW_OPEN_ST <= (int)pqState &&
                        (int)pqState <= (int)POST_QUEST_STATE.TREASURE_WINDOW_OPEN_ED)
                {
                    // The treasure index is the step offset: pqState 8 gives treasure 0 and
                    // pqState 22 gives treasure 14.
                    if (script.TreasureWindowEnd((int)pqState - (int)POST_QUEST_STATE.TREASURE_WINDOW_OPEN_ST)) break;
                }
                else if (pqState == POST_QUEST_STATE.FINISH)
                {
                    // While the mask is still up, the step goes back one value, so the next click
                    // reaches FINISH again instead of passing it.
                    if (CUIScreenMask.IsActive()) //getItemWindowEndCoroutine内でスクリーンマスクが終わるのを待つ
                    {
                        --pqState;
                        break;
                    }
                    CSoundManager.Instance.PlaySE(SE_ID.CURSOR01);
                    // Items that survived the container matching go to the received-items list
                    // first; otherwise a friend offer follows when a helper can be offered, and
                    // the event-request check comes last.
                    if (postQuest.itemList.Count > 0)
                    {
                        TransitionsState((int)STATE.ITEM_CONFIRM);
                    }
                    else if (IsEnableApplyFriend())
                    {
                        TransitionsState((int)STATE.APPLY_FRIEND);
                    }
                    else
                    {
                        TransitionsState((int)STATE.CHK_EVENTREQUEST_CONNECTING);
                    }
                    break;
                }
                else
                {
                    Global.Assert(false);
                    break;
                }
            }
        }
    }


    //-------------------------------------------------------------------
    // アイテム所持確認
    private void CreateItemConfirm()
    {
        // Both lists are turned into container IDs, so they rely on the sync callback having set
        // those IDs on each entry.
        List<ulong> itemList = postQuest.itemList.ConvertAll<ulong>(
            delegate(CContainerData data)
            {
                return data.GetContainerID();
            });

        List<ulong> itemGetList = postQuest.itemGetList.ConvertAll<ulong>(
            delegate(CContainerData data)
            {
                return data.GetContainerID();
            });

        CUIGeneralSelectItem script =
            CSingleton<CUIManager>.Instance.CreateUIParts(CUIManager.UI_PARTS_ID.GENERAL_SELECT_ITEM) as CUIGeneralSelectItem;
        // The item list opens in info mode, with the itemGetList IDs passed to NewItem.
        CUIGeneralSelectItem.Description desc =
            new CUIGeneralSelectItem.Description(itemList).IsInfo().NewItem(itemGetList);
        script.Create(desc);
        mainParts = script;
        mainParts.callbackOnClickFunc = OnClickItemConfirm;


        GameObject prefab = CSingleton<CPrefabManager>.Instance.GetPrefab("UI/Common/MainHeader") as GameObject;
        GameObject instance = CSingleton<CInstanceManager>.Instance.Instantiate(prefab) as GameObject;
        CUIUtl.SetChildUIRoot2D(instance);
        CUIMainHeader.Description main_header_desc =
            new CUIMainHeader.Description("06_caption_03")    // もらったアイテム
                .SetPosition(new Vector3(0, 746, 0))
                .SetType(CUIMainHeader.TYPE.NORMAL);

        mainHeader = instance.GetComponent<CUIMainHeader>();
        mainHeader.Create(main_header_desc);
        mainParts.uiPartsList.Add(instance);
    }


    //依頼申請受理アイテムから元に戻れないようにする。
    private void OnClickItemConfirm(int userId)
    {
        // Only userId -1000 leaves this screen, and it follows the same friend-offer rule as the
        // end of the reward presentation.
        if (userId == -1000)
        {
            if (IsEnableApplyFriend())
            {
                TransitionsState((int)STATE.APPLY_FRIEND);
            }
            else
            {
                TransitionsState((int)STATE.CHK_EVENTREQUEST_CONNECTING);
            }
        }
    }

    //-------------------------------------------------------------------
    // 依頼申請受理
    private void CreateApplyFriend()
    {
        CUIFriendApplication script =
            CSingleton<CUIManager>.Instance.CreateUIParts(CUIManager.UI_PARTS_ID.FRIEND_APPLICATION) as CUIFriendApplication;
        CUIFriendApplication.Description desc =
            new CUIFriendApplication.Description();
        // Here mainParts and the callback are set before script.Create is called, unlike the other
        // screens.
        mainParts = script;
        mainParts.callbackOnClickFunc = OnClickApplyFriend;
        script.Create(desc);
    }

    private void OnClickApplyFriend(int userId)
    {
        // 0 sends the friend request; 1 skips to the event-request check; other IDs are ignored.
        if (userId == 0)
        {
            TransitionsState((int)STATE.APPLY_FRIEND_CONNECTING);
        }
        else if (userId == 1)
        {
            TransitionsState((int)STATE.CHK_EVENTREQUEST_CONNECTING);
        }
    }

    private bool IsEnableApplyFriend()
    {
        CFriendData friendData = CGameData.GetAssistFriendData();
        if (friendData == null) return false;
        // No offer is made without a helper or when the helper is already in the friend list (a
        // friend, or a request either way).
        if (CGameData.IsFriendList(friendData.GetFriendID(), false) == true) return false;
        return true;
    }

    private void CreateApplyFriendConnecting()
    {
        CFriendData friendData = CGameData.GetAssistFriendData();
        Global.Assert(friendData != null);
        // A helper with friend code "0" gets the limit message and no request is sent; closing the
        // dialog goes straight to the event-request check.
        if ("0" == friendData.GetFriendID())   // フレンドコード 0で失敗になるので対応
        {
            serverDialogOK.OpenDialog(
            CMessageManager.GetMessage(MSG_ID.SYSTEM_FRIENDREQUEST_URMAX, FONT_COLOR.NONE, true),
            CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL, 0,
            delegate(int userID)
            {
                serverDialogOK.CloseDialog(() =>
                {
                    TransitionsState((int)STATE.CHK_EVENTREQUEST_CONNECTING);
                }, true);
            });
        }
        else
        {
            // データ通信
            S_SEND_FRIEND_COMMAND_DATA SEND_DATA = new S_SEND_FRIEND_COMMAND_DATA();
            // A REQUEST command for the helper's friend ID, with callbacks registered before the
            // send and the touch mask raised while it is pending.
            SEND_DATA.COMMAND = (byte)DefsFixEnum.E_FIX_DEFS_FRIEND_COMMAND.REQUEST;
            SEND_DATA.FRIEND_ID = friendData.GetFriendID();

            CProtocolMgr.RegCallBack(E_PROTO.FRIEND_COMMAND, CB_FRIEND_REQUEST_S, CB_FRIEND_REQUEST_F);
            CProtocolMgr.Send(E_PROTO.FRIEND_COMMAND, SEND_DATA);

            CUIScreenMask.SetActive(true);
            CUIScreenMask.SetDepth(200);
            CUIScreenMask.SetColorColorMask(new Color(0.0f, 0.0f, 0.0f, 0.0f));
        }
    }

    /// <summary>
    /// The request is recorded locally for the helper before the chain moves on to the
    /// event-request check.
    /// </summary>
    protected bool CB_FRIEND_REQUEST_S(E_PROTO _proto, object _param)
    {
        // 通信成功
        Debug.Log("FRIEND_REQUEST:Success");

        // 操作できなくなったタッチ操作を再開
        CUIScreenMask.SetActive(false);

        CGameData.ApplicationFriend(CGameData.GetAssistFriendData());

        TransitionsState((int)STATE.CHK_EVENTREQUEST_CONNECTING);
        return true;
    }

    /// <summary>
    /// Three outcomes after the dialog: with no payload the request is resent; for known server
    /// results the chain continues; any other result returns to the title.
    /// </summary>
    protected bool CB_FRIEND_REQUEST_F(E_PROTO _proto, object _param)
    {
        // 通信失敗
        Debug.Log("FRIEND_REQUEST:Failure");

        // 操作できなくなったタッチ操作を再開
        CUIScreenMask.SetActive(false);

        bool isCritical = false;
        bool isResend = false;
        string message = string.Empty;

        if (_param == null)
        {
            message = CMessageManager.GetMessage(MSG_ID.SYSTEM_LOADING_DATA_ERROR, FONT_COLOR.NONE, true);
            isResend = true;
        }
        else
        {
            S_RECV_FRIEND_COMMAND_DATA param = _param as S_RECV_FRIEND_COMMAND_DATA;
			// Result 10 shows SYSTEM_FRIENDREQUEST_IMMAX, 11 shows SYSTEM_FRIENDREQUEST_URMAX, and
			// 14 or 15 show SYSTEM_FRIENDREQUEST_ALREADY; each of these continues to the
			// event-request check without a retry.
			if (param.PROTO_RESULT == 10)
            {
                message = CMessageManager.GetMessage(MSG_ID.SYSTEM_FRIENDREQUEST_IMMAX, FONT_COLOR.NONE, true);
            }
			else if (param.PROTO_RESULT == 11)
            {
                message = CMessageManager.GetMessage(MSG_ID.SYSTEM_FRIENDREQUEST_URMAX, FONT_COLOR.NONE, true);
            }
			else if (param.PROTO_RESULT == 14 || param.PROTO_RESULT == 15)
            {
                message = CMessageManager.GetMessage(MSG_ID.SYSTEM_FRIENDREQUEST_ALREADY, FONT_COLOR.NONE, true);
			}
			else
			{
	            // Every other result shows the server's error string and is critical.
	            message = WebUtil.GetErrorString((int)E_PROTO.FRIEND_COMMAND, param.PROTO_RESULT);
				isCritical = true;
			}
        }

        serverDialogOK.OpenDialog(message, CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL, 0,
            delegate(int userID)
            {
                serverDialogOK.CloseDialog(() =>
                    {
                        if (isCritical)
                        {
                            CSingleton<CMainMenuManager>.Instance.ReturnTitle();
                        }
						else if (isResend)
						{
							CreateApplyFriendConnecting();
						}
                        else
                        {
                            TransitionsState((int)STATE.CHK_EVENTREQUEST_CONNECTING);
                        }
                    }, true);
            });

        return true;
    }

    //--------------------------------------------------------------
    //エンドイベントを確認
    private void CreateChkEventRequestConnecting()
    {
        // The request body is an empty JSONPack.
        JSONPack sendData = new JSONPack();

        CProtocolMgr.RegCallBack(E_PROTO.CHECK_EVENTREQUEST, CB_CHECK_EVENTREQUEST_S, CB_CHECK_EVENTREQUEST_F);
        CProtocolMgr.Send(E_PROTO.CHECK_EVENTREQUEST, sendData);

        CUIScreenMask.SetActive(true);
        CUIScreenMask.SetDepth(200);
        CUIScreenMask.SetColorColorMask(new Color(0.0f, 0.0f, 0.0f, 0.0f));
    }

    /// <summary>
    /// Rebuilds the event-request links and the last-delivered event IDs from the response, clears
    /// flagged event points on every character, and then moves on to the town update.
    /// </summary>
    protected bool CB_CHECK_EVENTREQUEST_S(E_PROTO _proto, object _param)
    {
        // 通信成功
        Debug.Log("CHECK_EVENTREQUEST:Success");

        // A payload of another type makes the cast null, and the reads below fail.
        S_RECV_CHECK_EVENTREQUEST_DATA recvData = _param as S_RECV_CHECK_EVENTREQUEST_DATA;

        // The links and the three delivered-ID slots are reset first, so any slot the response
        // does not mention stays at 255.
        CGameData.eventRequestIDLinkList.Clear();

        for (int i = 0; i < 3; ++i)
        {
            CGameData.GetPlayerData().SetLastDeliverEventID(255, i);
        }

        for (int i = 0; i < recvData.EVENT_REQUEST_ID_ID.Length; ++i)
        {
            CGameData.eventRequestIDLinkList.Add(new CGameData.CEventRequestIDLink(recvData.EVENT_REQUEST_ID_ID[i], recvData.EVENT_REQUEST_ID_LINK[i]));
            // EVENT_REQUEST_ID_LINK gives the slot index and EVENT_REQUEST_ID_ID the value stored
            // there, cast to a byte.
            CGameData.GetPlayerData().SetLastDeliverEventID((byte)recvData.EVENT_REQUEST_ID_ID[i], recvData.EVENT_REQUEST_ID_LINK[i]);
        }
        // The EP array may be absent; each index i that holds 1 sets event point slot i to 0 on
        // every character.
        if (recvData.EVENT_REQUEST_ID_EP != null)
        {
            for (int i = 0; i < recvData.EVENT_REQUEST_ID_EP.Length; ++i)
            {
                if (recvData.EVENT_REQUEST_ID_EP[i] == 1)
                {
                    for (int j = 0; j < CGameData.GetCharacterDataNum(); ++j)
                    {
                        CGameData.GetCharacterData(j).SetEventPoint(0, i);
                    }
                }
            }
        }

        // The mask is removed only after the data has been updated.
        CUIScreenMask.SetActive(false);
        TransitionsState((int)STATE.TOWN_CONNECTING);
        return true;
    }

    protected bool CB_CHECK_EVENTREQUEST_F(E_PROTO _proto, object _param)
    {
        // 通信失敗
        Debug.Log("CHECK_EVENTREQUEST:Failure");

        // 操作できなくなったタッチ操作を再開
        CUIScreenMask.SetActive(false);
        // Unlike the other failure handlers, this one also starts a fade-in before the dialog; the
        // retry and title rules are the same as for the sync failure.
        CFade.Instance.StartFade(Color.black, true, 0.3f);

        bool isCritical = false;
        string message = string.Empty;
        if (_param == null)
        {
            message = CMessageManager.GetMessage(MSG_ID.SYSTEM_LOADING_DATA_ERROR, FONT_COLOR.NONE, true);
            isCritical = false;
        }
        else
        {
            S_RECV_CHECK_EVENTREQUEST_DATA param = _param as S_RECV_CHECK_EVENTREQUEST_DATA;
            message = WebUtil.GetErrorString((int)E_PROTO.CHECK_EVENTREQUEST, param.PROTO_RESULT);
            isCritical = true;
        }

        serverDialogOK.OpenDialog(message, CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL, 0,
            delegate(int userID)
            {
                serverDialogOK.CloseDialog(() =>
                {
                    if (isCritical)
                    {
                        CSingleton<CMainMenuManager>.Instance.ReturnTitle();
                    }
                    else
                    {
                        CreateChkEventRequestConnecting();
                    }
                }, true);
            });

        return true;
    }

    //-------------------------------------------------------------------
    // 街画面
    private void CreateTownConnecting()
    {
        // The customer update runs before SetupSendUpdateEditData fills the request.
        CGameData.UpdateCustomer(false);

        // データ通信
        S_SEND_UPDATE_EDIT_DATA SEND_DATA = new S_SEND_UPDATE_EDIT_DATA();
        CGameData.SetupSendUpdateEditData(SEND_DATA, false);

        CProtocolMgr.RegCallBack(E_PROTO.UPDATE_EDIT, CB_UPDATE_EDIT_S, CB_UPDATE_EDIT_F);
        CProtocolMgr.Send(E_PROTO.UPDATE_EDIT, SEND_DATA);

        CUIScreenMask.SetActive(true);
        CUIScreenMask.SetDepth(200);
        CUIScreenMask.SetColorColorMask(new Color(0.0f, 0.0f, 0.0f, 0.0f));
    }

    /// <summary>
    /// Success moves to FINISH; no response data is read.
    /// </summary>
    protected bool CB_UPDATE_EDIT_S(E_PROTO _proto, object _param)
    {
        // 通信成功
        Debug.Log("UPDATE_EDIT:Success");

        // 操作できなくなったタッチ操作を再開
        CUIScreenMask.SetActive(false);

        TransitionsState((int)STATE.FINISH);
        return true;
    }

    /// <summary>
    /// With no payload the update is resent after the dialog; with a payload, the server's error
    /// string is shown and the game returns to the title.
    /// </summary>
    protected bool CB_UPDATE_EDIT_F(E_PROTO _proto, object _param)
    {
        // 通信失敗
        Debug.Log("UPDATE_EDIT:Failure");

        // 操作できなくなったタッチ操作を再開
        CUIScreenMask.SetActive(false);

        bool isCritical = false;
        string message = string.Empty;
        if (_param == null)
        {
            message = CMessageManager.GetMessage(MSG_ID.SYSTEM_LOADING_DATA_ERROR, FONT_COLOR.NONE, true);
            isCritical = false;
        }
        else
        {
            S_RECV_UPDATE_EDIT_DATA param = _param as S_RECV_UPDATE_EDIT_DATA;
            message = WebUtil.GetErrorString((int)E_PROTO.UPDATE_EDIT, param.PROTO_RESULT);
            isCritical = true;
        }

        serverDialogOK.OpenDialog(message, CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL, 0,
            delegate(int userID)
            {
                serverDialogOK.CloseDialog(() =>
                {
                    if (isCritical)
                    {
                        CSingleton<CMainMenuManager>.Instance.ReturnTitle();
                    }
                    else
                    {
                        CreateTownConnecting();
                    }
                }, true);
            });

        return true;
    }

    //- クエスト後処理
    private void CreateFinish()
    {
        // Volatile quest data is cleared on both branches before the scene changes.
        CGameData.ClearQuestVolatileData();

        // 迎撃クエスト or 激闘クエスト
        if (CGameData.IsInterceptQuest() || CGameData.IsSubjugateQuest())
        {
            // Intercept and hunt quests clear both quest flags, set quest ID 2 and switch to the
            // edit scene.
            CGameData.SetInterceptQuest(false);
            CGameData.SetSubjugateQuestHistory(false);
            CGameData.SetQuestID(2);    // 編成前の街に戻る
            CSingleton<CMainMenuManager>.Instance.ChangeMainMunuScene(CSceneManager.SCENE.MM_EDIT);
        }
        else
        {
            // Every other quest fires the quest-clear trigger and loads the event scene, passing
            // the main menu's load cleanup as the callback.
            CEventScene.Trigger = EVENT.TRIGGER_TYPE.QUEST_CLEAR;
            CSceneManager.Instance.LoadScene(CSceneManager.SCENE.EVENT, CSingleton<CMainMenuManager>.Instance.CleanupLoadScene, null, false);
        }
    }
    
    #region

    /// <summary>
    /// State for one pending automatic click: ActionSet is the armed flag, timer the time waited,
    /// past the step at arming, and ExtraAction the action Update runs while armed.
    /// </summary>
    bool ActionSet;
    float timer;
    POST_QUEST_STATE past;
    Action ExtraAction;

    /// <summary>
    /// Called from Update every frame in POST_QUEST. While an action is armed, it only runs that
    /// action; otherwise it reads the phase and either advances at once, arms a delayed advance, or
    /// does nothing.
    /// </summary>
    private void ExtraNextProcess()
    {
        if (ActionSet)
        {
            ExtraAction.Invoke();
            return;
        }
        

         
        CUIMMPostQuest script = mainParts as CUIMMPostQuest;
        switch (nowSkipState())
        {
            // After an item is obtained, or while a treasure is waiting to open, the next step
            // comes 0.4 seconds later through LaterOnClick.
            case FOR_SKIP_STATE.GET_ITEM_AFTER:
            case FOR_SKIP_STATE.OPEN_TREASURE:
                SetLaterOnClick();
                break;
            
            // Once the EXP, bonus list or treasure window animations have ended, the next step
            // runs on this frame, unless the mask is up.
            case FOR_SKIP_STATE.AFTER_GET_EXP:
            case FOR_SKIP_STATE.BONUS_LIST_ANIME_END:
            case FOR_SKIP_STATE.TREASURE_WINDOW_ANIME_END:
                if (!CUIScreenMask.IsActive())
                    OnClickPostQuest(0);
                break;


            // Phases not listed among the advancing cases, including GET_LAST_TREASURE, OVER_ID
            // and GET_ITEM_ANIMATION, fall to the default and wait for the user's click.
            case FOR_SKIP_STATE.GETTING_EXP:
            case FOR_SKIP_STATE.RANK_UP:
            case FOR_SKIP_STATE.BONUS_LIST_SETTING:
            case FOR_SKIP_STATE.BONUS_LIST_SLIDING:
            case FOR_SKIP_STATE.NO_TREASURE_NO_BONUS:
            case FOR_SKIP_STATE.NUM:
            default:
                break;

        }
        
    }

    /// <summary>
    /// Works out the phase from pqState plus the UI part's progress flags, and returns NUM outside
    /// POST_QUEST.
    /// </summary>
    public FOR_SKIP_STATE nowSkipState()
    {
        if ((int)currentState != (int)STATE.POST_QUEST)
            return FOR_SKIP_STATE.NUM;

        CUIMMPostQuest script;

        // 経験値付近
        switch (pqState)
        {
            case POST_QUEST_STATE.PLAYER_WINDOW:
            case POST_QUEST_STATE.PLAYER_WINDOW_END:
                // ランクアップ演出
                {
                    // When the rank changed, both player-window steps report RANK_UP, whatever the
                    // window's progress.
                    bool notRankUpFlag = (postQuest.oldRank == postQuest.nowRank);
                    if (!notRankUpFlag)
                    {
                        return FOR_SKIP_STATE.RANK_UP;
                    }
                    // ポストクエスト経験値付近演出
                    else
                    {
                        // Reports GETTING_EXP when IsPlayerWindowEnd is true and AFTER_GET_EXP
                        // when it is false.
                        script = mainParts as CUIMMPostQuest;
                        if (script.IsPlayerWindowEnd)
                            return FOR_SKIP_STATE.GETTING_EXP;
                        else
                            return FOR_SKIP_STATE.AFTER_GET_EXP;
                    }
                }

            // Not yet slid in is BONUS_LIST_SETTING, sliding is BONUS_LIST_SLIDING, and slid in is
            // NO_TREASURE_NO_BONUS when neither bonus nor treasure was won, or
            // BONUS_LIST_ANIME_END otherwise.
            case POST_QUEST_STATE.BONUS_WINDOW:
                script = mainParts as CUIMMPostQuest;
                if (script.IsBonusWindowIn)
                {
                    if (script.IsBonusWindowInAnimationEnd)
                    {
                        if (!script.IsGetBonus && !script.IsGetTreasure)
                            return FOR_SKIP_STATE.NO_TREASURE_NO_BONUS;
                        else
                            return FOR_SKIP_STATE.BONUS_LIST_ANIME_END;
                    }
                    else
                        return FOR_SKIP_STATE.BONUS_LIST_SLIDING;
                }
                else
                    return FOR_SKIP_STATE.BONUS_LIST_SETTING;

                
            // The same three-way split is applied to the treasure window, using its own in and
            // animation-end flags.
            case POST_QUEST_STATE.TREASURE_WINDOW:
                script = mainParts as CUIMMPostQuest;
                if (script.IsTreasureWindowIn)
                {
                    if (script.IsTreasureWindowInAnimationEnd)
                        return FOR_SKIP_STATE.TREASURE_WINDOW_ANIME_END;
                    else
                        return FOR_SKIP_STATE.TREASURE_WINDOW_SLIDING;
                }
                else
                    return FOR_SKIP_STATE.TREASURE_WINDOW_SETTING;


            default:
                // お宝付近演出
                if ((int)POST_QUEST_STATE.TREASURE_WINDOW_OPEN_ST <= (int)pqState &&
                    (int)pqState <= (int)POST_QUEST_STATE.TREASURE_WINDOW_OPEN_ED)
                {
                    // cuimm_quest_postquest.uiのst
                    int index = (int)pqState - (int)POST_QUEST_STATE.TREASURE_WINDOW_OPEN_ST;
                    script = mainParts as CUIMMPostQuest;
                    // The over-range check comes before any other treasure query for that index.
                    if (script.IsOverID(index))
                        return FOR_SKIP_STATE.OVER_ID;
                    if (script.IsOpenTreasureAnimationEnd(index))
                    {
                        if (script.IsLastTreasure(index))
                            return FOR_SKIP_STATE.GET_LAST_TREASURE;
                        else
                            return FOR_SKIP_STATE.GET_ITEM_AFTER;
                    }
                    else
                    {
                        // While the treasure animation is unfinished, an active mask means an item
                        // animation is playing; otherwise the treasure is waiting to open.
                        if(CUIScreenMask.IsActive())
                            return FOR_SKIP_STATE.GET_ITEM_ANIMATION;
                        else
                            return FOR_SKIP_STATE.OPEN_TREASURE;
                    }
                }
                else
                    return FOR_SKIP_STATE.NUM;
        }
    }

    /// <summary>
    /// Arms only when nothing is armed, so repeated calls on later frames do not restart the timer;
    /// it records the current step so that LaterOnClick can detect a change.
    /// </summary>
    void SetLaterOnClick()
    {
        if (!ActionSet)
        {
            timer = 0;
            past = pqState;
            ExtraAction = LaterOnClick;
            ActionSet = true;
        }
    }

    /// <summary>
    /// Runs each frame while armed and fires one click after 0.4 seconds of accumulated frame time
    /// on an unchanged step, about 24 frames at 60 fps; it then disarms.
    /// </summary>
    void LaterOnClick()
    {
        if (!ActionSet) 
            return;

        // An active mask clears the armed flag and the action.
        if (CUIScreenMask.IsActive())
        {
            ExtraAction = null;
            ActionSet = false;
        }
        // A click from the user that changed pqState cancels the pending click, so a step is not
        // advanced twice.
        if (past != pqState)
        {
            ExtraAction = null;
            ActionSet = false;
            return;
        }
        else
        {
            timer += Time.deltaTime;
            
            // After firing, everything is reset so that ExtraNextProcess can arm the next delayed
            // click.
            if (timer >= 0.4f)
            {
                OnClickPostQuest(0);
                ExtraAction = null;
                ActionSet = false;
                timer = 0;
                return;
            }
        }
    }
    #endregion


}
