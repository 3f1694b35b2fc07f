/*
 * Resolves an influence ID to a concrete one. A RANDOM category expands recursively through its
 * power list into listInfluenceID, and Decide picks one entry with Global.Rand(count).
 */
using UnityEngine;
using System.Collections.Generic;

public class CQuestInfluenceDecider {

	List<int> listInfluenceID;

	public CQuestInfluenceDecider() {
		listInfluenceID = new List<int>();
	}

	int Gather( int influenceID ) {
		CFixedInfluenceData.CATEGORY category = CGameData.GetFixedInfluenceData( influenceID ).category;
		// A non-random ID returns itself and is never added here, so Decide sees an empty list and
		// returns its input unchanged.
		if( category != CFixedInfluenceData.CATEGORY.RANDOM ) {
			return  influenceID;
		}
		
		foreach( var power in CGameData.GetFixedInfluenceData( influenceID ).arrayPower ) {
			if( !CGameData.IsInfluenceIDValid( power ) ) {
				continue;
			}
	
			int decided = Gather( power );
			if( !CGameData.IsInfluenceIDValid( decided ) ) {
				continue;
			}
			
			listInfluenceID.Add( decided );
		}

		return 0;
	}

	public int Decide( int influenceID ) {
		listInfluenceID.Clear();
		Gather( influenceID );
		int count = listInfluenceID.Count;
		if( count == 0 ) {
			return influenceID;
		}
		return listInfluenceID[ Global.Rand( count ) ];
	}
}
