// Stand-in for the Unity engine (UnityEngine): only the members that the game's scripts, the example host
// and the tests call. It draws, simulates and loads nothing; the host in example/ does the engine's part.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer }

	public static class Application
	{
		// The desktop player unless the host sets another.
		public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
		public static string loadedLevelName { get; private set; }
		// Set by LoadLevel; the host loads loadedLevelName and clears it.
		public static bool isLoadingLevel { get; set; }

		public static void LoadLevel(string name)
		{
			loadedLevelName = name;
			isLoadingLevel = true;
		}
	}

	// Kept in memory for the process, with Unity's defaults 0 and "".
	public static class PlayerPrefs
	{
		private static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public static int GetInt(string key) { return values.TryGetValue(key, out object value) && value is int i ? i : 0; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static string GetString(string key) { return values.TryGetValue(key, out object value) && value is string s ? s : ""; }
		public static void SetString(string key, string value) { values[key] = value; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class Random
	{
		private static readonly System.Random random = new System.Random();

		public static int Range(int min, int max) { return random.Next(min, max); }
	}

	public static class Time
	{
		// Set by the host each frame.
		public static float deltaTime { get; set; }
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	}

	public class Object
	{
		public virtual string name { get; set; }
	}

	public class Transform
	{
		public readonly GameObject gameObject;
		public Transform parent;
		public Vector3 localPosition;
		public Vector3 localEulerAngles;

		internal Transform(GameObject gameObject) { this.gameObject = gameObject; }
	}

	public class GameObject : Object
	{
		private readonly List<Component> components = new List<Component>();
		public readonly Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform(this);
			activeSelf = true;
		}

		public bool activeSelf { get; private set; }
		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value) { activeSelf = value; }

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component component in components) if (component is T found) return found;
			return null;
		}

		// Calls the method of that name, private ones too, on each component that has one.
		public void SendMessage(string methodName, object value = null)
		{
			foreach (Component component in components.ToArray())
			{
				MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (method == null) continue;
				try { method.Invoke(component, method.GetParameters().Length == 0 ? null : new[] { value }); }
				catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour { }

	public class Collider : Component { }

	public class Camera : Behaviour
	{
		// Set by the scene that has the main camera.
		public static Camera main { get; set; }
	}
}
