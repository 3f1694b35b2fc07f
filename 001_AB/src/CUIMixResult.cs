/*
 * Shows the result panel for item crafting and for the quality-up process, choosing between the
 * Type_Mix and Type_QU children of the result info object by TYPE. Create fills in the title and
 * item details from MIX.CMix and game data, sets up the Next button and fades the panel in. For
 * quality-up, SetQUAnime then starts an experience count-up that Update advances once per frame
 * after the fade ends, finishing through SetQUFinishAnime. IsFinishAnime reports when both the
 * count-up and the panel animation are over.
 */
using System;
using UnityEngine;

/// <summary>
/// 錬成結果・錬磨結果.
/// </summary>
public class CUIMixResult : CUIParts
{
	private enum PARTS
	{
		RESULT_INFO,	//結果情報
		NEXT,			//次へボタン
	}

	/// <summary>
	/// QUALITY_UP_BASE + サーバーの成功タイプ(MIX.RESULT_TYPE)で錬磨の結果になるので、最後に置く.
	/// </summary>
	public enum TYPE
	{
		START,					//錬成開始
		COMPLETE,				//錬成完了
		QUALITY_UP_NORMAL,		//錬磨(レベル最大)
		QUALITY_UP_LIMIT_BREAK,	//錬磨(限界突破)
		QUALITY_UP_BASE,		//錬磨 + RESULT_TYPE
	}

	// CMixに届く入力
	public class LIST_INPUT
	{
		public const int NEXT = (int)MIX.USER_ID.YES;		// 次へ
	}

	public class Description
	{
		public TYPE m_Type;

		public Description( TYPE type )
		{
			m_Type = type;
		}
	}

	private TYPE	m_Type = TYPE.COMPLETE;
	private bool	m_bQUAnime = false;			// 経験値アニメ中か
	private uint	m_QUExperience = 0;			// 表示中の経験値
	private uint	m_QUAfterExperience = 0;	// 錬磨後の経験値
	private byte	m_QUAfterLevel = 0;			// 錬磨後のレベル
	private uint	m_QUAnimeStep = 1;			// 1フレームの経験値の増加量

	private static readonly string[] resultName = new string[] {
		"錬磨成功",		// RESULT_TYPE.SUCCESS
		"錬磨大成功",	// RESULT_TYPE.GREAT
		"錬磨超成功",	// RESULT_TYPE.SUPER
	};

	public GameObject GetResultInfo()
	{
		return uiPartsList[(int)PARTS.RESULT_INFO];
	}

	public override void OnClick(int userID)
	{
	}

	public override void ExecuteAnimIn()
	{
		base.ExecuteAnimIn();
	}

	public override void ExecuteAnimOut()
	{
		base.ExecuteAnimOut();
		SetAnimationFade(false, uiPartsList[(int)PARTS.RESULT_INFO]);
	}

	public override void InitSub()
	{
		base.InitSub();
	}

