using System;
using System.Collections;
using System.Drawing;
using System.Reflection;
using System.Text;
using System.Windows.Forms;

namespace BaseCode6
{
    internal static class gText
    {
        /// <summary>The program's version, e.g. "Version 6.0" or with bIncludeBuild "Version 6.0.12".</summary>
        internal static string VersionBuild(bool bIncludeBuild)
        {
            Version v = Assembly.GetExecutingAssembly().GetName().Version;
            return "Version " + v.Major + "." + v.Minor + (bIncludeBuild ? "." + v.Build : "");
        }

        /// <summary>Width in pixels of the text drawn in the font.</summary>
        internal static int MeasureTextLength(string text, Font font)
        {
            if (string.IsNullOrEmpty(text))
                return 0;
            return TextRenderer.MeasureText(text, font).Width;
        }

        /// <summary>Keeps letters, digits, spaces, '_', '-' and '.'; with bReplaceSpaces spaces become '_'.</summary>
        internal static string CleanupTableName(string name, bool bReplaceSpaces)
        {
            var sb = new StringBuilder();
            foreach (char c in (name ?? "").Trim())
            {
                if (char.IsLetterOrDigit(c) || c == '_' || c == '-' || c == '.')
                    sb.Append(c);
                else if (c == ' ')
                    sb.Append(bReplaceSpaces ? '_' : ' ');
            }
            return sb.ToString();
        }

        /// <summary>Formats a field value for a text template by its field type: dates as short dates, decimals with two places.</summary>
        internal static string FormatValueForReplacement(string value, string fldType)
        {
            DateTime d;
            decimal n;
            fldType = fldType ?? "";
            if (fldType.Equals(mData.FLDTYPE_DATE, StringComparison.OrdinalIgnoreCase) && DateTime.TryParse(value, out d))
                return d.TimeOfDay.Ticks == 0 ? d.ToShortDateString() : d.ToShortDateString() + " " + d.ToShortTimeString();
            if ((fldType.Equals(mData.FLDTYPE_NUMERIC, StringComparison.OrdinalIgnoreCase) || fldType.Equals(mData.FLDTYPE_DECIMAL, StringComparison.OrdinalIgnoreCase)) && decimal.TryParse(value, out n))
                return n.ToString("0.00");
            if (fldType.Equals(mData.FLDTYPE_IMAGE, StringComparison.OrdinalIgnoreCase))
                return "";
            return value.Trim();
        }

        /// <summary>Sorts a list of date texts newest first; entries that are not dates go last.</summary>
        internal static void SortDateListByYearDESC(ref ArrayList dateList)
        {
            if (dateList == null)
                return;
            dateList.Sort(new DateDescComparer());
        }

        private class DateDescComparer : IComparer
        {
            public int Compare(object x, object y)
            {
                DateTime dx, dy;
                bool okX = DateTime.TryParse(Convert.ToString(x), out dx);
                bool okY = DateTime.TryParse(Convert.ToString(y), out dy);
                if (okX && okY)
                    return dy.CompareTo(dx);
                if (okX != okY)
                    return okX ? -1 : 1;
                return string.Compare(Convert.ToString(x), Convert.ToString(y), StringComparison.CurrentCultureIgnoreCase);
            }
        }

        /// <summary>Scrambles text into printable (Base64) characters; UnencryptText reverses it.</summary>
        internal static string EncryptText(string text)
        {
            if (string.IsNullOrEmpty(text))
                return "";
            byte[] bytes = Encoding.UTF8.GetBytes(text);
            Scramble(bytes);
            return Convert.ToBase64String(bytes);
        }

        internal static string UnencryptText(string text)
        {
            if (string.IsNullOrEmpty(text))
                return "";
            byte[] bytes = Convert.FromBase64String(text.Trim());
            Scramble(bytes);
            return Encoding.UTF8.GetString(bytes);
        }

        // XOR with a position-dependent byte: applying it twice gives back the input.
        private static void Scramble(byte[] bytes)
        {
            for (int i = 0; i < bytes.Length; i++)
                bytes[i] = (byte)(bytes[i] ^ ((i * 73 + 41) & 0xFF));
        }
    }
}
