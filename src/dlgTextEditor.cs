/*
 * Edits text in a resizable multiline box. EditText applies the wrap, font, color and title, then
 * restores the saved window position and shows the dialog modally. Afterwards it saves the
 * position again and returns the edited text on OK, or the text it was given on Cancel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace BaseCode6
{
    /// <summary>A plain text editor window used by gDialogs.ShowTextEditor.</summary>
    internal class dlgTextEditor : Form
    {
        private TextBox txtEdit;
        private Button btnOK;
        private Button btnCancel;
        private Panel pnlButtons;

        public dlgTextEditor()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            txtEdit = new TextBox();
            btnOK = new Button();
            btnCancel = new Button();
            pnlButtons = new Panel();
            SuspendLayout();
            txtEdit.Multiline = true;
            txtEdit.AcceptsReturn = true;
            txtEdit.AcceptsTab = true;
            txtEdit.ScrollBars = ScrollBars.Both;
            txtEdit.Dock = DockStyle.Fill;
            txtEdit.Name = "txtEdit";
            btnOK.Text = "OK";
            btnOK.Name = "btnOK";
            btnOK.DialogResult = DialogResult.OK;
            btnOK.Size = new Size(80, 26);
            btnOK.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnOK.Location = new Point(410, 7);
            btnCancel.Text = "Cancel";
            btnCancel.Name = "btnCancel";
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Size = new Size(80, 26);
            btnCancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnCancel.Location = new Point(496, 7);
            pnlButtons.Dock = DockStyle.Bottom;
            pnlButtons.Size = new Size(584, 40);
            pnlButtons.Controls.Add(btnOK);
            pnlButtons.Controls.Add(btnCancel);
            Controls.Add(txtEdit);
            Controls.Add(pnlButtons);
            ClientSize = new Size(584, 400);
            CancelButton = btnCancel;
            Name = "dlgTextEditor";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            ResumeLayout(false);
            PerformLayout();
        }

        internal string EditText(string text, bool bWordWrap, Font font, Color foreColor, string title)
        {
            Text = title;
            txtEdit.WordWrap = bWordWrap;
            // With wrapping on, only a vertical scroll bar is needed.
            txtEdit.ScrollBars = bWordWrap ? ScrollBars.Vertical : ScrollBars.Both;
            if (font != null)
                txtEdit.Font = font;
            txtEdit.ForeColor = foreColor;
            txtEdit.Text = text ?? "";
            txtEdit.SelectionStart = 0;
            Form me = this;
            gForms.LocateMe(ref me);
            DialogResult result = ShowDialog();
            gForms.LocateMeSave(ref me);
            return result == DialogResult.OK ? txtEdit.Text : text;
        }
    }
}
