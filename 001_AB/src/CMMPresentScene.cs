/*
 * Runs the present box screen: it fetches the present list from the server, shows it, and lets the
 * player receive one present or all of them. Item presents are checked against free storage space
 * before anything is sent. Start calls SetState(SERVER_GET_LIST), and SendProtocol registers a
 * success and a failure callback and then sends. The success callbacks apply rewards through
 * GetPresent, trim the local present list, and call SetState again, so every receive ends by
 * rebuilding the list through CREATE_LIST. m_SelectID and m_SendPresentGetListData carry data from
 * the click handler, through the request, to the response callback and the RECIVE dialog.
 */
using UnityEngine;
using Mix;

public class CMMPresentScene : CMainMenuSceneBase
{
	//	ステート
	enum STATE : int
	{
		SERVER_GET_LIST = 0,			// レスポンスデータの処理
		CREATE_LIST,					// リスト作成
		LIST_SELECT,					// リスト選択
		LIST_NONE,						// プレゼント無し
		CONTAINER_OVER,         // 預かり所が溢れる場合
		RECIVE,							// 受け取り成功
		SERVER_GET_ONE,					// サーバーにプレゼント受け取り
		SERVER_GET_ALL,					// サーバーにプレゼント全て受け取り
		SERVER_GET_ALL_NOT_ITEM,
		NUM,							// 数
	};
	// サーバーステート
	enum SERVER_STATE : int
	{
		NONE = 0,
		WAIT,
		SUCCESS,
		ERROR_CONNECTING,
		ERROR_CRITICAL,
	};
	public enum USER_ID : int
	{
		RETURN = 1000,
		ALL_RECEIPT,	// 全て受け取る
		OK,
		YES,
		NO,
    MIX,
    EXTENSION,
	};

	/// <summary>
	/// SetState overwrites this first and then runs the entry action, which may change it again.
	/// For example, CREATE_LIST moves straight on to LIST_SELECT. Update only reacts while the
	/// state is LIST_SELECT.
	/// </summary>
	STATE m_State = STATE.SERVER_GET_LIST;
	/// <summary>
	/// Set to WAIT when a request is sent, then to SUCCESS or an error value by the callbacks. The
	/// failure dialog reads it after closing to choose between retrying and returning to the title.
	/// </summary>
	SERVER_STATE m_ServerState = SERVER_STATE.NONE;
	
	/// <summary>
	/// The list index of the clicked row, taken from the row button's userId.
	/// SendProtocol(SERVER_GET_ONE) and CB_PRESENT_GET_SUCCESS both index present data with it, so
	/// the list must not change between the click and the response.
	/// </summary>
	int m_SelectID = 0;	// 選択したプレゼントの情報

	/// <summary>
	/// Stays false until the first list is built. CreatePresent passes its negation, so the header
	/// animates in only on the first build and not on rebuilds after a receive.
	/// </summary>
	bool m_bCreate = false;

	// ダイアログ
  CUIUtl.CUIMsgDialogOK m_MsgDialogOK = new CUIUtl.CUIMsgDialogOK();
  CUIUtl.CUIMsgDialog3 m_MsgDialog3 = new CUIUtl.CUIMsgDialog3();

	#region レスポンスデータ
	private S_RECV_PRESENT_LIST_DATA m_RecvPresentList = new S_RECV_PRESENT_LIST_DATA();		// レスポンスデータ
	#endregion

    #region リクエストデータ
    /// <summary>
    /// PRESENT_INDEX is overwritten by every receive request. The RECIVE state reads its length as
    /// the number of presents received.
    /// </summary>
    private S_SEND_PRESENT_GET_DATA m_SendPresentGetListData = new S_SEND_PRESENT_GET_DATA();	// プレゼント受取
    #endregion
	
	void Awake()
	{
		base.Awake();
	}

	// Use this for initialization
	void Start()
	{
		// Resets the first-build flag and starts the list request as soon as the scene starts.
		m_bCreate = false;
		SetState(STATE.SERVER_GET_LIST);
	}

