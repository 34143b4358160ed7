// Stand-in for the Unity engine: the host's side, which is not Unity API. It runs the frames in
// Unity's order, passes on the input, removes destroyed objects, copies prefabs and loads scenes
// through the loader that the host hands in.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Drives the scripts by reflection: Run and ClickGUI set the input and step Frame, which sends
	/// Awake, Start, FixedUpdate with sphere contacts, Update, LateUpdate and OnGUI to active
	/// scripts, then advances game time, applies pending destroys and loads any requested level.
	/// Instantiate and Load create objects through Clone and BuildScene, and Added fills a new
	/// script's null public fields of string, array, list and serializable types.
	/// </summary>
	public static class Host
	{
		/// <summary>Scene names by build index, for Application.LoadLevel(string).</summary>
		public static string[] SceneNames = new string[0];
		/// <summary>Builds the scene of a build index into the emptied scene.</summary>
		public static Action<int> BuildScene;
		/// <summary>The labels of the last OnGUI pass.</summary>
		public static readonly List<string> Labels = new List<string>();
		/// <summary>Exceptions thrown by the scripts' messages.</summary>
		public static readonly List<Exception> Errors = new List<Exception>();
		public static bool QuitRequested;

		internal static readonly List<GameObject> Scene = new List<GameObject>();
		internal static int? levelToLoad;
		internal static float gameTime;
		internal static Vector2? guiClick;
		static bool building;
		static readonly List<Object> removals = new List<Object>();
		static readonly List<(Object obj, float at)> timed = new List<(Object, float)>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		public static IEnumerable<GameObject> Active() => Scene.Where(g => g.activeInHierarchy);
		public static IEnumerable<T> Active<T>() where T : class => Active().SelectMany(g => g.components.OfType<T>());

		/// <summary>Empties the scene and builds the scene of that index; its Awakes run with the next frame.</summary>
		public static void Load(int index)
		{
			Clear();
			Application.loadedLevel = index;
			building = true;
			try { BuildScene(index); }
			finally { building = false; }
		}

		static void Clear()
		{
			// Objects of the old scene are only marked destroyed, with no OnDestroy, while Unity
			// sends OnDestroy to the scripts of a scene it unloads.
			foreach (GameObject g in Scene) foreach (Object o in g.components.Prepend<Object>(g)) o.destroyed = true;
			Scene.Clear();
			removals.Clear();
			timed.Clear();
			touching.Clear();
			levelToLoad = null;
		}

		/// <summary>Takes a built object out of the scene, to be copied by Instantiate.</summary>
		public static GameObject Prefab(GameObject prefab)
		{
			Scene.Remove(prefab);
			foreach (Transform child in prefab.transform.children) Prefab(child.gameObject);
			return prefab;
		}

		/// <summary>Runs frames holding the keys (pressed on the first frame), the left button and mouse movement.</summary>
		public static void Run(int frames, IEnumerable<string> keys = null, bool leftButton = false, float mouseX = 0f, float mouseY = 0f)
		{
			Input.held = new HashSet<string>(keys ?? new string[0]);
			Input.leftButton = leftButton;
			Input.mouseX = mouseX;
			Input.mouseY = mouseY;
			for (int i = 0; i < frames && !QuitRequested; i++)
			{
				Input.pressed = i == 0 ? new HashSet<string>(Input.held) : new HashSet<string>();
				Input.mousePosition = new Vector3(Mathf.Clamp(Input.mousePosition.x + mouseX, 0, Screen.width), Mathf.Clamp(Input.mousePosition.y + mouseY, 0, Screen.height), 0);
				Frame();
			}
			Input.held.Clear();
			Input.pressed.Clear();
			Input.leftButton = false;
			Input.mouseX = Input.mouseY = 0f;
		}

		/// <summary>Clicks a point in GUI coordinates (from the top left) and runs the frame it falls in.</summary>
		public static void ClickGUI(float x, float y)
		{
			guiClick = new Vector2(x, y);
			Run(1);
		}

		/// <summary>Starts afresh: no scene, and the engine's settings as at launch.</summary>
		public static void Reset()
		{
			Clear();
			Application.loadedLevel = 0;
			Labels.Clear();
			Errors.Clear();
			QuitRequested = false;
			gameTime = 0f;
			guiClick = null;
			Time.timeScale = 1f;
			AudioListener.volume = 1f;
			Screen.lockCursor = false;
			PlayerPrefs.ints.Clear();
			QualitySettings.SetQualityLevel(0);
			GUI.skin = null;
			Input.mousePosition = new Vector3(Screen.width / 2, Screen.height / 2, 0);
		}

		static void Frame()
		{
			Send("Awake");
			Send("Start");
			if (Time.timeScale > 0f)
			{
				// Exactly one fixed step runs per frame, and none at time scale zero; Unity runs
				// as many fixed steps as the elapsed time calls for, which can be none or several
				// in a frame.
				Send("FixedUpdate");
				// Only the Enter messages are sent, once for each pair that starts to touch; Unity
				// also sends Stay and Exit messages.
				Contacts();
			}
			Send("Update");
			Send("LateUpdate");
			Labels.Clear();
			Send("OnGUI");
			guiClick = null;
			gameTime += Time.deltaTime;
			removals.AddRange(timed.Where(t => t.at <= gameTime).Select(t => t.obj));
			timed.RemoveAll(t => t.at <= gameTime);
			for (int i = 0; i < removals.Count; i++) Remove(removals[i]);
			removals.Clear();
			if (levelToLoad is int level) Load(level);
		}

		static bool Runs(MonoBehaviour b) => !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;

		static void Awake(MonoBehaviour b)
		{
			if (b.awoken || b.destroyed || !b.gameObject.activeInHierarchy) return;
			b.awoken = true;
			Call(b, "Awake");
		}

		/// <summary>Sends a frame message; each script gets its Awake and Start before the first.</summary>
		static void Send(string message)
		{
			foreach (MonoBehaviour b in Active<MonoBehaviour>().ToList())
			{
				Awake(b);
				if (message == "Awake" || !Runs(b)) continue;
				if (!b.started)
				{
					b.started = true;
					Call(b, "Start");
				}
				if (message != "Start" && Runs(b)) Call(b, message);
			}
		}

		/// <summary>Tells both sides of each pair of spheres that started to touch.</summary>
		static void Contacts()
		{
			List<Collider> all = Active<Collider>().ToList();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			List<(Collider a, Collider b)> entered = new List<(Collider, Collider)>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
					if ((all[i].transform.position - all[j].transform.position).magnitude < all[i].radius + all[j].radius)
					{
						now.Add((all[i], all[j]));
						if (!touching.Contains((all[i], all[j]))) entered.Add((all[i], all[j]));
					}
			touching = now;
			foreach ((Collider a, Collider b) in entered)
			{
				bool trigger = a.isTrigger || b.isTrigger;
				Message(a, trigger ? "OnTriggerEnter" : "OnCollisionEnter", trigger ? b : new Collision { collider = b });
				Message(b, trigger ? "OnTriggerEnter" : "OnCollisionEnter", trigger ? a : new Collision { collider = a });
			}
		}

		static void Message(Component to, string name, object arg)
		{
			// Only running scripts get the message here, while Unity also sends collision and
			// trigger messages to disabled scripts.
			foreach (MonoBehaviour b in to.gameObject.components.OfType<MonoBehaviour>().ToList()) if (Runs(b)) Call(b, name, arg);
		}

		/// <summary>Calls a script's method by name; what it throws is printed and kept, and the frame goes on.</summary>
		internal static void Call(MonoBehaviour b, string name, object arg = null)
		{
			if (!methods.TryGetValue((b.GetType(), name), out MethodInfo method))
				methods[(b.GetType(), name)] = method = b.GetType().GetMethods(Members).FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
			if (method == null) return;
			try
			{
				ParameterInfo[] parameters = method.GetParameters();
				if (parameters.Length == 0) method.Invoke(b, null);
				else method.Invoke(b, new[] { arg is IConvertible && !parameters[0].ParameterType.IsInstanceOfType(arg) ? Convert.ChangeType(arg, parameters[0].ParameterType, CultureInfo.InvariantCulture) : arg });
			}
			catch (Exception e)
			{
				Exception error = e is TargetInvocationException t ? t.InnerException : e;
				Errors.Add(error);
				Console.WriteLine(error.GetType().Name + ": " + error.Message + "\n  at " + error.TargetSite?.DeclaringType?.Name + "." + error.TargetSite?.Name);
			}
		}

		internal static void Destroy(Object obj, float t)
		{
			if (obj is null) return;
			if (t > 0f) timed.Add((obj, gameTime + t));
			else removals.Add(obj);
		}

		static void Remove(Object obj)
		{
			if (obj.destroyed) return;
			if (obj is GameObject g)
			{
				foreach (Transform child in g.transform.children.ToList()) Remove(child.gameObject);
				foreach (Component c in g.components.ToList()) Remove(c);
				g.transform.parent?.children.Remove(g.transform);
				Scene.Remove(g);
			}
			else if (obj is Component c)
			{
				if (c is MonoBehaviour b && b.awoken) Call(b, "OnDestroy");
				if (!(c is Transform)) c.gameObject.components.Remove(c);
			}
			obj.destroyed = true;
		}

		/// <summary>Like Unity's serializer, leaves no public field of a script null.</summary>
		internal static void Added(MonoBehaviour b)
		{
			Fill(b, 0);
			if (!building) Awake(b);
		}

		static void Fill(object target, int depth)
		{
			foreach (FieldInfo f in target.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
				if (f.GetValue(target) is null) f.SetValue(target, Make(f.FieldType, depth));
		}

		static object Make(Type type, int depth)
		{
			if (type == typeof(string)) return "";
			if (type.IsArray) return Array.CreateInstance(type.GetElementType(), 0);
			if (depth > 6 || !(type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) || Serialized(type))) return null;
			object value = Activator.CreateInstance(type);
			Fill(value, depth + 1);
			return value;
		}

		static bool Serialized(Type type) => type.IsClass && type != typeof(string) && !typeof(Object).IsAssignableFrom(type) && type.IsDefined(typeof(SerializableAttribute), false);

		/// <summary>A live copy with its children and components; references into the original point at the copies.</summary>
		internal static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			Dictionary<object, object> map = new Dictionary<object, object>();
			List<(Component from, Component to)> pairs = new List<(Component, Component)>();
			GameObject copy = Clone(original, null, map, pairs);
			foreach ((Component from, Component to) in pairs)
				for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(Members | BindingFlags.DeclaredOnly))
						if (t != typeof(MonoBehaviour) && (f.IsPublic || !(from is MonoBehaviour))) f.SetValue(to, Copy(f.GetValue(from), map));
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach ((Component _, Component to) in pairs) if (to is MonoBehaviour b) Awake(b);
			return copy;
		}

		static GameObject Clone(GameObject from, Transform parent, Dictionary<object, object> map, List<(Component, Component)> pairs)
		{
			GameObject to = new GameObject(parent is null ? from.name + "(Clone)" : from.name) { tag = from.tag };
			to.SetActive(from.activeSelf);
			map[from] = to;
			map[from.transform] = to.transform;
			to.transform.parent = parent;
			to.transform.localPosition = from.transform.localPosition;
			to.transform.localRotation = from.transform.localRotation;
			foreach (Component c in from.components.Where(c => !(c is Transform)))
			{
				Component n = (Component)Activator.CreateInstance(c.GetType());
				n.gameObject = to;
				to.components.Add(n);
				map[c] = n;
				pairs.Add((c, n));
			}
			foreach (Transform child in from.transform.children) Clone(child.gameObject, to.transform, map, pairs);
			return to;
		}

		static object Copy(object value, Dictionary<object, object> map)
		{
			if (value is Object o) return map.TryGetValue(o, out object copy) ? copy : o;
			if (value is Array array)
			{
				Array items = (Array)array.Clone();
				for (int i = 0; i < items.Length; i++) items.SetValue(Copy(array.GetValue(i), map), i);
				return items;
			}
			if (value is IList list && value.GetType().IsGenericType)
			{
				IList items = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list) items.Add(Copy(item, map));
				return items;
			}
			if (value is null || !Serialized(value.GetType())) return value;
			object instance = Activator.CreateInstance(value.GetType());
			foreach (FieldInfo f in value.GetType().GetFields()) f.SetValue(instance, Copy(f.GetValue(value), map));
			return instance;
		}
	}
}
