/*
 * Handles the crafting screen's server replies and drives its per-frame state handlers. When a
 * request succeeds, the success callback copies the returned currency totals into player data and
 * reloads the mix core data. It then uses m_ServerType, which holds the kind of request that was
 * sent, to choose the next STATE. When a request fails, a dialog opens; closing it either resends
 * the same request (when no reply arrived) or returns to the title. Each Update_ handler builds
 * its UI part on its first frame, but only while m_bDestroyUIParts is clear, and turns the Return
 * input into a RETURN click. Click handlers first pass through UIOnClickControl, and menu choices
 * check the inventory before changing state and tearing the menu down.
 */
using UnityEngine;

namespace MIX
{
    public partial class CMix : MonoBehaviour
    {
        //--------------------------------------------------------------------------------
        // 調合の中身
        //--------------------------------------------------------------------------------

        private bool CB_MIX_SUCCESS(E_PROTO _proto, object _param)
        {
            UnityEngine.Debug.Log("MIX:Success");
            // The reply is kept in a field rather than a local because Update_Result reads
            // SUCCESS_TYPE and EXP from it on a later frame.
            m_RecvData = _param as S_RECV_MIX_DATA;

            // The server's totals overwrite the local ones before the switch, so every branch
            // below already sees the updated balances.
            CGameData.GetPlayerData().SetVirtualMoney((uint)m_RecvData.CURRENT_VIRTUAL_MONEY);//無課金通貨
            CGameData.GetPlayerData().SetPamelaPoint((uint)m_RecvData.CURRENT_PAMELA_POINT);// Pamela ポイント
            CGameData.GetPlayerData().SetGameMoney((uint)m_RecvData.CURRENT_GAME_MONEY);// 所持ゴールド

            // One success callback serves every request type, and m_ServerType tells them apart.
            switch (m_ServerType)
            {
                case SERVER_TYPE.SYNC:
                    CValiableDataMgr.MIX.Init(m_RecvData.GET_MIX_CORE());

                    // Sync後にチェック
                    if (!m_EventManager.IsValidEventID(EventID))
                    {
                        // The event manager is asked for a MIX-triggered event only when no valid
                        // event is already pending, so an event chosen earlier is not overwritten
                        // by the check that runs after the sync.
                        EventID = (EVENT.ID)m_EventManager.Check(EVENT.TRIGGER_TYPE.MIX);
                    }
                    if (m_EventManager.IsValidEventID(EventID))
                    {
                        // Update_EventWait waits until no fade is running before it starts the
                        // event.
                        SetState(STATE.EVENT_WAIT);
                    }
                    else
                    {
                        SetState(CMix.STATE.TOP_MENU);
                        CFade.Instance.StartFade(new Color(0, 0, 0), true, 0.3f);
                    }
                    break;

                case SERVER_TYPE.MIX_START:
                case SERVER_TYPE.MIX_START_COSTUME:
                    CValiableDataMgr.MIX.Init(m_RecvData.GET_MIX_CORE());

					// The pot at PotNo is expected to read OCCUPIED once the reply's core data has
					// been applied, which is why this check comes after Init.
					Global.Assert(CGameData.GetMixData(PotNo).GetState() == DefsFixEnum.E_FIX_DEFS_MIX_STATE.OCCUPIED, "調合を開始したのに釜が使用中になっていません PotNo:"+PotNo);
                    SetState(CMix.STATE.MIX_START);
                    break;

                case SERVER_TYPE.MIX_CANCEL:
                    CValiableDataMgr.MIX.Init(m_RecvData.GET_MIX_CORE());

                    // MixCancel runs after the reload, and the screen always returns to the top
                    // menu.
                    MixCancel();
                    SetState(CMix.STATE.TOP_MENU);
                    break;

                case SERVER_TYPE.MIX_COMPLETE:
                case SERVER_TYPE.MIX_RIGHT_NOW:
                    // Container IDs arrive as strings and are parsed one by one; for example
                    // ["12","34"] becomes {12,34}. ulong.Parse throws on an entry that is
                    // non-numeric or out of range.
                    ulong[] idList = new ulong[m_RecvData.CONTAINER_ID.Length];
                    for (int i = 0; i < m_RecvData.CONTAINER_ID.Length; ++i)
                    {
                        idList[i] = ulong.Parse(m_RecvData.CONTAINER_ID[i]);
                    }
                    // The second argument is true only for MIX_RIGHT_NOW. Unlike the other
                    // branches, this one runs MixComplete before the core data is reloaded.
                    MixComplete(idList, (m_ServerType == SERVER_TYPE.MIX_RIGHT_NOW));

                    CValiableDataMgr.MIX.Init(m_RecvData.GET_MIX_CORE());

					// After completion the pot must read VACANT. The message includes the actual
					// state to help diagnose a failed check.
					Global.Assert(CGameData.GetMixData(PotNo).GetState() == DefsFixEnum.E_FIX_DEFS_MIX_STATE.VACANT, "釜が空になっていません PotNo:"+PotNo + "  State:" + CGameData.GetMixData(PotNo).GetState());
                    SetState(CMix.STATE.RESULT);
                    break;

                case SERVER_TYPE.QUALITY_UP:
                case SERVER_TYPE.QUALITY_UP_BONUS:
                    CValiableDataMgr.MIX.Init(m_RecvData.GET_MIX_CORE());

                    // Both quality-up variants share one result state, and Update_Result picks the
                    // animation type from m_RecvData.SUCCESS_TYPE.
                    SetState(CMix.STATE.QUALITY_UP_RESULT);
                    break;

                case SERVER_TYPE.SALE:
                    CValiableDataMgr.MIX.Init(m_RecvData.GET_MIX_CORE());

                    // After the sale is applied, the screen stays in SALE only while sellable
                    // items remain; a count of zero or less sends it back to the top menu.
                    SaleRun();
                    if (GetSaleItemNum() <= 0)
                    {
                        SetState(CMix.STATE.TOP_MENU);
                    }
                    else
                    {
                        SetState(CMix.STATE.SALE);
                    }
                    break;

                case SERVER_TYPE.RECIPE_BOOK:
                    CValiableDataMgr.MIX.Init(m_RecvData.GET_MIX_CORE());

                    // The book ID is read from the open list before that list is torn down below.
                    BuyRecipeBookRun(m_UIRecipeBookList.GetRecipeBookID());
					if (m_UIRecipeBookList != null)
					{
						// The flag stays set until the part's destroy callback runs. While it is
						// set, each Update_ handler skips creating a new UI part, so the old and
						// new parts never coexist.
						m_bDestroyUIParts = true;
						m_UIRecipeBookList.callbackDestroyFunc = delegate() {
							m_bDestroyUIParts = false;
						};
						m_UIRecipeBookList.DestroyUIParts();
						m_UIRecipeBookList = null;
					}   

                    // If more books can be bought, the screen stays in BUY_RECIPE_BOOK. Because
                    // the list field is now null, Update_BuyRecipeBook rebuilds the list once the
                    // destroy callback clears the flag.
                    if (!IsExistBuyRecipeBook())
                    {
                        SetState(CMix.STATE.TOP_MENU);
                    }
                    else
                    {
                        SetState(CMix.STATE.BUY_RECIPE_BOOK);
                    }
                    break;
				case SERVER_TYPE.TUTORIAL:
					// The tutorial reply should carry exactly one container ID, and the ID is
					// stored only in that case.
					Global.Assert(m_RecvData.CONTAINER_ID.Length == 1, "チュートリアルで作成した杖のコンテナ番号が不正です");
					//コンテナ番号保存
					if (m_RecvData.CONTAINER_ID.Length==1)
					{
						ulong[] idListTutorial = new ulong[m_RecvData.CONTAINER_ID.Length];
						for (int i = 0; i < m_RecvData.CONTAINER_ID.Length; ++i)
						{
							idListTutorial[i] = ulong.Parse(m_RecvData.CONTAINER_ID[i]);
						}
						// The container entry found by ConfirmContainerID takes on the ID the
						// server returned for it.
						CGameData.GetContainerData(ConfirmContainerID).SetContainerID(idListTutorial[0]);
					}

					CValiableDataMgr.MIX.Init(m_RecvData.GET_MIX_CORE());
					//ストーリーへ戻る
					m_EventManager.RunEndProcess((int)EVENT.ID.TT01_260);
					// This closes out the tutorial event and hands over to the next scene; the
					// EXIT state keeps this screen from acting further.
					m_EventManager.ChangeNextScene();
					SetState(STATE.EXIT);
					break;
                default:
					// An unknown request type still reaches the reset of m_ServerState below.
					Global.Assert(false, "調合の通信タイプが不正です");
                    break;
            }
            // Every branch ends here, marking that no request is in progress any more.
            m_ServerState = SERVER_STATE.NONE;

            return true;
        }

