/*
 * Builds a vertical list of two shortcut buttons from one prefab. Each button is labelled from
 * nameList and uses its LIST index as its click id. The history entry cannot be pressed when the
 * history list is empty or the tutorial event value is below 240: it gets id UNSELECTED, no
 * collider and a dim sprite. When the enableTouch setter turns touch back on, it applies that same
 * history rule again, so both places must change together.
 */
using System.Collections.Generic;
using UnityEngine;

public class CUIMMQuestShortcutList : CUIListRootV_Panel
{
	public enum COMMAND
	{
		UNSELECTED = -2,
		RETURN = -1,
		SELECT_SHORTCUT,
	}
	
	public enum LIST
	{
		HISTORY_LIST = 0,
		EPISODE_LIST,
		NUM,
	}

	public class Description
	{
	};
	
	/// <summary>
	/// Labels are indexed by LIST value, so their order must be HISTORY_LIST then EPISODE_LIST,
	/// with at least LIST.NUM entries.
	/// </summary>
	private static string[] nameList = new string[]{"履歴リスト","エピソードリスト"};

	public override void OnClick( int userId )
	{
	}
	
// override functio =================================================================
	
	public override void InitSub()
	{
		base.InitSub();
	}
	
	public override void ExecuteAnimIn()
	{
	    base.ExecuteAnimIn();
	}
	   
	public override void ExecuteAnimOut()
	{
		base.ExecuteAnimOut();
	}

	public override bool enableTouch
	{
	    // Setting true makes the panel draggable and touchable again. Setting false freezes the
	    // widgets and turns off the colliders of the outline, the list items and the scrollbar.
	    set {
	        // ドラッグできないようにして
	        dragUIPanel.widgetsAreStatic = !value;
	        // 枠とリストへのタッチを制限
	        outlineBoxCollider.enabled = value;
	        if( value ) {
	            // リストを有効にする
	            for( int i = (int)LIST.HISTORY_LIST ; i < (int)LIST.NUM ; ++i ) {
	                GameObject go = itemList[i];
	                if( go.GetComponent<BoxCollider>() ) {
	                    go.GetComponent<BoxCollider>().enabled = true;
	                        
	                    // 履歴リストが無い場合や、エピソード240までプレイしていない場合は履歴リストは押せない
	                    if( i == (int)LIST.HISTORY_LIST ) {
	                        // Turning touch back on first enables every item, then disables the
	                        // history item again while it is still locked, for example with event
	                        // value 239 or an empty history.
	                        if(( CGameData.GetHistoryList().Count == 0 )||
	                            ( CValiableDataMgr.EVENT.GetValue(DefsConst.EVENT_VALUE_TUTORIAL_ID) < 240 )) {
	                            go.GetComponent<BoxCollider>().enabled = false;
	                        }
	                    }
	                }
	            }
	            
	        } else {
	            // リストを無効にする
	            foreach( Transform child in dragPanel.transform ) {
	                // Disabling walks every child of the drag panel, not only the shortcut items.
	                if( child.gameObject.GetComponent<BoxCollider>() ) {
	                    child.gameObject.GetComponent<BoxCollider>().enabled = false;
	                }
	            }
	            
	        }
	        // バー部分のボックスコリジョンを無効に
	        scrollbar.transform.FindChild("Foreground").gameObject.GetComponent<BoxCollider>().enabled = value;
	        scrollbar.transform.FindChild("Background").gameObject.GetComponent<BoxCollider>().enabled = value;
	    }
    }
	
	public void Create( Description description )
	{
		// リストの作成
		GameObject listPrefab = CSingleton<CPrefabManager>.Instance.GetPrefab("UI/MainMenu/Quest/ShortcutListItem") as GameObject;

	    // Built locally and passed to the base list through the description below; each entry's
	    // click id is its LIST index.
	    List<GameObject> itemList = new List<GameObject>();
	    for( int i = (int)LIST.HISTORY_LIST ; i < (int)LIST.NUM ; ++i ) {
	        GameObject listItem = CSingleton<CInstanceManager>.Instance.Instantiate(listPrefab) as GameObject;
   
	        UILabel lblListItem = listItem.transform.FindChild("LblListItem").GetComponent<UILabel>();
	        lblListItem.text = nameList[i];

	        // ボタンの挙動
			listItem.GetComponent<CUIButtonClickAnimation>().SetPartsUserId(CUIManager.UI_PARTS_ID.MM_QUEST_SHORTCUT_LIST, (int)i );	        
	        
	        // 履歴リストが無い場合や、エピソード240までプレイしていない場合は履歴リストは押せない
	        if( i == (int)LIST.HISTORY_LIST ) {
	            if(( CGameData.GetHistoryList().Count == 0 )||
	                ( CValiableDataMgr.EVENT.GetValue(DefsConst.EVENT_VALUE_TUTORIAL_ID) < 240 )) {
	                // The locked item sends UNSELECTED instead of its index, so a click on it maps
	                // to no list entry.
	                listItem.GetComponent<CUIButtonClickAnimation>().SetPartsUserId(CUIManager.UI_PARTS_ID.MM_QUEST_SHORTCUT_LIST, (int)COMMAND.UNSELECTED );
                    listItem.GetComponent<BoxCollider>().enabled = false;
                    UISprite sprBG = listItem.transform.FindChild("SprBG").GetComponent<UISprite>();
                    sprBG.spriteName = "90_btn_list_3"; // どんより（押せない）画像に差し替え
	            }
	        }
	        
            itemList.Add(listItem);
	    }
	    
	    // リストにして表示の流れを作る
	    CUIListRootV_Panel.Description listDescription = new CUIListRootV_Panel.Description( itemList )
	                                                                    .Position(0,-58)
	                                                                    .Size(1024,1100)
	                                                                    .ItemPadding(5,5)
	                                                                    .MaxPerLine(1);

	    // Hands the items to the base vertical list, one per row at the given position and size.
	    Create(listDescription);

		// アニメーションスタイルを決定する
		SelfClassSetupAnimationIn(typeof(CUIMMQuestShortcutList));
	}
}
