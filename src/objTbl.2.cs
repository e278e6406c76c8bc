/*
 * Wires a table object to its worksheet controls, opens its form page, and tears all of it down
 * again. Both sheet properties detach their event handlers from the old control and attach them to
 * the new one. IsInitialized runs the one-time setup: it reads the design strings, validates the
 * database table, and loads the navigator table. OpenFormPage builds the page from that state, and
 * CloseObject saves the last record key before releasing everything so the next IsInitialized call
 * starts fresh. The many virtual members are hooks with default bodies that do nothing or return a
 * fixed answer.
 */
#region "Imports"
using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using System.Collections.Generic;
using Microsoft.VisualBasic.CompilerServices;
#endregion

namespace BaseCode6
{
internal partial class objTbl
{
    /// <summary>
    /// Any assignment, including null, moves every listed handler off the previously held sheet and
    /// onto the new one. A sheet dropped from this property therefore stops calling back into this
    /// object, and a sheet assigned twice still gets only one set of handlers.
    /// </summary>
    internal virtual ctrlSheet _sheet
    {
        get
        {
            return __sheet;
        }
        // Synchronized locks the instance for the whole setter, so a concurrent assignment cannot
        // run between the detach and attach steps and leave handlers on two sheets.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        set
        {
            // The delegates are built once per call and then used for both the removal and the
            // addition, so the same handler set leaves the old sheet and joins the new one.
            ctrlSheet._RequestLoadDataEventHandler RequestLoadDataEventHandler = _sheet__RequestLoadData;
            ctrlSheet._ClosePageEventHandler ClosePageEventHandler = _sheet__ClosePage;
            ctrlSheet._RequestOptionClickedEventHandler RequestOptionClickedEventHandler = _sheet__RequestOptionClicked;
            ctrlSheet._RequestNewItemClickedEventHandler RequestNewItemClickedEventHandler = _sheet__RequestNewItemClicked;
            ctrlSheet._RequestBatchEditEventHandler RequestBatchEditEventHandler = _sheet__RequestBatchEdit;
            ctrlSheet._RequestShowWorksheetEventHandler RequestShowWorksheetEventHandler = _sheet__RequestShowWorksheet;
            ctrlSheet._RequestShowPageViewEventHandler RequestShowPageViewEventHandler = _sheet__RequestShowPageView;
            ctrlSheet._RequestCopyRecordEventHandler RequestCopyRecordEventHandler = _sheet__RequestCopyRecord;
            ctrlSheet._RequestPrintReportsEventHandler RequestPrintReportsEventHandler = _sheet__RequestPrintReports;
            // The text search event passes the search text, but the handler takes no arguments, so
            // this lambda drops the text and only triggers the search.
            ctrlSheet._RequestTextSearchEventHandler RequestTextSearchEventHandler = (string searchText) => this._sheet__RequestTextSearch();
            ctrlSheet._RequestDeduplicateTableEventHandler RequestDeduplicateTableEventHandler = _sheet__RequestDeduplicateTable;
            ctrlSheet._RequestCustomEditEventHandler RequestCustomEditEventHandler = _sheet__RequestCustomEdit;
            ctrlSheet._RequestEditEventHandler RequestEditEventHandler = _sheet__RequestEdit;
            ctrlSheet._RequestExportDataEventHandler RequestExportDataEventHandler = _sheet__RequestExportData;
            ctrlSheet._RequestImportDataEventHandler RequestImportDataEventHandler = _sheet__RequestImportData;
            ctrlSheet._RequestRenumberAutoNumberFieldEventHandler RequestRenumberAutoNumberFieldEventHandler = _sheet__RequestRenumberAutoNumberField;
            ctrlSheet._RequestSwapAutoNumberValuesEventHandler RequestSwapAutoNumberValuesEventHandler = _sheet__RequestSwapAutoNumberValues;
            ctrlSheet._RequestViewReadOnlyFormEventHandler RequestViewReadOnlyFormEventHandler = _sheet__RequestViewReadOnlyForm;
            ctrlSheet._RequestResaveTableEventHandler RequestResaveTableEventHandler = _sheet__RequestResaveTable;
            ctrlSheet._RequestTextFormattingEventHandler RequestTextFormattingEventHandler = _sheet__RequestTextFormatting;
            ctrlSheet._RequestToggleYesNoEventHandler RequestToggleYesNoEventHandler = _sheet__RequestToggleYesNo;
            // The old sheet is read into a local before the field is replaced. When the field is
            // null, as on the constructor's first assignment, there is nothing to detach.
            ctrlSheet __sheet1 = __sheet;
            if (__sheet1 != null)
            {
                __sheet1._RequestLoadData -= RequestLoadDataEventHandler;
                __sheet1._ClosePage -= ClosePageEventHandler;
                __sheet1._RequestOptionClicked -= RequestOptionClickedEventHandler;
                __sheet1._RequestNewItemClicked -= RequestNewItemClickedEventHandler;
                __sheet1._RequestBatchEdit -= RequestBatchEditEventHandler;
                __sheet1._RequestShowWorksheet -= RequestShowWorksheetEventHandler;
                __sheet1._RequestShowPageView -= RequestShowPageViewEventHandler;
                __sheet1._RequestCopyRecord -= RequestCopyRecordEventHandler;
                __sheet1._RequestPrintReports -= RequestPrintReportsEventHandler;
                __sheet1._RequestTextSearch -= RequestTextSearchEventHandler;
                __sheet1._RequestDeduplicateTable -= RequestDeduplicateTableEventHandler;
                __sheet1._RequestCustomEdit -= RequestCustomEditEventHandler;
                __sheet1._RequestEdit -= RequestEditEventHandler;
                __sheet1._RequestExportData -= RequestExportDataEventHandler;
                __sheet1._RequestImportData -= RequestImportDataEventHandler;
                __sheet1._RequestRenumberAutoNumberField -= RequestRenumberAutoNumberFieldEventHandler;
                __sheet1._RequestSwapAutoNumberValues -= RequestSwapAutoNumberValuesEventHandler;
                __sheet1._RequestViewReadOnlyForm -= RequestViewReadOnlyFormEventHandler;
                __sheet1._RequestResaveTable -= RequestResaveTableEventHandler;
                __sheet1._RequestTextFormatting -= RequestTextFormattingEventHandler;
                __sheet1._RequestToggleYesNo -= RequestToggleYesNoEventHandler;
            }
            // The new value is stored before attaching, so the handlers that are wired below
            // always belong to the sheet the getter returns.
            this.__sheet = value;
            __sheet1 = this.__sheet;
            if (__sheet1 != null)
            {
                __sheet1._RequestLoadData += RequestLoadDataEventHandler;
                __sheet1._ClosePage += ClosePageEventHandler;
                __sheet1._RequestOptionClicked += RequestOptionClickedEventHandler;
                __sheet1._RequestNewItemClicked += RequestNewItemClickedEventHandler;
                __sheet1._RequestBatchEdit += RequestBatchEditEventHandler;
                __sheet1._RequestShowWorksheet += RequestShowWorksheetEventHandler;
                __sheet1._RequestShowPageView += RequestShowPageViewEventHandler;
                __sheet1._RequestCopyRecord += RequestCopyRecordEventHandler;
                __sheet1._RequestPrintReports += RequestPrintReportsEventHandler;
                __sheet1._RequestTextSearch += RequestTextSearchEventHandler;
                __sheet1._RequestDeduplicateTable += RequestDeduplicateTableEventHandler;
                __sheet1._RequestCustomEdit += RequestCustomEditEventHandler;
                __sheet1._RequestEdit += RequestEditEventHandler;
                __sheet1._RequestExportData += RequestExportDataEventHandler;
                __sheet1._RequestImportData += RequestImportDataEventHandler;
                __sheet1._RequestRenumberAutoNumberField += RequestRenumberAutoNumberFieldEventHandler;
                __sheet1._RequestSwapAutoNumberValues += RequestSwapAutoNumberValuesEventHandler;
                __sheet1._RequestViewReadOnlyForm += RequestViewReadOnlyFormEventHandler;
                __sheet1._RequestResaveTable += RequestResaveTableEventHandler;
                __sheet1._RequestTextFormatting += RequestTextFormattingEventHandler;
                __sheet1._RequestToggleYesNo += RequestToggleYesNoEventHandler;
            }
        
        }
    }
    
