// Stand-in for Unity's assets and built-in components (UnityEngine): textures, sprites, fonts, audio, physics 2D,
// renderers, lights, particles, camera and gizmos. They hold their values and do nothing: Unity's physics,
// renderer and sound are not rebuilt.
using System;

namespace UnityEngine {
	public enum ForceMode2D { Impulse }

	public class Texture : Object {
		public virtual int width { get; protected set; }
		public virtual int height { get; protected set; }
	}

	public class Texture2D : Texture {
		private Color[] pixels;
		public Texture2D() : this(1, 1) { }
		public Texture2D(int width, int height) { this.width = width; this.height = height; pixels = new Color[width * height]; }
		// Coordinates outside the texture repeat.
		public Color GetPixel(int x, int y) { return pixels[Wrap(y, height) * width + Wrap(x, width)]; }
		public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight) {
			Color[] block = new Color[blockWidth * blockHeight];
			for (int j = 0; j < blockHeight; j++) for (int i = 0; i < blockWidth; i++) block[j * blockWidth + i] = GetPixel(x + i, y + j);
			return block;
		}
		public void SetPixels(Color[] colors) { pixels = (Color[])colors.Clone(); }
		public void Apply() { }
		private int Wrap(int v, int size) { return ((v % size) + size) % size; }
	}

	public class Sprite : Object {
		public Texture2D texture = new Texture2D();
		public Rect rect = new Rect(0f, 0f, 1f, 1f);
		public Rect textureRect { get { return rect; } }
		/// <summary>
		/// Pivot and pixelsPerUnit are dropped, whereas Unity's sprite keeps both.
		/// </summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) { return new Sprite { texture = texture, rect = rect, name = texture.name }; }
	}

	public class Font : Object { }
	public class Shader : Object {
		public static Shader Find(string name) { return new Shader { name = name }; }
	}
	public class Material : Object {
		public Material() { }
		/// <summary>
		/// The shader is ignored, whereas a Unity material uses it.
		/// </summary>
		public Material(Shader shader) { }
	}

	public class AudioClip : Object { public float length; }

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1f;
		public void Play() { }
		public void Stop() { }
		public void PlayOneShot(AudioClip clip, float volumeScale) { }
	}

	public class Renderer : Component {
		public Material material = new Material();
		public int sortingOrder;
		public bool castShadows, receiveShadows;
	}

	public class SpriteRenderer : Renderer {
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class Light : Behaviour {
		public float intensity = 1f;
	}
	public class LensFlare : Behaviour { public float brightness = 1f; }
	public class ParticleEmitter : Component { }
	public class ParticleSystem : Component {
		public bool enableEmission = true;
	}

	public class Camera : Behaviour {
		public float orthographicSize = 5f;
		public int pixelWidth { get { return Screen.width; } }
		public int pixelHeight { get { return Screen.height; } }
		/// <summary>
		/// Any camera found counts as main here, whereas Unity's Camera.main is an enabled camera
		/// tagged MainCamera.
		/// </summary>
		public static Camera main { get { return Object.FindObjectOfType<Camera>(); } }
	}

	public class Rigidbody2D : Component {
		public float angularVelocity, mass = 1f, drag, angularDrag = 0.05f, rotation;
		public bool isKinematic;
		public Vector2 position { get { return transform.position; } set { transform.position = value; } }
		public void AddForce(Vector2 force) { }
		public void AddForce(Vector2 force, ForceMode2D mode) { }
		public void AddTorque(float torque, ForceMode2D mode) { }
	}

	public class Collider2D : Behaviour {
		public Vector2 offset;
		public Rigidbody2D attachedRigidbody { get { return GetComponent<Rigidbody2D>(); } }
	}
	public class BoxCollider2D : Collider2D { public Vector2 size = Vector2.one; }

	public struct ContactPoint2D {
		public Vector2 normal;
		public Collider2D collider, otherCollider;
	}

	public class Collision2D {
		public Collider2D collider;
		public ContactPoint2D[] contacts = new ContactPoint2D[0];
	}

	public class HingeJoint2D : Behaviour { public bool useLimits; }
	public class SpringJoint2D : Behaviour { public float distance = 1f; }

	public static class Physics2D {
		public static void IgnoreCollision(Collider2D a, Collider2D b) { }
		public static void IgnoreCollision(Collider2D a, Collider2D b, bool ignore) { }
	}

	public static class Gizmos {
		public static Color color;
		public static void DrawSphere(Vector3 center, float radius) { }
		public static void DrawWireSphere(Vector3 center, float radius) { }
		public static void DrawCube(Vector3 center, Vector3 size) { }
		public static void DrawWireCube(Vector3 center, Vector3 size) { }
	}
}
