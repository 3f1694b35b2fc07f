/*
 * Builds one deck of quest battle cards (move, equipped-skill or item cards) and runs the hand of
 * CQuestCard objects drawn from it. The constructor fills cardDeck from party, friend,
 * reward-table or basket data and loads a texture for each card. It then creates the hand cards
 * under a new UI root and calls Replenish to draw the opening hand. Each deck card moves TALON →
 * HAND → DISCARD in arrayDeckCardCondition, while arrayHandCardIndex maps each hand slot to a deck
 * index or to -1. Consume frees slots, Replenish refills the first free one,
 * CorrectHandCardPosition sorts and centres the hand, and selectedCardIndex tracks the chosen
 * slot.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

/*
 * カードデッキ
 */
public class CQuestCardManager
{
	/*
	 * 進撃力(1は含まない)
	 */
	public const int NUM_MAX_PLAYER_MOVE_POWER = 3;

	/*
	 * カードの間隔
	 */
	public const int CARD_GAP_WIDTH = 10;
  
	//
	// コンストラクタ
	//

    public CQuestCardManager(CQuestCard.TYPE type, int numHandCard, bool[] arrayIsMemberValid)
	{
        // データ設定
        //============================
        // 種類
        if (!CQuestCard.IsTypeValid(type))
        {
            // 不正値
            Global.Assert(false);
            // An unknown type is reported and then treated as MOVE, so the rest of the constructor
            // still builds a deck of a known kind.
            type = CQuestCard.TYPE.MOVE;
        }
        this.type = type;

        //============================
        // 処理に必要な親UI空間を作る

        // 親Object
        GameObject panel = GameObject.Find("/UI Root (2D)/Camera/Anchor/Panel");
        // The new root is added as a child of the panel found by its scene path; the name and
        // local position below are set on this child, not on the panel.
        cardUIRoot = NGUITools.AddChild(panel);

        // Root名設定
        cardUIRoot.name = "CardUI" + type;

        // 座標設定
        cardUIRoot.transform.localPosition = Vector3.zero;

        //============================
        // カードを作る

        if (this.type == CQuestCard.TYPE.MOVE)
        {
            // 画像
            arrayContentTexture = new Texture[3, 6];

            // 種類
            numDeckCard = 0;

            // デッキカードデータ
            cardDeck = new SCardContent[18];

            // 画像
            for (int index = 0; index < 3; ++index)
            {
                // フレンドを除いたパーティ編成からキャラクターのIDを取得
                int characterID = CGameData.GetActivePartyCharacterID((CPartyData.MEMBER)index);
                // An empty party slot adds no cards, so the deck shrinks by six for each such
                // member and deck indices no longer line up with member numbers.
                if (!CGameData.IsCharacterIDValid(characterID))
                {
                    continue;
                }

                // キャラクター情報
                CFixedCharacterData characterData = CGameData.GetFixedCharacterData(characterID);
                if (characterData == null)
                {
                    Global.Warn();
                    continue;
                }

                // 移動力情報取得
                // 4 ～ 6
                int movePower = Global.Range(CGameData.GetCharacterMove(characterID), 4, 6);
                // The comment above gives the range 4 to 6, and subtracting 4 picks row 0 to 2 of
                // arrayMovePower. For example, power 5 gives row 1, so this member adds cards with
                // the values 0, 1, 2, 2, 3, 4.
                int movePowerIndex = movePower - 4;

                // デッキ作成
                // 1 ～ 6 の数値が選択
                for (int powerIndex = 0; powerIndex < 6; ++powerIndex)
                {
                    // デッキ作成
                    cardDeck[numDeckCard].memberIndex = index;
                    // The stored id is the table value, not powerIndex; Replenish later uses it as
                    // the texture column, so a card of value 3 shows arrayContentTexture[member,
                    // 3].
                    cardDeck[numDeckCard].id = arrayMovePower[movePowerIndex, powerIndex];
                    ++numDeckCard;
                }

                // カード表開用画像を取得
                for (int powerIndex = 0; powerIndex < 6; ++powerIndex)
                {
                    // All six textures are loaded per member in columns 0 to 5, so any value the
                    // table can hand out has a loaded texture in that member's row.
                    arrayContentTexture[index, powerIndex] = CMoveCardLoader.GetTexture(characterID, powerIndex);
                }
            }
        }
        else if (type == CQuestCard.TYPE.WEAPON_SKILL ||
                 type == CQuestCard.TYPE.ACCESSORY_SKILL ||
                 type == CQuestCard.TYPE.PARTNER_CHARA_SKILL)
        {
            // 画像
            arrayContentTexture = new Texture[4, 1];

            // 種類
            numDeckCard = 0;

            // デッキ
            cardDeck = new SCardContent[4];

            // 画像
            for (int index = 0; index < 3; ++index)
            {
                // フレンドを除いたパーティ編成からキャラクターのIDを取得
                int characterID = CGameData.GetActivePartyCharacterID((CPartyData.MEMBER)index);
                // Each of the three regular members adds at most one card; the while loop below
                // runs once and uses break only to leave early on missing equipment, item or skill
                // data.
                if (!CGameData.IsCharacterIDValid(characterID))
                {
                    // キャラクターが非アクティブ
                    continue;
                }

                // 取得するアイテム登録している装備タイプを作成
                int equipmentIndex = (type == CQuestCard.TYPE.WEAPON_SKILL   ? (int)CCharacterData.EQUIPMENT.WEAPON    :
                                     (type == CQuestCard.TYPE.ACCESSORY_SKILL ? (int)CCharacterData.EQUIPMENT.ACCESSORY :
                                     (int)CCharacterData.EQUIPMENT.PARTNER_CHARA));

                // 上から装備のIndexとアイテムのIDを取得
                while (true)
                {
                    // 装備のIndex
                    ulong equipmentContainerID = CGameData.GetActivePartyEquipmentContainerIndex((CPartyData.MEMBER)index, (CCharacterData.EQUIPMENT)equipmentIndex);
                    if (!CValiableDataMgr.IsValidContainerID(equipmentContainerID))
                    {
                        // アクティブデッキで探索対象が見つからなかったので
                        // フレンドから取得するために抜け出す
                        break;
                    }

                    // 装備情報
                    CContainerData container = CGameData.GetContainerData(equipmentContainerID);
                    if (container == null)
                    {
                        Global.Assert(false);
                        break;
                    }

                    // アイテムのID
                    int itemID = container.GetItemID();
                    if (!CGameData.IsItemIDValid(itemID))
                    {
                        // アイテムがない
                        break;
                    }

                    // アイテム情報からスキルのID取得
                    int skill = CGameData.GetFixedItemData(itemID).skill;
                    if (!CGameData.IsSkillIDValid(skill))
                    {
                        // スキルがない
                        break;
                    }

                    // デッキ作成
                    cardDeck[numDeckCard].memberIndex = index;
                    // memberIndex keeps the party slot 0 to 2 so Replenish can look the same
                    // equipment up again, and the texture is stored in the row of that same slot.
                    cardDeck[numDeckCard].id = skill;
                    ++numDeckCard;

                    // カード表開用画像を取得
                    arrayContentTexture[index, 0] = CSkillCardLoader.GetTexture(skill, SKILL_CARD_TEXTURE.FULL);

                    // 抜け出す
                    break;

                } // while (true) 装備のIndexとアイテムのIDを取得

            } // for フレンドを除いた編成分ループ

            // フレンドからアイテムを取得
            // 武器スキルのみ対応
            if (type == CQuestCard.TYPE.WEAPON_SKILL &&
                CGameData.IsCharacterIDValid(CGameData.GetActivePartyCharacterID(CPartyData.MEMBER.NUM)))
            {
                // 上から装備のIndexとアイテムのIDを取得
                while (true)
                {
                    // 装備のアイテムのコンテナ情報
                    CContainerData container = CGameData.GetFriendCharacterData().GetEquipmentItem(CCharacterData.EQUIPMENT.WEAPON);
                    if (container == null)
                    {
                        Global.Assert(false);
                        break;
                    }

                    // 装備のアイテムのID
                    int itemID = container.GetItemID();
                    if (!CGameData.IsItemIDValid(itemID))
                    {
                        // アイテムがない
                        Global.Assert(false);
                        break;
                    }

                    // アイテム情報からスキルのID取得
                    int skill = CGameData.GetFixedItemData(itemID).skill;
                    if (!CGameData.IsSkillIDValid(skill))
                    {
                        // スキルがない
                        Global.Assert(false);
                        break;
                    }

                    // デッキ作成
                    cardDeck[numDeckCard].memberIndex = 3;
                    cardDeck[numDeckCard].id = skill;
                    ++numDeckCard;

                    // カード表開用画像を取得
                    arrayContentTexture[3, 0] = CSkillCardLoader.GetTexture(skill, SKILL_CARD_TEXTURE.FULL);

                    // 抜け出す
                    break;

                } // while (true) 装備のIndexとアイテムのIDを取得
            } // if フレンドから取得
        }
        else if (this.type == CQuestCard.TYPE.ITEM)
        {
            // 画像
            arrayContentTexture = new Texture[1, 5];

            // 種類
            numDeckCard = 0;

            // デッキ
            cardDeck = new SCardContent[5];

            // 固定クエストデータ
            CFixedQuestData fixedQuestData = CGameData.GetFixedQuestData(CGameData.GetActiveQuestID());

            // インスタントダンジョン用の報酬データが設定されていれば
            // バトル前からアイテムカードに登録する
            if (fixedQuestData.GetFixedInstantTableID() != 0)
            {
                // 固定報酬データ
                CFixedRewardData fixedRewardData = CGameData.GetFixedRewardData(fixedQuestData.GetFixedInstantTableID());

                // memberIndex keeps the reward slot i, while the texture is stored at the deck
                // position; Replenish reads arrayItemID by deck index, which equals i as long as
                // no slot was skipped.
                for (int i = 0; i < 5; i++)
                {
                    // Without a reward table, all five passes are skipped and the item deck stays
                    // empty.
                    if (null == fixedRewardData)
                    {
                        Global.Assert(false);
                        continue;
                    }

                    int fiID = fixedRewardData.arrayItemID[i];

                    // 固定アイテムデータ
                    CFixedItemData fixedItemData = CGameData.GetFixedItemData(fiID);

                    if (null == fixedItemData)
                    {
                        Global.Assert(false);
                        continue;
                    }

                    cardDeck[numDeckCard].memberIndex = i;
                    cardDeck[numDeckCard].id = fiID;
                    arrayContentTexture[0, numDeckCard] = CSingleton<CUIItemStlManager>.Instance.SetupTexture(fixedItemData.stillID);
                    ++numDeckCard;
                }
            }
            // 通常クエスト用はFixedTableIDに値が入っていないので
            // 現時点で所持しているアイテムからアイテムカードに登録する
            else
            {
                // For normal quests, memberIndex keeps the basket slot so Consume can mark that
                // slot used. Empty slots (ulong.MaxValue) add no card, so deck indices count only
                // the filled slots in order.
                for (int i = 0; i < CGameData.GetBasketDataNum(); ++i)
                {
                    // インバスケットのアイテム情報取得
                    ulong containerID = CGameData.GetBasketData(i).GetContainerID();
                    if (containerID == ulong.MaxValue)
                    {
                        continue;
                    }

                    // インバスケットのアイテム情報
                    CContainerData container = CGameData.GetContainerData(containerID);
                    if (container == null)
                    {
                        Global.Assert(false);
                        continue;
                    }

                    // インバスケットのアイテムのID
                    int itemID = container.GetItemID();

                    // IDからアイテムの固定情報を取得
                    CFixedItemData itemFixedData = CGameData.GetFixedItemData(itemID);
                    if (itemFixedData == null)
                    {
                        // アイテム情報がない
                        Global.Assert(false);
                        continue;
                    }

                    // デッキ作成
                    cardDeck[numDeckCard].memberIndex = i;
                    cardDeck[numDeckCard].id = itemID;

                    // カード表開用画像を取得
                    arrayContentTexture[0, numDeckCard] = CSingleton<CUIItemStlManager>.Instance.SetupTexture(itemFixedData.stillID);

                    ++numDeckCard;
                }
            }
        }

        // デッキカードの状態
        arrayDeckCardCondition = new CARD_CONDITION[numDeckCard];

        // 手札の数を決定
        int numUseHandCard = Mathf.Min(numHandCard, numDeckCard);

        // カードの作成
        arrayHandCard = new CQuestCard[numUseHandCard];
        // One card object is made per hand slot up front, and the number of slots never exceeds
        // the deck size; for example, asking for 5 with 4 skill cards gives 4 slots. Empty slots
        // stay as objects and are only made inactive by Appear.
        for (int index = 0; index < arrayHandCard.Length; ++index)
        {
            arrayHandCard[index] = new CQuestCard(this.type, index);
        }

        // 手札のデッキに対応したIndex
        arrayHandCardIndex = new int[numUseHandCard];
        for (int index = 0; index < arrayHandCardIndex.Length; ++index)
        {
            // -1 marks an empty slot; IsDeckCardIndexValid rejects it, and every method uses that
            // check to tell occupied slots from free ones.
            arrayHandCardIndex[index] = -1;
        }


        // 入れ替え数の確認
        int numReplenish = 0;
        // numUseHandCard is already at most numDeckCard, so after the cap below both branches draw
        // exactly numUseHandCard cards.
        if (type == CQuestCard.TYPE.MOVE)
        {
            // 移動力カードは入れ替え数はカードの枚数分
            numReplenish = numUseHandCard;
        }
        else
        {
            // 移動力カード以外はデッキの枚数分
            numReplenish = numDeckCard;
        }

        // デッキの枚数が手札の枚数を超えた場合は
        // 入れ替え数を手札枚数に制限
        if (numReplenish > numUseHandCard)
        {
            numReplenish = numUseHandCard;
        }

        // 入れ替え
        for (int index = 0; index < numReplenish; ++index)
        {
            // Each call fills the next empty slot; arrayIsMemberValid keeps move and skill cards
            // of excluded members out of the opening hand.
            Replenish(arrayIsMemberValid);
        }

        // アイテムのみ、アイテム情報がなくなったものがあれば、使用不可処理を行う
        if (type == CQuestCard.TYPE.ITEM)
        {
            // Basket slots already marked used are thrown out at once: the drawn card goes to
            // DISCARD and its hand slot is emptied, so it cannot be played again in this deck.
            for (int index = 0; index < arrayHandCard.Length; ++index)
            {
                // デッキのIndex
                if (!IsDeckCardIndexValid(arrayHandCardIndex[index]))
                {
                    continue;
                }

                // デッキのIndex
                // Replenishで正常に設定されているはず
                int deckIndex = arrayHandCardIndex[index];
                if (!IsDeckCardIndexValid(deckIndex))
                {
                    // 対象アイテムがない
                    Global.Assert(false);
                    continue;
                }

                // スロットが使用済みかチェック
                if (!CGameData.IsUsedBasketItem(cardDeck[deckIndex].memberIndex))
                {
                    continue;
                }

                // 使用済みにして
                // アイテムカードを使用済み表示にして、再使用を行えないように処理
                arrayDeckCardCondition[deckIndex] = CARD_CONDITION.DISCARD;
                arrayHandCardIndex[index] = -1;
            }
        }

        // 選択状態を初期化
        ResetSelectedCardIndex();

        // 整理
        CorrectHandCardPosition();
	}


