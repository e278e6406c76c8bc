using System;
using System.Collections.Generic;
using System.Collections;
using System.Data;
using Microsoft.VisualBasic.CompilerServices;
using Microsoft.VisualBasic;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

namespace BaseCode6
{
    internal partial class objTbl
    {
        // object that represents a loaded table, controlling the UI and Access to the picklist, edit and view screens.  Data is managed via DAL objects.
        // functions for building each fields picklist, setting UI pagemodes, populating screens with selection data, etc.

        /// <summary>
        /// Set Form Page Mode, Navigator Page Mode, and Data Form Page Mode |
        /// Adjusts UI page mode depending on current page mode and editor status
        /// </summary>
        internal void SetPageMode(bool isAddMode, bool isEditMode)
        {
            // what is current page mode, disable editing if not allowed
            bool editing = (isAddMode | isEditMode) & _isEditor;

            string mode = "none";
            bool hasData = false;
            try
            {
                if (_cNav != null)
                {
                    //   check record count now in the Navigator ListView.items.count
                    hasData = _cNav.HasData;
                    // The navigator list is locked while editing, so the selection cannot change
                    // under an unsaved record.
                    _cNav.SetPageMode(!editing);
                }

                if (_fPage != null)
                {
                    _fPage.SetPageMode(editing, hasData);
                }

                if (_cFlds != null)
                {
                    // Add takes priority when both flags are set. Neither flag set gives "none".
                    mode = isAddMode ? "add" : (isEditMode == false ? "none" : "edit");
                    ctrlFlds _off = _cFlds;
                    // The callee may replace the field control, so the instance passed back by
                    // reference is stored again in _cFlds.
                    gBase.SetPageMode(ref _off, mode, _isEditor, _fldNames, _fldTypes, _fldFormats, _fldControls, _fldVisible, _fldRequired, _fldButtons, _tableName, _connString);
                    _cFlds = _off;
                }
            }
            catch (Exception errEx)
            {
                ProjectData.SetProjectError(errEx);
                Exception ex = errEx;
                gLogs.WriteToLog(ref ex, true, "");
                ProjectData.ClearProjectError();
            }
        }




        /// <summary>
        /// Moves Selected Value to Top of Data List View for Data Entry Form
        /// Sets Page Mode for all controls (readonly, editable, etc), shows row data
        /// </summary>
        /// <param name="selectedKey"></param>
        /// <param name="navigatorValue"></param>
        /// <remarks></remarks>
        internal void ShowRowOnPage(string selectedKey, string navigatorValue)
        {
            DataRow drv = null;
            try
            {
                // When both the key and the navigator value are empty, no row is read. drv stays
                // null and ShowRowOnForm is called with null, which clears the form.
                if (selectedKey.Length > 0 | navigatorValue.Length > 0)
                {
                    drv = ReadDataRow(selectedKey, navigatorValue, "", true);
                }

                // update form with row values
                ctrlFlds _off = _cFlds;
                ShowRowOnForm(ref _off, ref drv);
                _cFlds = _off;
                _off = _cFlds;
                BeforeFormShow(ref _off);
                _cFlds = _off;
                // Cleared first, so a failed or empty read leaves no stale record key on the page.
                _fPage.CurrentRecordKey = "";
                _fPage._isShowingFieldNames = false;

                // update the Editor info
                if (drv != null)
                {
                    // A detached copy of the loaded values is kept. SaveFormChanges compares its
                    // delete flag with the saved row to decide whether child records must follow.
                    _origRow = drv.Table.NewRow();
                    _origRow.ItemArray = drv.ItemArray;
                    _lastRecordKey = drv[_keyFld].ToString();
                    _lastRecordID = drv[_navigatorFld].ToString();
                    _fPage.CurrentRecordKey = _lastRecordKey;

                    string editType = "edit";
                    // A row with an empty navigator value has not been saved yet, so it is
                    // labelled as new.
                    if (_lastRecordID.Length == 0) { editType = "new"; }

                    // show edit type on form
                    string fDetail = FormatEditorInfo(ref drv, editType);
                    _fPage.ShowEditInfo(fDetail);
                }
            }
            catch (Exception errEx)
            {
                ProjectData.SetProjectError(errEx);
                Exception ex = errEx;
                gLogs.WriteToLog(ref ex, true, "");
                ProjectData.ClearProjectError();
            }
        }




        /// <summary>
        /// Show Editor Information on Form
        /// Shows who and when the record was last updated
        /// </summary>
        internal void ShowEditorInfo(ref fEdit thisDlg, ref DataRow dRow, string editType)
        {
            string txtNum = "";
            try
            {
                txtNum = FormatEditorInfo(ref dRow, editType);
                thisDlg.ShowEditInfo(txtNum);
            }
            catch (Exception errEx)
            {
                ProjectData.SetProjectError(errEx);
                Exception ex = errEx;
                gLogs.WriteToLog(ref ex, false, "");
                ProjectData.ClearProjectError();
            }
        }




