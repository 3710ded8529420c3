// Stand-in for the game engine's cameras, renderers, audio, particles and legacy animation. Nothing
// is drawn or heard: sounds print "sound SOURCE: CLIP at VOLUME" while the scene's AudioListener
// is on (and "sound SOURCE stopped" when a looping one stops), and the rest keeps the state the
// game reads.
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public bool orthographic;
		public float orthographicSize = 5f;
		public float aspect = 4f / 3f;

		public bool isOrthoGraphic
		{
			get { return orthographic; }
		}
	}

	public class Material : Object
	{
		public Material(string name)
		{
			this.name = name;
		}
	}

	public class Skybox : Behaviour
	{
		public Material material;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class MeshRenderer : Renderer
	{
	}

	public class AudioListener : Behaviour
	{
	}

	public class AudioClip : Object
	{
		readonly float clipLength;

		internal AudioClip(string name, float length)
		{
			this.name = name;
			clipLength = length;
		}

		public float length
		{
			get { return clipLength; }
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		public bool playOnAwake;

		bool playing;
		float playingUntil = -1f;

		/// <summary>
		/// Playing for the clip's length, or as long as it loops. Sound runs in real time.
		/// </summary>
		public bool isPlaying
		{
			get { return (playing && loop) || Time.realtimeSinceStartup < playingUntil; }
		}

		void Start()
		{
			if (playOnAwake)
			{
				Play();
			}
		}

		public void Play()
		{
			if (clip == null)
			{
				return;
			}
			playing = true;
			playingUntil = Time.realtimeSinceStartup + clip.length;
			Sound(clip);
		}

		public void PlayOneShot(AudioClip oneShot)
		{
			if (oneShot == null)
			{
				return;
			}
			playingUntil = Mathf.Max(playingUntil, Time.realtimeSinceStartup + oneShot.length);
			Sound(oneShot);
		}

		/// <summary>
		/// Stopping a looping sound prints "sound SOURCE stopped".
		/// </summary>
		public void Stop()
		{
			if (playing && loop && Heard())
			{
				Engine.Print("sound " + name + " stopped");
			}
			playing = false;
			playingUntil = -1f;
		}

		void Sound(AudioClip played)
		{
			if (Heard())
			{
				Engine.Print("sound " + name + ": " + played.name + " at " + volume.ToString("0.00", CultureInfo.InvariantCulture));
			}
		}

		static bool Heard()
		{
			foreach (GameObject go in Engine.ActiveObjects())
			{
				AudioListener listener = go.GetComponent<AudioListener>();
				if (listener != null && listener.enabled)
				{
					return true;
				}
			}
			return false;
		}
	}

	/// <summary>
	/// Plays from the start, as a particle system set to play on awake does.
	/// </summary>
	public class ParticleSystem : Component
	{
		public bool loop = true;
		public float startLifetime = 1f;
		public float duration = 1f;
		public float startSize = 1f;
		public float emissionRate = 10f;
		bool playing = true;

		public bool isPlaying
		{
			get { return playing; }
		}

		IEnumerable<ParticleSystem> Systems(bool withChildren)
		{
			return withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new ParticleSystem[] { this };
		}

		public void Play(bool withChildren = true)
		{
			foreach (ParticleSystem ps in Systems(withChildren))
			{
				ps.playing = true;
			}
		}

		public void Stop(bool withChildren = true)
		{
			foreach (ParticleSystem ps in Systems(withChildren))
			{
				ps.playing = false;
			}
		}

		/// <summary>
		/// Removes the particles already emitted; nothing is kept here.
		/// </summary>
		public void Clear(bool withChildren = true)
		{
		}
	}

	public enum WrapMode
	{
		Once = 1,
		Loop = 2,
		PingPong = 4,
		Default = 0,
		ClampForever = 8
	}

	public class AnimationState
	{
		public string name;
		public WrapMode wrapMode;
		public int layer;
		public bool enabled;
		public float speed = 1f;
	}

	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		/// <summary>
		/// The clip last played or faded to; empty when stopped.
		/// </summary>
		internal string playing = string.Empty;

		internal void AddClip(string clipName)
		{
			AnimationState state = new AnimationState();
			state.name = clipName;
			states[clipName] = state;
		}

		public AnimationState this[string clipName]
		{
			get
			{
				AnimationState state;
				return states.TryGetValue(clipName, out state) ? state : null;
			}
		}

		public bool Play(string clipName)
		{
			if (this[clipName] == null)
			{
				return false;
			}
			playing = clipName;
			return true;
		}

		public void CrossFade(string clipName, float fadeLength = 0.3f)
		{
			Play(clipName);
		}

		public void Stop(string clipName)
		{
			if (playing == clipName)
			{
				playing = string.Empty;
			}
		}

		public void Stop()
		{
			playing = string.Empty;
		}
	}
}
