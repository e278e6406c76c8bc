using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace BaseCode6
{
	[DesignerGenerated()]
	internal partial class dlgQryPrompt : baseDlg
	{
		private System.ComponentModel.IContainer components;
		private Label _Label1;
		private TextBox _TextBox1;
		private Label _Label6;
		private ToolStrip _ToolStrip1;
		private ToolStripButton _btnOK;
		private ToolStripButton _btnCancel;
		private Button _btnNone;
		private Button _btnAll;
		private Panel _Panel1;
		private ComboBox _ComboBox1;
		private CheckedListBox _CheckedListBox1;
		private ToolStripSeparator _sepCancel;

		// Form overrides dispose to clean up the component list.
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

		// NOTE: The following procedure is required by the Windows Form Designer
		// It can be modified using the Windows Form Designer.  
		// Do not modify it using the code editor.
		[DebuggerStepThrough()]
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(dlgQryPrompt));
			Label1 = new Label();
			TextBox1 = new TextBox();
			Label6 = new Label();
			ToolStrip1 = new ToolStrip();
			btnOK = new ToolStripButton();
			sepCancel = new ToolStripSeparator();
			btnCancel = new ToolStripButton();
			btnNone = new Button();
			btnAll = new Button();
			Panel1 = new Panel();
			CheckedListBox1 = new CheckedListBox();
			ComboBox1 = new ComboBox();
			ToolStrip1.SuspendLayout();
			Panel1.SuspendLayout();
			SuspendLayout();
			// 
			// Label1
			// 
			Label1.BackColor = Color.Transparent;
			Label1.ForeColor = Color.Black;
			Label1.Location = new Point(3, 9);
			Label1.Name = "Label1";
			Label1.Size = new Size(239, 32);
			Label1.TabIndex = 1;
			Label1.Text = "Label1";
			// 
			// TextBox1
			// 
			TextBox1.BackColor = Color.White;
			TextBox1.ForeColor = Color.Black;
			TextBox1.Location = new Point(258, 6);
			TextBox1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			TextBox1.Name = "TextBox1";
			TextBox1.Size = new Size(322, 21);
			TextBox1.TabIndex = 0;
			// 
			// Label6
			// 
			Label6.AutoSize = true;
			Label6.BackColor = Color.Transparent;
			Label6.Font = new Font("Arial", 9.0f, FontStyle.Italic, GraphicsUnit.Point, System.Convert.ToByte(0));
			Label6.ForeColor = Color.Black;
			Label6.Location = new Point(25, 50);
			Label6.Name = "Label6";
			Label6.Size = new Size(167, 15);
			Label6.TabIndex = 31;
			Label6.Text = "Search For Records Where....";
			// 
			// ToolStrip1
			// 
			ToolStrip1.Items.AddRange(new ToolStripItem[] { btnOK, sepCancel, btnCancel });
			ToolStrip1.Location = new Point(0, 0);
			ToolStrip1.Name = "ToolStrip1";
			ToolStrip1.Size = new Size(631, 25);
			ToolStrip1.TabIndex = 32;
			ToolStrip1.Text = "ToolStrip1";
			// 
			// btnOK
			// 
			btnOK.Font = new Font("Arial", 9.0f, FontStyle.Regular, GraphicsUnit.Point, System.Convert.ToByte(0));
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
			btnCancel.Font = new Font("Arial", 9.0f, FontStyle.Regular, GraphicsUnit.Point, System.Convert.ToByte(0));
			btnCancel.ImageTransparentColor = Color.Magenta;
			btnCancel.Name = "btnCancel";
			btnCancel.Size = new Size(50, 22);
			btnCancel.Text = "Cancel";
			// 
			// btnNone
			// 
			btnNone.Font = new Font("Arial", 8.25f, FontStyle.Regular, GraphicsUnit.Point, System.Convert.ToByte(0));
			btnNone.Image = (Image)resources.GetObject("btnNone.Image");
			btnNone.Location = new Point(466, 28);
			btnNone.Name = "btnNone";
			btnNone.Size = new Size(68, 26);
			btnNone.TabIndex = 34;
			btnNone.Text = "None";
			btnNone.TextImageRelation = TextImageRelation.ImageBeforeText;
			btnNone.UseVisualStyleBackColor = true;
			btnNone.Visible = false;
			// 
			// btnAll
			// 
			btnAll.Font = new Font("Arial", 8.25f, FontStyle.Regular, GraphicsUnit.Point, System.Convert.ToByte(0));
			btnAll.Image = (Image)resources.GetObject("btnAll.Image");
			btnAll.Location = new Point(392, 28);
			btnAll.Name = "btnAll";
			btnAll.Size = new Size(68, 26);
			btnAll.TabIndex = 33;
			btnAll.Text = "All";
			btnAll.TextImageRelation = TextImageRelation.ImageBeforeText;
			btnAll.UseVisualStyleBackColor = true;
			btnAll.Visible = false;
			// 
			// Panel1
			// 
			Panel1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			Panel1.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			Panel1.BackColor = Color.Transparent;
			Panel1.Controls.Add(CheckedListBox1);
			Panel1.Controls.Add(ComboBox1);
			Panel1.Controls.Add(Label1);
			Panel1.Controls.Add(TextBox1);
			Panel1.Location = new Point(22, 68);
			Panel1.Name = "Panel1";
			Panel1.Size = new Size(595, 244);
			Panel1.TabIndex = 35;
			// 
			// CheckedListBox1
			// 
			CheckedListBox1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			CheckedListBox1.BackColor = Color.White;
			CheckedListBox1.CheckOnClick = true;
			CheckedListBox1.ForeColor = Color.Black;
			CheckedListBox1.FormattingEnabled = true;
			CheckedListBox1.Location = new Point(258, 6);
			CheckedListBox1.Name = "CheckedListBox1";
			CheckedListBox1.Size = new Size(322, 164);
			CheckedListBox1.Sorted = true;
			CheckedListBox1.TabIndex = 5;
			// 
			// ComboBox1
			// 
			ComboBox1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			ComboBox1.BackColor = Color.White;
			ComboBox1.ForeColor = Color.Black;
			ComboBox1.FormattingEnabled = true;
			ComboBox1.Location = new Point(258, 6);
			ComboBox1.Name = "ComboBox1";
			ComboBox1.Size = new Size(322, 23);
			ComboBox1.TabIndex = 2;
			// 
			// dlgQryPrompt
			// 
			AutoScaleDimensions = new SizeF(96.0f, 96.0f);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			ClientSize = new Size(631, 324);
			ControlBox = false;
			Controls.Add(Panel1);
			Controls.Add(btnNone);
			Controls.Add(btnAll);
			Controls.Add(ToolStrip1);
			Controls.Add(Label6);
			this.DoubleBuffered = true;
			Font = new Font("Arial", 9.0f);
			Icon = (Icon)resources.GetObject("$this.Icon");
			Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "dlgQryPrompt";
			Text = "Enter Filter Values";
			ToolStrip1.ResumeLayout(false);
			ToolStrip1.PerformLayout();
			Panel1.ResumeLayout(false);
			Panel1.PerformLayout();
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

		internal virtual TextBox TextBox1
		{
			get
			{
				return _TextBox1;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				EventHandler LostFocusEventHandler = TextBox1_LostFocus;
				if (_TextBox1 != null)
				{
					_TextBox1.LostFocus -= LostFocusEventHandler;
				}

				_TextBox1 = value;
				if (_TextBox1 != null)
				{
					_TextBox1.LostFocus += LostFocusEventHandler;
				}
			}
		}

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
				EventHandler ClickEventHandler = btnOK_Click;
				if (_btnOK != null)
				{
					_btnOK.Click -= ClickEventHandler;
				}

				_btnOK = value;
				if (_btnOK != null)
				{
					_btnOK.Click += ClickEventHandler;
				}
			}
		}

		internal virtual ToolStripButton btnCancel
		{
			get
			{
				return _btnCancel;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				EventHandler ClickEventHandler = btnCancel_Click;
				if (_btnCancel != null)
				{
					_btnCancel.Click -= ClickEventHandler;
				}

				_btnCancel = value;
				if (_btnCancel != null)
				{
					_btnCancel.Click += ClickEventHandler;
				}
			}
		}

		internal virtual Button btnNone
		{
			get
			{
				return _btnNone;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_btnNone = value;
			}
		}

		internal virtual Button btnAll
		{
			get
			{
				return _btnAll;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_btnAll = value;
			}
		}

		internal virtual Panel Panel1
		{
			get
			{
				return _Panel1;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_Panel1 = value;
			}
		}

		internal virtual ComboBox ComboBox1
		{
			get
			{
				return _ComboBox1;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_ComboBox1 = value;
			}
		}

		internal virtual CheckedListBox CheckedListBox1
		{
			get
			{
				return _CheckedListBox1;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_CheckedListBox1 = value;
			}
		}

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