        /// <summary>
        /// Format Record Editor Info Label
        /// </summary>
        private string FormatEditorInfo(ref DataRow dRow, string editType)
        {
            string txtNum = "";
            string user = "";
            string txtMsg = "";
            try
            {
                if (dRow != null)
                {

                    user = dRow[mData.FLD_EDITOR].ToString();

                    // convert the UserName in dRow to a DisplayName
                    if (user.Length > 0)
                    {
                        // A stored user name is turned into a display name. If the lookup returns
                        // nothing, or no editor is stored, the current user's name is shown
                        // instead.
                        user = gBase.UserValueByKeyOrName(user, "", false, true, false, false, false, false, false);
                    }
                    if (user.Length == 0)
                    {
                        user = gBase.UserName();
                    }

                    // This comparison is case-sensitive, so only the exact text "new" or "batch"
                    // selects those labels. Anything else is treated as a normal edit and shows
                    // the date.
                    if (string.Compare(editType, "new", false) == 0)  // 0 equals
                    {
                        txtMsg = "New Record: " + user;
                    }
                    else if (string.Compare(editType, "batch", false) == 0)
                    {
                        txtMsg = "Batch Edit: " + user;
                    }
                    else
                    {
                        // The edit date is stored as an OLE Automation date number. A value of
                        // zero or less falls back to the current time instead of showing 1899. For
                        // example, 45000.5 is midday of that day, converted to local time.
                        double dtNum = Conversions.ToDouble(dRow[mData.FLD_EDITDATE]);
                        DateTime dt = DateTime.Now;
                        if (dtNum > 0)
                        {
                            dt = DateTime.FromOADate(dtNum).ToLocalTime();
                        }
                        txtMsg = "Updated by " + user + ": " + dt.ToShortDateString() + " " + dt.ToShortTimeString();
                    }
                    txtNum = txtMsg;
                }
            }
            catch (Exception errEx)
            {
                ProjectData.SetProjectError(errEx);
                Exception ex = errEx;
                gLogs.WriteToLog(ref ex, false, "");
                ProjectData.ClearProjectError();
            }
            // Returns an empty string when the row is null or formatting fails, so the caller
            // shows a blank editor label.
            return txtNum;
        }



        /// <summary>
        /// Type By Field Name
        /// </summary>
        internal string TypeByFieldName(string fieldName)
        {
            // _fldNames and _fldTypes are parallel pipe-separated lists and must have the same
            // number of entries.
            string myType = "";
            string[] fNames = _fldNames.Split('|');
            string[] fTypes = _fldTypes.Split('|');
            try
            {
                if (fieldName.Length > 0)
                {
                    int count = fNames.GetUpperBound(0);
                    int j = 0;
                    while (j <= count)
                    {
                        // 0 equals, 1 Not Equal
                        if (string.Compare(fNames[j].ToLower(), fieldName.ToLower(), false) == 0)
                        {
                            myType = fTypes[j];
                            break;
                        }
                        j += 1;
                    }
                }
            }
            catch (Exception errEx)
            {
                ProjectData.SetProjectError(errEx);
                Exception ex = errEx;
                myType = "";
                gLogs.WriteToLog(ref ex, false, "");
                ProjectData.ClearProjectError();
            }
            return myType;
        }


        /// <summary>
        /// AddEditRecordFromSubForm -- Build Add/Edit Form, Show and Populate Controls , control UI Page Mode
        /// Returns true if data is saved
        /// </summary>
        internal bool ShowPartialForm(ref ctrlFlds parentCFlds, string fldsToShow, string column2Field, string optionButtons, int columnWidth1, int columnWidth2)
        {
            bool saveRecord = false;
            // The table's field layout is saved here because the sub-form overwrites it. The
            // finally block restores it whether the dialog succeeds or fails.
            string _lastFields = _fldNames;
            string _lastFieldsVisible = _fldVisible;
            string _lastColumn2Field = _column2Field;
            string _lastOptionButtons = _optionBtns;
            int _lastColumnWidth = _defaultColumnWidth;
            int _lastColumnWidth2 = _defaultColumnWidth2;

            DataRow dRow = null;
            string editMode = "none";
            bool isEditing = false;

            string recordMatch = "";

            try
            {

                // UPDATE THE FIELD CONTROL INSTANCE IN THIS TABLE OBJECT TO SHOW FIELDS DIFFERENTLY	- THIS CONTROL IS ONLY VIEWABLE ON THIS FORM OR THE PARENT FORM
                UpdateVisibleFields(fldsToShow, true);
                _column2Field = column2Field;
                _optionBtns = optionButtons;
                _defaultColumnWidth = columnWidth1;
                _defaultColumnWidth2 = columnWidth2;


                // DECLARE AND CREATE THE FORM INSTANCE TO SHOW A RECORD FORM ON
                // THEN BUILD THE FORM WHERE FIELDS CAN BE SHOWN
                _nEdit = new fEdit();
                _nFlds = new ctrlFlds();
                fEdit _on = _nEdit;
                ctrlFlds _off = _nFlds;
                bool _bool1 = BuildFormTemp(ref _on, ref _off);
                _nFlds = _off;
                _nEdit = _on;

                // The sub-form opens only when the temporary form was built and a row could be
                // read from the parent's controls.
                if (_bool1 && ReadRowFromForm(ref parentCFlds, ref dRow))
                {
                    recordMatch = dRow[_keyFld].ToString();

                    // TRANSFORM ROW DATA INTO FORM VALUES
                    _off = _nFlds;
                    ShowRowOnForm(ref _off, ref dRow);
                    _nFlds = _off;
                    _off = _nFlds;
                    FillLists(ref _off);
                    _nFlds = _off;

                    // Check-list controls are filled by a separate step that ShowRowOnForm does
                    // not cover.
                    if (_fldControls.Contains("|chklst"))
                    {
                        _off = _nFlds;
                        gBase.ShowDataRowOnFldCtrl(ref _off, ref dRow, _fldNames, _fldTypes, _fldFormats, _fldControls, _tableName, _connString, "");
                        _nFlds = _off;
                    }


                    // EDITING INFO --
                    string editType = "edit";
                    if (dRow[_navigatorFld].ToString().Length == 0)
                    {
                        // new
                        editType = "new";
                    }

                    _on = _nEdit;
                    ShowEditorInfo(ref _on, ref dRow, editType);
                    _nEdit = _on;

                    // TAKE THE PAGE MODE FROM THE PARENT FORM
                    if (parentCFlds != null)
                    {
                        // With no parent control the mode stays "none", so the sub-form opens
                        // read-only.
                        editMode = parentCFlds.PageModeCurrent;
                    }
                    isEditing = string.Compare(editMode, "none", false) != 0; // 0 equals, 1 Not Equal
                    string dlgKey = "SubForm-" + _tableName;

                    // SET PAGE MODE - BUTTONS VISIBILITY ON CHILD DIALOG
                    _off = _nFlds;
                    gBase.SetPageMode(ref _off, editMode, _isEditor, _fldNames, _fldTypes, _fldFormats, _fldControls, _fldVisible, _fldRequired, _fldButtons, _tableName, _connString);
                    _nFlds = _off;


                    // SHOW THE POPUP FORM, AND RE-LOAD ROW ON PARENT _CFLDS
                    if (_nEdit.AddEditRecord(recordMatch, _formTitle, _tableName, false, false, dlgKey, isEditing, false))
                    {

                        // Only in edit mode are the sub-form's values read back and pushed onto
                        // the parent form. In view mode a true dialog result changes no data but
                        // still returns true.
                        if (isEditing)
                        {
                            _off = _nFlds;
                            bool _bool2 = ReadRowFromForm(ref _off, ref dRow);
                            _nFlds = _off;
                            if (_bool2 == true)
                            {
                                ShowRowOnForm(ref parentCFlds, ref dRow);
                            }
                        }

                        saveRecord = true;
                    }
                }
            }
            catch (Exception errEx)
            {
                ProjectData.SetProjectError(errEx);
                Exception ex = errEx;
                gLogs.WriteToLog(ref ex, true, "");
                saveRecord = false;
                ProjectData.ClearProjectError();
            }
            finally
            {
                // RE-STABLISH THE ORIGINAL FIELDS TO SHOW
                // CLOSE/UNLOAD FORM
                _fldNames = _lastFields;
                _fldVisible = _lastFieldsVisible;
                _column2Field = _lastColumn2Field;
                _optionBtns = _lastOptionButtons;
                _defaultColumnWidth = _lastColumnWidth;
                _defaultColumnWidth2 = _lastColumnWidth2;
                // The temporary field control is closed and detached before the references are
                // dropped, so the next sub-form starts with a fresh control.
                if (_nEdit != null)
                {
                    if (_nFlds != null)
                    {
                        _nFlds.CloseControl();
                        _nEdit.Controls.Remove(_nFlds);
                        _nFlds = null;
                    }
                    _nEdit = null;
                }
            }
            return saveRecord;
        }


