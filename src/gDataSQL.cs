using System;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace BaseCode6
{
    /// <summary>
    /// SQL Server only: the stored procedure names the program uses and database creation.
    /// </summary>
    internal static class gDataSQL
    {
        // returns the first row of the table named by @TableName (see gData.ValidateTableStoredProcs)
        internal const string SP_READBYTBL = "sp_ReadByTbl";

        /// <summary>
        /// Creates the database on the server of the connection string. True when it was created,
        /// or already exists and the user (when asked) wants to use it.
        /// </summary>
        internal static bool CreateDatabase(string connStr, string databaseName, string serverName, bool promptUser)
        {
            try
            {
                var b = new SqlConnectionStringBuilder(connStr) { InitialCatalog = "master" };
                if (serverName.Length > 0)
                    b.DataSource = serverName;
                using (var conn = new SqlConnection(b.ConnectionString))
                {
                    conn.Open();
                    using (var cmd = new SqlCommand("SELECT COUNT(*) FROM sys.databases WHERE name = @name", conn))
                    {
                        cmd.Parameters.AddWithValue("@name", databaseName);
                        if (Convert.ToInt32(cmd.ExecuteScalar()) > 0)
                        {
                            return !promptUser || MessageBox.Show("The database '" + databaseName + "' already exists on " + b.DataSource + "; do you want to use it?",
                                "Database Exists", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
                        }
                    }
                    using (var cmd = new SqlCommand("CREATE DATABASE [" + databaseName.Replace("]", "]]") + "]", conn))
                        cmd.ExecuteNonQuery();
                }
                if (promptUser)
                    MessageBox.Show("The database '" + databaseName + "' has been created.", "Database Created", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return true;
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex, promptUser, "CreateDatabase: " + databaseName);
                return false;
            }
        }
    }
}
