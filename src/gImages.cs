using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Text;

namespace BaseCode6
{
    internal static class gImages
    {
        private const string SECTION = "Images";
        private const int DEFAULT_MAX_SIZE = 1024;

        /// <summary>The largest width and height imported images are resized to (preferences; a width of 0 means no resizing).</summary>
        internal static void ImageResizeValues(ref int maxWidth, ref int maxHeight)
        {
            maxWidth = ReadInt("ResizeMaxWidth", DEFAULT_MAX_SIZE);
            maxHeight = ReadInt("ResizeMaxHeight", DEFAULT_MAX_SIZE);
        }

        /// <summary>
        /// Writes a copy of the image that fits in maxWidth x maxHeight (aspect kept) as a JPEG in the
        /// program's temp folder and returns its path; an image that already fits is returned as it is.
        /// Returns "" when the file can't be read as an image.
        /// </summary>
        internal static string ResizeImageToNewFile(string imagePath, int maxWidth, int maxHeight)
        {
            try
            {
                using (Image img = Image.FromFile(imagePath))
                {
                    double scale = 1.0;
                    if (maxWidth > 0 && img.Width > maxWidth)
                        scale = (double)maxWidth / img.Width;
                    if (maxHeight > 0 && img.Height * scale > maxHeight)
                        scale = (double)maxHeight / img.Height;
                    if (scale >= 1.0)
                        return imagePath;
                    int w = Math.Max(1, (int)Math.Round(img.Width * scale));
                    int h = Math.Max(1, (int)Math.Round(img.Height * scale));
                    string folder = gFiles.GetTempDirectory() + gFiles.TempFolderName();
                    Directory.CreateDirectory(folder);
                    string newPath = Path.Combine(folder, Path.GetFileNameWithoutExtension(imagePath) + "_" + w + "x" + h + ".jpg");
                    using (var bmp = new Bitmap(w, h))
                    {
                        using (Graphics g = Graphics.FromImage(bmp))
                        {
                            g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                            g.Clear(Color.White);
                            g.DrawImage(img, 0, 0, w, h);
                        }
                        bmp.Save(newPath, ImageFormat.Jpeg);
                    }
                    return newPath;
                }
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex, false, "ResizeImageToNewFile " + imagePath);
                return "";
            }
        }

        /// <summary>The date the photo was taken from its EXIF data (DateTimeOriginal, else DateTime) as "yyyy-MM-dd HH:mm:ss"; "" when it has none.</summary>
        internal static string PhotoDateTaken(string imagePath)
        {
            try
            {
                // Read with FromFile: Mono's libgdiplus gives no properties for an image read from a stream.
                using (Image img = Image.FromFile(imagePath))
                {
                    foreach (int id in new[] { 0x9003, 0x0132 })
                    {
                        if (Array.IndexOf(img.PropertyIdList, id) < 0)
                            continue;
                        string text = Encoding.ASCII.GetString(img.GetPropertyItem(id).Value).Trim('\0', ' ');
                        DateTime d;
                        if (DateTime.TryParseExact(text, "yyyy:MM:dd HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out d))
                            return d.ToString("yyyy-MM-dd HH:mm:ss");
                    }
                }
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex, false, "PhotoDateTaken " + imagePath);
            }
            return "";
        }

        private static int ReadInt(string key, int defaultValue)
        {
            int value;
            return int.TryParse(gPrefs.UserPrefRead(SECTION, key), out value) ? value : defaultValue;
        }
    }
}
