/*
 * Wraps an OPOS magnetic stripe reader behind UniversalMSRClass, turning the device's callbacks
 * into the base class's DataAvailable and LogMessage events. Open creates the reader, attaches the
 * three handlers, then opens, claims and enables it. Close disables it and then closes it. Each
 * swipe forwards tracks 1 and 2 and re-arms data events, while errors and status updates become
 * labelled log entries.
 */
using System;

using OposMSR_1_9_Lib;
using OPOS.Proxy.Universal;
namespace OPOS.Proxy.IBMMSR
{
	
	public class IBMOPOSMSRClass:UniversalMSRClass
		{
		/*******************************************************
		* IBM OPOS MSR Object
		*******************************************************/
        private OPOSMSR MSR;
		
		
		//------------------------
		//---Base Level Methods--
		//------------------------
		public int Open(string deviceName)
		{
			int result;
			MSR = new OPOSMSR();
			MSR.DataEvent += dataOccurred;
			MSR.ErrorEvent += errorOccurred;
			MSR.StatusUpdateEvent += statusUpdateOccurred;
			// Only Open's code is returned; the claim (waiting up to 1000 ms) and both enable
			// steps run after it whatever it returned.
			result = MSR.Open(deviceName);
			MSR.ClaimDevice(1000);
			MSR.DeviceEnabled = true;
			MSR.DataEventEnabled = true;
			return result;
		}
		public int Close()
		{
            MSR.DeviceEnabled = false;
            MSR.DataEventEnabled = false;

			return MSR.Close();
		}
		
		
		private void statusUpdateOccurred(int e)
		{
			string msg = "StatusUpdateOccurred = ";
			switch (e)
			{
				case 2001: 
					msg += "OPOS_SUE_POWER_ONLINE";
					break;
				case 2002: 
					break;
				case 2003: 
					msg += "OPOS_SUE_POWER_OFFLINE";
					break;
				default: 
					break;
			}
			// Codes other than 2001 and 2003 log only the prefix.
			LogMessage(this, new MSRLogEventArgs(msg, 'I'));
		}
		
		
		private void dataOccurred(int e)
		{
			// Track data is read and forwarded before data events are re-enabled for the next swipe.
			Datos();
			try
			{
                MSR.DataEventEnabled = true;
            }
			catch (Exception ex)
			{
				LogMessage(this, new MSRLogEventArgs(ex.Message, 'E'));
			}
		}
		void Datos()
		{
			try
			{
                // The third track slot is passed as an empty string, with the status always
                // NoError.
                DataAvailable(this, new MSRDataAvailArgs(MSR.Track1Data, MSR.Track2Data, "", ProcessStatus.NoError)); 
			}
			catch (Exception ex)
			{
				LogMessage(this, new MSRLogEventArgs(ex.Message, 'E'));
			}
		}
		private void errorOccurred(int resultCode, int resultCodeExtended, int errorLocus, ref int errorResponse)
		{
            // Known codes gain a name, e.g. 114 and 203 give "MSR
            // ERROR:114=OPOS_E_EXTENDED.203=OPOS_EMSR_PARITY"; unknown codes stay bare numbers.
            string msg = resultCode.ToString();
			switch (resultCode)
			{
				case (111): 
					msg += "=OPOS_E_FAILURE"; 
				break;
				case (114): 
					msg += "=OPOS_E_EXTENDED"; 
				break;
			}
            string msgExt = resultCodeExtended.ToString();
            switch (resultCodeExtended)
            {
                case (201):
                    msgExt += "=OPOS_EMSR_START";
                    break;
                case (202):
                    msgExt += "=OPOS_EMSR_END";
                    break;
                case (203):
                    msgExt += "=OPOS_EMSR_PARITY";
                    break;
                case ( 204):
                    msgExt += "=OPOS_EMSR_LRC";
                    break;
            }
            // Buffered input is cleared before logging the error.
            MSR.ClearInput();
            LogMessage(this, new MSRLogEventArgs("MSR ERROR:" + msg + "." + msgExt, 'E'));
            }
        }
}
