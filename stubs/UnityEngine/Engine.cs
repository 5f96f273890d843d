// A stand-in for the Unity engine, written from the calls in src/; not Unity's code.
// The frame loop, the messages it sends, plain physics, coroutines, and the engine's
// static services. The host (play/, the tests) builds a scene and calls Scene.Step.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>Host side: the live objects and one frame's step.</summary>
	public static class Scene
	{
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Object> pending = new List<Object>();
		static readonly List<Routine> routines = new List<Routine>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		static readonly Dictionary<(Type, string, Type), MethodInfo> messages = new Dictionary<(Type, string, Type), MethodInfo>();

		public static IReadOnlyList<GameObject> Objects => objects;
		public static int frame { get; private set; }

		/// <summary>Empties the scene, the assets, the keys and the clock, and seeds Random.</summary>
		public static void Reset(int seed)
		{
			objects.Clear();
			pending.Clear();
			routines.Clear();
			touching.Clear();
			frame = 0;
			Resources.assets.Clear();
			Input.Hold();
			Input.axes.Clear();
			Screen.SetResolution(1024, 768, false);
			GUI.Drawn.Clear();
			Random.Seed(seed);
		}

		internal static void Add(GameObject o)
		{
			o.live = true;
			objects.Add(o);
		}

		internal static void Remove(GameObject o)
		{
			o.live = false;
			objects.Remove(o);
			foreach (Transform c in o.transform)
				Remove(c.gameObject);
		}

		internal static void Destroy(Object o) => pending.Add(o);

		/// <summary>One fixed step of Time.deltaTime seconds.</summary>
		public static void Step()
		{
			foreach (MonoBehaviour b in Behaviours(false))
			{
				b.started = true;
				Send(b, "Start", null);
			}
			Broadcast("FixedUpdate");
			Physics();
			Broadcast("Update");
			foreach (Routine r in routines.ToArray())
				if (frame >= r.frame && Time.realtimeSinceStartup >= r.time - 1e-4f)
				{
					routines.Remove(r);
					if (r.owner.gameObject.live && r.owner.gameObject.components.Contains(r.owner))
						Advance(r);
				}
			GUI.Drawn.Clear();
			Broadcast("OnGUI");
			foreach (Object o in pending)
			{
				if (o is GameObject g)
				{
					g.transform.parent = null;
					Remove(g);
				}
				else if (o is Component c)
					c.gameObject.components.Remove(c);
			}
			pending.Clear();
			frame++;
			Input.down.Clear();
		}

		static List<MonoBehaviour> Behaviours(bool started)
		{
			var list = new List<MonoBehaviour>();
			foreach (GameObject o in objects.ToArray())
				foreach (Component c in o.components)
					if (c is MonoBehaviour b && b.started == started)
						list.Add(b);
			return list;
		}

		static void Broadcast(string message)
		{
			foreach (MonoBehaviour b in Behaviours(true))
				Send(b, message, null);
		}

		static void SendToObject(GameObject o, string message, object arg)
		{
			foreach (Component c in o.components.ToArray())
				if (c is MonoBehaviour b && b.started)
					Send(b, message, arg);
		}

		// Finds the message by name, non-public and inherited ones included, and the overload
		// whose parameter fits. A script's exception is logged and the frame goes on.
		static void Send(MonoBehaviour b, string message, object arg)
		{
			Type argType = arg?.GetType();
			if (!messages.TryGetValue((b.GetType(), message, argType), out MethodInfo method))
			{
				for (Type t = b.GetType(); method == null && t != typeof(MonoBehaviour); t = t.BaseType)
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						ParameterInfo[] ps = m.GetParameters();
						if (m.Name == message && (argType == null ? ps.Length == 0 : ps.Length == 1 && ps[0].ParameterType.IsAssignableFrom(argType)))
						{
							method = m;
							break;
						}
					}
				messages[(b.GetType(), message, argType)] = method;
			}
			try
			{
				method?.Invoke(b, arg == null ? null : new[] { arg });
			}
			catch (TargetInvocationException e)
			{
				Console.Error.WriteLine($"{e.InnerException.GetType().Name} in {b.GetType().Name}.{message}: {e.InnerException.Message}");
			}
		}

		// Each body moves (v += F/m dt, drag, position += v dt); a new overlap of its box with
		// another collider sends OnTriggerEnter, or OnCollisionEnter when neither is a trigger.
		static void Physics()
		{
			var colliders = new List<Collider>();
			var bodies = new List<Rigidbody>();
			foreach (GameObject o in objects)
			{
				Rigidbody rb = o.rigidbody;
				if (rb != null)
				{
					rb.velocity = (rb.velocity + rb.force * (Time.deltaTime / rb.mass)) * Math.Max(0, 1 - rb.drag * Time.deltaTime);
					rb.force = new Vector3();
					o.transform.position += rb.velocity * Time.deltaTime;
					bodies.Add(rb);
				}
				Collider c = o.GetComponent<Collider>();
				if (c != null)
					colliders.Add(c);
			}
			var now = new HashSet<(Collider, Collider)>();
			foreach (Rigidbody rb in bodies)
			{
				Collider a = rb.GetComponent<Collider>();
				if (a == null)
					continue;
				foreach (Collider b in colliders)
				{
					if (b == a || now.Contains((b, a)) || !Overlap(a.transform, b.transform))
						continue;
					now.Add((a, b));
					if (touching.Contains((a, b)) || touching.Contains((b, a)))
						continue;
					if (a.isTrigger || b.isTrigger)
					{
						SendToObject(a.gameObject, "OnTriggerEnter", b);
						SendToObject(b.gameObject, "OnTriggerEnter", a);
					}
					else
					{
						SendToObject(a.gameObject, "OnCollisionEnter", new Collision());
						SendToObject(b.gameObject, "OnCollisionEnter", new Collision());
					}
				}
			}
			touching = now;
		}

		static bool Overlap(Transform a, Transform b)
		{
			Vector3 d = a.position - b.position, s = a.localScale + b.localScale;
			return Math.Abs(d.x) * 2 < s.x && Math.Abs(d.y) * 2 < s.y && Math.Abs(d.z) * 2 < s.z;
		}

		class Routine
		{
			public IEnumerator body;
			public MonoBehaviour owner;
			public int frame;
			public float time;
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body) => Advance(new Routine { body = body, owner = owner });

		// Runs to the next yield: WaitForSeconds waits its seconds, anything else one frame.
		static void Advance(Routine r)
		{
			try
			{
				if (!r.body.MoveNext())
					return;
			}
			catch (Exception e)
			{
				Console.Error.WriteLine($"{e.GetType().Name} in a coroutine of {r.owner.GetType().Name}: {e.Message}");
				return;
			}
			r.frame = frame + 1;
			r.time = Time.realtimeSinceStartup + (r.body.Current is WaitForSeconds w ? w.seconds : 0);
			routines.Add(r);
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Time
	{
		public static float deltaTime => 0.02f;
		public static float realtimeSinceStartup => Scene.frame * deltaTime;
	}

	public static class Screen
	{
		public static int width { get; private set; }
		public static int height { get; private set; }

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
		}
	}

	public enum KeyCode { None, Space, A, D, H, S, W, UpArrow, DownArrow, RightArrow, LeftArrow, LeftShift }

	public static class Input
	{
		static HashSet<KeyCode> held = new HashSet<KeyCode>();
		internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

		/// <summary>Host side: holds these keys from now on; those not held before are down this frame.</summary>
		public static void Hold(params KeyCode[] keys)
		{
			down.Clear();
			foreach (KeyCode k in keys)
				if (!held.Contains(k))
					down.Add(k);
			held = new HashSet<KeyCode>(keys);
		}

		/// <summary>Host side: the value GetAxis gives for that name.</summary>
		public static void SetAxis(string name, float value) => axes[name] = value;

		public static bool GetKey(KeyCode key) => held.Contains(key);
		public static bool GetKeyDown(KeyCode key) => down.Contains(key);
		public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0;
	}

	public static class Random
	{
		static System.Random generator = new System.Random();

		/// <summary>Host side.</summary>
		public static void Seed(int seed) => generator = new System.Random(seed);

		/// <summary>From min to max, both included.</summary>
		public static float Range(float min, float max) => min + (max - min) * (float)(generator.Next(int.MaxValue) / (double)(int.MaxValue - 1));

		/// <summary>From min to max, max excluded.</summary>
		public static int Range(int min, int max) => generator.Next(min, max);
	}

	public static class Resources
	{
		internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

		/// <summary>Host side: takes the object out of the scene and keeps it as the asset at path.</summary>
		public static void Register(string path, GameObject asset)
		{
			Scene.Remove(asset);
			assets[path] = asset;
		}

		public static Object Load(string path) => assets.TryGetValue(path, out Object asset) ? asset : null;

		public static Object Load(string path, Type systemTypeInstance)
		{
			Object asset = Load(path);
			return systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
		}
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}
}
