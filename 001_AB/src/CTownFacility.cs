/*
 * Base for buildings on the town map, built on CTownCreature with neutral combat values: 1 max hit
 * point, 0 hit points, no attack or defense, and no species or colour charge. Initialize validates
 * the ID and building level, places the facility at the centre of its footprint, and hands it to
 * the base with no models. Build or Destroy starts a scale animation, which UpdateAnimation
 * advances each frame through the subclass's SetScale.
 */
using UnityEngine;

public abstract class CTownFacility : CTownCreature {

	// ここの値でアニメーション速度が調節できます
	private readonly int BUILD_FORMER_ANIMATION_TERM = 10;	// 建てる前の拡大縮小アニメ
	private readonly int BUILD_LATTER_ANIMATION_TERM = 40;	// 建てた後のうにょうにょアニメ
	private readonly int DESTROY_ANIMATION_TERM = 10;	// 建物破壊アニメ

	private enum PHASE
	{
		STATIC,
		BUILDING,
		DESTROYING,
	};

	protected int facilityID;
	protected DefsFixEnum.E_FIX_DEFS_BUILDING_STATE state;

	protected Vector3 position;

	PHASE phase;
	int animationCounter;
	
	protected CTownFacility() {
	}

	public void Initialize( CQuestCreature.TYPE type, int facilityID, DefsFixEnum.E_FIX_DEFS_BUILDING_STATE state, CQuestMap map, int nX, int nZ, bool isBattle ) {
		// A bad ID asserts and becomes 1. A bad or zero state becomes LV1, since the state indexes
		// arrayAppearance.
		if( !CGameData.IsFacilityIDValid( facilityID ) ) {
			Global.Assert( false );
			facilityID = 1;
		}
		this.facilityID = facilityID;
		
		CFixedFacilityData fixedFacilityData = CGameData.GetFixedFacilityData( facilityID );
		if( fixedFacilityData == null ) {
			Global.Assert( false );
		}
		if( !CBuildingData.IsValidState( state ) ) {
			Global.Assert( false );
			state = DefsFixEnum.E_FIX_DEFS_BUILDING_STATE.LV1;
		}
		if( (int)state == 0 ) {
			Global.Assert( false );
			state = DefsFixEnum.E_FIX_DEFS_BUILDING_STATE.LV1;
		}
		this.state = state;

		SFixedFacilityAppearanceData data = fixedFacilityData.arrayAppearance[(int)state];

		// Position is the midpoint of the first and last footprint panels. A 2×2 facility at (3,4)
		// averages panels (3,4) and (4,5).
		position = CQuestMap.GetPanelPosition( nX, nZ );
		int xEnd = nX + data.sizeX - 1;
		int zEnd = nZ + data.sizeZ - 1;
		position += CQuestMap.GetPanelPosition( xEnd, zEnd );
		position /= 2.0f;

		base.Initialize( type, facilityID, map, nX, nZ, DIRECTION.DIRECTION_DOWN, null, isBattle );

		// The balloon height follows the appearance's sizeY.
		SetBalloonBaseHeight( data.sizeY );
		
		phase = PHASE.STATIC;
		animationCounter = 0;
	}
	
	public void Initialize( CQuestCreature.TYPE type, int facilityID, DefsFixEnum.E_FIX_DEFS_BUILDING_STATE state, CQuestMap map, SVectorI2 location, bool isBattle ) {
		Initialize( type, facilityID, state, map, location.x, location.y, isBattle );
	}
	
	public override int GetMaxHitPoint() {
		return 1;
	}

	public override int GetReactingCount() {
		return 0;
	}

	public override int GetAntiBadCount() {
		return 0;
	}
	
	public override int GetAwaked() {
		return -1;
	}

	public override int GetHitPoint() {
		return 0;
	}
	public override int SetHitPoint( int value ) {
		return 0;
	}
	public override void AddHitPoint( int addValue ) {
	}
	public override void SubHitPoint( int subValue ) {
	}
	
	public override int GetAttack( bool isNight ) {
		return 0;
	}
	
	public override int GetDefense( bool isNight ) {
		return 0;
	}

	public override void UpdateMoveSpriteUI( UISprite moveSpriteUI, bool isNight ) {
	}
	
	public override int GetCriticalProbability() {
		return 0;
	}

	public override int GetDamageAbsorbRate() {
		return 0;
	}
	
	public override int GetDamageDecoilRate() {
		return 0;
	}

