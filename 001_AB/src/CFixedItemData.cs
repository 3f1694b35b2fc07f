using System;

#if UNITY_EDITOR || STELLA
#endif

[Serializable]
public class CFixedItemData
{
	public enum ITEM_CATEGORY_TAG
	{
		NONE = 0,
		EQUIPMENT_TOP,																	/* これが必ず先頭になること。装備の先頭。*/
		WEAPON = EQUIPMENT_TOP,															/* 武器。	*/
		PROTECTOR,																		/* 防具。	*/
		ACCESSORY,																		/* アクセサリー。	*/
		EQUIPMENT_END = ACCESSORY,														/* 装備の最後。	*/
		SUPPLY,																			/* 消費アイテム（戦闘中UI経由で使用可能）。*/
		OTHER,																			/* その他の入手したら必ず何かをするアイテム。*/
		QUICK_SUPPLY,																	/* 消費アイテム（戦闘中のUI経由では使用できない）。*/
		PARTNER_CHARA,																	/* パートナーカード */
		NUM,                                                                            /* カテゴリの数。*/
		ACCE = ACCESSORY,
	};

	/// <summary>
	/// 素材カテゴリのうち調合で特別に扱うもの. 潤水晶のカテゴリは素材カテゴリ表にないので、どの素材も持たない番号.
	/// </summary>
	public enum ITEM_CATEGORY
	{
		ALCHEMY_CRYSTAL_JUN = MATERIAL_CATEGORY_TAG.MAX_ITEM_CATEGORY,
	}

	/// <summary>カテゴリのビット(1 &lt;&lt; ITEM_CATEGORY_TAG): 一覧のタブで絞り込むときに使う.</summary>
	public enum ITEM_CATEGORY_FLAG
	{
		EQUIPMENT_ARMS_FLAG		= 1 << ITEM_CATEGORY_TAG.WEAPON,
		EQUIPMENT_SHIELD_FLAG	= 1 << ITEM_CATEGORY_TAG.PROTECTOR,
		EQUIPMENT_ARMOR_FLAG	= 1 << ITEM_CATEGORY_TAG.ACCESSORY,
		SUPPLY_FLAG				= 1 << ITEM_CATEGORY_TAG.SUPPLY,
		OTHER_FLAG				= 1 << ITEM_CATEGORY_TAG.OTHER,
	}

	public static bool IsItemCategoryValid(ITEM_CATEGORY_TAG tag)
	{
		return ((int)tag >= (int)ITEM_CATEGORY_TAG.NONE && (int)tag < (int)ITEM_CATEGORY_TAG.NUM);
	}
	public static bool IsItemCategoryEquipment(ITEM_CATEGORY_TAG tag)
	{
		return (((int)tag >= (int)ITEM_CATEGORY_TAG.EQUIPMENT_TOP && (int)tag <= (int)ITEM_CATEGORY_TAG.EQUIPMENT_END)
		|| (tag == ITEM_CATEGORY_TAG.PARTNER_CHARA));
	}

	public int GetBaseItemID()
	{
		return IsItemCategoryEquipment(category) ? (influenceID & 0x1FFF) : 0;
	}
	public int GetEquipSpecialCategory()
	{
		return IsItemCategoryEquipment(category) ? ((int)((uint)(influenceID & 0x7E000) >> 13)) : 0;
	}

	public enum EQUIPMENT_SPECIAL_CATEGORY
	{
		NONE = 0,
		PLUS,
		LEGEND,
		LEGEND_PLUS,
		MASTERPIECE,
		MEMORIAL,
		MEMORIAL_PLUS,
		LEGEND_SUPER,
		MASTERPIECE_SUPER,
		AWAKING,
		AWAKEN_PLUS,
		AWAKEN_SUPER,
		MEMORIAL_SUPER,
		TWENTIETH,
		NUM,
	}

	public enum MATERIAL_CATEGORY_TAG
	{
		ITEM_CATEGORY_NONE = 0,
		ITEM_CATEGORY_MEDICINE,
		ITEM_CATEGORY_FOOD,
        ITEM_CATEGORY_SPICE,
		ITEM_CATEGORY_GEM,
		ITEM_CATEGORY_STONE,
        ITEM_CATEGORY_PLANT,
        ITEM_CATEGORY_LIQUID,
        ITEM_CATEGORY_MYSTERY,
        ITEM_CATEGORY_POISON,
        ITEM_CATEGORY_ELIXIR,
		ITEM_CATEGORY_OIL,
		ITEM_CATEGORY_THREAD,
        ITEM_CATEGORY_POTION,
        ITEM_CATEGORY_INGOT,
        ITEM_CATEGORY_CLOTH,
		ITEM_CATEGORY_MAGIC,
		ITEM_CATEGORY_GOODS,
		ITEM_CATEGORY_DISH,
		ITEM_CATEGORY_DESERT,
		ITEM_CATEGORY_ACCE,
        ITEM_CATEGORY_PIE,
		ITEM_CATEGORY_MATERIA,
		ITEM_CATEGORY_LOW_GRADE_METAL,
		ITEM_CATEGORY_MIDDLE_GRADE_METAL,
		ITEM_CATEGORY_HIGH_GRADE_METAL,
		ITEM_CATEGORY_LOW_GRADE_CLOTH,
		ITEM_CATEGORY_MIDDLE_GRADE_CLOTH,
		ITEM_CATEGORY_HIGH_GRADE_CLOTH,
		ITEM_CATEGORY_LOW_GRADE_MATERIA,
		ITEM_CATEGORY_MIDDLE_GRADE_MATERIA,
		ITEM_CATEGORY_HIGH_GRADE_MATERIA,
        ITEM_CATEGORY_ULTRA_GRADE_METAL,
        ITEM_CATEGORY_ULTRA_GRADE_CLOTH,
        ITEM_CATEGORY_ULTRA_GRADE_MATERIA,

