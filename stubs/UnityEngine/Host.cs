// Stand-in for the Unity engine's camera, input, GUI, time, sound, animation, text, storage, log and application (not the engine):
// nothing is drawn or heard; each keeps the state that the scripts set, for the host to read.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public static Camera main
		{
			get
			{
				foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
					if (go.GetComponent<Camera>() is Camera camera)
						return camera;
				return null;
			}
		}

		// 60 degrees high, the screen's aspect; the point counts pixels from the bottom left
		public Ray ScreenPointToRay(Vector3 position)
		{
			float h = (float)Math.Tan(Math.PI / 6);
			Vector3 d = new Vector3((position.x * 2 / Screen.width - 1) * h * Screen.width / Screen.height, (position.y * 2 / Screen.height - 1) * h, 1);
			return new Ray(transform.position, transform.rotation * d);
		}
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 800 by 600 here, while Unity reports the size of the current window.
		/// </summary>
		public const int width = 800, height = 600;
		public static bool showCursor = true;
	}

	public static class Input
	{
		public static Vector3 mousePosition;
		internal static bool down;

		public static bool GetMouseButtonDown(int button) => button == 0 && down;

		// host side: button 0 goes down at this screen point in the next frame
		public static void Press(float x, float y)
		{
			mousePosition = new Vector3(x, y, 0);
			down = true;
		}
	}

	public static class GUI
	{
		public static void Label(Rect position, Texture image)
		{
		}

		public static bool Button(Rect position, string text)
		{
			float x = Input.mousePosition.x, y = Screen.height - Input.mousePosition.y;
			// True in the frame the host presses inside the rectangle, while Unity's button
			// reports a click when the mouse is released over it.
			return Input.down && x >= position.x && x <= position.x + position.width && y >= position.y && y <= position.y + position.height;
		}
	}

	public static class Time
	{
		public static float deltaTime => Engine.delta;
		/// <summary>
		/// Simulated time summed from the steps, not Unity's wall-clock time since startup.
		/// </summary>
		public static float realtimeSinceStartup => (float)Engine.time;
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool isPlaying;

		public void Play()
		{
			isPlaying = true;
		}

		public void Stop()
		{
			isPlaying = false;
		}
	}

	public class AnimationState
	{
		public float length = 1;
	}

	public class Animation : Behaviour
	{
		public bool isPlaying;
		public string playing;
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public AnimationState this[string name]
		{
			get
			{
				if (!states.ContainsKey(name))
					states[name] = new AnimationState();
				return states[name];
			}
		}

		public void Play()
		{
			isPlaying = true;
		}

		public void Play(string animation)
		{
			playing = animation;
			isPlaying = true;
		}

		public void CrossFade(string animation, float fadeLength)
		{
			Play(animation);
		}

		public void Stop()
		{
			isPlaying = false;
		}
	}

	public class TextMesh : Component
	{
		public string text { get; set; }
	}

	public class MeshRenderer : Component
	{
	}

	public class Texture : Object
	{
		public int width, height;
	}

	public class Font : Object
	{
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values live only in memory and are cleared by Engine.Reset, while Unity writes them to
		/// disk so they last between runs.
		/// </summary>
		internal static Dictionary<string, int> values = new Dictionary<string, int>();

		public static bool HasKey(string key) => values.ContainsKey(key);
		public static int GetInt(string key) => values.GetValueOrDefault(key);

		public static void SetInt(string key, int value)
		{
			values[key] = value;
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void DrawLine(Vector3 start, Vector3 end, Color color)
		{
			Engine.lines.Add((start, end, color));
		}
	}

	// the web page around the player: there is none, so its calls are printed
	public static class Application
	{
		public static void Quit()
		{
			Engine.quit = true;
		}

		public static void LoadLevel(int index)
		{
			Engine.level = index;
		}

		public static void ExternalEval(string script)
		{
			Console.WriteLine(script);
		}

		public static void ExternalCall(string functionName, params object[] args)
		{
			Console.WriteLine(functionName + "(" + string.Join(", ", Array.ConvertAll(args, a => a is string ? "'" + a + "'" : a)) + ")");
		}
	}
}
