/*
 * Checks GameStatusHolder's files. MakeEntry writes a 4096-byte record headed by the entry name.
 * OpenStatus falls back to default settings when the file is missing or its body is cut short.
 * CloseStatus writes only after a change. Each test works in the temporary save folder that
 * SceneTest prepares.
 */
using System.IO;
using System.Linq;
using System.Text;
using Xunit;

public class GameStatusHolderTests : SceneTest
{
	[Fact]
	public void MakeEntryWritesTheHeadedRecordThatTestEntryNameReads()
	{
		itsHolder.MakeEntry( "Entry", "Élan" );

		string tPath = Path.Combine( itsSaveFolder, "Entry" );
		byte[] tName = Encoding.UTF8.GetBytes( "Élan" );
		byte[] tRecord = File.ReadAllBytes( tPath );
		Assert.Equal( 4096, tRecord.Length );
		// The record starts with 0xFF, 0, 1 and the name's byte count. Élan is five UTF-8 bytes,
		// since É takes two.
		Assert.Equal( new byte[] { 0xFF, 0, 1, (byte)tName.Length }.Concat( tName ), tRecord.Take( 4 + tName.Length ) );
		Assert.Equal( "Élan", itsHolder.TestEntryName( "Entry" ) );

		Assert.Equal( "", itsHolder.TestEntryName( "Missing" ) );
		// With byte 1 changed from 0 to 1, TestEntryName no longer accepts the record and returns
		// an empty string, as it does for a missing file.
		tRecord[1] = 1;
		File.WriteAllBytes( tPath, tRecord );
		Assert.Equal( "", itsHolder.TestEntryName( "Entry" ) );
	}

	[Fact]
	public void CloseSavesOnlyAChangeAndDiscardSavesNothing()
	{
		string tPath = Path.Combine( itsSaveFolder, "Open" );
		OpenNew( "Open" ).SetWalkSpeed( 2 );
		Reopen( "Open" );
		Assert.Equal( 2, itsHolder.GetWalkSpeed() );

		// A mark in the unused tail of the record stays unless the record is written again.
		byte[] tRecord = File.ReadAllBytes( tPath );
		tRecord[4095] = 0x5A;
		File.WriteAllBytes( tPath, tRecord );
		Reopen( "Open" );
		itsHolder.SetWalkSpeed( 6 );
		itsHolder.DiscardStatus();
		// Comparing the whole file shows that the walk speed change to 6 was not written by
		// DiscardStatus.
		Assert.Equal( tRecord, File.ReadAllBytes( tPath ) );

		itsHolder.OpenStatus( "Missing" );
		Assert.Equal( "ERROR", itsHolder.GetEntryName() );
		Assert.Equal( 60, itsHolder.GetAudioVolume() );
		Assert.True( itsHolder.GetMeddlerMode() );
		Assert.Equal( 4, itsHolder.GetWalkSpeed() );
		itsHolder.CloseStatus();
		Assert.False( File.Exists( Path.Combine( itsSaveFolder, "Missing" ) ) );
	}

	[Fact]
	public void ABodyThatBreaksOffOpensAtTheDefaultsAndIsRewrittenAtClose()
	{
		OpenNew( "Broken" ).RefSortieStatus().SetShortLevel( 5 );
		itsHolder.RefNpcStatus().SetEncounter( 2, 3 );
		itsHolder.CloseStatus();
		string tPath = Path.Combine( itsSaveFolder, "Broken" );
		// Only the first 16 bytes are kept. The test expects defaults on the next open and a full
		// 4096-byte record again after the close.
		File.WriteAllBytes( tPath, File.ReadAllBytes( tPath ).Take( 16 ).ToArray() );

		itsHolder.OpenStatus( "Broken" );
		Assert.Equal( 1, itsHolder.RefSortieStatus().GetShortLevel() );
		itsHolder.CloseStatus();

		Assert.Equal( 4096, new FileInfo( tPath ).Length );
		itsHolder.OpenStatus( "Broken" );
		Assert.Equal( 0, itsHolder.RefNpcStatus().RefEncounter( 2 ) );
		Assert.Equal( 1, itsHolder.RefSortieStatus().GetShortLevel() );
	}

	[Fact]
	public void SettingsAreClampedAndSurviveAReopen()
	{
		OpenNew( "Settings" ).SetEntryName( "Renamed" );
		itsHolder.SetAudioVolume( 150 );
		itsHolder.SetMeddlerMode( false );
		// Audio volume 150 is held at 100 and walk speed 9 at 8.
		itsHolder.SetWalkSpeed( 9 );
		Reopen( "Settings" );

		Assert.Equal( "Renamed", itsHolder.GetEntryName() );
		Assert.Equal( 100, itsHolder.GetAudioVolume() );
		Assert.False( itsHolder.GetMeddlerMode() );
		Assert.Equal( 8, itsHolder.GetWalkSpeed() );
	}
}