  public override void Create()
  {
    CSingleton<CMainMenuManager>.Instance.SetActiveMainPlayerInfo(true);
    CSingleton<CMainMenuManager>.Instance.SetActiveMainCommand(true);
    CSingleton<CMainMenuManager>.Instance.SetActiveUIBG(true);

    CSingleton<CMainMenuManager>.Instance.SetNarrationMainCommand(CMessageManager.GetMessage(MSG_ID.SYSTEM_PRESENTBOX_ONE, FONT_COLOR.NONE, true));

    TransitionsState(0);
  }

  // プレゼントページ作成
  void CreatePresent()
  {
    // Any existing list is destroyed first, so each rebuild makes fresh rows from the current
    // present data. After this block mainParts is always null, so the next block always runs.
    if ( mainParts != null)
    {
      mainParts.DestroyUIParts();
      mainParts = null;
    }
    if (mainParts == null)
    {
      CUIMMPresent present = CSingleton<CUIManager>.Instance.CreateUIParts(CUIManager.UI_PARTS_ID.MM_PRESENT) as CUIMMPresent;
      CUIMMPresent.Description description = new CUIMMPresent.Description(!m_bCreate);
      present.Create(description);
      mainParts = present;
	    // Row buttons and the header's return and all-receive buttons all reach OnClickPresent
	    // through this callback.
	    mainParts.callbackOnClickFunc = OnClickPresent;
    }
	}

  //----------------------------------------------------
  // 更新処理
  //----------------------------------------------------
  void Update()
  {
		base.Update();

    // The back key is honoured only while the list is selectable. It is passed on as a RETURN
    // click, so it follows the same teardown path as the header button.
    if(mainParts != null && m_State == STATE.LIST_SELECT && Global.IsReturn()){
        mainParts.callbackOnClickFunc((int)USER_ID.RETURN);
        return;
    }
  }

  // ステート設定
  void SetState(STATE state)
  {
    m_State = state;

    switch (m_State)
    {
        case STATE.SERVER_GET_LIST:
            // レスポンスデータ受け取り
            SendProtocol(m_State);
            break;
        case STATE.CREATE_LIST:        // プレゼントリスト作成
            // If presents exist, the list is built and the state moves to LIST_SELECT. If there
            // are none, the method recurses into LIST_NONE, which shows the empty-box dialog and
            // then goes to the main menu.
            if ( 0 < CGameData.GetPresentDataNum()){
              CreatePresent();
              m_bCreate = true;
              m_State = STATE.LIST_SELECT;
            }
            else{
                SetState(STATE.LIST_NONE);
            }
            break;
        case STATE.LIST_SELECT:
            break;
        case STATE.LIST_NONE:
            DestroyUIPresent();
            m_MsgDialogOK.OpenDialog(CMessageManager.GetMessage(MSG_ID.SYSTEM_PRESENTBOX_NOTHING, FONT_COLOR.NONE, true), CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL, (int)USER_ID.OK,
                (int userID)=>{
                  m_MsgDialogOK.CloseDialog(()=>{ CSingleton<CMainMenuManager>.Instance.ChangeMainMunuSceneNoEventCheck(CSceneManager.SCENE.MM_MAIN); }, true );});
            break;
        case STATE.CONTAINER_OVER:
            // Reached after the non-item presents were received. This sums the amounts of the item
            // presents still left, rebuilds the list, and then shows the overflow dialog if they
            // don't fit. Example: 95 of 100 slots used and items of 3 and 4 left gives 102, which
            // is over 100, so the dialog opens.
            ushort getItemNum = 0;
            for (int i = 0; i < CGameData.GetPresentDataNum(); i++)
            {
              CPresentData present = CGameData.GetPresentData(i);
              if (present.GetRewardType() == (uint)CGameData.REWARD_CATEGORY.ITEM)
              {
                getItemNum += (ushort)present.GetAmmount();
              }
            }
      	    SetState( STATE.CREATE_LIST);
            CheckStorageContainer(getItemNum);
            break;  
        case STATE.RECIVE:            // 受け取り成功
			{
			// The count shown is the number of registration IDs sent in the last request. Closing
			// the dialog rebuilds through CREATE_LIST, which goes on to LIST_NONE if no presents
			// remain.
			int num = m_SendPresentGetListData.PRESENT_INDEX.Length;
            m_MsgDialogOK.OpenDialog(CMessageManager.GetMessage(MSG_ID.SYSTEM_PRESENTBOX_NUMBER, num,0,0, FONT_COLOR.NONE, true), CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL, (int)USER_ID.OK,
                                    (int userID) => {
                                        m_MsgDialogOK.CloseDialog(() => { SetState(STATE.CREATE_LIST); }, true );
                                    });
			}
            break;
        case STATE.SERVER_GET_ONE:
        {
            // Each SERVER_GET_* state only sends the matching request. The follow-up state is set
            // by that request's callback.
            SendProtocol(m_State);
            break;
        }
        case STATE.SERVER_GET_ALL:
        {
            SendProtocol(m_State);
            break;
        }
        case STATE.SERVER_GET_ALL_NOT_ITEM:
        {
            SendProtocol(m_State);
            break;
        }
        default:
            break;
    }
  }

