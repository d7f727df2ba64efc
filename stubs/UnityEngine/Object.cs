// Stand-in for the Unity engine (not Unity): Object, GameObject, Component, Behaviour, MonoBehaviour
// and Transform, written from the game's calls. Host runs the frames; nothing is rendered.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Imitates Unity's object model. GameObjects hold a Transform and their components.
	/// Instantiate clones a hierarchy and wakes it through Host, Destroy queues objects for Host's
	/// end of frame, and a destroyed object equals null.
	/// </summary>
	public class Object
	{
		public string name;
		internal bool destroyed;

		// A destroyed object compares equal to null and is false as a bool, as in Unity.
		static bool Dead(Object o) => o is null || o.destroyed;
		public static bool operator ==(Object a, Object b) => Dead(a) ? Dead(b) : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !Dead(o);
		public override bool Equals(object o) => o is Object u ? this == u : o is null && destroyed;
		public override int GetHashCode() => base.GetHashCode();

		/// <summary>Clones a GameObject with its children and components; a Component original gives the clone's.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var go = original as GameObject ?? ((Component)original).gameObject;
			var clone = go.Clone(null);
			clone.name = go.name + "(Clone)";
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			Host.Activate(clone);
			return original is Component c ? clone.GetComponent(c.GetType()) : clone;
		}

		/// <summary>Removes a GameObject, with its children, at the end of the frame.</summary>
		public static void Destroy(Object obj)
		{
			// A Component passed here throws an InvalidCastException in this stub, while Unity's
			// Destroy removes just that component from its GameObject.
			if (obj) Host.destroys.Add((GameObject)obj);
		}
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		public int layer;
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();
		internal bool asset;
		bool active = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			Host.objects.Add(this);
		}

		public bool activeSelf => active;
		public bool activeInHierarchy => active && !asset && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			if (active == value) return;
			var was = Subtree().Where(g => g.activeInHierarchy).ToList();
			active = value;
			if (value) Host.Activate(this);
			else foreach (var g in was) Host.Deactivate(g);
		}

		internal IEnumerable<GameObject> Subtree() => new[] { this }.Concat(transform.children.ToList().SelectMany(t => t.gameObject.Subtree()));

		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
		public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

		/// <summary>For the host part; outside a level build the new behaviour wakes at once, as in Unity.</summary>
		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { gameObject = this };
			components.Add(c);
			if (!Host.building && activeInHierarchy && c is MonoBehaviour b) Host.Wake(b);
			return c;
		}

		/// <summary>
		/// Only exact, whole names match in this stub, while Unity's Find also takes a
		/// slash-separated path through the hierarchy.
		/// </summary>
		public static GameObject Find(string name) => Host.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		public static GameObject[] FindGameObjectsWithTag(string tag) => Host.objects.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();

		/// <summary>Calls the method on every behaviour of an active object; a coroutine is started.</summary>
		public void SendMessage(string methodName, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool found = false;
			if (activeInHierarchy)
				foreach (var b in components.OfType<MonoBehaviour>().ToList()) found |= Host.Call(b, methodName);
			if (!found && options == SendMessageOptions.RequireReceiver)
				throw new MissingMethodException(name, methodName);
		}

		internal GameObject Clone(Transform parent)
		{
			var g = new GameObject(name) { tag = tag, layer = layer, active = active };
			g.transform.parent = parent;
			g.transform.localPosition = transform.localPosition;
			g.transform.localRotation = transform.localRotation;
			foreach (var c in components.Skip(1)) g.components.Add(c.Copy(g));
			foreach (var t in transform.children) t.gameObject.Clone(g.transform);
			return g;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public Component GetComponent(Type type) => gameObject.GetComponent(type);

		internal Component Copy(GameObject owner)
		{
			var c = (Component)MemberwiseClone();
			c.gameObject = owner;
			if (c is MonoBehaviour b) b.awoken = b.started = false;
			return c;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public static void print(object message) => Host.log.Add(message?.ToString());
		/// <summary>
		/// Returns nothing in this stub, so there is no handle for StopCoroutine, while Unity's
		/// StartCoroutine returns a Coroutine.
		/// </summary>
		public void StartCoroutine(IEnumerator routine) => Host.StartRoutine(this, routine);
		public void StartCoroutine_Auto(IEnumerator routine) => StartCoroutine(routine);
	}

	public class Transform : Component, IEnumerable
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		/// <summary>Keeps the world position and rotation, as Unity's setter does.</summary>
		public Transform parent
		{
			get => parentTransform;
			set
			{
				var p = position;
				var r = rotation;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = p;
				rotation = r;
			}
		}

		public Quaternion rotation
		{
			get => parent == null ? localRotation : parent.rotation * localRotation;
			set => localRotation = parent == null ? value.Normalized() : Quaternion.Inverse(parent.rotation) * value.Normalized();
		}

		public Vector3 position
		{
			get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
			set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
		}

		public Vector3 right => rotation * Vector3.right;

		/// <summary>Moves along the object's own axes (Space.Self).</summary>
		public void Translate(Vector3 translation) => position += rotation * translation;

		public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
	}
}
