/** Stand-in for the Unity engine: scene objects, their components and scripts, with only the members that the scripts call **/
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum SendMessageOptions { DontRequireReceiver }

	public class Object
	{
		public string name { get; set; }

		/** Copies a prefab with its components and scripts as "Name(Clone)" into the scene **/
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			// The copy is always created active, unlike Unity, which gives the clone the
			// original's active state.
			GameObject copy = new GameObject(source.name + "(Clone)");
			copy.components = source.components.Select(c => c.Clone(copy)).ToList();
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			copy.SendMessage("Awake", SendMessageOptions.DontRequireReceiver);
			return original is GameObject ? copy : copy.components[source.components.IndexOf((Component)original)];
		}

		/** Removes the object from the scene at the end of the frame **/
		public static void Destroy(Object obj)
		{
			// A component passed here is ignored in this stub, unlike Unity, which removes that
			// component from its object.
			if (obj is GameObject go) Engine.doomed.Add(go);
		}
	}

	public class GameObject : Object
	{
		public bool active = true;
		internal List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public Transform transform => GetComponent<Transform>();
		public Renderer renderer => GetComponent<Renderer>();
		public Animation animation => GetComponent<Animation>();
		public AudioSource audio => GetComponent<AudioSource>();
		public Collider collider => GetComponent<Collider>();

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

		/** Finds an active scene object by name **/
		public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.active && o.name == name);

		/** Calls the named method, private too, on every script of the object **/
		public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToList())
				Engine.Call(script, methodName, value == null ? new object[0] : new[] { value });
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public Renderer renderer => gameObject.renderer;
		public Animation animation => gameObject.animation;
		public AudioSource audio => gameObject.audio;
		public Collider collider => gameObject.collider;

		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

		public void SendMessage(string methodName, SendMessageOptions options) => gameObject.SendMessage(methodName, options);

		internal virtual Component Clone(GameObject owner)
		{
			Component copy = (Component)MemberwiseClone();
			copy.gameObject = owner;
			return copy;
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);

		public static void print(object message) => System.Console.WriteLine(message);

		internal override Component Clone(GameObject owner)
		{
			MonoBehaviour copy = (MonoBehaviour)base.Clone(owner);
			copy.started = false;
			return copy;
		}
	}
}