	//
	// 補充時に移動力の補正情報がないと計算が合わなくなる
	//
	public static readonly int[,] arrayMovePower = new int[,] {
	                                                            { 0, 1, 1, 2, 2, 3 },
	                                                            { 0, 1, 2, 2, 3, 4 },
	                                                            { 0, 1, 2, 3, 4, 5 }
	                                                          };


    //-----------------------------------------------------------
    /**
        @brief デッキのIndexが正常かチェック
    */
    public bool IsDeckCardIndexValid(int index)
    {
        // 存在していれば正常
        return (index >= 0 && index < numDeckCard);
    }

    //-----------------------------------------------------------
    /**
        @brief 手札のIndexが正常かチェック
    */
    public bool IsHandCardIndexValid(int index)
    {
        // 空を含んでいるので、手札の枚数に収まっていれば正常
        return (index >= 0 && index < arrayHandCard.Length);
    }

	/*
	 * 新しいカードを補充する
	 * 戻り値: 補充した手札のIndex (-1は補充できなかった)
	 */
	public int Replenish(bool[] arrayIsMemberValid = null)
	{
		//==============================
		// 見た目
		//==============================
		// 手札の空を調べる
		int handIndex = 0;
		// Picks the lowest free slot; when every slot is filled it returns -1 without touching the
		// deck.
		for (; handIndex < arrayHandCard.Length; ++handIndex) {
			if (!IsDeckCardIndexValid(arrayHandCardIndex [handIndex])) {
				break;
			}
		}
		// 枚数オーバー
		if (handIndex >= arrayHandCard.Length) {
			return -1;
		}
        CQuestCard newCard = arrayHandCard[handIndex];


		//==============================
		// データ
		//==============================
		// カードの候補選択
		// 既に手札に加えられているカードは除外する
		int[] aCNIndex = new int[numDeckCard];
		// aCNIndex collects the deck indices of TALON cards allowed for this draw, and
		// candidateNum counts the filled entries.
		int candidateNum = 0;
		for (int index = 0; index < arrayDeckCardCondition.Length; ++index) {
			CARD_CONDITION condition = arrayDeckCardCondition [index];
			switch (condition) {
			// A break inside the checks below leaves the switch before the registration lines,
			// which is how cards of invalid or excluded members are filtered out. Cards in HAND or
			// DISCARD fall to default and are never candidates.
			case CARD_CONDITION.TALON:
                
                // 移動力カードの場合に、チェックを行う
                if (type == CQuestCard.TYPE.MOVE)
                {
                    int memberIndex = cardDeck[index].memberIndex;
                    if (!CPartyData.IsMemberIndexValid((CPartyData.MEMBER)memberIndex))
                    {
                        Global.Assert(false);
                        break;
                    }

                    // A null arrayIsMemberValid lets the cards of every member through.
                    if (null != arrayIsMemberValid &&
                        !arrayIsMemberValid[memberIndex])
                    {
                        break;
                    }
                }
				// スキルカードの場合は、残りがなければ出さないようにする
				else if (type == CQuestCard.TYPE.WEAPON_SKILL ||
				         type == CQuestCard.TYPE.ACCESSORY_SKILL ||
				         type == CQuestCard.TYPE.PARTNER_CHARA_SKILL)
				{
                    int memberIndex = cardDeck[index].memberIndex;
                    // Skill decks carry the friend card with memberIndex 3, and they are checked
                    // with IsVirtualMemberIndexValid instead of IsMemberIndexValid.
                    if (!CPartyData.IsVirtualMemberIndexValid((CPartyData.MEMBER)memberIndex))
                    {
                        Global.Assert(false);
                        break;
                    }

                    if (null != arrayIsMemberValid &&
                        !arrayIsMemberValid[memberIndex])
                    {
                        break;
                    }
				}

                // 登録
				aCNIndex [candidateNum] = index;
				++candidateNum;
				break;
                
            default:
				break;
			}
		}

		// カードが候補がなかった場合
		if (candidateNum == 0) {
			// With no TALON card left, discarded cards of allowed members go back to TALON and
			// become the candidates, which reshuffles the discard pile into the draw pile. The
			// assert expects this to happen only for move decks.
			Global.Assert((type == CQuestCard.TYPE.MOVE));
			
			// 山札を捨て札にリセットする
			for (int index = 0; index < arrayDeckCardCondition.Length; ++index) {
                CARD_CONDITION condition = arrayDeckCardCondition[index];
                switch (condition)
                {
                    case CARD_CONDITION.DISCARD:

                        // 移動力カードの場合に、チェックを行う
                        if (type == CQuestCard.TYPE.MOVE)
                        {
                            int memberIndex = cardDeck[index].memberIndex;
                            if (!CPartyData.IsMemberIndexValid((CPartyData.MEMBER)memberIndex))
                            {
                                Global.Assert(false);
                                break;
                            }

                            if (null != arrayIsMemberValid &&
                                !arrayIsMemberValid[memberIndex])
                            {
                                break;
                            }
                        }

                        arrayDeckCardCondition[index] = CARD_CONDITION.TALON;
                        aCNIndex[candidateNum] = index;
                        ++candidateNum;
                        break;

                    default:
                        break;
                }

			} // for ループ
		} // 山札を捨て札にリセットする

		// カードが候補がなかった場合
		// -> 手札がすべて手札のままになっている場合
		if (candidateNum == 0) {
			Global.Assert((0 < candidateNum));
		} // カードが候補がなかった場合
		
		// 移動力カードの場合、候補をシャッフル
		if (type == CQuestCard.TYPE.MOVE) {
			// Only move candidates are shuffled; other types take aCNIndex[0], the lowest allowed
			// TALON index, so skill and item cards are drawn in deck order.
			Global.Shuffle (aCNIndex, candidateNum);
		}
		
		// カード設定
		int candidateIndex = 0;
		// The chosen card is marked HAND before its visuals are set, so the early returns further
		// down still leave it counted in the hand.
		int cardIndex = aCNIndex [candidateIndex];
		if (!IsDeckCardIndexValid (cardIndex)) {
			Global.Assert (false);
            cardIndex = 0;
		}
		arrayDeckCardCondition [cardIndex] = CARD_CONDITION.HAND;
		arrayHandCardIndex [handIndex] = cardIndex;

		// 見た目設定
		if (type == CQuestCard.TYPE.MOVE) {

			// インデックス取得
			int mNIndex = cardDeck [cardIndex].memberIndex;
			if (!CPartyData.IsMemberIndexValid ((CPartyData.MEMBER)mNIndex)) {
				Global.Assert (false);
				mNIndex = 0;
			}
			// The member row and the card's table value address the texture; for example, member 1
			// with value 4 uses arrayContentTexture[1, 4].
			int mPIndex = cardDeck [cardIndex].id;
			
			// カード設定
			newCard.ReplenishMoveCard (mNIndex, mPIndex, arrayContentTexture [mNIndex, mPIndex]);
            newCard.newCard = true;
		} else if (type == CQuestCard.TYPE.WEAPON_SKILL ||
			type == CQuestCard.TYPE.ACCESSORY_SKILL ||
			type == CQuestCard.TYPE.PARTNER_CHARA_SKILL)
		{
            // スキルインデックス取得
            int nSkillIndex = cardDeck[cardIndex].memberIndex;
            // For skill cards the container is not kept in the deck, so it is looked up again from
            // the party equipment or, for the friend slot, from the friend's equipment.
            if (!CPartyData.IsVirtualMemberIndexValid((CPartyData.MEMBER)nSkillIndex)) {
                Global.Assert(false);
                nSkillIndex = 0;
            }

            // 装備タイプ
            CCharacterData.EQUIPMENT nEquipmentIndex = (type == CQuestCard.TYPE.WEAPON_SKILL   ? CCharacterData.EQUIPMENT.WEAPON :
                                                       (type == CQuestCard.TYPE.ACCESSORY_SKILL ? CCharacterData.EQUIPMENT.ACCESSORY :
                                                       CCharacterData.EQUIPMENT.PARTNER_CHARA));
            if (!CCharacterData.IsEquipmentIndexValid(nEquipmentIndex))
            {
                Global.Assert(false);
                nEquipmentIndex = CCharacterData.EQUIPMENT.WEAPON;
            }

            // スキルを持っている対象の情報
            CContainerData container = null;

            // フレンド分ではない場合は固有情報から取得
            if (CPartyData.IsMemberIndexValid((CPartyData.MEMBER)nSkillIndex))
            {
                // 上から装備のIndexとアイテムのIDを取得
                
                // 装備のIndex
                ulong nEquipmentContainerIndex = CGameData.GetActivePartyEquipmentContainerIndex((CPartyData.MEMBER)nSkillIndex, nEquipmentIndex);
                if (!CValiableDataMgr.IsValidContainerID(nEquipmentContainerIndex)) {
                    Global.Assert(false);
                    newCard.ReplenishSkillCard(0, null, arrayContentTexture[0, 0], 0);
                    return handIndex; // 見つからないので抜け出す
                }

                // 装備情報
                container = CGameData.GetContainerData(nEquipmentContainerIndex);
            }
            // フレンド分の情報取得 (1段目のみ)
            else
            {
                // 装備のアイテムのコンテナ情報
                container = CGameData.GetFriendCharacterData().GetEquipmentItem(nEquipmentIndex);
            }

            
            if (container == null) {
                Global.Assert(false);
                newCard.ReplenishSkillCard(0, null, arrayContentTexture[0, 0], 0);
                return handIndex; // 見つからないので抜け出す
            }

            // アイテムのID
            int nItemIndex = container.GetItemID();
            if (!CGameData.IsItemIDValid(nItemIndex)) {
                Global.Assert(false);
                newCard.ReplenishSkillCard(0, null, arrayContentTexture[0, 0], 0);
                return handIndex; // 見つからないので抜け出す
            }

            // アイテム情報からスキルのID取得
            int nSkillID = CGameData.GetFixedItemData(nItemIndex).skill;
            if (!CGameData.IsSkillIDValid(nSkillID)) {
                Global.Assert(false);
                newCard.ReplenishSkillCard(0, null, arrayContentTexture[0, 0], 0);
                return handIndex; // 見つからないので抜け出す
            }
            
            CFixedSkillData fixedSkillDataPointer = CGameData.GetFixedSkillData(nSkillID);
            if (fixedSkillDataPointer == null) {
                Global.Assert(false);
                newCard.ReplenishSkillCard(0, null, arrayContentTexture[0, 0], 0);
                return handIndex; // 見つからないので抜け出す
            }

            // Costs above 10 are shown as 0, and the friend card (index 3, not a regular member)
            // also shows 0 whatever its cost.
            int cost = fixedSkillDataPointer.cost;

            // スキルコストがMPコストを超えてしまう場合はスキルPを表示しない
            if (cost > 10)
            {
                newCard.ReplenishSkillCard(nSkillIndex, container, arrayContentTexture[nSkillIndex, 0], 0);
            }
            else
            {
                // スキルカードのフレームにスキルコスト表示
                newCard.ReplenishSkillCard(
                    nSkillIndex,
                    container,
                    arrayContentTexture[nSkillIndex, 0],
                    (CPartyData.IsMemberIndexValid((CPartyData.MEMBER)nSkillIndex) ? cost : 0)
                    );
            }
			
		} else if (this.type == CQuestCard.TYPE.ITEM)
		{
            // 固定クエストデータ
            CFixedQuestData fixedQuestData = CGameData.GetFixedQuestData(CGameData.GetActiveQuestID());

            // 通常クエスト(非インスタント)の場合は既に保持しているアイテムと紐づける手続きが入る
            if (fixedQuestData.GetFixedInstantTableID() == 0)
            {
                // aConIndex counts only the non-empty basket slots, in the same order the
                // constructor used, so deck index n selects the n-th filled slot. For example,
                // slots [A, empty, B] give deck 0 → A and 1 → B, and cardIndex 1 skips the empty
                // slot and stops at B.
                int aConIndex = 0;

                ulong containerID = ulong.MaxValue;

                // 候補からindexのものを探す
                for (int index = 0; index < CGameData.GetBasketDataNum(); ++index)
                {
                    // インバスケットのアイテム情報取得
                    containerID = CGameData.GetBasketData(index).GetContainerID();
                    if (containerID == ulong.MaxValue)
                    {
                        continue;
                    }

                    if (cardIndex == aConIndex)
                    {
                        break;
                    }
                    ++aConIndex;
                }

                if (containerID == ulong.MaxValue)
                {
                    Global.Assert(false);

                    // #00420 エラーを表示させる代わりに一枚表示で誤魔化す
                    newCard.ReplenishItemCard(0, null, arrayContentTexture[0, 0], 0);
                    return handIndex; // 見つからないので抜け出す
                }

                // アイテム選出
                CContainerData container = CGameData.GetContainerData(containerID);
                if (container == null)
                {
                    // #00420 エラーを表示させる代わりに一枚表示で誤魔化す
                    Global.Assert(false);
                    newCard.ReplenishItemCard(0, null, arrayContentTexture[0, 0], 0);
                    return handIndex; // 見つからないので抜け出す
                }

                // カード設定
                // itemIDは設定しない
                newCard.ReplenishItemCard(0, container, arrayContentTexture[0, cardIndex], 0);
            }
            // インスタント用固定ダンジョンの場合は保持しているアイテムと紐づける手続きが必要ないので、固定テーブルから情報を取得する
            else
            {
                // 固定報酬データ取得
                CFixedRewardData fixedRewardData = CGameData.GetFixedRewardData(fixedQuestData.GetFixedInstantTableID());

                // カード設定
                // itemIDを設定する
                newCard.ReplenishItemCard(0, null, arrayContentTexture[0, cardIndex], fixedRewardData.arrayItemID[cardIndex]);
            }
		} // アイテムカード見た目設定

		// Returns the filled slot; this method does not move cards, so CorrectHandCardPosition is
		// needed for the new card to be placed in the row.
		return handIndex;
	}


