/*
 * Decides from a tutorial count whether the tutorial is over, and from that whether a CLimitList
 * is cleared or its invisible wall is kept on. The scene value is used only to build the manager
 * ID.
 */
namespace TUTORIAL_COUNT
{
	/// <summary>
	/// チュートリアル回数(イベントデータの値3)による進行の管理.
	/// 回数とシーンの組ごとに一つの管理IDを持ち、回数が終端のパラメータに届いたらチュートリアルは終わり.
	/// </summary>
	public class CTutorialCountData
	{
		/// <summary>チュートリアルが終わっているか.</summary>
		public bool IsFinish( int count, CSceneManager.SCENE scene )
		{
			// Finished once count reaches the fixed end parameter; with an end value of 5, counts
			// 5 and above are finished.
			return count >= CGameData.GetFixedParameterData( (int)DefsFixEnum.E_FIX_DEFS_ADJUST_PARAM_ID.TUTORIAL_COUNT_END ).intValue;
		}

		/// <summary>管理ID(回数かシーンが変わると変わる).</summary>
		public int GetManagerID( int count, CSceneManager.SCENE scene )
		{
			// Each count/scene pair gets its own ID while scene stays below NUM; with NUM of 10,
			// count 2 in scene 3 gives 23.
			return count * (int)CSceneManager.SCENE.NUM + (int)scene;
		}

		/// <summary>制限を始める. 終わったチュートリアルでは制限を外す.</summary>
		public void TutorialStart( ref CLimitList limitter, int count, CSceneManager.SCENE scene )
		{
			if( IsFinish( count, scene ) )
			{
				limitter.Clear();
			}
		}

		/// <summary>制限を続ける(毎フレーム外される壁を戻す).</summary>
		public void TutorialUpdate( ref CLimitList limitter, int count, CSceneManager.SCENE scene )
		{
			// Both checks let a limiter without a wall, or a wall without CInvisibleSetting, pass
			// without effect.
			if( limitter.invisibleWall != null && limitter.invisibleWall.GetComponent<CInvisibleSetting>() != null )
			{
				limitter.invisibleWall.GetComponent<CInvisibleSetting>().SetActive( true );
			}
		}

		/// <summary>システム画面からチュートリアルを操作する場合: 画面を制限しない.</summary>
		public void SystemSpecialTutorial( ref CLimitList limitter, int count )
		{
			limitter.Clear();
		}
	}
}
