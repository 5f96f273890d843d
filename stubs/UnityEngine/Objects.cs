// A stand-in for the Unity engine, written from the calls in src/; not Unity's code.
// Game objects, their components and the transform hierarchy. The hierarchy is plain:
// a child's world position is its parent's position plus its local position.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		public static Object Instantiate(Object original) => DeepCopy((GameObject)original, null);

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = DeepCopy((GameObject)original, null);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void Destroy(Object obj) => Scene.Destroy(obj);

		// A deep copy, live in the scene; each component is copied field by field.
		static GameObject DeepCopy(GameObject original, Transform parent)
		{
			var copy = new GameObject(parent == null ? original.name + "(Clone)" : original.name) { tag = original.tag };
			copy.transform.parent = parent;
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localScale = original.transform.localScale;
			copy.transform.rotation = original.transform.rotation;
			foreach (Component c in original.components)
			{
				if (c is Transform)
					continue;
				Component k = c.Copy();
				k.gameObject = copy;
				copy.components.Add(k);
			}
			foreach (Transform child in original.transform)
				DeepCopy(child.gameObject, copy.transform);
			return copy;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		internal readonly List<Component> components = new List<Component>();
		internal bool live;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Scene.Add(this);
		}

		public Transform transform { get; }
		public Camera camera => GetComponent<Camera>();
		public Renderer renderer => GetComponent<Renderer>();
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public ParticleSystem particleSystem => GetComponent<ParticleSystem>();

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { gameObject = this };
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component c in components)
				if (c is T found)
					return found;
			return null;
		}

		/// <summary>The first live object of that name, else null.</summary>
		public static GameObject Find(string name)
		{
			foreach (GameObject o in Scene.Objects)
				if (o.name == name)
					return o;
			return null;
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			foreach (GameObject o in Scene.Objects)
				if (o.tag == tag)
					return o;
			return null;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public Camera camera => gameObject.camera;
		public Renderer renderer => gameObject.renderer;
		public Rigidbody rigidbody => gameObject.rigidbody;
		public ParticleSystem particleSystem => gameObject.particleSystem;

		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

		internal virtual Component Copy() => (Component)MemberwiseClone();
	}

	public class Transform : Component, IEnumerable
	{
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Quaternion rotation = Quaternion.identity;
		Transform parentTransform;
		readonly List<Transform> children = new List<Transform>();

		public Vector3 position
		{
			get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
			set => localPosition = parentTransform == null ? value : value - parentTransform.position;
		}

		/// <summary>Setting it keeps the world position.</summary>
		public Transform parent
		{
			get => parentTransform;
			set
			{
				Vector3 world = position;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = world;
			}
		}

		/// <summary>The direct child of that name, else null.</summary>
		public Transform FindChild(string name)
		{
			foreach (Transform c in children)
				if (c.gameObject.name == name)
					return c;
			return null;
		}

		// Over a copy, so a child may be detached inside the loop.
		public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		public void StartCoroutine(IEnumerator routine) => Scene.StartCoroutine(this, routine);

		public static void print(object message) => Debug.Log(message);

		internal override Component Copy()
		{
			var copy = (MonoBehaviour)base.Copy();
			copy.started = false;
			return copy;
		}
	}
}