		MAX_ITEM_CATEGORY,
		EQUIPMENT = ITEM_CATEGORY_ACCE,
		NUM = MAX_ITEM_CATEGORY,
	};
	public static readonly string[] MaterialCategoryName = new string[]
	{
		 "（なし）"
		,"（薬の材料）"
		,"（食材）"
		,"（調味料）"
		,"（宝石類）"
		,"（鉱石類）"
		,"（植物類）"
		,"（液体）"
		,"（神秘の力）"
		,"（毒の材料）"
		,"（エリキシル）"
		,"（油）"
		,"（糸素材）"
		,"（薬品）"
		,"（インゴット）"
		,"（布）"
		,"（魔法の道具）"
		,"（雑貨）"
		,"（料理）"
		,"（デザート）"
		,"（装備品）"
		,"（パイ）"
		,"（マテリア）"
		,"（低級メタル）"
		,"（中級メタル）"
		,"（高級メタル）"
		,"（低級クロス）"
		,"（中級クロス）"
		,"（高級クロス）"
		,"（低級マテリア）"
		,"（中級マテリア）"
		,"（高級マテリア）"
		,"（超級メタル）"
		,"（超級クロス）"
		,"（超級マテリア）"
	};

	public static readonly string[] EquipmentSpecialCategoryName = new string[]
	{
		 "なし"
		,"プラス"
		,"伝説"
		,"伝説プラス"
		,"マスターピース"
		,"メモリアル"
		,"メモリアルプラス"
		,"超伝説"
		,"超マスターピース"
		,"覚醒"
		,"覚醒プラス"
		,"超覚醒"
		,"超メモリアル"
		,"20th"
		,"なし"
	};

	public static bool IsMaterialCategoryValid(MATERIAL_CATEGORY_TAG tag)
	{
		return ((int)tag >= 0 && (int)tag < (int)MATERIAL_CATEGORY_TAG.MAX_ITEM_CATEGORY);
	}
	
	public static bool IsMaterialCategoryIndexValid(int index)
	{
		return ((0 <= index) && (index < ((int)NUM_MATERIAL_CATEGORY)));
	}

	public string name;
	public string explanation;
	public string message;

	public int sortNo;
	public int galleryNo;
	public int stillID;
	public int modelID;													/* 装備品のモデル表示用 */

	public ITEM_CATEGORY_TAG category;
	public const int NUM_MATERIAL_CATEGORY = 5;
	public MATERIAL_CATEGORY_TAG[] arrayMaterialCategory = null;
	public int price;
	public int experience;   //強化経験値

	public int rank;
	public const int NUM_PROPERTY = 5;
	public int[] arrayPropertyCategoryID = null;
	public int[] arrayPropertyProbability = null;
	public int influenceID;
	public int evolutionStep;
	public int character;
	public int equipmentCost;	//0x000000FF=基本コスト 0x7FFFFF00=パメラポイント

	public CFixedItemData()
	{
		arrayMaterialCategory = new MATERIAL_CATEGORY_TAG[NUM_MATERIAL_CATEGORY];
		arrayPropertyCategoryID = new int[NUM_PROPERTY];
		arrayPropertyProbability = new int[NUM_PROPERTY];
	}

	public static bool IsPropertyIndexValid(int index)
	{
		return ((0 <= index) && (index < ((int)NUM_PROPERTY)));
	}
	
	public int attackMin;
	public int attackMax;
	public int defenseMin;
	public int defenseMax;
	public int gatherMin;
	public int gatherMax;
	public int hpMin;
	public int hpMax;
	public int move;//color charge
	public int skill;
	public int levelGrowthType;
	public int parameterGrowthType;

	public bool gemGachaFlag;
	public bool gpGachaFlag;
	public bool specialGachaFlag;
	public bool extraFlag;


	public CGameData.COLOR_CHARGE GetColorCharge()
	{
		if (CGameData.GetFixedParameterData(86).intValue == 0)
		{
			return CGameData.COLOR_CHARGE.NONE;
		}
		return (CGameData.COLOR_CHARGE)((move & MOVE_MASK_COLOR_CHARGE));
	}


	public const int MOVE_MASK_COLOR_CHARGE = 0x7;    	  						/* 0000 0111 今回はマスク付きで運用することにした。*/

	public int GetEquipmentProperty1()
	{
        Global.Assert(CFixedItemData.IsItemCategoryEquipment(category), "category error.");
		return ((int)arrayMaterialCategory[3] & 0xFFFF);
	}
	public int GetEquipmentProperty2()
	{
        Global.Assert(CFixedItemData.IsItemCategoryEquipment(category), "category error.");
		return ((int)arrayMaterialCategory[3] >> 16);
	}
	public int GetEquipmentProperty3()
	{
        Global.Assert(CFixedItemData.IsItemCategoryEquipment(category), "category error.");
		return ((int)arrayMaterialCategory[4] & 0xFFFF);
	}
	public int GetEquipmentProperty4()
	{
        Global.Assert(CFixedItemData.IsItemCategoryEquipment(category), "category error.");
		return ((int)arrayMaterialCategory[4] >> 16);
	}
	public int GetEquipmentCost()
	{
		return ((equipmentCost & 0xFF));
	}
	public int GetPamelaPoint()
	{
		return ((int)((uint)(equipmentCost & 0x7FFFFF00)) >> 8);
	}
};
