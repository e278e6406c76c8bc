/*
 * Runs queries, action statements, schema reads and row saves against SQLite, SQL Server or OLE DB
 * sources, choosing the provider from the connection string through mData on each call. The
 * methods reach the database through OpenConnection, opening and disposing one connection per
 * call, and usually report failure by null, -1 or false after logging through gLogs instead of
 * throwing. NewCommand and AddParam let the same SQL text serve named and positional parameters.
 * ValidateTable combines ReadTableNames, ReadDataTable, ColumnSQL and ExecuteUpdateQuery to create
 * or extend a table from pipe-separated design lists, and SaveDataRow writes a DataRow back from
 * those same lists.
 */
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Text.RegularExpressions;
using System.Collections;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Data.SQLite;
using System.Windows.Forms;

namespace BaseCode6
{
    /// <summary>
    /// Reads and writes data through the connection string each caller passes: SQLite, SQL Server
    /// or Access/Excel (OLE DB), chosen by mData's type of the connection string.
    /// </summary>
    internal static class gData
    {
        private static DbConnection OpenConnection(string connStr)
        {
            DbConnection conn;
            // SQLite is tested first. Any string that mData recognises as neither SQLite nor SQL
            // Server is opened with OLE DB. The connection comes back open, and the caller must
            // dispose it.
            if (mData.IsConnStrSQLIte(connStr))
                conn = new SQLiteConnection(connStr);
            else if (mData.IsConnStrSQL(connStr))
                conn = new SqlConnection(connStr);
            else
                conn = new OleDbConnection(connStr);
            conn.Open();
            return conn;
        }

        private static DbDataAdapter NewAdapter(DbCommand cmd)
        {
            // The adapter must match the command's provider. OpenConnection only creates these
            // three kinds, so the last cast handles the OLE DB case.
            if (cmd is SQLiteCommand)
                return new SQLiteDataAdapter((SQLiteCommand)cmd);
            if (cmd is SqlCommand)
                return new SqlDataAdapter((SqlCommand)cmd);
            return new OleDbDataAdapter((OleDbCommand)cmd);
        }

        // values become @p0, @p1, ... in order of use (OLE DB takes them as "?" by position)
        private static DbCommand NewCommand(DbConnection conn, string sql, object[] values)
        {
            DbCommand cmd = conn.CreateCommand();
            if (conn is OleDbConnection)
                sql = Regex.Replace(sql, @"@p\d+", "?");
            cmd.CommandText = sql;
            // With no values the params array is empty and no parameters are added. An explicit
            // null array throws here, and the caller's catch logs it.
            for (int i = 0; i < values.Length; i++)
            {
                DbParameter p = cmd.CreateParameter();
                p.ParameterName = "@p" + i.ToString();
                // Null becomes DBNull, because a parameter whose Value is null is treated as
                // having no value instead of as SQL NULL.
                p.Value = values[i] ?? DBNull.Value;
                cmd.Parameters.Add(p);
            }
            return cmd;
        }

        /// <summary>
        /// The rows of a query whose values are passed as @p0, @p1, ..., or null when it fails (logged
        /// without a message).
        /// </summary>
        internal static DataTable QueryTable(string connStr, string sql, string tableName, params object[] values)
        {
            try
            {
                // The using blocks dispose the adapter, then the command, then the connection.
                // Fill finds the connection already open and leaves it open for the outer using to
                // close.
                using (DbConnection conn = OpenConnection(connStr))
                using (DbCommand cmd = NewCommand(conn, sql, values))
                using (DbDataAdapter da = NewAdapter(cmd))
                {
                    var dt = new DataTable(tableName);
                    da.Fill(dt);
                    return dt;
                }
            }
            catch (Exception ex)
            {
                Exception myEx = ex;
                // Passing false logs the error without showing a message, and the SQL text is
                // logged with it.
                gLogs.WriteToLog(ref myEx, false, sql);
                return null;
            }
        }

