/*
 * Exercises the main window against a database opened in a new temporary settings folder. Each
 * test first points the settings at a fresh folder through TestEnv.NewFolder. It then opens or
 * creates a database with gBase.OpenDatabase, so that mData holds it as current, and only then
 * builds fMain, which reads that state. Preferences written through gPrefs are checked by building
 * a second window or by switching the settings folder. Rights are checked by setting _isLoggedIn
 * and calling SetSecurity directly. The database list dialog is driven through TestEnv.WithUser,
 * which answers the modal list box.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace BaseCode6.Tests
{
    public class MainWindowTests
    {
        /// <summary>
        /// Opens Test.db in the given folder, creating it when absent, and fails the test at once
        /// if that does not succeed. Afterwards the file is the current database, which the window
        /// labels and the later assertions rely on.
        /// </summary>
        private static string NewDatabase(string folder)
        {
            string path = Path.Combine(folder, "Test.db");
            Assert.True(gBase.OpenDatabase(path));
            return path;
        }

        [Fact]
        public void OpenPageShowsVersionLoginAndDatabase()
        {
            // The database is opened before the window is built so that lblDB, read after Show,
            // can hold its full path.
            string path = NewDatabase(TestEnv.NewFolder());
            using (var frm = new fMain())
            {
                frm.Show();
                // Only the prefix is checked, because the version number itself is not fixed by
                // the test.
                Assert.StartsWith("Version ", frm.lblVersion.Text);
                Assert.Equal("Logged In As " + Environment.UserName, frm.lblLogin.Text);
                Assert.Equal(path, frm.lblDB.Text);
                Assert.True(frm.btnInventory.Enabled);
                // the placeholder art fills the designed client area, and the float icons differ in shade
                Assert.Equal(new Size(585, 303), frm.BackgroundImage.Size);
                // Comparing only the top-left pixel of each bitmap is enough to tell the two float
                // images apart.
                Assert.NotEqual(((Bitmap)frm.imgFloatOn.BackgroundImage).GetPixel(0, 0), ((Bitmap)frm.imgFloatOff.BackgroundImage).GetPixel(0, 0));
                frm.Close();
            }
        }

        [Fact]
        public void FloatSetsTopMostAndIsReadAtNextStart()
        {
            NewDatabase(TestEnv.NewFolder());
            using (var frm = new fMain())
            {
                frm.Show();
                // FloatForm(true) stores the choice as a user preference as well as setting
                // TopMost; the second window below, built fresh in the same settings folder, must
                // pick it up on start.
                frm.FloatForm(true);
                Assert.True(frm.TopMost);
                frm.Close();
            }
            using (var frm = new fMain())
            {
                frm.Show();
                Assert.True(frm.TopMost);
                frm.FloatForm(false);
                Assert.False(frm.TopMost);
                // Switching off must write "0" under MainForm/FloatList, the key read at the next
                // start.
                Assert.Equal("0", gPrefs.UserPrefRead("MainForm", "FloatList"));
                frm.Close();
            }
        }

        [Fact]
        public void ChosenDatabaseBecomesCurrentAndIsReopened()
        {
            string folder = TestEnv.NewFolder();
            // In a new settings folder nothing has been remembered yet, so ApplicationOpen reports
            // false before any database is opened.
            Assert.False(gBase.ApplicationOpen());
            string path = NewDatabase(folder);
            Assert.True(File.Exists(path));
            Assert.Equal(path, mData.CurrentDatabase);
            Assert.Contains(path, gPrefs.PrefDatabaseList.ToArray());
            // Clearing the connection string makes the database look closed, so ApplicationOpen
            // has to reopen it from what was remembered; it must come back with the same path and
            // with the security table present.
            mData.CurrentConnectionString = "";
            Assert.True(gBase.ApplicationOpen());
            Assert.Equal(path, mData.CurrentDatabase);
            Assert.Contains(gBase._tblSysSecurity, gData.ReadTableNames(mData.CurrentConnectionString).ToArray());
        }

        [Fact]
        public void ShowCurrentPathTrimsAndShowsPlaceholder()
        {
            NewDatabase(TestEnv.NewFolder());
            using (var frm = new fMain())
            {
                // The verbatim string ends in two backslashes, so trimming must remove several
                // trailing separators: "C:\Data\\" becomes "C:\Data".
                frm.ShowCurrentPath(@"C:\Data\\");
                Assert.Equal(@"C:\Data", frm.lblDB.Text);
                frm.ShowCurrentPath("");
                Assert.Equal("No Database Connection", frm.lblDB.Text);
            }
        }

        [Fact]
        public void SetSecurityFollowsLogin()
        {
            TestEnv.NewFolder();
            // With no database in the new folder and the connection cleared, ApplicationOpen
            // returns false, and SetSecurity disables both buttons.
            mData.CurrentConnectionString = "";
            using (var frm = new fMain())
            {
                frm._isLoggedIn = gBase.ApplicationOpen();
                frm.SetSecurity();
                Assert.False(frm.btnTools.Enabled);
                Assert.False(frm.btnInventory.Enabled);
                // On a database just created, SetSecurity finds the user to be an admin, which
                // enables Tools as well as Inventory.
                frm._isLoggedIn = gBase.OpenDatabase(Path.Combine(gPrefs.AppDataFolder, "New.db"));
                frm.SetSecurity();
                Assert.True(frm._userIsAdmin);
                Assert.True(frm.btnTools.Enabled);
                Assert.True(frm.btnInventory.Enabled);
            }
        }

        [Fact]
        public void ArrowKeysMoveThroughTheDatabaseList()
        {
            string folder = TestEnv.NewFolder();
            string first = NewDatabase(folder), second = Path.Combine(folder, "Second.db");
            // Opening the two databases in turn leaves second as current and puts both in the
            // remembered list, with first directly above second.
            Assert.True(gBase.OpenDatabase(second));
            using (var frm = new fMain())
            {
                // the list opens on the current database; Up moves to the one above it, which is opened
                TestEnv.WithUser(frm.OpenDBFromList, DialogResult.Cancel, f =>
                {
                    var dlg = (dlgListbox)f;
                    Assert.Equal(second, dlg.ListBox1.SelectedItem);
                    dlg.ListBox1.Focus();
                    // the key as the window system delivers it to the focused list
                    var key = Message.Create(dlg.ListBox1.Handle, 0x100, (IntPtr)Keys.Up, IntPtr.Zero);
                    // WndProc is protected, so it is reached by reflection; the list box then
                    // handles the message as it would a real key press.
                    typeof(Control).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(dlg.ListBox1, new object[] { key });
                    dlg.btnOK.PerformClick();
                    return true;
                });
                Assert.Equal(first, mData.CurrentDatabase);
            }
        }

        [Fact]
        public void NonAdminGetsTheInventoryButtonByTheInventoryRights()
        {
            NewDatabase(TestEnv.NewFolder());
            string conn = mData.CurrentConnectionString;
            // The four parameters are filled in order from the extra arguments of ExecuteQuery:
            // KeyID, user name, table name and Can_Read.
            const string add = "INSERT INTO Sys_Security (KeyID, IsDeleted, User_Name, Is_Admin, Table_Name, Can_Read) VALUES (@p0, 'No', @p1, 'No', @p2, @p3)";
            gData.ExecuteQuery(conn, add, "s1", Environment.UserName, "Inventory", "Yes");
            using (var frm = new fMain())
            {
                // _isLoggedIn is set directly so that SetSecurity judges the rows of Sys_Security
                // without going through ApplicationOpen.
                frm._isLoggedIn = true;
                frm.SetSecurity();
                // Once the user has a row of their own, SetSecurity reports them as not admin, so
                // the button follows that row's Can_Read.
                Assert.False(frm._userIsAdmin);
                Assert.True(frm.btnInventory.Enabled);
                // a right on every table does not outweigh no right on Inventory
                gData.ExecuteQuery(conn, add, "s2", Environment.UserName, "*", "Yes");
                // After this update, the user has "Yes" on "*" but "No" on Inventory, and the
                // button must be disabled.
                gData.ExecuteQuery(conn, "UPDATE Sys_Security SET Can_Read = 'No' WHERE KeyID = 's1'");
                frm.SetSecurity();
                Assert.False(frm.btnInventory.Enabled);
            }
        }

        [Fact]
        public void PreferencesSurviveReloadFromFile()
        {
            string folder = TestEnv.NewFolder();
            // The value holds "=" and "|" to check that both survive being written to the
            // preference file and parsed back.
            gPrefs.UserPrefSave("Sect", "Key", "a value = with | signs");
            TestEnv.NewFolder();
            // An empty new folder gives an empty value, showing that reads come from the folder's
            // file rather than memory; pointing the variable back at the first folder must bring
            // the value back.
            Assert.Equal("", gPrefs.UserPrefRead("Sect", "Key"));
            Environment.SetEnvironmentVariable("BASECODE6_APPDATA", folder);
            Assert.Equal("a value = with | signs", gPrefs.UserPrefRead("Sect", "Key"));
        }
    }
}
