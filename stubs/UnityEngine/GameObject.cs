// Stand-in for the Unity engine (UnityEngine.dll): GameObject, its components and activation.
// A placeholder object (a prefab or scene object that was not written) hands out a blank
// child for a Find path and a new component for a GetComponent that it lacks.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public sealed partial class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool dontDestroyOnLoad;
		internal bool placeholder;
		internal bool isAsset;
		internal bool hasBeenActive;	// active in the hierarchy once (made so or activated)
		bool selfActive = true;
		Transform ownTransform;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, new Type[0]) { }
		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			ownTransform = new Transform();
			Attach(ownTransform);
			Engine.Register(this);
			foreach (Type t in components) AddComponent(t);
		}

		internal static GameObject CreatePlaceholder(string name)
		{
			var go = new GameObject(name);
			go.placeholder = true;
			return go;
		}

		/// <summary>A blank placeholder child: part of a prefab asset when its parent is one.</summary>
		internal static GameObject CreatePlaceholderChild(string name, GameObject parent)
		{
			bool outer = Resources.creatingAsset;
			Resources.creatingAsset = parent.isAsset;
			try
			{
				GameObject child = CreatePlaceholder(name);
				child.transform.SetParent(parent.transform, false);
				return child;
			}
			finally { Resources.creatingAsset = outer; }
		}

		public Transform transform { get { return ownTransform; } }
		public GameObject gameObject { get { return this; } }
		public int layer { get; set; }
		public string tag { get; set; } = "Untagged";
		public bool isStatic { get; set; }
		public bool activeSelf { get { return selfActive; } }
		public bool activeInHierarchy
		{
			get { return selfActive && !isAsset && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
		public bool CompareTag(string t) { return tag == t; }

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		public void SetActive(bool value)
		{
			if (selfActive == value) return;
			bool before = activeInHierarchy;
			selfActive = value;
			if (before != activeInHierarchy) Engine.HierarchyActivationChanged(this, !before);
		}
		public void SetActiveRecursively(bool state)
		{
			foreach (Transform child in transform.Cast<Transform>().ToList()) child.gameObject.SetActiveRecursively(state);
			SetActive(state);
		}

		internal void Attach(Component c)
		{
			c.owner = this;
			components.Add(c);
		}

		public Component AddComponent(Type type) { return Engine.AddComponent(this, type, false); }
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(string className)
		{
			Type t = Engine.FindType(className);
			return t == null ? null : AddComponent(t);
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			// Unity's Collider is abstract: a prefab holds a concrete one (the box). A component
			// class with no public parameterless constructor is made only by the code (its wrapper
			// adds it), never held by a prefab.
			if (placeholder && type == typeof(Collider)) type = typeof(BoxCollider);
			if (placeholder && Engine.CanMake(type) && type.GetConstructor(Type.EmptyTypes) != null)
			{
				Component made = Engine.AddComponent(this, type, true);
				// A prefab's components wake when it is instantiated; one handed out later, while the
				// clone is put away inactive (a cached list element), wakes now as the prefab's did.
				if (made is Behaviour b && !activeInHierarchy && !isAsset) Engine.Awaken(b);
				return made;
			}
			return null;
		}
		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(string type)
		{
			Type t = Engine.FindType(type);
			return t == null ? null : GetComponent(t);
		}
		public Component[] GetComponents(Type type) { return components.Where(c => !c.destroyed && type.IsInstanceOfType(c)).ToArray(); }
		public T[] GetComponents<T>() { return GetComponents(typeof(T)).Cast<T>().ToArray(); }

		public Component GetComponentInChildren(Type type)
		{
			if (!activeInHierarchy) return null;
			foreach (Component c in components)
				if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			foreach (Transform child in transform)
			{
				Component found = child.gameObject.GetComponentInChildren(type);
				if (found != null) return found;
			}
			// A model prefab's renderer is a skinned mesh's (Unity's Renderer is abstract).
			if (placeholder && type == typeof(Renderer)) type = typeof(SkinnedMeshRenderer);
			// A placeholder hands out what its prefab would have held, here or below.
			return placeholder ? GetComponent(type) : null;
		}
		public T GetComponentInChildren<T>() { return (T)(object)GetComponentInChildren(typeof(T)); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
		{
			var list = new List<Component>();
			CollectInChildren(type, includeInactive, list);
			return list.ToArray();
		}
		void CollectInChildren(Type type, bool includeInactive, List<Component> list)
		{
			if (!includeInactive && !activeInHierarchy) return;
			list.AddRange(components.Where(c => !c.destroyed && type.IsInstanceOfType(c)));
			foreach (Transform child in transform) child.gameObject.CollectInChildren(type, includeInactive, list);
		}
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray(); }
		public Component GetComponentInParent(Type type)
		{
			for (Transform t = transform; t != null; t = t.parent)
			{
				Component c = t.gameObject.components.FirstOrDefault(x => !x.destroyed && type.IsInstanceOfType(x));
				if (c != null) return c;
			}
			return null;
		}
		public T GetComponentInParent<T>() { return (T)(object)GetComponentInParent(typeof(T)); }

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			if (!Messages.Send(this, methodName, value) && options == SendMessageOptions.RequireReceiver && !placeholder)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			for (Transform t = transform; t != null; t = t.parent) Messages.Send(t.gameObject, methodName, value);
		}
		public void BroadcastMessage(string methodName, object parameter = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			if (!activeInHierarchy) return;
			Messages.Send(this, methodName, parameter);
			foreach (Transform child in transform.Cast<Transform>().ToList()) child.gameObject.BroadcastMessage(methodName, parameter, options);
		}
		public void BroadcastMessage(string methodName, SendMessageOptions options) { BroadcastMessage(methodName, null, options); }

		/// <summary>Finds an active object by name, or by a path ("A/B": A anywhere; "/A/B": A a root).</summary>
		public static GameObject Find(string name)
		{
			if (name == null) return null;
			string trimmed = name.TrimStart('/');
			if (trimmed.Contains("/"))
			{
				int slash = trimmed.IndexOf('/');
				IEnumerable<GameObject> starts = name.StartsWith("/") ? Engine.RootGameObjects() : Engine.AllGameObjects();
				foreach (GameObject root in starts.Where(r => r.name == trimmed.Substring(0, slash)))
				{
					Transform t = root.transform.Find(trimmed.Substring(slash + 1));
					if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
				}
				return null;
			}
			return Engine.AllGameObjects().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}
		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
		public static GameObject FindGameObjectWithTag(string tag) { return Engine.AllGameObjects().FirstOrDefault(g => g.tag == tag && g.activeInHierarchy); }
		public static GameObject[] FindGameObjectsWithTag(string tag) { return Engine.AllGameObjects().Where(g => g.tag == tag && g.activeInHierarchy).ToArray(); }
	}
}
