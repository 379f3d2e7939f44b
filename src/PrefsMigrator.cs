/*
 * On application quit, copies each of nine legacy PlayerPrefs save slots into the matching
 * GameStatus1 to GameStatus9 entry of the GameStatusHolder on the same GameObject. A slot is
 * migrated when its entry does not exist yet or was loaded with a prefs revision below 1.
 * Otherwise the opened entry is discarded.
 */
using UnityEngine;

public class PrefsMigrator : MonoBehaviour
{
	private readonly string[] itsFileNameTable = { "GameStatus1", "GameStatus2", "GameStatus3", "GameStatus4", "GameStatus5", "GameStatus6", "GameStatus7", "GameStatus8", "GameStatus9", };
	void OnApplicationQuit()
	{
		MigrateStatus();
	}
	private void MigrateStatus()
	{
		GameStatusHolder theStatusHolder = GetComponent<GameStatusHolder>();
		GameStatusMigrator theMigrator = GetComponent<GameStatusMigrator>();
		LogHandler.DisplayLog("Migrate start");
		for(int theOldIndex = 0; theOldIndex < 9; theOldIndex++)
		{
			LogHandler.DisplayLog("Migrate try " + (theOldIndex + 1));
			string theOldEntryName = theMigrator.TestOldStatus(theOldIndex);
			if(theOldEntryName != string.Empty)
			{
				// Old slot i and table entry i belong together, so index 0 pairs UserPrefs_1_ with
				// GameStatus1.
				string theFileName = itsFileNameTable[theOldIndex];
				if(theStatusHolder.TestEntryName(theFileName) == string.Empty)
				{
					LogHandler.DisplayLog("Migrate hit(new) " + theOldEntryName);
					theStatusHolder.MakeEntry(theFileName, theOldEntryName);
					theStatusHolder.OpenStatus(theFileName);
					theMigrator.LoadOldStatus(theStatusHolder, theOldIndex);
					theStatusHolder.CloseStatus();
				}
				else
				{
					theStatusHolder.OpenStatus(theFileName);
					if(theStatusHolder.RefLoadPrefsRevision() < 1)
					{
						// The open entry is closed before MakeEntry runs and opened again before
						// the legacy data is loaded.
						theStatusHolder.CloseStatus();
						LogHandler.DisplayLog("Migrate hit(update) " + theOldEntryName);
						theStatusHolder.MakeEntry(theFileName, theOldEntryName);
						theStatusHolder.OpenStatus(theFileName);
						theMigrator.LoadOldStatus(theStatusHolder, theOldIndex);
						theStatusHolder.CloseStatus();
					}
					else
					{
						LogHandler.DisplayLog("Migrate rejected " + theOldEntryName);
						theStatusHolder.DiscardStatus();
					}
				}
			}
		}
		LogHandler.DisplayLog("Migrate done");
	}
}
