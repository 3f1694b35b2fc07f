/*
 * Keeps NUM_TOUCH_COUNT CTouchInfo records and advances each one in LateUpdate, after every Update
 * of the frame has read them. Callers fetch a record by index or switch the validity of all
 * records at once.
 */
using UnityEngine;

public class CTouch : MonoBehaviour
{
	public const int NUM_TOUCH_COUNT = 1;
	CTouchInfo[] touchInfos = new CTouchInfo[NUM_TOUCH_COUNT];

	public CTouch()
	{
	}

	public CTouchInfo GetTouchInfo(int id)
	{
		// id must be below NUM_TOUCH_COUNT, so only 0 is accepted while there is one record.
		Global.Assert(id < NUM_TOUCH_COUNT);

		return touchInfos[id];
	}

	public CTouchInfo GetTouchInfo()
	{
		return GetTouchInfo(0);
	}

	void Awake()
	{
		for (int i = 0; i < NUM_TOUCH_COUNT; i++)
		{
			touchInfos[i] = new CTouchInfo();
		}

		UpdateTouchInfo();
	}

	void Start()
	{

	}

	// lateUpdateで更新することで、
	// 常にtouch情報はtargetの最終フレームでmainに反映されるようにする
	void LateUpdate()
	{
		UpdateTouchInfo();
	}

	void UpdateTouchInfo()
	{
		for (int i = 0; i < NUM_TOUCH_COUNT; i++)
		{
			touchInfos[i].Update();
		}
	}

	public void SetValidAll(bool valid)
	{
		for( int i = 0; i < NUM_TOUCH_COUNT; i++ ){
			touchInfos[i].valid = valid;
		}
	}

	public void Test()
	{
		// Debug here resolves to the global Debug class, whose Log does nothing.
		Debug.Log("CTouch::Test");
	}
}
