// Stand-in for the OPOS MSR control and its card reader: each line of standard input is one
// swipe as the reader sends it, track 1 between % and ?, track 2 between ; and ?, e.g.
// %B4111111111111111^DOE/JOHN^2512?;4111111111111111=2512?
using System;

namespace OposMSR_1_9_Lib
{
	public delegate void ErrorEventHandler(int ResultCode, int ResultCodeExtended, int ErrorLocus, ref int pErrorResponse);

	public class OPOSMSR
	{
		public event Action<int> DataEvent;
		public event Action<int> StatusUpdateEvent;
		public event ErrorEventHandler ErrorEvent;

		public bool DeviceEnabled { get; set; }
		public string Track1Data { get; private set; }
		public string Track2Data { get; private set; }

		public int Open(string DeviceName)
		{
			StatusUpdateEvent?.Invoke(2001);
			return 0;
		}

		public int ClaimDevice(int Timeout)
		{
			return 0;
		}

		public int Close()
		{
			return 0;
		}

		public int ClearInput()
		{
			Track1Data = "";
			Track2Data = "";
			return 0;
		}

		private bool dataEventEnabled, reading;

		// Like the control, delivering a DataEvent sets DataEventEnabled back to false.
		public bool DataEventEnabled
		{
			set
			{
				dataEventEnabled = value;
				if (reading)
					return;
				reading = true;
				string line;
				while (dataEventEnabled && DeviceEnabled && (line = Console.ReadLine()) != null)
				{
					int response = 0;
					if (!line.StartsWith("%") && !line.StartsWith(";"))
					{
						ErrorEvent?.Invoke(114, 201, 2, ref response);
					}
					else if (!line.EndsWith("?"))
					{
						ErrorEvent?.Invoke(114, 202, 2, ref response);
					}
					else
					{
						int end1 = line.StartsWith("%") ? line.IndexOf('?') : -1;
						int start2 = line.IndexOf(';', end1 + 1);
						Track1Data = end1 < 0 ? "" : line.Substring(1, end1 - 1);
						Track2Data = start2 < 0 ? "" : line.Substring(start2 + 1, line.IndexOf('?', start2) - start2 - 1);
						dataEventEnabled = false;
						DataEvent?.Invoke(0);
					}
				}
				reading = false;
			}
		}
	}
}
