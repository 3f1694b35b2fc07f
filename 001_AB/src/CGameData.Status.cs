/*
 * Works out a character's or party member's battle stats (max HP, attack, defense, LUCK and move)
 * and the property effects carried by their equipment. Each stat has a base value from the fixed
 * character data. HP, attack and defense also get a growth-curve value picked by level. The result
 * then adds or combines per-slot equipment values. Equipment values come from an item's container
 * slots (five property IDs per container) and from the item type's four fixed equipment
 * properties. Each property has two effect rows with a category and up to three parameters.
 * "Character" overloads read the character record's own equipment slots. "Member" overloads read
 * the active party's container index for the slot.
 */
using System;
using UnityEngine;

/// <summary>
/// ゲームデータクラス
/// </summary>
public static partial class CGameData
{
	/// <summary>
	/// 装備防御力の取得
	/// </summary>
	/// <param name='characterID'>
	/// 対象キャラクタのCharacterId
	/// </param>
	/// <param name='equipmentIndex'>
	/// 装備部位
	/// </param>
	public static int GetEquipmentDefense(int characterID, CCharacterData.EQUIPMENT equipmentIndex)
	{
		// Finds the container ID stored in the character's slot and passes it to the container-ID
		// overload. An unknown character asserts and gives 0. An empty slot (invalid container ID)
		// gives 0 without asserting, so an unequipped slot counts as normal.
		CCharacterData characterData = GetCharacterData(characterID);
		if (characterData == null) {
			Global.Assert(false);
			return 0;
		}
		
		ulong containerIndex = characterData.GetEquipmentContainerID(equipmentIndex);
		if (CValiableDataMgr.IsValidContainerID(containerIndex) == false) {
			return 0;
		}
	
		return GetEquipmentDefense(containerIndex);
	}
	
	/// <summary>
	/// 装備防御力の取得（戦闘用）
	/// </summary>
	/// <param name='memberIndex'>
	/// パーティーのメンバーID
	/// </param>
	/// <param name='equipmentIndex'>
	/// 装備部位
	/// </param>
	public static int GetEquipmentDefense(CPartyData.MEMBER memberIndex, CCharacterData.EQUIPMENT equipmentIndex)
	{
		// Battle variant: the member index must be valid. The container is then found through
		// GetActivePartyEquipmentContainerIndex for that slot, not through the character record.
		if (CPartyData.IsMemberIndexValid(memberIndex) == false) {
			Global.Assert(false);
			return 0;
		}
		
		CContainerData containerData = null;
		
		if (CPartyData.IsMemberIndexValid(memberIndex)) {
			ulong containerIndex = GetActivePartyEquipmentContainerIndex(memberIndex, equipmentIndex);
			if (CValiableDataMgr.IsValidContainerID(containerIndex) == false) {
				return 0;
			}
	
			containerData = GetContainerData(containerIndex);
		} else {
			containerData = GetFriendCharacterData().GetEquipmentItem(equipmentIndex);
		}
		
		// A valid container ID is expected to map to container data, so a missing entry asserts
		// before returning 0.
		if (containerData == null) {
			Global.Assert(false);
			return 0;
		}
		
		return GetEquipmentDefense(containerData);
	}
	
	/// <summary>
	/// 装備LUCKの取得
	/// </summary>
	/// <param name='containerData'>
	/// ContainerData.
	/// </param>
	public static int GetEquipmentGather(CContainerData containerData)
	{
		// The container holds both the item ID and its per-instance property slots. A null
		// container asserts, while an item ID with no fixed data quietly gives 0.
		if (containerData == null) {
			Global.Assert(false);
			return 0;
		}
		
		int itemID = containerData.GetItemID();
		CFixedItemData itemData = GetFixedItemData(itemID);
		if (itemData == null) {
			return 0;
		}

		// The base LUCK comes from ConsiderEquipmentLevel, fed with the item's rank, the
		// container's level and the item's gatherMin/gatherMax. Property bonuses below are added
		// on top of it.
		int gather = ConsiderEquipmentLevel(itemData.rank, containerData.GetLevel(), itemData.gatherMin, itemData.gatherMax);
		// The delegate checks both effect rows of one property. A CHANGE_PARAMETER row adds its
		// param2 only when its param1 equals 4. A CHANGE_ALL_PARAMETER row adds its param1
		// directly. Example: base 10, one slot CHANGE_PARAMETER (4, 3), one item property
		// CHANGE_ALL_PARAMETER (2) gives 15.
		Action<CFixedPropertyData>	addGather = delegate(CFixedPropertyData propertyData) {
			if (propertyData == null) {
				return;
			}

			for (int i = 0; i < 2; i++) {
				var category = propertyData.arrayEffect[i].category;
				// Rows whose category fails the validity check are empty and add nothing.
				if (CFixedPropertyData.IsPropertyCategoryIDValid(category) == false) {
					continue;
				}

				if (category == CFixedPropertyData.PROPERTY_CATEGORY.CHANGE_PARAMETER) {
					if (propertyData.arrayEffect[i].param1 == 4) {
						gather += propertyData.arrayEffect[i].param2;
					}
				}
				else
				if (category == CFixedPropertyData.PROPERTY_CATEGORY.CHANGE_ALL_PARAMETER) {
					gather += propertyData.arrayEffect[i].param1;
				}
			}
		};

		// Reads the five per-container property slots. Any slot whose lookup returns null is
		// ignored by the delegate.
		for (int i = 0; i < 5; i++) {
			int propertyID = containerData.GetProperty(i);
			CFixedPropertyData propertyData = GetFixedPropertyData(propertyID);
			addGather(propertyData);
		}

		// The item type's four fixed properties are added for every item here. The property-max
		// methods further down read them only for PARTNER_CHARA items.
		addGather(GetFixedPropertyData(itemData.GetEquipmentProperty1()));
		addGather(GetFixedPropertyData(itemData.GetEquipmentProperty2()));
		addGather(GetFixedPropertyData(itemData.GetEquipmentProperty3()));
		addGather(GetFixedPropertyData(itemData.GetEquipmentProperty4()));

		return gather;
	}

