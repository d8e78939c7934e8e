// Plain stand-in for the Unity engine, not Unity's code: values, input, time and the player's settings, with only the members that the game calls.
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2( float x, float y ) { this.x = x; this.y = y; }
		public static implicit operator Vector3( Vector2 value ) { return new Vector3( value.x, value.y, 0f ); }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3( float x, float y, float z ) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator +( Vector3 a, Vector3 b ) { return new Vector3( a.x + b.x, a.y + b.y, a.z + b.z ); }
		public static Vector3 operator -( Vector3 a, Vector3 b ) { return a + b * -1f; }
		public static Vector3 operator *( Vector3 a, float d ) { return new Vector3( a.x * d, a.y * d, a.z * d ); }
		public static Vector3 Lerp( Vector3 a, Vector3 b, float t ) { return a + ( b - a ) * System.Math.Clamp( t, 0f, 1f ); }
	}

	public struct Quaternion
	{
	}

	public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer, WP8Player }
	public enum KeyCode { Escape, F10 }
	public enum TouchPhase { Began, Ended, Canceled }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}

	public static class Input
	{
		/// <summary>
		/// Writable here, set by the host and emptied by Engine.Step; Unity's Input is read-only
		/// and fed by devices.
		/// </summary>
		public static List<KeyCode> keysDown = new List<KeyCode>();
		public static bool mouseDown, mouseUp;
		public static Vector3 mousePosition;
		public static List<Touch> touches = new List<Touch>();
		public static int touchCount { get { return touches.Count; } }
		public static bool GetKeyDown( KeyCode key ) { return keysDown.Contains( key ); }
		/// <summary>
		/// The button number is ignored, unlike Unity, which reports each button apart.
		/// </summary>
		public static bool GetMouseButtonDown( int button ) { return mouseDown; }
		public static bool GetMouseButtonUp( int button ) { return mouseUp; }
		public static Touch GetTouch( int index ) { return touches[index]; }

		internal static void Clear()
		{
			keysDown.Clear();
			touches.Clear();
			mouseDown = mouseUp = false;
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
	}

	public static class Random
	{
		static System.Random s_random = new System.Random();
		public static int Range( int min, int max ) { return s_random.Next( min, max ); }
		public static float Range( float min, float max ) { return min + ( max - min ) * s_random.Next( int.MaxValue ) / ( int.MaxValue - 1f ); }
	}

	public static class Debug
	{
		public static void Log( object message ) { System.Console.WriteLine( message ); }
	}

	public class WaitForSeconds
	{
		public float m_seconds;
		public WaitForSeconds( float seconds ) { m_seconds = seconds; }
	}

	public static class Application
	{
		public static int targetFrameRate = -1;
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		/// <summary>
		/// A writable field here, which the tests repoint; Unity's is read-only.
		/// </summary>
		public static string persistentDataPath = System.IO.Path.Combine( System.Environment.GetFolderPath( System.Environment.SpecialFolder.LocalApplicationData ), "TwoTrackRunner" );
	}
}
