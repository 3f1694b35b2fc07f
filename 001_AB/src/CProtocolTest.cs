/*
 * Draws a debug panel with Unity's immediate-mode GUI that sends one hand-filled request to the
 * server per click, plus buttons that clear the stored login ID or load other scenes. OnGUI shows
 * a scrolling column of PROTO_NAME labels. A click passes the label's index to Exec, which matches
 * it against E_PROTO values, fills a request with fixed test values, registers a success and a
 * failure handler with CProtocolMgr, and sends. Most handlers only log, but the sign-in, login,
 * sync and purchase-ID handlers store results in shared managers that later cases read.
 */
using UnityEngine;


/// <summary>
/// As a MonoBehaviour it is driven by Unity: Start runs once before the first frame, and OnGUI runs
/// one or more times per frame for GUI events. Every request here starts from inside OnGUI.
/// </summary>
public class CProtocolTest : MonoBehaviour
{
	/// <summary>表示できるボタンの数.</summary>
	private const int BUTTON_NUM = 18;
	/// <summary>スクロールバーの現在位置.</summary>
	private int scrollbar = 0;

	static System.Action<ushort> kc;

    //プロトコル名
    private string[] PROTO_NAME = new string[]{ //プロトコルの数と要素数に注意してください。
		"INVALID",//0

		"CHECK_STATUS",//1
		"CHECK_ASSETS",//2
		"SYNC_PLAYER",//3
		"SIGN_IN",//4
		"LOG_IN",//5
		"NAME_CHANGE",//6
		"ADD_CONTAINER",//7
		"DEL_CONTAINER",//8
		"UPDATE_BASKET",//9
		"LOTTERY",//10
		"START_QUEST",//11
		"END_QUEST",//12
		"MIX",//13
		"UPDATE_EVENT",//14
		"UPDATE_PARTY",//15
		"PRESENT_LIST",//16
		"PRESENT_GET",//17
		"PRESENT_FORCE_SET",//18
		"PRESENT_FORCE_SET_MULTI",//19
		"LOGIN_BONUS",//20
		
		"FRIEND_LIST",//21
		"FRIEND_COMMAND",//22
		"FRIEND_SEARCH",//23
		"FRIEND_CANDIDACY",//24
		
		"LOGIN_RESUME",//25
		
		"COMMENT",//26
		
		"SHOP_COMMAND",//27
		"BUY_VIRTUAL_MONEY",//28

		"GET_PURCHASE_ID",//29
		"PURCHASE_START",//30

		"SET_BIRTHDAY",//31
		
		"VERSION",//32
		"GET_CODE_DATA",//33
		"LOTTERY_SP_VALID",//34
		
		"SERIAL_NUMBER",//35
		
		"QUEST_SELECT",//36
		"QUEST_FIX",//37
		"AREA_OPEN",//38
		"CONTINUE",//39
		"QUEST_CLEAR",//40
		"QUEST_INTERRUPT",//41
		"UPDATE_EDIT",//42
		"REQUEST_DELIVERY",//43
		
		"CHALLENGE_ACHIEVEMENT",//44
		"START_INTERCEPT",//45
		"CLEAR_INTERCEPT",//46
        
        "PRESENT_CODE",//47

        "UPDATE_LOCK",//48

		"START_CAMPAIGN",//49
		"CHECK_USER",//50
		"CHECK_EVENTREQUEST",//51
        
        "TIFANA_STORE",//52

        "CHECK_LOTTERY_AVAILABLE",//53
        
        "LIMITED_SHOP",//54
        "TUTORIAL_UPDATE_PARTY",//55
        "COLLABORATION",//56
        "HUNT_FREE_CHECK",					//57
		"HUNT_START",						//58
		"HUNT_FIX",							//59
		"HUNT_RANKING",						//60
		"HUNT_HISTORY",						//61

        "SHOP_NOAH",//62
        };
    
    void Start()
    {
        // CGameData is brought up here, before any button can be drawn, and the
        // CHECK_LOTTERY_AVAILABLE case later reads its gacha table through GetFixedGachaDataNum
        // and GetFixedGachaData.
        CSystem.Initialize();
        CGameData.Initialize();
    }

	void Update()
	{

	}

	void OnGUI()
	{
		//プロトコル名ボタン
		scrollbar = (int)GUI.VerticalScrollbar (new Rect (215, 10, 30, 450), scrollbar, (float)BUTTON_NUM, 0, PROTO_NAME.Length);

		// Draws a fixed window of 18 buttons, where button i shows name scrollbar + i. With
		// scrollbar at 10, the buttons show indexes 10 to 27.
		for (int i = 0; i < BUTTON_NUM; i++) {
			int idx = i + scrollbar;
			// The bound check runs first, and && skips GUI.Button when it fails, so no button is
			// drawn past the end of the list. GUI.Button returns true only for the event that
			// completes a click, so Exec runs once per click even though OnGUI runs several times
			// a frame.
			if(idx < PROTO_NAME.Length &&
			   GUI.Button (new Rect (10, 10 + 25 * i, 200, 25), PROTO_NAME[idx])) {
				Exec(idx);
			}
		}

		// The three side buttons sit in a second column at x 245, right of the 30-pixel scrollbar
		// at x 215, spaced 60 pixels apart.
		if(GUI.Button(new Rect(245, 10, 100, 50), "DeleteLoginID"))
		{
			DeleteLoginID();
		}

		if(GUI.Button(new Rect(245, 70, 100, 50), "MobageTest")) {
			this.MobageTest();
		}

		if(GUI.Button(new Rect(245, 130, 100, 50), "GameStart"))
		{
			GameStart();
		}

        // Leaves the GUI enabled for anything drawn after this component in the same GUI pass;
        // nothing above turns it off.
        GUI.enabled = true;
    }

	/// <summary>
	/// DeleteLoginID
	/// </summary>
	//*****************************************************************
	protected void DeleteLoginID()
	{
		// Removes the same PlayerPrefs key that LogIn copies into
		// CConnectionMgr.Instance.LOGIN_ID. The next LOG_IN click therefore sends whatever
		// PlayerPrefsManager returns for a missing key.
		PlayerPrefsManager.PPDeleteKey(CNetMgr.Instance.GetPPLoginIDString());
		Debug.Log("Delete Player Prefs" + CNetMgr.Instance.GetPPLoginIDString());
	}

	protected void MobageTest()
	{
		// Loading a scene by name replaces the current scene, and the scene must be listed in the
		// build settings for the load to work.
		Application.LoadLevel( "MobageTest" );
	}

	protected void GameStart()
	{
		// Same as MobageTest, but loads the scene named Start.
		Application.LoadLevel( "Start" );
	}

