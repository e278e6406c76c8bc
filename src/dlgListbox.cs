/*
 * Runs a modal picker dialog and returns what the user chose. Items can come from a
 * two-dimensional string array, a DataTable, a DataRow array, a ComboBox, a pipe-delimited string
 * or a string array. The ShowListBox overloads reset the dialog, fill ListBox1 with the non-empty,
 * non-duplicate texts and preselect an item, then block in ShowDialog. The button, double-click
 * and key handlers decide the result by writing _selectedItem and setting DialogResult, and the
 * overload reads that value once ShowDialog returns, while ShowListBoxAll instead returns every
 * remaining item as an ArrayList. Typing while the list has focus builds a search string that
 * selects the next item matching by prefix or by substring, and the prefix choice is kept as a
 * user preference.
 */
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
namespace BaseCode6
{
    /// <summary>
    /// Works in one of three modes. With Up/Down hidden it returns the single selected item. With
    /// Up/Down shown it returns all items in their current order, joined by '|'. After
    /// ShowListBoxAll sets _returnAllValues it returns an ArrayList of all items and ignores
    /// double-click. The Add and DEL buttons are independent of the mode and only edit the list.
    /// </summary>
    [DesignerGenerated]
    internal class dlgListbox : baseDlg
    {
        private IContainer components;
        /// <summary>
        /// Each control field is paired with the property of the same name. For controls with
        /// handlers, the property setter detaches the handlers from the old instance and attaches
        /// them to the new one. Controls must therefore be assigned through the property, because
        /// writing the field directly would leave the new control with no handlers.
        /// </summary>
        [AccessedThroughProperty("ListBox1")]
        private ListBox _ListBox1;

        [AccessedThroughProperty("chkSearch")]
        private CheckBox _chkSearch;

        [AccessedThroughProperty("ToolStrip1")]
        private ToolStrip _ToolStrip1;

        [AccessedThroughProperty("btnOK")]
        private ToolStripButton _btnOK;

        [AccessedThroughProperty("btnCancel")]
        private ToolStripButton _btnCancel;

        [AccessedThroughProperty("sepCheck")]
        private ToolStripSeparator _sepCheck;

        [AccessedThroughProperty("TableLayoutPanel1")]
        private TableLayoutPanel _TableLayoutPanel1;

        [AccessedThroughProperty("lblHelp")]
        private ToolStripLabel _lblHelp;

        [AccessedThroughProperty("ToolStripSeparator1")]
        private ToolStripSeparator _ToolStripSeparator1;

        [AccessedThroughProperty("lblSearch")]
        private ToolStripLabel _lblSearch;

        [AccessedThroughProperty("TableLayoutPanel2")]
        private TableLayoutPanel _TableLayoutPanel2;

        [AccessedThroughProperty("btnDown")]
        private Button _btnDown;

        [AccessedThroughProperty("btnUp")]
        private Button _btnUp;

        [AccessedThroughProperty("sepCancel")]
        private ToolStripSeparator _sepCancel;

        [AccessedThroughProperty("btnAdd")]
        private Button _btnAdd;

        [AccessedThroughProperty("btnDelete")]
        private Button _btnDelete;

        private const string _delimPipe = "|";
        /// <summary>
        /// The result string: seeded with the caller's selectedItem, then set by
        /// ValidateListSelection to one item's text or, in reorder mode, to all items joined by
        /// '|'.
        /// </summary>
        private string _selectedItem;

        private ArrayList _selectedList;

        /// <summary>
        /// Text typed into the list for searching; built in Listbox1_KeyDown, emptied by a click or
        /// Escape, and mirrored in lblSearch.
        /// </summary>
        private string _keySearchText;

        /// <summary>
        /// Starts false in the constructor and is set true by ShowListBoxAll; when true,
        /// double-click does nothing and ValidateInput accepts the whole list.
        /// </summary>
        private bool _returnAllValues;
        /// <summary>
        /// Assigning a ListBox here moves the DoubleClick, Click and KeyDown handlers from the
        /// previous instance, if any, to the new one. The Synchronized attribute makes the setter
        /// lock on this dialog while it swaps them. InitializeComponent's assignment is what first
        /// wires the three handlers.
        /// </summary>
        internal virtual ListBox ListBox1
        {
            get
            {
                return _ListBox1;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler e = ListBoxDoubleClick;
                EventHandler f = ListBox1_Click;
                KeyEventHandler m = Listbox1_KeyDown;
                ListBox o = _ListBox1;
                if (o != null)
                {
                    o.DoubleClick -= e;
                    o.Click -= f;
                    o.KeyDown -= m;
                }

                _ListBox1 = value;
                o = _ListBox1;
                if (o != null)
                {
                    o.DoubleClick += e;
                    o.Click += f;
                    o.KeyDown += m;
                }
            }
        }

        /// <summary>
        /// Its CheckedChanged handler saves the preference, so any change to Checked is written
        /// back through gPrefs, including the change ReadSearchSetting makes when it loads a value
        /// different from the current state.
        /// </summary>
        internal virtual CheckBox chkSearch
        {
            get
            {
                return _chkSearch;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler e = chkSearch_CheckedChanged;
                CheckBox f = _chkSearch;
                if (f != null)
                {
                    f.CheckedChanged -= e;
                }

                _chkSearch = value;
                f = _chkSearch;
                if (f != null)
                {
                    f.CheckedChanged += e;
                }
            }
        }

        /// <summary>
        /// Controls with no handled events are plain auto-properties with no wiring.
        /// </summary>
        internal virtual ToolStrip ToolStrip1 { get; [MethodImpl(MethodImplOptions.Synchronized)] set; }

        /// <summary>
        /// The toolstrip button captioned 'Continue'; its Click runs btnOK_Click, which goes
        /// through ValidateInput before the dialog closes.
        /// </summary>
        internal virtual ToolStripButton btnOK
        {
            get
            {
                return _btnOK;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler e = btnOK_Click;
                ToolStripButton f = _btnOK;
                if (f != null)
                {
                    f.Click -= e;
                }

                _btnOK = value;
                f = _btnOK;
                if (f != null)
                {
                    f.Click += e;
                }
            }
        }

        /// <summary>
        /// Click closes the dialog with DialogResult.Cancel, so ShowListBox returns an empty string
        /// and ShowListBoxAll an empty ArrayList.
        /// </summary>
        internal virtual ToolStripButton btnCancel
        {
            get
            {
                return _btnCancel;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler e = btnCancel_Click;
                ToolStripButton f = _btnCancel;
                if (f != null)
                {
                    f.Click -= e;
                }

                _btnCancel = value;
                f = _btnCancel;
                if (f != null)
                {
                    f.Click += e;
                }
            }
        }

        internal virtual ToolStripSeparator sepCheck { get; [MethodImpl(MethodImplOptions.Synchronized)] set; }

        internal virtual TableLayoutPanel TableLayoutPanel1 { get; [MethodImpl(MethodImplOptions.Synchronized)] set; }

        internal virtual ToolStripLabel lblHelp { get; [MethodImpl(MethodImplOptions.Synchronized)] set; }

        internal virtual ToolStripSeparator ToolStripSeparator1 { get; [MethodImpl(MethodImplOptions.Synchronized)] set; }

        internal virtual ToolStripLabel lblSearch { get; [MethodImpl(MethodImplOptions.Synchronized)] set; }