        /// <summary>
        /// Runs a statement whose values are passed as @p0, @p1, ...; the rows affected, or -1 when it
        /// fails (logged without a message).
        /// </summary>
        internal static int ExecuteQuery(string connStr, string sql, params object[] values)
        {
            try
            {
                using (DbConnection conn = OpenConnection(connStr))
                using (DbCommand cmd = NewCommand(conn, sql, values))
                    return cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                Exception myEx = ex;
                gLogs.WriteToLog(ref myEx, false, sql);
                return -1;
            }
        }

        // OLE DB takes positional "?" parameters, the others named ones
        private static string AddParam(DbCommand cmd, string name, object value)
        {
            DbParameter p = cmd.CreateParameter();
            p.ParameterName = name;
            p.Value = value ?? DBNull.Value;
            // A DateTime on OLE DB is given the Date type explicitly instead of the type OLE DB
            // would infer from the value.
            if (value is DateTime && p is OleDbParameter)
                ((OleDbParameter)p).OleDbType = OleDbType.Date;
            cmd.Parameters.Add(p);
            // The returned text is the placeholder to splice into the SQL. On OLE DB the name is
            // not used, so the order of AddParam calls must match the order of the "?" marks in
            // the final text.
            return cmd is OleDbCommand ? "?" : name;
        }

        /// <summary>
        /// The rows of a query, or null when it fails (the error is logged and shown). With a stored
        /// procedure on SQL Server, the procedure runs instead, given @TableName and any non-empty
        /// @Param1..@Param5.
        /// </summary>
        internal static DataTable ReadDataTable(string connStr, string sqlQuery, string storedProc = "", string tableName = "",
            string param1 = "", string param2 = "", string param3 = "", string param4 = "", string param5 = "", int commandTimeout = 0)
        {
            DataTable dt = null;
            try
            {
                using (DbConnection conn = OpenConnection(connStr))
                using (DbCommand cmd = conn.CreateCommand())
                {
                    cmd.CommandText = sqlQuery;
                    // The stored-procedure path is taken only on SQL Server. On the other
                    // providers storedProc is ignored and sqlQuery runs as text.
                    if (!string.IsNullOrEmpty(storedProc) && mData.IsConnStrSQL(connStr))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.CommandText = storedProc;
                        // @TableName is always passed, even as an empty string, which is a value
                        // and not NULL.
                        AddParam(cmd, "@TableName", tableName);
                        string[] ps = { param1, param2, param3, param4, param5 };
                        for (int i = 0; i < ps.Length; i++)
                        {
                            // Empty parameters are left out rather than sent empty, so the
                            // procedure must default them. Names follow position: param1 = "" and
                            // param2 = "x" send only @Param2.
                            if (!string.IsNullOrEmpty(ps[i]))
                                AddParam(cmd, "@Param" + (i + 1).ToString(), ps[i]);
                        }
                    }
                    // Zero or less leaves the provider's default timeout in place.
                    if (commandTimeout > 0)
                        cmd.CommandTimeout = commandTimeout;
                    dt = new DataTable(tableName ?? "");
                    using (DbDataAdapter da = NewAdapter(cmd))
                        da.Fill(dt);
                }
            }
            catch (Exception ex)
            {
                // Fill may have added some rows before the error, so the table is discarded and
                // null is returned instead.
                dt = null;
                gLogs.WriteToLog(ref ex, true, sqlQuery);
            }
            return dt;
        }

        /// <summary>
        /// Runs an action query and returns the rows affected, or -1 on an error. A test run
        /// (testOnly) is rolled back and only counts the rows.
        /// </summary>
        internal static int ExecuteUpdateQuery(string connStr, string sqlQuery, bool showErrors = true, bool testOnly = false)
        {
            string[] sqlArray = { sqlQuery };
            // showErrors and testOnly pass straight through, so a one-statement call gets the same
            // transaction, rollback and -1 rules.
            return ExecuteUpdateQueryArray(connStr, ref sqlArray, showErrors, testOnly);
        }

