/*
 * Forwards Unity's Start, Update, LateUpdate, OnDrag and OnDestroy messages to delegates that
 * other code assigns, so behaviour can be hooked onto a GameObject without writing a new
 * component. The Once callbacks and callbackUpdateAnim are cleared after a single call. SetInvoke
 * schedules one delayed delegate through Unity's Invoke.
 */
using System;
using UnityEngine;

public class CUISurrogateMonobehaviour : MonoBehaviour
{
	public delegate void InvokeFunc();

	public InvokeFunc invokeFunc;

	public Action callbackStartFunc;

	public Action callbackUpdateFunc;

	public Action callbackUpdateFuncOnce;

	public Action callbackLateUpdateFuncOnce;

	public Action callbackUpdateAnim;

	public Action<Vector2> callbackOnDrag;

	public Action callbackOnDestroy;

	public void SetInvoke(InvokeFunc func, float time)
	{
		// Only one delayed call may be pending; a second SetInvoke before it fires asserts and is
		// ignored.
		if (invokeFunc != null)
		{
			Global.Assert(false);
		}
		else
		{
			invokeFunc = (InvokeFunc)Delegate.Combine(invokeFunc, func);
			// Invoke finds the method by its name string, so renaming DoInvokeFunc would stop the
			// delayed call.
			Invoke("DoInvokeFunc", time);
		}
	}

	private void DoInvokeFunc()
	{
		if (invokeFunc != null)
		{
			invokeFunc();
			// Cleared after running so that a later SetInvoke is accepted.
			invokeFunc = null;
		}
	}

	private void Start()
	{
		if (callbackStartFunc != null)
		{
			callbackStartFunc();
		}
	}

	private void Update()
	{
		if (callbackUpdateFunc != null)
		{
			callbackUpdateFunc();
		}
		if (callbackUpdateFuncOnce != null)
		{
			callbackUpdateFuncOnce();
			callbackUpdateFuncOnce = null;
		}
	}

	private void LateUpdate()
	{
		if (callbackLateUpdateFuncOnce != null)
		{
			callbackLateUpdateFuncOnce();
			callbackLateUpdateFuncOnce = null;
		}
		if (callbackUpdateAnim != null)
		{
			callbackUpdateAnim();
			// Cleared after one call; the caller must reassign it each frame to keep updating.
			callbackUpdateAnim = null;
		}
	}

	private void OnDrag(Vector2 delta)
	{
		if (callbackOnDrag != null)
		{
			callbackOnDrag(delta);
		}
	}

	private void OnDestroy()
	{
		if (callbackOnDestroy != null)
		{
			callbackOnDestroy();
		}
	}
}
