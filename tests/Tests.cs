/*
 * Runs the IBM proxy through Open and Close over scripted swipe lines on standard input and checks
 * the ordered event text.
 */
#:package xunit.v3@3.2.2
#:project ../src/OPOS.Proxy.IBMMSR.csproj
using System;
using System.Collections.Generic;
using System.IO;
using OPOS.Proxy.IBMMSR;
using Xunit;

public class IBMOPOSMSRClassTests
{
	/// <summary>
	/// Records tracks as Track1|Track2 and log entries as type then message, and requires Close to
	/// return 0.
	/// </summary>
	private static List<string> Run(string swipes)
	{
		List<string> seen = new List<string>();
		Console.SetIn(new StringReader(swipes));
		IBMOPOSMSRClass msr = new IBMOPOSMSRClass();
		msr.DataAvailable += (sender, e) => seen.Add(e.Track1 + "|" + e.Track2);
		msr.LogMessage += (sender, e) => seen.Add(e.Type + " " + e.Message);
		msr.Open("MSR");
		Assert.Equal(0, msr.Close());
		return seen;
	}

	[Fact]
	public void SwipesComeOutInOrderAfterTheStatusMessage()
	{
		Assert.Equal(new[] { "I StatusUpdateOccurred = OPOS_SUE_POWER_ONLINE", "B41^DOE/JOHN^2512|41=2512", "|55=2601" },
			Run("%B41^DOE/JOHN^2512?;41=2512?\n;55=2601?\n"));
	}

	[Fact]
	public void ErrorsAreLoggedWithTheirCodesAndTheNextSwipeStillComesOut()
	{
		// Line one lacks a start sentinel and line two lacks the closing ?, so each logs its
		// extended code.
		Assert.Equal(new[] { "I StatusUpdateOccurred = OPOS_SUE_POWER_ONLINE", "E MSR ERROR:114=OPOS_E_EXTENDED.201=OPOS_EMSR_START",
			"E MSR ERROR:114=OPOS_E_EXTENDED.202=OPOS_EMSR_END", "|55=2601" },
			Run("55=2601?\n;55=2601\n;55=2601?\n"));
	}
}
