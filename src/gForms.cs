using System;
using System.Drawing;
using System.Windows.Forms;

namespace BaseCode6
{
    /// <summary>
    /// Saves and restores window positions (and sizes of sizable windows) per form name through gPrefs.
    /// </summary>
    internal static class gForms
    {
        private const string SECTION = "FormLocations";

        /// <summary>
        /// Puts the form where it was last saved (altName replaces the form's name as the key). A saved
        /// position that is on no screen is not used; then the form is centred when bAlwaysCenter is set.
        /// The size is restored too for sizable forms unless bPositionOnly is set.
        /// </summary>
        internal static void LocateMe(ref Form frmForm, bool bAlwaysCenter = false, string altName = "", bool bPositionOnly = false, bool bCenterOnParent = false)
        {
            try
            {
                if (frmForm == null)
                    return;
                Rectangle saved;
                if (ReadBounds(KeyName(frmForm, altName), out saved) && IsOnAScreen(saved))
                {
                    frmForm.StartPosition = FormStartPosition.Manual;
                    bool sizable = frmForm.FormBorderStyle == FormBorderStyle.Sizable || frmForm.FormBorderStyle == FormBorderStyle.SizableToolWindow;
                    if (sizable && !bPositionOnly && saved.Width > 0 && saved.Height > 0)
                        frmForm.Bounds = saved;
                    else
                        frmForm.Location = saved.Location;
                }
                else if (bCenterOnParent && frmForm.Owner != null)
                {
                    Rectangle owner = frmForm.Owner.Bounds;
                    frmForm.StartPosition = FormStartPosition.Manual;
                    frmForm.Location = new Point(owner.Left + (owner.Width - frmForm.Width) / 2, owner.Top + (owner.Height - frmForm.Height) / 2);
                }
                else if (bAlwaysCenter)
                {
                    Rectangle area = Screen.FromPoint(Cursor.Position).WorkingArea;
                    frmForm.StartPosition = FormStartPosition.Manual;
                    frmForm.Location = new Point(area.Left + Math.Max(0, (area.Width - frmForm.Width) / 2), area.Top + Math.Max(0, (area.Height - frmForm.Height) / 2));
                }
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex, false);
            }
        }

        /// <summary>Saves the form's position and size under its name (or altName).</summary>
        internal static void LocateMeSave(ref Form frmForm, string altName = "")
        {
            try
            {
                if (frmForm == null || frmForm.IsDisposed)
                    return;
                Rectangle b = frmForm.WindowState == FormWindowState.Normal ? frmForm.Bounds : frmForm.RestoreBounds;
                if (b.Width <= 0 || b.Height <= 0)
                    return;
                gPrefs.UserPrefSave(SECTION, KeyName(frmForm, altName), b.Left + "," + b.Top + "," + b.Width + "," + b.Height);
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex, false);
            }
        }

        private static string KeyName(Form frmForm, string altName)
        {
            if (!string.IsNullOrEmpty(altName))
                return altName;
            return frmForm.Name.Length > 0 ? frmForm.Name : frmForm.GetType().Name;
        }

        private static bool ReadBounds(string keyName, out Rectangle bounds)
        {
            bounds = Rectangle.Empty;
            string[] parts = gPrefs.UserPrefRead(SECTION, keyName).Split(',');
            int l, t, w, h;
            if (parts.Length != 4 || !int.TryParse(parts[0], out l) || !int.TryParse(parts[1], out t) || !int.TryParse(parts[2], out w) || !int.TryParse(parts[3], out h))
                return false;
            bounds = new Rectangle(l, t, w, h);
            return true;
        }

        // The title bar area (top 30 pixels, at least 50 wide) must lie on some screen's working area.
        private static bool IsOnAScreen(Rectangle bounds)
        {
            var title = new Rectangle(bounds.Left, bounds.Top, Math.Max(50, Math.Min(bounds.Width, 200)), 30);
            foreach (Screen s in Screen.AllScreens)
            {
                Rectangle overlap = Rectangle.Intersect(s.WorkingArea, title);
                if (overlap.Width >= 50 && overlap.Height >= 10)
                    return true;
            }
            return false;
        }
    }
}
