/*
 * Defines the Inventory table for the shared objTbl framework and adds its photo import and
 * image-marker tools. The constructor fills pipe-delimited, position-matched strings that describe
 * each column's name, label, type, length, format, rules, control and group. InitializeDesign
 * copies them into the base fields and builds an empty table. The overrides then use those base
 * fields. RunToolsOption sends option-button clicks and control actions to ImportImages,
 * RebuildMarkers or the lookup helpers. Marker edits on the image go to objInventoryItems, whose
 * rows store this record's key in Inventory_KeyID.
 */
namespace BaseCode6
{
    using Microsoft.VisualBasic;
    using Microsoft.VisualBasic.CompilerServices;
    using System.Collections;
    using System.Data;
    using System.Windows.Forms;

    /// <summary>
    /// Each override catches its own exceptions, writes them to gLogs and returns normally, so
    /// callers see a default result (false or no action) rather than an exception.
    /// </summary>
    internal class objInventory : objTbl
    {
        private string _tableNameEx;
        /// <summary>
        /// The field strings below are parallel lists split on '|'. Entry n of every list describes
        /// field n of this list. Each has 22 entries here, so adding or removing a field means
        /// editing every list at the same position.
        /// </summary>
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
        private string _newButtonOptionsEX;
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

        #region NEW ADD/EDIT CONTROLS
        public objInventory()
        {
            //Initialize Table data
            _tableNameEx = "Inventory";

            //Setup each field by name, data type, and blank if they can be null
            _fldNamesEx = "KeyID|IsActive|IsDeleted|IsEdited|Editor|EditDate|Reference_No|Picture_Taken_Date|Location_Name|Photo_Title|Group_Description|Number_of_Items|Total_Value|Entry_Status|Category_1|Category_2|Category_3|Comments|Image_1|Image_1_M|Display_Value|Inventory_ID";
            // The empty labels at Picture_Taken_Date and Total_Value follow the combined labels
            // "Ref. No. / Photo Date" and "No. of Items / Total Value". These line up with the
            // "1+" group marks on Reference_No and IsActive and the "2+" mark on Number_of_Items.
            _fldLabelsEx = "System Key|Record Is Active|Marked for Deletion|Is Edited|Last Editor|Last Edited On|Ref. No. / Photo Date||Location|Photo Title|Photo Description|No. of Items / Total Value||Entry Complete|Category (1)|Category (2)|Category (3)|Comments|Photo|Markers|Display Value|Inventory ID";
            // The same positional order holds here. Picture_Taken_Date is DATETIME, matching the
            // DateTime that ImportImages writes, and Image_1 is IMAGE, matching the byte data read
            // from the file.
            _fldTypesEx = "VARCHAR|VARCHAR|VARCHAR|VARCHAR|VARCHAR|NUMERIC|VARCHAR|DATETIME|VARCHAR|VARCHAR|VARCHAR|INT|NUMERIC|VARCHAR|VARCHAR|VARCHAR|VARCHAR|TEXT|IMAGE|TEXT|VARCHAR|VARCHAR";
            _fldLengthsEx = "50|4|4|4|50|0|20|0|50|50|255|0|0|4|50|50|50|0|0|0|255|255";
            // Entries 0 to 5 are the system fields. n0 and n2 fall on Number_of_Items and
            // Total_Value, and image-m falls on Image_1.
            _fldFormatsEx = "sys|sys|sys|sys|sys|sys||||||n0|n2||||||image-m|||";
            // Only Location_Name and Photo_Title are marked required. ImportImages fills both from
            // the folder and file name, so imported rows can pass validation.
            _fldRequiredEx = "||||||||x|x||||||||||||";
            // KeyID, IsEdited, Editor, EditDate, Image_1_M, Display_Value and Inventory_ID have no
            // x. All other fields have one.
            _fldVisibleEx = "|x|x||||x|x|x|x|x|x|x|x|x|x|x|x|x|||";
            // Number_of_Items and Total_Value are sums over the child rows that are not deleted,
            // with [KeyID] replaced by this record's key. Display_Value and Inventory_ID follow
            // their templates, so Location "Kitchen", title "Toaster" and ref 100001 give
            // "Toaster - 100001" and, in the navigator, "Kitchen - Toaster (100001)".
            _fldCalcsEx = "|@DEFAULT(Yes)|@DEFAULT(No)|@DEFAULT(Yes)|@EDITOR|@EDITDATENUM||@PHOTODATETIME(Image_1)||||SELECT SUM(Item_Quantity) FROM Inventory_Items WHERE Inventory_KeyID = \'[KeyID]\' AND IsDeleted = \'No\'|SELECT SUM(Appraised_Value) FROM Inventory_Items WHERE Inventory_KeyID = \'[KeyID]\' AND IsDeleted = \'No\'|@DEFAULT(No)|||||||[Photo_Title] - [Reference_No]|[Location_Name] - [Photo_Title] ([Reference_No])";
            // No entry is cbo-refresh, so the loop in FillLists finds no field to preload through
            // RunToolsOption. The three totals-related fields (Reference_No, Number_of_Items,
            // Total_Value) are txt-ro, which fits because their values come from auto-numbering or
            // the calc queries.
            _fldControlsEx = "txt|chktxt|chktxt|txt|txt|txt|txt-ro|txt|cbo-add|txt|txt-m|txt-ro|txt-ro|chktxt|cbo-add|cbo-add|cbo-add|txt-mmm|txt|txt-img-m|txt|txt";
            _fldButtonsEx = "|||||||||||||||||||||";
            _fldWidthsEx = "1|1|1|1|1|1|1|1|1|1|1|1|1|1|1|1|1|1|1|1|1|1";
            // Group marks fall on IsActive and Reference_No ("1+") and on Number_of_Items ("2+").
            // Every other position is empty.
            _fldGroupsEx = "|1+|||||1+|||||2+||||||||||";
            _fldSectionsEx = "|||||||||||||||||||||";

            //Other Control Settings and defaults
            _navigatorFldEx = "Inventory_ID";
            _dupCheckFldEx = "Inventory_ID"; // warn if user enters a duplicate value for this field
            _copyFieldEx = "Photo_Title";  // for new entries clone control value from this field
            _colorFldEx = "IsActive";
            // Besides the color field IsActive, these are the fields listed for coloring. All of
            // them except IsActive are combo or status fields with a small set of repeated values.
            _colorFieldsEx = "IsActive|Entry_Status|Location_Name|Category_1|Category_2|Category_3";
            _autoNumFieldEx = "Reference_No";
            // Reference_No is numbered automatically from this start value, so the first record
            // gets the number after it, 100001.
            _autoNumStartEx = 100000;
            // Image_1 is the field named for the second column. Its markers are the ones
            // RebuildMarkers and ImageMarkerUpdated work on.
            _column2FieldEx = "Image_1";
            _crossLinkFldEx = "";
            _newButtonOptionsEX = "";
            // Records sort first by location, then by title, then by reference number, so photos
            // from one folder import stay together.
            _defSortEx = "Location_Name ASC, Photo_Title ASC, Reference_No ASC";
            // The label template has three '|' parts, each using the same [Field] placeholders as
            // the calc templates.
            _defLabelTemplateEx = "[Location_Name] - [Reference_No]|[Photo_Title]|[Category_1], [Category_2], [Category_3]";
            _formTitleEx = "Inventory";
            _defaultColumnWidthEx = 280;
            _defaultColumnWidthEx2 = 420;
            // Every name here also appears in the field list. Number_of_Items and Total_Value are
            // filterable even though the calc queries produce them.
            _filterFieldsEx = "IsActive|Entry_Status|Picture_Taken_Date|Location_Name|Category_1|Category_2|Category_3|Number_of_Items|Total_Value";
            _allowEnterToTabDownEx = false;

            // Inventory has no parent table. Case 200 and case 300 in RunToolsOption only act when
            // the field is _parentNavFld, and they then read from this empty table name.
            _parentTableEx = "";
            // Inventory_KeyID is the column in Inventory_Items rows that holds this record's
            // KeyID. ImageMarkerUpdated and RebuildMarkers build their item filters from it, and
            // the calc queries on Number_of_Items and Total_Value use the same column.
            _parentKeyFldEx = "Inventory_KeyID";
            _parentNavFldEx = "Inventory_ID";

            // child tables that get this table's key value
            _childTablesEx = "Inventory_Items";
            // optional extra buttons to display on the datasheet module options pull-down
            _optionBtnsEx = "Import Images+|Redraw Markers/|-|Update " + this._navigatorFldEx + " Names+";
            // The datasheet and the form share one button list.
            _optionSheetBtnsEx = _optionBtnsEx;

            _newItemOptionsEx = "";
        }

