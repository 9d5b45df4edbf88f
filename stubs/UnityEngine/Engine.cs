// Stand-in for the Unity engine's player loop (not the engine): the host steps frames, and the scripts' messages, coroutines and box physics run here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static List<GameObject> objects = new List<GameObject>();
		public static Dictionary<int, Action> levels = new Dictionary<int, Action>();
		public static List<(Vector3 start, Vector3 end, Color color)> lines = new List<(Vector3, Vector3, Color)>();
		public static bool quit;
		internal static List<MonoBehaviour> pending = new List<MonoBehaviour>();
		internal static List<GameObject> doomed = new List<GameObject>();
		internal static int level = -1;
		internal static double time;
		internal static float delta;
		static int frame;
		static List<MonoBehaviour> running = new List<MonoBehaviour>();
		static List<Routine> routines = new List<Routine>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		internal class Routine
		{
			internal MonoBehaviour owner;
			internal IEnumerator body;
			internal double due;
			internal int frame;
		}

		public static void Reset()
		{
			objects.Clear();
			pending.Clear();
			doomed.Clear();
			running.Clear();
			routines.Clear();
			touching.Clear();
			lines.Clear();
			PlayerPrefs.values.Clear();
			Input.mousePosition = new Vector3(0, 0, 0);
			Input.down = false;
			quit = false;
			level = -1;
			time = 0;
		}

		public static void Run(float seconds)
		{
			for (int i = 0; i < Math.Round(seconds / 0.02); i++)
				Step(0.02f);
		}

		public static void Step(float dt)
		{
			delta = dt;
			time = Math.Round(time + dt, 5);
			frame++;
			lines.Clear();
			// Awake runs only here, at the start of the first Step after the component is added
			// and its object is active, in the same frame as Start; Unity calls Awake as soon as
			// an active object is created or the component is added.
			List<MonoBehaviour> starting = pending.FindAll(b => b.gameObject.active);
			pending.RemoveAll(starting.Contains);
			foreach (MonoBehaviour b in starting)
				Call(b, "Awake", null);
			foreach (MonoBehaviour b in starting)
				Call(b, "Start", null);
			running.AddRange(starting);
			Each("FixedUpdate");
			Physics.Step(dt);
			Each("Update");
			foreach (Routine r in routines.ToArray())
				if (r.owner.gameObject.destroyed)
					routines.Remove(r);
				else if (r.frame < frame && time + 1e-6 >= r.due)
				{
					routines.Remove(r);
					Resume(r);
				}
			Each("OnGUI");
			foreach (GameObject go in doomed)
				Remove(go);
			doomed.Clear();
			if (level >= 0)
			{
				foreach (GameObject go in objects.ToArray())
					if (!go.transform.root.gameObject.kept)
						Remove(go);
				levels[level]();
				level = -1;
			}
			Input.down = false;
		}

		static void Each(string message)
		{
			foreach (MonoBehaviour b in running.ToArray())
				if (b.gameObject.active && !b.gameObject.destroyed)
					Call(b, message, null);
		}

		static void Remove(GameObject go)
		{
			if (go.destroyed)
				return;
			go.destroyed = true;
			objects.Remove(go);
			go.transform.parent?.children.Remove(go.transform);
			foreach (Transform child in go.transform.children.ToArray())
				Remove(child.gameObject);
			running.RemoveAll(b => b.gameObject == go);
			pending.RemoveAll(b => b.gameObject == go);
		}

		internal static void Resume(Routine r)
		{
			if (!r.body.MoveNext())
				return;
			r.due = time + (r.body.Current is WaitForSeconds wait ? wait.seconds : 0);
			r.frame = frame;
			routines.Add(r);
		}

		internal static void Send(GameObject go, string message, object value, SendMessageOptions options)
		{
			bool taken = false;
			if (go.active && !go.destroyed)
				foreach (Component c in go.components.ToArray())
					if (c is MonoBehaviour b)
						taken |= Call(b, message, value);
			if (!taken && options == SendMessageOptions.RequireReceiver)
				Console.WriteLine("SendMessage " + message + " has no receiver on " + go.name);
		}

		static bool Call(MonoBehaviour b, string message, object value)
		{
			foreach (MethodInfo m in b.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
			{
				int count = m.GetParameters().Length;
				if (m.Name != message || count > 1)
					continue;
				object result = m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, count == 0 ? null : new[] { value }, null);
				if (result is IEnumerator routine)
					b.StartCoroutine(routine);
				return true;
			}
			return false;
		}

		internal static List<Collider> Colliders()
		{
			List<Collider> found = new List<Collider>();
			foreach (GameObject go in objects)
				if (go.active && go.collider != null)
					found.Add(go.collider);
			return found;
		}

		internal static void Contacts()
		{
			List<Collider> all = Colliders();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
					if (all[i].Overlaps(all[j]))
						now.Add((all[i], all[j]));
			foreach ((Collider a, Collider b) in now)
				if (!touching.Contains((a, b)))
					Touch(a, b, "Enter");
			// Only pairs with a trigger get an Exit message, and no Stay message is ever sent;
			// Unity also sends OnCollisionExit when solid bodies part, plus Stay messages each
			// physics step.
			foreach ((Collider a, Collider b) in touching)
				if (!now.Contains((a, b)) && (a.isTrigger || b.isTrigger))
					Touch(a, b, "Exit");
			touching = now;
		}

		static void Touch(Collider a, Collider b, string phase)
		{
			// Any overlap involving a trigger fires the trigger messages here, while Unity sends
			// them only when one of the two colliders has a rigidbody.
			if (a.isTrigger || b.isTrigger)
			{
				Send(a.gameObject, "OnTrigger" + phase, b, SendMessageOptions.DontRequireReceiver);
				Send(b.gameObject, "OnTrigger" + phase, a, SendMessageOptions.DontRequireReceiver);
			}
			else if (a.Moving || b.Moving)
			{
				Send(a.gameObject, "OnCollisionEnter", new Collision { gameObject = b.gameObject }, SendMessageOptions.DontRequireReceiver);
				Send(b.gameObject, "OnCollisionEnter", new Collision { gameObject = a.gameObject }, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
