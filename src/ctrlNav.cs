using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.VisualBasic.CompilerServices;

namespace BaseCode6
{
    /// <summary>
    /// Navigator of a table page: the list of records (navigator field text, keyed by KeyID), a
    /// text box that narrows the list, the user filter button and the filter label.
    /// </summary>
    internal class ctrlNav : UserControl
    {
        internal delegate void _ItemSelectedEventHandler(string selectedKey, string navigatorValue);
        internal delegate void _ItemEditEventHandler(string selectedKey);
        internal delegate void _ViewItemEventHandler(string selectedKey);
        internal delegate void _NavFilterUpdatedEventHandler(string filterText);
        internal delegate void _RequestReloadDataEventHandler();
        internal delegate void _RequestUserFilterUpdateEventHandler(string newUserFilter);
        internal delegate void _RequestUserFilterClearTempEventHandler();
        internal delegate void _TextSearchClearedEventHandler();

        internal event _ItemSelectedEventHandler _ItemSelected;
        internal event _ItemEditEventHandler _ItemEdit;
        internal event _ViewItemEventHandler _ViewItem;
        internal event _NavFilterUpdatedEventHandler _NavFilterUpdated;
        internal event _RequestReloadDataEventHandler _RequestReloadData;
        internal event _RequestUserFilterUpdateEventHandler _RequestUserFilterUpdate;
        internal event _RequestUserFilterClearTempEventHandler _RequestUserFilterClearTemp;
        internal event _TextSearchClearedEventHandler _TextSearchCleared;

        /// <summary>Column whose value is the text of each list item.</summary>
        internal string _displayFld = "";

        internal ListView lvNav;
        internal TextBox txtSearch;
        internal Button btnClear;
        internal Button btnFilter;
        internal Label lblFilter;
        private ContextMenuStrip mnuNav;

        private DataTable _tbl;
        private string _filterFlds = "";
        private string _searchFilter = "";     // filter text of a table text search being listed
        private string _userFilterText = "";
        private string _clrFld = "";
        private string[] _clrVals = new string[0];
        private string[] _clrColors = new string[0];
        private bool _isLoading;

        public ctrlNav()
        {
            lvNav = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, HideSelection = false, MultiSelect = false, HeaderStyle = ColumnHeaderStyle.None };
            lvNav.Columns.Add("", 200);
            txtSearch = new TextBox { Dock = DockStyle.Fill };
            btnClear = new Button { Text = "X", Dock = DockStyle.Right, Width = 26 };
            btnFilter = new Button { Text = "Filter...", Dock = DockStyle.Right, Width = 60 };
            var pnlTop = new Panel { Dock = DockStyle.Top, Height = 26, Padding = new Padding(0, 1, 0, 1) };
            pnlTop.Controls.Add(txtSearch);
            pnlTop.Controls.Add(btnClear);
            pnlTop.Controls.Add(btnFilter);
            lblFilter = new Label { Dock = DockStyle.Bottom, Height = 20, AutoEllipsis = true, TextAlign = ContentAlignment.MiddleLeft, Text = "No User Filter" };
            mnuNav = new ContextMenuStrip();
            mnuNav.Items.Add("Edit Record", null, (s, e) => RaiseForSelected(_ItemEdit));
            mnuNav.Items.Add("View Record", null, (s, e) => { string k = CurrentRecordKey(); if (k.Length > 0) _ViewItem?.Invoke(k); });
            mnuNav.Items.Add(new ToolStripSeparator());
            mnuNav.Items.Add("Refresh List", null, (s, e) => _RequestReloadData?.Invoke());
            mnuNav.Items.Add("User Filter...", null, (s, e) => PromptUserFilter());
            mnuNav.Items.Add("Suspend User Filter", null, (s, e) => _RequestUserFilterClearTemp?.Invoke());
            lvNav.ContextMenuStrip = mnuNav;
            Controls.Add(lvNav);
            Controls.Add(pnlTop);
            Controls.Add(lblFilter);

            lvNav.SelectedIndexChanged += lvNav_SelectedIndexChanged;
            lvNav.DoubleClick += (s, e) => RaiseForSelected(_ItemEdit);
            lvNav.KeyDown += (s, e) => { if (e.KeyCode == Keys.Enter) { e.Handled = true; RaiseForSelected(_ItemEdit); } };
            lvNav.Resize += (s, e) => lvNav.Columns[0].Width = Math.Max(50, lvNav.ClientSize.Width - 4);
            txtSearch.TextChanged += txtSearch_TextChanged;
            txtSearch.KeyDown += (s, e) => { if (e.KeyCode == Keys.Escape) ClearSearch(); };
            btnClear.Click += (s, e) => ClearSearch();
            btnFilter.Click += (s, e) => PromptUserFilter();
            lblFilter.DoubleClick += (s, e) => PromptUserFilter();
        }