        internal virtual TableLayoutPanel TableLayoutPanel2 { get; [MethodImpl(MethodImplOptions.Synchronized)] set; }
        /// <summary>
        /// Shown and hidden together with btnUp; Click moves the selected item one row toward the
        /// end.
        /// </summary>
        internal virtual Button btnDown
        {
            get
            {
                return _btnDown;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler e = btnDown_Click;
                Button f = _btnDown;
                if (f != null)
                {
                    f.Click -= e;
                }

                _btnDown = value;
                f = _btnDown;
                if (f != null)
                {
                    f.Click += e;
                }
            }
        }

        /// <summary>
        /// Besides moving the selected item up, its Visible flag is the switch
        /// ValidateListSelection reads to return the whole list instead of one item.
        /// </summary>
        internal virtual Button btnUp
        {
            get
            {
                return _btnUp;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler e = btnUp_Click;
                Button f = _btnUp;
                if (f != null)
                {
                    f.Click -= e;
                }

                _btnUp = value;
                f = _btnUp;
                if (f != null)
                {
                    f.Click += e;
                }
            }
        }

        internal virtual ToolStripSeparator sepCancel { get; [MethodImpl(MethodImplOptions.Synchronized)] set; }
        /// <summary>
        /// Visible only when the caller passes showAddDeleteButtons; Click prompts for a new item.
        /// </summary>
        internal virtual Button btnAdd
        {
            get
            {
                return _btnAdd;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler e = btnAdd_Click;
                Button f = _btnAdd;
                if (f != null)
                {
                    f.Click -= e;
                }

                _btnAdd = value;
                f = _btnAdd;
                if (f != null)
                {
                    f.Click += e;
                }
            }
        }

        /// <summary>
        /// Shown and hidden with btnAdd; Click removes the selected item.
        /// </summary>
        internal virtual Button btnDelete
        {
            get
            {
                return _btnDelete;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler e = btnDelete_Click;
                Button f = _btnDelete;
                if (f != null)
                {
                    f.Click -= e;
                }

                _btnDelete = value;
                f = _btnDelete;
                if (f != null)
                {
                    f.Click += e;
                }
            }
        }
        /// <summary>
        /// Sets the result and search state before InitializeComponent, whose property assignments
        /// attach the event handlers.
        /// </summary>
        public dlgListbox()
        {
            _selectedItem = "";
            _selectedList = new ArrayList();
            _keySearchText = "";
            _returnAllValues = false;
            InitializeComponent();
        }

