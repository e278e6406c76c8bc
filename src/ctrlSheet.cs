/*
 * Shows a table's rows in a grid under a tool strip and turns each button or menu click into an
 * event for whatever subscribes, doing no data work itself. Handlers must be attached before
 * InitializeControl runs, because it shows or hides items by whether their event has a listener.
 * InitializeControl also splits the pipe-delimited design lists into parallel per-field arrays.
 * LoadDataByParent raises _RequestLoadData and binds the returned table through LoadDataTable. The
 * key helpers read key values back from the bound rows, and every later request passes on those
 * keys, the stored filter or the deleted-view flag.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace BaseCode6
{
    /// <summary>
    /// Worksheet: a grid of a table's rows with a tool strip. It reads nothing itself; every action
    /// is raised as a Request… event that the table object (objTbl) carries out.
    /// </summary>
    internal class ctrlSheet : UserControl
    {
        /// <summary>
        /// The handler is expected to fill dtTbl; LoadDataByParent passes null and binds a table
        /// only if the handler replaced it.
        /// </summary>
        internal delegate void _RequestLoadDataEventHandler(ref DataTable dtTbl, string navigatorFilter, bool isDeletedView);
        internal delegate void _ClosePageEventHandler();
        internal delegate void _RequestOptionClickedEventHandler(string buttonText, string currentKeyID);
        internal delegate void _RequestNewItemClickedEventHandler(string newItemOption);
        internal delegate void _RequestBatchEditEventHandler(ArrayList keyList);
        internal delegate void _RequestShowWorksheetEventHandler(string navigatorFilter);
        internal delegate void _RequestShowPageViewEventHandler(string currentKeyID, string navigatorFilter);
        internal delegate void _RequestCopyRecordEventHandler(string currentKeyID);
        internal delegate void _RequestPrintReportsEventHandler(ArrayList keyList);
        internal delegate void _RequestTextSearchEventHandler(string searchText);
        internal delegate void _RequestDeduplicateTableEventHandler(string navigatorFilter);
        internal delegate void _RequestCustomEditEventHandler(string currentKeyID);
        internal delegate void _RequestEditEventHandler(string currentKeyID);
        internal delegate void _RequestExportDataEventHandler();
        internal delegate void _RequestImportDataEventHandler();
        internal delegate void _RequestRenumberAutoNumberFieldEventHandler(ArrayList keyList);
        internal delegate void _RequestSwapAutoNumberValuesEventHandler(string keyID1, string keyID2);
        internal delegate void _RequestViewReadOnlyFormEventHandler(string currentKeyID);
        internal delegate void _RequestResaveTableEventHandler(string navigatorFilter);
        internal delegate void _RequestTextFormattingEventHandler(ArrayList keyList, string fieldName, string formatType);
        internal delegate void _RequestToggleYesNoEventHandler(ArrayList keyList, string fieldName);
        internal delegate void _RequestSplitEntryEditEventHandler(string currentKeyID);
        internal delegate void _RequestSplitEntryDeleteEventHandler(ArrayList keyList);

        /// <summary>
        /// Each event is raised with a null check or ?., so an event with no subscriber does
        /// nothing when its item is clicked.
        /// </summary>
        internal event _RequestLoadDataEventHandler _RequestLoadData;
        internal event _ClosePageEventHandler _ClosePage;
        internal event _RequestOptionClickedEventHandler _RequestOptionClicked;
        internal event _RequestNewItemClickedEventHandler _RequestNewItemClicked;
        internal event _RequestBatchEditEventHandler _RequestBatchEdit;
        internal event _RequestShowWorksheetEventHandler _RequestShowWorksheet;
        internal event _RequestShowPageViewEventHandler _RequestShowPageView;
        internal event _RequestCopyRecordEventHandler _RequestCopyRecord;
        internal event _RequestPrintReportsEventHandler _RequestPrintReports;
        internal event _RequestTextSearchEventHandler _RequestTextSearch;
        internal event _RequestDeduplicateTableEventHandler _RequestDeduplicateTable;
        internal event _RequestCustomEditEventHandler _RequestCustomEdit;
        internal event _RequestEditEventHandler _RequestEdit;
        internal event _RequestExportDataEventHandler _RequestExportData;
        internal event _RequestImportDataEventHandler _RequestImportData;
        internal event _RequestRenumberAutoNumberFieldEventHandler _RequestRenumberAutoNumberField;
        internal event _RequestSwapAutoNumberValuesEventHandler _RequestSwapAutoNumberValues;
        internal event _RequestViewReadOnlyFormEventHandler _RequestViewReadOnlyForm;
        internal event _RequestResaveTableEventHandler _RequestResaveTable;
        internal event _RequestTextFormattingEventHandler _RequestTextFormatting;
        internal event _RequestToggleYesNoEventHandler _RequestToggleYesNo;
        internal event _RequestSplitEntryEditEventHandler _RequestSplitEntryEdit;
        internal event _RequestSplitEntryDeleteEventHandler _RequestSplitEntryDelete;

        internal DataGridView grid;
        internal ToolStrip tsMain;
        internal ToolStripButton btnReload, btnEdit, btnSearch, btnPrint, btnAttach, btnPageView, btnClose;
        internal ToolStripItem btnNew;
        internal ToolStripDropDownButton btnOptions;
        internal ToolStripLabel lblInfo;
        private ToolStripMenuItem miShowDeleted, miBatch, miCopy, miView, miCustom, miSplitEdit, miSplitDelete,
            miRenumber, miSwap, miToggle, miFormat, miExport, miImport, miDedup, miResave;

        /// <summary>
        /// When set, InitializeControl skips the first load if the parent filter is empty.
        /// </summary>
        internal bool _isChildWorksheet;
        /// <summary>
        /// _hasDesign is true when field names were supplied; it gates editing items, the Options
        /// button and design-based columns.
        /// </summary>
        private bool _isOnTabControl, _isDeletedView, _isRunningTextSearch, _isReadOnly, _hasDesign;
        private string _parentKeyID = "", _parentFieldName = "", _currentFilter = "";
        private string _tableName = "", _keyFld = "", _navFld = "", _defSort = "", _autoNumField = "", _newItemOptions = "";
        /// <summary>
        /// Parallel arrays: index i describes the same field in each. Fit pads them to the length
        /// of _names, so an index from IndexOf is in range for all of them.
        /// </summary>
        private string[] _names = new string[0], _headers = new string[0], _types = new string[0], _formats = new string[0],
            _visible = new string[0], _controls = new string[0];
        /// <summary>
        /// The table last passed to LoadDataTable, null included; CloseControl clears it.
        /// </summary>
        private DataTable _dt;

        public ctrlSheet()
        {
            InitializeComponent();
            // Its own binding context lets the grid bind rows before the sheet is placed on a form.
            BindingContext = new BindingContext();
        }

        /// <summary>
        /// Builds a read-only, full-row, multi-select grid and the tool strip, wiring each item to
        /// a lambda. The Show Deleted handler reads Checked before anything changes it: a checked
        /// item switches to the undeleted view, an unchecked one to the deleted view, and then the
        /// rows reload. Print passes every row's key when none is selected. btnNew is a placeholder
        /// that InitializeControl replaces.
        /// </summary>
        private void InitializeComponent()
        {
            grid = new DataGridView
            {
                Dock = DockStyle.Fill, AutoGenerateColumns = false, ReadOnly = true, AllowUserToAddRows = false,
                AllowUserToDeleteRows = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect, MultiSelect = true,
                RowHeadersWidth = 24, BackgroundColor = SystemColors.Window
            };
            grid.CellDoubleClick += grid_CellDoubleClick;
            tsMain = new ToolStrip { GripStyle = ToolStripGripStyle.Hidden, Dock = DockStyle.Top };
            btnReload = Button("Reload", "Reload the rows", (s, e) => ReloadData());
            btnEdit = Button("Edit", "Edit the selected row", (s, e) => EditCurrent());
            btnSearch = Button("Text Search", "Search this table's text", (s, e) => RunTextSearch());
            btnPrint = Button("Print", "Print the selected rows (all rows when none is selected)", (s, e) => _RequestPrintReports?.Invoke(SelectedKeys(true)));
            btnAttach = Button("Show Worksheet", "Show this worksheet in its own window", (s, e) => _RequestShowWorksheet?.Invoke(_currentFilter));
            btnPageView = Button("Page View", "Show the selected row on the table's page", (s, e) => _RequestShowPageView?.Invoke(CurrentKey(), _currentFilter));
            btnClose = Button("Close", "Close this worksheet", (s, e) => RequestClosePage());
            btnOptions = new ToolStripDropDownButton("Options");
            ToolStripItemCollection mi = btnOptions.DropDownItems;
            miShowDeleted = Item(mi, "Show Deleted Records", (s, e) => { if (miShowDeleted.Checked) ShowUndeletedView(); else ShowDeletedView(); ReloadData(); });
            mi.Add(new ToolStripSeparator());
            miBatch = Item(mi, "Batch Edit Selected Rows", (s, e) => Raise(_RequestBatchEdit != null, () => _RequestBatchEdit(SelectedKeys(false))));
            miCopy = Item(mi, "Copy Record", (s, e) => Raise(CurrentKey().Length > 0, () => _RequestCopyRecord?.Invoke(CurrentKey())));
            miView = Item(mi, "View Read-Only", (s, e) => Raise(CurrentKey().Length > 0, () => _RequestViewReadOnlyForm?.Invoke(CurrentKey())));
            miCustom = Item(mi, "Custom Edit", (s, e) => Raise(CurrentKey().Length > 0, () => _RequestCustomEdit?.Invoke(CurrentKey())));
            miSplitEdit = Item(mi, "Edit Entry", (s, e) => Raise(CurrentKey().Length > 0, () => _RequestSplitEntryEdit?.Invoke(CurrentKey())));
            miSplitDelete = Item(mi, "Delete Entries", (s, e) => DeleteEntries());
            mi.Add(new ToolStripSeparator());
            miRenumber = Item(mi, "Renumber", (s, e) => Renumber());
            miSwap = Item(mi, "Swap Values", (s, e) => SwapValues());
            miToggle = Item(mi, "Toggle Yes/No Field", (s, e) => ToggleYesNo());
            miFormat = Item(mi, "Text Formatting", null);
            Item(miFormat.DropDownItems, "UPPER CASE", (s, e) => FormatText("upper"));
            Item(miFormat.DropDownItems, "lower case", (s, e) => FormatText("lower"));
            Item(miFormat.DropDownItems, "Proper Case", (s, e) => FormatText("proper"));
            mi.Add(new ToolStripSeparator());
            miExport = Item(mi, "Export Data", (s, e) => _RequestExportData?.Invoke());
            miImport = Item(mi, "Import Data", (s, e) => { _RequestImportData?.Invoke(); });
            miDedup = Item(mi, "Deduplicate", (s, e) => _RequestDeduplicateTable?.Invoke(_currentFilter));
            miResave = Item(mi, "Resave Table", (s, e) => _RequestResaveTable?.Invoke(_currentFilter));
            lblInfo = new ToolStripLabel("") { Alignment = ToolStripItemAlignment.Right };
            btnNew = Button("New", "Add a new row", (s, e) => _RequestNewItemClicked?.Invoke(""));
            tsMain.Items.AddRange(new ToolStripItem[] { btnReload, btnNew, btnEdit, btnSearch, btnPrint, btnAttach, btnPageView, btnOptions, btnClose, lblInfo });
            Controls.Add(grid);
            Controls.Add(tsMain);
            Size = new Size(700, 300);
        }

        /// <summary>
        /// Creates a text-only tool strip button with a tooltip and its click handler.
        /// </summary>
        private static ToolStripButton Button(string text, string tip, EventHandler click)
        {
            ToolStripButton b = new ToolStripButton(text) { ToolTipText = tip, DisplayStyle = ToolStripItemDisplayStyle.Text };
            b.Click += click;
            return b;
        }

        /// <summary>
        /// A null click handler gives a parent item whose submenu is filled afterwards, as Text
        /// Formatting is.
        /// </summary>
        private static ToolStripMenuItem Item(ToolStripItemCollection items, string text, EventHandler click)
        {
            ToolStripMenuItem m = new ToolStripMenuItem(text);
            if (click != null)
                m.Click += click;
            items.Add(m);
            return m;
        }

        /// <summary>
        /// Runs act only when ok is true, otherwise shows the no-selection message; with ok false,
        /// act is never touched, so null may be passed.
        /// </summary>
        private static void Raise(bool ok, Action act)
        {
            if (ok) act();
            else MessageBox.Show("Please select a row first.", "No Selection", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// True only when the user answers Yes.
        /// </summary>
        private static bool Ask(string question)
        {
            return MessageBox.Show(question, "Ready?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
        }

        /// <summary>
        /// Both setters store null as "", so later Length checks never see null.
        /// </summary>
        internal string CurrentParentKeyID { get { return _parentKeyID; } set { _parentKeyID = value ?? ""; } }
        internal string ParentFieldName { get { return _parentFieldName; } set { _parentFieldName = value ?? ""; } }
        internal bool IsChildWorksheet { get { return _isChildWorksheet; } set { _isChildWorksheet = value; } }
        /// <summary>
        /// Setting this also shows or hides Close at once; InitializeControl applies the same rule
        /// again.
        /// </summary>
        internal bool IsOnTabControl { get { return _isOnTabControl; } set { _isOnTabControl = value; btnClose.Visible = !value; } }
        /// <summary>
        /// True only while RunTextSearch is raising the search event.
        /// </summary>
        internal bool IsRunningTextSearch { get { return _isRunningTextSearch; } }
        internal bool IsDeletedView { get { return _isDeletedView; } }
        internal string CurrentFilter { get { return _currentFilter; } }
        internal DataTable CurrentData { get { return _dt; } }

        /// <summary>
        /// Takes the table's design (pipe lists, one entry a field) and its option lists, sets up the
        /// tool strip for them, then loads the rows of parentFilter and selects recordKeyID. A child
        /// worksheet with no parent filter stays empty until its parent is chosen.
        /// </summary>
        internal bool InitializeControl(string parentFilter, string recordKeyID, string tableName, string keyFld, string navigatorFld,
            string fldNames, string fldLabels, string fldTypes, string fldFormats, string fldVisible, string fldControls, string defSort,
            string autoNumField, int autoNumStart, bool isReadOnly, string optionSheetBtns, string newItemOptions, string customEditOptions)
        {
            // Any exception is logged and false returned; tool strip items changed before the
            // failure stay changed.
            try
            {
                _tableName = tableName; _keyFld = keyFld; _navFld = navigatorFld; _defSort = defSort;
                _autoNumField = autoNumField; _isReadOnly = isReadOnly; _newItemOptions = newItemOptions ?? "";
                // An empty fldNames still splits into one empty name, so n is 1. A null fldNames
                // throws here and the method returns false.
                _hasDesign = fldNames.Length > 0;
                _names = fldNames.Split('|');
                int n = _names.Length;
                // Fit gives each list at least n entries, so labels[i] and the other lists never
                // index past their end.
                _types = Fit(fldTypes, n); _formats = Fit(fldFormats, n); _visible = Fit(fldVisible, n); _controls = Fit(fldControls, n);
                // A paired label such as "Item No. / Quantity" followed by an empty label is split
                // over the two columns.
                string[] labels = Fit(fldLabels, n);
                // A slot already filled by the previous field's paired label is skipped.
                _headers = new string[n];
                for (int i = 0; i < n; i++)
                {
                    if (_headers[i] != null) continue;
                    string[] parts = labels[i].Split('/');
                    // Example: labels "Item No. / Quantity" then "" give headers "Item No" and
                    // "Quantity". Without a pair, an empty label falls back to the field name with
                    // underscores as spaces, so "Unit_Price" becomes "Unit Price".
                    if (parts.Length == 2 && i + 1 < n && labels[i + 1].Length == 0)
                    {
                        _headers[i] = parts[0].Trim().TrimEnd('.', ' ');
                        _headers[i + 1] = parts[1].Trim();
                    }
                    else
                        _headers[i] = labels[i].Length > 0 ? labels[i] : _names[i].Replace("_", " ");
                }
                // Cell editing stays on only for a sheet with no design that is not read-only.
                grid.ReadOnly = _hasDesign || isReadOnly;

                // New: hidden by "NO NEW"; a list of options makes it a drop-down of those options.
                List<string> newOpts = Options(_newItemOptions);
                // The New item is swapped at its old position. Options drops "NO NEW" entries, so
                // a list such as "Invoice|Credit" gives a drop-down that raises the chosen text,
                // and an empty list gives a plain button that raises "".
                int pos = tsMain.Items.IndexOf(btnNew);
                tsMain.Items.Remove(btnNew);
                if (newOpts.Count > 0 && !_newItemOptions.ToUpper().Contains("NO NEW"))
                {
                    ToolStripDropDownButton dd = new ToolStripDropDownButton("New");
                    foreach (string o in newOpts)
                    {
                        // Each item keeps its own option text for the event.
                        string opt = o;
                        Item(dd.DropDownItems, opt, (s, e) => _RequestNewItemClicked?.Invoke(opt));
                    }
                    btnNew = dd;
                }
                else
                    btnNew = Button("New", "Add a new row", (s, e) => _RequestNewItemClicked?.Invoke(""));
                tsMain.Items.Insert(pos, btnNew);

                // With no auto-number field the texts read "Renumber " and "Swap  Values", but
                // those items are hidden further down.
                string autoLabel = autoNumField.Length > 0 ? HeaderOf(autoNumField) : "";
                miRenumber.Text = "Renumber " + autoLabel;
                miSwap.Text = "Swap " + autoLabel + " Values";
                List<string> customOpts = Options(customEditOptions);
                // A single custom-edit option renames the item; with several, it keeps its default
                // text.
                if (customOpts.Count == 1) miCustom.Text = customOpts[0];

                // The table's own options: "-" is a separator; a trailing "+" or "/" is a marker, not text.
                ToolStripItemCollection mi = btnOptions.DropDownItems;
                // Example: " Approve+ " becomes "Approve", and "-" becomes a separator. Entries
                // that end up empty are skipped, and each item raises its own text with the
                // current key.
                if (optionSheetBtns.Length > 0)
                {
                    mi.Add(new ToolStripSeparator());
                    foreach (string o in optionSheetBtns.Split('|'))
                    {
                        string txt = o.Trim().TrimEnd('+', '/').Trim();
                        if (txt == "-") mi.Add(new ToolStripSeparator());
                        else if (txt.Length > 0)
                            Item(mi, txt, (s, e) => _RequestOptionClicked?.Invoke(txt, CurrentKey()));
                    }
                }
                // Editing items need both a design and a writable table; Export, Search, Print and
                // the view items do not.
                bool editable = _hasDesign && !isReadOnly;
                // Items show only where something listens for their request.
                btnReload.Visible = _RequestLoadData != null;
                btnNew.Visible = editable && _RequestNewItemClicked != null && !_newItemOptions.ToUpper().Contains("NO NEW");
                btnEdit.Visible = editable && _RequestEdit != null;
                btnSearch.Visible = _RequestTextSearch != null;
                btnPrint.Visible = _RequestPrintReports != null;
                btnAttach.Visible = _RequestShowWorksheet != null;
                btnPageView.Visible = _RequestShowPageView != null;
                // Close shows unless the sheet sits on a tab control.
                btnClose.Visible = !_isOnTabControl;
                miBatch.Visible = editable && _RequestBatchEdit != null;
                miCopy.Visible = editable && _RequestCopyRecord != null;
                // Read-only viewing is offered even for read-only tables, as long as there is a
                // design.
                miView.Visible = _hasDesign && _RequestViewReadOnlyForm != null;
                miCustom.Visible = editable && _RequestCustomEdit != null && customOpts.Count > 0;
                miSplitEdit.Visible = editable && _RequestSplitEntryEdit != null;
                miSplitDelete.Visible = editable && _RequestSplitEntryDelete != null;
                miRenumber.Visible = editable && autoNumField.Length > 0 && _RequestRenumberAutoNumberField != null;
                miSwap.Visible = editable && autoNumField.Length > 0 && _RequestSwapAutoNumberValues != null;
                miToggle.Visible = editable && _RequestToggleYesNo != null;
                miFormat.Visible = editable && _RequestTextFormatting != null;
                miExport.Visible = _RequestExportData != null;
                miImport.Visible = editable && _RequestImportData != null;
                miDedup.Visible = editable && _RequestDeduplicateTable != null;
                miResave.Visible = editable && _RequestResaveTable != null;
                miShowDeleted.Visible = _hasDesign && _RequestLoadData != null;
                btnOptions.Visible = _hasDesign;

                // A child sheet with an empty parent filter shows no rows. SelectRow then ignores
                // an empty recordKeyID.
                if (!(_isChildWorksheet && parentFilter.Length == 0))
                    LoadDataByParent(parentFilter);
                SelectRow(recordKeyID);
                return true;
            }
            catch (Exception ex)
            {
                Exception myEx = ex;
                gLogs.WriteToLog(ref myEx, true, "");
                return false;
            }
        }

        /// <summary>
        /// Example: "a|b" with n = 4 gives "a","b","",""; null gives n empty strings. A list longer
        /// than n keeps its extra entries.
        /// </summary>
        private static string[] Fit(string list, int n)
        {
            string[] a = (list ?? "").Split('|');
            if (a.Length < n) Array.Resize(ref a, n);
            for (int i = 0; i < n; i++) a[i] = a[i] ?? "";
            return a;
        }

        /// <summary>
        /// Drops entries that are blank after trimming spaces and single quotes, and any that
        /// contain "NO NEW" in any case. Kept entries are trimmed of spaces only. Example: "'' | A
        /// |no new" gives just "A".
        /// </summary>
        private static List<string> Options(string list)
        {
            List<string> ret = new List<string>();
            foreach (string o in (list ?? "").Split('|'))
                if (o.Trim().Trim('\'').Length > 0 && !o.ToUpper().Contains("NO NEW")) ret.Add(o.Trim());
            return ret;
        }

        /// <summary>
        /// Matches ignoring case and returns -1 when the name is not in the design.
        /// </summary>
        private int IndexOf(string fieldName)
        {
            return Array.FindIndex(_names, s => string.Equals(s, fieldName, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Outside the design, the field name is shown with underscores turned into spaces.
        /// </summary>
        private string HeaderOf(string fieldName)
        {
            int i = IndexOf(fieldName);
            return i >= 0 ? _headers[i] : fieldName.Replace("_", " ");
        }

        /// <summary>
        /// Only sets the flag and the check mark; the caller must reload for the rows to change.
        /// </summary>
        internal void ShowDeletedView()
        {
            _isDeletedView = true;
            miShowDeleted.Checked = true;
        }

        internal void ShowUndeletedView()
        {
            _isDeletedView = false;
            miShowDeleted.Checked = false;
        }

        /// <summary>
        /// Asks the table for the rows of navigatorFilter (in the current deleted/undeleted view)
        /// and shows them. Nothing listening leaves the grid as it is.
        /// </summary>
        internal void LoadDataByParent(string navigatorFilter)
        {
            try
            {
                // The filter is stored before the event is raised, so ReloadData and later
                // requests reuse it even when no handler answers.
                _currentFilter = navigatorFilter ?? "";
                DataTable dt = null;
                _RequestLoadData?.Invoke(ref dt, _currentFilter, _isDeletedView);
                // With no listener, or a null result, the grid keeps its previous rows.
                if (dt != null)
                    LoadDataTable(ref dt, false, "", false);
            }
            catch (Exception ex)
            {
                Exception myEx = ex;
                gLogs.WriteToLog(ref myEx, true, "");
            }
        }

        internal void ReloadData()
        {
            // The current key is remembered so the same record is reselected after reloading; if
            // it is gone, SelectRow does nothing.
            string key = CurrentKey();
            LoadDataByParent(_currentFilter);
            SelectRow(key);
        }

        /// <summary>
        /// Shows dtTbl in the grid: the design's grid fields, or every column when showAllFields
        /// is set or there is no design. A text search result names its search in the info label.
        /// </summary>
        internal void LoadDataTable(ref DataTable dtTbl, bool isTextSearch, string filterText, bool showAllFields)
        {
            try
            {
                _dt = dtTbl;
                // The grid is unbound before its columns are cleared and rebuilt for the new
                // table.
                grid.DataSource = null;
                grid.Columns.Clear();
                // A null table leaves an empty grid and a blank info label.
                if (_dt == null) { lblInfo.Text = ""; return; }
                List<string> cols = new List<string>();
                // Design mode keeps design order and shows a field only if its visible entry is
                // non-empty, its format lacks "no grid", it is not an image type and the table has
                // the column.
                if (_hasDesign && !showAllFields)
                {
                    for (int i = 0; i < _names.Length; i++)
                        if (_visible[i].Length > 0 && !_formats[i].Contains("no grid") && _types[i] != mData.FLDTYPE_IMAGE && _dt.Columns.Contains(_names[i]))
                            cols.Add(_names[i]);
                }
                else
                {
                    // Otherwise every non-binary column shows in table order, except the key
                    // column when a design exists; that column is added hidden below.
                    foreach (DataColumn c in _dt.Columns)
                        if (c.DataType != typeof(byte[]) && !(_hasDesign && c.ColumnName == _keyFld)) cols.Add(c.ColumnName);
                }
                foreach (string name in cols)
                {
                    DataGridViewTextBoxColumn col = new DataGridViewTextBoxColumn { Name = name, DataPropertyName = name, HeaderText = HeaderOf(name), SortMode = DataGridViewColumnSortMode.Automatic };
                    int i = IndexOf(name);
                    string fmt = i >= 0 ? _formats[i] : "";
                    // Only "n0", "n2" (as "N0", "N2") and "d" become cell formats. Numeric formats
                    // and numeric column types are right-aligned.
                    if (fmt == "n0" || fmt == "n2") col.DefaultCellStyle.Format = fmt.ToUpper();
                    else if (fmt == "d") col.DefaultCellStyle.Format = "d";
                    Type t = _dt.Columns[name].DataType;
                    if (fmt.StartsWith("n") || t == typeof(int) || t == typeof(long) || t == typeof(decimal) || t == typeof(double))
                        col.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                    grid.Columns.Add(col);
                }
                if (_keyFld.Length > 0 && _dt.Columns.Contains(_keyFld) && !cols.Contains(_keyFld))
                    grid.Columns.Add(new DataGridViewTextBoxColumn { Name = _keyFld, DataPropertyName = _keyFld, Visible = false });
                DataView dv = new DataView(_dt);
                // An invalid sort string falls back to the view's unsorted order instead of
                // failing the whole load.
                try { if (_defSort.Length > 0) dv.Sort = _defSort; }
                catch (Exception) { dv.Sort = ""; }
                grid.DataSource = dv;
                grid.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.DisplayedCells);
                // Example: 1234 rows in the deleted view read "1,234 row(s) marked deleted" where
                // the culture groups with commas; a text search then adds " found: " and its text.
                string info = _dt.Rows.Count.ToString("N0") + " row(s)";
                if (_isDeletedView) info += " marked deleted";
                if (isTextSearch) info += " found: " + filterText;
                lblInfo.Text = info;
            }
            catch (Exception ex)
            {
                Exception myEx = ex;
                gLogs.WriteToLog(ref myEx, true, "");
            }
        }

        private string KeyOf(DataGridViewRow row)
        {
            // Returns "" for a null or unbound row, a missing key field or a key column absent
            // from the table. Keys come from the bound data row, not from grid cells.
            DataRowView drv = row == null ? null : row.DataBoundItem as DataRowView;
            if (drv == null || _keyFld.Length == 0 || !drv.Row.Table.Columns.Contains(_keyFld)) return "";
            return drv[_keyFld].ToString();
        }

        internal string CurrentKey()
        {
            return KeyOf(grid.CurrentRow);
        }

        /// <summary>
        /// Keys of the selected rows in display order; with none selected, the current row, or
        /// every row when allWhenNone is set.
        /// </summary>
        internal ArrayList SelectedKeys(bool allWhenNone)
        {
            // Walking grid.Rows gives keys in display order and skips rows with empty keys.
            // Example: nothing selected with allWhenNone false gives just the current key, or an
            // empty list.
            ArrayList keys = new ArrayList();
            foreach (DataGridViewRow r in grid.Rows)
                if (r.Selected && KeyOf(r).Length > 0) keys.Add(KeyOf(r));
            if (keys.Count == 0)
            {
                if (allWhenNone) return AllKeys();
                if (CurrentKey().Length > 0) keys.Add(CurrentKey());
            }
            return keys;
        }

        internal ArrayList AllKeys()
        {
            // Every bound row's key in display order, so the current sort decides the order.
            ArrayList keys = new ArrayList();
            foreach (DataGridViewRow r in grid.Rows)
                if (KeyOf(r).Length > 0) keys.Add(KeyOf(r));
            return keys;
        }

        internal void SelectRow(string keyID)
        {
            // Null or empty keys are ignored, and only the first matching row is selected.
            if (string.IsNullOrEmpty(keyID)) return;
            foreach (DataGridViewRow r in grid.Rows)
            {
                if (KeyOf(r) != keyID) continue;
                grid.ClearSelection();
                // The current cell moves to the row's first visible column, since a hidden
                // column's cell cannot be current.
                foreach (DataGridViewColumn c in grid.Columns)
                    if (c.Visible) { grid.CurrentCell = r.Cells[c.Index]; break; }
                r.Selected = true;
                break;
            }
        }

        private void grid_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // A double click on the header row (index -1) is ignored.
            if (e.RowIndex < 0) return;
            // Edits a writable designed table that has an edit listener, otherwise opens the
            // read-only view; without a design nothing happens.
            if (_hasDesign && !_isReadOnly && _RequestEdit != null) EditCurrent();
            else if (_hasDesign) _RequestViewReadOnlyForm?.Invoke(CurrentKey());
        }

        private void EditCurrent()
        {
            // Shows the no-selection message instead when the current row has no key.
            Raise(CurrentKey().Length > 0, () => _RequestEdit?.Invoke(CurrentKey()));
        }

        private void RunTextSearch()
        {
            // The flag tells the table to show its search results in this sheet.
            _isRunningTextSearch = true;
            // The finally resets the flag even if the handler throws. The search is raised with
            // empty text.
            try { _RequestTextSearch?.Invoke(""); }
            finally { _isRunningTextSearch = false; }
        }

        private void DeleteEntries()
        {
            // Uses the selected keys, or the current key alone, and asks for confirmation with the
            // count before raising the delete.
            ArrayList keys = SelectedKeys(false);
            if (keys.Count == 0) Raise(false, null);
            else if (Ask("Do you want to DELETE the " + keys.Count + " selected record(s)?"))
                _RequestSplitEntryDelete?.Invoke(keys);
        }

        private void Renumber()
        {
            // All listed rows are renumbered in their on-screen order, so sorting the grid first
            // decides the new numbers. An empty grid gets no prompt.
            ArrayList keys = AllKeys();
            if (keys.Count > 0 && Ask("Renumber " + HeaderOf(_autoNumField) + " of the " + keys.Count + " listed row(s) in the order shown?"))
                _RequestRenumberAutoNumberField?.Invoke(keys);
        }

        private void SwapValues()
        {
            // Exactly two keys are needed; one selected row, or none with a current row, gives one
            // key and the message. The two keys go out in display order.
            ArrayList keys = SelectedKeys(false);
            if (keys.Count != 2)
                MessageBox.Show("Please select exactly two rows to swap their " + HeaderOf(_autoNumField) + " values.", "Select Two Rows", MessageBoxButtons.OK, MessageBoxIcon.Information);
            else
                _RequestSwapAutoNumberValues?.Invoke(keys[0].ToString(), keys[1].ToString());
        }

        /// <summary>
        /// The field is the column of the current cell; it must be a Yes/No (check box) field.
        /// </summary>
        private void ToggleYesNo()
        {
            string fld = CurrentColumnField();
            int i = IndexOf(fld);
            // A field counts as Yes/No if its control starts with "chk", contains "-yn" or its
            // type is the bit type; fields outside the design never qualify.
            bool isYesNo = i >= 0 && (_controls[i].StartsWith("chk") || _controls[i].Contains("-yn") || _types[i] == mData.FLDTYPE_BIT);
            if (!isYesNo)
                MessageBox.Show("Please click a cell in a Yes/No column first.", "Yes/No Field", MessageBoxButtons.OK, MessageBoxIcon.Information);
            else if (SelectedKeys(false).Count > 0)
                _RequestToggleYesNo?.Invoke(SelectedKeys(false), fld);
        }

        private void FormatText(string formatType)
        {
            string fld = CurrentColumnField();
            int i = IndexOf(fld);
            // Only varchar or memo fields not shown as check boxes accept case formatting.
            bool isText = i >= 0 && (_types[i] == mData.FLDTYPE_VARCHAR || _types[i] == mData.FLDTYPE_MEMO) && !_controls[i].StartsWith("chk");
            if (!isText)
                MessageBox.Show("Please click a cell in a text column first.", "Text Field", MessageBoxButtons.OK, MessageBoxIcon.Information);
            else if (SelectedKeys(false).Count > 0)
                _RequestTextFormatting?.Invoke(SelectedKeys(false), fld, formatType);
        }

        private string CurrentColumnField()
        {
            // The field is the current cell column's DataPropertyName, or "" when there is no
            // current cell.
            return grid.CurrentCell == null ? "" : grid.CurrentCell.OwningColumn.DataPropertyName;
        }

        /// <summary>
        /// Raised by the Close button, and by the window holding the sheet when it closes.
        /// </summary>
        internal void RequestClosePage()
        {
            _ClosePage?.Invoke();
        }

        /// <summary>
        /// Unbinds the grid, drops the table and removes the sheet from its parent; it does not
        /// raise _ClosePage, and errors are only logged.
        /// </summary>
        internal void CloseControl()
        {
            try
            {
                grid.DataSource = null;
                _dt = null;
                if (Parent != null) Parent.Controls.Remove(this);
            }
            catch (Exception ex)
            {
                Exception myEx = ex;
                gLogs.WriteToLog(ref myEx, false, "");
            }
        }
    }
}