	/*
	 * カードを消費する
	 */
	public void Consume(int handCardIndex)
	{
        // Both the slot and the deck index it holds must be valid; an empty or out-of-range slot
        // asserts and changes nothing. Hand positions are not updated here.
        if (!IsHandCardIndexValid(handCardIndex))
		{
			Global.Assert (false);
			return;
		}

		// デッキの番号検出
		int deckCardIndex = arrayHandCardIndex[handCardIndex];

		if (!IsDeckCardIndexValid (deckCardIndex))
		{
			Global.Assert (false);
			return;
		}

		if (type == CQuestCard.TYPE.ITEM)
		{
            // A fixed item id of 0 means the card came from the basket, so the basket slot kept in
            // memberIndex is marked used. Instant reward cards carry a non-zero id and leave the
            // basket untouched.
            CQuestCard card = arrayHandCard[handCardIndex];

            // このカードがインスタントダンジョン用の固定カードの場合は
            // このバトルでは使用しても使用済みにならない
            if (card.GetFixItemID() == 0)
            {
                // アイテム使用済みにして
                // 実際には、この味方キャラが使用できないだけで、次入ってくる味方には使用できるように設定
                CGameData.SetUsedBasketItem(cardDeck[deckCardIndex].memberIndex);
            }
		}

		// デッキのカードを消費状態にする
		arrayDeckCardCondition [deckCardIndex] = CARD_CONDITION.DISCARD;
		
		// 手札から削除
		arrayHandCardIndex [handCardIndex] = -1;
	}

