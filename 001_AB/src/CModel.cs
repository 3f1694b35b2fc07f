/*
 * Drives one character model's Unity Animator and the visuals that follow it: a pulsing tint on
 * every material, a face expression chosen by moving the face texture offset, attached weapon
 * objects, and two optional doll models that copy its motions. Callers set a motion with
 * SetMotionID. Each Update reads the animator's current state back through GetCurrentMotionID,
 * which maps the state name hash to a MOTION_ID using the static tables filled by
 * InitStateNameHashs, so that method must run before models are updated. Time spent in the current
 * motion is counted in 30-per-second frames. That count, together with the person set by Setup,
 * picks the expression from per-person frame windows or else from a motion-to-expression table.
 */
using System;
using UnityEngine;
using Ionic.Zlib;
using E_FIX_DEFS_PERSON_ID = DefsFixEnum.E_FIX_DEFS_PERSON_ID;

public class CModel : MonoBehaviour
{
	/// <summary>
	/// Found among the children in Awake and may be null, so every use of it is guarded.
	/// </summary>
	protected	Animator		animator;
	/// <summary>
	/// Hash of the Animator integer parameter named MotionID, computed once in Awake.
	/// </summary>
	protected	int				animatorParamMotionID;
	/// <summary>
	/// Cached result of GetCurrentMotionID. Update compares the old value with a fresh call to
	/// notice that the motion has changed.
	/// </summary>
	protected	MOTION_ID		currentMotionID;
	/// <summary>
	/// State name hash that currentMotionID was derived from. It starts at 0, so the first
	/// differing hash fills the cache.
	/// </summary>
	protected	int				currentMotionIDNameHash = 0;
	/// <summary>
	/// Set by SetMotionID for one-shot motions. It tells Update to write 0 back into the MotionID
	/// parameter once the animator has entered the requested motion.
	/// </summary>
	protected	bool			isReturnLoop = false;
	/// <summary>
	/// Seconds spent in the current motion. Update resets it to 0 when the motion changes, and
	/// currentFrame reads it.
	/// </summary>
	protected	float			currentTime = 0F;

	protected	Renderer		renderer;
	/// <summary>
	/// Colour pulse state. factor runs back and forth between 0 and 1 at factorDelta per second,
	/// and Update blends the materials from grey towards color by an eased version of factor.
	/// </summary>
	protected	bool			isColorAnim = false;
	protected	float			factor = 0F;
	protected	float			factorDelta = 1F;
	protected	Color			color = Color.grey;

	/// <summary>
	/// Set by Setup. It selects the per-person expression timing in Update and the extra weapon
	/// handling in SetActiveWeapon.
	/// </summary>
	private		E_FIX_DEFS_PERSON_ID	personID;

	/// <summary>
	/// Index, into the renderer's materials, of the face material. -1 turns off all expression
	/// changes.
	/// </summary>
	protected	int				faceMaterialID = -1;
	/// <summary>
	/// Slots indexed by DOLL (HORO is 0, RANYA is 1) holding the models attached by AddDolls. Each
	/// stored doll receives every SetMotionID call.
	/// </summary>
	protected	CModel[]		modelDoll = new CModel[(int)DOLL.NUM];
	/// <summary>
	/// Slots indexed by WPN_TYPE. RIGHT and LEFT are attached to named child points; ORG is only
	/// stored, and Destroy destroys it separately.
	/// </summary>
	protected	GameObject[]	objWeapon = new GameObject[(int)WPN_TYPE.NUM];

	protected	bool			isLookAt = false;
	protected	Vector3			vecLookAt = Vector3.zero;

	/// <summary>
	/// Texture offsets for the face material, indexed by (int)EXPRESSION_ID in SetExpression, so
	/// every expression value used must lie between 0 and 3.
	/// </summary>
	static private	Vector2[]	offsFaceUV = new Vector2[]
	{
		 new Vector2(  0.00F,  0.00F ),
		 new Vector2(  0.25F, -0.25F ),
		 new Vector2(  0.00F, -0.25F ),
		 new Vector2(  0.25F,  0.00F ),
	};
	/// <summary>
	/// Default expression for each motion, indexed by (int)MOTION_ID. Entries must follow MOTION_ID
	/// order and cover every value that Update can pass below NUM.
	/// </summary>
	static private	EXPRESSION_ID[]	motionToExpression = new EXPRESSION_ID[]
	{
		EXPRESSION_ID.NORMAL,	// MOTION_ID.WAIT
		EXPRESSION_ID.NORMAL,	// MOTION_ID.MOVE_F
		EXPRESSION_ID.ATTACK,	// MOTION_ID.ATTACK
		EXPRESSION_ID.ATTACK,	// MOTION_ID.SKILL
		EXPRESSION_ID.JOY,		// MOTION_ID.JOY
		EXPRESSION_ID.DAMAGE,	// MOTION_ID.DAMAGE
		EXPRESSION_ID.JOY,		// MOTION_ID.QUEST_CLEAR
		EXPRESSION_ID.DAMAGE,	// MOTION_ID.QUEST_FAILURE
		EXPRESSION_ID.DAMAGE,	// MOTION_ID.DEAD
		EXPRESSION_ID.NORMAL,	// MOTION_ID.MOVE_B
		EXPRESSION_ID.NORMAL,	// MOTION_ID.WAIT_BATTLE
		EXPRESSION_ID.JOY,		// MOTION_ID.ITEM_OPEN
		EXPRESSION_ID.NORMAL,	// MOTION_ID.ITEM_USE
	};


