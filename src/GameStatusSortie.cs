/*
 * Holds sortie progress for one save: clears, short level, current and last area, total sorties,
 * area wrecks, and the last result with its streak length. LoadStatus and SaveStatus move the
 * eight fields in the same fixed order and widths. The mutators cap or clamp each value and then
 * call itsUpdateMark.
 */
using UnityEngine;

public class GameStatusSortie : GameStatus
{
	private int itsClearCount;
	private int itsShortLevel;
	private int itsCurrentArea;
	private int itsTotalSortie;
	private int itsAreaWreck;
	private int itsLastArea;
	private int itsLastResult;
	private int itsConsecutiveResult;
	/// <summary>
	/// Each limit stays under two to the power of its saved width: 260000 &lt; 262144 = 2^18, and
	/// for itsClearLimit, 4050 &lt; 4096 = 2^12.
	/// </summary>
	private readonly int itsSortieLimit = 260000;
	private readonly int itsClearLimit = 4050;
	public override void InitializeStatus()
	{
		itsClearCount = 0;
		itsShortLevel = 1;
		itsCurrentArea = 1;
		itsTotalSortie = 0;
		itsAreaWreck = 0;
		// 15 lies outside the 0..9 range that SetLastArea clamps to, so it can only come from
		// initialization or loading.
		itsLastArea = 15;
		itsLastResult = 0;
		itsConsecutiveResult = 0;
	}
	public override void LoadStatus()
	{
		itsClearCount = itsGetInt(12);
		itsShortLevel = itsGetInt(4);
		itsCurrentArea = itsGetInt(4);
		itsTotalSortie = itsGetInt(18);
		itsAreaWreck = itsGetInt(4);
		itsLastArea = itsGetInt(4);
		itsLastResult = itsGetInt(2);
		itsConsecutiveResult = itsGetInt(18);
	}
	public override bool SaveStatus()
	{
		// Always returns true, unlike the NPC and weakling statuses, which return false when they
		// have nothing to store.
		bool theMarkFlag = true;
		itsSetInt(itsClearCount, 12);
		itsSetInt(itsShortLevel, 4);
		itsSetInt(itsCurrentArea, 4);
		itsSetInt(itsTotalSortie, 18);
		itsSetInt(itsAreaWreck, 4);
		itsSetInt(itsLastArea, 4);
		itsSetInt(itsLastResult, 2);
		itsSetInt(itsConsecutiveResult, 18);
		return(theMarkFlag);
	}
	public int GameClear()
	{
		if(itsClearCount < itsClearLimit)
		{
			itsClearCount++;
			itsUpdateMark();
		}
		return(itsClearCount);
	}
	public void SetClearCount(int theValue)
	{
		itsClearCount = Mathf.Clamp(theValue, 0, itsClearLimit);
		itsUpdateMark();
	}
	public int AreaClear()
	{
		LogHandler.DisplayLog("AreaClear " + itsShortLevel);
		if(itsShortLevel < 10)
		{
			itsShortLevel++;
			itsUpdateMark();
		}
		return(itsShortLevel);
	}
	public int ResetShortLevel()
	{
		itsShortLevel = 1;
		itsUpdateMark();
		return(itsShortLevel);
	}
	public void SetShortLevel(int theValue)
	{
		itsShortLevel = Mathf.Clamp(theValue, 1, 10);
		itsUpdateMark();
	}
	public int CountSortie()
	{
		if(itsTotalSortie < itsSortieLimit)
		{
			itsTotalSortie++;
			itsUpdateMark();
		}
		return(itsTotalSortie);
	}
	public void SetTotalSortie(int theValue)
	{
		itsTotalSortie = Mathf.Clamp(theValue, 0, itsSortieLimit);
		itsUpdateMark();
	}
	public int CountAreaWreck(int theValue)
	{
		LogHandler.DisplayLog("CountAreaWreck " + theValue);
		// Caps the running total at GlobalData.BossId + 3, which is 15 with BossId 12, so 13 plus
		// 4 gives 15.
		itsAreaWreck = Mathf.Min(itsAreaWreck + theValue, GlobalData.BossId + 3);
		itsUpdateMark();
		return(itsAreaWreck);
	}
	public int ClearAreaWreck()
	{
		LogHandler.DisplayLog("ClearAreaWreck");
		itsAreaWreck = 0;
		itsUpdateMark();
		return(itsAreaWreck);
	}
	public void SetAreaWreck(int theValue)
	{
		itsAreaWreck = Mathf.Clamp(theValue, 0, GlobalData.BossId + 3);
		itsUpdateMark();
	}
	public int SetCurrentArea(int theValue)
	{
		// The upper bound is the short level capped at 9. With short level 4, a request for 7
		// yields 4; short level 10 allows up to 9. The clamped value is returned.
		itsCurrentArea = Mathf.Clamp(theValue, 0, Mathf.Min(itsShortLevel, 9));
		itsUpdateMark();
		return(itsCurrentArea);
	}
	public void SetLastArea(int theValue)
	{
		itsLastArea = Mathf.Clamp(theValue, 0, 9);
		itsUpdateMark();
	}
	public void SetLastResult(int theValue)
	{
		itsLastResult = Mathf.Clamp(theValue, 0, 2);
		itsUpdateMark();
	}
	public void SetConsecutiveResult(int theValue)
	{
		itsConsecutiveResult = Mathf.Min(theValue, itsSortieLimit);
		itsUpdateMark();
	}
	public int GetClearCount()
	{
		return(itsClearCount);
	}
	public int GetShortLevel()
	{
		return(itsShortLevel);
	}
	public int GetCurrentArea()
	{
		return(itsCurrentArea);
	}
	public int GetTotalSortie()
	{
		return(itsTotalSortie);
	}
	public int GetAreaWreck()
	{
		return(itsAreaWreck);
	}
	public int GetLastArea()
	{
		return(itsLastArea);
	}
	public int GetLastResult()
	{
		return(itsLastResult);
	}
	public int GetConsecutiveResult()
	{
		return(itsConsecutiveResult);
	}
}
