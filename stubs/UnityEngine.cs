// A stand-in for the Unity engine, the host that loads UIManager: it is not the engine, only the members
// that src/ calls, plus the frame that the engine runs for a script.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class GameObject
	{
		// The loaded scene's objects; the host clears it when it builds a new scene.
		public static List<GameObject> scene = new List<GameObject> ();
		public string name;
		public bool activeSelf = true;

		public GameObject (string name)
		{
			this.name = name;
			scene.Add (this);
		}

		public void SetActive (bool value)
		{
			activeSelf = value;
		}

		public static GameObject Find (string name)
		{
			return scene.Find (o => o.activeSelf && o.name == name);
		}
	}

	public class MonoBehaviour
	{
		static float scaledTime;
		List<(IEnumerator routine, float resumeAt)> routines = new List<(IEnumerator, float)> ();

		public void StartCoroutine (IEnumerator routine)
		{
			if (routine.MoveNext ()) {
				WaitForSeconds wait = routine.Current as WaitForSeconds;
				routines.Add ((routine, scaledTime + (wait == null ? 0 : wait.seconds)));
			}
		}

		// One frame of the engine for this script: its scaled time, its Update, then its coroutines.
		public void Frame (float seconds, KeyCode key = KeyCode.None)
		{
			Time.deltaTime = seconds * Time.timeScale;
			scaledTime += Time.deltaTime;
			Input.down = key;
			GetType ().GetMethod ("Update", BindingFlags.Instance | BindingFlags.NonPublic).Invoke (this, null);
			Input.down = KeyCode.None;
			foreach (var waiting in routines.ToArray ()) {
				if (scaledTime >= waiting.resumeAt) {
					routines.Remove (waiting);
					StartCoroutine (waiting.routine);
				}
			}
		}
	}

	public class WaitForSeconds
	{
		public float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class AsyncOperation
	{
		public bool isDone = true;
	}

	public enum KeyCode { None, Escape }

	public static class Input
	{
		public static KeyCode down;

		public static bool GetKeyDown (KeyCode key)
		{
			return key == down;
		}
	}

	public static class Time
	{
		public static float deltaTime;
		public static float timeScale = 1;
	}

	public static class Application
	{
		public static int loadedLevel;
		public static bool hasQuit;
		// The bundle identifier from the Player Settings, which are not in the sources: a placeholder.
		public static string identifier = "com.example.game";

		public static void LoadLevel (int index)
		{
			loadedLevel = index;
		}

		// No scenes exist here, so the level loads at once.
		public static AsyncOperation LoadLevelAsync (int index)
		{
			LoadLevel (index);
			return new AsyncOperation ();
		}

		// No browser is here: the URL is printed.
		public static void OpenURL (string url)
		{
			Console.WriteLine (url);
		}

		public static void Quit ()
		{
			hasQuit = true;
		}
	}
}

namespace UnityEngine.UI
{
	public class Slider
	{
		float current;

		// Kept within the default range 0..1, as the engine's slider keeps it.
		public float value {
			get { return current; }
			set { current = Math.Clamp (value, 0f, 1f); }
		}
	}

	public class Text
	{
		public string text;
	}
}
