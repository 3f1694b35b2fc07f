/*
 * Holds one touch's phase and position and derives a key-repeat flag from them in Update, which
 * must run once per frame. While the touch is held, Update counts repeatTime down by
 * Time.deltaTime. It raises isRepeat on the first frame and again whenever the countdown drops
 * below zero. The Is queries read phase directly, except IsRepeat, which reads the flag set by the
 * last Update.
 */
using UnityEngine;

//---ユーザー実装クラス---
public class CTouchInfo
{
	public TouchPhase phase;		//タッチの発端
	public Vector2 position;		//タッチした2D座標(画面)

	//---処理用---
	public Vector2 currentValidPosition = Vector2.zero;
	//validになったときの座標(valid中は常に最新のvalidの座標を保存する)
	public Vector2 lastValidPosition = Vector2.zero;
	//validになっていない直前の座標

	public bool isRepeat = false;		//真ならリピート

	//リピート：最初
	public const float FIRST_REPEAT_TIME = 0.13328f;	// デフォルト値:リピート開始になる時間
	public float firstRepeatTime;			//リピート処理は最初に止まり、その後ある一定時間から始まる

	//リピート：2回目
	public const float NEXT_REPEAT_TIME = 0.0f;		// デフォルト値:リピート開始になる時間
	public float nextRepeatTime;			//リピート時 次のリピートが始まるまでの時間

	//リピート：今の時間
	public float repeatTime = 0.0f;		//リピートを始めるまでの時間

	public CTouchInfo()
	{
		Reset();
	}

	// 有効か判定　falseなら、タッチしてもタッチ判定を返さない
	public bool valid { get; set; }

	/// <summary>
	/// With the defaults, the Began frame sets isRepeat and sets repeatTime to 0.13328. Held frames
	/// then subtract deltaTime until the value goes below zero; that frame sets isRepeat and resets
	/// repeatTime to nextRepeatTime, which is 0. From then on a repeat fires every second frame.
	/// </summary>
	public void Update()
	{
		lastValidPosition = currentValidPosition;

		//invalidならタッチ符号に関わらず、データをリセットする
		if (!valid)
		{
			// Reset also restores the default repeat times, so values set through
			// SetFirstRepeatTime or SetNextRepeatTime are lost on every invalid frame.
			Reset();
			return;
		}

		//時間更新
		isRepeat = false;
		if (IsFirst())
		{
			isRepeat = true;
			repeatTime = firstRepeatTime;
		}
		else if (IsTouch())
		{
			if (repeatTime < 0.0f)
			{
				isRepeat = true;
				repeatTime = nextRepeatTime;
			}
			else
			{
				repeatTime -= Time.deltaTime;
			}
		}
		else
		{
			isRepeat = false;
			repeatTime = 0.0f;
		}
	}

	public bool IsTouch(out Vector2 pos)
	{
		pos = position;

		//リリースは含まれない
		return (phase == UnityEngine.TouchPhase.Began
				|| phase == UnityEngine.TouchPhase.Stationary
				|| phase == UnityEngine.TouchPhase.Moved);
	}
	public bool IsTouch()
	{
		Vector2 pos;
		return IsTouch(out pos);
	}

	public bool IsFirst(out Vector2 pos)
	{
		pos = position;
		return (phase == UnityEngine.TouchPhase.Began);
	}
	public bool IsFirst()
	{
		Vector2 pos;
		return IsFirst(out pos);
	}

	public bool IsRepeat(out Vector2 pos)
	{
		pos = position;
		return isRepeat;
	}
	public bool IsRepeat()
	{
		Vector2 pos;
		return IsRepeat(out pos);
	}

	public bool IsRelease(out Vector2 pos)
	{
		pos = position;
		return (phase == UnityEngine.TouchPhase.Ended);
	}
	public bool IsRelease()
	{
		Vector2 pos;
		return IsRelease(out pos);
	}

	public bool IsSlide()
	{
		return (phase == UnityEngine.TouchPhase.Moved
				|| phase == UnityEngine.TouchPhase.Stationary);
	}

	//リセット
	public void Reset()
	{
		// Canceled counts as neither touched, first, released nor sliding, so a reset record
		// reports no touch.
		phase = UnityEngine.TouchPhase.Canceled;
		position = Vector2.zero;

		//処理用
		currentValidPosition = Vector2.zero;
		lastValidPosition = Vector2.zero;
		isRepeat = false;
		firstRepeatTime = FIRST_REPEAT_TIME;
		nextRepeatTime = NEXT_REPEAT_TIME;
		repeatTime = 0.0f;
	}



	//---リピート操作用関数---

	//全てのリピート系変数を初期化
	public void ResetRepeatTime()
	{
		ResetFirstRepeatTime();
		ResetNextRepeatTime();
	}

	//最初のリピート時間を設定
	public void SetFirstRepeatTime(float time)
	{
		Global.Assert(time > 0.0f);

		firstRepeatTime = time;
	}
	//最初のリピート時間を取得
	public float GetFirstRepeatTime()
	{
		return firstRepeatTime;
	}
	//最初のリピート時間を初期化
	public void ResetFirstRepeatTime()
	{
		firstRepeatTime = FIRST_REPEAT_TIME;
	}

	//次のリピート時間を設定
	public void SetNextRepeatTime(float time)
	{
		Global.Assert(time > 0.0f);

		nextRepeatTime = time;
	}
	//次のリピート時間を取得
	public float GetNextRepeatTime()
	{
		return nextRepeatTime;
	}
	//次のリピート時間を初期化
	public void ResetNextRepeatTime()
	{
		nextRepeatTime = NEXT_REPEAT_TIME;
	}
}
