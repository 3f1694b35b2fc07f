/*
 * Turns fixed master data into concrete player-owned values. It rolls reward, booty and shop items
 * into container records, unlocks characters, customers, recipe books and quests, and derives
 * rank, LP and friend-list figures. Item generation runs in one order: fetch the item and rank
 * data, pick quality and experience through CalculateRewardItemQualityAndExperience, roll up to
 * five property IDs through CalculatePropertyCategory or CalculatePropertyDirect, and only then
 * write the fields to the CContainerData. A failed lookup therefore returns 0 or false before the
 * container is touched. Most unlock methods check the current state in the shared CValiableDataMgr
 * lists or character flags first, so repeat calls change nothing. Rank, LP and friend capacity all
 * read growth-curve tables at index rank − 1.
 */
using System;
using System.Collections.Generic;
using UnityEngine;



/// <summary>
/// ゲーム用のデータアクセサ集。
/// 主に値の計算・ゲーム用の汎用関数など
/// </summary>
public static partial class CGameData {



    /// <summary>
    /// 属性武器の属性ごとのアイコンSprite名取得
    /// </summary>
    /// <param name="eKind">属性</param>
    /// <returns></returns>
    public static string GetEquipmentKindIconSName(CGameData.COLOR_CHARGE eKind ) {
        // Six icon suffixes indexed by the COLOR_CHARGE value cast to int. The lookup is purely
        // positional, so the order of these entries has to follow the order of that enum.
        string[] arrayIconStr = {
									 "off"	// 威力
									,"puni"	// 腕力
									,"nature"	// 器用
									,"spirit"	// 精神
									,"big"		// 巨大
									,"beast"	// 獣
								};
        // A negative kind, or one at or past the table length, would throw on the index below. It
        // is replaced by NONE, and the int value of NONE then selects the entry that is used.
        if( ( eKind < 0 ) || ( arrayIconStr.Length <= (int)eKind ) ) {
			eKind = CGameData.COLOR_CHARGE.NONE;
        }
        // Example: a kind whose int value is 2 yields the sprite name built from the third suffix
        // in the table.
        return "90_icon_attribute_s_" + arrayIconStr[ (int)eKind ];
    }


    /// <summary>
    /// クエスト出現の属性武器をフラグで取得
    /// </summary>
    /// <param name="questID">クエストデータのID</param>
    /// <returns>取得フラグ（    1:威力    2:腕力    4:器用    8:精神    16:巨大    32:獣 )</returns>
    public static int GetEquipmentKindFlag(int questID ) {
        // Bit mask with one bit per colour charge, set by shifting 1 left by the charge's int
        // value. Because the bits are OR-ed, a charge that appears on several monsters still sets
        // its bit only once. Example: monsters of charge 0, 3 and 3 give 1 | 8 = 9.
        int result = 0;
        CFixedQuestData questData = GetFixedQuestData( questID );
        if( questData == null ) {
            // An unknown quest yields an empty mask rather than an error.
            return 0;
        }
        // Only the first five initial monster slots are scanned. Empty slots are filtered out by
        // the ID check rather than ending the loop.
        for( int i = 0; i < 5; i++ ) {
			int id = questData.arrayInitialMonster[ i ].id;
			if( !IsMonsterIDValid( id ) ) {
                continue;
            }
			CFixedMonsterData monsterData = GetFixedMonsterData( id );
            if( monsterData == null ) {
                // A valid ID with no fixed data is only warned about and skipped. One broken entry
                // drops that monster's bit without aborting the scan.
                Global.Warn();
                continue;
            }
            // GetColorCharge gives the monster's charge, and its int value picks the bit.
            CGameData.COLOR_CHARGE eColorCharge = monsterData.GetColorCharge();
            result |= ( 1 << (int)eColorCharge );
        }


		// The main fauna table contributes every monster that can appear at all. Entries with zero
		// or negative probability are ignored.
		if( IsFaunaIDValid( questData.monsterFaunaID ) ) {
			CFixedFaunaData faunaData = GetFixedFaunaData( questData.monsterFaunaID );
            if( Global.Assert( faunaData != null ) ) {
                for( int i = 0, max = faunaData.arrayProbability.Length; i < max; i++ ) {
                    if( faunaData.arrayProbability[ i ] <= 0 ) {
                        continue;
                    }

                    int monsterID = faunaData.arrayMonsterID[ i ];
					if( !IsMonsterIDValid( monsterID ) ) {
                        Global.Assert( false );
                        continue;
                    }

                    CFixedMonsterData monsterData = GetFixedMonsterData( monsterID );
                    if( monsterData == null ) {
                        Global.Warn();
                        continue;
                    }
                    CGameData.COLOR_CHARGE eColorCharge = monsterData.GetColorCharge();
                    result |= (1 << (int)eColorCharge );
                }
            }
        }

		// The additional fauna table is scanned with the same rules, so a charge present in either
		// table sets its bit.
		if( IsFaunaIDValid( questData.additionalMonsterFaunaID ) ) {
			CFixedFaunaData faunaData = GetFixedFaunaData( questData.additionalMonsterFaunaID );
            if( Global.Assert( faunaData != null ) ) {
                for( int i = 0, max = faunaData.arrayProbability.Length; i < max; i++ ) {
                    if( faunaData.arrayProbability[ i ] <= 0 ) {
                        continue;
                    }

                    int monsterID = faunaData.arrayMonsterID[ i ];
					if( !IsMonsterIDValid( monsterID ) ) {
                        Global.Assert( false );
                        continue;
                    }
                    
                    CFixedMonsterData monsterData = GetFixedMonsterData( monsterID );
                    if( monsterData == null ) {
                        Global.Warn();
                        continue;
                    }
                    CGameData.COLOR_CHARGE eColorCharge = monsterData.GetColorCharge();
                    result |= (1 << (int)eColorCharge );
                }
            }
        }
        return result;
    }



    /// <summary>
    /// 戦闘エリアの拡大値を取得
    /// </summary>
    /// <returns>拡大格子数</returns>
    public static int GetItemAreaDifference( CContainerData containerData ) {
		// A null container is treated as no expansion once the assert has fired.
		if( containerData == null ) {
			Global.Assert( false );
			return 0;
		}
        // Scans the five property slots, and the two effects of each property, in slot order. It
        // returns param1 of the first CHANGE_RANGE effect found and ignores any later one, unlike
        // GetItemPropertyParam1, which keeps the largest.
        for( int i = 0; i < 5; i++ ) {
            int propertyID = containerData.GetProperty( i );
            CFixedPropertyData propertyData = GetFixedPropertyData( propertyID );
            // Empty or unknown slots produce no fixed data and are skipped.
            if( propertyData == null ){
                continue;
            }
            for( int j = 0; j < 2; j++ ) {
                CFixedPropertyData.PROPERTY_CATEGORY category = propertyData.arrayEffect[j].category;
                if( !CFixedPropertyData.IsPropertyCategoryIDValid( category ) ) {
                    continue;
                }
                if( category != CFixedPropertyData.PROPERTY_CATEGORY.CHANGE_RANGE ) {
                    continue;
                }
                // Returning here ends the scan at the first match.
                return propertyData.arrayEffect[ j ].param1;
            }
        }
        // With no range-changing property the result is 0.
        return 0;
    }