        internal bool HasData
        {
            get { return lvNav.Items.Count > 0; }
        }

        internal string CurrentRecordKey()
        {
            return lvNav.SelectedItems.Count > 0 ? lvNav.SelectedItems[0].Name : "";
        }

        /// <summary>
        /// The filter that gives the records now listed: the table text search, the text typed in
        /// the search box (as a LIKE on the navigator field), or both joined with AND.
        /// </summary>
        internal string CurrentFilterText()
        {
            string txt = txtSearch.Text.Trim();
            string local = txt.Length > 0 ? "[" + _displayFld + "] LIKE '%" + txt.Replace("'", "''") + "%'" : "";
            if (_searchFilter.Length > 0 && local.Length > 0) return "(" + _searchFilter + ") AND " + local;
            return _searchFilter.Length > 0 ? _searchFilter : local;
        }

        /// <summary>The rows now listed, in list order (a copy of the loaded table's rows).</summary>
        internal DataTable CurrentTable()
        {
            if (_tbl == null) return null;
            DataTable dt = _tbl.Clone();
            foreach (ListViewItem itm in lvNav.Items)
            {
                DataRow r = itm.Tag as DataRow;
                if (r != null && r.RowState != DataRowState.Deleted && r.RowState != DataRowState.Detached) dt.ImportRow(r);
            }
            return dt;
        }

        internal void SetFilters(string filterFields)
        {
            _filterFlds = filterFields ?? "";
        }

        /// <summary>The list, search box and filter button are locked while a record is edited.</summary>
        internal void SetPageMode(bool enableNavigator)
        {
            lvNav.Enabled = enableNavigator;
            txtSearch.Enabled = enableNavigator;
            btnClear.Enabled = enableNavigator;
            btnFilter.Enabled = enableNavigator;
        }

        internal void ShowUserFilter(string filterInfo)
        {
            lblFilter.Text = filterInfo;
        }

        /// <summary>
        /// colorValues and colorList are parallel '|' lists: an item whose colorField value equals
        /// colorValues[i] is drawn in colorList[i] (an ARGB number, a colour name or #RRGGBB).
        /// </summary>
        internal void SetColorParameters(string colorField, string colorValues, string colorList, string tableName)
        {
            _clrFld = colorField ?? "";
            _clrVals = (colorValues ?? "").Length > 0 ? colorValues.Split('|') : new string[0];
            _clrColors = (colorList ?? "").Length > 0 ? colorList.Split('|') : new string[0];
            foreach (ListViewItem itm in lvNav.Items)
            {
                DataRow r = itm.Tag as DataRow;
                if (r != null && r.RowState != DataRowState.Deleted && r.RowState != DataRowState.Detached) ApplyColor(itm, r);
            }
        }

        /// <summary>
        /// Fills the list from dTbl (KeyID and the navigator field). searchFilterText is the filter
        /// of a table text search whose results these are; userFilterText is the user filter the
        /// rows were read with. The selected record stays selected when it is still listed (or
        /// selectKeyID when given), else the first one; ItemSelected is raised for it.
        /// </summary>
        internal void LoadDataIntoList(ref DataTable dTbl, string selectKeyID, string searchFilterText, string userFilterText)
        {
            try
            {
                string keep = selectKeyID.Length > 0 ? selectKeyID : CurrentRecordKey();
                _tbl = dTbl;
                _searchFilter = searchFilterText ?? "";
                _userFilterText = userFilterText ?? "";
                if (_searchFilter.Length > 0)
                {
                    _isLoading = true;
                    txtSearch.Text = "";
                    _isLoading = false;
                }
                FillList(keep, true);
            }
            catch (Exception ex)
            {
                Exception myEx = ex;
                gLogs.WriteToLog(ref myEx, true);
                ProjectData.ClearProjectError();
            }
        }

        internal bool SelectNavigatorItem(string keyID, bool raiseEvent)
        {
            if (string.IsNullOrEmpty(keyID)) return false;
            ListViewItem[] found = lvNav.Items.Find(keyID, false);
            if (found.Length == 0) return false;
            _isLoading = true;
            try
            {
                found[0].Selected = true;
                found[0].Focused = true;
                found[0].EnsureVisible();
            }
            finally { _isLoading = false; }
            if (raiseEvent) _ItemSelected?.Invoke(found[0].Name, found[0].Text);
            return true;
        }