	public enum DOLL
	{
		HORO,
		RANYA,

		NUM,
	}

	public enum WPN_TYPE
	{
		RIGHT,
		LEFT,
		ORG,

		NUM,
	}


	/// <summary>
	/// Animator state hashes for the states named Base.000, Base.001 and so on, one per MOTION_ID.
	/// Every entry, and each sub-state hash below, stays 0 until InitStateNameHashs runs.
	/// </summary>
	static private	int[]	stateNameHashs = new int[(int)MOTION_ID.NUM];
	static private	int		stateNameHashs006Loop = 0;
	static private	int		stateNameHashs007Loop = 0;
	static private	int		stateNameHashs008Loop = 0;
	static private	int		stateNameHashs008Up = 0;

	/// <summary>
	/// Frame at which the 008_up state was first seen in the current DEAD motion, with 0 meaning
	/// not seen yet. It is static, so every CModel shares its value.
	/// </summary>
	static private	float	stateFrameTop008Up = 0F;

	/// <summary>
	/// Builds each name from the index padded to three digits, so i = 7 hashes "Base.007". The four
	/// sub-state hashes are added after the per-motion table.
	/// </summary>
	static public void InitStateNameHashs()
	{
		for( int i = 0 ; i < (int)MOTION_ID.NUM ; i++ )
		{
			stateNameHashs[i] = Animator.StringToHash( "Base." + i.ToString("000") );
		}
		stateNameHashs006Loop	= Animator.StringToHash( "Base.006_loop" );
		stateNameHashs007Loop	= Animator.StringToHash( "Base.007_loop" );
		stateNameHashs008Loop	= Animator.StringToHash( "Base.008_loop" );
		stateNameHashs008Up		= Animator.StringToHash( "Base.008_up" );
	}

	/// <summary>
	/// Searches the per-motion table first, then the extra sub-states. 006_loop counts as
	/// QUEST_CLEAR, 007_loop as QUEST_FAILURE, and both 008_loop and 008_up as DEAD, so moving
	/// between states that map to one ID does not restart the motion clock in Update. An unknown
	/// hash returns MOTION_ID.NUM.
	/// </summary>
	static public MOTION_ID HashToMotionID( int nameHash )
	{
		for( int i = 0 ; i < (int)MOTION_ID.NUM ; i++ )
		{
			if( stateNameHashs[i] == nameHash )
			{
				return (MOTION_ID)i;
			}
		}
		if( stateNameHashs006Loop == nameHash )
		{
			return MOTION_ID.QUEST_CLEAR;
		}
		if( stateNameHashs007Loop == nameHash )
		{
			return MOTION_ID.QUEST_FAILURE;
		}
		if( stateNameHashs008Loop == nameHash )
		{
			return MOTION_ID.DEAD;
		}
		if( stateNameHashs008Up == nameHash )
		{
			return MOTION_ID.DEAD;
		}
		return MOTION_ID.NUM;
	}

	/// <summary>
	/// Elapsed motion time on a 30-per-second frame scale: 1.5 seconds gives frame 45. The frame
	/// windows in Update use these units.
	/// </summary>
	protected float currentFrame
	{
		get
		{
			return ( currentTime * 30F );
		}
	}


	/// <summary>
	/// Caches the components and the parameter hash. The renderer is required; a missing animator
	/// only turns off animation control. In Unity, renderer.materials returns this renderer's own
	/// material instances, and SetColor and SetExpression later change those instances.
	/// </summary>
	void Awake()
	{
		animator = GetComponentInChildren<Animator>();
		animatorParamMotionID = Animator.StringToHash( "MotionID" );
		isReturnLoop = false;

		renderer = GetComponentInChildren<Renderer>() as Renderer;
		Global.Assert(renderer != null);
		for( int i = 0 ; i < renderer.materials.Length ; i++ )
		{
			Color c = renderer.materials[i].color;
			Global.Assert(c != Color.cyan);
		}
		// Expressions stay off until SetupExpression picks a face material index in range.
		faceMaterialID = -1;
	}

