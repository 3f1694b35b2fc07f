/*
 * Base class for a UI part made of one or more instantiated objects; subclasses fill in its fixed
 * lifecycle through the virtual hooks. InitInternal is called once the objects are in uiPartsList.
 * It adds the surrogate and tweener components to the first object, runs InitSub and then
 * SetupReuse, and by default plays the in animation. Each animation registers its tweeners with
 * the tweener manager, and touch stays off until the first active tweener finishes. DestroyUIParts
 * plays the out animation and then asks CUIManager to destroy the part. DestroyUIPartsInternal
 * removes the components, runs the cleanup hooks, destroys the objects and finally calls
 * callbackDestroyFunc.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class CUIParts
{

	protected CUISurrogateMonobehaviour surrogate;
	protected CUITweenerManager tweenerMgr;

[HideInInspector]
	public List<GameObject> uiPartsList = new List<GameObject>();

	public CUIManager.UI_PARTS_ID uiPartsId{ get; set; }

	/// <summary>
	/// The first object in uiPartsList is the main one. Reading this while the list is empty throws
	/// ArgumentOutOfRangeException.
	/// </summary>
	public GameObject uiParts	{ get { return uiPartsList[0]; } }

	public System.Action callbackDestroyFunc;
	public System.Action<int> callbackOnClickFunc;

	/// <summary>
	/// When false, InitInternal skips the in animation, and a subclass starts it itself through
	/// SelfClassSetupAnimationIn.
	/// </summary>
	protected bool isInitializeSetupAnimationIn = true;

	public CUIParts()
	{
	}

	//-------------------------------
	// Interface
	// Non UI
	public virtual void OnClick( int userId )
	{

	}

	public virtual void InitSub()
	{ }

	protected virtual void DestroySub()
	{ }

	public virtual void ExecuteAnimIn()
	{

	}

	public virtual void ExecuteAnimOut()
	{

	}

	public virtual void Update()
	{

	}

	public virtual bool IsEnd()
	{
		return false;
	}

	/// <summary>
	/// The setter does nothing in this class. Subclasses that override it receive false while an
	/// animation runs and true when the first watched tweener finishes.
	/// </summary>
	public virtual bool enableTouch
	{
		set
		{
		}
	}

	// Set of Recycle
	protected virtual void SetupReuse()
	{ }

	protected virtual void CleanupReuse()
	{ }

	// End of Interface
	//////////////////////////////

	public void DestroyUIParts()
	{
		SetupAnimationOut();
	}

	public void SetupAnimationIn()
	{
		tweenerMgr.Destroy();

		ExecuteAnimIn();

		SetFinishedFuncAnimationIn();
	}

	private void SetupAnimationOut()
	{
		tweenerMgr.Destroy();

		ExecuteAnimOut();

		SetFinishedFuncAnimationOut();
	}

	/// <summary>Tweenerのアニメーション中かを判定</summary>
	public bool IsAnimating()
	{
		// Before InitInternal has run there is no tweener manager, so the part counts as not
		// animating.
		if( tweenerMgr == null )	return false;

		return tweenerMgr.IsEnable();
	}

	public void AdjustDepthWidget( int adjustment )
	{
		foreach( GameObject obj in uiPartsList ){
			CUIUtl.AdjustDepthWidget( obj, adjustment );
		}
	}

	public void InitInternal()
	{
		surrogate = uiParts.AddComponent<CUISurrogateMonobehaviour>();
		tweenerMgr = uiParts.AddComponent<CUITweenerManager>();

		InitSub();

		SetupReuse();

		if( isInitializeSetupAnimationIn ){
			SetupAnimationIn();
		}
	}

	public void DestroyUIPartsInternal()
	{
		GameObject.Destroy( surrogate );
		GameObject.Destroy( tweenerMgr );
		
		CleanupReuse();

		DestroySub();

		// Objects are destroyed from the last index to the first, so the main object at index 0
		// goes last.
		int count = uiPartsList.Count;
		for( int i = 0; i < count; ++i ){
			CSingleton<CInstanceManager>.Instance.Destroy( uiPartsList[uiPartsList.Count - 1 - i] );
		}
		uiPartsList.Clear();

		if( callbackDestroyFunc != null ){
			callbackDestroyFunc();
		}
	}

	public void OnClickInternal( int userId )
	{
		OnClick( userId );

		if( callbackOnClickFunc != null ){
			callbackOnClickFunc( userId );
		}
	}

	private void CallUIManagerDestroyUIParts()
	{
		CSingleton<CUIManager>.Instance.DestroyUIParts( this );
	}

	protected void EnableTouch()
	{
		enableTouch = true;
	}

	protected void SelfClassSetupAnimationIn(System.Type selfType)
	{
		if( ! isInitializeSetupAnimationIn ){
			// Compares exact runtime types. A base class that passes its own type does nothing
			// when the instance is a subclass, so only the most derived class starts the
			// animation.
			if( selfType.Equals(this.GetType()) ){
				SetupAnimationIn();
			}
		}
	}

	// For Setup Animation
	protected void SetFinishedFuncAnimationIn()
	{
		// Only the first active and enabled tweener is watched. When none is found, touch is left
		// as it was.
		UITweener tweener = tweenerMgr.tweenerList.Find( tw => (tw.gameObject.activeSelf && tw.enabled) );
		if( tweener != null ){
			enableTouch = false;
			EventDelegate.Add( tweener.onFinished, EnableTouch );
		}
	}

	// For Setup Animation
	protected void SetFinishedFuncAnimationOut()
	{
		UITweener tweener = tweenerMgr.tweenerList.Find(tw => (tw.gameObject.activeSelf && tw.enabled));
		if( tweener != null ){
			enableTouch = false;
			// When a tweener is found, the part is destroyed once that tweener finishes. Touch is
			// off until then, so a closing part takes no input.
			EventDelegate.Add( tweener.onFinished, CallUIManagerDestroyUIParts );
		}
		else{
			CallUIManagerDestroyUIParts();		// アニメ指定がない場合は、CUIManagerのDestroyUIPartsすぐ呼ぶ
		}
	}

	// For Animation Utility
	protected void SetAnimationOpenClose(bool isOpen, params GameObject[] go)
	{
		float duration = 0.3f;
		Vector3 scale = Vector3.zero;
		float   alpha = 0.0f;

		for( int i=0; i<go.Length; ++i ) {
			// Tweens toward zero scale and zero alpha over 0.3 seconds. For opening, from and to
			// are swapped, so the same pair runs from zero back up to the starting value.
			TweenScale ts = TweenScale.Begin( go[i], duration, scale );
			if( isOpen ) CUIUtl.Swap<Vector3>( ref ts.from, ref ts.to ); 
			ts.PlayForward();
			tweenerMgr.tweenerList.Add( ts );

			CUITweenAlphaChildren ta = CUITweenAlphaChildren.Begin( go[i], duration, alpha );
			if( isOpen ) CUIUtl.Swap<float>( ref ta.from, ref ta.to ); 
			ta.PlayForward();
			tweenerMgr.tweenerList.Add( ta );
		}
	}

	protected void SetAnimationSlideRight(bool isSlideIn, params GameObject[] go)
	{
		float duration = 0.3f;
		float alpha    = 0.0f;

		for(int i=0; i<go.Length; ++i) {
			// The target is the current position plus UI.SLIDE_ANIM_MOVEMENT. For sliding in, the
			// swap makes the object arrive from that offset at its current position.
			TweenPosition tp = TweenPosition.Begin(go[i], duration, go[i].transform.localPosition + UI.SLIDE_ANIM_MOVEMENT);
			if(isSlideIn) CUIUtl.Swap<Vector3>( ref tp.from, ref tp.to );
			tp.PlayForward();
			tweenerMgr.tweenerList.Add( tp );

			CUITweenAlphaChildren ta = CUITweenAlphaChildren.Begin( go[i], duration, alpha );
			if( isSlideIn ) CUIUtl.Swap<float>( ref ta.from, ref ta.to ); 
			ta.PlayForward();
			tweenerMgr.tweenerList.Add( ta );
		}
	}

	protected void SetAnimationSlideLeft(bool isSlideIn, params GameObject[] go)
	{
		float duration = 0.3f;
		float alpha    = 0.0f;

		for(int i=0; i<go.Length; ++i) {
			// Works like the right slide, except that the offset is subtracted.
			TweenPosition tp = TweenPosition.Begin(go[i], duration, go[i].transform.localPosition - UI.SLIDE_ANIM_MOVEMENT);
			if(isSlideIn) CUIUtl.Swap<Vector3>( ref tp.from, ref tp.to );
			tp.PlayForward();
			tweenerMgr.tweenerList.Add( tp );

			CUITweenAlphaChildren ta = CUITweenAlphaChildren.Begin( go[i], duration, alpha );
			if( isSlideIn ) CUIUtl.Swap<float>( ref ta.from, ref ta.to ); 
			ta.PlayForward();
			tweenerMgr.tweenerList.Add( ta );
		}
	}

	protected void SetAnimationFade(bool isFadeIn, params GameObject[] go) 
	{
		float duration = 0.3f;
		float alpha    = 0.0f;

		for( int i=0; i<go.Length; ++i ) {
			CUITweenAlphaChildren ta = CUITweenAlphaChildren.Begin( go[i], duration, alpha );
			if( isFadeIn ) CUIUtl.Swap<float>( ref ta.from, ref ta.to ); 
			ta.PlayForward();
			tweenerMgr.tweenerList.Add( ta );
		}
	}

	public void AddTweener( UITweener uiTweener )
	{
		if( uiTweener == null ){
			Global.Warn();
			return;
		}

		tweenerMgr.tweenerList.Add( uiTweener );
	}

	// MonoBehaviourと同じ書き方で呼べるUnityEngine.Objectの生成・破棄
	protected static UnityEngine.Object Instantiate( UnityEngine.Object original )
	{
		return UnityEngine.Object.Instantiate( original );
	}

	protected static void Destroy( UnityEngine.Object obj )
	{
		UnityEngine.Object.Destroy( obj );
	}

	protected static void DontDestroyOnLoad( UnityEngine.Object target )
	{
		UnityEngine.Object.DontDestroyOnLoad( target );
	}

	public void SetTweenerWaitFunc( System.Func<bool> waitFunc, System.Action startFunc )
	{
		// Before InitInternal has run there is no tweener manager, so this call only warns and
		// returns.
		if( tweenerMgr == null ){
			Global.Warn();
			return;
		}

		tweenerMgr.SetWaitFunc( waitFunc, startFunc );
	}
}
