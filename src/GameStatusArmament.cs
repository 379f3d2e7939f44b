/*
 * Tracks per-arm levels, wreck counts, equipped slots, a rig level and the order in which arms
 * first appeared, and serializes them into the holder's bit stream. InitializeStatus must run
 * before LoadStatus, because loading only overwrites what the file holds. Mutators call
 * itsUpdateMark whenever they change state, so the holder knows to save on close. The value 127
 * marks an empty equipped slot, an unused occurrence entry and the end of each id list, since ids
 * are stored in 7 bits.
 */
using UnityEngine;

public class GameStatusArmament : GameStatus
{
	public enum enumArmamentRigLevel
	{
		INIT,
		RIG10,
		RIG13,
	};

	enumArmamentRigLevel itsCurrentRigLevel;
	enumArmamentRigLevel itsNextRigLevel;
	/// <summary>
	/// Indexed by arm id, 0 to 99.
	/// </summary>
	int[] itsCurrentLevel = new int[100];
	int[] itsNextLevel = new int[100];
	int[] itsWreckCount = new int[100];
	int[] itsEquippedArm = new int[15];

	int[] itsOccurrence = new int[100];

	/// <summary>
	/// Stays below the largest 21-bit value, 2097151, so a capped count always fits its field.
	/// </summary>
	readonly int itsWreckLimit = 2050000;

	public override void InitializeStatus()
	{
		for ( int tIndex = 0; tIndex < itsCurrentLevel.Length; tIndex++ )
		{
			itsCurrentLevel[tIndex] = 0;
		}

		for ( int tIndex = 0; tIndex < itsNextLevel.Length; tIndex++ )
		{
			itsNextLevel[tIndex] = 0;
		}

		for ( int tIndex = 0; tIndex < itsWreckCount.Length; tIndex++ )
		{
			itsWreckCount[tIndex] = 0;
		}

		for ( int tIndex = 0; tIndex < itsEquippedArm.Length; tIndex++ )
		{
			itsEquippedArm[tIndex] = 127;
		}

		for ( int tIndex = 0; tIndex < itsOccurrence.Length; tIndex++ )
		{
			itsOccurrence[tIndex] = 127;
		}

		// Slot 0 is never loaded, saved or settable, so it always keeps the default arm set here.
		itsCurrentLevel[GlobalData.DefaultArm] = 1;
		itsNextLevel[GlobalData.DefaultArm] = 1;
		itsEquippedArm[0] = GlobalData.DefaultArm;

		itsOccurrence[0] = GlobalData.DefaultArm;

		itsCurrentRigLevel = enumArmamentRigLevel.INIT;
		itsNextRigLevel = enumArmamentRigLevel.INIT;
	}

	public override void LoadStatus()
	{
		// Each rig level takes 2 bits and is clamped to 0..2, so a stored 3 becomes RIG13.
		itsCurrentRigLevel = (enumArmamentRigLevel)Mathf.Clamp( itsGetInt( 2 ), 0, (int)enumArmamentRigLevel.RIG13 );
		itsNextRigLevel = (enumArmamentRigLevel)Mathf.Clamp( itsGetInt( 2 ), 0, (int)enumArmamentRigLevel.RIG13 );

		// Slots 1 to 14 are read as 7 bits each, in the same order SaveStatus writes them.
		for ( int tIndex = 1; tIndex < 15; tIndex++ )
		{
			itsEquippedArm[tIndex] = itsGetInt( 7 );
		}

		while ( true )
		{
			int tIndex = itsGetInt( 7 );

			if ( tIndex == 127 )
			{
				break;
			}

			// Each record is a 7-bit id, 3-bit current and next levels and a 21-bit wreck count; a
			// 127 id ends the records.
			itsCurrentLevel[tIndex] = itsGetInt( 3 );
			itsNextLevel[tIndex] = itsGetInt( 3 );
			itsWreckCount[tIndex] = itsGetInt( 21 );
		}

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

		itsSetInt( (int)itsCurrentRigLevel, 2 );
		itsSetInt( (int)itsNextRigLevel, 2 );

		for ( int tIndex = 1; tIndex < 15; tIndex++ )
		{
			itsSetInt( itsEquippedArm[tIndex], 7 );
		}

		// Only ids 1 to 99 with a positive wreck count are written, so the levels of any other id
		// come from InitializeStatus on the next load.
		for ( int tIndex = 1; tIndex < 100; tIndex++ )
		{
			if ( 0 < itsWreckCount[tIndex] )
			{
				itsSetInt( tIndex, 7 );
				itsSetInt( itsCurrentLevel[tIndex], 3 );
				itsSetInt( itsNextLevel[tIndex], 3 );
				itsSetInt( itsWreckCount[tIndex], 21 );
			}
		}

		itsSetInt( 127, 7 );

		// Written up to the first 127 entry, then closed with a 127, matching the reader in
		// LoadStatus.
		for ( int tIndex = 0; tIndex < 100; tIndex++ )
		{
			if ( itsOccurrence[tIndex] == 127 )
			{
				break;
			}

			itsSetInt( itsOccurrence[tIndex], 7 );
		}

		itsSetInt( 127, 7 );

		// Always true, so the holder keeps this section's id in the file.
		return tEnableSave;
	}

