/*
 * Raises and lowers a coloured gate object on one map panel. SetSwitchOn only records the wanted
 * state; repeated Update calls then animate the object's height toward it over ten frames, with an
 * optional sound and effect at the start.
 */
using UnityEngine;

public class CQuestGate {

	public enum COLOR {
		NONE = -1,	// 色なし（ゲートに関係しないマス）
		RED = 0,
		BLUE,
		YELLOW,
		GREEN,

		NUM,
	};

	private const float HEIGHT = 1.25f;
	private const int ANIMATION_TERM = 10;
	
	bool switchOn;
	SVectorI2 location;
	COLOR color;

	bool toOn;
	int animationCounter;	// 0は何もしていない

	GameObject gateObject;

	public CQuestGate( GameObject gatePrefab, int nX, int nZ, COLOR color ) {
		this.switchOn = false;

		this.location.x = nX;
		this.location.y = nZ;
		
		// Colours outside RED to GREEN assert and fall back to RED.
		if( !IsColorValid( color ) ) {
			Global.Assert( false );
			color = COLOR.RED;
		}
		this.color = color;

		this.animationCounter = 0;
		this.toOn = false;

		Vector3 position = CQuest.GetPanelPosition( nX, nZ );
		position.y = 0.5f * HEIGHT;

		gateObject = (GameObject)GameObject.Instantiate( gatePrefab, position, Quaternion.identity );
		gateObject.transform.forward = Camera.main.transform.forward;
		// The first UV argument steps by 0.125 per colour index, so each colour reads a different
		// region.
		GLow.SetMeshUV( gateObject, 0.125f * (int)color, 0.1875f, 0.125f, 0.3125f );
		gateObject.SetActive( switchOn );
	}

	public static bool IsColorValid( COLOR color ) {
		return ( color >=COLOR.RED && color < COLOR.NUM );
	}

	public bool IsSwitchOn() {
		return switchOn;
	}

	public void SetSwitchOn( bool switchOn ) {
		this.switchOn = switchOn;
	}

	public SVectorI2 GetLocation() {
		return this.location;
	}

	public COLOR GetColor() {
		return this.color;
	}

	public float Update( bool withEffect ) {
		// A new transition starts only when idle. While one runs, switch changes are ignored until
		// it ends, and when there is nothing to do the result is 1.
		if( animationCounter == 0 ) {
			if( switchOn && !gateObject.activeSelf ) {
				toOn = true;

				if( withEffect ) {
					CSoundManager.Instance.PlaySE( SE_ID.AURA07 );
					CSingleton<CEffectManager>.Instance.CreateEffect( EFFECT_ID.WARP_A_00, CQuestMap.GetPanelPosition( location ), Quaternion.identity );
				}
			}
			else if( !switchOn && gateObject.activeSelf ) {
				toOn = false;

				if( withEffect ) {
					CSoundManager.Instance.PlaySE( SE_ID.AURA07 );
					CSingleton<CEffectManager>.Instance.CreateEffect( EFFECT_ID.WARP_A_00, CQuestMap.GetPanelPosition( location ), Quaternion.identity );
				}
			}
			else {
				return 1.0f;
			}
		}

		gateObject.SetActive( true );

		animationCounter++;
		// On the fifth frame of raising, p = 0.5, the height is 0.625 and the centre y is 0.3125.
		// The centre stays at half the scaled height, as in the constructor.
		float p = (float)animationCounter/(float)ANIMATION_TERM;
		float h = HEIGHT;
		if( toOn ) {
			h = h * p;
		}
		else {
			h = h * ( 1.0f - p );
		}
		
		gateObject.transform.SetPosY( 0.5f * h );
		gateObject.transform.SetLocalScaleY( h );
		
		if( animationCounter >= ANIMATION_TERM ) {
			animationCounter = 0;
			
			// A lowering gate is hidden only once its height has reached 0.
			if( !toOn ) {
				gateObject.SetActive( false );
			}
			
			return 1;
		}

		return p;
	}
}
