// Stand-in for the Unity engine (not Unity): the components the game uses. Nothing is drawn, no sound is
// made and no physics is simulated; sprites and clips are blank placeholders with a name and a size.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Sprite : Object
	{
		public Bounds bounds;
		public Sprite(string name, float width, float height) { this.name = name; bounds.size = new Vector3(width, height); }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
	}

	public class GUIText : Behaviour
	{
		public string text = "";
		public int fontSize;
		public Color color = Color.white;
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		public float aspect => (float)Screen.width / Screen.height;

		/// <summary>The active camera tagged MainCamera.</summary>
		public static Camera main => Host.objects.Where(g => g.tag == "MainCamera" && g.activeInHierarchy).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);

		/// <summary>Orthographic: pixels to world units around the camera, turned with it.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			var local = new Vector3((p.x / Screen.width * 2 - 1) * aspect * orthographicSize, (p.y / Screen.height * 2 - 1) * orthographicSize, p.z);
			return transform.position + transform.rotation * local;
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			var local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			return new Vector3((local.x / (aspect * orthographicSize) + 1) / 2 * Screen.width, (local.y / orthographicSize + 1) / 2 * Screen.height, local.z);
		}
	}

	public class Animator : Behaviour
	{
		public float speed = 1;
		readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
		public void SetInteger(string name, int value) => parameters[name] = value;
		public int GetInteger(string name) => parameters.TryGetValue(name, out var v) ? (int)v : 0;
		public void SetBool(string name, bool value) => parameters[name] = value;
		public bool GetBool(string name) => parameters.TryGetValue(name, out var v) && (bool)v;
	}

	public class AnimationClip : Object
	{
		public float length;
		public AnimationClip(string name, float length) { this.name = name; this.length = length; }
	}

	public class Animation : Behaviour
	{
		/// <summary>The default clip.</summary>
		public AnimationClip clip;
		readonly List<AnimationClip> clips = new List<AnimationClip>();
		AnimationClip playing;
		float startedAt;

		public void AddClip(AnimationClip clip, string newName) => clips.Add(new AnimationClip(newName, clip.length));

		public bool Play(string animation)
		{
			playing = clips.FirstOrDefault(c => c.name == animation);
			startedAt = Time.timeSinceLevelLoad;
			return playing != null;
		}

		/// <summary>Whether that clip is playing and has not run its length of game time.</summary>
		public bool IsPlaying(string name) => playing != null && playing.name == name && Time.timeSinceLevelLoad - startedAt < playing.length;

		public void Rewind() => startedAt = Time.timeSinceLevelLoad;
	}

	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	/// <summary>Each sound played goes to Host.heard with its loudness (volume x scale).</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public float pitch = 1;
		public void Play() => Host.heard.Add((clip?.name, volume, pitch));
		public void PlayOneShot(AudioClip clip, float volumeScale) => Host.heard.Add((clip?.name, volume * volumeScale, pitch));
	}

	/// <summary>Velocity is kept, not simulated.</summary>
	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
	}

	public class Collider2D : Behaviour
	{
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);
		public Vector2 offset;
	}

	public class Collision2D
	{
		public GameObject gameObject;
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
		public float distance;
		public Transform transform => collider?.transform;
	}

	public static class Physics2D
	{
		/// <summary>The nearest enabled box of an active object on a masked layer along the ray; inside a box is distance 0.</summary>
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
		{
			var best = new RaycastHit2D { distance = float.PositiveInfinity };
			foreach (var g in Host.objects)
				if (g.activeInHierarchy && (layerMask & 1 << g.layer) != 0)
					foreach (var box in g.components.OfType<BoxCollider2D>().Where(b => b.enabled))
					{
						var turn = Quaternion.Inverse(g.transform.rotation);
						Vector3 o = turn * ((Vector3)origin - g.transform.position), d = turn * (Vector3)direction;
						float near = 0, far = distance;
						if (Slab(o.x - box.offset.x, d.x, box.size.x / 2, ref near, ref far) && Slab(o.y - box.offset.y, d.y, box.size.y / 2, ref near, ref far) && near < best.distance)
							best = new RaycastHit2D { collider = box, distance = near };
					}
			return best;
		}

		static bool Slab(float origin, float direction, float half, ref float near, ref float far)
		{
			if (direction == 0) return System.Math.Abs(origin) <= half;
			float a = (-half - origin) / direction, b = (half - origin) / direction;
			near = System.Math.Max(near, System.Math.Min(a, b));
			far = System.Math.Min(far, System.Math.Max(a, b));
			return near <= far;
		}
	}
}
