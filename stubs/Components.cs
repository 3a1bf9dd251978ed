// Stand-in for the Unity engine's built-in components and assets: camera, renderers, materials,
// sprites, audio, animator, 2D physics holders (no simulation) and IMGUI.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float orthographicSize = 5;

		public static Camera main
		{
			get { return Engine.Live().Where(g => g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled); }
		}

		/// <summary>
		/// This ignores the camera's rotation and treats the camera as orthographic, unlike Unity,
		/// which uses the camera's full view and projection. Here the point is offset from the
		/// camera and scaled by Screen.height / (2 * orthographicSize).
		/// </summary>
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 d = (p - transform.position) * (Screen.height / (2 * orthographicSize));
			return new Vector3(d.x + Screen.width / 2f, d.y + Screen.height / 2f, d.z);
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
		public Material sharedMaterial = new Material();
	}

	public class MeshRenderer : Renderer
	{
		public Material material = new Material();
	}

	public class Material : Object
	{
		readonly Dictionary<string, object> values = new Dictionary<string, object>();
		public Texture mainTexture;

		public void SetInt(string property, int value) { values[property] = value; }
		public void SetVector(string property, Vector3 value) { values[property] = value; }
		public int GetInt(string property) { return (int)values[property]; }
		public Vector3 GetVector(string property) { return (Vector3)values[property]; }
	}

	public class Sprite : Object
	{
		public Bounds bounds = new Bounds { size = new Vector3(1, 1, 1) };
	}

	public class Texture : Object { }
	public class Font : Object { }

	public class AudioClip : Object
	{
		public float length = 1;
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	/// <summary>Keeps what it played, so the host can read it.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float spatialBlend = 1;
		public List<AudioClip> played = new List<AudioClip>();
		float playedFor = -1;

		public bool isPlaying { get { return playedFor >= 0; } }

		public void Play()
		{
			played.Add(clip);
			playedFor = clip != null ? 0 : -1;
		}

		public void PlayOneShot(AudioClip oneShot, float volumeScale = 1) { played.Add(oneShot); }

		internal void Advance(float seconds)
		{
			if (playedFor < 0) return;
			playedFor += seconds;
			if (!loop && playedFor >= clip.length) playedFor = -1;
		}
	}

	/// <summary>A played state lasts one second of animator time.</summary>
	public class Animator : Behaviour
	{
		public float speed = 1;
		string state;
		float stateTime;

		public void Play(string stateName, int layer, float normalizedTime)
		{
			state = stateName;
			stateTime = normalizedTime;
		}

		public int GetLayerIndex(string layerName) { return layerName == "Base Layer" ? 0 : -1; }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) { return new AnimatorStateInfo(state); }

		internal void Advance(float seconds)
		{
			stateTime += seconds * speed;
			if (stateTime >= 1) state = null;
		}
	}

	public struct AnimatorStateInfo
	{
		readonly string state;
		internal AnimatorStateInfo(string state) { this.state = state; }
		public bool IsName(string name) { return name == state; }
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float angularVelocity;
		public bool isKinematic;

		public Vector2 position
		{
			get { return transform.position; }
			set { transform.position = new Vector3(value.x, value.y, transform.position.z); }
		}

		public void AddForce(Vector2 force) { if (!isKinematic) velocity += force * Time.fixedDeltaTime; }
	}

	public class Collider2D : Behaviour { }

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
	}

	public class BoxCollider2D : Collider2D { }

	/// <summary>A contact as the physics engine reports it, with the other object's collider.</summary>
	public class Collision2D
	{
		public Collision2D(Collider2D other) { collider = other; }
		public Collider2D collider { get; }
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
	}

	public enum TextAnchor { MiddleCenter }

	public class GUIStyleState
	{
		public Color textColor;
	}

	public class GUIStyle
	{
		public int fontSize;
		public TextAnchor alignment;
		public GUIStyleState normal = new GUIStyleState();
	}

	/// <summary>Keeps what the last OnGUI drew; buttons and the slider answer the host's clicks.</summary>
	public static class GUI
	{
		public static Color contentColor = Color.white;
		public static readonly List<(Rect rect, string text)> drawn = new List<(Rect, string)>();
		internal static readonly List<string> clicks = new List<string>();
		internal static float? slider;

		public static void Label(Rect position, string text) { drawn.Add((position, text)); }
		public static void Label(Rect position, string text, GUIStyle style) { drawn.Add((position, text)); }
		public static void Box(Rect position, string text) { drawn.Add((position, text)); }
		/// <summary>
		/// BeginGroup ignores its rectangle, so the controls drawn inside it are not offset as they
		/// are in Unity.
		/// </summary>
		public static void BeginGroup(Rect position) { }
		public static void EndGroup() { }

		public static bool Button(Rect position, string text)
		{
			drawn.Add((position, text));
			return clicks.Remove(text);
		}

		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue)
		{
			float result = slider ?? value;
			slider = null;
			return result;
		}
	}
}
