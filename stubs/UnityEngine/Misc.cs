// Stands in for the Unity engine's value types, camera, audio, animation, assets and attributes.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero => new Vector2(0, 0);
		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
		public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1})", x, y);
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 one => new Vector3(1, 1, 1);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
	}

	/// <summary>
	/// identity here is the field-less default value, whereas Unity's Quaternion.identity is the
	/// rotation (0, 0, 0, 1).
	/// </summary>
	public struct Quaternion { public static Quaternion identity => default; }

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white => new Color(1, 1, 1);
		public static Color black => new Color(0, 0, 0);
		public static Color clear => new Color(0, 0, 0, 0);
	}

	public struct Rect { public float x, y, width, height; }

	public static class Mathf
	{
		public static float Clamp(float v, float min, float max) => Math.Clamp(v, min, max);
		public static int RoundToInt(float f) => (int)Math.Round(f);
	}

	public struct Ray { public Vector3 origin, direction; public Vector3 GetPoint(float distance) => origin + direction * distance; }

	public class Camera : Behaviour
	{
		public int cullingMask = -1;
		public static Camera main
		{
			get { foreach (var c in FindObjectsOfType<Camera>()) if (c.on && c.tag == "MainCamera") return c; return null; }
		}
		/// <summary>
		/// Unity projects the point through the camera; this stub instead starts the ray at the
		/// camera position offset by the point's distance from the screen centre and always aims it
		/// along +z.
		/// </summary>
		public Ray ScreenPointToRay(Vector3 p) =>
			new Ray { origin = transform.position + new Vector3(p.x - Screen.width / 2f, p.y - Screen.height / 2f), direction = new Vector3(0, 0, 1) };
	}

	public static class LayerMask
	{
		static readonly Dictionary<string, int> layers = new() { ["Default"] = 0, ["UI"] = 5, ["TouchEffect"] = 8 };
		public static int NameToLayer(string name) => layers.TryGetValue(name, out var l) ? l : -1;
	}

	public class AudioClip : Object { }
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = clip; }
		public void Stop() { isPlaying = false; }
		/// <summary>
		/// PlayOneShot does nothing here, unlike Unity, which plays the clip.
		/// </summary>
		public void PlayOneShot(AudioClip clip, float volumeScale = 1) { }
	}

	public class Animator : Behaviour
	{
		public string CurrentState { get; private set; }
		public void Play(string stateName) => CurrentState = stateName;
	}

	public class Sprite : Object { public Sprite(string name = "") { this.name = name; } }
	public class Texture2D : Object { }
	public class TextAsset : Object { public string text { get; } public TextAsset(string text = "") { this.text = text; } }
	public class ScriptableObject : Object { }

	public enum SystemLanguage { Arabic = 1, English = 10, Italian = 21, Russian = 30, Unknown = 42 }

	public class SerializeField : Attribute { }
	public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
	public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
	public class SpaceAttribute : Attribute { public SpaceAttribute(float height = 8) { } }
	public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
	public class CreateAssetMenuAttribute : Attribute { public string fileName, menuName; public int order; }
}
