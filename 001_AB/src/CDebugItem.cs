/*
 * Builds an IMGUI debug screen for composing one container record and adding it to game data.
 * Start initializes the system and game data, then caches "NNN   name" strings for fixed items,
 * traits and costumes, with index 0 reserved as a "none" entry. Each OnGUI pass draws the scene
 * and add buttons, the label buttons and text fields, then parses every field back into
 * m_ContainerData, shows the resolved names, and finally draws whichever selection list
 * m_ListState names. m_ContainerData is the one shared record: text fields, list picks and the
 * lock toggle all write into it, and the add button hands it to CGameData.AddContainerData.
 */
using UnityEngine;
using MIX;

public class CDebugItem : MonoBehaviour
{
	/// <summary>
	/// Chooses which picking list OnGUI draws at the bottom, and NONE draws none. PROPERTY_0 to
	/// PROPERTY_4 must stay consecutive, because the trait slot is computed as the distance from
	/// PROPERTY_0.
	/// </summary>
	private enum LIST_STATE
	{
		NONE,
		ITEM_ID,
		PROPERTY_0,
		PROPERTY_1,
		PROPERTY_2,
		PROPERTY_3,
		PROPERTY_4,
		COSTUME_ID,
	};

	// ------------------------------------------------------------------------
	// local variables
	// ------------------------------------------------------------------------
	LIST_STATE m_ListState;
	/// <summary>
	/// One scroll position is shared by all three lists, so switching lists keeps the previous
	/// offset.
	/// </summary>
	Vector2 m_VecList = Vector2.zero;
	
	/// <summary>
	/// The array index equals the id, so a clicked row index is used directly as the id; for
	/// example, index 7 holds "007   " plus that item's name.
	/// </summary>
	string[] m_ItemName;
	string[] m_PropertyName;
	string[] m_CostumeName;
		
	/// <summary>
	/// The edited text is kept as strings so partial input survives between OnGUI passes. It is
	/// parsed into m_ContainerData after the fields are drawn.
	/// </summary>
	string  m_strItemID = "0";
	string  m_strQualityLv = "0";
	string[]  m_strProperty = new string[5];
	string  m_strExp = "0";
	string  m_strCostumeID = "0";
	string  m_strLimitBreakNum = "0";
	
	/// <summary>
	/// This record is the single target of every input, and the add button passes it to
	/// CGameData.AddContainerData.
	/// </summary>
	CContainerData  m_ContainerData = new CContainerData();
		
	// ------------------------------------------------------------------------
	// Local methods
	// ------------------------------------------------------------------------
		
	/**
	 * 初期化
	 * @param:  なし
	 * @return：なし
	 * =========================================================================
	 */	
    void Start()
	{
		// Both initializers must run before the CGameData count and lookup calls below.
		CSystem.Initialize();
		CGameData.Initialize();
		
		//アイテム名
		m_ItemName = new string[CGameData.GetFixedItemDataNum()];
		// Slot 0 is filled by hand and the loop starts at 1, so no data lookup is made for id 0.
		m_ItemName[0] = "000   なし";
		for (int indexItem = 1; indexItem < CGameData.GetFixedItemDataNum(); indexItem++ )
		{
			m_ItemName[indexItem] = indexItem.ToString("000") + "   " + CGameData.GetFixedItemData(indexItem).name;
		}
		
		//特性名
		m_PropertyName = new string[CGameData.GetFixedPropertyDataNum()];
		m_PropertyName[0] = "000   なし";
		for (int indexItem = 1; indexItem < CGameData.GetFixedPropertyDataNum(); indexItem++ )
		{
			m_PropertyName[indexItem] = indexItem.ToString("000") + "   " + CGameData.GetFixedPropertyData(indexItem).name;
		}
		
		//特性初期値
		m_strProperty[0] = "0"; 
		m_strProperty[1] = "0"; 
		m_strProperty[2] = "0"; 
		m_strProperty[3] = "0"; 
		m_strProperty[4] = "0";
		
		//コスチューム名
		m_CostumeName = new string[CGameData.GetFixedCostumeDataNum()];
		m_CostumeName[0] = "000   なし";
		for (int indexCostume = 1; indexCostume < CGameData.GetFixedCostumeDataNum(); indexCostume++ )
		{
			m_CostumeName[indexCostume] = indexCostume.ToString("000") + "   " + CGameData.GetFixedCostumeData(indexCostume).name;
		}
	}


