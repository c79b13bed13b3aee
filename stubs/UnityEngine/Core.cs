// Stands in for the Unity engine: objects, components, the hierarchy, lifecycle and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Object
	{
		internal bool dead;
		string _name;
		public virtual string name { get => _name; set => _name = value; }
		static bool Null(Object o) => o is null || o.dead;
		public static implicit operator bool(Object o) => !Null(o);
		public static bool operator ==(Object a, Object b) => Null(a) || Null(b) ? Null(a) && Null(b) : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => o is Object x ? this == x : o is null && dead;
		public override int GetHashCode() => RuntimeHelpers.GetHashCode(this);
		public override string ToString() => name + " (" + GetType().Name + ")";

		public static T Instantiate<T>(T original, Transform parent = null) where T : Object => Cloner.Clone(original, parent, null);
		/// <summary>
		/// The rotation argument is ignored here, while Unity applies it to the copy.
		/// </summary>
		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) => Cloner.Clone(original, null, position);
		public static void Destroy(Object obj, float t = 0) { if (obj) Engine.destroys.Add((obj, t <= 0 ? -1 : Time.time + t)); }
		public static void DontDestroyOnLoad(Object obj)
		{
			var r = (obj as GameObject ?? (obj as Component)?.gameObject)?.transform;
			while (r?.parent) r = r.parent;
			if (r) r.gameObject.keep = true;
		}
		public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
		public static T[] FindObjectsOfType<T>() where T : Object => Engine.all.Where(g => g.activeInHierarchy).SelectMany(g => g.comps.OfType<T>()).ToArray();
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> comps = new();
		internal bool keep;
		public string tag = "Untagged";
		public int layer;
		public bool activeSelf { get; private set; } = true;
		public GameObject(string name = "New Game Object") { this.name = name; comps.Add(new Transform { gameObject = this }); Engine.all.Add(this); }
		public Transform transform => (Transform)comps[0];
		public bool activeInHierarchy => !dead && activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			if (activeSelf == value) return;
			bool was = activeInHierarchy;
			activeSelf = value;
			if (was != activeInHierarchy) Propagate(this, value);
		}
		internal static void Propagate(GameObject g, bool on)
		{
			foreach (var c in g.comps.OfType<Behaviour>().ToArray()) if (on) c.Activate(); else c.Deactivate();
			foreach (var k in g.transform.kids.ToArray()) if (k.gameObject.activeSelf) Propagate(k.gameObject, on);
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		internal Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			if (c is Transform t) { t.Take(transform); comps[0] = t; return t; }
			comps.Add(c);
			if (c is Behaviour b && activeInHierarchy) b.Activate();
			return c;
		}
		public T GetComponent<T>() => comps.OfType<T>().FirstOrDefault();
		public T[] GetComponents<T>() => comps.OfType<T>().ToArray();
		public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) =>
			!includeInactive && !activeInHierarchy ? new T[0] : comps.OfType<T>().Concat(transform.kids.SelectMany(k => k.gameObject.GetComponentsInChildren<T>(includeInactive))).ToArray();
		/// <summary>
		/// The name is matched whole, so a name holding '/' finds nothing here, whereas Unity's
		/// GameObject.Find walks such a name as a hierarchy path.
		/// </summary>
		public static GameObject Find(string name) => Engine.all.FirstOrDefault(g => g.activeInHierarchy && g.name == name);
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public T GetComponentInChildren<T>(bool includeInactive = false) => gameObject.GetComponentInChildren<T>(includeInactive);
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);
	}

	public class Behaviour : Component
	{
		[SerializeField] bool _enabled = true;
		internal bool awoken, on, started;
		public bool enabled
		{
			get => _enabled;
			set { if (_enabled == value) return; _enabled = value; if (value) Activate(); else Deactivate(); }
		}
		internal void Activate()
		{
			if (dead || !gameObject.activeInHierarchy) return;
			if (!awoken) { awoken = true; Call("Awake"); }
			if (_enabled && !on && gameObject.activeInHierarchy) { on = true; Call("OnEnable"); }
		}
		internal void Deactivate() { if (on) { on = false; Call("OnDisable"); } }
		static readonly Dictionary<(Type, string), MethodInfo> cache = new();
		internal void Call(string m, params object[] args)
		{
			if (!cache.TryGetValue((GetType(), m), out var mi))
				for (var t = GetType(); mi == null && t != typeof(Behaviour); t = t.BaseType)
					mi = cache[(GetType(), m)] = t.GetMethod(m, Cloner.All, args.Select(a => a.GetType()).ToArray());
			try { mi?.Invoke(this, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (!gameObject.activeInHierarchy) { Debug.LogError("Coroutine not started: " + name + " is inactive"); return null; }
			var c = new Coroutine { owner = this };
			c.stack.Push(routine);
			Engine.routines.Add(c);
			c.Step();
			return c;
		}
		public void StopCoroutine(Coroutine c) { if (c != null) c.done = true; }
		public void StopAllCoroutines() { foreach (var c in Engine.routines) if (c.owner == this) c.done = true; }
		/// <summary>
		/// The delayed call runs as a coroutine here, so StopAllCoroutines or deactivating the
		/// object cancels it, which does not happen to Unity's Invoke.
		/// </summary>
		public void Invoke(string method, float time) => StartCoroutine(Later(method, time));
		IEnumerator Later(string m, float t) { yield return new WaitForSeconds(t); Call(m); }
		public static void print(object message) => Debug.Log(message);
	}

	public class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> kids = new();
		Transform _parent;
		public Vector3 localPosition, localScale = Vector3.one;
		internal void Take(Transform o)
		{
			_parent = o._parent; kids.AddRange(o.kids); localPosition = o.localPosition; localScale = o.localScale; o.dead = true;
			if (_parent is not null) _parent.kids[_parent.kids.IndexOf(o)] = this;
			foreach (var k in kids) k._parent = this;
		}
		public Transform parent { get => _parent; set => SetParent(value); }
		public void SetParent(Transform p, bool worldPositionStays = true)
		{
			var pos = position;
			bool was = gameObject.activeInHierarchy;
			_parent?.kids.Remove(this);
			_parent = p;
			p?.kids.Add(this);
			if (worldPositionStays) position = pos;
			if (was != gameObject.activeInHierarchy) GameObject.Propagate(gameObject, !was);
		}
		/// <summary>
		/// The world position here is the parent's position plus localPosition, with no rotation or
		/// scale from the parents, while Unity's includes both.
		/// </summary>
		public Vector3 position
		{
			get => _parent is null ? localPosition : _parent.position + localPosition;
			set => localPosition = _parent is null ? value : value - _parent.position;
		}
		public int childCount => kids.Count;
		public Transform GetChild(int i) => kids[i];
		public Transform Find(string n) => n.Split('/').Aggregate(this, (t, p) => t?.kids.FirstOrDefault(k => k.name == p));
		public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);
		public void SetSiblingIndex(int i)
		{
			// A root object keeps its place here and GetSiblingIndex gives it 0, whereas Unity
			// reorders root objects within their scene and reports their real index.
			if (_parent is null) return;
			_parent.kids.Remove(this);
			_parent.kids.Insert(Math.Clamp(i, 0, _parent.kids.Count), this);
		}
		public int GetSiblingIndex() => _parent?.kids.IndexOf(this) ?? 0;
		public IEnumerator GetEnumerator() => kids.ToList().GetEnumerator();
	}

	public class RectTransform : Transform { public Vector2 sizeDelta, anchoredPosition; }

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal readonly Stack<IEnumerator> stack = new();
		internal bool done;
		float until;
		int frame;
		Func<bool> cond;
		Coroutine wait;
		internal bool Ready => !done && Time.frameCount > frame && Time.time >= until && (cond?.Invoke() ?? true) && (wait?.done ?? true);
		internal void Step()
		{
			cond = null; wait = null; until = 0; frame = Time.frameCount;
			while (!done)
			{
				if (!owner || !owner.gameObject.activeInHierarchy) { done = true; return; }
				var top = stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); done = true; return; }
				if (!more) { stack.Pop(); done = stack.Count == 0; continue; }
				// Any other yield value, WaitForEndOfFrame included, resumes on the next frame
				// here, while Unity resumes WaitForEndOfFrame at the end of the same frame.
				switch (top.Current)
				{
					case IEnumerator e: stack.Push(e); continue;
					case WaitForSeconds w: until = Time.time + w.s - 1e-5f; break;
					case WaitUntil w: cond = w.p; frame--; break;
					case Coroutine c: wait = c; frame--; break;
				}
				return;
			}
		}
	}

	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction { internal float s; public WaitForSeconds(float seconds) => s = seconds; }
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitUntil : YieldInstruction { internal Func<bool> p; public WaitUntil(Func<bool> predicate) => p = predicate; }

	// Copies an object tree as Instantiate does: serialized fields copied, references inside the tree remapped.
	static class Cloner
	{
		internal const BindingFlags All = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		internal static T Clone<T>(T original, Transform parent, Vector3? pos) where T : Object
		{
			var map = new Dictionary<Object, Object>();
			var src = original as GameObject ?? ((Component)(Object)original).gameObject;
			var root = Make(src, null, map);
			root.name += "(Clone)";
			foreach (var kv in map) if (kv.Key is Component) Copy(kv.Key, kv.Value, map);
			root.transform.SetParent(parent, false);
			if (pos.HasValue) root.transform.position = pos.Value;
			root.SetActive(src.activeSelf);
			return (T)map[original];
		}
		static GameObject Make(GameObject s, Transform parent, Dictionary<Object, Object> map)
		{
			var g = new GameObject(s.name) { tag = s.tag, layer = s.layer };
			g.transform.SetParent(parent, false);
			g.SetActive(parent && s.activeSelf);
			map[s] = g;
			foreach (var c in s.comps) map[c] = c.GetType() == typeof(Transform) ? g.transform : g.AddComponent(c.GetType());
			foreach (var k in s.transform.kids) Make(k.gameObject, g.transform, map);
			return g;
		}
		static void Copy(object from, object to, Dictionary<Object, Object> map)
		{
			for (var t = from.GetType(); t != typeof(Component) && t != typeof(object); t = t.BaseType)
				foreach (var f in t.GetFields(All))
					if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)) && (f.IsPublic || f.IsDefined(typeof(SerializeField))) && Val(f.GetValue(from), map, out var v)) f.SetValue(to, v);
		}
		static bool Val(object v, Dictionary<Object, Object> map, out object r)
		{
			r = v;
			var type = v?.GetType();
			switch (v)
			{
				case null: case string: case ValueType: return true;
				case Object o: r = map.GetValueOrDefault(o, o); return true;
				case Events.UnityEventBase e: r = e.Clone(); return true;
				case Array a:
					var na = Array.CreateInstance(type.GetElementType(), a.Length);
					for (int i = 0; i < a.Length; i++) if (Val(a.GetValue(i), map, out var x)) na.SetValue(x, i);
					r = na; return true;
				case IList l when type.IsGenericType:
					var nl = (IList)Activator.CreateInstance(type);
					foreach (var i in l) nl.Add(Val(i, map, out var y) ? y : null);
					r = nl; return true;
			}
			if (!type.IsDefined(typeof(SerializableAttribute), false)) return false;
			r = Activator.CreateInstance(type, true);
			Copy(v, r, map);
			return true;
		}
	}
}
