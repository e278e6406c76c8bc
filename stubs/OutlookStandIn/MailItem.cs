// Stand-in for Outlook: a mail item that writes itself as a text file in the outbox folder.
using System;
using System.IO;
using System.Text;

namespace OutlookStandIn
{
    [System.Runtime.InteropServices.ComVisible(true)]
    public class MailItem
    {
        private static int _counter;

        public string To { get; set; } = "";
        public string CC { get; set; } = "";
        public string BCC { get; set; } = "";
        public string Subject { get; set; } = "";
        public string Body { get; set; } = "";
        public string HTMLBody { get; set; } = "";
        public int BodyFormat { get; set; } = 1;
        public Attachments Attachments { get; } = new Attachments();
        public bool Sent { get; private set; }

        /// <summary>The folder messages go to: BASECODE6_OUTBOX, else "Outbox" in the program's application-data folder.</summary>
        public static string OutboxFolder
        {
            get
            {
                string folder = Environment.GetEnvironmentVariable("BASECODE6_OUTBOX");
                if (string.IsNullOrEmpty(folder))
                {
                    string appData = Environment.GetEnvironmentVariable("BASECODE6_APPDATA");
                    if (string.IsNullOrEmpty(appData))
                        appData = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "BaseCode6");
                    folder = Path.Combine(appData, "Outbox");
                }
                Directory.CreateDirectory(folder);
                return folder;
            }
        }

        /// <summary>
        /// Unlike Outlook, whose Send hands the message to the mail transport, this stub sends
        /// nothing: it writes the message as a text file in OutboxFolder and sets Sent.
        /// </summary>
        public void Send()
        {
            WriteMessage("Sent");
        }

        /// <summary>Outlook would show the message for the user to send; the stand-in writes it as if sent from there.</summary>
        public void Display()
        {
            WriteMessage("Displayed");
        }

        private void WriteMessage(string how)
        {
            var sb = new StringBuilder();
            sb.AppendLine("Status: " + how);
            sb.AppendLine("Date: " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            sb.AppendLine("To: " + To);
            sb.AppendLine("CC: " + CC);
            sb.AppendLine("BCC: " + BCC);
            sb.AppendLine("Subject: " + Subject);
            sb.AppendLine("BodyFormat: " + (BodyFormat == 2 ? "HTML" : "Plain"));
            sb.AppendLine("Attachments: " + Attachments.Count);
            foreach (string path in Attachments.Paths)
                sb.AppendLine("  " + path);
            sb.AppendLine("Body:");
            // Outlook switches BodyFormat to HTML when HTMLBody is set, but this stub leaves
            // BodyFormat as the caller set it, so HTMLBody is written only when BodyFormat is 2.
            sb.AppendLine(BodyFormat == 2 && HTMLBody.Length > 0 ? HTMLBody : Body);
            int n = System.Threading.Interlocked.Increment(ref _counter);
            string file = Path.Combine(OutboxFolder, "Message_" + DateTime.Now.ToString("yyyyMMdd_HHmmss_fff") + "_" + n + ".txt");
            File.WriteAllText(file, sb.ToString(), new UTF8Encoding(false));
            Sent = true;
        }
    }
}
