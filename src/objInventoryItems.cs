/*
 * Describes one database table of inventory items as a set of pipe-delimited strings that all line
 * up by position (names, labels, types, lengths, formats, flags, calculations, controls), which
 * the constructor fills and InitializeDesign copies into the inherited fields of objTbl. The other
 * overrides pass those inherited strings on to shared helpers. FillLists asks RunToolsOption to
 * fill refresh combo boxes, and ValidateDataRow hands every per-field string to
 * gBase.ValidateInput. AddEditByImageMarker keeps one item row per marker number under a parent
 * key, creating, reactivating, deleting or reopening that row, or deleting every row of the parent
 * when the marker number is empty. InitializeDesign has to run before the other members, because
 * they read the inherited fields it sets.
 */
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Collections;
using System.Data;

namespace BaseCode6
{
    internal class objInventoryItems : BaseCode6.objTbl
    {
        /// <summary>
        /// Each field ending in Ex is assigned only in the constructor and is read in
        /// InitializeDesign, which copies it to the matching inherited field; the constructor's
        /// strings and numbers are the one place to change this table's design.
        /// </summary>
        private string _tableNameEx;
        private string _fldNamesEx;
        private string _fldLabelsEx;
        private string _fldTypesEx;
        private string _fldLengthsEx;
        private string _fldFormatsEx;
        private string _fldRequiredEx;
        private string _fldVisibleEx;
        private string _fldCalcsEx;
        private string _fldControlsEx;
        private string _fldButtonsEx;
        private string _fldWidthsEx;
        private string _fldGroupsEx;
        private string _fldSectionsEx;
        private string _navigatorFldEx;
        private string _dupCheckFldEx;
        private string _copyFieldEx;
        private string _colorFldEx;
        private string _colorFieldsEx;
        private string _autoNumFieldEx;
        private int _autoNumStartEx;
        private string _column2FieldEx;
        private string _crossLinkFldEx;
        private string _defSortEx;
        private string _defLabelTemplateEx;
        private string _formTitleEx;
        private int _defaultColumnWidthEx;
        private int _defaultColumnWidthEx2;
        private string _filterFieldsEx;
        private bool _allowEnterToTabDownEx;
        private string _parentTableEx;
        private string _parentKeyFldEx;
        private string _parentNavFldEx;
        private string _childTablesEx;
        private string _optionBtnsEx;
        private string _optionSheetBtnsEx;
        private string _newItemOptionsEx;

