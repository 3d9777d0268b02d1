// A plain stand-in for the Unity engine, not the engine itself: only what the scripts of src/ call,
// and Engine, the host's side that keeps the scene and runs its frames for the start and the tests.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public string name;

		public override string ToString(){ return name; }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation){
			GameObject source = (GameObject) original;
			GameObject clone = new GameObject(source.name);
			clone.components.Clear();
			foreach(Component c in source.components){
				Component copy = (Component) c.MemberwiseClone();
				copy.gameObject = clone;
				copy.awoken = copy.started = false;
				clone.components.Add(copy);
			}
			clone.transform = clone.GetComponent<Transform>();
			// The rotation argument is ignored here, unlike Unity, which gives the clone that
			// rotation.
			clone.transform.localPosition = position;
			return clone;
		}

		public static Object FindObjectOfType(Type type){
			return Engine.objects.SelectMany(g => g.components).FirstOrDefault(type.IsInstanceOfType);
		}
	}

	public class GameObject : Object {
		public Transform transform;
		internal List<Component> components = new List<Component>();

		public GameObject(string name){
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		// Adds what [RequireComponent] asks for first, as Unity does.
		public T AddComponent<T>() where T : Component { return (T) AddComponent(typeof(T)); }

		Component AddComponent(Type type){
			foreach(RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true)){
				if(GetComponent(r.type) == null){ AddComponent(r.type); }
			}
			// Awake waits for the next Engine.Step here, unlike Unity, which calls it inside
			// AddComponent.
			Component c = (Component) Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() where T : Component { return (T) GetComponent(typeof(T)); }

		Component GetComponent(Type type){ return components.Find(type.IsInstanceOfType); }
	}

	public class Component : Object {
		public GameObject gameObject;
		public bool enabled = true;
		internal bool awoken, started;

		public Transform transform { get { return gameObject.transform; } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
	}

	public class MonoBehaviour : Component {
		public static void print(object message){ Engine.log.Add("print " + message); }
	}

	public class Transform : Component {
		public Transform parent;
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
	}

	public class GUITexture : Component {
		public Texture texture;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset;
	}

	public class AudioSource : Component {
		public AudioClip clip;

		/// <summary>
		/// Only logs the clip, unlike Unity, which plays it.
		/// </summary>
		public void Play(){ Engine.log.Add("sound " + clip); }
	}

	public class Texture : Object {
		public Texture(string name){ this.name = name; }
	}

	public class AudioClip : Object {
		public AudioClip(string name){ this.name = name; }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute {
		public Type type;

		public RequireComponent(Type type){ this.type = type; }
	}

	public record struct Vector2(float x, float y) {
		public static Vector2 zero;
	}

	public record struct Vector3(float x, float y, float z) {
		public static Vector3 zero, one = new Vector3(1, 1, 1);
	}

	public struct Quaternion {
		public static Quaternion identity;
	}

	public record struct Rect(float x, float y, float width, float height);

	public record struct Color(float r, float g, float b, float a) {
		public static Color red = new Color(1, 0, 0, 1);

		public override string ToString(){ return "(" + r + "," + g + "," + b + "," + a + ")"; }
	}

	public static class Mathf {
		public static float Floor(float f){ return (float) Math.Floor(f); }

		public static float Abs(float f){ return Math.Abs(f); }

		public static float MoveTowards(float current, float target, float maxDelta){
			if(Math.Abs(target - current) <= maxDelta){ return target; }
			return current + Math.Sign(target - current) * maxDelta;
		}
	}

	public static class Time {
		public static float deltaTime;
	}

	public static class AudioSettings {
		public static double dspTime;
	}

	public static class Screen {
		/// <summary>
		/// Fixed here, unlike Unity, where these give the real window size.
		/// </summary>
		public static int width = 800, height = 600;
	}

	public enum KeyCode { Space }

	public static class Input {
		public static float GetAxisRaw(string axis){
			return axis == "Horizontal" ? Engine.horizontal : axis == "Vertical" ? Engine.vertical : 0;
		}

		public static bool GetKeyDown(KeyCode key){ return key == KeyCode.Space && Engine.spaceDown; }
	}

	public static class GUI {
		public static void DrawTextureWithTexCoords(Rect position, Texture image, Rect texCoords){
			Engine.drawn.Add(image + " in " + position + " from " + texCoords);
		}
	}

	public static class Application {
		public static int loadedLevel;

		/// <summary>
		/// Only logs and sets a flag, leaving every object in place, whereas Unity replaces the
		/// scene itself.
		/// </summary>
		public static void LoadLevel(int level){
			Engine.log.Add("load level " + level);
			Engine.levelLoaded = true;
		}

		public static void Quit(){
			Engine.log.Add("quit");
			Engine.quit = true;
		}
	}

	// The host: the scene's objects, one frame at a time, and what the frames showed and played.
	public static class Engine {
		public static float frameTime = 0.02f, time, horizontal, vertical;
		public static bool spaceDown, levelLoaded, quit;
		public static List<GameObject> objects = new List<GameObject>();
		public static List<string> log = new List<string>(), drawn = new List<string>();

		public static void Clear(){
			objects.Clear();
			levelLoaded = quit = false;
		}

		// Awake once on every component before any Start, Start before an enabled component's first
		// Update, then Update and OnGUI on each enabled one.
		public static void Step(float h, float v, bool space){
			horizontal = h;
			vertical = v;
			spaceDown = space;
			Time.deltaTime = frameTime;
			AudioSettings.dspTime += frameTime;
			time += frameTime;
			drawn.Clear();
			foreach(Component c in Components()){
				if(!c.awoken){ c.awoken = true; Send(c, "Awake"); }
			}
			foreach(Component c in Components()){
				if(c.enabled && !c.started){ c.started = true; Send(c, "Start"); }
			}
			foreach(Component c in Components()){
				if(c.enabled && c.started){ Send(c, "Update"); }
			}
			foreach(Component c in Components()){
				// OnGUI runs once per step here; Unity calls it for each GUI event, several times
				// a frame.
				if(c.enabled && c.started){ Send(c, "OnGUI"); }
			}
		}

		static List<Component> Components(){ return objects.SelectMany(g => g.components).ToList(); }

		static void Send(Component c, string message){
			MethodInfo m = c.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if(m != null){ m.Invoke(c, null); }
		}
	}
}