	/// <summary>
	/// プロトコルを送信
	/// </summary>
	/// <param name='protocol'>
	/// Protocol.
	/// </param>
	//*****************************************************************
	protected void Exec(int protocol) 
	{
		// Each case builds its request from fixed test values, then registers its success and
		// failure handlers with CProtocolMgr and sends. The handler pair decides what is logged or
		// stored for the reply. An index with no case, such as 0, falls out of the switch and
		// nothing is sent.
		switch(protocol)
		{
		case (int)E_PROTO.SYNC_PLAYER:
			{
				// The reply goes to CB_SYNC_PLAYER_S. That handler loads the basket list which
				// UPDATE_BASKET, QUEST_CLEAR and QUEST_INTERRUPT later read.
				S_SEND_SYNC_PLAYER_DATA _send = new S_SEND_SYNC_PLAYER_DATA();
				_send.SYNC_LEVEL = 1;
				_send.MOBAGE_DELETE_NAME = false;
				
				// Every case registers its handlers before calling Send. Keep that order when
				// adding a case so the pair for the protocol exists before the request goes out.
				CProtocolMgr.RegCallBack(E_PROTO.SYNC_PLAYER, 
				                         new CProtocolMgr.CallBackProtocol(CB_SYNC_PLAYER_S),
				                         new CProtocolMgr.CallBackProtocol(CB_SYNC_PLAYER_F));
				CProtocolMgr.Send(E_PROTO.SYNC_PLAYER, _send);
			}
			break;
		case (int)E_PROTO.SIGN_IN:
			// Sign-in and login live in their own methods because part of their payload is read
			// from the running device through SystemInfo.
			SignIn();
			break;
		case (int)E_PROTO.LOG_IN:
			LogIn();
			break;
		case (int)E_PROTO.NAME_CHANGE:
			{
				S_SEND_NAME_CHANGE_DATA _send = new S_SEND_NAME_CHANGE_DATA();

				// Fixed test name. The reply goes to the shared handlers, which only log.
				_send.NAME = "ほげ";

				CProtocolMgr.RegCallBack(E_PROTO.NAME_CHANGE,
				                         new CProtocolMgr.CallBackProtocol(CB_PROTO_COMMON_S),
				                         new CProtocolMgr.CallBackProtocol(CB_PROTO_COMMON_F));
				CProtocolMgr.Send(E_PROTO.NAME_CHANGE, _send);
			}
			break;
		case (int)E_PROTO.ADD_CONTAINER:
			{
				// Two test containers are built as objects first, then copied field by field into
				// the request's parallel arrays. Index i of every array belongs to container i.
				CContainerData[] _data = new CContainerData[2];
				_data[0] = new CContainerData();
				_data[0].SetItemID(40);
				_data[0].SetLevel(1);
				_data[0].SetExperience(2);
				_data[0].SetLimitBreak(3);
				// The second argument runs 0 to 4, matching the GetProperty(0) to GetProperty(4)
				// reads in the copy loop. Container 0 is set with 4 to 8 and container 1 with 13
				// to 17.
				_data[0].SetProperty(4, 0);
				_data[0].SetProperty(5, 1);
				_data[0].SetProperty(6, 2);
				_data[0].SetProperty(7, 3);
				_data[0].SetProperty(8, 4);
				_data[0].SetFavorite(true);
				
				_data[1] = new CContainerData();
				_data[1].SetItemID(49);
				_data[1].SetLevel(10);
				_data[1].SetExperience(11);
				_data[1].SetLimitBreak(12);
				_data[1].SetProperty(13, 0);
				_data[1].SetProperty(14, 1);
				_data[1].SetProperty(15, 2);
				_data[1].SetProperty(16, 3);
				_data[1].SetProperty(17, 4);
				_data[1].SetFavorite(false);
				
				// All ten field arrays are sized from this one count, which keeps them the same
				// length as the container list.
				int _num = _data.Length;
				S_SEND_ADD_CONTAINER_DATA _send = new S_SEND_ADD_CONTAINER_DATA();
				
				_send.CONTAINER_CORE_ITEM_ID = new ushort[_num];
				_send.CONTAINER_CORE_LEVEL = new byte[_num];
				_send.CONTAINER_CORE_EXPERIENCE = new uint[_num];
				_send.CONTAINER_CORE_LIMIT_BREAK = new byte[_num];
				_send.CONTAINER_CORE_PROPERTY_0 = new ushort[_num];
				_send.CONTAINER_CORE_PROPERTY_1 = new ushort[_num];
				_send.CONTAINER_CORE_PROPERTY_2 = new ushort[_num];
				_send.CONTAINER_CORE_PROPERTY_3 = new ushort[_num];
				_send.CONTAINER_CORE_PROPERTY_4 = new ushort[_num];
				_send.CONTAINER_CORE_FAVORITE_FLAG = new byte[_num];
				
				for( int i = 0; i < _num; i++ )
				{
					_send.CONTAINER_CORE_ITEM_ID[i] = _data[i].GetItemID();
					_send.CONTAINER_CORE_LEVEL[i] = _data[i].GetLevel();
					_send.CONTAINER_CORE_EXPERIENCE[i] = _data[i].GetExperience();
					_send.CONTAINER_CORE_LIMIT_BREAK[i] = _data[i].GetLimitBreak();
					_send.CONTAINER_CORE_PROPERTY_0[i] = _data[i].GetProperty(0);
					_send.CONTAINER_CORE_PROPERTY_1[i] = _data[i].GetProperty(1);
					_send.CONTAINER_CORE_PROPERTY_2[i] = _data[i].GetProperty(2);
					_send.CONTAINER_CORE_PROPERTY_3[i] = _data[i].GetProperty(3);
					_send.CONTAINER_CORE_PROPERTY_4[i] = _data[i].GetProperty(4);
					// The bool travels as a byte, 1 for favorite and 0 otherwise, so container 0
					// sends 1 and container 1 sends 0.
					_send.CONTAINER_CORE_FAVORITE_FLAG[i] = _data[i].IsFavorite() ? (byte)1 : (byte)0;
				}
				
				CProtocolMgr.RegCallBack(E_PROTO.ADD_CONTAINER,
				                         new CProtocolMgr.CallBackProtocol(CB_ADD_CONTAINER_S),
				                         new CProtocolMgr.CallBackProtocol(CB_ADD_CONTAINER_F));
				CProtocolMgr.Send(E_PROTO.ADD_CONTAINER, _send);
			}
			break;
		case (int)E_PROTO.DEL_CONTAINER:
			{
				// Container IDs are held as ulong and sent as decimal strings, so 0 and 1 go out
				// as "0" and "1".
				ulong[] _container_id = new ulong[2];
				_container_id[0] = 0;
				_container_id[1] = 1;
				int _num = _container_id.Length;
				S_SEND_DEL_CONTAINER_DATA _send = new S_SEND_DEL_CONTAINER_DATA();
				
				_send.CONTAINER_ID = new string[_num];
				
				for( int i = 0; i < _num; i++ )
				{
					_send.CONTAINER_ID[i] = _container_id[i].ToString();
				}
				
				CProtocolMgr.RegCallBack(E_PROTO.DEL_CONTAINER,
				                         new CProtocolMgr.CallBackProtocol(CB_DEL_CONTAINER_S),
				                         new CProtocolMgr.CallBackProtocol(CB_DEL_CONTAINER_F));
				CProtocolMgr.Send(E_PROTO.DEL_CONTAINER, _send);
			}
			break;
		case (int)E_PROTO.UPDATE_BASKET:
			{
				// Reads the shared basket list directly, so LIST must already hold at least five
				// entries, which CB_SYNC_PLAYER_S fills. These are the live objects, so the edits
				// below stay in local data whatever the server replies.
				CBasketData _basket_0 = CValiableDataMgr.BASKET.LIST[0];
				CBasketData _basket_1 = CValiableDataMgr.BASKET.LIST[1];
				CBasketData _basket_2 = CValiableDataMgr.BASKET.LIST[2];
				CBasketData _basket_3 = CValiableDataMgr.BASKET.LIST[3];
				CBasketData _basket_4 = CValiableDataMgr.BASKET.LIST[4];
				
				_basket_0.SetContainerID(2);
				_basket_1.SetContainerID(3);
				_basket_2.SetContainerID(4);
				// The last two edited baskets get ulong.MaxValue. It is sent as the string
				// 18446744073709551615, the same string the party and quest-clear cases write by
				// hand.
				_basket_3.SetContainerID(ulong.MaxValue);
				_basket_4.SetContainerID(ulong.MaxValue);
				
				// Every basket in the list is sent, not only the five edited above, so entries
				// beyond index 4 go out unchanged.
				int _num = CValiableDataMgr.BASKET.Count();
				S_SEND_UPDATE_BASKET_DATA _send = new S_SEND_UPDATE_BASKET_DATA();
				
				_send.BASKET_CORE_BASKET_ID = new byte[_num];
				_send.BASKET_CORE_CONTAINER_ID = new string[_num];
				
				for( int i = 0; i < _num; i++ )
				{
					_send.BASKET_CORE_BASKET_ID[i] = CValiableDataMgr.BASKET.LIST[i].GetBasketID();
					_send.BASKET_CORE_CONTAINER_ID[i] = CValiableDataMgr.BASKET.LIST[i].GetContainerID().ToString();
				}
				
				CProtocolMgr.RegCallBack(E_PROTO.UPDATE_BASKET,
				                         new CProtocolMgr.CallBackProtocol(CB_UPDATE_BASKET_S),
				                         new CProtocolMgr.CallBackProtocol(CB_UPDATE_BASKET_F));
				CProtocolMgr.Send(E_PROTO.UPDATE_BASKET, _send);
			}
			break;
		case (int)E_PROTO.LOTTERY:
			{
				S_SEND_LOTTERY_DATA _send = new S_SEND_LOTTERY_DATA();
				_send.LOT_COUNT = 1;
				_send.LOT_TYPE = 0;
				
				CProtocolMgr.RegCallBack(E_PROTO.LOTTERY,
				                         new CProtocolMgr.CallBackProtocol(CB_LOTTERY_S),
				                         new CProtocolMgr.CallBackProtocol(CB_LOTTERY_F));
				CProtocolMgr.Send(E_PROTO.LOTTERY, _send);
			}
			break;
		case (int)E_PROTO.START_QUEST:
			{
				// The two log lines bracket building and sending the request. The outcome is
				// logged separately by CB_START_QUEST_S or CB_START_QUEST_F.
				Debug.Log("E_PROTO.START_QUEST - st");

				S_SEND_START_QUEST_DATA _send = new S_SEND_START_QUEST_DATA();
				_send.QUEST_ID = 100;
				_send.PARTY_ID = 2;
				// FRIEND_ID is a string field, so the friend is given as the text 0 rather than a
				// number.
				_send.FRIEND_ID = "0";
				
				CProtocolMgr.RegCallBack(E_PROTO.START_QUEST,
				                         new CProtocolMgr.CallBackProtocol(CB_START_QUEST_S),
				                         new CProtocolMgr.CallBackProtocol(CB_START_QUEST_F));
				CProtocolMgr.Send(E_PROTO.START_QUEST, _send);

				Debug.Log("E_PROTO.START_QUEST - end");
			}
			break;
		case (int)E_PROTO.END_QUEST:
			{
				S_SEND_END_QUEST_DATA _send = new S_SEND_END_QUEST_DATA();
				
				// TEST is the only field set on this request; the handlers only log.
				_send.TEST = 1;
				
				CProtocolMgr.RegCallBack(E_PROTO.END_QUEST,
				                         new CProtocolMgr.CallBackProtocol(CB_END_QUEST_S),
				                         new CProtocolMgr.CallBackProtocol(CB_END_QUEST_F));
				CProtocolMgr.Send(E_PROTO.END_QUEST, _send);
			}
			break;
		case (int)E_PROTO.MIX:
			{
				S_SEND_MIX_DATA _send = new S_SEND_MIX_DATA();
				
				_send.MIX_ALL_TYPE = 5;
				_send.MIX_ALL_POT_ID = 0;
				_send.MIX_ALL_RECIPE_ID = 1;
				_send.MIX_ALL_CREATE_NUM = 1;
				
				// The property list has its own length, three here, independent of the single
				// create count set above.
				ushort[] _set_property = new ushort[3];
				_set_property[0] = 0;
				_set_property[1] = 1;
				_set_property[2] = 2;
				
				_send.MIX_ALL_PROPERTY_ID = _set_property;
				_send.MIX_ALL_BASE_ID = 0;
				_send.MIX_ALL_BOOK_ID = 1;
				
				CProtocolMgr.RegCallBack(E_PROTO.MIX,
				                         new CProtocolMgr.CallBackProtocol(CB_MIX_S),
				                         new CProtocolMgr.CallBackProtocol(CB_MIX_F));
				CProtocolMgr.Send(E_PROTO.MIX, _send);
			}
			break;
		case (int)E_PROTO.UPDATE_EVENT:
			{
				S_SEND_UPDATE_EVENT_DATA _send = new S_SEND_UPDATE_EVENT_DATA();
				
				_send.EVENT_PROCESS_EVENT_ID = 1;
				// The event process arrays are parallel: entry i of PROCESS_ID, PARAM_0, PARAM_1
				// and PARAM_2 belong together. The first entry is process 2 with parameters 5, 0
				// and 0, and the other two entries are all zero.
				byte[] _process_id = {2,0,0};
				_send.EVENT_PROCESS_PROCESS_ID = _process_id;
				int[] _param_0 = {5,0,0};
				int[] _param_1 = {0,0,0};
				_send.EVENT_PROCESS_PARAM_0 = _param_0;
				_send.EVENT_PROCESS_PARAM_1 = _param_1;
				// PARAM_1 and PARAM_2 point at the same int array instance, so writing into either
				// field's array after this line changes both.
				_send.EVENT_PROCESS_PARAM_2 = _param_1;
				
				CProtocolMgr.RegCallBack(E_PROTO.UPDATE_EVENT,
				                         new CProtocolMgr.CallBackProtocol(CB_UPDATE_EVENT_S),
				                         new CProtocolMgr.CallBackProtocol(CB_UPDATE_EVENT_F));
				CProtocolMgr.Send(E_PROTO.UPDATE_EVENT, _send);
			}
			break;
		case (int)E_PROTO.UPDATE_PARTY:
			{
				S_SEND_UPDATE_PARTY_DATA _send = new S_SEND_UPDATE_PARTY_DATA();
				_send.UPDATE_PARTY_ALL_CURRENT_PARTY_ID = 1;
				// Eight parties, 0 to 7. Entry p of CHARACTER_0, CHARACTER_1 and CHARACTER_2 gives
				// the three slots of party p, so party 0 holds 1, 2 and 7 and every other party
				// holds only 1 in the first slot.
				_send.UPDATE_PARTY_ALL_PARTY_ID = new byte[]{0,1,2,3,4,5,6,7};
				_send.UPDATE_PARTY_ALL_CHARACTER_0 = new byte[]{1,1,1,1,1,1,1,1};
				_send.UPDATE_PARTY_ALL_CHARACTER_1 = new byte[]{2,0,0,0,0,0,0,0};
				_send.UPDATE_PARTY_ALL_CHARACTER_2 = new byte[]{7,0,0,0,0,0,0,0};
				// The equipment arrays run parallel to CHARACTER_ID. Entry i of WEAPON, PROTECTOR
				// and ACCESSORY goes with character 1, 2 or 7 in turn, and every entry is the
				// decimal string of ulong.MaxValue.
				_send.UPDATE_PARTY_ALL_CHARACTER_ID = new byte[]{1,2,7};
				_send.UPDATE_PARTY_ALL_WEAPON = new string[]{"18446744073709551615","18446744073709551615","18446744073709551615"};
				_send.UPDATE_PARTY_ALL_PROTECTOR = new string[]{"18446744073709551615","18446744073709551615","18446744073709551615"};
				_send.UPDATE_PARTY_ALL_ACCESSORY = new string[]{"18446744073709551615","18446744073709551615","18446744073709551615"};
				
				CProtocolMgr.RegCallBack(E_PROTO.UPDATE_PARTY,
				                         new CProtocolMgr.CallBackProtocol(CB_UPDATE_PARTY_S),
				                         new CProtocolMgr.CallBackProtocol(CB_UPDATE_PARTY_F));
				CProtocolMgr.Send(E_PROTO.UPDATE_PARTY, _send);
			}
			break;
		case (int)E_PROTO.PRESENT_LIST:
			// No request is sent for this entry; the present list is opened by loading its own
			// scene instead.
			Application.LoadLevel( "MMPresentScene" );
			break;
		case (int)E_PROTO.PRESENT_FORCE_SET:
			{
				S_SEND_PRESENT_FORCE_SET_DATA _send = new S_SEND_PRESENT_FORCE_SET_DATA();
				_send.TABLE_ID = 0;//item_table
				_send.TABLE_ROW = 1;
				
				CProtocolMgr.RegCallBack(E_PROTO.PRESENT_FORCE_SET,
				                         new CProtocolMgr.CallBackProtocol(CB_PROTO_COMMON_S),
				                         new CProtocolMgr.CallBackProtocol(CB_PROTO_COMMON_F));
				CProtocolMgr.Send(E_PROTO.PRESENT_FORCE_SET, _send);
			}
			break;
		case (int)E_PROTO.PRESENT_FORCE_SET_MULTI:
			{
				S_SEND_PRESENT_FORCE_SET_MULTI_DATA _send = new S_SEND_PRESENT_FORCE_SET_MULTI_DATA();
				// Parallel arrays: present i is TABLE_ID[i] with TABLE_ROW[i], which gives the
				// three pairs (0,0), (0,1) and (1,0).
				_send.TABLE_ID = new int[3];
				_send.TABLE_ROW = new int[3];
				
				_send.TABLE_ID[0] = 0;//item_table
				_send.TABLE_ID[1] = 0;//item_table
				_send.TABLE_ID[2] = 1;//costume_table
				_send.TABLE_ROW[0] = 0;
				_send.TABLE_ROW[1] = 1;
				_send.TABLE_ROW[2] = 0;
				
				CProtocolMgr.RegCallBack(E_PROTO.PRESENT_FORCE_SET_MULTI,
				                         new CProtocolMgr.CallBackProtocol(CB_PROTO_COMMON_S),
				                         new CProtocolMgr.CallBackProtocol(CB_PROTO_COMMON_F));
				CProtocolMgr.Send(E_PROTO.PRESENT_FORCE_SET_MULTI, _send);
			}
			break;
		case (int)E_PROTO.BUY_VIRTUAL_MONEY:
			{
				S_SEND_BUY_VIRTUAL_MONEY_DATA _send = new S_SEND_BUY_VIRTUAL_MONEY_DATA();
				// Receipt and signature are left empty and RESULT is 0. The IAID comes from
				// CConnectionMgr, which only CB_GET_PURCHASE_ID_S sets in this panel, so
				// GET_PURCHASE_ID has to succeed first for a real value.
				_send.RECEIPT = string.Empty;
				_send.SIGNATURE = string.Empty;
				
				_send.VIRTUAL_MONEY_ID = 4;
				_send.IAID = CConnectionMgr.Instance.IAID;
				_send.RESULT = 0;
				// The OS ID is read from WebUtil when the request is built, through the same call
				// SignIn and LogIn use.
				_send.OS_ID = WebUtil.GetOSID();
				
				CProtocolMgr.RegCallBack(E_PROTO.BUY_VIRTUAL_MONEY,
				                         new CProtocolMgr.CallBackProtocol(CB_BUY_VIRTUAL_MONEY_S),
				                         new CProtocolMgr.CallBackProtocol(CB_BUY_VIRTUAL_MONEY_F));
				CProtocolMgr.Send(E_PROTO.BUY_VIRTUAL_MONEY, _send);
			}
			break;
		case (int)E_PROTO.GET_PURCHASE_ID:
			{
				// An empty JSONPack: this request carries no fields of its own. The IAID in its
				// reply is stored by CB_GET_PURCHASE_ID_S.
				JSONPack _send = new JSONPack();
				
				CProtocolMgr.RegCallBack(E_PROTO.GET_PURCHASE_ID,
				                         new CProtocolMgr.CallBackProtocol(CB_GET_PURCHASE_ID_S),
				                         new CProtocolMgr.CallBackProtocol(CB_GET_PURCHASE_ID_F));
				CProtocolMgr.Send(E_PROTO.GET_PURCHASE_ID, _send);
			}
			break;
		case (int)E_PROTO.PURCHASE_START:
			{
				S_SEND_PURCHASE_START_DATA _send = new S_SEND_PURCHASE_START_DATA();
				// Sends the IAID stored by a successful GET_PURCHASE_ID. Before that, it sends
				// whatever CConnectionMgr holds by default.
				_send.IAID = CConnectionMgr.Instance.IAID;
				
				CProtocolMgr.RegCallBack(E_PROTO.PURCHASE_START,
				                         new CProtocolMgr.CallBackProtocol(CB_PURCHASE_START_S),
				                         new CProtocolMgr.CallBackProtocol(CB_PURCHASE_START_F));
				CProtocolMgr.Send(E_PROTO.PURCHASE_START, _send);
			}
			break;
		case (int)E_PROTO.SET_BIRTHDAY:
			{
				S_SEND_SET_BIRTHDAY_DATA _send = new S_SEND_SET_BIRTHDAY_DATA();
				// WebUtil builds the birthday string from a fixed year, month and day, so the
				// format sent on the wire is decided there.
				_send.BIRTHDAY = WebUtil.GetSendBirthdayString(1981, 12, 25);
				CProtocolMgr.RegCallBack(E_PROTO.SET_BIRTHDAY,
				                         new CProtocolMgr.CallBackProtocol(CB_SET_BIRTHDAY_S),
				                         new CProtocolMgr.CallBackProtocol(CB_SET_BIRTHDAY_F));
				CProtocolMgr.Send(E_PROTO.SET_BIRTHDAY, _send);
			}
			break;
		case (int)E_PROTO.GET_CODE_DATA:
			{
				// Empty request body, like GET_PURCHASE_ID. Both handlers only log.
				JSONPack _send = new JSONPack();
				CProtocolMgr.RegCallBack(E_PROTO.GET_CODE_DATA,
				                         new CProtocolMgr.CallBackProtocol(CB_GET_CODE_DATA_S),
				                         new CProtocolMgr.CallBackProtocol(CB_GET_CODE_DATA_F));
				CProtocolMgr.Send(E_PROTO.GET_CODE_DATA, _send);
			}
			break;
		case (int)E_PROTO.SERIAL_NUMBER:
			{
				S_SEND_SERIAL_NUMBER_DATA _send = new S_SEND_SERIAL_NUMBER_DATA();
				// Fixed test serial. The result goes to the shared handlers, which only log.
				_send.SERIAL = "1476-4884-2356-0827";
				
				CProtocolMgr.RegCallBack(E_PROTO.SERIAL_NUMBER,
				                         new CProtocolMgr.CallBackProtocol(CB_PROTO_COMMON_S),
				                         new CProtocolMgr.CallBackProtocol(CB_PROTO_COMMON_F));
				CProtocolMgr.Send(E_PROTO.SERIAL_NUMBER, _send);
			}
			break;
		case (int)E_PROTO.QUEST_FIX:
			{
				S_SEND_QUEST_FIX_DATA _send = new S_SEND_QUEST_FIX_DATA();
				// Only the quest ID is set, and the shared handlers log the outcome.
				_send.QUEST_ID = 123;
				
				CProtocolMgr.RegCallBack(E_PROTO.QUEST_FIX,
				                         new CProtocolMgr.CallBackProtocol(CB_PROTO_COMMON_S),
				                         new CProtocolMgr.CallBackProtocol(CB_PROTO_COMMON_F));
				CProtocolMgr.Send(E_PROTO.QUEST_FIX, _send);
			}
			break;
		case (int)E_PROTO.AREA_OPEN:
			{
				// Empty request. The success handler lists the area IDs from the reply, while
				// failure reuses the shared logging handler.
				JSONPack _send = new JSONPack();
				
				CProtocolMgr.RegCallBack(E_PROTO.AREA_OPEN,
				                         new CProtocolMgr.CallBackProtocol(CB_AREA_OPEN_S),
				                         new CProtocolMgr.CallBackProtocol(CB_PROTO_COMMON_F));
				CProtocolMgr.Send(E_PROTO.AREA_OPEN, _send);
			}
			break;
		case (int)E_PROTO.QUEST_CONTINUE:
			{
				JSONPack _send = new JSONPack();
				
				// The CONTINUE handler pair registered here is reused by QUEST_CLEAR and
				// QUEST_INTERRUPT, so all three log under CONTINUE.
				CProtocolMgr.RegCallBack(E_PROTO.QUEST_CONTINUE,
				                         new CProtocolMgr.CallBackProtocol(CB_CONTINUE_S),
				                         new CProtocolMgr.CallBackProtocol(CB_CONTINUE_F));
				CProtocolMgr.Send(E_PROTO.QUEST_CONTINUE, _send);
			}
			break;
		case (int)E_PROTO.QUEST_CLEAR:
			{
				S_SEND_QUEST_CLEAR_DATA _send = new S_SEND_QUEST_CLEAR_DATA();
				// The quest section holds one entry in each of its five parallel arrays: quest 100
				// with clear rank 3 and sub-quest state 5, repeated in the REPLY fields.
				_send.QUEST_CORE_QUEST_ID = new short[]{100};
				_send.QUEST_CORE_CLEAR_RANK = new byte[]{3};
				_send.QUEST_CORE_SUBQUEST_STATE = new byte[]{5};
				_send.QUEST_CORE_REPLY_CLEAR_RANK = new byte[]{3};
				_send.QUEST_CORE_REPLY_SUBQUEST_STATE = new byte[]{5};
				
				// Basket state is copied from the shared list the same way UPDATE_BASKET does it.
				// An earlier UPDATE_BASKET click therefore changes what is sent here.
				int _basket_num = CValiableDataMgr.BASKET.Count();
				_send.BASKET_CORE_BASKET_ID = new byte[_basket_num];
				_send.BASKET_CORE_CONTAINER_ID = new string[_basket_num];
				
				for(int i = 0; i < _basket_num; i++)
				{
					_send.BASKET_CORE_BASKET_ID[i] = CValiableDataMgr.BASKET.LIST[i].GetBasketID();
					_send.BASKET_CORE_CONTAINER_ID[i] = CValiableDataMgr.BASKET.LIST[i].GetContainerID().ToString();
				}
				
				_send.CONTAINER_CORE_CONTAINER_ID = new string[]{"18446744073709551615","18446744073709551615","18446744073709551615"}; //処理では無視される
				_send.CONTAINER_CORE_ITEM_ID = new ushort[]{1, 2, 3};
				_send.CONTAINER_CORE_LEVEL = new byte[]{10, 20, 30};
				// The container section has three entries per array. Arrays created with only a
				// length are filled with zeros, so experience, limit break, properties 3 and 4,
				// favorite and costume are 0 for all three.
				_send.CONTAINER_CORE_EXPERIENCE = new uint[3];
				_send.CONTAINER_CORE_LIMIT_BREAK = new byte[3];
				_send.CONTAINER_CORE_PROPERTY_0 = new ushort[]{1, 2, 3};
				_send.CONTAINER_CORE_PROPERTY_1 = new ushort[]{4, 5, 6};
				_send.CONTAINER_CORE_PROPERTY_2 = new ushort[]{7, 8, 9};
				_send.CONTAINER_CORE_PROPERTY_3 = new ushort[3];
				_send.CONTAINER_CORE_PROPERTY_4 = new ushort[3];
				_send.CONTAINER_CORE_ACQUIRED = new string[]{"0", "0", "0"};
				_send.CONTAINER_CORE_FAVORITE_FLAG = new byte[3];
				_send.CONTAINER_CORE_COSTUME_ID = new byte[3];
				// The booty values and REMAIN_MONSTER are single values for the whole clear, not
				// per-container arrays.
				_send.BOOTY_GAME_MONEY = 100;
				_send.BOOTY_VIRTUAL_MONEY = 1;
				_send.BOOTY_GACHA_POINT = 3;
				_send.REMAIN_MONSTER = 0;
				CProtocolMgr.RegCallBack(E_PROTO.QUEST_CLEAR,
				                         new CProtocolMgr.CallBackProtocol(CB_CONTINUE_S),
				                         new CProtocolMgr.CallBackProtocol(CB_CONTINUE_F));
				CProtocolMgr.Send(E_PROTO.QUEST_CLEAR, _send);
			}
			break;
		case (int)E_PROTO.QUEST_INTERRUPT:
			{
				S_SEND_QUEST_INTERRUPT_DATA _send = new S_SEND_QUEST_INTERRUPT_DATA();
				// Sends the same basket copy as QUEST_CLEAR with only REMAIN_MONSTER added, and
				// logs through the CONTINUE handlers.
				int _basket_num = CValiableDataMgr.BASKET.Count();
				_send.BASKET_CORE_BASKET_ID = new byte[_basket_num];
				_send.BASKET_CORE_CONTAINER_ID = new string[_basket_num];
				
				for(int i = 0; i < _basket_num; i++)
				{
					_send.BASKET_CORE_BASKET_ID[i] = CValiableDataMgr.BASKET.LIST[i].GetBasketID();
					_send.BASKET_CORE_CONTAINER_ID[i] = CValiableDataMgr.BASKET.LIST[i].GetContainerID().ToString();
				}
				
				_send.REMAIN_MONSTER = 5;
				CProtocolMgr.RegCallBack(E_PROTO.QUEST_INTERRUPT,
				                         new CProtocolMgr.CallBackProtocol(CB_CONTINUE_S),
				                         new CProtocolMgr.CallBackProtocol(CB_CONTINUE_F));
				CProtocolMgr.Send(E_PROTO.QUEST_INTERRUPT, _send);
			}
			break;
		case (int)E_PROTO.CHECK_LOTTERY_AVAILABLE:
			{
				S_SEND_CHECK_LOTTERY_AVAILABLE_DATA _send = new S_SEND_CHECK_LOTTERY_AVAILABLE_DATA();
				// LOT_TYPE is sized to the full gacha table count, but only the first LOT_NUM
				// entries are filled; the rest stay 0.
				_send.LOT_TYPE = new int[CGameData.GetFixedGachaDataNum()];
				int _lot_type_num = 0;
				
				// Starts at 1, so table index 0 is never offered. Only indexes whose data is
				// non-null are kept, packed from the front. With a count of 4 and entries 1 and 3
				// present, LOT_TYPE is {1, 3, 0, 0} and LOT_NUM is 2.
				for(int i = 1; i < CGameData.GetFixedGachaDataNum(); i++)
				{
					CFixedGachaData _fixed_gacha_data = CGameData.GetFixedGachaData(i);
					if(_fixed_gacha_data != null)
					{
						_send.LOT_TYPE[_lot_type_num] = i;
						_lot_type_num++;
					}
				}
				_send.LOT_NUM = _lot_type_num;
				CProtocolMgr.RegCallBack(E_PROTO.CHECK_LOTTERY_AVAILABLE,
				                         new CProtocolMgr.CallBackProtocol(CB_CHECK_LOTTERY_AVAILABLE_S),
				                         new CProtocolMgr.CallBackProtocol(CB_CCHECK_LOTTERY_AVAILABLE_F));
				CProtocolMgr.Send(E_PROTO.CHECK_LOTTERY_AVAILABLE, _send);
			}
			break;
		case (int)E_PROTO.TUTORIAL_UPDATE_PARTY:
			{
				// Same party payload as UPDATE_PARTY, but with its own request type and protocol.
				// It logs through the UPDATE_PARTY handlers, so their log lines do not tell the
				// two apart.
				S_SEND_TUTORIAL_UPDATE_PARTY_DATA _send = new S_SEND_TUTORIAL_UPDATE_PARTY_DATA();
				_send.UPDATE_PARTY_ALL_CURRENT_PARTY_ID = 1;
				_send.UPDATE_PARTY_ALL_PARTY_ID = new byte[]{0,1,2,3,4,5,6,7};
				_send.UPDATE_PARTY_ALL_CHARACTER_0 = new byte[]{1,1,1,1,1,1,1,1};
				_send.UPDATE_PARTY_ALL_CHARACTER_1 = new byte[]{2,0,0,0,0,0,0,0};
				_send.UPDATE_PARTY_ALL_CHARACTER_2 = new byte[]{7,0,0,0,0,0,0,0};
				_send.UPDATE_PARTY_ALL_CHARACTER_ID = new byte[]{1,2,7};
				_send.UPDATE_PARTY_ALL_WEAPON = new string[]{"18446744073709551615","18446744073709551615","18446744073709551615"};
				_send.UPDATE_PARTY_ALL_PROTECTOR = new string[]{"18446744073709551615","18446744073709551615","18446744073709551615"};
				_send.UPDATE_PARTY_ALL_ACCESSORY = new string[]{"18446744073709551615","18446744073709551615","18446744073709551615"};
				
				CProtocolMgr.RegCallBack(E_PROTO.TUTORIAL_UPDATE_PARTY,
				                         new CProtocolMgr.CallBackProtocol(CB_UPDATE_PARTY_S),
				                         new CProtocolMgr.CallBackProtocol(CB_UPDATE_PARTY_F));
				CProtocolMgr.Send(E_PROTO.TUTORIAL_UPDATE_PARTY, _send);
			}
			break;
		}
	}