        public objInventoryItems()
            : base()
        {
            _tableNameEx = "Inventory_Items";
            // Forty field names; each per-field string below is split on the same pipe and indexed
            // by the same position, so adding, removing or moving a field means editing every one
            // of these strings at the same index, or labels, types and controls shift onto the
            // wrong fields.
            _fldNamesEx = "KeyID|IsActive|IsDeleted|IsEdited|Editor|EditDate|Inventory_ID|Marker_No|Item_No|Item_Quantity|Item_Name|Item_Category|Item_Condition|Item_Description|Item_Year|Item_Make|Item_Model|Product_Serial_No|Date_Acquired|Original_Cost|Replacement_Cost|Appraised_Value|Insured_Value|Warranty_Exp_Date|Sale_Value|Date_Disposed|Insured_By|Insurance_Policy|Insurance_Policy_No|Place_Purchased|Next_Owner|Item_Image_1|Item_Image_2|Item_Comments|Item_History|Inventory_KeyID|Item_Info1|Item_Info2|DupCheck|Inventory_Items_ID";
            // An empty label after a label such as "Item No. / Quantity" leaves the second field
            // of a pair without a label of its own; the "1+" entries in the groups string sit at
            // the first field of each such pair.
            _fldLabelsEx = "System Key|Record Is Active|Marked for Deletion|Is Edited|Last Editor|Last Edited On|Inventory Record|Marker No.|Item No. / Quantity||Item Name|Category|Condition|Item Description|Year / Make||Model / Serial No. or VIN||Date Acquired ./ Cost||Replacement / Appraised Value||Ins. Value / Warranty Exp.||Sold or Gifted Value / Date Disposed||Insured By|Insurance Policy|Policy No.|Purch At / Next Owner||Image (1)|Image (2)|Comments|History|Inventory Key|Item Info 1|Item Info 2|DupCheck|Inventory Items ID";
            _fldTypesEx = "VARCHAR|VARCHAR|VARCHAR|VARCHAR|VARCHAR|NUMERIC|VARCHAR|INT|VARCHAR|NUMERIC|VARCHAR|VARCHAR|VARCHAR|VARCHAR|VARCHAR|VARCHAR|VARCHAR|VARCHAR|DATETIME|NUMERIC|NUMERIC|NUMERIC|NUMERIC|DATETIME|NUMERIC|DATETIME|VARCHAR|VARCHAR|VARCHAR|VARCHAR|VARCHAR|IMAGE|IMAGE|TEXT|TEXT|VARCHAR|VARCHAR|VARCHAR|VARCHAR|VARCHAR";
            _fldLengthsEx = "50|4|4|4|50|0|255|0|10|0|100|50|50|255|10|50|50|50|0|0|0|0|0|0|0|0|100|50|50|50|50|0|0|0|0|50|255|255|255|255";
            _fldFormatsEx = "sys|sys|sys|sys|sys|sys|no grid|n0||n2|||||||||d|n2|n2|n2|n2|d|n2|d||||||||||||||";
            // Marks Inventory_ID, Item_No and Item_Name (positions 7, 9 and 11) as required; these
            // strings go to gBase.ValidateInput through ValidateDataRow.
            _fldRequiredEx = "||||||x||x||x|||||||||||||||||||||||||||||";
            _fldVisibleEx = "|x|x||||x|g|x|x|x|x|x|x|x|x|x|x|x|x|x|x|x|x|x|x|x|x|x|x|x|x|x|x|x|x|||||";
            // The last four entries are templates over other fields: Item_Info1 and Item_Info2 are
            // built from category, condition, marker, name and quantity, DupCheck from Marker_No
            // and KeyID, and Inventory_Items_ID, which is also the navigator and copy field, from
            // Item_No and Item_Name.
            _fldCalcsEx = "|@DEFAULT(Yes)|@DEFAULT(No)|@DEFAULT(Yes)|@EDITOR|@EDITDATENUM||||@DEFAULT(1)|||||||||||||||||||||||||||[Item_Category] - [Item_Condition] Condition|@TEXT([Marker_No] - [Item_Name] (Qty. [Item_Quantity]))|[Marker_No]-[KeyID]|[Item_No] - [Item_Name]";
            // Position 7, Inventory_ID, is the only "cbo-refresh-" control, so it is the one field
            // FillLists sends to RunToolsOption with action 300 to load its combo box from the
            // parent table.
            _fldControlsEx = "txt|chktxt|chktxt|txt|txt|txt|cbo-refresh-|txt|cbo-add|txt|txt|cbo-add|cbo-add|txt-mm|txt|txt|txt|txt|txt|txt|txt|txt|txt|txt|txt|txt|cbo-add|cbo-add|txt|txt|txt|txt|txt|txt-mm|txt-mmmm|txt|txt|txt|txt|txt";
            _fldButtonsEx = "|||||||||||||||||||||||||||||||||||||||";
            _fldWidthsEx = "1|1|1|1|1|1|1|1|1|1|1|1|1|1|1|1|1|1|1|1|1|1|1|1|1|1|1|1|1|1|1|1|1|1|1|1|1|1|1|1";
            _fldGroupsEx = "|1+|||||||1+||||||1+||1+||1+||1+||1+||1+|||||1+||||||||||";
            _fldSectionsEx = "|||||||||||||||||||||||||||||||||||||||";
            _navigatorFldEx = "Inventory_Items_ID";
            _dupCheckFldEx = "DupCheck";
            _copyFieldEx = "Inventory_Items_ID";
            _colorFldEx = "IsActive";
            _colorFieldsEx = "Is Active";
            _autoNumFieldEx = "Item_No"; // digits only field that will be auto incremented by one
            _autoNumStartEx = 0; // start numbering with this number or one greater than the highest number saved in field
            _column2FieldEx = "Item_Image_1"; // multi-column list is disabled if field is blank
            _crossLinkFldEx = "";
            // Sorting by Item_No works in step with the three-digit zero padding that
            // AddEditByImageMarker gives Item_No, so "007" sorts before "012".
            _defSortEx = "Item_No ASC, Item_Name ASC";
            _defLabelTemplateEx = "[Inventory_ID]|[Item_No] -  [Item_Name]|[Item_Make] [Item_Model] ([Item_Year])|Serial No: [Product_Serial_No]";
            _formTitleEx = "Inventory Details";
            _defaultColumnWidthEx = 300;
            _defaultColumnWidthEx2 = 300;
            _filterFieldsEx = "IsActive|Item_Category|Item_Condition|Item_Year|Item_Make|Date_Acquired|Original_Cost|Replacement_Cost|Appraised_Value|Insured_Value|Warranty_Exp_Date|Sale_Value|Date_Disposed|Insured_By|Insurance_Policy|Place_Purchased|Next_Owner";
            _allowEnterToTabDownEx = false;
            // Parent link: rows belong to an Inventory record through Inventory_KeyID, and
            // Inventory_ID is the parent value shown to the user; RunToolsOption and
            // AddEditByImageMarker both rely on these three names.
            _parentTableEx = "Inventory";
            _parentKeyFldEx = "Inventory_KeyID";
            _parentNavFldEx = "Inventory_ID";
            _childTablesEx = "";
            _optionBtnsEx = "";
            // Reads _optionBtnsEx, which is assigned on the line above, so the two button lists
            // start out identical (both empty here).
            _optionSheetBtnsEx = _optionBtnsEx;
            _newItemOptionsEx = "NO NEW";
        }


