/*
 * Keeps a fixed table that maps each UI part id to a list of prefab entries, builds parts from
 * that table on request, and routes clicks back to the parts it built. CreateUIParts looks the id
 * up in partsData, asks that entry to build a CUIParts, and adds the part's OnClickInternal to
 * that id's delegate in onClickFunc. DestroyUIParts undoes the registration, frees any
 * scroll-camera slot and then tears the part down. CallOnClick fires every handler still
 * registered for an id. FindPartsId maps a GameObject back to the id of the registered part that
 * lists it, and GetScrollCameraPos gives each part one of ten fixed camera offsets. onClickFunc
 * and scrollCamPos are the shared state that all of these methods read and change.
 */
using UnityEngine;
using System;

/// <summary>
/// All registrations and camera slots live in instance fields. Parts built through one CUIManager
/// instance are therefore only clicked, found and destroyed through that same instance.
/// </summary>
public class CUIManager : CSingleton<CUIManager> {
	//
	// 列挙型
	//
	public enum UI_PARTS_ID {
		/// <summary>
		/// Id values double as indexes into partsData and onClickFunc, so each value here must
		/// equal the position of its entry in the partsData initializer. The common block uses 0 to
		/// 4 and then jumps to 27. That leaves 5 to 26 as gaps, which the table fills with null
		/// entries.
		/// </summary>
		START_COMMON = 0,
		/// <summary>
		/// Slot 0 loads only 'UI/MsgDialog', with an empty parent string. The three variants below
		/// load the same prefab first and then add 'UI/Common/MsgDialogButtons' under
		/// '../Anchor/WinPanel/Window'.
		/// </summary>
		MSG_DIALOG					 = (START_COMMON + 0),
		MSG_DIALOG_OK				 = (START_COMMON + 1),
		/// <summary>
		/// MSG_DIALOG_SEL2 and MSG_DIALOG_SEL3 have the same two prefab entries as MSG_DIALOG_OK
		/// and differ in the table only by their label strings. Each still has its own onClickFunc
		/// slot, so a CallOnClick for one of these ids never reaches parts built under another.
		/// </summary>
		MSG_DIALOG_SEL2				 = (START_COMMON + 2),
		MSG_DIALOG_SEL3				 = (START_COMMON + 3),
		/// <summary>
		/// Unlike the other dialog ids, slot 4 loads 'UI/MsgDialog_Panel' directly under the full
		/// 'UI Root (2D)/Camera/Anchor/Panel' path instead of a parent string starting with '../'.
		/// </summary>
		MSG_DIALOG_PANEL			 = (START_COMMON + 4),
		/// <summary>
		/// Value 27 resumes the table after the 22 null entries for 5 to 26. CreateUIParts must not
		/// be asked for ids in that gap, because those positions hold no CUIPartsData to build
		/// from.
		/// </summary>
		LIST_ROOT_PAGE				 = (START_COMMON + 27),
		/// <summary>
		/// LIST_ROOTH_TEST and LIST_ROOTV_TEST each load a single prefab, 'UI/ListRootH_Panel' or
		/// 'UI/ListRootV_Panel'. Many later entries start with these same list roots before adding
		/// their own prefabs.
		/// </summary>
		LIST_ROOTH_TEST				 = (START_COMMON + 28),
		LIST_ROOTV_TEST				 = (START_COMMON + 29),
		/// <summary>
		/// Slot 30 loads 'UI/Common/MainCommand' and then six 'UI/MainMenu/MenuButton' entries
		/// whose parent string is '../BG'.
		/// </summary>
		MAIN_COMMAND				 = (START_COMMON + 30),
		/// <summary>
		/// Slot 31 follows the same pattern as MAIN_COMMAND: 'UI/Common/MainPlayerInfo' followed by
		/// three MenuButton entries, this time with the parent string '../Big'.
		/// </summary>
		MAIN_PLAYER_INFO			 = (START_COMMON + 31),
		/// <summary>
		/// Slot 32 ends with two 'UI/Common/Button' entries under '../'. DELIVER_SELECT at 69 also
		/// ends with the same two entries.
		/// </summary>
		SELECT_ITEM					 = (START_COMMON + 32),
		/// <summary>
		/// 'UI/Mix/MixHelpProperty' appears in the prefab lists of this slot (33) and also of 35,
		/// 57, 73 and 131. A change to that prefab therefore affects all five parts.
		/// </summary>
		ITEM_INFORMATION			 = (START_COMMON + 33),
		SKILL_CARD_INFORMATION		 = (START_COMMON + 34),
		/// <summary>
		/// Slot 35 parents a MenuButton to the full path ending in 'SelectItemBase(Clone)'.
		/// '(Clone)' is the suffix Unity gives an instantiated copy, and it matches the
		/// 'UI/Common/SelectItemBase' prefab listed just before it in the same entry. Renaming that
		/// prefab changes what the parent string refers to.
		/// </summary>
		GENERAL_SELECT_ITEM			 = (START_COMMON + 35),
		DRESS_UP_INFORMATION		 = (START_COMMON + 36),
		/// <summary>
		/// Slot 37 starts with 'UI/Common/EmptyRoot' and then loads the GetItem, GetSkill and
		/// GetProtector prefabs, all under the same panel path.
		/// </summary>
		ITEM_GET					 = (START_COMMON + 37),
		/// <summary>
		/// SORT_DIALOG and SORTFILTER_DIALOG each load their dialog, a 'MainHeader' and then their
		/// own long run of MenuButton entries under '../'. The number of those lines is fixed by
		/// the table, not computed.
		/// </summary>
		SORT_DIALOG					 = (START_COMMON + 38),
		SELECT_PAGE					 = (START_COMMON + 39),
		SORTFILTER_DIALOG			 = (START_COMMON + 40),
		/// <summary>
		/// FILTER_LIST at 41 is the last common id. The table then has nine null entries covering
		/// 42 to 50, so the next built entry lands at index 51.
		/// </summary>
		FILTER_LIST					 = (START_COMMON + 41),
		/// <summary>
		/// START_USER is 50, so values 42 to 49 are unused by any id. Because MAIN_MENU takes the
		/// value 50 and slot 50 is one of the nulls, the first user id with a definition is
		/// MM_QUEST_LIST.
		/// </summary>
		START_USER = 50,
		/// <summary>
		/// Its partsData slot is null, so this id has no definition that CreateUIParts could build.
		/// Its onClickFunc slot still exists at index 50, but CreateUIParts never fills it.
		/// GetOnClick and ResetOnClick can still read or set it by index.
		/// </summary>
		MAIN_MENU					 = (START_USER + 0),
		/// <summary>
		/// Slot 51 holds a 'UI/ListRootV_Panel' root at the panel path, followed by the quest list
		/// prefab and one MenuButton whose parent string is '../'.
		/// </summary>
		MM_QUEST_LIST				 = (START_USER + 1),
		/// <summary>
		/// The MIX ids run from 52 to 60 in the same order as their table entries. Most of them
		/// include a list root and a 'MainHeader'. MIX_QUALITY_UP has no list root, and MIX_RESULT
		/// has neither a list root nor a header.
		/// </summary>
		MIX_MENU					 = (START_USER + 2),
		MIX_PROPERTY_LIST			 = (START_USER + 3),
		MIX_RECIPE_LIST				 = (START_USER + 4),
		MIX_CATEGORY_LIST			 = (START_USER + 5),
		MIX_MATERIAL_LIST			 = (START_USER + 6),
		MIX_ITEM_LIST				 = (START_USER + 7),
		MIX_RECIPEBOOK_LIST			 = (START_USER + 8),
		MIX_QUALITY_UP				 = (START_USER + 9),
		MIX_RESULT					 = (START_USER + 10),
		/// <summary>
		/// Value 61 is built from the entry labelled 'CUIQuestCommand', whose prefabs come from
		/// 'Quest/UI/...' paths instead of 'UI/...'. The label does not follow the id's name, so
		/// match ids to entries by position, not by label.
		/// </summary>
		QUEST_ROOT					 = (START_USER + 11),
		MM_QUEST_SELECT_ASSIST		 = (START_USER + 12),
		/// <summary>
		/// Slot 63 places a MenuButton under '../StartConfirm(Clone)', the copy of the
		/// 'UI/MainMenu/Quest/StartConfirm' prefab listed just before it. It also adds four
		/// 'StartConfirmParty' entries under '../DragPanel'.
		/// </summary>
		MM_QUEST_START_CONFIRM		 = (START_USER + 13),
		/// <summary>
		/// Value 64 maps to a null slot in partsData, so, like MAIN_MENU, it has nothing for
		/// CreateUIParts to build. Removing it would shift every later value and table position
		/// down by one.
		/// </summary>
		DUMMY_63					 = (START_USER + 14),
		EVENT						 = (START_USER + 15),
		MM_QUEST_SELECT_AREA		 = (START_USER + 16),
		LOGIN_BONUS					 = (START_USER + 17),
		DELIVER_REQUEST				 = (START_USER + 18),
		DELIVER_SELECT				 = (START_USER + 19),
		/// <summary>
		/// Slot 70 places three MenuButtons under the full path ending in 'MMMain(Clone)'. That
		/// name is the copy of the 'UI/MainMenu/Main/MMMain' prefab listed just before them, so
		/// that prefab's name and these parent strings have to agree.
		/// </summary>
		MM_MAIN						 = (START_USER + 20),
		MM_PARTY_SELECT_PARTY		 = (START_USER + 21),
		/// <summary>
		/// Slot 72 parents one MenuButton and four 'UI/Common/ListElement' entries to the path
		/// ending in 'SelectCharacter(Clone)'. MM_PARTY_SELECT_EQUIPMENT does the same with
		/// 'SelectEquipment(Clone)'.
		/// </summary>
		MM_PARTY_SELECT_CHARACTER	 = (START_USER + 22),
		MM_PARTY_SELECT_EQUIPMENT	 = (START_USER + 23),
		/// <summary>
		/// Slot 74 holds a list root followed by the longest run of '../' MenuButton entries in the
		/// table. The button count comes only from these table lines.
		/// </summary>
		MM_GACHA					 = (START_USER + 24),
		/// <summary>
		/// Slot 75 and MM_INFO_URL at 134 both load only 'UI/MainMenu/System/SystemWebViewBase' at
		/// the panel path. MM_SYSTEM_WEB_VIEW_COMMON loads the same prefab after a MainHeader.
		/// </summary>
		MM_GACHA_DETAIL				 = (START_USER + 25),
		MM_SYSTEM_MAIN				 = (START_USER + 26),
		/// <summary>
		/// Slot 77 lists 'UI/MainMenu/Shop/LimitedPackLeftTime' twice. Each line is a separate
		/// array element, just as the repeated MenuButton lines are elsewhere.
		/// MM_SHOP_PURCHASE_PACK at 120 lists that prefab once.
		/// </summary>
		MM_SHOP						 = (START_USER + 27),
		MM_SHOP_PURCHASE_GEM		 = (START_USER + 28),
		MM_GACHA_RESULT				 = (START_USER + 29),
		MM_QUEST_DETAILS			 = (START_USER + 30),
		/// <summary>
		/// Slot 81 loads 'UI/MainMenu/Edit/SubjugateRequestInfo' and parents three MenuButtons to
		/// '../SubjugateRequestInfo(Clone)'. The same pairing appears at 126, 127, 129 and 133.
		/// </summary>
		MM_EDIT_TOWNMAIN			 = (START_USER + 31),
		MM_POSTQUEST_POSTQUEST		 = (START_USER + 32),
		SCREEN_KEYBOARD_INPUT		 = (START_USER + 33),
		MM_INTERCEPT_REQUEST		 = (START_USER + 34),
		/// <summary>
		/// Slot 85 is labelled 'CUIChallengeList', without the MM_EDIT prefix that the id carries.
		/// </summary>
		MM_EDIT_CHALLENGE_LIST		 = (START_USER + 35),
		DELIVER_RESULT				 = (START_USER + 36),
		MM_QUEST_OPEN_AREA			 = (START_USER + 37),
		MM_QUEST_BONUS_DETAILS		 = (START_USER + 38),
		MM_PRESENT					 = (START_USER + 39),
		BIRTHDAY_INPUT				 = (START_USER + 40),
		/// <summary>
		/// 'UI/MainMenu/FriendApplication' is loaded alone by slot 91 and again as the second
		/// prefab of MM_FRIEND_SEARCH at 94.
		/// </summary>
		FRIEND_APPLICATION			 = (START_USER + 41),
		MM_FRIEND_MAIN				 = (START_USER + 42),
		MM_FRIEND_LIST				 = (START_USER + 43),
		MM_FRIEND_SEARCH			 = (START_USER + 44),
		MM_FRIEND_INFO				 = (START_USER + 45),
		MM_SYSTEM_WEB_VIEW			 = (START_USER + 46),
		MM_SYSTEM_WEB_VIEW_COMMON	 = (START_USER + 47),
		MM_SYSTEM_SERIAL_CODE		 = (START_USER + 48),
		MM_SYSTEM_OPTION			 = (START_USER + 49),
		/// <summary>
		/// USER_POLICY_NOTIFICATION and USER_POLICY_AGREE_OR_DISAGREE load their main prefab from
		/// 'Title/...' paths, followed by MenuButtons under '../'.
		/// </summary>
		USER_POLICY_NOTIFICATION	 = (START_USER + 50),
		USER_POLICY_AGREE_OR_DISAGREE= (START_USER + 51),
		MM_COMPANIONSHIP_LIST		 = (START_USER + 52),
		MM_GALLERY_LIST				 = (START_USER + 53),
		EVENT_GALLERY_LIST			 = (START_USER + 54),
		MM_SYSTEM_HELP				 = (START_USER + 55),
		EVENT_GALLERY_MENU_LIST		 = (START_USER + 56),
		/// <summary>
		/// MM_ITEM_GALLERY_TOP (107) uses the entry labelled 'CUIItemGalleryList', and
		/// MM_ITEM_GALLERY_LIST (108) uses the one labelled 'CUIItemGalleryPage'. Match them by
		/// position when editing either one.
		/// </summary>
		MM_ITEM_GALLERY_TOP			 = (START_USER + 57),
		MM_ITEM_GALLERY_LIST		 = (START_USER + 58),
		SELECT_SKILL				 = (START_USER + 59),
		SELECT_COSTUME				 = (START_USER + 60),
		MM_CAMPAIGN_LIST			 = (START_USER + 61),
		DRESS_UP_MODEL				 = (START_USER + 62),
		TITLE						 = (START_USER + 63),
		MM_EDIT_EVENTREQUEST_LIST	 = (START_USER + 64),
		TITLE_BANNER				 = (START_USER + 65),
		/// <summary>
		/// Slots 116 to 118 and 121 to 123, like 107 and 111 earlier, hold only
		/// 'UI/ListRootV_Panel'. TITLE_BANNER at 115 holds only 'UI/ListRootH_Panel'.
		/// </summary>
		MM_QUEST_SHORTCUT_LIST		 = (START_USER + 66),
		MM_QUEST_HISTORY_LIST		 = (START_USER + 67),
		MM_QUEST_EPISODE_LIST		 = (START_USER + 68),
		/// <summary>
		/// Slot 119 is labelled 'CUITifanaItemList'. It combines a list root, a store message
		/// window, a MainHeader, a store list base and a run of MenuButtons at the panel path.
		/// </summary>
		MM_TIFANA_STORE				 = (START_USER + 69),
		MM_SHOP_PURCHASE_PACK		 = (START_USER + 70),
		MM_SYSTEM_COLLABORATION_LIST	= (START_USER + 71),
		MM_SYSTEM_COLLABORATION_SERIAL_CODE_LIST = (START_USER + 72),
		MM_QUEST_CAMPAIGN_EPISODE_LIST= (START_USER + 73),
		MM_POSTQUEST_SUBJUGATE_POINT = (START_USER + 74),
		/// <summary>
		/// Slot 125 is labelled 'CUIMMPostQuestLevelupQuestPoint' and loads
		/// 'UI/MainMenu/PostQuest/LevelupQuestPoint'.
		/// </summary>
		MM_POSTQUEST_QP_POINT		 = (START_USER + 75),
		MM_EDIT_SUBJUGATE_REQUEST_LIST= (START_USER + 76),
		MM_EDIT_SUBJUGATE_REQUEST_BONUS_LIST = (START_USER + 77),
		MM_EDIT_SUBJUGATE_REQUEST_MONSTER_INFO_LIST= (START_USER + 78),
		MM_EDIT_SUBJUGATE_REQUEST_RANKING = (START_USER + 79),
		MM_FRIEND_RANKING			 = (START_USER + 80),
		MM_FRIEND_EQUIP_INFO		 = (START_USER + 81),
		MM_EDIT_SUBJUGATE_REQUEST_RESULT = (START_USER + 82),
		/// <summary>
		/// The id keeps this spelling, while its table label at 133 is
		/// 'CUIMMEditSubjugateRequestHistory'. A text search for one spelling will not find the
		/// other.
		/// </summary>
		MM_EDIT_SUBJUGATE_REQUEST_HISTOY = (START_USER + 83),
		/// <summary>
		/// Slot 134 is the last built entry and is labelled 'CUIMMInfoSceneBtn'.
		/// </summary>
		MM_INFO_URL					 = (START_USER + 84),
		