	void Update()
	{
		if( isColorAnim )
		{
			// Ping-pong step: any overshoot past either end is reflected back and the direction
			// flips. With factor 0.9 and a step of 0.3, factor becomes 1.2, then 1 - 0.2 = 0.8,
			// heading down. From 0.1 with a step of -0.3, it becomes -0.2, then 0.2, heading up.
			factor += factorDelta * RealTime.deltaTime;
			if( factor > 1F )
			{
				factor = 1F - (factor - Mathf.Floor(factor));
				factorDelta = -factorDelta;
			}
			else if( factor < 0F )
			{
				factor = -factor;
				factor -= Mathf.Floor(factor);
				factorDelta = -factorDelta;
			}
			float rateClamp = Mathf.Clamp01( factor );
			// The ease curve r - sin(2πr)/(2π) maps 0 to 0, 0.25 to about 0.09, 0.5 to 0.5 and 1
			// to 1. Its slope is zero at both ends, so the colour lingers at grey and at the
			// target.
			float rateEase = rateClamp - ( Mathf.Sin( rateClamp * Mathf.PI * 2F ) / (Mathf.PI * 2F ) );
			Color c = Color.Lerp( Color.grey, color, rateEase );
			SetColor( c );
		}

		// The left side is read before GetCurrentMotionID refreshes the cache, so this compares
		// the previous motion with the current one. A change restarts the clock at 0.
		if( currentMotionID != GetCurrentMotionID() )
		{
			currentTime = 0F;
		}
		else
		{
			// The motion clock advances by Time.deltaTime, while the colour pulse above uses
			// RealTime.deltaTime.
			currentTime += Time.deltaTime;
		}

		// Once the animator's state matches the one-shot motion that was requested, the parameter
		// returns to 0 and the flag clears, so the reset happens once per request.
		if( isReturnLoop && (animator != null) && animator.GetInteger( animatorParamMotionID ) == (int)GetCurrentMotionID() )
		{
			animator.SetInteger( animatorParamMotionID, 0 );
			isReturnLoop = false;
		}

		// Per-person branches set the face directly for chosen motions and frame windows, then
		// clear updateExpression; motions they don't handle fall back to motionToExpression. For
		// example, MERURU in ATTACK at 0.5 seconds is at frame 15, inside 10 to 18, so the face
		// shows ATTACK. At 0.7 seconds, frame 21, it goes back to NORMAL.
		if( faceMaterialID != -1 )
		{
			MOTION_ID motionId = GetCurrentMotionID();
			// Skips MOTION_ID.NUM, the result for states missing from the hash tables, so the
			// table index stays below NUM.
			if( motionId < MOTION_ID.NUM )
			{
				bool updateExpression = true;
				if( personID == E_FIX_DEFS_PERSON_ID.CUDERIA )
				{
					// Past frame 35 of JOY, or frame 21 of QUEST_CLEAR, the face returns to
					// NORMAL. Earlier frames keep updateExpression set and take the table entry.
					if( motionId == MOTION_ID.JOY && currentFrame > 35F )
					{
						SetExpression( EXPRESSION_ID.NORMAL );
						updateExpression = false;
					}
					else if( motionId == MOTION_ID.QUEST_CLEAR && currentFrame > 21F )
					{
						SetExpression( EXPRESSION_ID.NORMAL );
						updateExpression = false;
					}
				}
				else if( personID == E_FIX_DEFS_PERSON_ID.YKSEL )
				{
					// QUEST_CLEAR shows NORMAL before frame 55 and JOY from then on, replacing the
					// table entry.
					if( motionId == MOTION_ID.QUEST_CLEAR )
					{
						if( currentFrame < 55F )
						{
							SetExpression( EXPRESSION_ID.NORMAL );
						}
						else
						{
							SetExpression( EXPRESSION_ID.JOY );
						}
						updateExpression = false;
					}
				}
				else if( personID == E_FIX_DEFS_PERSON_ID.GIO )
				{
					if( motionId == MOTION_ID.QUEST_CLEAR && currentFrame > 45F )
					{
						SetExpression( EXPRESSION_ID.NORMAL );
						updateExpression = false;
					}
				}
				else if( personID == E_FIX_DEFS_PERSON_ID.MERURU )
				{
					if( motionId == MOTION_ID.ATTACK )
					{
						if( ( 10F <= currentFrame ) && ( currentFrame <= 18F ) )
						{
							SetExpression( EXPRESSION_ID.ATTACK );
						}
						else
						{
							SetExpression( EXPRESSION_ID.NORMAL );
						}
						updateExpression = false;
					}
					else if( motionId == MOTION_ID.SKILL )
					{
						if( ( 38F <= currentFrame ) && ( currentFrame <= 72F ) )
						{
							SetExpression( EXPRESSION_ID.ATTACK );
						}
						else
						{
							SetExpression( EXPRESSION_ID.NORMAL );
						}
						updateExpression = false;
					}
					else if( motionId == MOTION_ID.JOY )
					{
						if( ( 10F <= currentFrame ) && ( currentFrame <= 45F ) )
						{
							SetExpression( EXPRESSION_ID.JOY );
						}
						else
						{
							SetExpression( EXPRESSION_ID.NORMAL );
						}
						updateExpression = false;
					}
					else if( motionId == MOTION_ID.DAMAGE )
					{
						if( ( 2F <= currentFrame ) && ( currentFrame <= 24F ) )
						{
							SetExpression( EXPRESSION_ID.DAMAGE );
						}
						else
						{
							SetExpression( EXPRESSION_ID.NORMAL );
						}
						updateExpression = false;
					}
					else if( motionId == MOTION_ID.QUEST_CLEAR )
					{
						if( ( 3F <= currentFrame ) && ( currentFrame <= 15F ) )
						{
							SetExpression( EXPRESSION_ID.JOY );
						}
						else
						{
							SetExpression( EXPRESSION_ID.NORMAL );
						}
						updateExpression = false;
					}
					else if( motionId == MOTION_ID.QUEST_FAILURE )
					{
						// Three phases: NORMAL before frame 8, ATTACK from 8 to 28, and DAMAGE
						// from 29. A frame between 28 and 29, such as 28.5, falls to NORMAL.
						if( ( 8F <= currentFrame ) && ( currentFrame <= 28F ) )
						{
							SetExpression( EXPRESSION_ID.ATTACK );
						}
						else if( 29F <= currentFrame )
						{
							SetExpression( EXPRESSION_ID.DAMAGE );
						}
						else
						{
							SetExpression( EXPRESSION_ID.NORMAL );
						}
						updateExpression = false;
					}
					else if( motionId == MOTION_ID.DEAD )
					{
						// DAMAGE from frame 2 until the animator reaches the 008_up state, then
						// NORMAL while it is in that state. IsCurrentMotionIDNameHash reads the
						// hash cached by the GetCurrentMotionID call at the top of this block.
						if( ( 2F <= currentFrame ) && ( IsCurrentMotionIDNameHash(stateNameHashs008Up) == false ) )
						{
							SetExpression( EXPRESSION_ID.DAMAGE );
						}
						else
						{
							SetExpression( EXPRESSION_ID.NORMAL );
						}
						updateExpression = false;
					}
				}
				else if( personID == E_FIX_DEFS_PERSON_ID.ASTRID )
				{
					if( motionId == MOTION_ID.ATTACK )
					{
						if( ( 22F <= currentFrame ) && ( currentFrame <= 35F ) )
						{
							SetExpression( EXPRESSION_ID.ATTACK );
						}
						else
						{
							SetExpression( EXPRESSION_ID.NORMAL );
						}
						updateExpression = false;
					}
					else if( motionId == MOTION_ID.SKILL )
					{
						if( ( 65F <= currentFrame ) && ( currentFrame <= 85F ) )
						{
							SetExpression( EXPRESSION_ID.JOY );
						}
						else
						{
							SetExpression( EXPRESSION_ID.NORMAL );
						}
						updateExpression = false;
					}
					else if( motionId == MOTION_ID.JOY )
					{
						if( 40F <= currentFrame )
						{
							SetExpression( EXPRESSION_ID.JOY );
						}
						else
						{
							SetExpression( EXPRESSION_ID.NORMAL );
						}
						updateExpression = false;
					}
					else if( motionId == MOTION_ID.DAMAGE )
					{
						if( ( 2F <= currentFrame ) && ( currentFrame <= 18F ) )
						{
							SetExpression( EXPRESSION_ID.DAMAGE );
						}
						else
						{
							SetExpression( EXPRESSION_ID.NORMAL );
						}
						updateExpression = false;
					}
					else if( motionId == MOTION_ID.QUEST_CLEAR )
					{
						if( ( 22F <= currentFrame ) && ( currentFrame <= 42F ) )
						{
							SetExpression( EXPRESSION_ID.JOY );
						}
						else
						{
							SetExpression( EXPRESSION_ID.NORMAL );
						}
						updateExpression = false;
					}
					else if( motionId == MOTION_ID.QUEST_FAILURE )
					{
						if( 15F <= currentFrame )
						{
							SetExpression( EXPRESSION_ID.DAMAGE );
						}
						else
						{
							SetExpression( EXPRESSION_ID.NORMAL );
						}
						updateExpression = false;
					}
					else if( motionId == MOTION_ID.DEAD )
					{
						// currentFrame is exactly 0 only on the frame the clock was reset, and
						// that clears the shared marker. After that, the first frame seen in
						// 008_up is recorded.
						if( currentFrame == 0F )
						{
							stateFrameTop008Up = 0F;
						}
						else if( ( stateFrameTop008Up == 0F ) && IsCurrentMotionIDNameHash(stateNameHashs008Up) )
						{
							stateFrameTop008Up = currentFrame;
						}
						// DAMAGE from frame 4 until 008_up starts, then for 27 more frames. If
						// 008_up begins at frame 90, DAMAGE lasts through frame 117 and NORMAL
						// follows.
						if( ( ( stateFrameTop008Up == 0F ) && ( 4F <= currentFrame ) ) ||
							( ( stateFrameTop008Up != 0F ) && ( 27F >= (currentFrame - stateFrameTop008Up) ) ) )
						{
							SetExpression( EXPRESSION_ID.DAMAGE );
						}
						else
						{
							SetExpression( EXPRESSION_ID.NORMAL );
						}
						updateExpression = false;
					}
				}
				else if( personID == E_FIX_DEFS_PERSON_ID.AYESHA )
				{
					if( motionId == MOTION_ID.ATTACK )
					{
						if( ( 10F <= currentFrame ) && ( currentFrame <= 25F ) )
						{
							SetExpression( EXPRESSION_ID.ATTACK );
						}
						else
						{
							SetExpression( EXPRESSION_ID.NORMAL );
						}
						updateExpression = false;
					}
					else if( motionId == MOTION_ID.SKILL )
					{
						if( ( 7F <= currentFrame ) && ( currentFrame <= 20F ) )
						{
							SetExpression( EXPRESSION_ID.JOY );
						}
						else
						{
							SetExpression( EXPRESSION_ID.NORMAL );
						}
						updateExpression = false;
					}
					else if( motionId == MOTION_ID.JOY )
					{
						if( ( 6F <= currentFrame ) && ( currentFrame <= 25F ) )
						{
							SetExpression( EXPRESSION_ID.JOY );
						}
						else
						{
							SetExpression( EXPRESSION_ID.NORMAL );
						}
						updateExpression = false;
					}
					else if( motionId == MOTION_ID.DAMAGE )
					{
						if( ( 2F <= currentFrame ) && ( currentFrame <= 26F ) )
						{
							SetExpression( EXPRESSION_ID.DAMAGE );
						}
						else
						{
							SetExpression( EXPRESSION_ID.NORMAL );
						}
						updateExpression = false;
					}
					else if( motionId == MOTION_ID.QUEST_CLEAR )
					{
						if( currentFrame >= 35F )
						{
							SetExpression( EXPRESSION_ID.JOY );
						}
						else
						{
							SetExpression( EXPRESSION_ID.NORMAL );
						}
						updateExpression = false;
					}
					else if( motionId == MOTION_ID.QUEST_FAILURE )
					{
						if( currentFrame >= 5F )
						{
							SetExpression( EXPRESSION_ID.DAMAGE );
						}
						else
						{
							SetExpression( EXPRESSION_ID.NORMAL );
						}
						updateExpression = false;
					}
					else if( motionId == MOTION_ID.DEAD )
					{
						if( currentFrame == 0F )
						{
							stateFrameTop008Up = 0F;
						}
						else if( ( stateFrameTop008Up == 0F ) && IsCurrentMotionIDNameHash(stateNameHashs008Up) )
						{
							stateFrameTop008Up = currentFrame;
						}
						// Same scheme, with DAMAGE from frame 1 and for 26 frames after 008_up
						// starts.
						if( ( ( stateFrameTop008Up == 0F ) && ( 1F <= currentFrame ) ) ||
							( ( stateFrameTop008Up != 0F ) && ( 26F >= (currentFrame - stateFrameTop008Up) ) ) )
						{
							SetExpression( EXPRESSION_ID.DAMAGE );
						}
						else
						{
							SetExpression( EXPRESSION_ID.NORMAL );
						}
						updateExpression = false;
					}
				}
				else if( personID == E_FIX_DEFS_PERSON_ID.SOPHIE )
				{
					if( motionId == MOTION_ID.ATTACK )
					{
						if( ( 12F <= currentFrame ) && ( currentFrame <= 27F ) )
						{
							SetExpression( EXPRESSION_ID.ATTACK );
						}
						else
						{
							SetExpression( EXPRESSION_ID.NORMAL );
						}
						updateExpression = false;
					}
					else if( motionId == MOTION_ID.SKILL )
					{
						if( ( 38F <= currentFrame ) && ( currentFrame <= 61F ) )
						{
							SetExpression( EXPRESSION_ID.ATTACK );
						}
						else
						{
							SetExpression( EXPRESSION_ID.NORMAL );
						}
						updateExpression = false;
					}
					else if( motionId == MOTION_ID.JOY )
					{
						if( ( 12F <= currentFrame ) && ( currentFrame <= 50F ) )
						{
							SetExpression( EXPRESSION_ID.JOY );
						}
						else
						{
							SetExpression( EXPRESSION_ID.NORMAL );
						}
						updateExpression = false;
					}
					else if( motionId == MOTION_ID.DAMAGE )
					{
						if( ( 2F <= currentFrame ) && ( currentFrame <= 24F ) )
						{
							SetExpression( EXPRESSION_ID.DAMAGE );
						}
						else
						{
							SetExpression( EXPRESSION_ID.NORMAL );
						}
						updateExpression = false;
					}
					else if( motionId == MOTION_ID.QUEST_CLEAR )
					{
						if( 6F <= currentFrame )
						{
							SetExpression( EXPRESSION_ID.JOY );
						}
						else
						{
							SetExpression( EXPRESSION_ID.NORMAL );
						}
						updateExpression = false;
					}
					else if( motionId == MOTION_ID.QUEST_FAILURE )
					{
						// There is no else branch here: before frame 16 no expression is set, so
						// the face keeps whatever was applied last.
						if( currentFrame >= 16F )
						{
							SetExpression( EXPRESSION_ID.DAMAGE );
						}
						updateExpression = false;
					}
					else if( motionId == MOTION_ID.DEAD )
					{
						if( currentFrame == 0F )
						{
							stateFrameTop008Up = 0F;
						}
						else if( ( stateFrameTop008Up == 0F ) && IsCurrentMotionIDNameHash(stateNameHashs008Up) )
						{
							stateFrameTop008Up = currentFrame;
						}
						// Same scheme, with DAMAGE from frame 2 and for 29 frames after 008_up
						// starts.
						if( ( ( stateFrameTop008Up == 0F ) && ( 2F <= currentFrame ) ) ||
							( ( stateFrameTop008Up != 0F ) && ( 29F >= (currentFrame - stateFrameTop008Up) ) ) )
						{
							SetExpression( EXPRESSION_ID.DAMAGE );
						}
						else
						{
							SetExpression( EXPRESSION_ID.NORMAL );
						}
						updateExpression = false;
					}
				}
				else if( personID == E_FIX_DEFS_PERSON_ID.PLACHTA )
				{
					if( motionId == MOTION_ID.ATTACK )
					{
						if( ( 16F <= currentFrame ) && ( currentFrame <= 30F ) )
						{
							SetExpression( EXPRESSION_ID.ATTACK );
						}
						else
						{
							SetExpression( EXPRESSION_ID.NORMAL );
						}
						updateExpression = false;
					}
					else if( motionId == MOTION_ID.SKILL )
					{
						if( ( 14F <= currentFrame ) && ( currentFrame <= 65F ) )
						{
							SetExpression( EXPRESSION_ID.ATTACK );
						}
						else
						{
							SetExpression( EXPRESSION_ID.NORMAL );
						}
						updateExpression = false;
					}
					else if( motionId == MOTION_ID.JOY )
					{
						// JOY for the whole motion, whatever the frame.
						SetExpression( EXPRESSION_ID.JOY );
						updateExpression = false;
					}
					else if( motionId == MOTION_ID.DAMAGE )
					{
						if( ( 3F <= currentFrame ) && ( currentFrame <= 21F ) )
						{
							SetExpression( EXPRESSION_ID.DAMAGE );
						}
						else
						{
							SetExpression( EXPRESSION_ID.NORMAL );
						}
						updateExpression = false;
					}
					else if( motionId == MOTION_ID.QUEST_CLEAR )
					{
						if( 49F <= currentFrame )
						{
							SetExpression( EXPRESSION_ID.JOY );
						}
						else
						{
							SetExpression( EXPRESSION_ID.NORMAL );
						}
						updateExpression = false;
					}
					else if( motionId == MOTION_ID.QUEST_FAILURE )
					{
						SetExpression( EXPRESSION_ID.DAMAGE );
						updateExpression = false;
					}
					else if( motionId == MOTION_ID.DEAD )
					{
						// DAMAGE through frame 60 of DEAD, then NORMAL. This branch does not check
						// for the 008_up state.
						if( currentFrame <= 60F )
						{
							SetExpression( EXPRESSION_ID.DAMAGE );
						}
						else
						{
							SetExpression( EXPRESSION_ID.NORMAL );
						}
						updateExpression = false;
					}
				}

				// Reached only for motions that no per-person branch handled.
				if( updateExpression )
				{
					SetExpression( motionToExpression[(int)motionId] );
				}
			}
		}
	}