	public override int GetStatusAilmentProbability( CGameData.STATUS status ) {
		return 0;
	}
	public override int GetStatusAilmentTerm( CGameData.STATUS status ) {
		return 0;
	}

	public override int GetParameterChangeValue( CGameData.PARAMETER parameter ) {
		return 0;
	}
	public override int GetParameterChangeValueImmediate( CGameData.PARAMETER parameter ) {
		return 0;
	}
	public override int GetParameterChangeTerm( CGameData.PARAMETER parameter ) {
		return 0;
	}
	public override int GetParameterChangeTermImmediate( CGameData.PARAMETER parameter ) {
		return 0;
	}
	
	public override CGameData.SPECIES GetSpecies() {
		return CGameData.SPECIES.NONE;
	}

	public override CGameData.COLOR_CHARGE GetColorCharge() {
		return CGameData.COLOR_CHARGE.NONE;
	}
	
	/// <summary>
	/// Position is kept in this class rather than in the base, and the reset and offset overrides
	/// assert if called.
	/// </summary>
	public override Vector3 GetPosition() {
		return position;
	}
	
	public override void SetPosition( Vector3 position ) {
		this.position = position;
	}
	public override void ResetPosition() {
		Global.Assert( false );
	}

	public override Vector3 GetPositionOffset() {
		Global.Assert( false );
		return Vector3.zero;
	}

	public override void SetPositionOffset( Vector3 offset ) {
		Global.Assert( false );
	}
	
	public override void SetMotionID( MOTION_ID motionID ) {
	}

	public override void UpdateAtTurnEnd() {
	}

	protected abstract void SetScale( float scaleX, float scaleY );

	public int GetFacilityID() {
		return facilityID;
	}

	public DefsFixEnum.E_FIX_DEFS_BUILDING_STATE GetState() {
		return state;
	}

	/// <summary>
	/// Starts from zero scale. UpdateAnimation then returns true once, on its 50th call.
	/// </summary>
	public void Build() {
		SetScale( 0.0f, 0.0f );
		
		phase = PHASE.BUILDING;
		animationCounter = 0;
	}
	
	/// <summary>
	/// Starts from full scale; the shrink takes ten calls.
	/// </summary>
	public void Destroy() {
		SetScale( 1.0f, 1.0f );
		
		phase = PHASE.DESTROYING;
		animationCounter = 0;
	}

	/// <summary>
	/// アニメーション終了した時はtrue
	/// </summary>
	public bool UpdateAnimation() {
		if( phase == PHASE.BUILDING ) {
			animationCounter++;

			// Calls 1-9 pop the building up. X grows as t while Y follows -2.5t²+3.5t,
			// overshooting to 1.225 at t = 0.7 and 1.125 at t = 0.9.
			if( animationCounter < BUILD_FORMER_ANIMATION_TERM ) {
				float t = (float)animationCounter/(float)BUILD_FORMER_ANIMATION_TERM;
				float z = -2.5f*t*t + 3.5f*t;
				SetScale( t, z );
				return false;
			}
			else if( animationCounter < BUILD_FORMER_ANIMATION_TERM + BUILD_LATTER_ANIMATION_TERM ) {
				// Calls 10-49 wobble. w = 0.5(1-t)sin(8πt) swings four times and dies away, with X
				// and Y moving in opposite directions by up to 0.2.
				float t = (float)( animationCounter - BUILD_FORMER_ANIMATION_TERM ) / (float)BUILD_LATTER_ANIMATION_TERM;
				float w = 0.5f*(1.0f-t)*Mathf.Sin( 2.0f*Mathf.PI*4.0f*t );
				SetScale( 1.0f+w*0.4f, 1.0f-w*0.4f );
				return false;
			}
		
			// Call 50 settles at full scale and returns to STATIC.
			SetScale( 1.0f, 1.0f );
			
			phase = PHASE.STATIC;
			animationCounter = 0;
			return true;
		}

		if( phase == PHASE.DESTROYING ) {
			animationCounter++;
			
			if( animationCounter < DESTROY_ANIMATION_TERM ) {
				// Calls 1-9 shrink both axes by 0.1 per call. Call 10 returns true with the scale
				// left at 0.1.
				float t = (float)animationCounter/(float)DESTROY_ANIMATION_TERM;
				float z = 1.0f-t;
				SetScale( z, z );
				return false;
			}
			
			phase = PHASE.STATIC;
			animationCounter = 0;
			return true;
		}

		// Calling in STATIC asserts and reports the animation as already finished.
		Global.Assert( false );
		animationCounter = 0;
		return true;
	}
}
