/*
 * Builds SQL query text in a modal dialog and turns an existing query back into control
 * selections. ShowQueryBuilder fills the table, operator, filter, join and formula lists, parses
 * dataQry into checked fields and WHERE and ORDER BY entries, shows the dialog, and hands the
 * edited text back through its ref parameters. Choosing a master or detail table reads that
 * table's columns into _mFlds or _dFlds, and the field lists, key combos, calculated-field list
 * and WHERE/ORDER field lists are refilled from those caches. CreateSelectStmt combines the
 * checked fields with CreateJoinText, CreateWhereClause and CreateOrderByClause. It also records
 * the field names and types in _qryFieldNames and _qryFieldTypes. WHERE and ORDER BY entries live
 * as plain strings in lstWhere and lstOrderBy, so the parser, the add/delete/move handlers and the
 * clause builders must agree on their shape.
 */
using System;
using System.Collections;
using System.Linq;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System.Windows.Forms;

namespace BaseCode6
{
    partial class QueryBuilderDialog
    {
        /// <summary>
        /// Database type given by the caller and compared with the mData.FileType values. Excel
        /// brackets every field name and adds "$" to sheet names, and SQLite loses the 100-row
        /// option. A value containing "SQL" picks the SQL date style in btnWhereAdd_Click.
        /// </summary>
        string _dbType = "";
        /// <summary>
        /// Used only to choose the calculated-field templates; ShowQueryBuilder falls back to
        /// _dbType when the caller passes an empty value.
        /// </summary>
        string _dbDisplayType = "";
        /// <summary>
        /// Marker item at the top of cboCalcFlds. The selection handler ignores it and resets the
        /// combo to it after each insert, so picking the same field twice in a row still counts as
        /// a change.
        /// </summary>
        string _calcChooseField = "--Choose Field--";
        /// <summary>
        /// Same role for cboCalcFormulas: a template is inserted only when the chosen text differs
        /// from this marker.
        /// </summary>
        string _calcChooseFormula = "--Choose Formula--";

        /// <summary>
        /// Split on "|" by AddFilters; a chosen piece is written into a WHERE entry in place of the
        /// typed value.
        /// </summary>
        string _filters = mData.CUSTOM_FILTERS;
        /// <summary>
        /// Split on "|" by AddOperators to fill cboOps behind a blank first entry.
        /// </summary>
        string _ops = mData.CUSTOM_OPERATORS;
        string _qrySep = "%$-$%";
        string _qryTmp = "@QTMP";
        /// <summary>
        /// Connection string given to ShowQueryBuilder and used for every table and field read.
        /// When it equals mData.CurrentConnectionString, ignoring case, columns come from a one-row
        /// DataTable; otherwise gData.ReadFieldNames supplies the field array.
        /// </summary>
        string _connString = "";
        /// <summary>
        /// Set from the same case-insensitive comparison. When true, CreateWhereClause adds the
        /// IsDeleted = 'No' conditions and CreateGroupByString keeps the system fields; when false
        /// both leave them out.
        /// </summary>
        bool _isSystemConn = true;
        /// <summary>
        /// Column cache of the master table, one row per column. When built from a DataTable, its
        /// six slots hold table name, column name, custom type, max length, an empty string and
        /// "x". It is rebuilt on each master table change and read by RefillCalcFieldList,
        /// btnWhereAdd_Click and FieldTypeByName.
        /// </summary>
        object[,] _mFlds = null;
        /// <summary>
        /// Column cache of the detail table, filled the same way by
        /// cboDetailTbl_SelectedValueChanged.
        /// </summary>
        object[,] _dFlds = null;
        /// <summary>
        /// Written by CreateSelectStmt as a "|"-joined list: the checked field names, then each
        /// name found after an AS in the calculated fields.
        /// </summary>
        internal string _qryFieldNames = "";
        /// <summary>
        /// Types parallel to _qryFieldNames: the n-th entry here types the n-th name there.
        /// Calculated fields get mData.FLDTYPE_VARCHAR.
        /// </summary>
        internal string _qryFieldTypes = "";
        /// <summary>
        /// Records which list opened the sort menu, 0 for master and 1 for detail. The MouseUp
        /// handlers set it before showing mnuSort, and miSort_Click reads it.
        /// </summary>
        int _listRef = 0;
        /// <summary>
        /// FormClosing is subscribed here. The control handlers are attached by the property
        /// setters when InitializeComponent assigns each control.
        /// </summary>
        public QueryBuilderDialog()
        {
            FormClosing += dlgSystemQuery_FormClosing;
            InitializeComponent();
        }

