using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace BaseCode6
{
	[global::Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
	internal partial class dlgMailbox : baseDlg
	{
		
		//Required by the Windows Form Designer
		private System.ComponentModel.IContainer components;

		private Button _btnAdd;
		private Button _btnRemove;
		private Button _btnSave;
		private Button _btnClear;
		private CheckedListBox _lstFiles;
		private Button _btnDown;
		private Button _btnUp;
		private Button _btnCombine;
		private ToolTip _ToolTip1;
		private ContextMenuStrip _mnuFile;
		private ToolStripMenuItem _miRename;
		private TableLayoutPanel _tblPanelBtns;
		private ToolStrip _ToolStrip1;
		private ToolStripButton _btnOK;
		private ToolStripSeparator _sepEmail;
		private ToolStripButton _btnEmail;
		private ToolStripSeparator _sepPrint;
		private ToolStripButton _btnPrint;
		private TableLayoutPanel _TableLayoutPanel1;
		private Button _btnDocuments;
		private ToolStripSeparator _sepPin;
		private ToolStripButton _btnPin;
		private ToolStripSeparator _sepOpen;
		private ToolStripButton _btnOpen;

		//NOTE: The following procedure is required by the Windows Form Designer
		//It can be modified using the Windows Form Designer.  
		//Do not modify it using the code editor.
		[System.Diagnostics.DebuggerNonUserCode()]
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

		[System.Diagnostics.DebuggerStepThrough()]
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(dlgMailbox));
            this.btnAdd = new System.Windows.Forms.Button();
            this.btnRemove = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnClear = new System.Windows.Forms.Button();
            this.lstFiles = new System.Windows.Forms.CheckedListBox();
            this.btnDown = new System.Windows.Forms.Button();
            this.btnUp = new System.Windows.Forms.Button();
            this.btnCombine = new System.Windows.Forms.Button();
            this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.btnDocuments = new System.Windows.Forms.Button();
            this.mnuFile = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miRename = new System.Windows.Forms.ToolStripMenuItem();
            this.tblPanelBtns = new System.Windows.Forms.TableLayoutPanel();
            this.ToolStrip1 = new System.Windows.Forms.ToolStrip();
            this.btnOK = new System.Windows.Forms.ToolStripButton();
            this.sepEmail = new System.Windows.Forms.ToolStripSeparator();
            this.btnEmail = new System.Windows.Forms.ToolStripButton();
            this.sepOpen = new System.Windows.Forms.ToolStripSeparator();
            this.btnOpen = new System.Windows.Forms.ToolStripButton();
            this.sepPrint = new System.Windows.Forms.ToolStripSeparator();
            this.btnPrint = new System.Windows.Forms.ToolStripButton();
            this.sepPin = new System.Windows.Forms.ToolStripSeparator();
            this.btnPin = new System.Windows.Forms.ToolStripButton();
            this.TableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.mnuFile.SuspendLayout();
            this.tblPanelBtns.SuspendLayout();
            this.ToolStrip1.SuspendLayout();
            this.TableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnAdd
            // 
            this.btnAdd.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btnAdd.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnAdd.Location = new System.Drawing.Point(3, 3);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(45, 28);
            this.btnAdd.TabIndex = 0;
            this.btnAdd.Text = "Add";
            this.btnAdd.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.ToolTip1.SetToolTip(this.btnAdd, "Add a file to the list");
            this.btnAdd.UseVisualStyleBackColor = true;
            // 
            // btnRemove
            // 
            this.btnRemove.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btnRemove.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnRemove.Location = new System.Drawing.Point(54, 3);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new System.Drawing.Size(61, 28);
            this.btnRemove.TabIndex = 1;
            this.btnRemove.Text = "Remove";
            this.btnRemove.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.ToolTip1.SetToolTip(this.btnRemove, "Remove the selected file");
            this.btnRemove.UseVisualStyleBackColor = true;
            // 
            // btnSave
            // 
            this.btnSave.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btnSave.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSave.Location = new System.Drawing.Point(121, 3);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(45, 28);
            this.btnSave.TabIndex = 2;
            this.btnSave.Text = "Save";
            this.btnSave.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.ToolTip1.SetToolTip(this.btnSave, "Detach and save the selected file");
            this.btnSave.UseVisualStyleBackColor = true;
            // 
            // btnClear
            // 
            this.btnClear.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btnClear.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnClear.Location = new System.Drawing.Point(172, 3);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(45, 28);
            this.btnClear.TabIndex = 3;
            this.btnClear.Text = "Clear";
            this.btnClear.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.ToolTip1.SetToolTip(this.btnClear, "Clear all files from the list");
            this.btnClear.UseVisualStyleBackColor = true;
            // 
            // lstFiles
            // 
            this.lstFiles.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lstFiles.BackColor = System.Drawing.Color.White;
            this.lstFiles.CheckOnClick = true;
            this.lstFiles.ForeColor = System.Drawing.Color.Black;
            this.lstFiles.FormattingEnabled = true;
            this.lstFiles.Location = new System.Drawing.Point(3, 43);
            this.lstFiles.Name = "lstFiles";
            this.lstFiles.Size = new System.Drawing.Size(414, 148);
            this.lstFiles.TabIndex = 1;
            this.ToolTip1.SetToolTip(this.lstFiles, "Check a filename to select it for combining PDFs");
            // 
            // btnDown
            // 
            this.btnDown.BackColor = System.Drawing.Color.White;
            this.btnDown.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btnDown.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnDown.ForeColor = System.Drawing.Color.Black;
            this.btnDown.Image = ((System.Drawing.Image)(resources.GetObject("btnDown.Image")));
            this.btnDown.Location = new System.Drawing.Point(255, 3);
            this.btnDown.Name = "btnDown";
            this.btnDown.Size = new System.Drawing.Size(26, 28);
            this.btnDown.TabIndex = 6;
            this.ToolTip1.SetToolTip(this.btnDown, "Move selected item down");
            this.btnDown.UseVisualStyleBackColor = false;
            // 
            // btnUp
            // 
            this.btnUp.BackColor = System.Drawing.Color.White;
            this.btnUp.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btnUp.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnUp.ForeColor = System.Drawing.Color.Black;
            this.btnUp.Image = ((System.Drawing.Image)(resources.GetObject("btnUp.Image")));
            this.btnUp.Location = new System.Drawing.Point(223, 3);
            this.btnUp.Name = "btnUp";
            this.btnUp.Size = new System.Drawing.Size(26, 28);
            this.btnUp.TabIndex = 5;
            this.ToolTip1.SetToolTip(this.btnUp, "Move selected item up");
            this.btnUp.UseVisualStyleBackColor = false;
            // 
            // btnCombine
            // 
            this.btnCombine.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btnCombine.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCombine.Location = new System.Drawing.Point(287, 3);
            this.btnCombine.Name = "btnCombine";
            this.btnCombine.Size = new System.Drawing.Size(45, 28);
            this.btnCombine.TabIndex = 7;
            this.btnCombine.Text = "Merge";
            this.btnCombine.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.ToolTip1.SetToolTip(this.btnCombine, "Combine all checked files");
            this.btnCombine.UseVisualStyleBackColor = true;
            // 
            // btnDocuments
            // 
            this.btnDocuments.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btnDocuments.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnDocuments.Location = new System.Drawing.Point(338, 3);
            this.btnDocuments.Name = "btnDocuments";
            this.btnDocuments.Size = new System.Drawing.Size(45, 28);
            this.btnDocuments.TabIndex = 8;
            this.btnDocuments.Text = "Docs";
            this.btnDocuments.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.ToolTip1.SetToolTip(this.btnDocuments, "Save Selected Files As Documents");
            this.btnDocuments.UseVisualStyleBackColor = true;
            // 
            // mnuFile
            // 
            this.mnuFile.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mnuFile.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.mnuFile.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miRename});
            this.mnuFile.Name = "mnuFile";
            this.mnuFile.ShowImageMargin = false;
            this.mnuFile.Size = new System.Drawing.Size(121, 26);
            // 
            // miRename
            // 
            this.miRename.Name = "miRename";
            this.miRename.Size = new System.Drawing.Size(120, 22);
            this.miRename.Text = "Rename File";
            // 
            // tblPanelBtns
            // 
            this.tblPanelBtns.AutoSize = true;
            this.tblPanelBtns.BackColor = System.Drawing.Color.Transparent;
            this.tblPanelBtns.ColumnCount = 8;
            this.tblPanelBtns.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tblPanelBtns.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tblPanelBtns.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tblPanelBtns.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tblPanelBtns.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tblPanelBtns.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tblPanelBtns.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tblPanelBtns.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tblPanelBtns.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tblPanelBtns.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tblPanelBtns.Controls.Add(this.btnAdd, 0, 0);
            this.tblPanelBtns.Controls.Add(this.btnRemove, 1, 0);
            this.tblPanelBtns.Controls.Add(this.btnSave, 2, 0);
            this.tblPanelBtns.Controls.Add(this.btnClear, 3, 0);
            this.tblPanelBtns.Controls.Add(this.btnUp, 4, 0);
            this.tblPanelBtns.Controls.Add(this.btnDown, 5, 0);
            this.tblPanelBtns.Controls.Add(this.btnCombine, 6, 0);
            this.tblPanelBtns.Controls.Add(this.btnDocuments, 7, 0);
            this.tblPanelBtns.Location = new System.Drawing.Point(3, 3);
            this.tblPanelBtns.Name = "tblPanelBtns";
            this.tblPanelBtns.RowCount = 1;
            this.tblPanelBtns.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tblPanelBtns.Size = new System.Drawing.Size(386, 34);
            this.tblPanelBtns.TabIndex = 0;
            // 
            // ToolStrip1
            // 
            this.ToolStrip1.Font = new System.Drawing.Font("Arial", 9F);
            this.ToolStrip1.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.ToolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnOK,
            this.sepEmail,
            this.btnEmail,
            this.sepOpen,
            this.btnOpen,
            this.sepPrint,
            this.btnPrint,
            this.sepPin,
            this.btnPin});
            this.ToolStrip1.Location = new System.Drawing.Point(0, 0);
            this.ToolStrip1.Name = "ToolStrip1";
            this.ToolStrip1.Size = new System.Drawing.Size(444, 31);
            this.ToolStrip1.TabIndex = 1;
            this.ToolStrip1.Text = "ToolStrip1";
            // 
            // btnOK
            // 
            this.btnOK.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnOK.Image = ((System.Drawing.Image)(resources.GetObject("btnOK.Image")));
            this.btnOK.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(68, 28);
            this.btnOK.Text = "Close";
            // 
            // sepEmail
            // 
            this.sepEmail.Name = "sepEmail";
            this.sepEmail.Size = new System.Drawing.Size(6, 31);
            // 
            // btnEmail
            // 
            this.btnEmail.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnEmail.Name = "btnEmail";
            this.btnEmail.Size = new System.Drawing.Size(43, 28);
            this.btnEmail.Text = "Email";
            this.btnEmail.ToolTipText = "Email Checked Files";
            // 
            // sepOpen
            // 
            this.sepOpen.Name = "sepOpen";
            this.sepOpen.Size = new System.Drawing.Size(6, 31);
            // 
            // btnOpen
            // 
            this.btnOpen.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnOpen.Name = "btnOpen";
            this.btnOpen.Size = new System.Drawing.Size(41, 28);
            this.btnOpen.Text = "Open";
            this.btnOpen.ToolTipText = "Open Checked Files";
            // 
            // sepPrint
            // 
            this.sepPrint.Name = "sepPrint";
            this.sepPrint.Size = new System.Drawing.Size(6, 31);
            // 
            // btnPrint
            // 
            this.btnPrint.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Size = new System.Drawing.Size(36, 28);
            this.btnPrint.Text = "Print";
            this.btnPrint.ToolTipText = "Print Checked Files";
            // 
            // sepPin
            // 
            this.sepPin.Name = "sepPin";
            this.sepPin.Size = new System.Drawing.Size(6, 31);
            // 
            // btnPin
            // 
            this.btnPin.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnPin.Name = "btnPin";
            this.btnPin.Size = new System.Drawing.Size(69, 28);
            this.btnPin.Text = "Pin on Top";
            // 
            // TableLayoutPanel1
            // 
            this.TableLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.TableLayoutPanel1.BackColor = System.Drawing.Color.Transparent;
            this.TableLayoutPanel1.ColumnCount = 1;
            this.TableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.TableLayoutPanel1.Controls.Add(this.lstFiles, 0, 1);
            this.TableLayoutPanel1.Controls.Add(this.tblPanelBtns, 0, 0);
            this.TableLayoutPanel1.Location = new System.Drawing.Point(12, 38);
            this.TableLayoutPanel1.Name = "TableLayoutPanel1";
            this.TableLayoutPanel1.RowCount = 2;
            this.TableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.TableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.TableLayoutPanel1.Size = new System.Drawing.Size(420, 206);
            this.TableLayoutPanel1.TabIndex = 0;
            // 
            // dlgMailbox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(444, 256);
            this.Controls.Add(this.TableLayoutPanel1);
            this.Controls.Add(this.ToolStrip1);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Arial", 9F);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimumSize = new System.Drawing.Size(460, 295);
            this.Name = "dlgMailbox";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Mailbox";
            this.mnuFile.ResumeLayout(false);
            this.tblPanelBtns.ResumeLayout(false);
            this.ToolStrip1.ResumeLayout(false);
            this.ToolStrip1.PerformLayout();
            this.TableLayoutPanel1.ResumeLayout(false);
            this.TableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

		internal virtual Button btnAdd
		{
			get
			{
				return _btnAdd;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				EventHandler obj = btnAdd_Click;
				Button temp = _btnAdd;
				if (temp != null)
				{
					temp.Click -= obj;
				}
				_btnAdd = value;
				temp = _btnAdd;
				if (temp != null)
				{
					temp.Click += obj;
				}
			}
		}

		internal virtual Button btnRemove
		{
			get
			{
				return _btnRemove;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				EventHandler obj = btnRemove_Click;
				Button temp = _btnRemove;
				if (temp != null)
				{
					temp.Click -= obj;
				}
				_btnRemove = value;
				temp = _btnRemove;
				if (temp != null)
				{
					temp.Click += obj;
				}
			}
		}

		internal virtual Button btnSave
		{
			get
			{
				return _btnSave;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				EventHandler obj = btnSave_Click;
				Button temp = _btnSave;
				if (temp != null)
				{
					temp.Click -= obj;
				}
				_btnSave = value;
				temp = _btnSave;
				if (temp != null)
				{
					temp.Click += obj;
				}
			}
		}

		internal virtual Button btnClear
		{
			get
			{
				return _btnClear;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				EventHandler obj = btnClear_Click;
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

		internal virtual CheckedListBox lstFiles
		{
			get
			{
				return _lstFiles;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				MouseEventHandler obj = lstFiles_MouseUp;
				CheckedListBox temp = _lstFiles;
				if (temp != null)
				{
					temp.MouseUp -= obj;
				}
				_lstFiles = value;
				temp = _lstFiles;
				if (temp != null)
				{
					temp.MouseUp += obj;
				}
			}
		}

		internal virtual Button btnDown
		{
			get
			{
				return _btnDown;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				EventHandler obj = btnDown_Click;
				Button temp = _btnDown;
				if (temp != null)
				{
					temp.Click -= obj;
				}
				_btnDown = value;
				temp = _btnDown;
				if (temp != null)
				{
					temp.Click += obj;
				}
			}
		}

		internal virtual Button btnUp
		{
			get
			{
				return _btnUp;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				EventHandler obj = btnUp_Click;
				Button temp = _btnUp;
				if (temp != null)
				{
					temp.Click -= obj;
				}
				_btnUp = value;
				temp = _btnUp;
				if (temp != null)
				{
					temp.Click += obj;
				}
			}
		}

		internal virtual Button btnCombine
		{
			get
			{
				return _btnCombine;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				EventHandler obj = btnCombine_Click;
				Button temp = _btnCombine;
				if (temp != null)
				{
					temp.Click -= obj;
				}
				_btnCombine = value;
				temp = _btnCombine;
				if (temp != null)
				{
					temp.Click += obj;
				}
			}
		}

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

		internal virtual ContextMenuStrip mnuFile
		{
			get
			{
				return _mnuFile;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_mnuFile = value;
			}
		}

		internal virtual ToolStripMenuItem miRename
		{
			get
			{
				return _miRename;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				EventHandler obj = miRename_Click;
				ToolStripMenuItem temp = _miRename;
				if (temp != null)
				{
					temp.Click -= obj;
				}
				_miRename = value;
				temp = _miRename;
				if (temp != null)
				{
					temp.Click += obj;
				}
			}
		}

		internal virtual TableLayoutPanel tblPanelBtns
		{
			get
			{
				return _tblPanelBtns;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_tblPanelBtns = value;
			}
		}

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

		internal virtual ToolStripButton btnOK
		{
			get
			{
				return _btnOK;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				EventHandler obj = btnOK_Click;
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

		internal virtual ToolStripSeparator sepEmail
		{
			get
			{
				return _sepEmail;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_sepEmail = value;
			}
		}

		internal virtual ToolStripButton btnEmail
		{
			get
			{
				return _btnEmail;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				EventHandler obj = btnEmail_Click;
				ToolStripButton temp = _btnEmail;
				if (temp != null)
				{
					temp.Click -= obj;
				}
				_btnEmail = value;
				temp = _btnEmail;
				if (temp != null)
				{
					temp.Click += obj;
				}
			}
		}

		internal virtual ToolStripSeparator sepPrint
		{
			get
			{
				return _sepPrint;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_sepPrint = value;
			}
		}

		internal virtual ToolStripButton btnPrint
		{
			get
			{
				return _btnPrint;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				EventHandler obj = btnPrint_Click;
				ToolStripButton temp = _btnPrint;
				if (temp != null)
				{
					temp.Click -= obj;
				}
				_btnPrint = value;
				temp = _btnPrint;
				if (temp != null)
				{
					temp.Click += obj;
				}
			}
		}

		internal virtual TableLayoutPanel TableLayoutPanel1
		{
			get
			{
				return _TableLayoutPanel1;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_TableLayoutPanel1 = value;
			}
		}

		internal virtual Button btnDocuments
		{
			get
			{
				return _btnDocuments;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				EventHandler obj = btnAttach_Click;
				Button temp = _btnDocuments;
				if (temp != null)
				{
					temp.Click -= obj;
				}
				_btnDocuments = value;
				temp = _btnDocuments;
				if (temp != null)
				{
					temp.Click += obj;
				}
			}
		}

		internal virtual ToolStripSeparator sepPin
		{
			get
			{
				return _sepPin;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_sepPin = value;
			}
		}

		internal virtual ToolStripButton btnPin
		{
			get
			{
				return _btnPin;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				EventHandler obj = btnPin_Click;
				ToolStripButton temp = _btnPin;
				if (temp != null)
				{
					temp.Click -= obj;
				}
				_btnPin = value;
				temp = _btnPin;
				if (temp != null)
				{
					temp.Click += obj;
				}
			}
		}

		internal virtual ToolStripSeparator sepOpen
		{
			get
			{
				return _sepOpen;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_sepOpen = value;
			}
		}

		internal virtual ToolStripButton btnOpen
		{
			get
			{
				return _btnOpen;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				EventHandler obj = btnOpen_Click;
				ToolStripButton temp = _btnOpen;
				if (temp != null)
				{
					temp.Click -= obj;
				}
				_btnOpen = value;
				temp = _btnOpen;
				if (temp != null)
				{
					temp.Click += obj;
				}
			}
		}
	}

}
