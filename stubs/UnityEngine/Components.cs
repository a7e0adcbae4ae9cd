// Stands in for UnityEngine's rendering, sound, particle, camera and animation classes (Camera,
// Animation/AnimationClip, AudioSource/AudioClip, Collider/BoxCollider, Renderer, ParticleEmitter,
// ParticleRenderer, ParticleSystem, LineRenderer, TrailRenderer, Material, Shader, Texture,
// Texture2D): plain values, nothing drawn or played. Animation and AudioSource keep what is playing.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object
	{
		[SerializeField] internal int m_Width, m_Height;
		public virtual int width { get { return m_Width; } set { m_Width = value; } }
		public virtual int height { get { return m_Height; } set { m_Height = value; } }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { m_Width = width; m_Height = height; }
		internal Texture2D() : this(8, 8) { }
	}

	public class Shader : Object
	{
	}

	public class Material : Object
	{
		public Shader shader;
		public Texture mainTexture;

		public Material(Material source)
		{
			name = source.name;
			shader = source.shader;
			mainTexture = source.mainTexture;
		}

		internal Material() { }
	}

	public class Camera : Behaviour
	{
		public Ray ScreenPointToRay(Vector3 position) { return new Ray(position, Vector3.forward); }
	}

	public class Collider : Component
	{
		[SerializeField] internal bool m_Enabled = true;
		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		public Vector3 extents { get { return size * 0.5f; } set { size = value * 2f; } }
	}

	public class Renderer : Component
	{
		[SerializeField] internal bool m_Enabled = true;
		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
		public Material material;
	}

	public class LineRenderer : Renderer
	{
		public void SetPosition(int index, Vector3 position) { }
		public void SetVertexCount(int count) { }
		public void SetWidth(float start, float end) { }
	}

	public class TrailRenderer : Renderer
	{
		public float time = 5f;
	}

	public class ParticleRenderer : Renderer
	{
		public int uvAnimationXTile = 1;
	}

	public class ParticleEmitter : Component
	{
		public bool emit = true;
		public float minSize = 0.1f, maxSize = 0.1f;
		public float minEnergy = 3f, maxEnergy = 3f;
		public float minEmission = 50f, maxEmission = 50f;
		public Vector3 worldVelocity;
		public void ClearParticles() { }
	}

	public class ParticleSystem : Component
	{
		public float startSize = 1f;
		internal bool m_Playing;
		public bool isPlaying { get { return m_Playing; } }
		public void Play() { m_Playing = true; }
		public void Stop() { m_Playing = false; }
		public bool IsAlive() { return m_Playing; }
	}

	public class AudioClip : Object
	{
		public float length { get { return 0f; } }
	}

	// Playing lasts until Stop (a placeholder clip has no length of its own).
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		internal bool m_Playing;
		public bool isPlaying { get { return m_Playing; } }
		public void Play() { m_Playing = true; }
		public void Stop() { m_Playing = false; }
		public void Pause() { m_Playing = false; }
	}

	// A placeholder clip lasts one second of game time. The objects it switches on or off (the scene's
	// curves of their active state, given by the host with Hosting.Engine.SetClipActive) take that
	// state when it starts.
	public class AnimationClip : Object
	{
		public float length = 1f;
		internal readonly List<KeyValuePair<GameObject, bool>> m_Actives = new List<KeyValuePair<GameObject, bool>>();
	}

	// Play keeps the clip and isPlaying for the clip's length (or until Stop); any clip name works.
	// With playAutomatically the default clip plays each time the object is activated.
	public class Animation : Behaviour
	{
		public AnimationClip clip;
		public bool playAutomatically = true;
		bool m_Active;

		internal void Activate(bool active)
		{
			if (active && !m_Active && playAutomatically) Play();
			m_Active = active;
		}
		readonly Dictionary<string, AnimationClip> m_Clips = new Dictionary<string, AnimationClip>();
		AnimationClip m_Playing;
		float m_StartTime;

		public AnimationClip GetClip(string name)
		{
			if (clip != null && clip.name == name) return clip;
			AnimationClip c;
			if (!m_Clips.TryGetValue(name, out c))
			{
				c = new AnimationClip();
				c.name = name;
				m_Clips[name] = c;
			}
			return c;
		}

		public bool Play() { return clip != null && Start(clip); }
		public bool Play(string animation) { return Start(GetClip(animation)); }

		bool Start(AnimationClip c)
		{
			foreach (KeyValuePair<GameObject, bool> a in c.m_Actives)
				if (a.Key != null) a.Key.SetActive(a.Value);
			m_Playing = c;
			m_StartTime = Time.time;
			return true;
		}

		public void Stop() { m_Playing = null; }

		public bool isPlaying { get { return m_Playing != null && Time.time - m_StartTime < m_Playing.length; } }
	}
}