        /// <summary>
        /// Batch Edit Records for Many Records
        /// </summary>
        internal bool BatchEditRecord(ArrayList keyList, bool batchCopy)
        {
            // THIS METHOD ASSISTS THE USER TO CHANGE ONE ITEM IN MANY RECORDS AT ONCE

            // REQUIRAMENTS:
            // * A KEYFIELD RECORD FOR EVERY RECORD TO BE UPDATED MUST BE INSIDE OF THE KEYLIST PARAMETER

            bool batchYes = false;
            DataRow dRow = null;
            bool isMainTable = _fPage != null;
            string[] fNames = _fldNames.Split('|');
            string[] fTypes = _fldTypes.Split('|');
            string[] fLabels = _fldLabels.Split('|');
            string[] fCtrls = _fldControls.Split('|');
            string[] fGroups = _fldGroups.Split('|');
            string[] fVisible = _fldVisible.Split('|');
            string[] fWidths = _fldWidths.Split('|');

            string sysFields = "|" + mData.SystemFields + "|";
            // IsActive and IsDeleted are taken out of the system field list so a batch edit can
            // copy them onto every record. The Replace only matches when the two names sit next to
            // each other in this order inside mData.SystemFields.
            sysFields = sysFields.Replace("IsActive|IsDeleted|", "");

            bool fieldsChanged = false;
            int i = 0;
            int k = 0;
            try
            {

                _reloadGrid = true;   // RETURN TO FIRE OFF A CALL CHECK TO RELOAD THE MAIN SHEET
                _isBatchEditing = true;

                // CREATE A NEW EMPTY RECORD SET
                dRow = CreateNewRecord(false, true);
                if (dRow != null)
                {
                    ChangeUIFormat(ref dRow, true);

                    // BUILD A NEW FORM SINCE THE TEXT OF THE FIELDS, CONTROL TYPES AND VISIBILITY ARE AFFECTED
                    _fEdit = new fEdit();
                    _cFlds = new ctrlFlds();
                    _optionBtns = "";

                    int count = fNames.GetUpperBound(0);
                    for (i = 0; i <= count; i++)
                    {
                        // turn off images
                        if (string.Compare(fTypes[i], mData.FLDTYPE_IMAGE, false) == 0) { fVisible[i] = ""; } // 0 equals, 1 Not Equal
                        string errorControlType = fCtrls[i];
                        if (errorControlType == "image" || errorControlType == "image-m" || errorControlType == "lst-link" || errorControlType == "lst-link-lg" || errorControlType == "ctrlImage")
                        {
                            fVisible[i] = "";
                        }


                        // CHANGE CERTAIN FIELDS TO PROPER STATUS
                        string field = fNames[i];
                        if (string.Compare(field, "IsActive", false) == 0)
                        {
                            // 0 equals, 1 Not Equal
                            fLabels[i] = "Active / Marked to Delete";
                            fCtrls[i] = "cbo-yn";
                        }
                        else if (string.Compare(field, "IsDeleted", false) == 0)
                        {
                            // 0 equals, 1 Not Equal
                            fLabels[i] = "";
                            fCtrls[i] = "cbo-yn";
                        }


                        // MODIFY FIELD VISIBILITY - THIS IS TOTALLY MANUAL
                        // "liquid" form name display - no blanks above checkboxes
                        if (i > 5 && string.Compare(fCtrls[i], "chktxt", false) == 0) // 0 equals, 1 Not Equal
                        {
                            fCtrls[i] = "cbo-yn";
                            int index = 0;
                            // A group mark on the field right before always wins. Two or three
                            // fields back only counts when that group value starts with "2" or "3"
                            // respectively.
                            if (fGroups[i - 1].Length > 0) { index = 1; }
                            else if (fGroups[i - 2].Length > 0 && fGroups[i - 2].StartsWith("2")) { index = 2; }
                            else if (fGroups[i - 3].Length > 0 && fGroups[i - 3].StartsWith("3")) { index = 3; }
                            if (index > 0)
                            {
                                fLabels[i - index] += " / " + fLabels[i];
                                fLabels[i] = "";
                            }
                            // A field that keeps its own label is narrowed to the smallest of its
                            // own width and both neighbours' widths (the last field has only the
                            // one before). For example, widths 120, 80 and 100 give 80.
                            if (fLabels[i].Length > 0)
                            {
                                double _w = Conversions.ToDouble(fWidths[i]), _w2 = Conversions.ToDouble(fWidths[i - 1]), _w3 = i < count ? Conversions.ToDouble(fWidths[i + 1]) : _w;
                                if (_w2 < _w) { _w = _w2; }
                                if (_w3 < _w) { _w = _w3; }
                                fWidths[i] = Conversions.ToString(_w);
                            }
                        }
                    }
                    // The modified layout is written back to the table's field strings so that
                    // BuildForm uses it. InitializeDesign in the finally block restores the normal
                    // layout.
                    _fldWidths = string.Join("|", fWidths);
                    _fldLabels = string.Join("|", fLabels);
                    _fldControls = string.Join("|", fCtrls);
                    _fldVisible = string.Join("|", fVisible);

                    // DO NOT SKIP FIELDS WITH '' WIDTH INSIDE, REQUIRED BOOLEAN CHECKBOXES
                    // BUILD THE SECONDARY FORM AND UPDATE DISPLAY CONTROL

                    Panel _obj2 = _fEdit.pnlFlds;
                    ctrlFlds _off2 = _cFlds;
                    bool _bool1 = BuildForm(ref _obj2, ref _off2, false);
                    _cFlds = _off2;
                    _fEdit.pnlFlds = _obj2;
                    if (_bool1 == true)
                    {
                        _off2 = _cFlds;
                        ShowRowOnForm(ref _off2, ref dRow);
                        _cFlds = _off2;

                        _off2 = _cFlds;
                        FillLists(ref _off2);
                        _cFlds = _off2;
                        if (_fldControls.Contains("|chklst") || _fldControls.Contains("refresh"))
                        {
                            _off2 = _cFlds;
                            gBase.ShowDataRowOnFldCtrl(ref _off2, ref dRow, _fldNames, _fldTypes, _fldFormats, _fldControls, _tableName, _connString, "");
                            _cFlds = _off2;
                        }

                        fEdit _obj = _fEdit;
                        ShowEditorInfo(ref _obj, ref dRow, "batch");
                        _fEdit = _obj;

                        // can only edit, no save new
                        _fEdit.btnSaveNew.Visible = false;

                        // set page mode on the edit screen to edit
                        _cFlds.PageModeCurrent = "edit";

                        // ADD/EDIT A NEW RECORD ON THE SECOND FORM
                        if (_fEdit.AddEditRecord(keyList[0].ToString(), _formTitle, _tableName, true, true, _altSectionKey, true, true))
                        {

                            // AFTER THE DATA ENTRY FORM IS CLOSED WITH THE TRANSFORMED ORIGINAL DATA ROW (OR NEW DATA ROW), RE-SAVE EACH FIELD FOR EACH RECORD
                            // COPY BETWEEN EACH RECORD FIELD BY FIELD
                            // COPY BETWEEN ARRAY LIST WHAT EXISTS IN THE KEYLIST ARRAY LIST

                            // THIS IS _CFLDS FROM THE BATCH EDIT AND SHOW BATCH EDIT
                            _off2 = _cFlds;
                            bool _bool2 = ReadRowFromForm(ref _off2, ref dRow);
                            _cFlds = _off2;
                            if (_bool2)
                            {
                                // LOOP THROUGH EACH KEYED ID AND APPEND THE DATA ROW FROM THE FORM
                                var loopTo = checked(keyList.Count - 1);
                                for (k = 0; k <= loopTo; k++)
                                {
                                    string keyText = keyList[k].ToString();
                                    if (keyText.Length > 0)
                                    {

                                        // FIND THE CORRECT RECORD TO SAVE UPDATES TO
                                        DataRow dRow2 = ReadDataRow(keyText, "", "", false);
                                        if (dRow2 != null)
                                        {
                                            // ALLOW CURRENT ROW TO BE EDITABLE EVEN WITH DATA
                                            dRow2.BeginEdit();
                                            int _fupper = fNames.GetUpperBound(0);
                                            for (i = 0; i <= _fupper; i++)
                                            {
                                                // DO NOT PROCESS SYSTEM FIELDS
                                                if (!sysFields.Contains("|" + fNames[i] + "|"))
                                                {
                                                    string errorFieldType = fTypes[i];
                                                    if (string.Compare(errorFieldType, mData.FLDTYPE_INT, false) == 0 ||
                                                        string.Compare(errorFieldType, mData.FLDTYPE_BIGINT, false) == 0 ||
                                                        string.Compare(errorFieldType, mData.FLDTYPE_DECIMAL, false) == 0 ||
                                                        string.Compare(errorFieldType, mData.FLDTYPE_NUMERIC, false) == 0)
                                                    {
                                                        // 0 equals, 1 Not Equal
                                                        if ((dRow[fNames[i]] != null && dRow[fNames[i]] != System.DBNull.Value) && Versioned.IsNumeric(RuntimeHelpers.GetObjectValue(dRow[fNames[i]])) && Conversions.ToDouble(dRow[fNames[i]]) != 0d)
                                                        {
                                                            dRow2[fNames[i]] = RuntimeHelpers.GetObjectValue(dRow[fNames[i]]);
                                                        }
                                                    }
                                                    else if (string.Compare(errorFieldType, mData.FLDTYPE_DATE, false) == 0)
                                                    {
                                                        // 0 equals, 1 Not Equal
                                                        if ((dRow[fNames[i]] != null && dRow[fNames[i]] != System.DBNull.Value) && Information.IsDate(RuntimeHelpers.GetObjectValue(dRow[fNames[i]])))
                                                        {
                                                            dRow2[fNames[i]] = RuntimeHelpers.GetObjectValue(dRow[fNames[i]]);
                                                        }
                                                    }
                                                    else if (string.Compare(errorFieldType, mData.FLDTYPE_IMAGE, false) == 0)
                                                    {
                                                        // 0 equals, 1 Not Equal
                                                        if (dRow[fNames[i]] != System.DBNull.Value)
                                                        {
                                                            if (Information.IsArray(RuntimeHelpers.GetObjectValue(dRow[fNames[i]])))
                                                            {
                                                                dRow2[fNames[i]] = RuntimeHelpers.GetObjectValue(dRow[fNames[i]]);
                                                            }
                                                        }
                                                    }
                                                    else if (dRow[fNames[i]].ToString().Length > 0)
                                                    {
                                                        // Rich text that holds only formatting still has a
                                                        // non-empty Rtf string. Loading it into a
                                                        // RichTextBox and checking the plain Text keeps an
                                                        // empty-looking field from overwriting the target.
                                                        if (fCtrls[i].Contains("rtf-"))
                                                        {
                                                            using (RichTextBox rtb = new RichTextBox() { Rtf = dRow[fNames[i]].ToString() })
                                                            if (rtb.Text.Length > 0)
                                                            {
                                                                dRow2[fNames[i]] = RuntimeHelpers.GetObjectValue(dRow[fNames[i]]);
                                                            }
                                                        }
                                                        else
                                                        {
                                                            dRow2[fNames[i]] = RuntimeHelpers.GetObjectValue(dRow[fNames[i]]);
                                                        }

                                                    }
                                                }
                                            }

                                            dRow2.EndEdit();
                                            // Reset for each record so a plain batch edit saves as
                                            // an update. Only batchCopy switches the save to an
                                            // insert.
                                            batchYes = false;

                                            // prep for copying to new records
                                            if (batchCopy)
                                            {
                                                // For a copy, the loaded record gets a fresh key ID
                                                // and is saved as a new row. The source record stays
                                                // untouched and each key in keyList yields one new
                                                // record.
                                                batchYes = true;
                                                dRow2[mData.FLD_KEYID] = mData.CreateUniqueID();
                                            }

                                            // SAVE THE UPDATES WITHOUT BINDING EDITORS AND MODDATES TO THEIR NEW VALUES
                                            if (SaveDataRow(ref dRow2, batchYes, false, true) > 0)
                                            {
                                                fieldsChanged = true;
                                            }
                                            dRow2 = null;
                                        }
                                    }
                                }

                                // AFTER ALL DATA FIELDS ARE UPDATED, RESET 'IS_INBATCH' TO FALSE
                                if (keyList.Count > 0)
                                {
                                    BatchEditingComplete(ref keyList);
                                }
                            }
                        }
                    }
                    // Cleared here as well as in finally, so the parent-child save below runs with
                    // batch mode off.
                    _isBatchEditing = false;

                    // SAVE THIS PARENT CHILD RELATIONSHIP IF THIS IS A CHILD
                    if (_isChildTable)
                    {
                        gBase.ParentChildRecordSaved(_tableName, _parentTable, _parentRecordKeyID);
                    }
                }
            }
            catch (Exception errEx)
            {
                ProjectData.SetProjectError(errEx);
                Exception ex = errEx;
                gLogs.WriteToLog(ref ex, true, "");
                fieldsChanged = false;
                ProjectData.ClearProjectError();
            }
            finally
            {

                // FORCE NORMAL RETURN OF THE FORM (RESTORES MAIN BASECODE FIELDS)
                _isBatchEditing = false;
                // Runs even after an error, so the main form's field definitions never stay in the
                // batch layout.
                InitializeDesign();

                // CLEAN BATCH EDIT FORM FROM MEMORY
                if (!isMainTable && _fEdit != null)
                {
                    if (_cFlds != null)
                    {
                        _cFlds.CloseControl();
                        _fEdit.pnlFlds.Controls.Remove(_cFlds);
                        _cFlds = null;
                    }
                    _fEdit.Close();
                    _fEdit = null;
                }
                fNames = null;
                fTypes = null;
                fGroups = null;
                fLabels = null;
                fCtrls = null;
                fVisible = null;
                fWidths = null;
            }
            return fieldsChanged;
        }



