// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component,
// Behaviour, MonoBehaviour): a plain stand-in, driven by Host, that keeps just the behaviour
// the game's scripts rely on. Not the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		public virtual string name { get; set; }

		static bool Dead(Object o) => ReferenceEquals(o, null) || o.destroyed;
		public static bool operator ==(Object a, Object b) => Dead(a) ? Dead(b) : !Dead(b) && ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => o is Object x ? this == x : o == null && destroyed;
		public override int GetHashCode() => base.GetHashCode();

		public static void Destroy(Object o)
		{
			if (!Dead(o)) Host.destroyQueue.Add(o);
		}

		/// <summary>
		/// A child object marks its root here, unlike Unity, which applies DontDestroyOnLoad only
		/// to root objects and warns otherwise.
		/// </summary>
		public static void DontDestroyOnLoad(Object o)
		{
			var go = o as GameObject ?? (o as Component)?.gameObject;
			if (go != null) go.transform.root.gameObject.keep = true;
		}

		/// <summary>The active components of that type in the scene.</summary>
		public static T[] FindObjectsOfType<T>() where T : Object =>
			Host.Live().SelectMany(o => o.components.OfType<T>()).ToArray();

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			var go = original as GameObject ?? (original as Component).gameObject;
			var copy = Host.Copy(go);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			if (!Host.building) Host.Wake(copy);
			return copy as T ?? (T)(Object)copy.GetComponent(original.GetType());
		}
	}

	public class GameObject : Object
	{
		internal bool activeSelf_ = true;
		internal bool keep, prefab;
		internal readonly List<Component> components = new List<Component>();
		public string tag = "Untagged";
		public Transform transform { get; }

		public GameObject(string name = "GameObject")
		{
			this.name = name;
			transform = new Transform();
			Attach(transform);
			Host.objects.Add(this);
		}

		public GameObject gameObject => this;
		public bool activeSelf => activeSelf_;
		public bool activeInHierarchy => activeSelf_ && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		internal bool inScene => !destroyed && !transform.root.gameObject.prefab;

		internal void Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component AddComponent(Type t)
		{
			var c = (Component)Activator.CreateInstance(t, true);
			Attach(c);
			if (activeInHierarchy && inScene && !Host.building) Host.Wake(this);
			return c;
		}

		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
		public Component GetComponent(Type t) => components.FirstOrDefault(c => !c.destroyed && t.IsInstanceOfType(c));

		/// <summary>
		/// Deactivating calls nothing here, unlike Unity, which calls OnDisable on the object's
		/// enabled behaviours.
		/// </summary>
		public void SetActive(bool value)
		{
			bool was = activeInHierarchy;
			activeSelf_ = value;
			if (!was && activeInHierarchy && inScene && !Host.building) Host.Wake(this);
		}

		public void SendMessage(string method, object arg = null)
		{
			foreach (var b in components.OfType<MonoBehaviour>().ToList())
				Host.Call(b, method, arg == null ? new object[0] : new[] { arg });
		}

		public static GameObject Find(string path)
		{
			var parts = path.Split('/');
			foreach (var go in Host.Live())
			{
				if (go.name != parts[parts.Length - 1]) continue;
				var t = go.transform;
				int i = parts.Length - 1;
				while (i > 0 && t.parent != null && t.parent.name == parts[i - 1])
				{
					t = t.parent;
					i--;
				}
				if (i == 0) return go;
			}
			return null;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public Component GetComponent(Type t) => gameObject.GetComponent(t);
	}

	public class Behaviour : Component
	{
		internal bool enabled_ = true;
		internal bool awoken, started;

		public bool enabled
		{
			get => enabled_;
			// Setting false calls nothing here, unlike Unity, which calls OnDisable on an active
			// behaviour.
			set
			{
				bool was = enabled_;
				enabled_ = value;
				if (!was && value && awoken && gameObject.activeInHierarchy) Host.Call(this, "OnEnable");
			}
		}

		public bool isActiveAndEnabled => enabled_ && gameObject.activeInHierarchy;
	}

	public class MonoBehaviour : Behaviour
	{
		public void Invoke(string method, float delay) => Host.invokes.Add(new Host.Pending { target = this, method = method, due = Time.time + delay });

		public void CancelInvoke(string method) => Host.invokes.RemoveAll(p => p.target == this && p.method == method);

		public void StartCoroutine(string method)
		{
			var p = new Host.Pending { target = this, routine = (IEnumerator)Host.Call(this, method) };
			Host.invokes.Add(p);
			Host.Step(p);
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// <summary>Marks a private field that Instantiate copies, as it copies public ones.</summary>
	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Class)]
	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		/// <summary>
		/// The type is ignored, so AddComponent never adds required components here, unlike Unity,
		/// which adds them.
		/// </summary>
		public RequireComponent(Type type) { }
	}
}
