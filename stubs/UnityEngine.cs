// Stand-in for the Unity engine (namespace UnityEngine): only the members that the garage's scripts, the example and
// the tests call. Objects wake when they become active in the hierarchy, the host runs frames through Engine, and
// what the engine would show or play is printed, one line each.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		/// <summary>
		/// Only a null reference tests false here, while in Unity a destroyed object also tests
		/// false.
		/// </summary>
		public static implicit operator bool( Object exists )
		{
			return !ReferenceEquals( exists, null );
		}

		public static Object[] FindObjectsOfType( Type type )
		{
			Component[] found = Engine.ActiveComponents( ).Where( type.IsInstanceOfType ).ToArray( );
			Object[] array = ( Object[] )Array.CreateInstance( type, found.Length );
			Array.Copy( found, array, found.Length );
			return array;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public T GetComponent<T>( )
		{
			return gameObject.GetComponent<T>( );
		}
	}

	public class Behaviour : Component
	{
	}

	public class MonoBehaviour : Behaviour
	{
		bool awake;
		bool started;

		internal void Wake( )
		{
			if( !awake )
			{
				awake = true;
				Call( "Awake" );
			}
			Call( "OnEnable" );
		}

		internal void Tick( )
		{
			if( !started )
			{
				started = true;
				Call( "Start" );
			}
			Call( "Update" );
		}

		void Call( string method )
		{
			GetType( ).GetMethod( method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic )?.Invoke( this, null );
		}

		public static void print( object message )
		{
			Console.WriteLine( "print: " + message );
		}

		/// <summary>
		/// Unlike Unity, the routine keeps running on the engine's timers after its object is
		/// deactivated, and nothing is returned to stop it with.
		/// </summary>
		public void StartCoroutine( IEnumerator routine )
		{
			Func<float?> step = ( ) => routine.MoveNext( ) ? ( routine.Current as WaitForSeconds )?.seconds ?? 0 : null;
			float? wait = step( );
			if( wait != null )
			{
				Engine.Schedule( wait.Value, step );
			}
		}

		public void InvokeRepeating( string methodName, float time, float repeatRate )
		{
			Engine.Schedule( time, ( ) =>
			{
				Call( methodName );
				return repeatRate;
			} );
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>( );
		public readonly Transform transform;

		public GameObject( string name )
		{
			this.name = name;
			transform = AddComponent<Transform>( );
			Engine.objects.Add( this );
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public bool activeSelf { get; private set; } = true;

		public bool activeInHierarchy
		{
			get { return activeSelf && ( transform.parent == null || transform.parent.gameObject.activeInHierarchy ); }
		}

		/// <summary>
		/// Deactivating calls nothing here, while Unity would call OnDisable on the scripts.
		/// </summary>
		public void SetActive( bool value )
		{
			bool wasActive = activeInHierarchy;
			activeSelf = value;
			if( !wasActive && activeInHierarchy )
			{
				Wake( );
			}
		}

		void Wake( )
		{
			foreach( MonoBehaviour script in components.OfType<MonoBehaviour>( ).ToArray( ) )
			{
				script.Wake( );
			}
			for( int i = 0; i < transform.childCount; i++ )
			{
				if( transform.GetChild( i ).gameObject.activeSelf )
				{
					transform.GetChild( i ).gameObject.Wake( );
				}
			}
		}

		public T GetComponent<T>( )
		{
			return components.OfType<T>( ).FirstOrDefault( );
		}

		public T AddComponent<T>( ) where T : Component, new( )
		{
			T component = new T( );
			component.gameObject = this;
			components.Add( component );
			if( component is MonoBehaviour script && activeInHierarchy )
			{
				script.Wake( );
			}
			return component;
		}
	}

	public class Transform : Component
	{
		readonly List<Transform> children = new List<Transform>( );
		Transform parentTransform;
		public Vector3 localScale = new Vector3( 1, 1, 1 );

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				parentTransform?.children.Remove( this );
				parentTransform = value;
				value?.children.Add( this );
			}
		}

		public int childCount
		{
			get { return children.Count; }
		}

		public Transform GetChild( int index )
		{
			return children[ index ];
		}

		/// <summary>
		/// With no parent this throws, while Unity gives the index among the scene's root objects.
		/// </summary>
		public int GetSiblingIndex( )
		{
			return parentTransform.children.IndexOf( this );
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3( float x, float y, float z )
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color( float r, float g, float b, float a = 1 )
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color red { get { return new Color( 1, 0, 0 ); } }
		public static Color green { get { return new Color( 0, 1, 0 ); } }
		public static Color blue { get { return new Color( 0, 0, 1 ); } }
		public static Color yellow { get { return new Color( 1, 1, 0 ); } }

		public static implicit operator Color( Color32 c )
		{
			return new Color( c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f );
		}
	}

	public struct Color32
	{
		public byte r, g, b, a;

		public Color32( byte r, byte g, byte b, byte a )
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public class Texture : Object
	{
	}

	public class AudioClip : Object
	{
	}

	public class Material : Object
	{
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>( );
		public Texture mainTexture;

		public Color color
		{
			get { return GetColor( "_Color" ); }
			set { SetColor( "_Color", value ); }
		}

		public void SetColor( string propertyName, Color value )
		{
			colors[ propertyName ] = value;
		}

		public Color GetColor( string propertyName )
		{
			return colors.GetValueOrDefault( propertyName );
		}
	}

	public class AudioSource : Behaviour
	{
		public void PlayOneShot( AudioClip clip )
		{
			// Prints the clip's name instead of playing it.
			Console.WriteLine( "sound: " + clip.name );
		}
	}

	public class Animation : Behaviour
	{
		public void Play( string animation )
		{
			// Prints instead of playing; Unity's version also returns whether the clip could play.
			Console.WriteLine( "animation: " + gameObject.name + " " + animation );
		}
	}

	public class CapsuleCollider : Component
	{
		public float radius;
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>( );

		public static void SetInt( string key, int value )
		{
			values[ key ] = value;
		}

		public static void SetFloat( string key, float value )
		{
			values[ key ] = value;
		}

		public static int GetInt( string key )
		{
			return values.GetValueOrDefault( key ) is int value ? value : 0;
		}

		public static float GetFloat( string key )
		{
			return values.GetValueOrDefault( key ) is float value ? value : 0;
		}

		public static void DeleteAll( )
		{
			values.Clear( );
		}
	}

	public enum KeyCode
	{
		None,
		Escape
	}

	public static class Input
	{
		internal static KeyCode held;

		public static bool GetKey( KeyCode key )
		{
			return key == held;
		}
	}

	public enum ThreadPriority
	{
		Low,
		BelowNormal,
		Normal,
		High
	}

	public static class Application
	{
		public static string loadedLevelName;
		public static ThreadPriority backgroundLoadingPriority;

		/// <summary>
		/// Only records and prints the name; unlike Unity, the current scene's objects stay and
		/// keep running.
		/// </summary>
		public static void LoadLevel( string name )
		{
			loadedLevelName = name;
			Console.WriteLine( "load scene: " + name );
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds( float seconds )
		{
			this.seconds = seconds;
		}
	}

	[AttributeUsage( AttributeTargets.Field )]
	public class HideInInspector : Attribute
	{
	}

	// The host's side of the engine: a new scene, and frames that let time pass.
	public static class Engine
	{
		class Timer
		{
			public double due;
			public Func<float?> step;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>( );
		static readonly List<Timer> timers = new List<Timer>( );
		static double time;

		public static void NewScene( )
		{
			objects.Clear( );
			timers.Clear( );
			time = 0;
		}

		internal static IEnumerable<Component> ActiveComponents( )
		{
			return objects.Where( o => o.activeInHierarchy ).SelectMany( o => o.components ).ToArray( );
		}

		internal static void Schedule( float delay, Func<float?> step )
		{
			timers.Add( new Timer { due = time + delay, step = step } );
		}

		public static void Frame( float seconds, KeyCode key = KeyCode.None )
		{
			time += seconds;
			Input.held = key;
			foreach( MonoBehaviour script in ActiveComponents( ).OfType<MonoBehaviour>( ) )
			{
				if( script.gameObject.activeInHierarchy )
				{
					script.Tick( );
				}
			}
			foreach( Timer timer in timers.Where( t => t.due <= time ).ToArray( ) )
			{
				float? next = timer.step( );
				if( next == null )
				{
					timers.Remove( timer );
				}
				else
				{
					timer.due = time + next.Value;
				}
			}
			Input.held = KeyCode.None;
		}
	}
}
