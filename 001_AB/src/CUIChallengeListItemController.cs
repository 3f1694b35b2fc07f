/*
 * Fills one row of a challenge list with a challenge's text, its reward and its progress, and adds
 * an accept button to the row. Awake runs first: it looks up the row's child widgets by name and
 * creates the accept button. Setup(challengeID) runs after that. It reads the challenge's stored
 * and fixed data, picks one reward layout by reward category, and then shows either the progress
 * counter and bar, the accept button, or the achieved stamp, based on the challenge state.
 * OnFinishedAchievedAnim only plays a sound effect.
 */
using UnityEngine;

public class CUIChallengeListItemController : MonoBehaviour 
{
//--- Override Function ---
	void Awake()
	{
		// Each child is found by its exact name under this row's transform. If a child is renamed
		// or missing in the prefab, FindChild returns null and the chained GetComponent or
		// gameObject access throws, so Awake stops partway.
		lblLblExp					= transform.FindChild("LblExp")					.GetComponent<UILabel>();

		lblLblRewardExp				= transform.FindChild("LblRewardExp")			.GetComponent<UILabel>();
		lblLblRewardNumExp			= transform.FindChild("LblRewardNumExp")		.GetComponent<UILabel>();
		goSprRewardNumIcon			= transform.FindChild("SprRewardNumIcon")		.gameObject;

		// The now and max count labels sit under the AchieveNum object, so that whole group can be
		// shown or hidden with one SetActive call in Setup.
		goAchieveNum				= transform.FindChild("AchieveNum")				.gameObject;
		lblLblAchieveNum			= goAchieveNum.transform.FindChild("LblAchieveNum")	.GetComponent<UILabel>();
		lblLblAchieveMax			= goAchieveNum.transform.FindChild("LblAchieveMax")	.GetComponent<UILabel>();
		sprSprAchieveBar			= transform.FindChild("SprAchieveBar")			.GetComponent<UISprite>();
		goSprAchieved				= transform.FindChild("SprAchieved")			.gameObject;

		goSprRewardBase				= transform.FindChild("SprRewardBase")			.gameObject;
		sprSprRewardBase			= goSprRewardBase						.GetComponent<UISprite>();

		goSprItemRank				= transform.FindChild("SprItemRank")			.gameObject;
		sprSprItemRank				= goSprItemRank							.GetComponent<UISprite>();

		goSprReward					= transform.FindChild("SprReward")				.gameObject;
		sprSprReward				= goSprReward							.GetComponent<UISprite>();
		goStlRewardItem				= transform.FindChild("StlRewardItem")			.gameObject;
		texStlRewardItem			= goStlRewardItem						.GetComponent<UITexture>();

		goSprEffect					= transform.FindChild("SprEffect")				.gameObject;
		goSprEffectB				= transform.FindChild("SprEffectB")				.gameObject;

		//アチーブボタン
		UIAtlas atlasMenu = CSingleton<CUIAtlasManager>.Instance.GetAtlas( "UI/Atlas/MainMenu/atlasMMEdit" );
		Object prefabButton = CSingleton<CPrefabManager>.Instance.GetPrefab("UI/MainMenu/MenuButton");
		// The accept button is a separate MenuButton prefab instance made for each row and
		// parented to it. It is placed at local (373, -70) with a size of 220x96 and the
		// atlasMMEdit base sprite. Setup relies on goAccept and ctrlMenuBtnAccept being set here,
		// so Awake must run before any Setup call.
		goAccept = CSingleton< CInstanceManager >.Instance.Instantiate( prefabButton ) as GameObject;
		ctrlMenuBtnAccept = goAccept.GetComponent< CUIMenuButtonController >();
		ctrlMenuBtnAccept.SetParent( gameObject );
		ctrlMenuBtnAccept.SetPosition( 373.0f, -70.0f );
		ctrlMenuBtnAccept.SetSize( 220.0f, 96.0f );
		ctrlMenuBtnAccept.SetActiveBaseSprite( true );
		ctrlMenuBtnAccept.SetBaseSprite( atlasMenu, "10_btn_achieve_0", UISprite.Type.Simple );
		ctrlMenuBtnAccept.SetBatchNum(0);
		ctrlMenuBtnAccept.AdjustDepthWidget (1);
	}
//--- Original Function ---
	public void Setup ( int challengeID )
	{
		// Both lookups use the same challengeID: chData gives the current state and fxChData gives
		// the explanation and reward definition. Each reward branch below sets its own mix of the
		// shared widgets, so a reused row looks the same whatever category it showed before.
		CChallengeData			chData		= CGameData.GetChallengeData( challengeID );
		CFixedChallengeData		fxChData	= CGameData.GetFixedChallengeData( challengeID );

		lblLblExp.text	= fxChData.explanation;
		// An item reward goes through two lookups: the challenge's rewardID picks a reward record,
		// and that record's regularItemID picks the item data that gives the name, rank, still
		// image and effect flags.
		if( fxChData.rewardCategory == CFixedChallengeData.REWARD_CATEGORY.ITEM )
		{
			CFixedRewardData	fxRewData	= CGameData.GetFixedRewardData( fxChData.rewardID );
			int					fxItemID	= fxRewData.regularItemID;
			CFixedItemData		fxItemData	= CGameData.GetFixedItemData( fxItemID );

			// If no item data is found, the method asserts and returns at once. The state section
			// and the accept button's ID tag below are then skipped, and the row keeps whatever it
			// showed before.
			if( fxItemData == null )
			{
				Global.Assert( false );
				return;
			}

			lblLblRewardExp.text			= fxItemData.name;
			goSprItemRank.SetActive(true);
			goStlRewardItem.SetActive(true);
			goSprReward.SetActive(false);

			goSprRewardBase.SetActive(true);
			sprSprRewardBase.spriteName = "10_base_item";
			// The rank is padded to two digits with the "00" format, so rank 3 gives the sprite
			// name "90_mrk_rank_item_03".
			sprSprItemRank.spriteName	= "90_mrk_rank_item_" + fxItemData.rank.ToString( "00" );
			CSingleton< CUIItemStlManager >.Instance.SetupTexture( texStlRewardItem, fxItemData.stillID );

			lblLblRewardNumExp.text = string.Empty;
			goSprRewardNumIcon.SetActive( false );

			// The first effect follows the item's extraFlag. The second effect is shown only when
			// CGameData reports the item ID as derived. Both can be on at once.
			goSprEffect	.SetActive( fxItemData.extraFlag );
			goSprEffectB.SetActive( CGameData.IsDerivedItem( fxItemID ) );
		}
		else if( fxChData.rewardCategory == CFixedChallengeData.REWARD_CATEGORY.MONEY )
		{
			// Count-based rewards show the amount next to a small currency icon. For example,
			// rewardValue 500 gives "x500", and the big reward sprite on the right names the
			// currency.
			lblLblRewardNumExp.text = "x" + fxChData.rewardValue;
			goSprRewardNumIcon.SetActive( true );
			goSprRewardNumIcon.GetComponent<UISprite>().spriteName	= "90_icon_money_s";

			lblLblRewardExp.text	= string.Empty;
			goSprItemRank.SetActive(false);
			goStlRewardItem.SetActive(false);

			goSprReward.SetActive(true);
			goSprRewardBase.SetActive(false);
			// The reward base is hidden here, but its sprite name is still switched to the plain
			// variant. The ITEM branch sets it back to "10_base_item" when it is used.
			sprSprRewardBase.spriteName	= "10_base_item_muji";
			sprSprReward.spriteName		= "10_icon_reward_money";

			goSprEffect	.SetActive( false );
			goSprEffectB.SetActive( false );
		}
		else if( fxChData.rewardCategory == CFixedChallengeData.REWARD_CATEGORY.GEM )
		{
			lblLblRewardNumExp.text = "x" + fxChData.rewardValue;
			goSprRewardNumIcon.SetActive( true );
			goSprRewardNumIcon.GetComponent<UISprite>().spriteName	= "90_icon_diamond_s";

			lblLblRewardExp.text	= string.Empty;
			goSprItemRank.SetActive(false);
			goStlRewardItem.SetActive(false);

			goSprReward.SetActive(true);
			goSprRewardBase.SetActive(false);
			sprSprRewardBase.spriteName	= "10_base_item_muji";
			sprSprReward.spriteName		= "10_icon_reward_diamond";

			goSprEffect	.SetActive( false );
			goSprEffectB.SetActive( false );
		}
		else if( fxChData.rewardCategory == CFixedChallengeData.REWARD_CATEGORY.GP )
		{
			lblLblRewardNumExp.text = "x" + fxChData.rewardValue;
			goSprRewardNumIcon.SetActive( true );
			goSprRewardNumIcon.GetComponent<UISprite>().spriteName	= "90_icon_gp_s";

			lblLblRewardExp.text	= string.Empty;
			goSprItemRank.SetActive(false);
			goStlRewardItem.SetActive(false);

			goSprReward.SetActive(true);
			goSprRewardBase.SetActive(false);
			sprSprRewardBase.spriteName	= "10_base_item_muji";
			sprSprReward.spriteName		= "10_icon_reward_gp";
					
			goSprEffect	.SetActive( false );
			goSprEffectB.SetActive( false );
		}
		else if( fxChData.rewardCategory == CFixedChallengeData.REWARD_CATEGORY.FACILITY )
		{
			// For a facility reward, rewardID is read as a facility ID instead of a reward record
			// ID. A missing facility asserts and returns early in the same way as the item case.
			CFixedFacilityData	fxFaData	= CGameData.GetFixedFacilityData( fxChData.rewardID );
			
			if( fxFaData == null )
			{
				Global.Assert( false );
				return;
			}

			// The facility name is passed to the message manager before either message is fetched,
			// so it is in place when the message text is built. A rewardValue of 1 picks the
			// building-set message, and 2 or more picks the level-up message.
			CMessageManager.SetString( fxFaData.name );
			if( fxChData.rewardValue == 1 )
			{
				lblLblRewardExp.text = CMessageManager.GetMessage(MSG_ID.MENU_DEVELOP_CHALLENGE_BUILDINGSET, FONT_COLOR.NONE );
			}
			else if( fxChData.rewardValue >= 2 )
			{
				lblLblRewardExp.text = CMessageManager.GetMessage(MSG_ID.MENU_DEVELOP_CHALLENGE_BUILDINGLVUP, FONT_COLOR.NONE );
			}

			goSprItemRank.SetActive(false);
			goStlRewardItem.SetActive(false);

			goSprReward.SetActive(true);
			goSprRewardBase.SetActive(false);
			sprSprRewardBase.spriteName	= "10_base_item_muji";
			sprSprReward.spriteName		= "10_icon_reward_kaitaku";

			lblLblRewardNumExp.text = string.Empty;
			goSprRewardNumIcon.SetActive( false );

			goSprEffect	.SetActive( false );
			goSprEffectB.SetActive( false );
		}
		else if( fxChData.rewardCategory == CFixedChallengeData.REWARD_CATEGORY.QUEST )
		{
			// The quest, recipe book and character level rewards differ only in their message. All
			// three use the same "10_icon_reward_quest" sprite and show no count.
			lblLblRewardExp.text = CMessageManager.GetMessage(MSG_ID.MENU_DEVELOP_CHALLENGE_CHARQUEST, FONT_COLOR.NONE );

			goSprItemRank.SetActive(false);
			goStlRewardItem.SetActive(false);

			goSprReward.SetActive(true);
			goSprRewardBase.SetActive(false);
			sprSprRewardBase.spriteName	= "10_base_item_muji";
			sprSprReward.spriteName		= "10_icon_reward_quest";

			lblLblRewardNumExp.text = string.Empty;
			goSprRewardNumIcon.SetActive( false );

			goSprEffect	.SetActive( false );
			goSprEffectB.SetActive( false );
		}
		else if( fxChData.rewardCategory == CFixedChallengeData.REWARD_CATEGORY.RECIPE_BOOK )
		{
			lblLblRewardExp.text = CMessageManager.GetMessage(MSG_ID.MENU_DEVELOP_CHALLENGE_RECIPEBOOK, FONT_COLOR.NONE );

			goSprItemRank.SetActive(false);
			goStlRewardItem.SetActive(false);
			
			goSprReward.SetActive(true);
			goSprRewardBase.SetActive(false);
			sprSprRewardBase.spriteName	= "10_base_item_muji";
			sprSprReward.spriteName		= "10_icon_reward_quest";
			
			lblLblRewardNumExp.text = string.Empty;
			goSprRewardNumIcon.SetActive( false );
			
			goSprEffect	.SetActive( false );
			goSprEffectB.SetActive( false );
		}
		else if( fxChData.rewardCategory == CFixedChallengeData.REWARD_CATEGORY.CHARACTER_LEVEL )
		{
			lblLblRewardExp.text = CMessageManager.GetMessage(MSG_ID.MENU_DEVELOP_CHALLENGE_CHARUP, FONT_COLOR.NONE );

			goSprItemRank.SetActive(false);
			goStlRewardItem.SetActive(false);
			
			goSprReward.SetActive(true);
			goSprRewardBase.SetActive(false);
			sprSprRewardBase.spriteName	= "10_base_item_muji";
			sprSprReward.spriteName		= "10_icon_reward_quest";
			
			lblLblRewardNumExp.text = string.Empty;
			goSprRewardNumIcon.SetActive( false );
			
			goSprEffect	.SetActive( false );
			goSprEffectB.SetActive( false );
		}
		else if( fxChData.rewardCategory == CFixedChallengeData.REWARD_CATEGORY.GACHA_TICKET )
		{
			// Ticket rewards use the count layout like the currencies, with a small and a large
			// ticket sprite.
			lblLblRewardNumExp.text = "x" + fxChData.rewardValue;
			goSprRewardNumIcon.SetActive( true );
			goSprRewardNumIcon.GetComponent<UISprite>().spriteName	= "90_icon_tktgacha_s";

			lblLblRewardExp.text	= string.Empty;
			goSprItemRank.SetActive(false);
			goStlRewardItem.SetActive(false);

			goSprReward.SetActive(true);
			goSprRewardBase.SetActive(false);
			sprSprRewardBase.spriteName	= "10_base_item_muji";
			sprSprReward.spriteName		= "90_icon_tktgacha_l";

			goSprEffect	.SetActive( false );
			goSprEffectB.SetActive( false );
		}
		else if( fxChData.rewardCategory == CFixedChallengeData.REWARD_CATEGORY.LP_TICKET )
		{
			lblLblRewardNumExp.text = "x" + fxChData.rewardValue;
			goSprRewardNumIcon.SetActive( true );
			goSprRewardNumIcon.GetComponent<UISprite>().spriteName	= "90_icon_tktlp_s";
			
			lblLblRewardExp.text	= string.Empty;
			goSprItemRank.SetActive(false);
			goStlRewardItem.SetActive(false);
			
			goSprReward.SetActive(true);
			goSprRewardBase.SetActive(false);
			sprSprRewardBase.spriteName	= "10_base_item_muji";
			sprSprReward.spriteName		= "90_icon_tktlp_l";
			
			goSprEffect	.SetActive( false );
			goSprEffectB.SetActive( false );
		}
		else
		{
			// An unmatched category clears only the reward text. Every other reward widget keeps
			// the state it had before.
			lblLblRewardExp.text = string.Empty;
		}

		// Progress is shown only for the UNCLEARED and CLEARED states. In any other state these
		// widgets are left as they were.
		if( chData.GetState() == DefsFixEnum.E_FIX_DEFS_CHALLENGE_STATE.UNCLEARED )
		{
			goSprAchieved.SetActive(false);

			// These defaults are what the counter and bar show if CheckAchieveChallenge does not
			// write through its ref parameters.
			int		nowValue = 0;
			int		maxValue = 1;

			if( CGameData.CheckAchieveChallenge( challengeID, ref nowValue, ref maxValue ) )
			{
				goAccept.SetActive( true );
				goAchieveNum.SetActive( false );
				sprSprAchieveBar.fillAmount = 1.0f;
			}
			else
			{
				goAccept.SetActive( false );
				goAchieveNum.SetActive( true );

				lblLblAchieveNum.text = nowValue.ToString();
				lblLblAchieveMax.text = maxValue.ToString();
				// The bar fills by the ratio of progress to the goal. For example, nowValue 3 and
				// maxValue 10 show "3" and "10" and give a fillAmount of 0.3.
				sprSprAchieveBar.fillAmount = (float)nowValue / (float)maxValue;
			}
		}
		else if( chData.GetState() == DefsFixEnum.E_FIX_DEFS_CHALLENGE_STATE.CLEARED )
		{
			// A cleared challenge shows the stamp and a full bar, and hides the button and the
			// counter. Enabling the stamp's TweenScale and TweenRotation starts them, with the
			// rotation set to 0.3 seconds.
			goSprAchieved.SetActive(true);
			goAccept.SetActive( false );
			goAchieveNum.SetActive( false );
			sprSprAchieveBar.fillAmount = 1.0f;

			// アニメーション再生
			goSprAchieved	.GetComponent<TweenScale>().enabled	= true;
			goSprAchieved	.GetComponent<TweenRotation>().enabled	= true;
			goSprAchieved	.GetComponent<TweenRotation>().duration	= 0.3f;
		}
	
		// This tags the accept button with the challenge list's parts ID and this row's
		// challengeID, so each row's button carries its own challenge.
		ctrlMenuBtnAccept.SetPartsUserId( CUIManager.UI_PARTS_ID.MM_EDIT_CHALLENGE_LIST , challengeID );
	}

