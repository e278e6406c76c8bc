/*
 * Reads a table's rows by building SQL from the design's '|'-separated field lists and the
 * security, user and delete filters, and moves values between a row and a field form (ctrlFlds) in
 * both directions, converting form text to the design's types. The design's calculations
 * (_fldCalcs) are applied to a row before it is saved, either one record from the field form or
 * many in a resave or CSV import. Bulk saves go row by row through SaveBatchRow, which collects
 * parent keys, and end in AfterBulkSave, which updates parent totals and reloads the navigator.
 * Adding or editing uses either the page's own field form or a separate fEdit dialog, and _origRow
 * holds a copy of the row as read (null in bulk saves). Colour preferences are read into fields
 * that CondFmtCellFormatting applies to each worksheet cell. _isImporting is true only for the
 * length of a bulk save and is reset in a finally block.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace BaseCode6
{
    /// <summary>
    /// objTbl's data members: reading rows, showing them on a field form and reading them back,
    /// the design's calculations, add/edit, export/import, resave, colours and child worksheets.
    /// </summary>
    internal partial class objTbl
    {
        /// <summary>
        /// Design type names, in upper case, that TryConvertValue parses as decimal; any other type
        /// whose name holds no "DATE" is kept as text.
        /// </summary>
        private static readonly string[] NumericTypes = { "INT", "BIGINT", "SMALLINT", "TINYINT", "NUMERIC", "DECIMAL", "FLOAT", "REAL", "MONEY" };

        /// <summary>
        /// gLogs.WriteToLog takes the exception by reference, so a local copy is passed;
        /// showMessage is handed on so that each caller decides whether the user sees the error,
        /// and ClearProjectError then resets the Visual Basic runtime's error state.
        /// </summary>
        private static void LogError(Exception ex, bool showMessage = true)
        {
            Exception myEx = ex;
            gLogs.WriteToLog(ref myEx, showMessage, "");
            ProjectData.ClearProjectError();
        }

        #region "Queries"
        /// <summary>
        /// Each side is wrapped in parentheses so that an OR inside one keeps its meaning: ("A=1 OR
        /// B=2", "C=3") gives "(A=1 OR B=2) AND (C=3)". An empty side returns the other one, and
        /// two empty sides (or a null filter2 after an empty filter1) give "".
        /// </summary>
        private static string AndFilter(string filter1, string filter2)
        {
            if (string.IsNullOrEmpty(filter1)) return filter2 ?? "";
            if (string.IsNullOrEmpty(filter2)) return filter1;
            return "(" + filter1 + ") AND (" + filter2 + ")";
        }

        /// <summary>
        /// An exact, case-sensitive match against the design's '|' list, so "keyid" does not match
        /// a field named "KeyID".
        /// </summary>
        private bool DesignHasField(string fieldName)
        {
            return Array.IndexOf(_fldNames.Split('|'), fieldName) >= 0;
        }

        /// <summary>
        /// The table's rows. A navigator list reads only the navigator fields and leaves out
        /// deleted rows, unless the filter names the delete field; showDeletedOnly reads only
        /// those. The user filter joins when asked, the security filter always. Null on an error.
        /// </summary>
        internal DataTable ReadTableData(bool requestNavigatorList, int recordsToReturn, string filterText, string sortText, bool includeUserFilter, bool showMessage, bool showDeletedOnly)
        {
            try
            {
                // "*" reads every column; only a navigator list narrows it to named fields.
                string flds = "*";
                // The caller's filter is joined with the security filter first; either one may be
                // empty, and AndFilter then returns the other unchanged.
                string filter = AndFilter(filterText, _securityFilter);
                if (includeUserFilter) filter = AndFilter(filter, _userFilter);
                // Deleted rows are recognised by the delete field holding the text 'Yes'; the
                // navigator branch below uses 'No' for the rest.
                if (showDeletedOnly) filter = AndFilter(filter, "[" + _deleteFld + "] = 'Yes'");
                if (requestNavigatorList)
                {
                    List<string> list = new List<string>();
                    // The column list is the navigator fields plus the key, navigator and delete
                    // fields. Each is kept only when it is a field of the design and only once,
                    // and empty names from stray pipes are skipped. For example _navFlds
                    // "Name|City", key "KeyID", navigator "Name" and delete "Deleted" give
                    // "[Name], [City], [KeyID], [Deleted]".
                    foreach (string f in (_navFlds + "|" + _keyFld + "|" + _navigatorFld + "|" + _deleteFld).Split('|'))
                    {
                        if (f.Length > 0 && DesignHasField(f) && !list.Contains("[" + f + "]")) list.Add("[" + f + "]");
                    }
                    flds = string.Join(", ", list);
                    // The test is a plain substring search of the filter text, so any filter that
                    // names the delete field decides on deleted rows itself and 'No' is not added.
                    if (!showDeletedOnly && !filter.Contains(_deleteFld)) filter = AndFilter(filter, "[" + _deleteFld + "] = 'No'");
                }
                string sql = "SELECT " + flds + " FROM [" + _tableName + "]";
                if (filter.Length > 0) sql += " WHERE " + filter;
                // A null or empty sortText falls back to the design's default sort; when both are
                // empty the query has no ORDER BY.
                string sort = (sortText ?? "").Length > 0 ? sortText : _defSort;
                if (sort.Length > 0) sql += " ORDER BY " + sort;
                // The row limit is added last, to the finished query, through
                // mData.AddTOPNumberToQuery; zero or a negative count reads every row.
                if (recordsToReturn > 0) sql = mData.AddTOPNumberToQuery(sql, recordsToReturn);
                return gData.QueryTable(_connString, sql, _tableName);
            }
            catch (Exception ex)
            {
                LogError(ex, showMessage);
                return null;
            }
        }

        /// <summary>
        /// The row by its key, or else by its navigator value; null when not found.
        /// formatForDisplay hands the row to ChangeUIFormat before it is returned.
        /// </summary>
        internal DataRow ReadDataRow(string selectedKey, string navigatorValue, string additionalFilter, bool formatForDisplay)
        {
            try
            {
                string where;
                string value;
                // The key wins over the navigator value, and whichever is used goes to QueryTable
                // as the parameter @p0 rather than into the SQL text. With neither value the
                // method returns null without querying.
                if (!string.IsNullOrEmpty(selectedKey)) { where = "[" + _keyFld + "] = @p0"; value = selectedKey; }
                else if (!string.IsNullOrEmpty(navigatorValue)) { where = "[" + _navigatorFld + "] = @p0"; value = navigatorValue; }
                else return null;
                where = AndFilter(where, additionalFilter);
                DataTable dt = gData.QueryTable(_connString, "SELECT * FROM [" + _tableName + "] WHERE " + where, _tableName, value);
                // When several rows match, for example a navigator value shared by two records,
                // only the first one is returned.
                if (dt.Rows.Count == 0) return null;
                DataRow row = dt.Rows[0];
                // ChangeUIFormat may replace the row, hence ref; false is the flag that
                // AddEditRecord fills with isNewRecord, so the row is formatted as an existing
                // record.
                if (formatForDisplay) ChangeUIFormat(ref row, false);
                return row;
            }
            catch (Exception ex)
            {
                // Errors are logged without a message, so callers cannot tell a failed query from
                // a missing record: both give null.
                LogError(ex, false);
                return null;
            }
        }

        /// <summary>
        /// The first row matching filterText, formatted like ReadDataRow when asked; filterText
        /// goes into the WHERE clause as it stands and must be a complete SQL condition. Null when
        /// no row matches or on an error.
        /// </summary>
        internal DataRow ReadDataRowByFilter(string filterText, bool formatForDisplay)
        {
            try
            {
                DataTable dt = gData.QueryTable(_connString, "SELECT * FROM [" + _tableName + "] WHERE " + filterText, _tableName);
                if (dt.Rows.Count == 0) return null;
                DataRow row = dt.Rows[0];
                if (formatForDisplay) ChangeUIFormat(ref row, false);
                return row;
            }
            catch (Exception ex)
            {
                LogError(ex, false);
                return null;
            }
        }

        /// <summary>
        /// The key of the first row matching filterText, or "" when none matches or the query
        /// fails; a DBNull key also gives "" through ToString.
        /// </summary>
        internal string KeyIDByFilter(string filterText)
        {
            try
            {
                DataTable dt = gData.QueryTable(_connString, "SELECT [" + _keyFld + "] FROM [" + _tableName + "] WHERE " + filterText, _tableName);
                return dt.Rows.Count > 0 ? dt.Rows[0][0].ToString() : "";
            }
            catch (Exception ex)
            {
                LogError(ex, false);
                return "";
            }
        }

        /// <summary>
        /// MAX, MIN, SUM, COUNT or AVG of a field over the rows of filterText, as text ("" when
        /// there are none). MAX and MIN of a text field whose values are all numbers (an auto
        /// number kept as VARCHAR) compare them as numbers, so "100000" is above "42".
        /// </summary>
        internal string ReadAggregateValue(string fieldName, string filterText, string aggregateType)
        {
            try
            {
                // The name is trimmed and upper-cased, and anything but the five names returns ""
                // before any SQL is built, so only these five words ever reach the query text.
                string agg = (aggregateType ?? "").Trim().ToUpper();
                if (Array.IndexOf(new[] { "MAX", "MIN", "SUM", "COUNT", "AVG" }, agg) < 0) return "";
                string where = string.IsNullOrEmpty(filterText) ? "" : " WHERE " + filterText;
                // The field's position in the design lists, which also indexes _fldTypes; -1 for a
                // field outside the design, which then goes straight to the SQL aggregate below.
                int i = Array.IndexOf(_fldNames.Split('|'), fieldName);
                // In SQL a text MAX or MIN compares strings, so "42" sorts above "100000"; for a
                // VARCHAR field the values are therefore read here and compared as numbers when
                // every one of them parses.
                if ((agg == "MAX" || agg == "MIN") && i >= 0 && _fldTypes.Split('|')[i] == mData.FLDTYPE_VARCHAR)
                {
                    List<decimal> nums = new List<decimal>();
                    bool allNumbers = true;
                    foreach (DataRow r in gData.QueryTable(_connString, "SELECT [" + fieldName + "] FROM [" + _tableName + "]" + where, _tableName).Rows)
                    {
                        string v = r[0].ToString().Trim();
                        decimal d;
                        // Blank values are skipped and do not count against allNumbers.
                        if (v.Length == 0) continue;
                        // The invariant culture reads "." as the decimal point and allows a sign
                        // and "," group separators. The first value that fails stops the scan, and
                        // the SQL text MAX or MIN below is used instead.
                        if (!decimal.TryParse(v, NumberStyles.Number, CultureInfo.InvariantCulture, out d)) { allNumbers = false; break; }
                        nums.Add(d);
                    }
                    // Values "42", "100000" and "7" give MAX "100000" and MIN "7"; when every
                    // value is blank the result is "". The invariant ToString writes no group
                    // separators.
                    if (allNumbers) return nums.Count == 0 ? "" : (agg == "MAX" ? nums.Max() : nums.Min()).ToString(CultureInfo.InvariantCulture);
                }
                // Other aggregates, and MAX or MIN of a non-text field or of mixed text, are left
                // to SQL. Convert.ToString turns DBNull (SUM over no rows) into "", and with the
                // invariant culture an AVG of 2.5 reads "2.5" in any user culture.
                DataTable dt = gData.QueryTable(_connString, "SELECT " + agg + "([" + fieldName + "]) FROM [" + _tableName + "]" + where, _tableName);
                return dt.Rows.Count > 0 ? Convert.ToString(dt.Rows[0][0], CultureInfo.InvariantCulture) : "";
            }
            catch (Exception ex)
            {
                LogError(ex, false);
                return "";
            }
        }
        #endregion

        #region "Values"
        /// <summary>
        /// Null, DBNull and text that is empty after trimming are blank, so "  " is blank while 0
        /// is not.
        /// </summary>
        private static bool IsBlank(object value)
        {
            return value == null || value is DBNull || Convert.ToString(value).Trim().Length == 0;
        }

        /// <summary>
        /// Text to a value of the design type; empty numbers and dates become DBNull. False when
        /// the text does not fit the type.
        /// </summary>
        private static bool TryConvertValue(string text, string fldType, IFormatProvider culture, out object value)
        {
            // value starts as the untrimmed text, so a text field keeps its spaces; only image,
            // number and date types use the trimmed copy.
            value = text ?? "";
            text = (text ?? "").Trim();
            string t = (fldType ?? "").ToUpper();
            // An image travels as base64 text: empty text gives DBNull, and text that is not
            // base64 returns false with the value left as DBNull.
            if (t == mData.FLDTYPE_IMAGE)
            {
                value = DBNull.Value;
                if (text.Length == 0) return true;
                try { value = Convert.FromBase64String(text); return true; }
                catch (FormatException) { return false; }
            }
            // NumberStyles.Any with the given culture allows signs, group separators, currency
            // symbols and exponents, so in an English culture "1,200.50" becomes 1200.50 as a
            // decimal. Empty text is DBNull and succeeds.
            if (Array.IndexOf(NumericTypes, t) >= 0)
            {
                decimal d;
                value = DBNull.Value;
                if (text.Length == 0) return true;
                if (!decimal.TryParse(text, NumberStyles.Any, culture, out d)) return false;
                value = d;
                return true;
            }
            // Any type whose name contains DATE is parsed as a date in the given culture; empty
            // text is DBNull, and the date case falls through to the return below.
            if (t.Contains("DATE"))
            {
                DateTime dt;
                value = DBNull.Value;
                if (text.Length == 0) return true;
                if (!DateTime.TryParse(text, culture, DateTimeStyles.None, out dt)) return false;
                value = dt;
            }
            // Text types and any type not matched above always succeed with the original text.
            return true;
        }

        /// <summary>
        /// Columns missing from the row are ignored. Null, or an empty string meant for a
        /// non-string column, is stored as DBNull, because an empty string cannot be converted to a
        /// typed column's value.
        /// </summary>
        private static void SetRowValue(DataRow dRow, string fieldName, object value)
        {
            DataColumn col = dRow.Table.Columns[fieldName];
            if (col == null) return;
            if (value == null || (value is string && ((string)value).Length == 0 && col.DataType != typeof(string)))
                value = DBNull.Value;
            dRow[fieldName] = value;
        }

        // a value in a [Field] template: numbers without trailing zeros, dates short
        private static string FormatTemplateValue(object value)
        {
            // Empty values and image bytes give "", so an image field in a template leaves nothing
            // behind.
            if (value == null || value is DBNull || value is byte[]) return "";
            // Dates use the current culture's short date, without the time.
            if (value is DateTime) return ((DateTime)value).ToShortDateString();
            // Going through double drops trailing zeros: 12.50m becomes "12.5", written with the
            // current culture's decimal sign.
            if (value is decimal || value is double || value is float) return Conversions.ToDouble(value).ToString(CultureInfo.CurrentCulture);
            return value.ToString();
        }
        #endregion

        #region "Calculations"
        private static string CalcArgument(string calc)
        {
            int a = calc.IndexOf('('), b = calc.LastIndexOf(')');
            return a >= 0 && b > a ? calc.Substring(a + 1, b - a - 1).Trim() : "";
        }

        private static string FillTemplate(DataRow dRow, string template)
        {
            // Each [Name] naming a column of the row becomes that column's formatted value; any
            // other [Name] is left as it stands, brackets included. The result is trimmed, so
            // "[First] [Last]" with an empty First gives "Lee" rather than " Lee".
            return Regex.Replace(template, @"\[([^\[\]]+)\]", m => dRow.Table.Columns.Contains(m.Groups[1].Value) ? FormatTemplateValue(dRow[m.Groups[1].Value]) : m.Value).Trim();
        }

        /// <summary>
        /// A calculation query: each '[Field]' (or unquoted [Field] naming a field of the row)
        /// becomes a parameter holding the row's value. An empty result counts as 0.
        /// </summary>
        private static object RunCalcQuery(DataRow dRow, string sql, string connString)
        {
            // Parameters are collected in the order of replacement, so the n-th value added is the
            // one @pn refers to.
            List<object> values = new List<object>();
            // The quoted alternative is tried first at each position, so '[KeyID]' is replaced
            // together with its quotes. For "SELECT SUM(Amount) FROM [Items] WHERE [ParentKeyID] =
            // '[KeyID]'" on a row whose KeyID is "A1", '[KeyID]' becomes @p0 holding "A1", while
            // [Items] and [ParentKeyID] stay as they are when they are not columns of the row.
            string text = Regex.Replace(sql, @"'\[([^\[\]]+)\]'|\[([^\[\]]+)\]", m =>
            {
                bool quoted = m.Groups[1].Success;
                string fld = quoted ? m.Groups[1].Value : m.Groups[2].Value;
                // A bracketed name that is not a column of the row is taken as an SQL name and
                // left in the text.
                if (!dRow.Table.Columns.Contains(fld)) return m.Value;
                // A quoted field is passed as text (DBNull becomes ""); an unquoted one keeps the
                // column's own value and type.
                values.Add(quoted ? dRow[fld].ToString() : dRow[fld]);
                return "@p" + (values.Count - 1).ToString();
            });
            DataTable dt = gData.QueryTable(connString, text, "", values.ToArray());
            object result = dt.Rows.Count > 0 ? dt.Rows[0][0] : null;
            // No row, a null or a DBNull result gives the integer 0, so a SUM over no children
            // stores 0 rather than an empty value; this method never returns null.
            return result == null || result is DBNull ? 0 : result;
        }

        /// <summary>
        /// The photo's date taken for the image in imageField, or null when the column is missing,
        /// holds no bytes, or gives no readable date. The bytes are written to a temporary file
        /// because gImages.PhotoDateTaken reads from a path, and the file is deleted in finally
        /// even when reading fails. A null result leaves the calculated field unchanged.
        /// </summary>
        private static object PhotoDateTime(DataRow dRow, string imageField)
        {
            if (!dRow.Table.Columns.Contains(imageField)) return null;
            byte[] img = dRow[imageField] as byte[];
            if (img == null || img.Length == 0) return null;
            string tmp = Path.GetTempFileName();
            try
            {
                File.WriteAllBytes(tmp, img);
                string taken = gImages.PhotoDateTaken(tmp);
                return taken.Length > 0 && Information.IsDate(taken) ? (object)Conversions.ToDate(taken) : null;
            }
            finally { File.Delete(tmp); }
        }

        /// <summary>
        /// Applies a design's calculations (_fldCalcs) to a row: @DEFAULT(x) fills an empty value,
        /// @EDITOR the user, @EDITDATENUM now as a UTC OLE date number, @PHOTODATETIME(field) an
        /// empty date from the photo's EXIF date, @TEXT(...) and [Field] templates their text, and
        /// a SELECT its single value (for a parent, sums over its children by '[KeyID]').
        /// </summary>
        internal static void ApplyFieldCalculations(ref DataRow dRow, string fldNames, string fldCalcs, string connString = "")
        {
            if (dRow == null) return;
            // Without a connection string the calculations use mData.CurrentConnectionString.
            if (string.IsNullOrEmpty(connString)) connString = mData.CurrentConnectionString;
            string[] names = fldNames.Split('|');
            string[] calcs = fldCalcs.Split('|');
            // Names and calculations are paired by position; entries beyond the shorter list are
            // ignored.
            int last = Math.Min(names.GetUpperBound(0), calcs.GetUpperBound(0));
            for (int i = 0; i <= last; i++)
            {
                string calc = calcs[i].Trim();
                string fld = names[i];
                // Fields with no calculation, or not present in this row, are skipped.
                if (calc.Length == 0 || !dRow.Table.Columns.Contains(fld)) continue;
                // Each field has its own try, so one failing calculation is logged and the rest
                // still run. They run in design order and write into the row as they go, so a
                // template naming a field calculated later in the list sees that field's old
                // value.
                try
                {
                    // The upper-case copy is used only to recognise the keyword; arguments are
                    // taken from calc itself, so their case is kept.
                    string upper = calc.ToUpper();
                    object value = null;
                    // The keywords are tested in order. @DEFAULT and @PHOTODATETIME write only
                    // into a blank field. @EDITDATENUM stores an OLE Automation date (days as a
                    // double, the fraction being the time of day). A SELECT is recognised only
                    // with a following space. The last case treats any text containing '[' and not
                    // starting with '@' as a template, so "[First] [Last]" works without @TEXT.
                    // Text matching none of these yields null and changes nothing.
                    if (upper.StartsWith("@DEFAULT(")) { if (IsBlank(dRow[fld])) value = CalcArgument(calc); }
                    else if (upper == "@EDITOR") value = gBase.UserName();
                    else if (upper == "@EDITDATENUM") value = DateTime.Now.ToUniversalTime().ToOADate();
                    else if (upper.StartsWith("@PHOTODATETIME(")) { if (IsBlank(dRow[fld])) value = PhotoDateTime(dRow, CalcArgument(calc)); }
                    else if (upper.StartsWith("@TEXT(")) value = FillTemplate(dRow, CalcArgument(calc));
                    else if (upper.StartsWith("SELECT ")) value = RunCalcQuery(dRow, calc, connString);
                    else if (!calc.StartsWith("@") && calc.Contains("[")) value = FillTemplate(dRow, calc);
                    // Null means no change. RunCalcQuery never returns null, so a SELECT
                    // calculation always writes its field.
                    if (value != null) SetRowValue(dRow, fld, value);
                }
                catch (Exception ex)
                {
                    // Logged without a message, so a batch of rows is not interrupted by dialogs.
                    LogError(ex, false);
                }
            }
        }

        /// <summary>
        /// Recalculates the record of recordKeyID (else the one on the field form, else the last
        /// one), shows its calculated values on the field form when the form holds it (the form's
        /// other, maybe unsaved, values are left alone) and with saveRecord saves it.
        /// </summary>
        internal bool RecalculateRecord(bool saveRecord, string recordKeyID = "")
        {
            try
            {
                // The key comes from the argument, else from the key field on the field form, else
                // from _lastRecordKey; with none the method returns false.
                string key = recordKeyID ?? "";
                if (key.Length == 0 && _cFlds != null) key = _cFlds.GetFieldValue(_keyFld);
                if (key.Length == 0) key = _lastRecordKey;
                if (key.Length == 0) return false;
                // The row is read again from the database, not from the form, so values typed but
                // not saved on the form take no part in the calculation.
                DataRow row = ReadDataRow(key, "", "", false);
                if (row == null) return false;
                ApplyFieldCalculations(ref row, _fldNames, _fldCalcs, _connString);
                if (saveRecord)
                {
                    // The navigator is told about the saved row only while the page is open and
                    // has a navigator.
                    if (!SaveDataRowNoChecks(ref row, false)) return false;
                    if (_frmIsOpen && _cNav != null) _cNav.UpdateNavigatorWithChange(ref row, false, false);
                }
                // The form is updated only when it shows this record, by a case-insensitive key
                // comparison. Only calculated, non-image fields are copied back, so the form's
                // other values stay as typed.
                if (_cFlds != null && string.Compare(_cFlds.GetFieldValue(_keyFld), key, true) == 0)
                {
                    string[] names = _fldNames.Split('|'), calcs = _fldCalcs.Split('|'), types = _fldTypes.Split('|');
                    for (int i = 0; i < names.Length && i < calcs.Length; i++)
                    {
                        if (calcs[i].Length > 0 && types[i] != mData.FLDTYPE_IMAGE && row.Table.Columns.Contains(names[i]))
                            _cFlds.SetFieldValue(row[names[i]], names[i], "");
                    }
                }
                // True once the calculation ran, and when asked, once the save succeeded.
                return true;
            }
            catch (Exception ex)
            {
                LogError(ex);
                return false;
            }
        }

        /// <summary>
        /// Recalculates and saves every row of filterText (deleted rows too with includeDeleted).
        /// Returns the number saved.
        /// </summary>
        internal int ResaveTable(string filterText, bool promptUser, bool includeDeleted, string sortText)
        {
            int saved = 0, failed = 0;
            List<string> parents = new List<string>();
            try
            {
                // Deleted rows are left out by joining "delete field = 'No'" unless includeDeleted
                // is set.
                string filter = includeDeleted ? filterText : AndFilter(filterText, "[" + _deleteFld + "] = 'No'");
                // The user filter is not applied, while ReadTableData still joins the security
                // filter; promptUser decides whether a read error is shown.
                DataTable dt = ReadTableData(false, 0, filter, sortText, false, promptUser, false);
                // A read error (null) or no rows returns 0 without asking the user.
                if (dt == null || dt.Rows.Count == 0) return 0;
                if (promptUser && MessageBox.Show("Recalculate and resave " + dt.Rows.Count.ToString() + " " + _formTitle + " record(s)?", "Resave Table?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                    return 0;
                // _isImporting stays true for the whole loop and is reset in finally, even when a
                // save throws.
                _isImporting = true;
                _origRow = null; // every row is saved, not only the ones that differ from the last viewed
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    gWait.ShowProgressBar("Resaving " + (i + 1).ToString() + " of " + dt.Rows.Count.ToString() + "...");
                    DataRow row = dt.Rows[i];
                    ApplyFieldCalculations(ref row, _fldNames, _fldCalcs, _connString);
                    // Every row is saved as an existing record (isNew false); a failure is counted
                    // and the loop goes on.
                    if (SaveBatchRow(ref row, false, parents)) saved++;
                    else failed++;
                }
            }
            catch (Exception ex)
            {
                LogError(ex);
            }
            finally
            {
                _isImporting = false;
                gWait.ShowProgressBar("");
            }
            // A return inside the try, for no rows or a declined prompt, runs finally but never
            // reaches this line; an exception does reach it, with the counts made so far.
            AfterBulkSave(parents, saved.ToString() + " " + _formTitle + " record(s) resaved", failed, "Resave Table", promptUser);
            return saved;
        }

        // saves one row of a batch (import, resave, worksheet edits), noting its parent for ParentsTotalsUpdate
        private bool SaveBatchRow(ref DataRow row, bool isNew, List<string> parents)
        {
            // SaveDataRow returns a positive number when the row was saved; anything else counts
            // as a failure and the parent is not noted.
            if (SaveDataRow(ref row, isNew, false, true) <= 0) return false;
            // Only child tables note a parent, and each parent key only once, so its totals are
            // recalculated once per batch rather than once per child row.
            string parentKeyID = _isChildTable ? row[_parentKeyFld].ToString() : "";
            if (parentKeyID.Length > 0 && !parents.Contains(parentKeyID)) parents.Add(parentKeyID);
            return true;
        }

        // the parents' totals follow the children saved in a batch
        private void ParentsTotalsUpdate(List<string> parentKeys)
        {
            // One gBase.ParentChildRecordSaved call per distinct parent collected by SaveBatchRow.
            foreach (string parentKeyID in parentKeys)
                gBase.ParentChildRecordSaved(_tableName, _parentTable, parentKeyID);
        }

        // after an import or resave: the parents' totals, the navigator, then the result
        private void AfterBulkSave(List<string> parentKeys, string msg, int failed, string title, bool promptUser)
        {
            ParentsTotalsUpdate(parentKeys);
            // The navigator is reloaded only while the page is open.
            if (_frmIsOpen) LoadNavigator(true, true, 0, "", _defSort, true, false);
            // Builds for example "12 Orders record(s) resaved; 2 not saved (see the log)." or,
            // with no failures, the same text ending in a full stop.
            msg += failed > 0 ? "; " + failed.ToString() + " not saved (see the log)." : ".";
            // Shown to the user when promptUser, otherwise only written to the log.
            if (promptUser) MessageBox.Show(msg, title, MessageBoxButtons.OK, MessageBoxIcon.Information);
            else gLogs.WriteErrorLog(msg, "", false);
        }
        #endregion

        #region "Field form"
        /// <summary>
        /// Shows a row on a field form (a null row clears it); the form formats the values by the
        /// design's formats.
        /// </summary>
        internal void ShowRowOnForm(ref ctrlFlds cFlds, ref DataRow dRow)
        {
            try
            {
                if (cFlds == null) return;
                // Fields are shown in design order; _fldTypes is indexed by the same position.
                string[] names = _fldNames.Split('|'), types = _fldTypes.Split('|');
                for (int i = 0; i < names.Length; i++)
                {
                    string fld = names[i];
                    if (fld.Length == 0) continue;
                    // A null row or a field missing from the row gives null, which clears the
                    // control: "" for values, null for images.
                    object value = dRow != null && dRow.Table.Columns.Contains(fld) ? dRow[fld] : null;
                    if (i < types.Length && types[i] == mData.FLDTYPE_IMAGE) cFlds.SetFieldImage(fld, value);
                    else cFlds.SetFieldValue(value ?? "", fld, "");
                }
                // FieldControlDataLoaded runs once, after every field has its value.
                FieldControlDataLoaded(ref cFlds);
            }
            catch (Exception ex)
            {
                LogError(ex);
            }
        }

        /// <summary>
        /// Reads a field form into dRow (a new record when null). A value that does not fit its
        /// field's type is refused with a message and returns false. Outside batch editing the
        /// design's calculations are applied.
        /// </summary>
        internal bool ReadRowFromForm(ref ctrlFlds cFlds, ref DataRow dRow)
        {
            try
            {
                if (cFlds == null) return false;
                // A null row gets a new record from CreateNewRecord; when even that fails the
                // method returns false.
                if (dRow == null) dRow = CreateNewRecord(false, _isBatchEditing);
                if (dRow == null) return false;
                string[] names = _fldNames.Split('|'), types = _fldTypes.Split('|'), labels = _fldLabels.Split('|');
                for (int i = 0; i < names.Length; i++)
                {
                    string fld = names[i];
                    // Fields with no control on this form are skipped, so the row keeps its own
                    // value for them.
                    if (fld.Length == 0 || !dRow.Table.Columns.Contains(fld) || cFlds.FindMyControl(fld) == null) continue;
                    if (types[i] == mData.FLDTYPE_IMAGE)
                    {
                        byte[] img = cFlds.GetFieldImage(fld);
                        // An empty image is stored as DBNull rather than as a zero-length array.
                        dRow[fld] = img == null || img.Length == 0 ? (object)DBNull.Value : img;
                        continue;
                    }
                    string text = cFlds.GetFieldValue(fld);
                    object value;
                    // Form text is parsed in the user's culture, which is how it was shown and
                    // typed.
                    if (!TryConvertValue(text, types[i], CultureInfo.CurrentCulture, out value))
                    {
                        // Without a label the field name is used with underscores turned into
                        // spaces: "Order_Date" reads "Order Date".
                        string label = i < labels.Length && labels[i].Length > 0 ? labels[i] : fld.Replace("_", " ");
                        // Images are handled above and text always converts, so only numbers and
                        // dates can fail here. The first bad field stops the read, and fields read
                        // before it are already written into dRow.
                        MessageBox.Show("The value '" + text + "' of " + label + " must be a " + (types[i].ToUpper().Contains("DATE") ? "date." : "number."), "Check Entry", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return false;
                    }
                    SetRowValue(dRow, fld, value);
                }
                // A key is created only outside batch editing and only when the row has none.
                if (dRow.Table.Columns.Contains(_keyFld) && dRow[_keyFld].ToString().Length == 0 && !_isBatchEditing)
                    dRow[_keyFld] = mData.CreateUniqueID();
                // The calculations run after the key is set, so a template that names the key
                // field sees the new key.
                if (!_isBatchEditing) ApplyFieldCalculations(ref dRow, _fldNames, _fldCalcs, _connString);
                return true;
            }
            catch (Exception ex)
            {
                LogError(ex);
                return false;
            }
        }

        /// <summary>
        /// Shows fldsToShow (a '|' list) on the next form built; hideOtherFields hides the rest.
        /// Callers restore _fldVisible afterwards.
        /// </summary>
        internal void UpdateVisibleFields(string fldsToShow, bool hideOtherFields)
        {
            string[] names = _fldNames.Split('|');
            string[] vis = _fldVisible.Split('|');
            // Wrapping the list in pipes makes the test match whole names only, so "Name" does not
            // match "FullName".
            string show = "|" + fldsToShow + "|";
            for (int i = 0; i < names.Length && i < vis.Length; i++)
            {
                // "x" makes a field visible and "" hides it; without hideOtherFields the other
                // fields keep their setting.
                if (show.Contains("|" + names[i] + "|")) vis[i] = "x";
                else if (hideOtherFields) vis[i] = "";
            }
            _fldVisible = string.Join("|", vis);
        }

        /// <summary>
        /// Builds a field form on an editor form's panel (for sub-forms).
        /// </summary>
        internal bool BuildFormTemp(ref fEdit frm, ref ctrlFlds cFlds)
        {
            if (frm == null) return false;
            // A property cannot be passed by reference, so the panel goes through a local and is
            // assigned back after BuildForm.
            Panel pnl = frm.pnlFlds;
            bool ok = BuildForm(ref pnl, ref cFlds, false);
            frm.pnlFlds = pnl;
            return ok;
        }

        /// <summary>
        /// Fills the combo lists (cbo, cbo-add, ...) with the values the table already holds;
        /// the fields in filledFields were filled from their own query and are skipped.
        /// </summary>
        internal void FillListBoxes(ref ctrlFlds cFlds, ref ArrayList filledFields)
        {
            try
            {
                if (cFlds == null) return;
                string[] names = _fldNames.Split('|'), ctrls = _fldControls.Split('|'), types = _fldTypes.Split('|');
                for (int i = 0; i < names.Length && i < ctrls.Length; i++)
                {
                    string c = ctrls[i];
                    // Only combo controls are filled; "cbo-refresh" and "cbo-yn" controls and
                    // image fields are skipped.
                    if (!c.StartsWith("cbo") || c.StartsWith("cbo-refresh") || c.StartsWith("cbo-yn") || types[i] == mData.FLDTYPE_IMAGE) continue;
                    // Fields already filled from their own query are left as they are.
                    if (filledFields != null && filledFields.Contains(names[i])) continue;
                    // SQL returns the distinct non-null values already sorted.
                    DataTable dt = gData.QueryTable(_connString, "SELECT DISTINCT [" + names[i] + "] FROM [" + _tableName + "] WHERE [" + names[i] + "] IS NOT NULL ORDER BY [" + names[i] + "]", _tableName);
                    ArrayList list = new ArrayList();
                    foreach (DataRow r in dt.Rows)
                    {
                        string v = r[0].ToString().Trim();
                        // Values are trimmed before the duplicate check, so "A" and "A " become
                        // one entry, and blank values are left out.
                        if (v.Length > 0 && !list.Contains(v)) list.Add(v);
                    }
                    cFlds.FillComboListBox(list, names[i], false, false);
                }
            }
            catch (Exception ex)
            {
                LogError(ex, false);
            }
        }
        #endregion

        #region "Add, edit, close"
        /// <summary>
        /// Adds (isNewRecord), copies or edits a record: on the page's field form when the page is
        /// open (saved later by the page's Save), else in the editor form fEdit, saved when it
        /// closes with Save. A child record needs its parent unless the design allows otherwise.
        /// Returns the navigator value of the record (of the copy; "" for an unsaved new one).
        /// </summary>
        internal string AddEditRecord(ref string recordKeyID, bool isNewRecord, bool isCopyRecord, bool isDeletedRecord, string parentKeyID, string parentName, bool useEditDialog, bool promptUser)
        {
            try
            {
                parentKeyID = parentKeyID ?? "";
                if (isCopyRecord)
                {
                    // A copy is handled by CopyRecord, and the method returns _lastRecordID as
                    // CopyRecord leaves it.
                    CopyRecord(recordKeyID, promptUser);
                    return _lastRecordID;
                }
                if (_isChildTable)
                {
                    // A given parent key is remembered in _parentRecordKeyID; without one the last
                    // remembered key is used.
                    if (!string.IsNullOrEmpty(parentKeyID)) _parentRecordKeyID = parentKeyID;
                    else parentKeyID = _parentRecordKeyID;
                    // With no parent key, a child table that does not allow editing without one
                    // returns "" and, when promptUser, tells the user to choose a parent record.
                    if (parentKeyID.Length == 0 && !_allowEditWithoutParentKey)
                    {
                        if (promptUser) MessageBox.Show("Please choose a " + _parentTable.Replace("_", " ") + " record first.", "No " + _parentTable.Replace("_", " ") + " Record", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return "";
                    }
                }
                DataRow row;
                if (isNewRecord)
                {
                    row = CreateNewRecord(true, false);
                    if (row == null) return "";
                    // A key is created only when CreateNewRecord left the key field empty.
                    if (row[_keyFld].ToString().Length == 0) row[_keyFld] = mData.CreateUniqueID();
                    if (_isChildTable)
                    {
                        // When no parent name is given it is read from the parent table by the
                        // parent's KeyID; no match leaves it "".
                        if (string.IsNullOrEmpty(parentName) && parentKeyID.Length > 0)
                        {
                            DataTable dt = gData.QueryTable(_connString, "SELECT [" + _parentNavFld + "] FROM [" + _parentTable + "] WHERE [" + mData.FLD_KEYID + "] = @p0", _parentTable, parentKeyID);
                            parentName = dt.Rows.Count > 0 ? dt.Rows[0][0].ToString() : "";
                        }
                        row[_parentKeyFld] = parentKeyID;
                        row[_parentNavFld] = parentName;
                    }
                    // UpdateNewDataRow runs after the key and parent fields are set, so it sees
                    // them.
                    UpdateNewDataRow(ref row);
                }
                else
                {
                    // An existing record is read again from the database, so edits start from its
                    // stored values.
                    row = ReadDataRow(recordKeyID, "", "", false);
                    if (row == null)
                    {
                        if (promptUser) MessageBox.Show("Unable to find this record in the database; has another user made changes to this record or removed it?.", "Record Not Found", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return "";
                    }
                }
                // DataRowIsBeingEdited and then ChangeUIFormat prepare the row before it is shown;
                // both take it by reference and may replace it.
                DataRowIsBeingEdited(ref row, isNewRecord, isDeletedRecord, parentKeyID, parentName);
                ChangeUIFormat(ref row, isNewRecord);
                // The caller's recordKeyID is set to the row's key, which for a new record is the
                // key just created.
                recordKeyID = row[_keyFld].ToString();
                // The page's own field form is used only while the page is open, has a field form
                // and no dialog was asked for; otherwise an fEdit dialog is used.
                if (_frmIsOpen && _cFlds != null && !useEditDialog)
                    return EditOnPage(ref row, isNewRecord);
                return EditInDialog(ref row, isNewRecord, promptUser);
            }
            catch (Exception ex)
            {
                LogError(ex);
                return "";
            }
        }

        private string EditOnPage(ref DataRow row, bool isNewRecord)
        {
            // A local copy is passed by reference because BeforeFormShow may replace it; the
            // result is stored back in _cFlds.
            ctrlFlds cFlds = _cFlds;
            ShowRowOnForm(ref cFlds, ref row);
            BeforeFormShow(ref cFlds);
            _cFlds = cFlds;
            _origRow = null;
            // An existing record keeps a copy of its values as read in _origRow; a new one leaves
            // it null.
            if (!isNewRecord)
            {
                _origRow = row.Table.NewRow();
                _origRow.ItemArray = row.ItemArray;
            }
            // A new record has no key on the page until it is saved.
            _fPage.CurrentRecordKey = isNewRecord ? "" : row[_keyFld].ToString();
            _fPage.ShowEditInfo(FormatEditorInfo(ref row, isNewRecord ? "new" : "edit"));
            SetPageMode(isNewRecord, !isNewRecord);
            return row[_navigatorFld].ToString();
        }

        // the editor form: its own field form while the page shows _cFlds, else _cFlds
        private string EditInDialog(ref DataRow row, bool isNewRecord, bool promptUser)
        {
            // While the page shows its own field form, the dialog and its form go into _nEdit and
            // _nFlds so that _cFlds is left alone; otherwise _fEdit and _cFlds are used.
            bool onPage = _frmIsOpen && _cFlds != null;
            fEdit dlg = new fEdit();
            ctrlFlds cFlds = null;
            string ret = "";
            if (onPage) _nEdit = dlg; else _fEdit = dlg;
            try
            {
                Panel pnl = dlg.pnlFlds;
                // When BuildForm fails the method returns ""; the finally block below still closes
                // the dialog and clears its references.
                if (!BuildForm(ref pnl, ref cFlds, false)) return "";
                dlg.pnlFlds = pnl;
                if (onPage) _nFlds = cFlds; else _cFlds = cFlds;
                ShowRowOnForm(ref cFlds, ref row);
                FillLists(ref cFlds);
                // Checked-list controls are filled by gBase.ShowDataRowOnFldCtrl in addition to
                // ShowRowOnForm.
                if (_fldControls.Contains("|chklst"))
                    gBase.ShowDataRowOnFldCtrl(ref cFlds, ref row, _fldNames, _fldTypes, _fldFormats, _fldControls, _tableName, _connString, "");
                _origRow = null;
                if (!isNewRecord)
                {
                    _origRow = row.Table.NewRow();
                    _origRow.ItemArray = row.ItemArray;
                }
                // The editor info shows "new" or "edit", and the page mode is set to "add" or
                // "edit" to match.
                ShowEditorInfo(ref dlg, ref row, isNewRecord ? "new" : "edit");
                gBase.SetPageMode(ref cFlds, isNewRecord ? "add" : "edit", _isEditor, _fldNames, _fldTypes, _fldFormats, _fldControls, _fldVisible, _fldRequired, _fldButtons, _tableName, _connString);
                BeforeFormShow(ref cFlds);
                // Stored again because BeforeFormShow takes the form by reference and may replace
                // it.
                if (onPage) _nFlds = cFlds; else _cFlds = cFlds;
                if (dlg.AddEditRecord(row[_keyFld].ToString(), _formTitle, _tableName, isNewRecord, false, "Edit-" + _tableName, _isEditor, true))
                {
                    // after Save & New the form holds another, new record
                    bool saveAsNew = dlg.IsNewRecord;
                    // When Save & New was used on an existing record, a fresh new row takes the
                    // form's values, so the record that was opened is not overwritten.
                    if (saveAsNew && !isNewRecord) row = CreateNewRecord(false, false);
                    // The form is read from the field that holds it, in case it was replaced while
                    // the dialog was shown.
                    cFlds = onPage ? _nFlds : _cFlds;
                    // The form is read into the row and saved as new when the dialog says so; a
                    // conversion failure or a failed save leaves the result "".
                    if (ReadRowFromForm(ref cFlds, ref row) && SaveDataRow(ref row, saveAsNew, promptUser, true) > 0)
                    {
                        // The last key and navigator value change only after a successful save.
                        _lastRecordKey = row[_keyFld].ToString();
                        _lastRecordID = row[_navigatorFld].ToString();
                        ret = _lastRecordID;
                    }
                }
            }
            finally
            {
                // Runs on every exit, including a failed BuildForm or an exception: the form's
                // control is closed and removed from the panel, the references are cleared and the
                // dialog is closed unless already disposed.
                cFlds = onPage ? _nFlds : _cFlds;
                if (cFlds != null)
                {
                    cFlds.CloseControl();
                    dlg.pnlFlds.Controls.Remove(cFlds);
                }
                if (onPage) { _nFlds = null; _nEdit = null; } else { _cFlds = null; _fEdit = null; }
                if (!dlg.IsDisposed) dlg.Close();
            }
            return ret;
        }

        /// <summary>
        /// Closes the table's page: child worksheets on it are let go, the navigator and field
        /// form are dropped so that the next OpenFormPage builds them again.
        /// </summary>
        internal void CloseFormPage()
        {
            try
            {
                if (_fPage == null) return;
                // FormIsClosing runs only while the page is marked open; the flag is cleared right
                // after.
                if (_frmIsOpen) FormIsClosing();
                _frmIsOpen = false;
                // A parent table lets go of each child's worksheet shown on this page.
                if (_isParentTable && _childTbls != null)
                {
                    foreach (string child in _childTbls)
                    {
                        if (child.Length == 0) continue;
                        bool wasOpen = false;
                        // wasOpen tells whether the child object existed before this call; only a
                        // child object opened here is closed again.
                        objTbl childObj = gBase.ReferenceToTableObject(ref wasOpen, child);
                        if (childObj != null && childObj._sheet != null)
                        {
                            childObj._sheet.CloseControl();
                            childObj._sheet = null;
                        }
                        if (!wasOpen) gBase.CloseAppObject(child);
                    }
                }
                // _fPage is cleared before the page is closed, and the field form and navigator
                // are dropped, so the next OpenFormPage builds them again.
                fPage page = _fPage;
                _fPage = null;
                if (_cFlds != null) _cFlds.CloseControl();
                _cFlds = null;
                _cNav = null;
                if (!page.IsDisposed) page.Close();
            }
            catch (Exception ex)
            {
                LogError(ex, false);
            }
        }

        /// <summary>
        /// Puts a worksheet of each child table of the design on the page, below the field form,
        /// showing the children of the current record.
        /// </summary>
        internal bool InitChildSheets(string parentFilter)
        {
            bool ok = true;
            try
            {
                if (!_isParentTable || _childTbls == null || _fPage == null) return false;
                // Without a filter, the children of the last record are shown, its key quoted with
                // single quotes doubled: O'Neil becomes 'O''Neil'.
                string filter = (parentFilter ?? "").Length > 0 ? parentFilter : _parentKeyFld + " = '" + (_lastRecordKey ?? "").Replace("'", "''") + "'";
                // The sheets are placed 4 pixels below the field form at its left edge, or at 0, 0
                // when there is no field form.
                int top = _cFlds != null ? _cFlds.Top + _cFlds.Height + 4 : 0;
                int left = _cFlds != null ? _cFlds.Left : 0;
                foreach (string child in _childTbls)
                {
                    // A child that AddChildTableOnTab does not add is skipped without counting as
                    // a failure.
                    if (child.Length == 0 || !AddChildTableOnTab(child)) continue;
                    bool wasOpen = false;
                    objTbl childObj = gBase.ReferenceToTableObject(ref wasOpen, child);
                    // A child whose object cannot be found makes the result false, but the other
                    // children are still set up.
                    if (childObj == null) { ok = false; continue; }
                    fPage page = _fPage;
                    // Every child sheet gets the same filter and position.
                    if (!childObj.InitializeChildSheet(ref page, filter, _lastRecordID, _lastRecordKey, "", top, left)) ok = false;
                }
            }
            catch (Exception ex)
            {
                LogError(ex);
                ok = false;
            }
            return ok;
        }

        /// <summary>
        /// Writes each parent's navigator value into its children's parent name field, for every
        /// child table of the design. Returns the child rows updated.
        /// </summary>
        internal int ChildTablesUpdateParentID(bool promptUser)
        {
            int count = 0;
            try
            {
                if (!_isParentTable || _childTbls == null) return 0;
                if (promptUser && MessageBox.Show("Update the " + _parentNavFld.Replace("_", " ") + " of every child record from its " + _formTitle + " record?", "Update Names?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                    return 0;
                foreach (string child in _childTbls)
                {
                    if (child.Length == 0) continue;
                    // A correlated subquery copies each parent's navigator value into its
                    // children's parent name field, only for child rows whose parent key exists in
                    // this table. A child with parent key "A1" whose parent's navigator value is
                    // "Smith" gets "Smith".
                    string sql = "UPDATE [" + child + "] SET [" + _parentNavFld + "] = (SELECT p.[" + _navigatorFld + "] FROM [" + _tableName + "] p WHERE p.[" + _keyFld + "] = [" + child + "].[" + _parentKeyFld + "]) " +
                                 "WHERE [" + _parentKeyFld + "] IN (SELECT [" + _keyFld + "] FROM [" + _tableName + "])";
                    // The return value is added to the count only when positive.
                    int n = gData.ExecuteUpdateQuery(_connString, sql, promptUser, false);
                    if (n > 0) count += n;
                    bool wasOpen = false;
                    objTbl childObj = gBase.ReferenceToTableObject(ref wasOpen, child);
                    // An open worksheet of the child is reloaded with its own remembered parent
                    // key, so it shows the new names.
                    if (childObj != null && childObj._sheet != null && !childObj._sheet.IsDisposed)
                        childObj.ReloadWorksheetByFilter(_parentKeyFld + " = '" + (childObj._parentRecordKeyID ?? "").Replace("'", "''") + "'", childObj._parentRecordKeyID, false);
                    // Child objects opened by this call are closed again.
                    if (!wasOpen) gBase.CloseAppObject(child);
                }
                string msg = count.ToString() + " child record(s) updated.";
                if (promptUser) MessageBox.Show(msg, "Update Names", MessageBoxButtons.OK, MessageBoxIcon.Information);
                else gLogs.WriteErrorLog(msg, "", false);
            }
            catch (Exception ex)
            {
                LogError(ex);
            }
            return count;
        }

        /// <summary>
        /// The folder where the storage field's files are kept (the table's setting named by
        /// _storageFolderSetting, else "StorageFolder"), asked for when promptUser and it is not
        /// set or missing. True when it exists.
        /// </summary>
        internal bool StorageFolderVerify(bool promptUser)
        {
            try
            {
                // Without a storage field the method returns false without asking.
                if (_storageField.Length == 0) return false;
                string key = _storageFolderSetting.Length > 0 ? _storageFolderSetting : "StorageFolder";
                // The setting is read only while the folder is not yet known.
                if (_storageFolder.Length == 0) _storageFolder = gPrefs.ReadSetting(_tableName, key);
                // The user is asked only when promptUser is set and the folder is empty or does
                // not exist; a cancelled choice leaves it unchanged.
                if ((_storageFolder.Length == 0 || !Directory.Exists(_storageFolder)) && promptUser)
                {
                    string folder = gDialogs.ShowOpenFolder("Choose the data folder for " + _storageLabel, _storageFolder);
                    if (folder.Length > 0)
                    {
                        _storageFolder = mData.CheckSeparator(folder);
                        gPrefs.SaveSetting(_tableName, key, _storageFolder);
                    }
                }
                // A folder read from the settings is passed through mData.CheckSeparator like a
                // chosen one.
                if (_storageFolder.Length > 0) _storageFolder = mData.CheckSeparator(_storageFolder);
                // True only when a folder is set and exists on disk.
                return _storageFolder.Length > 0 && Directory.Exists(_storageFolder);
            }
            catch (Exception ex)
            {
                LogError(ex, promptUser);
                return false;
            }
        }

        /// <summary>
        /// Empty here; a class deriving from objTbl may override it to act on a changed, new or
        /// deleted image marker.
        /// </summary>
        internal virtual void ImageMarkerUpdated(ref string markerNumber, bool newMarker, bool markerDeleted, string fieldName)
        {
        }
        #endregion

        #region "Colours"
        /// <summary>
        /// The field form's custom-coloured fields and their colour (table preferences
        /// "CustomColoredFields" and "CustomFieldColor").
        /// </summary>
        internal void ReadFieldColors()
        {
            try
            {
                // The two preferences are stored as read, for the field form to use.
                _coloredFields = gPrefs.UserPrefRead(_tableName, "CustomColoredFields", false);
                _customFieldColor = gPrefs.UserPrefRead(_tableName, "CustomFieldColor", false);
            }
            catch (Exception ex)
            {
                LogError(ex, false);
            }
        }

        /// <summary>
        /// The navigator's row colours (table preferences): NavColorField, NavColorValues (the
        /// field values), NavColors (their colours, names or ARGB numbers) and NavColorsDisabled.
        /// A Yes/No colour field with none saved shows its "No" rows grey.
        /// </summary>
        internal void ReadNavListColors(ref string colorFld, ref string clrValues, ref string clrLabels, ref bool clrsDisabled)
        {
            try
            {
                string fld = gPrefs.UserPrefRead(_tableName, "NavColorField", false);
                // The caller's colour field is kept when no preference is saved.
                if (fld.Length > 0) colorFld = fld;
                clrValues = gPrefs.UserPrefRead(_tableName, "NavColorValues", false);
                clrLabels = gPrefs.UserPrefRead(_tableName, "NavColors", false);
                // Colours count as disabled only for the exact text "Yes".
                clrsDisabled = gPrefs.UserPrefRead(_tableName, "NavColorsDisabled", false) == "Yes";
                // A default applies only when no colour values are saved and a colour field is
                // known.
                if (clrValues.Length == 0 && colorFld.Length > 0)
                {
                    int i = Array.IndexOf(_fldNames.Split('|'), colorFld);
                    // When the colour field's control contains "chk", rows whose value is "No" are
                    // shown grey.
                    if (i >= 0 && _fldControls.Split('|')[i].Contains("chk"))
                    {
                        clrValues = "No";
                        clrLabels = ColorTranslator.ToHtml(Color.Gray);
                    }
                }
            }
            catch (Exception ex)
            {
                LogError(ex, false);
            }
        }

        /// <summary>
        /// Conditional formatting of the worksheet (table preferences CondFmt...): rows whose
        /// CondFmtValueField equals the i-th of CondFmtFieldValues show the CondFmtFieldNames
        /// fields in the i-th of CondFmtFieldColors, as background when CondFmtBackground = Yes.
        /// </summary>
        internal void ReadConditionalFormattingInfo()
        {
            try
            {
                // A value field already set is kept; the other settings are read every time.
                if (_condFmtValueField.Length == 0) _condFmtValueField = gPrefs.UserPrefRead(_tableName, "CondFmtValueField", false);
                _condFmtFieldNames = gPrefs.UserPrefRead(_tableName, "CondFmtFieldNames", false);
                _condFmtFieldValues = gPrefs.UserPrefRead(_tableName, "CondFmtFieldValues", false);
                _condFmtFieldColors = gPrefs.UserPrefRead(_tableName, "CondFmtFieldColors", false);
                _condFmtApplyColorsToBackground = gPrefs.UserPrefRead(_tableName, "CondFmtBackground", false) == "Yes";
                _condFmtLockFieldValues = gPrefs.UserPrefRead(_tableName, "CondFmtLock", false) == "Yes";
                // Formatting is on only when all four settings are non-empty.
                _condFormattingEnabled = _condFmtValueField.Length > 0 && _condFmtFieldNames.Length > 0 && _condFmtFieldValues.Length > 0 && _condFmtFieldColors.Length > 0;
                RefreshConditionalFormattingFields();
            }
            catch (Exception ex)
            {
                LogError(ex, false);
            }
        }

        internal void SetConditionalFormatting(ref ctrlSheet sheet)
        {
            if (sheet == null || !_condFormattingEnabled) return;
            foreach (Control c in sheet.Controls)
            {
                DataGridView grid = c as DataGridView;
                if (grid == null) continue;
                // Removing the handler before adding it keeps a single subscription when this is
                // called more than once; only grids placed directly on the sheet are handled.
                grid.CellFormatting -= CondFmtCellFormatting;
                grid.CellFormatting += CondFmtCellFormatting;
            }
        }

        private void CondFmtCellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            try
            {
                DataGridView grid = (DataGridView)sender;
                // Header cells (index -1) are skipped, as are grids without the value field's
                // column.
                if (e.RowIndex < 0 || e.ColumnIndex < 0 || !grid.Columns.Contains(_condFmtValueField)) return;
                // Only the columns named in CondFmtFieldNames are coloured, matched by whole name.
                if (!("|" + _condFmtFieldNames + "|").Contains("|" + grid.Columns[e.ColumnIndex].Name + "|")) return;
                // The row's value field as text; DBNull becomes "".
                string value = Convert.ToString(grid.Rows[e.RowIndex].Cells[_condFmtValueField].Value);
                // The value is matched exactly, case included, against the '|' list of values, and
                // its position picks the colour: with values "Open|Closed" and colours
                // "Red|Green", a "Closed" row is coloured Green.
                int i = Array.IndexOf(_condFmtFieldValues.Split('|'), value);
                string[] colors = _condFmtFieldColors.Split('|');
                // An unmatched value, or a value without a colour at its position, keeps the
                // default style.
                if (i < 0 || i >= colors.Length) return;
                // A numeric entry is read as an ARGB integer; anything else as an HTML colour name
                // or #RRGGBB.
                Color clr = Information.IsNumeric(colors[i]) ? Color.FromArgb(Conversions.ToInteger(colors[i])) : ColorTranslator.FromHtml(colors[i]);
                if (_condFmtApplyColorsToBackground) e.CellStyle.BackColor = clr;
                else e.CellStyle.ForeColor = clr;
            }
            catch (Exception ex)
            {
                LogError(ex, false);
            }
        }
        #endregion

        #region "Export and import"
        /// <summary>
        /// One CSV field: null and DBNull are empty, bytes are base64, dates are yyyy-MM-dd
        /// HH:mm:ss and everything else uses the invariant culture.
        /// </summary>
        private static string CsvField(object value)
        {
            string s;
            if (value == null || value is DBNull) s = "";
            else if (value is byte[]) s = Convert.ToBase64String((byte[])value);
            else if (value is DateTime) s = ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            else s = Convert.ToString(value, CultureInfo.InvariantCulture);
            // A field is quoted when it holds a comma, a quote or a line break, or has leading or
            // trailing white space that a reader could trim; inner quotes are doubled, so He said
            // "hi" becomes "He said ""hi""".
            if (s.IndexOfAny(new[] { ',', '"', '\r', '\n' }) >= 0 || s.Trim().Length != s.Length)
                s = "\"" + s.Replace("\"", "\"\"") + "\"";
            return s;
        }

        /// <summary>
        /// Splits CSV text into rows of fields with a small state machine: commas and line breaks
        /// end fields only outside quotes.
        /// </summary>
        private static List<List<string>> ParseCsv(string text)
        {
            List<List<string>> rows = new List<List<string>>();
            List<string> row = new List<string>();
            StringBuilder fld = new StringBuilder();
            bool inQuotes = false;
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                if (inQuotes)
                {
                    // Inside quotes a doubled quote is one literal quote; a single quote ends the
                    // quoted part.
                    if (c != '"') fld.Append(c);
                    else if (i + 1 < text.Length && text[i + 1] == '"') { fld.Append('"'); i++; }
                    else inQuotes = false;
                }
                else if (c == '"') inQuotes = true;
                else if (c == ',') { row.Add(fld.ToString()); fld.Clear(); }
                else if (c == '\r' || c == '\n')
                {
                    // CR LF counts as one line break.
                    if (c == '\r' && i + 1 < text.Length && text[i + 1] == '\n') i++;
                    row.Add(fld.ToString());
                    fld.Clear();
                    // An empty line (a single empty field) is not added.
                    if (row.Count > 1 || row[0].Length > 0) rows.Add(row);
                    row = new List<string>();
                }
                else fld.Append(c);
            }
            // The last row is added even without a closing line break; a trailing line break
            // leaves nothing over, so no empty row is added.
            if (fld.Length > 0 || row.Count > 0)
            {
                row.Add(fld.ToString());
                rows.Add(row);
            }
            return rows;
        }

        /// <summary>
        /// Writes the table's rows (the design's fields) to a CSV file the user picks.
        /// </summary>
        internal bool ExportData()
        {
            string path = gDialogs.ShowSaveDialog("Export " + _formTitle + " Data", "*.csv", "");
            if (string.IsNullOrEmpty(path)) return false;
            // ".csv" is added when the chosen name has no extension.
            if (Path.GetExtension(path).Length == 0) path += ".csv";
            int n = ExportDataToFile(path);
            // The count is logged only on success; -1 means an error already logged.
            if (n >= 0) gLogs.WriteErrorLog(n.ToString() + " " + _formTitle + " record(s) exported to " + path + ".", "", false);
            return n >= 0;
        }

        /// <summary>
        /// The CSV: a header of field names, then one line a row; images as base64, dates as
        /// yyyy-MM-dd HH:mm:ss, numbers invariant. Returns the rows written, -1 on an error.
        /// </summary>
        internal int ExportDataToFile(string path)
        {
            try
            {
                // Not a navigator list, so deleted rows are included; the security filter applies
                // but the user filter does not.
                DataTable dt = ReadTableData(false, 0, "", _defSort, false, true, false);
                if (dt == null) return -1;
                List<string> flds = new List<string>();
                // Columns follow the design order, and only design fields present in the table are
                // written.
                foreach (string f in _fldNames.Split('|'))
                {
                    if (f.Length > 0 && dt.Columns.Contains(f)) flds.Add(f);
                }
                // The file is overwritten and written as UTF-8 with a byte order mark.
                using (StreamWriter w = new StreamWriter(path, false, new UTF8Encoding(true)))
                {
                    // Header names go through CsvField too, and every line ends with CR LF.
                    w.Write(string.Join(",", flds.ConvertAll(CsvField)) + "\r\n");
                    foreach (DataRow r in dt.Rows)
                        w.Write(string.Join(",", flds.ConvertAll(f => CsvField(r[f]))) + "\r\n");
                }
                return dt.Rows.Count;
            }
            catch (Exception ex)
            {
                LogError(ex);
                return -1;
            }
        }

        /// <summary>
        /// Reads a CSV file the user picks (as ExportData writes it) into the table.
        /// </summary>
        internal bool ImportData(bool promptUser)
        {
            string path = gDialogs.ShowOpenDialog("Import " + _formTitle + " Data", "*.csv", "");
            // True only when at least one row was saved.
            if (string.IsNullOrEmpty(path) || !File.Exists(path)) return false;
            return ImportDataFromFile(path, promptUser) > 0;
        }

        /// <summary>
        /// Each CSV row updates the record of its KeyID, or is added as a new record when there is
        /// none (a row without KeyID gets a new one). Columns that are not fields of the design
        /// are ignored; values that do not fit their field are left out. Returns the rows saved.
        /// </summary>
        internal int ImportDataFromFile(string path, bool promptUser)
        {
            int added = 0, updated = 0, failed = 0;
            List<string> parents = new List<string>();
            try
            {
                List<List<string>> rows = ParseCsv(File.ReadAllText(path));
                // An empty file or a header alone returns 0 without asking the user.
                if (rows.Count < 2) return 0;
                List<string> header = rows[0];
                string[] names = _fldNames.Split('|'), types = _fldTypes.Split('|');
                // The key column is found by exact header name; without it every row is added as a
                // new record.
                int keyCol = header.IndexOf(_keyFld);
                if (promptUser && MessageBox.Show("Import " + (rows.Count - 1).ToString() + " record(s) into " + _formTitle + "?", "Import Data?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                    return 0;
                _isImporting = true;
                // With _origRow null, every row is saved, not only those that differ from the
                // record shown.
                _origRow = null; // the record shown on the page is saved too, even when unchanged
                for (int r = 1; r < rows.Count; r++)
                {
                    gWait.ShowProgressBar("Importing " + r.ToString() + " of " + (rows.Count - 1).ToString() + "...");
                    List<string> rec = rows[r];
                    // A row shorter than the key column's position has no key.
                    string key = keyCol >= 0 && keyCol < rec.Count ? rec[keyCol].Trim() : "";
                    // A key that matches no record makes a new record; when the key column is a
                    // design field, the new record then takes the key from the file.
                    DataRow row = key.Length > 0 ? ReadDataRow(key, "", "", false) : null;
                    bool isNew = row == null;
                    if (isNew) row = CreateNewRecord(true, true);
                    if (row == null) { failed++; continue; }
                    for (int c = 0; c < header.Count && c < rec.Count; c++)
                    {
                        // Header names are trimmed and matched exactly against the design's field
                        // names; other columns are skipped.
                        int i = Array.IndexOf(names, header[c].Trim());
                        object value;
                        if (i < 0 || !row.Table.Columns.Contains(names[i])) continue;
                        // A value is parsed first in the invariant culture, as ExportDataToFile
                        // writes it, then in the user's culture; when both fail the field keeps
                        // its current value.
                        if (TryConvertValue(rec[c], i < types.Length ? types[i] : "", CultureInfo.InvariantCulture, out value)
                            || TryConvertValue(rec[c], i < types.Length ? types[i] : "", CultureInfo.CurrentCulture, out value))
                            SetRowValue(row, names[i], value);
                    }
                    // A row still without a key gets a new one before it is saved.
                    if (row[_keyFld].ToString().Length == 0) row[_keyFld] = mData.CreateUniqueID();
                    // A failed save is counted and the import goes on with the next row.
                    if (!SaveBatchRow(ref row, isNew, parents)) failed++;
                    else if (isNew) added++;
                    else updated++;
                }
            }
            catch (Exception ex)
            {
                LogError(ex);
            }
            finally
            {
                _isImporting = false;
                gWait.ShowProgressBar("");
            }
            // Runs after an exception too, with the counts made so far, but not after an early
            // return.
            AfterBulkSave(parents, added.ToString() + " record(s) added and " + updated.ToString() + " updated in " + _formTitle, failed, "Import Data", promptUser);
            return added + updated;
        }
        #endregion
    }
}
