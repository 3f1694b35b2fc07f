/*
 * Shadows UnityEngine.Debug for code in the global namespace, so Log, LogWarning, LogError and
 * DrawLine calls there do nothing. isDebugBuild still reports Unity's value.
 */
using System;
using UnityEngine;

public static class Debug
{
	public static void Log(object message)
	{
	}

	public static void Log(object message, UnityEngine.Object context)
	{
	}

	public static void LogWarning(object message)
	{
	}

	public static void LogWarning(object message, UnityEngine.Object context)
	{
	}

	public static void LogError(object message)
	{
	}

	public static void LogError(object message, UnityEngine.Object context)
	{
	}

	public static void DrawLine(Vector3 start, Vector3 end, Color color)
	{
	}

	public static bool isDebugBuild
	{
		get { return UnityEngine.Debug.isDebugBuild; }
	}
}
