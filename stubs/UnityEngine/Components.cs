// Stand-in for the Unity engine's built-in components and assets (audio, animation, particles, camera,
// colliders, materials). Nothing is drawn or heard: each keeps the state the game sets and reads.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		/// <summary>
		/// Always 0 here; Unity gives the clip's length in seconds.
		/// </summary>
		public float length => 0f;
	}

	public class AudioSource : Behaviour
	{
		bool m_Playing;

		public AudioClip clip;
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public float pan { get; set; }
		public bool loop { get; set; }
		public bool mute { get; set; }
		public bool playOnAwake { get; set; } = true;
		/// <summary>
		/// Playing stays true after Play until Stop or Pause, however long the clip, while Unity's
		/// ends when a clip that does not loop is done; PlayOneShot plays nothing here.
		/// </summary>
		public bool isPlaying => m_Playing && clip != null;

		public void Play() => m_Playing = true;
		public void Play(ulong delay) => m_Playing = true;
		public void PlayOneShot(AudioClip clip) { }
		public void PlayOneShot(AudioClip clip, float volumeScale) { }
		public void Stop() => m_Playing = false;
		public void Pause() => m_Playing = false;

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
	}

	public class AudioListener : Behaviour
	{
		public static float volume { get; set; } = 1f;
		public static bool pause { get; set; }
	}

	public class AnimationClip : Object
	{
		public float length { get; set; }
	}

	public class AnimationState
	{
		public string name;
		public float speed = 1f;
		public float time;
		public float length;
	}

	public enum WrapMode
	{
		Default = 0,
		Once = 1,
		Loop = 2,
		PingPong = 4,
		ClampForever = 8,
	}

	// A played clip plays for its length, on the game's clock, and stops the others (all play in one
	// layer); a placeholder clip with no art (no length) plays for PlaceholderLength seconds.
	public class Animation : Behaviour, IEnumerable
	{
		const float PlaceholderLength = 1f;
		readonly Dictionary<string, AnimationClip> m_Clips = new Dictionary<string, AnimationClip>();
		string m_Playing;
		float m_End;

		public AnimationClip clip;
		public bool playAutomatically = true;
		public WrapMode wrapMode;
		public bool isPlaying => m_Playing != null && Time.time < m_End;

		public bool Play() => clip != null && Play(clip.name);
		public bool Play(string animation)
		{
			float length = GetClip(animation).length;
			m_Playing = animation;
			m_End = Time.time + (length > 0f ? length : PlaceholderLength);
			return true;
		}
		public void Stop() => m_Playing = null;
		public void Stop(string name) => m_Playing = name == m_Playing ? null : m_Playing;
		public void Sample() { }
		public bool IsPlaying(string name) => name == m_Playing && isPlaying;

		// A clip the game names is a blank placeholder of no length where no art was given.
		public AnimationClip GetClip(string name)
		{
			if (!m_Clips.TryGetValue(name, out AnimationClip c))
			{
				c = new AnimationClip { name = name };
				m_Clips[name] = c;
			}
			return c;
		}

		/// <summary>
		/// A new state each time, so setting its speed or time changes nothing; Unity returns the
		/// clip's own state.
		/// </summary>
		public AnimationState this[string name] => new AnimationState { name = name };

		public IEnumerator GetEnumerator() => new AnimationState[0].GetEnumerator();
	}

	[Serializable]
	public class Keyframe
	{
	}

	[Serializable]
	public class AnimationCurve
	{
		/// <summary>
		/// Always 1 here, whatever the keys; Unity evaluates the curve at time.
		/// </summary>
		public float Evaluate(float time) => 1f;
	}

	public class ParticleSystem : Component
	{
		bool m_Playing;

		public float startSize { get; set; } = 1f;
		public float emissionRate { get; set; } = 10f;
		public bool playOnAwake { get; set; } = true;
		public bool loop { get; set; }
		public bool isPlaying => m_Playing;

		public void Play() => m_Playing = true;
		public void Stop() => m_Playing = false;
		public void Clear() { }
		public bool IsAlive() => m_Playing;
	}

	public class ParticleEmitter : Component
	{
		public bool emit { get; set; } = true;
		public float minEmission { get; set; }
		public float maxEmission { get; set; }
		public float minSize { get; set; }
		public float maxSize { get; set; }
		public Vector3 localVelocity { get; set; }
	}

	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
		public Material material { get; set; }
		public Material sharedMaterial { get; set; }
		public Material[] materials { get; set; } = new Material[0];
		public Bounds bounds => new Bounds(transform.position, Vector3.zero);
	}

	public class Camera : Behaviour
	{
		/// <summary>
		/// Any camera found, tagged or not; Unity's Camera.main is the first enabled camera tagged
		/// MainCamera.
		/// </summary>
		public static Camera main => (Camera)Object.FindObjectOfType(typeof(Camera));
		public static Camera mainCamera => main;

		public float fieldOfView { get; set; } = 60f;
		public bool orthographic { get; set; }
		public Color backgroundColor { get; set; }
		public int cullingMask { get; set; } = -1;
		public float depth { get; set; }

		// A simple view: the camera looks along +z; a world point maps about the screen's centre.
		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 local = position - transform.position;
			float d = local.z <= 0.01f ? 0.01f : local.z;
			float h = (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * d;
			float w = h * Screen.width / Screen.height;
			return new Vector3(0.5f + local.x / (2f * w), 0.5f + local.y / (2f * h), local.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 v = WorldToViewportPoint(position);
			return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
		}
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }
		public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
	}

	public class BoxCollider : Collider
	{
		[field: SerializeField] public Vector3 size { get; set; } = Vector3.one;
		[field: SerializeField] public Vector3 center { get; set; }
		public override Bounds bounds => new Bounds(transform.position + center, Vector3.Scale(size, transform.lossyScale));
	}

	public class Shader : Object
	{
		/// <summary>
		/// Always a shader of that name here; Unity's Shader.Find gives null when no shader has the
		/// name.
		/// </summary>
		public static Shader Find(string name) => new Shader { name = name };
	}

	public class Texture : Object
	{
		public int width { get; set; }
		public int height { get; set; }
	}

	public class Material : Object
	{
		public Material(Shader shader)
		{
			this.shader = shader;
		}

		public Material(Material source)
		{
			shader = source.shader;
			mainTexture = source.mainTexture;
			color = source.color;
		}

		public Shader shader { get; set; }
		public Texture mainTexture { get; set; }
		public Color color { get; set; } = Color.white;
		public void SetColor(string propertyName, Color color) => this.color = color;
	}

	public static class Gizmos
	{
		public static Color color { get; set; }
		public static Matrix4x4 matrix { get; set; }
		public static void DrawWireCube(Vector3 center, Vector3 size) { }
	}

	// The device's Java side. Calls reach EngineHost.AndroidCall where the host answers for the device (AndroidDevice unless the host sets another);
	// otherwise they do nothing and answer the type's default.
	public class AndroidJavaObject : IDisposable
	{
		protected readonly string m_ClassName;

		public AndroidJavaObject(string className, params object[] args)
		{
			m_ClassName = className;
		}

		object Send(string methodName, object[] args) => EngineHost.AndroidCall?.Invoke(m_ClassName, methodName, args);

		static T As<T>(object value) => value is T t ? t : default(T);

		public void Call(string methodName, params object[] args) => Send(methodName, args);
		public ReturnType Call<ReturnType>(string methodName, params object[] args) => As<ReturnType>(Send(methodName, args));
		public void CallStatic(string methodName, params object[] args) => Send(methodName, args);
		public ReturnType CallStatic<ReturnType>(string methodName, params object[] args) => As<ReturnType>(Send(methodName, args));
		public FieldType Get<FieldType>(string fieldName) => As<FieldType>(Send(fieldName, null));
		public FieldType GetStatic<FieldType>(string fieldName) => As<FieldType>(Send(fieldName, null));
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}

	public static partial class EngineHost
	{
		// Answers the game's calls into the device's Java side: (class, method, arguments) -> result.
		public static Func<string, string, object[], object> AndroidCall = AndroidDevice.Answer;
	}
}