  // プレゼント選択
  void OnClickPresent(int userID)
  {
      // Row buttons use indices 0 to n-1, and USER_ID values start at 1000, so any ID not handled
      // by the branches below is taken as a row index.
      if (userID == (int)USER_ID.RETURN) // リターンが選ばれた
      {
        DestroyUIPresent();
        CSingleton<CMainMenuManager>.Instance.ChangeMainMunuSceneNoEventCheck(CSceneManager.SCENE.MM_MAIN);
      }
      else if (userID == (int)USER_ID.ALL_RECEIPT)	// 全て受け取る
      {
        // If every item fits, everything is received at once. If all presents are items and they
        // don't fit, only the overflow dialog is shown. Otherwise only the non-item presents are
        // received, and CONTAINER_OVER deals with the rest. Example: two items that overflow plus
        // one money present leads to SERVER_GET_ALL_NOT_ITEM.
        ushort getItemNum = GetPresentItemDataNum();
        if (IsStorageContainer(getItemNum))
        {
          SetState(STATE.SERVER_GET_ALL);
        }
        else if(GetPresentItemCount() == CGameData.GetPresentDataNum())
        {
          CheckStorageContainer(getItemNum);
        }
        else
        {
          SetState(STATE.SERVER_GET_ALL_NOT_ITEM);
        }
      }
      else if (userID == (int)USER_ID.OK || userID == (int)USER_ID.YES || userID == (int)USER_ID.NO)
      {
        // OKやYesなら処理なし
      }
      else
      {
        // Only item presents use storage; other types keep getItemNum at 0, so the check passes.
        // On overflow the dialog is shown and no request is sent.
        m_SelectID = userID;     // 押されたボタンにより現在見てるプレゼント情報が変わる
        ushort getItemNum = 0;
        CPresentData present = CGameData.GetPresentData(m_SelectID);
        if (present.GetRewardType() == (uint)CGameData.REWARD_CATEGORY.ITEM)
        {
          getItemNum = (ushort)present.GetAmmount();
        }
        if(!CheckStorageContainer(getItemNum))return;
        SetState(STATE.SERVER_GET_ONE);
      }
  }

  /// <summary>
  /// The same test as CheckStorageContainer but with no dialog. Zero items always fit. Example: 95
  /// used plus 7 incoming gives 102, and a capacity of 100 returns false.
  /// </summary>
  bool IsStorageContainer(ushort getItemNum)
  {
    if (getItemNum <= 0)
    {
      return true;
    }
    // 獲得アイテム数を足して溢れる場合
    ushort num = (ushort)(CGameData.GetContainerDataNum() + getItemNum);
    if (CGameData.GetPlayerData().GetContainerCapacity() < num)
    {
        return false;
    }
    return true;
  }

