// Stand-in for the Unity engine: values, time, input, the camera, saved prefs and the application.
namespace UnityEngine;

public struct Vector3
{
	public float x, y, z;
	public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
	public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
	public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
	public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
}

public struct Vector2
{
	public float x, y;
	public Vector2(float x, float y) { this.x = x; this.y = y; }
	public static implicit operator Vector3(Vector2 v) => new(v.x, v.y);
	public static implicit operator Vector2(Vector3 v) => new(v.x, v.y);
	public override string ToString() => $"({x:0.##}, {y:0.##})";

	public static Vector2 MoveTowards(Vector2 current, Vector2 target, float maxDistance)
	{
		float dx = target.x - current.x, dy = target.y - current.y, length = (float)Math.Sqrt(dx * dx + dy * dy);
		return length <= maxDistance ? target : new(current.x + dx / length * maxDistance, current.y + dy / length * maxDistance);
	}
}

public struct Quaternion { }

public struct Color
{
	public float r, g, b, a;
	public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	public override string ToString() => $"RGBA({r:0.##}, {g:0.##}, {b:0.##}, {a:0.##})";
}

public static class Mathf
{
	public const float Deg2Rad = (float)Math.PI / 180;
	public static float Sin(float f) => (float)Math.Sin(f);
}

public static class Random
{
	static readonly System.Random generator = new();
	public static int Range(int min, int max) => generator.Next(min, max);
	public static float Range(float min, float max) => min + (float)generator.NextDouble() * (max - min);
}

// A frame lasts 0.02 s of game time, scaled by timeScale.
public static class Time
{
	public static float timeScale = 1;
	public static float deltaTime { get; internal set; }
	public const float fixedDeltaTime = 0.02f;
}

public enum KeyCode { Delete, R, P, O, Escape }

// Keys and the left button pressed by the host count in the next frame.
public static class Input
{
	public static Vector3 mousePosition;
	static HashSet<KeyCode> next = new(), now = new();
	static bool down, up;
	internal static bool pressed, released;

	public static void Press(KeyCode key) => next.Add(key);
	public static void Button(bool press)
	{
		if (press) down = true;
		else up = true;
	}

	internal static void Begin()
	{
		(now, next) = (next, new());
		(pressed, released, down, up) = (down, up, false, false);
	}

	public static bool GetKeyDown(KeyCode key) => now.Contains(key);
	/// <summary>
	/// In this stub GetKeyUp is true in the frame a key is pressed, the same as GetKeyDown; in
	/// Unity it is true in the frame the key is released.
	/// </summary>
	public static bool GetKeyUp(KeyCode key) => now.Contains(key);
	/// <summary>
	/// The button argument is ignored here, so any index reports the left button's release, unlike
	/// Unity.
	/// </summary>
	public static bool GetMouseButtonUp(int button) => released;
}

// An orthographic camera at (0, 0, -10), 10 units high, over a 1280 x 720 screen.
public class Camera
{
	public static Camera main = new();
	const float Height = 5, Width = Height * 1280 / 720;

	public Vector3 ViewportToWorldPoint(Vector3 v) => new((v.x - .5f) * 2 * Width, (v.y - .5f) * 2 * Height, v.z - 10);
	public Vector3 WorldToViewportPoint(Vector3 p) => new(p.x / (2 * Width) + .5f, p.y / (2 * Height) + .5f, p.z + 10);
	public Vector3 ScreenToWorldPoint(Vector3 s) => ViewportToWorldPoint(new(s.x / 1280, s.y / 720, s.z));
}

// Keys live in a text file, one "key=value" a line, named by PLAYERPREFS or else playerprefs.txt.
public static class PlayerPrefs
{
	static Dictionary<string, int> keys;
	static string Path => Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "playerprefs.txt";
	static Dictionary<string, int> Keys => keys ??= File.Exists(Path)
		? File.ReadLines(Path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
		: new();

	internal static void Reload() => keys = null;
	public static int GetInt(string key, int defaultValue) => Keys.TryGetValue(key, out var value) ? value : defaultValue;
	public static void SetInt(string key, int value)
	{
		Keys[key] = value;
		Save();
	}
	public static void DeleteAll()
	{
		Keys.Clear();
		Save();
	}
	static void Save() => File.WriteAllLines(Path, Keys.Select(k => k.Key + "=" + k.Value));
}

public static class Application
{
	public static bool quitRequested;
	public static string loadedLevelName => Engine.scene;
	public static void Quit()
	{
		// Quit only sets a flag and prints in this stub; Unity ends the player.
		quitRequested = true;
		Console.WriteLine("Application.Quit");
	}
}
