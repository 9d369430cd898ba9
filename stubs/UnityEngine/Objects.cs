// Stand-in for the Unity engine: objects, components, the scene and the frame loop that calls the scripts' messages.
using System.Reflection;

namespace UnityEngine;

public class Object
{
	public virtual string name { get; set; }
	public override string ToString() => name;

	public static GameObject Instantiate(GameObject original, Transform parent) => Engine.Enable(original.Clone(parent, "(Clone)"));

	public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
	{
		var copy = original.Clone(null, "(Clone)");
		copy.transform.position = position;
		copy.transform.rotation = rotation;
		return Engine.Enable(copy);
	}

	/// <summary>
	/// Destroy sends no OnDisable or OnDestroy in this stub, unlike Unity.
	/// </summary>
	public static void Destroy(GameObject obj) => Engine.doomed.Add(obj);
	public static void DontDestroyOnLoad(GameObject obj) => obj.keep = true;
}

public class Component : Object
{
	internal bool awoken, started;
	public GameObject gameObject { get; internal set; }
	public Transform transform => gameObject.transform;
	public string tag => gameObject.tag;
	public override string name { get => gameObject.name; set => gameObject.name = value; }
	public T GetComponent<T>() => gameObject.GetComponent<T>();
	internal Component Copy(GameObject owner)
	{
		var copy = (Component)MemberwiseClone();
		copy.gameObject = owner;
		copy.awoken = copy.started = false;
		return copy;
	}

	// Calls a script's message by name, with the argument only where the method takes one.
	internal void Call(string message, object argument = null)
	{
		var method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		method?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length > 0 ? new[] { argument } : null, null);
	}
}

public class Behaviour : Component { }

public class MonoBehaviour : Behaviour
{
	public static void print(object message) => Console.WriteLine(message);
}

public class Transform : Component
{
	internal Transform parent;
	internal List<Transform> children = new();
	public Vector3 localPosition;
	public Vector3 localScale = new Vector3(1, 1, 1);
	public Quaternion rotation;

	public Vector3 position
	{
		// In this stub, world position is the parent's position plus the local one, with parent
		// rotation and scale ignored; Unity applies both.
		get => parent == null ? localPosition : parent.position + localPosition;
		set => localPosition = parent == null ? value : value - parent.position;
	}

	public Vector3 lossyScale => parent == null ? localScale : new Vector3(parent.lossyScale.x * localScale.x, parent.lossyScale.y * localScale.y, parent.lossyScale.z * localScale.z);

	public void SetParent(Transform newParent)
	{
		(parent?.children ?? Engine.roots).Remove(this);
		parent = newParent;
		(parent?.children ?? Engine.roots).Add(this);
	}
}

public class RectTransform : Transform { }

public class GameObject : Object
{
	public string tag = "Untagged";
	public bool activeSelf { get; private set; } = true;
	internal bool keep;
	readonly List<Component> components = new();
	public Transform transform { get; private set; }

	public GameObject(string name)
	{
		this.name = name;
		components.Add(transform = new Transform { gameObject = this });
		Engine.roots.Add(transform);
	}

	public bool activeInHierarchy => activeSelf && (transform.parent?.gameObject.activeInHierarchy ?? Engine.roots.Contains(transform));

	public static GameObject Find(string name) => Engine.Live().FirstOrDefault(g => g.name == name);
	public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Live().Where(g => g.tag == tag).ToArray();
	public T[] GetComponents<T>() => components.OfType<T>().ToArray();
	public T GetComponent<T>() => GetComponents<T>().FirstOrDefault();
	public T[] GetComponentsInChildren<T>() => Engine.Tree(transform).Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<T>()).ToArray();

	/// <summary>
	/// Deactivating sends no OnDisable in this stub, unlike Unity.
	/// </summary>
	public void SetActive(bool value)
	{
		if (activeSelf == value) return;
		activeSelf = value;
		if (activeInHierarchy) Engine.Enable(this);
	}

	// A transform type added to a new root object takes the place of its plain Transform.
	public T AddComponent<T>() where T : Component, new()
	{
		var component = new T { gameObject = this };
		// AddComponent sends no Awake or OnEnable in this stub, unlike Unity, which calls them at
		// once on an active object. Here they come with the next frame.
		if (component is Transform t) components[0] = Engine.roots[Engine.roots.IndexOf(transform)] = transform = t;
		else components.Add(component);
		return component;
	}

	internal GameObject Clone(Transform parent, string suffix = "")
	{
		var copy = new GameObject(name + suffix) { tag = tag, activeSelf = activeSelf };
		copy.transform.SetParent(parent);
		copy.transform.localPosition = transform.localPosition;
		copy.transform.localScale = transform.localScale;
		copy.transform.rotation = transform.rotation;
		// Components are copied field by field, so references into the original hierarchy still
		// point there. Unity's Instantiate redirects them to the copies.
		copy.components.AddRange(components.Skip(1).Select(c => c.Copy(copy)));
		foreach (var child in transform.children.ToList()) child.gameObject.Clone(copy.transform);
		return copy;
	}
}

