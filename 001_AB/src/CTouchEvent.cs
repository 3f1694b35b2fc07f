/*
 * Polls the first touch every frame in Update, maps its phase to a STATUS, stores its position and
 * calls the matching callback. When isValid is false, nothing is polled or called.
 */
using System;
using UnityEngine;

public class CTouchEvent : MonoBehaviour
{
	enum STATUS
	{
		NONE = -1,
		BEGAN = 0,
		MOVED,
		ENDED,
		CANCELED,
	}

	public bool isValid { get; set; } // この項目がfalseならイベントを発行しない

	private STATUS status = STATUS.NONE;

	public System.Action touchNoneFunction;
	public System.Action touchBeganFunction;
	public System.Action touchMovedFunction;
	public System.Action touchEndedFunction;
	public System.Action touchCanceledFunction;

	public Vector2 touchPosition = Vector2.zero;

	/// <summary>
	/// Clears every callback and enables the component again; touchPosition keeps its value.
	/// </summary>
	public void Reset()
	{
		isValid = true;
		status = STATUS.NONE;
		touchNoneFunction = null;
		touchBeganFunction = null;
		touchMovedFunction = null;
		touchEndedFunction = null;
		touchCanceledFunction = null;
	}

	void Awake()
	{
		Reset();
	}
	void Start()
	{
	}
	// 常にupdateするために負担度：小
	void Update()
	{
		UpdateStatus();
	}

	void UpdateStatus()
	{
		// While invalid, status keeps the value from the last valid frame.
		if (!isValid) return;

		STATUS newStatus = GetStatus();

		status = newStatus;

		switch (status)
		{
			case STATUS.NONE:
				if (touchNoneFunction != null) touchNoneFunction();
				break;

			case STATUS.BEGAN:
				if (touchBeganFunction != null) touchBeganFunction();
				break;

			case STATUS.MOVED:
				if (touchMovedFunction != null) touchMovedFunction();
				break;

			case STATUS.ENDED:
				if (touchEndedFunction != null) touchEndedFunction();
				break;

			case STATUS.CANCELED:
				if (touchCanceledFunction != null) touchCanceledFunction();
				break;

			default:
				break;
		}
	}

	/// <summary>
	/// Only Input.touches[0] is read. Stationary counts as MOVED, so a held finger fires
	/// touchMovedFunction every frame. With no touch the result is NONE and touchPosition keeps its
	/// last value.
	/// </summary>
	STATUS GetStatus()
	{
		// マルチタッチを想定しない
		if (Input.touchCount > 0)
		{
			Touch tc = Input.touches[0];
			touchPosition = tc.position;

			switch (tc.phase)
			{
				case TouchPhase.Began:
					return STATUS.BEGAN;

				case TouchPhase.Stationary:
				case TouchPhase.Moved:
					return STATUS.MOVED;

				case TouchPhase.Ended:
					return STATUS.ENDED;

				case TouchPhase.Canceled:
					return STATUS.CANCELED;
			}
		}
		return STATUS.NONE;
	}
}