    /// <summary>
    /// アイテムプロパティ属性から１つ属性の引数を取る
    /// </summary>
    /// <returns>指定カテゴリの引数の最大値</returns>
    public static int GetItemPropertyParam1(
            CContainerData containerData ,
            CFixedPropertyData.PROPERTY_CATEGORY targetCategory
        ) {
        // A null container quietly means no bonus; unlike GetItemAreaDifference, there is no
        // assert here.
        if( containerData == null ) {
            return 0;
        }
        // Asking for an invalid category asserts and returns 0.
        if( !CFixedPropertyData.IsPropertyCategoryIDValid( targetCategory ) ) {
            Global.Assert( false );
            return 0;
        }
        // Because the result starts at 0, it is the maximum of 0 and every matching param1, so a
        // negative param1 can never be returned. Example: matches of 3, 7 and 5 give 7.
        int result = 0;
        for( int i = 0; i < 5; i++ ) {
            int propertyID = containerData.GetProperty( i );
            CFixedPropertyData propertyData = GetFixedPropertyData( propertyID );
            if( propertyData == null ){
                continue;
            }
            for( int j = 0; j < 2; j++ ) {
                CFixedPropertyData.PROPERTY_CATEGORY category = propertyData.arrayEffect[j].category;
                if( !CFixedPropertyData.IsPropertyCategoryIDValid( category ) ) {
                    continue;
                }
                if( category != targetCategory ) {
                    continue;
                }
                int param1 = propertyData.arrayEffect[ j ].param1;
                // Strictly smaller values are skipped; an equal value just rewrites the same
                // number.
                if( param1 < result ) {
                    continue;
                }
                result = param1;
            }
        }
        return result;
    }

    /// <summary>
    /// 抽選テーブルから詳細属性を抽選し、ushort値にて返す
    /// </summary>
    /// <param name="arraySrcPropertyID">詳細属性データテーブルID配列（FixedDataManager参照）</param>
    /// <param name="arrayProbability">確率値配列</param>
    /// <param name="numProperty">属性数(0 ～ 5)</param>
    private static ushort[] CalculatePropertyDirect(
            int[] arraySrcPropertyID
		,	int[] arrayProbability
		,	int numProperty
		) {
        // The result always has five slots, and unused slots stay 0. Every early return hands back
        // this all-zero array.
        ushort[] arrayProperty = new ushort[ 5 ];

        int numItemProperty = arraySrcPropertyID.Length;
        // The two tables are parallel arrays read at the same index, so a length mismatch aborts
        // the roll.
        if( arrayProbability.Length != numItemProperty ) {
            Global.Assert( false );
            return arrayProperty;
        }
        // numProperty is the number of slots to fill and cannot exceed the five in the array.
        // Callers that add extendPropertyFrame to maxProperty get an all-zero result if the sum
        // goes past 5.
        if( ( numProperty < 0 ) || ( numProperty > 5 ) ) {
            Global.Assert( false );
            return arrayProperty;
        }

        // Holds the exclusive categories already taken. A second property from the same category
        // is never placed, even when its roll succeeds.
        List<int> listPropertyCategory = new List<int>();
        int numProperty2 = 0;

        // Candidates are tried in table order, each with its own per-myriad roll, and the walk
        // stops once numProperty slots are filled, so earlier entries get the first chance at the
        // slots. Example: with numProperty 2 and three passing candidates where the first two
        // share a category, the result is the first and third.
        for( int i = 0; i < numItemProperty; i++ ) {
            if( numProperty2 >= numProperty ) {
                break;
            }
            int probability = arrayProbability[ i ];
            if( !Global.ProbabilityPermyriad( probability ) ) {
                continue;
            }
            int srcPropertyID = arraySrcPropertyID[ i ];
            // An invalid ID in the table asserts, and the candidate is dropped without using a
            // slot.
            if( !IsPropertyIDValid( srcPropertyID ) ) {
                Global.Assert( false );
                continue;
            }

            CFixedPropertyData propertyData = GetFixedPropertyData( srcPropertyID );
            if( propertyData == null ) {
                Global.Assert( false );
                continue;
            }
            // exclusiveCategory groups properties that may not appear together on one item.
            int exclusiveCategory = propertyData.exclusiveCategory;
            if( listPropertyCategory.Contains( exclusiveCategory ) ) {
                continue;
            }

            // The ID is narrowed to ushort for storage. numProperty2 is both the count so far and
            // the index of the next slot.
            arrayProperty[ numProperty2 ] = (ushort)srcPropertyID;
            numProperty2++;
            listPropertyCategory.Add( exclusiveCategory );
        }

        return arrayProperty;
    }

    /// <summary>
    /// 抽選テーブルから詳細属性を抽選し、ushort値にて返す
    /// </summary>
    /// <param name="arraySrcPropertyCategoryID">特性カテゴリID配列（FixedDataManager内にて参照）</param>
    /// <param name="arrayProbability">確率値配列（万分率）</param>
    /// <param name="numProperty">特性数(0 ～ 5)</param>
    private static ushort[] CalculatePropertyCategory(
            int[] arraySrcPropertyCategoryID
		,	int[] arrayProbability
		,	int numProperty
		) {
        // Uses the same five-slot, zero-filled result and the same preconditions as
        // CalculatePropertyDirect. The difference is that each entry names a category, and the
        // concrete property is then drawn from that category.
        ushort[] arrayProperty = new ushort[ 5 ];

        int numItemProperty = arraySrcPropertyCategoryID.Length;
        if( arrayProbability.Length != numItemProperty ) {
            Global.Assert( false );
            return arrayProperty;
        }
        if( ( numProperty < 0 ) || ( numProperty > 5 ) ) {
            Global.Assert( false );
            return arrayProperty;
        }

        // Global.Shuffle receives both arrays in one call, and the loop below reads them by the
        // same index i.
        Global.Shuffle(
                arraySrcPropertyCategoryID
            ,   arrayProbability
            );

        List<int> listPropertyCategory = new List<int>();
        int numProperty2 = 0;
        // Count of fixed property records. The inner scan treats IDs from 1 up to this count minus
        // 1 as candidates, so ID 0 is never chosen.
        int numFixedPropertyData =  GetFixedPropertyDataNum();

        for( int i = 0; i < numItemProperty; i++ ) {
            if( numProperty2 >= numProperty ) {
                break;
            }
            // Each category gets its own per-myriad roll. A failed roll skips the category without
            // using a slot.
            int probability = arrayProbability[ i ];
            if( !Global.ProbabilityPermyriad( probability ) ) {
                continue;
            }

            int propertyCategoryID = arraySrcPropertyCategoryID[ i ];
            // Category 0 asserts and is skipped.
            if( propertyCategoryID == 0 ) {
                Global.Assert( false );
                continue;
            }
            // A category that has already been filled is not rolled again.
            if( listPropertyCategory.Contains( propertyCategoryID ) ) {
                continue;
            }

            List<int> listPropertyID = new List<int>();
            List<int> listProbability = new List<int>();

            // Builds a weighted table of every property whose exclusiveCategory equals this
            // category and whose own probability is positive. IDs and weights are kept in parallel
            // lists so that the selected index maps back to an ID.
            for( int j = 1; j < numFixedPropertyData; j++ ) {
                CFixedPropertyData propertyData = GetFixedPropertyData( j );
                if( propertyData == null ) {
                    Global.Assert( false );
                    continue;
                }
                // Properties with zero or negative weight are left out, so they can never be
                // drawn.
                if( propertyData.probability <= 0 ) {
                    continue;
                }
                if( propertyData.exclusiveCategory != propertyCategoryID ) {
                    continue;
                }

                listPropertyID.Add( j );
                listProbability.Add( propertyData.probability );
            }

            // A category with no drawable property asserts, places nothing, and the next category
            // is tried.
            if( listPropertyID.Count == 0 ) {
                Global.Assert( false );
                continue;
            }

            // Weighted pick among the collected properties, using their probability fields as
            // weights. An index past the list is rejected before it is used.
            int selectedIndex = Global.SelectProbabilityTable( listProbability.ToArray() );
            if( selectedIndex >= listPropertyID.Count ) {
                Global.Assert( false );
                continue;
            }

            arrayProperty[ numProperty2 ] = (ushort)listPropertyID[ selectedIndex ];
            numProperty2++;
            // Recording the category here stops a duplicate of it later in the list from filling a
            // second slot.
            listPropertyCategory.Add( propertyCategoryID );
        }

        return arrayProperty;
    }


