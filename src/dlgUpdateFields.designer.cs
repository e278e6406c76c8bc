namespace BaseCode6
{
	[global::Microsoft.VisualBasic.CompilerServices.DesignerGenerated]
	partial class dlgUpdateFields
	{
		private global::System.ComponentModel.IContainer components;

		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.Runtime.CompilerServices.AccessedThroughProperty("TableLayoutPanel1")]
		private global::System.Windows.Forms.TableLayoutPanel _TableLayoutPanel1;

		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.Runtime.CompilerServices.AccessedThroughProperty("ToolStrip1")]
		private global::System.Windows.Forms.ToolStrip _ToolStrip1;

		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.Runtime.CompilerServices.AccessedThroughProperty("btnOK")]
		private global::System.Windows.Forms.ToolStripButton _btnOK;

		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.Runtime.CompilerServices.AccessedThroughProperty("btnCancel")]
		private global::System.Windows.Forms.ToolStripButton _btnCancel;

		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.Runtime.CompilerServices.AccessedThroughProperty("Label2")]
		private global::System.Windows.Forms.Label _Label2;

		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.Runtime.CompilerServices.AccessedThroughProperty("sepCancel")]
		private global::System.Windows.Forms.ToolStripSeparator _sepCancel;

		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.Runtime.CompilerServices.AccessedThroughProperty("lstSource")]
		private global::System.Windows.Forms.ListBox _lstSource;

		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.Runtime.CompilerServices.AccessedThroughProperty("lstTarget")]
		private global::System.Windows.Forms.ListBox _lstTarget;

		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.Runtime.CompilerServices.AccessedThroughProperty("cboSource")]
		private global::System.Windows.Forms.ComboBox _cboSource;

		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.Runtime.CompilerServices.AccessedThroughProperty("cboTarget")]
		private global::System.Windows.Forms.ComboBox _cboTarget;

		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.Runtime.CompilerServices.AccessedThroughProperty("Label1")]
		private global::System.Windows.Forms.Label _Label1;

		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.Runtime.CompilerServices.AccessedThroughProperty("Label3")]
		private global::System.Windows.Forms.Label _Label3;

		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.Runtime.CompilerServices.AccessedThroughProperty("Label4")]
		private global::System.Windows.Forms.Label _Label4;

		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.Runtime.CompilerServices.AccessedThroughProperty("TableLayoutPanel2")]
		private global::System.Windows.Forms.TableLayoutPanel _TableLayoutPanel2;

		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.Runtime.CompilerServices.AccessedThroughProperty("btnConnect")]
		private global::System.Windows.Forms.Button _btnConnect;

		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.Runtime.CompilerServices.AccessedThroughProperty("Label5")]
		private global::System.Windows.Forms.Label _Label5;

		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.Runtime.CompilerServices.AccessedThroughProperty("Label6")]
		private global::System.Windows.Forms.Label _Label6;

		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.Runtime.CompilerServices.AccessedThroughProperty("txtFilter")]
		private global::System.Windows.Forms.TextBox _txtFilter;

		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.Runtime.CompilerServices.AccessedThroughProperty("lstMatch")]
		private global::System.Windows.Forms.ListBox _lstMatch;

		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.Runtime.CompilerServices.AccessedThroughProperty("TableLayoutPanel3")]
		private global::System.Windows.Forms.TableLayoutPanel _TableLayoutPanel3;

		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.Runtime.CompilerServices.AccessedThroughProperty("btnMatchDelete")]
		private global::System.Windows.Forms.Button _btnMatchDelete;

		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.Runtime.CompilerServices.AccessedThroughProperty("btnMatchAdd")]
		private global::System.Windows.Forms.Button _btnMatchAdd;

		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.Runtime.CompilerServices.AccessedThroughProperty("TableLayoutPanel4")]
		private global::System.Windows.Forms.TableLayoutPanel _TableLayoutPanel4;

		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.Runtime.CompilerServices.AccessedThroughProperty("btnClear")]
		private global::System.Windows.Forms.Button _btnClear;

		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.Runtime.CompilerServices.AccessedThroughProperty("btnAutoMatch")]
		private global::System.Windows.Forms.Button _btnAutoMatch;

		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.Runtime.CompilerServices.AccessedThroughProperty("sepSave")]
		private global::System.Windows.Forms.ToolStripSeparator _sepSave;

		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.Runtime.CompilerServices.AccessedThroughProperty("btnSaveSettings")]
		private global::System.Windows.Forms.ToolStripButton _btnSaveSettings;

		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.Runtime.CompilerServices.AccessedThroughProperty("sepLoad")]
		private global::System.Windows.Forms.ToolStripSeparator _sepLoad;

		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.Runtime.CompilerServices.AccessedThroughProperty("btnLoadSettings")]
		private global::System.Windows.Forms.ToolStripButton _btnLoadSettings;

		internal virtual global::System.Windows.Forms.TableLayoutPanel TableLayoutPanel1
		{
			get
			{
				return this._TableLayoutPanel1;
			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				this._TableLayoutPanel1 = value;

			}
		}

		internal virtual global::System.Windows.Forms.ToolStrip ToolStrip1
		{
			get
			{
				return this._ToolStrip1;
			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				this._ToolStrip1 = value;

			}
		}

		internal virtual global::System.Windows.Forms.ToolStripButton btnOK
		{
			get
			{
				return this._btnOK;
			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				System.EventHandler value2 = new System.EventHandler(this.btnOK_Click);
				global::System.Windows.Forms.ToolStripButton btnOK = this._btnOK;
				if (btnOK != null)
				{
					btnOK.Click -= value2;
				}
				this._btnOK = value;
				btnOK = this._btnOK;
				if (btnOK != null)
				{
					btnOK.Click += value2;
				}
			}
		}

		internal virtual global::System.Windows.Forms.ToolStripButton btnCancel
		{
			get
			{
				return this._btnCancel;
			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				System.EventHandler value2 = new System.EventHandler(this.btnCancel_Click);
				global::System.Windows.Forms.ToolStripButton btnCancel = this._btnCancel;
				if (btnCancel != null)
				{
					btnCancel.Click -= value2;
				}
				this._btnCancel = value;
				btnCancel = this._btnCancel;
				if (btnCancel != null)
				{
					btnCancel.Click += value2;
				}
			}
		}

		internal virtual global::System.Windows.Forms.Label Label2
		{
			get
			{
				return this._Label2;
			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				this._Label2 = value;

			}
		}

		internal virtual global::System.Windows.Forms.ToolStripSeparator sepCancel
		{
			get
			{
				return this._sepCancel;
			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				this._sepCancel = value;

			}
		}

		internal virtual global::System.Windows.Forms.ListBox lstSource
		{
			get
			{
				return this._lstSource;
			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				this._lstSource = value;

			}
		}

		internal virtual global::System.Windows.Forms.ListBox lstTarget
		{
			get
			{
				return this._lstTarget;
			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				System.EventHandler value2 = new System.EventHandler(this.lstTarget_DoubleClick);
				global::System.Windows.Forms.ListBox lstTarget = this._lstTarget;
				if (lstTarget != null)
				{
					lstTarget.DoubleClick -= value2;
				}
				this._lstTarget = value;
				lstTarget = this._lstTarget;
				if (lstTarget != null)
				{
					lstTarget.DoubleClick += value2;
				}
			}
		}

		internal virtual global::System.Windows.Forms.ComboBox cboSource
		{
			get
			{
				return this._cboSource;
			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				this._cboSource = value;

			}
		}

		internal virtual global::System.Windows.Forms.ComboBox cboTarget
		{
			get
			{
				return this._cboTarget;
			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				this._cboTarget = value;

			}
		}

		internal virtual global::System.Windows.Forms.Label Label1
		{
			get
			{
				return this._Label1;
			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				this._Label1 = value;

			}
		}

		internal virtual global::System.Windows.Forms.Label Label3
		{
			get
			{
				return this._Label3;
			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				this._Label3 = value;

			}
		}

		internal virtual global::System.Windows.Forms.Label Label4
		{
			get
			{
				return this._Label4;
			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				this._Label4 = value;

			}
		}

		internal virtual global::System.Windows.Forms.TableLayoutPanel TableLayoutPanel2
		{
			get
			{
				return this._TableLayoutPanel2;
			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				this._TableLayoutPanel2 = value;

			}
		}

		internal virtual global::System.Windows.Forms.Button btnConnect
		{
			get
			{
				return this._btnConnect;
			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				System.EventHandler value2 = new System.EventHandler(this.btnConnect_Click);
				global::System.Windows.Forms.Button btnConnect = this._btnConnect;
				if (btnConnect != null)
				{
					btnConnect.Click -= value2;
				}
				this._btnConnect = value;
				btnConnect = this._btnConnect;
				if (btnConnect != null)
				{
					btnConnect.Click += value2;
				}
			}
		}

		internal virtual global::System.Windows.Forms.Label Label5
		{
			get
			{
				return this._Label5;
			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				this._Label5 = value;

			}
		}

		internal virtual global::System.Windows.Forms.Label Label6
		{
			get
			{
				return this._Label6;
			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				this._Label6 = value;

			}
		}

		internal virtual global::System.Windows.Forms.TextBox txtFilter
		{
			get
			{
				return this._txtFilter;
			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				this._txtFilter = value;

			}
		}

		internal virtual global::System.Windows.Forms.ListBox lstMatch
		{
			get
			{
				return this._lstMatch;
			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				this._lstMatch = value;

			}
		}

		internal virtual global::System.Windows.Forms.TableLayoutPanel TableLayoutPanel3
		{
			get
			{
				return this._TableLayoutPanel3;
			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				this._TableLayoutPanel3 = value;

			}
		}

		internal virtual global::System.Windows.Forms.Button btnMatchDelete
		{
			get
			{
				return this._btnMatchDelete;
			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				System.EventHandler value2 = new System.EventHandler(this.btnMatchDelete_Click);
				global::System.Windows.Forms.Button btnMatchDelete = this._btnMatchDelete;
				if (btnMatchDelete != null)
				{
					btnMatchDelete.Click -= value2;
				}
				this._btnMatchDelete = value;
				btnMatchDelete = this._btnMatchDelete;
				if (btnMatchDelete != null)
				{
					btnMatchDelete.Click += value2;
				}
			}
		}

		internal virtual global::System.Windows.Forms.Button btnMatchAdd
		{
			get
			{
				return this._btnMatchAdd;
			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				System.EventHandler value2 = new System.EventHandler(this.btnMatchAdd_Click);
				global::System.Windows.Forms.Button btnMatchAdd = this._btnMatchAdd;
				if (btnMatchAdd != null)
				{
					btnMatchAdd.Click -= value2;
				}
				this._btnMatchAdd = value;
				btnMatchAdd = this._btnMatchAdd;
				if (btnMatchAdd != null)
				{
					btnMatchAdd.Click += value2;
				}
			}
		}

		internal virtual global::System.Windows.Forms.TableLayoutPanel TableLayoutPanel4
		{
			get
			{
				return this._TableLayoutPanel4;
			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				this._TableLayoutPanel4 = value;

			}
		}

		internal virtual global::System.Windows.Forms.Button btnClear
		{
			get
			{
				return this._btnClear;
			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				System.EventHandler value2 = new System.EventHandler(this.btnClear_Click);
				global::System.Windows.Forms.Button btnClear = this._btnClear;
				if (btnClear != null)
				{
					btnClear.Click -= value2;
				}
				this._btnClear = value;
				btnClear = this._btnClear;
				if (btnClear != null)
				{
					btnClear.Click += value2;
				}
			}
		}

		internal virtual global::System.Windows.Forms.Button btnAutoMatch
		{
			get
			{
				return this._btnAutoMatch;
			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				System.EventHandler value2 = new System.EventHandler(this.btnAutoMatch_Click);
				global::System.Windows.Forms.Button btnAutoMatch = this._btnAutoMatch;
				if (btnAutoMatch != null)
				{
					btnAutoMatch.Click -= value2;
				}
				this._btnAutoMatch = value;
				btnAutoMatch = this._btnAutoMatch;
				if (btnAutoMatch != null)
				{
					btnAutoMatch.Click += value2;
				}
			}
		}

		internal virtual global::System.Windows.Forms.ToolStripSeparator sepSave
		{
			get
			{
				return this._sepSave;
			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				this._sepSave = value;

			}
		}

		internal virtual global::System.Windows.Forms.ToolStripButton btnSaveSettings
		{
			get
			{
				return this._btnSaveSettings;
			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				System.EventHandler value2 = new System.EventHandler(this.btnSaveSettings_Click);
				global::System.Windows.Forms.ToolStripButton btnSaveSettings = this._btnSaveSettings;
				if (btnSaveSettings != null)
				{
					btnSaveSettings.Click -= value2;
				}
				this._btnSaveSettings = value;
				btnSaveSettings = this._btnSaveSettings;
				if (btnSaveSettings != null)
				{
					btnSaveSettings.Click += value2;
				}
			}
		}

		internal virtual global::System.Windows.Forms.ToolStripSeparator sepLoad
		{
			get
			{
				return this._sepLoad;
			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				this._sepLoad = value;

			}
		}

		internal virtual global::System.Windows.Forms.ToolStripButton btnLoadSettings
		{
			get
			{
				return this._btnLoadSettings;
			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				System.EventHandler value2 = new System.EventHandler(this.btnLoadSettings_Click);
				global::System.Windows.Forms.ToolStripButton btnLoadSettings = this._btnLoadSettings;
				if (btnLoadSettings != null)
				{
					btnLoadSettings.Click -= value2;
				}
				this._btnLoadSettings = value;
				btnLoadSettings = this._btnLoadSettings;
				if (btnLoadSettings != null)
				{
					btnLoadSettings.Click += value2;
				}
			}
		}

		[global::System.Diagnostics.DebuggerStepThrough]
		private void InitializeComponent()
		{
			global::System.ComponentModel.ComponentResourceManager resources = new global::System.ComponentModel.ComponentResourceManager(typeof(global::BaseCode6.dlgUpdateFields));
			this.TableLayoutPanel1 = new global::System.Windows.Forms.TableLayoutPanel();
			this.Label6 = new global::System.Windows.Forms.Label();
			this.TableLayoutPanel2 = new global::System.Windows.Forms.TableLayoutPanel();
			this.Label5 = new global::System.Windows.Forms.Label();
			this.Label2 = new global::System.Windows.Forms.Label();
			this.btnConnect = new global::System.Windows.Forms.Button();
			this.lstSource = new global::System.Windows.Forms.ListBox();
			this.Label4 = new global::System.Windows.Forms.Label();
			this.Label3 = new global::System.Windows.Forms.Label();
			this.cboTarget = new global::System.Windows.Forms.ComboBox();
			this.txtFilter = new global::System.Windows.Forms.TextBox();
			this.cboSource = new global::System.Windows.Forms.ComboBox();
			this.Label1 = new global::System.Windows.Forms.Label();
			this.TableLayoutPanel3 = new global::System.Windows.Forms.TableLayoutPanel();
			this.btnMatchDelete = new global::System.Windows.Forms.Button();
			this.btnMatchAdd = new global::System.Windows.Forms.Button();
			this.lstTarget = new global::System.Windows.Forms.ListBox();
			this.lstMatch = new global::System.Windows.Forms.ListBox();
			this.TableLayoutPanel4 = new global::System.Windows.Forms.TableLayoutPanel();
			this.btnClear = new global::System.Windows.Forms.Button();
			this.btnAutoMatch = new global::System.Windows.Forms.Button();
			this.ToolStrip1 = new global::System.Windows.Forms.ToolStrip();
			this.btnOK = new global::System.Windows.Forms.ToolStripButton();
			this.sepCancel = new global::System.Windows.Forms.ToolStripSeparator();
			this.btnCancel = new global::System.Windows.Forms.ToolStripButton();
			this.sepSave = new global::System.Windows.Forms.ToolStripSeparator();
			this.btnSaveSettings = new global::System.Windows.Forms.ToolStripButton();
			this.sepLoad = new global::System.Windows.Forms.ToolStripSeparator();
			this.btnLoadSettings = new global::System.Windows.Forms.ToolStripButton();
			this.TableLayoutPanel1.SuspendLayout();
			this.TableLayoutPanel2.SuspendLayout();
			this.TableLayoutPanel3.SuspendLayout();
			this.TableLayoutPanel4.SuspendLayout();
			this.ToolStrip1.SuspendLayout();
			this.SuspendLayout();

			//TableLayoutPanel1
			this.TableLayoutPanel1.Anchor = global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Bottom | global::System.Windows.Forms.AnchorStyles.Left | global::System.Windows.Forms.AnchorStyles.Right;
			this.TableLayoutPanel1.AutoSize = true;
			this.TableLayoutPanel1.BackColor = System.Drawing.Color.Transparent;
			this.TableLayoutPanel1.ColumnCount = 7;
			this.TableLayoutPanel1.ColumnStyles.Add(new global::System.Windows.Forms.ColumnStyle());
			this.TableLayoutPanel1.ColumnStyles.Add(new global::System.Windows.Forms.ColumnStyle());
			this.TableLayoutPanel1.ColumnStyles.Add(new global::System.Windows.Forms.ColumnStyle(global::System.Windows.Forms.SizeType.Absolute, 20f));
			this.TableLayoutPanel1.ColumnStyles.Add(new global::System.Windows.Forms.ColumnStyle());
			this.TableLayoutPanel1.ColumnStyles.Add(new global::System.Windows.Forms.ColumnStyle(global::System.Windows.Forms.SizeType.Absolute, 20f));
			this.TableLayoutPanel1.ColumnStyles.Add(new global::System.Windows.Forms.ColumnStyle());
			this.TableLayoutPanel1.ColumnStyles.Add(new global::System.Windows.Forms.ColumnStyle());
			this.TableLayoutPanel1.Controls.Add(this.Label6, 0, 3);
			this.TableLayoutPanel1.Controls.Add(this.TableLayoutPanel2, 0, 4);
			this.TableLayoutPanel1.Controls.Add(this.lstSource, 5, 4);
			this.TableLayoutPanel1.Controls.Add(this.Label4, 0, 1);
			this.TableLayoutPanel1.Controls.Add(this.Label3, 1, 0);
			this.TableLayoutPanel1.Controls.Add(this.cboTarget, 1, 1);
			this.TableLayoutPanel1.Controls.Add(this.txtFilter, 1, 3);
			this.TableLayoutPanel1.Controls.Add(this.cboSource, 3, 1);
			this.TableLayoutPanel1.Controls.Add(this.Label1, 3, 0);
			this.TableLayoutPanel1.Controls.Add(this.TableLayoutPanel3, 0, 2);
			this.TableLayoutPanel1.Controls.Add(this.lstTarget, 1, 4);
			this.TableLayoutPanel1.Controls.Add(this.lstMatch, 1, 2);
			this.TableLayoutPanel1.Controls.Add(this.TableLayoutPanel4, 5, 3);
			this.TableLayoutPanel1.Location = new System.Drawing.Point(13, 42);
			this.TableLayoutPanel1.Margin = new global::System.Windows.Forms.Padding(4);
			this.TableLayoutPanel1.Name = "TableLayoutPanel1";
			this.TableLayoutPanel1.RowCount = 6;
			this.TableLayoutPanel1.RowStyles.Add(new global::System.Windows.Forms.RowStyle(global::System.Windows.Forms.SizeType.Absolute, 35f));
			this.TableLayoutPanel1.RowStyles.Add(new global::System.Windows.Forms.RowStyle());
			this.TableLayoutPanel1.RowStyles.Add(new global::System.Windows.Forms.RowStyle());
			this.TableLayoutPanel1.RowStyles.Add(new global::System.Windows.Forms.RowStyle());
			this.TableLayoutPanel1.RowStyles.Add(new global::System.Windows.Forms.RowStyle());
			this.TableLayoutPanel1.RowStyles.Add(new global::System.Windows.Forms.RowStyle());
			this.TableLayoutPanel1.Size = new System.Drawing.Size(949, 589);
			this.TableLayoutPanel1.TabIndex = 1;

			//Label6
			this.Label6.Anchor = global::System.Windows.Forms.AnchorStyles.None;
			this.Label6.Font = new System.Drawing.Font("Arial", 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.Label6.Location = new System.Drawing.Point(26, 171);
			this.Label6.Name = "Label6";
			this.Label6.Size = new System.Drawing.Size(153, 70);
			this.Label6.TabIndex = 64;
			this.Label6.Text = "Enter Filter To Be Applied to the Source";
			this.Label6.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

			//TableLayoutPanel2
			this.TableLayoutPanel2.Anchor = global::System.Windows.Forms.AnchorStyles.None;
			this.TableLayoutPanel2.BackColor = System.Drawing.Color.Transparent;
			this.TableLayoutPanel2.ColumnCount = 1;
			this.TableLayoutPanel2.ColumnStyles.Add(new global::System.Windows.Forms.ColumnStyle());
			this.TableLayoutPanel2.Controls.Add(this.Label5, 0, 2);
			this.TableLayoutPanel2.Controls.Add(this.Label2, 0, 0);
			this.TableLayoutPanel2.Controls.Add(this.btnConnect, 0, 1);
			this.TableLayoutPanel2.Location = new System.Drawing.Point(3, 279);
			this.TableLayoutPanel2.Name = "TableLayoutPanel2";
			this.TableLayoutPanel2.RowCount = 3;
			this.TableLayoutPanel2.RowStyles.Add(new global::System.Windows.Forms.RowStyle());
			this.TableLayoutPanel2.RowStyles.Add(new global::System.Windows.Forms.RowStyle());
			this.TableLayoutPanel2.RowStyles.Add(new global::System.Windows.Forms.RowStyle());
			this.TableLayoutPanel2.Size = new System.Drawing.Size(200, 232);
			this.TableLayoutPanel2.TabIndex = 4;

			//Label5
			this.Label5.Anchor = global::System.Windows.Forms.AnchorStyles.None;
			this.Label5.BackColor = System.Drawing.Color.Transparent;
			this.Label5.ForeColor = System.Drawing.Color.Black;
			this.Label5.Location = new System.Drawing.Point(23, 135);
			this.Label5.Margin = new global::System.Windows.Forms.Padding(4, 0, 4, 0);
			this.Label5.Name = "Label5";
			this.Label5.Size = new System.Drawing.Size(153, 70);
			this.Label5.TabIndex = 58;
			this.Label5.Text = "Double-click on connected fields to Disconnect";
			this.Label5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

			//Label2
			this.Label2.Anchor = global::System.Windows.Forms.AnchorStyles.None;
			this.Label2.BackColor = System.Drawing.Color.Transparent;
			this.Label2.ForeColor = System.Drawing.Color.Black;
			this.Label2.Location = new System.Drawing.Point(23, 0);
			this.Label2.Margin = new global::System.Windows.Forms.Padding(4, 0, 4, 0);
			this.Label2.Name = "Label2";
			this.Label2.Size = new System.Drawing.Size(153, 70);
			this.Label2.TabIndex = 1;
			this.Label2.Text = "Click on fields to update, then click 'Connect'";
			this.Label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

			//btnConnect
			this.btnConnect.Anchor = global::System.Windows.Forms.AnchorStyles.None;
			this.btnConnect.Location = new System.Drawing.Point(35, 73);
			this.btnConnect.Name = "btnConnect";
			this.btnConnect.Size = new System.Drawing.Size(130, 33);
			this.btnConnect.TabIndex = 0;
			this.btnConnect.Text = "Connect";
			this.btnConnect.UseVisualStyleBackColor = true;

			//lstSource
			this.lstSource.BackColor = System.Drawing.Color.White;
			this.lstSource.ForeColor = System.Drawing.Color.Black;
			this.lstSource.FormattingEnabled = true;
			this.lstSource.ItemHeight = 15;
			this.lstSource.Location = new System.Drawing.Point(687, 251);
			this.lstSource.Name = "lstSource";
			this.lstSource.Size = new System.Drawing.Size(233, 289);
			this.lstSource.TabIndex = 5;

			//Label4
			this.Label4.Anchor = global::System.Windows.Forms.AnchorStyles.None;
			this.Label4.AutoSize = true;
			this.Label4.Font = new System.Drawing.Font("Arial", 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.Label4.Location = new System.Drawing.Point(45, 42);
			this.Label4.Name = "Label4";
			this.Label4.Size = new System.Drawing.Size(116, 15);
			this.Label4.TabIndex = 63;
			this.Label4.Text = "Match on Key Fields";

			//Label3
			this.Label3.Anchor = global::System.Windows.Forms.AnchorStyles.None;
			this.Label3.AutoSize = true;
			this.Label3.Font = new System.Drawing.Font("Arial", 9f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			this.Label3.Location = new System.Drawing.Point(276, 10);
			this.Label3.Name = "Label3";
			this.Label3.Size = new System.Drawing.Size(79, 15);
			this.Label3.TabIndex = 62;
			this.Label3.Text = "Target Fields";

			//cboTarget
			this.cboTarget.Anchor = global::System.Windows.Forms.AnchorStyles.None;
			this.cboTarget.AutoCompleteMode = global::System.Windows.Forms.AutoCompleteMode.SuggestAppend;
			this.cboTarget.AutoCompleteSource = global::System.Windows.Forms.AutoCompleteSource.ListItems;
			this.cboTarget.BackColor = System.Drawing.Color.White;
			this.cboTarget.DropDownStyle = global::System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboTarget.ForeColor = System.Drawing.Color.Black;
			this.cboTarget.FormattingEnabled = true;
			this.cboTarget.Location = new System.Drawing.Point(209, 38);
			this.cboTarget.Name = "cboTarget";
			this.cboTarget.Size = new System.Drawing.Size(213, 23);
			this.cboTarget.TabIndex = 0;

			//txtFilter
			this.txtFilter.Anchor = global::System.Windows.Forms.AnchorStyles.Left;
			this.txtFilter.BackColor = System.Drawing.Color.White;
			this.TableLayoutPanel1.SetColumnSpan(this.txtFilter, 3);
			this.txtFilter.Font = new System.Drawing.Font("Consolas", 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.txtFilter.ForeColor = System.Drawing.Color.MediumBlue;
			this.txtFilter.Location = new System.Drawing.Point(209, 172);
			this.txtFilter.Multiline = true;
			this.txtFilter.Name = "txtFilter";
			this.txtFilter.Size = new System.Drawing.Size(452, 67);
			this.txtFilter.TabIndex = 3;

			//cboSource
			this.cboSource.AutoCompleteMode = global::System.Windows.Forms.AutoCompleteMode.SuggestAppend;
			this.cboSource.AutoCompleteSource = global::System.Windows.Forms.AutoCompleteSource.ListItems;
			this.cboSource.BackColor = System.Drawing.Color.White;
			this.cboSource.DropDownStyle = global::System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboSource.ForeColor = System.Drawing.Color.Black;
			this.cboSource.FormattingEnabled = true;
			this.cboSource.Location = new System.Drawing.Point(448, 38);
			this.cboSource.Name = "cboSource";
			this.cboSource.Size = new System.Drawing.Size(213, 23);
			this.cboSource.TabIndex = 1;

			//Label1
			this.Label1.Anchor = global::System.Windows.Forms.AnchorStyles.None;
			this.Label1.AutoSize = true;
			this.Label1.Font = new System.Drawing.Font("Arial", 9f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			this.Label1.Location = new System.Drawing.Point(512, 10);
			this.Label1.Name = "Label1";
			this.Label1.Size = new System.Drawing.Size(84, 15);
			this.Label1.TabIndex = 61;
			this.Label1.Text = "Source Fields";

			//TableLayoutPanel3
			this.TableLayoutPanel3.Anchor = global::System.Windows.Forms.AnchorStyles.None;
			this.TableLayoutPanel3.AutoSize = true;
			this.TableLayoutPanel3.AutoSizeMode = global::System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.TableLayoutPanel3.ColumnCount = 1;
			this.TableLayoutPanel3.ColumnStyles.Add(new global::System.Windows.Forms.ColumnStyle(global::System.Windows.Forms.SizeType.Percent, 50f));
			this.TableLayoutPanel3.Controls.Add(this.btnMatchDelete, 0, 1);
			this.TableLayoutPanel3.Controls.Add(this.btnMatchAdd, 0, 0);
			this.TableLayoutPanel3.Location = new System.Drawing.Point(35, 75);
			this.TableLayoutPanel3.Name = "TableLayoutPanel3";
			this.TableLayoutPanel3.RowCount = 2;
			this.TableLayoutPanel3.RowStyles.Add(new global::System.Windows.Forms.RowStyle(global::System.Windows.Forms.SizeType.Percent, 50f));
			this.TableLayoutPanel3.RowStyles.Add(new global::System.Windows.Forms.RowStyle(global::System.Windows.Forms.SizeType.Percent, 50f));
			this.TableLayoutPanel3.Size = new System.Drawing.Size(136, 78);
			this.TableLayoutPanel3.TabIndex = 65;

			//btnMatchDelete
			this.btnMatchDelete.Anchor = global::System.Windows.Forms.AnchorStyles.None;
			this.btnMatchDelete.Location = new System.Drawing.Point(3, 42);
			this.btnMatchDelete.Name = "btnMatchDelete";
			this.btnMatchDelete.Size = new System.Drawing.Size(130, 33);
			this.btnMatchDelete.TabIndex = 1;
			this.btnMatchDelete.Text = "Delete Match";
			this.btnMatchDelete.UseVisualStyleBackColor = true;

			//btnMatchAdd
			this.btnMatchAdd.Anchor = global::System.Windows.Forms.AnchorStyles.None;
			this.btnMatchAdd.Location = new System.Drawing.Point(3, 3);
			this.btnMatchAdd.Name = "btnMatchAdd";
			this.btnMatchAdd.Size = new System.Drawing.Size(130, 33);
			this.btnMatchAdd.TabIndex = 0;
			this.btnMatchAdd.Text = "Add Match";
			this.btnMatchAdd.UseVisualStyleBackColor = true;

			//lstTarget
			this.lstTarget.BackColor = System.Drawing.Color.White;
			this.TableLayoutPanel1.SetColumnSpan(this.lstTarget, 3);
			this.lstTarget.ForeColor = System.Drawing.Color.Black;
			this.lstTarget.FormattingEnabled = true;
			this.lstTarget.ItemHeight = 15;
			this.lstTarget.Location = new System.Drawing.Point(209, 251);
			this.lstTarget.Name = "lstTarget";
			this.lstTarget.Size = new System.Drawing.Size(452, 289);
			this.lstTarget.TabIndex = 4;

			//lstMatch
			this.lstMatch.BackColor = System.Drawing.Color.White;
			this.TableLayoutPanel1.SetColumnSpan(this.lstMatch, 3);
			this.lstMatch.ForeColor = System.Drawing.Color.Black;
			this.lstMatch.FormattingEnabled = true;
			this.lstMatch.ItemHeight = 15;
			this.lstMatch.Location = new System.Drawing.Point(209, 67);
			this.lstMatch.Name = "lstMatch";
			this.lstMatch.Size = new System.Drawing.Size(452, 94);
			this.lstMatch.TabIndex = 2;

			//TableLayoutPanel4
			this.TableLayoutPanel4.Anchor = global::System.Windows.Forms.AnchorStyles.None;
			this.TableLayoutPanel4.AutoSize = true;
			this.TableLayoutPanel4.AutoSizeMode = global::System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.TableLayoutPanel4.ColumnCount = 1;
			this.TableLayoutPanel4.ColumnStyles.Add(new global::System.Windows.Forms.ColumnStyle(global::System.Windows.Forms.SizeType.Percent, 50f));
			this.TableLayoutPanel4.Controls.Add(this.btnClear, 0, 1);
			this.TableLayoutPanel4.Controls.Add(this.btnAutoMatch, 0, 0);
			this.TableLayoutPanel4.Location = new System.Drawing.Point(735, 167);
			this.TableLayoutPanel4.Name = "TableLayoutPanel4";
			this.TableLayoutPanel4.RowCount = 2;
			this.TableLayoutPanel4.RowStyles.Add(new global::System.Windows.Forms.RowStyle(global::System.Windows.Forms.SizeType.Percent, 50f));
			this.TableLayoutPanel4.RowStyles.Add(new global::System.Windows.Forms.RowStyle(global::System.Windows.Forms.SizeType.Percent, 50f));
			this.TableLayoutPanel4.Size = new System.Drawing.Size(136, 78);
			this.TableLayoutPanel4.TabIndex = 67;

			//btnClear
			this.btnClear.Anchor = global::System.Windows.Forms.AnchorStyles.None;
			this.btnClear.Location = new System.Drawing.Point(3, 42);
			this.btnClear.Name = "btnClear";
			this.btnClear.Size = new System.Drawing.Size(130, 33);
			this.btnClear.TabIndex = 1;
			this.btnClear.Text = "Clear Connections";
			this.btnClear.UseVisualStyleBackColor = true;

			//btnAutoMatch
			this.btnAutoMatch.Anchor = global::System.Windows.Forms.AnchorStyles.None;
			this.btnAutoMatch.Location = new System.Drawing.Point(3, 3);
			this.btnAutoMatch.Name = "btnAutoMatch";
			this.btnAutoMatch.Size = new System.Drawing.Size(130, 33);
			this.btnAutoMatch.TabIndex = 0;
			this.btnAutoMatch.Text = "Auto Match";
			this.btnAutoMatch.UseVisualStyleBackColor = true;

			//ToolStrip1
			this.ToolStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
			this.ToolStrip1.Items.AddRange(new global::System.Windows.Forms.ToolStripItem[] {
				this.btnOK,
				this.sepCancel,
				this.btnCancel,
				this.sepSave,
				this.btnSaveSettings,
				this.sepLoad,
				this.btnLoadSettings
			});
			this.ToolStrip1.Location = new System.Drawing.Point(0, 0);
			this.ToolStrip1.Name = "ToolStrip1";
			this.ToolStrip1.Size = new System.Drawing.Size(975, 27);
			this.ToolStrip1.TabIndex = 0;
			this.ToolStrip1.Text = "ToolStrip1";

			//btnOK
			this.btnOK.Font = new System.Drawing.Font("Arial", 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.btnOK.Image = (System.Drawing.Image)resources.GetObject("btnOK.Image");
			this.btnOK.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(81, 24);
			this.btnOK.Text = "Continue";

			//sepCancel
			this.sepCancel.Name = "sepCancel";
			this.sepCancel.Size = new System.Drawing.Size(6, 27);

			//btnCancel
			this.btnCancel.Font = new System.Drawing.Font("Arial", 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.btnCancel.Image = (System.Drawing.Image)resources.GetObject("btnCancel.Image");
			this.btnCancel.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(70, 24);
			this.btnCancel.Text = "Cancel";

			//sepSave
			this.sepSave.Name = "sepSave";
			this.sepSave.Size = new System.Drawing.Size(6, 27);

			//btnSaveSettings
			this.btnSaveSettings.Font = new System.Drawing.Font("Arial", 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.btnSaveSettings.Image = (System.Drawing.Image)resources.GetObject("btnSaveSettings.Image");
			this.btnSaveSettings.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnSaveSettings.Name = "btnSaveSettings";
			this.btnSaveSettings.Size = new System.Drawing.Size(106, 24);
			this.btnSaveSettings.Text = "Save Settings";

			//sepLoad
			this.sepLoad.Name = "sepLoad";
			this.sepLoad.Size = new System.Drawing.Size(6, 27);

			//btnLoadSettings
			this.btnLoadSettings.Font = new System.Drawing.Font("Arial", 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.btnLoadSettings.Image = (System.Drawing.Image)resources.GetObject("btnLoadSettings.Image");
			this.btnLoadSettings.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnLoadSettings.Name = "btnLoadSettings";
			this.btnLoadSettings.Size = new System.Drawing.Size(107, 24);
			this.btnLoadSettings.Text = "Load Settings";

			//dlgUpdateFields
			this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.None;
			this.ClientSize = new System.Drawing.Size(975, 644);
			this.ControlBox = false;
			this.Controls.Add(this.ToolStrip1);
			this.Controls.Add(this.TableLayoutPanel1);
			this.DoubleBuffered = true;
			this.Font = new System.Drawing.Font("Arial", 9f);
			this.Margin = new global::System.Windows.Forms.Padding(5);
			this.MaximizeBox = false;
			this.Name = "dlgUpdateFields";
			this.ShowIcon = false;
			this.Text = "Update Fields from Data Source";
			this.TableLayoutPanel1.ResumeLayout(false);
			this.TableLayoutPanel1.PerformLayout();
			this.TableLayoutPanel2.ResumeLayout(false);
			this.TableLayoutPanel3.ResumeLayout(false);
			this.TableLayoutPanel4.ResumeLayout(false);
			this.ToolStrip1.ResumeLayout(false);
			this.ToolStrip1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