		/// <summary>
		/// NUM is 135 and sizes both partsData and onClickFunc. The partsData initializer is
		/// declared with this size, so the compiler rejects it unless it holds exactly 135 entries.
		/// To add an id, insert it before NUM, raise NUM's offset by one and add a matching entry
		/// at the same table position. FindPartsId also returns NUM as its no-match value.
		/// </summary>
		NUM = (START_USER + 85),
	}

	//
	// メンバー変数
	//
	// 部品のプレハブデータ
	public const int NUM_UI_PARTS_ID = (int)UI_PARTS_ID.NUM;
	/// <summary>
	/// CreateUIParts reads partsData[(int)partsId] with no other mapping, so entry order must track
	/// the enum exactly. Each entry pairs a label string with an SPrefabData array. Every
	/// SPrefabData here is built from PREFAB_TYPE.RESOURCE, a prefab path and a parent string. That
	/// parent string is empty, a full 'UI Root (2D)/...' path, or one starting with '../'. Null
	/// entries mark ids that have no definition.
	/// </summary>
	private CUIPartsData[] partsData = new CUIPartsData[NUM_UI_PARTS_ID] {
		//--------------------------
		// 共通
		//--------------------------
		new CUIPartsData("CUIMsgDialog", new CUIPartsData.SPrefabData[] {
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MsgDialog", ""),
		}),
		new CUIPartsData("CUIMsgDialogOK", new CUIPartsData.SPrefabData[] {
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MsgDialog", ""),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/Common/MsgDialogButtons", "../Anchor/WinPanel/Window")
		}),
		new CUIPartsData("CUIMsgDialogSel2", new CUIPartsData.SPrefabData[] {
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MsgDialog", ""),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/Common/MsgDialogButtons", "../Anchor/WinPanel/Window")
		}),
		new CUIPartsData("CUIMsgDialogSel3", new CUIPartsData.SPrefabData[] {
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MsgDialog", ""),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/Common/MsgDialogButtons", "../Anchor/WinPanel/Window")
		}),
		new CUIPartsData("CUIMsgDialog_Panel", new CUIPartsData.SPrefabData[] {
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MsgDialog_Panel", "UI Root (2D)/Camera/Anchor/Panel"),
		}),
		null, null, null, null, null, null, null, null, null, null,
		null, null, null, null, null, null, null, null, null, null,
		null, null,
		//--------------------------
		// リスト
		//--------------------------
		new CUIPartsData("CUISelectItemListPage", new CUIPartsData.SPrefabData[] {
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/ListRoot_Page", "UI Root (2D)/Camera/Anchor/Panel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/Common/SelectList", "UI Root (2D)/Camera/Anchor/Panel")
		}),
		new CUIPartsData("CUIListRootH_Panel", new CUIPartsData.SPrefabData[] {
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/ListRootH_Panel", "UI Root (2D)/Camera/Anchor/Panel"),
		}),
		new CUIPartsData("CUIListRootV_Panel", new CUIPartsData.SPrefabData[] {
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/ListRootV_Panel", "UI Root (2D)/Camera/Anchor/Panel"),
		}),
		new CUIPartsData("CUIMainCommand", new CUIPartsData.SPrefabData[] {
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/Common/MainCommand", "UI Root (2D)/Camera/Anchor/Panel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "../BG"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "../BG"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "../BG"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "../BG"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "../BG"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "../BG"),
		}),
		new CUIPartsData("CUIMainPlayerInfo", new CUIPartsData.SPrefabData[] {
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/Common/MainPlayerInfo", "UI Root (2D)/Camera/Anchor/Panel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "../Big"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "../Big"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "../Big")
		}),
		new CUIPartsData("CUISelectItem", new CUIPartsData.SPrefabData[] {
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/ListRootV_Panel", "UI Root (2D)/Camera/Anchor/Panel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/Common/SelectItem", "UI Root (2D)/Camera/Anchor/Panel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/Common/MainHeader", "UI Root (2D)/Camera/Anchor/Panel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/Common/Button", "../"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/Common/Button", "../")
		}),
		new CUIPartsData("CUIItemInformation", new CUIPartsData.SPrefabData[] {
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/Common/ItemInformation", "UI Root (2D)/Camera/Anchor/Panel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/Common/MainHeader", "UI Root (2D)/Camera/Anchor/Panel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "../"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "../"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/Mix/MixHelpProperty", "UI Root (2D)/Camera/Anchor/Panel")
		}),
		new CUIPartsData("CUISkillCardInformation", new CUIPartsData.SPrefabData[] {
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/Common/SkillCardInformation", "UI Root (2D)/Camera/Anchor/Panel"),
		}),
		new CUIPartsData("CUIGeneralSelectItem", new CUIPartsData.SPrefabData[] {
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/ListRoot_Page", "UI Root (2D)/Camera/Anchor/Panel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/Common/SelectList", "UI Root (2D)/Camera/Anchor/Panel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/Common/SelectItemBase", "UI Root (2D)/Camera/Anchor/Panel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "UI Root (2D)/Camera/Anchor/Panel/SelectItemBase(Clone)"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/Mix/MixHelpProperty", "UI Root (2D)/Camera/Anchor/Panel"),
		}),
		new CUIPartsData("CUIDressUpInformation", new CUIPartsData.SPrefabData[] {
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/Common/DressUpInformation", "UI Root (2D)/Camera/Anchor/Panel"),
		}),
		new CUIPartsData("CUIItemGet", new CUIPartsData.SPrefabData[] {
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/Common/EmptyRoot", "UI Root (2D)/Camera/Anchor/Panel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/Common/GetItem", "UI Root (2D)/Camera/Anchor/Panel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/Common/GetSkill", "UI Root (2D)/Camera/Anchor/Panel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/Common/GetProtector", "UI Root (2D)/Camera/Anchor/Panel"),
		}),
		new CUIPartsData("CUISortDialog", new CUIPartsData.SPrefabData[] {
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/Common/SortDialog", "UI Root (2D)/Camera/Anchor/Panel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/Common/MainHeader", "UI Root (2D)/Camera/Anchor/Panel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "../"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "../"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "../"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "../"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "../"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "../"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "../"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "../"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "../"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "../"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "../"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "../"),
		}),
		new CUIPartsData("CUISelectPage", new CUIPartsData.SPrefabData[] {
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/Common/SelectPage", "UI Root (2D)/Camera/Anchor/Panel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "../"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "../"),
		}),
		new CUIPartsData("CUISortFilterDialog", new CUIPartsData.SPrefabData[] {
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/Common/SortFilterDialog", "UI Root (2D)/Camera/Anchor/Panel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/Common/MainHeader", "UI Root (2D)/Camera/Anchor/Panel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "../"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "../"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "../"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "../"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "../"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "../"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "../"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "../"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "../"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "../"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "../"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "../"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "../"),
		}),
		new CUIPartsData("CUIFilterList", new CUIPartsData.SPrefabData[] {
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/ListRootV_Panel", "UI Root (2D)/Camera/Anchor/Panel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/Common/FilterList", "../"),
		}),
		null, null, null, null, null, null, null, null, null,
		//--------------------------
		// メインメニュー/クエスト
		//--------------------------
		new CUIPartsData("CUIMMQuestList", new CUIPartsData.SPrefabData[] {
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/ListRootV_Panel", "UI Root (2D)/Camera/Anchor/Panel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/Quest/QuestListInfo", "../"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "../"),
		}),
		new CUIPartsData("CUIMixMenu", new CUIPartsData.SPrefabData[] {
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/ListRootH_Panel", "UI Root (2D)/Camera/Anchor/Panel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/Common/MainHeader", "UI Root (2D)/Camera/Anchor/Panel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "../"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "../"),
		}),
		new CUIPartsData("CUIMixPropertyList", new CUIPartsData.SPrefabData[] {
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/ListRootV_Panel", "UI Root (2D)/Camera/Anchor/Panel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/Common/MainHeader", "UI Root (2D)/Camera/Anchor/Panel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/Mix/MixPropertySelect", "UI Root (2D)/Camera/Anchor/Panel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "UI Root (2D)/Camera/Anchor/Panel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "UI Root (2D)/Camera/Anchor/Panel"),
		}),
		new CUIPartsData("CUIMixRecipeList", new CUIPartsData.SPrefabData[] {
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/ListRoot_Page", "UI Root (2D)/Camera/Anchor/Panel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/Common/SelectList", "UI Root (2D)/Camera/Anchor/Panel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/Common/MainHeader", "UI Root (2D)/Camera/Anchor/Panel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/Mix/MixRecipeInfo", "UI Root (2D)/Camera/Anchor/Panel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/Mix/MixNumSelect", "UI Root (2D)/Camera/Anchor/Panel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/Mix/MixHelpWindow", "UI Root (2D)/Camera/Anchor/Panel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "UI Root (2D)/Camera/Anchor/Panel"),
		}),
		new CUIPartsData("CUIMixCategoryList", new CUIPartsData.SPrefabData[] {
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/ListRootV_Panel", "UI Root (2D)/Camera/Anchor/Panel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/Common/MainHeader", "UI Root (2D)/Camera/Anchor/Panel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/Mix/MixCategoryInfo", "UI Root (2D)/Camera/Anchor/Panel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "UI Root (2D)/Camera/Anchor/Panel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "UI Root (2D)/Camera/Anchor/Panel"),
		}),
		new CUIPartsData("CUIMixMaterialList", new CUIPartsData.SPrefabData[] {
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/ListRootV_Panel", "UI Root (2D)/Camera/Anchor/Panel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/Common/MainHeader", "UI Root (2D)/Camera/Anchor/Panel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "UI Root (2D)/Camera/Anchor/Panel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "UI Root (2D)/Camera/Anchor/Panel"),
		}),
		new CUIPartsData("CUIMixItemList", new CUIPartsData.SPrefabData[] {
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/ListRoot_Page", "UI Root (2D)/Camera/Anchor/Panel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/Common/SelectList", "UI Root (2D)/Camera/Anchor/Panel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/Common/MainHeader", "UI Root (2D)/Camera/Anchor/Panel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/Mix/MixItemInfo", "UI Root (2D)/Camera/Anchor/Panel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/Mix/MixHelpProperty", "UI Root (2D)/Camera/Anchor/Panel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "UI Root (2D)/Camera/Anchor/Panel"),
		}),
		new CUIPartsData("CUIMixRecipeBookList", new CUIPartsData.SPrefabData[] {
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/ListRootV_Panel", "UI Root (2D)/Camera/Anchor/Panel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/Common/SelectList", "UI Root (2D)/Camera/Anchor/Panel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/Common/MainHeader", "UI Root (2D)/Camera/Anchor/Panel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/Mix/MixRecipeBookInfo", "UI Root (2D)/Camera/Anchor/Panel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "UI Root (2D)/Camera/Anchor/Panel"),
		}),
		new CUIPartsData("CUIMixQualityUp", new CUIPartsData.SPrefabData[] {
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/Common/MainHeader", "UI Root (2D)/Camera/Anchor/Panel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/Mix/MixQualityUpInfo", "UI Root (2D)/Camera/Anchor/Panel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "UI Root (2D)/Camera/Anchor/Panel"),
		}),
		new CUIPartsData("CUIMixResult", new CUIPartsData.SPrefabData[] {
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/Mix/MixResultInfo", "UI Root (2D)/Camera/Anchor/Panel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "UI Root (2D)/Camera/Anchor/Panel"),
		}),
		new CUIPartsData("CUIQuestCommand", new CUIPartsData.SPrefabData[] {
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/ListRootV_Panel", "UI Root (2D)/Camera/Anchor/Panel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "Quest/UI/SelectMain", "UI Root (2D)/Camera/Anchor/Panel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "Quest/UI/SelectMenu", "UI Root (2D)/Camera/Anchor/Panel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "Quest/UI/ConfirmCondition", "UI Root (2D)/Camera/Anchor/Panel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "Quest/UI/ConfirmPlayer", "UI Root (2D)/Camera/Anchor/Panel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "Quest/UI/ConfirmMonster", "UI Root (2D)/Camera/Anchor/Panel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "Quest/UI/ConfirmPanel", "UI Root (2D)/Camera/Anchor/Panel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "Quest/UI/ConfirmSkillCard", "UI Root (2D)/Camera/Anchor/Panel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "Quest/UI/ConfirmItemCard", "UI Root (2D)/Camera/Anchor/Panel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "Quest/UI/SelectTab", "UI Root (2D)/Camera/Anchor/Panel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "Quest/UI/SelectMember", "UI Root (2D)/Camera/Anchor/Panel"),
		}),
		new CUIPartsData("CUIMMQuestSelectAssist", new CUIPartsData.SPrefabData[] {
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/ListRootV_Panel", "UI Root (2D)/Camera/Anchor/Panel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/Quest/SelectAssist", "../"),
		}),
		new CUIPartsData("CUIMMQuestStartConfirm", new CUIPartsData.SPrefabData[] {
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/ListRootH_Panel", "UI Root (2D)/Camera/Anchor/Panel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/Quest/StartConfirm", "../"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "../StartConfirm(Clone)"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/Quest/StartConfirmParty", "../DragPanel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/Quest/StartConfirmParty", "../DragPanel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/Quest/StartConfirmParty", "../DragPanel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/Quest/StartConfirmParty", "../DragPanel")
		}),
		null,
		new CUIPartsData("CUIEvent", new CUIPartsData.SPrefabData[] {
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "UI Root (2D)/Camera/Anchor/Panel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/Event/MonologueUI", "UI Root (2D)/Camera/Anchor/Panel"),
		}),
		new CUIPartsData("CUIMMQuestSelectArea", new CUIPartsData.SPrefabData[] {
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/SelectArea", "UI Root (2D)/Camera/Anchor/Panel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "../"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "../"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "../"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "../"),
		}),
		new CUIPartsData("CUILoginBonus", new CUIPartsData.SPrefabData[] {
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/Common/MainHeader", "UI Root (2D)/Camera/Anchor/Panel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/Common/LoginBonus", "UI Root (2D)/Camera/Anchor/Panel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/Common/LoginBonusDialog", "UI Root (2D)/Camera/Anchor/Panel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/Common/WebViewNews", "UI Root (2D)/Camera/Anchor/Panel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "UI Root (2D)/Camera/Anchor/Panel"),
		}),
		new CUIPartsData("CUIDeliverRequest", new CUIPartsData.SPrefabData[] {
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/DeliverMain", "UI Root (2D)/Camera/Anchor/Panel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "../"),
		}),
		new CUIPartsData("CUIDeliverSelect", new CUIPartsData.SPrefabData[] {
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/ListRootV_Panel", "UI Root (2D)/Camera/Anchor/Panel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/DeliverMain", "UI Root (2D)/Camera/Anchor/Panel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/DeliverList", "UI Root (2D)/Camera/Anchor/Panel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/Common/Button", "../"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/Common/Button", "../"),
		}),
		new CUIPartsData("CUIMMMain", new CUIPartsData.SPrefabData[] {
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/ListRootH_Panel", "UI Root (2D)/Camera/Anchor/Panel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/Main/MMMain", "UI Root (2D)/Camera/Anchor/Panel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "UI Root (2D)/Camera/Anchor/Panel/MMMain(Clone)"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "UI Root (2D)/Camera/Anchor/Panel/MMMain(Clone)"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "UI Root (2D)/Camera/Anchor/Panel/MMMain(Clone)"),
		}),
		new CUIPartsData("CUIMMPartySelectParty", new CUIPartsData.SPrefabData[] {
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/ListRootH_Panel", "UI Root (2D)/Camera/Anchor/Panel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/Party/SelectParty", "UI Root (2D)/Camera/Anchor/Panel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/Party/SelectPartyParts", "../DragPanel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/Party/SelectPartyParts", "../DragPanel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/Party/SelectPartyParts", "../DragPanel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/Party/SelectPartyParts", "../DragPanel"),
		}),
		new CUIPartsData("CUIMMPartySelectCharacter", new CUIPartsData.SPrefabData[] {
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/ListRootV_Panel", "UI Root (2D)/Camera/Anchor/Panel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/Common/SelectList", "UI Root (2D)/Camera/Anchor/Panel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/Party/SelectCharacter", "UI Root (2D)/Camera/Anchor/Panel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "UI Root (2D)/Camera/Anchor/Panel/SelectCharacter(Clone)"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/Common/ListElement", "UI Root (2D)/Camera/Anchor/Panel/SelectCharacter(Clone)"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/Common/ListElement", "UI Root (2D)/Camera/Anchor/Panel/SelectCharacter(Clone)"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/Common/ListElement", "UI Root (2D)/Camera/Anchor/Panel/SelectCharacter(Clone)"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/Common/ListElement", "UI Root (2D)/Camera/Anchor/Panel/SelectCharacter(Clone)"),
		}),
		new CUIPartsData("CUIMMPartySelectEquipment", new CUIPartsData.SPrefabData[] {
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/ListRoot_Page", "UI Root (2D)/Camera/Anchor/Panel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/Common/SelectList", "UI Root (2D)/Camera/Anchor/Panel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/Party/SelectEquipment", "UI Root (2D)/Camera/Anchor/Panel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "UI Root (2D)/Camera/Anchor/Panel/SelectEquipment(Clone)"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/Mix/MixHelpProperty", "UI Root (2D)/Camera/Anchor/Panel"),
		}),
		new CUIPartsData("CUIMMGacha", new CUIPartsData.SPrefabData[] {
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/ListRootV_Panel", "UI Root (2D)/Camera/Anchor/Panel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "../"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "../"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "../"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "../"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "../"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "../"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "../"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "../"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "../"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "../"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "../"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "../"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "../"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "../"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "../"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "../"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "../"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "../"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "../"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "../"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "../"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "../"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "../"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "../"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "../"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "../"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "../"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "../"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "../"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "../"),
		}),
		new CUIPartsData("CUIMMGachaDetail", new CUIPartsData.SPrefabData[] {
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/System/SystemWebViewBase", "UI Root (2D)/Camera/Anchor/Panel"),
		}),
		new CUIPartsData("CUIMMSystemMain", new CUIPartsData.SPrefabData[] {
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/ListRootV_Panel", "UI Root (2D)/Camera/Anchor/Panel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/Common/MainHeader", "UI Root (2D)/Camera/Anchor/Panel"),
		}),
		new CUIPartsData("CUIMMShop", new CUIPartsData.SPrefabData[] {
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/ListRootV_Panel", "UI Root (2D)/Camera/Anchor/Panel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/Shop/LimitedPackLeftTime", "UI Root (2D)/Camera/Anchor/Panel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/Shop/LimitedPackLeftTime", "UI Root (2D)/Camera/Anchor/Panel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/Shop/ShopNoahPassBanner", "UI Root (2D)/Camera/Anchor/Panel"),
		}),
		new CUIPartsData("CUIMMShopPurchaseGem", new CUIPartsData.SPrefabData[] {
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/ListRootV_Panel", "UI Root (2D)/Camera/Anchor/Panel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/Shop/ShopPurchaseGemWindow", "UI Root (2D)/Camera/Anchor/Panel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "UI Root (2D)/Camera/Anchor/Panel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "UI Root (2D)/Camera/Anchor/Panel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/Common/MainHeader", "UI Root (2D)/Camera/Anchor/Panel"),
		}),
		new CUIPartsData("CUIMMGachaResult", new CUIPartsData.SPrefabData[] {
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/Gacha/ResultWindow", "UI Root (2D)/Camera/Anchor/Panel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "UI Root (2D)/Camera/Anchor/Panel"),
		}),
		new CUIPartsData("CUIMMQuestDetails", new CUIPartsData.SPrefabData[] {
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/Quest/QuestDetails", "UI Root (2D)/Camera/Anchor/Panel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "../"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "../"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/Quest/AdjustQuestLevel", "../"),
		}),
		new CUIPartsData("CUIMMEditTownMain", new CUIPartsData.SPrefabData[] {
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/Edit/TownMain", "UI Root (2D)/Camera/Anchor/Panel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "../"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "../"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "../"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/Edit/SubjugateRequestInfo", "../"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "../SubjugateRequestInfo(Clone)"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "../SubjugateRequestInfo(Clone)"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "../SubjugateRequestInfo(Clone)"),
		}),
		new CUIPartsData("CUIMMPostQuest", new CUIPartsData.SPrefabData[] {
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/PostQuest/PostQuest", "UI Root (2D)/Camera/Anchor/Panel"),
		}),
		new CUIPartsData("CUIScreenKeyboardInput", new CUIPartsData.SPrefabData[] {
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/Common/ScreenKeyboardInput", "UI Root (2D)/Camera/Anchor/Panel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "../"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "../"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "../"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "../"),
		}),
		new CUIPartsData("CUIInterceptRequest", new CUIPartsData.SPrefabData[] {
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/Edit/InterceptMain", "UI Root (2D)/Camera/Anchor/Panel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "../"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "../"),
		}),
		new CUIPartsData("CUIChallengeList", new CUIPartsData.SPrefabData[] {
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/ListRootV_Panel", "UI Root (2D)/Camera/Anchor/Panel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/Edit/ChallengeList", "../"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "../"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "../"),
		}),
		new CUIPartsData("CUIDeliverResult", new CUIPartsData.SPrefabData[] {
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/Edit/DeliverResult", "UI Root (2D)/Camera/Anchor/Panel"),
		}),
		new CUIPartsData("CUIMMQuestOpenArea", new CUIPartsData.SPrefabData[] {
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/Quest/OpenArea", "UI Root (2D)/Camera/Anchor/Panel"),
		}),
		new CUIPartsData("CUIMMQuestBonusDetails", new CUIPartsData.SPrefabData[] {
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/Quest/BonusDetails", "UI Root (2D)/Camera/Anchor/Panel"),
		}),
		new CUIPartsData("CUIMMPresent", new CUIPartsData.SPrefabData[] {
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/ListRootV_Panel", "UI Root (2D)/Camera/Anchor/Panel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/Common/MainHeader", "UI Root (2D)/Camera/Anchor/Panel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/Present/PresentInfo", "UI Root (2D)/Camera/Anchor/Panel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "UI Root (2D)/Camera/Anchor/Panel"),
		}),
		new CUIPartsData("CUIBirthdayInput", new CUIPartsData.SPrefabData[] {
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/Common/BirthdayInput", "UI Root (2D)/Camera/Anchor/Panel"),
		}),
		new CUIPartsData("CUIFriendApplication", new CUIPartsData.SPrefabData[] {
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/FriendApplication", "UI Root (2D)/Camera/Anchor/Panel"),
		}),
		new CUIPartsData("CUIMMFriendMain", new CUIPartsData.SPrefabData[] {
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/Friend/FriendMenuOct", "UI Root (2D)/Camera/Anchor/Panel"),
		}),
		new CUIPartsData("CUIMMFriendList", new CUIPartsData.SPrefabData[] {
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/ListRootV_Panel", "UI Root (2D)/Camera/Anchor/Panel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/Friend/FriendListInfo", "UI Root (2D)/Camera/Anchor/Panel"),
		}),
		new CUIPartsData("CUIMMFriendSearch", new CUIPartsData.SPrefabData[] {
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/Friend/FriendSearch", "UI Root (2D)/Camera/Anchor/Panel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/FriendApplication", "UI Root (2D)/Camera/Anchor/Panel"),
		}),
		new CUIPartsData("CUIMMFriendInfo", new CUIPartsData.SPrefabData[] {
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/ListRootH_Panel", "UI Root (2D)/Camera/Anchor/Panel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/Friend/FriendInfoOct", "UI Root (2D)/Camera/Anchor/Panel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/Friend/SelectFriendChara", "UI Root (2D)/Camera/Anchor/Panel"),
		}),
		new CUIPartsData("CUIMMSystemWebView", new CUIPartsData.SPrefabData[] {
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/Common/MainHeader", "UI Root (2D)/Camera/Anchor/Panel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/System/SystemWebView", "UI Root (2D)/Camera/Anchor/Panel"),
		}),
		new CUIPartsData("CUIMMSystemWebViewCommon", new CUIPartsData.SPrefabData[] {
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/Common/MainHeader", "UI Root (2D)/Camera/Anchor/Panel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/System/SystemWebViewBase", "UI Root (2D)/Camera/Anchor/Panel"),
		}),
		new CUIPartsData("CUIMMSystemSerialCode", new CUIPartsData.SPrefabData[] {
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/Common/MainHeader", "UI Root (2D)/Camera/Anchor/Panel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/System/SystemSerialCode", "UI Root (2D)/Camera/Anchor/Panel"),
		}),
		new CUIPartsData("CUIMMSystemOption", new CUIPartsData.SPrefabData[] {
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/Common/MainHeader", "UI Root (2D)/Camera/Anchor/Panel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/System/SystemOption", "UI Root (2D)/Camera/Anchor/Panel"),
		}),
		new CUIPartsData("CUIUserPolicyNotification", new CUIPartsData.SPrefabData[] {
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "Title/UserPolicyNotification", "UI Root (2D)/Camera/Anchor/Panel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "../"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "../"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "../"),
		}),
		new CUIPartsData("CUIUserPolicyAgreeOrDisagree", new CUIPartsData.SPrefabData[] {
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "Title/UserPolicyAgreeOrDisagree", "UI Root (2D)/Camera/Anchor/Panel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "../"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "../"),
		}),
		new CUIPartsData("CUICompanionshipList", new CUIPartsData.SPrefabData[] {
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/ListRootV_Panel", "UI Root (2D)/Camera/Anchor/Panel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/Edit/CompanionshipListTop", "../"),
		}),
		new CUIPartsData("CUIGalleryList", new CUIPartsData.SPrefabData[] {
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/Edit/GalleryList", "UI Root (2D)/Camera/Anchor/Panel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "../"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "../"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "../"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "../"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "../"),
		}),
		new CUIPartsData("CUIEventGalleryList", new CUIPartsData.SPrefabData[] {
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/ListRootV_Panel", "UI Root (2D)/Camera/Anchor/Panel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/Common/MainHeader", "UI Root (2D)/Camera/Anchor/Panel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/Event/EventGallerySelect", "UI Root (2D)/Camera/Anchor/Panel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/Event/EventStillGallery", "UI Root (2D)/Camera/Anchor/Panel"),
		}),
		new CUIPartsData("CUIMMSystemHelp", new CUIPartsData.SPrefabData[] {
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/Common/MainHeader", "UI Root (2D)/Camera/Anchor/Panel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/System/SystemHelp", "UI Root (2D)/Camera/Anchor/Panel"),
		}),
		new CUIPartsData("CUIEventGalleryMenuList", new CUIPartsData.SPrefabData[] {
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/ListRootV_Panel", "UI Root (2D)/Camera/Anchor/Panel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/Common/MainHeader", "UI Root (2D)/Camera/Anchor/Panel"),
		}),
		new CUIPartsData("CUIItemGalleryList", new CUIPartsData.SPrefabData[] {
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/ListRootV_Panel", "UI Root (2D)/Camera/Anchor/Panel"),
		}),
		new CUIPartsData("CUIItemGalleryPage", new CUIPartsData.SPrefabData[] {
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/ListRoot_Page", "UI Root (2D)/Camera/Anchor/Panel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/Gallery/GalleryBack", "UI Root (2D)/Camera/Anchor/Panel"),
		}),
		new CUIPartsData("CUISelectSkill", new CUIPartsData.SPrefabData[] {
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/ListRootV_Panel", "UI Root (2D)/Camera/Anchor/Panel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/Common/MainHeader", "UI Root (2D)/Camera/Anchor/Panel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/Gallery/GalleryBack", "UI Root (2D)/Camera/Anchor/Panel"),
		}),
		new CUIPartsData("CUISelectCostume", new CUIPartsData.SPrefabData[] {
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/ListRootV_Panel", "UI Root (2D)/Camera/Anchor/Panel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/Common/MainHeader", "UI Root (2D)/Camera/Anchor/Panel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/Gallery/GalleryBack", "UI Root (2D)/Camera/Anchor/Panel"),
		}),
		new CUIPartsData("CUICampaignList", new CUIPartsData.SPrefabData[] {
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/ListRootV_Panel", "UI Root (2D)/Camera/Anchor/Panel"),
		}),
		new CUIPartsData("CUIDressUpModel", new CUIPartsData.SPrefabData[] {
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/Gallery/DressUpModel", "UI Root (2D)/Camera/Anchor/Panel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/Common/MainHeader", "UI Root (2D)/Camera/Anchor/Panel"),
		}),
		new CUIPartsData("CUITitle", new CUIPartsData.SPrefabData[] {
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "UI Root (2D)/Camera/Anchor/Panel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/Common/MainHeader", "UI Root (2D)/Camera/Anchor/Panel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/Common/WebViewNews", "UI Root (2D)/Camera/Anchor/Panel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "UI Root (2D)/Camera/Anchor/Panel"),
		}),
		new CUIPartsData("CUIMMEditEventRequestList", new CUIPartsData.SPrefabData[] {
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/ListRootV_Panel", "UI Root (2D)/Camera/Anchor/Panel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/Edit/EventRequestList", "../"),
		}),
		new CUIPartsData("CUITitleBanner", new CUIPartsData.SPrefabData[] {
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/ListRootH_Panel", "UI Root (2D)/Camera/Anchor/Panel"),
		}),
		new CUIPartsData("CUIMMQuestShortcutList", new CUIPartsData.SPrefabData[] {
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/ListRootV_Panel", "UI Root (2D)/Camera/Anchor/Panel"),
		}),
		new CUIPartsData("CUIMMQuestHistoryList", new CUIPartsData.SPrefabData[] {
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/ListRootV_Panel", "UI Root (2D)/Camera/Anchor/Panel"),
		}),
		new CUIPartsData("CUIMMQuestEpisodeList", new CUIPartsData.SPrefabData[] {
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/ListRootV_Panel", "UI Root (2D)/Camera/Anchor/Panel"),
		}),
		new CUIPartsData("CUITifanaItemList", new CUIPartsData.SPrefabData[] {
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/ListRootV_Panel", "UI Root (2D)/Camera/Anchor/Panel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/TifanaStore/StoreMessageWindow", "UI Root (2D)/Camera/Anchor/Panel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/Common/MainHeader", "UI Root (2D)/Camera/Anchor/Panel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/TifanaStore/StoreListBase", "UI Root (2D)/Camera/Anchor/Panel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "UI Root (2D)/Camera/Anchor/Panel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "UI Root (2D)/Camera/Anchor/Panel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "UI Root (2D)/Camera/Anchor/Panel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "UI Root (2D)/Camera/Anchor/Panel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "UI Root (2D)/Camera/Anchor/Panel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "UI Root (2D)/Camera/Anchor/Panel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "UI Root (2D)/Camera/Anchor/Panel"),
		}),
		new CUIPartsData("CUIMMShopPurchasePack", new CUIPartsData.SPrefabData[] {
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/Shop/ShopPurchasePackWindow", "UI Root (2D)/Camera/Anchor/Panel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/Shop/LimitedPackLeftTime", "UI Root (2D)/Camera/Anchor/Panel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "UI Root (2D)/Camera/Anchor/Panel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "UI Root (2D)/Camera/Anchor/Panel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/Common/MainHeader", "UI Root (2D)/Camera/Anchor/Panel"),
		}),
		new CUIPartsData("CUICollaborationList", new CUIPartsData.SPrefabData[] {
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/ListRootV_Panel", "UI Root (2D)/Camera/Anchor/Panel"),
		}),
		new CUIPartsData("CUICollaborationSerialCodeList", new CUIPartsData.SPrefabData[] {
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/ListRootV_Panel", "UI Root (2D)/Camera/Anchor/Panel"),
		}),
		new CUIPartsData("CUIMMQuestCampaignEpisodeList", new CUIPartsData.SPrefabData[] {
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/ListRootV_Panel", "UI Root (2D)/Camera/Anchor/Panel"),
		}),
		new CUIPartsData("CUIMMPostQuestSubjugatePoint", new CUIPartsData.SPrefabData[] {
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/PostQuest/SubjugatePoint", "UI Root (2D)/Camera/Anchor/Panel"),
		}),
		new CUIPartsData("CUIMMPostQuestLevelupQuestPoint", new CUIPartsData.SPrefabData[] {
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/PostQuest/LevelupQuestPoint", "UI Root (2D)/Camera/Anchor/Panel"),
		}),
		new CUIPartsData("CUIMMEditSubjugateRequestList", new CUIPartsData.SPrefabData[] {
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/ListRootV_Panel", "UI Root (2D)/Camera/Anchor/Panel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/Edit/SubjugateRequestInfo", "../"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/Edit/SubjugateRequestList", "../"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "../SubjugateRequestInfo(Clone)"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "../SubjugateRequestInfo(Clone)"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "../SubjugateRequestInfo(Clone)"),
		}),
		new CUIPartsData("CUIMMEditSubjugateRequestBonusList", new CUIPartsData.SPrefabData[] {
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/ListRootV_Panel", "UI Root (2D)/Camera/Anchor/Panel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/Edit/SubjugateRequestInfo", "../"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "../SubjugateRequestInfo(Clone)"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "../SubjugateRequestInfo(Clone)"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "../SubjugateRequestInfo(Clone)"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/Edit/BonusList", "../"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "../"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "../"),
		}),
		new CUIPartsData("CUIMMEditSubjugateRequestMonsterInfoList", new CUIPartsData.SPrefabData[] {
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/ListRootV_Panel", "UI Root (2D)/Camera/Anchor/Panel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/Edit/MonsterInfoList", "../"),
		}),
		new CUIPartsData("CUIMMEditSubjugateRequestRanking", new CUIPartsData.SPrefabData[] {
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/ListRootV_Panel", "UI Root (2D)/Camera/Anchor/Panel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/Edit/SubjugateRequestInfo", "../"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "../SubjugateRequestInfo(Clone)"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "../SubjugateRequestInfo(Clone)"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "../SubjugateRequestInfo(Clone)"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/Edit/RankingList", "../"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "../"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "../"),
		}),
		new CUIPartsData("CUIMMFriendRanking", new CUIPartsData.SPrefabData[] {
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/ListRootV_Panel", "UI Root (2D)/Camera/Anchor/Panel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/Friend/FriendRankInfo", "UI Root (2D)/Camera/Anchor/Panel"),
		}),
		new CUIPartsData("CUIMMFriendEquipInfo", new CUIPartsData.SPrefabData[] {
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/Friend/FriendEquipInformation", "UI Root (2D)/Camera/Anchor/Panel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/Common/MainHeader", "UI Root (2D)/Camera/Anchor/Panel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/Mix/MixHelpProperty", "UI Root (2D)/Camera/Anchor/Panel"),
		}),
		new CUIPartsData("CUIMMEditSubjugateRequestResult", new CUIPartsData.SPrefabData[] {
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/Edit/SubjugateRequestInfo", "UI Root (2D)/Camera/Anchor/Panel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "../"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "../"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "../"),
		}),
		new CUIPartsData("CUIMMEditSubjugateRequestHistory", new CUIPartsData.SPrefabData[] {
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/ListRootV_Panel", "UI Root (2D)/Camera/Anchor/Panel"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/Gallery/GalleryBack", "../"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/Edit/SubjugateRequestInfo", "../"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "../SubjugateRequestInfo(Clone)"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "../SubjugateRequestInfo(Clone)"),
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/MenuButton", "../SubjugateRequestInfo(Clone)"),
		}),
		new CUIPartsData("CUIMMInfoSceneBtn", new CUIPartsData.SPrefabData[] {
			new CUIPartsData.SPrefabData(CUIPartsData.PREFAB_TYPE.RESOURCE, "UI/MainMenu/System/SystemWebViewBase", "UI Root (2D)/Camera/Anchor/Panel"),
		}),
	};
	
	// ユーザーから呼ばれてUI部品のOnClickに渡した時に呼ばれる関数
	private System.Action<int>[] onClickFunc = new System.Action<int>[NUM_UI_PARTS_ID];
	
	// ScrollCameraの位置
	private const int SCROLL_CAM_POS_INTERVAL = -2000;
	/// <summary>
	/// Ten slots means at most ten parts hold a scroll-camera offset at once. Slot i sits at
	/// SCROLL_CAM_POS_INTERVAL * (1 + i) on both x and y, which runs from -2000 for slot 0 down to
	/// -20000 for slot 9. No slot sits at the origin.
	/// </summary>
	private const int NUM_SCROLL_CAM_POS = 10;
	/// <summary>
	/// Owner table for GetScrollCameraPos, where a null entry means the slot is free. A slot is
	/// cleared when DestroyUIParts receives its owner. It is also cleared lazily when
	/// GetScrollCameraPos finds that the owner's uiParts compares equal to null.
	/// </summary>
	private CUIParts[] scrollCamPos = new CUIParts[NUM_SCROLL_CAM_POS];
	
	//
	// メンバー関数
	//
	// コンストラクタ
	public CUIManager() {
		// Arrays created by the field initialisers already hold null. These loops restate that
		// starting state: no click handler registered for any id.
		for ( int i=0 ; i<NUM_UI_PARTS_ID ; i++ ) {
			onClickFunc[i] = null;
		}
		// Every scroll-camera slot starts free, so the first part that asks gets slot 0 at (-2000,
		// -2000, 0).
		for ( int i=0 ; i<NUM_SCROLL_CAM_POS ; i++ ) {
			scrollCamPos[i] = null;
		}
	}
	
	// UI部品の作成
	public CUIParts CreateUIParts( UI_PARTS_ID partsId ) {
		// Only the upper bound is asserted, so ids of NUM or above are flagged by Global.Assert. A
		// negative value cast to the enum is not checked and goes straight to the array index.
		// Null slots (5 to 26, 42 to 50 and 64) have no definition to call, so those ids must not
		// be passed.
		Global.Assert(partsId < UI_PARTS_ID.NUM);
		// The table entry does the building. This method only wires the result into the click and
		// id bookkeeping below.
		CUIParts parts = partsData[(int)partsId].CreateUIParts();
		Global.Assert(parts != null);
		// If Global.Assert lets execution continue, a failed build returns null without
		// registering anything, so callers must check the result.
		if(parts == null) {
			return null;
		}
		// Delegateに登録して渡す
		if(onClickFunc[(int)partsId] == null) {
			// Registration is per id, not per instance. Building the same id twice leaves both
			// parts' OnClickInternal in one multicast delegate, and CallOnClick for that id calls
			// each of them.
			onClickFunc[(int)partsId] = parts.OnClickInternal;
		} else {
			// In C#, += on a delegate field that is null yields just the added handler, so this
			// branch and the one above end with the same result for the first part.
			onClickFunc[(int)partsId] += parts.OnClickInternal;
		}
		// Set after registration. DestroyUIParts uses this value to find the delegate slot to
		// unhook from, and FindPartsId returns it, so it must equal the index the handler was
		// added under.
		parts.uiPartsId = partsId;
		return parts;
	}
	
	// UI部品の破棄
	public void DestroyUIParts( CUIParts parts ) {
		// Delegateから削除
		if(onClickFunc[(int)parts.uiPartsId] != null) {
			// -= removes the last entry that matches this part's OnClickInternal by target and
			// method, so other parts sharing the id stay registered. If CallOnClick already pruned
			// the part, or ResetOnClick dropped it, nothing matches and the delegate is left as it
			// is. parts must not be null, since its uiPartsId is read first.
			onClickFunc[(int)parts.uiPartsId] -= parts.OnClickInternal;
		}
		
		// ScrollCam解放
		for ( int i=0 ; i<NUM_SCROLL_CAM_POS ; i++ ) {
			// Every slot is checked instead of stopping at the first match, and any slot this part
			// holds is freed. The freed offset then goes to the next caller of GetScrollCameraPos
			// that has no slot.
			if(scrollCamPos[i] == parts) {
				scrollCamPos[i] = null;
			}
		}
		
		// OnClick呼び出し回数制限のリセット
		CTutorialCountOperator tco = new CTutorialCountOperator();
		// A fresh CTutorialCountOperator is created only to call ResetOnClickFuncs. This reset
		// runs on every destroy, whatever id the part had, and before the part's own teardown in
		// DestroyUIPartsInternal.
		tco.ResetOnClickFuncs();
		
		// 削除処理
		parts.DestroyUIPartsInternal();
	}
	
	/// <summary>
	/// The id of the live part whose objects hold the given one (NUM when none does).
	/// </summary>
	public UI_PARTS_ID FindPartsId( GameObject go ) {
		// Walks from the given object up through its parents, so the nearest object that some
		// registered part lists decides the result. For a button two levels below a part's root,
		// the button and its parent are tried first and the root matches on the third pass. go
		// must not be null.
		for( Transform t = go.transform; t != null; t = t.parent ) {
			// At each level, every id's invocation list is scanned. The cost therefore grows with
			// tree depth times the number of registered handlers times each part's list size.
			foreach( System.Action<int> func in onClickFunc ) {
				// Ids with no handlers, including those whose slot in partsData is null, are
				// skipped.
				if( func == null ) continue;
				// Only parts still in onClickFunc can match. Parts unhooked by DestroyUIParts,
				// pruned in CallOnClick or replaced through ResetOnClick are not seen here, even
				// if their objects still exist.
				foreach( System.Delegate d in func.GetInvocationList() ) {
					// Handlers whose target is not a CUIParts, such as a delegate stored through
					// ResetOnClick, give null here and are skipped.
					CUIParts parts = d.Target as CUIParts;
					// If two registered parts list the same object, the one met first wins: ids
					// are checked in ascending order, and within an id parts are checked in
					// subscription order.
					if( parts != null && parts.uiPartsList.Contains( t.gameObject ) ) return parts.uiPartsId;
				}
			}
		}
		return UI_PARTS_ID.NUM;
	}

	// OnClick呼び出し
	public void CallOnClick( UI_PARTS_ID partsId, int userId ) {
		// While CFade reports a fade, the click is dropped entirely. No handler runs, nothing is
		// pruned and touch is left as it was.
		if(CFade.Instance.IsFade()) {
			// フェードしてるとこは呼ばない
			return;
		}

		// partsId is used as an array index with no range check. An id with no handlers returns
		// here without reaching UICamera.DisableTouchAll, so touch is disabled only for ids that
		// had a delegate at this point.
		if(onClickFunc[(int)partsId] != null) {
			// 消えてる部品の関数登録を解除
			foreach (var func in onClickFunc[(int)partsId].GetInvocationList()) {
				// GetInvocationList returns a separate array, so removing handlers from
				// onClickFunc inside this loop does not disturb the iteration.
				CUIParts parts = func.Target as CUIParts;
				// A part counts as gone when it once had objects (uiPartsList is not empty) but
				// uiParts now compares equal to null. Parts with an empty uiPartsList are kept,
				// because nothing shows they were removed.
				if(parts != null && parts.uiPartsList.Count > 0 && parts.uiParts == null) {
					// Gone parts are unhooked before any handler runs, so a click never reaches a
					// part whose objects have disappeared. These parts also drop out of
					// FindPartsId.
					onClickFunc[(int)partsId] -= parts.OnClickInternal;
				}
			}
			// Pruning can remove every handler and leave the slot null, so it is checked again
			// before invoking.
			if(onClickFunc[(int)partsId] != null) {
				// Every remaining handler for the id gets the same userId, in subscription order,
				// whichever instance of that id the click came from. Touch is disabled through
				// UICamera afterwards, even if pruning left no handler to call.
				onClickFunc[(int)partsId]( userId );
			}
			
			// クリックつぶし
			UICamera.DisableTouchAll();
		}
	}
	
	// UI部品のScrollCamera位置の取得
	public Vector3 GetScrollCameraPos( CUIParts parts ) {
		// 割り当てられてるか探す
		for ( int i=0 ; i<NUM_SCROLL_CAM_POS ; i++ ) {
			// A part that already owns a slot gets the same offset on every call; for example, the
			// owner of slot 2 always gets (-6000, -6000, 0). A null argument matches the first
			// free slot here and gets its offset without claiming the slot.
			if(scrollCamPos[i] == parts) {
				// The product is computed as an int and then stored as a float. With ten slots it
				// stays between -2000 and -20000, so no overflow is possible.
				float pos = SCROLL_CAM_POS_INTERVAL*(1+i);
				return new Vector3(pos, pos, 0.0f);
			}
		}
		// ガベージチェック
		for ( int i=0 ; i<NUM_SCROLL_CAM_POS ; i++ ) {
			// Before a new slot is assigned, slots whose owner's uiParts compares equal to null
			// are freed. This way, parts that were removed without DestroyUIParts do not hold
			// slots forever. The sweep runs only when the caller holds no slot yet.
			if(scrollCamPos[i] != null && scrollCamPos[i].uiParts == null) {
				scrollCamPos[i] = null;
			}
		}
		// 空いてる場所に割り当て
		for ( int i=0 ; i<NUM_SCROLL_CAM_POS ; i++ ) {
			// The lowest free index wins. If slots 0 and 1 are taken and slot 2 is free, the
			// caller claims slot 2 and gets (-6000, -6000, 0).
			if(scrollCamPos[i] == null) {
				scrollCamPos[i] = parts;
				float pos = SCROLL_CAM_POS_INTERVAL*(1+i);
				return new Vector3(pos, pos, 0.0f);
			}
		}
		// Reached only when all ten slots belong to parts whose uiParts still exists. The assert
		// flags this case, and the caller gets Vector3.zero, an offset that no slot uses.
		Global.Assert(false);
		return Vector3.zero;
	}
	
	
	// ================================================================================
	public System.Action<int> GetOnClick(int partsId) {
		// Returns the multicast delegate currently stored for the id, or null when none is
		// registered. partsId is a plain int index with no range check, so values outside 0 to 134
		// throw an IndexOutOfRangeException.
		return onClickFunc[partsId];
	}
	
	/// <summary>
	/// Replaces the whole delegate for the id and drops every part registered there; passing null
	/// clears the slot. A value taken earlier from GetOnClick can be passed back to restore that
	/// set. Handlers dropped this way are no longer called by CallOnClick or found by FindPartsId,
	/// and DestroyUIParts then finds nothing to remove for them.
	/// </summary>
	public void ResetOnClick(int partsId, System.Action<int> onClick) {
		onClickFunc[partsId] = onClick;
		return;
	}
	
}