	void LateUpdate()
	{
	}


	public GameObject model
	{
		get { return this.gameObject; }
	}

	/// <summary>
	/// Per-person expression timing and weapon handling apply only after this call. Until then,
	/// personID holds the enum's default value.
	/// </summary>
	public void Setup( E_FIX_DEFS_PERSON_ID personID )
	{
		this.personID = personID;
	}

	/// <summary>
	/// AddWeaponOrg only stores the ORG weapon in its slot, so it is destroyed here separately from
	/// the model's own object.
	/// </summary>
	public void Destroy()
	{
		GameObject.DestroyImmediate( this.gameObject );
		if( objWeapon[(int)WPN_TYPE.ORG] != null )
		{
			GameObject.DestroyImmediate( objWeapon[(int)WPN_TYPE.ORG] );
		}
	}

	public void SetColor( Color color )
	{
		// Sets _Color on every material of this renderer, the face material included.
		Array.ForEach( renderer.materials, delegate( Material mat ){ mat.SetColor("_Color", color); } );
	}

	public void SetDefaultColor()
	{
		SetColor( Color.grey );
	}

	/// <summary>
	/// time is the length of one grey-to-colour-and-back cycle in seconds. time 2 gives factorDelta
	/// 1, so factor climbs from 0 to 1 in one second and falls back in the next. A restart puts
	/// factor back at 0.
	/// </summary>
	public void StartColorAnimation( Color color, float time )
	{
		isColorAnim = true;
		this.color = color;
		factor = 0F;
		factorDelta = 2F / time;
	}

