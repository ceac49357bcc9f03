// Stand-in for the Unity engine: the running scene and its frame loop, in Unity's order, for the host to drive.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal class Routine
		{
			internal MonoBehaviour owner;
			internal IEnumerator steps;
			internal double until;
			internal long frame;
		}

		public class Drawn
		{
			public string kind, text, texture, style;
			public Rect rect;
		}

		public static readonly List<GameObject> scene = new List<GameObject>();
		internal static readonly List<GameObject> doomed = new List<GameObject>();
		internal static readonly List<Routine> routines = new List<Routine>();
		static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
		public static TextWriter output = Console.Out;

		// What the host feeds for the next frame, and what the frame drew.
		public static readonly bool[] mouse = new bool[3];
		internal static readonly bool[] mouseBefore = new bool[3];
		public static KeyCode? key;
		public static float scroll;
		public static Vector3? click;
		public static List<Drawn> drawn = new List<Drawn>();
		internal static List<Drawn> drawing = new List<Drawn>();
		internal static bool clickTaken;

		public static int pendingLevel = -1;
		internal static long frames;
		internal static double time;

		public static void Print(string line) { output.WriteLine(line); }

		// A new run: no scene, no saved preferences, time at zero.
		public static void Reset(TextWriter writer)
		{
			output = writer;
			Load(-1);
			PlayerPrefs.values.Clear();
			Time.timeScale = 1;
			time = 0;
			Random.generator = new System.Random(1);
			Array.Clear(mouse, 0, 3);
			Array.Clear(mouseBefore, 0, 3);
		}

		public static void Load(int index)
		{
			foreach (GameObject g in scene) g.destroyed = true;
			scene.Clear();
			doomed.Clear();
			routines.Clear();
			touching.Clear();
			drawn = new List<Drawn>();
			pendingLevel = -1;
			Application.loadedLevel = index;
		}

		// A prefab is copied by Instantiate but is not in the scene itself.
		public static GameObject Prefab(GameObject g)
		{
			scene.Remove(g);
			return g;
		}

		public static void Frame()
		{
			frames++;
			// deltaTime is a fixed 1/60 second scaled by timeScale, so it is 0 while paused; in
			// Unity it follows the real time between frames.
			Time.deltaTime = Time.timeScale / 60f;
			time += Time.deltaTime;
			List<MonoBehaviour> all = Behaviours();
			foreach (MonoBehaviour b in all) if (!b.awoken && b.gameObject.activeInHierarchy) { b.awoken = true; Send(b, "Awake"); }
			foreach (MonoBehaviour b in all) if (!b.started && b.gameObject.activeInHierarchy) { b.started = true; Send(b, "Start"); }
			if (Time.timeScale > 0)
			{
				// FixedUpdate and the physics step run once per frame here and not at all while
				// paused, while Unity runs them on their own fixed timestep, zero or several times
				// in a frame.
				Broadcast("FixedUpdate");
				PhysicsStep();
			}
			Broadcast("Update");
			foreach (Routine r in routines.ToArray())
				if (r.frame < frames && time + 1e-6 >= r.until && r.owner.gameObject.activeInHierarchy && !Step(r)) routines.Remove(r);
			drawing = new List<Drawn>();
			clickTaken = false;
			Broadcast("OnGUI");
			drawn = drawing;
			foreach (GameObject g in doomed)
			{
				g.destroyed = true;
				scene.Remove(g);
				routines.RemoveAll(r => r.owner.gameObject == g);
			}
			doomed.Clear();
			Array.Copy(mouse, mouseBefore, 3);
			key = null;
			scroll = 0;
			click = null;
		}

		// Runs a coroutine to its next yield; false once it has ended.
		internal static bool Step(Routine r)
		{
			r.frame = frames;
			try
			{
				if (!r.steps.MoveNext()) return false;
			}
			catch (Exception e)
			{
				Report(e);
				return false;
			}
			WaitForSeconds wait = r.steps.Current as WaitForSeconds;
			r.until = time + (wait == null ? 0 : wait.seconds);
			return true;
		}

		static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> all = new List<MonoBehaviour>();
			foreach (GameObject g in scene.ToArray()) foreach (Component c in g.components) if (c is MonoBehaviour) all.Add((MonoBehaviour)c);
			return all;
		}

		static void Broadcast(string message)
		{
			foreach (MonoBehaviour b in Behaviours()) if (b.started && b.gameObject.activeInHierarchy) Send(b, message);
		}

		internal static void Send(Component target, string message, params object[] args)
		{
			MethodInfo m;
			var key = (target.GetType(), message);
			if (!messages.TryGetValue(key, out m))
				messages[key] = m = target.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null) return;
			try
			{
				m.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				Report(e.InnerException);
			}
		}

		static void Report(Exception e)
		{
			Print(e.GetType().Name + ": " + e.Message + " " + e.StackTrace?.Split('\n')[0].Trim());
		}

		internal static List<Collider> Colliders()
		{
			List<Collider> all = new List<Collider>();
			foreach (GameObject g in scene) if (g.activeInHierarchy) foreach (Component c in g.components) if (c is Collider && ((Collider)c).enabled) all.Add((Collider)c);
			return all;
		}

		// Moves the rigidbodies, then tells both sides of each pair of colliders that has started to overlap.
		static void PhysicsStep()
		{
			foreach (GameObject g in scene.ToArray())
			{
				Rigidbody body = g.GetComponent<Rigidbody>();
				if (body == null || !g.activeInHierarchy) continue;
				if (body.useGravity) body.velocity.y -= 9.81f * Time.deltaTime;
				g.transform.position += body.velocity * Time.deltaTime;
			}
			List<Collider> all = Colliders();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider a = all[i], b = all[j];
					// Every collider is treated as a sphere of its radius, unlike Unity's shaped
					// colliders, and only the Enter messages are sent here, never Stay or Exit.
					if (a.gameObject == b.gameObject || Vector3.Distance(a.transform.position, b.transform.position) >= a.radius + b.radius) continue;
					now.Add((a, b));
					if (touching.Contains((a, b))) continue;
					if (a.isTrigger || b.isTrigger)
					{
						SendAll(a.gameObject, "OnTriggerEnter", b);
						SendAll(b.gameObject, "OnTriggerEnter", a);
					}
					else
					{
						SendAll(a.gameObject, "OnCollisionEnter", new Collision(b));
						SendAll(b.gameObject, "OnCollisionEnter", new Collision(a));
					}
				}
			touching.Clear();
			touching.UnionWith(now);
		}

		static void SendAll(GameObject g, string message, object arg)
		{
			foreach (MonoBehaviour b in g.GetComponents<MonoBehaviour>()) if (b.started) Send(b, message, arg);
		}

		// The host's way to a button: the centre of the one drawn last frame with that style.
		public static Vector3? ButtonCentre(string style)
		{
			Drawn d = drawn.FindLast(x => x.kind == "button" && x.style == style);
			return d == null ? (Vector3?)null : new Vector3(d.rect.x + d.rect.width / 2, d.rect.y + d.rect.height / 2, 0);
		}
	}
}
