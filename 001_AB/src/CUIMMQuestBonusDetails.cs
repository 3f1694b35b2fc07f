/*
 * Fills the quest bonus detail panel's four reward rows, RewardContentRoot0 to 3. One row shows
 * the first-clear bonus and the others show sub clear conditions. Create first hides every child
 * of a row. It then turns on the condition label, a cleared mark, and either an item card or a
 * currency icon with an amount. What is offered comes from fixed quest data and what was cleared
 * from saved quest data. Reply quests read their own clear rank and sub-clear flags, and the
 * extended quest mode flag is passed to every reward lookup.
 */
using UnityEngine;
using static DefsFixEnum;

// @brief 追加クエスト(クエストボーナス)詳細ボタンUIパーツクラス.
public class CUIMMQuestBonusDetails : CUIParts
{
	public class Description
	{
		public int questID = -1;
		public Description(int questID)
		{
			this.questID = questID;
		}
	}
	private int questID;

	public override void OnClick(int userId)
	{
	}

	public override void InitSub()
	{
		base.InitSub();
	}

	public override void ExecuteAnimIn()
	{
		SetAnimationSlideRight(true, uiParts);
	}

	public override void ExecuteAnimOut()
	{
		SetAnimationSlideRight(false, uiParts);
	}

	public void Create(Description description)
	{
		questID = description.questID;
		CFixedQuestData fixedQuestData = CGameData.GetFixedQuestData(questID);
		CQuestData questData = CGameData.GetQuestData(questID);
		bool isReply = questData.IsReplyQuest();
		// Reply quests are judged by the reply clear rank, all others by the normal rank.
		E_FIX_DEFS_QUEST_CLEAR_RANK clearRank = isReply ? questData.GetReplyClearRank() : questData.GetClearRank();
		
		// Each pass first resets the row to hidden. A later continue therefore leaves the row
		// showing only what was turned on before it, or nothing.
		for (int i = 0; i < 4; i++)
		{
			// 事前に全て非表示にして、必要なコンテンツだけ表示を有効にする.
			Transform trans = uiParts.transform.FindChild("RewardContentRoot" + i);

			Transform transChild = trans.FindChild("ConditionLabel");
			UILabel uiLabel = transChild.GetComponent<UILabel>();
			uiLabel.color = FontColor.Normal;
			transChild.gameObject.SetActive(false);
			// Runs only for j = 0, so RewardItemBase0Sprite is the only item card reset here.
			for (int j = 0; j < 1; j++)
			{
				transChild = trans.FindChild("RewardItemBase" + j + "Sprite");
				transChild.gameObject.SetActive(false);
			}
			transChild = trans.FindChild("RewardItemBaseSprite");
			transChild.gameObject.SetActive(false);
			transChild = trans.FindChild("XLabel");
			uiLabel = transChild.GetComponent<UILabel>();
			uiLabel.color = FontColor.Normal;
			transChild.gameObject.SetActive(false);
			transChild = trans.FindChild("NumberLabel");
			uiLabel = transChild.GetComponent<UILabel>();
			uiLabel.color = FontColor.Normal;
			transChild.gameObject.SetActive(false);
			transChild = trans.FindChild("ClearedSprite");
			transChild.gameObject.SetActive(false);
			// ボーナスには通し番号を1つずつずらして利用する.
			if (i == (int)CUINPCScriptController.Reward.FIRST_CLEAR_BONUS)
			{
				// 初回クリアアイテム.
				transChild = trans.FindChild("ConditionLabel");
				transChild.gameObject.SetActive(true);
				uiLabel = transChild.GetComponent<UILabel>();
				uiLabel.text = "初めてクリア";

				// The cleared mark needs HARD_CLEARED or higher in extended mode and CLEARED or
				// higher otherwise. Both checks compare the enum's numeric order.
				if (CGameData.IsExtendedQuestMode())
				{
					// ゲリラクエストの場合.
					if ((int)E_FIX_DEFS_QUEST_CLEAR_RANK.HARD_CLEARED <= (int)clearRank)
					{
						transChild = trans.FindChild("ClearedSprite");
						transChild.gameObject.SetActive(true);
					}
				}
				else
				{
					// それ以外.
					if ((int)E_FIX_DEFS_QUEST_CLEAR_RANK.CLEARED <= (int)clearRank)
					{
						transChild = trans.FindChild("ClearedSprite");
						transChild.gameObject.SetActive(true);
					}
				}
			}
			else
			{
				// 条件.
				int subQuestIndex = i - 1;
				// Sub-condition rows use i - 1 as the sub-condition index, but reward lookups keep
				// i. So row 2 pairs sub-condition 1 with reward slot 2.
				CFixedQuestData.SUB_CLEAR_CONDITION subConditionType = fixedQuestData.arraySubCondition[subQuestIndex];
				// A row with an invalid sub-condition stays fully hidden.
				if (!CFixedQuestData.IsSubClearConditionValid(subConditionType))
				{
					continue;
				}
				CFixedAreaData fixedAreaData = CGameData.GetFixedAreaData(CGameData.GetActiveAreaID());
				bool specialEpisode = fixedAreaData.IsEpisodeCategorySpecial();
				// In extended mode inside a special episode, a sub-condition whose reward value is
				// zero is hidden as well.
				if ((fixedQuestData.GetClearRewardValue(i, CGameData.IsExtendedQuestMode()) == 0) &&
					(CGameData.IsExtendedQuestMode() &&
					specialEpisode))
				{
					continue;
				}

				int value = fixedQuestData.arraySubConditionTargetNumber[subQuestIndex];
				transChild = trans.FindChild("ConditionLabel");
				transChild.gameObject.SetActive(true);
				// This number is set again, or replaced by SetCharacter, in the matching branch
				// below before the message is read.
				CMessageManager.SetNumber(fixedQuestData.arraySubConditionTargetNumber[subQuestIndex]);
				uiLabel = transChild.GetComponent<UILabel>();
				int messageID = 0;
				// Message IDs assume each MSG_ID group is laid out in the same order as its
				// SUB_CLEAR_CONDITION group, for example DEFEAT_ALL_MONSTER+2 maps to
				// SYSTEM_QUEST_SUBQUEST01+2.
				if (subConditionType < CFixedQuestData.SUB_CLEAR_CONDITION.SUFFER_NO_VICTIM_SPECIFIED_CHARACTER)
				{
					messageID = (int)MSG_ID.SYSTEM_QUEST_SUBQUEST01 + ((int)subConditionType - (int)CFixedQuestData.SUB_CLEAR_CONDITION.DEFEAT_ALL_MONSTER);

					CMessageManager.SetNumber(value);
				}
				else if (subConditionType < CFixedQuestData.SUB_CLEAR_CONDITION.CHOOSE_ABOVE_ADJUSTLEVEL_N)
				{
					// In this range the target number is treated as a character ID, cast to a
					// byte, instead of as a count.
					messageID = (int)MSG_ID.SYSTEM_QUEST_SUBQUEST14 + ((int)subConditionType - (int)CFixedQuestData.SUB_CLEAR_CONDITION.SUFFER_NO_VICTIM_SPECIFIED_CHARACTER);

					CMessageManager.SetCharacter((byte)value);
				}
				else
				{
					messageID = (int)MSG_ID.SYSTEM_QUEST_SUBQUEST16 + ((int)subConditionType - (int)CFixedQuestData.SUB_CLEAR_CONDITION.CHOOSE_ABOVE_ADJUSTLEVEL_N);

					CMessageManager.SetNumber(value);
				}
				uiLabel.text = CMessageManager.GetMessage((MSG_ID)messageID);

				// Reply quests take their sub-clear flags from the reply record, the rest from the
				// normal record.
				if (isReply)
				{
					if (questData.IsReplySubQuestCleared(subQuestIndex, CGameData.IsExtendedQuestMode()))
					{
						transChild = trans.FindChild("ClearedSprite");
						transChild.gameObject.SetActive(true);
					}
				}
				else
				{
					if (questData.IsSubQuestCleared(subQuestIndex, CGameData.IsExtendedQuestMode()))
					{
						transChild = trans.FindChild("ClearedSprite");
						transChild.gameObject.SetActive(true);
					}
				}
			}

			// The reward part runs for both row kinds. An invalid category asserts and shows no
			// reward, but the condition label stays.
			CGameData.REWARD_CATEGORY category = fixedQuestData.GetClearRewardType(i, CGameData.IsExtendedQuestMode());
			if (!CGameData.IsRewardCategoryValid(category))
			{
				// カテゴリなし.
				Global.Assert(false);
			}
			else if (CGameData.REWARD_CATEGORY.ITEM == category)
			{
				// An invalid reward ID leaves the row with only its condition label and cleared
				// mark. Missing reward data, an invalid item ID or missing item data assert before
				// doing the same.
				int rewardID = fixedQuestData.GetClearRewardValue(i, CGameData.IsExtendedQuestMode());
				if (!CGameData.IsRewardIDValid(rewardID))
				{
					continue;
				}

				CFixedRewardData fixedRewardData = CGameData.GetFixedRewardData(rewardID);
				if (fixedRewardData == null)
				{
					// データなし.
					Global.Assert(false);
					continue;
				}

				int itemID = fixedRewardData.regularItemID;
				if (!CGameData.IsItemIDValid(itemID))
				{
					// ID異常.
					Global.Assert(false);
					continue;
				}
				CFixedItemData fixedItemData = CGameData.GetFixedItemData(itemID);
				if (fixedItemData == null)
				{
					// データなし.
					Global.Assert(false);
					continue;
				}

				// Partner-character items have their property text cleared and the property
				// caption hidden further down.
				bool chara = (fixedItemData.category == CFixedItemData.ITEM_CATEGORY_TAG.PARTNER_CHARA);
				transChild = trans.FindChild("RewardItemBase0Sprite");
				transChild.gameObject.SetActive(true);
				UISprite uiSprite = transChild.FindChild("RewardItemRankSprite").GetComponent<UISprite>();
				uiSprite.spriteName = "90_mrk_rank_item_0" + fixedItemData.rank;
				UITexture stillTexture = transChild.FindChild("RewardItemTexture").GetComponent<UITexture>();
				CSingleton<CUIItemStlManager>.Instance.SetupTexture(stillTexture, fixedItemData.stillID);
				transChild.FindChild("SprEffect").gameObject.SetActive(fixedItemData.extraFlag);
				transChild.FindChild("SprEffectB").gameObject.SetActive(CGameData.IsDerivedItem(itemID));
				uiLabel = transChild.FindChild("LblItemName").GetComponent<UILabel>();
				uiLabel.text = fixedItemData.name;
				if (CFixedItemData.IsItemCategoryEquipment(fixedItemData.category))
				{
					int qualityNo = 0;
					if (CGameData.IsQualityIDValid(fixedRewardData.property))
					{
						qualityNo = CGameData.GetFixedQualityData(fixedRewardData.property).quality;
					}
					uiLabel = transChild.FindChild("LblQuality").GetComponent<UILabel>();
					uiLabel.text = "Lv";
					uiLabel = transChild.FindChild("LblQualityName").GetComponent<UILabel>();
					// Quality and max level are shown 1-based, so quality 2 with max level 9 reads
					// 3/10. A reward without a valid quality ID counts as quality 0.
					uiLabel.text = (1 + qualityNo) + "/" + (1 + CGameData.GetItemMaxLevel(fixedItemData));
					transChild.FindChild("SprChara").gameObject.SetActive(true);
					uiSprite = transChild.FindChild("SprChara").GetComponent<UISprite>();
					uiSprite.spriteName = "03_btn_episord_chara_" + fixedItemData.character.ToString("00") + "_0";
				}
				else
				{
					// 装備以外のアイテムは品質Noを表現するメッセージは使わない.
					if (CGameData.IsQualityIDValid(fixedRewardData.property))
					{
						// Items other than equipment show the raw quality number, or the random
						// label when no valid quality ID is set.
						uiLabel = transChild.FindChild("LblQualityName").GetComponent<UILabel>();
						uiLabel.text = CGameData.GetFixedQualityData(fixedRewardData.property).quality.ToString();
					}
					else
					{
						uiLabel = transChild.FindChild("LblQualityName").GetComponent<UILabel>();
						uiLabel.text = "ランダム";
					}
					transChild.FindChild("SprChara").gameObject.SetActive(false);
				}
				uiLabel = transChild.FindChild("LblPropertyName").GetComponent<UILabel>();
				// The property text defaults to none and is replaced only by the cases below.
				uiLabel.text = "なし";
				// 品質IDが無効値の場合もアイテムデータからポジションの可能性を探索する.
				if (CGameData.IsQualityIDValid(fixedRewardData.property))
				{
					CFixedQualityData fixedQualityData = CGameData.GetFixedQualityData(fixedRewardData.property);
					// 該当なし.
					if (fixedQualityData == null) {}
					else
					// 最初のポジションが確定で入手できる場合.
					if (fixedQualityData.arrayProbability[0] == 10000)
					{
						// A first-slot probability of 10000 counts as certain and shows the first
						// property's name. The name gets an "and others" suffix when the second
						// slot is also 10000. A lower but non-zero first probability shows the
						// random-property message.
						if (!CGameData.IsPropertyIDValid(fixedQualityData.arrayPropertyID[0]))
						{
							// データ異常.
							Global.Assert(false);
						}
						else
						{
							CFixedPropertyData fixedPropertyData = CGameData.GetFixedPropertyData(fixedQualityData.arrayPropertyID[0]);
							// 2つめのポジションも確定で存在する.
							if (fixedQualityData.arrayProbability[1] == 10000)
							{
								uiLabel.text = fixedPropertyData.name + " 他";
							}
							else
							{
								uiLabel.text = fixedPropertyData.name;
							}
						}
					}
					else if (fixedQualityData.arrayProbability[0] > 0)
					{
						uiLabel.text = CMessageManager.GetMessage(MSG_ID.MENU_DELIVER_PROPERTY_RANDOM);
					}
				}
				// 有効品質IDが見つからない場合は取得アイテムのデータからポジションの可能性を探索する.
				else if (fixedItemData.arrayPropertyProbability[0] > 0)
				{
					// Without a valid quality ID, the item's own first property probability
					// decides whether the random message appears.
					uiLabel.text = CMessageManager.GetMessage(MSG_ID.MENU_DELIVER_PROPERTY_RANDOM);
				}
				// コスチューム.
				if (CGameData.IsQualityIDValid(fixedRewardData.property))
				{
					// The dress-up name is filled only for a valid quality ID that carries a valid
					// costume. Otherwise both the caption and the name are blanked.
					CFixedQualityData fixedQualityData = CGameData.GetFixedQualityData(fixedRewardData.property);
					if (CGameData.IsCostumeIDValid( fixedQualityData.costumeID ) )
					{
						CFixedCostumeData fixedCostumeData = CGameData.GetFixedCostumeData(fixedQualityData.costumeID);
						transChild.FindChild("LblDressUpName").GetComponent<UILabel>().text = fixedCostumeData.name;
					}
					else
					{
						transChild.FindChild("LblDressUp").GetComponent<UILabel>().text = string.Empty;
						transChild.FindChild("LblDressUpName").GetComponent<UILabel>().text = string.Empty;
					}
				}
				else
				{
					transChild.FindChild("LblDressUp").GetComponent<UILabel>().text = string.Empty;
					transChild.FindChild("LblDressUpName").GetComponent<UILabel>().text = string.Empty;
				}

				if (chara)
				{
					// uiLabel still refers to LblPropertyName here, so a partner character shows
					// no property text.
					uiLabel.text = string.Empty;
				}
				transChild.FindChild("LblProperty").gameObject.SetActive(!chara);
			}
			else
			{
				// Rewards other than items use the plain icon frame plus an x and amount label. A
				// money reward of 500 shows the money icon and 500. An unknown category asserts
				// but still shows the amount.
				transChild = trans.FindChild("RewardItemBaseSprite");
				transChild.gameObject.SetActive(true);
				if (CGameData.REWARD_CATEGORY.MONEY == category)
				{
					transChild = transChild.FindChild("RewardItemSprite");
					UISprite uiSprite = transChild.GetComponent<UISprite>();
					uiSprite.spriteName = "04_icon_bonus_money";
				}
				else if (CGameData.REWARD_CATEGORY.GEM == category)
				{
					transChild = transChild.FindChild("RewardItemSprite");
					UISprite uiSprite = transChild.GetComponent<UISprite>();
					uiSprite.spriteName = "04_icon_bonus_diamond";
				}
				else if (CGameData.REWARD_CATEGORY.GP == category)
				{
					transChild = transChild.FindChild("RewardItemSprite");
					UISprite uiSprite = transChild.GetComponent<UISprite>();
					uiSprite.spriteName = "04_icon_bonus_gp";
				}
				else if (CGameData.REWARD_CATEGORY.LOTTRY_TICKET == category)
				{
					transChild = transChild.FindChild("RewardItemSprite");
					UISprite uiSprite = transChild.GetComponent<UISprite>();
					uiSprite.spriteName = "03_icon_treasure_tktgacha";
				}
				else if (CGameData.REWARD_CATEGORY.LP_TICKET == category)
				{
					transChild = transChild.FindChild("RewardItemSprite");
					UISprite uiSprite = transChild.GetComponent<UISprite>();
					uiSprite.spriteName = "03_icon_treasure_tktlp";
				}
				else if (CGameData.REWARD_CATEGORY.QP == category)
				{
					transChild = transChild.FindChild("RewardItemSprite");
					UISprite uiSprite = transChild.GetComponent<UISprite>();
					uiSprite.spriteName = "03_icon_treasure_qp";
				}
				else
				{
					Global.Assert(false);
				}
				transChild = trans.FindChild("XLabel");
				transChild.gameObject.SetActive(true);
				transChild = trans.FindChild("NumberLabel");
				transChild.gameObject.SetActive(true);
				uiLabel = transChild.GetComponent<UILabel>();
				uiLabel.text = fixedQuestData.GetClearRewardValue(i, CGameData.IsExtendedQuestMode()).ToString();
			}
		}
	}
}
