/*
 * Shows a modal dialog that collects a country, a zip code and a search radius. ShowZipSearch
 * fills the country list from the caller and pre-fills each field from the caller's values, or
 * from saved user preferences when those values are empty or not positive. It then shows the
 * dialog. The Continue button closes the dialog only after ValidateInput passes. On OK the entered
 * values go back through the ref parameters and are saved as preferences under the same section
 * and keys they were read from.
 */
namespace BaseCode6
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;
    using Microsoft.VisualBasic;
    using Microsoft.VisualBasic.CompilerServices;

    [DesignerGenerated()]
    internal class dlgZipSearch : baseDlg
    {
        /// <summary>
        /// InitializeComponent here never assigns this container, so it stays null and Dispose
        /// skips it.
        /// </summary>
        private IContainer components;

        //Form overrides dispose to clean up the component list.
        [DebuggerNonUserCode()]
        protected override void Dispose(bool disposing)
        {
            // The finally block makes sure base.Dispose still runs if disposing the component list
            // throws.
            try
            {
                if (disposing && components != null)
                    components.Dispose();
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        // NOTE: The following procedure is required by the Windows Form Designer
        // It can be modified using the Windows Form Designer.  
        // Do not modify it using the code editor.
        private ToolStripSeparator _sepCancel;

        internal virtual ToolStripSeparator sepCancel
        {
            get
            {
                return _sepCancel;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _sepCancel = value;
            }
        }
        private TextBox _txtDistance;

        internal virtual TextBox txtDistance
        {
            get
            {
                return _txtDistance;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _txtDistance = value;
            }
        }
        private TextBox _txtZipCode;

        internal virtual TextBox txtZipCode
        {
            get
            {
                return _txtZipCode;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _txtZipCode = value;
            }
        }
        private ComboBox _cboCountry;

        internal virtual ComboBox cboCountry
        {
            get
            {
                return _cboCountry;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _cboCountry = value;
            }
        }
        private Label _Label4;

        internal virtual Label Label4
        {
            get
            {
                return _Label4;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Label4 = value;
            }
        }
        private TableLayoutPanel _tblPanelTop;

        internal virtual TableLayoutPanel tblPanelTop
        {
            get
            {
                return _tblPanelTop;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _tblPanelTop = value;
            }
        }
        private Label _Label3;

        internal virtual Label Label3
        {
            get
            {
                return _Label3;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Label3 = value;
            }
        }
        private Label _Label1;

        internal virtual Label Label1
        {
            get
            {
                return _Label1;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Label1 = value;
            }
        }
        private ToolStrip _ToolStrip1;

        internal virtual ToolStrip ToolStrip1
        {
            get
            {
                return _ToolStrip1;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _ToolStrip1 = value;
            }
        }

        private ToolStripButton _btnOK;

        internal virtual ToolStripButton btnOK
        {
            get
            {
                return _btnOK;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // The old button is unhooked before it is replaced, so a discarded button stops
                // raising btnOK_Click. Assigning the button in InitializeComponent is what wires
                // the handler in the first place.
                var withEventsField__btnOK = _btnOK;
                if (withEventsField__btnOK != null)
                {
                    withEventsField__btnOK.Click -= btnOK_Click;
                }

                _btnOK = value;
                withEventsField__btnOK = _btnOK;
                if (withEventsField__btnOK != null)
                {
                    withEventsField__btnOK.Click += btnOK_Click;
                }
            }
        }
        private ToolStripButton _btnCancel;

        internal virtual ToolStripButton btnCancel
        {
            get
            {
                return _btnCancel;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // Same detach-then-attach pattern as btnOK, so Cancel always has exactly the
                // current button's Click wired.
                var withEventsField__btnCancel = _btnCancel;
                if (withEventsField__btnCancel != null)
                {
                    withEventsField__btnCancel.Click -= btnCancel_Click;
                }

                _btnCancel = value;
                withEventsField__btnCancel = _btnCancel;
                if (withEventsField__btnCancel != null)
                {
                    withEventsField__btnCancel.Click += btnCancel_Click;
                }
            }
        }


        /// <summary>
        /// Each control is created before any of them is configured, and layout is suspended until
        /// all of them are placed. The table puts labels in column 0 and inputs in column 1, for
        /// rows 0 to 2.
        /// </summary>
        [DebuggerStepThrough()]
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(dlgZipSearch));
            Label1 = new Label();
            Label3 = new Label();
            ToolStrip1 = new ToolStrip();
            btnOK = new ToolStripButton();
            btnCancel = new ToolStripButton();
            tblPanelTop = new TableLayoutPanel();
            Label4 = new Label();
            cboCountry = new ComboBox();
            txtZipCode = new TextBox();
            txtDistance = new TextBox();
            sepCancel = new ToolStripSeparator();
            ToolStrip1.SuspendLayout();
            tblPanelTop.SuspendLayout();
            SuspendLayout();
            // 
            // Label1
            // 
            Label1.Anchor = AnchorStyles.Left;
            Label1.AutoSize = true;
            Label1.BackColor = Color.Transparent;
            Label1.Font = new Font("Arial", 9.0f, FontStyle.Regular, GraphicsUnit.Point, Conversions.ToByte("0"));
            Label1.Location = new Point(3, 34);
            Label1.Name = "Label1";
            Label1.Size = new Size(89, 15);
            Label1.TabIndex = 5;
            Label1.Text = "Enter Zip Code";
            // 
            // Label3
            // 
            Label3.Anchor = AnchorStyles.Left;
            Label3.AutoSize = true;
            Label3.BackColor = Color.Transparent;
            Label3.Font = new Font("Arial", 9.0f, FontStyle.Regular, GraphicsUnit.Point, Conversions.ToByte("0"));
            Label3.Location = new Point(3, 59);
            Label3.Name = "Label3";
            Label3.Size = new Size(131, 15);
            Label3.TabIndex = 16;
            Label3.Text = "Enter Distance Radius";
            // 
            // ToolStrip1
            // 
            ToolStrip1.Font = new Font("Arial", 9.0f, FontStyle.Regular, GraphicsUnit.Point, Conversions.ToByte("0"));
            ToolStrip1.Items.AddRange(new ToolStripItem[] { btnOK, sepCancel, btnCancel });
            ToolStrip1.Location = new Point(0, 0);
            ToolStrip1.Name = "ToolStrip1";
            ToolStrip1.Size = new Size(364, 25);
            ToolStrip1.TabIndex = 1;
            ToolStrip1.Text = "ToolStrip1";
            // 
            // btnOK
            // 
            btnOK.Font = new Font("Arial", 9.0f, FontStyle.Regular, GraphicsUnit.Point, Conversions.ToByte("0"));
            btnOK.Image = (Image)resources.GetObject("btnOK.Image");
            btnOK.ImageTransparentColor = Color.Magenta;
            btnOK.Name = "btnOK";
            btnOK.Size = new Size(77, 22);
            btnOK.Text = "Continue";
            // 
            // btnCancel
            // 
            btnCancel.Font = new Font("Arial", 9.0f, FontStyle.Regular, GraphicsUnit.Point, Conversions.ToByte("0"));
            btnCancel.ImageTransparentColor = Color.Magenta;
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(50, 22);
            btnCancel.Text = "Cancel";
            // 
            // tblPanelTop
            // 
            tblPanelTop.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            tblPanelTop.BackColor = Color.Transparent;
            tblPanelTop.ColumnCount = 3;
            tblPanelTop.ColumnStyles.Add(new ColumnStyle());
            tblPanelTop.ColumnStyles.Add(new ColumnStyle());
            tblPanelTop.ColumnStyles.Add(new ColumnStyle());
            tblPanelTop.Controls.Add(Label4, 0, 0);
            tblPanelTop.Controls.Add(Label1, 0, 1);
            tblPanelTop.Controls.Add(Label3, 0, 2);
            tblPanelTop.Controls.Add(cboCountry, 1, 0);
            tblPanelTop.Controls.Add(txtZipCode, 1, 1);
            tblPanelTop.Controls.Add(txtDistance, 1, 2);
            tblPanelTop.Location = new Point(18, 40);
            tblPanelTop.Name = "tblPanelTop";
            tblPanelTop.RowCount = 4;
            tblPanelTop.RowStyles.Add(new RowStyle());
            tblPanelTop.RowStyles.Add(new RowStyle());
            tblPanelTop.RowStyles.Add(new RowStyle());
            tblPanelTop.RowStyles.Add(new RowStyle());
            tblPanelTop.RowStyles.Add(new RowStyle(SizeType.Absolute, 10.0f));
            tblPanelTop.RowStyles.Add(new RowStyle(SizeType.Absolute, 10.0f));
            tblPanelTop.Size = new Size(341, 111);
            tblPanelTop.TabIndex = 0;
            // 
            // Label4
            // 
            Label4.Anchor = AnchorStyles.Left;
            Label4.AutoSize = true;
            Label4.BackColor = Color.Transparent;
            Label4.Font = new Font("Arial", 9.0f, FontStyle.Regular, GraphicsUnit.Point, Conversions.ToByte("0"));
            Label4.Location = new Point(3, 7);
            Label4.Name = "Label4";
            Label4.Size = new Size(96, 15);
            Label4.TabIndex = 18;
            Label4.Text = "Choose Country";
            // 
            // cboCountry
            // 
            cboCountry.BackColor = Color.White;
            cboCountry.ForeColor = Color.Black;
            cboCountry.FormattingEnabled = true;
            cboCountry.Location = new Point(140, 3);
            cboCountry.Name = "cboCountry";
            cboCountry.Size = new Size(183, 23);
            cboCountry.TabIndex = 0;
            // 
            // txtZipCode
            // 
            txtZipCode.BackColor = Color.White;
            txtZipCode.ForeColor = Color.Black;
            txtZipCode.Location = new Point(139, 31);
            txtZipCode.Margin = new Padding(2);
            txtZipCode.Name = "txtZipCode";
            txtZipCode.Size = new Size(130, 21);
            txtZipCode.TabIndex = 19;
            // 
            // txtDistance
            // 
            txtDistance.BackColor = Color.White;
            txtDistance.ForeColor = Color.Black;
            txtDistance.Location = new Point(139, 56);
            txtDistance.Margin = new Padding(2);
            txtDistance.Name = "txtDistance";
            txtDistance.Size = new Size(130, 21);
            txtDistance.TabIndex = 20;
            // 
            // sepCancel
            // 
            sepCancel.Name = "sepCancel";
            sepCancel.Size = new Size(6, 25);
            // 
            // dlgZipSearch
            // 
            AutoScaleDimensions = new SizeF(96.0f, 96.0f);
            AutoScaleMode = AutoScaleMode.Dpi;
            ClientSize = new Size(364, 155);
            ControlBox = false;
            Controls.Add(tblPanelTop);
            Controls.Add(ToolStrip1);
            DoubleBuffered = true;
            Font = new Font("Arial", 9.0f);
            Icon = (Icon)resources.GetObject("$this.Icon");
            Margin = new Padding(6);
            Name = "dlgZipSearch";
            ShowIcon = false;
            Text = "Choose Zip Code Search Options";
            ToolStrip1.ResumeLayout(false);
            ToolStrip1.PerformLayout();
            tblPanelTop.ResumeLayout(false);
            tblPanelTop.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        #region "Methods of This Class"

        public dlgZipSearch() : base()
        {
            // This is the preference section used for all three saved values. It is set before the
            // form is built, and ShowZipSearch relies on it for both reads and saves.
            _sectionKey = "LocatorSettings";

            // This call is required by the Windows Form Designer.
            InitializeComponent();
        }

        private string _sectionKey;

        /// <summary>
        /// Returns true only when the user confirms valid input and the values are saved. On cancel
        /// or on any exception it returns false. countryName and zipCode are read with .Length, so
        /// a null for either one lands in the catch block and returns false.
        /// </summary>
        internal bool ShowZipSearch(ref string[] countryList, ref string countryName, ref string zipCode, ref int distanceRadius)
        {
            bool bReturnValue = false;
            string vItem = "";
            try
            {
                vItem = countryName.Length <= 0 ? gPrefs.UserPrefRead(_sectionKey, "LocatorCountry", false) : countryName;
                {
                    var withBlock = cboCountry;
                    withBlock.Items.Clear();
                    // The blank entry lets the combo start with no country chosen. ValidateInput
                    // refuses blank text, so a choice is still forced before OK.
                    withBlock.Items.Add("");
                    withBlock.Sorted = true;
                    if (countryList is object)
                    {
                        foreach (var vItem1 in countryList)
                        {
                            // Duplicate names in countryList are dropped, so each country appears
                            // once.
                            if (!withBlock.Items.Contains(vItem1))
                                withBlock.Items.Add(vItem1);
                        }
                    }

                    withBlock.Enabled = true;
                    // A country is preselected only if it is in the list. If the caller passed a
                    // country and it matches, the combo is locked so the caller's choice can't be
                    // changed. Example: countryName "Canada" is in the list, so it is selected and
                    // disabled. With countryName "" and a saved preference of "Canada", it is
                    // selected but left editable.
                    if (withBlock.Items.Contains(vItem))
                    {
                        withBlock.Text = vItem;
                        if (countryName.Length > 0 && Operators.CompareString(vItem, countryName, false) == 0)
                            withBlock.Enabled = false;
                    }
                }
                vItem = zipCode.Length <= 0 ? gPrefs.UserPrefRead(_sectionKey, "LocatorZip", false) : zipCode;
                txtZipCode.Text = vItem;
                // A radius of zero or less counts as "not given" and falls back to the saved
                // value.
                vItem = distanceRadius <= 0 ? gPrefs.UserPrefRead(_sectionKey, "LocatorDistance", false) : Conversions.ToString(distanceRadius);
                // Numeric text is shown with two decimals, for example 25 becomes "25.00". Text
                // that isn't numeric is shown as is, and ValidateInput later rejects it.
                if (vItem.Length > 0 && Information.IsNumeric(vItem))
                    vItem = Strings.FormatNumber(vItem, 2);
                txtDistance.Text = vItem;
                // ShowDialog blocks until DialogResult is set. Only btnOK_Click sets OK, and only
                // after validation, so this branch always sees checked input.
                if (ShowDialog() == DialogResult.OK)
                {
                    countryName = cboCountry.Text;
                    zipCode = txtZipCode.Text;
                    // The radius is converted to an integer, so fractional input does not survive.
                    // For example, "25.00" comes back as 25.
                    distanceRadius = Conversions.ToInteger(txtDistance.Text);
                    // Preferences are written only on OK, so a cancelled dialog leaves the saved
                    // values and the ref arguments unchanged.
                    gPrefs.UserPrefSave(_sectionKey, "LocatorCountry", countryName, false);
                    gPrefs.UserPrefSave(_sectionKey, "LocatorZip", zipCode, false);
                    gPrefs.UserPrefSave(_sectionKey, "LocatorDistance", Conversions.ToString(distanceRadius), false);
                    bReturnValue = true;
                }
            }
            catch (Exception ex)
            {
                bReturnValue = false;
                // The error is logged and not rethrown, so callers see only the false return.
                gLogs.WriteErrorLog(_myName + "ShowZipSearch Failed \r\n" + ex.Message, ex.ToString(), true);
            }

            return bReturnValue;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                // When validation fails, DialogResult is left unset, which keeps the modal dialog
                // open so the user can correct the field that was flagged.
                if (ValidateInput() == true)
                    DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex, true, "");
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                // Cancel closes the dialog without validating, and ShowZipSearch then returns
                // false.
                DialogResult = DialogResult.Cancel;
            }
            catch (Exception)
            {
            }
        }
        // ----------  Functions

        private bool ValidateInput()
        {
            bool bReturnValue = false;
            try
            {
                // The checks run in field order and report only the first problem. Focus moves to
                // that field so the user can fix it directly.
                if (cboCountry.Text.Length == 0)
                {
                    MessageBox.Show("Please choose the Country.", "No Data", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    cboCountry.Select();
                }
                else if (txtZipCode.Text.Length == 0)
                {
                    MessageBox.Show("Please enter the Zip Code.", "No Data", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    txtZipCode.Select();
                }
                else if (txtDistance.Text.Length == 0)
                {
                    MessageBox.Show("Please enter the Distance to Search.", "No Data", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    txtDistance.Select();
                }
                else if (!Information.IsNumeric(txtDistance.Text))
                {
                    MessageBox.Show("Please enter a valid Number (in Miles).", "Invalid Entry", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    txtDistance.Select();
                }
                else
                {
                    bReturnValue = true;
                }
            }
            catch (Exception ex)
            {
                // Any exception counts as invalid input, so the dialog stays open rather than
                // closing with unchecked values.
                bReturnValue = false;
                gLogs.WriteErrorLog(_myName + "ValidateUserInput Failed \r\n" + ex.Message, ex.ToString(), true);
            }

            return bReturnValue;
        }

        #endregion
    }
}
