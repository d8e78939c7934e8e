// Plain stand-in for the Unity engine, not Unity's code: the scene's objects and components, with only the members that the game calls.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }

		public static Object Instantiate( Object original, Vector3 position, Quaternion rotation )
		{
			GameObject source = (GameObject)original;
			GameObject clone = new GameObject( source.name + "(Clone)" );
			clone.tag = source.tag;
			foreach ( Component part in source.m_components.FindAll( part => !( part is Transform ) ) )
			{
				// Only a shallow copy of each component; unlike Unity, child objects are not
				// cloned, and no Awake runs at once.
				Component copy = (Component)part.MemberwiseClone();
				copy.gameObject = clone;
				clone.m_components.Add( copy );
			}
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			clone.SetActive( source.activeSelf );
			// Printed for each clone, which Unity does not do; the tests count these lines.
			System.Console.WriteLine( "instantiate " + source.name );
			return clone;
		}
	}

	public class GameObject : Object
	{
		internal static List<GameObject> s_scene = new List<GameObject>();
		internal List<Component> m_components = new List<Component>();
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; private set; }

		public GameObject( string name )
		{
			this.name = name;
			transform = AddComponent<Transform>();
			s_scene.Add( this );
		}

		public void SetActive( bool value ) { activeSelf = value; }
		public T GetComponent<T>() where T : Component { return m_components.Find( part => part is T ) as T; }

		public T AddComponent<T>() where T : Component, new()
		{
			T part = new T();
			part.gameObject = this;
			m_components.Add( part );
			return part;
		}

		public static GameObject[] FindGameObjectsWithTag( string tag ) { return s_scene.FindAll( item => item.activeSelf && item.tag == tag ).ToArray(); }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public override string name { get { return gameObject.name; } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
	}

	public class Transform : Component
	{
		Transform m_parent;
		Vector3 m_localPosition;
		public Quaternion rotation;

		public Vector3 position
		{
			// Local offset plus the parent's position only; Unity also applies the parent's
			// rotation and scale.
			get { return m_parent == null ? m_localPosition : m_parent.position + m_localPosition; }
			set { m_localPosition = m_parent == null ? value : value - m_parent.position; }
		}

		public Transform parent
		{
			get { return m_parent; }
			set
			{
				Vector3 world = position;
				m_parent = value;
				position = world;
			}
		}
	}

	public class MonoBehaviour : Component
	{
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public void Invoke( string methodName, float time ) { Engine.s_invokes.Add( ( this, methodName, Time.time + time ) ); }
		public void StartCoroutine( string methodName ) { Engine.Resume( (IEnumerator)Engine.Call( this, methodName ) ); }
	}
}