        /// <summary>
        /// A null payload means no reply arrived, so the state becomes ERROR_CONNECTING and closing
        /// the dialog resends the same m_ServerType request. A payload means the server rejected
        /// the request, so the state becomes ERROR_CRITICAL and closing the dialog returns to the
        /// title.
        /// </summary>
        private bool CB_MIX_FAILURE(E_PROTO _proto, object _param)
        {
            UnityEngine.Debug.Log("MIX:Failure");

            // エラー文言表示
            string _msg = string.Empty;
            if (_param == null)
            {
                _msg = CMessageManager.GetMessage(MSG_ID.SYSTEM_LOADING_DATA_ERROR);
                m_ServerState = SERVER_STATE.ERROR_CONNECTING;  // 通信エラー系
            }
            else
            {
                S_RECV_MIX_DATA param = _param as S_RECV_MIX_DATA;
                // The text shown comes from the server's PROTO_RESULT code.
                _msg = WebUtil.GetErrorString(13, param.PROTO_RESULT);   // サーバーから返ってきたError文言取得
                m_ServerState = SERVER_STATE.ERROR_CRITICAL;    // 致命的エラー系
            }

            // The branch runs inside the close callback, so it acts only after the dialog has
            // finished closing, and it reads m_ServerState at that moment.
            m_MsgDialogOK.OpenDialog(_msg, CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL, 0, (int userID) =>
            {
                m_MsgDialogOK.CloseDialog(() =>
                {
                    if (m_ServerState == SERVER_STATE.ERROR_CONNECTING)
                    {
                        SendProtocol(m_ServerType);
                    }
                    else
                    {
                        CSingleton<CMainMenuManager>.Instance.ReturnTitle();
                    }
                }, true);
            });

            return true;
        }

        /// <summary>
        /// The container is the item list's selection when m_bLockItemList is set, and
        /// m_ConfirmContainerID otherwise. The container's current favorite flag is sent as
        /// LOCK_STATE, so the server receives whatever the local data holds at call time.
        /// </summary>
        public void SendProtocolLock()
        {
            // In list mode, going on without a list would dereference null when selectID is read.
            if (m_bLockItemList && m_UIItemList == null)
            {
                Global.Assert(false, "アイテムリストがありません");
                return;
            }

            S_SEND_UPDATE_LOCK_DATA send = new S_SEND_UPDATE_LOCK_DATA();
            ulong containerID = m_bLockItemList ? m_UIItemList.selectID : m_ConfirmContainerID;
            send.CONTAINER_ID		= containerID;
            send.LOCK_STATE		= CGameData.GetContainerData(containerID).IsFavorite();

            // The callbacks are registered again on every send, just before the request goes out.
            CProtocolMgr.RegCallBack(E_PROTO.UPDATE_LOCK, new CProtocolMgr.CallBackProtocol(CB_LOCK_SUCCESS), new CProtocolMgr.CallBackProtocol(CB_LOCK_FAILURE));
            CProtocolMgr.Send(E_PROTO.UPDATE_LOCK, send);
        }