    // プレイヤーが獲得した報酬アイテムの品質を品質率から計算する
    public static int CalculateRewardItemQuality(int qualityBase, int qualityRate) {
        // A negative rate is warned about and treated as 0 before the percentage is taken.
        if (qualityRate < 0) {
            Global.Warn();
            qualityRate = 0;
        }
        // Global.GetPercentage combines the base with the rate. Callers in this class pass 100
        // minus the rank's qualityParameter as the rate.
        int quality = Global.GetPercentage(qualityBase, qualityRate);
        // Reads a tuning parameter and truncates its floatValue to int. That value chooses which
        // of the three shaping rules below applies.
        int floatValue = (int)GetFixedParameterData((int)DefsFixEnum.E_FIX_DEFS_ADJUST_PARAM_ID.PRODUCE_HIT_RATE_BONUS).floatValue;
        // For the value 314, a random draw made with quality + 1 replaces quality and is then
        // capped at 60.
        if (floatValue == 314) {
            quality = Global.Rand(quality + 1);
            quality = Mathf.Min(quality, 60);
        } else if (floatValue == 271) {
            quality = Global.Rand(quality + 1);
        } else {
            quality = Mathf.Min(quality, 60);
        }

        // A further random amount drawn with 61 is added in every case, so the result can exceed
        // 60. The non-equipment path of CalculateRewardItemQualityAndExperience clamps it to
        // 0..120 afterwards.
        quality += Global.Rand(60 + 1);

        return quality;
    }

    // プレイヤーが獲得した報酬アイテムの品質と経験地を品質値から計算する
	public static bool CalculateRewardItemQualityAndExperience(
                    CFixedItemData              itemData
                ,   CFixedItemRankData          itemRankData
                ,   CFixedQualityData           qualityData
                ,   bool                        useRewardData
                ,   bool                        useRewardQuality
                ,   int                         qualityBase
                ,   int                         qualityBonus
                ,   out int                     quality
                ,   out int                     experience
            ) {
		// Both outputs are zeroed first, so a false return leaves quality and experience at 0.
		quality = 0;
		experience = 0;

		if( itemData == null ) {
			Global.Assert( false );
			return false;
		}
		if( itemRankData == null ) {
			Global.Assert( false );
			return false;
		}

		// The quality source is chosen in strict priority order. First, fixed quality from
		// qualityData when reward data is used. Then 0 for equipment, then a random value around
		// qualityBase when useRewardQuality is set, then the costume ID when reward data is not
		// used and a costume is set. Otherwise, the computed reward quality plus the bonus.
		if( useRewardData && ( qualityData != null ) ) {
			quality = qualityData.quality;
		}
        else if (CFixedItemData.IsItemCategoryEquipment(itemData.category)) {
			quality = 0;
        }
        else if( useRewardQuality ) {
			// The draw spans qualityBase minus to plus SKILL_COST_ALL_CONSUME. Example: a base of
			// 50 and a constant of 10 give a draw between 40 and 60.
			quality = Global.RandRange(
							qualityBase - CGameData.SKILL_COST_ALL_CONSUME
						,	qualityBase + CGameData.SKILL_COST_ALL_CONSUME
						);
		}
        else if( !useRewardData && ( qualityData != null ) && ( qualityData.costumeID != 0 ) ) {
            // コスチュームが設定されていた場合は品質にコスチュームIDを使う
            quality = qualityData.costumeID;
        }
        else {
			// The rank's qualityParameter lowers the rate; a qualityParameter of 30 gives a rate
			// of 70.
			quality = CalculateRewardItemQuality(
							qualityBase
						,	100 - itemRankData.qualityParameter
						);
			// The bonus is added after the random shaping, so it raises the final value directly,
			// and the clamp below still bounds it.
			quality = quality + qualityBonus;
		}

        // 品質が装備アイテムの場合かそうでない場合によって処理が異なる
        // 装備品
		if (CFixedItemData.IsItemCategoryEquipment(itemData.category)) {
			// For equipment, quality is a level and is bounded to 0..maxLevel of the rank, with
			// AssertRange flagging values outside that range.
			quality = Global.AssertRange( quality, 0, itemRankData.maxLevel );
			// Experience is read from the item's growth curve at index quality, so a level-3 item
			// gets arrayExperience[3]. Both the curve and the index are asserted before the read.
			CFixedGrowthCurveData growthCurveData = GetFixedGrowthCurveData( itemData.levelGrowthType );
			if( Global.Assert( growthCurveData != null )
             && Global.Assert( CFixedGrowthCurveData.IsExperienceIndexValid( quality ) )
             ) {
				experience = growthCurveData.arrayExperience[ quality ];
			}
		}
        // 非装備品
        else {
            // Non-equipment quality is clamped to 0..120 and carries no experience. Example: a
            // computed 135 is stored as 120.
            quality = Global.Range(quality, 0, 60 + 60);
            experience = 0;
        }
        return true;
    }

	/// <summary>
	/// 報酬コンテナに抽選値をセットする。
	/// </summary>
	public static int SetRewardContainerData(
				CContainerData	containerData
			,	int				rewardID
			,	bool			useRewardQuality
			) {
			// Every failure returns 0 before any container field is written, so 0 means the
			// container was not changed. Success returns the item ID.
			CFixedRewardData rewardData = GetFixedRewardData( rewardID );
		if( rewardData == null ) {
			Global.Assert( false );
			return 0;
		}

		// Rewards always grant their regularItemID; there is no roulette as in
		// SetBootyContainerData.
		int itemID = rewardData.regularItemID;
		if( !IsItemIDValid( itemID ) ) {
            Global.Assert( false );
            return 0;
        }
		CFixedItemData itemData = GetFixedItemData( itemID );
		if( itemData == null ) {
            Global.Assert( false );
			return 0;
		}
		CFixedItemRankData itemRankData = GetFixedItemRankData( itemData.rank );
		if( itemRankData == null ) {
			Global.Assert( false );
			return 0;
		}

		// rewardData.property is a quality data ID. An invalid one means there is no fixed
		// quality, which selects the category-based path below.
		int qualityID = rewardData.property;
		CFixedQualityData qualityData = IsQualityIDValid( qualityID ) ? GetFixedQualityData( qualityID ) : null;

		int quality = 0;
		int experience = 0;
        ushort[] arrayProperty = null;
        int costumeID = 0;

        // Without quality data, equipment gets quality 0. Other items take rewardData.quality,
        // randomised around it when useRewardQuality is set and computed from it otherwise.
        // Properties are then drawn per category from the item's own tables.
        if( qualityData == null ) {
            if( !CGameData.CalculateRewardItemQualityAndExperience(
                        itemData
                    ,   itemRankData
                    ,   null // qualityData
                    ,   true // useRewardData
                    ,   useRewardQuality
                    ,   rewardData.quality
                    ,   0 // qualityBonus
                    ,   out quality
                    ,   out experience
                    ) ) {
                Global.Assert( false );
                return 0;
            }

            // 抽選単位
            arrayProperty = CalculatePropertyCategory(
                                    itemData.arrayPropertyCategoryID
                                ,   itemData.arrayPropertyProbability
                                ,   itemRankData.maxProperty
                                );
            costumeID = 0;
        }
        else {
            // With quality data, useRewardData true makes its fixed quality win for every item
            // category, and its explicit property list is rolled directly.
            if( !CGameData.CalculateRewardItemQualityAndExperience(
                       itemData
                   ,   itemRankData
                   ,   qualityData
                   ,   true // useRewardData
                   ,   useRewardQuality
                   ,   0
                   ,   0 // qualityBonus
                   ,   out quality
                   ,   out experience
                   ) ) {
                Global.Assert( false );
                return 0;
            }

            // 抽選単位
            arrayProperty = CalculatePropertyDirect(
                                    qualityData.arrayPropertyID
                                ,   qualityData.arrayProbability
                                ,   itemRankData.maxProperty
                                );
            // Only protector items keep the quality data's costume ID; every other category stores
            // 0.
            costumeID = itemData.category == CFixedItemData.ITEM_CATEGORY_TAG.PROTECTOR ? qualityData.costumeID : 0;
        }

		if( arrayProperty == null ) {
			Global.Assert( false );
			return 0;
		}

		// Fields are written only after every lookup has succeeded. The level is narrowed to byte
		// and the item ID to ushort, so the values must fit those ranges.
		containerData.SetItemID(    (ushort)itemID );
		containerData.SetLevel(     (byte)quality );
		containerData.SetExperience((uint)experience );
		containerData.SetProperty( arrayProperty );
        containerData.SetCostumeID( (byte)costumeID );

        return itemID;
    }

