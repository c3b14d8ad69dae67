// The start: does the engine's part for the game's scripts. It builds the scenes in code, calls Start,
// passes the button presses typed one a line ("Script.method [argument]" or "wait SECONDS") and loads the
// level asked for, then prints what a player would see.
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

Scenes.Load("Menu");
for (string line = ""; line != null && !Application.quit; line = System.Console.ReadLine()) {
	if (line != "" && !Scenes.Press(line))
		System.Console.WriteLine("unknown: " + line);
	Scenes.Show();
}

public static class Scenes {
	public static string level;

	public static void Load (string name, int fighters = 3)
	{
		Object.scene.Clear();
		Application.levelToLoad = null;
		level = name;
		if (name == "Menu")
			Menu(fighters);
		else
			Game();
		foreach (GameObject g in Object.scene.ToList())
			g.SendMessage("Start");
	}

	static T Add<T> (string name) where T : Component, new() { return new GameObject(name).AddComponent<T>(); }

	static Transform[] Many (string name, int count)
	{
		return Enumerable.Range(0, count).Select(i => new GameObject(name + i).transform).ToArray();
	}

	// Gives each Transform, Text, AudioSource and AudioClip field of a script an object named as the field.
	static T Fill<T> (T script) where T : MonoBehaviour
	{
		foreach (FieldInfo f in typeof(T).GetFields()) {
			if (f.FieldType == typeof(Transform)) f.SetValue(script, new GameObject(f.Name).transform);
			if (f.FieldType == typeof(Text)) f.SetValue(script, Add<Text>(f.Name));
			if (f.FieldType == typeof(AudioSource)) f.SetValue(script, Add<AudioSource>(f.Name));
			if (f.FieldType == typeof(AudioClip)) f.SetValue(script, new AudioClip { name = f.Name });
		}
		return script;
	}

	static void Menu (int fighters)
	{
		Main main = Fill(Add<Main>("Main"));
		main.Fighters = Many("Fighters", fighters);
		main.FighterName = Many("FighterName", fighters);
		main.price = new[] { 0, 500, 1000 };
		main.mapPriceIcon = Many("mapPriceIcon", 3);
	}

	static void Game ()
	{
		Add<GameManager>("GameManager");
		Add<PlayerManager>("Player");
		for (int i = 1; i <= 3; i++)
			Add<EnemyDead>("Enemy" + i);
		Fill(Add<Tut>("Tut")).tutorial.gameObject.SetActive(false);
		Add<MainMenu>("MainMenu");
	}

	// Calls the public method on the first live script of that name, with its argument as a button gives it.
	public static bool Press (string line)
	{
		string[] words = line.Split(' ');
		if (words[0] == "wait") {
			MonoBehaviour.Wait(float.Parse(words[1]));
			return true;
		}
		string[] call = words[0].Split('.');
		MonoBehaviour script = Object.scene.Where(g => g).Select(g => g.GetComponent<MonoBehaviour>()).FirstOrDefault(s => s?.GetType().Name == call[0]);
		MethodInfo method = call.Length == 2 ? script?.GetType().GetMethod(call[1]) : null;
		ParameterInfo[] parameters = method?.GetParameters();
		if (method == null || parameters.Length >= words.Length)
			return false;
		object[] args = parameters.Select(p => p.ParameterType == typeof(int) ? int.Parse(words[1])
			: p.ParameterType == typeof(string) ? words[1]
			: (object)Object.scene.FirstOrDefault(g => g.name == words[1])).ToArray();
		method.Invoke(script, args);
		if (Application.levelToLoad != null) {
			Show();
			Load(Application.levelToLoad);
		}
		return true;
	}

	public static void Show ()
	{
		var shown = Object.scene.Where(g => g && g.activeSelf).ToList();
		System.Console.WriteLine("level " + level + ": " + string.Join(" ", shown.Select(g => g.name)));
		foreach (Text t in shown.Select(g => g.GetComponent<Text>()).Where(t => t != null))
			System.Console.WriteLine("  " + t.name + ": " + t.text);
		foreach (AudioSource a in shown.Select(g => g.GetComponent<AudioSource>()).Where(a => a != null && a.isPlaying)) {
			System.Console.WriteLine("  played: " + a.clip.name);
			a.isPlaying = false;
		}
		if (Application.openedURL != null)
			System.Console.WriteLine("  opened: " + Application.openedURL);
		Application.openedURL = null;
		GameManager gm = (GameManager)Object.FindObjectOfType(typeof(GameManager));
		if (gm)
			System.Console.WriteLine("  score: " + gm.score);
	}
}
