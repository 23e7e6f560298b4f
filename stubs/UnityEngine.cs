// A plain stand-in for the Unity engine: the members that the scripts call, and in Engine its frame loop.
// Nothing is drawn or heard.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine {
	public class Object {
		internal bool destroyed, kept;

		public static implicit operator bool(Object o) => o != null && !o.destroyed;
		// As in Unity, it goes at the end of the frame.
		public static void Destroy(Object obj) {
			Engine.doomed.Add(obj);
			if (obj is GameObject gameObject) Engine.doomed.AddRange(gameObject.components);
		}

		/// <summary>
		/// A level load checks kept only on GameObjects, so marking a component keeps nothing here,
		/// unlike Unity, which keeps the component's GameObject.
		/// </summary>
		public static void DontDestroyOnLoad(Object target) => target.kept = true;

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			var clone = new GameObject("Clone");
			clone.components = ((Component)original).gameObject.components.Select(c => (Component)c.MemberwiseClone()).ToList();
			clone.components.ForEach(c => c.gameObject = clone);
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			return clone.GetComponent(original.GetType());
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public bool active = true;
		internal List<Component> components = new();

		public GameObject(string name) {
			Engine.objects.Add(this);
			AddComponent(typeof(Transform));
		}

		public Transform transform => (Transform)GetComponent(typeof(Transform));
		public GUITexture guiTexture => (GUITexture)GetComponent(typeof(GUITexture));

		public Component AddComponent(Type componentType) {
			var component = (Component)Activator.CreateInstance(componentType);
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
		public void SetActiveRecursively(bool state) => active = state;
		/// <summary>
		/// Inactive objects are found here too, unlike Unity, which returns only an active
		/// GameObject.
		/// </summary>
		public static GameObject FindWithTag(string tag) => Engine.objects.FirstOrDefault(g => g.tag == tag);

		public void SendMessage(string methodName, object value) {
			foreach (var script in components.OfType<MonoBehaviour>()) script.Call(methodName, value);
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public Rigidbody rigidbody => (Rigidbody)gameObject.GetComponent(typeof(Rigidbody));
		public AudioSource audio => (AudioSource)gameObject.GetComponent(typeof(AudioSource));
		public GUITexture guiTexture => gameObject.guiTexture;

		public bool CompareTag(string tag) => gameObject.tag == tag;
	}

	public class MonoBehaviour : Component {
		internal bool started;

		public void StartCoroutine(IEnumerator routine) => Engine.Resume(this, routine);

		internal object Call(string methodName, params object[] args) {
			// Only non-public methods are found, so a public Start, Update or message handler is
			// never called, unlike Unity, which calls them either way.
			return GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke(this, args);
		}
	}

	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 forward => rotation * new Vector3(0, 0, 1);

		public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
	}

	public class Rigidbody : Component {
		public Vector3 velocity;
		internal Vector3 force;

		/// <summary>
		/// The position is ignored and the mass is taken as 1, unlike Unity, which also applies
		/// torque and divides by mass.
		/// </summary>
		public void AddForceAtPosition(Vector3 force, Vector3 position) => this.force += force;
	}

	public class Collider : Component { }

	public class AudioSource : Component {
		public bool isPlaying;

		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
	}

	public class GUITexture : Component {
		public Texture2D texture;
		public Color color;
	}

	public class Texture2D : Object {
		public Color color;

		public Texture2D(int width, int height) { }

		public void SetPixel(int x, int y, Color color) => this.color = color;
		public void Apply() { }
	}

	public record WaitForSeconds(float seconds);

	public record struct Vector3(float x, float y, float z) {
		public float magnitude => MathF.Sqrt(x * x + y * y + z * z);

		public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => a + -b;
		public static Vector3 operator -(Vector3 a) => a * -1;
		public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
	}

	public record struct Quaternion(N.Quaternion q) {
		public static readonly Quaternion identity = new(N.Quaternion.Identity);

		public static Quaternion LookRotation(Vector3 forward) {
			var world = N.Matrix4x4.CreateWorld(default, new N.Vector3(-forward.x, -forward.y, -forward.z), N.Vector3.UnitY);
			return new(N.Quaternion.CreateFromRotationMatrix(world));
		}

		public static Quaternion Slerp(Quaternion from, Quaternion to, float t) => new(N.Quaternion.Slerp(from.q, to.q, t));

		public static Vector3 operator *(Quaternion rotation, Vector3 point) {
			var v = N.Vector3.Transform(new N.Vector3(point.x, point.y, point.z), rotation.q);
			return new(v.X, v.Y, v.Z);
		}
	}

	public record struct Color(float r, float g, float b, float a) {
		public static readonly Color black = new(0, 0, 0, 1), white = new(1, 1, 1, 1);
	}

	public static class Mathf {
		/// <summary>
		/// When from equals to, this stub gives NaN, 0 or 1, unlike Unity, which returns 0.
		/// </summary>
		public static float InverseLerp(float from, float to, float value) => Math.Clamp((value - from) / (to - from), 0, 1);
	}

	public static class Random {
		public static float value => System.Random.Shared.NextSingle();
	}

	public static class Time {
		public static float time, deltaTime, timeScale = 1;
	}

	public static class Physics {
		public static Vector3 gravity = new(0, -9.81f, 0);
	}

	public static class Input {
		public static string pressed;

		public static bool GetButtonDown(string buttonName) => buttonName == pressed;
	}

	public static class Application {
		public static int loadedLevel;
		public static string[] levels;

		public static void LoadLevel(int index) {
			loadedLevel = index;
			// No objects of the new level are created, unlike Unity, which loads the level's
			// scene.
			foreach (var obj in Engine.objects) if (!obj.kept) Object.Destroy(obj);
		}

		public static void LoadLevel(string name) => LoadLevel(Array.IndexOf(levels, name));
	}

	public static class Engine {
		public static List<GameObject> objects = new();
		internal static List<Object> doomed = new();
		static List<(MonoBehaviour owner, IEnumerator routine, float due)> routines = new();

		public static List<T> All<T>() => objects.Where(g => g.active).SelectMany(g => g.components).OfType<T>().ToList();

		public static void Reset() {
			objects.Clear();
			routines.Clear();
			Time.timeScale = 1;
		}

		// Due coroutines, Start, FixedUpdate while time runs, physics, Update; what was destroyed goes last.
		public static void Frame(float seconds) {
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			var waiting = routines;
			routines = new();
			foreach (var r in waiting)
				if (Time.time < r.due) routines.Add(r);
				else if (r.owner) Resume(r.owner, r.routine);
			foreach (var script in All<MonoBehaviour>().Where(s => !s.started)) {
				script.started = true;
				if (script.Call("Start") is IEnumerator routine) script.StartCoroutine(routine);
			}
			if (Time.deltaTime > 0) Send("FixedUpdate");
			foreach (var body in All<Rigidbody>()) {
				body.velocity += (Physics.gravity + body.force) * Time.deltaTime;
				body.transform.position += body.velocity * Time.deltaTime;
				body.force = default;
			}
			Send("Update");
			Input.pressed = null;
			foreach (var obj in doomed) {
				obj.destroyed = true;
				objects.Remove(obj as GameObject);
				if (obj is Component component) component.gameObject.components.Remove(component);
			}
			doomed.Clear();
		}

		internal static void Resume(MonoBehaviour owner, IEnumerator routine) {
			if (routine.MoveNext()) routines.Add((owner, routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
		}

		static void Send(string message) {
			foreach (var script in All<MonoBehaviour>()) if (script.started && script) script.Call(message);
		}
	}
}