        /// <summary>
        /// Runs each non-empty statement in one transaction; returns the total rows affected, or -1
        /// (and nothing changed) when one fails.
        /// </summary>
        internal static int ExecuteUpdateQueryArray(string connStr, ref string[] sqlArray, bool showErrors = true, bool testOnly = false)
        {
            int ret = 0;
            // Tracks the statement that is running so the log names the one that failed. It stays
            // "" when the failure comes before any statement, for example while opening the
            // connection.
            string current = "";
            try
            {
                using (DbConnection conn = OpenConnection(connStr))
                using (DbTransaction tran = conn.BeginTransaction())
                {
                    foreach (string sql in sqlArray)
                    {
                        // Null or blank entries are skipped and add nothing to the count.
                        if (string.IsNullOrEmpty(sql) || sql.Trim().Length == 0)
                            continue;
                        current = sql;
                        using (DbCommand cmd = conn.CreateCommand())
                        {
                            // Every command must join the transaction. SQL Server rejects a
                            // command on a connection with a pending transaction unless it is
                            // enlisted.
                            cmd.Transaction = tran;
                            cmd.CommandText = sql;
                            // A -1 from a statement with no row count is counted as 0. Example:
                            // statements reporting 2, -1 and 5 total 7. An overflow throws, and
                            // the method then returns -1 without committing.
                            ret = checked(ret + Math.Max(cmd.ExecuteNonQuery(), 0));
                        }
                    }
                    // When a statement throws, neither call runs. Disposing the uncommitted
                    // transaction rolls back the statements already run, so the database is left
                    // as it was.
                    if (testOnly)
                        tran.Rollback();
                    else
                        tran.Commit();
                }
            }
            catch (Exception ex)
            {
                ret = -1;
                gLogs.WriteToLog(ref ex, showErrors, current);
            }
            return ret;
        }

        /// <summary>
        /// The user tables of a database, sorted; null when they can't be read.
        /// </summary>
        internal static ArrayList ReadTableNames(string connStr)
        {
            var ret = new ArrayList();
            try
            {
                using (DbConnection conn = OpenConnection(connStr))
                {
                    if (conn is OleDbConnection)
                    {
                        // The restrictions are catalog, schema, table name and table type. Only
                        // "TABLE" entries are kept, which leaves out views and system tables.
                        DataTable schema = ((OleDbConnection)conn).GetOleDbSchemaTable(OleDbSchemaGuid.Tables, new object[] { null, null, null, "TABLE" });
                        foreach (DataRow r in schema.Rows)
                            ret.Add(r["TABLE_NAME"].ToString());
                    }
                    else
                    {
                        using (DbCommand cmd = conn.CreateCommand())
                        {
                            // SQLite's own sqlite_ tables are excluded. On SQL Server, base tables
                            // of every schema are listed by bare name, without the schema.
                            cmd.CommandText = conn is SQLiteConnection
                                ? "SELECT name FROM sqlite_master WHERE type = 'table' AND name NOT LIKE 'sqlite_%'"
                                : "SELECT TABLE_NAME FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_TYPE = 'BASE TABLE'";
                            using (DbDataReader rdr = cmd.ExecuteReader())
                            {
                                while (rdr.Read())
                                    ret.Add(rdr.GetString(0));
                            }
                        }
                    }
                }
                // Sorted by ordinal comparison, ignoring case.
                ret.Sort(StringComparer.OrdinalIgnoreCase);
            }
            catch (Exception ex)
            {
                // Null rather than a partial list, so callers can tell an unreadable schema from
                // an empty database.
                ret = null;
                gLogs.WriteToLog(ref ex, false, "");
            }
            return ret;
        }

