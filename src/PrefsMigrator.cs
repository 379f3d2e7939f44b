using UnityEngine;

public class PrefsMigrator : MonoBehaviour
{
	private readonly string[] itsFileNameTable = { "GameStatus1", "GameStatus2", "GameStatus3", "GameStatus4", "GameStatus5", "GameStatus6", "GameStatus7", "GameStatus8", "GameStatus9", };
	/// <summary>
	/// Migration runs on quit, so old slots are copied as the game exits.
	/// </summary>
	void OnApplicationQuit()
	{
		MigrateStatus();
	}
	private void MigrateStatus()
	{
		GameStatusHolder itsUserData = GetComponent<GameStatusHolder>();
		GameStatusMigrator itsMigrator = GetComponent<GameStatusMigrator>();
		LogHandler.DisplayLog("Migrate start");
		for(int theOldIndex = 0; theOldIndex < 9; theOldIndex++)
		{
			LogHandler.DisplayLog("Migrate try " + (theOldIndex + 1));
			string theOldEntryName = itsMigrator.TestOldStatus(theOldIndex);
			// Only old slots with an entry name are migrated. Old slot n goes to file
			// GameStatus(n+1).
			if(theOldEntryName != string.Empty)
			{
				string theFileName = itsFileNameTable[theOldIndex];
				if(itsUserData.TestEntryName(theFileName) == string.Empty)
				{
					LogHandler.DisplayLog("Migrate hit(new) " + theOldEntryName);
					itsUserData.MakeEntry(theFileName, theOldEntryName);
					itsUserData.OpenStatus(theFileName);
					itsMigrator.LoadOldStatus(itsUserData, theOldIndex);
					itsUserData.CloseStatus();
				}
				else
				{
					itsUserData.OpenStatus(theFileName);
					// Existing files with prefs revision below 1 are re-created from the old data;
					// newer files are kept and the opened status is discarded.
					if(itsUserData.RefLoadPrefsRevision() < 1)
					{
						// The status is closed before MakeEntry recreates the file, then reopened
						// to load into it.
						itsUserData.CloseStatus();
						LogHandler.DisplayLog("Migrate hit(update) " + theOldEntryName);
						itsUserData.MakeEntry(theFileName, theOldEntryName);
						itsUserData.OpenStatus(theFileName);
						itsMigrator.LoadOldStatus(itsUserData, theOldIndex);
						itsUserData.CloseStatus();
					}
					else
					{
						LogHandler.DisplayLog("Migrate rejected " + theOldEntryName);
						itsUserData.DiscardStatus();
					}
				}
			}
		}
		LogHandler.DisplayLog("Migrate done");
	}
}
