/*
 * Owns a fixed pool of floating number displays and two shared pop-up sprites for the quest
 * screen. Initialize must run before anything else: it clones the critical and superiority prefabs
 * under the given UI root, takes the atlas from the critical sprite, and builds one CUIQuestNumber
 * per NUMBER_INDEX slot. Callers address a slot by index through Display, Update and Clear, while
 * the parameterless Update reports true only when every slot has finished. DisplayCritical and
 * DisplaySuperiority restart one shared frame counter, which UpdateCritical advances to pulse and
 * fade both sprites.
 */
using UnityEngine;

public class CQuestNumberManager
{
	/// <summary>
	/// Indexes 3 to 5 are the member range. NUM is 6, so the pool holds six displays, three of
	/// which are members.
	/// </summary>
	public enum NUMBER_INDEX
	{
		EXECUTANT = 0,
		TARGET    = 1,
		TARGET_SUB = 2,
		MEMBER_TOP = 3,
		MEMBER_END = 5,
		NUM
	}

	const int NUM_QUEST_NUMBER = 3;

	UIAtlas atlas;
	CUIQuestNumber[] arrayQuestNumber;
	GameObject criticalSprite;
	GameObject superioritySprite;

	/// <summary>
	/// One counter drives both sprites, so showing either one restarts the animation for both.
	/// </summary>
	int criticalSpriteCounter;

	public CQuestNumberManager()
	{
	}

	public void Initialize( GameObject uiRoot )
	{
		GameObject originalObj;

		originalObj          = (GameObject)Resources.Load( "Quest/Number/CriticalSprite", typeof( GameObject ) );
		this.criticalSprite = NGUITools.AddChild( uiRoot, originalObj );
		this.criticalSprite.SetActive( false );

		originalObj            = (GameObject)Resources.Load( "Quest/Number/SuperioritySprite", typeof( GameObject ) );
		this.superioritySprite = NGUITools.AddChild( uiRoot, originalObj );
		this.superioritySprite.SetActive( false );

		this.criticalSpriteCounter = 0;

		UISprite component = this.criticalSprite.GetComponent<UISprite>();
		this.atlas = component.atlas;

		// Indexes 3, 4 and 5 get depth 6; indexes 0, 1 and 2 get depth 0.
		this.arrayQuestNumber = new CUIQuestNumber[ (int)NUMBER_INDEX.NUM ];
		for ( int i = 0; i < (int)NUMBER_INDEX.NUM; ++i )
		{
			int depth = 0;
			if ( i >= (int)NUMBER_INDEX.MEMBER_TOP && i <= (int)NUMBER_INDEX.MEMBER_END ){
				depth = 6;
			}
			this.arrayQuestNumber[ i ] = new CUIQuestNumber( i, this.atlas, depth );
		}
	}

	public void Terminate()
	{
	}

	// 描画.
	public void Display( NUMBER_INDEX index, float sX, float sY, CUIQuestNumber.TYPE type, int number, bool isEventBonus )
	{
		// An out-of-range index asserts and returns without drawing anything.
		if ( index < 0 || index >= NUMBER_INDEX.NUM )
		{
			Global.Assert( false );
			return;
		}
		this.arrayQuestNumber[ (int)index ].Display( sX, sY, type, number, isEventBonus );
	}

	// アップデート.
	public bool Update( NUMBER_INDEX index )
	{
		// An invalid index reports true, meaning finished, so a caller waiting on it does not
		// stall.
		if ( index < 0 || index >= NUMBER_INDEX.NUM )
		{
			Global.Assert( false );
			return true;
		}
		return this.arrayQuestNumber[ (int)index ].Update();
	}

	public bool Update()
	{
		bool judge = true;
		// Every slot is updated even after one reports unfinished, so all animations advance in
		// the same call. The result is true only if every slot returned true.
		for ( int i = 0; i < this.arrayQuestNumber.Length; ++i )
		{
			if ( ! this.arrayQuestNumber[ i ].Update() )
			{
				judge = false;
			}
		}
		return judge;
	}

	public void Clear( NUMBER_INDEX index )
	{
		if ( index < 0 || index >= NUMBER_INDEX.NUM )
		{
			Global.Assert( false );
			return;
		}
		this.arrayQuestNumber[ (int)index ].Clear();
	}

	public void Clear()
	{
		for ( int i = 0; i < this.arrayQuestNumber.Length; ++i )
		{
			this.arrayQuestNumber[ i ].Clear();
		}
	}

	public void DisplayCritical( float sX, float sY )
	{
		this.criticalSprite.transform.SetLocalPosXY( sX, sY );

		this.criticalSprite.GetComponent<UISprite>().color = Color.white;

		this.criticalSprite.SetActive( true );

		// Resetting the counter restarts the pulse, which also resizes superioritySprite if it is
		// still visible.
		this.criticalSpriteCounter = 0;
	}

	public void DisplaySuperiority( float sX, float sY, bool isWeak )
	{
		this.superioritySprite.transform.SetLocalPosXY( sX, sY );
		
		this.superioritySprite.GetComponent<UISprite>().color = Color.white;
		// isWeak chooses between the two atlas sprite names.
		this.superioritySprite.GetComponent<UISprite>().spriteName = isWeak ? "04_prt_weak" : "04_prt_resist";

		this.superioritySprite.SetActive( true );
		
		this.criticalSpriteCounter = 0;
	}

	public void UpdateCritical()
	{
		// Runs while either sprite is active, and scales and fades both together no matter which
		// one was shown.
		if ( ! this.criticalSprite.activeInHierarchy &&
		     ! this.superioritySprite.activeInHierarchy )
		{
			return;
		}
		// One cycle is 30 counter steps. Scale is 1 + 0.5·sin(π·rate), so it is 1.0 at step 0, 1.5
		// at step 15 and 1.0 again at step 30.
		float rate = (float)this.criticalSpriteCounter / 30.0f;
		
		this.criticalSprite.transform.SetLocalScale( 1.0f + 0.5f * Mathf.Sin( Mathf.PI * rate ) );
		this.superioritySprite.transform.SetLocalScale( 1.0f + 0.5f * Mathf.Sin( Mathf.PI * rate ) );

		if ( rate >= 0.8f )	// 最後の20％はだんだん消える.
		{
			// The fade runs over rate 0.8 to 1.0, so step 27 (rate 0.9) gives alpha 0.5. Past step
			// 30 the alpha is clamped to 0, but the sprites stay active until ClearCritical.
			float alpha = Mathf.Max( ( 1.0f - rate ) / 0.2f, 0.0f );
			this.criticalSprite.GetComponent<UISprite>().color = new Color( 1.0f, 1.0f, 1.0f, alpha );
			this.superioritySprite.GetComponent<UISprite>().color = new Color( 1.0f, 1.0f, 1.0f, alpha );
		}
		this.criticalSpriteCounter++;
	}
	
	public void ClearCritical()
	{
		this.criticalSprite.SetActive( false );
		this.superioritySprite.SetActive( false );
	}
}