	/// <summary>
	/// 生成
	/// </summary>
	public void Create( Description description )
	{
		m_Type = description.m_Type;

		GameObject objInfo = uiPartsList[(int)PARTS.RESULT_INFO];
		GameObject objMix = objInfo.transform.FindChild("Type_Mix").gameObject;
		GameObject objQU = objInfo.transform.FindChild("Type_QU").gameObject;
		// START and COMPLETE show the crafting view; every quality-up type shows the Type_QU view
		// instead.
		objMix.SetActive( !IsQualityUp() );
		objQU.SetActive( IsQualityUp() );

		switch( m_Type )
		{
		case TYPE.START:
			{
				// 錬成開始：作るアイテムと作成数
				ushort itemID = (ushort)MIX.CMix.GetItemID();
				MIX.CMix.SetUILabel( objInfo, "Title", "錬成開始", FontColor.NormalWhite );
				MIX.CMix.SetItemName( objMix, itemID, FontColor.NormalWhite );
				MIX.CMix.SetItemStill_ItemID( objMix.transform.FindChild("ItemStill").gameObject, itemID );
				MIX.CMix.SetUILabelNum( objMix, "CreateNum", MIX.CMix.CreateNum, FontColor.Normal );
				MIX.CMix.SetActive( objMix, "Quality", false );
				MIX.CMix.SetActive( objMix, "Lv", false );
			}
			break;
		case TYPE.COMPLETE:
			{
				// 錬成完了：できたアイテムとその品質
				ulong containerID = MIX.CMix.ConfirmContainerID;
				CContainerData containerData = CGameData.GetContainerData( containerID );
				MIX.CMix.SetUILabel( objInfo, "Title", "錬成完了", FontColor.NormalWhite );
				MIX.CMix.SetActive( objMix, "CreateNum", false );
				if( containerData == null )
				{
					Global.Assert( false, "作成したアイテムがありません ContainerID:" + containerID );
					// Leaving the switch here skips the item details, but the Next button setup
					// and fade-in below still run.
					break;
				}
				MIX.CMix.SetItemName( objMix, containerData.GetItemID(), FontColor.NormalWhite );
				MIX.CMix.SetItemStill( objMix.transform.FindChild("ItemStill").gameObject, containerID );
				// 装備品はレベル、それ以外は品質
				bool bEquip = MIX.CMix.IsEquip( containerID );
				MIX.CMix.SetActive( objMix, "Lv", bEquip );
				MIX.CMix.SetActive( objMix, "Quality", !bEquip );
				if( bEquip )
				{
					// Levels are stored from zero and shown from one, so a stored level 4 with a
					// max of 9 reads 5/10.
					MIX.CMix.SetFractionNum( objMix.transform.FindChild("Lv").gameObject, containerData.GetLevel() + 1, CGameData.GetItemMaxLevel( containerID ) + 1, FontColor.Normal, FontColor.Normal );
				}
				else
				{
					MIX.CMix.SetUILabelNum( objMix.transform.FindChild("Quality").gameObject, "Num", (int)containerData.GetLevel(), FontColor.Normal );
				}
			}
			break;
		case TYPE.QUALITY_UP_NORMAL:
			MIX.CMix.SetUILabel( objInfo, "Title", resultName[(int)MIX.RESULT_TYPE.SUCCESS], FontColor.NormalWhite );
			break;
		case TYPE.QUALITY_UP_LIMIT_BREAK:
			MIX.CMix.SetUILabel( objInfo, "Title", "限界突破", FontColor.NormalWhite );
			break;
		default:
			{
				// 錬磨：成功の種類
				int resultType = m_Type - TYPE.QUALITY_UP_BASE;
				Global.Assert( 0 <= resultType && resultType < resultName.Length, "錬磨結果が不正です " + m_Type );
				// Clamping keeps an out-of-range type from indexing past resultName once the
				// assert has reported it.
				resultType = Mathf.Clamp( resultType, 0, resultName.Length - 1 );
				MIX.CMix.SetUILabel( objInfo, "Title", resultName[resultType], FontColor.NormalWhite );
			}
			break;
		}
		if( IsQualityUp() )
		{
			MIX.CMix.SetItemName( objQU, MIX.CMix.GetQUBaseItemID(), FontColor.NormalWhite );
		}

		//次へボタン
		CUIMenuButtonController btnNext = uiPartsList[(int)PARTS.NEXT].GetComponent<CUIMenuButtonController>();
		// Parented under the result info object, so the -848 y offset set below is relative to
		// that panel.
		btnNext.SetParent( objInfo );
		btnNext.SetPartsUserId( CUIManager.UI_PARTS_ID.MIX_RESULT, LIST_INPUT.NEXT );
		btnNext.SetSize( 300.0f, 144.0f );
		btnNext.AdjustDepthWidget( 2 );
		btnNext.SetBaseSprite( "90_btn_kettei_0", UISprite.Type.Simple );
		btnNext.SetPosition( 0.0f, -848.0f );
		btnNext.SetActive( true );
		btnNext.clickSE = SE_ID.DECIDE;

		SetAnimationFade( true, objInfo );
	}

