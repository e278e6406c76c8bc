using System;
using System.Drawing;
using System.Windows.Forms;

namespace BaseCode6
{
    /// <summary>
    /// Base of every dialog: the flags the dialogs set while they load, return and close.
    /// </summary>
    internal class baseDlg : Form
    {
        internal string _myName = "";
        internal bool _allowEnterToCloseForm = true;   // Enter closes the dialog with OK only where allowed
        internal Color _backcolorDark = Color.Empty;   // painted as the dialog's back colour when it loads
        internal bool _retValue;
        internal bool _isClosing;                      // set by the dialog's own OK/Cancel before it closes
        internal bool _isLoaded;
        internal bool _OKToClose = true;               // while false the user cannot close the dialog

        protected override void OnLoad(EventArgs e)
        {
            if (!_backcolorDark.IsEmpty)
                BackColor = _backcolorDark;
            base.OnLoad(e);
        }

        protected override bool ProcessDialogKey(Keys keyData)
        {
            if (keyData == Keys.Enter && _allowEnterToCloseForm && AcceptButton == null)
            {
                _isClosing = true;
                DialogResult = DialogResult.OK;
                return true;
            }
            if (keyData == Keys.Enter && !_allowEnterToCloseForm)
                return false;
            return base.ProcessDialogKey(keyData);
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (!_OKToClose && e.CloseReason == CloseReason.UserClosing)
                e.Cancel = true;
            base.OnFormClosing(e);
        }
    }
}