	/// <summary>
	/// サインイン
	/// </summary>
	//*****************************************************************
	private void SignIn() {
		// On success, CB_SIGN_IN_SUCCESS stores the identifiers from the reply on CConnectionMgr.
		CProtocolMgr.RegCallBack(E_PROTO.SIGN_IN,
		                         new CProtocolMgr.CallBackProtocol(CB_SIGN_IN_SUCCESS),
		                         new CProtocolMgr.CallBackProtocol(CB_SIGN_IN_FAILED));
		
		S_SEND_SIGN_IN_DATA _send_data = new S_SEND_SIGN_IN_DATA();
		// Fixed test name. The remaining fields describe the running device and are read from
		// Unity's SystemInfo at call time.
		_send_data.NAME = "ほげ";

		_send_data.OS_ID = WebUtil.GetOSID();
		_send_data.DEVICE_UNIQUE = SystemInfo.deviceUniqueIdentifier;
		_send_data.DEVICE_MODEL = SystemInfo.deviceModel;
		_send_data.OPERATING_SYSTEM = SystemInfo.operatingSystem;
		
		CProtocolMgr.Send(E_PROTO.SIGN_IN, _send_data);
	}
	
	/// <summary>
	/// ログイン
	/// </summary>
	//*****************************************************************
	private void LogIn() {
		// On success, CB_LOG_IN_SUCCESS stores the login identifiers and the friend point info.
		CProtocolMgr.RegCallBack(E_PROTO.LOG_IN,
		                         new CProtocolMgr.CallBackProtocol(CB_LOG_IN_SUCCESS),
		                         new CProtocolMgr.CallBackProtocol(CB_LOG_IN_FAILED));
		
		S_SEND_LOG_IN_DATA _send_data = new S_SEND_LOG_IN_DATA();
		_send_data.OS_ID = WebUtil.GetOSID();
		_send_data.DEVICE_UNIQUE = SystemInfo.deviceUniqueIdentifier;
		_send_data.DEVICE_MODEL = SystemInfo.deviceModel;
		_send_data.OPERATING_SYSTEM = SystemInfo.operatingSystem;
		
		// The stored login ID is copied onto CConnectionMgr just before sending. It comes from the
		// same PlayerPrefs key that DeleteLoginID removes, so clearing that key changes what the
		// next login carries.
		CConnectionMgr.Instance.LOGIN_ID = PlayerPrefsManager.GetPPString(CNetMgr.Instance.GetPPLoginIDString());
		CProtocolMgr.Send(E_PROTO.LOG_IN, _send_data);
	}

