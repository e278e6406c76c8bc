/*
 * Provides a dialog that gathers local file paths and uploads them one at a time to the FTP site
 * of a chosen profile. Callers open it through ShowUploadDialog or ShowUploadFileListDialog. The
 * first call after the form closes fills the profile combo, looks up the profile's site and login,
 * and shows the form. Later calls only add paths that are not yet listed and bring the form
 * forward. The upload button passes each listed path to gBase.UploadFile, and closing the form
 * clears _isLoaded so the next show starts over.
 */
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
namespace BaseCode6
{
	/// <summary>
	/// Each control sits in a private field behind an internal property; for controls with
	/// handlers, the property setter moves the handler from the old control to the new one, so
	/// InitializeComponent's assignments are what wire the events.
	/// </summary>
	[DesignerGenerated]
	internal class dlgFTPUpload : baseDlg
	{
		private IContainer components;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[AccessedThroughProperty("ToolStrip1")]
		private ToolStrip _ToolStrip1;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[AccessedThroughProperty("btnOK")]
		private ToolStripButton _btnOK;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[AccessedThroughProperty("TableLayoutPanel1")]
		private TableLayoutPanel _TableLayoutPanel1;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[AccessedThroughProperty("btnClear")]
		private Button _btnClear;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[AccessedThroughProperty("txtDesc")]
		private TextBox _txtDesc;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[AccessedThroughProperty("Label1")]
		private Label _Label1;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[AccessedThroughProperty("Label3")]
		private Label _Label3;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[AccessedThroughProperty("lstFiles")]
		private ListBox _lstFiles;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[AccessedThroughProperty("cboProfile")]
		private ComboBox _cboProfile;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[AccessedThroughProperty("lblFileList")]
		private Label _lblFileList;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[AccessedThroughProperty("Label2")]
		private Label _Label2;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[AccessedThroughProperty("txtSite")]
		private TextBox _txtSite;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[AccessedThroughProperty("btnUpload")]
		private Button _btnUpload;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[AccessedThroughProperty("btnBrowse")]
		private Button _btnBrowse;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[AccessedThroughProperty("mnuTools")]
		private ContextMenuStrip _mnuTools;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[AccessedThroughProperty("miRenameFile")]
		private ToolStripMenuItem _miRenameFile;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[AccessedThroughProperty("miRemoveFile")]
		private ToolStripMenuItem _miRemoveFile;
		/// <summary>
		/// Copied into _tableName on first show; it is the settings section under which the profile
		/// name and last file path are saved.
		/// </summary>
		private string _myTable;
		private string _tableName;
		/// <summary>
		/// Filled only by LookupProfileLoginInfo; an empty name or password makes UploadFilesToSite
		/// rerun that lookup before uploading.
		/// </summary>
		private string _loginName;
		private string _loginPwd;
		/// <summary>
		/// Passed as the starting path to the open-file dialog and replaced by each newly added
		/// file.
		/// </summary>
		private string _lastPath;
		[DebuggerNonUserCode]
		protected override void Dispose(bool disposing)
		{
			try
			{
				// components owns mnuTools, because the context menu was created with it, so
				// disposing it also disposes the menu.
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
		/// Lays the controls out in a 6-column, 7-row table: profile, site, description and file
		/// list fill rows 0 to 3, row 4 is a fixed 9-pixel gap, and the Browse, Clear and Upload
		/// buttons sit in row 5, columns 1 to 3.
		/// </summary>
		[DebuggerStepThrough]
		private void InitializeComponent()
		{
			components = new Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(dlgFTPUpload));
			ToolStrip1 = new ToolStrip();
			btnOK = new ToolStripButton();
			TableLayoutPanel1 = new TableLayoutPanel();
			btnClear = new Button();
			txtDesc = new TextBox();
			Label1 = new Label();
			Label3 = new Label();
			lstFiles = new ListBox();
			cboProfile = new ComboBox();
			lblFileList = new Label();
			Label2 = new Label();
			txtSite = new TextBox();
			btnUpload = new Button();
			btnBrowse = new Button();
			mnuTools = new ContextMenuStrip(components);
			miRenameFile = new ToolStripMenuItem();
			miRemoveFile = new ToolStripMenuItem();
			ToolStrip1.SuspendLayout();
			TableLayoutPanel1.SuspendLayout();
			mnuTools.SuspendLayout();
			SuspendLayout();
			ToolStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
			System.Windows.Forms.ToolStripItem[] items = new System.Windows.Forms.ToolStripItem[1] { btnOK };
			ToolStrip1.Items.AddRange(items);
			ToolStrip1.Location = new System.Drawing.Point(0, 0);
			ToolStrip1.Name = "ToolStrip1";
			ToolStrip1.Size = new System.Drawing.Size(796, 27);
			ToolStrip1.TabIndex = 4;
			ToolStrip1.Text = "ToolStrip1";
			btnOK.Font = new System.Drawing.Font("Arial", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
			btnOK.Image = (System.Drawing.Image)resources.GetObject("btnOK.Image");
			btnOK.ImageTransparentColor = System.Drawing.Color.Magenta;
			btnOK.Name = "btnOK";
			btnOK.Size = new System.Drawing.Size(64, 24);
			btnOK.Text = "Close";
			TableLayoutPanel1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			TableLayoutPanel1.BackColor = System.Drawing.Color.Transparent;
			TableLayoutPanel1.ColumnCount = 6;
			TableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
			TableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
			TableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
			TableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
			TableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
			TableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
			TableLayoutPanel1.Controls.Add(btnClear, 2, 5);
			TableLayoutPanel1.Controls.Add(txtDesc, 1, 2);
			TableLayoutPanel1.Controls.Add(Label1, 0, 0);
			TableLayoutPanel1.Controls.Add(Label3, 0, 2);
			TableLayoutPanel1.Controls.Add(lstFiles, 1, 3);
			TableLayoutPanel1.Controls.Add(cboProfile, 1, 0);
			TableLayoutPanel1.Controls.Add(lblFileList, 0, 3);
			TableLayoutPanel1.Controls.Add(Label2, 0, 1);
			TableLayoutPanel1.Controls.Add(txtSite, 1, 1);
			TableLayoutPanel1.Controls.Add(btnUpload, 3, 5);
			TableLayoutPanel1.Controls.Add(btnBrowse, 1, 5);
			TableLayoutPanel1.Location = new System.Drawing.Point(17, 46);
			TableLayoutPanel1.Margin = new Padding(2);
			TableLayoutPanel1.Name = "TableLayoutPanel1";
			TableLayoutPanel1.RowCount = 7;
			TableLayoutPanel1.RowStyles.Add(new RowStyle());
			TableLayoutPanel1.RowStyles.Add(new RowStyle());
			TableLayoutPanel1.RowStyles.Add(new RowStyle());
			TableLayoutPanel1.RowStyles.Add(new RowStyle());
			TableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 9f));
			TableLayoutPanel1.RowStyles.Add(new RowStyle());
			TableLayoutPanel1.RowStyles.Add(new RowStyle());
			TableLayoutPanel1.Size = new System.Drawing.Size(770, 317);
			TableLayoutPanel1.TabIndex = 5;
			btnClear.Anchor = AnchorStyles.None;
			btnClear.BackgroundImageLayout = ImageLayout.Zoom;
			btnClear.Font = new System.Drawing.Font("Arial", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			btnClear.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			btnClear.Location = new System.Drawing.Point(245, 248);
			btnClear.Margin = new Padding(2);
			btnClear.Name = "btnClear";
			btnClear.Size = new System.Drawing.Size(146, 26);
			btnClear.TabIndex = 3;
			btnClear.Text = "Clear Files";
			btnClear.TextImageRelation = TextImageRelation.ImageBeforeText;
			btnClear.UseVisualStyleBackColor = true;
			txtDesc.AccessibleDescription = "";
			txtDesc.BackColor = System.Drawing.Color.WhiteSmoke;
			txtDesc.BorderStyle = BorderStyle.FixedSingle;
			TableLayoutPanel1.SetColumnSpan(txtDesc, 3);
			txtDesc.ForeColor = System.Drawing.Color.Black;
			txtDesc.Location = new System.Drawing.Point(95, 54);
			txtDesc.Margin = new Padding(2);
			txtDesc.Multiline = true;
			txtDesc.Name = "txtDesc";
			txtDesc.ReadOnly = true;
			txtDesc.ScrollBars = ScrollBars.Vertical;
			txtDesc.Size = new System.Drawing.Size(448, 68);
			txtDesc.TabIndex = 367;
			txtDesc.Tag = "";
			Label1.Anchor = AnchorStyles.Left;
			Label1.AutoSize = true;
			Label1.BackColor = System.Drawing.Color.Transparent;
			Label1.ForeColor = System.Drawing.Color.Black;
			Label1.Location = new System.Drawing.Point(2, 6);
			Label1.Margin = new Padding(2, 0, 2, 0);
			Label1.Name = "Label1";
			Label1.Size = new System.Drawing.Size(89, 15);
			Label1.TabIndex = 325;
			Label1.Tag = "";
			Label1.Text = "Choose Profile";
			Label3.Anchor = AnchorStyles.Left;
			Label3.AutoSize = true;
			Label3.BackColor = System.Drawing.Color.Transparent;
			Label3.ForeColor = System.Drawing.Color.Black;
			Label3.Location = new System.Drawing.Point(2, 80);
			Label3.Margin = new Padding(2, 0, 2, 0);
			Label3.Name = "Label3";
			Label3.Size = new System.Drawing.Size(70, 15);
			Label3.TabIndex = 368;
			Label3.Tag = "";
			Label3.Text = "Description";
			lstFiles.BackColor = System.Drawing.Color.White;
			TableLayoutPanel1.SetColumnSpan(lstFiles, 4);
			lstFiles.ForeColor = System.Drawing.Color.Black;
			lstFiles.FormattingEnabled = true;
			lstFiles.ItemHeight = 15;
			lstFiles.Location = new System.Drawing.Point(95, 126);
			lstFiles.Margin = new Padding(2);
			lstFiles.Name = "lstFiles";
			lstFiles.Size = new System.Drawing.Size(650, 109);
			lstFiles.TabIndex = 1;
			cboProfile.AccessibleDescription = "";
			cboProfile.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
			cboProfile.AutoCompleteSource = AutoCompleteSource.ListItems;
			cboProfile.BackColor = System.Drawing.Color.White;
			TableLayoutPanel1.SetColumnSpan(cboProfile, 3);
			cboProfile.DropDownStyle = ComboBoxStyle.DropDownList;
			cboProfile.ForeColor = System.Drawing.Color.Black;
			cboProfile.FormattingEnabled = true;
			cboProfile.Items.AddRange(new object[1] { "" });
			cboProfile.Location = new System.Drawing.Point(95, 2);
			cboProfile.Margin = new Padding(2);
			cboProfile.Name = "cboProfile";
			cboProfile.Size = new System.Drawing.Size(447, 23);
			cboProfile.TabIndex = 0;
			cboProfile.Tag = "cbo";
			lblFileList.Anchor = AnchorStyles.Left;
			lblFileList.BackColor = System.Drawing.Color.Transparent;
			lblFileList.Font = new System.Drawing.Font("Arial", 8.25f, FontStyle.Italic, GraphicsUnit.Point, 0);
			lblFileList.ForeColor = System.Drawing.Color.Black;
			lblFileList.Location = new System.Drawing.Point(2, 144);
			lblFileList.Margin = new Padding(2, 0, 2, 0);
			lblFileList.Name = "lblFileList";
			lblFileList.Size = new System.Drawing.Size(82, 72);
			lblFileList.TabIndex = 182;
			lblFileList.Tag = "";
			lblFileList.Text = "Right-click on a file name to rename or remove it";
			lblFileList.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			Label2.Anchor = AnchorStyles.Left;
			Label2.AutoSize = true;
			Label2.BackColor = System.Drawing.Color.Transparent;
			Label2.ForeColor = System.Drawing.Color.Black;
			Label2.Location = new System.Drawing.Point(2, 32);
			Label2.Margin = new Padding(2, 0, 2, 0);
			Label2.Name = "Label2";
			Label2.Size = new System.Drawing.Size(53, 15);
			Label2.TabIndex = 327;
			Label2.Tag = "";
			Label2.Text = "FTP Site";
			txtSite.AccessibleDescription = "";
			txtSite.BackColor = System.Drawing.Color.WhiteSmoke;
			txtSite.BorderStyle = BorderStyle.FixedSingle;
			TableLayoutPanel1.SetColumnSpan(txtSite, 3);
			txtSite.ForeColor = System.Drawing.Color.DarkBlue;
			txtSite.Location = new System.Drawing.Point(95, 29);
			txtSite.Margin = new Padding(2);
			txtSite.Name = "txtSite";
			txtSite.ReadOnly = true;
			txtSite.Size = new System.Drawing.Size(448, 21);
			txtSite.TabIndex = 328;
			txtSite.Tag = "txt";
			btnUpload.Anchor = AnchorStyles.None;
			btnUpload.BackgroundImageLayout = ImageLayout.Zoom;
			btnUpload.Font = new System.Drawing.Font("Arial", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			btnUpload.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			btnUpload.Location = new System.Drawing.Point(396, 248);
			btnUpload.Margin = new Padding(2);
			btnUpload.Name = "btnUpload";
			btnUpload.Size = new System.Drawing.Size(146, 26);
			btnUpload.TabIndex = 4;
			btnUpload.Text = "Upload Files";
			btnUpload.TextImageRelation = TextImageRelation.ImageBeforeText;
			btnUpload.UseVisualStyleBackColor = true;
			btnBrowse.Anchor = AnchorStyles.None;
			btnBrowse.BackgroundImageLayout = ImageLayout.Zoom;
			btnBrowse.Font = new System.Drawing.Font("Arial", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			btnBrowse.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			btnBrowse.Location = new System.Drawing.Point(95, 248);
			btnBrowse.Margin = new Padding(2);
			btnBrowse.Name = "btnBrowse";
			btnBrowse.Size = new System.Drawing.Size(146, 26);
			btnBrowse.TabIndex = 2;
			btnBrowse.Text = "Browse for Files";
			btnBrowse.TextImageRelation = TextImageRelation.ImageBeforeText;
			btnBrowse.UseVisualStyleBackColor = true;
			mnuTools.Font = new System.Drawing.Font("Arial", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
			mnuTools.ImageScalingSize = new System.Drawing.Size(20, 20);
			System.Windows.Forms.ToolStripItem[] items2 = new System.Windows.Forms.ToolStripItem[2] { miRenameFile, miRemoveFile };
			mnuTools.Items.AddRange(items2);
			mnuTools.Name = "miTools";
			mnuTools.Size = new System.Drawing.Size(199, 56);
			miRenameFile.Image = (System.Drawing.Image)resources.GetObject("miRenameFile.Image");
			miRenameFile.Name = "miRenameFile";
			miRenameFile.Size = new System.Drawing.Size(198, 26);
			miRenameFile.Text = "Change File Name";
			miRemoveFile.Image = (System.Drawing.Image)resources.GetObject("miRemoveFile.Image");
			miRemoveFile.Name = "miRemoveFile";
			miRemoveFile.Size = new System.Drawing.Size(198, 26);
			miRemoveFile.Text = "Remove File from List";
			base.AutoScaleDimensions = new System.Drawing.SizeF(96f, 96f);
			base.AutoScaleMode = AutoScaleMode.Dpi;
			base.ClientSize = new System.Drawing.Size(796, 372);
			base.ControlBox = false;
			base.Controls.Add(TableLayoutPanel1);
			base.Controls.Add(ToolStrip1);
			DoubleBuffered = true;
			base.Font = new System.Drawing.Font("Arial", 9f);
			base.Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
			base.Margin = new Padding(4);
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.Name = "dlgFTPUpload";
			base.StartPosition = FormStartPosition.CenterParent;
			Text = "Upload Files to FTP Site";
			ToolStrip1.ResumeLayout(false);
			ToolStrip1.PerformLayout();
			TableLayoutPanel1.ResumeLayout(false);
			TableLayoutPanel1.PerformLayout();
			mnuTools.ResumeLayout(false);
			ResumeLayout(false);
			PerformLayout();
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
		/// <summary>
		/// The setter detaches btnOK_Click from the previous button before storing the new one, so
		/// a control is never left with a handler wired twice; the other event-bearing properties
		/// follow the same steps.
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
				EventHandler value2 = btnOK_Click;
				ToolStripButton btnOK = _btnOK;
				if (btnOK != null)
				{
					btnOK.Click -= value2;
				}
				_btnOK = value;
				btnOK = _btnOK;
				if (btnOK != null)
				{
					btnOK.Click += value2;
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
		internal virtual Button btnClear
		{
			get
			{
				return _btnClear;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				EventHandler value2 = btnClear_Click;
				Button btnClear = _btnClear;
				if (btnClear != null)
				{
					btnClear.Click -= value2;
				}
				_btnClear = value;
				btnClear = _btnClear;
				if (btnClear != null)
				{
					btnClear.Click += value2;
				}
			}
		}
		internal virtual TextBox txtDesc
		{
			get
			{
				return _txtDesc;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_txtDesc = value;
			}
		}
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
		internal virtual ListBox lstFiles
		{
			get
			{
				return _lstFiles;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				MouseEventHandler value2 = lstFiles_MouseUp;
				ListBox lstFiles = _lstFiles;
				if (lstFiles != null)
				{
					lstFiles.MouseUp -= value2;
				}
				_lstFiles = value;
				lstFiles = _lstFiles;
				if (lstFiles != null)
				{
					lstFiles.MouseUp += value2;
				}
			}
		}
		/// <summary>
		/// Both combo handlers are moved together; SelectedValueChanged is what reruns the login
		/// lookup when the user picks another profile.
		/// </summary>
		internal virtual ComboBox cboProfile
		{
			get
			{
				return _cboProfile;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				EventHandler value2 = cboProfile_SelectedValueChanged;
				EventHandler value3 = cboProfile_HandleCreated;
				ComboBox cboProfile = _cboProfile;
				if (cboProfile != null)
				{
					cboProfile.SelectedValueChanged -= value2;
					cboProfile.HandleCreated -= value3;
				}
				_cboProfile = value;
				cboProfile = _cboProfile;
				if (cboProfile != null)
				{
					cboProfile.SelectedValueChanged += value2;
					cboProfile.HandleCreated += value3;
				}
			}
		}
		internal virtual Label lblFileList
		{
			get
			{
				return _lblFileList;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_lblFileList = value;
			}
		}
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
		internal virtual TextBox txtSite
		{
			get
			{
				return _txtSite;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_txtSite = value;
			}
		}
		internal virtual Button btnUpload
		{
			get
			{
				return _btnUpload;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				EventHandler value2 = btnUpload_Click;
				Button btnUpload = _btnUpload;
				if (btnUpload != null)
				{
					btnUpload.Click -= value2;
				}
				_btnUpload = value;
				btnUpload = _btnUpload;
				if (btnUpload != null)
				{
					btnUpload.Click += value2;
				}
			}
		}
		internal virtual Button btnBrowse
		{
			get
			{
				return _btnBrowse;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				EventHandler value2 = btnBrowse_Click;
				Button btnBrowse = _btnBrowse;
				if (btnBrowse != null)
				{
					btnBrowse.Click -= value2;
				}
				_btnBrowse = value;
				btnBrowse = _btnBrowse;
				if (btnBrowse != null)
				{
					btnBrowse.Click += value2;
				}
			}
		}
		internal virtual ContextMenuStrip mnuTools
		{
			get
			{
				return _mnuTools;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_mnuTools = value;
			}
		}
		internal virtual ToolStripMenuItem miRenameFile
		{
			get
			{
				return _miRenameFile;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				EventHandler value2 = miRenameFile_Click;
				ToolStripMenuItem miRenameFile = _miRenameFile;
				if (miRenameFile != null)
				{
					miRenameFile.Click -= value2;
				}
				_miRenameFile = value;
				miRenameFile = _miRenameFile;
				if (miRenameFile != null)
				{
					miRenameFile.Click += value2;
				}
			}
		}
		internal virtual ToolStripMenuItem miRemoveFile
		{
			get
			{
				return _miRemoveFile;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				EventHandler value2 = miRemoveFile_Click;
				ToolStripMenuItem miRemoveFile = _miRemoveFile;
				if (miRemoveFile != null)
				{
					miRemoveFile.Click -= value2;
				}
				_miRemoveFile = value;
				miRemoveFile = _miRemoveFile;
				if (miRemoveFile != null)
				{
					miRemoveFile.Click += value2;
				}
			}
		}
		/// <summary>
		/// The fields are set before InitializeComponent, so they already hold empty strings when
		/// the control setters and any early events run.
		/// </summary>
		public dlgFTPUpload()
		{
			FormClosing += dlgFTPUpload_FormClosing;
			_myTable = "FTP_Profile";
			_tableName = "";
			_loginName = "";
			_loginPwd = "";
			_lastPath = "";
			InitializeComponent();
		}
		internal void ShowUploadDialog(string fileName)
		{
			try
			{
				// _isLoaded is false on first use and again after each close, so every reopen
				// reloads profiles and starts with a list holding only the given file.
				if (!_isLoaded)
				{
					_myName = Name + ".";
					_tableName = _myTable;
					LoadProfiles();
					LookupProfileLoginInfo();
					ListBox my = lstFiles;
					my.Items.Clear();
					// With Sorted on, files are shown and later uploaded in alphabetical path
					// order, not in the order they were added.
					my.Sorted = true;
					if (fileName.Length > 0)
					{
						my.Items.Add(fileName);
					}
					my = null;
					_OKToClose = true;
					_isLoaded = true;
					Form me = this;
					// Positions the form before it is first shown; the later branch leaves its
					// position as it is.
					gForms.LocateMe(ref me, true, "", false, false);
					Show();
				}
				else
				{
					ListBox my2 = lstFiles;
					// A file already listed is not added again; an empty name only brings the
					// dialog forward.
					if (fileName.Length > 0 && !my2.Items.Contains(fileName))
					{
						my2.Items.Add(fileName);
					}
					my2 = null;
					if (!Visible)
					{
						Show();
					}
					// Restores the form if it was minimized, then BringToFront raises it in either
					// branch.
					base.WindowState = FormWindowState.Normal;
				}
				BringToFront();
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				Exception ex2 = ex;
				gLogs.WriteToLog(ref ex2);
				ProjectData.ClearProjectError();
			}
		}
		internal void ShowUploadFileListDialog(ArrayList fileList)
		{
			try
			{
				if (!_isLoaded)
				{
					_myName = Name + ".";
					_tableName = _myTable;
					LoadProfiles();
					LookupProfileLoginInfo();
					ListBox my = lstFiles;
					my.Items.Clear();
					my.Sorted = true;
					// On first load every element is added, duplicates included; only the later
					// branch skips paths already in the list.
					if (fileList.Count > 0)
					{
						IEnumerator enumerator = default(IEnumerator);
						try
						{
							enumerator = fileList.GetEnumerator();
							while (enumerator.MoveNext())
							{
								string value = Conversions.ToString(enumerator.Current);
								my.Items.Add(value);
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
					my = null;
					_OKToClose = true;
					_isLoaded = true;
					Form me = this;
					gForms.LocateMe(ref me, true, "", false, false);
					Show();
				}
				else
				{
					ListBox my2 = lstFiles;
					if (fileList.Count > 0)
					{
						IEnumerator enumerator2 = default(IEnumerator);
						try
						{
							enumerator2 = fileList.GetEnumerator();
							while (enumerator2.MoveNext())
							{
								string value2 = Conversions.ToString(enumerator2.Current);
								// Skips duplicates, so sending the same list twice leaves one
								// entry per path.
								if (!my2.Items.Contains(value2))
								{
									my2.Items.Add(value2);
								}
							}
						}
						finally
						{
							if (enumerator2 is IDisposable)
							{
								(enumerator2 as IDisposable).Dispose();
							}
						}
					}
					my2 = null;
					if (!Visible)
					{
						Show();
					}
					base.WindowState = FormWindowState.Normal;
				}
				BringToFront();
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				Exception ex2 = ex;
				gLogs.WriteToLog(ref ex2);
				ProjectData.ClearProjectError();
			}
		}
		private void btnOK_Click(object sender, EventArgs e)
		{
			Close();
		}
		/// <summary>
		/// Reads the last used profile name, rebuilds the combo from gBase.FTPProfileList, and
		/// reselects that name if it still exists.
		/// </summary>
		private void LoadProfiles()
		{
			try
			{
				ProjectData.ClearProjectError();
				string text = gPrefs.ReadSetting(_tableName, "FTPProfileName");
				ArrayList arrayList = gBase.FTPProfileList();
				ComboBox my = cboProfile;
				my.Items.Clear();
				my.Sorted = true;
				// The blank entry means no profile; being empty, it sorts ahead of every named
				// profile.
				my.Items.Add("");
				IEnumerator enumerator = arrayList.GetEnumerator();
				while (enumerator.MoveNext())
				{
					string value = Conversions.ToString(enumerator.Current);
					my.Items.Add(value);
				}
				if (enumerator is IDisposable)
				{
					(enumerator as IDisposable).Dispose();
				}
				// The combo is a DropDownList, so its Text can only be set to a listed item; a
				// saved name that is no longer a profile leaves the selection blank.
				if (text.Length > 0 && my.Items.Contains(text))
				{
					my.Text = text;
				}
				my = null;
			}
			catch (Exception ex)
			{
				// Errors here are only recorded in ProjectData; nothing is logged or shown.
				ProjectData.SetProjectError(ex);
			}
		}
		private void lstFiles_MouseUp(object sender, MouseEventArgs e)
		{
			try
			{
				ProjectData.ClearProjectError();
				// The menu acts on the item that is already selected; this handler opens the menu
				// at the cursor but does not change the selection.
				if (e.Button == MouseButtons.Right)
				{
					mnuTools.Show(lstFiles, e.Location);
				}
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
			}
		}
		private void miRemoveFile_Click(object sender, EventArgs e)
		{
			// SelectedIndex is -1 when nothing is selected, so the menu items then do nothing.
			if (lstFiles.SelectedIndex > -1)
				lstFiles.Items.RemoveAt(lstFiles.SelectedIndex);
		}
		private void miRenameFile_Click(object sender, EventArgs e)
		{
			if (lstFiles.SelectedIndex > -1)
				RenameFileName(lstFiles.SelectedItem.ToString(), lstFiles.SelectedIndex);
		}
		/// <summary>
		/// Copies the file to a new name in the same folder and points the list entry at the copy;
		/// the original file stays on disk.
		/// </summary>
		private void RenameFileName(string origFile, int listIdx)
		{
			try
			{
				if (origFile.Length <= 0)
				{
					return;
				}
				// Path.GetExtension keeps the leading dot: for C:\Docs\report.pdf the parts are
				// .pdf, report and C:\Docs\ with a separator added.
				string extension = Path.GetExtension(origFile);
				string text = Path.GetFileNameWithoutExtension(origFile);
				string text2 = Path.GetDirectoryName(origFile) + Path.DirectorySeparatorChar;
				// InputBox returns an empty string when the user cancels, which ends the method
				// below.
				text = Interaction.InputBox("Enter the new name here, with no path or extension:", "Rename File Before Uploading?", text);
				// Stops when the new name is empty or equals the old name ignoring case, so report
				// renamed to REPORT makes no copy.
				if (!((text.Length > 0) & (Operators.CompareString(text, Path.GetFileNameWithoutExtension(origFile), TextCompare: true) != 0)))
				{
					return;
				}
				string text3 = Path.GetFileName(origFile);
				int num = 1;
				do
				{
					if (text3.Contains("_" + num + "."))
					{
						text3 = text3.Replace("_" + num + ".", ".");
					}
					num++;
				}
				while (num <= 99);
				// The added dot and the extension's own dot give a double dot: C:\Docs\ plus final
				// plus . plus .pdf is C:\Docs\final..pdf, which the replace turns into
				// C:\Docs\final.pdf.
				string text4 = text2 + text + "." + extension;
				text4 = text4.Replace("..", ".");
				text4 = text4.Replace("..", ".");
				// An existing file with the target name is deleted first so that File.Copy, which
				// does not overwrite here, can succeed.
				if (File.Exists(text4))
				{
					File.Delete(text4);
				}
				File.Copy(origFile, text4);
				// The list stays sorted, so the renamed entry can move to a new position.
				lstFiles.Items[listIdx] = text4;
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				Exception ex2 = ex;
				gLogs.WriteToLog(ref ex2);
				ProjectData.ClearProjectError();
			}
		}
		private void cboProfile_SelectedValueChanged(object sender, EventArgs e)
		{
			try
			{
				// LoadProfiles sets the combo's Text while _isLoaded is still false, so this guard
				// keeps that load from triggering a lookup; the show methods then call the lookup
				// themselves.
				if (_isLoaded)
				{
					LookupProfileLoginInfo();
				}
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				Exception ex2 = ex;
				gLogs.WriteToLog(ref ex2);
				ProjectData.ClearProjectError();
			}
		}
		/// <summary>
		/// Fills the site and description boxes and the stored login from the selected profile, or
		/// clears them all when the blank entry is selected.
		/// </summary>
		private void LookupProfileLoginInfo()
		{
			try
			{
				string text = cboProfile.Text;
				if (text.Length > 0)
				{
					string SiteName = "";
					string LogonName = "";
					string LogonPassword = "";
					string ProfileDesc = "";
					// Values change only when gBase.ProfileLoginInfo returns true; on false the
					// previous site and login stay, and the profile name is not saved.
					if (gBase.ProfileLoginInfo(ref SiteName, ref LogonName, ref LogonPassword, ref ProfileDesc, text))
					{
						txtSite.Text = SiteName;
						_loginName = LogonName;
						_loginPwd = LogonPassword;
						txtDesc.Text = ProfileDesc;
						gPrefs.SaveSetting(_tableName, "FTPProfileName", text);
					}
				}
				else
				{
					txtSite.Text = "";
					_loginName = "";
					_loginPwd = "";
					txtDesc.Text = "";
				}
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				Exception ex2 = ex;
				gLogs.WriteToLog(ref ex2);
				ProjectData.ClearProjectError();
			}
		}
		/// <summary>
		/// Clearing _isLoaded makes the next ShowUploadDialog or ShowUploadFileListDialog reload
		/// the dialog from scratch.
		/// </summary>
		private void dlgFTPUpload_FormClosing(object sender, FormClosingEventArgs e)
		{
			try
			{
				ProjectData.ClearProjectError();
				_isLoaded = false;
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
			}
		}
		private void btnClear_Click(object sender, EventArgs e)
		{
			try
			{
				ProjectData.ClearProjectError();
				lstFiles.Items.Clear();
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
			}
		}
		private void btnBrowse_Click(object sender, EventArgs e)
		{
			try
			{
				ProjectData.ClearProjectError();
				BrowseForFiles();
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
			}
		}
		private void btnUpload_Click(object sender, EventArgs e)
		{
			try
			{
				ProjectData.ClearProjectError();
				UploadFilesToSite();
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
			}
		}
		/// <summary>
		/// Takes the site from the read-only site box, checks that a site and at least one file
		/// exist, then uploads each listed file in turn, asking whether to go on after a failure or
		/// a missing file.
		/// </summary>
		private void UploadFilesToSite()
		{
			string text = txtSite.Text;
			try
			{
				if (text.Length == 0)
				{
					MessageBox.Show("Please refresh the Profile Name to load the FTP Site path, or check the FTP Profile record to verify a path exists.", "No Site", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					cboProfile.Select();
					return;
				}
				if (lstFiles.Items.Count == 0)
				{
					MessageBox.Show("Please select at least one file to upload", "No Files", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					btnBrowse.Select();
					return;
				}
				// A blank name or password triggers one more lookup; the upload goes ahead with
				// whatever values that lookup leaves.
				if (_loginName.Length == 0 || _loginPwd.Length == 0)
				{
					LookupProfileLoginInfo();
				}
				var my = lstFiles;
				// The upper bound is fixed before the loop, but the loop stops early when the list
				// was cleared meanwhile. Files go in list order, which is sorted order, not the
				// order they were added.
				int num = my.Items.Count - 1;
				for (int i = 0; i <= num && i < my.Items.Count; i++)
				{
					string text2 = my.Items[i].ToString();
					gWait.ShowProgressBar("Uploading " + Path.GetFileName(text2) + "...");
					// Selecting the entry highlights the file being uploaded.
					my.SelectedIndex = i;
					if (File.Exists(text2))
					{
						// Lets the form repaint and handle input before the upload call blocks.
						Application.DoEvents();
						if (!gBase.UploadFile(text2, text, _loginName, _loginPwd))
						{
							gWait.ShowProgressBar("");
							if (MessageBox.Show("The file '" + text2 + "' failed to upload (see log files for details). Do you want to continue?", "Continue", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
							{
								// Answering No stops the remaining uploads; the finally block
								// still hides the progress bar.
								return;
							}
						}
					}
					else
					{
						gWait.ShowProgressBar("");
						if (MessageBox.Show("The file called '" + text2 + "' cannot be found... do you want to continue with the upload?", "Continue", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
						{
							return;
						}
					}
				}
				my = null;
				gWait.ShowProgressBar("");
				// The list is empty here only when it was cleared during the uploads.
				if (lstFiles.Items.Count > 0)
					lstFiles.SelectedIndex = 0;
				// The beep marks that the loop reached its end, whether or not every file
				// uploaded.
				Interaction.Beep();
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				Exception ex2 = ex;
				gLogs.WriteToLog(ref ex2);
				ProjectData.ClearProjectError();
			}
			finally
			{
				gWait.ShowProgressBar("");
			}
		}
		private void BrowseForFiles()
		{
			try
			{
				ProjectData.ClearProjectError();
				// Offers all file types and adds one chosen file; an empty result means the dialog
				// was cancelled.
				string text = gDialogs.ShowOpenDialog("Choose a file to upload", "*.*", _lastPath);
				// A path already in the list is neither added again nor saved as the last path.
				if (text.Length > 0 && !lstFiles.Items.Contains(text))
				{
					lstFiles.Items.Add(text);
					_lastPath = text;
					gPrefs.SaveSetting(_tableName, "LastFTPFilePath", _lastPath);
				}
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
			}
		}
		private void cboProfile_HandleCreated(object sender, EventArgs e)
		{
		}
	}
}