        private bool CB_LOCK_SUCCESS(E_PROTO _proto, object _param)
        {
            UnityEngine.Debug.Log("Lock : Success");

            // The same mode flag that chose the container decides which state to return to.
            SetState(m_bLockItemList ? STATE.ITEM_LIST : STATE.RECIPE);
            m_ServerState = SERVER_STATE.NONE;

            return true;
        }

        /// <summary>
        /// This mirrors CB_MIX_FAILURE. A retry calls SendProtocolLock again, so the selection and
        /// favorite flag are read afresh.
        /// </summary>
        private bool CB_LOCK_FAILURE(E_PROTO _proto, object _param)
        {
            UnityEngine.Debug.Log("Lock : Failure");

            // エラー文言表示
            string _msg = string.Empty;

            if (_param == null)
            {
                _msg = CMessageManager.GetMessage(MSG_ID.SYSTEM_LOADING_DATA_ERROR);
                m_ServerState = SERVER_STATE.ERROR_CONNECTING;  // 通信エラー系
            }
            else
            {
                S_RECV_UPDATE_LOCK_DATA param = _param as S_RECV_UPDATE_LOCK_DATA;
                _msg = WebUtil.GetErrorString(48, param.PROTO_RESULT); // サーバーから返ってきたError文言取得
                m_ServerState = SERVER_STATE.ERROR_CRITICAL;    // 致命的エラー系
            }

            m_MsgDialogOK.OpenDialog(_msg, CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL, 0, (int userID) =>
            {
                m_MsgDialogOK.CloseDialog(() =>
                {
                    if (m_ServerState == SERVER_STATE.ERROR_CONNECTING)
                    {
                        SendProtocolLock();
                    }
                    else
                    {
                        CSingleton<CMainMenuManager>.Instance.ReturnTitle();
                    }

                }, true);
            });

            return true;
        }

        //--------------------------------------------------------------------------------
        // ステート
        //--------------------------------------------------------------------------------

        // トップメニュー
        private void Update_TopMenu()
        {
            // The menu is built on the first frame of TOP_MENU, focused on PotNo; later frames
            // only update it. Unlike the other handlers, this one does not check
            // m_bDestroyUIParts.
            if (m_UIMenuList == null)
            {
                m_UIMenuList = CSingleton<CUIManager>.Instance.CreateUIParts(CUIManager.UI_PARTS_ID.MIX_MENU) as CUIMixMenu;
                m_UIMenuList.callbackOnClickFunc = UIMenuListOnClick;
                CUIMixMenu.Description description = new CUIMixMenu.Description().SetFocusPotNo(PotNo);
                m_UIMenuList.Create(description);
                m_TopMenuObject.SetActive(true);

                // Quest and edit navigation are disabled during the tutorial.
                if (IsTutorial())
                {
                    m_UIMenuList.SetEnableQuestButton(false);
                    m_UIMenuList.SetEnableEditButton(false);
                }
                //チュートリアル制御
                OnClickTutorial(-1);
            }
            else
            {
                m_UIMenuList.Update();
            }
        }

        // レシピリスト
        private void Update_RecipeList()
        {
            if (m_UIRecipeList == null)
            {
                if (!m_bDestroyUIParts)
                {
                    m_UIRecipeList = CSingleton<CUIManager>.Instance.CreateUIParts(CUIManager.UI_PARTS_ID.MIX_RECIPE_LIST) as CUIMixRecipeList;
                    m_UIRecipeList.callbackOnClickFunc = UIRecipeListOnClick;
                    // The same handler serves RECIPE, where the list only views recipes, and other
                    // states, where it selects one.
                    CUIMixRecipeList.TYPE type = State == STATE.RECIPE ? CUIMixRecipeList.TYPE.VIEW : CUIMixRecipeList.TYPE.SELECT;
                    CUIMixRecipeList.Description description = new CUIMixRecipeList.Description(type);
                    m_UIRecipeList.Create(description);
                    // The starting recipe is list entry 0, or entry 2 during the tutorial, so a
                    // tutorial list shorter than three entries would throw.
                    RecipeID = m_UIRecipeList.GetRecipeList()[IsTutorial() ? 2 : 0];
                }
            }
            else
            {
                m_UIRecipeList.Update();

                // The Return input is routed through the click handler as a RETURN click, so
                // UIOnClickControl's overlay checks apply to it as well.
                if (Global.IsReturn())
                {
                    UIRecipeListOnClick((int)USER_ID.RETURN);
                }
            }
        }

        /// <summary>
        /// This handler only keeps an existing recipe list updated and never creates one.
        /// </summary>
        private void Update_NumSelect()
        {
            if (m_UIRecipeList != null)
            {
                m_UIRecipeList.Update();
            }
        }

        // カテゴリ選択
        private void Update_CategorySelect()
        {
            if (m_UICategoryList == null)
            {
                if (!m_bDestroyUIParts)
                {
                    m_UICategoryList = CSingleton<CUIManager>.Instance.CreateUIParts(CUIManager.UI_PARTS_ID.MIX_CATEGORY_LIST) as CUIMixCategoryList;
                    m_UICategoryList.callbackOnClickFunc = UICategoryListOnClick;
                    CUIMixCategoryList.Description description = new CUIMixCategoryList.Description();
                    m_UICategoryList.Create(description);
                    // The dialog selector is reset whenever the category list is built.
                    m_SelectNo = 0;
                    //チュートリアル制御
                    OnClickTutorial(-1);
                }
            }
            else
            {
                m_UICategoryList.Update();

                if (Global.IsReturn())
                {
                    UICategoryListOnClick((int)USER_ID.RETURN);
                }
            }
        }

