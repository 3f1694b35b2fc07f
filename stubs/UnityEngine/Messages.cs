// Stand-in for the Unity engine (UnityEngine.dll): calls a script's message methods by name
// (Awake, Update, SendMessage targets, Invoke), public or not, as Unity does. A message method
// that returns IEnumerator runs as a coroutine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	internal static class Messages
	{
		const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		static readonly Dictionary<(Type, string), MethodInfo[]> cache = new Dictionary<(Type, string), MethodInfo[]>();

		static MethodInfo[] Find(Type type, string name)
		{
			if (cache.TryGetValue((type, name), out MethodInfo[] found)) return found;
			var list = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				list.AddRange(t.GetMethods(Flags | BindingFlags.DeclaredOnly).Where(m => m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1));
			found = list.ToArray();
			cache[(type, name)] = found;
			return found;
		}

		/// <summary>Calls the message on a behaviour if it has it; exceptions are logged as Unity does.</summary>
		public static bool Call(Behaviour target, string name, object arg = null)
		{
			return Invoke(target, name, arg, false, out bool found) != null || found;
		}

		public static object Invoke(MonoBehaviour target, string name, object arg, bool returnRoutine)
		{
			return Invoke(target, name, arg, returnRoutine, out bool found);
		}

		static object Invoke(Behaviour target, string name, object arg, bool returnRoutine, out bool found)
		{
			found = false;
			MethodInfo[] methods = Find(target.GetType(), name);
			MethodInfo m = methods.FirstOrDefault(x => x.GetParameters().Length == 1 && arg != null && x.GetParameters()[0].ParameterType.IsInstanceOfType(arg))
				?? methods.FirstOrDefault(x => x.GetParameters().Length == 0)
				?? methods.FirstOrDefault(x => x.GetParameters().Length == 1);
			if (m == null) return null;
			found = true;
			object[] args = m.GetParameters().Length == 0 ? new object[0] : new[] { arg ?? Default(m.GetParameters()[0].ParameterType) };
			object result;
			try { result = m.Invoke(target, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
			if (result is IEnumerator routine && !returnRoutine && target is MonoBehaviour mb)
				return mb.StartCoroutine(routine);
			return result;
		}

		/// <summary>Calls a message on an object that is not a behaviour (a ScriptableObject).</summary>
		public static void CallPlain(object target, string name)
		{
			MethodInfo m = target.GetType().GetMethod(name, Flags, null, Type.EmptyTypes, null);
			try { m?.Invoke(target, null); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
		}

		static object Default(Type t) { return t.IsValueType ? Activator.CreateInstance(t) : null; }

		/// <summary>SendMessage: every script on the object that has the method gets it.</summary>
		public static bool Send(GameObject go, string name, object arg)
		{
			bool any = false;
			foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
				if (!mb.destroyed && Call(mb, name, arg)) any = true;
			return any;
		}
	}
}
