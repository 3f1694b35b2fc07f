/*
 * Friend equipment information screen. InitSub finds the Equipment panel and has
 * CFreiendEquipInfoData cache its widgets. Create then resolves the friend, rebuilds a
 * CContainerData for one equipped item from that friend's arrays, fills the panel, and sets up the
 * header and the hidden property-help panel. OnClick handles taps routed here by user ID, opening
 * or closing the skill-card overlay, the dress-up overlay and the help panel. All three share the
 * global screen mask, and while the mask is active none of them can be opened.
 */
using UnityEngine;

public class CUIMMFriendEquipInfo : CUIParts
{
	/// <summary>
	/// Parameters for Create, set through the constructor and the chained setters.
	/// </summary>
	public class Description
	{
		public int					friendID;
		public CPartyData.MEMBER	memberID = CPartyData.MEMBER.NUM;
		public int					equipID = 4;
		/// <summary>
		/// NUM means no return target; the header gets a return button only after EnableReturn sets
		/// another ID.
		/// </summary>
		public CUIManager.UI_PARTS_ID	returnPartsId	= CUIManager.UI_PARTS_ID.NUM;
		public int						returnUserId	= -1;
		public float					headerBasePosY;

		public Description(int friendID, CPartyData.MEMBER memberID, CCharacterData.EQUIPMENT equipID)
		{
			this.friendID	= friendID;
			this.memberID	= memberID;
			this.equipID	= (int)equipID;
		}

		public Description EnableReturn(CUIManager.UI_PARTS_ID partsId, int userId)
		{
			returnPartsId	= partsId;
			returnUserId	= userId;
			return this;
		}
		public Description SetHeaderBasePosY(float y)
		{
			headerBasePosY = y;
			return this;
		}
	}

	/// <summary>
	/// User IDs sent by the click components; each open command has its close command one above it.
	/// </summary>
	public enum COMMAND
	{
		SKILL_CARD			= 1,
		RETURN_SKILL_CARD,
		DRESS_UP			= 4,
		RETURN_DRESS_UP,
		HELP_PROPERTY		= 10,
		RETURN_HELP_PROPERTY,
	}

	/// <summary>
	/// Indexes into uiPartsList.
	/// </summary>
	enum PARTS
	{
		EQUIPMENT_INFORMATION,
		MAIN_HEADER,
		HELP_PROPERTY,
	}

	GameObject					goEquipment;
	CFreiendEquipInfoData		equipInfoData = new CFreiendEquipInfoData();
	CFriendData					targetFriendData;
	CContainerData				targetContainerData;
	CFixedItemData				targetFixItemData;
	CUISkillCardInformation		skillCardInfo;
	CUIDressUpInformation		dressUpInfo;

	public CUIMMFriendEquipInfo()
	{
	}

	public override void OnClick(int userID)
	{
		Debug.Log("OnClick" + userID);

		if (userID == (int)COMMAND.RETURN_SKILL_CARD)
		{
			if (skillCardInfo != null)
			{
				// The mask is cleared in the destroy callback, set before DestroyUIParts, so it
				// turns off once the overlay is gone. Clearing the reference lets SKILL_CARD open
				// a new overlay.
				skillCardInfo.callbackDestroyFunc	= delegate
				{
					CUIScreenMask.SetActive(false);
				};
				skillCardInfo.DestroyUIParts();
				skillCardInfo	= null;
				CSoundManager.Instance.PlaySE(SE_ID.CANCEL01);
			}
		}
		else if (userID == (int)COMMAND.SKILL_CARD)
		{
			// Ignored while any overlay holds the mask.
			if (CUIScreenMask.IsActive())
			{
				return;
			}

			if (skillCardInfo == null)
			{
				OpenSkillCardInfo();
			}
		}
		else if (userID == (int)COMMAND.RETURN_DRESS_UP)
		{
			if (dressUpInfo != null)
			{
				dressUpInfo.callbackDestroyFunc	= delegate
				{
					CUIScreenMask.SetActive(false);
				};
				dressUpInfo.DestroyUIParts();
				dressUpInfo	= null;
				CSoundManager.Instance.PlaySE(SE_ID.CANCEL01);
			}
		}
		else if (userID == (int)COMMAND.DRESS_UP)
		{
			if (CUIScreenMask.IsActive())
			{
				return;
			}

			if (dressUpInfo == null)
			{
				OpenDressUpInfo();
			}
		}
		else if (userID == (int)COMMAND.HELP_PROPERTY)
		{
			if (CUIScreenMask.IsActive())
			{
				return;
			}

			// Fills rows font_table_0 to font_table_4 from the five property IDs in slot order; an
			// invalid ID shows the "none" label with an empty explanation.
			uiPartsList[ (int)PARTS.HELP_PROPERTY ].SetActive(true);
			for (int i = 0; i < 5; ++i)
			{
				GameObject goItem	= uiPartsList[ (int)PARTS.HELP_PROPERTY ].transform.FindChild("font_table_" + i)	.gameObject;
				UILabel lblName		= goItem										.transform.FindChild("Name")		.GetComponent<UILabel>();
				UILabel lblExplain	= goItem										.transform.FindChild("Comment")		.GetComponent<UILabel>();
				int nPropertyID	= targetContainerData.GetProperty()[i];
				if (CGameData.IsPropertyIDValid(nPropertyID))
				{
					CFixedPropertyData property	= CGameData.GetFixedPropertyData(nPropertyID);
					// A valid ID with no data asserts and closes the panel before the mask is
					// turned on.
					if (property == null)
					{
						Global.Assert(false);
						uiPartsList[ (int)PARTS.HELP_PROPERTY ].SetActive(false);
						return;
					}
					lblName.text	= property.name;
					FontColor.SetUILabel(lblName, FontColor.NormalWhite);

					string str	= property.explanation;
					// The explanation goes through CMessageManager.ReplaceColor before it is
					// displayed.
					CMessageManager.ReplaceColor(ref str);
					lblExplain.text	= str;
					FontColor.SetUILabel(lblExplain, FontColor.Normal);
				}
				else
				{
					lblName.text	= "なし";
					FontColor.SetUILabel(lblName, FontColor.NormalWhite);
					lblExplain.text	= string.Empty;
				}
			}

			CUIScreenMask.SetActive(true);
			CUIScreenMask.SetColorColorMask(new Color(0, 0, 0, 0.5f));
			// Depth 139 is one below the 140 passed for the help panel in Create.
			CUIScreenMask.SetDepth(139);
		}
		else if (userID == (int)COMMAND.RETURN_HELP_PROPERTY)
		{
			uiPartsList[ (int)PARTS.HELP_PROPERTY ].SetActive(false);
			CUIScreenMask.SetActive(false);
		}
	}

