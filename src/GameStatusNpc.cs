/*
 * Keeps an encounter count and two option values for each of seven ids and saves them as a sparse
 * list of records through the GameStatus itsGetInt and itsSetInt helpers. The setters clamp their
 * values and call itsUpdateMark after each change.
 */
using UnityEngine;

public class GameStatusNpc : GameStatus
{
	private int[] itsEncounterCount = new int[7];
	private int[] itsOption1 = new int[7];
	private int[] itsOption2 = new int[7];
	public override void InitializeStatus()
	{
		for(var index = 0; index < itsEncounterCount.Length; index++)
		{
			itsEncounterCount[index] = 0;
		}
		for(var index = 0; index < itsOption1.Length; index++)
		{
			itsOption1[index] = 0;
		}
		for(var index = 0; index < itsOption2.Length; index++)
		{
			itsOption2[index] = 0;
		}
	}
	public override void LoadStatus()
	{
		while(true)
		{
			// Records are read until the id 15 terminator that SaveStatus appends. Fields come
			// back in the same order and widths they were written.
			int theId = itsGetInt(4);
			if(theId == 15)
			{
				break;
			}
			itsEncounterCount[theId] = itsGetInt(10);
			itsOption1[theId] = itsGetInt(8);
			itsOption2[theId] = itsGetInt(8);
		}
	}
	public override bool SaveStatus()
	{
		bool theSavedFlag = false;
		// Only slots with a nonzero field are written. When all slots are zero, nothing is
		// written, not even the terminator, and false is returned.
		for(int theId = 0; theId < 7; theId++)
		{
			if(0 < itsEncounterCount[theId] || 0 < itsOption1[theId] || 0 < itsOption2[theId])
			{
				itsSetInt(theId, 4);
				itsSetInt(itsEncounterCount[theId], 10);
				itsSetInt(itsOption1[theId], 8);
				itsSetInt(itsOption2[theId], 8);
				theSavedFlag = true;
			}
		}
		if(theSavedFlag)
		{
			itsSetInt(15, 4);
		}
		return(theSavedFlag);
	}
	public int CountEncounter(int theId)
	{
		// Counting stops at 1000, the same cap SetEncounter uses, and no mark is set once the cap
		// is reached.
		if(itsEncounterCount[theId] < 1000)
		{
			itsEncounterCount[theId]++;
			itsUpdateMark();
		}
		return(itsEncounterCount[theId]);
	}
	public int RefEncounter(int theId)
	{
		return(itsEncounterCount[theId]);
	}
	public int GetOption1(int theId)
	{
		return(itsOption1[theId]);
	}
	public int GetOption2(int theId)
	{
		return(itsOption2[theId]);
	}
	public void SetEncounter(int theId, int theValue)
	{
		itsEncounterCount[theId] = Mathf.Clamp(theValue, 0, 1000);
		itsUpdateMark();
	}
	public void SetOption1(int theId, int theValue)
	{
		itsOption1[theId] = Mathf.Clamp(theValue, 0, 255);
		itsUpdateMark();
	}
	public void SetOption2(int theId, int theValue)
	{
		itsOption2[theId] = Mathf.Clamp(theValue, 0, 255);
		itsUpdateMark();
	}
}
