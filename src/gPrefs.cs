/*
 * Keeps user preferences in memory as a case-insensitive dictionary keyed by escaped "section|key"
 * and mirrors it to a settings text file. Store loads the file on first use, and again whenever
 * SettingsFilePath no longer matches the path it loaded, so a changed BASECODE6_APPDATA switches
 * files. Every save updates the dictionary, then WriteStore rewrites the whole file in sorted
 * order. Reads and saves take the same lock, and Store and WriteStore rely on their callers
 * holding it. The Pref properties and table helpers are thin readers over UserPrefRead with their
 * own defaults.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;

namespace BaseCode6
{
    /// <summary>
    /// User preferences, kept as "section|key=value" lines in a settings file in the application-data
    /// folder. The file is read once (again when the folder changes) and written on each change.
    /// </summary>
    internal static class gPrefs
    {
        internal const string APP_FOLDER_NAME = "BaseCode6";
        internal const string SETTINGS_FILE_NAME = "Settings.txt";
        private const string GENERAL = "General";

        /// <summary>
        /// Null until Store first runs; holds keys escaped as they appear in the file, with values
        /// already unescaped.
        /// </summary>
        private static Dictionary<string, string> _values;
        /// <summary>
        /// The path the dictionary was loaded from; WriteStore writes back to this path, not to a
        /// freshly computed one.
        /// </summary>
        private static string _loadedPath = "";
        private static readonly object _lock = new object();

        /// <summary>The program's folder under the user's application data, or BASECODE6_APPDATA when set. Created when missing.</summary>
        internal static string AppDataFolder
        {
            // Read on every access, so setting the variable while running moves later reads and
            // saves to the new folder.
            get
            {
                string folder = Environment.GetEnvironmentVariable("BASECODE6_APPDATA");
                if (string.IsNullOrEmpty(folder))
                    folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), APP_FOLDER_NAME);
                if (!Directory.Exists(folder))
                    Directory.CreateDirectory(folder);
                return folder;
            }
        }

        internal static string SettingsFilePath
        {
            get { return Path.Combine(AppDataFolder, SETTINGS_FILE_NAME); }
        }

        internal static string UserPrefRead(string section, string key, bool returnNull = false)
        {
            lock (_lock)
            {
                string value;
                // A key stored with an empty value is found and returns "" even when returnNull is
                // set; only an absent key gives null.
                if (Store().TryGetValue(MakeKey(section, key), out value))
                    return value;
                return returnNull ? null : "";
            }
        }

        internal static void UserPrefSave(string section, string key, string value, bool bAddQuotes = false)
        {
            lock (_lock)
            {
                value = value ?? "";
                // The quotes become part of the stored value and come back with it on read.
                if (bAddQuotes)
                    value = "\"" + value + "\"";
                // Store must run before WriteStore, which writes _values to _loadedPath; each save
                // rewrites the whole file.
                Store()[MakeKey(section, key)] = value;
                WriteStore();
            }
        }

        internal static string ReadSetting(string section, string key)
        {
            return UserPrefRead(section, key, false);
        }

        internal static void SaveSetting(string section, string key, string value)
        {
            UserPrefSave(section, key, value, false);
        }

        /// <summary>Known databases, one entry a line under General|DatabaseList.</summary>
        internal static ArrayList PrefDatabaseList
        {
            get
            {
                var list = new ArrayList();
                // Blank entries and exact repeats (case-sensitive) are dropped, and items keep
                // their spaces. Example: "A\nA\n\nB" gives A, B.
                foreach (string item in UserPrefRead(GENERAL, "DatabaseList").Split('\n'))
                {
                    if (item.Trim().Length > 0 && !list.Contains(item))
                        list.Add(item);
                }
                return list;
            }
            set
            {
                var sb = new StringBuilder();
                if (value != null)
                {
                    foreach (object item in value)
                    {
                        if (sb.Length > 0)
                            sb.Append('\n');
                        sb.Append(Convert.ToString(item));
                    }
                }
                // Joined by '\n', which Escape writes as a backslash and n, so the list stays on
                // one line in the file; a null list saves "".
                UserPrefSave(GENERAL, "DatabaseList", sb.ToString());
            }
        }

        internal static Color PrefFormBackColor
        {
            get { return ReadColor("FormBackColor", Color.LightSteelBlue); }
        }

        internal static Color PrefRequiredFieldBackColor
        {
            get { return ReadColor("RequiredFieldBackColor", Color.LightYellow); }
        }

        internal static bool PrefRequiredFieldsBold
        {
            // A missing entry counts as bold; only "0" turns it off.
            get { return UserPrefRead(GENERAL, "RequiredFieldsBold") != "0"; }
        }

        internal static bool PrefMailboxAutoClear
        {
            get { return UserPrefRead(GENERAL, "MailboxAutoClear") == "1"; }
        }

        /// <summary>Display scaling as "100%", "125%" or "150%": the saved preference, else the screen's DPI.</summary>
        internal static string PrefDisplaySetting
        {
            get
            {
                string setting = UserPrefRead(GENERAL, "DisplaySetting");
                if (setting.Length > 0)
                    return setting;
                try
                {
                    // Example: DpiX 120 gives 120 * 100 / 96 = 125, so "125%". This value is
                    // computed each time and not saved.
                    using (var g = Graphics.FromHwnd(IntPtr.Zero))
                        return Convert.ToInt32(g.DpiX * 100f / 96f).ToString() + "%";
                }
                catch (Exception)
                {
                    return "100%";
                }
            }
        }

        /// <summary>The user filter saved for a table (key "UserFilter" in the table's section).</summary>
        internal static string UserFilterByTable(string tableName)
        {
            return UserPrefRead(tableName, "UserFilter");
        }

        /// <summary>True when the table's parent record shows on a tab (key "DisplayParentOnTab" = "1").</summary>
        internal static bool PrefDisplayParentOnTabByTable(string tableName)
        {
            return UserPrefRead(tableName, "DisplayParentOnTab") == "1";
        }

        private static Color ReadColor(string key, Color defaultColor)
        {
            int argb;
            string value = UserPrefRead(GENERAL, key);
            // The value is a signed ARGB integer, e.g. -16777216 is opaque black; text that does
            // not parse gives the default colour.
            if (value.Length > 0 && int.TryParse(value, out argb))
                return Color.FromArgb(argb);
            return defaultColor;
        }

        private static string MakeKey(string section, string key)
        {
            // Example: section "a|b" and key "x" give a\pb|x, so the only bare '|' is the one that
            // splits section from key.
            return Escape(section ?? "") + "|" + Escape(key ?? "");
        }

        private static Dictionary<string, string> Store()
        {
            string path = SettingsFilePath;
            if (_values != null && path == _loadedPath)
                return _values;
            // Keys match without regard to case; a later duplicate line in the file overwrites an
            // earlier one.
            _values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            _loadedPath = path;
            if (File.Exists(path))
            {
                foreach (string line in File.ReadAllLines(path, Encoding.UTF8))
                {
                    // The first '=' separates key from value because any '=' inside section or key
                    // is escaped; lines with no '=' or no '|' past the first character are
                    // skipped.
                    int pos = line.IndexOf('=');
                    if (pos > 0 && line.IndexOf('|') > 0)
                        _values[line.Substring(0, pos)] = Unescape(line.Substring(pos + 1));
                }
            }
            return _values;
        }

        private static void WriteStore()
        {
            var lines = new List<string>();
            foreach (KeyValuePair<string, string> item in _values)
                lines.Add(item.Key + "=" + Escape(item.Value));
            lines.Sort(StringComparer.OrdinalIgnoreCase);
            // The new text is written in full to a .tmp file before the old file is deleted and
            // replaced by it.
            string temp = _loadedPath + ".tmp";
            File.WriteAllLines(temp, lines.ToArray(), Encoding.UTF8);
            if (File.Exists(_loadedPath))
                File.Delete(_loadedPath);
            File.Move(temp, _loadedPath);
        }

        // Backslash, line breaks, '|' and '=' are written as escapes, so each entry stays on one line
        // and its section, key and value can be told apart.
        private static string Escape(string text)
        {
            // Backslash is doubled first so the backslashes added by the later escapes are not
            // doubled again.
            return text.Replace("\\", "\\\\").Replace("\r", "\\r").Replace("\n", "\\n").Replace("|", "\\p").Replace("=", "\\e");
        }

        private static string Unescape(string text)
        {
            var sb = new StringBuilder(text.Length);
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                if (c == '\\' && i + 1 < text.Length)
                {
                    i++;
                    // An unknown escape gives the next character itself, so a doubled backslash
                    // becomes one; a lone backslash at the end is kept as it is.
                    switch (text[i])
                    {
                        case 'r': sb.Append('\r'); break;
                        case 'n': sb.Append('\n'); break;
                        case 'p': sb.Append('|'); break;
                        case 'e': sb.Append('='); break;
                        default: sb.Append(text[i]); break;
                    }
                }
                else
                    sb.Append(c);
            }
            return sb.ToString();
        }
    }
}