        /// <summary>
        /// Releases the components container when disposing, and lets the base class dispose in the
        /// finally block even if that call throws.
        /// </summary>
        [DebuggerNonUserCode]
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing && components != null)
                {
                    components.Dispose();
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        /// <summary>
        /// Builds the layout. A toolstrip across the top holds Continue, Cancel, the help label and
        /// lblSearch, which shows the typed search text. Below it is a one-column table whose first
        /// row holds chkSearch (column 0), a 30-pixel spacer (column 1) and Up, Down, Add and DEL
        /// (columns 2 to 5), and whose second row holds ListBox1. The form has no control box, a
        /// minimum size of 480 by 280 and a manual start position.
        /// </summary>
        [DebuggerStepThrough]
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(dlgListbox));
            ListBox1 = new ListBox();
            chkSearch = new CheckBox();
            ToolStrip1 = new ToolStrip();
            btnOK = new ToolStripButton();
            sepCancel = new ToolStripSeparator();
            btnCancel = new ToolStripButton();
            sepCheck = new ToolStripSeparator();
            lblHelp = new ToolStripLabel();
            ToolStripSeparator1 = new ToolStripSeparator();
            lblSearch = new ToolStripLabel();
            TableLayoutPanel1 = new TableLayoutPanel();
            TableLayoutPanel2 = new TableLayoutPanel();
            btnDown = new Button();
            btnUp = new Button();
            btnAdd = new Button();
            btnDelete = new Button();
            ToolStrip1.SuspendLayout();
            TableLayoutPanel1.SuspendLayout();
            TableLayoutPanel2.SuspendLayout();
            SuspendLayout();
            // 
            // ListBox1
            // 
            ListBox1.Anchor = (AnchorStyles)(AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
            ListBox1.BackColor = Color.White;
            ListBox1.ForeColor = Color.Black;
            ListBox1.FormattingEnabled = true;
            ListBox1.ItemHeight = 15;
            ListBox1.Location = new Point(3, 39);
            ListBox1.Name = "ListBox1";
            ListBox1.Size = new Size(434, 139);
            ListBox1.TabIndex = 0;
            // 
            // chkSearch
            // 
            chkSearch.Anchor = AnchorStyles.Left;
            chkSearch.AutoSize = true;
            chkSearch.BackColor = Color.Transparent;
            chkSearch.Location = new Point(3, 5);
            chkSearch.Name = "chkSearch";
            chkSearch.Size = new Size(157, 19);
            chkSearch.TabIndex = 0;
            chkSearch.Text = "Search beginning of text";
            chkSearch.UseVisualStyleBackColor = false;
            // 
            // ToolStrip1
            // 
            ToolStrip1.Items.AddRange(new ToolStripItem[] { btnOK, sepCancel, btnCancel, sepCheck, lblHelp, ToolStripSeparator1, lblSearch });
            ToolStrip1.Location = new Point(0, 0);
            ToolStrip1.Name = "ToolStrip1";
            ToolStrip1.Size = new Size(464, 25);
            ToolStrip1.TabIndex = 0;
            ToolStrip1.Text = "ToolStrip1";
            // 
            // btnOK
            // 
            btnOK.Font = new Font("Arial", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
            btnOK.Image = (Image)resources.GetObject("btnOK.Image");
            btnOK.ImageTransparentColor = Color.Magenta;
            btnOK.Name = "btnOK";
            btnOK.Size = new Size(77, 22);
            btnOK.Text = "Continue";
            // 
            // sepCancel
            // 
            sepCancel.Name = "sepCancel";
            sepCancel.Size = new Size(6, 25);
            // 
            // btnCancel
            // 
            btnCancel.Font = new Font("Arial", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
            btnCancel.ImageTransparentColor = Color.Magenta;
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(50, 22);
            btnCancel.Text = "Cancel";
            // 
            // sepCheck
            // 
            sepCheck.Name = "sepCheck";
            sepCheck.Size = new Size(6, 25);
            // 
            // lblHelp
            // 
            lblHelp.Font = new Font("Arial", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
            lblHelp.Name = "lblHelp";
            lblHelp.Size = new Size(135, 22);
            lblHelp.Text = "Begin Typing To Search";
            // 
            // ToolStripSeparator1
            // 
            ToolStripSeparator1.Name = "ToolStripSeparator1";
            ToolStripSeparator1.Size = new Size(6, 25);
            // 
            // lblSearch
            // 
            lblSearch.Font = new Font("Arial", 9f);
            lblSearch.Name = "lblSearch";
            lblSearch.Size = new Size(16, 22);
            lblSearch.Text = "...";
            // 
            // TableLayoutPanel1
            // 
            TableLayoutPanel1.Anchor = (AnchorStyles)(AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
            TableLayoutPanel1.BackColor = Color.Transparent;
            TableLayoutPanel1.ColumnCount = 1;
            TableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            TableLayoutPanel1.Controls.Add(TableLayoutPanel2, 0, 0);
            TableLayoutPanel1.Controls.Add(ListBox1, 0, 1);
            TableLayoutPanel1.Location = new Point(12, 40);
            TableLayoutPanel1.Name = "TableLayoutPanel1";
            TableLayoutPanel1.RowCount = 2;
            TableLayoutPanel1.RowStyles.Add(new RowStyle());
            TableLayoutPanel1.RowStyles.Add(new RowStyle());
            TableLayoutPanel1.Size = new Size(440, 189);
            TableLayoutPanel1.TabIndex = 1;
            // 
            // TableLayoutPanel2
            // 
            TableLayoutPanel2.AutoSize = true;
            TableLayoutPanel2.ColumnCount = 6;
            TableLayoutPanel2.ColumnStyles.Add(new ColumnStyle());
            TableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 30f));
            TableLayoutPanel2.ColumnStyles.Add(new ColumnStyle());
            TableLayoutPanel2.ColumnStyles.Add(new ColumnStyle());
            TableLayoutPanel2.ColumnStyles.Add(new ColumnStyle());
            TableLayoutPanel2.ColumnStyles.Add(new ColumnStyle());
            TableLayoutPanel2.Controls.Add(btnDown, 3, 0);
            TableLayoutPanel2.Controls.Add(btnUp, 2, 0);
            TableLayoutPanel2.Controls.Add(chkSearch, 0, 0);
            TableLayoutPanel2.Controls.Add(btnAdd, 4, 0);
            TableLayoutPanel2.Controls.Add(btnDelete, 5, 0);
            TableLayoutPanel2.Location = new Point(3, 3);
            TableLayoutPanel2.Name = "TableLayoutPanel2";
            TableLayoutPanel2.RowCount = 1;
            TableLayoutPanel2.RowStyles.Add(new RowStyle());
            TableLayoutPanel2.Size = new Size(393, 30);
            TableLayoutPanel2.TabIndex = 1;
            // 
            // btnDown
            // 
            btnDown.Anchor = AnchorStyles.Left;
            btnDown.Font = new Font("Arial", 8.25f);
            btnDown.Location = new Point(245, 2);
            btnDown.Margin = new Padding(2);
            btnDown.Name = "btnDown";
            btnDown.Size = new Size(46, 26);
            btnDown.TabIndex = 2;
            btnDown.Text = "Down";
            btnDown.TextImageRelation = TextImageRelation.ImageBeforeText;
            btnDown.UseVisualStyleBackColor = true;
            // 
            // btnUp
            // 
            btnUp.Anchor = AnchorStyles.Left;
            btnUp.Font = new Font("Arial", 8.25f);
            btnUp.Location = new Point(195, 2);
            btnUp.Margin = new Padding(2);
            btnUp.Name = "btnUp";
            btnUp.Size = new Size(46, 26);
            btnUp.TabIndex = 1;
            btnUp.Text = "Up";
            btnUp.TextImageRelation = TextImageRelation.ImageBeforeText;
            btnUp.UseVisualStyleBackColor = true;
            // 
            // btnAdd
            // 
            btnAdd.Anchor = AnchorStyles.Left;
            btnAdd.Font = new Font("Arial", 8.25f);
            btnAdd.Location = new Point(295, 2);
            btnAdd.Margin = new Padding(2);
            btnAdd.Name = "btnAdd";
            btnAdd.Size = new Size(46, 26);
            btnAdd.TabIndex = 3;
            btnAdd.Text = "Add";
            btnAdd.TextImageRelation = TextImageRelation.ImageBeforeText;
            btnAdd.UseVisualStyleBackColor = true;
            // 
            // btnDelete
            // 
            btnDelete.Anchor = AnchorStyles.Left;
            btnDelete.Font = new Font("Arial", 8.25f);
            btnDelete.Location = new Point(345, 2);
            btnDelete.Margin = new Padding(2);
            btnDelete.Name = "btnDelete";
            btnDelete.Size = new Size(46, 26);
            btnDelete.TabIndex = 4;
            btnDelete.Text = "DEL";
            btnDelete.TextImageRelation = TextImageRelation.ImageBeforeText;
            btnDelete.UseVisualStyleBackColor = true;
            // 
            // dlgListbox
            // 
            AutoScaleMode = AutoScaleMode.None;
            ClientSize = new Size(464, 241);
            ControlBox = false;
            Controls.Add(TableLayoutPanel1);
            Controls.Add(ToolStrip1);
            DoubleBuffered = true;
            Font = new Font("Arial", 9f);
            MaximizeBox = false;
            MinimizeBox = false;
            MinimumSize = new Size(480, 280);
            Name = "dlgListbox";
            ShowIcon = false;
            StartPosition = FormStartPosition.Manual;
            Text = "Choose Items";
            ToolStrip1.ResumeLayout(false);
            ToolStrip1.PerformLayout();
            TableLayoutPanel1.ResumeLayout(false);
            TableLayoutPanel1.PerformLayout();
            TableLayoutPanel2.ResumeLayout(false);
            TableLayoutPanel2.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        /// <summary>
        /// Fills the list from column colIdx of a two-dimensional array, one item per row. It
        /// returns the chosen text, or the pipe-joined list in reorder mode, and returns an empty
        /// string on Cancel or error.
        /// </summary>
        internal string ShowListBox(ref string[,] arrData, int colIdx, string selectedItem, string prompt, bool sortList = false, bool showUpDownButtons = false, bool useScriptFont = false, bool showAddDeleteButtons = false)
        {
            string ShowListBoxRet;
            try
            {
                string returnValue = "";
                int idx = 0;
                // Seeds the result with the caller's item; ValidateListSelection overwrites it
                // before the dialog closes with OK.
                _selectedItem = selectedItem;
                // Resets the inherited _allowEnterToCloseForm and _isClosing flags before showing;
                // btnCancel_Click, and btnOK_Click in all-values mode, later set _isClosing to
                // true.
                _allowEnterToCloseForm = false;
                _isClosing = false;
                // showUpDownButtons also chooses reorder mode, since ValidateListSelection tests
                // btnUp.Visible.
                btnUp.Visible = showUpDownButtons;
                btnDown.Visible = showUpDownButtons;
                btnAdd.Visible = showAddDeleteButtons;
                btnDelete.Visible = showAddDeleteButtons;
                _myName = "ListBox.";
                // Loads the saved prefix-search choice into chkSearch before any typing can
                // happen.
                ReadSearchSetting();
                ListBox lb = ListBox1;
                lb.Visible = true;
                // Sorted is set before the items are added so each Add lands in sorted position;
                // MoveItemUpOrDown later turns it off.
                lb.Sorted = sortList;
                // Clearing first means a second call on the same dialog does not keep earlier
                // items.
                lb.Items.Clear();
                // There is no else branch, so a script font set by an earlier call on this
                // instance remains.
                if (useScriptFont)
                {
                    lb.Font = new Font("Courier New", 9f, FontStyle.Regular);
                    lb.ForeColor = Color.MediumBlue;
                }
                // GetUpperBound(0) is the last row index, so a 3-by-2 array gives 2 and cells
                // [0,colIdx] to [2,colIdx] are read.
                int dtop = arrData.GetUpperBound(0);
                for (idx = 0; idx <= dtop; idx++)
                {
                    var txt = arrData[idx, colIdx];
                    // Empty cells and repeats of an existing text are skipped. A null cell throws
                    // on Length, and the catch below logs it and returns an empty string.
                    if (txt.Length > 0 & !lb.Items.Contains(txt))
                    {
                        lb.Items.Add(txt);
                    }
                }
                // Focus goes to the list so keystrokes reach Listbox1_KeyDown for type-to-search.
                lb.Select();
                if (lb.Items.Count > 0)
                {
                    // The first item is selected by default so Continue works without a click. The
                    // caller's item replaces it next, but only on an exact, case-sensitive match.
                    lb.SelectedItem = RuntimeHelpers.GetObjectValue(lb.Items[0]);
                }

                lb = null;
                if (selectedItem.Length > 0 && ListBox1.Items.Contains(selectedItem))
                {
                    ListBox1.SelectedItem = selectedItem;
                }

                // An empty prompt keeps the current title, which starts as 'Choose Items'.
                if (prompt.Length > 0)
                {
                    Text = prompt;
                }

                Form argmasterForm = this;
                // The form is passed by ref to gForms.LocateMe before showing and to
                // gForms.LocateMeSave after closing; the locals exist only to satisfy the ref
                // parameters.
                gForms.LocateMe(ref argmasterForm, false, "", false, false);
                BringToFront();
                // ShowDialog blocks until a handler sets DialogResult. Only OK returns
                // _selectedItem; any other result returns the empty string.
                if (ShowDialog() == DialogResult.OK)
                {
                    returnValue = _selectedItem;
                }

                Form argmasterForm1 = this;
                gForms.LocateMeSave(ref argmasterForm1, "");
                return returnValue;
            }
            catch (Exception ex)
            {
                // On any exception the error is logged with the method-name prefix and an empty
                // string is returned, so callers cannot tell an error from Cancel.
                ProjectData.SetProjectError(ex);
                Exception exc = ex;
                string returnValue = "";
                gLogs.WriteErrorLog(_myName + "ShowListBox:\r\n" + exc.Message, exc.ToString(), true);
                ProjectData.ClearProjectError();
                ShowListBoxRet = returnValue;
            }

            return ShowListBoxRet;
        }

        /// <summary>
        /// Same flow as the array overload, reading column colIdx of each DataTable row. When
        /// colIdx2 is zero or more, that column's text is appended after a space to build each
        /// item.
        /// </summary>
        internal string ShowListBox(ref DataTable dtTbl, int colIdx, string selectedItem, string prompt, bool sortList = false, int colIdx2 = -1, bool showUpDownButtons = false, bool useScriptFont = false, bool showAddDeleteButtons = false)
        {
            string ShowListBoxRet;
            try
            {
                string returnValue = "";
                int idx = 0;
                _selectedItem = selectedItem;
                _allowEnterToCloseForm = false;
                _isClosing = false;
                btnUp.Visible = showUpDownButtons;
                btnDown.Visible = showUpDownButtons;
                btnAdd.Visible = showAddDeleteButtons;
                btnDelete.Visible = showAddDeleteButtons;
                _myName = "ListBox.";
                ReadSearchSetting();
                ListBox lb = ListBox1;
                lb.Visible = true;
                lb.Sorted = sortList;
                lb.Items.Clear();
                if (useScriptFont)
                {
                    lb.Font = new Font("Courier New", 9f, FontStyle.Regular);
                    lb.ForeColor = Color.MediumBlue;
                }
                // With an empty table, Rows.Count - 1 is -1 and the loop does not run, leaving an
                // empty list.
                int dtop = checked(dtTbl.Rows.Count - 1);
                for (idx = 0; idx <= dtop; idx++)
                {
                    // DBNull converts to an empty string, so a null cell gives no item unless
                    // colIdx2 adds text.
                    var txt = dtTbl.Rows[idx][colIdx].ToString();
                    // Example: 'Smith' in colIdx and 'Ann' in colIdx2 give 'Smith Ann'. Two null
                    // cells give ' ', which has length 1 and is added.
                    if (colIdx2 > -1)
                        txt += " " + dtTbl.Rows[idx][colIdx2].ToString();

                    if (txt.Length > 0 & !lb.Items.Contains(txt))
                        lb.Items.Add(txt);
                }

                lb.Select();
                if (lb.Items.Count > 0)
                    lb.SelectedItem = RuntimeHelpers.GetObjectValue(lb.Items[0]);
                lb = null;
                // With colIdx2 in use, selectedItem must equal the combined text to be
                // preselected.
                if (selectedItem.Length > 0 && ListBox1.Items.Contains(selectedItem))
                    ListBox1.SelectedItem = selectedItem;
                if (prompt.Length > 0)
                    Text = prompt;

                Form argmasterForm = this;
                gForms.LocateMe(ref argmasterForm, false, "", false, false);
                BringToFront();
                if (ShowDialog() == DialogResult.OK)
                    returnValue = _selectedItem;

                Form argmasterForm1 = this;
                gForms.LocateMeSave(ref argmasterForm1, "");
                return returnValue;
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                Exception exc = ex;
                string returnValue = "";
                gLogs.WriteErrorLog(_myName + "ShowListBox:\r\n" + exc.Message, exc.ToString(), true);
                ProjectData.ClearProjectError();
                ShowListBoxRet = returnValue;
            }

            return ShowListBoxRet;
        }

        /// <summary>
        /// Same flow as the array overload, reading column colIdx of each row in the array; there
        /// is no second column here.
        /// </summary>
        internal string ShowListBox(ref DataRow[] dRows, int colIdx, string selectedItem, string prompt, bool sortList = false, bool showUpDownButtons = false, bool useScriptFont = false, bool showAddDeleteButtons = false)
        {
            string ShowListBoxRet;
            try
            {
                string returnValue = "";
                int idx = 0;
                _selectedItem = selectedItem;
                _allowEnterToCloseForm = false;
                _isClosing = false;
                btnUp.Visible = showUpDownButtons;
                btnDown.Visible = showUpDownButtons;
                btnAdd.Visible = showAddDeleteButtons;
                btnDelete.Visible = showAddDeleteButtons;
                _myName = "ListBox.";
                ReadSearchSetting();
                ListBox lb = ListBox1;
                lb.Visible = true;
                lb.Sorted = sortList;
                lb.Items.Clear();
                if (useScriptFont)
                {
                    lb.Font = new Font("Courier New", 9f, FontStyle.Regular);
                    lb.ForeColor = Color.MediumBlue;
                }
                // GetUpperBound(0) of an empty array is -1, so no rows are read.
                int dtop = dRows.GetUpperBound(0);
                for (idx = 0; idx <= dtop; idx++)
                {
                    // A null entry in dRows throws here and ends in the catch below.
                    var txt = dRows[idx][colIdx].ToString();
                    if (txt.Length > 0 & !lb.Items.Contains(txt))
                    {
                        lb.Items.Add(txt);
                    }
                }

                lb.Select();
                if (lb.Items.Count > 0)
                    lb.SelectedItem = RuntimeHelpers.GetObjectValue(lb.Items[0]);
                lb = null;
                if (selectedItem.Length > 0 && ListBox1.Items.Contains(selectedItem))
                    ListBox1.SelectedItem = selectedItem;
                if (prompt.Length > 0)
                    Text = prompt;

                Form argmasterForm = this;
                gForms.LocateMe(ref argmasterForm, false, "", false, false);
                BringToFront();
                if (ShowDialog() == DialogResult.OK)
                    returnValue = _selectedItem;

                Form argmasterForm1 = this;
                gForms.LocateMeSave(ref argmasterForm1, "");
                return returnValue;
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                Exception exc = ex;
                string returnValue = "";
                gLogs.WriteErrorLog(_myName + "ShowListBox:\r\n" + exc.Message, exc.ToString(), true);
                ProjectData.ClearProjectError();
                ShowListBoxRet = returnValue;
            }

            return ShowListBoxRet;
        }

        /// <summary>
        /// Same flow, copying each ComboBox item's ToString text; the ComboBox itself is not
        /// changed.
        /// </summary>
        internal string ShowListBox(ref ComboBox cboList, string selectedItem, string prompt, bool sortList = false, bool showUpDownButtons = false, bool useScriptFont = false, bool showAddDeleteButtons = false)
        {
            string ShowListBoxRet;
            try
            {
                string returnValue = "";
                int idx = 0;
                _selectedItem = selectedItem;
                _allowEnterToCloseForm = false;
                _isClosing = false;
                btnUp.Visible = showUpDownButtons;
                btnDown.Visible = showUpDownButtons;
                btnAdd.Visible = showAddDeleteButtons;
                btnDelete.Visible = showAddDeleteButtons;
                _myName = "ListBox.";
                ReadSearchSetting();
                ListBox lb = ListBox1;
                lb.Visible = true;
                lb.Sorted = sortList;
                lb.Items.Clear();
                if (useScriptFont)
                {
                    lb.Font = new Font("Courier New", 9f, FontStyle.Regular);
                    lb.ForeColor = Color.MediumBlue;
                }
                // An empty ComboBox gives -1 and no items.
                int dtop = checked(cboList.Items.Count - 1);
                for (idx = 0; idx <= dtop; idx++)
                {
                    var txt = cboList.Items[idx].ToString();
                    if (txt.Length > 0 & !lb.Items.Contains(txt))
                    {
                        lb.Items.Add(txt);
                    }
                }

                lb.Select();
                if (lb.Items.Count > 0)
                    lb.SelectedItem = RuntimeHelpers.GetObjectValue(lb.Items[0]);
                lb = null;
                if (selectedItem.Length > 0 && ListBox1.Items.Contains(selectedItem))
                    ListBox1.SelectedItem = selectedItem;
                if (prompt.Length > 0)
                    Text = prompt;

                Form argmasterForm = this;
                gForms.LocateMe(ref argmasterForm, false, "", false, false);
                BringToFront();
                if (ShowDialog() == DialogResult.OK)
                    returnValue = _selectedItem;

                Form argmasterForm1 = this;
                gForms.LocateMeSave(ref argmasterForm1, "");
                return returnValue;
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                Exception exc = ex;
                string returnValue = "";
                gLogs.WriteErrorLog(_myName + "ShowListBox:\r\n" + exc.Message, exc.ToString(), true);
                ProjectData.ClearProjectError();
                ShowListBoxRet = returnValue;
            }

            return ShowListBoxRet;
        }

        /// <summary>
        /// Splits the text on '|' and hands the pieces to the string-array overload. Example:
        /// 'A|B||C' gives 'A', 'B', '' and 'C', and the empty piece is skipped when loading. A
        /// reordered list comes back in the same pipe-joined form, e.g. 'C|A|B'.
        /// </summary>
        internal string ShowListBox(string listItems, string selectedItem, string prompt, bool sortList = false, bool showUpDownButtons = false, bool useScriptFont = false, bool showAddDeleteButtons = false)
        {
            string[] arrList = listItems.Split(Conversions.ToChar("|"));
            string ShowListBoxRet = ShowListBox(arrList, selectedItem, prompt, sortList, showUpDownButtons, useScriptFont, showAddDeleteButtons);
            arrList = null;
            return ShowListBoxRet;
        }

        /// <summary>
        /// Same flow as the other overloads for an array of strings. A null array or null element
        /// throws inside the try, and the method logs it and returns an empty string.
        /// </summary>
        internal string ShowListBox(string[] lstItems, string selectedItem, string prompt, bool sortList = false, bool showUpDownButtons = false, bool useScriptFont = false, bool showAddDeleteButtons = false)
        {
            string returnValue = "";
            try
            {
                _selectedItem = selectedItem;
                _allowEnterToCloseForm = false;
                _isClosing = false;
                btnUp.Visible = showUpDownButtons;
                btnDown.Visible = showUpDownButtons;
                btnAdd.Visible = showAddDeleteButtons;
                btnDelete.Visible = showAddDeleteButtons;
                _myName = "ListBox";
                ReadSearchSetting();
                ListBox lb = ListBox1;
                lb.Visible = true;
                lb.Sorted = sortList;
                lb.Items.Clear();
                if (useScriptFont)
                {
                    lb.Font = new Font("Courier New", 9f, FontStyle.Regular);
                    lb.ForeColor = Color.MediumBlue;
                }
                foreach (var stritem in lstItems)
                {
                    if (stritem.Length > 0 && !lb.Items.Contains(stritem))
                    {
                        lb.Items.Add(stritem);
                    }
                }

                lb.Select();
                if (lb.Items.Count > 0)
                    lb.SelectedItem = RuntimeHelpers.GetObjectValue(lb.Items[0]);
                lb = null;
                if (selectedItem.Length > 0 && ListBox1.Items.Contains(selectedItem))
                    ListBox1.SelectedItem = selectedItem;
                if (prompt.Length > 0)
                    Text = prompt;

                Form argmasterForm = this;
                gForms.LocateMe(ref argmasterForm, false, "", false, false);
                BringToFront();
                // Here the result variable lives outside the try, so the success and error paths
                // share the single return below.
                if (ShowDialog() == DialogResult.OK)
                    returnValue = _selectedItem;

                Form argmasterForm1 = this;
                gForms.LocateMeSave(ref argmasterForm1, "");
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                Exception exc = ex;
                returnValue = "";
                gLogs.WriteErrorLog(_myName + "ShowListBox:\r\n" + exc.Message, exc.ToString(), true);
                ProjectData.ClearProjectError();
            }
            finally
            {
                lstItems = null;
            }

            return returnValue;
        }

        /// <summary>
        /// Shows the list for editing and, on Continue, returns every remaining item in display
        /// order as an ArrayList of strings. Cancel and errors return an empty ArrayList, and so
        /// does Continue on an empty list that the user agreed to clear.
        /// </summary>
        internal ArrayList ShowListBoxAll(string[] lstItems, string prompt, bool sortList = false, bool showUpDownButtons = false, bool useScriptFont = false, bool showAddDeleteButtons = false)
        {
            var lstValues = new ArrayList();
            try
            {
                _allowEnterToCloseForm = false;
                _isClosing = false;
                // Set before the dialog shows so the handlers see all-values mode from the first
                // event.
                _returnAllValues = true;
                btnUp.Visible = showUpDownButtons;
                btnDown.Visible = showUpDownButtons;
                btnAdd.Visible = showAddDeleteButtons;
                btnDelete.Visible = showAddDeleteButtons;
                _myName = "ListBox";
                // With Add/Delete shown, the search checkbox, help label and their separator are
                // hidden and the saved setting is not read. chkSearch then keeps its current
                // state, which is unchecked on a new dialog, so typed text matches anywhere in an
                // item.
                if (showAddDeleteButtons)
                {
                    chkSearch.Visible = false;
                    lblHelp.Visible = false;
                    sepCheck.Visible = false;
                }
                else
                {
                    ReadSearchSetting();
                }

                ListBox lb = ListBox1;
                lb.Visible = true;
                lb.Sorted = sortList;
                lb.Items.Clear();
                if (useScriptFont)
                {
                    lb.Font = new Font("Courier New", 9f, FontStyle.Regular);
                    lb.ForeColor = Color.MediumBlue;
                }
                foreach (var stritem in lstItems)
                {
                    if (stritem.Length > 0 && !lb.Items.Contains(stritem))
                    {
                        lb.Items.Add(stritem);
                    }
                }

                lb.Select();
                if (lb.Items.Count > 0)
                    lb.SelectedItem = RuntimeHelpers.GetObjectValue(lb.Items[0]);
                lb = null;
                if (prompt.Length > 0)
                    Text = prompt;

                Form argmasterForm = this;
                gForms.LocateMe(ref argmasterForm, false, "", false, false);
                BringToFront();
                // The list is read after ShowDialog returns; ShowDialog hides the form rather than
                // disposing it, so ListBox1 still holds the edited items.
                if (ShowDialog() == DialogResult.OK)
                {
                    lstValues = new ArrayList();
                    ListBox argctl = ListBox1;
                    foreach (var strval in argctl.Items)
                        lstValues.Add(Conversions.ToString(strval));
                    argctl = null;
                }

                Form argmasterForm1 = this;
                gForms.LocateMeSave(ref argmasterForm1, "");
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                Exception exc = ex;
                // Any partly built list is discarded on error so callers get an empty ArrayList.
                lstValues = new ArrayList();
                gLogs.WriteErrorLog(_myName + "ShowListBoxAll:\r\n" + exc.Message, exc.ToString(), true);
                ProjectData.ClearProjectError();
            }
            finally
            {
                lstItems = null;
            }

            return lstValues;
        }

        /// <summary>
        /// In all-values mode a double-click is ignored; otherwise it accepts the selection as
        /// Continue would.
        /// </summary>
        private void ListBoxDoubleClick(object sender, EventArgs e)
        {
            if (!_returnAllValues)
            {
                ValidateListSelection();
            }
        }

        /// <summary>
        /// Decides the single-item or reorder result and closes the dialog by setting DialogResult
        /// to OK. When nothing is selected in single-item mode, it shows a message and leaves the
        /// dialog open.
        /// </summary>
        private void ValidateListSelection()
        {
            try
            {
                var lb = ListBox1;
                // Reorder mode: every item is returned in its current order, whether or not one is
                // selected.
                if (btnUp.Visible)
                {
                    _selectedItem = "";
                    int dtop = checked(lb.Items.Count - 1);
                    for (int idx = 0; idx <= dtop; idx++)
                    {
                        // Example: items 'A', 'B', 'C' build 'A|B|C|', and the trim gives 'A|B|C'.
                        // TrimEnd strips every trailing '|', and an empty list gives ''.
                        _selectedItem = _selectedItem + lb.Items[idx].ToString() + "|";
                    }

                    _selectedItem = _selectedItem.TrimEnd(Conversions.ToChar("|"));
                    DialogResult = DialogResult.OK;
                }
                else if (lb.SelectedIndex > -1)
                {
                    // Single-item mode returns the selected item's text.
                    _selectedItem = lb.SelectedItem.ToString();
                    DialogResult = DialogResult.OK;
                }
                else
                {
                    // Returning without setting DialogResult keeps the dialog open for another
                    // try.
                    MessageBox.Show("Select an item from the list.", "More Info Required", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                lb = null;
            }
            catch (Exception ex)
            {
                // Errors are logged through gLogs.WriteToLog and the dialog stays open.
                ProjectData.SetProjectError(ex);
                Exception ex2 = ex;
                gLogs.WriteToLog(ref ex2, true);
                ProjectData.ClearProjectError();
            }
        }

        /// <summary>
        /// Asks for a new item and adds it unless it is empty or already listed. While sorting is
        /// still on, ListBox places it in sorted position; otherwise it goes at the end.
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            // InputBox returns an empty string when cancelled, which the length test treats as
            // nothing to add.
            string itemVal = Interaction.InputBox("Enter a New Item", "Add Item to List");
            try
            {
                if (itemVal.Length > 0)
                {
                    ListBox lb = ListBox1;
                    if (!lb.Items.Contains(itemVal))
                        lb.Items.Add(itemVal);
                    lb = null;
                }
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                Exception ex2 = ex;
                gLogs.WriteToLog(ref ex2, true);
                ProjectData.ClearProjectError();
            }
        }

        /// <summary>
        /// Removes the selected item; with no selection the click does nothing.
        /// </summary>
        private void btnDelete_Click(object sender, EventArgs e)
        {
            try
            {
                ListBox lb = ListBox1;
                if (lb.SelectedIndex > -1)
                {
                    lb.Items.RemoveAt(lb.SelectedIndex);
                }

                lb = null;
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                Exception ex2 = ex;
                gLogs.WriteToLog(ref ex2, true);
                ProjectData.ClearProjectError();
            }
        }

        /// <summary>
        /// A mouse click starts a fresh search by emptying the typed text.
        /// </summary>
        private void ListBox1_Click(object sender, EventArgs e)
        {
            ClearKeyTextSearch();
        }

        /// <summary>
        /// Turns keystrokes into an incremental search over the items. Enter, Escape and every key
        /// that yields text or 'back' are consumed here; the rest fall through to the ListBox.
        /// </summary>
        private void Listbox1_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                switch (e.KeyCode)
                {
                    case Keys.Return:
                        {
                            // Enter is suppressed and repeats the search with the current text.
                            // Because the search starts after the selected item, each Enter jumps
                            // to the next match.
                            e.SuppressKeyPress = true;
                            lblSearch.Text = _keySearchText;
                            RunTextSearchByKey();
                            break;
                        }
                    case Keys.Escape:
                        {
                            // Escape empties the search text and label without moving the
                            // selection.
                            ClearKeyTextSearch();
                            break;
                        }
                    default:
                        {
                            string newChars = SwapKeyCodeForText(e);
                            // Keys mapped to "" (arrows, page keys, Shift and the like) are left
                            // to the ListBox, so they move the selection as usual.
                            if (newChars.Length == 0)
                            {
                                break;
                            }

                            // "back" is the sentinel SwapKeyCodeForText returns for Backspace. It
                            // removes one character and does nothing on empty text.
                            if (Operators.CompareString(newChars, "back", false) != 0)
                            {
                                // The new character is appended and the whole string is searched
                                // again from after the selection.
                                _keySearchText = _keySearchText + newChars;
                            }
                            else if (_keySearchText.Length > 0)
                            {
                                _keySearchText = _keySearchText.Substring(0, checked(_keySearchText.Length - 1));
                            }

                            // SuppressKeyPress keeps the character from reaching the ListBox, so
                            // the ListBox does not also handle it as input.
                            e.SuppressKeyPress = true;
                            lblSearch.Text = _keySearchText;
                            RunTextSearchByKey();
                            break;
                        }
                }
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                Exception ex2 = ex;
                gLogs.WriteToLog(ref ex2, true);
                ProjectData.ClearProjectError();
            }
        }

        private void btnUp_Click(object sender, EventArgs e)
        {
            MoveItemUpOrDown(true);
        }

        private void btnDown_Click(object sender, EventArgs e)
        {
            MoveItemUpOrDown(false);
        }

        /// <summary>
        /// Swaps the selected item with its neighbour and keeps it selected. Nothing happens with
        /// no selection, at the top when moving up, or at the bottom when moving down.
        /// </summary>
        private void MoveItemUpOrDown(bool moveUp)
        {
            try
            {
                ListBox lb = ListBox1;
                int idx = lb.SelectedIndex;
                if (idx > -1)
                {
                    // Sorting is switched off before the swap and stays off for this dialog, so
                    // the user's order is kept.
                    lb.Sorted = false;
                    if (moveUp)
                    {
                        if (idx == 0)
                        {
                            return;
                        }

                        // Example: items A, B, C with C (index 2) selected and moveUp give A, C, B
                        // with index 1 selected.
                        string itm = Conversions.ToString(lb.Items[idx]);
                        string itmPrev = Conversions.ToString(lb.Items[checked(idx - 1)]);
                        lb.Items[idx] = itmPrev;
                        lb.Items[checked(idx - 1)] = itm;
                        lb.SelectedIndex = checked(idx - 1);
                    }
                    else
                    {
                        // The last index is Count - 1; moving down from there has no neighbour to
                        // swap with.
                        if (idx == checked(lb.Items.Count - 1))
                        {
                            return;
                        }

                        string itm = Conversions.ToString(lb.Items[idx]);
                        string itmNext = Conversions.ToString(lb.Items[checked(idx + 1)]);
                        lb.Items[idx] = itmNext;
                        lb.Items[checked(idx + 1)] = itm;
                        lb.SelectedIndex = checked(idx + 1);
                    }
                }

                lb = null;
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                Exception ex2 = ex;
                gLogs.WriteToLog(ref ex2, true);
                ProjectData.ClearProjectError();
            }
        }

        /// <summary>
        /// Resets the typed search and shows the now-empty text in lblSearch.
        /// </summary>
        private void ClearKeyTextSearch()
        {
            _keySearchText = "";
            ShowSearchText();
        }

        private void ShowSearchText()
        {
            lblSearch.Text = _keySearchText;
        }

        /// <summary>
        /// Selects the next item, starting after the current one and wrapping to the top, whose
        /// lowercase text starts with the lowercase search text (chkSearch checked) or contains it.
        /// The match is scrolled to the top; with no match the selection stays. Example: items
        /// 'cab', 'abc', 'xyz' with 'cab' selected. Typing 'a' scans from index 1 and selects
        /// 'abc'; typing 'b' makes 'ab', scans 'xyz', wraps and selects 'cab'.
        /// </summary>
        private void RunTextSearchByKey()
        {
            int idx = 0;
            bool foundIt = false;
            int i = 0;
            try
            {
                // Empty search text, e.g. after Backspace removes the last character, leaves the
                // selection alone.
                if (_keySearchText.Length <= 0)
                {
                    return;
                }

                string str = _keySearchText.ToLower();
                ListBox lb = ListBox1;
                // The scan starts one past the selection so repeated searches move forward; with
                // no selection SelectedIndex is -1 and the start becomes 0.
                idx = checked(lb.SelectedIndex + 1);
                if (idx < 0)
                {
                    idx = 0;
                }

                // Past the last item the scan starts over at 0; e.g. 3 items with index 2 selected
                // give 3, which is reset to 0.
                if (idx >= lb.Items.Count)
                {
                    idx = 0;
                }

                int topLimit = checked(lb.Items.Count - 1);
                for (i = idx; i <= topLimit; i++)
                {
                    if (lb.Items[i] != null)
                    {
                        string txt = lb.Items[i].ToString().ToLower();
                        if (chkSearch.Checked)
                        {
                            if (txt.StartsWith(str))
                            {
                                foundIt = true;
                            }
                        }
                        else if (txt.Contains(str))
                        {
                            foundIt = true;
                        }

                        if (foundIt)
                        {
                            lb.SelectedIndex = i;
                            // TopIndex scrolls the match into view at the top of the list.
                            lb.TopIndex = i;
                            break;
                        }
                    }
                }

                // The second pass covers the items before the start, so the selected item itself
                // is checked last. With a start of 0, idx - 1 is -1 and the pass is skipped, so
                // each item is checked at most once.
                if (!foundIt)
                {
                    int topLimit2 = checked(idx - 1);
                    for (i = 0; i <= topLimit2; i++)
                    {
                        if (lb.Items[i] != null)
                        {
                            string txt = lb.Items[i].ToString().ToLower();
                            if (chkSearch.Checked)
                            {
                                if (txt.StartsWith(str))
                                {
                                    foundIt = true;
                                }
                            }
                            else if (txt.Contains(str))
                            {
                                foundIt = true;
                            }

                            if (foundIt)
                            {
                                lb.SelectedIndex = i;
                                lb.TopIndex = i;
                                break;
                            }
                        }
                    }
                }

                lb = null;
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                Exception exc = ex;
                gLogs.WriteErrorLog(_myName + "RunTextSearchByKey:\r\n" + exc.Message, exc.ToString(), true);
                ProjectData.ClearProjectError();
            }
        }

        /// <summary>
        /// Stores the checkbox state as '1' or '0' under ListSearch/SearchTextStart, which
        /// ReadSearchSetting loads when a list is next shown.
        /// </summary>
        private void chkSearch_CheckedChanged(object sender, EventArgs e)
        {
            string txt = "0";
            try
            {
                if (chkSearch.Checked)
                {
                    txt = "1";
                }

                gPrefs.UserPrefSave("ListSearch", "SearchTextStart", txt, false);
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                Exception ex2 = ex;
                gLogs.WriteToLog(ref ex2, true);
                ProjectData.ClearProjectError();
            }
        }

        /// <summary>
        /// Reads the stored search mode; a missing or empty value counts as '0', and only '1'
        /// checks the box.
        /// </summary>
        private void ReadSearchSetting()
        {
            // The preference read sits outside the try, so an exception from it goes to the
            // calling ShowListBox method, whose catch logs it.
            string txt = gPrefs.UserPrefRead("ListSearch", "SearchTextStart", false);
            try
            {
                if (txt.Length == 0)
                {
                    txt = "0";
                }

                chkSearch.Checked = Operators.CompareString(txt, "1", false) == 0;
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                Exception ex2 = ex;
                gLogs.WriteToLog(ref ex2, true);
                ProjectData.ClearProjectError();
            }
        }

        /// <summary>
        /// Maps a KeyDown event to the text to add to the search: a character string, '' for keys
        /// the ListBox should handle itself, or the 'back' sentinel for Backspace. A first switch
        /// works from the lowercase key name. A second switch on KeyCode then overrides that result
        /// for the keys it lists.
        /// </summary>
        private string SwapKeyCodeForText(KeyEventArgs e)
        {
            // The lowercase Keys enum name, e.g. 'a' for Keys.A or 'numpad1' for Keys.NumPad1,
            // drives the first switch.
            var ReturnValue = e.KeyCode.ToString().ToLower();
            try
            {
                switch (ReturnValue ?? "")
                {
                    case "oemminus":
                        {
                            ReturnValue = "-";
                            break;
                        }
                    case "oemplus":
                        {
                            ReturnValue = "+";
                            break;
                        }
                    case "oemcomma":
                        {
                            ReturnValue = ",";
                            break;
                        }
                    case "oemperiod":
                        {
                            ReturnValue = ".";
                            break;
                        }
                    case "oembackslash":
                        {
                            ReturnValue = @"\";
                            break;
                        }
                    case "oemquestion":
                        {
                            ReturnValue = "?";
                            break;
                        }
                    case "oemsemicolon":
                        {
                            ReturnValue = ";";
                            break;
                        }
                    case "&":
                        {
                            ReturnValue = "&";
                            break;
                        }

                    default:
                        {
                            // Non-Oem keys become the character whose code is the key value, and
                            // Oem keys not matched above become ''. Example: Keys.A has value 65
                            // and gives 'A', so typed letters show upper case in lblSearch; the
                            // search lowercases them before matching.
                            ReturnValue = !ReturnValue.StartsWith("oem") ? Strings.Chr(e.KeyValue).ToString() : "";
                            break;
                        }
                }

                // Chr of a key value gives the right character only for letters and top-row
                // digits, so this switch corrects other keys. Keys.NumPad1 is 97, which Chr turns
                // into 'a', and here it becomes '1'.
                switch (e.KeyCode)
                {
                    // Digit keys give the digit. For 1 to 9, Shift gives the symbol above it on
                    // the top row (Shift+1 is '!'), keypad digits included, while Shift+0 still
                    // gives '0'.
                    case Keys.D0:
                    case Keys.NumPad0:
                        {
                            ReturnValue = "0";
                            break;
                        }
                    case Keys.D1:
                    case Keys.NumPad1:
                    case Keys.OemSemicolon:
                        {
                            ReturnValue = "1";
                            if (e.Shift)
                            {
                                ReturnValue = "!";
                            }

                            break;
                        }
                    case Keys.D2:
                    case Keys.NumPad2:
                    case Keys.OemQuestion:
                        {
                            ReturnValue = "2";
                            if (e.Shift)
                            {
                                ReturnValue = "@";
                            }

                            break;
                        }
                    case Keys.D3:
                    case Keys.NumPad3:
                    case Keys.Oemtilde:
                        {
                            ReturnValue = "3";
                            if (e.Shift)
                            {
                                ReturnValue = "#";
                            }

                            break;
                        }
                    case Keys.D4:
                    case Keys.NumPad4:
                    case Keys.OemOpenBrackets:
                        {
                            ReturnValue = "4";
                            if (e.Shift)
                            {
                                ReturnValue = "$";
                            }

                            break;
                        }
                    case Keys.D5:
                    case Keys.NumPad5:
                    case Keys.OemPipe:
                        {
                            ReturnValue = "5";
                            if (e.Shift)
                            {
                                ReturnValue = "%";
                            }

                            break;
                        }
                    case Keys.D6:
                    case Keys.NumPad6:
                    case Keys.OemCloseBrackets:
                        {
                            ReturnValue = "6";
                            if (e.Shift)
                            {
                                ReturnValue = "^";
                            }

                            break;
                        }
                    case Keys.D7:
                    case Keys.NumPad7:
                    case Keys.OemQuotes:
                        {
                            ReturnValue = "7";
                            if (e.Shift)
                            {
                                ReturnValue = "&";
                            }

                            break;
                        }
                    case Keys.D8:
                    case Keys.NumPad8:
                    case Keys.Oem8:
                        {
                            ReturnValue = "8";
                            if (e.Shift)
                            {
                                ReturnValue = "*";
                            }

                            break;
                        }
                    case Keys.D9:
                    case Keys.NumPad9:
                        {
                            ReturnValue = "9";
                            if (e.Shift)
                            {
                                ReturnValue = "(";
                            }

                            break;
                        }
                    // The keypad operator keys replace what Chr would give for their values; e.g.
                    // Keys.Multiply is 106, which Chr makes 'j'.
                    case Keys.Multiply:
                        {
                            ReturnValue = "*";
                            break;
                        }
                    case Keys.Add:
                        {
                            ReturnValue = "+";
                            break;
                        }
                    case Keys.Separator:
                        {
                            ReturnValue = "";
                            break;
                        }
                    case Keys.Subtract:
                        {
                            ReturnValue = "-";
                            break;
                        }
                    case Keys.Decimal:
                        {
                            ReturnValue = ".";
                            break;
                        }
                    case Keys.Divide:
                        {
                            ReturnValue = "/";
                            break;
                        }
                    // Control, navigation, lock and function keys give '', which Listbox1_KeyDown
                    // passes to the ListBox. Without this list, Keys.Left (37) would become '%'
                    // through Chr.
                    case Keys.LButton:
                    case Keys.RButton:
                    case Keys.Cancel:
                    case Keys.MButton:
                    case Keys.Tab:
                    case Keys.Clear:
                    case Keys.Return:
                    case Keys.ShiftKey:
                    case Keys.ControlKey:
                    case Keys.Menu:
                    case Keys.Pause:
                    case Keys.Capital:
                    case Keys.Escape:
                    case Keys.Prior:
                    case Keys.Next:
                    case Keys.End:
                    case Keys.Home:
                    case Keys.Left:
                    case Keys.Up:
                    case Keys.Right:
                    case Keys.Down:
                    case Keys.Select:
                    case Keys.Print:
                    case Keys.Execute:
                    case Keys.Snapshot:
                    case Keys.Insert:
                    case Keys.Delete:
                    case Keys.Help:
                    case Keys.F1:
                    case Keys.F2:
                    case Keys.F3:
                    case Keys.F4:
                    case Keys.F5:
                    case Keys.F6:
                    case Keys.F7:
                    case Keys.F8:
                    case Keys.F9:
                    case Keys.F10:
                    case Keys.F11:
                    case Keys.F12:
                    case Keys.F13:
                    case Keys.F14:
                    case Keys.F15:
                    case Keys.F16:
                    case Keys.F17:
                    case Keys.F18:
                    case Keys.F19:
                    case Keys.F20:
                    case Keys.F21:
                    case Keys.F22:
                    case Keys.F23:
                    case Keys.F24:
                    case Keys.NumLock:
                    case Keys.Scroll:
                    case Keys.Control:
                        {
                            ReturnValue = "";
                            break;
                        }

                    // Backspace returns the 'back' sentinel instead of the character Chr(8) would
                    // give.
                    case Keys.Back:
                        {
                            ReturnValue = "back";
                            break;
                        }
                }
            }
            catch (Exception ex)
            {
                // On error the lowercase key name is returned, so the letters of that name are
                // appended to the search text.
                ProjectData.SetProjectError(ex);
                Exception exc = ex;
                ReturnValue = e.KeyCode.ToString().ToLower();
                gLogs.WriteErrorLog(_myName + "SwapKeyCodeForText:\r\n" + exc.Message, exc.ToString(), false);
                ProjectData.ClearProjectError();
            }

            return ReturnValue;
        }

        /// <summary>
        /// Sets _isClosing and OK only when ValidateInput returns true, which happens only in
        /// all-values mode. In single-item and reorder modes, ValidateListSelection has already set
        /// DialogResult itself, so the dialog closes with _isClosing left unchanged.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                if (ValidateInput())
                {
                    _isClosing = true;
                    DialogResult = DialogResult.OK;
                }
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                Exception ex2 = ex;
                gLogs.WriteToLog(ref ex2, true);
                ProjectData.ClearProjectError();
            }
        }