        /// <summary>
        /// Must run before the base class uses any field definition, because FillLists and
        /// ValidateDataRow read the base copies (_fldNames, _fldControls and others), not the Ex
        /// fields.
        /// </summary>
        override internal void InitializeDesign()
        {
            try
            {
                // With this false, editing is tied to having a parent key, even though
                // _parentTable is empty for Inventory.
                this._allowEditWithoutParentKey = false;
                //Set global data object values
                this._tableName = this._tableNameEx;
                this._fldNames = this._fldNamesEx;
                this._fldLabels = this._fldLabelsEx;
                this._fldTypes = this._fldTypesEx;
                this._fldLengths = this._fldLengthsEx;
                this._fldFormats = this._fldFormatsEx;
                this._fldRequired = this._fldRequiredEx;
                this._fldVisible = this._fldVisibleEx;
                this._fldCalcs = this._fldCalcsEx;
                this._fldControls = this._fldControlsEx;
                this._fldButtons = this._fldButtonsEx;
                this._fldWidths = this._fldWidthsEx;
                this._fldGroups = this._fldGroupsEx;
                this._fldSections = this._fldSectionsEx;
                this._navigatorFld = this._navigatorFldEx;
                this._copyField = this._copyFieldEx;
                this._dupCheckFld = this._dupCheckFldEx;
                this._colorFld = this._colorFldEx;
                this._colorFields = this._colorFieldsEx;
                this._autoNumField = this._autoNumFieldEx;
                this._autoNumStart = this._autoNumStartEx;
                this._column2Field = this._column2FieldEx;
                this._defSort = this._defSortEx;
                this._defLabelTemplate = this._defLabelTemplateEx;
                this._formTitle = this._formTitleEx;
                this._defaultColumnWidth = this._defaultColumnWidthEx;
                this._defaultColumnWidth2 = this._defaultColumnWidthEx2;
                this._filterFields = this._filterFieldsEx;
                this._crossLinkFld = this._crossLinkFldEx;
                this._parentTable = this._parentTableEx;
                this._parentKeyFld = this._parentKeyFldEx;
                this._parentNavFld = this._parentNavFldEx;
                this._childTables = this._childTablesEx;
                this._optionBtns = this._optionBtnsEx;
                this._optionSheetBtns = this._optionSheetBtnsEx;
                this._newItemOptions = this._newItemOptionsEx;
                this._altSectionKey = "";
                this._allowEnterToTabDown = this._allowEnterToTabDownEx;
                //If data doesnt exist yet, create a blank row object

                if (this._newTbl == null)
                {
                    // The empty table is built only once. A later call keeps the existing _newTbl,
                    // so changing _fldNames after the first call does not reshape it.
                    this._newTbl = mData.CreateEmptyTable(ref this._fldNames, ref this._fldTypes, this._tableName, false);
                }
            }
            catch (System.Exception ex)
            {
                // On failure the error is logged and the design may be only partly copied, because
                // the assignments above run in order and stop at the throw.
                ProjectData.SetProjectError(ex);
                System.Exception m = ex;
                gLogs.WriteToLog(ref m, true, "");
                ProjectData.ClearProjectError();
            }
        }

