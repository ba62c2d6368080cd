// Stand-in for the Unity engine (not Unity's code): the math, time, input, cursor, GUI and component
// types that the scripts call. The host sets Input and reads Cursor, Application and the log.
using System;
using System.Collections.Generic;
using Numerics = System.Numerics;

namespace UnityEngine {
	public enum Space { World, Self }
	/// <summary>
	/// Only these two keys exist in this stub.
	/// </summary>
	public enum KeyCode { Escape, Space }
	public enum CursorLockMode { None, Confined }
	public enum CursorMode { ForceSoftware }

	public struct Vector2 {
		public float x, y;

		public Vector2 (float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static Vector2 zero {
			get { return new Vector2(0, 0); }
		}

		public static implicit operator Vector2 (Vector3 v) {
			return new Vector2(v.x, v.y);
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero {
			get { return new Vector3(0, 0, 0); }
		}

		public float magnitude {
			get { return (float)Math.Sqrt(x * x + y * y + z * z); }
		}

		public static Vector3 operator + (Vector3 a, Vector3 b) {
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator - (Vector3 a, Vector3 b) {
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator * (Vector3 a, float d) {
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}

		public static float Distance (Vector3 a, Vector3 b) {
			return (a - b).magnitude;
		}

		public static Vector3 MoveTowards (Vector3 current, Vector3 target, float maxDistanceDelta) {
			float distance = Distance(current, target);
			return distance <= maxDistanceDelta ? target : current + (target - current) * (maxDistanceDelta / distance);
		}

		public override string ToString () {
			return string.Format("({0:0.00}, {1:0.00}, {2:0.00})", x, y, z);
		}
	}

	public struct Quaternion {
		Numerics.Quaternion q;

		public static Quaternion identity {
			get { return new Quaternion { q = Numerics.Quaternion.Identity }; }
		}

		// Unity's order: z first, then x, then y; the same as yaw, pitch and roll here.
		public static Quaternion Euler (float x, float y, float z) {
			const float rad = (float)(Math.PI / 180);
			return new Quaternion { q = Numerics.Quaternion.CreateFromYawPitchRoll(y * rad, x * rad, z * rad) };
		}

		public static Quaternion operator * (Quaternion a, Quaternion b) {
			return new Quaternion { q = a.q * b.q };
		}

		// Each angle in 0..360.
		public Vector3 eulerAngles {
			get {
				double x = q.X, y = q.Y, z = q.Z, w = q.W;
				double sinRollCosPitch = 2 * (x * y + w * z), cosRollCosPitch = 1 - 2 * (x * x + z * z);
				double pitch = Math.Atan2(2 * (w * x - y * z), Math.Sqrt(sinRollCosPitch * sinRollCosPitch + cosRollCosPitch * cosRollCosPitch));
				double yaw = Math.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y));
				double roll = Math.Atan2(sinRollCosPitch, cosRollCosPitch);
				return new Vector3(Degrees(pitch), Degrees(yaw), Degrees(roll));
			}
		}

		static float Degrees (double radians) {
			double d = radians * 180 / Math.PI % 360;
			return (float)(d < 0 ? d + 360 : d);
		}
	}

	public struct Rect {
		public float x, y, width, height;

		public Rect (float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public static class Mathf {
		public static float Abs (float f) {
			return Math.Abs(f);
		}

		public static float Clamp (float value, float min, float max) {
			return Math.Clamp(value, min, max);
		}

		// 2-D gradient noise: a hashed unit gradient at each lattice point, blended with a quintic fade.
		public static float PerlinNoise (float x, float y) {
			int x0 = (int)Math.Floor(x), y0 = (int)Math.Floor(y);
			float fx = x - x0, fy = y - y0;
			float u = Fade(fx), v = Fade(fy);
			float bottom = Lerp(Gradient(x0, y0, fx, fy), Gradient(x0 + 1, y0, fx - 1, fy), u);
			float top = Lerp(Gradient(x0, y0 + 1, fx, fy - 1), Gradient(x0 + 1, y0 + 1, fx - 1, fy - 1), u);
			return Clamp(Lerp(bottom, top, v) * 0.5f + 0.5f, 0f, 1f);
		}

		static float Fade (float t) {
			return t * t * t * (t * (t * 6 - 15) + 10);
		}

		static float Lerp (float a, float b, float t) {
			return a + (b - a) * t;
		}

		static float Gradient (int ix, int iy, float dx, float dy) {
			uint h = (uint)ix * 374761393u + (uint)iy * 668265263u;
			h = (h ^ (h >> 13)) * 1274126177u;
			double angle = (h ^ (h >> 16)) * (2 * Math.PI / 4294967296.0);
			return (float)(Math.Cos(angle) * dx + Math.Sin(angle) * dy);
		}
	}

	public static class Random {
		/// <summary>
		/// NextDouble never returns 1, while Unity's Random.value can.
		/// </summary>
		static System.Random generator = new System.Random();

		public static float value {
			get { return (float)generator.NextDouble(); }
		}
	}

	public static class Time {
		public static float deltaTime, time, timeScale = 1f;
	}

	public static class Screen {
		public static int width = 960, height = 600;
	}

	// The host sets the pointer, the left button, the wheel and the keys; down, up, wheel and keys last one frame.
	public static class Input {
		public static Vector3 mousePosition;
		public static bool held, down, up;
		public static float wheel;
		public static HashSet<KeyCode> keys = new HashSet<KeyCode>();

		/// <summary>
		/// Only the left button exists; other buttons always read false, unlike Unity.
		/// </summary>
		public static bool GetMouseButton (int button) {
			return button == 0 && held;
		}

		public static bool GetMouseButtonDown (int button) {
			return button == 0 && down;
		}

		public static bool GetMouseButtonUp (int button) {
			return button == 0 && up;
		}

		/// <summary>
		/// Every other axis reads 0, while Unity reads the axes set in its input manager.
		/// </summary>
		public static float GetAxis (string axisName) {
			return axisName == "Mouse ScrollWheel" ? wheel : 0f;
		}

		public static bool GetKeyDown (KeyCode key) {
			return keys.Contains(key);
		}

		/// <summary>
		/// Only "Jump" is mapped, to Space; other buttons read false.
		/// </summary>
		public static bool GetButtonDown (string buttonName) {
			return buttonName == "Jump" && keys.Contains(KeyCode.Space);
		}

		internal static void EndFrame () {
			down = false;
			up = false;
			wheel = 0f;
			keys.Clear();
		}
	}

	public static class Cursor {
		public static CursorLockMode lockState;
		public static Texture2D texture;

		/// <summary>
		/// The hotspot and cursor mode are ignored.
		/// </summary>
		public static void SetCursor (Texture2D texture, Vector2 hotspot, CursorMode cursorMode) {
			Cursor.texture = texture;
		}
	}

	public static class GUI {
		// Flips the value on the frame a left click goes down inside the rect; a GUI rect's y runs from the top.
		public static bool Toggle (Rect position, bool value, string text) {
			float x = Input.mousePosition.x, y = Screen.height - Input.mousePosition.y;
			bool inside = x >= position.x && x < position.x + position.width && y >= position.y && y < position.y + position.height;
			return Input.GetMouseButtonDown(0) && inside ? !value : value;
		}
	}

	public static class Application {
		public static string loadedLevelName;

		public static void LoadLevel (string name) {
			Engine.Load(name);
		}
	}

	public static class Debug {
		public static void LogError (object message) {
			Engine.log.Add("Error: " + message);
		}
	}

	public class WaitForSeconds {
		public float seconds;

		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}

	public class Texture2D : Object {
		/// <summary>
		/// The size is ignored; the texture holds no pixels.
		/// </summary>
		public Texture2D (int width, int height) {
		}
	}

	public class Camera : Behaviour {
		public float fieldOfView = 60f;
	}

	public class Collider : Component {
		public bool isTrigger;
	}

	public class Animator : Behaviour {
		Dictionary<string, int> integers = new Dictionary<string, int>();
		Dictionary<string, bool> bools = new Dictionary<string, bool>();

		public void SetInteger (string name, int value) {
			integers[name] = value;
		}

		public int GetInteger (string name) {
			return integers.GetValueOrDefault(name);
		}

		public void SetBool (string name, bool value) {
			bools[name] = value;
		}

		public bool GetBool (string name) {
			return bools.GetValueOrDefault(name);
		}
	}
}

namespace UnityEngine.UI {
	public class Text : Behaviour {
		public string text = "";
	}

	public class Image : Behaviour {
	}

	public class Mask : Behaviour {
	}
}