  /// <summary>
  /// Returns true when the items fit. Otherwise it opens a three-button dialog and returns false so
  /// the caller stops. Mix and extension both leave this scene, and return just closes the dialog.
  /// </summary>
  bool CheckStorageContainer(ushort getItemNum)
  {
    if (getItemNum <= 0)
    {
      return true;
    }

    // 獲得アイテム数を足して溢れる場合
    ushort num = (ushort)(CGameData.GetContainerDataNum() + getItemNum);
    if (CGameData.GetPlayerData().GetContainerCapacity() < num)
    {
      m_MsgDialog3.OpenDialogBtn(CMessageManager.GetMessage(MSG_ID.MENU_CONTENAFULL_CH, FONT_COLOR.NONE, true), "90_btn_chougou_l_0", "90_btn_kakuchou_0", "90_btn_return_l_0", CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL, (int)USER_ID.MIX, (int)USER_ID.EXTENSION, (int)USER_ID.RETURN,
                                SE_ID.DECIDE, SE_ID.DECIDE, SE_ID.CANCEL01,
                                (int userID) =>
      {
        m_MsgDialog3.CloseDialog(() =>
        {
          if (userID == (int)USER_ID.MIX)
          {
            CSingleton<CMainMenuManager>.Instance.ChangeMainMunuSceneNoEventCheck(CSceneManager.SCENE.MIX);
          }
          else if (userID == (int)USER_ID.EXTENSION)
          {
            // Before switching to the shop, the extension choice records the number of expansions
            // needed for getItemNum and this scene as the place to come back to.
            returnState.parameter = CGameData.CalculateRequirementExpandContainerCount(getItemNum);
            returnState.scene = CSceneManager.SCENE.MM_PRESENT;
            returnState.state = 2;
            CSingleton<CMainMenuManager>.Instance.ChangeMainMunuSceneNoEventCheck(CSceneManager.SCENE.MM_SHOP, 18);
          }
          else { }
        });
      });
      return false;
    }
    return true;
  }

  // プレゼントリスト破棄
  void DestroyUIPresent()
  {
      if(mainParts != null)
      {
          // Animation is switched on before destroying, so the list's ExecuteAnimOut also slides
          // the header out. The cast relies on mainParts having been set by CreatePresent.
          CUIMMPresent present = mainParts as CUIMMPresent;
          present.SetAnimation(true);
          mainParts.DestroyUIParts();
          mainParts = null;
      }
  }

  /// <summary>
  /// Adds up the amounts of the item presents, in other words the storage slots needed. Example:
  /// item ×3, 500 money and item ×4 gives 7.
  /// </summary>
  ushort GetPresentItemDataNum()
  {
    ushort num = 0;
    for (int i = 0; i < CGameData.GetPresentDataNum(); i++)
    {
      CPresentData present = CGameData.GetPresentData(i);
      if (present.GetRewardType() == (uint)CGameData.REWARD_CATEGORY.ITEM)
      {
        num += (ushort)present.GetAmmount();
      }
    }
    return num;
  }

  // アイテムのプレゼント件数
  private int GetPresentItemCount()
  {
    int count = 0;
    for (int i = 0; i < CGameData.GetPresentDataNum(); i++)
    {
      if (CGameData.GetPresentData(i).GetRewardType() == (uint)CGameData.REWARD_CATEGORY.ITEM)
      {
        count++;
      }
    }
    return count;
  }

  // プレゼント受け取り処理
  void GetPresent(int index,ulong containerID)
  {
    // Applies one present's reward locally. An item adds exactly one container entry using the
    // given server container ID, so callers call it once per unit. Other types add the whole
    // amount and ignore containerID.
    Global.Assert(index < CGameData.GetPresentDataNum());
    CPresentData data = CGameData.GetPresentData(index);
    if (data == null)
    {
      Global.Assert(false, "プレゼントデータがありません！");
      return;
    }
    switch ((CGameData.REWARD_CATEGORY)data.GetRewardType())
    {
      case CGameData.REWARD_CATEGORY.ITEM:
        // Checks room for the single entry about to be added, not for the whole amount.
        if (CGameData.GetPlayerData().GetContainerCapacity() < CGameData.GetContainerDataNum() + 1)
        {
          Global.Assert(false, "コンテナに空きが無いためアイテムを追加できません！ container num:" + CGameData.GetContainerDataNum());
          return;
        }
        CContainerData containerData = new CContainerData();
        Debug.Log("アイテムテーブル番号:"+data.GetItemTable());
        CGameData.SetRewardContainerData(containerData, (int)data.GetItemTable(),false);
        containerData.SetAcquireTime(STimeStamp.GetSortKeyTime(CGameData.GetCurrentTime().ToString()));
        // ulong.MaxValue means "no container ID". For an item it asserts and returns without
        // adding anything.
        if (containerID == ulong.MaxValue){Global.Assert(false);return;}
        containerData.SetContainerID(containerID);
        CValiableDataMgr.CONTAINER.LIST.Add(containerData);
        // アイテム獲得フラグ設定
        CGameData.GetItemData().SetFlag(containerData.GetItemID(),true);
        // コスチューム獲得フラグ設定
        if (CGameData.IsCostumeIDValid(containerData.GetCostumeID())){
          Debug.Log("コスチューム付きアイテムです costumeID:"+containerData.GetCostumeID());
          CGameData.GetCostumeGalleryData().SetFlag(containerData.GetCostumeID(),true);
        }
        break;
      case CGameData.REWARD_CATEGORY.MONEY:
        CGameData.GetPlayerData().AddGameMoney(data.GetAmmount());
        break;
      case CGameData.REWARD_CATEGORY.GEM:
        CGameData.GetPlayerData().AddVirtualMoney(data.GetAmmount());
        break;
      case CGameData.REWARD_CATEGORY.GP:
        CGameData.GetPlayerData().AddGachaPoint(data.GetAmmount());
        break;
      case CGameData.REWARD_CATEGORY.LOTTRY_TICKET:
        CGameData.GetPlayerData().AddGachaTicket(data.GetAmmount());
        break;
      case CGameData.REWARD_CATEGORY.LP_TICKET:
        CGameData.GetPlayerData().AddLPTicket(data.GetAmmount());
        break;
      case CGameData.REWARD_CATEGORY.QP:
        CGameData.GetPlayerData().AddQP(data.GetAmmount());
        break;
      case CGameData.REWARD_CATEGORY.PP:
        CGameData.GetPlayerData().AddPamelaPoint(data.GetAmmount());
        break;
      default:
        break;
    }
  }

