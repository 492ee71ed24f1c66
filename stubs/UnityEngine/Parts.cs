// Stand-in for the Unity engine, not the engine itself: the parts the game's scripts reach
// (rendering, colliders and raycasts, sound, GUI, input, time, saved values and resources).
// Nothing is drawn or heard and no physics is simulated: the host moves bodies and sends contacts.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public class Texture : Object
	{
	}

	public class Material
	{
		public Texture mainTexture;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();

		internal override Component Copy()
		{
			Renderer r = (Renderer)base.Copy();
			r.material = new Material();
			r.material.mainTexture = material.mainTexture;
			return r;
		}
	}

	/// <summary>A box of size around the object's position, or with sphere set a ball of diameter size.x.</summary>
	public class Collider : Component
	{
		public bool enabled = true;
		public bool sphere;
		public Vector3 size = new Vector3(1, 1, 1);

		public Bounds bounds
		{
			get
			{
				Bounds b;
				b.center = transform.position;
				b.extents = sphere ? new Vector3(size.x, size.x, size.x) / 2 : size / 2;
				return b;
			}
		}

		/// <summary>Where a ray of unit direction enters this collider; false when it starts inside or misses.</summary>
		internal bool Enter(Vector3 origin, Vector3 direction, out float distance)
		{
			Bounds b = bounds;
			Vector3 o = origin - b.center;
			distance = 0;
			if (sphere)
			{
				float along = Vector3.Dot(o, direction);
				float gap = o.sqrMagnitude - b.extents.x * b.extents.x;
				float disc = along * along - gap;
				distance = -along - Mathf.Sqrt(disc);
				return gap > 0 && disc >= 0 && distance >= 0;
			}
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			for (int i = 0; i < 3; i++)
			{
				float t1 = (-b.extents[i] - o[i]) / direction[i], t2 = (b.extents[i] - o[i]) / direction[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			distance = near;
			return near >= 0 && near <= far;
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public bool useGravity = true;
		public bool isKinematic;
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
	}

	public static class Physics
	{
		/// <summary>The nearest enabled collider that the segment enters, skipping those it starts inside.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit();
			Vector3 unit = direction / direction.magnitude;
			foreach (GameObject g in Application.scene)
			{
				Collider c = g.collider;
				float t;
				if (c != null && c.enabled && g.active && c.Enter(origin, unit, out t) && t <= distance)
				{
					distance = t;
					hitInfo.collider = c;
					hitInfo.point = origin + unit * t;
				}
			}
			return hitInfo.collider != null;
		}
	}

	/// <summary>A contact that the host sends; it names the other object.</summary>
	public class Collision
	{
		public GameObject gameObject;

		public Collision(GameObject other)
		{
			gameObject = other;
		}
	}

	public class AudioClip : Object
	{
		public AudioClip(string name)
		{
			this.name = name;
		}
	}

	/// <summary>Plays nothing aloud; a clip plays until it is stopped.</summary>
	public class AudioSource : Behaviour
	{
		/// <summary>Host side: the clip that any source played last.</summary>
		public static AudioClip lastPlayed;
		public AudioClip clip;
		public float volume = 1;
		public bool isPlaying;

		public void Play()
		{
			isPlaying = true;
			lastPlayed = clip;
		}

		public void Stop()
		{
			isPlaying = false;
		}
	}

	public class GUIText : Behaviour
	{
		public string text;
	}

	public class GUITexture : Behaviour
	{
		public Rect pixelInset;

		public bool HitTest(Vector3 screenPosition)
		{
			return screenPosition.x >= pixelInset.x && screenPosition.x <= pixelInset.x + pixelInset.width
				&& screenPosition.y >= pixelInset.y && screenPosition.y <= pixelInset.y + pixelInset.height;
		}
	}

	public class Camera : Behaviour
	{
		/// <summary>The first active camera in the scene.</summary>
		public static Camera main
		{
			get { return Application.scene.Where(g => g.active).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
		}
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		/// <summary>Host side: the touches of the next frame.</summary>
		public static Touch[] touches = new Touch[0];
		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch(int index) { return touches[index]; }
	}

	public static class Time
	{
		/// <summary>The fixed step of every frame, in seconds.</summary>
		public static float deltaTime = 0.02f;
	}

	/// <summary>Saved integers, kept in memory and, where UNITY_PLAYERPREFS names a file, loaded from it at first use and written there by Save.</summary>
	public static class PlayerPrefs
	{
		private static Dictionary<string, int> values;

		private static string file { get { return Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS"); } }

		private static Dictionary<string, int> Values
		{
			get
			{
				if (values == null)
				{
					values = new Dictionary<string, int>();
					if (file != null && File.Exists(file))
						foreach (string line in File.ReadAllLines(file))
							values[line.Substring(0, line.LastIndexOf('='))] = int.Parse(line.Substring(line.LastIndexOf('=') + 1));
				}
				return values;
			}
		}

		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static void SetInt(string key, int value) { Values[key] = value; }

		public static int GetInt(string key, int defaultValue)
		{
			int value;
			return Values.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void Save()
		{
			if (file != null)
				File.WriteAllLines(file, Values.Select(v => v.Key + "=" + v.Value));
		}
	}

	/// <summary>Assets are files of the Resources folder beside the program, found by name without extension.</summary>
	public static class Resources
	{
		public static Object Load(string path)
		{
			string folder = Path.Combine(AppContext.BaseDirectory, "Resources");
			if (!Directory.Exists(folder) || Directory.GetFiles(folder, path + ".*").Length == 0)
				return null;
			Texture t = new Texture();
			t.name = path;
			return t;
		}

		public static void UnloadUnusedAssets()
		{
		}
	}
}
