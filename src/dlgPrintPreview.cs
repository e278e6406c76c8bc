/*
 * Extends the standard print preview dialog with a rearranged toolbar, a printer chooser, a status
 * line naming the active printer, and buttons that hand the previewed document to a mailbox or an
 * email. OpenPage is the entry point: it runs SetupInterface to restyle or build the toolbar, then
 * shows the dialog modally. The Mailbox and Send Email buttons either pop up a two-item format
 * menu or raise their event at once, depending on IsRichTextDocument. The menu items read
 * _useMailBox, set by whichever button opened the menu, to choose which event to raise. The
 * constructor subscribes handlers that save the document as a PDF in the temp directory and pass
 * that file on.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Microsoft.VisualBasic.CompilerServices;

namespace BaseCode6
{
    /// <summary>
    /// Several properties wrap their field with a setter that moves the Click handler from the old
    /// item to the new one, so handlers are attached simply by assigning the item, as the
    /// constructor and InitializeComponent do.
    /// </summary>
    [DesignerGenerated()]
    class dlgPrintPreview : PrintPreviewDialog
    {

        // Form overrides dispose to clean up the component list.
        [DebuggerNonUserCode()]
        protected override void Dispose(bool disposing)
        {
            // The finally makes base.Dispose run even if disposing the container throws.
            try
            {
                // Only an explicit Dispose (disposing true) releases the container's components; a
                // finalizer call runs just the base cleanup.
                if (disposing && components != null)
                    components.Dispose();
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        /// <summary>
        /// Builds the image list from the form's resources and names each image by index, so
        /// GetImage and GetIconImage can find it by key. It also builds the two-item format menu.
        /// Layout is suspended while properties are set and resumed once at the end. Assigning
        /// miAttachRTF and miAttachWordDoc goes through their setters, which hook their Click
        /// handlers.
        /// </summary>
        [DebuggerStepThrough()]
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(dlgPrintPreview));
            this.ImageList1 = new System.Windows.Forms.ImageList(components);
            this.mnuEmailDoc = new System.Windows.Forms.ContextMenuStrip(components);
            this.miAttachRTF = new System.Windows.Forms.ToolStripMenuItem();
            this.miAttachWordDoc = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuEmailDoc.SuspendLayout();
            this.SuspendLayout();
            // 
            // ImageList1
            // 
            this.ImageList1.ImageStream = (ImageListStreamer)resources.GetObject("ImageList1.ImageStream");
            this.ImageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.ImageList1.Images.SetKeyName(0, "Close");
            this.ImageList1.Images.SetKeyName(1, "Email");
            this.ImageList1.Images.SetKeyName(2, "Printer");
            this.ImageList1.Images.SetKeyName(3, "Change");
            this.ImageList1.Images.SetKeyName(4, "Page1");
            this.ImageList1.Images.SetKeyName(5, "Page2");
            this.ImageList1.Images.SetKeyName(6, "Page3");
            this.ImageList1.Images.SetKeyName(7, "Page4");
            this.ImageList1.Images.SetKeyName(8, "Page6");
            this.ImageList1.Images.SetKeyName(9, "PrintPreview");
            this.ImageList1.Images.SetKeyName(10, "Zoom");
            this.ImageList1.Images.SetKeyName(11, "mailbox");
            // 
            // mnuEmailDoc
            // 
            this.mnuEmailDoc.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mnuEmailDoc.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miAttachRTF,
            this.miAttachWordDoc});
            this.mnuEmailDoc.Name = "ContextMenuStrip1";
            this.mnuEmailDoc.Size = new System.Drawing.Size(210, 48);
            // 
            // miAttachRTF
            // 
            this.miAttachRTF.Image = (System.Drawing.Image)resources.GetObject("miAttachRTF.Image");
            this.miAttachRTF.Name = "miAttachRTF";
            this.miAttachRTF.Size = new System.Drawing.Size(209, 22);
            this.miAttachRTF.Text = "Save As .RTF File";
            // 
            // miAttachWordDoc
            // 
            this.miAttachWordDoc.Image = (System.Drawing.Image)resources.GetObject("miAttachWordDoc.Image");
            this.miAttachWordDoc.Name = "miAttachWordDoc";
            this.miAttachWordDoc.Size = new System.Drawing.Size(209, 22);
            this.miAttachWordDoc.Text = "Save As Word Document";
            // 
            // dlgPrintPreview
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(448, 266);
            this.Name = "dlgPrintPreview";
            this.Text = "dlgPrintPreview";
            this.mnuEmailDoc.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        // Required by the Component Designer
        System.ComponentModel.IContainer components;
        /// <summary>
        /// Synchronized accessors lock on the dialog instance while the field is read or written;
        /// the same holds for every wrapped control property below.
        /// </summary>
        internal virtual ImageList ImageList1
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _ImageList1;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _ImageList1 = value;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ImageList _ImageList1;
        internal virtual ContextMenuStrip mnuEmailDoc
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _mnuEmailDoc;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _mnuEmailDoc = value;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ContextMenuStrip _mnuEmailDoc;
        internal virtual ToolStripMenuItem miAttachRTF
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _miAttachRTF;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // The setter unhooks the handler from the item being replaced and hooks it to the
                // new one, so the handler stays on exactly the current item, and assigning null
                // leaves it on none.
                EventHandler handler = miAttachRTF_Click;
                if (_miAttachRTF != null)
                {
                    _miAttachRTF.Click -= handler;
                }

                _miAttachRTF = value;
                if (_miAttachRTF != null)
                {
                    _miAttachRTF.Click += handler;
                }
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ToolStripMenuItem _miAttachRTF;
        internal virtual ToolStripMenuItem miAttachWordDoc
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _miAttachWordDoc;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // Same handler swap as miAttachRTF, for the Word-document menu item.
                EventHandler handler = miAttachWordDoc_Click;
                if (_miAttachWordDoc != null)
                {
                    _miAttachWordDoc.Click -= handler;
                }

                _miAttachWordDoc = value;
                if (_miAttachWordDoc != null)
                {
                    _miAttachWordDoc.Click += handler;
                }
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ToolStripMenuItem _miAttachWordDoc;

        /// <summary>
        /// Created in the constructor and reused by each btnPrinter_Click.
        /// </summary>
        private PrintDialog dlgPrint
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _dlgPrint;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _dlgPrint = value;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private PrintDialog _dlgPrint;

        /// <summary>
        /// Holds either the base dialog's own strip named "ToolStrip1" or one built in
        /// SetupInterface; it also anchors the format menu.
        /// </summary>
        private ToolStrip myToolbar
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _myToolbar;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _myToolbar = value;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ToolStrip _myToolbar;

        /// <summary>
        /// Assigned only when the base dialog's page and zoom buttons are present.
        /// </summary>
        private ToolStripSplitButton btnZoom
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _btnZoom;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _btnZoom = value;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ToolStripSplitButton _btnZoom;

        /// <summary>
        /// Scratch reference reused for each of the five page-count buttons in turn while their
        /// images are set.
        /// </summary>
        private ToolStripButton btnXtra
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _btnXtra;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _btnXtra = value;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ToolStripButton _btnXtra;

        private ToolStripButton btnClose
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _btnClose;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _btnClose = value;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ToolStripButton _btnClose;

        private ToolStripButton btnPrint
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _btnPrint;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _btnPrint = value;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ToolStripButton _btnPrint;

        private ToolStripButton btnMailBox
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _btnMailBox;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // Assigning the button in the constructor hooks btnMailBox_Click here; the
                // btnEmail and btnPrinter setters do the same for their handlers.
                EventHandler handler = btnMailBox_Click;
                if (_btnMailBox != null)
                {
                    _btnMailBox.Click -= handler;
                }

                _btnMailBox = value;
                if (_btnMailBox != null)
                {
                    _btnMailBox.Click += handler;
                }
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ToolStripButton _btnMailBox;

        private ToolStripButton btnEmail
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _btnEmail;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler handler = btnEmail_Click;
                if (_btnEmail != null)
                {
                    _btnEmail.Click -= handler;
                }

                _btnEmail = value;
                if (_btnEmail != null)
                {
                    _btnEmail.Click += handler;
                }
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ToolStripButton _btnEmail;

        private ToolStripButton btnPrinter
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _btnPrinter;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler handler = btnPrinter_Click;
                if (_btnPrinter != null)
                {
                    _btnPrinter.Click -= handler;
                }

                _btnPrinter = value;
                if (_btnPrinter != null)
                {
                    _btnPrinter.Click += handler;
                }
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ToolStripButton _btnPrinter;

        private StatusStrip myStatusStrip
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _myStatusStrip;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _myStatusStrip = value;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private StatusStrip _myStatusStrip;

        /// <summary>
        /// Shows the active printer's name in the status strip; it is refreshed after a printer
        /// change.
        /// </summary>
        private ToolStripStatusLabel myPrinterNameLabel;
        /// <summary>
        /// Prefix for error-log messages, giving e.g. "dlgPrintPreview.GetImage:" followed by the
        /// message.
        /// </summary>
        string _myName = "dlgPrintPreview.";
        /// <summary>
        /// Records which toolbar button opened the format menu: true for Mailbox, false for Send
        /// Email. The menu handlers read it, so it is set before the menu is shown. If neither
        /// button has been pressed it stays false, and a menu choice goes to email.
        /// </summary>
        bool _useMailBox = false;
        /// <summary>
        /// When true, the Mailbox and Send Email buttons show the format menu; when false, they
        /// raise their event straight away.
        /// </summary>
        private bool _isRichTextDocument = true;
        /// <summary>
        /// Write-only; shows or hides both buttons together, so both must already exist, which the
        /// constructor ensures.
        /// </summary>
        internal bool ShowEmailButton
        {
            set
            {
                btnEmail.Visible = value;
                btnMailBox.Visible = value;
            }
        }

        internal bool IsRichTextDocument
        {
            get
            {
                return _isRichTextDocument;
            }
            set
            {
                _isRichTextDocument = value;
            }
        }

        /// <summary>
        /// The print dialog, the three extra buttons and the status strip are created before
        /// InitializeComponent. Assigning the buttons through their properties attaches their Click
        /// handlers.
        /// </summary>
        public dlgPrintPreview()
        {
            dlgPrint = new PrintDialog();
            btnMailBox = new ToolStripButton();
            btnEmail = new ToolStripButton();
            btnPrinter = new ToolStripButton();
            myStatusStrip = new StatusStrip();
            myPrinterNameLabel = new ToolStripStatusLabel();
            InitializeComponent();
            // The previewed document goes to the Mailbox or into an email as a PDF file.
            StoreInMailbox += attachAsWordDoc => { string f = SaveDocumentAsPdf(); if (f.Length > 0) gMailbox.Mailbox.AddDocumentFileToList(f); };
            // Both handlers ignore the attachAsWordDoc flag, so whichever menu item or button
            // raised the event, a PDF is saved; nothing is passed on if saving returned an empty
            // path.
            SendEmail += attachAsWordDoc => { string f = SaveDocumentAsPdf(); if (f.Length > 0) gMSOutlook.SendEmailMessage("", Document.DocumentName, "", new System.Collections.ArrayList { f }); };
        }

        /// <summary>
        /// Returns the full path of the saved PDF, or an empty string when saving fails.
        /// </summary>
        private string SaveDocumentAsPdf()
        {
            // The document name goes through CleanupTableName before it is used as a file name; if
            // the result is empty, "Document" is used instead.
            string name = gText.CleanupTableName(Document.DocumentName, true);
            // The temp-directory string and the file name are joined directly, with no separator
            // added here; a cleaned name of "Report" gives the temp directory string followed by
            // "Report.pdf".
            string path = gFiles.GetTempDirectory() + (name.Length > 0 ? name : "Document") + ".pdf";
            // SavePrintDocument's boolean result decides success; on false, the empty string tells
            // the constructor's handlers to skip the mailbox or email step.
            return gPDFUtils.SavePrintDocument(Document, path) ? path : "";
        }

        /// <summary>
        /// Setup must run before ShowDialog, which blocks until the user closes the preview. Any
        /// exception from these steps is logged instead of reaching the caller.
        /// </summary>
        internal void OpenPage()
        {
            try
            {
                SetupInterface();
                CenterToScreen();
                BringToFront();
                ShowDialog();
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex, true, "");
            }
        }

        private void SetupInterface()
        {
            // Toolbar font size in points.
            float tbFontSize = (float)9.0;
            try
            {
                dlgPrint.ShowNetwork = true;
                // A blank PrintDocument is made if none was assigned, because later steps read
                // Document.PrinterSettings.
                if (Document == null)
                    Document = new System.Drawing.Printing.PrintDocument();
                Icon = GetIconImage("PrintPreview");
                Text = "Print Preview";
                // Sizes the dialog to 90 percent of the primary screen, rounded; a 1920 by 1080
                // screen gives 1728 by 972. The checked cast throws OverflowException if the
                // result does not fit in an int.
                Width = checked((int)Math.Round(Screen.PrimaryScreen.Bounds.Width * 0.90));
                Height = checked((int)Math.Round(Screen.PrimaryScreen.Bounds.Height * 0.90));
                // Lets the preview control pick the zoom so the pages fit its area.
                PrintPreviewControl.AutoZoom = true;
                // The base PrintPreviewDialog builds its own toolbar. Its buttons are found by
                // their internal names ("ToolStrip1", "onepageToolStripButton" and so on). If a
                // name other than these is missing, the cast or member access throws and the rest
                // of the setup is skipped and logged.
                myToolbar = (ToolStrip)Controls["ToolStrip1"];
                // A null result means the base dialog has no control named "ToolStrip1". A strip
                // is then built with Close and Print buttons carrying the same names that the
                // lookups below use.
                if (myToolbar == null)
                {
                    // Mono's PrintPreviewDialog has a ToolBar of its own (pages and zoom; its Print
                    // button does nothing), so Close, Print and the buttons below go on a ToolStrip
                    // of ours. Its preview control is anchored, not docked: docked last, it fills
                    // what the toolbars and the status strip leave.
                    PrintPreviewControl.Dock = DockStyle.Fill;
                    PrintPreviewControl.BringToFront();
                    myToolbar = new ToolStrip();
                    myToolbar.Items.Add(new ToolStripButton { Name = "CloseToolStripButton", Text = "Close" });
                    myToolbar.Items.Add(new ToolStripButton { Name = "PrintToolStripButton" });
                    // Close is wired here directly; on the base dialog's strip, its existing Close
                    // behaviour is kept.
                    myToolbar.Items[0].Click += (s, e) => Close();
                    // Print on this strip goes to btnPrintOwn_Click.
                    myToolbar.Items[1].Click += btnPrintOwn_Click;
                    Controls.Add(myToolbar);
                }
                myToolbar.Font = new Font("Arial", tbFontSize, FontStyle.Regular);
                // Only the base dialog's strip has a one-page button, so this block is skipped for
                // a strip built above.
                if (myToolbar.Items["onepageToolStripButton"] != null)
                {
                btnXtra = (ToolStripButton)myToolbar.Items["onepageToolStripButton"];
                btnXtra.Image = GetImage("Page1");
                btnXtra = (ToolStripButton)myToolbar.Items["twopagesToolStripButton"];
                btnXtra.Image = GetImage("Page2");
                btnXtra = (ToolStripButton)myToolbar.Items["threepagesToolStripButton"];
                btnXtra.Image = GetImage("Page3");
                btnXtra = (ToolStripButton)myToolbar.Items["fourpagesToolStripButton"];
                btnXtra.Image = GetImage("Page4");
                btnXtra = (ToolStripButton)myToolbar.Items["sixpagesToolStripButton"];
                btnXtra.Image = GetImage("Page6");
                btnZoom = (ToolStripSplitButton)myToolbar.Items["zoomToolStripSplitButton"];
                btnZoom.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
                btnZoom.TextImageRelation = TextImageRelation.ImageBeforeText;
                btnZoom.Image = GetImage("Zoom");
                }
                // Close and Print are found by name on either strip, and each gets an image placed
                // before its text.
                btnClose = (ToolStripButton)myToolbar.Items["CloseToolStripButton"];
                btnClose.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
                btnClose.TextImageRelation = TextImageRelation.ImageBeforeText;
                btnClose.Image = GetImage("Close");
                btnPrint = (ToolStripButton)myToolbar.Items["PrintToolStripButton"];
                btnPrint.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
                btnPrint.TextImageRelation = TextImageRelation.ImageBeforeText;
                btnPrint.Image = GetImage("Printer");
                btnPrint.Text = "Print";
                // The three added buttons get their names, labels and images from the image list;
                // "Mailbox" finds the key "mailbox" because ImageList key lookup ignores case.
                btnPrinter.Name = "btnPrinter";
                btnPrinter.Text = "Change Printer";
                btnPrinter.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
                btnPrinter.TextImageRelation = TextImageRelation.ImageBeforeText;
                btnPrinter.Image = GetImage("Change");
                myToolbar.Items.Add(btnPrinter);
                btnMailBox.Name = "btnMailBox";
                btnMailBox.Text = "Mailbox";
                btnMailBox.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
                btnMailBox.TextImageRelation = TextImageRelation.ImageBeforeText;
                btnMailBox.Image = GetImage("Mailbox");
                myToolbar.Items.Add(btnMailBox);
                btnEmail.Name = "btnEmail";
                btnEmail.Text = "Send Email";
                btnEmail.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
                btnEmail.TextImageRelation = TextImageRelation.ImageBeforeText;
                btnEmail.Image = GetImage("Email");
                myToolbar.Items.Add(btnEmail);
                var sep1 = new ToolStripSeparator();
                var sep2 = new ToolStripSeparator();
                var sep3 = new ToolStripSeparator();
                var sep4 = new ToolStripSeparator();
                // The inserts put Close, Change Printer, Print, Mailbox and Send Email at indexes
                // 0, 2, 4, 6 and 8, with a separator between each pair, ahead of the strip's other
                // items.
                myToolbar.Items.Insert(0, btnClose);
                myToolbar.Items.Insert(1, sep1);
                myToolbar.Items.Insert(2, btnPrinter);
                myToolbar.Items.Insert(3, sep2);
                myToolbar.Items.Insert(4, btnPrint);
                myToolbar.Items.Insert(5, sep3);
                myToolbar.Items.Insert(6, btnMailBox);
                myToolbar.Items.Insert(7, sep4);
                myToolbar.Items.Insert(8, btnEmail);
                // The email and mailbox buttons are shown only when the preference
                // General|OutlookInstalled is "1"; with no value Outlook is looked for and saved.
                ShowEmailButton = gMSOutlook.OutlookInstalled();
                // The printer name comes from Document's settings, which is why Document was made
                // non-null earlier.
                myPrinterNameLabel.Text = "Active Printer: " + Document.PrinterSettings.PrinterName;
                myStatusStrip.Items.Add(myPrinterNameLabel);
                Controls.Add(myStatusStrip);
                Cursor = Cursors.Default;
            }
            catch (Exception ex)
            {
                // A failure at any step leaves the remaining setup undone; the error is logged and
                // OpenPage still shows the dialog.
                gLogs.WriteToLog(ref ex, true, "");
            }
        }

        /// <summary>
        /// Print on our own toolbar: the document goes to its printer, not to the preview that the
        /// preview control left as its print controller.
        /// </summary>
        private void btnPrintOwn_Click(object sender, EventArgs e)
        {
            try
            {
                // The current controller is saved so it can be put back after printing.
                var preview = Document.PrintController;
                Document.PrintController = new System.Drawing.Printing.StandardPrintController();
                // The finally restores the previous controller even when Print throws, so the
                // preview keeps working.
                try { Document.Print(); }
                finally { Document.PrintController = preview; }
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex, true, "");
            }
        }

        /// <summary>
        /// Looks up the image by key and wraps it as an Icon for the form. Returns null when the
        /// key is absent or the conversion throws; the error is written with the _myName prefix and
        /// not raised.
        /// </summary>
        private Icon GetIconImage(string iconName)
        {
            Icon functionReturnValue = null;
            try
            {
                ImageList imageList = ImageList1;
                if (imageList.Images.ContainsKey(iconName))
                    functionReturnValue = Icon.FromHandle(((Bitmap)imageList.Images[iconName]).GetHicon());
                imageList = null;
            }
            catch (Exception ex)
            {
                functionReturnValue = null;
                gLogs.WriteErrorLog(_myName + "GetIconImage:\r\n" + ex.Message, ex.ToString(), false);
            }
            return functionReturnValue;
        }

        /// <summary>
        /// Returns the image list entry for the key, or null when the key is absent or the lookup
        /// throws, logging the error with the _myName prefix.
        /// </summary>
        private Image GetImage(string imageName)
        {
            Image functionReturnValue = null;
            try
            {
                ImageList imageList = ImageList1;
                if (imageList.Images.ContainsKey(imageName))
                    functionReturnValue = imageList.Images[imageName];
                imageList = null;
            }
            catch (Exception ex)
            {
                functionReturnValue = null;
                gLogs.WriteErrorLog(_myName + "GetImage:\r\n" + ex.Message, ex.ToString(), false);
            }
            return functionReturnValue;
        }

        /// <summary>
        /// Lets the user pick another printer and applies it to the document.
        /// </summary>
        private void btnPrinter_Click(object sender, EventArgs e)
        {
            try
            {
                var dialog = dlgPrint;
                // Selection, page-range and current-page options are turned off, so the dialog
                // only chooses a printer and its settings.
                dialog.AllowSelection = false;
                dialog.AllowSomePages = false;
                dialog.AllowCurrentPage = false;
                // Settings are applied only on OK and only if a Document exists; Cancel leaves the
                // printer and the label unchanged.
                if (dialog.ShowDialog() == DialogResult.OK && Document != null)
                {
                    Document.PrinterSettings = dialog.PrinterSettings;
                    myPrinterNameLabel.Text = "Active Printer: " + Document.PrinterSettings.PrinterName;
                }

                dialog = null;
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex, true, "");
            }
        }


        /// <summary>
        /// Raised to store the previewed document in the mailbox; the flag is true from the
        /// Word-document menu item and false otherwise.
        /// </summary>
        internal delegate void StoreInMailboxEventHandler(bool attachAsWordDoc);
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private StoreInMailboxEventHandler StoreInMailboxEvent;
        internal event StoreInMailboxEventHandler StoreInMailbox
        {
            add
            {
                // The add accessor is lock-free. It reads the current delegate, combines the new
                // handler into a new delegate, and swaps that in with CompareExchange only if the
                // field still holds what was read. If another thread changed the field meanwhile,
                // the loop retries with the fresh value.
                StoreInMailboxEventHandler storeInMailboxEventHandler = StoreInMailboxEvent;
                StoreInMailboxEventHandler storeInMailboxEventHandler2;
                do
                {
                    storeInMailboxEventHandler2 = storeInMailboxEventHandler;
                    var value2 = (StoreInMailboxEventHandler)Delegate.Combine(storeInMailboxEventHandler2, value);
                    storeInMailboxEventHandler = System.Threading.Interlocked.CompareExchange(ref StoreInMailboxEvent, value2, storeInMailboxEventHandler2);
                }
                while ((object)storeInMailboxEventHandler != (object)storeInMailboxEventHandler2);
            }
            remove
            {
                // Same compare-and-retry loop as add, removing the handler instead; removing a
                // handler that is not subscribed leaves the list unchanged.
                StoreInMailboxEventHandler storeInMailboxEventHandler = StoreInMailboxEvent;
                StoreInMailboxEventHandler storeInMailboxEventHandler2;
                do
                {
                    storeInMailboxEventHandler2 = storeInMailboxEventHandler;
                    var value2 = (StoreInMailboxEventHandler)Delegate.Remove(storeInMailboxEventHandler2, value);
                    storeInMailboxEventHandler = System.Threading.Interlocked.CompareExchange(ref StoreInMailboxEvent, value2, storeInMailboxEventHandler2);
                }
                while ((object)storeInMailboxEventHandler != (object)storeInMailboxEventHandler2);
            }
        }

        /// <summary>
        /// Marks the menu as opened from Mailbox before showing it, so a later menu choice raises
        /// StoreInMailbox.
        /// </summary>
        private void btnMailBox_Click(object sender, EventArgs e)
        {
            try
            {
                _useMailBox = true;
                if (_isRichTextDocument == true)
                {
                    // The menu is placed in toolbar coordinates at the button's lower-left corner.
                    mnuEmailDoc.Show(myToolbar, btnMailBox.Bounds.Left, btnMailBox.Bounds.Bottom);
                }
                else
                {
                    // In plain mode no format menu is shown and the mailbox event is raised at
                    // once with false, as the email event is.
                    if (StoreInMailboxEvent != null)
                        StoreInMailboxEvent(false);
                }
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex, true, "");
            }
        }

        /// <summary>
        /// Raised to send the document by email; the flag has the same meaning as for
        /// StoreInMailbox.
        /// </summary>
        internal delegate void SendEmailEventHandler(bool attachAsWordDoc);
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private SendEmailEventHandler SendEmailEvent;
        internal event SendEmailEventHandler SendEmail
        {
            add
            {
                // Same lock-free add loop as StoreInMailbox.
                SendEmailEventHandler sendEmailEventHandler = SendEmailEvent;
                SendEmailEventHandler sendEmailEventHandler2;
                do
                {
                    sendEmailEventHandler2 = sendEmailEventHandler;
                    var value2 = (SendEmailEventHandler)Delegate.Combine(sendEmailEventHandler2, value);
                    sendEmailEventHandler = System.Threading.Interlocked.CompareExchange(ref SendEmailEvent, value2, sendEmailEventHandler2);
                }
                while ( (object)sendEmailEventHandler != (object)sendEmailEventHandler2);
            }
            remove
            {
                // Same lock-free remove loop as StoreInMailbox.
                SendEmailEventHandler sendEmailEventHandler = SendEmailEvent;
                SendEmailEventHandler sendEmailEventHandler2;
                do
                {
                    sendEmailEventHandler2 = sendEmailEventHandler;
                    var value2 = (SendEmailEventHandler)Delegate.Remove(sendEmailEventHandler2, value);
                    sendEmailEventHandler = System.Threading.Interlocked.CompareExchange(ref SendEmailEvent, value2, sendEmailEventHandler2);
                }
                while ( (object)sendEmailEventHandler != (object)sendEmailEventHandler2);
            }
        }

        /// <summary>
        /// Mirror of btnMailBox_Click for email: clears _useMailBox so that a menu choice raises
        /// SendEmail.
        /// </summary>
        private void btnEmail_Click(object sender, EventArgs e)
        {
            try
            {
                _useMailBox = false;
                if (_isRichTextDocument == true)
                {
                    mnuEmailDoc.Show(myToolbar, btnEmail.Bounds.Left, btnEmail.Bounds.Bottom);
                }
                else
                {
                    // In plain mode SendEmail is raised at once with false; with no subscriber,
                    // nothing happens.
                    if (SendEmailEvent != null)
                        SendEmailEvent(false);
                }
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex, true, "");
            }
        }

        /// <summary>
        /// Routes the RTF choice to whichever event the opening button selected, passing false.
        /// </summary>
        private void miAttachRTF_Click(object sender, EventArgs e)
        {
            try
            {
                if (_useMailBox)
                {
                    if (StoreInMailboxEvent != null)
                        StoreInMailboxEvent(false);
                }
                else
                {
                    if (SendEmailEvent != null)
                        SendEmailEvent(false);
                }
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex, true, "");
            }
        }

        /// <summary>
        /// Routes the Word-document choice the same way, passing true; the handlers subscribed in
        /// the constructor do not read this flag.
        /// </summary>
        private void miAttachWordDoc_Click(object sender, EventArgs e)
        {
            try
            {
                if (_useMailBox)
                {
                    if (StoreInMailboxEvent != null)
                        StoreInMailboxEvent(true);
                }
                else
                {
                    if (SendEmailEvent != null)
                        SendEmailEvent(true);
                }
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex, true, "");
            }
        }
    }
}
