/*
 * Relays events from the field form and the editor forms to the table. Most field events go
 * through RunFieldAction, which reads the current record key from the form's key field and passes
 * it to RunToolsOption along with the field name, the button text, the value and an action code. A
 * few handlers do the work themselves: file dialogs fill path fields, user preferences hold
 * per-field defaults, and each field's type-ahead list is filled the first time it is needed.
 * Editor handlers validate a form by reading it into a fresh row. Save-and-add-new saves the row,
 * updates the navigator, then shows a blank record on the same form.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using Microsoft.VisualBasic.CompilerServices;

namespace BaseCode6
{
    /// <summary>
    /// Handlers of the field form (_cFlds and _nFlds) and of the editor forms (_fEdit, _nEdit). Field
    /// changes reach the table's RunToolsOption with its action codes: 100 add item, 200 lookup,
    /// 300 list refill, 400 value entered, 800 colour dialog; option and field buttons pass their text.
    /// </summary>
    internal partial class objTbl
    {
        /// <summary>
        /// Passes an empty key when _cFlds is null, and turns a null value into an empty string, so
        /// RunToolsOption never gets null for either. Any exception is logged and swallowed, so the
        /// control that raised the event never sees it.
        /// </summary>
        private void RunFieldAction(string fieldName, string buttonText, string fieldValue, int ctrlAction)
        {
            try
            {
                string keyID = _cFlds != null ? _cFlds.GetFieldValue(_keyFld) : "";
                RunToolsOption(fieldName, buttonText, fieldValue ?? "", ctrlAction, keyID);
            }
            catch (Exception ex)
            {
                // Sets the Visual Basic Err state for the duration of the log write and clears it
                // afterwards, so it does not linger for later code.
                ProjectData.SetProjectError(ex);
                // WriteToLog takes the exception by ref, so a local copy is passed instead of the
                // catch variable.
                Exception exc = ex;
                gLogs.WriteToLog(ref exc, true, "");
                ProjectData.ClearProjectError();
            }
        }

        /// <summary>
        /// Logs the same way as the catch block in RunFieldAction. The handlers that do their own
        /// work instead of calling RunToolsOption use it.
        /// </summary>
        private static void LogFieldError(Exception ex)
        {
            ProjectData.SetProjectError(ex);
            Exception exc = ex;
            gLogs.WriteToLog(ref exc, true, "");
            ProjectData.ClearProjectError();
        }

        private void _cFlds__TextBoxLostFocus(string fieldName, string fieldValue)
        {
            RunFieldAction(fieldName, "", fieldValue, 400);
        }

        private void _cFlds__ComboBoxValueChanged(string fieldName, string fieldValue)
        {
            // a lookup field fills its linked field (a child's parent name fills the parent key)
            RunFieldAction(fieldName, "", fieldValue, 200);
        }

        private void _cFlds__CheckBoxValueChanged(string fieldName, bool isChecked)
        {
            // A checkbox reaches the table as the text Yes or No. These are the same text values
            // that ToggleYesNo writes for string fields.
            RunFieldAction(fieldName, "", isChecked ? "Yes" : "No", 400);
        }

        private void _cFlds__CheckedListBoxClick(string fieldName, string itemText, bool isChecked)
        {
            // Only the clicked item's text is passed on; isChecked is not passed to the table.
            RunFieldAction(fieldName, "", itemText, 400);
        }

        private void _cFlds__ButtonClickBrowse(string fieldName)
        {
            try
            {
                string path = gDialogs.ShowOpenDialog("Choose a File", "*.*", "");
                // An empty path leaves the field unchanged; any other path replaces the field's
                // whole value.
                if (path.Length > 0) _cFlds.SetFieldValue(path, fieldName, "");
            }
            catch (Exception ex) { LogFieldError(ex); }
        }

        private void _cFlds__ButtonClickCustom(string fieldName, string buttonText, string fieldValue)
        {
            // Custom buttons pass code 0 with their button text, which is how RunToolsOption tells
            // them apart.
            RunFieldAction(fieldName, buttonText, fieldValue, 0);
        }

        private void _cFlds__ButtonClickColor(string fieldName, string fieldValue)
        {
            RunFieldAction(fieldName, "", fieldValue, 800);
        }

        private void _cFlds__ListBoxDoubleClick(string fieldName, string itemText)
        {
            try
            {
                // Only an item naming an existing file or folder is launched; any other item text
                // does nothing.
                if (File.Exists(itemText) || Directory.Exists(itemText)) gFiles.LaunchFile(itemText, 0, false);
            }
            catch (Exception ex) { LogFieldError(ex); }
        }

        private void _cFlds__RequestAddAttachments(string fieldName)
        {
            try
            {
                string path = gDialogs.ShowOpenDialog("Choose a File to Attach", "*.*", "");
                if (path.Length == 0) return;
                string list = _cFlds.GetFieldValue(fieldName);
                // Attachments are kept as one value, one path per line joined by CR LF. For
                // example, a field holding a.txt gains b.txt as a.txt, CR LF, b.txt; an empty
                // field just takes the path.
                _cFlds.SetFieldValue(list.Length > 0 ? list + "\r\n" + path : path, fieldName, "");
            }
            catch (Exception ex) { LogFieldError(ex); }
        }

        private void _cFlds__RequestRTFDataUpdated(string fieldName, string rtfText)
        {
            RunFieldAction(fieldName, "", rtfText, 400);
        }

        private void _cFlds__RequestDefaultValue(string fieldName)
        {
            try
            {
                // the value the user kept for this field, else the table's default for a new record
                string value = gPrefs.UserPrefRead(_tableName, "Default_" + fieldName, false);
                if (value.Length > 0)
                {
                    _cFlds.SetFieldValue(value, fieldName, "");
                    return;
                }
                // This fallback is reached only when no preference is stored. The new record is
                // built just to read the table's default for this one column.
                DataRow dRow = CreateNewRecord(true, false);
                // If the new row is null or has no column of this name, the field is left
                // unchanged.
                if (dRow != null && dRow.Table.Columns.Contains(fieldName)) _cFlds.SetFieldValue(dRow[fieldName], fieldName, "");
            }
            catch (Exception ex) { LogFieldError(ex); }
        }

        private void _cFlds__DefaultValueChanged(string fieldName, string fieldValue)
        {
            // Saved under the same Default_ key that RequestDefaultValue reads. The key is scoped
            // to the table, so tables with a field of the same name keep separate defaults.
            try { gPrefs.UserPrefSave(_tableName, "Default_" + fieldName, fieldValue, false); }
            catch (Exception ex) { LogFieldError(ex); }
        }

        private void _cFlds__RequestLinkListButtonClick(string fieldName)
        {
            // The Links button sends the field's current value, read from the form, with code 0
            // like other buttons.
            RunFieldAction(fieldName, "Links", _cFlds.GetFieldValue(fieldName), 0);
        }

        private void _cFlds__RequestRefreshAddEditItem(string fieldName, string fieldValue)
        {
            // The item is added first (100), and the list is refilled (300) only afterwards, so
            // the refill runs after the add has been handled.
            RunFieldAction(fieldName, "", fieldValue, 100);
            RunFieldAction(fieldName, "", "", 300);
        }

        private void _cFlds__RequestRefreshList(string fieldName)
        {
            RunFieldAction(fieldName, "", "", 300);
        }

        private void _cFlds__RequestSendEmail(string emailAddress)
        {
            try { gMSOutlook.SendEmailMessage(emailAddress, "", "", new ArrayList(), "", "", true, "HTML"); }
            catch (Exception ex) { LogFieldError(ex); }
        }

        private void _cFlds__ScannerTXTFileInfoChanged(string fieldName, string fieldValue)
        {
            RunFieldAction(fieldName, "", fieldValue, 400);
        }

        private void _cFlds__RequestOpenWebsite(string webAddress)
        {
            try { gUtils.OpenWebSite(webAddress); }
            catch (Exception ex) { LogFieldError(ex); }
        }

        /// <summary>A photo loaded or cleared; the table's ImageChanged passes a cleared photo on to ImageMarkerUpdated.</summary>
        private void _cFlds__ImageChanged(bool imageCleared, string fieldName)
        {
            try { ImageChanged(imageCleared, fieldName); }
            catch (Exception ex) { LogFieldError(ex); }
        }

        /// <summary>
        /// markerNumber is passed by ref so that a number set by ImageMarkerUpdated reaches the
        /// control that raised the event.
        /// </summary>
        private void _cFlds__ImageMarkerUpdated(ref string markerNumber, bool newMarker, bool markerDeleted, string fieldName)
        {
            try { ImageMarkerUpdated(ref markerNumber, newMarker, markerDeleted, fieldName); }
            catch (Exception ex) { LogFieldError(ex); }
        }

        /// <summary>Finds the first value of the field's type-ahead list that starts with the typed text.</summary>
        private void _cFlds__TextBoxLookupTypeaheadValue(string fieldName, string typedText, ref string foundValue)
        {
            try
            {
                // With no type-ahead data or nothing typed, foundValue stays whatever the caller
                // passed in.
                if (!_hasTypeAheads || _TAData == null || typedText.Length == 0) return;
                for (int i = 0; i <= _TAData.GetUpperBound(0); i++)
                {
                    // Field names match ignoring case. If a field appears in more than one _TAData
                    // entry, each entry is searched until a match is found.
                    if (!string.Equals(_TAData[i].fieldName, fieldName, StringComparison.OrdinalIgnoreCase)) continue;
                    // A list is read from the table on first lookup and kept in _TAData. A list
                    // that is still empty after reading is read again on the next lookup.
                    if (_TAData[i].listItems == null) _TAData[i].listItems = new ArrayList();
                    if (_TAData[i].listItems.Count == 0)
                    {
                        ArrayList values = gBase.ReadFieldList(_tableName, fieldName, mData.FILTER_ACTIVE, "", false, false);
                        if (values != null) _TAData[i].listItems.AddRange(values);
                    }
                    foreach (object item in _TAData[i].listItems)
                    {
                        string s = Convert.ToString(item);
                        // Matching ignores case and returns the first item in list order. For
                        // example, typing sm finds Smith before Smythe when Smith comes first.
                        if (s.StartsWith(typedText, StringComparison.OrdinalIgnoreCase))
                        {
                            foundValue = s;
                            return;
                        }
                    }
                }
            }
            catch (Exception ex) { LogFieldError(ex); }
        }

        /// <summary>Reads the form into a new row and validates it as the table does before a save.</summary>
        private bool ValidateFieldForm(ref ctrlFlds cFlds, bool isNewRecord)
        {
            // The new row gives the table's columns to read the form into. A null form, a null row
            // or a failed read counts as invalid without running ValidateDataRow.
            DataRow dRow = CreateNewRecord(false, false);
            if (cFlds == null || dRow == null) return false;
            if (!ReadRowFromForm(ref cFlds, ref dRow)) return false;
            return ValidateDataRow(ref dRow, isNewRecord, true);
        }

        private void _fEdit__RequestValidateBeforeSave(ref bool isValid, bool isNewRecord)
        {
            try
            {
                // ValidateFieldForm takes the form by ref, so a local copy is passed and any
                // replaced reference is written back to _cFlds.
                ctrlFlds cFlds = _cFlds;
                isValid = ValidateFieldForm(ref cFlds, isNewRecord);
                _cFlds = cFlds;
            }
            catch (Exception ex)
            {
                // An exception makes the record not valid rather than leaving isValid as the
                // caller set it.
                isValid = false;
                LogFieldError(ex);
            }
        }

        private void _nEdit__RequestValidateBeforeSave(ref bool isValid, bool isNewRecord)
        {
            try
            {
                // Same as the field-form handler, but for the editor's _nFlds form.
                ctrlFlds nFlds = _nFlds;
                isValid = ValidateFieldForm(ref nFlds, isNewRecord);
                _nFlds = nFlds;
            }
            catch (Exception ex)
            {
                isValid = false;
                LogFieldError(ex);
            }
        }

        /// <summary>Saves the record on the editor form, then shows a new record (same parent) on it.</summary>
        private void _fEdit__RequestSaveAddNew(bool isNewRecord, ref bool recordSaved)
        {
            try
            {
                ctrlFlds cFlds = _cFlds;
                DataRow dRow = CreateNewRecord(false, false);
                // If the form cannot be read, the method returns with nothing saved and
                // recordSaved untouched.
                if (cFlds == null || dRow == null || !ReadRowFromForm(ref cFlds, ref dRow)) return;
                // 0 is an unchanged record; below 0 the save was refused (validation, duplicate, error)
                if (SaveDataRow(ref dRow, isNewRecord, true, true) < 0) return;
                // The saved row's key and navigator values become the last record.
                _lastRecordKey = dRow[_keyFld].ToString();
                _lastRecordID = dRow[_navigatorFld].ToString();
                // The navigator is updated only when both the navigator and the form page exist.
                if (_cNav != null && _fPage != null) _cNav.UpdateNavigatorWithChange(ref dRow, isNewRecord, false);

                DataRow newRow = CreateNewRecord(true, false);
                if (newRow == null) return;
                // A new row whose key is empty gets a unique ID before it is shown.
                if (newRow[_keyFld].ToString().Length == 0) newRow[_keyFld] = mData.CreateUniqueID();
                if (_isChildTable)
                {
                    // A new child record takes the saved record's parent key and parent name, so
                    // repeated save-and-new entries stay under one parent.
                    newRow[_parentKeyFld] = dRow[_parentKeyFld];
                    newRow[_parentNavFld] = dRow[_parentNavFld];
                }
                UpdateNewDataRow(ref newRow);
                // Cleared before the new row is shown, so no earlier row is held as the original
                // for it.
                _origRow = null;
                ShowRowOnForm(ref cFlds, ref newRow);
                _cFlds = cFlds;
                if (_fEdit != null)
                {
                    fEdit thisDlg = _fEdit;
                    ShowEditorInfo(ref thisDlg, ref newRow, "new");
                }
                // Set only once the new row is on the form. An exception after the save leaves
                // recordSaved unchanged, even though the record was saved.
                recordSaved = true;
            }
            catch (Exception ex) { LogFieldError(ex); }
        }

        private void _fEdit__RequestPrintReports(string recordKeyID)
        {
            try
            {
                // An empty key falls back to the key shown on the form; if both are empty, nothing
                // is printed.
                if (recordKeyID.Length == 0 && _cFlds != null) recordKeyID = _cFlds.GetFieldValue(_keyFld);
                if (recordKeyID.Length > 0) PrintReports(new ArrayList { recordKeyID });
            }
            catch (Exception ex) { LogFieldError(ex); }
        }

        /// <summary>Shows field names in place of labels on the field form, or the labels again.</summary>
        private void _fEdit__RequestToggleFieldNames()
        {
            try
            {
                if (_cFlds == null) return;
                // The new state is the opposite of what the form shows now. It is copied to the
                // page's _isShowingFieldNames so the two stay in step.
                bool show = !_cFlds.IsShowingFieldNames;
                _cFlds.ShowFieldNames(show);
                if (_fPage != null) _fPage._isShowingFieldNames = show;
            }
            catch (Exception ex) { LogFieldError(ex); }
        }
    }
}
