/*
 * Identifiers for background music tracks, numbered 0 to 22 in declaration order, with NUM equal
 * to 23.
 */
using System.Runtime.CompilerServices;

public enum BGM_ID
{
	TITLE,
	KOBO,
	KOBO_TOTORI,
	KOBO_MERURU,
	WORLD_MAP,
	QUEST00,
	QUEST01,
	QUEST02,
	QUEST03,
	QUEST_TOTORI,
	QUEST_MERURU,
	QUEST_BOSS00,
	QUEST_BOSS01,
	QUEST_BOSS_TOTORI,
	QUEST_BOSS_MERURU,
	QUEST_SUC_A,
	QUEST_SUC_B,
	QUEST_FAIL,
	EVENT_NORMAL,
	EVENT_HAPPY,
	EVENT_LONELY,
	EVENT_TROUBLE,
	GACHA,
	NUM
}
