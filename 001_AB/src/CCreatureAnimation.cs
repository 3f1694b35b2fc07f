/*
 * Moves one creature between two poses. Initialize fixes both poses and the duration in frames,
 * and each Update call advances one frame and returns the progress.
 */
using UnityEngine;

public class CCreatureAnimation {
	CQuestCreature creature;

	Vector3 startPosition;
	float startRotation;
	
	Vector3 goalPosition;
	float goalRotation;
	
	int counter;
	int term;	// [1000分の1秒]

	public CCreatureAnimation() {
	}

	public void Initialize( CQuestCreature creature, Vector3 startPosition, float startRotation, Vector3 goalPosition, float goalRotation, int term ) {
		this.creature = creature;

		this.startPosition = startPosition;
		this.startRotation = startRotation;

		this.goalPosition = goalPosition;
		this.goalRotation = goalRotation;

		counter = 0;
		
		if( term > 0 ) {
			this.term = CSystem.GetFrame( term );
		}
		else {
			// A non-positive duration asserts and becomes one frame.
			Global.Assert( false );
			this.term = 1;
		}
	}
	
	public void Initialize( CQuestCreature creature, Vector3 goalPosition, float goalRotation, int term ) {
		Initialize( creature, creature.GetPosition(), creature.GetRotation(), goalPosition, goalRotation, term );
	}
	
	public float Update() {
		counter++;

		// The counter rises before the division. With 30 frames, call 30 gives p = 1 and lands on
		// the goal; later calls return p above 1 and leave the creature where it is.
		float p = (float)counter / (float)term;
		
		if( p <= 1.0f ) {
			creature.SetPosition( Vector3.Lerp( startPosition, goalPosition, p ) );
			creature.SetRotation( Mathf.LerpAngle( startRotation, goalRotation, p ) );
		}

		return p;
	}
}