	/*
	 * 手札の全てのカードを消費する
	 */
	public void Consume()
	{
		// Every occupied slot goes through Consume, so item cards mark their basket slots just as
		// a single consumption does.
		for (int handCardIndex = 0; handCardIndex < arrayHandCard.Length; ++handCardIndex)
		{
            if (!IsDeckCardIndexValid(arrayHandCardIndex[handCardIndex]))
			{
				continue;
			}
			
			Consume (handCardIndex); 
		}
	}

	/*
	 * 指定したメンバーIndexのカードを消費する
	 */
	public void ConsumeByMember(int memberIndex)
	{
		// Item decks do not group cards by party member, so this call is refused for the ITEM
		// type.
		if (type == CQuestCard.TYPE.ITEM)
		{
			Global.Assert (false);
			return;
		}

		for (int handCardIndex = 0; handCardIndex < arrayHandCard.Length; ++handCardIndex)
		{
            if (!IsDeckCardIndexValid(arrayHandCardIndex[handCardIndex]))
			{
				continue;
			}

			// Matches on the member index the hand card itself reports, not on cardDeck.
			if (arrayHandCard [handCardIndex].GetMemberIndex () != memberIndex)
			{
				continue;
			}
			
			Consume (handCardIndex); 
		}
	}


	/*
	 * デッキIndexが若い順に並び変える
	 */
	void SortHandCard()
	{
		// Exchange sort on arrayHandCardIndex that swaps each card object together with its index,
		// so the pairs stay linked and -1 empty slots move to the front. For example, indices [3,
		// -1, 1] become [-1, 1, 3]. Slot numbers held elsewhere can point to other cards after
		// this.
		for (int iter1 = 0; iter1 < arrayHandCard.Length - 1; ++iter1){
			CQuestCard temp1 = arrayHandCard [iter1];
			int tempIndex1 = arrayHandCardIndex [iter1];
			for (int iter2 = iter1 + 1; iter2 < arrayHandCard.Length; ++iter2){
				CQuestCard temp2 = arrayHandCard [iter2];
				int tempIndex2 = arrayHandCardIndex [iter2];
				if (tempIndex1 > tempIndex2)
				{
					arrayHandCard [iter1] = temp2;
					arrayHandCard [iter2] = temp1;
					arrayHandCardIndex [iter1] = tempIndex2;
					arrayHandCardIndex [iter2] = tempIndex1;
					temp1 = arrayHandCard [iter1];
					tempIndex1 = arrayHandCardIndex [iter1];
				}
			}
		}
	}


