/*
 * Manages the records of one table model: it attaches a child worksheet to a parent record, opens
 * child pages, and creates, saves, copies and deletes rows while keeping the navigator table and
 * the sheets in step. SaveDataRow is the central write path. New rows from CreateNewRecord, the
 * copy routines and soft deletes all pass through it. It fills the parent key and autonumber,
 * validates, checks for changes and duplicates, and writes through gData. It then refreshes the
 * sheets or the form, renames the parent value in child tables, and updates _navTbl.
 * _parentRecordKeyID, set by InitializeChildSheet, ReloadWorksheetByFilter or the first saved
 * child row, scopes both child autonumbering and the default parent key, so it should be current
 * before child rows are saved. _newTbl is a scratch table for new and copied rows, and the copy
 * routines clear it when they finish.
 */
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace BaseCode6
{
    internal partial class objTbl
    {
        /// <summary>
        /// Builds a new ctrlSheet on every call and binds it to the parent record given by
        /// parentKeyID. The sheet is marked as a child worksheet hosted on a tab. It is placed on
        /// frmPg only when the model is initialized and InitializeControl succeeds. It returns
        /// false in every other case, including when an exception is caught and logged.
        /// </summary>
        internal bool InitializeChildSheet(ref fPage frmPg, string parentFilter, string parentName, string parentKeyID, string recordKeyID, int topPosition, int leftPosition)
        {
            bool modelInitChildSheet;
            try
            {
                if (this.IsInitialized())
                {
                    this._sheet = new ctrlSheet();
                    // The sheet's own attach button is hidden when the field formats include
                    // "attach".
                    if (this._fldFormats.Contains("attach"))
                        this._sheet.btnAttach.Visible = false;
                    // The parent key is stored on the model as well as on the sheet, because
                    // VerifyAutoNumField and SaveDataRow read _parentRecordKeyID later.
                    this._parentRecordKeyID = parentKeyID;
                    this._sheet.CurrentParentKeyID = this._parentRecordKeyID;
                    this._sheet.ParentFieldName = this._parentNavFld;
                    this._sheet.IsChildWorksheet = true;
                    this._sheet.IsOnTabControl = true;
                    if (this._sheet.InitializeControl(parentFilter, recordKeyID, this._tableName, this._keyFld, this._navigatorFld, this._fldNames, this._fldLabels, this._fldTypes, this._fldFormats, this._fldVisible, this._fldControls, this._defSort, this._autoNumField, this._autoNumStart, false, this._optionSheetBtns, this._newItemOptions, this._customEditOptions))
                    {
                        // The sheet goes through a local because both calls take it by ref.
                        // Writing the local back to _sheet after each call keeps any instance the
                        // callee substitutes.
                        ctrlSheet sheet = this._sheet;
                        this.SetConditionalFormatting(ref sheet);
                        this._sheet = sheet;
                        modelInitChildSheet = frmPg.InitChildWorksheet(ref sheet, topPosition, leftPosition, this._tableName, this._formTitle);
                        this._sheet = sheet;
                    }
                    else
                        modelInitChildSheet = false;
                }
                else
                    modelInitChildSheet = false;
            }
            catch (Exception ex)
            {
                // Marks the exception in the VB runtime error state, logs it, then clears that
                // state so the failure is reported only through the false result.
                ProjectData.SetProjectError(ex);
                Exception exception = ex;
                gLogs.WriteToLog(ref exception, true, "");
                modelInitChildSheet = false;
                ProjectData.ClearProjectError();
            }
            return modelInitChildSheet;
        }

        /// <summary>
        /// Opens a child page from a menu item whose text is a leading word, the child table name,
        /// then "Worksheet". For "View Order Lines Worksheet", the text after the first space is
        /// "Order Lines Worksheet". Cutting the 9-character suffix and trimming leaves "Order
        /// Lines", and replacing spaces gives "Order_Lines". The navigator's current record key
        /// becomes the parent key.
        /// </summary>
        private void ViewChildWorksheet(object sender, EventArgs e)
        {
            ToolStripMenuItem toolStripMenuItem = (ToolStripMenuItem)sender;
            string str1 = this._cNav.CurrentRecordKey();
            string str2 = toolStripMenuItem.Text;
            string str3 = str2.Substring(str2.IndexOf(" ")).Trim();
            string str4 = str3.Substring(0, str3.Length - "Worksheet".Length).Trim().Replace(" ", "_");
            this.OpenChildWorksheet(str4, str1);
        }

        /// <summary>
        /// Opens the next page for childTbl, filtered to the parent record. It does nothing for an
        /// empty table name. An empty parentKeyID opens the page with no filter.
        /// </summary>
        internal void OpenChildWorksheet(string childTbl, string parentKeyID)
        {
            string str = "";
            try
            {
                if (childTbl.Length > 0)
                {
                    if (parentKeyID.Length > 0)
                        str = this._parentKeyFld + " = '" + parentKeyID.Replace("'", "''") + "'";
                    gBase.OpenNextPage(childTbl, "", true, str);
                }
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                Exception exception = ex;
                gLogs.WriteToLog(ref exception, true, "");
                ProjectData.ClearProjectError();
            }
        }

        /// <summary>
        /// Points the model at a new parent record and reloads both the main sheet and, when the
        /// alternate dialog is open, the alternate sheet. The view (deleted or undeleted) is
        /// switched before loading, so the rows read match the requested view. The progress bar is
        /// called with empty text in finally, so it is reset even when loading throws.
        /// </summary>
        internal void ReloadWorksheetByFilter(string newNavigatorFilter, string parentKeyID, bool isDeletedView)
        {
            try
            {
                this._parentRecordKeyID = parentKeyID;
                if (this._sheet != null && !this._sheet.IsDisposed)
                {
                    if (isDeletedView)
                        this._sheet.ShowDeletedView();
                    else
                        this._sheet.ShowUndeletedView();
                    gWait.ShowProgressBar("Reading " + this._formTitle + " data...");
                    this._sheet.LoadDataByParent(newNavigatorFilter);
                }
                if (this.AlternateDialog != null && !this.AlternateDialog.IsDisposed && this._altSheet != null)
                {
                    if (isDeletedView)
                        this._altSheet.ShowDeletedView();
                    else
                        this._altSheet.ShowUndeletedView();
                    gWait.ShowProgressBar("Reading " + this._formTitle + " data...");
                    this._altSheet.LoadDataByParent(newNavigatorFilter);
                }
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                Exception exception = ex;
                gLogs.WriteToLog(ref exception, true, "");
                ProjectData.ClearProjectError();
            }
            finally
            {
                gWait.ShowProgressBar("");
            }
        }

        /// <summary>
        /// Returns the key and the _lastRecordID value of the last record worked on, as set by
        /// CopyRecord and SaveDataRow, through the two ref parameters. The parameters are left
        /// unchanged on failure.
        /// </summary>
        internal void ParentKeyAndName(ref string parentKeyID, ref string parentName)
        {
            try
            {
                parentKeyID = this._lastRecordKey;
                parentName = this._lastRecordID;
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                Exception exception = ex;
                gLogs.WriteToLog(ref exception, true, "");
                ProjectData.ClearProjectError();
            }
        }

        /// <summary>
        /// Returns a detached new row shaped like the table's fields, or null if anything throws.
        /// The row is not added to _newTbl; callers must save it through SaveDataRow.
        /// </summary>
        internal DataRow CreateNewRecord(bool addDefaultValues, bool isBatchEditing = false)
        {
            DataRow dataRow;
            try
            {
                // _newTbl is created lazily from the field names and types, and reused afterwards
                // as the schema for every new and copied row.
                if (this._newTbl == null)
                    this._newTbl = mData.CreateEmptyTable(ref this._fldNames, ref this._fldTypes, this._tableName, false);
                dataRow = this._newTbl.NewRow();
                if (addDefaultValues)
                    gBase.DefaultValuesApplyToRow(ref dataRow, ref this._defaultValues, this._fldNames, this._fldTypes, this._fldCalcs, this._tableName);
                // Autonumbering runs after the defaults, so a default value in the autonumber
                // field of two or more characters is kept.
                this.VerifyAutoNumField(ref dataRow, isBatchEditing);
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                Exception exception = ex;
                gLogs.WriteToLog(ref exception, false, "");
                ProjectData.ClearProjectError();
                dataRow = null;
            }
            return dataRow;
        }

        /// <summary>
        /// Fills the autonumber field of dRow with the next number, but only when the field is
        /// empty or looks unset. Batch edits, tables without an autonumber field, and values of two
        /// or more characters are left alone. A one-character value such as "7" is still checked,
        /// and it is kept unless it is empty or "0" for a VARCHAR field, or zero for a numeric
        /// field.
        /// </summary>
        private void VerifyAutoNumField(ref DataRow dRow, bool isBatchEditing = false)
        {
            string whereClause = "";
            try
            {
                if (isBatchEditing || this._autoNumField.Length <= 0 || dRow[this._autoNumField].ToString().Length >= 2)
                    return;
                // For child tables, numbering is scoped to the current parent's undeleted rows, so
                // each parent gets its own sequence.
                if (this._isChildTable)
                    whereClause = this._parentKeyFld + " = '" + (this._parentRecordKeyID ?? "").Replace("'", "''") + "' AND IsDeleted = 'No'";
                string str = this.NextAutoNumber(whereClause, "", -1);
                if (Operators.CompareString(this._autoNumFieldType, mData.FLDTYPE_VARCHAR, false) == 0)
                {
                    string Left = dRow[this._autoNumField].ToString();
                    if (Left.Length == 0 | Operators.CompareString(Left, "0", false) == 0)
                        dRow[this._autoNumField] = str;
                }
                else if (Conversions.ToLong(dRow[this._autoNumField]) == 0L)
                {
                    // NextAutoNumber returns text, so it is converted to the column's integer or
                    // long type before being stored.
                    if (Operators.CompareString(this._autoNumFieldType, mData.FLDTYPE_INT, false) == 0)
                        dRow[this._autoNumField] = Conversions.ToInteger(str);
                    else
                        dRow[this._autoNumField] = Conversions.ToLong(str);
                }
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                Exception exception = ex;
                gLogs.WriteToLog(ref exception, false, "");
                ProjectData.ClearProjectError();
            }
        }

        /// <summary>
        /// Saves one row and returns a status code. 1 means saved. 0 means nothing was written,
        /// either because an existing row was unchanged or because the database save reported no
        /// rows. -1 means validation failed, -2 means a duplicate was found, and -9 means an
        /// exception was caught. After a successful save it refreshes the dependent views and
        /// mirrors the row into _navTbl.
        /// </summary>
        internal int SaveDataRow(ref DataRow dRow, bool isNewRecord, bool promptUser, bool validateRow = true)
        {
            int modelSaveDataRow = 0;
            bool flag1 = true;
            string str1 = "";
            try
            {
                if (this._isChildTable)
                {
                    // The row's parent navigator value is captured here, before the save, for
                    // child tables only. For other tables str1 stays empty.
                    str1 = dRow[this._parentNavFld].ToString();
                    // When a parent is selected, a child row with no parent key inherits it. When
                    // none is selected, the row's own parent key becomes the model's current
                    // parent, which also scopes the autonumber below.
                    if (this._parentRecordKeyID.Length > 0)
                    {
                        if (dRow[this._parentKeyFld].ToString().Length == 0)
                            dRow[this._parentKeyFld] = this._parentRecordKeyID;
                    }
                    else
                        this._parentRecordKeyID = dRow[this._parentKeyFld].ToString();
                }
                this.VerifyAutoNumField(ref dRow);
                if (validateRow)
                    flag1 = this.ValidateDataRow(ref dRow, isNewRecord, promptUser);
                if (flag1)
                {
                    bool flag2 = true;
                    // The change check runs only for edits whose KeyID matches _origRow, the
                    // snapshot of the row being edited. New rows and mismatched rows are always
                    // treated as changed.
                    if (!isNewRecord && this._origRow != null && Operators.CompareString(this._origRow[mData.FLD_KEYID].ToString(), dRow[mData.FLD_KEYID].ToString(), false) == 0)
                        flag2 = gBase.DataRowIsChanged(ref dRow, ref this._origRow, this._fldNames, this._fldTypes, this._fldFormats);
                    // The duplicate check runs only for changed rows when duplicate checking is
                    // enabled. For child tables it is limited to rows under the same parent key.
                    if (flag2 & this._checkDuplicates)
                    {
                        string parentKeyField = "";
                        if (this._isChildTable)
                            parentKeyField = this._parentKeyFld;
                        if (gBase.DataRowIsDuplicate(ref this._navTbl, ref dRow, this._dupCheckFld, parentKeyField, promptUser))
                        {
                            flag2 = false;
                            modelSaveDataRow = -2;
                        }
                    }
                    if (flag2 && gData.SaveDataRow(ref dRow, this._connString, this._tableName, this._fldNames, this._fldTypes, isNewRecord, promptUser) > 0)
                    {
                        modelSaveDataRow = 1;
                        string str2 = "";
                        if (this._isChildTable & this._parentKeyFld.Length > 0)
                            str2 = dRow[this._parentKeyFld].ToString();
                        // A child row with a parent key refreshes the sheets showing that parent.
                        // Any other saved row is shown on the form instead.
                        if (this._isChildTable & str2.Length > 0)
                        {
                            // Sheets are reloaded for new rows, or whenever an alternate sheet
                            // exists. Imports and batch edits skip this, so bulk saves do not
                            // reload the grid on every row.
                            if ((isNewRecord | this._altSheet != null) & !this._isImporting & !this._isBatchEditing)
                            {
                                // The main sheet reloads only if the saved row belongs to the
                                // parent it currently shows. The alternate sheet reloads filtered
                                // when its parent matches, and unfiltered otherwise.
                                if (this._sheet != null && Operators.CompareString(str2, this._parentRecordKeyID, false) == 0)
                                    this._sheet.LoadDataByParent(this._parentKeyFld + " = '" + this._parentRecordKeyID.Replace("'", "''") + "'");
                                if (this._altSheet != null)
                                {
                                    if (Operators.CompareString(this._altSheet.CurrentParentKeyID, str2, false) == 0)
                                        this._altSheet.LoadDataByParent(this._parentKeyFld + " = '" + str2.Replace("'", "''") + "'");
                                    else
                                        this._altSheet.LoadDataByParent("");
                                }
                            }
                            if (!this._isBatchEditing & !this._isImporting)
                                gBase.ParentChildRecordSaved(this._tableName, this._parentTable, str2);
                        }
                        else if (!this._isImporting & !this._isBatchEditing)
                        {
                            ctrlFlds fieldsControl = this._cFlds;
                            this.ShowRowOnForm(ref fieldsControl, ref dRow);
                            this._cFlds = fieldsControl;
                            if (this._fPage != null)
                            {
                                // The edit info shows the operation as "new" or "edit". The saved
                                // key becomes the page's current record, so later calls such as
                                // ParentKeyAndName return it.
                                string operation = "edit";
                                if (isNewRecord)
                                    operation = "new";
                                string text = this.FormatEditorInfo(ref dRow, operation);
                                this._fPage.ShowEditInfo(text);
                                this._lastRecordKey = dRow[this._keyFld].ToString();
                                this._fPage.CurrentRecordKey = this._lastRecordKey;
                            }
                            if (this._isParentTable)
                            {
                                string str3 = dRow[this._parentNavFld].ToString();
                                string str4 = dRow[this._deleteFld].ToString();
                                // Child rows are rewritten only when the parent navigator value
                                // differs from str1. For a table that is not also a child, str1 is
                                // empty, so any non-empty value triggers the rewrite.
                                if (Operators.CompareString(str3, str1, false) != 0)
                                {
                                    string str5 = str3.Replace("'", "''");
                                    string str6 = dRow[mData.FLD_KEYID].ToString().Replace("'", "''");
                                    string systemFields = mData.SystemFieldUpdateQry();
                                    // One UPDATE is built per child table. Each stamps the system
                                    // fields and copies the new navigator value into every child
                                    // row whose parent key equals this row's KeyID. All the
                                    // statements are executed together as one array.
                                    string[] sqlArray = new string[this._childTbls.GetUpperBound(0) + 1];
                                    int length = this._childTbls.GetUpperBound(0) + 1;
                                    for (int index = 0; index < length; ++index)
                                    {
                                        string parentTable = this._childTbls[index];
                                        string additionalWhereClause = "";
                                        // AdditionalFilter may replace the target table name. The
                                        // extra where clause it returns is not used here, and the
                                        // configured child table is used when no name comes back.
                                        this.AdditionalFilter(ref additionalWhereClause, ref parentTable);
                                        if (parentTable.Length == 0)
                                            parentTable = this._childTbls[index];
                                        string[] strArray2 = new string[]
                                        {
                                            "UPDATE ",
                                            parentTable,
                                            " SET ",
                                            systemFields,
                                            ", ",
                                            this._parentNavFld,
                                            " = '",
                                            str5,
                                            "' WHERE ",
                                            this._parentKeyFld,
                                            " = '",
                                            str6,
                                            "'"
                                        };
                                        sqlArray[index] = String.Concat(strArray2);
                                    }
                                    int num = gData.ExecuteUpdateQueryArray(this._connString, ref sqlArray, false, false);
                                    sqlArray = null;
                                }
                            }
                        }
                        // RecordSaved is skipped during imports and batch edits, but _navTbl is
                        // always updated so the in-memory list matches what was written.
                        if (!this._isImporting & !this._isBatchEditing)
                            this.RecordSaved(ref dRow, isNewRecord);
                        this.UpdateNavTable(ref dRow, isNewRecord);
                    }
                }
                else
                    modelSaveDataRow = -1;
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                Exception exception = ex;
                gLogs.WriteToLog(ref exception, true, "");
                modelSaveDataRow = -9;
                ProjectData.ClearProjectError();
            }
            return modelSaveDataRow;
        }
        /// <summary>
        /// Writes the row directly through gData with no parent key handling, autonumber,
        /// validation, change or duplicate checks, and no prompt. On success it still runs
        /// RecordSaved and updates the navigator table.
        /// </summary>
        internal bool SaveDataRowNoChecks(ref DataRow dRow, bool isNewRecord)
        {
            bool modelSaveDataRowNoChecks;
            try
            {
                if (gData.SaveDataRow(ref dRow, this._connString, this._tableName, this._fldNames, this._fldTypes, isNewRecord, false) > 0)
                {
                    modelSaveDataRowNoChecks = true;
                    this.RecordSaved(ref dRow, isNewRecord);
                    this.UpdateNavTable(ref dRow, isNewRecord);
                }
                else
                    modelSaveDataRowNoChecks = false;
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                Exception exception = ex;
                gLogs.WriteToLog(ref exception, true, "");
                modelSaveDataRowNoChecks = false;
                ProjectData.ClearProjectError();
            }
            return modelSaveDataRowNoChecks;
        }

        /// <summary>
        /// Mirrors a saved row into the in-memory navigator table, if one exists. For a new record,
        /// each navigator column is copied by name from dRow into a newly added row. For an edit,
        /// the row is found by its key and updated only when exactly one match exists; zero or
        /// several matches leave the table unchanged.
        /// </summary>
        private void UpdateNavTable(ref DataRow dRow, bool isNewRecord)
        {
            try
            {
                if (this._navTbl == null)
                    return;
                if (isNewRecord)
                {
                    DataRow row = this._navTbl.NewRow();
                    int num2 = this._navTbl.Columns.Count - 1;
                    int index = 0;
                    while (index <= num2)
                    {
                        string columnName = this._navTbl.Columns[index].ColumnName;
                        // row.Table is _navTbl itself, so this check passes for every navigator
                        // column. dRow must therefore contain all of them.
                        if (row.Table.Columns.Contains(columnName))
                            row[columnName] = RuntimeHelpers.GetObjectValue(dRow[columnName]);
                        checked { ++index; }
                    }
                    this._navTbl.Rows.Add(row);
                }
                else
                {
                    string str = dRow[this._keyFld].ToString();
                    DataRow[] dataRowArray = this._navTbl.Select(this._keyFld + " = '" + str.Replace("'", "''") + "'");
                    if (dataRowArray == null || dataRowArray.Length != 1)
                        return;
                    // BeginEdit and EndEdit group the column writes into a single edit of the
                    // existing navigator row.
                    dataRowArray[0].BeginEdit();
                    int num2 = this._navTbl.Columns.Count - 1;
                    int index = 0;
                    while (index <= num2)
                    {
                        string columnName = this._navTbl.Columns[index].ColumnName;
                        if (dRow.Table.Columns.Contains(columnName))
                            dataRowArray[0][columnName] = RuntimeHelpers.GetObjectValue(dRow[columnName]);
                        checked { ++index; }
                    }
                    dataRowArray[0].EndEdit();
                }
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                Exception exception = ex;
                gLogs.WriteToLog(ref exception, false, "");
                ProjectData.ClearProjectError();
            }
        }

        /// <summary>
        /// Runs one add, edit, delete or copy request and returns a string result. Adds and copies
        /// return the new record's navigator value, set in _lastRecordID by CopyRecord. Deletes
        /// return the bool from DeleteRecord as "True" or "False". A template filter with no match,
        /// or any exception, returns an empty string.
        /// </summary>
        internal string AddEditRecordByTemplate(string recordKeyID, string recordName, string parentKeyID, string parentName, string copyTemplateFilter, bool isNewRecord, bool isCopyRecord, bool isDeletedRecord)
        {
            string str;
            try
            {
                if (isNewRecord)
                {
                    // A new record with a template filter is created by copying the first matching
                    // record, with no prompt to copy child records, instead of opening an empty
                    // editor.
                    if (copyTemplateFilter.Length > 0)
                    {
                        string KeyID = this.KeyIDByFilter(copyTemplateFilter);
                        if (KeyID.Length > 0)
                        {
                            this.CopyRecord(KeyID, false);
                            str = this._lastRecordID;
                        }
                        else
                            str = "";
                    }
                    else
                        str = this.AddEditRecord(ref recordKeyID, isNewRecord, isCopyRecord, isDeletedRecord, parentKeyID, parentName, false, true);
                }
                else if (isDeletedRecord)
                {
                    str = Conversions.ToString(this.DeleteRecord(ref recordKeyID, true, false, false, recordName, false));
                }
                else if (isCopyRecord)
                {
                    this.CopyRecord(recordKeyID, false);
                    str = this._lastRecordID;
                }
                else
                    str = this.AddEditRecord(ref recordKeyID, isNewRecord, isCopyRecord, isDeletedRecord, parentKeyID, parentName, false, true);
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                Exception exception = ex;
                str = "";
                gLogs.WriteToLog(ref exception, true, "");
                ProjectData.ClearProjectError();
            }
            return str;
        }

        /// <summary>
        /// Copies the record matched by filterText, overwrites chosen fields, and saves the copy
        /// without validation. It returns the copy's navigator value, or an empty string when no
        /// copy is saved. fieldList and valueList are parallel lists: entry i of valueList is
        /// written to the field named at entry i of fieldList.
        /// </summary>
        internal string CopyRecordByFilter(string filterText, ArrayList fieldList, ArrayList valueList)
        {
            string str1 = "";
            int num2 = 0;
            try
            {
                this._reloadGrid = false;
                if (filterText.Length > 0)
                {
                    DataRow row1 = this.ReadDataRowByFilter(filterText, false);
                    if (row1 != null)
                    {
                        // _origRow is set to a blank row so that no earlier snapshot is compared
                        // against the copy.
                        this._origRow = row1.Table.NewRow();
                        string str2 = "";
                        if (this._autoNumField.Length > 0)
                            str2 = this.NextAutoNumber("IsDeleted = 'No'", "", -1);
                        int num3 = gBase.CopyRecord(ref row1, ref this._newTbl, this._copyField, this._autoNumField, this._autoNumIsItem, str2, 0);
                        // Processing continues only when gBase.CopyRecord reports exactly one
                        // copied row, which is then Rows[0] of _newTbl.
                        if (num3 != -9 && num3 == 1)
                        {
                            if (fieldList == null)
                            {
                                fieldList = new ArrayList();
                                valueList = new ArrayList();
                            }
                            this._newTbl.Rows[0].BeginEdit();
                            int num4 = fieldList.Count - 1;
                            int index1 = 0;
                            while (index1 <= num4)
                            {
                                string index2 = fieldList[index1].ToString();
                                this._newTbl.Rows[0][index2] = RuntimeHelpers.GetObjectValue(valueList[index1]);
                                checked { ++index1; }
                            }
                            this._newTbl.Rows[0].EndEdit();
                            DataRow newRow = this._newTbl.Rows[0];
                            // validateRow is false, so the overwritten values reach the database
                            // without ValidateDataRow. The autonumber, change and duplicate checks
                            // in SaveDataRow still apply.
                            int num5 = this.SaveDataRow(ref newRow, true, false, false);
                            if (num5 > 0)
                            {
                                string str3 = this._newTbl.Rows[0][this._keyFld].ToString();
                                str1 = this._newTbl.Rows[0][this._navigatorFld].ToString();
                                ArrayList arrayList = new ArrayList { str3 };
                                if (this._isParentTable)
                                {
                                    // Child rows of the source record, found by its key, are
                                    // copied under the new key for every configured child table.
                                    foreach (string str4 in this._childTbls)
                                    {
                                        gWait.ShowProgressBar("Copying " + str4 + " records...");
                                        num5 = gBase.ChildCopyRecords(str4, row1[this._keyFld].ToString(), arrayList);
                                        if (num5 > -1)
                                            num2 = checked(num2 + num5);
                                    }
                                    gWait.ShowProgressBar("");
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                Exception exception = ex;
                gLogs.WriteToLog(ref exception, true, "");
                ProjectData.ClearProjectError();
            }
            finally
            {
                // _newTbl is emptied on every exit so the next copy or new row starts from a clean
                // scratch table.
                this._newTbl.Rows.Clear();
            }
            return str1;
        }

        /// <summary>
        /// Copies the record with key selectedKey into one or more new rows through
        /// gBase.CopyRecord. Each copy is saved with validation and pushed to the navigator and
        /// sheets. Cross links and, optionally, child records are duplicated. The first saved copy
        /// becomes the last record, and _reloadGrid turns true only after copies were made. A
        /// missing source record produces a message box instead of a log entry.
        /// </summary>
        private void CopyRecord(string selectedKey, bool prompToCopyChildRecords = true)
        {
            string str1 = "";
            string str2 = "";
            bool flag = false;
            string str3 = "";
            ArrayList arrayList = new ArrayList();
            int num1 = 0;
            int num2 = 0;
            try
            {
                this._reloadGrid = false;
                if (selectedKey.Length <= 0)
                    return;
                DataRow row1 = this.ReadDataRow(selectedKey, "", "", false);
                flag = row1 == null;
                if (row1 != null)
                {
                    this._origRow = row1.Table.NewRow();
                    string str4 = "";
                    if (this._autoNumField.Length > 0)
                    {
                        // With increment-on-copy, the copy gets the next number, scoped to the
                        // current parent's undeleted rows for child tables. Otherwise it keeps the
                        // source's number.
                        if (this._autoNumIncrementOnCopy)
                        {
                            str3 = !this._isChildTable ? "IsDeleted = 'No'" : this._parentKeyFld + " = '" + (this._parentRecordKeyID ?? "").Replace("'", "''") + "' AND IsDeleted = 'No'";
                            str4 = this.NextAutoNumber(str3, "", -1);
                        }
                        else
                            str4 = row1[this._autoNumField].ToString();
                    }
                    num1 = gBase.CopyRecord(ref row1, ref this._newTbl, this._copyField, this._autoNumField, this._autoNumIsItem, str4, 0);
                    // -9 from gBase.CopyRecord ends the copy without logging or a message, though
                    // finally still clears _newTbl.
                    if (num1 == -9)
                        return;
                    if (num1 > 0)
                    {
                        int num4 = checked(this._newTbl.Rows.Count - 1);
                        for (int index = 0; index <= num4; ++index)
                        {
                            DataRow row2 = this._newTbl.Rows[index];
                            int num5 = index + 1;
                            // The progress label counts copies, for example "2 of 3" for the
                            // second of three rows.
                            string str5 = num5.ToString() + " of " + Conversions.ToString(num1);
                            this.BeforeSavingCopiedRecord(ref row2, ref row1, selectedKey, str5);
                            // The row is re-read from _newTbl after BeforeSavingCopiedRecord, so
                            // the saved row is the table's row even if the callee replaced the
                            // reference.
                            row2 = this._newTbl.Rows[index];
                            if (this.SaveDataRow(ref row2, true, false, true) > 0)
                            {
                                if (this._cNav != null)
                                {
                                    row2 = this._newTbl.Rows[index];
                                    if (!this._cNav.UpdateNavigatorWithChange(ref row2, true, false))
                                        flag = false;
                                }
                                if (this._isChildTable)
                                {
                                    // Sheets that are not child worksheets get an empty filter and
                                    // reload unfiltered. Once this sets str6 to empty for the main
                                    // sheet, the alternate sheet also reloads unfiltered.
                                    string str6 = this._parentKeyFld + " = '" + (this._parentRecordKeyID ?? "").Replace("'", "''") + "'";
                                    if (this._sheet != null)
                                    {
                                        if (!this._sheet._isChildWorksheet)
                                            str6 = "";
                                        this._sheet.LoadDataByParent(str6);
                                    }
                                    if (this._altSheet != null)
                                    {
                                        if (!this._altSheet._isChildWorksheet)
                                            str6 = "";
                                        this._altSheet.LoadDataByParent(str6);
                                    }
                                }
                                if (str1.Length == 0)
                                {
                                    str1 = this._newTbl.Rows[index][this._keyFld].ToString();
                                    str2 = this._newTbl.Rows[index][this._navigatorFld].ToString();
                                }
                                arrayList.Add(this._newTbl.Rows[index][this._keyFld].ToString());
                            }
                        }
                        // Cross links of the source are copied to every new key saved in this
                        // pass.
                        if (this._crossLinkFld.Length > 0 && arrayList != null && arrayList.Count > 0)
                            gBase.CopyLinksByTable(selectedKey, arrayList, this._tableName, this._crossLinkFld);
                        if (this._isParentTable & arrayList.Count > 0)
                        {
                            bool flag1 = true;
                            if (prompToCopyChildRecords)
                                flag1 = MessageBox.Show("Do you want to copy the Items associated to this record?", "Copy Child Records?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
                            if (flag1)
                            {
                                foreach (string str6 in this._childTbls)
                                {
                                    gWait.ShowProgressBar("Copying " + str6 + " records...");
                                    int num6 = gBase.ChildCopyRecords(str6, selectedKey, arrayList);
                                    if (num6 > -1)
                                        num2 = checked(num2 + num6);
                                }
                                gWait.ShowProgressBar("");
                                // The current record is recalculated only when at least one child
                                // row was actually copied.
                                if (num2 > 0)
                                    this.RecalculateRecord(true);
                            }
                        }
                        this._lastRecordKey = str1;
                        this._lastRecordID = str2;
                        this._reloadGrid = true;
                    }
                }
                if (!flag)
                    gLogs.WriteErrorLog(Strings.FormatNumber(num1, 0, TriState.UseDefault, TriState.UseDefault, TriState.UseDefault) + " record(s) copied from " + row1[this._navigatorFld].ToString() + "; " + Strings.FormatNumber(num2, 0, TriState.UseDefault, TriState.UseDefault, TriState.UseDefault) + " child records copied (child tables = " + this._childTables.Replace("|", ", ") + ")", "", false);
                else
                    MessageBox.Show("Unable to find this record in the database; has another user made changes to this record?.", "Record Not Found", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                Exception exception = ex;
                gLogs.WriteToLog(ref exception, true, "");
                ProjectData.ClearProjectError();
            }
            finally
            {
                this._newTbl.Rows.Clear();
            }
        }

        /// <summary>
        /// Duplicates every child row under originalParentKeyID once for each key in
        /// newParentKeyList and returns how many copies were saved. It returns 0 when either input
        /// is empty and -1 on an exception. Empty entries in the key list are skipped.
        /// </summary>
        internal int ChildCopyRecords(string originalParentKeyID, ArrayList newParentKeyList)
        {
            int num1 = 0;
            try
            {
                if (originalParentKeyID.Length > 0 & newParentKeyList.Count > 0)
                {
                    string whereClause = this._parentKeyFld + " = '" + originalParentKeyID.Replace("'", "''") + "'";
                    DataTable table = this.ReadTableData(false, 0, whereClause, "", false, false, false);
                    if (table != null)
                    {
                        int count = newParentKeyList.Count;
                        int num2 = checked(newParentKeyList.Count - 1);
                        for (int index = 0; index <= num2; ++index)
                        {
                            string str1 = newParentKeyList[index].ToString();
                            if (str1.Length > 0)
                            {
                                // The same DataRow objects from the table that was read are reused
                                // for every new parent. Each pass overwrites their KeyID and
                                // parent key before saving them as new rows.
                                foreach (DataRow row in table.Rows)
                                {
                                    DataRow dataRow = row;
                                    dataRow.BeginEdit();
                                    DataRow sourceRow = null;
                                    int num3 = index + 1;
                                    // The label counts parent keys, not rows, for example "1 of 2"
                                    // for every row copied under the first of two new parents.
                                    string str3 = num3.ToString() + " of " + count.ToString();
                                    // BeforeSavingCopiedRecord is given no source row, and the
                                    // row's current KeyID is passed as the selected key before it
                                    // is replaced.
                                    this.BeforeSavingCopiedRecord(ref dataRow, ref sourceRow, dataRow[mData.FLD_KEYID].ToString(), str3);
                                    dataRow[mData.FLD_KEYID] = mData.CreateUniqueID();
                                    dataRow[this._parentKeyFld] = str1;
                                    dataRow.EndEdit();
                                    if (this.SaveDataRow(ref dataRow, true, false, true) > 0)
                                        num1 = checked(num1 + 1);
                                }
                            }
                        }
                        table = null;
                    }
                }
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                Exception exception = ex;
                gLogs.WriteToLog(ref exception, true, "");
                num1 = -1;
                ProjectData.ClearProjectError();
            }
            return num1;
        }

        /// <summary>
        /// Soft-deletes, undeletes or purges one record found by key or by navigator value, and
        /// returns true only when something was written. str1 is the IsDeleted value to set, "Yes"
        /// for a delete and "No" for an undelete. flag2 records whether the row is already marked
        /// deleted. Declining the prompt sets selectedKey to "CANCEL" so the caller can tell a
        /// refusal from a failure.
        /// </summary>
        internal bool DeleteRecord(
          ref string selectedKey,
          bool promptUser,
          bool purgeRecord = false,
          bool unDeleteRecord = false,
          string navigatorValue = "",
          bool doRefresh = true)
        {
            bool flag1 = false;
            DataRow dRow = null;
            string str1 = "Yes";
            bool flag2 = false;
            int num = 0;
            try
            {
                if (selectedKey.Length > 0 | navigatorValue.Length > 0)
                {
                    dRow = this.ReadDataRow(selectedKey, navigatorValue, "", false);
                    if (dRow != null)
                    {
                        // A row found by its navigator value alone is deleted by its own key.
                        selectedKey = dRow[mData.FLD_KEYID].ToString();
                        flag2 = Operators.CompareString(dRow[mData.FLD_DELETE].ToString(), "Yes", false) == 0;
                        if (unDeleteRecord)
                            str1 = "No";
                        // The prompt text depends on the mode. An undelete asks to UNDELETE. A row
                        // already marked deleted asks for a permanent delete. Otherwise the user
                        // is asked for a normal or a permanent delete, depending on purgeRecord.
                        if (!promptUser || MessageBox.Show(!unDeleteRecord ? (!flag2 ? (!purgeRecord ? "Do you want to DELETE the selected record(s)?" : "Do you want to PERMANENTLY DELETE the selected record(s)?") : "This selection is already marked for deletion... do you want to PERMANENTLY delete it?") : "Do you want to UNDELETE the selected record(s)?", "Ready?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.No)
                        {
                            // The row is purged when it is already marked deleted, or when a purge
                            // is requested, and this is not an undelete. For example, deleting a
                            // row whose IsDeleted is already "Yes" removes it from the table.
                            if (flag2 | purgeRecord && !unDeleteRecord)
                            {
                                string safeKey = selectedKey.Replace("'", "''");
                                string Sql = "DELETE FROM " + this._tableName + " WHERE " + mData.FLD_KEYID + " = '" + safeKey + "'";
                                num = gData.ExecuteUpdateQuery(this._connString, Sql, false, false);
                                if (num > 0 && this._storageField.Length > 0)
                                {
                                    // The record's storage folder, under the storage root, table
                                    // name and KeyID, is emptied after the row is removed.
                                    if (this.StorageFolderVerify(false))
                                    {
                                        string path = this._storageFolder + this._tableName + "\\" + selectedKey + "\\";
                                        if (Directory.Exists(path))
                                            gFiles.DeleteDirectoryContents(path);
                                    }
                                    // Link rows that name this record on either side are removed
                                    // here, inside the storage-field block, so only when a storage
                                    // field is configured.
                                    if (this._crossLinkFld.Length > 0)
                                    {
                                        Sql = "DELETE FROM " + gBase._tblSysLinks + " WHERE Parent_Table = '" + this._tableName + "' AND ( Record1_KeyID = '" + safeKey + "' OR Record2_KeyID = '" + safeKey + "' ) ";
                                        num = gData.ExecuteUpdateQuery(this._connString, Sql, false, false);
                                    }
                                }
                            }
                            else if (Operators.CompareString(dRow[mData.FLD_DELETE].ToString(), str1, false) != 0)
                            {
                                dRow.BeginEdit();
                                dRow[mData.FLD_DELETE] = str1;
                                dRow.EndEdit();
                                num = this.SaveDataRow(ref dRow, false, false);
                            }
                            if (num > 0)
                            {
                                if (this._isParentTable)
                                    this.ChildDeleteUndeleteRecords(selectedKey, str1, flag2 | purgeRecord && !unDeleteRecord);
                                if (this._frmIsOpen)
                                {
                                    // When the open form's navigator cannot apply the change in
                                    // place, the whole navigator is reloaded with the user's
                                    // filter and default sort.
                                    if (!this._cNav.UpdateNavigatorWithChange(ref dRow, false, true))
                                        this.LoadNavigator(true, true, 0, this._userFilter, this._defSort, false, false);
                                    else
                                        this.SetPageMode(false, false);
                                }
                                flag1 = true;
                            }
                        }
                        else
                            selectedKey = "CANCEL";
                    }
                    else if (promptUser)
                        MessageBox.Show("Unable to find this record in the database; has another user made changes to this record or removed it?.", "Record Not Found", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                Exception exception = ex;
                gLogs.WriteToLog(ref exception, true, "");
                ProjectData.ClearProjectError();
            }
            finally
            {
                dRow = null;
            }
            return flag1;
        }

        /// <summary>
        /// Cascades a parent delete or undelete to every configured child table through one batch
        /// of statements. Each statement is a DELETE when purging, or an UPDATE that stamps the
        /// system fields and sets IsDeleted, matched on the parent key.
        /// </summary>
        private void ChildDeleteUndeleteRecords(string parentKeyID, string setIsDeletedValue, bool purgeChildRecords)
        {
            try
            {
                if (!this._isParentTable || this._childTables == null || Enumerable.Count<string>(this._childTbls) <= 0)
                    return;
                string str1 = mData.SystemFieldUpdateQry();
                string whereClause = this._parentKeyFld + " = '" + (parentKeyID ?? "").Replace("'", "''") + "'";
                string[] sqlArray = new string[Enumerable.Count<string>(this._childTbls)];
                int num2 = checked(Enumerable.Count<string>(this._childTbls) - 1);
                for (int index = 0; index <= num2; ++index)
                {
                    string parentTable = "";
                    // whereClause is passed by ref, so any change AdditionalFilter makes to it
                    // carries into the statements for later child tables. A table name it returns
                    // replaces the configured child table name.
                    this.AdditionalFilter(ref whereClause, ref parentTable);
                    if (parentTable.Length == 0)
                        parentTable = this._childTbls[index];
                    if (purgeChildRecords)
                    {
                        sqlArray[index] = "DELETE FROM " + parentTable + " WHERE " + whereClause;
                    }
                    else
                    {
                        sqlArray[index] = "UPDATE " + parentTable + " SET " + str1 + ", IsDeleted = '" + setIsDeletedValue + "' WHERE " + whereClause;
                    }
                }
                int num3 = gData.ExecuteUpdateQueryArray(this._connString, ref sqlArray, false, false);
                sqlArray = null;
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                Exception exception = ex;
                gLogs.WriteToLog(ref exception, true, "");
                ProjectData.ClearProjectError();
            }
        }
    }
}