	public int AddWreck( int theId )
	{
		// A count already at 2050000 stays there, but an update is still marked.
		int tValue = Mathf.Min( itsWreckCount[theId] + 1, itsWreckLimit );
		itsWreckCount[theId] = tValue;
		itsUpdateMark();

		return tValue;
	}

	public void SetNextLevel( int theId, int theLevel )
	{
		// Only raises the target; an equal or lower level changes nothing and marks nothing.
		if ( itsNextLevel[theId] < theLevel )
		{
			itsNextLevel[theId] = theLevel;
			itsUpdateMark();
		}
	}

	public bool LevelUp( int theId )
	{
		bool tRet = false;

		if ( itsCurrentLevel[theId] < itsNextLevel[theId] )
		{
			// An arm leaving level 0 is acquired for the first time, so it joins the occurrence
			// list.
			if ( itsCurrentLevel[theId] == 0 )
			{
				AddOccurrence( theId );
			}

			LogHandler.DisplayLog( "LevelUp " + theId );
			// One step per call: going from 0 to a next level of 3 takes three calls.
			itsCurrentLevel[theId] += 1;

			tRet = true;
			itsUpdateMark();
		}

		return tRet;
	}

	public int GetCurrentLevel( int theId )
	{
		return itsCurrentLevel[theId];
	}

	public int GetWreckCount( int theId )
	{
		return itsWreckCount[theId];
	}

	public void SetLevel( int theId, int theCurrentLevel, int theNextLevel )
	{
		itsCurrentLevel[theId] = theCurrentLevel;
		itsNextLevel[theId] = theNextLevel;
		itsUpdateMark();
	}

	public void SetWreckCount( int theId, int theCount )
	{
		// Counts above the limit are ignored rather than capped.
		if ( theCount <= itsWreckLimit )
		{
			itsWreckCount[theId] = theCount;
			itsUpdateMark();
		}
	}

	public void SetEquippedArm( int theIndex, int theEquippedArm )
	{
		// Only slots 1 to 12 can be set; slot 0 keeps the default arm and slots 13 and 14 keep
		// what was loaded.
		if ( ( 0 < theIndex ) && ( theIndex < 13 ) )
		{
			itsEquippedArm[theIndex] = theEquippedArm;
			itsUpdateMark();
		}
	}

	public int GetEquippedArm( int theIndex )
	{
		return itsEquippedArm[theIndex];
	}

	public bool RigLevelUp()
	{
		bool tRet = false;

		if ( itsCurrentRigLevel < itsNextRigLevel )
		{
			// Jumps straight to the next rig level rather than stepping.
			itsCurrentRigLevel = itsNextRigLevel;

			tRet = true;
			itsUpdateMark();
		}

		return tRet;
	}

	public void SetRigLevel( enumArmamentRigLevel theCurrentLevel, enumArmamentRigLevel theNextLevel )
	{
		itsCurrentRigLevel = theCurrentLevel;
		itsNextRigLevel = theNextLevel;
		itsUpdateMark();
	}

	public void SetNextRigLevel( enumArmamentRigLevel theRigLevel )
	{
		if ( itsNextRigLevel < theRigLevel )
		{
			itsNextRigLevel = theRigLevel;
			itsUpdateMark();
		}
	}

	public enumArmamentRigLevel GetRigLevel()
	{
		return itsCurrentRigLevel;
	}

	public int GetRigCount()
	{
		// Any level below RIG13, including INIT, gives 10.
		return ( itsCurrentRigLevel == enumArmamentRigLevel.RIG13 ) ? 13 : 10;
	}

	public void AddOccurrence( int theId )
	{
		// Stops at the id or at the first free slot; a duplicate only logs, and when all 100 slots
		// are filled the id is not recorded.
		for ( int tIndex = 0; tIndex < 100; tIndex++ )
		{
			if ( itsOccurrence[tIndex] == theId )
			{
				LogHandler.DisplayLog( "Armament AddOccurrence Already " + theId );
				break;
			}
			else if ( itsOccurrence[tIndex] == 127 )
			{
				itsOccurrence[tIndex] = theId;
				itsUpdateMark();
				LogHandler.DisplayLog( "Armament AddOccurrence Add " + theId + " " + tIndex );
				break;
			}
		}
	}

	public int GetOccurrence( int theIndex )
	{
		return itsOccurrence[theIndex];
	}
}
