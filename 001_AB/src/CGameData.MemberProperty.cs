/*
 * Answers questions about what a party member's or a character's equipment provides. Each of the
 * four equipment slots can hold a container with an item and five property IDs, and a
 * partner-category item adds four more property IDs from its fixed item data. For each property,
 * the code reads two effects, each with a category and param1 to param3. Most member methods
 * validate the party position, resolve its character, walk the slots and pass each property to a
 * local delegate that folds matching effects into captured locals, which are copied to out
 * parameters or into the caller's array once the walk ends. The remaining methods total equipment
 * costs, check a party against quest member limits to pick a message, and map a weapon's color
 * charge to an icon name. Failed checks are passed to Global.Assert and generally leave defaults
 * such as 0, false or null.
 */
using System;
using UnityEngine;

public static partial class CGameData
{
	/// <summary>
	/// Finds, across the member's equipped items, the effect that matches targetCategory and
	/// targetParam1 with the best param2. It returns that param2 together with the param3 from the
	/// same effect; both outputs are 0 when nothing matches or a check fails.
	/// </summary>
	public static void GetMemberPropertyParam2Max(CPartyData.MEMBER memberIndex, CFixedPropertyData.PROPERTY_CATEGORY targetCategory, int targetParam1, out int outParam2, out int outParam3)
	{
		// Outputs are zeroed first so every early exit (bad member, bad character, bad category,
		// missing container) leaves 0 and 0.
		outParam2 = 0;
		outParam3 = 0;
		// C# does not let an anonymous method capture out parameters, so the running best lives in
		// these locals. The delegate below updates them, and they are copied out once all slots
		// are scanned.
		int maxParam2 = 0;
		int maxParam3 = 0;
		if (!CPartyData.IsMemberIndexValid(memberIndex))
		{
			Global.Assert(false, "不正な member");
		}
		else
		{
			int characterID = (!CPartyData.IsMemberIndexValid(memberIndex)) ? CGameData.GetFriendCharacterData().GetCharacterID() : CGameData.GetActivePartyCharacterID(memberIndex);
			// An invalid character ID, for example an empty party position, ends the method
			// without an assertion, leaving 0 and 0.
			if (CGameData.IsCharacterIDValid(characterID))
			{
				if (!CFixedPropertyData.IsPropertyCategoryIDValid(targetCategory))
				{
					Global.Assert(false, "不正な category");
				}
				else
				{
					// Walks the four equipment slots by casting 0 to 3 to
					// CCharacterData.EQUIPMENT; slot order matters because a tie in param2 goes to
					// the later effect.
					for (int i = 0; i < 4; i++)
					{
						CContainerData containerData = null;
						if (CPartyData.IsMemberIndexValid(memberIndex))
						{
							ulong activePartyEquipmentContainerIndex = CGameData.GetActivePartyEquipmentContainerIndex(memberIndex, (CCharacterData.EQUIPMENT)i);
							// An invalid container ID means nothing is equipped in this slot, so
							// it is skipped rather than treated as an error.
							if (!CValiableDataMgr.IsValidContainerID(activePartyEquipmentContainerIndex))
							{
								continue;
							}
							containerData = CGameData.GetContainerData(activePartyEquipmentContainerIndex);
						}
						else
						{
							containerData = CGameData.GetFriendCharacterData().GetEquipmentItem((CCharacterData.EQUIPMENT)i);
						}
						// Returning here discards whatever earlier slots matched, since outParam2
						// and outParam3 are only assigned after the loop.
						if (containerData == null)
						{
							Global.Assert(false, "不正な container");
							return;
						}
						int itemID = containerData.GetItemID();
						// An equipped container whose item ID is invalid is passed to
						// Global.Assert, and the slot contributes nothing.
						if (!CGameData.IsItemIDValid(itemID))
						{
							Global.Assert(!CPartyData.IsMemberIndexValid(memberIndex), "装備が外れている");
						}
						else
						{
							CFixedItemData fixedItemData = CGameData.GetFixedItemData(itemID);
							if (fixedItemData == null)
							{
								Global.Assert(false, "不正な item fixed data");
							}
							else
							{
								// Partner items carry four extra properties in their fixed item
								// data; these are fed to the same delegate after the container's
								// own five.
								bool isPartner = fixedItemData.category == CFixedItemData.ITEM_CATEGORY_TAG.PARTNER_CHARA;
								// Checks both effects of one property and ignores a null property.
								// Each accepted effect overwrites maxParam2 and maxParam3
								// together, so the returned pair always comes from a single
								// effect.
								Action<CFixedPropertyData> action = delegate(CFixedPropertyData propertyData)
								{
									if (propertyData != null)
									{
										for (int k = 0; k < 2; k++)
										{
											CFixedPropertyData.PROPERTY_CATEGORY category = propertyData.arrayEffect[k].category;
											if (!CFixedPropertyData.IsPropertyCategoryIDValid(category))
											{
												continue;
											}
											if (category != targetCategory)
											{
												continue;
											}
											int param1 = propertyData.arrayEffect[k].param1;
											// For attribute attack and defense, an effect whose
											// param1 is 5 matches whatever targetParam1 was asked
											// for; every other category needs an exact param1
											// match.
											if (targetCategory == CFixedPropertyData.PROPERTY_CATEGORY.ATTRIBUTE_ATTACK || targetCategory == CFixedPropertyData.PROPERTY_CATEGORY.ATTRIBUTE_DEFENSE)
											{
												if (param1 != 5 && param1 != targetParam1)
												{
													continue;
												}
											}
											else if (param1 != targetParam1)
											{
												continue;
											}
											int param2 = propertyData.arrayEffect[k].param2;
											// These two categories keep the lowest param2 instead
											// of the highest. Because maxParam2 starts at 0, only
											// values of 0 or below are taken: effects with param2
											// -10, then -20, then 5 leave -20, since -10 and -20
											// pass and 5 is skipped.
											if (targetCategory == CFixedPropertyData.PROPERTY_CATEGORY.CHANGE_PARAMETER_TEMPORARILY || targetCategory == CFixedPropertyData.PROPERTY_CATEGORY.CHANGE_PARAMETER_TEMPORARILY_FIX)
											{
												if (param2 > maxParam2)
												{
													continue;
												}
											}
											else if (param2 < maxParam2)
											{
												continue;
											}
											// For other categories the test above keeps the
											// highest param2 and lets a tie replace the earlier
											// pick. Effects (30, 2) then (30, 7) give outParam2 30
											// and outParam3 7, and a negative param2 never beats
											// the starting 0.
											maxParam2 = param2;
											maxParam3 = propertyData.arrayEffect[k].param3;
										}
									}
								};
								// Each container holds five property slots read by index. Their
								// IDs are resolved to fixed property data, which may be null; the
								// delegate skips null.
								for (int j = 0; j < 5; j++)
								{
									int property = containerData.GetProperty(j);
									CFixedPropertyData fixedPropertyData = CGameData.GetFixedPropertyData(property);
									action(fixedPropertyData);
								}
								if (isPartner)
								{
									action(CGameData.GetFixedPropertyData(fixedItemData.GetEquipmentProperty1()));
									action(CGameData.GetFixedPropertyData(fixedItemData.GetEquipmentProperty2()));
									action(CGameData.GetFixedPropertyData(fixedItemData.GetEquipmentProperty3()));
									action(CGameData.GetFixedPropertyData(fixedItemData.GetEquipmentProperty4()));
								}
							}
						}
					}
					// Reached only when all four slots were processed without hitting the
					// missing-container return.
					outParam2 = maxParam2;
					outParam3 = maxParam3;
				}
			}
		}
	}

