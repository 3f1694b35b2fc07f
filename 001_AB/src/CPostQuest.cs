/*
 * Settles a finished quest against the global game state and keeps a record of what changed so it
 * can be shown later. Apply reads the selected quest and records which main and sub objectives
 * were cleared before and which this run clears first. It marks them cleared, consumes used basket
 * items, grants rank points with rank-ups, runs quest, area and character unlocks, pays objective
 * rewards, and gathers booty into item and treasure lists. In every four-element array, slot 0 is
 * the main quest and slots 1 to 3 are the sub quests. Until Apply runs, those arrays and lists are
 * null.
 */
using System.Collections.Generic;
using UnityEngine;

public class CPostQuest
{
	public const int NUM_TREASURE = 15;

	// 報酬の数（メイン＋サブクエスト）
	public const int BONUS_MAX = 1 + CFixedQuestData.NUM_SUB_QUEST;

	public int questID;

	public CFixedQuestData questData;

	/// <summary>
	/// Base clear money for this quest, added with += in Apply, so it counts from the zero a new
	/// instance starts with.
	/// </summary>
	public int clearMoney;

	public int getExp;

	public int[] prizeMoney;

	public int[] prizeGem;

	public int[] prizeGP;

	public int[] prizeGachaTkt;

	public int[] prizeLPTkt;

	public int[] prizeQP;

	/// <summary>
	/// Booty money from the quest, credited to the player alongside clearMoney.
	/// </summary>
	public int getMoney;

	/// <summary>
	/// Every item this run grants: main and sub item rewards, hidden and visible treasure items,
	/// gathered items and monster drops.
	/// </summary>
	public List<CContainerData> itemList;

	/// <summary>
	/// Treasure entries in the order Apply adds them: hidden non-item treasure, visible money
	/// treasure, hidden treasure items, then visible treasure items.
	/// </summary>
	public List<CPostQuest.CTreasure> treasureList;

	/// <summary>
	/// Created empty by Apply and not filled there.
	/// </summary>
	public List<CContainerData> itemGetList;

	/// <summary>
	/// The old and now rank and experience fields are set only when the granted rank points are
	/// positive.
	/// </summary>
	public int oldRank;

	/// <summary>
	/// Points still needed to reach the threshold of the old rank; for example, a threshold of 500
	/// with 320 experience gives 180.
	/// </summary>
	public uint oldRemainExp;

	public uint oldNextExp;

	public uint oldTotalExp;

	public int nowRank;

	public uint nowRemainExp;

	public uint nowNextExp;

	/// <summary>
	/// The main fields hold the main objective's reward, and the sub fields below sum the rewards
	/// of all three sub quests.
	/// </summary>
	public int mainMoney;

	public int mainGem;

	public int mainGP;

	public int mainGachaTkt;

	public int mainLPTkt;

	public int mainQP;

	public int subMoney;

	public int subGem;

	public int subGP;

	public int subGachaTkt;

	public int subLPTkt;

	public int subQP;

	/// <summary>
	/// First valid member of the active party in slot order, or 1 when no slot holds a valid
	/// character.
	/// </summary>
	public int stlCharaID;

	/// <summary>
	/// Snapshot taken only for subjugate quests.
	/// </summary>
	public uint oldHuntRequestPoint;

	/// <summary>
	/// True where the objective had already been cleared before this run; the Reply arrays track
	/// the reply clear state the same way.
	/// </summary>
	public bool[] arrayIsOldCleared;

	/// <summary>
	/// True where this run clears the objective for the first time; a reward for a slot is paid
	/// when either this or the reply flag is set.
	/// </summary>
	public bool[] arrayIsCleared;

	public bool[] arrayIsReplyOldCleared;

	public bool[] arrayIsReplyCleared;

	/// <summary>
	/// Item rewards per objective slot, kept apart from the combined itemList.
	/// </summary>
	public List<CContainerData>[] arrayPrizeList;

	public CPostQuest()
	{
	}