	/*
	 * 手札のカードを横に整列して表示する
	 */
	public void CorrectHandCardPosition()
	{
		// 整列
		SortHandCard();

		// 選択を外す
		selectedCardIndex = -1;

		// 手札の枚数を数える
		int numHandCard = 0;
		// Only the selection index was cleared above, not each card's selected flag. Counting uses
		// the same occupancy test as GetHandCardNum.
		foreach (int handIndex in arrayHandCardIndex)
		{	
			if (!IsDeckCardIndexValid (handIndex))
			{
				continue;
			}
			++numHandCard;
		}
		// With no cards there is nothing to place, which also keeps the gap count below from going
		// negative.
		if (numHandCard <= 0)
		{
			return;
		}
		
		// 手札の場所を決める (カードの幅は196)
		int totalWidth = 196 * numHandCard + CARD_GAP_WIDTH * (numHandCard - 1);
		int iter = 0;
		for (int index = 0; index < arrayHandCard.Length; ++index)
		{
			CQuestCard card = arrayHandCard[index];

			// 手札の空き
			int cardIndex = arrayHandCardIndex[index];
			if (!IsDeckCardIndexValid(cardIndex))
			{
				continue;
			}

			// Centres the occupied cards around x = 0, using 196-wide cards with gaps of 10. For
			// example, with 3 cards the total is 608, so -304 + 206 * iter + 98 gives -206, 0 and
			// 206. iter counts only occupied slots.
			card.SetPositionX(-totalWidth / 2 + ((196 + CARD_GAP_WIDTH) * (iter)) + 196 / 2);
			++iter;
		}
	}

