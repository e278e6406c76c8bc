using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace BaseCode6;

[DesignerGenerated]
internal partial class dlgScriptMgr : baseDlg
{

	//Required by the Windows Form Designer

	//NOTE: The following procedure is required by the Windows Form Designer
	//It can be modified using the Windows Form Designer.  
	//Do not modify it using the code editor.
	[DebuggerStepThrough()]
	private void InitializeComponent()
	{
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(dlgScriptMgr));
		this.txtScript = new TextBox();
		this.Label1 = new Label();
		this.txtResults = new TextBox();
		this.ToolStrip1 = new ToolStrip();
		this.btnOK = new ToolStripButton();
		this.sepCancel = new ToolStripSeparator();
		this.btnCancel = new ToolStripButton();
		this.sepQry = new ToolStripSeparator();
		this.btnQryBldr = new ToolStripButton();
		this.sepRun = new ToolStripSeparator();
		this.btnRun = new ToolStripButton();
		this.sepUtils = new ToolStripSeparator();
		this.btnUtils = new ToolStripDropDownButton();
		this.miDeleteOrphanChild = new ToolStripMenuItem();
		this.TableLayoutPanel1 = new TableLayoutPanel();
		this.lblConn = new Label();
		this.txtClipboard = new TextBox();
		this.Split1 = new SplitContainer();
		this.ToolStrip1.SuspendLayout();
		this.TableLayoutPanel1.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)this.Split1).BeginInit();
		this.Split1.Panel1.SuspendLayout();
		this.Split1.Panel2.SuspendLayout();
		this.Split1.SuspendLayout();
		this.SuspendLayout();
		//
		//txtScript
		//
		this.txtScript.BackColor = Color.White;
		this.txtScript.Dock = DockStyle.Fill;
		this.txtScript.Font = new Font("Courier New", 9.0f, FontStyle.Regular, GraphicsUnit.Point, Convert.ToByte(0));
		this.txtScript.ForeColor = Color.Black;
		this.txtScript.Location = new Point(0, 0);
		this.txtScript.Multiline = true;
		this.txtScript.Name = "txtScript";
		this.txtScript.ScrollBars = ScrollBars.Vertical;
		this.txtScript.Size = new Size(857, 177);
		this.txtScript.TabIndex = 0;
		//
		//Label1
		//
		this.Label1.Anchor = AnchorStyles.Left;
		this.Label1.BackColor = Color.Transparent;
		this.Label1.Font = new Font("Arial", 8.25f, FontStyle.Italic, GraphicsUnit.Point, Convert.ToByte(0));
		this.Label1.Location = new Point(3, 30);
		this.Label1.Name = "Label1";
		this.Label1.Size = new Size(658, 42);
		this.Label1.TabIndex = 43;
		this.Label1.Text = resources.GetString("Label1.Text");
		this.Label1.TextAlign = ContentAlignment.MiddleLeft;
		//
		//txtResults
		//
		this.txtResults.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
		this.txtResults.BackColor = Color.White;
		this.txtResults.Font = new Font("Courier New", 9.0f, FontStyle.Regular, GraphicsUnit.Point, Convert.ToByte(0));
		this.txtResults.ForeColor = Color.DarkGreen;
		this.txtResults.Location = new Point(8, 501);
		this.txtResults.Multiline = true;
		this.txtResults.Name = "txtResults";
		this.txtResults.ScrollBars = ScrollBars.Vertical;
		this.txtResults.Size = new Size(859, 92);
		this.txtResults.TabIndex = 2;
		this.txtResults.WordWrap = false;
		//
		//ToolStrip1
		//
		this.ToolStrip1.Items.AddRange(new ToolStripItem[] { this.btnOK, this.sepCancel, this.btnCancel, this.sepQry, this.btnQryBldr, this.sepRun, this.btnRun, this.sepUtils, this.btnUtils });
		this.ToolStrip1.Location = new Point(0, 0);
		this.ToolStrip1.Name = "ToolStrip1";
		this.ToolStrip1.Size = new Size(884, 25);
		this.ToolStrip1.TabIndex = 0;
		this.ToolStrip1.Text = "ToolStrip1";
		//
		//btnOK
		//
		this.btnOK.Font = new Font("Arial", 9.0f, FontStyle.Regular, GraphicsUnit.Point, Convert.ToByte(0));
		this.btnOK.Image = ((Image)(resources.GetObject("btnOK.Image")));
		this.btnOK.ImageTransparentColor = Color.Magenta;
		this.btnOK.Name = "btnOK";
		this.btnOK.Size = new Size(60, 22);
		this.btnOK.Text = "Close";
		//
		//sepCancel
		//
		this.sepCancel.Name = "sepCancel";
		this.sepCancel.Size = new Size(6, 25);
		//
		//btnCancel
		//
		this.btnCancel.Font = new Font("Arial", 9.0f, FontStyle.Regular, GraphicsUnit.Point, Convert.ToByte(0));
		this.btnCancel.ImageTransparentColor = Color.Magenta;
		this.btnCancel.Name = "btnCancel";
		this.btnCancel.Size = new Size(50, 22);
		this.btnCancel.Text = "Cancel";
		//
		//sepQry
		//
		this.sepQry.Name = "sepQry";
		this.sepQry.Size = new Size(6, 25);
		//
		//btnQryBldr
		//
		this.btnQryBldr.Font = new Font("Arial", 9.0f, FontStyle.Regular, GraphicsUnit.Point, Convert.ToByte(0));
		this.btnQryBldr.ImageTransparentColor = Color.Magenta;
		this.btnQryBldr.Name = "btnQryBldr";
		this.btnQryBldr.Size = new Size(85, 22);
		this.btnQryBldr.Text = "Query Builder";
		//
		//sepRun
		//
		this.sepRun.Name = "sepRun";
		this.sepRun.Size = new Size(6, 25);
		//
		//btnRun
		//
		this.btnRun.Font = new Font("Arial", 9.0f, FontStyle.Regular, GraphicsUnit.Point, Convert.ToByte(0));
		this.btnRun.ImageTransparentColor = Color.Magenta;
		this.btnRun.Name = "btnRun";
		this.btnRun.Size = new Size(68, 22);
		this.btnRun.Text = "Run Script";
		//
		//sepUtils
		//
		this.sepUtils.Name = "sepUtils";
		this.sepUtils.Size = new Size(6, 25);
		//
		//btnUtils
		//
		this.btnUtils.DropDownItems.AddRange(new ToolStripItem[] { this.miDeleteOrphanChild });
		this.btnUtils.Font = new Font("Arial", 9.0f, FontStyle.Regular, GraphicsUnit.Point, Convert.ToByte(0));
		this.btnUtils.ImageTransparentColor = Color.Magenta;
		this.btnUtils.Name = "btnUtils";
		this.btnUtils.Size = new Size(104, 22);
		this.btnUtils.Text = "Sample Scripts";
		//
		//miDeleteOrphanChild
		//
		this.miDeleteOrphanChild.Name = "miDeleteOrphanChild";
		this.miDeleteOrphanChild.Size = new Size(236, 22);
		this.miDeleteOrphanChild.Text = "Delete Orphan Child Records";
		//
		//TableLayoutPanel1
		//
		this.TableLayoutPanel1.AutoSizeMode = AutoSizeMode.GrowAndShrink;
		this.TableLayoutPanel1.BackColor = Color.Transparent;
		this.TableLayoutPanel1.ColumnCount = 1;
		this.TableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
		this.TableLayoutPanel1.Controls.Add(this.lblConn, 0, 0);
		this.TableLayoutPanel1.Controls.Add(this.Label1, 0, 1);
		this.TableLayoutPanel1.Location = new Point(8, 30);
		this.TableLayoutPanel1.Name = "TableLayoutPanel1";
		this.TableLayoutPanel1.RowCount = 3;
		this.TableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 30));
		this.TableLayoutPanel1.RowStyles.Add(new RowStyle());
		this.TableLayoutPanel1.RowStyles.Add(new RowStyle());
		this.TableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 20));
		this.TableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 20));
		this.TableLayoutPanel1.Size = new Size(864, 84);
		this.TableLayoutPanel1.TabIndex = 0;
		//
		//lblConn
		//
		this.lblConn.Anchor = AnchorStyles.Left;
		this.lblConn.AutoSize = true;
		this.lblConn.BackColor = Color.Transparent;
		this.lblConn.Font = new Font("Arial", 9.0f, FontStyle.Bold | FontStyle.Italic, GraphicsUnit.Point, Convert.ToByte(0));
		this.lblConn.Location = new Point(3, 7);
		this.lblConn.Name = "lblConn";
		this.lblConn.Size = new Size(90, 15);
		this.lblConn.TabIndex = 63;
		this.lblConn.Text = "Connected To:";
		//
		//txtClipboard
		//
		this.txtClipboard.BackColor = Color.White;
		this.txtClipboard.Dock = DockStyle.Fill;
		this.txtClipboard.Font = new Font("Courier New", 9.0f, FontStyle.Regular, GraphicsUnit.Point, Convert.ToByte(0));
		this.txtClipboard.ForeColor = Color.MediumBlue;
		this.txtClipboard.Location = new Point(0, 0);
		this.txtClipboard.Multiline = true;
		this.txtClipboard.Name = "txtClipboard";
		this.txtClipboard.ScrollBars = ScrollBars.Both;
		this.txtClipboard.Size = new Size(857, 188);
		this.txtClipboard.TabIndex = 1;
		//
		//Split1
		//
		this.Split1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
		this.Split1.BackColor = Color.Transparent;
		this.Split1.BorderStyle = BorderStyle.Fixed3D;
		this.Split1.Location = new Point(8, 118);
		this.Split1.Name = "Split1";
		this.Split1.Orientation = Orientation.Horizontal;
		//
		//Split1.Panel1
		//
		this.Split1.Panel1.Controls.Add(this.txtScript);
		//
		//Split1.Panel2
		//
		this.Split1.Panel2.Controls.Add(this.txtClipboard);
		this.Split1.Size = new Size(861, 377);
		this.Split1.SplitterDistance = 181;
		this.Split1.TabIndex = 1;
		//
		//dlgScriptMgr
		//
		this.AutoScaleDimensions = new SizeF(96.0f, 96.0f);
		this.AutoScaleMode = AutoScaleMode.Dpi;
		this.ClientSize = new Size(884, 605);
		this.Controls.Add(this.txtResults);
		this.Controls.Add(this.Split1);
		this.Controls.Add(this.TableLayoutPanel1);
		this.Controls.Add(this.ToolStrip1);
		this.DoubleBuffered = true;
		this.Font = new Font("Arial", 9.0f);
		this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
		this.Name = "dlgScriptMgr";
		this.Text = "Script Manager";
		this.ToolStrip1.ResumeLayout(false);
		this.ToolStrip1.PerformLayout();
		this.TableLayoutPanel1.ResumeLayout(false);
		this.TableLayoutPanel1.PerformLayout();
		this.Split1.Panel1.ResumeLayout(false);
		this.Split1.Panel1.PerformLayout();
		this.Split1.Panel2.ResumeLayout(false);
		this.Split1.Panel2.PerformLayout();
		((System.ComponentModel.ISupportInitialize)this.Split1).EndInit();
		this.Split1.ResumeLayout(false);
		this.ResumeLayout(false);
		this.PerformLayout();
	}
	[DebuggerNonUserCode()]
	protected override void Dispose(bool disposing)
	{
		try
		{
			if (disposing && this.components is not null)
			{
				this.components.Dispose();
			}
		}
		finally
		{
			base.Dispose(disposing);
		}
	}
	private System.ComponentModel.IContainer components;
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[AccessedThroughProperty("txtScript")]
	private TextBox _txtScript;

	internal virtual TextBox txtScript
	{
		get
		{
			return this._txtScript;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		set
		{
			EventHandler obj = this.txtScript_TextChanged;
			var withBlock = this._txtScript;
			if (withBlock is not null)
			{
				withBlock.TextChanged -= obj;
			}
			this._txtScript = value;
			withBlock = this._txtScript;
			if (withBlock is not null)
			{
				withBlock.TextChanged += obj;
			}
		}
	}

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[AccessedThroughProperty("Label1")]
	private Label _Label1;

	internal virtual Label Label1
	{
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

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[AccessedThroughProperty("txtResults")]
	private TextBox _txtResults;

	internal virtual TextBox txtResults
	{
		get
		{
			return this._txtResults;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		set
		{
			this._txtResults = value;
		}
	}

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[AccessedThroughProperty("ToolStrip1")]
	private ToolStrip _ToolStrip1;

	internal virtual ToolStrip ToolStrip1
	{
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

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[AccessedThroughProperty("btnOK")]
	private ToolStripButton _btnOK;

	internal virtual ToolStripButton btnOK
	{
		get
		{
			return this._btnOK;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		set
		{
			EventHandler obj = this.btnOK_Click;
			var withBlock = this._btnOK;
			if (withBlock is not null)
			{
				withBlock.Click -= obj;
			}
			this._btnOK = value;
			withBlock = this._btnOK;
			if (withBlock is not null)
			{
				withBlock.Click += obj;
			}
		}
	}

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[AccessedThroughProperty("btnCancel")]
	private ToolStripButton _btnCancel;

	internal virtual ToolStripButton btnCancel
	{
		get
		{
			return this._btnCancel;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		set
		{
			EventHandler obj = this.btnCancel_Click;
			var withBlock = this._btnCancel;
			if (withBlock is not null)
			{
				withBlock.Click -= obj;
			}
			this._btnCancel = value;
			withBlock = this._btnCancel;
			if (withBlock is not null)
			{
				withBlock.Click += obj;
			}
		}
	}

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[AccessedThroughProperty("sepQry")]
	private ToolStripSeparator _sepQry;

	internal virtual ToolStripSeparator sepQry
	{
		get
		{
			return this._sepQry;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		set
		{
			this._sepQry = value;
		}
	}

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[AccessedThroughProperty("btnQryBldr")]
	private ToolStripButton _btnQryBldr;

	internal virtual ToolStripButton btnQryBldr
	{
		get
		{
			return this._btnQryBldr;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		set
		{
			EventHandler obj = this.btnQryBldr_Click;
			var withBlock = this._btnQryBldr;
			if (withBlock is not null)
			{
				withBlock.Click -= obj;
			}
			this._btnQryBldr = value;
			withBlock = this._btnQryBldr;
			if (withBlock is not null)
			{
				withBlock.Click += obj;
			}
		}
	}

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[AccessedThroughProperty("btnRun")]
	private ToolStripButton _btnRun;

	internal virtual ToolStripButton btnRun
	{
		get
		{
			return this._btnRun;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		set
		{
			EventHandler obj = this.btnRun_Click;
			var withBlock = this._btnRun;
			if (withBlock is not null)
			{
				withBlock.Click -= obj;
			}
			this._btnRun = value;
			withBlock = this._btnRun;
			if (withBlock is not null)
			{
				withBlock.Click += obj;
			}
		}
	}

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[AccessedThroughProperty("sepRun")]
	private ToolStripSeparator _sepRun;

	internal virtual ToolStripSeparator sepRun
	{
		get
		{
			return this._sepRun;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		set
		{
			this._sepRun = value;
		}
	}

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[AccessedThroughProperty("TableLayoutPanel1")]
	private TableLayoutPanel _TableLayoutPanel1;

	internal virtual TableLayoutPanel TableLayoutPanel1
	{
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

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[AccessedThroughProperty("txtClipboard")]
	private TextBox _txtClipboard;

	internal virtual TextBox txtClipboard
	{
		get
		{
			return this._txtClipboard;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		set
		{
			this._txtClipboard = value;
		}
	}

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[AccessedThroughProperty("lblConn")]
	private Label _lblConn;

	internal virtual Label lblConn
	{
		get
		{
			return this._lblConn;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		set
		{
			this._lblConn = value;
		}
	}

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[AccessedThroughProperty("sepUtils")]
	private ToolStripSeparator _sepUtils;

	internal virtual ToolStripSeparator sepUtils
	{
		get
		{
			return this._sepUtils;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		set
		{
			this._sepUtils = value;
		}
	}

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[AccessedThroughProperty("btnUtils")]
	private ToolStripDropDownButton _btnUtils;

	internal virtual ToolStripDropDownButton btnUtils
	{
		get
		{
			return this._btnUtils;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		set
		{
			this._btnUtils = value;
		}
	}

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[AccessedThroughProperty("miDeleteOrphanChild")]
	private ToolStripMenuItem _miDeleteOrphanChild;

	internal virtual ToolStripMenuItem miDeleteOrphanChild
	{
		get
		{
			return this._miDeleteOrphanChild;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		set
		{
			EventHandler obj = this.miDeleteOrphanChild_Click;
			var withBlock = this._miDeleteOrphanChild;
			if (withBlock is not null)
			{
				withBlock.Click -= obj;
			}
			this._miDeleteOrphanChild = value;
			withBlock = this._miDeleteOrphanChild;
			if (withBlock is not null)
			{
				withBlock.Click += obj;
			}
		}
	}

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[AccessedThroughProperty("sepCancel")]
	private ToolStripSeparator _sepCancel;

	internal virtual ToolStripSeparator sepCancel
	{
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

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[AccessedThroughProperty("Split1")]
	private SplitContainer _Split1;

	internal virtual SplitContainer Split1
	{
		get
		{
			return this._Split1;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		set
		{
			this._Split1 = value;
		}
	}

}
