/*
 * Drives the Inventory record page through its buttons, navigator list and field control, and
 * checks the rows, reference numbers, filters and files left behind. Each test opens a store
 * through TestEnv, and most open the form page and close it in finally, so a failed assertion
 * still closes the page. Helpers read the navigator texts, save rows without the page, select an
 * entry and answer dialogs via TestEnv.WithUser. WithUser runs an action, passes shown forms to an
 * optional callback and returns a caption list that tests compare with message titles such as
 * "Required Fields" or "Ready?".
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace BaseCode6.Tests
{
    // J3: the Inventory page, its navigator and field form, and the record rules they rest on
    public class InventoryPageTests
    {
        /// <summary>
        /// The store under test, assigned by Open or directly from TestEnv; xUnit builds a new
        /// class instance for each test, so no test sees another's store.
        /// </summary>
        private objInventory _inv;

        /// <summary>
        /// The folder from the out parameter is thrown away; only the purge test needs it and calls
        /// OpenInventory itself.
        /// </summary>
        private void Open() => _inv = TestEnv.OpenInventory(out _);

        /// <summary>
        /// Page and Flds read the inventory's page objects, so they are only meaningful between
        /// OpenFormPage and CloseFormPage.
        /// </summary>
        private fPage Page => _inv._fPage;
        private ctrlFlds Flds => _inv._cFlds;
        /// <summary>
        /// A fresh array of the navigator's item texts in list order; tests compare whole arrays,
        /// so both order and count matter.
        /// </summary>
        private string[] Listed => _inv._cNav.lvNav.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();

        /// <summary>
        /// Saves a record without the page: new row, location and title set, then SaveDataRow must
        /// return 1 or the calling test fails here. The returned row carries the calculated
        /// Reference_No, KeyID and Inventory_ID that callers read back.
        /// </summary>
        private DataRow SaveRow(string location, string title, string refNo = "")
        {
            DataRow row = _inv.CreateNewRecord(true, false);
            row["Location_Name"] = location;
            row["Photo_Title"] = title;
            // An empty refNo keeps the number CreateNewRecord proposed; a given one replaces it,
            // as with "42" and "100007" below.
            if (refNo.Length > 0) row["Reference_No"] = refNo;
            Assert.Equal(1, _inv.SaveDataRow(ref row, true, false));
            return row;
        }

        /// <summary>
        /// Single throws when the text is missing or listed twice; setting Selected is what makes
        /// the page show that record in the field control.
        /// </summary>
        private void Select(string text) => _inv._cNav.lvNav.Items.Cast<ListViewItem>().Single(i => i.Text == text).Selected = true;

        /// <summary>
        /// Depth-first walk of every descendant control, each parent before its children; the
        /// search tests use it to reach a prompt's text box and buttons without naming the prompt's
        /// type.
        /// </summary>
        private static IEnumerable<Control> All(Control c) => c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(All(x)));

        // the user's filter typed into dlgFilterMini from the navigator's Filter button
        private void FilterOnPage(string field, string op, string value)
        {
            // The callback returns false for forms other than dlgFilterMini so it can keep waiting
            // for the filter dialog; empty field, operator and value clear the filter, as the
            // undelete test shows.
            TestEnv.WithUser(() => _inv._cNav.btnFilter.PerformClick(), DialogResult.Cancel, f =>
            {
                var dlg = f as dlgFilterMini;
                if (dlg == null) return false;
                dlg.cboWhereFlds.Text = field;
                dlg.cboOps.Text = op;
                dlg.txtWhere.Text = value;
                dlg.btnOK.PerformClick();
                return true;
            });
        }

        [Fact]
        public void NewRecordSavedOnThePageIsListedNumberedCalculatedAndEdited()
        {
            Open();
            try
            {
                // The store starts empty, so the navigator has no entries and the first proposed
                // number is 100001.
                _inv.OpenFormPage();
                Assert.Empty(Listed);
                Page.btnNew.PerformClick();
                Assert.Equal("add", Flds.PageModeCurrent);
                Assert.Equal("100001", Flds.GetFieldValue("Reference_No"));
                Flds.SetFieldValue("Kitchen", "Location_Name");
                Flds.SetFieldValue("Toaster", "Photo_Title");
                Flds.SetFieldValue("Appliances", "Category_1");
                Page.btnSaveNew.PerformClick();                 // Save & New: saved, and the next one begins
                Assert.Equal("add", Flds.PageModeCurrent);
                Assert.Equal("100002", Flds.GetFieldValue("Reference_No"));
                Flds.SetFieldValue("Office", "Location_Name");
                Flds.SetFieldValue("Lamp", "Photo_Title");
                Page.btnSave.PerformClick();
                Assert.Equal("none", Flds.PageModeCurrent);
                // After Save the page leaves add mode ("none"), and each entry reads "Location -
                // Title (Reference)".
                Assert.Equal(new[] { "Kitchen - Toaster (100001)", "Office - Lamp (100002)" }, Listed);

                // Lookup by navigator text in the second argument with an empty key; later reads
                // pass the KeyID in the first argument instead.
                DataRow row = _inv.ReadDataRow("", "Kitchen - Toaster (100001)", "", false);
                Assert.Equal("100001", row["Reference_No"]);
                // Display_Value is "Title - Reference"; EditDate is stored as an OLE automation
                // date number and must fall between five minutes before and one minute after the
                // current UTC time.
                Assert.Equal("Toaster - 100001", row["Display_Value"]);
                Assert.Equal(gBase.UserName(), row["Editor"]);
                Assert.InRange(DateTime.FromOADate(Convert.ToDouble(row["EditDate"])), DateTime.UtcNow.AddMinutes(-5), DateTime.UtcNow.AddMinutes(1));
                Assert.Equal("Yes", row["IsActive"]);
                Assert.Equal("No", row["IsDeleted"]);

                // selecting shows the record; Edit and Save change its navigator entry
                Select("Kitchen - Toaster (100001)");
                Assert.Equal("Toaster", Flds.GetFieldValue("Photo_Title"));
                Page.btnEdit.PerformClick();
                Assert.Equal("edit", Flds.PageModeCurrent);
                Flds.SetFieldValue("Toaster Oven", "Photo_Title");
                Page.btnSave.PerformClick();
                Assert.Contains("Kitchen - Toaster Oven (100001)", Listed);
                Assert.DoesNotContain("Kitchen - Toaster (100001)", Listed);
                // Read by key to confirm that the title edit also recalculated Display_Value.
                Assert.Equal("Toaster Oven - 100001", _inv.ReadDataRow(row["KeyID"].ToString(), "", "", false)["Display_Value"]);

                // the combo lists offer the values already saved
                Page.btnNew.PerformClick();
                // Blank entries are dropped before comparing, since the combo may carry an empty
                // choice alongside the saved locations.
                Assert.Equal(new object[] { "Kitchen", "Office" }, ((ComboBox)Flds.FindMyControl("Location_Name")).Items.Cast<object>().Where(o => o.ToString().Length > 0));
                Assert.Contains("Appliances", ((ComboBox)Flds.FindMyControl("Category_1")).Items.Cast<object>());
                // Cancel leaves add mode without writing anything, so the table still holds
                // exactly the two saved rows.
                Page.btnCancel.PerformClick();
                Assert.Equal("none", Flds.PageModeCurrent);
                Assert.Equal(2, _inv.ReadTableData(false, 0, "", "", false, false, false).Rows.Count);
            }
            finally { _inv.CloseFormPage(); }
        }

        [Fact]
        public void FieldFormWiderThanThePageScrollsToThePhoto()
        {
            Open();
            try
            {
                _inv.OpenFormPage();
                // Lets pending layout and paint messages run so the panel's scroll state is
                // settled before it is measured.
                Application.DoEvents();
                Panel pnl = Page.split1.Panel2;
                Control photo = Flds.FindMyControl("Image_1");
                // The photo's right edge in panel terms is the field control's left plus the
                // photo's right, and it lies beyond the visible client width.
                Assert.True(pnl.ClientSize.Width < Flds.Left + photo.Right);
                Assert.True(pnl.HorizontalScroll.Visible);
                // The scrollable area is at least that wide, so scrolling can bring the whole
                // photo into view.
                Assert.True(pnl.DisplayRectangle.Width >= Flds.Left + photo.Right);
            }
            finally { _inv.CloseFormPage(); }
        }

        [Fact]
        public void FirstFieldShownAsACheckBoxGroupedWithTheNextIsLaidOutBesideIt()
        {
            Open();
            // a design whose first field is a shown check box that takes the next field on its row
            string[] vis = _inv._fldVisible.Split('|'), ctl = _inv._fldControls.Split('|'), grp = _inv._fldGroups.Split('|');
            vis[0] = "x"; ctl[0] = "chktxt"; grp[0] = "1+"; grp[1] = "";
            _inv._fldVisible = string.Join("|", vis);
            _inv._fldControls = string.Join("|", ctl);
            _inv._fldGroups = string.Join("|", grp);
            var frm = new fEdit();
            ctrlFlds flds = null;
            bool built = false;
            try
            {
                // Built into a temporary fEdit form; an empty caption list means no message box
                // was raised while building.
                Assert.Empty(TestEnv.WithUser(() => built = _inv.BuildFormTemp(ref frm, ref flds), DialogResult.OK));
                Assert.True(built);
                Control first = flds.FindMyControl("KeyID"), next = flds.FindMyControl("IsActive");
                // The grouped field shares the check box's row and starts to the right of it.
                Assert.Equal(first.Top, next.Top);
                Assert.True(next.Left > first.Right);
            }
            finally { flds?.CloseControl(); frm.Dispose(); }
        }

        [Fact]
        public void SaveWithoutLocationIsRefusedWithAMessageAndNothingIsWritten()
        {
            Open();
            try
            {
                _inv.OpenFormPage();
                Page.btnNew.PerformClick();
                Flds.SetFieldValue("Lamp", "Photo_Title");
                // Saving without a location raises exactly one message, "Required Fields", and
                // leaves the new record open.
                List<string> captions = TestEnv.WithUser(() => Page.btnSave.PerformClick(), DialogResult.OK);
                Assert.Equal(new[] { "Required Fields" }, captions);
                Assert.Equal("add", Flds.PageModeCurrent);       // still open for the user to fill in
                Assert.Empty(_inv.ReadTableData(false, 0, "", "", false, false, false).Rows);
            }
            finally { _inv.CloseFormPage(); }
            // Outside the page the same rule holds: a whitespace-only location counts as missing
            // and SaveDataRow returns -1 rather than 1.
            DataRow row = _inv.CreateNewRecord(true, false);
            row["Location_Name"] = "  ";
            row["Photo_Title"] = "Lamp";
            Assert.Equal(-1, _inv.SaveDataRow(ref row, true, false));
        }

        [Fact]
        public void ReferenceNumbersStartAfterTheDesignStartAndCountPastTheHighestEvenDeleted()
        {
            Open();
            // With no rows the first number comes straight after the design's start, giving
            // 100001.
            Assert.Equal("100001", _inv.NextAutoNumber(""));
            SaveRow("Attic", "Old number", "42");                // a number below the start is passed over
            Assert.Equal("100001", SaveRow("Attic", "Trunk")["Reference_No"]);
            Assert.Equal("100002", SaveRow("Attic", "Chair")["Reference_No"]);
            // A number set by hand jumps the sequence; marking that record deleted keeps it in the
            // table, so the next number is 100007 + 1 = 100008.
            DataRow last = SaveRow("Attic", "Imported", "100007");
            string key = last["KeyID"].ToString();
            Assert.True(_inv.DeleteRecord(ref key, false));
            Assert.Equal("100008", SaveRow("Attic", "Lamp")["Reference_No"]);
            // A new, unsaved row already holds the following number, 100009.
            Assert.Equal("100009", _inv.CreateNewRecord(true, false)["Reference_No"]);
        }

        [Fact]
        public void RecalculateRecordAppliesEachKindOfCalculation()
        {
            Open();
            DataRow row = SaveRow("Kitchen", "Toaster");
            string key = row["KeyID"].ToString();
            // the SQL sums count the record's own items that are not deleted
            foreach (var item in new[] { ("No", 2, 10.5), ("No", 3, 4.5), ("Yes", 100, 1000.0) })
                gData.ExecuteUpdateQuery(mData.CurrentConnectionString, "INSERT INTO Inventory_Items (KeyID, Inventory_KeyID, IsDeleted, Item_Quantity, Appraised_Value) VALUES ('"
                    + mData.CreateUniqueID() + "', '" + key + "', '" + item.Item1 + "', " + item.Item2 + ", " + item.Item3.ToString(System.Globalization.CultureInfo.InvariantCulture) + ")", false, false);
            // values the calculations replace, written without them
            DataRow stored = _inv.ReadDataRow(key, "", "", false);
            // These values are written with SaveDataRowNoChecks so no calculation runs before
            // RecalculateRecord; each one is either replaced or kept by a particular calculation.
            stored["IsActive"] = "";
            stored["Entry_Status"] = "Yes";
            stored["Editor"] = "someone";
            stored["EditDate"] = 1;
            stored["Photo_Title"] = "Kettle";
            stored["Image_1"] = PhotoTaken(new DateTime(2021, 6, 15, 14, 30, 0));
            Assert.True(_inv.SaveDataRowNoChecks(ref stored, false));

            Assert.True(_inv.RecalculateRecord(true, key));
            DataRow r = _inv.ReadDataRow(key, "", "", false);
            // Only the two items not deleted count: quantities 2 + 3 = 5 and values 10.5 + 4.5 =
            // 15.0; the deleted item's 100 and 1000 are left out.
            Assert.Equal(5L, Convert.ToInt64(r["Number_of_Items"]));
            Assert.Equal(15.0, Convert.ToDouble(r["Total_Value"]));
            Assert.Equal("Yes", r["IsActive"]);                  // @DEFAULT fills an empty value
            Assert.Equal("Yes", r["Entry_Status"]);              // and keeps one that is there
            Assert.Equal(gBase.UserName(), r["Editor"]);         // @EDITOR
            Assert.True(Convert.ToDouble(r["EditDate"]) > DateTime.UtcNow.AddMinutes(-5).ToOADate());   // @EDITDATENUM
            Assert.Equal(new DateTime(2021, 6, 15, 14, 30, 0), Convert.ToDateTime(r["Picture_Taken_Date"]));   // @PHOTODATETIME(Image_1)
            Assert.Equal("Kettle - 100001", r["Display_Value"]);                     // [Field] templates
            Assert.Equal("Kitchen - Kettle (100001)", r["Inventory_ID"]);
        }

        // a JPEG whose EXIF DateTime (0x0132) is taken
        private static byte[] PhotoTaken(DateTime taken)
        {
            // A blank 16 by 16 bitmap encoded by System.Drawing gives a valid JPEG to carry the
            // EXIF block.
            byte[] jpg;
            using (var bmp = new Bitmap(16, 16))
            using (var ms = new MemoryStream())
            {
                bmp.Save(ms, ImageFormat.Jpeg);
                jpg = ms.ToArray();
            }
            // The date is in EXIF text form plus a NUL terminator: 19 characters and one NUL make
            // 20 bytes.
            byte[] date = System.Text.Encoding.ASCII.GetBytes(taken.ToString("yyyy:MM:dd HH:mm:ss") + "\0");
            // A fixed 26-byte TIFF block that the date bytes follow directly.
            var tiff = new List<byte> { 0x49, 0x49, 0x2A, 0, 8, 0, 0, 0, 1, 0, 0x32, 0x01, 2, 0, 20, 0, 0, 0, 26, 0, 0, 0, 0, 0, 0, 0 };
            tiff.AddRange(date);
            // APP1 marker then a two-byte big-endian length whose high byte is 0; the length
            // counts its own two bytes, the six-byte "Exif\0\0" header and the TIFF block, here 2
            // + 6 + 46 = 54, which fits in the low byte.
            var app1 = new List<byte> { 0xFF, 0xE1, 0, (byte)(2 + 6 + tiff.Count) };
            app1.AddRange(System.Text.Encoding.ASCII.GetBytes("Exif\0\0"));
            app1.AddRange(tiff);
            // The segment goes right after the first two bytes, the start-of-image marker, ahead
            // of the encoder's own segments.
            return jpg.Take(2).Concat(app1).Concat(jpg.Skip(2)).ToArray();
        }

        [Fact]
        public void SameInventoryIdIsRefusedUnlessTheOtherIsDeletedOrItIsTheSameRecord()
        {
            Open();
            try
            {
                _inv.OpenFormPage();
                DataRow first = SaveRow("Kitchen", "Toaster");
                DataRow twin = _inv.CreateNewRecord(true, false);
                twin["Location_Name"] = "Kitchen";
                twin["Photo_Title"] = "Toaster";
                twin["Reference_No"] = "100001";
                // The twin would repeat Inventory_ID "Kitchen - Toaster (100001)", so SaveDataRow
                // returns -2 and writes nothing; one row remains.
                Assert.Equal(-2, _inv.SaveDataRow(ref twin, true, false));
                Assert.Single(_inv.ReadTableData(false, 0, "", "", false, false, false).Rows);
                first["Comments"] = "resaved";
                // Saving the first record again as an update does not count as a clash with
                // itself.
                Assert.Equal(1, _inv.SaveDataRow(ref first, false, false));
                string key = first["KeyID"].ToString();
                Assert.True(_inv.DeleteRecord(ref key, false));
                twin["KeyID"] = mData.CreateUniqueID();
                // With the first record marked deleted, the twin, under a fresh KeyID, is accepted
                // with the same Inventory_ID.
                Assert.Equal(1, _inv.SaveDataRow(ref twin, true, false));
            }
            finally { _inv.CloseFormPage(); }
        }

        [Fact]
        public void DeletedRecordLeavesTheListAndIsUndeletedFromTheDeletedFilter()
        {
            Open();
            try
            {
                _inv.OpenFormPage();
                TestEnv.AddOnPage(_inv, "Kitchen", "Toaster");
                TestEnv.AddOnPage(_inv, "Office", "Lamp");
                Select("Office - Lamp (100002)");
                // Delete asks once ("Ready?"); after Yes the entry leaves the list and the page
                // shows the remaining record.
                Assert.Equal(new[] { "Ready?" }, TestEnv.WithUser(() => Page.btnDelete.PerformClick(), DialogResult.Yes));
                Assert.Equal(new[] { "Kitchen - Toaster (100001)" }, Listed);
                Assert.Equal("Toaster", Flds.GetFieldValue("Photo_Title"));
                // The delete only marks the row: it is still readable, with IsDeleted "Yes".
                Assert.Equal("Yes", _inv.ReadDataRow("", "Office - Lamp (100002)", "", false)["IsDeleted"]);

                FilterOnPage("IsDeleted", "=", "Yes");
                Assert.Equal(new[] { "Office - Lamp (100002)" }, Listed);
                Assert.Equal("Yes", Flds.GetFieldValue("IsDeleted"));
                // Undelete also asks once; the record then no longer matches the IsDeleted filter,
                // so the filtered list goes empty.
                Assert.Equal(new[] { "Ready?" }, TestEnv.WithUser(() => Page.btnUndelete.PerformClick(), DialogResult.Yes));
                Assert.Empty(Listed);
                FilterOnPage("", "", "");
                Assert.Equal(new[] { "Kitchen - Toaster (100001)", "Office - Lamp (100002)" }, Listed);
                Assert.Equal("No", _inv.ReadDataRow("", "Office - Lamp (100002)", "", false)["IsDeleted"]);
            }
            finally { _inv.CloseFormPage(); }
        }

        private static void AddItem(string parentKey, string keyID, string isDeleted) =>
            gData.ExecuteQuery(mData.CurrentConnectionString, "INSERT INTO Inventory_Items (KeyID, Inventory_KeyID, IsDeleted, Item_Name, Item_Quantity) VALUES (@p0, @p1, @p2, @p0, 1)", keyID, parentKey, isDeleted);

        /// <summary>
        /// Gives "key=IsDeleted" pairs joined by commas in KeyID order, or "" when the record has
        /// no items left.
        /// </summary>
        private static string ItemsOf(string parentKey) => string.Join(",", gData.ReadDataTable(mData.CurrentConnectionString,
            "SELECT KeyID, IsDeleted FROM Inventory_Items WHERE Inventory_KeyID = '" + parentKey + "' ORDER BY KeyID").Rows.Cast<DataRow>().Select(r => r[0] + "=" + r[1]));

        [Fact]
        public void DeletedAgainIsPurgedWithItsItemsAndANavigatorValueAloneFindsTheRecord()
        {
            Open();
            string key = SaveRow("Kitchen", "Toaster")["KeyID"].ToString(), none = "";
            AddItem(key, "i1", "No");
            // The first delete marks the record and also its items deleted.
            Assert.True(_inv.DeleteRecord(ref key, false));
            Assert.Equal("i1=Yes", ItemsOf(key));
            Assert.True(_inv.DeleteRecord(ref key, false));      // already marked: purged, and its items with it
            Assert.Null(_inv.ReadDataRow(key, "", "", false));
            Assert.Equal("", ItemsOf(key));
            DataRow lamp = SaveRow("Office", "Lamp");
            key = lamp["KeyID"].ToString();
            AddItem(key, "i2", "No");
            // With an empty key and the navigator value as the last argument, one call with these
            // flags removes a record never marked deleted, along with its items.
            Assert.True(_inv.DeleteRecord(ref none, false, true, false, lamp["Inventory_ID"].ToString()));
            Assert.Null(_inv.ReadDataRow(key, "", "", false));
            Assert.Equal("", ItemsOf(key));
        }

        [Fact]
        public void PurgedRecordTakesOnlyItsOwnFilesFromTheDataFolder()
        {
            _inv = TestEnv.OpenInventory(out string folder);
            string data = Path.Combine(folder, "data");
            // Record files live under the storage folder as data/Inventory/KeyID/photo.jpg, one
            // subfolder for each record.
            gPrefs.SaveSetting("Inventory", "StorageFolder", data);
            _inv._storageField = "Comments";
            string[] keys = { SaveRow("Kitchen", "Toaster")["KeyID"].ToString(), SaveRow("Office", "Lamp")["KeyID"].ToString() };
            string[] files = keys.Select(k => Path.Combine(data, "Inventory", k, "photo.jpg")).ToArray();
            foreach (string f in files)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(f));
                File.WriteAllText(f, "jpg");
            }
            string key = keys[0];
            // Purging the first record removes its file, while the second record's file stays in
            // place.
            Assert.True(_inv.DeleteRecord(ref key, false, true));
            Assert.False(File.Exists(files[0]));
            Assert.True(File.Exists(files[1]));
        }

        [Fact]
        public void RecordViewedWhileAnotherIsEditedLeavesTheEditedRecordsItemsAlone()
        {
            Open();
            string key = SaveRow("Kitchen", "Toaster")["KeyID"].ToString();
            AddItem(key, "i1", "No");
            AddItem(key, "i2", "Yes");
            string gone = SaveRow("Office", "Lamp")["KeyID"].ToString();
            Assert.True(_inv.DeleteRecord(ref gone, false));
            try
            {
                _inv.OpenFormPage();
                Select("Kitchen - Toaster (100001)");
                Page.btnEdit.PerformClick();
                // Viewing the deleted Lamp record while Toaster is in edit mode; the viewer is
                // closed with Cancel.
                TestEnv.WithUser(() => _inv.ViewRecord(gone), DialogResult.Cancel);   // View Record on the deleted one
                Flds.SetFieldValue("Toaster Oven", "Photo_Title");
                Page.btnSave.PerformClick();
                Assert.Equal("Toaster Oven", _inv.ReadDataRow(key, "", "", false)["Photo_Title"]);
                // Toaster's items keep their states, one active and one deleted, after the edit is
                // saved.
                Assert.Equal("i1=No,i2=Yes", ItemsOf(key));
            }
            finally { _inv.CloseFormPage(); }
        }

        [Fact]
        public void UserFilterNarrowsTheListIsKeptAndSurvivesReopening()
        {
            Open();
            SaveRow("Kitchen", "Toaster");
            SaveRow("Office", "Lamp");
            SaveRow("Back Office", "Desk");
            try
            {
                _inv.OpenFormPage();
                // LIKE wraps the value in % wildcards, so "Office" also matches "Back Office"; the
                // filter is stored for the table in preferences.
                FilterOnPage("Location_Name", "LIKE", "Office");
                Assert.Equal("Location_Name LIKE '%Office%'", gPrefs.UserFilterByTable("Inventory"));
                Assert.Equal(new[] { "Back Office - Desk (100003)", "Office - Lamp (100002)" }, Listed);
                // The label shows the field name with its underscore turned into a space.
                Assert.Equal("User Filter = Location Name LIKE '%Office%'", _inv._cNav.lblFilter.Text);
                // A numeric comparison is stored without quotes; all three records match.
                FilterOnPage("Number_of_Items", ">=", "0");
                Assert.Equal("Number_of_Items >= 0", gPrefs.UserFilterByTable("Inventory"));
                Assert.Equal(3, Listed.Length);
                FilterOnPage("Location_Name", "=", "O'Brien's");
                // Each apostrophe is doubled inside the quoted value, and no location matches.
                Assert.Equal("Location_Name = 'O''Brien''s'", gPrefs.UserFilterByTable("Inventory"));
                Assert.Empty(Listed);
                // This last filter is not checked here; the reopened store below must still apply
                // it, leaving the two Office records.
                FilterOnPage("Location_Name", "<>", "Kitchen");
            }
            finally { _inv.CloseFormPage(); }
            _inv = TestEnv.ReopenInventory();
            try
            {
                _inv.OpenFormPage();
                Assert.Equal(new[] { "Back Office - Desk (100003)", "Office - Lamp (100002)" }, Listed);
            }
            finally { _inv.CloseFormPage(); }
        }

        [Fact]
        public void UserFilterWithANonDateOnADateFieldKeepsTheDialogOpenAndTheFilter()
        {
            Open();
            SaveRow("Office", "Lamp");
            try
            {
                _inv.OpenFormPage();
                FilterOnPage("Location_Name", "LIKE", "Office");
                bool stillOpen = false;
                // DialogResult.OK is the answer given to the error message the bad date raises.
                List<string> captions = TestEnv.WithUser(() => _inv._cNav.btnFilter.PerformClick(), DialogResult.OK, f =>
                {
                    var dlg = f as dlgFilterMini;
                    if (dlg == null) return false;
                    dlg.cboWhereFlds.Text = "Picture_Taken_Date";
                    dlg.cboOps.Text = "=";
                    dlg.txtWhere.Text = "not a date";
                    // The clicks are posted to run after the callback returns, from the dialog's
                    // own message loop, so the error message can be shown and answered while the
                    // dialog is still up.
                    dlg.BeginInvoke((Action)(() =>
                    {
                        dlg.btnOK.PerformClick();
                        // DialogResult still None after OK means the dialog refused to close;
                        // Cancel then closes it.
                        stillOpen = dlg.DialogResult == DialogResult.None;
                        dlg.btnCancel.PerformClick();
                    }));
                    return true;
                });
                Assert.True(stillOpen);
                Assert.Equal("Error", captions.Last());
                // The refused input leaves the earlier filter and list unchanged.
                Assert.Equal("Location_Name LIKE '%Office%'", gPrefs.UserFilterByTable("Inventory"));
                Assert.Equal(new[] { "Office - Lamp (100001)" }, Listed);
            }
            finally { _inv.CloseFormPage(); }
        }

        [Fact]
        public void FilterDialogTypesAFieldListedWithoutItsTablePrefix()
        {
            // A fresh folder with no store opened; the dialog is used on its own.
            TestEnv.NewFolder();
            string where = "";
            bool ok = false;
            TestEnv.WithUser(() =>
            {
                using (var dlg = new dlgFilterMini())
                    ok = dlg.PromptUserForInput(ref where, "[Inventory].Location_Name|[Inventory].Number_of_Items", "VARCHAR|INT", mData.FileTypeSQLite);
            }, DialogResult.Cancel, f =>
            {
                var dlg = f as dlgFilterMini;
                if (dlg == null) return false;
                dlg.cboWhereFlds.Text = "Location_Name";
                dlg.cboOps.Text = "=";
                dlg.txtWhere.Text = "Office";
                dlg.btnOK.PerformClick();
                return true;
            });
            Assert.True(ok);
            // Typing the bare field name still matches its prefixed entry; Trim drops any spacing
            // around the produced clause.
            Assert.Equal("Location_Name = 'Office'", where.Trim());
        }

        [Fact]
        public void UserFilterWithATwoWordOperatorReopensUnchanged()
        {
            Open();
            SaveRow("Office", "Lamp");
            try
            {
                _inv.OpenFormPage();
                // IS NULL takes no value, so the clause ends at the operator.
                FilterOnPage("Category_1", "IS NULL", "");
                Assert.Equal("Category_1 IS NULL", gPrefs.UserFilterByTable("Inventory"));
                string shown = "";
                TestEnv.WithUser(() => _inv._cNav.btnFilter.PerformClick(), DialogResult.Cancel, f =>
                {
                    var dlg = f as dlgFilterMini;
                    if (dlg == null) return false;
                    // Reopening the dialog shows the stored two-word operator whole, and OK
                    // without changes stores the same clause.
                    shown = dlg.cboOps.Text;
                    dlg.btnOK.PerformClick();
                    return true;
                });
                Assert.Equal("IS NULL", shown);
                Assert.Equal("Category_1 IS NULL", gPrefs.UserFilterByTable("Inventory"));
                Assert.Equal(new[] { "Office - Lamp (100001)" }, Listed);
            }
            finally { _inv.CloseFormPage(); }
        }

        [Fact]
        public void TextSearchListsTheMatchingRecordsUntilCleared()
        {
            Open();
            SaveRow("Kitchen", "Toaster");
            SaveRow("Office", "Kitchen chair");
            DataRow gone = SaveRow("Kitchen", "Old kettle");
            string key = gone["KeyID"].ToString();
            Assert.True(_inv.DeleteRecord(ref key, false));
            SaveRow("Garage", "Drill");
            try
            {
                _inv.OpenFormPage();
                // Three entries: the deleted kettle is not listed.
                Assert.Equal(3, Listed.Length);
                TestEnv.WithUser(() => Page.miTextSearch.PerformClick(), DialogResult.Cancel, f =>
                {
                    // The prompt's first text box gets the search text and its OK button is
                    // clicked; "kitchen" in lower case matches the location "Kitchen" and the
                    // title "Kitchen chair".
                    All(f).OfType<TextBox>().First().Text = "kitchen";
                    All(f).OfType<Button>().First(b => b.Text == "OK").PerformClick();
                    return true;
                });
                // Sorted before comparing, since the order of search results is not what is
                // checked.
                Assert.Equal(new[] { "Kitchen - Toaster (100001)", "Office - Kitchen chair (100002)" }, Listed.OrderBy(s => s).ToArray());
                Assert.Equal("User Filter Suspended", _inv._cNav.lblFilter.Text);
                // Clearing ends the search and brings back all three records.
                _inv._cNav.btnClear.PerformClick();
                Assert.Equal(3, Listed.Length);
                // the navigator's own search box narrows the list on the navigator field
                _inv._cNav.txtSearch.Text = "dri";
                Assert.Equal(new[] { "Garage - Drill (100004)" }, Listed);
                // typed while the selected record changes, the letters stay in the box
                _inv._cNav.txtSearch.Focus();
                _inv._cNav.txtSearch.Text = "kit";
                Assert.True(_inv._cNav.txtSearch.Focused);
                // While the list narrows, the page switches to showing the Toaster record, yet
                // focus and the typed letters stay in the search box.
                Assert.Equal("Toaster", Flds.GetFieldValue("Photo_Title"));
            }
            finally { _inv.CloseFormPage(); }
        }

        [Fact]
        public void TextSearchFindsRecordsByTheirItemsAndCancelAsksOnce()
        {
            Open();
            AddItem(SaveRow("Kitchen", "Toaster")["KeyID"].ToString(), "Brass lamp", "No");
            SaveRow("Office", "Desk");
            try
            {
                _inv.OpenFormPage();
                // Answers used in turn by the prompt callback: an empty answer clicks Cancel, any
                // other text clicks OK.
                var answers = new Queue<string>(new[] { "", "lamp", "lamp", "lamp" });
                Func<Form, bool> type = f =>
                {
                    string text = answers.Dequeue();
                    All(f).OfType<TextBox>().First().Text = text;
                    All(f).OfType<Button>().First(b => b.Text == (text.Length > 0 ? "OK" : "Cancel")).PerformClick();
                    return true;
                };
                // Cancelling the first prompt yields exactly one message caption and leaves both
                // records listed.
                Assert.Single(TestEnv.WithUser(() => Page.miTextSearch.PerformClick(), DialogResult.Cancel, type));
                Assert.Equal(2, Listed.Length);
                TestEnv.WithUser(() => Page.miTextSearch.PerformClick(), DialogResult.Cancel, type);
                // "lamp" appears in no record's own fields, only in the item "Brass lamp", and
                // still finds the Toaster record.
                Assert.Equal(new[] { "Kitchen - Toaster (100001)" }, Listed);
            }
            finally { _inv.CloseFormPage(); }
        }
    }
}