	/*
	 * カードのObjectから手札のIndexを返す
	 */
	public int GetCardIndex(GameObject gameObject)
	{
		// Matches by object reference and may return an empty slot; it returns -1 when the object
		// belongs to none of this hand's cards.
		for (int index = 0; index < arrayHandCard.Length; ++index) {
			if (arrayHandCard[index].GetGameObject () == gameObject) {
				return index;
			}
		}
		return -1;
	}
    
    /*
     * メンバーIndexを返す
     */
    public int GetHandCardMemberIndex(int index)
    {
        // Invalid slots, including the -1 used for "no selection", assert and return 0, the same
        // value as member 0.
        if (!IsHandCardIndexValid(index))
        {
            Global.Assert(false);
            return 0;
        }
        return arrayHandCard[index].GetMemberIndex();
    }

	/*
	 * 選択中メンバーIndexを返す
	 */
	public int GetSelectedCardMemberIndex()
    {
        // With nothing selected this passes -1 and gets the fallback 0.
        return GetHandCardMemberIndex(selectedCardIndex);
	}

    /*
     * 移動力を返す
     */
    public int GetHandCardMovePower(int index)
    {
        if (!IsHandCardIndexValid(index) )
        {
            Global.Assert(false);
            return 0;
        }
        return arrayHandCard[index].GetMovePower();
    }

    /*
     * アイテムの情報を返す
     */
    public CContainerData GetHandCardContainerData(int index)
    {
        // Returns null for an out-of-range slot; an empty but in-range slot still returns whatever
        // its card reports.
        if (!IsHandCardIndexValid(index))
        {
            Global.Assert(false);
            return null;
        }
        return arrayHandCard[index].GetContainerData();
    }

