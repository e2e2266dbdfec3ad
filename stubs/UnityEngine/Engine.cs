/** Stand-in for the Unity engine's player loop: it holds the scene, runs the frames, coroutines, trigger messages and OnGUI, and takes the host's taps **/
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
	public static class Engine
	{
		/** The live scene objects; prefabs are not among them **/
		public static readonly List<GameObject> objects = new List<GameObject>();

		/** The host's scene builders by scene name **/
		public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();

		internal static readonly List<GameObject> doomed = new List<GameObject>();
		internal static iPhoneTouch[] touches = new iPhoneTouch[0];
		internal static string level;
		internal static bool inFrame;
		internal static double clock;
		private static int frame;
		private static readonly List<Vector2> taps = new List<Vector2>();
		private static readonly List<Routine> routines = new List<Routine>();
		private static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		private static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

		private class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public int frame;
			public double until;
			public WWW www;
		}

		/** Takes the object out of the scene, to be copied by Instantiate **/
		public static void Prefab(GameObject go) => objects.Remove(go);

		/** A touch that begins at screen point (x, y) in the next frame **/
		public static void Tap(float x, float y) => taps.Add(new Vector2(x, y));

		public static void Wait(float seconds)
		{
			for (int i = 0; i < Math.Round(seconds * 30); i++) Frame();
		}

		public static void Frame()
		{
			inFrame = true;
			frame++;
			Time.deltaTime = Time.timeScale / 30;
			clock += Time.deltaTime;
			touches = taps.Select(tap => new iPhoneTouch { position = tap, phase = iPhoneTouchPhase.Began }).ToArray();
			taps.Clear();
			foreach (MonoBehaviour script in Scripts().Where(s => !s.started))
			{
				script.started = true;
				Call(script, "Start");
			}
			foreach (MonoBehaviour script in Scripts().Where(s => s.started)) Call(script, "Update");
			foreach (Routine routine in routines.ToList())
				if (frame >= routine.frame && clock >= routine.until && (routine.www == null || routine.www.isDone) && !Step(routine)) routines.Remove(routine);
			Triggers();
			GUI.shown.Clear();
			foreach (MonoBehaviour script in Scripts().Where(s => s.started))
			{
				GUI.Reset();
				Call(script, "OnGUI");
			}
			foreach (GameObject go in doomed)
			{
				objects.Remove(go);
				routines.RemoveAll(routine => routine.owner.gameObject == go);
			}
			doomed.Clear();
			inFrame = false;
			if (level != null) Load();
			// A post in flight takes real time, so the frames wait for it at their own pace.
			if (routines.Any(routine => routine.www != null && !routine.www.isDone)) Thread.Sleep(1000 / 30);
		}

		/** Prints each GUI text, box and button of the last frame, and each live object with a visible renderer **/
		public static void Show()
		{
			foreach (string line in GUI.shown) Console.WriteLine(line);
			foreach (GameObject go in objects.Where(o => o.active && o.renderer != null && o.renderer.enabled))
			{
				float alpha = go.renderer.material.color.a;
				Console.WriteLine(go.name + " at " + go.transform.position + (alpha < 1 ? $" alpha {alpha:0.00}" : ""));
			}
		}

		internal static void Load()
		{
			string name = level;
			level = null;
			objects.Clear();
			routines.Clear();
			doomed.Clear();
			touching.Clear();
			GUI.shown.Clear();
			if (!scenes.TryGetValue(name, out Action build))
			{
				Console.WriteLine("Level '" + name + "' couldn't be loaded");
				return;
			}
			build();
			foreach (GameObject go in objects.ToList()) go.SendMessage("Awake", SendMessageOptions.DontRequireReceiver);
		}

		/** Calls the named method of the script, private too; one that returns IEnumerator runs as a coroutine. An exception is printed **/
		internal static void Call(MonoBehaviour script, string name, params object[] args)
		{
			(Type, string, int) key = (script.GetType(), name, args.Length);
			if (!methods.TryGetValue(key, out MethodInfo method))
				methods[key] = method = key.Item1.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args.Length);
			if (method == null) return;
			try
			{
				if (method.Invoke(script, args) is IEnumerator routine) StartCoroutine(script, routine);
			}
			catch (TargetInvocationException e)
			{
				Console.WriteLine(e.InnerException.GetType().Name + ": " + e.InnerException.Message);
			}
		}

		/** Runs the routine to its first yield now, the rest in later frames **/
		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			Routine routine = new Routine { owner = owner, body = body };
			if (Step(routine)) routines.Add(routine);
		}

		private static bool Step(Routine routine)
		{
			try
			{
				if (!routine.body.MoveNext()) return false;
			}
			catch (Exception e)
			{
				Console.WriteLine(e.GetType().Name + ": " + e.Message);
				return false;
			}
			routine.frame = frame + 1;
			routine.until = routine.body.Current is WaitForSeconds wait ? clock + wait.seconds : 0;
			routine.www = routine.body.Current as WWW;
			return true;
		}

		private static List<MonoBehaviour> Scripts() => objects.Where(o => o.active).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

		/** OnTriggerEnter to both objects when a collider comes into a trigger's sphere **/
		private static void Triggers()
		{
			List<Collider> colliders = objects.Where(o => o.active && o.collider != null).Select(o => o.collider).ToList();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			foreach (Collider trigger in colliders.Where(c => c.isTrigger))
				foreach (Collider other in colliders)
					if (other != trigger && (trigger.transform.position - other.transform.position).magnitude < trigger.size + other.size)
					{
						now.Add((trigger, other));
						if (touching.Contains((trigger, other))) continue;
						trigger.gameObject.SendMessage("OnTriggerEnter", other, SendMessageOptions.DontRequireReceiver);
						other.gameObject.SendMessage("OnTriggerEnter", trigger, SendMessageOptions.DontRequireReceiver);
					}
			touching = now;
		}
	}
}