        /// <summary>
        /// Mirrors a saved, copied or (un)deleted row in the list without reloading it. A row
        /// marked deleted is taken off the list and the next record selected. Returns false when
        /// the change could not be shown here (the caller then reloads the navigator). A record
        /// newly selected here (new, copied or undeleted) raises ItemSelected, as a click does.
        /// </summary>
        internal bool UpdateNavigatorWithChange(ref DataRow dRow, bool isNewRecord, bool isDeleteChange)
        {
            try
            {
                if (dRow == null || _tbl == null || !dRow.Table.Columns.Contains(mData.FLD_KEYID)) return false;
                string key = dRow[mData.FLD_KEYID].ToString();
                ListViewItem[] found = key.Length > 0 ? lvNav.Items.Find(key, false) : new ListViewItem[0];
                bool isDeleted = dRow.Table.Columns.Contains(mData.FLD_DELETE) && string.Compare(dRow[mData.FLD_DELETE].ToString(), "Yes", true) == 0;
                // a list filtered on the delete flag is read again: its rows change with it
                if (isDeleteChange && _userFilterText.Contains(mData.FLD_DELETE)) return false;
                if (isDeleteChange && isDeleted)
                {
                    if (found.Length == 0) return false;
                    int idx = found[0].Index;
                    DataRow navRow = FindTableRow(key);
                    if (navRow != null && ReferenceEquals(navRow.Table, _tbl)) _tbl.Rows.Remove(navRow);
                    lvNav.Items.Remove(found[0]);
                    if (lvNav.Items.Count > 0)
                        SelectNavigatorItem(lvNav.Items[Math.Min(idx, lvNav.Items.Count - 1)].Name, true);
                    else
                        _ItemSelected?.Invoke("", "");
                    return true;
                }
                DataRow row = FindTableRow(key);
                if (row == null)
                {
                    // The row is new to the list (new, copied or undeleted): add it to the table too.
                    row = _tbl.NewRow();
                    foreach (DataColumn col in _tbl.Columns)
                        if (dRow.Table.Columns.Contains(col.ColumnName)) row[col.ColumnName] = dRow[col.ColumnName];
                    _tbl.Rows.Add(row);
                }
                string before = CurrentRecordKey();
                ListViewItem itm = found.Length > 0 ? found[0] : lvNav.Items.Add(key, "", "");
                itm.Name = key;
                itm.Text = dRow.Table.Columns.Contains(_displayFld) ? dRow[_displayFld].ToString() : itm.Text;
                itm.Tag = row;
                ApplyColor(itm, dRow);
                _isLoading = true;
                itm.Selected = true;
                itm.EnsureVisible();
                _isLoading = false;
                if (before != key) _ItemSelected?.Invoke(itm.Name, itm.Text);
                return true;
            }
            catch (Exception ex)
            {
                _isLoading = false;
                Exception myEx = ex;
                gLogs.WriteToLog(ref myEx, false);
                ProjectData.ClearProjectError();
                return false;
            }
        }

        private DataRow FindTableRow(string key)
        {
            if (_tbl == null || !_tbl.Columns.Contains(mData.FLD_KEYID)) return null;
            foreach (DataRow r in _tbl.Rows)
                if (r.RowState != DataRowState.Deleted && r[mData.FLD_KEYID].ToString() == key) return r;
            return null;
        }

        /// <summary>
        /// Lists the loaded rows that contain the search text. With onlyIfChanged, ItemSelected is
        /// raised only when the selected record is no longer the one selected before.
        /// </summary>
        private void FillList(string selectKey, bool raiseEvent, bool onlyIfChanged = false)
        {
            string before = CurrentRecordKey();
            _isLoading = true;
            lvNav.BeginUpdate();
            try
            {
                lvNav.Items.Clear();
                if (_tbl != null && _tbl.Columns.Contains(_displayFld))
                {
                    string txt = txtSearch.Text.Trim().ToLower();
                    bool hasKey = _tbl.Columns.Contains(mData.FLD_KEYID);
                    foreach (DataRow r in _tbl.Rows)
                    {
                        if (r.RowState == DataRowState.Deleted) continue;
                        string display = r[_displayFld].ToString();
                        if (txt.Length > 0 && !display.ToLower().Contains(txt)) continue;
                        string key = hasKey ? r[mData.FLD_KEYID].ToString() : display;
                        ListViewItem itm = lvNav.Items.Add(key, display, "");
                        itm.Tag = r;
                        ApplyColor(itm, r);
                    }
                }
            }
            finally
            {
                lvNav.EndUpdate();
                _isLoading = false;
            }
            if (lvNav.Items.Count == 0)
            {
                if (raiseEvent && !(onlyIfChanged && before.Length == 0)) _ItemSelected?.Invoke("", "");
                return;
            }
            if (!SelectNavigatorItem(selectKey, false))
                SelectNavigatorItem(lvNav.Items[0].Name, false);
            if (raiseEvent && lvNav.SelectedItems.Count > 0 && !(onlyIfChanged && before == CurrentRecordKey()))
                _ItemSelected?.Invoke(lvNav.SelectedItems[0].Name, lvNav.SelectedItems[0].Text);
        }

