// Stand-in for the Unity engine: time, input, the immediate-mode GUI, sound, animation, cameras,
// saved preferences, scene loading and the log.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime;
		public static float time { get { return (float)Engine.time; } }
	}

	public enum KeyCode { Escape }

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key) { return Engine.key == key; }
		public static bool GetMouseButton(int button) { return Engine.mouse[button]; }
		public static bool GetMouseButtonDown(int button) { return Engine.mouse[button] && !Engine.mouseBefore[button]; }
		public static bool GetMouseButtonUp(int button) { return !Engine.mouse[button] && Engine.mouseBefore[button]; }
		/// <summary>
		/// Any axis but the scroll wheel reads 0 here; Unity gives the mouse and key axes their
		/// input and throws for a name it does not know.
		/// </summary>
		public static float GetAxis(string axisName) { return axisName == "Mouse ScrollWheel" ? Engine.scroll : 0; }
	}

	public static class Screen
	{
		public static int width = 1024, height = 768;
	}

	public class GUIStyle
	{
		public string name;
	}

	public class Texture : Object
	{
		public int width, height;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class AudioClip : Object
	{
	}

	// Records what is drawn, mapped to the screen by the matrix; a button answers the frame's click.
	public static class GUI
	{
		public static Matrix4x4 matrix = Matrix4x4.identity;

		static Engine.Drawn Draw(string kind, Rect r, string text, Texture texture, GUIStyle style)
		{
			Vector3 a = matrix.MultiplyPoint(new Vector3(r.x, r.y, 0)), b = matrix.MultiplyPoint(new Vector3(r.x + r.width, r.y + r.height, 0));
			Engine.Drawn d = new Engine.Drawn { kind = kind, rect = new Rect(a.x, a.y, b.x - a.x, b.y - a.y), text = text, texture = texture == null ? null : texture.name, style = style == null ? null : style.name };
			Engine.drawing.Add(d);
			return d;
		}

		public static void DrawTexture(Rect position, Texture image) { Draw("texture", position, null, image, null); }
		public static void Label(Rect position, string text, GUIStyle style) { Draw("label", position, text, null, style); }

		public static bool Button(Rect position, string text, GUIStyle style)
		{
			Engine.Drawn d = Draw("button", position, text, null, style);
			if (Engine.clickTaken || Engine.click == null || !d.rect.Contains(Engine.click.Value)) return false;
			Engine.clickTaken = true;
			return true;
		}
	}

	public class AudioSource : Component
	{
		public bool isPlaying;
		public AudioClip lastShot;
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip clip) { lastShot = clip; }
	}

	public class Animation : Component
	{
		public string playing;
		public void Play(string animation) { playing = animation; }
	}

	public class Camera : Component
	{
		public float fieldOfView = 60;

		public static Camera main
		{
			get
			{
				foreach (GameObject g in Engine.scene) if (g.activeInHierarchy && g.tag == "MainCamera" && g.GetComponent<Camera>() != null) return g.GetComponent<Camera>();
				return null;
			}
		}

		// Pixels from the bottom left, and the depth in front of the camera.
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 p = transform.rotation.inverse * (position - transform.position);
			float tan = (float)Math.Tan(fieldOfView * Math.PI / 360), aspect = (float)Screen.width / Screen.height;
			return new Vector3((p.x / (p.z * tan * aspect) + 1) / 2 * Screen.width, (p.y / (p.z * tan) + 1) / 2 * Screen.height, p.z);
		}
	}

	// Kept in memory for the run.
	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, int> values = new Dictionary<string, int>();
		public static int GetInt(string key) { int v; return values.TryGetValue(key, out v) ? v : 0; }
		public static void SetInt(string key, int value) { values[key] = value; }
	}

	public static class Application
	{
		public static readonly string[] scenes = { "Menu", "Levels", "Shop", "Mission" };
		public static int loadedLevel;
		public static void LoadLevel(string name) { Engine.pendingLevel = Array.IndexOf(scenes, name); }
		public static void LoadLevel(int index) { Engine.pendingLevel = index; }
		public static void OpenURL(string url) { Engine.Print("OpenURL " + url); }
	}

	public enum AndroidActivityIndicatorStyle { DontShow = -1, Large = 0 }

	public static class Handheld
	{
		static AndroidActivityIndicatorStyle style;
		public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle s) { style = s; Engine.Print("Activity indicator style " + s); }
		public static void StartActivityIndicator() { Engine.Print("Activity indicator started (" + style + ")"); }
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Print(message == null ? "Null" : message.ToString()); }
		/// <summary>
		/// Draws nothing here; Unity shows the line in the Scene view.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end) { }
	}
}