        /// <summary>
        /// Every table object here reads the connection string from mData, so Inventory holds no
        /// connection of its own.
        /// </summary>
        override internal string ActiveConnection()
        {
            return mData.CurrentConnectionString;
        }

        /// <summary>
        /// Releases nothing. The try block only clears the Visual Basic project error and sets a
        /// local return code, and argiExitValue stays 0, so the final ClearProjectError never runs.
        /// </summary>
        override internal void CloseTableObject()
        {
            int argiRetValue = 0;
            int argiExitValue = 0;
            try
            {
                {
                    ProjectData.ClearProjectError();
                    argiRetValue = -2;
                }
            }
            catch (System.Exception ex) when (ex != null && argiRetValue != 0 && argiExitValue == 0)
            {
                ProjectData.SetProjectError(ex);
            }
            if (argiExitValue != 0)
            {
                ProjectData.ClearProjectError();
            }
        }

        /// <summary>
        /// Walks the field and control lists together and collects fields whose control is
        /// cbo-refresh or cbo-refresh- into dList. For each one it first asks RunToolsOption
        /// (action 300) to reload that list from a query. It then gives dList to FillListBoxes to
        /// fill the remaining combo boxes.
        /// </summary>
        override internal void FillLists(ref ctrlFlds cFlds)
        {
            ArrayList aList = new ArrayList();
            ArrayList dList = new ArrayList();
            string[] Flds = _fldNames.Split('|');
            string[] Ctrls = _fldControls.Split('|');
            try
            {
                _ = mData.FILTER_ACTIVE;

                string currCtrl = "";
                bool useColors = true;
                bool addBlank = true;
                int lupper = 0;
                // The loop bound comes from the control list but also indexes the field list. Both
                // lists must therefore have the same count, or Flds[lupper] throws and the whole
                // fill is logged and skipped.
                int u = Ctrls.GetUpperBound(0);
                lupper = 0;
                while (lupper <= u)
                {
                    currCtrl = Flds[lupper];
                    useColors = true;
                    addBlank = true;
                    if (Operators.CompareString(Ctrls[lupper], "cbo-refresh", false) == 0 | Operators.CompareString(Ctrls[lupper], "cbo-refresh-", false) == 0)
                    {
                        // these values are created by a query to other tables, reads them at form load so we dont have to do this every time
                        this.RunToolsOption(currCtrl, "", "", 300, "");
                    }
                    else
                    {
                        currCtrl = "";
                    }

                    // A non-refresh control sets currCtrl to "", so only refresh fields are added
                    // to dList. aList is never filled in this method, so the FillComboListBox
                    // branch does not run here.
                    if (currCtrl.Length > 0)
                    {
                        dList.Add(currCtrl);
                        if (aList != null && aList.Count > 0)
                        {
                            cFlds.FillComboListBox(aList, currCtrl, useColors, addBlank);
                            aList.Clear();
                        }
                    }

                    lupper = checked(lupper + 1);
                }
                // fills the combobox fields listed in dList
                this.FillListBoxes(ref cFlds, ref dList);
            }
            catch (System.Exception ex)
            {
                ProjectData.SetProjectError(ex);
                System.Exception ee = ex;
                gLogs.WriteToLog(ref ee, true, "");
                ProjectData.ClearProjectError();
            }
            finally
            {
                if (aList != null)
                {
                    aList.Clear();
                    aList = null;
                }

                if (dList != null)
                {
                    dList.Clear();
                    dList = null;
                }

                Flds = null;
                Ctrls = null;
            }
        }

