// Stand-in for the Unity engine, not Unity: the UnityEngine members that src/ calls, kept plain, and
// Engine, the host's side. A collider is a box its object's scale; the camera is orthographic.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static List<GameObject> objects = new();
		internal static List<(MonoBehaviour behaviour, string method, float at)> invokes = new();
		internal static List<(Object obj, float at)> destroys = new();
		internal static float now;

		public static void Reset()
		{
			objects.Clear();
			invokes.Clear();
			destroys.Clear();
			now = 0f;
			Input.mouseButton = Input.last = false;
		}

		public static void Step(float dt)
		{
			Time.deltaTime = dt;
			now += dt;
			// Awake and Start run together at the first Step after the behaviour is added, and
			// only while it is enabled on an active object. Unity runs Awake as soon as the
			// component is added to an active object, even a disabled one.
			foreach (MonoBehaviour b in Running().Where(b => !b.started))
			{
				b.started = true;
				b.Call("Awake");
				b.Call("Start");
			}
			foreach (MonoBehaviour b in Running().Where(b => b.started))
				b.Call("Update");
			while (invokes.Any(i => Due(i.at)))
			{
				var next = invokes.Where(i => Due(i.at)).OrderBy(i => i.at).First();
				invokes.Remove(next);
				if (next.behaviour != null)
					next.behaviour.Call(next.method);
			}
			foreach (MonoBehaviour b in Running())
				b.Call("LateUpdate");
			foreach (var d in destroys.Where(d => Due(d.at)).ToList())
			{
				destroys.Remove(d);
				d.obj.Kill();
			}
			Input.last = Input.mouseButton;
		}

		static bool Due(float at) => at <= now + 0.0001f;

		static List<MonoBehaviour> Running() => objects.Where(o => o.activeInHierarchy)
			.SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();
	}

