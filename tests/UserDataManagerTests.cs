/*
 * Checks that UserDataManager writes and reads bytes and text in the file named by SetFileName
 * inside the save folder.
 */
using System.IO;
using Xunit;

public class UserDataManagerTests : SceneTest
{
	[Fact]
	public void WritesAndReadsTheNamedFileUnderSaveData()
	{
		UserDataManager tUserData = itsScene.GetComponent<UserDataManager>();

		tUserData.SetFileName( "Storage.bin" );
		tUserData.WriteBytes( new byte[] { 1, 2, 3 } );
		Assert.Equal( new byte[] { 1, 2, 3 }, File.ReadAllBytes( Path.Combine( itsSaveFolder, "Storage.bin" ) ) );
		Assert.Equal( new byte[] { 1, 2, 3 }, tUserData.ReadBytes() );

		tUserData.SetFileName( "Storage.txt" );
		tUserData.WriteString( "saved text" );
		Assert.Equal( "saved text", tUserData.ReadString() );

		// With an empty file name, ReadBytes returns null and ReadString returns an empty string.
		tUserData.SetFileName( "" );
		Assert.Null( tUserData.ReadBytes() );
		Assert.Equal( "", tUserData.ReadString() );
	}
}
