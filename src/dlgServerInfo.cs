/*
 * Collects SQL Server connection details in a fixed-size dialog. ShowServerInfo copies the
 * caller's values into the fields and applies the caller's choices of which fields may change or
 * be seen. It then runs the dialog modally and writes trimmed values back through its ref
 * parameters only on OK. btnOK_Click keeps the dialog open while the server, or the database when
 * it is asked for, is blank. Checking the Windows-login box disables the user and password boxes,
 * and unchecking it enables them.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace BaseCode6
{
    /// <summary>
    /// Asks for a SQL Server name, a database name and the login (Windows or SQL user).
    /// </summary>
    internal class dlgServerInfo : Form
    {
        private TextBox txtServer;
        private TextBox txtDatabase;
        private CheckBox chkTrusted;
        private TextBox txtUser;
        private TextBox txtPassword;
        private Button btnOK;
        private Button btnCancel;
        /// <summary>
        /// Read by btnOK_Click and set by ShowServerInfo, so the database name is required only
        /// when the caller asks for it.
        /// </summary>
        private bool _askDatabase = true;

        public dlgServerInfo()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            Text = "SQL Server";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(340, 200);
            int y = 12;
            txtServer = AddField("Server:", ref y);
            txtDatabase = AddField("Database:", ref y);
            chkTrusted = new CheckBox { Text = "Use Windows login", Location = new Point(100, y), AutoSize = true };
            chkTrusted.CheckedChanged += (s, e) => { txtUser.Enabled = !chkTrusted.Checked; txtPassword.Enabled = !chkTrusted.Checked; };
            Controls.Add(chkTrusted);
            y += 28;
            txtUser = AddField("User name:", ref y);
            txtPassword = AddField("Password:", ref y);
            txtPassword.UseSystemPasswordChar = true;
            btnOK = new Button { Text = "OK", Location = new Point(164, y + 4), Size = new Size(78, 26) };
            btnCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(250, y + 4), Size = new Size(78, 26) };
            btnOK.Click += btnOK_Click;
            Controls.Add(btnOK);
            Controls.Add(btnCancel);
            AcceptButton = btnOK;
            CancelButton = btnCancel;
        }

        private TextBox AddField(string caption, ref int y)
        {
            var lbl = new Label { Text = caption, Location = new Point(12, y + 3), Size = new Size(86, 20) };
            Controls.Add(lbl);
            // Each field puts a label and a box on one row and moves y down 28 pixels. The label
            // is kept in the box's Tag so ShowServerInfo can hide both together.
            var txt = new TextBox { Location = new Point(100, y), Size = new Size(228, 22), Tag = lbl };
            Controls.Add(txt);
            y += 28;
            return txt;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (txtServer.Text.Trim().Length == 0 || (_askDatabase && txtDatabase.Text.Trim().Length == 0))
            {
                MessageBox.Show("Please enter the server and database names.", "Missing Information", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            DialogResult = DialogResult.OK;
        }

        internal bool ShowServerInfo(ref string serverName, ref string databaseName, ref string userName, ref string password, ref bool isTrusted,
            bool askDatabaseName, bool lockServerName, bool hideLogin)
        {
            _askDatabase = askDatabaseName;
            txtServer.Text = serverName;
            txtServer.ReadOnly = lockServerName;
            txtDatabase.Text = databaseName;
            txtDatabase.Enabled = askDatabaseName;
            txtUser.Text = userName;
            txtPassword.Text = password;
            chkTrusted.Checked = isTrusted;
            chkTrusted.Visible = !hideLogin;
            foreach (TextBox t in new[] { txtUser, txtPassword })
            {
                t.Visible = !hideLogin;
                ((Label)t.Tag).Visible = !hideLogin;
            }
            if (ShowDialog() != DialogResult.OK)
                return false;
            serverName = txtServer.Text.Trim();
            databaseName = txtDatabase.Text.Trim();
            userName = txtUser.Text.Trim();
            // The password is returned exactly as typed, without trimming, unlike the other
            // values.
            password = txtPassword.Text;
            isTrusted = chkTrusted.Checked;
            return true;
        }
    }
}