	/// <summary>
	/// 装備LUCKの取得
	/// </summary>
	/// <param name='containerIndex'>
	/// プレイヤー持ち物のコンテナID
	/// </param>
	public static int GetEquipmentGather(ulong containerIndex)
	{
		// Container-ID entry point: an invalid ID gives 0 before any lookup.
		if (CValiableDataMgr.IsValidContainerID(containerIndex) == false) {
			return 0;
		}
		
		return GetEquipmentGather(GetContainerData(containerIndex));
	}
	
	/// <summary>
	/// 装備LUCKの取得
	/// </summary>
	/// <param name='characterID'>
	/// 対象キャラクタのCharacterId
	/// </param>
	/// <param name='equipmentIndex'>
	/// 装備部位
	/// </param>
	public static int GetEquipmentGather(int characterID, CCharacterData.EQUIPMENT equipmentIndex)
	{
		// Same resolution as the defense overload: an unknown character asserts, an empty slot
		// gives 0 quietly.
		CCharacterData characterData = GetCharacterData(characterID);
		if (characterData == null) {
			Global.Assert(false);
			return 0;
		}
		
		ulong containerIndex = characterData.GetEquipmentContainerID(equipmentIndex);
		if (CValiableDataMgr.IsValidContainerID(containerIndex) == false) {
			return 0;
		}
		
		return GetEquipmentGather(containerIndex);
	}

	/// <summary>
	/// 装備LUCKの取得（戦闘用）
	/// </summary>
	/// <param name='memberIndex'>
	/// パーティーのメンバーID
	/// </param>
	/// <param name='equipmentIndex'>
	/// 装備部位
	/// </param>
	public static int GetEquipmentGather(CPartyData.MEMBER memberIndex, CCharacterData.EQUIPMENT equipmentIndex)
	{
		// Battle variant of LUCK: the slot's container comes from the active party's container
		// index for the member.
		if (CPartyData.IsMemberIndexValid(memberIndex) == false) {
			Global.Assert(false);
			return 0;
		}
		
		CContainerData containerData = null;
		
		if (CPartyData.IsMemberIndexValid(memberIndex)) {
			ulong containerIndex = GetActivePartyEquipmentContainerIndex(memberIndex, equipmentIndex);
			if (CValiableDataMgr.IsValidContainerID(containerIndex) == false) {
				return 0;
			}
	
			containerData = GetContainerData(containerIndex);
		} else {
			containerData = GetFriendCharacterData().GetEquipmentItem(equipmentIndex);
		}
		
		if (containerData == null) {
			Global.Assert(false);
			return 0;
		}
		
		return GetEquipmentGather(containerData);
	}
	
	/// <summary>
	/// 装備移動力の取得
	/// </summary>
	/// <param name='containerData'>
	/// ContainerData.
	/// </param>
	public static int GetEquipmentMove(CContainerData containerData)
	{
		// Move bonus of a single equipped item; a null container asserts and gives 0.
		if (containerData == null) {
			Global.Assert(false);
			return 0;
		}
		
		// move is assigned, not summed. The first property that yields a positive value decides
		// the result.
		int move = 0;
		// Only CHANGE_PARAMETER rows whose param1 equals 5 count. A later matching row in the same
		// property overwrites the earlier row's param2.
		Action<CFixedPropertyData>	setMove = delegate(CFixedPropertyData propertyData) {
			if (propertyData == null) {
				return;
			}

			for (int i = 0; i < 2; i++) {
				var category = propertyData.arrayEffect[i].category;
				if (CFixedPropertyData.IsPropertyCategoryIDValid(category) == false) {
					continue;
				}

				if (category == CFixedPropertyData.PROPERTY_CATEGORY.CHANGE_PARAMETER) {
					if (propertyData.arrayEffect[i].param1 == 5) {
						move = propertyData.arrayEffect[i].param2;
					}
				}
			}
		};
		
		// Searches the container's five slots first (0 to 4), then the item's properties 1 to 4.
		// Example: slot 2 gives 1 and item property 1 gives 2, so the result is 1.
		for (int i = 0; i < 5; i++) {
			int propertyID = containerData.GetProperty(i);
			CFixedPropertyData propertyData = GetFixedPropertyData(propertyID);
			if (propertyData == null) {
				continue;
			}
			
			setMove(propertyData);
			// Returns on the first positive value. Zero or negative keeps the search going, so
			// only a positive number or 0 ever comes out.
			if (move > 0) {
				return move;
			}
		}
		
		CFixedItemData itemData = GetFixedItemData(containerData.GetItemID());

		// The item type's fixed properties are checked in order, each with the same early return
		// on a positive move.
		CFixedPropertyData property = GetFixedPropertyData(itemData.GetEquipmentProperty1());
		setMove(property);
		if (move > 0) {
			return move;
		}
		
		property = GetFixedPropertyData(itemData.GetEquipmentProperty2());
		setMove(property);
		if (move > 0) {
			return move;
		}
		
		property = GetFixedPropertyData(itemData.GetEquipmentProperty3());
		setMove(property);
		if (move > 0) {
			return move;
		}
		
		property = GetFixedPropertyData(itemData.GetEquipmentProperty4());
		setMove(property);
		if (move > 0) {
			return move;
		}
		
		// No property gave a positive move bonus.
		return 0;
	}

	/// <summary>
	/// 装備移動力の取得
	/// </summary>
	/// <param name='containerIndex'>
	/// プレイヤー持ち物のコンテナID
	/// </param>
	public static int GetEquipmentMove(ulong containerIndex)
	{
		// Container-ID entry point: an invalid ID gives 0 before the lookup.
		if (CValiableDataMgr.IsValidContainerID(containerIndex) == false) {
			return 0;
		}
		
		return GetEquipmentMove(GetContainerData(containerIndex));
	}
	
