// Stand-in for the Unity engine: time, input, screen, application, settings, sound, GUI, camera and
// sphere physics, as far as the game's scripts use them.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1f;
		/// <summary>Every frame is one fixed step of 1/50 s, scaled.</summary>
		public static float deltaTime => 0.02f * timeScale;
	}

	/// <summary>Set by the host for each frame.</summary>
	public static class Input
	{
		internal static HashSet<string> held = new HashSet<string>(), pressed = new HashSet<string>();
		internal static bool leftButton;
		internal static float mouseX, mouseY;
		public static Vector3 mousePosition { get; internal set; } = new Vector3(Screen.width / 2, Screen.height / 2, 0);
		public static bool GetKey(string name) => held.Contains(name);
		public static bool GetKeyDown(string name) => pressed.Contains(name);
		public static bool GetMouseButton(int button) => button == 0 && leftButton;
		public static float GetAxis(string axisName) => axisName == "Mouse X" ? mouseX : axisName == "Mouse Y" ? mouseY : 0f;
	}

	public static class Screen
	{
		public static int width => 1024;
		public static int height => 768;
		public static bool lockCursor;
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }

		/// <summary>The scene of that index is loaded at the end of the frame.</summary>
		public static void LoadLevel(int index) => Host.levelToLoad = index;

		public static void LoadLevel(string name)
		{
			int index = Array.IndexOf(Host.SceneNames, name);
			if (index < 0) Debug.Log("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
			else LoadLevel(index);
		}

		public static void Quit() => Host.QuitRequested = true;
	}

	public enum QualityLevel { Fastest, Fast, Simple, Good, Beautiful, Fantastic }

	public static class QualitySettings
	{
		static int level;
		public static void SetQualityLevel(int index) => level = index;
		public static QualityLevel currentLevel { get => (QualityLevel)level; set => level = (int)value; }
	}

	/// <summary>Kept in memory.</summary>
	public static class PlayerPrefs
	{
		internal static Dictionary<string, int> ints = new Dictionary<string, int>();
		public static void SetInt(string key, int value) => ints[key] = value;
		public static int GetInt(string key) => ints.TryGetValue(key, out int value) ? value : 0;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class TextAreaAttribute : Attribute
	{
		public TextAreaAttribute(int minLines, int maxLines) { }
	}

	public class Texture : Object { }
	public class Font : Object { }

	public class AudioClip : Object
	{
		/// <summary>Seconds of game time the clip plays.</summary>
		public float length;
	}

	public static class AudioListener
	{
		public static float volume = 1f;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		float _end = -1f;
		public void Play() => _end = clip is null ? -1f : Host.gameTime + clip.length;
		public bool isPlaying => Host.gameTime < _end;
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public void Play() => isPlaying = true;
	}

	public class GUIStyle
	{
		public Font font;
	}

	public class GUISkin : Object
	{
		public GUIStyle box = new GUIStyle(), button = new GUIStyle();
	}

	/// <summary>Immediate GUI: what is drawn is kept as labels; a button answers the host's click of the frame.</summary>
	public static class GUI
	{
		static readonly GUISkin defaultSkin = new GUISkin();
		static GUISkin _skin;
		public static GUISkin skin { get => _skin ?? defaultSkin; set => _skin = value; }

		public static void Box(Rect position, string text) => Host.Labels.Add(text);

		public static bool Button(Rect position, string text)
		{
			Host.Labels.Add(text);
			if (Host.guiClick is Vector2 p && position.Contains(p))
			{
				// The click is used up by the first button under it.
				Host.guiClick = null;
				return true;
			}
			return false;
		}
	}

	public class GUITexture : Behaviour
	{
		public Rect pixelInset;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Texture texture;
	}

	public class GUIText : Behaviour
	{
		public string text = "";
		public Color color = new Color(1f, 1f, 1f, 1f);
		public Vector2 pixelOffset;
	}

	public class Canvas : Behaviour { }

	public class Camera : Behaviour
	{
		/// <summary>The camera on the active object tagged MainCamera.</summary>
		public static Camera main => GameObject.FindWithTag("MainCamera")?.GetComponent<Camera>();

		/// <summary>A plain perspective of 60 degrees (vertical) onto the screen.</summary>
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float scale = Screen.height / 2f / MathF.Tan(MathF.PI / 6f) / p.z;
			return new Vector3(Screen.width / 2f + p.x * scale, Screen.height / 2f + p.y * scale, p.z);
		}
	}

	/// <summary>A sphere of the radius, centred on its transform.</summary>
	public class Collider : Component
	{
		public float radius = 0.5f;
		public bool isTrigger;
	}

	public class Collision
	{
		public Collider collider;
		public GameObject gameObject => collider.gameObject;
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
	}

	public static class Physics
	{
		/// <summary>The nearest sphere the ray enters within the distance; a sphere that holds the origin is not hit.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = default;
			Vector3 d = direction.normalized;
			foreach (Collider c in Host.Active<Collider>())
			{
				Vector3 toCentre = c.transform.position - origin;
				float along = Vector3.Dot(toCentre, d), r2 = c.radius * c.radius;
				float miss2 = toCentre.sqrMagnitude - along * along;
				if (toCentre.sqrMagnitude <= r2 || along < 0 || miss2 > r2) continue;
				float enter = along - MathF.Sqrt(r2 - miss2);
				if (enter <= maxDistance)
				{
					maxDistance = enter;
					hitInfo = new RaycastHit { collider = c, point = origin + d * enter };
				}
			}
			return hitInfo.collider != null;
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius) =>
			Host.Active<Collider>().Where(c => (c.transform.position - position).magnitude <= radius + c.radius).ToArray();
	}
}

namespace UnityEngine.UI
{
	public class Text : MonoBehaviour
	{
		public string text = "";
	}
}
