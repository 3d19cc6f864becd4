// Stand-in for the Unity engine: only what the game's scripts call, so that they build and run outside Unity.
// Time.Advance is the host's own call, not Unity's: it moves the clock on in place of the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	public static class Application
	{
		/// <summary>
		/// Fixed to the system temp folder, whereas Unity gives a folder of the app's own.
		/// </summary>
		public static string persistentDataPath = System.IO.Path.GetTempPath();
	}

	public static class Time
	{
		public static float timeScale = 1f;
		static float now;
		static List<KeyValuePair<float, IEnumerator>> waiting = new List<KeyValuePair<float, IEnumerator>>();

		internal static void Run(IEnumerator routine)
		{
			if (routine.MoveNext())
			{
				WaitForSeconds wait = routine.Current as WaitForSeconds;
				// Waits unscaled seconds, whereas Unity scales WaitForSeconds by Time.timeScale,
				// so at timeScale 0 a Unity wait would not end.
				waiting.Add(new KeyValuePair<float, IEnumerator>(now + (wait == null ? 0 : wait.seconds), routine));
			}
		}

		public static void Advance(float seconds)
		{
			now += seconds;
			List<KeyValuePair<float, IEnumerator>> due = waiting.FindAll(w => w.Key <= now);
			waiting.RemoveAll(w => w.Key <= now);
			foreach (KeyValuePair<float, IEnumerator> routine in due)
				Run(routine.Value);
		}
	}

	public class WaitForSeconds
	{
		public float seconds;
		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a)
		{
			this.r = r; this.g = g; this.b = b; this.a = a;
		}
		public static Color white => new Color(1, 1, 1, 1);
		public static Color red => new Color(1, 0, 0, 1);
		public static Color blue => new Color(0, 0, 1, 1);
		public static Color green => new Color(0, 1, 0, 1);
		public static Color magenta => new Color(1, 0, 1, 1);
		public override string ToString()
		{
			return string.Format("RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
		}
	}

	public class Material
	{
		Dictionary<string, Color> colors = new Dictionary<string, Color>();
		public void SetColor(string name, Color color)
		{
			colors[name] = color;
		}
		public Color GetColor(string name)
		{
			Color color;
			colors.TryGetValue(name, out color);
			return color;
		}
	}

	public class Renderer
	{
		public Material material = new Material();
	}

	public class MeshRenderer : Renderer
	{
	}

	public class SkinnedMeshRenderer : Renderer
	{
	}

	public class GameObject
	{
		public string name;
		public bool activeSelf { get; private set; }
		List<MonoBehaviour> components = new List<MonoBehaviour>();

		public GameObject(string name)
		{
			this.name = name;
			activeSelf = true;
		}

		public T AddComponent<T>() where T : MonoBehaviour, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			// Only OnEnable is called, whereas Unity also calls Awake at once when a component is
			// added.
			if (activeSelf)
				component.Call("OnEnable");
			return component;
		}

		public T GetComponent<T>() where T : MonoBehaviour
		{
			return components.Find(c => c is T) as T;
		}

		public void SetActive(bool value)
		{
			if (value == activeSelf)
				return;
			activeSelf = value;
			SendMessage(value ? "OnEnable" : "OnDisable");
		}

		public void SendMessage(string methodName)
		{
			foreach (MonoBehaviour component in components)
				component.Call(methodName);
		}
	}

	public class MonoBehaviour
	{
		public GameObject gameObject;

		public T GetComponent<T>() where T : MonoBehaviour
		{
			return gameObject.GetComponent<T>();
		}

		public void StartCoroutine(string methodName)
		{
			Time.Run((IEnumerator)Call(methodName));
		}

		internal object Call(string methodName)
		{
			MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			return method == null ? null : method.Invoke(this, null);
		}
	}
}