	/// <summary>
	/// 抽選戦利品コンテナに抽選値をセットする。
	/// </summary>
    public static int SetBootyContainerData(
                CContainerData  containerData
            ,   int             bootyID
            ,   int             qualityBase
            ,   int             qualityBonus
            ,   int             extendPropertyFrame
            ,   int             extendPropertyProbability
            ,   int             extendPropertyProbabilityDetail
            ) {
        // 戦利品データＩＤから戦利品データを取得
		CFixedBootyData bootyData = GetFixedBootyData( bootyID );
		// Returns 0 without touching the container on any failure, or the chosen item ID on
		// success.
		if( bootyData == null ) {
            Global.Assert( false );
			return 0;
		}

        // 抽選アイテム
		int itemID = bootyData.regularItemID;
		// A valid regularItemID fixes the drop; otherwise the item is drawn from the booty's own
		// weighted list.
		bool isFixBooty = IsItemIDValid( itemID );

		// 固定アイテムがなければルーレットにて抽選
        if( !isFixBooty ) {
            // Weighted draw over listProbability, whose index then selects from listItemID. The
            // two lists are read as parallel arrays.
            int probability = Global.SelectProbabilityTable( bootyData.listProbability.ToArray() );
            // An index past the list aborts with 0.
            if( probability >= bootyData.listProbability.Count ) {
                Global.Assert( false );
                return 0;
            }
            itemID = bootyData.listItemID[ probability ];
        }

        // アイテムＩＤからアイテムデータを取得
		CFixedItemData itemData = GetFixedItemData( itemID );
		if( itemData == null ) {
            Global.Assert( false );
			return 0;
		}

        // アイテムデータからレアリティデータを取得
		CFixedItemRankData itemRankData = GetFixedItemRankData( itemData.rank );
		if( itemRankData == null ) {
			Global.Assert( false );
			return 0;
		}

        // 品質データＩＤから品質データを取得
		int qualityID = bootyData.property;
		CFixedQualityData qualityData = IsQualityIDValid( qualityID ) ? GetFixedQualityData( qualityID ) : null;

		int quality = 0;
		int experience = 0;
        ushort[] arrayProperty = null;
        int costumeID = 0;

		// Both probability tables are widened by the extend percentages before drawing. The detail
		// table is sized from the item's property table but filled from the quality data's
		// probabilities at the same index. It stays all zero when there is no quality data.
		int[] arrayPropertyProbabilityRate = new int[ itemData.arrayPropertyProbability.Length ];
		int[] arrayPropertyDetailProbabilityRate = new int[ itemData.arrayPropertyProbability.Length ];
		for( int i = 0, length = itemData.arrayPropertyProbability.Length; i < length; i++ ) {
			// Each entry is the item's base probability passed through Global.AddPercentage
			// together with extendPropertyProbability.
			arrayPropertyProbabilityRate[ i ] = Global.AddPercentage( itemData.arrayPropertyProbability[ i ], extendPropertyProbability );
			if( qualityData != null ) {
				arrayPropertyDetailProbabilityRate[ i ] = Global.AddPercentage( qualityData.arrayProbability[ i ], extendPropertyProbabilityDetail );
			}
		}

        // 抽選データなし
        if( qualityData == null ) {
            // useRewardData and useRewardQuality are both false here. Non-equipment quality is
            // therefore computed from qualityBase and qualityBonus, and equipment starts at 0.
            if( !CGameData.CalculateRewardItemQualityAndExperience(
                       itemData
                   ,   itemRankData
                   ,   null // qualityData
                   ,   false // useRewardData
                   ,   false // useRewardQuality
                   ,   qualityBase
                   ,   qualityBonus
                   ,   out quality
                   ,   out experience
                   ) ) {
                Global.Assert( false );
                return 0;
            }

            // 抽選単位
    		arrayProperty = CalculatePropertyCategory(
                                    itemData.arrayPropertyCategoryID
                                ,   arrayPropertyProbabilityRate
    			   				,   itemRankData.maxProperty + extendPropertyFrame
    						    );
            costumeID = 0;
		}
        // 抽選あり
        else {
            // With quality data but useRewardData false, the data's fixed quality is not used.
            // Non-equipment items take the costume ID as quality when one is set, and the computed
            // value otherwise.
            if( !CGameData.CalculateRewardItemQualityAndExperience(
                        itemData
                    ,   itemRankData
                    ,   qualityData
                    ,   false // useRewardData
                    ,   false // useRewardQuality
                    ,   qualityBase
                    ,   qualityBonus
                    ,   out quality
                    ,   out experience
                    ) ) {
                Global.Assert( false );
                return 0;
            }

            // 抽選単位
    		arrayProperty = CalculatePropertyDirect(
                                    qualityData.arrayPropertyID
                                ,   arrayPropertyDetailProbabilityRate
    			   				,   itemRankData.maxProperty + extendPropertyFrame
    						    );
            costumeID = itemData.category == CFixedItemData.ITEM_CATEGORY_TAG.PROTECTOR ? qualityData.costumeID : 0;
		}

		if( arrayProperty == null ) {
			Global.Assert( false );
			return 0;
		}

        // As in SetRewardContainerData, the container is written only after everything has
        // succeeded.
        containerData.SetItemID(        (ushort)itemID );
        containerData.SetLevel(         (byte)quality );
		containerData.SetExperience(    (uint)experience );
		containerData.SetProperty(      arrayProperty );
        containerData.SetCostumeID(     (byte)costumeID );

        return itemID;
	}

	/// <summary>
	/// 戦利品データのIDからアイテムの品質が固定かどうかを返す。
	/// </summary>
    public static bool IsItemQualityFix(
               int  index
           ) {

        // Reports whether the booty's quality data carries a nonzero costume ID. This is the
        // condition under which SetBootyContainerData uses that ID as the quality of a
        // non-equipment item.
        CFixedBootyData bootyData = GetFixedBootyData( index );

        int qualityID = bootyData.property;
		CFixedQualityData qualityData = IsQualityIDValid( qualityID ) ? GetFixedQualityData( qualityID ) : null;
        if (qualityData != null && qualityData.costumeID != 0) {
            return true;
        }
        return false;
    }


	// 指定の品質にアイテムを設定する
    public static bool SetItemContainerData(
                CContainerData  containerData
            ,   int             itemID
            ,   int             qualityBase
            ,   int             qualityBonus
            ,   int             extendPropertyFrame
            ,   int             extendPropertyProbability
            ) {
        // An invalid item ID returns false without asserting; missing fixed data after a valid ID
        // does assert.
        if( !IsItemIDValid( itemID ) ) {
            return false;
        }

		CFixedItemData itemData = GetFixedItemData( itemID );
		if( itemData == null ) {
			Global.Assert( false );
			return false;
		}
		CFixedItemRankData itemRankData = GetFixedItemRankData( itemData.rank );
		if( itemRankData == null ) {
			Global.Assert( false );
			return false;
		}

        int quality = 0;
        // Equipment always gets quality 0 here. Other items are computed from qualityBase, the
        // rank's qualityParameter and the bonus.
        if (!CFixedItemData.IsItemCategoryEquipment(itemData.category)) {
            quality = CGameData.CalculateRewardItemQuality(
                            qualityBase
                            , 100 - itemRankData.qualityParameter
                            );
            quality = quality + qualityBonus;
        }
        // The 0..120 clamp applies to both kinds, so equipment stays at 0.
        quality = Global.Range(
                            quality
                        ,   0
                        ,   60 + 60
                        );

        // Only the category-based roll is used here. extendPropertyProbability widens each
        // category chance, and extendPropertyFrame adds slots.
        int[] arrayPropertyProbabilityRate = new int[ itemData.arrayPropertyProbability.Length ];
        for( int i = 0, length = itemData.arrayPropertyProbability.Length; i < length; i++ ) {
            arrayPropertyProbabilityRate[ i ] = Global.AddPercentage( itemData.arrayPropertyProbability[ i ], extendPropertyProbability );
        }

        ushort[] arrayProperty = CalculatePropertyCategory(
                                        itemData.arrayPropertyCategoryID
                                    ,   arrayPropertyProbabilityRate
                                    ,   itemRankData.maxProperty + extendPropertyFrame
                                    );

        if( arrayProperty == null ) {
            Global.Assert( false );
            return false;
        }

		// Experience is always 0, and the costume ID is not written, so the container keeps
		// whatever it already holds there.
		containerData.SetItemID(    (ushort)itemID );
		containerData.SetLevel(     (byte)quality );
		containerData.SetExperience((uint)0 );
		containerData.SetProperty(  arrayProperty );

        return true;
    }


