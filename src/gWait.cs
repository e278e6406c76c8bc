using System;
using System.Drawing;
using System.Windows.Forms;

namespace BaseCode6
{
    /// <summary>
    /// A small wait window with a message and a moving bar, shown over the program while it works.
    /// </summary>
    internal static class gWait
    {
        private static Form _waitForm;
        private static Label _lblMessage;

        /// <summary>Shows the message in the wait window; an empty message closes the window.</summary>
        internal static void ShowProgressBar(string message = "")
        {
            try
            {
                if (string.IsNullOrEmpty(message))
                {
                    if (_waitForm != null && !_waitForm.IsDisposed)
                        _waitForm.Close();
                    _waitForm = null;
                    return;
                }
                if (_waitForm == null || _waitForm.IsDisposed)
                    CreateWaitForm();
                _lblMessage.Text = message;
                if (!_waitForm.Visible)
                    _waitForm.Show();
                _waitForm.BringToFront();
                // The caller keeps the UI thread busy, so the window is painted now.
                _waitForm.Refresh();
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex, false);
            }
        }

        private static void CreateWaitForm()
        {
            _waitForm = new Form
            {
                FormBorderStyle = FormBorderStyle.FixedSingle,
                ControlBox = false,
                ShowInTaskbar = false,
                TopMost = true,
                StartPosition = FormStartPosition.CenterScreen,
                ClientSize = new Size(320, 70),
                Text = "Please wait...",
                Name = "frmWait"
            };
            _lblMessage = new Label { Location = new Point(12, 10), Size = new Size(296, 22), TextAlign = ContentAlignment.MiddleLeft };
            var bar = new ProgressBar { Location = new Point(12, 38), Size = new Size(296, 18), Style = ProgressBarStyle.Marquee, MarqueeAnimationSpeed = 30 };
            _waitForm.Controls.Add(_lblMessage);
            _waitForm.Controls.Add(bar);
        }
    }
}