	/// <summary>
	/// 共通単純コールバック.
	/// </summary>
	/// <param name='_proto'>
	/// プロトコル
	/// </param>
	/// <param name='_param'>
	/// 受け取ったデータ
	/// </param>
	//*****************************************************************
	protected bool CB_PROTO_COMMON_S(E_PROTO _proto, object _param) 
	{
		// Shared by NAME_CHANGE, PRESENT_FORCE_SET, PRESENT_FORCE_SET_MULTI, SERIAL_NUMBER and
		// QUEST_FIX. It ignores both arguments, so the log does not say which protocol succeeded.
		Debug.Log("Success");
		return true;
	}
	
	/// <summary>
	/// 共通単純コールバック.
	/// </summary>
	/// <param name='_proto'>
	/// プロトコル
	/// </param>
	/// <param name='_param'>
	/// 受け取ったデータ
	/// </param>
	//*****************************************************************
	protected bool CB_PROTO_COMMON_F(E_PROTO _proto, object _param) 
	{
		// Failure handler for the five protocols that share the common success handler, and for
		// AREA_OPEN. The protocol argument is not logged here either.
		Debug.Log("Failure");
		return true;
	}

	/// <summary>
	/// サインイン成功時.
	/// </summary>
	/// <param name='_proto'>
	/// プロトコル.
	/// </param>
	/// <param name='_param'>
	/// 受け取ったデータ.
	/// </param>
	//*****************************************************************
	protected bool CB_SIGN_IN_SUCCESS(E_PROTO _proto, object _param) {
		
		// The reply object is cast to the sign-in reply type. Its ID, timestamp and random value
		// are handed together to CConnectionMgr.SetLoginID.
		S_RECV_SIGN_IN_DATA _recv_data = _param as S_RECV_SIGN_IN_DATA;
		
		CConnectionMgr.Instance.SetLoginID(_recv_data.PROTO_LLID, _recv_data.LG_TIMESTAMP, _recv_data.LG_RAND);
		
		Debug.Log("SignIn success SocialID : "+_recv_data.PROTO_LLID);
		
		return true;
	}
	
