using System;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace BaseCode6
{
    /// <summary>
    /// The error log: a text file beside the settings file. Writing to it never throws.
    /// </summary>
    internal static class gLogs
    {
        internal const string LOG_FILE_NAME = "ErrorLog.txt";
        private static readonly object _lock = new object();

        internal static string LogFilePath
        {
            get { return Path.Combine(gPrefs.AppDataFolder, LOG_FILE_NAME); }
        }

        /// <summary>Logs the exception with its stack; shows its message when bShowError is set.</summary>
        internal static void WriteToLog(ref Exception ex, bool bShowError = true, string extraInfo = "")
        {
            try
            {
                if (ex == null)
                    return;
                string message = ex.Message;
                if (!string.IsNullOrEmpty(extraInfo))
                    message = extraInfo + "\r\n" + message;
                WriteEntry(message, ex.ToString());
                if (bShowError)
                    MessageBox.Show(message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>Logs a message and its details (often a stack); shows the message when bShowMessage is set.</summary>
        internal static void WriteErrorLog(string message, string details = "", bool bShowMessage = true)
        {
            try
            {
                WriteEntry(message ?? "", details ?? "");
                if (bShowMessage)
                    MessageBox.Show(message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            catch (Exception)
            {
            }
        }

        private static void WriteEntry(string message, string details)
        {
            try
            {
                var sb = new StringBuilder();
                sb.AppendLine(new string('-', 60));
                sb.AppendLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "  " + Environment.UserName);
                sb.AppendLine(message);
                if (details.Length > 0 && details != message)
                    sb.AppendLine(details);
                // The caller's stack is added when the details carry none.
                if (!details.Contains(" at "))
                    sb.AppendLine(Environment.StackTrace);
                lock (_lock)
                    File.AppendAllText(LogFilePath, sb.ToString(), Encoding.UTF8);
            }
            catch (Exception)
            {
            }
        }
    }
}
