/*
 * Exercises four tool dialogs: the text scrambler, the mailbox of documents, FTP upload and the
 * zip code search. Private handlers and fields are reached by reflection through Call and Field.
 * Any modal windows those handlers open are answered through AnswerModals, which wraps
 * TestEnv.WithUser with Cancel as the answer when the handler throws. The mailbox tests share the
 * single dialog from gMailbox.Mailbox, so each one ends with CloseMailbox. The FTP tests need a
 * server listening at FTP_SITE that accepts FTP_USER as both login and password.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Windows.Forms;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using Xunit;

namespace BaseCode6.Tests
{
    /// <summary>Text Scrambler, Mailbox, FTP Upload and Zip Code Search (jobs J9 to J12).</summary>
    public class ToolsTests
    {
        // the local vsftpd of tests/ftp-server.sh
        private const string FTP_SITE = "ftp://127.0.0.1:2121/";
        /// <summary>
        /// Used as the login name and also as the password of the profile that succeeds.
        /// </summary>
        private const string FTP_USER = "bc6ftp";

        /// <summary>
        /// Invokes a method by name whatever its visibility; exceptions thrown inside it arrive
        /// wrapped in TargetInvocationException.
        /// </summary>
        private static object Call(object o, string name, params object[] args) =>
            o.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(o, args);

        /// <summary>
        /// Reads a non-public instance field and casts it to T; the cast fails if the field is of
        /// another type.
        /// </summary>
        private static T Field<T>(object o, string name) => (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);

        /// <summary>
        /// Eight hex characters of a new GUID keep names apart across tests and runs on the shared
        /// mailbox and FTP server.
        /// </summary>
        private static string Unique(string name) => name + "_" + Guid.NewGuid().ToString("N").Substring(0, 8);

        // passes each modal window that run opens (input boxes, message boxes, dialogs) to answer
        private static List<string> AnswerModals(Action run, Action<Form> answer) =>
            TestEnv.WithUser(run, DialogResult.Cancel, f => { answer(f); return true; });

        // types the text into an input box and presses OK
        private static void TypeInto(Form f, string text)
        {
            // Relies on the input box holding a single text box and a button captioned "OK".
            f.Controls.OfType<TextBox>().First().Text = text;
            f.Controls.OfType<Button>().First(b => b.Text == "OK").PerformClick();
        }

        private static string NewPdf(string folder, string title)
        {
            // Writes a blank one-page PDF; the page's Owner is the document itself, so this saves
            // doc.
            string path = Path.Combine(folder, Unique(title) + ".pdf");
            using (var doc = new PdfDocument())
                doc.AddPage().Owner.Save(path);
            return path;
        }

        // closes the shared mailbox and deletes the temp copies it listed
        private static void CloseMailbox(dlgMailbox mb)
        {
            foreach (string path in Field<ArrayList>(mb, "_filePaths").ToArray())
                File.Delete(path);
            gMailbox.CloseMailbox();
        }

        // ---------------------------------------------------------------- J9 Text Scrambler
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void ScrambleAndUnscrambleGiveTheInputBack(bool useCharEncryption)
        {
            TestEnv.NewFolder();
            using (var dlg = new dlgScrambler())
            {
                // The theory runs both scrambling methods selected by chkChar.
                dlg.chkChar.Checked = useCharEncryption;
                dlg.TextBox1.Text = "Hello World";
                // The handler is invoked with a null sender and empty arguments, as a click would
                // call it.
                Call(dlg, "btnChange_Click", null, EventArgs.Empty);
                string scrambled = dlg.TextBox2.Text;
                Assert.NotEqual("", scrambled);
                Assert.DoesNotContain("Hello", scrambled);
                // The result is also put on the clipboard.
                Assert.Equal(scrambled, Clipboard.GetText());
                // Checking chkOpt reverses the direction, so feeding the scrambled text back must
                // give the original.
                dlg.chkOpt.Checked = true;
                dlg.TextBox1.Text = scrambled;
                Call(dlg, "btnChange_Click", null, EventArgs.Empty);
                Assert.Equal("Hello World", dlg.TextBox2.Text);
            }
        }

        [Fact]
        public void EmptyInputLeavesTheResultAlone()
        {
            TestEnv.NewFolder();
            using (var dlg = new dlgScrambler())
            {
                dlg.TextBox2.Text = "previous";
                dlg.TextBox1.Text = "";
                Call(dlg, "btnChange_Click", null, EventArgs.Empty);
                // With empty input the handler returns without touching the result box.
                Assert.Equal("previous", dlg.TextBox2.Text);
            }
        }

        // ---------------------------------------------------------------- J10 Mailbox
        [Fact]
        public void TwoPdfsAreCombinedIntoOneWithBothPages()
        {
            string folder = TestEnv.NewFolder();
            string name = Unique("Combined");
            dlgMailbox mb = gMailbox.Mailbox;
            mb.AddDocumentFileToList(NewPdf(folder, "first"));
            mb.AddDocumentFileToList(NewPdf(folder, "second"));
            // The combine button is enabled once two files are listed.
            Assert.True(mb.btnCombine.Enabled);
            // The source paths are copied first, because after combining, _filePaths holds only
            // the combined file.
            object[] sources = Field<ArrayList>(mb, "_filePaths").ToArray();
            // The input box that asks for the combined name gets name typed into it.
            AnswerModals(() => Call(mb, "CombineSelectedFiles"), f => TypeInto(f, name));
            Assert.Equal(new[] { name + ".pdf" }, mb.lstFiles.Items.Cast<string>().ToArray());
            string combined = Field<ArrayList>(mb, "_filePaths")[0].ToString();
            using (PdfDocument doc = PdfReader.Open(combined, PdfDocumentOpenMode.Import))
                Assert.Equal(2, doc.PageCount);
            // The source copies are no longer listed, so CloseMailbox would not reach them; they
            // are deleted here.
            foreach (string path in sources)
                File.Delete(path);
            CloseMailbox(mb);
        }

        [Fact]
        public void EmailFromTheMailboxReachesTheOutboxWithItsAttachments()
        {
            string folder = TestEnv.NewFolder();
            string outbox = Path.Combine(folder, "Outbox");
            // The variable sends email to a folder of message files; it is cleared in finally so
            // later tests send normally.
            Environment.SetEnvironmentVariable("BASECODE6_OUTBOX", outbox);
            try
            {
                dlgMailbox mb = gMailbox.Mailbox;
                mb.AddDocumentFileToList(NewPdf(folder, "invoice"));
                mb.AddDocumentFileToList(NewPdf(folder, "receipt"));
                Call(mb, "SendFilesInEmail");
                // Single asserts that exactly one message file was written.
                string message = File.ReadAllText(Directory.GetFiles(outbox).Single());
                Assert.Contains("Attachments: 2", message);
                foreach (string path in Field<ArrayList>(mb, "_filePaths"))
                    Assert.Contains("  " + path + Environment.NewLine, message);
                CloseMailbox(mb);
            }
            finally
            {
                Environment.SetEnvironmentVariable("BASECODE6_OUTBOX", null);
            }
        }

        [Fact]
        public void RenameKeepsNamesAndPathsAtTheSameIndex()
        {
            string folder = TestEnv.NewFolder();
            string newName = Unique("renamed");
            dlgMailbox mb = gMailbox.Mailbox;
            mb.AddDocumentFileToList(NewPdf(folder, "a"));
            mb.AddDocumentFileToList(NewPdf(folder, "b"));
            mb.lstFiles.SelectedIndex = 1;
            // The old path is kept so the test can delete the file left there.
            string before = Field<ArrayList>(mb, "_filePaths")[1].ToString();
            AnswerModals(() => Call(mb, "miRename_Click", null, EventArgs.Empty), f => TypeInto(f, newName));
            ArrayList names = Field<ArrayList>(mb, "_fileNames"), paths = Field<ArrayList>(mb, "_filePaths");
            Assert.Equal(newName + ".pdf", names[1]);
            Assert.Equal(newName + ".pdf", mb.lstFiles.Items[1]);
            // _fileNames and _filePaths are parallel lists: the entry at each index names the file
            // at the same index, and that file exists.
            for (int i = 0; i < names.Count; i++)
            {
                Assert.Equal(names[i], Path.GetFileName(paths[i].ToString()));
                Assert.True(File.Exists(paths[i].ToString()));
            }
            File.Delete(before);
            CloseMailbox(mb);
        }

        [Fact]
        public void AddedNamesKeepTheirExtensionAndARemovedFileCanBeAddedAgain()
        {
            // a name without extension, shorter than four letters
            string folder = TestEnv.NewFolder(), notes = Unique("notes"), shortName = Unique("a").Substring(0, 3);
            // Each source file holds the name of its subfolder, so file contents reveal which
            // source ended up in which slot.
            Func<string, string, string> source = (sub, name) =>
            {
                Directory.CreateDirectory(Path.Combine(folder, sub));
                File.WriteAllText(Path.Combine(folder, sub, name), sub);
                return Path.Combine(folder, sub, name);
            };
            dlgMailbox mb = gMailbox.Mailbox;
            string[] sources = { source("a", notes + ".docx"), source("b", notes + ".docx"), source("c", notes + "_2.docx"), source("d", notes + ".docx"), source("e", shortName) };
            // no error is shown on the way
            Assert.Empty(AnswerModals(() =>
            {
                foreach (string path in sources)
                    mb.AddDocumentFileToList(path);
                // removing leaves the temp copy on disk; the same file added again is listed again
                mb.lstFiles.SelectedIndex = 4;
                Call(mb, "RemoveFileFromList");
                mb.AddDocumentFileToList(sources[4]);
            }, f => f.DialogResult = DialogResult.OK));
            // Clashing names get the next free suffix: b's notes.docx becomes notes_1, c keeps
            // notes_2, and d's notes.docx skips _1 and _2 to become notes_3.
            Assert.Equal(new[] { notes + ".docx", notes + "_1.docx", notes + "_2.docx", notes + "_3.docx", shortName }, mb.lstFiles.Items.Cast<string>().ToArray());
            // The contents "a" to "e" confirm that each listed path holds its own source's copy.
            Assert.Equal(new[] { "a", "b", "c", "d", "e" }, Field<ArrayList>(mb, "_filePaths").Cast<string>().Select(File.ReadAllText).ToArray());
            CloseMailbox(mb);
        }

        [Fact]
        public void RenameToTheSameNameOrOfANameWithoutDotKeepsTheFileAndTheMailboxShown()
        {
            string folder = TestEnv.NewFolder(), plain = Unique("README");
            File.WriteAllText(Path.Combine(folder, plain), "text");
            dlgMailbox mb = gMailbox.Mailbox;
            string pdf = NewPdf(folder, "scan");
            mb.AddDocumentFileToList(pdf);
            mb.AddDocumentFileToList(Path.Combine(folder, plain));
            // the input box offers the name without its extension, kept by OK; no error is shown
            foreach (var (index, name) in new[] { (0, (string)null), (1, plain + "_renamed") })
            {
                mb.lstFiles.SelectedIndex = index;
                Assert.Equal(new[] { "Rename File" }, AnswerModals(() => Call(mb, "miRename_Click", null, EventArgs.Empty), f =>
                {
                    // Any other window is answered OK, and the assertion that only "Rename File"
                    // appeared shows that no error was raised.
                    if (f.Text == "Rename File")
                        TypeInto(f, name ?? f.Controls.OfType<TextBox>().First().Text);
                    else
                        f.DialogResult = DialogResult.OK;
                }));
            }
            // The PDF keeps its name with its extension restored, and the dotless file takes its
            // new name as given.
            Assert.Equal(new[] { Path.GetFileName(pdf), plain + "_renamed" }, mb.lstFiles.Items.Cast<string>().ToArray());
            Assert.True(Field<ArrayList>(mb, "_filePaths").Cast<string>().All(File.Exists));
            Assert.True(mb.Visible);
            // Deletes any copy left in the temp folder under the dotless file's old name, which
            // _filePaths no longer lists.
            File.Delete(gFiles.GetTempDirectory() + gFiles.TempFolderName() + Path.DirectorySeparatorChar + plain);
            CloseMailbox(mb);
        }

        [Fact]
        public void PrintPreviewMailboxButtonAddsTheDocumentAsAPdf()
        {
            TestEnv.NewFolder();
            // The mail client check must pass and store its result as the preference "1".
            Assert.True(gMSOutlook.OutlookInstalled());
            Assert.Equal("1", gPrefs.UserPrefRead("General", "OutlookInstalled"));
            var doc = new System.Drawing.Printing.PrintDocument { DocumentName = Unique("Report") };
            int page = 0;
            // Draws two pages: after the first, page is 1 and HasMorePages is true; after the
            // second, page is 2 and printing stops.
            doc.PrintPage += (s, e) => { e.Graphics.DrawString("Page " + ++page, new System.Drawing.Font("Arial", 12), System.Drawing.Brushes.Black, 100, 100); e.HasMorePages = page < 2; };
            List<string> seen;
            using (var dlg = new dlgPrintPreview { Document = doc, IsRichTextDocument = false })
                seen = AnswerModals(() => Call(dlg, "btnMailBox_Click", null, EventArgs.Empty), f => f.DialogResult = DialogResult.OK);
            dlgMailbox mb = gMailbox.Mailbox;
            // Mono lays out (and previews) pages only for an installed printer; without one the failure is reported
            bool printer = System.Drawing.Printing.PrinterSettings.InstalledPrinters.Count > 0;
            // With a printer, no window opens and the document is added; without one, a single
            // "Error" window appears and nothing is added.
            Assert.Equal(printer ? new string[0] : new[] { "Error" }, seen.ToArray());
            Assert.Equal(printer ? new[] { doc.DocumentName + ".pdf" } : new string[0], mb.lstFiles.Items.Cast<string>().ToArray());
            if (printer)
                using (PdfDocument pdf = PdfReader.Open(Field<ArrayList>(mb, "_filePaths")[0].ToString(), PdfDocumentOpenMode.Import))
                    Assert.Equal(2, pdf.PageCount);
            // Deletes the PDF made in the temp directory under the document's name.
            File.Delete(gFiles.GetTempDirectory() + doc.DocumentName + ".pdf");
            CloseMailbox(mb);
        }

        // ---------------------------------------------------------------- J11 FTP Upload
        private static dlgFTPUpload FtpDialogWithFile(string file)
        {
            // The profiles go into a new database beside the file, so each test starts with only
            // these two.
            Assert.True(gBase.OpenDatabase(Path.Combine(Path.GetDirectoryName(file), "Test.db")));
            // Both profiles use the same site and user; only the first has the server's password.
            foreach (string[] p in new[] { new[] { "Local", FTP_USER }, new[] { "Wrong Password", "not-the-password" } })
                Assert.Equal(1, gData.ExecuteUpdateQuery(mData.CurrentConnectionString, "INSERT INTO [" + gBase._tblSysFTP +
                    "] (KeyID, Profile_Name, FTP_Site, Login_Name, Login_Password, Profile_Description) VALUES ('" + Guid.NewGuid() + "', '" + p[0] + "', '" + FTP_SITE + "', '" + FTP_USER + "', '" + p[1] + "', 'Local server')", false));
            Assert.Equal(new[] { "Local", "Wrong Password" }, gBase.FTPProfileList().Cast<string>().ToArray());
            // The saved setting makes Local the profile the dialog opens with.
            gPrefs.SaveSetting("FTP_Profile", "FTPProfileName", "Local");
            var dlg = new dlgFTPUpload();
            // The dialog is shown with the file queued and fills txtSite from the chosen profile.
            dlg.ShowUploadFileListDialog(new ArrayList { file });
            Assert.True(dlg.Visible);
            Assert.Equal(FTP_SITE, dlg.txtSite.Text);
            return dlg;
        }

        [Fact]
        public void FileUploadedThroughAProfileArrivesOnTheServer()
        {
            string file = Path.Combine(TestEnv.NewFolder(), Unique("upload") + ".txt");
            File.WriteAllText(file, "BaseCode6 upload test");
            using (dlgFTPUpload dlg = FtpDialogWithFile(file))
            {
                // Any question would be answered No, and Assert.Empty proves that the upload
                // raised none.
                Assert.Empty(AnswerModals(() => Call(dlg, "UploadFilesToSite"), f => f.DialogResult = DialogResult.No));
                var login = new NetworkCredential(FTP_USER, FTP_USER);
                // Downloading the file back confirms that its content reached the server.
                using (var web = new WebClient { Credentials = login })
                    Assert.Equal("BaseCode6 upload test", web.DownloadString(FTP_SITE + Path.GetFileName(file)));
                // Deleting the uploaded file leaves the server as it was before the test.
                var delete = (FtpWebRequest)WebRequest.Create(FTP_SITE + Path.GetFileName(file));
                delete.Method = WebRequestMethods.Ftp.DeleteFile;
                delete.Credentials = login;
                delete.GetResponse().Close();
                dlg.Close();
            }
        }

        [Fact]
        public void WrongFtpPasswordFailsAndIsReported()
        {
            string file = Path.Combine(TestEnv.NewFolder(), Unique("upload") + ".txt");
            File.WriteAllText(file, "not sent");
            using (dlgFTPUpload dlg = FtpDialogWithFile(file))
            {
                dlg.cboProfile.SelectedItem = "Wrong Password";
                // Called directly with the wrong password, UploadFile returns false.
                Assert.False(gBase.UploadFile(file, dlg.txtSite.Text, FTP_USER, "not-the-password"));
                // Through the dialog, the failure leads to a single "Continue" question, answered
                // No.
                Assert.Equal(new[] { "Continue" }, AnswerModals(() => Call(dlg, "UploadFilesToSite"), f => f.DialogResult = DialogResult.No).ToArray());
                // The failure is written to the log together with the file's path.
                Assert.Contains("UploadFile: " + file, File.ReadAllText(gLogs.LogFilePath));
                dlg.Close();
            }
        }

        // ---------------------------------------------------------------- J12 Zip Code Search
        [Fact]
        public void ZipSearchValuesAreSavedAndShownAgain()
        {
            TestEnv.NewFolder();
            string[] countries = { "Canada", "United States" };
            string country = "", zip = "";
            int radius = 0;
            string[] shown = null;
            // On OK, ShowZipSearch returns true and fills the ref arguments; the distance "25"
            // comes back as the integer radius 25.
            AnswerModals(() => Assert.True(new dlgZipSearch().ShowZipSearch(ref countries, ref country, ref zip, ref radius)), f =>
            {
                var dlg = (dlgZipSearch)f;
                Assert.True(dlg.cboCountry.Enabled);
                dlg.cboCountry.Text = "Canada";
                dlg.txtZipCode.Text = "K1A 0B1";
                dlg.txtDistance.Text = "25";
                Call(dlg, "btnOK_Click", null, EventArgs.Empty);
            });
            Assert.Equal(new object[] { "Canada", "K1A 0B1", 25 }, new object[] { country, zip, radius });
            country = zip = "";
            radius = 0;
            // The arguments are emptied, so the values the second dialog shows must come from what
            // the first run saved; Cancel makes it return false.
            AnswerModals(() => Assert.False(new dlgZipSearch().ShowZipSearch(ref countries, ref country, ref zip, ref radius)), f =>
            {
                var dlg = (dlgZipSearch)f;
                shown = new[] { dlg.cboCountry.Text, dlg.txtZipCode.Text, dlg.txtDistance.Text };
                Call(dlg, "btnCancel_Click", null, EventArgs.Empty);
            });
            // The shown distance is parsed to a decimal so that "25" and any decimal formatting of
            // it compare equal.
            Assert.Equal(new object[] { "Canada", "K1A 0B1", 25m }, new object[] { shown[0], shown[1], decimal.Parse(shown[2]) });
        }
    }
}
