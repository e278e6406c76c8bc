/*
 * Drives the Inventory page's menu items against an Inventory object made afresh by
 * TestEnv.OpenInventory. Records are saved through the object with SaveRow, the page is opened,
 * and menu items are clicked while TestEnv.WithUser answers each modal dialog; Pick chooses an
 * entry in a list box. Results are read back from the database with Read, from the navigation list
 * with Listed, or from the user preferences the dialogs write. Several tests also call the
 * object's methods directly, such as LabelText, UpdateFieldsFromRows, DeduplicateRows and
 * ExportDataToFile, to pin down the rules those menu items depend on.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace BaseCode6.Tests
{
    // J5: the Inventory page's menu (reports and labels, update fields, deduplicate, field names)
    public class PageMenuTests
    {
        /// <summary>
        /// The object under test; Open replaces it in each test, and ReopenInventory replaces it
        /// where a restart is simulated.
        /// </summary>
        private objInventory _inv;
        /// <summary>
        /// Three label lines split by "|", with " - " and ", " between fields, so that separators
        /// and whole lines left by empty values can be seen to drop out.
        /// </summary>
        private const string Template = "[Location_Name] - [Reference_No]|[Photo_Title]|[Category_1], [Category_2], [Category_3]";

        private void Open() => _inv = TestEnv.OpenInventory(out _);

        private void OpenPage()
        {
            _inv.OpenFormPage();
            // DoEvents runs the page's queued window messages, so the form and its navigation list
            // are filled before the test reads or clicks them.
            Application.DoEvents();
        }

        private DataRow SaveRow(string location, string title, string refNo, string cat1 = "", string cat2 = "", string cat3 = "")
        {
            DataRow row = _inv.CreateNewRecord(true, false);
            row["Location_Name"] = location;
            row["Photo_Title"] = title;
            row["Reference_No"] = refNo;
            row["Category_1"] = cat1;
            row["Category_2"] = cat2;
            row["Category_3"] = cat3;
            // A count other than 1 fails the test at the save itself rather than later, at a read.
            Assert.Equal(1, _inv.SaveDataRow(ref row, true, false));
            return row;
        }

        /// <summary>
        /// Builds a filter on Reference_No and returns the named field as text; callers pass plain
        /// digit references.
        /// </summary>
        private string Read(string refNo, string field) =>
            _inv.ReadDataRowByFilter("Reference_No = '" + refNo + "'", false)[field].ToString();

        /// <summary>
        /// Texts of the page's navigation list in display order, the view a user sees after the
        /// page refreshes.
        /// </summary>
        private string[] Listed => _inv._cNav.lvNav.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();

        /// <summary>
        /// Answers a list-box dialog by selecting item and pressing OK. It returns false for any
        /// other window, so the caller's handler can try its next case or leave WithUser to give
        /// its default answer.
        /// </summary>
        private static bool Pick(Form f, string item)
        {
            if (!(f is dlgListbox lb)) return false;
            lb.ListBox1.SelectedItem = item;
            lb.btnOK.PerformClick();
            return true;
        }

        [Fact]
        public void PrintReportsLabelsEditTheTemplateThenPreviewTheLabels()
        {
            Open();
            SaveRow("Garage", "Drill", "100001", "Tools", "", "Power");
            SaveRow("Kitchen", "Toaster", "100000", "Appliance", "Electric");
            OpenPage();
            // The handler fills these as each window appears: the report list first, then the
            // template builder, then the print preview.
            string shownTemplate = null, shownPreview = null, document = null;
            TestEnv.WithUser(() => _inv._fPage.miPrintReports.PerformClick(), DialogResult.OK, f =>
            {
                if (Pick(f, "Labels")) return true;
                if (f is dlgTextBuilder tb)
                {
                    // The template and its preview are captured as first shown, before being
                    // edited.
                    shownTemplate = tb.txt0.Text;
                    shownPreview = tb.txt1.Text;
                    tb.txt0.Text = "[Photo_Title] ([Reference_No])|[Category_2]";
                    tb.btnOK.PerformClick();
                    return true;
                }
                if (f is dlgPrintPreview pp)
                {
                    document = pp.Document.DocumentName;
                    // Closing the preview lets the menu click return.
                    pp.Close();
                    return true;
                }
                return false;
            });
            // The builder opens on the default template. Its preview is a plain substitution that
            // keeps "|" and the separator around the empty Category_2, unlike LabelText.
            Assert.Equal(_inv._defLabelTemplate, shownTemplate);
            Assert.Equal("Garage - 100001|Drill|Tools, , Power", shownPreview);    // the page's record
            Assert.Equal("Inventory Labels", document);
            // the edited template is kept and gives one label per record
            string saved = gPrefs.UserPrefRead("Inventory", "LabelTemplate");
            Assert.Equal("[Photo_Title] ([Reference_No])|[Category_2]", saved);
            // For 100001 Category_2 is empty, so the second line of the edited template is
            // dropped; for 100000 it is Electric, giving a second line joined by CRLF.
            Assert.Equal("Drill (100001)", _inv.LabelText(saved, _inv.ReadDataRowByFilter("Reference_No = '100001'", false)));
            Assert.Equal("Toaster (100000)\r\nElectric", _inv.LabelText(saved, _inv.ReadDataRowByFilter("Reference_No = '100000'", false)));
            _inv._fPage.Close();
        }

        [Fact]
        public void LabelTextDropsSeparatorsAndLinesLeftByEmptyValues()
        {
            Open();
            DataRow row = _inv.CreateNewRecord(true, false);
            // The one row is reused, but every field is rewritten, so each call depends only on
            // its arguments.
            string Label(string loc, string refNo, string c1, string c2, string c3)
            {
                row["Location_Name"] = loc; row["Reference_No"] = refNo; row["Photo_Title"] = "Drill";
                row["Category_1"] = c1; row["Category_2"] = c2; row["Category_3"] = c3;
                return _inv.LabelText(Template, row);
            }
            Assert.Equal("Garage - 1\r\nDrill\r\nTools, Electric, Power", Label("Garage", "1", "Tools", "Electric", "Power"));
            // An empty Category_2 removes one ", ", leaving "Tools, Power" rather than "Tools, ,
            // Power".
            Assert.Equal("Garage - 1\r\nDrill\r\nTools, Power", Label("Garage", "1", "Tools", "", "Power"));
            Assert.Equal("Garage - 1\r\nDrill\r\nPower", Label("Garage", "1", "", "", "Power"));
            Assert.Equal("Garage - 1\r\nDrill\r\nTools", Label("Garage", "1", "Tools", "", ""));
            // With the location empty, " - " goes with it and leaves "1"; the third line is empty
            // altogether and disappears.
            Assert.Equal("1\r\nDrill", Label("", "1", "", "", ""));
            // The hyphen inside "Semi-Detached" is part of the value and stays; only the " - "
            // separator with an empty side is removed.
            Assert.Equal("Semi-Detached\r\nDrill", Label("Semi-Detached", "", "", "", ""));
            // a token that names no field stays as typed; line breaks start new lines too
            Assert.Equal("Drill [Nothing]\r\nx", _inv.LabelText("[Photo_Title] [Nothing]\r\nx", row));
        }

        [Fact]
        public void UpdateFieldsCopiesColumnsForRowsWhoseKeysAllMatch()
        {
            Open();
            SaveRow("Kitchen", "Toaster", "100000", cat3: "old");
            SaveRow("Garage", "Drill", "100001", cat3: "old");
            SaveRow("Hall", "Lamp", "100002", cat3: "old");
            gData.ExecuteUpdateQuery(mData.CurrentConnectionString, "CREATE TABLE Prices (Ref VARCHAR(20), Loc VARCHAR(50), NewCat VARCHAR(50))");
            // The source row for 100000 has "kitchen " with a different case and a trailing space,
            // yet it still matches Kitchen. 100001 has Attic against Garage, and 100002 has no
            // source row, so both keep "old".
            gData.ExecuteUpdateQuery(mData.CurrentConnectionString, "INSERT INTO Prices VALUES ('100000', 'kitchen ', 'Small Appliance'), ('100001', 'Attic', 'Power Tools')");
            OpenPage();
            // The captions of every modal window are collected in order; OK answers any window the
            // handler leaves alone.
            var captions = TestEnv.WithUser(() => _inv._fPage.miUpdateFields.PerformClick(), DialogResult.OK, f =>
            {
                // The first list picks the table to copy from.
                if (Pick(f, "Prices")) return true;
                if (!(f is dlgUpdateFields uf)) return false;
                // Each pair adds one key: a target field and the source column whose value must
                // match it.
                foreach (var pair in new[] { new[] { "Reference_No", "Ref" }, new[] { "Location_Name", "Loc" } })
                {
                    uf.cboTarget.SelectedItem = pair[0];
                    uf.cboSource.SelectedItem = pair[1];
                    uf.btnMatchAdd.PerformClick();
                }
                // Category_3 is then connected to NewCat as the field to copy.
                uf.lstTarget.SelectedItem = "Category_3";
                uf.lstSource.SelectedItem = "NewCat";
                uf.btnConnect.PerformClick();
                uf.btnOK.PerformClick();
                return true;
            });
            Assert.Contains(captions, c => c == "Update Fields");
            Assert.Equal("Small Appliance", Read("100000", "Category_3"));
            Assert.Equal("old", Read("100001", "Category_3"));     // its location differs
            Assert.Equal("old", Read("100002", "Category_3"));     // no source row
            // the dialog keeps its choices for the next time
            Assert.Equal("Reference_No=Ref|Location_Name=Loc", gPrefs.UserPrefRead("Inventory", "UpdateFieldOpt-KeyValues"));
            Assert.Equal("Category_3=NewCat", gPrefs.UserPrefRead("Inventory", "UpdateFieldOpt-FieldsToUpdate"));
            _inv._fPage.Close();
        }

        [Fact]
        public void UpdateFieldsFromRowsMatchRules()
        {
            Open();
            SaveRow("Kitchen", "Toaster", "100000", cat3: "old");
            SaveRow("Garage", "Drill", "100001", cat3: "old");
            SaveRow("Hall", "Lamp", "100002", cat3: "old");
            SaveRow("Hall", "Chair", "100003", cat3: "same");
            // The source rows are built in memory so that the matching rules can be tested without
            // the dialog.
            var src = new DataTable();
            foreach (string c in new[] { "Ref", "Loc", "NewCat" }) src.Columns.Add(c);
            src.Rows.Add(" 100000", "KITCHEN", "first");
            src.Rows.Add("100000", "Kitchen", "second");        // a later match is not used
            src.Rows.Add("100001", "Kitchen", "wrong place");   // one key part differs
            src.Rows.Add("100002", "", "empty key");
            src.Rows.Add("100003", "Hall", "same");             // unchanged: not saved, not counted
            int n = _inv.UpdateFieldsFromRows(src, new List<string> { "Reference_No=Ref", "Location_Name=Loc" }, new List<string> { "Category_3=NewCat" });
            // Only 100000 changes, taking "first" from " 100000"/"KITCHEN". 100001 fails on
            // location, 100002 has an empty key part, and 100003 already holds "same", so n is 1.
            Assert.Equal(1, n);
            Assert.Equal("first", Read("100000", "Category_3"));
            Assert.Equal("old", Read("100001", "Category_3"));
            Assert.Equal("old", Read("100002", "Category_3"));
            // an empty key part never matches, not even an empty one (Category_2 is empty)
            Assert.Equal(0, _inv.UpdateFieldsFromRows(src, new List<string> { "Reference_No=Ref", "Category_2=Loc" }, new List<string> { "Category_3=NewCat" }));
            Assert.Equal("old", Read("100002", "Category_3"));
            // one key field alone matches on it
            n = _inv.UpdateFieldsFromRows(src, new List<string> { "Reference_No=Ref" }, new List<string> { "Category_3=NewCat" });
            // With Reference_No alone, 100000 already holds "first" and 100003 already holds
            // "same", so neither is counted. 100001 gets "wrong place" and 100002 gets "empty
            // key", so the count is 2.
            Assert.Equal(2, n);
            Assert.Equal("wrong place", Read("100001", "Category_3"));
            Assert.Equal("empty key", Read("100002", "Category_3"));
        }

        [Fact]
        public void DeduplicateMarksTheLaterDuplicateDeletedAfterAsking()
        {
            Open();
            SaveRow("Garage", "Drill", "100001");
            SaveRow("Kitchen", "Toaster", "100000");
            // With the duplicate check off, the third save stores a row the object would otherwise
            // stop.
            _inv._checkDuplicates = false;
            SaveRow("Garage", "Drill", "100001");                    // the same Inventory_ID again
            _inv._checkDuplicates = true;
            OpenPage();
            Assert.Equal(3, Listed.Length);
            // Answering No to the single Deduplicate question must leave all three records listed.
            var captions = TestEnv.WithUser(() => _inv._fPage.miDeduplicate.PerformClick(), DialogResult.No);
            Assert.Equal(new[] { "Deduplicate" }, captions);
            Assert.Equal(3, Listed.Length);
            // Yes marks the later copy deleted, so the list drops to one entry per record.
            TestEnv.WithUser(() => _inv._fPage.miDeduplicate.PerformClick(), DialogResult.Yes);
            Assert.Equal(new[] { "Garage - Drill (100001)", "Kitchen - Toaster (100000)" }, Listed);
            // Both rows with that reference are read back, one marked "No" and one "Yes", showing
            // that the duplicate is flagged rather than removed.
            DataTable all = _inv.ReadTableData(false, 0, "Reference_No = '100001'", "EditDate", false, false, false);
            Assert.Equal(new[] { "No", "Yes" }, all.Rows.Cast<DataRow>().Select(r => r["IsDeleted"].ToString()).OrderBy(s => s));
            // nothing left to remove: a message says so and nothing changes
            captions = TestEnv.WithUser(() => Assert.Equal(0, _inv.DeduplicateRows("", true)), DialogResult.OK);
            Assert.Equal(new[] { "Deduplicate" }, captions);
            _inv._fPage.Close();
        }

        [Fact]
        public void ListAndCustomColoursChosenOnThePageAreReadAtTheNextStart()
        {
            Open();
            SaveRow("Kitchen", "Toaster", "100001");
            OpenPage();
            // Each menu item is paired with the list picks it expects, in order: field then value
            // for list colours, and field only for custom colours.
            foreach (var (item, picks) in new[] { (_inv._fPage.miListColors, new[] { "Location_Name", "Kitchen" }), (_inv._fPage.miCustomColors, new[] { "Photo_Title" }) })
            {
                int n = 0;
                // the lists are answered with picks, then cancelled; the colour dialog with OK
                TestEnv.WithUser(() => item.PerformClick(), DialogResult.OK, f =>
                {
                    // Windows other than list boxes, such as the colour dialog, get the default
                    // OK.
                    if (!(f is dlgListbox)) return false;
                    // Each list box takes the next pick; once the picks run out, the next list is
                    // cancelled to end that item's loop.
                    if (n < picks.Length) return Pick(f, picks[n++]);
                    f.DialogResult = DialogResult.Cancel;
                    return true;
                });
            }
            _inv._fPage.Close();
            // ReopenInventory builds a new object on the same database and settings folder, as at
            // the next start.
            _inv = TestEnv.ReopenInventory();
            OpenPage();
            string fld = "", values = "", colors = "";
            bool disabled = true;
            // ReadNavListColors overwrites its ref arguments from the saved settings; disabled
            // starts as true so that the false result proves it was read.
            _inv.ReadNavListColors(ref fld, ref values, ref colors, ref disabled);
            Assert.Equal(("Location_Name", "Kitchen", false), (fld, values, disabled));
            Assert.Equal("Photo_Title", _inv._cFlds.CustomColoredFields);
            _inv._fPage.Close();
        }

        [Fact]
        public void ExportImportedBackWithTheShownRecordUnchangedSavesEveryRow()
        {
            string folder;
            _inv = TestEnv.OpenInventory(out folder);
            SaveRow("Kitchen", "Toaster", "100001");
            SaveRow("Garage", "Drill", "100002");
            OpenPage();
            string path = Path.Combine(folder, "inv.csv");
            // The export returns the number of rows written, one per saved record.
            Assert.Equal(2, _inv.ExportDataToFile(path));
            Assert.Equal(2, _inv.ImportDataFromFile(path, false));
            // Importing the same file reports both rows as saved, and the list still holds exactly
            // the two records.
            Assert.Equal(new[] { "Garage - Drill (100002)", "Kitchen - Toaster (100001)" }, Listed);
            _inv._fPage.Close();
        }

        [Fact]
        public void ShowFieldNamesSwitchesTheLabelsAndBack()
        {
            Open();
            SaveRow("Garage", "Drill", "100001");
            OpenPage();
            // Each field's label is found by the name "lbl" followed by the field name.
            Control label = _inv._cFlds.Panel1.Controls["lblPhoto_Title"];
            Assert.Equal("Photo Title", label.Text);
            // Each click toggles the labels between captions and field names and flips
            // _isShowingFieldNames to match.
            _inv._fPage.miFieldNames.PerformClick();
            Assert.Equal("Photo_Title", label.Text);
            Assert.True(_inv._fPage._isShowingFieldNames);
            _inv._fPage.miFieldNames.PerformClick();
            Assert.Equal("Photo Title", label.Text);
            Assert.False(_inv._fPage._isShowingFieldNames);
            _inv._fPage.Close();
        }
    }
}
