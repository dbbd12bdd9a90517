// Stand-in for the Unity engine's media components, kept as plain data: audio, animation, particles, renderers,
// materials, textures, sprites and cameras.
using System;

namespace UnityEngine
{
	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public float volume = 1f;
		public float pitch = 1f;
		public AudioClip clip;
		public bool isPlaying { get; private set; }
		public int playCount;
		public void Play () { isPlaying = true; playCount++; }
		public void Pause () { isPlaying = false; }
		public void Stop () { isPlaying = false; }
		/// <summary>
		/// Ignores clip and volumeScale and only counts the call; Unity plays the given clip.
		/// </summary>
		public void PlayOneShot (AudioClip clip, float volumeScale) { playCount++; }
	}

	public class Animation : Behaviour
	{
		public string playing;
		public bool isPlaying { get { return playing != null; } }
		/// <summary>
		/// Always returns true, even with no clip set; Unity returns false when nothing can be
		/// played.
		/// </summary>
		public bool Play () { playing = "default"; return true; }
		public bool Play (string animationName) { playing = animationName; return true; }
		public void Stop () { playing = null; }
	}

	public class Animator : Behaviour
	{
		public readonly System.Collections.Generic.Dictionary<string, object> parameters = new System.Collections.Generic.Dictionary<string, object> ();
		public void SetBool (string name, bool value) { parameters [name] = value; }
		public void SetFloat (string name, float value) { parameters [name] = value; }
	}

	public class ParticleSystem : Component
	{
		public struct EmissionModule
		{
			internal ParticleSystem system;
			public bool enabled { get { return system.emitting; } set { system.emitting = value; } }
		}

		internal bool emitting = true;
		public float startSize = 1f, startSpeed = 1f, startLifetime = 1f;
		public bool isPlaying { get; private set; }
		public EmissionModule emission { get { return new EmissionModule { system = this }; } }
		public void Play () { isPlaying = true; }
		public void Stop () { isPlaying = false; }
		public void Clear () { }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material;
		public Material sharedMaterial { get { return material; } set { material = value; } }
	}

	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }

	public class TrailRenderer : Renderer
	{
		public float time = 1f;
	}

	public class Material : Object
	{
		public Texture mainTexture;
		public readonly System.Collections.Generic.Dictionary<string, Vector3> vectors = new System.Collections.Generic.Dictionary<string, Vector3> ();
		public void SetVector (string name, Vector3 value) { vectors [name] = value; }
	}

	public class Texture : Object
	{
		public int width, height;
		public Vector2 texelSize { get { return new Vector2 (1f / width, 1f / height); } }
	}

	public enum TextureFormat { Alpha8, RGBA32 }

	public class Texture2D : Texture
	{
		public byte[] data;

		public Texture2D (int width, int height) : this (width, height, TextureFormat.RGBA32, false) { }

		public Texture2D (int width, int height, TextureFormat format, bool mipChain)
		{
			this.width = width;
			this.height = height;
		}
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public static Sprite Create (Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { texture = texture, name = texture.name }; }
	}

	public class Camera : Behaviour
	{
		/// <summary>
		/// Gives the first active camera found, while Unity's Camera.current is the camera
		/// rendering at that moment and null otherwise.
		/// </summary>
		public static Camera current { get { return Object.FindObjectOfType<Camera> (); } }
	}
}
