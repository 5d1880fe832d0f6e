// Stand-in for the Unity engine (UnityEngine): not the engine, only the members that the game's
// scripts call, with a small frame loop (Engine) that the start drives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine
{
	public class Object
	{
		public string name;
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
		internal bool started;
	}

	public class MonoBehaviour : Behaviour
	{
		/// <summary>
		/// Unity returns a Coroutine and stops a routine when its object is deactivated or
		/// destroyed; this stub returns nothing and keeps each routine running until the next level
		/// load.
		/// </summary>
		public void StartCoroutine(IEnumerator routine) => Engine.Begin(routine);
		public void InvokeRepeating(string method, float delay, float rate) => StartCoroutine(Repeat(method, delay, rate));
		public static void print(object message) => Debug.Log(message);

		IEnumerator Repeat(string method, float delay, float rate)
		{
			yield return new WaitForSeconds(delay);
			for (;;)
			{
				Engine.Call(this, method);
				yield return new WaitForSeconds(rate);
			}
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new();
		bool active = true;
		public string tag = "Untagged";
		public readonly Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			Engine.objects.Add(this);
		}
		public GameObject gameObject => this;
		public Animation animation => GetComponent<Animation>();
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public void SetActive(bool value) => active = value;
		public static GameObject Find(string name) => Engine.objects.Find(o => o.activeInHierarchy && o.name == name);
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T { gameObject = this };
			components.Add(component);
			// Unity defers Awake on an inactive object until it is activated; this stub calls it
			// at once.
			Engine.Call(component, "Awake");
			return component;
		}

		public void SendMessage(string method, object value = null)
		{
			bool received = false;
			foreach (var component in components.ToArray())
				received |= Engine.Call(component, method, value);
			if (!received)
				Debug.Log("SendMessage " + method + " has no receiver!");
		}
	}

	public class Transform : Component
	{
		Transform parentTransform;
		readonly List<Transform> children = new();
		public Quaternion localRotation = Quaternion.Euler(0, 0, 0);

		public Transform parent
		{
			get => parentTransform;
			set
			{
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
			}
		}
		public Quaternion rotation => parent == null ? localRotation : parent.rotation * localRotation;
		public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z);
		public Transform GetChild(int index) => children[index];
		public Transform FindChild(string name) => children.Find(c => c.gameObject.name == name);
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 right => new Vector3(1, 0, 0);
		public static Vector3 operator -(Vector3 v) => new Vector3(-v.x, -v.y, -v.z);
		public static Vector3 operator *(Vector3 v, float f) => new Vector3(v.x * f, v.y * f, v.z * f);
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		Quaternion(N.Quaternion q) { x = q.X; y = q.Y; z = q.Z; w = q.W; }
		N.Quaternion Numerics => new N.Quaternion(x, y, z, w);

		// Yaw, pitch, roll turns about z, then x, then y: Unity's order.
		public static Quaternion Euler(float x, float y, float z) =>
			new Quaternion(N.Quaternion.CreateFromYawPitchRoll(y * MathF.PI / 180, x * MathF.PI / 180, z * MathF.PI / 180));
		public static Quaternion Slerp(Quaternion a, Quaternion b, float t) => new Quaternion(N.Quaternion.Slerp(a.Numerics, b.Numerics, t));
		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(a.Numerics * b.Numerics);
	}

	public static class Time
	{
		public static float deltaTime;
		public static float timeScale = 1;
	}

	public static class Debug
	{
		/// <summary>
		/// Unity writes to its console and log file; this stub writes to standard error.
		/// </summary>
		public static void Log(object message) => Console.Error.WriteLine(message);
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Collision
	{
		public GameObject gameObject { get; }
		public Collision(GameObject other) { gameObject = other; }
	}

	public static class Application
	{
		public static int targetFrameRate;
		public static int loadedLevel { get; internal set; }

		public static void LoadLevel(string name)
		{
			int index = Engine.levels.FindIndex(l => l.name == name);
			if (index < 0)
				Debug.Log("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
			else
				LoadLevel(index);
		}
		public static void LoadLevel(int index) => Engine.pendingLevel = index;
		public static void OpenURL(string url) => Console.WriteLine("Open URL " + url);
		public static void Quit() => Engine.quit = true;
	}

	public static class PlayerPrefs
	{
		const string FileName = "PlayerPrefs.txt";
		static Dictionary<string, int> values;

		static Dictionary<string, int> Values => values ??= File.Exists(FileName)
			? File.ReadAllLines(FileName).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
			: new Dictionary<string, int>();

		public static int GetInt(string key) => Values.TryGetValue(key, out int value) ? value : 0;

		public static void SetInt(string key, int value)
		{
			Values[key] = value;
			// Unity keeps preferences in platform storage and writes them on Save or at quit; this
			// stub rewrites a text file in the working directory on every SetInt.
			File.WriteAllLines(FileName, Values.Select(p => p.Key + "=" + p.Value));
		}

		public static void DeleteAll()
		{
			values = new Dictionary<string, int>();
			File.Delete(FileName);
		}
	}

	public enum KeyCode { Escape }

	public static class Input
	{
		public static bool GetKey(KeyCode key) => Engine.keys.Contains(key);
	}

	public class Animation : Component
	{
		public string playing;
		/// <summary>
		/// Unity blends to the clip and plays it; this stub only records the clip's name.
		/// </summary>
		public void CrossFade(string clip) => playing = clip;
	}

	public class Texture2D : Object { }

	public class Sprite : Object { }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		/// <summary>
		/// The type is ignored here. Unity's AddComponent adds each required component, but this
		/// stub adds none.
		/// </summary>
		public RequireComponent(Type type) { }
	}

	/// <summary>
	/// The host's side of the stand-in: the levels by name, the loaded level's objects, the keys
	/// held, and one frame at a time.
	/// </summary>
	public static class Engine
	{
		const double FixedStep = 0.02, Epsilon = 1e-6;
		public static List<(string name, Action build)> levels = new();
		public static List<GameObject> objects = new();
		public static readonly HashSet<KeyCode> keys = new();
		public static bool quit;
		internal static int pendingLevel = -1;
		static readonly List<Routine> routines = new();
		static int frame;
		static double time, fixedTime;

		class Routine
		{
			public IEnumerator body;
			public int frame;
			public double at;
		}

		public static void Frame(float seconds)
		{
			frame++;
			StartAll();
			float scaled = seconds * Time.timeScale;
			for (fixedTime += scaled; fixedTime >= FixedStep - Epsilon; fixedTime -= FixedStep)
			{
				Time.deltaTime = (float)FixedStep;
				foreach (var b in Running()) Call(b, "FixedUpdate");
			}
			time += scaled;
			Time.deltaTime = scaled;
			foreach (var b in Running()) Call(b, "Update");
			foreach (var r in routines.ToArray())
				if (frame >= r.frame && time >= r.at - Epsilon && !Step(r))
					routines.Remove(r);
			if (pendingLevel >= 0)
			{
				// The coroutines end with the objects of the level that they belong to.
				objects = new List<GameObject>();
				routines.Clear();
				Application.loadedLevel = pendingLevel;
				pendingLevel = -1;
				levels[Application.loadedLevel].build();
			}
			StartAll();
		}

		static IEnumerable<Behaviour> Enabled() =>
			objects.ToArray().Where(o => o.activeInHierarchy).SelectMany(o => o.components.ToArray()).OfType<Behaviour>().Where(b => b.enabled);

		static IEnumerable<Behaviour> Running() => Enabled().Where(b => b.started);

		static void StartAll()
		{
			foreach (var b in Enabled().Where(b => !b.started))
			{
				b.started = true;
				Call(b, "Start");
			}
		}

		internal static void Begin(IEnumerator body)
		{
			var routine = new Routine { body = body };
			if (Step(routine))
				routines.Add(routine);
		}

		// Runs the coroutine to its next yield and says when it goes on, or false when it ended.
		static bool Step(Routine r)
		{
			if (!Safely(r.body.MoveNext))
				return false;
			r.frame = frame + 1;
			r.at = time + (r.body.Current is WaitForSeconds wait ? wait.seconds : 0);
			return true;
		}

		// Calls the named method, private or not, as Unity calls a script's messages.
		internal static bool Call(Component component, string method, object value = null)
		{
			var m = component.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null)
				return false;
			Safely(() => { m.Invoke(component, m.GetParameters().Length == 0 ? null : new[] { value }); return true; });
			return true;
		}

		// An exception in a script is logged and the frame goes on, as in Unity.
		static bool Safely(Func<bool> run)
		{
			try
			{
				return run();
			}
			catch (Exception e)
			{
				Debug.Log(e.InnerException ?? e);
				return false;
			}
		}
	}
}
