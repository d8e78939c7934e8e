// Plain stand-in for the Unity engine, not Unity's code: the frame loop that Unity's player runs for the scene, called by the host.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		static HashSet<MonoBehaviour> s_awoken = new HashSet<MonoBehaviour>();
		static HashSet<MonoBehaviour> s_started = new HashSet<MonoBehaviour>();
		internal static List<( MonoBehaviour target, string methodName, float due )> s_invokes = new List<( MonoBehaviour, string, float )>();
		static List<( IEnumerator routine, float wake )> s_coroutines = new List<( IEnumerator, float )>();
		static HashSet<( Collider, Collider )> s_touching = new HashSet<( Collider, Collider )>();

		public static void Step()
		{
			// Here Awake waits for the next Step, before any Start; Unity calls Awake as soon as
			// an active object is created.
			foreach ( MonoBehaviour item in Active<MonoBehaviour>() )
				if ( s_awoken.Add( item ) )
					Call( item, "Awake" );
			foreach ( MonoBehaviour item in Active<MonoBehaviour>() )
				if ( s_started.Add( item ) )
					Call( item, "Start" );
			// Every frame here lasts exactly 1/targetFrameRate; Unity measures real elapsed time.
			Time.deltaTime = 1f / Application.targetFrameRate;
			Time.time += Time.deltaTime;
			foreach ( MonoBehaviour item in Active<MonoBehaviour>() )
				Call( item, "Update" );
			foreach ( var item in s_invokes.FindAll( item => Time.time >= item.due ) )
			{
				s_invokes.Remove( item );
				Call( item.target, item.methodName );
			}
			foreach ( var item in s_coroutines.FindAll( item => Time.time > item.wake ) )
			{
				s_coroutines.Remove( item );
				Resume( item.routine );
			}
			// Triggers go out after Update and only on entry; Unity runs physics callbacks before
			// Update and also sends stay and exit.
			SendTriggers();
			Input.Clear();
		}

		public static void Quit()
		{
			foreach ( MonoBehaviour item in Active<MonoBehaviour>() )
				Call( item, "OnApplicationQuit" );
		}

		public static void Reset()
		{
			GameObject.s_scene.Clear();
			s_awoken.Clear();
			s_started.Clear();
			s_invokes.Clear();
			s_coroutines.Clear();
			s_touching.Clear();
			Time.time = 0f;
			Input.Clear();
		}

		internal static List<T> Active<T>() { return GameObject.s_scene.Where( item => item.activeSelf ).SelectMany( item => item.m_components.OfType<T>() ).ToList(); }
		internal static bool Overlap( float a, float b, float sizes ) { return System.Math.Abs( a - b ) * 2f < sizes; }

		internal static object Call( MonoBehaviour target, string methodName, params object[] args )
		{
			MethodInfo method = target.GetType().GetMethod( methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic );
			return method == null ? null : method.Invoke( target, args );
		}

		internal static void Resume( IEnumerator routine )
		{
			if ( routine.MoveNext() )
				s_coroutines.Add( ( routine, Time.time + ( routine.Current is WaitForSeconds wait ? wait.m_seconds : 0f ) ) );
		}

		static void SendTriggers()
		{
			List<BoxCollider> colliders = Active<BoxCollider>();
			HashSet<( Collider, Collider )> touching = new HashSet<( Collider, Collider )>();
			for ( int i = 0; i < colliders.Count; i++ )
				for ( int j = i + 1; j < colliders.Count; j++ )
				{
					BoxCollider a = colliders[i], b = colliders[j];
					Vector3 at = a.transform.position - b.transform.position;
					if ( Overlap( at.x, 0f, a.size.x + b.size.x ) && Overlap( at.y, 0f, a.size.y + b.size.y ) && touching.Add( ( a, b ) ) && !s_touching.Contains( ( a, b ) ) )
					{
						Enter( a, b );
						Enter( b, a );
					}
				}
			s_touching = touching;
		}

		static void Enter( Collider self, Collider other )
		{
			foreach ( MonoBehaviour item in self.gameObject.m_components.OfType<MonoBehaviour>().ToList() )
				Call( item, "OnTriggerEnter", other );
		}
	}
}
