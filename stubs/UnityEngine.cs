// Stand-in for the Unity engine (UnityEngine): a plain object tree, component life cycle and a frame
// loop stepped by the host or a test. It is not the engine; it only lets the game's code run.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public class HeaderAttribute : Attribute { public HeaderAttribute(string h) { } }

	public class Object
	{
		public string name;
		internal bool mDestroyed;
		static int sLastInstanceID;
		readonly int mInstanceID = ++sLastInstanceID;
		public int GetInstanceID() { return mInstanceID; }

		public static bool operator ==(Object a, Object b)
		{
			bool an = ReferenceEquals(a, null) || a.mDestroyed, bn = ReferenceEquals(b, null) || b.mDestroyed;
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }
		public override bool Equals(object o) { return o is Object other ? this == other : o == null && this == null; }
		public override int GetHashCode() { return base.GetHashCode(); }

		/// <summary>
		/// Destruction happens at once here: OnDisable and OnDestroy run and the object compares
		/// equal to null straight away, whereas Unity defers destruction to the end of the current
		/// frame.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (obj == null) return;
			if (obj is GameObject go) go.DestroyTree();
			else if (obj is Component c) c.gameObject.RemoveComponent(c);
			obj.mDestroyed = true;
		}

		public static T Instantiate<T>(T original) where T : Object { return Instantiate(original, null); }
		public static T Instantiate<T>(T original, Transform parent) where T : Object
		{
			GameObject src = original is Component c ? c.gameObject : original as GameObject;
			var remap = new Dictionary<Object, Object>();
			GameObject copy = src.CloneTree(parent, remap);
			// Fields are copied only after AddComponent has already run Awake and OnEnable on each
			// copy, whereas Unity fills a clone's fields before calling its Awake.
			foreach (var pair in remap)
				if (pair.Key is Component comp) Prefab.CopyState(comp, (Component)pair.Value, remap);
			if (original is GameObject) return copy as T;
			return copy.GetComponent(original.GetType()) as T;
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> mComponents = new List<Component>();
		public Transform transform { get; private set; }
		public bool activeSelf { get; private set; } = true;
		/// <summary>
		/// A new object's tag starts empty here, whereas Unity gives it the tag Untagged.
		/// </summary>
		public string tag = "";
		public GameObject gameObject => this;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			// Every object gets a RectTransform here, whereas Unity gives a plain new GameObject a
			// Transform.
			transform = new RectTransform();
			transform.Attach(this);
			mComponents.Add(transform);
		}

		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			if (activeSelf == value) return;
			bool before = activeInHierarchy;
			activeSelf = value;
			if (before != activeInHierarchy) NotifyActive(activeInHierarchy);
		}

		internal void NotifyActive(bool active)
		{
			foreach (var c in mComponents.ToArray())
				if (c is MonoBehaviour mb && mb.enabled) mb.Call(active ? "OnEnable" : "OnDisable");
			foreach (var child in transform.Children.ToArray())
				if (child.gameObject.activeSelf) child.gameObject.NotifyActive(active);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			if (type == typeof(Transform) || type == typeof(RectTransform)) return transform;
			var c = (Component)Activator.CreateInstance(type, true);
			c.Attach(this);
			mComponents.Add(c);
			Prefab.FillSerializedFields(c);
			if (c is MonoBehaviour mb)
			{
				EngineLoop.Register(mb);
				// Awake runs here even on an inactive object, whereas Unity waits until the object
				// first becomes active.
				mb.Call("Awake");
				if (activeInHierarchy) mb.Call("OnEnable");
			}
			return c;
		}

		internal void RemoveComponent(Component c)
		{
			if (!mComponents.Remove(c)) return;
			if (c is MonoBehaviour mb) { if (activeInHierarchy && mb.enabled) mb.Call("OnDisable"); mb.Call("OnDestroy"); }
			c.mDestroyed = true;
		}

		internal void DestroyTree()
		{
			if (mDestroyed) return;
			foreach (var child in transform.Children.ToArray()) child.gameObject.DestroyTree();
			foreach (var c in mComponents.ToArray()) if (!(c is Transform)) RemoveComponent(c);
			transform.SetParent(null);
			mDestroyed = true;
			transform.mDestroyed = true;
		}

		internal GameObject CloneTree(Transform parent, Dictionary<Object, Object> remap)
		{
			// The copy keeps the source's name, whereas Unity appends (Clone) to the name of an
			// instantiated root.
			var copy = new GameObject(name);
			copy.activeSelf = activeSelf;
			copy.transform.SetParent(parent, false);
			remap[this] = copy;
			remap[transform] = copy.transform;
			foreach (var child in transform.Children) child.gameObject.CloneTree(copy.transform, remap);
			foreach (var c in mComponents)
				if (!(c is Transform)) remap[c] = copy.AddComponent(c.GetType());
			return copy;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			foreach (var c in mComponents) if (type.IsInstanceOfType(c)) return c;
			// A missing UI component of a concrete type is added and returned here, whereas Unity
			// returns null.
			if (Prefab.IsEngineUIType(type) && !type.IsAbstract) return AddComponent(type);
			return null;
		}

		public bool TryGetComponent<T>(out T component)
		{
			component = default;
			foreach (var c in mComponents) if (c is T t) { component = t; return true; }
			return false;
		}

		public T GetComponentInChildren<T>(bool includeInactive = false)
		{
			foreach (var c in mComponents) if (c is T t) return t;
			foreach (var child in transform.Children)
				if (includeInactive || child.gameObject.activeSelf)
				{
					var r = child.gameObject.GetComponentInChildren<T>(includeInactive);
					if (r != null) return r;
				}
			return default;
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			var list = new List<T>();
			CollectInChildren(list, includeInactive);
			return list.ToArray();
		}

		void CollectInChildren<T>(List<T> list, bool includeInactive)
		{
			foreach (var c in mComponents) if (c is T t) list.Add(t);
			foreach (var child in transform.Children)
				if (includeInactive || child.gameObject.activeSelf) child.gameObject.CollectInChildren(list, includeInactive);
		}

	}

	public class Component : Object
	{
		public GameObject gameObject { get; private set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;

		/// <summary>
		/// The name is copied only once, so renaming the GameObject later leaves this name
		/// unchanged, whereas Unity's component name always follows its GameObject.
		/// </summary>
		internal void Attach(GameObject go) { gameObject = go; name = go.name; }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
		public bool TryGetComponent<T>(out T component) { return gameObject.TryGetComponent(out component); }
		public T GetComponentInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentInChildren<T>(includeInactive); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
	}

	public class Behaviour : Component
	{
		bool mEnabled = true;
		public bool enabled
		{
			get => mEnabled;
			set
			{
				if (mEnabled == value) return;
				mEnabled = value;
				if (this is MonoBehaviour mb && gameObject.activeInHierarchy) mb.Call(value ? "OnEnable" : "OnDisable");
			}
		}
		public bool isActiveAndEnabled => enabled && gameObject.activeInHierarchy;
	}

	public class Coroutine
	{
		internal readonly Stack<IEnumerator> Stack = new Stack<IEnumerator>();
		internal float WaitUntil;
		internal bool Done;
	}

	public class YieldInstruction { }
	public class WaitForEndOfFrame : YieldInstruction { }
	public class WaitForSeconds : YieldInstruction
	{
		internal readonly float Seconds;
		public WaitForSeconds(float seconds) { Seconds = seconds; }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool mStarted;
		internal readonly List<Coroutine> mCoroutines = new List<Coroutine>();
		static readonly Dictionary<(Type, string), MethodInfo> sMethods = new Dictionary<(Type, string), MethodInfo>();

		internal void Call(string method)
		{
			var key = (GetType(), method);
			if (!sMethods.TryGetValue(key, out var mi))
			{
				for (var t = GetType(); t != null && mi == null; t = t.BaseType)
					mi = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				sMethods[key] = mi;
			}
			if (mi == null) return;
			try { mi.Invoke(this, null); }
			catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var co = new Coroutine();
			co.Stack.Push(routine);
			mCoroutines.Add(co);
			EngineLoop.StepCoroutine(co);
			return co;
		}

		public void StopCoroutine(Coroutine co) { if (co != null) { co.Done = true; mCoroutines.Remove(co); } }
		public void StopAllCoroutines() { foreach (var co in mCoroutines) co.Done = true; mCoroutines.Clear(); }
	}

	/// <summary>The frame loop: the host or a test calls Step with a delta time.</summary>
	public static class EngineLoop
	{
		static readonly List<MonoBehaviour> sBehaviours = new List<MonoBehaviour>();

		internal static void Register(MonoBehaviour mb) { sBehaviours.Add(mb); }

		public static void Step(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			sBehaviours.RemoveAll(b => b.mDestroyed);
			var list = sBehaviours.ToArray();
			foreach (var b in list)
				if (!b.mDestroyed && b.isActiveAndEnabled && !b.mStarted) { b.mStarted = true; b.Call("Start"); }
			foreach (var b in list) if (!b.mDestroyed && b.isActiveAndEnabled) b.Call("Update");
			foreach (var b in list) if (!b.mDestroyed && b.isActiveAndEnabled) b.Call("LateUpdate");
			// Coroutines on an inactive object are only paused here and resume on reactivation,
			// whereas Unity stops them when the GameObject is deactivated.
			foreach (var b in list)
				if (!b.mDestroyed && b.gameObject.activeInHierarchy)
					foreach (var co in b.mCoroutines.ToArray()) StepCoroutine(co);
			foreach (var b in list) b.mCoroutines.RemoveAll(c => c.Done);
			Input.EndFrame();
		}

		/// <summary>Runs frames of deltaTime until the given game time has passed.</summary>
		public static void Run(float seconds, float deltaTime = 0.1f)
		{
			int steps = (int)Math.Round(seconds / deltaTime);
			for (int i = 0; i < steps; i++) Step(deltaTime);
			float rest = seconds - steps * deltaTime;
			if (rest > 1e-4f) Step(rest);
		}

		internal static void StepCoroutine(Coroutine co)
		{
			if (co.Done || Time.time < co.WaitUntil) return;
			while (co.Stack.Count > 0)
			{
				var top = co.Stack.Peek();
				if (!top.MoveNext()) { co.Stack.Pop(); continue; }
				switch (top.Current)
				{
					case WaitForSeconds w: co.WaitUntil = Time.time + w.Seconds; return;
					case IEnumerator inner: co.Stack.Push(inner); continue;
					// Any other value, WaitForEndOfFrame included, resumes on the next Step,
					// whereas Unity resumes WaitForEndOfFrame at the end of the same frame.
					default: return;
				}
			}
			co.Done = true;
		}
	}

	/// <summary>Stand-in for prefabs: fills serialized fields with child objects named after them.</summary>
	public static class Prefab
	{
		/// <summary>
		/// As Instantiate copies a component's serialized state: the engine components' values, and
		/// the game components' plain and object fields; objects inside the copied tree map to their copies.
		/// </summary>
		internal static void CopyState(Component src, Component dst, Dictionary<Object, Object> remap)
		{
			for (var t = src.GetType(); t != typeof(MonoBehaviour) && t != typeof(Component) && t != typeof(Transform); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					var ft = f.FieldType;
					bool engine = IsEngineUIType(t) || t.Namespace == "UnityEngine";
					bool serialized = f.IsPublic || f.GetCustomAttribute<SerializeField>() != null;
					if (f.IsInitOnly || typeof(Delegate).IsAssignableFrom(ft) || ft.Namespace == "UnityEngine.Events") continue;
					if (!engine && !(serialized && (typeof(Object).IsAssignableFrom(ft) || ft.IsPrimitive || ft.IsEnum || ft == typeof(string)))) continue;
					var value = f.GetValue(src);
					if (value is Object o && remap.TryGetValue(o, out var mapped)) value = mapped;
					f.SetValue(dst, value);
				}
			if (dst is UI.Toggle toggle && toggle.group != null) toggle.group = toggle.group;
		}

		static int sDepth;

		internal static bool IsEngineUIType(Type t)
		{
			string ns = t.Namespace ?? "";
			return typeof(Component).IsAssignableFrom(t) && (ns == "UnityEngine.UI" || ns == "TMPro" || t == typeof(RectTransform) || ns == "UIWidgets" || ns == "Coffee.UIExtensions");
		}

		internal static void FillSerializedFields(Component c)
		{
			if (sDepth > 8) return;
			sDepth++;
			try
			{
				for (var t = c.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
					foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
						if (f.IsDefined(typeof(NonSerializedAttribute)) || f.IsInitOnly) continue;
						var ft = f.FieldType;
						if (!(ft == typeof(GameObject) || typeof(Component).IsAssignableFrom(ft)) || ft.IsAbstract) continue;
						if (!ReferenceEquals(f.GetValue(c), null)) continue;
						var child = c.transform.Find(f.Name);
						if (ft == typeof(GameObject)) f.SetValue(c, child.gameObject);
						else if (ft == typeof(Transform) || ft == typeof(RectTransform)) f.SetValue(c, child);
						else f.SetValue(c, child.gameObject.GetComponent(ft) ?? child.gameObject.AddComponent(ft));
					}
			}
			finally { sDepth--; }
		}
	}

	public class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> Children = new List<Transform>();
		public Transform parent { get; private set; }
		public Vector3 localPosition, localScale = Vector3.one, localEulerAngles;
		/// <summary>
		/// Here position is simply the local position and ignores parents, whereas Unity's position
		/// is in world space.
		/// </summary>
		public Vector3 position { get => localPosition; set => localPosition = value; }

		public int childCount => Children.Count;
		public Transform GetChild(int index) { return Children[index]; }
		public IEnumerator GetEnumerator() { return Children.ToArray().GetEnumerator(); }

		public void SetParent(Transform p) { SetParent(p, true); }
		public void SetParent(Transform p, bool worldPositionStays)
		{
			// worldPositionStays is ignored, so local values never change, whereas Unity adjusts
			// them to keep the world position when it is true.
			if (parent == p) return;
			bool before = gameObject.activeInHierarchy;
			parent?.Children.Remove(this);
			parent = p;
			p?.Children.Add(this);
			bool after = gameObject.activeInHierarchy;
			if (before != after) gameObject.NotifyActive(after);
		}

		/// <summary>Finds a child by "a/b/c" path; a missing child is made on first lookup, as a prefab would hold it.</summary>
		public Transform Find(string path)
		{
			var t = this;
			foreach (var part in path.Split('/'))
			{
				if (part.Length == 0) continue;
				var next = t.Children.FirstOrDefault(c => c.name == part);
				// Unity's Find returns null in this case instead.
				if (next == null) next = new GameObject(part).transform.WithParent(t);
				t = next;
			}
			return t;
		}

		internal Transform WithParent(Transform p) { SetParent(p, false); return this; }

		public int GetSiblingIndex() { return parent == null ? 0 : parent.Children.IndexOf(this); }
		public void SetSiblingIndex(int index)
		{
			if (parent == null) return;
			parent.Children.Remove(this);
			parent.Children.Insert(Math.Clamp(index, 0, parent.Children.Count), this);
		}
		public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }
	}

	public class RectTransform : Transform
	{
		public Vector2 anchoredPosition, sizeDelta, pivot;
		/// <summary>
		/// Unity offsets its rect by the pivot, so x and y are minus pivot times size, whereas here
		/// they are always zero.
		/// </summary>
		public Rect rect => new Rect(0, 0, sizeDelta.x, sizeDelta.y);
	}

	public class Sprite : Object { }

	/// <summary>
	/// Load never gives null here, whereas Unity returns null for a path that has no asset.
	/// </summary>
	public static class Resources
	{
		/// <summary>Art is not shipped: a blank placeholder named after the path.</summary>
		public static T Load<T>(string path) where T : Object, new() { return new T { name = path }; }
	}

	public static class Debug
	{
		public static void Log(object msg) { Console.WriteLine(msg); }
		public static void LogError(object msg) { Console.Error.WriteLine("Error: " + msg); }
	}

	public static class Time
	{
		public static float deltaTime, time;
	}

	public static class Application
	{
		public static bool isPlaying = true;
		public static void Quit() { isPlaying = false; }
	}

	public static class Random
	{
		static System.Random sRandom = new System.Random();
		public static void InitState(int seed) { sRandom = new System.Random(seed); }
		/// <summary>int: min inclusive, max exclusive.</summary>
		public static int Range(int min, int max) { return max <= min ? min : sRandom.Next(min, max); }
		/// <summary>float: both ends inclusive.</summary>
		public static float Range(float min, float max) { return min + (float)sRandom.NextDouble() * (max - min); }
		public static float value => (float)sRandom.NextDouble();
	}
}
