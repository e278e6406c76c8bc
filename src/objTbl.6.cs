/*
 * Carries out worksheet requests for the table, both for the page worksheet _sheet and for a
 * second sheet, _altSheet, shown in its own window. Handlers call the table's record methods, log
 * any exception instead of rethrowing it, and most reload both sheets afterwards. Bulk edits read
 * each selected row by key and change it in memory. They then save the list through SaveSheetRows,
 * which sets _isBatchEditing for the loop and updates the collected parents' totals once at the
 * end. Deduplication reads the undeleted rows in default sort order and marks later repeats
 * deleted, with the duplicate check switched off while the deletes run.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Windows.Forms;
using Microsoft.VisualBasic.CompilerServices;

namespace BaseCode6
{
    /// <summary>
    /// The worksheets' requests (_sheet, and _altSheet in its own window _altDlg), carried out with
    /// the table's own methods.
    /// </summary>
    internal partial class objTbl
    {
        /// <summary>
        /// The window of this table's own worksheet; the same object as AlternateDialog.
        /// </summary>
        internal dlgWorksheet _altDlg
        {
            // The as cast gives null when AlternateDialog holds some other dialog type, so code
            // that checks _altDlg for null treats that case as no window.
            get { return AlternateDialog as dlgWorksheet; }
            set { AlternateDialog = value; }
        }

        /// <summary>
        /// Unlike the field form's logging, this does not set the Visual Basic project error around
        /// the write.
        /// </summary>
        private static void LogSheetError(Exception ex)
        {
            Exception myEx = ex;
            gLogs.WriteToLog(ref myEx, true);
        }

        private void ReloadSheets()
        {
            // A sheet that is null or disposed is skipped, so calling this after either sheet has
            // closed only reloads the other one.
            if (_sheet != null && !_sheet.IsDisposed) _sheet.ReloadData();
            if (_altSheet != null && !_altSheet.IsDisposed) _altSheet.ReloadData();
        }

        /// <summary>
        /// Opens this table's worksheet in its own window with the rows of navigatorFilter, or
        /// reloads it there when the window is already open.
        /// </summary>
        internal void OpenAlternateWorksheet(string navigatorFilter)
        {
            try
            {
                // Nothing happens until the table is initialized.
                if (!IsInitialized()) return;
                // An open window is reused: it loads rows for the new filter and is brought to the
                // front, rather than a second window being opened.
                if (_altDlg != null && !_altDlg.IsDisposed && _altSheet != null)
                {
                    _altSheet.LoadDataByParent(navigatorFilter);
                    _altDlg.Activate();
                    return;
                }
                WorksheetIsOpening();
                dlgWorksheet dlg = new dlgWorksheet();
                _altDlg = dlg;
                _altSheet = dlg.Sheet;
                // The parent key is set only for a child table. The sheet is flagged as a child
                // sheet only when the table is a child and a filter is given.
                _altSheet.CurrentParentKeyID = _isChildTable ? _parentRecordKeyID : "";
                _altSheet.ParentFieldName = _parentNavFld;
                _altSheet.IsChildWorksheet = _isChildTable && navigatorFilter.Length > 0;
                // If initialization fails, the new window is disposed and both references are
                // cleared, so the next call builds a fresh window.
                if (!_altSheet.InitializeControl(navigatorFilter, _lastRecordKey, _tableName, _keyFld, _navigatorFld, _fldNames, _fldLabels, _fldTypes, _fldFormats, _fldVisible, _fldControls, _defSort, _autoNumField, _autoNumStart, false, _optionSheetBtns, _newItemOptions, _customEditOptions))
                {
                    _altSheet = null;
                    _altDlg = null;
                    dlg.Dispose();
                    return;
                }
                ctrlSheet sheet = _altSheet;
                // SetConditionalFormatting takes the sheet by ref, so a local copy is passed and
                // written back.
                SetConditionalFormatting(ref sheet);
                _altSheet = sheet;
                dlg.Text = _formTitle + " Worksheet";
                // The window name includes the table name; for example, a table named Orders gives
                // Worksheet_Orders.
                dlg.Name = "Worksheet_" + _tableName;
                dlg.Show();
            }
            catch (Exception ex) { LogSheetError(ex); }
        }

        /// <summary>
        /// The navigator value of the parent record, for new child rows.
        /// </summary>
        private string ParentNameByKey(string parentKeyID)
        {
            // Returns an empty name when the table is not a child or no parent key is given.
            if (!_isChildTable || string.IsNullOrEmpty(parentKeyID)) return "";
            bool isOpen = false;
            // isOpen reports whether the parent table was already open. Only a table opened by
            // this call is closed again after the read.
            objTbl parent = gBase.ReferenceToTableObject(ref isOpen, _parentTable);
            if (parent == null) return "";
            DataRow row = parent.ReadDataRow(parentKeyID, "", "", false);
            if (!isOpen) gBase.CloseAppObject(_parentTable);
            // A parent row that cannot be read gives an empty name.
            return row == null ? "" : row[_parentNavFld].ToString();
        }

        private List<DataRow> ReadSheetRows(ArrayList keyList)
        {
            List<DataRow> rows = new List<DataRow>();
            foreach (object key in keyList)
            {
                // Keys with no readable row are skipped, so the list can be shorter than keyList
                // and positions no longer match the keys.
                DataRow row = ReadDataRow(key.ToString(), "", "", false);
                if (row != null) rows.Add(row);
            }
            return rows;
        }

        /// <summary>
        /// Saves edited rows as one batch: sheet reloads and the parents' totals wait until every
        /// row is saved. Returns the number saved.
        /// </summary>
        private int SaveSheetRows(List<DataRow> rows)
        {
            int saved = 0;
            List<string> parents = new List<string>();
            // parents collects the parent keys that SaveBatchRow reports, for a single totals
            // update after the loop.
            _isBatchEditing = true;
            try
            {
                foreach (DataRow r in rows)
                {
                    DataRow row = r;
                    if (SaveBatchRow(ref row, false, parents)) saved++;
                }
            }
            finally { _isBatchEditing = false; }
            // Reached only when no save threw. An exception clears the flag in finally, skips the
            // totals update and propagates to the calling handler.
            ParentsTotalsUpdate(parents);
            return saved;
        }

        /// <summary>
        /// The auto-number field of the rows in keyList renumbered in list order from the start
        /// number + 1, as new rows are numbered; item numbers are padded to three digits.
        /// </summary>
        internal int RenumberAutoNumbers(ArrayList keyList)
        {
            // With no auto-number field, nothing changes and 0 is returned.
            if (_autoNumField.Length == 0) return 0;
            List<DataRow> rows = ReadSheetRows(keyList);
            for (int i = 0; i < rows.Count; i++)
            {
                // With a start of 10, three rows get 11, 12 and 13. checked arithmetic throws on
                // int overflow instead of wrapping around.
                int num = checked(_autoNumStart + 1 + i);
                // Item numbers are text: 7 becomes 007, while 1000 keeps all four digits, because
                // PadLeft only adds and never cuts.
                rows[i][_autoNumField] = _autoNumIsItem ? (object)num.ToString().PadLeft(3, '0') : num;
            }
            return SaveSheetRows(rows);
        }

        internal bool SwapAutoNumberValues(string keyID1, string keyID2)
        {
            // The same key twice, no auto-number field, or a missing row returns false without
            // saving anything.
            if (_autoNumField.Length == 0 || keyID1 == keyID2) return false;
            DataRow row1 = ReadDataRow(keyID1, "", "", false);
            DataRow row2 = ReadDataRow(keyID2, "", "", false);
            if (row1 == null || row2 == null) return false;
            object value = row1[_autoNumField];
            row1[_autoNumField] = row2[_autoNumField];
            row2[_autoNumField] = value;
            AutoNumbersSwapped(ref row1, ref row2, _autoNumField);
            // Returns true only if both rows were saved. If one save fails, the other row may
            // already hold the swapped value.
            return SaveSheetRows(new List<DataRow> { row1, row2 }) == 2;
        }

        /// <summary>
        /// Flips a Yes/No field: "Yes"/"No" text, a boolean, or a 1/0 number.
        /// </summary>
        internal int ToggleYesNo(ArrayList keyList, string fieldName)
        {
            List<DataRow> rows = ReadSheetRows(keyList);
            foreach (DataRow row in rows)
            {
                object value = row[fieldName];
                Type t = row.Table.Columns[fieldName].DataType;
                // Boolean column: DBNull becomes true. Other non-text column: DBNull or 0 becomes
                // 1, and any other number becomes 0. Text column: Yes in any case becomes No, and
                // anything else, even empty, becomes Yes.
                if (t == typeof(bool))
                    row[fieldName] = !(value is bool && (bool)value);
                else if (t != typeof(string))
                    row[fieldName] = value == DBNull.Value || Conversions.ToDouble(value) == 0 ? 1 : 0;
                else
                    row[fieldName] = string.Equals(value.ToString(), "Yes", StringComparison.OrdinalIgnoreCase) ? "No" : "Yes";
            }
            return SaveSheetRows(rows);
        }

        /// <summary>
        /// formatType "upper", "lower" or "proper" (each word capitalised) applied to a text field.
        /// </summary>
        internal int FormatTextField(ArrayList keyList, string fieldName, string formatType)
        {
            // Title case uses the current culture. Text is lowered first because ToTitleCase
            // leaves all-capital words as they are, so NEW YORK becomes New York.
            TextInfo ti = CultureInfo.CurrentCulture.TextInfo;
            List<DataRow> rows = ReadSheetRows(keyList);
            foreach (DataRow row in rows)
            {
                string text = row[fieldName].ToString();
                // Empty values are skipped. An unknown formatType writes the text back unchanged,
                // but the row is still saved and counted.
                if (text.Length == 0) continue;
                switch (formatType.ToLower())
                {
                    case "upper": text = text.ToUpper(); break;
                    case "lower": text = text.ToLower(); break;
                    case "proper": text = ti.ToTitleCase(text.ToLower()); break;
                }
                row[fieldName] = text;
            }
            return SaveSheetRows(rows);
        }

        /// <summary>
        /// Rows of navigatorFilter sharing a duplicate-check value (per parent in a child table):
        /// the first in sort order stays, the others are marked deleted. Returns the number deleted.
        /// </summary>
        internal int DeduplicateRows(string navigatorFilter, bool promptUser)
        {
            if (_dupCheckFld.Length == 0)
            {
                if (promptUser) MessageBox.Show("This table has no duplicate check field.", "Deduplicate", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return 0;
            }
            // Only rows not marked deleted are considered, and only within navigatorFilter when
            // one is given.
            string filter = _deleteFld + " = 'No'";
            if (navigatorFilter.Length > 0) filter = "(" + navigatorFilter + ") AND " + filter;
            // Rows come in _defSort order, which decides which copy of a value is kept.
            DataTable dt = ReadTableData(false, 0, filter, _defSort, false, false, false);
            if (dt == null) return 0;
            HashSet<string> seen = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            List<string> dups = new List<string>();
            foreach (DataRow row in dt.Rows)
            {
                // Values are trimmed and compared ignoring case, so " Acme" and "ACME" count as
                // duplicates. Empty values are never duplicates.
                string value = row[_dupCheckFld].ToString().Trim();
                if (value.Length == 0) continue;
                // In a child table the parent key is put in front, so the same value under two
                // different parents is kept in both.
                if (_isChildTable) value = row[_parentKeyFld] + "|" + value;
                // HashSet.Add returns false for a value already seen, so every row after the first
                // with that value is listed.
                if (!seen.Add(value)) dups.Add(row[_keyFld].ToString());
            }
            if (dups.Count == 0)
            {
                if (promptUser) MessageBox.Show("No duplicate records were found.", "Deduplicate", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return 0;
            }
            if (promptUser && MessageBox.Show(dups.Count + " duplicate record(s) were found; do you want to mark them deleted?", "Deduplicate", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return 0;
            int deleted = 0;
            // The save's own duplicate check would refuse marking a duplicate deleted.
            bool checkDuplicates = _checkDuplicates;
            // Restored in finally, so the check comes back on even if a delete throws.
            _checkDuplicates = false;
            try
            {
                foreach (string k in dups)
                {
                    string key = k;
                    // Only deletes that report success are counted.
                    if (DeleteRecord(ref key, false, false, false, "", false)) deleted++;
                }
            }
            finally { _checkDuplicates = checkDuplicates; }
            return deleted;
        }

        private void _sheet__RequestLoadData(ref DataTable dtTbl, string navigatorFilter, bool isDeletedView)
        {
            try
            {
                // isDeletedView picks rows marked deleted (Yes) or not (No). A filter such as
                // Region = 'West' becomes (Region = 'West') AND the delete-field test.
                string filter = _deleteFld + " = '" + (isDeletedView ? "Yes" : "No") + "'";
                if (navigatorFilter.Length > 0) filter = "(" + navigatorFilter + ") AND " + filter;
                dtTbl = ReadTableData(false, 0, filter, _defSort, false, false, false);
                // The rows just read are handed on to WorksheetLoadAlternateData before the sheet
                // gets them.
                WorksheetLoadAlternateData(ref dtTbl, navigatorFilter, _tableName);
            }
            catch (Exception ex) { LogSheetError(ex); }
        }

        private void _sheet__ClosePage()
        {
            try
            {
                // The field is cleared before CloseControl, so code reached during the close
                // already sees no sheet.
                ctrlSheet sheet = _sheet;
                _sheet = null;
                if (sheet != null) sheet.CloseControl();
                if (_dlg != null && !_dlg.IsDisposed)
                {
                    _dlg._OKToClose = true;
                    _dlg.Close();
                }
                _dlg = null;
            }
            catch (Exception ex) { LogSheetError(ex); }
        }

        private void _altSheet__ClosePage()
        {
            try
            {
                ctrlSheet sheet = _altSheet;
                baseDlg dlg = AlternateDialog;
                _altSheet = null;
                AlternateDialog = null;
                if (sheet != null) sheet.CloseControl();
                // The window is closed only when it is not already closing itself through
                // IsClosingWindow, so closing from the window does not call Close again.
                if (dlg != null && !dlg.IsDisposed && !(dlg is dlgWorksheet && ((dlgWorksheet)dlg).IsClosingWindow)) dlg.Close();
            }
            catch (Exception ex) { LogSheetError(ex); }
        }

        private void _sheet__RequestOptionClicked(string buttonText, string currentKeyID)
        {
            try
            {
                // Sheet options use code 0 and the sheet's current key, with no field name or
                // value.
                RunToolsOption("", buttonText, "", 0, currentKeyID);
                ReloadSheets();
            }
            catch (Exception ex) { LogSheetError(ex); }
        }

        private void _sheet__RequestNewItemClicked(string newItemOption)
        {
            try
            {
                // The chosen new-item option is stored before AddEditRecord runs, which opens a
                // new record under the current parent with the parent's name.
                _newItemSelection = newItemOption;
                string keyID = "";
                AddEditRecord(ref keyID, true, false, false, _parentRecordKeyID, ParentNameByKey(_parentRecordKeyID), true, true);
                ReloadSheets();
            }
            catch (Exception ex) { LogSheetError(ex); }
        }

        private void _sheet__RequestBatchEdit(ArrayList keyList)
        {
            try
            {
                // An empty selection does nothing; the sheets reload only when BatchEditRecord
                // returns true.
                if (keyList.Count > 0 && BatchEditRecord(keyList, false)) ReloadSheets();
            }
            catch (Exception ex) { LogSheetError(ex); }
        }

        private void _sheet__RequestShowWorksheet(string navigatorFilter)
        {
            OpenAlternateWorksheet(navigatorFilter);
        }

        private void _sheet__RequestShowPageView(string currentKeyID, string navigatorFilter)
        {
            try { OpenFormPage(navigatorFilter, currentKeyID); }
            catch (Exception ex) { LogSheetError(ex); }
        }

        private void _sheet__RequestCopyRecord(string currentKeyID)
        {
            try
            {
                CopyRecord(currentKeyID, true);
                ReloadSheets();
            }
            catch (Exception ex) { LogSheetError(ex); }
        }

        private void _sheet__RequestPrintReports(ArrayList keyList)
        {
            try { if (keyList.Count > 0) PrintReports(keyList); }
            catch (Exception ex) { LogSheetError(ex); }
        }

        /// <summary>
        /// The search runs through TextSearchStart, which shows its result in the sheet that asked
        /// (IsRunningTextSearch); a table with only its own worksheet window searches itself.
        /// </summary>
        private void _sheet__RequestTextSearch()
        {
            try
            {
                if (_sheet != null)
                {
                    TextSearchStart(true);
                    return;
                }
                if (_altSheet == null) return;
                string filterTxt = "";
                // filterTxt is filled in by the search and passed on to the sheet along with the
                // result.
                DataTable dTbl = gTextSearch.RunTextSearchByTable(ref filterTxt, _connString, _tableName, _fldNames, _fldTypes, _fldLengths, _navFlds, true, "");
                if (dTbl != null) _altSheet.LoadDataTable(ref dTbl, true, filterTxt, true);
            }
            catch (Exception ex) { LogSheetError(ex); }
        }

        private void _sheet__RequestDeduplicateTable(string navigatorFilter)
        {
            try { if (DeduplicateRows(navigatorFilter, true) > 0) ReloadSheets(); }
            catch (Exception ex) { LogSheetError(ex); }
        }

        private void _sheet__RequestCustomEdit(string currentKeyID)
        {
            try
            {
                CustomEditRecord(currentKeyID);
                ReloadSheets();
            }
            catch (Exception ex) { LogSheetError(ex); }
        }

        /// <summary>
        /// Edits the row in the editor form, under the parent the row belongs to.
        /// </summary>
        private void _sheet__RequestEdit(string currentKeyID)
        {
            try
            {
                DataRow row = ReadDataRow(currentKeyID, "", "", false);
                if (row == null) return;
                // A non-child table keeps the current parent key with no name. A child row uses
                // its own parent fields, so it is edited under the parent it belongs to.
                string parentKeyID = _parentRecordKeyID, parentName = "";
                if (_isChildTable)
                {
                    parentKeyID = row[_parentKeyFld].ToString();
                    parentName = row[_parentNavFld].ToString();
                }
                // Only the exact text Yes counts as deleted here.
                bool isDeleted = row[_deleteFld].ToString() == "Yes";
                AddEditRecord(ref currentKeyID, false, false, isDeleted, parentKeyID, parentName, true, true);
                ReloadSheets();
            }
            catch (Exception ex) { LogSheetError(ex); }
        }

        private void _sheet__RequestExportData()
        {
            try { ExportData(); }
            catch (Exception ex) { LogSheetError(ex); }
        }

        private void _sheet__RequestImportData()
        {
            try
            {
                ImportData(true);
                ReloadSheets();
            }
            catch (Exception ex) { LogSheetError(ex); }
        }

        private void _sheet__RequestRenumberAutoNumberField(ArrayList keyList)
        {
            // Reloads only when at least one row was saved.
            try { if (RenumberAutoNumbers(keyList) > 0) ReloadSheets(); }
            catch (Exception ex) { LogSheetError(ex); }
        }

        private void _sheet__RequestSwapAutoNumberValues(string keyID1, string keyID2)
        {
            try { if (SwapAutoNumberValues(keyID1, keyID2)) ReloadSheets(); }
            catch (Exception ex) { LogSheetError(ex); }
        }

        private void _sheet__RequestViewReadOnlyForm(string currentKeyID)
        {
            try { ViewRecord(currentKeyID); }
            catch (Exception ex) { LogSheetError(ex); }
        }

        private void _sheet__RequestResaveTable(string navigatorFilter)
        {
            try
            {
                ResaveTable(navigatorFilter, true, false, "");
                ReloadSheets();
            }
            catch (Exception ex) { LogSheetError(ex); }
        }

        private void _sheet__RequestTextFormatting(ArrayList keyList, string fieldName, string formatType)
        {
            try { if (FormatTextField(keyList, fieldName, formatType) > 0) ReloadSheets(); }
            catch (Exception ex) { LogSheetError(ex); }
        }

        private void _sheet__RequestToggleYesNo(ArrayList keyList, string fieldName)
        {
            try { if (ToggleYesNo(keyList, fieldName) > 0) ReloadSheets(); }
            catch (Exception ex) { LogSheetError(ex); }
        }

        private void _sheet__RequestSplitEntryEdit(string currentKeyID)
        {
            // A split entry is edited the same way as a sheet row.
            _sheet__RequestEdit(currentKeyID);
        }

        /// <summary>
        /// The sheet has already asked; each entry is deleted (one already marked deleted is purged).
        /// </summary>
        private void _sheet__RequestSplitEntryDelete(ArrayList keyList)
        {
            try
            {
                foreach (object k in keyList)
                {
                    string key = k.ToString();
                    // Each delete's result is ignored, and the sheets reload whether or not any
                    // delete succeeded.
                    DeleteRecord(ref key, false, false, false, "", false);
                }
                ReloadSheets();
            }
            catch (Exception ex) { LogSheetError(ex); }
        }
    }
}
