/*
 * Runs a modal dialog for choosing how to update one table's fields from a data source. The user
 * picks key pairs that match target rows to source rows, connects target fields to source fields,
 * and enters a source filter. Key pairs in lstMatch and connected items in lstTarget share one
 * form, "target=source", and the "=" is what marks a target field as connected.
 * ShowUpdateFieldOptions fills the controls from per-table user preferences and shows the dialog.
 * When OK is chosen, SaveSettings rebuilds the working lists from the screen and the results are
 * copied back into the caller's lists. The same settings can be written to or read from a text
 * file of labelled lines.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.VisualBasic;
using System;
using System.IO;
using System.Windows.Forms;

namespace BaseCode6
{
    internal partial class dlgUpdateFields : baseDlg
    {
        /// <summary>
        /// Table name used as the preference key, and compared against the TableName line when a
        /// settings file is loaded.
        /// </summary>
        private string _targetTable;
        /// <summary>
        /// Filter text that SaveSettings takes from txtFilter; it reaches the caller only after a
        /// successful save.
        /// </summary>
        private string _sourceFilter;
        /// <summary>
        /// Working copy of the key pairs, as "target=source" strings. SaveSettings rebuilds it from
        /// lstMatch and Load Settings replaces it.
        /// </summary>
        private List<string> _keyValues;
        /// <summary>
        /// Working copy of the connected target fields, as "target=source" strings. SaveSettings
        /// rebuilds it from the connected items in lstTarget.
        /// </summary>
        private List<string> _updateList;

        public dlgUpdateFields() : base()
        {
            // Saves the window position on every close, including Cancel.
            FormClosing += Me_FormClosing;
            // Empty defaults keep both strings non-null before ShowUpdateFieldOptions runs.
            _targetTable = "";
            _sourceFilter = "";

            //This call is required by the Windows Form Designer.
            InitializeComponent();
        }

        // Form overrides dispose to clean up the component list.
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing && components is object)
                {
                    components.Dispose();
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }


        /// <summary>
        /// Fills the controls from the field lists and the saved preferences, then shows the
        /// dialog. The caller's lists are cleared and refilled in place, so the caller sees the
        /// changes in the same list objects. Returns true when the dialog closes with OK, and false
        /// on Cancel or on an exception.
        /// </summary>
        internal bool ShowUpdateFieldOptions(ref List<string> targetFlds, ref List<string> sourceFlds,
                                           ref List<string> keyValues, ref List<string> updateList,
                                           ref string sourceFilter, string targetTable)
        {
            // handles displaying and taking user input on field selections

            bool bRetVal = false;
            string sFldName = "";
            var loopTo = default(int);

            try
            {
                _myName = "UpdateFields.";
                _allowEnterToCloseForm = false;
                _targetTable = targetTable;

                _keyValues = new List<string>();
                // Copies the lists element by element, so edits made in the dialog leave the
                // caller's lists alone until OK and a successful save.
                var loopTo1 = keyValues.Count - 1;
                for (loopTo = 0; loopTo <= loopTo1; loopTo++)
                    _keyValues.Add(keyValues[loopTo]);
                _updateList = new List<string>();
                var loopTo2 = updateList.Count - 1;
                for (loopTo = 0; loopTo <= loopTo2; loopTo++)
                    _updateList.Add(updateList[loopTo]);

                _backcolorDark = gPrefs.PrefFormBackColor;
                FormBorderStyle = FormBorderStyle.Sizable;

                {
                    var withBlock = cboTarget;
                    withBlock.Items.Clear();
                    withBlock.Sorted = true;
                    foreach (string s in targetFlds)
                        withBlock.Items.Add(s);
                }

                {
                    var withBlock1 = cboSource;
                    withBlock1.Items.Clear();
                    withBlock1.Sorted = true;
                    foreach (string s in sourceFlds)
                        withBlock1.Items.Add(s);
                }

                string[] existingFlds = null;
                // The stored value is "target=source" entries joined by '|', for example
                // "Name=FullName|City=Town".
                sFldName = gPrefs.UserPrefRead(_targetTable, "UpdateFieldOpt-FieldsToUpdate");
                // An empty preference leaves existingFlds null, so every target field is listed
                // bare.
                if (sFldName.Length > 0)
                    existingFlds = sFldName.Split('|');
                {
                    var withBlock2 = lstTarget;
                    withBlock2.Items.Clear();
                    withBlock2.Sorted = true;

                    // populate target field contol
                    foreach (string s in targetFlds)
                    {
                        bool found = false;
                        if (existingFlds is object)
                        {
                            var loopTo3 = existingFlds.GetUpperBound(0);
                            for (loopTo = 0; loopTo <= loopTo3; loopTo++)
                            {
                                // Matching on s + "=" shows a saved connection only for the exact
                                // field name. For target "City", "City=Town" matches but
                                // "CityCode=X" does not. The saved source is not checked against
                                // sourceFlds at this point.
                                if (existingFlds[loopTo].StartsWith(s + "="))
                                {
                                    withBlock2.Items.Add(existingFlds[loopTo]);
                                    found = true;
                                    break;
                                }
                            }
                        }
                        // Each name in targetFlds adds exactly one item, either its first saved
                        // connection or the bare name.
                        if (!found)
                            withBlock2.Items.Add(s);
                    }
                }

                {
                    existingFlds = null;
                    var withBlock3 = lstSource;
                    withBlock3.Items.Clear();
                    withBlock3.Sorted = true;

                    // populate source field contol
                    foreach (string s in sourceFlds)
                        withBlock3.Items.Add(s);
                }

                sFldName = gPrefs.UserPrefRead(_targetTable, "UpdateFieldOpt-KeyValues");
                {
                    var withBlock4 = lstMatch;
                    withBlock4.Items.Clear();
                    // Left unsorted so the key pairs keep their saved order and the order they
                    // were added in.
                    withBlock4.Sorted = false;
                    // Saved key pairs are listed as they are, without checking them against the
                    // current field lists.
                    if (sFldName.Length > 0)
                    {
                        existingFlds = sFldName.Split('|');
                        var loopTo4 = existingFlds.GetUpperBound(0);
                        for (loopTo = 0; loopTo <= loopTo4; loopTo++)
                            withBlock4.Items.Add(existingFlds[loopTo]);
                        existingFlds = null;
                    }
                }

                txtFilter.Text = gPrefs.UserPrefRead(_targetTable, "UpdateFieldOpt-SourceFilter");


                Form withBlock5 = this;
                // Positions the form with the shared helper, then pulls it back on screen if the
                // top edge ends up above zero.
                gForms.LocateMe(ref withBlock5, false, "", false);

                // check y-location
                if (Top < 0)
                    Top = 0;

                _isLoaded = true;

                // show dialog
                if (ShowDialog() == DialogResult.OK)
                {
                    // With no file name, SaveSettings writes the preferences and rebuilds
                    // _keyValues and _updateList from the list boxes. That way the values copied
                    // out match the screen at the moment OK was pressed.
                    if (SaveSettings())
                    {
                        keyValues.Clear();
                        var loopTo5 = _keyValues.Count - 1;
                        for (loopTo = 0; loopTo <= loopTo5; loopTo++)
                            keyValues.Add(_keyValues[loopTo]);
                        updateList.Clear();
                        var loopTo6 = _updateList.Count - 1;
                        for (loopTo = 0; loopTo <= loopTo6; loopTo++)
                            updateList.Add(_updateList[loopTo]);
                        sourceFilter = _sourceFilter;
                    }
                    // Set for any OK result. If SaveSettings returned false, the caller's lists
                    // and filter keep their earlier values.
                    bRetVal = true;
                }

                withBlock5 = this;
                // Saves the position again, as Me_FormClosing also does.
                gForms.LocateMeSave(ref withBlock5);
            }
            catch (Exception ex)
            {
                // Logs the message and the full exception text, then returns false.
                gLogs.WriteErrorLog("ShowUpdateFieldOptions\r\n" + ex.Message + "\r\n" + ex.ToString(), true.ToString());
                bRetVal = false;
            }

            return bRetVal;
        }


        /// <summary>
        /// Runs on every close path and stores the form's location and size through the shared
        /// helper.
        /// </summary>
        private void Me_FormClosing(object sender, FormClosingEventArgs e)
        {
            Form withBlock = this;
            gForms.LocateMeSave(ref withBlock);
        }

        /// <summary>
        /// Rebuilds _keyValues and _updateList from the list boxes, so both reflect the screen at
        /// the moment of saving. An empty file name writes to the per-table preferences. Any other
        /// name writes four labelled lines to that file, replacing what it held.
        /// </summary>
        private bool SaveSettings(string saveAsFileName = "")
        {
            var bRetVal = default(bool);
            string sValues = "";
            int iCtr = 0;

            try
            {
                // accept dialog
                sValues = "";
                _keyValues.Clear();
                {
                    var withBlock = lstMatch;
                    var loopTo = withBlock.Items.Count - 1;
                    for (iCtr = 0; iCtr <= loopTo; iCtr++)
                    {
                        _keyValues.Add(withBlock.Items[iCtr].ToString());
                        // Each entry gets a trailing '|', which the TrimEnd below removes, so
                        // "A=B|C=D|" becomes "A=B|C=D".
                        sValues = sValues + withBlock.Items[iCtr].ToString() + "|";
                    }
                }
                sValues = sValues.TrimEnd('|');
                _sourceFilter = txtFilter.Text;
                if (saveAsFileName.Length == 0)
                {
                    gPrefs.UserPrefSave(_targetTable, "UpdateFieldOpt-KeyValues", sValues);
                    gPrefs.UserPrefSave(_targetTable, "UpdateFieldOpt-SourceFilter", _sourceFilter);
                }
                else
                {
                    // WriteAllText replaces the file and the later lines are appended. TableName
                    // must stay first, because Load Settings stops at a mismatched table before
                    // reading any later line.
                    File.WriteAllText(saveAsFileName, "TableName: " + _targetTable + "\r\n");
                    File.AppendAllText(saveAsFileName, "KeyValues: " + sValues + "\r\n");
                    File.AppendAllText(saveAsFileName, "SourceFilter: " + _sourceFilter + "\r\n");
                }

                sValues = "";
                _updateList.Clear();
                {
                    var withBlock1 = lstTarget;
                    var loopTo1 = withBlock1.Items.Count - 1;
                    for (iCtr = 0; iCtr <= loopTo1; iCtr++)
                    {
                        // Only connected items are kept. Bare target names are neither saved nor
                        // returned.
                        if (withBlock1.Items[iCtr].ToString().Contains("="))
                        {
                            _updateList.Add(withBlock1.Items[iCtr].ToString());
                            sValues = sValues + withBlock1.Items[iCtr].ToString() + "|";
                        }
                    }
                }
                if (saveAsFileName.Length == 0)
                {
                    sValues = sValues.TrimEnd('|');
                    gPrefs.UserPrefSave(_targetTable, "UpdateFieldOpt-FieldsToUpdate", sValues);
                }
                else
                    File.AppendAllText(saveAsFileName, "FieldsToUpdate: " + sValues + "\r\n");
                bRetVal = true;
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex);
                bRetVal = false;
            }

            return bRetVal;
        }

        private void btnSaveSettings_Click(object sender, EventArgs e)
        {
            // An empty name means the save dialog was dismissed, so nothing is written. The beep
            // only signals a successful write.
            string saveAsFileName = gDialogs.ShowSaveDialog("Save Settings As...", "*.txt", "");
            if (saveAsFileName.Length > 0)
            {
                if (SaveSettings(saveAsFileName))
                    Interaction.Beep();
            }
        }

        /// <summary>
        /// Reads a settings file line by line and applies each labelled line it recognises. Lines
        /// that are blank or unrecognised are skipped.
        /// </summary>
        private void btnLoadSettings_Click(object sender, EventArgs e)
        {
            string[] dataLines = null;
            string sFilename = gDialogs.ShowOpenDialog("Read Settings From...");

            try
            {
                if (sFilename.Length > 0)
                {
                    dataLines = File.ReadAllLines(sFilename);
                    var count1 = 0;
                    var count2 = 0;
                    var count3 = 0;
                    if (dataLines is object)
                    {
                        var loopTo = dataLines.GetUpperBound(0);
                        for (count1 = 0; count1 <= loopTo; count1++)
                        {
                            string s = dataLines[count1];
                            if (s.Length > 0)
                            {
                                if (s.StartsWith("TableName: "))
                                {
                                    // A matching table name moves on to the next line. A mismatch
                                    // shows a message and stops reading, but any lines before it
                                    // have already been applied.
                                    if (s == "TableName: " + _targetTable)
                                        continue;
                                    MessageBox.Show("This project is for another table.", "No Match", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    break;
                                }
                                else if (s.StartsWith("SourceFilter: "))
                                    txtFilter.Text = s.Substring(s.IndexOf(": ") + 2).Trim();
                                else if (s.StartsWith("KeyValues: "))
                                {
                                    // Every part goes into _keyValues, but lstMatch shows only the
                                    // pairs whose two halves are both in the combo lists. For
                                    // example, "Id=CustId" appears only if cboTarget has "Id" and
                                    // cboSource has "CustId".
                                    string[] parts = s.Substring(s.IndexOf(": ") + 2).Trim().Split('|');
                                    _keyValues.Clear();
                                    var loopTo1 = parts.GetUpperBound(0);
                                    for (count2 = 0; count2 <= loopTo1; count2++)
                                        _keyValues.Add(parts[count2]);
                                    parts = null;
                                    {
                                        var withBlock = lstMatch;
                                        withBlock.Items.Clear();
                                        var loopTo2 = _keyValues.Count - 1;
                                        for (count2 = 0; count2 <= loopTo2; count2++)
                                        {
                                            if (_keyValues[count2].Contains("="))
                                            {
                                                // Splits the pair at its first "=".
                                                string sTargetFld = _keyValues[count2].Substring(0, _keyValues[count2].IndexOf("="));
                                                string sSourceFld = _keyValues[count2].Substring(_keyValues[count2].IndexOf("=") + 1);
                                                if (cboTarget.Items.Contains(sTargetFld) && cboSource.Items.Contains(sSourceFld))
                                                    withBlock.Items.Add(_keyValues[count2]);
                                            }
                                        }
                                    }
                                }
                                else if (s.StartsWith("FieldsToUpdate: "))
                                {
                                    string[] parts = s.Substring(s.IndexOf(": ") + 2).Trim().Split('|');
                                    _updateList.Clear();
                                    var loopTo3 = parts.GetUpperBound(0);
                                    for (count2 = 0; count2 <= loopTo3; count2++)
                                        _updateList.Add(parts[count2]);
                                    parts = null;


                                    // Strips all current connections first, so only the file's
                                    // connections remain afterwards.
                                    ClearConnections();


                                    {
                                        var withBlock1 = lstTarget;
                                        var loopTo4 = withBlock1.Items.Count - 1;
                                        for (count3 = 0; count3 <= loopTo4; count3++)
                                        {
                                            string stgtFld = withBlock1.Items[count3].ToString();
                                            var loopTo5 = _updateList.Count - 1;
                                            for (count2 = 0; count2 <= loopTo5; count2++)
                                            {
                                                // Every _updateList entry is checked with no break.
                                                // If several entries start with "name=" and have a
                                                // listed source, the last one wins. A target whose
                                                // source is not in lstSource stays bare.
                                                if (_updateList[count2].StartsWith(stgtFld + "="))
                                                {
                                                    string sSourceFld = _updateList[count2].Substring(_updateList[count2].IndexOf("=") + 1);
                                                    if (lstSource.Items.Contains(sSourceFld))
                                                        withBlock1.Items[count3] = _updateList[count2];
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    dataLines = null;
                }
            }
            catch (Exception ex)
            {
                // Errors are only logged. Any controls already changed keep their partly loaded
                // state.
                gLogs.WriteToLog(ref ex);
            }
        }

        /// <summary>
        /// Connects each target field whose name equals a source name, ignoring case. For example,
        /// target "Email" and source "EMAIL" give "Email=EMAIL", keeping the source's own casing.
        /// Targets that are already connected contain "=", so they match no plain source name and
        /// stay as they are.
        /// </summary>
        private void btnAutoMatch_Click(object sender, EventArgs e)
        {
            int count1 = 0;
            int count2 = 0;

            try
            {
                {
                    var withBlock = lstSource;
                    var loopTo = withBlock.Items.Count - 1;
                    for (count1 = 0; count1 <= loopTo; count1++)
                    {
                        string sFldName = withBlock.Items[count1].ToString();
                        var loopTo1 = lstTarget.Items.Count - 1;
                        for (count2 = 0; count2 <= loopTo1; count2++)
                        {
                            if ((lstTarget.Items[count2].ToString().ToLower() ?? "") == (sFldName.ToLower() ?? ""))
                                lstTarget.Items[count2] = lstTarget.Items[count2].ToString() + "=" + sFldName;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex);
            }
        }

        private void btnClear_Click(object sender, EventArgs e)
        {
            ClearConnections();
        }

        /// <summary>
        /// Turns every connected target back into its bare name, for example "City=Town" becomes
        /// "City". Any exception is silently ignored.
        /// </summary>
        private void ClearConnections()
        {
            var count1 = default(int);

            try
            {
                {
                    var withBlock = lstTarget;
                    var loopTo = withBlock.Items.Count - 1;
                    for (count1 = 0; count1 <= loopTo; count1++)
                    {
                        string fname = withBlock.Items[count1].ToString();
                        if (fname.Contains("="))
                            withBlock.Items[count1] = fname.Substring(0, fname.IndexOf("="));
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        private void btnMatchAdd_Click(object sender, EventArgs e)
        {
            string sTargetFld = cboTarget.Text;
            string sSourceFld = cboSource.Text;

            try
            {
                // Both combos are drop-down lists, so Text is either a listed field or empty. A
                // pair is added only when both are chosen.
                if (sTargetFld.Length > 0 & sSourceFld.Length > 0)
                {
                    string sFldNameVals = sTargetFld + "=" + sSourceFld;
                    {
                        var withBlock = lstMatch;
                        withBlock.Sorted = false;
                        // A pair that is already listed is not added a second time.
                        if (!withBlock.Items.Contains(sFldNameVals))
                            withBlock.Items.Add(sFldNameVals);
                    }
                }
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex);
            }
        }

        private void btnMatchDelete_Click(object sender, EventArgs e)
        {
            try
            {
                {
                    var withBlock = lstMatch;
                    // Removes the selected pair. Does nothing when no pair is selected.
                    if (withBlock.SelectedIndex > -1)
                        withBlock.Items.RemoveAt(withBlock.SelectedIndex);
                }
            }
            catch (Exception)
            {
            }
        }

        private void btnConnect_Click(object sender, EventArgs e)
        {
            string sSourceField = "";
            string sTargetField = "";

            try
            {
                // Both a source and a target must be selected. With only a source selected,
                // nothing changes.
                if (lstSource.SelectedIndex <= -1)
                    return;
                sSourceField = lstSource.SelectedItem.ToString();
                {
                    var withBlock = lstTarget;
                    if (withBlock.SelectedIndex > -1)
                    {
                        sTargetField = withBlock.SelectedItem.ToString();
                        if (sTargetField.Contains("="))
                            sTargetField = sTargetField.Substring(0, sTargetField.IndexOf("="));
                        // Any existing connection is replaced. With source "Place", "City=Town"
                        // becomes "City=Place".
                        withBlock.Items[withBlock.SelectedIndex] = sTargetField + "=" + sSourceField;
                    }
                }
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex);
            }
        }

        private void lstTarget_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                {
                    var withBlock = lstTarget;
                    if (withBlock.SelectedIndex > -1)
                    {
                        string sTargetField = withBlock.SelectedItem.ToString();
                        // Only a connected item changes on double-click. A bare item is left as it
                        // is.
                        if (sTargetField.Contains("="))
                        {
                            sTargetField = sTargetField.Substring(0, sTargetField.IndexOf("="));
                            withBlock.Items[withBlock.SelectedIndex] = sTargetField;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex);
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // The dialog closes only when validation passes. Setting DialogResult ends ShowDialog
            // with OK.
            if (ValidateInput())
            {
                _isClosing = true;
                DialogResult = DialogResult.OK;
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Closes the dialog without saving. The caller's lists stay as they were.
            _isClosing = true;
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Needs at least one key pair and at least one connected target field. The first missing
        /// one is reported in a message box and the result is false.
        /// </summary>
        private bool ValidateInput()
        {
            bool bRetVal = false;
            var count1 = default(int);

            try
            {
                if (lstMatch.Items.Count == 0)
                    MessageBox.Show("Please choose at least one set of matching (Key) fields.", "No Selection", MessageBoxButtons.OK, MessageBoxIcon.Information);
                else
                {
                    {
                        var withBlock = lstTarget;
                        var loopTo = withBlock.Items.Count - 1;
                        for (count1 = 0; count1 <= loopTo; count1++)
                        {
                            if (withBlock.Items[count1].ToString().Contains("="))
                            {
                                bRetVal = true;
                                break;
                            }
                        }
                    }
                    if (!bRetVal)
                        MessageBox.Show("Please connect at least ONE field to be updated.", "No Selection", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception ex)
            {
                bRetVal = false;
                gLogs.WriteToLog(ref ex, false);
            }

            return bRetVal;
        }
    }
}