	/// <summary>
	/// 装備移動力の取得
	/// </summary>
	/// <param name='characterID'>
	/// 対象キャラクタのCharacterId
	/// </param>
	/// <param name='equipmentIndex'>
	/// 装備部位
	/// </param>
	public static int GetEquipmentMove(int characterID, CCharacterData.EQUIPMENT equipmentIndex)
	{
		// Character-slot entry point: an unknown character asserts, an empty slot gives 0 without
		// asserting.
		CCharacterData characterData = GetCharacterData(characterID);
		if (characterData == null) {
			Global.Assert(false);
			return 0;
		}
		
		ulong containerIndex = characterData.GetEquipmentContainerID(equipmentIndex);
		if (CValiableDataMgr.IsValidContainerID(containerIndex) == false) {
			return 0;
		}
		
		return GetEquipmentMove(containerIndex);
	}

	/// <summary>
	/// 装備移動力の取得（戦闘用）
	/// </summary>
	/// <param name='memberIndex'>
	/// パーティーのメンバーID
	/// </param>
	/// <param name='equipmentIndex'>
	/// 装備部位
	/// </param>
	public static int GetEquipmentMove(CPartyData.MEMBER memberIndex, CCharacterData.EQUIPMENT equipmentIndex)
	{
		// Battle variant of move: the container comes from the active party's container index for
		// the member and slot.
		if (CPartyData.IsMemberIndexValid(memberIndex) == false) {
			Global.Assert(false);
			return 0;
		}
		
		CContainerData containerData = null;
		
		if (CPartyData.IsMemberIndexValid(memberIndex)) {
			ulong containerIndex = GetActivePartyEquipmentContainerIndex(memberIndex, equipmentIndex);
			if (CValiableDataMgr.IsValidContainerID(containerIndex) == false) {
				return 0;
			}
	
			containerData = GetContainerData(containerIndex);
		} else {
			containerData = GetFriendCharacterData().GetEquipmentItem(equipmentIndex);
		}
		
		if (containerData == null) {
			Global.Assert(false);
			return 0;
		}
		
		return GetEquipmentMove(containerData);
	}
	
	/// <summary>
	/// キャラクターの最大HP取得
	/// </summary>
	/// <param name='characterID'>
	/// 対象キャラクタのCharacterId
	/// </param>
	public static int GetCharacterMaxHitPoint(int characterID)
	{
		// Max HP is the fixed base hp, plus the growth-curve value at the character's level, plus
		// the HP of all four equipment slots.
		CCharacterData	characterData = GetCharacterData(characterID);
		if (characterData == null) {
			Global.Assert(false);
			return 0;
		}
		
		CFixedCharacterData fixedCharacterData = GetFixedCharacterData(characterID);
		if (fixedCharacterData == null) {
			Global.Assert(false);
			return 0;
		}
		
		int hp = fixedCharacterData.hp;
		// HP reads curve growthType + 2. Attack uses growthType and defense uses growthType + 1,
		// so growthType 3 reads curve 5 here.
		int growthCurveID = fixedCharacterData.growthType + 2;
		// Global.Assert returns the checked condition. An invalid curve ID skips only the growth
		// bonus; base and equipment HP are still summed.
		if (Global.Assert(IsGrowthCurveIDValid(growthCurveID))) {
			int level = 0;
			// Character ID 1 uses GetNowDegreeID as the index directly. Others use level minus
			// one, so level 10 reads index 9, and both level 1 and level 0 read index 0.
			if (characterID == 1) {
				level = GetNowDegreeID();
			} else {
				level = GetCharacterData(characterID).GetLevel();
				if (level > 0) {
					level -= 1;
				}
			}
			// The index goes through AssertRange with bounds 0 and 249 before it is used on
			// arrayExperience.
			level = Global.AssertRange(level, 0, 249);
			hp += GetFixedGrowthCurveData(growthCurveID).arrayExperience[level];
		}
		
		// Walks the four equipment slots by casting 0 to 3 to EQUIPMENT and adds each slot's HP
		// from the character's own equipment.
		for (int equipment = 0; equipment < 4; equipment++)	{
			hp += GetEquipmentHP(characterID, (CCharacterData.EQUIPMENT)equipment);
		}

		return hp;
	}
	
	/// <summary>
	/// メンバーの最大HP取得
	/// </summary>
	/// <param name='memberIndex'>
	/// パーティーのメンバーID
	/// </param>
	public static int GetMemberMaxHitPoint(CPartyData.MEMBER memberIndex)
	{
		// Converts the member to its character ID and reuses the character version. Equipment HP
		// here therefore comes from the character record's slots, not the active party's container
		// indices.
		if (CPartyData.IsMemberIndexValid(memberIndex) == false) {
			Global.Assert(false);
			return 0;
		}
		
		return GetCharacterMaxHitPoint(GetActivePartyCharacterID(memberIndex));
	}
	
	/// <summary>
	/// キャラクターの攻撃力取得
	/// </summary>
	/// <param name='characterID'>
	/// 対象キャラクタのCharacterId
	/// </param>
	public static int GetCharacterAttack(int characterID)
	{
		// Same layout as max HP: base attack, plus growth curve growthType at the level index,
		// plus the attack of the four character slots.
		CFixedCharacterData fixedCharacterData = GetFixedCharacterData(characterID);
		if (fixedCharacterData == null) {
			Global.Assert(false);
			return 0;
		}
		
		int attack = fixedCharacterData.attack;
		int growthCurveID = fixedCharacterData.growthType;
		if (Global.Assert(IsGrowthCurveIDValid(growthCurveID))) {
			int level = 0;
			if (characterID == 1) {
				level = GetNowDegreeID();
			} else {
				level = GetCharacterData(characterID).GetLevel();
				if (level > 0) {
					level -= 1;
				}
			}
			level = Global.AssertRange(level, 0, 249);
			attack += GetFixedGrowthCurveData(growthCurveID).arrayExperience[level];
		}
		
		for (int equipment = 0; equipment < 4; equipment++)	{
			attack += GetEquipmentAttack(characterID, (CCharacterData.EQUIPMENT)equipment);
		}

		return attack;
	}
	