	public static bool SetCostumeContainerData(
			CContainerData	containerData
		,	int				gachaID
		,	int				itemID
		)
	{
		// Only the costume ID of the container is set; the item, level and properties are left as
		// they are.
		if( !IsItemIDValid( itemID ) ) {
			return false;
		}

		CFixedItemData itemData = GetFixedItemData( itemID );
		if( itemData == null ) {
			Global.Assert( false );
			return false;
		}

		// gachaData is looked up only to confirm that the ID exists; none of its fields are read.
		CFixedGachaData gachaData = GetFixedGachaData( gachaID );
		if( gachaData == null ) {
			Global.Assert( false );
			return false;
		}

		byte costumeID = 0;

		// Only protector items can get a costume. The per-myriad roll is given 10000, on the same
		// scale as the other probability tables.
		if( itemData.category == CFixedItemData.ITEM_CATEGORY_TAG.PROTECTOR && Global.ProbabilityPermyriad( 10000 ) )
		{
			List<int> costumeIDs = new List<int>();
			// Collects every costume ID from 1 upward whose characterID equals the item's
			// character. A missing costume record returns false and leaves the container
			// unchanged.
			for( int costumeCnt = 1; costumeCnt < GetFixedCostumeDataNum(); costumeCnt++ ) {
				CFixedCostumeData costumeData = GetFixedCostumeData( costumeCnt );
				if( costumeData == null ) {
					Global.Assert( false );
					return false;
				}
				if( itemData.character == costumeData.characterID ) {
					costumeIDs.Add( costumeCnt );
				}
			}

			// When there are matches, one is picked with Global.Rand over the match count. With
			// none, or for other categories, costume 0 is stored.
			if( costumeIDs.Count > 0 ) {
				costumeID = (byte)costumeIDs[ Global.Rand( costumeIDs.Count ) ];
			}
		}
		containerData.SetCostumeID( costumeID );

		return true;
	}


    /// <summary>
    /// コンテナ容量拡張用のアイテム必要量を取得
    /// </summary>
    public static int CalculateRequirementExpandContainerCount( int addCount ) {
        // The shortage is how many containers past current capacity would exist after adding
        // addCount. Example: 98 held, 5 added and a capacity of 100 give 3.
        int shortage = GetContainerDataNum() + addCount - GetPlayerData().GetContainerCapacity();
        // Calling this when the new items already fit asserts and returns 0.
        if( shortage <= 0 ) {
            Global.Assert(false);
            return 0;
        }

        // The shortage is divided by the expansion service's effectValue through DivRoundUp,
        // giving the number of expansions required.
        return Global.DivRoundUp(
                        shortage
                    ,   GetFixedPurchaseServiceData(
                                (int)DefsFixEnum.E_FIX_DEFS_SHOP.EXPAND_CONTAINER
                            ).effectValue
                    );
	}


    /// <summary>
    /// キャラクターをアンロックする
    /// </summary>
    public static void UnlockCharacter(DefsFixEnum.E_FIX_DEFS_PERSON_ID personID) {
        // Rejects person IDs outside the character table before any data is touched.
        if (!IsCharacterDataIndexValid((int)personID)) {
            Global.Assert( false );
            return;
        }

        CCharacterData characterData = GetCharacterData((int)personID);
        CFixedCharacterData fixedData = GetFixedCharacterData((int)personID);
        if (characterData == null || fixedData == null) {
            Global.Assert( false );
            return;
        }
        
        // すでにアンロック済みなので何もしない
        if (characterData.GetFlag( (int)DefsFixEnum.E_FIX_DEFS_CHARACTER_FLAG_ID.JOINED )) {
            return;
        }

        // The JOINED flag is what makes repeat calls do nothing, so it is set together with the
        // character ID before any item work.
        characterData.SetCharacterID((byte)personID);
        characterData.SetFlag((int)DefsFixEnum.E_FIX_DEFS_CHARACTER_FLAG_ID.JOINED, true);

        // 武器
        int weaponItemID = fixedData.defaultWeaponItemID;
        // A character with no valid default weapon stops here, which also skips the costume
        // gallery step below.
        if( !IsItemIDValid( weaponItemID ) ) {
            return;
        }
        // Adds a new container holding the default weapon and returns its ID. The container is
        // then looked up by that ID so its experience can be set to 0.
        ulong weaponContainerID = AddContainerData(
                            weaponItemID
                        ,   0
                        ,   true
                        );
        CContainerData weaponContainerData = GetContainerData( weaponContainerID );
        if( weaponContainerData == null ) {
            Global.Assert( false );
            return;
        }
		weaponContainerData.SetExperience( 0 );

        // The weapon's item flag is written only when it is not already set.
        CItemData itemData = GetItemData();
        if( !itemData.GetFlag( weaponItemID ) ) {
            itemData.SetFlag( weaponItemID, true );
        }
        
        // The new container becomes the character's weapon equipment slot.
        characterData.SetEquipmentContainerID( weaponContainerID, CCharacterData.EQUIPMENT.WEAPON );
    
        // 衣装追加
        for( int costumeID = 1, costumeMax = GetFixedCostumeDataNum(); costumeID < costumeMax; costumeID++ ) {
            var costumeData = GetFixedCostumeData( costumeID );
            if( costumeData == null ) {
                Global.Assert( false );
                continue;
            }

            if( costumeData.characterID != (int)personID ) {
                continue;
            }
            if( costumeData.galleryNo != 1 ) {
                continue;
            }

            GetCostumeGalleryData().SetFlag( costumeID, true );
            break;
        }
    }

    /// <summary>
    /// キャラクターをアンロックする（ガチャ用）
    /// </summary>
    public static void UnlockCharacterGacha(DefsFixEnum.E_FIX_DEFS_PERSON_ID personID, ulong containerID, string serverTime) {
        // Follows the same flow as UnlockCharacter, but the weapon container is built here from
        // the container ID and server time supplied by the caller instead of through
        // AddContainerData.
        if (!IsCharacterDataIndexValid((int)personID)) {
            Global.Assert(false);
            return;
        }

        CCharacterData characterData = GetCharacterData((int)personID);
        CFixedCharacterData fixedData = GetFixedCharacterData((int)personID);
        if (characterData == null || fixedData == null) {
            Global.Assert(false);
            return;
        }

        // すでにアンロック済みなので何もしない
        if (characterData.GetFlag((int)DefsFixEnum.E_FIX_DEFS_CHARACTER_FLAG_ID.JOINED)) {
            return;
        }

        characterData.SetCharacterID((byte)personID);
        characterData.SetFlag((int)DefsFixEnum.E_FIX_DEFS_CHARACTER_FLAG_ID.JOINED, true);

        // 武器
        int weaponItemID = fixedData.defaultWeaponItemID;
        Debug.Log(weaponItemID);
        if (!IsItemIDValid(weaponItemID))
        {
            return;
        }

        // Every field of the new container is set explicitly: level, experience, limit break and
        // costume are 0, and all five property slots are 0.
        CContainerData weaponContainerData = new CContainerData();

        //コンテナID設定
        weaponContainerData.SetContainerID(containerID);
        //アイテムID設定
        weaponContainerData.SetItemID((ushort)weaponItemID);
        //レベル
        weaponContainerData.SetLevel(0);
        //スロット情報
        for (int i = 0; i < 5; ++i)
        {
            // Per-slot setter, unlike the whole-array SetProperty used by the roll-based methods.
            weaponContainerData.SetProperty((ushort)0, i);
        }
        //コスチュームID
        weaponContainerData.SetCostumeID(0);
        //経験値
        weaponContainerData.SetExperience(0);
        //限界突破レベル
        weaponContainerData.SetLimitBreak(0);
        //獲得日時
        weaponContainerData.SetAcquireTime(STimeStamp.GetSortKeyTime(serverTime));


        // The container is appended straight to the shared container list under the caller's
        // containerID, which SetWeapon then references.
        CValiableDataMgr.CONTAINER.LIST.Add(weaponContainerData);

        //キャラクターに武器を設定
        characterData.SetWeapon(containerID);

        CItemData itemData = GetItemData();
        if (!itemData.GetFlag(weaponItemID))
        {
            itemData.SetFlag(weaponItemID, true);
        }

        // 衣装追加
        for (int costumeID = 1, costumeMax = GetFixedCostumeDataNum(); costumeID < costumeMax; costumeID++) {
            var costumeData = GetFixedCostumeData(costumeID);
            if (costumeData == null) {
                Global.Assert(false);
                continue;
            }

            if (costumeData.characterID != (int)personID) {
                continue;
            }
            if (costumeData.galleryNo != 1) {
                continue;
            }

            GetCostumeGalleryData().SetFlag(costumeID, true);
            break;
        }
    }

