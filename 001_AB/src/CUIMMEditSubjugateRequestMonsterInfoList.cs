/*
 * Shows the monsters that can appear in the active area's quests as a vertical list. Create reads
 * the active area ID and gets a sorted, duplicate-free monster ID list from GetMonsterIDList. It
 * builds one row per monster with name, points and model texture, and pads with blank rows up to
 * four. GetMonsterIDList is static and reads only the fixed quest, fauna and monster tables.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

//どの画面からでも共通で呼び出せる場合はCUIManager.UI_PARTS_IDを使えばよいが
//演出の都合等により一時しのぎとして各画面で固有クラスを使用する場合は
//そのIDを以下のenumに格納する

public class CUIMMEditSubjugateRequestMonsterInfoList : CUIListRootV_Panel
{
	//リストの描画位置
	const int LIST_Y = -75;
	//リストのメイン位置
	const int MAIN_Y = -55;

	public enum COMMAND
	{
		RETURN = -1,
    }
	/// <summary>
	/// Indexes into uiPartsList; InitSub moves MAIN to MAIN_Y.
	/// </summary>
	private enum PARTS
	{
		LIST = 0,
		MAIN
	}
	
	public CUIMMEditSubjugateRequestMonsterInfoList() : base()
	{

    }

    public override void OnClick(int userId)
    {
    }
	
	public override void InitSub()
	{
		base.InitSub();
		uiPartsList[(int)PARTS.MAIN].transform.SetLocalPosY(MAIN_Y);
	}
	
	//採用するアニメーションに応じて以下のExecuteを書き換える
	public override void ExecuteAnimIn()
	{
		base.ExecuteAnimIn();
	}

	public override void ExecuteAnimOut()
	{
		base.ExecuteAnimOut();
	}

    public class Description
    { 
        public Description()
        {
        }
    }

    public void Create(Description description)
    {
        int areaID = CGameData.GetActiveAreaID();

        List<int>   monster_list    = GetMonsterIDList(areaID);
        GameObject  c_lane          = CSingleton<CPrefabManager>.Instance.GetPrefab("UI/MainMenu/Edit/MonsterInfoListItem") as GameObject;
        List<GameObject> list       = new List<GameObject>();

        // 常に4件以上確保する
        for (int i = 0; i < monster_list.Count || i < 4; ++i)
        {
            GameObject lane = CSingleton<CInstanceManager>.Instance.Instantiate(c_lane) as GameObject;

            if (i < monster_list.Count)
            {
                CFixedMonsterData data = CGameData.GetFixedMonsterData(monster_list[i]);
                // The name is wrapped in an inline color tag. The point label appends pt to the
                // monster's general parameter.
                lane.transform.FindChild("LblSubjugateName").GetComponent<UILabel>().text = "[ff4747]" + data.name + "[-]を討伐";
                lane.transform.FindChild("LblSubjugatePoint").GetComponent<UILabel>().text = data.GetGeneralParameter() + "pt";
                CSingleton<CUIMonsterStlManager>.Instance.SetupTexture(
                    lane.transform.FindChild("stlSubjugate").GetComponent<UITexture>(), data.modelID);
            }
            else // データが足りない分は空欄処理
            {
                // Blank rows keep the row itself but hide the name, points and texture.
                lane.transform.FindChild("LblSubjugateName").gameObject.SetActive(false);
                lane.transform.FindChild("LblSubjugatePoint").gameObject.SetActive(false);
                lane.transform.FindChild("stlSubjugate").gameObject.SetActive(false);
            }
            list.Add(lane);
        }

        // A single-column list with no padding at y LIST_Y, with the scrollbar's margin, depth and
        // base adjusted.
        CUIListRootV_Panel.Description description_list = new CUIListRootV_Panel.Description(list).Position(0, LIST_Y).Size(1080, 1083).ItemPadding(0.0f, 0.0f).MaxPerLine(1)
            .ScrollBarXMargin(0).ScrollbarAdjustDepthWidget(5).SetScrollbarWhiteBase();
        this.Create(description_list);

        this.SelfClassSetupAnimationIn(typeof(CUIMMEditSubjugateRequestMonsterInfoList));
    }

    /// <summary>
    /// 特定のエリアのクエストに登場するモンスターのIDリストを返す関数。
    /// </summary>
    public static List<int> GetMonsterIDList(int areaID)
    {
        List<int> r = new List<int>();

        // Quest IDs are scanned from 1, so quest 0 is never included. Null quests and quests in
        // other areas are skipped.
        for(int loop = 1, loopMax = CGameData.GetFixedQuestDataNum();loop < loopMax;++loop)
        {
            CFixedQuestData questData = CGameData.GetFixedQuestData(loop);
            if (questData == null)continue;
            if (questData.areaID != areaID) continue;

            // Exactly the first five initial-monster slots are read, so arrayInitialMonster must
            // hold at least five entries. Invalid IDs are skipped without an assertion.
            for (int loopMonster = 0; loopMonster < 5; ++loopMonster)
            {
                int monsterID = questData.arrayInitialMonster[loopMonster].id;

                if (!CGameData.IsMonsterIDValid(monsterID))
                {
                    continue;
                }
                if (!r.Contains(monsterID))
                {
                    r.Add(monsterID);
                }
            }

            if (CGameData.IsFaunaIDValid(questData.monsterFaunaID))
            {
                CFixedFaunaData faunaData = CGameData.GetFixedFaunaData(questData.monsterFaunaID);

                // The return value of Global.Assert guards the loop, so a missing fauna record is
                // reported and then skipped.
                if (Global.Assert(faunaData != null))
                {
                    for (int loopMonster = 0; loopMonster < faunaData.arrayProbability.Length; ++loopMonster)
                    {
                        // Only fauna entries with a positive probability count. arrayMonsterID is
                        // indexed alongside arrayProbability, so it must be at least as long.
                        if (faunaData.arrayProbability[loopMonster] <= 0) continue;

                        int monsterID = faunaData.arrayMonsterID[loopMonster];
                        if (!CGameData.IsMonsterIDValid(monsterID))
                        {
                            Global.Assert(false);
                            continue;
                        }
                        if (!r.Contains(monsterID))
                        {
                            r.Add(monsterID);
                        }
                    }
                }

            }

            if (CGameData.IsFaunaIDValid(questData.additionalMonsterFaunaID))
            {
                CFixedFaunaData faunaData = CGameData.GetFixedFaunaData(questData.additionalMonsterFaunaID);

                if (Global.Assert(faunaData != null))
                {
                    for (int loopMonster = 0; loopMonster < faunaData.arrayProbability.Length; ++loopMonster)
                    {
                        // For REQUEST2 quests, zero-probability entries are kept and invalid IDs
                        // are skipped without asserting. Other quests follow the same rules as the
                        // main fauna.
                        if (faunaData.arrayProbability[loopMonster] <= 0 && questData.condition != CFixedQuestData.CLEAR_CONDITION.REQUEST2) continue;

                        int monsterID = faunaData.arrayMonsterID[loopMonster];
                        if (!CGameData.IsMonsterIDValid(monsterID))
                        {
                            if (questData.condition != CFixedQuestData.CLEAR_CONDITION.REQUEST2)
                            {
                                Global.Assert(false);
                            }
                            continue;
                        }
                        if (!r.Contains(monsterID))
                        {
                            r.Add(monsterID);
                        }
                    }
                }

            }
        }

        // Sorts in ascending ID order. The Contains checks above keep each ID once, so IDs met as
        // 12, 5, 12 end as 5, 12.
        r.Sort((a, b) => { return a - b; });

        return r;
    }
}
