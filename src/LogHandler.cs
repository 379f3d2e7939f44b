/*
 * Forwards static DisplayLog calls to the most recently awakened LogHandler. That instance prints
 * them only when isEnable is set and only in the editor.
 */
using UnityEngine;

public class LogHandler : MonoBehaviour
{
	[SerializeField]
	private bool isEnable = false;
	private static LogHandler itsInstance;
	void Awake()
	{
		itsInstance = this;
		if(Application.isEditor)
		{
			print("LogHandler is " + (isEnable ? "enable." : "disable."));
		}
	}
	private void LogOutput(string theLog)
	{
		if(isEnable)
		{
			if(Application.isEditor)
			{
				print("<Log> " + theLog);
			}
		}
	}
	public static void DisplayLog(string theLog)
	{
		itsInstance.LogOutput(theLog);
	}
}