        // 素材選択
        private void Update_MaterialSelect()
        {
            // This item list is not updated each frame here, unlike the recipe and category lists.
            if (m_UIItemList == null)
            {
                if (!m_bDestroyUIParts)
                {
                    m_UIItemList = CSingleton<CUIManager>.Instance.CreateUIParts(CUIManager.UI_PARTS_ID.MIX_ITEM_LIST) as CUIMixItemList;
                    m_UIItemList.callbackOnClickFunc = UIMaterialSelectOnClick;
                    CUIMixItemList.Description description = new CUIMixItemList.Description(CUIMixItemList.TYPE.MATERIAL);
                    m_UIItemList.Create(description);
                }
            }
            else
            {
                if (Global.IsReturn())
                {
                    UIMaterialSelectOnClick((int)USER_ID.RETURN);
                }
            }
        }

        // 性格選択
        private void Update_PropertySelect()
        {
            if (m_UIPropertyList == null)
            {
                if (!m_bDestroyUIParts)
                {
                    m_UIPropertyList = CSingleton<CUIManager>.Instance.CreateUIParts(CUIManager.UI_PARTS_ID.MIX_PROPERTY_LIST) as CUIMixPropertyList;
                    m_UIPropertyList.callbackOnClickFunc = UIPropertyListOnClick;
                    CUIMixPropertyList.Description description = new CUIMixPropertyList.Description(CUIMixPropertyList.TYPE.MIX);
                    m_UIPropertyList.Create(description);
                }
            }
            else
            {
                if (Global.IsReturn())
                {
                    UIPropertyListOnClick((int)USER_ID.RETURN);
                }
            }
        }

        // 結果
        private void Update_Result()
        {
            if (m_UIResultParts == null)
            {
                if (!m_bDestroyUIParts)
                {
                    m_UIResultParts = CSingleton<CUIManager>.Instance.CreateUIParts(CUIManager.UI_PARTS_ID.MIX_RESULT) as CUIMixResult;
                    m_UIResultParts.callbackOnClickFunc = UIResultOnClick;

                    // The type starts as COMPLETE. For QUALITY_UP_RESULT it becomes LIMIT_BREAK
                    // when any limit-break material was used, NORMAL when the base item is at max
                    // level, and otherwise QUALITY_UP_BASE offset by SUCCESS_TYPE; for example,
                    // SUCCESS_TYPE 2 gives the enum value two past QUALITY_UP_BASE. MIX_START uses
                    // START.
                    CUIMixResult.TYPE type = CUIMixResult.TYPE.COMPLETE;
                    if (State == STATE.QUALITY_UP_RESULT)
                    {
                        int materialNum = GetLimitBreakItemNum(GetQUValidMaterialList());
                        if (materialNum > 0)
                        {
                            type = CUIMixResult.TYPE.QUALITY_UP_LIMIT_BREAK;
                        }
                        else if (CGameData.IsItemMaxLevel(BaseContainerID))
                        {
                            type = CUIMixResult.TYPE.QUALITY_UP_NORMAL;
                        }
                        else
                        {
                            type = CUIMixResult.TYPE.QUALITY_UP_BASE + m_RecvData.SUCCESS_TYPE;
                        }
						// From here on, Update_ItemConfirm and SendProtocolLock target the
						// upgraded base item.
						m_ConfirmContainerID = BaseContainerID;
					}

					else if (State == STATE.MIX_START)
					{
		                type = CUIMixResult.TYPE.START;
					}
                    CUIMixResult.Description description = new CUIMixResult.Description(type);
                    m_UIResultParts.Create(description);

                    // MixRun and QualityUpRun sit inside the creation branch, so each runs once
                    // per result screen, after the part exists.
                    if (State == STATE.MIX_START)
                    {
                        MixRun();
                    }
                    else if (State == STATE.QUALITY_UP_RESULT)
                    {
                        QualityUpRun((RESULT_TYPE)m_RecvData.SUCCESS_TYPE, m_RecvData.EXP);
                    }
                }
            }
            else
            {
                // A mouse release either confirms, acting as YES once the animation has finished,
                // or skips the animation to its end. The return skips Update because the YES
                // handler has already acted.
                if (Input.GetMouseButtonUp(0))
                {
                    if (m_UIResultParts.IsFinishAnime())
                    {
                        UIResultOnClick((int)USER_ID.YES);
                        return;
                    }
                    else
                    {
                        m_UIResultParts.SetQUFinishAnime();
                    }
                }
                
                m_UIResultParts.Update();
            }
        }

        // 確認
        private void Update_ItemConfirm()
        {
            // The confirm view is created once and is not updated each frame.
            if (m_UIItemInformation == null && !m_bDestroyUIParts)
            {
                m_UIItemInformation = CSingleton<CUIManager>.Instance.CreateUIParts(CUIManager.UI_PARTS_ID.ITEM_INFORMATION) as CUIItemInformation;
                CUIItemInformation.Description description = null;
                // During the tutorial, EnableRock is left out, so the lock button is not offered.
                if (IsTutorial())
                    //チュートリアル中は施錠できない
                    description = new CUIItemInformation.Description(m_ConfirmContainerID).SetDecideBtn(CUIManager.UI_PARTS_ID.ITEM_INFORMATION, (int)USER_ID.YES).SetHeaderBasePosY(594f);
                else
                    description = new CUIItemInformation.Description(m_ConfirmContainerID).SetDecideBtn(CUIManager.UI_PARTS_ID.ITEM_INFORMATION, (int)USER_ID.YES).EnableRock().SetHeaderBasePosY(594f);

                m_UIItemInformation.callbackOnClickFunc = UIItemConfirmOnClick;
                m_UIItemInformation.Create(description);
            }
        }