    /// <summary>
    /// 新しい顧客を追加する（ガチャ用）
    /// </summary>
    public static int AddCustomerGacha(byte customerID) {
        // Returns the customer's characterID on success, and 0 when the ID is invalid or has no
        // fixed data.
        if( !IsCustomerIDValid(customerID) ) {
            Global.Warn();
            return 0;
        }
        CFixedCustomerData fixedData = GetFixedCustomerData(customerID);
        if (fixedData == null) {
            Global.Warn();
            return 0;
        }

        // The character ID is read before the customer entry is created, so it can be returned at
        // the end.
        int resultCharacterID = fixedData.characterID;

        CCustomerData customer = new CCustomerData();
        // The new customer starts in the HIDDEN building state with 0 and an invalid timestamp.
        // Each call appends a new entry to the shared customer list.
        customer.Init( customerID, DefsFixEnum.E_FIX_DEFS_BUILDING_STATE.HIDDEN, 0, STimeStamp.INVALID_DATE_TIME );
        CValiableDataMgr.CUSTOMER.LIST.Add(customer);
        
        return resultCharacterID;
    }

    /// <summary>
    /// レシピブックを１つ解放する
    /// </summary>
    /// <returns>解放したレシピブックのレシピＩＤ／なければ0を返す</returns>
    public static int UnlockOneRecipeBook(int recipeBookListIndex, int gachaItemID = 0) {
        // Index 0 is excluded, along with anything past the list. The list index is also used as
        // the fixed recipe book ID.
        if( recipeBookListIndex <= 0 || CValiableDataMgr.RECIPE_BOOK.LIST.Count <= recipeBookListIndex ) {
            Global.Assert(false);
            return 0;
        }

        // すでに解放されているのでスルー
        CRecipeBookData recipeBookData = CValiableDataMgr.RECIPE_BOOK.LIST[ recipeBookListIndex ];
        // Only books still in state NONE can change. Anything else returns 0, so repeat calls have
        // no effect.
        if ( recipeBookData.GetState() != DefsFixEnum.E_FIX_DEFS_RECIPE_BOOK_STATE.NONE ) {
            return 0;
        }

        // No fixed data for the index returns 0 without asserting.
        CFixedRecipeBookData fixedRecipeBookData = GetFixedRecipeBookData( recipeBookListIndex );
        if( fixedRecipeBookData == null ) {
            return 0;
        }

        // Unlock rule over the two condition slots: the first satisfied condition unlocks the
        // book. A failed condition sets isUnlock to false and moves on, and NONE slots are skipped
        // without changing it. Two NONE slots therefore unlock, while a failed QUEST followed by
        // NONE does not.
        bool isUnlock = true;
        for( int i = 0; i < 2; i++ ) {
            var conditionType = (DefsFixEnum.E_FIX_DEFS_RECIPE_BOOK_UNLOCK_CONDITION)fixedRecipeBookData.arrayUnlockCondition[i];
            if( conditionType == DefsFixEnum.E_FIX_DEFS_RECIPE_BOOK_UNLOCK_CONDITION.NONE ) {
                continue;
            }
            else if ( conditionType == DefsFixEnum.E_FIX_DEFS_RECIPE_BOOK_UNLOCK_CONDITION.QUEST ) {
                // クエスト解放
                CQuestData questData = GetQuestData( fixedRecipeBookData.arrayUnlockConditionTargetValue[i] );
                // When a valid gacha item is passed, quest conditions always count as failed, so a
                // gacha call can only unlock through a GACHA condition. Otherwise the referenced
                // quest must exist and be cleared.
                if( IsItemIDValid( gachaItemID ) || questData == null || (int)questData.GetClearRank() < (int)DefsFixEnum.E_FIX_DEFS_QUEST_CLEAR_RANK.CLEAR ){
                    isUnlock = false;
                    continue;
                }
            }
            else if (conditionType == DefsFixEnum.E_FIX_DEFS_RECIPE_BOOK_UNLOCK_CONDITION.GACHA)
            {
                // ガチャ解放
                if (!IsItemIDValid(gachaItemID) || gachaItemID != fixedRecipeBookData.arrayUnlockConditionTargetValue[i])
                {
                    // The GACHA condition needs a valid gacha item whose ID equals the condition's
                    // target value.
                    isUnlock = false;
                    continue;
                }
            }
            else {
                // 友好解放
                int characterID = (int)conditionType - (int)DefsFixEnum.E_FIX_DEFS_RECIPE_BOOK_UNLOCK_CONDITION.FRENDSHIP_POINT_0 + 1;
                // An invalid character ID aborts the whole unlock with 0, even if the other slot
                // would pass.
                if( !IsCharacterIDValid( characterID ) ) {
                    Global.Assert(false);
                    return 0;
                }
                CCharacterData characterData = GetCharacterData( characterID );
                // Friendship also fails for gacha calls. Otherwise the character must be valid,
                // with companionship of at least the target value.
                if( IsItemIDValid( gachaItemID ) || characterData == null || !characterData.IsValid() || characterData.GetCompanionship() < fixedRecipeBookData.arrayUnlockConditionTargetValue[i] ) {
                    isUnlock = false;
                    continue;
                }
            }

            isUnlock = true;
            break;
        }

        if( !isUnlock ) {
            return 0;
        }

        // 解放
        recipeBookData.SetState( DefsFixEnum.E_FIX_DEFS_RECIPE_BOOK_STATE.LOCKED );

        // The state has moved from NONE to LOCKED, and the book's recipe book ID is returned;
        // every path that unlocks nothing returns 0.
        return recipeBookData.GetRecipeBookID();
    }

    /// <summary>
    /// ガチャ用にレシピブックを１つ解放する
    /// </summary>
    /// <returns>解放したレシピブックのレシピＩＤ／なければ0を返す</returns>
    public static int UnlockGachaRecipeBook( int gachaItemID ) {
        // Tries books in list order from 1 and stops at the first one this gacha item unlocks, so
        // at most one book changes per call.
        for( int i = 1; i < CValiableDataMgr.RECIPE_BOOK.LIST.Count; i++ ) {
            int recipeBookID = UnlockOneRecipeBook( i, gachaItemID );
            if( IsRecipeBookIDValid( recipeBookID ) ) {
                return recipeBookID;
            }
        }

        return 0;
    }

    /// <summary>
    /// レシピブックを解放する
    /// </summary>
    public static void UnlockRecipeBoos() {
        // レシピブックの開放
        for( int i = 1; i < CValiableDataMgr.RECIPE_BOOK.LIST.Count; i++ ) {
            // Passes no gacha item, so quest and friendship conditions are evaluated. The returned
            // IDs are discarded.
            UnlockOneRecipeBook( i );
        }
    }

