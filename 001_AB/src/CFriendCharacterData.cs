/*
 * Holds two data carriers. CFriendCharacterData keeps a friend's user name, player rank, character
 * ID and four equipment containers; SetupFriendData fills them from the lead member of a
 * CFriendData. CQuestBootyData preallocates fixed-size containers for quest rewards, sub-quest
 * rewards, hidden treasure, trap treasure, gathered materials and monster materials. Its
 * Initialize zeroes the counts and points so one instance can be reset.
 */
using Ionic.Zlib;
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;


/// <summary>
/// フレンド情報.
/// </summary>
public class CFriendCharacterData
{
    /// <summary>
    /// ユーザ名.
    /// </summary>
    private string userName = null;

    /// <summary>
    /// プレイヤーランク.
    /// </summary>
    private int playerRank = 0;

    /// <summary>
    /// キャラクタID.
    /// </summary>
    private int characterID = 0;

    /// <summary>
    /// 装備アイテム.
    /// </summary>
    private CContainerData[] arrayEquipmentItem = null;
    

    /// <summary>
    /// All four containers are created here, so GetEquipmentItem and SetupFriendData always find an
    /// object in each slot.
    /// </summary>
    public CFriendCharacterData()
    {
        // userName starts as an empty string rather than null.
        this.userName = string.Empty;
        this.playerRank = 0;
        this.characterID = 0;
        this.arrayEquipmentItem = new CContainerData[4];
        for (int i = 0; i < this.arrayEquipmentItem.Length; i++)
        {
            this.arrayEquipmentItem[i] = new CContainerData();
        }
    }
    
    /// <summary>
    /// ユーザ名を取得します.
    /// </summary>
    public string GetUserName()
    {
        return (this.userName);
    }

    /// <summary>
    /// プレイヤーランクを取得します.
    /// </summary>
    public int GetPlayerRank()
    {
        return(this.playerRank);
    }

    /// <summary>
    /// キャラクターIDを取得します.
    /// </summary>
    public int GetCharacterID()
    {
        return (this.characterID);
    }
    
    /// <summary>
    /// キャラクターIDを設定.
    /// </summary>
    public void SetCharacterID(int characterID)
    {
        // An ID rejected by CGameData.IsCharacterIDValid asserts and leaves the stored ID as it
        // was.
        if (!CGameData.IsCharacterIDValid(characterID))
        {
            Global.Assert(false);
            return;
        }
        this.characterID = characterID;
    }
    
    /// <summary>
    /// キャラクターIDをクリア.
    /// </summary>
    public void ClearCharacterID()
    {
        this.characterID = 0;
    }
    
    /// <summary>
    /// 装備アイテムを取得します.
    /// </summary>
    public CContainerData GetEquipmentItem(CCharacterData.EQUIPMENT equipmentIndex)
    {
        // An invalid index asserts and returns null, so callers must handle a null container.
        if (!CCharacterData.IsEquipmentIndexValid(equipmentIndex))
        {
            Global.Assert(false);
            return (null);
        }
        // The enum value is used directly as the array index, so EQUIPMENT order matches container
        // order.
        return (this.arrayEquipmentItem[(int)equipmentIndex]);
    }
    
    /// <summary>
    /// フレンドデータをセットアップします.
    /// CFriendData.
    /// </summary>
    public void SetupFriendData(CFriendData friendData)
    {
        // friendData must not be null. All values come from the CFriendData overloads that read
        // MEMBER_0, and the costume ID is written to container 1.
        userName = friendData.GetUserName();
        playerRank = friendData.GetPlayerRank();
        characterID = friendData.GetCharacterID();
        for (int i = 0; i < 4; i++)
        {
            // Slot 3 is skipped because CFriendData.GetItemID, GetItemLevel and GetItemProperty
            // return only equipment slots 0 to 2, and reading index 3 would throw
            // IndexOutOfRangeException. Container 3 keeps whatever it already held.
            if (i == 3)
            {
                continue;
            }
            arrayEquipmentItem[i].SetItemID(friendData.GetItemID()[i]);
            arrayEquipmentItem[i].SetLevel(friendData.GetItemLevel()[i]);
            // Five property values per slot, matching the 3×5 array that GetItemProperty returns.
            for (int j = 0; j < 5; j++)
            {
                arrayEquipmentItem[i].SetProperty(friendData.GetItemProperty()[i,j], j);
            }
        }
        // コスチュームセット.
        arrayEquipmentItem[1].SetCostumeID(friendData.GetCostumeID());
    }
}


/// <summary>
/// クエスト戦利品.
/// </summary>
public class CQuestBootyData
{
    /// <summary>
    /// Array sizes for the booty lists; only NUM_GATHER_TREASURE is public.
    /// </summary>
    private const int NUM_GATHER_HIDDEN_TREASURE = 1;
    public const int NUM_GATHER_TREASURE = 14; // 罠で入手できる最大数.
    private const int NUM_GATHER_ITEM = 100;
    private const int NUM_MONSTER_ITEM = 100;

    public int			money;

