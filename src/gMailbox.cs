using System;

namespace BaseCode6
{
    /// <summary>
    /// Holds the one mailbox window of the program. Callers add files with
    /// gMailbox.Mailbox.AddDocumentFileToList(path), which also shows it.
    /// </summary>
    internal static class gMailbox
    {
        private static dlgMailbox _mailbox;

        /// <summary>The shared mailbox window, made when there is none (or it was closed).</summary>
        internal static dlgMailbox Mailbox
        {
            get
            {
                if (_mailbox == null || _mailbox.IsDisposed)
                    _mailbox = new dlgMailbox();
                return _mailbox;
            }
        }

        /// <summary>Shows the mailbox (setting it up on first use) and brings it forward.</summary>
        internal static void ShowMailbox()
        {
            try
            {
                Mailbox.AddDocumentFileToList("");
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex, true);
            }
        }

        /// <summary>Hides the mailbox while a modal window or another program is in front; its files stay.</summary>
        internal static void HideMailbox()
        {
            try
            {
                if (_mailbox != null && !_mailbox.IsDisposed)
                    _mailbox.Visible = false;
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex, false);
            }
        }

        /// <summary>Closes the mailbox and clears its list; the next use makes a new one.</summary>
        internal static void CloseMailbox()
        {
            try
            {
                if (_mailbox != null && !_mailbox.IsDisposed)
                    _mailbox.CloseThisDialog();
                _mailbox = null;
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex, false);
            }
        }
    }
}
