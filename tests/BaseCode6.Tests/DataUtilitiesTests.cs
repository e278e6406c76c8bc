/*
 * Tests for the Script Manager, the Query Builder, the query prompt and the Copy SQL Database
 * dialog, plus the query helpers in mData. Most tests start from NewDatabase, which opens a fresh
 * SQLite database holding three Inventory rows and records its folder in the shared _folder field.
 * The dialogs are driven without a user: private click handlers and fields are reached by
 * reflection. TestEnv.WithUser runs an action while answering message boxes with the given
 * DialogResult, and passes each form to an optional handler. The tests compare its returned list
 * with expected captions such as "Run Query?".
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace BaseCode6.Tests
{
    // Data Utilities: J6 Script Manager, J7 Query Builder, dlgQryPrompt, J8 Copy SQL Database, and their query rules
    public class DataUtilitiesTests
    {
        /// <summary>
        /// Set by each NewDatabase call and read later in the same test to place other.db, list.txt
        /// and the copy scripts; xUnit runs the tests of one class one after another, so tests do
        /// not overwrite it while it is in use.
        /// </summary>
        private static string _folder;

        // a new settings folder and SQLite database with an Inventory table of three rows
        private static string NewDatabase()
        {
            _folder = TestEnv.NewFolder();
            Assert.True(gBase.OpenDatabase(Path.Combine(_folder, "test.db")));
            string conn = mData.CurrentConnectionString;
            // A CREATE TABLE affects no rows, so this only checks that the call did not fail;
            // EditDate is left null until the @NOW tests write to it.
            Assert.True(gData.ExecuteUpdateQuery(conn, "CREATE TABLE Inventory (KeyID VARCHAR(50), IsDeleted VARCHAR(4), Location_Name VARCHAR(50), " +
                "Category_1 VARCHAR(50), Number_of_Items INT, EditDate NUMERIC)") >= 0);
            // The seed rows every test relies on: K1 Garage/Tools/3, K2 Attic/Books/1 and K3
            // Basement/Tools/5, all with IsDeleted 'No'.
            Assert.Equal(3, gData.ExecuteUpdateQuery(conn, "INSERT INTO Inventory (KeyID, IsDeleted, Location_Name, Category_1, Number_of_Items) VALUES " +
                "('K1', 'No', 'Garage', 'Tools', 3), ('K2', 'No', 'Attic', 'Books', 1), ('K3', 'No', 'Basement', 'Tools', 5)"));
            return conn;
        }

        // the handler a button or menu item calls
        private static void Click(object target, string handler) =>
            target.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, new object[] { null, EventArgs.Empty });

        /// <summary>
        /// Sets a private instance field; as with Click, a wrong name makes GetField return null
        /// and the call fails with a NullReferenceException.
        /// </summary>
        private static void SetField(object target, string field, object value) =>
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);

        /// <summary>
        /// The where text is appended as it stands, so "1 = 1" counts every row.
        /// </summary>
        private static int Rows(string conn, string where) => gData.ReadDataTable(conn, "SELECT * FROM Inventory WHERE " + where).Rows.Count;

        /// <summary>
        /// The script runs through the Run button's handler, and the text it leaves in txtResults
        /// is returned for the test to compare.
        /// </summary>
        private static string RunScript(dlgScriptMgr dlg, string script)
        {
            dlg.txtScript.Text = script;
            Click(dlg, "btnRun_Click");
            return dlg.txtResults.Text;
        }

        private static dlgScriptMgr NewScriptManager(string conn)
        {
            var dlg = new dlgScriptMgr();
            // Points the dialog's private connection at the test database before any script is
            // run.
            SetField(dlg, "_currentConn", conn);
            return dlg;
        }

        private static dlgWorksheet TakeWorksheet(string tableName)
        {
            // Query results open as a separate worksheet form named "Worksheet_" plus the table;
            // null when none is open.
            dlgWorksheet ws = Application.OpenForms.OfType<dlgWorksheet>().FirstOrDefault(f => f.Name == "Worksheet_" + tableName);
            // Closed here so that a later check, such as the cancelled prompt test, cannot find a
            // worksheet left open by an earlier run.
            ws?.Close();
            return ws;
        }

        [Fact]
        public void ScriptManagerSelectShowsRowsInWorksheet()
        {
            string conn = NewDatabase();
            using (dlgScriptMgr dlg = NewScriptManager(conn))
                Assert.Equal("3 Rows Found", RunScript(dlg, "SELECT * FROM Inventory"));
            dlgWorksheet ws = TakeWorksheet("Inventory");
            Assert.NotNull(ws);
            Assert.Equal("Query Results for Inventory", ws.Text);
            Assert.Equal(3, ws.Sheet.CurrentData.Rows.Count);
        }

        [Fact]
        public void ScriptManagerUpdateGivesCountAndRunsOnlyWhenConfirmed()
        {
            string conn = NewDatabase();
            using (dlgScriptMgr dlg = NewScriptManager(conn))
            {
                string upd = "UPDATE Inventory SET Category_1 = 'Hardware' WHERE Category_1 = 'Tools'";
                string res = "";
                // Answering No to "Run Query?" leaves only the test run: 2 rows (K1 and K3) match
                // Tools, and none are changed.
                Assert.Equal(new[] { "Run Query?" }, TestEnv.WithUser(() => res = RunScript(dlg, upd), DialogResult.No));
                Assert.Equal("2 Record(s) Tested.", res);
                Assert.Equal(0, Rows(conn, "Category_1 = 'Hardware'"));
                TestEnv.WithUser(() => res = RunScript(dlg, upd), DialogResult.Yes);
                // With Yes the same two rows are updated, so exactly 2 rows then read 'Hardware'.
                Assert.Equal("Results = 2 Record(s) Updated" + Environment.NewLine + "Query Successful!", res);
                Assert.Equal(2, Rows(conn, "Category_1 = 'Hardware'"));
                // the test run is rolled back, so a confirmed INSERT adds its row once
                TestEnv.WithUser(() => RunScript(dlg, "INSERT INTO Inventory (KeyID, IsDeleted) VALUES ('K4', 'No')"), DialogResult.Yes);
                Assert.Equal(4, Rows(conn, "1 = 1"));
            }
        }

        [Fact]
        public void QueryBuilderBuildsSqlForTableFieldsFilterAndSort()
        {
            string conn = NewDatabase();
            string query = "", tableName = "", fieldType = "";
            bool ok = false;
            // Unhandled message boxes get Cancel; the handler acts only on the Query Builder form
            // and returns false for any other form.
            TestEnv.WithUser(() => ok = mData.ShowQueryBuilder(ref query, ref tableName, ref fieldType, mData.CurrentDatabaseType, conn), DialogResult.Cancel, f =>
            {
                if (!(f is QueryBuilderDialog qb))
                    return false;
                qb.cboMasterTbl.Text = "Inventory";
                qb.lstMasterFlds.SetItemChecked(qb.lstMasterFlds.Items.IndexOf("Location_Name"), true);
                qb.lstMasterFlds.SetItemChecked(qb.lstMasterFlds.Items.IndexOf("Number_of_Items"), true);
                qb.cboWhereFlds.Text = "[Inventory].Number_of_Items";
                qb.cboOps.Text = ">";
                qb.txtWhere.Text = "2";
                Click(qb, "btnWhereAdd_Click");
                qb.cboOrderFlds.Text = "[Inventory].Location_Name";
                qb.cboDir.Text = "DESC";
                Click(qb, "btnOrderAdd_Click");
                Click(qb, "btnCreateSelect_Click");
                Click(qb, "btnOK_Click");
                return true;
            });
            Assert.True(ok);
            // The user's filter is wrapped in parentheses and IsDeleted = 'No' is ANDed after it.
            // The expected text keeps two spaces before ORDER BY.
            Assert.Equal("SELECT [Inventory].Location_Name, [Inventory].Number_of_Items FROM [Inventory] WHERE ([Inventory].Number_of_Items > 2) AND " +
                "[Inventory].IsDeleted = 'No'  ORDER BY [Inventory].Location_Name DESC", query);
            Assert.Equal("Inventory", tableName);
            // One type per checked field, in the order they were checked, joined by '|'.
            Assert.Equal("VARCHAR|INT", fieldType);
            DataTable dt = gData.ReadDataTable(conn, query);
            // Number_of_Items > 2 keeps K1 (3) and K3 (5) and drops K2 (1); DESC on Location_Name
            // puts Garage before Basement.
            Assert.Equal(new[] { "Garage", "Basement" }, dt.Rows.Cast<DataRow>().Select(r => r[0].ToString()).ToArray());
        }

        // the Query Builder on Inventory: masterFields checked, the WHERE entries (field, operator, value,
        // connector) added in turn, then act on the dialog, SELECT and OK
        private static string BuildQuery(string conn, string master, string[] masterFields, string[][] where, Action<QueryBuilderDialog> act = null)
        {
            string query = "", tableName = "", fieldType = "";
            bool ok = false;
            // Same flow as the test above, with the table, fields and filters as parameters; any
            // message box raised on the way is answered Cancel.
            TestEnv.WithUser(() => ok = mData.ShowQueryBuilder(ref query, ref tableName, ref fieldType, mData.CurrentDatabaseType, conn), DialogResult.Cancel, f =>
            {
                if (!(f is QueryBuilderDialog qb))
                    return false;
                qb.cboMasterTbl.Text = master;
                foreach (string fld in masterFields)
                    qb.lstMasterFlds.SetItemChecked(qb.lstMasterFlds.Items.IndexOf(fld), true);
                foreach (string[] w in where)
                {
                    qb.cboWhereFlds.Text = w[0];
                    qb.cboOps.Text = w[1];
                    qb.txtWhere.Text = w[2];
                    // The fourth entry is the connector to the previous filter; the first entry
                    // passes "" because nothing comes before it.
                    qb.cboAndOr.Text = w[3];
                    Click(qb, "btnWhereAdd_Click");
                }
                act?.Invoke(qb);
                Click(qb, "btnCreateSelect_Click");
                Click(qb, "btnOK_Click");
                return true;
            });
            Assert.True(ok);
            return query;
        }

        private static string[] Read(string conn, string query)
        {
            DataTable dt = null;
            // Message boxes raised while reading are answered OK, so a failing query yields null
            // and fails the NotNull check rather than blocking the test.
            TestEnv.WithUser(() => dt = gData.ReadDataTable(conn, query), DialogResult.OK);
            Assert.NotNull(dt);
            // Only the first column of each row is returned.
            return dt.Rows.Cast<DataRow>().Select(r => r[0].ToString()).ToArray();
        }

        [Fact]
        public void QueryBuilderOrEntryMovedFirstKeepsDeletedRowsOut()
        {
            string conn = NewDatabase();
            // K2 (Attic) is now deleted, so a correct query must not return it even though the
            // filter names Attic.
            Assert.Equal(1, gData.ExecuteUpdateQuery(conn, "UPDATE Inventory SET IsDeleted = 'Yes' WHERE KeyID = 'K2'"));
            string query = BuildQuery(conn, "Inventory", new[] { "Location_Name" }, new[]
            {
                new[] { "[Inventory].Location_Name", "=", "Garage", "" },
                new[] { "[Inventory].Location_Name", "=", "Attic", "OR" },
            }, qb =>
            {
                // Selects the second filter, the OR entry for Attic, so that the Up button moves
                // it first.
                qb.lstWhere.SelectedIndex = 1;
                Click(qb, "btnWhereUp_Click");
            });
            // The OR pair stays inside parentheses after the move. Without them, "Attic OR Garage
            // AND IsDeleted = 'No'" would bind the AND to Garage only and bring back the deleted
            // Attic row.
            Assert.Equal("SELECT [Inventory].Location_Name FROM [Inventory] WHERE ([Inventory].Location_Name = 'Attic'  OR " +
                "[Inventory].Location_Name = 'Garage') AND [Inventory].IsDeleted = 'No'", query);
            Assert.Equal(new[] { "Garage" }, Read(conn, query));
        }

        [Fact]
        public void QueryBuilderQuotesATextValueOfABracketedColumn()
        {
            string conn = NewDatabase();
            Assert.True(gData.ExecuteUpdateQuery(conn, "CREATE TABLE Rooms (KeyID VARCHAR(50), IsDeleted VARCHAR(4), [Room Name] VARCHAR(50))") >= 0);
            Assert.Equal(2, gData.ExecuteUpdateQuery(conn, "INSERT INTO Rooms VALUES ('R1', 'No', 'Den'), ('R2', 'No', 'Hall')"));
            // The field is written with brackets because its name holds a space; the value Den
            // must still be quoted as text.
            string query = BuildQuery(conn, "Rooms", new[] { "[Room Name]" }, new[] { new[] { "[Rooms].[Room Name]", "=", "Den", "" } });
            Assert.Equal("SELECT [Rooms].[Room Name] FROM [Rooms] WHERE ([Rooms].[Room Name] = 'Den') AND [Rooms].IsDeleted = 'No'", query);
            Assert.Equal(new[] { "Den" }, Read(conn, query));
        }

        [Fact]
        public void QueryBuilderDefaultJoinLeavesDeletedDetailRowsOut()
        {
            string conn = NewDatabase();
            Assert.True(gData.ExecuteUpdateQuery(conn, "CREATE TABLE Notes (KeyID VARCHAR(50), IsDeleted VARCHAR(4), Inventory_KeyID VARCHAR(50), Note VARCHAR(50))") >= 0);
            // N2 is marked deleted, so only N1 ('oiled', on K1 Garage) should take part in the
            // join.
            Assert.Equal(2, gData.ExecuteUpdateQuery(conn, "INSERT INTO Notes VALUES ('N1', 'No', 'K1', 'oiled'), ('N2', 'Yes', 'K1', 'sold')"));
            string query = BuildQuery(conn, "Inventory", new[] { "Location_Name" }, new string[0][], qb =>
            {
                qb.cboDetailTbl.Text = "Notes";
                qb.lstDetailFlds.SetItemChecked(qb.lstDetailFlds.Items.IndexOf("Note"), true);
            });
            // The default join is INNER on the master KeyID and the detail's Inventory_KeyID, and
            // both tables get their own IsDeleted = 'No' condition.
            Assert.Equal("SELECT [Inventory].Location_Name, [Notes].Note FROM [Inventory] INNER JOIN [Notes] ON [Inventory].KeyID=[Notes].Inventory_KeyID " +
                "WHERE [Inventory].IsDeleted = 'No' AND [Notes].IsDeleted = 'No'", query);
            // K2 and K3 have no notes and drop out of the inner join; the deleted note N2 is
            // filtered, which leaves one Garage row.
            Assert.Equal(new[] { "Garage" }, Read(conn, query));
        }

        [Fact]
        public void QueryPromptFillsTextTokenAndCancelLeavesQueryUnrun()
        {
            string conn = NewDatabase();
            string query = "SELECT * FROM Inventory WHERE Category_1 = '@TEXT'";
            bool ok = false;
            var choices = new List<string>();
            List<string> captions = TestEnv.WithUser(() =>
            {
                using (var dlg = new dlgQryPrompt())
                    ok = dlg.PromptUserWithQuery(ref query, conn, mData.FileTypeSQLite, "");
            }, DialogResult.Cancel, f =>
            {
                if (!(f is dlgQryPrompt qp))
                    return false;
                choices.AddRange(qp.ComboBox1.Items.Cast<object>().Select(o => o.ToString()));
                qp.ComboBox1.Text = "Books";
                Click(qp, "btnOK_Click");
                return true;
            });
            Assert.True(ok);
            // The combo lists the distinct values of Category_1 in sorted order, so Tools appears
            // once although two rows hold it.
            Assert.Equal(new[] { "Books", "Tools" }, choices);
            Assert.Equal("SELECT * FROM Inventory WHERE Category_1 = 'Books'", query);
            // through the Script Manager: the prompt comes first, and cancelling it runs nothing
            using (dlgScriptMgr mgr = NewScriptManager(conn))
                captions = TestEnv.WithUser(() => RunScript(mgr, "SELECT * FROM Inventory WHERE Category_1 = '@TEXT'"), DialogResult.Cancel);
            // Cancelling the prompt must stop the script: one caption only, and no worksheet
            // opened.
            Assert.Single(captions);
            Assert.Null(TakeWorksheet("Inventory"));
        }

        [Fact]
        public void QueryPromptForLikeTakesTheTextBoxShown()
        {
            string conn = NewDatabase();
            string query = "SELECT * FROM Inventory WHERE Location_Name LIKE '%@TEXT%'";
            bool ok = false;
            TestEnv.WithUser(() =>
            {
                using (var dlg = new dlgQryPrompt())
                    ok = dlg.PromptUserWithQuery(ref query, conn, mData.FileTypeSQLite, "");
            }, DialogResult.Cancel, f =>
            {
                if (!(f is dlgQryPrompt qp)) return false;
                qp.TextBox1.Text = "arag";
                // Posted with BeginInvoke so that OK is clicked from the prompt's own message loop
                // after the form is shown, not from inside the handler.
                qp.BeginInvoke((Action)(() => Click(qp, "btnOK_Click")));
                return true;
            });
            Assert.True(ok);
            // '%@TEXT%' becomes '%arag%', which matches only Garage.
            Assert.Equal(new[] { "Garage" }, gData.ReadDataTable(conn, query).Rows.Cast<DataRow>().Select(r => r["Location_Name"].ToString()).ToArray());
        }

        // the prompt as the Script Manager opens it; fill runs posted, so that the message boxes it raises are
        // answered, and a prompt that fill leaves open is cancelled. The query filled in, or null.
        private static string AskPrompt(string conn, string query, Action<dlgQryPrompt> fill, out List<string> captions)
        {
            bool ok = false;
            captions = TestEnv.WithUser(() =>
            {
                using (var dlg = new dlgQryPrompt())
                    ok = dlg.PromptUserWithQuery(ref query, conn, mData.FileTypeSQLite, "");
            }, DialogResult.OK, f =>
            {
                if (!(f is dlgQryPrompt qp)) return false;
                qp.BeginInvoke((Action)(() =>
                {
                    fill(qp);
                    // If fill did not end with an accepted OK, Cancel closes the modal prompt so
                    // that the test does not hang.
                    if (qp.DialogResult != DialogResult.OK) Click(qp, "btnCancel_Click");
                }));
                return true;
            });
            // Null marks a cancelled or refused prompt; Locations then fails on it.
            return ok ? query : null;
        }

        private static string[] Locations(string conn, string query)
        {
            Assert.NotNull(query);
            return gData.ReadDataTable(conn, query).Rows.Cast<DataRow>().Select(r => r["Location_Name"].ToString()).ToArray();
        }

        [Fact]
        public void QueryPromptTakesAFieldCorrectedAfterARefusedOk()
        {
            string conn = NewDatabase();
            string query = AskPrompt(conn, "SELECT * FROM Inventory WHERE Category_1 = '@TEXT-OR' AND Number_of_Items > @NUMBER", qp =>
            {
                // The second token, @NUMBER, gets its own text box inside Panel1, found by name.
                var number = (TextBox)qp.Panel1.Controls["TextBox2"];
                number.Text = "x";
                Click(qp, "btnOK_Click");
                number.Text = "2";
                Click(qp, "btnOK_Click");
            }, out List<string> captions);
            // "x" is refused once as not a number; the corrected value 2 is then accepted without
            // a second warning.
            Assert.Equal(1, captions.Count(c => c == "Invalid Entry"));
            // With Number_of_Items > 2, the result is K1 Garage (3) and K3 Basement (5).
            Assert.Equal(new[] { "Garage", "Basement" }, Locations(conn, query));
        }

        [Fact]
        public void QueryPromptListWantsACheckedItemAndWithoutValuesTakesTheTextBox()
        {
            string conn = NewDatabase();
            string query = AskPrompt(conn, "SELECT * FROM Inventory WHERE Category_1 = '@TEXT-OR'", qp =>
            {
                // With every item unchecked, the first OK must be refused with "Invalid Entry".
                for (int i = 0; i < qp.CheckedListBox1.Items.Count; i++)
                    qp.CheckedListBox1.SetItemChecked(i, false);
                Click(qp, "btnOK_Click");
                qp.CheckedListBox1.SetItemChecked(qp.CheckedListBox1.Items.IndexOf("Books"), true);
                Click(qp, "btnOK_Click");
            }, out List<string> captions);
            Assert.Equal(1, captions.Count(c => c == "Invalid Entry"));
            // Only Books is checked, and only K2 Attic has Books.
            Assert.Equal(new[] { "Attic" }, Locations(conn, query));
            // a table with no values yet: the text box is shown instead of the list, and read
            gData.ExecuteUpdateQuery(conn, "DELETE FROM Inventory");
            query = AskPrompt(conn, "SELECT * FROM Inventory WHERE Category_1 = '@TEXT-OR'", qp =>
            {
                qp.TextBox1.Text = "Tools";
                Click(qp, "btnOK_Click");
            }, out captions);
            // A single typed value replaces the token as one quoted string.
            Assert.Equal("SELECT * FROM Inventory WHERE Category_1 = 'Tools'", query);
        }

        [Fact]
        public void QueryPromptReadsValuesOfBracketedFieldAndMinMaxOfAnotherDatabase()
        {
            string conn = NewDatabase();
            var choices = new List<string>();
            string query = AskPrompt(conn, "SELECT * FROM Inventory WHERE [Category_1] = '@TEXT'", qp =>
            {
                choices.AddRange(qp.ComboBox1.Items.Cast<object>().Select(o => o.ToString()));
                qp.ComboBox1.Text = "Books";
                Click(qp, "btnOK_Click");
            }, out List<string> captions);
            // A field written in brackets still yields its distinct values.
            Assert.Equal(new[] { "Books", "Tools" }, choices);
            Assert.Equal(new[] { "Attic" }, Locations(conn, query));
            // a database other than the one open, whose table has no IsDeleted: the range is filled with its MIN and MAX
            string other = mData.CreateConnectionString(Path.Combine(_folder, "other.db"));
            gData.ExecuteUpdateQuery(other, "CREATE TABLE Items (Qty INT)");
            gData.ExecuteUpdateQuery(other, "INSERT INTO Items (Qty) VALUES (4), (2), (9)");
            var range = new List<string>();
            query = AskPrompt(other, "SELECT * FROM Items WHERE Qty >= @NUMBER AND Qty <= @NUMBER", qp =>
            {
                // Two @NUMBER tokens give TextBox1 and TextBox2, read before OK to see how they
                // were prefilled.
                range.Add(qp.Panel1.Controls["TextBox1"].Text);
                range.Add(qp.Panel1.Controls["TextBox2"].Text);
                Click(qp, "btnOK_Click");
            }, out captions);
            // From Qty values 4, 2 and 9, the boxes show MIN 2 and MAX 9, and OK substitutes them
            // in token order.
            Assert.Equal(new[] { "2", "9" }, range);
            Assert.Equal("SELECT * FROM Items WHERE Qty >= 2 AND Qty <= 9", query);
        }

        [Fact]
        public void QueryPromptDatesWeekWithoutTablePrefixAndDateTextOnSqlite()
        {
            string conn = NewDatabase();
            gData.ExecuteUpdateQuery(conn, "CREATE TABLE Purchases (KeyID VARCHAR(50), IsDeleted VARCHAR(4), Location_Name VARCHAR(50), Purchase_Date DATETIME)");
            gData.ExecuteUpdateQuery(conn, "INSERT INTO Purchases VALUES ('P1', 'No', 'Garage', '2026-12-05 00:00:00'), ('P2', 'No', 'Attic', '2026-12-06 00:00:00'), " +
                "('P3', 'No', 'Basement', '2026-12-12 00:00:00'), ('P4', 'No', 'Shed', '2026-12-13 00:00:00')");
            // the week (Sun-Sat) of Wednesday 9 December 2026 on a field written without its table
            string query = AskPrompt(conn, "SELECT * FROM Purchases WHERE Purchase_Date >= @WEEK-SUNDAY", qp =>
            {
                qp.TextBox1.Text = "2026-12-09";
                Click(qp, "btnOK_Click");
            }, out List<string> captions);
            // The week is Sunday 6 to Saturday 12 December: Attic (6th) and Basement (12th) fall
            // in it, while Garage (5th) and Shed (13th) fall outside.
            Assert.Equal(new[] { "Attic", "Basement" }, Locations(conn, query));
            query = AskPrompt(conn, "SELECT * FROM Purchases WHERE Purchase_Date = '@DATETEXT'", qp =>
            {
                // The date is typed in the current culture's short form.
                qp.ComboBox1.Text = new DateTime(2026, 12, 12).ToShortDateString();
                Click(qp, "btnOK_Click");
            }, out captions);
            // The date reaches the query in the SQLite text form the rows were stored with, so the
            // equality matches Basement.
            Assert.Equal("SELECT * FROM Purchases WHERE Purchase_Date = '2026-12-12 00:00:00'", query);
            Assert.Equal(new[] { "Basement" }, Locations(conn, query));
        }

        [Fact]
        public void CopySqlDatabaseWritesScriptsAndChecksTarget()
        {
            NewDatabase();
            // The test reads the script file from _folder, so the desktop variable points there;
            // it is cleared after the run.
            Environment.SetEnvironmentVariable("XDG_DESKTOP_DIR", _folder);
            var items = new List<string>();
            List<string> captions = TestEnv.WithUser(() => new dlgCopySQLDB().ShowCopySQLDatabase(), DialogResult.Yes, f =>
            {
                if (!(f is dlgCopySQLDB dlg))
                    return false;
                items.AddRange(dlg.lstTables.Items.Cast<object>().Select(o => o.ToString()));
                // posted, so that the timer is free to answer the message boxes the buttons show
                dlg.BeginInvoke((Action)(() =>
                {
                    // Clicked before a target is set, to raise the "No Target Database" box
                    // checked below.
                    Click(dlg, "btnCreateScripts_Click");       // no target yet
                    // a target on the server, two tables, one with a filter, deleted rows excluded
                    SetField(dlg, "_sourceDBName", "SourceDB");
                    SetField(dlg, "_targetDBName", "TargetDB");
                    dlg.txtTargetDB.Text = "TargetDB";
                    dlg.lstTables.Items.Clear();
                    // An item of the form "table : condition" carries a filter that becomes the
                    // statement's WHERE clause.
                    dlg.lstTables.Items.Add("Inventory : Number_of_Items > 1", true);
                    dlg.lstTables.Items.Add("Inventory_Items", true);
                    dlg.chkExcludeDeleted.Checked = true;
                    Click(dlg, "btnCreateScripts_Click");
                    Click(dlg, "btnOK_Click");
                }));
                return true;
            });
            Environment.SetEnvironmentVariable("XDG_DESKTOP_DIR", null);
            Assert.Contains("Inventory", items);
            Assert.Contains(gBase._tblSysSecurity, items);
            // The second caption collected is the warning from the first click, which had no
            // target.
            Assert.Equal("No Target Database", captions[1]);
            Assert.Contains("Create Scripts?", captions);
            Assert.Contains("Scripts Created", captions);
            // Each checked table gives one SELECT INTO from source to target followed by a blank
            // line. The filter comes first, then IsDeleted = 'No' joined by AND; with no filter,
            // IsDeleted alone forms the WHERE clause.
            Assert.Equal("SELECT * INTO [TargetDB].[dbo].[Inventory] FROM [SourceDB].[dbo].[Inventory] WHERE Number_of_Items > 1 AND IsDeleted = 'No'\r\n\r\n" +
                "SELECT * INTO [TargetDB].[dbo].[Inventory_Items] FROM [SourceDB].[dbo].[Inventory_Items] WHERE IsDeleted = 'No'\r\n\r\n",
                File.ReadAllText(Path.Combine(_folder, "SourceDB_ConvertDBScripts.txt")));
        }

        // the user types path into a file dialog (Mono's) and clicks Open
        private static bool PickFile(Form f, string path)
        {
            var all = new List<Control>();
            // Walks the whole control tree, because the dialog nests its controls inside
            // containers.
            void Walk(Control c) { foreach (Control k in c.Controls) { all.Add(k); Walk(k); } }
            Walk(f);
            // The file name box is taken to be a plain ComboBox, not a subclass, whose text is
            // still empty.
            ComboBox name = all.OfType<ComboBox>().FirstOrDefault(c => c.GetType() == typeof(ComboBox) && c.Text == "");
            // False for a form without such a box, in the same way that the other handlers return
            // false for forms they do not act on.
            if (name == null) return false;
            name.Text = path;
            all.OfType<Button>().First(b => b.Text == "Open").PerformClick();
            return true;
        }

        [Fact]
        public void CopySqlDatabaseOpenedTableListChecksItsTables()
        {
            NewDatabase();
            string list = Path.Combine(_folder, "list.txt");
            // A saved table list naming only Inventory, one name per line.
            File.WriteAllText(list, "Inventory\r\n");
            string[] checkedItems = null;
            List<string> captions = TestEnv.WithUser(() => new dlgCopySQLDB().ShowCopySQLDatabase(), DialogResult.Yes, f =>
            {
                if (!(f is dlgCopySQLDB dlg))
                    return PickFile(f, list);
                dlg.BeginInvoke((Action)(() =>
                {
                    // the box is filled and Inventory has a filter given since the list was saved
                    Click(dlg, "btnAll_Click");
                    // After All checks every table, the Inventory entry is given a filter, so it
                    // no longer equals the saved name.
                    dlg.lstTables.Items[dlg.lstTables.Items.IndexOf("Inventory")] = "Inventory : Number_of_Items > 1";
                    Click(dlg, "btnOpen_Click");
                    checkedItems = dlg.lstTables.CheckedItems.Cast<object>().Select(o => o.ToString()).ToArray();
                    Click(dlg, "btnOK_Click");
                }));
                return true;
            });
            // The captions expected in order: the dialog's own, the file chooser's, then the
            // confirmation before the loaded list replaces the current selection.
            Assert.Equal(new[] { "Copy SQL Database", "Choose Table List", "Update Table Selections?" }, captions);
            // After the list is loaded, only the table named in the file is checked, and it is
            // shown by its plain name.
            Assert.Equal(new[] { "Inventory" }, checkedItems);
        }

        [Fact]
        public void ScriptManagerNowTokenUnderCommaDecimalCulture()
        {
            string conn = NewDatabase();
            CultureInfo culture = CultureInfo.CurrentCulture;
            List<string> captions;
            try
            {
                // German formatting writes the decimal separator as a comma, which could break a
                // number put into SQL text.
                System.Threading.Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
                using (dlgScriptMgr dlg = NewScriptManager(conn))
                    captions = TestEnv.WithUser(() => RunScript(dlg, "UPDATE Inventory SET EditDate = @NOW WHERE KeyID = 'K2'"), DialogResult.Yes);
            }
            finally
            {
                // Restored in finally so that the culture change cannot leak into later tests on
                // this thread.
                System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            }
            Assert.Equal(new[] { "Run Query?" }, captions);
            // Read back with the invariant culture; the stored value must be a number that
            // DateTime.FromOADate turns into a time within the last minute of UTC now.
            double saved = Convert.ToDouble(gData.ReadDataTable(conn, "SELECT EditDate FROM Inventory WHERE KeyID = 'K2'").Rows[0][0], CultureInfo.InvariantCulture);
            Assert.InRange(DateTime.FromOADate(saved), DateTime.UtcNow.AddMinutes(-1), DateTime.UtcNow.AddSeconds(1));
        }

        [Fact]
        public void ReadTableNameFromQuery()
        {
            // Square brackets are stripped from the table name by default and kept when the second
            // argument is true; lower-case keywords are recognised too.
            Assert.Equal("Inventory", mData.ReadTableNameFromQuery("SELECT * FROM Inventory WHERE IsDeleted = 'No'"));
            Assert.Equal("Inventory Items", mData.ReadTableNameFromQuery("SELECT a, b FROM [Inventory Items] ORDER BY a"));
            Assert.Equal("[Inventory Items]", mData.ReadTableNameFromQuery("select a from [Inventory Items]", true));
            Assert.Equal("Inventory", mData.ReadTableNameFromQuery("UPDATE Inventory SET a = 1"));
            Assert.Equal("Inventory_Items", mData.ReadTableNameFromQuery("INSERT INTO Inventory_Items (a) VALUES (1)"));
            // A statement without FROM, UPDATE or INTO gives an empty name.
            Assert.Equal("", mData.ReadTableNameFromQuery("VACUUM"));
        }

        [Fact]
        public void TranslateDateToQueryStringByDatabaseType()
        {
            var d = new DateTime(2024, 3, 7, 14, 5, 9);
            string saved = mData.CurrentConnectionString;
            // The connection string points at a .db file, so dates are formatted in the SQLite
            // style.
            mData.CurrentConnectionString = "Data Source=" + Path.Combine(Path.GetTempPath(), "x.db") + ";";
            Assert.Equal("'2024-03-07 14:05:09'", mData.TranslateDateToQueryString(d, false, false));
            // With the second argument true, the date is written between # signs as MM/dd/yyyy;
            // the third argument adds the time.
            Assert.Equal("#03/07/2024#", mData.TranslateDateToQueryString(d, true, false));
            Assert.Equal("#03/07/2024 14:05:09#", mData.TranslateDateToQueryString(d, true, true));
            // A server plus database name joined by SQL_DELIM produces a SQL Server connection,
            // whose dates are 'yyyyMMdd', with the time by default.
            mData.CurrentConnectionString = mData.CreateConnectionString("myServer" + mData.SQL_DELIM + "Stock");
            Assert.Equal("'20240307 14:05:09'", mData.TranslateDateToQueryString(d));
            Assert.Equal("'20240307'", mData.TranslateDateToQueryString(d, false, false));
            // The shared connection string is put back for the tests that follow.
            mData.CurrentConnectionString = saved;
        }

        [Fact]
        public void TopOrLimitByDatabaseType()
        {
            // SQLite gets LIMIT appended, and the trailing semicolon is dropped first.
            Assert.Equal("SELECT * FROM T LIMIT 100", mData.AddTOPNumberToQuery("SELECT * FROM T;", 100, mData.FileTypeSQLite));
            // A query that already has a limit keeps it, and 100 is ignored.
            Assert.Equal("SELECT * FROM T LIMIT 5", mData.AddTOPNumberToQuery("SELECT * FROM T LIMIT 5", 100, mData.FileTypeSQLite));
            Assert.Equal("SELECT TOP 100 * FROM T", mData.AddTOPNumberToQuery("SELECT * FROM T", 100, mData.FileTypeSQL));
            // TOP goes after DISTINCT when there is one, and directly after SELECT otherwise;
            // Access takes the same form as SQL Server.
            Assert.Equal("SELECT DISTINCT TOP 10 a FROM T", mData.AddTOPNumberToQuery("SELECT DISTINCT a FROM T", 10, mData.FileTypeAccess));
            // An existing TOP 3 is kept rather than replaced by 10.
            Assert.Equal("SELECT TOP 3 a FROM T", mData.AddTOPNumberToQuery("SELECT TOP 3 a FROM T", 10, mData.FileTypeSQL));
        }

        [Fact]
        public void NowTokenIsTheCurrentUtcTime()
        {
            string conn = NewDatabase();
            using (dlgScriptMgr dlg = NewScriptManager(conn))
                TestEnv.WithUser(() => RunScript(dlg, "UPDATE Inventory SET EditDate = @NOW WHERE KeyID = 'K2'"), DialogResult.Yes);
            double saved = Convert.ToDouble(gData.ReadDataTable(conn, "SELECT EditDate FROM Inventory WHERE KeyID = 'K2'").Rows[0][0], CultureInfo.InvariantCulture);
            // The token is stored as an OLE Automation date in UTC, within one minute before the
            // check.
            Assert.InRange(DateTime.FromOADate(saved), DateTime.UtcNow.AddMinutes(-1), DateTime.UtcNow.AddSeconds(1));
        }
    }
}