	/// <summary>
	/// Returns the largest param3 among effects matching targetCategory, targetParam1 and
	/// targetParam2 across the member's equipment, or 0 when none match. It walks the slots and
	/// properties the same way as GetMemberPropertyParam2Max.
	/// </summary>
	public static void GetMemberPropertyParamIn2Out1Max(CPartyData.MEMBER memberIndex, CFixedPropertyData.PROPERTY_CATEGORY targetCategory, int targetParam1, int targetParam2, out int outParam3)
	{
		outParam3 = 0;
		// Kept as a local because the delegate cannot capture the out parameter; it is copied to
		// outParam3 after the loop.
		int maxParam3 = 0;
		if (!CPartyData.IsMemberIndexValid(memberIndex))
		{
			Global.Assert(false, "不正な member");
		}
		else
		{
			int characterID = (!CPartyData.IsMemberIndexValid(memberIndex)) ? CGameData.GetFriendCharacterData().GetCharacterID() : CGameData.GetActivePartyCharacterID(memberIndex);
			if (CGameData.IsCharacterIDValid(characterID))
			{
				if (!CFixedPropertyData.IsPropertyCategoryIDValid(targetCategory))
				{
					Global.Assert(false, "不正な category");
				}
				else
				{
					for (int i = 0; i < 4; i++)
					{
						CContainerData containerData = null;
						if (CPartyData.IsMemberIndexValid(memberIndex))
						{
							ulong activePartyEquipmentContainerIndex = CGameData.GetActivePartyEquipmentContainerIndex(memberIndex, (CCharacterData.EQUIPMENT)i);
							if (!CValiableDataMgr.IsValidContainerID(activePartyEquipmentContainerIndex))
							{
								continue;
							}
							containerData = CGameData.GetContainerData(activePartyEquipmentContainerIndex);
						}
						else
						{
							containerData = CGameData.GetFriendCharacterData().GetEquipmentItem((CCharacterData.EQUIPMENT)i);
						}
						if (containerData == null)
						{
							Global.Assert(false, "不正な container");
							// The early return leaves outParam3 at 0 even if earlier slots already
							// matched.
							return;
						}
						int itemID = containerData.GetItemID();
						if (!CGameData.IsItemIDValid(itemID))
						{
							Global.Assert(!CPartyData.IsMemberIndexValid(memberIndex), "装備が外れている");
						}
						else
						{
							CFixedItemData fixedItemData = CGameData.GetFixedItemData(itemID);
							if (fixedItemData == null)
							{
								Global.Assert(false, "不正な item fixed data");
							}
							else
							{
								bool isPartner = fixedItemData.category == CFixedItemData.ITEM_CATEGORY_TAG.PARTNER_CHARA;
								Action<CFixedPropertyData> action = delegate(CFixedPropertyData propertyData)
								{
									if (propertyData != null)
									{
										for (int k = 0; k < 2; k++)
										{
											CFixedPropertyData.PROPERTY_CATEGORY category = propertyData.arrayEffect[k].category;
											if (CFixedPropertyData.IsPropertyCategoryIDValid(category))
											{
												if (category == targetCategory)
												{
													int param1 = propertyData.arrayEffect[k].param1;
													if (param1 == targetParam1)
													{
														int param2 = propertyData.arrayEffect[k].param2;
														// For REQUEST_POINT_ATTACK the param2 check is
														// waived, so any param2 matches once category and
														// param1 agree.
														if (param2 == targetParam2 || targetCategory == CFixedPropertyData.PROPERTY_CATEGORY.REQUEST_POINT_ATTACK)
														{
															int param3 = propertyData.arrayEffect[k].param3;
															// Because maxParam3 starts at 0, a negative param3
															// never wins. Values 4, 9 and 9 give 9; the >= only
															// matters for ties, which carry the same value.
															if (param3 >= maxParam3)
															{
																maxParam3 = param3;
															}
														}
													}
												}
											}
										}
									}
								};
								for (int j = 0; j < 5; j++)
								{
									int property = containerData.GetProperty(j);
									CFixedPropertyData fixedPropertyData = CGameData.GetFixedPropertyData(property);
									action(fixedPropertyData);
								}
								if (isPartner)
								{
									action(CGameData.GetFixedPropertyData(fixedItemData.GetEquipmentProperty1()));
									action(CGameData.GetFixedPropertyData(fixedItemData.GetEquipmentProperty2()));
									action(CGameData.GetFixedPropertyData(fixedItemData.GetEquipmentProperty3()));
									action(CGameData.GetFixedPropertyData(fixedItemData.GetEquipmentProperty4()));
								}
							}
						}
					}
					outParam3 = maxParam3;
				}
			}
		}
	}

