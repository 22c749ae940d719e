// Stand-in for the engine's rendering, GUI, camera, light, audio, particle and animation
// components: plain data that the scripts set and read. Nothing is drawn or heard; missing art
// is a blank placeholder (a Texture with no pixels).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object { }
	public class Texture2D : Texture { }

	public class AudioClip : Object
	{
		// Stand-in only: a scene's clip has a length in seconds.
		public float length { get; set; }
	}

	public class Material : Object
	{
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
		public Texture mainTexture { get; set; }
		public Color color { get; set; } = new Color(1f, 1f, 1f, 1f);
		// Nothing is drawn, so a shader colour is not kept.
		public void SetColor(string propertyName, Color value) { }
		public void SetTextureOffset(string propertyName, Vector2 offset) { offsets[propertyName] = offset; }
		public Vector2 GetTextureOffset(string propertyName) { Vector2 v; return offsets.TryGetValue(propertyName, out v) ? v : new Vector2(0f, 0f); }
		internal Material Copy()
		{
			Material m = new Material { mainTexture = mainTexture, color = color, name = name };
			foreach (KeyValuePair<string, Vector2> o in offsets) m.offsets[o.Key] = o.Value;
			return m;
		}
	}

	public class Renderer : Component
	{
		Material mat;
		bool enabledValue = true;
		public bool enabled { get { return enabledValue; } set { enabledValue = value; } }
		/// Each renderer has a material of its own, as the engine's instanced material.
		public Material material
		{
			get { if (mat == null) mat = new Material(); return mat; }
			set { mat = value; }
		}
		internal override void CopyTo(Component clone, Dictionary<Object, Object> map)
		{
			Renderer r = (Renderer)clone;
			r.enabledValue = enabledValue;
			r.mat = mat == null ? null : mat.Copy();
		}
	}

	/// The GUITexture and GUIText base: a screen rect from the viewport position and pixelInset.
	public class GUIElement : Behaviour
	{
		// Stand-in only for GUIText (the engine's GUIText has pixelOffset and its text's size).
		public Rect pixelInset;
		public Rect ScreenRect()
		{
			Vector3 p = transform.position;
			return new Rect(p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
		}
		public bool HitTest(Vector3 screenPosition) { return ScreenRect().Contains(screenPosition); }
	}

	public sealed class GUITexture : GUIElement
	{
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Texture texture;
	}

	public sealed class GUIText : GUIElement
	{
		public string text = "";
		public Color color = new Color(1f, 1f, 1f, 1f);
	}

	public sealed class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public bool orthographic;
		public float orthographicSize = 5f;

		/// The camera looks down +z from its position, as the game's cameras do.
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 d = transform.rotation.inverse * (position - transform.position);
			float half = orthographic ? orthographicSize : d.z * (float)Math.Tan(fieldOfView * Math.PI / 360.0);
			float aspect = (float)Screen.width / Screen.height;
			float sx = (d.x / (half * aspect) + 1f) * 0.5f * Screen.width;
			float sy = (d.y / half + 1f) * 0.5f * Screen.height;
			return new Vector3(sx, sy, d.z);
		}

		internal Ray ScreenPointToRay(Vector3 screen)
		{
			float aspect = (float)Screen.width / Screen.height;
			float nx = screen.x / Screen.width * 2f - 1f, ny = screen.y / Screen.height * 2f - 1f;
			Quaternion r = transform.rotation;
			if (orthographic)
				return new Ray(transform.position + r * new Vector3(nx * orthographicSize * aspect, ny * orthographicSize, 0f), r * Vector3.forward);
			float t = (float)Math.Tan(fieldOfView * Math.PI / 360.0);
			return new Ray(transform.position, (r * new Vector3(nx * t * aspect, ny * t, 1f)).normalized);
		}
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public sealed class Light : Behaviour
	{
		public float intensity = 1f;
		public Color color = new Color(1f, 1f, 1f, 1f);
	}

	public sealed class AudioListener : Behaviour
	{
		public static float volume { get; set; } = 1f;
	}

	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		bool playing;
		float endsAt;
		// Stand-in only: what was played, one entry a PlayOneShot.
		[NonSerialized] public readonly List<AudioClip> oneShots = new List<AudioClip>();

		public bool isPlaying
		{
			get
			{
				if (playing && !loop && clip != null && Time.time >= endsAt) playing = false;
				return playing;
			}
		}
		public void Play() { playing = true; endsAt = Time.time + (clip != null ? clip.length : 0f); }
		public void Stop() { playing = false; }
		public void Pause() { playing = false; }
		public void PlayOneShot(AudioClip clip) { oneShots.Add(clip); }
	}

	public sealed class ParticleSystem : Component
	{
		public float startSize = 1f;
		public bool isPlaying { get; private set; }
		// Stand-in only: how many particles were emitted by Emit.
		public int emitted { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void Pause() { isPlaying = false; }
		public void Emit(int count) { emitted += count; }
	}

	public sealed class AnimationState
	{
		public float speed = 1f;
	}

	public sealed class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public bool isPlaying { get; private set; }
		public AnimationState this[string name]
		{
			get
			{
				AnimationState s;
				if (!states.TryGetValue(name, out s)) states[name] = s = new AnimationState();
				return s;
			}
		}
		public bool Play() { isPlaying = true; return true; }
		public void Stop() { isPlaying = false; }
	}
}
