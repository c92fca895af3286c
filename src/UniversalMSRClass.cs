/*
 * Holds the argument types for the two delegate fields of the MSR proxies: track strings with a
 * status, and messages with a one-character type.
 */
using System;

namespace OPOS.Proxy.Universal
{
	/// <summary>
	/// NoError is its only value.
	/// </summary>
	public enum ProcessStatus { NoError }

	public class MSRDataAvailArgs : EventArgs
	{
		public string Track1;
		public string Track2;
		public string Track3;
		public ProcessStatus Status;

		public MSRDataAvailArgs(string track1, string track2, string track3, ProcessStatus status)
		{
			Track1 = track1;
			Track2 = track2;
			Track3 = track3;
			Status = status;
		}
	}

	public class MSRLogEventArgs : EventArgs
	{
		public string Message;
		public char Type;

		public MSRLogEventArgs(string message, char type)
		{
			Message = message;
			Type = type;
		}
	}

	/// <summary>Base of the MSR proxies: hands track data to DataAvailable and messages to LogMessage.</summary>
	public class UniversalMSRClass
	{
		/// <summary>
		/// These are fields, not events, so any caller can invoke or reassign them.
		/// </summary>
		public EventHandler<MSRDataAvailArgs> DataAvailable;
		public EventHandler<MSRLogEventArgs> LogMessage;
	}
}