	/// <summary>
	/// メンバーの攻撃力取得
	/// </summary>
	/// <param name='memberIndex'>
	/// パーティーのメンバーID
	/// </param>
	public static int GetMemberAttack(CPartyData.MEMBER memberIndex)
	{
		// Base and growth come from the member's character, but equipment attack is added through
		// the member overload. That overload reads the active party's container for each slot.
		if (CPartyData.IsMemberIndexValid(memberIndex) == false) {
			Global.Assert(false);
			return 0;
		}
		
		// Turns the member into a character ID; an invalid ID asserts and gives 0.
		int characterID = CPartyData.IsMemberIndexValid(memberIndex) ? GetActivePartyCharacterID(memberIndex) : GetFriendCharacterData().GetCharacterID();
		if (IsCharacterIDValid(characterID) == false) {
			Global.Assert(false);
			return 0;
		}
	
		CFixedCharacterData fixedCharacterData = GetFixedCharacterData(characterID);
		if (fixedCharacterData == null) {
			Global.Assert(false);
			return 0;
		}
		
		int attack = fixedCharacterData.attack;
		int growthCurveID = fixedCharacterData.growthType;
		if (Global.Assert(IsGrowthCurveIDValid(growthCurveID))) {
			int level = 0;
			if (characterID == 1) {
				level = GetNowDegreeID();
			} else {
				level = GetCharacterData(characterID).GetLevel();
				if (level > 0) {
					level -= 1;
				}
			}
			level = Global.AssertRange(level, 0, 249);
			attack += GetFixedGrowthCurveData(growthCurveID).arrayExperience[level];
		}
		
		for (int equipment = 0; equipment < 4; equipment++)	{
			// Uses the memberIndex overload, so the battle-time slot lookup decides which items
			// count.
			attack += GetEquipmentAttack(memberIndex, (CCharacterData.EQUIPMENT)equipment);
		}

		return attack;
	}
	
	/// <summary>
	/// キャラクターの防御力取得
	/// </summary>
	/// <param name='characterID'>
	/// 対象キャラクタのCharacterId
	/// </param>
	public static int GetCharacterDefense(int characterID)
	{
		// Defense reads growth curve growthType + 1, e.g. growthType 3 reads curve 4, then adds
		// each slot's defense.
		CFixedCharacterData fixedCharacterData = GetFixedCharacterData(characterID);
		if (fixedCharacterData == null) {
			Global.Assert(false);
			return 0;
		}
		
		int defense = fixedCharacterData.defense;
		int growthCurveID = fixedCharacterData.growthType + 1;
		if (Global.Assert(IsGrowthCurveIDValid(growthCurveID))) {
			int level = 0;
			if (characterID == 1) {
				level = GetNowDegreeID();
			} else {
				level = GetCharacterData(characterID).GetLevel();
				if (level > 0) {
					level -= 1;
				}
			}
			level = Global.AssertRange(level, 0, 249);
			defense += GetFixedGrowthCurveData(growthCurveID).arrayExperience[level];
		}
		
		for (int equipment = 0; equipment < 4; equipment++)	{
			defense += GetEquipmentDefense(characterID, (CCharacterData.EQUIPMENT)equipment);
		}

		return defense;
	}
	
	/// <summary>
	/// メンバーの防御力取得
	/// </summary>
	/// <param name='memberIndex'>
	/// パーティーのメンバーID
	/// </param>
	public static int GetMemberDefense(CPartyData.MEMBER memberIndex)
	{
		// Member defense: base and growth come from the character; equipment defense comes from
		// the active party's slot lookup.
		if (CPartyData.IsMemberIndexValid(memberIndex) == false) {
			Global.Assert(false);
			return 0;
		}
		
		int characterID = CPartyData.IsMemberIndexValid(memberIndex) ? GetActivePartyCharacterID(memberIndex) : GetFriendCharacterData().GetCharacterID();
		if (IsCharacterIDValid(characterID) == false) {
			Global.Assert(false);
			return 0;
		}
	
		CFixedCharacterData fixedCharacterData = GetFixedCharacterData(characterID);
		if (fixedCharacterData == null) {
			Global.Assert(false);
			return 0;
		}
		
		int defense = fixedCharacterData.defense;
		int growthCurveID = fixedCharacterData.growthType + 1;
		if (Global.Assert(IsGrowthCurveIDValid(growthCurveID))) {
			int level = 0;
			if (characterID == 1) {
				level = GetNowDegreeID();
			} else {
				level = GetCharacterData(characterID).GetLevel();
				if (level > 0) {
					level -= 1;
				}
			}
			level = Global.AssertRange(level, 0, 249);
			defense += GetFixedGrowthCurveData(growthCurveID).arrayExperience[level];
		}
		
		for (int equipment = 0; equipment < 4; equipment++)	{
			defense += GetEquipmentDefense(memberIndex, (CCharacterData.EQUIPMENT)equipment);
		}

		return defense;
	}
	
	/// <summary>
	/// キャラクターのLUCK取得
	/// </summary>
	/// <param name='characterID'>
	/// 対象キャラクタのCharacterId
	/// </param>
	public static int GetCharacterGather(int characterID)
	{
		// LUCK has no growth curve: only base gather plus the four slots' equipment LUCK.
		CFixedCharacterData fixedCharacterData = GetFixedCharacterData(characterID);
		if (fixedCharacterData == null) {
			Global.Assert(false);
			return 0;
		}
		
		int gather = fixedCharacterData.gather;
		for (int equipment = 0; equipment < 4; equipment++)	{
			gather += GetEquipmentGather(characterID, (CCharacterData.EQUIPMENT)equipment);
		}

		return gather;
	}
	
	/// <summary>
	/// メンバーのLUCK取得
	/// </summary>
	/// <param name='memberIndex'>
	/// パーティーのメンバーID
	/// </param>
	public static int GetMemberGather(CPartyData.MEMBER memberIndex)
	{
		// Member LUCK: base from the character, equipment through the battle slot lookup.
		if (CPartyData.IsMemberIndexValid(memberIndex) == false) {
			Global.Assert(false);
			return 0;
		}
		
		int characterID = CPartyData.IsMemberIndexValid(memberIndex) ? GetActivePartyCharacterID(memberIndex) : GetFriendCharacterData().GetCharacterID();
		if (IsCharacterIDValid(characterID) == false) {
			Global.Assert(false);
			return 0;
		}
	
		CFixedCharacterData fixedCharacterData = GetFixedCharacterData(characterID);
		if (fixedCharacterData == null) {
			Global.Assert(false);
			return 0;
		}
		
		int gather = fixedCharacterData.gather;
		for (int equipment = 0; equipment < 4; equipment++)	{
			gather += GetEquipmentGather(memberIndex, (CCharacterData.EQUIPMENT)equipment);
		}

		return gather;
	}
	
