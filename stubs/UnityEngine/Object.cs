// Stand-in for the Unity engine: objects, components and scripts, run by Engine's frame loop.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		static bool Alive(Object o)
		{
			return !ReferenceEquals(o, null) && !o.destroyed && !(o is Component c && c.gameObject.destroyed);
		}

		// A destroyed object equals null, as in the engine.
		public static implicit operator bool(Object o) { return Alive(o); }
		public static bool operator ==(Object a, Object b) { return Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true; }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return base.Equals(o); }
		public override int GetHashCode() { return base.GetHashCode(); }

		// Carried out at the end of the frame.
		public static void Destroy(Object obj)
		{
			Engine.destroys.Add(obj);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = (GameObject)original;
			GameObject copy = new GameObject(source.name + "(Clone)") { tag = source.tag };
			copy.components.Clear();
			foreach (Component c in source.components)
			{
				Component clone = (Component)c.MemberwiseClone();
				clone.gameObject = copy;
				// Unity runs Awake on an active clone inside Instantiate; in this stub the clone
				// waits for its next Engine.Frame.
				clone.awoken = clone.started = false;
				copy.components.Add(clone);
			}
			copy.transform.position = position;
			copy.transform.localRotation = rotation;
			copy.SetActive(source.activeSelf);
			return copy;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;

		// A new object enters the running scene; Engine.Prefab takes it out.
		public GameObject(string name)
		{
			this.name = name;
			AddComponent<Transform>();
			Engine.scene.Add(this);
		}

		public Transform transform { get { return GetComponent<Transform>(); } }

		public void SetActive(bool value)
		{
			// Only sets the flag; Unity also sends OnEnable or OnDisable to the object's scripts,
			// which this stub does not.
			activeSelf = value;
		}

		public T GetComponent<T>() where T : Component
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return Engine.scene.Find(o => o.activeSelf && o.tag == tag);
		}

		public static GameObject Find(string name)
		{
			return Engine.scene.Find(o => o.activeSelf && o.name == name);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		internal bool awoken, started;

		public Transform transform { get { return gameObject.transform; } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		// Runs to the first yield now; Engine runs the rest frame by frame.
		public void StartCoroutine(IEnumerator routine)
		{
			Engine.Step(this, routine);
		}

		public void Invoke(string methodName, float time)
		{
			Engine.timers.Add(new Engine.Timer { owner = this, method = methodName, due = Engine.clock + time });
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion localRotation = Quaternion.identity;

		public void Rotate(Vector3 eulers)
		{
			// Adds Euler angles where Unity composes rotations; the two agree for turns about z
			// alone.
			localRotation.euler = localRotation.euler + eulers;
		}

		// In the object's own space, turned by its rotation about z.
		public void Translate(Vector3 translation)
		{
			double angle = localRotation.euler.z * System.Math.PI / 180;
			float cos = (float)System.Math.Cos(angle), sin = (float)System.Math.Sin(angle);
			position = position + new Vector3(translation.x * cos - translation.y * sin, translation.x * sin + translation.y * cos, translation.z);
		}
	}
}
