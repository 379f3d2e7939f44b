// Stand-in for Unity's engine, not the engine: a player's preferences, kept in memory.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, string> itsStrings = new Dictionary<string, string>();

		public static string GetString( string theKey, string theDefaultValue )
		{
			return itsStrings.TryGetValue( theKey, out string tValue ) ? tValue : theDefaultValue;
		}

		public static void SetString( string theKey, string theValue )
		{
			itsStrings[theKey] = theValue;
		}
	}
}
