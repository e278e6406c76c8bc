using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;

namespace BaseCode6
{
    /// <summary>
    /// The current connection, the database kinds told apart by connection string, the field-type
    /// and system-field names of the table designs, and the query text helpers.
    /// </summary>
    internal static class mData
    {
        // database kinds (FileTypeSQLite must contain "SQL": dlgFilterMini and the query builder
        // treat a type without "SQL" as Access)
        internal const string FileTypeSQLite = "SQLite";
        internal const string FileTypeSQL = "SQL";
        internal const string FileTypeSQLEXP = "SQLEXP";
        internal const string FileTypeAccess = "Access";
        internal const string FileTypeExcel = "Excel";

        // field types as the designs spell them in _fldTypes
        internal const string FLDTYPE_VARCHAR = "VARCHAR";
        internal const string FLDTYPE_MEMO = "TEXT";
        internal const string FLDTYPE_INT = "INT";
        internal const string FLDTYPE_BIGINT = "BIGINT";
        internal const string FLDTYPE_NUMERIC = "NUMERIC";
        internal const string FLDTYPE_DECIMAL = "DECIMAL";
        internal const string FLDTYPE_FLOAT = "FLOAT";
        internal const string FLDTYPE_BIT = "BIT";
        internal const string FLDTYPE_DATE = "DATETIME";
        internal const string FLDTYPE_IMAGE = "IMAGE";

        // system fields every design starts with
        internal const string FLD_KEYID = "KeyID";
        internal const string FLD_ACTIVE = "IsActive";
        internal const string FLD_DELETE = "IsDeleted";
        internal const string FLD_EDITED = "IsEdited";
        internal const string FLD_EDITOR = "Editor";
        internal const string FLD_EDITDATE = "EditDate";
        internal const string SystemFields = FLD_KEYID + "|" + FLD_ACTIVE + "|" + FLD_DELETE + "|" + FLD_EDITED + "|" + FLD_EDITOR + "|" + FLD_EDITDATE;

        internal const string FILTER_ACTIVE = FLD_ACTIVE + " = 'Yes' AND " + FLD_DELETE + " = 'No'";

        // query builder and filter lists, split on "|"
        internal const string CUSTOM_OPERATORS = "=|<>|<|<=|>|>=|LIKE|NOT LIKE|IS NULL|IS NOT NULL";
        internal const string CUSTOM_FILTERS = "@TEXT|@TEXT-OR|@NUMBER|@DATE|@DATETEXT|@DATETEXT-OR|@TODAY|@YESTERDAY|@WEEK-SUNDAY|@WEEK-MONDAY|@MONTH|@MONTHYEAR|@YEAR|@NEXT7DAYS|@NEXT14DAYS|@NEXT30DAYS|@1YEARAGO|@2YEARSAGO";
        // the text before the "-" is the join keyword
        internal const string JoinChoices = "INNER JOIN - rows found in both tables|LEFT JOIN - all master rows|RIGHT JOIN - all detail rows";

        // joins a SQL Server name and a database name into one database name ("server::db")
        internal const string SQL_DELIM = "::";
        internal static string SQLRoleName = "";
        internal static string SQLRolePassword = "";

        internal static string CurrentConnectionString = "";

        /// <summary>
        /// The file path of the current database, or "server::database" for SQL Server. Setting it
        /// makes the connection string for that database.
        /// </summary>
        internal static string CurrentDatabase
        {
            get { return DatabaseNameFromConnStr(CurrentConnectionString); }
            set { CurrentConnectionString = CreateConnectionString(value); }
        }

        internal static string CurrentDatabaseType
        {
            get { string conn = CurrentConnectionString; return DatabaseTypeFromConnectionString(ref conn); }
        }

        internal static void WriteToLog(ref Exception ex, bool showMessage = true, string extraInfo = "")
        {
            gLogs.WriteToLog(ref ex, showMessage, extraInfo);
        }

        // ------------------------------------------------------------------ connections

