/*
 * Draws one integer as up to six digit sprites and animates it moving and then disappearing. The
 * constructor builds a child container and six UISprite objects under a fixed NumberUI path.
 * Display writes the digits least significant first, adds a sign sprite when needed, hides the
 * rest, and lays them out right to left around the given x at a scale that depends on the type.
 * Update is called once per frame: it moves the sprites vertically during the move term, waits,
 * and then clears and returns true.
 */
using UnityEngine;

public class CUIQuestNumber
{
	/// <summary>
	/// arrayColor is indexed by these values in order, one colour per value before NUM.
	/// </summary>
	public enum TYPE
	{
		DAMAGE = 0,
		CRITICAL_DAMAGE,
		STRENGTHENING_DAMAGE,
		ADDITIONAL_DAMAGE,
		HEAL,
		DAMAGE_CUT,

		NUM
	}

//==============================================================================

	static readonly Color[] arrayColor =
	{
		new Color( 248.0f / 255.0f, 248.0f / 255.0f, 248.0f / 255.0f ),
		new Color( 255.0f / 255.0f, 78.0f / 255.0f, 0.0f / 255.0f ),
		new Color( 255.0f / 255.0f, 78.0f / 255.0f, 0.0f / 255.0f ),
		new Color( 248.0f / 255.0f, 248.0f / 255.0f, 248.0f / 255.0f ),
		new Color( 0.0f / 255.0f, 255.0f / 255.0f, 108.0f / 255.0f ),
		new Color( 0.0f / 255.0f, 108.0f / 255.0f, 255.0f / 255.0f )
	};

	/// <summary>
	/// Six sprites cap the output, so digits plus any sign must fit: -12345 uses all six, and
	/// 123456 leaves no room for a sign.
	/// </summary>
	const int NUM_FIGURE = 6;

	public const int WIDTH    = 52;
	public const int HEIGHT   = 72;
	/// <summary>
	/// Both terms pass through CSystem.GetFrame before use, so the real frame counts depend on that
	/// conversion.
	/// </summary>
	public const int MOVE_TERM  = 30;
	public const int WAIT_TERM  = 30;

	Vector2 position;
	TYPE    type;
	int     figure;

	GameObject[] arraySprite;

	int animationCounter;

	public CUIQuestNumber( int index, UIAtlas atlas, int depth )
	{
		position = Vector2.zero;
		type     = TYPE.DAMAGE;
		figure   = 0;
		// Each instance adds its own container under this path, named NumberUI followed by its
		// index.
		GameObject parent = GameObject.Find( "/UI Root (2D)/Camera/Anchor/Panel/NumberUI" );
		GameObject parentUI = NGUITools.AddChild( parent );
		parentUI.name = "NumberUI" + index;
		
		arraySprite = new GameObject[ NUM_FIGURE ];
		for ( int i = 0; i < NUM_FIGURE; ++i )
		{
			GameObject obj = NGUITools.AddChild( parentUI );
			obj.name = "number" + i;
			
			UISprite component = obj.AddComponent<UISprite>();
			component.atlas      = atlas;
			// Sprites start without a sprite name until Display assigns one.
			component.spriteName = null;
			component.type       = UISprite.Type.Simple;
			component.width      = WIDTH;
			component.height     = HEIGHT;
			component.depth      = depth;
			
			arraySprite[ i ] = obj;
		}
		animationCounter = 0;
	}

