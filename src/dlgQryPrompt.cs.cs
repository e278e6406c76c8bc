/*
 * Turns a query containing @-placeholders into a finished query by asking the user for the missing
 * values. PromptUserWithQuery splits the query into tokens in _qAry and builds one labelled row
 * per placeholder, naming its controls Label{n}, TextBox{n}, ComboBox{n} or CheckedListBox{n} by a
 * running count, with pick lists from ReadDataList. On Continue, CollectData walks the same tokens
 * in the same order and finds each row by that count. It replaces the placeholders, re-joins the
 * tokens into _thisQuery and appends a summary to _userSelections. Last-used values are read and
 * saved per table and label through gPrefs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace BaseCode6
{
    internal partial class dlgQryPrompt
    {
        /// <summary>
        /// Starts every per-call field empty before InitializeComponent builds the designer
        /// controls. Row 1 of each prompt reuses those controls instead of creating new ones.
        /// </summary>
        public dlgQryPrompt()
        {
            _thisQuery = "";
            _childTableName = "";
            _qAry = null;
            _curConn = "";
            _dbType = "";
            _userKeyID = "";
            _hasCheckBox = false;
            _nextCtrlTop = 0;
            _lkupTbl = null;
            _hasLkupTbl = false;
            _periodEndDateRestrict = false;
            _userSelections = "";
            InitializeComponent();
        }

        private string _thisQuery;
        private string _childTableName;
        /// <summary>
        /// Tokens of _thisQuery split on single spaces. Both passes over the query index into it
        /// with fixed offsets, x - 1 for the operator and x - 2 for the field, and CollectData
        /// rewrites entries in place.
        /// </summary>
        private string[] _qAry;
        /// <summary>
        /// Connection text, database kind and user key from the current call. ReadDataList queries
        /// _curConn, and CollectData tests it to choose SQL or non-SQL date text.
        /// </summary>
        private string _curConn;
        private string _dbType;
        private string _userKeyID;
        private bool _hasCheckBox;
        /// <summary>
        /// Top, in panel coordinates, at which the next prompt row is placed. Each Add method puts
        /// its row there and then moves the value down past that row.
        /// </summary>
        private int _nextCtrlTop;
        /// <summary>
        /// Optional snapshot of a caller's table. While _hasLkupTbl is set, ReadDataList takes
        /// choices from it instead of running a database query.
        /// </summary>
        private DataTable _lkupTbl;
        private bool _hasLkupTbl;
        private bool _periodEndDateRestrict;

        /// <summary>
        /// Readable summary of the chosen values, such as "Status = Open, Amount &gt;= 5". The
        /// constructor starts it empty and PromptUserWithQuery does not reset it. It therefore
        /// keeps growing over several prompts unless a caller assigns it through UserSelections.
        /// </summary>
        private string _userSelections;

        internal string UserSelections
        {
            get => _userSelections;
            set => _userSelections = value;
        }

        /// <summary>
        /// Runs PromptUserWithQuery with pick lists filled from lkupTbl instead of the database.
        /// The flag is cleared first, so a null or row-less table falls back to database reads. Any
        /// exception is passed to gLogs.WriteToLog, and the method then returns false.
        /// </summary>
        internal bool PromptUserWithQueryWithLookupTable(ref string theQuery, ref DataTable lkupTbl, string currentConnection, string databaseType, string userKeyID, string curKeyID = "", string captionTitle = "", string childTableName = "")
        {
            try
            {
                _hasLkupTbl = false;
                if (lkupTbl is object)
                {
                    if (lkupTbl.Rows.Count > 0)
                    {
                        // DataTable.Copy takes both structure and rows, so later changes the
                        // caller makes to lkupTbl do not reach the lists shown here.
                        _lkupTbl = lkupTbl.Copy();
                        _hasLkupTbl = true;
                    }
                }

                return PromptUserWithQuery(ref theQuery, currentConnection, databaseType, userKeyID, curKeyID, captionTitle, childTableName);
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex);
            }

            return default;
        }

        internal bool PromptUserWithQuery(ref string theQuery, string currentConnection, string databaseType, string userKeyID, string curKeyID = "", string captionTitle = "", string childTableName = "")
        {
            _retValue = false;
            int queryParamCount = 0;
            string fromField = "";
            string firstField = "";
            string tblName = "";
            string fromTable = "";
            string minValue = "";
            string maxValue = "";
            bool hasDateFilter = false;
            _curConn = currentConnection;
            _dbType = databaseType;
            _userKeyID = userKeyID;
            _isClosing = false;
            _childTableName = childTableName;
            // Resets per call, since the same dialog instance can be prompted again and the
            // previous layout position must not carry over.
            _nextCtrlTop = 0;
            _periodEndDateRestrict = false;
            try
            {
                // With no database type given, it is inferred from the connection text. ".txt"
                // gives "Text", and ".xls" gives "Excel"; ".xlsx" matches ".xls" as well.
                if (Operators.CompareString(_dbType, "", false) == 0)
                {
                    if (_curConn.ToLower().Contains(".txt"))
                        _dbType = "Text";
                    else if (_curConn.ToLower().Contains(".xls"))
                        _dbType = "Excel";
                }

                _myName = "QryPrompt.";
                // Removes rows left by a previous call so control numbering restarts at 1. It also
                // moves _nextCtrlTop to just below TextBox1.
                ClearAllControls();
                if (Operators.CompareString(captionTitle, "", false) != 0)
                    Text = captionTitle;
                // @USERKEYID must be replaced before the @USER step, because replacing "@USER"
                // first would cut into "@USERKEYID". Quotes in the key are doubled and the value
                // is wrapped in quotes, so O'Brien becomes 'O''Brien'.
                if (Strings.InStr(theQuery, "@USERKEYID", CompareMethod.Binary) > 0)
                    theQuery = theQuery.Replace("@USERKEYID", "'" + Strings.Replace(_userKeyID, "'", "''") + "'");
                Form thisForm = this;
                // Only "@USER" followed by a space triggers the name lookup through
                // gBase.UserValueByKeyOrName. The name is quoted, and its quotes doubled, the same
                // way as the key above.
                if (Strings.InStr(theQuery, "@USER ", CompareMethod.Binary) > 0)
                {
                    string curUserName = gBase.UserValueByKeyOrName(_userKeyID);
                    theQuery = theQuery.Replace("@USER", "'" + Strings.Replace(curUserName, "'", "''") + "'");
                }

                // The text from the input box is pasted into the query as typed. "@ASKUSER" can
                // therefore expand to a whole extra condition such as "AND Status = 'Open'".
                if (Strings.InStr(theQuery, "@ASKUSER", CompareMethod.Binary) > 0)
                {
                    string newQry = Interaction.InputBox("Enter a custom query:", "Ask User", "AND/OR fieldName = 'value'");
                    theQuery = theQuery.Replace("@ASKUSER", newQry);
                }

                // Two passes of replacing double spaces collapse runs of up to four spaces into
                // one: four spaces become two and then one. Split(' ') then yields no empty tokens
                // for those runs, so the x - 1 and x - 2 offsets land on the operator and the
                // field.
                _thisQuery = theQuery.Replace("  ", " ");
                _thisQuery = _thisQuery.Replace("  ", " ");
                _qAry = _thisQuery.Split(' ');
                // The dialog work runs only when one of these markers appears. InStr matches
                // substrings, so "@TEXT-OR", "@DATETEXT" and "@NEXT7DAYS" are caught by "@TEXT",
                // "@DATE" and "@NEXT". Without any marker, the else branch further down returns
                // true straight away.
                if (Strings.InStr(theQuery, "@TEXT", CompareMethod.Binary) > 0 | Strings.InStr(theQuery, "@NUMBER", CompareMethod.Binary) > 0 | Strings.InStr(theQuery, "@DATE", CompareMethod.Binary) > 0 | Strings.InStr(theQuery, "@MONTHYEAR", CompareMethod.Binary) > 0 | Strings.InStr(theQuery, "@NEXT", CompareMethod.Binary) > 0 | Strings.InStr(theQuery, "@MONTH", CompareMethod.Binary) > 0 | Strings.InStr(theQuery, "@YEAR", CompareMethod.Binary) > 0 | Strings.InStr(theQuery, "@TODAY", CompareMethod.Binary) > 0 | Strings.InStr(theQuery, "@YESTERDAY", CompareMethod.Binary) > 0 | Strings.InStr(theQuery, "@1YEARAGO", CompareMethod.Binary) > 0 | Strings.InStr(theQuery, "@2YEARSAGO", CompareMethod.Binary) > 0 | Strings.InStr(theQuery, "@WEEK-SUNDAY", CompareMethod.Binary) > 0 | Strings.InStr(theQuery, "@WEEK-MONDAY", CompareMethod.Binary) > 0)
                {
                    string item;
                    var loopTo = _qAry.GetUpperBound(0);
                    // Each placeholder that needs input adds to queryParamCount here, and
                    // CollectData adds to its own counter for the same placeholders in the same
                    // order. The two counts must stay in step, because rows are found again by the
                    // number in their control names.
                    for (int x = 0; x <= loopTo; x++)
                    {
                        item = _qAry[x].Trim();
                        item = item.Replace(";", "");
                        string tmpItem = item.ToUpper();
                        switch (tmpItem ?? "")
                        {
                            // Finds the table named after the last FROM in the query. The backward
                            // scan stops at the final FROM, and the next token is taken only when
                            // that FROM is the current token, so earlier FROMs leave fromTable
                            // empty. Brackets are trimmed, so "[Orders]" gives Orders.
                            case "FROM":
                                {
                                    if (fromTable.Length > 0)
                                        continue;
                                    int l = 0;
                                    l = _qAry.GetUpperBound(0);
                                    while (l >= 0)
                                    {
                                        if (Operators.CompareString(_qAry[l].TrimEnd().ToUpper(), "FROM", false) == 0)
                                        {
                                            if (l == x)
                                                fromTable = _qAry[x + 1].Trim();
                                            fromTable = fromTable.TrimStart('[');
                                            fromTable = fromTable.TrimEnd(']');
                                            break;
                                        }

                                        l -= 1;
                                    }

                                    break;
                                }

                            case "'@TEXT'":
                            case "@TEXT":
                            case "'%@TEXT%'":
                            case "%@TEXT%":
                            case "'@DATETEXT'":
                            case "@DATETEXT":
                            case "'%@DATETEXT%'":
                            case "%@DATETEXT%":
                                {
                                    // If no FROM table has been seen yet, the lookup table's
                                    // TableName becomes the default table for fields without a
                                    // table prefix.
                                    if (fromTable.Length == 0 && _lkupTbl is object)
                                        fromTable = _lkupTbl.TableName;
                                    queryParamCount += 1;
                                    // Picks the field from the tokens before the placeholder.
                                    // "Status = @TEXT" gives Status at x - 2, and "Name LIKE
                                    // '%@TEXT%'" gives Name at x - 2. "Name NOT LIKE '%@TEXT%'"
                                    // gives Name at x - 3, because x - 2 is NOT. The LIKE and NOT
                                    // tests are case-sensitive.
                                    firstField = _qAry[x - 1].Trim() != "LIKE" ? _qAry[x - 2].Trim() : _qAry[x - 2].Trim() != "NOT" ? _qAry[x - 2].Trim() : _qAry[x - 3].Trim();
                                    // A dotted name is split at its first dot. "[Orders].Status"
                                    // gives fromField Status and, once the brackets are trimmed,
                                    // tblName Orders. An undotted name uses the FROM table.
                                    if (firstField.Contains("."))
                                    {
                                        tblName = firstField.Substring(0, firstField.IndexOf("."));
                                        fromField = firstField.Replace(tblName + ".", "");
                                        tblName = tblName.TrimStart('[');
                                        tblName = tblName.TrimEnd(']');
                                    }
                                    else
                                    {
                                        fromField = firstField;
                                        tblName = fromTable;
                                    }

                                    firstField = firstField.Replace("_", " ");
                                    // Builds the row caption: underscores become spaces and the
                                    // operator is appended. "Ship_City = @TEXT" shows "Ship City
                                    // =". A LIKE shows "Ship City CONTAINS", and a NOT LIKE shows
                                    // "Ship City DOES NOT CONTAIN".
                                    firstField = _qAry[x - 1].Trim() != "LIKE" ? firstField + " " + _qAry[x - 1].Trim() : _qAry[x - 2].Trim() != "NOT" ? firstField + " CONTAINS" : firstField + " DOES NOT CONTAIN";
                                    // LIKE prompts get a free text box, since partial text is
                                    // expected. Other operators get a combo filled with the
                                    // column's distinct values.
                                    if (_qAry[x - 1].Trim() == "LIKE")
                                    {
                                        AddTextBox(firstField, queryParamCount);
                                    }
                                    else
                                    {
                                        AddComboBox(firstField, queryParamCount, fromField, tblName, curKeyID, fromTable);
                                    }

                                    break;
                                }

                            // Multi-value prompts follow the same field and caption rules as above
                            // but always get a checked list. CollectData later turns the checked
                            // items into an OR group.
                            case "'@TEXT-OR'":
                            case "@TEXT-OR":
                            case "'%@TEXT-OR%'":
                            case "'@DATETEXT-OR'":
                            case "@DATETEXT-OR":
                            case "'%@DATETEXT-OR%'":
                                {
                                    queryParamCount += 1;
                                    firstField = _qAry[x - 1].Trim() != "LIKE" ? _qAry[x - 2].Trim() : _qAry[x - 2].Trim() != "NOT" ? _qAry[x - 2].Trim() : _qAry[x - 3].Trim();
                                    if (firstField.Contains("."))
                                    {
                                        tblName = firstField.Substring(0, firstField.IndexOf("."));
                                        fromField = firstField.Replace(tblName + ".", "");
                                        tblName = tblName.TrimStart('[');
                                        tblName = tblName.TrimEnd(']');
                                    }
                                    else
                                    {
                                        fromField = firstField;
                                        tblName = fromTable;
                                    }

                                    firstField = firstField.Replace("_", " ");
                                    firstField = _qAry[x - 1].Trim() != "LIKE" ? firstField + " " + _qAry[x - 1].Trim() : _qAry[x - 2].Trim() != "NOT" ? firstField + " CONTAINS" : firstField + " DOES NOT CONTAIN";
                                    AddCheckedListbox(firstField, queryParamCount, fromField, tblName, curKeyID, fromTable);
                                    break;
                                }

                            // Fixed relative dates need no input row and do not add to
                            // queryParamCount. They only record that CollectData must still run
                            // when no row exists.
                            case "@TODAY":
                            case "'@TODAY'":
                            case "#@TODAY#":
                            case "@YESTERDAY":
                            case "'@YESTERDAY'":
                            case "#@YESTERDAY#":
                            case "@1YEARAGO":
                            case "@2YEARSAGO":
                            case "'@1YEARAGO'":
                            case "'@2YEARSAGO'":
                            case "#@1YEARAGO#":
                            case "#@2YEARSAGO#":
                                {
                                    hasDateFilter = true;
                                    break;
                                }

                            case "@NEXT7DAYS":
                            case "'@NEXT7DAYS'":
                            case "@NEXT14DAYS":
                            case "'@NEXT14DAYS'":
                            case "@NEXT30DAYS":
                            case "'@NEXT30DAYS'":
                                {
                                    hasDateFilter = true;
                                    break;
                                }

                            // A month-and-year prompt takes two rows, month then year.
                            // queryParamCount therefore rises by two for this one token, and
                            // CollectData reads ComboBox{n} and ComboBox{n+1} for it.
                            case "'@MONTHYEAR'":
                            case "@MONTHYEAR":
                                {
                                    queryParamCount += 1;
                                    firstField = _qAry[x - 2].Trim();
                                    if (firstField.Contains("."))
                                    {
                                        tblName = firstField.Substring(0, firstField.IndexOf("."));
                                        fromField = firstField.Replace(tblName + ".", "");
                                        tblName = tblName.TrimStart('[');
                                        tblName = tblName.TrimEnd(']');
                                    }
                                    else
                                    {
                                        fromField = firstField;
                                        tblName = fromTable;
                                    }

                                    firstField = firstField.Replace("_", " ");
                                    firstField = firstField + " " + _qAry[x - 1].Trim();
                                    var monthList = GetCalendarList();
                                    AddComboBox("Select Month for " + firstField, queryParamCount, "", "", "", "", monthList);
                                    // Presets the month combo to the current month's name. The
                                    // name is formatted from a 1900 date exactly as
                                    // GetCalendarList builds its entries, so the text matches a
                                    // list item.
                                    this.Panel1.Controls["ComboBox" + queryParamCount.ToString()].Text = Strings.Format(DateAndTime.DateSerial(1900, DateTime.Today.Month, 1), "MMMM");
                                    queryParamCount += 1;
                                    firstField = _qAry[x - 2].Trim();
                                    if (firstField.Contains("."))
                                    {
                                        tblName = firstField.Substring(0, firstField.IndexOf("."));
                                        fromField = firstField.Replace(tblName + ".", "");
                                        tblName = tblName.TrimStart('[');
                                        tblName = tblName.TrimEnd(']');
                                    }
                                    else
                                    {
                                        fromField = firstField;
                                        tblName = fromTable;
                                    }

                                    firstField = firstField.Replace("_", " ");
                                    firstField = firstField + " " + _qAry[x - 1].Trim();
                                    var yearList = new ArrayList();
                                    int i;
                                    // Years run from five years ahead down to 1990. In 2024 that
                                    // is 2029 down to 1990, 40 entries, and the current year is
                                    // preselected below.
                                    for (i = DateTime.Today.Year + 5; i >= 1990; i -= 1)
                                        yearList.Add(i.ToString());
                                    AddComboBox("Select Year for " + firstField, queryParamCount, fromField, tblName, curKeyID, fromTable, yearList);
                                    this.Panel1.Controls["ComboBox" + queryParamCount.ToString()].Text = DateTime.Today.Year.ToString();
                                    break;
                                }

                            // Single month prompt: one combo of month names preset to the current
                            // month. CollectData pairs the chosen month with the current year.
                            // This caption keeps underscores and has no operator.
                            case "'@MONTH'":
                            case "@MONTH":
                                {
                                    queryParamCount += 1;
                                    firstField = _qAry[x - 2].Trim();
                                    if (firstField.Contains("."))
                                    {
                                        tblName = firstField.Substring(0, firstField.IndexOf("."));
                                        fromField = firstField.Replace(tblName + ".", "");
                                        tblName = tblName.TrimStart('[');
                                        tblName = tblName.TrimEnd(']');
                                    }
                                    else
                                    {
                                        fromField = firstField;
                                        tblName = fromTable;
                                    }

                                    var monthList = GetCalendarList();
                                    AddComboBox("Select Month for " + firstField, queryParamCount, fromField, tblName, curKeyID, fromTable, monthList);
                                    this.Panel1.Controls["ComboBox" + queryParamCount.ToString()].Text = Strings.Format(DateAndTime.DateSerial(1900, DateTime.Today.Month, 1), "MMMM");
                                    break;
                                }

                            // Year prompt: one combo of years from five years ahead down to 1990,
                            // preset to the current year.
                            case "@YEAR":
                            case "'@YEAR'":
                                {
                                    queryParamCount += 1;
                                    firstField = _qAry[x - 2].Trim();
                                    if (firstField.Contains("."))
                                    {
                                        tblName = firstField.Substring(0, firstField.IndexOf("."));
                                        fromField = firstField.Replace(tblName + ".", "");
                                        tblName = tblName.TrimStart('[');
                                        tblName = tblName.TrimEnd(']');
                                    }
                                    else
                                    {
                                        fromField = firstField;
                                        tblName = fromTable;
                                    }

                                    var yearList = new ArrayList();
                                    int i;
                                    for (i = DateTime.Today.Year + 5; i >= 1990; i -= 1)
                                        yearList.Add(i.ToString());
                                    AddComboBox("Select Year for " + firstField, queryParamCount, fromField, tblName, curKeyID, fromTable, yearList);
                                    this.Panel1.Controls["ComboBox" + queryParamCount.ToString()].Text = DateTime.Today.Year.ToString();
                                    break;
                                }

                            // Numbers and dates share one kind of text-box row. It is drawn at
                            // half width when it is the first row.
                            case "@NUMBER":
                            case "'@DATE'":
                            case "@DATE":
                            case "#@DATE#":
                                {
                                    queryParamCount += 1;
                                    firstField = _qAry[x - 2].Trim();
                                    if (firstField.Contains("."))
                                    {
                                        tblName = firstField.Substring(0, firstField.IndexOf("."));
                                        fromField = firstField.Replace(tblName + ".", "");
                                        tblName = tblName.TrimStart('[');
                                        tblName = tblName.TrimEnd(']');
                                    }
                                    else
                                    {
                                        fromField = firstField;
                                        tblName = fromTable;
                                    }

                                    // minValue and maxValue hold the field names of consecutive
                                    // number or date rows. The first row sets minValue and the
                                    // next sets maxValue. When the two differ, the later name
                                    // moves into minValue, so the following row is paired with it
                                    // instead.
                                    if (minValue.Length == 0)
                                    {
                                        minValue = fromField;
                                        maxValue = "";
                                    }
                                    else if (maxValue.Length == 0)
                                    {
                                        maxValue = fromField;
                                    }

                                    firstField = firstField.Replace("_", " ");
                                    // Prefixing the table, as in "Orders.Amount >=", lets
                                    // AddTextBox split it back off into the row's Tag, which forms
                                    // part of the saved preference key.
                                    if (firstField.Contains(".") == false)
                                        firstField = tblName + "." + firstField;
                                    firstField = firstField + " " + _qAry[x - 1].Trim();
                                    AddTextBox(firstField, queryParamCount, true);
                                    // When two consecutive rows share a field, compared without
                                    // case, both rows are prefilled. "Amount >= @NUMBER AND Amount
                                    // <= @NUMBER" is an example. ReadDataList supplies the
                                    // column's MIN for the previous row, TextBox{n-1}, and its MAX
                                    // for this row.
                                    if (minValue.Length > 0 & maxValue.Length > 0)
                                    {
                                        if (Operators.CompareString(minValue.ToLower(), maxValue.ToLower(), false) == 0)
                                        {
                                            string minValue1 = "";
                                            string maxValue1 = "";
                                            bool sortItems = false;
                                            ArrayList tmpList = ReadDataList(ref sortItems, fromField, tblName, "", fromTable, "MIN");
                                            if (tmpList is object && tmpList.Count > 0)
                                            {
                                                if (Operators.CompareString(item.ToUpper(), "@NUMBER", false) == 0)
                                                {
                                                    if (Information.IsNumeric(tmpList[0].ToString()))
                                                    {
                                                        minValue1 = tmpList[0].ToString();
                                                        // Numbers with a fractional part show two decimals
                                                        // and whole numbers show none. Strings.FormatNumber
                                                        // turns 3.5 into "3.50" and 120 into "120", adding
                                                        // digit grouping for the current culture. Date
                                                        // columns show as short dates, and any other value
                                                        // leaves the row empty.
                                                        minValue1 = (Conversions.ToDouble(minValue1) % 1d) > 0d ? Strings.FormatNumber(Conversions.ToDouble(minValue1), 2) : Strings.FormatNumber(Conversions.ToLong(minValue1), 0);
                                                    }
                                                }
                                                else if (Information.IsDate(tmpList[0].ToString()))
                                                {
                                                    minValue1 = Conversions.ToDate(tmpList[0]).ToShortDateString();
                                                }
                                            }

                                            tmpList?.Clear();
                                            tmpList = ReadDataList(ref sortItems, fromField, tblName, "", fromTable, "MAX");
                                            if (tmpList is object && tmpList.Count > 0)
                                            {
                                                if (Operators.CompareString(item.ToUpper(), "@NUMBER", false) == 0)
                                                {
                                                    if (Information.IsNumeric(tmpList[0].ToString()))
                                                    {
                                                        maxValue1 = tmpList[0].ToString();
                                                        maxValue1 = (Conversions.ToDouble(maxValue1) % 1d) > 0d ? Strings.FormatNumber(Conversions.ToDouble(maxValue1), 2) : Strings.FormatNumber(Conversions.ToLong(maxValue1), 0);
                                                    }
                                                }
                                                else if (Information.IsDate(tmpList[0].ToString()))
                                                {
                                                    maxValue1 = Conversions.ToDate(tmpList[0]).ToShortDateString();
                                                }
                                            }

                                            this.Panel1.Controls["TextBox" + (queryParamCount - 1).ToString()].Text = minValue1;
                                            this.Panel1.Controls["TextBox" + queryParamCount.ToString()].Text = maxValue1;
                                        }
                                        else
                                        {
                                            minValue = maxValue;
                                            maxValue = "";
                                        }
                                    }

                                    break;
                                }

                            // Week prompts take one date. The caption names the week style, such
                            // as "Week (Sun-Sat) Including OrderDate", and CollectData expands the
                            // date into seven days.
                            case "@WEEK-SUNDAY":
                            case "'@WEEK-SUNDAY'":
                            case "#@WEEK-SUNDAY#":
                            case "@WEEK-MONDAY":
                            case "'@WEEK-MONDAY'":
                            case "#@WEEK-MONDAY#":
                                {
                                    queryParamCount += 1;
                                    firstField = _qAry[x - 2].Trim().Replace("_", " ");
                                    if (tmpItem.Contains("@WEEK"))
                                    {
                                        tblName = firstField.Contains(".") ? firstField.Substring(0, firstField.IndexOf(".")) : fromTable;
                                        fromField = firstField.Replace(tblName + ".", "");
                                        firstField = !tmpItem.Contains("-SUNDAY") ? "Week (Mon-Sun) Including " + fromField : "Week (Sun-Sat) Including " + fromField;
                                    }
                                    else
                                    {
                                        firstField = firstField + " " + _qAry[x - 1].Trim();
                                    }

                                    AddTextBox(firstField, queryParamCount);
                                    break;
                                }
                        }
                    }

                    thisForm = this;
                    // gForms.LocateMe runs before the height is set from the rows actually added.
                    // The final height is the panel top plus the bottom of the last row plus 80.
                    gForms.LocateMe(ref thisForm, false, "", false, false);
                    {
                        var withBlock = this.Panel1;
                        this.Height = withBlock.Top + _nextCtrlTop + 80;
                    }
                    // Rows exist, so the dialog is shown modally. btnOK_Click closes it only after
                    // CollectData succeeds, so an OK result means _thisQuery already holds the
                    // rebuilt query.
                    if (queryParamCount > 0)
                    {
                        gWait.ShowProgressBar();
                        if (ShowDialog() == DialogResult.OK)
                        {
                            theQuery = _thisQuery;
                            _retValue = true;
                        }
                        else
                        {
                            theQuery = "CANCELLED";
                        }
                    }
                    else if (hasDateFilter)
                    {
                        // With only fixed date tokens such as @TODAY there is nothing to ask, so
                        // CollectData runs without showing the dialog.
                        if (CollectData())
                        {
                            theQuery = _thisQuery;
                            _retValue = true;
                        }
                    }
                }
                else
                {
                    // No placeholder needs the dialog, so the query passes on unchanged to the
                    // @KEYID and @PROMPT handling below.
                    _retValue = true;
                }

                // Only one of three forms is handled per call, checked in this order: quoted
                // @KEYID, bare @KEYID, then @PROMPT. With a key, "'@KEYID'" keeps its quotes and
                // gets the escaped key inside; a bare @KEYID gets quotes added around the key.
                if (_retValue)
                {
                    if (Strings.InStr(theQuery, "'@KEYID'", CompareMethod.Binary) > 0)
                    {
                        if (curKeyID.Length > 0)
                        {
                            theQuery = theQuery.Replace("@KEYID", curKeyID.Replace("'", "''"));
                        }
                        else
                        {
                            // With no key, the equality becomes "<> ''", so "CustID = '@KEYID'"
                            // turns into "CustID <> ''" and matches every row with a non-empty
                            // key. Only this exact spacing of the comparison is rewritten.
                            theQuery = theQuery.Replace(" = '@KEYID'", " <> ''");
                        }
                    }
                    else if (Strings.InStr(theQuery, "@KEYID", CompareMethod.Binary) > 0)
                    {
                        if (curKeyID.Length > 0)
                        {
                            theQuery = theQuery.Replace("@KEYID", "'" + curKeyID.Replace("'", "''") + "'");
                        }
                        else
                        {
                            theQuery = theQuery.Replace(" = @KEYID", " <> ''");
                        }
                    }
                    else if (Strings.InStr(theQuery, "@PROMPT", CompareMethod.Binary) > 0)
                    {
                        // Extracts the prompt text of "@PROMPT(text)". qry1 is everything before
                        // the marker and qry2 the rest, and the text runs to the first ")" in
                        // qry2. "Code = '@PROMPT(Enter code)'" asks "Enter code", and an answer of
                        // O'Neil goes in as O''Neil.
                        string qry1 = theQuery.Substring(0, Strings.InStr(theQuery, "@PROMPT") - 1);
                        string qry2 = theQuery.Replace(qry1, "");
                        string varPrompt = qry2.Substring(0, Strings.InStr(qry2, ")") - 1);
                        varPrompt = varPrompt.Replace("@PROMPT(", "");
                        string newVal = Interaction.InputBox(varPrompt, "Ask User");
                        theQuery = theQuery.Replace("@PROMPT(" + varPrompt + ")", newVal.Replace("'", "''"));
                    }
                }

                thisForm = this;
                gForms.LocateMeSave(ref thisForm);
            }
            catch (Exception ex)
            {
                _retValue = false;
                gLogs.WriteToLog(ref ex);
            }
            finally
            {
                // Drops per-call state whether the call succeeded, was cancelled or failed. A
                // later plain PromptUserWithQuery therefore never reads lists from an old lookup
                // table.
                _qAry = null;
                _lkupTbl = null;
                _hasLkupTbl = false;
            }

            return _retValue;
        }

        /// <summary>
        /// Adds one checked-list row for a multi-value prompt, with All and None buttons under its
        /// label. Row 1 reuses the designer list, and later rows clone its look. Items come from
        /// thisList, or else from the data. If the data gives no items, the row is rebuilt as a
        /// text box with the same index, which CollectData then reads instead. Saved checks are
        /// restored, and with none, every item starts checked.
        /// </summary>
        private void AddCheckedListbox(string labelText, int ctrlIndex, string fldName, string tableName, string curKeyID, string parentTable, ArrayList thisList = null)
        {
            Label lbl = null;
            CheckedListBox chkLst = null;
            string tblName = "";
            Button btnAll = null;
            Button btnNone = null;

            string defTxt = labelText;
            try
            {
                // Rows after the first get new controls copied from Label1 and CheckedListBox1.
                // They are named with ctrlIndex so CollectData and the buttons can find them by
                // name.
                if (ctrlIndex > 1)
                {
                    lbl = new Label();
                    this.Panel1.Controls.Add(lbl);
                    lbl.Name = "Label" + ctrlIndex.ToString();
                    lbl.Left = Label1.Left;
                    lbl.Top = _nextCtrlTop;
                    lbl.AutoSize = false;
                    lbl.BorderStyle = Label1.BorderStyle;
                    lbl.Size = Label1.Size;
                    lbl.Font = Label1.Font;
                    lbl.BackColor = Label1.BackColor;
                    lbl.ForeColor = Label1.ForeColor;
                    {
                        ref var withBlock = ref lbl;
                        withBlock.BringToFront();
                        withBlock.Visible = true;
                    }

                    chkLst = new CheckedListBox();
                    this.Panel1.Controls.Add(chkLst);
                    {
                        ref var withBlock1 = ref chkLst;
                        withBlock1.Name = "CheckedListBox" + ctrlIndex.ToString();
                        withBlock1.Left = CheckedListBox1.Left;
                        withBlock1.Top = _nextCtrlTop;
                        withBlock1.Size = CheckedListBox1.Size;
                        withBlock1.Font = CheckedListBox1.Font;
                        withBlock1.BackColor = CheckedListBox1.BackColor;
                        withBlock1.ForeColor = CheckedListBox1.ForeColor;
                        withBlock1.BorderStyle = CheckedListBox1.BorderStyle;
                        withBlock1.CheckOnClick = true;
                        withBlock1.BringToFront();
                        withBlock1.Visible = true;
                    }
                }
                else
                {
                    // Row 1 moves the designer label and list to the current top. It hides the
                    // combo and text box, which sit at the same location.
                    lbl = Label1;
                    lbl.Top = _nextCtrlTop;
                    chkLst = CheckedListBox1;
                    chkLst.Top = _nextCtrlTop;
                    chkLst.Visible = true;
                    chkLst.BringToFront();
                    ComboBox1.Visible = false;
                    TextBox1.Visible = false;
                }

                // A list row is taller than a text row, so the next row starts 6 below the list's
                // bottom. At designer sizes that is 164 + 6 = 170 below this row's top.
                _nextCtrlTop = chkLst.Top + chkLst.Height + 6;
                if (lbl is object)
                {
                    var loopTo = labelText.Contains(".");
                    if (loopTo)
                    {
                        // Unlike AddTextBox, the table part keeps its dot here: "Orders.Status ="
                        // gives "Orders.". CleanSettingsKeys removes the dot later, and the
                        // "Field." test below only matches this dotted form.
                        tblName = labelText.Substring(0, labelText.IndexOf(".") + 1);
                        labelText = labelText.Replace(tblName, "");
                        tblName = tblName.TrimStart('[');
                        tblName = tblName.TrimEnd(']');
                        tblName = tblName.Replace(" ", "_");
                    }

                    lbl.Text = labelText;
                    lbl.Tag = tblName;
                    // The button is named "btnAll" plus the list's name, for example
                    // btnAllCheckedListBox2, and ButtonSelectAllItems strips that prefix to find
                    // the list. At designer sizes it sits 26 + 6 = 32 below the label top.
                    btnAll = new Button();
                    Panel1.Controls.Add(btnAll);
                    {
                        ref var withBlock2 = ref btnAll;
                        withBlock2.Name = "btnAll" + chkLst.Name;
                        withBlock2.Tag = "";
                        withBlock2.TabStop = false;
                        withBlock2.Height = this.btnAll.Height;
                        withBlock2.Width = this.btnAll.Width;
                        withBlock2.Image = this.btnAll.Image;
                        withBlock2.TextImageRelation = TextImageRelation.ImageBeforeText;
                        withBlock2.Text = this.btnAll.Text;
                        withBlock2.Left = lbl.Left + 8;
                        withBlock2.Top = lbl.Top + (withBlock2.Height + 6);
                        withBlock2.Anchor = (AnchorStyles)(AnchorStyles.Top | AnchorStyles.Left);
                        withBlock2.BringToFront();
                        withBlock2.FlatStyle = FlatStyle.Standard;
                        withBlock2.Visible = true;
                    }

                    btnAll.Click += ButtonSelectAllItems;
                    btnNone = new Button();
                    this.Panel1.Controls.Add(btnNone);
                    {
                        ref var withBlock3 = ref btnNone;
                        withBlock3.Name = "btnNone" + chkLst.Name;
                        withBlock3.Tag = "";
                        withBlock3.TabStop = false;
                        withBlock3.Height = this.btnNone.Height;
                        withBlock3.Width = this.btnNone.Width;
                        withBlock3.Image = this.btnNone.Image;
                        withBlock3.TextImageRelation = TextImageRelation.ImageBeforeText;
                        withBlock3.Text = this.btnNone.Text;
                        withBlock3.Left = btnAll.Left + btnAll.Width + 2;
                        withBlock3.Anchor = (AnchorStyles)(AnchorStyles.Top | AnchorStyles.Left);
                        withBlock3.Top = btnAll.Top;
                        withBlock3.BringToFront();
                        withBlock3.FlatStyle = FlatStyle.Standard;
                        withBlock3.Visible = true;
                    }

                    btnNone.Click += ButtonDeselectAllItems;
                }

                // Fields without a table prefix take the query's FROM table, both for the
                // preference key and for reading values.
                if (tblName.Length == 0)
                {
                    tblName = parentTable;
                }

                string curVal = "";
                {
                    var withBlock4 = tblName;
                    // Saved choices are read only when a table name exists. CleanSettingsKeys
                    // rewrites both table and label by reference, so the Tag and
                    // AccessibleDescription set below match the key used when saving.
                    if (withBlock4.Length > 0 & Operators.CompareString(withBlock4, "Field.", false) != 0)
                    {
                        CleanSettingsKeys(ref tblName, ref labelText);
                        curVal = gPrefs.UserPrefRead(tblName, labelText + "Prompt", false);
                    }
                }

                if (chkLst is null)
                {
                    return;
                }

                // A row that runs past the panel's bottom grows the form. The panel is anchored on
                // all four sides, so it grows along with the form.
                if (_nextCtrlTop > this.Panel1.Height)
                {
                    this.Height = this.Panel1.Top + _nextCtrlTop + 100;
                }

                _hasCheckBox = true;
                chkLst.Tag = tblName;
                chkLst.AccessibleDescription = labelText;
                if (thisList is null)
                {
                    chkLst.Sorted = true;
                    // No items, or an error while filling: row 1 hides the list and clears its
                    // label so a text box can take the same top. A later row instead removes its
                    // controls and resets the top to just below the previous label. The All and
                    // None buttons are removed too, then AddTextBox builds the row again from the
                    // original caption.
                    if (FillCheckedListBox(ref chkLst, fldName, tblName, curKeyID, parentTable) == false)
                    {
                        if (ctrlIndex > 1)
                        {
                            Panel1.Controls.Remove(chkLst);
                            Panel1.Controls.Remove(lbl);
                            var preCtrl = Panel1.Controls["Label" + (ctrlIndex - 1).ToString()];
                            if (preCtrl is object)
                            {
                                _nextCtrlTop = preCtrl.Top + preCtrl.Height + 2;
                            }

                            preCtrl = null;
                        }
                        else
                        {
                            {
                                ref var withBlock5 = ref chkLst;
                                withBlock5.Visible = false;
                                lbl.Text = "";
                                _nextCtrlTop = lbl.Top;
                            }
                        }

                        if (btnAll is object)
                        {
                            Panel1.Controls.Remove(btnAll);
                        }

                        if (btnNone is object)
                        {
                            Panel1.Controls.Remove(btnNone);
                        }

                        AddTextBox(defTxt, ctrlIndex);
                        return;
                    }
                }
                else
                {
                    // A supplied list keeps its given order, and duplicates are dropped by
                    // comparing their string forms.
                    var withBlock6 = chkLst;
                    withBlock6.Sorted = false;
                    withBlock6.Items.Clear();
                    foreach (object value in thisList)
                    {
                        string newVal = Conversions.ToString(value);
                        if (withBlock6.Items.Contains(newVal) == false)
                        {
                            withBlock6.Items.Add(newVal);
                        }
                    }
                }

                // Saved choices are a comma-joined string, the form CollectData stores. Each saved
                // value still present in the list is checked, and the rest are ignored, so
                // "Open,Closed" checks both when both exist.
                if (curVal.Length > 0)
                {
                    string[] sAry = curVal.Split(new char[] { ',' });
                    int i;
                    string s;
                    foreach (var currentS in sAry)
                    {
                        s = currentS;
                        if (chkLst.Items.Contains(s))
                        {
                            int loopTo = chkLst.Items.Count - 1;
                            for (i = 0; i <= loopTo; i++)
                            {
                                if (Operators.CompareString(chkLst.Items[i].ToString(), s, false) == 0)
                                {
                                    chkLst.SetItemChecked(i, true);
                                    break;
                                }
                            }
                        }
                    }
                }

                // With nothing checked from saved choices, every item starts checked.
                if (chkLst.CheckedItems.Count == 0)
                {
                    SelectCheckBoxItems(chkLst.Name);
                }
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex, false);
            }
        }

        /// <summary>
        /// Removing "btnAll" from the clicked button's name gives the list's name, and every item
        /// in that list is checked.
        /// </summary>
        private void ButtonSelectAllItems(object sender, EventArgs e)
        {
            var fldName = ((Button)sender).Name.Replace("btnAll", "");
            SelectCheckBoxItems(fldName);
        }

        /// <summary>
        /// Removing "btnNone" from the button's name gives the list's name, and every item in that
        /// list is unchecked.
        /// </summary>
        private void ButtonDeselectAllItems(object sender, EventArgs e)
        {
            string fldName = ((Button)sender).Name.Replace("btnNone", "");
            SelectCheckBoxItems(fldName, false);
        }

        /// <summary>
        /// Sets every item of the named checked list to selectAll. Find also searches nested
        /// controls. A name that matches nothing, or matches a control that is not a
        /// CheckedListBox, changes nothing.
        /// </summary>
        private void SelectCheckBoxItems(string controlName, bool selectAll = true)
        {
            var ctrl = Panel1.Controls.Find(controlName, true);
            int i;
            try
            {
                if (ctrl is object && ctrl.Length > 0)
                {
                    if (ctrl[0] is CheckedListBox)
                    {
                        var withBlock = (CheckedListBox)ctrl[0];
                        int loopTo = withBlock.Items.Count - 1;
                        for (i = 0; i <= loopTo; i++)
                            withBlock.SetItemChecked(i, selectAll);
                    }
                }
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex);
            }
            finally
            {
                ctrl = null;
            }
        }

        /// <summary>
        /// Returns the twelve month names in calendar order. Each is formatted with "MMMM" from day
        /// 1 of that month in 1900, using the current culture.
        /// </summary>
        private ArrayList GetCalendarList()
        {
            var tmpList = new ArrayList();
            int i = 0;
            try
            {
                for (i = 1; i <= 12; i++)
                {
                    DateTime tmpDate = DateAndTime.DateSerial(1900, i, 1);
                    tmpList.Add(Strings.Format(tmpDate, "MMMM"));
                }
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex);
            }

            return tmpList;
        }

        /// <summary>
        /// Maps a month name back to a number from 1 to 12 by formatting each month the same way
        /// and comparing without case; "march" gives 3 in an English culture. An unknown name gives
        /// 0, and an exception gives -1.
        /// </summary>
        private int GetCalendarMonth(string calendarName)
        {
            int calVal = 0;
            try
            {
                for (int i = 1; i <= 12; i++)
                {
                    if (Operators.CompareString(Strings.Format(DateAndTime.DateSerial(1900, i, 1), "MMMM").ToLower(), calendarName.ToLower(), false) == 0)
                    {
                        calVal = i;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                calVal = -1;
                gLogs.WriteToLog(ref ex);
            }

            return calVal;
        }

        /// <summary>
        /// Removes every panel control except the four designer row-1 controls. Rows, labels and
        /// All/None buttons from an earlier call go, so numbering and layout restart.
        /// </summary>
        private void ClearAllControls()
        {
            try
            {
                Control ctl;
                // The controls are copied to a list first, because removing them while enumerating
                // Panel1.Controls itself would change the collection being walked.
                foreach (var currentCtl in Panel1.Controls.Cast<Control>().ToList())
                {
                    ctl = currentCtl;
                    switch (ctl.Name ?? "")
                    {
                        case "TextBox1":
                        case "Label1":
                        case "CheckedListBox1":
                        case "ComboBox1":
                            {
                                break;
                            }

                        default:
                            {
                                Panel1.Controls.Remove(ctl);
                                break;
                            }
                    }
                }

                // At designer sizes this puts the first row at 6 + 21 + 2 = 29.
                _nextCtrlTop = TextBox1.Top + TextBox1.Height + 2;
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex);
            }
        }

        /// <summary>
        /// Adds one text-box row. It serves LIKE prompts, numbers, dates and weeks, and it is the
        /// fallback when a combo or list cannot be filled. Row 1 reuses TextBox1 and later rows
        /// clone it. The table part of a dotted caption goes into the Tag and the rest into the
        /// label and AccessibleDescription. A saved value for that key fills the box.
        /// </summary>
        private void AddTextBox(string labelText, int ctrlIndex, bool isNumberOrDate = false)
        {
            Label lbl = null;
            TextBox txtBox = null;
            string tblName = "";
            try
            {
                if (ctrlIndex > 1)
                {
                    lbl = new Label();
                    this.Panel1.Controls.Add(lbl);
                    lbl.Name = "Label" + ctrlIndex.ToString();
                    lbl.Left = Label1.Left;
                    lbl.Top = _nextCtrlTop;
                    lbl.AutoSize = false;
                    lbl.BorderStyle = Label1.BorderStyle;
                    lbl.Size = Label1.Size;
                    lbl.Font = Label1.Font;
                    lbl.BackColor = Label1.BackColor;
                    lbl.ForeColor = Label1.ForeColor;
                    lbl.Visible = true;
                    lbl.BringToFront();
                    txtBox = new TextBox();
                    Panel1.Controls.Add(txtBox);
                    {
                        ref var withBlock = ref txtBox;
                        withBlock.Name = "TextBox" + ctrlIndex.ToString();
                        withBlock.Left = TextBox1.Left;
                        withBlock.Top = _nextCtrlTop;
                        withBlock.Size = TextBox1.Size;
                        withBlock.Font = TextBox1.Font;
                        withBlock.BackColor = TextBox1.BackColor;
                        withBlock.ForeColor = TextBox1.ForeColor;
                        withBlock.BorderStyle = TextBox1.BorderStyle;
                        withBlock.Visible = true;
                        withBlock.BringToFront();
                    }
                }
                else
                {
                    lbl = Label1;
                    lbl.Top = _nextCtrlTop;
                    TextBox1.Width = ComboBox1.Width;
                    txtBox = TextBox1;
                    txtBox.Top = _nextCtrlTop;
                    // Only row 1 is halved for numbers and dates: 322 becomes 161 at designer
                    // sizes. Later rows copy TextBox1's size as it stands, so they are halved too
                    // when row 1 was a number or date row.
                    if (isNumberOrDate)
                    {
                        txtBox.Width = (int)Math.Round(txtBox.Width / 2d);
                    }

                    txtBox.Visible = true;
                    txtBox.BringToFront();
                    ComboBox1.Visible = false;
                    CheckedListBox1.Visible = false;
                }

                // Text rows advance by the label height plus 2, measured from the label top, which
                // is 32 + 2 = 34 at designer sizes.
                _nextCtrlTop = lbl.Top + lbl.Height + 2;
                if (lbl is object)
                {
                    var withBlock1 = labelText;
                    if (withBlock1.Contains("."))
                    {
                        tblName = labelText.Substring(0, labelText.IndexOf("."));
                        labelText = labelText.Replace(tblName + ".", "");
                        tblName = tblName.TrimStart('[');
                        tblName = tblName.TrimEnd(']');
                    }

                    lbl.Text = labelText;
                    lbl.Tag = tblName;
                }

                // Unlike the combo and list rows, an undotted caption leaves tblName empty here,
                // with no fallback to the FROM table. Such rows neither read nor save a
                // preference.
                string curVal = "";
                {
                    var withBlock2 = tblName;
                    if (withBlock2.Length > 0 & Operators.CompareString(withBlock2, "Field.", false) != 0)
                    {
                        CleanSettingsKeys(ref tblName, ref labelText);
                        curVal = gPrefs.UserPrefRead(tblName, labelText + "Prompt", false);
                    }
                }

                if (txtBox is object)
                {
                    if (_nextCtrlTop > this.Panel1.Height)
                    {
                        this.Height = this.Panel1.Top + _nextCtrlTop + 100;
                    }

                    // The Tag and AccessibleDescription hold the cleaned key. TextBox1_LostFocus
                    // uses them to save TextBox1's text.
                    txtBox.Tag = tblName;
                    txtBox.AccessibleDescription = labelText;
                    if (curVal.Length > 0)
                    {
                        txtBox.Text = curVal;
                    }
                }
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex, false);
            }
        }

        /// <summary>
        /// Adds one combo row, used for equality text prompts and for month or year pickers.
        /// Layout, caption split and preference key work as in AddCheckedListbox. Here, though, a
        /// dotted table name loses its dot and spaces in it become underscores. Items come from
        /// thisList if given, else from FillComboList, and a saved value is shown only when it is
        /// one of the items.
        /// </summary>
        private void AddComboBox(string labelText, int ctrlIndex, string fldName, string tableName, string curKeyID, string parentTable, ArrayList thisList = null)
        {
            Label lbl = null;
            ComboBox comboBox = null;
            string tblName = "";
            string defTxt = labelText;
            try
            {
                if (ctrlIndex > 1)
                {
                    lbl = new Label();
                    this.Panel1.Controls.Add(lbl);
                    lbl.Name = "Label" + ctrlIndex.ToString();
                    lbl.Left = Label1.Left;
                    lbl.Top = _nextCtrlTop;
                    lbl.AutoSize = false;
                    lbl.BorderStyle = Label1.BorderStyle;
                    lbl.Size = Label1.Size;
                    lbl.Font = Label1.Font;
                    lbl.BackColor = Label1.BackColor;
                    lbl.ForeColor = Label1.ForeColor;
                    lbl.Visible = true;
                    lbl.BringToFront();
                    comboBox = new ComboBox();
                    Panel1.Controls.Add(comboBox);
                    {
                        ref var withBlock = ref comboBox;
                        withBlock.Name = "ComboBox" + ctrlIndex.ToString();
                        withBlock.Left = ComboBox1.Left;
                        withBlock.Top = _nextCtrlTop;
                        withBlock.Size = ComboBox1.Size;
                        withBlock.Font = ComboBox1.Font;
                        withBlock.DropDownStyle = ComboBox1.DropDownStyle;
                        withBlock.BackColor = ComboBox1.BackColor;
                        withBlock.ForeColor = ComboBox1.ForeColor;
                        withBlock.Visible = true;
                        withBlock.BringToFront();
                    }
                }
                else
                {
                    lbl = Label1;
                    lbl.Top = _nextCtrlTop;
                    comboBox = ComboBox1;
                    comboBox.Top = _nextCtrlTop;
                    comboBox.Visible = true;
                    comboBox.BringToFront();
                    TextBox1.Visible = false;
                    CheckedListBox1.Visible = false;
                }

                // Combo rows advance like text rows, by the label height plus 2.
                _nextCtrlTop = lbl.Top + lbl.Height + 2;
                if (lbl is object)
                {
                    var withBlock1 = labelText;
                    if (withBlock1.Contains("."))
                    {
                        tblName = labelText.Substring(0, labelText.IndexOf(".")).Trim();
                        labelText = labelText.Replace(tblName + ".", "");
                        tblName = tblName.TrimStart('[');
                        tblName = tblName.TrimEnd(']');
                        tblName = tblName.Replace(" ", "_");
                    }

                    lbl.Text = labelText;
                    lbl.Tag = tblName;
                }

                if (tblName.Length == 0)
                {
                    tblName = parentTable;
                }

                string curVal = "";
                {
                    var withBlock2 = tblName;
                    if (withBlock2.Length > 0 & Operators.CompareString(withBlock2, "Field.", false) != 0)
                    {
                        CleanSettingsKeys(ref tblName, ref labelText);
                        curVal = gPrefs.UserPrefRead(tblName, labelText + "Prompt", false);
                    }
                }

                if (comboBox is null)
                {
                    return;
                }

                if (_nextCtrlTop > this.Panel1.Height)
                {
                    this.Height = this.Panel1.Top + _nextCtrlTop + 100;
                }

                comboBox.Tag = tblName;
                comboBox.AccessibleDescription = labelText;
                // Every pick is saved as a preference at once through ComboBoxSelectionChanged,
                // using the Tag and AccessibleDescription set just above.
                comboBox.SelectedValueChanged += ComboBoxSelectionChanged;
                if (thisList is null)
                {
                    comboBox.Sorted = true;
                    comboBox.Visible = true;
                    // FillComboList returns false only when it throws, so an empty column still
                    // leaves an empty combo. On false, the row is removed and rebuilt as a text
                    // box, as in AddCheckedListbox.
                    if (FillComboList(ref comboBox, fldName, tblName, curKeyID, parentTable) == false)
                    {
                        _nextCtrlTop = _nextCtrlTop - (lbl.Top + lbl.Height + 2);
                        if (ctrlIndex > 1)
                        {
                            Panel1.Controls.Remove(comboBox);
                            Panel1.Controls.Remove(lbl);
                            var preCtrl = Panel1.Controls["Label" + (ctrlIndex - 1).ToString()];
                            if (preCtrl is object)
                            {
                                _nextCtrlTop = preCtrl.Top + preCtrl.Height + 2;
                            }
                        }
                        else
                        {
                            {
                                ref var withBlock3 = ref comboBox;
                                withBlock3.Visible = false;
                                lbl.Text = "";
                                _nextCtrlTop = lbl.Top;
                            }
                        }

                        AddTextBox(defTxt, ctrlIndex);
                        return;
                    }
                }
                else
                {
                    // Month and year lists arrive already ordered, so sorting stays off to keep
                    // that order.
                    var withBlock4 = comboBox;
                    withBlock4.Sorted = false;
                    withBlock4.Items.Clear();
                    foreach (object value in thisList)
                    {
                        string newVal = Conversions.ToString(value);
                        if (withBlock4.Items.Contains(newVal) == false)
                        {
                            withBlock4.Items.Add(newVal);
                        }
                    }
                }

                // The saved value is applied only when it is among the items, so a stale
                // preference cannot put text in the combo that the column no longer holds.
                if (curVal.Length > 0)
                {
                    if (comboBox.Items.Contains(curVal) == true)
                    {
                        comboBox.Text = curVal;
                    }
                }
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex, false);
            }
        }

        /// <summary>
        /// Saves the combo's text under two keys: the table held in Tag, and the label key in
        /// AccessibleDescription plus "Prompt". Combos without a table name or a label key are
        /// skipped.
        /// </summary>
        private void ComboBoxSelectionChanged(object sender, EventArgs e)
        {
            var comboBox = (ComboBox)sender;
            string tblName = "";
            string settingKeyName = "";
            try
            {
                if (comboBox.Tag is null)
                {
                    return;
                }

                tblName = Conversions.ToString(comboBox.Tag);
                if (tblName.Length > 0 && comboBox.AccessibleDescription is object)
                {
                    settingKeyName = comboBox.AccessibleDescription;
                    if (settingKeyName.Length > 0)
                    {
                        gPrefs.UserPrefSave(tblName, settingKeyName + "Prompt", comboBox.Text, false);
                    }
                }
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex);
            }
        }

        /// <summary>
        /// Saves a text box's text the same way when it loses focus. The TextBox1 property setter
        /// attaches this handler to TextBox1; text boxes created by AddTextBox are not attached to
        /// it.
        /// </summary>
        private void TextBox1_LostFocus(object sender, EventArgs e)
        {
            var txtBox = (TextBox)sender;
            string tblName = "";
            string settingKeyName = "";
            try
            {
                if (txtBox.Tag is null)
                {
                    return;
                }

                tblName = Conversions.ToString(txtBox.Tag);
                if (tblName.Length > 0 && txtBox.AccessibleDescription is object)
                {
                    settingKeyName = txtBox.AccessibleDescription;
                    if (settingKeyName.Length > 0)
                    {
                        gPrefs.UserPrefSave(tblName, settingKeyName + "Prompt", txtBox.Text, false);
                    }
                }
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex);
            }
        }

        /// <summary>
        /// Normalizes a preference key: dots and outer brackets are removed from the table name,
        /// and the label's comparison signs are spelled out. "Amount &gt;=" becomes "Amount
        /// MoreEquals", because "=" is replaced before "&gt;".
        /// </summary>
        private void CleanSettingsKeys(ref string tblName, ref string labelText)
        {
            try
            {
                tblName = tblName.Trim();
                tblName = tblName.Replace(".", "");
                tblName = tblName.TrimStart('[');
                tblName = tblName.TrimEnd(']');
                tblName = tblName.Trim();
                labelText = labelText.Replace("=", "Equals");
                labelText = labelText.Replace(">", "More");
                labelText = labelText.Replace("<", "Less");
                labelText = labelText.Trim();
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex);
            }
        }

        /// <summary>
        /// Returns a column's distinct values, or one aggregate value when otherCalc names an
        /// aggregate such as MIN or MAX. It sets sortItems to tell the caller whether its control
        /// should sort the values. A non-empty lookup table is read in place of the database.
        /// Errors give null, which FillComboList and FillCheckedListBox treat as an empty list.
        /// </summary>
        private ArrayList ReadDataList(ref bool sortItems, string fldName, string tableName, string curKeyID, string parentTable, string otherCalc = "")
        {
            var fldList = new ArrayList();
            string whereStmnt = "";
            string chldWhere = "";
            DataTable tbl = null;
            bool defFilter = true;
            string conn = _curConn;
            int fldTypeLen = 0;
            string sqlStmnt = "";
            string fieldType = "";
            int cnt = 0;
            try
            {
                if (_hasLkupTbl & _lkupTbl is object)
                {
                    fldList = ReadDataFromLkupTable(ref sortItems, fldName, otherCalc);
                    fieldType = _lkupTbl.Columns[fldName].DataType.ToString();
                    fieldType = mData.TranslateSystemTypeToCustom(fieldType);
                }
                else
                {
                    // With no aggregate, the query is "SELECT DISTINCT(Status) FROM Orders". With
                    // one, the result is aliased back to the field name, as in "SELECT MAX(Amount)
                    // AS Amount FROM Orders", so the column can be read by fldName below.
                    if (otherCalc.Length == 0)
                    {
                        otherCalc = "DISTINCT";
                        sqlStmnt = "SELECT " + otherCalc + "(" + fldName + ") FROM " + tableName;
                    }
                    else
                    {
                        sqlStmnt = "SELECT " + otherCalc + "(" + fldName + ") AS " + fldName + " FROM " + tableName;
                    }

                    if (fldName.Length > 0 & tableName.Length > 0)
                    {
                        // Rows whose IsDeleted is not 'No' are excluded only on the connection
                        // that matches mData.CurrentConnectionString; other sources are read
                        // unfiltered.
                        defFilter = Operators.CompareString(conn, mData.CurrentConnectionString, false) == 0;
                        bool fromExcel = conn.ToLower().Contains(".xls");
                        if (defFilter)
                            whereStmnt = "IsDeleted = 'No'";
                        if (fromExcel)
                        {
                            // Excel sources pass the table and field names through gMSExcel's
                            // validation before the query is built.
                            tableName = gMSExcel.ValidateTableName(tableName);
                            fldName = gMSExcel.ValidateFieldName(fldName);
                        }

                        // With a key given and a field table that differs from the parent table,
                        // values are limited to that parent's children. Table Orders, parent
                        // Customers and key 42 add "Customers_KeyID = '42'".
                        if (curKeyID.Length > 0 && tableName.Length > 0 & parentTable.Length > 0 && Operators.CompareString(tableName, parentTable, false) != 0)
                        {
                            chldWhere = parentTable + "_KeyID = '" + curKeyID.Replace("'", "''") + "'";
                        }

                        // Combines the clauses. With both, the query ends "WHERE IsDeleted = 'No'
                        // AND Customers_KeyID = '42'"; with only the child filter, it ends "WHERE
                        // Customers_KeyID = '42'".
                        var queryString = whereStmnt;
                        if (queryString.Length > 0)
                        {
                            queryString = sqlStmnt + " WHERE " + whereStmnt;
                            if (chldWhere.Length > 0)
                            {
                                queryString = queryString + " AND " + chldWhere;
                            }
                        }
                        else
                        {
                            queryString = sqlStmnt;
                            if (chldWhere.Length > 0)
                            {
                                queryString = queryString + " WHERE " + chldWhere;
                            }
                        }

                        tbl = gData.ReadDataTable(conn, queryString, "", tableName);
                        bool isChild = false;
                        if (tbl is null)
                        {
                            isChild = true;
                        }
                        else if (tbl.Columns.Count == 0 & _childTableName.Length > 0)
                        {
                            isChild = true;
                        }

                        // A null result, or an empty result when a child table name was given,
                        // reruns the bare statement against _childTableName. That rerun carries
                        // neither the deleted filter nor the parent filter.
                        if (isChild)
                        {
                            queryString = sqlStmnt.Replace(tableName, _childTableName);
                            tbl = gData.ReadDataTable(conn, queryString, "", _childTableName);
                        }

                        if (tbl is object)
                        {
                            // Brackets are removed before looking up the column, since "[Unit
                            // Price]" comes back as a column named "Unit Price".
                            fieldType = tbl.Columns[fldName.Replace("[", "").Replace("]", "")].DataType.ToString();
                            fieldType = mData.TranslateSystemTypeToCustom(fieldType);
                            fldName = fldName.Replace("[", "");
                            fldName = fldName.Replace("]", "");
                            int loopTo = tbl.Rows.Count - 1;
                            for (cnt = 0; cnt <= loopTo; cnt++)
                            {
                                if (tbl.Rows[cnt][fldName] is object)
                                {
                                    string txtVal = tbl.Rows[cnt][fldName].ToString();
                                    // Empty values are kept as "<Empty Value>" so they can still
                                    // be picked. CollectData removes that text again when it
                                    // builds an OR group.
                                    if (txtVal.Length == 0)
                                    {
                                        txtVal = "<Empty Value>";
                                    }

                                    if (txtVal.Length > 0)
                                    {
                                        {
                                            var withBlock = txtVal;
                                            var itemAry = defFilter & withBlock.Contains("; ") & !fldName.EndsWith("_ID") ? withBlock.Split(new char[] { ',' }) : new string[] { withBlock };
                                            int i;
                                            string itemVal;
                                            int loopTo1 = itemAry.Length - 1;
                                            for (i = 0; i <= loopTo1; i++)
                                            {
                                                itemVal = itemAry[i];
                                                itemVal = itemVal.Trim();
                                                if (fldList.Contains(itemVal) == false)
                                                {
                                                    // Date-column values are rewritten as short dates.
                                                    // fldTypeLen tracks the longest value, which
                                                    // ControlShouldBeSorted uses to spot four-digit
                                                    // years.
                                                    if (Operators.CompareString(fieldType, mData.FLDTYPE_DATE, false) == 0 & Information.IsDate(itemVal))
                                                    {
                                                        itemVal = Conversions.ToDate(itemVal).ToShortDateString();
                                                    }

                                                    fldList.Add(itemVal);
                                                    if (itemVal.Length > fldTypeLen)
                                                    {
                                                        fldTypeLen = itemVal.Length;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        tbl = null;
                    }
                }

                // Date columns are ordered by gText.SortDateListByYearDESC, and the control is
                // told not to re-sort them. Other lists go through ControlShouldBeSorted.
                if (Operators.CompareString(fieldType, mData.FLDTYPE_DATE, false) == 0)
                {
                    gText.SortDateListByYearDESC(ref fldList);
                    sortItems = false;
                }
                else
                {
                    sortItems = ControlShouldBeSorted(ref fldList, fldTypeLen, fldName);
                }
            }
            catch (Exception ex)
            {
                fldList = null;
                gLogs.WriteToLog(ref ex);
            }

            return fldList;
        }

        /// <summary>
        /// Does ReadDataList's job against _lkupTbl. With an aggregate, DataTable.Compute returns
        /// one value, null or DBNull become an empty string, and the method returns before setting
        /// sortItems. Without one, a distinct one-column view supplies the values, and empty values
        /// are skipped rather than shown as "&lt;Empty Value&gt;".
        /// </summary>
        private ArrayList ReadDataFromLkupTable(ref bool sortItems, string fldName, string otherCalc = "")
        {
            var fldList = new ArrayList();
            int fldTypeLen = 0;
            try
            {
                if (fldName.Length > 0 & _lkupTbl is object)
                {
                    if (otherCalc.Length > 0)
                    {
                        object saveFilter = _lkupTbl.Compute(otherCalc + "(" + fldName + ")", "");
                        if (saveFilter is null)
                        {
                            saveFilter = "";
                        }
                        else if (saveFilter == DBNull.Value)
                        {
                            saveFilter = "";
                        }

                        fldList.Add(saveFilter);
                        return fldList;
                    }
                    else
                    {
                        DataTable tmpTbl = _lkupTbl.DefaultView.ToTable(true, new[] { fldName });
                        if (tmpTbl is object)
                        {
                            foreach (DataRow currentT in tmpTbl.Rows)
                            {
                                var currentVal = currentT[fldName].ToString();
                                if (currentVal.Length > 0 && fldList.Contains(currentVal) == false)
                                {
                                    fldList.Add(currentVal);
                                    if (currentVal.Length > fldTypeLen)
                                    {
                                        fldTypeLen = currentVal.Length;
                                    }
                                }
                            }
                        }

                        tmpTbl = null;
                    }
                }

                sortItems = ControlShouldBeSorted(ref fldList, fldTypeLen, fldName);
            }
            catch (Exception ex)
            {
                fldList = null;
                gLogs.WriteToLog(ref ex);
            }

            return fldList;
        }

        /// <summary>
        /// Orders the list itself when it can and returns false so the control keeps that order;
        /// otherwise it returns true so the control sorts alphabetically. Four-character values in
        /// a field named with "year" are sorted descending as strings: 2021, 2023, 2022 become
        /// 2023, 2022, 2021. A field named with "date" is sorted ascending as dates when every item
        /// parses.
        /// </summary>
        private bool ControlShouldBeSorted(ref ArrayList thisList, int maxValueLen, string fldName)
        {
            bool sortIt = true;
            int x = 0;
            try
            {
                string[] valItems;
                if (thisList.Count > 0)
                {
                    if (maxValueLen == 4 & fldName.ToLower().Contains("year"))
                    {
                        valItems = new string[thisList.Count - 1 + 1];
                        thisList.CopyTo(valItems);
                        Array.Sort(valItems);
                        thisList.Clear();
                        for (x = valItems.GetUpperBound(0); x >= 0; x -= 1)
                            thisList.Add(valItems[x]);
                        valItems = null;
                        sortIt = false;
                    }
                    else if (fldName.ToLower().Contains("date"))
                    {
                        // Items are parsed into a separate array first. A non-date item therefore
                        // returns true before thisList is cleared, leaving it untouched.
                        var valItems2 = new DateTime[thisList.Count - 1 + 1];
                        int loopTo = thisList.Count - 1;
                        for (x = 0; x <= loopTo; x++)
                        {
                            if (Information.IsDate(thisList[x]) == false)
                                return sortIt;
                            valItems2[x] = Conversions.ToDate(thisList[x]);
                        }

                        Array.Sort(valItems2);
                        thisList.Clear();
                        int loopTo1 = valItems2.GetUpperBound(0);
                        for (x = 0; x <= loopTo1; x++)
                            thisList.Add(valItems2[x].ToShortDateString());
                        valItems = null;
                        sortIt = false;
                    }
                }
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex);
            }

            return sortIt;
        }

        /// <summary>
        /// Loads a combo from ReadDataList, trimming and de-duplicating the strings, and preselects
        /// the first item. An empty table name falls back to parentTable. It returns true even when
        /// no values were found; only an exception gives false.
        /// </summary>
        private bool FillComboList(ref ComboBox comboBox, string fldName, string tableName, string curKeyID, string parentTable)
        {
            bool retValue = false;
            ArrayList fldList = null;
            bool sortIt = true;
            try
            {
                comboBox.Items.Clear();
                if (tableName.Length == 0)
                {
                    tableName = parentTable;
                }

                fldList = ReadDataList(ref sortIt, fldName, tableName, curKeyID, parentTable);

                // Sorted is set before any item is added, so a list that ReadDataList already
                // ordered, such as years or dates, keeps its order.
                comboBox.Sorted = sortIt;
                if (fldList is object)
                {
                    string newVal;
                    foreach (object value in fldList)
                    {
                        newVal = Conversions.ToString(value);
                        newVal = newVal.Trim();
                        if (comboBox.Items.Contains(newVal) == false)
                        {
                            comboBox.Items.Add(newVal);
                        }
                    }
                }

                if (comboBox.Items.Count > 0)
                {
                    comboBox.SelectedItem = comboBox.Items[0];
                    comboBox.Text = Conversions.ToString(comboBox.Items[0]);
                }

                retValue = true;
            }
            catch (Exception ex)
            {
                retValue = false;
                gLogs.WriteToLog(ref ex);
            }

            return retValue;
        }

        /// <summary>
        /// Loads a checked list the same way as FillComboList, but reports success only when at
        /// least one item was added. AddCheckedListbox relies on that result to switch to a text
        /// box.
        /// </summary>
        private bool FillCheckedListBox(ref CheckedListBox chkLst, string fldName, string tableName, string curKeyID, string parentTable)
        {
            bool retValue = false;
            ArrayList fldList = null;
            bool sortIt = true;
            try
            {
                chkLst.Items.Clear();
                if (tableName.Length == 0)
                {
                    tableName = parentTable;
                }

                fldList = ReadDataList(ref sortIt, fldName, tableName, curKeyID, parentTable);
                chkLst.Sorted = sortIt;
                if (fldList is object)
                {
                    string newVal;
                    foreach (object value in fldList)
                    {
                        newVal = Conversions.ToString(value);
                        newVal = newVal.Trim();
                        if (chkLst.Items.Contains(newVal) == false)
                        {
                            chkLst.Items.Add(newVal);
                        }
                    }
                }

                retValue = chkLst.Items.Count > 0;
            }
            catch (Exception ex)
            {
                retValue = false;
                gLogs.WriteToLog(ref ex);
            }

            return retValue;
        }

        /// <summary>
        /// Reads every row and rewrites _qAry token by token, then joins the tokens into _thisQuery
        /// and finishes _userSelections. Rows are matched to placeholders by fID, which is counted
        /// exactly as queryParamCount was when the rows were built. The first invalid entry shows a
        /// message, focuses its control and returns false, so the dialog stays open.
        /// </summary>
        private bool CollectData()
        {
            bool retValue = true;
            int fID = 0;
            int thisYear = DateTime.Today.Year;
            // True for connections that mData reports as neither SQL nor SQLite. The flag is
            // passed to mData.TranslateDateToQueryString, and it selects the #value# form for
            // @DATE text below.
            bool isNotSQL = !mData.IsConnStrSQL(_curConn) & !mData.IsConnStrSQLIte(_curConn);
            string firstDate = "";
            string secondDate = "";
            string firstLbl = "";
            string secondLbl = "";
            int calVal = 0;
            string lastTblName = "";
            int tblNameEnd = 0;
            // a field that fails below leaves the query, selections and lists as shown, for the next OK
            string[] qAryAsAsked = (string[])_qAry.Clone();
            string selectionsAsAsked = _userSelections;
            var listsTaken = new List<Control>();
            try
            {
                // x can also jump by one inside the loop, when a bracketed field name is joined
                // with the following token below.
                fID = 0;
                int x;
                int loopTo = _qAry.GetUpperBound(0);
                for (x = 0; x <= loopTo; x++)
                {
                    string item = _qAry[x].Trim();
                    item = item.Replace(";", "");
                    // lastTblName becomes the field name two tokens back, minus any table prefix,
                    // for the summary. "Orders.Ship_Date" gives Ship_Date, which is shown as "Ship
                    // Date". While x is below 2, it keeps its earlier value.
                    if (x >= 2)
                    {
                        lastTblName = _qAry[x - 2].Trim();
                        if (lastTblName.Contains("."))
                        {
                            // A name that holds "].[" but lacks its closing bracket is completed
                            // in one of two ways. If the next token ends with "]" or "],", that
                            // token is joined and skipped; otherwise "]" is appended.
                            if (lastTblName.Contains("].[") && lastTblName.EndsWith("]") == false)
                            {
                                if (_qAry[x + 1].EndsWith("]") | _qAry[x + 1].EndsWith("],"))
                                {
                                    lastTblName = lastTblName + " " + _qAry[x + 1];
                                    x += 1;
                                }
                                else
                                {
                                    lastTblName += "]";
                                }
                            }

                            tblNameEnd = lastTblName.IndexOf(".");
                            lastTblName = lastTblName.Substring(tblNameEnd + 1);
                            lastTblName = lastTblName.Trim();
                        }
                    }

                    string tmpItem = item.ToUpper();
                    switch (tmpItem ?? "")
                    {
                        case "'@TEXT'":
                        case "@TEXT":
                        case "'%@TEXT%'":
                        case "%@TEXT%":
                        case "'@DATETEXT'":
                        case "@DATETEXT":
                        case "'%@DATETEXT%'":
                        case "%@DATETEXT%":
                            {
                                // fID counts this row. A quote in the entry is doubled for the
                                // query, and the summary shows it single again.
                                fID += 1;
                                // the combo only when it is the control shown (a LIKE prompt shows the text box)
                                var myCCB = Panel1.Controls["ComboBox" + fID.ToString()] is ComboBox shownCCB && shownCCB.Visible ? shownCCB : null;
                                string newItem = "";
                                if (myCCB is object)
                                {
                                    newItem = myCCB.Text;
                                }
                                else
                                {
                                    newItem = ((TextBox)Panel1.Controls["TextBox" + fID.ToString()]).Text;
                                }

                                if (newItem.Contains("'"))
                                    newItem = newItem.Replace("'", "''");

                                // save the last user search criteria as a preference
                                if (myCCB is object)
                                    gPrefs.UserPrefSave(myCCB.Tag.ToString(), myCCB.AccessibleDescription + "Prompt", newItem, false);
                                _userSelections += lastTblName.Replace("_", " ") + " " + _qAry[x - 1] + " " + newItem.Replace("''", "'") + ", ";
                                // The value is formatted by case. A LIKE becomes '%smi%'. A
                                // @DATE... token on a non-SQL source becomes #value#. A token
                                // without DATE, or a non-date entry, becomes 'value', and a date
                                // entry becomes mData.TranslateDateToQueryString's text. The whole
                                // token is replaced, so quotes around the placeholder, as in
                                // '@TEXT', go with it.
                                newItem = Operators.CompareString(_qAry[x - 1].Trim().ToUpper(), "LIKE", false) == 0 ? "'%" + newItem + "%'" : item.ToUpper().Contains("@DATE") && isNotSQL ? "#" + newItem + "#" : !item.ToUpper().Contains("DATE") ? "'" + newItem + "'" : !Information.IsDate(newItem) ? "'" + newItem + "'" : mData.TranslateDateToQueryString(newItem);
                                _qAry[x] = newItem;
                                break;
                            }

                        case "'@TEXT-OR'":
                        case "@TEXT-OR":
                        case "'%@TEXT-OR%'":
                        case "'@DATETEXT-OR'":
                        case "@DATETEXT-OR":
                        case "'%@DATETEXT-OR%'":
                            {
                                fID += 1;
                                string newItem = "";
                                // the list only when it is the control shown (a list with no values shows the text box)
                                var chkItems = Panel1.Controls["CheckedListBox" + fID.ToString()] is CheckedListBox shownList && shownList.Visible ? shownList : null;
                                // The list row was rebuilt as a text box or is hidden. The entry
                                // is therefore read and formatted like a single @TEXT value,
                                // without the #value# form.
                                if (chkItems is null)
                                {
                                    var myCCBOR1 = (TextBox)Panel1.Controls["TextBox" + fID.ToString()];
                                    if (myCCBOR1 is object)
                                    {
                                        newItem = myCCBOR1.Text;
                                    }
                                    else
                                    {
                                        var myCCBOR2 = (ComboBox)Panel1.Controls["ComboBox" + fID.ToString()];
                                        if (myCCBOR2 is object)
                                        {
                                            newItem = myCCBOR2.Text;
                                        }
                                    }

                                    if (newItem.Contains("'"))
                                        newItem = newItem.Replace("'", "''");
                                    _userSelections += lastTblName.Replace("_", " ") + " " + _qAry[x - 1] + " " + newItem.Replace("''", "'") + ", ";
                                    newItem = Operators.CompareString(_qAry[x - 1].Trim().ToUpper(), "LIKE", false) == 0 ? "'%" + newItem + "%'" : !item.ToUpper().Contains("DATE") ? "'" + newItem + "'" : !Information.IsDate(newItem) ? "'" + newItem + "'" : mData.TranslateDateToQueryString(newItem);
                                    _qAry[x] = newItem;
                                    break;
                                }

                                // A shown list needs at least one checked item. The early return
                                // goes through the finally, which restores state.
                                if (chkItems.CheckedItems.Count == 0)
                                {
                                    MessageBox.Show("Please check at least one item.", "Invalid Entry", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                    chkItems.Select();
                                    retValue = false;
                                    return retValue;
                                }

                                // The field and operator tokens are blanked and repeated inside
                                // the group, because each checked item needs its own comparison.
                                // Checking Open and Closed for "Status = @TEXT-OR" gives " (
                                // Status = 'Open' OR  Status = 'Closed' ) ".
                                string equalsText = _qAry[x - 1];
                                string varName = _qAry[x - 2];
                                _qAry[x - 1] = "";
                                _qAry[x - 2] = "";
                                newItem = "";
                                string saveSel = "";
                                foreach (var selectedItem in chkItems.CheckedItems)
                                {
                                    string curItem = Conversions.ToString(selectedItem);
                                    saveSel += curItem + ",";
                                    string atext = curItem.Replace("'", "''");
                                    if (Operators.CompareString(equalsText, "LIKE", false) == 0 || Operators.CompareString(equalsText, "NOT LIKE", false) == 0)
                                    {
                                        newItem += " " + varName + " " + equalsText + " '%" + atext + "%' OR ";
                                    }
                                    else if (item.ToUpper().Contains("@DATE"))
                                    {
                                        atext = mData.TranslateDateToQueryString(atext);
                                        newItem += " " + varName + " " + equalsText + " " + atext + " OR ";
                                    }
                                    else
                                    {
                                        newItem += " " + varName + " " + equalsText + " '" + atext + "' OR ";
                                    }
                                }

                                // Drops the last OR: the trimmed text ends in " OR", so its last
                                // two characters are cut and the rest trimmed again. Brackets are
                                // added only for two or more items, so a single item stays a bare
                                // comparison.
                                newItem = newItem.Trim();
                                if (newItem.EndsWith(" OR"))
                                {
                                    newItem = newItem.Substring(0, newItem.Length - 2).Trim();
                                }

                                // "<Empty Value>" becomes an empty string, so that choice compares
                                // the field with ''.
                                newItem = newItem.Replace("<Empty Value>", "");
                                if (chkItems.CheckedItems.Count > 1)
                                {
                                    newItem = " ( " + newItem + " ) ";
                                }

                                // save the user preference
                                saveSel = saveSel.TrimEnd(',');
                                gPrefs.UserPrefSave(chkItems.Tag.ToString(), chkItems.AccessibleDescription + "Prompt", saveSel, false);
                                // The list leaves the panel once it has been read. listsTaken lets
                                // the finally put it back if a later row fails.
                                Panel1.Controls.Remove(chkItems);
                                listsTaken.Add(chkItems);
                                chkItems = null;
                                _userSelections += " " + newItem + ", ";
                                _qAry[x] = newItem;
                                break;
                            }

                        // No row is needed: the range runs from today to 7 or 14 days ahead. For
                        // 30 days it runs to one month ahead minus a day, so from 15 January the
                        // end is 14 February.
                        case "@NEXT7DAYS":
                        case "'@NEXT7DAYS'":
                        case "@NEXT14DAYS":
                        case "'@NEXT14DAYS'":
                        case "@NEXT30DAYS":
                        case "'@NEXT30DAYS'":
                            {
                                DateTime tmpToday = DateTime.Today;
                                var tmpEndDate = tmpToday;
                                if (item.Contains("7"))
                                {
                                    tmpEndDate = DateAndTime.DateAdd(DateInterval.Day, 7d, tmpToday);
                                }
                                else if (item.Contains("14"))
                                {
                                    tmpEndDate = DateAndTime.DateAdd(DateInterval.Day, 14d, tmpToday);
                                }
                                else
                                {
                                    tmpEndDate = DateAndTime.DateAdd(DateInterval.Month, 1d, tmpToday);
                                    tmpEndDate = DateAndTime.DateAdd(DateInterval.Day, -1d, tmpEndDate);
                                }

                                string beginStr = mData.TranslateDateToQueryString(tmpToday, isNotSQL, true);
                                string endStr = mData.TranslateDateToQueryString(tmpEndDate, isNotSQL, true);
                                _qAry[x - 1] = "";
                                // The operator is blanked and the field repeated, so "Due =
                                // @NEXT7DAYS" becomes "Due  >= <today> AND Due <= <end>".
                                // ProperCase turns the summary into "Due in Next7days".
                                _qAry[x] = " >= " + beginStr + " AND " + _qAry[x - 2] + " <= " + endStr;
                                _userSelections += lastTblName.Replace("_", " ") + " in " + Strings.StrConv(item.Replace("@", ""), VbStrConv.ProperCase) + ", ";
                                break;
                            }

                        // Reads the month row and then the year row, fID and fID + 1, and replaces
                        // the token with a whole-month range. March and 2024 give 3/1/2024 to
                        // 4/1/2024 minus a day, 3/31/2024. The summary then reads "Order Date in 3
                        // - 2024".
                        case "'@MONTHYEAR'":
                        case "@MONTHYEAR":
                            {
                                fID += 1;
                                var myCCB = (ComboBox)Panel1.Controls["ComboBox" + fID.ToString()];
                                string newItem = "";
                                if (myCCB.Visible)
                                {
                                    newItem = myCCB.Text;
                                }
                                else
                                {
                                    newItem = ((TextBox)Panel1.Controls["TextBox" + fID.ToString()]).Text;
                                }

                                calVal = GetCalendarMonth(newItem);
                                _qAry[x - 1] = "";
                                fID += 1;
                                myCCB = (ComboBox)Panel1.Controls["ComboBox" + fID.ToString()];
                                newItem = "";
                                if (myCCB.Visible)
                                {
                                    newItem = myCCB.Text;
                                }
                                else
                                {
                                    newItem = ((TextBox)Panel1.Controls["TextBox" + fID.ToString()]).Text;
                                }

                                // An unmatched month name, which gives 0 or -1, is replaced by the
                                // current month.
                                if (calVal < 1)
                                {
                                    calVal = DateTime.Today.Month;
                                }

                                // Conversions.ToInteger throws on year text that is not a number.
                                // The catch turns that into false, and the finally restores state.
                                thisYear = Conversions.ToInteger(newItem);
                                var startDate = DateAndTime.DateSerial(thisYear, calVal, 1);
                                var endDate = DateAndTime.DateAdd(DateInterval.Month, 1d, startDate);
                                endDate = DateAndTime.DateAdd(DateInterval.Day, -1d, endDate);
                                string beginStr = mData.TranslateDateToQueryString(startDate, isNotSQL, true);
                                string finisStr = mData.TranslateDateToQueryString(endDate, isNotSQL, true);
                                _qAry[x] = " >= " + beginStr + " AND " + _qAry[x - 2] + " <= " + finisStr;
                                _userSelections += lastTblName.Replace("_", " ") + " in " + Conversions.ToString(calVal) + " - " + thisYear.ToString() + ", ";
                                break;
                            }

                        // Month-only prompt: the range covers that month of the current year, from
                        // day 1 to the day before the next month starts.
                        case "'@MONTH'":
                        case "@MONTH":
                            {
                                fID += 1;
                                var myCCB = (ComboBox)Panel1.Controls["ComboBox" + fID.ToString()];
                                string newItem = "";
                                if (myCCB.Visible)
                                {
                                    newItem = myCCB.Text;
                                }
                                else
                                {
                                    newItem = ((TextBox)Panel1.Controls["TextBox" + fID.ToString()]).Text;
                                }

                                calVal = GetCalendarMonth(newItem);
                                _qAry[x - 1] = "";
                                var startDate = DateAndTime.DateSerial(DateTime.Today.Year, calVal, 1);
                                var endDate = DateAndTime.DateAdd(DateInterval.Month, 1d, startDate);
                                endDate = DateAndTime.DateAdd(DateInterval.Day, -1d, endDate);
                                string beginStr = mData.TranslateDateToQueryString(startDate, isNotSQL, true);
                                string finisStr = mData.TranslateDateToQueryString(endDate, isNotSQL, true);
                                _qAry[x] = " >= " + beginStr + " AND " + _qAry[x - 2] + " <= " + finisStr;
                                _userSelections += lastTblName.Replace("_", " ") + " in " + Conversions.ToString(calVal) + ", ";
                                break;
                            }

                        // Year range from 1 January to 31 December. Only an "=" operator is
                        // blanked; any other operator stays in front of the range.
                        case "'@YEAR'":
                        case "@YEAR":
                            {
                                fID += 1;
                                var myCCB = (ComboBox)Panel1.Controls["ComboBox" + fID.ToString()];
                                string newItem = "";
                                if (myCCB.Visible)
                                {
                                    newItem = myCCB.Text;
                                }
                                else
                                {
                                    newItem = ((TextBox)Panel1.Controls["TextBox" + fID.ToString()]).Text;
                                }

                                thisYear = Conversions.ToInteger(newItem);
                                var startDate = DateAndTime.DateSerial(thisYear, 1, 1);
                                var endDate = DateAndTime.DateAdd(DateInterval.Year, 1d, startDate);
                                endDate = DateAndTime.DateAdd(DateInterval.Day, -1d, endDate);
                                string beginStr = mData.TranslateDateToQueryString(startDate, isNotSQL, true);
                                string finisStr = mData.TranslateDateToQueryString(endDate, isNotSQL, true);
                                if (Operators.CompareString(_qAry[x - 1], "=", false) == 0)
                                {
                                    _qAry[x - 1] = "";
                                }

                                _qAry[x] = " >= " + beginStr + " AND " + _qAry[x - 2] + " <= " + finisStr;
                                _userSelections += lastTblName.Replace("_", " ") + " in " + thisYear.ToString() + ", ";
                                break;
                            }

                        // Fixed days need no row: the token is replaced with the date text for
                        // today, or for yesterday in the next case.
                        case "@TODAY":
                        case "'@TODAY'":
                        case "#@TODAY#":
                            {
                                string cDay = mData.TranslateDateToQueryString(DateTime.Today, isNotSQL, true);
                                _qAry[x] = cDay;
                                _userSelections += lastTblName.Replace("_", " ") + " = Today, ";
                                break;
                            }

                        case "@YESTERDAY":
                        case "'@YESTERDAY'":
                        case "#@YESTERDAY#":
                            {
                                string cDay = mData.TranslateDateToQueryString(DateAndTime.DateAdd(DateInterval.Day, -1d, DateTime.Today), isNotSQL, true);
                                _qAry[x] = cDay;
                                _userSelections += lastTblName.Replace("_", " ") + " = Yesterday, ";
                                break;
                            }

                        // One or two years before today, by calendar year. DateAdd clamps the day,
                        // so 29 February 2024 gives 28 February 2023 for @1YEARAGO.
                        case "@1YEARAGO":
                        case "@2YEARSAGO":
                        case "'@1YEARAGO'":
                        case "'@2YEARSAGO'":
                        case "#@1YEARAGO#":
                        case "#@2YEARSAGO#":
                            {
                                int hYears = 1;
                                if (item.ToUpper().Contains("@2YEARSAGO"))
                                {
                                    hYears = 2;
                                }

                                string hDate = "";
                                hDate = mData.TranslateDateToQueryString(DateAndTime.DateAdd(DateInterval.Year, 0 - hYears, DateTime.Today), isNotSQL, true);
                                _qAry[x] = hDate;
                                _userSelections += lastTblName.Replace("_", " ") + " " + _qAry[x - 2] + hDate;
                                break;
                            }

                        // Numbers must be numeric. Despite their names, firstDate and secondDate
                        // also hold the first two numbers entered.
                        case "@NUMBER":
                            {
                                fID += 1;
                                var myTBN = (TextBox)Panel1.Controls["TextBox" + fID.ToString()];
                                if (Information.IsNumeric(myTBN.Text) == false)
                                {
                                    MessageBox.Show("Please enter a valid number.", "Invalid Entry", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                    myTBN.Select();
                                    retValue = false;
                                    fID -= 1;
                                    return retValue;
                                }
                                else if (firstDate.Length == 0)
                                {
                                    firstDate = myTBN.Text;
                                    firstLbl = lastTblName;
                                }
                                else if (secondDate.Length == 0)
                                {
                                    secondDate = myTBN.Text;
                                    secondLbl = lastTblName;
                                }

                                // A pair on the same field, compared without case, must not
                                // decrease. "Amount >= @NUMBER AND Amount <= @NUMBER" with 100
                                // then 50 is refused.
                                if (firstDate.Length > 0 & secondDate.Length > 0 && Operators.CompareString(firstLbl.ToUpper(), secondLbl.ToUpper(), false) == 0 && Conversions.ToDouble(secondDate) < Conversions.ToDouble(firstDate))
                                {
                                    MessageBox.Show("The number, '" + secondDate + "', should be the same, or a higher number than " + firstDate + ".", "Invalid Entry", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                    myTBN.Select();
                                    retValue = false;
                                    return retValue;
                                }

                                // The number goes into the query in its parsed form, so "1,000" in
                                // a culture that groups digits with commas becomes 1000.
                                _qAry[x] = Conversions.ToDouble(myTBN.Text).ToString();
                                // The token three places back, such as the AND in "AND Amount >=
                                // @NUMBER", is carried into the summary to join this entry to the
                                // one before it.
                                string curAnd = _qAry[x - 3].ToUpper();
                                curAnd = curAnd == "AND" || curAnd == "OR" ? " " + curAnd.Trim() + " " : "";
                                if (_userSelections.Length == 0)
                                {
                                    _userSelections = lastTblName.Replace("_", " ") + " " + _qAry[x - 1] + " " + myTBN.Text + ", ";
                                }
                                else
                                {
                                    _userSelections += curAnd + lastTblName.Replace("_", " ") + " " + _qAry[x - 1] + " " + myTBN.Text + ", ";
                                }

                                break;
                            }

                        // A date must parse, and a year of 1900 is refused as missing. The box is
                        // rewritten as a short date so the user sees the value used. A second date
                        // on the same field may not be earlier than the first.
                        case "'@DATE'":
                        case "@DATE":
                        case "#@DATE#":
                            {
                                fID += 1;
                                var myTBD = (TextBox)Panel1.Controls["TextBox" + fID.ToString()];
                                if (Information.IsDate(myTBD.Text) == false)
                                {
                                    MessageBox.Show("Please enter a valid date in your system's short date format (example: mm/dd/yyyy).", "Invalid Entry", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                    myTBD.Select();
                                    retValue = false;
                                    fID -= 1;
                                    return retValue;
                                }
                                else if (Conversions.ToDate(myTBD.Text).Year == 1900)
                                {
                                    MessageBox.Show("Please include the Year in the date.", "Invalid Entry", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                    myTBD.Select();
                                    retValue = false;
                                    fID -= 1;
                                    return retValue;
                                }
                                else
                                {
                                    myTBD.Text = Conversions.ToDate(myTBD.Text).ToShortDateString();
                                }

                                // firstDate and secondDate are shared with number and week rows,
                                // so only the first two of all these rows are compared with each
                                // other.
                                if (firstDate.Length == 0)
                                {
                                    firstDate = myTBD.Text;
                                    firstLbl = lastTblName;
                                }
                                else if (secondDate.Length == 0)
                                {
                                    secondDate = myTBD.Text;
                                    secondLbl = lastTblName;
                                }

                                if (firstDate.Length > 0 & secondDate.Length > 0 && Operators.CompareString(firstLbl.ToUpper(), secondLbl.ToUpper(), false) == 0 && DateTime.Compare(Conversions.ToDate(secondDate), Conversions.ToDate(firstDate)) < 0)
                                {
                                    MessageBox.Show("The date, '" + secondDate + "', cannot be before " + firstDate + ".", "Invalid Entry", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                    myTBD.Select();
                                    retValue = false;
                                    return retValue;
                                }

                                _qAry[x] = mData.TranslateDateToQueryString(Conversions.ToDate(myTBD.Text), isNotSQL, true);
                                string curAnd = _qAry[x - 3].ToUpper();
                                curAnd = curAnd == "AND" || curAnd == "OR" ? " " + curAnd.Trim() + " " : "";
                                if (_userSelections.Length == 0)
                                {
                                    _userSelections = lastTblName.Replace("_", " ") + " " + _qAry[x - 1] + " " + myTBD.Text + ", ";
                                }
                                else
                                {
                                    _userSelections += curAnd + lastTblName.Replace("_", " ") + " " + _qAry[x - 1] + " " + myTBD.Text + ", ";
                                }

                                break;
                            }

                        // Week rows turn one date into seven days. The date steps back one day at
                        // a time to Sunday (Weekday 1) or Monday (2), and the end is six days
                        // later. Wednesday 3 January 2024 gives 31 December 2023 to 6 January 2024
                        // for Sunday weeks, or 1 to 7 January 2024 for Monday weeks.
                        case "@WEEK-SUNDAY":
                        case "'@WEEK-SUNDAY'":
                        case "#@WEEK-SUNDAY#":
                        case "@WEEK-MONDAY":
                        case "'@WEEK-MONDAY'":
                        case "#@WEEK-MONDAY#":
                            {
                                fID += 1;
                                var myTBD = (TextBox)Panel1.Controls["TextBox" + fID.ToString()];
                                if (Information.IsDate(myTBD.Text) == false)
                                {
                                    MessageBox.Show("Please enter a valid date in your system's short date format (example: mm/dd/yyyy).", "Invalid Entry", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                    myTBD.Select();
                                    retValue = false;
                                    return retValue;
                                }
                                else if (Conversions.ToDate(myTBD.Text).Year == 1900)
                                {
                                    MessageBox.Show("Please include the Year in the date.", "Invalid Entry", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                    myTBD.Select();
                                    retValue = false;
                                    return retValue;
                                }
                                else
                                {
                                    myTBD.Text = Conversions.ToDate(myTBD.Text).ToShortDateString();
                                }

                                if (firstDate.Length == 0)
                                {
                                    firstDate = myTBD.Text;
                                }
                                else if (secondDate.Length == 0)
                                {
                                    secondDate = myTBD.Text;
                                }

                                if (firstDate.Length > 0 & secondDate.Length > 0 && DateTime.Compare(Conversions.ToDate(secondDate), Conversions.ToDate(firstDate)) < 0)
                                {
                                    MessageBox.Show("The date, '" + secondDate + "', cannot be before " + firstDate + ".", "Invalid Entry", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                    myTBD.Select();
                                    retValue = false;
                                    return retValue;
                                }

                                DateTime curWeek = Conversions.ToDate(myTBD.Text);
                                int DayOfWeek = 1;
                                if (item.ToUpper().Contains("MONDAY"))
                                    DayOfWeek = 2;
                                while (DateAndTime.Weekday(curWeek) != DayOfWeek)
                                {
                                    curWeek = DateAndTime.DateAdd(DateInterval.Day, -1d, curWeek);
                                }

                                firstDate = mData.TranslateDateToQueryString(curWeek, isNotSQL, true);
                                curWeek = DateAndTime.DateAdd(DateInterval.Day, 6d, curWeek);
                                secondDate = mData.TranslateDateToQueryString(curWeek, isNotSQL, true);
                                // The operator before the token is kept, so "OrderDate >=
                                // @WEEK-SUNDAY" becomes "OrderDate >= <start> AND OrderDate <=
                                // <end>".
                                _qAry[x] = firstDate + " AND " + _qAry[x - 2] + " <= " + secondDate;
                                string curAnd = _qAry[x - 3].ToUpper();
                                curAnd = curAnd == "AND" || curAnd == "OR" ? " " + curAnd.Trim() + " " : "";
                                firstDate = firstDate.Replace("#", "");
                                firstDate = firstDate.Replace("'", "");
                                _userSelections += lastTblName.Replace("_", " ") + " (Week Beginning " + firstDate + ")" + curAnd;
                                break;
                            }
                    }
                }

                // remove any extra ANDs
                _userSelections = _userSelections.Trim();
                // Week entries end with their joining AND or OR instead of a comma, so a trailing
                // one is cut here before the last comma is trimmed.
                if (_userSelections.EndsWith("AND"))
                {
                    _userSelections = _userSelections.Substring(0, _userSelections.Length - 3);
                }
                else if (_userSelections.EndsWith("OR"))
                {
                    _userSelections = _userSelections.Substring(0, _userSelections.Length - 2);
                }

                _userSelections = _userSelections.TrimEnd(',');

                // RE-GENERATE THE QRY FROM THE FORMATTED FIELD NAME
                _thisQuery = Strings.Join(_qAry, " ");
            }
            catch (Exception ex)
            {
                retValue = false;
                gLogs.WriteToLog(ref ex);
            }
            finally
            {
                // The finally runs on every exit from the try, including each early return, so no
                // refusal path needs its own restore code.
                if (!retValue)
                {
                    _qAry = qAryAsAsked;
                    _userSelections = selectionsAsAsked;
                    Panel1.Controls.AddRange(listsTaken.ToArray());
                }
            }

            return retValue;
        }

        /// <summary>
        /// Closes the dialog with OK only after CollectData accepts every row. Setting DialogResult
        /// on the modal form is what closes it; on failure, the dialog stays open.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                if (ValidateInput())
                {
                    _isClosing = true;
                    this.DialogResult = DialogResult.OK;
                }
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex);
            }
        }

        /// <summary>
        /// Setting Cancel closes the dialog, and PromptUserWithQuery then sets theQuery to
        /// "CANCELLED" and returns false.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                _isClosing = true;
                this.DialogResult = DialogResult.Cancel;
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex);
            }
        }

        /// <summary>
        /// Wraps CollectData so that any exception escaping it counts as invalid input and keeps
        /// the dialog open.
        /// </summary>
        private bool ValidateInput()
        {
            bool retValue;
            try
            {
                retValue = CollectData();
            }
            catch (Exception ex)
            {
                retValue = false;
                gLogs.WriteToLog(ref ex);
            }

            return retValue;
        }
    }
}
