/*
 * Facility drawn as a billboard; its Build and Destroy animations reach the billboard through
 * SetScale.
 */
using UnityEngine;

public class CTownFacilityBillboard : CTownFacility {
	
	GameObject billboard;

	public CTownFacilityBillboard() {
	}
	
	public void Initialize( int facilityID, DefsFixEnum.E_FIX_DEFS_BUILDING_STATE state, CQuestMap map, int nX, int nZ, bool isBattle ) {
		Initialize( CQuestCreature.TYPE.FACILITY_BILLBOARD, facilityID, state, map, nX, nZ, isBattle );
		
		// Reads this.facilityID and this.state, which the base Initialize has already normalised,
		// rather than the raw arguments.
		CFixedFacilityData fixedFacilityData = CGameData.GetFixedFacilityData( this.facilityID );
		if( fixedFacilityData == null ) {
			Global.Assert( false );
		}

		SFixedFacilityAppearanceData data = fixedFacilityData.arrayAppearance[(int)this.state];
	}
	
	public void Initialize( int facilityID, DefsFixEnum.E_FIX_DEFS_BUILDING_STATE state, CQuestMap map, SVectorI2 location, bool isBattle ) {
		Initialize( facilityID, state, map, location.x, location.y, isBattle );
	}
	
	protected override void SetScale( float scaleX, float scaleY ) {
		// Stretches only the billboard's local X and Y, leaving its depth untouched.
		billboard.transform.SetLocalScaleXY( scaleX, scaleY );
	}
}
