using System;
using System.IO;
using UnityEngine;

// HOME and PlayerPrefs are process-wide, so the tests run one at a time.
[assembly: Xunit.CollectionBehavior( DisableTestParallelization = true )]

/// <summary>
/// Builds the example's scene under a temporary HOME that holds Documents, with no old slot in
/// use, and quits it at the end.
/// </summary>
public class SceneTest : IDisposable
{
	readonly string itsOldHome = Environment.GetEnvironmentVariable( "HOME" );
	protected readonly string itsHome = Directory.CreateTempSubdirectory().FullName;
	protected readonly string itsSaveFolder;
	protected readonly GameObject itsScene;
	protected readonly GameStatusHolder itsHolder;

	public SceneTest()
	{
		Directory.CreateDirectory( Path.Combine( itsHome, "Documents" ) );
		Environment.SetEnvironmentVariable( "HOME", itsHome );
		itsSaveFolder = Path.Combine( itsHome, "Documents", "fenrilix", "SaveData" );

		for ( int tSlot = 1; tSlot <= 9; tSlot++ )
		{
			PlayerPrefs.SetString( "UserPrefs_" + tSlot + "_EntryName", "" );
		}

		itsScene = Program.BuildScene();
		itsHolder = itsScene.GetComponent<GameStatusHolder>();
	}

	/// <summary>
	/// A new entry in theFileName, opened.
	/// </summary>
	protected GameStatusHolder OpenNew( string theFileName )
	{
		itsHolder.MakeEntry( theFileName, "Tester" );
		itsHolder.OpenStatus( theFileName );
		return itsHolder;
	}

	protected void Reopen( string theFileName )
	{
		itsHolder.CloseStatus();
		itsHolder.OpenStatus( theFileName );
	}

	public void Dispose()
	{
		Application.Quit();
		Environment.SetEnvironmentVariable( "HOME", itsOldHome );
		Directory.Delete( itsHome, true );
	}
}
