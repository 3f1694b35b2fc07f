/*
 * Facility drawn as an instantiated 3D model, placed at the footprint centre computed by the base,
 * with the scale animations applied to that model.
 */
using UnityEngine;

public class CTownFacilityModel : CTownFacility {

	GameObject model;

	public CTownFacilityModel() {
	}

	private const float NORMAL_SCALE = 0.625f;
	
	public void Initialize( int facilityID, DefsFixEnum.E_FIX_DEFS_BUILDING_STATE state, CQuestMap map, int nX, int nZ, GameObject modelPrefab, bool isBattle ) {
		Initialize( CQuestCreature.TYPE.FACILITY_BILLBOARD, facilityID, state, map, nX, nZ, isBattle );
		
		// Looks up data with the normalised this.facilityID and this.state.
		CFixedFacilityData fixedFacilityData = CGameData.GetFixedFacilityData( this.facilityID );
		if( fixedFacilityData == null ) {
			Global.Assert( false );
		}

		int modelID = fixedFacilityData.arrayAppearance[(int)this.state].modelID;
		if( modelID == 0 ) {
			Global.Assert( false );
		}
		
		// The model must exist before Build or Destroy, because their SetScale calls touch it.
		model = (GameObject)GameObject.Instantiate( modelPrefab );
		CModelManager.BindShaderProc( model );
		model.transform.position = position;
	}
	
	public void Initialize( int facilityID, DefsFixEnum.E_FIX_DEFS_BUILDING_STATE state, CQuestMap map, SVectorI2 location, GameObject model, bool isBattle ) {
		Initialize( facilityID, state, map, location.x, location.y, model, isBattle );
	}
	
	protected override void SetScale( float scaleX, float scaleY ) {
		// Scales relative to 0.625, so a full-size facility shows at 0.625 and a 1.2 overshoot at
		// 0.75.
		model.transform.SetLocalScaleXY( NORMAL_SCALE * scaleX, NORMAL_SCALE * scaleY );
	}
}