	/// <summary>
	/// キャラクターの移動力取得
	/// </summary>
	/// <param name='characterID'>
	/// 対象キャラクタのCharacterId
	/// </param>
	public static int GetCharacterMove(int characterID)
	{
		// Move takes the single largest equipment bonus, not the sum, and caps the total at 6.
		CFixedCharacterData fixedCharacterData = GetFixedCharacterData(characterID);
		if (fixedCharacterData == null) {
			Global.Assert(false);
			return 0;
		}
		
		int move = fixedCharacterData.move;
		int moveMax = 0;
		// Example: base 4 with slot bonuses 1, 2, 0, 0 gives moveMax 2 and a result of 6. Base 5
		// with the same slots gives 7, which is capped to 6.
		for (int equipment = 0; equipment < 4; equipment++)	{
			int m = GetEquipmentMove(characterID, (CCharacterData.EQUIPMENT)equipment);
			if (moveMax < m) {
				moveMax = m;
			}
		}

		return (move + moveMax > 6) ? 6 : (move + moveMax);
	}
	
	/// <summary>
	/// メンバーの移動力取得
	/// </summary>
	/// <param name='memberIndex'>
	/// パーティーのメンバーID
	/// </param>
	public static int GetMemberMove(CPartyData.MEMBER memberIndex)
	{
		// Member move follows the same max-then-cap rule, but each slot goes through the battle
		// lookup.
		if (CPartyData.IsMemberIndexValid(memberIndex) == false) {
			Global.Assert(false);
			return 0;
		}
		
		int characterID = CPartyData.IsMemberIndexValid(memberIndex) ? GetActivePartyCharacterID(memberIndex) : GetFriendCharacterData().GetCharacterID();
		if (IsCharacterIDValid(characterID) == false) {
			Global.Assert(false);
			return 0;
		}
	
		CFixedCharacterData fixedCharacterData = GetFixedCharacterData(characterID);
		if (fixedCharacterData == null) {
			Global.Assert(false);
			return 0;
		}
		
		int move = fixedCharacterData.move;
		int moveMax = 0;
		for (int equipment = 0; equipment < 4; equipment++)	{
			int m = GetEquipmentMove(memberIndex, (CCharacterData.EQUIPMENT)equipment);
			if (moveMax < m) {
				moveMax = m;
			}
		}

		return (move + moveMax > 6) ? 6 : (move + moveMax);
	}
	
	/// <summary>
	/// パラメータが一致するイベントボーナスの合計を取得
	/// </summary>
	/// <param name='memberIndex'>
	/// 対象キャラのパーティメンバーID
	/// </param>
	/// <param name='targetCategory'>
	/// 比較対象のカテゴリ
	/// </param>
	/// <param name='targetParam'>
	/// 比較対象のパラメータ
	/// </param>
	/// <param name='paramMax'>
	/// 一致する増加分の合計
	/// </param>
	public static void GetEventParameterBonus(CPartyData.MEMBER memberIndex, CFixedPropertyData.PROPERTY_CATEGORY targetCategory, int targetParam, out int paramMax)
	{
		// The out value is cleared first, so every early return reports 0.
		paramMax = 0;

		if (CPartyData.IsMemberIndexValid(memberIndex) == false) {
			Global.Assert(false);
			return;
		}
		
		int characterID = CPartyData.IsMemberIndexValid(memberIndex) ? GetActivePartyCharacterID(memberIndex) : GetFriendCharacterData().GetCharacterID();
		if (IsCharacterIDValid(characterID) == false) {
			// An invalid character ID returns 0 here without asserting.
			return;
		}

		if (CFixedPropertyData.IsPropertyCategoryIDValid(targetCategory) == false) {
			Global.Assert(false);
			return;
		}
		
		int paramMaxTmp = 0;

		// Only the four fixed properties of each equipped item type are read here; the container's
		// own property slots are not.
		for (int equipment = 0; equipment < 4; equipment++)	{
			
			CContainerData containerData = null;
			
			if (CPartyData.IsMemberIndexValid(memberIndex)) {
				ulong containerIndex = GetActivePartyEquipmentContainerIndex(memberIndex, (CCharacterData.EQUIPMENT)equipment);
				if (CValiableDataMgr.IsValidContainerID(containerIndex) == false) {
					continue;
				}
	
				containerData = GetContainerData(containerIndex);
			} else {
				containerData = GetFriendCharacterData().GetEquipmentItem((CCharacterData.EQUIPMENT)equipment);
			}
			
			if (containerData == null) {
				Global.Assert(false);
				continue;
			}
			
			int itemID = containerData.GetItemID();
			if (IsItemIDValid(itemID) == false) {
				Global.Assert(!CPartyData.IsMemberIndexValid(memberIndex));
				continue;
			}
					
			for (int prop = 0; prop < 4; prop++){
		
				CFixedItemData fixedItemData = GetFixedItemData(itemID);
				int propertyID = 0;
				
				if (prop == 0) {
					propertyID = fixedItemData.GetEquipmentProperty1();
				} else if (prop == 1) {
					propertyID = fixedItemData.GetEquipmentProperty2();
				} else if (prop == 2) {
					propertyID = fixedItemData.GetEquipmentProperty3();
				} else if (prop == 3) {
					propertyID = fixedItemData.GetEquipmentProperty4();
				}
				
				// A property ID of 0 or below marks an empty entry and is skipped.
				if (propertyID <= 0) {
					continue;
				}
                
                // 現在位置取得
                int	worldID = GetFixedAreaData(GetActiveAreaID()).worldID;

                // The worldID above comes from the active area, so the same equipment can give
                // different totals in different areas.
                CFixedPropertyData propertyData = GetFixedPropertyData(propertyID);
                if (propertyData == null) {
                    continue;
                }

				// 比較対象の行に一致するかチェック
				for (int i = 0; i < 2; i++) {
					var category = propertyData.arrayEffect[i].category;
					if (CFixedPropertyData.IsPropertyCategoryIDValid(category) == false) {
						continue;
					}

					// A row matches when its category equals targetCategory, its param1 equals the
					// current worldID and its param2 equals targetParam. Its param3 is then added.
					// Example: two matching rows with param3 5 and 3 give 8.
					if (category == targetCategory) {
						// ワールドIDとプロパティカテゴリとパラメータが同じかチェック
						if ((propertyData.arrayEffect[i].param1 == worldID) && (propertyData.arrayEffect[i].param2 == targetParam)) {
							{
                                // 行動データの増加分パラメータ取得
                                int	increaseValue = propertyData.arrayEffect[i].param3;
							
								// 増加分の合計をセットする
								paramMaxTmp = paramMaxTmp + increaseValue;
							}
							
						}
					}
				}
				
			}
			
		}
		// The sum is written to the out parameter only after all four slots have been walked.
		paramMax = paramMaxTmp;
	}
	