	public void Apply()
	{
		// In a day episode the main clear rank is left unchanged further down.
		bool isDayEpisode = CGameData.GetFixedAreaData(CGameData.GetActiveAreaID()).IsEpisodeCategoryDay();
		this.questID = CGameData.GetSelectedQuestID();
		// An invalid selection asserts and falls back to quest 0, so the lookups that follow still
		// get data.
		if (!CGameData.IsQuestIDValid(this.questID))
		{
			Global.Assert(false);
			this.questID = 0;
		}
		this.questData = CGameData.GetFixedQuestData(this.questID);
		this.stlCharaID = 1;
		int partyID = CGameData.GetPlayerData().GetPartyID();
		CPartyData partyData = CGameData.GetPartyData(partyID);
		if (partyData != null)
		{
			for (int i = 0; i < 3; i++)
			{
				int member = partyData.GetMember((CPartyData.MEMBER)i);
				if (CGameData.IsCharacterIDValid(member))
				{
					this.stlCharaID = member;
					break;
				}
			}
		}
		// Four slots: main quest plus three sub quests.
		this.arrayIsOldCleared = new bool[4];
		this.arrayIsCleared = new bool[4];
		this.arrayIsReplyOldCleared = new bool[4];
		this.arrayIsReplyCleared = new bool[4];
		// The stored clear rank is read here, before it is overwritten below, so the comparisons
		// tell "cleared before" from "first cleared now". Subjugate quests use threshold 3 but
		// count nothing when the main reward type is NONE. Extended mode uses 5, and all other
		// quests use 3. For example, rank 4 in extended mode makes arrayIsCleared[0] true because
		// 4 < 5.
		if (CGameData.IsSubjugateQuest())
		{
			CGameData.REWARD_CATEGORY clearRewardType = this.questData.GetClearRewardType(0, CGameData.IsExtendedQuestMode());
			this.arrayIsOldCleared[0] = ((int)CGameData.GetQuestData(this.questID).GetClearRank() >= 3 && clearRewardType != CGameData.REWARD_CATEGORY.NONE);
			this.arrayIsCleared[0] = ((int)CGameData.GetQuestData(this.questID).GetClearRank() < 3 && clearRewardType != CGameData.REWARD_CATEGORY.NONE);
			this.arrayIsReplyOldCleared[0] = ((int)CGameData.GetQuestData(this.questID).GetReplyClearRank() >= 3 && clearRewardType != CGameData.REWARD_CATEGORY.NONE);
			this.arrayIsReplyCleared[0] = ((int)CGameData.GetQuestData(this.questID).GetReplyClearRank() < 3 && clearRewardType != CGameData.REWARD_CATEGORY.NONE);
		}
		else if (CGameData.IsExtendedQuestMode())
		{
			this.arrayIsOldCleared[0] = ((int)CGameData.GetQuestData(this.questID).GetClearRank() >= 5);
			this.arrayIsCleared[0] = ((int)CGameData.GetQuestData(this.questID).GetClearRank() < 5);
			this.arrayIsReplyOldCleared[0] = ((int)CGameData.GetQuestData(this.questID).GetReplyClearRank() >= 5);
			this.arrayIsReplyCleared[0] = ((int)CGameData.GetQuestData(this.questID).GetReplyClearRank() < 5);
		}
		else
		{
			this.arrayIsOldCleared[0] = ((int)CGameData.GetQuestData(this.questID).GetClearRank() >= 3);
			this.arrayIsCleared[0] = ((int)CGameData.GetQuestData(this.questID).GetClearRank() < 3);
			this.arrayIsReplyOldCleared[0] = ((int)CGameData.GetQuestData(this.questID).GetReplyClearRank() >= 3);
			this.arrayIsReplyCleared[0] = ((int)CGameData.GetQuestData(this.questID).GetReplyClearRank() < 3);
		}
		// Extended mode stores HARD_CLEARED, all other modes store CLEARED; both the normal and
		// the reply rank are written.
		if (!isDayEpisode)
		{
			if (CGameData.IsExtendedQuestMode())
			{
				CGameData.GetQuestData(this.questID).SetClearRank(DefsFixEnum.E_FIX_DEFS_QUEST_CLEAR_RANK.HARD_CLEARED);
				CGameData.GetQuestData(this.questID).SetReplyClearRank(DefsFixEnum.E_FIX_DEFS_QUEST_CLEAR_RANK.HARD_CLEARED);
			}
			else
			{
				CGameData.GetQuestData(this.questID).SetClearRank(DefsFixEnum.E_FIX_DEFS_QUEST_CLEAR_RANK.CLEARED);
				CGameData.GetQuestData(this.questID).SetReplyClearRank(DefsFixEnum.E_FIX_DEFS_QUEST_CLEAR_RANK.CLEARED);
			}
		}
		// Each stored sub quest flag is read before its Set call, so the cleared flag is true only
		// when this run cleared the sub quest and it was not already recorded.
		for (int j = 0; j < 3; j++)
		{
			this.arrayIsOldCleared[1 + j] = CGameData.GetQuestData(this.questID).IsSubQuestCleared(j, CGameData.IsExtendedQuestMode());
			this.arrayIsReplyOldCleared[1 + j] = CGameData.GetQuestData(this.questID).IsReplySubQuestCleared(j, CGameData.IsExtendedQuestMode());
			if (CGameData.IsSubQuestCleared(j))
			{
				this.arrayIsCleared[1 + j] = !CGameData.GetQuestData(this.questID).IsSubQuestCleared(j, CGameData.IsExtendedQuestMode());
				CGameData.GetQuestData(this.questID).SetSubQuestCleared(j, CGameData.IsExtendedQuestMode());
				this.arrayIsReplyCleared[1 + j] = !CGameData.GetQuestData(this.questID).IsReplySubQuestCleared(j, CGameData.IsExtendedQuestMode());
				CGameData.GetQuestData(this.questID).SetReplySubQuestCleared(j, CGameData.IsExtendedQuestMode());
			}
		}
		// Basket items are consumed before experience and rewards are granted.
		this.ConsumeItem();
		int rankPoint = this.questData.GetRewardRankPoint(CGameData.IsExtendedQuestMode());
		// The boost is a percentage; when GetExpBoostValue returns 0, fixed parameter 11 is used
		// instead. Integer division truncates: 33 points at 150 gives 4950 / 100 = 49.
		if (CGameData.GetExpBoostTimeRemain().Ticks > 0L)
		{
			int boostValue = CGameData.GetExpBoostValue();
			if (boostValue == 0)
			{
				boostValue = CGameData.GetFixedParameterData(11).intValue;
			}
			rankPoint = rankPoint * boostValue / 100;
		}
		if (rankPoint > 0)
		{
			// arrayExperience[rank] is the total experience at which that rank is left, as the
			// loop below shows.
			CFixedGrowthCurveData fixedGrowthCurveData = CGameData.GetFixedGrowthCurveData(10);
			if (fixedGrowthCurveData == null)
			{
				Global.Assert(false);
				// Returning here skips all later steps of Apply, including unlocks, rewards and
				// booty.
				return;
			}
			int rank = CGameData.GetPlayerData().GetRank();
			// The rank must index arrayExperience; rank 0 is rejected.
			if (rank < 1 || rank >= fixedGrowthCurveData.arrayExperience.Length)
			{
				Global.Assert(false);
				return;
			}
			uint experience = CGameData.GetPlayerData().GetExperience();
			this.oldRank = rank;
			this.oldRemainExp = (uint)fixedGrowthCurveData.arrayExperience[rank] - experience;
			this.oldNextExp = (uint)fixedGrowthCurveData.arrayExperience[rank];
			this.oldTotalExp = experience;
			// Total experience is capped at fixed parameter 7.
			experience += (uint)rankPoint;
			if ((long)experience > (long)CGameData.GetFixedParameterData(7).intValue)
			{
				experience = (uint)CGameData.GetFixedParameterData(7).intValue;
			}
			// Can pass several ranks at once. With thresholds 100, 250 and 450 for ranks 1 to 3,
			// 90 + 200 = 290 passes 100 and 250 and stops at rank 3.
			while (experience >= fixedGrowthCurveData.arrayExperience[rank])
			{
				rank++;
			}
			CGameData.GetPlayerData().SetRank((byte)rank);
			CGameData.GetPlayerData().SetExperience(experience);
			// Any rank gain refills LP to the maximum.
			if (rank > this.oldRank)
			{
				CGameData.GetPlayerData().SetLP((byte)CGameData.GetMaxLP());
			}
			this.getExp = rankPoint;
			this.nowRank = rank;
			// The now fields are computed against the new rank's threshold, the same way as the
			// old ones.
			this.nowRemainExp = (uint)fixedGrowthCurveData.arrayExperience[rank] - experience;
			this.nowNextExp = (uint)fixedGrowthCurveData.arrayExperience[rank];
		}
		// UnlockQuest fills the list. When any unlocked quest lies in this quest's area and the
		// stored unlocked quest ID differs from the last list entry, only a debug log is written.
		// Exists returning true means the list is not empty when its last element is read.
		List<int> unlockQuestIDList = new List<int>();
		CGameData.UnlockQuest(unlockQuestIDList);
		bool unlockedInArea = unlockQuestIDList.Exists(delegate(int unlockQuestID)
		{
			CFixedQuestData fixedQuestData = CGameData.GetFixedQuestData(unlockQuestID);
			return fixedQuestData != null && fixedQuestData.areaID == this.questData.areaID;
		});
		if (unlockedInArea && CGameData.GetUnlockedQuestID() != unlockQuestIDList[unlockQuestIDList.Count - 1])
		{
			string message = string.Concat(new object[]
			{
				"GetUnlockedQuestID ",
				CGameData.GetUnlockedQuestID(),
				" :: unlockQuestIDList[ unlockQuestIDList.Count - 1 ] ",
				unlockQuestIDList[unlockQuestIDList.Count - 1]
			});
			Debug.Log(message);
		}
		bool areaUnlocked = false;
		// Area 0 is skipped. Each area in state 0 whose unlock condition names this quest is set
		// to LOCKED, and that blocks the unlocked-quest-ID update below.
		for (int k = 1; k < CGameData.GetFixedAreaDataNum(); k++)
		{
			if ((int)CGameData.GetAreaData(k).GetState() == 0)
			{
				CFixedAreaData fixedAreaData = CGameData.GetFixedAreaData(k);
				if (fixedAreaData.unlockCondition == CGameData.UNLOCK_CONDITION.QUEST)
				{
					if (fixedAreaData.unlockConditionTargetValue == this.questID)
					{
						areaUnlocked = true;
						CGameData.GetAreaData(k).SetState(DefsFixEnum.E_FIX_DEFS_AREA_STATE.LOCKED);
					}
				}
			}
		}
		// The selected quest becomes the unlocked quest ID only when no area changed and no
		// positive ID is stored yet.
		if (!areaUnlocked && CGameData.GetUnlockedQuestID() <= 0)
		{
			CGameData.SetUnlockedQuestID(CGameData.GetSelectedQuestID());
		}
		// QUEST conditions match this quest's ID. RANK conditions compare for equality with the
		// rank after the experience gain, so only the exact rank reached now matches. Other
		// condition types assert and skip the character.
		for (int l = 0; l < CGameData.GetFixedCharacterDataNum(); l++)
		{
			if (CGameData.IsCharacterIDValid(l))
			{
				CFixedCharacterData fixedCharacterData = CGameData.GetFixedCharacterData(l);
				if (fixedCharacterData == null)
				{
					Global.Assert(false);
				}
				else
				{
					bool unlock = false;
					if (fixedCharacterData.unlockCondition != CGameData.UNLOCK_CONDITION.NONE)
					{
						if (fixedCharacterData.unlockCondition == CGameData.UNLOCK_CONDITION.QUEST)
						{
							unlock = (fixedCharacterData.unlockConditionTargetValue == this.questID);
						}
						else
						{
							if (fixedCharacterData.unlockCondition != CGameData.UNLOCK_CONDITION.RANK)
							{
								Global.Assert(false);
								continue;
							}
							unlock = (fixedCharacterData.unlockConditionTargetValue == CGameData.GetPlayerData().GetRank());
						}
						if (unlock)
						{
							CGameData.UnlockCharacter((DefsFixEnum.E_FIX_DEFS_PERSON_ID)l);
							// Characters 3 and 4 are also placed into each of the four parties: a
							// party that lacks them gets them in its first slot holding 0, and a
							// party with no such slot is left unchanged.
							if (l == 3 || l == 4)
							{
								for (int m = 0; m < 4; m++)
								{
									CPartyData partyData2 = CGameData.GetPartyData(m);
									bool inParty = false;
									for (int n = 0; n < 3; n++)
									{
										if (partyData2.GetMember((CPartyData.MEMBER)n) == l)
										{
											inParty = true;
											break;
										}
									}
									if (!inParty)
									{
										for (int slot = 0; slot < 3; slot++)
										{
											if (partyData2.GetMember((CPartyData.MEMBER)slot) == 0)
											{
												partyData2.SetMember((byte)l, (CPartyData.MEMBER)slot);
												break;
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
		CGameData.UnlockRecipeBoos();
		// Base clear money and booty money are paid on every Apply, whether or not an objective
		// was newly cleared.
		int rewardMoney = this.questData.GetRewardMoney(CGameData.IsExtendedQuestMode());
		if (rewardMoney > 0)
		{
			CGameData.GetPlayerData().AddGameMoney((uint)rewardMoney);
			this.clearMoney += rewardMoney;
		}
		if (CGameData.GetQuestBootyMoney() > 0)
		{
			CGameData.GetPlayerData().AddGameMoney((uint)CGameData.GetQuestBootyMoney());
			this.getMoney += CGameData.GetQuestBootyMoney();
		}
		// All result containers are rebuilt here, so reward data from an earlier Apply on this
		// instance is discarded.
		this.itemList = new List<CContainerData>();
		this.arrayPrizeList = new List<CContainerData>[4];
		for (int index = 0; index < this.arrayPrizeList.Length; index++)
		{
			this.arrayPrizeList[index] = new List<CContainerData>();
		}
		this.treasureList = new List<CPostQuest.CTreasure>();
		this.itemGetList = new List<CContainerData>();
		this.prizeMoney = new int[4];
		for (int index = 0; index < this.prizeMoney.Length; index++)
		{
			this.prizeMoney[index] = 0;
		}
		this.prizeGem = new int[4];
		for (int index = 0; index < this.prizeGem.Length; index++)
		{
			this.prizeGem[index] = 0;
		}
		this.prizeGP = new int[4];
		for (int index = 0; index < this.prizeGP.Length; index++)
		{
			this.prizeGP[index] = 0;
		}
		this.prizeGachaTkt = new int[4];
		for (int index = 0; index < this.prizeGachaTkt.Length; index++)
		{
			this.prizeGachaTkt[index] = 0;
		}
		this.prizeLPTkt = new int[4];
		for (int index = 0; index < this.prizeLPTkt.Length; index++)
		{
			this.prizeLPTkt[index] = 0;
		}
		this.prizeQP = new int[4];
		for (int index = 0; index < this.prizeQP.Length; index++)
		{
			this.prizeQP[index] = 0;
		}
		this.mainMoney = 0;
		this.mainGem = 0;
		this.mainGP = 0;
		this.mainGachaTkt = 0;
		this.mainLPTkt = 0;
		this.mainQP = 0;
		// Each category credits the player and stores the amount in the main field and slot 0 of
		// its prize array. ITEM rewards are only listed here. A non-positive value asserts and
		// credits nothing.
		if (this.arrayIsCleared[0] || this.arrayIsReplyCleared[0])
		{
			CGameData.REWARD_CATEGORY mainRewardType = this.questData.GetClearRewardType(0, CGameData.IsExtendedQuestMode());
			if (mainRewardType == CGameData.REWARD_CATEGORY.ITEM)
			{
				for (int itemIndex = 0; itemIndex < CGameData.GetQuestRewardItemNum(); itemIndex++)
				{
					CContainerData questRewardItem = CGameData.GetQuestRewardItem(itemIndex);
					if (questRewardItem == null)
					{
						Global.Assert(false);
					}
					else
					{
						this.itemList.Add(questRewardItem);
						this.arrayPrizeList[0].Add(questRewardItem);
					}
				}
			}
			else if (mainRewardType == CGameData.REWARD_CATEGORY.MONEY)
			{
				int money = this.questData.GetClearRewardValue(0, CGameData.IsExtendedQuestMode());
				if (money > 0)
				{
					this.mainMoney = money;
					this.prizeMoney[0] = money;
					CGameData.GetPlayerData().AddGameMoney((uint)money);
				}
				else
				{
					Global.Assert(false);
				}
			}
			else if (mainRewardType == CGameData.REWARD_CATEGORY.GEM)
			{
				int gem = this.questData.GetClearRewardValue(0, CGameData.IsExtendedQuestMode());
				if (gem > 0)
				{
					this.mainGem = gem;
					this.prizeGem[0] = gem;
					CGameData.GetPlayerData().AddVirtualMoney((uint)gem);
				}
				else
				{
					Global.Assert(false);
				}
			}
			else if (mainRewardType == CGameData.REWARD_CATEGORY.GP)
			{
				int gp = this.questData.GetClearRewardValue(0, CGameData.IsExtendedQuestMode());
				if (gp > 0)
				{
					this.mainGP = gp;
					this.prizeGP[0] = gp;
					CGameData.GetPlayerData().AddGachaPoint((uint)gp);
				}
				else
				{
					Global.Assert(false);
				}
			}
			else if (mainRewardType == CGameData.REWARD_CATEGORY.LOTTRY_TICKET)
			{
				int gachaTicket = this.questData.GetClearRewardValue(0, CGameData.IsExtendedQuestMode());
				if (gachaTicket > 0)
				{
					this.mainGachaTkt = gachaTicket;
					this.prizeGachaTkt[0] = gachaTicket;
					CGameData.GetPlayerData().AddGachaTicket((uint)gachaTicket);
				}
				else
				{
					Global.Assert(false);
				}
			}
			else if (mainRewardType == CGameData.REWARD_CATEGORY.LP_TICKET)
			{
				int lpTicket = this.questData.GetClearRewardValue(0, CGameData.IsExtendedQuestMode());
				if (lpTicket > 0)
				{
					this.mainLPTkt = lpTicket;
					this.prizeLPTkt[0] = lpTicket;
					CGameData.GetPlayerData().AddLPTicket((uint)lpTicket);
				}
				else
				{
					Global.Assert(false);
				}
			}
			else if (mainRewardType == CGameData.REWARD_CATEGORY.QP)
			{
				int qp = this.questData.GetClearRewardValue(0, CGameData.IsExtendedQuestMode());
				if (qp > 0)
				{
					this.mainQP = qp;
					this.prizeQP[0] = qp;
					CGameData.GetPlayerData().AddQP((uint)qp);
				}
				else
				{
					Global.Assert(false);
				}
			}
			else
			{
				Global.Assert(false);
			}
		}
		this.subMoney = 0;
		this.subGem = 0;
		this.subGP = 0;
		this.subGachaTkt = 0;
		this.subLPTkt = 0;
		this.subQP = 0;
		// Sub rewards are summed across sub quests but kept per slot in the prize arrays. For
		// example, sub 1 paying 100 money and sub 3 paying 50 gives subMoney 150 and prizeMoney
		// {0, 100, 0, 50}.
		for (int subIndex = 0; subIndex < 3; subIndex++)
		{
			if (this.arrayIsCleared[1 + subIndex] || this.arrayIsReplyCleared[1 + subIndex])
			{
				CGameData.REWARD_CATEGORY subRewardType = this.questData.GetClearRewardType(1 + subIndex, CGameData.IsExtendedQuestMode());
				if (subRewardType == CGameData.REWARD_CATEGORY.ITEM)
				{
					for (int itemIndex = 0; itemIndex < CGameData.GetSubQuestRewardItemNum(subIndex); itemIndex++)
					{
						CContainerData subQuestRewardItem = CGameData.GetSubQuestRewardItem(subIndex, itemIndex);
						if (subQuestRewardItem == null)
						{
							Global.Assert(false);
						}
						else
						{
							this.itemList.Add(subQuestRewardItem);
							this.arrayPrizeList[1 + subIndex].Add(subQuestRewardItem);
						}
					}
				}
				else if (subRewardType == CGameData.REWARD_CATEGORY.MONEY)
				{
					int money = this.questData.GetClearRewardValue(1 + subIndex, CGameData.IsExtendedQuestMode());
					if (money > 0)
					{
						this.subMoney += money;
						this.prizeMoney[1 + subIndex] = money;
						CGameData.GetPlayerData().AddGameMoney((uint)money);
					}
					else
					{
						Global.Assert(false);
					}
				}
				else if (subRewardType == CGameData.REWARD_CATEGORY.GEM)
				{
					int gem = this.questData.GetClearRewardValue(1 + subIndex, CGameData.IsExtendedQuestMode());
					if (gem > 0)
					{
						this.subGem += gem;
						this.prizeGem[1 + subIndex] = gem;
						CGameData.GetPlayerData().AddVirtualMoney((uint)gem);
					}
					else
					{
						Global.Assert(false);
					}
				}
				else if (subRewardType == CGameData.REWARD_CATEGORY.GP)
				{
					int gp = this.questData.GetClearRewardValue(1 + subIndex, CGameData.IsExtendedQuestMode());
					if (gp > 0)
					{
						this.subGP += gp;
						this.prizeGP[1 + subIndex] = gp;
						CGameData.GetPlayerData().AddGachaPoint((uint)gp);
					}
					else
					{
						Global.Assert(false);
					}
				}
				else if (subRewardType == CGameData.REWARD_CATEGORY.LOTTRY_TICKET)
				{
					int gachaTicket = this.questData.GetClearRewardValue(1 + subIndex, CGameData.IsExtendedQuestMode());
					if (gachaTicket > 0)
					{
						this.subGachaTkt += gachaTicket;
						this.prizeGachaTkt[1 + subIndex] = gachaTicket;
						CGameData.GetPlayerData().AddGachaTicket((uint)gachaTicket);
					}
					else
					{
						Global.Assert(false);
					}
				}
				else if (subRewardType == CGameData.REWARD_CATEGORY.LP_TICKET)
				{
					int lpTicket = this.questData.GetClearRewardValue(1 + subIndex, CGameData.IsExtendedQuestMode());
					if (lpTicket > 0)
					{
						this.subLPTkt += lpTicket;
						this.prizeLPTkt[1 + subIndex] = lpTicket;
						CGameData.GetPlayerData().AddLPTicket((uint)lpTicket);
					}
					else
					{
						Global.Assert(false);
					}
				}
				else if (subRewardType == CGameData.REWARD_CATEGORY.QP)
				{
					int qp = this.questData.GetClearRewardValue(1 + subIndex, CGameData.IsExtendedQuestMode());
					if (qp > 0)
					{
						this.subQP += qp;
						this.prizeQP[1 + subIndex] = qp;
						CGameData.GetPlayerData().AddQP((uint)qp);
					}
					else
					{
						Global.Assert(false);
					}
				}
				else
				{
					Global.Assert(false);
				}
			}
		}
		// Negative values assert and are skipped. Any other value is credited by category, and
		// even an unmatched category, after its assert, is still recorded as a hidden treasure.
		int bootyNum = CGameData.GetQuestBootyGatherHiddenTreasureNum();
		for (int index = 0; index < bootyNum; index++)
		{
			CGameData.REWARD_CATEGORY questBootyGatherHiddenTreasureCategory = CGameData.GetQuestBootyGatherHiddenTreasureCategory(index);
			int questBootyGatherHiddenTreasureValue = CGameData.GetQuestBootyGatherHiddenTreasureValue(index);
			if (questBootyGatherHiddenTreasureValue < 0)
			{
				Global.Assert(false);
			}
			else
			{
				if (questBootyGatherHiddenTreasureCategory == CGameData.REWARD_CATEGORY.MONEY)
				{
					CGameData.GetPlayerData().AddGameMoney((uint)questBootyGatherHiddenTreasureValue);
				}
				else if (questBootyGatherHiddenTreasureCategory == CGameData.REWARD_CATEGORY.GEM)
				{
					CGameData.GetPlayerData().AddVirtualMoney((uint)questBootyGatherHiddenTreasureValue);
				}
				else if (questBootyGatherHiddenTreasureCategory == CGameData.REWARD_CATEGORY.GP)
				{
					CGameData.GetPlayerData().AddGachaPoint((uint)questBootyGatherHiddenTreasureValue);
				}
				else if (questBootyGatherHiddenTreasureCategory == CGameData.REWARD_CATEGORY.LOTTRY_TICKET)
				{
					CGameData.GetPlayerData().AddGachaTicket((uint)questBootyGatherHiddenTreasureValue);
				}
				else if (questBootyGatherHiddenTreasureCategory == CGameData.REWARD_CATEGORY.LP_TICKET)
				{
					CGameData.GetPlayerData().AddLPTicket((uint)questBootyGatherHiddenTreasureValue);
				}
				else if (questBootyGatherHiddenTreasureCategory == CGameData.REWARD_CATEGORY.QP)
				{
					CGameData.GetPlayerData().AddQP((uint)questBootyGatherHiddenTreasureValue);
				}
				else
				{
					Global.Assert(false);
				}
				this.treasureList.Add(new CPostQuest.CTreasure(questBootyGatherHiddenTreasureCategory, null, (ulong)((long)questBootyGatherHiddenTreasureValue), true));
			}
		}
		// Visible treasure accepts only MONEY; any other category asserts and is neither credited
		// nor recorded.
		bootyNum = CGameData.GetQuestBootyGatherTreasureNum();
		for (int index = 0; index < bootyNum; index++)
		{
			CGameData.REWARD_CATEGORY questBootyGatherTreasureCategory = CGameData.GetQuestBootyGatherTreasureCategory(index);
			if (questBootyGatherTreasureCategory != CGameData.REWARD_CATEGORY.MONEY)
			{
				Global.Assert(false);
			}
			else
			{
				int questBootyGatherTreasureValue = CGameData.GetQuestBootyGatherTreasureValue(index);
				if (questBootyGatherTreasureValue < 0)
				{
					Global.Assert(false);
				}
				else
				{
					CGameData.GetPlayerData().AddGameMoney((uint)questBootyGatherTreasureValue);
					this.treasureList.Add(new CPostQuest.CTreasure(questBootyGatherTreasureCategory, null, (ulong)((long)questBootyGatherTreasureValue), false));
				}
			}
		}
		// Items whose IDs are invalid are dropped. Item entries carry ulong.MaxValue as num
		// instead of a count.
		bootyNum = CGameData.GetQuestBootyGatherHiddenTreasureItemNum();
		for (int index = 0; index < bootyNum; index++)
		{
			CContainerData questBootyGatherHiddenTreasureItem = CGameData.GetQuestBootyGatherHiddenTreasureItem(index);
			int itemID = questBootyGatherHiddenTreasureItem.GetItemID();
			if (CGameData.IsItemIDValid(itemID))
			{
				this.itemList.Add(questBootyGatherHiddenTreasureItem);
				this.treasureList.Add(new CPostQuest.CTreasure(CGameData.REWARD_CATEGORY.ITEM, questBootyGatherHiddenTreasureItem, ulong.MaxValue, true));
			}
		}
		bootyNum = CGameData.GetQuestBootyGatherTreasureItemNum();
		for (int index = 0; index < bootyNum; index++)
		{
			CContainerData questBootyGatherTreasureItem = CGameData.GetQuestBootyGatherTreasureItem(index);
			int itemID = questBootyGatherTreasureItem.GetItemID();
			if (CGameData.IsItemIDValid(itemID))
			{
				this.itemList.Add(questBootyGatherTreasureItem);
				this.treasureList.Add(new CPostQuest.CTreasure(CGameData.REWARD_CATEGORY.ITEM, questBootyGatherTreasureItem, ulong.MaxValue, false));
			}
		}
		// Gathered items and monster drops go only to itemList, not to treasureList.
		bootyNum = CGameData.GetQuestBootyGatherItemNum();
		for (int index = 0; index < bootyNum; index++)
		{
			CContainerData questBootyGatherItem = CGameData.GetQuestBootyGatherItem(index);
			int itemID = questBootyGatherItem.GetItemID();
			if (CGameData.IsItemIDValid(itemID))
			{
				this.itemList.Add(questBootyGatherItem);
			}
		}
		bootyNum = CGameData.GetQuestBootyMonsterItemNum();
		for (int index = 0; index < bootyNum; index++)
		{
			CContainerData questBootyMonsterItem = CGameData.GetQuestBootyMonsterItem(index);
			int itemID = questBootyMonsterItem.GetItemID();
			if (CGameData.IsItemIDValid(itemID))
			{
				this.itemList.Add(questBootyMonsterItem);
			}
		}
		// The intercept clear count is clamped at 65535 so it fits the ushort it is stored in.
		if (CGameData.IsInterceptQuest())
		{
			CGameData.GetDevelopmentData().SetInterceptClearDate(CGameData.GetCurrentTime());
			int interceptClearNum = CGameData.GetDevelopmentData().GetInterceptClearNum();
			interceptClearNum = Mathf.Min(65535, interceptClearNum + 1);
			CGameData.GetDevelopmentData().SetInterceptClearNum((ushort)interceptClearNum);
		}
		else if (CGameData.IsSubjugateQuest())
		{
			// Only the current point value is recorded; it is not changed here.
			this.oldHuntRequestPoint = CValiableDataMgr.HUNT_REQUEST.GetHuntRequestPoint();
		}
	}

	/// <summary>
	/// Used when an intercept quest ends without clearing: basket items are still consumed, but no
	/// clear state, experience, unlocks or rewards are applied.
	/// </summary>
	public void ApplyInterceptUnclear()
	{
		this.ConsumeItem();
	}

	/// <summary>
	/// For each of the five basket slots in use whose container ID is valid, it clears the
	/// container, clears the basket slot and removes the container from the global container list.
	/// A missing container asserts and leaves that basket slot as it is.
	/// </summary>
	private void ConsumeItem()
	{
		for (int i = 0; i < 5; i++)
		{
			if (CGameData.IsUsedBasketItem(i))
			{
				ulong containerID = CGameData.GetBasketData(i).GetContainerID();
				if (CValiableDataMgr.IsValidContainerID(containerID))
				{
					CContainerData containerData = CGameData.GetContainerData(containerID);
					if (containerData == null)
					{
						Global.Assert(false);
					}
					else
					{
						containerData.Clear();
						CGameData.GetBasketData(i).Clear();
						CValiableDataMgr.CONTAINER.LIST.Remove(containerData);
					}
				}
			}
		}
	}

	/// <summary>
	/// One booty entry: data is null for non-item categories, num is ulong.MaxValue for items, and
	/// hidden marks hidden treasure.
	/// </summary>
	public class CTreasure
	{
		public CGameData.REWARD_CATEGORY category;

		public CContainerData data;

		public ulong num;

		public bool hidden;

		public CTreasure(CGameData.REWARD_CATEGORY category, CContainerData data, ulong num, bool hidden)
		{
			this.category = category;
			this.data = data;
			this.num = num;
			this.hidden = hidden;
		}
	}
}