  /// <summary>
  /// Walks the presents in order and hands out container IDs one after another, as many per item
  /// present as its amount. Example: item ×2, money, item ×1 with IDs [a,b,c] gives a and b to the
  /// first present, MaxValue to the money, and c to the last. If IDs run out, it asserts and skips
  /// the remaining units.
  /// </summary>
  void GetPresentAll(ulong[] arContainerID)
  {
    int cnt = 0;
    for(int i = 0; i < CGameData.GetPresentDataNum(); i++)
    {
      CPresentData present = CGameData.GetPresentData(i);
      if(present.GetRewardType() == (uint)CGameData.REWARD_CATEGORY.ITEM)
      {
        for(int x = 0; x < present.GetAmmount(); x++)
        {
          if (arContainerID.Length <= cnt)
          {
            Global.Assert(false);
            continue;
          }
          GetPresent(i, arContainerID[cnt]);
          cnt++;
        }
      }
      else
      {
        GetPresent(i, ulong.MaxValue);
      }
    }
  }

  /// <summary>
  /// Applies only the non-item presents. Item presents stay in the list for CONTAINER_OVER.
  /// </summary>
  void GetPresentAllNotItem()
  {
    for (int i = 0; i < CGameData.GetPresentDataNum(); i++)
    {
      CPresentData present = CGameData.GetPresentData(i);
      if (present.GetRewardType() != (uint)CGameData.REWARD_CATEGORY.ITEM)
      {
        GetPresent(i, ulong.MaxValue);
      }
    }
  }

