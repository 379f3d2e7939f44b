using UnityEngine;

/// <summary>
/// Message log as 9-bit ids in arrival order, ended by 511. An unread entry is stored as id + 250,
/// so ids must stay below 250 and unread ones below 261.
/// </summary>
public class GameStatusMail : GameStatus
{
	int[] itsMailLog = new int[1024];

	readonly int itsUnreadShift = 250;

	public override void InitializeStatus()
	{
		for ( int tIndex = 0; tIndex < 1024; tIndex++ )
		{
			itsMailLog[tIndex] = 511;
		}

		itsMailLog[0] = 218 + itsUnreadShift;
		itsMailLog[1] = 219 + itsUnreadShift;
		itsMailLog[2] = 220 + itsUnreadShift;
		itsMailLog[3] = GlobalData.DefaultArm + itsUnreadShift;
	}

	public override void LoadStatus()
	{
		// The default entries of InitializeStatus would otherwise stay behind a shorter log.
		ClearMailLog();

		for ( int tIndex = 0; tIndex <= 1024; tIndex++ )
		{
			// A 511 terminator stops the read. The bound is one past the log, so a full log of
			// 1024 entries still reads the terminator that SaveStatus always writes.
			int tId = itsGetInt( 9 );
			if ( tId == 511 )
			{
				break;
			}

			itsMailLog[tIndex] = tId;
		}
	}
	
	public override bool SaveStatus()
	{
		bool tEnableSave = true;
		
		for ( int tIndex = 0; tIndex < 1024; tIndex++ )
		{
			if ( itsMailLog[tIndex] == 511 )
			{
				break;
			}
			
			itsSetInt( itsMailLog[tIndex], 9 );
		}
		
		itsSetInt( 511, 9 );
		
		return tEnableSave;
	}

	public void AddMailLog( int theMailId, bool theUnreadFlag )
	{
		for ( int tIndex = 0; tIndex < 1024; tIndex++ )
		{
			if ( itsMailLog[tIndex] == 511 )
			{
				LogHandler.DisplayLog( "AddMailLog " + theMailId + " at " + tIndex );
				itsMailLog[tIndex] = theUnreadFlag ? ( theMailId + itsUnreadShift ) : theMailId;
				itsUpdateMark();

				break;
			}
		}
	}

	/// <summary>
	/// Returns the plain id. With theReadFlag set, it also marks the entry as read.
	/// </summary>
	public int GetMailLog( int theLogPosition, bool theReadFlag )
	{
		int tMailId = itsMailLog[theLogPosition];
		LogHandler.DisplayLog( "GetMailLog " + theLogPosition + " " + theReadFlag + " .. " + tMailId );

		if ( itsUnreadShift <= tMailId )
		{
			tMailId -= itsUnreadShift;
			LogHandler.DisplayLog( " unread " + tMailId );

			if ( theReadFlag )
			{
				itsMailLog[theLogPosition] = tMailId;
				itsUpdateMark();

				LogHandler.DisplayLog( "  update" );
			}
		}

		return tMailId;
	}

	public int GetUnreadCount()
	{
		int tCount = 0;

		for ( int tIndex = 0; tIndex < 1024; tIndex++ )
		{
			if ( itsMailLog[tIndex] == 511 )
			{
				break;
			}

			if ( itsUnreadShift <= itsMailLog[tIndex] )
			{
				tCount += 1;
			}
		}

		return tCount;
	}

	/// <summary>
	/// Compacts the log in place, dropping read ids 201..210 and keeping order. Unread entries are
	/// never below 250, so they are always kept.
	/// </summary>
	public void ResetMailLog()
	{
		int tListShift = 0;

		// The end of a full log reads as a terminator, so its vacated tail is filled too.
		for ( int tIndex = 0; tIndex <= 1024; tIndex++ )
		{
			int tMailId = ( tIndex < 1024 ) ? itsMailLog[tIndex] : 511;

			if ( tMailId == 511 )
			{
				// Fills the vacated tail with the terminator.
				for ( ; tListShift < tIndex; tListShift++ )
				{
					itsMailLog[tListShift] = 511;
				}

				break;
			}
			else if ( ( tMailId <= 200 ) || ( 211 <= tMailId ) )
			{
				if ( tListShift < tIndex )
				{
					itsMailLog[tListShift] = tMailId;
				}

				tListShift += 1;
			}
		}
	}

	/// <summary>
	/// Does not set the update mark.
	/// </summary>
	public void ClearMailLog()
	{
		for ( int tIndex = 0; tIndex < 1024; tIndex++ )
		{
			itsMailLog[tIndex] = 511;
		}
	}
}