        // 品質アップ
        private void Update_QualityUp()
        {
            // Create takes no description here, unlike the other parts.
            if (m_UIQualityUp == null)
            {
                if (!m_bDestroyUIParts)
                {
                    m_UIQualityUp = CSingleton<CUIManager>.Instance.CreateUIParts(CUIManager.UI_PARTS_ID.MIX_QUALITY_UP) as CUIMixQualityUp;
                    m_UIQualityUp.callbackOnClickFunc = UIQualityUpOnClick;
                    m_UIQualityUp.Create();
                }
            }
            else
            {
                if (Global.IsReturn())
                {
                    UIQualityUpOnClick((int)USER_ID.RETURN);
                }
            }
        }

        // ベース選択
        private void Update_QUBaseSelect()
        {
            // m_UIItemList is shared by material select, quality-up base, quality-up material,
            // sale and the item list. Each state installs its own click handler, so the field must
            // be cleared before the next state can build its list.
            if (m_UIItemList == null)
            {
                if (!m_bDestroyUIParts)
                {
                    m_UIItemList = CSingleton<CUIManager>.Instance.CreateUIParts(CUIManager.UI_PARTS_ID.MIX_ITEM_LIST) as CUIMixItemList;
                    m_UIItemList.callbackOnClickFunc = UIQUBaseSelectOnClick;
                    CUIMixItemList.Description description = new CUIMixItemList.Description(CUIMixItemList.TYPE.QUALITY_UP_BASE);
                    m_UIItemList.Create(description);
                    // Both quality-up item lists call SetButtonOK after Create.
                    m_UIItemList.SetButtonOK();
                }
            }
            else
            {
                if (Global.IsReturn())
                {
                    UIQUBaseSelectOnClick((int)USER_ID.RETURN);
                }
            }
        }

        // 素材選択
        private void Update_QUMaterialSelect()
        {
            if (m_UIItemList == null)
            {
                if (!m_bDestroyUIParts)
                {
                    m_UIItemList = CSingleton<CUIManager>.Instance.CreateUIParts(CUIManager.UI_PARTS_ID.MIX_ITEM_LIST) as CUIMixItemList;
                    m_UIItemList.callbackOnClickFunc = UIQUMaterialSelectOnClick;
                    CUIMixItemList.Description description = new CUIMixItemList.Description(CUIMixItemList.TYPE.QUALITY_UP_MATERIAL);
                    m_UIItemList.Create(description);
                    m_UIItemList.SetButtonOK();
                }
            }
            else
            {
                if (Global.IsReturn())
                {
                    UIQUMaterialSelectOnClick((int)USER_ID.RETURN);
                }
            }
        }

        // 性格選択
        private void Udpate_QUPropertySelect()
        {
            if (m_UIPropertyList == null)
            {
                if (!m_bDestroyUIParts)
                {
                    // m_UIPropertyList is shared with Update_PropertySelect and differs only in
                    // its TYPE and click handler.
                    m_UIPropertyList = CSingleton<CUIManager>.Instance.CreateUIParts(CUIManager.UI_PARTS_ID.MIX_PROPERTY_LIST) as CUIMixPropertyList;
                    m_UIPropertyList.callbackOnClickFunc = UIQUPropertyListOnClick;
                    CUIMixPropertyList.Description description = new CUIMixPropertyList.Description(CUIMixPropertyList.TYPE.QUALITY_UP);
                    m_UIPropertyList.Create(description);
                }
            }
            else
            {
                if (Global.IsReturn())
                {
                    UIQUPropertyListOnClick((int)USER_ID.RETURN);
                }
            }
        }

        // 売却
        private void Update_Sale()
        {
            if (m_UIItemList == null)
            {
                if (!m_bDestroyUIParts)
                {
                    m_UIItemList = CSingleton<CUIManager>.Instance.CreateUIParts(CUIManager.UI_PARTS_ID.MIX_ITEM_LIST) as CUIMixItemList;
                    m_UIItemList.callbackOnClickFunc = UISaleOnClick;
                    CUIMixItemList.Description description = new CUIMixItemList.Description(CUIMixItemList.TYPE.SALE);
                    m_UIItemList.Create(description);
                }
            }
            else
            {
                if (Global.IsReturn())
                {
                    UISaleOnClick((int)USER_ID.RETURN);
                }
            }
        }

        // レシピブック
        private void Update_BuyRecipeBook()
        {
            // When the tutorial reaches SET_TOP_MENU, the screen leaves for the top menu and the
            // list is torn down. The return keeps the code below from rebuilding it this frame.
            if (IsTutorial() && m_TutorialStep == TUTORIAL_STEP.SET_TOP_MENU)
            {
                SetState(CMix.STATE.TOP_MENU);
				if (m_UIRecipeBookList != null)
				{
					m_bDestroyUIParts = true;
					m_UIRecipeBookList.callbackDestroyFunc = delegate() {
						m_bDestroyUIParts = false;
					};
					m_UIRecipeBookList.DestroyUIParts();
					m_UIRecipeBookList = null;
				}
				return;
            }

            if (m_UIRecipeBookList == null)
            {
                if (!m_bDestroyUIParts)
                {
                    m_UIRecipeBookList = CSingleton<CUIManager>.Instance.CreateUIParts(CUIManager.UI_PARTS_ID.MIX_RECIPEBOOK_LIST) as CUIMixRecipeBookList;
                    m_UIRecipeBookList.callbackOnClickFunc = UIRecipeBookListOnClick;
                    CUIMixRecipeBookList.Description description = new CUIMixRecipeBookList.Description();
                    m_UIRecipeBookList.Create(description);
                }
            }
            else
            {
                if (Global.IsReturn())
                {
                    UIRecipeBookListOnClick((int)USER_ID.RETURN);
                }
            }
        }

