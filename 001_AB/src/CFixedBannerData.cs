/*
 * Holds one fixed banner record: a link category, a packed link number, start and end time strings
 * and a day limit. The link number carries two values in one int, a 16-bit link value and a hide
 * flag.
 */
using System;

[Serializable]
public class CFixedBannerData
{
	public enum LINK_CATEGORY
	{
		SYSTEM = 0,
		GACHA,
		AREA,
		SHOP,
		GUERRILLA_QUEST,
		LIMITED_SHOP,
		EXCHANGE,
		GENERAL_STORE,
		WORLD,
		MIX,
		TOWN,
		EVENT_REQUEST,
		HUNT_REQUEST,
		URL,
		PAMELA_STORE,
		EXCHANGE_QP,
		NUM,
		SYSTEM_MENU = SYSTEM,
	}
	public const int DAY_LIMIT_NONE = 255;
	public CFixedBannerData.LINK_CATEGORY linkCategory;
	public int linkNo;
	public string startTime;
	public string endTime;
	public int dayLimit;
	public int LinkNo
	{
		get
		{
			// The low 16 bits are the link value and bit 16 is read by MainSceneHideFlag, so
			// linkNo 65539 gives LinkNo 3 with the flag set.
			return this.linkNo & 65535;
		}
	}
	public bool MainSceneHideFlag
	{
		get
		{
			return (this.linkNo & 65536) > 0;
		}
	}
	public static bool IsLinkCategoryValid(CFixedBannerData.LINK_CATEGORY value)
	{
		return value >= CFixedBannerData.LINK_CATEGORY.SYSTEM && value < CFixedBannerData.LINK_CATEGORY.NUM;
	}
}
