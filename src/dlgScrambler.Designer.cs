using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace BaseCode6
{
	[DesignerGenerated()]
	partial class dlgScrambler : baseDlg
	{

		//Form overrides dispose to clean up the component list.
		[DebuggerNonUserCode()]
		protected override void Dispose(bool disposing)
		{
			try
			{
				if (disposing && components is object)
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
		private IContainer components;

		[AccessedThroughProperty("Label1")]
		private Label _Label1;
		[AccessedThroughProperty("TableLayoutPanel1")]
		private TableLayoutPanel _TableLayoutPanel1;
		[AccessedThroughProperty("TextBox2")]
		private TextBox _TextBox2;
		[AccessedThroughProperty("btnChange")]
		private Button _btnChange;
		[AccessedThroughProperty("TextBox1")]
		private TextBox _TextBox1;
		[AccessedThroughProperty("chkOpt")]
		private CheckBox _chkOpt;
		[AccessedThroughProperty("ToolStrip1")]
		private ToolStrip _ToolStrip1;
		[AccessedThroughProperty("btnOK")]
		private ToolStripButton _btnOK;
		[AccessedThroughProperty("chkBitFlip")]
		private CheckBox _chkBitFlip;
		[AccessedThroughProperty("TableLayoutPanel2")]
		private TableLayoutPanel _TableLayoutPanel2;
		[AccessedThroughProperty("chkChar")]
		private CheckBox _chkChar;

		//NOTE: The following procedure is required by the Windows Form Designer
		//It can be modified using the Windows Form Designer.  
		//Do not modify it using the code editor.
		[DebuggerStepThrough()]
		private void InitializeComponent()
		{
			var resources = new System.ComponentModel.ComponentResourceManager(typeof(dlgScrambler));
			_Label1 = new Label();
			_TableLayoutPanel1 = new TableLayoutPanel();
			_TextBox2 = new TextBox();
			btnChange = new Button();
			_TextBox1 = new TextBox();
			_chkOpt = new CheckBox();
			_chkBitFlip = new CheckBox();
			_ToolStrip1 = new ToolStrip();
			btnOK = new ToolStripButton();
			_TableLayoutPanel2 = new TableLayoutPanel();
			_chkChar = new CheckBox();
			_TableLayoutPanel1.SuspendLayout();
			_ToolStrip1.SuspendLayout();
			_TableLayoutPanel2.SuspendLayout();
			SuspendLayout();
			// 
			// Label1
			// 
			_Label1.Anchor = AnchorStyles.Left;
			_Label1.AutoSize = true;
			_Label1.BackColor = Color.Transparent;
			_Label1.ForeColor = Color.Black;
			_Label1.Location = new Point(3, 66);
			_Label1.Name = "Label1";
			_Label1.Size = new Size(80, 15);
			_Label1.TabIndex = 54;
			_Label1.Text = "Enter the Text";
			// 
			// TableLayoutPanel1
			// 
			_TableLayoutPanel1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			_TableLayoutPanel1.BackColor = Color.Transparent;
			_TableLayoutPanel1.ColumnCount = 3;
			_TableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
			_TableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
			_TableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
			_TableLayoutPanel1.Controls.Add(_TableLayoutPanel2, 1, 0);
			_TableLayoutPanel1.Controls.Add(_TextBox2, 1, 3);
			_TableLayoutPanel1.Controls.Add(_Label1, 0, 2);
			_TableLayoutPanel1.Controls.Add(_btnChange, 0, 3);
			_TableLayoutPanel1.Controls.Add(_TextBox1, 1, 2);
			_TableLayoutPanel1.Controls.Add(_chkOpt, 1, 1);
			_TableLayoutPanel1.Location = new Point(27, 52);
			_TableLayoutPanel1.Name = "TableLayoutPanel1";
			_TableLayoutPanel1.RowCount = 5;
			_TableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 30.0f));
			_TableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 30.0f));
			_TableLayoutPanel1.RowStyles.Add(new RowStyle());
			_TableLayoutPanel1.RowStyles.Add(new RowStyle());
			_TableLayoutPanel1.RowStyles.Add(new RowStyle());
			_TableLayoutPanel1.Size = new Size(576, 174);
			_TableLayoutPanel1.TabIndex = 0;
			// 
			// TextBox2
			// 
			_TextBox2.Anchor = AnchorStyles.Left;
			_TextBox2.Location = new Point(129, 93);
			_TextBox2.Name = "TextBox2";
			_TextBox2.Size = new Size(414, 21);
			_TextBox2.TabIndex = 3;
			// 
			// btnChange
			// 
			_btnChange.Font = new Font("Arial", 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
			_btnChange.ImageAlign = ContentAlignment.MiddleRight;
			_btnChange.Location = new Point(3, 90);
			_btnChange.Name = "btnChange";
			_btnChange.Size = new Size(120, 28);
			_btnChange.TabIndex = 2;
			_btnChange.Text = "Change";
			_btnChange.TextImageRelation = TextImageRelation.ImageBeforeText;
			_btnChange.UseVisualStyleBackColor = true;
			// 
			// TextBox1
			// 
			_TextBox1.Anchor = AnchorStyles.Left;
			_TextBox1.Location = new Point(129, 63);
			_TextBox1.Name = "TextBox1";
			_TextBox1.Size = new Size(414, 21);
			_TextBox1.TabIndex = 1;
			// 
			// chkOpt
			// 
			_chkOpt.Anchor = AnchorStyles.Left;
			_chkOpt.AutoSize = true;
			_chkOpt.Location = new Point(129, 35);
			_chkOpt.Name = "chkOpt";
			_chkOpt.Size = new Size(118, 19);
			_chkOpt.TabIndex = 0;
			_chkOpt.Text = "Unscramble Text";
			_chkOpt.UseVisualStyleBackColor = true;
			// 
			// chkBitFlip
			// 
			_chkBitFlip.Anchor = AnchorStyles.Left;
			_chkBitFlip.AutoSize = true;
			_chkBitFlip.Location = new Point(210, 3);
			_chkBitFlip.Name = "chkBitFlip";
			_chkBitFlip.Size = new Size(89, 18);
			_chkBitFlip.TabIndex = 4;
			_chkBitFlip.Text = "Use Bit Flip";
			_chkBitFlip.UseVisualStyleBackColor = true;
			// 
			// ToolStrip1
			// 
			_ToolStrip1.Items.AddRange(new ToolStripItem[] { _btnOK });
			_ToolStrip1.Location = new Point(0, 0);
			_ToolStrip1.Name = "ToolStrip1";
			_ToolStrip1.Size = new Size(615, 25);
			_ToolStrip1.TabIndex = 9;
			_ToolStrip1.Text = "ToolStrip1";
			// 
			// btnOK
			// 
			_btnOK.Font = new Font("Arial", 9.0f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
			_btnOK.Image = (Image)resources.GetObject("btnOK.Image");
			_btnOK.ImageTransparentColor = Color.Magenta;
			_btnOK.Name = "btnOK";
			_btnOK.Size = new Size(60, 22);
			_btnOK.Text = "Close";
			// 
			// TableLayoutPanel2
			// 
			_TableLayoutPanel2.ColumnCount = 2;
			_TableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50.0f));
			_TableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50.0f));
			_TableLayoutPanel2.Controls.Add(_chkChar, 0, 0);
			_TableLayoutPanel2.Controls.Add(_chkBitFlip, 1, 0);
			_TableLayoutPanel2.Location = new Point(129, 3);
			_TableLayoutPanel2.Name = "TableLayoutPanel2";
			_TableLayoutPanel2.RowCount = 1;
			_TableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Percent, 50.0f));
			_TableLayoutPanel2.Size = new Size(414, 24);
			_TableLayoutPanel2.TabIndex = 10;
			// 
			// chkChar
			// 
			_chkChar.Anchor = AnchorStyles.Left;
			_chkChar.AutoSize = true;
			_chkChar.Location = new Point(3, 3);
			_chkChar.Name = "chkChar";
			_chkChar.Size = new Size(166, 18);
			_chkChar.TabIndex = 5;
			_chkChar.Text = "Use Character Encryption";
			_chkChar.UseVisualStyleBackColor = true;
			// 
			// dlgScrambler
			// 
			AutoScaleDimensions = new SizeF(96.0f, 96.0f);
			AutoScaleMode = AutoScaleMode.Dpi;
			ClientSize = new Size(615, 232);
			ControlBox = false;
			Controls.Add(_ToolStrip1);
			Controls.Add(_TableLayoutPanel1);
			DoubleBuffered = true;
			Font = new Font("Arial", 9.0f);
			MaximizeBox = false;
			Name = "dlgScrambler";
			ShowIcon = false;
			Text = "Scrambler";
			_TableLayoutPanel1.ResumeLayout(false);
			_TableLayoutPanel1.PerformLayout();
			_ToolStrip1.ResumeLayout(false);
			_ToolStrip1.PerformLayout();
			_TableLayoutPanel2.ResumeLayout(false);
			_TableLayoutPanel2.PerformLayout();
			ResumeLayout(false);
			PerformLayout();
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

		internal virtual TextBox TextBox2
		{
			get
			{
				return _TextBox2;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_TextBox2 = value;
			}
		}

		internal virtual Button btnChange
		{
			get
			{
				return _btnChange;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				EventHandler Sample = btnChange_Click;
				if (_btnChange != null)
				{
					_btnChange.Click -= Sample;
				}

				_btnChange = value;
				if (_btnChange != null)
				{
					_btnChange.Click += Sample;
				}
			}
		}

		internal virtual TextBox TextBox1
		{
			get
			{
				return _TextBox1;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_TextBox1 = value;
			}
		}

		internal virtual CheckBox chkOpt
		{
			get
			{
				return _chkOpt;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_chkOpt = value;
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
				EventHandler Sample = btnOK_Click;
				if (_btnOK != null)
				{
					_btnOK.Click -= Sample;
				}

				_btnOK = value;
				if (_btnOK != null)
				{
					_btnOK.Click += Sample;
				}
			}
		}

		internal virtual CheckBox chkBitFlip
		{
			get
			{
				return _chkBitFlip;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_chkBitFlip = value;
			}
		}

		internal virtual TableLayoutPanel TableLayoutPanel2
		{
			get
			{
				return _TableLayoutPanel2;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_TableLayoutPanel2 = value;
			}
		}

		internal virtual CheckBox chkChar
		{
			get
			{
				return _chkChar;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_chkChar = value;
			}
		}
	}
}
