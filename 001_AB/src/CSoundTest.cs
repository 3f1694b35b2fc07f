/*
 * Shows a debug screen for playing sounds. Awake initializes the core systems when needed and
 * starts loading sound data. Update then steps through three load states: sound effects, voice set
 * 0 and voice set 1. Each state finishes its load before starting the next. OnGUI draws only after
 * all loading is done. It shows a Stop button and scrollable BGM, sound effect and voice lists,
 * and a click on a list entry plays that sound.
 */
using UnityEngine;

public class CSoundTest : MonoBehaviour
{
	/// <summary>
	/// ステート
	/// </summary>
	enum STATE
	{
		SE_DATA_LOAD_WAIT,
		VOICE_DATA_LOAD_WAIT,
		VOICE_DATA_LOAD_WAIT_1,

		SELECT_SOUND,

		NUM,
	};

	Vector2 m_VecList = Vector2.zero;
	Vector2 m_VecListSE = Vector2.zero;
	Vector2 m_VecListVoice = Vector2.zero;

	/// <summary>
	/// Fixed sizes; Start labels each slot by casting its index to the enum, so a slot with no
	/// matching enum value shows just the number.
	/// </summary>
	string[] m_BGMName = new string[23];
	string[] m_SEName = new string[144];

	STATE m_State = STATE.NUM;

	// Use this for initialization
	void Awake ()
	{
		if( !CSystem.IsInitialized (  ) ) {
			CSystem.Initialize (  ) ;
			CAssetBundleURLManager.Initialize (  ) ;
			CGameData.Initialize (  ) ;
		}

		CSoundManager.StartLoading (  ) ;
		m_State = STATE.SE_DATA_LOAD_WAIT ;
	}
	
	void Start () {
		for ( int i = 0; i < m_BGMName.Length ; i++ ) {
			BGM_ID id = (BGM_ID)( i ) ;
			// e.g. i = 7 gives "No.007", five spaces, then the enum name.
			m_BGMName[ i ] = "No." + i.ToString( "000" ) + "     " + id.ToString (  ) ;
		}
		for ( int i = 0; i < m_SEName.Length ; i++ ) {
			SE_ID id = (SE_ID)( i ) ;
			m_SEName[ i ] = "No." + i.ToString( "000" ) + "     " + id.ToString (  ) ;
		}
	}

	void OnGUI (  ) {

		if( m_State != STATE.SELECT_SOUND ) {
			return ;
		}


		if ( GUI.Button( new Rect( 10, 10, 60, 30 ), "Stop" ) ) {
			CSoundManager.Instance.StopAll (  ) ;
		}

		int scrWidth = Screen.width ;
		
		GUI.Box( new Rect( 5, 60, scrWidth - 10, 200 ), "BGMリスト" ) ;

		GUILayout.BeginArea( new Rect( 5, 85, scrWidth - 10, 170 ) ) ;

		m_VecList = GUILayout.BeginScrollView( m_VecList ) ;

		// With -1 passed, SelectionGrid returns -1 unless an entry was clicked this frame.
		int select = GUILayout.SelectionGrid( -1, m_BGMName, 1 ) ;

		GUILayout.EndScrollView (  ) ;

		GUILayout.EndArea (  ) ;
		if ( 0 <= select ) {
			CSoundManager.Instance.PlayBGM( (BGM_ID)select, 0.3f ) ;
			// Returning here skips drawing the lower two lists for the frame of the click.
			return ;
		}

		GUI.Box( new Rect( 5, 270, scrWidth - 10, 200 ), "SEリスト" ) ;
		GUILayout.BeginArea( new Rect( 5, 295, scrWidth - 10, 170 ) ) ;
		
		m_VecListSE = GUILayout.BeginScrollView( m_VecListSE ) ;
		
		select = GUILayout.SelectionGrid( -1, m_SEName, 1 ) ;
		
		GUILayout.EndScrollView (  ) ;
		
		GUILayout.EndArea (  ) ;
		if ( 0 <= select ) {
			CSoundManager.Instance.PlaySE( (SE_ID)select ) ;
		}

		GUI.Box( new Rect( 5, 480, scrWidth - 10, 200 ), "ボイスリスト" ) ;
		GUILayout.BeginArea( new Rect( 5, 505, scrWidth - 10, 170 ) ) ;
		
		m_VecListVoice = GUILayout.BeginScrollView( m_VecListVoice ) ;
		
		select = GUILayout.SelectionGrid( -1, System.Enum.GetNames( typeof( VOICE_ID ) ), 1 ) ;
		
		GUILayout.EndScrollView (  ) ;
		
		GUILayout.EndArea (  ) ;
		if ( 0 <= select ) {
			// Skips names containing "_NUM" after their first character. The value is read with
			// GetValues at the same index, so gaps in the enum's numbers do not matter.
			if( System.Enum.GetNames( typeof( VOICE_ID ) )[ select ].IndexOf( "_NUM" ) <= 0 ){
				CSoundManager.Instance.PlayVoice( (VOICE_ID)System.Enum.GetValues( typeof( VOICE_ID ) ).GetValue( select ) ) ;
			}
		}
		
	}
	// Update is called once per frame
	void Update () {
		switch ( m_State ) {
		case STATE.SE_DATA_LOAD_WAIT :
			// Stays in this state while WaitLoading returns true.
			if( CSoundManager.WaitLoading (  ) ) {
				return ;
			}
			CSoundManager.FinishLoading (  ) ;

			CSoundManager.StartLoadingVoice( 0 ) ;
			m_State = STATE.VOICE_DATA_LOAD_WAIT ;
			break ;
		case STATE.VOICE_DATA_LOAD_WAIT :
			if( CSoundManager.WaitLoadingVoice (  ) ) {
				return ;
			}
			
			CSoundManager.FinishLoadingVoice (  ) ;
			CSoundManager.StartLoadingVoice( 1 ) ;
			m_State = STATE.VOICE_DATA_LOAD_WAIT_1 ;
			break ;
		case STATE.VOICE_DATA_LOAD_WAIT_1 :
			if( CSoundManager.WaitLoadingVoice (  ) ) {
				return ;
			}
			
			CSoundManager.FinishLoadingVoice (  ) ;
			m_State = STATE.SELECT_SOUND ;
			break ;
		default :
			break ;

		}
	}
}
