// Stand-in for the Unity engine (UnityEngine.dll): what Unity's serialization does for scenes
// and prefabs. Instantiate copies a tree's serialized fields (references inside the tree point
// at the copies); a placeholder's component (the scenes and prefabs were not written) gets its
// null serialized references filled with blank objects, as the scene or prefab held them (data
// assets, ScriptableObjects, excepted: those stay null).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	internal static class Serialized
	{
		const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly Dictionary<Type, FieldInfo[]> cache = new Dictionary<Type, FieldInfo[]>();

		public static FieldInfo[] Fields(Type type)
		{
			if (cache.TryGetValue(type, out FieldInfo[] fields)) return fields;
			var list = new List<FieldInfo>();
			for (Type t = type; t != null && t != typeof(object) && t != typeof(Object); t = t.BaseType)
				list.AddRange(t.GetFields(Flags).Where(IsSerialized));
			return cache[type] = list.ToArray();
		}

		static bool IsSerialized(FieldInfo f)
		{
			if (f.IsInitOnly || f.IsLiteral || f.IsNotSerialized) return false;
			if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true)) return false;
			return CanSerialize(f.FieldType);
		}

		public static bool CanSerialize(Type t)
		{
			// Unlike Unity, which does not serialize nested collections, this stub also accepts
			// arrays or lists whose elements are arrays or lists, because it checks the element
			// type with this same rule.
			if (t.IsArray) return t.GetArrayRank() == 1 && CanSerialize(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return CanSerialize(t.GetGenericArguments()[0]);
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsGenericType || t.IsInterface || t.IsAbstract || typeof(Delegate).IsAssignableFrom(t)) return false;
			return t.Namespace == "UnityEngine" && t.IsValueType || t.IsDefined(typeof(SerializableAttribute), false) && !t.FullName.StartsWith("System.");
		}
	}

	internal static class Placeholders
	{
		[ThreadStatic] static List<Type> filling;
		const int MaxDepth = 6;

		/// <summary>Fills the null serialized fields of a scene or placeholder component.</summary>
		public static void Fill(Component c)
		{
			if (filling == null) filling = new List<Type>();
			if (filling.Count >= MaxDepth || filling.Contains(c.GetType())) return;
			filling.Add(c.GetType());
			try { FillObject(c, c.gameObject); }
			finally { filling.RemoveAt(filling.Count - 1); }
		}

		static void FillObject(object target, GameObject owner)
		{
			foreach (FieldInfo f in Serialized.Fields(target.GetType()))
			{
				object value = f.GetValue(target);
				if (value != null && !(value is Object o && !o)) continue;
				object made = Make(f.FieldType, f.Name, owner);
				if (made != null) f.SetValue(target, made);
			}
		}

		static object Make(Type t, string name, GameObject owner)
		{
			if (t == typeof(string)) return "";
			if (t.IsArray) return Array.CreateInstance(t.GetElementType(), 0);
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(t);
			if (t == typeof(GameObject) || t == typeof(Transform) || typeof(Component).IsAssignableFrom(t))
			{
				if (filling.Contains(t) || (t != typeof(GameObject) && t != typeof(Transform) && !Engine.CanMake(t))) return null;
				GameObject child = GameObject.CreatePlaceholderChild(name, owner);
				if (t == typeof(GameObject)) return child;
				if (t == typeof(Transform)) return child.transform;
				return Engine.AddComponent(child, t, true);
			}
			// A data asset (ScriptableObject) holds data that a blank cannot stand for: the field
			// stays unassigned (null), and the code loads the asset itself.
			if (typeof(ScriptableObject).IsAssignableFrom(t)) return null;
			if (typeof(Object).IsAssignableFrom(t))
			{
				if (t.IsAbstract || t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null) return null;
				var blank = (Object)Activator.CreateInstance(t, true);
				blank.name = name;
				return blank;
			}
			if (!t.IsValueType && Serialized.CanSerialize(t) && t.GetConstructor(Type.EmptyTypes) != null && !filling.Contains(t))
			{
				object inner = Activator.CreateInstance(t);
				filling.Add(t);
				try { FillObject(inner, owner); }
				finally { filling.RemoveAt(filling.Count - 1); }
				return inner;
			}
			return null;
		}
	}

	internal static class Cloner
	{
		public static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject sourceRoot = original as GameObject ?? (original as Component)?.gameObject;
			if (sourceRoot == null)
			{
				var copy = (Object)Activator.CreateInstance(original.GetType(), true);
				CopyFields(original, copy, new Dictionary<Object, Object>());
				copy.name = original.name + "(Clone)";
				return copy;
			}
			var map = new Dictionary<Object, Object>();
			GameObject root = CloneTree(sourceRoot, null, map);
			root.name = sourceRoot.name + "(Clone)";
			if (position.HasValue) root.transform.position = position.Value;
			if (rotation.HasValue) root.transform.rotation = rotation.Value;
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
			if (root.activeInHierarchy)
				foreach (GameObject g in Engine.Subtree(root).Where(x => x.activeInHierarchy).ToList())
				{
					g.hasBeenActive = true;
					foreach (Behaviour b in g.components.OfType<Behaviour>().ToList()) Engine.Awaken(b);
				}
			return map[original];
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(source.name);
			go.placeholder = source.placeholder;
			go.layer = source.layer;
			go.tag = source.tag;
			if (!source.activeSelf) go.SetActive(false);
			map[source] = go;
			map[source.transform] = go.transform;
			if (parent != null) go.transform.SetParentQuiet(parent);
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localRotation = source.transform.localRotation;
			go.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components)
			{
				if (c is Transform || c.destroyed) continue;
				var copy = (Component)Activator.CreateInstance(c.GetType(), true);
				go.Attach(copy);
				if (c is Behaviour b) ((Behaviour)copy).SetEnabledQuiet(b.enabled);
				map[c] = copy;
			}
			foreach (Transform child in source.transform.children.ToList()) CloneTree(child.gameObject, go.transform, map);
			return go;
		}

		static void CopyFields(object from, object to, Dictionary<Object, Object> map)
		{
			foreach (FieldInfo f in Serialized.Fields(from.GetType())) f.SetValue(to, CopyValue(f.GetValue(from), map));
		}

		static object CopyValue(object value, Dictionary<Object, Object> map)
		{
			if (value == null || value is string || value.GetType().IsPrimitive || value.GetType().IsEnum) return value;
			if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
			if (value is Array array)
			{
				Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map), i);
				return copy;
			}
			if (value is IList list && value.GetType().IsGenericType)
			{
				var copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list) copy.Add(CopyValue(item, map));
				return copy;
			}
			// A struct is returned as it stands, so Object references inside it keep pointing into
			// the source tree; Unity's Instantiate remaps them to the copies, as this stub does
			// for fields of classes.
			if (value.GetType().IsValueType) return value;
			if (value.GetType().GetConstructor(Type.EmptyTypes) == null) return value;
			object inner = Activator.CreateInstance(value.GetType());
			CopyFields(value, inner, map);
			return inner;
		}
	}
}
