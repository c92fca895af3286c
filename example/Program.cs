/*
 * Opens reader MSR, prints swiped tracks and log messages, and exits with the result of Close.
 */
#:project ../src/OPOS.Proxy.IBMMSR.csproj
using System;
using OPOS.Proxy.IBMMSR;

IBMOPOSMSRClass msr = new IBMOPOSMSRClass();
msr.DataAvailable += (sender, e) => Console.WriteLine("Track 1: " + e.Track1 + "  Track 2: " + e.Track2);
msr.LogMessage += (sender, e) => Console.WriteLine(e.Type + " " + e.Message);
msr.Open("MSR");
return msr.Close();
