/*
 * Builds and runs one input control per table field inside Panel1, with the hidden panel pnlHidden
 * also searched for values. The Add* builders create each control through Place, record its flag
 * and format through Register, and wire its events so that user edits raise this class's events.
 * Values travel as text through GetFieldValue and SetFieldValue, and _settingValue stops change
 * events while code is writing. The page mode and the editor flag together decide which fields can
 * be edited, and ApplyPageMode reapplies this whenever either one changes. Picture fields use the
 * nested ImageField, which holds the image bytes and, when it has a companion field, numbered
 * markers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using Microsoft.VisualBasic;

namespace BaseCode6
{
    internal partial class ctrlFlds
    {
        // ~~~ events: raised by the field controls, handled by objTbl's _cFlds__ methods ~~~
        internal delegate void _TextBoxLostFocusEventHandler(string fieldName, string fieldValue);
        internal event _TextBoxLostFocusEventHandler _TextBoxLostFocus;
        internal delegate void _ComboBoxValueChangedEventHandler(string fieldName, string fieldValue);
        internal event _ComboBoxValueChangedEventHandler _ComboBoxValueChanged;
        internal delegate void _CheckBoxValueChangedEventHandler(string fieldName, bool isChecked);
        internal event _CheckBoxValueChangedEventHandler _CheckBoxValueChanged;
        internal delegate void _CheckedListBoxClickEventHandler(string fieldName, string itemText, bool isChecked);
        internal event _CheckedListBoxClickEventHandler _CheckedListBoxClick;
        internal delegate void _ButtonClickBrowseEventHandler(string fieldName);
        internal event _ButtonClickBrowseEventHandler _ButtonClickBrowse;
        internal delegate void _ButtonClickCustomEventHandler(string fieldName, string buttonText, string fieldValue);
        internal event _ButtonClickCustomEventHandler _ButtonClickCustom;
        internal delegate void _ButtonClickColorEventHandler(string fieldName, string fieldValue);
        internal event _ButtonClickColorEventHandler _ButtonClickColor;
        internal delegate void _ListBoxDoubleClickEventHandler(string fieldName, string itemText);
        internal event _ListBoxDoubleClickEventHandler _ListBoxDoubleClick;
        internal delegate void _RequestAddAttachmentsEventHandler(string fieldName);
        internal event _RequestAddAttachmentsEventHandler _RequestAddAttachments;
        internal delegate void _RequestRTFDataUpdatedEventHandler(string fieldName, string rtfText);
        internal event _RequestRTFDataUpdatedEventHandler _RequestRTFDataUpdated;
        internal delegate void _RequestDefaultValueEventHandler(string fieldName);
        internal event _RequestDefaultValueEventHandler _RequestDefaultValue;
        internal delegate void _DefaultValueChangedEventHandler(string fieldName, string fieldValue);
        internal event _DefaultValueChangedEventHandler _DefaultValueChanged;
        internal delegate void _RequestLinkListButtonClickEventHandler(string fieldName);
        internal event _RequestLinkListButtonClickEventHandler _RequestLinkListButtonClick;
        internal delegate void _RequestRefreshAddEditItemEventHandler(string fieldName, string fieldValue);
        internal event _RequestRefreshAddEditItemEventHandler _RequestRefreshAddEditItem;
        internal delegate void _RequestRefreshListEventHandler(string fieldName);
        internal event _RequestRefreshListEventHandler _RequestRefreshList;
        internal delegate void _RequestSendEmailEventHandler(string emailAddress);
        internal event _RequestSendEmailEventHandler _RequestSendEmail;
        internal delegate void _ScannerTXTFileInfoChangedEventHandler(string fieldName, string fieldValue);
        internal event _ScannerTXTFileInfoChangedEventHandler _ScannerTXTFileInfoChanged;
        internal delegate void _RequestOpenWebsiteEventHandler(string webAddress);
        internal event _RequestOpenWebsiteEventHandler _RequestOpenWebsite;
        internal delegate void _ImageChangedEventHandler(bool imageCleared, string fieldName);
        internal event _ImageChangedEventHandler _ImageChanged;
        /// <summary>
        /// markerNumber is passed by reference; RaiseMarker hands in a string built from the
        /// marker's number.
        /// </summary>
        internal delegate void _ImageMarkerUpdatedEventHandler(ref string markerNumber, bool newMarker, bool markerDeleted, string fieldName);
        internal event _ImageMarkerUpdatedEventHandler _ImageMarkerUpdated;
        /// <summary>
        /// The handler writes its completion into foundValue; TypeAhead uses it only when it
        /// extends the typed text.
        /// </summary>
        internal delegate void _TextBoxLookupTypeaheadValueEventHandler(string fieldName, string typedText, ref string foundValue);
        internal event _TextBoxLookupTypeaheadValueEventHandler _TextBoxLookupTypeaheadValue;

        // ~~~ designer controls ~~~
        internal Panel Panel1;
        /// <summary>
        /// FindMyControl searches this panel as well, so its controls still answer
        /// Get/SetFieldValue; ApplyPageMode skips them because their parent is not Panel1.
        /// </summary>
        internal Panel pnlHidden;
        /// <summary>
        /// Filled by AddOptionButtons; an item whose Tag is true is enabled on Opening only for
        /// editors.
        /// </summary>
        internal ContextMenuStrip mnuOpts;
        internal Button btnOpts;
        internal Button btnHelp;            // templates: their sizes are used for the field buttons
        /// <summary>
        /// Only its width is used, as the width of the buttons placed beside fields.
        /// </summary>
        internal Button btnCustomFront;
        internal Button btnAttPreview;

        // ~~~ layout and state ~~~
        private int _defaultHt = 21;
        private int _defaultTop = 8;
        private int _defaultGap = 4;
        private int _defaultLeft = 8;
        private int _minCtrlWidth;
        private int _minimumWidth;
        /// <summary>
        /// Largest right edge among the placed controls; Place and AddOptionButtons only ever raise
        /// it.
        /// </summary>
        internal int LastCtrlRight;
        private List<string> _visFlds = new List<string>();
        private List<string> _visLbls = new List<string>();
        private List<string> _visSecs = new List<string>();
        private List<string> _requiredFields = new List<string>();
        private string _coloredFields = "";
        /// <summary>
        /// Name of the first registered field, replaced when its control can no longer be found.
        /// </summary>
        private string _firstVisibleField = "";
        private bool _isLoaded;
        /// <summary>
        /// These four attachment field names are read by AttachmentImagePreview.
        /// </summary>
        private string _attachFld = "";
        private string _attachFldFile = "";
        private string _attachFldComp = "";
        private string _attachFldImg = "";
        private bool _attachFunctionsOK;
        /// <summary>
        /// One empty menu shared by every read-only text box, in place of the text box's own edit
        /// menu.
        /// </summary>
        private ContextMenuStrip _blankContextMenu;
        private Button _btnPreview;

        // control flag and format of each field control, by field name
        private readonly Dictionary<string, string> _fldFlags = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, string> _fldFmts = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        private string _pageMode = "none";
        private bool _isEditor = true;
        private bool _settingValue;          // true while values are set in code, so no change events are raised
        private bool _showingFieldNames;
        /// <summary>
        /// Text length seen by the last TextChanged, and set again on Enter; TypeAhead compares
        /// against it to tell typing from deleting.
        /// </summary>
        private int _lastTypedLen;

        internal string TableName { get; set; } = "";
        internal Color RequiredBackColor { get; set; } = Color.Empty;
        internal bool RequiredFieldsBold { get; set; }
        internal string CustomFieldColor { get; set; } = "";
        /// <summary>
        /// When true, Register's KeyDown handler moves focus on Enter.
        /// </summary>
        internal bool EnterToTabDown { get; set; }
        internal bool IsShowingFieldNames => _showingFieldNames;

        /// <summary>Pipe list of the fields shown in CustomFieldColor.</summary>
        internal string CustomColoredFields
        {
            // A null value is stored and read back as "".
            get { return _coloredFields ?? ""; }
            set { _coloredFields = value ?? ""; }
        }

        internal bool IsEditor
        {
            get { return _isEditor; }
            // Setting this reapplies read-only states and colours at once.
            set { _isEditor = value; ApplyPageMode(); }
        }

        /// <summary>"none" shows the record read-only; "add" and "edit" open the fields that are not "-ro".</summary>
        internal string PageModeCurrent
        {
            get { return _pageMode; }
            // A null value becomes "none", which shows every field read-only.
            set { _pageMode = value ?? "none"; ApplyPageMode(); }
        }

        internal void SetPageMode(string pageMode, bool isEditor)
        {
            // The field is set directly, not through IsEditor, so ApplyPageMode runs once, through
            // PageModeCurrent.
            _isEditor = isEditor;
            PageModeCurrent = pageMode;
        }

        public ctrlFlds()
        {
            Panel1 = new Panel { Name = "Panel1", Location = new Point(0, 0), Height = 100 };
            pnlHidden = new Panel { Name = "pnlHidden", Visible = false, Size = new Size(40, 40) };
            mnuOpts = new ContextMenuStrip();
            // Items whose Tag is not a true bool are left as they are.
            mnuOpts.Opening += (s, e) =>
            {
                foreach (ToolStripItem mi in mnuOpts.Items)
                    if (mi.Tag is bool editorOnly && editorOnly) mi.Enabled = _isEditor;
            };
            // Hidden until AddOptionButtons fills the menu; a click drops the menu just below the
            // button.
            btnOpts = new Button { Name = "btnOpts", Text = "Options \u25BC", Size = new Size(96, 24), Visible = false, TabStop = false };
            btnOpts.Click += (s, e) => mnuOpts.Show(btnOpts, new Point(0, btnOpts.Height));
            Panel1.Controls.Add(btnOpts);
            // The three template buttons are added to the control but stay hidden.
            btnHelp = new Button { Name = "btnHelp", Size = new Size(22, _defaultHt), Visible = false };
            btnCustomFront = new Button { Name = "btnCustomFront", Size = new Size(24, _defaultHt), Visible = false };
            btnAttPreview = new Button { Name = "btnAttPreview", Size = new Size(96, 23), Visible = false };
            Controls.AddRange(new Control[] { Panel1, pnlHidden, btnHelp, btnCustomFront, btnAttPreview });
            Size = new Size(400, 300);
        }

        // Panel1 takes the control's width at once, also while it is hidden during a rebuild
        // (hidden controls take no part in docking), because the layout reads Panel1.Width.
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            if (Panel1 != null) Panel1.Width = ClientSize.Width;
        }

        // ~~~ finding and selecting ~~~
        internal Control FindMyControl(string fieldName)
        {
            // A null or empty name gives null.
            if (string.IsNullOrEmpty(fieldName)) return null;
            // Panel1 is searched first, then pnlHidden; only direct children are checked, and the
            // first case-insensitive name match wins. Labels and buttons carry prefixes (lbl,
            // btnHlp, btnR...) so they do not clash with field names.
            foreach (Control c in Panel1.Controls)
                if (string.Equals(c.Name, fieldName, StringComparison.OrdinalIgnoreCase)) return c;
            foreach (Control c in pnlHidden.Controls)
                if (string.Equals(c.Name, fieldName, StringComparison.OrdinalIgnoreCase)) return c;
            return null;
        }

        internal void SelectControlByFieldName(string fieldName)
        {
            try
            {
                Control c = FindMyControl(fieldName);
                // For a picture the inner PictureBox is the one focused, not the framing panel.
                if (c is ImageField img) c = img.Pic;
                if (c == null) return;
                // When the control cannot take focus this way, it is made the form's active
                // control if the form contains it.
                if (c.CanSelect) c.Select();
                else if (ParentForm != null && ParentForm.Contains(c)) ParentForm.ActiveControl = c;
            }
            catch (Exception ex)
            {
                // WriteToLog takes its exception by ref, so the caught one goes through a local.
                Exception e = ex;
                gLogs.WriteToLog(ref e, false);
            }
        }

        // ~~~ values ~~~
        /// <summary>The field's value as text: "Yes"/"No" for check boxes, RTF for rich text, lines for lists, "" for pictures.</summary>
        internal string GetFieldValue(string fieldName)
        {
            Control c = FindMyControl(fieldName);
            // CheckedListBox comes before ListBox because it derives from it. For example, checked
            // items "Red" and "Blue" give "Red|Blue", while a plain list joins all of its items
            // with CRLF.
            switch (c)
            {
                case null: return "";
                case ImageField _: return "";
                case CheckBox cb: return cb.Checked ? "Yes" : "No";
                // An empty rich text box gives "" rather than an empty RTF document.
                case RichTextBox r: return r.TextLength == 0 ? "" : r.Rtf;
                case CheckedListBox cl:
                    var chk = new List<string>();
                    foreach (object o in cl.CheckedItems) chk.Add(o.ToString());
                    return string.Join("|", chk);
                case ListBox lb:
                    var items = new List<string>();
                    foreach (object o in lb.Items) items.Add(o.ToString());
                    return string.Join("\r\n", items);
                default: return c.Text;
            }
        }

        /// <summary>
        /// Shows a value in the field's control. fieldFormat ("n2", "d", ...) formats it; when empty the
        /// field's own format is used. A picture field takes image bytes, a file path, or ""/DBNull to clear.
        /// </summary>
        internal void SetFieldValue(object fieldValue, string fieldName, string fieldFormat = "")
        {
            Control c = FindMyControl(fieldName);
            if (c == null) return;
            // The previous flag is restored in finally, so a nested call, such as FillComboListBox
            // calling this, does not clear it early.
            bool wasSetting = _settingValue;
            _settingValue = true;
            try
            {
                if (c is ImageField img)
                {
                    // Picture fields skip formatting; the return still runs the finally block.
                    img.SetData(fieldValue);
                    return;
                }
                // TryGetValue sets fieldFormat to null when no format is registered, which the ??
                // "" then covers.
                if (string.IsNullOrEmpty(fieldFormat)) _fldFmts.TryGetValue(fieldName, out fieldFormat);
                string v = FormatValue(fieldValue, fieldFormat ?? "");
                switch (c)
                {
                    case CheckBox cb:
                        // "Yes", "1", "-1" and "true" in any case check the box; anything else,
                        // such as "", clears it. A bool true formats as "True" and so checks it.
                        cb.Checked = v == "Yes" || v == "1" || v.Equals("true", StringComparison.OrdinalIgnoreCase) || v == "-1";
                        break;
                    case RichTextBox r:
                        // Text starting with the RTF header loads as RTF; other text loads as
                        // plain text.
                        if (v.StartsWith("{\\rtf")) r.Rtf = v; else r.Text = v;
                        break;
                    case CheckedListBox cl:
                        // Values not yet in the list are added, then each item is checked exactly
                        // when its text is in the value, case-sensitively. For example, items A
                        // and B with the value "B|C" add C, check B and C, and clear A.
                        var sel = new List<string>(v.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries));
                        foreach (string s in sel) if (!cl.Items.Contains(s)) cl.Items.Add(s);
                        for (int i = 0; i < cl.Items.Count; i++) cl.SetItemChecked(i, sel.Contains(cl.Items[i].ToString()));
                        break;
                    case ListBox lb:
                        lb.Items.Clear();
                        // Replaces the whole list with one item per line; blank lines are dropped.
                        foreach (string s in v.Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries)) lb.Items.Add(s);
                        break;
                    default:
                        c.Text = v;
                        break;
                }
                // a marker list field repaints the picture it belongs to
                foreach (Control p in Panel1.Controls)
                    if (p is ImageField im && string.Equals(im.MarkerField, fieldName, StringComparison.OrdinalIgnoreCase)) im.Pic.Invalidate();
            }
            catch (Exception ex)
            {
                Exception e = ex;
                gLogs.WriteToLog(ref e, false);
            }
            finally
            {
                _settingValue = wasSetting;
            }
        }

        /// <summary>The picture field's image bytes, or null when it holds no picture.</summary>
        internal byte[] GetFieldImage(string fieldName)
        {
            return FindMyControl(fieldName) is ImageField img ? img.Data : null;
        }

        /// <summary>Shows image bytes (or a file path) in a picture field; null or DBNull clears it.</summary>
        internal void SetFieldImage(string fieldName, object imageData)
        {
            SetFieldValue(imageData, fieldName, "");
        }

        private static string FormatValue(object value, string fmt)
        {
            // Null and DBNull become "".
            if (value == null || value is DBNull) return "";
            if (value is DateTime dt)
                return dt.TimeOfDay.Ticks == 0 || fmt == "d" ? dt.ToShortDateString() : dt.ToString("g");
            string v = value.ToString();
            // Lowered so that "N2" and "C2" work like "n2".
            fmt = fmt.ToLower();
            // A two-character n or c format with a digit applies to numeric text; for example
            // "3.14159" with "n2" gives "3.14" through F2. A c format also uses F and adds no
            // currency symbol.
            if (v.Length > 0 && fmt.Length == 2 && (fmt[0] == 'n' || fmt[0] == 'c') && char.IsDigit(fmt[1]) && Information.IsNumeric(v))
                return Convert.ToDouble(v).ToString("F" + fmt[1]);
            // With format "d", text that parses as a date is reduced to the short date; any other
            // value passes through unchanged.
            if (fmt == "d" && Information.IsDate(v)) return Convert.ToDateTime(v).ToShortDateString();
            return v;
        }

        /// <summary>Fills a combo box or list with the items of listItems, keeping the value it shows.</summary>
        internal void FillComboListBox(ArrayList listItems, string fieldName, bool useColors, bool addBlank)
        {
            Control c = FindMyControl(fieldName);
            if (c == null || listItems == null) return;
            bool wasSetting = _settingValue;
            _settingValue = true;
            try
            {
                if (c is ComboBox cbo)
                {
                    // The shown text is kept and restored after refilling, even when it is not
                    // among the new items.
                    string cur = cbo.Text;
                    cbo.BeginUpdate();
                    cbo.Items.Clear();
                    // The optional blank entry goes first; empty strings from listItems and
                    // duplicates are skipped.
                    if (addBlank) cbo.Items.Add("");
                    foreach (object o in listItems)
                    {
                        string s = Convert.ToString(o);
                        if (s.Length > 0 && !cbo.Items.Contains(s)) cbo.Items.Add(s);
                    }
                    cbo.EndUpdate();
                    cbo.Text = cur;
                }
                else if (c is ListBox lb)
                {
                    // Read before clearing; only a CheckedListBox gets its checks reapplied,
                    // through SetFieldValue, which also adds back checked values that are missing
                    // from the new items.
                    string cur = GetFieldValue(fieldName);
                    lb.Items.Clear();
                    foreach (object o in listItems) lb.Items.Add(Convert.ToString(o));
                    if (lb is CheckedListBox) SetFieldValue(cur, fieldName, "");
                }
            }
            catch (Exception ex)
            {
                Exception e = ex;
                gLogs.WriteToLog(ref e, false);
            }
            finally
            {
                _settingValue = wasSetting;
            }
        }

        // ~~~ picture markers (companion field <image field>_M holds "number,x,y;number,x,y" in image pixels) ~~~
        internal void SetImageMarkers(string markerText, string fieldName)
        {
            if (FindMyControl(fieldName) is ImageField img)
            {
                // A null marker text becomes "".
                img.MarkerText = markerText ?? "";
                img.Pic.Invalidate();
            }
        }

        internal string GetImageMarkers(string fieldName)
        {
            return FindMyControl(fieldName) is ImageField img ? img.MarkerText : "";
        }

        internal void AddMarker(string fieldName, int markerNo, int x, int y)
        {
            if (FindMyControl(fieldName) is ImageField img)
            {
                var list = ParseMarkers(img.MarkerText);
                // Any marker with the same number is removed first, so re-adding a number moves it
                // to the end of the list with its new point.
                list.RemoveAll(m => m[0] == markerNo);
                list.Add(new[] { markerNo, x, y });
                img.MarkerText = JoinMarkers(list);
                img.Pic.Invalidate();
            }
        }

        private static List<int[]> ParseMarkers(string text)
        {
            var list = new List<int[]>();
            // Accepts ';', '|', CR or LF between markers. Entries with fewer than three parts or
            // with unparsable numbers are skipped, and coordinates are parsed as invariant floats
            // and rounded. For example "1,10.6,20;bad" gives [1,11,20]; Math.Round's default
            // rounds 10.5 to 10.
            foreach (string part in (text ?? "").Split(new[] { ';', '|', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] a = part.Split(',');
                if (a.Length >= 3 && int.TryParse(a[0].Trim(), out int n)
                    && double.TryParse(a[1].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out double x)
                    && double.TryParse(a[2].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out double y))
                    list.Add(new[] { n, (int)Math.Round(x), (int)Math.Round(y) });
            }
            return list;
        }

        private static string JoinMarkers(List<int[]> list)
        {
            var parts = new List<string>();
            foreach (int[] m in list) parts.Add(m[0] + "," + m[1] + "," + m[2]);
            // Written back with ';', whichever separator the text was read with.
            return string.Join(";", parts);
        }

        // ~~~ page mode, colours, field names ~~~
        private static bool IsReadOnlyFlag(string flag)
        {
            // "txt-ro" and "txt-ro-btn" are read-only flags; "txt-rox" is not.
            return flag.EndsWith("-ro") || flag.Contains("-ro-");
        }

        private bool IsFieldEditable(string fieldName)
        {
            // A field is editable only for an editor in add or edit mode, and only when its
            // registered flag is not read-only. A field with no registered flag counts as editable
            // in those modes.
            return _isEditor && (_pageMode == "add" || _pageMode == "edit")
                && !(_fldFlags.TryGetValue(fieldName, out string flag) && IsReadOnlyFlag(flag));
        }

        private static Color ParseColor(string value)
        {
            try
            {
                if (string.IsNullOrEmpty(value)) return Color.Empty;
                // Integer text is taken as ARGB, and other text as an HTML colour name or #RRGGBB;
                // text that fails to parse gives Color.Empty.
                if (int.TryParse(value, out int argb)) return Color.FromArgb(argb);
                return ColorTranslator.FromHtml(value);
            }
            catch (Exception)
            {
                return Color.Empty;
            }
        }

        private void ApplyPageMode()
        {
            try
            {
                Color custom = ParseColor(CustomFieldColor);
                // Wrapping in pipes matches whole names only: "|Qty|" is not found in "|Qty2|".
                string colored = "|" + CustomColoredFields + "|";
                foreach (KeyValuePair<string, string> kv in _fldFlags)
                {
                    Control c = FindMyControl(kv.Key);
                    if (c == null || c.Parent != Panel1) continue;
                    bool ro = !IsFieldEditable(kv.Key);
                    switch (c)
                    {
                        // A read-only text box keeps its text selectable. Combo boxes and checked
                        // lists are disabled, check boxes stop toggling on click, and pictures
                        // disable their Load and Clear buttons.
                        case TextBoxBase t: t.ReadOnly = ro; break;
                        case ComboBox cb: cb.Enabled = !ro; break;
                        case CheckBox ck: ck.AutoCheck = !ro; break;
                        case CheckedListBox cl: cl.Enabled = !ro; break;
                        case ImageField img: img.SetReadOnly(ro); break;
                    }
                    if (c is TextBoxBase || c is ComboBox || c is ListBox)
                    {
                        // Read-only fields get the Control colour and editable ones the Window
                        // colour. The required colour overrides only on editable fields, and the
                        // custom colour overrides on all of them.
                        Color back = ro ? SystemColors.Control : SystemColors.Window;
                        if (!ro && _requiredFields.Contains(kv.Key) && !RequiredBackColor.IsEmpty) back = RequiredBackColor;
                        if (!custom.IsEmpty && colored.Contains("|" + kv.Key + "|")) back = custom;
                        c.BackColor = back;
                    }
                }
                // the buttons beside the fields work while editing (also beside "-ro" fields); help stays available
                bool editing = _isEditor && (_pageMode == "add" || _pageMode == "edit");
                // FieldButton gives every field button its field name as a string Tag, so only
                // those change here; help buttons and the untagged btnOpts keep their state.
                foreach (Control b in Panel1.Controls)
                    if (b is Button && b.Tag is string && !b.Name.StartsWith("btnHlp")) b.Enabled = editing;
            }
            catch (Exception ex)
            {
                Exception e = ex;
                gLogs.WriteToLog(ref e, false);
            }
        }

        /// <summary>Shows each field's database name in place of its label, or the label again.</summary>
        internal void ShowFieldNames(bool show)
        {
            _showingFieldNames = show;
            foreach (Control c in Panel1.Controls)
            {
                // Labels are named "lbl" plus the field, so Substring(3) is the field name, and
                // Tag holds the label text. Section labels have no Tag and stay as they are.
                if (c is Label && c.Name.StartsWith("lbl") && c.Tag is string lbl) c.Text = show ? c.Name.Substring(3) : lbl;
                else if (c is CheckBox && c.Tag is string ckLbl) c.Text = show ? c.Name : ckLbl;
            }
        }

        // ~~~ builders called by InitializeFieldControl ~~~
        private T Place<T>(T c, string name, int left, int top, int width, int height, int tabIndex) where T : Control
        {
            c.Name = name;
            // Width is at least 10 and the tab index at least 0; LastCtrlRight still grows with
            // the requested width.
            c.SetBounds(left, top, Math.Max(width, 10), height);
            c.TabIndex = Math.Max(tabIndex, 0);
            c.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            Panel1.Controls.Add(c);
            if (left + width > LastCtrlRight) LastCtrlRight = left + width;
            return c;
        }

        /// <summary>Records a field's input control: its flag, its format, and the first field to focus.</summary>
        private void Register(string fieldName, string controlFlag, string fieldFormat, Control c)
        {
            // A later registration under the same name replaces the flag and format.
            _fldFlags[fieldName] = controlFlag;
            _fldFmts[fieldName] = fieldFormat ?? "";
            // Set only when there is no first field yet or its control is gone.
            if (_firstVisibleField.Length == 0 || FindMyControl(_firstVisibleField) == null) _firstVisibleField = fieldName;
            c.KeyDown += (s, e) =>
            {
                // Enter moves focus forward, wrapping around and into nested controls, except in
                // multi-line text boxes, where Enter stays a new line. SuppressKeyPress keeps the
                // key from reaching the control.
                if (EnterToTabDown && e.KeyCode == Keys.Enter && !(c is TextBoxBase t && t.Multiline))
                {
                    SelectNextControl(c, true, true, true, true);
                    e.SuppressKeyPress = true;
                }
            };
        }

        private Button FieldButton(string name, string text, string fieldName, int left, int top, int width, int tabIndex, Action onClick)
        {
            // The string Tag marks it for ApplyPageMode; it takes the control's font name at
            // 8.25pt, the field height, and no tab stop.
            var b = Place(new Button { Text = text, TabStop = false, Tag = fieldName, Font = new Font(Font.Name, 8.25f) }, name, left, top, width, _defaultHt, tabIndex);
            b.Click += (s, e) => onClick();
            return b;
        }

        private void AddLabelNew(string fieldName, string labelText, int top, int left, bool largerLabel)
        {
            // Reuses a label of the same name, found case-insensitively, so a rebuild does not add
            // a second one.
            var lbl = Panel1.Controls["lbl" + fieldName] as Label ?? new Label();
            bool bold = largerLabel || (RequiredFieldsBold && _requiredFields.Contains(fieldName));
            lbl.Name = "lbl" + fieldName;
            lbl.Tag = labelText;
            lbl.Text = _showingFieldNames ? fieldName : labelText;
            lbl.AutoSize = true;
            // Placed 3 pixels down to line the text up with the field beside it.
            lbl.Location = new Point(left, top + 3);
            lbl.Font = new Font(Panel1.Font, bold ? FontStyle.Bold : FontStyle.Regular);
            if (lbl.Parent == null) Panel1.Controls.Add(lbl);
        }

        private void AddSectionLabel(int j, string labelText, int height, int width, int top, int left)
        {
            // a "-@" suffix carries the format letters: b bold, i italic, u underline
            string fmt = "";
            // The last "-@" splits the text; for example "Details-@bu" shows "Details" in bold
            // underline.
            int p = labelText.LastIndexOf("-@");
            if (p >= 0)
            {
                fmt = labelText.Substring(p + 2).ToLower();
                labelText = labelText.Substring(0, p);
            }
            FontStyle st = FontStyle.Regular;
            if (fmt.Contains("b")) st |= FontStyle.Bold;
            if (fmt.Contains("i")) st |= FontStyle.Italic;
            if (fmt.Contains("u")) st |= FontStyle.Underline;
            Place(new Label { Text = labelText, AutoSize = false, TextAlign = ContentAlignment.MiddleLeft, ForeColor = Color.Navy, Font = new Font(Panel1.Font, st) },
                  "sec" + j + "_" + top, left, top, width, height, 0);
        }

        private void AddOptionButtons(ref int yPos, int maxFldLength, int maxAllowedLabelLength, string optionBtns)
        {
            // "-" is a separator; a trailing "+" or "/" marks an option for editors only
            mnuOpts.Items.Clear();
            // For example "Print|-|Delete+" gives Print, a separator, and Delete for editors only.
            // Empty entries are skipped.
            foreach (string raw in optionBtns.Split('|'))
            {
                string txt = raw.Trim();
                if (txt.Length == 0) continue;
                if (txt == "-")
                {
                    mnuOpts.Items.Add(new ToolStripSeparator());
                    continue;
                }
                var mi = new ToolStripMenuItem(txt.TrimEnd('+', '/')) { Tag = txt.EndsWith("+") || txt.EndsWith("/") };
                // Raises the custom-button event with no field name and the item's shown text,
                // with the + or / already removed.
                mi.Click += (s, e) => _ButtonClickCustom?.Invoke("", ((ToolStripItem)s).Text, "");
                mnuOpts.Items.Add(mi);
            }
            btnOpts.Location = new Point(maxAllowedLabelLength, yPos);
            btnOpts.Visible = true;
            btnOpts.BringToFront();
            if (btnOpts.Right > LastCtrlRight) LastCtrlRight = btnOpts.Right;
            // Moves yPos below the button so the next row starts under it.
            yPos = yPos + btnOpts.Height + _defaultGap;
        }

        private void AddHelpButton(string fieldName, int left, int top, int tabIndex)
        {
            // At most one help button per field, placed left of the field with a 2-pixel gap.
            if (Panel1.Controls["btnHlp" + fieldName] != null) return;
            FieldButton("btnHlp" + fieldName, "?", fieldName, left - btnHelp.Width - 2, top, btnHelp.Width, tabIndex,
                        () => _ButtonClickCustom?.Invoke(fieldName, "help", GetFieldValue(fieldName)));
        }

        private void AddCommentButton(string fieldName, int left, int top, int tabIndex)
        {
            if (Panel1.Controls["btnCmt" + fieldName] != null) return;
            int x = left - btnHelp.Width - 2;
            // Shifts one more button width left past an existing help button: with width 22 and
            // left 120, help sits at 96 and the comment button at 72.
            if (Panel1.Controls["btnHlp" + fieldName] != null) x = x - btnHelp.Width - 2;
            FieldButton("btnCmt" + fieldName, "\u2026", fieldName, x, top, btnHelp.Width, tabIndex,
                        () => _ButtonClickCustom?.Invoke(fieldName, "comment", GetFieldValue(fieldName)));
        }

        private void AddTextBox(string controlFlag, string fieldType, string fieldName, string fieldFormat, int height, int width, int top, int left, int tabIndex, string fieldButtons, bool gridMultiField)
        {
            // Multi-line when taller than 25 pixels, or when the flag starts with txt-m or
            // txt-script.
            bool multi = height > _defaultHt + 4 || controlFlag.StartsWith("txt-m") || controlFlag.StartsWith("txt-script");
            bool plusBtn = controlFlag.Contains("btn+");
            // Button text comes from fieldButtons, else "+" for btn+ flags, else an ellipsis.
            string btnText = fieldButtons.Length > 0 ? fieldButtons : (plusBtn ? "+" : "\u2026");
            int bw = btnCustomFront.Width;
            int rightBtnW = 0;
            TextBox t = null;
            // The lambda reads t when clicked, so it sees the text box created below, after the
            // buttons.
            Action custom = () =>
            {
                if (plusBtn) _RequestDefaultValue?.Invoke(fieldName);
                else _ButtonClickCustom?.Invoke(fieldName, btnText, t.Text);
            };
            // A right-hand button narrows the text box by its width plus 2; -browse takes
            // precedence over -btn.
            if (controlFlag.Contains("-btn") || controlFlag.Contains("-browse"))
            {
                rightBtnW = bw + 2;
                if (controlFlag.Contains("-browse"))
                    FieldButton("btnBrw" + fieldName, "\u2026", fieldName, left + width - bw, top, bw, tabIndex, () => _ButtonClickBrowse?.Invoke(fieldName));
                else
                    FieldButton("btnR" + fieldName, btnText, fieldName, left + width - bw, top, bw, tabIndex, custom);
            }
            if (controlFlag.Contains("-lbtn"))
                FieldButton("btnL" + fieldName, btnText, fieldName, left - bw - 2, top, bw, tabIndex, custom);
            if (controlFlag.Contains("-clr"))
                FieldButton("btnClr" + fieldName, "\u25A0", fieldName, left - bw - 2, top, bw, tabIndex, () => _ButtonClickColor?.Invoke(fieldName, t.Text));

            t = Place(new TextBox { Multiline = multi, WordWrap = multi, AcceptsReturn = multi, ScrollBars = multi ? ScrollBars.Vertical : ScrollBars.None },
                      fieldName, left, top, width - rightBtnW, height, tabIndex);
            string ft = (fieldType ?? "").ToUpper();
            // Numeric column types are right-aligned, such as an INT or MONEY field.
            if (ft == "INT" || ft == "BIGINT" || ft == "NUMERIC" || ft == "DECIMAL" || ft == "MONEY" || ft == "FLOAT") t.TextAlign = HorizontalAlignment.Right;
            if (controlFlag.StartsWith("txt-alert"))
            {
                t.Font = new Font(Panel1.Font.Name, Panel1.Font.Size + 1, FontStyle.Bold);
                t.ForeColor = Color.DarkRed;
            }
            // Read-only fields get the shared empty menu.
            if (IsReadOnlyFlag(controlFlag)) t.ContextMenuStrip = _blankContextMenu ?? (_blankContextMenu = new ContextMenuStrip());
            Register(fieldName, controlFlag, fieldFormat, t);

            // Tag keeps the text on entry so Leave can tell whether it changed.
            t.Enter += (s, e) => { t.Tag = t.Text; _lastTypedLen = t.TextLength; };
            t.Leave += (s, e) =>
            {
                // A non-editable field raises nothing. Otherwise lost focus is always raised,
                // after the script and default-value events that need an actual change.
                if (!IsFieldEditable(fieldName)) return;
                bool changed = !Equals(t.Tag, t.Text);
                if (changed && controlFlag.Contains("script")) _ScannerTXTFileInfoChanged?.Invoke(fieldName, t.Text);
                if (changed && plusBtn) _DefaultValueChanged?.Invoke(fieldName, t.Text);
                _TextBoxLostFocus?.Invoke(fieldName, t.Text);
            };
            t.DoubleClick += (s, e) =>
            {
                string v = t.Text.Trim();
                if (v.Length == 0 || v.Contains(" ") || v.Contains("\n")) return;
                if (v.Contains("@") && v.Contains(".")) _RequestSendEmail?.Invoke(v);
                else if (v.StartsWith("http", StringComparison.OrdinalIgnoreCase) || v.StartsWith("www.", StringComparison.OrdinalIgnoreCase)) _RequestOpenWebsite?.Invoke(v);
            };
            // Type-ahead runs only in single-line boxes.
            if (!multi) t.TextChanged += (s, e) => TypeAhead(t);
        }

        /// <summary>Completes what the user types from the field's type-ahead list, leaving the added part selected.</summary>
        private void TypeAhead(TextBox t)
        {
            string typed = t.Text;
            int prev = _lastTypedLen;
            // The length is recorded before any early return, so deletions and code writes keep
            // the count current.
            _lastTypedLen = typed.Length;
            if (_settingValue || t.ReadOnly || !t.Focused || _TextBoxLookupTypeaheadValue == null) return;
            // Completes only when the text grew and the caret is at its end. Deleting an offered
            // tail leaves the text no longer than before, so it is not offered again.
            if (typed.Length == 0 || typed.Length <= prev || t.SelectionStart != typed.Length) return;
            string found = "";
            _TextBoxLookupTypeaheadValue(t.Name, typed, ref found);
            if (found != null && found.Length > typed.Length && found.StartsWith(typed, StringComparison.OrdinalIgnoreCase))
            {
                _settingValue = true;
                // The typed part keeps the user's case and only the rest comes from the lookup.
                // For example, "abc" with the lookup "abcdef" shows "abcdef" with "def" selected.
                t.Text = typed + found.Substring(typed.Length);
                t.Select(typed.Length, t.TextLength - typed.Length);
                // Setting Text re-enters TypeAhead through TextChanged, which returns at once
                // because _settingValue is true.
                _settingValue = false;
                // Reset to the typed length, so typing one more letter over the selection, such as
                // "abcd" after 3, counts as growth again.
                _lastTypedLen = typed.Length;
            }
        }

        private void AddComboBoxField(string fieldName, int width, int top, int left, int tabIndex, bool allowAdd, bool isRefresh, bool refreshNoBlank, bool withButton, bool gridMultiField)
        {
            // A side button narrows the combo box by its width plus 2.
            int bw = withButton ? btnCustomFront.Width + 2 : 0;
            var cb = Place(new ComboBox { DropDownStyle = ComboBoxStyle.DropDown, AutoCompleteMode = AutoCompleteMode.SuggestAppend, AutoCompleteSource = AutoCompleteSource.ListItems },
                           fieldName, left, top, width - bw, _defaultHt, tabIndex);
            // These combo flags never count as read-only.
            Register(fieldName, allowAdd ? "cbo-add" : (isRefresh ? "cbo-refresh" : "cbo"), "", cb);
            Action<string> changed = v =>
            {
                cb.Tag = v;
                // Tag keeps the last value seen; the event is raised only for user edits on an
                // editable field.
                if (!_settingValue && IsFieldEditable(fieldName)) _ComboBoxValueChanged?.Invoke(fieldName, v);
            };
            cb.Enter += (s, e) => cb.Tag = cb.Text;
            // SelectionChangeCommitted fires for user picks, not for code changes.
            cb.SelectionChangeCommitted += (s, e) => changed(Convert.ToString(cb.SelectedItem));
            cb.Leave += (s, e) =>
            {
                // With allowAdd, newly typed text joins the list. Entered with "A" and then
                // picking "B" raises once, because Tag is already "B" when focus leaves.
                if (allowAdd && cb.Text.Length > 0 && !cb.Items.Contains(cb.Text)) cb.Items.Add(cb.Text);
                if (!Equals(cb.Tag, cb.Text)) changed(cb.Text);
            };
            // The list is asked to refresh each time it drops down.
            if (isRefresh) cb.DropDown += (s, e) => _RequestRefreshList?.Invoke(fieldName);
            if (withButton)
                FieldButton("btnR" + fieldName, "\u2026", fieldName, left + width - btnCustomFront.Width, top, btnCustomFront.Width, tabIndex,
                            () => _RequestRefreshAddEditItem?.Invoke(fieldName, cb.Text));
        }

        private void AddCheckBox(string fieldName, string labelText, int width, int top, int left, int tabIndex, string controlFlag)
        {
            bool bold = RequiredFieldsBold && _requiredFields.Contains(fieldName);
            var ck = Place(new CheckBox { Text = _showingFieldNames ? fieldName : labelText, Tag = labelText, AutoSize = false, Font = new Font(Panel1.Font, bold ? FontStyle.Bold : FontStyle.Regular) },
                           fieldName, left, top, width, _defaultHt, tabIndex);
            Register(fieldName, controlFlag, "", ck);
            ck.CheckedChanged += (s, e) =>
            {
                // Raised only for user changes on an editable field; read-only boxes cannot toggle
                // anyway because AutoCheck is off.
                if (!_settingValue && IsFieldEditable(fieldName)) _CheckBoxValueChanged?.Invoke(fieldName, ck.Checked);
            };
        }

        private void AddCheckedListbox(string fieldName, int height, int width, int top, int left, int tabIndex, string fieldButtons, bool xCol, bool gridMultiField)
        {
            var cl = Place(new CheckedListBox { CheckOnClick = true, IntegralHeight = false }, fieldName, left, top, width, height, tabIndex);
            Register(fieldName, "chklst", "", cl);
            cl.ItemCheck += (s, e) =>
            {
                // ItemCheck fires before the state changes, so the new state comes from NewValue.
                if (!_settingValue) _CheckedListBoxClick?.Invoke(fieldName, cl.Items[e.Index].ToString(), e.NewValue == CheckState.Checked);
            };
        }

        private ListBox AddList(string fieldName, string flag, int height, int width, int top, int left, int tabIndex, bool sorted)
        {
            // Type-ahead is left to the ListBox; a double-click reports the selected item's text.
            var lb = Place(new ListBox { IntegralHeight = false, Sorted = sorted, HorizontalScrollbar = true }, fieldName, left, top, width, height, tabIndex);
            Register(fieldName, flag, "", lb);
            lb.DoubleClick += (s, e) =>
            {
                if (lb.SelectedItem != null) _ListBoxDoubleClick?.Invoke(fieldName, lb.SelectedItem.ToString());
            };
            return lb;
        }

        private void AddListBox(string fieldName, int height, int width, int top, int left, int tabIndex, string fieldButtons, bool yesRecording, bool yesRecording2, bool listDisplayLabels, bool withSorting, bool gridMultiField, bool yesEditing)
        {
            AddList(fieldName, "lst", height, width, top, left, tabIndex, withSorting);
        }

        private void AddLinkList(string fieldName, int height, int width, int top, int left, int tabIndex)
        {
            int bw = btnCustomFront.Width;
            // Link lists are always sorted and leave room for their button on the right.
            AddList(fieldName, "lst-link", height, width - bw - 2, top, left, tabIndex, true);
            FieldButton("btnR" + fieldName, "\u2026", fieldName, left + width - bw, top, bw, tabIndex, () => _RequestLinkListButtonClick?.Invoke(fieldName));
        }

        private void AddAttachmentList(string fieldName, int height, int width, int top, int left, int tabIndex, string fieldButtons)
        {
            int bw = btnCustomFront.Width;
            // Attachment lists keep their order, and the "+" button asks for new attachments.
            AddList(fieldName, "att", height, width - bw - 2, top, left, tabIndex, false);
            FieldButton("btnR" + fieldName, "+", fieldName, left + width - bw, top, bw, tabIndex, () => _RequestAddAttachments?.Invoke(fieldName));
        }

        private void AddRichTextBox(string controlFlag, string fieldType, string fieldName, string fieldFormat, int height, int width, int top, int left, int tabIndex, string fieldButtons)
        {
            var r = Place(new RichTextBox { DetectUrls = true }, fieldName, left, top, width, height, tabIndex);
            Register(fieldName, controlFlag, fieldFormat, r);
            // Tag keeps the RTF on entry; Leave reports only a changed text, which is "" when the
            // box is empty.
            r.Enter += (s, e) => r.Tag = r.Rtf;
            r.Leave += (s, e) =>
            {
                if (IsFieldEditable(fieldName) && !Equals(r.Tag, r.Rtf)) _RequestRTFDataUpdated?.Invoke(fieldName, GetFieldValue(fieldName));
            };
            r.LinkClicked += (s, e) => _RequestOpenWebsite?.Invoke(e.LinkText);
        }

        private void AddImageFieldControl(ref int yPos, string fieldName, string fieldFormat, int height, int width, int left, int tabIndex, string fieldButtons)
        {
            // "image-m" pictures take numbered markers, kept in the companion field <name>_M
            string markerField = (fieldFormat ?? "").ToLower() == "image-m" ? fieldName + "_M" : "";
            var img = Place(new ImageField(this, fieldName, markerField), fieldName, left, yPos, width, height, tabIndex);
            Register(fieldName, "image", fieldFormat, img);
        }

        private void AttachmentImagePreview(object sender, EventArgs e)
        {
            try
            {
                // The file-path field is used when set, otherwise the attachment field, which is
                // also tried again when the path comes out empty.
                string path = GetFieldValue(_attachFldFile.Length > 0 ? _attachFldFile : _attachFld).Trim();
                if (path.Length == 0 && _attachFld.Length > 0) path = GetFieldValue(_attachFld).Trim();
                if (File.Exists(path))
                    gFiles.LaunchFile(path, 0, false);
                else
                    MessageBox.Show("No attached file was found for this record.", "Preview Image", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                Exception exc = ex;
                gLogs.WriteToLog(ref exc, true);
            }
        }

        /// <summary>
        /// A picture field: shows the image bytes of the field, loads one from a file or clears it, and
        /// (with a marker field) places numbered markers where the user clicks on the picture.
        /// </summary>
        private sealed class ImageField : Panel
        {
            private readonly ctrlFlds _owner;
            internal readonly string FieldName;
            internal readonly string MarkerField;
            internal readonly PictureBox Pic;
            private readonly Button _btnLoad;
            private readonly Button _btnClear;
            private string _markers = "";
            private bool _readOnly = true;
            /// <summary>
            /// The bytes of the shown picture; null when the field holds none.
            /// </summary>
            internal byte[] Data;
            /// <summary>
            /// Radius in screen pixels of each drawn marker and of its click area.
            /// </summary>
            private const int Radius = 10;

            internal ImageField(ctrlFlds owner, string fieldName, string markerField)
            {
                _owner = owner;
                FieldName = fieldName;
                MarkerField = markerField;
                BorderStyle = BorderStyle.FixedSingle;
                BackColor = Color.White;
                Pic = new PictureBox { Dock = DockStyle.Fill, SizeMode = PictureBoxSizeMode.Zoom, BackColor = Color.White };
                var strip = new Panel { Dock = DockStyle.Bottom, Height = 28, BackColor = SystemColors.Control };
                // Both buttons start disabled until SetReadOnly enables them.
                _btnLoad = new Button { Text = "Load Photo\u2026", Location = new Point(3, 2), Size = new Size(96, 24), Enabled = false };
                _btnClear = new Button { Text = "Clear", Location = new Point(102, 2), Size = new Size(60, 24), Enabled = false };
                strip.Controls.Add(_btnLoad);
                strip.Controls.Add(_btnClear);
                // The hint label appears only for pictures that take markers.
                if (markerField.Length > 0)
                    strip.Controls.Add(new Label { Text = "Click the photo to add a marker", AutoSize = true, Location = new Point(168, 7), ForeColor = Color.DimGray });
                Controls.Add(strip);
                Controls.Add(Pic);
                // Brought to front so that docking lays out the bottom strip first and the picture
                // fills what is left.
                Pic.BringToFront();
                _btnLoad.Click += (s, e) => LoadFromFile();
                _btnClear.Click += (s, e) => ClearImage();
                Pic.Paint += PaintMarkers;
                Pic.MouseUp += PicMouseUp;
            }

            internal void SetReadOnly(bool ro)
            {
                _readOnly = ro;
                _btnLoad.Enabled = !ro;
                _btnClear.Enabled = !ro;
            }

            /// <summary>The marker list, kept in the companion field's control when the form has one.</summary>
            internal string MarkerText
            {
                get
                {
                    // An empty MarkerField finds no control, so pictures without markers use the
                    // private string.
                    Control c = _owner.FindMyControl(MarkerField);
                    return c is TextBoxBase ? c.Text : _markers;
                }
                set
                {
                    Control c = _owner.FindMyControl(MarkerField);
                    if (c is TextBoxBase) c.Text = value; else _markers = value;
                }
            }

            internal void SetData(object value)
            {
                byte[] bytes = value as byte[];
                // Takes bytes directly, or reads a file from an existing path; null, DBNull, "" or
                // a missing path clears the picture.
                if (bytes == null && value is string path && path.Length > 0 && File.Exists(path)) bytes = File.ReadAllBytes(path);
                Data = bytes != null && bytes.Length > 0 ? bytes : null;
                Image old = Pic.Image;
                Pic.Image = null;
                // The old image is detached from the box before it is disposed.
                old?.Dispose();
                if (Data != null)
                {
                    try
                    {
                        using (var ms = new MemoryStream(Data))
                        using (Image im = Image.FromStream(ms))
                            Pic.Image = new Bitmap(im);
                    }
                    catch (Exception ex)
                    {
                        // the bytes stay in Data so that saving the record keeps them
                        Exception exc = ex;
                        gLogs.WriteToLog(ref exc, false);
                    }
                }
                Pic.Invalidate();
            }

            private void LoadFromFile()
            {
                try
                {
                    using (var dlg = new OpenFileDialog { Title = "Choose a Photo", Filter = "Image Files|*.jpg;*.jpeg;*.png;*.bmp;*.gif;*.tif;*.tiff|All Files|*.*" })
                    {
                        if (dlg.ShowDialog(this) != DialogResult.OK) return;
                        // large photos are stored resized to the preferred size, as Import Images does
                        int maxW = 0, maxH = 0;
                        // A zero max width means no resize; an empty result from the resize falls
                        // back to the chosen file.
                        gImages.ImageResizeValues(ref maxW, ref maxH);
                        string file = maxW > 0 ? gImages.ResizeImageToNewFile(dlg.FileName, maxW, maxH) : dlg.FileName;
                        if (string.IsNullOrEmpty(file)) file = dlg.FileName;
                        SetData(File.ReadAllBytes(file));
                        // Raised after the new bytes are in Data, with imageCleared false.
                        _owner._ImageChanged?.Invoke(false, FieldName);
                    }
                }
                catch (Exception ex)
                {
                    Exception exc = ex;
                    gLogs.WriteToLog(ref exc, true);
                }
            }

            private void ClearImage()
            {
                // Nothing to clear means no prompt. With 3 markers the prompt reads "Clear this
                // photo and its 3 marker(s)?".
                if (Data == null && MarkerText.Length == 0) return;
                int cnt = ParseMarkers(MarkerText).Count;
                string msg = cnt > 0 ? "Clear this photo and its " + cnt + " marker(s)?" : "Clear this photo?";
                if (MessageBox.Show(msg, "Clear Photo", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes) return;
                SetData(null);
                // Markers are cleared only for pictures that take them.
                if (MarkerField.Length > 0) MarkerText = "";
                _owner._ImageChanged?.Invoke(true, FieldName);
            }

            // zoom factor and offset of the drawn image inside the picture box
            private void Mapping(out float scale, out float offX, out float offY)
            {
                scale = 1f; offX = 0f; offY = 0f;
                Image im = Pic.Image;
                if (im == null || im.Width == 0 || im.Height == 0) return;
                // Zoom mode draws the image at the smaller of the two ratios, centred. For
                // example, a 200x100 box with a 400x100 image gives scale 0.5, offX 0 and offY 25.
                scale = Math.Min((float)Pic.ClientSize.Width / im.Width, (float)Pic.ClientSize.Height / im.Height);
                offX = (Pic.ClientSize.Width - im.Width * scale) / 2f;
                offY = (Pic.ClientSize.Height - im.Height * scale) / 2f;
            }

            private void PaintMarkers(object sender, PaintEventArgs e)
            {
                if (MarkerField.Length == 0) return;
                Mapping(out float s, out float ox, out float oy);
                using (var f = new Font("Arial", 8f, FontStyle.Bold))
                using (var sf = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
                {
                    foreach (int[] m in ParseMarkers(MarkerText))
                    {
                        // Stored image pixels map to the screen as value times scale plus offset:
                        // with the numbers above, (100,40) is drawn at (50,45).
                        var r = new RectangleF(m[1] * s + ox - Radius, m[2] * s + oy - Radius, 2 * Radius, 2 * Radius);
                        e.Graphics.FillEllipse(Brushes.Yellow, r);
                        e.Graphics.DrawEllipse(Pens.Red, r);
                        e.Graphics.DrawString(m[0].ToString(), f, Brushes.Black, r, sf);
                    }
                }
            }

            private int[] MarkerAt(List<int[]> list, Point p)
            {
                Mapping(out float s, out float ox, out float oy);
                foreach (int[] m in list)
                {
                    float dx = m[1] * s + ox - p.X, dy = m[2] * s + oy - p.Y;
                    // The first marker within Radius pixels of the click wins.
                    if (dx * dx + dy * dy <= Radius * Radius) return m;
                }
                return null;
            }

            private void PicMouseUp(object sender, MouseEventArgs e)
            {
                if (MarkerField.Length == 0) return;
                try
                {
                    List<int[]> list = ParseMarkers(MarkerText);
                    int[] hit = MarkerAt(list, e.Location);
                    if (e.Button == MouseButtons.Left)
                    {
                        // A click on a marker reports it, even when read-only; a click elsewhere
                        // adds one only when editable and an image is shown.
                        if (hit != null)
                            RaiseMarker(hit[0], false, false);
                        else if (!_readOnly && Pic.Image != null)
                        {
                            // a new marker takes the next number, at the clicked point in image pixels
                            Mapping(out float s, out float ox, out float oy);
                            int next = 1;
                            // Takes one more than the highest number: with markers 1 and 4 the
                            // next is 5, and with none it is 1.
                            foreach (int[] m in list) next = Math.Max(next, m[0] + 1);
                            // The click is converted back to image pixels, so (50,45) with the
                            // numbers above stores (100,40).
                            list.Add(new[] { next, (int)Math.Round((e.X - ox) / s), (int)Math.Round((e.Y - oy) / s) });
                            MarkerText = JoinMarkers(list);
                            Pic.Invalidate();
                            RaiseMarker(next, true, false);
                        }
                    }
                    else if (e.Button == MouseButtons.Right && hit != null && !_readOnly)
                    {
                        int no = hit[0];
                        var menu = new ContextMenuStrip();
                        menu.Items.Add("Delete Marker " + no, null, (s2, e2) =>
                        {
                            // The list is read again when the menu item is clicked, since it may
                            // have changed while the menu was open.
                            List<int[]> cur = ParseMarkers(MarkerText);
                            cur.RemoveAll(m => m[0] == no);
                            MarkerText = JoinMarkers(cur);
                            Pic.Invalidate();
                            RaiseMarker(no, false, true);
                        });
                        menu.Show(Pic, e.Location);
                    }
                }
                catch (Exception ex)
                {
                    Exception exc = ex;
                    gLogs.WriteToLog(ref exc, true);
                }
            }

            private void RaiseMarker(int markerNo, bool newMarker, bool markerDeleted)
            {
                string num = markerNo.ToString();
                // Passes the companion field's name, not the picture's own FieldName.
                _owner._ImageMarkerUpdated?.Invoke(ref num, newMarker, markerDeleted, MarkerField);
                Pic.Invalidate();
            }
        }
    }
}