        /// <summary>
        /// One row per column of a table: [i,0] table, [i,1] column, [i,2] custom field type,
        /// [i,3] max length, [i,4] "", [i,5] "x". Null when the table can't be read.
        /// </summary>
        internal static object[,] ReadFieldNames(string connStr, string tableName)
        {
            // WHERE 1 = 0 returns no rows, but Fill still creates the result's columns, so the
            // column names and types can be read without loading data.
            DataTable dt = ReadDataTable(connStr, "SELECT * FROM " + BracketName(tableName) + " WHERE 1 = 0", "", tableName);
            if (dt == null)
                return null;
            var ret = new object[dt.Columns.Count, 6];
            for (int i = 0; i < dt.Columns.Count; i++)
            {
                ret[i, 0] = tableName;
                ret[i, 1] = dt.Columns[i].ColumnName;
                // The .NET type name, such as "System.String", is mapped to the design type code.
                ret[i, 2] = mData.TranslateSystemTypeToCustom(dt.Columns[i].DataType.ToString());
                ret[i, 3] = dt.Columns[i].MaxLength;
                ret[i, 4] = "";
                ret[i, 5] = "x";
            }
            return ret;
        }

        private static string BracketName(string name)
        {
            name = name.Trim();
            // Doubling "]" keeps a name containing it inside one bracketed identifier: Order]X
            // becomes [Order]]X]. A name that already starts with "[" is taken as quoted and left
            // unchanged.
            return name.StartsWith("[") ? name : "[" + name.Replace("]", "]]") + "]";
        }

        /// <summary>
        /// The column definition of a design field for the kind of database.
        /// </summary>
        private static string ColumnSQL(string fldType, string fldLength, string dbType)
        {
            // A blank or non-numeric length becomes 0, which selects the unbounded text types
            // below.
            int len = Versioned.IsNumeric(fldLength) ? Conversions.ToInteger(fldLength) : 0;
            // The type is trimmed and upper-cased before it is matched against mData's FLDTYPE
            // constants. Anything unmatched falls to each branch's text default.
            string t = (fldType ?? "").Trim().ToUpper();
            // Excel sources use the same column types as Access.
            if (dbType == mData.FileTypeAccess || dbType == mData.FileTypeExcel)
            {
                switch (t)
                {
                    // Example: VARCHAR of length 50 gives TEXT(50), while length 300 or 0 gives
                    // MEMO.
                    case mData.FLDTYPE_VARCHAR: return len > 0 && len <= 255 ? "TEXT(" + len.ToString() + ")" : "MEMO";
                    case mData.FLDTYPE_MEMO: return "MEMO";
                    case mData.FLDTYPE_INT: case mData.FLDTYPE_BIGINT: return "INTEGER";
                    case mData.FLDTYPE_NUMERIC: case mData.FLDTYPE_DECIMAL: case mData.FLDTYPE_FLOAT: return "DOUBLE";
                    case mData.FLDTYPE_BIT: return "YESNO";
                    case mData.FLDTYPE_DATE: return "DATETIME";
                    case mData.FLDTYPE_IMAGE: return "LONGBINARY";
                    default: return "MEMO";
                }
            }
            if (dbType == mData.FileTypeSQL || dbType == mData.FileTypeSQLEXP)
            {
                switch (t)
                {
                    // Example: VARCHAR of length 50 gives VARCHAR(50), while 9000 or 0 gives
                    // VARCHAR(MAX).
                    case mData.FLDTYPE_VARCHAR: return len > 0 && len <= 8000 ? "VARCHAR(" + len.ToString() + ")" : "VARCHAR(MAX)";
                    case mData.FLDTYPE_MEMO: return "VARCHAR(MAX)";
                    case mData.FLDTYPE_NUMERIC: case mData.FLDTYPE_DECIMAL: return "DECIMAL(19,6)";
                    case mData.FLDTYPE_INT: case mData.FLDTYPE_BIGINT: case mData.FLDTYPE_FLOAT: case mData.FLDTYPE_BIT:
                    // For these codes the upper-cased design type itself becomes the SQL Server
                    // column type.
                    case mData.FLDTYPE_DATE: case mData.FLDTYPE_IMAGE: return t;
                    default: return "VARCHAR(MAX)";
                }
            }
            // SQLite: declared types that System.Data.SQLite reads back as the types of
            // mData.TranslateCustomTypeToSystem (INT as Int32, NUMERIC as Decimal, DATETIME as DateTime)
            switch (t)
            {
                // Any positive length is written into the declared type. A length of 0 gives plain
                // TEXT.
                case mData.FLDTYPE_VARCHAR: return len > 0 ? "VARCHAR(" + len.ToString() + ")" : "TEXT";
                case mData.FLDTYPE_INT: case mData.FLDTYPE_BIGINT: case mData.FLDTYPE_NUMERIC: case mData.FLDTYPE_DATE: return t;
                case mData.FLDTYPE_DECIMAL: return "NUMERIC";
                case mData.FLDTYPE_FLOAT: return "REAL";
                case mData.FLDTYPE_BIT: return "BOOLEAN";
                case mData.FLDTYPE_IMAGE: return "BLOB";
                default: return "TEXT";
            }
        }

