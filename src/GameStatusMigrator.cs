using UnityEngine;

/// <summary>
/// Copies one old preference slot into a GameStatusHolder; each group is read only if its entry
/// exists and has enough values, so a missing or short entry leaves the new status untouched.
/// </summary>
public class GameStatusMigrator : MonoBehaviour
{
	private int[] theOldPrefs;
	private string thePrefsKeyMain;
	private readonly string itsPrefsKeyHeader = "UserPrefs_";
	/// <summary>
	/// Returns the old slot's entry name, or empty when that slot was never used; slot index 0 maps
	/// to key prefix "UserPrefs_1_".
	/// </summary>
	public string TestOldStatus(int theIndex)
	{
		return(PlayerPrefs.GetString(itsPrefsKeyHeader + (theIndex + 1).ToString("D1") + "_EntryName", string.Empty));
	}
	public void LoadOldStatus(GameStatusHolder theStatusHolder, int theIndex)
	{
		// All later GetOldPrefs keys are built on this prefix, so it must be set before any of
		// them.
		thePrefsKeyMain = itsPrefsKeyHeader + (theIndex + 1).ToString("D1") + "_";
		// Config
		GetOldPrefs("99B00");
		if(theOldPrefs != null && 2 <= theOldPrefs.Length)
		{
			int theValue = theOldPrefs[0];
			// Values of 1000 and up are taken as linear: 1500 gives (1500 - 1000) / 10 = 50.
			// Smaller values go through a log curve: 100 gives log base 101 of 101, times 100, so
			// 100.
			if(1000 <= theValue)
			{
				theStatusHolder.SetAudioVolume((theValue - 1000) / 10);
			}
			else
			{
				theStatusHolder.SetAudioVolume(Mathf.RoundToInt(Mathf.Log(theValue + 1.0f, 101.0f) * 100.0f));
			}
			theStatusHolder.SetMeddlerMode(0 < theOldPrefs[1]);
		}
		GetOldPrefs("99B01");
		if(theOldPrefs != null && 1 <= theOldPrefs.Length)
		{
			// The old walk speed is stored one higher than the new one.
			theStatusHolder.SetWalkSpeed((int)theOldPrefs[0] - 1);
		}
		// Armament
		GameStatusArmament theArmamentStatus = theStatusHolder.RefArmamentStatus();
		GetOldPrefs("01A00");
		if(theOldPrefs != null && 100 <= theOldPrefs.Length)
		{
			// The list ends at the first zero; later values are ignored.
			for(var index = 0; index < 100; index++)
			{
				if(theOldPrefs[index] == 0)
				{
					break;
				}
				theArmamentStatus.AddOccurrence(theOldPrefs[index]);
			}
		}
		GetOldPrefs("01A01");
		if(theOldPrefs != null && 2 <= theOldPrefs.Length)
		{
			// The two rig levels are stored in reverse order: index 1 is passed first.
			var theArm1 = (GameStatusArmament.enumArmamentRigLevel)theOldPrefs[1];
			var theArm2 = (GameStatusArmament.enumArmamentRigLevel)theOldPrefs[0];
			theArmamentStatus.SetRigLevel(theArm1, theArm2);
		}
		GetOldPrefs("01B00");
		if(theOldPrefs != null && 9 <= theOldPrefs.Length)
		{
			// Needs at least 9 values and uses at most 12; each value is an occurrence id that is
			// turned into an equipped slot numbered from 1.
			int theLength = Mathf.Min(theOldPrefs.Length, 12);
			for(var index = 0; index < theLength; index++)
			{
				theArmamentStatus.SetEquippedArm(index + 1, theArmamentStatus.GetOccurrence(theOldPrefs[index]));
			}
		}
		// Per-weapon entries "04A01" to "04A99"; a weapon is migrated only when its wreck count,
		// value 1, is positive.
		for(var index = 1; index < 100; index++)
		{
			GetOldPrefs("04A" + index.ToString("D2"));
			if(theOldPrefs != null && 3 <= theOldPrefs.Length && 0 < theOldPrefs[1])
			{
				theArmamentStatus.SetLevel(index, theOldPrefs[0], theOldPrefs[2]);
				theArmamentStatus.SetWreckCount(index, theOldPrefs[1]);
			}
		}
		// Npc
		GameStatusNpc theNpcStatus = theStatusHolder.RefNpcStatus();
		GetOldPrefs("05A02");
		if(theOldPrefs != null && 1 <= theOldPrefs.Length)
		{
			theNpcStatus.SetEncounter(0, theOldPrefs[0]);
		}
		GetOldPrefs("05A03");
		if(theOldPrefs != null && 1 <= theOldPrefs.Length)
		{
			theNpcStatus.SetEncounter(1, theOldPrefs[0]);
		}
		GetOldPrefs("05A04");
		if(theOldPrefs != null && 1 <= theOldPrefs.Length)
		{
			theNpcStatus.SetEncounter(2, theOldPrefs[0]);
		}
		GetOldPrefs("05A05");
		if(theOldPrefs != null && 1 <= theOldPrefs.Length)
		{
			theNpcStatus.SetEncounter(3, theOldPrefs[0]);
		}
		GetOldPrefs("05A06");
		if(theOldPrefs != null && 1 <= theOldPrefs.Length)
		{
			theNpcStatus.SetEncounter(4, theOldPrefs[0]);
		}
		// Extra options for encounter 4; option 1 is stored one higher in the old format and is
		// floored at 0.
		GetOldPrefs("05A99");
		if(theOldPrefs != null && 2 <= theOldPrefs.Length)
		{
			theNpcStatus.SetOption1(4, Mathf.Max((int)theOldPrefs[1] - 1, 0));
			theNpcStatus.SetOption2(4, theOldPrefs[0]);
		}
		GetOldPrefs("05A07");
		if(theOldPrefs != null && 4 <= theOldPrefs.Length)
		{
			theNpcStatus.SetEncounter(5, theOldPrefs[0]);
			theNpcStatus.SetOption1(5, theOldPrefs[3]);
			// The old option 2 is offset by 12 in the new numbering.
			theNpcStatus.SetOption2(5, theOldPrefs[2] + 12);
		}
		GetOldPrefs("05A08");
		if(theOldPrefs != null && 3 <= theOldPrefs.Length)
		{
			theNpcStatus.SetEncounter(6, theOldPrefs[0]);
			theNpcStatus.SetOption1(6, theOldPrefs[2]);
		}
		// Sortie
		GameStatusSortie theSortieStatus = theStatusHolder.RefSortieStatus();
		GetOldPrefs("00A00");
		if(theOldPrefs != null && 4 <= theOldPrefs.Length)
		{
			theSortieStatus.SetShortLevel(theOldPrefs[0]);
			theSortieStatus.SetCurrentArea(theOldPrefs[1]);
			// The last area starts equal to the current area.
			theSortieStatus.SetLastArea(theOldPrefs[1]);
			// SetCurrentArea clamps against the short level, so the short level has to be set
			// first.
			theSortieStatus.SetAreaWreck(theOldPrefs[2]);
			theSortieStatus.SetClearCount(theOldPrefs[3]);
		}
		GetOldPrefs("00A01");
		if(theOldPrefs != null && 2 <= theOldPrefs.Length)
		{
			theSortieStatus.SetTotalSortie(theOldPrefs[0]);
			// A signed streak: positive gives result 1, negative gives result 2 with its absolute
			// value, and zero resets both.
			if(0 < theOldPrefs[1])
			{
				theSortieStatus.SetLastResult(1);
				theSortieStatus.SetConsecutiveResult(theOldPrefs[1]);
			}
			else if(theOldPrefs[1] < 0)
			{
				theSortieStatus.SetLastResult(2);
				theSortieStatus.SetConsecutiveResult(-theOldPrefs[1]);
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
		if(theOldPrefs != null && 100 <= theOldPrefs.Length)
		{
			for(var index = 0; index < 100; index++)
			{
				if(theOldPrefs[index] == 0)
				{
					break;
				}
				theCatalogStatus.AddOccurrence(theOldPrefs[index]);
			}
		}
		// Mail
		GameStatusMail theMailStatus = theStatusHolder.RefMailStatus();
		GetOldPrefs("02A00");
		if(theOldPrefs != null && 1000 <= theOldPrefs.Length)
		{
			// The log is cleared only when an old mail list exists, so migrated mail replaces it
			// instead of adding to it.
			theMailStatus.ClearMailLog();
			for(var index = 0; index < 1000; index++)
			{
				if(theOldPrefs[index] == 0)
				{
					break;
				}
				LogHandler.DisplayLog("Mail " + theOldPrefs[index]);
				switch(theOldPrefs[index])
				{
				case 211:
				case 212:
				case 213:
				case 214:
				case 215:
				case 216:
				case 217:
					// These old ids are dropped and not migrated.
					continue;
				case 222:
				case 223:
				case 224:
					// Ids 222 to 224 move up by one and 225 becomes 222, which keeps the four ids
					// distinct after the shift.
					theMailStatus.AddMailLog(theOldPrefs[index] + 1, false);
					continue;
				case 225:
					theMailStatus.AddMailLog(222, false);
					continue;
				default:
					theMailStatus.AddMailLog(theOldPrefs[index], false);
					continue;
				}
			}
		}
		// Strategy
		GameStatusStrategy theStrategyStatus = theStatusHolder.RefStrategyStatus();
		GetOldPrefs("06A00");
		if(theOldPrefs != null && 2 <= theOldPrefs.Length)
		{
			// Only the second value holds the level; the first is ignored.
			theStrategyStatus.SetStrategyLevel(theOldPrefs[1]);
		}
		// Weakling
		GameStatusWeakling theWeaklingStatus = theStatusHolder.RefWeaklingStatus();
		GetOldPrefs("06A01");
		if(theOldPrefs != null && 3 <= theOldPrefs.Length)
		{
			// Data[0]: Weakling level
			// Data[2]: Weakling count
			theWeaklingStatus.SetAll(theOldPrefs[0], theOldPrefs[2]);
		}
	}
	/// <summary>
	/// Parses the whitespace-separated integers under the key into theOldPrefs, or sets it to null
	/// when the key is missing or empty or any token fails to parse.
	/// </summary>
	private void GetOldPrefs(string theKey)
	{
		string theStr = PlayerPrefs.GetString(thePrefsKeyMain + theKey, string.Empty);
		if(theStr == null || theStr == string.Empty)
		{
			theOldPrefs = null;
		}
		else
		{
			string[] theDataStr = theStr.Split();
			try
			{
				int theLength = theDataStr.Length;
				theOldPrefs = new int[theLength];
				for(int index = 0; index < theLength; index++)
				{
					theOldPrefs[index] = int.Parse(theDataStr[index]);
				}
			}
			catch(System.Exception)
			{
				theOldPrefs = null;
			}
		}
	}
}