    /// <summary>
    /// クエストのアンロック条件を満たしていたらアンロックする
    /// </summary>
    /// <param name="unlockQuestIDList">新たに解放されたクエストIDを受け取るリストを指定（nullなら通知対象クエストなしとなる）</param>
    public static void UnlockQuest(List<int> unlockQuestIDList) {
        // A single pass over every quest from index 1, using the list index as the fixed quest ID.
        for (int i = 1; i < CValiableDataMgr.QUEST.LIST.Count; i++) {
            var questData = CValiableDataMgr.QUEST.LIST[i];

            // すでに解放されているのでスルー
            if ((int)questData.GetClearRank() != (int)DefsFixEnum.E_FIX_DEFS_QUEST_CLEAR_RANK.NONE) {
                continue;
            }

            // Quests without fixed data are skipped.
            var fixedQuestData = GetFixedQuestData(i);
            if (fixedQuestData == null) {
                continue;
            }

            // アンロック条件がなし
            if ((int)fixedQuestData.unlockCondition == (int)CGameData.UNLOCK_CONDITION.NONE) {
                continue;
            }
            // クエスト解放
            else if (fixedQuestData.unlockCondition == CGameData.UNLOCK_CONDITION.QUEST) {
                // QUEST condition: the target quest must exist and have a clear rank of at least
                // CLEAR.
                CQuestData unlockQuestData = GetQuestData(fixedQuestData.unlockConditionTargetID);
                if (unlockQuestData == null || (int)unlockQuestData.GetClearRank() < (int)DefsFixEnum.E_FIX_DEFS_QUEST_CLEAR_RANK.CLEAR) {
                    continue;
                }
            }
                // ランク解放
            else if (fixedQuestData.unlockCondition == CGameData.UNLOCK_CONDITION.RANK) {
                // RANK condition: the player's rank must reach unlockConditionTargetNumber.
                if (GetPlayerData().GetRank() < fixedQuestData.unlockConditionTargetNumber) {
                    continue;
                }
            }
            else {
                // Any other condition value leaves the quest locked.
                continue;
            }

            // 解放
            questData.SetClearRank( DefsFixEnum.E_FIX_DEFS_QUEST_CLEAR_RANK.UNLOCKED );

            // リプレイ用のクリアランクが未設定なら同じく解放する
            if((int)questData.GetReplyClearRank() == (int)DefsFixEnum.E_FIX_DEFS_QUEST_CLEAR_RANK.NONE) {
                questData.SetReplyClearRank(DefsFixEnum.E_FIX_DEFS_QUEST_CLEAR_RANK.UNLOCKED);
            }

            // 戻り値が欲しかったらリストを指定する
            if (unlockQuestIDList != null) {
                unlockQuestIDList.Add(i);
            }
        }
    }

    /// <summary>
    /// プレイヤーの最大ランクを取得
    /// </summary>
    public static int GetMaxPlayerRank() {
        return GetFixedParameterData( 
                            (int)DefsFixEnum.E_FIX_DEFS_ADJUST_PARAM_ID.MAX_PLAYER_RANK
                        ).intValue;
    }

    /// <summary>
    /// プレイヤーが最大ランクに達しているかをチェック
    /// </summary>
    public static bool IsMaxPlayerRank() {
        // A rank at or above the configured maximum counts as max.
        return GetPlayerData().GetRank() >= GetMaxPlayerRank();
    }

    /// <summary>
    /// プレイヤーの最大経験値を取得
    /// </summary>
    public static int GetMaxPlayerExp() {
        return GetFixedParameterData(
                            (int)DefsFixEnum.E_FIX_DEFS_ADJUST_PARAM_ID.MAX_PLAYER_EXP
                        ).intValue;
    }

    /// <summary>
    /// プレイヤーのランクに対応した経験値を取得
    /// </summary>
    public static int GetPlayerExpRank( int rank ) {
        // Ranks above max return the configured max experience instead of reading the curve, and
        // ranks below 1 return 0.
        if( rank > GetMaxPlayerRank() ) {
            return GetMaxPlayerExp();
        }
        else if ( rank < 1 ) {
            return 0;
        }

        CFixedGrowthCurveData growthCurveData = GetFixedGrowthCurveData(
                                                        (int)DefsFixEnum.E_FIX_DEFS_GROWTHCURVE_ID.PLAYER_RANK
                                                    );
        Global.Assert( growthCurveData != null );
        // The curve is 0-based while ranks start at 1, so rank 3 reads arrayExperience[2].
        return growthCurveData.arrayExperience[ rank - 1 ];
    }

    /// <summary>
    /// プレイヤーの次のランクアップのための経験地を取得
    /// </summary>
    public static int GetPlayerExpNextRank() {
        // At max rank there is no next threshold, so the result is 0.
        if( IsMaxPlayerRank() ) {
            return 0;
        }

        int nextRank = GetPlayerData().GetRank() + 1;
        return GetPlayerExpRank( nextRank );
    }

    /// <summary>
    /// プレイヤーが次のランクアップに必要な経験値残り取得
    /// </summary>
    public static int GetPlayerExpNextRankRemain() {
        if( IsMaxPlayerRank() ) {
            return 0;
        }

        int nextRank = GetPlayerData().GetRank() + 1;
        // The remainder is the next rank's threshold minus the current total. Example: a threshold
        // of 250 and 160 experience give 90.
        return GetPlayerExpRank( nextRank ) - (int)GetPlayerData().GetExperience();
    }

    /// <summary>
    /// プレイヤーの指定ランクの経験値のゲージ確率を取得
    /// </summary>
    public static float GetPlayerExpRatioRankExp( int rank, int exp ) {
        // Ranks at or above max show a full gauge.
        if( rank >= GetMaxPlayerRank() ) {
            return 1f;
        }
        // Zero experience returns an empty gauge before any curve lookup.
        if( exp == 0 ) {
            return 0f;
        }

        int currentExp = GetPlayerExpRank( rank );
        int nextExp = GetPlayerExpRank( rank + 1 );
        // Progress between this rank's threshold and the next. Example: thresholds of 100 and 250
        // with 160 experience give (160 − 100) / (250 − 100) = 0.4.
        float currentExpGauge = (float)( exp - currentExp ) / (float)( nextExp - currentExp );

        return currentExpGauge;
    }

    /// <summary>
    /// プレイヤー経験値ゲージ残量確率の取得
    /// </summary>
    public static float GetPlayerExpRatio() {
        if( IsMaxPlayerRank() ) {
            return 1f;
        }

        return GetPlayerExpRatioRankExp( GetPlayerData().GetRank(), (int)GetPlayerData().GetExperience() );
    }

    /// <summary>
    /// 最大LPを取得
    /// </summary>
    public static int GetMaxLP() {
        // 20 is the fallback when the LP curve is missing or the rank is out of range; otherwise
        // the curve gives the max LP per rank.
        int initialLP = 20;
        CFixedGrowthCurveData growthCurveData = GetFixedGrowthCurveData(
                                                        (int)DefsFixEnum.E_FIX_DEFS_GROWTHCURVE_ID.LP
                                                    );
        if( growthCurveData == null ) {
            Global.Assert( false );
        } else {
            // The rank comes from player data, and the range check below guards the rank − 1 read.
            int rank = GetPlayerData().GetRank();
            // The curve is read at rank − 1, so a rank above the table length is rejected.
            if( rank < 1 || rank > growthCurveData.arrayExperience.Length ) {
                Global.Assert( false );
            } else {
                initialLP = growthCurveData.arrayExperience[ rank - 1 ];
            }
        }
        return initialLP;
    }

    /// <summary>
    /// LPが最大かをチェック
    /// </summary>
    public static bool IsMaxLP() {
        return GetPlayerData().GetLP() >= GetMaxLP();
    }

