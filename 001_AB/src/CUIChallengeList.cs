/*
 * Controls the MainMenu window that lists challenges under two tabs, in progress and cleared.
 * InitSub must run first: it places the base panel and both tab buttons and finds the character
 * texture and labels that Create fills. Create gathers valid challenge IDs, decides which tabs are
 * usable, sorts the IDs, and builds one item per non-hidden challenge into a vertical scroll list.
 * It then filters the list for the current tab and refreshes the buttons. OnClick switches tabs by
 * rerunning the same filter and button update, and FilterType depends on the items keeping
 * challengeIDList's order.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// ウィンドウ[チャレンジ情報] コントローラ
/// </summary>
/// <remarks>
/// シーン[MainMenu]専用
/// [登録場所]
/// UI_PARTS_PREFABS(List)
/// </remarks>
public class CUIChallengeList : CUIListRootV_Panel
{
	//==============================================================================
	// 定数
	//==============================================================================
	// パーツインデックス
	private enum PARTS
	{
		/// <summary>
		/// Indices into uiPartsList for this window's parts.
		/// </summary>
		LIST = 0,
		BASE,
		BTN_PROGRESS,
		BTN_CLEARED,
	}
	
	// レスポンスコマンド
	public enum COMMAND
	{
		/// <summary>
		/// The negative values are the tab button ids given to SetPartsUserId and checked in
		/// OnClick.
		/// </summary>
		RETURN = -1,
		PROGRESS = -2,
		CLEARED = -3,
		CHALLENGE_ID = 0,
	}
	
	// 種類
	private enum TYPE
	{
		PROGRESS = 0,		// 進行中
		CLEARED,			// 達成
		NUM,
	}
	
	// 達成リストの表示数
	private const int NUM_CLEARED_LIST_NUM = 100;
	
	// パネルの大きさと位置
	private const int LIST_H = 792;
	private const int LIST_Y = -266;

	// キャラ
	private UITexture texStlChara = null;
	private UILabel lblLblSpeak = null;
	private UILabel lblLblClearedNum = null;
	
	//==============================================================================
	// 変数
	//==============================================================================
	// チャレンジデータ
	private List<int> challengeIDList;
	
	// 表示されているタイプ
	private TYPE currentType = TYPE.NUM;
	
	// 表示切り替えが可能か
	private bool[] enableType = new bool[(int)TYPE.NUM];

	//==============================================================================
	// 関数 - MonoBehaviour
	//==============================================================================
	/// <summary>
	/// クリック
	/// </summary>
	public override void OnClick(int userId)
	{
		// Only the two tab ids are handled; any other id, or a click on the tab already shown,
		// does nothing.
		if(userId == (int)COMMAND.PROGRESS)
		{
			if(currentType != TYPE.PROGRESS)
			{
				currentType = TYPE.PROGRESS;
				FilterType();
				UpdateTypeButtons();
			}
		}
		else if(userId == (int)COMMAND.CLEARED)
		{
			if(currentType != TYPE.CLEARED)
			{
				currentType = TYPE.CLEARED;
				FilterType();
				UpdateTypeButtons();
			}
		}
	}

	//==============================================================================
	// 関数 - ✖✖✖
	//==============================================================================
	// クラスの初期化
	public override void InitSub()
	{
		base.InitSub();

		Transform partsTrans = uiPartsList[(int)PARTS.BASE].transform;
		partsTrans.SetLocalPosY(266);

		texStlChara = partsTrans.FindChild("StlChara").GetComponent<UITexture>();
		lblLblSpeak = partsTrans.FindChild("LblSpeak").GetComponent<UILabel>();
		lblLblClearedNum = partsTrans.FindChild("LblClearedNum").GetComponent<UILabel>();

		UIAtlas atlasMMEdit = CSingleton<CUIAtlasManager>.Instance.GetAtlas("UI/Atlas/MainMenu/atlasMMEdit");
		CUIMenuButtonController mb;

		// Both tab buttons are 300 by 96 and sit at y 453, with x -372 and -62, 310 apart.
		mb = uiPartsList[(int)PARTS.BTN_PROGRESS].GetComponent<CUIMenuButtonController>();
		mb.SetPosition(-372, 453);
		mb.SetSize(300, 96);
		mb.SetPartsUserId(CUIManager.UI_PARTS_ID.MM_EDIT_CHALLENGE_LIST, (int)COMMAND.PROGRESS);
		mb.SetActiveBaseSprite(true);
		mb.SetBaseSprite(atlasMMEdit, "10_btn_shinkou_0", UISprite.Type.Simple);
		mb.SetBatchNum(0);

		mb = uiPartsList[(int)PARTS.BTN_CLEARED].GetComponent<CUIMenuButtonController>();
		mb.SetPosition(-62, 453);
		mb.SetSize(300, 96);
		mb.SetPartsUserId(CUIManager.UI_PARTS_ID.MM_EDIT_CHALLENGE_LIST, (int)COMMAND.CLEARED);
		mb.SetActiveBaseSprite(true);
		mb.SetBaseSprite(atlasMMEdit, "10_btn_tassei_0", UISprite.Type.Simple);
		mb.SetBatchNum(0);
	}
	
	// ウィンドウインアニメーション
	public override void ExecuteAnimIn()
	{
		base.ExecuteAnimIn();
	}
	
	// ウィンドウアウトアニメーション
	public override void ExecuteAnimOut()
	{
		base.ExecuteAnimOut();
	}
	
	//==============================================================================
	// 関数 - public
	//==============================================================================
	// ディスクリプション - [CUIChallengeList]
	public class Description
	{
		public Description()
		{
		}
	}
	
	// 作成
	public void Create(Description description)
	{
		// @attention チャレンジは第1章からなので段位は全部出ている前提。
		
		// 表示へ移すIDリストを作る
		var progressNum = 0;
		var clearedNum = 0;
		challengeIDList = new List<int>();
		
		// チャレンジIDは降順
		for(int i=CGameData.GetFixedChallengeDataNum() -1; i>=1; i--)
		{
			CChallengeData challengeData = CGameData.GetChallengeData(i);

			if (challengeData.GetState() == DefsFixEnum.E_FIX_DEFS_CHALLENGE_STATE.INVALID)
				continue;
			
			if(challengeData.GetState() == DefsFixEnum.E_FIX_DEFS_CHALLENGE_STATE.CLEARED)
			{
				clearedNum++;
				// Every cleared challenge is counted, but only the first 100 met, those with the
				// highest IDs, are added, so clearedNum can exceed the number listed.
				if(clearedNum > NUM_CLEARED_LIST_NUM)
				{
					continue;
				}
			}
			else
			{
				progressNum++;
			}
			challengeIDList.Add (i);
		}
		
		// タイプのボタン切り替え有効判定
		enableType[(int)TYPE.PROGRESS] = progressNum > 0;
		// A tab is usable only if it has at least one challenge; hidden challenges count here even
		// though they get no item.
		enableType[(int)TYPE.CLEARED] = clearedNum > 0;
		
		// 表示を切り替え
		if(enableType[(int)TYPE.PROGRESS] && enableType[(int)TYPE.CLEARED])
		{
			currentType = TYPE.PROGRESS;
		}
		else if(enableType[(int)TYPE.PROGRESS])
		{
			currentType = TYPE.PROGRESS;
		}
		else if(enableType[(int)TYPE.CLEARED])
		{
			currentType = TYPE.CLEARED;
		}
		else
		{
			Global.Assert(false);
		}
		
		List<int> tmp = challengeIDList;
		// Sorted ascending by GetSortValue: challenges achievable now come first, then unfinished
		// ones by progress, and cleared ones last.
		CGameData.StableSort(
			tmp,
			delegate (int id1, int id2)
			{
				return ((GetSortValue(id1)) - GetSortValue(id2));
			}
		);
		challengeIDList = tmp;
		
		var nextId = CGameData.GetChallengeClearNumNextDegreeID();
		
		// キャラ
		CSingleton<CUICharaStlManager>.Instance.SetupTexture(texStlChara, CUICharaStlManager.CALL_TYPE.FACE_352x334, CGameData.GetNowFixedDegreeData().characterID);
		// nextId is registered with the message manager before the speech message for the current
		// degree ID is read.
		CMessageManager.SetNumber(nextId, 0, 0);
		lblLblSpeak.text = CMessageManager.GetMessage((MSG_ID)(6060 + CGameData.GetNowDegreeID()));
		lblLblClearedNum.text = nextId.ToString() + "で昇級";
		
		// 生成
		GameObject itemPrefabs = CSingleton<CPrefabManager>.Instance.GetPrefab("UI/MainMenu/Edit/ChallengeListItem") as GameObject;
		
		// アイテムリストを作る（非表示のチャレンジは除く）
		List<GameObject> itemList = new List<GameObject>();
		for(int i=0; i<challengeIDList.Count; ++i)
		{
			// Hidden challenges get no item, so an item's index is its position among the
			// non-hidden IDs; FilterType relies on this.
			if (CGameData.GetFixedChallengeData(challengeIDList[i]).IsHiddenFlag)
				continue;
			
			GameObject item = CSingleton<CInstanceManager>.Instance.Instantiate(itemPrefabs) as GameObject;
			
			CUIChallengeListItemController itemController = item.GetComponent<CUIChallengeListItemController>();
			itemController.Setup(challengeIDList[i]);
			
			itemList.Add (item);
		}
		
		// Vスクロールリストを作る
		var descriptionVList = new CUIListRootV_Panel.Description(itemList)
								.Position(0, LIST_Y)
								.Size(1080, LIST_H)
								.ItemPadding(0,10)
								.MaxPerLine(1);
		// 作成
		Create(descriptionVList);

		// Filtering must follow list creation, because it toggles the created items and
		// repositions them.
		FilterType();
		
		// ボタンの見た目を変更する
		UpdateTypeButtons();
		
		// ウィンドウ演出作成・登録・実行
		SelfClassSetupAnimationIn(typeof(CUIChallengeList));		
	}

	//==============================================================================
	// 関数 - private
	//==============================================================================
	private void UpdateTypeButtons()
	{
		// 進行中
		CUIMenuButtonController progressButtonController = uiPartsList[(int)PARTS.BTN_PROGRESS].GetComponent<CUIMenuButtonController>();
		
		// A tab with no challenges is shown disabled and stops taking touches; a usable tab is
		// marked selected or normal according to currentType.
		if(enableType[(int)TYPE.PROGRESS])
		{
			if(currentType == TYPE.PROGRESS)
			{
				progressButtonController.SetState(CUIMenuButtonController.STATE.SELECTED);
			}
			else
			{
				progressButtonController.SetState(CUIMenuButtonController.STATE.NORMAL);			
			}
		}
		else
		{
			progressButtonController.SetState(CUIMenuButtonController.STATE.DISABLE);
			progressButtonController.SetEnableTouch(false);
		}

		// 達成
		CUIMenuButtonController clearedButtonController = uiPartsList[(int)PARTS.BTN_CLEARED].GetComponent<CUIMenuButtonController>();
		
		// The cleared tab follows the same rule.
		if(enableType[(int)TYPE.CLEARED])
		{
			if(currentType == TYPE.CLEARED)
			{
				clearedButtonController.SetState(CUIMenuButtonController.STATE.SELECTED);
			}
			else
			{
				clearedButtonController.SetState(CUIMenuButtonController.STATE.NORMAL);			
			}
		}
		else
		{
			clearedButtonController.SetState(CUIMenuButtonController.STATE.DISABLE);
			clearedButtonController.SetEnableTouch(false);
		}
	}
	
	/// <summary>
	/// Walks challengeIDList and maps each non-hidden entry to its item by subtracting the hidden
	/// entries seen so far. For IDs [9, 7, 5] with 7 hidden, ID 5 at index 2 uses item 1.
	/// </summary>
	private void FilterType()
	{
		// @memo アイテムリストはチャレンジのリストと完全同期だからIDでフィルターを書けられる。
		var itemNum = challengeIDList.Count;
		var hiddenNum = 0;
		for(int i=0; i<itemNum; ++i)
		{
			CChallengeData challengeData = CGameData.GetChallengeData(challengeIDList[i]);
			
			if (CGameData.GetFixedChallengeData(challengeIDList[i]).IsHiddenFlag)
			{
				hiddenNum++;
			}
			else
			{
				if(currentType == TYPE.PROGRESS)
				{
					// The in-progress tab shows every non-cleared item, and the cleared tab only
					// the cleared ones.
					itemList[i - hiddenNum].SetActive(challengeData.GetState() != DefsFixEnum.E_FIX_DEFS_CHALLENGE_STATE.CLEARED);
				}
				else
				{
					itemList[i - hiddenNum].SetActive(challengeData.GetState() == DefsFixEnum.E_FIX_DEFS_CHALLENGE_STATE.CLEARED);
				}
			}
		}
		
		// Repositions the list after the active flags change, then sets the scrollbar value to 0.
		Reposition();
		
		SetScrollbarValue(0.0f);
	}	

	/// <summary>
	/// Lower values sort first. A cleared challenge returns 1000 and an achievable one -10. Any
	/// other returns 100 minus its percent of progress, using integer division: 3 of 4 gives 100 -
	/// 75 = 25, ahead of 1 of 4 at 75.
	/// </summary>
	private int GetSortValue(int id)
	{
		var cd = CGameData.GetChallengeData(id);
		if(cd.GetState() == DefsFixEnum.E_FIX_DEFS_CHALLENGE_STATE.CLEARED)
		{
			return 1000;
		}
		else
		{
			var achieveNum = 0;
			var num = 1;
			if(CGameData.CheckAchieveChallenge(id, ref achieveNum, ref num))
			{
				return -10;
			}
			else
			{
				return NUM_CLEARED_LIST_NUM - ((achieveNum * NUM_CLEARED_LIST_NUM) / num);
			}
		}
	}
}