	/// <summary>
	/// Stops the pulse and sets every material back to grey.
	/// </summary>
	public void EndColorAnimation()
	{
		isColorAnim = false;
		SetDefaultColor();
	}




	/// <summary>
	/// Writes the motion into the animator's integer parameter. ATTACK, SKILL, JOY, DAMAGE and
	/// ITEM_USE are marked for the one-time reset to 0 in Update, and any other motion clears that
	/// mark. Stored dolls get the same call even when this model has no animator.
	/// </summary>
	public void SetMotionID( MOTION_ID	motionId )
	{
		if( animator != null )
		{
			animator.SetInteger( animatorParamMotionID, (int)motionId );
			if( (motionId == MOTION_ID.ATTACK)
			||	(motionId == MOTION_ID.SKILL)
			||	(motionId == MOTION_ID.JOY)
			||	(motionId == MOTION_ID.DAMAGE)
			||	(motionId == MOTION_ID.ITEM_USE) )
			{
				isReturnLoop = true;
			}
			else
			{
				isReturnLoop = false;
			}
		}
		for( int i = 0 ; i < modelDoll.Length ; i++ )
		{
			if( modelDoll[i] != null )
			{
				modelDoll[i].SetMotionID( motionId );
			}
		}
	}

	/// <summary>
	/// Reads the current state of layer 0 and maps its hash only when it differs from the cached
	/// hash, so repeated calls within a frame cost one comparison. With no animator, it returns the
	/// last cached value.
	/// </summary>
	public MOTION_ID GetCurrentMotionID()
	{
		if( animator != null )
		{
			AnimatorStateInfo	currentInfo	= animator.GetCurrentAnimatorStateInfo( 0 );
			if( currentInfo.nameHash != currentMotionIDNameHash )
			{
				currentMotionID = HashToMotionID( currentInfo.nameHash );
				currentMotionIDNameHash = currentInfo.nameHash;
			}
		}
		return currentMotionID;
	}

