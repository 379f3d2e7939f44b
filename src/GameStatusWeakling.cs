/*
 * Keeps a weakling level and count, saved as two width-3 fields. They are written only when either
 * one is nonzero, and only then does SaveStatus return true.
 */
using UnityEngine;

public class GameStatusWeakling : GameStatus
{
	private int itsWeaklingLevel;
	private int itsWeaklingCount;
	public override void InitializeStatus()
	{
		itsWeaklingLevel = 0;
		itsWeaklingCount = 0;
	}
	public override void LoadStatus()
	{
		// Reads the two fields in the same order SaveStatus writes them.
		itsWeaklingLevel = itsGetInt(3);
		itsWeaklingCount = itsGetInt(3);
	}
	public override bool SaveStatus()
	{
		bool theSavedFlag = false;
		if(0 < itsWeaklingLevel || 0 < itsWeaklingCount)
		{
			itsSetInt(itsWeaklingLevel, 3);
			itsSetInt(itsWeaklingCount, 3);
			theSavedFlag = true;
		}
		return(theSavedFlag);
	}
	public void SetAll(int theWeaklingLevel, int theWeaklingCount)
	{
		itsWeaklingLevel = theWeaklingLevel;
		itsWeaklingCount = theWeaklingCount;
		itsUpdateMark();
	}
	public void SetWeaklingLevel(int theValue)
	{
		itsWeaklingLevel = theValue;
		itsUpdateMark();
	}
	public int GetWeaklingLevel()
	{
		return(itsWeaklingLevel);
	}
	public void CountWeakling()
	{
		// The count stops at 5 and marks the status only when it actually changes.
		if(itsWeaklingCount < 5)
		{
			itsWeaklingCount++;
			itsUpdateMark();
		}
	}
	public int GetWeaklingCount()
	{
		return(itsWeaklingCount);
	}
}
