/*
 * Keeps a tutorial's touch restriction as a wall object reference, which Clear switches off
 * through its CInvisibleSetting component, plus CArrow, which builds, turns, places, shows and
 * destroys one pointing arrow object. CheckConnect tells whether a wall that was placed has since
 * been destroyed.
 */
using UnityEngine;

namespace TUTORIAL_COUNT
{
	/// <summary>
	/// チュートリアル中の操作制限.
	/// 指定した場所以外のタッチを遮る壁(CInvisibleSetting)と、そこを指し示す矢印.
	/// </summary>
	public class CLimitList
	{
		/// <summary>タッチを遮る壁.</summary>
		public GameObject invisibleWall = null;

		/// <summary>
		/// 矢印.
		/// 向きはイベントの矢印と同じ(下0度、右90度、上180度、左270度)で、指定があれば向きに揺れる.
		/// </summary>
		public class CArrow
		{
			private GameObject arrowObject = null;	// 矢印本体.

			public CArrow( Vector2 position, EVENT.SPECIAL direction, GameObject parent, bool isBobbing )
			{
				arrowObject = new GameObject( "TutorialArrow" );
				// Without a parent the arrow sits at the scene root, where its local position is
				// also its world position.
				if( parent != null )
				{
					arrowObject.transform.parent = parent.transform;
				}

				// Any direction other than up, left or right, including ARROW_D, keeps 0 degrees.
				float degree = 0.0f;
				if( direction == EVENT.SPECIAL.ARROW_U )
					degree = 180.0f;
				else if( direction == EVENT.SPECIAL.ARROW_L )
					degree = 270.0f;
				else if( direction == EVENT.SPECIAL.ARROW_R )
					degree = 90.0f;
				arrowObject.transform.SetLocalRotZ( degree );
				arrowObject.transform.SetLocalPosXY( position.x, position.y );

				// 揺らす(CArrowBobbingはTweenScaleと対で動く).
				if( isBobbing )
				{
					arrowObject.AddComponent<TweenScale>();
					arrowObject.AddComponent<CArrowBobbing>().SetOriginPosition( position );
				}
			}

			/// <summary>表示中か.</summary>
			public bool Active
			{
				get { return arrowObject != null && arrowObject.activeSelf; }
				set
				{
					if( arrowObject != null )
					{
						arrowObject.SetActive( value );
					}
				}
			}

			/// <summary>対象からの相対位置に置く.</summary>
			public void SetRelativePoint( Vector2 point, GameObject target )
			{
				// Does nothing once the arrow is deleted or when no target is given.
				if( arrowObject == null || target == null )
				{
					return;
				}

				Vector3 position = target.transform.position;
				Vector2 origin = new Vector2( position.x + point.x, position.y + point.y );
				// With bobbing, the new point becomes the bobbing origin instead of being written
				// to the transform. The point is the target's world position plus the offset: a
				// target at (10, 5) and a point of (0, 2) give (10, 7).
				CArrowBobbing bobbing = arrowObject.GetComponent<CArrowBobbing>();
				if( bobbing != null )
				{
					bobbing.SetOriginPosition( origin );
				}
				else
				{
					arrowObject.transform.SetLocalPosXY( origin.x, origin.y );
				}
			}

			/// <summary>消す.</summary>
			public void Delete()
			{
				if( arrowObject != null )
				{
					Object.Destroy( arrowObject );
					// Nulling the field makes Active read false and turns later Delete and
					// SetRelativePoint calls into no-ops.
					arrowObject = null;
				}
			}
		}

		/// <summary>
		/// 壁がまだシーンにあるか.
		/// 壁を置いていなければ制限はなく、置いた壁がシーン切り替えで消えていれば繋ぎ直しが要る.
		/// </summary>
		public bool CheckConnect()
		{
			// Unity's overloaded != treats a destroyed object as null, while ReferenceEquals tests
			// the C# reference itself. So this is false only when a wall was assigned and has
			// since been destroyed; a never-set or cleared field gives true.
			return ReferenceEquals( invisibleWall, null ) || invisibleWall != null;
		}

		/// <summary>制限を外す.</summary>
		public void Clear()
		{
			if( invisibleWall != null && invisibleWall.GetComponent<CInvisibleSetting>() != null )
			{
				invisibleWall.GetComponent<CInvisibleSetting>().SetActive( false );
			}
			// The reference is dropped even when the wall was already destroyed, so CheckConnect
			// returns true afterwards.
			invisibleWall = null;
		}
	}
}