        /// <summary>
        /// Marks the dialog as closing and returns Cancel, which the ShowListBox overloads turn
        /// into an empty result.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                ProjectData.ClearProjectError();
                _isClosing = true;
                DialogResult = DialogResult.Cancel;
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
            }
        }

        /// <summary>
        /// Returns true only in all-values mode, when the list has items or the user agrees to an
        /// empty one. In the other modes it runs ValidateListSelection for its side effects and
        /// returns false.
        /// </summary>
        private bool ValidateInput()
        {
            bool ValidateInputRet;
            try
            {
                bool returnValue = false;
                if (!_returnAllValues)
                {
                    ValidateListSelection();
                }
                else if (ListBox1.Items.Count == 0)
                {
                    // Answering No leaves the dialog open so the user can add items or cancel.
                    if (MessageBox.Show("You have no items in this list... do you want to clear all field values?", "Clear Field?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        returnValue = true;
                    }
                }
                else
                {
                    // A non-empty list is always accepted as it stands in all-values mode; no item
                    // needs to be selected.
                    returnValue = true;
                }

                ValidateInputRet = returnValue;
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                Exception ex2 = ex;
                bool returnValue = false;
                gLogs.WriteToLog(ref ex2, false);
                ProjectData.ClearProjectError();
                ValidateInputRet = returnValue;
            }

            return ValidateInputRet;
        }
    }
}