        /// <summary>
        /// Named option buttons are matched first, by exact, case-sensitive text without the menu
        /// suffix. Only when buttonText matches none of them does ctrlAction choose a control
        /// action: 100 for new records, 200 for lookups, 300 for list loading, 400 for field value
        /// checks and 800 for the color picker. The method returns false in every path.
        /// </summary>
        override internal bool RunToolsOption(string fieldName, string buttonText, string fieldValue, int ctrlAction, string currentKeyID)
        {
            bool ret = false;
            string filterActive = mData.FILTER_ACTIVE;
            try
            {
                if (Operators.CompareString(buttonText, "Import Images", false) == 0)
                {
                    // The navigator is reloaded only when at least one image was saved, since
                    // ImportImages returns true only then.
                    if (this.ImportImages())
                    {
                        this.LoadNavigator(true, true, 0, "", "", true, true);
                    }
                }
                else if (Operators.CompareString(buttonText, "Redraw Markers", false) == 0)
                {
                    if (MessageBox.Show("This will rebuild any missing markers on this image. Do you want to continue?", "Rebuild Markers?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        this.RebuildMarkers();
                    }
                }
                else if (Operators.CompareString(buttonText, "Update " + this._navigatorFldEx + " Names", false) == 0)
                {
                    // Passes true to ChildTablesUpdateParentID, so child rows are refreshed
                    // against this table's navigator values, which are the Inventory_ID names the
                    // button refers to.
                    this.ChildTablesUpdateParentID(true);
                }
                else
                {
                    // An unlisted action code falls through the switch and does nothing.
                    switch (ctrlAction)
                    {
                        // ---LOAD CONTROL DATA-----------------------------------------
                        case 100:
                            {
                                // called when adding a new record, use to copy the data from the previous record that the user may want to copy
                                break;
                            }
                        // When the edited field is the parent navigator field, the entered value
                        // is turned into the parent's key, and that key is written into
                        // _parentKeyFld on the form. An empty value leaves lookupKeyVal as "", so
                        // the key field is cleared rather than kept.
                        case 200:
                            {
                                // Load external lookup options; pass in the field value, use that to look up any value from the lookup and update the other linked field
                                string lookupTable = "";
                                string lookupValue = "";
                                string lookupKeyVal = "";
                                if (Operators.CompareString(fieldName, this._parentNavFld, false) == 0)
                                {
                                    lookupTable = this._parentTable;
                                    lookupValue = this._parentKeyFld;

                                    // read the external lookup-key ID *from* the find value they just entered in the find behind the control; if these field names are diff make sure to change them manually by fldname:
                                    if (fieldValue.Length > 0)
                                    {
                                        // fieldValue must not be null, since its Length is read
                                        // first. A null value throws, and the exception is logged
                                        // with false returned.
                                        lookupKeyVal = gBase.ReadKeyByNavigatorValue(lookupTable, fieldName, fieldValue, false);
                                    }
                                    // Fill in the **child table key field** with the value we found from the lookup table, user will expect for the other key value to match (following line)
                                    this._cFlds.SetFieldValue(lookupKeyVal, lookupValue, "");
                                }

                                break;
                            }
                        // Called from FillLists at load time. The list is read with the
                        // active-record filter and replaces the combo's items, with colors and a
                        // leading blank enabled.
                        case 300:
                            {
                                // refills the list from a query at load time
                                ArrayList fillList = new ArrayList();
                                if (Operators.CompareString(fieldName, this._parentNavFld, false) == 0)
                                {
                                    fillList = gBase.ReadFieldList(this._parentTable, fieldName, filterActive, "", false, false);
                                    this._cFlds.FillComboListBox(fillList, fieldName, true, true);
                                    fillList.Clear();
                                }

                                break;
                            }
                        // Reads the value's length and does nothing else, so a null fieldValue
                        // throws here and is logged.
                        case 400:
                            {
                                int lenFldVal = fieldValue.Length;
                                break;
                            }

                        // ---OPEN FORMS-----------------------------------------------
                        case 800:
                            {
                                // opens a colorpicker dialog, for use with a field to be used for colors
                                gBase.ShowColorDialog(this._cFlds, fieldName, fieldValue);
                                break;
                            }
                    }
                }
            }
            catch (System.Exception ex)
            {
                ProjectData.SetProjectError(ex);
                System.Exception exc = ex;
                gLogs.WriteToLog(ref exc, true, "");
                ret = false;
                ProjectData.ClearProjectError();
            }
            return ret;
        }

        /// <summary>
        /// Delegates to gBase.ValidateInput with every parallel field list. A thrown exception
        /// counts as a failed validation, so the row is treated as invalid, not accepted.
        /// </summary>
        override internal bool ValidateDataRow(ref System.Data.DataRow dRow, bool isNewRecord, bool promptUser)
        {
            bool ret = false;
            try
            {
                // dRow is passed by reference, so ValidateInput can replace or change the row the
                // caller holds.
                ret = gBase.ValidateInput(ref dRow, this._fldNames, this._fldTypes, this._fldLabels, this._fldFormats, this._fldLengths, this._fldRequired, this._fldCalcs, this._fldControls, isNewRecord, promptUser);
            }
            catch (System.Exception ex)
            {
                ProjectData.SetProjectError(ex);
                System.Exception exc = ex;
                gLogs.WriteToLog(ref exc, true, "");
                ret = false;
                ProjectData.ClearProjectError();
            }
            return ret;
        }

        /// <summary>
        /// Only clearing the image does anything. Loading a new image leaves the date and markers
        /// as they are.
        /// </summary>
        override internal void ImageChanged(bool imageCleared, string fieldName)
        {
            try
            {
                // all we need to do is clear the metadata fields and the drawing marker coords
                if (imageCleared)
                {
                    // Picture_Taken_Date is cleared because its calc (@PHOTODATETIME(Image_1))
                    // depends on the removed image. Image_1_M holds the marker data drawn on
                    // Image_1.
                    this._cFlds.SetFieldValue("", "Picture_Taken_Date", "");
                    this._cFlds.SetFieldValue("", "Image_1_M", "");
                    string markerNumber = "";
                    // An empty markerNumber sends ImageMarkerUpdated into its add/edit/delete
                    // branch, so the item rows tied to the old image markers are handled through
                    // objInventoryItems.
                    this.ImageMarkerUpdated(ref markerNumber, false, false, fieldName);
                }
            }
            catch (System.Exception ex)
            {
                ProjectData.SetProjectError(ex);
                System.Exception exc = ex;
                gLogs.WriteToLog(ref exc, true, "");
                ProjectData.ClearProjectError();
            }
        }

        /// <summary>
        /// Syncs Inventory_Items rows with markers drawn on this record's image. The current
        /// record's key and navigator value are read before the try block and passed to
        /// AddEditByImageMarker, so each item is tied to this Inventory record.
        /// </summary>
        override internal void ImageMarkerUpdated(ref string markerNumber, bool newMarker, bool markerDeleted, string fieldName)
        {
            bool ret = false;
            // If the Inventory_Items object cannot be obtained, nothing below runs and the marker
            // change affects the image only.
            objInventoryItems objInventoryItems = (objInventoryItems)(object)gBase.ReferenceToTableObject(ref ret, gApp._tblInventoryItems);
            string thisKeyValue = this._cFlds.GetFieldValue(this._keyFld);
            string thisNavValue = this._cFlds.GetFieldValue(this._navigatorFld);
            try
            {
                // returns code to focus in on the detail tables involved, and add/edit/delete cooresponding child records
                if (objInventoryItems != null)
                {
                    // An empty marker number, a new marker or a deleted marker all go through the
                    // add/edit path. Only a click on an existing, numbered marker takes the else
                    // branch.
                    if (markerNumber.Length == 0 | newMarker | markerDeleted)
                    {
                        if (objInventoryItems.AddEditByImageMarker(markerNumber, newMarker, markerDeleted, thisNavValue, thisKeyValue))
                        {
                            // The worksheet is reloaded only when AddEditByImageMarker reports a
                            // change. The filter doubles single quotes, so a key O'B becomes
                            // Inventory_KeyID = 'O''B'.
                            objInventoryItems.ReloadWorksheetByFilter(this._parentKeyFld + " = \'" + (thisKeyValue ?? "").Replace("'", "''") + "\'", thisKeyValue, false);
                        }
                    }
                    else
                    {
                        // when an existing marker is clicked on (like to change its value)...we know to just open that record up again
                        string navVal = this._cFlds.GetFieldValue(fieldName);
                        // Copies the clicked field's current value into Image_1_M before reopening
                        // the item, so the stored marker data matches what the image control
                        // shows.
                        this._cFlds.SetFieldValue(navVal, "Image_1_M", "");
                        objInventoryItems.AddEditByImageMarker(markerNumber, false, false, thisNavValue, thisKeyValue);
                    }
                }
            }
            catch (System.Exception ex)
            {
                ProjectData.SetProjectError(ex);
                System.Exception exc = ex;
                gLogs.WriteToLog(ref exc, true, "");
                ProjectData.ClearProjectError();
            }
        }
        #endregion

        #region IMPORTIMAGES
        /// <summary>
        /// Creates one Inventory record per image file in a chosen folder. It returns true only if
        /// at least one record was saved, and false if the folder dialog was cancelled, no file was
        /// an image, or an exception occurred.
        /// </summary>
        private bool ImportImages()
        {
            bool isOkay = false;
            // The last folder used is stored per table name, so Inventory and other tables
            // remember their import folders separately.
            string fldPath = gPrefs.UserPrefRead("ImportImages-" + this._tableName, "LastPath", false);
            string filePath = gDialogs.ShowOpenFolder("Choose the folder that has the images", fldPath);

            // setup image resizing
            string groupDesc = "<<PLEASE UPDATE>>";
            int maxW = 0;
            int maxH = 0;
            bool doResize = true;
            string imageField = "Picture_Taken_Date";
            int imgCnt = 0;
            int fileIdx = 0;
            try
            {
                // An empty path means the dialog was cancelled, so nothing is saved or imported
                // and the method returns false.
                if (filePath.Length > 0)
                {
                    gPrefs.UserPrefSave("ImportImages-" + this._tableName, "LastPath", filePath, false);
                    // max size of these images are in preferences
                    gImages.ImageResizeValues(ref maxW, ref maxH);
                    // A maximum width of 0 turns resizing off, and the original file bytes are
                    // stored unchanged.
                    doResize = maxW > 0;
                    string[] imgFiles = System.IO.Directory.GetFiles(filePath);
                    if (imgFiles != null)
                    {
                        // Sorting by file name makes records get created, and auto-numbered, in
                        // name order. Directory.GetFiles alone gives no guaranteed order.
                        System.Array.Sort(imgFiles);
                        // Set for the length of the loop and reset in finally, so an exception
                        // cannot leave the table stuck in import mode.
                        this._isImporting = true;
                        int uFiles = imgFiles.GetUpperBound(0);
                        for (fileIdx = 0; fileIdx <= uFiles; fileIdx = checked(fileIdx + 1))
                        {
                            // The counter is 1-based for display: the first of 12 files shows
                            // "Processing 1 of 12...".
                            gWait.ShowProgressBar("Processing " + checked(fileIdx + 1).ToString() + " of " + imgFiles.Length.ToString() + "...");
                            var imgPath = imgFiles[fileIdx].Trim();
                            // Files that are not images are skipped without creating a record.
                            if (gFiles.FileIsImageFile(imgPath) == "Yes")
                            {
                                string fileName = "";
                                var dR = this.CreateNewRecord(true, false);
                                var prodName = System.IO.Path.GetFileNameWithoutExtension(imgPath);
                                // The last folder segment becomes the location.
                                // "C:\Photos\Kitchen\" trims to "C:\Photos\Kitchen" and yields
                                // "Kitchen". With no separator, LastIndexOfAny returns -1, so the
                                // whole string is kept.
                                var folderName = filePath.TrimEnd('\\', '/');
                                folderName = folderName.Substring(folderName.LastIndexOfAny(new[] { '\\', '/' }) + 1);

                                // When resizing is on, the stored bytes come from the resized
                                // copy. An empty file name from the resize skips this file's save
                                // below.
                                fileName = doResize ? gImages.ResizeImageToNewFile(imgPath, maxW, maxH) : imgPath;

                                // see if we can assign a date to the photo taken field
                                if (imageField.Length > 0)
                                {
                                    // The date is read from the original file, not the resized
                                    // copy, and is set only when it parses as a date. Otherwise
                                    // the field keeps its default.
                                    var imgDate = gImages.PhotoDateTaken(imgPath);
                                    if (imgDate.Length > 0)
                                    {
                                        if (Information.IsDate(imgDate))
                                        { dR[imageField] = Conversions.ToDate(imgDate); }
                                    }
                                }

                                // The record is filled and saved only when there is a file to
                                // read, so a failed resize creates no saved row.
                                if (fileName.Length > 0)
                                {
                                    // the program should convert this automatically based on the database field type
                                    dR["Image_1"] = gFiles.ReadBinaryFile(fileName);
                                    dR["Location_Name"] = folderName;
                                    dR["Photo_Title"] = prodName;
                                    dR["Group_Description"] = groupDesc;
                                    dR["Number_of_Items"] = 0;
                                    dR["Total_Value"] = 0;
                                    dR["Entry_Status"] = "No";
                                    dR["Category_1"] = "";
                                    dR["Category_2"] = "";
                                    dR["Category_3"] = "";
                                    dR["Image_1_M"] = "";
                                    // The comment records the source folder and the import day in
                                    // the short date format of the current culture.
                                    dR["Comments"] = "Imported from " + filePath + " on " + System.DateTime.Today.ToShortDateString() + ".";

                                    // The image counts as imported only if SaveDataRow reports a
                                    // positive result. Failed saves lower the final count but do
                                    // not stop the loop.
                                    if (this.SaveDataRow(ref dR, true, false, true) > 0)
                                    {
                                        imgCnt = checked(imgCnt + 1);
                                        // no image markers needed at this point
                                    }

                                }
                                dR = null;
                            }
                        }
                        imgFiles = null;
                        gWait.ShowProgressBar("");
                        // This message also appears when the folder holds image files but none of
                        // them saved, because the text depends only on imgCnt.
                        string cMessage = "No Image files found in the folder " + filePath + ".";

                        if (imgCnt > 0)
                        {
                            isOkay = true;
                            cMessage = imgCnt.ToString() + " Images imported into " + this._tableName + ".";
                            this.LoadNavigator(true, true, 0, "", "", true, false);
                        }
                        // The final argument is true when nothing was imported, so the
                        // empty-folder message is logged as an error.
                        gLogs.WriteErrorLog(cMessage, "", !isOkay);
                    }
                }
            }
            catch (System.Exception ex)
            {
                ProjectData.SetProjectError(ex);
                System.Exception efile = ex;
                isOkay = false;
                gLogs.WriteToLog(ref efile, true, "");
                ProjectData.ClearProjectError();
            }
            finally
            {
                // Clears the progress bar even when the loop throws part way through.
                gWait.ShowProgressBar("");
                this._isImporting = false;
            }

            return isOkay;
        }

        /// <summary>
        /// Redraws Image_1 markers from the Inventory_Items rows of the current record. It clears
        /// the existing markers and adds one per row whose Marker_No is numeric, placing each one
        /// further down the diagonal.
        /// </summary>
        private void RebuildMarkers()
        {
            string thisKeyValue = this._cFlds.GetFieldValue(this._keyFld);
            int nY = 0;
            int nX = 0;
            int nOffset = 20;
            // offset is the distance marker x/y places
            int nCnt = 0;
            try
            {
                // An empty key skips the read, leaves nCnt at 0 and shows the "no Detail records"
                // message.
                if (thisKeyValue.Length > 0)
                {
                    // The key is quoted with single quotes doubled, so a key O'B becomes
                    // Inventory_KeyID = 'O''B'.
                    var dt5 = gBase.ReadTableData(gApp._tblInventoryItems, false, 0, this._parentKeyFld + " = \'" + thisKeyValue.Replace("'", "''") + "\'", "", false, false);
                    if (dt5 != null && dt5.Rows.Count > 0)
                    {
                        // Markers are cleared only when child rows exist. With no rows, the image
                        // keeps whatever markers it already has.
                        this._cFlds.SetImageMarkers("", "Image_1");
                        foreach (DataRow dR in dt5.Rows)
                        {
                            // having text in this field doesnt mean it can be converted to a number so we test
                            if ((Information.IsNumeric(dR["Marker_No"].ToString())))
                            {
                                // increase X/Y location by a predetermined offset
                                nY = checked(nY + nOffset);
                                nX = checked(nX + nOffset);
                                // Rows with a non-numeric Marker_No are skipped without moving the
                                // position, so the next numeric row still takes the next step of
                                // 20.
                                nCnt = checked(nCnt + 1);
                                // Markers take the stored Marker_No value; the third numeric row
                                // is placed at (60,60).
                                this._cFlds.AddMarker("Image_1", Conversions.ToInteger(dR["Marker_No"].ToString()), nX, nY);
                            }
                        }
                    }
                }
                // The count covers only rows that produced a marker. Rows that exist but all have
                // non-numeric numbers still show the not-found message.
                if (nCnt == 0)
                {
                    MessageBox.Show("There are no Detail records for this image.", "Data Not Found", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                else
                {
                    Interaction.Beep();
                }
            }
            catch (System.Exception ex)
            {
                ProjectData.SetProjectError(ex);
                System.Exception exc = ex;
                gLogs.WriteToLog(ref exc, true, "");
                ProjectData.ClearProjectError();
            }
        }
        #endregion
    }
}