	/// <summary>
	/// 装備プロパティの効果値の合計を取得
	/// </summary>
	/// <returns>
	/// 一致する効果値の合計
	/// </returns>
	/// <param name='memberIndex'>
	/// パーティーのメンバーID
	/// </param>
	/// <param name='targetCategory'>
	/// プロパティーパラメータ
	/// </param>
	public static int GetMonsterDropProbability(CPartyData.MEMBER memberIndex, CFixedPropertyData.PROPERTY_CATEGORY targetCategory, int EffectCategory)
	{
		// Sums one chosen parameter of every effect row whose category matches targetCategory,
		// across the member's four slots.
		if (CPartyData.IsMemberIndexValid(memberIndex) == false) {
			Global.Assert(false);
			return 0;
		}
		
		int characterID = CPartyData.IsMemberIndexValid(memberIndex) ? GetActivePartyCharacterID(memberIndex) : GetFriendCharacterData().GetCharacterID();
		if (IsCharacterIDValid(characterID) == false) {
			return 0;
		}

		if (CFixedPropertyData.IsPropertyCategoryIDValid(targetCategory) == false) {
			Global.Assert(false);
			return 0;
		}

		int paramMax = 0;
		int param1 = 0;
		
		for (int equipment = 0; equipment < 4; equipment++)	{
			
			CContainerData containerData = null;
			
			if (CPartyData.IsMemberIndexValid(memberIndex)) {
				ulong containerIndex = GetActivePartyEquipmentContainerIndex(memberIndex, (CCharacterData.EQUIPMENT)equipment);
				if (CValiableDataMgr.IsValidContainerID(containerIndex) == false) {
					continue;
				}
				
				containerData = GetContainerData(containerIndex);
			} else {
				containerData = GetFriendCharacterData().GetEquipmentItem((CCharacterData.EQUIPMENT)equipment);
			}
			
			if (containerData == null) {
				Global.Assert(false);
				continue;
			}
			
			int itemID = containerData.GetItemID();
			if (IsItemIDValid(itemID) == false) {
				Global.Assert(!CPartyData.IsMemberIndexValid(memberIndex));
				continue;
			}
			
			CFixedItemData itemData = GetFixedItemData(itemID);
			if (itemData == null) {
				Global.Assert(false);
				continue;
			}
			
			// PARTNER_CHARA items also contribute their four fixed item properties. Other items
			// contribute only their container slots.
			bool isItemExtra = itemData.category == CFixedItemData.ITEM_CATEGORY_TAG.PARTNER_CHARA;
			// The delegate captures paramMax, so the total carries over all slots. EffectCategory
			// 0 reads param1, 1 reads param2 and any other value reads param3.
			Action<CFixedPropertyData>	setReadPriority = delegate(CFixedPropertyData propertyData) {
				if (propertyData == null) {
					return;
				}
				
				// 比較対象の行に一致するかチェック
				for (int i = 0; i < 2; i++) {
					var category = propertyData.arrayEffect[i].category;
					if (CFixedPropertyData.IsPropertyCategoryIDValid(category) == false) {
						continue;
					}
						
					if (category == targetCategory) {
						if( EffectCategory == 0 ){
							param1 = propertyData.arrayEffect[i].param1;
						}else if( EffectCategory == 1 ){
							param1 = propertyData.arrayEffect[i].param2;
						}else{
							param1 = propertyData.arrayEffect[i].param3;
						}

						// 増加分の合計をセットする
						paramMax = paramMax + param1;
						
					}
				}
			};

			// Each of the container's five property slots is offered to the delegate; null lookups
			// add nothing.
			for (int i = 0; i < 5; i++) {
				int propertyID = containerData.GetProperty(i);
				CFixedPropertyData propertyData = GetFixedPropertyData(propertyID);
				setReadPriority(propertyData);
			}
			
			if (isItemExtra) {
				setReadPriority(GetFixedPropertyData(itemData.GetEquipmentProperty1()));
				setReadPriority(GetFixedPropertyData(itemData.GetEquipmentProperty2()));
				setReadPriority(GetFixedPropertyData(itemData.GetEquipmentProperty3()));
				setReadPriority(GetFixedPropertyData(itemData.GetEquipmentProperty4()));
			}
		}
		// With no matching rows the result is 0.
		return paramMax;
	}
	