	public override void InitSub()
	{
		// Runs before Create: the panel stays hidden until Create fills it, and the widget cache
		// must exist before any Setup call.
		goEquipment	= uiParts.transform.FindChild("Equipment").gameObject;
		goEquipment.SetActive(false);
		equipInfoData.Init( goEquipment.transform );
	}
	/// <summary>
	/// Closes any open overlay with the same mask-clearing callback as the return commands, but
	/// plays no cancel sound.
	/// </summary>
	protected override void DestroySub()
	{
		base.DestroySub();

		if (skillCardInfo != null)
		{
			skillCardInfo.callbackDestroyFunc	= delegate
			{
				CUIScreenMask.SetActive(false);
			};
			skillCardInfo.DestroyUIParts();
			skillCardInfo	= null;
		}

		if (dressUpInfo != null)
		{
			dressUpInfo.callbackDestroyFunc	= delegate
			{
				CUIScreenMask.SetActive(false);
			};
			dressUpInfo.DestroyUIParts();
			dressUpInfo	= null;
		}
	}

	public override void ExecuteAnimIn()
	{
		//グループに登録されているパーツに対してアニメーションを行わせる
		SetAnimationOpenClose(true, new GameObject[] { uiParts });
	}
	public override void ExecuteAnimOut()
	{
		//ヘッダーと背景は個別にアニメーション
		uiPartsList[ (int)PARTS.MAIN_HEADER ].GetComponent<CUIMainHeader>().ExecuteAnimOut();

		//グループに登録されているパーツに対してアニメーションを行わせる
		SetAnimationOpenClose(false, new GameObject[] { uiParts });
	}
	/// <summary>
	/// Only the help sprite's collider follows the touch state.
	/// </summary>
	public override bool enableTouch
	{
		set
		{
			goEquipment	. transform.
				FindChild("SprHelp")	. GetComponent<BoxCollider>().
				enabled	= value;
		}
	}
	public virtual void Create( Description description )
	{
		// friendID 10000 selects the player's own data through GetMyselfFriendData instead of
		// looking up a friend.
		if (description.friendID == 10000)
		{
			targetFriendData	= CGameData.GetMyselfFriendData();
		}
		else
		{
			targetFriendData	= CGameData.GetFriendData(description.friendID);
		}
		// Unknown friend: logs, asserts and leaves the screen unfilled.
		if (targetFriendData == null)
		{
			Debug.Log("friendID = " + description.friendID);
			Global.Assert(false);
			return;
		}

		// All per-member arrays are indexed by equipID; the property table has one row per
		// equipment slot, with five columns.
		ushort[]	itemIDs			= targetFriendData.GetItemID		(description.memberID);
		byte[]		itemLevels		= targetFriendData.GetItemLevel		(description.memberID);
		uint[]		itemExps		= targetFriendData.GetItemExp		(description.memberID);
		byte[]		itemRanks		= targetFriendData.GetLimitBreak	(description.memberID);
		ushort[,]	properties		= targetFriendData.GetItemProperty	(description.memberID);
		byte		costumeID		= (description.equipID  == 1 ? targetFriendData.GetCostumeID(description.memberID) : (byte)0);	// DressUp.
		ushort		itemID			= itemIDs[description.equipID];
		ushort[]	propertyIDs		= new ushort[]
		{
			properties[description.equipID, 0],
			properties[description.equipID, 1],
			properties[description.equipID, 2],
			properties[description.equipID, 3],
			properties[description.equipID, 4],
		};
		// An invalid item ID stops here, before any container data is built.
		if (CGameData.IsItemIDValid(itemID))
		{
			// Good.
		}
		else
		{
			Debug.Log("itemID = " + itemID);
			Global.Assert(false);
			return;
		}

		targetFixItemData		= CGameData.GetFixedItemData(itemID);
		targetContainerData		= new CContainerData();
		// Builds a standalone container from the friend's values so CFreiendEquipInfoData can read
		// it like any other container.
		targetContainerData.Init(ulong.MaxValue, itemID, itemLevels[description.equipID], itemExps[description.equipID], itemRanks[description.equipID], propertyIDs, 0, false, costumeID);

		goEquipment.SetActive(true);
		equipInfoData.Setup( targetContainerData, targetFixItemData );

		//デプスを深くする
		CUIUtl.AdjustDepthWidget(uiParts, 100);

		//補助プロパティデフォルトはオフ
		uiPartsList[ (int)PARTS.HELP_PROPERTY ]	. SetActive(false);
		CUIUtl.AdjustDepthWidget(uiPartsList[ (int)PARTS.HELP_PROPERTY ], 140);

		//補助プロパティの戻るボタンのコールバック指定
		uiPartsList[ (int)PARTS.HELP_PROPERTY ].
			transform.FindChild("ButtonOK").gameObject.
			GetComponent<CUIOnClick>().uiPartsId	= CUIManager.UI_PARTS_ID.MM_FRIEND_EQUIP_INFO;
		uiPartsList[ (int)PARTS.HELP_PROPERTY ].
			transform.FindChild("ButtonOK").gameObject.
			GetComponent<CUIOnClick>().userId		= (int)COMMAND.RETURN_HELP_PROPERTY;

		//フレンド画面へのアニメーションを再生
		{
			// The header is placed at headerBasePosY and the caption is offset by 496 -
			// headerBasePosY; for example, a base of 300 gives +196.
			CUIMainHeader.Description mainHeaderDescription	= new CUIMainHeader.Description("06_caption_03")
				.SetPosition(new Vector3(0f, description.headerBasePosY, 0f))
				.AddCaptionY(496f - description.headerBasePosY);
			// Adds a return button only when EnableReturn supplied a target.
			if (description.returnPartsId != CUIManager.UI_PARTS_ID.NUM)
			{
				mainHeaderDescription.AddReturn(description.returnPartsId, description.returnUserId);
			}
			uiPartsList[ (int)PARTS.MAIN_HEADER ]	. GetComponent<CUIMainHeader>()	. Create(mainHeaderDescription);
			CUIUtl.AdjustDepthWidget(uiPartsList[ (int)PARTS.MAIN_HEADER ], 100);
		}
		
		goEquipment.SetActive(true);
		equipInfoData.Setup( targetContainerData, targetFixItemData );

		//メインコマンドの初期化
		CMainMenuManager.Instance.SetNarrationMainCommand( "" );
	}
	/// <summary>
	/// Creates the skill-card overlay for the item's skill and tells it to report back here with
	/// RETURN_SKILL_CARD. It then raises a half-transparent black mask at depth 139.
	/// </summary>
	private void OpenSkillCardInfo()
	{
		if (CUIScreenMask.IsActive())
		{
			return;
		}

		skillCardInfo	= CUIManager.Instance.CreateUIParts(CUIManager.UI_PARTS_ID.SKILL_CARD_INFORMATION) as CUISkillCardInformation;
		CUISkillCardInformation.Description	description	= new CUISkillCardInformation.Description(targetFixItemData.skill, CUIManager.UI_PARTS_ID.MM_FRIEND_EQUIP_INFO, (int)COMMAND.RETURN_SKILL_CARD);
		skillCardInfo.Create(description);
		CUIScreenMask.SetActive(true);
		CUIScreenMask.SetDepth(139);
		CUIScreenMask.SetColorColorMask(new Color(0, 0, 0, 0.5f));
	}
	/// <summary>
	/// Works like OpenSkillCardInfo, but for the container's costume ID, and reports back with
	/// RETURN_DRESS_UP.
	/// </summary>
	private void OpenDressUpInfo()
	{
		if (CUIScreenMask.IsActive())
		{
			return;
		}

		int characterCostumeID	= targetContainerData.GetCostumeID();
		dressUpInfo		= CUIManager.Instance.CreateUIParts(CUIManager.UI_PARTS_ID.DRESS_UP_INFORMATION) as CUIDressUpInformation;
		CUIDressUpInformation.Description	description	= new CUIDressUpInformation.Description(characterCostumeID, CUIManager.UI_PARTS_ID.MM_FRIEND_EQUIP_INFO, (int)COMMAND.RETURN_DRESS_UP);
		dressUpInfo.Create(description);
		CUIScreenMask.SetActive(true);
		CUIScreenMask.SetDepth(139);
		CUIScreenMask.SetColorColorMask(new Color(0, 0, 0, 0.5f));
	}
}
