/*
 * Turns text into a hex string by adding a key- and position-dependent shift to each UTF-8 byte,
 * and turns such a hex string back by subtracting the same shift. Both directions use KeyBytes and
 * Shift, so text only comes back unchanged with the same key. Any error is logged through gLogs
 * and gives an empty string.
 */
using System;
using System.Text;

namespace BaseCode6
{
    /// <summary>
    /// Keyed scrambling: each UTF-8 byte of the text is shifted by the key's bytes and its position,
    /// written as two hex digits. UnEncryptEx is the exact inverse.
    /// </summary>
    internal static class gCharEncrypt
    {
        internal static string EncryptEx(string text, string key, bool bShowError = true)
        {
            try
            {
                if (string.IsNullOrEmpty(text))
                    return "";
                byte[] bytes = Encoding.UTF8.GetBytes(text);
                byte[] k = KeyBytes(key);
                var sb = new StringBuilder(bytes.Length * 2);
                for (int i = 0; i < bytes.Length; i++)
                    sb.Append(((byte)(bytes[i] + Shift(k, i))).ToString("X2"));
                return sb.ToString();
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex, bShowError);
                return "";
            }
        }

        internal static string UnEncryptEx(string text, string key, bool bShowError = true)
        {
            try
            {
                text = (text ?? "").Trim();
                if (text.Length == 0)
                    return "";
                // Each byte takes two hex digits, so an odd length cannot be split. This
                // exception, and the FormatException Convert.ToByte raises on a non-hex pair, end
                // in the catch below.
                if (text.Length % 2 != 0)
                    throw new FormatException("The text is not an encrypted text.");
                byte[] k = KeyBytes(key);
                var bytes = new byte[text.Length / 2];
                for (int i = 0; i < bytes.Length; i++)
                    bytes[i] = (byte)(Convert.ToByte(text.Substring(i * 2, 2), 16) - Shift(k, i));
                return Encoding.UTF8.GetString(bytes);
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex, bShowError);
                return "";
            }
        }

        private static byte[] KeyBytes(string key)
        {
            byte[] k = Encoding.UTF8.GetBytes(key ?? "");
            // A null or empty key becomes one byte, so k.Length in Shift is never zero.
            return k.Length > 0 ? k : new byte[] { 0 };
        }

        private static int Shift(byte[] k, int i)
        {
            // The key repeats every k.Length positions. With key "AB" at i = 2: (65 + 62 + 7) &
            // 0xFF = 134.
            return (k[i % k.Length] + i * 31 + 7) & 0xFF;
        }
    }
}
