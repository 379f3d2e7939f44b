/*
 * Copies one legacy save slot from PlayerPrefs into the status objects of a GameStatusHolder.
 * LoadOldStatus sets the slot's key prefix, then calls GetOldPrefs for each legacy key and applies
 * the parsed itsOldPrefs array only when it is non-null and long enough. Each call overwrites the
 * shared array, so a block must use it before the next read. A missing or malformed key leaves
 * that part of the status unchanged.
 */
using UnityEngine;

public class GameStatusMigrator : MonoBehaviour
{
	private int[] itsOldPrefs;
	private string itsPrefsKeyMain;
	private readonly string itsPrefsKeyHeader = "UserPrefs_";
	public string TestOldStatus(int theIndex)
	{
		// Index 0 reads UserPrefs_1_EntryName; an empty result means the slot has no legacy save.
		return(PlayerPrefs.GetString(itsPrefsKeyHeader + (theIndex + 1).ToString("D1") + "_EntryName", string.Empty));
	}
	public void LoadOldStatus(GameStatusHolder theStatusHolder, int theIndex)
	{
		// Every GetOldPrefs key is appended to this prefix, so it must be set first: with index 0
		// the next read is UserPrefs_1_99B00.
		itsPrefsKeyMain = itsPrefsKeyHeader + (theIndex + 1).ToString("D1") + "_";
		// Config
		GetOldPrefs("99B00");
		if(itsOldPrefs != null && 2 <= itsOldPrefs.Length)
		{
			int theValue = itsOldPrefs[0];
			// Values of 1000 and up store the volume linearly, so 1500 gives 50. Smaller values go
			// through 100 times log base 101 of (value + 1), so 10 gives 52 and 100 gives 100.
			if(1000 <= theValue)
			{
				theStatusHolder.SetAudioVolume((theValue - 1000) / 10);
			}
			else
			{
				theStatusHolder.SetAudioVolume(Mathf.RoundToInt(Mathf.Log(theValue + 1.0f, 101.0f) * 100.0f));
			}
			theStatusHolder.SetMeddlerMode(0 < itsOldPrefs[1]);
		}
		GetOldPrefs("99B01");
		if(itsOldPrefs != null && 1 <= itsOldPrefs.Length)
		{
			theStatusHolder.SetWalkSpeed(itsOldPrefs[0] - 1);
		}
		// Armament
		GameStatusArmament theArmamentStatus = theStatusHolder.RefArmamentStatus();
		GetOldPrefs("01A00");
		if(itsOldPrefs != null && 100 <= itsOldPrefs.Length)
		{
			// The first 100 entries form a zero-terminated list. Adding stops at the first 0, and
			// a shorter array is ignored.
			for(var index = 0; index < 100; index++)
			{
				if(itsOldPrefs[index] == 0)
				{
					break;
				}
				theArmamentStatus.AddOccurrence(itsOldPrefs[index]);
			}
		}
		GetOldPrefs("01A01");
		if(itsOldPrefs != null && 2 <= itsOldPrefs.Length)
		{
			// The legacy order is reversed: element 1 is the current level and element 0 is the
			// next.
			var theCurrentRigLevel = (GameStatusArmament.enumArmamentRigLevel)itsOldPrefs[1];
			var theNextRigLevel = (GameStatusArmament.enumArmamentRigLevel)itsOldPrefs[0];
			theArmamentStatus.SetRigLevel(theCurrentRigLevel, theNextRigLevel);
		}
		GetOldPrefs("01B00");
		if(itsOldPrefs != null && 9 <= itsOldPrefs.Length)
		{
			// Needs at least 9 entries and uses at most 12. Entry i fills arm slot i + 1 with what
			// GetOccurrence returns for the stored value.
			int theLength = Mathf.Min(itsOldPrefs.Length, 12);
			for(var index = 0; index < theLength; index++)
			{
				theArmamentStatus.SetEquippedArm(index + 1, theArmamentStatus.GetOccurrence(itsOldPrefs[index]));
			}
		}
		for(var index = 1; index < 100; index++)
		{
			GetOldPrefs("04A" + index.ToString("D2"));
			// Covers keys 04A01 to 04A99. An entry applies only when element 1, the wreck count,
			// is positive.
			if(itsOldPrefs != null && 3 <= itsOldPrefs.Length && 0 < itsOldPrefs[1])
			{
				theArmamentStatus.SetLevel(index, itsOldPrefs[0], itsOldPrefs[2]);
				theArmamentStatus.SetWreckCount(index, itsOldPrefs[1]);
			}
		}
		// Npc
		GameStatusNpc theNpcStatus = theStatusHolder.RefNpcStatus();
		GetOldPrefs("05A02");
		if(itsOldPrefs != null && 1 <= itsOldPrefs.Length)
		{
			theNpcStatus.SetEncounter(0, itsOldPrefs[0]);
		}
		GetOldPrefs("05A03");
		if(itsOldPrefs != null && 1 <= itsOldPrefs.Length)
		{
			theNpcStatus.SetEncounter(1, itsOldPrefs[0]);
		}
		GetOldPrefs("05A04");
		if(itsOldPrefs != null && 1 <= itsOldPrefs.Length)
		{
			theNpcStatus.SetEncounter(2, itsOldPrefs[0]);
		}
		GetOldPrefs("05A05");
		if(itsOldPrefs != null && 1 <= itsOldPrefs.Length)
		{
			theNpcStatus.SetEncounter(3, itsOldPrefs[0]);
		}
		GetOldPrefs("05A06");
		if(itsOldPrefs != null && 1 <= itsOldPrefs.Length)
		{
			theNpcStatus.SetEncounter(4, itsOldPrefs[0]);
		}
		GetOldPrefs("05A99");
		if(itsOldPrefs != null && 2 <= itsOldPrefs.Length)
		{
			// Option 1 is stored one higher and floored at 0, so 0 or 1 gives 0 and 5 gives 4.
			theNpcStatus.SetOption1(4, Mathf.Max(itsOldPrefs[1] - 1, 0));
			theNpcStatus.SetOption2(4, itsOldPrefs[0]);
		}
		GetOldPrefs("05A07");
		if(itsOldPrefs != null && 4 <= itsOldPrefs.Length)
		{
			theNpcStatus.SetEncounter(5, itsOldPrefs[0]);
			theNpcStatus.SetOption1(5, itsOldPrefs[3]);
			// Option 2 carries an offset of 12, so a stored 3 becomes 15; SetOption2 still clamps
			// the sum to 0..255.
			theNpcStatus.SetOption2(5, itsOldPrefs[2] + 12);
		}
		GetOldPrefs("05A08");
		if(itsOldPrefs != null && 3 <= itsOldPrefs.Length)
		{
			theNpcStatus.SetEncounter(6, itsOldPrefs[0]);
			theNpcStatus.SetOption1(6, itsOldPrefs[2]);
		}
		// Sortie
		GameStatusSortie theSortieStatus = theStatusHolder.RefSortieStatus();
		GetOldPrefs("00A00");
		if(itsOldPrefs != null && 4 <= itsOldPrefs.Length)
		{
			// The short level is set first because SetCurrentArea clamps against it. The one
			// stored area feeds both the current and the last area.
			theSortieStatus.SetShortLevel(itsOldPrefs[0]);
			theSortieStatus.SetCurrentArea(itsOldPrefs[1]);
			theSortieStatus.SetLastArea(itsOldPrefs[1]);
			theSortieStatus.SetAreaWreck(itsOldPrefs[2]);
			theSortieStatus.SetClearCount(itsOldPrefs[3]);
		}
		GetOldPrefs("00A01");
		if(itsOldPrefs != null && 2 <= itsOldPrefs.Length)
		{
			theSortieStatus.SetTotalSortie(itsOldPrefs[0]);
			// Element 1 is a signed streak. Positive n gives result 1 with count n, negative n
			// gives result 2 with count -n (-3 gives 2 and 3), and zero clears both.
			if(0 < itsOldPrefs[1])
			{
				theSortieStatus.SetLastResult(1);
				theSortieStatus.SetConsecutiveResult(itsOldPrefs[1]);
			}
			else if(itsOldPrefs[1] < 0)
			{
				theSortieStatus.SetLastResult(2);
				theSortieStatus.SetConsecutiveResult(-itsOldPrefs[1]);
			}
			else
			{
				theSortieStatus.SetLastResult(0);
				theSortieStatus.SetConsecutiveResult(0);
			}
		}
		// Catalog
		GameStatusCatalog theCatalogStatus = theStatusHolder.RefCatalogStatus();
		GetOldPrefs("03A00");
		if(itsOldPrefs != null && 100 <= itsOldPrefs.Length)
		{
			for(var index = 0; index < 100; index++)
			{
				if(itsOldPrefs[index] == 0)
				{
					break;
				}
				theCatalogStatus.AddOccurrence(itsOldPrefs[index]);
			}
		}
		// Mail
		GameStatusMail theMailStatus = theStatusHolder.RefMailStatus();
		GetOldPrefs("02A00");
		if(itsOldPrefs != null && 1000 <= itsOldPrefs.Length)
		{
			// The log is cleared only after a full 1000-entry array has parsed, so a missing or
			// short key keeps the current mail log.
			theMailStatus.ClearMailLog();
			for(var index = 0; index < 1000; index++)
			{
				if(itsOldPrefs[index] == 0)
				{
					break;
				}
				LogHandler.DisplayLog("Mail " + itsOldPrefs[index]);
				// Legacy ids are remapped: 211 to 217 are dropped, 222 to 224 move up by one, 225
				// becomes 222, and any other id is kept.
				switch(itsOldPrefs[index])
				{
				case 211:
				case 212:
				case 213:
				case 214:
				case 215:
				case 216:
				case 217:
					continue;
				case 222:
				case 223:
				case 224:
					theMailStatus.AddMailLog(itsOldPrefs[index] + 1, false);
					continue;
				case 225:
					theMailStatus.AddMailLog(222, false);
					continue;
				default:
					theMailStatus.AddMailLog(itsOldPrefs[index], false);
					continue;
				}
			}
		}
		// Strategy
		GameStatusStrategy theStrategyStatus = theStatusHolder.RefStrategyStatus();
		GetOldPrefs("06A00");
		if(itsOldPrefs != null && 2 <= itsOldPrefs.Length)
		{
			theStrategyStatus.SetStrategyLevel(itsOldPrefs[1]);
		}
		// Weakling
		GameStatusWeakling theWeaklingStatus = theStatusHolder.RefWeaklingStatus();
		GetOldPrefs("06A01");
		if(itsOldPrefs != null && 3 <= itsOldPrefs.Length)
		{
			// Data[0]: Weakling level
			// Data[2]: Weakling count
			theWeaklingStatus.SetAll(itsOldPrefs[0], itsOldPrefs[2]);
		}
	}
	/// <summary>
	/// Parses the whitespace-separated integers under the key into itsOldPrefs, or sets it to null
	/// when the key is missing or empty or any token fails to parse.
	/// </summary>
	private void GetOldPrefs(string theKey)
	{
		string theStr = PlayerPrefs.GetString(itsPrefsKeyMain + theKey, string.Empty);
		if(theStr == null || theStr == string.Empty)
		{
			itsOldPrefs = null;
		}
		else
		{
			// Split() with no arguments splits on each whitespace character. Two separators in a
			// row therefore give an empty token, which fails to parse and nulls the whole array.
			string[] theDataStr = theStr.Split();
			try
			{
				int theLength = theDataStr.Length;
				itsOldPrefs = new int[theLength];
				for(int index = 0; index < theLength; index++)
				{
					itsOldPrefs[index] = int.Parse(theDataStr[index]);
				}
			}
			catch(System.Exception)
			{
				itsOldPrefs = null;
			}
		}
	}
}
