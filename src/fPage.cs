/*
 * Builds a table's page window in code: a split container with the navigator side fixed, a toolbar
 * of record buttons, a status line and two drop-downs. Options is filled from the table's option
 * list and Menu holds table commands. Each toolbar button and menu item only raises an event for
 * the table object to handle, and the current-record commands do nothing while CurrentRecordKey is
 * empty. OpenPage fills the options and shows the page without blocking, and SetPageMode enables
 * controls for editing or browsing. The field form and child worksheets go in the right panel or,
 * once a parent tab exists, on tabs.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.VisualBasic.CompilerServices;

namespace BaseCode6
{
    /// <summary>
    /// Page window of a table: navigator in split1.Panel1, field form (and child worksheets, or
    /// tabs) in split1.Panel2, a toolbar for the page modes, the table's Options and the page menu.
    /// Every command is raised as a Request event that the table object carries out.
    /// </summary>
    internal class fPage : Form
    {
        internal delegate void _RequestEditRecordEventHandler(string recordKeyID, bool isNewRecord, bool isCopyRecord, bool isDeleteRecord, bool isUndeleteRecord);
        internal delegate void _RequestOptionClickedEventHandler(string optionText);
        internal delegate void _RequestSaveRecordEventHandler();
        internal delegate void _RequestSaveAddNewRecordEventHandler();
        internal delegate void _RequestPageModeNoneEventHandler();
        internal delegate void _RequestLoadNavigatorEventHandler();
        internal delegate void _RequestPrintReportsEventHandler();
        internal delegate void _RequestExportDataEventHandler();
        internal delegate void _RequestImportDataEventHandler();
        internal delegate void _RequestDeduplicateTableEventHandler();
        internal delegate void _RequestResaveTableEventHandler();
        internal delegate void _RequestSetStorageFolderEventHandler();
        internal delegate void _RequestTextSearchByTableEventHandler();
        internal delegate void _RequestShowWorksheetEventHandler();
        internal delegate void _RequestToggleDisplayParentOnTabEventHandler();
        internal delegate void _RequestToggleFieldNamesEventHandler();
        internal delegate void _RequestUpdateFieldFromLookupEventHandler();
        internal delegate void _RequestUpdateListColorsEventHandler();
        internal delegate void _RequestCustomColorFieldsEventHandler();
        internal delegate void _RequestRebuildNavigatorStoredProcEventHandler();

        internal event _RequestEditRecordEventHandler _RequestEditRecord;
        internal event _RequestOptionClickedEventHandler _RequestOptionClicked;
        internal event _RequestSaveRecordEventHandler _RequestSaveRecord;
        internal event _RequestSaveAddNewRecordEventHandler _RequestSaveAddNewRecord;
        internal event _RequestPageModeNoneEventHandler _RequestPageModeNone;
        internal event _RequestLoadNavigatorEventHandler _RequestLoadNavigator;
        internal event _RequestPrintReportsEventHandler _RequestPrintReports;
        internal event _RequestExportDataEventHandler _RequestExportData;
        internal event _RequestImportDataEventHandler _RequestImportData;
        internal event _RequestDeduplicateTableEventHandler _RequestDeduplicateTable;
        internal event _RequestResaveTableEventHandler _RequestResaveTable;
        internal event _RequestSetStorageFolderEventHandler _RequestSetStorageFolder;
        internal event _RequestTextSearchByTableEventHandler _RequestTextSearchByTable;
        internal event _RequestShowWorksheetEventHandler _RequestShowWorksheet;
        internal event _RequestToggleDisplayParentOnTabEventHandler _RequestToggleDisplayParentOnTab;
        internal event _RequestToggleFieldNamesEventHandler _RequestToggleFieldNames;
        internal event _RequestUpdateFieldFromLookupEventHandler _RequestUpdateFieldFromLookup;
        internal event _RequestUpdateListColorsEventHandler _RequestUpdateListColors;
        internal event _RequestCustomColorFieldsEventHandler _RequestCustomColorFields;
        internal event _RequestRebuildNavigatorStoredProcEventHandler _RequestRebuildNavigatorStoredProc;

        /// <summary>
        /// Mono's SplitterPanel reads Width and Height as 0 while the page is hidden, and the
        /// navigator is sized from them before the page is shown; here the panels are seen as
        /// Panels, whose size is the laid-out one.
        /// </summary>
        internal class PageSplit : SplitContainer
        {
            internal new Panel Panel1 { get { return base.Panel1; } }
            internal new Panel Panel2 { get { return base.Panel2; } }
        }

        /// <summary>
        /// Declared as PageSplit so code reaching Panel1 and Panel2 through this field gets the
        /// Panel-typed properties.
        /// </summary>
        internal PageSplit split1;
        internal ToolStrip tsPage;
        internal ToolStripButton btnNew, btnEdit, btnSave, btnSaveNew, btnCancel, btnDelete, btnUndelete, btnCopy;
        internal ToolStripDropDownButton btnOptions, btnMenu;
        internal ToolStripMenuItem miRefresh, miTextSearch, miShowWorksheet, miPrintReports, miExport, miImport, miUpdateFields,
            miDeduplicate, miResave, miRebuildNav, miStorageFolder, miLinkOrphans, miToggleTabs, miFieldNames, miListColors, miCustomColors;
        internal StatusStrip ssPage;
        internal ToolStripStatusLabel lblEditInfo;
        internal TabControl tabPages;

        /// <summary>True while the field form shows field names instead of labels.</summary>
        internal bool _isShowingFieldNames;

        /// <summary>
        /// Key of the selected record. Edit, Delete, Undelete and Copy send it, and they do nothing
        /// while it is empty.
        /// </summary>
        internal string CurrentRecordKey { get; set; } = "";

        internal string CurrentNavigatorFilter { get; set; } = "";

        private string _tableName = "";
        private bool _hasData;

        public fPage()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            split1 = new PageSplit { Dock = DockStyle.Fill, FixedPanel = FixedPanel.Panel1 };
            split1.Panel2.AutoScroll = true;
            ScrollToFieldForm(split1.Panel2);
            tsPage = new ToolStrip { GripStyle = ToolStripGripStyle.Hidden };
            btnNew = AddButton("New", (s, e) => _RequestEditRecord?.Invoke("", true, false, false, false));
            btnEdit = AddButton("Edit", (s, e) => RaiseEdit(false, false, false));
            btnSave = AddButton("Save", (s, e) => _RequestSaveRecord?.Invoke());
            btnSaveNew = AddButton("Save && New", (s, e) => _RequestSaveAddNewRecord?.Invoke());
            btnCancel = AddButton("Cancel", (s, e) => _RequestPageModeNone?.Invoke());
            tsPage.Items.Add(new ToolStripSeparator());
            btnDelete = AddButton("Delete", (s, e) => RaiseEdit(false, true, false));
            btnUndelete = AddButton("Undelete", (s, e) => RaiseEdit(false, false, true));
            btnCopy = AddButton("Copy", (s, e) => RaiseEdit(true, false, false));
            tsPage.Items.Add(new ToolStripSeparator());
            btnOptions = new ToolStripDropDownButton("Options") { Visible = false };
            btnMenu = new ToolStripDropDownButton("Menu");
            tsPage.Items.Add(btnOptions);
            tsPage.Items.Add(btnMenu);

            miRefresh = AddMenu("Refresh List", (s, e) => _RequestLoadNavigator?.Invoke());
            miTextSearch = AddMenu("Text Search by Table...", (s, e) => _RequestTextSearchByTable?.Invoke());
            miShowWorksheet = AddMenu("Show Worksheet", (s, e) => _RequestShowWorksheet?.Invoke());
            btnMenu.DropDownItems.Add(new ToolStripSeparator());
            miPrintReports = AddMenu("Print Reports...", (s, e) => _RequestPrintReports?.Invoke());
            miExport = AddMenu("Export Data...", (s, e) => _RequestExportData?.Invoke());
            miImport = AddMenu("Import Data...", (s, e) => _RequestImportData?.Invoke());
            btnMenu.DropDownItems.Add(new ToolStripSeparator());
            miUpdateFields = AddMenu("Update Fields from Another Table...", (s, e) => _RequestUpdateFieldFromLookup?.Invoke());
            miDeduplicate = AddMenu("Deduplicate Table...", (s, e) => _RequestDeduplicateTable?.Invoke());
            miResave = AddMenu("Resave Table", (s, e) => _RequestResaveTable?.Invoke());
            miRebuildNav = AddMenu("Rebuild Navigator", (s, e) => _RequestRebuildNavigatorStoredProc?.Invoke());
            miStorageFolder = AddMenu("Set Data Folder...", (s, e) => _RequestSetStorageFolder?.Invoke());
            miLinkOrphans = AddMenu("Link Orphans", (s, e) => _RequestOptionClicked?.Invoke("Link Orphans"));
            btnMenu.DropDownItems.Add(new ToolStripSeparator());
            miToggleTabs = AddMenu("Display Parent on Tab", (s, e) => _RequestToggleDisplayParentOnTab?.Invoke());
            miFieldNames = AddMenu("Show Field Names", (s, e) => _RequestToggleFieldNames?.Invoke());
            miListColors = AddMenu("Update List Colors...", (s, e) => _RequestUpdateListColors?.Invoke());
            miCustomColors = AddMenu("Custom Color Fields...", (s, e) => _RequestCustomColorFields?.Invoke());
            btnMenu.DropDownOpening += (s, e) =>
            {
                miFieldNames.Checked = _isShowingFieldNames;
                miToggleTabs.Checked = tabPages != null;
            };

            ssPage = new StatusStrip();
            // a blank text gives Mono's status strip its height before the first message
            lblEditInfo = new ToolStripStatusLabel(" ") { Spring = true, TextAlign = ContentAlignment.MiddleLeft };
            ssPage.Items.Add(lblEditInfo);

            Font = new Font("Arial", 9f);
            ClientSize = new Size(944, 600);
            Controls.Add(split1);
            // set once the split is sized, so the navigator placed in Panel1 before the page is shown fits it
            split1.SplitterDistance = 225;
            Controls.Add(tsPage);
            Controls.Add(ssPage);
            StartPosition = FormStartPosition.Manual;
            Name = "fPage";
            Text = "Page";
        }

        // Mono leaves right-anchored controls out of a panel's scroll area: the field form's width
        // is the panel's minimum, so a narrower page scrolls to its rightmost field
        private static void ScrollToFieldForm(Panel pnl)
        {
            // Runs on every layout of the panel, so the scroll width follows the field form as its
            // controls change.
            pnl.Layout += (s, e) =>
            {
                // The minimum scroll width becomes the form's Left plus its LastCtrlRight,
                // assigned only when that differs, so an unchanged layout does not reassign it.
                // The height stays 0, leaving vertical scrolling to the panel.
                foreach (Control c in pnl.Controls)
                    if (c is ctrlFlds f && pnl.AutoScrollMinSize.Width != f.Left + f.LastCtrlRight) pnl.AutoScrollMinSize = new Size(f.Left + f.LastCtrlRight, 0);
            };
        }

        /// <summary>
        /// Buttons appear in call order, so the order of calls in InitializeComponent is the order
        /// on the toolbar.
        /// </summary>
        private ToolStripButton AddButton(string text, EventHandler click)
        {
            var b = new ToolStripButton(text) { DisplayStyle = ToolStripItemDisplayStyle.Text };
            b.Click += click;
            tsPage.Items.Add(b);
            return b;
        }

        /// <summary>
        /// Appends to btnMenu, which must exist before the first call.
        /// </summary>
        private ToolStripMenuItem AddMenu(string text, EventHandler click)
        {
            var mi = new ToolStripMenuItem(text);
            mi.Click += click;
            btnMenu.DropDownItems.Add(mi);
            return mi;
        }

        /// <summary>
        /// New is raised with an empty key and isNewRecord true. The other record commands pass the
        /// current key with exactly one of copy, delete or undelete set, or none for Edit.
        /// </summary>
        private void RaiseEdit(bool isCopy, bool isDelete, bool isUndelete)
        {
            if (CurrentRecordKey.Length > 0)
                _RequestEditRecord?.Invoke(CurrentRecordKey, false, isCopy, isDelete, isUndelete);
        }

        /// <summary>
        /// Shows the page (not modal) with the form title; the table's option buttons fill the
        /// Options drop-down. The stored-procedure rebuild is offered for SQL Server only.
        /// </summary>
        internal bool OpenPage(string formTitle, string tableName, string navigatorField, string filterFields, bool isSQLServer)
        {
            try
            {
                _tableName = tableName;
                Text = formTitle;
                // With no table object found, the Options drop-down is emptied and hidden.
                objTbl tbl = gApp.ReferenceToTableObject(tableName);
                FillOptions(tbl != null ? tbl._optionBtns : "");
                Form me = this;
                gForms.LocateMe(ref me, true);
                Show();
                BringToFront();
                return true;
            }
            catch (Exception ex)
            {
                Exception myEx = ex;
                gLogs.WriteToLog(ref myEx, true);
                // Clears the Visual Basic runtime's error state after the exception has been
                // logged.
                ProjectData.ClearProjectError();
                return false;
            }
        }

        /// <summary>
        /// optionButtons is the design's '|' list; "-" is a separator and a trailing "+" or "/" is
        /// a marker that is not shown ("/" options work on the selected record).
        /// </summary>
        private void FillOptions(string optionButtons)
        {
            // Earlier options are removed, so calling this again replaces the list rather than
            // adding to it.
            btnOptions.DropDownItems.Clear();
            foreach (string opt in (optionButtons ?? "").Split('|'))
            {
                if (opt.Trim().Length == 0) continue;
                if (opt.Trim() == "-")
                {
                    btnOptions.DropDownItems.Add(new ToolStripSeparator());
                    continue;
                }
                // For example, Print Labels+|-|Mark Paid/ gives Print Labels tagged empty, a
                // separator, and Mark Paid tagged record. The click event sends the text without
                // its marker.
                string text = opt.TrimEnd('+', '/').Trim();
                var mi = new ToolStripMenuItem(text) { Tag = opt.EndsWith("/") ? "record" : "" };
                mi.Click += (s, e) => _RequestOptionClicked?.Invoke(text);
                btnOptions.DropDownItems.Add(mi);
            }
            // The Options button is shown only when at least one item, separators included, was
            // added.
            btnOptions.Visible = btnOptions.DropDownItems.Count > 0;
        }

        internal void RestoreLocation()
        {
            // A minimized page is restored and a hidden one shown before it is brought forward and
            // given focus.
            if (WindowState == FormWindowState.Minimized) WindowState = FormWindowState.Normal;
            if (!Visible) Show();
            BringToFront();
            Activate();
        }

        /// <summary>Buttons and menus follow the page mode: editing, or browsing with or without records.</summary>
        internal void SetPageMode(bool isEditing, bool hasData)
        {
            _hasData = hasData;
            // While editing only Save, Save & New and Cancel work; when browsing, the record
            // commands also need hasData.
            btnNew.Enabled = !isEditing;
            btnEdit.Enabled = !isEditing && hasData;
            btnCopy.Enabled = !isEditing && hasData;
            btnDelete.Enabled = !isEditing && hasData;
            btnUndelete.Enabled = !isEditing && hasData;
            btnSave.Enabled = isEditing;
            btnSaveNew.Enabled = isEditing;
            btnCancel.Enabled = isEditing;
            btnMenu.Enabled = !isEditing;
            btnOptions.Enabled = !isEditing;
            // Only options tagged record by FillOptions follow hasData; separators and untagged
            // options keep the state they had.
            foreach (ToolStripItem itm in btnOptions.DropDownItems)
                if ((itm.Tag as string) == "record") itm.Enabled = hasData;
        }

        internal void ShowEditInfo(string editInfo)
        {
            lblEditInfo.Text = editInfo;
        }

        /// <summary>
        /// The field form goes on a tab of its own (named after the table), the child worksheets
        /// on the tabs beside it.
        /// </summary>
        internal void LoadParentControlOnTab(ref ctrlFlds cFlds, string tableName, string formTitle)
        {
            // The tab control is created once, for the first parent form. Its presence later makes
            // child worksheets go on tabs and checks Display Parent on Tab in the menu.
            if (tabPages == null)
            {
                tabPages = new TabControl { Dock = DockStyle.Fill };
                split1.Panel2.Controls.Add(tabPages);
            }
            var page = new TabPage(formTitle) { Name = tableName, AutoScroll = true };
            ScrollToFieldForm(page);
            tabPages.TabPages.Add(page);
            page.Controls.Add(cFlds);
            cFlds.Top = 2;
            cFlds.Left = 2;
            // For example, a 700-pixel display area gives a 690-pixel form. The width never drops
            // below 100, and the right anchor then keeps it following the tab.
            cFlds.Width = Math.Max(100, tabPages.DisplayRectangle.Width - 10);
            cFlds.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        }

        /// <summary>
        /// Places a child worksheet on its own tab when the parent is shown on a tab, else in the
        /// field panel below the field form, at topPosition and leftPosition, filling the rest.
        /// </summary>
        internal bool InitChildWorksheet(ref ctrlSheet sheet, int topPosition, int leftPosition, string tableName, string formTitle)
        {
            try
            {
                // A null sheet returns false without logging.
                if (sheet == null) return false;
                sheet.Name = tableName;
                if (tabPages != null)
                {
                    var page = new TabPage(formTitle) { Name = tableName };
                    tabPages.TabPages.Add(page);
                    page.Controls.Add(sheet);
                    // On a tab the sheet fills the page, so the position arguments are not used.
                    sheet.Dock = DockStyle.Fill;
                }
                else
                {
                    Panel pnl = split1.Panel2;
                    pnl.Controls.Add(sheet);
                    sheet.Left = leftPosition;
                    sheet.Top = topPosition;
                    // For example, a 700 by 500 panel with left 10 and top 300 gives 684 by 194.
                    // With top 450 the height would be 44, so the minimum of 120 applies.
                    sheet.Width = Math.Max(100, pnl.ClientSize.Width - leftPosition - 6);
                    sheet.Height = Math.Max(120, pnl.ClientSize.Height - topPosition - 6);
                    // Anchored on all four sides, the sheet grows and shrinks with the panel after
                    // this first sizing.
                    sheet.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
                }
                sheet.Visible = true;
                return true;
            }
            catch (Exception ex)
            {
                Exception myEx = ex;
                gLogs.WriteToLog(ref myEx, true);
                ProjectData.ClearProjectError();
                return false;
            }
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            Form me = this;
            // The position is saved before the base call raises FormClosed to other listeners.
            gForms.LocateMeSave(ref me);
            base.OnFormClosed(e);
        }
    }
}
