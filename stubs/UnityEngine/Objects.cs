// Stand-in for the Unity engine: objects, game objects, components and transforms.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public string name = "";
		internal bool destroyed;

		static bool IsNull(Object o) => o is null || o.destroyed;

		// As in Unity, a destroyed object equals null.
		public static bool operator ==(Object a, Object b) => IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);

		/// <summary>Removes the object at the end of the frame, or after t seconds of game time.</summary>
		public static void Destroy(Object obj, float t = 0f) => Host.Destroy(obj, t);

		/// <summary>
		/// This stub casts the original to GameObject, so passing a component throws
		/// InvalidCastException, unlike Unity, which clones the component's game object and returns
		/// the copied component.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) =>
			Host.Instantiate((GameObject)original, position, rotation);
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; }
		public GameObject gameObject => this;
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			Host.Scene.Add(this);
		}

		internal bool activeInHierarchy => activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value) => activeSelf = value;

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add(component);
			if (component is MonoBehaviour behaviour) Host.Added(behaviour);
			return component;
		}

		public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();

		/// <summary>Calls the method of that name, private too, on each of the object's scripts.</summary>
		public void SendMessage(string methodName, object value = null)
		{
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList()) Host.Call(behaviour, methodName, value);
		}

		/// <summary>
		/// This stub matches the whole name only, unlike Unity, where a name containing '/' is
		/// followed as a path through the hierarchy.
		/// </summary>
		public static GameObject Find(string name) => Host.Active().FirstOrDefault(g => g.name == name);
		public static GameObject FindWithTag(string tag) => Host.Active().FirstOrDefault(g => g.tag == tag);
		public static GameObject[] FindGameObjectsWithTag(string tag) => Host.Active().Where(g => g.tag == tag).ToArray();
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
		public void SendMessage(string methodName, object value = null) => gameObject.SendMessage(methodName, value);
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
	}

	public class Transform : Component
	{
		Transform _parent;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		/// <summary>Setting the parent keeps the world position and rotation.</summary>
		public Transform parent
		{
			get => _parent;
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				_parent?.children.Remove(this);
				_parent = value;
				value?.children.Add(this);
				position = p;
				rotation = r;
			}
		}

		public Vector3 position
		{
			get => _parent is null ? localPosition : _parent.position + _parent.rotation * localPosition;
			set => localPosition = _parent is null ? value : Quaternion.Inverse(_parent.rotation) * (value - _parent.position);
		}

		public Quaternion rotation
		{
			get => _parent is null ? localRotation : _parent.rotation * localRotation;
			set => localRotation = _parent is null ? value : Quaternion.Inverse(_parent.rotation) * value;
		}

		public Vector3 forward => rotation * new Vector3(0, 0, 1);
		public Vector3 right => rotation * new Vector3(1, 0, 0);
		public Vector3 up => rotation * new Vector3(0, 1, 0);

		public Transform FindChild(string name) => children.FirstOrDefault(c => c.gameObject.name == name);

		/// <summary>Turns by Euler angles in degrees around the local axes.</summary>
		public void Rotate(float xAngle, float yAngle, float zAngle) => localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle);
	}
}
