// Stand-in for the Unity engine (not Unity): the host part's side of it, which Unity itself would be.
// It loads levels through the builders the host registers, runs frames in Unity's order, takes the
// touches, keys and collisions the host feeds, and keeps what was heard and printed.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public static class Host
	{
		/// <summary>Level builders by name: each creates the level's objects, as a scene file would.</summary>
		public static readonly Dictionary<string, Action> levels = new Dictionary<string, Action>();
		/// <summary>Touches and keys of the next frame, set by the host part.</summary>
		public static readonly List<Touch> touches = new List<Touch>();
		public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		/// <summary>Every sound played: clip, loudness (volume x scale) and pitch.</summary>
		public static readonly List<(string clip, float loudness, float pitch)> heard = new List<(string, float, float)>();
		public static readonly List<string> log = new List<string>();
		/// <summary>The objects of the loaded level, in creation order; assets are not among them.</summary>
		public static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<GameObject> destroys = new List<GameObject>();
		static readonly List<MonoBehaviour> starting = new List<MonoBehaviour>();
		static readonly List<Routine> routines = new List<Routine>();
		internal static bool building;
		internal static string pendingLevel;
		static int frame;
		static Collider2D pressed;
		static bool over;

		class Routine { public MonoBehaviour owner; public IEnumerator body; public int frame; public float until; }

		/// <summary>Keeps a GameObject as an asset (a prefab): outside the level, never updated, only cloned.</summary>
		public static GameObject Asset(GameObject go)
		{
			foreach (var g in go.Subtree()) { g.asset = true; objects.Remove(g); }
			return go;
		}

		/// <summary>Every object goes and the registered builder builds the level again.</summary>
		public static void Load(string level)
		{
			foreach (var g in objects.ToList()) Gone(g);
			objects.Clear(); destroys.Clear(); starting.Clear(); routines.Clear();
			pressed = null;
			Application.loadedLevelName = level;
			Time.timeSinceLevelLoad = 0;
			building = true;
			try { levels[level](); } finally { building = false; }
			foreach (var g in objects.Where(g => g.transform.parent == null).ToList()) Activate(g);
		}

		/// <summary>One frame of the given length: starts, pointer messages, updates, coroutines, destroys.</summary>
		public static void Frame(float seconds = 1f / 60)
		{
			frame++;
			Time.deltaTime = seconds * Time.timeScale;
			Time.timeSinceLevelLoad += Time.deltaTime;
			foreach (var b in starting.ToList())
				if (b.enabled && b.gameObject.activeInHierarchy) { starting.Remove(b); b.started = true; Call(b, "Start"); }
			Pointer();
			foreach (var b in objects.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList())
				if (b.started && b.enabled && b.gameObject.activeInHierarchy) Call(b, "Update");
			foreach (var r in routines.ToList())
				if (!r.owner.gameObject.activeInHierarchy) routines.Remove(r);
				else if (frame > r.frame && Time.timeSinceLevelLoad >= r.until && !Step(r)) routines.Remove(r);
			foreach (var g in destroys.Distinct().ToList())
			{
				var all = g.Subtree().ToList();
				foreach (var d in all.Where(d => d.activeInHierarchy).ToList()) Deactivate(d);
				foreach (var d in all) { Gone(d); objects.Remove(d); }
				g.transform.parent = null;
			}
			destroys.Clear();
			starting.RemoveAll(b => b.gameObject.destroyed);
			touches.Clear();
			keys.Clear();
			if (pendingLevel != null) { var level = pendingLevel; pendingLevel = null; Load(level); }
		}

		/// <summary>Physics' messages: A and B start or stop touching.</summary>
		public static void Collide(GameObject a, GameObject b, bool enter)
		{
			foreach (var (self, other) in new[] { (a, b), (b, a) })
				if (self.activeInHierarchy)
					foreach (var m in self.components.OfType<MonoBehaviour>().ToList())
						Call(m, enter ? "OnCollisionEnter2D" : "OnCollisionExit2D", new Collision2D { gameObject = other });
		}

		// Unity's mouse messages from the first finger: OnMouseExit when it leaves the collider it went
		// down on, OnMouseUp to that collider when it is lifted.
		static void Pointer()
		{
			if (touches.Count == 0 || Camera.main == null) return;
			var t = touches[0];
			var under = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(t.position), Vector2.up, 0, ~0).collider;
			if (t.phase == TouchPhase.Began) { pressed = under; over = true; }
			if (pressed == null) return;
			var target = pressed.gameObject;
			if (over && under != pressed) { over = false; target.SendMessage("OnMouseExit", SendMessageOptions.DontRequireReceiver); }
			if (t.phase == TouchPhase.Ended) { pressed = null; target.SendMessage("OnMouseUp", SendMessageOptions.DontRequireReceiver); }
		}

		internal static void Activate(GameObject go)
		{
			if (building) return;
			foreach (var g in go.Subtree().ToList())
				foreach (var b in g.components.OfType<MonoBehaviour>().ToList())
					if (g.activeInHierarchy) Wake(b);
		}

		internal static void Wake(MonoBehaviour b)
		{
			if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
			if (b.enabled) Call(b, "OnEnable");
			if (!b.started && !starting.Contains(b)) starting.Add(b);
		}

		/// <summary>OnDestroy for the scripts that woke, then the object is gone.</summary>
		static void Gone(GameObject g)
		{
			foreach (var b in g.components.OfType<MonoBehaviour>().Where(b => b.awoken).ToList()) Call(b, "OnDestroy");
			g.destroyed = true;
		}

		internal static void Deactivate(GameObject g)
		{
			foreach (var b in g.components.OfType<MonoBehaviour>().ToList())
				if (b.awoken && b.enabled) Call(b, "OnDisable");
			routines.RemoveAll(r => r.owner.gameObject == g);
		}

		/// <summary>Runs a coroutine at once up to its first yield.</summary>
		internal static void StartRoutine(MonoBehaviour owner, IEnumerator body)
		{
			var r = new Routine { owner = owner, body = body };
			if (Step(r)) routines.Add(r);
		}

		static bool Step(Routine r)
		{
			if (!r.body.MoveNext()) return false;
			r.frame = frame;
			r.until = Time.timeSinceLevelLoad + (r.body.Current is WaitForSeconds w ? w.seconds : 0);
			return true;
		}

		/// <summary>Calls a lifecycle method or message by name, whatever its access.</summary>
		internal static bool Call(MonoBehaviour b, string name, object arg = null)
		{
			var m = b.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null) return false;
			object result = null;
			try { result = m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg }); }
			catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
			if (result is IEnumerator routine) b.StartCoroutine(routine);
			return true;
		}
	}
}
