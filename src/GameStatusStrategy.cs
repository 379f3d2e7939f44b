/*
 * Stores one strategy level per save, written and read back as a single width-4 field. SaveStatus
 * returns true every time, so the field is always written.
 */
using UnityEngine;

public class GameStatusStrategy : GameStatus
{
	private int itsStrategyLevel;
	public override void InitializeStatus()
	{
		itsStrategyLevel = 0;
	}
	public override void LoadStatus()
	{
		itsStrategyLevel = itsGetInt(4);
	}
	public override bool SaveStatus()
	{
		bool theMarkFlag = true;
		itsSetInt(itsStrategyLevel, 4);
		return(theMarkFlag);
	}
	public void SetStrategyLevel(int theValue)
	{
		itsStrategyLevel = theValue;
		itsUpdateMark();
	}
	public int GetStrategyLevel()
	{
		return(itsStrategyLevel);
	}
}