	/// <summary>
	/// Reports whether any item equipped on the character, looked up by character ID rather than by
	/// party position, has an effect of targetCategory. It checks the container's properties and,
	/// for partner items, the four fixed equipment properties, returning true at the first match.
	/// Parameters beyond the category are not compared.
	/// </summary>
	public static bool GetCharacterPropertyFlag(int characterID, CFixedPropertyData.PROPERTY_CATEGORY targetCategory)
	{
		CCharacterData characterData = CGameData.GetCharacterData(characterID);
		bool result;
		if (characterData == null)
		{
			Global.Assert(false, "不正な character data");
			result = false;
		}
		else if (!CFixedPropertyData.IsPropertyCategoryIDValid(targetCategory))
		{
			Global.Assert(false, "不正な category");
			result = false;
		}
		else
		{
			for (int i = 0; i < 4; i++)
			{
				// Reads the slot through the character's own data; an invalid container ID means
				// an empty slot and is skipped silently.
				ulong equipmentContainerID = characterData.GetEquipmentContainerID((CCharacterData.EQUIPMENT)i);
				if (CValiableDataMgr.IsValidContainerID(equipmentContainerID))
				{
					CContainerData containerData = CGameData.GetContainerData(equipmentContainerID);
					// Unlike the member-based methods, a missing container here is asserted and
					// the remaining slots are still checked.
					if (containerData == null)
					{
						Global.Assert(false, "不正な container data");
					}
					else
					{
						int itemID = containerData.GetItemID();
						if (!CGameData.IsItemIDValid(itemID))
						{
							Global.Assert(false, "不正な装備状態");
						}
						else
						{
							CFixedItemData fixedItemData = CGameData.GetFixedItemData(itemID);
							if (fixedItemData == null)
							{
								Global.Assert(false, "アイテムマスタエラー(4) itemID=" + itemID + "αが存在しない");
							}
							else
							{
								bool isPartner = fixedItemData.category == CFixedItemData.ITEM_CATEGORY_TAG.PARTNER_CHARA;
								for (int j = 0; j < 5; j++)
								{
									int property = containerData.GetProperty(j);
									CFixedPropertyData fixedPropertyData = CGameData.GetFixedPropertyData(property);
									if (fixedPropertyData != null)
									{
										for (int k = 0; k < 2; k++)
										{
											CFixedPropertyData.PROPERTY_CATEGORY category = fixedPropertyData.arrayEffect[k].category;
											if (CFixedPropertyData.IsPropertyCategoryIDValid(category))
											{
												if (category == targetCategory)
												{
													return true;
												}
											}
										}
									}
								}
								// Second pass over the four fixed equipment properties. propertyID
								// stays 0 for non-partner items, and the lookup result is
								// null-checked before its effects are read.
								for (int l = 0; l < 4; l++)
								{
									int propertyID = 0;
									if (isPartner)
									{
										switch (l)
										{
										case 0:
											propertyID = fixedItemData.GetEquipmentProperty1();
											break;
										case 1:
											propertyID = fixedItemData.GetEquipmentProperty2();
											break;
										case 2:
											propertyID = fixedItemData.GetEquipmentProperty3();
											break;
										case 3:
											propertyID = fixedItemData.GetEquipmentProperty4();
											break;
										}
									}
									CFixedPropertyData fixedPropertyData2 = CGameData.GetFixedPropertyData(propertyID);
									if (fixedPropertyData2 != null)
									{
										for (int m = 0; m < 2; m++)
										{
											CFixedPropertyData.PROPERTY_CATEGORY partnerCategory = fixedPropertyData2.arrayEffect[m].category;
											if (CFixedPropertyData.IsPropertyCategoryIDValid(partnerCategory))
											{
												if (partnerCategory == targetCategory)
												{
													return true;
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
			// Reached only when no slot produced a match, including when every slot is empty.
			result = false;
		}
		return result;
	}

	/// <summary>
	/// Resolves a valid party position to its active party character ID and delegates to
	/// GetCharacterPropertyFlag; an invalid position asserts and returns false.
	/// </summary>
	public static bool GetMemberPropertyFlag(CPartyData.MEMBER memberIndex, CFixedPropertyData.PROPERTY_CATEGORY targetCategory)
	{
		bool result;
		if (!CPartyData.IsMemberIndexValid(memberIndex))
		{
			Global.Assert(false, "不正な member");
			result = false;
		}
		else
		{
			int characterID = (!CPartyData.IsMemberIndexValid(memberIndex)) ? CGameData.GetFriendCharacterData().GetCharacterID() : CGameData.GetActivePartyCharacterID(memberIndex);
			result = CGameData.GetCharacterPropertyFlag(characterID, targetCategory);
		}
		return result;
	}

	/// <summary>
	/// Fills the 20-entry arrayForteSpecies so that entry n is true when any equipped item of the
	/// character has a TYPEATKPLUS effect whose param1 is n. The array is cleared first, so a
	/// reused array keeps no flags from an earlier call. The three argument checks return before
	/// the clear, leaving the caller's contents as they were.
	/// </summary>
	public static void GetCharacterForteSpecies(int characterID, bool[] arrayForteSpecies)
	{
		CCharacterData characterData = CGameData.GetCharacterData(characterID);
		if (characterData == null)
		{
			Global.Assert(false, "不正な character data");
		}
		else if (arrayForteSpecies == null)
		{
			Global.Assert(false, "不正な引数");
		}
		else if (arrayForteSpecies.Length != 20)
		{
			Global.Assert(false, "不正な配列数");
		}
		else
		{
			Array.Clear(arrayForteSpecies, 0, arrayForteSpecies.Length);
			for (int i = 0; i < 4; i++)
			{
				ulong equipmentContainerID = characterData.GetEquipmentContainerID((CCharacterData.EQUIPMENT)i);
				if (CValiableDataMgr.IsValidContainerID(equipmentContainerID))
				{
					CContainerData containerData = CGameData.GetContainerData(equipmentContainerID);
					if (containerData == null)
					{
						Global.Assert(false, "不正な container data");
					}
					else
					{
						int itemID = containerData.GetItemID();
						if (!CGameData.IsItemIDValid(itemID))
						{
							Global.Assert(false, "不正な装備状態");
						}
						else
						{
							CFixedItemData fixedItemData = CGameData.GetFixedItemData(itemID);
							if (fixedItemData == null)
							{
								Global.Assert(false, "アイテムマスタエラー(4) itemID=" + itemID + "αが存在しない");
							}
							else
							{
								bool isPartner = fixedItemData.category == CFixedItemData.ITEM_CATEGORY_TAG.PARTNER_CHARA;
								// Flags are only ever set to true, so several items naming the
								// same species still leave a single true entry.
								Action<CFixedPropertyData> action = delegate(CFixedPropertyData propertyData)
								{
									if (propertyData != null)
									{
										for (int k = 0; k < 2; k++)
										{
											CFixedPropertyData.PROPERTY_CATEGORY category = propertyData.arrayEffect[k].category;
											if (CFixedPropertyData.IsPropertyCategoryIDValid(category))
											{
												if (category == CFixedPropertyData.PROPERTY_CATEGORY.TYPEATKPLUS)
												{
													int speciesIndex = propertyData.arrayEffect[k].param1;
													// param1 is used as an array index only after
													// IsSpeciesIDValid accepts it as a SPECIES value;
													// otherwise an assertion with an empty message fires
													// and the effect is skipped.
													if (!CGameData.IsSpeciesIDValid((CGameData.SPECIES)speciesIndex))
													{
														Global.Assert(false, "");
													}
													else
													{
														arrayForteSpecies[speciesIndex] = true;
													}
												}
											}
										}
									}
								};
								for (int j = 0; j < 5; j++)
								{
									int property = containerData.GetProperty(j);
									CFixedPropertyData fixedPropertyData = CGameData.GetFixedPropertyData(property);
									action(fixedPropertyData);
								}
								if (isPartner)
								{
									action(CGameData.GetFixedPropertyData(fixedItemData.GetEquipmentProperty1()));
									action(CGameData.GetFixedPropertyData(fixedItemData.GetEquipmentProperty2()));
									action(CGameData.GetFixedPropertyData(fixedItemData.GetEquipmentProperty3()));
									action(CGameData.GetFixedPropertyData(fixedItemData.GetEquipmentProperty4()));
								}
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Same species flags as GetCharacterForteSpecies, but read from the member's active party
	/// equipment containers. An invalid character ID returns before the array is cleared.
	/// </summary>
	public static void GetMemberForteSpecies(CPartyData.MEMBER memberIndex, bool[] arrayForteSpecies)
	{
		if (!CPartyData.IsMemberIndexValid(memberIndex))
		{
			Global.Assert(false, "不正な member");
		}
		else
		{
			int characterID = (!CPartyData.IsMemberIndexValid(memberIndex)) ? CGameData.GetFriendCharacterData().GetCharacterID() : CGameData.GetActivePartyCharacterID(memberIndex);
			if (CGameData.IsCharacterIDValid(characterID))
			{
				if (arrayForteSpecies == null)
				{
					Global.Assert(false, "不正な引数");
				}
				else if (arrayForteSpecies.Length != 20)
				{
					Global.Assert(false, "不正な配列数");
				}
				else
				{
					Array.Clear(arrayForteSpecies, 0, arrayForteSpecies.Length);
					for (int i = 0; i < 4; i++)
					{
						CContainerData containerData = null;
						if (CPartyData.IsMemberIndexValid(memberIndex))
						{
							ulong activePartyEquipmentContainerIndex = CGameData.GetActivePartyEquipmentContainerIndex(memberIndex, (CCharacterData.EQUIPMENT)i);
							if (!CValiableDataMgr.IsValidContainerID(activePartyEquipmentContainerIndex))
							{
								continue;
							}
							containerData = CGameData.GetContainerData(activePartyEquipmentContainerIndex);
						}
						else
						{
							containerData = CGameData.GetFriendCharacterData().GetEquipmentItem((CCharacterData.EQUIPMENT)i);
						}
						if (containerData == null)
						{
							Global.Assert(false, "不正な container");
							// Returning here keeps the flags already set by earlier slots, because
							// the array is cleared and filled in place rather than assigned at the
							// end.
							return;
						}
						int itemID = containerData.GetItemID();
						if (!CGameData.IsItemIDValid(itemID))
						{
							Global.Assert(!CPartyData.IsMemberIndexValid(memberIndex), "装備が外れている");
						}
						else
						{
							CFixedItemData fixedItemData = CGameData.GetFixedItemData(itemID);
							if (fixedItemData == null)
							{
								Global.Assert(false, "不正な item fixed data");
							}
							else
							{
								bool isPartner = fixedItemData.category == CFixedItemData.ITEM_CATEGORY_TAG.PARTNER_CHARA;
								Action<CFixedPropertyData> action = delegate(CFixedPropertyData propertyData)
								{
									if (propertyData != null)
									{
										for (int k = 0; k < 2; k++)
										{
											CFixedPropertyData.PROPERTY_CATEGORY category = propertyData.arrayEffect[k].category;
											if (CFixedPropertyData.IsPropertyCategoryIDValid(category))
											{
												if (category == CFixedPropertyData.PROPERTY_CATEGORY.TYPEATKPLUS)
												{
													int speciesIndex = propertyData.arrayEffect[k].param1;
													if (!CGameData.IsSpeciesIDValid((CGameData.SPECIES)speciesIndex))
													{
														Global.Assert(false, "");
													}
													else
													{
														arrayForteSpecies[speciesIndex] = true;
													}
												}
											}
										}
									}
								};
								for (int j = 0; j < 5; j++)
								{
									int property = containerData.GetProperty(j);
									CFixedPropertyData fixedPropertyData = CGameData.GetFixedPropertyData(property);
									action(fixedPropertyData);
								}
								if (isPartner)
								{
									action(CGameData.GetFixedPropertyData(fixedItemData.GetEquipmentProperty1()));
									action(CGameData.GetFixedPropertyData(fixedItemData.GetEquipmentProperty2()));
									action(CGameData.GetFixedPropertyData(fixedItemData.GetEquipmentProperty3()));
									action(CGameData.GetFixedPropertyData(fixedItemData.GetEquipmentProperty4()));
								}
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Adds up the param3 of every effect matching targetCategory, targetParam1 and targetParam2
	/// across the member's equipment, rather than taking a maximum.
	/// </summary>
	public static void GetMemberPropertyParam2SumMax(CPartyData.MEMBER memberIndex, CFixedPropertyData.PROPERTY_CATEGORY targetCategory, int targetParam1, int targetParam2, out int outParam3)
	{
		outParam3 = 0;
		int sum = 0;
		if (!CPartyData.IsMemberIndexValid(memberIndex))
		{
			Global.Assert(false, "不正な member");
		}
		else
		{
			int characterID = (!CPartyData.IsMemberIndexValid(memberIndex)) ? CGameData.GetFriendCharacterData().GetCharacterID() : CGameData.GetActivePartyCharacterID(memberIndex);
			if (CGameData.IsCharacterIDValid(characterID))
			{
				if (!CFixedPropertyData.IsPropertyCategoryIDValid(targetCategory))
				{
					Global.Assert(false, "不正な category");
				}
				else
				{
					for (int i = 0; i < 4; i++)
					{
						CContainerData containerData = null;
						if (CPartyData.IsMemberIndexValid(memberIndex))
						{
							ulong activePartyEquipmentContainerIndex = CGameData.GetActivePartyEquipmentContainerIndex(memberIndex, (CCharacterData.EQUIPMENT)i);
							if (!CValiableDataMgr.IsValidContainerID(activePartyEquipmentContainerIndex))
							{
								continue;
							}
							containerData = CGameData.GetContainerData(activePartyEquipmentContainerIndex);
						}
						else
						{
							containerData = CGameData.GetFriendCharacterData().GetEquipmentItem((CCharacterData.EQUIPMENT)i);
						}
						if (containerData == null)
						{
							Global.Assert(false, "不正な container");
							// The early return leaves outParam3 at 0 and drops the partial sum.
							return;
						}
						int itemID = containerData.GetItemID();
						if (!CGameData.IsItemIDValid(itemID))
						{
							Global.Assert(!CPartyData.IsMemberIndexValid(memberIndex), "装備が外れている");
						}
						else
						{
							CFixedItemData fixedItemData = CGameData.GetFixedItemData(itemID);
							if (fixedItemData == null)
							{
								Global.Assert(false, "不正な item fixed data");
							}
							else
							{
								bool isPartner = fixedItemData.category == CFixedItemData.ITEM_CATEGORY_TAG.PARTNER_CHARA;
								Action<CFixedPropertyData> action = delegate(CFixedPropertyData propertyData)
								{
									if (propertyData != null)
									{
										for (int k = 0; k < 2; k++)
										{
											CFixedPropertyData.PROPERTY_CATEGORY category = propertyData.arrayEffect[k].category;
											if (CFixedPropertyData.IsPropertyCategoryIDValid(category))
											{
												if (category == targetCategory)
												{
													int param1 = propertyData.arrayEffect[k].param1;
													if (param1 == targetParam1)
													{
														int param2 = propertyData.arrayEffect[k].param2;
														if (param2 == targetParam2)
														{
															int param3 = propertyData.arrayEffect[k].param3;
															// Negative param3 values are left out of the sum:
															// effects with 10, -3 and 5 give 15.
															if (0 <= param3)
															{
																sum += param3;
															}
														}
													}
												}
											}
										}
									}
								};
								for (int j = 0; j < 5; j++)
								{
									int property = containerData.GetProperty(j);
									CFixedPropertyData fixedPropertyData = CGameData.GetFixedPropertyData(property);
									action(fixedPropertyData);
								}
								if (isPartner)
								{
									action(CGameData.GetFixedPropertyData(fixedItemData.GetEquipmentProperty1()));
									action(CGameData.GetFixedPropertyData(fixedItemData.GetEquipmentProperty2()));
									action(CGameData.GetFixedPropertyData(fixedItemData.GetEquipmentProperty3()));
									action(CGameData.GetFixedPropertyData(fixedItemData.GetEquipmentProperty4()));
								}
							}
						}
					}
					outParam3 = sum;
				}
			}
		}
	}

	/// <summary>
	/// Puts into outParam2 the property ID, not an effect parameter, of the last property with an
	/// effect matching targetCategory and targetParam1, or 0 when none does. Within each slot the
	/// container's properties are checked before the partner properties.
	/// </summary>
	public static void GetMemberPartnerParamCharactaristic(CPartyData.MEMBER memberIndex, CFixedPropertyData.PROPERTY_CATEGORY targetCategory, int targetParam1, out int outParam2)
	{
		outParam2 = 0;
		int foundPropertyID = 0;
		// Shared with the delegate: the loops set it to the ID about to be checked before each
		// call, so a match can record which ID produced it. Calling before assigning would record
		// the previous ID.
		int propertyID = 0;
		if (!CPartyData.IsMemberIndexValid(memberIndex))
		{
			Global.Assert(false, "不正な member");
		}
		else
		{
			int characterID = (!CPartyData.IsMemberIndexValid(memberIndex)) ? CGameData.GetFriendCharacterData().GetCharacterID() : CGameData.GetActivePartyCharacterID(memberIndex);
			if (CGameData.IsCharacterIDValid(characterID))
			{
				if (!CFixedPropertyData.IsPropertyCategoryIDValid(targetCategory))
				{
					Global.Assert(false, "不正な category");
				}
				else
				{
					for (int i = 0; i < 4; i++)
					{
						CContainerData containerData = null;
						if (CPartyData.IsMemberIndexValid(memberIndex))
						{
							ulong activePartyEquipmentContainerIndex = CGameData.GetActivePartyEquipmentContainerIndex(memberIndex, (CCharacterData.EQUIPMENT)i);
							if (!CValiableDataMgr.IsValidContainerID(activePartyEquipmentContainerIndex))
							{
								continue;
							}
							containerData = CGameData.GetContainerData(activePartyEquipmentContainerIndex);
						}
						else
						{
							containerData = CGameData.GetFriendCharacterData().GetEquipmentItem((CCharacterData.EQUIPMENT)i);
						}
						if (containerData == null)
						{
							Global.Assert(false, "不正な container");
							return;
						}
						int itemID = containerData.GetItemID();
						if (!CGameData.IsItemIDValid(itemID))
						{
							Global.Assert(!CPartyData.IsMemberIndexValid(memberIndex), "装備が外れている");
						}
						else
						{
							CFixedItemData fixedItemData = CGameData.GetFixedItemData(itemID);
							if (fixedItemData == null)
							{
								Global.Assert(false, "不正な item fixed data");
							}
							else
							{
								bool isPartner = fixedItemData.category == CFixedItemData.ITEM_CATEGORY_TAG.PARTNER_CHARA;
								Action<CFixedPropertyData> action = delegate(CFixedPropertyData propertyData)
								{
									if (propertyData != null)
									{
										for (int k = 0; k < 2; k++)
										{
											CFixedPropertyData.PROPERTY_CATEGORY category = propertyData.arrayEffect[k].category;
											if (CFixedPropertyData.IsPropertyCategoryIDValid(category))
											{
												if (category == targetCategory)
												{
													int param1 = propertyData.arrayEffect[k].param1;
													if (param1 == targetParam1)
													{
														// Later matches overwrite earlier ones; with matches
														// in slot 0 and slot 2, the slot 2 property ID is
														// returned.
														foundPropertyID = propertyID;
													}
												}
											}
										}
									}
								};
								for (int j = 0; j < 5; j++)
								{
									propertyID = containerData.GetProperty(j);
									CFixedPropertyData fixedPropertyData = CGameData.GetFixedPropertyData(propertyID);
									action(fixedPropertyData);
								}
								if (isPartner)
								{
									// Each assignment precedes its call so that foundPropertyID
									// records the partner property ID actually being checked.
									propertyID = fixedItemData.GetEquipmentProperty1();
									action(CGameData.GetFixedPropertyData(fixedItemData.GetEquipmentProperty1()));
									propertyID = fixedItemData.GetEquipmentProperty2();
									action(CGameData.GetFixedPropertyData(fixedItemData.GetEquipmentProperty2()));
									propertyID = fixedItemData.GetEquipmentProperty3();
									action(CGameData.GetFixedPropertyData(fixedItemData.GetEquipmentProperty3()));
									propertyID = fixedItemData.GetEquipmentProperty4();
									action(CGameData.GetFixedPropertyData(fixedItemData.GetEquipmentProperty4()));
								}
							}
						}
					}
					outParam2 = foundPropertyID;
				}
			}
		}
	}

	/// <summary>
	/// Sums the equipment cost of every equipped item on the up to three members of the given
	/// party; a null party asserts and returns 0.
	/// </summary>
	public static int GetEquipmentCostParty(int partyIndex)
	{
		CPartyData partyData = CGameData.GetPartyData(partyIndex);
		int result;
		if (partyData == null)
		{
			Global.Assert(false, "不正なパーティID");
			result = 0;
		}
		else
		{
			int totalCost = 0;
			// Positions without a valid character ID and slots with an invalid item ID add
			// nothing; an item with no fixed data asserts and also adds nothing.
			for (int i = 0; i < 3; i++)
			{
				int member = partyData.GetMember((CPartyData.MEMBER)i);
				if (CGameData.IsCharacterIDValid(member))
				{
					for (int j = 0; j < 4; j++)
					{
						int equipmentItemID = CGameData.GetEquipmentItemID(member, (CCharacterData.EQUIPMENT)j);
						if (CGameData.IsItemIDValid(equipmentItemID))
						{
							CFixedItemData fixedItemData = CGameData.GetFixedItemData(equipmentItemID);
							if (fixedItemData == null)
							{
								Global.Assert(false, "アイテムマスタエラー(2) itemID=" + equipmentItemID + "αが存在しない? こんな状況ありえないかも");
							}
							else
							{
								totalCost += fixedItemData.GetEquipmentCost();
							}
						}
					}
				}
			}
			result = totalCost;
		}
		return result;
	}

	/// <summary>
	/// Returns the equipment cost of one slot. An empty slot gives 0 without an assertion, while a
	/// missing container or an invalid item ID in a used slot asserts and gives 0.
	/// </summary>
	public static int GetEquipmentCost(int characterID, CCharacterData.EQUIPMENT equipmentIndex)
	{
		CCharacterData characterData = CGameData.GetCharacterData(characterID);
		int result;
		if (characterData == null)
		{
			Global.Assert(false, "不正なキャラクターID");
			result = 0;
		}
		else
		{
			ulong equipmentContainerID = characterData.GetEquipmentContainerID(equipmentIndex);
			if (!CValiableDataMgr.IsValidContainerID(equipmentContainerID))
			{
				result = 0;
			}
			else
			{
				CContainerData containerData = CGameData.GetContainerData(equipmentContainerID);
				if (containerData == null)
				{
					Global.Assert(false, "こんな状況ありえない 装備してるコンテナなかった");
					result = 0;
				}
				else
				{
					int itemID = containerData.GetItemID();
					if (!CGameData.IsItemIDValid(itemID))
					{
						Global.Assert(false, "こんな状況ありえない 装備してるコンテナのアイテムID無効");
						result = 0;
					}
					else
					{
						result = CGameData.GetFixedItemData(itemID).GetEquipmentCost();
					}
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Checks the party against up to three limits and returns whether it meets them. It sets msgID
	/// to the message to show and writes the still-unmet limit values into limitedCharaID. A limit
	/// of 0 is ignored, 98 and 99 are checked against members' male flag, and any other value is a
	/// character ID that must be in the party.
	/// </summary>
	public static bool isLimitedMemberParty(int partyIndex, int limited0, int limited1, int limited2, ref MSG_ID msgID, ref byte[] limitedCharaID)
	{
		CPartyData partyData = CGameData.GetPartyData(partyIndex);
		bool result;
		if (partyData == null)
		{
			Global.Assert(false, "不正なパーティID");
			result = false;
		}
		else
		{
			// MSG_ID.NUM marks no message chosen yet, and it stays NUM when every limit is met. A
			// null party returns false before this point, leaving msgID untouched.
			msgID = MSG_ID.NUM;
			// Copied into a local array so that found IDs can be overwritten with -1 and dropped
			// from the list built afterwards.
			int[] limitedIDs = new int[]
			{
				limited0,
				limited1,
				limited2
			};
			bool isAllowed = true;
			for (int i = 0; i < 3; i++)
			{
				if (limitedIDs[i] == 0)
				{
					continue;
				}
				// Limit 98 fails the party when any valid member's fixed character data has male
				// false; the break stops checking any limits after it.
				if (limitedIDs[i] == 98)
				{
					bool hasFemale = false;
					for (int j = 0; j < 3; j++)
					{
						int member = partyData.GetMember((CPartyData.MEMBER)j);
						if (!CGameData.IsCharacterIDValid(member))
						{
							continue;
						}
						if (!CGameData.GetFixedCharacterData(member).male)
						{
							hasFemale = true;
							break;
						}
					}
					if (hasFemale)
					{
						isAllowed = false;
						msgID = MSG_ID.MENU_UNLOCK_QUEST_MEN_LIMIT;
						break;
					}
				}
				else if (limitedIDs[i] == 99)
				{
					// Limit 99 is the reverse: it fails when any valid member is male, and
					// likewise stops checking further limits.
					bool hasMale = false;
					for (int k = 0; k < 3; k++)
					{
						int member2 = partyData.GetMember((CPartyData.MEMBER)k);
						if (!CGameData.IsCharacterIDValid(member2))
						{
							continue;
						}
						if (CGameData.GetFixedCharacterData(member2).male)
						{
							hasMale = true;
							break;
						}
					}
					if (hasMale)
					{
						isAllowed = false;
						msgID = MSG_ID.MENU_UNLOCK_QUEST_WOMEN_LIMIT;
						break;
					}
				}
				else
				{
					bool found = false;
					for (int l = 0; l < 3; l++)
					{
						int member3 = partyData.GetMember((CPartyData.MEMBER)l);
						if (!CGameData.IsCharacterIDValid(member3))
						{
							continue;
						}
						if (member3 == limitedIDs[i])
						{
							// Marking the entry -1 removes it from the unmet list built below.
							limitedIDs[i] = -1;
							found = true;
							break;
						}
					}
					if (!found)
					{
						// A missing required character fails the check but leaves msgID for the
						// count-based message and goes on to the next limit.
						isAllowed = false;
					}
				}
			}
			// Entries still above 0 are copied into limitedCharaID in order. Limits (0, 12, 34)
			// with character 12 in the party but not 34 give limitedIDs (0, -1, 34), so
			// limitedCharaID[0] is 34, count is 1 and the result is false. The array must already
			// have room for every copied entry.
			int index = 0;
			int count = 0;
			while (index < 3)
			{
				if (limitedIDs[index] > 0)
				{
					limitedCharaID[count] = (byte)limitedIDs[index];
					count++;
				}
				index++;
			}
			// A message set by a failed 98 or 99 check takes precedence; otherwise the message
			// follows the number of copied entries, and stays NUM when none were copied.
			if (msgID == MSG_ID.NUM)
			{
				if (count == 1)
				{
					msgID = MSG_ID.MENU_UNLOCK_QUEST_CHARA_LIMIT_1;
				}
				else if (count == 2)
				{
					msgID = MSG_ID.MENU_UNLOCK_QUEST_CHARA_LIMIT_2;
				}
				else if (count == 3)
				{
					msgID = MSG_ID.MENU_UNLOCK_QUEST_CHARA_LIMIT_3;
				}
			}
			// index is 3 here, so this writes 1 into limitedCharaID.Length minus 3 entries,
			// starting right after the copied ones; a three-entry array gets no writes.
			while (index < limitedCharaID.Length)
			{
				limitedCharaID[count] = 1;
				count++;
				index++;
			}
			result = isAllowed;
		}
		return result;
	}

	/// <summary>
	/// Returns true when any item equipped by the member has, among its four fixed equipment
	/// properties, an EVENT_BONUS effect whose param1 equals the world ID of the active area and
	/// whose param2 is above 0. These properties are read whether or not the item is a partner
	/// item, and the container's own properties are not checked.
	/// </summary>
	public static bool IsEventParameterBonus(CPartyData.MEMBER memberIndex)
	{
		if (!CPartyData.IsMemberIndexValid(memberIndex))
		{
			Global.Assert(false, "不正な member");
			return false;
		}
		int characterID = (!CPartyData.IsMemberIndexValid(memberIndex)) ? CGameData.GetFriendCharacterData().GetCharacterID() : CGameData.GetActivePartyCharacterID(memberIndex);
		if (!CGameData.IsCharacterIDValid(characterID))
		{
			return false;
		}
		for (int i = 0; i < 4; i++)
		{
			CContainerData containerData = null;
			if (CPartyData.IsMemberIndexValid(memberIndex))
			{
				ulong activePartyEquipmentContainerIndex = CGameData.GetActivePartyEquipmentContainerIndex(memberIndex, (CCharacterData.EQUIPMENT)i);
				if (!CValiableDataMgr.IsValidContainerID(activePartyEquipmentContainerIndex))
				{
					continue;
				}
				containerData = CGameData.GetContainerData(activePartyEquipmentContainerIndex);
			}
			else
			{
				containerData = CGameData.GetFriendCharacterData().GetEquipmentItem((CCharacterData.EQUIPMENT)i);
			}
			if (containerData == null)
			{
				Global.Assert(false, "不正な container");
				// A missing container is asserted and the remaining slots are still checked.
				continue;
			}
			int itemID = containerData.GetItemID();
			if (!CGameData.IsItemIDValid(itemID))
			{
				Global.Assert(!CPartyData.IsMemberIndexValid(memberIndex), "アイテム外し");
			}
			else
			{
				for (int j = 0; j < 4; j++)
				{
					CFixedItemData fixedItemData = CGameData.GetFixedItemData(itemID);
					int propertyID = 0;
					if (j == 0)
					{
						propertyID = fixedItemData.GetEquipmentProperty1();
					}
					else if (j == 1)
					{
						propertyID = fixedItemData.GetEquipmentProperty2();
					}
					else if (j == 2)
					{
						propertyID = fixedItemData.GetEquipmentProperty3();
					}
					else if (j == 3)
					{
						propertyID = fixedItemData.GetEquipmentProperty4();
					}
					// Property IDs of 0 or below are skipped before any lookup.
					if (propertyID > 0)
					{
						int worldID = CGameData.GetFixedAreaData(CGameData.GetActiveAreaID()).worldID;
						CFixedPropertyData fixedPropertyData = CGameData.GetFixedPropertyData(propertyID);
						if (fixedPropertyData != null)
						{
							for (int k = 0; k < 2; k++)
							{
								CFixedPropertyData.PROPERTY_CATEGORY category = fixedPropertyData.arrayEffect[k].category;
								if (CFixedPropertyData.IsPropertyCategoryIDValid(category))
								{
									if (category == CFixedPropertyData.PROPERTY_CATEGORY.EVENT_BONUS)
									{
										if (fixedPropertyData.arrayEffect[k].param1 == worldID)
										{
											if (fixedPropertyData.arrayEffect[k].param2 > 0)
											{
												return true;
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Returns true when any item in the member's active party equipment reports an equip special
	/// category of 9.
	/// </summary>
	public static bool IsAwakeWeapon(CPartyData.MEMBER memberIndex)
	{
		if (!CPartyData.IsMemberIndexValid(memberIndex))
		{
			Global.Assert(false, "不正な member");
			return false;
		}
		int characterID = (!CPartyData.IsMemberIndexValid(memberIndex)) ? CGameData.GetFriendCharacterData().GetCharacterID() : CGameData.GetActivePartyCharacterID(memberIndex);
		if (!CGameData.IsCharacterIDValid(characterID))
		{
			return false;
		}
		for (int i = 0; i < 4; i++)
		{
			CContainerData containerData = null;
			if (CPartyData.IsMemberIndexValid(memberIndex))
			{
				ulong activePartyEquipmentContainerIndex = CGameData.GetActivePartyEquipmentContainerIndex(memberIndex, (CCharacterData.EQUIPMENT)i);
				if (!CValiableDataMgr.IsValidContainerID(activePartyEquipmentContainerIndex))
				{
					continue;
				}
				containerData = CGameData.GetContainerData(activePartyEquipmentContainerIndex);
			}
			else
			{
				return false;
			}
			if (containerData == null)
			{
				Global.Assert(false, "不正な container");
			}
			else
			{
				int itemID = containerData.GetItemID();
				// An invalid item ID in a used slot asserts, and the slot is skipped.
				if (!CGameData.IsItemIDValid(itemID))
				{
					if (CPartyData.IsMemberIndexValid(memberIndex))
					{
						Global.Assert(false, "装備が外れている");
					}
				}
				else
				{
					CFixedItemData fixedItemData = CGameData.GetFixedItemData(itemID);
					if (fixedItemData.GetEquipSpecialCategory() == 9)
					{
						return true;
					}
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Returns null without asserting for an invalid item ID, so callers can pass IDs read from
	/// empty slots; otherwise it returns whatever GetFixedItemData gives.
	/// </summary>
	public static CFixedItemData GetFixedItemDataItemID(int itemID)
	{
		CFixedItemData result;
		if (!CGameData.IsItemIDValid(itemID))
		{
			result = null;
		}
		else
		{
			CFixedItemData fixedItemData = CGameData.GetFixedItemData(itemID);
			if (fixedItemData == null)
			{
				result = null;
			}
			else
			{
				result = fixedItemData;
			}
		}
		return result;
	}

	/// <summary>
	/// The result is the weapon item's color charge, or NONE when the weapon ID is invalid or has
	/// no fixed data.
	/// </summary>
	public static CGameData.COLOR_CHARGE GetEquipmentKind(int weaponItemID, int protectorItemID, int accessoryItemID)
	{
		CGameData.COLOR_CHARGE result = CGameData.COLOR_CHARGE.NONE;
		CFixedItemData fixedItemDataItemID = CGameData.GetFixedItemDataItemID(weaponItemID);
		if (fixedItemDataItemID != null)
		{
			result = fixedItemDataItemID.GetColorCharge();
		}
		return result;
	}

	/// <summary>
	/// Reads the character's equipped weapon, protector and accessory item IDs and passes them to
	/// the three-ID overload.
	/// </summary>
	public static CGameData.COLOR_CHARGE GetEquipmentKind(int characterID)
	{
		return CGameData.GetEquipmentKind(CGameData.GetEquipmentItemID(characterID, CCharacterData.EQUIPMENT.WEAPON), CGameData.GetEquipmentItemID(characterID, CCharacterData.EQUIPMENT.PROTECTOR), CGameData.GetEquipmentItemID(characterID, CCharacterData.EQUIPMENT.ACCESSORY));
	}

	/// <summary>
	/// Uses the charge's integer value as an index into six names, where indexes 0 and 1 share a
	/// name. Index 2 gives "90_icon_attribute_nature", or "90_icon_attribute_nature_off" when
	/// bEnable is false.
	/// </summary>
	public static string GetEquipmentKindIconName(CGameData.COLOR_CHARGE eKind, bool bEnable)
	{
		string[] iconNames = new string[]
		{
			"puni",
			"puni",
			"nature",
			"spirit",
			"big",
			"beast"
		};
		// Values outside 0 to 5 are replaced by NONE before indexing.
		if (0 > (int)eKind || (int)eKind >= 6)
		{
			eKind = CGameData.COLOR_CHARGE.NONE;
		}
		if (!bEnable)
		{
			return "90_icon_attribute_" + iconNames[(int)eKind] + "_off";
		}
		return "90_icon_attribute_" + iconNames[(int)eKind];
	}
}