	/*
	 * 選択中の移動力を返す
	 */
	public int GetSelectedCardMovePower()
    {
        return GetHandCardMovePower(selectedCardIndex);
	}

	/*
	 * 選択中のアイテムの情報を返す
	 */
	public CContainerData GetSelectedCardContainerData()
    {
        return GetHandCardContainerData(selectedCardIndex);
	}


	/*
	 * カードを出現させる
	 */
	public void Appear()
	{
		ResetSelectedCardIndex ();
        for (int index = 0; index < arrayHandCard.Length; ++index)
        {
            // Every card runs its appear step, but only occupied slots are made active.
            arrayHandCard[index].SetActive(IsDeckCardIndexValid(arrayHandCardIndex[index]));
            arrayHandCard[index].Appear();
        }
	}

	/*
	 * カードを消滅させる
	 */
	public void Disappear()
	{
		ResetSelectedCardIndex ();
		// Runs on every slot, empty ones included.
		foreach (CQuestCard card in arrayHandCard) {
			card.Disappear ();
		}
	}

	/*
	 * テクスチャが入れ替わっている時の表開アニメーション更新処理
	 * アニメーション中ならtrueを返す
	 */
    public bool UpdateAppearAnimation()
    {
        bool animating = false;
        // Visits every card instead of stopping at the first one still animating, so each card
        // advances once per call.
        foreach (CQuestCard card in arrayHandCard)
        {
            if (card.UpdateAppearAnimation())
            {
                animating = true;
            }
        }
        return animating;
    }

	/*
	 * カードの切り替えアニメーション更新処理
	 * アニメーション中ならtrueを返す
	 */
    public bool UpdateChangeAnimation()
    {
        bool animating = false;
        // Same pattern as UpdateAppearAnimation: every card is updated, and true means at least
        // one is still changing.
        foreach (CQuestCard card in arrayHandCard)
        {
            if (card.UpdateChangeAnimation())
            {
                animating = true;
            }
        }
        return animating;
    }


	/*
	 * 選択中のカードのIndexを返す
	 * (-1) はどれも選択されていない
	 */
	public int GetSelectedCardIndex()
	{
		return selectedCardIndex;
	}

	/*
	 * 選択中のカードを返す
	 * nullはどれも選択されていない
	 */
    public CQuestCard GetSelectedCard()
	{
        // Checks only the slot range, so a selection index pointing at a slot emptied since then
        // still returns that card.
        if (!IsHandCardIndexValid(selectedCardIndex))
        {
            return null;
        }
		return arrayHandCard[selectedCardIndex];
	}

	/*
	 * 選択カードを設定する
	 */
	public void SetSelectedCardIndex(int index)
	{
        // 選択対象の手札が無効になっていたら戻る
        if (!IsHandCardIndexValid(index))
        {
            Global.Assert(false);
            return;
        }
		// Selecting an empty slot is refused. Otherwise the chosen slot is highlighted and the
		// other occupied slots are cleared, while empty slots keep whatever flag they had.
		if (!IsDeckCardIndexValid (arrayHandCardIndex [index])) {
			Global.Assert (false);
			return;
		}
		selectedCardIndex = index;

        for (int handIndex = 0; handIndex < arrayHandCard.Length; ++handIndex)
        {
			if (!IsDeckCardIndexValid (arrayHandCardIndex[handIndex]))
			{
				continue;
			}

			arrayHandCard[handIndex].SetSelected(handIndex == index);
        }
	}

	/*
	 * カードの選択を外す
	 */
	public void ResetSelectedCardIndex()
	{
        selectedCardIndex = -1;
        // Clears the flag on every slot, empty ones too, unlike SetSelectedCardIndex.
        Array.ForEach(arrayHandCard, delegate(CQuestCard member) { member.SetSelected(false); });
	}

	/*
	 * カードを返す
	 */
    public CQuestCard GetCard(int index)
	{
		if (!IsHandCardIndexValid (index)) {
			return null;
		}
		// An empty slot gives null, just as an out-of-range index does.
		if (!IsDeckCardIndexValid (arrayHandCardIndex [index])) {
			return null;
		}
		return arrayHandCard [index];
	}


    /*
	 * デッキの数を返す
	 */
    public int GetDeckCardNum()
    {
        return numDeckCard;
    }

	/*
	 * 手札の数を返す
	 */
    public int GetHandCardNum()
    {
        int numHandCard = 0;
        foreach (int handIndex in arrayHandCardIndex)
        {
            if (!IsDeckCardIndexValid(handIndex))
            {
                continue;
            }
            ++numHandCard;
        }
        return numHandCard;
    }

	/*
	 * 選択可能か
	 */
    public bool IsSelectable()
    {
        return GetHandCardNum() > 0;
	}


	/*
	 * ランダムに一枚の手札を返す
	 */
    public int GetRandomHandCardIndex()
    {
        // Collects the numbers of the occupied slots, shuffles only that filled part and returns
        // its first entry; an empty hand returns -1.
        int[] indexArray = new int[arrayHandCard.Length];
        int validNum = 0;
        // 有効なインデックスを探す
        for (int iter = 0; iter < arrayHandCard.Length; iter++)
        {
            if (!IsDeckCardIndexValid(arrayHandCardIndex[iter]))
            {
                continue;
            }
            indexArray[validNum] = iter;
            validNum++;
        }

        // 見つからなかったら戻る
        if (validNum == 0)
        {
            return -1;
        }

        // 見つかった有効なインデックスの中からシャッフル
        Global.Shuffle(indexArray, validNum);

        // ランダムになったものの最初を返しておく
        return indexArray[0];
	}

