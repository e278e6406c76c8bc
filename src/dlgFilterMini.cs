/*
 * Shows a modal dialog where the user picks one field, one operator and a value, and turns them
 * into a single condition string for a query. PromptUserForInput fills the field list from
 * pipe-delimited names, fills the operators through AddOperators, and splits any existing
 * condition back into the three controls before showing the form. Continue and Clear Filter both
 * go through TryOKClick and ValidateInput, which builds the clause with CreateWhereClause to test
 * it. After OK, the caller's string is replaced by the rebuilt clause, or by an empty string after
 * Clear Filter. _flds and _typs are parallel arrays that are filled before the form is shown and
 * nulled once the result is built.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace BaseCode6 {
    /// <summary>
    /// Mini filter dialog.
    /// Provides field/operator/value selection for building filter queries.
    /// </summary>
    [Microsoft.VisualBasic.CompilerServices.DesignerGenerated]
    internal class dlgFilterMini : baseDlg {

        // ---------------------------------------------------------------
        // Designer-generated controls
        // ---------------------------------------------------------------
        private System.ComponentModel.IContainer components;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.Runtime.CompilerServices.AccessedThroughProperty("ToolStrip1")]
        private System.Windows.Forms.ToolStrip _ToolStrip1;

        /// <summary>
        /// Backs the btnOK property, whose setter moves btnOK_Click from the old button to the new
        /// one; btnCancel and btnClear are wired the same way.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.Runtime.CompilerServices.AccessedThroughProperty("btnOK")]
        private System.Windows.Forms.ToolStripButton _btnOK;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.Runtime.CompilerServices.AccessedThroughProperty("btnCancel")]
        private System.Windows.Forms.ToolStripButton _btnCancel;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.Runtime.CompilerServices.AccessedThroughProperty("pnlWhere")]
        private System.Windows.Forms.TableLayoutPanel _pnlWhere;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.Runtime.CompilerServices.AccessedThroughProperty("Label7")]
        private System.Windows.Forms.Label _Label7;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.Runtime.CompilerServices.AccessedThroughProperty("Label4")]
        private System.Windows.Forms.Label _Label4;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.Runtime.CompilerServices.AccessedThroughProperty("cboWhereFlds")]
        private System.Windows.Forms.ComboBox _cboWhereFlds;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.Runtime.CompilerServices.AccessedThroughProperty("cboOps")]
        private System.Windows.Forms.ComboBox _cboOps;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.Runtime.CompilerServices.AccessedThroughProperty("txtWhere")]
        private System.Windows.Forms.TextBox _txtWhere;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.Runtime.CompilerServices.AccessedThroughProperty("Label1")]
        private System.Windows.Forms.Label _Label1;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.Runtime.CompilerServices.AccessedThroughProperty("sepClear")]
        private System.Windows.Forms.ToolStripSeparator _sepClear;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.Runtime.CompilerServices.AccessedThroughProperty("btnClear")]
        private System.Windows.Forms.ToolStripButton _btnClear;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.Runtime.CompilerServices.AccessedThroughProperty("sepCancel")]
        private System.Windows.Forms.ToolStripSeparator _sepCancel;

        // ---------------------------------------------------------------
        // Class-level fields
        // ---------------------------------------------------------------
        private string _dbType;
        /// <summary>
        /// Set by the Clear Filter and Continue handlers and read after ShowDialog returns to
        /// decide between an empty result and a built clause.
        /// </summary>
        private bool _clearFilter;
        private string _filters;
        /// <summary>
        /// Pipe-delimited operator list; AddOperators fills the combo from it and
        /// PromptUserForInput searches it to rebuild operators of several words.
        /// </summary>
        private string _ops;
        /// <summary>
        /// Field names after bracketing, index-aligned with _typs so CreateWhereClause can find a
        /// field's type by position.
        /// </summary>
        private string[] _flds;
        /// <summary>
        /// Field types split from fldTypes; they must be at least as many as _flds, or the lookup
        /// in CreateWhereClause throws and yields an empty clause.
        /// </summary>
        private string[] _typs;

        // ---------------------------------------------------------------
        // Designer-generated properties
        // ---------------------------------------------------------------
        internal virtual System.Windows.Forms.ToolStrip ToolStrip1 {
            get {
                return m_ToolStrip1;
            }
            // Synchronized locks on this instance for the setter, so concurrent assignments of a
            // control are serialized.
            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                m_ToolStrip1 = value;
            }
        }
        [System.Runtime.CompilerServices.AccessedThroughProperty("ToolStrip1")]
        private System.Windows.Forms.ToolStrip m_ToolStrip1;

        internal virtual System.Windows.Forms.ToolStripButton btnOK {
            get {
                return _btnOK;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                // The old button is unhooked before the field changes, so a replaced button stops
                // firing btnOK_Click and the new one is subscribed exactly once; assigning null
                // only unhooks.
                EventHandler handler = this.btnOK_Click;
                System.Windows.Forms.ToolStripButton val = _btnOK;
                if (val != null) {
                    val.Click -= handler;
                }
                _btnOK = value;
                val = _btnOK;
                if (val != null) {
                    val.Click += handler;
                }
            }
        }

        internal virtual System.Windows.Forms.ToolStripButton btnCancel {
            get {
                return _btnCancel;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                // Same unhook-then-hook sequence as btnOK, for btnCancel_Click.
                EventHandler handler = this.btnCancel_Click;
                System.Windows.Forms.ToolStripButton val = _btnCancel;
                if (val != null) {
                    val.Click -= handler;
                }
                _btnCancel = value;
                val = _btnCancel;
                if (val != null) {
                    val.Click += handler;
                }
            }
        }

        internal virtual System.Windows.Forms.TableLayoutPanel pnlWhere {
            get {
                return m_pnlWhere;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                m_pnlWhere = value;
            }
        }
        [System.Runtime.CompilerServices.AccessedThroughProperty("pnlWhere")]
        private System.Windows.Forms.TableLayoutPanel m_pnlWhere;

        internal virtual System.Windows.Forms.Label Label7 {
            get {
                return m_Label7;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                m_Label7 = value;
            }
        }
        [System.Runtime.CompilerServices.AccessedThroughProperty("Label7")]
        private System.Windows.Forms.Label m_Label7;

        internal virtual System.Windows.Forms.Label Label4 {
            get {
                return m_Label4;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                m_Label4 = value;
            }
        }
        [System.Runtime.CompilerServices.AccessedThroughProperty("Label4")]
        private System.Windows.Forms.Label m_Label4;

        internal virtual System.Windows.Forms.ComboBox cboWhereFlds {
            get {
                return m_cboWhereFlds;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                m_cboWhereFlds = value;
            }
        }
        [System.Runtime.CompilerServices.AccessedThroughProperty("cboWhereFlds")]
        private System.Windows.Forms.ComboBox m_cboWhereFlds;

        internal virtual System.Windows.Forms.ComboBox cboOps {
            get {
                return m_cboOps;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                m_cboOps = value;
            }
        }
        [System.Runtime.CompilerServices.AccessedThroughProperty("cboOps")]
        private System.Windows.Forms.ComboBox m_cboOps;

        internal virtual System.Windows.Forms.TextBox txtWhere {
            get {
                return m_txtWhere;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                m_txtWhere = value;
            }
        }
        [System.Runtime.CompilerServices.AccessedThroughProperty("txtWhere")]
        private System.Windows.Forms.TextBox m_txtWhere;

        internal virtual System.Windows.Forms.Label Label1 {
            get {
                return m_Label1;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                m_Label1 = value;
            }
        }
        [System.Runtime.CompilerServices.AccessedThroughProperty("Label1")]
        private System.Windows.Forms.Label m_Label1;

        internal virtual System.Windows.Forms.ToolStripSeparator sepClear {
            get {
                return m_sepClear;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                m_sepClear = value;
            }
        }
        [System.Runtime.CompilerServices.AccessedThroughProperty("sepClear")]
        private System.Windows.Forms.ToolStripSeparator m_sepClear;

        internal virtual System.Windows.Forms.ToolStripButton btnClear {
            get {
                return _btnClear;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                // Same unhook-then-hook sequence as btnOK, for btnClear_Click.
                EventHandler handler = this.btnClear_Click;
                System.Windows.Forms.ToolStripButton val = _btnClear;
                if (val != null) {
                    val.Click -= handler;
                }
                _btnClear = value;
                val = _btnClear;
                if (val != null) {
                    val.Click += handler;
                }
            }
        }

        internal virtual System.Windows.Forms.ToolStripSeparator sepCancel {
            get {
                return m_sepCancel;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                m_sepCancel = value;
            }
        }
        [System.Runtime.CompilerServices.AccessedThroughProperty("sepCancel")]
        private System.Windows.Forms.ToolStripSeparator m_sepCancel;

        /// <summary>
        /// Constructor - initializes default filter and operator lists
        /// </summary>
        public dlgFilterMini()
            : base() {
            // All state is set before InitializeComponent, because that call assigns the button
            // properties and so wires the click handlers.
            _dbType = "";
            _clearFilter = false;
            _filters = (mData.CUSTOM_FILTERS);
            _ops = (mData.CUSTOM_OPERATORS);
            _flds = null;
            _typs = null;
            // This call is required by the designer.
            InitializeComponent();
        }

        /// <summary>
        /// Dispose method - cleans up designer-generated components
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void Dispose(bool disposing) {
            try {
                // components is disposed only on an explicit Dispose; base.Dispose runs in the
                // finally block, so it is reached even if that throws.
                if ((disposing && (components != null))) {
                    components.Dispose();
                }
            }
            finally {
                base.Dispose(disposing);
            }
        }

        /// <summary>
        /// Initializes the component tree for the dialog.
        /// This is the designer-generated method that sets up all UI controls.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(dlgFilterMini));
            this.ToolStrip1 = new System.Windows.Forms.ToolStrip();
            this.btnOK = new System.Windows.Forms.ToolStripButton();
            this.btnCancel = new System.Windows.Forms.ToolStripButton();
            this.sepClear = new System.Windows.Forms.ToolStripSeparator();
            this.btnClear = new System.Windows.Forms.ToolStripButton();
            this.pnlWhere = new System.Windows.Forms.TableLayoutPanel();
            this.cboWhereFlds = new System.Windows.Forms.ComboBox();
            this.cboOps = new System.Windows.Forms.ComboBox();
            this.Label4 = new System.Windows.Forms.Label();
            this.Label7 = new System.Windows.Forms.Label();
            this.Label1 = new System.Windows.Forms.Label();
            this.txtWhere = new System.Windows.Forms.TextBox();
            this.sepCancel = new System.Windows.Forms.ToolStripSeparator();
            this.ToolStrip1.SuspendLayout();
            this.pnlWhere.SuspendLayout();
            this.SuspendLayout();
            //
            // ToolStrip1
            //
            this.ToolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnOK,
            this.sepCancel,
            this.btnCancel,
            this.sepClear,
            this.btnClear});
            this.ToolStrip1.Location = new System.Drawing.Point(0, 0);
            this.ToolStrip1.Name = "ToolStrip1";
            this.ToolStrip1.Size = new System.Drawing.Size(524, 25);
            this.ToolStrip1.TabIndex = 0;
            this.ToolStrip1.Text = "ToolStrip1";
            //
            // btnOK
            //
            this.btnOK.Font = new System.Drawing.Font("Arial", 9.0F,
       System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
       ((byte)(0)));
            this.btnOK.Image = ((System.Drawing.Image)(resources.GetObject("btnOK.Image")));
            this.btnOK.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(77, 22);
            this.btnOK.Text = "Continue";
            //
            // btnCancel
            //
            this.btnCancel.Font = new System.Drawing.Font("Arial", 9.0F,
       System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
       ((byte)(0)));
            this.btnCancel.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(50, 22);
            this.btnCancel.Text = "Cancel";
            //
            // sepClear
            //
            this.sepClear.Name = "sepClear";
            this.sepClear.Size = new System.Drawing.Size(6, 25);
            //
            // btnClear
            //
            this.btnClear.Font = new System.Drawing.Font("Arial", 9.0F,
       System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
       ((byte)(0)));
            this.btnClear.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(71, 22);
            this.btnClear.Text = "Clear Filter";
            //
            // pnlWhere
            //
            this.pnlWhere.AutoSize = true;
            this.pnlWhere.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.pnlWhere.BackColor = System.Drawing.Color.Transparent;
            this.pnlWhere.ColumnCount = 3;
            this.pnlWhere.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.pnlWhere.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.pnlWhere.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.pnlWhere.Controls.Add(this.cboWhereFlds, 0, 1);
            this.pnlWhere.Controls.Add(this.cboOps, 1, 1);
            this.pnlWhere.Controls.Add(this.Label4, 0, 0);
            this.pnlWhere.Controls.Add(this.Label7, 2, 0);
            this.pnlWhere.Controls.Add(this.Label1, 1, 0);
            this.pnlWhere.Controls.Add(this.txtWhere, 2, 1);
            this.pnlWhere.Location = new System.Drawing.Point(22, 42);
            this.pnlWhere.Name = "pnlWhere";
            this.pnlWhere.RowCount = 2;
            this.pnlWhere.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25.0F));
            this.pnlWhere.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.pnlWhere.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20.0F));
            this.pnlWhere.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20.0F));
            this.pnlWhere.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20.0F));
            this.pnlWhere.Size = new System.Drawing.Size(482, 53);
            this.pnlWhere.TabIndex = 1;
            //
            // cboWhereFlds
            //
            this.cboWhereFlds.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.cboWhereFlds.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.cboWhereFlds.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cboWhereFlds.BackColor = System.Drawing.Color.White;
            this.cboWhereFlds.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboWhereFlds.Font = new System.Drawing.Font("Arial", 8.25F,
       System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
       ((byte)(0)));
            this.cboWhereFlds.ForeColor = System.Drawing.Color.Black;
            this.cboWhereFlds.FormattingEnabled = true;
            this.cboWhereFlds.Location = new System.Drawing.Point(3, 28);
            this.cboWhereFlds.Name = "cboWhereFlds";
            this.cboWhereFlds.Size = new System.Drawing.Size(218, 22);
            this.cboWhereFlds.TabIndex = 0;
            //
            // cboOps
            //
            this.cboOps.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.cboOps.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.cboOps.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cboOps.BackColor = System.Drawing.Color.White;
            this.cboOps.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboOps.Font = new System.Drawing.Font("Arial", 8.25F,
       System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
       ((byte)(0)));
            this.cboOps.ForeColor = System.Drawing.Color.Black;
            this.cboOps.FormattingEnabled = true;
            this.cboOps.Location = new System.Drawing.Point(227, 28);
            this.cboOps.Name = "cboOps";
            this.cboOps.Size = new System.Drawing.Size(102, 22);
            this.cboOps.TabIndex = 1;
            //
            // Label4
            //
            this.Label4.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.Label4.AutoSize = true;
            this.Label4.BackColor = System.Drawing.Color.Transparent;
            this.Label4.Cursor = System.Windows.Forms.Cursors.Default;
            this.Label4.Font = new System.Drawing.Font("Arial", 9.0F);
            this.Label4.ForeColor = System.Drawing.Color.Black;
            this.Label4.Location = new System.Drawing.Point(3, 5);
            this.Label4.Name = "Label4";
            this.Label4.Size = new System.Drawing.Size(90, 15);
            this.Label4.TabIndex = 49;
            this.Label4.Text = "Choose Field...";
            this.Label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // Label7
            //
            this.Label7.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.Label7.AutoSize = true;
            this.Label7.BackColor = System.Drawing.Color.Transparent;
            this.Label7.Cursor = System.Windows.Forms.Cursors.Default;
            this.Label7.Font = new System.Drawing.Font("Arial", 9.0F,
       System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
       ((byte)(0)));
            this.Label7.ForeColor = System.Drawing.Color.Black;
            this.Label7.Location = new System.Drawing.Point(335, 5);
            this.Label7.Name = "Label7";
            this.Label7.Size = new System.Drawing.Size(69, 15);
            this.Label7.TabIndex = 51;
            this.Label7.Text = "Enter Value";
            this.Label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // Label1
            //
            this.Label1.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.Label1.AutoSize = true;
            this.Label1.BackColor = System.Drawing.Color.Transparent;
            this.Label1.Cursor = System.Windows.Forms.Cursors.Default;
            this.Label1.Font = new System.Drawing.Font("Arial", 9.0F);
            this.Label1.ForeColor = System.Drawing.Color.Black;
            this.Label1.Location = new System.Drawing.Point(227, 5);
            this.Label1.Name = "Label1";
            this.Label1.Size = new System.Drawing.Size(102, 15);
            this.Label1.TabIndex = 52;
            this.Label1.Text = "Choose Operator";
            this.Label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // txtWhere
            //
            this.txtWhere.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.txtWhere.Font = new System.Drawing.Font("Arial", 8.25F,
       System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
       ((byte)(0)));
            this.txtWhere.Location = new System.Drawing.Point(335, 29);
            this.txtWhere.Name = "txtWhere";
            this.txtWhere.Size = new System.Drawing.Size(144, 20);
            this.txtWhere.TabIndex = 2;
            //
            // sepCancel
            //
            this.sepCancel.Name = "sepCancel";
            this.sepCancel.Size = new System.Drawing.Size(6, 25);
            //
            // dlgFilterMini
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(96.0F, 96.0F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(524, 119);
            this.ControlBox = false;
            this.Controls.Add(this.pnlWhere);
            this.Controls.Add(this.ToolStrip1);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Arial", 9.0F);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "dlgFilterMini";
            this.Text = "Create A Filter";
            this.ToolStrip1.ResumeLayout(false);
            this.ToolStrip1.PerformLayout();
            this.pnlWhere.ResumeLayout(false);
            this.pnlWhere.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Shows the filter dialog and returns the constructed where clause.
        /// </summary>
        /// <param name="whereText">ByRef - initial and returned where clause text</param>
        /// <param name="fldNames">Pipe-delimited list of field names</param>
        /// <param name="fldTypes">Pipe-delimited list of field types</param>
        /// <param name="databaseType">Database type string for query syntax</param>
        /// <param name="requireBrackets">If true, field names must contain "].</param>
        /// <returns>True if user clicked OK, False if cancelled</returns>
        internal bool PromptUserForInput(ref string whereText, string fldNames, string fldTypes, string databaseType, bool requireBrackets = false) {
            bool retValue = false;
            bool blnFlds = false;
            string oldName = "";
            int i = 0;
            try {
                _myName = "dlgFilterMini.";
                _allowEnterToCloseForm = false;
                _isClosing = false;
                this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;

                _dbType = databaseType;
                // A null fldNames throws here and lands in the catch, returning false; an empty
                // string gives one empty name.
                _flds = fldNames.Split('|');
                // Check for spaces in field names
                foreach (string f in _flds) {
                    if (f.Contains(" ")) {
                        blnFlds = true;
                        break;
                    }
                }

                // If any name has a space, every name not already ending in "]" is bracketed. For
                // example, "[Orders].Ship Date" becomes "[Orders].[Ship Date]", and plain "Qty"
                // becomes "[Qty]".
                if (blnFlds) {
                    int cnt = _flds.GetUpperBound(0);
                    for (i = 0; i <= cnt; i++) {
                        if (!_flds[i].EndsWith("]")) {
                            if (_flds[i].Contains("].")) {
                                _flds[i] = _flds[i].Replace("].", "].[") + "]";
                            } else {
                                _flds[i] = "[" + _flds[i] + "]";
                            }
                        }
                    }
                }

                _typs = fldTypes.Split('|');

                // The blank first item lets the user choose no field. Setting Sorted afterwards
                // sorts that blank item first and keeps each later item in order.
                var cbo = this.cboWhereFlds;
                cbo.Items.Clear();
                cbo.Items.Add("");
                cbo.Sorted = true;

                int fldCnt = _flds.GetUpperBound(0);
                for (i = 0; i <= fldCnt; i++) {
                    // With requireBrackets, only table-qualified names are listed, in full.
                    // Otherwise the table prefix is cut after "].", so "[Orders].[Ship Date]" is
                    // listed as "[Ship Date]", and a column shared by two tables appears once.
                    if (requireBrackets) {
                        if (_flds[i].Contains("].")) {
                            if (!(cbo.Items.Contains(_flds[i]))) {
                                cbo.Items.Add(_flds[i]);
                            }
                        }
                    } else {
                        string strField = _flds[i];
                        if (strField.Contains("].")) {
                            strField = strField.Substring(strField.IndexOf("].") + 2);
                        }
                        if (!(cbo.Items.Contains(strField))) {
                            cbo.Items.Add(strField);
                        }
                    }
                }
                cbo = null;

                // Operators are loaded before the existing condition is parsed, so the operator
                // text set below can match a list item.
                AddOperators();

                // A null whereText throws here and is caught below. A condition of one word leaves
                // the controls blank, and two words set only field and operator.
                if (whereText.Length > 0) {
                    // Splitting on single spaces works with the trailing space CreateWhereClause
                    // emits: "Name = 'x' " gives an empty last element, and the trim below removes
                    // the space it adds to the value.
                    string[] sw = whereText.Split(' ');
                    if (sw.Length >= 2) {
                        cboWhereFlds.Text = sw[0];
                        cboOps.Text = sw[1];
                        if (sw.Length >= 3) {
                            string criteria = sw[2].Trim();
                            if (sw.Length > 3) {
                                int sCnt = sw.GetUpperBound(0);
                                for (i = 3; i <= sCnt; i++) {
                                    criteria = criteria + " " + sw[i];
                                }
                            }
                            // an operator of several words (NOT LIKE, IS NULL, IS NOT NULL) takes them back from the value
                            foreach (string op in _ops.Split('|')) {
                                // Both sides get a trailing space so whole words are compared. For
                                // "Name NOT LIKE '%a b%'", the first word is NOT and criteria is
                                // "LIKE '%a b%'". The operator "NOT LIKE" matches, and cutting its
                                // 8 characters from "NOT LIKE '%a b%'" leaves " '%a b%'".
                                // Trimming, unquoting and unwrapping then leave "a b".
                                if (op.StartsWith(sw[1] + " ") && (sw[1] + " " + criteria + " ").StartsWith(op + " ")) {
                                    cboOps.Text = op;
                                    criteria = (sw[1] + " " + criteria).Substring(op.Length);
                                    break;
                                }
                            }
                            // a quoted value loses its quotes and doubled apostrophes, a LIKE value its % wrapping
                            criteria = criteria.Trim();
                            if (criteria.Length > 1 && criteria.StartsWith("'") && criteria.EndsWith("'"))
                                criteria = criteria.Substring(1, criteria.Length - 2).Replace("''", "'");
                            if (cboOps.Text.EndsWith("LIKE") && criteria.Length > 1 && criteria.StartsWith("%") && criteria.EndsWith("%"))
                                criteria = criteria.Substring(1, criteria.Length - 2);
                            txtWhere.Text = criteria;
                        }
                    }
                    sw = null;
                }

                Form thisForm = this;
                // Called once before showing and once after with oldName, which stays empty in
                // this method.
                gForms.LocateMeSave(ref thisForm, "");

                // whereText is changed only when the dialog closes with OK; after Cancel the
                // caller keeps its original text and gets false.
                if (this.ShowDialog() == DialogResult.OK) {
                    if (_clearFilter) {
                        whereText = "";
                    } else {
                        // This has to run before _flds and _typs are nulled below, because
                        // CreateWhereClause looks up the field type in them.
                        whereText = this.CreateWhereClause();
                    }
                    retValue = true;
                }

                _flds = null;
                _typs = null;
                thisForm = this;
                gForms.LocateMeSave(ref thisForm, oldName);
            } catch (Exception ex) {
                retValue = false;
                gLogs.WriteToLog(ref ex, true);
            }
            return retValue;
        }

        /// <summary>
        /// Populates the operator combo box from the _ops filter string.
        /// </summary>
        private void AddOperators() {
            string[] cs = _ops.Split('|');
            try {
                var cbo = this.cboOps;
                // The current operator text is saved because Clear empties the list; it is
                // selected again only if the refilled list still holds it.
                string current = cbo.Text;
                cbo.Items.Clear();
                cbo.Items.Add("");
                // Sorting is turned off so the operators keep the order of _ops, behind a blank
                // first item that means no operator.
                cbo.Sorted = false;
                foreach (string s in cs) {
                    cbo.Items.Add(s);
                }
                if (cbo.Items.Contains(current)) {
                    cbo.Text = current;
                }
                cbo = null;
            } catch (Exception ex) {
                gLogs.WriteToLog(ref ex, true);
            } finally {
                cs = null;
            }
        }

        /// <summary>
        /// Builds the SQL where clause string from the user's field/operator/value selections.
        /// </summary>
        /// <returns>The constructed where clause string, or empty string on error</returns>
        private string CreateWhereClause() {
            string strText = "";
            string whereField = this.cboWhereFlds.Text;
            string whereOp = this.cboOps.Text;
            string whereValue = this.txtWhere.Text;
            int i = 0;

            try {
                if (whereField.Length > 0) {
                    string fldType = "";
                    // The selected text may be a full name or a name without its table prefix, so
                    // each entry is compared both ways and the first match gives the type. With no
                    // match, fldType stays empty and the value is used as typed.
                    int fldCnt = _flds.GetUpperBound(0);
                    for (i = 0; i <= fldCnt; i++) {
                        // the list shows a prefixed name without its table unless requireBrackets
                        string shownName = _flds[i].Contains("].") ? _flds[i].Substring(_flds[i].IndexOf("].") + 2) : _flds[i];
                        if ((string.CompareOrdinal(_flds[i], whereField) == 0) || (string.CompareOrdinal(shownName, whereField) == 0)) {
                            fldType = _typs[i];
                            break;
                        }
                    }

                    strText = whereField;
                    // Without an operator the clause is just the field name. With an operator but
                    // no value it is "field op" with no trailing space, which is the form an
                    // operator of several words such as IS NULL needs.
                    if (whereOp.Length > 0) {
                        strText = strText + " " + whereOp;
                        if (whereValue.Length > 0) {
                            if ((string.CompareOrdinal(fldType, (mData.FLDTYPE_VARCHAR)) == 0 || (string.CompareOrdinal(fldType, (mData.FLDTYPE_MEMO)) == 0))) {
                                // Apostrophes are doubled for text and memo fields, so O'Brien
                                // with "=" gives "Name = 'O''Brien' ". LIKE and NOT LIKE instead
                                // wrap the value in %, giving "Name LIKE '%O''Brien%' ".
                                string quotedValue = whereValue.Replace("'", "''");
                                if (whereOp != "LIKE" && whereOp != "NOT LIKE") {
                                    strText = strText + " '" + quotedValue + "' ";
                                } else {
                                    strText = strText + " '%" + quotedValue + "%' ";
                                }
                            } else if ((string.CompareOrdinal(fldType, (mData.FLDTYPE_DATE)) == 0)) {
                                // The second argument is true whenever the database type string
                                // does not contain "SQL", and this test is case-sensitive.
                                // Convert.ToDateTime throws on text that is not a date, and the
                                // catch then returns an empty clause.
                                bool blnAccess = (_dbType.Contains("SQL") == false);
                                whereValue = mData.TranslateDateToQueryString(Convert.ToDateTime(whereValue), blnAccess, true);
                                strText = strText + " " + whereValue + " ";
                            } else {
                                strText = strText + " " + whereValue + " ";
                            }
                        }
                    }
                }
            } catch (Exception ex) {
                gLogs.WriteToLog(ref ex, true);
                strText = "";
            }

            return strText;
        }

        /// <summary>
        /// Clear Filter button click - sets clearFilter flag and closes with OK
        /// </summary>
        private void btnClear_Click(object sender, EventArgs e) {
            // The flag is set before TryOKClick so ValidateInput accepts the close whatever the
            // controls hold.
            _clearFilter = true;
            TryOKClick();
        }

        /// <summary>
        /// Continue button click - validates input and closes with OK
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e) {
            // Clearing the flag stops a value left by an earlier Clear Filter press on this
            // instance from turning Continue into a clear.
            _clearFilter = false;
            TryOKClick();
        }

        /// <summary>
        /// Validates input and sets DialogResult to OK
        /// </summary>
        private void TryOKClick() {
            try {
                // Assigning DialogResult on a form shown with ShowDialog closes it, so the dialog
                // stays open whenever validation fails.
                if (this.ValidateInput()) {
                    _isClosing = true;
                    DialogResult = DialogResult.OK;
                }
            } catch (Exception ex) {
                gLogs.WriteToLog(ref ex, true);
            }
        }

        /// <summary>
        /// Cancel button click - sets DialogResult to Cancel
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e) {
            try {
                // Any exception while closing is swallowed, so Cancel never logs an error.
                _isClosing = true;
                DialogResult = DialogResult.Cancel;
            } catch (Exception) {
            }
        }

        /// <summary>
        /// Validates the user input: a chosen field must give a where clause, so a value that is not
        /// a date on a date field keeps the dialog open (CreateWhereClause shows the error).
        /// </summary>
        /// <returns>True if input is valid</returns>
        private bool ValidateInput() {
            bool retValue = false;
            try {
                // Because of short-circuit order, CreateWhereClause runs only when Continue is
                // pressed with a field chosen. With no field chosen the dialog closes and the
                // result is an empty clause. The clause built here is thrown away and built again
                // after the dialog closes.
                retValue = _clearFilter || this.cboWhereFlds.Text.Length == 0 || this.CreateWhereClause().Length > 0;
            } catch (Exception ex) {
                retValue = false;
                gLogs.WriteToLog(ref ex, false);
            }
            return retValue;
        }
    }
}
