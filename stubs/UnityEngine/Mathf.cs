// Stand-in for Unity's engine, not the engine: the math that the scripts call, on System.Math.
namespace UnityEngine
{
	public static class Mathf
	{
		public static int Clamp( int theValue, int theMin, int theMax )
		{
			if ( theValue < theMin )
			{
				return theMin;
			}

			return ( theMax < theValue ) ? theMax : theValue;
		}

		public static int Min( int theA, int theB )
		{
			return System.Math.Min( theA, theB );
		}

		public static int Max( int theA, int theB )
		{
			return System.Math.Max( theA, theB );
		}

		public static float Log( float theValue, float theBase )
		{
			return (float)System.Math.Log( theValue, theBase );
		}

		public static int RoundToInt( float theValue )
		{
			return (int)System.Math.Round( theValue );
		}
	}
}
