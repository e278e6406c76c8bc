using System;
using System.Collections;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace BaseCode6
{
    /// <summary>
    /// Email through Outlook, late-bound so the program runs where Outlook is missing.
    /// </summary>
    internal static class gMSOutlook
    {
        private const int olMailItem = 0;
        private const int olFormatHTML = 2;

        /// <summary>
        /// Makes a message with the recipients, subject, body and attached files. With bDisplay the
        /// message is shown in Outlook for the user to send, else it is sent at once. bodyFormat "HTML"
        /// puts the body in as HTML. True when Outlook took the message.
        /// </summary>
        internal static bool SendEmailMessage(string recipients, string subject, string message, ArrayList attachments, string cc = "", string bcc = "", bool bDisplay = true, string bodyFormat = "")
        {
            try
            {
                object app = Interaction.CreateObject("Outlook.Application", "");
                object mail = NewLateBinding.LateGet(app, null, "CreateItem", new object[] { olMailItem }, null, null, null);
                SetValue(mail, "To", recipients ?? "");
                SetValue(mail, "CC", cc ?? "");
                SetValue(mail, "BCC", bcc ?? "");
                SetValue(mail, "Subject", subject ?? "");
                if (string.Equals(bodyFormat, "HTML", StringComparison.OrdinalIgnoreCase))
                {
                    SetValue(mail, "BodyFormat", olFormatHTML);
                    SetValue(mail, "HTMLBody", message ?? "");
                }
                else
                    SetValue(mail, "Body", message ?? "");
                if (attachments != null)
                {
                    object items = NewLateBinding.LateGet(mail, null, "Attachments", new object[0], null, null, null);
                    foreach (object path in attachments)
                        NewLateBinding.LateCall(items, null, "Add", new object[] { Convert.ToString(path) }, null, null, null, true);
                }
                NewLateBinding.LateCall(mail, null, bDisplay ? "Display" : "Send", new object[0], null, null, null, true);
                return true;
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex, true, "Unable to create the email message in Outlook.");
                return false;
            }
        }

        /// <summary>
        /// Whether Outlook (or its stand-in) is here, as the preference General|OutlookInstalled says;
        /// when it is not set yet, Outlook is looked for once and the answer saved.
        /// </summary>
        internal static bool OutlookInstalled()
        {
            string value = gPrefs.UserPrefRead("General", "OutlookInstalled", false);
            if (value.Length == 0)
            {
                try
                {
                    value = Interaction.CreateObject("Outlook.Application", "") != null ? "1" : "0";
                }
                catch (Exception)
                {
                    value = "0";
                }
                gPrefs.UserPrefSave("General", "OutlookInstalled", value, false);
            }
            return value == "1";
        }

        private static void SetValue(object item, string name, object value)
        {
            NewLateBinding.LateSet(item, null, name, new object[] { value }, null, null);
        }
    }
}
