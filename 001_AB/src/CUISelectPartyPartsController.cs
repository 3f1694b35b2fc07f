/*
 * Fills one party panel: a header with the party name, cost limit and current cost, and for each
 * member row a face button, stat labels and one list element per equipment slot. Awake finds the
 * child objects by name, creates the slot elements from a shared prefab, and places them in
 * columns so the two slots shown in either display mode sit side by side. Setup then fills labels
 * and slot elements from game data and assigns click IDs of the form 100 × party + offset, which
 * CUIMMPartySelectParty decodes; SetupAfterLoad loads the face textures in a later pass.
 * ChangePartnerEquipMode and ChangeEquipMode swap which pair of slots is visible, and OnDestroy
 * returns created elements to the instance manager.
 */
using UnityEngine;
using System;

//--------------------------------------------------
//! @brief	party select UI parts controller
//--------------------------------------------------
public class CUISelectPartyPartsController : MonoBehaviour {
	/// <summary>
	/// Depth offset passed to each slot element's AdjustDepthWidget in Awake.
	/// </summary>
	private const int	ADD_DEPTH_LIST_ELEMENT	= 30;

	//------------------------------------------------
	// shared
	//------------------------------------------------
	private UILabel	lblHeaderPartyName;
	private UILabel	lblHeaderCostMax;
	private UILabel	lblHeaderCost;

