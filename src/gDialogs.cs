using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace BaseCode6
{
    internal static class gDialogs
    {
        /// <summary>
        /// Asks for a file to open; filter is an extension such as "*.txt" or ".txt" (or a full dialog
        /// filter). Returns the path, "" when cancelled; with bMultiSelect the chosen paths joined by "|".
        /// </summary>
        internal static string ShowOpenDialog(string title, string filter = "*.*", string initialFolder = "", bool bMultiSelect = false)
        {
            try
            {
                using (var dlg = new OpenFileDialog())
                {
                    dlg.Title = title;
                    dlg.Filter = MakeFilter(filter);
                    dlg.Multiselect = bMultiSelect;
                    dlg.CheckFileExists = true;
                    if (!string.IsNullOrEmpty(initialFolder) && Directory.Exists(initialFolder))
                        dlg.InitialDirectory = initialFolder;
                    if (dlg.ShowDialog() != DialogResult.OK)
                        return "";
                    return bMultiSelect ? string.Join("|", dlg.FileNames) : dlg.FileName;
                }
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex, true);
                return "";
            }
        }

        /// <summary>
        /// Asks for a file name to save to, offering fileName in initialFolder. With bAddExtension the
        /// filter's extension is added to a name typed without one. Returns "" when cancelled.
        /// </summary>
        internal static string ShowSaveDialog(string title, string filter = "", string fileName = "", string initialFolder = "", bool bAddExtension = false)
        {
            try
            {
                using (var dlg = new SaveFileDialog())
                {
                    dlg.Title = title;
                    dlg.Filter = MakeFilter(filter);
                    dlg.OverwritePrompt = true;
                    dlg.AddExtension = bAddExtension;
                    string ext = filter == null ? "" : filter.TrimStart('*').TrimStart('.');
                    if (bAddExtension && ext.Length > 0 && ext != "*" && !ext.Contains("|"))
                        dlg.DefaultExt = ext;
                    if (!string.IsNullOrEmpty(fileName))
                        dlg.FileName = Path.GetFileName(fileName);
                    if (!string.IsNullOrEmpty(initialFolder) && Directory.Exists(initialFolder))
                        dlg.InitialDirectory = initialFolder;
                    return dlg.ShowDialog() == DialogResult.OK ? dlg.FileName : "";
                }
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex, true);
                return "";
            }
        }

        /// <summary>Asks for a folder, starting at initialFolder. Returns "" when cancelled.</summary>
        internal static string ShowOpenFolder(string title, string initialFolder = "")
        {
            try
            {
                using (var dlg = new FolderBrowserDialog())
                {
                    dlg.Description = title;
                    dlg.ShowNewFolderButton = true;
                    if (!string.IsNullOrEmpty(initialFolder) && Directory.Exists(initialFolder))
                        dlg.SelectedPath = initialFolder;
                    return dlg.ShowDialog() == DialogResult.OK ? dlg.SelectedPath : "";
                }
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex, true);
                return "";
            }
        }

        /// <summary>Edits the text in a larger window; returns the edited text on OK and the original on Cancel.</summary>
        internal static string ShowTextEditor(string text, bool bWordWrap, Font font, int foreColorArgb, string title)
        {
            try
            {
                using (var dlg = new dlgTextEditor())
                    return dlg.EditText(text, bWordWrap, font, Color.FromArgb(foreColorArgb), title);
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex, true);
                return text;
            }
        }

        // "*.txt" or ".txt" becomes "TXT Files (*.txt)|*.txt|All Files (*.*)|*.*"; a full filter is kept.
        private static string MakeFilter(string filter)
        {
            const string ALL = "All Files (*.*)|*.*";
            if (string.IsNullOrEmpty(filter))
                return ALL;
            if (filter.Contains("|"))
                return filter;
            string ext = filter.Trim().TrimStart('*').TrimStart('.');
            if (ext.Length == 0 || ext == "*")
                return ALL;
            return ext.ToUpperInvariant() + " Files (*." + ext + ")|*." + ext + "|" + ALL;
        }
    }
}
