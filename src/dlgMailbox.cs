/*
 * Keeps a working list of files in a dialog, copying each one into a temp folder so the user can
 * rename, reorder, merge PDFs, save out, open, print, email or attach them to a record. Two
 * index-aligned lists hold each entry's display name and temp path, while the checked list box
 * shows the names. Operations on a file find it by matching its name in the name list and use the
 * path at the same index. AddDocumentFileToList is the entry point: its first call sets up the
 * dialog, and later calls only add files. Most changes end with EnableCustomButtons so button
 * states follow the list and its checks.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Microsoft.VisualBasic;

namespace BaseCode6
{
    internal partial class dlgMailbox : baseDlg
    {
        /// <summary>
        /// Display names and temp-file paths, kept parallel: the name at index i belongs to the
        /// path at index i, so any add or remove must change both at the same index. AddFileToList
        /// adds a suffix to any name that is already listed.
        /// </summary>
        private ArrayList _fileNames;
        private ArrayList _filePaths;
        /// <summary>
        /// Recipients used by SendFilesInEmail; when _emailListUsesBCC is set they go on the BCC
        /// line instead of To. ClearFileList resets both.
        /// </summary>
        private string _emailAddresses;
        private bool _emailListUsesBCC;
        /// <summary>
        /// Record key and table name used for attachments, stored only when AddDocumentFileToList's
        /// first call gets a non-empty key; AttachSelectedFiles passes them on and names the table
        /// in its prompt.
        /// </summary>
        private string _parentRecordKeyID;
        private string _parentTable;
        /// <summary>
        /// False until the first AddDocumentFileToList call has set up the dialog; CloseThisDialog
        /// and the Close button reset it so the next call sets up again.
        /// </summary>
        private bool _isInitialized;
        /// <summary>
        /// Collision suffix for AddFileToList; it only grows, so suffixes are not reused while the
        /// dialog lives.
        /// </summary>
        private int _fileCtr;
        /// <summary>
        /// Section key under which the pin-on-top preference is read and saved.
        /// </summary>
        private string _thisKey;
        /// <summary>
        /// Copied from the auto-clear preference on every AddDocumentFileToList call; when true, a
        /// sent email empties the list without asking.
        /// </summary>
        private bool _clearListAfterEmail;

        /// <summary>
        /// Fields are set before InitializeComponent, whose assignments to the designer properties
        /// attach the click and mouse handlers below.
        /// </summary>
        public dlgMailbox() : base()
        {
            _fileNames = new ArrayList();
            _filePaths = new ArrayList();
            _emailAddresses = "";
            _emailListUsesBCC = false;
            _parentRecordKeyID = "";
            _parentTable = "";
            _isInitialized = false;
            _fileCtr = 0;
            _thisKey = "dlgMailbox";
            _clearListAfterEmail = false;

            //This call is required by the Windows Form Designer.

            InitializeComponent();
        }

        /// <summary>
        /// Shows the dialog and can add one file. Example: a first call with "C:\docs\a.pdf" and
        /// key "7" sets up the form, stores the key and table, then copies a.pdf into the temp
        /// folder and checks it; a later call with an empty name only brings the form forward.
        /// </summary>
        internal void AddDocumentFileToList(string fileName, string parentRecordKeyID = "", string parentTable = "")
        {
            String strVal = "";

            try
            {
                // Setup runs once per open dialog, and the form stays hidden until the end so it
                // is arranged and positioned before the user sees it.
                if (!_isInitialized)
                {
                    this.Visible = false;
                    _isClosing = false;

                    btnDocuments.Visible = true;
                    btnEmail.Visible = true;
                    sepEmail.Visible = true;
                    // An empty key leaves any earlier record link in place.
                    if (parentRecordKeyID.Length > 0)
                    {
                        _parentRecordKeyID = parentRecordKeyID;
                        _parentTable = parentTable;
                    }
                    _allowEnterToCloseForm = false;
                    _myName = this.Name;
                    btnOK.ToolTipText = "Clear List & Close";
                    btnOK.Text = "Close";
                    ArrangeControls();
                    Form mdiForm = this;
                    // LocateMe takes the form by reference, and a ref argument must be a variable,
                    // hence the local copy of this.
                    gForms.LocateMe(ref mdiForm, true);
                    _isInitialized = true;
                    EnableCustomButtons();

                    // See if typically pinned on top

                    strVal = gPrefs.UserPrefRead(_thisKey, "FloatOnTop", false);
                    // A missing preference counts as pinned, so the dialog floats on top by
                    // default.
                    if (strVal.Length == 0)
                    {
                        strVal = "1";
                    }

                    TopMost = strVal == "1";
                    if (TopMost)
                    {
                        btnPin.Text = "Unpin on Top";
                    }
                    else
                    {
                        btnPin.Text = "Pin on Top";
                    }
                }

                // Read on every call, not only during setup, so a changed preference applies to
                // the next email.
                _clearListAfterEmail = gPrefs.PrefMailboxAutoClear;

                // An empty name skips adding; the dialog is still shown and brought to the front.
                if (fileName.Length > 0)
                {
                    AddFileToList(fileName);
                }
                this.BringToFront();
                this.Visible = true;
                return;
            }
            catch (Exception ex)
            {
                // A failure during setup can leave the form hidden, since Visible is set true only
                // at the end of the try.
                gLogs.WriteToLog(ref ex);
            }
        }

        /// <summary>
        /// Places the file list just under the button row and sizes it from the form. Example: a
        /// button panel at top 3 and 34 high puts the list at 39; on a 460 by 295 form it becomes
        /// 430 wide and 295 - (39 + 40) = 216 high.
        /// </summary>
        private void ArrangeControls()
        {
            try
            {
                lstFiles.Top = tblPanelBtns.Top + tblPanelBtns.Height + 2;
                lstFiles.Width = this.Width - 30;
                lstFiles.Height = this.Height - (lstFiles.Top + 40);
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex, false);
            }
        }

        /// <summary>
        /// Empties the list box and both lists and resets the setup flags before closing, so a
        /// reopened dialog starts blank and redoes its setup. Any exception is swallowed without
        /// logging.
        /// </summary>
        internal void CloseThisDialog()
        {
            try
            {
                _isInitialized = false;
                _isLoaded = false;
                lstFiles.Items.Clear();
                _fileNames.Clear();
                _filePaths.Clear();
                Close();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Passing an empty path makes AddFileToList ask the user for a file.
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            AddFileToList("");
        }

        /// <summary>
        /// Copies a file into the shared temp subfolder under a name unique in the list, adds that
        /// name checked, and records the name and copy path at the same index in both lists. An
        /// empty path opens a file picker; an empty result from it adds nothing but still refreshes
        /// the buttons.
        /// </summary>
        private void AddFileToList(string filePath)
        {

            string strVal = "";
            string strFName = gFiles.GetTempDirectory();
            int lngCtr = 0;

            try
            {
                // The folder path is the temp directory plus a folder name and a separator,
                // created if needed, so every added copy lands in one folder.
                strFName = strFName + gFiles.TempFolderName() + System.IO.Path.DirectorySeparatorChar;
                if (!System.IO.Directory.Exists(strFName))
                {
                    System.IO.Directory.CreateDirectory(strFName);
                }

                if (filePath.Length == 0)
                {
                    filePath = gDialogs.ShowOpenDialog("Select A File To Include", "*.*", "");
                }

                if (filePath.Length > 0)
                {
                    var lst = lstFiles;

                    strVal = System.IO.Path.GetFileName(filePath);

                    var strTmp = System.IO.Path.GetFileNameWithoutExtension(strVal);
                    // This is a loop because a suffixed name can itself already be listed.
                    while (lst.Items.Contains(strVal))
                    {
                        _fileCtr += 1;
                        // The counter goes between the name and its extension. For example, if
                        // "report.pdf" is already listed and _fileCtr was 0, the new name becomes
                        // "report_1.pdf". The counter is never reset for the life of the dialog,
                        // so later collisions get higher suffixes.
                        strVal = strTmp + "_" + _fileCtr + System.IO.Path.GetExtension(strVal);
                    }

                    // The list name is also the temp file name, which lets CombineSelectedFiles
                    // turn a path back into its list entry with GetFileName.
                    var strUpdFilePath = strFName + strVal;

                    // A file already in the temp folder is not copied onto itself. A file of that
                    // name left there (not listed, e.g. after a merge or an earlier session) is
                    // replaced.
                    if (filePath != strUpdFilePath)
                    {
                        System.IO.File.Copy(filePath, strUpdFilePath, true);
                    }


                    // After the suffix loop the name is not listed, so this test passes. The
                    // search that follows finds the item just added at the end and checks it,
                    // which puts a new file into the next merge, email, open or print by default.
                    if (!lst.Items.Contains(strVal))
                    {
                        lst.Items.Add(strVal);
                        int iVal = lst.Items.Count - 1;

                        for (lngCtr = 0; lngCtr <= iVal; lngCtr++)
                        {
                            if (lst.Items[lngCtr].ToString() == strVal)
                            {
                                lst.SetItemChecked(lngCtr, true);
                                break;
                            }
                        }

                        // Both lists grow together, so the new name and its path share the last
                        // index.
                        _fileNames.Add(strVal);
                        _filePaths.Add(strUpdFilePath);
                    }
                    lst = null;
                }

                EnableCustomButtons();
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex);
            }
        }

        /// <summary>
        /// Tries to delete a file and reports whether it is still present afterward.
        /// </summary>
        private bool FileWillNotDelete(string filePath)
        {
            var ret = false;
            try
            {
                if (System.IO.File.Exists(filePath))
                {
                    System.IO.File.Delete(filePath);
                }
                // True when the file is still there after the attempt; false when it is gone,
                // including when it never existed.
                ret = System.IO.File.Exists(filePath);
            }
            catch (Exception ex)
            {
                // An exception during the delete or the check counts as the file remaining.
                ret = true;
                gLogs.WriteToLog(ref ex, false);
            }
            return ret;
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            RemoveFileFromList();
        }

        /// <summary>
        /// Removes the highlighted entry (the selection, not the checks) from the list box and from
        /// both lists at the matching index. The temp copy stays on disk. With no selection nothing
        /// changes, and the buttons are still refreshed.
        /// </summary>
        private void RemoveFileFromList()
        {
            string strVal = "";

            try
            {
                var lst = lstFiles;
                if (lst.SelectedIndex > -1)
                {
                    strVal = lst.SelectedItem.ToString();
                }

                if (strVal.Length > 0)
                {
                    lst.Items.Remove(strVal);
                    var lngCtr = 0;

                    for (lngCtr = 0; lngCtr <= _fileNames.Count - 1; lngCtr++)
                    {
                        if (_fileNames[lngCtr].ToString() == strVal)
                        {
                            // Both removals use the same index to keep the lists aligned.
                            _fileNames.RemoveAt(lngCtr);
                            _filePaths.RemoveAt(lngCtr);
                            break;
                        }
                    }
                }

                lst = null;
                EnableCustomButtons();
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex);
            }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            DetachFile();
        }

        /// <summary>
        /// Copies the highlighted file's temp copy to a path the user picks; the dialog is seeded
        /// with the list name. The copy does not overwrite, so an existing target makes Copy throw
        /// and the catch logs it. The entry stays in the list.
        /// </summary>
        private void DetachFile()
        {
            var strFileName = "";
            var lngCtr = 0;
            string strVal;

            try
            {
                var lst = lstFiles;
                if (lst.SelectedIndex > -1)
                {
                    strFileName = lst.SelectedItem.ToString();
                }

                if (strFileName.Length > 0)
                {
                    string strSaveAs;

                    strVal = gDialogs.ShowSaveDialog("Save File As", "", strFileName, strFileName);
                    if (strVal.Length > 0)
                    {

                        for (lngCtr = 0; lngCtr <= _fileNames.Count - 1; lngCtr++)
                        {
                            if (_fileNames[lngCtr].ToString() == strFileName)
                            {

                                strSaveAs = strVal;
                                System.IO.File.Copy(_filePaths[lngCtr].ToString(), strSaveAs);
                                // The beep is the only signal that the copy succeeded.
                                Interaction.Beep();
                                break;
                            }
                        }
                    }
                }

                lst = null;

            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex);
            }
        }

        private void btnClear_Click(object sender, EventArgs e)
        {
            ClearFileList();
        }

        /// <summary>
        /// Empties the list box and both lists and resets the recipients. It asks Yes/No first
        /// unless promptUser is false, as after an auto-clearing email. Temp copies are left on
        /// disk.
        /// </summary>
        private void ClearFileList(bool promptUser = true)
        {
            bool doCloseList = true;
            try
            {
                if (promptUser)
                {
                    doCloseList = MessageBox.Show("Are you sure you want to remove all files?", "Clear List?",
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
                }

                if (doCloseList)
                {
                    lstFiles.Items.Clear();
                    _fileNames.Clear();
                    _filePaths.Clear();
                    _emailListUsesBCC = false;
                    _emailAddresses = "";
                    EnableCustomButtons();
                }
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex);
            }
        }

        /// <summary>
        /// Sets buttons from the list state. One or more items enable clear, remove, save, email
        /// and print; two or more enable the move buttons. Merge needs at least two checked names
        /// ending in ".pdf" in any letter case. Example: checked a.pdf, b.PDF and c.docx count as
        /// 2, so merge is enabled.
        /// </summary>
        private void EnableCustomButtons()
        {
            bool enabled = lstFiles.Items.Count > 0;

            try
            {
                btnClear.Enabled = enabled;
                btnRemove.Enabled = enabled;
                btnSave.Enabled = enabled;
                btnEmail.Enabled = enabled;
                btnPrint.Enabled = enabled;

                enabled = lstFiles.Items.Count > 1;
                btnUp.Enabled = enabled;
                btnDown.Enabled = enabled;

                var var = 0;
                var lst = lstFiles;
                // Casting each checked item to string holds because only strings are added to this
                // list.
                foreach (string fil in lst.CheckedItems)
                {
                    if (Convert.ToString(fil).ToLower().EndsWith(".pdf"))
                    {
                        var += 1;
                    }
                }
                lst = null;
                btnCombine.Enabled = var > 1;
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex);
            }
        }

        /// <summary>
        /// Refreshes the buttons on every mouse-up so the merge button follows the checks. A right
        /// click opens the rename menu, slightly offset from the pointer, but only when an item is
        /// selected.
        /// </summary>
        private void lstFiles_MouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                EnableCustomButtons();
                if (e.Button == MouseButtons.Right)
                {
                    if (lstFiles.SelectedIndex > -1)
                    {
                        mnuFile.Show(lstFiles, e.X + 9, e.Y + 2);
                    }
                }
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex);
            }
        }

        /// <summary>
        /// Renames the selected entry's temp copy. The input box is seeded with the name minus its
        /// extension, and the old extension is added unless the typed name already ends with it.
        /// Example: for "report.pdf", typing "final" gives "final.pdf", while "final.PDF" is kept
        /// as typed. An empty answer changes nothing.
        /// </summary>
        private void miRename_Click(object sender, EventArgs e)
        {
            try
            {
                // Hidden while the modal input box is open, then shown again at the end, also
                // after a failure.
                gMailbox.HideMailbox();

                string strExt;
                string strFileName;
                string strVal;
                int lngCtr = 0;

                var lst = lstFiles;
                if (lst.SelectedIndex > -1)
                {
                    strFileName = lst.SelectedItem.ToString();
                    strExt = System.IO.Path.GetExtension(strFileName);
                    strVal = Interaction.InputBox("Enter the new name for this file", "Rename File",
                        System.IO.Path.GetFileNameWithoutExtension(strFileName));

                    if (strVal.Length > 0)
                    {
                        for (lngCtr = 0; lngCtr <= _fileNames.Count - 1; lngCtr++)
                        {

                            if (_fileNames[lngCtr].ToString() == strFileName)
                            {
                                if (strVal.ToLower().EndsWith(strExt.ToLower()))
                                {
                                    strExt = "";
                                }
                                else
                                {
                                    strVal += strExt;
                                }

                                // The new path keeps the old file's folder; CheckSeparator is
                                // applied before the new name is appended.
                                var strPath = System.IO.Path.GetDirectoryName(_filePaths[lngCtr].ToString());
                                strPath = mData.CheckSeparator((string)strPath);
                                strPath += strVal;

                                // Copy will not overwrite, so any file already at the new name is
                                // deleted first. The old temp file is kept, and the lists change
                                // only after the copy exists. A name left as it was (letter case
                                // aside) is the same file, which is neither deleted nor copied.
                                if (!string.Equals(strPath, _filePaths[lngCtr].ToString(), StringComparison.OrdinalIgnoreCase))
                                {
                                    if (System.IO.File.Exists(strPath))
                                    {
                                        System.IO.File.Delete(strPath);
                                    }

                                    System.IO.File.Copy(_filePaths[lngCtr].ToString(), strPath);
                                }

                                // If the copy did not appear, the entry keeps its old name and
                                // path.
                                if (System.IO.File.Exists(strPath) == false) break;

                                // Path, name and list text all change at the same index, so later
                                // lookups by name still find the path.
                                _filePaths[lngCtr] = strPath;
                                _fileNames[lngCtr] = strVal;
                                lst.Items[lst.SelectedIndex] = strVal;
                                break;
                            }
                        }
                    }
                }

                lst = null;
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex);
            }
            finally
            {
                gMailbox.ShowMailbox();
            }
        }

        /// <summary>
        /// SelectedIndex above 0 rules out both no selection (-1) and the first item, which cannot
        /// move up.
        /// </summary>
        private void btnUp_Click(object sender, EventArgs e)
        {
            if (lstFiles.SelectedIndex > 0)
            {
                MoveItem(true);
            }
        }

        private void btnDown_Click(object sender, EventArgs e)
        {
            var lst = lstFiles;
            // The last item cannot move down, and -1 means no selection. After removal,
            // Insert(index + 1) stays within the count.
            if (lst.SelectedIndex > -1 && lst.SelectedIndex < lst.Items.Count - 1)
            {
                MoveItem(false);
            }
            lst = null;
        }

        /// <summary>
        /// Moves the selected name one place by removing and reinserting it, then reselects it so
        /// repeated clicks keep moving the same item. Only the list box order changes; the name and
        /// path lists are matched by name and need no reordering. CheckedItems follows list order,
        /// so this also sets the merge order. Example: in a, b, c with b selected, moving up
        /// removes b at index 1 and inserts it at 0, giving b, a, c.
        /// </summary>
        private void MoveItem(bool moveUp)
        {

            string strVal = "";
            int lngCtr = 0;

            try
            {
                var lst = lstFiles;
                strVal = lst.SelectedItem.ToString();
                var iVal = lst.Items.Count - 1;

                for (lngCtr = 0; lngCtr <= iVal; lngCtr++)
                {
                    if (lst.Items[lngCtr].ToString() == strVal)
                    {
                        lst.Items.Remove(strVal);
                        if (moveUp)
                        {
                            lst.Items.Insert((lngCtr - 1), strVal);
                        }
                        else
                        {
                            lst.Items.Insert((lngCtr + 1), strVal);
                        }

                        lst.SelectedItem = strVal;
                        break;
                    }
                }
                lst = null;
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex);
            }
        }

        private void btnCombine_Click(object sender, EventArgs e)
        {
            CombineSelectedFiles();
        }

        /// <summary>
        /// Merges the checked PDFs into one new file and replaces their entries with it. The name
        /// is asked for before anything else is checked; an empty name or fewer than two checked
        /// items leaves the list alone. The name is passed through CleanupTableName and gets ".pdf"
        /// unless it already ends with it in any letter case.
        /// </summary>
        private void CombineSelectedFiles()
        {
            ArrayList arrIn = new ArrayList();

            var wasPinned = TopMost;
            // TopMost is turned off while the input box and merge run, and finally restores it,
            // also after the early return below.
            TopMost = false;

            var strFInal = Interaction.InputBox("Please enter the name of the new (combined) file.", "New Filename", "");
            string strOutPath = "";
            string strSel = "";
            string strID = "";
            int lngCtr = 0;
            int lngFile = 0;
            int lngPath = 0;


            try
            {
                this.Cursor = Cursors.WaitCursor;

                var lst = lstFiles;
                if (lst.CheckedItems.Count > 1)
                {
                    if (strFInal.Length == 0)
                    {
                        return;
                    }

                    strFInal = gText.CleanupTableName(strFInal, false);
                    if (strFInal.ToLower().EndsWith(".pdf") == false)
                    {
                        strFInal += ".pdf";
                    }

                    // The output goes straight into the temp directory, not the subfolder that
                    // holds the added copies.
                    strOutPath = gFiles.GetTempDirectory() + strFInal;

                    for (lngCtr = 0; lngCtr <= lst.CheckedItems.Count - 1; lngCtr++)
                    {
                        strSel = lst.CheckedItems[lngCtr].ToString();

                        // Checked files that are not PDFs are skipped, so they stay in the list.
                        if (strSel.ToLower().EndsWith(".pdf"))
                        {

                            strID = "";
                            for (lngFile = 0; lngFile <= _filePaths.Count - 1; lngFile++)
                            {
                                if (Convert.ToString(_fileNames[lngFile]) == strSel)
                                {
                                    strID = Convert.ToString(_filePaths[lngFile]);
                                    break;
                                }
                            }

                            if (strID.Length > 0)
                            {
                                arrIn.Add(strID);
                            }

                        }
                    }

                    // Entries are removed only when CombineFiles reports success; otherwise every
                    // checked file stays listed.
                    if ((arrIn.Count > 0) && gPDFUtils.CombineFiles(arrIn, strOutPath))
                    {
                        for (lngCtr = 0; lngCtr <= arrIn.Count - 1; lngCtr++)
                        {
                            strID = arrIn[lngCtr].ToString();

                            for (lngPath = 0; lngPath <= _filePaths.Count - 1; lngPath++)
                            {
                                if (strID == Convert.ToString(_filePaths[lngPath]))
                                {
                                    _filePaths.RemoveAt(lngPath);
                                    _fileNames.RemoveAt(lngPath);
                                    // The list holds names, so the path is turned back into its
                                    // file name, which matches because each temp copy is named
                                    // after its list entry.
                                    strID = System.IO.Path.GetFileName(strID);
                                    lst.Items.Remove(strID);
                                    break;
                                }
                            }
                        }

                        // The merged file is appended at the end, unchecked, with its name and
                        // path at the same new index.
                        lst.Items.Add(strFInal);
                        _fileNames.Add(strFInal);
                        _filePaths.Add(strOutPath);
                    }

                }

                EnableCustomButtons();

            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex);
            }
            finally
            {
                this.Cursor = Cursors.Default;
                TopMost = wasPinned;
            }

        }

        private void btnAttach_Click(object sender, EventArgs e)
        {
            AttachSelectedFiles();
        }

        /// <summary>
        /// Attaches the temp copies of the checked files to the stored record after one
        /// confirmation, counting the files AddAttachmentFromSourceTable reports as added. Files
        /// missing on disk are skipped silently. With nothing checked it does nothing; if checked
        /// names have no path, it asks the user to check a file.
        /// </summary>
        private void AttachSelectedFiles()
        {
            ArrayList arrFiles = new ArrayList();

            var wasPinned = TopMost;
            TopMost = false;

            string strSelItem = "";
            string strFilePath = "";
            int lngItems = 0;
            int lngFile = 0;
            string strVal;
            int lngAdd = 0;

            try
            {
                this.Cursor = Cursors.WaitCursor;

                var lst = lstFiles;
                if (lst.CheckedItems.Count > 0)
                {
                    for (lngItems = 0; lngItems <= lst.CheckedItems.Count - 1; lngItems++)
                    {
                        strSelItem = lst.CheckedItems[lngItems].ToString();

                        strFilePath = "";
                        for (lngFile = 0; lngFile <= _filePaths.Count - 1; lngFile++)
                        {
                            if (Convert.ToString(_fileNames[lngFile]) == strSelItem)
                            {
                                strFilePath = Convert.ToString(_filePaths[lngFile]);
                                break;
                            }
                        }

                        if (strFilePath.Length > 0)
                        {
                            arrFiles.Add(strFilePath);
                        }
                    }

                    lngAdd = 0;
                    if (arrFiles.Count > 0 )
                    {

                        strVal = @"Do you want to attach the selected file";
                        if (_parentTable.Length > 0)
                        {
                            // Example: two checked files and table "Orders" give "Do you want to
                            // attach the selected files to the current record in the Orders
                            // table?". Without a table name the sentence ends at "file".
                            strVal = strVal + " to the current record in the " + _parentTable + @" table?";
                        }

                        if (arrFiles.Count > 1)
                        {
                            strVal = strVal.Replace("file", "files");
                        }

                        if (MessageBox.Show(strVal, "Attach File(s)?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            // Attach the selected files in the Mailbox
                            for (lngItems = 0; lngItems <= arrFiles.Count - 1; lngItems++)
                            {
                                strFilePath = arrFiles[lngItems].ToString();
                                if ((System.IO.File.Exists(strFilePath)))
                                {
                                    if ((gBase.AddAttachmentFromSourceTable(strFilePath, "Added from Mailbox", _parentRecordKeyID, _parentTable, "Documentation", "") == true))
                                    {
                                        lngAdd = lngAdd + 1;
                                    }
                                }
                            }

                            // The count is formatted with no decimals, so three successes read "3
                            // Files were successfully attached.". Exactly one gets its own
                            // sentence, and zero still reports a count of 0.
                            strVal = (Strings.FormatNumber(lngAdd, 0, TriState.UseDefault, TriState.UseDefault, TriState.UseDefault) + " Files were successfully attached.");
                            if (lngAdd == 1)
                            {
                                strVal = "This file was successfully attached.";
                            }

                            MessageBox.Show(strVal, "Document(s) Added", MessageBoxButtons.OK, MessageBoxIcon.Information);

                        }

                    }
                    else
                    {
                        MessageBox.Show("Please check at least ONE file to attach.", "No Files Selected", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }

                }

                EnableCustomButtons();

            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex);
            }
            finally
            {
                this.Cursor = Cursors.Default;
                TopMost = wasPinned;
            }
        }

        /// <summary>
        /// Returns the temp paths of the checked names in list order, found by matching each name
        /// in the name list. Any exception yields an empty list, which callers treat as nothing
        /// checked.
        /// </summary>
        private ArrayList ReadCheckedItems()
        {
            var arr = new ArrayList();
            int lngCtr = 0;
            int lngFile = 0;

            try
            {
                var lst = lstFiles;
                if (lst.CheckedItems.Count > 0)
                {

                    for (lngCtr = 0; lngCtr <= lst.CheckedItems.Count - 1; lngCtr++)
                    {
                        string strVal = lst.CheckedItems[lngCtr].ToString();
                        for (lngFile = 0; lngFile <= _fileNames.Count - 1; lngFile++)
                        {
                            if (_fileNames[lngFile].ToString() == strVal)
                            {
                                arr.Add(_filePaths[lngFile].ToString());
                            }
                        }
                    }
                }

                lst = null;
            }
            catch (Exception ex)
            {
                arr.Clear();
                gLogs.WriteToLog(ref ex);
            }
            return arr;
        }

        /// <summary>
        /// Flips TopMost and saves "1" or "0" under the key AddDocumentFileToList reads, so the
        /// choice carries over to the next opening. The button text names what the next click will
        /// do.
        /// </summary>
        private void btnPin_Click(object sender, EventArgs e)
        {
            var wasPinned = TopMost;
            string strVal = "0";

            try
            {
                // This is an assignment, not a comparison: TopMost takes the inverse, and the if
                // tests the new value.
                if ((TopMost = !wasPinned))
                {
                    strVal = "1";
                }

                gPrefs.UserPrefSave(_thisKey, "FloatOnTop", strVal, false);

                if (TopMost)
                {
                    btnPin.Text = "Unpin on Top";
                }
                else
                {
                    btnPin.Text = "Pin on Top";
                }

            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex, false);
            }
        }

        private void btnEmail_Click(object sender, EventArgs e)
        {
            SendFilesInEmail();
        }

        /// <summary>
        /// Sends the checked temp copies as attachments through SendEmailMessage with an empty
        /// subject and body in HTML format. Stored addresses go on To, or all on BCC when the flag
        /// is set. The mailbox is hidden first; afterwards the list is cleared without a prompt if
        /// auto-clear was on.
        /// </summary>
        private void SendFilesInEmail()
        {
            var arrAttachments = ReadCheckedItems();

            string strSubject = "";
            string strMessage = "";
            string strRecipients = "";
            string strBCC = "";

            try
            {
                // With nothing checked, or a failed read, it returns before the mailbox is hidden.
                if ((arrAttachments.Count <= 0))
                {
                    return;
                }

                if (_emailAddresses.Length > 0)
                {
                    strRecipients = _emailAddresses;
                    if (_emailListUsesBCC)
                    {
                        strBCC = strRecipients;
                        strRecipients = "";
                    }
                }

                gMailbox.HideMailbox();
                gMSOutlook.SendEmailMessage(strRecipients, strSubject, strMessage, arrAttachments, "", strBCC, true, "HTML");

                if (_clearListAfterEmail)
                {
                    ClearFileList(false);
                }
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex);
            }
        }

        private void btnOpen_Click(object sender, EventArgs e)
        {
            OpenFiles(0);
        }

        private void btnPrint_Click(object sender, EventArgs e)
        {
            OpenFiles(1);
        }

        /// <summary>
        /// Launches each checked file that still exists. The Open button passes 0 and Print passes
        /// 1, and the value goes to LaunchFile unchanged. The dialog is minimized before each
        /// launch.
        /// </summary>
        private void OpenFiles(int openOption)
        {

            var arrOpen = ReadCheckedItems();
            int lngCtr = 0;

            try
            {
                if (arrOpen.Count > 0)
                {
                    for (lngCtr = 0; lngCtr <= arrOpen.Count - 1; lngCtr++)
                    {
                        string strPath = arrOpen[lngCtr].ToString();
                        if (System.IO.File.Exists(strPath))
                        {
                            WindowState = FormWindowState.Minimized;
                            gFiles.LaunchFile(strPath, openOption, false);
                        }
                    }
                }
                else
                {
                    MessageBox.Show("Please check at least one item.", "No Selection", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }


            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex);
            }
        }

        /// <summary>
        /// Closes only if ValidateInput returns true. The flags are reset and the window position
        /// saved before CloseMailbox runs.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                if (ValidateInput())
                {
                    _isClosing = true;
                    _isInitialized = false;

                    Form mdiForm = this;
                    gForms.LocateMeSave(ref mdiForm);
                    gMailbox.CloseMailbox();
                }
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex);
            }
        }

        /// <summary>
        /// True when the list is empty or the user confirms clearing it; a No answer or an
        /// exception keeps the dialog open.
        /// </summary>
        private bool ValidateInput()
        {
            bool valid = false;

            try
            {
                valid = true;

                if (lstFiles.Items.Count > 0)
                {
                    if (MessageBox.Show("Closing this dialog will remove all of the current files. Are you sure you want to clear all files and close?", "Close?", MessageBoxButtons.YesNo,  MessageBoxIcon.Question) == DialogResult.No)
                    {
                        valid = false;
                    }
                }
            }
            catch (Exception ex)
            {
                valid = false;
                gLogs.WriteToLog(ref ex, false);
            }
            return valid;
        }
    }
}
