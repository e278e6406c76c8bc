/*
 * Turns the record navigator's and the form page's events into calls on the table's own methods
 * for loading, showing, editing, saving and deleting records. It also carries out the page menu's
 * printed reports, field updates from another table, colour settings and layout switches. Most
 * handlers catch their exceptions and hand them to LogPageError, so a failing request is logged
 * instead of being thrown back into the control that raised it. Most requests act on the
 * navigator's current key, read through CurrentPageKey. Settings go through gPrefs under the
 * table's name, and closing the page drops the navigator, field form and child worksheets so the
 * next OpenFormPage builds them again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace BaseCode6
{
    /// <summary>
    /// The navigator's and the page's requests, carried out with the table's own methods; the page
    /// menu's reports, field updates, colours and layout switches.
    /// </summary>
    internal partial class objTbl
    {
        /// <summary>
        /// The preference key that holds the label template. EditLabelTemplate passes it to the
        /// text builder and then reads the template back under the same key.
        /// </summary>
        private const string PREF_LABEL_TEMPLATE = "LabelTemplate";

        private static void LogPageError(Exception ex)
        {
            // WriteToLog takes the exception by ref, so a local copy is passed and the caller's
            // variable cannot be replaced.
            Exception myEx = ex;
            gLogs.WriteToLog(ref myEx, true);
            // Clears the Visual Basic runtime's pending error state after logging, so the error is
            // not reported again through Err.
            ProjectData.ClearProjectError();
        }

        private string CurrentPageKey()
        {
            // Returns an empty key when no navigator exists. Callers treat that the same as having
            // no record selected.
            return _cNav != null ? _cNav.CurrentRecordKey() : "";
        }

        private void ReloadNavigator(bool showMessage)
        {
            // The single shared way to reload the navigator, using the table's default sort. Only
            // showMessage changes between callers.
            LoadNavigator(true, true, 0, "", _defSort, true, showMessage);
        }

        // ---------------- navigator ----------------

        private void _cNav__ItemSelected(string selectedKey, string navigatorValue)
        {
            try
            {
                // The key is stored before the page is filled, so code run while the record is
                // shown already sees the new selection.
                _selectedRecordKeyID = selectedKey;
                ShowRowOnPage(selectedKey, "");
                // The children are reloaded after ShowRowOnPage. Their deleted flag comes from
                // _origRow, so this order lets the flag reflect the newly shown parent.
                ReloadChildSheets(selectedKey);
            }
            catch (Exception ex) { LogPageError(ex); }
        }

        /// <summary>The child worksheets on the page follow the selected parent record.</summary>
        private void ReloadChildSheets(string parentKeyID)
        {
            // Only a parent table with a child list has worksheets to refresh. Otherwise this is a
            // no-op.
            if (!_isParentTable || _childTbls == null) return;
            // An empty key, or no current row, means the children are loaded as not deleted.
            // Otherwise the parent's delete field must read exactly "Yes".
            bool isDeleted = _origRow != null && parentKeyID.Length > 0 && _origRow[_deleteFld].ToString() == "Yes";
            // Single quotes are doubled for the filter literal. For example, key O'Neil becomes
            // the filter value 'O''Neil', so the quote cannot end the string early.
            string filter = _parentKeyFld + " = '" + parentKeyID.Replace("'", "''") + "'";
            foreach (string child in _childTbls)
            {
                // Blank entries in the child list are skipped, so a list joined with extra
                // separators does no harm.
                if (child.Length == 0) continue;
                bool isOpen = false;
                objTbl cObj = gBase.ReferenceToTableObject(ref isOpen, child);
                // Only a child that still has a live worksheet is refilled. A disposed sheet is
                // left alone.
                if (cObj != null && cObj._sheet != null && !cObj._sheet.IsDisposed)
                    cObj.ReloadWorksheetByFilter(filter, parentKeyID, isDeleted);
                else if (cObj != null && !isOpen)
                    gBase.CloseAppObject(child);
            }
        }

        private void _cNav__ItemEdit(string selectedKey)
        {
            try
            {
                // A user without edit rights gets the read-only view instead of the editor for the
                // same record.
                if (!_isEditor)
                {
                    ViewRecord(selectedKey);
                    return;
                }
                // Edits the existing record. The key goes by ref because AddEditRecord may change
                // it.
                AddEditRecord(ref selectedKey, false, false, false, "", "", false, true);
            }
            catch (Exception ex) { LogPageError(ex); }
        }

        private void _cNav__ViewItem(string selectedKey)
        {
            try { ViewRecord(selectedKey); }
            catch (Exception ex) { LogPageError(ex); }
        }

        private void _cNav__NavFilterUpdated(string filterText)
        {
            // The filter is kept both on the table and on the page. RecordListLines later prints
            // the page's copy in the report header.
            _navSearchFilter = filterText;
            if (_fPage != null) _fPage.CurrentNavigatorFilter = filterText;
        }

        private void _cNav__RequestReloadData()
        {
            try { ReloadNavigator(true); }
            catch (Exception ex) { LogPageError(ex); }
        }

        /// <summary>The new user filter is kept for the table (read back by gPrefs.UserFilterByTable).</summary>
        private void _cNav__RequestUserFilterUpdate(string newUserFilter)
        {
            try
            {
                // The field is updated before the reload, so LoadNavigator filters with the new
                // value. The saved preference makes the filter last into later sessions.
                _userFilter = newUserFilter;
                gPrefs.UserPrefSave(_tableName, "UserFilter", newUserFilter, false);
                ReloadNavigator(true);
            }
            catch (Exception ex) { LogPageError(ex); }
        }

        /// <summary>Lists all records without the user filter until the next reload.</summary>
        private void _cNav__RequestUserFilterClearTemp()
        {
            try
            {
                // This differs from ReloadNavigator(false) only in the sixth argument. The
                // navigator then shows a notice that the filter is suspended rather than the
                // filter itself.
                LoadNavigator(true, true, 0, "", _defSort, false, false);
                _cNav.ShowUserFilter("User Filter Suspended");
            }
            catch (Exception ex) { LogPageError(ex); }
        }

        /// <summary>Text search results are dropped: the navigator lists its own table again.</summary>
        private void _cNav__TextSearchCleared()
        {
            try
            {
                // The search filter is cleared first. The navigator table is rebuilt from scratch
                // only when none is loaded.
                _navSearchFilter = "";
                LoadNavigator(_navTbl == null, true, 0, "", _defSort, true, false);
            }
            catch (Exception ex) { LogPageError(ex); }
        }

        // ---------------- page ----------------

        /// <summary>
        /// Asks to save a record being edited, then lets the page go: the navigator, field form and
        /// child worksheets belong to it and are rebuilt by the next OpenFormPage.
        /// </summary>
        private void _fPage_Closing(object sender, CancelEventArgs e)
        {
            try
            {
                // The save prompt appears only for an editor whose field form is in add or edit
                // mode. A page in mode "none" closes without asking.
                if (_cFlds != null && _isEditor && _cFlds.PageModeCurrent != "none")
                {
                    DialogResult r = MessageBox.Show("Do you want to save the changes to this record?", "Save Changes?", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                    // Cancel stops the close and returns before any teardown, so the page,
                    // navigator and fields stay exactly as they were.
                    if (r == DialogResult.Cancel)
                    {
                        e.Cancel = true;
                        return;
                    }
                    // Passes whether the record being saved is new (page mode "add"). After this
                    // save the page does not start another new record.
                    if (r == DialogResult.Yes) SaveFormChanges(_cFlds.PageModeCurrent == "add", true, false);
                }
                // Teardown order matters here. FormIsClosing runs first, then the last key is
                // saved, and only after that are the children, field form and navigator references
                // dropped.
                FormIsClosing();
                // The last record key is stored per table so it can be read back in a later
                // session.
                gPrefs.UserPrefSave(_tableName, "LastKey", _lastRecordKey, false);
                _frmIsOpen = false;
                if (_isParentTable && _childTbls != null)
                {
                    // Each child's worksheet was hosted on this page, so it is closed and its
                    // reference cleared. A child reopened later then builds a new sheet.
                    foreach (string child in _childTbls)
                    {
                        bool isOpen = false;
                        // A blank child name gives no object, which avoids looking up an empty
                        // table name.
                        objTbl cObj = child.Length > 0 ? gBase.ReferenceToTableObject(ref isOpen, child) : null;
                        if (cObj != null && cObj._sheet != null)
                        {
                            cObj._sheet.CloseControl();
                            cObj._sheet = null;
                        }
                    }
                }
                if (_cFlds != null)
                {
                    _cFlds.CloseControl();
                    _cFlds = null;
                }
                // Clearing these references marks the page as gone. Later calls such as
                // CurrentPageKey then return "" instead of reaching a closed control.
                _cNav = null;
                _fPage = null;
            }
            catch (Exception ex) { LogPageError(ex); }
        }

        private void _fPage__RequestEditRecord(string recordKeyID, bool isNewRecord, bool isCopyRecord, bool isDeleteRecord, bool isUndeleteRecord)
        {
            try
            {
                // Checked in order: new, then an empty key returns, then copy, delete, undelete,
                // and finally a plain edit of the given key.
                if (isNewRecord)
                {
                    // A new record starts from an empty key, which AddEditRecord fills through the
                    // ref argument.
                    string newKey = "";
                    AddEditRecord(ref newKey, true, false, false, "", "", false, true);
                }
                else if (recordKeyID.Length == 0)
                {
                    return;
                }
                else if (isCopyRecord)
                {
                    CopyRecord(recordKeyID, true);
                    // After the copy, whatever key _lastRecordKey holds is selected in the
                    // navigator, if there is one.
                    if (_lastRecordKey.Length > 0 && _cNav != null) _cNav.SelectNavigatorItem(_lastRecordKey, true);
                }
                else if (isDeleteRecord)
                {
                    // The key goes by ref, so DeleteRecord may change the caller's value.
                    DeleteRecord(ref recordKeyID, true);
                }
                else if (isUndeleteRecord)
                {
                    // The row is read only to check its delete flag. A row that cannot be read
                    // skips the message and goes straight to DeleteRecord.
                    DataRow row = ReadDataRow(recordKeyID, "", "", false);
                    if (row != null && row[_deleteFld].ToString() != "Yes")
                        MessageBox.Show("This record is not marked for deletion.", "Undelete", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    else if (DeleteRecord(ref recordKeyID, true, false, true) && CurrentPageKey() == recordKeyID)
                        ShowRowOnPage(recordKeyID, "");
                }
                else
                {
                    AddEditRecord(ref recordKeyID, false, false, false, "", "", false, true);
                }
            }
            catch (Exception ex) { LogPageError(ex); }
        }

        private void _fPage__RequestSaveRecord()
        {
            try { SaveOnPage(false); }
            catch (Exception ex) { LogPageError(ex); }
        }

        private void _fPage__RequestSaveAddNewRecord()
        {
            try { SaveOnPage(true); }
            catch (Exception ex) { LogPageError(ex); }
        }

        /// <summary>Saves the page's record; the combo lists then offer the values it holds too.</summary>
        private void SaveOnPage(bool addNewAfterSave)
        {
            // Does nothing when no field form exists, for example after the page has closed.
            if (_cFlds == null) return;
            // The mode decides between adding and updating. addNewAfterSave comes from the page
            // button that was used: Save or Save and Add New.
            SaveFormChanges(_cFlds.PageModeCurrent == "add", true, addNewAfterSave);
            // FillLists takes its argument by ref, so a local copy is passed and the _cFlds field
            // cannot be reassigned through it.
            ctrlFlds cFlds = _cFlds;
            if (cFlds != null) FillLists(ref cFlds);
        }

        /// <summary>Cancel: the navigator's record is shown again, unchanged.</summary>
        private void _fPage__RequestPageModeNone()
        {
            try
            {
                // Set for the duration of the reshow and mode change. The finally clause clears it
                // again even when either step throws.
                _isCancelling = true;
                // Reloads the navigator's current record into the fields, which discards the
                // unsaved edits.
                ShowRowOnPage(CurrentPageKey(), "");
                SetPageMode(false, false);
            }
            catch (Exception ex) { LogPageError(ex); }
            finally { _isCancelling = false; }
        }

        private void _fPage__RequestLoadNavigator()
        {
            try { ReloadNavigator(true); }
            catch (Exception ex) { LogPageError(ex); }
        }

        private void _fPage__RequestOptionClicked(string optionText)
        {
            // Runs the tools option against the record currently shown. The empty arguments leave
            // the other option parameters blank.
            try { RunToolsOption("", optionText, "", 0, CurrentPageKey()); }
            catch (Exception ex) { LogPageError(ex); }
        }

        private void _fPage__RequestPrintReports()
        {
            // Null tells PrintReports to print the records the navigator currently lists.
            try { PrintReports(null); }
            catch (Exception ex) { LogPageError(ex); }
        }

        private void _fPage__RequestExportData()
        {
            try { ExportData(); }
            catch (Exception ex) { LogPageError(ex); }
        }

        private void _fPage__RequestImportData()
        {
            try
            {
                // The navigator is reloaded without a message so imported rows appear. This
                // happens only if ImportData returns normally.
                ImportData(true);
                ReloadNavigator(false);
            }
            catch (Exception ex) { LogPageError(ex); }
        }

        private void _fPage__RequestDeduplicateTable()
        {
            // The navigator is reloaded only when at least one duplicate row was removed.
            try { if (DeduplicateRows("", true) > 0) ReloadNavigator(false); }
            catch (Exception ex) { LogPageError(ex); }
        }

        private void _fPage__RequestResaveTable()
        {
            try
            {
                ResaveTable("", true, false, "");
                ReloadNavigator(false);
            }
            catch (Exception ex) { LogPageError(ex); }
        }

        private void _fPage__RequestShowWorksheet()
        {
            // This handler has no try/catch, so an exception from OpenAlternateWorksheet reaches
            // the page's event caller.
            OpenAlternateWorksheet("");
        }

        private void _fPage__RequestTextSearchByTable()
        {
            try { TextSearchStart(false); }
            catch (Exception ex) { LogPageError(ex); }
        }

        /// <summary>SQL Server keeps the navigator in a stored procedure; other databases just reload.</summary>
        private void _fPage__RequestRebuildNavigatorStoredProc()
        {
            try
            {
                // The stored procedures are validated only when the connection string is one that
                // mData.IsConnStrSQL reports as SQL Server. Every database type reloads
                // afterwards.
                if (mData.IsConnStrSQL(_connString))
                    gData.ValidateTableStoredProcs(_connString, _navFlds, _tableName, true);
                ReloadNavigator(true);
            }
            catch (Exception ex) { LogPageError(ex); }
        }

        private void _fPage__RequestSetStorageFolder()
        {
            try
            {
                // An empty result means the folder dialog was cancelled, and nothing is changed.
                string folder = gDialogs.ShowOpenFolder("Choose the data folder for " + _storageLabel, _storageFolderSetting);
                if (folder.Length == 0) return;
                _storageFolderSetting = folder;
                gPrefs.UserPrefSave(_tableName, "StorageFolder", folder, false);
                // The new folder is applied and saved before it is checked.
                StorageFolderVerify(false);
            }
            catch (Exception ex) { LogPageError(ex); }
        }

        /// <summary>The parent's field form on a tab of its own (or above its worksheets) and back.</summary>
        private void _fPage__RequestToggleDisplayParentOnTab()
        {
            try
            {
                // Saves the opposite of the current setting as "1" or "0". RebuildFormPage then
                // builds the page with the new layout.
                gPrefs.UserPrefSave(_tableName, "DisplayParentOnTab", gPrefs.PrefDisplayParentOnTabByTable(_tableName) ? "0" : "1", false);
                RebuildFormPage();
            }
            catch (Exception ex) { LogPageError(ex); }
        }

        /// <summary>Closes the page and opens it again on the same record, built from the design anew.</summary>
        private void RebuildFormPage()
        {
            // The key and the loaded filter are read before Close, because closing clears the
            // navigator that CurrentPageKey reads.
            string key = CurrentPageKey();
            string filter = _loadedFilter;
            // Close raises _fPage_Closing, which may ask about saving and clears _frmIsOpen.
            if (_fPage != null && !_fPage.IsDisposed) _fPage.Close();
            // If the user cancelled the save prompt, _frmIsOpen is still true and the page is not
            // opened a second time.
            if (!_frmIsOpen) OpenFormPage(filter, key);
        }

        private void _fPage__RequestUpdateFieldFromLookup()
        {
            // The navigator is reloaded only when some record was updated.
            try { if (UpdateFieldsFromTable() > 0) ReloadNavigator(false); }
            catch (Exception ex) { LogPageError(ex); }
        }

        // ---------------- print reports ----------------

        /// <summary>
        /// "Record List" or "Labels" for the records of keyList (the navigator's records when
        /// null), shown in the print preview.
        /// </summary>
        internal void PrintReports(ArrayList keyList)
        {
            string choice;
            // An empty choice means the choice dialog was cancelled, and the method returns before
            // any work.
            using (dlgListbox dlg = new dlgListbox())
                choice = dlg.ShowListBox("Record List|Labels", "Record List", "Print Reports");
            if (choice.Length == 0) return;
            List<string> keys = new List<string>();
            DataTable listed = null;
            if (keyList != null)
            {
                // Keys are taken from keyList when one is given. Otherwise they come from the
                // navigator's current table, which is then reused for the record list.
                foreach (object k in keyList) keys.Add(k.ToString());
            }
            else if (_cNav != null)
            {
                listed = _cNav.CurrentTable();
                // Without a key column in the navigator's table there are no keys, and the "no
                // records" message follows.
                if (listed != null && listed.Columns.Contains(_keyFld))
                    foreach (DataRow r in listed.Rows) keys.Add(r[_keyFld].ToString());
            }
            if (keys.Count == 0)
            {
                MessageBox.Show("There are no records to print.", "Print Reports", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            if (choice == "Labels")
            {
                // The template editor previews the record on the page, or the first record to
                // print when no record is shown.
                string current = CurrentPageKey();
                DataRow preview = ReadDataRow(current.Length > 0 ? current : keys[0], "", "", false);
                string template = EditLabelTemplate(preview);
                // An empty template means the editor was cancelled, and nothing is printed.
                if (template.Length == 0) return;
                List<string> labels = new List<string>();
                foreach (string k in keys)
                {
                    // Every record is read in full, so the label can use fields that the navigator
                    // does not list. Keys whose row cannot be read are skipped.
                    DataRow row = ReadDataRow(k, "", "", false);
                    if (row != null) labels.Add(LabelText(template, row));
                }
                ShowPrintPreview(LabelsDocument(labels));
            }
            else
            {
                // When the keys came from keyList, the rows are read one by one into a copy of
                // _newTbl's column layout. ImportRow adds copies, so the source rows are not
                // moved.
                if (listed == null)
                {
                    listed = _newTbl.Clone();
                    foreach (string k in keys)
                    {
                        DataRow row = ReadDataRow(k, "", "", false);
                        if (row != null) listed.ImportRow(row);
                    }
                }
                ShowPrintPreview(LinesDocument(RecordListLines(listed)));
            }
        }

        /// <summary>The label template (saved preference, else the design's) edited in the text builder; "" when cancelled.</summary>
        private string EditLabelTemplate(DataRow previewRow)
        {
            using (dlgTextBuilder dlg = new dlgTextBuilder())
            {
                dlg.ShowTextBuilder(ref previewRow, _fldNames, _fldTypes, _tableName, PREF_LABEL_TEMPLATE, "Label template: [Field] tokens; '|' starts a new line", _defLabelTemplate);
                // A cancelled dialog returns "". After OK, the template is read back from the
                // preference instead of being taken from the dialog.
                if (!dlg._retValue) return "";
            }
            string template = gPrefs.UserPrefRead(_tableName, PREF_LABEL_TEMPLATE, false);
            // An empty or missing preference falls back to the design's default template.
            return template.Length > 0 ? template : _defLabelTemplate;
        }

        /// <summary>
        /// The text of one label: each [Field] token replaced by the row's formatted value ("" when
        /// empty); '|' and line breaks start new lines. Separators left dangling by empty values
        /// (", , " or a leading/trailing " - ") are dropped, and so are lines left empty.
        /// </summary>
        internal string LabelText(string template, DataRow dRow)
        {
            // Names and types are parallel lists, matched by index. A field with no type entry
            // keeps its raw text.
            string[] names = _fldNames.Split('|'), types = _fldTypes.Split('|');
            string text = template ?? "";
            for (int i = 0; i < names.Length; i++)
            {
                // Tokens that do not appear in the template, and fields that are not columns of
                // the row, are skipped.
                if (!text.Contains("[" + names[i] + "]") || !dRow.Table.Columns.Contains(names[i])) continue;
                object v = dRow[names[i]];
                // Null values and array values such as binary data become "". Empty values skip
                // formatting.
                string value = v == DBNull.Value || Information.IsArray(v) ? "" : v.ToString();
                if (value.Length > 0 && i < types.Length) value = gText.FormatValueForReplacement(value, types[i]);
                text = text.Replace("[" + names[i] + "]", value);
            }
            List<string> lines = new List<string>();
            // Both kinds of line break are turned into '|', so "[Name]|[Street]" and a real line
            // break both end a line.
            foreach (string l in text.Replace("\r\n", "|").Replace("\n", "|").Split('|'))
            {
                // Collapses runs of separators to the first one. For example, "Smith, , Jones"
                // becomes "Smith, Jones" after an empty middle field.
                string line = Regex.Replace(l, @"([,;])(\s*[,;])+", "$1");
                // Drops separators at the start of the line. A dash counts only when whitespace
                // follows it, so ", NY 10001" becomes " NY 10001" and "- Acme" becomes "Acme",
                // while "-5" is kept.
                line = Regex.Replace(line, @"^(\s*([,;]|-(?=\s)))+", "");
                // Drops trailing separators, where a dash counts only when whitespace precedes it,
                // then trims. "Acme -" becomes "Acme", but "A-" is kept.
                line = Regex.Replace(line, @"(\s*([,;]|(?<=\s)-))+\s*$", "").Trim();
                if (line.Length > 0) lines.Add(line);
            }
            // Lines left empty are not added, so a fully blank address line leaves no gap on the
            // label.
            return string.Join("\r\n", lines);
        }

        /// <summary>One block per record: the navigator value, then each other listed field that has a value.</summary>
        private List<string> RecordListLines(DataTable rows)
        {
            string[] names = _fldNames.Split('|'), labels = _fldLabels.Split('|');
            // Header lines are the title, the time in short date and time format, and a blank
            // line.
            List<string> lines = new List<string> { _formTitle + " - Record List", DateTime.Now.ToString("g"), "" };
            // Inserted at index 2, after the time. A user filter inserted next also goes at index
            // 2, so it is printed above this line.
            if (_fPage != null && _fPage.CurrentNavigatorFilter.Length > 0) lines.Insert(2, "Filter: " + _fPage.CurrentNavigatorFilter);
            if (_userFilter.Length > 0) lines.Insert(2, "User Filter: " + _userFilter);
            // The list is wrapped in pipes so that Contains("|f|") matches whole field names only.
            string system = "|" + mData.SystemFields + "|" + _parentKeyFld + "|";
            foreach (DataRow row in rows.Rows)
            {
                // Each record's heading is its navigator value, or its key when the table has no
                // navigator column.
                lines.Add(rows.Columns.Contains(_navigatorFld) ? row[_navigatorFld].ToString() : row[_keyFld].ToString());
                foreach (DataColumn col in rows.Columns)
                {
                    string f = col.ColumnName;
                    // Skips the heading field, system fields, the parent key and array values.
                    if (f == _navigatorFld || system.Contains("|" + f + "|") || Information.IsArray(row[f])) continue;
                    string value = row[f].ToString();
                    if (value.Length == 0) continue;
                    int i = Array.IndexOf(names, f);
                    // The design label is used when one exists at the field's index. Otherwise the
                    // column name is used with underscores turned into spaces, for example
                    // "Zip_Code" becomes "Zip Code".
                    string label = i >= 0 && i < labels.Length && labels[i].Length > 0 ? labels[i] : f.Replace("_", " ");
                    lines.Add("     " + label + ": " + value);
                }
                lines.Add("");
            }
            lines.Add(rows.Rows.Count + " record(s)");
            return lines;
        }

        private PrintDocument LinesDocument(List<string> lines)
        {
            // The print position is kept in the closure across pages. BeginPrint resets it, so
            // printing from the preview starts again at the first line.
            int next = 0;
            PrintDocument doc = new PrintDocument { DocumentName = _formTitle + " Record List" };
            doc.BeginPrint += (s, e) => next = 0;
            doc.PrintPage += (s, e) =>
            {
                // The margins are in hundredths of an inch, and k converts them into the units
                // being drawn in.
                float k = PrintScale(doc, e.Graphics);
                using (Font font = new Font("Arial", 9))
                {
                    float y = e.MarginBounds.Top * k, h = font.GetHeight(e.Graphics);
                    // Lines are drawn until the next one would pass the bottom margin. The rest go
                    // to the next page through HasMorePages.
                    while (next < lines.Count && y + h <= e.MarginBounds.Bottom * k)
                    {
                        e.Graphics.DrawString(lines[next++], font, Brushes.Black, e.MarginBounds.Left * k, y);
                        y += h;
                    }
                }
                e.HasMorePages = next < lines.Count;
            };
            return doc;
        }

        /// <summary>
        /// libgdiplus (Mono) prints text at positions taken in points whatever the page unit, while
        /// its preview keeps the page unit: printing there draws in points, and the returned factor
        /// turns hundredths of an inch into points. Elsewhere 1.
        /// </summary>
        private static float PrintScale(PrintDocument doc, Graphics g)
        {
            // 1 on runtimes other than Mono, and 1 in a Mono preview. Only Mono's real printing
            // switches to points.
            if (Type.GetType("Mono.Runtime") == null || doc.PrintController.IsPreview) return 1f;
            g.PageUnit = GraphicsUnit.Point;
            // There are 72 points to the inch, so 0.72 points per hundredth of an inch. A 100-unit
            // (1-inch) margin becomes 72 points.
            return 0.72f;
        }

        /// <summary>Labels of 2.625 x 1 inch (two across within a letter sheet's 1-inch margins), filled row by row.</summary>
        private PrintDocument LabelsDocument(List<string> labels)
        {
            int next = 0;
            PrintDocument doc = new PrintDocument { DocumentName = _formTitle + " Labels" };
            doc.BeginPrint += (s, e) => next = 0;
            doc.PrintPage += (s, e) =>
            {
                Rectangle m = e.MarginBounds;
                // The size is in hundredths of an inch: 262.5 is 2.625 inches and 100 is 1 inch.
                const float labelW = 262.5f, labelH = 100f;
                // A letter page with 1-inch margins has 650 x 900 usable units, which gives 2
                // columns and 9 rows, so 18 labels a page. At least one of each is used even on a
                // narrow page.
                int cols = Math.Max(1, (int)(m.Width / labelW)), rowsPerPage = Math.Max(1, (int)(m.Height / labelH));
                float k = PrintScale(doc, e.Graphics);
                using (Font font = new Font("Arial", 9))
                {
                    for (int r = 0; r < rowsPerPage && next < labels.Count; r++)
                        for (int c = 0; c < cols && next < labels.Count; c++)
                        {
                            // Each text box is inset 8 units on every side, so its text fills
                            // 246.5 x 84 units before scaling by k.
                            RectangleF box = new RectangleF((m.Left + c * labelW + 8) * k, (m.Top + r * labelH + 8) * k, (labelW - 16) * k, (labelH - 16) * k);
                            e.Graphics.DrawString(labels[next++], font, Brushes.Black, box);
                        }
                }
                e.HasMorePages = next < labels.Count;
            };
            return doc;
        }

        private static void ShowPrintPreview(PrintDocument doc)
        {
            // The print preview dialog owns the display. The dialog itself is disposed when
            // OpenPage returns.
            using (dlgPrintPreview dlg = new dlgPrintPreview { Document = doc, IsRichTextDocument = false })
                dlg.OpenPage();
        }

        // ---------------- update fields from another table ----------------

        /// <summary>
        /// A source table is picked, then dlgUpdateFields pairs its fields with this table's; the
        /// rows whose key fields match a source row get the chosen fields copied. Returns the
        /// number of records updated.
        /// </summary>
        internal int UpdateFieldsFromTable()
        {
            // Offers every table of the connection except this one, compared without regard to
            // case.
            ArrayList tbls = gData.ReadTableNames(_connString);
            List<string> names = new List<string>();
            if (tbls != null)
                foreach (object t in tbls)
                    if (string.Compare(t.ToString(), _tableName, true) != 0) names.Add(t.ToString());
            string source;
            using (dlgListbox dlg = new dlgListbox())
                source = dlg.ShowListBox(names.ToArray(), "", "Update Fields from which Table?", true);
            if (source.Length == 0) return 0;
            // WHERE 1 = 0 returns no rows, only the columns, so the field lists can be built
            // before any data is read.
            DataTable srcTbl = gData.ReadDataTable(_connString, "SELECT * FROM [" + source + "] WHERE 1 = 0", "", source);
            if (srcTbl == null) return 0;
            string system = "|" + mData.SystemFields + "|";
            List<string> targetFlds = new List<string>(), sourceFlds = new List<string>(), keyValues = new List<string>(), updateList = new List<string>();
            foreach (string f in _fldNames.Split('|'))
                if (!system.Contains("|" + f + "|") || f == mData.FLD_KEYID) targetFlds.Add(f);
            foreach (DataColumn c in srcTbl.Columns) sourceFlds.Add(c.ColumnName);
            string sourceFilter = "";
            using (dlgUpdateFields dlg = new dlgUpdateFields())
                if (!dlg.ShowUpdateFieldOptions(ref targetFlds, ref sourceFlds, ref keyValues, ref updateList, ref sourceFilter, _tableName)) return 0;
            if (keyValues.Count == 0 || updateList.Count == 0)
            {
                MessageBox.Show("Choose at least one pair of matching key fields and one field to update.", "Update Fields", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return 0;
            }
            // Only now is the source read in full, with the user's filter added as a WHERE clause
            // when one was given.
            srcTbl = gData.ReadDataTable(_connString, "SELECT * FROM [" + source + "]" + (sourceFilter.Trim().Length > 0 ? " WHERE " + sourceFilter : ""), "", source);
            if (srcTbl == null) return 0;
            gWait.ShowProgressBar("Updating " + _formTitle + " records...");
            int count;
            try { count = UpdateFieldsFromRows(srcTbl, keyValues, updateList); }
            finally { gWait.ShowProgressBar(""); }
            MessageBox.Show(count + " record(s) updated from " + source + ".", "Update Fields", MessageBoxButtons.OK, MessageBoxIcon.Information);
            return count;
        }

        /// <summary>
        /// keyValues and updateList hold "targetField=sourceField" pairs. An undeleted row of this
        /// table whose key fields all equal (trimmed, ignoring case) those of a source row gets the
        /// update fields copied from the first such source row; rows with an empty key part are not
        /// matched. Returns the number of rows saved.
        /// </summary>
        internal int UpdateFieldsFromRows(DataTable source, List<string> keyValues, List<string> updateList)
        {
            List<string[]> keys = SplitPairs(keyValues), upd = SplitPairs(updateList);
            // Matching ignores case. The first source row with a given key wins, and later
            // duplicates are ignored.
            Dictionary<string, DataRow> map = new Dictionary<string, DataRow>(StringComparer.OrdinalIgnoreCase);
            foreach (DataRow s in source.Rows)
            {
                string k = PairKey(s, keys, 1);
                if (k != null && !map.ContainsKey(k)) map.Add(k, s);
            }
            // Only rows whose delete field is "No" are read, so deleted records are never updated.
            DataTable target = ReadTableData(false, 0, _deleteFld + " = 'No'", _defSort, false, false, false);
            if (target == null) return 0;
            List<DataRow> changed = new List<DataRow>();
            foreach (DataRow t in target.Rows)
            {
                DataRow s;
                string k = PairKey(t, keys, 0);
                if (k == null || !map.TryGetValue(k, out s)) continue;
                bool isChanged = false;
                foreach (string[] p in upd)
                {
                    object v = s[p[1]];
                    // An empty string from the source becomes DBNull for a column that is not
                    // text. This way a number or date field receives null rather than an
                    // unconvertible "".
                    if (v is string && ((string)v).Length == 0 && t.Table.Columns[p[0]].DataType != typeof(string)) v = DBNull.Value;
                    // A field is skipped when the values are equal or print the same. For example,
                    // int 5 against string "5" counts as unchanged and causes no save.
                    if (object.Equals(t[p[0]], v) || t[p[0]].ToString() == v.ToString()) continue;
                    t[p[0]] = v;
                    isChanged = true;
                }
                if (isChanged) changed.Add(t);
            }
            // Only rows with at least one changed field are saved, and the return value is
            // SaveSheetRows' count.
            return SaveSheetRows(changed);
        }

        private static List<string[]> SplitPairs(List<string> pairs)
        {
            List<string[]> ret = new List<string[]>();
            foreach (string p in pairs)
            {
                int i = p.IndexOf('=');
                // Pairs with no "=", or with nothing before or after it, are dropped. For example,
                // " Code = Ref " becomes ["Code", "Ref"].
                if (i > 0 && i < p.Length - 1) ret.Add(new[] { p.Substring(0, i).Trim(), p.Substring(i + 1).Trim() });
            }
            return ret;
        }

        /// <summary>
        /// side 0 reads the target field of each pair and side 1 reads the source field, so both
        /// tables build comparable keys.
        /// </summary>
        private static string PairKey(DataRow row, List<string[]> keys, int side)
        {
            List<string> parts = new List<string>();
            foreach (string[] k in keys)
            {
                string v = row[k[side]].ToString().Trim();
                // Any empty key part makes the whole key null, so a row with a blank key field
                // never matches.
                if (v.Length == 0) return null;
                parts.Add(v);
            }
            // The unit separator character joins the parts, so values such as "A B" + "C" and "A"
            // + "B C" stay distinct.
            return string.Join("\u001f", parts);
        }

        // ---------------- colours ----------------

        /// <summary>
        /// The navigator's colours: a field of the design's colour fields, then a colour for each
        /// of its values the user picks (Cancel on the value list ends). Kept in the preferences.
        /// </summary>
        private void _fPage__RequestUpdateListColors()
        {
            try
            {
                // The design's list of colour fields is offered when there is one. Otherwise only
                // the single current colour field is offered.
                string fields = _colorFields.Length > 0 ? _colorFields : _colorFld;
                if (fields.Length == 0 || _navTbl == null)
                {
                    MessageBox.Show("This table has no field to colour the list by.", "List Colors", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                string field;
                using (dlgListbox dlg = new dlgListbox())
                    field = dlg.ShowListBox(fields, _colorFld, "Colour the list by which field?");
                // Cancelling the choice, or picking a field that the navigator table lacks, leaves
                // every setting unchanged.
                if (field.Length == 0 || !_navTbl.Columns.Contains(field)) return;
                List<string> values = new List<string>(), colors = new List<string>();
                // Existing value/colour pairs are kept only when the same field is chosen again. A
                // different field starts from an empty mapping.
                if (field == _colorFld && _clrValues.Length > 0)
                {
                    values.AddRange(_clrValues.Split('|'));
                    colors.AddRange(_clrLabels.Split('|'));
                }
                List<string> choices = new List<string>();
                // The values offered are the distinct, non-empty values of that field among the
                // navigator's rows.
                foreach (DataRow r in _navTbl.Rows)
                {
                    string v = r[field].ToString();
                    if (v.Length > 0 && !choices.Contains(v)) choices.Add(v);
                }
                while (true)
                {
                    string value;
                    using (dlgListbox dlg = new dlgListbox())
                        value = dlg.ShowListBox(choices.ToArray(), "", "Pick a value to colour (Cancel when done)", true);
                    if (value.Length == 0) break;
                    int i = values.IndexOf(value);
                    using (ColorDialog cd = new ColorDialog())
                    {
                        // A value that already has a colour opens the colour dialog on that
                        // colour, provided ParseColor reads it.
                        if (i >= 0 && i < colors.Count && !ctrlNav.ParseColor(colors[i]).IsEmpty) cd.Color = ctrlNav.ParseColor(colors[i]);
                        // Cancelling the colour dialog only skips this value. The loop asks for
                        // another value.
                        if (cd.ShowDialog() != DialogResult.OK) continue;
                        if (i < 0)
                        {
                            values.Add(value);
                            // Colours are stored as the ARGB integer written in decimal, in the
                            // same position as their value.
                            colors.Add(cd.Color.ToArgb().ToString());
                        }
                        else colors[i] = cd.Color.ToArgb().ToString();
                    }
                }
                _colorFld = field;
                _clrValues = string.Join("|", values);
                _clrLabels = string.Join("|", colors);
                // Choosing colours switches list colouring back on, both in memory and in the
                // saved preference.
                _clrsDisabled = false;
                gPrefs.UserPrefSave(_tableName, "NavColorsDisabled", "No", false);
                gPrefs.UserPrefSave(_tableName, "NavColorField", _colorFld, false);
                gPrefs.UserPrefSave(_tableName, "NavColorValues", _clrValues, false);
                gPrefs.UserPrefSave(_tableName, "NavColors", _clrLabels, false);
                // The open navigator is recoloured at once. Without one, the new settings take
                // effect at the next load.
                if (_cNav != null) _cNav.SetColorParameters(_colorFld, _clrValues, _clrLabels, _tableName);
            }
            catch (Exception ex) { LogPageError(ex); }
        }

        /// <summary>
        /// Fields of the form highlighted in one colour: choosing a field in the list switches it
        /// on or off (Cancel ends), then the colour. Kept in the preferences; the page is rebuilt
        /// to show them.
        /// </summary>
        private void _fPage__RequestCustomColorFields()
        {
            try
            {
                string[] names = _fldNames.Split('|'), vis = _fldVisible.Split('|');
                List<string> chosen = new List<string>(_coloredFields.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries));
                while (true)
                {
                    List<string> items = new List<string>();
                    // Only fields with a non-empty visibility entry are listed. A field that is
                    // already coloured shows the "  (coloured)" suffix.
                    for (int i = 0; i < names.Length && i < vis.Length; i++)
                        if (vis[i].Length > 0) items.Add(names[i] + (chosen.Contains(names[i]) ? "  (coloured)" : ""));
                    string pick;
                    using (dlgListbox dlg = new dlgListbox())
                        pick = dlg.ShowListBox(items.ToArray(), "", "Switch colouring of a field (Cancel when done)");
                    if (pick.Length == 0) break;
                    // The suffix is removed to recover the field name. Remove returns false for a
                    // field not yet chosen, which then adds it, so each pick switches the field.
                    pick = pick.Replace("  (coloured)", "");
                    if (!chosen.Remove(pick)) chosen.Add(pick);
                }
                string color = _customFieldColor;
                // The colour is asked for only when at least one field is chosen. With none
                // chosen, the previous colour is kept.
                if (chosen.Count > 0)
                {
                    using (ColorDialog cd = new ColorDialog())
                    {
                        if (!ctrlNav.ParseColor(color).IsEmpty) cd.Color = ctrlNav.ParseColor(color);
                        // Cancelling the colour dialog returns before anything is stored, which
                        // discards the field choices too.
                        if (cd.ShowDialog() != DialogResult.OK) return;
                        color = cd.Color.ToArgb().ToString();
                    }
                }
                _coloredFields = string.Join("|", chosen);
                _customFieldColor = color;
                gPrefs.UserPrefSave(_tableName, "CustomColoredFields", _coloredFields, false);
                gPrefs.UserPrefSave(_tableName, "CustomFieldColor", _customFieldColor, false);
                // The page is rebuilt only when it is open and not being edited, so unsaved edits
                // are not lost. Otherwise the colours show the next time the page is built.
                if (_frmIsOpen && _cFlds != null && _cFlds.PageModeCurrent == "none") RebuildFormPage();
            }
            catch (Exception ex) { LogPageError(ex); }
        }
    }
}