        /// <summary>
        /// Returns true only when the dialog closes with OK, after writing txtDataQry, txtCalcFlds
        /// and txtGroupby back into dataQry, calculatedQry and groupByQry. On Cancel the ref values
        /// stay as passed. Any exception is logged and gives false. With allowATFunctions false,
        /// cboFilters is left empty and disabled.
        /// </summary>
        internal bool ShowQueryBuilder(ref string dataQry, ref string calculatedQry, ref string groupByQry,
            string databaseType, string connStr, string dbDisplayType, bool allowATFunctions = true)
        {
            bool retValue = false;

            try
            {
                _connString = connStr;
                _dbType = databaseType;
                _dbDisplayType = dbDisplayType;

                if (_dbDisplayType.Length == 0)
                    _dbDisplayType = _dbType;

                // The same call with an empty string follows just before ShowDialog and again in
                // the finally block, so it runs on every exit path.
                gWait.ShowProgressBar("Loading Query Builder...");

                _isSystemConn = _connString.ToLower() == mData.CurrentConnectionString.ToLower();
                // SQLite gets no 100-row option: the box is unchecked and disabled.
                // btnVerify_Click adds TOP 100 only for SQL, SQLEXP and Access in any case.
                if (_dbType == mData.FileTypeSQLite)
                {
                    chkLimit100.Checked = false;
                    chkLimit100.Enabled = false;
                }
                else
                {
                    chkLimit100.Checked = true;
                    chkLimit100.Enabled = true;
                }
                // Starts unchecked; the caller's GROUP BY state is applied only after the query
                // has been parsed.
                chkGroup.Checked = false;

                // table name list
                System.Collections.ArrayList tblNames = gData.ReadTableNames(_connString);
                // A null table list is logged and replaced by an empty one, so the combos below
                // still get their blank first item and the dialog can open.
                if (tblNames == null)
                {
                    gLogs.WriteErrorLog("Unable to read Table Names for this data source.", "Unknown Error", true);
                    tblNames = new System.Collections.ArrayList();
                }

                // table list
                var cbo = cboMasterTbl;
                cbo.Items.Clear();
                cbo.Sorted = true;
                // The blank first item lets a table be cleared, because both selection handlers
                // treat empty text as no table. With Sorted set, the empty string still sorts
                // first.
                cbo.Items.Add("");

                var cboDtl = cboDetailTbl;
                cboDtl.Items.Clear();
                cboDtl.Sorted = true;
                cboDtl.Items.Add("");

                foreach (string tblName in tblNames)
                {
                    // Quotes are removed from every name. For Excel, a name that starts with "_"
                    // and contains "#" is dropped, and any other name gets a "$" suffix when it
                    // lacks one, so "Sheet1" becomes "Sheet1$".
                    var s = tblName.ToString().Replace("'", "").Trim();
                    if (_dbType == mData.FileTypeExcel)
                    {
                        if (s.StartsWith("_") & s.Contains("#"))
                            s = "";
                        else if (!s.EndsWith("$"))
                            s = s + "$";
                    }

                    // Empty and repeated names are skipped. The check runs against the master
                    // combo only, since both combos receive the same names in the same order.
                    if (s.Length > 0 && !cboMasterTbl.Items.Contains(s))
                    {
                        cboMasterTbl.Items.Add(s);
                        cboDetailTbl.Items.Add(s);
                    }
                }

                // master fields combo
                var lstMFlds = lstMasterFlds;
                lstMFlds.Items.Clear();
                // Unsorted, so fields keep the table's column order until the right-click menu
                // switches a list to sorted.
                lstMFlds.Sorted = false;
                lstMFlds.CheckOnClick = true;
                var cboMFlds = cboMasterKeyFld;
                cboMFlds.Items.Clear();
                cboMFlds.Sorted = true;
                // Key combos start with only a blank item; the table selection handlers fill them
                // with that table's VARCHAR and INT fields.
                cboMFlds.Items.Add("");

                //detail fields list
                var lstDFlds = lstDetailFlds;
                lstDFlds.Items.Clear();
                lstDFlds.Sorted = false;
                lstDFlds.CheckOnClick = true;
                var cboDFlds = cboDetailKeyFld;
                cboDFlds.Items.Clear();
                cboDFlds.Sorted = true;
                cboDFlds.Items.Add("");

                //add operators
                AddOperators();
                // Without AT functions the filter combo stays empty and disabled, so new WHERE
                // entries use the typed value.
                if (allowATFunctions)
                    AddFilters();
                else
                    cboFilters.Enabled = false;
                // Join choices are loaded before parsing so that a JOIN in dataQry can select the
                // matching item.
                AddJoinOptions();

                // and/or combo
                var cboAndOrList = cboAndOr;
                cboAndOrList.Sorted = true;
                cboAndOrList.Items.Clear();
                cboAndOrList.Items.Add("");
                cboAndOrList.Items.Add("AND");
                cboAndOrList.Items.Add("OR");
                // AND and ASC are preset so that new WHERE and ORDER BY entries get a connector
                // and a direction without an explicit choice.
                cboAndOrList.Text = "AND";

                //sort direction combo
                var cboDirList = cboDir;
                cboDirList.Sorted = true;
                cboDirList.Items.Clear();
                cboDirList.Items.Add("");
                cboDirList.Items.Add("ASC");
                cboDirList.Items.Add("DESC");
                cboDirList.Text = "ASC";

                // calculated fields formula
                var cboFormulas = cboCalcFormulas;
                cboFormulas.Items.Clear();
                cboFormulas.Sorted = false;
                cboFormulas.Items.Add(this._calcChooseFormula);
                cboFormulas.Items.Add("'' AS newTextField");
                cboFormulas.Items.Add("0 AS newNumberField");
                // SQL and SQLEXP get a quoted empty date and a CASE template; every other type
                // gets a ## date literal and an IIF template.
                if (_dbDisplayType == mData.FileTypeSQL || _dbDisplayType == mData.FileTypeSQLEXP)
                {
                    cboFormulas.Items.Add("'' AS newDateField");
                    cboFormulas.Items.Add("(case <fieldname> WHEN (value1) THEN results1 WHEN (value2) THEN results2 ELSE lastValue END)");
                }
                else
                {
                    cboFormulas.Items.Add("## AS newDateField");
                    cboFormulas.Items.Add("IIF(<test>, value if True, value if False) AS fieldName");
                }
                cboFormulas.Text = this._calcChooseFormula;


                //Pass values to controls, parse field list
                txtCalcFlds.Text = calculatedQry;

                string lbl = "";
                // The query is split on single spaces, and keywords are matched only as whole
                // upper-case tokens. Each keyword branch rebuilds part of the dialog: FROM, UPDATE
                // and INSERT the master table and fields, JOIN the join type and detail table,
                // WHERE the condition list, and ORDER the sort list.
                if (dataQry.Length > 0)
                {
                    var flds = dataQry.Split(' ');
                    int i = 0;
                    for (i = 0; i <= flds.GetUpperBound(0); i++)
                    {
                        // For FROM and UPDATE the table name is the next token. For INSERT it is
                        // two tokens on, past the word after INSERT.
                        if (flds[i] == "FROM" | flds[i] == "UPDATE" | flds[i] == "INSERT")
                        {
                            string cmp = "";
                            if (flds[i] == "INSERT")
                            {
                                cmp = flds[i + 2];
                            }
                            else
                            {
                                cmp = flds[i + 1];
                                // A bracketed name with spaces arrives split, so tokens are glued
                                // back with single spaces until one ends with "]" or the tokens
                                // run out: "[Order" and "Details]" become "[Order Details]". By
                                // operator precedence this reads as StartsWith("[") and not
                                // EndsWith("]").
                                if (cmp.StartsWith("[") & cmp.EndsWith("]") == false)
                                {
                                    int idx2 = i + 2;
                                    do
                                    {
                                        cmp = cmp + " " + flds[idx2];
                                        idx2 += 1;
                                        if (idx2 > flds.GetUpperBound(0))
                                            break;
                                    }
                                    while (!cmp.EndsWith("]"));
                                }
                            }
                            // Brackets are stripped because the table combos hold bare names; cmp
                            // keeps them for the field matching below.
                            lbl = cmp.TrimStart('[');
                            lbl = lbl.TrimEnd(']');

                            // lstMasterFlds holds whatever cboMasterTbl_SelectedValueChanged last
                            // loaded. Each item is checked only when the query names it behind
                            // this table's prefix.
                            if (cboMasterTbl.Items.Contains(lbl))
                            {
                                cboMasterTbl.SelectedValue = lbl;
                                cboMasterTbl.Text = lbl;

                                //select master table fields to use
                                CheckedListBox lstFlds = lstMasterFlds;
                                // cmp becomes the prefix as written in the query, e.g.
                                // "[Orders].". A token such as "[Orders].Qty," then matches the
                                // item "Qty" once its comma is trimmed.
                                cmp += ".";  // add period to text!

                                for (int j = 0; j <= lstFlds.Items.Count - 1; j++)
                                {
                                    // Every item is cleared first, so only fields found in the
                                    // query end up checked.
                                    lstFlds.SetItemChecked(j, false);

                                    string item = lstFlds.Items[j].ToString();
                                    // A "No Data Available" item is compared as an empty field
                                    // name.
                                    if (item.Contains("No Data Available"))
                                        item = "";

                                    // For a SELECT, the field tokens run from index 1, just after
                                    // SELECT, up to FROM.
                                    if (flds[i] == "FROM")
                                    {
                                        int mTo2 = i;
                                        for (int k = 1; k <= mTo2; k++)
                                        {
                                            string x = flds[k].TrimEnd(',');
                                            // Excel field names are bracketed and may hold spaces.
                                            // A token not ending in "]" is therefore joined with
                                            // the following tokens until the text ends with "]" or
                                            // ",". For example "[Sheet1$].[Unit" and "Price],"
                                            // become "[Sheet1$].[Unit Price]" before the
                                            // comparison.
                                            if (_dbType == mData.FileTypeExcel)
                                            {
                                                if (k < i)
                                                {
                                                    if (!x.EndsWith("]"))
                                                    {
                                                        int ii;
                                                        int mTo1 = i;
                                                        for (ii = k + 1; ii <= mTo1; ii++)
                                                        {
                                                            x = x + " " + flds[ii];
                                                            x = x.Trim();
                                                            if (x.EndsWith("]"))
                                                            {
                                                                if (x == cmp + item)
                                                                    lstFlds.SetItemChecked(j, true);

                                                                break;
                                                            }
                                                            if (x.EndsWith(","))
                                                            {
                                                                x = x.TrimEnd(',');
                                                                if (x == cmp + item)
                                                                    lstFlds.SetItemChecked(j, true);

                                                                break;
                                                            }
                                                        }
                                                        // When gluing stopped before FROM, the glued text
                                                        // has already been compared, so the plain comparison
                                                        // below is skipped for this token.
                                                        if (ii < i)
                                                            continue;
                                                    }
                                                }

                                                if (x == cmp + item)
                                                    lstFlds.SetItemChecked(j, true);
                                            }
                                            else if (x == cmp + item)
                                            {
                                                lstFlds.SetItemChecked(j, true);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // For UPDATE and INSERT, every token after the keyword up
                                        // to WHERE is compared, such as "[Orders].Qty" in a SET
                                        // list.
                                        for (int k = i + 1, mTo = flds.GetUpperBound(0); k <= mTo; k++)
                                        {
                                            if (flds[k] == "WHERE")
                                                break;

                                            string x = flds[k].TrimEnd(',');

                                            if (x == cmp + item)
                                            {
                                                lstFlds.SetItemChecked(j, true);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else if (flds[i] == "JOIN")
                        {
                            // The token before JOIN names the join kind. The first cboJoin item
                            // that starts with it is selected, so "LEFT JOIN" picks the first item
                            // beginning with "LEFT".
                            string cmp = flds[i - 1];

                            //select the proper item in join text
                            var cboJoinText = cboJoin;
                            for (int j = 0, mTo = cboJoinText.Items.Count - 1; j <= mTo; j++)
                            {
                                if (cboJoinText.Items[j].ToString().StartsWith(cmp))
                                {
                                    cboJoinText.SelectedItem = cboJoinText.Items[j];
                                    cboJoinText.Text = cboJoinText.Items[j].ToString();
                                    break;
                                }
                            }

                            // select the detail table fields to use; a bracketed name with
                            // spaces spans several tokens, glued back as for FROM
                            cmp = flds[i + 1];
                            for (int k = i + 2; cmp.StartsWith("[") && !cmp.EndsWith("]") && k <= flds.GetUpperBound(0); k++)
                                cmp = cmp + " " + flds[k];
                            lbl = cmp.TrimStart('[');
                            lbl = lbl.TrimEnd(']');

                            // The detail field list is matched the same way, but against the
                            // tokens before FROM only.
                            if (cboDetailTbl.Items.Contains(lbl))
                            {
                                cboDetailTbl.SelectedValue = lbl;
                                cboDetailTbl.Text = lbl;
                                CheckedListBox lstFlds = lstDetailFlds;
                                cmp += ".";  // add period to text!
                                for (int j = 0, mTo1 = lstFlds.Items.Count - 1; j <= mTo1; j++)
                                {
                                    lstFlds.SetItemChecked(j, false);
                                    string item = lstFlds.Items[j].ToString();
                                    // Tokens are scanned from the start up to FROM; the SELECT
                                    // keyword cannot match, because every compared name contains
                                    // the prefix's dot.
                                    for (int k = 0, loopTo = i; k <= loopTo; k++)
                                    {
                                        var s = flds[k];
                                        if (s == "FROM")
                                            break;

                                        if (s.EndsWith(","))
                                            s = s.TrimEnd(',');

                                        if (s == cmp + item)
                                            lstFlds.SetItemChecked(j, true);
                                    }
                                }
                            }
                        }
                        else if (flds[i] == "WHERE")
                        {
                            // Entries are split at each AND/OR, and the connector stays on the
                            // entry it starts. For example, "a = 1 AND b = 2" becomes "a = 1" and
                            // "AND b = 2", the same shape btnWhereAdd produces. A connector met
                            // while lf is empty is dropped. One inside round brackets does not
                            // split, so the entries CreateWhereClause brackets come back as one.
                            string lf = "";
                            // depth counts the round brackets still open over the tokens read so
                            // far. "(a = 1 OR b = 2) AND c = 3" gives two entries: "(a = 1 OR b =
                            // 2)" and "AND c = 3".
                            int depth = 0;
                            for (int j = i + 1, mTo = flds.GetUpperBound(0); j <= mTo; j++)
                            {
                                var f = flds[j];
                                if (f == "ORDER")
                                    break;

                                // A connector splits only at depth 0. Empty tokens from doubled
                                // spaces match neither branch and are skipped.
                                if ((f == "AND" | f == "OR") && depth == 0)
                                {
                                    lf = lf.Trim();
                                    if (lf.Length > 0)
                                    {
                                        lstWhere.Items.Add(lf);
                                        lf = f + " ";
                                    }
                                }
                                else if (f.Length > 0)
                                {
                                    lf = lf + f + " ";
                                    depth += f.Count(c => c == '(') - f.Count(c => c == ')');
                                }
                            }
                            lf = lf.Trim();
                            if (lf.Length > 0)
                                lstWhere.Items.Add(lf);
                        }
                        else if (flds[i] == "ORDER")
                        {
                            string lbl2 = "";
                            // An ORDER that is the last token ends the whole parse, because this
                            // break leaves the outer token loop.
                            if (i >= flds.GetUpperBound(0))
                                break;

                            // Tokens after ORDER are read until GROUP BY, and "BY" itself is
                            // skipped. A token ending in "," closes an entry: "[T].a" then "ASC,"
                            // gives "[T].a  ASC", with two spaces from the concatenation. The text
                            // after the last comma forms the final entry.
                            for (int j = i + 1, mTo = flds.GetUpperBound(0); j <= mTo; j++)
                            {
                                var s = flds[j].Trim();

                                if (s == "GROUP")
                                {
                                    if (j < flds.GetUpperBound(0))
                                    {
                                        if (flds[j + 1] == "BY")
                                            break;
                                    }
                                }
                                else if (s != "BY" && s.Length > 0)
                                {
                                    if (s.EndsWith(","))
                                    {
                                        s = s.TrimEnd(',');
                                        lbl2 = lbl2 + " " + s;
                                        lstOrderBy.Items.Add(lbl2);
                                        lbl2 = "";
                                    }
                                    else
                                    {
                                        lbl2 = lbl2 + s + " ";
                                    }
                                }
                            }
                            if (lbl2.Length > 0)
                                lstOrderBy.Items.Add(lbl2);

                            // Nothing after the ORDER BY list is parsed, because this break ends
                            // the token loop.
                            break;
                        }
                    }
                }

                //GROUPBY CLAUSE
                chkGroup.Checked = groupByQry.Length > 0;
                txtGroupby.Text = groupByQry;

                //Finish it
                txtDataQry.Text = dataQry;
                // Runs after parsing so that the join controls reflect whether a detail table was
                // found.
                EnableDisableJoin();
                CenterToScreen();
                Form frm = this;
                gForms.LocateMe(ref frm);
                // A negative Top left by the saved placement is raised to 0, keeping the title bar
                // reachable.
                if (this.Top < 0)
                    this.Top = 0;

                // Set only now, so the calculated-field combo handlers insert nothing while the
                // lists above are being filled.
                _isLoaded = true;
                gWait.ShowProgressBar("");

                // btnOK_Click sets OK only after ValidateInput agrees; the three ref values are
                // replaced only when ShowDialog returns OK.
                if (this.ShowDialog() == DialogResult.OK)
                {
                    dataQry = txtDataQry.Text;
                    calculatedQry = txtCalcFlds.Text;
                    groupByQry = txtGroupby.Text;
                    retValue = true;
                }

                frm = this;
                // The window position is saved whether the dialog was confirmed or cancelled.
                gForms.LocateMeSave(ref frm, "");
                return retValue;
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex);
                retValue = false;
            }
            finally
            {
                gWait.ShowProgressBar("");
            }

            return retValue;
        }
        /// <summary>
        /// Rebuilds cboOps from _ops behind a blank item and keeps the previous choice when it is
        /// still listed. A blank operator makes btnWhereAdd_Click add the field alone.
        /// </summary>
        private void AddOperators() // own func to enable update if necessary 
        {
            string[] tem = _ops.Split('|');
            try
            {
                var cb = cboOps;
                string tx = cb.Text;
                cb.Items.Clear();
                cb.Items.Add("");
                cb.Sorted = false;
                foreach (string s in tem)
                    cb.Items.Add(s);
                if (cb.Items.Contains(tx))
                    cb.Text = tx;
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex);
            }
            finally
            {
                tem = null;
            }
        }
        /// <summary>
        /// Releases both column caches when the form closes; they are rebuilt the next time a table
        /// is chosen.
        /// </summary>
        private void dlgSystemQuery_FormClosing(object Sender, FormClosingEventArgs e)
        {
            CloseLocalVars();
        }
        /// <summary>
        /// Only drops the two array references; the control contents stay as they are.
        /// </summary>
        private void CloseLocalVars()
        {
            try
            {
                _mFlds = null;
                _dFlds = null;
            }
            catch
            {
            }
        }
        /// <summary>
        /// Right-click opens the sort menu only while the list is unsorted, with _listRef recording
        /// that the detail list asked.
        /// </summary>
        private void lstDetailFlds_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right & lstDetailFlds.Sorted == false)
            {
                _listRef = 1;
                mnuSort.Show(lstDetailFlds, e.X, e.Y);
            }
        }
        /// <summary>
        /// Master counterpart of the handler above, setting _listRef to 0.
        /// </summary>
        private void lstMasterFlds_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right & lstMasterFlds.Sorted == false)
            {
                _listRef = 0;
                mnuSort.Show(lstMasterFlds, e.X, e.Y);
            }
        }
        /// <summary>
        /// Sorting is one-way here; the table selection handlers set Sorted back to false when they
        /// refill the list.
        /// </summary>
        private void miSort_Click(object sender, EventArgs e)
        {
            mnuSort.Close();

            if (_listRef == 0)
                lstMasterFlds.Sorted = true;
            else
                lstDetailFlds.Sorted = true;
        }
        private void btnMAll_Click(object sender, EventArgs e)
        {
            SelectMasterFields(true);
        }
        private void btnMNone_Click(object sender, EventArgs e)
        {
            SelectMasterFields(false);
        }
        private void SelectMasterFields(bool selectAll)
        {
            // select or clear the fields of the master table;
            // edit-tracking fields are only ever cleared.

            try
            {
                var cblst = lstMasterFlds;
                for (int i = 0, mTo = cblst.Items.Count - 1; i <= mTo; i++)
                {
                    string s = cblst.Items[i].ToString();
                    // The three edit-tracking names come from mData. All leaves their check state
                    // unchanged; None clears them like every other field.
                    if (s == mData.FLD_EDITDATE | s == mData.FLD_EDITED | s == mData.FLD_EDITOR)
                    {
                        if (selectAll == false)
                            cblst.SetItemChecked(i, selectAll);
                    }
                    else
                        cblst.SetItemChecked(i, selectAll);
                }
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex);
            }
        }
        private void btnDAll_Click(object sender, EventArgs e)
        {
            SelectDetailFields(true);
        }
        private void btnDNone_Click(object sender, EventArgs e)
        {
            SelectDetailFields(false);
        }
        /// <summary>
        /// The key field, the edit-tracking fields and the master's foreign-key name are left
        /// unchanged by All and cleared by None. With master "Orders", that name is "Orders_ID".
        /// </summary>
        private void SelectDetailFields(bool selectAll)
        {
            // select all of the fields for the detail table

            string keyFld = cboMasterTbl.Text + "_ID"; // we do not do anything with Key ID 

            try
            {
                var cbLst = lstDetailFlds;
                for (int i = 0, mTo = cbLst.Items.Count - 1; i <= mTo; i++)
                {
                    string s = cbLst.Items[i].ToString();
                    if (s == mData.FLD_KEYID | s == mData.FLD_EDITDATE | s == mData.FLD_EDITED | s == mData.FLD_EDITOR | s == keyFld)
                    {
                        if (selectAll == false)
                        {
                            cbLst.SetItemChecked(i, selectAll);
                        }
                    }
                    else
                    {
                        cbLst.SetItemChecked(i, selectAll);
                    }
                }
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex);
            }
        }
        private void InsertText(string newText)
        {
            try
            {
                TextBox txtBox = txtDataQry;

                if (txtBox.Text.Length > 0)
                {
                    int start = 0;

                    if (txtBox.SelectionStart > -1)
                        start = txtBox.SelectionStart;

                    if (start == txtBox.Text.Length)
                    {
                        txtBox.Text = txtBox.Text + newText;
                    }
                    else
                    {
                        txtBox.Text = txtBox.Text.Substring(0, start) + newText + txtBox.Text.Substring(start);
                    }
                }
                else
                {
                    txtBox.Text = newText;
                }
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex);
            }
        }
        /// <summary>
        /// Opens the text editor with the box's text, font and color, then replaces the text with
        /// whatever the editor returns.
        /// </summary>
        private void txtDataQry_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                var txt = txtDataQry;
                txt.Text = gDialogs.ShowTextEditor(txt.Text, true, txt.Font, txt.ForeColor.ToArgb(), "Edit Script");
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex);
            }
        }
        /// <summary>
        /// Same editor round trip for the calculated-fields box.
        /// </summary>
        private void txtCalcFlds_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                var txt = txtCalcFlds;
                txt.Text = gDialogs.ShowTextEditor(txt.Text, true, txt.Font, txt.ForeColor.ToArgb(), "Edit Calculated Fields");
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex);
            }
        }
        /// <summary>
        /// Rebuilds the master column cache and the master field and key lists for the chosen
        /// table, then refreshes the calculated-field, WHERE and ORDER BY field lists. Empty text
        /// only clears the field list.
        /// </summary>
        private void cboMasterTbl_SelectedValueChanged(object sender, EventArgs e)
        {
            string fldName = cboMasterTbl.Text;
            int i = 0;
            try
            {
                if (fldName.Length > 0)
                {
                    if (_connString.Length > 0)
                    {
                        if (_mFlds != null)
                        {
                            _mFlds = null;
                        }

                        // On the current connection the schema comes from a one-row read: SELECT
                        // TOP 1, or LIMIT 1 for SQLite, with gDataSQL.SP_READBYTBL passed as the
                        // procedure for SQL. Any other connection gets the array from
                        // gData.ReadFieldNames.
                        if (_connString.ToLower() == mData.CurrentConnectionString.ToLower())
                        {
                            string dbType = mData.DatabaseTypeFromConnectionString(ref _connString);
                            string customProc = "";
                            if (dbType == mData.FileTypeSQL)
                            {
                                customProc = gDataSQL.SP_READBYTBL;
                            }

                            string sqlQry = "SELECT TOP 1 * FROM [" + fldName + "]";
                            if (dbType == mData.FileTypeSQLite)
                            {
                                sqlQry = "SELECT * FROM [" + fldName + "] LIMIT 1";
                            }
                            System.Data.DataTable dt = gData.ReadDataTable(_connString, sqlQry, customProc, fldName, "", "", "", "", "");
                            if (dt != null)
                            {
                                // One row per column and six slots. "Count - 1 + 1" is just the
                                // column count, so a table with 0 columns gives an empty array and
                                // the loop does nothing.
                                _mFlds = new object[dt.Columns.Count - 1 + 1, 6];
                                int c = dt.Columns.Count - 1;
                                for (i = 0; i <= c; i++)
                                {
                                    _mFlds[i, 0] = fldName;
                                    string colName = dt.Columns[i].ColumnName;
                                    string fldType = dt.Columns[i].DataType.ToString();
                                    _mFlds[i, 1] = colName;
                                    fldType = mData.TranslateSystemTypeToCustom(fldType);
                                    if (fldType == mData.FLDTYPE_VARCHAR)
                                    {
                                        // A VARCHAR column whose ExtendedProperties hold an
                                        // "IsMemo" entry is typed as MEMO instead;
                                        // btnWhereAdd_Click quotes both types the same way.
                                        if (dt.Columns[colName].ExtendedProperties.Count > 0 && dt.Columns[colName].ExtendedProperties["IsMemo"] != null)
                                        {
                                            fldType = mData.FLDTYPE_MEMO;
                                        }
                                    }
                                    _mFlds[i, 2] = fldType;
                                    _mFlds[i, 3] = dt.Columns[i].MaxLength;
                                    _mFlds[i, 4] = "";
                                    _mFlds[i, 5] = "x";
                                }
                            }
                        }
                        else
                        {
                            _mFlds = (object[,])gData.ReadFieldNames(_connString, fldName);
                        }

                        if (_mFlds != null)
                        {
                            CheckedListBox lst = lstMasterFlds;
                            lst.Items.Clear();
                            // The list is refilled unsorted, in column order, which undoes any
                            // sort made from the context menu.
                            lst.Sorted = false;
                            // the key combo offers this table's fields only
                            cboMasterKeyFld.Items.Clear();
                            cboMasterKeyFld.Items.Add("");

                            for (i = 0; i <= _mFlds.GetUpperBound(0); i++)
                            {
                                // MASTER TABLE FIELD LIST

                                string f = _mFlds[i, 1].ToString();
                                // Names with spaces, and every name for Excel, are wrapped in
                                // brackets, so "Unit Price" becomes "[Unit Price]". These
                                // bracketed texts are what the query parser compares and
                                // CreateSelectStmt writes out.
                                if (f.Contains(" ") | _dbType == mData.FileTypeExcel)
                                {
                                    if (!f.StartsWith("["))
                                        f = "[" + f;

                                    if (!f.EndsWith("]"))
                                        f = f + "]";
                                }

                                lst.Items.Add(f);

                                // MASTER KEY FIELD LIST

                                string fType = _mFlds[i, 2].ToString();
                                // Only fields typed VARCHAR or INT are offered as keys, and each
                                // name is added once.
                                if (fType == "VARCHAR" || fType == "INT")
                                {
                                    if (!cboMasterKeyFld.Items.Contains(f))
                                        cboMasterKeyFld.Items.Add(f);
                                }
                            }

                            // automatically add KeyID if available!

                            var cbo = cboMasterKeyFld;
                            // KeyID is preferred, then GuidID. If neither exists the key stays
                            // blank, and CreateJoinText then builds no join.
                            if (cbo.Items.Contains("KeyID"))
                                cbo.Text = "KeyID";
                            else if (cbo.Items.Contains("GuidID"))
                                cbo.Text = "GuidID";
                        }
                    }
                }
                else
                {
                    // Empty text clears only the field list; the key combo and the cache keep
                    // their contents.
                    lstMasterFlds.Items.Clear();
                }

                // The calculated-field list and the WHERE and ORDER BY field lists are rebuilt in
                // every case, including when the table was cleared.
                RefillCalcFieldList();
                UpdateWhereFields();
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex);
            }

            return;
        }
        /// <summary>
        /// Detail twin of the master handler. It differs in guessing the join key from the master
        /// table's name and in updating the join controls, which depend on a detail table being
        /// chosen.
        /// </summary>
        private void cboDetailTbl_SelectedValueChanged(object sender, EventArgs e)
        {
            String fldName = cboDetailTbl.Text;
            int i = 0;
            try
            {
                if (fldName.Length > 0)
                {
                    if (_connString.Length > 0)
                    {
                        if (_dFlds != null)
                        {
                            _dFlds = null;
                        }

                        if (_connString.ToLower() == mData.CurrentConnectionString.ToLower())
                        {
                            mData.IsConnStrSQL(_connString);
                            string customProc = "";
                            string dbType = mData.DatabaseTypeFromConnectionString(ref _connString);
                            if (dbType == mData.FileTypeSQL)
                            {
                                customProc = gDataSQL.SP_READBYTBL;
                            }

                            string sqlQry = "SELECT TOP 1 * FROM [" + fldName + "]";

                            if (dbType == mData.FileTypeSQLite)
                            {
                                sqlQry = "SELECT * FROM [" + fldName + "] LIMIT 1";
                            }

                            System.Data.DataTable dt = gData.ReadDataTable(_connString, sqlQry, customProc, fldName, "", "", "", "", "");
                            if (dt != null)
                            {
                                _dFlds = new object[dt.Columns.Count - 1 + 1, 6];
                                int loopTo = dt.Columns.Count - 1;
                                for (i = 0; i <= loopTo; i++)
                                {
                                    _dFlds[i, 0] = fldName;
                                    String colName = dt.Columns[i].ColumnName;
                                    String fldType = dt.Columns[i].DataType.ToString();
                                    _dFlds[i, 1] = colName;
                                    fldType = mData.TranslateSystemTypeToCustom(fldType);
                                    if (fldType == mData.FLDTYPE_VARCHAR)
                                    {
                                        if (dt.Columns[colName].ExtendedProperties.Count > 0 && dt.Columns[colName].ExtendedProperties["IsMemo"] != null)
                                        {
                                            fldType = mData.FLDTYPE_MEMO;
                                        }
                                    }
                                    _dFlds[i, 2] = fldType;
                                    _dFlds[i, 3] = dt.Columns[i].MaxLength;
                                    _dFlds[i, 4] = "";
                                    _dFlds[i, 5] = "x";
                                }
                            }
                        }
                        else
                        {
                            _dFlds = (object[,])gData.ReadFieldNames(_connString, fldName);
                        }

                        if (_dFlds != null)
                        {
                            CheckedListBox lst = lstDetailFlds;
                            lst.Items.Clear();
                            lst.Sorted = false;
                            cboDetailKeyFld.Items.Clear();
                            cboDetailKeyFld.Items.Add("");

                            for (i = 0; i <= _dFlds.GetUpperBound(0); i++)
                            {
                                // DETAIL TABLE FIELD LIST

                                string fld = _dFlds[i, 1].ToString();
                                if (fld.Contains(" ") | _dbType == mData.FileTypeExcel)
                                {
                                    if (!fld.StartsWith("["))
                                        fld = "[" + fld;

                                    if (!fld.EndsWith("]"))
                                        fld = fld + "]";
                                }

                                lst.Items.Add(fld);

                                // detail key FIELD LIST

                                string fType = _dFlds[i, 2].ToString();
                                if (fType == "VARCHAR" || fType == "INT")
                                {
                                    if (!cboDetailKeyFld.Items.Contains(fld))
                                        cboDetailKeyFld.Items.Add(fld);
                                }
                            }

                            //automatically add Join Key if available!

                            if (cboMasterTbl.Text.Length > 0)
                            {
                                string mstr = cboMasterTbl.Text;
                                var cbo = cboDetailKeyFld;
                                // The guess uses the master name: for "Orders" it tries
                                // "Orders_GuidID", then "Orders_KeyID", and otherwise leaves the
                                // key blank.
                                if (cbo.Items.Contains(mstr + "_GuidID"))
                                    cbo.Text = mstr + "_GuidID";
                                else if (cbo.Items.Contains(mstr + "_KeyID"))
                                    cbo.Text = mstr + "_KeyID";
                            }
                        }
                    }
                }
                else
                {
                    lstDetailFlds.Items.Clear();
                }

                RefillCalcFieldList();
                // Choosing or clearing a detail table enables or disables the join choice.
                EnableDisableJoin();
                UpdateWhereFields();
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex);
            }

            return;
        }
        /// <summary>
        /// Lists every cached master column, then every cached detail column, as "[table].column"
        /// with the raw column name, e.g. "[Orders].Unit Price". The prefix comes from the combo
        /// text, not from the cache.
        /// </summary>
        private void RefillCalcFieldList()
        {
            // tblName value MUST be equal to Master or Detail table name!

            string tblName = "";
            int i = 0;
            try
            {
                var cb = cboCalcFlds;
                cb.Items.Clear();
                cb.Sorted = true;
                cb.Items.Add(_calcChooseField);
                if (_mFlds != null)
                {
                    tblName = "[" + cboMasterTbl.Text + "].";

                    for (i = 0; i <= _mFlds.GetUpperBound(0); i++)
                    {
                        // MASTER TABLE FIELD LIST
                        string f = _mFlds[i, 1].ToString();
                        cb.Items.Add(tblName + f);
                    }
                }
                if (_dFlds != null)
                {
                    tblName = "[" + cboDetailTbl.Text + "].";
                    for (i = 0; i <= _dFlds.GetUpperBound(0); i++)
                    {
                        // DETAIL TABLE FIELD LIST
                        string f = _dFlds[i, 1].ToString();
                        cb.Items.Add(tblName + f);
                    }
                }
                // The combo ends on the marker item so the next real choice counts as a change.
                cb.Text = this._calcChooseField;
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex);
            }
        }
        /// <summary>
        /// Once loaded, a chosen field is inserted into the calculated-fields text and the combo is
        /// set back to the marker. That reset raises the event again, but the marker check stops
        /// it.
        /// </summary>
        private void cboCalcFlds_SelectedValueChanged(object sender, EventArgs e)
        {
            try
            {
                if (_isLoaded)
                {
                    string newTxt = cboCalcFlds.Text;

                    if (newTxt != this._calcChooseField)
                    {
                        InsertTextInCalcTextField(newTxt);
                        cboCalcFlds.Text = this._calcChooseField;
                    }
                }
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex);
            }
        }
        /// <summary>
        /// Same pattern for formula templates, using the formula marker.
        /// </summary>
        private void cboCalcFormulas_SelectedValueChanged(object sender, EventArgs e)
        {
            try
            {
                if (_isLoaded)
                {
                    string newTxt = cboCalcFormulas.Text;

                    if (newTxt != _calcChooseFormula)
                    {
                        InsertTextInCalcTextField(newTxt);
                        cboCalcFormulas.Text = _calcChooseFormula;
                    }
                }
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex);
            }
        }
        /// <summary>
        /// Inserts after the current selection rather than over it. With text "ab" and the caret
        /// after "a", the result is "a" + new + "b"; with "b" selected, the new text follows "b".
        /// An empty box just takes the new text.
        /// </summary>
        private void InsertTextInCalcTextField(string newText)
        {
            string txt = txtCalcFlds.Text;

            try
            {
                if (txt.Length > 0)
                {
                    if (txtCalcFlds.SelectionStart > -1)
                    {
                        int start = txtCalcFlds.SelectionStart + txtCalcFlds.SelectionLength;
                        string prefix = txt.Substring(0, start);
                        string suffix = txt.Substring(start);
                        txt = prefix + newText + suffix;
                    }
                    else
                    {
                        txtCalcFlds.Text = txt + newText;
                    }
                }
                else
                {
                    txt = newText;
                }
                txtCalcFlds.Text = txt;
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex);
            }
        }
        /// <summary>
        /// Rebuilds cboFilters like AddOperators, but skips repeated pieces of _filters.
        /// </summary>
        private void AddFilters() // own func to enable update if necessary
        {
            // add Filters

            string[] tem = _filters.Split('|');
            try
            {
                var cb = cboFilters;
                string tx = cb.Text;
                cb.Items.Clear();
                cb.Items.Add("");
                cb.Sorted = false;
                foreach (var s in tem)
                {
                    if (!cb.Items.Contains(s))
                        cb.Items.Add(s);
                }
                if (cb.Items.Contains(tx))
                    cb.Text = tx;
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex);
            }
            finally
            {
                tem = null;
            }
        }
        /// <summary>
        /// Fills cboWhereFlds with the master list items as "[master].item", sorted, then the
        /// detail items sorted after them. Detail fields are listed only when a master table is
        /// set. cboOrderFlds receives a copy, blank first item included. Items already carry
        /// brackets where needed, so "[Orders].[Unit Price]" can appear.
        /// </summary>
        private void UpdateWhereFields()
        {
            var allFlds = new ArrayList();
            var sortFlds = new ArrayList();
            try
            {
                // update lstWhereFlds based on master/detail tables

                if (cboMasterTbl.Text.Length > 0)
                {
                    //Master
                    string tblStr = "[" + cboMasterTbl.Text + "].";
                    foreach (var fld in lstMasterFlds.Items)
                    {
                        allFlds.Add(tblStr + fld);
                    }

                    //Detail
                    if (cboDetailTbl.Text.Length > 0)
                    {
                        tblStr = "[" + cboDetailTbl.Text + "].";
                        foreach (var fld in lstDetailFlds.Items)
                        {
                            sortFlds.Add(tblStr + fld);
                        }
                    }
                }

                var cbo = cboWhereFlds;
                // fill where flds
                cbo.Items.Clear();
                cbo.Items.Add("");
                cbo.Sorted = false;

                allFlds.Sort();

                foreach (var fld in allFlds)
                {
                    cbo.Items.Add(fld);
                }

                sortFlds.Sort();

                foreach (var fld in sortFlds)
                {
                    cbo.Items.Add(fld);
                }

                // fill order fields
                cboOrderFlds.Items.Clear();
                cboOrderFlds.Sorted = false;
                foreach (var fld in cbo.Items)
                {
                    cboOrderFlds.Items.Add(fld);
                }

                cbo = null;
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex);
            }
        }
        /// <summary>
        /// Joins the lstWhere entries with spaces. On the system connection it adds IsDeleted =
        /// 'No' for the master, and also for the detail when the join is inner or blank. The result
        /// is trimmed, so it starts with "WHERE" with no leading space, or is empty when there is
        /// nothing to filter.
        /// </summary>
        private string CreateWhereClause()
        {
            //returns empty [WHERE] clause if either table is not selected

            string clause = "";
            string flds = "";
            string tblStr1 = "[" + cboMasterTbl.Text + "].";
            string tblStr2 = "";
            try
            {
                if (cboDetailTbl.Text.Length > 0)
                    tblStr2 = "[" + cboDetailTbl.Text + "].";

                foreach (string e in lstWhere.Items)
                {
                    flds = flds + e + " ";
                }

                flds = flds.Trim();
                if (_isSystemConn)
                {
                    // append IsDeleted = 'No' to the query!
                    // Problem: with INNER JOIN - it is wrong unless both tables have IsDeleted field!

                    // A blank join choice is the INNER JOIN that CreateJoinText defaults to.
                    bool joinInner = cboJoin.Text.StartsWith("INNER") || cboJoin.Text.Length == 0;
                    if (flds.Length > 0)
                    {
                        // The Contains check keeps a reloaded query, whose WHERE parse already
                        // holds this condition, from gaining a second copy. The entries are
                        // bracketed, so an OR among them cannot bypass the test.
                        if (!flds.Contains(tblStr1 + "IsDeleted = 'No'"))
                        {
                            flds = "(" + flds + ") AND " + tblStr1 + "IsDeleted = 'No'";
                        }

                        if (tblStr2.Length > 0 & joinInner)
                        {
                            if (!flds.Contains(tblStr2 + "IsDeleted = 'No'"))
                            {
                                flds = flds + " AND " + tblStr2 + "IsDeleted = 'No'";
                            }
                        }

                        // For example, the entry "[Orders].Qty > 5" gives " WHERE ([Orders].Qty > 5)
                        // AND [Orders].IsDeleted = 'No'".
                        clause = " WHERE " + flds;
                    }
                    else
                    {
                        // With no entries on the system connection, the clause holds only the
                        // deletion filters, e.g. "WHERE [Orders].IsDeleted = 'No'".
                        clause = " WHERE " + tblStr1 + "IsDeleted = 'No'";
                        if (joinInner && tblStr2.Length > 0)
                            clause = clause + " AND " + tblStr2 + "IsDeleted = 'No'";
                    }
                }
                else
                {
                    // Other connections use the entries as they are. With none, only "WHERE"
                    // remains, and the check below removes it.
                    clause = " WHERE " + flds;
                }

                // check if anything was added
                clause = clause.Trim();
                // A bare trailing WHERE is cut by its five characters, so an empty filter gives an
                // empty string.
                if (clause.ToUpper().EndsWith("WHERE"))
                    clause = clause.Substring(0, clause.Length - Strings.Len("WHERE"));
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex);
            }

            return clause;
        }
        /// <summary>
        /// Builds one WHERE entry from the field, operator, filter and value controls and appends
        /// it to lstWhere. Every entry except the first gets the AND/OR choice as a prefix.
        /// </summary>
        private void btnWhereAdd_Click(object sender, EventArgs e)
        {
            string lf = "";

            string field = cboWhereFlds.Text;
            string ops = cboOps.Text;
            string filters = cboFilters.Text;
            string value = txtWhere.Text;

            string tblStr1 = cboMasterTbl.Text;
            string tblStr2 = cboDetailTbl.Text;

            int i = 0;

            try
            {
                if (field.Length > 0)
                {
                    //get the data type

                    string dbType = "";
                    string fldName = "";
                    // Fields without the master prefix are looked up as detail fields. The type
                    // lookup matches the table name and the bare column name, without the
                    // brackets the list gives it.
                    if (field.StartsWith("[" + tblStr1 + "]."))
                    {
                        // in master fields
                        fldName = field.Replace("[" + tblStr1 + "].", "").TrimStart('[').TrimEnd(']');
                        for (i = 0; i <= _mFlds.GetUpperBound(0); i++)
                        {
                            // Both the table name in slot 0 and the bare column name in slot 1
                            // must match; an unmatched field leaves dbType empty and its value
                            // unquoted.
                            if (_mFlds[i, 0].ToString() == tblStr1 & _mFlds[i, 1].ToString() == fldName)
                            {
                                dbType = _mFlds[i, 2].ToString();
                                break;
                            }
                        }
                    }
                    else
                    {
                        //assume a detail field
                        fldName = field.Replace("[" + tblStr2 + "].", "").TrimStart('[').TrimEnd(']');
                        for (i = 0; i <= _dFlds.GetUpperBound(0); i++)
                        {
                            if (_dFlds[i, 0].ToString() == tblStr2 & _dFlds[i, 1].ToString() == fldName)
                            {
                                dbType = _dFlds[i, 2].ToString();
                                break;
                            }
                        }
                    }

                    // build the WHERE filter listing
                    lf = field;

                    // Without an operator the entry is the field alone. With one, a chosen filter
                    // is inserted as is instead of the value; otherwise the value is formatted by
                    // the field's type.
                    if (ops.Length > 0)
                    {
                        lf = lf + " " + ops;

                        if (filters.Length > 0)
                        {
                            lf = lf + " " + filters + " ";
                        }
                        else
                        {
                            if (dbType == mData.FLDTYPE_VARCHAR || dbType == mData.FLDTYPE_MEMO)
                            {
                                // Text values get single quotes with inner quotes doubled: LIKE
                                // with O'Brien gives "LIKE '%O''Brien%'", and = gives "=
                                // 'O''Brien'".
                                if (ops == "LIKE" || ops == "NOT LIKE")
                                    lf = lf + " '%" + value.Replace("'", "''") + "%' ";
                                else
                                    lf = lf + " '" + value.Replace("'", "''") + "' ";
                            }
                            else if (dbType == mData.FLDTYPE_DATE)
                            {
                                // A type name containing "SQL" counts as SQL. The value goes
                                // through Conversions.ToDate, and text that is not a date throws;
                                // the catch logs it and no entry is added.
                                bool isSQL = _dbType.Contains("SQL");
                                value = mData.TranslateDateToQueryString(Conversions.ToDate(value), (isSQL == false));
                                lf = lf + " " + value + " ";
                            }
                            else
                            {
                                // Other types, numbers among them, go in unquoted, exactly as
                                // typed.
                                lf = lf + " " + value + " ";
                            }
                        }
                    }
                }

                // define and/or side
                if (lf.Length > 0)
                {
                    // The first entry gets no connector. Later ones get the AND/OR choice, which
                    // is set to AND when blank.
                    if (lstWhere.Items.Count > 0)
                    {
                        if (cboAndOr.Text.Length == 0)
                            cboAndOr.Text = "AND";

                        lf = cboAndOr.Text + " " + lf;
                    }

                    // add to list 
                    lstWhere.Items.Add(lf);
                }
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex);
            }
        }
        /// <summary>
        /// Removes the selected entry. If entries remain, the new first one loses any leading AND
        /// or OR, so the joined clause never starts with a connector.
        /// </summary>
        private void btnWhereDelete_Click(object sender, EventArgs e)
        {
            try
            {
                var lstBox = lstWhere;
                if (lstBox.SelectedIndex > -1)
                {
                    lstBox.Items.RemoveAt(lstBox.SelectedIndex);
                    if (lstBox.Items.Count > 0)
                    {
                        // always remove initial [AND] or [OR]
                        lstBox.Items[0] = lstBox.Items[0].ToString().Trim();
                        if (lstBox.Items[0].ToString().StartsWith("AND"))
                            lstBox.Items[0] = lstBox.Items[0].ToString().Substring(4).Trim();
                        else if (lstBox.Items[0].ToString().StartsWith("OR"))
                            lstBox.Items[0] = lstBox.Items[0].ToString().Substring(3).Trim();
                    }
                }
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex);
            }
        }
        private void btnWhereDown_Click(object sender, EventArgs e)
        {
            ListBox lst = lstWhere;
            MoveItemUpOrDown(ref lst, false);
            // The property setter only stores the reference, so assigning back the list passed by
            // ref changes no wiring.
            lstWhere = lst;
        }
        private void btnWhereUp_Click(object sender, EventArgs e)
        {
            ListBox lst = lstWhere;
            MoveItemUpOrDown(ref lst, true);
            lstWhere = lst;
        }
        /// <summary>
        /// Swaps the selected item's text with its neighbour, and the selection follows. Nothing
        /// happens at either end or with no selection. Any connector moves with its entry, except
        /// that the first WHERE entry has none: moving "OR b = 2" above "a = 1" gives "b = 2" and
        /// "OR a = 1".
        /// </summary>
        private void MoveItemUpOrDown(ref ListBox lstBox, bool moveUp)
        {
            string t1 = "";
            string t2 = "";
            try
            {
                var lst = lstBox;
                int i = lst.SelectedIndex;
                if (moveUp)
                {
                    if (i > 0)
                    {
                        t1 = lst.Items[i].ToString();
                        t2 = lst.Items[i - 1].ToString();
                        lst.Items[i] = t2;
                        lst.Items[i - 1] = t1;
                        lst.SelectedIndex = i - 1;
                    }
                }
                else
                {
                    if (i > -1 && i < lst.Items.Count - 1)
                    {
                        t1 = lst.Items[i].ToString();
                        t2 = lst.Items[i + 1].ToString();
                        lst.Items[i] = t2;
                        lst.Items[i + 1] = t1;
                        lst.SelectedIndex = i + 1;
                    }
                }
                // This connector move applies only to lstWhere and needs two or more entries. A
                // connector that reached the top moves to the entry now second, and the selection
                // is then restored.
                string top = lst.Items.Count > 1 ? lst.Items[0].ToString() : "";
                if (lst == lstWhere && (top.StartsWith("AND ") || top.StartsWith("OR ")))
                {
                    int sel = lst.SelectedIndex;
                    // cn keeps its trailing space, e.g. "OR ", so prefixing it yields "OR a = 1".
                    string cn = top.Substring(0, top.IndexOf(' ') + 1);
                    lst.Items[0] = top.Substring(cn.Length);
                    lst.Items[1] = cn + lst.Items[1].ToString();
                    lst.SelectedIndex = sel;
                }
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex);
            }
        }
        /// <summary>
        /// Appends "field direction" to lstOrderBy. A blank direction becomes ASC and is shown in
        /// cboDir, and the same field may be added more than once.
        /// </summary>
        private void btnOrderAdd_Click(object sender, EventArgs e)
        {
            string f = cboOrderFlds.Text;
            string d = cboDir.Text;

            try
            {
                if (f.Length > 0)
                {
                    if (d.Length == 0)
                    {
                        cboDir.Text = "ASC";
                        d = "ASC";
                    }
                    lstOrderBy.Items.Add(f + " " + d);
                }
                else
                {
                    MessageBox.Show("Please choose the field.", "No Field", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex);
            }
        }
        private void btnOrderDelete_Click(object sender, EventArgs e)
        {
            try
            {
                var lst = lstOrderBy;
                if (lst.SelectedIndex > -1)
                {
                    lst.Items.RemoveAt(lst.SelectedIndex);
                }
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex);
            }
        }
        private void btnOrderDown_Click(object sender, EventArgs e)
        {
            ListBox lst = lstOrderBy;
            MoveItemUpOrDown(ref lst, false);
            lstOrderBy = lst;
        }
        private void btnOrderUp_Click(object sender, EventArgs e)
        {
            ListBox lst = lstOrderBy;
            MoveItemUpOrDown(ref lst, true);
            lstOrderBy = lst;
        }
        /// <summary>
        /// Joins the entries with ", " after "ORDER BY" and keeps a leading space: "[T].a ASC" and
        /// "[T].b DESC" give " ORDER BY [T].a ASC, [T].b DESC". No entries give an empty string.
        /// </summary>
        private string CreateOrderByClause()
        {
            string ret = "";
            try
            {
                var lst = lstOrderBy;
                if (lst.Items.Count > 0)
                {
                    ret = " ORDER BY ";
                    foreach (string s in lst.Items)
                    {
                        ret = ret + s + ", ";
                    }
                    ret = ret.Trim();
                    ret = " " + ret.TrimEnd(',');  // comma separator
                }
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex);
            }
            return ret;
        }
        /// <summary>
        /// Rebuilds the GROUP BY text on each toggle; unchecking writes an empty string into
        /// txtGroupby.
        /// </summary>
        private void chkGroup_CheckedChanged(object sender, EventArgs e)
        {
            CreateGroupByString();
        }
        /// <summary>
        /// Builds "GROUP BY" over the checked master fields, then the checked detail fields, each
        /// as "[table].item". System fields are kept only on the system connection and moved to the
        /// end. The result, possibly empty, is written into txtGroupby and returned.
        /// </summary>
        private string CreateGroupByString()
        {
            string ret = "";
            try
            {
                // Nothing is built unless grouping is on, a master table is set and at least one
                // master field is checked.
                if (chkGroup.Checked && cboMasterTbl.Text.Length > 0 & lstMasterFlds.CheckedItems.Count > 0)
                {
                    //ops - fields added ONLY if checked

                    string pd = "[" + cboMasterTbl.Text + "].";
                    string fldList = "";
                    string sysFldList = "";

                    foreach (string s in lstMasterFlds.CheckedItems)
                    {
                        if (s == "IsDeleted" || s == "IsActive" ||
                            s == "IsEdited" || s == "EditDate" || s == "Editor")
                        {
                            if (_isSystemConn)
                                sysFldList = sysFldList + pd + s + ", ";
                        }
                        else
                        {
                            fldList = fldList + pd + s + ", ";
                        }
                    }

                    if (sysFldList.Length > 0)
                    {
                        sysFldList = sysFldList.Trim();
                        sysFldList = sysFldList.TrimEnd(',');
                    }

                    fldList = fldList.Trim();
                    fldList = fldList.TrimEnd(',');

                    string dtl = "[" + cboDetailTbl.Text + "].";
                    if (cboDetailTbl.Text.Length > 0 & lstDetailFlds.CheckedItems.Count > 0)
                    {
                        // The separator is added even when no regular master field was checked;
                        // the TrimStart at the end removes such a leading ", ".
                        fldList = fldList + ", ";

                        if (sysFldList.Length > 0)
                            sysFldList = sysFldList + ", ";

                        foreach (string s in lstDetailFlds.CheckedItems)
                        {
                            if (s == "IsDeleted" || s == "IsActive" ||
                                s == "IsEdited" || s == "EditDate" || s == "Editor")
                            {
                                if (_isSystemConn)
                                    sysFldList = sysFldList + dtl + s + ", ";
                            }
                            else
                            {
                                fldList = fldList + dtl + s + ", ";
                            }
                        }
                        fldList = fldList.Trim();
                        fldList = fldList.TrimEnd(',');
                    }

                    if (sysFldList.Length > 0)
                    {
                        sysFldList = sysFldList.Trim();
                        sysFldList = sysFldList.TrimEnd(',');

                        fldList = fldList + ", " + sysFldList;
                    }

                    // Example: master Orders with Id, Qty and IsDeleted checked on the system
                    // connection gives "GROUP BY [Orders].Id, [Orders].Qty, [Orders].IsDeleted".
                    ret = "GROUP BY " + fldList.TrimStart(',', ' ');
                }
                txtGroupby.Text = ret;
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex);
                ret = "";
            }

            return ret;
        }
        /// <summary>
        /// Fills cboJoin behind a blank item with mData.JoinChoices split on "|". CreateJoinText
        /// keeps the text before the first "-" of the chosen item, so each choice is expected to
        /// contain one.
        /// </summary>
        private void AddJoinOptions()
        {
            try
            {
                var cbo = cboJoin;
                cbo.Items.Clear();
                cbo.Sorted = false;
                cbo.Items.Add("");
                foreach (string s in mData.JoinChoices.Split('|'))
                {
                    cbo.Items.Add(s);
                }
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex);
            }
        }
        /// <summary>
        /// The join controls are usable only with a detail table, and clearing the detail table
        /// also clears the join choice.
        /// </summary>
        private void EnableDisableJoin()
        {
            bool isD = cboDetailTbl.Text.Length > 0;

            try
            {
                txtJoin.Enabled = isD;
                cboJoin.Enabled = isD;
                if (isD == false)
                {
                    cboJoin.Text = "";
                }
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex);
            }
        }
        /// <summary>
        /// Builds "kind [detail] ON [master].key=[detail].key", where kind is the choice text
        /// before its first "-". A blank choice uses the first INNER item when useDefault is true,
        /// without changing cboJoin. For a choice "INNER JOIN - ...", tables Orders and Lines, and
        /// keys KeyID and Orders_KeyID, this gives "INNER JOIN [Lines] ON
        /// [Orders].KeyID=[Lines].Orders_KeyID".
        /// </summary>
        private string CreateJoinText(bool useDefault = true)
        {
            string ret = "";
            string txt = cboJoin.Text;
            try
            {
                if (txt.Length == 0 & useDefault)
                {
                    var cbo = cboJoin;
                    foreach (string s in cbo.Items)
                    {
                        if (s.StartsWith("INNER"))
                        {
                            txt = s;
                            break;
                        }
                    }
                }

                if (txt.Length > 0)
                {
                    string joinText = txt.Substring(0, txt.IndexOf("-")).Trim();
                    string tblName1 = cboMasterTbl.Text;
                    string fldName1 = cboMasterKeyFld.Text;
                    string tblName2 = cboDetailTbl.Text;
                    string fldName2 = cboDetailKeyFld.Text;
                    // All four names must be set, otherwise the result is empty. The key texts are
                    // used as they are, brackets included.
                    if (!(tblName1.Length > 0 & tblName2.Length > 0 & fldName1.Length > 0 & fldName2.Length > 0))
                    {
                        //insufficient data to get the query
                        joinText = "";
                    }
                    else
                    {
                        joinText = joinText + " [" + tblName2 + "]" + " ON ";
                        joinText = joinText + "[" + tblName1 + "].";
                        joinText = joinText + fldName1 + "=";
                        joinText = joinText + "[" + tblName2 + "].";
                        joinText = joinText + fldName2;
                    }

                    ret = joinText;
                }
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex);
            }

            return ret;
        }
        /// <summary>
        /// After confirmation, checks every master field. When a detail table and both keys are
        /// set, it also picks the first INNER JOIN item and checks the detail fields. It then
        /// clears the calculated and GROUP BY text and builds the statement. The WHERE and ORDER BY
        /// lists are kept and flow into the new statement.
        /// </summary>
        private void btnDefaultQry_Click(object sender, EventArgs e)
        {
            try
            {
                var res = MessageBox.Show("This will replace all of your current settings... do you want to proceed?",
                    "Restore Default Query?", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (res != DialogResult.Yes)
                    return;

                // Without a master table nothing changes, even after the user answers Yes.
                if (cboMasterTbl.Text.Length <= 0)
                    return;

                // MASTER TABLE

                SelectMasterFields(true);

                // DETAIL TABLE

                if (cboMasterKeyFld.Text.Length > 0 && cboDetailTbl.Text.Length > 0 && cboDetailKeyFld.Text.Length > 0)
                {
                    foreach (string s in cboJoin.Items)
                    {
                        // choose INNER JOIN
                        if (s.StartsWith("INNER JOIN"))
                        {
                            cboJoin.Text = s;
                            break;
                        }
                    }

                    // SELECT DETAIL TABLE FLDS

                    if (cboJoin.Text.Length > 0)
                    {
                        SelectDetailFields(true);
                    }
                }

                // remove extra stuff
                txtCalcFlds.Text = "";
                txtGroupby.Text = "";

                // do it all
                CreateSelectStmt();
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex);
            }
        }
        private void btnCreateSelect_Click(object sender, EventArgs e)
        {
            CreateSelectStmt();
        }
        /// <summary>
        /// Writes a SELECT into txtDataQry: checked master fields, checked detail fields, then the
        /// system fields, FROM the master, followed by the join, WHERE and ORDER BY clauses. It
        /// then refreshes the GROUP BY box and records names and types for the caller. Without a
        /// master table or a checked master field it returns and leaves the box unchanged.
        /// </summary>
        private void CreateSelectStmt()
        {
            // Create Default COMMAND TEXT if necessary

            try
            {
                if (!(cboMasterTbl.Text.Length > 0 & lstMasterFlds.CheckedItems.Count > 0))
                    return;

                string ret = "SELECT ";
                string fldList = "";
                string sysFldList = "";
                string tblStr1 = "[" + cboMasterTbl.Text + "].";
                string[] flds = null;
                string[] t = null;

                // n is the last used index. The arrays start with one slot, so the first field
                // lands at index 0, and each later field grows them by one through CopyArray,
                // which keeps the values already stored.
                int n = -1;

                _qryFieldNames = "";
                _qryFieldTypes = "";

                flds = new string[1];
                t = new string[1];

                // MASTER TABLE FIELDS

                foreach (string fld in lstMasterFlds.CheckedItems)
                {
                    // System fields go to a separate list that is appended after the others, but
                    // every checked field, system ones included, enters the name and type arrays.
                    if (fld == "IsDeleted" || fld == "IsActive" ||
                        fld == "IsEdited" || fld == "EditDate" || fld == "Editor")
                    {
                        sysFldList = sysFldList + tblStr1 + fld + ", ";
                    }
                    else
                    {
                        fldList = fldList + tblStr1 + fld + ", ";
                    }


                    if (fld.Length > 0)
                    {
                        // add to query fields
                        n += 1;
                        flds = (string[])Microsoft.VisualBasic.CompilerServices.Utils.CopyArray(flds, new string[n + 1]);
                        t = (string[])Microsoft.VisualBasic.CompilerServices.Utils.CopyArray(t, new string[n + 1]);
                        flds[n] = fld;
                        // The type comes from the master cache, matched on the bare column name.
                        t[n] = FieldTypeByName(fld);
                    }
                }

                // remove comma and space
                if (sysFldList.Length > 0)
                {
                    sysFldList = sysFldList.Trim();
                    sysFldList = sysFldList.TrimEnd(',');
                }

                fldList = fldList.Trim();
                fldList = fldList.TrimEnd(',');

                // DETAIL TABLE FIELDS

                string tblStr2 = "[" + cboDetailTbl.Text + "].";
                // Detail fields are added only when a detail table is set and has checked fields;
                // their types come from the detail cache.
                if (cboDetailTbl.Text.Length > 0 & lstDetailFlds.CheckedItems.Count > 0)
                {
                    //append a comma and a space
                    fldList = fldList + ", ";
                    if (sysFldList.Length > 0)
                        sysFldList = sysFldList + ", ";

                    foreach (string fld in lstDetailFlds.CheckedItems)
                    {
                        if (fld == "IsDeleted" || fld == "IsActive" ||
                            fld == "IsEdited" || fld == "EditDate" || fld == "Editor")
                        {
                            sysFldList = sysFldList + tblStr2 + fld + ", ";
                        }
                        else
                        {
                            fldList = fldList + tblStr2 + fld + ", ";
                        }


                        if (fld.Length > 0)
                        {
                            //add to query fields
                            n += 1;
                            flds = (string[])Microsoft.VisualBasic.CompilerServices.Utils.CopyArray(flds, new string[n + 1]);
                            t = (string[])Microsoft.VisualBasic.CompilerServices.Utils.CopyArray(t, new string[n + 1]);
                            flds[n] = fld;
                            t[n] = FieldTypeByName(fld, true);
                        }
                    }

                    // remove comma and space
                    fldList = fldList.Trim();
                    fldList = fldList.TrimEnd(',');
                }

                // COMBINE FIELD LISTS

                if (sysFldList.Length > 0)
                {
                    sysFldList = sysFldList.Trim();
                    sysFldList = sysFldList.TrimEnd(',');

                    fldList = fldList + ", " + sysFldList;
                }

                // FROM takes the bracketed master name without the trailing dot used for field
                // prefixes.
                tblStr1 = "[" + cboMasterTbl.Text + "]";
                // only system fields checked on the master leave a leading comma
                ret = ret + fldList.TrimStart(',', ' ') + " FROM " + tblStr1;

                // JOIN CLAUSE

                string joinClause = CreateJoinText();
                // CreateJoinText falls back to the first INNER JOIN choice, so a detail table with
                // both keys set is joined even when no join type was picked.
                if (joinClause.Length > 0)
                {
                    ret = ret + " " + joinClause;
                }

                // WHERE CLAUSE
                string filtClause = "";

                filtClause = CreateWhereClause();
                if (filtClause.Length > 0)
                {
                    // CreateWhereClause returns text without a leading space, so one is added
                    // here.
                    ret = ret + " " + filtClause;
                }

                // ORDER CLAUSE
                string orderClause = "";

                orderClause = CreateOrderByClause();
                if (orderClause.Length > 0)
                {
                    ret = ret + " " + orderClause;
                }

                txtDataQry.Text = ret;
                // Runs after the statement is written; with chkGroup off it empties the GROUP BY
                // box.
                CreateGroupByString();

                // add calculated fields - needed for fields in the database
                // and those not included in the query (sorts mostly)

                if (txtCalcFlds.Text.Length > 0)
                {
                    // Each word after an AS in the calculated fields becomes a query field typed
                    // VARCHAR, with its trailing comma removed. "0 AS newNumberField, '' AS
                    // newTextField" adds newNumberField and newTextField.
                    string[] tem = txtCalcFlds.Text.Split(' ');
                    int i2 = 0;
                    for (i2 = 0; i2 <= tem.GetUpperBound(0); i2++)
                    {
                        if (tem[i2].ToUpper() == "AS")
                        {
                            n += 1;
                            flds = (string[])Microsoft.VisualBasic.CompilerServices.Utils.CopyArray(flds, new string[n + 1]);
                            t = (string[])Microsoft.VisualBasic.CompilerServices.Utils.CopyArray(t, new string[n + 1]);
                            flds[n] = tem[i2 + 1].Trim();
                            flds[n] = flds[n].TrimEnd(',');
                            t[n] = mData.FLDTYPE_VARCHAR;
                        }
                    }
                }
                // Names and types are joined with "|" in the same order, e.g.
                // "Id|Qty|newNumberField" for names.
                _qryFieldNames = string.Join("|", flds);
                _qryFieldTypes = string.Join("|", t);
                flds = null;
                t = null;
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex);
            }
        }
        /// <summary>
        /// Returns the cached type of the first column whose name equals fldName, searching the
        /// detail cache when isDetailTable is true and the master cache otherwise. The table name
        /// is not compared, and no match gives an empty string.
        /// </summary>
        private string FieldTypeByName(string fldName, bool isDetailTable = false)
        {
            // use if actual field type not necessary for qry- will be proper type

            string ret = "";
            int i = 0;
            // a list item may be bracketed, e.g. "[Unit Price]"
            fldName = fldName.TrimStart('[').TrimEnd(']');
            try
            {
                if (isDetailTable)
                {
                    for (i = 0; i <= _dFlds.GetUpperBound(0); i++)
                    {
                        if (_dFlds[i, 1].ToString() == fldName)
                        {
                            ret = _dFlds[i, 2].ToString();
                            break;
                        }
                    }
                }
                else
                {
                    for (i = 0; i <= _mFlds.GetUpperBound(0); i++)
                    {
                        if (_mFlds[i, 1].ToString() == fldName)
                        {
                            ret = _mFlds[i, 2].ToString();
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex);
            }

            return ret;
        }
        private void btnClear_Click(object sender, EventArgs e)
        {
            txtDataQry.Text = "";
        }
        private void btnVerify_Click(object sender, EventArgs e)
        {
            string fmd = txtDataQry.Text;
            string tempStr = "";
            try
            {
                if (txtCalcFlds.Text.Length > 0)
                    fmd = mData.InsertCalculatedFields(fmd, txtCalcFlds.Text);

                if (chkGroup.Checked)
                {
                    tempStr = CreateGroupByString();
                    if (tempStr.Length > 0)
                        fmd = mData.InsertGroupByText(fmd, tempStr);
                }

                if (chkLimit100.Checked)
                {
                    if (_dbType == mData.FileTypeSQL || _dbType == mData.FileTypeSQLEXP || _dbType == mData.FileTypeAccess)
                    {
                        // add Select TOP 100 * from ...

                        fmd = mData.AddTOPNumberToQuery(fmd, 100);
                    }
                }

                // fix problem with SELECT AS
                if (fmd.Contains("@VAR"))
                    fmd = fmd.Replace("@VAR", "@TEXT");

                gData.VerifyQuery(fmd, _connString, true, true);
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex);
            }
        }
        private void btnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                // Setting DialogResult closes the modal dialog, so ShowQueryBuilder returns false
                // without copying any text.
                DialogResult = DialogResult.Cancel;
            }
            catch
            {
            }
        }
        private void btnOK_Click(object sender, EventArgs e)
        {
            // OK closes the dialog and lets ShowQueryBuilder copy the three boxes back; a failed
            // check keeps the dialog open.
            if (ValidateInput())
            {
                DialogResult = DialogResult.OK;
            }
        }
        /// <summary>
        /// Accepts any non-empty query without checking its SQL. An empty query is accepted only
        /// when the user answers Yes, which then clears the caller's query.
        /// </summary>
        private bool ValidateInput()
        {
            bool send = false;
            try
            {
                // check for empty query!

                if (txtDataQry.Text.Length == 0)
                {
                    var res = MessageBox.Show("There is no query defined; do you want to clear the Query on this record?", "Remove Query?", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (res == DialogResult.No)
                        send = false;
                    else
                        send = true;
                    return send;
                }

                send = true;
                return send;
            }
            catch
            {
                send = false;
            }
            return send;
        }
    }
}
