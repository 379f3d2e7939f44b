/*
 * Checks that LogHandler.DisplayLog prints only while logging is enabled.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class LogHandlerTests : SceneTest
{
	[Fact]
	public void DisplayLogPrintsOnlyWhenEnabled()
	{
		TextWriter tOut = Console.Out;
		StringWriter tCapture = new StringWriter();
		Console.SetOut( tCapture );
		try
		{
			LogHandler.DisplayLog( "shown" );
			// A second LogHandler whose isEnable is left unset is expected to switch the shared
			// setting off.
			new GameObject().AddComponent<LogHandler>();
			LogHandler.DisplayLog( "hidden" );
		}
		finally
		{
			Console.SetOut( tOut );
		}

		Assert.Contains( "<Log> shown", tCapture.ToString() );
		Assert.DoesNotContain( "hidden", tCapture.ToString() );
	}
}
