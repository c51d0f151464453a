// Stand-in for the engine's player loop. Not engine API: the player and the tests call it to build
// a scene, run frames of simulated time (a fixed step of 1/60 s) and inject input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public sealed class Coroutine : YieldInstruction
	{
		internal IEnumerator routine;
		internal MonoBehaviour owner;
		internal bool done;
		internal Coroutine waitFor;
		internal double until;
		internal int resumeFrame;
	}

	public static class SceneRunner
	{
		/// <summary>
		/// Each frame advances time by this fixed step, not by measured frame time as in Unity. For
		/// example, Run(1) rounds 1 / (1/60) to 60 frames.
		/// </summary>
		public const float Step = 1f / 60f;
		internal class Invocation { public string method; public double next; public float rate; }

		internal static List<GameObject> objects = new List<GameObject>();
		static List<Coroutine> coroutines = new List<Coroutine>();
		static List<MonoBehaviour> pendingAwake = new List<MonoBehaviour>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		static List<Touch> nextTouches = new List<Touch>();
		static HashSet<KeyCode> nextKeys = new HashSet<KeyCode>();
		static Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();
		static bool building;
		static double clock;
		internal static Vector2? pendingClick, nextClick;

		public static List<string> LogLines = new List<string>();
		public static bool QuitRequested;
		public static string CacheDir = Path.Combine(Path.GetTempPath(), "train-cache");

		/// <summary>Empties the scene and restarts time, input, prefs and the random sequence.</summary>
		public static void Reset(string cacheDir = null)
		{
			foreach (GameObject go in objects.ToArray()) Object.Destroy(go);
			objects.Clear(); coroutines.Clear(); pendingAwake.Clear(); touching.Clear();
			nextTouches.Clear(); nextKeys.Clear(); Input.touches.Clear(); Input.keys.Clear();
			PlayerPrefs.values.Clear(); LogLines.Clear();
			// Reseeding with 1 makes every run after Reset repeat the same random sequence,
			// whereas Unity picks a different seed at startup.
			Random.rng = new System.Random(1);
			clock = 0; Time.time = 0; Time.frameCount = 0;
			pendingClick = nextClick = null; QuitRequested = false; building = false;
			RenderSettings.skybox = null; GUI.matrix = Matrix4x4.identity;
			CacheDir = cacheDir ?? Path.Combine(Path.GetTempPath(), "train-cache");
		}

		/// <summary>Components added between BeginScene and EndScene wake at EndScene, in the order added.</summary>
		public static void BeginScene() { building = true; }
		public static void EndScene()
		{
			building = false;
			foreach (MonoBehaviour mb in pendingAwake.ToArray()) Awake(mb);
			pendingAwake.Clear();
		}

		internal static void Added(Component c)
		{
			if (!(c is MonoBehaviour mb)) return;
			if (building) pendingAwake.Add(mb); else Awake(mb);
		}

		static void Awake(MonoBehaviour mb)
		{
			if (mb.awoken || mb.destroyed || !mb.gameObject.activeInHierarchy) return;
			mb.awoken = true;
			Invoke(mb, "Awake");
		}

		static IEnumerable<MonoBehaviour> Behaviours()
		{
			return objects.Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<MonoBehaviour>()).Where(mb => !mb.destroyed).ToList();
		}

		public static void Run(float seconds)
		{
			int frames = (int)Math.Round(seconds / Step);
			for (int i = 0; i < frames && !QuitRequested; i++) Frame();
		}

		public static void Frame()
		{
			Time.frameCount++;
			clock += Step;
			Time.time = (float)clock;
			Input.touches = nextTouches; nextTouches = new List<Touch>();
			Input.keys = nextKeys; nextKeys = new HashSet<KeyCode>();
			pendingClick = nextClick; nextClick = null;
			GUI.drawn.Clear();

			foreach (MonoBehaviour mb in Behaviours()) Awake(mb);
			Triggers();
			foreach (MonoBehaviour mb in Behaviours().Where(b => b.enabled && !b.started)) { mb.started = true; Invoke(mb, "Start"); }
			ForEachStarted(mb => Invoke(mb, "Update"));
			ForEachStarted(mb => {
				foreach (Invocation inv in mb.invokes.ToArray())
					if (clock >= inv.next - 1e-6) { inv.next += inv.rate; Invoke(mb, inv.method); }
			});
			foreach (Coroutine c in coroutines.ToArray()) {
				if (c.done || !c.owner) { coroutines.Remove(c); continue; }
				if (Time.frameCount >= c.resumeFrame && clock >= c.until - 1e-6 && (c.waitFor == null || c.waitFor.done)) Advance(c);
			}
			ForEachStarted(mb => Invoke(mb, "LateUpdate"));
			ForEachStarted(mb => Invoke(mb, "OnGUI"));
			pendingClick = null;
		}

		static void ForEachStarted(Action<MonoBehaviour> a)
		{
			foreach (MonoBehaviour mb in Behaviours()) if (mb.started && mb.enabled && !mb.destroyed) a(mb);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var c = new Coroutine { routine = routine, owner = owner };
			coroutines.Add(c);
			Advance(c);
			return c;
		}

		static void Advance(Coroutine c)
		{
			try {
				if (!c.routine.MoveNext()) { c.done = true; return; }
			} catch (Exception e) {
				Report(e);
				c.done = true;
				return;
			}
			object y = c.routine.Current;
			c.resumeFrame = Time.frameCount + 1;
			c.until = 0;
			c.waitFor = null;
			if (y is WaitForSeconds w) c.until = clock + w.seconds;
			else if (y is Coroutine co) c.waitFor = co;
			else if (y is IEnumerator ie) c.waitFor = StartCoroutine(c.owner, ie);
		}

		internal static MethodInfo FindMethod(Type type, string name, object arg)
		{
			var key = (type, name, arg != null);
			if (methods.TryGetValue(key, out MethodInfo found)) return found;
			MethodInfo[] all = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				.Where(m => m.Name == name).ToArray();
			found = (arg != null ? all.FirstOrDefault(m => m.GetParameters().Length == 1) : null)
				?? all.FirstOrDefault(m => m.GetParameters().Length == 0);
			return methods[key] = found;
		}

		static void Invoke(Component c, string name) { MethodInfo m = FindMethod(c.GetType(), name, null); if (m != null) Call(c, m, null); }

		/// <summary>Runs a script method; one returning IEnumerator starts as a coroutine. Exceptions are printed.</summary>
		internal static void Call(Component c, MethodInfo m, object[] args)
		{
			try {
				object r = m.Invoke(c, args);
				if (r is IEnumerator e && c is MonoBehaviour mb) StartCoroutine(mb, e);
			} catch (TargetInvocationException e) {
				Report(e.InnerException);
			}
		}

		static void Report(Exception e) { Debug.Log("Exception: " + e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace); }

		/// <summary>OnTriggerEnter/OnTriggerExit when two box colliders, one a trigger, start or stop overlapping.</summary>
		static void Triggers()
		{
			// Unlike Unity's physics, only enabled box colliders are tested, no Rigidbody is
			// required, and the test runs once per frame before Start rather than in the physics
			// step.
			BoxCollider[] boxes = objects.Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<BoxCollider>()).Where(b => b.enabled).ToArray();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < boxes.Length; i++)
				for (int j = i + 1; j < boxes.Length; j++)
					if ((boxes[i].isTrigger || boxes[j].isTrigger) && boxes[i].gameObject != boxes[j].gameObject && Overlap(boxes[i], boxes[j]))
						now.Add((boxes[i], boxes[j]));
			foreach (var p in now.Where(p => !touching.Contains(p)).ToList()) { p.Item1.SendMessage("OnTriggerEnter", p.Item2); p.Item2.SendMessage("OnTriggerEnter", p.Item1); }
			foreach (var p in touching.Where(p => !now.Contains(p)).ToList()) { if (p.Item1) p.Item1.SendMessage("OnTriggerExit", p.Item2); if (p.Item2) p.Item2.SendMessage("OnTriggerExit", p.Item1); }
			touching = now;
		}

		static bool Overlap(BoxCollider a, BoxCollider b)
		{
			Vector3 ca = a.transform.TransformPoint(a.center), cb = b.transform.TransformPoint(b.center);
			Vector3 ha = Vector3.Scale(a.size, a.transform.lossyScale) / 2, hb = Vector3.Scale(b.size, b.transform.lossyScale) / 2;
			// The boxes are compared as axis-aligned extents, ignoring rotation, where Unity tests
			// oriented boxes.
			for (int k = 0; k < 3; k++) if (Math.Abs(ca[k] - cb[k]) > Math.Abs(ha[k]) + Math.Abs(hb[k])) return false;
			return true;
		}

		// Input, as the player or a test gives it.
		public static void MouseDown(GameObject go, float x, float y) { Input.mousePosition = new Vector3(x, y, 0); go.SendMessage("OnMouseDown"); }
		public static void MouseUp(GameObject go) { go.SendMessage("OnMouseUp"); }
		public static void Touch(float x, float y, float dx, float dy, TouchPhase phase)
		{
			nextTouches.Add(new Touch { position = new Vector2(x, y), deltaPosition = new Vector2(dx, dy), phase = phase });
		}
		public static void Key(KeyCode key) { nextKeys.Add(key); }
		public static void GuiClick(float x, float y) { nextClick = new Vector2(x, y); }
		public static void Pause(bool paused)
		{
			foreach (GameObject go in objects.ToArray()) go.SendMessage("OnApplicationPause", paused);
		}
	}
}