	/// <summary>
	/// キャラクターが装備しているプロパティの最大増加分を取得
	/// </summary>
	/// <returns>
	/// キャラクターが装備しているプロパティの最大増加分
	/// </returns>
	/// <param name='characterID'>
	/// キャラクターIDO
	/// </param>
	/// <param name='targetCategory'>
	/// プロパティーパラメータ
	/// </param>
	public static int GetCharacterPropertyParam1Max(int characterID, CFixedPropertyData.PROPERTY_CATEGORY targetCategory)
	{
		// Returns the largest param1 among rows matching targetCategory, over the character
		// record's own four slots.
		CCharacterData characterData = GetCharacterData(characterID);
		if (characterData == null) {
			Global.Assert(false);
			return 0;
		}
		
		if (CFixedPropertyData.IsPropertyCategoryIDValid(targetCategory) == false) {
			Global.Assert(false);
			return 0;
		}
		
		// Starts at 0, so only positive param1 values can win and no match gives 0.
		int param1Max = 0;
		
		for (int equipment = 0; equipment < 4; equipment++)	{
			
			ulong containerIndex = characterData.GetEquipmentContainerID((CCharacterData.EQUIPMENT)equipment);
			if (CValiableDataMgr.IsValidContainerID(containerIndex) == false) {
				continue;
			}
			
			CContainerData containerData = GetContainerData(containerIndex);
			if (containerData == null) {
				Global.Assert(false);
				continue;
			}
			
			int itemID = containerData.GetItemID();
			// A slot with a valid container but an invalid item ID asserts and is skipped.
			if (IsItemIDValid(itemID) == false) {
				Global.Assert(false);
				continue;
			}
			
			CFixedItemData itemData = GetFixedItemData(itemID);
			if (itemData == null) {
				Global.Assert(false);
				continue;
			}
			
			// As in the drop method, fixed item properties count only for PARTNER_CHARA items.
			bool isItemExtra = itemData.category == CFixedItemData.ITEM_CATEGORY_TAG.PARTNER_CHARA;
			Action<CFixedPropertyData>	setParam1Max = delegate(CFixedPropertyData propertyData) {
				if (propertyData == null) {
					return;
				}

				// 比較対象の行に一致するかチェック
				for (int i = 0; i < 2; i++) {
					var category = propertyData.arrayEffect[i].category;
					if (CFixedPropertyData.IsPropertyCategoryIDValid(category) == false) {
						continue;
					}

					// プロパティカテゴリが同じかチェック
					if (category == targetCategory) {
						// 比較対象より大きいかチェック
						int param1 = propertyData.arrayEffect[i].param1;
						// Equal or smaller values are skipped. Example: matching rows with param1
						// 3, 7 and 5 give 7.
						if (param1 <= param1Max) {
							continue;
						}
						
						param1Max = param1;
					}
				}
			};

			for (int i = 0; i < 5; i++) {
				int propertyID = containerData.GetProperty(i);
				CFixedPropertyData fixedPropertyData = GetFixedPropertyData(propertyID);
				setParam1Max(fixedPropertyData);
			}
			
			if (isItemExtra) {
				setParam1Max(GetFixedPropertyData(itemData.GetEquipmentProperty1()));
				setParam1Max(GetFixedPropertyData(itemData.GetEquipmentProperty2()));
				setParam1Max(GetFixedPropertyData(itemData.GetEquipmentProperty3()));
				setParam1Max(GetFixedPropertyData(itemData.GetEquipmentProperty4()));
			}
		}
		return param1Max;
	}
	
