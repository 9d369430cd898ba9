// Stand-in for the Unity engine: animation, sound, sprites and circle colliders, with nothing drawn or heard.
namespace UnityEngine;

// Keeps the state and normalized time it was told to play, so that they can be shown.
public class Animator : Behaviour
{
	public string state;
	public float time;
	public void Play(string stateName) => Play(stateName, 0, 0);
	public void Play(string stateName, int layer, float normalizedTime)
	{
		state = stateName;
		time = normalizedTime;
	}
	public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) => new() { state = state };
}

public struct AnimatorStateInfo
{
	internal string state;
	public bool IsName(string name) => name == state;
}

// A straight line between two keys, flat beyond them.
public class AnimationCurve
{
	float startTime, startValue, endTime, endValue;
	public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd) =>
		new() { startTime = timeStart, startValue = valueStart, endTime = timeEnd, endValue = valueEnd };
	public float Evaluate(float time) => startValue + (endValue - startValue) * Math.Clamp((time - startTime) / (endTime - startTime), 0, 1);
}

public class AudioClip : Object { }

// Prints "sound: NAME" for each clip it plays.
public class AudioSource : Behaviour
{
	public AudioClip clip;
	public string playing;
	public void Play() => Sound(clip);
	public void PlayOneShot(AudioClip one) => Sound(one);
	public void Stop() => playing = null;
	void Sound(AudioClip sound)
	{
		playing = sound.name;
		Console.WriteLine("sound: " + sound.name);
	}
}

public class Sprite : Object { }

public class SpriteRenderer : Component
{
	public Color color = new(1, 1, 1, 1);
	public Sprite sprite;
}

public class Collider2D : Behaviour
{
	public float radius = .5f;
}
