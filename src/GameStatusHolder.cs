/*
 * Owns one save file and the game's state sections, reading the file into them on open and writing
 * them back on close. The file starts with a byte header (0xFF, 0, a revision byte, the name
 * length, then the UTF-8 entry name). A bit stream follows with audio volume, meddler mode and
 * walk speed, then sections each prefixed by a 4-bit slot index, ending with 15. Every section
 * reads and writes through the GetSave and SetSave methods, which share itsWorkData and
 * itsWorkOffset and work only in the OPEN and CLOSE phases respectively. Any change sets
 * itsDataUpdateFlag, which decides whether CloseStatus writes.
 */
using UnityEngine;
using System;
using System.Text;

public class GameStatusHolder : MonoBehaviour
{
	enum enumStatusHolderPhase
	{
		INIT,
		STANDBY,
		OPEN,
		ACTIVE,
		CLOSE
	}

	bool itsDataAvailFlag;
	bool itsDataUpdateFlag;
	UserDataManager itsUserData;
	string itsFileName;
	string itsEntryName;
	int itsAudioVolume;
	bool itsMeddlerMode;
	int itsWalkSpeed;
	enumStatusHolderPhase itsPhase;
	byte[] itsWorkData;
	int itsWorkOffset;

	readonly byte itsPrefsRevision = 1;
	int itsLoadPrefsRevision = -1;
	/// <summary>
	/// The slot index is also the section id in the file; 4 bits allow 0 to 14, since 15 ends the
	/// list.
	/// </summary>
	GameStatus[] itsGameStatus = new GameStatus[15];

	readonly int itsDefaultAudioVolume = 60;
	readonly bool itsDefaultMeddlerMode = true;
	readonly int itsDefaultWalkSpeed = 4;

	void Awake()
	{
		itsUserData = GetComponent<UserDataManager>();
		// Slots 0 to 6 must match the Ref accessors below.
		itsGameStatus[0] = new GameStatusArmament();
		itsGameStatus[1] = new GameStatusNpc();
		itsGameStatus[2] = new GameStatusSortie();
		itsGameStatus[3] = new GameStatusCatalog();
		itsGameStatus[4] = new GameStatusMail();
		itsGameStatus[5] = new GameStatusStrategy();
		itsGameStatus[6] = new GameStatusWeakling();

		// Plain GameStatus fillers return false from SaveStatus, so their ids never reach the
		// file.
		for ( int tIndex = 7; tIndex < 15; tIndex++ )
		{
			itsGameStatus[tIndex] = new GameStatus();
		}

		for ( int tIndex = 0; tIndex < 15; tIndex++ )
		{
			itsGameStatus[tIndex].Setup( tIndex, GetSaveInt, GetSaveBool, SetSaveInt, SetSaveBool, SetUpdateMark );
		}

		itsPhase = enumStatusHolderPhase.STANDBY;
	}

	public string TestEntryName( string theFileName )
	{
		string tEntryName = string.Empty;

		itsUserData.SetFileName( theFileName );
		itsWorkData = itsUserData.ReadBytes();

		// Applies the same header checks as LoadStatus, but returns only the name, or an empty
		// string when the file is missing, too short or malformed.
		if ( ( itsWorkData != null ) && ( 4 < itsWorkData.Length ) )
		{
			int tNameLength = itsWorkData[3];
			// The name must be non-empty, and the 4 header bytes, the name and at least 2 more
			// bytes must fit in the data.
			if ( ( itsWorkData[0] == 0xFF ) && ( itsWorkData[1] == 0 ) &&
			     ( 0 < tNameLength ) && ( ( tNameLength + 6 ) <= itsWorkData.Length ) )
			{
				byte[] tBuffer = new byte[tNameLength];
				for ( int i = 0; i < tNameLength; i++ )
				{
					tBuffer[i] = itsWorkData[4 + i];
				}

				tEntryName = System.Text.Encoding.UTF8.GetString( tBuffer );
			}
		}

		return tEntryName;
	}

	public void OpenStatus( string theFileName )
	{
		// OPEN must be set before LoadStatus, because GetSaveInt and GetSaveBool return 0 and
		// false in any other phase.
		itsPhase = enumStatusHolderPhase.OPEN;
		itsFileName = theFileName;
		itsDataUpdateFlag = false;
		
		LoadStatus();
		
		itsPhase = enumStatusHolderPhase.ACTIVE;
	}
	
	public void CloseStatus()
	{
		// CLOSE lets SetSaveInt and SetSaveBool write during SaveStatus.
		itsPhase = enumStatusHolderPhase.CLOSE;
		
		// Nothing is written unless data is available and something has marked an update since
		// opening.
		if ( itsDataAvailFlag && itsDataUpdateFlag )
		{
			SaveStatus();
		}
		
		itsDataAvailFlag = false;
		itsDataUpdateFlag = false;
		itsFileName = string.Empty;
		
		itsPhase = enumStatusHolderPhase.STANDBY;
	}
	
