/*
 * Animates one collectible marker by hand each frame: while appearing it tilts up from lying flat
 * with a small scale bounce, it can replay that motion backwards to go away, and when collected it
 * lifts and spins before hiding. PopUp, Get and Lose only set flags, and Update reads them in a
 * fixed priority: got, then popped, then winding animationCounter back down, then idle. Every
 * branch yields a tilt, height offset, Y angle and scale, and the shared tail turns these into the
 * transform.
 */
using UnityEngine;

public class CPopUpBehaviour : MonoBehaviour
{
	//--------------------------------------------------------------
	//
	//	定数
	//
	//--------------------------------------------------------------
	public const int	GET_ANIMATION_TERM					= 44;						// 取得アニメーションにかける時間

	/// <summary>
	/// The pop curve reaches its final frame at GetFrame(40): a 10-frame tilt up, a 14-frame
	/// overshoot, then a 16-frame settle.
	/// </summary>
	private const int	POP_ANIMATION_TERM					= 40;						// 現れるアニメーションにかける時間

	/// <summary>
	/// The resting tilt after popping; the overshoot phase swings to ROTATION_ANGLE_X -
	/// ROTATION_ANGLE_DX, which is 50 degrees, before settling here.
	/// </summary>
	private const float	ROTATION_ANGLE_X					= 70.0f;					// X回転軸の最大角度
	private const float	ROTATION_ANGLE_DX					= 20.0f;					// X方向ゆらぎの最大角度
	private const float	ROTATION_ANGLE_Y					= 35.0f;					// Y回転軸の最大角度
	
	//--------------------------------------------------------------
	//
	//	メンバ変数
	//
	//--------------------------------------------------------------
	private bool isPopped;									// 現れている状態にあるか？
	/// <summary>
	/// Frames left to wait after PopUp before the tilt starts; the marker stays flat while it
	/// counts down.
	/// </summary>
	private int popTime;


	private bool isGotten;									// 取得状態にあるか
	private bool isLost;									// 消失状態にあるか
	/// <summary>
	/// Shared by the get, pop and reverse paths; Get resets it to 0, and Lose or a negative PopUp
	/// time lets it run back down.
	/// </summary>
	private int animationCounter;							// アニメーションカウンタ

	// Use this for initialization
	void Start ()
	{
		isGotten				= false;
		isLost					= false;
		animationCounter		= 0;
		this.transform.position	= new Vector3(this.transform.position.x, 0, this.transform.position.z);
		// Starts flat on the ground, which matches the idle pose Update produces: tilt 0 becomes
		// 90 after the flip, and cos(90°) puts the height at 0.
		this.transform.rotation	= Quaternion.Euler(90,0,0);
	}
	
