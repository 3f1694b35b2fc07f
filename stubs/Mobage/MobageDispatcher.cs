// Stand-in for the Mobage SDK: its answers come back as the native SDK's do, on a later frame (the
// next one), through this hidden object.
using System;
using System.Collections.Generic;
using UnityEngine;

internal class MobageDispatcher : MonoBehaviour
{
	static MobageDispatcher runner;
	static readonly List<Action> queue = new List<Action>();

	/// <summary>Runs the answer on the next frame.</summary>
	public static void Later(Action answer)
	{
		if (runner == null)
		{
			queue.Clear();
			GameObject go = new GameObject("MobageSDK");
			DontDestroyOnLoad(go);
			runner = go.AddComponent<MobageDispatcher>();
		}
		queue.Add(answer);
	}

	void Update()
	{
		Action[] due = queue.ToArray();
		queue.Clear();
		foreach (Action answer in due) answer();
	}
}