        /// <summary>
        /// Assigns the InDesign replaced variables to base class properties.
        /// </summary>
        internal override void InitializeDesign()
        {
            // Any exception while copying the design is logged through gLogs and swallowed, so a
            // caller gets no signal that the inherited fields may be only partly set.
            try
            {
                _allowEditWithoutParentKey = false;

                _tableName = _tableNameEx;
                _fldNames = _fldNamesEx;
                _fldLabels = _fldLabelsEx;
                _fldTypes = _fldTypesEx;
                _fldLengths = _fldLengthsEx;
                _fldFormats = _fldFormatsEx;
                _fldRequired = _fldRequiredEx;
                _fldVisible = _fldVisibleEx;
                _fldCalcs = _fldCalcsEx;
                _fldControls = _fldControlsEx;
                _fldButtons = _fldButtonsEx;
                _fldWidths = _fldWidthsEx;
                _fldGroups = _fldGroupsEx;
                _fldSections = _fldSectionsEx;
                _navigatorFld = _navigatorFldEx;
                _copyField = _copyFieldEx;
                _dupCheckFld = _dupCheckFldEx;
                _colorFld = _colorFldEx;
                _colorFields = _colorFieldsEx;
                _autoNumField = _autoNumFieldEx;
                _autoNumStart = _autoNumStartEx;
                _column2Field = _column2FieldEx;
                _defSort = _defSortEx;
                _defLabelTemplate = _defLabelTemplateEx;
                _formTitle = _formTitleEx;
                _defaultColumnWidth = _defaultColumnWidthEx;
                _defaultColumnWidth2 = _defaultColumnWidthEx2;
                _filterFields = _filterFieldsEx;
                _crossLinkFld = _crossLinkFldEx;
                _parentTable = _parentTableEx;
                _parentKeyFld = _parentKeyFldEx;
                _parentNavFld = _parentNavFldEx;
                _childTables = _childTablesEx;
                _optionBtns = _optionBtnsEx;
                _optionSheetBtns = _optionSheetBtnsEx;
                _newItemOptions = _newItemOptionsEx;



                // No alternate section key is used for this table.
                _altSectionKey = "";

                _allowEnterToTabDown = _allowEnterToTabDownEx;
                // The empty table is built only once; later calls keep the existing _newTbl. Names
                // and types go by ref, so they must already hold this table's strings, which the
                // assignments above ensure.
                if (_newTbl is null)
                    _newTbl = mData.CreateEmptyTable(ref _fldNames, ref _fldTypes, _tableName, false);
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                Exception ex2 = ex;
                gLogs.WriteToLog(ref ex2, true, "");
                ProjectData.ClearProjectError();
            }
        }

