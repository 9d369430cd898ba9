// Stand-in for the Unity engine: the UI components and scene loading that the scripts use.
namespace UnityEngine.UI
{
	public class Button : Behaviour
	{
		public bool interactable = true;
		public ButtonClickedEvent onClick = new();

		public class ButtonClickedEvent
		{
			Action listeners;
			public void AddListener(Action listener) => listeners += listener;
			public void Invoke() => listeners?.Invoke();
		}
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
		public Color color = new(1, 1, 1, 1);
	}

	public class Text : Behaviour
	{
		public string text;
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;
	}

	// A load takes effect at the end of the frame.
	public static class SceneManager
	{
		public static void LoadScene(string name) => Engine.next = name;
		public static Scene GetActiveScene() => new() { name = Engine.scene };
	}
}
