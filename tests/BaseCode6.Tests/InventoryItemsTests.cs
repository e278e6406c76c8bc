/*
 * Tests the photo inventory's child item records against a new database for each test, covering
 * the markers on a record's photo, the item editor, the child and alternate worksheets, numbering,
 * batch edits, CSV export and import, copying and resaving. Every test first calls Open, which
 * fills the shared _inv, _items and _folder fields. It then builds a parent with NewPhotoRecord
 * and items with NewItem. From there it either calls the table objects directly or imitates clicks
 * while TestEnv.WithUser answers the dialogs they raise. Tests that open the form page close it in
 * a finally block, so a failed assertion does not leave the page open.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace BaseCode6.Tests
{
    // J4: the Inventory record's items, made from the markers on its photo, in the child worksheet and the editor
    public class InventoryItemsTests
    {
        private objInventory _inv;
        private objInventoryItems _items;
        /// <summary>
        /// Folder returned by TestEnv.OpenInventory; the CSV tests write their files here.
        /// </summary>
        private string _folder;

        // a new database with the two table objects made afresh
        private void Open()
        {
            _inv = TestEnv.OpenInventory(out _folder);
            // The item table object is looked up by table name in gApp, so Open must run before
            // any helper that touches _items.
            _items = (objInventoryItems)gApp.ReferenceToTableObject("Inventory_Items");
        }

        /// <summary>
        /// Saves a parent record that holds a blank 640x480 JPEG in Image_1. Marker tests need an
        /// image to click on, and their coordinates are measured against this size.
        /// </summary>
        private DataRow NewPhotoRecord(string title)
        {
            DataRow row = _inv.CreateNewRecord(true, false);
            row["Location_Name"] = "Kitchen";
            row["Photo_Title"] = title;
            using (var bmp = new Bitmap(640, 480))
            using (var ms = new MemoryStream())
            {
                bmp.Save(ms, ImageFormat.Jpeg);
                row["Image_1"] = ms.ToArray();
            }
            // SaveDataRow returns 1 when the row was saved; any other value fails the calling test
            // at once.
            Assert.Equal(1, _inv.SaveDataRow(ref row, true, false));
            return row;
        }

        /// <summary>
        /// Saves one item under the given parent with its marker number, name, quantity and
        /// appraised value. It returns the saved row so that tests can read its KeyID later.
        /// </summary>
        private DataRow NewItem(DataRow parent, int marker, string name, int qty, double value)
        {
            // The child worksheet is loaded with the parent's KeyID before the new record is
            // created, so the items test reads the same sheet state the page would have.
            _items.ReloadWorksheetByFilter("", parent["KeyID"].ToString(), false);
            DataRow row = _items.CreateNewRecord(true, false);
            row["Inventory_KeyID"] = parent["KeyID"];
            row["Inventory_ID"] = parent["Inventory_ID"];
            row["Marker_No"] = marker;
            row["Item_No"] = marker.ToString("000");      // as a marker numbers its item
            row["Item_Name"] = name;
            row["Item_Quantity"] = qty;
            row["Appraised_Value"] = value;
            Assert.Equal(1, _items.SaveDataRow(ref row, true, false));
            return row;
        }

        /// <summary>
        /// Reads a row by KeyID alone. The deletion tests expect null once the row is gone.
        /// </summary>
        private static DataRow Read(objTbl tbl, object keyID) => tbl.ReadDataRow(keyID.ToString(), "", "", false);

        /// <summary>
        /// Keeps the rows in the order passed. RenumberAutoNumbers numbers items in this list
        /// order.
        /// </summary>
        private static ArrayList Keys(params DataRow[] rows) => new ArrayList(rows.Select(r => r["KeyID"].ToString()).ToArray());

        // the editor's field form
        private static ctrlFlds Fields(fEdit dlg) => dlg.pnlFlds.Controls.OfType<ctrlFlds>().First();

        // the editor that open shows: edit changes its fields, then Save
        private static void EditAndSave(Action open, Action<ctrlFlds> edit) =>
            TestEnv.WithUser(open, DialogResult.Cancel, f =>
            {
                // The handler returns false for any window other than the editor.
                if (!(f is fEdit dlg)) return false;
                edit(Fields(dlg));
                // BeginInvoke queues the Save click on the message loop, so it runs after the
                // editor has started showing rather than inside this callback.
                dlg.BeginInvoke((Action)(() => dlg.btnSave.PerformClick()));
                return true;
            });

        /// <summary>
        /// Calls a non-public instance method such as OnMouseUp or OnCellDoubleClick through
        /// reflection, so the control reacts as if the user had clicked it.
        /// </summary>
        private static void Invoke(Control c, string method, EventArgs e) =>
            c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(c, new object[] { e });

        [Fact]
        public void MarkerOnPhotoMakesItemInEditorListedInChildSheetAndParentTotalsFollow()
        {
            Open();
            DataRow rec = NewPhotoRecord("Counter");
            string key = rec["KeyID"].ToString();
            try
            {
                _inv.OpenFormPage("", key);
                // DoEvents lets the page finish loading before its child sheet is checked.
                Application.DoEvents();
                Assert.Equal(0, _items._sheet.CurrentData.Rows.Count);
                // Puts the page into edit mode so that a click on the photo adds a marker.
                _inv.AddEditRecord(ref key, false, false, false, "", "", false, false);     // the page's Edit
                Control photo = _inv._cFlds.FindMyControl("Image_1");
                PictureBox pic = photo.Controls.OfType<PictureBox>().Single();
                string marker = "", refused = "";
                // the user clicks the photo; the editor opens with the new item, Save with no name is refused
                List<string> captions = TestEnv.WithUser(() => Invoke(pic, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, pic.Width / 2, pic.Height / 2, 0)),
                    DialogResult.OK, f =>
                    {
                        if (f is fEdit dlg)
                        {
                            ctrlFlds flds = Fields(dlg);
                            // The item is read from the table by the editor's KeyID before any
                            // Save, which shows the row already exists while the editor is open.
                            marker = _items.ReadDataRow(flds.GetFieldValue("KeyID"), "", "", false)["Marker_No"].ToString();
                            dlg.BeginInvoke((Action)(() =>
                            {
                                flds.SetFieldValue("", "Item_Name");
                                dlg.btnSave.PerformClick();
                                // After a Save with an empty Item_Name, the editor is still
                                // visible; that visibility is what marks the save as refused.
                                refused = dlg.Visible ? "refused" : "";
                                flds.SetFieldValue("Lamp", "Item_Name");
                                flds.SetFieldValue("2", "Item_Quantity");
                                flds.SetFieldValue("25", "Appraised_Value");
                                dlg.btnSave.PerformClick();
                            }));
                            return true;
                        }
                        return false;
                    });
                Assert.Equal("1", marker);
                Assert.Equal("refused", refused);
                Assert.Equal(2, captions.Count);        // the editor and the required-field message
                // The marker string is "number,x,y" in image pixels. A click at the centre of the
                // picture box gives 320,240, half of the 640x480 photo, whatever the box's own
                // size.
                Assert.Equal("1,320,240", _inv._cFlds.GetImageMarkers("Image_1"));
                DataRow item = _items._sheet.CurrentData.Rows.Cast<DataRow>().Single();
                Assert.Equal("Lamp", item["Item_Name"]);
                Assert.Equal("001", item["Item_No"]);
                // Item_Info2 is built as marker, name and quantity: marker 1, Lamp and quantity 2
                // give "1 - Lamp (Qty. 2)".
                Assert.Equal("1 - Lamp (Qty. 2)", Read(_items, item["KeyID"])["Item_Info2"]);
                DataRow parent = Read(_inv, key);
                // Number_of_Items sums the quantities rather than counting rows, so one item with
                // quantity 2 gives 2. Total_Value sums Appraised_Value without multiplying by
                // quantity, so 25 stays 25.
                Assert.Equal(2L, Convert.ToInt64(parent["Number_of_Items"]));
                Assert.Equal(25.0, Convert.ToDouble(parent["Total_Value"]));
                // The open page's field also shows the new total, not only the stored row.
                Assert.Equal("2", _inv._cFlds.GetFieldValue("Number_of_Items"));
            }
            finally { _inv.CloseFormPage(); }
        }

        [Fact]
        public void ExistingMarkerClickedOpensItsItemInEditorAndTheSheetShowsTheChange()
        {
            Open();
            DataRow rec = NewPhotoRecord("Counter");
            string key = rec["KeyID"].ToString();
            NewItem(rec, 1, "Lamp", 1, 0);
            // The stored marker matches the item's Marker_No 1 at the photo's centre, so the
            // centre click below lands on an existing marker.
            rec["Image_1_M"] = "1,320,240";
            Assert.Equal(1, _inv.SaveDataRow(ref rec, false, false));
            try
            {
                _inv.OpenFormPage("", key);
                Application.DoEvents();
                PictureBox pic = _inv._cFlds.FindMyControl("Image_1").Controls.OfType<PictureBox>().Single();
                string opened = "";
                EditAndSave(() => Invoke(pic, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, pic.Width / 2, pic.Height / 2, 0)), flds =>
                {
                    opened = flds.GetFieldValue("Item_Name");
                    flds.SetFieldValue("Desk Lamp", "Item_Name");
                });
                Assert.Equal("Lamp", opened);
                Assert.Equal("Desk Lamp", _items._sheet.CurrentData.Rows.Cast<DataRow>().Single()["Item_Name"]);
                // Editing through an existing marker leaves the marker string unchanged and adds
                // no second marker.
                Assert.Equal("1,320,240", _inv._cFlds.GetImageMarkers("Image_1"));
            }
            finally { _inv.CloseFormPage(); }
        }

        [Fact]
        public void WorksheetWindowListsItemsAndDoubleClickedRowIsEditedInEditor()
        {
            Open();
            DataRow rec = NewPhotoRecord("Counter");
            DataRow lamp = NewItem(rec, 1, "Lamp", 2, 25);
            NewItem(rec, 2, "Chair", 1, 10);
            // Opens a separate worksheet window on a filter string; the test finds it by its form
            // name.
            _items.OpenAlternateWorksheet("Inventory_KeyID = '" + rec["KeyID"] + "'");
            dlgWorksheet ws = Application.OpenForms.OfType<dlgWorksheet>().Single(f => f.Name == "Worksheet_Inventory_Items");
            try
            {
                ctrlSheet sheet = ws.Sheet;
                // Rows are listed in the order the items were saved.
                Assert.Equal(new[] { "Lamp", "Chair" }, sheet.CurrentData.Rows.Cast<DataRow>().Select(r => r["Item_Name"].ToString()).ToArray());
                sheet.SelectRow(lamp["KeyID"].ToString());
                // The double-click is sent at the grid's current cell, which SelectRow has just
                // moved to the Lamp row.
                EditAndSave(() => Invoke(sheet.grid, "OnCellDoubleClick", new DataGridViewCellEventArgs(sheet.grid.CurrentCell.ColumnIndex, sheet.grid.CurrentCell.RowIndex)),
                    flds => flds.SetFieldValue("Desk Lamp", "Item_Name"));
                Assert.Equal("Desk Lamp", Read(_items, lamp["KeyID"])["Item_Name"]);
                Assert.Contains("Desk Lamp", sheet.CurrentData.Rows.Cast<DataRow>().Select(r => r["Item_Name"].ToString()));
            }
            finally { ws.Close(); }
            // Closing the window clears the table object's reference to its alternate sheet.
            Assert.Null(_items._altSheet);
        }

        [Fact]
        public void DeletedMarkerRemovesItsItemAndClearedPhotoRemovesAllWithParentTotals()
        {
            Open();
            DataRow rec = NewPhotoRecord("Counter");
            string key = rec["KeyID"].ToString(), name = rec["Inventory_ID"].ToString();
            DataRow lamp = NewItem(rec, 1, "Lamp", 2, 25), chair = NewItem(rec, 2, "Chair", 1, 10);
            Assert.Equal(35.0, Convert.ToDouble(Read(_inv, key)["Total_Value"]));
            // With the third argument true, marker "2" deletes only the item that carries that
            // marker. The Chair is removed, and the totals drop from quantity 3 and value 35 to 2
            // and 25.
            Assert.True(_items.AddEditByImageMarker("2", false, true, name, key));
            Assert.Null(Read(_items, chair["KeyID"]));
            Assert.NotNull(Read(_items, lamp["KeyID"]));
            Assert.Equal(2L, Convert.ToInt64(Read(_inv, key)["Number_of_Items"]));
            Assert.Equal(25.0, Convert.ToDouble(Read(_inv, key)["Total_Value"]));
            // a marker with no item removes nothing
            Assert.False(_items.AddEditByImageMarker("7", false, true, name, key));
            // An empty marker with the third argument false removes every item of the record, and
            // the count falls to 0.
            Assert.True(_items.AddEditByImageMarker("", false, false, name, key));
            Assert.Null(Read(_items, lamp["KeyID"]));
            Assert.Equal(0L, Convert.ToInt64(Read(_inv, key)["Number_of_Items"]));
        }

        [Fact]
        public void RedrawnMarkersKeepTheItemsMarkerNumbers()
        {
            Open();
            DataRow rec = NewPhotoRecord("Counter");
            string key = rec["KeyID"].ToString();
            NewItem(rec, 1, "Lamp", 1, 0);
            NewItem(rec, 2, "Chair", 1, 0);
            NewItem(rec, 3, "Rug", 1, 0);
            // Deleting marker 2 leaves items with markers 1 and 3, a gap the redraw has to keep.
            Assert.True(_items.AddEditByImageMarker("2", false, true, rec["Inventory_ID"].ToString(), key));
            try
            {
                _inv.OpenFormPage("", key);
                Application.DoEvents();
                ToolStripItem redraw = _inv._fPage.btnOptions.DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == "Redraw Markers");
                // WithUser returns the captions it answered; only one prompt is expected, and it
                // is answered Yes.
                Assert.Equal(new[] { "Rebuild Markers?" }, TestEnv.WithUser(() => redraw.PerformClick(), DialogResult.Yes));
                // Rebuilt markers keep their item numbers 1 and 3, but positions follow the
                // remaining items' order: the first at 20,20 and the second at 40,40, not at
                // 60,60.
                Assert.Equal("1,20,20;3,40,40", _inv._cFlds.GetImageMarkers("Image_1"));
            }
            finally { _inv.CloseFormPage(); }
        }

        [Fact]
        public void RenumberFollowsListOrderAndSwapExchangesItemNumbers()
        {
            Open();
            DataRow rec = NewPhotoRecord("Counter");
            DataRow a = NewItem(rec, 1, "Lamp", 1, 0), b = NewItem(rec, 2, "Chair", 1, 0), c = NewItem(rec, 3, "Rug", 1, 0);
            Assert.Equal(new[] { "001", "002", "003" }, new[] { a, b, c }.Select(r => r["Item_No"].ToString()).ToArray());
            // The list order c, a, b gives Rug 001, Lamp 002 and Chair 003; the return value is
            // the number of rows renumbered.
            Assert.Equal(3, _items.RenumberAutoNumbers(Keys(c, a, b)));
            // from the design's start number (0) + 1, as new items are numbered
            Assert.Equal(new[] { "002", "003", "001" }, new[] { a, b, c }.Select(r => Read(_items, r["KeyID"])["Item_No"].ToString()).ToArray());
            // Inventory_Items_ID is rebuilt from the new Item_No and the name.
            Assert.Equal("001 - Rug", Read(_items, c["KeyID"])["Inventory_Items_ID"]);
            // Swapping a (002) with b (003) gives a 003 and b 002, and b's Inventory_Items_ID
            // follows as "002 - Chair".
            Assert.True(_items.SwapAutoNumberValues(a["KeyID"].ToString(), b["KeyID"].ToString()));
            Assert.Equal("003", Read(_items, a["KeyID"])["Item_No"]);
            Assert.Equal("002 - Chair", Read(_items, b["KeyID"])["Inventory_Items_ID"]);
            // Swapping a row with itself returns false.
            Assert.False(_items.SwapAutoNumberValues(a["KeyID"].ToString(), a["KeyID"].ToString()));
        }

        [Fact]
        public void ToggleYesNoFlipsOnlyTheChosenRowsAndBatchEditSetsTheirField()
        {
            Open();
            DataRow rec = NewPhotoRecord("Counter");
            DataRow a = NewItem(rec, 1, "Lamp", 1, 0), b = NewItem(rec, 2, "Chair", 1, 0), c = NewItem(rec, 3, "Rug", 1, 0);
            // New items start as Yes. Toggling a and b returns 2, and c, which was not in the
            // list, stays Yes.
            Assert.Equal(2, _items.ToggleYesNo(Keys(a, b), "IsActive"));
            Assert.Equal(new[] { "No", "No", "Yes" }, new[] { a, b, c }.Select(r => Read(_items, r["KeyID"])["IsActive"].ToString()).ToArray());
            _items.ToggleYesNo(Keys(a), "IsActive");
            Assert.Equal("Yes", Read(_items, a["KeyID"])["IsActive"]);
            bool ok = false;
            // The batch editor is opened once for both chosen rows. Only the field changed in it
            // is written, so b keeps an empty category and every name stays as it was.
            EditAndSave(() => ok = _items.BatchEditRecord(Keys(a, c), false), flds => flds.SetFieldValue("Lighting", "Item_Category"));
            Assert.True(ok);
            Assert.Equal(new[] { "Lighting", "", "Lighting" }, new[] { a, b, c }.Select(r => Read(_items, r["KeyID"])["Item_Category"].ToString()).ToArray());
            Assert.Equal(new[] { "Lamp", "Chair", "Rug" }, new[] { a, b, c }.Select(r => Read(_items, r["KeyID"])["Item_Name"].ToString()).ToArray());
        }


        [Fact]
        public void BatchEditRunsWhenTheLastFieldIsALabelledCheckBox()
        {
            Open();
            DataRow rec = NewPhotoRecord("Counter");
            DataRow a = NewItem(rec, 1, "Lamp", 1, 0), b = NewItem(rec, 2, "Chair", 1, 0);
            // Replaces the last pipe-separated entry of _fldControls with "chktxt", so the final
            // field is a labelled check box when the batch editor builds its form.
            _items._fldControls = _items._fldControls.Substring(0, _items._fldControls.LastIndexOf('|')) + "|chktxt";
            bool ok = false;
            EditAndSave(() => ok = _items.BatchEditRecord(Keys(a, b), false), flds => flds.SetFieldValue("Lighting", "Item_Category"));
            Assert.True(ok);
            Assert.Equal(new[] { "Lighting", "Lighting" }, new[] { a, b }.Select(r => Read(_items, r["KeyID"])["Item_Category"].ToString()).ToArray());
        }

        [Fact]
        public void ExportedItemsImportBackAsTheSameRows()
        {
            Open();
            DataRow rec = NewPhotoRecord("Counter");
            // A comma and embedded double quotes test that the CSV round trip keeps field text
            // whole.
            NewItem(rec, 1, "Lamp, brass", 2, 25.5);
            NewItem(rec, 2, "Chair \"Eames\"", 1, 10);
            string conn = mData.CurrentConnectionString, path = Path.Combine(_folder, "items.csv");
            const string cols = "SELECT KeyID, Marker_No, Item_No, Item_Name, Item_Quantity, Appraised_Value, Item_Info2, Inventory_KeyID FROM Inventory_Items ORDER BY Item_No";
            string[] before = gData.ReadDataTable(conn, cols).Rows.Cast<DataRow>().Select(r => string.Join("|", r.ItemArray)).ToArray();
            Assert.Equal(2, _items.ExportDataToFile(path));
            // All item rows are deleted directly, so the import below has to recreate them, KeyIDs
            // included.
            gData.ExecuteUpdateQuery(conn, "DELETE FROM Inventory_Items", false, false);
            Assert.Equal(2, _items.ImportDataFromFile(path, false));
            // Each row is joined into one string and compared, which checks every selected column,
            // not just the row count.
            Assert.Equal(before, gData.ReadDataTable(conn, cols).Rows.Cast<DataRow>().Select(r => string.Join("|", r.ItemArray)).ToArray());
            // imported again, the rows are updated, not added
            Assert.Equal(2, _items.ImportDataFromFile(path, false));
            Assert.Equal(2, gData.ReadDataTable(conn, cols).Rows.Count);
            // After the second import the count is still quantity 2 plus 1, so the repeated rows
            // did not add to the parent.
            Assert.Equal(3L, Convert.ToInt64(Read(_inv, rec["KeyID"])["Number_of_Items"]));
        }

        [Fact]
        public void NewRecordSavedOnThePageTakesTheWorksheetAndTheItemsImportedThere()
        {
            Open();
            DataRow rec = NewPhotoRecord("Toaster");
            NewItem(rec, 1, "Lamp", 2, 25);
            NewItem(rec, 2, "Chair", 1, 10);
            string path = Path.Combine(_folder, "new.csv");
            // The CSV gives the parent by its Inventory_ID text rather than a KeyID; the import
            // has to resolve it to the record added on the page below.
            File.WriteAllText(path, "Inventory_ID,Item_Name,Item_Quantity,Appraised_Value\r\nOffice - Desk (100002),Desk Lamp,1,40\r\n");
            try
            {
                _inv.OpenFormPage("", rec["KeyID"].ToString());
                Application.DoEvents();
                Assert.Equal(2, _items._sheet.CurrentData.Rows.Count);
                // Adding a record on the page switches the child sheet to that new, empty record.
                TestEnv.AddOnPage(_inv, "Office", "Desk");
                Assert.Equal(0, _items._sheet.CurrentData.Rows.Count);
                Assert.Equal(1, _items.ImportDataFromFile(path, false));
                DataRow desk = _inv.ReadDataRow("", "Office - Desk (100002)", "", false);
                DataRow item = gData.ReadDataTable(mData.CurrentConnectionString, "SELECT * FROM Inventory_Items WHERE Item_Name = 'Desk Lamp'").Rows[0];
                Assert.Equal(desk["KeyID"], item["Inventory_KeyID"]);
                // The imported item is the first under its new parent, so it is numbered 001.
                Assert.Equal("001", item["Item_No"]);
                Assert.Equal(40.0, Convert.ToDouble(Read(_inv, desk["KeyID"])["Total_Value"]));
                // The first record's items are untouched by an import aimed at another parent.
                Assert.Equal(3L, Convert.ToInt64(Read(_inv, rec["KeyID"])["Number_of_Items"]));
                // Save & New from the record with the item, then Save of the next one
                _inv._fPage.btnEdit.PerformClick();
                _inv._fPage.btnSaveNew.PerformClick();
                _inv._cFlds.SetFieldValue("Office", "Location_Name");
                _inv._cFlds.SetFieldValue("Cabinet", "Photo_Title");
                _inv._fPage.btnSave.PerformClick();
                // The next record takes the next number, 100003, after the Desk record, and
                // becomes the selected item in the navigator.
                Assert.Equal("Office - Cabinet (100003)", _inv._cNav.lvNav.SelectedItems[0].Text);
                Assert.Equal(0, _items._sheet.CurrentData.Rows.Count);
            }
            finally { _inv.CloseFormPage(); }
        }


        [Fact]
        public void RecordCopiedByFilterTakesCopiesOfItsItems()
        {
            Open();
            DataRow rec = NewPhotoRecord("Counter");
            NewItem(rec, 1, "Lamp", 2, 25);
            NewItem(rec, 2, "Chair", 1, 10);
            // The copy's ID adds "(Copy)" to the title and takes the next record number.
            string copy = _inv.CopyRecordByFilter("Photo_Title = 'Counter'", null, null);
            Assert.Equal("Kitchen - Counter (Copy) (100002)", copy);
            DataRow row = _inv.ReadDataRow("", copy, "", false);
            DataTable items = gData.ReadDataTable(mData.CurrentConnectionString, "SELECT Item_Name FROM Inventory_Items WHERE Inventory_KeyID = '" + row["KeyID"] + "' ORDER BY Marker_No");
            Assert.Equal(new[] { "Lamp", "Chair" }, items.Rows.Cast<DataRow>().Select(r => r[0].ToString()).ToArray());
            // The source record still has its own two items after the copy.
            Assert.Equal(2, gData.ReadDataTable(mData.CurrentConnectionString, "SELECT KeyID FROM Inventory_Items WHERE Inventory_KeyID = '" + rec["KeyID"] + "'").Rows.Count);
        }

        [Fact]
        public void ResaveTableRecalculatesItemsAndTheirParent()
        {
            Open();
            DataRow rec = NewPhotoRecord("Counter");
            DataRow lamp = NewItem(rec, 1, "Lamp", 2, 25);
            NewItem(rec, 2, "Chair", 1, 10);
            // The direct SQL update skips the table object, so derived fields such as Item_Info2
            // keep their old values until the resave.
            gData.ExecuteUpdateQuery(mData.CurrentConnectionString, "UPDATE Inventory_Items SET Item_Name = 'Floor Lamp', Item_Quantity = 4 WHERE Marker_No = 1", false, false);
            Assert.Equal("1 - Lamp (Qty. 2)", Read(_items, lamp["KeyID"])["Item_Info2"]);
            // ResaveTable returns the number of rows it saved; both items are rewritten.
            Assert.Equal(2, _items.ResaveTable("", false, false, ""));
            DataRow row = Read(_items, lamp["KeyID"]);
            Assert.Equal("1 - Floor Lamp (Qty. 4)", row["Item_Info2"]);
            Assert.Equal("001 - Floor Lamp", row["Inventory_Items_ID"]);
            // The parent is recalculated too: the new quantity 4 plus the Chair's 1 gives 5.
            Assert.Equal(5L, Convert.ToInt64(Read(_inv, rec["KeyID"])["Number_of_Items"]));
        }
    }
}
