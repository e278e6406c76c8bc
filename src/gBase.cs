using System;
using System.Collections;
using System.Data;
using System.Data.SQLite;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace BaseCode6
{
    /// <summary>
    /// Application start, database opening, user security, system tables (security, links, FTP
    /// profiles) and the record helpers the table objects share.
    /// </summary>
    internal static class gBase
    {
        internal const string _tblSysSecurity = "Sys_Security";
        internal const string _tblSysLinks = "Sys_Links";
        internal const string _tblSysFTP = "Sys_FTP_Profiles";
        internal const string TABLES_SYSTEM = _tblSysSecurity + "|" + _tblSysLinks + "|" + _tblSysFTP;
        internal static string TABLES_QUICK_ATTACH = "Inventory|Inventory_Items";

        private const string SYS_NAMES = "KeyID|IsActive|IsDeleted|IsEdited|Editor|EditDate|";
        private const string SYS_TYPES = "VARCHAR|VARCHAR|VARCHAR|VARCHAR|VARCHAR|NUMERIC|";
        private const string SYS_LENGTHS = "50|4|4|4|50|0|";
        // one row per user and table (an empty or "*" table name covers every non-system table)
        private const string SEC_FIELDS = "User_Name|Display_Name|Is_Admin|Table_Name|Can_Read|Can_Write|Can_Delete";
        private const string LINK_FIELDS = "Parent_Table|Record1_KeyID|Record2_KeyID|Link_Category|File_Path|Link_Description|Comments";
        private const string FTP_FIELDS = "Profile_Name|FTP_Site|Login_Name|Login_Password|Profile_Description";
        private const string NOT_DELETED = "(IsDeleted IS NULL OR IsDeleted <> 'Yes')";
        private const string SECTION_DB = "Database";

        // ------------------------------------------------------------------ start and databases

        /// <summary>
        /// Opens the last database (its SQLite file is created when it is missing); with none opened
        /// before the user is not logged in. Returns whether the user is logged in to it.
        /// </summary>
        internal static bool ApplicationOpen()
        {
            try
            {
                // with no database opened before (first start) the user is not logged in and is
                // offered the list; a last database whose file is gone is created anew
                string dbName = gPrefs.UserPrefRead(SECTION_DB, "LastDatabase", false);
                if (dbName.Length == 0)
                    return false;
                return OpenDatabase(dbName);
            }
            catch (Exception ex)
            {
                Exception myEx = ex;
                gLogs.WriteToLog(ref myEx, true);
                return false;
            }
        }

        /// <summary>
        /// Makes a database (a file path, or "server::database") the current one: a missing SQLite
        /// file is created, the system tables are made, and the choice is kept for the next start.
        /// Table objects of the previous database are closed. Returns whether the user is logged in.
        /// </summary>
        internal static bool OpenDatabase(string dbName)
        {
            try
            {
                string connStr;
                if (dbName.Contains(mData.SQL_DELIM))
                    connStr = mData.CreateConnectionString(dbName, mData.SQLRoleName, mData.SQLRolePassword, mData.SQLRoleName.Length == 0, true, false, false, true);
                else
                {
                    string folder = Path.GetDirectoryName(dbName);
                    if (!string.IsNullOrEmpty(folder) && !Directory.Exists(folder))
                        Directory.CreateDirectory(folder);
                    // a SQLite file that is missing is created when first opened
                    connStr = mData.CreateConnectionString(dbName);
                }
                if (connStr.Length == 0 || !SystemTablesValidate(connStr))
                {
                    gLogs.WriteErrorLog("Unable to open the database '" + dbName + "'.", "", true);
                    return false;
                }
                foreach (string tbl in gApp.TABLES_CUSTOM.Split('|'))
                    gApp.CloseAppObject(tbl);
                mData.CurrentConnectionString = connStr;
                gPrefs.UserPrefSave(SECTION_DB, "LastDatabase", dbName, false);
                ArrayList dbList = gPrefs.PrefDatabaseList ?? new ArrayList();
                if (!dbList.Contains(dbName))
                {
                    dbList.Add(dbName);
                    gPrefs.PrefDatabaseList = dbList;
                }
                return UserIsLoggedIn();
            }
            catch (Exception ex)
            {
                Exception myEx = ex;
                gLogs.WriteToLog(ref myEx, true);
                return false;
            }
        }

        /// <summary>
        /// Creates the system tables that the database lacks, and adds missing fields.
        /// </summary>
        internal static bool SystemTablesValidate(string connStr)
        {
            bool changed = false;
            return gData.ValidateTable(ref changed, connStr, _tblSysSecurity, SYS_NAMES + SEC_FIELDS,
                       SYS_TYPES + "VARCHAR|VARCHAR|VARCHAR|VARCHAR|VARCHAR|VARCHAR|VARCHAR", SYS_LENGTHS + "50|100|4|100|4|4|4", true, true)
                && gData.ValidateTable(ref changed, connStr, _tblSysLinks, SYS_NAMES + LINK_FIELDS,
                       SYS_TYPES + "VARCHAR|VARCHAR|VARCHAR|VARCHAR|VARCHAR|VARCHAR|TEXT", SYS_LENGTHS + "100|50|50|50|255|255|0", true, true)
                && gData.ValidateTable(ref changed, connStr, _tblSysFTP, SYS_NAMES + FTP_FIELDS,
                       SYS_TYPES + "VARCHAR|VARCHAR|VARCHAR|VARCHAR|VARCHAR", SYS_LENGTHS + "50|255|100|100|255", true, true);
        }

        // ------------------------------------------------------------------ users and security

        internal static string UserName()
        {
            return Environment.UserName;
        }

        // the undeleted security rows, or null when the table cannot be read
        private static DataTable SecurityRows()
        {
            if (mData.CurrentConnectionString.Length == 0)
                return null;
            return gData.QueryTable(mData.CurrentConnectionString, "SELECT * FROM [" + _tblSysSecurity + "] WHERE " + NOT_DELETED, _tblSysSecurity);
        }

        private static bool IsYes(object value)
        {
            string s = Convert.ToString(value).Trim().ToLower();
            return s == "yes" || s == "y" || s == "1" || s == "true" || s == "x";
        }

        private static DataRow[] UserRows(DataTable secTbl, string userName)
        {
            var rows = new ArrayList();
            foreach (DataRow r in secTbl.Rows)
            {
                if (string.Equals(r["User_Name"].ToString().Trim(), userName, StringComparison.OrdinalIgnoreCase))
                    rows.Add(r);
            }
            return (DataRow[])rows.ToArray(typeof(DataRow));
        }

        /// <summary>
        /// Logged in means the security table has no users yet, or has rows for this user.
        /// </summary>
        private static bool UserIsLoggedIn()
        {
            DataTable secTbl = SecurityRows();
            return secTbl != null && (secTbl.Rows.Count == 0 || UserRows(secTbl, UserName()).Length > 0);
        }

        /// <summary>
        /// The current user's rights on a table; returns the read right. With no users in the
        /// security table the user has every right; an administrator too. System tables need an
        /// explicit row.
        /// </summary>
        internal static bool UserAccessByTable(ref bool hasWriteAccess, ref bool hasDeleteAccess, ref bool hasReadAccess, string tableName)
        {
            hasWriteAccess = false;
            hasDeleteAccess = false;
            hasReadAccess = false;
            try
            {
                DataTable secTbl = SecurityRows();
                if (secTbl == null)
                    return false;
                DataRow[] rows = UserRows(secTbl, UserName());
                bool isAdmin = secTbl.Rows.Count == 0;
                foreach (DataRow r in rows)
                    isAdmin = isAdmin || IsYes(r["Is_Admin"]);
                if (isAdmin)
                {
                    hasWriteAccess = true;
                    hasDeleteAccess = true;
                    hasReadAccess = true;
                    return true;
                }
                bool isSystem = tableName.Length > 0 && ("|" + TABLES_SYSTEM + "|").ToLower().Contains("|" + tableName.ToLower() + "|");
                DataRow match = null;
                foreach (DataRow r in rows)
                {
                    string t = r["Table_Name"].ToString().Trim();
                    if (string.Equals(t, tableName, StringComparison.OrdinalIgnoreCase))
                    {
                        match = r;
                        break;
                    }
                    if (match == null && !isSystem && (t.Length == 0 || t == "*"))
                        match = r;
                }
                if (match != null)
                {
                    hasReadAccess = IsYes(match["Can_Read"]);
                    hasWriteAccess = IsYes(match["Can_Write"]);
                    hasDeleteAccess = IsYes(match["Can_Delete"]);
                }
            }
            catch (Exception ex)
            {
                Exception myEx = ex;
                gLogs.WriteToLog(ref myEx, false);
            }
            return hasReadAccess;
        }

        internal static bool UserIsEditor(string tableName)
        {
            bool canWrite = false, canDelete = false, canRead = false;
            UserAccessByTable(ref canWrite, ref canDelete, ref canRead, tableName);
            return canWrite;
        }

        /// <summary>
        /// The filter added to a table's reads for the current user: none with read access, no rows
        /// without it.
        /// </summary>
        internal static string SecurityFilterByUserKey(string tableName)
        {
            bool canWrite = false, canDelete = false, canRead = false;
            return UserAccessByTable(ref canWrite, ref canDelete, ref canRead, tableName) ? "" : "1 = 0";
        }

        /// <summary>
        /// Finds a user by KeyID or user name (the current user when empty) and returns a value of
        /// the user: a named field, or the one flag asked for, else the user name. Flags come back
        /// "Yes" or "No". An unknown user returns the name given (no key).
        /// </summary>
        internal static string UserValueByKeyOrName(string userKeyOrName, string fieldName = "", bool returnKeyID = false, bool returnDisplayName = false,
            bool returnIsAdmin = false, bool returnIsEditor = false, bool returnCanRead = false, bool returnCanWrite = false, bool returnCanDelete = false)
        {
            string ret = "";
            try
            {
                if (string.IsNullOrEmpty(userKeyOrName))
                    userKeyOrName = UserName();
                ret = returnKeyID ? "" : userKeyOrName;
                DataTable secTbl = SecurityRows();
                DataRow user = null;
                if (secTbl != null)
                {
                    foreach (DataRow r in secTbl.Rows)
                    {
                        if (r[mData.FLD_KEYID].ToString() == userKeyOrName || string.Equals(r["User_Name"].ToString().Trim(), userKeyOrName, StringComparison.OrdinalIgnoreCase))
                        {
                            user = r;
                            break;
                        }
                    }
                }
                bool noUsers = secTbl != null && secTbl.Rows.Count == 0;
                if (fieldName.Length > 0)
                    ret = user != null && user.Table.Columns.Contains(fieldName) ? user[fieldName].ToString() : "";
                else if (returnKeyID)
                    ret = user != null ? user[mData.FLD_KEYID].ToString() : "";
                else if (returnDisplayName)
                    ret = user != null && user["Display_Name"].ToString().Length > 0 ? user["Display_Name"].ToString() : (user != null ? user["User_Name"].ToString() : userKeyOrName);
                else if (returnIsAdmin || returnIsEditor || returnCanRead || returnCanWrite || returnCanDelete)
                {
                    string col = returnIsAdmin ? "Is_Admin" : (returnIsEditor || returnCanWrite ? "Can_Write" : (returnCanRead ? "Can_Read" : "Can_Delete"));
                    bool flag = noUsers || (user != null && (IsYes(user["Is_Admin"]) || IsYes(user[col])));
                    ret = flag ? "Yes" : "No";
                }
                else if (user != null)
                    ret = user["User_Name"].ToString();
            }
            catch (Exception ex)
            {
                Exception myEx = ex;
                gLogs.WriteToLog(ref myEx, false);
            }
            return ret;
        }

        // ------------------------------------------------------------------ table objects

        /// <summary>
        /// The initialized object of a table, creating it when needed; null without read access or
        /// when it cannot be initialized. wasOpen tells whether it existed before this call (when
        /// false, the caller closes it with CloseAppObject after use).
        /// </summary>
        internal static objTbl ReferenceToTableObject(ref bool wasOpen, string tableName)
        {
            objTbl tObj = null;
            wasOpen = false;
            try
            {
                bool canWrite = false, canDelete = false, canRead = false;
                if (!UserAccessByTable(ref canWrite, ref canDelete, ref canRead, tableName))
                    return null;
                tObj = gApp.ReferenceToTableObject(tableName);
                if (tObj != null && tObj._isInitialized)
                {
                    wasOpen = true;
                    return tObj;
                }
                bool wasInitialized = false;
                if (gApp.IsObjectInitialized(ref wasInitialized, tableName))
                {
                    wasOpen = wasInitialized;
                    tObj = gApp.ReferenceToTableObject(tableName);
                }
                else
                {
                    if (!wasInitialized)
                        gApp.CloseAppObject(tableName);
                    tObj = null;
                }
            }
            catch (Exception ex)
            {
                Exception myEx = ex;
                gLogs.WriteToLog(ref myEx, true);
                tObj = null;
            }
            return tObj;
        }

        internal static void CloseAppObject(string tableName)
        {
            gApp.CloseAppObject(tableName);
        }

        /// <summary>
        /// Opens a table's page on a filter and record. With reloadIfOpen an open page reloads its
        /// navigator on the new filter (an open page is otherwise only brought back).
        /// </summary>
        internal static void OpenNextPage(string tableName, string recordKeyID, bool reloadIfOpen, string filterText)
        {
            try
            {
                bool wasOpen = false;
                objTbl tObj = ReferenceToTableObject(ref wasOpen, tableName);
                if (tObj == null)
                    return;
                bool pageWasOpen = tObj._frmIsOpen;
                tObj.OpenFormPage(filterText, recordKeyID);
                if (pageWasOpen && reloadIfOpen)
                    tObj.LoadNavigator(true, true, 0, "", tObj._defSort, true, false);
            }
            catch (Exception ex)
            {
                Exception myEx = ex;
                gLogs.WriteToLog(ref myEx, true);
            }
        }

        // the connection of a table: its object's when it has one, else the current database
        private static string TableConnection(string tableName)
        {
            objTbl tObj = gApp.ReferenceToTableObject(tableName);
            if (tObj != null && !string.IsNullOrEmpty(tObj._connString))
                return tObj._connString;
            return mData.CurrentConnectionString;
        }

        /// <summary>
        /// Reads a table's rows on a filter and sort. A navigator list holds only undeleted rows;
        /// the user filter and the security filter are added when asked; recordsToReturn above 0
        /// keeps that many rows.
        /// </summary>
        internal static DataTable ReadTableData(string tableName, bool requestNavigatorList, int recordsToReturn, string filterText, string sortText,
            bool includeUserFilter, bool showMessage)
        {
            DataTable dt = null;
            try
            {
                var filters = new ArrayList();
                if (filterText.Length > 0)
                    filters.Add("(" + filterText + ")");
                if (requestNavigatorList)
                    filters.Add(NOT_DELETED);
                if (includeUserFilter)
                {
                    string userFilter = gPrefs.UserFilterByTable(tableName);
                    if (userFilter.Length > 0)
                        filters.Add("(" + userFilter + ")");
                }
                string secFilter = SecurityFilterByUserKey(tableName);
                if (secFilter.Length > 0)
                    filters.Add("(" + secFilter + ")");
                string sql = "SELECT * FROM [" + tableName + "]";
                if (filters.Count > 0)
                    sql += " WHERE " + string.Join(" AND ", (string[])filters.ToArray(typeof(string)));
                if (sortText.Length > 0)
                    sql += " ORDER BY " + sortText;
                dt = gData.QueryTable(TableConnection(tableName), sql, tableName);
                if (dt != null && recordsToReturn > 0)
                {
                    for (int i = dt.Rows.Count - 1; i >= recordsToReturn; i--)
                        dt.Rows.RemoveAt(i);
                }
                if (showMessage && dt != null && dt.Rows.Count == 0)
                    MessageBox.Show("No records were found in " + tableName.Replace("_", " ") + ".", "No Records", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                Exception myEx = ex;
                gLogs.WriteToLog(ref myEx, showMessage);
                dt = null;
            }
            return dt;
        }

        /// <summary>
        /// The KeyID of the first record whose navigator field has the value, or "".
        /// </summary>
        internal static string ReadKeyByNavigatorValue(string tableName, string navigatorField, string navigatorValue, bool includeDeleted)
        {
            string sql = "SELECT [" + mData.FLD_KEYID + "] FROM [" + tableName + "] WHERE [" + navigatorField + "] = @p0";
            if (!includeDeleted)
                sql += " AND " + NOT_DELETED;
            DataTable dt = gData.QueryTable(TableConnection(tableName), sql, tableName, navigatorValue);
            return dt != null && dt.Rows.Count > 0 ? dt.Rows[0][0].ToString() : "";
        }

        /// <summary>
        /// The distinct values of a field on a filter, sorted by sortText or by the field.
        /// </summary>
        internal static ArrayList ReadFieldList(string tableName, string fieldName, string filterText, string sortText, bool includeDeleted, bool includeBlank)
        {
            var list = new ArrayList();
            try
            {
                string sql = "SELECT DISTINCT [" + fieldName + "] FROM [" + tableName + "]";
                var filters = new ArrayList();
                if (filterText.Length > 0)
                    filters.Add("(" + filterText + ")");
                if (!includeDeleted)
                    filters.Add(NOT_DELETED);
                if (filters.Count > 0)
                    sql += " WHERE " + string.Join(" AND ", (string[])filters.ToArray(typeof(string)));
                sql += " ORDER BY " + (sortText.Length > 0 ? sortText : "[" + fieldName + "]");
                DataTable dt = gData.QueryTable(TableConnection(tableName), sql, tableName);
                if (dt != null)
                {
                    foreach (DataRow r in dt.Rows)
                    {
                        string value = r[0].ToString();
                        if ((value.Length > 0 || includeBlank) && !list.Contains(value))
                            list.Add(value);
                    }
                }
            }
            catch (Exception ex)
            {
                Exception myEx = ex;
                gLogs.WriteToLog(ref myEx, false);
            }
            return list;
        }

        // ------------------------------------------------------------------ field form

        /// <summary>
        /// Sets the page mode of a field form ("none", "add" or "edit"); a user who is not an
        /// editor gets "none".
        /// </summary>
        internal static void SetPageMode(ref ctrlFlds cFlds, string pageMode, bool isEditor, string fldNames, string fldTypes, string fldFormats,
            string fldControls, string fldVisible, string fldRequired, string fldButtons, string tableName, string connString)
        {
            try
            {
                if (cFlds == null)
                    return;
                cFlds.IsEditor = isEditor;
                cFlds.PageModeCurrent = isEditor ? pageMode : "none";
            }
            catch (Exception ex)
            {
                Exception myEx = ex;
                gLogs.WriteToLog(ref myEx, true);
            }
        }

        /// <summary>
        /// Shows a row's values on the check-list and refreshed-list controls of a field form
        /// (ShowRowOnForm fills the others), or on the one field named.
        /// </summary>
        internal static void ShowDataRowOnFldCtrl(ref ctrlFlds cFlds, ref DataRow dRow, string fldNames, string fldTypes, string fldFormats,
            string fldControls, string tableName, string connString, string onlyFieldName)
        {
            try
            {
                if (cFlds == null || dRow == null)
                    return;
                string[] names = fldNames.Split('|');
                string[] formats = fldFormats.Split('|');
                string[] controls = fldControls.Split('|');
                for (int i = 0; i < names.Length; i++)
                {
                    string ctrl = i < controls.Length ? controls[i] : "";
                    bool wanted = onlyFieldName.Length > 0 ? names[i] == onlyFieldName : ctrl.StartsWith("chklst") || ctrl.Contains("refresh");
                    if (wanted && dRow.Table.Columns.Contains(names[i]))
                        cFlds.SetFieldValue(dRow[names[i]], names[i], i < formats.Length ? formats[i] : "");
                }
            }
            catch (Exception ex)
            {
                Exception myEx = ex;
                gLogs.WriteToLog(ref myEx, true);
            }
        }

        /// <summary>
        /// Lets the user pick a colour for a field; the field gets the colour's ARGB number. Returns
        /// the new value, or "" when cancelled.
        /// </summary>
        internal static string ShowColorDialog(ctrlFlds cFlds, string fieldName, string fieldValue)
        {
            string ret = "";
            try
            {
                using (var dlg = new ColorDialog())
                {
                    dlg.FullOpen = true;
                    if (Versioned.IsNumeric(fieldValue))
                        dlg.Color = Color.FromArgb(Conversions.ToInteger(fieldValue));
                    else if (fieldValue.Length > 0)
                        dlg.Color = ColorTranslator.FromHtml(fieldValue);
                    if (dlg.ShowDialog() == DialogResult.OK)
                    {
                        ret = dlg.Color.ToArgb().ToString();
                        if (cFlds != null)
                            cFlds.SetFieldValue(ret, fieldName, "");
                    }
                }
            }
            catch (Exception ex)
            {
                Exception myEx = ex;
                gLogs.WriteToLog(ref myEx, true);
            }
            return ret;
        }

        // ------------------------------------------------------------------ records

        /// <summary>
        /// Every empty required field ("x" in fldRequired) fails the row; the user is told which
        /// (the message is logged instead when not prompting).
        /// </summary>
        internal static bool ValidateInput(ref DataRow dRow, string fldNames, string fldTypes, string fldLabels, string fldFormats, string fldLengths,
            string fldRequired, string fldCalcs, string fldControls, bool isNewRecord, bool promptUser)
        {
            bool ret = true;
            try
            {
                if (dRow == null)
                    return false;
                // calculated fields are filled first, so a row saved without the form gets them too
                objTbl.ApplyFieldCalculations(ref dRow, fldNames, fldCalcs, mData.CurrentConnectionString);
                string[] names = fldNames.Split('|');
                string[] labels = fldLabels.Split('|');
                string[] required = fldRequired.Split('|');
                string missing = "";
                for (int i = 0; i < names.Length; i++)
                {
                    if (i >= required.Length || required[i].Trim().ToLower() != "x" || !dRow.Table.Columns.Contains(names[i]))
                        continue;
                    object value = dRow[names[i]];
                    if (value == null || value is DBNull || value.ToString().Trim().Length == 0)
                    {
                        string label = i < labels.Length && labels[i].Length > 0 ? labels[i] : names[i].Replace("_", " ");
                        missing += "\r\n - " + label;
                    }
                }
                if (missing.Length > 0)
                {
                    ret = false;
                    string msg = "Please enter a value for these required fields:" + missing;
                    if (promptUser)
                        MessageBox.Show(msg, "Required Fields", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    else
                        gLogs.WriteErrorLog(msg, "", false);
                }
            }
            catch (Exception ex)
            {
                Exception myEx = ex;
                gLogs.WriteToLog(ref myEx, true);
                ret = false;
            }
            return ret;
        }

        /// <summary>
        /// One default per field, from the design's calcs: @DEFAULT(value), @EDITOR, @EDITDATENUM.
        /// </summary>
        internal static void DefaultValuesInit(ref string[] defaultValues, string fldNames, string fldTypes, string fldCalcs, string tableName)
        {
            string[] names = fldNames.Split('|');
            string[] calcs = fldCalcs.Split('|');
            defaultValues = new string[names.Length];
            for (int i = 0; i < names.Length; i++)
            {
                string calc = i < calcs.Length ? calcs[i].Trim() : "";
                if (calc.ToUpper().StartsWith("@DEFAULT(") && calc.EndsWith(")"))
                    defaultValues[i] = calc.Substring(9, calc.Length - 10);
                else if (calc.ToUpper() == "@EDITOR" || calc.ToUpper() == "@EDITDATENUM")
                    defaultValues[i] = calc.ToUpper();
                else
                    defaultValues[i] = "";
            }
        }

        /// <summary>
        /// Puts the defaults into a new row (the editor and edit date of now), and a KeyID when it
        /// has none.
        /// </summary>
        internal static void DefaultValuesApplyToRow(ref DataRow dRow, ref string[] defaultValues, string fldNames, string fldTypes, string fldCalcs, string tableName)
        {
            try
            {
                if (dRow == null)
                    return;
                if (defaultValues == null)
                    DefaultValuesInit(ref defaultValues, fldNames, fldTypes, fldCalcs, tableName);
                string[] names = fldNames.Split('|');
                dRow.BeginEdit();
                for (int i = 0; i < names.Length && i < defaultValues.Length; i++)
                {
                    string def = defaultValues[i] ?? "";
                    if (def.Length == 0 || !dRow.Table.Columns.Contains(names[i]))
                        continue;
                    object value = def;
                    if (def == "@EDITOR")
                        value = UserName();
                    else if (def == "@EDITDATENUM")
                        value = DateTime.Now.ToUniversalTime().ToOADate();
                    SetColumnValue(dRow, names[i], value);
                }
                if (dRow.Table.Columns.Contains(mData.FLD_KEYID) && dRow[mData.FLD_KEYID].ToString().Length == 0)
                    dRow[mData.FLD_KEYID] = mData.CreateUniqueID();
                dRow.EndEdit();
            }
            catch (Exception ex)
            {
                Exception myEx = ex;
                gLogs.WriteToLog(ref myEx, false);
            }
        }

        // sets a value converted to the column's type; a value that does not convert is left out
        private static void SetColumnValue(DataRow dRow, string column, object value)
        {
            Type t = dRow.Table.Columns[column].DataType;
            try
            {
                dRow[column] = value == null || value is DBNull ? DBNull.Value : (t == typeof(string) ? value.ToString() : Convert.ChangeType(value, t));
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Compares the fields of two rows (not the editor fields). Images compare byte by byte,
        /// numbers by value.
        /// </summary>
        internal static bool DataRowIsChanged(ref DataRow dRow, ref DataRow origRow, string fldNames, string fldTypes, string fldFormats)
        {
            try
            {
                if (dRow == null || origRow == null)
                    return true;
                foreach (string name in fldNames.Split('|'))
                {
                    if (name.Length == 0 || name == mData.FLD_EDITOR || name == mData.FLD_EDITDATE || name == mData.FLD_EDITED)
                        continue;
                    if (!dRow.Table.Columns.Contains(name) || !origRow.Table.Columns.Contains(name))
                        continue;
                    object a = dRow[name], b = origRow[name];
                    if (a is byte[] || b is byte[])
                    {
                        if (!(a as byte[] ?? new byte[0]).SequenceEqual(b as byte[] ?? new byte[0]))
                            return true;
                        continue;
                    }
                    string s1 = a is DBNull ? "" : a.ToString(), s2 = b is DBNull ? "" : b.ToString();
                    if (s1 == s2)
                        continue;
                    if (Versioned.IsNumeric(s1) && Versioned.IsNumeric(s2) && Conversions.ToDouble(s1) == Conversions.ToDouble(s2))
                        continue;
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                Exception myEx = ex;
                gLogs.WriteToLog(ref myEx, false);
                return true;
            }
        }

        /// <summary>
        /// True when another undeleted record (of the same parent, with parentKeyField) has the
        /// row's value of the duplicate-check field. When prompting, the user may save it anyway.
        /// </summary>
        internal static bool DataRowIsDuplicate(ref DataTable navTbl, ref DataRow dRow, string dupCheckFld, string parentKeyField, bool promptUser)
        {
            try
            {
                if (navTbl == null || dRow == null || dupCheckFld.Length == 0 || !navTbl.Columns.Contains(dupCheckFld) || !dRow.Table.Columns.Contains(dupCheckFld))
                    return false;
                string value = dRow[dupCheckFld].ToString().Trim();
                if (value.Length == 0)
                    return false;
                string key = dRow.Table.Columns.Contains(mData.FLD_KEYID) ? dRow[mData.FLD_KEYID].ToString() : "";
                bool byParent = parentKeyField.Length > 0 && navTbl.Columns.Contains(parentKeyField) && dRow.Table.Columns.Contains(parentKeyField);
                foreach (DataRow r in navTbl.Rows)
                {
                    if (r.RowState == DataRowState.Deleted || !string.Equals(r[dupCheckFld].ToString().Trim(), value, StringComparison.OrdinalIgnoreCase))
                        continue;
                    if (navTbl.Columns.Contains(mData.FLD_KEYID) && r[mData.FLD_KEYID].ToString() == key)
                        continue;
                    if (navTbl.Columns.Contains(mData.FLD_DELETE) && r[mData.FLD_DELETE].ToString() == "Yes")
                        continue;
                    if (byParent && r[parentKeyField].ToString() != dRow[parentKeyField].ToString())
                        continue;
                    if (promptUser)
                        return MessageBox.Show("A record with " + dupCheckFld.Replace("_", " ") + " '" + value + "' already exists. Do you want to save this record anyway?",
                            "Duplicate Record", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No;
                    return true;
                }
            }
            catch (Exception ex)
            {
                Exception myEx = ex;
                gLogs.WriteToLog(ref myEx, false);
            }
            return false;
        }

        /// <summary>
        /// Stages copies of a row in newTbl (cleared first): a new KeyID, undeleted, the auto number
        /// from nextAutoNumber (counting up per copy), " (Copy)" after the copy field's text, and
        /// the design's calculations applied again. Returns the rows staged, or -9 on an error.
        /// </summary>
        internal static int CopyRecord(ref DataRow sourceRow, ref DataTable newTbl, string copyField, string autoNumField, bool autoNumIsItem,
            string nextAutoNumber, int numberOfCopies)
        {
            try
            {
                if (sourceRow == null || newTbl == null)
                    return -9;
                newTbl.Rows.Clear();
                int copies = numberOfCopies > 0 ? numberOfCopies : 1;
                objTbl design = null;
                foreach (string tbl in gApp.TABLES_CUSTOM.Split('|'))
                {
                    objTbl o = gApp.ReferenceToTableObject(tbl);
                    if (o != null && ReferenceEquals(o._newTbl, newTbl))
                        design = o;
                }
                for (int n = 0; n < copies; n++)
                {
                    DataRow r = newTbl.NewRow();
                    foreach (DataColumn c in newTbl.Columns)
                    {
                        if (sourceRow.Table.Columns.Contains(c.ColumnName))
                            r[c.ColumnName] = sourceRow[c.ColumnName];
                    }
                    SetIfColumn(r, mData.FLD_KEYID, mData.CreateUniqueID());
                    SetIfColumn(r, mData.FLD_DELETE, "No");
                    SetIfColumn(r, mData.FLD_EDITED, "Yes");
                    SetIfColumn(r, mData.FLD_EDITOR, UserName());
                    SetIfColumn(r, mData.FLD_EDITDATE, DateTime.Now.ToUniversalTime().ToOADate());
                    if (autoNumField.Length > 0 && nextAutoNumber.Length > 0 && newTbl.Columns.Contains(autoNumField))
                    {
                        string num = nextAutoNumber;
                        if (n > 0 && Versioned.IsNumeric(nextAutoNumber))
                        {
                            num = checked(Conversions.ToLong(nextAutoNumber) + n).ToString();
                            if (autoNumIsItem)
                                num = num.PadLeft(3, '0');
                        }
                        SetColumnValue(r, autoNumField, num);
                    }
                    if (copyField.Length > 0 && newTbl.Columns.Contains(copyField) && newTbl.Columns[copyField].DataType == typeof(string) && r[copyField].ToString().Length > 0)
                        r[copyField] = r[copyField].ToString() + (copies > 1 ? " (Copy " + (n + 1).ToString() + ")" : " (Copy)");
                    if (design != null)
                        objTbl.ApplyFieldCalculations(ref r, design._fldNames, design._fldCalcs, design._connString);
                    newTbl.Rows.Add(r);
                }
                return newTbl.Rows.Count;
            }
            catch (Exception ex)
            {
                Exception myEx = ex;
                gLogs.WriteToLog(ref myEx, true);
                return -9;
            }
        }

        private static void SetIfColumn(DataRow r, string column, object value)
        {
            if (r.Table.Columns.Contains(column))
                SetColumnValue(r, column, value);
        }

        /// <summary>
        /// Copies the child records of one parent under each new parent, through the child table's
        /// object. Returns the rows copied, or -1.
        /// </summary>
        internal static int ChildCopyRecords(string childTableName, string originalParentKeyID, ArrayList newParentKeyList)
        {
            int ret = -1;
            bool wasOpen = false;
            try
            {
                objTbl tObj = ReferenceToTableObject(ref wasOpen, childTableName);
                if (tObj == null)
                    return -1;
                ret = tObj.ChildCopyRecords(originalParentKeyID, newParentKeyList);
                if (!wasOpen)
                    CloseAppObject(childTableName);
            }
            catch (Exception ex)
            {
                Exception myEx = ex;
                gLogs.WriteToLog(ref myEx, true);
                ret = -1;
            }
            return ret;
        }

        /// <summary>
        /// After a child record is saved, the parent record is recalculated and saved (its fields
        /// whose calc is a query on its children, e.g. the sums of Inventory_Items), which updates
        /// its navigator and page; then the parent object is told.
        /// </summary>
        internal static void ParentChildRecordSaved(string childTableName, string parentTableName, string parentKeyID)
        {
            try
            {
                if (string.IsNullOrEmpty(parentTableName) || string.IsNullOrEmpty(parentKeyID))
                    return;
                bool wasOpen = false;
                objTbl parent = ReferenceToTableObject(ref wasOpen, parentTableName);
                if (parent == null)
                    return;
                parent.RecalculateRecord(true, parentKeyID);
                parent.ParentChildRecordSaved(childTableName, parentKeyID);
                if (!wasOpen)
                    CloseAppObject(parentTableName);
            }
            catch (Exception ex)
            {
                Exception myEx = ex;
                gLogs.WriteToLog(ref myEx, true);
            }
        }

        // ------------------------------------------------------------------ links and attachments

        private static int InsertSystemRow(string tableName, string fieldList, params object[] values)
        {
            string[] fields = (SYS_NAMES + fieldList).Split('|');
            var prms = new string[fields.Length];
            for (int i = 0; i < fields.Length; i++)
                prms[i] = "@p" + i.ToString();
            var all = new object[fields.Length];
            all[0] = mData.CreateUniqueID();
            all[1] = "Yes";
            all[2] = "No";
            all[3] = "Yes";
            all[4] = UserName();
            all[5] = DateTime.Now.ToUniversalTime().ToOADate();
            Array.Copy(values, 0, all, 6, Math.Min(values.Length, fields.Length - 6));
            return gData.ExecuteQuery(mData.CurrentConnectionString, "INSERT INTO [" + tableName + "] ([" + string.Join("], [", fields) + "]) VALUES (" + string.Join(", ", prms) + ")", all);
        }

        /// <summary>
        /// Links a file to a record of a table (the attachment is a row of the links table).
        /// </summary>
        internal static bool AddAttachmentFromSourceTable(string filePath, string fileDescription, string sourceKeyID, string sourceTable, string category, string comments)
        {
            try
            {
                return InsertSystemRow(_tblSysLinks, LINK_FIELDS, sourceTable, sourceKeyID, "", category, filePath, fileDescription, comments) > 0;
            }
            catch (Exception ex)
            {
                Exception myEx = ex;
                gLogs.WriteToLog(ref myEx, true);
                return false;
            }
        }

        /// <summary>
        /// Gives each new record copies of the links and attachments of the original record.
        /// Returns the links copied.
        /// </summary>
        internal static int CopyLinksByTable(string originalKeyID, ArrayList newKeyList, string tableName, string crossLinkField)
        {
            int ret = 0;
            try
            {
                DataTable dt = gData.QueryTable(mData.CurrentConnectionString, "SELECT * FROM [" + _tblSysLinks + "] WHERE Parent_Table = @p0 AND (Record1_KeyID = @p1 OR Record2_KeyID = @p2) AND " + NOT_DELETED,
                    _tblSysLinks, tableName, originalKeyID, originalKeyID);
                if (dt == null)
                    return 0;
                foreach (object newKey in newKeyList)
                {
                    string key = newKey.ToString();
                    if (key.Length == 0)
                        continue;
                    foreach (DataRow r in dt.Rows)
                    {
                        string rec1 = r["Record1_KeyID"].ToString() == originalKeyID ? key : r["Record1_KeyID"].ToString();
                        string rec2 = r["Record2_KeyID"].ToString() == originalKeyID ? key : r["Record2_KeyID"].ToString();
                        ret += Math.Max(0, InsertSystemRow(_tblSysLinks, LINK_FIELDS, tableName, rec1, rec2, r["Link_Category"], r["File_Path"], r["Link_Description"], r["Comments"]));
                    }
                }
            }
            catch (Exception ex)
            {
                Exception myEx = ex;
                gLogs.WriteToLog(ref myEx, true);
            }
            return ret;
        }

        // ------------------------------------------------------------------ FTP

        internal static ArrayList FTPProfileList()
        {
            var list = new ArrayList();
            DataTable dt = gData.QueryTable(mData.CurrentConnectionString, "SELECT Profile_Name FROM [" + _tblSysFTP + "] WHERE " + NOT_DELETED + " ORDER BY Profile_Name", _tblSysFTP);
            if (dt != null)
            {
                foreach (DataRow r in dt.Rows)
                {
                    if (r[0].ToString().Length > 0 && !list.Contains(r[0].ToString()))
                        list.Add(r[0].ToString());
                }
            }
            return list;
        }

        /// <summary>
        /// The site, login, password and description of an FTP profile; false when not found.
        /// </summary>
        internal static bool ProfileLoginInfo(ref string siteName, ref string logonName, ref string logonPassword, ref string profileDesc, string profileName)
        {
            DataTable dt = gData.QueryTable(mData.CurrentConnectionString, "SELECT * FROM [" + _tblSysFTP + "] WHERE Profile_Name = @p0 AND " + NOT_DELETED, _tblSysFTP, profileName);
            if (dt == null || dt.Rows.Count == 0)
                return false;
            DataRow r = dt.Rows[0];
            siteName = r["FTP_Site"].ToString();
            logonName = r["Login_Name"].ToString();
            logonPassword = r["Login_Password"].ToString();
            profileDesc = r["Profile_Description"].ToString();
            return true;
        }

        /// <summary>
        /// Uploads a file into the folder of an FTP site ("host/folder" or "ftp://host/folder").
        /// A failure is logged and returns false.
        /// </summary>
        internal static bool UploadFile(string filePath, string siteName, string loginName, string loginPassword)
        {
            try
            {
                string site = siteName.Trim().Replace("\\", "/");
                if (!site.ToLower().StartsWith("ftp://"))
                    site = "ftp://" + site;
                if (!site.EndsWith("/"))
                    site += "/";
                var request = (FtpWebRequest)WebRequest.Create(new Uri(site + Uri.EscapeDataString(Path.GetFileName(filePath))));
                request.Method = WebRequestMethods.Ftp.UploadFile;
                request.Credentials = new NetworkCredential(loginName, loginPassword);
                request.UseBinary = true;
                request.UsePassive = true;
                request.KeepAlive = false;
                byte[] data = File.ReadAllBytes(filePath);
                request.ContentLength = data.Length;
                using (Stream s = request.GetRequestStream())
                    s.Write(data, 0, data.Length);
                using (var response = (FtpWebResponse)request.GetResponse())
                {
                    if (response.StatusCode == FtpStatusCode.ClosingData || response.StatusCode == FtpStatusCode.FileActionOK)
                        return true;
                    gLogs.WriteErrorLog("Upload of '" + filePath + "' to " + site + " failed: " + response.StatusDescription, "", false);
                    return false;
                }
            }
            catch (Exception ex)
            {
                Exception myEx = ex;
                gLogs.WriteToLog(ref myEx, false, "UploadFile: " + filePath + " to " + siteName);
                return false;
            }
        }
    }
}