	// Update is called once per frame
	void Update ()
	{
		float above = 0.0f;
		float rotationAngle = 0.0f;
		float rotationAngleY = ROTATION_ANGLE_Y;
		float curBodyScale = 1.0f;

		//「エッググレード取得」中？
		if (isGotten)
		{
			// After the flip at the end of Update this gives an X rotation of 0, so the marker
			// stands upright while it spins.
			rotationAngle = 90.0f;

			if (animationCounter < CSystem.GetFrame(GET_ANIMATION_TERM))
			{
				animationCounter++;

				if (animationCounter < CSystem.GetFrame(10))
				{
					above = 1.5f;
				}
				else if (animationCounter < CSystem.GetFrame(20))
				{
					float work = (float)(animationCounter - CSystem.GetFrame(10)) / CSystem.GetFrame(10);
					above = 1.5f;
					// The Y angle sweeps 0 to 148 here and then continues to 930 and 984, about
					// 2.7 full turns in all.
					rotationAngleY = 148.0f * work;
				}
				else if (animationCounter < CSystem.GetFrame(36))
				{
					float work = (float)(animationCounter - CSystem.GetFrame(20)) / CSystem.GetFrame(16);
					above = 1.5f + 0.8f * work;
					rotationAngleY = 148.0f + 782.0f * work;
				}
				else
				{
					float work = (float)(animationCounter - CSystem.GetFrame(36)) / CSystem.GetFrame(8);
					above = 2.3f + 0.1f * work;
					rotationAngleY = 930.0f + 54.0f * work;
				}
			}
			else
			{
				isGotten = false;
				// Get always ends by hiding the object, whatever the pop state was.
				this.gameObject.SetActive(false);
			}
		}
		//ポイント取得した時間から時間が経っていない場合
		else if (isPopped)
		{
			if (popTime > 0)
			{
				// rotationAngle stays at its default of 0 during the delay, so the marker lies
				// flat.
				popTime--;
			}
			else if (animationCounter < CSystem.GetFrame(POP_ANIMATION_TERM))
			{
				animationCounter++;

				if (animationCounter < CSystem.GetFrame(10))
				{
					float work = (float)(animationCounter) / CSystem.GetFrame(10);
					rotationAngle = 90.0f * work;
					curBodyScale = 1.0f - 0.1f * work;
				}
				else if (animationCounter < CSystem.GetFrame(24))
				{
					float work = (float)(animationCounter - CSystem.GetFrame(10)) / CSystem.GetFrame(14);
					// For example, halfway through this phase (work 0.5) the tilt is 70 and the
					// scale is 1.0, on its way to 50 and 1.1.
					rotationAngle = Mathf.Lerp(90.0f, ROTATION_ANGLE_X - ROTATION_ANGLE_DX, work);
					curBodyScale = 0.9f + 0.2f * work;
				}
				else
				{
					float work = (float)(animationCounter - CSystem.GetFrame(24)) / CSystem.GetFrame(16);
					rotationAngle = Mathf.Lerp(ROTATION_ANGLE_X - ROTATION_ANGLE_DX, ROTATION_ANGLE_X, work);
					curBodyScale = 1.1f - 0.1f * work;
				}
			}
			else
			{
				rotationAngle = ROTATION_ANGLE_X;
			}
		}
		else if (animationCounter > 0)
		{
			// Decrementing through the same three formulas as the pop path plays the appearance
			// backwards, ending flat at counter 0.
			animationCounter--;

			if (animationCounter < CSystem.GetFrame(10))
			{
				float work = (float)(animationCounter) / CSystem.GetFrame(10);
				rotationAngle = 90.0f * work;
				curBodyScale = 1.0f - 0.1f * work;
			}
			else if (animationCounter < CSystem.GetFrame(24))
			{
				float work = (float)(animationCounter - CSystem.GetFrame(10)) / CSystem.GetFrame(14);
				rotationAngle = Mathf.Lerp(90.0f, ROTATION_ANGLE_X - ROTATION_ANGLE_DX, work);
				curBodyScale = 0.9f + 0.2f * work;
			}
			else
			{
				float work = (float)(animationCounter - CSystem.GetFrame(24)) / CSystem.GetFrame(16);
				rotationAngle = Mathf.Lerp(ROTATION_ANGLE_X - ROTATION_ANGLE_DX, ROTATION_ANGLE_X, work);
				curBodyScale = 1.1f - 0.1f * work;
			}
		}
		else
		{
			rotationAngle = 0.0f;
			if (isLost)
			{
				// The object is only hidden after Lose once the reverse animation has fully wound
				// down; a negative PopUp time winds it down but keeps it active.
				this.gameObject.SetActive(false);
			}
		}

		rotationAngle = 90.0f - rotationAngle;
		// The height keeps the lower edge on the ground as the marker tilts: a final X angle of 20
		// at scale 1 gives 0.5 × cos(20°) ≈ 0.47, plus the lift from the get animation.
		this.transform.position	= new Vector3(this.transform.position.x, 0.5f * curBodyScale * Mathf.Cos(Mathf.PI * rotationAngle / 180.0f) + above , this.transform.position.z);
		this.transform.rotation = Quaternion.Euler(rotationAngle,rotationAngleY,0);
		this.transform.SetLocalScale(curBodyScale);
	}

	// ポイント発行開始
	public void PopUp(int time)
	{
		isLost = false;

		if (time >= 0)
		{
			isPopped = true;
			// A negative time skips the delay entirely and clears isPopped, which makes Update
			// wind the counter back toward 0.
			popTime = CSystem.GetFrame(time);
		}
		else
		{
			isPopped = false;
		}
	}

	// ポイント取得アニメーション
	public void Get()
	{
		isGotten = true;
		// The counter restarts at 0 so the get curve always plays in full, even if it interrupts a
		// pop in progress.
		animationCounter = 0;
	}

	// ポイント消失
	public void Lose()
	{
		isPopped = false;
		// isPopped is cleared so Update rewinds the pop animation; isLost then hides the object
		// once the counter reaches 0.
		isLost = true;
	}
}