  // プロトコル送信
  void SendProtocol(STATE state)
  {
    // All receive requests use the PRESENT_GET protocol but different success callbacks, so the
    // callbacks are registered again before every send.
    switch(state)
    {
      case STATE.SERVER_GET_LIST:
        // プレゼントリスト
        CProtocolMgr.RegCallBack(E_PROTO.PRESENT_LIST, new CProtocolMgr.CallBackProtocol(CB_PRESENT_LIST_SUCCESS),
                                                       new CProtocolMgr.CallBackProtocol(CB_PRESENT_FAILURE));
        CProtocolMgr.Send(E_PROTO.PRESENT_LIST, new JSONPack());
        m_ServerState = SERVER_STATE.WAIT;
        break;
      case STATE.SERVER_GET_ONE:
        // プレゼント受取
        int[] index = new int[1];
        // The server is sent the present's registration ID, not its list index.
        index[0] = (int)CGameData.GetPresentData(m_SelectID).GetRegID();
        m_SendPresentGetListData.PRESENT_INDEX = index;
        CProtocolMgr.RegCallBack(E_PROTO.PRESENT_GET, new CProtocolMgr.CallBackProtocol(CB_PRESENT_GET_SUCCESS),
                                                      new CProtocolMgr.CallBackProtocol(CB_PRESENT_FAILURE));
        CProtocolMgr.Send(E_PROTO.PRESENT_GET, m_SendPresentGetListData);
        m_ServerState = SERVER_STATE.WAIT;
        break;
      case STATE.SERVER_GET_ALL:
        {
          int num = CGameData.GetPresentDataNum();
          int[] all = new int[num];
          for (int i = 0; i < num; i++)
          {
            all[i] = (int)CGameData.GetPresentData(i).GetRegID();
          }
          m_SendPresentGetListData.PRESENT_INDEX = all;
          CProtocolMgr.RegCallBack(E_PROTO.PRESENT_GET, new CProtocolMgr.CallBackProtocol(CB_PRESENT_GET_ALL_SUCCESS),
                                                        new CProtocolMgr.CallBackProtocol(CB_PRESENT_FAILURE));
          CProtocolMgr.Send(E_PROTO.PRESENT_GET, m_SendPresentGetListData);
          m_ServerState = SERVER_STATE.WAIT;
        }
        break;
      case STATE.SERVER_GET_ALL_NOT_ITEM:
        {
          int num = CGameData.GetPresentDataNum();
          // Two passes: the first counts the non-item presents to size the array, the second fills
          // it. Example: 5 presents with 2 items gives an array of 3.
          int notItem = num;
          for (int i = 0; i < num; i++)
          {
            CPresentData present = CGameData.GetPresentData(i);
            if (present.GetRewardType() == (uint)CGameData.REWARD_CATEGORY.ITEM)
            {
              notItem--;
            }
          }
          int[] all = new int[notItem];
          int cnt = 0;
          for (int i = 0; i < num; i++)
          {
            CPresentData present = CGameData.GetPresentData(i);
            if (present.GetRewardType() != (uint)CGameData.REWARD_CATEGORY.ITEM)
            {
              all[cnt] = (int)CGameData.GetPresentData(i).GetRegID();
              cnt++;
            }
          }
          m_SendPresentGetListData.PRESENT_INDEX = all;
          CProtocolMgr.RegCallBack(E_PROTO.PRESENT_GET, new CProtocolMgr.CallBackProtocol(CB_PRESENT_GET_ALL_NOT_ITEM_SUCCESS),
                                                        new CProtocolMgr.CallBackProtocol(CB_PRESENT_FAILURE));
          CProtocolMgr.Send(E_PROTO.PRESENT_GET, m_SendPresentGetListData);
          m_ServerState = SERVER_STATE.WAIT;
        }
        break;
      default:
        break;
    }
  }

