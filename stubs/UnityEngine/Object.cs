// Stand-in for the Unity engine (not the engine): its objects, components, messages and coroutines, only as the scripts call them.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum SendMessageOptions
	{
		RequireReceiver,
		DontRequireReceiver
	}

	public class ExecuteInEditMode : Attribute
	{
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class Object
	{
		string objectName;

		public virtual string name { get => objectName; set => objectName = value; }

		public static void Destroy(Object obj)
		{
			// Only game objects can be destroyed here, and passing a component throws an invalid
			// cast; Unity removes just that component.
			Engine.doomed.Add((GameObject)obj);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = Copy((GameObject)original, null);
			// The clone is always made active, while Unity gives it the original's active state.
			copy.active = true;
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		static GameObject Copy(GameObject original, Transform parent)
		{
			GameObject copy = new GameObject(original.name) { tag = original.tag, layer = original.layer, active = original.active };
			Transform t = copy.transform;
			t.parent = parent;
			t.localPosition = original.transform.localPosition;
			t.localRotation = original.transform.localRotation;
			t.localScale = original.transform.localScale;
			foreach (Component c in original.components)
				if (!(c is Transform))
					copy.Add(c.Clone());
			foreach (Transform child in original.transform.children)
				Copy(child.gameObject, t);
			return copy;
		}

		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in Engine.objects)
				if (go.active && go.GetComponent(type) is Component found)
					return found;
			return null;
		}

		public static void DontDestroyOnLoad(Object target)
		{
			((GameObject)target).kept = true;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public int layer;
		public bool active = true;
		internal bool destroyed, kept;
		internal List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public Transform transform { get; }
		public GameObject gameObject => this;
		public Collider collider => GetComponent<Collider>();
		public Animation animation => GetComponent<Animation>();

		public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));

		public Component GetComponent(Type type) => components.Find(type.IsInstanceOfType);

		public Component[] GetComponentsInChildren(Type type)
		{
			// Inactive children are searched too, unlike Unity's default, which skips them.
			List<Component> found = components.FindAll(type.IsInstanceOfType);
			foreach (Transform child in transform.children)
				found.AddRange(child.gameObject.GetComponentsInChildren(type));
			return found.ToArray();
		}

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			Engine.Send(this, methodName, value, options);
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			Engine.Send(this, methodName, null, options);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.FindAll(go => go.active && go.tag == tag).ToArray();

		public T AddComponent<T>() where T : Component, new() => (T)Add(new T());

		internal Component Add(Component c)
		{
			c.gameObject = this;
			components.Add(c);
			if (c is MonoBehaviour b)
				Engine.pending.Add(b);
			return c;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public Transform transform => gameObject.transform;
		public Rigidbody rigidbody => gameObject.GetComponent<Rigidbody>();
		public Collider collider => gameObject.collider;
		public AudioSource audio => gameObject.GetComponent<AudioSource>();
		public Animation animation => gameObject.animation;
		public bool active { get => gameObject.active; set => gameObject.active = value; }

		public void SendMessage(string methodName)
		{
			gameObject.SendMessage(methodName);
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			gameObject.SendMessage(methodName, options);
		}

		internal Component Clone() => (Component)MemberwiseClone();
	}

	public class Behaviour : Component
	{
	}

	public class MonoBehaviour : Behaviour
	{
		public void StartCoroutine(IEnumerator routine)
		{
			Engine.Resume(new Engine.Routine { owner = this, body = routine });
		}
	}
}