	//------------------------------------------------
	// Each character
	//------------------------------------------------
	public	SMember[]	sMember		= new SMember[] { new SMember(), new SMember(), new SMember() };
    
	
	//------------------------------------------------
	// MonoBehaviour
	//------------------------------------------------
	void Awake()
	{
		//------------------------------------------------
		// Header
		//------------------------------------------------
		var traRoot							= transform.FindChild("BaseFontHead");
		// Header labels found under BaseFontHead; SetupHeader writes them on every Setup.
		lblHeaderPartyName					= traRoot.FindChild( "PartyName" ).gameObject.GetComponent<UILabel>();
		lblHeaderCostMax					= traRoot.FindChild( "CostMax" ).gameObject.GetComponent<UILabel>();
		lblHeaderCost						= traRoot.FindChild( "Cost" ).gameObject.GetComponent<UILabel>();

		//------------------------------------------------
		// The character's own
		//------------------------------------------------

		UnityEngine.Object prefabListElement	= CSingleton<CPrefabManager>.Instance.GetPrefab( "UI/Common/ListElement" );
		// Fills each preallocated SMember from the matching Member0, Member1 or Member2 child;
		// names must match exactly, since every lookup dereferences its result at once.
		for( int i = 0; i < (int)CPartyData.MEMBER.NUM; ++i ) {
			SMember member	= sMember[i];
			var traMember					= transform.FindChild("Member" + i);	// "Member0", "Member1", "Member2"
			
			// Game Object
			member.goSprCharaBtn			= traMember.FindChild("SprCharaBtn").gameObject;
			member.goStlChara				= member.goSprCharaBtn.transform.FindChild("StlChara").gameObject;
			member.texStlChara				= member.goStlChara.GetComponent< UITexture >();
			member.goSprPlus				= member.goSprCharaBtn.transform.FindChild("SprPlus").gameObject;
			member.goSprEquipKind			= member.goSprCharaBtn.transform.FindChild("SprEquipKind").gameObject;
			member.sprSprEquipKind			= member.goSprEquipKind.GetComponent<UISprite>();
			member.goLblCharaName			= traMember.FindChild("LblCharaName").gameObject;
			member.lblLblCharaName			= member.goLblCharaName.GetComponent<UILabel>();
			member.goLblHP					= traMember.FindChild("LblHP").gameObject;
			member.goLblATK					= traMember.FindChild("LblATK").gameObject;
			member.goLblDEF					= traMember.FindChild("LblDEF").gameObject;
			member.goLblMOVE				= traMember.FindChild("LblMOVE").gameObject;
			member.goLblGATHER				= traMember.Find("LblGATHER").gameObject;
			
			// Component
			member.lblLblHP					= member.goLblHP.GetComponent< UILabel >();
			member.lblLblATK				= member.goLblATK.GetComponent< UILabel >();
			member.lblLblDEF				= member.goLblDEF.GetComponent< UILabel >();
			member.lblLblMOVE				= member.goLblMOVE.GetComponent< UILabel >();
			member.lblLblGATHER				= member.goLblGATHER.GetComponent< UILabel >();


			// For each slot, the two cost labels are found, then a new list element is
			// instantiated from the prefab, attached to the member row and raised in depth.
			for( int equipNum = 0; equipNum < (int)CCharacterData.EQUIPMENT.NUM; ++equipNum ) {
				// Game Object
				member.lblEquCostName[equipNum]	= traMember.FindChild("LblEquCost" + equipNum).gameObject.GetComponent<UILabel>();
				member.lblEquCostNum[equipNum]	= traMember.FindChild("LblEquCostNum" + equipNum).gameObject.GetComponent<UILabel>();

				// Using GameObject
				member.goListElement[equipNum]	= CSingleton<CInstanceManager>.Instance.Instantiate( prefabListElement ) as GameObject;

				// CUIListElementController Component
				member.ctrlListElement[equipNum] = member.goListElement[equipNum].GetComponent< CUIListElementController >();
				member.ctrlListElement[equipNum].SetChild( traMember.gameObject );
				member.ctrlListElement[equipNum].AdjustDepthWidget( ADD_DEPTH_LIST_ELEMENT );
				// Equipment effect
				int offset = 0;
				// Assigns a column: weapon and protector go to column 0, accessory and partner to
				// column 1, anything else to 2. Since each mode switch shows either weapon with
				// partner or protector with accessory, both modes fill columns 0 and 1.
				switch( (CCharacterData.EQUIPMENT)equipNum ) {
				case CCharacterData.EQUIPMENT.WEAPON:
				case CCharacterData.EQUIPMENT.PROTECTOR:
					offset = 0;
					break;
                                
				case CCharacterData.EQUIPMENT.ACCESSORY:
				case CCharacterData.EQUIPMENT.PARTNER_CHARA:
					offset = 1;
					break;
                                
				default:
					offset = 2;
					break;
				}
                
				// Moves each cost label from the spot it has for column equipNum % 3 to the chosen
				// column, 176 units per column: a slot at index 2 with offset 1 moves by (1 − 2) ×
				// 176 = −176.
				member.lblEquCostName[equipNum].gameObject.transform.SetLocalPosX( member.lblEquCostName[equipNum].gameObject.transform.localPosition.x + (offset - equipNum%3) * 176 );
				member.lblEquCostNum[equipNum].gameObject.transform.SetLocalPosX(  member.lblEquCostNum[equipNum].gameObject.transform.localPosition.x  + (offset - equipNum%3) * 176 );
				// Elements are placed at absolute positions: column 0 at x −190, column 1 at −14,
				// column 2 at 162, all at y −28.
				member.ctrlListElement[equipNum].SetPosition(  -190 + 176 * offset, -28);

			}
		}
	}
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}

	// Destroy
	void OnDestroy()
	{
		//------------------------------------------------
		// The character's
		//------------------------------------------------

		for( int i = 0; i < (int)CPartyData.MEMBER.NUM; ++i ) {
			// Release the list elements
			SMember member	= sMember[i];

			for( int equipNum = 0; equipNum < (int)CCharacterData.EQUIPMENT.NUM; ++equipNum ) {
				if( equipNum == 3 ) continue;

				// Returns the slot elements created in Awake to the instance manager that made
				// them.
				CSingleton<CInstanceManager>.Instance.Destroy( member.goListElement[equipNum] );
			}
		}
	}

	//------------------------------------------------
	//! @brief	Setup
	//! @param[in]	party	index of the party
	//------------------------------------------------
	public void Setup( int party )
	{
		// Header first, then member rows; face textures are left for SetupAfterLoad.
		SetupHeader( party );
		SetupParty( party );
	}

	//------------------------------------------------
	//! @brief	Processing was done after loading
	//! @param[in]	party	index of the party
	//------------------------------------------------
	public void SetupAfterLoad( int party )
	{
		SetupPartyAfterLoad( party );
	}


	//------------------------------------------------
	//! @brief	Setup of the header
	//------------------------------------------------
	private void SetupHeader( int party )
	{
		// The cost limit comes from growth curve 18 indexed by rank − 1, so rank 1 reads element
		// 0; rank must be at least 1 and within the array.
		int rank		= CGameData.GetPlayerData().GetRank();
		CFixedGrowthCurveData growthCurveData = CGameData.GetFixedGrowthCurveData( 18 );
		Global.Assert(growthCurveData != null);
		int partyCostMax= growthCurveData.arrayExperience[rank-1];
		int partyCost	= CGameData.GetEquipmentCostParty( party );		// Get the cost of current party
        
		// The party number is shown 1-based after the word for party, so party 0 is labelled as
		// party 1.
		lblHeaderPartyName.text		= "パーティー"+ (1 + party).ToString();
		lblHeaderCostMax.text		= partyCostMax.ToString();
		lblHeaderCost.text			= partyCost.ToString();

		// Only a cost above the limit turns red; a cost equal to the limit stays white.
		if( partyCost > partyCostMax ) {
			lblHeaderCost.color		= FontColor.NormalRed;
		}
		else {
			lblHeaderCost.color		= FontColor.NormalWhite;
		}
	}

	//------------------------------------------------
	//! @brief	Setup of the party
	//! @param[in]	party	index of the party
	//------------------------------------------------
	private void SetupParty( int party )
	{
		// A missing party asserts and leaves the whole panel unfilled.
		CPartyData partyData = CGameData.GetPartyData(party);
		if(partyData == null){
			Global.Assert( false );
			return;
		}

		for( int memberNum = 0; memberNum < (int)CPartyData.MEMBER.NUM; ++memberNum ) {
			SMember member	= sMember[memberNum];

			CUIOnClick comp_clickHelper				= member.goSprCharaBtn.GetComponent<CUIOnClick>();
			comp_clickHelper.uiPartsId				= CUIManager.UI_PARTS_ID.MM_PARTY_SELECT_PARTY;
			// Face button click ID is 100 × party + member: party 1, member 2 gives 102, which
			// GetMemberIDEquipmentIDUserID decodes as a member click.
			comp_clickHelper.userId					= 100 * party + memberNum;

			//------------------------------------------------
			// Character Data
			//------------------------------------------------
			int characterID							= partyData.GetMember( (CPartyData.MEMBER)memberNum );
			// A valid character gets its name and stats shown; the portrait is activated later by
			// SetupPartyAfterLoad. Missing fixed or save data asserts and skips the member,
			// leaving its row as before.
			if( CGameData.IsCharacterIDValid( characterID ) ) {
				CFixedCharacterData fixedCharacterData = CGameData.GetFixedCharacterData( characterID );
				CCharacterData characterData = CGameData.GetCharacterData( characterID );
				if(fixedCharacterData == null || characterData == null){
					Global.Assert( false );
					continue;
				}

				// Using GameObject
				member.goSprPlus.SetActive( false );
				member.goLblCharaName.SetActive( true );
				member.lblLblCharaName.text					= fixedCharacterData.name;
				member.goLblHP.SetActive( true );
				member.goLblATK.SetActive( true );
				member.goLblDEF.SetActive( true );
				member.goLblMOVE.SetActive( true );
				member.goLblGATHER.SetActive( true );
				member.lblLblHP.text						= CGameData.GetCharacterMaxHitPoint( characterID ).ToString();
				member.lblLblATK.text						= CGameData.GetCharacterAttack( characterID ).ToString();
				member.lblLblDEF.text						= CGameData.GetCharacterDefense( characterID ).ToString();
				member.lblLblMOVE.text						= CGameData.GetCharacterMove( characterID ).ToString();
				member.lblLblGATHER.GetComponent< UILabel >().text	= CGameData.GetCharacterGather( characterID ).ToString();

				//------------------------------------------------
				// Currently equipped items
				//------------------------------------------------

				for( int equipNum = 0; equipNum < (int)CCharacterData.EQUIPMENT.NUM; ++equipNum ) {
					// Container ID
					ulong containerID				= CGameData.GetEquipmentContainerID( characterID, (CCharacterData.EQUIPMENT)equipNum );
                    // A valid container ID means the slot holds an item, shown with cost, icon,
                    // rank, level and effects; otherwise the slot is empty and gets a plus
                    // element.
                    if(CValiableDataMgr.IsValidContainerID(containerID))
                    {
    					CContainerData containerData	= CGameData.GetContainerData( containerID );
                        // Missing container data logs the ID and asserts, and the slot element
                        // keeps its previous settings.
                        if(containerData == null){
                            Debug.Log( "containerID = " + containerID );
                            Global.Assert( false );
                        }
                        else {
                            // An invalid item ID asserts and skips this slot without touching its
                            // element.
                            int itemID						    = containerData.GetItemID();
    						// item ID
	    					if( !CGameData.IsItemIDValid( itemID ) ) {
		    					Global.Assert( false ); // Can not be (CValiableDataMgr.LoadSaveData () that was loading the processing of the same)
    	   						continue;
       						}
        					CFixedItemData fixedItemData	    = CGameData.GetFixedItemData( itemID );

        					// Using GameObject
        					member.lblEquCostNum[equipNum].text	= CGameData.GetEquipmentCost( characterID, (CCharacterData.EQUIPMENT)equipNum ).ToString();
        					member.ctrlListElement[equipNum].SetType( CUIListElementController.TYPE.ITEM, fixedItemData.stillID );
        					member.ctrlListElement[equipNum].SetState( CUIListElementController.STATE.NORMAL );
        					member.ctrlListElement[equipNum].SetEnableTouch( true );
        					member.ctrlListElement[equipNum].SetRank( fixedItemData.rank );
        					member.ctrlListElement[equipNum].SetLevel( containerData.GetLevelParam() );
        					// Same layout as the command enum: 100 × party + 3 + EQUIPMENT.NUM ×
        					// member + slot; party 0, member 1, slot 2 gives 3 + 4 + 2 = 9 with
        					// four slots.
        					member.ctrlListElement[equipNum].GetUIButtonClickAnimation()
                                .SetPartsUserId( CUIManager.UI_PARTS_ID.MM_PARTY_SELECT_PARTY, 100 * party + 3 + (int)CCharacterData.EQUIPMENT.NUM * memberNum + equipNum );
        					member.ctrlListElement[equipNum].SetEffect( fixedItemData.extraFlag );
        					member.ctrlListElement[equipNum].SetEffectBack( fixedItemData.GetEquipSpecialCategory() );
							member.ctrlListElement[equipNum].SetEffectB( CGameData.IsDerivedItem( itemID ) );

							// The item's color charge is passed as an int; the empty-slot paths
							// pass 0 instead.
							member.ctrlListElement[equipNum].SetEquipKind( (int)fixedItemData.GetColorCharge() );
                        }
                    }
					else {
						// Check whether an item that can be equipped in this slot is owned
						bool bExistsEquipItem = CValiableDataMgr.CONTAINER.LIST.Exists( (CContainerData data) => {
							// Scans every owned container for an item whose category fits this
							// slot and whose character is this member; the partner slot also
							// accepts items whose character value is 35, and unlisted slot kinds
							// never match.
							int itemID = data.GetItemID();
							if( !CGameData.IsItemIDValid( itemID ) ) {
								return false;
							}
							CFixedItemData fixedItemData = CGameData.GetFixedItemData( itemID );

							switch( (CCharacterData.EQUIPMENT)equipNum ) {
							case CCharacterData.EQUIPMENT.WEAPON:
								return (fixedItemData.category == CFixedItemData.ITEM_CATEGORY_TAG.EQUIPMENT_TOP)
                                    && (fixedItemData.character == characterID);
		                        
							case CCharacterData.EQUIPMENT.PROTECTOR:
								return (fixedItemData.category == CFixedItemData.ITEM_CATEGORY_TAG.PROTECTOR)
                                    && (fixedItemData.character == characterID );
		                            
							case CCharacterData.EQUIPMENT.ACCESSORY:
								return (fixedItemData.category == CFixedItemData.ITEM_CATEGORY_TAG.ACCESSORY)
                                    && (fixedItemData.character == characterID);
		                        
							case CCharacterData.EQUIPMENT.PARTNER_CHARA:
								return (fixedItemData.category == CFixedItemData.ITEM_CATEGORY_TAG.PARTNER_CHARA)
                                    && ((fixedItemData.character == characterID)
									|| 	(fixedItemData.character == 35 ));
		                        
							default:
								return false;
							}
						});

						// If an equippable item is owned
						if( bExistsEquipItem ) {
							// Active to distinguish
							member.ctrlListElement[equipNum].SetBaseType( CUIListElementController.BASE_TYPE.NORMAL );
							// An owned match keeps the normal base and gives the empty slot the
							// same click ID an equipped slot would get.
							member.ctrlListElement[equipNum].GetUIButtonClickAnimation()
								.SetPartsUserId( CUIManager.UI_PARTS_ID.MM_PARTY_SELECT_PARTY, 100 * party + 3 + (int)CCharacterData.EQUIPMENT.NUM * memberNum + equipNum );
						}
						// If no equippable item is owned
						else {
							// To distinguish inactive
							member.ctrlListElement[equipNum].SetState( CUIListElementController.STATE.DISABLE );
							// With no match, a tap reports NOT_HAVE_EQUIPMENT, which
							// CUIMMPartySelectParty.OnClick answers with a message dialog.
							member.ctrlListElement[equipNum].GetUIButtonClickAnimation()
								.SetPartsUserId( CUIManager.UI_PARTS_ID.MM_PARTY_SELECT_PARTY, (int)CUIMMPartySelectParty.COMMAND.NOT_HAVE_EQUIPMENT );
						}

						// In either case,
						// Process the same regardless whether the presence of equipment

						// Using GameObject
						member.lblEquCostNum[equipNum].text	= "--";
						// The plus element's variant tells the two cases apart: 0 when an
						// equippable item exists, 1 when none does.
						member.ctrlListElement[equipNum].SetType( CUIListElementController.TYPE.PLUS, bExistsEquipItem ? 0 : 1 );
						member.ctrlListElement[equipNum].SetState( CUIListElementController.STATE.NORMAL );
						member.ctrlListElement[equipNum].SetEnableTouch( true );

						// Metal, plus element not specified
						member.ctrlListElement[equipNum].SetRank( -1 );
						member.ctrlListElement[equipNum].SetLevel( CUIListElementController.SLevelParam.none );
						member.ctrlListElement[equipNum].SetEffect( false );
						member.ctrlListElement[equipNum].SetEffectBack( 0 );
						member.ctrlListElement[equipNum].SetEffectB( false );
						member.ctrlListElement[equipNum].SetEquipKind( 0 );		// No display
					}
				}
			}
			//------------------------------------------------
			// Processing if there is no character data
			//------------------------------------------------
			else {
				// Using GameObject
				member.goStlChara.SetActive( false );
				member.goSprPlus.SetActive( true );
				member.goSprEquipKind.SetActive( false );
				member.goLblCharaName.SetActive( false );
				member.goLblHP.SetActive( false );
				member.goLblATK.SetActive( false );
				member.goLblDEF.SetActive( false );
				member.goLblMOVE.SetActive( false );
				member.goLblGATHER.SetActive( false );

				for( int equipNum = 0; equipNum < (int)CCharacterData.EQUIPMENT.NUM; ++equipNum ) {
					member.lblEquCostNum[equipNum].text				= "--";
					member.ctrlListElement[equipNum].SetType( CUIListElementController.TYPE.NONE, 0 );
					member.ctrlListElement[equipNum].SetState( CUIListElementController.STATE.DISABLE );
					member.ctrlListElement[equipNum].SetEnableTouch( false );
					member.ctrlListElement[equipNum].SetRank( -1 );
					member.ctrlListElement[equipNum].SetLevel( CUIListElementController.SLevelParam.none );
					member.ctrlListElement[equipNum].SetEffect( false );
					member.ctrlListElement[equipNum].SetEffectB( false );
					member.ctrlListElement[equipNum].SetEquipKind( 0 );		// No display

					// Slot index 3 is hidden outright for an empty member, labels included;
					// ChangePartnerEquipMode or ChangeEquipMode set it active again if index 3 is
					// among the slots they show.
					if( equipNum == 3 ) {
						member.lblEquCostName[equipNum].gameObject.SetActive( false );
						member.lblEquCostNum[equipNum].gameObject.SetActive( false );
						member.ctrlListElement[equipNum].gameObject.SetActive( false );
					}

				}
			}
		}
	}

	//------------------------------------------------
	//! @brief	Processing was done after loading
	//! @param[in]	party	index of the party
	//------------------------------------------------
	private void SetupPartyAfterLoad( int party )
	{
		// Repeats the member checks of SetupParty but only loads each valid member's face texture
		// at the 178x268 face size; empty members stay as SetupParty left them.
		CPartyData partyData = CGameData.GetPartyData(party);
		if(partyData == null){
			Global.Assert( false );
			return;
		}

		for( int memberNum = 0; memberNum < (int)CPartyData.MEMBER.NUM; ++memberNum ) {
			SMember member	= sMember[memberNum];

			int characterID							= partyData.GetMember( (CPartyData.MEMBER)memberNum );
			if( CGameData.IsCharacterIDValid( characterID ) ) {
				CFixedCharacterData fixedCharacterData = CGameData.GetFixedCharacterData( characterID );
				CCharacterData characterData = CGameData.GetCharacterData( characterID );
				if(fixedCharacterData == null || characterData == null){
					Global.Assert( false );
					continue;
				}

				// The portrait object is activated here, because SetupParty only ever deactivates
				// it.
				member.goStlChara.SetActive( true );
				CSingleton<CUICharaStlManager>.Instance.SetupTexture(
					member.texStlChara,
					CUICharaStlManager.CALL_TYPE.FACE_178x268,
					(int)characterID
				);
			}
		}
	}

	//--------------------------------------------------
	//! @brief	Cleanup
	//--------------------------------------------------
	public void CleanupReuse()
	{
		// Clears finish callbacks on every tweener under each slot element, inactive children
		// included, so callbacks registered earlier no longer run when those tweens finish.
		for( int i = 0; i < (int)CPartyData.MEMBER.NUM; ++i ) {
			SMember member = sMember[ i ];
			for( int j = 0; j < (int)CCharacterData.EQUIPMENT.NUM; ++j ) {
				Array.ForEach( (member.ctrlListElement[j]).GetComponentsInChildren< UITweener >( true ), (UITweener t) => {
					t.onFinished.Clear();
				});
			}
		}
	}
    

    // Structure of each character
    public class SMember
    {
	    /// <summary>
	    /// References gathered once in Awake; the GameObject fields switch visibility, while the
	    /// component fields take text, color and textures.
	    /// </summary>
	    public GameObject	goSprCharaBtn;
        public GameObject   goStlChara;
        public UITexture    texStlChara;
        public GameObject   goSprPlus;
        public GameObject   goSprEquipKind;
        public UISprite     sprSprEquipKind;
        public GameObject   goLblCharaName;
        public UILabel      lblLblCharaName;
        public GameObject   goLblHP;
        public GameObject   goLblATK;
        public GameObject   goLblDEF;
        public GameObject   goLblMOVE;
        public GameObject   goLblGATHER;
	    public UILabel      lblLblHP;
	    public UILabel      lblLblATK;
	    public UILabel      lblLblDEF;
	    public UILabel      lblLblMOVE;
	    public UILabel      lblLblGATHER;
        /// <summary>
        /// Per-slot arrays sized EQUIPMENT.NUM and indexed by slot number; Awake fills every entry.
        /// </summary>
        public UILabel[]    lblEquCostName = new UILabel[ (int)CCharacterData.EQUIPMENT.NUM ];
        public UILabel[]    lblEquCostNum = new UILabel[ (int)CCharacterData.EQUIPMENT.NUM ];
        public GameObject[] goListElement   = new GameObject[ (int)CCharacterData.EQUIPMENT.NUM ];				// Equipment Panel
		public CUIListElementController[] ctrlListElement = new CUIListElementController[ (int)CCharacterData.EQUIPMENT.NUM ];
	};

	//--------------------------------
	public void ChangePartnerEquipMode()
	{
		// Shows weapon and partner slots and hides protector and accessory for every member; slot
		// kinds outside these four keep their current state.
		for( int i = 0; i < (int)CPartyData.MEMBER.NUM; ++i ) {

			SMember member	= sMember[i];

			for( int equipNum = 0; equipNum < (int)CCharacterData.EQUIPMENT.NUM; ++equipNum ) {
				switch( (CCharacterData.EQUIPMENT)equipNum ){
				case CCharacterData.EQUIPMENT.WEAPON:
				case CCharacterData.EQUIPMENT.PARTNER_CHARA:
					member.lblEquCostName[equipNum].gameObject.SetActive( true );
					member.lblEquCostNum[equipNum].gameObject.SetActive( true );
					member.ctrlListElement[equipNum].gameObject.SetActive( true  );
					break;
					
				case CCharacterData.EQUIPMENT.PROTECTOR:
				case CCharacterData.EQUIPMENT.ACCESSORY:
					member.lblEquCostName[equipNum].gameObject.SetActive( false );
					member.lblEquCostNum[equipNum].gameObject.SetActive( false );
					member.ctrlListElement[equipNum].gameObject.SetActive( false  );
					break;
				}
			}
		}
		
	}
	//--------------------------------
	public void ChangeEquipMode()
	{
		// Inverse of ChangePartnerEquipMode; calling one after the other swaps which pair occupies
		// the columns set up in Awake.
		for( int i = 0; i < (int)CPartyData.MEMBER.NUM; ++i ) {
			
			SMember member	= sMember[i];
			
			for( int equipNum = 0; equipNum < (int)CCharacterData.EQUIPMENT.NUM; ++equipNum ) {
				switch( (CCharacterData.EQUIPMENT)equipNum ){
				case CCharacterData.EQUIPMENT.WEAPON:
				case CCharacterData.EQUIPMENT.PARTNER_CHARA:
					member.lblEquCostName[equipNum].gameObject.SetActive( false );
					member.lblEquCostNum[equipNum].gameObject.SetActive( false );
					member.ctrlListElement[equipNum].gameObject.SetActive( false  );

					break;
					
				case CCharacterData.EQUIPMENT.PROTECTOR:
				case CCharacterData.EQUIPMENT.ACCESSORY:
					member.lblEquCostName[equipNum].gameObject.SetActive( true );
					member.lblEquCostNum[equipNum].gameObject.SetActive( true );
					member.ctrlListElement[equipNum].gameObject.SetActive( true  );

					break;
				}
			}
		}
	}

}
