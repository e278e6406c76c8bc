/*
 * A WinForms main window built on baseMain that starts the application, shows which database and
 * login are active, and offers its commands as clickable labels. Each control property's setter
 * detaches the handler from the old control and attaches it to the new one, so InitializeComponent
 * wires all events just by assigning the properties. OpenPage runs the startup sequence and
 * SetSecurity enables or disables commands. Button labels open menus just below themselves, and
 * two labels forward mouse events to the base class's drag handlers. FloatForm saves the
 * always-on-top choice as a user preference and switches which of two stacked icons is visible.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Security.Cryptography;
using Microsoft.VisualBasic.CompilerServices;
using Microsoft.VisualBasic;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.IO;
using System.Drawing;

namespace BaseCode6
{
    [DesignerGenerated()]
    internal class fMain : baseMain
    {
        private IContainer components;

        /// <summary>
        /// Backing fields for the controls. Assign controls through the matching properties,
        /// because only the property setters attach the click and mouse handlers.
        /// </summary>
        private Label _lblDB;

        private Label _pnlMove;

        private Label _btnClose;

        private Label _btnInventory;

        private Label _btnSystem;

        private Label _btnTools;

        private Label _btnDBUtils;

        private Label _btnSupport;

        private Label _lblLogin;

        private PictureBox _imgFloatOn;

        private PictureBox _imgFloatOff;

        private Label _lblTrial;

        private Label _btnMinimize;

        private Label _btnFeatures;

        private Label _lblWebsite;

        private Label _lblVersion;

        private PictureBox _picImg;

        private PictureBox _picName;

        /// <summary>
        /// Replacing the label moves the lblDB_Click subscription from the old label to the new
        /// one, so the old control keeps no handler and the new one gets exactly one.
        /// </summary>
        internal virtual Label lblDB
        {
            get
            {
                return _lblDB;
            }

            // Synchronized locks the form instance for the whole detach, store and attach sequence
            // of the setter.
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // A fresh delegate can still remove the earlier one, because delegates compare
                // equal when their target and method match.
                var evnt = new EventHandler(lblDB_Click);
                var element = _lblDB;
                if ((element != null))
                {
                    element.Click -= evnt;
                }

                _lblDB = value;
                element = _lblDB;
                if ((element != null))
                {
                    element.Click += evnt;
                }
            }
        }

        /// <summary>
        /// This label acts as a drag handle: its down, up and move events go to Me_MouseDown,
        /// Me_MouseUp and Me_MouseMove, which pass them on to the base class.
        /// </summary>
        internal virtual Label pnlMove
        {
            get
            {
                return _pnlMove;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                var evnt = new MouseEventHandler(Me_MouseDown);
                var evnt1 = new MouseEventHandler(Me_MouseUp);
                var evnt2 = new MouseEventHandler(Me_MouseMove);
                var label = _pnlMove;
                if ((label != null))
                {
                    label.MouseDown -= evnt;
                    label.MouseUp -= evnt1;
                    label.MouseMove -= evnt2;
                }

                _pnlMove = value;
                label = _pnlMove;
                if ((label != null))
                {
                    label.MouseDown += evnt;
                    label.MouseUp += evnt1;
                    label.MouseMove += evnt2;
                }
            }
        }

        /// <summary>
        /// Attaches btnClose_Click. The button properties below follow the same detach-then-attach
        /// pattern, each with its own handler.
        /// </summary>
        internal virtual Label btnClose
        {
            get
            {
                return _btnClose;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                var evnt = new EventHandler(btnClose_Click);
                var element = _btnClose;
                if ((element != null))
                {
                    element.Click -= evnt;
                }

                _btnClose = value;
                element = _btnClose;
                if ((element != null))
                {
                    element.Click += evnt;
                }
            }
        }

        internal virtual Label btnInventory
        {
            get
            {
                return _btnInventory;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                var evnt = new EventHandler(btnInventory_Click);
                var element = _btnInventory;
                if ((element != null))
                {
                    element.Click -= evnt;
                }

                _btnInventory = value;
                element = _btnInventory;
                if ((element != null))
                {
                    element.Click += evnt;
                }
            }
        }

        internal virtual Label btnSystem
        {
            get
            {
                return _btnSystem;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                var evnt = new EventHandler(btnSystem_Click);
                var element = _btnSystem;
                if ((element != null))
                {
                    element.Click -= evnt;
                }

                _btnSystem = value;
                element = _btnSystem;
                if ((element != null))
                {
                    element.Click += evnt;
                }
            }
        }

        internal virtual Label btnTools
        {
            get
            {
                return _btnTools;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                var evnt = new EventHandler(btnTools_Click);
                var element = _btnTools;
                if ((element != null))
                {
                    element.Click -= evnt;
                }

                _btnTools = value;
                element = _btnTools;
                if ((element != null))
                {
                    element.Click += evnt;
                }
            }
        }

        internal virtual Label btnDBUtils
        {
            get
            {
                return _btnDBUtils;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                var evnt = new EventHandler(btnDBUtils_Click);
                var element = _btnDBUtils;
                if ((element != null))
                {
                    element.Click -= evnt;
                }

                _btnDBUtils = value;
                element = _btnDBUtils;
                if ((element != null))
                {
                    element.Click += evnt;
                }
            }
        }

        internal virtual Label btnSupport
        {
            get
            {
                return _btnSupport;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                var evnt = new EventHandler(btnSupport_Click);
                var element = _btnSupport;
                if ((element != null))
                {
                    element.Click -= evnt;
                }

                _btnSupport = value;
                element = _btnSupport;
                if ((element != null))
                {
                    element.Click += evnt;
                }
            }
        }

        /// <summary>
        /// The login label is a second drag handle and uses the same three mouse handlers as
        /// pnlMove, which is why the designer gives it the SizeAll cursor.
        /// </summary>
        internal virtual Label lblLogin
        {
            get
            {
                return _lblLogin;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                var evnt = new MouseEventHandler(Me_MouseDown);
                var evnt1 = new MouseEventHandler(Me_MouseUp);
                var evnt2 = new MouseEventHandler(Me_MouseMove);
                var label = _lblLogin;
                if ((label != null))
                {
                    label.MouseDown -= evnt;
                    label.MouseUp -= evnt1;
                    label.MouseMove -= evnt2;
                }

                _lblLogin = value;
                label = _lblLogin;
                if ((label != null))
                {
                    label.MouseDown += evnt;
                    label.MouseUp += evnt1;
                    label.MouseMove += evnt2;
                }
            }
        }
        
        /// <summary>
        /// imgFloatOn and imgFloatOff share one location and size, so only their Visible flags, set
        /// in FloatForm, decide which one shows.
        /// </summary>
        internal virtual PictureBox imgFloatOn
        {
            get
            {
                return _imgFloatOn;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                var evnt = new EventHandler(imgFloatOn_Click);
                var element = _imgFloatOn;
                if ((element != null))
                {
                    element.Click -= evnt;
                }

                _imgFloatOn = value;
                element = _imgFloatOn;
                if ((element != null))
                {
                    element.Click += evnt;
                }
            }
        }

        internal virtual PictureBox imgFloatOff
        {
            get
            {
                return _imgFloatOff;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                var evnt = new EventHandler(imgFloatOff_Click);
                var element = _imgFloatOff;
                if ((element != null))
                {
                    element.Click -= evnt;
                }

                _imgFloatOff = value;
                element = _imgFloatOff;
                if ((element != null))
                {
                    element.Click += evnt;
                }
            }
        }

        /// <summary>
        /// lblTrial, lblVersion, picImg and picName get no handlers, so their setters only store
        /// the value.
        /// </summary>
        internal virtual Label lblTrial
        {
            get
            {
                return _lblTrial;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _lblTrial = value;
            }
        }

        internal virtual Label btnMinimize
        {
            get
            {
                return _btnMinimize;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                var evnt = new EventHandler(btnMinimize_Click);
                var element = _btnMinimize;
                if ((element != null))
                {
                    element.Click -= evnt;
                }

                _btnMinimize = value;
                element = _btnMinimize;
                if ((element != null))
                {
                    element.Click += evnt;
                }
            }
        }

        internal virtual Label btnFeatures
        {
            get
            {
                return _btnFeatures;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                var evnt = new EventHandler(btnFeatures_Click);
                var element = _btnFeatures;
                if ((element != null))
                {
                    element.Click -= evnt;
                }

                _btnFeatures = value;
                element = _btnFeatures;
                if ((element != null))
                {
                    element.Click += evnt;
                }
            }
        }

        internal virtual Label lblWebsite
        {
            get
            {
                return _lblWebsite;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                var evnt = new EventHandler(lblWebsite_Click);
                var element = _lblWebsite;
                if ((element != null))
                {
                    element.Click -= evnt;
                }

                _lblWebsite = value;
                element = _lblWebsite;
                if ((element != null))
                {
                    element.Click += evnt;
                }
            }
        }

        internal virtual Label lblVersion
        {
            get
            {
                return _lblVersion;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _lblVersion = value;
            }
        }

        internal virtual PictureBox picImg
        {
            get
            {
                return _picImg;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _picImg = value;
            }
        }

        internal virtual PictureBox picName
        {
            get
            {
                return _picName;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _picName = value;
            }
        }

        /// <summary>
        /// Only builds the controls. Runtime state such as login, database path and security is set
        /// later, in OpenPage.
        /// </summary>
        public fMain()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Disposes the designer container only when disposing is true. base.Dispose runs in
        /// finally, so the form is released even if disposing the container throws.
        /// </summary>
        [DebuggerNonUserCode()]
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing && this.components != null)
                {
                    this.components.Dispose();
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }


        /// <summary>
        /// Designer layout. Controls are assigned through the properties so their handlers attach.
        /// Picture boxes are wrapped in BeginInit/EndInit and layout is suspended until every
        /// property is set. TransparencyKey makes pixels of that exact colour see-through. The
        /// FixedSingle border set here is replaced by None in OpenPage.
        /// </summary>
        [DebuggerStepThrough()]
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(fMain));
            lblDB = new Label();
            pnlMove = new Label();
            btnClose = new Label();
            btnInventory = new Label();
            btnSystem = new Label();
            btnTools = new Label();
            btnDBUtils = new Label();
            btnSupport = new Label();
            lblLogin = new Label();
            imgFloatOn = new PictureBox();
            imgFloatOff = new PictureBox();
            lblTrial = new Label();
            btnMinimize = new Label();
            btnFeatures = new Label();
            lblWebsite = new Label();
            lblVersion = new Label();
            picImg = new PictureBox();
            picName = new PictureBox();
            ((System.ComponentModel.ISupportInitialize)imgFloatOn).BeginInit();
            ((System.ComponentModel.ISupportInitialize)imgFloatOff).BeginInit();
            ((System.ComponentModel.ISupportInitialize)picImg).BeginInit();
            ((System.ComponentModel.ISupportInitialize)picName).BeginInit();
            SuspendLayout();
            // 
            // lblDB
            // 
            lblDB.AutoEllipsis = true;
            lblDB.BackColor = Color.Transparent;
            lblDB.Cursor = Cursors.Hand;
            lblDB.Font = new Font("Arial", 9.75f, FontStyle.Italic, GraphicsUnit.Point, 0);
            lblDB.ForeColor = Color.Black;
            lblDB.Location = new Point(35, 250);
            lblDB.Name = "lblDB";
            lblDB.Size = new Size(503, 22);
            lblDB.TabIndex = 68;
            lblDB.Text = "No Database Connection";
            lblDB.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // pnlMove
            // 
            pnlMove.BackColor = Color.Transparent;
            pnlMove.Cursor = Cursors.SizeAll;
            pnlMove.Font = new Font("Times New Roman", 26.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            pnlMove.ForeColor = Color.Black;
            pnlMove.Location = new Point(27, 46);
            pnlMove.Name = "pnlMove";
            pnlMove.Size = new Size(181, 167);
            pnlMove.TabIndex = 70;
            pnlMove.TextAlign = ContentAlignment.MiddleRight;
            // 
            // btnClose
            // 
            btnClose.BackColor = Color.Transparent;
            btnClose.Cursor = Cursors.Hand;
            btnClose.Font = new Font("Arial", 14.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            btnClose.ForeColor = Color.FromArgb((int)(Convert.ToByte(64)), (int)(Convert.ToByte(64)), (int)(Convert.ToByte(64)));
            btnClose.Location = new Point(511, 24);
            btnClose.Name = "btnClose";
            btnClose.Size = new Size(23, 22);
            btnClose.TabIndex = 71;
            btnClose.Text = "X";
            // 
            // btnInventory
            // 
            btnInventory.BackColor = Color.Transparent;
            btnInventory.Cursor = Cursors.Hand;
            btnInventory.Font = new Font("Arial", 12f, FontStyle.Regular, GraphicsUnit.Point, 0);
            btnInventory.ForeColor = Color.White;
            btnInventory.Location = new Point(231, 112);
            btnInventory.Name = "btnInventory";
            btnInventory.Size = new Size(101, 45);
            btnInventory.TabIndex = 83;
            btnInventory.Text = "Inventory";
            btnInventory.TextAlign = ContentAlignment.MiddleCenter;
            btnInventory.UseMnemonic = false;
            // 
            // btnSystem
            // 
            btnSystem.AutoSize = true;
            btnSystem.BackColor = Color.Transparent;
            btnSystem.Cursor = Cursors.Hand;
            btnSystem.Font = new Font("Arial", 12f, FontStyle.Regular, GraphicsUnit.Point, 0);
            btnSystem.ForeColor = Color.White;
            btnSystem.Location = new Point(478, 187);
            btnSystem.Name = "btnSystem";
            btnSystem.Size = new Size(60, 18);
            btnSystem.TabIndex = 93;
            btnSystem.Text = "System";
            btnSystem.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // btnTools
            // 
            btnTools.AutoSize = true;
            btnTools.BackColor = Color.Transparent;
            btnTools.Cursor = Cursors.Hand;
            btnTools.Font = new Font("Arial", 12f, FontStyle.Regular, GraphicsUnit.Point, 0);
            btnTools.ForeColor = Color.White;
            btnTools.Location = new Point(494, 106);
            btnTools.Name = "btnTools";
            btnTools.Size = new Size(44, 18);
            btnTools.TabIndex = 96;
            btnTools.Text = "Tools";
            btnTools.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // btnDBUtils
            // 
            btnDBUtils.AutoSize = true;
            btnDBUtils.BackColor = Color.Transparent;
            btnDBUtils.Cursor = Cursors.Hand;
            btnDBUtils.Font = new Font("Arial", 12f, FontStyle.Regular, GraphicsUnit.Point, 0);
            btnDBUtils.ForeColor = Color.White;
            btnDBUtils.Location = new Point(441, 160);
            btnDBUtils.Name = "btnDBUtils";
            btnDBUtils.Size = new Size(97, 18);
            btnDBUtils.TabIndex = 97;
            btnDBUtils.Text = "Data Utilities";
            btnDBUtils.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // btnSupport
            // 
            btnSupport.AutoSize = true;
            btnSupport.BackColor = Color.Transparent;
            btnSupport.Cursor = Cursors.Hand;
            btnSupport.Font = new Font("Arial", 12f, FontStyle.Regular, GraphicsUnit.Point, 0);
            btnSupport.ForeColor = Color.White;
            btnSupport.Location = new Point(475, 79);
            btnSupport.Name = "btnSupport";
            btnSupport.Size = new Size(63, 18);
            btnSupport.TabIndex = 98;
            btnSupport.Text = "Support";
            btnSupport.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // lblLogin
            // 
            lblLogin.AutoEllipsis = true;
            lblLogin.BackColor = Color.Transparent;
            lblLogin.Cursor = Cursors.SizeAll;
            lblLogin.Font = new Font("Arial", 9.75f, FontStyle.Italic, GraphicsUnit.Point, 0);
            lblLogin.ForeColor = Color.Black;
            lblLogin.Location = new Point(35, 215);
            lblLogin.Name = "lblLogin";
            lblLogin.Size = new Size(503, 22);
            lblLogin.TabIndex = 99;
            lblLogin.Text = "No Login";
            lblLogin.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // imgFloatOn
            // 
            imgFloatOn.BackColor = Color.Transparent;
            imgFloatOn.BackgroundImage = (Image)resources.GetObject("imgFloatOn.BackgroundImage");
            imgFloatOn.BackgroundImageLayout = ImageLayout.Zoom;
            imgFloatOn.Cursor = Cursors.Hand;
            imgFloatOn.Location = new Point(430, 22);
            imgFloatOn.Name = "imgFloatOn";
            imgFloatOn.Size = new Size(26, 26);
            imgFloatOn.TabIndex = 100;
            imgFloatOn.TabStop = false;
            // 
            // imgFloatOff
            // 
            imgFloatOff.BackColor = Color.Transparent;
            imgFloatOff.BackgroundImage = (Image)resources.GetObject("imgFloatOff.BackgroundImage");
            imgFloatOff.BackgroundImageLayout = ImageLayout.Zoom;
            imgFloatOff.Cursor = Cursors.Hand;
            imgFloatOff.Location = new Point(430, 22);
            imgFloatOff.Name = "imgFloatOff";
            imgFloatOff.Size = new Size(26, 26);
            imgFloatOff.TabIndex = 101;
            imgFloatOff.TabStop = false;
            // 
            // lblTrial
            // 
            lblTrial.AutoSize = true;
            lblTrial.BackColor = Color.Transparent;
            lblTrial.Cursor = Cursors.Default;
            lblTrial.Font = new Font("Arial", 14.25f, FontStyle.Italic, GraphicsUnit.Point, 0);
            lblTrial.ForeColor = Color.Lime;
            lblTrial.Location = new Point(355, 122);
            lblTrial.Name = "lblTrial";
            lblTrial.Size = new Size(48, 23);
            lblTrial.TabIndex = 104;
            lblTrial.Text = "";
            // 
            // btnMinimize
            // 
            btnMinimize.BackColor = Color.Transparent;
            btnMinimize.Cursor = Cursors.Hand;
            btnMinimize.Font = new Font("Arial", 14.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            btnMinimize.ForeColor = Color.FromArgb((int)(Convert.ToByte(64)), (int)(Convert.ToByte(64)), (int)(Convert.ToByte(64)));
            btnMinimize.Location = new Point(464, 23);
            btnMinimize.Name = "btnMinimize";
            btnMinimize.Size = new Size(32, 22);
            btnMinimize.TabIndex = 105;
            btnMinimize.Text = "---";
            btnMinimize.TextAlign = ContentAlignment.TopCenter;
            // 
            // btnFeatures
            // 
            btnFeatures.AutoSize = true;
            btnFeatures.BackColor = Color.Transparent;
            btnFeatures.Cursor = Cursors.Hand;
            btnFeatures.Font = new Font("Arial", 12f, FontStyle.Regular, GraphicsUnit.Point, 0);
            btnFeatures.ForeColor = Color.White;
            btnFeatures.Location = new Point(468, 133);
            btnFeatures.Name = "btnFeatures";
            btnFeatures.Size = new Size(70, 18);
            btnFeatures.TabIndex = 106;
            btnFeatures.Text = "Features";
            btnFeatures.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // lblWebsite
            // 
            lblWebsite.BackColor = Color.Transparent;
            lblWebsite.Cursor = Cursors.Hand;
            lblWebsite.Font = new Font("Times New Roman", 26.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            lblWebsite.ForeColor = Color.Black;
            lblWebsite.Location = new Point(251, 22);
            lblWebsite.Name = "lblWebsite";
            lblWebsite.Size = new Size(163, 27);
            lblWebsite.TabIndex = 110;
            lblWebsite.TextAlign = ContentAlignment.MiddleRight;
            // 
            // lblVersion
            // 
            lblVersion.AutoEllipsis = true;
            lblVersion.BackColor = Color.Transparent;
            lblVersion.Cursor = Cursors.SizeAll;
            lblVersion.Font = new Font("Arial", 9.75f, FontStyle.Italic, GraphicsUnit.Point, 0);
            lblVersion.ForeColor = Color.Black;
            lblVersion.Location = new Point(35, 19);
            lblVersion.Name = "lblVersion";
            lblVersion.Size = new Size(173, 22);
            lblVersion.TabIndex = 112;
            lblVersion.Text = "Version 6";
            lblVersion.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // picImg
            //
            picImg.BackColor = Color.Transparent;
            picImg.BackgroundImage = (Image)resources.GetObject("picImg.BackgroundImage");
            picImg.BackgroundImageLayout = ImageLayout.Zoom;
            picImg.Cursor = Cursors.Hand;
            picImg.Location = new Point(88, 133);
            picImg.Name = "picImg";
            picImg.Size = new Size(51, 39);
            picImg.TabIndex = 115;
            picImg.TabStop = false;
            // 
            // picName
            // 
            picName.BackColor = Color.Transparent;
            picName.BackgroundImage = (Image)resources.GetObject("picName.BackgroundImage");
            picName.BackgroundImageLayout = ImageLayout.Zoom;
            picName.Cursor = Cursors.Default;
            picName.Location = new Point(70, 81);
            picName.Name = "picName";
            picName.Size = new Size(86, 58);
            picName.TabIndex = 117;
            picName.TabStop = false;
            // 
            // fMain
            // 
            AutoScaleMode = AutoScaleMode.None;
            BackColor = Color.White;
            BackgroundImage = (Image)resources.GetObject("$this.BackgroundImage");
            BackgroundImageLayout = ImageLayout.None;
            ClientSize = new Size(585, 303);
            Controls.Add(picImg);
            Controls.Add(picName);
            Controls.Add(this.lblVersion);
            Controls.Add(this.lblWebsite);
            Controls.Add(btnFeatures);
            Controls.Add(btnMinimize);
            Controls.Add(this.lblTrial);
            Controls.Add(btnClose);
            Controls.Add(imgFloatOff);
            Controls.Add(imgFloatOn);
            Controls.Add(this.lblLogin);
            Controls.Add(this.btnSupport);
            Controls.Add(this.btnDBUtils);
            Controls.Add(this.btnTools);
            Controls.Add(this.btnInventory);
            Controls.Add(this.btnSystem);
            Controls.Add(lblDB);
            Controls.Add(pnlMove);
            DoubleBuffered = true;
            Font = new Font("Arial", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            Icon = (Icon)resources.GetObject("$this.Icon");
            Name = "fMain";
            StartPosition = FormStartPosition.Manual;
            Text = "basic Inventory";
            TransparencyKey = Color.FromArgb(99, 150, 41);
            ((System.ComponentModel.ISupportInitialize)imgFloatOn).EndInit();
            ((System.ComponentModel.ISupportInitialize)imgFloatOff).EndInit();
            ((System.ComponentModel.ISupportInitialize)picImg).EndInit();
            ((System.ComponentModel.ISupportInitialize)picName).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        /// <summary>
        /// The startup sequence for the window. It stays hidden while it logs in, picks a database
        /// if needed, fills the labels, applies security and positions itself, and then shows. Any
        /// exception is logged and leaves _isloaded unchanged.
        /// </summary>
        internal override void OpenPage()
        {
            try
            {
                // The form is hidden first so none of the half-set states appear on screen.
                Hide();
                _isLoggedIn = gBase.ApplicationOpen();
                _curDatabase = mData.CurrentDatabase;
                // When gBase.ApplicationOpen reports no login, the user picks a database from a
                // list instead.
                if (_isLoggedIn == false)
                    OpenDBFromList();
                pnlMove.Cursor = Cursors.SizeAll;
                lblVersion.Text = gText.VersionBuild(true);
                // Dropping the border leaves no title bar, so the window is moved only through the
                // pnlMove and lblLogin drag handlers.
                FormBorderStyle = FormBorderStyle.None;
                // Reads mData.CurrentDatabase again, so the label shows whatever database is
                // current after OpenDBFromList.
                ShowCurrentPath(mData.CurrentDatabase);
                // Must run after _isLoggedIn is assigned, because the admin branch of SetSecurity
                // enables Inventory from that flag.
                SetSecurity();
                Form frm = this;
                // LocateMe takes its form by ref, and a ref argument cannot be this, so a local
                // variable holding the form is passed instead.
                gForms.LocateMe(ref frm, false);
                BringToFront();
                Show();
                _isloaded = true;
            }
            catch (Exception ex)
            {
                gLogs.WriteErrorLog("OpenPage Failed:\r\n" + ex.Message, ex.ToString(), true);
            }
        }

        /// <summary>
        /// Builds the status text, for example "Logged In As admin" for loginName "admin".
        /// </summary>
        internal override void ShowLoginName(string loginName)
        {
            lblLogin.Text = "Logged In As " + loginName;
        }

        /// <summary>
        /// Left empty on purpose, so this window shows no license menu.
        /// </summary>
        internal override void RegisterLicenseShowMenu()
        {
            return;
        }

        /// <summary>
        /// Saves "1" for true and "0" for false under _sectionKey/FloatList, then applies TopMost
        /// and swaps the two float icons. _floatDlg is set before the save, so if UserPrefSave
        /// throws, _floatDlg has the new value while TopMost and the icons keep the old state. The
        /// exception is swallowed.
        /// </summary>
        internal override void FloatForm(bool floatMe)
        {
            string setting;
            try
            {
                setting = "0";
                if (floatMe == true)
                    setting = "1";
                _floatDlg = floatMe;
                gPrefs.UserPrefSave(_sectionKey, "FloatList", setting);
                TopMost = floatMe;
                // While floating, the "on" icon shows. Clicking it calls FloatForm(false), which
                // shows the "off" icon, and the reverse.
                imgFloatOn.Visible = floatMe;
                imgFloatOff.Visible = !floatMe;
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Shows the database path in lblDB, or "No Database Connection" for an empty string. The
        /// cursor is set to Default first and is set to Hand only for a connection that is not SQL.
        /// lblDB_Click uses that cursor as its on/off switch. A null path throws inside the try, so
        /// the label keeps its previous text.
        /// </summary>
        internal void ShowCurrentPath(string currentPath)
        {
            try
            {
                lblDB.Cursor = Cursors.Default;
                if (currentPath.Length > 0)
                {
                    // TrimEnd strips every trailing backslash, for example "C:\Data\\" becomes
                    // "C:\Data".
                    if (currentPath.EndsWith(@"\"))
                        currentPath = currentPath.TrimEnd(@"\".ToCharArray());
                    if (mData.IsConnStrSQL(mData.CurrentConnectionString) == false)
                        lblDB.Cursor = Cursors.Hand;
                    lblDB.Text = currentPath;
                }
                else
                {
                    lblDB.Text = "No Database Connection";
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Opens the folder that holds the current database file, but only if ShowCurrentPath left
        /// the Hand cursor on the label. For example, "C:\Data\inv.mdb" gives "C:\Data", which
        /// becomes "C:\Data\" before the existence check and the launch.
        /// </summary>
        private void lblDB_Click(object sender, EventArgs e)
        {
            string folderPath;
            if (lblDB.Cursor != Cursors.Hand)
                return;
            folderPath = Path.GetDirectoryName(mData.CurrentDatabase);
            if (folderPath.Length > 0)
            {
                if (!folderPath.EndsWith(@"\"))
                    folderPath = folderPath + @"\";
                if (Directory.Exists(folderPath))
                    gFiles.LaunchFile(folderPath);
            }
        }

        /// <summary>
        /// Opens the address from gApp.AppWebAddress through gUtils.
        /// </summary>
        private void lblWebsite_Click(object sender, EventArgs e)
        {
            gUtils.OpenWebSite(gApp.AppWebAddress);
        }

        /// <summary>
        /// The visible "on" icon means the window is floating, so clicking it turns floating off.
        /// imgFloatOff_Click does the reverse.
        /// </summary>
        private void imgFloatOn_Click(object sender, EventArgs e)
        {
            try
            {
                FloatForm(false);
            }
            catch (Exception ex)
            {
            }
        }

        private void imgFloatOff_Click(object sender, EventArgs e)
        {
            try
            {
                FloatForm(true);
            }
            catch (Exception ex)
            {
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            try
            {
                Close();
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// TopMost is cleared so the minimized window does not stay on top. This handler does not
        /// restore it; only a later FloatForm call sets it again.
        /// </summary>
        private void btnMinimize_Click(object sender, EventArgs e)
        {
            try
            {
                TopMost = false;
                WindowState = FormWindowState.Minimized;
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Each menu opens at (0, button height) relative to its button, which puts it directly
        /// under the button's left edge. The next four handlers do the same for their own menus.
        /// </summary>
        private void btnDBUtils_Click(object sender, EventArgs e)
        {
            mnuDBUtils.Show(btnDBUtils, 0, btnDBUtils.Height);
        }

        private void btnSupport_Click(object sender, EventArgs e)
        {
            mnuSupport.Show(btnSupport, 0, btnSupport.Height);
        }

        private void btnSystem_Click(object sender, EventArgs e)
        {
            mnuSystem.Show(btnSystem, 0, btnSystem.Height);
        }

        private void btnTools_Click(object sender, EventArgs e)
        {
            mnuTools.Show(btnTools, 0, btnTools.Height);
        }

        private void btnFeatures_Click(object sender, EventArgs e)
        {
            mnuFeatures.Show(btnFeatures, 0, btnFeatures.Height);
        }

        /// <summary>
        /// GetObjectValue returns reference types unchanged, so the base handler receives the
        /// control that raised the event.
        /// </summary>
        private void Me_MouseDown(object sender, MouseEventArgs e)
        {
            FormMouseDown(RuntimeHelpers.GetObjectValue(sender), e);
        }

        private void Me_MouseUp(object sender, MouseEventArgs e)
        {
            FormMouseUp(RuntimeHelpers.GetObjectValue(sender), e);
        }

        private void Me_MouseMove(object sender, MouseEventArgs e)
        {
            FormMouseMove(RuntimeHelpers.GetObjectValue(sender), e);
        }

        /// <summary>
        /// Passes the pipe-separated control names to SetBaseSecurity, then decides whether
        /// Inventory is enabled. Admins get it whenever _isLoggedIn is true. For other users it
        /// follows the value returned by gBase.UserAccessByTable for the inventory table. The three
        /// ref flags start as write false, delete false and read true before that call. Exceptions
        /// are logged and leave the button in its current state.
        /// </summary>
        internal override void SetSecurity()
        {
            string saSecureMe;
            bool invHasReadAccess = false;
            try
            {
                //'secure these menus if not logged in or not open 
                saSecureMe = "btnTools|btnDBUtils|btnSupport|btnClose";
                SetBaseSecurity(saSecureMe);
                //'if user is not logged in userIsAdmin is false and userIsLoggedIn is false
                //'secure these buttons so only user with rights can open the page
                if (_userIsAdmin == true)
                {
                    btnInventory.Enabled = _isLoggedIn;
                    return;
                }
                bool hasWriteAccess = false;
                bool hasDeleteAccess = false;
                bool hasReadAccess = true;
                invHasReadAccess = gBase.UserAccessByTable(ref hasWriteAccess, ref hasDeleteAccess, ref hasReadAccess, gApp._tblInventory);
                btnInventory.Enabled = invHasReadAccess;
            }
            catch (Exception ex)
            {
                gLogs.WriteErrorLog("SetSecurity Failed:\r\n" + ex.Message, ex.ToString(), false);
            }
        }

        /// <summary>
        /// Opens the generic table page from the base class for the inventory table named in gApp.
        /// </summary>
        private void btnInventory_Click(object sender, EventArgs e)
        {
            OpenTablePage(gApp._tblInventory);
        }
    }
}
