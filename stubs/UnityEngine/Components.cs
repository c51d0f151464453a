// Stand-in for the engine's rendering, audio, animation, particle and collider components and its
// assets (Texture, Material, Shader, Mesh, AudioClip). They keep the values set on them; nothing
// is drawn or heard. AudioSource.isPlaying is true after Play/PlayOneShot until Stop or the
// clip's length has passed.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Texture : Object
	{
		public int width, height;
	}

	public class Texture2D : Texture
	{
		public byte[] data;
		public bool compressed;
		public Texture2D(int width, int height) { this.width = width; this.height = height; }

		/// <summary>Keeps the bytes; the size comes from the PNG header.</summary>
		public bool LoadImage(byte[] bytes)
		{
			// Unlike Unity, which also loads JPG data, this refuses any bytes whose positions 1 to
			// 3 do not read PNG, and it decodes nothing.
			if (bytes == null || bytes.Length < 24 || bytes[1] != 'P' || bytes[2] != 'N' || bytes[3] != 'G') return false;
			data = bytes;
			width = bytes[16] << 24 | bytes[17] << 16 | bytes[18] << 8 | bytes[19];
			height = bytes[20] << 24 | bytes[21] << 16 | bytes[22] << 8 | bytes[23];
			return true;
		}
		public void Compress(bool highQuality) { compressed = true; }
	}

	public class Shader : Object
	{
		/// <summary>
		/// Any name gives a new Shader here, while Unity returns null when no shader has that name.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		public Shader shader;
		public Texture mainTexture;
		public Vector2 mainTextureScale = new Vector2(1, 1);
		public Vector2 mainTextureOffset;
		public Color color = Color.white;
		public Material() { }
		public Material(Shader shader) { this.shader = shader; }
		/// <summary>
		/// Only _MainTex is stored, while Unity sets the offset of any texture property.
		/// </summary>
		public void SetTextureOffset(string propertyName, Vector2 offset) { if (propertyName == "_MainTex") mainTextureOffset = offset; }
	}

	public static class RenderSettings
	{
		public static Material skybox;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material[] sharedMaterials = new Material[0];
		public Material sharedMaterial
		{
			get { return sharedMaterials.FirstOrDefault(); }
			set { sharedMaterials = new[] { value }; }
		}
		public Material material
		{
			// This gives the shared material itself, making one if none is set, while Unity
			// returns a copy for this renderer. Edits here therefore reach every user of the
			// shared material.
			get { if (sharedMaterial == null) sharedMaterial = new Material(); return sharedMaterial; }
			set { sharedMaterial = value; }
		}
	}
	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }

	public class Mesh : Object
	{
		List<int[]> _triangles = new List<int[]> { new int[0] };
		public Vector3[] vertices = new Vector3[0];
		public Vector2[] uv = new Vector2[0];
		public Vector3[] normals = new Vector3[0];
		public int subMeshCount
		{
			get { return _triangles.Count; }
			set { while (_triangles.Count < value) _triangles.Add(new int[0]); _triangles.RemoveRange(value, _triangles.Count - value); }
		}
		public void SetTriangles(int[] triangles, int submesh) { _triangles[submesh] = triangles; }
		public int[] GetTriangles(int submesh) { return _triangles[submesh]; }
		/// <summary>
		/// Normals become all zero here, while Unity computes them from the triangles.
		/// </summary>
		public void RecalculateNormals() { normals = new Vector3[vertices.Length]; }
	}

	public class MeshFilter : Component
	{
		public Mesh mesh;
	}

	public struct LOD
	{
		public float screenRelativeTransitionHeight;
		public Renderer[] renderers;
		public LOD(float screenRelativeTransitionHeight, Renderer[] renderers)
		{
			this.screenRelativeTransitionHeight = screenRelativeTransitionHeight;
			this.renderers = renderers;
		}
	}

	public class LODGroup : Component
	{
		public LOD[] lods = new LOD[0];
		public void SetLODs(LOD[] scriptingLODs) { lods = scriptingLODs; }
		public void RecalculateBounds() { }
	}

	public class AudioClip : Object
	{
		public float length;
		public AudioClip(string name, float length) { this.name = name; this.length = length; }
	}

	public class AudioSource : Behaviour
	{
		float _until = -1;
		bool _looping;
		public AudioClip clip;
		public float volume = 1, pitch = 1;
		public bool loop;
		public AudioClip lastPlayed;
		public bool isPlaying { get { return _looping || Time.time < _until; } }
		public void Play() { Start(clip); _looping = loop && clip != null; }
		public void PlayOneShot(AudioClip c) { Start(c); }
		public void Stop() { _until = -1; _looping = false; }
		void Start(AudioClip c) { lastPlayed = c; if (c != null) _until = System.Math.Max(_until, Time.time + c.length); }
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
	}

	public class Light : Behaviour
	{
		public float intensity = 1;
	}

	public class AnimationState
	{
		public string name;
		public float speed = 1, time, length = 1;
		public bool enabled;
	}

	public class Animation : Behaviour
	{
		Dictionary<string, AnimationState> _states = new Dictionary<string, AnimationState>();
		float _until = -1;
		public string lastPlayed;
		public AnimationState this[string name]
		{
			get {
				// An unknown name makes a new state here, where Unity gives null. Play below
				// likewise always returns true, where Unity returns false for a missing clip.
				if (!_states.TryGetValue(name, out AnimationState s)) _states[name] = s = new AnimationState { name = name };
				return s;
			}
		}
		public bool isPlaying { get { return Time.time < _until; } }
		public bool Play(string name) { lastPlayed = name; _until = Time.time + this[name].length; return true; }
		public void Sample() { }
	}

	public class Animator : Behaviour
	{
		public float speed = 1;
	}

	public class ParticleEmitter : Component
	{
		public bool emit = true;
		public float minEmission, maxEmission, minSize, maxSize;
		public Vector3 localVelocity, rndVelocity;
	}

	public class ParticleAnimator : Component
	{
		public float damping;
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
	}

	/// <summary>An axis-aligned box around the object's world position; SceneRunner sends trigger messages.</summary>
	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
	}

	public class GUITexture : Behaviour
	{
		public Texture texture;
		public Rect pixelInset;
		public Color color = Color.white;
		public bool HitTest(Vector3 screenPosition) { return enabled && pixelInset.Contains(screenPosition); }
	}

	public class GUIStyle
	{
		public string name;
	}

	public class GUISkin
	{
		public GUIStyle GetStyle(string styleName) { return new GUIStyle { name = styleName }; }
	}

	public class GUIContent
	{
		public string text;
		public GUIContent(string text) { this.text = text; }
	}

	/// <summary>Immediate-mode GUI: a Button answers true to the one pending click inside its rect.</summary>
	public static class GUI
	{
		public static int depth;
		public static Color color = Color.white;
		public static Matrix4x4 matrix = Matrix4x4.identity;
		public static GUISkin skin = new GUISkin();
		public static List<string> drawn = new List<string>();

		public static bool Button(Rect position, string text, GUIStyle style) { return Button(position, new GUIContent(text)); }
		public static bool Button(Rect position, string text) { return Button(position, new GUIContent(text)); }
		public static bool Button(Rect position, GUIContent content)
		{
			drawn.Add("button " + content.text.Replace("\n", " ") + " " + position);
			if (SceneRunner.pendingClick is Vector2 p && position.Contains(p)) {
				SceneRunner.pendingClick = null;
				return true;
			}
			return false;
		}
		public static void DrawTexture(Rect position, Texture image) { drawn.Add("texture " + (image ? image.name : "none") + " " + position); }
	}

	public static class GUIUtility
	{
		public static void RotateAroundPivot(float angle, Vector2 pivotPoint)
		{
			Matrix4x4 m = Matrix4x4.TRS(pivotPoint, Quaternion.Euler(0, 0, angle), Vector3.one) * Matrix4x4.TRS(-(Vector3)pivotPoint, Quaternion.identity, Vector3.one);
			GUI.matrix = m * GUI.matrix;
		}
	}
}