	/// <summary>
	/// Compares against the hash cached by the latest GetCurrentMotionID call, not against a fresh
	/// animator read.
	/// </summary>
	private bool IsCurrentMotionIDNameHash( int nameHash )
	{
		return ( currentMotionIDNameHash == nameHash );
	}


	/// <summary>
	/// Shows or hides every stored weapon. For TANTORIS, the model's own weapon00_R and weapon00_L
	/// children take the opposite state. For PLACHTA, the opt_book child follows the weapons.
	/// </summary>
	public void SetActiveWeapon( bool value )
	{
		for( int i = 0 ; i < objWeapon.Length ; i++ )
		{
			if( objWeapon[i] != null )
			{
				objWeapon[i].SetActive( value );
			}
		}
		if( personID == E_FIX_DEFS_PERSON_ID.TANTORIS )
		{
			Transform child = CUIUtl.GetChildTransform( this.transform, "weapon00_R" );
			if( (child != null) && (child.gameObject != null) )
			{
				child.gameObject.SetActive( !value );
			}
			child = CUIUtl.GetChildTransform( this.transform, "weapon00_L" );
			if( (child != null) && (child.gameObject != null) )
			{
				child.gameObject.SetActive( !value );
			}
		}
		else if( personID == E_FIX_DEFS_PERSON_ID.PLACHTA )
		{
			Transform child = CUIUtl.GetChildTransform( this.transform, "opt_book" );
			if( (child != null) && (child.gameObject != null) )
			{
				child.gameObject.SetActive( value );
			}
		}
	}