  // 成功時
  bool CB_PRESENT_LIST_SUCCESS(E_PROTO _proto, object _param)
  {
    Debug.Log("PRESENT_LIST : success");
    m_RecvPresentList = _param as S_RECV_PRESENT_LIST_DATA;
    // Local present data is re-initialised only when the response has entries. An empty response
    // leaves the local list as it was.
    if ( 0 < m_RecvPresentList.PRESENT_TIME.Length){
      CValiableDataMgr.PRESENT.Init(m_RecvPresentList);
    }

    CNetMgr.PRESENT_RENEW_COUNT = m_RecvPresentList.PROTO_PRESENT;
    for (int i = 0; i < CGameData.GetPresentDataNum(); i++)
    {
      Debug.Log("index:" + i + "  slot:" + CGameData.GetPresentData(i).GetRegID() + "  種類：" + CGameData.GetPresentData(i).GetRewardType());
    }

    m_ServerState = SERVER_STATE.SUCCESS;
    SetState(STATE.CREATE_LIST);
    return true;
  }
  bool CB_PRESENT_GET_SUCCESS(E_PROTO _proto, object _param)
  {
      S_RECV_PRESENT_GET_DATA get = _param as S_RECV_PRESENT_GET_DATA;
      Debug.Log("PRESENT_GET : success");
      m_ServerState = SERVER_STATE.SUCCESS;

      CNetMgr.PRESENT_RENEW_COUNT = get.PROTO_PRESENT;
      // For an item, the server returns one container ID per unit, and each one adds one container
      // entry. Without IDs the present is applied once with the MaxValue marker, as a non-item.
      if ( get.CONTAINER_CORE_CONTAINER_ID != null && 1 <= get.CONTAINER_CORE_CONTAINER_ID.Length)
      {
        for (int i = 0; i < get.CONTAINER_CORE_CONTAINER_ID.Length; i++)
        {
          ulong id = ulong.Parse(get.CONTAINER_CORE_CONTAINER_ID[i]);
          GetPresent(m_SelectID, id);
        }
      }
      else
      {
        GetPresent(m_SelectID, ulong.MaxValue);
      }
      
      // ローカルのプレゼントを削除
      CValiableDataMgr.PRESENT.LIST.RemoveAt(m_SelectID);
	
      SetState( STATE.CREATE_LIST);
      return true;
  }
  bool CB_PRESENT_GET_ALL_SUCCESS(E_PROTO _proto, object _param)
  {
      S_RECV_PRESENT_GET_DATA get = _param as S_RECV_PRESENT_GET_DATA;
      Debug.Log("PRESENT_GET_ALL : success");
      m_ServerState = SERVER_STATE.SUCCESS;

      CNetMgr.PRESENT_RENEW_COUNT = get.PROTO_PRESENT;
      Global.Assert(CNetMgr.PRESENT_RENEW_COUNT == 0);
      // Converts the container ID strings into the order GetPresentAll consumes them. The local
      // list is cleared only afterwards, because GetPresentAll still reads it.
      ulong[] arContainerID = new ulong[get.CONTAINER_CORE_CONTAINER_ID.Length];
      for (int i = 0; i < get.CONTAINER_CORE_CONTAINER_ID.Length;i++ )
      {
        arContainerID[i] = ulong.Parse(get.CONTAINER_CORE_CONTAINER_ID[i]);
      }
      GetPresentAll(arContainerID);

      // プレゼントをローカルでは全削除
      CValiableDataMgr.PRESENT.LIST.Clear();
      SetState(STATE.RECIVE);
      return true;
  }
  bool CB_PRESENT_GET_ALL_NOT_ITEM_SUCCESS(E_PROTO _proto, object _param)
  {
    S_RECV_PRESENT_GET_DATA get = _param as S_RECV_PRESENT_GET_DATA;
    Debug.Log("PRESENT_GET_ALL_NOT_ITEM : success");
    m_ServerState = SERVER_STATE.SUCCESS;

    CNetMgr.PRESENT_RENEW_COUNT = get.PROTO_PRESENT;
    GetPresentAllNotItem();
    // Iterates backwards so that RemoveAt does not shift indices not yet visited. Example: with
    // non-items at 1 and 3, removing 3 first leaves 1 valid.
    for (int i = CGameData.GetPresentDataNum() - 1; 0 <= i; i--)
    {
      if (CGameData.GetPresentData(i).GetRewardType() != (uint)CGameData.REWARD_CATEGORY.ITEM)
      {
        CValiableDataMgr.PRESENT.LIST.RemoveAt(i);
      }
    }
    SetState(STATE.CONTAINER_OVER);
    return true;
  }

    // プロトコルエラー
  bool CB_PRESENT_FAILURE(E_PROTO _proto, object _param)
  {
  	// A null _param is taken as a connection error: after OK the list request is retried. This
  	// always goes back to SERVER_GET_LIST, even when a receive request failed. A response with a
  	// result code shows the server error and returns to the title.
  	string str = string.Empty;
    if (_param == null)
    {
        str = CMessageManager.GetMessage(MSG_ID.SYSTEM_LOADING_DATA_ERROR, FONT_COLOR.NONE, true);
        m_ServerState = SERVER_STATE.ERROR_CONNECTING;
    }
    else
    {
        JSONPack pack = _param as JSONPack;
        str = WebUtil.GetErrorString((int)_proto, pack.PROTO_RESULT);
        m_ServerState = SERVER_STATE.ERROR_CRITICAL;
    }
        
    m_MsgDialogOK.OpenDialog(str, CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL, 0,
          (int userID) => { 
            m_MsgDialogOK.CloseDialog(() => {
							if ( m_ServerState == SERVER_STATE.ERROR_CONNECTING )
							{
					         // やり直し
	                 SetState(STATE.SERVER_GET_LIST);
							}
							else
							{
	                CSingleton<CMainMenuManager>.Instance.ReturnTitle();
							}
 						}, true );
 					});
    
    Debug.Log("Event:Failure");
    return true;
  }
}
