/*===============================================*/
/**	@file		CModelMain.cs.
 *	@brief		Model Main.
 *	@attention	/assets/sstr/_test/.
 *	@date   	2013/01/11	新規作成
 *				2013/01/12	エフェクトタイプ追加
 *	@version	v3.0.0
 */
/*===============================================*/

using UnityEngine;



/*!	@class	CModelMain
 *	@brief	Model Main. */
public class CModelMain : MonoBehaviour
{
	// Model.
	private CModel model;

	// Atlas.
	public Texture2D[]	atlasTextures;
	public Texture2D	atlas;

	// 次のフレームで攻撃モーションを再生する.
	private static bool	playAttackNext	= false;

	/// <summary>
	/// Initializes the system, game data and the system message table, then creates one character
	/// model from the fixed IDs 900 and 272, the same two-ID call that CProfiler makes with default
	/// character and weapon model IDs.
	/// </summary>
	void Start()
	{
		CSystem.Initialize();
		CGameData.Initialize();
		CMessageManager.Load( MSG_DATA_TYPE.SYSTEM );

		this.model = CSingleton<CModelManager>.Instance.CreateCharacterModel( 900, 272, false );
	}

	void Update()
	{
		// Every key below is ignored while no model exists.
		if( this.model != null )
		{
			// A flag set on the frame M is released plays the attack motion one frame later, so
			// WAIT is applied for one frame first; the flag is static, so all instances share it.
			if( playAttackNext )
			{
				playAttackNext	= false;
				this.model.SetMotionID( MOTION_ID.ATTACK );
			}

			// モーション.
			if( Input.GetKeyDown("a") )			this.model.SetMotionID( MOTION_ID.ATTACK );
			else if( Input.GetKeyDown("s") )	this.model.SetMotionID( MOTION_ID.SKILL );
			else if( Input.GetKeyDown("j") )	this.model.SetMotionID( MOTION_ID.JOY );
			else if( Input.GetKeyDown("m") )	this.model.SetMotionID( MOTION_ID.MOVE );
			else if( Input.GetKeyUp("m") )
			{
				// The motion keys form one else-if chain, so at most one of them is handled per
				// frame, and key-down checks are tested before key-up checks.
				this.model.SetMotionID( MOTION_ID.WAIT );
				playAttackNext	= true;
			}
			else if( Input.GetKeyUp("d") )		this.model.SetMotionID( MOTION_ID.DAMAGE );
			else if( Input.GetKeyUp("c") )		this.model.SetMotionID( MOTION_ID.QUEST_CLEAR );
			else if( Input.GetKeyUp("f") )		this.model.SetMotionID( MOTION_ID.QUEST_FAILURE );
			else if( Input.GetKeyUp("e") )		this.model.SetMotionID( MOTION_ID.DEAD );
			else if( Input.GetKeyUp("u") )		this.model.SetMotionID( MOTION_ID.ITEM_USE );
			else if( Input.GetKeyUp("w") )		this.model.SetMotionID( MOTION_ID.WAIT );
			else if( Input.GetKeyUp("t") )		this.model.SetMotionID( MOTION_ID.WAIT_TOWN );

			// L sits outside the chain, so it can toggle the dolls in the same frame as a motion
			// change.
			if( Input.GetKeyDown("l") )	this.model.SetActiveDolls( !this.model.IsActiveDolls() );
		}
	}

	// フェイス.
	private enum FACE
	{
		/// <summary>
		/// NUM follows the last face, so its value (4) is the number of faces before it.
		/// </summary>
		NONE,
		ATTACK,
		DAMAGE,
		JOY,
		NUM,
	}
}
