// Stand-in for Unity's engine, not the engine: holds components and gives them Awake as Unity does.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// A GameObject with its components. A component gets Awake when it is added to an active
	/// GameObject, else when the GameObject is first set active.
	/// </summary>
	public class GameObject
	{
		internal static readonly List<GameObject> itsGameObjects = new List<GameObject>();

		readonly List<MonoBehaviour> itsComponents = new List<MonoBehaviour>();
		readonly HashSet<MonoBehaviour> itsAwoken = new HashSet<MonoBehaviour>();
		bool itsActive = true;

		public GameObject()
		{
			itsGameObjects.Add( this );
		}

		public T AddComponent<T>() where T : MonoBehaviour, new()
		{
			T tComponent = new T();
			tComponent.itsGameObject = this;
			itsComponents.Add( tComponent );

			if ( itsActive )
			{
				Awake( tComponent );
			}

			return tComponent;
		}

		public T GetComponent<T>()
		{
			return itsComponents.OfType<T>().FirstOrDefault();
		}

		public void SetActive( bool theValue )
		{
			itsActive = theValue;

			if ( itsActive )
			{
				foreach ( MonoBehaviour tComponent in itsComponents )
				{
					Awake( tComponent );
				}
			}
		}

		void Awake( MonoBehaviour theComponent )
		{
			if ( itsAwoken.Add( theComponent ) )
			{
				SendMessage( theComponent, "Awake" );
			}
		}

		/// <summary>
		/// Calls the component's own method of that name, private or not, where it has one.
		/// </summary>
		internal static void SendMessage( MonoBehaviour theComponent, string theMethodName )
		{
			MethodInfo tMethod = theComponent.GetType().GetMethod( theMethodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, System.Type.EmptyTypes );
			tMethod?.Invoke( theComponent, null );
		}

		internal IEnumerable<MonoBehaviour> RefComponents()
		{
			return itsComponents;
		}
	}
}
