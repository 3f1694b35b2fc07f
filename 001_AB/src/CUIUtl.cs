/*
 * Static helpers for an NGUI interface. They compute anchor offsets from widget, panel or screen
 * sizes. They walk GameObject hierarchies to toggle activity, change layers, reparent objects and
 * shift widget depth, and they edit sprites and labels. They also run scale, slide and fade tweens
 * that destroy themselves when they finish. Each nested dialog class holds one panel reference:
 * OpenDialog creates the panel through the CUIManager singleton, configures it with a fluent
 * Description and shows the shared static CUIScreenMask, and CloseDialog destroys the panel, hides
 * the mask and clears the reference. CBlinkGuerrillaQuest pulses a menu button's color while a
 * matching top banner exists.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public static class CUIUtl
{
	/// <summary>
	/// Returns the point on the container's edge or center that the anchor's side names, plus
	/// pixelOffset. A widget container takes priority over a panel. If the container has neither,
	/// the method returns Vector3.zero and pixelOffset is not added.
	/// </summary>
	public static Vector3 GetLocalPositionUIAnchor( UIAnchor anchor )
	{
		GameObject	parentGo	= anchor.container;
		
		Global.Assert( parentGo != null );
		
		UIWidget widget	 = parentGo.GetComponent<UIWidget>();
		UIPanel  panel	 = parentGo.GetComponent<UIPanel>();
		float    halfSizeX;
		float    halfSizeY;
		
		if( widget != null ) 
		{
			// Bounds are measured in the parent's space, so the container's own scale is included
			// in the size.
			var bounds = parentGo.GetComponent<UIWidget>().CalculateBounds( parentGo.transform.parent );

			halfSizeX = bounds.size.x * 0.5f;
			halfSizeY = bounds.size.y * 0.5f;
		}		
		else if( panel != null ) 
		{
			if( panel.clipping == UIDrawCall.Clipping.None ) 
			{
				UIRoot root = NGUITools.FindInParents<UIRoot>(anchor.gameObject);
				// The screen is converted to virtual UI units. With activeHeight 720 and a
				// 1920x1080 screen, pixelSize = 720/1080*0.5 ≈ 0.333, which gives half sizes of
				// 640 and 360. Without a UIRoot, half the raw pixel size is used.
				float pixelSize = (root != null) ? root.activeHeight / (float)Screen.height * 0.5f : 0.5f;
				halfSizeX = Mathf.Round(Screen.width * pixelSize);
				halfSizeY = Mathf.Round(Screen.height * pixelSize);
			}
			else 
			{
				// NGUI's clipRange stores the clip area's width in z and its height in w.
				halfSizeX = panel.clipRange.z * 0.5f;
				halfSizeY = panel.clipRange.w * 0.5f;
			}
		}
		else return Vector3.zero;
		
		Vector3 localPos = Vector3.zero;
		
		// Left sides negate x and bottom sides negate y. Center-line sides keep a zero coordinate.
		switch ( anchor.side )
		{
			case UIAnchor.Side.BottomLeft:	localPos.x = -halfSizeX;	localPos.y = -halfSizeY;	break;
			case UIAnchor.Side.Left:		localPos.x = -halfSizeX;	localPos.y = 0.0f;			break;
			case UIAnchor.Side.TopLeft:		localPos.x = -halfSizeX;	localPos.y = halfSizeY;		break;
			
			case UIAnchor.Side.Right:		localPos.x = halfSizeX;		localPos.y = 0.0f;			break;
			case UIAnchor.Side.TopRight:	localPos.x = halfSizeX;		localPos.y = halfSizeY;		break;
			case UIAnchor.Side.BottomRight:	localPos.x = halfSizeX;		localPos.y = -halfSizeY;	break;

			case UIAnchor.Side.Top:			localPos.x = 0.0f;			localPos.y = halfSizeY;		break;
			case UIAnchor.Side.Center:		localPos.x = 0.0f;			localPos.y = 0.0f;			break;
			case UIAnchor.Side.Bottom:		localPos.x = 0.0f;			localPos.y = -halfSizeY;	break;
		}
		
		// The pixel offset is added after the side is chosen. z is never changed.
		localPos.x += anchor.pixelOffset.x;
		localPos.y += anchor.pixelOffset.y;
		
		return localPos;
	}

	/************/
	/* GameObject */
	/************/
	public static void SetActiveAllChildren(GameObject obj, bool value)
    {
        obj.SetActive(value);
        foreach (Transform child in obj.transform)
        {
            CUIUtl.SetActiveAllChildren(child.gameObject, value);
        }
    }
	/// <summary>
	/// The layer name is resolved again at every level of the recursion, and each descendant gets
	/// the same layer.
	/// </summary>
	public static void ChangeLayerAllChildren(this GameObject obj, string layer)
	{
		obj.layer = LayerMask.NameToLayer(layer);
		
		foreach (Transform child in obj.transform)
		{
			ChangeLayerAllChildren(child.gameObject, layer);
		}
	}
	
	/// <summary>
	/// 指定のSpriteオブジェクトを指定のAtlasのスプライトに置き換える
	/// </summary>
	/// <param name="sprite">Sprite.</param>
	/// <param name="atlas">Atlas.</param>
	/// <param name="spriteName">Sprite name.</param>
	public static void ChangeAtlas(UISprite sprite, UIAtlas atlas, string spriteName, UISprite.Type type)
	{
		// The sprite name is checked against the new atlas before anything changes. If the name is
		// missing, the sprite keeps its old atlas, name and type.
		if( atlas.GetSprite( spriteName ) == null )
		{
			Global.Assert( false );
			return;
		}
		
		// The atlas is set before spriteName so that the name refers to the new atlas.
		sprite.atlas = atlas;
		sprite.spriteName = spriteName;
		sprite.type	 = type;
	}
	
	//与えられた2つの値を入れ替える.
	public static void Swap<T>(ref T a, ref T b)
	{
		// The tween helpers below use this to reverse a tween's from and to values.
		T	value = a;
		a = b;
		b = value;
	}
	//for UI 2d parts
	//UI Root (2D)/Camera/Anchor/Panelの下にぶら下げる
	public static void SetChildUIRoot2D( this GameObject obj )
	{
		// The path is split at the first slash. "UI Root (2D)" is found as a scene object, and
		// "Camera/Anchor/Panel" is then looked up beneath it as a child path.
		string path = "UI Root (2D)/Camera/Anchor/Panel";
		
		int i = path.IndexOf ('/');
		string rootName = path.Substring( 0, i );
		
		GameObject root = GameObject.Find( rootName );
		Global.Assert( root != null );
		if( root != null )
		{
			Transform tf = root.transform.FindChild( path.Substring( i+1 ) );
			Global.Assert( tf != null );
			if( tf != null )
			{
				// Changing transform.parent keeps the world pose, so local position and scale are
				// reset afterwards. Rotation is not reset here, unlike in SetChild.
				obj.transform.parent = tf;
				obj.transform.localPosition = Vector3.zero;
				obj.transform.localScale = Vector3.one;
			}
		}
	}
	/// <summary>
	/// parentの中にobjを入れる
	/// </summary>
	/// <param name="obj">Object.</param>
	/// <param name="parent">Parent.</param>
	public static void SetChild( this GameObject obj, GameObject parent )
	{
		// Reparenting preserves world position, rotation and scale. The three local resets that
		// follow place obj exactly at the parent's origin with unit scale.
		obj.transform.parent = parent.transform;
		obj.transform.localPosition = Vector3.zero;
		obj.transform.localScale = Vector3.one;
		obj.transform.localRotation = Quaternion.identity;
	}
	/// <summary>
	/// Depthを加算する(2D用)
	/// </summary>
	/// <param name="obj">Object.</param>
	/// <param name="adjustment">Adjustment.</param>
	public static void AdjustDepthWidget( this GameObject obj, int adjustment )
	{
		if ( obj != null )
		{
			// Passing true includes inactive widgets, and obj's own widgets are included too. A
			// negative adjustment lowers depth.
			foreach ( var widget in obj.GetComponentsInChildren<UIWidget>(true) )
			{
				widget.depth += adjustment;
			}
		}
	}

	/************/
	/* UITweener */
	/************/
	public static void AutoDelete( this List<UITweener> list )
	{
		// Disabled tweeners are destroyed and taken out of the list. Enabled ones stay in the
		// list.
		if ( list.Count == 0 )
		{
			return;
		}
		
		// Removal is collected into a separate list because removing items from the list while the
		// foreach runs over it would throw.
		List<UITweener> deleteList = new List<UITweener>();

		foreach( var tw in list )
		{
			if ( tw.enabled == false )
			{
				deleteList.Add(tw);
				// Destroy takes effect at the end of the frame, so the component is still valid
				// when it is removed from the list just below.
				UnityEngine.Object.Destroy(tw);
			}
		}

		if ( deleteList.Count > 0 )
		{
			foreach( var tw in deleteList )
			{
				list.Remove(tw);
			}	
		}
	}

	/**********/
	/* UILabel */
	/**********/
	/// <summary>
	/// 表示している文字列の長さを取得する
	/// </summary>
	/// <returns>The width text.</returns>
	/// <param name="label">Label.</param>
	public static float GetWidthText( this UILabel label )
	{
		// The method reads trueTypeFont directly, so it measures labels that use a dynamic font.
		Font font = label.trueTypeFont;
		CharacterInfo info;
		float text_width = 0.0f;
		// NGUI markup such as color codes is stripped first, so only visible characters are
		// measured.
		string text = NGUIText.StripSymbols (label.text);
		
		for ( int idx=0; idx<text.Length; ++idx ) 
		{
			// Widths are summed across the whole string, including characters after line breaks,
			// and no kerning is applied. Characters the font cannot report add nothing.
			if( font.GetCharacterInfo( text[idx], out info, label.fontSize, label.fontStyle ) )
			{
				text_width += info.width;
			}
		}
		return text_width;
	}

	/// <summary>
	/// ラベル作成（変更）
	/// </summary>
	/// <param name="label">UILabel.</param>
	/// <param name="strLabel">新しい文字列</param>
	/// <param name="fontColor">フォントカラー</param>
	public static void SetUILabel(UILabel label, string strLabel, Color fontColor)
	{
		// A null label or null text leaves the label untouched, with no assert.
		if(label == null || strLabel == null) return;
		label.text = strLabel;
		FontColor.SetUILabel(label , fontColor);
	}
	/// <summary>
	/// ラベル作成（変更）
	/// </summary>
	/// <param name="traParent">This.transform.</param>
	/// <param name="strChildName">This.transform.childName</param>
	/// <param name="strLabel">新しい文字列</param>
	/// <param name="fontColor">フォントカラー</param>
	public static void SetUILabel(Transform traParent, string strChildName, string strLabel, Color fontColor)
	{
		if(traParent == null)
		{
			Global.Assert(false);
			return;
		}
		// FindChild resolves a name or slash path relative to traParent only. It does not search
		// the whole subtree the way GetChildTransform does.
		Transform traVal = traParent.FindChild(strChildName);
		if( traVal == null)
		{
			Global.Assert(false,"UILabelオブジェクトの名前が不正です" );
			return;
		}
		UILabel	label = traVal.GetComponent<UILabel>();
		if(label == null)
		{
			Global.Assert(false, "UILabelがありません" );
			return;
		}
		// Text is set before color, which matches the other overload.
		label.text = strLabel;
		FontColor.SetUILabel( label, fontColor );
	}

	/************/
	/* Transform */
	/************/
	public static Transform GetChildTransform( this Transform trans, string name )
	{
		// Depth-first search: each child is matched, and then its own subtree is searched before
		// its next sibling. When nothing matches, Find answers (null for an object that has no
		// such child; the engine stand-in's placeholder prefab hands out the child it would hold).
		foreach( Transform child in trans )
		{
			// Names must match exactly. trans itself is never tested, only its descendants.
			if( child.name == name ) return child;
			
			if( child.childCount > 0 )
			{
				Transform val = GetChildTransform( child, name );
				if( val != null ) return val;
			}
		}
		
		return trans.Find( name );
	}
	
	/************/
	/* Component */
	/************/
	public static T GetComponentInParent<T>( this GameObject go ) where T :Component
	{
		// The search starts at the parent, so a component on go itself is ignored. go must have a
		// parent.
		GameObject parentObj = go.transform.parent.gameObject;
		T t = parentObj.GetComponent<T>();
		if( t == null )
		{
			// If the parent lacks T, the parent's GetComponentInParent continues the search
			// upward. The result, whether found or null, is what the caller gets.
			t = parentObj.GetComponentInParent<T>();
			
			if( t != null ) return t;
		}
		else
		{
			return t;
		}
		
		return null;
	}

	/// <summary>
	/// Each object gets a 0.3 second scale tween and a child alpha tween. Closing goes from the
	/// current values to zero. Opening swaps the ends, so it grows from zero back to whatever scale
	/// and alpha the object has when this is called.
	/// </summary>
	public static void SetAnimationOpenClose( bool isOpen, EventDelegate.Callback onFinished, params GameObject[] go )
	{
		float duration = 0.3f;
		Vector3 vec = Vector3.zero;
		float alpha = 0.0f;
		
		List<UITweener> tweeners = new List<UITweener>();
		for( int i=0; i<go.Length; ++i )
		{
			// Begin records the current scale as from and zero as to.
			TweenScale tws = TweenScale.Begin( go[i], duration, vec );
			if( isOpen )
			{
				Swap( ref tws.from, ref tws.to );
			}
			tws.PlayForward();
			tweeners.Add( tws );
			
			//Animation終了時に自身を消す
			EventDelegate.Add( tws.onFinished, delegate(){ UnityEngine.Object.Destroy( tws ); } );
			
			
			CUITweenAlphaChildren twa = CUITweenAlphaChildren.Begin( go[i], duration, alpha );
			if( isOpen )
			{
				Swap( ref twa.from, ref twa.to );
			}
			twa.PlayForward();
			tweeners.Add( twa );
			
			//Animation終了時に自身を消す
			EventDelegate.Add( twa.onFinished, delegate(){ UnityEngine.Object.Destroy( twa ); } );
		}

		if( onFinished != null )
		{
			// The caller's callback is attached to only one tweener, the first whose object is
			// active itself. If no object is active, onFinished is never called. Every tween
			// shares the same duration, so one tween's finish stands for all of them.
			var tw = tweeners.Find( (tweener) => { return tweener.gameObject.activeSelf; } );
			
			if ( tw != null )
			{
				EventDelegate.Add( tw.onFinished, onFinished );
			}
		}

		// Only this local list is cleared. The tweeners keep running and still destroy themselves.
		tweeners.Clear();
	}
	
	public static void SetAnimationSlideRight( bool isSlideIn, EventDelegate.Callback onFinished, params GameObject[] go )
	{
		float duration = 0.3f;
		float alpha = 0.0f;
		
		
		List<UITweener> tweeners = new List<UITweener>();
		for( int i=0; i<go.Length; ++i )
		{
			// Sliding out moves from the current position to position + UI.SLIDE_ANIM_MOVEMENT.
			// Sliding in swaps the ends, so the object starts offset to the right and comes back
			// to where it is now.
			TweenPosition twp = TweenPosition.Begin( go[i], duration, go[i].transform.localPosition + UI.SLIDE_ANIM_MOVEMENT );
			if( isSlideIn )
			{
				Swap( ref twp.from, ref twp.to );
			}
			twp.PlayForward();
			tweeners.Add( twp );
			
			//Animation終了時に自身を消す
			EventDelegate.Add( twp.onFinished, delegate(){ UnityEngine.Object.Destroy( twp ); } );
			
			
			// The alpha tween fades children out while sliding out and in while sliding in, over
			// the same 0.3 seconds.
			CUITweenAlphaChildren twa = CUITweenAlphaChildren.Begin( go[i], duration, alpha );
			if( isSlideIn )
			{
				Swap( ref twa.from, ref twa.to );
			}
			twa.PlayForward();
			tweeners.Add( twa );
			
			//Animation終了時に自身を消す
			EventDelegate.Add( twa.onFinished, delegate(){ UnityEngine.Object.Destroy( twa ); } );
		}

		if( onFinished != null )
		{
			// As in SetAnimationOpenClose, onFinished hangs on the first tweener whose object is
			// active itself.
			var tw = tweeners.Find( (t) => { return t.gameObject.activeSelf; } );
			
			if ( tw != null )
			{
				EventDelegate.Add( tw.onFinished, onFinished );
			}
		}

		tweeners.Clear();
	}
	
	public static void SetAnimationSlideLeft( bool isSlideIn, EventDelegate.Callback onFinished, params GameObject[] go )
	{
		float duration = 0.3f;
		float alpha = 0.0f;
		
		
		List<UITweener> tweeners = new List<UITweener>();
		for( int i=0; i<go.Length; ++i )
		{
			// This mirrors SetAnimationSlideRight but subtracts the movement, so the hidden
			// position lies on the other side.
			TweenPosition twp = TweenPosition.Begin( go[i], duration, go[i].transform.localPosition - UI.SLIDE_ANIM_MOVEMENT );
			if( isSlideIn )
			{
				Swap( ref twp.from, ref twp.to );
			}
			twp.PlayForward();
			tweeners.Add( twp );
			
			//Animation終了時に自身を消す
			EventDelegate.Add( twp.onFinished, delegate(){ UnityEngine.Object.Destroy( twp ); } );
			
			
			CUITweenAlphaChildren twa = CUITweenAlphaChildren.Begin( go[i], duration, alpha );
			if( isSlideIn )
			{
				Swap( ref twa.from, ref twa.to );
			}
			twa.PlayForward();
			tweeners.Add( twa );
			
			//Animation終了時に自身を消す
			EventDelegate.Add( twa.onFinished, delegate(){ UnityEngine.Object.Destroy( twa ); } );
		}

		if( onFinished != null )
		{
			// onFinished is attached only if at least one object is active itself.
			var tw = tweeners.Find( (t) => { return t.gameObject.activeSelf; } );
			
			if ( tw != null )
			{
				EventDelegate.Add( tw.onFinished, onFinished );
			}
		}

		tweeners.Clear();
	}
	
	/// <summary>
	/// NGUI用シンプルダイアログ
	/// </summary>
	public class CUIMsgDialog
	{
		public enum COMMAND
		{
			MSG_DIALOG_AUTO_CLOSE = -9999,	// ダイアログが自動で閉じた時(Yes/Noではない)
		}

		/// <summary>
		/// A non-null reference means a dialog is open. It blocks a second OpenDialog until
		/// CloseDialog clears it.
		/// </summary>
		CUIMsgDialog_Panel	msgDialog;

		public bool IsOpenDialog ()
		{
			return msgDialog != null;
		}

		public void OpenDialog( string msg, CUIManager.UI_PARTS_ID uiPartsID, int userID, System.Action<int> onClickFunc )
		{
			// A repeated open is ignored silently. The earlier dialog and its click callback stay
			// in place.
			if ( msgDialog != null )
			{
				return;
			}

			if( CFade.Instance.IsFadeOut() ) 
			{
				CFade.Instance.StartFade(Color.black, true, 0.3f);
			}
			
			// The part is always created with MSG_DIALOG_PANEL, not with uiPartsID. If the created
			// part is not a CUIMsgDialog_Panel, the cast yields null and the Create call below
			// fails.
			msgDialog = CSingleton<CUIManager>.Instance.CreateUIParts( CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL ) as CUIMsgDialog_Panel;
			
			var param = new CUIMsgDialog_Panel.Description()
								.Position( new Vector2(0.0f, 0.0f) )
								.SetupDialog()
								.Msg( msg )
								.MsgPivot( UIWidget.Pivot.TopLeft )
								.AnimIn( UI.ANIM_IN.OPEN )
								.AnimOut( UI.ANIM_OUT.CLOSE );
			
			
			
			msgDialog.Create(param);
			// The click callback is stored after Create and receives the button's user id.
			msgDialog.callbackOnClickFunc = onClickFunc;
			
			// The mask is a single static, so every dialog here shares it: depth 99 with
			// half-transparent black.
			CUIScreenMask.SetActive(true);
			CUIScreenMask.SetDepth( 99 );
			CUIScreenMask.SetColorColorMask( new Color(0.0f,0.0f,0.0f,0.5f) );


		}

		public void CloseDialog( Action callbackDestroyFunc )
		{
			if ( msgDialog == null )
			{
				return;
			}

			// Plain assignment replaces any destroy handler already set. The caller's callback is
			// appended after it, so the mask is hidden before the caller's code runs.
			msgDialog.callbackDestroyFunc = () => {
				CUIScreenMask.SetActive(false);
			};

			if (callbackDestroyFunc != null)
			{
				msgDialog.callbackDestroyFunc += callbackDestroyFunc;
			}
			
			msgDialog.DestroyUIParts();
			// The reference is cleared right after DestroyUIParts returns. IsOpenDialog is false
			// from then on, and a new dialog can be opened at once.
			msgDialog = null;
		}
	}

	/// <summary>
	/// UI用OKダイアログ
	/// </summary>
	public class CUIMsgDialogOK
	{
		CUIMsgDialog_Panel	msgDialog;
		
		public bool IsOpenDialog ()
		{
			return msgDialog != null;
		}
		
		public void OpenDialog( string msg, CUIManager.UI_PARTS_ID uiPartsID, int userID, System.Action<int> onClickFunc )
		{
			if ( msgDialog != null )
			{
				return;
			}
			
			if( CFade.Instance.IsFadeOut() ) 
			{
				CFade.Instance.StartFade(Color.black, true, 0.3f);
			}
			
			msgDialog = CSingleton<CUIManager>.Instance.CreateUIParts( CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL ) as CUIMsgDialog_Panel;
			
			var param = new CUIMsgDialog_Panel.Description()
				.Position( new Vector2(0.0f, 0.0f) )
				.SetupDialogOK( uiPartsID, userID )
				.Msg( msg )
				.MsgPivot( UIWidget.Pivot.TopLeft )
				.AnimIn( UI.ANIM_IN.OPEN )
				.AnimOut( UI.ANIM_OUT.CLOSE );
			
			
			
			msgDialog.Create(param);
			msgDialog.callbackOnClickFunc = onClickFunc;
			
			CUIScreenMask.SetActive(true);
			CUIScreenMask.SetDepth( 99 );
			CUIScreenMask.SetColorColorMask( new Color(0.0f,0.0f,0.0f,0.5f) );
		}
		
		/// <summary>
		/// 6行文章版.TextAreaの大きさを変更してあります.
		/// </summary>
		public void OpenDialog6Line( string msg, CUIManager.UI_PARTS_ID uiPartsID, int userID, System.Action<int> onClickFunc )
		{
			if ( msgDialog != null )
			{
				return;
			}
			
			if( CFade.Instance.IsFadeOut() ) 
			{
				CFade.Instance.StartFade(Color.black, true, 0.3f);
			}
			
			msgDialog = CSingleton<CUIManager>.Instance.CreateUIParts( CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL ) as CUIMsgDialog_Panel;
			
			var param = new CUIMsgDialog_Panel.Description()
				.Position( new Vector2(0.0f, 0.0f) )
				.SetupDialogOK( uiPartsID, userID )
				.Msg( msg )
				.MsgPivot( UIWidget.Pivot.TopLeft )
				.AnimIn( UI.ANIM_IN.OPEN )
				.AnimOut( UI.ANIM_OUT.CLOSE )
				.Size(new Vector2(1060, 1028))
				.MsgPosition(new Vector2(0, 70))
				.MsgSize(new Vector2(900, 800));
			
			
			
			msgDialog.Create(param);
			msgDialog.callbackOnClickFunc = onClickFunc;
			
			CUIScreenMask.SetActive(true);
			CUIScreenMask.SetDepth( 99 );
			CUIScreenMask.SetColorColorMask( new Color(0.0f,0.0f,0.0f,0.5f) );
		}
		
		public void CloseDialog( Action callbackDestroyFunc = null, bool autoScreenMaskOff = true )
		{
			if ( msgDialog == null )
			{
				return;
			}
			
			// autoScreenMaskOff is captured by the handler. Passing false leaves the shared mask
			// up, for example for a dialog opened right after this one.
			msgDialog.callbackDestroyFunc = () => {
				if(autoScreenMaskOff){
				CUIScreenMask.SetActive(false);
				}
			};
			
			if (callbackDestroyFunc != null)
			{
				msgDialog.callbackDestroyFunc += callbackDestroyFunc;
			}
			
			msgDialog.DestroyUIParts();
			msgDialog = null;
		}
	}
	/// <summary>
	/// UI用Yes/Noダイアログ
	/// </summary>
	public class CUIMsgDialogYesNo
	{
		CUIMsgDialog_Panel	msgDialog;
		
		public bool IsOpenDialog ()
		{
			return msgDialog != null;
		}
		
		/// <summary>
		/// This uses custom labels for the two buttons, with DECIDE and CANCEL01 as their sounds.
		/// </summary>
		public void OpenDialog( string msg, string btn0, string btn1, CUIManager.UI_PARTS_ID uiPartsID, int userID_0, int userID_1, System.Action<int> onClickFunc )
		{
			if ( msgDialog != null )
			{
				return;
			}
			
			if( CFade.Instance.IsFadeOut() ) 
			{
				CFade.Instance.StartFade(Color.black, true, 0.3f);
			}
			
			msgDialog = CSingleton<CUIManager>.Instance.CreateUIParts( CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL ) as CUIMsgDialog_Panel;
			
			var param = new CUIMsgDialog_Panel.Description()
				.Position( new Vector2(0.0f, 0.0f) )
					.SetupDialogSel2( btn0, btn1, uiPartsID, userID_0, userID_1, SE_ID.DECIDE, SE_ID.CANCEL01 )
				.Msg( msg )
				.MsgPivot( UIWidget.Pivot.TopLeft )
				.AnimIn( UI.ANIM_IN.OPEN )
				.AnimOut( UI.ANIM_OUT.CLOSE );
			
			
			
			msgDialog.Create(param);
			msgDialog.callbackOnClickFunc = onClickFunc;
			
			CUIScreenMask.SetActive(true);
			CUIScreenMask.SetDepth( 99 );
			CUIScreenMask.SetColorColorMask( new Color(0.0f,0.0f,0.0f,0.5f) );
		}

		public void OpenDialog( string msg, CUIManager.UI_PARTS_ID uiPartsID, int userID_0, int userID_1, SE_ID se_yes, SE_ID se_no, bool isLegalDialog, System.Action<int> onClickFunc )
		{
			if ( msgDialog != null )
			{
				return;
			}
			
			if( CFade.Instance.IsFadeOut() ) 
			{
				CFade.Instance.StartFade(Color.black, true, 0.3f);
			}
			
			msgDialog = CSingleton<CUIManager>.Instance.CreateUIParts( CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL ) as CUIMsgDialog_Panel;
			
			var param = new CUIMsgDialog_Panel.Description()
				.Position( new Vector2(0.0f, 0.0f) )
				.SetupDialogYesNo( uiPartsID, userID_0, userID_1, se_yes, se_no )
				.Msg( msg )
				.MsgPivot( UIWidget.Pivot.TopLeft )
				.AnimIn( UI.ANIM_IN.OPEN )
				.AnimOut( UI.ANIM_OUT.CLOSE );

			// Legal setup is applied after the yes/no setup and message settings, so anything it
			// sets takes precedence over them.
			if (isLegalDialog) {
				param.SetupLegalDialog( uiPartsID );
			}

			
			msgDialog.Create(param);
			msgDialog.callbackOnClickFunc = onClickFunc;
			
			CUIScreenMask.SetActive(true);
			CUIScreenMask.SetDepth( 99 );
			CUIScreenMask.SetColorColorMask( new Color(0.0f,0.0f,0.0f,0.5f) );
		}

		/// <summary>
		/// The overloads chain together: this one and the five-id overload fill in DECIDE/CANCEL01,
		/// the sound overload passes false for the legal flag, and all of them end in the
		/// eight-argument version.
		/// </summary>
		public void OpenDialog( string msg, CUIManager.UI_PARTS_ID uiPartsID, int userID_0, int userID_1, bool isLegalDialog, System.Action<int> onClickFunc )
		{
			OpenDialog(msg, uiPartsID, userID_0, userID_1, SE_ID.DECIDE, SE_ID.CANCEL01, isLegalDialog, onClickFunc);
		}
		/// <summary>
		/// Openes the dialog.
		/// </summary>
		/// <param name="msg">Message.</param>
		/// <param name="uiPartsID">User part I.</param>
		/// <param name="userID_0">YES.</param>
		/// <param name="userID_1">NO.</param>
		/// <param name="se_yes">Se yes.</param>
		/// <param name="se_no">Se no.</param>
		/// <param name="onClickFunc">On click func.</param>
		public void OpenDialog( string msg, CUIManager.UI_PARTS_ID uiPartsID, int userID_0, int userID_1, SE_ID se_yes, SE_ID se_no, System.Action<int> onClickFunc )
		{
			OpenDialog(msg, uiPartsID, userID_0, userID_1, se_yes, se_no, false, onClickFunc);
		}

		public void OpenDialog( string msg, CUIManager.UI_PARTS_ID uiPartsID, int userID_0, int userID_1, System.Action<int> onClickFunc )
		{
			OpenDialog(msg, uiPartsID, userID_0, userID_1, SE_ID.DECIDE, SE_ID.CANCEL01, onClickFunc);
		}

		/// <summary>
		/// 6行文章版.TextAreaの大きさを変更してあります.
		/// </summary>
		public void OpenDialogLegal6Line( string msg, CUIManager.UI_PARTS_ID uiPartsID, int userID_0, int userID_1, System.Action<int> onClickFunc )
		{
			if ( msgDialog != null )
			{
				return;
			}

			if( CFade.Instance.IsFadeOut() ) 
			{
				CFade.Instance.StartFade(Color.black, true, 0.3f);
			}

			msgDialog = CSingleton<CUIManager>.Instance.CreateUIParts( CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL ) as CUIMsgDialog_Panel;

			// Same panel size as the six-line OK dialog, but the text is 900x600 and sits lower,
			// at (0,170).
			var param = new CUIMsgDialog_Panel.Description()
				.Position( new Vector2(0.0f, 0.0f) )
					.SetupDialogYesNo( uiPartsID, userID_0, userID_1, SE_ID.DECIDE, SE_ID.CANCEL01 )
				.Msg( msg )
				.MsgPivot( UIWidget.Pivot.TopLeft )
				.AnimIn( UI.ANIM_IN.OPEN )
				.AnimOut( UI.ANIM_OUT.CLOSE )
					.SetupLegalDialog( uiPartsID )
					.Size(new Vector2(1060, 1028))
					.MsgPosition(new Vector2(0, 170))
					.MsgSize(new Vector2(900, 600));



			msgDialog.Create(param);
			msgDialog.callbackOnClickFunc = onClickFunc;

			CUIScreenMask.SetActive(true);
			CUIScreenMask.SetDepth( 99 );
			CUIScreenMask.SetColorColorMask( new Color(0.0f,0.0f,0.0f,0.5f) );
		}


		public void CloseDialog( Action callbackDestroyFunc )
		{
			if ( msgDialog == null )
			{
				return;
			}
			
			msgDialog.callbackDestroyFunc = () => {
				CUIScreenMask.SetActive(false);
			};
			
			if (callbackDestroyFunc != null)
			{
				msgDialog.callbackDestroyFunc += callbackDestroyFunc;
			}
			
			msgDialog.DestroyUIParts();
			msgDialog = null;
		}
	}
	/// <summary>
	/// UI用3選択肢ダイアログ
	/// </summary>
	public class CUIMsgDialog3
	{
		CUIMsgDialog_Panel	msgDialog;
		
		public bool IsOpenDialog ()
		{
			return msgDialog != null;
		}
		
		/// <summary>
		/// Three buttons with custom labels. Each button reports its own user id through
		/// onClickFunc.
		/// </summary>
		public void OpenDialog( string msg, string btn0, string btn1, string btn2, CUIManager.UI_PARTS_ID uiPartsID, int userID_0, int userID_1, int userID_2, System.Action<int> onClickFunc)
		{
			if ( msgDialog != null )
			{
				return;
			}
			
			if( CFade.Instance.IsFadeOut() ) 
			{
				CFade.Instance.StartFade(Color.black, true, 0.3f);
			}
			
			msgDialog = CSingleton<CUIManager>.Instance.CreateUIParts( CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL ) as CUIMsgDialog_Panel;
			
			var param = new CUIMsgDialog_Panel.Description()
				.Position( new Vector2(0.0f, 0.0f) )
				.SetupDialogSel3( btn0, btn1, btn2, uiPartsID, userID_0, userID_1, userID_2 )
				.Msg( msg )
				.MsgPivot( UIWidget.Pivot.TopLeft )
				.AnimIn( UI.ANIM_IN.OPEN )
				.AnimOut( UI.ANIM_OUT.CLOSE );

			msgDialog.Create(param);
			msgDialog.callbackOnClickFunc = onClickFunc;
			
			CUIScreenMask.SetActive(true);
			CUIScreenMask.SetDepth( 99 );
			CUIScreenMask.SetColorColorMask( new Color(0.0f,0.0f,0.0f,0.5f) );
		}
		
		//SE切り替え版。
		public void OpenDialogBtn( string msg, string btn0, string btn1, string btn2, CUIManager.UI_PARTS_ID uiPartsID, int userID_0, int userID_1, int userID_2, SE_ID se0, SE_ID se1, SE_ID se2, System.Action<int> onClickFunc)
		{
			if ( msgDialog != null )
			{
				return;
			}
			
			if( CFade.Instance.IsFadeOut() ) 
			{
				CFade.Instance.StartFade(Color.black, true, 0.3f);
			}
			
			msgDialog = CSingleton<CUIManager>.Instance.CreateUIParts( CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL ) as CUIMsgDialog_Panel;
			
			var param = new CUIMsgDialog_Panel.Description()
				.Position( new Vector2(0.0f, 0.0f) )
				.SetupDialogSel3Btn( btn0, btn1, btn2, uiPartsID, userID_0, userID_1, userID_2, se0, se1, se2 )
				.Msg( msg )
				.MsgPivot( UIWidget.Pivot.TopLeft )
				.AnimIn( UI.ANIM_IN.OPEN )
				.AnimOut( UI.ANIM_OUT.CLOSE );

			msgDialog.Create(param);
			msgDialog.callbackOnClickFunc = onClickFunc;
			
			CUIScreenMask.SetActive(true);
			CUIScreenMask.SetDepth( 99 );
			CUIScreenMask.SetColorColorMask( new Color(0.0f,0.0f,0.0f,0.5f) );
		}


		public void CloseDialog( Action callbackDestroyFunc )
		{
			if ( msgDialog == null )
			{
				return;
			}
			
			msgDialog.callbackDestroyFunc = () => {
				CUIScreenMask.SetActive(false);
			};
			
			if (callbackDestroyFunc != null)
			{
				msgDialog.callbackDestroyFunc += callbackDestroyFunc;
			}
			
			msgDialog.DestroyUIParts();
			msgDialog = null;
		}
	}
	/// <summary>
	/// UI用誕生日入力ダイアログ
	/// </summary>
	public class CUIBirthdayDialog
	{
		CUIBirthdayInput	msgDialog;
		
		public bool IsOpenDialog ()
		{
			return msgDialog != null;
		}
			
		/// <summary>
		/// Unlike the message dialogs, this one does not check the fade. The two buttons get fixed
		/// sprite names and the DECIDE/CANCEL01 sounds.
		/// </summary>
		public void OpenDialog( string msg, CUIManager.UI_PARTS_ID uiPartsID, int userID_0, int userID_1, System.Action<int> onClickFunc )
		{
			if ( msgDialog != null )
			{
				return;
			}
			
			msgDialog = CSingleton<CUIManager>.Instance.CreateUIParts( CUIManager.UI_PARTS_ID.BIRTHDAY_INPUT ) as CUIBirthdayInput;
			
			var param = new CUIBirthdayInput.Description()
				.Msg( msg )
				.AddBtn( 0, uiPartsID, userID_0, "90_btn_yes_0", SE_ID.DECIDE )
				.AddBtn( 1, uiPartsID, userID_1, "90_btn_no_0", SE_ID.CANCEL01 );
			
								
			msgDialog.Create(param);
			msgDialog.callbackOnClickFunc = onClickFunc;
			
			CUIScreenMask.SetActive(true);
			CUIScreenMask.SetDepth( 99 );
			CUIScreenMask.SetColorColorMask( new Color(0.0f,0.0f,0.0f,0.5f) );
		}
		
		public void CloseDialog( Action callbackDestroyFunc )
		{
			if ( msgDialog == null )
			{
				return;
			}
			
			msgDialog.callbackDestroyFunc = () => {
				CUIScreenMask.SetActive(false);
			};
			
			if (callbackDestroyFunc != null)
			{
				msgDialog.callbackDestroyFunc += callbackDestroyFunc;
			}
			
			msgDialog.DestroyUIParts();
			msgDialog = null;
		}
		
		/// <summary>
		/// Returns 0 when no dialog is open. Read the date before CloseDialog, which drops the
		/// reference.
		/// </summary>
		public int GetYear()
		{ return msgDialog != null ? msgDialog.GetYear() : 0; }

		public int GetMonth()
		{ return msgDialog != null ? msgDialog.GetMonth() : 0; }
		
		public int GetDay()
		{ return msgDialog != null ? msgDialog.GetDay() : 0; }
	}

	public class CBlinkGuerrillaQuest
	{
		/// <summary>
		/// One blink cycle is 1.2 seconds: rising to pink takes half of it and falling back takes
		/// the other half.
		/// </summary>
		private const	float	FACTOR_INTERVAL	= 1.2f;	//1.2秒周期で点滅

		private	float	factor	= 0.0f;
		private	float	factorDelta;

		public CBlinkGuerrillaQuest()
		{
			// 2 / 1.2 ≈ 1.667 per second, so factor crosses 0 to 1 in 0.6 seconds.
			factorDelta = 2.0f / FACTOR_INTERVAL;
		}
		
		/// <summary>
		/// Call this every frame. RealTime.deltaTime keeps the blink running while the game's time
		/// scale is paused.
		/// </summary>
		public void Update( CUIMenuButtonController ctrlMenuBtn )
		{
			// The blink is on only while some top banner links to the guerrilla quest category.
			if( CNetMgr.TOP_BANNER.Exists(id => CGameData.GetFixedBannerData(id).linkCategory == CFixedBannerData.LINK_CATEGORY.GUERRILLA_QUEST) == true )
			{
				factor += factorDelta * RealTime.deltaTime;
				
				if( factor > 1.0f )
				{
					// Overshoot reflects off the top. For example, factor 1.1 becomes 1 - 0.1 =
					// 0.9 and the direction turns downward.
					factor = ( 1.0f - ( factor - Mathf.Floor(factor) ) );
					factorDelta = -factorDelta;
				}
				else
				if( factor < 0.0f )
				{
					// Undershoot reflects off zero. For example, -0.05 becomes 0.05 and the
					// direction turns upward again.
					factor = -factor;
					factor -= Mathf.Floor(factor);
					factorDelta = -factorDelta;
				}

				// The easing maps 0.25 to 0.25 - 1/(2π) ≈ 0.091 and 0.5 to 0.5. Its slope is zero
				// at both ends, so the color lingers near white and near pink.
				float	t = Mathf.Clamp01(factor);
				t -= Mathf.Sin(t * 2.0f*Mathf.PI) / (2.0f*Mathf.PI);	//曲線のように変化させる
				Color	col = Color.Lerp( Color.white, new Color(1.0f, 0.5f, 0.5f), t );
			
				ctrlMenuBtn.SetColor(col);
			}
			else
			{
				// Resetting the state means the next blink starts from white, rising.
				factor = 0.0f;
				factorDelta	= 2.0f / FACTOR_INTERVAL;

				ctrlMenuBtn.SetColor( Color.white );
			}
		}
	}
}