        internal static string DatabaseTypeFromConnectionString(ref string connStr)
        {
            string s = (connStr ?? "").ToLower();
            if (s.Length == 0)
                return "";
            if (s.Contains("provider="))
                return s.Contains("excel") || s.Contains(".xls") ? FileTypeExcel : FileTypeAccess;
            if (s.Contains("initial catalog=") || s.Contains("database=") || s.Contains("server=") || s.Contains("integrated security"))
                return s.Contains("sqlexpress") ? FileTypeSQLEXP : FileTypeSQL;
            if (s.Contains("data source="))
                return FileTypeSQLite;
            return "";
        }

        internal static bool IsConnStrSQL(string connStr)
        {
            string t = DatabaseTypeFromConnectionString(ref connStr);
            return t == FileTypeSQL || t == FileTypeSQLEXP;
        }

        internal static bool IsConnStrSQLIte(string connStr)
        {
            return DatabaseTypeFromConnectionString(ref connStr) == FileTypeSQLite;
        }

        /// <summary>
        /// "server::database" for SQL Server (see SQL_DELIM), otherwise the file of the data source.
        /// </summary>
        internal static string DatabaseNameFromConnStr(string connStr)
        {
            string ret = "";
            try
            {
                if (string.IsNullOrEmpty(connStr))
                    return "";
                if (IsConnStrSQL(connStr))
                {
                    var b = new SqlConnectionStringBuilder(connStr);
                    ret = b.DataSource + SQL_DELIM + b.InitialCatalog;
                }
                else
                {
                    var b = new DbConnectionStringBuilder { ConnectionString = connStr };
                    if (b.ContainsKey("Data Source"))
                        ret = b["Data Source"].ToString();
                }
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex, false, "");
            }
            return ret;
        }

        internal static void SplitDBServerAndDatabaseName(ref string databaseName, ref string serverName)
        {
            int i = databaseName.IndexOf(SQL_DELIM, StringComparison.Ordinal);
            if (i >= 0)
            {
                serverName = databaseName.Substring(0, i);
                databaseName = databaseName.Substring(i + SQL_DELIM.Length);
            }
        }

