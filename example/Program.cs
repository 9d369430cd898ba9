/*
 * Runs the game from text commands: Game.Start registers the scenes and loads the splash scene,
 * then each line from standard input is one command until input ends or a quit is requested.
 * Commands play frames, queue keys and mouse buttons, move the pointer, click a named button or
 * print an object's state with its components' public fields.
 */
using UnityEngine;
using UnityEngine.UI;

Game.Start();
for (string line; !Application.quitRequested && (line = Console.ReadLine()) != null;) Game.Run(line);

// The engine player's part: registers the scenes, loads the first one and plays frames from typed commands.
public static class Game
{
	public static void Start()
	{
		Scenes.Register();
		Engine.Restart("splash");
	}

	public static void Run(string line)
	{
		var word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		switch (word.FirstOrDefault())
		{
			case "frames":
				for (int n = int.Parse(word[1]); n > 0 && !Application.quitRequested; n--) Engine.Frame();
				break;
			case "key":
				Input.Press(Enum.Parse<KeyCode>(word[1]));
				break;
			case "click":
				var button = GameObject.Find(word[1])?.GetComponent<Button>();
				// A missing object, a missing Button or a non-interactable one makes the click do
				// nothing, with no message.
				if (button != null && button.interactable) button.onClick.Invoke();
				break;
			case "mouse":
				Input.mousePosition = new Vector3(float.Parse(word[1]), float.Parse(word[2]));
				break;
			case "down":
			case "up":
				Input.Button(word[0] == "down");
				break;
			case "show":
				Show(word[1]);
				break;
			case null:
				break;
			default:
				Console.WriteLine("unknown command: " + line);
				break;
		}
	}

	static void Show(string name)
	{
		// Active objects sort first because false orders before true, so an inactive namesake is
		// shown only when no active one exists.
		var obj = Engine.Objects.Where(g => g.name == name).OrderBy(g => !g.activeInHierarchy).FirstOrDefault();
		if (obj == null)
		{
			Console.WriteLine("no object " + name);
			return;
		}
		Console.WriteLine($"{name}: {(obj.activeInHierarchy ? "active" : "inactive")} at {obj.transform.position}");
		foreach (var component in obj.GetComponents<Component>())
			Console.WriteLine($"  {component.GetType().Name}: " + string.Join(", ", component.GetType().GetFields().Select(f => f.Name + "=" + Format(f.GetValue(component)))));
	}

	static string Format(object value) => value is Array list ? "[" + string.Join(", ", list.Cast<object>().Select(Format)) + "]" : value?.ToString() ?? "null";
}
