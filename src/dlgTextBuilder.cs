/*
 * Runs a modal dialog where the user builds a text template of bracketed field tokens and sees it
 * filled in from one data row. ShowTextBuilder loads the field names and types and fills the combo
 * box. It then restores the last template saved for the table and key and shows the form, saving
 * the template back only on an OK result. While the form is open, picking a field appends its
 * token, and each key release in the template box re-renders the preview. ShowPreview swaps every
 * "[name]" token for the row's formatted value. The field, type and row state lasts only for one
 * ShowTextBuilder call and is cleared in its finally block.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace BaseCode6;

[DesignerGenerated]
internal class dlgTextBuilder : baseDlg
{
	private IContainer components;

	private string _tblName;

	/// <summary>
	/// Field names split from the pipe-delimited list, kept in the same order as _typs so one index
	/// picks both a field and its type.
	/// </summary>
	private string[] _flds;

	private string[] _typs;

	/// <summary>
	/// Row whose values fill the preview; while null, ShowPreview replaces no tokens and the
	/// preview shows the template as typed.
	/// </summary>
	private DataRow _thisRow;

	[AccessedThroughProperty("ToolTip1")]
	private ToolTip _ToolTip1;

	[AccessedThroughProperty("ToolStrip1")]
	private ToolStrip _ToolStrip1;

	[AccessedThroughProperty("btnOK")]
	private ToolStripButton _btnOK;

	[AccessedThroughProperty("btnCancel")]
	private ToolStripButton _btnCancel;

	[AccessedThroughProperty("TableLayoutPanel1")]
	private TableLayoutPanel _TableLayoutPanel1;

	[AccessedThroughProperty("Label4")]
	private Label _Label4;

	[AccessedThroughProperty("Label2")]
	private Label _Label2;

	[AccessedThroughProperty("lblHelp")]
	private Label _lblHelp;

	[AccessedThroughProperty("Label5")]
	private Label _Label5;

	[AccessedThroughProperty("txt1")]
	private TextBox _txt1;

	[AccessedThroughProperty("cboFields")]
	private ComboBox _cboFields;

	[AccessedThroughProperty("txt0")]
	private TextBox _txt0;

	[AccessedThroughProperty("btnClear")]
	private Button _btnClear;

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
			// Moves the Click handler from the old button to the new one, so assigning the
			// property leaves the handler attached only to the current button.
			EventHandler value2 = btnOK_Click;
			ToolStripButton toolStripButton = _btnOK;
			if (toolStripButton != null)
			{
				toolStripButton.Click -= value2;
			}
			_btnOK = value;
			toolStripButton = _btnOK;
			if (toolStripButton != null)
			{
				toolStripButton.Click += value2;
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
			EventHandler value2 = btnCancel_Click;
			ToolStripButton toolStripButton = _btnCancel;
			if (toolStripButton != null)
			{
				toolStripButton.Click -= value2;
			}
			_btnCancel = value;
			toolStripButton = _btnCancel;
			if (toolStripButton != null)
			{
				toolStripButton.Click += value2;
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

	internal virtual Label lblHelp
	{
		get
		{
			return _lblHelp;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		set
		{
			_lblHelp = value;
		}
	}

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

	internal virtual TextBox txt1
	{
		get
		{
			return _txt1;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		set
		{
			_txt1 = value;
		}
	}

	internal virtual ComboBox cboFields
	{
		get
		{
			return _cboFields;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		set
		{
			EventHandler value2 = cboFields_SelectedIndexChanged;
			ComboBox comboBox = _cboFields;
			if (comboBox != null)
			{
				comboBox.SelectedIndexChanged -= value2;
			}
			_cboFields = value;
			comboBox = _cboFields;
			if (comboBox != null)
			{
				comboBox.SelectedIndexChanged += value2;
			}
		}
	}

	internal virtual TextBox txt0
	{
		get
		{
			return _txt0;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		set
		{
			KeyEventHandler value2 = txt0_KeyUp;
			TextBox textBox = _txt0;
			if (textBox != null)
			{
				textBox.KeyUp -= value2;
			}
			_txt0 = value;
			textBox = _txt0;
			if (textBox != null)
			{
				textBox.KeyUp += value2;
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
			EventHandler value2 = btnClearLines_Click;
			Button button = _btnClear;
			if (button != null)
			{
				button.Click -= value2;
			}
			_btnClear = value;
			button = _btnClear;
			if (button != null)
			{
				button.Click += value2;
			}
		}
	}

	public dlgTextBuilder()
	{
		_tblName = "";
		_flds = null;
		_typs = null;
		_thisRow = null;
		InitializeComponent();
	}

	[DebuggerNonUserCode]
	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	[DebuggerStepThrough]
	private void InitializeComponent()
	{
		components = new Container();
		ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(dlgTextBuilder));
		ToolTip1 = new ToolTip(components);
		ToolStrip1 = new ToolStrip();
		btnOK = new ToolStripButton();
		btnCancel = new ToolStripButton();
		TableLayoutPanel1 = new TableLayoutPanel();
		Label4 = new Label();
		Label2 = new Label();
		lblHelp = new Label();
		cboFields = new ComboBox();
		Label5 = new Label();
		btnClear = new Button();
		txt0 = new TextBox();
		txt1 = new TextBox();
		ToolStrip1.SuspendLayout();
		TableLayoutPanel1.SuspendLayout();
		SuspendLayout();
		ToolStrip1.Items.AddRange(new ToolStripItem[2] { btnOK, btnCancel });
		ToolStrip1.Location = new Point(0, 0);
		ToolStrip1.Name = "ToolStrip1";
		ToolStrip1.Padding = new Padding(0, 0, 14, 0);
		ToolStrip1.Size = new Size(486, 25);
		ToolStrip1.TabIndex = 5;
		ToolStrip1.Text = "ToolStrip1";
		btnOK.Font = new Font("Arial", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
		btnOK.Image = (Image)componentResourceManager.GetObject("btnOK.Image");
		btnOK.ImageTransparentColor = Color.Magenta;
		btnOK.Name = "btnOK";
		btnOK.Size = new System.Drawing.Size(44, 22);
		btnOK.Text = "OK";
		btnCancel.DisplayStyle = ToolStripItemDisplayStyle.Text;
		btnCancel.Font = new Font("Arial", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
		btnCancel.ImageTransparentColor = Color.Magenta;
		btnCancel.Name = "btnCancel";
		btnCancel.Size = new System.Drawing.Size(50, 22);
		btnCancel.Text = "Cancel";
		TableLayoutPanel1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
		TableLayoutPanel1.BackColor = Color.Transparent;
		TableLayoutPanel1.ColumnCount = 4;
		TableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
		TableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
		TableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
		TableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
		TableLayoutPanel1.Controls.Add(Label4, 0, 2);
		TableLayoutPanel1.Controls.Add(Label2, 0, 1);
		TableLayoutPanel1.Controls.Add(lblHelp, 0, 0);
		TableLayoutPanel1.Controls.Add(cboFields, 1, 1);
		TableLayoutPanel1.Controls.Add(Label5, 0, 3);
		TableLayoutPanel1.Controls.Add(btnClear, 2, 1);
		TableLayoutPanel1.Controls.Add(txt0, 1, 2);
		TableLayoutPanel1.Controls.Add(txt1, 1, 3);
		TableLayoutPanel1.Location = new Point(22, 46);
		TableLayoutPanel1.Name = "TableLayoutPanel1";
		TableLayoutPanel1.RowCount = 5;
		TableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 25f));
		TableLayoutPanel1.RowStyles.Add(new RowStyle());
		TableLayoutPanel1.RowStyles.Add(new RowStyle());
		TableLayoutPanel1.RowStyles.Add(new RowStyle());
		TableLayoutPanel1.RowStyles.Add(new RowStyle());
		TableLayoutPanel1.Size = new Size(456, 207);
		TableLayoutPanel1.TabIndex = 0;
		Label4.Anchor = AnchorStyles.Left;
		Label4.Location = new Point(3, 58);
		Label4.Name = "Label4";
		Label4.Size = new System.Drawing.Size(129, 45);
		Label4.TabIndex = 118;
		Label4.Text = "Enter text on either side of any field:";
		Label4.TextAlign = ContentAlignment.MiddleLeft;
		Label2.Anchor = AnchorStyles.Left;
		Label2.AutoSize = true;
		Label2.Location = new Point(3, 33);
		Label2.Name = "Label2";
		Label2.Size = new System.Drawing.Size(90, 15);
		Label2.TabIndex = 117;
		Label2.Text = "Choose a field:";
		lblHelp.Anchor = AnchorStyles.Left;
		lblHelp.AutoSize = true;
		TableLayoutPanel1.SetColumnSpan(lblHelp, 2);
		lblHelp.Font = new Font("Arial", 9f, FontStyle.Bold | FontStyle.Italic, GraphicsUnit.Point, 0);
		lblHelp.Location = new Point(3, 5);
		lblHelp.Name = "lblHelp";
		lblHelp.Size = new System.Drawing.Size(295, 15);
		lblHelp.TabIndex = 114;
		lblHelp.Text = "Choose Fields and Enter Text to Create a Template";
		cboFields.Anchor = AnchorStyles.Left;
		cboFields.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
		cboFields.AutoCompleteSource = AutoCompleteSource.ListItems;
		cboFields.BackColor = Color.White;
		cboFields.DropDownStyle = ComboBoxStyle.DropDownList;
		cboFields.ForeColor = Color.Black;
		cboFields.FormattingEnabled = true;
		cboFields.Location = new Point(138, 29);
		cboFields.Name = "cboFields";
		cboFields.Size = new System.Drawing.Size(212, 23);
		cboFields.TabIndex = 0;
		Label5.Anchor = AnchorStyles.Left;
		Label5.AutoSize = true;
		Label5.Location = new Point(3, 127);
		Label5.Name = "Label5";
		Label5.Size = new System.Drawing.Size(77, 15);
		Label5.TabIndex = 119;
		Label5.Text = "Text Preview:";
		btnClear.Image = (Image)componentResourceManager.GetObject("btnClear.Image");
		btnClear.Location = new Point(356, 28);
		btnClear.Name = "btnClear";
		btnClear.Size = new System.Drawing.Size(26, 26);
		btnClear.TabIndex = 3;
		btnClear.UseVisualStyleBackColor = true;
		txt0.Anchor = AnchorStyles.Left;
		txt0.BackColor = Color.White;
		TableLayoutPanel1.SetColumnSpan(txt0, 2);
		txt0.ForeColor = Color.Black;
		txt0.Location = new Point(138, 60);
		txt0.Multiline = true;
		txt0.Name = "txt0";
		txt0.ScrollBars = ScrollBars.Vertical;
		txt0.Size = new System.Drawing.Size(289, 42);
		txt0.TabIndex = 1;
		txt1.Anchor = AnchorStyles.Left;
		txt1.BackColor = Color.White;
		TableLayoutPanel1.SetColumnSpan(txt1, 2);
		txt1.ForeColor = Color.Black;
		txt1.Location = new Point(138, 108);
		txt1.Multiline = true;
		txt1.Name = "txt1";
		txt1.ScrollBars = ScrollBars.Vertical;
		txt1.Size = new System.Drawing.Size(289, 53);
		txt1.TabIndex = 2;
		base.AutoScaleDimensions = new SizeF(96f, 96f);
		base.AutoScaleMode = AutoScaleMode.Dpi;
		base.ClientSize = new System.Drawing.Size(486, 258);
		Controls.Add(TableLayoutPanel1);
		Controls.Add(ToolStrip1);
		DoubleBuffered = true;
		Font = new Font("Arial", 9f);
		Icon = (Icon)componentResourceManager.GetObject("$this.Icon");
		Margin = new Padding(41, 19, 41, 19);
		MaximizeBox = false;
		MinimizeBox = false;
		base.Name = "dlgTextBuilder";
		StartPosition = FormStartPosition.Manual;
		Text = "Text Builder";
		ToolStrip1.ResumeLayout(false);
		ToolStrip1.PerformLayout();
		TableLayoutPanel1.ResumeLayout(false);
		TableLayoutPanel1.PerformLayout();
		ResumeLayout(false);
		PerformLayout();
	}

	/// <summary>
	/// Position i in fldNames and in fldTypes describes the same field, both '|' separated. dRow is
	/// only read here. _retValue becomes true only when the user confirms with OK.
	/// </summary>
	internal void ShowTextBuilder(ref DataRow dRow, string fldNames, string fldTypes, string tableName, string prefsKey, string caption = "", string defaultValue = "")
	{
		try
		{
			_myName = "dlgTextBuilder.";
			_tblName = tableName;
			_thisRow = dRow;
			_flds = fldNames.Split('|');
			_typs = fldTypes.Split('|');
			if (caption.Length > 0)
			{
				lblHelp.Text = caption;
			}
			ComboBox comboBox = cboFields;
			comboBox.Sorted = true;
			comboBox.Items.Clear();
			// With Sorted set, this empty entry sorts to the top of the list, giving a choice that
			// inserts no token.
			comboBox.Items.Add("");
			string[] array = _flds;
			foreach (string value in array)
			{
				comboBox.Items.Add(value);
			}
			comboBox = null;
			// The stored template is keyed by table name and prefsKey; when none is stored,
			// defaultValue seeds the box.
			txt0.Text = gPrefs.UserPrefRead(_tblName, prefsKey, returnNull: false);
			if (txt0.Text.Length == 0)
			{
				txt0.Text = defaultValue;
			}
			ShowPreview();
			_OKToClose = true;
			_isLoaded = true;
			Form locateMe = this;
			gForms.LocateMe(ref locateMe, bAlwaysCenter: false);
			// ShowDialog blocks until the form closes; only OK saves the template, while the
			// window position below is saved on every path that gets this far.
			if (ShowDialog() == DialogResult.OK)
			{
				gPrefs.UserPrefSave(_tblName, prefsKey, txt0.Text, bAddQuotes: false);
				_retValue = true;
			}
			locateMe = this;
			gForms.LocateMeSave(ref locateMe);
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
			// Runs even after a logged exception, so the dialog keeps no reference to the caller's
			// row or field lists once this call returns.
			_flds = null;
			_typs = null;
			_thisRow = null;
		}
	}

	private void ShowPreview()
	{
		string text = "";
		int num = 0;
		try
		{
			text = txt0.Text;
			int upperBound = _flds.GetUpperBound(0);
			num = 0;
			while (num <= upperBound)
			{
				string text2 = _flds[num];
				// Columns holding arrays are skipped and their tokens stay in the text. An empty
				// value skips formatting but still replaces its token with nothing. For example,
				// "Dear [Name]," with Name = "Smith" becomes "Dear Smith,".
				if (_thisRow != null && !Information.IsArray(RuntimeHelpers.GetObjectValue(_thisRow[text2])))
				{
					string text3 = _thisRow[text2].ToString();
					if (text3.Length > 0)
					{
						text3 = gText.FormatValueForReplacement(text3, _typs[num]);
					}
					// string.Replace with strings matches ordinally, so "[name]" is not replaced
					// for a field called "Name".
					text = text.Replace("[" + _flds[num] + "]", text3);
				}
				checked
				{
					num++;
				}
			}
			// Only trailing '\r' characters are trimmed, so text ending in "\r\n" keeps its final
			// line feed.
			txt1.Text = text.TrimEnd('\r');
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
	/// Empties both the template and the preview; the combo box selection is left as it was.
	/// </summary>
	private void btnClearLines_Click(object sender, EventArgs e)
	{
		txt0.Text = "";
		txt1.Text = "";
	}

	private void cboFields_SelectedIndexChanged(object sender, EventArgs e)
	{
		try
		{
			// This appends on every selection change except to the blank item, which adds nothing.
			// The token is added at the end of the text, not at the caret.
			if (cboFields.Text.Length > 0)
				txt0.Text += "[" + cboFields.Text + "]";
			// Runs on every selection change, including a change to the blank item, so the preview
			// always matches the template.
			ShowPreview();
		}
		catch (Exception ex)
		{
			ProjectData.SetProjectError(ex);
			Exception ex2 = ex;
			gLogs.WriteToLog(ref ex2);
			ProjectData.ClearProjectError();
		}
	}

	private void txt0_KeyUp(object sender, KeyEventArgs e)
	{
		ShowPreview();
	}

	private void btnOK_Click(object sender, EventArgs e)
	{
		TryOKClick();
	}

	private void TryOKClick()
	{
		try
		{
			// Setting DialogResult closes the modal form and hands OK back to ShowTextBuilder,
			// which then saves the template.
			if (ValidateInput())
			{
				_isClosing = true;
				base.DialogResult = DialogResult.OK;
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

	private void btnCancel_Click(object sender, EventArgs e)
	{
		try
		{
			ProjectData.ClearProjectError();
			_isClosing = true;
			// A Cancel result makes ShowTextBuilder skip saving the template and leave _retValue
			// false.
			base.DialogResult = DialogResult.Cancel;
		}
		catch (Exception ex)
		{
			ProjectData.SetProjectError(ex);
			ProjectData.ClearProjectError();
		}
	}

	private bool ValidateInput()
	{
		bool result = false;
		try
		{
			result = true;
		}
		catch (Exception ex)
		{
			ProjectData.SetProjectError(ex);
			Exception ex2 = ex;
			result = false;
			gLogs.WriteToLog(ref ex2, bShowError: false);
			ProjectData.ClearProjectError();
		}
		return result;
	}
}
