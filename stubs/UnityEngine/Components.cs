// Stand-in for Unity's assets and built-in components (UnityEngine): textures, sprites, fonts, audio, physics 2D,
// renderers, lights, particles, camera and gizmos. They hold their values and do nothing: Unity's physics,
// renderer and sound are not rebuilt.
using System;

namespace UnityEngine {
	public enum FilterMode { Point, Bilinear, Trilinear }
	public enum TextureWrapMode { Repeat, Clamp }
	public enum TextureFormat { ARGB32 = 5, RGB24 = 3, RGBA32 = 4 }
	public enum ForceMode2D { Force, Impulse }
	public enum RigidbodyType2D { Dynamic, Kinematic, Static }

	public class Texture : Object {
		public virtual int width { get; protected set; }
		public virtual int height { get; protected set; }
		public FilterMode filterMode;
		public TextureWrapMode wrapMode;
	}

	public class Texture2D : Texture {
		private Color[] pixels;
		public Texture2D() : this(1, 1) { }
		public Texture2D(int width, int height) { this.width = width; this.height = height; pixels = new Color[width * height]; }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }
		// Coordinates outside the texture repeat or clamp as its wrap mode says.
		public Color GetPixel(int x, int y) { return pixels[Wrap(y, height) * width + Wrap(x, width)]; }
		public Color[] GetPixels() { return (Color[])pixels.Clone(); }
		public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight) {
			Color[] block = new Color[blockWidth * blockHeight];
			for (int j = 0; j < blockHeight; j++) for (int i = 0; i < blockWidth; i++) block[j * blockWidth + i] = GetPixel(x + i, y + j);
			return block;
		}
		public void SetPixel(int x, int y, Color c) { pixels[Wrap(y, height) * width + Wrap(x, width)] = c; }
		public void SetPixels(Color[] colors) { pixels = (Color[])colors.Clone(); }
		public void Apply() { }
		private int Wrap(int v, int size) { return wrapMode == TextureWrapMode.Clamp ? Mathf.Clamp(v, 0, size - 1) : ((v % size) + size) % size; }
	}

	public class Sprite : Object {
		public Texture2D texture = new Texture2D();
		public Rect rect = new Rect(0f, 0f, 1f, 1f);
		public Rect textureRect { get { return rect; } }
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { texture = texture, rect = rect, name = texture.name }; }
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) { return Create(texture, rect, pivot); }
	}

	public class Font : Object { }
	public class Shader : Object {
		public static Shader Find(string name) { return new Shader { name = name }; }
	}
	public class Material : Object {
		public Color color = Color.white;
		public Shader shader;
		public Material() { }
		public Material(Shader shader) { this.shader = shader; }
	}
	public class PhysicsMaterial2D : Object { public float bounciness, friction; }

	public class AudioClip : Object { public float length; }

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1f, pitch = 1f;
		public bool loop, mute, playOnAwake;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = clip != null; }
		public void Stop() { isPlaying = false; }
		public void Pause() { isPlaying = false; }
		public void PlayOneShot(AudioClip clip) { }
		public void PlayOneShot(AudioClip clip, float volumeScale) { }
	}

	public class Renderer : Component {
		public bool enabled = true;
		public Material material = new Material();
		public int sortingOrder;
		public bool castShadows, receiveShadows;
		public string sortingLayerName = "Default";
	}

	public class SpriteRenderer : Renderer {
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class Light : Behaviour {
		public float intensity = 1f, range = 10f;
		public Color color = Color.white;
	}
	public class LensFlare : Behaviour { public float brightness = 1f; public Color color = Color.white; }
	public class ParticleEmitter : Component { public bool emit = true; public float minEmission, maxEmission; }
	public class ParticleSystem : Component {
		public bool isPlaying { get; private set; }
		public bool enableEmission = true;
		public Color startColor = Color.white;
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class Camera : Behaviour {
		public float orthographicSize = 5f;
		public Color backgroundColor = Color.black;
		public int pixelWidth { get { return Screen.width; } }
		public int pixelHeight { get { return Screen.height; } }
		public static Camera main { get { return Object.FindObjectOfType<Camera>(); } }
	}

	public class Rigidbody2D : Component {
		public Vector2 velocity;
		public float angularVelocity, mass = 1f, drag, angularDrag = 0.05f, gravityScale = 1f, rotation;
		public bool isKinematic, fixedAngle;
		public Vector2 position { get { return transform.position; } set { transform.position = value; } }
		public void AddForce(Vector2 force) { }
		public void AddForce(Vector2 force, ForceMode2D mode) { }
		public void AddTorque(float torque) { }
		public void AddTorque(float torque, ForceMode2D mode) { }
		public void MovePosition(Vector2 p) { position = p; }
	}

	public class Collider2D : Behaviour {
		public bool isTrigger;
		public Vector2 offset;
		public PhysicsMaterial2D sharedMaterial;
		public Rigidbody2D attachedRigidbody { get { return GetComponent<Rigidbody2D>(); } }
	}
	public class BoxCollider2D : Collider2D { public Vector2 size = Vector2.one; }
	public class CircleCollider2D : Collider2D { public float radius = 0.5f; }

	public struct ContactPoint2D {
		public Vector2 point, normal;
		public Collider2D collider, otherCollider;
	}

	public class Collision2D {
		public Collider2D collider;
		public Rigidbody2D rigidbody;
		public GameObject gameObject { get { return collider == null ? null : collider.gameObject; } }
		public Transform transform { get { return collider == null ? null : collider.transform; } }
		public ContactPoint2D[] contacts = new ContactPoint2D[0];
		public Vector2 relativeVelocity;
	}

	public struct JointAngleLimits2D { public float min, max; }
	public class Joint2D : Behaviour {
		public Rigidbody2D connectedBody;
		public bool enableCollision;
		public Vector2 anchor, connectedAnchor;
	}
	public class HingeJoint2D : Joint2D { public bool useLimits, useMotor; public JointAngleLimits2D limits; }
	public class SpringJoint2D : Joint2D { public float distance = 1f, frequency = 1f, dampingRatio; }

	public static class Physics2D {
		public static void IgnoreCollision(Collider2D a, Collider2D b) { }
		public static void IgnoreCollision(Collider2D a, Collider2D b, bool ignore) { }
		public static Vector2 gravity = new Vector2(0f, -9.81f);
	}

	public static class Gizmos {
		public static Color color;
		public static void DrawSphere(Vector3 center, float radius) { }
		public static void DrawWireSphere(Vector3 center, float radius) { }
		public static void DrawCube(Vector3 center, Vector3 size) { }
		public static void DrawWireCube(Vector3 center, Vector3 size) { }
	}
}
