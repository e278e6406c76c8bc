/*
 * Hosts a table's field control on a dialog and turns its buttons into events that the owning
 * table answers. AddEditRecord sets the mode from its flags, titles the form and shows only the
 * buttons that mode and the subscribed events allow, then fits the window and runs it modally.
 * Save closes with OK only after validation passes. Save & New keeps the form open and, when the
 * handler reports a save, turns it into a new record. The window position is saved under the
 * section key on closing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace BaseCode6
{
    /// <summary>
    /// Editor form: pnlFlds holds the table's ctrlFlds. Save asks the table to validate the form and
    /// closes with OK; Save &amp; New asks the table to save and show a new record on the same form.
    /// </summary>
    internal class fEdit : Form
    {
        /// <summary>
        /// A handler clears isValid to keep the form open. The flag starts true, so with no
        /// subscriber a save always passes.
        /// </summary>
        internal delegate void _RequestValidateBeforeSaveEventHandler(ref bool isValid, bool isNewRecord);
        internal event _RequestValidateBeforeSaveEventHandler _RequestValidateBeforeSave;
        /// <summary>
        /// A handler sets recordSaved to true after saving; leaving it false keeps the form on the
        /// current record.
        /// </summary>
        internal delegate void _RequestSaveAddNewEventHandler(bool isNewRecord, ref bool recordSaved);
        internal event _RequestSaveAddNewEventHandler _RequestSaveAddNew;
        internal delegate void _RequestPrintReportsEventHandler(string recordKeyID);
        internal event _RequestPrintReportsEventHandler _RequestPrintReports;
        internal delegate void _RequestToggleFieldNamesEventHandler();
        internal event _RequestToggleFieldNamesEventHandler _RequestToggleFieldNames;
        internal delegate void _RequestCustomColorFieldsEventHandler();
        internal event _RequestCustomColorFieldsEventHandler _RequestCustomColorFields;

        internal Panel pnlFlds;
        internal Button btnSave;
        internal Button btnSaveNew;
        internal Button Cancel;
        internal Button btnMenu;
        internal Label lblEditInfo;
        private Panel pnlButtons;
        private ContextMenuStrip mnuEdit;

        private bool _isViewOnly;
        private bool _isNewRecord;
        private bool _isEditing;
        private bool _skipValidation;
        /// <summary>
        /// Passed to the print-reports handler, and cleared to empty after Save &amp; New, so that
        /// handler then gets an empty key.
        /// </summary>
        private string _recordKeyID = "";
        private string _formTitle = "";
        /// <summary>
        /// Names where the window position is loaded and saved; an empty section key becomes fEdit-
        /// followed by the table name.
        /// </summary>
        private string _sectionKey = "";

        internal bool IsViewOnly
        {
            get { return _isViewOnly; }
            set { _isViewOnly = value; }
        }

        /// <summary>True while the form shows a record not yet saved, also after Save &amp; New.</summary>
        internal bool IsNewRecord => _isNewRecord;

        public fEdit()
        {
            pnlFlds = new Panel { Name = "pnlFlds", Dock = DockStyle.Fill, AutoScroll = true };
            // the panel starts at the form's width, so the right-anchored buttons keep their places
            pnlButtons = new Panel { Name = "pnlButtons", Dock = DockStyle.Bottom, Size = new Size(544, 38) };
            btnMenu = new Button { Name = "btnMenu", Text = "Menu \u25B2", Location = new Point(6, 6), Size = new Size(70, 26) };
            lblEditInfo = new Label { Name = "lblEditInfo", AutoSize = false, Location = new Point(82, 12), Size = new Size(190, 18), Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right, ForeColor = Color.DimGray };
            btnSaveNew = new Button { Name = "btnSaveNew", Text = "Save && New", Size = new Size(90, 26), Location = new Point(278, 6), Anchor = AnchorStyles.Top | AnchorStyles.Right };
            btnSave = new Button { Name = "btnSave", Text = "Save", Size = new Size(80, 26), Location = new Point(372, 6), Anchor = AnchorStyles.Top | AnchorStyles.Right };
            Cancel = new Button { Name = "Cancel", Text = "Cancel", Size = new Size(80, 26), Location = new Point(456, 6), Anchor = AnchorStyles.Top | AnchorStyles.Right, DialogResult = DialogResult.Cancel };
            pnlButtons.Controls.AddRange(new Control[] { btnMenu, lblEditInfo, btnSaveNew, btnSave, Cancel });

            mnuEdit = new ContextMenuStrip();
            var miPrint = mnuEdit.Items.Add("Print Reports", null, (s, e) => _RequestPrintReports?.Invoke(_recordKeyID));
            var miNames = mnuEdit.Items.Add("Show / Hide Field Names", null, (s, e) => _RequestToggleFieldNames?.Invoke());
            var miColor = mnuEdit.Items.Add("Color Fields\u2026", null, (s, e) => _RequestCustomColorFields?.Invoke());
            // Items whose event has no subscriber are hidden, and with all three hidden the menu
            // does not open at all.
            mnuEdit.Opening += (s, e) =>
            {
                miPrint.Visible = _RequestPrintReports != null;
                miNames.Visible = _RequestToggleFieldNames != null;
                miColor.Visible = _RequestCustomColorFields != null;
                e.Cancel = !(miPrint.Visible || miNames.Visible || miColor.Visible);
            };
            // The menu opens upward from the button's top-left corner, since the button sits on
            // the bottom panel.
            btnMenu.Click += (s, e) => mnuEdit.Show(btnMenu, new Point(0, 0), ToolStripDropDownDirection.AboveRight);
            btnSave.Click += btnSave_Click;
            btnSaveNew.Click += btnSaveNew_Click;

            Name = "fEdit";
            Text = "Edit";
            ClientSize = new Size(544, 420);
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            MinimizeBox = false;
            CancelButton = Cancel;
            Controls.Add(pnlButtons);
            Controls.Add(pnlFlds);
            // The fill panel is brought to the front so docking places the bottom button panel
            // first and the field panel takes only the space that is left.
            pnlFlds.BringToFront();
            FormClosing += (s, e) =>
            {
                Form me = this;
                gForms.LocateMeSave(ref me, _sectionKey);
            };
        }

        internal void ShowEditInfo(string editInfo)
        {
            lblEditInfo.Text = editInfo ?? "";
        }

        /// <summary>
        /// Shows the record built on pnlFlds as a dialog and returns true when the user saved it.
        /// With isEditing false (or IsViewOnly) the form only shows the record. A batch edit is not
        /// validated (its fields may stay blank); allowSaveNew offers Save &amp; New where the table
        /// handles it. sectionKey names the saved window position.
        /// </summary>
        internal bool AddEditRecord(string recordKeyID, string formTitle, string tableName, bool isNewRecord, bool isBatchEdit, string sectionKey, bool isEditing, bool allowSaveNew)
        {
            try
            {
                _recordKeyID = recordKeyID ?? "";
                _formTitle = formTitle ?? "";
                _isNewRecord = isNewRecord;
                // IsViewOnly overrides isEditing, so a view-only form never shows Save.
                _isEditing = isEditing && !_isViewOnly;
                _skipValidation = isBatchEdit;
                _sectionKey = string.IsNullOrEmpty(sectionKey) ? "fEdit-" + tableName : sectionKey;
                // For example, formTitle Orders with no batch, not new and editing gives Orders -
                // Edit. A batch edit gets - Batch Edit whatever the other flags are.
                Text = _formTitle + (isBatchEdit ? " - Batch Edit" : (_isNewRecord ? " - New Record" : (_isEditing ? " - Edit" : " - View")));
                btnSave.Visible = _isEditing;
                // Save & New needs editing, the caller's permission, a single record and a
                // subscribed handler that can save.
                btnSaveNew.Visible = _isEditing && allowSaveNew && !isBatchEdit && _RequestSaveAddNew != null;
                Cancel.Text = _isEditing ? "Cancel" : "Close";
                Form me = this;
                gForms.LocateMe(ref me, false, _sectionKey, false, false);
                FitToFields();
                return ShowDialog() == DialogResult.OK;
            }
            catch (Exception ex)
            {
                Exception e = ex;
                gLogs.WriteToLog(ref e, true);
                return false;
            }
        }

        /// <summary>Shows the record read-only.</summary>
        internal void ViewRecord(string formTitle, string tableName)
        {
            // The view-only flag stays set on this instance, so a later AddEditRecord on the same
            // form also only shows the record.
            _isViewOnly = true;
            AddEditRecord("", formTitle, tableName, false, false, "", false, false);
        }

        /// <summary>Sizes the form to the field control, within the screen's working area.</summary>
        private void FitToFields()
        {
            // The field control is taken to be the first control in pnlFlds; with none, the size
            // is left unchanged.
            if (pnlFlds.Controls.Count == 0) return;
            Control cf = pnlFlds.Controls[0];
            int chrome = Height - ClientSize.Height;
            int maxClient = Screen.FromControl(this).WorkingArea.Height - chrome - 10;
            // For example, a field control at top 0 and 500 high with a 38-pixel button panel
            // wants 0 + 500 + 6 + 38 = 544 client pixels. That is cut to what the working area,
            // less the border and 10 pixels, can hold.
            int want = cf.Top + cf.Height + 6 + pnlButtons.Height;
            ClientSize = new Size(ClientSize.Width, Math.Min(want, maxClient));
            // If the resized form runs past the bottom of the working area it is moved up, but
            // never above y 0.
            if (Top + Height > Screen.FromControl(this).WorkingArea.Bottom) Top = Math.Max(0, Screen.FromControl(this).WorkingArea.Bottom - Height);
            // the field control follows the panel's width, so no sideways scroll bar is needed
            int w = pnlFlds.ClientSize.Width - cf.Left - 2;
            // When the height was cut, the panel will show a vertical scroll bar, so that bar's
            // width is taken off the field control.
            if (want > maxClient) w -= SystemInformation.VerticalScrollBarWidth;
            if (w > 0) cf.Width = w;
        }

        private bool ValidateForm()
        {
            bool isValid = true;
            // A batch edit skips the handler, so it always counts as valid.
            if (!_skipValidation) _RequestValidateBeforeSave?.Invoke(ref isValid, _isNewRecord);
            return isValid;
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            if (ValidateForm()) DialogResult = DialogResult.OK;
        }

        private void btnSaveNew_Click(object sender, EventArgs e)
        {
            try
            {
                if (!ValidateForm()) return;
                bool saved = false;
                _RequestSaveAddNew?.Invoke(_isNewRecord, ref saved);
                if (saved)
                {
                    // After a save the form stays open for the next record, which is always new
                    // whatever the form began as.
                    _isNewRecord = true;
                    _recordKeyID = "";
                    Text = _formTitle + " - New Record";
                }
            }
            catch (Exception ex)
            {
                Exception exc = ex;
                gLogs.WriteToLog(ref exc, true);
            }
        }
    }
}