        /// <summary>
        /// A "server::database" name (or isSQLServer) gives a SQL Server connection; a .mdb/.accdb
        /// file an Access one, a .xls/.xlsx file an Excel one; any other file a SQLite one.
        /// </summary>
        internal static string CreateConnectionString(string databaseName, string userName = "", string password = "", bool isTrusted = false,
            bool isSQLServer = false, bool isSQLExpress = false, bool isExcel = false, bool multipleActiveResultSets = false)
        {
            string ret = "";
            try
            {
                databaseName = (databaseName ?? "").Trim();
                if (databaseName.Length == 0)
                    return "";
                if (databaseName.Contains(SQL_DELIM) || isSQLServer)
                {
                    string server = "";
                    SplitDBServerAndDatabaseName(ref databaseName, ref server);
                    if (isSQLExpress && !server.Contains("\\"))
                        server = server + "\\SQLEXPRESS";
                    var b = new SqlConnectionStringBuilder { DataSource = server, InitialCatalog = databaseName };
                    if (isTrusted || userName.Length == 0)
                        b.IntegratedSecurity = true;
                    else
                    {
                        b.UserID = userName;
                        b.Password = password;
                    }
                    if (multipleActiveResultSets)
                        b.MultipleActiveResultSets = true;
                    ret = b.ConnectionString;
                }
                else
                {
                    string ext = Path.GetExtension(databaseName).ToLower();
                    if (isExcel || ext == ".xls" || ext == ".xlsx")
                        ret = "Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + databaseName + ";Extended Properties=\"Excel 12.0;HDR=YES\";";
                    else if (ext == ".mdb" || ext == ".accdb")
                    {
                        ret = "Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + databaseName + ";";
                        if (password.Length > 0)
                            ret = ret + "Jet OLEDB:Database Password=" + password + ";";
                    }
                    else
                        ret = "Data Source=" + databaseName + ";";
                }
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex, true, "");
                ret = "";
            }
            return ret;
        }

        internal static bool PromptUserForServerInfo(ref string serverName, ref string databaseName, ref string userName, ref string password, ref bool isTrusted,
            bool askDatabaseName = true, bool lockServerName = false, bool hideLogin = false)
        {
            using (var dlg = new dlgServerInfo())
                return dlg.ShowServerInfo(ref serverName, ref databaseName, ref userName, ref password, ref isTrusted, askDatabaseName, lockServerName, hideLogin);
        }

        // ------------------------------------------------------------------ tables and fields

        /// <summary>
        /// The .NET type a column of the given design type holds; it matches what the SQLite
        /// columns that gData.ValidateTable creates read back as.
        /// </summary>
        internal static Type TranslateCustomTypeToSystem(string fldType)
        {
            switch ((fldType ?? "").Trim().ToUpper())
            {
                case FLDTYPE_INT: case "SMALLINT": case "TINYINT": return typeof(int);
                case FLDTYPE_BIGINT: return typeof(long);
                case FLDTYPE_NUMERIC: case FLDTYPE_DECIMAL: case "MONEY": return typeof(decimal);
                case FLDTYPE_FLOAT: case "REAL": case "DOUBLE": return typeof(double);
                case FLDTYPE_BIT: return typeof(bool);
                case FLDTYPE_DATE: case "DATE": return typeof(DateTime);
                case FLDTYPE_IMAGE: case "BLOB": return typeof(byte[]);
                default: return typeof(string);
            }
        }

        internal static string TranslateSystemTypeToCustom(string systemType)
        {
            switch (systemType)
            {
                case "System.Int16": case "System.Int32": case "System.Byte": case "System.SByte": return FLDTYPE_INT;
                case "System.Int64": return FLDTYPE_BIGINT;
                case "System.Decimal": return FLDTYPE_NUMERIC;
                case "System.Double": case "System.Single": return FLDTYPE_FLOAT;
                case "System.Boolean": return FLDTYPE_BIT;
                case "System.DateTime": case "System.DateTimeOffset": return FLDTYPE_DATE;
                case "System.Byte[]": return FLDTYPE_IMAGE;
                default: return FLDTYPE_VARCHAR;
            }
        }

        /// <summary>
        /// An empty table with one typed column per design field, for new rows.
        /// </summary>
        internal static DataTable CreateEmptyTable(ref string fldNames, ref string fldTypes, string tableName, bool addPrimaryKey = false)
        {
            var dt = new DataTable(tableName);
            try
            {
                string[] names = fldNames.Split('|');
                string[] types = fldTypes.Split('|');
                for (int i = 0; i < names.Length; i++)
                {
                    if (names[i].Length > 0 && !dt.Columns.Contains(names[i]))
                        dt.Columns.Add(names[i], TranslateCustomTypeToSystem(i < types.Length ? types[i] : ""));
                }
                if (addPrimaryKey && dt.Columns.Contains(FLD_KEYID))
                    dt.PrimaryKey = new DataColumn[] { dt.Columns[FLD_KEYID] };
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex, true, "");
            }
            return dt;
        }

        /// <summary>
        /// Builds the navigator's field list and the matching type list: the key, the navigator
        /// field, the parent key, the duplicate-check, color, filter and sort fields, then the other
        /// system fields; each once and only when the design has it. False without a navigator field.
        /// </summary>
        internal static bool ConcatenateNavigatorFields(ref string navFlds, ref string listTypes, string navigatorFld, string parentKeyFld, string dupCheckFld,
            string colorFields, string filterFields, string defSort, string fldNames, string fldTypes)
        {
            try
            {
                string[] names = fldNames.Split('|');
                string[] types = fldTypes.Split('|');
                var wanted = new System.Collections.Generic.List<string> { FLD_KEYID, navigatorFld, parentKeyFld, dupCheckFld };
                wanted.AddRange(colorFields.Split('|'));
                wanted.AddRange(filterFields.Split('|'));
                foreach (string s in defSort.Split(','))
                {
                    string f = s.Trim();
                    if (f.Contains(" "))
                        f = f.Substring(0, f.IndexOf(' '));
                    wanted.Add(f.Trim('[', ']'));
                }
                wanted.AddRange(SystemFields.Split('|'));
                var flds = new System.Collections.Generic.List<string>();
                var typs = new System.Collections.Generic.List<string>();
                foreach (string w in wanted)
                {
                    if (string.IsNullOrEmpty(w))
                        continue;
                    int i = Array.FindIndex(names, n => string.Equals(n, w, StringComparison.OrdinalIgnoreCase));
                    if (i >= 0 && !flds.Contains(names[i]))
                    {
                        flds.Add(names[i]);
                        typs.Add(i < types.Length ? types[i] : FLDTYPE_VARCHAR);
                    }
                }
                navFlds = string.Join("|", flds);
                listTypes = string.Join("|", typs);
                return navigatorFld.Length > 0 && flds.Contains(navigatorFld);
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex, true, "");
                return false;
            }
        }

        /// <summary>
        /// The SET text that marks a row edited by the current user now, as the designs'
        /// @EDITOR and @EDITDATENUM (UTC OLE date number) fill them.
        /// </summary>
        internal static string SystemFieldUpdateQry()
        {
            string editDate = DateTime.Now.ToUniversalTime().ToOADate().ToString(CultureInfo.InvariantCulture);
            return FLD_EDITED + " = 'Yes', " + FLD_EDITOR + " = '" + gBase.UserName().Replace("'", "''") + "', " + FLD_EDITDATE + " = " + editDate;
        }

        internal static string CreateUniqueID()
        {
            return Guid.NewGuid().ToString().ToUpper();
        }

        internal static string CheckSeparator(string path)
        {
            if (path == null)
                return "";
            if (path.EndsWith("\\") || path.EndsWith("/"))
                return path;
            return path + Path.DirectorySeparatorChar;
        }

        // ------------------------------------------------------------------ query text

        /// <summary>
        /// A date as a literal for a WHERE clause: #MM/dd/yyyy# for Access, 'yyyyMMdd HH:mm:ss' for
        /// SQL Server, and 'yyyy-MM-dd HH:mm:ss' for SQLite (the text its DATETIME columns hold, so
        /// the time is always kept there).
        /// </summary>
        internal static string TranslateDateToQueryString(DateTime dateValue, bool isAccess = false, bool includeTime = true)
        {
            CultureInfo inv = CultureInfo.InvariantCulture;
            if (isAccess)
                return "#" + dateValue.ToString(includeTime ? "MM/dd/yyyy HH:mm:ss" : "MM/dd/yyyy", inv) + "#";
            if (IsConnStrSQL(CurrentConnectionString))
                return "'" + dateValue.ToString(includeTime ? "yyyyMMdd HH:mm:ss" : "yyyyMMdd", inv) + "'";
            return "'" + dateValue.ToString("yyyy-MM-dd HH:mm:ss", inv) + "'";
        }

        internal static string TranslateDateToQueryString(string dateText)
        {
            string t = CurrentDatabaseType;
            return TranslateDateToQueryString(Conversions.ToDate(dateText), t == FileTypeAccess || t == FileTypeExcel, true);
        }

        private static int IndexOfWord(string query, string word, bool last = false)
        {
            var ci = CultureInfo.InvariantCulture.CompareInfo;
            string w = " " + word + " ";
            string q = query.Replace("\r", " ").Replace("\n", " ").Replace("\t", " ");
            return last ? ci.LastIndexOf(q, w, CompareOptions.IgnoreCase) : ci.IndexOf(q, w, CompareOptions.IgnoreCase);
        }

        /// <summary>
        /// The first table after FROM (or UPDATE / INSERT INTO / DELETE FROM), brackets removed
        /// unless keepBrackets.
        /// </summary>
        internal static string ReadTableNameFromQuery(string query, bool keepBrackets = false)
        {
            string ret = "";
            try
            {
                string q = " " + query.Trim() + " ";
                int i = IndexOfWord(q, "FROM");
                int len = 6;
                if (i < 0)
                {
                    i = IndexOfWord(q, "UPDATE");
                    len = 8;
                }
                if (i < 0)
                {
                    i = IndexOfWord(q, "INTO");
                    len = 6;
                }
                if (i < 0)
                    return "";
                string rest = q.Substring(i + len).TrimStart();
                if (rest.StartsWith("["))
                    ret = rest.Substring(0, rest.IndexOf(']') + 1);
                else
                {
                    int e = rest.IndexOfAny(new[] { ' ', ',', ';', ')', '\r', '\n', '\t' });
                    ret = e < 0 ? rest : rest.Substring(0, e);
                }
                if (!keepBrackets)
                    ret = ret.Replace("[", "").Replace("]", "");
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex, false, "");
            }
            return ret.Trim();
        }

        /// <summary>
        /// Adds calculated fields ("x AS y, ...") to the end of the select list.
        /// </summary>
        internal static string InsertCalculatedFields(string query, string calculatedFields)
        {
            string calc = calculatedFields.Trim().Trim(',').Trim();
            if (calc.Length == 0)
                return query;
            int i = IndexOfWord(query, "FROM");
            if (i < 0)
                return query.TrimEnd() + ", " + calc;
            return query.Substring(0, i).TrimEnd() + ", " + calc + query.Substring(i);
        }

        /// <summary>
        /// Puts the GROUP BY text before ORDER BY, or at the end when there is no ORDER BY.
        /// </summary>
        internal static string InsertGroupByText(string query, string groupByText)
        {
            string grp = groupByText.Trim();
            if (grp.Length == 0)
                return query;
            if (!grp.ToUpper().StartsWith("GROUP BY"))
                grp = "GROUP BY " + grp;
            int i = IndexOfWord(query, "ORDER", true);
            if (i < 0)
                return query.TrimEnd().TrimEnd(';') + " " + grp;
            return query.Substring(0, i).TrimEnd() + " " + grp + " " + query.Substring(i).TrimStart();
        }

        /// <summary>
        /// SELECT TOP n for SQL Server and Access, LIMIT n for SQLite (databaseType defaults to the
        /// current database's).
        /// </summary>
        internal static string AddTOPNumberToQuery(string query, int topNumber, string databaseType = "")
        {
            if (databaseType.Length == 0)
                databaseType = CurrentDatabaseType;
            string q = query.Trim();
            string upper = q.ToUpper();
            if (databaseType == FileTypeSQLite)
            {
                if (IndexOfWord(q + " ", "LIMIT") >= 0)
                    return query;
                return q.TrimEnd(';').TrimEnd() + " LIMIT " + topNumber.ToString();
            }
            if (upper.StartsWith("SELECT TOP ") || upper.StartsWith("SELECT DISTINCT TOP "))
                return query;
            if (upper.StartsWith("SELECT DISTINCT "))
                return "SELECT DISTINCT TOP " + topNumber.ToString() + " " + q.Substring(16).TrimStart();
            if (upper.StartsWith("SELECT "))
                return "SELECT TOP " + topNumber.ToString() + " " + q.Substring(7).TrimStart();
            return query;
        }

        // ------------------------------------------------------------------ dialogs

        /// <summary>
        /// Shows the query builder; on OK the query comes back with its calculated fields and
        /// GROUP BY in place, with the name of its table and its field types ("|" list).
        /// </summary>
        internal static bool ShowQueryBuilder(ref string query, ref string tableName, ref string fieldType, string databaseType, string connectionString)
        {
            bool ret = false;
            try
            {
                string calc = "";
                string groupBy = "";
                using (var dlg = new QueryBuilderDialog())
                {
                    ret = dlg.ShowQueryBuilder(ref query, ref calc, ref groupBy, databaseType, connectionString, "");
                    if (ret)
                    {
                        query = InsertCalculatedFields(query, calc);
                        query = InsertGroupByText(query, groupBy);
                        tableName = ReadTableNameFromQuery(query, false);
                        fieldType = dlg._qryFieldTypes;
                    }
                }
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex, true, "");
                ret = false;
            }
            return ret;
        }

        internal static void ShowWorksheet(ref DataTable dt, string tableName, bool isReadOnly, string caption) => dlgWorksheet.ShowWorksheet(ref dt, tableName, isReadOnly, caption);
    }
}
