// Stand-in for the Unity engine: the build list, level loading and the frame loop, which the
// host drives in the engine's place.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal class Timer
		{
			public MonoBehaviour owner;
			public IEnumerator routine;
			public string method;
			public float due;
		}

		// Each scene's name and the method that builds its objects, by build index.
		public static readonly List<KeyValuePair<string, System.Action>> buildList = new List<KeyValuePair<string, System.Action>>();
		internal static readonly List<GameObject> scene = new List<GameObject>();
		internal static readonly List<Object> destroys = new List<Object>();
		internal static readonly List<Timer> timers = new List<Timer>();
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
		internal static int? level;
		// Scaled seconds since the program started; timers fall due on it.
		internal static float clock;

		public static IEnumerable<GameObject> activeObjects { get { return scene.Where(o => o.activeSelf); } }

		// Every object of the scene goes, and the scene of that build index is built.
		public static void LoadLevel(int index)
		{
			scene.ForEach(o => o.destroyed = true);
			scene.Clear();
			timers.Clear();
			touching.Clear();
			Time.timeSinceLevelLoad = 0;
			buildList[index].Value();
		}

		// Takes an object out of the scene, to be copied by Instantiate.
		public static GameObject Prefab(GameObject go)
		{
			scene.Remove(go);
			return go;
		}

		// Pressed during the next frame.
		public static void PressKey(KeyCode key)
		{
			keys.Add(key);
		}

		public static void Frame(float seconds)
		{
			Time.deltaTime = seconds * Time.timeScale;
			Time.timeSinceLevelLoad += Time.deltaTime;
			clock += Time.deltaTime;
			List<Component> components = activeObjects.SelectMany(o => o.components).ToList();
			foreach (Component c in components.Where(c => !c.awoken))
			{
				c.awoken = true;
				Send(c, "Awake");
			}
			foreach (Component c in components.Where(c => !c.started && Enabled(c)))
			{
				c.started = true;
				Send(c, "Start");
			}
			foreach (Component c in components.Where(c => c.started && Enabled(c)))
				Send(c, "Update");
			foreach (Timer t in timers.ToList())
			{
				if (!t.owner)
					timers.Remove(t);
				else if (t.due <= clock)
				{
					timers.Remove(t);
					if (t.routine == null)
						Send(t.owner, t.method);
					else
						Step(t.owner, t.routine);
				}
			}
			Triggers();
			foreach (Object o in destroys)
			{
				o.destroyed = true;
				scene.Remove(o as GameObject);
			}
			destroys.Clear();
			keys.Clear();
			if (level != null)
			{
				int index = level.Value;
				level = null;
				LoadLevel(index);
			}
		}

		// OnTriggerEnter2D to both objects of each pair of circles that overlap now and did not
		// the frame before. Objects made during this frame wait for the next.
		static void Triggers()
		{
			List<CircleCollider2D> circles = activeObjects.Select(o => o.GetComponent<CircleCollider2D>())
				.Where(c => c && c.enabled && c.awoken).ToList();
			HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
			for (int i = 0; i < circles.Count; i++)
				for (int j = i + 1; j < circles.Count; j++)
				{
					CircleCollider2D a = circles[i], b = circles[j];
					float dx = a.transform.position.x - b.transform.position.x, dy = a.transform.position.y - b.transform.position.y;
					if (dx * dx + dy * dy >= (a.radius + b.radius) * (a.radius + b.radius))
						continue;
					now.Add((a, b));
					if (touching.Contains((a, b)))
						continue;
					a.gameObject.components.ToList().ForEach(c => Send(c, "OnTriggerEnter2D", b));
					b.gameObject.components.ToList().ForEach(c => Send(c, "OnTriggerEnter2D", a));
				}
			touching = now;
		}

		internal static void Step(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine.MoveNext())
			{
				WaitForSeconds wait = routine.Current as WaitForSeconds;
				timers.Add(new Timer { owner = owner, routine = routine, due = clock + (wait == null ? 0 : wait.seconds) });
			}
		}

		static bool Enabled(Component c)
		{
			return c.gameObject.activeSelf && !(c is Behaviour b && !b.enabled);
		}

		// Message methods are found by name, private ones too.
		static void Send(Component c, string message, params object[] args)
		{
			MethodInfo method = c.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method != null)
				method.Invoke(c, method.GetParameters().Length == 0 ? null : args);
		}
	}
}