	// 獲得アニメーション終了時に呼ばれる
	public void	OnFinishedAchievedAnim()
	{
		// This plays the popup sound effect and changes nothing on the row.
		CSoundManager.Instance.PlaySE(SE_ID.EPISODE_POPUP01);
	}

	/// <summary>
	/// These are the cached child widgets set in Awake. Where both a GameObject and a component are
	/// kept for one child, the GameObject is used for SetActive and the component for sprite,
	/// texture or text changes.
	/// </summary>
	UILabel			lblLblExp;

	UILabel			lblLblRewardExp;
	UILabel			lblLblRewardNumExp;
	GameObject		goSprRewardNumIcon;

	GameObject		goAchieveNum;
	UILabel			lblLblAchieveNum;
	UILabel			lblLblAchieveMax;
	UISprite		sprSprAchieveBar;
	GameObject		goSprAchieved;

	GameObject		goSprRewardBase;
	UISprite		sprSprRewardBase;

	GameObject		goSprItemRank;
	UISprite		sprSprItemRank;

	GameObject		goSprReward;
	UISprite		sprSprReward;
	GameObject		goStlRewardItem;
	UITexture		texStlRewardItem;

	GameObject		goSprEffect;
	GameObject		goSprEffectB;

	//アチーブボタン
	GameObject				goAccept = null;
	/// <summary>
	/// The controller of the accept button instance held in goAccept. It is used for the layout in
	/// Awake and for the ID tag in Setup.
	/// </summary>
	CUIMenuButtonController	ctrlMenuBtnAccept = null;
}
