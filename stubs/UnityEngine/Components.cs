// Plain stand-in for the Unity engine, not Unity's code: camera, physics, sprites, animation and sound, with only the members that the game calls.
namespace UnityEngine
{
	public class Camera : Component
	{
		public int pixelWidth;
		public int pixelHeight;
		public float orthographicSize = 5f;
		public static Camera main { get { return Engine.Active<Camera>().Find( item => item.tag == "MainCamera" ); } }

		public Vector3 ScreenToWorldPoint( Vector3 position )
		{
			float unit = 2f * orthographicSize / pixelHeight;
			return transform.position + new Vector3( ( position.x - pixelWidth / 2f ) * unit, ( position.y - pixelHeight / 2f ) * unit, position.z );
		}

		public Ray ScreenPointToRay( Vector3 position ) { return new Ray( ScreenToWorldPoint( new Vector3( position.x, position.y, 0f ) ), new Vector3( 0f, 0f, 1f ) ); }
	}

	public struct Ray
	{
		public Vector3 origin;
		public Vector3 direction;
		public Ray( Vector3 origin, Vector3 direction ) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit
	{
		public Transform transform;
	}

	public class Collider : Component
	{
	}

	public class BoxCollider : Collider
	{
		public Vector3 size;
	}

	public static class Physics
	{
		public static bool Raycast( Ray ray, out RaycastHit hitInfo, float maxDistance )
		{
			hitInfo = new RaycastHit();
			foreach ( BoxCollider item in Engine.Active<BoxCollider>() )
			{
				Vector3 at = item.transform.position;
				float distance = at.z - ray.origin.z;
				if ( distance >= 0f && distance <= maxDistance && Engine.Overlap( at.x, ray.origin.x, item.size.x ) && Engine.Overlap( at.y, ray.origin.y, item.size.y ) )
				{
					maxDistance = distance;
					hitInfo.transform = item.transform;
				}
			}
			return hitInfo.transform != null;
		}
	}

	public class SpriteRenderer : Component
	{
		public Vector2 size;

		public bool isVisible
		{
			get
			{
				Camera view = Camera.main;
				// Unity reports whether any camera rendered the sprite; this stub only checks
				// horizontal overlap with the main camera's view width.
				return gameObject.activeSelf && Engine.Overlap( transform.position.x, view.transform.position.x, size.x + 2f * view.orthographicSize * view.pixelWidth / view.pixelHeight );
			}
		}
	}

	public class Animator : Component
	{
		public string state { get; private set; }
		/// <summary>
		/// Only records the name; Unity also runs the animation.
		/// </summary>
		public void Play( string stateName ) { state = stateName; }
	}

	public class AudioClip : Object
	{
		public AudioClip( string name ) { this.name = name; }
	}

	public class AudioSource : Component
	{
		public AudioClip clip;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		/// <summary>
		/// Prints the clip's name instead of playing it, unlike Unity.
		/// </summary>
		public static void PlayClipAtPoint( AudioClip clip, Vector3 position ) { System.Console.WriteLine( "sound " + clip.name ); }
	}
}