    /// <summary>
    /// Unlike the sheet properties, this only stores the dialog and attaches no handlers.
    /// </summary>
    internal virtual baseDlg AlternateDialog
    {
        get
        {
            return dialogField;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        set
        {
            dialogField = value;
        }
    }
    
    /// <summary>
    /// Follows the same detach, store, attach pattern as _sheet, and most handlers are shared with
    /// the main sheet. ClosePage goes to its own _altSheet__ClosePage handler, and split entry
    /// delete and edit are wired only here. ShowWorksheet, ShowPageView and ToggleYesNo are not
    /// wired for this sheet.
    /// </summary>
    internal virtual ctrlSheet _altSheet
    {
        get
        {
            return __altSheet;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        set
        {
            ctrlSheet._RequestLoadDataEventHandler RequestLoadDataEventHandler = _sheet__RequestLoadData;
            ctrlSheet._ClosePageEventHandler ClosePageEventHandler = _altSheet__ClosePage;
            ctrlSheet._RequestOptionClickedEventHandler RequestOptionClickedEventHandler = _sheet__RequestOptionClicked;
            ctrlSheet._RequestNewItemClickedEventHandler RequestNewItemClickedEventHandler = _sheet__RequestNewItemClicked;
            ctrlSheet._RequestBatchEditEventHandler RequestBatchEditEventHandler = _sheet__RequestBatchEdit;
            ctrlSheet._RequestCopyRecordEventHandler RequestCopyRecordEventHandler = _sheet__RequestCopyRecord;
            ctrlSheet._RequestPrintReportsEventHandler RequestPrintReportsEventHandler = _sheet__RequestPrintReports;
            ctrlSheet._RequestTextSearchEventHandler RequestTextSearchEventHandler = (string searchText) => this._sheet__RequestTextSearch();
            ctrlSheet._RequestDeduplicateTableEventHandler RequestDeduplicateTableEventHandler = _sheet__RequestDeduplicateTable;
            ctrlSheet._RequestCustomEditEventHandler RequestCustomEditEventHandler = _sheet__RequestCustomEdit;
            ctrlSheet._RequestEditEventHandler RequestEditEventHandler = _sheet__RequestEdit;
            ctrlSheet._RequestExportDataEventHandler RequestExportDataEventHandler = _sheet__RequestExportData;
            ctrlSheet._RequestImportDataEventHandler RequestImportDataEventHandler = _sheet__RequestImportData;
            ctrlSheet._RequestRenumberAutoNumberFieldEventHandler RequestRenumberAutoNumberFieldEventHandler = _sheet__RequestRenumberAutoNumberField;
            ctrlSheet._RequestSwapAutoNumberValuesEventHandler RequestSwapAutoNumberValuesEventHandler = _sheet__RequestSwapAutoNumberValues;
            ctrlSheet._RequestViewReadOnlyFormEventHandler RequestViewReadOnlyFormEventHandler = _sheet__RequestViewReadOnlyForm;
            ctrlSheet._RequestSplitEntryDeleteEventHandler RequestSplitEntryDeleteEventHandler = _sheet__RequestSplitEntryDelete;
            ctrlSheet._RequestSplitEntryEditEventHandler RequestSplitEntryEditEventHandler = _sheet__RequestSplitEntryEdit;
            ctrlSheet._RequestResaveTableEventHandler RequestResaveTableEventHandler = _sheet__RequestResaveTable;
            ctrlSheet._RequestTextFormattingEventHandler RequestTextFormattingEventHandler = _sheet__RequestTextFormatting;
            // This local shares the property's name and holds the old sheet until the field is
            // replaced.
            ctrlSheet _altSheet = this.__altSheet;
            if (_altSheet != null)
            {
                _altSheet._RequestLoadData -= RequestLoadDataEventHandler;
                _altSheet._ClosePage -= ClosePageEventHandler;
                _altSheet._RequestOptionClicked -= RequestOptionClickedEventHandler;
                _altSheet._RequestNewItemClicked -= RequestNewItemClickedEventHandler;
                _altSheet._RequestBatchEdit -= RequestBatchEditEventHandler;
                _altSheet._RequestCopyRecord -= RequestCopyRecordEventHandler;
                _altSheet._RequestPrintReports -= RequestPrintReportsEventHandler;
                _altSheet._RequestTextSearch -= RequestTextSearchEventHandler;
                _altSheet._RequestDeduplicateTable -= RequestDeduplicateTableEventHandler;
                _altSheet._RequestCustomEdit -= RequestCustomEditEventHandler;
                _altSheet._RequestEdit -= RequestEditEventHandler;
                _altSheet._RequestExportData -= RequestExportDataEventHandler;
                _altSheet._RequestImportData -= RequestImportDataEventHandler;
                _altSheet._RequestRenumberAutoNumberField -= RequestRenumberAutoNumberFieldEventHandler;
                _altSheet._RequestSwapAutoNumberValues -= RequestSwapAutoNumberValuesEventHandler;
                _altSheet._RequestViewReadOnlyForm -= RequestViewReadOnlyFormEventHandler;
                _altSheet._RequestSplitEntryDelete -= RequestSplitEntryDeleteEventHandler;
                _altSheet._RequestSplitEntryEdit -= RequestSplitEntryEditEventHandler;
                _altSheet._RequestResaveTable -= RequestResaveTableEventHandler;
                _altSheet._RequestTextFormatting -= RequestTextFormattingEventHandler;
            }
            this.__altSheet = value;
            _altSheet = this.__altSheet;
            if (_altSheet != null)
            {
                _altSheet._RequestLoadData += RequestLoadDataEventHandler;
                _altSheet._ClosePage += ClosePageEventHandler;
                _altSheet._RequestOptionClicked += RequestOptionClickedEventHandler;
                _altSheet._RequestNewItemClicked += RequestNewItemClickedEventHandler;
                _altSheet._RequestBatchEdit += RequestBatchEditEventHandler;
                _altSheet._RequestCopyRecord += RequestCopyRecordEventHandler;
                _altSheet._RequestPrintReports += RequestPrintReportsEventHandler;
                _altSheet._RequestTextSearch += RequestTextSearchEventHandler;
                _altSheet._RequestDeduplicateTable += RequestDeduplicateTableEventHandler;
                _altSheet._RequestCustomEdit += RequestCustomEditEventHandler;
                _altSheet._RequestEdit += RequestEditEventHandler;
                _altSheet._RequestExportData += RequestExportDataEventHandler;
                _altSheet._RequestImportData += RequestImportDataEventHandler;
                _altSheet._RequestRenumberAutoNumberField += RequestRenumberAutoNumberFieldEventHandler;
                _altSheet._RequestSwapAutoNumberValues += RequestSwapAutoNumberValuesEventHandler;
                _altSheet._RequestViewReadOnlyForm += RequestViewReadOnlyFormEventHandler;
                _altSheet._RequestSplitEntryDelete += RequestSplitEntryDeleteEventHandler;
                _altSheet._RequestSplitEntryEdit += RequestSplitEntryEditEventHandler;
                _altSheet._RequestResaveTable += RequestResaveTableEventHandler;
                _altSheet._RequestTextFormatting += RequestTextFormattingEventHandler;
            }
        
        }
    }
    
    /// <summary>
    /// Sets every field to an empty or default state. The design strings stay empty until
    /// InitializeDesign fills them, and IsInitialized reads them. The key field and the sticky note
    /// key both start as mData.FLD_KEYID, duplicate checking starts on, and both default column
    /// widths are 300. _fEdit is the only form created here. The sheets and dialogs are assigned
    /// null through their property setters, which finds no old sheet and attaches nothing.
    /// </summary>
    public objTbl()
    {
        this._isInitialized = false;
        this._connString = "";
        this._navStoredProc = "";
        this._lastParentKey = "";
        this._isCancelling = false;
        this._isImporting = false;
        this._isBatchEditing = false;
        this._checkDuplicates = true;
        this._keyFld = mData.FLD_KEYID;
        this._deleteFld = mData.FLD_DELETE;
        this._userFilter = "";
        this._securityFilter = "";
        this._navFlds = "";
        this._listTyps = "";
        this._reloadGrid = false;
        this._selectedRecordKeyID = "";
        this._lastRecordKey = "";
        this._lastRecordID = "";
        this._origRow = null;
        this._defaultValues = (string[])null;
        this._newTbl = (System.Data.DataTable)null;
        this._navTbl = (System.Data.DataTable)null;
        this._linkTbl = (System.Data.DataTable)null;
        this._cFlds = (ctrlFlds)null;
        this._cNav = (ctrlNav)null;
        this._fPage = (fPage)null;
        this._fEdit = new fEdit();
        this._nEdit = (fEdit)null;
        this._nFlds = (ctrlFlds)null;
        this._frmIsOpen = false;
        this._navSearchFilter = "";
        this._customFieldColor = "";
        this._coloredFields = "";
        this._dlg = (baseDlg)null;
        this._sheet = (ctrlSheet)null;
        this.AlternateDialog = (baseDlg)null;
        this._altSheet = (ctrlSheet)null;
        this._tableName = "";
        this._fldNames = "";
        this._fldLabels = "";
        this._fldTypes = "";
        this._fldLengths = "";
        this._fldFormats = "";
        this._fldRequired = "";
        this._fldVisible = "";
        this._fldCalcs = "";
        this._fldControls = "";
        this._fldButtons = "";
        this._fldWidths = "";
        this._fldGroups = "";
        this._fldSections = "";
        this._navigatorFld = "";
        this._copyField = "";
        this._dupCheckFld = "";
        this._colorFld = "";
        this._colorFields = "";
        this._autoNumField = "";
        this._autoNumFieldType = mData.FLDTYPE_VARCHAR;
        this._autoNumStart = 0;
        this._autoNumIsItem = false;
        this._autoNumIncrementOnCopy = true;
        this._column2Field = "";
        this._crossLinkFld = "";
        this._defSort = "";
        this._allowEditWithoutParentKey = false;
        this._allowEnterToTabDown = false;
        this._imageDirectory = "";
        this._isEditor = true;
        this._loadedFilter = "";
        this._loadedRecordKeyID = "";
        this._useStickyNotes = false;
        this._stickyNoteKeyFld = mData.FLD_KEYID;
        this._defLabelTemplate = "";
        this._formTitle = "";
        this._defaultColumnWidth = 300;
        this._defaultColumnWidth2 = 300;
        this._filterFields = "";
        this._isChildTable = false;
        this._isParentTable = false;
        this._parentTable = "";
        this._parentKeyFld = "";
        this._parentNavFld = "";
        this._parentRecordKeyID = "";
        this._childTables = "";
        this._childTbls = (string[])null;
        this._optionBtns = "";
        this._optionSheetBtns = "";
        this._newItemOptions = "";
        this._newItemSelection = "";
        this._customEditOptions = "'";
        this._altSectionKey = "";
        this._IsShowingPartialForm = false;
        this._clrsDisabled = false;
        this._clrValues = "";
        this._clrLabels = "";
        this._typeAheadFields = "";
        this._hasTypeAheads = false;
        this._isValidatingDataEntry = false;
        this._condFmtValueField = "";
        this._condFormattingEnabled = false;
        this._condFmtApplyColorsToBackground = false;
        this._condFmtLockFieldValues = false;
        this._condFmtFieldNames = "";
        this._condFmtFieldValues = "";
        this._condFmtFieldColors = "";
        this._storageField = "";
        this._storageLabel = "";
        this._storageFolderSetting = "";
        this._storageFolder = "";
    }

    /// <summary>
    /// Does the full setup only while _isInitialized is false, so later calls cost one flag check
    /// plus the _newTbl check. It returns false when the connection string is empty, when the
    /// navigator fields cannot be combined, when table validation fails, or when no navigator table
    /// loads. Exceptions are logged and swallowed, and the flag as it stands is returned.
    /// </summary>
    internal bool IsInitialized()
    {
        bool tableChanged = false;
        int num = 0;
        try
        {
            if (!this._isInitialized)
            {
                // The base ActiveConnection returns an empty string, which skips the table setup
                // below and leaves the object uninitialized. A working table needs an override
                // that supplies a connection.
                this._connString = this.ActiveConnection();
                // The steps below read _optionBtns, _fldNames, _typeAheadFields, _childTables and
                // the other design strings, so they must be set by the time this call returns.
                this.InitializeDesign();
                this.ReadConditionalFormattingInfo();
                // Sticky notes turn on when the option buttons string contains the text "Sticky
                // Notes" anywhere in it.
                this._useStickyNotes = this._optionBtns.Contains("Sticky Notes");
                if (this._useStickyNotes)
                {
                    // In C#, | binds tighter than &&, so this reads as (no key set, or key equal
                    // to the table key) and the field list contains Contacts_KeyID. With the
                    // constructor defaults both keys are mData.FLD_KEYID, so any table with a
                    // Contacts_KeyID field switches to it.
                    if (Strings.Len(this._stickyNoteKeyFld) == 0 | Operators.CompareString(this._stickyNoteKeyFld, this._keyFld, false) == 0 && this._fldNames.Contains("Contacts_KeyID"))
                    {
                        this._stickyNoteKeyFld = "Contacts_KeyID";
                    }
                }
                // ClearVariables runs after InitializeDesign, so the design strings survive while
                // cached tables, filters and the last key are reset. The user filter and last key
                // are read again just below.
                this.ClearVariables();
                this.SetAutoNumType();
                // One type-ahead entry is created for each pipe-separated name. For example,
                // "City|State" gives two entries, each with the field name and an empty item list.
                if (this._typeAheadFields.Length > 0)
                {
                    this._hasTypeAheads = true;
                    string[] strArrays = this._typeAheadFields.Split('|');
                    this._TAData = new TypeAheadLists[checked(checked(strArrays.GetUpperBound(0) + 1))];
                    int upperBound = strArrays.GetUpperBound(0);
                    num = 0;
                    while (num <= upperBound)
                    {
                        this._TAData[num].fieldName = strArrays[num];
                        this._TAData[num].listItems = new ArrayList();
                        num = checked(checked(num + 1));
                    }
                    strArrays = null;
                }
                // The last key, the user filter and the security filter are all looked up by
                // _tableName, so the table name must already be set.
                this._lastRecordKey = gPrefs.UserPrefRead(this._tableName, "LastKey", false);
                this._userFilter = gPrefs.UserFilterByTable(this._tableName);
                this._securityFilter = gBase.SecurityFilterByUserKey(this._tableName);
                this.ReadFieldColors();
                // Classifies the table. If it names child tables and no parent, it is a parent. If
                // it names a parent, it is a child, even when it also lists children, although
                // _childTbls is still filled in that case. If it names neither, both flags stay
                // false.
                this._isChildTable = false;
                this._isParentTable = false;
                if (this._childTables.Length <= 0)
                {
                    if (this._parentTable.Length > 0)
                    {
                        this._isChildTable = true;
                    }
                }
                else
                {
                    this._childTbls = this._childTables.Split('|');
                    if (this._parentTable.Length <= 0)
                    {
                        this._isParentTable = true;
                    }
                    else
                    {
                        this._isChildTable = true;
                    }
                }
                // With an empty connection string, all table setup is skipped and _isInitialized
                // stays false, but _newTbl is still created below.
                if (Operators.CompareString(this._connString, "", false) != 0)
                {
                    // The parent key field is passed to ConcatenateNavigatorFields only for child
                    // tables and is empty otherwise.
                    string str = "";
                    if (this._isChildTable)
                    {
                        str = this._parentKeyFld;
                    }
                    // ConcatenateNavigatorFields fills _navFlds and _listTyps through ref, and
                    // ValidateTable reports tableChanged the same way. Because && short-circuits,
                    // the table is validated only when the navigator fields were built.
                    if (Conversions.ToBoolean(mData.ConcatenateNavigatorFields(ref this._navFlds, ref this._listTyps, this._navigatorFld, str, this._dupCheckFld, this._colorFields, this._filterFields, 
                            this._defSort, this._fldNames, this._fldTypes)) && gData.ValidateTable(ref tableChanged, this._connString, this._tableName, this._fldNames, this._fldTypes, this._fldLengths, true, true))
                    {
                        // Stored procedures are checked only for SQL connection strings.
                        // tableChanged from the validation above is passed along with them.
                        if (mData.IsConnStrSQL(this._connString))
                        {
                            gData.ValidateTableStoredProcs(this._connString, this._navFlds, this._tableName, tableChanged);
                        }
                        gBase.DefaultValuesInit(ref this._defaultValues, this._fldNames, this._fldTypes, this._fldCalcs, this._tableName);
                        string[] strArrays1 = this._fldNames.Split('|');
                        string[] strArrays2 = this._fldCalcs.Split('|');
                        string[] strArrays3 = this._fldControls.Split('|');
                        string[] strArrays4 = this._fldLabels.Split('|');
                        // The name, calc, control and label strings are matched by position, so
                        // entry n of each describes the same field. If a calc, control or label
                        // list is shorter than the names list, indexing throws, the exception is
                        // logged, and the method returns false.
                        num = strArrays1.GetUpperBound(0);
                        while (num >= 0)
                        {
                            if (Operators.CompareString(strArrays1[num], this._navigatorFld, false) == 0)
                            {
                                // A navigator calc that uses bracketed fields is wrapped once in
                                // @TEXT(...). For example, "[First] [Last]" becomes "@TEXT([First]
                                // [Last])", while a calc already starting with @text( in any case
                                // is left alone.
                                if (strArrays2[num].Length > 0 & strArrays2[num].Contains("[") & strArrays2[num].Contains("]") && !strArrays2[num].ToUpper().StartsWith("@TEXT("))
                                {
                                    strArrays2[num] = string.Concat("@TEXT(", strArrays2[num], ")");
                                }
                                // The cross-link field is taken only from the navigator field, and
                                // only when its control is lst-link or lst-link-lg.
                                if (Operators.CompareString(strArrays3[num], "lst-link", false) == 0 | Operators.CompareString(strArrays3[num], "lst-link-lg", false) == 0)
                                {
                                    this._crossLinkFld = strArrays1[num];
                                }
                            }
                            // The storage label uses the field's label when one is given, and
                            // otherwise the field name with underscores turned into spaces. For
                            // example, "Doc_Folder" becomes "Doc Folder".
                            if (Operators.CompareString(this._storageField, "", false) != 0 && Operators.CompareString(strArrays1[num], this._storageField, false) == 0)
                            {
                                if (Strings.Len(strArrays4[num]) <= 0)
                                {
                                    this._storageLabel = this._storageField.Replace("_", " ");
                                }
                                else
                                {
                                    this._storageLabel = strArrays4[num];
                                }
                            }
                            num = checked(num - 1);
                        }
                        // Rejoins the calcs so the @TEXT wrapping is kept in _fldCalcs for later
                        // use.
                        this._fldCalcs = string.Join("|", strArrays2);
                        // The object counts as initialized only when this navigator read returns a
                        // table. A null result leaves the flag false, so the next call tries the
                        // whole setup again.
                        this._navTbl = this.ReadTableData(true, 0, "", "", true, false, false);
                        if (this._navTbl != null)
                        {
                            this.UpdateNavTableMemoFields();
                            this._isInitialized = true;
                        }
                        strArrays1 = null;
                        strArrays2 = null;
                        strArrays3 = null;
                        strArrays4 = null;
                    }
                }
            }
            // Runs on every call, even when initialization failed, so an empty template table
            // built from the field names and types is available whenever this table was null.
            if (this._newTbl == null)
            {
                this._newTbl = mData.CreateEmptyTable(ref this._fldNames, ref this._fldTypes, this._tableName, false);
            }
        }
        catch (Exception exception1)
        {
            Exception exception = exception1;
            gLogs.WriteToLog(ref exception, true, "");
            ProjectData.ClearProjectError();
        }
        return this._isInitialized;
    }

    /// <summary>
    /// Gives each memo column in the navigator table the memo type constant as its default value.
    /// _navFlds and _listTyps are matched by position. The Contains check is only a quick substring
    /// test to skip the split, and the exact comparison inside the loop decides which columns
    /// change.
    /// </summary>
    private void UpdateNavTableMemoFields()
    {
        int num = 0;
        try
        {
            if (this._navTbl != null)
            {
                if (this._listTyps.Contains(mData.FLDTYPE_MEMO))
                {
                    string[] strArrays = this._navFlds.Split('|');
                    string[] strArrays1 = this._listTyps.Split('|');
                    int upperBound = strArrays1.GetUpperBound(0);
                    num = 0;
                    while (num <= upperBound)
                    {
                        if (Operators.CompareString(strArrays1[num], mData.FLDTYPE_MEMO, false) == 0)
                        {
                            this._navTbl.Columns[strArrays[num]].DefaultValue = mData.FLDTYPE_MEMO;
                        }
                        num = checked(num + 1);
                    }
                    strArrays = null;
                    strArrays1 = null;
                }
            }
        }
        catch (Exception exception1)
        {
            Exception exception = exception1;
            gLogs.WriteToLog(ref exception, false, "");
            ProjectData.ClearProjectError();
        }
    }

    /// <summary>
    /// Opens the table's page or brings the open one back. It stores the requested filter and
    /// record key and makes sure the object is initialized. On the first open it builds the page,
    /// navigator and field controls, sizes the page and loads the navigator; if the page is already
    /// open, it restores the page's location. Either way it then selects the requested record, if
    /// one was given.
    /// </summary>
    internal void OpenFormPage(string filterText = "", string recordKeyID = "")
    {
        try
        {
            // These are stored before IsInitialized runs, which resets other fields but not these
            // two. They are read later in this method to choose how the navigator loads.
            this._loadedFilter = filterText;
            this._loadedRecordKeyID = recordKeyID;
            if (  !this.IsInitialized() )
            {
                return;
            }
            // InitializeDesign runs on every open, not only during first-time initialization, so
            // an override runs again each time.
            this.InitializeDesign();
            if (!this._frmIsOpen)
            {
                // The page is replaced when it is missing or has been disposed by an earlier
                // close. Otherwise the existing instance is reused.
                if (this._fPage == null)
                {
                    this._fPage = new fPage();
                }
                else if (this._fPage.IsDisposed)
                {
                    this._fPage = new fPage();
                }
                this._fPage.Name = this._tableName;
                // The navigator is created only once per _cNav. It sits 3 pixels in from the top
                // left, is 12 pixels narrower and 4 pixels shorter than the panel, and is anchored
                // on all sides so it resizes with the split panel.
                if (this._cNav == null)
                {
                    this._cNav = new ctrlNav();
                    this._fPage.split1.Panel1.Controls.Add(this._cNav);
                    this._cNav.Left = 3;
                    this._cNav.Width = checked(checked(this._fPage.split1.Panel1.Width - 12));
                    this._cNav.Top = 3;
                    this._cNav.Height = checked(checked(this._fPage.split1.Panel1.Height - 4));
                    this._cNav.Anchor = AnchorStyles.Bottom | AnchorStyles.Left |
                                        AnchorStyles.Right | AnchorStyles.Top;
                    this._cNav.Visible = true;
                    this._cNav.BorderStyle = BorderStyle.None;
                    this._cNav.SetFilters(this._filterFields);
                }
                // Only parent tables consult the per-table preference. For other tables the flag
                // passed to BuildForm is false.
                bool flag = false;
                if (this._isParentTable)
                {
                    flag = gPrefs.PrefDisplayParentOnTabByTable(this._tableName);
                }
                // Starting true means a form that already has field controls skips BuildForm and
                // goes straight to filling lists. A false return from BuildForm stops the open and
                // leaves _frmIsOpen false.
                bool beforeFormShow = true;
                if (this._cFlds == null)
                {
                    // Panel2 is a property and cannot be passed by ref, so it and the field
                    // controls go through locals, and the built controls are written back to
                    // _cFlds.
                    Panel panel2 = this._fPage.split1.Panel2;
                    ctrlFlds cFlds = this._cFlds;
                    beforeFormShow = this.BuildForm(ref panel2, ref cFlds, flag);
                    this._cFlds = cFlds;
                }
                if (beforeFormShow)
                {
                    ctrlFlds tableEditing = this._cFlds;
                    this.FillLists(ref tableEditing);
                    this._cFlds = tableEditing;
                    fPage _fPage1 = this._fPage;
                    // The page is 960 wide and 120 taller than the field controls, with the
                    // navigator pane 225 wide. Parent tables then have the height replaced by the
                    // screen's working-area height minus 10, after their child sheets are set up.
                    _fPage1.Width = 960;
                    _fPage1.Height = checked(checked(this._cFlds.Height + 120));
                    _fPage1.split1.SplitterDistance = 225;
                    _fPage1.miToggleTabs.Visible = this._isParentTable;
                    _fPage1.miStorageFolder.Visible = false;
                    if (Operators.CompareString(this._storageField, "", false) != 0)
                    {
                        _fPage1.miStorageFolder.Visible = true;
                        _fPage1.miStorageFolder.Text = string.Concat("Set Data Folder for ", this._storageLabel);
                    }
                    // The orphan-linking menu item appears only when IsInitialized found a
                    // cross-link field on the navigator field.
                    _fPage1.miLinkOrphans.Visible = Operators.CompareString(this._crossLinkFld, "", false) != 0;
                    if (this._isParentTable)
                    {
                        this.InitChildSheets("");
                        this._fPage.Height = checked(checked(My.MyProject.Computer.Screen.WorkingArea.Height - 10));
                    }
                    // _frmIsOpen is set before OpenPage runs and stays true even if OpenPage
                    // returns false, in which case the navigator is not loaded.
                    this._frmIsOpen = true;
                    // flag1 is true only when no specific record was requested, and it is passed
                    // to LoadNavigator.
                    bool flag1 = Operators.CompareString(this._loadedRecordKeyID, "", false) == 0;
                    bool flag2 = mData.IsConnStrSQL(this._connString);
                    if (this._fPage.OpenPage(this._formTitle, this._tableName, this._navigatorFld, this._filterFields, flag2))
                    {
                        this.LoadNavigator(true, true, 0, "", this._defSort, flag1, true);
                    }
                }
            }
            else
            {
                this._fPage.RestoreLocation();
            }
            // The record is selected after either the first-open path or the restore path, so a
            // key passed to an already open page still moves the navigator to that record.
            if (Operators.CompareString(this._loadedRecordKeyID, "", false) != 0)
            {
                this._cNav.SelectNavigatorItem(this._loadedRecordKeyID, true);
            }
        }
        catch (Exception exception1)
        {
            Exception exception = exception1;
            gLogs.WriteToLog(ref exception, true, "");
            ProjectData.ClearProjectError();
        }
    }

    /// <summary>
    /// Closes the form page and drops the cached tables, filters, last key and default values. The
    /// design strings are not reset. An exception raised after num is set is caught and recorded
    /// through ProjectData.SetProjectError rather than passed to the caller.
    /// </summary>
    private void ClearVariables()
    {
        int num = 0;
        int num1 = 0;
        try
        {
            ProjectData.ClearProjectError();
            num = -2;
            this.CloseFormPage();
            this._lastRecordKey = "";
            this._lastRecordID = "";
            this._userFilter = "";
            this._navFlds = "";
            this._navStoredProc = "";
            this._navTbl = null;
            this._newTbl = null;
            this._linkTbl = null;
            this._origRow = null;
            this._defaultValues = null;
        }
        catch (Exception exception1) when (exception1 != null && num != 0 && num1 == 0)
        {
            ProjectData.SetProjectError(exception1);
        }

        if (num1 != 0)
        {
            ProjectData.ClearProjectError();
        }

    }


    /// <summary>
    /// Shuts the table down in a fixed order. It calls the subclass hook, saves the last record
    /// key, closes the main and alternate dialogs with their sheets, and closes the page and clears
    /// cached state. It then closes any sheets still held outside a dialog and resets the
    /// type-ahead data and the initialized flag.
    /// </summary>
    internal void CloseObject()
    {
        int num = 0;
        int num1 = 0;
        try
        {
            ProjectData.ClearProjectError();
            num = -2;
            this.CloseTableObject();
            // The last key must be saved here, because ClearVariables below blanks _lastRecordKey.
            gPrefs.UserPrefSave(this._tableName, "LastKey", this._lastRecordKey, false);
            if (this._dlg != null && !this._dlg.IsDisposed)
            {
                if (this._sheet != null)
                {
                    // Assigning null through the property setter also detaches every handler from
                    // the closed sheet.
                    this._dlg.Controls.Remove(this._sheet);
                    this._sheet.CloseControl();
                    this._sheet = null;
                }
                // The flag is set before Close is called, so it is already true when the dialog
                // handles its close.
                this._dlg._OKToClose = true;
                this._dlg.Close();
                this._dlg = null;
            }
            if (this.AlternateDialog != null && !this.AlternateDialog.IsDisposed)
            {
                if (this._altSheet != null)
                {
                    this._altSheet.CloseControl();
                    this.AlternateDialog.Controls.Remove(this._altSheet);
                    this._altSheet = null;
                }
                this.AlternateDialog.Close();
                this.AlternateDialog = null;
            }
            this.CloseFormPage();
            this.ClearVariables();
            // Catches sheets that were never placed in a dialog, or whose dialog was already
            // disposed, so their controls still get closed and their handlers detached.
            if (this._sheet != null)
            {
                this._sheet.CloseControl();
                this._sheet = null;
            }
            if (this._altSheet != null)
            {
                this._altSheet.CloseControl();
                this._altSheet = null;
            }
            this._TAData = null;
            this._typeAheadFields = "";
            this._hasTypeAheads = false;
            // With the flag cleared, the next IsInitialized call repeats the full setup, including
            // reading the design strings and loading the navigator table.
            this._isInitialized = false;
        }
        catch (Exception exception1) when (exception1 != null && num != 0 && num1 == 0)
        {
            ProjectData.SetProjectError(exception1);
        }

        if (num1 != 0)
        {
            ProjectData.ClearProjectError();
        }


    }

    /// <summary>
    /// Works out whether auto-numbers are item numbers and what type the field has. "Item_No" is
    /// always treated as a varchar item number. Other fields are looked up only when _autoNumStart
    /// is 0, and they count as items when their type is varchar. With a nonzero start, or a field
    /// that is not found, the item flag is false and the type keeps its earlier value.
    /// </summary>
    private void SetAutoNumType()
    {
        try
        {
            this._autoNumIsItem = false;
            if (Strings.Len(this._autoNumField) > 0)
            {
                if (Operators.CompareString(this._autoNumField, "Item_No", false) == 0)
                {
                    this._autoNumIsItem = true;
                    this._autoNumFieldType = mData.FLDTYPE_VARCHAR;
                }
                else if (this._autoNumStart == 0)
                {
                    string[] strArrays = this._fldNames.Split('|');
                    string[] strArrays1 = this._fldTypes.Split('|');
                    int num = 0;
                    int upperBound = strArrays.GetUpperBound(0);
                    num = 0;
                    while (num <= upperBound)
                    {
                        if (Operators.CompareString(strArrays[num], this._autoNumField, false) == 0)
                        {
                            this._autoNumIsItem = Operators.CompareString(strArrays1[num], mData.FLDTYPE_VARCHAR, false) == 0;
                            this._autoNumFieldType = strArrays1[num];
                            break;
                        }
                        else
                        {
                            num = checked(num + 1);
                        }
                    }
                    strArrays = null;
                    strArrays1 = null;
                }
            }
        }
        catch (Exception exception1)
        {
            Exception exception = exception1;
            gLogs.WriteToLog(ref exception, false, "");
            ProjectData.ClearProjectError();
        }
    }

    internal virtual string ActiveConnection()
    {
        return "";
    }

    /// <summary>
    /// By default every child table is added on a tab.
    /// </summary>
    internal virtual bool AddChildTableOnTab(string childTableName)
    {
        return true;
    }

    /// <summary>
    /// By default no extra filter is added to the parent filter.
    /// </summary>
    internal virtual string AdditionalFilter(ref string parentFilter, ref string tableName)
    {
        return "";
    }

    internal virtual void AutoNumbersSwapped(ref DataRow row1, ref DataRow row2, string fieldName)
    {
    }

    internal virtual void BatchEditingComplete(ref ArrayList keyList)
    {
    }

    internal virtual void BeforeFormShow(ref ctrlFlds cFlds)
    {
    }

    internal virtual void BeforeSavingCopiedRecord(ref DataRow copiedRow, ref DataRow originalRow, string originalKeyID, string copyNoOfCount)
    {
    }

    internal virtual void ChangeUIFormat(ref DataRow dRow, bool isNewRecord)
    {
    }

    /// <summary>
    /// Called first in CloseObject, before the last key is saved or any dialog is closed.
    /// </summary>
    internal virtual void CloseTableObject()
    {
    }

    internal virtual void CustomEditRecord(string currentRecordKeyID)
    {
    }

    internal virtual void DataRowIsBeingEdited(ref DataRow curRow, bool isNewRecord, bool isDeletedRecord, string parentKeyID, string parentName)
    {
    }

    internal virtual void FieldControlDataLoaded(ref ctrlFlds cFlds)
    {
    }

    /// <summary>
    /// Called by OpenFormPage after BuildForm succeeds and before the page is sized.
    /// </summary>
    internal virtual void FillLists(ref ctrlFlds cFlds)
    {
    }

    internal virtual void FormIsClosing()
    {
    }

    /// <summary>
    /// Called by IsInitialized during first-time setup and again by every OpenFormPage.
    /// </summary>
    internal virtual void InitializeDesign()
    {
    }

    /// <summary>
    /// Returns one more than the largest stored value of the auto-number field, but never less than
    /// the start number plus one. An alternate field is used only when its name is non-empty and
    /// appears in _fldNames, and an alternate start is used only when it is zero or more.
    /// </summary>
    internal virtual string NextAutoNumber(string filterText, string otherFieldName = "", int otherStartNumber = -1)
    {
        string str = "0";
        int num = 0;
        string str1 = this._autoNumField;
        int num1 = this._autoNumStart;
        try
        {
            if (Strings.Len(otherFieldName) > 0 && this._fldNames.Contains(otherFieldName))
            {
                str1 = otherFieldName;
            }
            if (otherStartNumber > -1)
            {
                num1 = otherStartNumber;
            }
            num = num1;
            if (Strings.Len(str1) > 0)
            {
                // Reads the MAX of the field under the given filter. For example, with start 0 and
                // MAX "41" the result is "42", while with start 100 and MAX "5" the stored value
                // is ignored and the result is "101".
                string str2 = this.ReadAggregateValue(str1, filterText, "MAX");
                if (Strings.Len(str2) > 0 && Information.IsNumeric(str2) && Conversions.ToInteger(str2) >= num1)
                {
                    num = Conversions.ToInteger(str2);
                }
            }
            // With no field name, this simply returns start plus one. Item numbers are then padded
            // to three digits, so a MAX of "7" gives "008", while "1234" is not cut short.
            str = checked(num + 1).ToString();
            if (this._autoNumIsItem)
            {
                str = str.PadLeft(3, '0');
            }
        }
        catch (Exception exception1)
        {
            // Any failure, including the checked overflow when MAX equals int.MaxValue, falls back
            // to the start number plus one, without item padding.
            Exception exception = exception1;
            str = checked(num1 + 1).ToString();
            gLogs.WriteToLog(ref exception, false, "");
            ProjectData.ClearProjectError();
        }
        return str;
    }

    internal virtual void ParentChildRecordSaved(string childTableName, string parentKeyID)
    {
    }

    internal virtual void RecordSaved(ref DataRow dRow, bool isNewRecord)
    {
    }

    internal virtual void RefreshConditionalFormattingFields()
    {
    }

    /// <summary>
    /// By default no tools option is handled, so this returns false.
    /// </summary>
    internal virtual bool RunToolsOption(string fieldName, string buttonText, string fieldValue, int ctrlAction, string currentKeyID)
    {
        return false;
    }

    /// <summary>
    /// By default every row passes validation, whatever the new-record or prompt flags.
    /// </summary>
    internal virtual bool ValidateDataRow(ref DataRow dRow, bool isNewRecord, bool promptUser)
    {
        return true;
    }

    internal virtual void UpdateNewDataRow(ref DataRow curRow)
    {
    }

    /// <summary>
    /// By default related-row updates report success without changing anything.
    /// </summary>
    internal virtual bool UpdateRelatedDataRow(ref DataRow sourceRow, string sourceTableName, bool promptUser, bool doRefresh = true)
    {
        return true;
    }

    internal virtual void WorksheetIsOpening()
    {
    }
    
    internal virtual void WorksheetLoadAlternateData(ref DataTable dtTbl, string navigatorFilter, string tableName)
    {
    }

    internal virtual void ImageChanged(bool imageCleared, string fieldName)
    {
    }
}
}