	// 描画.
	public void Display( float sX, float sY, TYPE type, int number, bool isEventBonus )
	{
		position.x = sX;
		position.y = sY;
		this.type  = type;

		Color color = arrayColor[ (int)type ];

		// ADDITIONAL_DAMAGE always gets a plus sign. A negative number gets a minus sign and is
		// drawn as its absolute value; if both apply, the plus sign name is used.
		bool isPlus = ( type == TYPE.ADDITIONAL_DAMAGE );
		bool isMinus = false;
		if( number < 0 )
		{
			isMinus = true;
			number = -number;
		}

		figure = 0;
		int i = 0;
		for ( ; i < NUM_FIGURE; ++i )
		{
			// The i != 0 test still draws a single '0' for zero. For 305, sprites 0, 1 and 2 get
			// 5, 0 and 3, then the number reaches 0 and figure ends at 3. Values longer than six
			// digits keep only their low six digits.
			if ( i != 0 && number == 0 ){
				break;
			}

			UISprite sprite = arraySprite[ i ].GetComponent<UISprite>();
			sprite.spriteName = "04_prt_map_num_" + ( number % 10 );
			sprite.color      = color;
			arraySprite[ i ].SetActive( true );

			number /= 10;
			figure++;
		}

		// 符号.
		if( isPlus || isMinus )
		{
			// If the digits already fill all six sprites, there is no room for the sign, so it
			// asserts and the sign is dropped.
			if( i < NUM_FIGURE ){
				UISprite sprite = arraySprite[ i ].GetComponent<UISprite>();
				sprite.spriteName = isPlus ? "04_prt_map_num_+" : "04_prt_map_num_-";
				sprite.color      = color;
				arraySprite[ i ].SetActive( true );
				figure++;
				i++;
			}
			else {
				Global.Assert( false );
			}
		}

		// 残りを非表示.
		for ( ; i < NUM_FIGURE; ++i )
		{
			arraySprite[ i ].SetActive( false );
		}

		// ダメージ.
		float rate = ( ( type == TYPE.CRITICAL_DAMAGE || type == TYPE.STRENGTHENING_DAMAGE ) ? 1.5f : 1.0f );

		// Critical and strengthening damage draw at 1.5 scale and the other types at 1.0. An event
		// bonus overrides this to 2.0 for critical damage and 1.5 for every other type.
		if ( isEventBonus )
		{
			rate = ( (type == TYPE.CRITICAL_DAMAGE) ? 2.0f : 1.5f );
		}
		
		float grid = (float)(WIDTH *  rate);
		
		// 表示位置を調整.
		sX += grid * ( figure - 1 ) / 2;
		// Sprite 0 holds the ones digit, so layout starts on the right: x first moves right by
		// half the total span and then steps left by grid each time. Three digits at scale 1 from
		// x=0 land at 52, 0 and -52, and a sign takes the leftmost place.
		for ( i = 0; i < figure; ++i )
		{
			arraySprite[ i ].transform.localPosition = new Vector3( sX, sY, 0.0f );
			arraySprite[ i ].transform.SetLocalScale( rate );
			sX -= grid;
		}
		// Restarts the animation so the next Update begins the move from the start.
		animationCounter = 0;
	}

	// アップデート.
	public bool Update()
	{
		if ( animationCounter <= CSystem.GetFrame( MOVE_TERM ) )
		{
			// Over the move term, y goes linearly from 36 to 36 - HEIGHT = -36 relative to
			// position.y and is 0 halfway. HEAL negates it so it runs from -36 to 36.
			float y = (36.0f - HEIGHT * animationCounter / (float)CSystem.GetFrame( MOVE_TERM ));
			if ( type == TYPE.HEAL )
			{
				y = -y;
			}
			
			foreach ( GameObject obj in arraySprite )
			{
				// All six sprites get the new y, hidden ones included, and each keeps the x that
				// Display set.
				obj.transform.localPosition = new Vector3( obj.transform.localPosition.x, position.y + y, 0.0f );
			}
		}
		else if ( animationCounter > CSystem.GetFrame( MOVE_TERM + WAIT_TERM ) )
		{
			// Once the counter passes both terms the number is cleared and the counter stops
			// advancing, so later calls keep returning true until Display resets it.
			Clear();
			return true;
		}
		animationCounter++;
		return false;
	}

	public void Clear()
	{
		// Only visibility and the figure count are reset; sprite names and positions are left as
		// they were.
		figure = 0;
		foreach ( GameObject obj in arraySprite )
			obj.SetActive( false );
	}
}
