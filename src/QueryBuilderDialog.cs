/*
 * Lays out the query dialog as a partial class deriving from baseDlg. InitializeComponent places
 * the table and key combos, field lists, WHERE and ORDER BY sub-panels, query, calculated and
 * GROUP BY boxes, and a tool strip with Continue and Cancel inside an 11-column table layout.
 * Every control is exposed through an internal virtual property. Properties whose controls raise
 * events use a setter that detaches the handler from the old instance and attaches it to the new
 * one. Assigning the controls in InitializeComponent is therefore what connects them to the
 * handlers in the other half of the class.
 */
using global::System;
using global::System.Collections;
using global::System.ComponentModel;
using global::System.Diagnostics;
using global::System.Diagnostics.CodeAnalysis;
using global::System.Drawing;
using global::System.Runtime.CompilerServices;
using global::System.Windows.Forms;
using global::BaseCode6;
using global::Microsoft.VisualBasic;
using global::Microsoft.VisualBasic.CompilerServices;


namespace BaseCode6
{
	[DesignerGenerated()]
	internal partial class QueryBuilderDialog : baseDlg
	{
		// Form overrides dispose to clean up the component list.
		[DebuggerNonUserCode()]
		protected override void Dispose(bool disposing)
		{
			// The finally block makes base.Dispose run even when disposing the components throws.
			try
			{
				// components is disposed only on an explicit Dispose, not from a finalizer. It
				// owns ToolTip1 and mnuSort, both created with it in InitializeComponent.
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

		// Required by the Windows Form Designer
		private System.ComponentModel.IContainer components;

		//NOTE: The following procedure is required by the Windows Form Designer
		//It can be modified using the Windows Form Designer.  
		//Do not modify it using the code editor.
		[DebuggerStepThrough()]private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			var resources = new System.ComponentModel.ComponentResourceManager(typeof(QueryBuilderDialog));
			this.layoutFlds = new System.Windows.Forms.TableLayoutPanel();
			this.chkLimit100 = new System.Windows.Forms.CheckBox();
			this.cboCalcFlds = new System.Windows.Forms.ComboBox();
			this.Label3 = new System.Windows.Forms.Label();
			this.pnlBtns = new System.Windows.Forms.TableLayoutPanel();
			this.btnCreateSelect = new System.Windows.Forms.Button();
			this.btnVerify = new System.Windows.Forms.Button();
			this.btnClear = new System.Windows.Forms.Button();
			this.Label6 = new System.Windows.Forms.Label();
			this.cboMasterTbl = new System.Windows.Forms.ComboBox();
			this.cboMasterKeyFld = new System.Windows.Forms.ComboBox();
			this.cboDetailTbl = new System.Windows.Forms.ComboBox();
			this.cboDetailKeyFld = new System.Windows.Forms.ComboBox();
			this.Label1 = new System.Windows.Forms.Label();
			this.btnMAll = new System.Windows.Forms.Button();
			this.btnMNone = new System.Windows.Forms.Button();
			this.btnDAll = new System.Windows.Forms.Button();
			this.btnDNone = new System.Windows.Forms.Button();
			this.cboJoin = new System.Windows.Forms.ComboBox();
			this.lstMasterFlds = new System.Windows.Forms.CheckedListBox();
			this.lstDetailFlds = new System.Windows.Forms.CheckedListBox();
			this.pnlWhere = new System.Windows.Forms.TableLayoutPanel();
			this.Label4 = new System.Windows.Forms.Label();
			this.cboWhereFlds = new System.Windows.Forms.ComboBox();
			this.txtWhere = new System.Windows.Forms.TextBox();
			this.lstWhere = new System.Windows.Forms.ListBox();
			this.cboAndOr = new System.Windows.Forms.ComboBox();
			this.Label9 = new System.Windows.Forms.Label();
			this.btnWhereAdd = new System.Windows.Forms.Button();
			this.btnWhereDelete = new System.Windows.Forms.Button();
			this.btnWhereUp = new System.Windows.Forms.Button();
			this.btnWhereDown = new System.Windows.Forms.Button();
			this.cboOps = new System.Windows.Forms.ComboBox();
			this.Label7 = new System.Windows.Forms.Label();
			this.cboFilters = new System.Windows.Forms.ComboBox();
			this.pnlOrderBy = new System.Windows.Forms.TableLayoutPanel();
			this.Label5 = new System.Windows.Forms.Label();
			this.cboOrderFlds = new System.Windows.Forms.ComboBox();
			this.lstOrderBy = new System.Windows.Forms.ListBox();
			this.btnOrderDown = new System.Windows.Forms.Button();
			this.btnOrderUp = new System.Windows.Forms.Button();
			this.btnOrderDelete = new System.Windows.Forms.Button();
			this.btnOrderAdd = new System.Windows.Forms.Button();
			this.cboDir = new System.Windows.Forms.ComboBox();
			this.txtJoin = new System.Windows.Forms.Label();
			this.Label2 = new System.Windows.Forms.Label();
			this.txtDataQry = new System.Windows.Forms.TextBox();
			this.txtCalcFlds = new System.Windows.Forms.TextBox();
			this.cboCalcFormulas = new System.Windows.Forms.ComboBox();
			this.txtGroupby = new System.Windows.Forms.TextBox();
			this.chkGroup = new System.Windows.Forms.CheckBox();
			this.btnDefaultQry = new System.Windows.Forms.Button();
			this.ToolStrip1 = new System.Windows.Forms.ToolStrip();
			this.btnOK = new System.Windows.Forms.ToolStripButton();
			this.btnCancel = new System.Windows.Forms.ToolStripButton();
			this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.mnuSort = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.miSort = new System.Windows.Forms.ToolStripMenuItem();
			this.sepCancel = new System.Windows.Forms.ToolStripSeparator();
			this.layoutFlds.SuspendLayout();
			this.pnlBtns.SuspendLayout();
			this.pnlWhere.SuspendLayout();
			this.pnlOrderBy.SuspendLayout();
			this.ToolStrip1.SuspendLayout();
			this.mnuSort.SuspendLayout();
			this.SuspendLayout();
			// 
			// layoutFlds
			// 
			this.layoutFlds.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.layoutFlds.BackColor = System.Drawing.Color.Transparent;
			this.layoutFlds.ColumnCount = 11;
			this.layoutFlds.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.layoutFlds.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.layoutFlds.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.layoutFlds.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 5f));
			this.layoutFlds.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.layoutFlds.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.layoutFlds.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 5f));
			this.layoutFlds.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.layoutFlds.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.layoutFlds.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.layoutFlds.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.layoutFlds.Controls.Add(this.chkLimit100, 9, 5);
			this.layoutFlds.Controls.Add(this.cboCalcFlds, 8, 7);
			this.layoutFlds.Controls.Add(this.Label3, 0, 0);
			this.layoutFlds.Controls.Add(this.pnlBtns, 8, 5);
			this.layoutFlds.Controls.Add(this.Label6, 7, 7);
			this.layoutFlds.Controls.Add(this.cboMasterTbl, 0, 1);
			this.layoutFlds.Controls.Add(this.cboMasterKeyFld, 0, 2);
			this.layoutFlds.Controls.Add(this.cboDetailTbl, 4, 1);
			this.layoutFlds.Controls.Add(this.cboDetailKeyFld, 4, 2);
			this.layoutFlds.Controls.Add(this.Label1, 4, 0);
			this.layoutFlds.Controls.Add(this.btnMAll, 0, 3);
			this.layoutFlds.Controls.Add(this.btnMNone, 1, 3);
			this.layoutFlds.Controls.Add(this.btnDAll, 4, 3);
			this.layoutFlds.Controls.Add(this.btnDNone, 5, 3);
			this.layoutFlds.Controls.Add(this.cboJoin, 7, 1);
			this.layoutFlds.Controls.Add(this.lstMasterFlds, 0, 4);
			this.layoutFlds.Controls.Add(this.lstDetailFlds, 4, 4);
			this.layoutFlds.Controls.Add(this.pnlWhere, 7, 2);
			this.layoutFlds.Controls.Add(this.pnlOrderBy, 9, 2);
			this.layoutFlds.Controls.Add(this.txtJoin, 7, 0);
			this.layoutFlds.Controls.Add(this.Label2, 7, 5);
			this.layoutFlds.Controls.Add(this.txtDataQry, 7, 6);
			this.layoutFlds.Controls.Add(this.txtCalcFlds, 7, 8);
			this.layoutFlds.Controls.Add(this.cboCalcFormulas, 9, 7);
			this.layoutFlds.Controls.Add(this.txtGroupby, 8, 9);
			this.layoutFlds.Controls.Add(this.chkGroup, 7, 9);
			this.layoutFlds.Controls.Add(this.btnDefaultQry, 8, 0);
			this.layoutFlds.Location = new System.Drawing.Point(12, 41);
			this.layoutFlds.Name = "layoutFlds";
			this.layoutFlds.RowCount = 11;
			this.layoutFlds.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.layoutFlds.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.layoutFlds.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.layoutFlds.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.layoutFlds.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.layoutFlds.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.layoutFlds.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.layoutFlds.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.layoutFlds.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.layoutFlds.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.layoutFlds.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.layoutFlds.Size = new System.Drawing.Size(1034, 609);
			this.layoutFlds.TabIndex = 1;
			// 
			// chkLimit100
			// 
			this.chkLimit100.Anchor = AnchorStyles.None;
			this.chkLimit100.AutoSize = true;
			this.chkLimit100.Location = new System.Drawing.Point(791, 234);
			this.chkLimit100.Name = "chkLimit100";
			this.chkLimit100.Size = new System.Drawing.Size(204, 19);
			this.chkLimit100.TabIndex = 15;
			this.chkLimit100.Text = "Display only the first 100 records";
			this.chkLimit100.UseVisualStyleBackColor = true;
			// 
			// cboCalcFlds
			// 
			this.cboCalcFlds.Anchor = AnchorStyles.Left;
			this.cboCalcFlds.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
			this.cboCalcFlds.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
			this.cboCalcFlds.BackColor = System.Drawing.Color.White;
			this.cboCalcFlds.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboCalcFlds.Font = new System.Drawing.Font("Arial", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.cboCalcFlds.ForeColor = System.Drawing.Color.Black;
			this.cboCalcFlds.FormattingEnabled = true;
			this.cboCalcFlds.Location = new System.Drawing.Point(532, 373);
			this.cboCalcFlds.Name = "cboCalcFlds";
			this.cboCalcFlds.Size = new System.Drawing.Size(242, 22);
			this.cboCalcFlds.TabIndex = 17;
			this.ToolTip1.SetToolTip(this.cboCalcFlds, "Choose Filter Field");
			// 
			// Label3
			// 
			this.Label3.Anchor = AnchorStyles.None;
			this.Label3.AutoSize = true;
			this.Label3.BackColor = System.Drawing.Color.Transparent;
			this.layoutFlds.SetColumnSpan(this.Label3, 3);
			this.Label3.Cursor = System.Windows.Forms.Cursors.Default;
			this.Label3.Font = new System.Drawing.Font("Arial", 9f);
			this.Label3.ForeColor = System.Drawing.Color.Black;
			this.Label3.Location = new System.Drawing.Point(32, 9);
			this.Label3.Name = "Label3";
			this.Label3.Size = new System.Drawing.Size(136, 15);
			this.Label3.TabIndex = 13;
			this.Label3.Text = "Master Table / Key Field\r\n";
			// 
			// pnlBtns
			// 
			this.pnlBtns.AutoSize = true;
			this.pnlBtns.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.pnlBtns.BackColor = System.Drawing.Color.Transparent;
			this.pnlBtns.ColumnCount = 4;
			this.pnlBtns.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.pnlBtns.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.pnlBtns.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.pnlBtns.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.pnlBtns.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20f));
			this.pnlBtns.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20f));
			this.pnlBtns.Controls.Add(this.btnCreateSelect, 0, 0);
			this.pnlBtns.Controls.Add(this.btnVerify, 1, 0);
			this.pnlBtns.Controls.Add(this.btnClear, 2, 0);
			this.pnlBtns.Location = new System.Drawing.Point(532, 226);
			this.pnlBtns.Name = "pnlBtns";
			this.pnlBtns.RowCount = 1;
			this.pnlBtns.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.pnlBtns.Size = new System.Drawing.Size(237, 34);
			this.pnlBtns.TabIndex = 14;
			// 
			// btnCreateSelect
			// 
			this.btnCreateSelect.Anchor = AnchorStyles.None;
			this.btnCreateSelect.Font = new System.Drawing.Font("Arial", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnCreateSelect.Location = new System.Drawing.Point(3, 3);
			this.btnCreateSelect.Name = "btnCreateSelect";
			this.btnCreateSelect.Size = new System.Drawing.Size(73, 28);
			this.btnCreateSelect.TabIndex = 0;
			this.btnCreateSelect.Text = "SELECT";
			this.btnCreateSelect.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.ToolTip1.SetToolTip(this.btnCreateSelect, "Create SELECT");
			this.btnCreateSelect.UseVisualStyleBackColor = true;
			// 
			// btnVerify
			// 
			this.btnVerify.Anchor = AnchorStyles.None;
			this.btnVerify.BackColor = System.Drawing.SystemColors.Control;
			this.btnVerify.Font = new System.Drawing.Font("Arial", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnVerify.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.btnVerify.Location = new System.Drawing.Point(82, 3);
			this.btnVerify.Name = "btnVerify";
			this.btnVerify.Size = new System.Drawing.Size(73, 28);
			this.btnVerify.TabIndex = 1;
			this.btnVerify.Text = "Test";
			this.btnVerify.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.ToolTip1.SetToolTip(this.btnVerify, "Test Current Query");
			this.btnVerify.UseVisualStyleBackColor = false;
			// 
			// btnClear
			// 
			this.btnClear.Anchor = AnchorStyles.None;
			this.btnClear.Font = new System.Drawing.Font("Arial", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnClear.Location = new System.Drawing.Point(161, 3);
			this.btnClear.Name = "btnClear";
			this.btnClear.Size = new System.Drawing.Size(73, 28);
			this.btnClear.TabIndex = 2;
			this.btnClear.Text = "Clear";
			this.btnClear.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.ToolTip1.SetToolTip(this.btnClear, "Clear Query Below");
			this.btnClear.UseVisualStyleBackColor = true;
			// 
			// Label6
			// 
			this.Label6.Anchor = AnchorStyles.None;
			this.Label6.AutoSize = true;
			this.Label6.BackColor = System.Drawing.Color.Transparent;
			this.Label6.Cursor = System.Windows.Forms.Cursors.Default;
			this.Label6.Font = new System.Drawing.Font("Arial", 9f);
			this.Label6.ForeColor = System.Drawing.Color.Black;
			this.Label6.Location = new System.Drawing.Point(419, 376);
			this.Label6.Name = "Label6";
			this.Label6.Size = new System.Drawing.Size(103, 15);
			this.Label6.TabIndex = 49;
			this.Label6.Text = "Calculated Fields";
			this.Label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cboMasterTbl
			// 
			this.cboMasterTbl.Anchor = AnchorStyles.Left;
			this.cboMasterTbl.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
			this.cboMasterTbl.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
			this.cboMasterTbl.BackColor = System.Drawing.Color.White;
			this.layoutFlds.SetColumnSpan(this.cboMasterTbl, 3);
			this.cboMasterTbl.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboMasterTbl.ForeColor = System.Drawing.Color.Black;
			this.cboMasterTbl.FormattingEnabled = true;
			this.cboMasterTbl.Location = new System.Drawing.Point(3, 37);
			this.cboMasterTbl.Name = "cboMasterTbl";
			this.cboMasterTbl.Size = new System.Drawing.Size(195, 23);
			this.cboMasterTbl.TabIndex = 0;
			this.cboMasterTbl.Tag = "f";
			// 
			// cboMasterKeyFld
			// 
			this.cboMasterKeyFld.Anchor = AnchorStyles.Left;
			this.cboMasterKeyFld.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
			this.cboMasterKeyFld.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
			this.cboMasterKeyFld.BackColor = System.Drawing.Color.White;
			this.layoutFlds.SetColumnSpan(this.cboMasterKeyFld, 3);
			this.cboMasterKeyFld.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboMasterKeyFld.ForeColor = System.Drawing.Color.Black;
			this.cboMasterKeyFld.FormattingEnabled = true;
			this.cboMasterKeyFld.Location = new System.Drawing.Point(3, 66);
			this.cboMasterKeyFld.Name = "cboMasterKeyFld";
			this.cboMasterKeyFld.Size = new System.Drawing.Size(195, 23);
			this.cboMasterKeyFld.TabIndex = 1;
			this.cboMasterKeyFld.Tag = "f";
			// 
			// cboDetailTbl
			// 
			this.cboDetailTbl.Anchor = AnchorStyles.Left;
			this.cboDetailTbl.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
			this.cboDetailTbl.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
			this.cboDetailTbl.BackColor = System.Drawing.Color.White;
			this.layoutFlds.SetColumnSpan(this.cboDetailTbl, 2);
			this.cboDetailTbl.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboDetailTbl.ForeColor = System.Drawing.Color.Black;
			this.cboDetailTbl.FormattingEnabled = true;
			this.cboDetailTbl.Location = new System.Drawing.Point(209, 37);
			this.cboDetailTbl.Name = "cboDetailTbl";
			this.cboDetailTbl.Size = new System.Drawing.Size(195, 23);
			this.cboDetailTbl.TabIndex = 6;
			this.cboDetailTbl.Tag = "f";
			// 
			// cboDetailKeyFld
			// 
			this.cboDetailKeyFld.Anchor = AnchorStyles.Left;
			this.cboDetailKeyFld.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
			this.cboDetailKeyFld.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
			this.cboDetailKeyFld.BackColor = System.Drawing.Color.White;
			this.layoutFlds.SetColumnSpan(this.cboDetailKeyFld, 2);
			this.cboDetailKeyFld.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboDetailKeyFld.ForeColor = System.Drawing.Color.Black;
			this.cboDetailKeyFld.FormattingEnabled = true;
			this.cboDetailKeyFld.Location = new System.Drawing.Point(209, 66);
			this.cboDetailKeyFld.Name = "cboDetailKeyFld";
			this.cboDetailKeyFld.Size = new System.Drawing.Size(195, 23);
			this.cboDetailKeyFld.TabIndex = 7;
			this.cboDetailKeyFld.Tag = "f";
			// 
			// Label1
			// 
			this.Label1.Anchor = AnchorStyles.None;
			this.Label1.AutoSize = true;
			this.Label1.BackColor = System.Drawing.Color.Transparent;
			this.layoutFlds.SetColumnSpan(this.Label1, 2);
			this.Label1.Cursor = System.Windows.Forms.Cursors.Default;
			this.Label1.Font = new System.Drawing.Font("Arial", 9f);
			this.Label1.ForeColor = System.Drawing.Color.Black;
			this.Label1.Location = new System.Drawing.Point(241, 9);
			this.Label1.Name = "Label1";
			this.Label1.Size = new System.Drawing.Size(131, 15);
			this.Label1.TabIndex = 48;
			this.Label1.Text = "Detail Table / Key Field\r\n";
			// 
			// btnMAll
			// 
			this.btnMAll.Anchor = AnchorStyles.None;
			this.btnMAll.Font = new System.Drawing.Font("Arial", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnMAll.Location = new System.Drawing.Point(3, 95);
			this.btnMAll.Name = "btnMAll";
			this.btnMAll.Size = new System.Drawing.Size(60, 26);
			this.btnMAll.TabIndex = 2;
			this.btnMAll.Text = "All";
			this.btnMAll.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.ToolTip1.SetToolTip(this.btnMAll, "Select All");
			this.btnMAll.UseVisualStyleBackColor = true;
			// 
			// btnMNone
			// 
			this.btnMNone.Anchor = AnchorStyles.Left;
			this.btnMNone.Font = new System.Drawing.Font("Arial", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnMNone.Location = new System.Drawing.Point(69, 95);
			this.btnMNone.Name = "btnMNone";
			this.btnMNone.Size = new System.Drawing.Size(60, 26);
			this.btnMNone.TabIndex = 3;
			this.btnMNone.Text = "None";
			this.btnMNone.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.ToolTip1.SetToolTip(this.btnMNone, "Clear Selections");
			this.btnMNone.UseVisualStyleBackColor = true;
			// 
			// btnDAll
			// 
			this.btnDAll.Anchor = AnchorStyles.None;
			this.btnDAll.Font = new System.Drawing.Font("Arial", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnDAll.Location = new System.Drawing.Point(209, 95);
			this.btnDAll.Name = "btnDAll";
			this.btnDAll.Size = new System.Drawing.Size(60, 26);
			this.btnDAll.TabIndex = 8;
			this.btnDAll.Text = "All";
			this.btnDAll.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.ToolTip1.SetToolTip(this.btnDAll, "Select All");
			this.btnDAll.UseVisualStyleBackColor = true;
			// 
			// btnDNone
			// 
			this.btnDNone.Anchor = AnchorStyles.Left;
			this.btnDNone.Font = new System.Drawing.Font("Arial", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnDNone.Location = new System.Drawing.Point(275, 95);
			this.btnDNone.Name = "btnDNone";
			this.btnDNone.Size = new System.Drawing.Size(60, 26);
			this.btnDNone.TabIndex = 9;
			this.btnDNone.Text = "None";
			this.btnDNone.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.ToolTip1.SetToolTip(this.btnDNone, "Clear Selections");
			this.btnDNone.UseVisualStyleBackColor = true;
			// 
			// cboJoin
			// 
			this.cboJoin.Anchor = AnchorStyles.Left;
			this.cboJoin.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
			this.cboJoin.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
			this.cboJoin.BackColor = System.Drawing.Color.White;
			this.layoutFlds.SetColumnSpan(this.cboJoin, 3);
			this.cboJoin.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboJoin.ForeColor = System.Drawing.Color.Black;
			this.cboJoin.FormattingEnabled = true;
			this.cboJoin.Location = new System.Drawing.Point(415, 37);
			this.cboJoin.Name = "cboJoin";
			this.cboJoin.Size = new System.Drawing.Size(592, 23);
			this.cboJoin.TabIndex = 11;
			this.cboJoin.Tag = "f";
			this.ToolTip1.SetToolTip(this.cboJoin, "Choose JOIN Type");
			// 
			// lstMasterFlds
			// 
			this.lstMasterFlds.BackColor = System.Drawing.Color.White;
			this.lstMasterFlds.CheckOnClick = true;
			this.layoutFlds.SetColumnSpan(this.lstMasterFlds, 3);
			this.lstMasterFlds.Font = new System.Drawing.Font("Arial", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lstMasterFlds.ForeColor = System.Drawing.Color.Black;
			this.lstMasterFlds.FormattingEnabled = true;
			this.lstMasterFlds.Location = new System.Drawing.Point(3, 127);
			this.lstMasterFlds.Name = "lstMasterFlds";
			this.layoutFlds.SetRowSpan(this.lstMasterFlds, 6);
			this.lstMasterFlds.Size = new System.Drawing.Size(195, 454);
			this.lstMasterFlds.TabIndex = 5;
			// 
			// lstDetailFlds
			// 
			this.lstDetailFlds.BackColor = System.Drawing.Color.White;
			this.lstDetailFlds.CheckOnClick = true;
			this.layoutFlds.SetColumnSpan(this.lstDetailFlds, 2);
			this.lstDetailFlds.Font = new System.Drawing.Font("Arial", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lstDetailFlds.ForeColor = System.Drawing.Color.Black;
			this.lstDetailFlds.FormattingEnabled = true;
			this.lstDetailFlds.Location = new System.Drawing.Point(209, 127);
			this.lstDetailFlds.Name = "lstDetailFlds";
			this.layoutFlds.SetRowSpan(this.lstDetailFlds, 6);
			this.lstDetailFlds.Size = new System.Drawing.Size(195, 454);
			this.lstDetailFlds.TabIndex = 10;
			// 
			// pnlWhere
			// 
			this.pnlWhere.AutoSize = true;
			this.pnlWhere.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.pnlWhere.BackColor = System.Drawing.Color.Transparent;
			this.pnlWhere.ColumnCount = 7;
			this.layoutFlds.SetColumnSpan(this.pnlWhere, 2);
			this.pnlWhere.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.pnlWhere.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.pnlWhere.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.pnlWhere.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.pnlWhere.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.pnlWhere.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.pnlWhere.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.pnlWhere.Controls.Add(this.Label4, 0, 0);
			this.pnlWhere.Controls.Add(this.cboWhereFlds, 1, 0);
			this.pnlWhere.Controls.Add(this.txtWhere, 3, 1);
			this.pnlWhere.Controls.Add(this.lstWhere, 0, 4);
			this.pnlWhere.Controls.Add(this.cboAndOr, 1, 3);
			this.pnlWhere.Controls.Add(this.Label9, 0, 3);
			this.pnlWhere.Controls.Add(this.btnWhereAdd, 3, 3);
			this.pnlWhere.Controls.Add(this.btnWhereDelete, 4, 3);
			this.pnlWhere.Controls.Add(this.btnWhereUp, 5, 3);
			this.pnlWhere.Controls.Add(this.btnWhereDown, 6, 3);
			this.pnlWhere.Controls.Add(this.cboOps, 5, 0);
			this.pnlWhere.Controls.Add(this.Label7, 0, 1);
			this.pnlWhere.Controls.Add(this.cboFilters, 1, 1);
			this.pnlWhere.Location = new System.Drawing.Point(415, 66);
			this.pnlWhere.Name = "pnlWhere";
			this.pnlWhere.RowCount = 5;
			this.layoutFlds.SetRowSpan(this.pnlWhere, 3);
			this.pnlWhere.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.pnlWhere.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.pnlWhere.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.pnlWhere.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.pnlWhere.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.pnlWhere.Size = new System.Drawing.Size(359, 154);
			this.pnlWhere.TabIndex = 12;
			// 
			// Label4
			// 
			this.Label4.Anchor = AnchorStyles.Left;
			this.Label4.AutoSize = true;
			this.Label4.BackColor = System.Drawing.Color.Transparent;
			this.Label4.Cursor = System.Windows.Forms.Cursors.Default;
			this.Label4.Font = new System.Drawing.Font("Arial", 9f);
			this.Label4.ForeColor = System.Drawing.Color.Black;
			this.Label4.Location = new System.Drawing.Point(3, 6);
			this.Label4.Name = "Label4";
			this.Label4.Size = new System.Drawing.Size(61, 15);
			this.Label4.TabIndex = 49;
			this.Label4.Text = "WHERE...";
			this.Label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cboWhereFlds
			// 
			this.cboWhereFlds.Anchor = AnchorStyles.Left;
			this.cboWhereFlds.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
			this.cboWhereFlds.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
			this.cboWhereFlds.BackColor = System.Drawing.Color.White;
			this.pnlWhere.SetColumnSpan(this.cboWhereFlds, 4);
			this.cboWhereFlds.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboWhereFlds.Font = new System.Drawing.Font("Arial", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.cboWhereFlds.ForeColor = System.Drawing.Color.Black;
			this.cboWhereFlds.FormattingEnabled = true;
			this.cboWhereFlds.Location = new System.Drawing.Point(79, 3);
			this.cboWhereFlds.Name = "cboWhereFlds";
			this.cboWhereFlds.Size = new System.Drawing.Size(212, 22);
			this.cboWhereFlds.TabIndex = 0;
			this.ToolTip1.SetToolTip(this.cboWhereFlds, "Choose Filter Field");
			// 
			// txtWhere
			// 
			this.txtWhere.Anchor = AnchorStyles.Left;
			this.pnlWhere.SetColumnSpan(this.txtWhere, 4);
			this.txtWhere.Font = new System.Drawing.Font("Arial", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.txtWhere.Location = new System.Drawing.Point(234, 32);
			this.txtWhere.Name = "txtWhere";
			this.txtWhere.Size = new System.Drawing.Size(122, 20);
			this.txtWhere.TabIndex = 3;
			this.ToolTip1.SetToolTip(this.txtWhere, "Enter Filter Value");
			// 
			// lstWhere
			// 
			this.lstWhere.BackColor = System.Drawing.Color.White;
			this.pnlWhere.SetColumnSpan(this.lstWhere, 7);
			this.lstWhere.Font = new System.Drawing.Font("Arial", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lstWhere.ForeColor = System.Drawing.Color.Black;
			this.lstWhere.FormattingEnabled = true;
			this.lstWhere.ItemHeight = 14;
			this.lstWhere.Location = new System.Drawing.Point(3, 91);
			this.lstWhere.Name = "lstWhere";
			this.lstWhere.Size = new System.Drawing.Size(352, 60);
			this.lstWhere.TabIndex = 9;
			// 
			// cboAndOr
			// 
			this.cboAndOr.Anchor = AnchorStyles.Left;
			this.cboAndOr.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
			this.cboAndOr.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
			this.cboAndOr.BackColor = System.Drawing.Color.White;
			this.cboAndOr.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboAndOr.Font = new System.Drawing.Font("Arial", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.cboAndOr.ForeColor = System.Drawing.Color.Black;
			this.cboAndOr.FormattingEnabled = true;
			this.cboAndOr.Location = new System.Drawing.Point(79, 61);
			this.cboAndOr.Name = "cboAndOr";
			this.cboAndOr.Size = new System.Drawing.Size(91, 22);
			this.cboAndOr.TabIndex = 4;
			this.ToolTip1.SetToolTip(this.cboAndOr, "Choose And/Or");
			// 
			// Label9
			// 
			this.Label9.Anchor = AnchorStyles.Left;
			this.Label9.AutoSize = true;
			this.Label9.BackColor = System.Drawing.Color.Transparent;
			this.Label9.Cursor = System.Windows.Forms.Cursors.Default;
			this.Label9.Font = new System.Drawing.Font("Arial", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Label9.ForeColor = System.Drawing.Color.Black;
			this.Label9.Location = new System.Drawing.Point(3, 65);
			this.Label9.Name = "Label9";
			this.Label9.Size = new System.Drawing.Size(47, 14);
			this.Label9.TabIndex = 53;
			this.Label9.Text = "AND/OR";
			this.Label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// btnWhereAdd
			// 
			this.btnWhereAdd.Anchor = AnchorStyles.Left;
			this.btnWhereAdd.Font = new System.Drawing.Font("Arial", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnWhereAdd.Image = ((System.Drawing.Image)(resources.GetObject("btnWhereAdd.Image")));
			this.btnWhereAdd.Location = new System.Drawing.Point(234, 59);
			this.btnWhereAdd.Name = "btnWhereAdd";
			this.btnWhereAdd.Size = new System.Drawing.Size(26, 26);
			this.btnWhereAdd.TabIndex = 5;
			this.btnWhereAdd.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.btnWhereAdd.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.ToolTip1.SetToolTip(this.btnWhereAdd, "Add WHERE Item to List");
			this.btnWhereAdd.UseVisualStyleBackColor = true;
			// 
			// btnWhereDelete
			// 
			this.btnWhereDelete.Anchor = AnchorStyles.Left;
			this.btnWhereDelete.Font = new System.Drawing.Font("Arial", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnWhereDelete.Image = ((System.Drawing.Image)(resources.GetObject("btnWhereDelete.Image")));
			this.btnWhereDelete.Location = new System.Drawing.Point(266, 59);
			this.btnWhereDelete.Name = "btnWhereDelete";
			this.btnWhereDelete.Size = new System.Drawing.Size(26, 26);
			this.btnWhereDelete.TabIndex = 6;
			this.btnWhereDelete.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.btnWhereDelete.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.ToolTip1.SetToolTip(this.btnWhereDelete, "Delete Selected Item");
			this.btnWhereDelete.UseVisualStyleBackColor = true;
			// 
			// btnWhereUp
			// 
			this.btnWhereUp.Anchor = AnchorStyles.Left;
			this.btnWhereUp.Font = new System.Drawing.Font("Arial", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnWhereUp.Image = ((System.Drawing.Image)(resources.GetObject("btnWhereUp.Image")));
			this.btnWhereUp.Location = new System.Drawing.Point(298, 59);
			this.btnWhereUp.Name = "btnWhereUp";
			this.btnWhereUp.Size = new System.Drawing.Size(26, 26);
			this.btnWhereUp.TabIndex = 7;
			this.btnWhereUp.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.btnWhereUp.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.ToolTip1.SetToolTip(this.btnWhereUp, "Move Selected Item UP");
			this.btnWhereUp.UseVisualStyleBackColor = true;
			// 
			// btnWhereDown
			// 
			this.btnWhereDown.Anchor = AnchorStyles.Left;
			this.btnWhereDown.Font = new System.Drawing.Font("Arial", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnWhereDown.Image = ((System.Drawing.Image)(resources.GetObject("btnWhereDown.Image")));
			this.btnWhereDown.Location = new System.Drawing.Point(330, 59);
			this.btnWhereDown.Name = "btnWhereDown";
			this.btnWhereDown.Size = new System.Drawing.Size(26, 26);
			this.btnWhereDown.TabIndex = 8;
			this.btnWhereDown.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.btnWhereDown.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.ToolTip1.SetToolTip(this.btnWhereDown, "Move Selected Item DOWN");
			this.btnWhereDown.UseVisualStyleBackColor = true;
			// 
			// cboOps
			// 
			this.cboOps.Anchor = AnchorStyles.Left;
			this.cboOps.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
			this.cboOps.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
			this.cboOps.BackColor = System.Drawing.Color.White;
			this.pnlWhere.SetColumnSpan(this.cboOps, 2);
			this.cboOps.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboOps.Font = new System.Drawing.Font("Arial", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.cboOps.ForeColor = System.Drawing.Color.Black;
			this.cboOps.FormattingEnabled = true;
			this.cboOps.Location = new System.Drawing.Point(298, 3);
			this.cboOps.Name = "cboOps";
			this.cboOps.Size = new System.Drawing.Size(58, 22);
			this.cboOps.TabIndex = 1;
			this.ToolTip1.SetToolTip(this.cboOps, "Choose OPERATOR");
			// 
			// Label7
			// 
			this.Label7.Anchor = AnchorStyles.Left;
			this.Label7.AutoSize = true;
			this.Label7.BackColor = System.Drawing.Color.Transparent;
			this.Label7.Cursor = System.Windows.Forms.Cursors.Default;
			this.Label7.Font = new System.Drawing.Font("Arial", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Label7.ForeColor = System.Drawing.Color.Black;
			this.Label7.Location = new System.Drawing.Point(3, 35);
			this.Label7.Name = "Label7";
			this.Label7.Size = new System.Drawing.Size(70, 14);
			this.Label7.TabIndex = 51;
			this.Label7.Text = "Prompt/Value";
			this.Label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cboFilters
			// 
			this.cboFilters.Anchor = AnchorStyles.Left;
			this.cboFilters.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
			this.cboFilters.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
			this.cboFilters.BackColor = System.Drawing.Color.White;
			this.pnlWhere.SetColumnSpan(this.cboFilters, 2);
			this.cboFilters.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboFilters.Font = new System.Drawing.Font("Arial", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.cboFilters.ForeColor = System.Drawing.Color.Black;
			this.cboFilters.FormattingEnabled = true;
			this.cboFilters.Location = new System.Drawing.Point(79, 31);
			this.cboFilters.Name = "cboFilters";
			this.cboFilters.Size = new System.Drawing.Size(149, 22);
			this.cboFilters.TabIndex = 2;
			this.ToolTip1.SetToolTip(this.cboFilters, "Choose WHERE Filter");
			// 
			// pnlOrderBy
			// 
			this.pnlOrderBy.AutoSize = true;
			this.pnlOrderBy.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.pnlOrderBy.BackColor = System.Drawing.Color.Transparent;
			this.pnlOrderBy.ColumnCount = 5;
			this.pnlOrderBy.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.pnlOrderBy.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.pnlOrderBy.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.pnlOrderBy.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.pnlOrderBy.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.pnlOrderBy.Controls.Add(this.Label5, 0, 0);
			this.pnlOrderBy.Controls.Add(this.cboOrderFlds, 0, 1);
			this.pnlOrderBy.Controls.Add(this.lstOrderBy, 0, 4);
			this.pnlOrderBy.Controls.Add(this.btnOrderDown, 4, 2);
			this.pnlOrderBy.Controls.Add(this.btnOrderUp, 3, 2);
			this.pnlOrderBy.Controls.Add(this.btnOrderDelete, 2, 2);
			this.pnlOrderBy.Controls.Add(this.btnOrderAdd, 1, 2);
			this.pnlOrderBy.Controls.Add(this.cboDir, 0, 2);
			this.pnlOrderBy.Location = new System.Drawing.Point(780, 66);
			this.pnlOrderBy.Name = "pnlOrderBy";
			this.pnlOrderBy.RowCount = 5;
			this.layoutFlds.SetRowSpan(this.pnlOrderBy, 3);
			this.pnlOrderBy.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27f));
			this.pnlOrderBy.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.pnlOrderBy.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.pnlOrderBy.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.pnlOrderBy.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.pnlOrderBy.Size = new System.Drawing.Size(227, 153);
			this.pnlOrderBy.TabIndex = 13;
			// 
			// Label5
			// 
			this.Label5.Anchor = AnchorStyles.Left;
			this.Label5.AutoSize = true;
			this.Label5.BackColor = System.Drawing.Color.Transparent;
			this.pnlOrderBy.SetColumnSpan(this.Label5, 4);
			this.Label5.Cursor = System.Windows.Forms.Cursors.Default;
			this.Label5.Font = new System.Drawing.Font("Arial", 9f);
			this.Label5.ForeColor = System.Drawing.Color.Black;
			this.Label5.Location = new System.Drawing.Point(3, 6);
			this.Label5.Name = "Label5";
			this.Label5.Size = new System.Drawing.Size(76, 15);
			this.Label5.TabIndex = 50;
			this.Label5.Text = "ORDER BY...";
			this.Label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cboOrderFlds
			// 
			this.cboOrderFlds.Anchor = AnchorStyles.Left;
			this.cboOrderFlds.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
			this.cboOrderFlds.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
			this.cboOrderFlds.BackColor = System.Drawing.Color.White;
			this.pnlOrderBy.SetColumnSpan(this.cboOrderFlds, 5);
			this.cboOrderFlds.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboOrderFlds.Font = new System.Drawing.Font("Arial", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.cboOrderFlds.ForeColor = System.Drawing.Color.Black;
			this.cboOrderFlds.FormattingEnabled = true;
			this.cboOrderFlds.Location = new System.Drawing.Point(3, 30);
			this.cboOrderFlds.Name = "cboOrderFlds";
			this.cboOrderFlds.Size = new System.Drawing.Size(221, 22);
			this.cboOrderFlds.TabIndex = 0;
			this.ToolTip1.SetToolTip(this.cboOrderFlds, "Choose ORDER BY Field");
			// 
			// lstOrderBy
			// 
			this.lstOrderBy.BackColor = System.Drawing.Color.White;
			this.pnlOrderBy.SetColumnSpan(this.lstOrderBy, 5);
			this.lstOrderBy.Font = new System.Drawing.Font("Arial", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lstOrderBy.ForeColor = System.Drawing.Color.Black;
			this.lstOrderBy.FormattingEnabled = true;
			this.lstOrderBy.ItemHeight = 14;
			this.lstOrderBy.Location = new System.Drawing.Point(3, 90);
			this.lstOrderBy.Name = "lstOrderBy";
			this.lstOrderBy.Size = new System.Drawing.Size(221, 60);
			this.lstOrderBy.TabIndex = 6;
			// 
			// btnOrderDown
			// 
			this.btnOrderDown.Anchor = AnchorStyles.Left;
			this.btnOrderDown.Font = new System.Drawing.Font("Arial", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnOrderDown.Image = ((System.Drawing.Image)(resources.GetObject("btnOrderDown.Image")));
			this.btnOrderDown.Location = new System.Drawing.Point(174, 58);
			this.btnOrderDown.Name = "btnOrderDown";
			this.btnOrderDown.Size = new System.Drawing.Size(26, 26);
			this.btnOrderDown.TabIndex = 5;
			this.btnOrderDown.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.btnOrderDown.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.ToolTip1.SetToolTip(this.btnOrderDown, "Move Selected Item DOWN");
			this.btnOrderDown.UseVisualStyleBackColor = true;
			// 
			// btnOrderUp
			// 
			this.btnOrderUp.Anchor = AnchorStyles.Left;
			this.btnOrderUp.Font = new System.Drawing.Font("Arial", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnOrderUp.Image = ((System.Drawing.Image)(resources.GetObject("btnOrderUp.Image")));
			this.btnOrderUp.Location = new System.Drawing.Point(142, 58);
			this.btnOrderUp.Name = "btnOrderUp";
			this.btnOrderUp.Size = new System.Drawing.Size(26, 26);
			this.btnOrderUp.TabIndex = 4;
			this.btnOrderUp.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.btnOrderUp.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.ToolTip1.SetToolTip(this.btnOrderUp, "Move Selected Item UP");
			this.btnOrderUp.UseVisualStyleBackColor = true;
			// 
			// btnOrderDelete
			// 
			this.btnOrderDelete.Anchor = AnchorStyles.Left;
			this.btnOrderDelete.Font = new System.Drawing.Font("Arial", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnOrderDelete.Image = ((System.Drawing.Image)(resources.GetObject("btnOrderDelete.Image")));
			this.btnOrderDelete.Location = new System.Drawing.Point(110, 58);
			this.btnOrderDelete.Name = "btnOrderDelete";
			this.btnOrderDelete.Size = new System.Drawing.Size(26, 26);
			this.btnOrderDelete.TabIndex = 3;
			this.btnOrderDelete.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.btnOrderDelete.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.ToolTip1.SetToolTip(this.btnOrderDelete, "Delete Selected Item");
			this.btnOrderDelete.UseVisualStyleBackColor = true;
			// 
			// btnOrderAdd
			// 
			this.btnOrderAdd.Anchor = AnchorStyles.Left;
			this.btnOrderAdd.Font = new System.Drawing.Font("Arial", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnOrderAdd.Image = ((System.Drawing.Image)(resources.GetObject("btnOrderAdd.Image")));
			this.btnOrderAdd.Location = new System.Drawing.Point(78, 58);
			this.btnOrderAdd.Name = "btnOrderAdd";
			this.btnOrderAdd.Size = new System.Drawing.Size(26, 26);
			this.btnOrderAdd.TabIndex = 2;
			this.btnOrderAdd.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.btnOrderAdd.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.ToolTip1.SetToolTip(this.btnOrderAdd, "Add ORDER BY Item");
			this.btnOrderAdd.UseVisualStyleBackColor = true;
			// 
			// cboDir
			// 
			this.cboDir.Anchor = AnchorStyles.Left;
			this.cboDir.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
			this.cboDir.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
			this.cboDir.BackColor = System.Drawing.Color.White;
			this.cboDir.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboDir.Font = new System.Drawing.Font("Arial", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.cboDir.ForeColor = System.Drawing.Color.Black;
			this.cboDir.FormattingEnabled = true;
			this.cboDir.Location = new System.Drawing.Point(3, 60);
			this.cboDir.Name = "cboDir";
			this.cboDir.Size = new System.Drawing.Size(69, 22);
			this.cboDir.TabIndex = 1;
			this.ToolTip1.SetToolTip(this.cboDir, "Choose Sort Direction");
			// 
			// txtJoin
			// 
			this.txtJoin.Anchor = AnchorStyles.Left;
			this.txtJoin.AutoSize = true;
			this.txtJoin.BackColor = System.Drawing.Color.Transparent;
			this.txtJoin.Cursor = System.Windows.Forms.Cursors.Default;
			this.txtJoin.Font = new System.Drawing.Font("Arial", 9f);
			this.txtJoin.ForeColor = System.Drawing.Color.Black;
			this.txtJoin.Location = new System.Drawing.Point(415, 9);
			this.txtJoin.Name = "txtJoin";
			this.txtJoin.Size = new System.Drawing.Size(74, 15);
			this.txtJoin.TabIndex = 11;
			this.txtJoin.Text = "Create JOIN";
			// 
			// Label2
			// 
			this.Label2.Anchor = AnchorStyles.Left;
			this.Label2.BackColor = System.Drawing.Color.Transparent;
			this.Label2.Cursor = System.Windows.Forms.Cursors.Default;
			this.Label2.Font = new System.Drawing.Font("Arial", 9f);
			this.Label2.ForeColor = System.Drawing.Color.Black;
			this.Label2.Location = new System.Drawing.Point(415, 223);
			this.Label2.Name = "Label2";
			this.Label2.Size = new System.Drawing.Size(111, 41);
			this.Label2.TabIndex = 12;
			this.Label2.Text = "Click \'SELECT\' to Create Statement";
			this.Label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txtDataQry
			// 
			this.txtDataQry.Anchor = AnchorStyles.Left;
			this.txtDataQry.BackColor = System.Drawing.Color.White;
			this.layoutFlds.SetColumnSpan(this.txtDataQry, 3);
			this.txtDataQry.Font = new System.Drawing.Font("Courier New", 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.txtDataQry.ForeColor = System.Drawing.Color.MediumBlue;
			this.txtDataQry.Location = new System.Drawing.Point(415, 267);
			this.txtDataQry.Multiline = true;
			this.txtDataQry.Name = "txtDataQry";
			this.txtDataQry.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtDataQry.Size = new System.Drawing.Size(591, 100);
			this.txtDataQry.TabIndex = 16;
			// 
			// txtCalcFlds
			// 
			this.txtCalcFlds.Anchor = AnchorStyles.Left;
			this.txtCalcFlds.BackColor = System.Drawing.Color.White;
			this.layoutFlds.SetColumnSpan(this.txtCalcFlds, 3);
			this.txtCalcFlds.Font = new System.Drawing.Font("Courier New", 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.txtCalcFlds.ForeColor = System.Drawing.Color.Red;
			this.txtCalcFlds.Location = new System.Drawing.Point(415, 401);
			this.txtCalcFlds.Multiline = true;
			this.txtCalcFlds.Name = "txtCalcFlds";
			this.txtCalcFlds.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtCalcFlds.Size = new System.Drawing.Size(591, 100);
			this.txtCalcFlds.TabIndex = 19;
			// 
			// cboCalcFormulas
			// 
			this.cboCalcFormulas.Anchor = AnchorStyles.Left;
			this.cboCalcFormulas.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
			this.cboCalcFormulas.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
			this.cboCalcFormulas.BackColor = System.Drawing.Color.White;
			this.cboCalcFormulas.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboCalcFormulas.Font = new System.Drawing.Font("Arial", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.cboCalcFormulas.ForeColor = System.Drawing.Color.Black;
			this.cboCalcFormulas.FormattingEnabled = true;
			this.cboCalcFormulas.Location = new System.Drawing.Point(780, 373);
			this.cboCalcFormulas.Name = "cboCalcFormulas";
			this.cboCalcFormulas.Size = new System.Drawing.Size(227, 22);
			this.cboCalcFormulas.TabIndex = 18;
			this.ToolTip1.SetToolTip(this.cboCalcFormulas, "Choose ORDER BY Field");
			// 
			// txtGroupby
			// 
			this.txtGroupby.Anchor = AnchorStyles.Left;
			this.txtGroupby.BackColor = System.Drawing.Color.White;
			this.layoutFlds.SetColumnSpan(this.txtGroupby, 2);
			this.txtGroupby.Font = new System.Drawing.Font("Courier New", 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.txtGroupby.ForeColor = System.Drawing.Color.Purple;
			this.txtGroupby.Location = new System.Drawing.Point(532, 508);
			this.txtGroupby.Multiline = true;
			this.txtGroupby.Name = "txtGroupby";
			this.txtGroupby.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtGroupby.Size = new System.Drawing.Size(475, 71);
			this.txtGroupby.TabIndex = 21;
			// 
			// chkGroup
			// 
			this.chkGroup.Anchor = AnchorStyles.None;
			this.chkGroup.Location = new System.Drawing.Point(423, 514);
			this.chkGroup.Name = "chkGroup";
			this.chkGroup.Size = new System.Drawing.Size(94, 59);
			this.chkGroup.TabIndex = 20;
			this.chkGroup.Text = "Use GROUP BY";
			this.chkGroup.UseVisualStyleBackColor = true;
			// 
			// btnDefaultQry
			// 
			this.btnDefaultQry.Anchor = AnchorStyles.None;
			this.layoutFlds.SetColumnSpan(this.btnDefaultQry, 2);
			this.btnDefaultQry.Font = new System.Drawing.Font("Arial", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnDefaultQry.Location = new System.Drawing.Point(609, 3);
			this.btnDefaultQry.Name = "btnDefaultQry";
			this.btnDefaultQry.Size = new System.Drawing.Size(320, 28);
			this.btnDefaultQry.TabIndex = 0;
			this.btnDefaultQry.Text = "Create DEFAULT Query for Selected Table(s)";
			this.btnDefaultQry.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.btnDefaultQry.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.btnDefaultQry.UseVisualStyleBackColor = true;
			// 
			// ToolStrip1
			// 
			this.ToolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.btnOK,
			this.sepCancel,
			this.btnCancel});
			this.ToolStrip1.Location = new System.Drawing.Point(0, 0);
			this.ToolStrip1.Name = "ToolStrip1";
			this.ToolStrip1.Size = new System.Drawing.Size(1053, 25);
			this.ToolStrip1.TabIndex = 7;
			this.ToolStrip1.Text = "ToolStrip1";
			// 
			// btnOK
			// 
			this.btnOK.Font = new System.Drawing.Font("Arial", 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnOK.Image = ((System.Drawing.Image)(resources.GetObject("btnOK.Image")));
			this.btnOK.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(77, 22);
			this.btnOK.Text = "Continue";
			// 
			// btnCancel
			// 
			this.btnCancel.Font = new System.Drawing.Font("Arial", 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnCancel.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(50, 22);
			this.btnCancel.Text = "Cancel";
			// 
			// mnuSort
			// 
			this.mnuSort.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.miSort });
			this.mnuSort.Name = "mnuSort";
			this.mnuSort.Size = new System.Drawing.Size(174, 26);
			// 
			// miSort
			// 
			this.miSort.Font = new System.Drawing.Font("Arial", 9f);
			this.miSort.Image = ((System.Drawing.Image)(resources.GetObject("miSort.Image")));
			this.miSort.Name = "miSort";
			this.miSort.Size = new System.Drawing.Size(173, 22);
			this.miSort.Text = "Sort Alphabetically";
			// 
			// sepCancel
			// 
			this.sepCancel.Name = "sepCancel";
			this.sepCancel.Size = new System.Drawing.Size(6, 25);
			// 
			// QueryBuilderDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96f, 96f);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(1053, 655);
			this.ControlBox = false;
			this.Controls.Add(this.ToolStrip1);
			this.Controls.Add(this.layoutFlds);
			this.DoubleBuffered = true;
			this.Font = new System.Drawing.Font("Arial", 9f);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.Name = "QueryBuilderDialog";
			this.Text = "Filters - Detail Information";
			this.layoutFlds.ResumeLayout(false);
			this.layoutFlds.PerformLayout();
			this.pnlBtns.ResumeLayout(false);
			this.pnlWhere.ResumeLayout(false);
			this.pnlWhere.PerformLayout();
			this.pnlOrderBy.ResumeLayout(false);
			this.pnlOrderBy.PerformLayout();
			this.ToolStrip1.ResumeLayout(false);
			this.ToolStrip1.PerformLayout();
			this.mnuSort.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		private TableLayoutPanel _layoutFlds;

		/// <summary>
		/// The grid holding every control except the tool strip; it is anchored on all sides, so it
		/// grows with the form.
		/// </summary>
		internal virtual TableLayoutPanel layoutFlds
		{
			get
			{
				return _layoutFlds;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_layoutFlds = value;
			}
		}

		private ToolStrip _ToolStrip1;

		/// <summary>
		/// Holds btnOK and btnCancel with sepCancel between them, docked above the grid.
		/// </summary>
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
                // Each swap removes btnOK_Click from the old button and adds it to the new one, so
                // reassigning the property leaves the handler attached once, to the current
                // button.
                EventHandler obj = this.btnOK_Click;
                ToolStripButton temp = _btnOK;
				if (temp != null)
				{
					temp.Click -= obj;
				}

				_btnOK = value;
				temp = _btnOK;
				if (temp != null)
				{
					temp.Click += obj;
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
                // Wires btnCancel_Click, which closes the dialog with DialogResult.Cancel.
                EventHandler obj = this.btnCancel_Click;
                ToolStripButton temp = _btnCancel;
				if (temp != null)
				{
					temp.Click -= obj;
				}

				_btnCancel = value;
				temp = _btnCancel;
				if (temp != null)
				{
					temp.Click += obj;
				}
			}
		}

		private ComboBox _cboOps;

		/// <summary>
		/// No handler; AddOperators rebuilds its items and btnWhereAdd_Click reads its text.
		/// </summary>
		internal virtual ComboBox cboOps
		{
			get
			{
				return _cboOps;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_cboOps = value;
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

		private ComboBox _cboMasterKeyFld;

		/// <summary>
		/// Filled with the master's VARCHAR and INT fields by the master table handler;
		/// CreateJoinText reads its text.
		/// </summary>
		internal virtual ComboBox cboMasterKeyFld
		{
			get
			{
				return _cboMasterKeyFld;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_cboMasterKeyFld = value;
			}
		}

		private Button _btnMNone;

		internal virtual Button btnMNone
		{
			get
			{
				return _btnMNone;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
                // Wires btnMNone_Click, which clears every master field check.
                EventHandler obj = this.btnMNone_Click;
                Button temp = _btnMNone;
				if (temp != null)
				{
					temp.Click -= obj;
				}

				_btnMNone = value;
				temp = _btnMNone;
				if (temp != null)
				{
					temp.Click += obj;
				}
			}
		}

		private Button _btnMAll;

		internal virtual Button btnMAll
		{
			get
			{
				return _btnMAll;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
                // Wires btnMAll_Click, which checks every master field except the edit-tracking
                // ones.
                EventHandler obj = this.btnMAll_Click;
                Button temp = _btnMAll;
				if (temp != null)
				{
					temp.Click -= obj;
				}

				_btnMAll = value;
				temp = _btnMAll;
				if (temp != null)
				{
					temp.Click += obj;
				}
			}
		}

		private ComboBox _cboMasterTbl;

		internal virtual ComboBox cboMasterTbl
		{
			get
			{
				return _cboMasterTbl;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
                // SelectedValueChanged is raised whenever the selection changes, whether the user
                // picks a table or code sets the text, and each change rereads that table's
                // columns.
                EventHandler obj = this.cboMasterTbl_SelectedValueChanged;
                ComboBox temp = _cboMasterTbl;
				if (temp != null)
				{
					temp.SelectedValueChanged -= obj;
				}

				_cboMasterTbl = value;
				temp = _cboMasterTbl;
				if (temp != null)
				{
					temp.SelectedValueChanged += obj;
				}
			}
		}

		private ComboBox _cboDetailTbl;

		internal virtual ComboBox cboDetailTbl
		{
			get
			{
				return _cboDetailTbl;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
                // Same wiring for the detail table; its handler also presets the detail key and
                // updates the join controls.
                EventHandler obj = this.cboDetailTbl_SelectedValueChanged;
                ComboBox temp = _cboDetailTbl;
				if (temp != null)
				{
					temp.SelectedValueChanged -= obj;
				}

				_cboDetailTbl = value;
				temp = _cboDetailTbl;
				if (temp != null)
				{
					temp.SelectedValueChanged += obj;
				}
			}
		}

		private ComboBox _cboDetailKeyFld;

		internal virtual ComboBox cboDetailKeyFld
		{
			get
			{
				// No handler; the detail handler presets it to the master name plus _GuidID or
				// _KeyID when such a field exists.
				return _cboDetailKeyFld;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_cboDetailKeyFld = value;
			}
		}

		private Button _btnDAll;

		internal virtual Button btnDAll
		{
			get
			{
				return _btnDAll;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
                // Wires btnDAll_Click, which checks detail fields except the key and edit-tracking
                // ones.
                EventHandler obj = this.btnDAll_Click;
                Button temp = _btnDAll;
				if (temp != null)
				{
					temp.Click -= obj;
				}

				_btnDAll = value;
				temp = _btnDAll;
				if (temp != null)
				{
					temp.Click += obj;
				}
			}
		}

		private Button _btnDNone;

		internal virtual Button btnDNone
		{
			get
			{
				return _btnDNone;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
                // Wires btnDNone_Click, which clears every detail field check.
                EventHandler obj = this.btnDNone_Click;
                Button temp = _btnDNone;
				if (temp != null)
				{
					temp.Click -= obj;
				}

				_btnDNone = value;
				temp = _btnDNone;
				if (temp != null)
				{
					temp.Click += obj;
				}
			}
		}

		private Label _txtJoin;

		/// <summary>
		/// A Label; EnableDisableJoin enables and disables it together with cboJoin.
		/// </summary>
		internal virtual Label txtJoin
		{
			get
			{
				return _txtJoin;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_txtJoin = value;
			}
		}

		private ComboBox _cboJoin;

		/// <summary>
		/// No handler. CreateJoinText, CreateWhereClause and the query parser read or set its text.
		/// </summary>
		internal virtual ComboBox cboJoin
		{
			get
			{
				return _cboJoin;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_cboJoin = value;
			}
		}

		private TextBox _txtDataQry;

		internal virtual TextBox txtDataQry
		{
			get
			{
				return _txtDataQry;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
                // Double-clicking the query box opens the text editor on its contents.
                EventHandler obj = this.txtDataQry_DoubleClick;
                TextBox temp = _txtDataQry;
				if (temp != null)
				{
					temp.DoubleClick -= obj;
				}

				_txtDataQry = value;
				temp = _txtDataQry;
				if (temp != null)
				{
					temp.DoubleClick += obj;
				}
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

		private ComboBox _cboFilters;

		/// <summary>
		/// Filled by AddFilters only when the caller allows AT functions; otherwise it stays
		/// disabled.
		/// </summary>
		internal virtual ComboBox cboFilters
		{
			get
			{
				return _cboFilters;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_cboFilters = value;
			}
		}

		private ToolTip _ToolTip1;

		/// <summary>
		/// Created with components, which disposes it along with the form.
		/// </summary>
		internal virtual ToolTip ToolTip1
		{
			get
			{
				return _ToolTip1;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_ToolTip1 = value;
			}
		}

		private Button _btnVerify;

		internal virtual Button btnVerify
		{
			get
			{
				return _btnVerify;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
                // Wires btnVerify_Click, which tests a copy of the query against the connection.
                EventHandler obj = this.btnVerify_Click;
                Button temp = _btnVerify;
				if (temp != null)
				{
					temp.Click -= obj;
				}

				_btnVerify = value;
				temp = _btnVerify;
				if (temp != null)
				{
					temp.Click += obj;
				}
			}
		}

		private Button _btnCreateSelect;

		internal virtual Button btnCreateSelect
		{
			get
			{
				return _btnCreateSelect;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
                // Wires btnCreateSelect_Click, which rebuilds the statement from the current
                // selections.
                EventHandler obj = this.btnCreateSelect_Click;
                Button temp = _btnCreateSelect;
				if (temp != null)
				{
					temp.Click -= obj;
				}

				_btnCreateSelect = value;
				temp = _btnCreateSelect;
				if (temp != null)
				{
					temp.Click += obj;
				}
			}
		}

		private TextBox _txtWhere;

		/// <summary>
		/// Value text read by btnWhereAdd_Click; for date fields it must parse as a date.
		/// </summary>
		internal virtual TextBox txtWhere
		{
			get
			{
				return _txtWhere;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_txtWhere = value;
			}
		}

		private ComboBox _cboWhereFlds;

		/// <summary>
		/// Filled by UpdateWhereFields. Its table prefix decides which cache btnWhereAdd_Click
		/// searches for the type.
		/// </summary>
		internal virtual ComboBox cboWhereFlds
		{
			get
			{
				return _cboWhereFlds;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_cboWhereFlds = value;
			}
		}

		private Button _btnClear;

		internal virtual Button btnClear
		{
			get
			{
				return _btnClear;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
                // Wires btnClear_Click, which empties only the query box; selections and lists
                // stay.
                EventHandler obj = this.btnClear_Click;
                Button temp = _btnClear;
				if (temp != null)
				{
					temp.Click -= obj;
				}

				_btnClear = value;
				temp = _btnClear;
				if (temp != null)
				{
					temp.Click += obj;
				}
			}
		}

		private ListBox _lstWhere;

		/// <summary>
		/// btnWhereUp_Click and btnWhereDown_Click assign this property after moving an entry. The
		/// setter only stores the reference, so nothing is rewired.
		/// </summary>
		internal virtual ListBox lstWhere
		{
			get
			{
				return _lstWhere;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_lstWhere = value;
			}
		}

		private ComboBox _cboAndOr;

		/// <summary>
		/// Preset to AND. Its text prefixes every WHERE entry after the first.
		/// </summary>
		internal virtual ComboBox cboAndOr
		{
			get
			{
				return _cboAndOr;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_cboAndOr = value;
			}
		}

		private Button _btnWhereAdd;

		internal virtual Button btnWhereAdd
		{
			get
			{
				return _btnWhereAdd;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
                // Wires btnWhereAdd_Click, which turns the field, operator and value into one
                // entry.
                EventHandler obj = this.btnWhereAdd_Click;
                Button temp = _btnWhereAdd;
				if (temp != null)
				{
					temp.Click -= obj;
				}

				_btnWhereAdd = value;
				temp = _btnWhereAdd;
				if (temp != null)
				{
					temp.Click += obj;
				}
			}
		}

		private Button _btnWhereDelete;

		internal virtual Button btnWhereDelete
		{
			get
			{
				return _btnWhereDelete;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
                // Wires btnWhereDelete_Click, which also strips the connector from a new first
                // entry.
                EventHandler obj = this.btnWhereDelete_Click;
                Button temp = _btnWhereDelete;
				if (temp != null)
				{
					temp.Click -= obj;
				}

				_btnWhereDelete = value;
				temp = _btnWhereDelete;
				if (temp != null)
				{
					temp.Click += obj;
				}
			}
		}

		private TableLayoutPanel _pnlBtns;

		internal virtual TableLayoutPanel pnlBtns
		{
			get
			{
				return _pnlBtns;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_pnlBtns = value;
			}
		}

		private Label _Label2;

		internal virtual Label Label2
		{
			get
			{
				return _Label2;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_Label2 = value;
			}
		}

		private TableLayoutPanel _pnlWhere;

		internal virtual TableLayoutPanel pnlWhere
		{
			get
			{
				return _pnlWhere;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_pnlWhere = value;
			}
		}

		private Label _Label7;

		internal virtual Label Label7
		{
			get
			{
				return _Label7;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_Label7 = value;
			}
		}

		private Label _Label9;

		internal virtual Label Label9
		{
			get
			{
				return _Label9;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_Label9 = value;
			}
		}

		private Button _btnWhereUp;

		internal virtual Button btnWhereUp
		{
			get
			{
				return _btnWhereUp;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
                // Wires btnWhereUp_Click; the move keeps the top entry free of AND or OR.
                EventHandler obj = this.btnWhereUp_Click;
                Button temp = _btnWhereUp;
				if (temp != null)
				{
					temp.Click -= obj;
				}

				_btnWhereUp = value;
				temp = _btnWhereUp;
				if (temp != null)
				{
					temp.Click += obj;
				}
			}
		}

		private Button _btnWhereDown;

		internal virtual Button btnWhereDown
		{
			get
			{
				return _btnWhereDown;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
                // Wires btnWhereDown_Click, the downward counterpart.
                EventHandler obj = this.btnWhereDown_Click;
                Button temp = _btnWhereDown;
				if (temp != null)
				{
					temp.Click -= obj;
				}

				_btnWhereDown = value;
				temp = _btnWhereDown;
				if (temp != null)
				{
					temp.Click += obj;
				}
			}
		}

		private CheckedListBox _lstMasterFlds;

		internal virtual CheckedListBox lstMasterFlds
		{
			get
			{
				return _lstMasterFlds;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
                // Uses MouseUp rather than Click, so the handler gets the button and pointer
                // position it needs to open the sort menu on right-click.
                MouseEventHandler obj = this.lstMasterFlds_MouseUp;
                CheckedListBox temp = _lstMasterFlds;
				if (temp != null)
				{
					temp.MouseUp -= obj;
				}

				_lstMasterFlds = value;
				temp = _lstMasterFlds;
				if (temp != null)
				{
					temp.MouseUp += obj;
				}
			}
		}

		private CheckedListBox _lstDetailFlds;

		internal virtual CheckedListBox lstDetailFlds
		{
			get
			{
				return _lstDetailFlds;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
                // Same MouseUp wiring for the detail field list.
                MouseEventHandler obj = this.lstDetailFlds_MouseUp;
                CheckedListBox temp = _lstDetailFlds;
				if (temp != null)
				{
					temp.MouseUp -= obj;
				}

				_lstDetailFlds = value;
				temp = _lstDetailFlds;
				if (temp != null)
				{
					temp.MouseUp += obj;
				}
			}
		}

		private TableLayoutPanel _pnlOrderBy;

		internal virtual TableLayoutPanel pnlOrderBy
		{
			get
			{
				return _pnlOrderBy;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_pnlOrderBy = value;
			}
		}

		private Label _Label5;

		internal virtual Label Label5
		{
			get
			{
				return _Label5;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_Label5 = value;
			}
		}

		private ComboBox _cboOrderFlds;

		/// <summary>
		/// Holds a copy of the WHERE field list, made by UpdateWhereFields.
		/// </summary>
		internal virtual ComboBox cboOrderFlds
		{
			get
			{
				return _cboOrderFlds;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_cboOrderFlds = value;
			}
		}

		private ListBox _lstOrderBy;

		/// <summary>
		/// Reassigned by the order move handlers after MoveItemUpOrDown. Like lstWhere, it has a
		/// store-only setter.
		/// </summary>
		internal virtual ListBox lstOrderBy
		{
			get
			{
				return _lstOrderBy;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_lstOrderBy = value;
			}
		}

		private Button _btnOrderDown;

		internal virtual Button btnOrderDown
		{
			get
			{
				return _btnOrderDown;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
                // Wires btnOrderDown_Click; ORDER BY entries move without any connector handling.
                EventHandler obj = this.btnOrderDown_Click;
                Button temp = _btnOrderDown;
				if (temp != null)
				{
					temp.Click -= obj;
				}

				_btnOrderDown = value;
				temp = _btnOrderDown;
				if (temp != null)
				{
					temp.Click += obj;
				}
			}
		}

		private Button _btnOrderUp;

		internal virtual Button btnOrderUp
		{
			get
			{
				return _btnOrderUp;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
                // Wires btnOrderUp_Click.
                EventHandler obj = this.btnOrderUp_Click;
                Button temp = _btnOrderUp;
				if (temp != null)
				{
					temp.Click -= obj;
				}

				_btnOrderUp = value;
				temp = _btnOrderUp;
				if (temp != null)
				{
					temp.Click += obj;
				}
			}
		}

		private Button _btnOrderDelete;

		internal virtual Button btnOrderDelete
		{
			get
			{
				return _btnOrderDelete;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
                // Wires btnOrderDelete_Click, which removes the selected sort entry.
                EventHandler obj = this.btnOrderDelete_Click;
                Button temp = _btnOrderDelete;
				if (temp != null)
				{
					temp.Click -= obj;
				}

				_btnOrderDelete = value;
				temp = _btnOrderDelete;
				if (temp != null)
				{
					temp.Click += obj;
				}
			}
		}

		private Button _btnOrderAdd;

		internal virtual Button btnOrderAdd
		{
			get
			{
				return _btnOrderAdd;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
                // Wires btnOrderAdd_Click, which appends the field with its direction.
                EventHandler obj = this.btnOrderAdd_Click;
                Button temp = _btnOrderAdd;
				if (temp != null)
				{
					temp.Click -= obj;
				}

				_btnOrderAdd = value;
				temp = _btnOrderAdd;
				if (temp != null)
				{
					temp.Click += obj;
				}
			}
		}

		private ComboBox _cboDir;

		/// <summary>
		/// Preset to ASC, and set back to ASC when a sort entry is added with a blank direction.
		/// </summary>
		internal virtual ComboBox cboDir
		{
			get
			{
				return _cboDir;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_cboDir = value;
			}
		}

		private TextBox _txtCalcFlds;

		internal virtual TextBox txtCalcFlds
		{
			get
			{
				return _txtCalcFlds;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
                // Double-clicking the calculated-fields box opens the text editor on its contents.
                EventHandler obj = this.txtCalcFlds_DoubleClick;
                TextBox temp = _txtCalcFlds;
				if (temp != null)
				{
					temp.DoubleClick -= obj;
				}

				_txtCalcFlds = value;
				temp = _txtCalcFlds;
				if (temp != null)
				{
					temp.DoubleClick += obj;
				}
			}
		}

		private Label _Label6;

		internal virtual Label Label6
		{
			get
			{
				return _Label6;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_Label6 = value;
			}
		}

		private ComboBox _cboCalcFlds;

		internal virtual ComboBox cboCalcFlds
		{
			get
			{
				return _cboCalcFlds;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
                // The handler does nothing until _isLoaded is set, so the marker resets during
                // filling insert no text.
                EventHandler obj = this.cboCalcFlds_SelectedValueChanged;
                ComboBox temp = _cboCalcFlds;
				if (temp != null)
				{
					temp.SelectedValueChanged -= obj;
				}

				_cboCalcFlds = value;
				temp = _cboCalcFlds;
				if (temp != null)
				{
					temp.SelectedValueChanged += obj;
				}
			}
		}

		private ComboBox _cboCalcFormulas;

		internal virtual ComboBox cboCalcFormulas
		{
			get
			{
				return _cboCalcFormulas;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
                // Same guarded wiring for the formula templates.
                EventHandler obj = this.cboCalcFormulas_SelectedValueChanged;
                ComboBox temp = _cboCalcFormulas;
				if (temp != null)
				{
					temp.SelectedValueChanged -= obj;
				}

				_cboCalcFormulas = value;
				temp = _cboCalcFormulas;
				if (temp != null)
				{
					temp.SelectedValueChanged += obj;
				}
			}
		}

		private CheckBox _chkLimit100;

		/// <summary>
		/// Unchecked and disabled for SQLite by ShowQueryBuilder; only btnVerify_Click reads it.
		/// </summary>
		internal virtual CheckBox chkLimit100
		{
			get
			{
				return _chkLimit100;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_chkLimit100 = value;
			}
		}

		private ContextMenuStrip _mnuSort;

		/// <summary>
		/// Created with components. The list MouseUp handlers show it, and miSort is its only item.
		/// </summary>
		internal virtual ContextMenuStrip mnuSort
		{
			get
			{
				return _mnuSort;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_mnuSort = value;
			}
		}

		private ToolStripMenuItem _miSort;

		internal virtual ToolStripMenuItem miSort
		{
			get
			{
				return _miSort;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
                // Wires miSort_Click, which sorts the list named by _listRef.
                EventHandler obj = this.miSort_Click;
                ToolStripMenuItem temp = _miSort;
				if (temp != null)
				{
					temp.Click -= obj;
				}

				_miSort = value;
				temp = _miSort;
				if (temp != null)
				{
					temp.Click += obj;
				}
			}
		}

		private CheckBox _chkGroup;

		internal virtual CheckBox chkGroup
		{
			get
			{
				return _chkGroup;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
                // CheckedChanged also fires when code sets Checked, which is why ShowQueryBuilder
                // assigns txtGroupby only after setting it.
                EventHandler obj = this.chkGroup_CheckedChanged;
                CheckBox temp = _chkGroup;
				if (temp != null)
				{
					temp.CheckedChanged -= obj;
				}

				_chkGroup = value;
				temp = _chkGroup;
				if (temp != null)
				{
					temp.CheckedChanged += obj;
				}
			}
		}

		private TextBox _txtGroupby;

		/// <summary>
		/// Written by CreateGroupByString and copied back to the caller on OK.
		/// </summary>
		internal virtual TextBox txtGroupby
		{
			get
			{
				return _txtGroupby;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_txtGroupby = value;
			}
		}

		private Button _btnDefaultQry;

		internal virtual Button btnDefaultQry
		{
			get
			{
				return _btnDefaultQry;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
                // Wires btnDefaultQry_Click, which asks before replacing the current selections.
                EventHandler obj = this.btnDefaultQry_Click;
                Button temp = _btnDefaultQry;
				if (temp != null)
				{
					temp.Click -= obj;
				}

				_btnDefaultQry = value;
				temp = _btnDefaultQry;
				if (temp != null)
				{
					temp.Click += obj;
				}
			}
		}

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
	}
}