	/// <summary>
	/// Reports the active flag of the first stored weapon in RIGHT, LEFT, ORG order, or false when
	/// no weapon is stored.
	/// </summary>
	public bool IsActiveWeapon()
	{
		for( int i = 0 ; i < objWeapon.Length ; i++ )
		{
			if( objWeapon[i] != null )
			{
				return objWeapon[i].activeSelf;
			}
		}
		return false;
	}

	/// <summary>
	/// Attaches the weapon to the named child through CUIUtl.SetChild and stores it in the RIGHT
	/// slot. A missing attach point raises an assertion and leaves the slot unchanged.
	/// </summary>
	public void AddWeaponR( GameObject objWp, string attachName )
	{
		Transform child = CUIUtl.GetChildTransform( this.transform, attachName );
		if( child == null )
		{
			Global.Assert( false, "error!! : AddWeapon - attachName = " + attachName );
			return;
		}
		CUIUtl.SetChild( objWp, child.gameObject );
		objWeapon[0] = objWp;
	}

	public void AddWeaponL( GameObject objWp, string attachName )
	{
		Transform child = CUIUtl.GetChildTransform( this.transform, attachName );
		if( child == null )
		{
			Global.Assert( false, "error!! : AddWeapon - attachName = " + attachName );
			return;
		}
		CUIUtl.SetChild( objWp, child.gameObject );
		objWeapon[1] = objWp;
	}

	/// <summary>
	/// Only stores the object and does not attach it; Destroy removes it explicitly.
	/// </summary>
	public void AddWeaponOrg( GameObject objWp )
	{
		objWeapon[2] = objWp;
	}

	/// <summary>
	/// Detaches each weapon to the scene root and clears its slot without destroying it, so the
	/// caller keeps the object.
	/// </summary>
	public void RemoveWeapon()
	{
		for( int i = 0 ; i < objWeapon.Length ; i++ )
		{
			if( objWeapon[i] != null )
			{
				objWeapon[i].transform.parent = null;
				objWeapon[i] = null;
			}
		}
	}