        /// <summary>
        /// Save Changes to Form
        /// </summary>
        internal void SaveFormChanges(bool isNewRecord, bool showValidationPrompt = false, bool addNewRecordAfterSave = false)
        {
            // Starts from a blank record, so every value saved comes from the form controls.
            DataRow dRow = CreateNewRecord(false, false);
            bool markEditor = false;
            string prntNav = "";
            string prntKey = "";
            try
            {

                ctrlFlds _off = _cFlds;
                bool _bool = ReadRowFromForm(ref _off, ref dRow);
                _cFlds = _off;
                // Stops silently when the form could not be read into the row, for example when
                // validation fails. Nothing is saved and the page mode is unchanged.
                if (_bool == false) { return; }

                int cntR = SaveDataRow(ref dRow, isNewRecord, showValidationPrompt, true);

                if (_isChildTable)
                {
                    // The parent key and navigator value are kept so a follow-on new record is
                    // linked to the same parent.
                    prntKey = dRow[_parentKeyFld].ToString();
                    prntNav = dRow[_parentNavFld].ToString();
                }

                // SAVE ONLY ONE RECORD
                if (cntR > 0)
                {
                    _lastRecordKey = dRow[_keyFld].ToString();
                    _lastRecordID = dRow[_navigatorFld].ToString();
                    _reloadGrid = true;

                    // UPDATE CHILD TABLES / FIELDS
                    if (_origRow != null && string.Compare(_origRow[_deleteFld].ToString(), dRow[_deleteFld].ToString(), false) != 0)
                    {
                        markEditor = true;
                        ChildDeleteUndeleteRecords(_lastRecordKey, dRow[_deleteFld].ToString(), false);
                    }

                    // FINISH UPDATES
                    if (markEditor)
                    {
                        LoadNavigator(true, true, 0, "", "", true, false);
                    }
                    else
                    {
                        // update navigator with id
                        _cNav.UpdateNavigatorWithChange(ref dRow, isNewRecord, false);
                    }

                    // allow for user to just add a new record after saving existing record
                    if (addNewRecordAfterSave)
                    {
                        string rKey = "";
                        AddEditRecord(ref rKey, true, false, false, prntKey, prntNav, false, true);
                    }
                    else
                    {
                        SetPageMode(false, false);
                    }

                }
                else if (cntR == 0)
                {
                    if (addNewRecordAfterSave)
                    {
                        string rKey = "";
                        AddEditRecord(ref rKey, true, false, false, prntKey, prntNav, false, true);
                    }
                    else
                    {
                        SetPageMode(false, false);
                    }
                }
                return;
            }
            catch (Exception errEx)
            {
                ProjectData.SetProjectError(errEx);
                Exception ex = errEx;
                gLogs.WriteToLog(ref ex, true, "");
                ProjectData.ClearProjectError();
                return;
            }
            finally
            {
                dRow = null;
            }
        }

