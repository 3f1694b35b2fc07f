using UnityEngine;

/// <summary>
/// 画面をつつめるように表示するスクリーンマスク
/// シーン全体のUIを操作不能にする時等に使用する
/// </summary>
public static class CUIScreenMask {
	// マスクの表示順
	public enum SCREEN_DEPTH {
		TOP = 1000,		// 全ての画面より手前
	}

	private class CData {
		public bool isAvtive					= false;
		public int depth						= -1;
		public bool isActiveColorMask			= false;
		public Color colColorMask				= new Color(0, 0, 0);
		public bool isActiveTouchMask			= false;
		
		public void Set(
			bool isAvtive,
			int depth,
			bool isActiveColorMask,
			Color colColorMask,
			bool isActiveTouchMask) {
				this.isAvtive				= isAvtive;
				this.depth					= depth;
				this.isActiveColorMask		= isActiveColorMask;
				this.colColorMask			= colColorMask;
				this.isActiveTouchMask		= isActiveTouchMask;
		}
	}
	
	static GameObject _screenMask		= null;
	static UISprite _mask				= null;
	
	private static CData _data				= new CData();
	
	/// <summary>
	/// Looked up by scene path on first use and cached; if the path is missing it stays null and
	/// every member below throws.
	/// </summary>
	public static GameObject screenMask {
		get {
			if( _screenMask == null ) {
				GameObject targetGO = GameObject.Find("UI Root (2D)/Camera/Anchor/Panel");
				
				if (targetGO != null)
					_screenMask				= targetGO.transform.Find("ScreenMask").gameObject;
			}
			return _screenMask;
		}
	}
	
	static UISprite mask {
		get {
			if( _mask == null ) {
				// Caching assumes the mask object survives; if it is destroyed, the Unity null
				// check makes both getters look it up again.
				_mask = screenMask.GetComponent<UISprite>();
			}
			return _mask;
		}
	}
	
	/// <summary>
	/// 自身の表示状態を切り替える
	/// </summary>
	/// <param name='value'>
	/// 表示するかどうか
	/// </param>
	public static void SetActive( bool value ) {
		screenMask.SetActive( value );
	}
	/// <summary>
	/// 自身が表示されているかどうかを得る
	/// </summary>
	/// <returns>
	/// 表示されているかどうか
	/// </returns>
	public static bool IsActive() {
		return screenMask.activeSelf;
	}

	/// <summary>
	/// 表示の順番を指定する
	/// </summary>
	/// <param name='depth'>
	/// 順番
	/// </param>
	public static void SetDepth( int depth ) {
		mask.depth = depth;
	}
	
	/// <summary>
	/// 色のついたマスクを表示するかどうか
	/// </summary>
	/// <param name='value'>
	/// 表示するかどうか
	/// </param>
	public static void SetActiveColorMask( bool value ) {
		// Disabling the sprite hides only the colour, while the collider can still block touches.
		mask.enabled = value;
	}
	/// <summary>
	/// 色のついたマスクの色を指定する
	/// </summary>
	/// <param name='col'>
	/// 色
	/// </param>
	public static void SetColorColorMask( Color col ) {
		mask.color = col;
	}
	
	/// <summary>
	/// シーン内のタッチの入力を受け付けるかどうか
	/// </summary>
	/// <param name='value'>
	/// 受け付けるかどうか
	/// </param>
	public static void SetActiveTouchMask( bool value ) {
		// The collider catches touches so widgets under the mask get no input.
		screenMask.collider.enabled = value;
	}
	
	/// <summary>
	/// 現在使われている値を保存しておく
	/// </summary>
	public static void Push() {
		// Holds a single saved state: a second Push overwrites the first, so nested Push/Pop pairs
		// do not restore the outer state.
		_data.Set(
			IsActive(),
			mask.depth,
			mask.enabled,
			mask.color,
			screenMask.collider.enabled);
	}
	/// <summary>
	/// Pushしていた値に戻す
	/// </summary>
	public static void Pop() {
		// Before any Push the defaults apply: hidden, depth -1, no colour, no touch block.
		SetActive( _data.isAvtive );
		SetDepth( _data.depth );
		SetActiveColorMask( _data.isActiveColorMask );
		SetColorColorMask( _data.colColorMask );
		SetActiveTouchMask( _data.isActiveTouchMask );
	}
}
