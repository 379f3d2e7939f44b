/*
 * Checks what Application.Quit does through PrefsMigrator. Each old PlayerPrefs slot with a
 * non-empty EntryName is copied into a GameStatus file of the same number. A later run, rebuilt
 * with Program.BuildScene, then reads that file.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class PrefsMigratorTests : SceneTest
{
	/// <summary>
	/// The holder of the game's next run.
	/// </summary>
	static GameStatusHolder NextRun()
	{
		return Program.BuildScene().GetComponent<GameStatusHolder>();
	}

	[Fact]
	public void QuitCopiesEachUsedOldSlotIntoItsFile()
	{
		PlayerPrefs.SetString( "UserPrefs_1_EntryName", "Alice" );
		PlayerPrefs.SetString( "UserPrefs_3_EntryName", "Bob" );

		Application.Quit();

		// SceneTest blanks the names of slots 1 to 9, so only slots 1 and 3 produce files.
		Assert.Equal( new[] { "GameStatus1", "GameStatus3" }, Directory.GetFiles( itsSaveFolder ).Select( Path.GetFileName ).Order() );
		GameStatusHolder tHolder = NextRun();
		Assert.Equal( "Alice", tHolder.TestEntryName( "GameStatus1" ) );
		Assert.Equal( "Bob", tHolder.TestEntryName( "GameStatus3" ) );
	}

	[Fact]
	public void QuitMigratesASlotOnceAndRecreatesOnlyARecordOfRevisionZero()
	{
		PlayerPrefs.SetString( "UserPrefs_1_EntryName", "Alice" );
		PlayerPrefs.SetString( "UserPrefs_1_99B00", "1500 1" );
		Application.Quit();

		GameStatusHolder tHolder = NextRun();
		tHolder.OpenStatus( "GameStatus1" );
		Assert.Equal( 50, tHolder.GetAudioVolume() );
		tHolder.SetAudioVolume( 80 );
		tHolder.CloseStatus();
		// This second quit is expected to leave the already copied file as it is, so the 80
		// survives.
		Application.Quit();

		tHolder = NextRun();
		tHolder.OpenStatus( "GameStatus1" );
		Assert.Equal( 80, tHolder.GetAudioVolume() );
		tHolder.DiscardStatus();

		string tPath = Path.Combine( itsSaveFolder, "GameStatus1" );
		byte[] tRecord = File.ReadAllBytes( tPath );
		// With byte 2 set to 0, the next quit is expected to copy the old slot again, bringing
		// back the old volume of 50 in place of 80.
		tRecord[2] = 0;
		File.WriteAllBytes( tPath, tRecord );
		Application.Quit();

		tHolder = NextRun();
		tHolder.OpenStatus( "GameStatus1" );
		Assert.Equal( 50, tHolder.GetAudioVolume() );
	}
}