        /// <summary>
        /// Reads mData.CurrentConnectionString on each call rather than keeping a copy, so a
        /// changed connection shows up at once.
        /// </summary>
        internal override string ActiveConnection()
        {
            return mData.CurrentConnectionString;
        }

        internal override void CloseTableObject()
        {
            // Apart from resetting the project error state, this method releases nothing; num and
            // num2 are only read by the exception filter and the final check.
            int num = default(int);
            int num2 = default(int);
            try
            {
                ProjectData.ClearProjectError();
                num = -2;
            }
            catch (Exception ex) when (ex != null & num != 0 & num2 == 0)
            {
                ProjectData.SetProjectError(ex);
            }
            if (num2 != 0)
            {
                ProjectData.ClearProjectError();
            }
        }

        /// <summary>
        /// Collects the names of combo fields whose control is a refresh type, has each one loaded
        /// through RunToolsOption with action 300, then passes the collected names to FillListBoxes
        /// in a single call.
        /// </summary>
        internal override void FillLists(ref ctrlFlds cFlds)
        {
            ArrayList aList = new ArrayList();
            ArrayList aList2 = new ArrayList();
            string[] fldNamesArray = _fldNames.Split('|');
            string[] array = _fldControls.Split('|');

            try
            {
                var filter = mData.FILTER_ACTIVE;
                string fldName = "";
                bool multiColumn = true;
                bool showKeyID = true;
                int num = 0;
                // The loop runs over the controls array, so the names array must have at least as
                // many entries; with the 40 entries set in the constructor, both match.
                int upperBound = array.GetUpperBound(0);
                for (num = 0; num <= upperBound; num = checked(num + 1))
                {
                    fldName = fldNamesArray[num];
                    multiColumn = true;
                    showKeyID = true;
                    // Both spellings, with and without the trailing dash, count as a refresh
                    // combo. For Inventory_ID the call goes to case 300, which matches
                    // _parentNavFld and fills the combo from the Inventory table.
                    if (Operators.CompareString(array[num], "cbo-refresh", false) == 0 | Operators.CompareString(array[num], "cbo-refresh-", false) == 0)
                    {
                        RunToolsOption(fldName, "", "", 300, "");
                    }
                    else
                        fldName = "";

                    if (fldName.Length > 0)
                    {
                        aList2.Add(fldName);
                        if (aList is not null && aList.Count > 0)
                        {
                            cFlds.FillComboListBox(aList, fldName, multiColumn, showKeyID);
                            aList.Clear();
                        }
                    }
                };

                // Receives only the refresh-combo names gathered in the loop; with the current
                // design that is just Inventory_ID.
                FillListBoxes(ref cFlds, ref aList2);

            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                Exception ex2 = ex;
                gLogs.WriteToLog(ref ex2, true, "");
                ProjectData.ClearProjectError();
            }
            finally
            {
                // Runs even after a logged exception, so both lists are always emptied and
                // released.
                if (aList != null)
                {
                    aList.Clear();
                    aList = null;
                }

                if (aList2 != null)
                {
                    aList2.Clear();
                    aList2 = null;
                }

                fldNamesArray = null;
                array = null;
            }
        }

