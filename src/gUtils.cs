using System;
using System.Diagnostics;

namespace BaseCode6
{
    internal static class gUtils
    {
        /// <summary>Opens the web address in the system's browser; a failure is logged.</summary>
        internal static void OpenWebSite(string address)
        {
            try
            {
                Process.Start(new ProcessStartInfo(address) { UseShellExecute = true });
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex, true, "Unable to open " + address);
            }
        }
    }
}
