/*
 * Checks each GameStatusHolder section by setting values, reopening the entry and reading them
 * back, including the limits values are held to and how full lists behave. Section objects taken
 * before Reopen are read after it, so the tests expect them to show the reloaded record.
 */
using Xunit;

public class SectionTests : SceneTest
{
	[Fact]
	public void ArmamentSurvivesAReopen()
	{
		GameStatusArmament tArmament = OpenNew( "Armament" ).RefArmamentStatus();
		tArmament.AddWreck( 5 );
		tArmament.AddWreck( 5 );
		tArmament.SetNextLevel( 5, 3 );
		tArmament.SetNextLevel( 5, 2 );
		// Both level-ups succeed here. After the reopen the test expects level 2, with exactly one
		// more level-up left.
		Assert.True( tArmament.LevelUp( 5 ) );
		Assert.True( tArmament.LevelUp( 5 ) );
		tArmament.SetNextLevel( 7, 1 );
		// Arm 7 is levelled up but still reads level 0 after the reopen, while keeping its place
		// in the occurrence list behind arm 5.
		tArmament.LevelUp( 7 );
		tArmament.SetNextRigLevel( GameStatusArmament.enumArmamentRigLevel.RIG13 );
		tArmament.RigLevelUp();
		tArmament.SetEquippedArm( 0, 5 );
		tArmament.SetEquippedArm( 12, 5 );
		// Position 0 is expected to keep the default arm and position 13 to read 127, while
		// position 12 takes arm 5.
		tArmament.SetEquippedArm( 13, 5 );
		Reopen( "Armament" );

		Assert.Equal( 2, tArmament.GetWreckCount( 5 ) );
		Assert.Equal( 2, tArmament.GetCurrentLevel( 5 ) );
		Assert.True( tArmament.LevelUp( 5 ) );
		Assert.False( tArmament.LevelUp( 5 ) );
		Assert.Equal( 0, tArmament.GetCurrentLevel( 7 ) );
		Assert.Equal( new[] { GlobalData.DefaultArm, 5, 7, 127 }, new[] { tArmament.GetOccurrence( 0 ), tArmament.GetOccurrence( 1 ), tArmament.GetOccurrence( 2 ), tArmament.GetOccurrence( 3 ) } );
		Assert.Equal( 13, tArmament.GetRigCount() );
		Assert.Equal( new[] { GlobalData.DefaultArm, 5, 127 }, new[] { tArmament.GetEquippedArm( 0 ), tArmament.GetEquippedArm( 12 ), tArmament.GetEquippedArm( 13 ) } );
	}

	[Fact]
	public void NpcSurvivesAReopen()
	{
		GameStatusNpc tNpc = OpenNew( "Npc" ).RefNpcStatus();
		tNpc.SetEncounter( 0, 1500 );
		// 1500 is expected to be held at 1000, and counting from there does not raise it. The 300
		// given to SetOption1 is held at 255.
		tNpc.CountEncounter( 0 );
		tNpc.CountEncounter( 2 );
		tNpc.CountEncounter( 2 );
		tNpc.SetOption1( 4, 300 );
		tNpc.SetOption2( 6, 7 );
		Reopen( "Npc" );

		Assert.Equal( 1000, tNpc.RefEncounter( 0 ) );
		Assert.Equal( 2, tNpc.RefEncounter( 2 ) );
		Assert.Equal( 255, tNpc.GetOption1( 4 ) );
		Assert.Equal( 7, tNpc.GetOption2( 6 ) );
	}

	[Fact]
	public void SortieIsClampedAndSurvivesAReopen()
	{
		GameStatusSortie tSortie = OpenNew( "Sortie" ).RefSortieStatus();
		tSortie.SetClearCount( 5000 );
		Reopen( "Sortie" );
		// A clear count of 5000 is stored as 4050.
		Assert.Equal( 4050, tSortie.GetClearCount() );

		tSortie.SetShortLevel( 3 );
		// SetCurrentArea returns the area it kept. Under short level 3, 7 becomes 3. Under short
		// level 12, which itself reads back as 10, 12 becomes 9.
		Assert.Equal( 3, tSortie.SetCurrentArea( 7 ) );
		tSortie.SetShortLevel( 12 );
		Assert.Equal( 9, tSortie.SetCurrentArea( 12 ) );
		tSortie.SetTotalSortie( 7 );
		tSortie.CountAreaWreck( 10 );
		// Two counts with 10 leave an area wreck count of 15.
		tSortie.CountAreaWreck( 10 );
		tSortie.SetLastArea( 4 );
		tSortie.SetLastResult( 2 );
		tSortie.SetConsecutiveResult( 6 );
		Reopen( "Sortie" );

		Assert.Equal( 4050, tSortie.GetClearCount() );
		Assert.Equal( 10, tSortie.GetShortLevel() );
		Assert.Equal( 9, tSortie.GetCurrentArea() );
		Assert.Equal( 7, tSortie.GetTotalSortie() );
		Assert.Equal( 15, tSortie.GetAreaWreck() );
		Assert.Equal( 4, tSortie.GetLastArea() );
		Assert.Equal( 2, tSortie.GetLastResult() );
		Assert.Equal( 6, tSortie.GetConsecutiveResult() );
	}