        /// <summary>
        /// Handles field-tool actions by code: 200 turns a typed parent value into the parent key,
        /// 300 fills the parent combo, 800 opens a colour dialog, and any other code does nothing.
        /// result is false on every path in this method.
        /// </summary>
        internal override bool RunToolsOption(string fieldName, string buttonText, string fieldValue, int ctrlAction, string currentKeyID)
        {
            bool result = false;

            string activeFilter = mData.FILTER_ACTIVE;


            try
            {
                // The "help" and "comment" buttons and the button named "Update Inventory_Items_ID
                // Names" are passed over with no action.
                if (Operators.CompareString(buttonText, "help", false) != 0
                    && Operators.CompareString(buttonText, "comment", false) != 0
                    && Operators.CompareString(buttonText, "Update " + _navigatorFldEx + " Names", false) != 0)
                {
                    switch (ctrlAction)
                    {
                        case 200:
                            {
                                string parentTable = "";
                                string parentKeyFld = "";

                                string parentKeyID = "";

                                // Only the parent navigator field, Inventory_ID, takes part; for
                                // other fields this case changes nothing.
                                if (Operators.CompareString(fieldName, _parentNavFld, false) == 0)
                                {
                                    parentTable = _parentTable;
                                    parentKeyFld = _parentKeyFld;

                                    // With an empty value, parentKeyID stays "" and that empty
                                    // string is written to Inventory_KeyID, which clears the link
                                    // to the parent.
                                    if (fieldValue.Length > 0)
                                        parentKeyID = gBase.ReadKeyByNavigatorValue(parentTable, fieldName, fieldValue, false);
                                    _cFlds.SetFieldValue(parentKeyID, parentKeyFld, "");
                                }

                                break;
                            }
                        case 300:
                            {
                                ArrayList navFilledArray = new ArrayList();
                                if (Operators.CompareString(fieldName, _parentNavFld, false) == 0)
                                {
                                    // Reads the values of Inventory_ID from the Inventory table,
                                    // limited by mData.FILTER_ACTIVE, and loads them into the
                                    // combo with multi-column and key display turned on.
                                    navFilledArray = gBase.ReadFieldList(_parentTable, fieldName, activeFilter, "", false, false);
                                    _cFlds.FillComboListBox(navFilledArray, fieldName, true, true);
                                    navFilledArray.Clear();
                                }

                                break;
                            }
                        case 400:
                            {
                                _ = fieldValue.Length;
                                break;
                            }
                        case 800:
                            {
                                // Opens gBase's colour dialog for the field through the field
                                // controls held in _cFlds.
                                gBase.ShowColorDialog(_cFlds, fieldName, fieldValue);
                                break;
                            }
                    }
                }
            }
            catch (Exception projectError)
            {
                ProjectData.SetProjectError(projectError);
                Exception ex2 = projectError;
                gLogs.WriteToLog(ref ex2, true, "");
                result = false;

                ProjectData.ClearProjectError();
            }

            return result;
        }

        internal override bool ValidateDataRow(ref DataRow dRow, bool isNewRecord, bool promptUser)
        {
            bool result = false;
            try
            {
                // Every per-field design string goes in at once, so validation depends on them all
                // lining up by position; an exception is logged and gives false.
                result = gBase.ValidateInput(ref dRow, _fldNames, _fldTypes, _fldLabels, _fldFormats, _fldLengths, _fldRequired, _fldCalcs, _fldControls, isNewRecord, promptUser);
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                Exception ex2 = ex;
                gLogs.WriteToLog(ref ex2, true, "");
                result = false;
                ProjectData.ClearProjectError();
            }

            return result;
        }