	/// <summary>
	/// 錬磨の経験値アニメを開始する。錬磨前のコンテナから錬磨後の値まで増やしていく.
	/// </summary>
	public void SetQUAnime( uint afterExperience, byte afterLevel )
	{
		CContainerData containerData = CGameData.GetContainerData( MIX.CMix.BaseContainerID );
		m_QUExperience = containerData.GetExperience();
		m_QUAfterExperience = afterExperience;
		m_QUAfterLevel = afterLevel;
		// 1秒(30フレーム)で増え切る
		m_QUAnimeStep = (uint)Mathf.Max( 1, (int)((afterExperience - Math.Min( m_QUExperience, afterExperience )) / 30) );
		m_bQUAnime = true;
		SetQUExpInfo( m_QUExperience, containerData.GetLevel() );
	}

	/// <summary>
	/// 錬磨の経験値アニメを終わらせる.
	/// </summary>
	public void SetQUFinishAnime()
	{
		if( !m_bQUAnime )
		{
			return;
		}
		m_bQUAnime = false;
		// 錬磨後のコンテナを表示
		MIX.CMix.SetExpInfo( uiPartsList[(int)PARTS.RESULT_INFO].transform.FindChild("Type_QU").gameObject );
	}

	public bool IsFinishAnime()
	{
		return !m_bQUAnime && !IsAnimating();
	}

	public override void Update()
	{
		// Counting waits while the panel is still animating, so the bar starts moving only after
		// the fade-in.
		if( !m_bQUAnime || IsAnimating() )
		{
			return;
		}

		// When one more step would reach or pass the target, the count stops. With a step of 20,
		// 680 toward 700 finishes here, and the final values come from SetQUFinishAnime rather
		// than this loop.
		if( m_QUAfterExperience <= m_QUExperience + m_QUAnimeStep )
		{
			SetQUFinishAnime();
			return;
		}
		m_QUExperience += m_QUAnimeStep;

		// 表示中の経験値のレベル(錬磨後のレベルまで)
		ushort itemID = MIX.CMix.GetQUBaseItemID();
		byte level = 0;
		// Finds the highest level whose growth threshold the shown experience has reached, never
		// beyond the level after quality-up.
		while( level < m_QUAfterLevel && MIX.CMix.GetGrowthExp( level + 1, itemID ) <= m_QUExperience )
		{
			level++;
		}
		SetQUExpInfo( m_QUExperience, level );
	}

	private bool IsQualityUp()
	{
		// Relies on TYPE order: QUALITY_UP_NORMAL, LIMIT_BREAK and every QUALITY_UP_BASE + n value
		// count as quality-up.
		return TYPE.QUALITY_UP_NORMAL <= m_Type;
	}

	// 経験値とレベルの表示
	private void SetQUExpInfo( uint experience, byte level )
	{
		GameObject objQU = uiPartsList[(int)PARTS.RESULT_INFO].transform.FindChild("Type_QU").gameObject;
		ushort itemID = MIX.CMix.GetQUBaseItemID();
		MIX.CMix.SetFractionNum( objQU.transform.FindChild("Level").gameObject, level + 1, CGameData.GetItemMaxLevel( MIX.CMix.BaseContainerID ) + 1 );

		// The bar covers only the current level's span. With thresholds 300 and 500 and experience
		// 420, needExp is 200, curExp is 120, and NextNum shows 80.
		int needExp = MIX.CMix.GetGrowthExp( level + 1, itemID ) - MIX.CMix.GetGrowthExp( level, itemID );
		int curExp = (int)experience - MIX.CMix.GetGrowthExp( level, itemID );
		MIX.CMix.GetUISprite( objQU, "ExpBar" ).fillAmount = MIX.CMix.GetRate( curExp, needExp );
		MIX.CMix.SetUILabelNum( objQU, "NextNum", needExp - curExp );
	}
}