        // 素材・広場リスト
        private void Update_ItemList()
        {
            if (m_UIItemList == null)
            {
                if (!m_bDestroyUIParts)
                {
                    m_UIItemList = CSingleton<CUIManager>.Instance.CreateUIParts(CUIManager.UI_PARTS_ID.MIX_ITEM_LIST) as CUIMixItemList;
                    m_UIItemList.callbackOnClickFunc = UIItemListOnClick;
                    CUIMixItemList.Description description = new CUIMixItemList.Description(CUIMixItemList.TYPE.ITEM);
                    m_UIItemList.Create(description);
                }
            }
            else
            {
                if (Global.IsReturn())
                {
                    UIItemListOnClick((int)USER_ID.RETURN);
                }
            }
        }


        // イベント
        private void Update_Event()
        {
            // Update returning false means the event has ended. After TT01_260 the screen
            // continues into quality-up base selection; after any other event it returns to the
            // top menu.
            if (m_EventManager.Update() == false)
            {
                if (EventID == EVENT.ID.TT01_260)
                {
                    SetState(STATE.QUALITY_UP_BASE);
                }
                else
                {
                    SetState(CMix.STATE.TOP_MENU);
                }

                // EventID is cleared so the check that runs after the next sync can pick a new
                // event.
                EventID = EVENT.ID.INVALID;
                CFade.Instance.StartFade(new Color(0, 0, 0), true, 0.3f);
            }
        }

        // イベント待ち
        private void Update_EventWait()
        {
            // This waits until no fade is running before starting the event.
            if (!CFade.Instance.IsFade())
            {
                if (EventID == EVENT.ID.TT01_070)
                {
                    // TT01_070 runs with true and stays on the top menu, starting the MIX_0
                    // tutorial. FindChild returns null when there is no child named PotArrow,
                    // which would throw here.
                    m_EventManager.Run((int)EventID, true);
                    SetState(CMix.STATE.TOP_MENU);
					StartTutorial(TUTORIAL_TYPE.MIX_0);
					m_TopMenuObject.transform.FindChild("PotArrow").gameObject.SetActive(false);
                    SetBonusIcon(false);
				}
                else
                {
                    // Every other event runs with false and is driven by Update_Event.
                    m_EventManager.Run((int)EventID, false);
                    SetState(CMix.STATE.EVENT);
                }
            }
        }

        // チュートリアル
        void Update_Tutorial()
        {

            // While the tutorial controls the current step, the event manager is not advanced.
            if (IsTutorialControlStep())
            {
                return;
            }

            // When the event ends, the tutorial flag is cleared. The next state depends on whether
            // a protocol request is still in flight.
            if (!m_EventManager.Update())
            {
                EventID = EVENT.ID.INVALID;
                //チュートリアル終了　通常状態へ
                m_bTutorial = false;

                if (CProtocolMgr.Instance.IsConnecting())
                {
                    Debug.Log("WAIT_CONNECTINGへ");
                    SetState(CMix.STATE.WAIT_CONNECTING);
                }
                else
                {
                    Debug.Log("TUTORIAL_CONNECTINGへ");

                    SetState(CMix.STATE.TUTORIAL_CONNECTING);
                }
            }
            else if (!m_EventManager.IsActive())
            {
                // While the event is not active, the tutorial moves to its next step.
                NextStepTutorial();
            }

        }


        //--------------------------------------------------------------------------------
        // UI
        //--------------------------------------------------------------------------------

        // UI共通判定
        private bool UIOnClickControl(int userID, STATE currentState, bool bDispListDialog = false)
        {
            // ステートチェック
            if (State != currentState)
            {
                // Clicks from a part that belongs to another state are dropped. The checks below
                // run in order: the list dialog flag, then the message dialog, then card details,
                // then a second modal window.
                return false;
            }


            // リストダイアログ
            if (bDispListDialog)
            {
                return false;
            }

            // メッセージダイアログ
            if (IsDispMsgDialog())
            {
                // An OK-only dialog accepts only YES, and a yes/no dialog accepts only NO or YES2;
                // for example, YES while a yes/no dialog is shown returns false.
                if (m_bOKDialod)
                {
                    if (userID == (int)USER_ID.YES)
                    {
                        return true;
                    }
                }
                else
                {
					if (userID == (int)USER_ID.NO  || userID == (int)USER_ID.YES2)
                    {
                        return true;
                    }
                }

                return false;
            }

            // カード詳細
            if (IsDispCardInfo())
            {
                // While card details are shown, only that view's return button gets through.
                if (userID == (int)USER_ID.SKILL_CARD_RETURN)
                {
                    return true;
                }
                return false;
            }

			// 2枚目以上のモーダルウィンドウが開いてる場合の制御
			if (bOpenSecondWindow)
			{
				if(userID == (int)USER_ID.CLOSE)
				{
					return true;
				}
				// The QUEST_0 to QUEST_4 check is an inclusive range, which relies on those
				// USER_ID values being contiguous.
				if (State == CMix.STATE.RECIPE_SELECT || State == CMix.STATE.RECIPE)
				{
					//難易度選択が表示中
					if (
						(int)USER_ID.QUEST_0 <= userID && userID <= (int)USER_ID.QUEST_4
					 )
					{
						return true;
					}
				}
				return false;
			}


            // With no overlay open, any click in the matching state is accepted.
            return true;
        }