    public int			numQuestRewardItem;					// 報酬アイテム数.
    public CContainerData[]		arrayQuestRewardItem = null;
    public int[]			arrayNumSubQuestRewardItem = null;	// サブクエスト報酬アイテム数.
    public CContainerData[,]		arraySubQuestRewardItem = null;		// サブクエスト報酬アイテム.
    // ハプニング.
    public int			numGatherHiddenTreasure;
    /// <summary>
    /// The hidden-treasure category and value arrays run parallel to each other, with one entry
    /// each since NUM_GATHER_HIDDEN_TREASURE is 1.
    /// </summary>
    public CGameData.REWARD_CATEGORY[]	arrayGatherHiddenTreasureCategory = null;
    public int[]			arrayGatherHiddenTreasureValue = null;
    public int			numGatherHiddenTreasureItem;
    public CContainerData[]		arrayGatherHiddenTreasureItem = null;
    public int                  numGatherHiddenTreasureQP;

    // 宝箱トラップ.
    public int				numGatherTreasure;
    /// <summary>
    /// The trap-treasure category, value and item arrays each hold NUM_GATHER_TREASURE (14)
    /// entries.
    /// </summary>
    public CGameData.REWARD_CATEGORY[]	arrayGatherTreasureCategory = null;
    public int[]			arrayGatherTreasureValue = null;
    public int				numGatherTreasureItem;
    public CContainerData[]		arrayGatherTreasureItem = null;
    public int                  numGatherTreasureQP;

    // 採取素材.
    public int			numGatherItem;
    public CContainerData[]		arrayGatherItem = null;
    public int                  numGatherQP;

    // モンスター素材.
    public int			numMonsterItem;
    public CContainerData[]		arrayMonsterItem = null;

    // 戦利品ポイント.
    public int			huntPoint;
    /// <summary>
    /// Point totals for the quest result; Initialize sets each of them to 0.
    /// </summary>
    public int			survivalPoint;
    public int			damagePoint;
    public int                  defeatQPPoint;
    public int                  turnQPPoint;
    public int                  gatherQPPoint;
    public int                  treasureQPPoint;
    public int                  hightresureQPPoint;

    /// <summary>
    /// Allocates every array once: 5 reward containers, a 3×5 grid of sub-quest containers with 3
    /// counts, 1 hidden treasure, 14 trap treasures, 100 gathered and 100 monster items. Initialize
    /// then zeroes the counters.
    /// </summary>
    public CQuestBootyData()
    {
        this.arrayQuestRewardItem = new CContainerData[5];
        for (int i = 0; i < this.arrayQuestRewardItem.Length; i++)
        {
            this.arrayQuestRewardItem[i] = new CContainerData();
        }
        this.arrayNumSubQuestRewardItem = new int[3];
        this.arraySubQuestRewardItem = new CContainerData[3, 5];
        for (int i = 0; i < 3; i++)
        {
            for (int j = 0; j < 5; j++)
            {
                this.arraySubQuestRewardItem[i,j] = new CContainerData();
            }
        }
        this.arrayGatherHiddenTreasureCategory = new CGameData.REWARD_CATEGORY[NUM_GATHER_HIDDEN_TREASURE];
        this.arrayGatherHiddenTreasureValue = new int[NUM_GATHER_HIDDEN_TREASURE];
        this.arrayGatherHiddenTreasureItem = new CContainerData[NUM_GATHER_HIDDEN_TREASURE];
        for (int i = 0; i < this.arrayGatherHiddenTreasureItem.Length; i++)
        {
            this.arrayGatherHiddenTreasureItem[i] = new CContainerData();
        }
        this.arrayGatherTreasureCategory = new CGameData.REWARD_CATEGORY[NUM_GATHER_TREASURE];
        this.arrayGatherTreasureValue = new int[NUM_GATHER_TREASURE];
        this.arrayGatherTreasureItem = new CContainerData[NUM_GATHER_TREASURE];
        for (int i = 0; i < this.arrayGatherTreasureItem.Length; i++)
        {
            this.arrayGatherTreasureItem[i] = new CContainerData();
        }
        this.arrayGatherItem = new CContainerData[NUM_GATHER_ITEM];
        for (int i = 0; i < this.arrayGatherItem.Length; i++)
        {
            this.arrayGatherItem[i] = new CContainerData();
        }
        this.arrayMonsterItem = new CContainerData[NUM_MONSTER_ITEM];
        for (int i = 0; i < this.arrayMonsterItem.Length; i++)
        {
            this.arrayMonsterItem[i] = new CContainerData();
        }

        this.Initialize();
    }

    /// <summary>
    /// Resets only the counts, money and points, plus the sub-quest counts through Array.Clear. The
    /// containers and the category and value arrays keep their contents and instances.
    /// </summary>
    public void Initialize()
    {
        this.money = 0;
        this.numQuestRewardItem = 0;
        System.Array.Clear(this.arrayNumSubQuestRewardItem, 0, this.arrayNumSubQuestRewardItem.Length);
        this.numGatherHiddenTreasure = 0;
        this.numGatherHiddenTreasureItem = 0;
        this.numGatherHiddenTreasureQP = 0;
        this.numGatherTreasure = 0;
        this.numGatherTreasureItem = 0;
        this.numGatherItem = 0;
        this.numGatherQP = 0;
        this.numGatherTreasureQP = 0;
        this.numMonsterItem = 0;
        this.huntPoint = 0;
        this.survivalPoint = 0;
        this.damagePoint = 0;
        this.defeatQPPoint = 0;
        this.turnQPPoint = 0;
        this.gatherQPPoint = 0;
        this.treasureQPPoint = 0;
        this.hightresureQPPoint = 0;
    }
}
