/*
 * Walks the user through copying chosen tables of the current SQL Server database into a new
 * database on the same server, by writing T-SQL script files to the desktop rather than running
 * the copy itself. ShowCopySQLDatabase takes the source connection string, SetupInterface fills
 * the checked list with its tables, and the Browse button creates the target through
 * OpenCreateDatabase, which records _targetDBName. Create Scripts (after ValidateInput) writes one
 * SELECT INTO statement per checked table, and Create Indexes writes one primary-key ALTER TABLE
 * per checked table; both read the shared source, target and key field values. A list item can
 * carry a row filter as "Table : filter", and the double-click editor, both script builders and
 * the saving and loading of table lists all parse that text. Add To List stores the server name,
 * SQL_DELIM and the target name in the preferred database list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System.Collections;



// this dialog copies a SQL Server database

namespace BaseCode6{
    /// <summary>
    /// Modal form whose controls are held behind synchronized properties. The properties for the
    /// buttons and the list box attach their event handlers whenever a control is assigned, so the
    /// handlers are wired as InitializeComponent runs.
    /// </summary>
    [global::Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
    internal class dlgCopySQLDB : baseDlg
    {

        //Form overrides dispose to clean up the component list.
        [DebuggerNonUserCode()]
        protected override void Dispose(bool disposing)
        {
            // The finally block makes the base form release its own resources even if disposing
            // the component container throws.
            try
            {
                // components can be null, so it is only disposed when it is set and when the call
                // comes from Dispose() rather than from a finalizer.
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

        //Required by the Windows Form Designer
        private System.ComponentModel.IContainer components;

        //NOTE: The following procedure is required by the Windows Form Designer
        //It can be modified using the Windows Form Designer.  
        //Do not modify it using the code editor.
        [DebuggerStepThrough()]
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(dlgCopySQLDB));
            this.btnUpdateList = new System.Windows.Forms.Button();
            this.Label11 = new System.Windows.Forms.Label();
            this.btnCreateIndexes = new System.Windows.Forms.Button();
            this.Label10 = new System.Windows.Forms.Label();
            this.btnCreateScripts = new System.Windows.Forms.Button();
            this.Label6 = new System.Windows.Forms.Label();
            this.lstTables = new System.Windows.Forms.CheckedListBox();
            this.pnlBtns = new System.Windows.Forms.TableLayoutPanel();
            this.btnAll = new System.Windows.Forms.Button();
            this.btnNone = new System.Windows.Forms.Button();
            this.Label8 = new System.Windows.Forms.Label();
            this.chkExcludeDeleted = new System.Windows.Forms.CheckBox();
            this.ToolStrip1 = new System.Windows.Forms.ToolStrip();
            this.btnOK = new System.Windows.Forms.ToolStripButton();
            this.sepCancel = new System.Windows.Forms.ToolStripSeparator();
            this.btnSave = new System.Windows.Forms.ToolStripButton();
            this.btnOpen = new System.Windows.Forms.ToolStripButton();
            this.Label13 = new System.Windows.Forms.Label();
            this.Label9 = new System.Windows.Forms.Label();
            this.txtKeyField = new System.Windows.Forms.TextBox();
            this.Label12 = new System.Windows.Forms.Label();
            this.Label4 = new System.Windows.Forms.Label();
            this.Label7 = new System.Windows.Forms.Label();
            this.btnBrowseTarg = new System.Windows.Forms.Button();
            this.txtTargetDB = new System.Windows.Forms.TextBox();
            this.txtSourceDB = new System.Windows.Forms.TextBox();
            this.Label3 = new System.Windows.Forms.Label();
            this.Label2 = new System.Windows.Forms.Label();
            this.Label1 = new System.Windows.Forms.Label();
            this.TableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.sepOpen = new System.Windows.Forms.ToolStripSeparator(); 
            this.pnlBtns.SuspendLayout();
            this.ToolStrip1.SuspendLayout();
            this.TableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            //
            //btnUpdateList
            //
            this.btnUpdateList.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnUpdateList.Font = new System.Drawing.Font("Arial", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (System.Byte)(0));
            this.btnUpdateList.Image = (System.Drawing.Image)resources.GetObject("btnUpdateList.Image");
            this.btnUpdateList.Location = new System.Drawing.Point(262, 354);
            this.btnUpdateList.Margin = new System.Windows.Forms.Padding(4);
            this.btnUpdateList.Name = "btnUpdateList";
            this.btnUpdateList.Size = new System.Drawing.Size(197, 32);
            this.btnUpdateList.TabIndex = 6;
            this.btnUpdateList.Text = "  Add To List";
            this.btnUpdateList.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnUpdateList.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnUpdateList.UseVisualStyleBackColor = true;
            //
            //Label11
            //
            this.Label11.BackColor = System.Drawing.Color.Transparent;
            this.Label11.Font = new System.Drawing.Font("Arial", 9F);
            this.Label11.ForeColor = System.Drawing.Color.Black;
            this.Label11.Location = new System.Drawing.Point(4, 340);
            this.Label11.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.Label11.Name = "Label11";
            this.Label11.Size = new System.Drawing.Size(221, 60);
            this.Label11.TabIndex = 69;
            this.Label11.Text = "Step #8 - If successful, click the \"Add To List\" button to add this new database" + " to your \'Open by List\' options";
            //
            //btnCreateIndexes
            //
            this.btnCreateIndexes.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnCreateIndexes.Font = new System.Drawing.Font("Arial", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (System.Byte)(0));
            this.btnCreateIndexes.Image = (System.Drawing.Image)resources.GetObject("btnCreateIndexes.Image");
            this.btnCreateIndexes.Location = new System.Drawing.Point(262, 294);
            this.btnCreateIndexes.Margin = new System.Windows.Forms.Padding(4);
            this.btnCreateIndexes.Name = "btnCreateIndexes";
            this.btnCreateIndexes.Size = new System.Drawing.Size(197, 32);
            this.btnCreateIndexes.TabIndex = 5;
            this.btnCreateIndexes.Text = "  Create Indexes";
            this.btnCreateIndexes.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnCreateIndexes.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnCreateIndexes.UseVisualStyleBackColor = true;
            //
            //Label10
            //
            this.Label10.BackColor = System.Drawing.Color.Transparent;
            this.Label10.Font = new System.Drawing.Font("Arial", 9F);
            this.Label10.ForeColor = System.Drawing.Color.Black;
            this.Label10.Location = new System.Drawing.Point(4, 281);
            this.Label10.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.Label10.Name = "Label10";
            this.Label10.Size = new System.Drawing.Size(227, 59);
            this.Label10.TabIndex = 68;
            this.Label10.Text = "Step #7 - Click the \"Create Indexes\" Button to create the Primary Key Indexes on" + " the new database";
            //
            //btnCreateScripts
            //
            this.btnCreateScripts.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnCreateScripts.Font = new System.Drawing.Font("Arial", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (System.Byte)(0));
            this.btnCreateScripts.Image = (System.Drawing.Image)resources.GetObject("btnCreateScripts.Image");
            this.btnCreateScripts.Location = new System.Drawing.Point(262, 156);
            this.btnCreateScripts.Margin = new System.Windows.Forms.Padding(4);
            this.btnCreateScripts.Name = "btnCreateScripts";
            this.btnCreateScripts.Size = new System.Drawing.Size(197, 32);
            this.btnCreateScripts.TabIndex = 3;
            this.btnCreateScripts.Text = "  Create Scripts";
            this.btnCreateScripts.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnCreateScripts.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnCreateScripts.UseVisualStyleBackColor = true;
            //
            //Label6
            //
            this.Label6.AutoSize = true;
            this.Label6.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Left);
            this.Label6.BackColor = System.Drawing.Color.Transparent;
            this.Label6.ForeColor = System.Drawing.Color.Black;
            this.Label6.Location = new System.Drawing.Point(-3, -7);
            this.Label6.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.Label6.Name = "Label6";
            this.Label6.Size = new System.Drawing.Size(456, 15);
            this.Label6.TabIndex = 64;
            this.Label6.Text = "The scripts file will be saved to your desktop and opened for editing when finish" + "ed.";
            //
            //lstTables
            //
            this.lstTables.BackColor = System.Drawing.Color.White;
            this.TableLayoutPanel1.SetColumnSpan(this.lstTables, 3);
            this.lstTables.ForeColor = System.Drawing.Color.Black;
            this.lstTables.FormattingEnabled = true;
            this.lstTables.Location = new System.Drawing.Point(475, 100);
            this.lstTables.Name = "lstTables";
            this.TableLayoutPanel1.SetRowSpan(this.lstTables, 8);
            this.lstTables.Size = new System.Drawing.Size(341, 388);
            this.lstTables.TabIndex = 1;
            //
            //pnlBtns
            //
            this.pnlBtns.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Right);
            this.pnlBtns.AutoSize = true;
            this.pnlBtns.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.pnlBtns.ColumnCount = 2;
            this.pnlBtns.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50.0F));
            this.pnlBtns.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50.0F));
            this.pnlBtns.Controls.Add(this.btnAll, 0, 0);
            this.pnlBtns.Controls.Add(this.btnNone, 1, 0);
            this.pnlBtns.Location = new System.Drawing.Point(389, 203);
            this.pnlBtns.Name = "pnlBtns";
            this.pnlBtns.RowCount = 1;
            this.pnlBtns.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.pnlBtns.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20.0F));
            this.pnlBtns.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20.0F));
            this.pnlBtns.Size = new System.Drawing.Size(80, 40);
            this.pnlBtns.TabIndex = 7;
            //
            //btnAll
            //
            this.btnAll.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnAll.Font = new System.Drawing.Font("Arial", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (System.Byte)(0));
            this.btnAll.Image = (System.Drawing.Image)resources.GetObject("btnAll.Image");
            this.btnAll.Location = new System.Drawing.Point(4, 4);
            this.btnAll.Margin = new System.Windows.Forms.Padding(4);
            this.btnAll.Name = "btnAll";
            this.btnAll.Size = new System.Drawing.Size(32, 32);
            this.btnAll.TabIndex = 0;
            this.btnAll.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnAll.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnAll.UseVisualStyleBackColor = true;
            //
            //btnNone
            //
            this.btnNone.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.btnNone.Font = new System.Drawing.Font("Arial", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (System.Byte)(0));
            this.btnNone.Image = (System.Drawing.Image)resources.GetObject("btnNone.Image");
            this.btnNone.Location = new System.Drawing.Point(44, 4);
            this.btnNone.Margin = new System.Windows.Forms.Padding(4);
            this.btnNone.Name = "btnNone";
            this.btnNone.Size = new System.Drawing.Size(32, 32);
            this.btnNone.TabIndex = 1;
            this.btnNone.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnNone.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnNone.UseVisualStyleBackColor = true;
            //
            //Label8
            //
            this.Label8.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.None);
            this.Label8.BackColor = System.Drawing.Color.Transparent;
            this.Label8.ForeColor = System.Drawing.Color.Black;
            this.Label8.Location = new System.Drawing.Point(257, 419);
            this.Label8.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.Label8.Name = "Label8";
            this.Label8.Size = new System.Drawing.Size(206, 52);
            this.Label8.TabIndex = 63;
            this.Label8.Text = "Double-click on a Table Name to add a filter >>>>";
            this.Label8.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            //
            //chkExcludeDeleted
            //
            this.chkExcludeDeleted.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Left);
            this.chkExcludeDeleted.AutoSize = true;
            this.chkExcludeDeleted.Location = new System.Drawing.Point(252, 130);
            this.chkExcludeDeleted.Name = "chkExcludeDeleted";
            this.chkExcludeDeleted.Size = new System.Drawing.Size(217, 19);
            this.chkExcludeDeleted.TabIndex = 2;
            this.chkExcludeDeleted.Text = "Add Filter to Exclude Deleted Rows";
            this.chkExcludeDeleted.UseVisualStyleBackColor = true;
            //
            //ToolStrip1
            //
            this.ToolStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.ToolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnOK,
            this.sepCancel,
            this.btnSave,  
            this.sepOpen,
            this.btnOpen});
            this.ToolStrip1.Location = new System.Drawing.Point(0, 0);
            this.ToolStrip1.Name = "ToolStrip1";
            this.ToolStrip1.Size = new System.Drawing.Size(887, 27);
            this.ToolStrip1.TabIndex = 1;
            this.ToolStrip1.Text = "ToolStrip1";
            //
            //btnOK
            //
            this.btnOK.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (System.Byte)(0));
            this.btnOK.Image = (System.Drawing.Image)resources.GetObject("btnOK.Image");
            this.btnOK.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(64, 24);
            this.btnOK.Text = "Close";
            //
            //sepCancel
            //
            this.sepCancel.Name = "sepCancel";
            this.sepCancel.Size = new System.Drawing.Size(6, 27);
            //
            //btnSave
            //
            this.btnSave.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (System.Byte)(0));
            this.btnSave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(38, 24);
            this.btnSave.Text = "Save"; 
            //
            //btnOpen
            //
            this.btnOpen.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (System.Byte)(0));
            this.btnOpen.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnOpen.Name = "btnOpen";
            this.btnOpen.Size = new System.Drawing.Size(101, 24);
            this.btnOpen.Text = "Open Saved List"; 
            //
            //Label13
            //
            this.Label13.AutoSize = true;
            this.Label13.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Left);
            this.Label13.BackColor = System.Drawing.Color.Transparent;
            this.Label13.Font = new System.Drawing.Font("Arial", 9F);
            this.Label13.ForeColor = System.Drawing.Color.Black;
            this.Label13.Location = new System.Drawing.Point(4, 132);
            this.Label13.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.Label13.Name = "Label13";
            this.Label13.Size = new System.Drawing.Size(241, 15);
            this.Label13.TabIndex = 69;
            this.Label13.Text = "Step #3 - Check to exclude deleted records";
            //
            //Label9
            //
            this.Label9.BackColor = System.Drawing.Color.Transparent;
            this.Label9.Font = new System.Drawing.Font("Arial", 9F);
            this.Label9.ForeColor = System.Drawing.Color.Black;
            this.Label9.Location = new System.Drawing.Point(4, 192);
            this.Label9.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.Label9.Name = "Label9";
            this.Label9.Size = new System.Drawing.Size(241, 62);
            this.Label9.TabIndex = 62;
            this.Label9.Text = "Step #5 - Open SQL Management Studio, copy and paste the scripts into a new Query" + " window and run them";
            //
            //txtKeyField
            //
            this.txtKeyField.Anchor = AnchorStyles.None;
            this.txtKeyField.BackColor = Color.White;
            this.txtKeyField.ForeColor = Color.Black;
            this.txtKeyField.Location = new Point(261, 257);
            this.txtKeyField.Name = "txtKeyField";
            this.txtKeyField.Size = new Size(198, 21);
            this.txtKeyField.TabIndex = 4;
            //
            //Label12
            //
            this.Label12.AutoSize = true;
            this.Label12.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Left);
            this.Label12.BackColor = System.Drawing.Color.Transparent;
            this.Label12.ForeColor = System.Drawing.Color.Black;
            this.Label12.Location = new System.Drawing.Point(4, 260);
            this.Label12.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.Label12.Name = "Label12";
            this.Label12.Size = new System.Drawing.Size(221, 15);
            this.Label12.TabIndex = 68;
            this.Label12.Text = "Step #6 - Make sure Key field Is correct:";
            //
            //Label4
            //
            this.Label4.AutoSize = true;
            this.Label4.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Left);
            this.Label4.BackColor = System.Drawing.Color.Transparent;
            this.Label4.Font = new System.Drawing.Font("Arial", 9F);
            this.Label4.ForeColor = System.Drawing.Color.Black;
            this.Label4.Location = new System.Drawing.Point(4, 164);
            this.Label4.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.Label4.Name = "Label4";
            this.Label4.Size = new System.Drawing.Size(227, 15);
            this.Label4.TabIndex = 62;
            this.Label4.Text = "Step #4 - Create the \'Import Data\' scripts";
            //
            //Label7
            //
            this.Label7.AutoSize = true;
            this.Label7.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Left);
            this.Label7.BackColor = System.Drawing.Color.Transparent;
            this.TableLayoutPanel1.SetColumnSpan(this.Label7, 2);
            this.Label7.Font = new System.Drawing.Font("Arial", 9F);
            this.Label7.ForeColor = System.Drawing.Color.Black;
            this.Label7.Location = new System.Drawing.Point(4, 104);
            this.Label7.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.Label7.Name = "Label7";
            this.Label7.Size = new System.Drawing.Size(452, 15);
            this.Label7.TabIndex = 67;
            this.Label7.Text = "Step #2 - Choose the tables to copy; double-click on a table name to add filter >" + ">>";
            //
            //btnBrowseTarg
            //
            this.btnBrowseTarg.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnBrowseTarg.Font = new System.Drawing.Font("Arial", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (System.Byte)(0));
            this.btnBrowseTarg.Image = (System.Drawing.Image)resources.GetObject("btnBrowseTarg.Image");
            this.btnBrowseTarg.Location = new System.Drawing.Point(784, 61);
            this.btnBrowseTarg.Margin = new System.Windows.Forms.Padding(4);
            this.btnBrowseTarg.Name = "btnBrowseTarg";
            this.btnBrowseTarg.Size = new System.Drawing.Size(32, 32);
            this.btnBrowseTarg.TabIndex = 0;
            this.btnBrowseTarg.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnBrowseTarg.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnBrowseTarg.UseVisualStyleBackColor = true;
            //
            //txtTargetDB
            //
            this.txtTargetDB.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.txtTargetDB.BackColor = System.Drawing.Color.White;
            this.TableLayoutPanel1.SetColumnSpan(this.txtTargetDB, 2);
            this.txtTargetDB.ForeColor = System.Drawing.Color.Black;
            this.txtTargetDB.Location = new System.Drawing.Point(252, 66);
            this.txtTargetDB.Name = "txtTargetDB";
            this.txtTargetDB.ReadOnly = true;
            this.txtTargetDB.Size = new System.Drawing.Size(525, 21);
            this.txtTargetDB.TabIndex = 59;
            this.txtTargetDB.TabStop = false;
            //
            //txtSourceDB
            //
            this.txtSourceDB.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Left);
            this.txtSourceDB.BackColor = System.Drawing.Color.White;
            this.TableLayoutPanel1.SetColumnSpan(this.txtSourceDB, 3);
            this.txtSourceDB.ForeColor = System.Drawing.Color.Black;
            this.txtSourceDB.Location = new System.Drawing.Point(252, 33);
            this.txtSourceDB.Name = "txtSourceDB";
            this.txtSourceDB.ReadOnly = true;
            this.txtSourceDB.Size = new System.Drawing.Size(564, 21);
            this.txtSourceDB.TabIndex = 58;
            this.txtSourceDB.TabStop = false;
            //
            //Label3
            //
            this.Label3.AutoSize = true;
            this.Label3.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Right);
            this.Label3.BackColor = System.Drawing.Color.Transparent;
            this.Label3.ForeColor = System.Drawing.Color.Black;
            this.Label3.Location = new System.Drawing.Point(111, 69);
            this.Label3.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.Label3.Name = "Label3";
            this.Label3.Size = new System.Drawing.Size(134, 15);
            this.Label3.TabIndex = 57;
            this.Label3.Text = "Target (New) Database";
            //
            //Label2
            //
            this.Label2.AutoSize = true;
            this.Label2.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Right);
            this.Label2.BackColor = System.Drawing.Color.Transparent;
            this.Label2.ForeColor = System.Drawing.Color.Black;
            this.Label2.Location = new System.Drawing.Point(142, 36);
            this.Label2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.Label2.Name = "Label2";
            this.Label2.Size = new System.Drawing.Size(103, 15);
            this.Label2.TabIndex = 56;
            this.Label2.Text = "Source Database";
            //
            //Label1
            //
            this.Label1.AutoSize = true;
            this.Label1.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Left);
            this.Label1.BackColor = System.Drawing.Color.Transparent;
            this.TableLayoutPanel1.SetColumnSpan(this.Label1, 3);
            this.Label1.Font = new System.Drawing.Font("Arial", 9F);
            this.Label1.ForeColor = System.Drawing.Color.Black;
            this.Label1.Location = new System.Drawing.Point(4, 7);
            this.Label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.Label1.Name = "Label1";
            this.Label1.Size = new System.Drawing.Size(488, 15);
            this.Label1.TabIndex = 61;
            this.Label1.Text = "Step #1 - Create the Target (New) Database on the same server as the current datab" + "ase";
            //
            //TableLayoutPanel1
            //
            this.TableLayoutPanel1.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                            | System.Windows.Forms.AnchorStyles.Left)
                            | System.Windows.Forms.AnchorStyles.Right);
            this.TableLayoutPanel1.BackColor = System.Drawing.Color.Transparent;
            this.TableLayoutPanel1.ColumnCount = 6;
            this.TableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.TableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.TableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.TableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.TableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.TableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.TableLayoutPanel1.Controls.Add(this.Label1, 0, 0);
            this.TableLayoutPanel1.Controls.Add(this.btnCreateIndexes, 1, 8);
            this.TableLayoutPanel1.Controls.Add(this.Label2, 0, 1);
            this.TableLayoutPanel1.Controls.Add(this.Label8, 1, 10);
            this.TableLayoutPanel1.Controls.Add(this.Label4, 0, 5);
            this.TableLayoutPanel1.Controls.Add(this.Label3, 0, 2);
            this.TableLayoutPanel1.Controls.Add(this.txtSourceDB, 1, 1);
            this.TableLayoutPanel1.Controls.Add(this.txtTargetDB, 1, 2);
            this.TableLayoutPanel1.Controls.Add(this.btnBrowseTarg, 3, 2);
            this.TableLayoutPanel1.Controls.Add(this.Label7, 0, 3);
            this.TableLayoutPanel1.Controls.Add(this.Label13, 0, 4);
            this.TableLayoutPanel1.Controls.Add(this.chkExcludeDeleted, 1, 4);
            this.TableLayoutPanel1.Controls.Add(this.btnCreateScripts, 1, 5);
            this.TableLayoutPanel1.Controls.Add(this.Label12, 0, 7);
            this.TableLayoutPanel1.Controls.Add(this.txtKeyField, 1, 7);
            this.TableLayoutPanel1.Controls.Add(this.Label9, 0, 6);
            this.TableLayoutPanel1.Controls.Add(this.Label10, 0, 8);
            this.TableLayoutPanel1.Controls.Add(this.Label11, 0, 9);
            this.TableLayoutPanel1.Controls.Add(this.lstTables, 2, 3);
            this.TableLayoutPanel1.Controls.Add(this.btnUpdateList, 1, 9);
            this.TableLayoutPanel1.Controls.Add(this.pnlBtns, 1, 6);
            this.TableLayoutPanel1.Location = new System.Drawing.Point(23, 50);
            this.TableLayoutPanel1.Margin = new System.Windows.Forms.Padding(4);
            this.TableLayoutPanel1.Name = "TableLayoutPanel1";
            this.TableLayoutPanel1.RowCount = 12;
            this.TableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30.0F));
            this.TableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.TableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.TableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30.0F));
            this.TableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.TableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.TableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.TableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.TableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.TableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.TableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.TableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.TableLayoutPanel1.Size = new System.Drawing.Size(851, 531);
            this.TableLayoutPanel1.TabIndex = 0;
            //
            //sepOpen
            //
            this.sepOpen.Name = "sepOpen";
            this.sepOpen.Size = new System.Drawing.Size(6, 27);
            //
            //dlgCopySQLDB
            //
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(887, 594);
            this.ControlBox = false;
            this.Controls.Add(this.ToolStrip1);
            this.Controls.Add(this.TableLayoutPanel1);
            this.Controls.Add(this.Label6);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Arial", 9F);
            this.Margin = new System.Windows.Forms.Padding(5);
            this.MaximizeBox = false;
            this.Name = "dlgCopySQLDB";
            this.ShowIcon = false;
            this.Text = "Copy SQL Database";
            this.pnlBtns.ResumeLayout(false);
            this.ToolStrip1.ResumeLayout(false);
            this.ToolStrip1.PerformLayout();
            this.TableLayoutPanel1.ResumeLayout(false);
            this.TableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        /// <summary>
        /// Each control is reached through a property backed by a private field.
        /// MethodImplOptions.Synchronized makes every get and set lock the form instance, so these
        /// accessors on one form run one at a time.
        /// </summary>
        internal virtual System.Windows.Forms.ToolStrip ToolStrip1
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return this._ToolStrip1;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._ToolStrip1 = value;
            }
        }

        private System.Windows.Forms.ToolStrip _ToolStrip1;
        internal virtual System.Windows.Forms.ToolStripButton btnOK
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return this._btnOK;
            }

            // Assigning a new button first removes btnOK_Click from the old one and then adds it
            // to the new one. The handler therefore follows whichever button the property holds
            // and is not attached twice when the same button is assigned again.
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // A freshly built delegate still removes the earlier subscription, because
                // delegates compare equal by target object and method.
                EventHandler eventHandler = new EventHandler(this.btnOK_Click);
                ToolStripButton toolStripButton = this._btnOK;
                if ((toolStripButton != null))
                {
                    toolStripButton.Click -= eventHandler;
                }

                this._btnOK = value;
                toolStripButton = this._btnOK;
                if ((toolStripButton != null))
                {
                    toolStripButton.Click += eventHandler;
                }
            }
        }

        private System.Windows.Forms.ToolStripButton _btnOK;

        internal virtual System.Windows.Forms.ToolStripSeparator sepCancel
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return this._sepCancel;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._sepCancel = value;
            }
        }

            private System.Windows.Forms.ToolStripSeparator _sepCancel;
        internal virtual System.Windows.Forms.Label Label6
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return this._Label6;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._Label6 = value;
            }
        }

            private System.Windows.Forms.Label _Label6;

        internal virtual System.Windows.Forms.Button btnCreateScripts
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return this._btnCreateScripts;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // Uses the same swap pattern, so btnCreateScripts_Click moves from the old button
                // to the new one and Create Scripts clicks reach the validate-then-write path.
                EventHandler eventHandler = new EventHandler(this.btnCreateScripts_Click);
                Button button = this._btnCreateScripts;
                if ((button != null))
                {
                    button.Click -= eventHandler;
                }

                this._btnCreateScripts = value;
                button = this._btnCreateScripts;
                if ((button != null))
                {
                    button.Click += eventHandler;
                }
            }
        }

        private System.Windows.Forms.Button _btnCreateScripts;

        internal virtual System.Windows.Forms.CheckedListBox lstTables
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return this._lstTables;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // Binds DoubleClick rather than Click on the table list. Single clicks toggle
                // check marks, because SetupInterface turns CheckOnClick on, while a double-click
                // opens the filter editor.
                EventHandler eventHandler = new EventHandler(this.lstTables_DoubleClick);
                CheckedListBox checkedListBox = this._lstTables;
                if ((checkedListBox != null))
                {
                    checkedListBox.DoubleClick -= eventHandler;
                }

                this._lstTables = value;
                checkedListBox = this._lstTables;
                if ((checkedListBox != null))
                {
                    checkedListBox.DoubleClick += eventHandler;
                }
            }
        }

        private System.Windows.Forms.CheckedListBox _lstTables;

        internal virtual System.Windows.Forms.TableLayoutPanel pnlBtns
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return this._pnlBtns;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._pnlBtns = value;
            }
        }

            private System.Windows.Forms.TableLayoutPanel _pnlBtns;
        internal virtual System.Windows.Forms.Button btnAll
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return this._btnAll;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // btnAll and btnNone both route into SelectAll and differ only in the flag they
                // pass.
                EventHandler eventHandler = new EventHandler(this.btnAll_Click);
                Button button = this._btnAll;
                if ((button != null))
                {
                    button.Click -= eventHandler;
                }

                this._btnAll = value;
                button = this._btnAll;
                if ((button != null))
                {
                    button.Click += eventHandler;
                }
            }
        }

        private System.Windows.Forms.Button _btnAll;

        internal virtual System.Windows.Forms.Button btnNone
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return this._btnNone;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler eventHandler = new EventHandler(this.btnNone_Click);
                Button button = this._btnNone;
                if ((button != null))
                {
                    button.Click -= eventHandler;
                }

                this._btnNone = value;
                button = this._btnNone;
                if ((button != null))
                {
                    button.Click += eventHandler;
                }
            }
        }

        private System.Windows.Forms.Button _btnNone;

        internal virtual System.Windows.Forms.Label Label8
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return this._Label8;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._Label8 = value;
            }
        }

            private System.Windows.Forms.Label _Label8;
        internal virtual System.Windows.Forms.CheckBox chkExcludeDeleted
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return this._chkExcludeDeleted;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._chkExcludeDeleted = value;
            }
        }

            private System.Windows.Forms.CheckBox _chkExcludeDeleted;
        internal virtual System.Windows.Forms.Label Label10
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return this._Label10;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._Label10 = value;
            }
        }

            private System.Windows.Forms.Label _Label10;
        internal virtual System.Windows.Forms.Button btnCreateIndexes
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return this._btnCreateIndexes;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // Create Indexes has no validation step of its own, so its handler goes straight
                // to CreateIndexes.
                EventHandler eventHandler = new EventHandler(this.btnCreateIndexes_Click);
                Button button = this._btnCreateIndexes;
                if ((button != null))
                {
                    button.Click -= eventHandler;
                }

                this._btnCreateIndexes = value;
                button = this._btnCreateIndexes;
                if ((button != null))
                {
                    button.Click += eventHandler;
                }
            }
        }

        private System.Windows.Forms.Button _btnCreateIndexes;

        internal virtual System.Windows.Forms.Button btnUpdateList
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return this._btnUpdateList;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // The Add To List handler does not depend on the script buttons. It only needs a
                // target database created through Browse.
                EventHandler eventHandler = new EventHandler(this.btnUpdateList_Click);
                Button button = this._btnUpdateList;
                if ((button != null))
                {
                    button.Click -= eventHandler;
                }

                this._btnUpdateList = value;
                button = this._btnUpdateList;
                if ((button != null))
                {
                    button.Click += eventHandler;
                }
            }
        }

        private System.Windows.Forms.Button _btnUpdateList;

        internal virtual System.Windows.Forms.Label Label11
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return this._Label11;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._Label11 = value;
            }
        }

            private System.Windows.Forms.Label _Label11;
        internal virtual System.Windows.Forms.ToolStripButton btnSave
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return this._btnSave;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // Save and Open on the tool strip write and read plain-text table lists on the
                // desktop.
                EventHandler eventHandler = new EventHandler(this.btnSave_Click);
                ToolStripButton toolStripButton = this._btnSave;
                if ((toolStripButton != null))
                {
                    toolStripButton.Click -= eventHandler;
                }

                this._btnSave = value;
                toolStripButton = this._btnSave;
                if ((toolStripButton != null))
                {
                    toolStripButton.Click += eventHandler;
                }
            }
        }

        private System.Windows.Forms.ToolStripButton _btnSave;

        internal virtual System.Windows.Forms.ToolStripButton btnOpen
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return this._btnOpen;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler eventHandler = new EventHandler(this.btnOpen_Click);
                ToolStripButton toolStripButton = this._btnOpen;
                if ((toolStripButton != null))
                {
                    toolStripButton.Click -= eventHandler;
                }

                this._btnOpen = value;
                toolStripButton = this._btnOpen;
                if ((toolStripButton != null))
                {
                    toolStripButton.Click += eventHandler;
                }
            }
        }

        private System.Windows.Forms.ToolStripButton _btnOpen;



        internal virtual System.Windows.Forms.TableLayoutPanel TableLayoutPanel1
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return this._TableLayoutPanel1;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._TableLayoutPanel1 = value;
            }
        }

            private System.Windows.Forms.TableLayoutPanel _TableLayoutPanel1;
        internal virtual System.Windows.Forms.Label Label1
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return this._Label1;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._Label1 = value;
            }
        }

            private System.Windows.Forms.Label _Label1;
        internal virtual System.Windows.Forms.Label Label2
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return this._Label2;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._Label2 = value;
            }
        }

            private System.Windows.Forms.Label _Label2;
        internal virtual System.Windows.Forms.Label Label4
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return this._Label4;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._Label4 = value;
            }
        }

            private System.Windows.Forms.Label _Label4;
        internal virtual System.Windows.Forms.Label Label3
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return this._Label3;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._Label3 = value;
            }
        }

            private System.Windows.Forms.Label _Label3;
        internal virtual System.Windows.Forms.TextBox txtSourceDB
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return this._txtSourceDB;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._txtSourceDB = value;
            }
        }

            private System.Windows.Forms.TextBox _txtSourceDB;
        internal virtual System.Windows.Forms.TextBox txtTargetDB
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return this._txtTargetDB;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._txtTargetDB = value;
            }
        }

            private System.Windows.Forms.TextBox _txtTargetDB;
        internal virtual System.Windows.Forms.Button btnBrowseTarg
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return this._btnBrowseTarg;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // Browse is the only path that sets the target connection and name.
                EventHandler eventHandler = new EventHandler(this.btnBrowseTarg_Click);
                Button button = this._btnBrowseTarg;
                if ((button != null))
                {
                    button.Click -= eventHandler;
                }

                this._btnBrowseTarg = value;
                button = this._btnBrowseTarg;
                if ((button != null))
                {
                    button.Click += eventHandler;
                }
            }
        }

        private System.Windows.Forms.Button _btnBrowseTarg;

        internal virtual System.Windows.Forms.Label Label7
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return this._Label7;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._Label7 = value;
            }
        }

            private System.Windows.Forms.Label _Label7;
        internal virtual System.Windows.Forms.Label Label13
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return this._Label13;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._Label13 = value;
            }
        }

            private System.Windows.Forms.Label _Label13;
        internal virtual System.Windows.Forms.Label Label12
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return this._Label12;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._Label12 = value;
            }
        }

            private System.Windows.Forms.Label _Label12;
        internal virtual System.Windows.Forms.TextBox txtKeyField
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return this._txtKeyField;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._txtKeyField = value;
            }
        }

            private System.Windows.Forms.TextBox _txtKeyField;
        internal virtual System.Windows.Forms.Label Label9
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return this._Label9;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._Label9 = value;
            }
        }

            private System.Windows.Forms.Label _Label9;

        internal virtual System.Windows.Forms.ToolStripSeparator sepOpen
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return this._sepOpen;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._sepOpen = value;
            }
        }
        /// <summary>
        /// sepOpen sits between Save and Open in the tool strip. Like the labels and the other
        /// separator, it has no handler.
        /// </summary>
        private System.Windows.Forms.ToolStripSeparator _sepOpen;

        /// <summary>
        /// FormClosing is hooked and the fields get their defaults before InitializeComponent runs.
        /// InitializeComponent assigns controls through the properties above, which hooks up the
        /// click handlers. The empty strings let later Length checks work before Browse or
        /// ShowCopySQLDatabase has run.
        /// </summary>
        public dlgCopySQLDB()
        {
            FormClosing += Me_FormClosing;
            _sourceDBConn = "";
            _targetDBConn = "";
            _serverName = "";
            _sourceDBName = "";
            _targetDBName = "";
            // Default key column name. The key text box shows it, and ValidateInput overwrites it
            // with whatever the user typed.
            _keyFld = mData.FLD_KEYID;
            InitializeComponent();
        }


        /// <summary>
        /// Connection string of the database open in the application, read from mData when the
        /// dialog is shown.
        /// </summary>
        private string _sourceDBConn;
        /// <summary>
        /// Built by OpenCreateDatabase and cleared again if creating the target fails.
        /// </summary>
        private string _targetDBConn;
        /// <summary>
        /// Server part of the source, split off in SetupInterface. The target must be created on a
        /// server with the same name, compared case-insensitively.
        /// </summary>
        private string _serverName;
        /// <summary>
        /// Holds the bare file name after SetupInterface. It is used both in the script text and as
        /// the prefix of every desktop file name.
        /// </summary>
        private string _sourceDBName;
        /// <summary>
        /// Empty until a target database is created. The SELECT INTO and ALTER TABLE templates and
        /// Add To List all use it.
        /// </summary>
        private string _targetDBName;
        /// <summary>
        /// Column named in each PRIMARY KEY constraint written by CreateIndexes.
        /// </summary>
        private string _keyFld;

        // *******************************************************************
        internal void ShowCopySQLDatabase()
        {
            // Entry point for showing the dialog. The source connection must be read before
            // SetupInterface fills the table list, which is why that assignment comes first. Any
            // exception is written to the error log rather than raised to the caller.
            try
            {
                _myName = "ConvertDB.";
                _allowEnterToCloseForm = false;
                _backcolorDark = Color.LightSteelBlue;
                _sourceDBConn = mData.CurrentConnectionString;                                  // get the Source SQL Connection string
                _targetDBConn = "";
                // FixedSingle keeps the user from resizing the form.
                FormBorderStyle = FormBorderStyle.FixedSingle;
                SetupInterface();
                // restore last form position
                Form argfrmForm = this;
                // Moves the form to its last saved position. The ref parameter is why the form is
                // first copied into a local.
                gForms.LocateMe(ref argfrmForm, false, "", false, false);
                // A saved position above the top of the screen is clamped to 0 so the title bar
                // stays reachable.
                if (Top < 0)
                    Top = 0;
                _isLoaded = true;
                // ShowDialog blocks here until btnOK_Click sets DialogResult. The position is
                // saved once more after it returns, and Me_FormClosing also saves it.
                this.ShowDialog();
                argfrmForm = this;
                gForms.LocateMeSave(ref argfrmForm, "");
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                Exception exc = ex;
                gLogs.WriteErrorLog("ShowCopySQLDatabase" + "\r\n" + exc.Message + "\r\n" + exc.ToString(), Conversions.ToString(true), false);
                ProjectData.ClearProjectError();
            }
        }

        // *******************************************************************
        private void SetupInterface()
        {
            try
            {
                // The database name is pulled from the connection string first. The split below
                // then writes the server part into _serverName through the ref parameter.
                _sourceDBName = mData.DatabaseNameFromConnStr(_sourceDBConn);
                mData.SplitDBServerAndDatabaseName(ref _sourceDBName, ref _serverName);
                txtSourceDB.Text = _sourceDBName;                                           // display the Source Database name
                _sourceDBName = Path.GetFileName(_sourceDBName);                            // a file database: its name alone goes into the desktop file names
                txtKeyField.Text = _keyFld;                                                 // display the default key field name (only here for clarity)
                ArrayList array = gData.ReadTableNames(_sourceDBConn);                      // get the Tables from the current database
                CheckedListBox checkedListBox = lstTables;
                // Clearing first means that running SetupInterface again rebuilds the list rather
                // than appending duplicates.
                checkedListBox.Items.Clear();
                // Sorted is set before items are added, so the table names appear in alphabetical
                // order whatever order ReadTableNames returns them in.
                checkedListBox.Sorted = true;
                checkedListBox.CheckOnClick = true;
                // A null result leaves the list empty. ValidateInput then refuses to create
                // scripts, because nothing can be checked.
                if (array != null)
                {
                    IEnumerator enumerator = null;
                    try
                    {
                        enumerator = array.GetEnumerator();
                        while (enumerator.MoveNext())
                        {
                            object obj = enumerator.Current;
                            string tableName = Conversions.ToString(obj);
                            checkedListBox.Items.Add(tableName);
                        }
                    }
                    finally
                    {
                        if (enumerator is IDisposable)
                        {
                            (enumerator as IDisposable).Dispose();
                        }
                    }
                }

                // Scrolls the list back to the first table.
                checkedListBox.TopIndex = 0;
                checkedListBox = null;
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                Exception exc = ex;
                gLogs.WriteToLog(ref exc, true, "");
                ProjectData.ClearProjectError();
            }
        }

        // *******************************************************************
        private void Me_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Saves the form position whenever the form closes, including when btnOK_Click sets
            // DialogResult.
            Form argfrmForm = this;
            gForms.LocateMeSave(ref argfrmForm, "");
        }

        // *******************************************************************
        private void btnBrowseTarg_Click(object sender, EventArgs e)
        {
            OpenCreateDatabase();                                                           // create the Target SQL server database
        }

        // *******************************************************************
        private void OpenCreateDatabase()
        {
            // Credentials start from the application's SQL role so the prompt can show them. The
            // prompt writes all five values back through ref.
            string serverName = "";
            string databaseName = "";
            string sqlUserName = "";
            string sqlPassword = "";
            bool isTrusted = false;
            _ = mData.CurrentDatabaseType;
            sqlUserName = mData.SQLRoleName;
            sqlPassword = mData.SQLRolePassword;
            try
            {
                // A false result, when the user cancels, leaves any previously chosen target
                // untouched.
                if (!mData.PromptUserForServerInfo(ref serverName, ref databaseName, ref sqlUserName, ref sqlPassword, ref isTrusted, true, false, false))
                {
                    return;
                }

                // With a trusted connection the user name and password are dropped, so the
                // connection string does not carry them.
                if (isTrusted)
                {
                    sqlUserName = "";
                    sqlPassword = "";
                }

                // The server and database are joined with SQL_DELIM, the same way
                // btnUpdateList_Click joins them for the preferred database list.
                _targetDBConn = mData.CreateConnectionString(serverName + mData.SQL_DELIM + databaseName, sqlUserName, sqlPassword, isTrusted, true, false, false, true);
                // An empty string means no connection string could be built. The text box is then
                // reset to the last good target name.
                if (_targetDBConn.Length > 0)
                {
                    // The generated SELECT INTO statements use three-part names, which only reach
                    // databases on the current server, so a different server name stops here. For
                    // example, "SQL01" and "sql01" match because both sides are upper-cased.
                    if (Operators.CompareString(serverName.ToUpper(), _serverName.ToUpper(), false) != 0)
                    {
                        MessageBox.Show("The server names are not the same; you cannot copy a database from one Server to another.", "Server Names Don't Match", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }

                    // On failure both the connection and the name are cleared, so ValidateInput
                    // and Add To List treat the target as not chosen.
                    if (!gDataSQL.CreateDatabase(_targetDBConn, databaseName, serverName, true))
                    {
                        _targetDBConn = "";
                        _targetDBName = "";
                    }
                    else
                    {
                        _targetDBName = databaseName;
                    }
                }

                // The read-only text box mirrors _targetDBName, and ValidateInput checks this text
                // rather than the field.
                txtTargetDB.Text = _targetDBName;
            }
            catch (Exception ex3)
            {
                ProjectData.SetProjectError(ex3);
                Exception ex = ex3;
                gLogs.WriteToLog(ref ex, true, "");
                ProjectData.ClearProjectError();
            }
        }

        // *******************************************************************
        private void btnAll_Click(object sender, EventArgs e)
        {
            SelectAll(true);                                                                // select all the Tables
        }

        // *******************************************************************
        private void btnNone_Click(object sender, EventArgs e)
        {
            SelectAll(false);                                                               // de-select all the Tables
        }

        // *******************************************************************
        private void SelectAll(bool selectAll)
        {
            try
            {
                int num = 0;
                // step through all 
                checked
                {
                    num = 0;
                    // With an empty list num2 is -1 and the loop body never runs. The checked
                    // block makes the count arithmetic throw on overflow.
                    int num2 = lstTables.Items.Count - 1;
                    for (int i = num; i <= num2; i++)
                    {
                        lstTables.SetItemChecked(i, selectAll);
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are recorded as the project error and cleared at once, with nothing
                // logged or shown.
                ProjectData.SetProjectError(ex);
                ProjectData.ClearProjectError();
            }
        }

        // *******************************************************************
        private void lstTables_DoubleClick(object sender, EventArgs e)
        {
            int num = 0;
            string text = "";
            string text2 = "";
            try
            {
                CheckedListBox checkedListBox = lstTables;
                num = checkedListBox.SelectedIndex;
                // SelectedIndex is -1 when the double-click lands on no item, and then nothing
                // changes.
                if (num > -1)
                {
                    text = checkedListBox.SelectedItem.ToString();
                    // An item that already holds a filter is split at its first colon. "Orders :
                    // Total > 0" yields table "Orders" and current filter "Total > 0", which
                    // pre-fills the prompt.
                    if (text.Contains(" : "))
                    {
                        checked
                        {
                            text2 = text.Substring(text.IndexOf(":") + 1).Trim();
                            text = text.Substring(0, text.IndexOf(":")).Trim();
                        }
                    }

                    // open a prompt for the user to enter a filter
                    text2 = Interaction.InputBox("Add or Edit the Filter for " + text + ":", "Add Table Filter", text2, -1, -1);
                    // InputBox returns an empty string when cancelled or cleared. In that case the
                    // item is written back as the bare table name and its filter is removed.
                    if (text2.Length > 0)
                    {
                        text = text + " : " + text2;
                    }

                    // The edited text replaces the item in place at the same index.
                    checkedListBox.Items[num] = text;
                }

                checkedListBox = null;
            }
            catch (Exception ex3)
            {
                ProjectData.SetProjectError(ex3);
                Exception ex = ex3;
                gLogs.WriteToLog(ref ex, true, "");
                ProjectData.ClearProjectError();
            }
        }

        // *******************************************************************
        private void btnCreateScripts_Click(object sender, EventArgs e)
        {
            if (ValidateInput())                                                            // validate the user input
            {
                // Nothing is written unless the user answers Yes.
                if (MessageBox.Show("Ready to create the scripts?", "Create Scripts?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    CreateScripts();                                                        // create the Copy SQL scripts to save to a file on the desktop
                }
            }
        }

        // *******************************************************************
        private void CreateScripts()
        {
            // create the Copy SQL scripts to save to a file on the desktop
            string text = "SELECT * INTO [<<TARGETDB>>].[dbo].[<<TABLENAME>>] FROM [<<SOURCEDB>>].[dbo].[<<TABLENAME>>]";
            string text2 = "";
            string text3 = "";
            // The checkbox is read once before the loop, so every statement gets the same
            // deleted-row rule.
            bool isChecked = chkExcludeDeleted.Checked;
            int num = 0;
            try
            {
                // The file name starts with the source database name. For example, source "Shop"
                // gives Shop_ConvertDBScripts.txt on the desktop.
                text3 = gFiles.DesktopFolderPath() + _sourceDBName + "_ConvertDBScripts.txt";
                // Statements are appended one by one below, so an old file is deleted first to
                // keep earlier runs out of the new script.
                if (File.Exists(text3))
                {
                    File.Delete(text3);
                }

                CheckedListBox checkedListBox = lstTables;
                // step through all the checked items 
                checked
                {
                    // Only checked items are scripted. The upper bound is computed once, and an
                    // empty item is skipped.
                    int num2 = checkedListBox.CheckedItems.Count - 1;
                    for (num = 0; num <= num2; num++)
                    {
                        string text4 = checkedListBox.CheckedItems[num].ToString();
                        string text5 = "";
                        if (text4.Length <= 0)
                        {
                            continue;
                        }

                        // Uses the same " : " split as the double-click editor: the part before
                        // the first colon is the table, and the rest becomes the WHERE filter.
                        if (text4.Contains(" : "))
                        {
                            text5 = text4.Substring(text4.IndexOf(":") + 1).Trim();
                            text4 = text4.Substring(0, text4.IndexOf(":")).Trim();
                        }

                        // Worked example: item "Orders : Total > 0", source "Shop", target
                        // "ShopNew" and exclude checked give SELECT * INTO
                        // [ShopNew].[dbo].[Orders] FROM [Shop].[dbo].[Orders] WHERE Total > 0 AND
                        // IsDeleted = 'No'.
                        text2 = text.Replace("<<TABLENAME>>", text4);
                        text2 = text2.Replace("<<SOURCEDB>>", _sourceDBName);
                        text2 = text2.Replace("<<TARGETDB>>", _targetDBName);
                        // add filter to query if the user entered one
                        if (text5.Length > 0)
                        {
                            text2 = text2 + " WHERE " + text5;
                        }

                        // if "exclude deleted rows" is checked, then make sure the query 
                        // contains the filter: "IsDeleted = 'No'"
                        if (isChecked)
                        {
                            // The choice of WHERE or AND depends only on whether " WHERE " already
                            // appears in the statement, that is, whether a filter was added just
                            // above.
                            text2 = (!text2.Contains(" WHERE ")) ? (text2 + " WHERE IsDeleted = 'No'") : (text2 + " AND IsDeleted = 'No'");
                        }

                        // Each statement is followed by a blank line in the file.
                        File.AppendAllText(text3, text2 + "\r\n\r\n");
                    }
                }

                checkedListBox = null;
                // if the script database file was created, tell the user and open it
                if (File.Exists(text3))
                {
                    // The file exists only if at least one statement was written. The message
                    // shows the path, and LaunchFile then opens the file.
                    MessageBox.Show("The scripts have been saved to '" + text3 + ".", "Scripts Created", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    gFiles.LaunchFile(text3, 0, false);
                }
            }
            catch (Exception ex3)
            {
                ProjectData.SetProjectError(ex3);
                Exception ex = ex3;
                gLogs.WriteToLog(ref ex, true, "");
                ProjectData.ClearProjectError();
            }
        }

        // *******************************************************************
        private void btnCreateIndexes_Click(object sender, EventArgs e)
        {
            CreateIndexes();

        }

        // *******************************************************************
        private void CreateIndexes()
        {
            string path = "";
            // The template is built when the method runs, so it uses _keyFld as last set by
            // ValidateInput, or the default if no Create Scripts click has passed validation yet.
            // The key text box itself is not read here.
            string text = "ALTER TABLE [<<TARGETDB>>].[dbo].<<TABLENAME>> ADD CONSTRAINT " + _keyFld + "_<<TABLENAME>>_PK PRIMARY KEY CLUSTERED (" + _keyFld + ")";
            int num = 0;
            // Only a No answer stops the method. The question shows the key field name that the
            // constraints will use.
            if (MessageBox.Show("Are you SURE the ID field in these tables are " + _keyFld + "?", "Ok To Go?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.No)
            {
                try
                {
                    // Written beside the scripts file, for example as Shop_CreateTableIndexes.txt.
                    // An old file is deleted first because of the appends below.
                    path = gFiles.DesktopFolderPath() + _sourceDBName + "_CreateTableIndexes.txt";
                    if (File.Exists(path))
                    {
                        File.Delete(path);
                    }

                    // The target name is the same for every table, so it is filled in once before
                    // the loop.
                    text = text.Replace("<<TARGETDB>>", _targetDBName);
                    CheckedListBox checkedListBox = lstTables;
                    // step through all the checked items 
                    checked
                    {
                        int num2 = checkedListBox.CheckedItems.Count - 1;
                        for (num = 0; num <= num2; num++)
                        {
                            string text2 = checkedListBox.CheckedItems[num].ToString();
                            if (text2.Length <= 0)
                            {
                                continue;
                            }

                            // Any filter is dropped, because an index statement needs only the
                            // table name before the first colon.
                            if (text2.Contains(" : "))
                            {
                                text2 = text2.Substring(0, text2.IndexOf(":")).Trim();
                            }

                            text2 = text2.Trim();
                            // Example: key "KeyID", target "ShopNew" and table "Orders" give ALTER
                            // TABLE [ShopNew].[dbo].Orders ADD CONSTRAINT KeyID_Orders_PK PRIMARY
                            // KEY CLUSTERED (KeyID), so constraint names differ per table.
                            string text3 = text.Replace("<<TABLENAME>>", text2);
                            // create the ALTER TABLE Primary Key statement for this statement
                            File.AppendAllText(path, text3 + "\r\n\r\n");
                        }
                    }

                    // if the script database file was created, tell the user and open it
                    if (File.Exists(path))
                    {
                        // As with the scripts file, the message and the launch only happen if at
                        // least one statement was written.
                        MessageBox.Show("The Index Scripts have been saved to '" + path + "'. Run these scripts in SQL Management Studio to add the Primary Key indexes to all tables.", "Index Scripts Created", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        gFiles.LaunchFile(path, 0, false);
                    }

                    checkedListBox = null;
                }
                catch (Exception ex3)
                {
                    ProjectData.SetProjectError(ex3);
                    Exception ex = ex3;
                    gLogs.WriteToLog(ref ex, true, "");
                    ProjectData.ClearProjectError();
                }
            }
        }

        // *******************************************************************
        private void btnUpdateList_Click(object sender, EventArgs e)
        {
            int num = 0;
            int num2 = 0;
            try
            {
                ProjectData.ClearProjectError();
                // Once num is nonzero, the exception filter below catches errors from the list
                // update and records them as the project error.
                num = -2;
                // No entry until a target database was created with the Browse button.
                if (_targetDBName.Length == 0)
                {
                    MessageBox.Show("Please click the 'Browse' button to define a new SQL Database.", "No Target Database", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                // The entry has the same server, SQL_DELIM and database form that was used to
                // build the target connection string.
                string item = _serverName + mData.SQL_DELIM + _targetDBName;
                ArrayList arrayList = gPrefs.PrefDatabaseList;
                if (arrayList != null)
                {
                    // ArrayList.Contains compares strings by value, so an entry already present is
                    // not added twice.
                    if (!arrayList.Contains(item))
                    {
                        arrayList.Add(item);
                    }
                }
                else
                {
                    // With no saved list yet, a new one is started with just this entry.
                    arrayList = new ArrayList();
                    arrayList.Add(item);
                }

                // The list is assigned back through the property, so the preference setter
                // receives the updated list even when the existing one was changed in place.
                gPrefs.PrefDatabaseList = arrayList;
                MessageBox.Show("The List has been successfully updated.", "Name Added", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            catch (Exception ex) when (num != 0 && num2 == 0)
            {
                ProjectData.SetProjectError(ex);
            }

            if (num2 != 0)
            {
                ProjectData.ClearProjectError();
            }
        }

        // *******************************************************************
        private void btnSave_Click(object sender, EventArgs e)
        {
            SaveTableList();
        }
        // *******************************************************************
        private void btnOpen_Click(object sender, EventArgs e)
        {
            LoadTableList();
        }
        // *******************************************************************
        private void SaveTableList()
        {
            string path = "";
            // mData.CreateUniqueID supplies the file-name suffix.
            string text = mData.CreateUniqueID();
            int num = 0;
            try
            {
                // The first six characters of the ID make the file name differ between saves, as
                // in Shop_TableList_ followed by those six characters and .txt. An ID shorter than
                // six characters throws, and the error is logged below.
                text = text.Substring(0, 6);
                path = gFiles.DesktopFolderPath() + _sourceDBName + "_TableList_" + text + ".txt";
                // With a fresh suffix the file seldom exists already. If it does, it is deleted
                // because lines are appended.
                if (File.Exists(path))
                {
                    File.Delete(path);
                }

                CheckedListBox checkedListBox = lstTables;
                // step through all the checked items 
                checked
                {
                    int num2 = checkedListBox.CheckedItems.Count - 1;
                    for (num = 0; num <= num2; num++)
                    {
                        string text2 = checkedListBox.CheckedItems[num].ToString();
                        // Items are written as shown, one per line, so any " : filter" text is
                        // saved with the table name.
                        File.AppendAllText(path, text2 + "\r\n");
                    }
                }

                checkedListBox = null;
                MessageBox.Show("The list was saved As " + path + ".", "List Saved", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            catch (Exception ex3)
            {
                ProjectData.SetProjectError(ex3);
                Exception ex = ex3;
                gLogs.WriteToLog(ref ex, true, "");
                ProjectData.ClearProjectError();
            }
        }
        // *******************************************************************
        private void LoadTableList()
        {
            // The dialog opens on the desktop, where SaveTableList writes its files. An empty path
            // means the dialog was cancelled.
            string path = gDialogs.ShowOpenDialog("Choose Table List", "*.txt", gFiles.DesktopFolderPath(), false);
            int num = 0;
            int num2 = 0;
            try
            {
                // Both a cancelled dialog and a No answer return before the file is read.
                if (path.Length <= 0 || MessageBox.Show("Do you want to apply your previous settings from the contents from" + path + "?", "Update Table Selections?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                {
                    return;
                }

                string[] array = File.ReadAllLines(path);
                CheckedListBox checkedListBox = lstTables;
                // if the items are already loaded in the box, then only update the selections
                if (checkedListBox.Items.Count > 0)
                {
                    checked
                    {
                        int num3 = checkedListBox.Items.Count - 1;
                        for (num = 0; num <= num3; num++)
                        {
                            // Every item is unchecked first, so after loading only tables named in
                            // the file stay checked.
                            checkedListBox.SetItemChecked(num, false);
                            // The item's table name, without a filter given to it in the box.
                            string text = checkedListBox.Items[num].ToString().Split(':')[0].Trim();
                            // Each item is compared against the lines of the file in turn until
                            // one matches.
                            int upperBound = array.GetUpperBound(0);
                            num2 = 0;
                            while (num2 <= upperBound)
                            {
                                // A line matches when it equals the bare table name or starts with
                                // the name followed by " : ". Item "Orders" matches the lines
                                // "Orders" and "Orders : Total > 0" but not "OrdersArchive".
                                if (Operators.CompareString(array[num2], text, false) == 0 | array[num2].StartsWith(text + " : "))
                                {
                                    // The matched item is reset to the bare name. A filter in the
                                    // file is therefore not restored, and a filter already on the
                                    // item is removed.
                                    checkedListBox.Items[num] = text;
                                    checkedListBox.SetItemChecked(num, true);
                                    break;
                                }

                                num2++;
                            }
                        }
                    }
                }
                else
                {
                    // add the items to the box
                    checked
                    {
                        int upperBound2 = array.GetUpperBound(0);
                        for (num = 0; num <= upperBound2; num++)
                        {
                            // When the list is empty, each non-blank line is added as it stands,
                            // filter text included. Sorted keeps the items alphabetical.
                            string text2 = array[num].ToString().Trim();
                            if (text2.Length > 0)
                            {
                                checkedListBox.Items.Add(text2);
                            }
                        }
                    }
                    // Every loaded table is then checked, since a saved file only holds items that
                    // were checked when it was written.
                    SelectAll(true);
                }

                // Scrolls the list back to the top.
                checkedListBox.TopIndex = 0;
                checkedListBox = null;
                array = null;
            }
            catch (Exception ex3)
            {
                ProjectData.SetProjectError(ex3);
                Exception ex = ex3;
                gLogs.WriteToLog(ref ex, true, "");
                ProjectData.ClearProjectError();
            }
        }

        // *******************************************************************
        private void btnOK_Click(object sender, EventArgs e)
        {
            // The form has no control box, so this Close button is the way out shown on the form.
            // Setting DialogResult closes the modal form and returns control to
            // ShowCopySQLDatabase.
            _isClosing = true;
            DialogResult = DialogResult.OK;
        }

        // *******************************************************************
        private bool ValidateInput()
        {
            // Checks run in the order of the steps on the form. The first failure shows a message,
            // focuses the control to fix where there is one, and returns false.
            bool result = false;
            try
            {
                // The target is judged by the read-only text box, which OpenCreateDatabase fills
                // only with the name of a created database.
                if (txtTargetDB.Text.Length == 0)
                {
                    MessageBox.Show("Please click the 'Browse' button to define a new SQL Database.", "No Target Database", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    btnBrowseTarg.Select();
                    return result;
                }

                // At least one checked table is required before any script is written.
                if (lstTables.CheckedItems.Count == 0)
                {
                    MessageBox.Show("Please select at least one table to import.", "No Tables Selected", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return result;
                }

                if (txtKeyField.Text.Length == 0)
                {
                    MessageBox.Show("Please enter the correct Key (ID) field for this database (KeyID).", "No Key Field", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    txtKeyField.Select();
                    return result;
                }

                // This is the only place the key text box value reaches _keyFld, which
                // CreateIndexes later reads.
                _keyFld = txtKeyField.Text;
                result = true;
                return result;
            }
            catch (Exception ex3)
            {
                ProjectData.SetProjectError(ex3);
                Exception ex = ex3;
                // Any unexpected error counts as failed validation and is logged.
                result = false;
                gLogs.WriteToLog(ref ex, false, "");
                ProjectData.ClearProjectError();
            }

            return result;
        }
    }
}
