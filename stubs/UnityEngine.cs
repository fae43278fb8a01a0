// Stand-in for the Unity engine, which does not run here: only the members that src/ calls, and
// Engine, the host's side (frames, input, pause, scene data) for the start and the tests. No renderer.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		public static implicit operator bool(Object o) => o != null && !o.destroyed;

		public static void Destroy(Object o) => Engine.doomed.Add(o);
	}

	public class GameObject : Object
	{
		public readonly List<Component> components = new();
		public bool activeSelf { get; private set; } = true;

		public GameObject(string name, params Type[] types)
		{
			this.name = name;
			Engine.Objects.Add(this);
			foreach (var t in types) AddComponent(t);
		}

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(r.type) == null) AddComponent(r.type);
			var c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			// Unity also sends OnEnable here, and for an inactive object it sends Awake when the
			// object is first activated; this stub sends Awake only if the object is active now,
			// and never later.
			if (activeSelf) Engine.Send(c, "Awake");
			return c;
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component GetComponent(Type type) => components.Find(type.IsInstanceOfType);
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		/// <summary>
		/// Unity keeps a parent hierarchy and sends OnEnable and OnDisable on activation changes;
		/// this stub has no parents and sends neither message.
		/// </summary>
		public void SetActive(bool value)
		{
			activeSelf = value;
			if (!value) Engine.routines.RemoveAll(r => r.owner.gameObject == this);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public void StartCoroutine(IEnumerator routine) => StartCoroutine(routine, null);

		public void StartCoroutine(string methodName) => StartCoroutine((IEnumerator)Engine.Send(this, methodName), methodName);

		public void StopCoroutine(string methodName) => Engine.routines.RemoveAll(r => r.owner == this && r.name == methodName);

		void StartCoroutine(IEnumerator routine, string methodName)
		{
			if (!gameObject.activeSelf)
			{
				Debug.LogError($"Coroutine not started: '{gameObject.name}' is inactive");
				return;
			}
			var r = new Engine.Routine { owner = this, body = routine, name = methodName };
			Engine.routines.Add(r);
			Engine.Step(r);
		}
	}

	public class SerializeField : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public readonly Type type;
		public RequireComponent(Type type) => this.type = type;
	}

	public class WaitForSeconds
	{
		public readonly float seconds;
		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	public class WaitForEndOfFrame
	{
	}

	public class WaitWhile
	{
		public readonly Func<bool> predicate;
		public WaitWhile(Func<bool> predicate) => this.predicate = predicate;
	}

	public class AsyncOperation
	{
		internal int doneFrame = Engine.frame + 1;
		public bool isDone => Engine.frame >= doneFrame;
	}

	public class CanvasGroup : Behaviour
	{
		public float alpha = 1;
	}

	public class Animator : Behaviour
	{
		public readonly List<string> triggers = new();
		public void SetTrigger(string name) => triggers.Add(name);
	}

	public class AnimationClip : Object
	{
		public float length;
	}

	public class Sprite : Object
	{
	}

	public enum KeyCode
	{
		Space = 32,
		RightCommand = 309,
		Mouse0 = 323,
	}

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key) => Engine.down.Contains(key);
		public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);
	}

	public static class Time
	{
		/// <summary>
		/// Unity measures deltaTime from real frame times; here Engine.Frame sets it to the fixed
		/// frame length times timeScale.
		/// </summary>
		public static float time, deltaTime, timeScale = 1;
	}

	public static class Mathf
	{
		public static int RoundToInt(float f) => (int)Math.Round(f);
	}

	public static class Application
	{
		public static int targetFrameRate = -1;

		public static void CaptureScreenshot(string filename)
		{
			// Unity saves the rendered frame as a PNG; this stub writes an empty file instead.
			File.WriteAllBytes(filename, Array.Empty<byte>());
			Debug.Log($"Screenshot (blank, no renderer): {filename}");
		}
	}

	public static class Debug
	{
		public static void Log(object message) => Console.Out.WriteLine(message);
		public static void LogError(object message) => Console.Error.WriteLine(message);
	}

	/// <summary>The host's side: runs the player loop and hands in input, pauses and scene data.</summary>
	public static class Engine
	{
		internal class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public string name;
			public object wait;
			public int frame;
			public float until;
		}

		public static readonly List<GameObject> Objects = new();
		public static readonly List<string> Scenes = new();
		internal static readonly List<Routine> routines = new();
		internal static readonly List<Object> doomed = new();
		internal static HashSet<KeyCode> down = new(), pressed = new();
		internal static int frame;

		public static float FrameLength => Application.targetFrameRate > 0 ? 1f / Application.targetFrameRate : 1f / 60;

		public static void Frame()
		{
			frame++;
			Time.deltaTime = FrameLength * Time.timeScale;
			Time.time += Time.deltaTime;
			(down, pressed) = (pressed, new());
			foreach (var b in Live().Where(b => !b.started))
			{
				b.started = true;
				Send(b, "Start");
			}
			foreach (var b in Live().Where(b => b.started)) Send(b, "Update");
			Resume(r => r.wait is not WaitForEndOfFrame && r.frame < frame && r.wait switch
			{
				WaitForSeconds => Time.time + 1e-4f >= r.until, // float steps: 30 of 1/60 s may fall short of 0.5
				WaitWhile w => !w.predicate(),
				AsyncOperation a => a.isDone,
				_ => true,
			});
			Resume(r => r.wait is WaitForEndOfFrame);
			foreach (var o in doomed.Distinct().ToList())
			{
				var g = o as GameObject;
				foreach (var c in g?.components.ToList() ?? new() { (Component)o })
				{
					routines.RemoveAll(r => r.owner == c);
					Send(c, "OnDestroy");
					c.gameObject.components.Remove(c);
					c.destroyed = true;
				}
				o.destroyed = true;
				Objects.Remove(g);
			}
			doomed.Clear();
			down.Clear();
		}

		public static void Run(float seconds)
		{
			// Counts each frame's own length, taken before the frame runs: a frame may change the frame rate.
			for (var t = 0f; t < seconds - 1e-4f; Frame()) t += FrameLength;
		}

		/// <summary>The key or mouse button (KeyCode.Mouse0) goes down in the next frame, which runs.</summary>
		public static void Press(KeyCode key)
		{
			pressed.Add(key);
			Frame();
		}

		public static void Pause(bool pause)
		{
			foreach (var b in Live()) Send(b, "OnApplicationPause", pause);
		}

		public static void Click(UI.Button button)
		{
			if (button.interactable && button.gameObject.activeSelf) button.onClick.Invoke();
		}

		/// <summary>Sets fields as scene data would, [SerializeField] private ones included: name, value, name, value...</summary>
		public static void Set(object target, params object[] fieldsAndValues)
		{
			for (var i = 0; i < fieldsAndValues.Length; i += 2)
				target.GetType().GetField((string)fieldsAndValues[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					.SetValue(target, fieldsAndValues[i + 1]);
		}

		public static void Reset()
		{
			Objects.Clear();
			Scenes.Clear();
			routines.Clear();
			doomed.Clear();
			pressed.Clear();
			frame = 0;
			Time.time = Time.deltaTime = 0;
			Time.timeScale = 1;
			Application.targetFrameRate = -1;
			AdmobAd.Reset();
			IAS_Manager.Instance = new IAS_Manager();
		}

		internal static object Send(Component c, string message, params object[] args) =>
			c.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(c, args);

		internal static void Step(Routine r)
		{
			if (!r.body.MoveNext())
			{
				routines.Remove(r);
				return;
			}
			r.wait = r.body.Current;
			r.frame = frame;
			if (r.wait is WaitForSeconds w) r.until = Time.time + w.seconds;
		}

		static void Resume(Func<Routine, bool> ready)
		{
			foreach (var r in routines.Where(ready).ToList())
				if (routines.Contains(r)) Step(r);
		}

		static List<MonoBehaviour> Live() =>
			Objects.Where(o => o.activeSelf).SelectMany(o => o.components).OfType<MonoBehaviour>().Where(b => b.enabled).ToList();
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text;
	}

	public class Image : Behaviour
	{
		float fill = 1;
		public Sprite sprite;
		public float fillAmount { get => fill; set => fill = Math.Clamp(value, 0, 1); }
	}

	public class Button : Behaviour
	{
		public class ButtonClickedEvent
		{
			Action listeners = () => { };
			public void AddListener(Action call) => listeners += call;
			public void Invoke() => listeners();
		}

		public readonly ButtonClickedEvent onClick = new();
		public bool interactable = true;
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>Scenes are not written: records and logs the name; the load is done a frame later.</summary>
		public static AsyncOperation LoadSceneAsync(string sceneName)
		{
			// Unity's single-mode load also unloads the current scene's objects, except those kept
			// across loads; this stub removes no object.
			Engine.Scenes.Add(sceneName);
			Debug.Log($"Loading scene {sceneName}");
			return new AsyncOperation();
		}
	}
}