	/// <summary>
	/// サインイン失敗時.
	/// </summary>
	/// <param name='_proto'>
	/// プロトコル.
	/// </param>
	/// <param name='_param'>
	/// 受け取ったデータ.
	/// </param>
	//*****************************************************************
	protected bool CB_SIGN_IN_FAILED(E_PROTO _proto, object _param) {
		
		Debug.Log("SignIn failure");
		
		// Returns true like every handler in this class, failures included.
		return true;
	}
	
	/// <summary>
	/// ログイン成功時.
	/// </summary>
	/// <param name='_proto'>
	/// プロトコル.
	/// </param>
	/// <param name='_param'>
	/// 受け取ったデータ.
	/// </param>
	//*****************************************************************
	protected bool CB_LOG_IN_SUCCESS(E_PROTO _proto, object _param) {
		
		// Stores the same identifiers as sign-in, and also copies the friend point count and
		// points into static fields on CNetMgr.
		S_RECV_LOG_IN_DATA _recv_data = _param as S_RECV_LOG_IN_DATA;
		
		Debug.Log("LOGIN success SocialID : "+_recv_data.PROTO_LLID);
		
		CConnectionMgr.Instance.SetLoginID(_recv_data.PROTO_LLID, _recv_data.LG_TIMESTAMP, _recv_data.LG_RAND);

		CNetMgr.FRIEND_INFO_NUM = _recv_data.FRIEND_POINT_INFO_NUM;
		CNetMgr.FRIEND_INFO_POINT = _recv_data.FRIEND_POINT_INFO_POINT;
		return true;
	}
	