        /// <summary>
        /// Creates a table from its design (KeyID the primary key) when it is missing, and adds the
        /// design's fields that an existing table lacks. tableChanged tells whether either happened.
        /// </summary>
        internal static bool ValidateTable(ref bool tableChanged, string connStr, string tableName, string fldNames, string fldTypes, string fldLengths,
            bool createIfMissing = true, bool addMissingFields = true)
        {
            try
            {
                // connStr is passed by ref, and the calls below use connStr as that call leaves
                // it.
                string dbType = mData.DatabaseTypeFromConnectionString(ref connStr);
                ArrayList tables = ReadTableNames(connStr);
                // The table list could not be read, so false is returned and nothing is changed.
                if (tables == null)
                    return false;
                // The three lists line up by index. When types or lengths are shorter, the missing
                // entries are passed as "" and get the default column type. Example: names
                // "KeyID|Name" with types "VARCHAR" give Name the default.
                string[] names = fldNames.Split('|');
                string[] types = fldTypes.Split('|');
                string[] lengths = fldLengths.Split('|');
                bool exists = false;
                foreach (string t in tables)
                {
                    if (string.Equals(t, tableName, StringComparison.OrdinalIgnoreCase))
                        exists = true;
                }
                if (!exists)
                {
                    if (!createIfMissing)
                        return false;
                    var cols = new System.Collections.Generic.List<string>();
                    for (int i = 0; i < names.Length; i++)
                    {
                        // Empty names, as from "a||b" or a trailing "|", are skipped.
                        if (names[i].Length == 0)
                            continue;
                        string col = BracketName(names[i]) + " " + ColumnSQL(i < types.Length ? types[i] : "", i < lengths.Length ? lengths[i] : "", dbType);
                        // Only a field named like mData.FLD_KEYID, ignoring case, becomes the
                        // primary key.
                        if (string.Equals(names[i], mData.FLD_KEYID, StringComparison.OrdinalIgnoreCase))
                            col = col + " NOT NULL PRIMARY KEY";
                        cols.Add(col);
                    }
                    // The whole table is created by one statement. On failure, false is returned
                    // and tableChanged stays as it was.
                    if (ExecuteUpdateQuery(connStr, "CREATE TABLE " + BracketName(tableName) + " (" + string.Join(", ", cols) + ")", true) < 0)
                        return false;
                    tableChanged = true;
                }
                else if (addMissingFields)
                {
                    DataTable dt = ReadDataTable(connStr, "SELECT * FROM " + BracketName(tableName) + " WHERE 1 = 0", "", tableName);
                    if (dt == null)
                        return false;
                    // SQL Server takes ALTER TABLE ... ADD, while Access, Excel and SQLite take
                    // ADD COLUMN.
                    string addWord = dbType == mData.FileTypeSQL || dbType == mData.FileTypeSQLEXP ? " ADD " : " ADD COLUMN ";
                    for (int i = 0; i < names.Length; i++)
                    {
                        if (names[i].Length == 0 || dt.Columns.Contains(names[i]))
                            continue;
                        string sql = "ALTER TABLE " + BracketName(tableName) + addWord + BracketName(names[i]) + " " +
                            ColumnSQL(i < types.Length ? types[i] : "", i < lengths.Length ? lengths[i] : "", dbType);
                        // Each column is added by its own statement. If a later one fails, columns
                        // already added remain and tableChanged is already true.
                        if (ExecuteUpdateQuery(connStr, sql, true) < 0)
                            return false;
                        tableChanged = true;
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex, true, "");
                return false;
            }
        }

        /// <summary>
        /// On SQL Server, makes sure the procedure the query builder reads a table's columns through
        /// (gDataSQL.SP_READBYTBL) exists. Other databases need none.
        /// </summary>
        internal static bool ValidateTableStoredProcs(string connStr, string navFlds, string tableName, bool tableChanged)
        {
            if (!mData.IsConnStrSQL(connStr))
                return true;
            // The procedure is created only when OBJECT_ID finds none, so an existing one is left
            // as it is. Inside EXEC's string literal the quotes are doubled. QUOTENAME brackets
            // the table name, and the procedure returns the table's first row.
            string sql = "IF OBJECT_ID(N'" + gDataSQL.SP_READBYTBL + "', N'P') IS NULL EXEC(N'CREATE PROCEDURE [" + gDataSQL.SP_READBYTBL +
                "] @TableName NVARCHAR(128) AS BEGIN SET NOCOUNT ON; DECLARE @sql NVARCHAR(MAX) = N''SELECT TOP 1 * FROM '' + QUOTENAME(@TableName); EXEC sp_executesql @sql; END')";
            // Errors are logged without a message. ExecuteUpdateQuery gives 0 or more on success
            // and -1 on failure.
            return ExecuteUpdateQuery(connStr, sql, false) >= 0;
        }

        // a row value as a parameter of its design type: empty or unreadable numbers and dates are NULL
        private static object ParamValue(object value, string fldType)
        {
            if (value == null || value is DBNull)
                return DBNull.Value;
            // Values that are not strings go through unchanged, since they already carry their own
            // type.
            if (!(value is string))
                return value;
            string s = ((string)value).Trim();
            Type t = mData.TranslateCustomTypeToSystem(fldType);
            if (t == typeof(DateTime))
                return Information.IsDate(s) ? (object)Conversions.ToDate(s) : DBNull.Value;
            if (t == typeof(int) || t == typeof(long) || t == typeof(decimal) || t == typeof(double))
                return Versioned.IsNumeric(s) ? (object)Conversions.ToDecimal(s) : DBNull.Value;
            if (t == typeof(bool))
                return s.Length == 0 ? DBNull.Value : (object)(s == "1" || s.ToLower() == "yes" || s.ToLower() == "true");
            // Other types get the original string, not the trimmed one.
            return value;
        }

        /// <summary>
        /// Inserts (isNewRecord) or updates a row by its KeyID, writing the design's fields that the
        /// row holds. A new row without a key gets one. Returns the rows written, or -1 on an error.
        /// </summary>
        internal static int SaveDataRow(ref DataRow dRow, string connStr, string tableName, string fldNames, string fldTypes, bool isNewRecord, bool promptUser)
        {
            int ret = 0;
            try
            {
                string keyFld = mData.FLD_KEYID;
                bool hasKey = dRow.Table.Columns.Contains(keyFld);
                // DBNull converts to "", so a null key also counts as empty. The new ID is written
                // into dRow itself, so the caller sees it.
                if (isNewRecord && hasKey && dRow[keyFld].ToString().Length == 0)
                    dRow[keyFld] = mData.CreateUniqueID();
                string[] names = fldNames.Split('|');
                string[] types = fldTypes.Split('|');
                using (DbConnection conn = OpenConnection(connStr))
                using (DbCommand cmd = conn.CreateCommand())
                {
                    var cols = new System.Collections.Generic.List<string>();
                    var vals = new System.Collections.Generic.List<string>();
                    for (int i = 0; i < names.Length; i++)
                    {
                        // Skips empty names, names missing from the row's table, and repeats.
                        // Repeats are compared in bracketed form, with case counted.
                        if (names[i].Length == 0 || !dRow.Table.Columns.Contains(names[i]) || cols.Contains(BracketName(names[i])))
                            continue;
                        // On an update the key is not set. It is only used in the WHERE clause.
                        if (!isNewRecord && string.Equals(names[i], keyFld, StringComparison.OrdinalIgnoreCase))
                            continue;
                        cols.Add(BracketName(names[i]));
                        // The parameter number is the design index, so numbers can have gaps (@p0,
                        // @p2). The SQL uses the returned placeholder, so the gaps do not matter.
                        vals.Add(AddParam(cmd, "@p" + i.ToString(), ParamValue(dRow[names[i]], i < types.Length ? types[i] : "")));
                    }
                    if (isNewRecord)
                        cmd.CommandText = "INSERT INTO " + BracketName(tableName) + " (" + string.Join(", ", cols) + ") VALUES (" + string.Join(", ", vals) + ")";
                    else
                    {
                        var sets = new System.Collections.Generic.List<string>();
                        for (int i = 0; i < cols.Count; i++)
                            sets.Add(cols[i] + " = " + vals[i]);
                        // @key is added after all SET parameters because the WHERE comes after
                        // SET. This keeps OLE DB's positional "?" marks in the right order.
                        string keyParam = AddParam(cmd, "@key", dRow[keyFld].ToString());
                        cmd.CommandText = "UPDATE " + BracketName(tableName) + " SET " + string.Join(", ", sets) + " WHERE " + BracketName(keyFld) + " = " + keyParam;
                    }
                    ret = cmd.ExecuteNonQuery();
                }
                // Zero rows means the UPDATE found no row with this key.
                if (ret == 0 && promptUser)
                    MessageBox.Show("The record was not saved; has another user removed it?", "Record Not Saved", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            catch (Exception ex)
            {
                ret = -1;
                gLogs.WriteToLog(ref ex, promptUser, "SaveDataRow: " + tableName);
            }
            return ret;
        }

        /// <summary>
        /// Runs a query in a transaction that is rolled back and tells the user whether it works
        /// and how many rows it returns.
        /// </summary>
        internal static bool VerifyQuery(string sqlQuery, string connStr, bool showSuccess = true, bool showErrors = true)
        {
            try
            {
                int rows = 0;
                // The query runs inside a transaction that is rolled back, so a statement that
                // changes data is undone after it is tested.
                using (DbConnection conn = OpenConnection(connStr))
                using (DbTransaction tran = conn.BeginTransaction())
                using (DbCommand cmd = conn.CreateCommand())
                {
                    cmd.Transaction = tran;
                    cmd.CommandText = sqlQuery;
                    using (DbDataReader rdr = cmd.ExecuteReader())
                    {
                        // Only the rows of the first result set are counted, since NextResult is
                        // not called.
                        while (rdr.Read())
                            rows = checked(rows + 1);
                    }
                    // The reader is already disposed here, which the rollback needs, because the
                    // connection cannot take other commands while a reader is open.
                    tran.Rollback();
                }
                if (showSuccess)
                    MessageBox.Show("The query is valid and returns " + rows.ToString() + " row(s).", "Query Verified", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return true;
            }
            catch (Exception ex)
            {
                // Failures are only shown in a message and are not written through gLogs. The
                // transaction, never committed, is rolled back as it is disposed.
                if (showErrors)
                    MessageBox.Show("The query failed:" + Environment.NewLine + Environment.NewLine + ex.Message, "Query Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
        }
    }
}
