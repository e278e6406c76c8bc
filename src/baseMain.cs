/*
 * Serves as the base of the main window. It keeps the login and current-database state, builds
 * five context menus whose items call dialogs or the methods here, and moves the form by mouse
 * drag. OnLoad calls the overridable hooks OpenPage, ShowLoginName and FloatForm in that order,
 * and closing saves the form's location. OpenDBFromList changes the login state and reopens the
 * page once the form is loaded. FormMouseDown, FormMouseMove and FormMouseUp work as a set: down
 * records the grab point, move shifts the form, and up ends the drag.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace BaseCode6
{
    /// <summary>
    /// Base of the main window: login state, the five menus, form dragging, the float preference
    /// and opening databases and table pages.
    /// </summary>
    internal class baseMain : Form
    {
        /// <summary>
        /// Takes the result of gBase.OpenDatabase in OpenDBFromList; SetBaseSecurity enables its
        /// listed controls by this flag.
        /// </summary>
        internal bool _isLoggedIn;
        internal string _curDatabase = "";
        /// <summary>
        /// OpenDBFromList calls OpenPage only while this is true, because OnLoad already opens the
        /// page itself.
        /// </summary>
        internal bool _isloaded;
        internal bool _floatDlg;
        /// <summary>
        /// Preference section that OnLoad reads the FloatList value from.
        /// </summary>
        internal string _sectionKey = "MainForm";
        /// <summary>
        /// Set by SetBaseSecurity; it is false whenever the user is not logged in.
        /// </summary>
        internal bool _userIsAdmin;
        internal ContextMenuStrip mnuSystem = new ContextMenuStrip();
        internal ContextMenuStrip mnuTools = new ContextMenuStrip();
        internal ContextMenuStrip mnuDBUtils = new ContextMenuStrip();
        internal ContextMenuStrip mnuSupport = new ContextMenuStrip();
        internal ContextMenuStrip mnuFeatures = new ContextMenuStrip();
        /// <summary>
        /// Inserted at the top of the database list; picking it leads to a save dialog for a new
        /// file.
        /// </summary>
        private const string NEW_DATABASE = "<Create New Database>";
        /// <summary>
        /// Split on '|' into the country list offered by the zip search.
        /// </summary>
        private const string ZIP_COUNTRIES = "Canada|United States";
        /// <summary>
        /// Drag state: true between a left-button press and any button release.
        /// </summary>
        private bool _isDragging;
        /// <summary>
        /// Grab point in client coordinates, kept for the whole drag.
        /// </summary>
        private Point _dragStart;

        public baseMain()
        {
            // Each menu item runs a lambda that ignores the sender and event arguments.
            mnuSystem.Items.Add("Open Database...", null, (s, e) => OpenDBFromList());
            mnuTools.Items.Add("Text Scrambler...", null, (s, e) => new dlgScrambler().ShowTextScrambler());
            mnuTools.Items.Add("Mailbox...", null, (s, e) => gMailbox.ShowMailbox());
            // The FTP dialog opens with an empty file list.
            mnuTools.Items.Add("FTP Upload...", null, (s, e) => new dlgFTPUpload().ShowUploadFileListDialog(new ArrayList()));
            mnuTools.Items.Add("Zip Code Search...", null, (s, e) => ShowZipSearch());
            mnuDBUtils.Items.Add("Script Manager...", null, (s, e) => ShowScriptManager(""));
            mnuDBUtils.Items.Add("Query Builder...", null, (s, e) => ShowQueryBuilder());
            mnuDBUtils.Items.Add("Copy SQL Database...", null, (s, e) => new dlgCopySQLDB().ShowCopySQLDatabase());
            mnuSupport.Items.Add("Website", null, (s, e) => gUtils.OpenWebSite(gApp.AppWebAddress));
            mnuSupport.Items.Add("View Error Log", null, (s, e) => gFiles.LaunchFile(gLogs.LogFilePath));
            mnuFeatures.Items.Add("Inventory", null, (s, e) => OpenTablePage(gApp._tblInventory));
            mnuFeatures.Items.Add("Mailbox...", null, (s, e) => gMailbox.ShowMailbox());
        }

        internal virtual void OpenPage() { }

        internal virtual void ShowLoginName(string loginName) { }

        internal virtual void RegisterLicenseShowMenu() { }

        internal virtual void FloatForm(bool floatMe) { }

        internal virtual void SetSecurity() { }

        /// <summary>
        /// base.OnLoad runs first so Load handlers finish before the hooks run.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            OpenPage();
            ShowLoginName(gBase.UserName());
            // Only the stored text "1" floats the form; any other value, including the default,
            // does not.
            FloatForm(gPrefs.UserPrefRead(_sectionKey, "FloatList", false) == "1");
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // LocateMeSave takes its Form by ref and `this` cannot be passed by ref, so it goes
            // through a local.
            Form frm = this;
            gForms.LocateMeSave(ref frm, "");
            base.OnFormClosing(e);
        }

        /// <summary>
        /// Enables each control of the pipe-separated list only when the user is logged in.
        /// </summary>
        internal void SetBaseSecurity(string controlNames)
        {
            // These flags are filled by UserAccessByTable through ref; only its bool result is
            // kept.
            bool hasWrite = false, hasDelete = false, hasRead = true;
            // Because of the short-circuit &&, no access lookup is made while logged out, and
            // admin stays false.
            _userIsAdmin = _isLoggedIn && gBase.UserAccessByTable(ref hasWrite, ref hasDelete, ref hasRead, gBase._tblSysSecurity);
            foreach (string ctrlName in controlNames.Split('|'))
            {
                // Searches nested containers too, and every control with that name is switched.
                Control[] found = Controls.Find(ctrlName, true);
                foreach (Control ctrl in found)
                    ctrl.Enabled = _isLoggedIn;
            }
        }

        /// <summary>
        /// Lets the user pick one of the known databases, or create a new SQLite database file, and
        /// opens it; the choice is the one reopened at the next start.
        /// </summary>
        internal void OpenDBFromList()
        {
            try
            {
                ArrayList dbList = gPrefs.PrefDatabaseList;
                // The create-new entry goes to index 0 so it heads the list.
                dbList.Insert(0, NEW_DATABASE);
                string choice = new dlgListbox().ShowListBox((string[])dbList.ToArray(typeof(string)), mData.CurrentDatabase, "Open Database");
                // The save dialog suggests Inventory.db and filters on *.db files.
                if (choice == NEW_DATABASE)
                    choice = gDialogs.ShowSaveDialog("Create New Database", "SQLite Database (*.db)|*.db", "Inventory.db");
                // An empty choice ends here without touching the login state.
                if (choice.Length == 0)
                    return;
                _isLoggedIn = gBase.OpenDatabase(choice);
                // The current name is read back from mData after opening rather than taken from
                // the choice.
                _curDatabase = mData.CurrentDatabase;
                if (_isloaded)
                    OpenPage();
            }
            catch (Exception ex)
            {
                gLogs.WriteErrorLog("OpenDBFromList Failed:\r\n" + ex.Message, ex.ToString(), true);
            }
        }

        /// <summary>
        /// Opens the page of a table through its table object.
        /// </summary>
        internal void OpenTablePage(string tableName)
        {
            // Filled by reference by IsObjectInitialized; its value is not read here.
            bool wasInitialized = false;
            // The page opens only when the table object reports it is initialized.
            if (gApp.IsObjectInitialized(ref wasInitialized, tableName))
                gApp.ReferenceToTableObject(tableName).OpenFormPage();
        }

        private void ShowZipSearch()
        {
            string[] countries = ZIP_COUNTRIES.Split('|');
            string country = "", zip = "";
            int radius = 0;
            // The countries, country, zip and radius go by ref, starting empty and at zero; what
            // the dialog writes back is not read.
            new dlgZipSearch().ShowZipSearch(ref countries, ref country, ref zip, ref radius);
        }

        private void ShowScriptManager(string qryScript)
        {
            ArrayList systemTables = new ArrayList(gBase.TABLES_SYSTEM.Split('|'));
            // qryScript goes by ref; from the menu it starts as "", and from the query builder it
            // holds the built query.
            new dlgScriptMgr().ShowScriptManager(ref qryScript, mData.CurrentConnectionString, systemTables, "");
        }

        private void ShowQueryBuilder()
        {
            string query = "", tableName = "", fieldType = "";
            // The script manager opens with the query only when the builder returns true.
            if (mData.ShowQueryBuilder(ref query, ref tableName, ref fieldType, mData.CurrentDatabaseType, mData.CurrentConnectionString))
                ShowScriptManager(query);
        }

        internal void FormMouseDown(object sender, MouseEventArgs e)
        {
            // Only the left button starts a drag.
            if (e.Button != MouseButtons.Left)
                return;
            _isDragging = true;
            _dragStart = e.Location;
        }

        internal void FormMouseUp(object sender, MouseEventArgs e)
        {
            _isDragging = false;
        }

        internal void FormMouseMove(object sender, MouseEventArgs e)
        {
            if (_isDragging)
                Location = new Point(Location.X + e.X - _dragStart.X, Location.Y + e.Y - _dragStart.Y);
        }
    }
}