	/// <summary>
	/// ログイン失敗時.
	/// </summary>
	/// <param name='_proto'>
	/// プロトコル.
	/// </param>
	/// <param name='_param'>
	/// 受け取ったデータ.
	/// </param>
	//*****************************************************************
	protected bool CB_LOG_IN_FAILED(E_PROTO _proto, object _param) {
		
		Debug.Log("LOGIN failure");
		
		return true;
	}
	
	/// <summary>
	/// ユーザーデータ同期成功時.
	/// </summary>
	/// <param name='_proto'>
	/// プロトコル.
	/// </param>
	/// <param name='_param'>
	/// 受け取ったデータ.
	/// </param>
	//*****************************************************************
	protected bool CB_SYNC_PLAYER_S(E_PROTO _proto, object _param) 
	{
		// Replaces the local copy of each player data set from the reply, one Init per
		// CValiableDataMgr list. The BASKET list filled here is what UPDATE_BASKET, QUEST_CLEAR
		// and QUEST_INTERRUPT read and edit.
		S_RECV_SYNC_PLAYER_DATA _recv =  _param as S_RECV_SYNC_PLAYER_DATA;
		
		//バリアブルへ反映
		CValiableDataMgr.PLAYER.Init(_recv.GET_PLAYER_BASE(),_recv.GET_PLAYER_FLUCTUATE());
		CValiableDataMgr.PARTY.Init(_recv.GET_PARTY_CORE());
		CValiableDataMgr.CONTAINER.Init(_recv.GET_CONTAINER_CORE());
		CValiableDataMgr.BASKET.Init(_recv.GET_BASKET_CORE());
		CValiableDataMgr.CHARACTER.Init(_recv.GET_CHARACTER_CORE());
		CValiableDataMgr.RECIPE.Init(_recv.GET_RECIPE_CORE());
		CValiableDataMgr.RECIPE_BOOK.Init(_recv.GET_RECIPE_BOOK_CORE());
		CValiableDataMgr.QUEST.Init(_recv.GET_QUEST_CORE());
		CValiableDataMgr.MIX.Init(_recv.GET_MIX_CORE());
		CValiableDataMgr.EVENT.Init(_recv.GET_EVENT_CORE());
		CValiableDataMgr.AREA.Init(_recv.GET_AREA_CORE());
		CValiableDataMgr.WORLD.Init(_recv.GET_WORLD_CORE());
		CValiableDataMgr.CUSTOMER.Init(_recv.GET_CUSTOMER_CORE());
		CValiableDataMgr.CUSTOMER_AVAILABLE.Init(_recv.GET_CUSTOMER_AVAILABLE_CORE());
		CValiableDataMgr.COSTUME_GALLERY.Init(_recv.GET_COSTUME_GALLERY_CORE());
		CValiableDataMgr.ITEM.Init(_recv.GET_ITEM_CORE());
		CValiableDataMgr.MONSTER.Init(_recv.GET_MONSTER_CORE());
		Debug.Log("SYNC_PLAYER:Success");
		return true;
	}
	
