using System.IO;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Does the host's part: lays down the old prefs, builds the scene and quits, as the player does.
/// </summary>
public static class Program
{
	static void Main( string[] theArguments )
	{
		// Unity keeps a player's prefs on disk between runs: here, one key=value line each.
		if ( 0 < theArguments.Length )
		{
			foreach ( string tLine in File.ReadAllLines( theArguments[0] ) )
			{
				int tSplit = tLine.IndexOf( '=' );
				if ( 0 < tSplit )
				{
					PlayerPrefs.SetString( tLine.Substring( 0, tSplit ), tLine.Substring( tSplit + 1 ) );
				}
			}
		}

		BuildScene();
		Application.Quit();
	}

	/// <summary>
	/// The scene: one GameObject with the five scripts, their serialized fields set before Awake.
	/// </summary>
	public static GameObject BuildScene()
	{
		GameObject tGameObject = new GameObject();
		tGameObject.SetActive( false );

		SetField( tGameObject.AddComponent<LogHandler>(), "isEnable", true );
		UserDataManager tUserData = tGameObject.AddComponent<UserDataManager>();
		SetField( tUserData, "itsFolderName", "SaveData" );
		SetField( tUserData, "itsFileName", "" );
		tGameObject.AddComponent<GameStatusHolder>();
		tGameObject.AddComponent<GameStatusMigrator>();
		tGameObject.AddComponent<PrefsMigrator>();

		tGameObject.SetActive( true );
		return tGameObject;
	}

	/// <summary>
	/// Sets a private serialized field, as Unity's scene loading does.
	/// </summary>
	static void SetField( object theComponent, string theName, object theValue )
	{
		theComponent.GetType().GetField( theName, BindingFlags.Instance | BindingFlags.NonPublic ).SetValue( theComponent, theValue );
	}
}
