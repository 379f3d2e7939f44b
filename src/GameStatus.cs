/*
 * Base for one saved section of game state. Setup hands it callbacks into the holder's bit stream:
 * the int reader takes a bit count, and the int writer takes a value then a bit count. The virtual
 * defaults keep nothing, and a false SaveStatus makes the holder drop the section's id from the
 * file.
 */
using UnityEngine;

public class GameStatus 
{
	int itsId;
	protected System.Func<int, int> itsGetInt;
	protected System.Func<bool> itsGetBool;
	protected System.Action<int, int> itsSetInt;
	protected System.Action<bool> itsSetBool;
	protected System.Action itsUpdateMark;

	public void Setup( int theId, System.Func<int, int> theGetInt, System.Func<bool> theGetBool, System.Action<int, int> theSetInt, System.Action<bool> theSetBool, System.Action theUpdateMark )
	{
		itsId = theId;
		itsGetInt = theGetInt;
		itsGetBool = theGetBool;
		itsSetInt = theSetInt;
		itsSetBool = theSetBool;
		itsUpdateMark = theUpdateMark;
	}

	public virtual void InitializeStatus()
	{
	}

	public virtual void LoadStatus()
	{
	}

	public virtual bool SaveStatus()
	{
		return false;
	}
}