	/// <summary>
	/// An index at or past the shared material count is ignored, and the previous setting stays.
	/// </summary>
	public void SetupExpression( int faceMaterialID )
	{
		if( faceMaterialID < renderer.sharedMaterials.Length )
		{
			this.faceMaterialID = faceMaterialID;
		}
	}

	/// <summary>
	/// Attaches the HORO doll at WEAP_ATTACH_R and the RANYA doll at WEAP_ATTACH_L. If the right
	/// point is missing, neither doll is added. If only the left point is missing, the HORO doll
	/// stays attached.
	/// </summary>
	public void AddDolls( CModel modelHoro, CModel modelRanya )
	{
		Transform	child	= CUIUtl.GetChildTransform(	this.transform, "WEAP_ATTACH_R" );
		if( child == null )
		{
			Global.Assert( false, "error!! : Add Horo - attachName = WEAP_ATTACH_R" );
			return;
		}
		CUIUtl.SetChild( modelHoro.gameObject, child.gameObject );
		modelDoll[0] = modelHoro;

		child = CUIUtl.GetChildTransform( this.transform, "WEAP_ATTACH_L" );
		if( child == null )
		{
			Global.Assert( false, "error!! : Add Ranya - attachName = WEAP_ATTACH_L" );
			return;
		}
		CUIUtl.SetChild( modelRanya.gameObject, child.gameObject );
		modelDoll[1] = modelRanya;
	}

	/// <summary>
	/// Detaches each doll to the scene root and clears its slot without destroying it.
	/// </summary>
	public void RemoveDolls()
	{
		for( int i = 0 ; i < modelDoll.Length ; i++ )
		{
			if( modelDoll[i] != null )
			{
				modelDoll[i].transform.parent = null;
				modelDoll[i] = null;
			}
		}
	}

	public void SetActiveDolls( bool value )
	{
		for( int i = 0 ; i < modelDoll.Length ; i++ )
		{
			if( modelDoll[i] != null )
			{
				modelDoll[i].gameObject.SetActive( value );
			}
		}
	}

	/// <summary>
	/// Checks only the HORO slot.
	/// </summary>
	public bool IsActiveDolls()
	{
		if( modelDoll[0] != null )
		{
			return modelDoll[0].gameObject.activeSelf;
		}
		return false;
	}


	/// <summary>
	/// Moves the face material's main texture offset to the entry for the given expression. It does
	/// nothing until SetupExpression has set a face material.
	/// </summary>
	private	void	SetExpression( EXPRESSION_ID expID )
	{
		if( faceMaterialID == -1 )
		{
			return;
		}

		renderer.materials[faceMaterialID].SetTextureOffset( "_MainTex", offsFaceUV[(int)expID] );
	}


	private	void	UpdateLookAt()
	{
		Transform	transformBone	= CUIUtl.GetChildTransform( this.transform, "Bip01_Head" );
		if( transformBone == null )
		{
			transformBone = CUIUtl.GetChildTransform( this.transform, "Bip01 Head" );
		}
		if( transformBone == null )
		{
			return;
		}

		GameObject	objQuest	= GameObject.Find( "Main Camera" );
		Camera		camera		= objQuest.GetComponent<Camera>();

		Vector3	cameraPos	= camera.transform.position;
		Vector3	cameraRot	= camera.transform.rotation * new Vector3( 0F, 0F, -1000F );
		Vector3	posCamera	= cameraPos + cameraRot;

		Matrix4x4	matrix	= transformBone.worldToLocalMatrix;
		Vector3		pos		= (Vector3)(matrix * (Vector4)posCamera);
		pos.Normalize();

		isLookAt = ( GetCurrentMotionID() == MOTION_ID.QUEST_CLEAR );

		float	targetX, targetZ;
		if( isLookAt )
		{
			float	degX	= Mathf.Atan2( pos.z, pos.y ) * Mathf.Rad2Deg;
			float	degZ	= Mathf.Atan2( -pos.x, Mathf.Sqrt( pos.y * pos.y + pos.z * pos.z ) ) * Mathf.Rad2Deg;

			targetX	= Mathf.Min( vecLookAt.x + 5F, degX );
			targetZ	= Mathf.Min( vecLookAt.z + 5F, degZ );
		}
		else
		{
			if( ( vecLookAt.x == 0F ) && ( vecLookAt.z == 0F ) )
			{
				return;
			}
			targetX	= Mathf.Max( vecLookAt.x - 5F, 0F );
			targetZ	= Mathf.Max( vecLookAt.z - 5F, 0F );
		}

		Quaternion	rotUD	= Quaternion.Euler( new Vector3( 0F, 0F, targetZ ) );
		Quaternion	rotLR	= Quaternion.Euler( new Vector3( targetX, 0F, 0F ) );
		Quaternion	rotLookAt	= rotLR * rotUD;

		transformBone.rotation = transformBone.rotation * rotLookAt;

		vecLookAt.x	= targetX;
		vecLookAt.z	= targetZ;
	}
}