	/*
	 * 移動力カードを変更する
	 */
	public void ChangeMoveCard(int numChange, int[] arrayMemberIndex, int[] arrayMovePower) // 有効な数, メンバーIndex, 指定移動力
	{
		if (type != CQuestCard.TYPE.MOVE) {
			Global.Assert (false);
			return;
		}

		// データ作成
		//============================
		// 手札の移動力カードの数を調べる
		int numMove = 0;
		// Despite its name, deckIndex holds hand slot numbers of occupied slots, which are
		// shuffled to pick which cards change.
		int[] deckIndex = new int[arrayHandCard.Length];
		for (int index = 0; index < arrayHandCard.Length; ++index) {
			if (!IsDeckCardIndexValid(arrayHandCardIndex[index]))
			{
				continue;
			}
			deckIndex [numMove] = index;
			++numMove;
		}
		if (numMove <= 0) {
			Global.Assert (false);
			return;
		}

		// 手札をシャッフル
		Global.Shuffle (deckIndex, numMove);

		// 入れ替え
		for (int index = 0; index < Mathf.Min (numChange, numMove); ++index)
		{
			int mNIndex = arrayMemberIndex [index];
			// Powers arrive 1-based, and subtracting 1 gives the texture column; for example,
			// power 3 gives column 2. The i-th request goes to the i-th shuffled slot, for at most
			// min(numChange, numMove) slots.
			int mPIndex = arrayMovePower [index] - 1;
			
			// キャラIndexのチェック
			if (!CPartyData.IsMemberIndexValid((CPartyData.MEMBER)mNIndex))
			{
				Global.Assert(false);
				continue;
			}
			
			// テクスチャの存在チェック
			Texture cardContentTexture = arrayContentTexture[mNIndex, mPIndex];
			if (cardContentTexture == null)
			{
				Global.Assert(false);
				// A missing texture ends the whole method, so the requests after it are not
				// applied.
				return;
			}

			// This method leaves arrayDeckCardCondition and arrayHandCardIndex unchanged, so the
			// slot keeps its old deck card in the bookkeeping while the card shows the new values.
			arrayHandCard[deckIndex[index]].DelayedReplenish(mNIndex, mPIndex, cardContentTexture);
		} // 入れ替え
	}

	/*
	 * 他と比べて値が最も低いカードを交換する
	 */
	public void ChangeMoveCardMin(int numChange, int[] arrayMemberIndex, int[] arrayMovePower) // 有効な数, メンバーIndex, 指定移動力
	{
		if (type != CQuestCard.TYPE.MOVE) {
			Global.Assert (false);
			return;
		}
		
		// データ作成
		//============================
		// 手札の移動力カードの数を調べる
		int tempIndex = 0;
		int[] sortIndex = new int[arrayHandCard.Length];
		// The minimum is taken over every slot, occupied or empty, and reading arrayHandCard[0]
		// needs at least one slot.
		int minPower = arrayHandCard [0].GetMovePower ();
		for (int cardIndex = 0; cardIndex < arrayHandCard.Length; ++cardIndex){
			minPower = Mathf.Min(minPower, arrayHandCard[cardIndex].GetMovePower());
		}

		// 低いものを捜す
		for (int handIndex = 0; handIndex < arrayHandCard.Length; ++handIndex) {
            // 手札が一番低いものではないのなら処理スキップ
			if (arrayHandCard[handIndex].GetMovePower() != minPower)
			{
				continue;
			}
            // デッキカードが有効ではなかったら処理スキップ
            if (!IsDeckCardIndexValid(arrayHandCardIndex[handIndex]))
			{
				continue;
			}
			sortIndex [tempIndex] = handIndex;
			++tempIndex;
		}
		// If no occupied slot holds the minimum value, nothing is changed.
		if (tempIndex <= 0) {
			Global.Assert (false);
			return;
		}
		
		// 手札をシャッフル
		Global.Shuffle(sortIndex, tempIndex);

		// 入れ替え
		for (int index = 0; index < Mathf.Min (numChange, tempIndex); ++index)
		{
			int mNIndex = arrayMemberIndex [index];
			int mPIndex = arrayMovePower [index] - 1;
			
			// キャラIndexのチェック
			if (!CPartyData.IsMemberIndexValid((CPartyData.MEMBER)mNIndex))
			{
				Global.Assert(false);
				continue;
			}
			
			// テクスチャの存在チェック
			Texture cardContentTexture = arrayContentTexture[mNIndex, mPIndex];
			if (cardContentTexture == null)
			{
				Global.Assert(false);
				return;
			}

			// Same bookkeeping as ChangeMoveCard: only the hand card changes, and requests beyond
			// the number of lowest cards are ignored.
			arrayHandCard[sortIndex[index]].DelayedReplenish(mNIndex, mPIndex, cardContentTexture);
		}
	} // 他と比べて値が最も低いカードを交換する
	

    //-----------------------------------------------------------
	// カードの状態
	// 山札 -> 手札 -> 捨て札
	private enum CARD_CONDITION
	{
		/// <summary>
		/// TALON is the enum's default value, so a newly made condition array starts with every
		/// card in the draw pile.
		/// </summary>
		TALON,
		HAND,
		/// <summary>
		/// Discarded cards return to TALON inside Replenish when no candidate is left.
		/// </summary>
		DISCARD
	}

	// カードのデータ
	struct SCardContent
	{
		/// <summary>
		/// By type: party slot 0 to 2 for move cards; 0 to 2, or 3 for the friend, for skill cards;
		/// reward slot or basket slot for item cards.
		/// </summary>
		public int memberIndex;
		/// <summary>
		/// By type: the arrayMovePower value (also the texture column) for move cards, the skill ID
		/// for skill cards, and the item ID for item cards.
		/// </summary>
		public int id;
	}


    //-----------------------------------------------------------
    // 種類
    private CQuestCard.TYPE type;

    // カードデッキ
    private int numDeckCard;
    /// <summary>
    /// The array length is the per-type maximum (18, 4 or 5), and only the first numDeckCard
    /// entries are filled.
    /// </summary>
    private SCardContent[] cardDeck;
    /// <summary>
    /// One entry per filled deck card, so its length is numDeckCard.
    /// </summary>
    private CARD_CONDITION[] arrayDeckCardCondition;

    // カードコンテンツ
    private Texture[,] arrayContentTexture;

    // ハンド
    private CQuestCard[] arrayHandCard;
    /// <summary>
    /// Runs alongside arrayHandCard: each entry is a deck index, or -1 for an empty slot, and
    /// SortHandCard keeps each pair together.
    /// </summary>
    private int[] arrayHandCardIndex;

    // 選択中のカードのIndex
    private int selectedCardIndex;

    // カードUIのルート
    public GameObject cardUIRoot;
}