	/**
	 * ラベル/ボタンの表示
	 * @param:  なし
	 * @return：なし
	 * =========================================================================
	 */	
	void OnGUI()
	{
		// 各シーンへ
		if( GUI.Button( new Rect( 5, 0, 80, 26 ), "メニューへ" ) )
		{
			// The buttons are chained with else-if, so at most one of them acts per pass.
			CSingleton<CMainMenuManager>.Instance.ChangeMainMunuScene( CSceneManager.SCENE.MM_MAIN );
		}
		else if( GUI.Button( new Rect( 90, 0, 80, 26 ), "調合へ" ) )
		{
			CSingleton<CMainMenuManager>.Instance.ChangeMainMunuScene( CSceneManager.SCENE.MIX );
		}
		else if( GUI.Button( new Rect( 180, 0, 120, 30 ), "アイテム追加！" ) )
		{
			// コンテナに追加
			if( 0 < m_ContainerData.GetItemID() )
			{	// アイテム選択中
				// Only a nonzero item id counts as a selection, since 0 is the "none" entry.
				CSoundManager.Instance.PlaySE( SE_ID.DECIDE );
				// The id returned for the new container is only used in the log line below.
				ulong containerId = CGameData.AddContainerData( m_ContainerData );
				Debug.Log( "コンテナに追加：" + CGameData.GetFixedItemData(m_ContainerData.GetItemID()).name + " コンテナID：" + containerId );
			}
			else
			{	// アイテム未選択
				CSoundManager.Instance.PlaySE( SE_ID.DISABLE01 );
				Debug.LogWarning( "コンテナ追加に失敗しました" );
			}
		}
		
		// ラベル
		GUILayout.BeginArea(new Rect(5,35,120,500));
			// Level, experience and limit count have no list, so their buttons set NONE and those
			// values are edited only through the text fields.
			if( GUILayout.Button( "アイテム番号" ) )
			{
				m_ListState = LIST_STATE.ITEM_ID;
			}
			else if( GUILayout.Button( "品質 / レベル" ) )
			{
				m_ListState = LIST_STATE.NONE;
			}
			else if( GUILayout.Button( "特性 0" ) )
			{
				m_ListState = LIST_STATE.PROPERTY_0;
			}
			else if( GUILayout.Button( "特性 1" ))
			{
				m_ListState = LIST_STATE.PROPERTY_1;
			}
			else if( GUILayout.Button( "特性 2" ))
			{
				m_ListState = LIST_STATE.PROPERTY_2;
			}
			else if( GUILayout.Button( "特性 3" ))
			{
				m_ListState = LIST_STATE.PROPERTY_3;
			}
			else if( GUILayout.Button( "特性 4" ) )
			{
				m_ListState = LIST_STATE.PROPERTY_4;
			}
			else if( GUILayout.Button( "経験値" ))
			{
				m_ListState = LIST_STATE.NONE;
			}
			else if( GUILayout.Button( "コスチューム番号" ) )
			{
				m_ListState = LIST_STATE.COSTUME_ID;
			}
			else if( GUILayout.Button( "Lv上限アップ回数" ))
			{
				m_ListState = LIST_STATE.NONE;
			}
			else if( GUILayout.Button( "ロック状態" ))
			{
				// The lock button flips the favorite flag directly instead of opening a list.
				m_ContainerData.SetFavorite(!m_ContainerData.IsFavorite());
				m_ListState = LIST_STATE.NONE;
			}
		GUILayout.EndArea();

		// アイテムデータ
		GUILayout.BeginArea(new Rect(150,35,60,500));
			// The fields are drawn in the same order as the label buttons, so each field lines up
			// beside its label.
			m_strItemID = GUILayout.TextArea( m_strItemID );
			m_strQualityLv = GUILayout.TextField( m_strQualityLv );
			m_strProperty[0] = GUILayout.TextField( m_strProperty[0] );
			m_strProperty[1] = GUILayout.TextField( m_strProperty[1] );
			m_strProperty[2] = GUILayout.TextField( m_strProperty[2] );
			m_strProperty[3] = GUILayout.TextField( m_strProperty[3] );
			m_strProperty[4] = GUILayout.TextField( m_strProperty[4] );
			m_strExp = GUILayout.TextField( m_strExp );
			m_strCostumeID = GUILayout.TextField( m_strCostumeID );
			m_strLimitBreakNum = GUILayout.TextField( m_strLimitBreakNum );
			// The lock state is shown read-only here and changes only through its button.
			GUILayout.TextArea( m_ContainerData.IsFavorite() ? "ON" : "OFF" );
		GUILayout.EndArea();
			
		// テキストフィールドから取得した値が正しいかどうか確認
		// ※　変更前の値が残るのを避けて、この方式を採用
		ushort itemIDFromStr = 0;
		// A field reaches the record only if it parses into the target type; otherwise its text is
		// reset from the stored value. For example, "70000" exceeds the ushort maximum of 65535,
		// and "300" exceeds the byte maximum of 255 used by the level, costume and limit fields,
		// so such text snaps back. Empty text also fails to parse and is reset.
		if( ushort.TryParse( m_strItemID, out itemIDFromStr ) )
		{
			ushort itemID = ushort.Parse( m_strItemID );
			m_ContainerData.SetItemID( itemID );
		}
		else
		{	// 変換出来なければ元の数値を戻す（ 「00」の先行入力対策 ）
			m_strItemID = m_ContainerData.GetItemID().ToString();
		}
		
		byte qualityLvFromStr = 0;
		if( byte.TryParse( m_strQualityLv, out qualityLvFromStr ) )
		{
			byte qualityLv = byte.Parse( m_strQualityLv );
			m_ContainerData.SetLevel( qualityLv );
		}
		else
		{	// 変換出来なければ元の数値を戻す（ 「00」の先行入力対策 ）
			m_strQualityLv = m_ContainerData.GetLevel().ToString();
		}
		
		uint expFromStr = 0;
		if( uint.TryParse( m_strExp, out expFromStr ) )
		{
			uint exp = uint.Parse( m_strExp );
			m_ContainerData.SetExperience( exp );
		}
		else
		{	// 変換出来なければ元の数値を戻す（ 「00」の先行入力対策 ）
			m_strExp = m_ContainerData.GetExperience().ToString();
		}
		
		// Each of the five slots is parsed on its own. A slot that fails reverts its text to the
		// value in this array, while the other slots still update.
		ushort[] property = m_ContainerData.GetProperty();
		for( int propertyIndex = 0 ; propertyIndex < 5 ; ++propertyIndex )
		{
			ushort propertyFromStr = 0;
			if( ushort.TryParse( m_strProperty[propertyIndex], out propertyFromStr ) )
			{
				ushort p = ushort.Parse( m_strProperty[propertyIndex] );
				property[propertyIndex] = p;
			}
			else
			{	// 変換出来なければ元の数値を戻す（ 「00」の先行入力対策 ）
				m_strProperty[propertyIndex] = property[propertyIndex].ToString();
			}
		}
		// All five slots are written back together after the loop.
		m_ContainerData.SetProperty(property);
			
		byte costumeFromStr = 0;
		if( byte.TryParse( m_strCostumeID, out costumeFromStr ) )
		{
			byte costumeID = byte.Parse( m_strCostumeID );
			m_ContainerData.SetCostumeID( costumeID );
		}
		else
		{	// 変換出来なければ元の数値を戻す（ 「00」の先行入力対策 ）
			m_strCostumeID = m_ContainerData.GetCostumeID().ToString();
		}
		
		byte limitBreakFromStr = 0;
		if( byte.TryParse( m_strLimitBreakNum, out limitBreakFromStr ) )
		{
			byte limitBreak = byte.Parse( m_strLimitBreakNum );
			m_ContainerData.SetLimitBreak( limitBreak );
		}
		else
		{	// 変換出来なければ元の数値を戻す（ 「00」の先行入力対策 ）
			m_strLimitBreakNum = m_ContainerData.GetLimitBreak().ToString();
		}
				
		// ラベル
		GUILayout.BeginArea(new Rect(220,35,200,500));
		
		// アイテム名表示
		int maxItem		= CGameData.GetFixedPropertyDataNum();
		// The item id resolves to a name only in the range 1 to count-1; 0 or an out-of-range id
		// shows "なし".
		ushort itemId	= m_ContainerData.GetItemID();
		GUILayout.TextArea( (0 < itemId && itemId < CGameData.GetFixedItemDataNum()) ? CGameData.GetFixedItemData(itemId).name : "なし" );
			
		// 特性名表示
		GUILayout.TextArea("------");
		// Trait IDs are bounded by the trait count from GetFixedPropertyDataNum, held in maxItem.
		GUILayout.TextArea( (0 < property[0] && property[0] < maxItem) ? CGameData.GetFixedPropertyData(property[0]).name : "なし" );
		GUILayout.TextArea( (0 < property[1] && property[1] < maxItem) ? CGameData.GetFixedPropertyData(property[1]).name : "なし" );
		GUILayout.TextArea( (0 < property[2] && property[2] < maxItem) ? CGameData.GetFixedPropertyData(property[2]).name : "なし" );
		GUILayout.TextArea( (0 < property[3] && property[3] < maxItem) ? CGameData.GetFixedPropertyData(property[3]).name : "なし" );
		GUILayout.TextArea( (0 < property[4] && property[4] < maxItem) ? CGameData.GetFixedPropertyData(property[4]).name : "なし" );
		
		// 経験値表示
		if( 0 < m_ContainerData.GetItemID() && CMix.IsEquipItem( m_ContainerData.GetItemID() ) )
		{	// 装備アイテムで有ればレベルアップ経験値を表示
			
			// 現在のレベルアップ経験値
			int startExp = CMix.GetGrowthExp( m_ContainerData.GetLevel() , m_ContainerData.GetItemID() );
			// 次のレベルアップ経験値
			int endExp = CMix.GetGrowthExp( m_ContainerData.GetLevel() + 1 , m_ContainerData.GetItemID() );
			// 次のレベルアップ経験値から、現在のレベルアップ経験値を引いた数が必要経験値
			// 必要経験値 ＝ 終了経験値 - 開始経験値
			endExp--;	// レベル98→99で＋1しているのを基準の状態に戻すため－1する
			
			// For example, if GetGrowthExp returns 100 for the current level and 250 for the next
			// level, the displayed text is "100  to 249".
			GUILayout.TextArea( startExp.ToString() + "  to " + endExp.ToString() );
		}
		else
		{	// 装備アイテム出なければ未定義値を代入
			GUILayout.TextArea("------");
		}
		
		
		// コスチューム名表示
		int costumeId = m_ContainerData.GetCostumeID();
		// Whether a costume id is valid is left to CGameData.IsCostumeIDValid rather than to a
		// range check here.
		GUILayout.TextArea( CGameData.IsCostumeIDValid(costumeId) ? CGameData.GetFixedCostumeData(costumeId).name : "なし" );
		// The limit count has no name to show, so this filler keeps the right-hand column aligned
		// with the label rows.
		GUILayout.TextArea("------");
		GUILayout.EndArea();
		
		// リスト
		int screenWidth = Screen.width;
		int screenHeight = Screen.height;
		// The lists are drawn after parsing, so a pick overwrites both the record and its text
		// within the same pass.
		switch( m_ListState )
		{
		case LIST_STATE.ITEM_ID:
			// The box and area are sized from Screen each pass, which keeps the list fitted to the
			// current window size.
			GUI.Box( new Rect( 5, 290, screenWidth - 10 , screenHeight - 60 ), "アイテムリスト" );
		
			GUILayout.BeginArea(new Rect(5, 315, screenWidth - 10 , screenHeight - 80));
				m_VecList = GUILayout.BeginScrollView(m_VecList); 
					// Because -1 is passed as the selection, the grid returns -1 unless a row is
					// clicked in this pass. Each list therefore acts as a one-shot click, and the
					// row index is the id.
					int gorg = GUILayout.SelectionGrid( -1, m_ItemName, 1 );  
				GUILayout.EndScrollView(); 
				
				if( 0 <= gorg )
				{
					m_ContainerData.SetItemID( (ushort)gorg );
					// The text is updated as well, so the next pass's parse agrees with the pick
					// instead of reverting it.
					m_strItemID = gorg.ToString();
				}
			GUILayout.EndArea();
			break;
			
		case LIST_STATE.PROPERTY_0:
		case LIST_STATE.PROPERTY_1 :
		case LIST_STATE.PROPERTY_2 :
		case LIST_STATE.PROPERTY_3 :
		case LIST_STATE.PROPERTY_4 :
			GUI.Box( new Rect( 5, 290, screenWidth - 10 , screenHeight - 60 ), "特性リスト" );
		
			GUILayout.BeginArea(new Rect(5, 315, screenWidth - 10 , screenHeight - 80));
				m_VecList = GUILayout.BeginScrollView(m_VecList); 
					int porg = GUILayout.SelectionGrid( -1, m_PropertyName, 1 );  
				GUILayout.EndScrollView(); 
				
				if( 0 <= porg )
				{
					// For example, PROPERTY_3 minus PROPERTY_0 gives slot 3.
					int propertyIndex = (int)m_ListState - (int)LIST_STATE.PROPERTY_0;
					ushort[] p = m_ContainerData.GetProperty();
						p[propertyIndex] = (ushort)porg;
						
					m_ContainerData.SetProperty( p );
					m_strProperty[propertyIndex] = p[propertyIndex].ToString();
				}
			GUILayout.EndArea();
			break;
			
		case LIST_STATE.COSTUME_ID:
			GUI.Box( new Rect( 5, 290, screenWidth - 10 , screenHeight - 60 ), "コスチュームリスト" );
		
			GUILayout.BeginArea(new Rect(5, 315, screenWidth - 10 , screenHeight - 80));
				m_VecList = GUILayout.BeginScrollView(m_VecList); 
					int corg = GUILayout.SelectionGrid( -1, m_CostumeName, 1 );  
				GUILayout.EndScrollView(); 
				
				if( 0 <= corg )
				{
					// The row index is used as the costume id and narrowed to a byte.
					m_ContainerData.SetCostumeID( (byte)corg );
					m_strCostumeID = corg.ToString();
				}
			GUILayout.EndArea();
			break;
			
		default :
			
			break;
		}
	}
}
