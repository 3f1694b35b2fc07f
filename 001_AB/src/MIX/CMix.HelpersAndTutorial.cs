/*
 * Serves CMix's mixing screen with helpers for item and recipe lookups, item-class tests,
 * equipment checks, mix completion times, NGUI widget updates under named child objects, and a
 * tutorial state machine. The item helpers read through CGameData on every call and keep no state
 * of their own. A container ID of ulong.MaxValue marks an empty slot: the equipment and basket
 * checks reject it, and RemoveEquip writes it to clear a slot. The tutorial code shares
 * m_bTutorial, m_TutorialType and m_TutorialStep. StartTutorial sets them, NextStepTutorial moves
 * one enum step at a time, and the click handlers advance only when the event ID fits the current
 * step.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;

namespace MIX
{
public partial class CMix : MonoBehaviour
{
	// 選択レシピからアイテムを取得する
	public static CFixedItemData GetItemDataFromRecipeID(int recipeID)
	{

		// レシピを取得
		CFixedRecipeData recipeData = CGameData.GetFixedRecipeData(recipeID);

		// レシピからIDを取得
		int idItem = recipeData.itemID;

		// アイテム情報を取得
		CFixedItemData itemData = GetItemData(idItem);
		return itemData;
	}

	public static bool IsLvMax(ulong containerID)
	{
		return CGameData.IsItemMaxLevel(containerID);
	}

	public static bool IsEquip()
	{
		// Tests the item of the current mix selection, taking GetItemID's value truncated to
		// ushort.
		return IsEquipItem((ushort)GetItemID());
	}

	public static bool IsEquip(ulong containerID)
	{
		ushort itemID = CGameData.GetContainerData(containerID).GetItemID();

		return IsEquipItem(itemID);
	}

	/// <summary>
	/// Equipment here means a category value from 1 to 3 inclusive, or PARTNER_CHARA.
	/// </summary>
	public static bool IsEquipItem(ushort itemID)
	{
		CFixedItemData fixedItemData = CGameData.GetFixedItemData(itemID);

		// An unknown item ID asserts in debug builds and answers false instead of throwing.
		if (fixedItemData == null)
		{
			Global.Assert(false);
			return false;
		}

		// Since && binds tighter than ||, this reads (1 <= category && category <= 3) || category
		// == PARTNER_CHARA, so category 0 is excluded.
		if (1 <= (int)fixedItemData.category && (int)fixedItemData.category <= 3
			|| fixedItemData.category == CFixedItemData.ITEM_CATEGORY_TAG.PARTNER_CHARA)
		{
			return true;
		}

		return false;
	}

	public static bool IsPartner(ulong containerID)
	{
		ushort itemID = CGameData.GetContainerData(containerID).GetItemID();

		return IsPartnerItem(itemID);
	}

	public static bool IsPartnerItem(ushort itemID)
	{
		CFixedItemData fixedItemData = CGameData.GetFixedItemData(itemID);

		if (fixedItemData == null)
		{
			Global.Assert(false);
			return false;
		}

		if (fixedItemData.category == CFixedItemData.ITEM_CATEGORY_TAG.PARTNER_CHARA)
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// The item's own rank picks the one wildcard ID for that rank, and the result is whether
	/// itemID equals it. For example, a rank-6 item maps to 1442, so this returns true only when
	/// the item is 1442 itself.
	/// </summary>
	public static bool IsPartnerWildCard(ushort itemID)
	{
		CFixedItemData fixedItemData = CGameData.GetFixedItemData(itemID);

		if (fixedItemData == null)
		{
			Global.Assert(false);
			return false;
		}

		ushort itemID_Wildcard = 0;
		// Ranks 5, 6 and 7 share one ID. A rank outside 0 to 7 asserts and leaves the expected ID
		// at 0.
		switch (fixedItemData.rank)
		{
		case 7:
		case 6:
		case 5:
			itemID_Wildcard = 1442;
			break;
		case 4:
			itemID_Wildcard = 1441;
			break;
		case 3:
			itemID_Wildcard = 1440;
			break;
		case 2:
			itemID_Wildcard = 1439;
			break;
		case 1:
			itemID_Wildcard = 1438;
			break;
		case 0:
			itemID_Wildcard = 1437;
			break;
		default:
			Global.Assert(false, "アイテムランクが不正です " + fixedItemData.rank);
			break;
		}

		if (itemID == itemID_Wildcard)
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// Unlike IsPartnerWildCard, the rank comes from baseItemID, and itemID is the candidate
	/// wildcard. Both IDs must resolve to fixed data, or the method asserts and returns false.
	/// </summary>
	public static bool IsPartnerWildCardItem(ushort itemID, ushort baseItemID)
	{
		CFixedItemData fixedItemData = CGameData.GetFixedItemData(itemID);
		CFixedItemData baseFixedItemData = CGameData.GetFixedItemData(baseItemID);

		if (fixedItemData == null || baseFixedItemData == null)
		{
			Global.Assert(false);
			return false;
		}

		ushort itemID_Wildcard = 0;
		switch (baseFixedItemData.rank)
		{
		case 7:
		case 6:
		case 5:
			itemID_Wildcard = 1442;
			break;
		case 4:
			itemID_Wildcard = 1441;
			break;
		case 3:
			itemID_Wildcard = 1440;
			break;
		case 2:
			itemID_Wildcard = 1439;
			break;
		case 1:
			itemID_Wildcard = 1438;
			break;
		case 0:
			itemID_Wildcard = 1437;
			break;
		default:
			Global.Assert(false, "アイテムランクが不正です " + baseFixedItemData.rank);
			break;
		}

		// The base item's rank picks the expected wildcard ID, so the shared ID serves ranks 5 to
		// 7. For example, a rank-4 base matches only the rank-4 wildcard.
		if (itemID == itemID_Wildcard)
		{
			return true;
		}

		return false;
	}

	// 前提条件: CContainerData.SetItem()が呼ばれている
	public static ushort[] GetPartnerPassive(CContainerData containerData)
	{
		// Holds up to five valid property IDs packed from index 0, with zeros filling the unused
		// tail.
		ushort[] arrayProperty = new ushort[5];
		for (int i = 0, max = arrayProperty.Length; i < max; ++i)
		{
			arrayProperty[i] = 0;
		}

		CFixedItemData fixedItemData = CGameData.GetFixedItemData(containerData.GetItemID());
		if (fixedItemData == null)
		{
			Global.Assert(false);
			return arrayProperty;
		}

		int index = 0;
		ushort propertyID = 0;
		// Pass 4 takes the default branch with ID 0, which goes through the same validity check.
		// So only the four equipment properties of the fixed data are real candidates here.
		for (int i = 0, max = 5; i < max; ++i)
		{
			switch (i)
			{
			case 0:
				propertyID = (ushort)fixedItemData.GetEquipmentProperty1();
				break;
			case 1:
				propertyID = (ushort)fixedItemData.GetEquipmentProperty2();
				break;
			case 2:
				propertyID = (ushort)fixedItemData.GetEquipmentProperty3();
				break;
			case 3:
				propertyID = (ushort)fixedItemData.GetEquipmentProperty4();
				break;
			default:
				propertyID = 0;
				break;
			}

			// Invalid IDs are skipped without leaving a gap, so index always counts the slots
			// filled so far.
			if (CGameData.IsPropertyIDValid(propertyID))
			{
				arrayProperty[index] = propertyID;
				++index;
			}
		}

		// Takes container properties from position 0 while i is below 5 minus the current fill
		// count. The bound is recomputed after each accepted ID, which keeps index at 5 or less
		// and every write in range.
		for (int i = 0; i < 5 - index; ++i)
		{
			propertyID = containerData.GetProperty()[i];

			if (CGameData.IsPropertyIDValid(propertyID))
			{
				arrayProperty[index] = propertyID;
				++index;
			}
		}

		return arrayProperty;
	}

	public static bool IsCharacterEquip(ulong containerID)
	{
		// ulong.MaxValue is the empty-slot marker, so it never counts as equipped.
		if (containerID == ulong.MaxValue)
		{
			return false;
		}

		for (int characterIndex = 0, num = CGameData.GetCharacterDataNum(); characterIndex < num; ++characterIndex)
		{
			CCharacterData characterData = CGameData.GetCharacterData(characterIndex);

			// Only characters with the PARTY flag are searched, so an item equipped on any other
			// character reports false.
			if (!characterData.GetFlag(CCharacterData.CHARABASE_FLAG.PARTY))
				continue;

			// Walks every slot enum value from WEAPON up to, but not including, NUM.
			for (CCharacterData.EQUIPMENT parts = CCharacterData.EQUIPMENT.WEAPON; (int)parts < (int)CCharacterData.EQUIPMENT.NUM; parts = (CCharacterData.EQUIPMENT)((int)parts + 1))
			{
				ulong equipCID = characterData.GetEquipmentContainerID(parts);

				if (equipCID == containerID)
				{
					return true;
				}
			}
		}

		return false;
	}

	public static bool RemoveEquip(ulong containerID)
	{
		if (containerID == ulong.MaxValue)
		{
			return false;
		}

		CContainerData containerData = CGameData.GetContainerData(containerID);
		if (containerData == null)
		{
			return false;
		}

		CFixedItemData itemData = CGameData.GetFixedItemData(containerData.GetItemID());

		// IsEquipItem returns false when the fixed data is missing, so itemData is non-null past
		// this point.
		if (!IsEquipItem(containerData.GetItemID()))
		{
			return false;
		}

		for (int characterIndex = 0; characterIndex < CGameData.GetCharacterDataNum(); ++characterIndex)
		{
			// The category picks one slot, and that slot is the same for every character.
			// Categories other than PROTECTOR, ACCESSORY and PARTNER_CHARA fall back to WEAPON.
			CCharacterData.EQUIPMENT parts = CCharacterData.EQUIPMENT.WEAPON;

			if (itemData.category == CFixedItemData.ITEM_CATEGORY_TAG.PROTECTOR)
			{
				parts = CCharacterData.EQUIPMENT.PROTECTOR;
			}
			else if (itemData.category == CFixedItemData.ITEM_CATEGORY_TAG.ACCESSORY)
			{
				parts = CCharacterData.EQUIPMENT.ACCESSORY;
			}
			else if (itemData.category == CFixedItemData.ITEM_CATEGORY_TAG.PARTNER_CHARA)
			{
				parts = CCharacterData.EQUIPMENT.PARTNER_CHARA;
			}

			// Unlike IsCharacterEquip, this scans all characters, not only party members. It stops
			// at the first character holding the container.
			if (CGameData.GetCharacterData(characterIndex).GetEquipmentContainerID()[(int)parts] == containerID)
			{
				// Clears the slot with the empty marker, then saves that character's party
				// equipment, passing the item's character field.
				CGameData.GetCharacterData(characterIndex).GetEquipmentContainerID()[(int)parts] = ulong.MaxValue;	// ダミー
				CGameData.SaveGameData(CGameData.GetCharacterData(characterIndex), CGameData.SAVE_DATA_TYPE.PARTY_EQUIPMENT, itemData.character);
				return true;
			}
		}

		return false;
	}

	public static int GetMaterialNeedNum()
	{
		CFixedRecipeData musclePotRecipeData = GetRecipeData();
		int materialDataNo = GetSelectMaterialDataNo();
		// Total need is the create count times the per-mix count for the selected material slot.
		// For example, creating 3 with a recipe needing 2 gives 6.
		int needNum = CMix.CreateNum * musclePotRecipeData.arrayNumMaterial[materialDataNo];

		return needNum;
	}

	public static bool IsValidRecipeData(CFixedRecipeData recipeData, int materialNo)
	{
		// A material slot counts only when both its ID and its count are positive, and materialNo
		// must be within the arrays.
		if (recipeData.arrayMaterialID[materialNo] <= 0
			|| recipeData.arrayNumMaterial[materialNo] <= 0)
		{
			return false;
		}

		return true;
	}
	// 完成日時を取得する
	public static bool GetCompleteDateTime(int potNo, ref DateTime outDateTime)
	{
		CMixData mixData = CGameData.GetMixData(potNo);
		// Only an OCCUPIED pot has a completion time. Missing data or any other state returns
		// false and leaves outDateTime untouched.
		if (mixData == null || mixData.GetState() != DefsFixEnum.E_FIX_DEFS_MIX_STATE.OCCUPIED)
		{
			return false;
		}

		// 錬成時間(秒) = レシピの時間(分) × 60 × 作成数、釜の種類で短縮
		int recipeTime = CGameData.GetFixedRecipeData(mixData.GetRecipeID()).term * 60;
		// For example, a 30-minute term with a count of 2 gives 1800 × 2 = 3600 seconds, and a
		// TIME_QUARTER pot cuts that to 900.
		recipeTime *= (int)mixData.GetNum();
		switch ((POT_KIND)mixData.GetPotKind())
		{
		// Integer division truncates, and pot kinds other than these two keep the full time.
		case POT_KIND.TIME_HALF:
			recipeTime /= 2;
			break;
		case POT_KIND.TIME_QUARTER:
			recipeTime /= 4;
			break;
		}

		outDateTime = mixData.GetStartDateTime().AddSeconds(recipeTime);
		return true;
	}

	public static bool GetCompleteRemainingTime(int potNo, ref TimeSpan outTimeSpan)
	{
		// The callers of this method expect a running mix, so failing to get a completion time
		// asserts.
		var dummyDateTime = new DateTime();
		if (!GetCompleteDateTime(potNo, ref dummyDateTime))
		{
			Global.Assert(false, "完成日時を取得できませんでした");
			return false;
		}

		// A time already reached also returns false with outTimeSpan unchanged, so false means
		// either no mix or a finished one.
		if (dummyDateTime <= CGameData.GetCurrentTime())
		{
			return false;
		}

		outTimeSpan = dummyDateTime - CGameData.GetCurrentTime();

		return true;
	}

	/// <summary>
	/// Does a linear scan of the basket entries, and the empty marker never matches.
	/// </summary>
	public static bool IsInBasket(ulong containerID)
	{
		if (containerID == ulong.MaxValue)
		{
			return false;
		}

		for (int i = 0; i < CGameData.GetBasketDataNum(); i++)
		{
			if (CGameData.GetBasketData(i).GetContainerID() == containerID)
			{
				return true;
			}
		}

		return false;
	}

	// ランク3以上があるか調べる
	public static bool IsCheckRankS(List<ulong> itemList)
	{
		// Containers or items that don't resolve are skipped. The scan stops at the first item of
		// rank 3 or higher, and an empty list gives false.
		bool bCheck = false;
		foreach (var containerID in itemList)
		{
			CContainerData containerData = CGameData.GetContainerData(containerID);
			if (containerData == null) continue;

			CFixedItemData itemData = CGameData.GetFixedItemData(containerData.GetItemID());
			if (itemData == null) continue;

			if (3 <= itemData.rank)
			{
				bCheck = true;
				break;
			}
		}
		return bCheck;
	}

	public static bool IsCheckPamelaPointMax(List<ulong> itemList)
	{
		// Sums the sale value in points over all containers, counting duplicates each time. The
		// check is true when the held points plus that sum exceed 9,999,999, so 9,999,000 plus
		// 1,500 is true.
		uint numPP = 0;
		for (int i = 0; i < itemList.Count; i++)
		{
			ulong	uiContainer		= itemList[i];
			numPP += GetSalePricePamela(uiContainer);
		}
		return (CGameData.GetPlayerData().GetPamelaPoint() + numPP) > 9999999u;
	}

	/// <summary>
	/// 有効なばんそうコスチュームかを調べる
	/// </summary>
	public static bool IsValidInheritanceCostume(ulong containerID)
	{
		// The target is the item made by the currently selected RecipeID. Both the costume item
		// and the target must be PROTECTOR, and the character on the costume item and on the
		// costume data must each equal the target's character.
		CContainerData containerData = CGameData.GetContainerData(containerID);
		if(!CGameData.IsItemIDValid(containerData.GetItemID())) return false;

		CFixedItemData costumeItemData = CGameData.GetFixedItemData(containerData.GetItemID());
		CFixedItemData currentEquipItemData = CMix.GetItemDataFromRecipeID(RecipeID);
		if(costumeItemData == null || currentEquipItemData == null) return false;

		if(!CGameData.IsCostumeIDValid(containerData.GetCostumeID())) return false;
		CFixedCostumeData costumeData = CGameData.GetFixedCostumeData(containerData.GetCostumeID());

		if(costumeItemData.category != CFixedItemData.ITEM_CATEGORY_TAG.PROTECTOR) return false;
		if(currentEquipItemData.category != CFixedItemData.ITEM_CATEGORY_TAG.PROTECTOR) return false;

		if(costumeItemData.character != currentEquipItemData.character) return false;
		if(costumeData.characterID != currentEquipItemData.character) return false;

		return true;
	}

	public static int GetInheritanceCostumeItemID()
	{
		int parameterID = (int)DefsFixEnum.E_FIX_DEFS_ADJUST_PARAM_ID.COSTUME_INHERITANCE_ITEM_ID;
		// The parameter's int value is truncated to ushort before it is widened back. For example,
		// 70000 becomes 4464.
		int itemID = (ushort)CGameData.GetFixedParameterData(parameterID).intValue;

		return itemID;
	}

	private static int GetItemNumInList(List<ulong> itemList, ushort itemID)
	{
		// Counts the containers whose item equals itemID. A container listed twice counts twice,
		// and unresolved IDs are skipped.
		int count = 0;
		foreach (var containerID in itemList)
		{
			CContainerData containerData = CGameData.GetContainerData(containerID);
			if (containerData == null) continue;
			if (containerData.GetItemID() == itemID)
			{
				++count;
			}
		}
		return count;
	}

	private int GetInheritanceCostumeItemNum(List<ulong> itemList)
	{
		return GetItemNumInList(itemList, (ushort)GetInheritanceCostumeItemID());
	}

	private static int GetLimitBreakItemNum(List<ulong> itemList)
	{
		return GetItemNumInList(itemList, LIMIT_BREAK_ITEM_ID);
	}

	public static void SetFontColor(GameObject obj, string strName, Color fontColor)
	{
		GetUILabel(obj, strName).color = fontColor;
	}

	/// <summary>
	/// Looks the named child up with Transform.FindChild and returns its UILabel. It asserts and
	/// returns null when the parent or child is missing, and SetUILabel is the only caller here
	/// that checks for null.
	/// </summary>
	public static UILabel GetUILabel(GameObject obj, string strName)
	{
		Global.Assert(obj != null);
		if(obj == null) return null;

		Transform t = obj.transform.FindChild(strName);
		Global.Assert(t != null);
		if(t == null) return null;

		return t.GetComponent<UILabel>();
	}
	public static void SetUILabel(GameObject obj, string strName, string strText, Color fontColor)
	{
		UILabel ui = GetUILabel(obj, strName);
		if(ui != null)
		{
			ui.text = strText;
			ui.color = fontColor;
		}
	}
	public static void SetUILabelNum(GameObject obj, string strName, int num)
	{
		GetUILabel(obj, strName).text = num.ToString();
	}
	public static void SetUILabelNum(GameObject obj, string strName, int num, Color fontColor)
	{
		GetUILabel(obj, strName).text = num.ToString();
		GetUILabel(obj, strName).color = fontColor;
	}
	public static void SetUILabelNum(GameObject obj, string strName, uint num)
	{
		GetUILabel(obj, strName).text = num.ToString();
	}
	public static void SetUILabelNum(GameObject obj, string strName, uint num, Color fontColor)
	{
		GetUILabel(obj, strName).text = num.ToString();
		GetUILabel(obj, strName).color = fontColor;
	}


	/// <summary>
	/// Returns the UISprite on the named child. It returns null only when the parent itself is
	/// null.
	/// </summary>
	public static UISprite GetUISprite(GameObject parentObj, string strName)
	{
		Global.Assert(parentObj != null);
		if(parentObj == null) return null;

		GameObject childObj = parentObj.transform.FindChild(strName).gameObject;
		Global.Assert(childObj != null);
		if(childObj == null ) return null;
	
		UISprite st = childObj.GetComponent<UISprite>();

		return st;
	}


	/// <summary>
	/// Sets the child's own active flag, while IsActive reads activeSelf, which ignores whether its
	/// parents are active.
	/// </summary>
	public static void SetActive(GameObject obj, string strName, bool bActive)
	{
		Global.Assert(obj != null);
		if(obj == null) return;
		
		GameObject childObj = obj.transform.FindChild(strName).gameObject;
		Global.Assert(childObj != null);
		if(childObj == null) return;
		
		childObj.SetActive(bActive);
	}
	
	public static bool IsActive(GameObject obj, string strName)
	{
		Global.Assert(obj != null);
		if(obj == null) return false;
		
		GameObject childObj = obj.transform.FindChild(strName).gameObject;
		Global.Assert(childObj != null);
		if(childObj == null) return false;
		
		return childObj.activeSelf;
	}

	/// <summary>
	/// カテゴリーから静止画ナンバーを返します
	/// </summary>
	/// <returns>静止画ナンバー.</returns>
	/// <param name="categoryNo">カテゴリーナンバー.</param>
	public static int GetCategoryStillNo(int categoryNo){

		// Folds categories 23 to 25 and 32 into 23, 26 to 28 and 33 into 24, and 29 to 31 and 34
		// into 22. Any other number passes through, so 33 gives 24 and 10 gives 10.
		if(   categoryNo == 23
		   || categoryNo == 24
		   || categoryNo == 25
		   || categoryNo == 32){
			
			return 23;
		}
		else if(   categoryNo == 26
		        || categoryNo == 27
		        || categoryNo == 28
		        || categoryNo == 33){
			return 24;
		}

		else if(   categoryNo == 29
		        || categoryNo == 30
		        || categoryNo == 31
		        || categoryNo == 34){

			return 22;
		}

		return categoryNo;
	}
	

	// 配列内の要素の重複をカウント
	// 前提：配列がソートされている
	private static int CountUnique(ref List<ulong> list_1, ref List<ulong> list_2)
	{
		// Starts from the combined length and subtracts one for each element of the longer list
		// found in the shorter. For example, {1,2,3} and {2,3,4} give 6 - 2 = 4. Repeats match
		// again, so {5,5} and {5} give 3 - 2 = 1.
		int count = list_1.Count + list_2.Count;
		List<ulong> target = null;
		List<ulong> seed = null;

		// 短い方を参照する
		if (list_1.Count < list_2.Count)
		{
			target = list_1;
			seed = list_2;
		}
		else
		{
			target = list_2;
			seed = list_1;
		}

		// ソート
		target.Sort();
		seed.Sort();

		for (int index = 0; index < seed.Count; ++index)
		{
			ulong src = seed[index];
			int dstIndex = target.IndexOf(src);
			if( dstIndex >= 0 && dstIndex < target.Count)
			{
				--count;	// 被っているものは最大値から減らす（配列によって定位置があるのでそれで判断）
			}
		}
		return count;
	}

	// 配列内の要素の重複をカウント
	// 前提：配列がソートされている
	private int ListUnique(ref List<int> list_1, ref List<int> list_2)
	{
		// Works like CountUnique, except each match is removed from the shorter list, so a target
		// element is used only once. For example, {5,5} and {5} give 3 - 1 = 2. The shorter list
		// passed by the caller is changed, and on equal lengths list_2 is the one changed.
		int num = list_1.Count + list_2.Count;
		List<int> target = null;
		List<int> seed = null;

		// 短い方を参照する
		if (list_1.Count < list_2.Count)
		{
			target = list_1;
			seed = list_2;
		}
		else
		{
			target = list_2;
			seed = list_1;
		}
		
		// ソート
		target.Sort();
		seed.Sort();
		Debug.Log("l_list.Count : " + seed.Count);
		for (int index = 0; index < seed.Count; ++index)
		{
			int src = seed[index];
			int dstIndex = target.IndexOf(src);
			if (dstIndex >= 0 && dstIndex < target.Count)
			{
				Debug.Log("index:" + dstIndex + "");
				target.RemoveAt(dstIndex);
				--num;	// 被っているものは最大値から減らす（配列によって定位置があるのでそれで判断）
			}
		}
		return num;
	}

	public static float GetRate(int nowParam, int maxParam)
	{
		double curParam = (double)nowParam;
		double maxParamAfter = (double)maxParam;
		
		// A zero numerator returns 0 without dividing, so 0/0 gives 0. Under floating-point
		// division a nonzero numerator over a zero max gives infinity, and 3 over 4 gives 0.75.
		float rateParam = (curParam == 0f) ? 0f : (float)(curParam / maxParamAfter);
		
		
		return rateParam;
	}

#region チュートリアル

	public static bool IsTutorial()
	{
		return m_bTutorial;
	}

	// チュートリアル
	private void StartTutorial(TUTORIAL_TYPE type)
	{
		m_TutorialType = type;
		// Indexes a two-entry start table by the type's int value, so only types 0 and 1 are
		// accepted. Any other value throws IndexOutOfRangeException.
		m_TutorialStep = new TUTORIAL_STEP[]{ TUTORIAL_STEP.START, TUTORIAL_STEP.QU_START }[(int)type];
		m_bTutorial = true;

		// Blocks the main command and the quest and edit buttons while the tutorial runs. The menu
		// list may be absent, and then it is skipped.
		CSingleton<CMainMenuManager>.Instance.SetActiveMainCommand(false);

		if(m_UIMenuList != null)
		{
			m_UIMenuList.SetEnableQuestButton(false);
			m_UIMenuList.SetEnableEditButton(false);
		}

		m_EventManager.EndProcess = CEventManager.END_PROCESS_TYPE.NOT_DONE;

	}

	// チュートリアル
	private void EndTutorial()
	{
		// Leaves m_bTutorial set, so IsTutorial still reports true after this call.
		m_TutorialStep = TUTORIAL_STEP.END_WAIT;
		m_EventManager.EndReserve(false);
	}

	private bool IsTutorialControlStep()
	{
		return IsTutorialControlStep(m_TutorialStep);
	}

	private bool IsTutorialControlStep(TUTORIAL_STEP step)
	{
		// Steps listed here are driven by CMix's click handlers. For every other step,
		// NextStepTutorial hands progress to m_EventManager.NextStep.
		switch(step)
		{
		case TUTORIAL_STEP.RECIPE_BTN_SELECT:
		case TUTORIAL_STEP.BUY_BTN_SELECT:
		case TUTORIAL_STEP.SET_TOP_MENU:
		case TUTORIAL_STEP.POT_BTN_SELECT:
		case TUTORIAL_STEP.RECIPE_SELECT:
		case TUTORIAL_STEP.OMAKASE_BTN_SELECT:
		case TUTORIAL_STEP.MIX_BTN_SELECT:
		case TUTORIAL_STEP.PROPERTY_OK_SELECT:
		case TUTORIAL_STEP.TOP_MENU_WAIT:
		case TUTORIAL_STEP.QU_OK_BTN_SELECT:
		case TUTORIAL_STEP.QU_PLUS_BTN_SELECT:
		case TUTORIAL_STEP.QU_RUN_BTN_SELECT:
		case TUTORIAL_STEP.QU_COMPLETE_WAIT:
		case TUTORIAL_STEP.RIGHT_NOW_BTN_SELECT:
		case TUTORIAL_STEP.COMPLETE_WAIT:
		case TUTORIAL_STEP.QU_BTN_SELECT:
			return true;
		default:
			break;
		}
		return false;
	}

	private void NextStepTutorial()
	{
		TUTORIAL_STEP[] tutorialEnd = new TUTORIAL_STEP[]{ TUTORIAL_STEP.END, TUTORIAL_STEP.QU_END };
		// Each type's end step comes from a parallel two-entry table. At or past it, further calls
		// do nothing.
		if(tutorialEnd[(int)m_TutorialType] <= m_TutorialStep)
		{
			return;
		}

		// Advances by enum value, so the declaration order of TUTORIAL_STEP defines the sequence.
		m_TutorialStep = m_TutorialStep + 1;

		if (m_TutorialStep == TUTORIAL_STEP.MESSAGE_17)
		{
			// Grants one unit of virtual money. The Mix handler subtracts one when the complete
			// button is clicked at RIGHT_NOW_BTN_SELECT.
			CGameData.GetPlayerData().AddVirtualMoney(1);
		}

		bool bNextStep = false;
		if (!IsTutorialControlStep(m_TutorialStep))
		{
			m_EventManager.NextStep();
			bNextStep = true;
		}

		// On a control step, SetHideNotArrow is called, and HideArrow is also called for the three
		// steps named below.
		if (!bNextStep)
		{
			m_EventManager.SetHideNotArrow();
			if (m_TutorialStep == TUTORIAL_STEP.COMPLETE_WAIT
				|| m_TutorialStep == TUTORIAL_STEP.QU_RUN_BTN_SELECT
				|| m_TutorialStep == TUTORIAL_STEP.QU_COMPLETE_WAIT )
			{
				m_EventManager.HideArrow();
			}
		}

		// Reaching the end step ends the tutorial within the same call.
		if (tutorialEnd[(int)m_TutorialType] <= m_TutorialStep)
		{
			EndTutorial();
		}
	}

	private bool OnClickTutorial(int userID)
	{
		// Returns true outside the tutorial and for unknown types. Otherwise it returns the step
		// handler's result.
		if (!IsTutorial()) return true;

		switch(m_TutorialType)
		{
		case TUTORIAL_TYPE.MIX_0:
			return OnClickTutorial_Mix(userID);
		case TUTORIAL_TYPE.QUALITY_UP:
			return OnClickTutorial_QU(userID);
		default:
			break;
		}
		return true;
	}

	private bool OnClickTutorial_Mix(int userID)
	{
		// Each step advances only when userID matches the event it expects, and a mismatch returns
		// false. SET_TOP_MENU, TOP_MENU_WAIT and COMPLETE_WAIT advance on any event.
		switch(m_TutorialStep)
		{
		case TUTORIAL_STEP.RECIPE_BTN_SELECT:
			if(userID == (int)CUIMixMenu.EVENT_ID.RECIPE_BUTTON)
			{
				NextStepTutorial();
				return true;
			}
			break;
		case TUTORIAL_STEP.BUY_BTN_SELECT:
			if(userID == (int)CUIMixRecipeBookList.EVENT_ID.BUY_ALL)
			{
				
				m_SendData.MIX_ALL_BOOK_ID = (ushort)1;	// 固定のため、ダミー
				// This step buys and advances, but then falls through to break, so it still
				// returns false.
				BuyRecipeBookRun(m_UIRecipeBookList.GetRecipeBookID());
				
				NextStepTutorial();
			}
			break;
		case TUTORIAL_STEP.SET_TOP_MENU:
			NextStepTutorial();
			return true;
		case TUTORIAL_STEP.POT_BTN_SELECT:
			if(userID == (int)CPot.EVENT_ID.SELECT_POT_NO_0)
			{
				NextStepTutorial();
				return true;
			}
			break;
		case TUTORIAL_STEP.RECIPE_SELECT:
			if(userID == (int)CUIMixRecipeBookList.EVENT_ID.SELECT_RECIPE)
			{
				NextStepTutorial();
				return true;
			}
			break;
		case TUTORIAL_STEP.OMAKASE_BTN_SELECT:
			if(userID == (int)CMaterialSelectConfirm.EVENT_ID.OK_OMAKASE_YES_BUTTON)
			{
				NextStepTutorial();
				return true;
			}
			break;
		case TUTORIAL_STEP.MIX_BTN_SELECT:
			if(userID == (int)CPropertyConfirm.EVENT_ID.MIX_YES_BUTTON)
			{
				NextStepTutorial();
				return true;
			}
			break;
		case TUTORIAL_STEP.PROPERTY_OK_SELECT:
			if(userID == (int)CPropertyConfirm.EVENT_ID.OK_YES_BUTTON)
			{
				// Fills the send data for pot 0 with the current recipe and the material container
				// IDs as decimal strings. It also stores the properties zero-padded to five, which
				// requires m_sPropertyList to hold five or fewer, and the create count.
				m_SendData.MIX_ALL_POT_ID = (byte)0;
				m_SendData.MIX_ALL_RECIPE_ID = (ushort)RecipeID;
				
				List<ulong> materialData = GetAllMaterialList();

				m_SendData.MIX_ALL_MATERIAL_ID = new string[materialData.Count];
				for(int i = 0; i < materialData.Count; ++i)
				{
					m_SendData.MIX_ALL_MATERIAL_ID[i] = materialData[i].ToString();
				}
				Global.Assert(m_SendData.MIX_ALL_MATERIAL_ID != null, "素材リストがありません");
				
				ushort[] tempData = new ushort[5];
				for(int propertyIndex = 0; propertyIndex < m_sPropertyList.Count; ++propertyIndex)
				{
					tempData[propertyIndex] = m_sPropertyList[propertyIndex];
				}
				m_SendData.MIX_ALL_PROPERTY_ID = tempData;
				m_SendData.MIX_ALL_CREATE_NUM = (byte)CreateNum;
				m_SendData.MIX_ALL_BASE_ID = (ulong)0;
				NextStepTutorial();
				return true;
			}
			break;
		case TUTORIAL_STEP.TOP_MENU_WAIT:
			NextStepTutorial();
			return true;
		case TUTORIAL_STEP.RIGHT_NOW_BTN_SELECT:
			if(userID == (int)CUIMixMenu.EVENT_ID.COMPLETE_BUTTON)
			{
				CGameData.GetPlayerData().SubVirtualMoney(1);
				NextStepTutorial();
				return true;
			}
			break;
		case TUTORIAL_STEP.COMPLETE_WAIT:
			NextStepTutorial();
			return true;
		default:
			break;
		}
		return false;
	}

	private bool OnClickTutorial_QU(int userID)
	{
		switch(m_TutorialStep)
		{
		case TUTORIAL_STEP.QU_BTN_SELECT:
			if(userID == (int)CUIMixMenu.EVENT_ID.MIX_BUTTON)
			{
				NextStepTutorial();
				return true;
			}
			break;
		case TUTORIAL_STEP.QU_OK_BTN_SELECT:
			if(userID == (int)CMaterialSelectConfirm.EVENT_ID.OK_OMAKASE_YES_BUTTON)
			{
				NextStepTutorial();
				return true;
			}
			break;
		case TUTORIAL_STEP.QU_PLUS_BTN_SELECT:
			NextStepTutorial();
			return true;
		case TUTORIAL_STEP.QU_RUN_BTN_SELECT:
			if(userID == (int)CPropertyConfirm.EVENT_ID.MIX_YES_BUTTON)
			{
				NextStepTutorial();
			}
			// Returns true for any event, but advances only on MIX_YES_BUTTON.
			return true;
		case TUTORIAL_STEP.QU_COMPLETE_WAIT:
			NextStepTutorial();
			return true;
		default:
			break;
		}
		return false;
	}
#endregion
	// 共通処理

	// アイテムの静止画内部コンポーネントをセット
	public static void SetItemStill(GameObject itemStillObj, ulong containerID)
	{
		// アイテムデータを取得
		CContainerData containerData = CGameData.GetContainerData(containerID);
		// The Still and Rank children must exist, while Lock, Evolution, EffectB and EffectBack
		// are optional. For example, rank 3 selects sprite 90_mrk_rank_item_03.
		ushort itemID = containerData.GetItemID();
		CFixedItemData itemData = CGameData.GetFixedItemData(itemID);

		// アイテム静止画取得
		GameObject stillObj = itemStillObj.transform.FindChild("Still").gameObject;
		GameObject itemRankObj = itemStillObj.transform.FindChild("Rank").gameObject;
		GameObject itemLockObj = null;
		if (itemStillObj.transform.FindChild("Lock") != null)
		{
			itemLockObj = itemStillObj.transform.FindChild("Lock").gameObject;
		}
		GameObject itemEvolObj = null;
		if (itemStillObj.transform.FindChild("Evolution") != null)
		{
			itemEvolObj = itemStillObj.transform.FindChild("Evolution").gameObject;
		}
		GameObject eftBObj = null;
		if (itemStillObj.transform.FindChild("EffectB") != null)
		{
			eftBObj = itemStillObj.transform.FindChild("EffectB").gameObject;
		}
		GameObject itemStillEftBackObj = null;
		if (itemStillObj.transform.FindChild("EffectBack") != null)
		{
			itemStillEftBackObj = itemStillObj.transform.FindChild("EffectBack").gameObject;
		}
		// アイテム静止画データ取得
		CSingleton<CUIItemStlManager>.Instance.SetupTexture(stillObj.GetComponent<UITexture>(), itemData.stillID);

		// ランク取得
		UISprite spriteRank = itemRankObj.GetComponent<UISprite>();
		spriteRank.spriteName = "90_mrk_rank_item_" + itemData.rank.ToString("00");

		// ロック状態
		if (itemLockObj != null)
		{
			itemLockObj.SetActive(containerData.IsFavorite());
		}

		// 進化ボタン
		if (itemEvolObj != null)
		{
			itemEvolObj.SetActive(CMix.IsEquipItem(itemID));
			if (itemEvolObj.activeSelf)
			{
				// The first evolutionStep icons out of three get the filled sprite. With
				// evolutionStep 2, icon_0 and icon_1 are filled and icon_2 keeps the base sprite.
				for (int icomIndex = 0; icomIndex < 3; icomIndex++)
				{	
					UISprite spriteIcon = CMix.GetUISprite(itemEvolObj, "icon_" + icomIndex);
					spriteIcon.spriteName = (icomIndex < itemData.evolutionStep) ? "90_icon_shinka" : "90_icon_shinka_base";
				}
			}
		}

		// 派生中アイテム
		if (eftBObj != null)
		{
			eftBObj.SetActive(CGameData.IsDerivedItem(itemID));
		}

		// Without an EffectBack child, the back effect is left as is.
		if (itemStillEftBackObj == null) return;

		// エフェクトを含んでいるので、ここで消します
		if (CGameData.isItemEffectBack(itemData.GetEquipSpecialCategory()))
		{
			itemStillEftBackObj.SetActive(true);
			Texture2D tex = CUIItemEffectBackStlLoader.GetTexture(itemData.GetEquipSpecialCategory());
			// When no texture loads, the object still turns active and keeps its previous texture.
			if(tex != null)
			{
				itemStillEftBackObj.GetComponent<UITexture>().mainTexture = tex;
			}
		}
		else
		{
			itemStillEftBackObj.SetActive(false);
		}
	}

	// アイテムの静止画内部コンポーネントをセット
	public static void SetItemStill_ItemID(GameObject itemStillObj, ushort itemID)
	{
		// アイテムデータを取得
		CFixedItemData itemData = CGameData.GetFixedItemData(itemID);

		// アイテム静止画取得
		GameObject stillObj = itemStillObj.transform.FindChild("Still").gameObject;
		// Shows an item by ID with no container. Rank is optional here, the lock child is named
		// Rock and is always hidden, and the back texture is assigned even when null.
		GameObject itemRankObj = null;
		if (itemStillObj.transform.FindChild("Rank") != null)
		{
			itemRankObj = itemStillObj.transform.FindChild("Rank").gameObject;
		}
		GameObject itemLockObj = null;
		if (itemStillObj.transform.FindChild("Rock") != null)
		{
			itemLockObj = itemStillObj.transform.FindChild("Rock").gameObject;
		}
		GameObject itemEvolObj = null;
		if (itemStillObj.transform.FindChild("Evolution") != null)
		{
			itemEvolObj = itemStillObj.transform.FindChild("Evolution").gameObject;
		}
		GameObject eftBObj = null;
		if (itemStillObj.transform.FindChild("EffectB") != null)
		{
			eftBObj = itemStillObj.transform.FindChild("EffectB").gameObject;
		}
		GameObject itemStillEftBackObj = null;
		if (itemStillObj.transform.FindChild("EffectBack") != null)
		{
			itemStillEftBackObj = itemStillObj.transform.FindChild("EffectBack").gameObject;
		}

		// アイテム静止画データ取得
		CSingleton<CUIItemStlManager>.Instance.SetupTexture(stillObj.GetComponent<UITexture>(), itemData.stillID);

		// ランク
		if (itemRankObj != null)
		{
			UISprite spriteRank = itemRankObj.GetComponent<UISprite>();
			spriteRank.spriteName = "90_mrk_rank_item_" + itemData.rank.ToString("00");
		}

		// ロック状態
		if (itemLockObj != null)
		{
			itemLockObj.SetActive(false);
		}

		// 進化ボタン
		if (itemEvolObj != null)
		{
			itemEvolObj.SetActive(CMix.IsEquipItem(itemID));
			if (itemEvolObj.activeSelf)
			{
				for (int icomIndex = 0; icomIndex < 3; icomIndex++)
				{	
					UISprite spriteIcon = CMix.GetUISprite(itemEvolObj, "icon_" + icomIndex);
					spriteIcon.spriteName = (icomIndex < itemData.evolutionStep) ? "90_icon_shinka" : "90_icon_shinka_base";
				}
			}
		}

		// 派生中アイテム
		if (eftBObj != null)
		{
			eftBObj.SetActive(CGameData.IsDerivedItem(itemID));
		}

		if (itemStillEftBackObj == null) return;

		// エフェクトを含んでいるので、ここで消します
		if (CGameData.isItemEffectBack(itemData.GetEquipSpecialCategory()))
		{
			itemStillEftBackObj.SetActive(true);
			Texture2D tex = CUIItemEffectBackStlLoader.GetTexture(itemData.GetEquipSpecialCategory());
			itemStillEftBackObj.GetComponent<UITexture>().mainTexture = tex;
		}
		else
		{
			itemStillEftBackObj.SetActive(false);
		}
	}

	// 分数を表示
	public static void SetFractionNum(GameObject parentObj, int numerNum, int denomNum)
	{
		if (parentObj == null) return;

		SetUILabelNum(parentObj, "Numer", numerNum);
		SetUILabelNum(parentObj, "Denom", denomNum);
	}

	// 分数を表示
	public static void SetFractionNum(GameObject parentObj, int numerNum, int denomNum, Color numerColor, Color denomColor)
	{
		if (parentObj == null) return;

		SetUILabelNum(parentObj, "Numer", numerNum, numerColor);
		SetUILabelNum(parentObj, "Denom", denomNum, denomColor);
	}

	// 分数をハイフンで表示
	public static void SetFractionHyphen(GameObject parentObj, int numerNum, int denomNum, Color numerColor, Color denomColor)
	{
		// A negative value shows "---" in place of the number, so -1 over 10 displays "---" over
		// "10".
		if (parentObj == null) return;
		
		SetUILabel(parentObj, "Numer", numerNum < 0 ? "---" : numerNum.ToString(), numerColor);
		SetUILabel(parentObj, "Denom", denomNum < 0 ? "---" : denomNum.ToString(), denomColor);
	}

	// 名前を表示
	public static void SetItemName(GameObject parentObj, ushort itemID)
	{
		// Sets only the text, leaving the label's color untouched.
		UILabel labelName = CMix.GetUILabel(parentObj, "Name");
		labelName.text = CGameData.GetFixedItemData(itemID).name;
	}
	// 名前を表示
	public static void SetItemName(GameObject parentObj, ushort itemID, Color fontColor)
	{
		SetUILabel(parentObj, "Name", CGameData.GetFixedItemData(itemID).name, fontColor);
	}
}
}
