/*
 * Keeps the order in which enemy ids were first recorded, as up to 100 ids padded with 127, and
 * stores them in the holder's bit stream as 7-bit ids closed by a 127.
 */
using UnityEngine;

public class GameStatusCatalog : GameStatus
{
	int[] itsOccurrence = new int[100];

	public override void InitializeStatus()
	{
		for ( int tIndex = 0; tIndex < itsOccurrence.Length; tIndex++ )
		{
			itsOccurrence[tIndex] = 127;
		}
	}

	public override void LoadStatus()
	{
		// One past the list, so a full list still reads its terminator.
		for ( int tIndex = 0; tIndex <= 100; tIndex++ )
		{
			int tId = itsGetInt( 7 );
			if ( tId == 127 )
			{
				break;
			}

			itsOccurrence[tIndex] = tId;
		}
	}

	public override bool SaveStatus()
	{
		bool tEnableSave = true;

		for ( int tIndex = 0; tIndex < 100; tIndex++ )
		{
			if ( itsOccurrence[tIndex] == 127 )
			{
				break;
			}

			itsSetInt( itsOccurrence[tIndex], 7 );
		}

		itsSetInt( 127, 7 );

		return tEnableSave;
	}

	public void AddOccurrence( int theEnemyId )
	{
		// The first 127 slot is the end of the list, so a new id goes right after the last one; an
		// id already present only logs.
		for ( int tIndex = 0; tIndex < 100; tIndex++ )
		{
			if ( itsOccurrence[tIndex] == theEnemyId )
			{
				LogHandler.DisplayLog( "Catalog SetOccurrence Already " + theEnemyId );
				break;
			}
			else if ( itsOccurrence[tIndex] == 127 )
			{
				itsOccurrence[tIndex] = theEnemyId;
				itsUpdateMark();
				LogHandler.DisplayLog( "Catalog SetOccurrence new " + theEnemyId + " " + tIndex );
				break;
			}
		}
	}

	public int GetOccurrence( int theIndex )
	{
		return itsOccurrence[theIndex];
	}
}