        /// <summary>
        /// Keeps item rows in step with numbered markers on a parent record. The flags are checked
        /// in order: newMarker first, then markerDeleted, and if neither is set the existing row is
        /// reopened. An empty markerNumber deletes all items of the parent instead. Returns true
        /// when a save, delete or bulk delete succeeds.
        /// </summary>
        internal bool AddEditByImageMarker(string markerNumber, bool newMarker, bool markerDeleted, string parentName, string parentKeyID)
        {
            bool result = false;

            // Pads to at least three digits for Item_No: "7" becomes "007", while "1234" stays as
            // it is.
            var markerNo = markerNumber.ToString().PadLeft(3, '0');

            DataRow currentRow = null;
            string defaultDescription = "<Please Update>";
            long markerValue;
            // If markerNumber does not parse, markerValue stays 0 and the filter searches for
            // Marker_No = 0.
            long.TryParse(markerNumber, out markerValue);
            // Doubling single quotes keeps a key such as O'Neil inside the quoted SQL literal; a
            // null key becomes "".
            string safeParentKeyID = (parentKeyID ?? "").Replace("'", "''");
            // Example: marker "7" and parent key "abc" give "Marker_No = 7 AND Inventory_KeyID =
            // 'abc'".
            string filter = "Marker_No = " + markerValue.ToString() + " AND " + _parentKeyFld + " = '" + safeParentKeyID + "'";

            try
            {

                if (markerNumber.Length > 0)
                {

                    if (true == newMarker)
                    {
                        var showingWarning = false;

                        currentRow = ReadDataRowByFilter(filter, false);

                        // If no row exists for this marker, a new one is created and flagged; a
                        // row that was found is reactivated by setting IsDeleted to "No" and
                        // IsActive to "Yes".
                        if (currentRow is null)
                        {
                            currentRow = CreateNewRecord(true, false);
                            showingWarning = true;
                        }
                        else
                        {
                            currentRow.BeginEdit();
                            currentRow["IsDeleted"] = "No";
                            currentRow["IsActive"] = "Yes";
                        }

                        currentRow["Inventory_ID"] = parentName;
                        currentRow["Inventory_KeyID"] = parentKeyID;
                        currentRow["Marker_No"] = markerNumber;

                        currentRow["Item_No"] = markerNo;

                        // Only new rows get the default quantity of 1 and the placeholder name;
                        // for an existing row, EndEdit commits the reactivation and the parent and
                        // marker values set after BeginEdit.
                        if (showingWarning)
                        {
                            currentRow["Item_Quantity"] = 1;
                            currentRow["Item_Name"] = defaultDescription;
                        }
                        else
                            currentRow.EndEdit();




                        // showingWarning is passed on, so the save treats the row as new exactly
                        // when it was just created; a positive count counts as success.
                        result = SaveDataRow(ref currentRow, showingWarning, false, true) > 0;
                        // A new marker's item opens in the editor, for the user to fill in.
                        if (result && showingWarning)
                        {
                            string newKeyID = currentRow[_keyFld].ToString();
                            AddEditRecord(ref newKeyID, false, false, false, parentKeyID, parentName, true, true);
                        }
                    }
                    else if (true == markerDeleted)
                    {
                        var currentKeyID = string.Empty;
                        currentRow = ReadDataRowByFilter(filter, false);

                        // If no row matches, nothing is deleted, result stays false and the parent
                        // is not notified.
                        if (currentRow is not null)
                        {
                            currentKeyID = currentRow[_keyFld].ToString();
                            result = DeleteRecord(ref currentKeyID, false, true, false, "", true);
                        }
                    }
                    // An existing marker's item opens in the editor again; the worksheet shows what is saved there.
                    else if ((currentRow = ReadDataRowByFilter(filter, false)) is not null)
                    {
                        string keyID = currentRow[_keyFld].ToString();
                        // The worksheet is reloaded for the whole parent only when AddEditRecord
                        // returns a non-empty string.
                        if (AddEditRecord(ref keyID, false, false, false, parentKeyID, parentName, true, true).Length > 0)
                            ReloadWorksheetByFilter(_parentKeyFld + " = '" + safeParentKeyID + "'", parentKeyID, false);
                    }
                }
                else
                {
                    // The filter variable is reused to hold a DELETE statement that removes every
                    // item of the parent, whatever its marker, through gData.ExecuteUpdateQuery on
                    // _connString.
                    filter = "DELETE FROM " + _tableName + " WHERE " + _parentKeyFld + " = '" + safeParentKeyID + "'";
                    gData.ExecuteUpdateQuery(_connString, filter, false, false);
                    result = true;
                }
                // Removed items change the parent's totals as saved ones do.
                if (result && !newMarker)
                    gBase.ParentChildRecordSaved(_tableName, _parentTable, parentKeyID);
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                Exception ex2 = ex;

                // On an exception the method returns false; the error goes to the log.
                result = false;
                gLogs.WriteErrorLog("AddEditByImageMarker:\r\n" + ex2.Message, ex2.ToString(), false);
                ProjectData.ClearProjectError();
            }

            return result;
        }

    }
}