        private void ApplyColor(ListViewItem itm, DataRow r)
        {
            itm.ForeColor = lvNav.ForeColor;
            if (_clrFld.Length == 0 || !r.Table.Columns.Contains(_clrFld)) return;
            string v = r[_clrFld].ToString();
            for (int i = 0; i < _clrVals.Length && i < _clrColors.Length; i++)
            {
                if (string.Compare(_clrVals[i], v, true) == 0 && _clrColors[i].Length > 0)
                {
                    Color c = ParseColor(_clrColors[i]);
                    if (!c.IsEmpty) itm.ForeColor = c;
                    return;
                }
            }
        }

        /// <summary>A colour saved as an ARGB number, a name or #RRGGBB; Color.Empty when unreadable.</summary>
        internal static Color ParseColor(string text)
        {
            int argb;
            if (int.TryParse(text, out argb)) return Color.FromArgb(argb);
            try { return ColorTranslator.FromHtml(text); }
            catch (Exception) { return Color.Empty; }
        }

        private void lvNav_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_isLoading || lvNav.SelectedItems.Count == 0) return;
            _ItemSelected?.Invoke(lvNav.SelectedItems[0].Name, lvNav.SelectedItems[0].Text);
        }

        private void RaiseForSelected(_ItemEditEventHandler evt)
        {
            string key = CurrentRecordKey();
            if (key.Length > 0) evt?.Invoke(key);
        }

        private void txtSearch_TextChanged(object sender, EventArgs e)
        {
            if (_isLoading) return;
            bool typing = txtSearch.Focused;
            FillList(CurrentRecordKey(), true, true);
            _NavFilterUpdated?.Invoke(CurrentFilterText());
            // the record shown on the page takes the focus: it comes back here for the next letters
            if (typing && !txtSearch.Focused) { txtSearch.Focus(); txtSearch.SelectionStart = txtSearch.TextLength; }
        }

        /// <summary>Empties the search box; results of a table text search are dropped as well.</summary>
        private void ClearSearch()
        {
            bool hadSearch = _searchFilter.Length > 0 || txtSearch.Text.Length > 0;
            _isLoading = true;
            txtSearch.Text = "";
            _isLoading = false;
            if (!hadSearch) return;
            if (_searchFilter.Length > 0)
            {
                _searchFilter = "";
                _TextSearchCleared?.Invoke();
            }
            else
            {
                FillList(CurrentRecordKey(), true, true);
                _NavFilterUpdated?.Invoke(CurrentFilterText());
            }
        }

        /// <summary>
        /// Builds the user filter with dlgFilterMini over the design's filter fields (types taken
        /// from the loaded columns) and asks the table to apply it.
        /// </summary>
        private void PromptUserFilter()
        {
            try
            {
                string flds = _filterFlds;
                if (flds.Length == 0 && _tbl != null)
                {
                    var names = new List<string>();
                    foreach (DataColumn c in _tbl.Columns) names.Add(c.ColumnName);
                    flds = string.Join("|", names);
                }
                if (flds.Length == 0) return;
                // the delete flag is offered too: a filter on it lists the deleted records, to undelete them
                if (_tbl != null && _tbl.Columns.Contains(mData.FLD_DELETE) && Array.IndexOf(flds.Split('|'), mData.FLD_DELETE) < 0)
                    flds += "|" + mData.FLD_DELETE;
                var typs = new List<string>();
                foreach (string f in flds.Split('|'))
                    typs.Add(_tbl != null && _tbl.Columns.Contains(f) ? mData.TranslateSystemTypeToCustom(_tbl.Columns[f].DataType.ToString()) : mData.FLDTYPE_VARCHAR);
                string where = _userFilterText;
                using (var dlg = new dlgFilterMini())
                {
                    if (dlg.PromptUserForInput(ref where, flds, string.Join("|", typs), mData.CurrentDatabaseType))
                        _RequestUserFilterUpdate?.Invoke(where.Trim());
                }
            }
            catch (Exception ex)
            {
                Exception myEx = ex;
                gLogs.WriteToLog(ref myEx, true);
                ProjectData.ClearProjectError();
            }
        }
    }
}