	/// <summary>
	/// ユーザーデータ同期失敗時.
	/// </summary>
	/// <param name='_proto'>
	/// プロトコル.
	/// </param>
	/// <param name='_param'>
	/// 受け取ったデータ.
	/// </param>
	//*****************************************************************
	protected bool CB_SYNC_PLAYER_F(E_PROTO _proto, object _param) 
	{
		Debug.Log("SYNC_PLAYER:Failure");
		return true;
	}
	
	/// <summary>
	/// コンテナ追加成功時.
	/// </summary>
	/// <param name='_proto'>
	/// プロトコル.
	/// </param>
	/// <param name='_param'>
	/// 受け取ったデータ.
	/// </param>
	//*****************************************************************
	protected bool CB_ADD_CONTAINER_S(E_PROTO _proto, object _param) 
	{
		Debug.Log("ADD_CONTAINER:Success");
		return true;
	}
	
	/// <summary>
	/// コンテナ追加失敗時.
	/// </summary>
	/// <param name='_proto'>
	/// プロトコル.
	/// </param>
	/// <param name='_param'>
	/// 受け取ったデータ.
	/// </param>
	//*****************************************************************
	protected bool CB_ADD_CONTAINER_F(E_PROTO _proto, object _param) 
	{
		Debug.Log("ADD_CONTAINER:Failure");
		return true;
	}
	
	/// <summary>
	/// コンテナ削除成功時.
	/// </summary>
	/// <param name='_proto'>
	/// プロトコル.
	/// </param>
	/// <param name='_param'>
	/// 受け取ったデータ.
	/// </param>
	//*****************************************************************
	protected bool CB_DEL_CONTAINER_S(E_PROTO _proto, object _param) 
	{
		Debug.Log("DEL_CONTAINER:Success");
		return true;
	}

	/// <summary>
	/// コンテナ削除失敗時.
	/// </summary>
	/// <param name='_proto'>
	/// プロトコル.
	/// </param>
	/// <param name='_param'>
	/// 受け取ったデータ.
	/// </param>
	//*****************************************************************
	protected bool CB_DEL_CONTAINER_F(E_PROTO _proto, object _param) 
	{
		Debug.Log("DEL_CONTAINER:Failure");
		return true;
	}

	/// <summary>
	/// バスケット更新成功時.
	/// </summary>
	/// <param name='_proto'>
	/// プロトコル.
	/// </param>
	/// <param name='_param'>
	/// 受け取ったデータ.
	/// </param>
	//*****************************************************************
	protected bool CB_UPDATE_BASKET_S(E_PROTO _proto, object _param) 
	{
		// Neither basket handler undoes the local basket edits UPDATE_BASKET made before sending.
		Debug.Log("CB_UPDATE_BASKET_S:Success");
		return true;
	}

	/// <summary>
	/// バスケット更新失敗時.
	/// </summary>
	/// <param name='_proto'>
	/// プロトコル.
	/// </param>
	/// <param name='_param'>
	/// 受け取ったデータ.
	/// </param>
	//*****************************************************************
	protected bool CB_UPDATE_BASKET_F(E_PROTO _proto, object _param) 
	{
		Debug.Log("CB_UPDATE_BASKET_S:Failure");
		return true;
	}
	
	/// <summary>
	/// 抽選成功時.
	/// </summary>
	/// <param name='_proto'>
	/// プロトコル.
	/// </param>
	/// <param name='_param'>
	/// 受け取ったデータ.
	/// </param>
	//*****************************************************************
	protected bool CB_LOTTERY_S(E_PROTO _proto, object _param) 
	{
		Debug.Log("LOTTERY:Success");
		return true;
	}
	
	/// <summary>
	/// 抽選失敗時.
	/// </summary>
	/// <param name='_proto'>
	/// プロトコル.
	/// </param>
	/// <param name='_param'>
	/// 受け取ったデータ.
	/// </param>
	//*****************************************************************
	protected bool CB_LOTTERY_F(E_PROTO _proto, object _param) 
	{
		Debug.Log("LOTTERY:Failure");
		return true;
	}

	/// <summary>
	/// クエスト開始成功時.
	/// </summary>
	/// <param name='_proto'>
	/// プロトコル.
	/// </param>
	/// <param name='_param'>
	/// 受け取ったデータ.
	/// </param>
	//*****************************************************************
	protected bool CB_START_QUEST_S(E_PROTO _proto, object _param) 
	{
		Debug.Log("START_QUEST:Success");
		return true;
	}

	/// <summary>
	/// クエスト開始失敗時.
	/// </summary>
	/// <param name='_proto'>
	/// プロトコル.
	/// </param>
	/// <param name='_param'>
	/// 受け取ったデータ.
	/// </param>
	//*****************************************************************
	protected bool CB_START_QUEST_F(E_PROTO _proto, object _param) 
	{
		Debug.Log("START_QUEST:Failure");
		return true;
	}

	/// <summary>
	/// クエスト終了成功時.
	/// </summary>
	/// <param name='_proto'>
	/// プロトコル.
	/// </param>
	/// <param name='_param'>
	/// 受け取ったデータ.
	/// </param>
	//*****************************************************************
	protected bool CB_END_QUEST_S(E_PROTO _proto, object _param) 
	{
		Debug.Log("END_QUEST:Success");
		return true;
	}

	/// <summary>
	/// クエスト終了失敗時.
	/// </summary>
	/// <param name='_proto'>
	/// プロトコル.
	/// </param>
	/// <param name='_param'>
	/// 受け取ったデータ.
	/// </param>
	//*****************************************************************
	protected bool CB_END_QUEST_F(E_PROTO _proto, object _param) 
	{
		Debug.Log("END_QUEST:Failure");
		return true;
	}

	/// <summary>
	/// 調合成功時.
	/// </summary>
	/// <param name='_proto'>
	/// プロトコル.
	/// </param>
	/// <param name='_param'>
	/// 受け取ったデータ.
	/// </param>
	//*****************************************************************
	protected bool CB_MIX_S(E_PROTO _proto, object _param) 
	{
		Debug.Log("MIX:Success");
		return true;
	}

	/// <summary>
	/// 調合失敗時.
	/// </summary>
	/// <param name='_proto'>
	/// プロトコル.
	/// </param>
	/// <param name='_param'>
	/// 受け取ったデータ.
	/// </param>
	//*****************************************************************
	protected bool CB_MIX_F(E_PROTO _proto, object _param) 
	{
		Debug.Log("MIX:Failure");
		return true;
	}

	/// <summary>
	/// イベント更新成功時.
	/// </summary>
	/// <param name='_proto'>
	/// プロトコル.
	/// </param>
	/// <param name='_param'>
	/// 受け取ったデータ.
	/// </param>
	//*****************************************************************
	protected bool CB_UPDATE_EVENT_S(E_PROTO _proto, object _param) 
	{
		Debug.Log("UPDATE_EVENT:Success");
		return true;
	}

	/// <summary>
	/// イベント更新失敗時.
	/// </summary>
	/// <param name='_proto'>
	/// プロトコル.
	/// </param>
	/// <param name='_param'>
	/// 受け取ったデータ.
	/// </param>
	//*****************************************************************
	protected bool CB_UPDATE_EVENT_F(E_PROTO _proto, object _param) 
	{
		Debug.Log("UPDATE_EVENT:Failure");
		return true;
	}

	/// <summary>
	/// パーティ更新成功時.
	/// </summary>
	/// <param name='_proto'>
	/// プロトコル.
	/// </param>
	/// <param name='_param'>
	/// 受け取ったデータ.
	/// </param>
	//*****************************************************************
	protected bool CB_UPDATE_PARTY_S(E_PROTO _proto, object _param) 
	{
		// Also handles TUTORIAL_UPDATE_PARTY, which registers this same pair.
		Debug.Log("UPDATE_PARTY:Success");
		return true;
	}

	/// <summary>
	/// パーティ更新失敗時.
	/// </summary>
	/// <param name='_proto'>
	/// プロトコル.
	/// </param>
	/// <param name='_param'>
	/// 受け取ったデータ.
	/// </param>
	//*****************************************************************
	protected bool CB_UPDATE_PARTY_F(E_PROTO _proto, object _param)
	{
		Debug.Log("UPDATE_PARTY:Failure");
		return true;
	}

