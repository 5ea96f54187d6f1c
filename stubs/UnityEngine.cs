/*
 * A stand-in for the Unity engine: the UnityEngine members that the game's scripts, the example
 * and the tests call, and no more. Nothing is drawn, there is no gravity and colliders do not push
 * each other apart; FrameLoop runs the frames.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	#pragma warning disable 660, 661
	public class Object
	{
		public string name;
		internal bool destroyed;

		/// <summary>
		/// A destroyed object compares equal to null, as in Unity.
		/// </summary>
		public static bool operator == (Object a, Object b)
		{
			bool aGone = a is null || a.destroyed;
			bool bGone = b is null || b.destroyed;
			return aGone || bGone ? aGone && bGone : ReferenceEquals (a, b);
		}

		public static bool operator != (Object a, Object b)
		{
			return !(a == b);
		}

		internal Object Copy ()
		{
			return (Object)MemberwiseClone ();
		}

		public static GameObject Instantiate (GameObject original, Vector3 position, Quaternion rotation)
		{
			return FrameLoop.Instantiate (original, position, rotation);
		}

		/// <summary>
		/// The object goes at the end of the frame.
		/// </summary>
		public static void Destroy (Object obj)
		{
			((GameObject)obj).pendingDestroy = true;
		}
	}
	#pragma warning restore 660, 661

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component> ();
		internal bool activeSelf = true;
		internal bool prefab;
		internal bool pendingDestroy;

		public GameObject (string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add (transform);
			FrameLoop.objects.Add (this);
		}

		public GameObject gameObject {
			get { return this; }
		}

		/// <summary>
		/// In the scene, not destroyed, and active along with every parent.
		/// </summary>
		internal bool InPlay {
			get {
				Transform parent = transform.parent;
				return !destroyed && activeSelf && (parent == null ? !prefab : parent.gameObject.InPlay);
			}
		}

		public static GameObject Find (string name)
		{
			return FrameLoop.objects.FirstOrDefault (o => o.InPlay && o.name == name);
		}

		public static GameObject[] FindGameObjectsWithTag (string tag)
		{
			return FrameLoop.objects.Where (o => o.InPlay && o.tag == tag).ToArray ();
		}

		public void SetActive (bool value)
		{
			activeSelf = value;
		}

		public T GetComponent<T> () where T : Component
		{
			return components.OfType<T> ().FirstOrDefault ();
		}

		public T AddComponent<T> () where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add (component);
			FrameLoop.Serialize (component);
			if (InPlay) {
				FrameLoop.Send (component, "Awake");
			}
			return component;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform {
			get { return gameObject.transform; }
		}

		public string tag {
			get { return gameObject.tag; }
		}

		public T GetComponent<T> () where T : Component
		{
			return gameObject.GetComponent<T> ();
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		public static void print (object message)
		{
			Console.WriteLine (message);
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Vector3 eulerAngles;
		internal Transform parent;
		internal List<Transform> children = new List<Transform> ();

		public Vector3 up {
			get { return Quaternion.Euler (0f, 0f, eulerAngles.z) * new Vector3 (0f, 1f); }
		}

		public Transform Find (string name)
		{
			return children.FirstOrDefault (c => c.gameObject.name == name);
		}

		public void SetParent (Transform newParent)
		{
			parent = newParent;
			newParent.children.Add (this);
		}
	}

	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2 (float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public float magnitude {
			get { return MathF.Sqrt (x * x + y * y); }
		}

		public static float Distance (Vector2 a, Vector2 b)
		{
			return new Vector2 (a.x - b.x, a.y - b.y).magnitude;
		}

		public static Vector2 operator + (Vector2 a, Vector2 b)
		{
			return new Vector2 (a.x + b.x, a.y + b.y);
		}

		public static Vector2 operator * (Vector2 a, float d)
		{
			return new Vector2 (a.x * d, a.y * d);
		}

		public static implicit operator Vector2 (Vector3 v)
		{
			return new Vector2 (v.x, v.y);
		}

		public static implicit operator Vector3 (Vector2 v)
		{
			return new Vector3 (v.x, v.y);
		}

		public override string ToString ()
		{
			return string.Format ("({0:0.00}, {1:0.00})", x, y);
		}
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3 (float x, float y, float z = 0f)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public float magnitude {
			get { return MathF.Sqrt (x * x + y * y + z * z); }
		}

		public static float Distance (Vector3 a, Vector3 b)
		{
			return (a - b).magnitude;
		}

		public static Vector3 Lerp (Vector3 a, Vector3 b, float t)
		{
			t = Math.Clamp (t, 0f, 1f);
			return a + (b - a) * t;
		}

		public static Vector3 MoveTowards (Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			float distance = Distance (current, target);
			return distance <= maxDistanceDelta ? target : current + (target - current) * (maxDistanceDelta / distance);
		}

		public static Vector3 operator + (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator - (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator * (Vector3 a, float d)
		{
			return new Vector3 (a.x * d, a.y * d, a.z * d);
		}

		public override string ToString ()
		{
			return string.Format ("({0:0.00}, {1:0.00}, {2:0.00})", x, y, z);
		}
	}

	/// <summary>
	/// Only turns about z.
	/// </summary>
	public struct Quaternion
	{
		internal float z;

		public static Quaternion identity {
			get { return new Quaternion (); }
		}

		public static Quaternion Euler (float x, float y, float z)
		{
			return new Quaternion { z = z };
		}

		public static Vector3 operator * (Quaternion rotation, Vector3 v)
		{
			float sin = MathF.Sin (rotation.z * Mathf.Deg2Rad);
			float cos = MathF.Cos (rotation.z * Mathf.Deg2Rad);
			return new Vector3 (v.x * cos - v.y * sin, v.x * sin + v.y * cos, v.z);
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color (float r, float g, float b, float a = 1f)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color magenta {
			get { return new Color (1f, 0f, 1f); }
		}

		public static Color green {
			get { return new Color (0f, 1f, 0f); }
		}

		public override string ToString ()
		{
			return string.Format ("RGBA({0:0.000}, {1:0.000}, {2:0.000}, {3:0.000})", r, g, b, a);
		}
	}

	public static class Mathf
	{
		public const float Deg2Rad = MathF.PI / 180f;
		public const float Rad2Deg = 180f / MathF.PI;

		public static float Sin (float f)
		{
			return MathF.Sin (f);
		}

		public static float Cos (float f)
		{
			return MathF.Cos (f);
		}

		public static float Atan2 (float y, float x)
		{
			return MathF.Atan2 (y, x);
		}

		public static int RoundToInt (float f)
		{
			return (int)MathF.Round (f);
		}

		public static int CeilToInt (float f)
		{
			return (int)MathF.Ceiling (f);
		}
	}

	public static class Time
	{
		public static float timeScale = 1f;

		public static float unscaledDeltaTime { get; internal set; }

		public static float deltaTime {
			get { return unscaledDeltaTime * timeScale; }
		}
	}

	public static class Random
	{
		internal static System.Random generator = new System.Random ();

		/// <summary>
		/// From min up to but not including max.
		/// </summary>
		public static int Range (int min, int max)
		{
			return max > min ? generator.Next (min, max) : min;
		}

		public static float Range (float min, float max)
		{
			return min + (float)generator.NextDouble () * (max - min);
		}
	}

	public enum KeyCode
	{
		Space,
		Escape,
		UpArrow,
		DownArrow,
		LeftArrow,
		RightArrow
	}

	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended
	}

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		internal static HashSet<KeyCode> held = new HashSet<KeyCode> ();
		internal static HashSet<KeyCode> down = new HashSet<KeyCode> ();

		public static Touch[] touches { get; internal set; } = new Touch[0];

		public static int touchCount {
			get { return touches.Length; }
		}

		public static bool GetKey (KeyCode key)
		{
			return held.Contains (key);
		}

		public static bool GetKeyDown (KeyCode key)
		{
			return down.Contains (key);
		}
	}

	public class Camera : Component
	{
		public static Camera main {
			get { return GameObject.FindGameObjectsWithTag ("MainCamera").FirstOrDefault ()?.GetComponent<Camera> (); }
		}
	}

	/// <summary>
	/// Keeps each parameter's value; a trigger stays set once it is set.
	/// </summary>
	public class Animator : Component
	{
		private Dictionary<string, bool> parameters = new Dictionary<string, bool> ();

		public void SetBool (string name, bool value)
		{
			parameters [name] = value;
		}

		public bool GetBool (string name)
		{
			return parameters.TryGetValue (name, out bool value) && value;
		}

		public void SetTrigger (string name)
		{
			parameters [name] = true;
		}
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float drag;

		public float rotation {
			get { return transform.eulerAngles.z; }
			set { transform.eulerAngles = new Vector3 (0f, 0f, value); }
		}
	}

	/// <summary>
	/// A circle of the given radius about its object's position.
	/// </summary>
	public class Collider2D : Component
	{
		public bool isTrigger;
		public float radius = 0.5f;

		public Rigidbody2D attachedRigidbody {
			get { return GetComponent<Rigidbody2D> (); }
		}
	}

	public class Collision2D
	{
		public GameObject gameObject;
	}

	public class Texture : Object
	{
	}

	public class Sprite : Object
	{
		public Texture texture = new Texture ();
	}

	public class Shader : Object
	{
		public static Shader Find (string name)
		{
			return new Shader { name = name };
		}
	}

	public class Material : Object
	{
		public Shader shader;
		private Dictionary<string, object> properties = new Dictionary<string, object> ();

		public void SetFloat (string name, float value)
		{
			properties [name] = value;
		}

		public float GetFloat (string name)
		{
			return properties.TryGetValue (name, out object value) ? (float)value : 0f;
		}

		public void SetTexture (string name, Texture value)
		{
			properties [name] = value;
		}
	}

	public class Renderer : Component
	{
		public Material material = new Material ();
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
	}

	public class AudioClip : Object
	{
	}

	/// <summary>
	/// Plays a clip by writing its name, volume and pitch on the console.
	/// </summary>
	public class AudioSource : Component
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;

		public bool isPlaying { get; private set; }

		public void Play ()
		{
			isPlaying = clip != null;
			if (isPlaying) {
				Console.WriteLine ("sound {0} volume {1:0.00} pitch {2:0.00}", clip.name, volume, pitch);
			}
		}
	}

	public static class Gizmos
	{
		public static Color color;

		public static void DrawLine (Vector3 from, Vector3 to)
		{
			Console.WriteLine ("gizmo {0} {1} to {2}", color, from, to);
		}
	}
}