        // メニュー
        private void UIMenuListOnClick(int userID)
        {
            if (!UIOnClickControl(userID, STATE.TOP_MENU, false))
            {
                return;
            }

            // The tutorial can veto a click before the menu acts on it.
            if (!OnClickTutorial(userID))
            {
                return;
            }

            // ダイアログ
            if (m_UIDialog != null)
            {
                // m_SelectNo records which dialog is open: 1 finishes the pot's mix now for gems,
                // 2 cancels the mix, 3 goes to the coin shop, and 4 goes to the shop to expand
                // containers.
                if (userID == (int)USER_ID.YES)
                {
                }
                else if (userID == (int)USER_ID.YES2)
                {
                    if (m_SelectNo == 1) // 釜の開放ボタン
                    {
                        // If 50 gems are needed and 30 are held, the message reports a shortfall
                        // of 20. With monetization enabled, m_SelectNo becomes 3, so the next YES2
                        // opens the shop.
                        int gemNum = GetNeedGemNum(PotNo);
                        int myGem = (int)CGameData.GetPlayerData().GetVirtualMoney();

                        if (myGem < gemNum)
						{
							DestroyMsgDialog();
							if (CNetMgr.MONETIZATION)
							{
								SetMsgDialogYN(CUIManager.UI_PARTS_ID.MIX_MENU, CMessageManager.GetMessage(MSG_ID.MIX_ATELIER_MONEY_SHORTAGE_NAR, gemNum - myGem));
								m_SelectNo = 3;		//ショップへ？
							}
							else
							{
								SetMsgDialogOK(CUIManager.UI_PARTS_ID.MIX_MENU,CMessageManager.GetMessage(MSG_ID.SYSTEM_VIRTUAL_MONEY_SHORTAGE));
							}
							return;
						}
                        // With server requests enabled, the finish goes through the connecting
                        // state; otherwise it completes locally with no container IDs and shows
                        // the result.
                        if (IsSendProtocol())
                        {
                            SetState(CMix.STATE.MIX_RIGHT_NOW_CONNECTING);
                        }
                        else
                        {
                            MixComplete(null, true);
                            SetState(CMix.STATE.RESULT);
                        }
                    }
                    else if (m_SelectNo == 2) // 調合キャンセルボタン
                    {
                        SetState(CMix.STATE.MIX_CANCEL_CONNECTING);
                    }
                    else if (m_SelectNo == 3)
                    {
						//コインショップへ
						CEventScene.Trigger = EVENT.TRIGGER_TYPE.NONE;
                        // returnState records MIX so that the shop comes back to this screen.
                        // Options 3 and 4 leave the scene and return before the menu teardown.
                        CMainMenuSceneBase.returnState.scene = CSceneManager.SCENE.MIX;
                        CSingleton<CMainMenuManager>.Instance.ChangeMainMunuSceneNoEventCheck(CSceneManager.SCENE.MM_SHOP, 1);
                        return;
                    }
                    else if (m_SelectNo == 4)
                    {
                        // Option 4 passes the required expansion count, worked out from the pot's
                        // item count, to the shop.
                        CMainMenuSceneBase.returnState.parameter = CGameData.CalculateRequirementExpandContainerCount(CGameData.GetMixData(PotNo).GetNum());
                        CMainMenuSceneBase.returnState.scene = CSceneManager.SCENE.MIX;
                        CSingleton<CMainMenuManager>.Instance.ChangeMainMunuSceneNoEventCheck(CSceneManager.SCENE.MM_SHOP, 18);
                        return;
                    }

                    // Only options 1 and 2 reach this point, and they tear the menu down for the
                    // new state.
                    if (m_UIMenuList != null)
                    {
                        m_bDestroyUIParts = true;
                        m_UIMenuList.callbackDestroyFunc = delegate() {
                            m_bDestroyUIParts = false;
                        };
                        m_UIMenuList.DestroyUIParts();
                        m_UIMenuList = null;
						CSoundManager.Instance.StopLoopSE();
                    }
                }
                else if (userID == (int)USER_ID.NO)
                {
                }
                // Every click on a dialog closes it, and YES and NO do nothing else.
                DestroyMsgDialog();
                return;
            }
			else if(userID == (int)USER_ID.QUEST)
			{
				//クエストのその他系へ遷移
				CSortFilertDefs.ClearFilter();
				// Leaving for quest or edit clears the sort filter and sets EXIT.
				CSingleton<CMainMenuManager>.Instance.ChangeMainMunuScene(CSceneManager.SCENE.MM_QUEST);
				SetState(STATE.EXIT);
				return;
			}
			else if (userID == (int)USER_ID.EDIT)
			{
				//エディットへ遷移
				CSortFilertDefs.ClearFilter();
				CSingleton<CMainMenuManager>.Instance.ChangeMainMunuScene(CSceneManager.SCENE.MM_EDIT);
				SetState(STATE.EXIT);
				return;
			}

			// 品質アップ メニューリストへ
			else if (userID == (int)USER_ID.TOP_QUALITY_UP)
			{
				CSortFilertDefs.ClearFilter();
				// 装備品がない
				if (UIMenuListOnClick_QU() == false)
				{
					return;
				}
			}

			// 売却 メニューリストへ
			else if (userID == (int)USER_ID.TOP_SALE)
			{
				CSortFilertDefs.ClearFilter();
				// アイテムがなければ売却出来ない
                if (UIMenuListOnClick_Sale() == false)
				{
					return;
				}
			}

			// 広場
			else if (userID == (int)USER_ID.TOP_CONTAINER)
			{
				CSortFilertDefs.ClearFilter();
				// アイテムがない
				if (UIMenuListOnClick_Container() == false)
				{
					return;
				}
			}

			// レシピブック メニューリストへ
			else if (userID == (int)USER_ID.TOP_BUY_RECIPE_BOOK)
			{
				// 購入できるレシピが無いと遷移出来ない
				if (UIMenuListOnClick_BuyRecipeBook() == false)
				{
					return;
				}
			}
			// レシピ指定
			else if (userID == (int)USER_ID.TOP_RECIPE)
			{
				// Choosing the recipe view changes state directly, with no inventory check.
				SetState(STATE.RECIPE);
			}
			else if (userID == 1022 || userID == 1023
				  || userID == 1024 || userID == 1025)
			{
			}
			else
			{
                CSortFilertDefs.ClearFilter();
                // Any other ID is handed to the pot handler, which may refuse it.
                if (UIMenuListOnClick_Pot(userID) == false)
				{
					return;
				}
			}

            // This point is reached only when a branch accepted the click. The menu is destroyed
            // through the flag pattern, and the looping sound effect stops.
            if (m_UIMenuList != null)
			{
				m_bDestroyUIParts = true;
				m_UIMenuList.callbackDestroyFunc = delegate() {
					m_bDestroyUIParts = false;
				};
				m_UIMenuList.DestroyUIParts();
				m_UIMenuList = null;
                CSoundManager.Instance.StopLoopSE();
            }
		}