	/// <summary>
	/// 課金成功時.
	/// </summary>
	/// <param name='_proto'>
	/// プロトコル.
	/// </param>
	/// <param name='_param'>
	/// 受け取ったデータ.
	/// </param>
        //*****************************************************************
    protected bool CB_BUY_VIRTUAL_MONEY_S(E_PROTO _proto, object _param) 
    {
        Debug.Log("BUY_VIRTUAL_MONEY:Success");
        return true;
    }

        /// <summary>
        /// 課金失敗時.
        /// </summary>
        /// <param name='_proto'>
        /// プロトコル.
        /// </param>
        /// <param name='_param'>
        /// 受け取ったデータ.
        /// </param>
        //*****************************************************************
    protected bool CB_BUY_VIRTUAL_MONEY_F(E_PROTO _proto, object _param) 
    {
        Debug.Log("BUY_VIRTUAL_MONEY:Failure");
        return true;
    }
	
	/// <summary>
	/// IAID生成成功時.
	/// </summary>
	/// <param name='_proto'>
	/// プロトコル.
	/// </param>
	/// <param name='_param'>
	/// 受け取ったデータ.
	/// </param>
        //*****************************************************************
    protected bool CB_GET_PURCHASE_ID_S(E_PROTO _proto, object _param) 
    {
		// Stores the IAID from the reply on CConnectionMgr. BUY_VIRTUAL_MONEY and PURCHASE_START
		// read it from there when they build their requests.
		S_RECV_GET_PURCHASE_ID_DATA recv_data = _param as S_RECV_GET_PURCHASE_ID_DATA;
		CConnectionMgr.Instance.SetIAID(recv_data.IAID);
		
        Debug.Log("GET_PURCHASE_ID:Success");
        return true;
    }

        /// <summary>
        /// IAID生成失敗時.
        /// </summary>
        /// <param name='_proto'>
        /// プロトコル.
        /// </param>
        /// <param name='_param'>
        /// 受け取ったデータ.
        /// </param>
        //*****************************************************************
    protected bool CB_GET_PURCHASE_ID_F(E_PROTO _proto, object _param) 
    {
        Debug.Log("GET_PURCHASE_ID:Failure");
        return true;
    }

        /// <summary>
        /// 課金開始成功時.
        /// </summary>
        /// <param name='_proto'>
        /// プロトコル.
        /// </param>
        /// <param name='_param'>
        /// 受け取ったデータ.
        /// </param>
        //*****************************************************************
    protected bool CB_PURCHASE_START_S(E_PROTO _proto, object _param) 
    {
        Debug.Log("PURCHASE_START:Success");
        return true;
    }

        /// <summary>
        /// 課金開始失敗時.
        /// </summary>
        /// <param name='_proto'>
        /// プロトコル.
        /// </param>
        /// <param name='_param'>
        /// 受け取ったデータ.
        /// </param>
        //*****************************************************************
    protected bool CB_PURCHASE_START_F(E_PROTO _proto, object _param) 
    {
        Debug.Log("PURCHASE_START:Failure");
        return true;
    }

        /// <summary>
        /// 誕生日登録成功時.
        /// </summary>
        /// <param name='_proto'>
        /// プロトコル.
        /// </param>
        /// <param name='_param'>
        /// 受け取ったデータ.
        /// </param>
        //*****************************************************************
    protected bool CB_SET_BIRTHDAY_S(E_PROTO _proto, object _param) 
    {
        Debug.Log("SET_BIRTHDAY:Success");
        return true;
    }

        /// <summary>
        /// 誕生日登録失敗時.
        /// </summary>
        /// <param name='_proto'>
        /// プロトコル.
        /// </param>
        /// <param name='_param'>
        /// 受け取ったデータ.
        /// </param>
        //*****************************************************************
    protected bool CB_SET_BIRTHDAY_F(E_PROTO _proto, object _param) 
    {
        Debug.Log("SET_BIRTHDAY:Failure");
        return true;
    }

        /// <summary>
        /// リクエストコード取得成功時.
        /// </summary>
        /// <param name='_proto'>
        /// プロトコル.
        /// </param>
        /// <param name='_param'>
        /// 受け取ったデータ.
        /// </param>
        //*****************************************************************
    protected bool CB_GET_CODE_DATA_S(E_PROTO _proto, object _param) 
    {
        Debug.Log("GET_CODE_DATA:Success");
        return true;
    }
        /// <summary>
        /// リクエストコード取得失敗時.
        /// </summary>
        /// <param name='_proto'>
        /// プロトコル.
        /// </param>
        /// <param name='_param'>
        /// 受け取ったデータ.
        /// </param>
        //*****************************************************************
    protected bool CB_GET_CODE_DATA_F(E_PROTO _proto, object _param) 
    {
        Debug.Log("GET_CODE_DATA:Failure");
        return true;
    }

        /// <summary>
        /// 新規土地開拓成功時.
        /// </summary>
        /// <param name='_proto'>
        /// プロトコル.
        /// </param>
        /// <param name='_param'>
        /// 受け取ったデータ.
        /// </param>
        //*****************************************************************
    protected bool CB_AREA_OPEN_S(E_PROTO _proto, object _param) 
    {
        Debug.Log("AREA_OPEN:Success");
		// Logs one line per area ID in the reply's AREA_ID array, in array order.
		S_RECV_AREA_OPEN_DATA _recv =  _param as S_RECV_AREA_OPEN_DATA;
		System.Array.ForEach(
			_recv.AREA_ID,
			new System.Action<ushort>((ushort id) => 
            {
			Debug.Log("id = " + id);
            }
        ));
        return true;
    }

        /// <summary>
        /// しおり成功時.
        /// </summary>
        /// <param name='_proto'>
        /// プロトコル.
        /// </param>
        /// <param name='_param'>
        /// 受け取ったデータ.
        /// </param>
        //*****************************************************************
    protected bool CB_CONTINUE_S(E_PROTO _proto, object _param) 
    {
        // Registered by QUEST_CONTINUE, QUEST_CLEAR and QUEST_INTERRUPT, so a success from any of
        // them logs as CONTINUE.
        Debug.Log("CONTINUE:Success");
        return true;
    }

        /// <summary>
        /// しおり失敗時.
        /// </summary>
        /// <param name='_proto'>
        /// プロトコル.
        /// </param>
        /// <param name='_param'>
        /// 受け取ったデータ.
        /// </param>
        //*****************************************************************
    protected bool CB_CONTINUE_F(E_PROTO _proto, object _param) 
    {
        Debug.Log("CONTINUE:Failure");
        return true;
    }
    
    /// <summary>
    /// ティファナストア成功時.
    /// </summary>
    /// <param name='_proto'>
    /// プロトコル.
    /// </param>
    /// <param name='_param'>
    /// 受け取ったデータ.
    /// </param>
    //*****************************************************************
    protected bool CB_TIFANA_S(E_PROTO _proto, object _param) 
    {
        Debug.Log("TIFANA:Success");
        return true;
    }

    /// <summary>
    /// ティファナストア失敗時.
    /// </summary>
    /// <param name='_proto'>
    /// プロトコル.
    /// </param>
    /// <param name='_param'>
    /// 受け取ったデータ.
    /// </param>
    //*****************************************************************
    protected bool CB_TIFANA_F(E_PROTO _proto, object _param) 
    {
        Debug.Log("TIFANA:Failure");
        return true;
    }

    /// <summary>
    /// ガチャ利用時間チェック成功時.
    /// </summary>
    /// <param name='_proto'>
    /// プロトコル.
    /// </param>
    /// <param name='_param'>
    /// 受け取ったデータ.
    /// </param>
    //*****************************************************************
    protected bool CB_CHECK_LOTTERY_AVAILABLE_S(E_PROTO _proto, object _param) 
    {
        // Paired with CB_CCHECK_LOTTERY_AVAILABLE_F in the CHECK_LOTTERY_AVAILABLE case. It only
        // logs, so the availability data in the reply is not read here.
        Debug.Log("CHECK_LOTTERY_AVAILABLE:Success");
        return true;
    }

    /// <summary>
    /// ガチャ利用時間チェック失敗時.
    /// </summary>
    /// <param name='_proto'>
    /// プロトコル.
    /// </param>
    /// <param name='_param'>
    /// 受け取ったデータ.
    /// </param>
    //*****************************************************************
    protected bool CB_CCHECK_LOTTERY_AVAILABLE_F(E_PROTO _proto, object _param) 
    {
        Debug.Log("CHECK_LOTTERY_AVAILABLE:Failure");
        return true;
    }
}