    /// <summary>
    /// LP回復チェック
    /// </summary>
    public static void CheckLPRecoverProc() {
        // Read from intValue into a float. It is the reload value of the recovery countdown, in
        // the same units as Time.deltaTime.
        float recoverTime = GetFixedParameterData( (int)DefsFixEnum.E_FIX_DEFS_ADJUST_PARAM_ID.LP_RECOVER_TIME ).intValue;
        int recoverPoint = GetFixedParameterData( (int)DefsFixEnum.E_FIX_DEFS_ADJUST_PARAM_ID.LP_RECOVER_VALUE ).intValue;
        // Each call advances the LP countdown by one frame. After a server LP update (isUpdateLP),
        // the timer is restarted only if it was negative, and the flag is cleared so this branch
        // runs once per update.
        if( CProtocolMgr.isUpdateLP ) {
            float recoverTimer = GetPlayerData().GetLPRecoverTimer();
            if( recoverTimer < 0f ) {
                // A non-negative timer is kept, so a countdown that is already running continues.
                GetPlayerData().SetLPRecoverTimer( recoverTime );
            }
            CProtocolMgr.isUpdateLP = false;
        }
        else if( IsMaxLP() ) {
            // At max LP the timer is held at full, so counting starts fresh when LP drops, and LP
            // above the max is pulled back to it.
            GetPlayerData().SetLPRecoverTimer( recoverTime );
            GetPlayerData().SetLP( (byte)GetMaxLP() );
        }
        else {
            float recoverTimer = GetPlayerData().GetLPRecoverTimer();
            // Otherwise the timer counts down by the frame time, floored at 0. On reaching 0 it
            // reloads, and recoverPoint LP is added, capped at the max. Example: LP 18, max 20 and
            // recoverPoint 5 give 20.
            recoverTimer = Mathf.Max( 0, recoverTimer - Time.deltaTime );
            GetPlayerData().SetLPRecoverTimer( recoverTimer );
            if( recoverTimer <= 0 ) {
                // The timer reloads before LP is added, so one recovery step happens per full
                // countdown.
                GetPlayerData().SetLPRecoverTimer( recoverTime );
                int maxLP = GetMaxLP();
                int currentLP = GetPlayerData().GetLP();
                // The value is narrowed to byte, so max LP must fit in 0..255.
                GetPlayerData().SetLP( (byte)Mathf.Min( currentLP + recoverPoint, maxLP ) );
            }
        }
    }

    /// <summary>
    /// ガチャキャンペーンの残り時間を更新する
    /// </summary>
    public static void UpdateGachaCampaignTimer() {
        float remainTime = GetPlayerData().GetPartyGachaCampaignTimer();
        // Counts down once per call by the frame time and never goes below 0.
        remainTime = Mathf.Max( 0, remainTime - Time.deltaTime );
        GetPlayerData().SetPartyGachaCampaignTimer( remainTime );
    }

    /// <summary>
    /// フレンド上限取得
    /// </summary>
    public static int GetFixFriendCapacityRank( int rank ) {
        // The rank is clamped into 1..max rank before the lookup. Rank 0 reads the rank-1 entry,
        // and any rank above max reads the max-rank entry.
        if( rank > GetMaxPlayerRank() ) {
            rank = GetMaxPlayerRank();
        }
        if( rank < 1 ) {
            rank = 1;
        }

        CFixedGrowthCurveData growthCurveData = GetFixedGrowthCurveData(
                                                        (int)DefsFixEnum.E_FIX_DEFS_GROWTHCURVE_ID.FRIEND_CAPACITY
                                                    );
        Global.Assert( growthCurveData != null );
        return growthCurveData.arrayExperience[ rank - 1 ];
    }
    public static int GetFixFriendCapacity() {
        return GetFixFriendCapacityRank( GetPlayerData().GetRank() );
    }
    /// <summary>
    /// 追加フレンド上限を取得する
    /// </summary>
    /// <returns>追加フレンド上限を返す</returns>
    public static int GetAddFriendCapacity() {
        return GetPlayerData().GetFriendCapacityExt();
    }
    public static int GetFriendCapacity() {
        // Total capacity is the rank-based base from the curve plus the per-player extension.
        return GetFixFriendCapacity() + GetAddFriendCapacity();
    }

    // フレンドのログイン制限時間を返却する
    public static int GetFriendLoginLimitTime() {
        return GetFixedParameterData( (int)DefsFixEnum.E_FIX_DEFS_ADJUST_PARAM_ID.FRIEND_LOGIN_LIMIT_TIME ).intValue;
    }

    /// <summary>
    /// 申請しているフレンドをリストに格納
    /// </summary>
    public static void ApplicationFriend( CFriendData appFriend ) {
        // A new CFriendData is filled by Copy from the argument and marked REQUEST, so the object
        // added to the shared list is not the argument itself.
        CFriendData copyFriendData = new CFriendData();
        copyFriendData.Copy( appFriend );
        copyFriendData.SetState( CFriendData.E_STATUS_FLAG.REQUEST, true );
        CValiableDataMgr.FRIEND.LIST.Add( copyFriendData );
    }

    /// <summary>
    /// ランダムでフレンドを最大 N 個 FriendSelect 用のリストに格納
    /// </summary>
    /// <returns></returns>
    public static List<CFriendData> GetSelectFriend() {
        // workRandFriendData is the candidate pool. Each drawn entry is removed from it, so no
        // friend is returned twice.
        List<CFriendData> workRandFriendData = new List<CFriendData>();
        List<CFriendData> returnRandFriendData = new List<CFriendData>();

        // At most seven friends are offered.
        const int SELECT_MAX = 7;

        // フレンド状態で有効なアイテムを持つものを候補にする
        foreach( CFriendData workFriendData in CValiableDataMgr.FRIEND.LIST ) {
            // Candidates must be in FRIEND state and have a valid item in the first item slot.
            if( workFriendData.GetState( CFriendData.E_STATUS_FLAG.FRIEND ) &&
                IsItemIDValid( workFriendData.GetItemID()[0] ) ) {
                workRandFriendData.Add( workFriendData );
            }
        }

        int nRandValue = 0;
        // Makes up to SELECT_MAX draws. A draw that lands on a friend IsInvalidFriend rejects
        // still uses up that draw, so fewer than seven can be returned even when more candidates
        // exist.
        for( int index = 0; index < SELECT_MAX; index++ ) {
            // 候補がなくなったら抜ける
            if( 0 >= workRandFriendData.Count ) {
                break;
            }

            // Pick by Global.Rand over the number of remaining candidates.
            nRandValue = Global.Rand( workRandFriendData.Count );

            // 無効なフレンドは除外
            if( !IsInvalidFriend( workRandFriendData[nRandValue].GetFriendID() ) ) {
                // Only friends not rejected by IsInvalidFriend are returned.
                returnRandFriendData.Add( workRandFriendData[nRandValue] );
            }

            // かぶらない様に、同じ物は排除
            workRandFriendData.RemoveAt( nRandValue );
        }

        return returnRandFriendData;
    }

    /// <summary>
    /// 引数のフレンドが所持しているかどうか
    /// </summary>
    /// <param name="strFriendID"></param>
    /// <returns></returns>
    public static bool IsFriendList( string strFriendID, bool isFriend ) {
        // With isFriend true, the FRIEND flag is required, and a matching ID without it keeps the
        // search going through later entries. With isFriend false, any entry with the ID matches,
        // whatever its state.
        foreach( CFriendData  workfriendData in CValiableDataMgr.FRIEND.LIST ) {
            if( workfriendData.GetFriendID() == strFriendID ) {
                if( isFriend ) {
                    if( workfriendData.GetState( CFriendData.E_STATUS_FLAG.FRIEND ) ) {
                        return true;
                    }
                }
                else {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// フレンドリストをソートする
    /// </summary>
    /// <param name="inputList">ソートしたいリスト</param>
    public static void SortFriendList( ref CFriendList inputList ) {
        // Sorts the list in place with CompareByLoginTime, giving ascending login time.
        inputList.LIST.Sort( CompareByLoginTime );
    }

    /// <summary>
    /// ログイン時間で比較する
    /// </summary>
    public static int CompareByLoginTime( CFriendData x, CFriendData y ) {
        // Three-way compare with the smaller login time first. Equal times compare as 0, and
        // List.Sort does not keep their original relative order.
        if( x.GetLoginTime() < y.GetLoginTime() ) {
            return -1;
        }
        if( x.GetLoginTime() > y.GetLoginTime() ) {
            return 1;
        }
        return 0;
    }
}