	public void DiscardStatus()
	{
		// Drops unsaved changes by clearing the flags without writing.
		itsPhase = enumStatusHolderPhase.CLOSE;
		
		itsDataAvailFlag = false;
		itsDataUpdateFlag = false;
		itsFileName = string.Empty;
		
		itsPhase = enumStatusHolderPhase.STANDBY;
	}

	void SetUpdateMark()
	{
		itsDataUpdateFlag = true;
	}

	void LoadStatus()
	{
		// Sections are reset first, so anything the file omits keeps its default.
		foreach ( GameStatus tStatus in itsGameStatus )
		{
			tStatus.InitializeStatus();
		}

		itsDataAvailFlag = false;
		itsUserData.SetFileName( itsFileName );
		itsWorkData = itsUserData.ReadBytes();

		if ( ( itsWorkData != null ) && ( 4 < itsWorkData.Length ) )
		{
			int tLength = itsWorkData.Length;
			int tNameLength = itsWorkData[3];
			if ( ( itsWorkData[0] == 0xFF ) && ( itsWorkData[1] == 0 ) && ( 0 < tNameLength ) )
			{
				// The revision is recorded even if the length check below fails.
				itsLoadPrefsRevision = itsWorkData[2];

				if ( ( tNameLength + 6 ) <= tLength )
				{
					byte[] tBuffer = new byte[tNameLength];
					for ( int i = 0; i < tNameLength; i++ )
					{
						tBuffer[i] = itsWorkData[4 + i];
					}

					itsEntryName = System.Text.Encoding.UTF8.GetString( tBuffer );
					itsDataAvailFlag = true;

					// The bit position just past the name: a 5-byte name starts the stream at bit
					// 72.
					itsWorkOffset = ( 4 + tNameLength ) * 8;
				}
			}
		}

		if ( itsDataAvailFlag )
		{
			itsAudioVolume = GetSaveInt( 7 );
			itsMeddlerMode = GetSaveBool();
			itsWalkSpeed = GetSaveInt( 4 );

			try
			{
				while ( true )
				{
					// Section ids are read until 15 appears; a section absent from the file keeps
					// its initialized state.
					int tId = GetSaveInt( 4 );

					if ( tId == 15 )
					{
						break;
					}

					itsGameStatus[tId].LoadStatus();
				}
			}
			catch ( Exception e )
			{
				// Any read failure, such as a bit position past the buffer, resets every section
				// but keeps the settings already read, and marks an update so that CloseStatus
				// rewrites the file.
				if ( Application.isEditor )
				{
					LogHandler.DisplayLog( "Loading status failed. " + e.Message );
				}

				foreach ( GameStatus tStatus in itsGameStatus )
				{
					tStatus.InitializeStatus();
				}

				itsDataUpdateFlag = true;
			}

			LogHandler.DisplayLog( "LoadLength " + itsWorkOffset + "(" + itsLoadPrefsRevision + ")" );
		}
		else
		{
			// A missing or malformed file still counts as available with defaults, so closing
			// after a change writes a file under the name "ERROR".
			itsEntryName = "ERROR";
			itsLoadPrefsRevision = -1;
			itsAudioVolume = itsDefaultAudioVolume;
			itsMeddlerMode = itsDefaultMeddlerMode;
			itsWalkSpeed = itsDefaultWalkSpeed;
			itsDataAvailFlag = true;

			LogHandler.DisplayLog( "Load data not avail." );
		}
	}

	int GetSaveInt( int theSaveLength )
	{
		if ( itsPhase == enumStatusHolderPhase.OPEN )
		{
			// Reads theSaveLength bits and advances past them, so sections must read their fields
			// in exactly the order and widths they were written.
			int tRet = BitArrayUtil.GetInt( itsWorkData, itsWorkOffset, theSaveLength );
			itsWorkOffset += theSaveLength;

			return tRet;
		}
		else
		{
			LogHandler.DisplayLog( "ERR: GetSaveInt at wrong timing." );
			return 0;
		}
	}

	bool GetSaveBool()
	{
		if ( itsPhase == enumStatusHolderPhase.OPEN )
		{
			bool tRet = BitArrayUtil.GetBit( itsWorkData, itsWorkOffset );
			itsWorkOffset += 1;

			return tRet;
		}
		else
		{
			LogHandler.DisplayLog( "ERR: GetSaveBool at wrong timing." );
			return false;
		}
	}

