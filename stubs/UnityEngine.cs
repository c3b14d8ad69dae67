// Stand-in for the Unity engine, which can't run here: only the members that the game's scripts, the start
// (example/) and the tests call. The loaded scene is a list of objects, the clock moves only on Wait, and
// PlayerPrefs last between runs in PlayerPrefs.txt in the working folder.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public static List<GameObject> scene = new List<GameObject>();
		public string name;
		internal bool destroyed;

		public static implicit operator bool (Object obj) { return obj != null && !obj.destroyed; }

		public static Object FindObjectOfType (System.Type type)
		{
			return scene.SelectMany(g => g.components).FirstOrDefault(c => c && type.IsInstanceOfType(c));
		}

		public static void Destroy (Object obj)
		{
			obj.destroyed = true;
			(obj as GameObject)?.components.ForEach(c => c.destroyed = true);
		}
	}

	public class GameObject : Object {
		internal List<Component> components = new List<Component>();
		public Transform transform;
		public bool activeSelf = true;

		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			scene.Add(this);
		}

		public GameObject gameObject { get { return this; } }

		public void SetActive (bool value) { activeSelf = value; }

		public T AddComponent<T> () where T : Component, new()
		{
			T c = new T { name = name, gameObject = this };
			components.Add(c);
			return c;
		}

		// As in Unity, a destroyed object can't be asked for its components.
		public T GetComponent<T> () where T : Component
		{
			if (destroyed)
				throw new System.InvalidOperationException(name + " has been destroyed");
			return components.OfType<T>().FirstOrDefault();
		}

		// Calls the named method, public or not, on each script of this object that has it.
		public void SendMessage (string methodName)
		{
			foreach (Component c in components)
				c.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(c, null);
		}
	}

	public class Component : Object {
		public GameObject gameObject;
	}

	public class Transform : Component { }

	public class Behaviour : Component { }

	public class MonoBehaviour : Behaviour {
		static float clock;
		static List<(float at, MonoBehaviour script, string method)> invokes = new List<(float, MonoBehaviour, string)>();

		public void Invoke (string methodName, float time) { invokes.Add((clock + time, this, methodName)); }

		// Moves the clock on and calls what Invoke asked for by then.
		public static void Wait (float seconds)
		{
			clock += seconds;
			foreach (var i in invokes.Where(i => i.at <= clock).ToList()) {
				invokes.Remove(i);
				i.script.gameObject.SendMessage(i.method);
			}
		}
	}

	public static class PlayerPrefs {
		const string file = "PlayerPrefs.txt";
		static Dictionary<string, int> prefs;

		static Dictionary<string, int> Prefs {
			get {
				return prefs ?? (prefs = File.Exists(file)
					? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
					: new Dictionary<string, int>());
			}
		}

		public static bool HasKey (string key) { return Prefs.ContainsKey(key); }
		public static int GetInt (string key) { return Prefs.TryGetValue(key, out int value) ? value : 0; }
		public static void SetInt (string key, int value) { Prefs[key] = value; }
		public static void Save () { File.WriteAllLines(file, Prefs.Select(p => p.Key + "=" + p.Value)); }
		public static void DeleteAll () { Prefs.Clear(); }
	}

	// No scene loader, store app or OS here: what was asked is kept for the start to act on.
	public static class Application {
		public static string levelToLoad;
		public static string openedURL;
		public static bool quit;

		public static void LoadLevel (string name) { levelToLoad = name; }
		public static AsyncOperation LoadLevelAsync (string name) { LoadLevel(name); return new AsyncOperation(); }
		public static void OpenURL (string url) { openedURL = url; }
		public static void Quit () { quit = true; }
	}

	public class AsyncOperation { }

	public class AudioClip : Object { }

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool isPlaying;

		public void Play () { isPlaying = true; }
	}
}

namespace UnityEngine.UI {
	public class Text : Behaviour {
		public string text;
	}
}
