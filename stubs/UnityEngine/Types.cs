// Stand-in for Unity's value types and small engine services (vectors, colours, time, random, input,
// camera, curves, animator, attributes, logging, Application). Unity can't run here; only what the game
// calls, done plainly.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y){
			this.x = x;
			this.y = y;
		}

		public static Vector2 up {
			get { return new Vector2(0, 1); }
		}

		public static Vector2 zero {
			get { return new Vector2(0, 0); }
		}

		public static Vector2 operator -(Vector2 v){
			return new Vector2(-v.x, -v.y);
		}

		public static implicit operator Vector3(Vector2 v){
			return new Vector3(v.x, v.y, 0);
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z){
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static implicit operator Vector2(Vector3 v){
			return new Vector2(v.x, v.y);
		}
	}

	public struct Color {
		public float r, g, b, a;

		public Color(float r, float g, float b, float a = 1){
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color white {
			get { return new Color(1, 1, 1); }
		}
	}

	public static class Time {
		public static float deltaTime {
			get { return UnityHost.FrameTime; }
		}

		public static float time { get; internal set; }
	}

	public static class Random {
		private static System.Random random = new System.Random();

		/// <summary>
		/// Max exclusive.
		/// </summary>
		public static int Range(int min, int max){
			return random.Next(min, max);
		}

		public static float Range(float min, float max){
			return min + (float)random.NextDouble() * (max - min);
		}
	}

	public static class Debug {
		public static void Log(object message){
			Console.WriteLine(message);
		}

		public static void LogError(object message){
			Console.WriteLine("ERROR: " + message);
		}
	}

	public enum NetworkReachability {
		NotReachable,
		ReachableViaCarrierDataNetwork,
		ReachableViaLocalAreaNetwork
	}

	public static class Application {
		public static bool isEditor {
			get { return false; }
		}

		/// <summary>
		/// Reachable unless the host or a test says otherwise.
		/// </summary>
		public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

		/// <summary>
		/// No browser here: the URL is printed.
		/// </summary>
		public static void OpenURL(string url){
			Console.WriteLine("OpenURL: " + url);
		}
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds(float seconds){
			this.seconds = seconds;
		}
	}

	public struct Keyframe {
		public float time, value;

		public Keyframe(float time, float value){
			this.time = time;
			this.value = value;
		}
	}

	/// <summary>
	/// Straight lines between keyframes, flat past the ends.
	/// </summary>
	public class AnimationCurve {
		private Keyframe[] keys;

		public AnimationCurve(params Keyframe[] keys){
			this.keys = keys.OrderBy(k => k.time).ToArray();
		}

		public float Evaluate(float t){
			if (t <= keys[0].time) {
				return keys[0].value;
			}
			for (int i = 1; i < keys.Length; i++) {
				if (t <= keys[i].time) {
					Keyframe a = keys[i - 1], b = keys[i];
					return a.value + (b.value - a.value) * (t - a.time) / (b.time - a.time);
				}
			}
			return keys[keys.Length - 1].value;
		}
	}

	/// <summary>
	/// Keeps the triggers set and not yet reset.
	/// </summary>
	public class Animator : Behaviour {
		internal HashSet<string> triggers = new HashSet<string>();

		public void SetTrigger(string name){
			triggers.Add(name);
		}

		public void ResetTrigger(string name){
			triggers.Remove(name);
		}
	}

	public class Camera : Behaviour {
		public static Camera main {
			get { return Object.FindObjectOfType<Camera>(); }
		}

		/// <summary>
		/// Screen and world coordinates are the same here.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 position){
			return position;
		}
	}

	public enum TouchPhase {
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled
	}

	public struct Touch {
		public Vector2 position;
		public TouchPhase phase;
	}

	/// <summary>
	/// The touch the host set for this frame.
	/// </summary>
	public static class Input {
		public static int touchCount {
			get { return UnityHost.currentTouch.HasValue ? 1 : 0; }
		}

		public static Touch GetTouch(int index){
			return UnityHost.currentTouch.Value;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute {
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute {
		public RequireComponent(Type type){
		}
	}
}