	/// <summary>
	/// メンバーが装備しているプロパティの最大増加分を取得
	/// </summary>
	/// <returns>
	/// キャラクターが装備しているプロパティの最大増加分
	/// </returns>
	/// <param name='memberIndex'>
	/// パーティーのメンバーID
	/// </param>
	/// <param name='targetCategory'>
	/// プロパティーパラメータ
	/// </param>
	public static int GetMemberPropertyParam1Max(CPartyData.MEMBER memberIndex, CFixedPropertyData.PROPERTY_CATEGORY targetCategory)
	{
		// Member version of the param1 maximum: it uses the battle slot lookup, and an invalid
		// character ID gives 0 without asserting.
		if (CPartyData.IsMemberIndexValid(memberIndex) == false) {
			Global.Assert(false);
			return 0;
		}
		
		int characterID = CPartyData.IsMemberIndexValid(memberIndex) ? GetActivePartyCharacterID(memberIndex) : GetFriendCharacterData().GetCharacterID();
		if (IsCharacterIDValid(characterID) == false) {
			return 0;
		}

		if (CFixedPropertyData.IsPropertyCategoryIDValid(targetCategory) == false) {
			Global.Assert(false);
			return 0;
		}
		
		int param1Max = 0;
		
		for (int equipment = 0; equipment < 4; equipment++)	{
			
			CContainerData containerData = null;
			
			if (CPartyData.IsMemberIndexValid(memberIndex)) {
				ulong containerIndex = GetActivePartyEquipmentContainerIndex(memberIndex, (CCharacterData.EQUIPMENT)equipment);
				if (CValiableDataMgr.IsValidContainerID(containerIndex) == false) {
					continue;
				}
				
				containerData = GetContainerData(containerIndex);
			} else {
				containerData = GetFriendCharacterData().GetEquipmentItem((CCharacterData.EQUIPMENT)equipment);
			}
			
			if (containerData == null) {
				Global.Assert(false);
				continue;
			}
			int itemID = containerData.GetItemID();
			if (IsItemIDValid(itemID) == false) {
				Global.Assert(!CPartyData.IsMemberIndexValid(memberIndex));
				continue;
			}
			
			CFixedItemData itemData = GetFixedItemData(itemID);
			if (itemData == null) {
				Global.Assert(false);
				continue;
			}
			
			bool isItemExtra = itemData.category == CFixedItemData.ITEM_CATEGORY_TAG.PARTNER_CHARA;
			// Same max rule as the character version: keep a matching row's param1 only if it
			// beats the current maximum.
			Action<CFixedPropertyData>	setParam1Max = delegate(CFixedPropertyData propertyData) {
				if (propertyData == null) {
					return;
				}

				// 比較対象の行に一致するかチェック
				for (int i = 0; i < 2; i++) {
					var category = propertyData.arrayEffect[i].category;
					if (CFixedPropertyData.IsPropertyCategoryIDValid(category) == false) {
						continue;
					}

					// プロパティカテゴリが同じかチェック
					if (category == targetCategory) {
						// 比較対象より大きいかチェック
						int param1 = propertyData.arrayEffect[i].param1;
						if (param1 <= param1Max) {
							continue;
						}
						
						param1Max = param1;
					}
				}
			};

			for (int i = 0; i < 5; i++) {
				int propertyID = containerData.GetProperty(i);
				CFixedPropertyData fixedPropertyData = GetFixedPropertyData(propertyID);
				setParam1Max(fixedPropertyData);
			}
			
			if (isItemExtra) {
				setParam1Max(GetFixedPropertyData(itemData.GetEquipmentProperty1()));
				setParam1Max(GetFixedPropertyData(itemData.GetEquipmentProperty2()));
				setParam1Max(GetFixedPropertyData(itemData.GetEquipmentProperty3()));
				setParam1Max(GetFixedPropertyData(itemData.GetEquipmentProperty4()));
			}
		}
		return param1Max;
	}
	
	
	/// <summary>
	/// キャラクターが装備しているプロパティの最大増加分を取得
	/// </summary>
	/// <returns>
	/// キャラクターが装備しているプロパティの最大増加分
	/// </returns>
	/// <param name='characterID'>
	/// キャラクターIDO
	/// </param>
	/// <param name='targetCategory'>
	/// プロパティカテゴリ
	/// </param>
	/// <param name='targetParam1'>
	/// プロパティパラメータ１
	/// </param>
	/// <param name='outParam2'>
	/// 増加分取得値
	/// </param>
	/// <param name='outParam3'>
	/// 効果時間取得値
	/// </param>
	public static void GetCharacterPropertyParam2Max(int characterID, CFixedPropertyData.PROPERTY_CATEGORY targetCategory, int targetParam1, out int outParam2, out int outParam3)
	{
		// Both outs are cleared first, so early returns report 0 and 0.
		outParam2 = 0;
		outParam3 = 0;

		// Working copies are updated while scanning and copied to the outs only at the end.
		int _outParam2 = 0;
		int _outParam3 = 0;
		
		CCharacterData characterData = GetCharacterData(characterID);
		if (characterData == null) {
			Global.Assert(false);
			return;
		}
		
		if (CFixedPropertyData.IsPropertyCategoryIDValid(targetCategory) == false) {
			Global.Assert(false);
			return;
		}
		
		for (int equipment = 0; equipment < 4; equipment++)	{
			
			ulong containerIndex = characterData.GetEquipmentContainerID((CCharacterData.EQUIPMENT)equipment);
			if (CValiableDataMgr.IsValidContainerID(containerIndex) == false) {
				continue;
			}
			
			CContainerData containerData = GetContainerData(containerIndex);
			if (containerData == null) {
				Global.Assert(false);
				continue;
			}

			int itemID = containerData.GetItemID();
			if (IsItemIDValid(itemID) == false) {
				Global.Assert(false);
				continue;
			}
			
			CFixedItemData itemData = GetFixedItemData(itemID);
			if (itemData == null) {
				Global.Assert(false);
				continue;
			} 

			bool isItemExtra = itemData.category == CFixedItemData.ITEM_CATEGORY_TAG.PARTNER_CHARA;
			Action<CFixedPropertyData>	setParam2Max = delegate(CFixedPropertyData propertyData) {
				if (propertyData == null) {
					return;
				}

				// 比較対象の行に一致するかチェック
				for (int i = 0; i < 2; i++) {
					var category = propertyData.arrayEffect[i].category;
					if (CFixedPropertyData.IsPropertyCategoryIDValid(category) == false) {
						continue;
					}

					// プロパティカテゴリが同じかチェック
					if (category != targetCategory) {
						continue;
					}
					
					// プロパティパラメータ１が同じかチェック
					int param1 = propertyData.arrayEffect[i].param1;
					// For ATTRIBUTE_ATTACK and ATTRIBUTE_DEFENSE, a row whose param1 is 5 matches
					// any targetParam1. Other categories need param1 to equal targetParam1
					// exactly.
					bool targetParam1Check = (targetCategory == CFixedPropertyData.PROPERTY_CATEGORY.ATTRIBUTE_ATTACK || targetCategory == CFixedPropertyData.PROPERTY_CATEGORY.ATTRIBUTE_DEFENSE);
					if (targetParam1Check) {
						if ((param1 != 5) && (param1 != targetParam1)) {
							continue;
						}
					} else {
						if ((param1 != targetParam1)) {
							continue;
						}
					}

					// プロパティデータの方が強い効果かチェック
					int param2 = propertyData.arrayEffect[i].param2;
					// For CHANGE_PARAMETER_TEMPORARILY and CHANGE_PARAMETER_TEMPORARILY_FIX, a row
					// replaces the held value only when its param2 is not greater. For other
					// categories it replaces only when not smaller. The held value starts at 0.
					bool recastCheck = (targetCategory == CFixedPropertyData.PROPERTY_CATEGORY.CHANGE_PARAMETER_TEMPORARILY || targetCategory == CFixedPropertyData.PROPERTY_CATEGORY.CHANGE_PARAMETER_TEMPORARILY_FIX);
					if (recastCheck) {
						if ((param2 > _outParam2)) {
							continue;
						}
					} else {
						if ((param2 < _outParam2)) {
							continue;
						}
					}
					
					// Ties also replace, so the last equal match wins. param3 always comes from
					// the same row as the kept param2.
					_outParam2 = param2;
					_outParam3 = propertyData.arrayEffect[i].param3;
				}
			};

			for (int i = 0; i < 5; i++) {
				int propertyID = containerData.GetProperty(i);
				CFixedPropertyData fixedPropertyData = GetFixedPropertyData(propertyID);
				setParam2Max(fixedPropertyData);
			}
			
			// Only PARTNER_CHARA items also offer their four fixed item properties to the
			// comparison.
			if (isItemExtra) {
				setParam2Max(GetFixedPropertyData(itemData.GetEquipmentProperty1()));
				setParam2Max(GetFixedPropertyData(itemData.GetEquipmentProperty2()));
				setParam2Max(GetFixedPropertyData(itemData.GetEquipmentProperty3()));
				setParam2Max(GetFixedPropertyData(itemData.GetEquipmentProperty4()));
			}
		}
		// Publishes the kept param2 and its paired param3.
		outParam2 = _outParam2;
		outParam3 = _outParam3;
	}
}
