// Stand-in for the Unity engine's services (Time, Application, PlayerPrefs, Input, Screen,
// Debug, Physics.Raycast), its plain-state components (Camera, colliders, Rigidbody, renderers,
// audio, particles, textures), Unity Analytics, and the empty namespaces the scripts name.
// Nothing is rendered, played or simulated.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		static double now;
		public static float timeScale = 1f;
		public static float fixedDeltaTime = 0.02f;
		public static float maximumDeltaTime = 0.3333333f;
		public static float time => (float)now;
		/// <summary>
		/// Here deltaTime is a fixed 1/60 s scaled by timeScale, whereas Unity measures the real
		/// time since the last frame and caps it by maximumDeltaTime.
		/// </summary>
		public static float deltaTime => timeScale / 60f;

		internal static void Advance() => now += timeScale / 60.0;

		internal static void Reset()
		{
			now = 0;
			timeScale = 1f;
			fixedDeltaTime = 0.02f;
			maximumDeltaTime = 0.3333333f;
		}
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; } = "";
		/// <summary>Pages the game asked to open; no browser is started.</summary>
		public static readonly List<string> opened = new List<string>();
		public static bool quit;

		public static void LoadLevel(string name) => Host.pendingLevel = name;
		public static void OpenURL(string url) => opened.Add(url);
		public static void Quit() => quit = true;
	}

	/// <summary>Kept in one plain text file (key, type, value per line), written on each change.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		static string file;

		/// <summary>The file named by the environment variable PLAYERPREFS_FILE, else PlayerPrefs.txt beside the program.</summary>
		public static string DefaultFile => Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");

		internal static void Open(string path)
		{
			file = path ?? DefaultFile;
			values.Clear();
			if (!File.Exists(file)) return;
			foreach (var line in File.ReadAllLines(file))
			{
				var p = line.Split('\t');
				if (p.Length < 3) continue;
				var v = Uri.UnescapeDataString(p[2]);
				values[Uri.UnescapeDataString(p[0])] = p[1] == "int" ? int.Parse(v)
					: p[1] == "float" ? float.Parse(v, System.Globalization.CultureInfo.InvariantCulture) : (object)v;
			}
		}

		/// <summary>The store, loaded from the default file on first use.</summary>
		static Dictionary<string, object> Values
		{
			get
			{
				if (file == null) Open(null);
				return values;
			}
		}

		/// <summary>
		/// Unity keeps PlayerPrefs changes in memory until PlayerPrefs.Save or quit, whereas this
		/// stub rewrites the whole file on every Set.
		/// </summary>
		static void Set(string key, object value)
		{
			Values[key] = value;
			File.WriteAllLines(file, values.Select(kv => Uri.EscapeDataString(kv.Key) + "\t" + (kv.Value is int ? "int" : kv.Value is float ? "float" : "string") + "\t"
				+ Uri.EscapeDataString(Convert.ToString(kv.Value, System.Globalization.CultureInfo.InvariantCulture))));
		}

		static object Get(string key) => Values.TryGetValue(key, out var v) ? v : null;

		public static bool HasKey(string key) => Get(key) != null;
		public static int GetInt(string key) => Get(key) is int i ? i : 0;
		public static float GetFloat(string key) => Get(key) is float f ? f : 0f;
		public static string GetString(string key) => Get(key) as string ?? "";
		public static void SetInt(string key, int value) => Set(key, value);
		public static void SetFloat(string key, float value) => Set(key, value);
		public static void SetString(string key, string value) => Set(key, value);
	}

	public enum KeyCode { Escape }

	public static class Input
	{
		/// <summary>Keys the host holds down.</summary>
		public static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
		public static Vector3 mousePosition;
		public static bool GetKey(KeyCode key) => held.Contains(key);
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Screen
	{
		public static int width = 1280, height = 720;
		public static int sleepTimeout = -2;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		public static void LogError(object message) => Console.Error.WriteLine(message);
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit
	{
		public Transform transform;
		public Vector2 textureCoord;
	}

	public static class Physics
	{
		/// <summary>Tests the ray against active BoxColliders, as boxes aligned with the world axes.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hit)
		{
			hit = default;
			float best = float.MaxValue;
			foreach (var box in Object.FindObjectsOfType<BoxCollider>().Where(b => b.enabled))
			{
				var t = box.transform;
				var c = t.position;
				var h = new Vector3(box.size.x * t.localScale.x, box.size.y * t.localScale.y, box.size.z * t.localScale.z) / 2f;
				float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
				float[] lo = { c.x - h.x, c.y - h.y, c.z - h.z }, hi = { c.x + h.x, c.y + h.y, c.z + h.z };
				float near = 0f, far = float.MaxValue;
				int axis = -1;
				bool miss = false;
				for (int i = 0; i < 3 && !miss; i++)
				{
					if (Math.Abs(d[i]) < 1e-9f)
					{
						miss = o[i] < lo[i] || o[i] > hi[i];
						continue;
					}
					float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
					if (t1 > t2) (t1, t2) = (t2, t1);
					if (t1 > near)
					{
						near = t1;
						axis = i;
					}
					far = Math.Min(far, t2);
					miss = near > far;
				}
				if (miss || axis < 0 || near >= best) continue;
				best = near;
				var p = ray.origin + ray.direction * near;
				float[] pp = { p.x, p.y, p.z };
				int u = axis == 0 ? 2 : 0, v = axis == 1 ? 2 : 1;
				// Unity returns Vector2.zero for textureCoord when the hit collider is not a
				// MeshCollider, whereas this stub gives a 0 to 1 coordinate across the hit face of
				// a box.
				hit = new RaycastHit
				{
					transform = t,
					textureCoord = new Vector2((pp[u] - lo[u]) / (hi[u] - lo[u]), (pp[v] - lo[v]) / (hi[v] - lo[v]))
				};
			}
			return best < float.MaxValue;
		}
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;

		public static Camera main => FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera");

		/// <summary>A pinhole camera on this transform over Screen.width x Screen.height.</summary>
		public Ray ScreenPointToRay(Vector3 p)
		{
			var k = (float)Math.Tan(fieldOfView * Math.PI / 360.0);
			var dir = new Vector3((p.x / Screen.width * 2f - 1f) * k * Screen.width / Screen.height, (p.y / Screen.height * 2f - 1f) * k, 1f);
			return new Ray(transform.position, transform.rotation * dir);
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;

		public Rigidbody attachedRigidbody
		{
			get
			{
				for (var t = transform; t != null; t = t.parent)
					if (t.GetComponent<Rigidbody>() is Rigidbody rb && rb != null) return rb;
				return null;
			}
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
	}

	public struct ContactPoint
	{
		public Vector3 point;
	}

	public class Collision
	{
		public GameObject gameObject;
		public Vector3 relativeVelocity;
		public ContactPoint[] contacts;

		internal Collision(Collider other, Vector3 velocity, Vector3 point)
		{
			gameObject = other.attachedRigidbody != null ? other.attachedRigidbody.gameObject : other.gameObject;
			relativeVelocity = velocity;
			contacts = new[] { new ContactPoint { point = point } };
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool isKinematic;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material own;
		public Material sharedMaterial;

		/// <summary>This renderer's own copy of its material, made on first use.</summary>
		public Material material
		{
			get
			{
				if (own == null) material = sharedMaterial == null ? new Material() : new Material(sharedMaterial);
				return own;
			}
			set
			{
				own = value;
				sharedMaterial = value;
			}
		}
	}

	public class MeshRenderer : Renderer { }

	public class ParticleSystemRenderer : Renderer
	{
		public string sortingLayerName = "Default";
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
		public Material() { }

		public Material(Material source)
		{
			color = source.color;
			mainTexture = source.mainTexture;
			name = source.name;
		}

		/// <summary>
		/// Only _Color is kept here, whereas Unity's SetColor sets whatever colour property is
		/// named.
		/// </summary>
		public void SetColor(string property, Color value) { if (property == "_Color") color = value; }
	}

	public class Texture : Object
	{
		public int width, height;
	}

	public enum TextureFormat { RGB24 }

	public class Texture2D : Texture
	{
		public Color[] pixels;

		public Texture2D(int width, int height, TextureFormat format = TextureFormat.RGB24, bool mipmap = false)
		{
			this.width = width;
			this.height = height;
			pixels = new Color[width * height];
		}

		public Color GetPixel(int x, int y) => pixels[Math.Clamp(y, 0, height - 1) * width + Math.Clamp(x, 0, width - 1)];
		public void SetPixel(int x, int y, Color c) => pixels[y * width + x] = c;

		/// <summary>Reads from the screen, which is blank (black): nothing is rendered.</summary>
		public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps)
		{
			for (int y = 0; y < (int)source.height && y + destY < height; y++)
				for (int x = 0; x < (int)source.width && x + destX < width; x++)
					pixels[(y + destY) * width + x + destX] = Color.black;
		}

		/// <summary>
		/// Empty here, whereas Unity uploads the changed pixels to the GPU.
		/// </summary>
		public void Apply() { }
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool isPlaying;
		/// <summary>Clips started with PlayOneShot, in order.</summary>
		public readonly List<AudioClip> oneShots = new List<AudioClip>();
		/// <summary>
		/// Here isPlaying stays true until Stop, whereas in Unity it turns false by itself when a
		/// non-looping clip ends.
		/// </summary>
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
		public void PlayOneShot(AudioClip c) => oneShots.Add(c);
	}

	public class ParticleSystem : Component
	{
		public float startSize = 1f;
		public bool isPlaying;
		public void Play() => isPlaying = true;
	}

	public enum TextAnchor { LowerCenter }

	public class Sprite : Object { }

	public struct UIVertex
	{
		public Vector3 position;
		public Color32 color;
	}
}

namespace UnityEngine.SceneManagement { }
namespace UnityEngine.SocialPlatforms { }
namespace UnityStandardAssets.ImageEffects { }

namespace UnityEngine.Analytics
{
	public static class Analytics
	{
		/// <summary>Events sent, in order.</summary>
		public static readonly List<(string name, IDictionary<string, object> data)> sent = new List<(string, IDictionary<string, object>)>();
		static Analytics() => Host.Resets += sent.Clear;
		public static void CustomEvent(string name, IDictionary<string, object> data) => sent.Add((name, data));
	}
}
