// Stand-in for Unity's state-only components and assets: sprites, textures, renderers, the camera,
// particles, audio (sources, clips, mixer snapshots) and the Animator. They hold what the code sets.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture2D : Object
	{
		public int width, height;
		byte[] data = new byte[0];
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }
		/// Keeps the encoded image as it is (no decoding): a PNG reads its size from its header.
		public bool LoadImage(byte[] bytes)
		{
			if (bytes == null || bytes.Length == 0) return false;
			// The bytes are stored but never decoded: width and height change only for a PNG, and
			// EncodeToPNG hands back these same bytes whatever their format, while Unity decodes
			// the image into pixels and encodes fresh PNG data.
			data = bytes;
			if (bytes.Length >= 24 && bytes[1] == 'P' && bytes[2] == 'N' && bytes[3] == 'G')
			{
				width = bytes[16] << 24 | bytes[17] << 16 | bytes[18] << 8 | bytes[19];
				height = bytes[20] << 24 | bytes[21] << 16 | bytes[22] << 8 | bytes[23];
			}
			return true;
		}
		public byte[] EncodeToPNG() { return data; }
	}

	public enum TextureFormat { ARGB32 }

	public class Sprite : Object
	{
		public Texture2D texture;
		public Rect rect;
		public Sprite() { }
		public Sprite(string name) { this.name = name; }
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			if (texture == null) return null;
			if (rect.x + rect.width > texture.width || rect.y + rect.height > texture.height)
				throw new ArgumentException("Could not create sprite (" + rect.x + ", " + rect.y + ", " + rect.width + ", " + rect.height + ") from a " + texture.width + "x" + texture.height + " texture.");
			return new Sprite { texture = texture, rect = rect, name = texture == null ? "" : texture.name };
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
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		public Rect rect = new Rect(0, 0, 1, 1);
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class AudioClip : Object
	{
		public AudioClip() { }
		public AudioClip(string name) { this.name = name; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool isPlaying { get; private set; }
		/// <summary>
		/// The source stays playing until Stop, even past the end of its clip, unlike Unity, where
		/// isPlaying turns false when a clip that does not loop finishes.
		/// </summary>
		public void Play() { isPlaying = clip != null; }
		public void Stop() { isPlaying = false; }
	}

	public class RuntimeAnimatorController : Object { }
	public class AnimatorOverrideController : RuntimeAnimatorController { }

	/// Parameters, triggers and playback state; animation events are delivered by the host.
	public class Animator : Behaviour
	{
		readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
		public readonly List<string> Triggers = new List<string>();
		public RuntimeAnimatorController runtimeAnimatorController;
		public bool isPlayback { get; private set; }
		public void SetBool(string name, bool value) { parameters[name] = value; }
		public bool GetBool(string name) { return parameters.TryGetValue(name, out object v) && (bool)v; }
		public void SetFloat(string name, float value) { parameters[name] = value; }
		public void SetInteger(string name, int value) { parameters[name] = value; }
		public void SetTrigger(string name) { parameters[name] = true; Triggers.Add(name); }
		public void StartPlayback() { isPlayback = true; }
		public void StopPlayback() { isPlayback = false; }
	}
}

namespace UnityEngine.Audio
{
	public class AudioMixerSnapshot : Object
	{
		public void TransitionTo(float timeToReach) { }
	}
}