        /// <summary>
        /// Filter Navigator List of Records
        /// </summary>
        /// <paramref name="reloadData">reloads data then populates navigator</paramref>
        /// <paramref name="requestNavigatorList">when true, limits return fields to key/nav, and only gets a list of active records; else requests all</paramref>
        /// <paramref name="recordsToReturn">When greater than 0, limits the list to 0 to return x records</paramref>
        /// <paramref name="additionalFilter">when present, combines this as an And filter with the loaded filter</paramref>
        /// <paramref name="additionalSort">when present, uses this instead of the user sort</paramref>
        internal void LoadNavigator(bool reloadData, bool requestNavigatorList, int recordsToReturn, string additionalFilter, string additionalSort, bool includeUserFilter, bool showMessage)
        {
            string _filter = additionalFilter;
            try
            {
                // Does nothing while the form is closed.
                if (!_frmIsOpen) { return; }

                // ***********     LOAD/RELOAD DATA FROM SOURCE       ***********
                if (_loadedFilter.Length > 0)
                {
                    // The loaded filter is always combined with any extra filter. For example,
                    // "Type = 'A'" with loaded filter "IsActive = 1" becomes "Type = 'A' And
                    // IsActive = 1".
                    _filter = (_filter.Length > 0) ? _filter + " And " + _loadedFilter : _loadedFilter;
                }

                if (reloadData)
                {
                    _navTbl = ReadTableData(requestNavigatorList, recordsToReturn, _filter, additionalSort, includeUserFilter, showMessage, false);
                    UpdateNavTableMemoFields();
                }


                // ***********     CONFIGURE FIELD COLOR TRIGGERS, UPDATE COLORS      ***********
                if (_colorFld.Length > 0 && _clrValues.Length == 0)
                {
                    ReadNavListColors(ref _colorFld, ref _clrValues, ref _clrLabels, ref _clrsDisabled);
                }

                if (!_clrsDisabled)
                {
                    // navigator configures row color based on values
                    _cNav.SetColorParameters(_colorFld, _clrValues, _clrLabels, _tableName);
                }



                // ***********     POPULATE DATA GRID WITH DATA TABLE KEYFIELD AND NAVIGATORFIELD       ***********
                if (_navTbl != null)
                {
                    // The navigator needs its display column. Without it a message is shown and
                    // the list is left as it was.
                    if (_navTbl.Columns.Contains(_navigatorFld))
                    {
                        _cNav._displayFld = _navigatorFld;
                        _cNav.LoadDataIntoList(ref _navTbl, "", "", _userFilter);

                        if (_fPage != null)
                        {
                            // Editor rights are re-checked on every load, so a change in
                            // permissions applies to the next SetPageMode.
                            _isEditor = gBase.UserIsEditor(_tableName);
                            string filterInfo = "No User Filter";
                            if (_userFilter.Length > 0)
                            {
                                // Underscores in the stored filter are shown as spaces.
                                filterInfo = "User Filter = " + _userFilter.Replace("_", " ");
                            }
                            _cNav.ShowUserFilter(filterInfo);
                            _fPage.CurrentNavigatorFilter = _cNav.CurrentFilterText();
                            _fPage.SetPageMode(false, _navTbl.Rows.Count > 0);
                        }
                    }
                    else
                    {
                        MessageBox.Show("The specified Navigator field (" + _navigatorFld + ") is not included In the data table.", "Field Not Found", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                }
                else
                {
                    // no data, clear the form
                    ctrlFlds _off = _cFlds;
                    DataRow emptyRow = null;
                    ShowRowOnForm(ref _off, ref emptyRow);
                    _cFlds = _off;
                }

                SetPageMode(false, false);
            }
            catch (Exception errEx)
            {
                ProjectData.SetProjectError(errEx);
                Exception ex = errEx;
                gLogs.WriteToLog(ref ex, true, "");
                ProjectData.ClearProjectError();
            }
        }

        /// <summary>
        /// Text Search with Main Navigator
        /// </summary>
        /// <param name="returnAllFields">shows all fields with data, else only the navigator fields</param>
        private void TextSearchStart(bool returnAllFields)
        {
            DataTable dTbl = null;
            string filterTxt = "";
            int i = 0;
            try
            {
                // filterTxt is passed by reference. The search fills it with the filter text it
                // built, and the same text is reused for the child tables and the display.
                dTbl = gTextSearch.RunTextSearchByTable(ref filterTxt, _connString, _tableName, _fldNames, _fldTypes, _fldLengths, _navFlds, returnAllFields, "");

                // search all child tables, when the main search ran
                if (_isParentTable && dTbl != null)
                {
                    int lastIndex = _childTbls.GetUpperBound(0);
                    for (i = 0; i <= lastIndex; i++)
                    {
                        string childTm = _childTbls[i];
                        if (childTm.Length > 0)
                        {

                            // search each child table for search term
                            bool failPermission = false;
                            objTbl tObj = gBase.ReferenceToTableObject(ref failPermission, childTm);
                            if (tObj != null)
                            {
                                DataTable dTbl2 = gTextSearch.RunTextSearchByTable(ref filterTxt, _connString, childTm, tObj._fldNames, tObj._fldTypes, tObj._fldLengths, tObj._navFlds, true, filterTxt);
                                if (dTbl2 != null)
                                {
                                    // get list of parent records in child table
                                    List<string> lstParentKeys = new List<string>();
                                    foreach (DataRow drows in dTbl2.Rows)
                                    {
                                        // Each child table row must carry the parent key field.
                                        // Duplicate parent keys are collected only once.
                                        string drKid = drows[_parentKeyFld].ToString();
                                        if (!lstParentKeys.Contains(drKid))
                                        {
                                            lstParentKeys.Add(drKid);
                                        }
                                    }
                                    dTbl2 = null;


                                    // pull down parent records based on key
                                    if (lstParentKeys.Count > 0)
                                    {
                                        foreach (string drKid in lstParentKeys)
                                        {
                                            // check for that key in data table
                                            bool hasKeyRecord = false;
                                            // Single quotes are doubled for the DataTable filter
                                            // syntax. For example, O'Brien becomes O''Brien.
                                            DataRow[] dRows = dTbl.Select(mData.FLD_KEYID + " = '" + drKid.Replace("'", "''") + "'", "");
                                            if (dRows != null && dRows.Length > 0)
                                            {
                                                hasKeyRecord = true;
                                            }
                                            dRows = null;

                                            // Parents already in the result are not added twice.
                                            // Missing ones are read and copied column by column,
                                            // so the parent row must hold every column of the
                                            // result table.
                                            if (!hasKeyRecord)
                                            {
                                                // need record to append to table
                                                DataRow dRow = ReadDataRow(drKid, "", "", false);
                                                if (dRow != null)
                                                {
                                                    DataRow newdRow = dTbl.NewRow();
                                                    foreach (DataColumn col in dTbl.Columns)
                                                    {
                                                        newdRow[col.ColumnName] = RuntimeHelpers.GetObjectValue(dRow[col.ColumnName]);
                                                    }
                                                    dTbl.Rows.Add(newdRow);
                                                    newdRow = null;
                                                    dRow = null;
                                                }
                                            }
                                        }
                                    }
                                }

                                // The child table object is closed only when it was opened here
                                // without a permission failure.
                                if (!failPermission)
                                {
                                    gBase.CloseAppObject(childTm);
                                }
                                tObj = null;
                            }
                        }
                    }
                }

                // A search that returns nothing leaves the current list unchanged.
                if (dTbl == null) { return; }

                // data generated
                if (returnAllFields)
                {

                    // note: this displays in datagrid view and not listview
                    if (_sheet.IsRunningTextSearch)
                    {
                        _sheet.LoadDataTable(ref dTbl, true, filterTxt, true);
                    }

                    if (_altDlg != null && !_altDlg.IsDisposed && _altSheet != null && _altSheet.IsRunningTextSearch)
                    {
                        _altSheet.LoadDataTable(ref dTbl, true, filterTxt, true);
                    }
                }
                else
                {
                    _cNav.LoadDataIntoList(ref dTbl, "", filterTxt, "");

                    // inform user
                    if (_fPage != null)
                    {
                        // The navigator shows that the user filter is not applied while search
                        // results are listed.
                        _cNav.ShowUserFilter("User Filter Suspended");
                        _fPage.CurrentNavigatorFilter = filterTxt;
                    }
                }
            }
            catch (Exception errEx)
            {
                ProjectData.SetProjectError(errEx);
                Exception ex = errEx;
                gLogs.WriteToLog(ref ex, true, "");
                ProjectData.ClearProjectError();
            }
            finally
            {
                dTbl = null;
            }
        }

        /// <summary>
        /// Show Data Record in Read Only Form
        /// </summary>
        /// <remarks>called by menu only</remarks>
        internal void ViewRecord(string selectedKey)
        {
            DataRow dRow = null;
            fEdit thisView = new fEdit();
            ctrlFlds cFlds = new ctrlFlds();
            string msg = _optionBtns;
            DataRow origRow = _origRow;
            string formPageMode = "edit";  // if new record on the view frame... add
            try
            {
                if (selectedKey.Length > 0)
                {
                    dRow = ReadDataRow(selectedKey, "", "", false);
                }
                else
                {
                    // An empty key opens a new record in add mode on the read-only view.
                    dRow = CreateNewRecord(true, false);
                    formPageMode = "add";
                }

                if (dRow != null)
                {
                    ChangeUIFormat(ref dRow, false);
                }

                // The view has no edit buttons. The caller's option buttons are restored in
                // finally, even after an error.
                _optionBtns = ""; // no edit buttons
                thisView.IsViewOnly = true;
                Panel _obj = thisView.pnlFlds;
                bool _bool = BuildForm(ref _obj, ref cFlds, false);
                thisView.pnlFlds = _obj;
                if (_bool == true)
                {
                    // copy values to form fields
                    ShowRowOnForm(ref cFlds, ref dRow);
                    if (dRow != null)
                    {
                        // The view also replaces the stored original row that SaveFormChanges
                        // compares against, until finally puts back the one of the record on the page.
                        _origRow = dRow.Table.NewRow();
                        _origRow.ItemArray = dRow.ItemArray;
                    }

                    // CONFIGURE CONTROLS
                    gBase.SetPageMode(ref cFlds, formPageMode, true, _fldNames, _fldTypes, _fldFormats, _fldControls, _fldVisible, _fldRequired, _fldButtons, _tableName, _connString);
                    BeforeFormShow(ref cFlds);
                    // Set after SetPageMode and BeforeFormShow, so the view stays non-editable
                    // whatever those steps set.
                    cFlds.IsEditor = false;

                    // SHOW EDITOR INFO, FORM TITLE, SHOW DIALOG - IF ROW IS FOUND
                    ShowEditorInfo(ref thisView, ref dRow, "edit");
                    thisView.ViewRecord(_formTitle, _tableName);
                }
            }
            catch (Exception errEx)
            {
                ProjectData.SetProjectError(errEx);
                Exception ex = errEx;
                gLogs.WriteToLog(ref ex, true, "");
                ProjectData.ClearProjectError();
            }
            finally
            {
                _optionBtns = msg;
                _origRow = origRow;
            }
        }




        /// <summary>
        /// Build Form Data Controls for '_fEdit' data entry screen instance;  builds '_cFlds' control
        /// Builds Form based on Data Fields
        /// </summary>
        /// <paramref name="fldPanel">Panel where form is shown on the main form</paramref>
        /// <paramref name="cFlds">Form Control to Update</paramref>
        /// <paramref name="loadOnTab">Show on WinForm Shell Application Page</paramref>
        internal bool BuildForm(ref Panel fldPanel, ref ctrlFlds cFlds, bool loadOnTab = false)
        {
            bool formBuilt = false;
            try
            {
                // Any existing control is closed and replaced, so the caller always receives a new
                // instance through cFlds.
                if (cFlds != null)
                {
                    cFlds.CloseControl();
                    cFlds = null;
                }

                cFlds = new ctrlFlds();
                if (loadOnTab)
                {
                    _fPage.LoadParentControlOnTab(ref cFlds, _tableName, _formTitle);
                }
                else
                {
                    fldPanel.Controls.Add(cFlds);
                    cFlds.Top = 2;
                    cFlds.Left = 2;
                    // Leaves a small margin inside the panel. The control grows with the panel's
                    // width but not its height.
                    cFlds.Width = fldPanel.Width - 10;
                    cFlds.Height = fldPanel.Height - 10;
                    cFlds.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
                }

                // *********  SET UI PARAMETERS  *********
                cFlds.TableName = _tableName;
                cFlds.RequiredBackColor = gPrefs.PrefRequiredFieldBackColor;
                cFlds.RequiredFieldsBold = gPrefs.PrefRequiredFieldsBold;

                // set color fields
                cFlds.CustomColoredFields = _coloredFields;
                cFlds.CustomFieldColor = _customFieldColor;
                // Color settings are re-read on every build, unlike in LoadNavigator.
                ReadNavListColors(ref _colorFld, ref _clrValues, ref _clrLabels, ref _clrsDisabled);

                // A second column with no width of its own takes the first column's width. For
                // example, 200 and 0 become 200 and 200.
                if (_defaultColumnWidth2 == 0 & _column2Field.Length > 0)
                {
                    _defaultColumnWidth2 = _defaultColumnWidth;
                }

                cFlds.EnterToTabDown = _allowEnterToTabDown;


                // *********  INITIALIZE FIELDS   *********
                gApp.ChangeFieldLabels(ref _fldLabels, _tableName);
                if (cFlds.InitializeFieldControl(_fldNames, _fldLabels, _fldTypes, _fldLengths, _fldFormats, _fldRequired, _fldVisible, _fldControls,
                                _fldButtons, _fldWidths, _fldGroups, _fldSections, _optionBtns, _defaultColumnWidth, _defaultColumnWidth2, _column2Field))
                {

                    // A new form always starts in mode "none". Callers set the edit or add mode
                    // afterwards.
                    cFlds.PageModeCurrent = "none";
                    cFlds.Visible = true;
                    cFlds.Refresh();
                    formBuilt = true;
                }
                else
                {
                    MessageBox.Show("Unable to create this form; unknown Error.", "Error Loading Form", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
            catch (Exception errEx)
            {
                ProjectData.SetProjectError(errEx);
                Exception ex = errEx;
                gLogs.WriteToLog(ref ex, true, "");
                formBuilt = false;
                ProjectData.ClearProjectError();
            }
            return formBuilt;
        }
    }
}
