/*
 * Builds a data-entry layout at runtime from parallel pipe-separated field descriptions, where
 * entry j of every list belongs to the same field. InitializeFieldControl makes two passes over
 * the fields. The first finds the second-column field and the attachment fields, and measures the
 * widest label in each column. The second walks the fields in order, adding section headers,
 * labels, buttons and one input control per visible field into Panel1 while a running yPos moves
 * down, and gives non-visible fields a hidden TextBox in pnlHidden. It then sizes Panel1, this
 * control and the parent form. SplitLabelIntoRows wraps long section text, ClearPanels removes an
 * earlier layout, and CloseControl resets the shared lists _visFlds, _visLbls and _visSecs.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace BaseCode6
{
    internal partial class ctrlFlds : UserControl
    {

        /// <summary>
        /// Each of the first twelve strings is split on '|' and read by the same index j, so
        /// fldNames sets the field count and every other list needs at least as many entries; a
        /// shorter list throws, the catch logs it and the method returns false. True comes back
        /// only when the whole layout, including parent form sizing, finishes. column2Field names
        /// the field where a second column begins, or is empty for one column. A defaultColWidth2
        /// of 0 falls back to defaultColWidth.
        /// </summary>
        internal bool InitializeFieldControl(string fldNames,
                                             string fldLabels,
                                             string fldTypes,
                                             string fldLengths,
                                             string fldFormats,
                                             string fldRequired,
                                             string visible,
                                             string fldControls,
                                             string fldButtons,
                                             string fldWidths,
                                             string fldGroups,
                                             string fldSections,
                                             string optionBtns,
                                             int defaultColWidth,
                                             int defaultColWidth2,
                                             string column2Field)
        {
            // Stays false unless the try block reaches its last statement, so a partial layout
            // still reports failure.
            bool functionReturnValue = false;

            // The split arrays line up by position, so a field with no value in some list still
            // needs an empty slot there, as in "a||c".
            string[] fldNameAry = fldNames.Split('|');
            string[] fldLabelAry = fldLabels.Split('|');
            string[] fldTypeAry = fldTypes.Split('|');
            string[] fldLengthAry = fldLengths.Split('|');
            string[] fldFormatAry = fldFormats.Split('|');
            string[] fldRequiredAry = fldRequired.Split('|');
            string[] visibleAry = visible.Split('|');
            string[] fldControlAry = fldControls.Split('|');
            string[] fldButtonAry = fldButtons.Split('|');
            string[] fldWidthAry = fldWidths.Split('|');
            string[] fldGroupAry = fldGroups.Split('|');
            string[] fldSectionAry = fldSections.Split('|');

            // Height in pixels of the control just placed; yPos moves down by this plus
            // _defaultGap after each visible field.
            int textHt = 0;
            // These two fonts are used only to measure labels in the first pass, and the finally
            // block disposes them. They copy Panel1's font before the display-scale switch below
            // makes it smaller.
            var plainFont = new Font(Panel1.Font.Name, Panel1.Font.Size, FontStyle.Regular);
            var boldFont = new Font(Panel1.Font.Name, Panel1.Font.Size, FontStyle.Bold);
            // Left x of the labels; it stays at _defaultLeft for the first column and moves right
            // once the second column begins.
            int labelLeft = _defaultLeft;

            var withEventArgs = this;
            var withEventArgs1 = Panel1;
            try
            {
                // Reset here and read at the end, plus 60, to set the parent form's width and
                // minimum width.
                LastCtrlRight = 0;
                // Widest first-column label, in pixels; after the first pass it is turned into the
                // x where first-column controls start. maxRequiredLabelLength holds the widest
                // label from the column2 field onward.
                int maxAllowedLabelLength = 0;
                int maxRequiredLabelLength = 0;
                int maxFldLength = defaultColWidth;
                // Despite its name, rowVertPos holds the left x of the current control, not a
                // vertical position.
                int rowVertPos = 0;
                // X where the next field in the same row group starts; it is set when a group
                // opens and advanced by each continuation field.
                int nextLeft = 0;
                // Width given to the current control; it is set from _minCtrlWidth for each
                // visible field before that field's control is sized.
                int availWidth = 0;
                // maxVertPos is the lowest yPos reached and sets Panel1's height. maxVertPosRight
                // is the bottom that an "image-m" picture stretches down to.
                int maxVertPos = 0; int maxVertPosRight = 0;
                // Top y of the previous control row, restored when a field continues that row.
                int lastVertPos = 0;

                // Top y for fields, below any option buttons; the second column restarts at this
                // y.
                int groupVertPos = _defaultTop;
                int yPos = _defaultTop;
                // Running y for the hidden text boxes, each placed _defaultHt below the one
                // before.
                int errorHgt = 0;
                // Index of the field with format "image-m", or -1 when there is none; that field
                // does not push yPos down.
                int useGridView = -1;

                // Holds the index of the column2 field as text; it is turned back into a number as
                // the starting point of the section scan.
                string tempFieldName = "";

                bool column2Yes = false;
                // Starts at -1 and is raised before every control and every help or comment
                // button, so the first item gets 0; the value is passed to each Add helper.
                int rememberPref = -1;
                int j = 0;
                withEventArgs.DoubleBuffered = true;
                withEventArgs.BackColor = Color.Transparent;
                // At 150% display the panel font drops 2 points and at 125% it drops 1; any other
                // setting keeps it.
                switch (gPrefs.PrefDisplaySetting)
                {
                    case "150%":
                        {
                            withEventArgs1.Font = new Font(Panel1.Font.Name, Panel1.Font.Size - 2, FontStyle.Regular);
                            break;
                        }

                    case "125%":
                        {
                            withEventArgs1.Font = new Font(Panel1.Font.Name, Panel1.Font.Size - 1, FontStyle.Regular);
                            break;
                        }
                }

                withEventArgs1.BackColor = Color.Transparent;
                withEventArgs1.AutoScroll = true;
                withEventArgs1.AutoScrollMargin = new Size(10, 10);
                // Panel1 stays hidden while controls are added and is shown again near the end.
                withEventArgs1.Visible = false;

                // Clears what an earlier call built, so the method can be run again on the same
                // control; the visible-field lists are then made new.
                ClearPanels();
                _visFlds = new List<string>();
                _visLbls = new List<string>();
                _visSecs = new List<string>();

                column2Yes = false;

                // First pass: only measures and records, and adds no controls.
                int loopTo = fldNameAry.GetUpperBound(0);
                for (j = 0; j <= loopTo; j++)
                {
                    // Once the column2 field is found, column2Yes stays true, so that field and
                    // every later one count toward the second column's label width.
                    if (column2Field.Length > 0 && fldNameAry[j] == column2Field)
                    {
                        column2Yes = true;
                        tempFieldName = j.ToString();
                    }

                    // For each attachment tag the last field carrying it wins; all four must be
                    // found for attachment functions to be enabled later.
                    switch (fldFormatAry[j] ?? "")
                    {
                        case "attach":
                            {
                                _attachFld = fldNameAry[j];
                                break;
                            }

                        case "attachfile":
                            {
                                _attachFldFile = fldNameAry[j];
                                break;
                            }

                        case "attachcomp":
                            {
                                _attachFldComp = fldNameAry[j];
                                break;
                            }

                        case "attachimg":
                            {
                                _attachFldImg = fldNameAry[j];
                                break;
                            }

                        case "image-m":
                            {
                                useGridView = j;
                                break;
                            }
                    }

                    // & does not short-circuit here, so both entries are read for every field and
                    // must exist.
                    if (visibleAry[j] == "x" & !fldControlAry[j].Contains("chktxt"))    // the chktxt is just off the field - so don't use its label
                    {
                        int fldLen = 0;
                        // Labels of fields whose required entry is exactly "x" are measured in
                        // bold, because a bold label is wider.
                        if (fldRequiredAry[j] != "x")
                        {
                            fldLen = gText.MeasureTextLength(fldLabelAry[j], plainFont);
                        }
                        else
                        {
                            fldLen = gText.MeasureTextLength(fldLabelAry[j], boldFont);
                        }

                        int hzPos = 0;
                        // Controls that carry a button on the label side get room for it. For
                        // example, an 80 px label with a 20 px btnCustomFront becomes 104.
                        if (fldControlAry[j].Contains("-lbtn") | fldControlAry[j].Contains("-lbtn+") | fldControlAry[j].Contains("-hlp") | fldControlAry[j].Contains("-clr") | fldControlAry[j].Contains("-cmt"))
                        {
                            hzPos = btnCustomFront.Width + 4;
                        }

                        if (hzPos == 1)
                        {
                            hzPos = btnCustomFront.Width + 4;
                        }

                        fldLen = fldLen + hzPos;

                        // The label counts toward the second column once the column2 field has
                        // been passed, and toward the first column otherwise.
                        if (column2Yes)
                        {
                            if (fldLen > maxRequiredLabelLength)
                            {
                                maxRequiredLabelLength = fldLen;
                            }
                        }
                        else if (fldLen > maxAllowedLabelLength)
                        {
                            maxAllowedLabelLength = fldLen;
                        }
                    }
                }

                // Turns the widest first-column label into the x where controls start. For
                // example, with _defaultLeft 10 and a widest label of 120, controls start at 146.
                maxAllowedLabelLength = _defaultLeft + (maxAllowedLabelLength + 16);
                maxFldLength = defaultColWidth;

                // The control only grows here, to fit the labels, the default column width and a
                // 15 px margin; it never shrinks.
                if (Width < maxFldLength + maxAllowedLabelLength + 15)
                {
                    Width = maxFldLength + maxAllowedLabelLength + 15;
                }

                // Width left for controls in the first column, read from Panel1 after the resize
                // above; it also sets where the second column starts.
                _minCtrlWidth = Panel1.Width - (maxAllowedLabelLength + 15);

                // ~~~ Add controls and set positions. First, the Options button if there's one; ^this sets the starting vertical position for the first field ~~~~~~~~~~~~~~~~~~~~~~~~
                _requiredFields.Clear();
                // AddOptionButtons moves yPos down through ref, and groupVertPos then records the
                // top that both columns start from.
                btnOpts.Visible = false;
                if (optionBtns.Length > 0)
                {
                    AddOptionButtons(ref yPos, maxFldLength, maxAllowedLabelLength, optionBtns);
                    groupVertPos = yPos;
                }
                else
                {
                    groupVertPos = _defaultTop;
                }

                // Second pass: places every field in order; visible ones go into Panel1 and others
                // into pnlHidden.
                int loopTo1 = fldNameAry.GetUpperBound(0);
                for (j = 0; j <= loopTo1; j++)            // all fields get 1 row here
                {
                    // Any non-empty required value marks the field as required, while the first
                    // pass used only "x" to choose bold.
                    if (fldRequiredAry[j].Length > 0)
                    {
                        _requiredFields.Add(fldNameAry[j]);
                    }

                    // Every field starts at the control column's left edge; a continuation in a
                    // row group moves it to nextLeft further down.
                    rowVertPos = maxAllowedLabelLength;
                    // A local copy, so stripping "-cmt" and "-hlp" below leaves fldControlAry
                    // unchanged.
                    string controlFlag = fldControlAry[j];

                    if (visibleAry[j] == "x")
                    {
                        // These three lists stay parallel and hold the visible fields in layout
                        // order.
                        _visFlds.Add(fldNameAry[j]);
                        _visLbls.Add(fldLabelAry[j]);
                        _visSecs.Add(fldSectionAry[j]);

                        if (column2Yes && column2Field == fldNameAry[j])
                        {
                            // this is the column2 control , so the size and label parameters change a bit
                            maxVertPosRight = maxVertPos;
                            // The second column starts back at the top. Its labels sit past the
                            // first column's control area plus 24 px, and its controls sit past
                            // its widest label plus 16. For example, with rowVertPos 146,
                            // _minCtrlWidth 300 and a widest second-column label of 90, labelLeft
                            // is 470 and controls start at 576.
                            yPos = groupVertPos;
                            labelLeft = rowVertPos + _minCtrlWidth + 24;
                            rowVertPos = maxRequiredLabelLength;
                            rowVertPos = labelLeft + (rowVertPos + 16);
                            maxAllowedLabelLength = rowVertPos;

                            // Without a second column width the second column uses the first
                            // column's width.
                            if (defaultColWidth2 == 0)
                            {
                                defaultColWidth2 = defaultColWidth;
                            }

                            maxFldLength = defaultColWidth2;
                            // Same widening rule as for the first column, now for the second
                            // column's label edge and width.
                            if (Width < maxFldLength + maxAllowedLabelLength + 15)
                            {
                                Width = maxFldLength + maxAllowedLabelLength + 15;
                            }

                            // Recomputed so that availWidth for second-column fields fits the
                            // space right of the new label edge.
                            _minCtrlWidth = Panel1.Width - (maxAllowedLabelLength + 15);
                        }


                        // section label if one is present. They're always on one row
                        if (fldSectionAry[j].Length > 0)
                        {
                            {
                                // Header width starts at the full column width. A numeric field
                                // width above 0.95 keeps it full, and a smaller fraction narrows
                                // it.
                                int gridVal = maxFldLength;
                                if (Information.IsNumeric(fldWidthAry[j]))
                                {
                                    if (Conversions.ToDouble(fldWidthAry[j]) > 0.95d)
                                    {
                                        gridVal = maxFldLength;         // this control takes up to 100% of the space
                                    }
                                    else
                                    {
                                        // The header follows whichever is wider, this field's
                                        // fraction or the next field's. For example, with
                                        // maxFldLength 400, a fraction of 0.5 here and 0.65 next
                                        // gives 260.
                                        if (Conversions.ToDouble(fldWidthAry[j + 1]) > Conversions.ToDouble(fldWidthAry[j]))   // this column is much narrow, so the section header will be too
                                        {
                                            gridVal = (int)(Math.Round(maxFldLength * Conversions.ToDouble(fldWidthAry[j + 1])));        // this control takes up ~65% of the space, maybe - so does the header line
                                        }
                                        else
                                        {
                                            gridVal = (int)(Math.Round(maxFldLength * Conversions.ToDouble(fldWidthAry[j])));        // this control takes up ~65% of the space, maybe - so does the header line
                                        }

                                        // check to see if there are any more full-width controls to end the section. If there are not, OK.
                                        int j2 = 0;
                                        // In the second column the scan starts at the column2
                                        // field; otherwise it starts at the first field.
                                        if (column2Yes)
                                        {
                                            j2 = Conversions.ToInteger(tempFieldName);
                                        }

                                        int loopTo2 = fldNameAry.GetUpperBound(0);
                                        for (int k = j2; k <= loopTo2; k++)
                                        {
                                            // When scanning the first column, the scan stops at
                                            // the column2 field so second-column widths don't
                                            // affect first-column headers.
                                            if (column2Field.Length > 0 && !column2Yes)        // column2 attachments are never a problem
                                            {
                                                if (column2Field == fldNameAry[k])
                                                {
                                                    break;
                                                }
                                            }

                                            if (visibleAry[k] == "x" && fldWidthAry[k] == "1" | fldWidthAry[k].StartsWith("1."))
                                            {
                                                gridVal = maxFldLength; // nope sorry. We need to end this section soon. Make this field full width
                                                break;
                                            }
                                        }
                                    }
                                }

                                // A section text containing "#" is split into rows exactly at each
                                // "#"; otherwise it is wrapped by width.
                                string[] secLabAry = null;
                                secLabAry = new[] { "" };
                                if (fldSectionAry[j].Contains("#"))
                                {
                                    secLabAry = fldSectionAry[j].Split('#');
                                }
                                else
                                {
                                    string tempText = fldSectionAry[j];
                                    // Default format tag, used when the section text carries no
                                    // "-@" tag of its own; a tag found in the text is taken from
                                    // its last "-@" to the end.
                                    string tempFormat = "-@byg";
                                    if (tempText.Contains("-@"))
                                    {
                                        tempFormat = tempText.Substring(tempText.LastIndexOf("-@"));
                                    }

                                    secLabAry = SplitLabelIntoRows(tempText, availWidth, tempFormat);
                                }

                                // A narrowed header is widened again to fit its longest row,
                                // measured in this control's font.
                                if (gridVal < maxFldLength)
                                {
                                    foreach (var sTxt in secLabAry)
                                    {
                                        {
                                            int len2 = gText.MeasureTextLength(sTxt, Font);
                                            if (len2 > gridVal)
                                                gridVal = len2;
                                        }
                                    }
                                }

                                // Each header row is stacked _defaultHt + 2 px apart, then
                                // _defaultGap + 4 px more separate the header from the field.
                                foreach (var sTxt in secLabAry)
                                {
                                    AddSectionLabel(j, sTxt, _defaultHt, gridVal, yPos, rowVertPos);
                                    yPos = yPos + _defaultHt + 2;
                                }

                                yPos = yPos + _defaultGap + 4;
                                secLabAry = null;
                            }
                        }


                        // A fresh width for each field, taken from the current column's control
                        // space.
                        availWidth = _minCtrlWidth;
                        {
                            // Control width before any fraction or group share is applied.
                            int gridVal = availWidth;
                            if (!controlFlag.Contains("chktxt"))
                            {            // the chktxt is just off the field - so don't do any of this code because it doesn't apply. Those calls are for chkStr. General label texts are below
                                int labelStrLen = gText.MeasureTextLength(fldLabelAry[j], Font);

                                // all fields get their own text box on one row
                                if (Information.IsNumeric(fldWidthAry[j]))       // if true then this control takes up the width in the correct percentage of the control (some will)
                                {
                                    // A fraction uses maxFldLength rather than availWidth. For
                                    // example, 0.65 of 400 gives 260 px.
                                    if (Conversions.ToDouble(fldWidthAry[j]) > 0.95d)
                                    {
                                        gridVal = availWidth;         // this control takes up up to 100% of the space
                                    }
                                    else
                                    {
                                        gridVal = (int)(Math.Round(maxFldLength * Conversions.ToDouble(fldWidthAry[j])));        // this control takes up ~65% of the space, maybe - so does the header line
                                    }
                                }


                                // add buttons to the right of the controls that need them. Adjust the label length too.
                                if (controlFlag.Contains("-lbtn") | controlFlag.Contains("-lbtn+") | controlFlag.Contains("-clr") | controlFlag.Contains("-hlp") | controlFlag.Contains("-cmt"))
                                {
                                    labelStrLen = labelStrLen + btnHelp.Width + 2;
                                }

                                if (fldLabelAry[j].Length > 0)
                                {
                                    // add the text label
                                    bool largerLabel = controlFlag == "txt-alert-ro";
                                    AddLabelNew(fldNameAry[j], fldLabelAry[j], yPos, labelLeft, largerLabel);       // works well!
                                }


                                // A plain text field with the "attach" format gets a "Preview
                                // Image" button 36 px below its row at the label's left edge. The
                                // button runs AttachmentImagePreview, and its reference is kept in
                                // _btnPreview, which CloseControl clears.
                                if (controlFlag == "txt" & fldFormatAry[j] == "attach")
                                {
                                    // attachment preview button
                                    var attBtn1 = new Button();
                                    Panel1.Controls.Add(attBtn1);
                                    attBtn1.Name = "btnAttPrev";
                                    attBtn1.TabStop = false;
                                    attBtn1.Height = btnAttPreview.Height;
                                    attBtn1.Width = btnAttPreview.Width;
                                    attBtn1.Font = new Font(Font.Name, 8.25f, FontStyle.Regular);
                                    attBtn1.Text = "Preview Image";
                                    attBtn1.Top = yPos + 36;
                                    attBtn1.Left = labelLeft;
                                    attBtn1.Anchor = AnchorStyles.Top | AnchorStyles.Left;
                                    attBtn1.BringToFront();
                                    attBtn1.FlatStyle = FlatStyle.Standard;
                                    attBtn1.Visible = true;
                                    attBtn1.Click += new EventHandler(AttachmentImagePreview);
                                    _btnPreview = attBtn1;
                                }
                                else if (fldLabelAry[j].Length > 0)
                                {
                                    // add the text label
                                    bool largerLabel = controlFlag == "txt-alert-ro";
                                    AddLabelNew(fldNameAry[j], fldLabelAry[j], yPos, labelLeft, largerLabel);       // works well!
                                }
                            }


                            // find the width of this field in the section, maybe
                            double fldWidthPercentageNum = 1d;
                            if (Information.IsNumeric(fldWidthAry[j]))
                            {
                                fldWidthPercentageNum = Conversions.ToDouble(fldWidthAry[j]);
                            }

                            bool gridMultiField = false;
                            if (fldWidthPercentageNum != 1d)
                            {
                                gridMultiField = true;
                            }

                            string labelContText = "";
                            // A group value opens a row group. A width above 1 gives a width of
                            // maxFldLength times the excess, so 1.3 of 400 gives 120. Otherwise
                            // the group text with "+" removed is read as N more fields on the row,
                            // and the width is split into N + 1, so 300 with "2+" gives 100 each.
                            if (fldGroupAry[j].Length > 0)
                            {
                                {
                                    gridMultiField = true;
                                    if (fldWidthPercentageNum > 1d)
                                    {
                                        gridVal = (int)(Math.Round(maxFldLength * (fldWidthPercentageNum - 1d)));
                                    }
                                    else
                                    {
                                        labelContText = fldGroupAry[j].Replace("+", "");
                                        if (Information.IsNumeric(labelContText))
                                        {
                                            gridVal = (int)Math.Round(gridVal / (double)(Conversions.ToInteger(labelContText) + 1));             // for "x+"
                                        }
                                    }
                                }

                                // The next field in the group starts right after this share, and
                                // the control keeps 2 px of it as a gap. For example, with
                                // rowVertPos 146 and a share of 100, nextLeft is 246 and the
                                // control is 98 px wide.
                                nextLeft = rowVertPos + gridVal;
                                gridVal = gridVal - 2;
                            }
                            else
                            {
                                // if this field's data is a continuation of the previous field on the same row - search back to find out how many more careful here: column2 control shouldn't be part of this
                                int k = 1;
                                do
                                {
                                    if (k <= j)
                                    {
                                        labelContText = fldGroupAry[j - k].Replace("+", "");
                                        if (Information.IsNumeric(labelContText))
                                        {
                                            gridMultiField = true;
                                            if (Conversions.ToInteger(labelContText) >= k)
                                            {
                                                if (fldWidthPercentageNum > 1d)
                                                {
                                                    gridVal = (int)(Math.Round(maxFldLength * (fldWidthPercentageNum - 1d)));
                                                }
                                                else
                                                {
                                                    gridVal = (int)(Math.Round(gridVal / (double)(Conversions.ToInteger(labelContText) + 1)));     // if this field uses more than 's normal width - find the width of both fields 
                                                }

                                                yPos = lastVertPos;
                                                rowVertPos = nextLeft;
                                                nextLeft = nextLeft + gridVal;
                                                gridVal = gridVal - 2;
                                                break;
                                            }
                                        }
                                    }

                                    k = k + 1;
                                }
                                while (k <= 19);
                            }


                            // help button exists, either for information about the control or to fill the control's data area
                            if (controlFlag.Contains("-hlp"))
                            {
                                rememberPref = rememberPref + 1;
                                AddHelpButton(fldNameAry[j], rowVertPos, yPos, rememberPref);
                            }


                            // "-cmt" and "-hlp" are removed so the switch below sees the base
                            // kind, so "txt-cmt" is handled as "txt"; the buttons are added after
                            // the control.
                            bool addCommentButton = false;
                            if (controlFlag.Contains("-cmt"))
                            {
                                addCommentButton = true;
                                controlFlag = controlFlag.Replace("-cmt", "");
                            }

                            bool addHelpButton = false;
                            if (controlFlag.Contains("-hlp"))
                            {
                                addHelpButton = true;
                                controlFlag = controlFlag.Replace("-hlp", "");
                            }

                            // The control's own counter value.
                            rememberPref = rememberPref + 1;

                            // add the control
                            if (fldTypeAry[j] == mData.FLDTYPE_IMAGE)
                            {
                                // An "image-m" picture is 12 rows tall but no taller than
                                // availWidth. When maxVertPosRight is set, its height instead runs
                                // from yPos down to that bottom.
                                if (fldFormatAry[j].ToLower() == "image-m")     // stays at the top of the requested column
                                {
                                    int imgHt = 12 * _defaultHt;
                                    if (imgHt > availWidth)
                                    {
                                        imgHt = availWidth;
                                    }

                                    if (maxVertPosRight > 0)
                                    {
                                        imgHt = maxVertPosRight - yPos;
                                    }

                                    textHt = imgHt;
                                }
                                else
                                {
                                    // Other pictures default to 7 rows, or take a numeric format
                                    // as their row count. For example, format "4" with _defaultHt
                                    // 20 gives 80 px.
                                    int imgHt = 7;
                                    if (fldFormatAry[j].Length > 0 && Information.IsNumeric(fldFormatAry[j]))
                                    {
                                        imgHt = Conversions.ToInteger(fldFormatAry[j]);
                                    }

                                    textHt = imgHt * _defaultHt;
                                }

                                // yPos is passed by ref, so the picture helper can move the
                                // running position.
                                AddImageFieldControl(ref yPos, fldNameAry[j], fldFormatAry[j], textHt, gridVal, rowVertPos, rememberPref, fldButtonAry[j]);      // essentially, a picture box
                            }
                            else
                            {
                                // Exact control kinds are matched here. Kinds starting with
                                // "txt-m", "txt-script" or "att" are not in this list and are
                                // handled by the prefix checks after the switch.
                                switch (controlFlag ?? "")
                                {
                                    case "txt":
                                    case "txt-btn":
                                    case "txt-btn+":
                                    case "txt-btn-ro":
                                    case "txt-btn+-ro":
                                    case "txt-ro":
                                    case "txt-browse":
                                    case "txt-browse-ro":
                                    case "txt-lbtn":
                                    case "txt-lbtn-ro":
                                    case "txt-lbtn+":
                                    case "txt-lbtn+-ro":
                                    case "txt-clr":
                                    case "txt-clr-ro":
                                        {
                                            textHt = _defaultHt;
                                            AddTextBox(controlFlag, fldTypeAry[j], fldNameAry[j], fldFormatAry[j], textHt, gridVal, yPos, rowVertPos, rememberPref, fldButtonAry[j], gridMultiField);
                                            break;
                                        }

                                    case "txt-alert":
                                    case "txt-alert-ro":
                                        {
                                            textHt = _defaultHt;
                                            // An alert box for a field of type "TEXT" is two rows
                                            // tall; other types get one row.
                                            if (fldTypeAry[j] == "TEXT")
                                                textHt = _defaultHt * 2;
                                            AddTextBox(controlFlag, fldTypeAry[j], fldNameAry[j], fldFormatAry[j], textHt, gridVal, yPos, rowVertPos, rememberPref, fldButtonAry[j], gridMultiField); // this one has a larger font, for notes and the like
                                            break;
                                        }

                                    case "cbo":
                                    case "cbo-add":
                                    case "cbo-add-clr":
                                    case "cbo-refresh":
                                    case "cbo-refresh-":
                                    case "cbo-yn":
                                    case "cbo-yn+":
                                    case "cbo-btn":
                                        {
                                            textHt = _defaultHt + 4;
                                            // Four options are read from the flag: any "cbo-add"
                                            // kind, any kind starting with "cbo-refresh", exactly
                                            // "cbo-refresh-", and exactly "cbo-btn"; "cbo-yn"
                                            // kinds set none of them.
                                            AddComboBoxField(fldNameAry[j], gridVal, yPos, rowVertPos, rememberPref, controlFlag.Contains("cbo-add"), controlFlag.StartsWith("cbo-refresh"), controlFlag == "cbo-refresh-", controlFlag == "cbo-btn", gridMultiField);
                                            break;
                                        }

                                    case "chktxt":
                                    case "chktxt-ro":
                                        {
                                            textHt = _defaultHt + 4;
                                            {
                                                // A 2 px step is added only when a check box starts
                                                // a new run. That means the previous field isn't a
                                                // chktxt kind, this field doesn't continue a group
                                                // (labelContText empty or "1"), and it has no
                                                // section header.
                                                if ((j == 0 || fldControlAry[j - 1] != "chktxt" & fldControlAry[j - 1] != "chktxt-ro") & (labelContText == "" | labelContText == "1") & fldSectionAry[j] == "")
                                                {
                                                    // have to add a vert space for this check box?
                                                    yPos = yPos + 2;
                                                }

                                                AddCheckBox(fldNameAry[j], fldLabelAry[j], gridVal, yPos, rowVertPos, rememberPref, controlFlag);

                                            }

                                            break;
                                        }

                                    case "chklst":
                                    case "chklst-x":
                                    case "chklst-x+":
                                    case "chklst+":
                                    case "chklst-xx":
                                        {
                                            // The default height is 3.5 rows, so 20 px rows give
                                            // 70. "chklst+" and "chklst-x+" get 10 rows.
                                            // "chklst-xx" gets 8 rows with xCol false, and
                                            // "chklst-x" keeps 3.5 rows with xCol false.
                                            bool xCol = true;
                                            textHt = (int)Math.Round(_defaultHt * 3.5d);

                                            // can value in the listbox be changed?
                                            if (controlFlag == "chklst+" | controlFlag == "chklst-x+")
                                            {
                                                textHt = _defaultHt * 10;
                                            }
                                            else if (controlFlag == "chklst-xx")       // make it smaller
                                            {
                                                textHt = _defaultHt * 8;
                                                xCol = false;
                                            }
                                            else if (controlFlag == "chklst-x" | controlFlag == "chklst-x+")
                                            {
                                                xCol = false;
                                            }

                                            AddCheckedListbox(fldNameAry[j], textHt, gridVal, yPos, rowVertPos, rememberPref, fldButtonAry[j], xCol, gridMultiField);

                                            break;
                                        }

                                    case "lst":
                                    case "lst-disp":
                                    case "lst-2":
                                    case "lst-3":
                                    case "lst-4":
                                    case "lst-script":
                                    case "lst-script-btn":
                                    case "lst-ns":
                                    case "lst-2-ns":
                                    case "lst-3-ns":
                                    case "lst-4-ns":
                                    case "lst-6-ns":
                                        {
                                            // "-ns" turns sorting off and is removed, so
                                            // "lst-3-ns" is sized as "lst-3". The fixed-height
                                            // kinds are rewritten to "lst" in fldControlAry, and
                                            // that array is read for earlier fields only by the
                                            // check box spacing rule.
                                            bool withSorting = !controlFlag.Contains("-ns");
                                            controlFlag = controlFlag.Replace("-ns", "");
                                            switch (controlFlag ?? "")
                                            {
                                                case "lst-2":
                                                    {
                                                        textHt = _defaultHt * 2;
                                                        fldControlAry[j] = "lst";
                                                        break;
                                                    }

                                                case "lst-3":
                                                    {
                                                        textHt = _defaultHt * 3;
                                                        fldControlAry[j] = "lst";
                                                        break;
                                                    }

                                                case "lst-4":
                                                    {
                                                        textHt = _defaultHt * 4;
                                                        fldControlAry[j] = "lst";
                                                        break;
                                                    }

                                                default:
                                                    {
                                                        // Any other list kind, such as "lst", "lst-disp",
                                                        // "lst-script" or "lst-6", is 6 rows tall.
                                                        textHt = _defaultHt * 6;
                                                        break;
                                                    }
                                            }

                                            bool yesEditing = controlFlag.Contains("+");
                                            // "script" kinds set the first recording option, and
                                            // "script-btn" kinds set both.
                                            bool yesRecording = controlFlag.Contains("script");
                                            bool yesRecording2 = controlFlag.Contains("script-btn");
                                            bool listDisplayLabels = controlFlag == "lst-disp" | controlFlag == "lst-disp-";
                                            AddListBox(fldNameAry[j], textHt, gridVal, yPos, rowVertPos, rememberPref, fldButtonAry[j], yesRecording, yesRecording2, listDisplayLabels, withSorting, gridMultiField, yesEditing);
                                            break;
                                        }

                                    case "lst-lg":              // a large listbox should be used here
                                        {
                                            // A large list: 9 rows with sorting on and every other
                                            // option off.
                                            textHt = _defaultHt * 9;
                                            AddListBox(fldNameAry[j], textHt, gridVal, yPos, rowVertPos, rememberPref, fldButtonAry[j], false, false, false, true, gridMultiField, false);
                                            break;
                                        }

                                    case "lst-link":
                                    case "lst-link-lg":
                                        {
                                            // A link list is 6 rows, or 10 for "lst-link-lg",
                                            // minus 10 px. For example, 20 px rows give 110 or
                                            // 190.
                                            textHt = _defaultHt * 6;
                                            if (controlFlag == "lst-link-lg")
                                                textHt = _defaultHt * 10;
                                            textHt = textHt - 10;
                                            AddLinkList(fldNameAry[j], textHt, gridVal, yPos, rowVertPos, rememberPref);         // a list of the links to other record tables
                                            break;
                                        }

                                    case "rtf-3":
                                    case "rtf-4":
                                    case "rtf-5":
                                    case "rtf-6":
                                    case "rtf-7":
                                    case "rtf-8":
                                    case "rtf-9":
                                    case "rtf-10":
                                    case "rtf-11":
                                    case "rtf-12":
                                        {
                                            // The number after "rtf-" is the row count, so "rtf-5"
                                            // gives 5 × _defaultHt.
                                            string rtfHtg = controlFlag.Replace("rtf-", "");
                                            if (Information.IsNumeric(rtfHtg))
                                            {
                                                textHt = _defaultHt * Conversions.ToInteger(rtfHtg);
                                            }
                                            else
                                            {
                                                textHt = _defaultHt * 6;
                                            }

                                            AddRichTextBox(controlFlag, fldTypeAry[j], fldNameAry[j], fldFormatAry[j], textHt, gridVal, yPos, rowVertPos, rememberPref, fldButtonAry[j]);        // like a text box but with formatters and info
                                            break;
                                        }
                                }

                                if (controlFlag.StartsWith("txt-m"))
                                {
                                    // Height comes from the number after "m-", so "txt-m-5" gives 5
                                    // rows; without one it comes from the count of "m"s plus one,
                                    // so "txt-mmm" gives 4 rows.
                                    string txtBoxLen = controlFlag.Replace("txt-", "");         // txt-m-5 OR txt-m-5-ro OR txt-m-5-browse
                                    // Suffixes are removed before reading the count, so
                                    // "txt-m-5-ro" and "txt-m-5-browse" both come down to "m-5".
                                    txtBoxLen = txtBoxLen.Replace("-ro", "");
                                    txtBoxLen = txtBoxLen.Replace("-browse", "");
                                    textHt = _defaultHt * (Information.IsNumeric(txtBoxLen.Replace("m-", "")) ? Conversions.ToInteger(txtBoxLen.Replace("m-", "")) : txtBoxLen.Length + 1);
                                    AddTextBox(controlFlag, fldTypeAry[j], fldNameAry[j], fldFormatAry[j], textHt, gridVal, yPos, rowVertPos, rememberPref, fldButtonAry[j], gridMultiField);
                                }
                                else if (controlFlag.StartsWith("txt-script"))
                                {
                                    // "txt-script" still contains a "-", so the text after the
                                    // last one is "script", which is not a number, and the height
                                    // falls back to 6 rows. "txt-script-4" gives 4 rows and
                                    // "txt-script-x" gives 10.
                                    string txtBoxLen = "6";   // txt-script
                                    if (controlFlag.Contains("-"))
                                    { // txt-script-4
                                        txtBoxLen = controlFlag.Substring(controlFlag.LastIndexOf("-") + 1);

                                        // check for the legacy "txt-script-x" format, which does not exist anymore.
                                        if (txtBoxLen == "x")
                                        {
                                            txtBoxLen = "10";
                                        }

                                        if (!Information.IsNumeric(txtBoxLen))
                                        {
                                            txtBoxLen = "6";     // default
                                        }
                                    }

                                    textHt = _defaultHt * Conversions.ToInteger(txtBoxLen);
                                    AddTextBox(controlFlag, fldTypeAry[j], fldNameAry[j], fldFormatAry[j], textHt, gridVal, yPos, rowVertPos, rememberPref, fldButtonAry[j], gridMultiField);
                                }
                                else if (controlFlag.StartsWith("att"))
                                {
                                    // "att-5" gives 5 rows; "att", or any suffix that is not a
                                    // number, gives 6.
                                    string txtBoxLen = controlFlag.Replace("att-", "");         // att-5
                                    textHt = !Information.IsNumeric(txtBoxLen) ? _defaultHt * 6 : _defaultHt * Conversions.ToInteger(txtBoxLen);
                                    AddAttachmentList(fldNameAry[j], textHt, gridVal, yPos, rowVertPos, rememberPref, fldButtonAry[j]);
                                }
                            }

                            // add a help button if the control flag asked for one
                            if (addHelpButton)
                            {
                                rememberPref = rememberPref + 1;
                                AddHelpButton(fldNameAry[j], rowVertPos, yPos, rememberPref);
                            }

                            // add a comment button if the control flag asked for one
                            if (addCommentButton)
                            {
                                rememberPref = rememberPref + 1;
                                AddCommentButton(fldNameAry[j], rowVertPos, yPos, rememberPref);
                            }

                            // Records this row's top so a following group member can return to it.
                            lastVertPos = yPos;

                            // add more vertical space because the next text field will overlap

                            if (j != useGridView)      // if you do, it will add more pixels to the control, making it too tall for the box
                            {
                                // The field after an "image-m" picture therefore starts at the
                                // picture's top y.
                                yPos = yPos + textHt + _defaultGap;
                            }

                            if (yPos > maxVertPos)
                            {
                                maxVertPos = yPos;
                            }

                            // With a single column, maxVertPosRight follows maxVertPos. With two
                            // columns it is set only where the second column begins, to the first
                            // column's bottom.
                            if (column2Field.Length == 0)
                            {
                                maxVertPosRight = maxVertPos;
                            }

                        }
                    }
                    else if (j != useGridView && FindMyControl(fldNameAry[j]) is null)
                    {

                        // non-visible control is created
                        var t = new TextBox();
                        // A field that is not visible, is not the "image-m" field, and has no
                        // control found by FindMyControl gets a hidden TextBox named after it. The
                        // boxes are stacked _defaultHt apart in pnlHidden.
                        pnlHidden.Controls.Add(t);

                        errorHgt = errorHgt + _defaultHt;
                        t.Name = fldNameAry[j];
                        t.Width = 30;
                        t.Top = errorHgt;
                        t.Left = 10;
                        t.Anchor = AnchorStyles.Top | AnchorStyles.Left;
                        t.TextAlign = HorizontalAlignment.Left;
                        t.ForeColor = Color.Black;
                        t.TabStop = false;
                        t.Visible = false;
                    }
                }

                // enable attachment functions if named fields were detected during processing
                if (_attachFld.Length > 0 & _attachFldComp.Length > 0 & _attachFldFile.Length > 0 & _attachFldImg.Length > 0)
                {
                    _attachFunctionsOK = true;
                }
                else
                {
                    _attachFunctionsOK = false;
                }

                yPos = yPos + 6;
                if (maxVertPosRight < Panel1.Height)
                {
                    maxVertPosRight = Panel1.Height;    // minimum for form display
                }

                // Runs while Panel1 is still hidden, once every control exists.
                SelectFirstControl();
                // Panel1 ends 24 px below the lowest control, and this control adds _defaultGap to
                // that.
                Panel1.Height = maxVertPos + 24;
                Height = Panel1.Height + _defaultGap;     // same as my padding above
                Panel1.Visible = true;              // but this is a slow one

                // The parent form gets the panel height plus 42 px, capped at the screen's working
                // height minus 24. For example, a 600 px panel gives 642, and a 1040 px working
                // area caps the height at 1016.
                int neededHt = Panel1.Height + 42;   // add some padding - we want to leave a little room above and below the text box, but not much
                int yPosMax = BaseCode6.My.MyProject.Computer.Screen.WorkingArea.Height - 24;
                if (neededHt < yPosMax)
                {
                    ParentForm.Height = neededHt;
                }
                else
                {
                    ParentForm.Height = yPosMax;
                }

                // The parent form's width and minimum width become LastCtrlRight plus 60; the
                // minimum height is left at 0.
                LastCtrlRight = LastCtrlRight + 60;       // need a bit more room for each data control
                _minimumWidth = LastCtrlRight;
                ParentForm.Width = _minimumWidth;
                ParentForm.MinimumSize = new Size(ParentForm.Width, 0);
                // Set only on success; a failed build leaves it as it was.
                _isLoaded = true;
                pnlHidden.Visible = false;
                functionReturnValue = true;
            }
            catch (Exception ex)
            {
                // Any failure is logged through gLogs and the method returns false; controls
                // already added stay in place and Panel1 may remain hidden.
                var e = ex;
                functionReturnValue = false;
                gLogs.WriteToLog(ref e, true);
            }
            finally
            {
                // Runs on success and on failure, so the measuring fonts are always released.
                plainFont.Dispose();
                boldFont.Dispose();
            }

            return functionReturnValue;
        }

        /// <summary>
        /// Wraps labelText into rows no wider than maxLength minus 12 px, measured in this
        /// control's font, and ends every row with formatTag. Text whose width without the tag fits
        /// comes back unchanged as a single row. Longer text is built one character at a time; when
        /// the row reaches the limit it is cut back to its last space, and the cut-off word starts
        /// the next row. A row with no space in it throws, and the catch returns the whole text as
        /// one row.
        /// </summary>
        private string[] SplitLabelIntoRows(string labelText, int maxLength, string formatTag)
        {
            string[] retArr = null;
            string tempLabel = "";
            string tempStr = "";
            int j = 0; int k = 0;
            try
            {
                // k starts at -1, so the first row grows the array to one slot and lands at index
                // 0.
                retArr = new string[1];
                k = -1;
                tempLabel = "";
                tempStr = "";
                // maxLength is a parameter passed by value, so taking 12 px off here changes only
                // the local limit.
                maxLength = maxLength - 12;
                if (gText.MeasureTextLength(labelText.Replace(formatTag, ""), Font) > maxLength)
                {
                    string maz;
                    var loopTo = labelText.Length - 1;
                    for (j = 0; j <= loopTo; j++)
                    {
                        maz = labelText.Substring(j, 1);
                        tempLabel = tempLabel + maz;
                        if (gText.MeasureTextLength(tempLabel, Font) >= maxLength)
                        {
                            // we're longer than the max allowable width - set each
                            tempStr = tempLabel.Substring(tempLabel.LastIndexOf(" "));     // the last word
                            // The carried word keeps its leading space; a row is trimmed only when
                            // it gets cut, so the final row keeps that space.
                            tempLabel = tempLabel.Substring(0, tempLabel.Length - tempStr.Length).Trim();        // trimmed and the last word removed
                            k = k + 1;

                            // append the next array row with basic data
                            retArr = (string[])Utils.CopyArray(retArr, new string[k + 1]);

                            // The tag is added only when the row does not already end with it, so
                            // a tag that was part of the text is not doubled.
                            if (tempLabel.EndsWith(formatTag))
                            {
                                retArr[k] = tempLabel;
                            }
                            else
                            {
                                retArr[k] = tempLabel + formatTag;
                            }

                            tempLabel = tempStr;
                            tempStr = "";
                        }
                    }

                    // Whatever text is left after the last cut becomes the final row, tagged the
                    // same way.
                    if (tempLabel.Length > 0)
                    {
                        k = k + 1;

                        // append the next array row with basic data (yup, we did the same code twice)
                        retArr = (string[])Utils.CopyArray(retArr, new string[k + 1]);

                        if (tempLabel.EndsWith(formatTag))
                        {
                            retArr[k] = tempLabel;
                        }
                        else
                        {
                            retArr[k] = tempLabel + formatTag;
                        }
                    }
                }
                else
                {
                    retArr[0] = labelText;
                }
            }
            catch (Exception ex)
            {
                // Logged without the second flag set, and the caller still gets usable output: one
                // row holding the whole text.
                var e = ex;
                gLogs.WriteToLog(ref e, false);
                retArr = new[] { labelText };
            }

            return retArr;
        }

        /// <summary>
        /// Resets the layout state: it removes panel controls, empties the required list, drops the
        /// preview button and context menu, removes every menu item from last to first, and clears
        /// and then nulls the visible-field lists. Any exception is swallowed, so callers never see
        /// a failure. After this the visible lists are null until InitializeFieldControl runs
        /// again.
        /// </summary>
        internal void CloseControl()
        {
            try
            {
                // Resets the Visual Basic runtime's error state before cleanup starts.
                Microsoft.VisualBasic.CompilerServices.ProjectData.ClearProjectError();
                ClearPanels();
                _requiredFields.Clear();
                _btnPreview = null;

                _blankContextMenu = null;
                for (int j = mnuOpts.Items.Count - 1; j >= 0; j -= 1)
                    mnuOpts.Items.RemoveAt(j);
                if (_visFlds != null)
                {
                    _visFlds.Clear();
                    _visFlds = null;
                }

                if (_visLbls != null)
                {
                    _visLbls.Clear();
                    _visLbls = null;
                }

                if (_visSecs != null)
                {
                    _visSecs.Clear();
                    _visSecs = null;
                }

                _coloredFields = null;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Removes and disposes every control in pnlHidden and in Panel1, walking each collection
        /// from the end so removals don't shift entries still to be visited. btnOpts and
        /// btnStickyNote are only hidden and stay in Panel1. Returns true on success, or false
        /// after logging a failure.
        /// </summary>
        private bool ClearPanels()
        {
            bool functionReturnValue = false;
            try
            {
                pnlHidden.Visible = false;
                for (int i = pnlHidden.Controls.Count - 1; i >= 0; i--)
                {
                    Control C = pnlHidden.Controls[i];
                    pnlHidden.Controls.Remove(C);
                    C.Dispose();
                }

                pnlHidden.Refresh();
                for (int i = Panel1.Controls.Count - 1; i >= 0; i--)
                {
                    Control ctl = Panel1.Controls[i];
                    string ctrlName = ctl.Name;
                    // These two named controls stay in the panel for the next layout, and
                    // InitializeFieldControl hides btnOpts again before option buttons are added.
                    switch (ctrlName ?? "")
                    {
                        case "btnOpts":
                        case "btnStickyNote":
                            {
                                ctl.Visible = false;
                                break;
                            }

                        default:
                            {
                                Panel1.Controls.Remove(ctl);
                                ctl.Dispose();
                                break;
                            }
                    }
                }

                // Repaints both panels and the control so disposed controls disappear at once.
                Panel1.Refresh();
                Refresh();
                functionReturnValue = true;
            }
            catch (Exception ex)
            {
                var e = ex;
                functionReturnValue = false;
                gLogs.WriteToLog(ref e, false);
            }

            return functionReturnValue;
        }

        /// <summary>
        /// Selects the control of the field named in _firstVisibleField, and does nothing when that
        /// name is empty; errors are logged instead of thrown.
        /// </summary>
        private void SelectFirstControl()
        {
            try
            {
                if (_firstVisibleField.Length > 0)
                {
                    SelectControlByFieldName(_firstVisibleField);
                }
            }
            catch (Exception ex)
            {
                var e = ex;
                gLogs.WriteToLog(ref e, true);
            }
        }

    }
}
