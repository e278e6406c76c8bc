using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace BaseCode6
{
    /// <summary>
    /// A window filled by one worksheet: a table's worksheet opened on its own (objTbl._altDlg),
    /// or any DataTable shown through ShowWorksheet.
    /// </summary>
    internal class dlgWorksheet : baseDlg
    {
        internal ctrlSheet Sheet;
        private bool _closingWindow;

        public dlgWorksheet()
        {
            _myName = "dlgWorksheet.";
            _allowEnterToCloseForm = false;
            Sheet = new ctrlSheet { Dock = DockStyle.Fill };
            Sheet._ClosePage += Sheet__ClosePage;
            Controls.Add(Sheet);
            Size = new Size(960, 600);
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = true;
        }

        /// <summary>
        /// True once the window has begun to close, so a closing request is not repeated.
        /// </summary>
        internal bool IsClosingWindow { get { return _closingWindow; } }

        private void Sheet__ClosePage()
        {
            if (_closingWindow) return;
            _closingWindow = true;
            Close();
        }

        /// <summary>
        /// Closing the window tells the sheet's listeners (the table object) that the page closed.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            if (e.Cancel || _closingWindow) return;
            _closingWindow = true;
            Sheet.RequestClosePage();
        }

        /// <summary>
        /// Shows dt in a new worksheet window titled caption. Query results are read-only; any other
        /// table can be edited in the grid, the changes going to dt itself.
        /// </summary>
        internal static void ShowWorksheet(ref DataTable dt, string tableName, bool isQueryResults, string caption)
        {
            try
            {
                if (dt == null) return;
                dlgWorksheet dlg = new dlgWorksheet();
                dlg.Text = caption.Length > 0 ? caption : tableName;
                dlg.Name = "Worksheet_" + tableName;
                dlg.Sheet.InitializeControl("", "", tableName, "", "", "", "", "", "", "", "", "", "", 0, isQueryResults, "", "", "");
                dlg.Sheet.LoadDataTable(ref dt, false, "", true);
                dlg.Show();
            }
            catch (Exception ex)
            {
                Exception myEx = ex;
                gLogs.WriteToLog(ref myEx, true, "");
            }
        }
    }
}
