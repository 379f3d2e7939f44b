// Stand-in for Unity's engine, not the engine: the base of the scripts.
namespace UnityEngine
{
	/// <summary>
	/// A script on a GameObject.
	/// </summary>
	public class MonoBehaviour
	{
		internal GameObject itsGameObject;

		/// <summary>
		/// The first component of type T on the same GameObject, or null.
		/// </summary>
		public T GetComponent<T>()
		{
			return itsGameObject.GetComponent<T>();
		}

		/// <summary>
		/// Writes the message to standard output.
		/// </summary>
		public static void print( object theMessage )
		{
			System.Console.WriteLine( theMessage );
		}
	}

	/// <summary>
	/// Marks a private field that a scene sets.
	/// </summary>
	[System.AttributeUsage( System.AttributeTargets.Field )]
	public class SerializeField : System.Attribute
	{
	}
}