	[Fact]
	public void CatalogKeepsEachEnemyOnceInFirstSeenOrder()
	{
		GameStatusCatalog tCatalog = OpenNew( "Catalog" ).RefCatalogStatus();
		tCatalog.AddOccurrence( 9 );
		tCatalog.AddOccurrence( 3 );
		// The repeated 9 adds nothing, and 127 follows the last entry.
		tCatalog.AddOccurrence( 9 );
		Reopen( "Catalog" );

		Assert.Equal( new[] { 9, 3, 127 }, new[] { tCatalog.GetOccurrence( 0 ), tCatalog.GetOccurrence( 1 ), tCatalog.GetOccurrence( 2 ) } );
	}

	[Fact]
	public void MailLogKeepsReadFlagsAndSurvivesAReopen()
	{
		GameStatusMail tMail = OpenNew( "Mail" ).RefMailStatus();
		// A new entry starts with four unread mails, and the four added here raise that to six.
		Assert.Equal( 4, tMail.GetUnreadCount() );
		tMail.AddMailLog( 205, false );
		tMail.AddMailLog( 206, true );
		tMail.AddMailLog( 207, true );
		tMail.AddMailLog( 30, false );
		Assert.Equal( 6, tMail.GetUnreadCount() );
		// Reading with false leaves the unread count alone. Reading the same unread entry with
		// true lowers it by one.
		Assert.Equal( 206, tMail.GetMailLog( 5, false ) );
		Assert.Equal( 6, tMail.GetUnreadCount() );
		Assert.Equal( 206, tMail.GetMailLog( 5, true ) );
		Assert.Equal( 5, tMail.GetUnreadCount() );

		tMail.ResetMailLog();
		Reopen( "Mail" );

		// After ResetMailLog and the reopen, the test expects 218 first, 207 and 30 at positions 4
		// and 5, and the unread count still at 5.
		Assert.Equal( 218, tMail.GetMailLog( 0, false ) );
		Assert.Equal( 207, tMail.GetMailLog( 4, false ) );
		Assert.Equal( 30, tMail.GetMailLog( 5, false ) );
		Assert.Equal( 5, tMail.GetUnreadCount() );
		// ClearMailLog zeroes the unread count. The next mail goes to position 0 and is still not
		// counted unread after the reopen.
		tMail.ClearMailLog();
		Assert.Equal( 0, tMail.GetUnreadCount() );
		tMail.AddMailLog( 40, false );
		Reopen( "Mail" );

		Assert.Equal( 40, tMail.GetMailLog( 0, false ) );
		Assert.Equal( 0, tMail.GetUnreadCount() );
	}

	[Fact]
	public void FullListsKeepTheSectionsAfterThem()
	{
		OpenNew( "Full" );
		itsHolder.RefMailStatus().AddMailLog( 205, false );
		for ( int tId = 0; tId < 100; tId++ )
		{
			itsHolder.RefArmamentStatus().AddOccurrence( tId );
			itsHolder.RefCatalogStatus().AddOccurrence( tId );
		}
		for ( int tCount = 0; tCount < 1024; tCount++ )
		{
			itsHolder.RefMailStatus().AddMailLog( 7, false );
		}
		itsHolder.RefStrategyStatus().SetStrategyLevel( 5 );
		Reopen( "Full" );

		// Filling both occurrence lists and adding over 1024 mails is expected to leave the
		// strategy level stored after them intact.
		Assert.Equal( 99, itsHolder.RefArmamentStatus().GetOccurrence( 99 ) );
		Assert.Equal( 99, itsHolder.RefCatalogStatus().GetOccurrence( 99 ) );
		Assert.Equal( 7, itsHolder.RefMailStatus().GetMailLog( 1023, false ) );
		Assert.Equal( 5, itsHolder.RefStrategyStatus().GetStrategyLevel() );

		itsHolder.RefMailStatus().ResetMailLog();
		itsHolder.RefMailStatus().AddMailLog( 8, false );
		// With the log full, ResetMailLog plus one more mail is expected to put 8 at position 1023
		// with 7 just before it.
		Assert.Equal( 7, itsHolder.RefMailStatus().GetMailLog( 1022, false ) );
		Assert.Equal( 8, itsHolder.RefMailStatus().GetMailLog( 1023, false ) );
	}

	[Fact]
	public void StrategyAndWeaklingSurviveAReopen()
	{
		GameStatusWeakling tWeakling = OpenNew( "Weakling" ).RefWeaklingStatus();
		itsHolder.RefStrategyStatus().SetStrategyLevel( 5 );
		tWeakling.SetWeaklingLevel( 2 );
		for ( int tCount = 0; tCount < 6; tCount++ )
		{
			tWeakling.CountWeakling();
		}
		Reopen( "Weakling" );

		Assert.Equal( 5, itsHolder.RefStrategyStatus().GetStrategyLevel() );
		Assert.Equal( 2, tWeakling.GetWeaklingLevel() );
		// Six counts are expected to be held at 5.
		Assert.Equal( 5, tWeakling.GetWeaklingCount() );
	}
}
