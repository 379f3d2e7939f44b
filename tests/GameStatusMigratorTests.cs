/*
 * Checks that GameStatusMigrator.LoadOldStatus reads an old slot's space-separated PlayerPrefs
 * strings and fills every section of an opened GameStatusHolder. The test stores the old keys,
 * opens a fresh entry and runs the copy. It then reads each section back through its getters.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameStatusMigratorTests : SceneTest
{
	/// <summary>
	/// theValues, then zeros up to theLength, as the old version stored its lists.
	/// </summary>
	static string List( int theLength, params int[] theValues )
	{
		// List(4, 5, 7) gives "5 7 0 0". A theLength smaller than the number of values would make
		// Enumerable.Repeat throw.
		return string.Join( " ", theValues.Concat( Enumerable.Repeat( 0, theLength - theValues.Length ) ) );
	}

	[Fact]
	public void LoadOldStatusCopiesAnOldSlotIntoTheHolder()
	{
		string[] tKeys =
		{
			"99B00=10 0", "99B01=3", "01A00=" + List( 100, 5, 7 ), "01A01=2 1", "01B00=2 1 0 0 0 0 0 0 0",
			"04A05=3 40 4", "04A07=2 0 2", "05A02=12", "05A03=7 x", "05A99=9 4", "05A07=6 0 2 11",
			"00A00=3 2 4 12", "00A01=40 -3", "03A00=" + List( 100, 8, 4 ),
			"02A00=" + List( 1000, 201, 211, 217, 222, 223, 224, 225, 30 ), "06A00=9 3", "06A01=2 0 4",
		};
		foreach ( string tKey in tKeys )
		{
			string[] tPair = tKey.Split( '=' );
			// The keys carry the UserPrefs_2_ prefix while LoadOldStatus is given 1, so the
			// asserts expect slot argument 1 to read this prefix.
			PlayerPrefs.SetString( "UserPrefs_2_" + tPair[0], tPair[1] );
		}

		itsScene.GetComponent<GameStatusMigrator>().LoadOldStatus( OpenNew( "Migrated" ), 1 );

		Assert.Equal( 52, itsHolder.GetAudioVolume() );
		Assert.False( itsHolder.GetMeddlerMode() );
		Assert.Equal( 2, itsHolder.GetWalkSpeed() );

		GameStatusArmament tArmament = itsHolder.RefArmamentStatus();
		Assert.Equal( GameStatusArmament.enumArmamentRigLevel.RIG10, tArmament.GetRigLevel() );
		Assert.True( tArmament.RigLevelUp() );
		// The old list's order 5, 7 lands behind the default arm, and 127 follows the last entry.
		Assert.Equal( new[] { GlobalData.DefaultArm, 5, 7, 127 }, Enumerable.Range( 0, 4 ).Select( tArmament.GetOccurrence ) );
		// The expected equipped arms at positions 1 and 2 reverse the occurrence order. Position 9
		// keeps the default arm and position 10 reads 127.
		Assert.Equal( new[] { GlobalData.DefaultArm, 7, 5, GlobalData.DefaultArm, 127 }, new[] { 0, 1, 2, 9, 10 }.Select( tArmament.GetEquippedArm ) );
		Assert.Equal( 3, tArmament.GetCurrentLevel( 5 ) );
		Assert.Equal( 40, tArmament.GetWreckCount( 5 ) );
		Assert.Equal( 0, tArmament.GetCurrentLevel( 7 ) );

		GameStatusNpc tNpc = itsHolder.RefNpcStatus();
		Assert.Equal( 12, tNpc.RefEncounter( 0 ) );
		Assert.Equal( 0, tNpc.RefEncounter( 1 ) );
		Assert.Equal( new[] { 3, 9 }, new[] { tNpc.GetOption1( 4 ), tNpc.GetOption2( 4 ) } );
		Assert.Equal( new[] { 6, 11, 14 }, new[] { tNpc.RefEncounter( 5 ), tNpc.GetOption1( 5 ), tNpc.GetOption2( 5 ) } );

		GameStatusSortie tSortie = itsHolder.RefSortieStatus();
		Assert.Equal( new[] { 3, 2, 2, 4, 12 }, new[] { tSortie.GetShortLevel(), tSortie.GetCurrentArea(), tSortie.GetLastArea(), tSortie.GetAreaWreck(), tSortie.GetClearCount() } );
		Assert.Equal( new[] { 40, 2, 3 }, new[] { tSortie.GetTotalSortie(), tSortie.GetLastResult(), tSortie.GetConsecutiveResult() } );

		GameStatusCatalog tCatalog = itsHolder.RefCatalogStatus();
		Assert.Equal( new[] { 8, 4, 127 }, Enumerable.Range( 0, 3 ).Select( tCatalog.GetOccurrence ) );

		GameStatusMail tMail = itsHolder.RefMailStatus();
		// 211 and 217 from the old log are expected to be absent and 222 to follow 225, with
		// nothing left unread.
		Assert.Equal( new[] { 201, 223, 224, 225, 222, 30 }, Enumerable.Range( 0, 6 ).Select( tPosition => tMail.GetMailLog( tPosition, false ) ) );
		Assert.Equal( 0, tMail.GetUnreadCount() );

		Assert.Equal( 3, itsHolder.RefStrategyStatus().GetStrategyLevel() );
		Assert.Equal( new[] { 2, 4 }, new[] { itsHolder.RefWeaklingStatus().GetWeaklingLevel(), itsHolder.RefWeaklingStatus().GetWeaklingCount() } );
	}
}