	void SaveStatus()
	{
		byte[] tBuffer = System.Text.Encoding.UTF8.GetBytes( itsEntryName );
		int tNameLength = tBuffer.Length;

		// A fixed 4096-byte buffer holds 32768 bits; a write past it throws from
		// BitArrayUtil.SetBit.
		itsWorkData = new byte[4096];
		itsWorkData[0] = 0xFF;
		itsWorkData[1] = 0;
		itsWorkData[2] = itsPrefsRevision;
		itsWorkData[3] = (byte)tNameLength;

		for ( int tIndex = 0; tIndex < tNameLength; tIndex++ )
		{
			itsWorkData[4 + tIndex] = tBuffer[tIndex];
		}

		itsWorkOffset = ( 4 + tNameLength ) * 8;

		SetSaveInt( itsAudioVolume, 7 );
		SetSaveBool( itsMeddlerMode );
		SetSaveInt( itsWalkSpeed, 4 );

		for ( int tIndex = 0; tIndex < 15; tIndex++ )
		{
			// Each section's index goes ahead of its data; when the section returns false, the
			// offset moves back 4 bits so the next index overwrites it.
			SetSaveInt( tIndex, 4 );
			if ( !itsGameStatus[tIndex].SaveStatus() )
			{
				itsWorkOffset -= 4;
			}
		}

		SetSaveInt( 15, 4 );
		LogHandler.DisplayLog( "SaveLength " + itsWorkOffset );
		
		// The whole 4096-byte buffer is passed on, not just the bits used.
		itsUserData.WriteBytes( itsWorkData );
	}

	void SetSaveInt( int theSaveValue, int theSaveLength )
	{
		// Writes outside CLOSE are refused with only a log, which is why MakeEntry switches to
		// CLOSE around its SaveStatus call.
		if ( itsPhase == enumStatusHolderPhase.CLOSE )
		{
			BitArrayUtil.SetInt( itsWorkData, itsWorkOffset, theSaveLength, theSaveValue );
			itsWorkOffset += theSaveLength;
		}
		else
		{
			LogHandler.DisplayLog( "ERR: SetSaveInt at wrong timing." );
		}
	}

	void SetSaveBool( bool theSaveValue )
	{
		if ( itsPhase == enumStatusHolderPhase.CLOSE )
		{
			BitArrayUtil.SetBit( itsWorkData, itsWorkOffset, theSaveValue );
			itsWorkOffset += 1;
		}
		else
		{
			LogHandler.DisplayLog( "ERR: SetSaveBool at wrong timing." );
		}
	}

	public void MakeEntry( string theFileName, string theEntryName )
	{
		// Creates a file only when no data is available, writing defaults under the new name at
		// once; the phase returns to STANDBY and itsDataAvailFlag stays false.
		if ( !itsDataAvailFlag )
		{
			itsUserData.SetFileName( theFileName );
			itsEntryName = theEntryName;
			itsAudioVolume = itsDefaultAudioVolume;
			itsMeddlerMode = itsDefaultMeddlerMode;
			itsWalkSpeed = itsDefaultWalkSpeed;

			foreach ( GameStatus tStatus in itsGameStatus )
			{
				tStatus.InitializeStatus();
			}
			
			itsPhase = enumStatusHolderPhase.CLOSE;
			SaveStatus();
			itsPhase = enumStatusHolderPhase.STANDBY;
		}
	}

	public void SetEntryName( string theEntryName )
	{
		if ( itsDataAvailFlag )
		{
			itsEntryName = theEntryName;
			itsDataUpdateFlag = true;
		}
	}

	public string GetEntryName()
	{
		return itsEntryName;
	}

	public bool RefDataAvail()
	{
		return itsDataAvailFlag;
	}

	public void SetAudioVolume( int theValue )
	{
		// The range 0..100 fits the 7-bit field.
		itsAudioVolume = Mathf.Clamp( theValue, 0, 100 );
		itsDataUpdateFlag = true;
	}

	public int GetAudioVolume()
	{
		return itsAudioVolume;
	}

	public void SetMeddlerMode( bool theValue )
	{
		itsMeddlerMode = theValue;
		itsDataUpdateFlag = true;
	}

	public bool GetMeddlerMode()
	{
		return itsMeddlerMode;
	}

	public void SetWalkSpeed( int theValue )
	{
		// The range 0..8 fits the 4-bit field.
		itsWalkSpeed = Mathf.Clamp( theValue, 0, 8 );
		itsDataUpdateFlag = true;
	}

	public int GetWalkSpeed()
	{
		return itsWalkSpeed;
	}

	public GameStatusArmament RefArmamentStatus()
	{
		return itsGameStatus[0] as GameStatusArmament;
	}

	public GameStatusNpc RefNpcStatus()
	{
		return itsGameStatus[1] as GameStatusNpc;
	}

	public GameStatusSortie RefSortieStatus()
	{
		return itsGameStatus[2] as GameStatusSortie;
	}

	public GameStatusCatalog RefCatalogStatus()
	{
		return itsGameStatus[3] as GameStatusCatalog;
	}

	public GameStatusMail RefMailStatus()
	{
		return itsGameStatus[4] as GameStatusMail;
	}

	public GameStatusStrategy RefStrategyStatus()
	{
		return itsGameStatus[5] as GameStatusStrategy;
	}

	public GameStatusWeakling RefWeaklingStatus()
	{
		return itsGameStatus[6] as GameStatusWeakling;
	}

	public int RefLoadPrefsRevision()
	{
		// -1 when no valid file was loaded.
		return itsLoadPrefsRevision;
	}
}