		// 品質アップ メニューリスト制御
		private bool UIMenuListOnClick_QU()
		{
			// The scan needs a base, which is any equip item, and a material. A material is any
			// unlocked non-equip item, or a second unlocked equip item that no character wears,
			// because the first such item may be the base. For example, one unlocked sword plus
			// only locked materials gives baseNum 1 and no material.
			bool bEquipItem = false;
			bool bMaterial = false;
			int baseNum = 0;
			for (int i = 0, iMax = CGameData.GetContainerDataNum(); i < iMax; i++)
			{
				CContainerData containerData = CGameData.GetContainerDataFromListIndex(i);

				ushort itemID = containerData.GetItemID();
				if (IsEquipItem(itemID) == true)
				{
					bEquipItem = true;
					if (IsCharacterEquip(containerData.GetContainerID()) == false)
					{
						if (containerData.IsFavorite() == false)
						{
							baseNum++;
							if (2 <= baseNum) {
								bMaterial = true;
							}
						}
					}
				}
				else
				{
					if (containerData.IsFavorite() == false)
					{
						bMaterial = true;
					}
				}

				// The scan stops once both conditions are met.
				if (bEquipItem && bMaterial)
				{
					break;
				}
			}

			// The missing base is reported before the missing material.
			if (bEquipItem == false)
			{
				SetMsgDialogOK(CUIManager.UI_PARTS_ID.MIX_MENU, MSG_ID.MIX_STRENGTH_NOBASE_NAR);
				return false;
			}
			else if (bMaterial == false)
			{
				SetMsgDialogOK(CUIManager.UI_PARTS_ID.MIX_MENU, MSG_ID.MIX_STRENGTH_NOMATERIAL_NAR);
				return false;
			}

			// If TT01_080 has not occurred and TT01_260 is valid, the screen fades and waits for
			// that event, which Update_Event later routes to QUALITY_UP_BASE.
			if (!m_EventManager.IsOccurrence((int)EVENT.ID.TT01_080) && m_EventManager.IsValidEventID(EVENT.ID.TT01_260))
			{
				CFade.Instance.StartFade(new Color(0, 0, 0), false, 0.3f);
				EventID = EVENT.ID.TT01_260;
				SetState(CMix.STATE.EVENT_WAIT);
			}
			else
			{
				SetState(CMix.STATE.QUALITY_UP_BASE);
			}

			return true;
		}

		// 売却 メニューリスト制御
		private bool UIMenuListOnClick_Sale()
		{
			// The first container that is neither locked nor worn by a character is enough to
			// allow selling.
			bool bSale = false;
			for (int i = 0, iMax = CGameData.GetContainerDataNum(); i < iMax; i++)
			{
				CContainerData containerData = CGameData.GetContainerDataFromListIndex(i);
				if (containerData.IsFavorite() == true)
				{
					continue;
				}
				// キャラクターで装備しているものは除外
				if (IsCharacterEquip(containerData.GetContainerID()) == true)
				{
					continue;
				}
				bSale = true;
				break;
			}

			if (bSale == false)
			{
				SetMsgDialogOK(CUIManager.UI_PARTS_ID.MIX_MENU, MSG_ID.MIX_SELL_NOITEM_NAR);
				return false;
			}

			SetState(CMix.STATE.SALE);

			return true;
		}

		// 広場 メニューリスト制御
		private bool UIMenuListOnClick_Container()
		{
			// Any container at all, locked or worn, opens the item list.
			if (CGameData.GetContainerDataNum() <= 0)
			{
				SetMsgDialogOK(CUIManager.UI_PARTS_ID.MIX_MENU, MSG_ID.MIX_CONTENA_NOITEM_NAR);
				return false;
			}

			SetState(CMix.STATE.ITEM_LIST);

			return true;
		}

		// レシピブック制御
		private bool UIMenuListOnClick_BuyRecipeBook()
		{
			// The recipe shop opens only when at least one book can be bought.
			if (IsExistBuyRecipeBook() == false)
			{
				SetMsgDialogOK(CUIManager.UI_PARTS_ID.MIX_MENU, MSG_ID.MIX_RECIPESHOP_NORECIPE_NAR);
				return false;
			}

			SetState(CMix.STATE.BUY_RECIPE_BOOK);

			return true;
		}

	}
}