#pragma warning disable 660, 661
	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		internal virtual void Kill() => destroyed = true;

		public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || (a is null || a.destroyed) && (b is null || b.destroyed);
		public static bool operator !=(Object a, Object b) => !(a == b);

		public static Object Instantiate(Object original) => Instantiate(original, Vector3.zero, Quaternion.identity);

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// The copy is an empty object named after the original, without its components or
			// children, and it is a GameObject even for a Component. Unity clones the whole
			// object.
			GameObject copy = new GameObject(original.name + "(Clone)");
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		public static void Destroy(Object obj, float t = 0f) => Engine.destroys.Add((obj, Engine.now + t));
	}

	public class GameObject : Object
	{
		internal List<Component> components = new();
		public Transform transform;
		public bool activeSelf = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public Renderer renderer => GetComponent<Renderer>();
		public Collider collider => GetComponent<Collider>();

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
		public void SetActive(bool value) => activeSelf = value;
		public static GameObject Find(string name) => Engine.objects.Find(o => o.name == name && o.activeInHierarchy);

		public void SendMessage(string methodName, object value = null)
		{
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
				b.Call(methodName, value);
		}

		internal override void Kill()
		{
			base.Kill();
			transform.parent?.children.Remove(transform);
			foreach (Transform child in transform.children.ToList())
				child.gameObject.Kill();
			foreach (Component c in components.ToList())
				c.Kill();
			Engine.objects.Remove(this);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform => gameObject.transform;
		public Renderer renderer => gameObject.renderer;
		public AudioSource audio => gameObject.GetComponent<AudioSource>();
		public override string name { get => gameObject.name; set => gameObject.name = value; }

		internal override void Kill()
		{
			base.Kill();
			gameObject.components.Remove(this);
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		internal void Call(string method, object arg = null)
		{
			MethodInfo m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			m?.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { arg });
		}

		public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Engine.now + time));
		public bool IsInvoking(string methodName) => Engine.invokes.Exists(i => i.behaviour == this && i.method == methodName);
		public void CancelInvoke(string methodName) => Engine.invokes.RemoveAll(i => i.behaviour == this && i.method == methodName);
	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal List<Transform> children = new();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1f, 1f, 1f);

		public Transform parent
		{
			get => parentTransform;
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = p;
				rotation = r;
			}
		}

		public Vector3 position
		{
			// The parent's scale is left out here, while Unity also scales the local position by
			// it.
			get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
			set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
		}

		public Quaternion rotation
		{
			get => parent == null ? localRotation : parent.rotation * localRotation;
			set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
		}

		public Transform root => parent == null ? this : parent.root;
		public Transform GetChild(int index) => children[index];
		public void Translate(Vector3 translation) => position += rotation * translation;
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero => new Vector3(0f, 0f, 0f);
		public float this[int i] => i == 0 ? x : i == 1 ? y : z;
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		public static Quaternion identity => new Quaternion(0f, 0f, 0f, 1f);

		// Unity's order: around z, then x, then y.
		public static Quaternion Euler(Vector3 e) => Axis(e.y, 0f, 1f, 0f) * Axis(e.x, 1f, 0f, 0f) * Axis(e.z, 0f, 0f, 1f);

		static Quaternion Axis(float degrees, float x, float y, float z)
		{
			float s = MathF.Sin(degrees * MathF.PI / 360f);
			return new Quaternion(x * s, y * s, z * s, MathF.Cos(degrees * MathF.PI / 360f));
		}

		public Vector3 eulerAngles => new Vector3(Degrees(MathF.Asin(Math.Clamp(2f * (w * x - y * z), -1f, 1f))),
			Degrees(MathF.Atan2(2f * (x * z + w * y), 1f - 2f * (x * x + y * y))), Degrees(MathF.Atan2(2f * (x * y + w * z), 1f - 2f * (x * x + z * z))));

		static float Degrees(float radians) => (MathF.Round(radians * 180f / MathF.PI, 3) + 360f) % 360f;

		public static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);

		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x, a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w, a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			Quaternion r = q * new Quaternion(v.x, v.y, v.z, 0f) * Inverse(q);
			return new Vector3(r.x, r.y, r.z);
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public class Material
	{
		public Color color = new Color(1f, 1f, 1f, 1f);
		Dictionary<string, float> floats = new();

		public void SetFloat(string name, float value) => floats[name] = value;
		public float GetFloat(string name) => floats.GetValueOrDefault(name);
	}

	public class Renderer : Behaviour
	{
		public Material material = new Material();
	}

	public class TrailRenderer : Renderer { }

	public class Collider : Behaviour { }

	public class Animator : Behaviour
	{
		public string state;

		public void Play(string stateName) => state = stateName;
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying, enableEmission = true;

		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
	}

	public class AudioSource : Behaviour
	{
		public bool isPlaying;

		public void Play() => isPlaying = true;
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;

		/// <summary>
		/// Any object with a Camera counts, whatever its tag or enabled flag. Unity's Camera.main
		/// takes the first enabled camera tagged MainCamera.
		/// </summary>
		public static Camera main => Engine.objects.Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);

		public Ray ScreenPointToRay(Vector3 p)
		{
			float h = 2f * orthographicSize;
			Vector3 offset = new Vector3((p.x / Screen.width - 0.5f) * h * Screen.width / Screen.height, (p.y / Screen.height - 0.5f) * h, 0f);
			return new Ray(transform.position + transform.rotation * offset, transform.rotation * new Vector3(0f, 0f, 1f));
		}
	}

	public struct Ray
	{
		public Vector3 origin, direction;

		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity)
		{
			hitInfo = new RaycastHit();
			foreach (GameObject o in Engine.objects.Where(o => o.collider != null && o.collider.enabled && o.activeInHierarchy))
			{
				float near = 0f, far = maxDistance;
				for (int i = 0; i < 3; i++)
				{
					float low = o.transform.position[i] - o.transform.localScale[i] / 2f - ray.origin[i];
					float t1 = low / ray.direction[i], t2 = (low + o.transform.localScale[i]) / ray.direction[i];
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
				}
				if (near <= far)
				{
					maxDistance = near;
					hitInfo.collider = o.collider;
					hitInfo.point = ray.origin + ray.direction * near;
				}
			}
			return hitInfo.collider != null;
		}
	}

	public enum KeyCode { Mouse0 }

	public static class Input
	{
		public static Vector3 mousePosition;
		public static bool mouseButton;
		internal static bool last;

		/// <summary>
		/// The key is ignored, so every key reads the mouse button, while Unity reads the key asked
		/// for.
		/// </summary>
		public static bool GetKey(KeyCode key) => mouseButton;
		public static bool GetKeyDown(KeyCode key) => mouseButton && !last;
		public static bool GetKeyUp(KeyCode key) => !mouseButton && last;
	}

	public static class Time
	{
		public static float deltaTime;
	}

	public static class Mathf
	{
		/// <summary>
		/// Math.Clamp throws when min exceeds max; Unity's Mathf.Clamp returns a value instead.
		/// </summary>
		public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
	}

	public static class Screen
	{
		public static int width = 1136, height = 640;

		/// <summary>
		/// This takes effect at once; in Unity the new resolution applies only after the current
		/// frame.
		/// </summary>
		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
		}
	}

	public enum SystemLanguage { Chinese, English, Spanish, French, Italian, Japanese, Korean, Dutch, Portuguese, Russian, Swedish, Thai, Turkish, German, Unknown }

	public static class Application
	{
		// The OS culture (LANG), as the player's device gives it.
		public static SystemLanguage systemLanguage => Enum.TryParse(CultureInfo.GetCultureInfo(CultureInfo.CurrentUICulture.TwoLetterISOLanguageName).EnglishName,
			out SystemLanguage language) ? language : SystemLanguage.Unknown;
	}

	public static class Resources
	{
		public static Object Load(string path)
		{
			if (!File.Exists(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".prefab")))
				return null;
			// The loaded prefab is a bare object with no components, kept out of the scene list.
			// Unity returns the asset with its contents.
			GameObject prefab = new GameObject(path);
			Engine.objects.Remove(prefab);
			return prefab;
		}

		public static void UnloadUnusedAssets() { }
	}
}