// The engine player's loop, driven by the host: scenes it registers, frames, and a restart of the program.
public static class Engine
{
	public static Dictionary<string, Action> scenes = new();
	internal static List<Transform> roots = new();
	internal static List<GameObject> doomed = new();
	internal static string scene, next;
	static HashSet<(Collider2D, Collider2D)> touching = new();
	static Collider2D hover, pressed;

	public static IEnumerable<GameObject> Objects => roots.ToList().SelectMany(Tree);
	internal static IEnumerable<GameObject> Tree(Transform t) => t.children.ToList().SelectMany(Tree).Prepend(t.gameObject);
	internal static List<GameObject> Live() => Objects.Where(g => g.activeInHierarchy).ToList();
	static List<MonoBehaviour> Scripts() => Live().SelectMany(g => g.GetComponents<MonoBehaviour>()).ToList();
	static void Send(GameObject g, string message, object argument = null)
	{
		foreach (var script in g.GetComponents<MonoBehaviour>()) script.Call(message, argument);
	}

	// Drops every object, reads the saved prefs again and loads the first scene, as a new start of the program does.
	public static void Restart(string first)
	{
		roots.Clear();
		doomed.Clear();
		touching.Clear();
		hover = pressed = null;
		Time.timeScale = 1;
		Application.quitRequested = false;
		PlayerPrefs.Reload();
		Load(first);
	}

	static void Load(string name)
	{
		roots.RemoveAll(t => !t.gameObject.keep);
		scene = name;
		next = null;
		Console.WriteLine("scene: " + name);
		scenes[name]();
	}

	internal static GameObject Enable(GameObject obj)
	{
		foreach (var script in Tree(obj.transform).Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<MonoBehaviour>()).ToList()) Wake(script);
		return obj;
	}

	static void Wake(MonoBehaviour script)
	{
		if (!script.awoken)
		{
			script.awoken = true;
			script.Call("Awake");
		}
		script.Call("OnEnable");
	}

	public static void Frame()
	{
		Input.Begin();
		Time.deltaTime = Time.fixedDeltaTime * Time.timeScale;
		foreach (var script in Scripts().Where(s => !s.awoken)) Wake(script);
		for (List<MonoBehaviour> waiting; (waiting = Scripts().Where(s => !s.started).ToList()).Count > 0;)
			foreach (var script in waiting.Where(s => s.gameObject.activeInHierarchy))
			{
				script.started = true;
				script.Call("Start");
			}
		if (Time.timeScale > 0)
		{
			// FixedUpdate runs once per frame here, and colliders get no OnTriggerEnter2D. Unity
			// runs FixedUpdate by elapsed time and sends an enter message first.
			Each("FixedUpdate");
			Triggers();
		}
		Mouse();
		Each("Update");
		foreach (var t in doomed.Select(g => g.transform))
		{
			(t.parent?.children ?? roots).Remove(t);
			t.parent = null;
		}
		doomed.Clear();
		if (next != null) Load(next);
	}

	static void Each(string message)
	{
		foreach (var script in Scripts().Where(s => s.started))
			if (script.gameObject.activeInHierarchy) script.Call(message);
	}

	static List<Collider2D> Colliders() => Live().SelectMany(g => g.GetComponents<Collider2D>()).ToList();

	static bool Near(Vector3 a, Vector3 b, float distance) => (a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) < distance * distance;

	// Circles that overlap get OnTriggerStay2D each frame, and OnTriggerExit2D once when they part.
	static void Triggers()
	{
		var now = new HashSet<(Collider2D, Collider2D)>();
		var all = Colliders();
		foreach (var a in all)
			foreach (var b in all)
				if (a.gameObject != b.gameObject && Near(a.transform.position, b.transform.position, a.radius + b.radius))
				{
					now.Add((a, b));
					Send(a.gameObject, "OnTriggerStay2D", b);
				}
		foreach (var (a, b) in touching.Except(now))
			if (a.gameObject.activeInHierarchy) Send(a.gameObject, "OnTriggerExit2D", b);
		touching = now;
	}

	// The pointer goes to the nearest collider under it whose scripts take mouse messages.
	static void Mouse()
	{
		var point = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		var over = Colliders()
			.Where(c => Near(c.transform.position, point, c.radius) && c.gameObject.GetComponents<MonoBehaviour>().Any(s => s.GetType().GetMethods(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Any(m => m.Name.StartsWith("OnMouse"))))
			.OrderBy(c => Math.Abs(c.transform.position.x - point.x) + Math.Abs(c.transform.position.y - point.y)).FirstOrDefault();
		if (over != hover)
		{
			if (hover != null && hover.gameObject.activeInHierarchy) Send(hover.gameObject, "OnMouseExit");
			if (over != null) Send(over.gameObject, "OnMouseEnter");
			hover = over;
		}
		if (Input.pressed && over != null) Send((pressed = over).gameObject, "OnMouseDown");
		if (Input.released && pressed != null)
		{
			Send(pressed.gameObject, "OnMouseUp");
			pressed = null;
		}
	}
}
