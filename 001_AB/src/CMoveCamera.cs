/*
 * Glides the main camera from a start ground point and orthographic size to a goal over a number
 * of frames. Every Initialize overload funnels into the first one. A missing start comes from the
 * camera position minus cameraOffset, a missing size comes from the current orthographicSize, and
 * panel locations are converted with CQuest.GetPanelPosition. Update is then called once per frame
 * until it returns true, and cameraOffset is added back whenever the camera is placed.
 */
using UnityEngine;
using System;

public class CMoveCamera {
	public const float MOVE_SPEED = 0.2f;	// 何マス移動で1進むか
	public const int MIN_MOVE_COUNT = 1;	// 最小移動回数
	public const int MAX_MOVE_COUNT = 15;	// 最大移動回数

	Vector3 cameraOffset;
	
	Vector3 startPos;
	Vector3 goalPos;
	float startSize;
	float goalSize;

	int moveCount;
	int numMoveCount;
	
	/// <summary>
	/// Positions tracked here are ground points; cameraOffset is the fixed gap between them and the
	/// camera transform.
	/// </summary>
	public CMoveCamera( Vector3 cameraOffset ) {
		this.cameraOffset = cameraOffset;

		this.startPos = Vector3.zero;
		this.goalPos = Vector3.zero;
		this.startSize = 3.5f;
		this.goalSize = 3.5f;

		this.moveCount = 0;
		this.numMoveCount = 1;
	}

	public void Initialize( Vector3 startPos, Vector3 goalPos, float startSize, float goalSize, int maxMoveCount = MAX_MOVE_COUNT ) {
		this.startPos = startPos;
		this.goalPos = goalPos;
		this.startSize = startSize;
		this.goalSize = goalSize;

		this.moveCount = 0;

		// 距離により移動時間を変更する
		var delta = goalPos - startPos;
		var length = delta.magnitude;
		// The frame count grows with distance at 0.2 units per frame and is then clamped. 1.3
		// units gives 6 frames; 5 units gives 25, which is capped at 15; zero distance still gets
		// 1 frame.
		numMoveCount = (int)( length / MOVE_SPEED );
		numMoveCount = Global.Range( numMoveCount, MIN_MOVE_COUNT, maxMoveCount );
	}
	
	public void Initialize( SVectorI2 startLocation, SVectorI2 goalLocation, float startSize, float goalSize, int maxMoveCount = MAX_MOVE_COUNT ) {
		Initialize( CQuest.GetPanelPosition( startLocation ), CQuest.GetPanelPosition( goalLocation ), startSize, goalSize, maxMoveCount );
	}
	
	public void Initialize( Vector3 goalPos, float startSize, float goalSize, int maxMoveCount = MAX_MOVE_COUNT ) {
		Initialize( Camera.main.transform.position - cameraOffset, goalPos, startSize, goalSize, maxMoveCount );
	}
	
	public void Initialize( SVectorI2 goalLocation, float startSize, float goalSize, int maxMoveCount = MAX_MOVE_COUNT ) {
		Initialize( CQuest.GetPanelPosition( goalLocation ), startSize, goalSize, maxMoveCount );
	}
	
	public void Initialize( Vector3 goalPos, float goalSize, int maxMoveCount = MAX_MOVE_COUNT ) {
		Initialize( Camera.main.transform.position - cameraOffset, goalPos, Camera.main.orthographicSize, goalSize, maxMoveCount );
	}
	
	public void Initialize( SVectorI2 goalLocation, float goalSize, int maxMoveCount = MAX_MOVE_COUNT ) {
		Initialize( CQuest.GetPanelPosition( goalLocation ), goalSize, maxMoveCount );
	}
	
	public void Initialize( Vector3 goalPos, int maxMoveCount = MAX_MOVE_COUNT ) {
		float size = Camera.main.orthographicSize;
		Initialize( Camera.main.transform.position - cameraOffset, goalPos, size, size, maxMoveCount );
	}
	
	public void Initialize( SVectorI2 goalLocation, int maxMoveCount = MAX_MOVE_COUNT ) {
		Initialize( CQuest.GetPanelPosition( goalLocation ), maxMoveCount );
	}
	
	public void Initialize( Vector3 startPos, Vector3 goalPos, float goalSize, int maxMoveCount = MAX_MOVE_COUNT ) {
		Initialize( startPos, goalPos, Camera.main.orthographicSize, goalSize, maxMoveCount );
	}
	
	public void Initialize( SVectorI2 startLocation, SVectorI2 goalLocation, float goalSize, int maxMoveCount = MAX_MOVE_COUNT ) {
		Initialize( CQuest.GetPanelPosition( startLocation ), CQuest.GetPanelPosition( goalLocation ), goalSize, maxMoveCount );
	}
	
	public void Initialize( Vector3 startPos, Vector3 goalPos, int maxMoveCount = MAX_MOVE_COUNT ) {
		float size = Camera.main.orthographicSize;
		Initialize( startPos, goalPos, size, size, maxMoveCount );
	}
	
	public void Initialize( SVectorI2 startLocation, SVectorI2 goalLocation, int maxMoveCount = MAX_MOVE_COUNT ) {
		Initialize( CQuest.GetPanelPosition( startLocation ), CQuest.GetPanelPosition( goalLocation ), maxMoveCount );
	}
	
	/// <summary>
	/// Overrides the distance-based frame count. Call it after Initialize, because Initialize
	/// recomputes the count.
	/// </summary>
	public void SetMoveCount( int moveCount ) {
		this.numMoveCount = moveCount;
	}
	
	public bool Update() {
		// A negative counter asserts, puts the camera back at the start and reports the move as
		// not finished.
		if( moveCount < 0 ) {
			Global.Assert( false );
			Camera.main.transform.position = startPos + cameraOffset;
			Camera.main.orthographicSize = startSize;
			return false;
		}

		if( moveCount < numMoveCount ) {
			float t = (float)moveCount / (float)numMoveCount;
			Camera.main.transform.position = Vector3.Lerp( startPos, goalPos, t ) + cameraOffset;

			// S字カーブ
			if( t < 0.5f ) {
				// Zoom eases in with 2t² and out with 1-2(t-1)². Both give 0.5 at t = 0.5, so the
				// curve joins smoothly while the position moves linearly.
				Camera.main.orthographicSize = Mathf.Lerp( startSize, goalSize, 2.0f*t*t );
			}
			else {
				t -= 1.0f;
				Camera.main.orthographicSize = Mathf.Lerp( startSize, goalSize, 1.0f-2.0f*t*t );
			}
			
			moveCount++;
			return false;
		}

		// Reached on call numMoveCount+1, which snaps exactly to the goal. With 6 frames, calls
		// 1-6 return false at t = 0 to 5/6, and call 7 returns true.
		Global.Assert( moveCount == numMoveCount );
		Camera.main.transform.position = goalPos + cameraOffset;
		Camera.main.orthographicSize = goalSize;
		return true;
	}
}
